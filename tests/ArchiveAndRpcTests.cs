/*
 * Tests of the archive and XML-RPC code: a BZip2 round trip, and a Zip update that takes its input
 * from the disk data sources and commits through an in-memory storage supplied by the test. A
 * third test attaches a logger to an XML-RPC proxy that calls a one-request local HTTP server. Zip
 * types named through the szl extern alias come from the assembly the project gives that alias.
 */
extern alias szl;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using CookComputing.XmlRpc;
using ICSharpCode.SharpZipLib.Zip;
using ZipEntry = szl::ICSharpCode.SharpZipLib.Zip.ZipEntry;
using Xunit;
using ZipFile = szl::ICSharpCode.SharpZipLib.Zip.ZipFile;
using IStaticDataSource = szl::ICSharpCode.SharpZipLib.Zip.IStaticDataSource;
using IDynamicDataSource = szl::ICSharpCode.SharpZipLib.Zip.IDynamicDataSource;
using FileUpdateMode = szl::ICSharpCode.SharpZipLib.Zip.FileUpdateMode;

public class ArchiveAndRpcTests
{
    [Fact]
    public void BZip2CompressesAndDecompresses()
    {
        byte[] data = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("FSLib bzip2 ", 500)));
        MemoryStream packed = new MemoryStream();
        ICSharpCode.SharpZipLib.BZip2.BZip2.Compress(new MemoryStream(data), packed, 9);
        byte[] bz = packed.ToArray();
        // A bzip2 stream begins with BZh and a digit giving the block size, here 9 from the level
        // passed to Compress.
        Assert.Equal("BZh9", Encoding.ASCII.GetString(bz, 0, 4));
        // 12 characters repeated 500 times make 6000 bytes, which must pack below 600.
        Assert.True(bz.Length < data.Length / 10);
        MemoryStream unpacked = new MemoryStream();
        ICSharpCode.SharpZipLib.BZip2.BZip2.Decompress(new MemoryStream(bz), unpacked);
        Assert.Equal(data, unpacked.ToArray());
    }

    /// <summary>A caller's storage that keeps the updated archive in memory.</summary>
    class MemoryStorage : BaseArchiveStorage
    {
        /// <summary>
        /// temp is the stream the update writes into. ConvertTemporaryToFinal copies its bytes into
        /// Final, which the test reads back.
        /// </summary>
        MemoryStream temp;
        public MemoryStream Final;
        /// <summary>
        /// The base receives Safe mode, which the test later reads back through UpdateMode.
        /// </summary>
        public MemoryStorage() : base(FileUpdateMode.Safe) { }
        public override Stream GetTemporaryOutput() { return temp = new MemoryStream(); }
        public override Stream ConvertTemporaryToFinal() { return Final = new MemoryStream(temp.ToArray()); }
        /// <summary>
        /// The copy is rewound to position 0, so a reader of the returned stream starts at its
        /// beginning.
        /// </summary>
        public override Stream MakeTemporaryCopy(Stream stream) { temp = new MemoryStream(); stream.CopyTo(temp); temp.Position = 0; return temp; }
        public override Stream OpenForDirectUpdate(Stream stream) { return stream; }
        public override void Dispose() { }
    }

    /// <summary>
    /// Creates an instance of a possibly non-public type in the archive assembly by short name,
    /// passing args to a public or non-public constructor. For example, DynamicDiskDataSource
    /// becomes ICSharpCode.SharpZipLib.Zip.DynamicDiskDataSource. An unknown name gives a null
    /// Type, and CreateInstance then throws.
    /// </summary>
    static T Internal<T>(string name, params object[] args)
    {
        Type t = typeof(BaseArchiveStorage).Assembly.GetType("ICSharpCode.SharpZipLib.Zip." + name);
        return (T)Activator.CreateInstance(t, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, args, null);
    }

    [Fact]
    public void DiskDataSourcesAndStorageFeedAZipUpdate()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "a.txt"), "dynamic");
        File.WriteAllText(Path.Combine(dir, "b.txt"), "static");
        string path = Path.Combine(dir, "x.zip");
        using (var first = new szl::ICSharpCode.SharpZipLib.Zip.ZipOutputStream(File.Create(path)))
        {
            first.PutNextEntry(new ZipEntry("c.txt"));
            first.WriteByte(99);
        }
        MemoryStorage storage = new MemoryStorage();
        ZipFile zip = new ZipFile(path);
        // The dynamic source supplies the data of entries added by file name, as a.txt is next;
        // b.txt comes through a static source opened on its path.
        zip.BeginUpdate(storage, Internal<IDynamicDataSource>("DynamicDiskDataSource"));
        zip.Add(Path.Combine(dir, "a.txt"), "a.txt");
        zip.Add(Internal<IStaticDataSource>("StaticDiskDataSource", Path.Combine(dir, "b.txt")), "b.txt");
        // Commit writes the new archive through the storage, after which Final must be set.
        zip.CommitUpdate();
        Assert.Equal(FileUpdateMode.Safe, storage.UpdateMode);
        Assert.NotNull(storage.Final);
        ZipFile back = new ZipFile(new MemoryStream(storage.Final.ToArray()));
        foreach (string name in new[] { "a.txt", "b.txt" })
            using (StreamReader r = new StreamReader(back.GetInputStream(back.GetEntry(name))))
                Assert.Equal(name == "a.txt" ? "dynamic" : "static", r.ReadToEnd());
        // A dynamic source asked with no entry and no name is expected to give null.
        Assert.Null(Internal<IDynamicDataSource>("DynamicDiskDataSource").GetSource(null, null));
    }

    class Logger : XmlRpcLogger
    {
        public string Request, Response;
        public long RequestNum, ResponseNum;
        protected override void OnRequest(object sender, XmlRpcRequestEventArgs e) { Request = new StreamReader(e.RequestStream).ReadToEnd(); RequestNum = e.RequestNum; }
        protected override void OnResponse(object sender, XmlRpcResponseEventArgs e) { Response = new StreamReader(e.ResponseStream).ReadToEnd(); ResponseNum = e.RequestNum; }
    }

    [Fact]
    public void XmlRpcLoggerSeesNumberedRequestsAndResponses()
    {
        int port = Loopback.FreePort();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        string received = null;
        // Serves exactly one request: it records the body and answers with a fixed methodResponse
        // holding an int.
        Thread server = new Thread(() =>
        {
            var ctx = listener.GetContext();
            received = new StreamReader(ctx.Request.InputStream).ReadToEnd();
            byte[] body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\"?><methodResponse><params><param><value><int>3</int></value></param></params></methodResponse>");
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        });
        server.Start();
        XmlRpcClientProtocol proxy = new XmlRpcClientProtocol { Url = "http://127.0.0.1:" + port + "/" };
        Logger log = new Logger();
        log.Attach(proxy);
        // The string goes out escaped as a string value and 2 as an int value. The call blocks
        // until the reply arrives.
        string answer = proxy.Invoke("blogger.count", "a<b", 2);
        server.Join();
        listener.Stop();
        // The logged request and the server's view come from the same body bytes, so they must
        // match exactly.
        Assert.Equal(received, log.Request);
        Assert.Equal(answer, log.Response);
        Assert.Equal(log.RequestNum, log.ResponseNum);
        // The test expects each new XmlRpcRequest to get a larger number than earlier ones.
        Assert.True(new XmlRpcRequest().number > log.RequestNum);
        log.Detach(proxy);
    }
}
