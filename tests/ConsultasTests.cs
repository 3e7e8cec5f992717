using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using classes;
using Xunit;

namespace tests
{
    /// <summary>Las consultas de la pantalla CONSULTAR TRANSCRIPCIONES sobre textos/texto_prueba.doc etiquetado por el programa.</summary>
    public class ConsultasTests
    {
        static readonly Lazy<string> carpeta = new Lazy<string>(() =>
        {
            string nombre = "consulta_" + Guid.NewGuid().ToString("N");
            Corpus.Etiquetar(Corpus.Presentacion, nombre, true, File.ReadAllLines(Corpus.Presentacion + "textos/texto_prueba.doc"));
            string ruta = Corpus.CarpetaNueva() + "xml";
            File.Move(Corpus.Presentacion + "xml/" + nombre + ".xml", ruta + "/texto_prueba.xml");
            return ruta;
        });

        static string[] Buscar(string consulta, int espacio = 1, int max = 0)
        {
            return new Consultas().consulta(consulta, espacio, max, carpeta.Value).Select(r => r[4] + ":" + r[5]).ToArray();
        }

        [Fact]
        public void Una_palabra_se_encuentra_con_sus_lineas_vecinas()
        {
            string[] encontrada = new Consultas().consulta("llegamos", 1, 0, carpeta.Value).Single();

            string[] lineas = File.ReadAllLines(Corpus.Presentacion + "textos/texto_prueba.doc");
            Assert.Equal(new[] { lineas[0] + "\r\n", lineas[1] + "\r\n", lineas[2] + "\r\n", carpeta.Value + "/texto_prueba.xml", "2", "4" }, encontrada);
        }

        [Fact]
        public void Cada_clase_de_termino_busca_lo_suyo()
        {
            Assert.Equal(new[] { "2:3", "2:6", "4:3" }, Buscar("\\Pausa"));
            Assert.Equal(new[] { "2:2" }, Buscar("muy bien"));
            Assert.Equal(new[] { "2:6" }, Buscar("tarde \\Pausa"));
            Assert.Empty(Buscar("zapato"));

            // Al lado, un texto guardado sin etiquetar (Etiqueta=""): ni rompe las búsquedas "@" ni aparece en ellas.
            string corpus = Corpus.CarpetaNueva();
            File.Copy(carpeta.Value + "/texto_prueba.xml", corpus + "xml/texto_prueba.xml");
            Corpus.Etiquetar(corpus, "sin_etiquetar", false, "A: salimos de viaje");
            Assert.Empty(new Consultas().consulta("salimos @V", 1, 0, corpus + "xml"));

            XElement xml = XElement.Load(carpeta.Value + "/texto_prueba.xml");
            string[][] verbos = new Consultas().consulta("@V", 1, 0, corpus + "xml").ToArray();
            Assert.NotEmpty(verbos);
            foreach (string[] verbo in verbos)
            {
                Assert.Equal(corpus + "xml/texto_prueba.xml", verbo[3]);
                XElement elemento = xml.Descendants("Linea").Single(l => (string)l.Attribute("Numero") == verbo[4])
                    .Descendants("Elemento").Single(e => (string)e.Attribute("Posicion") == verbo[5]);
                Assert.StartsWith("V", (string)elemento.Attribute("Etiqueta"));
            }
        }

        [Fact]
        public void Espacio_acerca_los_terminos_y_max_limita_los_resultados()
        {
            Assert.Empty(Buscar("comimos casa", 1));
            Assert.Equal(new[] { "2:10" }, Buscar("comimos casa", 2));
            // El término que sigue se encuentra en cada una de sus posiciones, una sola vez.
            Assert.Equal(new[] { "2:3", "2:6" }, Buscar("pues \\Pausa", 6));
            Assert.Equal(new[] { "2:2", "2:5", "4:5" }, Buscar("@R @R", 4));
            Assert.Equal(new[] { "2:3" }, Buscar("\\Pausa", 1, 1));
        }
    }
}
