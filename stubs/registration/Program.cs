// Stand-in for the registration (licence) server: the SOAP service MD5Decrypt.asmx that 008 calls through
// Renrevex.DBUtility.LineWay / zhuce (GetDatetime for the server time, GetOldCodeNumber for a registration
// code). It serves the service description (?WSDL) and answers every SOAP call with an empty result:
// it always refuses, so it gives no server time and no registration code.
// Usage: mono RegistrationStandIn.exe <port>   (listens on 127.0.0.1 only)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace RegistrationStandIn
{
    public static class Program
    {
        const string Ns = "http://tempuri.org/";

        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]));
            Console.WriteLine("registration stand-in listening on 127.0.0.1:" + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(int port)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); } catch (Exception) { return; }
                    Answer(context);
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        static void Answer(HttpListenerContext context)
        {
            string body;
            if (context.Request.HttpMethod == "GET" && context.Request.Url.Query.ToLower() == "?wsdl")
            {
                body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><wsdl:definitions xmlns:wsdl=\"http://schemas.xmlsoap.org/wsdl/\" targetNamespace=\"" + Ns + "\"/>";
            }
            else
            {
                // The method is the first element in the SOAP body; its answer carries an empty result.
                XmlDocument request = new XmlDocument();
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    request.LoadXml(reader.ReadToEnd());
                }
                XmlNamespaceManager mgr = new XmlNamespaceManager(request.NameTable);
                mgr.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");
                string method = request.SelectSingleNode("//soap:Body/*", mgr).LocalName;
                body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                    + "<" + method + "Response xmlns=\"" + Ns + "\"><" + method + "Result /></" + method + "Response></soap:Body></soap:Envelope>";
            }
            byte[] data = Encoding.UTF8.GetBytes(body);
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
        }
    }
}
