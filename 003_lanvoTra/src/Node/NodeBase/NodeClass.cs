using System.Collections.Generic;
using System.Xml.Linq;

namespace lanvoTra.Node.NodeBase
{
    /// <summary>
    /// 节点基类: 通道、变量组、变量共用
    /// </summary>
    public class NodeClass
    {
        public NodeClass()
        {
        }

        /// <summary>
        /// 节点名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 节点描述
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 节点类型
        /// </summary>
        public int NodeType { get; set; }

        /// <summary>
        /// 节点图标
        /// </summary>
        public string NodeHead { get; set; }

        /// <summary>
        /// 全名
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// 从XMLElement中加载名称和描述
        /// </summary>
        public virtual void LoadByXmlElement(XElement element)
        {
            Name = (string)element.Attribute("Name");
            Description = (string)element.Attribute("Description");
        }

        /// <summary>
        /// 保存名称和描述到新的XMLElement
        /// </summary>
        public virtual XElement ToXmlElement()
        {
            XElement result = new XElement(GetType().Name);
            result.SetAttributeValue("Name", Name);
            result.SetAttributeValue("Description", Description);
            return result;
        }

        /// <summary>
        /// 属性列表, 依次为[节点名称][节点描述]
        /// </summary>
        public virtual List<NodeClassRenderItem> GetNodeClassRenders()
        {
            List<NodeClassRenderItem> result = new List<NodeClassRenderItem>();
            result.Add(new NodeClassRenderItem("节点名称", Name));
            result.Add(new NodeClassRenderItem("节点描述", Description));
            return result;
        }
    }
}
