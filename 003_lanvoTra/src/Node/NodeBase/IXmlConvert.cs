using System.Xml.Linq;


namespace lanvoTra.Node.NodeBase
{
    /// <summary>
    /// Lets a node be saved to and loaded from XML.
    /// </summary>
    interface IXmlConvert
    {
        /// <summary>
        /// 将节点转换为XML元素
        /// </summary>
        XElement ToXmlElement();

        /// <summary>
        /// 加载XML
        /// </summary>
        void LoadByXmlElement(XElement element);
    }
}
