using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using presentacion;
using Xunit;

namespace tests
{
    /// <summary>La pantalla ETIQUETAR TRANSCRIPCIONES, desde la carpeta en la que arranca el programa.</summary>
    public class EtiquetarTests : IDisposable
    {
        readonly string carpetaAnterior = Environment.CurrentDirectory;
        readonly string nombre = "prueba_" + Guid.NewGuid().ToString("N");
        readonly string documento;
        readonly etiquetar pantalla;

        public EtiquetarTests()
        {
            Environment.CurrentDirectory = Corpus.Raiz + "/002_presentacion/src/GARNODEX_PFC/presentacion/bin/Debug";
            documento = Path.GetTempPath() + nombre + ".doc";
            File.Copy(Corpus.Presentacion + "textos/texto_prueba.doc", documento);
            pantalla = new etiquetar();
            pantalla.Controls["ruta"].Text = documento;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = carpetaAnterior;
            File.Delete(documento);
            File.Delete(Xml);
        }

        string Xml => Corpus.Presentacion + "xml/" + nombre + ".xml";

        void Pulsar(string manejador)
        {
            typeof(etiquetar).GetMethod(manejador, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pantalla, new object[] { null, EventArgs.Empty });
        }

        XElement[] Palabras(XElement xml)
        {
            return xml.Descendants("Elemento").Where(e => (string)e.Attribute("Tipo") == "Palabra").ToArray();
        }

        [Fact]
        public void Guardar_en_xml_muestra_el_texto_y_escribe_su_xml_sin_etiquetar()
        {
            int enMarcha = Microsoft.Office.Interop.Word.Application.EnMarcha;
            Pulsar("guardar_Click_1");
            Assert.Equal(enMarcha, Microsoft.Office.Interop.Word.Application.EnMarcha);

            string[] lineas = File.ReadAllLines(documento);
            Assert.Equal(string.Concat(lineas.Select(l => l + "\r\n")), pantalla.Controls["textBox2"].Text);
            XElement xml = XElement.Load(Xml);
            Assert.Equal(lineas.Select(l => l + "\r\n"), xml.Descendants("Linea").Select(l => (string)l.Attribute("Contenido")));
            Assert.Contains(xml.Descendants("Elemento"), e => (string)e.Attribute("Aparicion") == "↑");
            Assert.All(Palabras(xml), p => Assert.Equal("Creado", (string)p.Attribute("Estado")));

            Pulsar("estado_Click_1");
            Assert.Contains(nombre + ".xml Creado", pantalla.Controls["textBox2"].Text);

            Pulsar("volver_Click");
            Assert.True(pantalla.IsDisposed);
        }

        [Fact]
        public void Etiquetar_y_guardar_etiqueta_las_palabras_con_freeling()
        {
            int enMarcha = Microsoft.Office.Interop.Word.Application.EnMarcha;
            Pulsar("Mostrar_Click");
            Assert.Equal(enMarcha, Microsoft.Office.Interop.Word.Application.EnMarcha);

            XElement[] palabras = Palabras(XElement.Load(Xml));
            Assert.All(palabras, p => Assert.Equal("Etiquetado", (string)p.Attribute("Estado")));
            XElement llegamos = palabras.First(p => (string)p.Attribute("Aparicion") == "llegamos");
            Assert.StartsWith("V", (string)llegamos.Attribute("Etiqueta"));
            Assert.Equal("llegar", (string)llegamos.Attribute("Forma_de_cita"));
            XElement al = palabras.First(p => (string)p.Attribute("Aparicion") == "al");
            Assert.Equal("a y el", (string)al.Attribute("Forma_de_cita"));

            Pulsar("estado_Click_1");
            Assert.Contains(nombre + ".xml Etiquetado", pantalla.Controls["textBox2"].Text);
        }
    }
}
