using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using classes;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace tests
{
    /// <summary>Carpetas del programa y transcripciones etiquetadas con su propio código.</summary>
    static class Corpus
    {
        public static readonly string Raiz = BuscarRaiz();

        /// <summary>002_presentacion/, la carpeta que el programa alcanza con "..\\..\\..\\..\\..\\".</summary>
        public static string Presentacion => Path.Combine(Raiz, "002_presentacion") + "/";

        static string BuscarRaiz()
        {
            string carpeta = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(carpeta, "002_presentacion")))
                carpeta = Path.GetDirectoryName(carpeta.TrimEnd('/'));
            return carpeta;
        }

        /// <summary>Una carpeta nueva con xml/ dentro, como la raíz del programa.</summary>
        public static string CarpetaNueva()
        {
            string ruta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(ruta + "xml");
            return ruta;
        }

        public static XElement Etiquetar(string ruta, string nombre, bool etiquetar, params string[] lineas)
        {
            SortedList<int, string> lista = new SortedList<int, string>();
            for (int i = 0; i < lineas.Length; i++)
                lista.Add(i + 1, lineas[i] + "\r\n");
            Assert.True(new Etiquetado().etiquetar(nombre, lista, etiquetar, ruta));
            return XElement.Load(ruta + "xml/" + nombre.Replace(".doc", "") + ".xml");
        }
    }
}
