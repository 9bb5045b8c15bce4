/*
 * Tests two helpers that work without the engine. Encrypter must round-trip text under its default
 * key and under a given key, and TJUtil.readIOSFile must rewrite only the products line of a file.
 */
using System.IO;
using Xunit;

public class LibraryTests
{
    [Fact]
    public void EncrypterRoundTrips()
    {
        Assert.Equal("coins=1200", Encrypter.Decrypt(Encrypter.Encrypt("coins=1200")));
        string sealedText = Encrypter.Encrypt("clover 7", "other key");
        Assert.NotEqual("clover 7", sealedText);
        Assert.Equal("clover 7", Encrypter.Decrypt(sealedText, "other key"));
    }

    [Fact]
    public void ReadIOSFileRewritesOnlyTheProductsLine()
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, "#define A 1\r\nNSSet *products = old;\r\nend\r\n");
        // CRLF endings come back as LF, and the products line lists each given id. With null ids
        // the line keeps its old value.
        Assert.Equal("#define A 1\nNSSet *products = [NSSet setWithObjects:@\"a\", @\"b\", nil];\nend\n",
            TJUtil.readIOSFile(path, new string[] { "a", "b" }));
        Assert.Equal("#define A 1\nNSSet *products = old;\nend\n", TJUtil.readIOSFile(path, null));
        File.Delete(path);
    }
}
