// Stands in for the app's web service (WSDB.asmx): SOAP 1.1, document/literal wrapped, over HttpListener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace Wsdb
{
    public class Server
    {
        public const string Ns = "http://tempuri.org/";
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        public readonly Service Service;
        HttpListener listener;
        readonly Dictionary<string, XmlSerializer> serializers = new Dictionary<string, XmlSerializer>();

        // Seeds from Data.xml next to this assembly unless another data file is named.
        public Server(string dataFile = null)
        {
            Service = new Service(Data.Load(dataFile ?? Path.Combine(Path.GetDirectoryName(typeof(Server).Assembly.Location), "Data.xml")));
        }

        public void Start(int port)
        {
            listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + port + "/");
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        void Loop()
        {
            while (true)
            {
                HttpListenerContext c;
                try { c = listener.GetContext(); } catch { return; }
                ThreadPool.QueueUserWorkItem(_ => Handle(c));
            }
        }

        void Handle(HttpListenerContext c)
        {
            var res = c.Response;
            try
            {
                // Only SOAP POSTs are answered; GET requests such as the service description,
                // which ASP.NET web services serve, get 404 here.
                if (c.Request.HttpMethod != "POST" || !c.Request.Url.AbsolutePath.Equals("/WSDB.asmx", StringComparison.OrdinalIgnoreCase))
                {
                    res.StatusCode = 404;
                    res.Close();
                    return;
                }
                string op = "", fault = null;
                object result = null;
                MethodInfo m = null;
                try
                {
                    var doc = new XmlDocument();
                    doc.Load(c.Request.InputStream);
                    var call = doc.DocumentElement["Body", SoapNs].ChildNodes.OfType<XmlElement>().First();
                    op = call.LocalName;
                    // The operation comes from the body's first element and the SOAPAction header
                    // is not read; ASP.NET web services route on that header by default.
                    m = call.NamespaceURI == Ns ? typeof(Service).GetMethod(op, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) : null;
                    if (m == null) throw new Exception("Unknown operation: " + op);
                    if (Arg(call, "WSUserName") != Service.Data.User || Arg(call, "WSPassword") != Service.Data.Key)
                        throw new Exception("Wrong service user name or password.");
                    var args = m.GetParameters().Select(p => (object)Arg(call, p.Name)).ToArray();
                    lock (Service) result = m.Invoke(Service, args);
                }
                catch (Exception e)
                {
                    fault = (e is TargetInvocationException ? e.InnerException : e).Message;
                }
                var ms = new MemoryStream();
                using (var w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                {
                    w.WriteStartElement("soap", "Envelope", SoapNs);
                    w.WriteStartElement("soap", "Body", SoapNs);
                    if (fault != null)
                    {
                        w.WriteStartElement("soap", "Fault", SoapNs);
                        w.WriteElementString("faultcode", "soap:Server");
                        w.WriteElementString("faultstring", fault);
                        w.WriteElementString("detail", "");
                        w.WriteEndElement();
                    }
                    else
                    {
                        w.WriteStartElement(op + "Response", Ns);
                        XmlSerializer s;
                        lock (serializers)
                            if (!serializers.TryGetValue(op, out s))
                                serializers[op] = s = new XmlSerializer(m.ReturnType, new XmlRootAttribute(op + "Result") { Namespace = Ns });
                        s.Serialize(w, result, new XmlSerializerNamespaces(new[] { new XmlQualifiedName("", Ns) }));
                        w.WriteEndElement();
                    }
                }
                if (fault != null)
                {
                    res.StatusCode = 500;
                    Console.WriteLine("Fault in " + op + ": " + fault);
                }
                res.ContentType = "text/xml; charset=utf-8";
                res.ContentLength64 = ms.Length;
                res.OutputStream.Write(ms.GetBuffer(), 0, (int)ms.Length);
                res.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                res.Abort();
            }
        }

        static string Arg(XmlElement call, string name)
        {
            var e = call[name, Ns];
            return e == null ? "" : e.InnerText;
        }

        static void Main()
        {
            int port;
            if (!int.TryParse(Environment.GetEnvironmentVariable("WSDB_PORT"), out port)) port = 8733;
            new Server().Start(port);
            Console.WriteLine("WSDB stand-in listening on http://localhost:" + port + "/WSDB.asmx");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
