/*
 * Lets the user pick a Word document, split it into paragraphs and pass them to
 * Etiquetado.etiquetar, and also lists values read from the files in the xml folder. Abrir_Click
 * or abrir_xml_Click has to run first: it fills the read-only ruta box and enables the two
 * processing buttons, which are off after construction. Mostrar_Click and guardar_Click_1 follow
 * the same path. Each starts Word through Interop, opens ruta.Text, copies every paragraph through
 * the system clipboard into a SortedList keyed from 1, calls etiquetar with the document name,
 * then copies the whole text into textBox2. button1_Click runs the same paragraph loop over every
 * .doc file in the textos folder. All paths are built on one relative base folder.
 */
using System;
using Microsoft.Office.Interop.Word;
using System.Windows.Forms;
using presentacion;
using System.Collections.Generic;
using presentacion.Properties;
using System.Reflection;
using classes;

namespace presentacion
{
    public partial class etiquetar : System.Windows.Forms.Form
    {
        public etiquetar()
        {
            InitializeComponent();
            // Only Abrir_Click and abrir_xml_Click enable the two processing buttons, after a file
            // is chosen, so Word is never asked to open the placeholder text in ruta.
            guardar.Enabled = false;
            Mostrar.Enabled = false;
            ruta.ReadOnly = true;
            abrir_xml.Enabled = false;
        }

        private void volver_Click(object sender, EventArgs e)
        {
            // Closes only this form; menu opened it with ShowDialog, so control goes back to the
            // menu.
            base.Close();
        }

        /// <summary>
        /// Para que el usuario pueda navegar por el explorador y elija el texto que quiere etiquetar, por defecto hay una ruta relativa
        /// para mostrar el primer directorio que se mostrará en la ventana de indagar.
        /// </summary>
        private void Abrir_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog dialogo = new OpenFileDialog();
                dialogo.Title = "Elige el texto";

                // A relative path is resolved against the process's current working directory, not
                // the executable's folder, so the folder it points to depends on how the program
                // was started.
                string rutaRelativa = "..\\..\\..\\..\\..\\";
                dialogo.InitialDirectory = rutaRelativa+ "\\textos\\texto_prueba.doc";
                dialogo.RestoreDirectory = true;
                // Cancelling the dialog leaves ruta and every button state as they were.
                if (dialogo.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ruta.ReadOnly = false;
                    // The full path chosen here is what Mostrar_Click and guardar_Click_1 later
                    // hand to Word.
                    ruta.Text = dialogo.FileName.ToString();
                    ruta.ReadOnly = true;
                    guardar.Enabled = true;
                    Mostrar.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from showing the dialog, is reported in a message
                // box and does not leave the handler.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Abre la aplicación word en segundo plano con lo cual no se verá nada y selecciona la ruta del documento que ha elegido el user.
        /// se declara la lista y se le añaden los parrafos que se extraerán del documento word, tras esto se ejecuta el método etiquetar que
        /// tendrá como parámetros el nombre del documento y la lista de parrafos, aquí con el boleano verdadero.
        /// </summary>

        private void Mostrar_Click(object sender, EventArgs e)
        {
            // Declared outside the try block so that finally can quit Word even when opening or
            // reading the document fails.
            Microsoft.Office.Interop.Word.Application oWord = null;
            // Missing.Value is passed by reference for each optional COM parameter, so Word
            // applies its own default for that argument.
            object oMissing = Missing.Value;
            try
            {
                oWord = new Microsoft.Office.Interop.Word.Application();
                object oRuta = ruta.Text;

                Document doc = oWord.Documents.Open(ref oRuta, ref oMissing, ref oMissing,
                ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                ref oMissing, ref oMissing, ref oMissing, ref oMissing);

                //contador para acceder al directorio y añadirlos a la lista
                int contador = 1;
                IDataObject objetoPortapapeles;
                // Keys run 1, 2, 3 in paragraph order, so the sorted list keeps document order.
                // Because the counter increments on every pass, each key is new and Add never
                // meets a duplicate.
                SortedList<int, string> lista = new SortedList<int,string>();
                foreach (Paragraph parrafo in doc.Paragraphs)
                {
                    // The paragraph is selected, copied and read back as Unicode text, so it
                    // replaces whatever the user had on the clipboard. For three paragraphs the
                    // list ends as {1: first, 2: second, 3: third}. If the clipboard holds no
                    // Unicode text, GetData returns null, ToString throws, and the catch shows the
                    // message.
                    parrafo.Range.Select();
                    doc.ActiveWindow.Selection.Copy();
                    objetoPortapapeles = System.Windows.Forms.Clipboard.GetDataObject();
                    lista.Add(contador++, objetoPortapapeles.GetData(System.Windows.Forms.DataFormats.UnicodeText).ToString());
                }

                string rutaRelativa = "..\\..\\..\\..\\..\\";

                Etiquetado etiquetar = new Etiquetado();
                string nombre = doc.Name;
                // Receives the document's name as Word reports it, the paragraph list, the flag
                // true and the relative base folder. The flag is the only argument in which this
                // handler differs from guardar_Click_1.
                bool etiquetado =  etiquetar.etiquetar(nombre, lista,true,rutaRelativa);
               
                
                    // This runs after etiquetar returns: the whole document is selected and
                    // copied, and the clipboard then supplies the full text for textBox2.
                    doc.ActiveWindow.Selection.WholeStory();
                    doc.ActiveWindow.Selection.Copy();
                    objetoPortapapeles = System.Windows.Forms.Clipboard.GetDataObject();
               
                // textBox2 is hidden at start and only becomes visible once it has something to
                // show.
                textBox2.Visible = true;
                textBox2.Text = objetoPortapapeles.GetData(System.Windows.Forms.DataFormats.UnicodeText).ToString();

               
               
                // The document is closed before Word quits in finally. If an earlier step throws,
                // this line is skipped and only Quit runs.
                doc.Close(ref oMissing, ref oMissing, ref oMissing);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Runs whether or not the work succeeded, so the Word instance started by this
                // click is shut down even when Open or a later step fails.
                if (oWord != null)
                    oWord.Quit(ref oMissing, ref oMissing, ref oMissing);
            }
        }

        /// <summary>
        /// Same sequence as Mostrar_Click: open ruta.Text, gather the paragraphs, call etiquetar
        /// and show the full text.
        /// </summary>
        private void guardar_Click_1(object sender, EventArgs e)
        {
            Microsoft.Office.Interop.Word.Application oWord = null;
            object oMissing = Missing.Value;
            try
            {
                oWord = new Microsoft.Office.Interop.Word.Application();
                object oRuta = ruta.Text;

                Document doc = oWord.Documents.Open(ref oRuta, ref oMissing, ref oMissing,
                ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                ref oMissing, ref oMissing, ref oMissing, ref oMissing);

                //contador para acceder al directorio y añadirlos a la lista
                int contador = 1;
                IDataObject objetoPortapapeles;
                SortedList<int, string> lista = new SortedList<int, string>();
                foreach (Paragraph parrafo in doc.Paragraphs)
                {
                    parrafo.Range.Select();
                    doc.ActiveWindow.Selection.Copy();
                    objetoPortapapeles = System.Windows.Forms.Clipboard.GetDataObject();
                    lista.Add(contador++, objetoPortapapeles.GetData(System.Windows.Forms.DataFormats.UnicodeText).ToString());
                }


                

                string rutaRelativa = "..\\..\\..\\..\\..\\";

                Etiquetado etiquetar = new Etiquetado();
                string nombre = doc.Name;
                
                // Here the third argument is false, the only difference from Mostrar_Click.
                bool etiquetado = etiquetar.etiquetar(nombre, lista, false,rutaRelativa);


                
                    doc.ActiveWindow.Selection.WholeStory();
                    doc.ActiveWindow.Selection.Copy();
                    objetoPortapapeles = System.Windows.Forms.Clipboard.GetDataObject();

                

               
                textBox2.Visible = true;
                textBox2.Text = objetoPortapapeles.GetData(System.Windows.Forms.DataFormats.UnicodeText).ToString();

                doc.Close(ref oMissing, ref oMissing, ref oMissing);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                if (oWord != null)
                    oWord.Quit(ref oMissing, ref oMissing, ref oMissing);
            }
        }

        /// <summary>
        /// Se abre un directorio con ruta relativa, se empieza a procesar los documentos con extensión .doc del directorio,
        /// una vez hecho se realiza el mismo proceso con el método guardar parrafo que con "Mostrar_Click" pero iteramos sobre
        /// cada uno de los docuemntos word. Antes de leer cada documento se borra el contenido del portapapeles.
        /// 
        /// 
        /// Todo esto se realiza con el botón etiquetar todos.
        /// </summary>

        private void button1_Click(object sender, EventArgs e)
        {
            //Abre el directorio
             string rutaRelativa = "..\\..\\..\\..\\..\\";

            // Returns full paths under the textos folder. With a three-letter extension pattern,
            // .NET also matches longer extensions such as .docx.
            string[] rutas = System.IO.Directory.GetFiles(rutaRelativa + "\\textos", "*.doc");

            // Each file gets its own Word instance and its own try block. A failure on one
            // document shows a message and the loop moves on to the next file.
            foreach (string ruta in rutas)
            {
                Microsoft.Office.Interop.Word.Application oWord = null;
                object oMissing = Missing.Value;
                try
                {
                   
                    oWord = new Microsoft.Office.Interop.Word.Application();
                    object oRuta = ruta;

                    Document doc = oWord.Documents.Open(ref oRuta, ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing, ref oMissing, ref oMissing,
                    ref oMissing, ref oMissing, ref oMissing, ref oMissing);
                    // Emptied before each document, so nothing copied from the previous file or by
                    // the user is still on the clipboard when the paragraph loop starts.
                    System.Windows.Forms.Clipboard.Clear();
                    //contador para acceder al directorio y añadirlos a la lista
                    int contador = 1;
                    IDataObject objetoPortapapeles;
                    SortedList<int, string> lista = new SortedList<int, string>();
                    foreach (Paragraph parrafo in doc.Paragraphs)
                    {
                        parrafo.Range.Select();
                        doc.ActiveWindow.Selection.Copy();
                        objetoPortapapeles = System.Windows.Forms.Clipboard.GetDataObject();
                        

                        lista.Add(contador++, objetoPortapapeles.GetData(System.Windows.Forms.DataFormats.UnicodeText).ToString());
                    }


                    


                    Etiquetado etiquetar = new Etiquetado();
                    string nombre = doc.Name;
                     
                    // Passes true, like Mostrar_Click, but unlike the single-file handlers it
                    // shows nothing in textBox2.
                    bool etiquetado = etiquetar.etiquetar(nombre,lista,true, rutaRelativa);

                   
                
                    doc.Close(ref oMissing, ref oMissing, ref oMissing);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    // Quits the Word instance made for this file before the next iteration starts
                    // a new one.
                    if (oWord != null)
                        oWord.Quit(ref oMissing, ref oMissing, ref oMissing);
                }
            }
        }

        private void estado_Click_1(object sender, EventArgs e)
        {
             string rutaRelativa = "..\\..\\..\\..\\..\\";
             // Collects the full paths of the .xml files in the xml folder and passes the whole
             // array to consulta_estado, which returns a list of string keys and values.
             string[] rutas = System.IO.Directory.GetFiles(rutaRelativa + "\\xml", "*.xml");

             Consultas estado = new Consultas();
             textBox2.Text = "";

             SortedList<string,string> valores = estado.consulta_estado(rutas);
             string version;
             
                // Each entry goes on its own line as the key, a space and its value, in the list's
                // key order. TryGetValue always finds the key, because the key comes from the same
                // list's Keys.
                foreach (string key in valores.Keys)
                {
                    valores.TryGetValue(key, out version);
                    textBox2.Text += key + " " + version + "\r\n";
                }
                // Made visible here because textBox2 starts hidden.
                textBox2.Visible = true;



        }

        private void abrir_xml_Click(object sender, EventArgs e)
        {
             try
            {
                string rutaRelativa = "..\\..\\..\\..\\..\\";

                OpenFileDialog dialogo = new OpenFileDialog();
                dialogo.Title = "Elige el texto";
                // The dialog starts from the xml folder under the same relative base.
                dialogo.InitialDirectory = rutaRelativa+"xml\\texto_prueba.xml";
                dialogo.RestoreDirectory = true;
                // On OK the chosen file becomes the path that both processing buttons later open
                // with Word. Cancelling changes nothing.
                if (dialogo.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ruta.ReadOnly = false;
                    ruta.Text = dialogo.FileName.ToString();
                    ruta.ReadOnly = true;
                    guardar.Enabled = true;
                    Mostrar.Enabled = true;
                    abrir_xml.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                // Errors are shown in a message box, as in Abrir_Click.
                MessageBox.Show(ex.Message);
            }
        }

    }
}
