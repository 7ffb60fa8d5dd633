using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml;
using Welberix.Agent.Common;
using Welberix.Crypto;
using Welberix.Network.Host;
using Welberix.Search.Core;
using Xunit;

namespace Welberix.Tests.Agent
{
    public class AgentTests
    {
        static readonly RSACryptoServiceProvider s_key = new RSACryptoServiceProvider(1024);
        static readonly byte[] s_priv = s_key.ExportCspBlob(true);

        static string request(string id, string action, string data)
        {
            return CmdHelper.buildRequestXML(CmdHelper.buildSearchXML(id, action, data == null ? null : Encoding.UTF8.GetBytes(data)), s_priv);
        }

        static string criteria(string lookIn, string file, string text)
        {
            return new SearchCriteria { LookIn = lookIn, FileName = file, ContainingText = text }.SaveXML();
        }

        static byte[] read(Stream s, int n)
        {
            byte[] data = new byte[n];
            for (int got = 0, r; got < n; got += r)
                Assert.True((r = s.Read(data, got, n - got)) > 0);
            return data;
        }

        // Sends one request as NetworkMgr frames it; the reply's status letter and data.
        static char call(Stream s, string req, out byte[] data)
        {
            byte[] frame = Encoding.UTF8.GetBytes(req.Length.ToString("d10") + req);
            s.Write(frame, 0, frame.Length);
            byte[] header = read(s, 11);
            data = read(s, int.Parse(Encoding.ASCII.GetString(header, 1, 10)));
            return (char)header[0];
        }

        static XmlElement xml(byte[] data)
        {
            return xml(Encoding.UTF8.GetString(data));
        }

        static XmlElement xml(string text)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text);
            return doc["response"]["search"];
        }

        static XmlElement call(Stream s, string req)
        {
            Assert.Equal('S', call(s, req, out byte[] data));
            return xml(data);
        }

        static string msgs(XmlElement search)
        {
            return string.Join("|", search.SelectNodes("masterlog/activity/log/msg").Cast<XmlElement>().Select(m => m["hr"].InnerText + ":" + m["text"].InnerText));
        }

        [Fact]
        public void SocketSearchRunsToResults()
        {
            string dir = Path.Combine(Path.GetTempPath(), "welberix-agent-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "a.txt"), "hello world\nbye\n");
            File.WriteAllText(Path.Combine(dir, "b.txt"), "nothing here\n");
            File.WriteAllText(Path.Combine(dir, "sub", "c.txt"), "x\nsay hello\n");
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            using (AgentEngine engine = new AgentEngine(null))
            {
                Thread server = new Thread(() => { using (TcpClient c = listener.AcceptTcpClient()) AgentServer.serve(engine, c.GetStream()); });
                server.Start();
                using (TcpClient client = new TcpClient("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port))
                {
                    Stream s = client.GetStream();
                    string id = Guid.NewGuid().ToString();
                    XmlElement reply = call(s, request(id, "start", criteria(dir, "*.txt", "hello")));
                    Assert.Equal("running", reply["status"].InnerText);
                    Assert.StartsWith("0:Search started", msgs(reply));
                    for (int i = 0; i < 100 && reply["status"].InnerText == "running"; i++, Thread.Sleep(50))
                        reply = call(s, request(id, "progress", "<progress streamresults=\"0\"/>"));
                    Assert.Equal("finished", reply["status"].InnerText);
                    Assert.Equal("2", reply["progress"].GetAttribute("files"));
                    Assert.Null(reply["rslt:file"]);

                    reply = call(s, request(id, "results", null));
                    Assert.Equal("finished", reply["status"].InnerText);
                    Assert.Equal("", msgs(reply));   // the finish message went with the progress reply
                    var files = reply.SelectNodes("*[local-name()='file']").Cast<XmlElement>().OrderBy(f => f.GetAttribute("name")).ToList();
                    Assert.Equal(new[] { "a.txt", "c.txt" }, files.Select(f => f.GetAttribute("name")));
                    Assert.Equal(FileSearch.ResultNamespace, files[0].NamespaceURI);
                    Assert.Equal(Path.Combine(dir, "sub"), files[1].GetAttribute("path"));
                    Assert.Equal("1", files[1].GetAttribute("hits"));
                    Assert.Contains("say hello", files[1].InnerText);

                    reply = call(s, request(id, "progress", null));
                    Assert.Equal("unknown", reply["status"].InnerText);
                    Assert.StartsWith("-", msgs(reply));
                }
                server.Join();
            }
            listener.Stop();
            Directory.Delete(dir, true);
        }

        [Fact]
        public void PipeModeEncrypts()
        {
            string pipe = Guid.NewGuid().ToString();
            using (AgentEngine engine = new AgentEngine(s_key.ExportCspBlob(false)))
            {
                Thread server = new Thread(() => { using (Stream st = PipeHost.acceptClient(pipe)) AgentServer.serve(engine, st); });
                server.Start();
                using (Stream s = PipeHost.connect(pipe, 10000))
                {
                    string id = Guid.NewGuid().ToString();
                    string search = criteria("/usr", "*", "zq9xj7");
                    XmlElement reply = call(s, request(id, "start", search));
                    Assert.Equal("running", reply["status"].InnerText);
                    byte[] keyEnc = Convert.FromBase64String(reply["key"].InnerText);
                    MemoryStream msKey = new MemoryStream();
                    using (CRSACryptography rsa = new CRSACryptography())
                        Assert.True(rsa.SetPrivateKey(s_priv) && rsa.Decrypt(new MemoryStream(keyEnc), keyEnc.Length, msKey));
                    Assert.Equal(32, msKey.Length);

                    foreach (string action in new[] { "progress", "cancel" })
                    {
                        Assert.Equal('S', call(s, request(id, action, action == "progress" ? "<progress streamresults=\"1\"/>" : null), out byte[] data));
                        Assert.Throws<XmlException>(() => xml(data));
                        using (CmdResponse response = new CmdResponse())
                        {
                            response.getDataStream().Write(data, 0, data.Length);
                            response.decryptResponseData(msKey.ToArray());
                            reply = xml(new StreamReader(response.getDataStream()).ReadToEnd());
                        }
                        Assert.Equal(action == "progress" ? "running" : "cancelled", reply["status"].InnerText);
                    }
                    Assert.EndsWith("0:Search cancelled", msgs(reply));
                }
                server.Join();
            }
        }

        [Fact]
        public void StartRefusesBadCriteriaAndMissingLocation()
        {
            using (AgentEngine engine = new AgentEngine(null))
            {
                SearchCriteria bad = new SearchCriteria { FileName = "(", FileNameExprType = ExpressionType.RegularExpression, LookIn = Path.GetTempPath() };
                XmlElement reply = xml(engine.handleRequest(request("a", "start", bad.SaveXML())));
                Assert.Equal("error", reply["status"].InnerText);
                Assert.StartsWith("-2147467259:Invalid search criteria", msgs(reply));

                reply = xml(engine.handleRequest(request("b", "start", criteria("/no/such/folder;/nor/this", "*", ""))));
                Assert.Equal("not started", reply["status"].InnerText);
                Assert.Equal("unknown", xml(engine.handleRequest(request("b", "progress", null)))["status"].InnerText);
            }
        }
    }
}
