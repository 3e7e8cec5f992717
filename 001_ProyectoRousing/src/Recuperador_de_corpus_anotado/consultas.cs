/*
 * Runs sequence searches over a folder of annotated XML corpus files and returns each matched line
 * together with its neighbouring lines. A query string is split into typed terms that all share
 * one maximum gap, and consultar picks a search routine based on whether every term has the same
 * type. Each routine loads every file and finds the lines where the first term occurs. It then
 * narrows those lines term by term, keeping only occurrences that follow a previous match within
 * the gap. Hits are flattened into file, line and position triples, capped by max, and expanded
 * into six-field rows with the surrounding text, while consulta_estado separately reads a status
 * attribute from each file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace classes
{
    /// <summary>
    /// The class holds no fields. Every query or status call loads the XML files from disk again,
    /// so nothing carries over from one call to the next.
    /// </summary>
    public class Consultas
    {
        public List<string[]> consulta(string consulta, int espacio, int max, string ruta) 
        {
            List<string[]> resultado =  new List<string[]>();
            // Each typed term is a three-slot array: the term text, its type name, and espacio as
            // a string. The narrowing queries turn that string back into a number with int.Parse.
            List<string[]> consulta_tipada = tipar(consulta,espacio);
            resultado = consultar(consulta_tipada,max, ruta);
            return resultado;
        }
        //Obtiene las líneas, posición del elemento y el nombre del documento, de las líneas resultantes
        private List<string[]> procesar_resultado(List<string[]> lista) {
            List<string[]> procesada = new List<string[]>();
            // cont indexes the context slots of the row being built and is shared by every
            // iteration of the loop below.
            int cont = 0;
            foreach (string[] result in lista) {
                // Each hit names its file by the path that Directory.GetFiles produced, so the
                // document is parsed again for every hit, even when several hits come from the
                // same file.
                XElement line_creator = XElement.Load(result[0]);
                IEnumerable<string> lines = from l in line_creator.Element("Lineas").Elements()
                                               where ((string)l.Attribute("Numero") == result[1] || 
                                               (string) l.Attribute("Numero") == (int.Parse(result[1])-1).ToString() || 
                                               (string) l.Attribute("Numero") == (int.Parse(result[1]) + 1).ToString())
                                               select l.Attribute("Contenido").Value;
                // Row layout: slots 0 to 2 hold up to three context lines, slot 3 the file path,
                // slot 4 the matched line number, and slot 5 the position of the last term matched
                // on that line.
                string[] procesada_individual = new string[6];
                foreach(string line in lines){ 
                    procesada_individual[cont] = line;
                    cont++;
                }
                procesada_individual[3] = result[0];
                procesada_individual[4] = result[1];
                procesada_individual[5] = result[2];
                // cont must be reset here. Otherwise the next row would start writing its context
                // lines where this one stopped, past slot 2.
                cont = 0;
                procesada.Add(procesada_individual);
            }
            return procesada;
        }
        private List<string[]> tipar(string consulta, int espacio) 
        {
            List<string[]> resultado = new List<string[]>();
            string[] separada = consulta.Split(' ');
            foreach (string param in separada) {
                string[] parametros = new string[3];
                if (param.StartsWith('@'.ToString())) {
                    parametros[0] = param.Substring(1, param.Length - 1);
                    parametros[1] = "etiqueta_gramatical";
                    parametros[2] = espacio.ToString();
                    resultado.Add(parametros);
                }
                else if (param.StartsWith('\\'.ToString())) {
                    parametros[0] = param.Substring(1, param.Length - 1);
                    parametros[1] = "simbolo";
                    parametros[2] = espacio.ToString();
                    resultado.Add(parametros);
                }
                else {
                    parametros[0] = param;
                    parametros[1] = "literal";
                    parametros[2] = espacio.ToString();
                    resultado.Add(parametros);
                }
            }
            return resultado;
        }
        /// <summary>
        /// Public, so callers may pass terms that are already typed. Only files ending in .xml
        /// directly inside ruta are searched, not subfolders, and Directory.GetFiles throws if ruta
        /// does not exist. The file order follows GetFiles, which promises no sorting, so the files
        /// that fill a capped result are not fixed by name.
        /// </summary>
        public List<string[]> consultar(List<string[]> parametros, int max, string ruta) 
        {
            string[] files = Directory.GetFiles(ruta, "*.xml");
            List<string[]> resultado = new List<string[]>();
            string tipo = "";
            if (parametros.Count != 0)
            {
                // Records the first term's type and stops at the first term whose type differs,
                // marking the query as combinada. A literal followed by a tag term, for instance,
                // goes to combinada. The list keeps its order, which the narrowing later relies
                // on.
                foreach (string[] param in parametros) {
                    if (tipo == "") {
                        tipo = param[1];
                    }
                    else if (tipo != param[1]) {
                        tipo = "combinada";
                        break;
                    }
                }
            }
            switch (tipo) {
                // With no terms, no document is loaded, and the empty list returns without the
                // context step.
                case "": 
                    return resultado;
                case "combinada":
                    resultado = combinada(parametros, max, files);
                    break;
                case "literal":
                    resultado = literal(parametros, max, files);
                    break;
                case "simbolo":
                    resultado = simbolos(parametros, max, files);
                    break;
                case "etiqueta_gramatical":
                    resultado = categoria(parametros, max, files);
                    break;
            }
            // Turns the four-slot hits into six-slot rows with context. A type name outside the
            // four cases leaves resultado empty, so an empty list comes back.
            resultado = procesar_resultado(resultado);
            return resultado;

        }
        /// <summary>
        /// Maps each given path to the Estado attribute of its root element. A missing attribute
        /// maps to null, because the string cast of a null XAttribute yields null. SortedList.Add
        /// throws ArgumentException if a path appears twice, and XElement.Load throws on a file
        /// that is not well-formed XML.
        /// </summary>
        public SortedList<string,string> consulta_estado(string[] files) {
            SortedList<string, string> estados = new SortedList<string, string>();
            foreach (string file in files)
            {
                XElement document = XElement.Load(file);
                XAttribute attribute = document.Attribute("Estado");
                estados.Add(file, (string)attribute);
            }
            return estados;
        }

        /// <summary>
        /// Handles queries whose terms are all symbols; literal and categoria repeat this control
        /// flow with their own matchers. Hits are emitted per file, then per line key in SortedList
        /// order. That order compares line numbers as strings, so line "10" comes before line "9".
        /// Each hit has four slots: path, line number and position, with the last slot left null.
        /// </summary>
        private List<string[]> simbolos(List<string[]> parametros, int max, string[] files) 
        {
            List<string[]> resultado = new List<string[]>();
            // lista is reused across files and holds the narrowed map for the current file. It is
            // cleared at the end of each iteration, so a file whose first term finds nothing
            // cannot emit the previous file's lines again.
            SortedList<string, List<string>> lista = new SortedList<string, List<string>>();
            SortedList<string,List<string>> lista_inicial;
            foreach (string file in files)
            {
                lista_inicial = new SortedList<string, List<string>>();
                XElement document = XElement.Load(file);
                // Matches the first term against every line of the document, producing a map from
                // line number to the positions where it occurs. espacio plays no part at this
                // stage.
                lista_inicial = simbolos_query_inicial(document, parametros);
                // With a single term, the initial matches are the final hits, and no narrowing
                // runs.
                if (parametros.Count == 1)
                {
                    if (lista_inicial.Count > 0)
                    {
                        foreach (string linea in lista_inicial.Keys)
                        {
                            // A fresh array per line; its first two slots stay fixed while slot 2
                            // changes for each position.
                            string[] resultados = new string[4];
                            resultados[0] = file;
                            resultados[1] = linea;
                            List<string> val = new List<string>();
                            lista_inicial.TryGetValue(linea, out val);
                            foreach (string posicion in val)
                            {
                                resultados[2] = posicion;
                                // resultados is reused for every position of the line, so a copy
                                // is added. Without Clone, all entries for the line would share
                                // one array and end up showing its last position.
                                resultado.Add((string[])resultados.Clone());
                                // max is checked after each single addition, so equality is enough
                                // to stop exactly at the cap. A value of 0 disables the check, and
                                // a negative max never equals the count, so it also means no cap.
                                // The same check repeats at each loop level to leave the position,
                                // line and file loops in turn.
                                if (((max) != 0) && ((max) == resultado.Count))
                                {
                                    break;
                                }
                            }
                            if (((max) != 0) && ((max) == resultado.Count))
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    if (lista_inicial.Count() != 0)
                    {
                        // Each following term narrows the map: a line survives only if the term
                        // occurs within espacio positions after one of its kept positions. The
                        // map's positions then become those of that term. Once the map is empty it
                        // stays empty for the rest of the chain, since the narrowing step iterates
                        // only existing keys.
                        lista = lista_inicial;
                        for (int i = 1; i < parametros.Count; i++)
                        {
                            lista = simbolos_query(document, lista, parametros[i]);
                        }
                    }
                    if (lista.Count > 0)
                    {
                        foreach (string linea in lista.Keys)
                        {
                            string[] resultados = new string[4];
                            resultados[0] = file;
                            resultados[1] = linea;
                            List<string> val = new List<string>();
                            lista.TryGetValue(linea, out val);
                            foreach (string posicion in val)
                            {
                                resultados[2] = posicion;
                                resultado.Add((string[])resultados.Clone());
                                if (((max) != 0) && ((max) == resultado.Count))
                                {
                                    break;
                                }
                            }
                            if (((max) != 0) && ((max) == resultado.Count))
                            {
                                break;
                            }
                        }
                    }
                    // Leaving here already ends the file loop. The check below serves the
                    // single-term branch, which has no break of its own at this level.
                    if (((max) != 0) && ((max) == resultado.Count))
                    {
                        break;
                    }
                }
                if (((max) != 0) && ((max) == resultado.Count))
                {
                    break;
                }
                lista.Clear();
            }
            return resultado;
        }
        /// <summary>
        /// Same flow as simbolos, but each element is matched by comparing the term with its
        /// Aparicion attribute.
        /// </summary>
        private List<string[]> literal(List<string[]> parametros, int max, string[] files) 
        {
            List<string[]> resultado = new List<string[]>();
            SortedList<string, List<string>> lista = new SortedList<string, List<string>>();
            SortedList<string, List<string>> lista_inicial;
            foreach (string file in files)
            {
                lista_inicial = new SortedList<string, List<string>>();
                XElement document = XElement.Load(file);
                // Literal matching uses string ==, an exact, case-sensitive comparison, so "Casa"
                // and "casa" are different terms.
                lista_inicial = literal_query_inicial(document, parametros);
                if (parametros.Count == 1)
                {
                    if (lista_inicial.Count > 0)
                    {
                        foreach (string linea in lista_inicial.Keys)
                        {
                            string[] resultados = new string[4];
                            resultados[0] = file;
                            resultados[1] = linea;
                            List<string> val = new List<string>();
                            lista_inicial.TryGetValue(linea, out val);
                            foreach (string posicion in val)
                            {
                                resultados[2] = posicion;
                                resultado.Add((string[])resultados.Clone());
                                if (((max) != 0) && ((max) == resultado.Count))
                                {
                                    break;
                                }
                            }
                            if (((max) != 0) && ((max) == resultado.Count))
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    if (lista_inicial.Count() != 0)
                    {
                        // lista and lista_inicial name the same map here. literal_query builds a
                        // new map on every call, so the chain never changes lista_inicial itself.
                        lista = lista_inicial;
                        for (int i = 1; i < parametros.Count; i++)
                        {
                            lista = literal_query(document, lista, parametros[i]);
                        }
                    }
                    if (lista.Count > 0)
                    {
                        foreach (string linea in lista.Keys)
                        {
                            string[] resultados = new string[4];
                            resultados[0] = file;
                            resultados[1] = linea;
                            List<string> val = new List<string>();
                            lista.TryGetValue(linea, out val);
                            foreach (string posicion in val)
                            {
                                resultados[2] = posicion;
                                resultado.Add((string[])resultados.Clone());
                                if (((max) != 0) && ((max) == resultado.Count))
                                {
                                    break;
                                }
                            }
                            if (((max) != 0) && ((max) == resultado.Count))
                            {
                                break;
                            }
                        }
                    }
                    if (((max) != 0) && ((max) == resultado.Count))
                    {
                        break;
                    }
                }
                if (((max) != 0) && ((max) == resultado.Count))
                {
                    break;
                }
                lista.Clear();
            }
            return resultado;
        }
        private List<string[]> categoria(List<string[]> parametros, int max, string[] files) 
        {
            List<string[]> resultado = new List<string[]>();
            SortedList<string, List<string>> lista = new SortedList<string, List<string>>();
            SortedList<string, List<string>> lista_inicial;
            foreach (string file in files)
            {
                lista_inicial = new SortedList<string, List<string>>();
                XElement document = XElement.Load(file);
                // Runs the same initial-then-narrow flow, with gramatical_query applying the same
                // first-character test to later terms.
                lista_inicial = gramatical_query_inicial(document, parametros);
                if (parametros.Count == 1)
                {
                    if (lista_inicial.Count > 0)
                    {
                        foreach (string linea in lista_inicial.Keys)
                        {
                            string[] resultados = new string[4];
                            resultados[0] = file;
                            resultados[1] = linea;
                            List<string> val = new List<string>();
                            lista_inicial.TryGetValue(linea, out val);
                            foreach (string posicion in val)
                            {
                                resultados[2] = posicion;
                                resultado.Add((string[])resultados.Clone());
                                if (((max) != 0) && ((max) == resultado.Count))
                                {
                                    break;
                                }
                            }
                            if (((max) != 0) && ((max) == resultado.Count))
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    if (lista_inicial.Count() != 0)
                    {
                        lista = lista_inicial;
                        for (int i = 1; i < parametros.Count; i++)
                        {
                            lista = gramatical_query(document, lista, parametros[i]);
                        }
                    }
                    if (lista.Count > 0)
                    {
                        foreach (string linea in lista.Keys)
                        {
                            string[] resultados = new string[4];
                            resultados[0] = file;
                            resultados[1] = linea;
                            List<string> val = new List<string>();
                            lista.TryGetValue(linea, out val);
                            foreach (string posicion in val)
                            {
                                resultados[2] = posicion;
                                resultado.Add((string[])resultados.Clone());
                                if (((max) != 0) && ((max) == resultado.Count))
                                {
                                    break;
                                }
                            }
                            if (((max) != 0) && ((max) == resultado.Count))
                            {
                                break;
                            }
                        }
                    }
                    if (((max) != 0) && ((max) == resultado.Count))
                    {
                        break;
                    }
                }
                if (((max) != 0) && ((max) == resultado.Count))
                {
                    break;
                }
                lista.Clear();
            }
            return resultado;
        }
        /// <summary>
        /// Used when the terms differ in type. The first term's type picks the initial matcher, and
        /// each later term's type picks its own narrowing matcher. So a literal followed by a tag
        /// term checks the literal against Aparicion, and the following word against the first
        /// letter of Etiqueta.
        /// </summary>
        private List<string[]> combinada(List<string[]> parametros, int max, string[] files) 
        {
            List<string[]> resultado = new List<string[]>();
            SortedList<string, List<string>> lista = new SortedList<string, List<string>>();
            SortedList<string,List<string>> lista_inicial;
            foreach (string file in files)
            {
                lista_inicial = new SortedList<string, List<string>>();
                XElement document = XElement.Load(file);
                // The type comes from the term's second slot, the value tipar sets.
                switch (parametros[0][1])
                {
                    case "literal":
                        lista_inicial = literal_query_inicial(document, parametros);
                        break;
                    case "simbolo":
                        lista_inicial = simbolos_query_inicial(document, parametros);
                        break;
                    case "etiqueta_gramatical":
                        lista_inicial = gramatical_query_inicial(document, parametros);
                        break;
                    default:
                        // An unknown type name returns null at once, dropping any hits already
                        // gathered from earlier files.
                        return null;
                }
                if (parametros.Count == 1)
                {
                    if (lista_inicial.Count > 0)
                    {
                        foreach (string linea in lista_inicial.Keys)
                        {
                            string[] resultados = new string[4];
                            resultados[0] = file;
                            resultados[1] = linea;
                            List<string> val = new List<string>();
                            lista_inicial.TryGetValue(linea, out val);
                            foreach (string posicion in val)
                            {
                                resultados[2] = posicion;
                                resultado.Add((string[])resultados.Clone());
                                if (((max) != 0) && ((max) == resultado.Count))
                                {
                                    break;
                                }
                            }
                            if (((max) != 0) && ((max) == resultado.Count))
                            {
                                break;
                            }
                        }
                    }
                }
                else
                {
                    if (lista_inicial.Count() != 0)
                    {
                        lista = lista_inicial;
                        for (int i = 1; i < parametros.Count; i++)
                        {
                            // Types may alternate freely, for example literal, symbol, literal.
                            // Each step looks only at the positions kept by the step before it.
                            switch (parametros[i][1])
                            {
                                case "literal":
                                    lista = literal_query(document, lista, parametros[i]);
                                    break;
                                case "simbolo":
                                    lista = simbolos_query(document, lista, parametros[i]);
                                    break;
                                case "etiqueta_gramatical":
                                    lista = gramatical_query(document, lista, parametros[i]);
                                    break;
                                default:
                                    return null;
                            }
                        }
                    }
                    // Emission and capping work as in the single-type routines, with positions
                    // that belong to the last term of the chain.
                    if (lista.Count > 0)
                    {
                        foreach (string linea in lista.Keys)
                        {
                            string[] resultados = new string[4];
                            resultados[0] = file;
                            resultados[1] = linea;
                            List<string> val = new List<string>();
                            lista.TryGetValue(linea, out val);
                            foreach (string posicion in val)
                            {
                                resultados[2] = posicion;
                                resultado.Add((string[])resultados.Clone());
                                if (((max) != 0) && ((max) == resultado.Count))
                                {
                                    break;
                                }
                            }
                            if (((max) != 0) && ((max) == resultado.Count))
                            {
                                break;
                            }
                        }
                    }
                    if (((max) != 0) && ((max) == resultado.Count))
                    {
                        break;
                    }
                }
                if (((max) != 0) && ((max) == resultado.Count))
                {
                    break;
                }
                lista.Clear();
            }
            return resultado;
        }
        /// <summary>
        /// Narrowing step for a literal term. For every kept line and each kept position p in it,
        /// it finds elements of that line whose Posicion lies from p+1 to p+espacio and whose
        /// Aparicion equals the term. With espacio 0 or less the range is empty and no line
        /// survives. Each surviving line appears once, holding the new term's positions without
        /// repeats, even when two earlier positions reach the same element.
        /// </summary>
        private SortedList<string, List<string>> literal_query(XElement root, SortedList<string, List<string>> lista, string[] parametros)
        {
            SortedList<string, List<string>> lista_final = new SortedList<string, List<string>>();
            foreach (string linea in lista.Keys)
            {
                List<string> posiciones = new List<string>();
                // TryGetValue succeeds here because the key comes from the same map's Keys.
                lista.TryGetValue(linea, out posiciones);
                string[] resultado = new string[2];
                foreach (string posicion in posiciones)
                {

                    // The line is found again by its Numero text. If several lines share a number,
                    // elements of all of them are tested, and every hit is filed under that shared
                    // number. Posicion and the gap must parse as integers, or int.Parse throws
                    // FormatException.
                    var temp = from l in root.Element("Lineas").Elements()
                               where (string)l.Attribute("Numero") == linea
                               select new
                               {
                                   pos_el = from ele in l.Element("Elementos").Elements()
                                            where (int.Parse((string)ele.Attribute("Posicion")) > int.Parse(posicion)
                                            && (int.Parse((string)ele.Attribute("Posicion")) <= int.Parse(posicion)
                                            + int.Parse(parametros[2])) && parametros[0] == (string)ele.Attribute("Aparicion"))
                                            select new
                                            {
                                                numero = l.Attribute("Numero").Value,
                                                posicion = (string)ele.Attribute("Posicion")
                                            }
                               };
                    // The query is lazy: Count() runs it once and the foreach runs it again, while
                    // the inner pos_el query runs only when it is enumerated.
                    if (temp.Count() != 0)
                    {
                        foreach (var result in temp)
                        {
                            foreach (var r in result.pos_el)
                            {
                                resultado[0] = r.numero;
                                resultado[1] = r.posicion;
                                if (resultado[0] != null)
                                {
                                    List<string> val = new List<string>();
                                    // A position already recorded for the line is not added again.
                                    // A line seen for the first time gets a fresh single-item
                                    // list.
                                    if (lista_final.Count != 0 && lista_final.ContainsKey(resultado[0]))
                                    {
                                        lista_final.TryGetValue(resultado[0], out val);
                                        if (!val.Contains(resultado[1]))
                                            val.Add(resultado[1]);
                                        lista_final.Remove(resultado[0]);
                                        lista_final.Add(resultado[0], val);
                                    }
                                    else
                                    {
                                        val.Add(resultado[1]);
                                        lista_final.Add(resultado[0], val);
                                    }
                                    // resultado is a two-slot scratch array reused for every
                                    // element found, so it is emptied after each insert.
                                    resultado[0] = null;
                                    resultado[1] = null;
                                }
                            }
                        }
                    }
                }
            }
            return lista_final;
        }
        /// <summary>
        /// Narrowing step for a symbol term. It uses the same window test as literal_query, but the
        /// element must have Tipo Simbolo and an Etiqueta that contains the term as a substring. A
        /// term like F therefore matches any symbol tag holding an F anywhere, and the empty term
        /// from a bare backslash matches every symbol in the window.
        /// </summary>
        private SortedList<string, List<string>> simbolos_query(XElement root, SortedList<string, List<string>> lista, string[] parametros)
        {
            SortedList<string, List<string>> lista_final = new SortedList<string, List<string>>();
            foreach (string linea in lista.Keys)
            {
                List<string> posiciones = new List<string>();
                lista.TryGetValue(linea, out posiciones);
                string[] resultado = new string[2];
                foreach (string posicion in posiciones)
                {
                    var temp = from l in root.Element("Lineas").Elements()
                               where (string)l.Attribute("Numero") == linea
                               select new
                               {
                                   // Because && short-circuits, Etiqueta is read only for elements
                                   // inside the window whose Tipo is Simbolo.
                                   pos_el = from ele in l.Element("Elementos").Elements()
                                            where (int.Parse((string)ele.Attribute("Posicion")) > int.Parse(posicion)
                                            && (int.Parse((string)ele.Attribute("Posicion")) <= int.Parse(posicion)
                                            + int.Parse(parametros[2])) && (string)ele.Attribute("Tipo") == "Simbolo"
                                            && ((string)ele.Attribute("Etiqueta")).Contains(parametros[0]))
                                            select new
                                            {
                                                numero = l.Attribute("Numero").Value,
                                                posicion = (string)ele.Attribute("Posicion")
                                            }
                               };
                    if (temp.Count() != 0)
                    {
                        foreach (var result in temp)
                        {
                            foreach (var r in result.pos_el)
                            {
                                resultado[0] = r.numero;
                                resultado[1] = r.posicion;
                                if (resultado[0] != null)
                                {
                                    List<string> val = new List<string>();
                                    if (lista_final.Count != 0 && lista_final.ContainsKey(resultado[0]))
                                    {
                                        lista_final.TryGetValue(resultado[0], out val);
                                        if (!val.Contains(resultado[1]))
                                            val.Add(resultado[1]);
                                        lista_final.Remove(resultado[0]);
                                        lista_final.Add(resultado[0], val);
                                    }
                                    else
                                    {
                                        val.Add(resultado[1]);
                                        lista_final.Add(resultado[0], val);
                                    }
                                    resultado[0] = null;
                                    resultado[1] = null;
                                }
                            }
                        }
                    }
                }
            }
            return lista_final;
        }
        /// <summary>
        /// Narrowing step for a tag term. The element must have Tipo Palabra, and the first
        /// character of its Etiqueta must equal the whole term. An empty Etiqueta gives the null
        /// character through ElementAtOrDefault, so such an element does not match an ordinary
        /// term.
        /// </summary>
        private SortedList<string, List<string>> gramatical_query(XElement root, SortedList<string, List<string>> lista, string[] parametros)
        {
            SortedList<string, List<string>> lista_final = new SortedList<string, List<string>>();
            foreach (string linea in lista.Keys)
            {
                List<string> posiciones = new List<string>();
                lista.TryGetValue(linea, out posiciones);
                string[] resultado = new string[2];
                foreach (string posicion in posiciones)
                {
                    var temp = from l in root.Element("Lineas").Elements()
                               where (string)l.Attribute("Numero") == linea
                               select new
                               {
                                   // The window is the same as in the other narrowing steps:
                                   // Posicion must be greater than p and at most p plus the gap.
                                   pos_el = from ele in l.Element("Elementos").Elements()
                                            where (int.Parse((string)ele.Attribute("Posicion")) > int.Parse(posicion)
                                            && (int.Parse((string)ele.Attribute("Posicion")) <= int.Parse(posicion)
                                            + int.Parse(parametros[2])) && (string)ele.Attribute("Tipo") == "Palabra"
                                            && parametros[0] == ((string)ele.Attribute("Etiqueta")).ElementAtOrDefault(0).ToString())
                                            select new
                                            {
                                                numero = l.Attribute("Numero").Value,
                                                posicion = (string)ele.Attribute("Posicion")
                                            }
                               };
                    if (temp.Count() != 0)
                    {
                        foreach (var result in temp)
                        {
                            foreach (var r in result.pos_el)
                            {
                                resultado[0] = r.numero;
                                resultado[1] = r.posicion;
                                if (resultado[0] != null)
                                {
                                    List<string> val = new List<string>();
                                    if (lista_final.Count != 0 && lista_final.ContainsKey(resultado[0]))
                                    {
                                        lista_final.TryGetValue(resultado[0], out val);
                                        if (!val.Contains(resultado[1]))
                                            val.Add(resultado[1]);
                                        lista_final.Remove(resultado[0]);
                                        lista_final.Add(resultado[0], val);
                                    }
                                    else
                                    {
                                        val.Add(resultado[1]);
                                        lista_final.Add(resultado[0], val);
                                    }
                                    resultado[0] = null;
                                    resultado[1] = null;
                                }
                            }
                        }
                    }
                }
            }
            return lista_final;
        }
        /// <summary>
        /// Initial match for a literal term. It scans every line's Elementos and groups, by the
        /// line's Numero, the positions whose Aparicion equals the first term's text. Only the
        /// first term of the list is used here; later terms are applied by the narrowing steps. The
        /// root needs a Lineas child and each line an Elementos child, or enumeration throws
        /// NullReferenceException.
        /// </summary>
        private SortedList<string, List<string>> literal_query_inicial(XElement root, List<string[]> parametros)
        {
            SortedList<string, List<string>> lista_inicial = new SortedList<string, List<string>>();
            var lines = from l in root.Element("Lineas").Elements()
                        select new
                        {
                            pos_el = from el in l.Element("Elementos").Elements()
                                     where parametros[0][0] == (string)el.Attribute("Aparicion")
                                     select new
                                     {
                                         numero = l.Attribute("Numero").Value,
                                         posicion = (string)el.Attribute("Posicion")
                                     }
                        };
            // An empty Lineas gives an empty map, and the calling routine then produces no hits
            // for this file.
            if(lines.Count() != 0)
            {
                foreach(var result in lines)
                {
                    foreach (var r in result.pos_el) {
                        List<string> val = new List<string>();
                        // Lines sharing one Numero merge into a single key, whose list holds the
                        // positions from all of them. Positions are appended in document order,
                        // and repeats are not removed.
                        if (lista_inicial.ContainsKey(r.numero))
                        {
                            lista_inicial.TryGetValue(r.numero, out val);
                            val.Add(r.posicion);
                            lista_inicial.Remove(r.numero);
                            lista_inicial.Add(r.numero, val);
                        }
                        else
                        {
                            val.Add(r.posicion);
                            lista_inicial.Add(r.numero, val);
                        }
                    }
                }
            }
            return lista_inicial;
        }
        /// <summary>
        /// Initial match for a symbol term: the element needs Tipo Simbolo and an Etiqueta
        /// containing the term's text as a substring. Positions are grouped by line as in the
        /// literal version.
        /// </summary>
        private SortedList<string, List<string>> simbolos_query_inicial(XElement root, List<string[]> parametros)
        {
            SortedList<string, List<string>> lista_inicial = new SortedList<string, List<string>>();
            var lines = from l in root.Element("Lineas").Elements()
                        select new
                        {
                            pos_el = from el in l.Element("Elementos").Elements()
                                     where ((string)el.Attribute("Tipo") == "Simbolo" && ((string)el.Attribute("Etiqueta")).Contains(parametros[0][0]))                                     
                                     select new
                                     {
                                         numero = l.Attribute("Numero").Value,
                                         posicion = (string)el.Attribute("Posicion")
                                     }
                        };
            if (lines.Count() != 0)
            {
                foreach (var result in lines)
                {
                    foreach (var r in result.pos_el)
                    {
                        List<string> val = new List<string>();
                        if (lista_inicial.ContainsKey(r.numero))
                        {
                            lista_inicial.TryGetValue(r.numero, out val);
                            val.Add(r.posicion);
                            lista_inicial.Remove(r.numero);
                            lista_inicial.Add(r.numero, val);
                        }
                        else
                        {
                            val.Add(r.posicion);
                            lista_inicial.Add(r.numero, val);
                        }
                    }
                }
            }
            return lista_inicial;
        }

        /// <summary>
        /// Initial match for a tag term: the element needs Tipo Palabra, and the first character of
        /// its Etiqueta must equal the term. Positions are grouped by line like the other initial
        /// queries, and the result feeds categoria or combinada.
        /// </summary>
        private SortedList<string, List<string>> gramatical_query_inicial(XElement root, List<string[]> parametros)
        {
            SortedList<string, List<string>> lista_inicial = new SortedList<string, List<string>>();
            var lines = from l in root.Element("Lineas").Elements()
                        select new
                        {
                            pos_el = from el in l.Element("Elementos").Elements()
                                     where ((string)el.Attribute("Tipo") == "Palabra" 
                                     && parametros[0][0] 
                                     == ((string)el.Attribute("Etiqueta")).ElementAtOrDefault(0).ToString())
                                     select new
                                     {
                                         numero = l.Attribute("Numero").Value,
                                         posicion = (string)el.Attribute("Posicion")
                                     }
                        };
            if (lines.Count() != 0)
            {
                foreach (var result in lines)
                {
                    foreach (var r in result.pos_el)
                    {
                        List<string> val = new List<string>();
                        if (lista_inicial.ContainsKey(r.numero))
                        {
                            lista_inicial.TryGetValue(r.numero, out val);
                            val.Add(r.posicion);
                            lista_inicial.Remove(r.numero);
                            lista_inicial.Add(r.numero, val);
                        }
                        else
                        {
                            val.Add(r.posicion);
                            // Lines without any qualifying element get no key, so the map's keys
                            // are exactly the lines where the first term occurs.
                            lista_inicial.Add(r.numero, val);
                        }
                    }
                }
            }
            return lista_inicial;
        }
    }
}
