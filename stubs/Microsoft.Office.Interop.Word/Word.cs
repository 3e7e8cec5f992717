// Stand-in for Microsoft Word's COM automation (Microsoft.Office.Interop.Word), which cannot run here.
// It opens a document saved as plain UTF-8 text, one paragraph a line, and copies what is selected
// to the Windows Forms clipboard, each paragraph ending in \r\n. Each Application counts as a Word
// running until its Quit. Only the members the program calls.
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        public static int EnMarcha { get; private set; }

        public Application()
        {
            EnMarcha++;
        }

        public Documents Documents { get; } = new Documents();

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            EnMarcha--;
        }
    }

    public class Documents
    {
        /// <summary>
        /// Every argument but FileName is ignored, and the file is read as plain UTF-8 lines,
        /// unlike Word, which opens Word documents and honours options such as ReadOnly.
        /// </summary>
        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            return new Document((string)FileName);
        }
    }

    public interface _Document
    {
        string Name { get; }
        /// <summary>
        /// This is a zero-based List, whereas Word's Paragraphs collection is indexed from 1.
        /// </summary>
        List<Paragraph> Paragraphs { get; }
        Window ActiveWindow { get; }
        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public class Document : _Document
    {
        public Document(string ruta)
        {
            Name = Path.GetFileName(ruta);
            ActiveWindow = new Window();
            ActiveWindow.Selection.Documento = this;
            Paragraphs = new List<Paragraph>();
            foreach (string linea in File.ReadAllLines(ruta))
                Paragraphs.Add(new Paragraph { Range = new Range { Texto = linea + "\r\n", Seleccion = ActiveWindow.Selection } });
        }

        public string Name { get; }

        public List<Paragraph> Paragraphs { get; }

        public Window ActiveWindow { get; }

        /// <summary>
        /// Empty: unlike Word, this does not close the document.
        /// </summary>
        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
        }
    }

    public class Window
    {
        public Selection Selection { get; } = new Selection();
    }

    public class Selection
    {
        internal Document Documento;
        internal string Texto = "";

        public void WholeStory()
        {
            Texto = "";
            foreach (Paragraph parrafo in Documento.Paragraphs)
                Texto += parrafo.Range.Texto;
        }

        public void Copy()
        {
            Clipboard.SetText(Texto);
        }
    }

    public class Paragraph
    {
        public Range Range { get; internal set; }
    }

    public class Range
    {
        internal string Texto;
        internal Selection Seleccion;

        public void Select()
        {
            Seleccion.Texto = Texto;
        }
    }
}
