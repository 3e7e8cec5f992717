/*
 * Splits the paragraphs of a transcription document into numbered lines of words and transcription
 * symbols, can tag the words by running Freeling externally, and writes the result as XML. guardar
 * and etiquetar_doc read every Word paragraph through the clipboard into a SortedList keyed from 1
 * and pass it to etiquetar. etiquetar builds a texto, calls ProcesarLinea on each line and carries
 * speakers forward. It then calls freeling only when its flag is set, and calls xml in every case.
 * ProcesarLinea fills the per-line Elementos collections; freeling writes their words to a file
 * and later walks the same collections in the same order, matching each word to the next line
 * Freeling produced. The working files and the xml output folder sit under the folder given to
 * etiquetar, which must end in a path separator because file names are appended to it directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;
using Classes.Excepciones;
using System.Xml.Serialization;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;

namespace classes
{
    /**
     * Clase encargada de el etiquetado automático del texto.
     */
    public class Etiquetado
    {
        /**
         * Etiqueta la transcripción.
         */
        public bool etiquetar(String nombre, SortedList<int, String> lineas, Boolean etiquetar, String ruta)
        {
             // Four characters are cut from the end whenever ".doc" occurs in the name, so
             // "entrevista.doc" becomes "entrevista", the name later used for the texto and its
             // XML file.
             if(nombre.Contains(".doc"))
                 nombre = nombre.Substring(0, nombre.Length - 4);

            // The path is built by plain concatenation, so ruta has to end in a separator, as the
            // "..\..\..\..\..\" passed by guardar and etiquetar_doc does; the xml subfolder has to
            // exist before xml opens its writer, or StreamWriter throws.
            String outputFile = ruta + @"xml\";
            // Freeling's input file, output file and batch file are looked up directly in ruta,
            // not in the xml subfolder.
            String rutaFreeling = ruta;
            // Speaker of the previously processed line; it starts empty, so an empty first line
            // gets an empty string as its speaker.
            String inter = "";
            texto texto1 = new texto(nombre);
            linea linea1;
            // Distinct speakers in order of first appearance; it becomes texto1.Interlocutores
            // once every line has been processed.
            List<String> apariciones = new List<String>();
            String inter2;

            // A SortedList enumerates its keys in ascending order, so lines are processed in
            // document order and the speaker carry-over follows that order.
            foreach (int key in lineas.Keys)
            {                
                String linea = "";
                // Every key comes from Keys, so TryGetValue always finds it and the initial empty
                // string is overwritten.
                lineas.TryGetValue(key, out linea);
                linea1 = new linea(key, linea);

                // ProcesarLinea splits the line into elements and returns its speaker: the text
                // before the first colon, or null when the content is empty. The else binds to the
                // inner if: a speaker already in apariciones changes nothing, a new non-null one
                // is appended, and a null result makes the line take inter. Example: "ANA: hola",
                // "" and "LUIS: sí" give apariciones [ANA, LUIS], and the empty line gets ANA.
                if (!apariciones.Contains(inter2 = ProcesarLinea(linea1)))
                    if (inter2 != null)
                        apariciones.Add(inter2);
                    else
                        linea1.Interlocutor = inter;

                texto1.Lineas.Add(linea1.Numero, linea1);
                // inter is updated after the inheritance step, so a run of speakerless lines all
                // take the last explicit speaker before them.
                inter = linea1.Interlocutor;

            }
            texto1.Interlocutores = apariciones;
            // guardar passes false and etiquetar_doc passes true. Without tagging, the words keep
            // whatever Etiqueta, Formadecita and Estado the element constructors gave them, and
            // xml writes the null fields as empty strings.
            if (etiquetar)
                freeling(texto1, rutaFreeling);
            // The XML is written in both modes, after tagging when it ran, so the file holds the
            // tags that freeling merged in.
            xml(texto1, outputFile);
            // The result is always true; failures reach the caller as exceptions, which guardar
            // and etiquetar_doc show in a message box.
            return true;
        }

        /**
         * Procesa la linea recibida como parámetro y devuelve el interlocutor que habla.
         */
        private String ProcesarLinea(linea linea)
        {
            // simbolo and palabra hold the element being built just before it is added to
            // linea.Elementos.
            simbolo simbolo;
            palabra palabra;
            // index is the offset in linea.Contenido of the character being examined and serves as
            // the element's position; posicion is the running key under which elements are added
            // to linea.Elementos, starting at 0.
            int index = 0, posicion = 0;
            int i;
            // Previous character; it is '\0' before the first one, so the slash and º checks see
            // no predecessor at the start of the line.
            char last = '\0';
            // aux is the text after the speaker prefix; aux2 gathers the delimiters of a symbol
            // still being recognised, such as "(", "((." or "//"; aux3 gathers the letters of the
            // current word or the content inside a symbol.
            String aux = "", aux2 = "", aux3 = "";

            // An empty line produces no elements, and the else branch sets its speaker to null,
            // which makes etiquetar give it the previous speaker.
            if (linea.Contenido.Length > 0)
            {   /*Corregir errores de tipeo*/
                // Doubled single quote marks of three kinds are normalised to one double quote,
                // the character the silence marker expects; for example (3'') becomes (3").
                if (linea.Contenido.Contains(@"''"))
                    linea.Contenido = linea.Contenido.Replace(@"''", @"""");
                if (linea.Contenido.Contains(@"´´"))
                    linea.Contenido = linea.Contenido.Replace(@"´´", @"""");
                if(linea.Contenido.Contains(@"``"))
                    linea.Contenido = linea.Contenido.Replace(@"``", @"""");

                //esto lo he añadido yo para que el silencio que va entre comillas no me lo destruya todo.

                if (linea.Contenido.Contains(@"')") &&
                    int.TryParse(linea.Contenido.ElementAt(linea.Contenido.IndexOf(@"')") - 1).ToString(), out posicion))
                    {
                        // This runs only when the character just before the first "')" parses as a
                        // digit. Every "')" in the line is then replaced by one double quote, so
                        // (3') becomes (3". TryParse writes into posicion as a side effect.
                        linea.Contenido = linea.Contenido.Replace(@"')", @"""");
                    }
                // posicion served as the TryParse output above and must start at 0, because it is
                // the key of the first element added to linea.Elementos.
                posicion = 0;

                /*Eliminar Interlocutor*/
                if (linea.Contenido.Contains(':'))
                {
                    // Only the first colon marks the speaker; later colons are handled as
                    // punctuation by the ':' case. For "ANA: hola" the speaker is "ANA" and index
                    // becomes 4, the offset of the character after the colon.
                    linea.Interlocutor = linea.Contenido.Substring(0, linea.Contenido.IndexOf(':'));
                    index = linea.Contenido.IndexOf(':') + 1;
                }
                else
                    index = 0;

                // index starts at 0 or just past the colon, so the positions recorded for elements
                // are offsets in the full Contenido, not in aux.
                if (index == 0)
                {
                    aux = linea.Contenido;
                }
                else
                {
                    // Copies the rest of the line, including the space after the colon; that space
                    // only ends an empty word and adds nothing.
                    for (i = index; i < linea.Contenido.Length; i++)
                    {
                        aux = aux + linea.Contenido[i];
                    }
                }

                /* Etiquetar carácter a carácter */
                foreach (char letra in aux)
                {
                    /* Primero se cierran los simbolos acumulados en aux2 */
                    switch (aux2)
                    {
                        // Each character is handled in two steps: this first switch closes a
                        // symbol whose delimiters earlier characters completed, and the second
                        // switch then handles the current character. A silence marker gets here
                        // through '(', then digits in aux3, then '"', then ')'. For (3") starting
                        // at offset p, the next character has index p+4, and (index - 3) - 1 gives
                        // p, the offset of the opening parenthesis.
                        case @"("")": // Silencio
                            // With no digits collected, the marker is not emitted and aux2 keeps
                            // its value, so later characters keep seeing the same pending state.
                            if (aux3.Length > 0)
                            {
                                try
                                {
                                    // The description joins aux3 and "segundos" with no space
                                    // between them, so it reads "Silencio de 3segundos".
                                    simbolo = new simbolo("(" + aux3 + @""")", "Silencio de " + aux3 + @"segundos", (index - 3) - aux3.Length);
                                    linea.Elementos.Add(posicion++, simbolo);

                                }
                                catch (Exception ex)
                                {
                                    // Any exception from building or adding this symbol is
                                    // rethrown as Excepcion_crear_simbolo, carrying the original
                                    // message.
                                    throw new Excepcion_crear_simbolo("Error! al intentar añadir un nuevo simbolo se detecta " + ex.Message);
                                }
                                
                                // Both buffers are cleared only after a successful add, so the
                                // digits are not emitted again later as a word.
                                aux3 = "";
                                aux2 = "";
                            }
                            break;

                        // Reached after "((", a word, and "))". For ((casa)) at offset p, index is
                        // p+8 here, so the symbol gets p+8-4-4 = p. A separate palabra "casa" is
                        // added at index - 4 = p+4, so the doubtful word is still sent for
                        // tagging.
                        case @"(())": // Ininteligible
                            // aux3 normally holds no space, because the ' ' case empties it. In
                            // ((no sé)), "no" is already flushed as an ordinary word, and only
                            // "sé" ends up inside the symbol.
                            if (aux3.Length > 0 && !aux3.Contains(' '))
                            {
                                simbolo = new simbolo("((" + aux3 + "))", "Transcripcion dudosa", index - 4 - aux3.Length);
                                linea.Elementos.Add(posicion++, simbolo);
                                palabra = new palabra(aux3, index - aux3.Length);
                                linea.Elementos.Add(posicion++, palabra);
                                aux2 = "";
                                aux3 = "";

                            }
                            else
                            {
                                // Empty double brackets, (()), mark an undecipherable fragment;
                                // index - 4 points back to the first parenthesis.
                                simbolo = new simbolo("(())", "Fragmento indescifrable", index - 4);
                                linea.Elementos.Add(posicion++, simbolo);
                                aux2 = "";
                                aux3 = "";
                            }
                            break;

                        // aux2 reaches "((...))" only because the '.' case appends dots while aux2
                        // is "((", "((." or "((.."; index - 7 points back to the first
                        // parenthesis.
                        case "((...))" : //interrupcion de la transcripcion
                            simbolo = new simbolo("((...))", "Interrupcion de la grabacion", index-7);
                            linea.Elementos.Add(posicion++, simbolo);
                            aux2 = "";
                            break;
                        case "()": // Reconstruido
                            // RISAS inside single parentheses becomes one laughter symbol. The
                            // ordinary word flushes all skip the text RISAS, so it stays in aux3
                            // until this case clears it.
                            if (aux3.Equals("RISAS"))
                            {
                                simbolo = new simbolo("(RISAS)", "Entre risas", index - 4 - aux3.Length);
                                linea.Elementos.Add(posicion++, simbolo);
                                aux2 = "";
                                aux3 = "";
                            }
                            else {

                                // For (abc) at offset p, index is p+5 here and index - 2 - 3 gives
                                // p. Unlike the RISAS branch, aux3 is not cleared, so the
                                // reconstructed text is emitted afterwards as an ordinary word by
                                // the next delimiter or at the end of the line.
                                simbolo = new simbolo("( )", "Reconstruido", index - 2 - aux3.Length);
                                linea.Elementos.Add(posicion++, simbolo);
                                aux2 = "";
                            }
                            break;

                        // A single slash is closed only when the following character is not
                        // another slash, so "//" and "///" are not split into several short
                        // pauses; index - 1 is the slash itself.
                        case "/": // Pausa corta
                            if (!letra.Equals('/') && last.Equals('/'))
                            {
                                simbolo = new simbolo("/", "Pausa corta", index-1);
                                linea.Elementos.Add(posicion++, simbolo);
                                aux2 = "";
                            }
                            break;

                        // Two slashes followed by another character; index - 2 is the first slash.
                        // A third slash never gets here, because the '/' case emits the long pause
                        // directly.
                        case "//": // Pausa intermedia
                            if (!letra.Equals('/') && last.Equals('/'))
                            {
                                simbolo = new simbolo("//", "Pausa intermedia", index -2);
                                linea.Elementos.Add(posicion++, simbolo);
                                aux2 = "";
                            }
                            break;

                        // Incomplete states such as "(", "((" or "º(" are left pending for later
                        // characters.
                        default:
                            break;
                    }

                    switch (letra)
                    {

                        // A space ends the current word: the word gets the offset of its first
                        // letter, index - aux3.Length, and the buffer is emptied. The same flush
                        // opens most of the cases below.
                        case ' ':  //espacio en blanco
                            {
                                if (!aux3.Equals("") && !aux3.Equals(" ") && !aux3.Equals("RISAS"))
                                {
                                    palabra = new palabra(aux3, index - aux3.Length);
                                    linea.Elementos.Add(posicion++, palabra);
                                    aux3 = "";
                                }
                            } break;


                        // Closing exclamation marks, like commas, periods, colons, semicolons,
                        // ampersands and question marks, are stored as palabra rather than
                        // simbolo, so they are written to the Freeling input and receive tags.
                        case '!':  //  ! ---> !
                            {
                                if (!aux3.Equals("") && !aux3.Equals(" ") && !aux3.Equals("RISAS"))
                                {
                                    palabra = new palabra(aux3, index - aux3.Length);
                                    linea.Elementos.Add(posicion++, palabra);
                                    aux3 = "";
                                }
                                palabra = new palabra(letra.ToString(), index);
                                linea.Elementos.Add(posicion++, palabra);

                            } break;

                        // A quote right after a lone "(" belongs to a silence marker. Anywhere
                        // else it becomes a quote palabra at its own offset without flushing aux3,
                        // so a quote glued to the end of a word is added before that word.
                        case '"':  // " ---> "
                            {

                                if (aux2.Equals("("))
                                {
                                    aux2 += letra;
                                }
                                else
                                {
                                    palabra = new palabra(@""+'"'+"", index);
                                    linea.Elementos.Add(posicion++, palabra);
                                }
                            } break;

                        // These characters have no meaning of their own here and are kept inside
                        // the current word, just as the default case would keep them.
                        case '#': 
                            {
                                aux3 += letra;
                            } break;
                        case '$': 
                            {
                                aux3 += letra;
                            } break;
                        case '%':
                            {
                                aux3 += letra;
                                
                            } break;
                        case '&':  // & ---> &
                            {
                                if (!aux3.Equals("") && !aux3.Equals(" ") && !aux3.Equals("RISAS"))
                                {
                                    palabra = new palabra(aux3, index - aux3.Length);
                                    linea.Elementos.Add(posicion++, palabra);
                                    aux3 = "";
                                }
                                palabra = new palabra(letra.ToString(), index);
                                linea.Elementos.Add(posicion++, palabra);

                            } break;

                        // Apostrophes stay inside the word; freeling later treats words that
                        // contain one separately when the output line does not match them.
                        case '\'':  // ' ---> '
                            {
                                aux3 += letra;
                           
                            } break;

                        // The parenthesis is recorded in aux2 first, and then any word before it
                        // is flushed at its own offset; the parenthesis gets no element until its
                        // symbol is closed.
                        case '(':  // ( ---> (
                            {

                                aux2 += '(';
                                if (!aux3.Equals("") && !aux3.Equals(" ") && !aux3.Equals("RISAS"))
                                {
                                    palabra = new palabra(aux3, index - aux3.Length);
                                    linea.Elementos.Add(posicion++, palabra);
                                    aux3 = "";
                                }
                            } break;

                        // Closing parentheses are only recorded; the symbol is emitted when the
                        // next character is processed or, at the end of the line, by the final
                        // switch.
                        case ')':  //)  ---> )
                            {
                                aux2 += ')';
                            } break;

                        case '*':   // * ---> *
                            {
                                aux3 += letra;
                            } break;

                        case '+':
                            {
                                aux3 += letra;
                            } break;

                        case ',':  // ,  ---> ,
                            {
                                if (!aux3.Equals("") && !aux3.Equals(" ") && !aux3.Equals("RISAS"))
                                {
                                    palabra = new palabra(aux3, index - aux3.Length);
                                    linea.Elementos.Add(posicion++, palabra);
                                    aux3 = "";
                                }
                                palabra = new palabra(letra.ToString(), index);
                                linea.Elementos.Add(posicion++, palabra);

                            } break;

                        // A hyphen marks a restart and is stored as a simbolo at its own offset,
                        // so a hyphenated spelling is split into two words around it.
                        case '-':  // -  ---> Reinicio
                            {
                                if (!aux3.Equals("") && !aux3.Equals(" ") && !aux3.Equals("RISAS"))
                                {
                                    palabra = new palabra(aux3, index - aux3.Length);
                                    linea.Elementos.Add(posicion++, palabra);
                                    aux3 = "";
                                }

                                simbolo = new simbolo(letra.ToString(), "Reinicio", index);
                                linea.Elementos.Add(posicion++, simbolo);
                            } break;

                        // The word before is flushed in both branches; a period after "((", "((."
                        // or "((.." extends an interruption marker, and any other period becomes a
                        // palabra.
                        case '.':  // .  ---> .
                            {
                                if (!aux3.Equals("") && !aux3.Equals(" ") && !aux3.Equals("RISAS"))
                                {
                                    palabra = new palabra(aux3, index - aux3.Length);
                                    linea.Elementos.Add(posicion++, palabra);
                                    aux3 = "";
                                }
                                if (aux2.Equals("((") || aux2.Equals("((.") || aux2.Equals("((.."))
                                {
                                    aux2 += '.';
                                }
                                else
                                {
                                    palabra = new palabra(letra.ToString(), index);
                                    linea.Elementos.Add(posicion++, palabra);
                                }

                            } break;

                        case '/':  // /  --->  Pausa corta
                            {

                                if (!aux3.Equals("") && !aux3.Equals(" ") && !aux3.Equals("RISAS"))
                                {
                                    palabra = new palabra(aux3, index - aux3.Length);
                                    linea.Elementos.Add(posicion++, palabra);
                                    aux3 = "";
                                }

                                // The third consecutive slash emits the long pause at once, with
                                // index - 2 pointing at the first slash, and resets aux2.
                                // Otherwise the slash is appended, and the first switch emits "/"
                                // or "//" once a non-slash follows. A "/" or "//" at the very end
                                // of the line is not in the final switch and yields no symbol.
                                if (aux2.Equals("//"))
                                {
                                    simbolo = new simbolo("///", "Pausa larga", index - 2);
                                    linea.Elementos.Add(posicion++, simbolo);
                                    aux2 = "";
                                }
                                else
                                    aux2 += '/';


                            } break;

                        // Only colons after the first one reach this case, since the first was
                        // removed with the speaker prefix; they become palabra elements.
                        case ':':  // :  ---> :
                            {
                                if (!aux3.Equals("") && !aux3.Equals(" ") && !aux3.Equals("RISAS"))
                                {
                                    palabra = new palabra(aux3, index - aux3.Length);
                                    linea.Elementos.Add(posicion++, palabra);
                                    aux3 = "";
                                }
                                palabra = new palabra(letra.ToString(), index);
                                linea.Elementos.Add(posicion++, palabra);

                            } break;

                        case ';':  // ;  ---> ;
                            {
                                if (!aux3.Equals("") && !aux3.Equals(" ") && !aux3.Equals("RISAS"))
                                {
                                    palabra = new palabra(aux3, index - aux3.Length);
                                    linea.Elementos.Add(posicion++, palabra);
                                    aux3 = "";
                                }
                                palabra = new palabra(letra.ToString(), index);
                                linea.Elementos.Add(posicion++, palabra);

                            } break;

                        // Angle brackets are kept inside the word, so a sequence such as <x>
                        // becomes a single word.
                        case '<':  //< ---
                            {
                                aux3 += letra;

                            } break;

                        // An equals sign marks that the speaker keeps the turn and becomes a
                        // simbolo at its own offset.
                        case '=':
                            {
                                if (!aux3.Equals("") && !aux3.Equals(" ") && !aux3.Equals("RISAS"))
                                {
                                    palabra = new palabra(aux3, index - aux3.Length);
                                    linea.Elementos.Add(posicion++, palabra);
                                    aux3 = "";
                                }
                                simbolo = new simbolo("=", "Mantenimiento del turno", index);
                                linea.Elementos.Add(posicion++, simbolo);

                            } break;

                        case '>':  // > ---
                            {
                                aux3 += letra;

                            } break;

                        case '?':  // ? ---> ?
                            {
                                if (!aux3.Equals("") && !aux3.Equals(" ") && !aux3.Equals("RISAS"))
                                {
                                    palabra = new palabra(aux3, index - aux3.Length);
                                    linea.Elementos.Add(posicion++, palabra);
                                    aux3 = "";
                                }
                                palabra = new palabra(letra.ToString(), index);
                                linea.Elementos.Add(posicion++, palabra);

                            } break;

                        // Square brackets delimit overlapping speech; each bracket is its own
                        // simbolo, while the words between them are emitted as usual.
                        case '[':  // Inicio Solapamiento ---
                            {
                                if (!aux3.Equals("") && !aux3.Equals(" ") && !aux3.Equals("RISAS"))
                                {
                                    palabra = new palabra(aux3, index - aux3.Length);
                                    linea.Elementos.Add(posicion++, palabra);
                                    aux3 = "";
                                }
                                simbolo = new simbolo("[", "Inicio solapamiento", index);
                                linea.Elementos.Add(posicion++, simbolo);

                            } break;

                        case '\\':  //  ---> \
                            {
                                aux3 += letra;

                            } break;

                        case ']':  // Final Solapamiento ---
                            {
                                if (!aux3.Equals("") && !aux3.Equals(" ") && !aux3.Equals("RISAS"))
                                {
                                    palabra = new palabra(aux3, index - aux3.Length);
                                    linea.Elementos.Add(posicion++, palabra);
                                    aux3 = "";
                                }
                                simbolo = new simbolo("]", "Final solapamiento", index);
                                linea.Elementos.Add(posicion++, simbolo);

                            } break;
                        
                        // The opening exclamation mark flushes the previous word and becomes a
                        // simbolo, so unlike the closing '!' it is not written for Freeling.
                        case '¡':  // Inicio Exclamacion ---
                            {
                                if (!aux3.Equals("") && !aux3.Equals(" ") && !aux3.Equals("RISAS"))
                                {
                                    palabra = new palabra(aux3, index - aux3.Length);
                                    linea.Elementos.Add(posicion++, palabra);
                                    aux3 = "";
                                }
                                simbolo = new simbolo("¡", "Exclamación", index);
                                linea.Elementos.Add(posicion++, simbolo);

                            } break;

                        // § marks immediate succession and is stored as a simbolo after flushing
                        // the word before it.
                        case '§':  // Sucesión inmediata
                            {
                                if (!aux3.Equals("") && !aux3.Equals(" ") && !aux3.Equals("RISAS"))
                                {
                                    palabra = new palabra(aux3, index - aux3.Length);
                                    linea.Elementos.Add(posicion++, palabra);
                                    aux3 = "";
                                }
                                simbolo = new simbolo("§", "Sucesion inmediata", index);
                                linea.Elementos.Add(posicion++, simbolo);

                            } break;

                        // The three arrows record rising, falling and sustained intonation, each
                        // as a simbolo at its own offset after flushing the word before it.
                        case '↑':  //  ---> Entonacion Ascendente
                            {
                                if (!aux3.Equals("") && !aux3.Equals(" ") && !aux3.Equals("RISAS"))
                                {
                                    palabra = new palabra(aux3, index - aux3.Length);
                                    linea.Elementos.Add(posicion++, palabra);
                                    aux3 = "";
                                }
                                simbolo = new simbolo("↑", "Entonacion ascendente", index);
                                linea.Elementos.Add(posicion++, simbolo);

                            } break;

                        case '↓':  //  ---> Entonacion Descendente
                            {
                                if (!aux3.Equals("") && !aux3.Equals(" ") && !aux3.Equals("RISAS"))
                                {
                                    palabra = new palabra(aux3, index - aux3.Length);
                                    linea.Elementos.Add(posicion++, palabra);
                                    aux3 = "";
                                }
                                simbolo = new simbolo("↓", "Entonacion descendente", index);
                                linea.Elementos.Add(posicion++, simbolo);

                            } break;

                        case '→':  //  ---> EntonaciónMantenida
                            {
                                if (!aux3.Equals("") && !aux3.Equals(" ") && !aux3.Equals("RISAS"))
                                {
                                    palabra = new palabra(aux3, index - aux3.Length);
                                    linea.Elementos.Add(posicion++, palabra);
                                    aux3 = "";
                                }
                                simbolo = new simbolo("→", "Entonacion mantenida", index);
                                linea.Elementos.Add(posicion++, simbolo);

                            } break;

                        // º opens or closes a low-voice stretch. When the previous character is
                        // not ')', aux2 is replaced by "º", discarding any pending delimiters. For
                        // º(bajo)º at p, the closing º has index p+7 and aux2 is "º()", so the
                        // symbol gets p+7-3-4 = p and the enclosed word follows at index - 4 - 2 =
                        // p+1. A closing º with any other aux2 adds nothing.
                        case 'º':  //  ---> Bajo
                            {
                                if (!last.Equals(')'))
                                    aux2 = "º";
                                else
                                {
                                    if (aux2.Equals("º()"))
                                    {
                                        simbolo = new simbolo("º()º", "Bajo", index - 3 - aux3.Length);
                                        linea.Elementos.Add(posicion++, simbolo);

                                        aux2 = "";
                                        if (aux3.Length > 0)
                                        {
                                            palabra = new palabra(aux3, index - aux3.Length - 2);
                                            linea.Elementos.Add(posicion++, palabra);
                                            aux3 = "";
                                        }
                                    }
                                }

                            } break;

                        // The opening question mark becomes a simbolo, while the closing '?'
                        // handled above becomes a palabra.
                        case '¿':  //  ---> Interrogacion
                            {
                                if (!aux3.Equals("") && !aux3.Equals(" ") && !aux3.Equals("RISAS"))
                                {
                                    palabra = new palabra(aux3, index - aux3.Length);
                                    linea.Elementos.Add(posicion++, palabra);
                                    aux3 = "";
                                }
                                simbolo = new simbolo("¿", "Interrogación", index);
                                linea.Elementos.Add(posicion++, simbolo);

                            } break;



                        // Letters, digits and other characters join the word. The listed control
                        // characters, such as tab, carriage return and line feed, are dropped
                        // without ending the word, so a tab between two letters joins them. The
                        // space test here never fires, because spaces have their own case.
                        default:   // el resto de caracteres forman parte de la palabra
                            {                                    
                                    if (!letra.Equals(' ') && !letra.Equals('\x07') && !letra.Equals('\x08') && !letra.Equals('\x0C') && !letra.Equals('\n') && !letra.Equals('\r') && !letra.Equals('\t') && !letra.Equals('\x0B'))//Espacio,\a,\b,\f,\n,\r,\t,\v; No incluidos
                                    aux3 += letra;

                            } break;
                    }                       
                    
                    // index advances only after both switches, so inside them it is the offset of
                    // the current character; after the loop it is one past the last character,
                    // which the final switch and the last word rely on.
                    index++;
                    last = letra;
                }             

                /* Los simbolos que quedan en aux2 al final de la línea */
                   if(aux2.Length > 0)
                    switch (aux2)
                    {
                        // At the end of the line no following character can trigger the first
                        // switch, so symbols whose closing delimiter is the last character are
                        // closed here, with index one past the end. A line ending in (3") at p has
                        // index p+4, giving p as before. This copy has no try/catch, so errors
                        // here are not wrapped in Excepcion_crear_simbolo.
                        case @"("")": // Silencio
                            if (aux3.Length > 0)
                            {

                                    simbolo = new simbolo("(" + aux3 + @""")", "Silencio de " + aux3 + @"segundos", (index - 3) - aux3.Length);
                                    linea.Elementos.Add(posicion++, simbolo);
                                 
                                aux3 = "";
                                aux2 = "";
                            }
                            break;

                        // Same rule as inside the loop: a single word inside becomes a
                        // doubtful-transcription symbol plus the word, and an empty pair becomes
                        // an undecipherable fragment.
                        case @"(())": // Ininteligible
                            if (aux3.Length > 0 && !aux3.Contains(' '))
                            {
                                simbolo = new simbolo("((" + aux3 + "))", "Transcripcion dudosa", index - 4 - aux3.Length);
                                linea.Elementos.Add(posicion++, simbolo);
                                palabra = new palabra(aux3, index - aux3.Length);
                                linea.Elementos.Add(posicion++, palabra);
                                aux2 = "";
                                aux3 = "";

                            }
                            else
                            {
                                simbolo = new simbolo("(())", "Fragmento indescifrable", index - 4);
                                linea.Elementos.Add(posicion++, simbolo);
                                aux2 = "";
                                aux3 = "";
                            }
                            break;

                        // An interruption marker that ends the line; index - 7 is its first
                        // parenthesis.
                        case "((...))": //interrupcion de la transcripcion
                            simbolo = new simbolo("((...))", "Interrupcion de la grabacion", index - 7);
                            linea.Elementos.Add(posicion++, simbolo);
                            aux2 = "";
                            break;

                        // As inside the loop, a reconstruction at the end of the line leaves its
                        // text in aux3, so the flush just below adds it as a word after the
                        // symbol.
                        case "()": // Reconstruido
                            if (aux3.Equals("RISAS"))
                            {
                                simbolo = new simbolo("(RISAS)", "Entre risas", index - 4 - aux3.Length);
                                linea.Elementos.Add(posicion++, simbolo);
                                aux2 = "";
                                aux3 = "";
                            }
                            else
                            {

                                simbolo = new simbolo("( )", "Reconstruido", index - 2 - aux3.Length);
                                linea.Elementos.Add(posicion++, simbolo);
                                aux2 = "";

                            }
                            break;

                        // Pending slashes, a lone "(" or "º" and other unfinished states produce
                        // no element and are dropped with the line.
                        default:
                            break;
                    }
                /* En aux3 quedara la ultima palabra*/
                if (!aux3.Equals("") && !aux3.Equals(" ") && !aux3.Equals("RISAS"))
                {
                    // The last word has no delimiter after it, so it is flushed here; its offset
                    // is index - aux3.Length, with index one past the end.
                    palabra = new palabra(aux3, index - aux3.Length);
                    linea.Elementos.Add(posicion++, palabra);
                    aux3 = "";
                }
            }
            else
            {
                // Null tells etiquetar that this line has no speaker, so it takes the previous
                // one.
                linea.Interlocutor = null;
            }

              // For a non-empty line without a colon, this returns whatever Interlocutor the linea
              // already had, because the method does not set it in that case.
              return linea.Interlocutor;

        }

        /**
         * Freeling.
         */
        private void freeling(texto texto, String ruta)
        {
            //File Necesario para lanzar a Freeling
            StreamWriter file = new StreamWriter(ruta + "texto_a_etiquetar.txt", false, Encoding.Default);

            // aux first holds each line of words to write and later each line read back from
            // Freeling's output.
            String aux = "";
            int pID;
            String ineficienciaPura;

            //Guardamos en el file las palabras del texto que hay que etiquetar
            foreach (linea linea in texto.Lineas.Values)
            {
                // Each transcription line becomes exactly one line of the input file, with its
                // palabra elements separated by single spaces and a trailing space. Symbols are
                // left out, so only words and punctuation are tagged, and an empty transcription
                // line gives an empty file line.
                aux = "";
                foreach (elemento auxElemento in linea.Elementos.Values)
                {
                    if (auxElemento is palabra)
                    {
                        // Words are written without vowel lengthening, for example "holaa" as
                        // "hola". The reading pass compares against the same reduced form, so both
                        // passes must apply RemoveAlargamiento in the same way.
                        aux += RemoveAlargamiento((auxElemento as palabra).Aparicion);
                        aux += " ";
                    }
                }
                file.WriteLine(aux);

            }
            // The writer is closed before Freeling starts so that all text reaches the disk; it
            // uses Encoding.Default, the same encoding used to read the result back.
            file.Close();

            // Removes the previous result before the run. File.Delete does nothing when the file
            // is absent, and if the batch produces no new file, the reader below fails instead of
            // reading old tags.
            File.Delete(ruta + "texto_etiquetado.mrf"); // esto es para evitar errores a la hora de lanzar freeling.

            //Lanzamos freeling desde el path que vamos a enviar en este metodo con la ruta del texto que queremos analizar
            pID = Process.Start(ruta+ "freeling.bat").Id;


            //Esperamos a que el proceso de freeling termine
            try
            {
                // GetProcessById throws ArgumentException when the process has already exited, so
                // a batch that finishes before this call lands in the catch, and execution goes on
                // as if the wait had completed.
                Process.GetProcessById(pID).WaitForExit();
            }
            catch (ArgumentException ex)
            {
                ineficienciaPura = ex.Message;
            }

            //Hay que leer el archivo y guardar las palabras y etiquetas que vamos a devolver al método llamador
            StreamReader lector = new StreamReader(ruta + "texto_etiquetado.mrf", Encoding.Default);
            // Holds the fields of the current output line split on spaces: field 0 is compared
            // with the transcript word, field 1 is stored as Formadecita and field 2 as Etiqueta.
            // It keeps its value across words, so a line covering several words can be reused.
            String[] syntax = null;
            // contracciones and cuentaContracciones handle one output line that covers several
            // transcript words. While the flag is set, the following palabras take that line's
            // fields without reading new lines, and the counter holds how many words are still to
            // be covered.
            bool contracciones = false;
            int cuentaContracciones = 0;

            // Walks the same lines and elements in the same order as the writing pass, so each
            // palabra is matched with the next unread output line. The reader advances only
            // through the steps below, and any extra or missing output line shifts every later
            // match.
            foreach (linea linea in texto.Lineas.Values)
            {
                foreach (elemento auxElemento in linea.Elementos.Values)
                {
                    if (auxElemento is palabra)
                    {
                       // The covered word must appear inside the joined form in field 0; otherwise
                       // the alignment is taken as lost and Excepcion_error_etiquetado is thrown.
                       if(contracciones)
                       {                                
                                if(!syntax[0].Contains(RemoveAlargamiento((auxElemento as palabra).Aparicion)))
                                    throw new Excepcion_error_etiquetado("Error al intentar etiquetar la palabra compuesta "+ syntax[0]);
                                (auxElemento as palabra).Formadecita = syntax[1];
                                (auxElemento as palabra).Etiqueta = syntax[2];
                                auxElemento.Estado = "Etiquetado";
                                // Once every covered word has been given the joined form, normal
                                // reading resumes with the next palabra.
                                cuentaContracciones--;
                                if(cuentaContracciones == 0)
                                    contracciones = false;
                       }
                       else
                       {

                            aux = lector.ReadLine();

                            //while para saltar las lineas vacías
                            if (aux != null)
                            {
                                // Blank output lines are skipped. If the output is already
                                // exhausted at the first read, the whole block is skipped and the
                                // word keeps its earlier state, as do all later words.
                                while (aux.Length == 0)
                                {
                                    aux = lector.ReadLine();
                                    if (aux == null)
                                    {
                                        break;
                                    }
                                }
                                syntax = aux.Split(' ');

                                // palabra is the de-lengthened form of the word, matching what was
                                // written to the input file; the comparisons with field 0 are
                                // exact and case sensitive.
                                String palabra = RemoveAlargamiento((auxElemento as palabra).Aparicion);
                                // The common case: the output line is exactly the word, so the
                                // word gets the line's citation form and tag and is marked
                                // Etiquetado.
                                if (palabra.Equals(syntax[0]))//Si la aparición coincide con la palabra recibida podemos asignar los valores
                                {
                                    (auxElemento as palabra).Formadecita = syntax[1];
                                    (auxElemento as palabra).Etiqueta = syntax[2];
                                    auxElemento.Estado = "Etiquetado";
                                }
                                else if (palabra.ToLowerInvariant().Equals("al"))
                                {
                                    //En caso de contracción tenemos que dividir aquellas en las que aparece " a el "
                                    (auxElemento as palabra).Formadecita = syntax[1];
                                    (auxElemento as palabra).Etiqueta = syntax[2];
                                    auxElemento.Estado = "Etiquetado";

                                    // The contraction al comes back as two output lines, so the
                                    // next line is read too and its fields are appended with " y
                                    // ". If the two lines carry the forms a and el with tags T1
                                    // and T2, the word ends with Formadecita "a y el" and Etiqueta
                                    // "T1 y T2". The test ignores case, so "Al" takes this path as
                                    // well.
                                    aux = lector.ReadLine();
                                    syntax = aux.Split(' ');
                                    (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                    (auxElemento as palabra).Etiqueta += " y " + syntax[2];

                                   
                                } else if (palabra.ToLowerInvariant().Equals("del"))
                                {
                                    //En caso de contracción tenemos que dividir aquellas en las que aparece " de el "
                                    (auxElemento as palabra).Formadecita = syntax[1];
                                    (auxElemento as palabra).Etiqueta = syntax[2];
                                    auxElemento.Estado = "Etiquetado";

                                    // del is handled like al, joining this output line and the
                                    // next one with " y ".
                                    aux = lector.ReadLine();
                                    syntax = aux.Split(' ');
                                    (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                    (auxElemento as palabra).Etiqueta += " y " + syntax[2];

                                    

                                } else if (syntax[1].Contains('_'))
                                {
                                    // A citation form with underscores means one output line
                                    // stands for several transcript words, and each underscore
                                    // counts one following word. For a line whose first two fields
                                    // are a_pesar_de, the word "a" is tagged here, and the next
                                    // two palabras, "pesar" and "de", reuse the same fields
                                    // through the contracciones branch.
                                    foreach (char caracter in syntax[1])
                                    {
                                        if (caracter.Equals('_'))
                                            cuentaContracciones++;
                                    }
                                    (auxElemento as palabra).Formadecita = syntax[1];
                                    (auxElemento as palabra).Etiqueta = syntax[2];
                                    auxElemento.Estado = "Etiquetado";

                                    contracciones = true;

                                    

                                } else if((auxElemento as palabra).Aparicion.Contains('\''))
                                {
                                    // The apostrophe is located in the de-lengthened word, while
                                    // the character before it is read from Aparicion; the two
                                    // strings share offsets whenever RemoveAlargamiento changed
                                    // nothing.
                                    int indexComilla = palabra.IndexOf("'");
                                    int resultado = 0;
                                    bool isdigit;
                                    // indexComilla > 0 excludes a leading apostrophe; the upper
                                    // bound holds for any position IndexOf returns.
                                    if (indexComilla > 0 && indexComilla < palabra.Length)
                                    {
                                        // isdigit ends up false only when both neighbours of the
                                        // apostrophe parse as digits. Because || short-circuits,
                                        // the character after the apostrophe is read only when the
                                        // one before it is a digit, so for "pa'" the missing
                                        // character after the apostrophe is never read.
                                        isdigit = !int.TryParse(RemoveAlargamiento((auxElemento as palabra).Aparicion.ElementAt(indexComilla - 1).ToString()), out resultado)
                                            ||
                                            !int.TryParse(palabra.ElementAt(indexComilla + 1).ToString(), out resultado);
                                    }
                                    else
                                        isdigit = true;
                                    // Both neighbours are digits, as in 2'5, so the word is taken
                                    // as three output lines, this one and the next two, joined
                                    // with " y ".
                                    if (!isdigit)
                                    {
                                        (auxElemento as palabra).Formadecita = syntax[1];
                                        (auxElemento as palabra).Etiqueta = syntax[2];

                                        auxElemento.Estado = "Etiquetado";

                                        aux = lector.ReadLine();
                                        syntax = aux.Split(' ');

                                        (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                        (auxElemento as palabra).Etiqueta += " y " + syntax[2];

                                        aux = lector.ReadLine();
                                        syntax = aux.Split(' ');
                                        (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                        (auxElemento as palabra).Etiqueta += " y " + syntax[2];
                                    }
                                    else
                                     {
                                         // Otherwise only a word ending in the apostrophe, such as
                                         // "pa'", is joined with one following line. Any other
                                         // apostrophe word keeps its earlier state, while the line
                                         // read for it is still consumed.
                                         if (indexComilla == palabra.Length - 1)
                                         {
                                             (auxElemento as palabra).Formadecita = syntax[1];
                                             (auxElemento as palabra).Etiqueta = syntax[2];

                                             auxElemento.Estado = "Etiquetado";

                                             aux = lector.ReadLine();
                                             syntax = aux.Split(' ');

                                             (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                             (auxElemento as palabra).Etiqueta += " y " + syntax[2];
                                         }
                                     }     
                                }


                                else if (palabra.Length > syntax[0].Length)
                                     {
                                         // When the word is longer than field 0, the word is taken
                                         // as a verb with enclitic pronouns. aa is the length of
                                         // the verb part, w1 is the word's first aa characters and
                                         // w2 is w1 without accents. Against a first field "da",
                                         // "dámelo" gives w1 "dá" and w2 "da", which matches.
                                         int aa = syntax[0].Length;
                                         string w1 = "", w2 = "";

                                         for (int i = 0; i < aa; i++)
                                         {
                                             w1 += palabra.ElementAt(i);
                                         }
                                         w2 = RemoveAccents(w1);

                                         string caso = "";
                                         
                                        
                                            //Casos generales: la palabra lleva pegados detrás los pronombres enclíticos.
                                            if (w1.Equals(syntax[0]) || w2.Equals(syntax[0]))
                                            {

                                                // The length of what follows the verb decides how
                                                // many pronouns are expected: 2 or 3 letters mean
                                                // one pronoun and one extra output line; 4, 5 or 6
                                                // letters mean two pronouns and two extra lines. For
                                                // "dámelo" with aa 2, the remainder "melo" has
                                                // length 4 and splits into "me" and "lo". Other
                                                // remainder lengths match no case and leave the word
                                                // in its earlier state.
                                                switch (palabra.Length - aa)
                                                {
                                                    // Two trailing letters must be one of me, la, le,
                                                    // lo, se, os or te; anything else throws
                                                    // Excepcion_enclitico naming the word, the line
                                                    // number and the text.
                                                    case 2:
                                                        caso = palabra.ElementAt(aa) + "" + palabra.ElementAt(aa + 1);
                                                        if (caso.Equals("me") || caso.Equals("la") || caso.Equals("le") || caso.Equals("lo") || caso.Equals("se") || caso.Equals("os") || caso.Equals("te"))
                                                        {
                                                            (auxElemento as palabra).Formadecita = syntax[1];
                                                            (auxElemento as palabra).Etiqueta = syntax[2];
                                                            auxElemento.Estado = "Etiquetado";

                                                            aux = lector.ReadLine();
                                                            syntax = aux.Split(' ');
                                                            (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                                            (auxElemento as palabra).Etiqueta += " y " + syntax[2];
                                                        }
                                                        else
                                                            throw new Excepcion_enclitico("Error al intentar etiquetar el elemento: " +
                                (auxElemento as palabra).Aparicion + " de la linea número " + linea.Numero + " del texto: " + texto.Nombre);
                                                        break;

                                                    // Three trailing letters must be las, les, los or
                                                    // nos; anything else throws Excepcion_enclitico.
                                                    case 3:
                                                        caso = palabra.ElementAt(aa) + "" + palabra.ElementAt(aa + 1) + "" + palabra.ElementAt(aa + 2);
                                                        if (caso.Equals("las") || caso.Equals("les") || caso.Equals("los") || caso.Equals("nos"))
                                                        {
                                                            (auxElemento as palabra).Formadecita = syntax[1];
                                                            (auxElemento as palabra).Etiqueta = syntax[2];
                                                            auxElemento.Estado = "Etiquetado";

                                                            aux = lector.ReadLine();
                                                            syntax = aux.Split(' ');
                                                            (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                                            (auxElemento as palabra).Etiqueta += " y " + syntax[2];
                                                        }
                                                        else
                                                            throw new Excepcion_enclitico("Error al intentar etiquetar el elemento: " +
                                (auxElemento as palabra).Aparicion + " de la linea número " + linea.Numero + " del texto: " + texto.Nombre);
                                                        break;



                                                    // Four letters are read as two two-letter pronouns,
                                                    // as in "melo", and each must be in the two-letter
                                                    // list.
                                                    case 4:
                                                        caso = palabra.ElementAt(aa) + "" + palabra.ElementAt(aa + 1);
                                                        if (caso.Equals("me") || caso.Equals("la") || caso.Equals("le") || caso.Equals("lo") || caso.Equals("se") || caso.Equals("os") || caso.Equals("te"))
                                                        {
                                                            caso = palabra.ElementAt(aa + 2) + "" + palabra.ElementAt(aa + 3);
                                                            if (caso.Equals("me") || caso.Equals("la") || caso.Equals("le") || caso.Equals("lo") || caso.Equals("se") || caso.Equals("os") || caso.Equals("te"))
                                                            {
                                                                (auxElemento as palabra).Formadecita = syntax[1];
                                                                (auxElemento as palabra).Etiqueta = syntax[2];
                                                                auxElemento.Estado = "Etiquetado";

                                                                aux = lector.ReadLine();
                                                                syntax = aux.Split(' ');
                                                                (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                                                (auxElemento as palabra).Etiqueta += " y " + syntax[2];

                                                                aux = lector.ReadLine();
                                                                syntax = aux.Split(' ');
                                                                (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                                                (auxElemento as palabra).Etiqueta += " y " + syntax[2];

                                                            }
                                                            else
                                                                throw new Excepcion_enclitico("Error al intentar etiquetar el elemento: " +
                                    (auxElemento as palabra).Aparicion + " de la linea número " + linea.Numero + " del texto: " + texto.Nombre);
                                                        }
                                                        else
                                                            throw new Excepcion_enclitico("Error al intentar etiquetar el elemento: " +
                                (auxElemento as palabra).Aparicion + " de la linea número " + linea.Numero + " del texto: " + texto.Nombre);
                                                        break;

                                                    // Five letters are tried first as two letters plus
                                                    // three, as in "selos", and then as three plus two,
                                                    // as in "nosla"; the else branch extends caso, which
                                                    // still holds the first two letters, by one more
                                                    // character.
                                                    case 5:
                                                        caso = palabra.ElementAt(aa) + "" + palabra.ElementAt(aa + 1);
                                                        if (caso.Equals("me") || caso.Equals("la") || caso.Equals("le") || caso.Equals("lo") || caso.Equals("se") || caso.Equals("os") || caso.Equals("te"))
                                                        {
                                                            caso = palabra.ElementAt(aa + 2) + "" + palabra.ElementAt(aa + 3) + "" + palabra.ElementAt(aa + 4);
                                                            if (caso.Equals("las") || caso.Equals("les") || caso.Equals("los") || caso.Equals("nos"))
                                                            {
                                                                (auxElemento as palabra).Formadecita = syntax[1];
                                                                (auxElemento as palabra).Etiqueta = syntax[2];
                                                                auxElemento.Estado = "Etiquetado";

                                                                aux = lector.ReadLine();
                                                                syntax = aux.Split(' ');
                                                                (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                                                (auxElemento as palabra).Etiqueta += " y " + syntax[2];

                                                                aux = lector.ReadLine();
                                                                syntax = aux.Split(' ');
                                                                (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                                                (auxElemento as palabra).Etiqueta += " y " + syntax[2];

                                                            }
                                                            else
                                                                throw new Excepcion_enclitico("Error al intentar etiquetar el elemento: " +
                                    (auxElemento as palabra).Aparicion + " de la linea número " + linea.Numero + " del texto: " + texto.Nombre);
                                                        }
                                                        else
                                                        {
                                                            caso += palabra.ElementAt(aa + 2);
                                                            if (caso.Equals("las") || caso.Equals("les") || caso.Equals("los") || caso.Equals("nos"))
                                                            {
                                                                caso = palabra.ElementAt(aa + 3) + "" + palabra.ElementAt(aa + 4);
                                                                if (caso.Equals("me") || caso.Equals("la") || caso.Equals("le") || caso.Equals("lo") || caso.Equals("se") || caso.Equals("os") || caso.Equals("te"))
                                                                {
                                                                    (auxElemento as palabra).Formadecita = syntax[1];
                                                                    (auxElemento as palabra).Etiqueta = syntax[2];
                                                                    auxElemento.Estado = "Etiquetado";

                                                                    aux = lector.ReadLine();
                                                                    syntax = aux.Split(' ');
                                                                    (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                                                    (auxElemento as palabra).Etiqueta += " y " + syntax[2];

                                                                    aux = lector.ReadLine();
                                                                    syntax = aux.Split(' ');
                                                                    (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                                                    (auxElemento as palabra).Etiqueta += " y " + syntax[2];

                                                                }
                                                                else
                                                                    throw new Excepcion_enclitico("Error al intentar etiquetar el elemento: " +
                                    (auxElemento as palabra).Aparicion + " de la linea número " + linea.Numero + " del texto: " + texto.Nombre);
                                                            }
                                                            else
                                                                throw new Excepcion_enclitico("Error al intentar etiquetar el elemento: " +
                                (auxElemento as palabra).Aparicion + " de la linea número " + linea.Numero + " del texto: " + texto.Nombre);
                                                        }
                                                        break;


                                                    // Six letters must be two three-letter pronouns;
                                                    // these characters are read from Aparicion rather
                                                    // than from the de-lengthened palabra.
                                                    case 6:
                                                        caso = (auxElemento as palabra).Aparicion.ElementAt(aa) + "" + (auxElemento as palabra).Aparicion.ElementAt(aa + 1) + "" + (auxElemento as palabra).Aparicion.ElementAt(aa + 2);
                                                        if (caso.Equals("las") || caso.Equals("les") || caso.Equals("los") || caso.Equals("nos"))
                                                        {
                                                            caso = (auxElemento as palabra).Aparicion.ElementAt(aa + 3) + "" + (auxElemento as palabra).Aparicion.ElementAt(aa + 4) + "" + (auxElemento as palabra).Aparicion.ElementAt(aa + 5);
                                                            if (caso.Equals("las") || caso.Equals("les") || caso.Equals("los") || caso.Equals("nos"))
                                                            {
                                                                (auxElemento as palabra).Formadecita = syntax[1];
                                                                (auxElemento as palabra).Etiqueta = syntax[2];
                                                                auxElemento.Estado = "Etiquetado";

                                                                aux = lector.ReadLine();
                                                                syntax = aux.Split(' ');
                                                                (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                                                (auxElemento as palabra).Etiqueta += " y " + syntax[2];

                                                                aux = lector.ReadLine();
                                                                syntax = aux.Split(' ');
                                                                (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                                                (auxElemento as palabra).Etiqueta += " y " + syntax[2];

                                                            }
                                                            else
                                                                throw new Excepcion_enclitico("Error al intentar etiquetar el elemento: " +
                                    (auxElemento as palabra).Aparicion + " de la linea número " + linea.Numero + " del texto: " + texto.Nombre);
                                                        }
                                                        else
                                                            throw new Excepcion_enclitico("Error al intentar etiquetar el elemento: " +
                                (auxElemento as palabra).Aparicion + " de la linea número " + linea.Numero + " del texto: " + texto.Nombre);
                                                        break;
                                                }
                                            }
                                            else
                                            {
                                             //CONDICIONES PARA APARTAR ENCLITICOS Y CAMBIO DE PRONOMBRE PARA ETIQUETAR
                                            if (palabra.Substring(palabra.Length - 3, 3).Contains("las") || palabra.Substring(palabra.Length - 3, 3).Contains("les") || palabra.Substring(palabra.Length - 3, 3).Contains("los") || palabra.Substring(palabra.Length - 3, 3).Contains("nos"))
                                             {
                                                 // When the verb part does not equal field 0, the
                                                 // word is matched by its ending instead. If the word
                                                 // ends in a three-letter pronoun, the rest of the
                                                 // word, or its unaccented form, only has to be
                                                 // contained in field 0, and one extra output line is
                                                 // joined. For "comerlos" the rest is "comer", so any
                                                 // first field containing "comer" is accepted.
                                                 if (syntax[0].Contains(palabra.Substring(0, palabra.Length - 3)) || syntax[0].Contains(RemoveAccents(palabra.Substring(0, palabra.Length - 3))))
                                                 {
                                                     (auxElemento as palabra).Formadecita = syntax[1];
                                                     (auxElemento as palabra).Etiqueta = syntax[2];
                                                     auxElemento.Estado = "Etiquetado";

                                                     aux = lector.ReadLine();
                                                     syntax = aux.Split(' ');
                                                     (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                                     (auxElemento as palabra).Etiqueta += " y " + syntax[2];
                                                 }
                                                 else if (palabra.Substring(palabra.Length - 6, 3).Contains("las") || palabra.Substring(palabra.Length - 6, 3).Contains("les") || palabra.Substring(palabra.Length - 6, 3).Contains("los") || palabra.Substring(palabra.Length - 6, 3).Contains("nos"))
                                                 {
                                                     // If that rest is not contained in field 0, the word
                                                     // is tested for two three-letter pronouns: letters
                                                     // six to four from the end must also be one. The
                                                     // part before them must be contained in field 0, and
                                                     // then two extra lines are joined; otherwise
                                                     // Excepcion_enclitico is thrown.
                                                     if (syntax[0].Contains(palabra.Substring(0, palabra.Length - 6)) || syntax[0].Contains(RemoveAccents(palabra.Substring(0, palabra.Length - 6))))
                                                     {
                                                         (auxElemento as palabra).Formadecita = syntax[1];
                                                         (auxElemento as palabra).Etiqueta = syntax[2];
                                                         auxElemento.Estado = "Etiquetado";

                                                         aux = lector.ReadLine();
                                                         syntax = aux.Split(' ');
                                                         (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                                         (auxElemento as palabra).Etiqueta += " y " + syntax[2];

                                                         aux = lector.ReadLine();
                                                         syntax = aux.Split(' ');
                                                         (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                                         (auxElemento as palabra).Etiqueta += " y " + syntax[2];
                                                     }
                                                     else
                                                         throw new Excepcion_enclitico("Error al intentar etiquetar el elemento: " +
                               (auxElemento as palabra).Aparicion + " de la linea número " + linea.Numero + " del texto: " + texto.Nombre);
                                                 }
                                                 else if (palabra.Substring(palabra.Length - 5, 2).Contains("me") || palabra.Substring(palabra.Length - 5, 2).Contains("la") || palabra.Substring(palabra.Length - 5, 2).Contains("le") || palabra.Substring(palabra.Length - 5, 2).Contains("lo") || palabra.Substring(palabra.Length - 5, 2).Contains("se") || palabra.Substring(palabra.Length - 5, 2).Contains("os") || palabra.Substring(palabra.Length - 5, 2).Contains("te"))
                                                 {
                                                     // Last option for a three-letter ending: a
                                                     // two-letter pronoun right before it, as in "selos",
                                                     // with two extra lines joined. When none of the
                                                     // three tests applies, no exception is raised and
                                                     // the word keeps its state.
                                                     if (syntax[0].Contains(palabra.Substring(0, palabra.Length - 5)) || syntax[0].Contains(RemoveAccents(palabra.Substring(0, palabra.Length - 5))))
                                                     {
                                                         (auxElemento as palabra).Formadecita = syntax[1];
                                                         (auxElemento as palabra).Etiqueta = syntax[2];
                                                         auxElemento.Estado = "Etiquetado";

                                                         aux = lector.ReadLine();
                                                         syntax = aux.Split(' ');
                                                         (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                                         (auxElemento as palabra).Etiqueta += " y " + syntax[2];

                                                         aux = lector.ReadLine();
                                                         syntax = aux.Split(' ');
                                                         (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                                         (auxElemento as palabra).Etiqueta += " y " + syntax[2];
                                                     }
                                                     else
                                                         throw new Excepcion_enclitico("Error al intentar etiquetar el elemento: " +
                               (auxElemento as palabra).Aparicion + " de la linea número " + linea.Numero + " del texto: " + texto.Nombre);
                                                 }

                                             }
                                             else if (palabra.Substring(palabra.Length - 2, 2).Contains("me") || palabra.Substring(palabra.Length - 2, 2).Contains("la") || palabra.Substring(palabra.Length - 2, 2).Contains("le") || palabra.Substring(palabra.Length - 2, 2).Contains("lo") || palabra.Substring(palabra.Length - 2, 2).Contains("se") || palabra.Substring(palabra.Length - 2, 2).Contains("os") || palabra.Substring(palabra.Length - 2, 2).Contains("te"))
                                             {
                                                 // Same scheme for a word ending in a two-letter
                                                 // pronoun: if the rest is contained in field 0, one
                                                 // extra line is joined. Otherwise a three-letter
                                                 // pronoun at letters five to three from the end, or
                                                 // a two-letter one at letters four to three from the
                                                 // end, joins two extra lines.
                                                 if (syntax[0].Contains(palabra.Substring(0, palabra.Length - 2)) || syntax[0].Contains(RemoveAccents(palabra.Substring(0, palabra.Length - 2))))
                                                 {
                                                     (auxElemento as palabra).Formadecita = syntax[1];
                                                     (auxElemento as palabra).Etiqueta = syntax[2];
                                                     auxElemento.Estado = "Etiquetado";

                                                     aux = lector.ReadLine();
                                                     syntax = aux.Split(' ');
                                                     (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                                     (auxElemento as palabra).Etiqueta += " y " + syntax[2];
                                                 }
                                                 else if (palabra.Substring(palabra.Length - 5, 3).Contains("las") || palabra.Substring(palabra.Length - 5, 3).Contains("les") || palabra.Substring(palabra.Length - 5, 3).Contains("los") || palabra.Substring(palabra.Length - 5, 3).Contains("nos"))
                                                 {
                                                     // A three-letter pronoun before the final two-letter
                                                     // one, as in "noslo": the part before the last five
                                                     // letters must be contained in field 0.
                                                     if (syntax[0].Contains(palabra.Substring(0, palabra.Length - 5)) || syntax[0].Contains(RemoveAccents(palabra.Substring(0, palabra.Length - 5))))
                                                     {
                                                         (auxElemento as palabra).Formadecita = syntax[1];
                                                         (auxElemento as palabra).Etiqueta = syntax[2];
                                                         auxElemento.Estado = "Etiquetado";

                                                         aux = lector.ReadLine();
                                                         syntax = aux.Split(' ');
                                                         (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                                         (auxElemento as palabra).Etiqueta += " y " + syntax[2];

                                                         aux = lector.ReadLine();
                                                         syntax = aux.Split(' ');
                                                         (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                                         (auxElemento as palabra).Etiqueta += " y " + syntax[2];
                                                     }
                                                     else
                                                         throw new Excepcion_enclitico("Error al intentar etiquetar el elemento: " +
                                                            (auxElemento as palabra).Aparicion + " de la linea número " + linea.Numero + " del texto: " + texto.Nombre);
                                                 }
                                                 else if (palabra.Substring(palabra.Length - 4, 2).Contains("me") || palabra.Substring(palabra.Length - 4, 2).Contains("la") || palabra.Substring(palabra.Length - 4, 2).Contains("le") || palabra.Substring(palabra.Length - 4, 2).Contains("lo") || palabra.Substring(palabra.Length - 4, 2).Contains("se") || palabra.Substring(palabra.Length - 4, 2).Contains("os") || palabra.Substring(palabra.Length - 4, 2).Contains("te"))
                                                 {
                                                     // Two two-letter pronouns at the end, as in "melo".
                                                     // A word longer than field 0 that ends in none of
                                                     // the listed pronouns throws
                                                     // Excepcion_error_etiquetado. A word not longer than
                                                     // field 0 that matched none of the earlier tests
                                                     // keeps its state and just consumes its line.
                                                     if (syntax[0].Contains(palabra.Substring(0, palabra.Length - 4)) || syntax[0].Contains(RemoveAccents(palabra.Substring(0, palabra.Length - 4))))
                                                     {
                                                         (auxElemento as palabra).Formadecita = syntax[1];
                                                         (auxElemento as palabra).Etiqueta = syntax[2];
                                                         auxElemento.Estado = "Etiquetado";

                                                         aux = lector.ReadLine();
                                                         syntax = aux.Split(' ');
                                                         (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                                         (auxElemento as palabra).Etiqueta += " y " + syntax[2];

                                                         aux = lector.ReadLine();
                                                         syntax = aux.Split(' ');
                                                         (auxElemento as palabra).Formadecita += " y " + syntax[1];
                                                         (auxElemento as palabra).Etiqueta += " y " + syntax[2];
                                                     }
                                                     else
                                                         throw new Excepcion_enclitico("Error al intentar etiquetar el elemento: " +
                               (auxElemento as palabra).Aparicion + " de la linea número " + linea.Numero + " del texto: " + texto.Nombre);
                                                 }
                                             }
                                             else
                                                            throw new Excepcion_error_etiquetado("Error al intentar etiquetar el elemento: " + (auxElemento as palabra).Aparicion + " de la linea número " + linea.Numero + " del texto: " + texto.Nombre);
                                         } 
                                            
                                        }
                            }
                       }

                    }
                }

            }
            // Output lines still unread at this point are ignored; only as many lines are consumed
            // as the words required.
            lector.Close();
        }

        /**
         * Crea el fichero xml para el texto procesado.
         */
        private void xml(texto texto, String ruta)
        {
            /* Paso del modelo propio al modelo dado por el visualizador */
            Transcripcion TXML = new Transcripcion();
            // The XML model uses fixed-size arrays, so they are sized from the counts and filled
            // through running indexes.
            TranscripcionLinea[] LXML = new TranscripcionLinea[texto.Lineas.Count];
            int indexLinea = 0;
            foreach (linea linea in texto.Lineas.Values)
            {
                TranscripcionLinea TLinea = new TranscripcionLinea();
                TLinea.Interlocutor = linea.Interlocutor;
                TLinea.Numero = linea.Numero;
                TLinea.Contenido = linea.Contenido;

                TranscripcionLineaElemento[] EXML = new TranscripcionLineaElemento[linea.Elementos.Count];
                int indexElemento = 0;

                // Elements are visited through Elementos.Keys. Posicion is written from the key,
                // the running counter assigned in ProcesarLinea, not from the character offset
                // given to the element constructors.
                foreach (int key in linea.Elementos.Keys)
                {
                    elemento elemento;
                    linea.Elementos.TryGetValue(key, out elemento);
                    TranscripcionLineaElemento TLinea_Elemento = new TranscripcionLineaElemento();
                    // Anything that is not a palabra is written as a Simbolo. A null Aparicion,
                    // Etiqueta or Formadecita becomes an empty string, which covers words that
                    // were never tagged.
                    if (elemento is palabra)
                    {
                        TLinea_Elemento.Tipo = "Palabra";
                        TLinea_Elemento.Posicion = key;
                        if ((elemento as palabra).Aparicion != null)
                            TLinea_Elemento.Aparicion = (elemento as palabra).Aparicion;
                        else
                            TLinea_Elemento.Aparicion = "";
                        if ((elemento as palabra).Etiqueta != null)
                            TLinea_Elemento.Etiqueta = (elemento as palabra).Etiqueta;
                        else
                            TLinea_Elemento.Etiqueta = "";
                        if ((elemento as palabra).Formadecita != null)
                            TLinea_Elemento.Forma_de_cita = (elemento as palabra).Formadecita;
                        else
                            TLinea_Elemento.Forma_de_cita = "";
                    }
                    else
                    {
                        TLinea_Elemento.Tipo = "Simbolo";
                        TLinea_Elemento.Posicion = key;
                        if ((elemento as simbolo).Aparicion != null)
                            TLinea_Elemento.Aparicion = (elemento as simbolo).Aparicion;
                        else
                            TLinea_Elemento.Aparicion = "";
                        if ((elemento as simbolo).Etiqueta != null)
                            TLinea_Elemento.Etiqueta = (elemento as simbolo).Etiqueta;
                        else
                            TLinea_Elemento.Etiqueta = "";
                        if ((elemento as simbolo).Formadecita != null)
                            TLinea_Elemento.Forma_de_cita = (elemento as simbolo).Formadecita;
                        else
                            TLinea_Elemento.Forma_de_cita = "";
                        
                    }
                    // Estado is "Etiquetado" for words that freeling matched; other elements keep
                    // the state they were created with.
                    TLinea_Elemento.Estado = elemento.Estado;
                    EXML[indexElemento++] = TLinea_Elemento;
                }
                TLinea.Elementos = EXML;
                // actualizarEstado is called on the line after its elements have been converted
                // and just before its Estado is copied.
                linea.actualizarEstado();
                TLinea.Estado = linea.Estado;

                LXML[indexLinea++] = TLinea;
            }
            TXML.Lineas = LXML;
            TXML.Nombre = texto.Nombre;
            TXML.Ultima_revisión = texto.Ultimarevision;
            // As with each line, actualizarEstado is called on the texto just before its Estado is
            // copied into the document.
            texto.actualizarEstado();
            TXML.Estado = texto.Estado;

            /* Guardar en un fichero el nuevo documento XML*/
            XmlSerializer ser = new XmlSerializer(typeof(Transcripcion));
            // The file is named after the texto, inside the xml subfolder built by etiquetar;
            // StreamWriter replaces any existing file of the same name.
            TextWriter writer = new StreamWriter(ruta + texto.Nombre + ".xml");
            ser.Serialize(writer, TXML);
            writer.Close();

        }

        /// <summary>
        /// Maps lowercase accented or diaeresis vowels to plain ones, for example "está" to "esta",
        /// so a verb part can be compared with a field written without accents; uppercase vowels
        /// are left as they are.
        /// </summary>
        public static string RemoveAccents(string inputString)
        {
            // Each pattern is a character class, so it replaces single characters, one vowel
            // family per pass; the Regex objects are built anew on every call.
            Regex regexA = new Regex(@"[á|à|ä|â]", RegexOptions.Compiled);
            Regex regexE = new Regex(@"[é|è|ë|ê]", RegexOptions.Compiled);
            Regex regexI = new Regex(@"[í|ì|ï|î]", RegexOptions.Compiled);
            Regex regexO = new Regex(@"[ó|ò|ö|ô]", RegexOptions.Compiled);
            Regex regexU = new Regex(@"[ú|ù|ü|û]", RegexOptions.Compiled);

            inputString = regexA.Replace(inputString, @"a");
            inputString = regexE.Replace(inputString, @"e");
            inputString = regexI.Replace(inputString, @"i");
            inputString = regexO.Replace(inputString, @"o");
            inputString = regexU.Replace(inputString, @"u");

            return inputString;
        }

        /// <summary>
        /// Removes vowel lengthening such as "holaa"; it is applied both when words are written for
        /// Freeling and when they are matched against its output.
        /// </summary>
        public static string RemoveAlargamiento(string inputString)
        {
            // Words containing "lee" or "cree" are returned unchanged, so spellings such as "leer"
            // or "creer" keep their double e; the check covers the whole word, so any other
            // doubled vowel in such a word is kept too.
            if(!inputString.Contains("lee") && !inputString.Contains("cree"))
            {
            Regex regexA = new Regex(@"aa", RegexOptions.Compiled);
            Regex regexE = new Regex(@"ee", RegexOptions.Compiled);
            Regex regexI = new Regex(@"ii", RegexOptions.Compiled);
            Regex regexO = new Regex(@"oo", RegexOptions.Compiled);
            Regex regexU = new Regex(@"uu", RegexOptions.Compiled);
            Regex regexAA = new Regex(@"áa", RegexOptions.Compiled);
            Regex regexEE = new Regex(@"ée", RegexOptions.Compiled);
            Regex regexII = new Regex(@"íi", RegexOptions.Compiled);
            Regex regexOO = new Regex(@"óo", RegexOptions.Compiled);
            Regex regexUU = new Regex(@"úu", RegexOptions.Compiled);

            // Each Replace works on non-overlapping pairs from left to right, so a run is halved
            // rather than collapsed: "holaaaa" becomes "holaa", and "holaaa" also becomes "holaa".
            inputString = regexA.Replace(inputString, @"a");
            inputString = regexE.Replace(inputString, @"e");
            inputString = regexI.Replace(inputString, @"i");
            inputString = regexO.Replace(inputString, @"o");
            inputString = regexU.Replace(inputString, @"u");
            // The accented pairs run after the plain ones, so "sáaa" first becomes "sáa" and then
            // "sá".
            inputString = regexAA.Replace(inputString, @"á");
            inputString = regexEE.Replace(inputString, @"é");
            inputString = regexII.Replace(inputString, @"í");
            inputString = regexOO.Replace(inputString, @"ó");
            inputString = regexUU.Replace(inputString, @"ú");
            }
            return inputString;
        }

        //Método para probar mi etiquetado.
        private void etiquetar_doc(String ruta)
        {
            // Opens the document through Word automation, collects its paragraphs and runs the
            // full pipeline with Freeling tagging; any exception, including those raised during
            // tagging, is shown in a message box instead of propagating.
            try
            {
                // A new Word instance is started for the call, and the Missing value fills every
                // optional argument of Documents.Open.
                Microsoft.Office.Interop.Word.Application WordApp = new Microsoft.Office.Interop.Word.Application();
                object path = ruta;
                object missing = System.Reflection.Missing.Value;
                Microsoft.Office.Interop.Word.Document myWordDoc = WordApp.Documents.Open(ref path, ref missing, ref missing, ref missing, ref missing, ref missing,
                  ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);

                System.Windows.Forms.IDataObject iData;
                int index = 1;
                SortedList<int, String> lineas = new SortedList<int, String>();
                // Each paragraph is selected and copied, then read back from the clipboard as
                // Unicode text, so the user's clipboard contents are replaced;
                // System.Windows.Forms.Clipboard requires a single-threaded apartment thread.
                // Paragraphs are keyed from 1 in document order, and that becomes the line
                // numbering.
                foreach (Microsoft.Office.Interop.Word.Paragraph para in myWordDoc.Paragraphs)
                {
                    para.Range.Select();

                    myWordDoc.ActiveWindow.Selection.Copy();

                    iData = System.Windows.Forms.Clipboard.GetDataObject();
                    // If the clipboard holds no Unicode text, GetData returns null and ToString
                    // throws, which ends in the catch below.
                    lineas.Add(index++, iData.GetData(System.Windows.Forms.DataFormats.UnicodeText).ToString());
                }

                // This path is relative to the process's current directory, five levels up;
                // freeling.bat, the working files and the xml subfolder must be there.
                String rutaFree = @"..\..\..\..\..\";
                Etiquetado e = new Etiquetado();
                // Name is the file name with its extension; etiquetar strips a ".doc" ending
                // before using it.
                String nombre = myWordDoc.Name;
                // true makes etiquetar run Freeling and merge its tags before the XML is written.
                Boolean ok = e.etiquetar(nombre, lineas, true, rutaFree);

                ((Microsoft.Office.Interop.Word._Document)myWordDoc).Close(ref missing, ref missing, ref missing);
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }

        }
        /// <summary>
        /// Reads the document the same way as etiquetar_doc but with tagging off, so the XML holds
        /// the segmented lines and speakers without Freeling data.
        /// </summary>
        public void guardar(String ruta)
        {
            try
            {
                Microsoft.Office.Interop.Word.Application WordApp = new Microsoft.Office.Interop.Word.Application();
                object path = ruta;
                object missing = System.Reflection.Missing.Value;
                Microsoft.Office.Interop.Word.Document myWordDoc = WordApp.Documents.Open(ref path, ref missing, ref missing, ref missing, ref missing, ref missing,
                  ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);

                System.Windows.Forms.IDataObject iData;
                int index = 1;
                SortedList<int, String> lineas = new SortedList<int, String>();
                foreach (Microsoft.Office.Interop.Word.Paragraph para in myWordDoc.Paragraphs)
                {
                    para.Range.Select();

                    myWordDoc.ActiveWindow.Selection.Copy();

                    iData = System.Windows.Forms.Clipboard.GetDataObject();
                    lineas.Add(index++, iData.GetData(System.Windows.Forms.DataFormats.UnicodeText).ToString());
                }

                String rutaFree = @"..\..\..\..\..\";
                Etiquetado e = new Etiquetado();
                String nombre = myWordDoc.Name;
                // false skips freeling entirely, so this path does not need freeling.bat or the
                // Freeling working files.
                Boolean ok = e.etiquetar(nombre, lineas, false, rutaFree);

                

                ((Microsoft.Office.Interop.Word._Document)myWordDoc).Close(ref missing, ref missing, ref missing);
            }
            catch (Exception ex)
            {
                // Errors are shown to the user and swallowed, so the caller cannot tell whether
                // the XML was written.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
        }


    }
}
