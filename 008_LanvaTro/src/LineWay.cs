using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace Renrevex.DBUtility
{
    /// <summary>
    /// 调用注册服务 (MD5Decrypt.asmx) 的SOAP客户端; Install.Registration.cs 以 zhuce 之名调用
    /// </summary>
    public class LineWay
    {
        /// <summary>
        /// 注册服务地址(主机[:端口]); 设置 appSettings "RegisterServer" 时所有调用都发往该地址, 否则用代码中的地址
        /// </summary>
        public static string RegisterServer = ConfigurationManager.AppSettings["RegisterServer"];

        /// <summary>
        /// 以SOAP 1.1调用WebService的方法, 返回 &lt;root&gt;结果&lt;/root&gt;
        /// </summary>
        public static XmlDocument QuerySoapWebService(string URL, string MethodName, Hashtable Pars)
        {
            // Only the host and port of URL are replaced; the scheme and path stay. Without a
            // port, 80 is used: "host" goes to host:80, "host:8080" to port 8080.
            if (!string.IsNullOrEmpty(RegisterServer))
            {
                UriBuilder ub = new UriBuilder(URL);
                ub.Host = RegisterServer.Split(':')[0];
                ub.Port = RegisterServer.Contains(":") ? int.Parse(RegisterServer.Split(':')[1]) : 80;
                URL = ub.Uri.ToString();
            }
            // The WSDL is fetched before every call, so each call makes two requests, each with
            // its own 10 s timeout.
            string XmlNs = GetNamespace(URL);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(URL);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            // The SOAPAction is the quoted namespace plus "/" plus the method name. The slash is
            // added only when the namespace lacks a trailing one.
            request.Headers.Add("SOAPAction", "\"" + XmlNs + (XmlNs.EndsWith("/") ? "" : "/") + MethodName + "\"");
            request.Timeout = 10000;
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>");
            sb.Append("<" + MethodName + " xmlns=\"" + XmlNs + "\">");
            // Hashtable enumeration order is unspecified, so parameter elements may not appear in
            // insertion order.
            foreach (string k in Pars.Keys)
            {
                // Values are XML-escaped but keys are written as element names unchanged.
                sb.Append("<" + k + ">" + System.Security.SecurityElement.Escape(Convert.ToString(Pars[k])) + "</" + k + ">");
            }
            sb.Append("</" + MethodName + "></soap:Body></soap:Envelope>");
            byte[] data = Encoding.UTF8.GetBytes(sb.ToString());
            request.ContentLength = data.Length;
            using (Stream writer = request.GetRequestStream())
            {
                writer.Write(data, 0, data.Length);
            }
            XmlDocument doc = new XmlDocument();
            using (StreamReader sr = new StreamReader(request.GetResponse().GetResponseStream(), Encoding.UTF8))
            {
                doc.LoadXml(sr.ReadToEnd());
            }
            XmlNamespaceManager mgr = new XmlNamespaceManager(doc.NameTable);
            mgr.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");
            XmlDocument doc2 = new XmlDocument();
            doc2.LoadXml("<root>" + doc.SelectSingleNode("//soap:Body/*/*", mgr).InnerXml + "</root>");
            return doc2;
        }

        /// <summary>
        /// 从WSDL取服务的命名空间
        /// </summary>
        private static string GetNamespace(string URL)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(URL + "?WSDL");
            request.Timeout = 10000;
            XmlDocument doc = new XmlDocument();
            using (StreamReader sr = new StreamReader(request.GetResponse().GetResponseStream(), Encoding.UTF8))
            {
                doc.LoadXml(sr.ReadToEnd());
            }
            // This takes the first targetNamespace attribute anywhere in the WSDL.
            return doc.SelectSingleNode("//@targetNamespace").Value;
        }
    }
}
