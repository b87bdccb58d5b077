/*
 * Describes a group of FXLink variables in a Melsec store area as a node. The constructor sets
 * defaults. ToXmlElement writes the group's own settings as attributes after the base node
 * attributes, and LoadByXmlElement reads the same names back. GetNodeClassRenders adds these
 * settings as display rows. The two XML methods must stay in step, because the loader expects
 * every attribute to be present.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// 三菱PLC设备组
    /// </summary>
    public class FXLinkDeviceGroup : NodeClass, IXmlConvert
    {

        #region 属性

        /// <summary>
        /// 数据 存储区
        /// </summary>
        public MelsecStoreArea StoreArea { get; set; }

        /// <summary>
        /// 数据 起始位置
        /// </summary>
        public string Start { get; set; }


        public string VarAddress { get; set; }


        /// <summary>
        /// 数据 长度
        /// </summary>
        public int Length { get; set; }


        /// <summary>
        /// 类型即协议
        /// </summary>
        public string Type { get; set; }


        /// <summary>
        /// 启用
        /// </summary>
        public bool IsActive { get; set; }

        #endregion

        #region 变量

        /// <summary>
        /// 设备组下的所有变量
        /// </summary>
        public List<FXLinkVariable> varList;

        #endregion

        /// <summary>
        /// 构造
        /// </summary>
        public FXLinkDeviceGroup()
            : base()
        {
            // Starts empty, and the XML methods in this class neither write nor fill it.
            varList = new List<FXLinkVariable>();
            Name = "FXLink变量组";
            Description = "通过串口连接";
            // These defaults describe ten items from address "0" in the D area, until a loaded
            // element overrides them.
            Length = 10;
            StoreArea = MelsecStoreArea.D存储区;
            Start = "0";
            NodeType = MelrotroNodeType.ru_FXlink;
            NodeHead = "变量组_FXLink⇒";
            Type = "FXLink";
            IsActive = true;
        }

        #region XML处理

        public override void LoadByXmlElement(XElement element)
        {
            // Base attributes are read first. Each lookup below throws a NullReferenceException if
            // its attribute is absent, and the Parse calls throw a FormatException on text they
            // cannot read.
            base.LoadByXmlElement(element);
            Type = element.Attribute("Type").Value;
            // Names match case-insensitively. ToXmlElement writes the enum member's name, so that
            // text reads back as the same value.
            StoreArea = (MelsecStoreArea)Enum.Parse(typeof(MelsecStoreArea), element.Attribute("StoreArea").Value, true);
            Length = Int32.Parse(element.Attribute("Length").Value);
            Start = element.Attribute("Start").Value;
            IsActive = bool.Parse(element.Attribute("IsActive").Value);
        }

        public override XElement ToXmlElement()
        {
            XElement m_Element = base.ToXmlElement();
            m_Element.SetAttributeValue("Type", Type);
            m_Element.SetAttributeValue("StoreArea", StoreArea);
            m_Element.SetAttributeValue("Length", Length);
            m_Element.SetAttributeValue("Start", Start);
            m_Element.SetAttributeValue("IsActive", IsActive);
            return m_Element;
        }


        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            List<NodeClassRenderItem> m_NodeClassRenders = base.GetNodeClassRenders();
            // These rows are appended after the base node's rows in this order. A disabled group
            // still lists its area, start and length.
            m_NodeClassRenders.Add(new NodeClassRenderItem("节点状态", IsActive == true ? "启用" : "禁用"));
            m_NodeClassRenders.Add(new NodeClassRenderItem("存储区", StoreArea.ToString()));
            m_NodeClassRenders.Add(new NodeClassRenderItem("起始地址", Start));
            m_NodeClassRenders.Add(new NodeClassRenderItem("数据长度", Length.ToString()));
            return m_NodeClassRenders;
        }

        #endregion
    }
}
