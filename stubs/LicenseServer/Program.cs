// Stands in for the vendor's licence web service (FeedBeastLive): a SOAP listener on 127.0.0.1
// that refuses every call. It never issues a key.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace LicenseServer
{
    public static class Program
    {
        private static readonly string[][] refusals =
        {
            new[] { "GenerateKey", "KeyRejected" },
            new[] { "RetrieveKey", "KeyNotFound" },
            new[] { "RequestUnlock", "LicenseNotFound" },
            new[] { "GetLicenseInformation", "No license." },
        };

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 51700;
            Start(port);
            Console.WriteLine("Refusing licence calls on 127.0.0.1:" + port);
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }

        public static HttpListener Start(int port)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            listener.BeginGetContext(Answer, listener);
            return listener;
        }

        private static void Answer(IAsyncResult result)
        {
            HttpListener listener = (HttpListener)result.AsyncState;
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(Answer, listener);
            }
            catch (Exception)
            {
                return;
            }
            string reply = "<html><body>Purchases are not available here.</body></html>";
            context.Response.ContentType = "text/html";
            if (context.Request.HttpMethod == "POST")
            {
                XmlDocument request = new XmlDocument();
                request.Load(context.Request.InputStream);
                string operation = request.DocumentElement.FirstChild.FirstChild.LocalName;
                string answer = Array.Find(refusals, r => r[0] == operation)[1];
                reply = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                    "<" + operation + "Response xmlns=\"http://tempuri.org/\"><" + operation + "Result>" + answer + "</" + operation + "Result></" + operation + "Response>" +
                    "</soap:Body></soap:Envelope>";
                context.Response.ContentType = "text/xml; charset=utf-8";
            }
            byte[] bytes = Encoding.UTF8.GetBytes(reply);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
