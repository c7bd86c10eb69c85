// Stand-in for Microsoft.Office.Interop.Word (Word automation through COM), which no registry
// serves here; Word itself is not here either. Documents.Open reads the file itself: a .docx
// (word/document.xml in the zip) or an XML document (Word XML, or any XML with <p> paragraphs such
// as DFXP subtitles). Content.Text is the text of the paragraphs, each ended with "\r" as Word
// gives it (tabs "\t", line breaks "\v"). Application can be created with `new Application()`;
// it cannot be reached through a CLSID (see the report on MediaMerge/frmMedia.cs ExtractWordText).
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Word
{
    [ComImport]
    [Guid("5B7F1D62-3C4A-4E1B-9D28-6A0E2F8C7B41")]
    [CoClass(typeof(ApplicationClass))]
    public interface Application : _Application
    {
    }

    public interface _Application
    {
        bool Visible { get; set; }

        Documents Documents { get; }

        void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public interface Documents
    {
        Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform);
    }

    public interface Document : _Document
    {
    }

    public interface _Document
    {
        Range Content { get; }

        void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument);
    }

    public interface Range
    {
        string Text { get; }
    }

    public class ApplicationClass : Application, Documents
    {
        public bool Visible { get; set; }

        public Documents Documents => this;

        public void Quit(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
        }

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            string path = Convert.ToString(FileName);
            if (!File.Exists(path))
                throw new FileNotFoundException("The document was not found.", path);
            return new TextDocument(ReadText(path));
        }

        private static string ReadText(string path)
        {
            XDocument xml;
            if (IsZip(path))
            {
                using (ZipArchive zip = ZipFile.OpenRead(path))
                {
                    ZipArchiveEntry entry = zip.GetEntry("word/document.xml")
                        ?? throw new InvalidDataException("Not a Word document: " + path);
                    using (Stream stream = entry.Open())
                        xml = XDocument.Load(stream, LoadOptions.PreserveWhitespace);
                }
            }
            else
            {
                xml = XDocument.Load(path, LoadOptions.PreserveWhitespace);
            }

            var text = new StringBuilder();
            foreach (XElement paragraph in xml.Descendants().Where(e => e.Name.LocalName == "p" && !InTextBox(e)))
            {
                foreach (XNode node in paragraph.DescendantNodes())
                {
                    if (NearestParagraph(node) != paragraph)
                        continue;
                    if (node is XText run && (run.Parent.Name.LocalName == "t" || !IsWordNamespace(run.Parent.Name)))
                        text.Append(run.Value);
                    else if (node is XElement element && element.Name.LocalName == "tab" && IsWordNamespace(element.Name))
                        text.Append('\t');
                    else if (node is XElement br && (br.Name.LocalName == "br" || br.Name.LocalName == "cr"))
                        text.Append('\v');
                }
                text.Append('\r');
            }
            return text.ToString();
        }

        private static bool IsZip(string path)
        {
            var head = new byte[2];
            using (FileStream stream = File.OpenRead(path))
                return stream.Read(head, 0, 2) == 2 && head[0] == 'P' && head[1] == 'K';
        }

        private static bool IsWordNamespace(XName name) =>
            name.NamespaceName.Contains("wordprocessingml") || name.NamespaceName.Contains("office/word");

        // Text boxes are stories of their own; Content holds the main story only.
        private static bool InTextBox(XElement paragraph) =>
            paragraph.Ancestors().Any(a => a.Name.LocalName == "txbxContent");

        private static XElement NearestParagraph(XNode node) =>
            node.Ancestors().FirstOrDefault(a => a.Name.LocalName == "p");

        private sealed class TextDocument : Document, Range
        {
            public TextDocument(string text)
            {
                Text = text;
            }

            public string Text { get; }

            public Range Content => this;

            public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
            {
            }
        }
    }
}
