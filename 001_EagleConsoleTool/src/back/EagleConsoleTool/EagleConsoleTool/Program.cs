/*
 * Command-line tool that opens a Word document read-only through Office automation, renders its
 * first page to a JPEG at the given output path, and prints "success" or "error" with no newline.
 * Main checks the arguments and reports the boolean result of GenerateWordThumbnail. That method
 * owns the Word instance and tries to close the document and quit Word before each return.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace EagleConsoleTool
{
    internal class Program {
        static void Main(string[] args) {
            // Any count other than two arguments prints "error" and exits without starting Word.
            if (args.Length != 2) {
                Console.Write("error");
                return;
            }

            string inputPath = args[0];
            string outputPath = args[1];

            if (GenerateWordThumbnail(inputPath, outputPath)) {
                Console.Write("success");
            }
            else {
                Console.Write("error");
            }
        }


        static bool GenerateWordThumbnail(string inputPath, string outputPath) {
            Microsoft.Office.Interop.Word.Application wordApp = null;
            try {
                wordApp = new Microsoft.Office.Interop.Word.Application();
                var document = wordApp.Documents.Open(
                    FileName: inputPath,
                    ConfirmConversions: Microsoft.Office.Core.MsoTriState.msoFalse,
                    ReadOnly: Microsoft.Office.Core.MsoTriState.msoTrue,
                    AddToRecentFiles: Microsoft.Office.Core.MsoTriState.msoFalse);

                // Switches the active window out of reading layout before pages are read from the
                // document's windows.
                wordApp.ActiveWindow.View.ReadingLayout = false;

                try {
                    foreach (Microsoft.Office.Interop.Word.Window window in document.Windows) {
                        foreach (Microsoft.Office.Interop.Word.Pane pane in window.Panes) {
                            // Word page collections are indexed from 1, so the loop runs 1..Count.
                            // If Count is 0, no image is written and control still reaches the
                            // return of true.
                            for (int i = 1; i <= pane.Pages.Count; i++) {
                                // EnhMetaFileBits gives the page as enhanced metafile bytes, which
                                // Image.FromStream decodes.
                                var metaFileData = (byte[])(pane.Pages[i].EnhMetaFileBits);
                                try {
                                    using (var ms = new MemoryStream(metaFileData)) {
                                        var image = Image.FromStream(ms);
                                        // The metafile is drawn onto a white-cleared bitmap of the
                                        // same size and resolution, so transparent areas become
                                        // white in the JPEG, which has no alpha channel.
                                        using (Bitmap b = new Bitmap(image.Width, image.Height)) {
                                            b.SetResolution(image.HorizontalResolution, image.VerticalResolution);
                                            using (Graphics g = Graphics.FromImage(b)) {
                                                g.Clear(Color.White);
                                                g.DrawImageUnscaled(image, 0, 0);
                                            }
                                            b.Save(outputPath, ImageFormat.Jpeg);
                                        }
                                    }
                                    // Stops after the first page; the breaks below stop after the
                                    // first pane and window, so only one image is written.
                                    break;
                                }
                                catch (Exception ex1) {
                                    // A decode or save failure closes the document and Word and
                                    // returns false.
                                    document.Close();
                                    wordApp.Quit();
                                    return false;
                                }

                            }

                            break;
                        }
                        break;
                    }

                    document.Close();
                    wordApp.Quit();
                    return true;
                }
                catch (Exception e) {
                    document.Close();
                    wordApp.Quit();
                    return false;
                }
            }
            catch (Exception e) {
                // wordApp stays null if Word never started; otherwise a failure in Quit is
                // swallowed so false is still returned.
                if (wordApp != null) {
                    try {
                        wordApp.Quit();
                    }
                    catch (Exception) {
                    }
                }
                return false;
            }

        }
    }
}
