/*
 * Describes an OmronCIP variable group node that holds only a protocol type and an enabled flag.
 * It writes both flags as attributes alongside the base node attributes, and shows the flag as a
 * display row.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// 欧姆龙CIP PLC设备组
    /// </summary>
    public class OmronCIPDeviceGroup : NodeClass, IXmlConvert
    {

        public List<OmronCIPVariable> varList;

        public List<String> VarNameList { get; set; }

        public List<OmronCIPVariable> VariableList;

        /// <summary>
        /// 类型即协议
        /// </summary>
        public String Type { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// 构造
        /// </summary>
        public OmronCIPDeviceGroup()
            : base()
        {
            // All three collections start empty, and the XML methods below neither write nor read
            // any of them.
            varList = new List<OmronCIPVariable>();
            VariableList = new List<OmronCIPVariable>();
            VarNameList = new List<String>();
            Name = "AB变量组";
            Description = "";
            NodeType = MelrotroNodeType.ru_AB;
            NodeHead = "变量组_AB⇒";
            Type = "OmronCIP";
            IsActive = true;
        }

        #region IXmlConvert 成员

        public override void LoadByXmlElement(XElement element)
        {
            // Both attributes must be present, because a missing one makes .Value throw. IsActive
            // must parse as true or false, in any letter case.
            base.LoadByXmlElement(element);
            Type = element.Attribute("Type").Value;
            IsActive = bool.Parse(element.Attribute("IsActive").Value);
        }

        public override XElement ToXmlElement()
        {
            XElement m_Element = base.ToXmlElement();
            m_Element.SetAttributeValue("Type", Type);
            m_Element.SetAttributeValue("IsActive", IsActive);
            return m_Element;
        }

        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            List<NodeClassRenderItem> m_NodeClassRenders = base.GetNodeClassRenders();
            // Shows 启用 when the group is enabled and 禁用 otherwise, after the base node's rows.
            m_NodeClassRenders.Add(new NodeClassRenderItem("节点状态", IsActive == true ? "启用" : "禁用"));
            return m_NodeClassRenders;
        }

        #endregion
    }
}
