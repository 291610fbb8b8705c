/*
 * Reads and writes the text of named elements in one of two XML config files under the
 * application's base directory. Both methods map XmlType to a file path the same way, load the
 * whole document, and scan only the root element's direct children for the first element whose
 * name matches xName. GetXml returns that element's text; UpdateXml replaces it and saves the
 * whole file back.
 */
using System;
using System.Xml;

namespace CalmeVik.Code
{
    public class PubXml
    {
        /// <summary>
        /// 获取XML配置节点的值
        /// </summary>
        /// <param name="xName"></param>
        /// <returns></returns>
        public static string GetXml(string xName, string XmlType)
        {
            // Any XmlType other than "SqlSource", including null, keeps this default CfgXml.DB
            // path.
            string XmlName = "\\SystemConfig\\CfgXml.DB";
            if (XmlType == "CfgXml")
            {
                XmlName = "\\SystemConfig\\CfgXml.DB";

            }
            else if (XmlType == "SqlSource")
            {
                XmlName = "\\SystemConfig\\DataCfgXml.DB";
            }
            XmlDocument doc = new XmlDocument();
            // A null resolver stops Load from fetching external resources such as DTDs or
            // entities.
            doc.XmlResolver = null;
            XmlNodeList rootnode = null;
            // Xc stays empty when no direct child matches, so a missing key and an empty value
            // look the same to callers; Load errors are not caught here and reach the caller.
            string Xc = "";
            //打开文档       
            doc.Load(AppDomain.CurrentDomain.BaseDirectory + XmlName);  //取项目
            XmlElement xe = doc.DocumentElement;  //获得根结点
            rootnode = xe.ChildNodes;  //找到根节点下的所有子节点
            foreach (XmlNode xfa1 in rootnode)
            {
                XmlElement xfa2 = xfa1 as XmlElement;
                // The name match is exact and case-sensitive, nested elements are not searched,
                // and break keeps the first match when names repeat.
                if (xfa2 != null && xfa2.Name == (xName))
                {
                    Xc = xfa2.InnerText;
                    break;
                }
            }
            return Xc;

        }

        /// <summary>
        /// 更新Xml文件的某个节点值
        /// </summary>
        /// <param name="xName"></param>
        /// <param name="Xvalues"></param>
        /// <returns></returns>
        public static bool UpdateXml(string xName, string Xvalues, string XmlType)
        {
            string XmlName = "\\SystemConfig\\CfgXml.DB";
            if (XmlType == "CfgXml")
            {
                XmlName = "\\SystemConfig\\CfgXml.DB";

            }
            else if (XmlType == "SqlSource")
            {
                XmlName = "\\SystemConfig\\DataCfgXml.DB";
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                XmlNodeList rootnode = null;
                //打开文档       
                doc.Load(AppDomain.CurrentDomain.BaseDirectory + XmlName);
                XmlElement xe = doc.DocumentElement;  //获得根结点
                rootnode = xe.ChildNodes;  //找到根节点下的所有子节点
                foreach (XmlNode xfa1 in rootnode)
                {
                    XmlElement xfa2 = xfa1 as XmlElement;
                    if (xfa2 != null && xfa2.Name == (xName))
                    {
                        // Setting InnerText replaces any child elements inside the node.
                        xfa2.InnerText = Xvalues;
                        break;
                    }

                }
                // The file is saved, and true returned, even when no element matched.
                doc.Save(AppDomain.CurrentDomain.BaseDirectory + XmlName);
            }
            catch
            {
                // Any exception from loading, parsing or saving becomes false.
                return false;
            }
            return true;
        }
    }
}
