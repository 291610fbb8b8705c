using System.Xml;

namespace AutoUpdate
{
    public class XmlFiles:XmlDocument
    {
        public XmlFiles(string xmlFile)
        {
            this.RemoveAll();
            // Load throws if the file is missing or is not well-formed XML.
            this.Load(xmlFile);
            
        }
        /// <summary>   
        /// XML文件名称包含路径   
        /// </summary>   
        private string _xmlFileName;
        public string XmlFileName
        {
            get { return _xmlFileName; }
            set { _xmlFileName = value; }
        }

        /// <summary>
        /// 查找节点，并返回节点
        /// </summary>
        /// <param name="xPath">XPath表达式</param>
        /// <returns></returns>
        public XmlNode FindNode( string xPath)
        {
            // Returns null when the expression matches nothing.
            XmlNode xnode =this.SelectSingleNode(xPath);
            return xnode;
        }
        /// <summary>
        /// 获取某个节点的值
        /// </summary>
        /// <param name="xPath">XPath表达式</param>
        /// <returns></returns>
        public string GetNodeValue( string xPath)
        {
            XmlNode xnode =this.SelectSingleNode(xPath);
            // If nothing matches, SelectSingleNode returns null and this line throws
            // NullReferenceException.
            return  xnode.InnerText;
        }
        /// <summary>
        /// 根据xpath表达式得到节点列表
        /// </summary>
        /// <param name="xPath"></param>
        /// <returns></returns>
        public XmlNodeList GetNodeList( string xPath)
        {
            // Only the children of the first matching node are returned; no match throws
            // NullReferenceException.
            XmlNodeList xnl =this.SelectSingleNode(xPath).ChildNodes;
            return xnl;
        }
      
    }
}
