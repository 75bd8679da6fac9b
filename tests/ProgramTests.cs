/*
 * Runs the two console tools under mono from their relative build paths, then checks what they
 * print and the files they write. MakePage converts a minimal .docx to a JPEG with
 * EagleConsoleTool, and that JPEG also feeds the thumbnail test.
 */
using System.Diagnostics;
using System.IO.Compression;
using Xunit;
using static System.Buffers.Binary.BinaryPrimitives;

public class ProgramTests
{
    const string Eagle = "../../../../001_EagleConsoleTool/src/back/EagleConsoleTool/EagleConsoleTool/bin/Debug/net48/EagleConsoleTool.exe";
    const string Thumbnail = "../../../../002_thumbnail/src/thumbnail/bin/Debug/net48/thumbnail.exe";
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own temporary folder,
    /// which ends in a slash.
    /// </summary>
    readonly string dir = Directory.CreateTempSubdirectory().FullName + "/";

    static string Run(string exe, params string[] args)
    {
        // Only stdout is redirected. Reading it to the end waits until the tool closes it.
        var process = Process.Start(new ProcessStartInfo("mono", [exe, .. args]) { RedirectStandardOutput = true })!;
        return process.StandardOutput.ReadToEnd().Trim();
    }

    string MakePage()
    {
        using (var zip = ZipFile.Open(dir + "in.docx", ZipArchiveMode.Create))
        using (var writer = new StreamWriter(zip.CreateEntry("word/document.xml").Open()))
            writer.Write("<w:document xmlns:w='http://schemas.openxmlformats.org/wordprocessingml/2006/main'><w:body>" +
                "<w:p><w:r><w:t>Report</w:t></w:r></w:p><w:p><w:r><w:t>Sales rose</w:t></w:r></w:p></w:body></w:document>");
        Assert.Equal("success", Run(Eagle, dir + "in.docx", dir + "page.jpg"));
        return dir + "page.jpg";
    }

    [Fact]
    public void EagleConsoleToolWritesJpeg() => Assert.Equal([0xFF, 0xD8], File.ReadAllBytes(MakePage())[..2]);

    [Fact]
    public void EagleConsoleToolErrorsOnWrongArgumentCountOrMissingInput()
    {
        Assert.Equal("error", Run(Eagle, "in.docx"));
        Assert.Equal("error", Run(Eagle, dir + "missing.docx", dir + "page.jpg"));
    }

    [Fact]
    public void ThumbnailWritesPngWithin256OrErrorsOnMissingInput()
    {
        Assert.Equal("success", Run(Thumbnail, MakePage(), dir + "thumb.png"));
        byte[] png = File.ReadAllBytes(dir + "thumb.png");
        // Bytes 1 to 3 of the PNG signature spell PNG, after a leading 0x89.
        Assert.Equal("PNG"u8.ToArray(), png[1..4]);
        // Width and height sit big-endian at offsets 16 and 20 in the IHDR chunk, and the longer
        // side must be between 1 and 256.
        Assert.InRange(Math.Max(ReadInt32BigEndian(png.AsSpan(16)), ReadInt32BigEndian(png.AsSpan(20))), 1, 256);
        Assert.Equal("error", Run(Thumbnail, dir + "missing.jpg", dir + "thumb.png"));
    }
}
