/*
 * Reads and writes single settings stored as child elements of the root of an XML config file
 * under SystemConfig in the application base directory. XmlType "SqlSource" selects DataCfgXml.DB;
 * any other value, including "CfgXml", selects CfgXml.DB.
 */
using System.Xml;

namespace CalmeVik.PubClass
{
    public class PubXml
    {
        public static string GetXml(string xName, string XmlType)
        {
            #region 返回值，一个字符串

            string str = "";

            #endregion

            string Address = @"\SystemConfig\CfgXml.DB";
            if (XmlType == "CfgXml")
            {
                Address = @"\SystemConfig\CfgXml.DB";
            }
            else if (XmlType == "SqlSource")
            {
                Address = @"\SystemConfig\DataCfgXml.DB";
            }

            #region 新建xml文档和读取
            XmlDocument doc = new XmlDocument();
            // A null resolver stops the load from fetching external DTDs or entities.
            doc.XmlResolver = null;
            XmlNodeList nodelist = null;

            string xmlPath = System.AppDomain.CurrentDomain.BaseDirectory + Address;

            doc.Load(xmlPath);
            //得到节点
            XmlElement docEle = doc.DocumentElement;
            nodelist = docEle.ChildNodes;
            //遍历节点
            foreach (XmlNode item in nodelist)
            {
                // Only direct children of the root are checked, and the first element with a
                // matching name wins. A comment or text node among them makes this cast throw,
                // which GetXml does not catch.
                XmlElement el = (XmlElement)item;

                if (el.Name == xName)
                {
                    str = el.InnerText;

                    break;
                }
            }
            #endregion

            // An absent name yields an empty string, the same as an element with empty text.
            return str;
        }

        public static bool UpdateXml(string xName, string Xvalues, string XmlType)
        {
            string Address = @"\SystemConfig\CfgXml.DB";
            if (XmlType == "CfgXml")
            {
                Address = @"\SystemConfig\CfgXml.DB";
            }
            else if (XmlType == "SqlSource")
            {
                Address = @"\SystemConfig\DataCfgXml.DB";
            }

            try
            {
                #region 新建xml文档和读取
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                XmlNodeList nodelist = null;

                string xmlPath = System.AppDomain.CurrentDomain.BaseDirectory + Address;

                doc.Load(xmlPath);

                //得到节点
                XmlElement docEle = doc.DocumentElement;
                nodelist = docEle.ChildNodes;

                //遍历节点
                foreach (XmlNode item in nodelist)
                {
                    XmlElement el = (XmlElement)item;

                    if (el.Name == xName)
                    {
                        el.InnerText = Xvalues;

                        break;
                    }
                }

                // The file is saved even when no element matched, so an unknown name leaves it
                // unchanged yet returns true. A load, cast or save failure returns false instead.
                doc.Save(xmlPath);

                #endregion
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
