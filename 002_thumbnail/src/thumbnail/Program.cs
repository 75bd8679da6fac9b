/*
 * Saves a file's extra-large shell thumbnail as a PNG with black made transparent, then prints
 * success or error.
 */
using Microsoft.WindowsAPICodePack.Shell;
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace thumbnail
{
    class Program
    {
        static void Main(string[] args)
        {
            // Missing arguments and any failure to read or save fall to the catch, which prints
            // error.
            try
            {
                Bitmap bitmap = ShellFile.FromFilePath(args[0]).Thumbnail.ExtraLargeBitmap;
                bitmap.MakeTransparent(Color.Black);
                bitmap.Save(args[1], ImageFormat.Png);
                Console.WriteLine("success");
            } catch(Exception)
            {
                Console.WriteLine("error");

            }
            
            
        }
    }
}
