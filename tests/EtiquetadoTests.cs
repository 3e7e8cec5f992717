using System.IO;
using System.Linq;
using System.Xml.Linq;
using classes;
using Xunit;

namespace tests
{
    public class EtiquetadoTests
    {
        static string[] Elementos(XElement linea)
        {
            return linea.Element("Elementos").Elements()
                .Select(e => (string)e.Attribute("Tipo") + " " + (string)e.Attribute("Aparicion") + " " + (string)e.Attribute("Etiqueta")).ToArray();
        }

        static XElement[] Lineas(XElement xml)
        {
            return xml.Element("Lineas").Elements("Linea").ToArray();
        }

        [Fact]
        public void Etiquetar_escribe_el_xml_que_leen_las_consultas()
        {
            string ruta = Corpus.CarpetaNueva();
            XElement xml = Corpus.Etiquetar(ruta, "charla.doc", false, "A: ¿vienes / o no?", "B: ya voy (RISAS)");

            Assert.Equal("charla", (string)xml.Attribute("Nombre"));
            Assert.Equal(new[] { "Simbolo ¿ Interrogación", "Palabra vienes ", "Simbolo / Pausa corta", "Palabra o ", "Palabra no ", "Palabra ? " },
                Elementos(Lineas(xml)[0]));
            Assert.Equal(new[] { "Palabra ya ", "Palabra voy ", "Simbolo (RISAS) Entre risas" }, Elementos(Lineas(xml)[1]));

            Consultas consultas = new Consultas();
            Assert.Equal("Creado", consultas.consulta_estado(new[] { ruta + "xml/charla.xml" }).Values.Single());
            string[] encontrada = consultas.consulta("voy", 1, 0, ruta + "xml").Single();
            Assert.Equal(new[] { "A: ¿vienes / o no?\r\n", "B: ya voy (RISAS)\r\n", null, ruta + "xml/charla.xml", "2", "1" }, encontrada);

            File.WriteAllText(ruta + "otro.xml", "<Texto />");
            Assert.Null(consultas.consulta_estado(new[] { ruta + "otro.xml" }).Values.Single());
        }

        [Fact]
        public void Los_simbolos_de_la_transcripcion_se_etiquetan_al_leer_la_linea()
        {
            XElement xml = Corpus.Etiquetar(Corpus.CarpetaNueva(), "simbolos", false,
                "A: bien /// ((...)) ((eso)) (()) (5\") ↑ ↓ → [sí] = ¡ay! § -no º(bajo)º () //");

            Assert.Equal(new[] {
                "Palabra bien ", "Simbolo /// Pausa larga", "Simbolo ((...)) Interrupcion de la grabacion",
                "Simbolo ((eso)) Transcripcion dudosa", "Palabra eso ", "Simbolo (()) Fragmento indescifrable",
                "Simbolo (5\") Silencio de 5segundos", "Simbolo ↑ Entonacion ascendente", "Simbolo ↓ Entonacion descendente",
                "Simbolo → Entonacion mantenida", "Simbolo [ Inicio solapamiento", "Palabra sí ", "Simbolo ] Final solapamiento",
                "Simbolo = Mantenimiento del turno", "Simbolo ¡ Exclamación", "Palabra ay ", "Palabra ! ", "Simbolo § Sucesion inmediata",
                "Simbolo - Reinicio", "Palabra no ", "Simbolo º()º Bajo", "Palabra bajo ", "Simbolo ( ) Reconstruido",
                "Simbolo // Pausa intermedia" }, Elementos(Lineas(xml)[0]));
        }

        [Fact]
        public void Una_linea_sin_interlocutor_sigue_al_anterior()
        {
            XElement xml = Corpus.Etiquetar(Corpus.CarpetaNueva(), "turnos", false, "A: hola", "sigo yo", "y sigo", "B: vale");

            Assert.Equal(new[] { "A", "A", "A", "B" }, Lineas(xml).Select(l => (string)l.Attribute("Interlocutor")));
        }

        [Fact]
        public void El_estado_resume_el_de_los_elementos_y_el_de_las_lineas()
        {
            string ruta = Corpus.CarpetaNueva();
            XElement xml = Corpus.Etiquetar(ruta, "palabras", false, "A: hola /", "B: / //", "");
            Assert.Equal(new[] { "Creado", "Etiquetado", "Sin elementos" }, Lineas(xml).Select(l => (string)l.Attribute("Estado")));
            Assert.Equal("Creado", (string)xml.Attribute("Estado"));

            xml = Corpus.Etiquetar(ruta, "pausas", false, "A: / //", "");
            Assert.Equal("Etiquetado", (string)xml.Attribute("Estado"));
        }
    }
}
