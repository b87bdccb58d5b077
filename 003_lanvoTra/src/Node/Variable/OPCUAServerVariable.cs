/*
 * Describes a variable point as a node with a data type name, an access type, a scale kept as text
 * and a runtime value, and sets defaults for all but the value in the constructor. The XML methods
 * save and restore Type, VarType and Scale as attributes on the element the base class builds or
 * reads. Value is never written to or read from XML. GetNodeClassRenders adds name, data type,
 * scale and value to the base display list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Diagnostics;
using System.ComponentModel;
using lanvoTra.Node.ContentItem;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Variable
{
    public class OPCUAServerVariable : NodeClass ,IXmlConvert
    {
        #region 自身属性
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _VarType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Type;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Scale;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _Value;


        /// <summary>
        /// Accepted names for VarType; neither the setter nor LoadByXmlElement checks VarType
        /// against them.
        /// </summary>
        public const string Bool = "Bool";
        public const string UInt16 = "UInt16";
        public const string Int16 = "Int16";
        public const string UInt32 = "UInt32";
        public const string Int32 = "Int32";
        public const string Float = "Float";
        public const string Double = "Double";
        public const string String = "String";


        /// <summary>
        /// 初始化
        /// </summary>
        public OPCUAServerVariable()
            : base()
        {
            Name = "Variable";
            Description = "OPCUA变量";
            NodeType = 100;
            NodeHead = "UA4.8";
            // Per the Type summary, the access type is one of R, W or RW; it starts as read-only.
            Type = "R";
            Scale = "1.00";
            VarType = "Bool";
        }

        /// <summary>
        /// 数据类型
        /// </summary>

        public string VarType
        {
            get
            {
                return _VarType;
            }
            set
            {
                _VarType = value;
            }
        }

        /// <summary>
        /// 点类型（R\W\RW)
        /// </summary>
        public string Type
        {
            get
            {
                return _Type;
            }
            set
            {
                _Type = value;
            }
        }

        /// <summary>
        /// 换算
        /// </summary>
        public string Scale
        {
            get
            {
                return _Scale;
            }
            set
            {
                _Scale = value;
            }
        }

        /// <summary>
        /// 数据
        /// </summary>
        public object Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
            }
        }
        #endregion

        #region 实现接口
        public override void LoadByXmlElement(XElement element)
        {
            base.LoadByXmlElement(element);
            // The base loads first. Each attribute must exist, since a missing one makes Attribute
            // return null and reading .Value throws NullReferenceException.
            Type = element.Attribute("Type").Value;
            VarType = element.Attribute("VarType").Value;
            Scale = element.Attribute("Scale").Value;
        }

        public override XElement ToXmlElement()
        {

            var element = base.ToXmlElement();

            // XElement.SetAttributeValue removes the attribute when given null, so a null property
            // is saved with no attribute and LoadByXmlElement then throws on it.
            element.SetAttributeValue("Type", Type);
            element.SetAttributeValue("VarType", VarType);
            element.SetAttributeValue("Scale", Scale);

            return element;

        }
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {

            var list = base.GetNodeClassRenders();
            list.Add(new NodeClassRenderItem("名称", this.Name));
            list.Add(new NodeClassRenderItem("数据类型", VarType));
            // Scale is already a string, so ToString returns it unchanged but throws if Scale is
            // null; Value uses ?. so a null value gives a null display text.
            list.Add(new NodeClassRenderItem("换算系数", Scale.ToString()));
            list.Add(new NodeClassRenderItem("值", Value?.ToString()));
            return list;
        }
        #endregion 
    }
}
