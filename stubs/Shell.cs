// Stand-in for the Windows API Code Pack: Linux has no Windows shell. A thumbnail is the image fit to 256 x 256.
using System;
using System.Drawing;

namespace Microsoft.WindowsAPICodePack.Shell
{
    public class ShellFile {
        public ShellThumbnail Thumbnail;
        public static ShellFile FromFilePath(string path) => new ShellFile { Thumbnail = new ShellThumbnail { Path = path } };
    }

    public class ShellThumbnail {
        internal string Path;

        public Bitmap ExtraLargeBitmap {
            get {
                using (var image = Image.FromFile(Path)) {
                    double scale = 256.0 / Math.Max(image.Width, image.Height);
                    return new Bitmap(image, Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)));
                }
            }
        }
    }
}
