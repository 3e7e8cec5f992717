/*
 * Maps the transcription xml file to objects for XmlSerializer. A Transcripcion holds its Lineas,
 * and each TranscripcionLinea holds its Elementos. Every scalar value is read from and written as
 * an attribute, and the root element has no namespace.
 */
using System;
using System.Xml.Serialization;

namespace classes
{
    /**
     * Modelo del fichero xml de una transcripción: Transcripcion > Lineas > Linea > Elementos > Elemento.
     */
    [XmlRoot(Namespace = "", IsNullable = false)]
    public class Transcripcion
    {
        /// <summary>
        /// Serialized as a &lt;Lineas&gt; element that wraps one &lt;Linea&gt; child per item.
        /// </summary>
        [XmlArrayItem("Linea", IsNullable = false)]
        public TranscripcionLinea[] Lineas { get; set; }

        [XmlAttribute]
        public String Nombre { get; set; }

        /// <summary>
        /// Written and read in the xs:dateTime text format that XmlSerializer uses for DateTime.
        /// </summary>
        [XmlAttribute]
        public DateTime Ultima_revisión { get; set; }

        [XmlAttribute]
        public String Estado { get; set; }
    }

    public class TranscripcionLinea
    {
        /// <summary>
        /// Same wrapping as Lineas: an &lt;Elementos&gt; element with one &lt;Elemento&gt; child
        /// per item.
        /// </summary>
        [XmlArrayItem("Elemento", IsNullable = false)]
        public TranscripcionLineaElemento[] Elementos { get; set; }

        [XmlAttribute]
        public int Numero { get; set; }

        [XmlAttribute]
        public String Interlocutor { get; set; }

        [XmlAttribute]
        public String Contenido { get; set; }

        [XmlAttribute]
        public String Estado { get; set; }
    }

    public class TranscripcionLineaElemento
    {
        [XmlAttribute]
        public String Tipo { get; set; }

        [XmlAttribute]
        public int Posicion { get; set; }

        [XmlAttribute]
        public String Aparicion { get; set; }

        [XmlAttribute]
        public String Etiqueta { get; set; }

        [XmlAttribute]
        public String Forma_de_cita { get; set; }

        [XmlAttribute]
        public String Estado { get; set; }
    }
}
