// Stand-in for Microsoft Word's interop: Linux has no Word. Open reads the .docx's paragraphs;
// a page is a white A4 picture with its paragraphs drawn top down, as PNG bytes.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoFalse, msoTrue = -1 }
}

namespace Microsoft.Office.Interop.Word
{
    using Microsoft.Office.Core;

    public class Application {
        public Documents Documents = new Documents();
        public Window ActiveWindow => Documents.Active.Windows[0];
        /// <summary>
        /// Quit does nothing here, unlike Word, which exits.
        /// </summary>
        public void Quit() { }
    }

    public class Documents {
        internal Document Active;

        /// <summary>
        /// The three MsoTriState arguments are ignored here, while Word honours them.
        /// </summary>
        public Document Open(string FileName, MsoTriState ConfirmConversions, MsoTriState ReadOnly, MsoTriState AddToRecentFiles) {
            XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
            using (var zip = new ZipArchive(File.OpenRead(FileName)))
            using (var xml = zip.GetEntry("word/document.xml").Open()) {
                var paragraphs = XDocument.Load(xml).Descendants(w + "p")
                    .Select(p => string.Concat(p.Descendants(w + "t").Select(t => t.Value))).ToList();
                var pages = new Pages();
                // Pages break every 40 paragraphs, with one page even for an empty document,
                // whereas Word paginates by layout.
                for (int i = 0; i == 0 || i < paragraphs.Count; i += 40)
                    pages.List.Add(new Page { Text = string.Join("\n", paragraphs.Skip(i).Take(40)) });
                return Active = new Document { Windows = new[] { new Window { Panes = new[] { new Pane { Pages = pages } } } } };
            }
        }
    }

    public class Document {
        public Window[] Windows;
        public void Close() { }
    }

    public class Window {
        public View View = new View();
        public Pane[] Panes;
    }

    public class View {
        public bool ReadingLayout;
    }

    public class Pane {
        public Pages Pages;
    }

    public class Pages {
        internal List<Page> List = new List<Page>();
        public int Count => List.Count;
        public Page this[int index] => List[index - 1];
    }

    public class Page {
        internal string Text;

        /// <summary>
        /// Gives PNG bytes here, where Word gives enhanced metafile data.
        /// </summary>
        public object EnhMetaFileBits {
            get {
                using (var bitmap = new Bitmap(794, 1123))
                using (var g = Graphics.FromImage(bitmap))
                using (var font = new Font(FontFamily.GenericSansSerif, 12))
                using (var ms = new MemoryStream()) {
                    g.Clear(Color.White);
                    g.DrawString(Text, font, Brushes.Black, new RectangleF(96, 96, 602, 931));
                    bitmap.Save(ms, ImageFormat.Png);
                    return ms.ToArray();
                }
            }
        }
    }
}
