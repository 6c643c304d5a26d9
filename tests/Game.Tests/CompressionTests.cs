/*
 * Checks that the ZipAndUnzipFile helpers give back what they were given: each pair of string
 * compress and decompress methods, a long text, bzip2 through Base64, zlib data written by
 * SharpZipLib's DeflaterOutputStream, and gzip files in a temporary directory.
 */
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip.Compression.Streams;
using socket_Test.Gzip;
using Xunit;

// The compression helpers give back what they were given.
public class CompressionTests
{
    /// <summary>
    /// Holds multibyte UTF-8 characters and an ampersand, so a round trip that loses the text
    /// encoding fails.
    /// </summary>
    const string Text = "{\"intLevel\":1,\"name\":\"希望号\"}&second part";

    [Fact]
    public void StringsRoundTripThroughGzipAndBase64()
    {
        Assert.Equal(Text, ZipAndUnzipFile.jieya(ZipAndUnzipFile.yasuo(Text)));
        Assert.Equal(Text, ZipAndUnzipFile.DecompressString(ZipAndUnzipFile.CompressString(Text)));
        Assert.Equal(Text, ZipAndUnzipFile.DecompressStringToString(ZipAndUnzipFile.CompressStringToString(Text)));
        // An empty input gives an empty string, not an encoded empty gzip stream.
        Assert.Equal(string.Empty, ZipAndUnzipFile.CompressStringToString(string.Empty));
        Assert.Equal(Text, ZipAndUnzipFile.UnGzipFile(ZipAndUnzipFile.GZipFile(Text)));
        // Long enough that the gzip stream hands the text back in more than one read.
        StringBuilder noise = new StringBuilder();
        // Seed 1 gives the same 40000 letters on every run.
        System.Random random = new System.Random(1);
        for (int i = 0; i < 40000; i++) noise.Append((char)random.Next('a', 'z' + 1));
        Assert.Equal(noise.ToString(), ZipAndUnzipFile.DecompressStringToString(ZipAndUnzipFile.CompressStringToString(noise.ToString())));
        // bzip2 travels as Base64 one way and raw bytes the other.
        Assert.Equal(Text, ZipAndUnzipFile.DeCompress(System.Convert.FromBase64String(ZipAndUnzipFile.Compress(Text))));
    }

    [Fact]
    public void ZlibDataIsReadByJDecompress()
    {
        MemoryStream zlib = new MemoryStream();
        // Disposing the deflater writes the end of the compressed data; IsStreamOwner = false
        // keeps zlib from being closed with it.
        using (DeflaterOutputStream deflater = new DeflaterOutputStream(zlib) { IsStreamOwner = false })
        {
            byte[] bytes = Encoding.UTF8.GetBytes(Text);
            deflater.Write(bytes, 0, bytes.Length);
        }
        // The deflater's default output has a zlib header, so this checks that J_Decompress reads
        // Base64 zlib data, and that Y_compress writes the form J_Decompress reads.
        Assert.Equal(Text, ZipAndUnzipFile.J_Decompress(System.Convert.ToBase64String(zlib.ToArray())));
        Assert.Equal(Text, ZipAndUnzipFile.J_Decompress(ZipAndUnzipFile.Y_compress(Text)));
    }

    [Fact]
    public void FilesRoundTripThroughGzip()
    {
        string dir = Directory.CreateTempSubdirectory("gzip").FullName;
        string source = Path.Combine(dir, "source.txt");
        File.WriteAllText(source, Text);
        Assert.True(ZipAndUnzipFile.GZipFile(source, Path.Combine(dir, "source.gz")));
        Assert.True(ZipAndUnzipFile.UnGzipFile(Path.Combine(dir, "source.gz"), Path.Combine(dir, "back.txt")));
        Assert.Equal(Text, File.ReadAllText(Path.Combine(dir, "back.txt")));
        // GZipFile1 also returns the gzip bytes, which Decompress turns back into UTF-8 text.
        byte[] gzip = ZipAndUnzipFile.GZipFile1(source, Path.Combine(dir, "source1.gz"));
        Assert.Equal(Text, Encoding.UTF8.GetString(ZipAndUnzipFile.Decompress(gzip)));
    }
}
