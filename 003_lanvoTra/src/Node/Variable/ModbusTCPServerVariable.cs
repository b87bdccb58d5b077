/*
 * Defines a configuration node for a Modbus TCP server variable, holding an address, two type
 * strings, a scale and a runtime value on top of the shared node base. LoadByXmlElement and
 * ToXmlElement each let the base class handle its own attributes first, then read or write four
 * extra attributes on the same element. GetNodeClassRenders appends four display rows after the
 * base rows. Value is never read from or written to XML; it is only shown in the render list.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace lanvoTra.Node.Variable
{
    /// <summary>
    /// Derives from NodeClass for the common node fields and implements IXmlConvert so the node can
    /// be saved and loaded as an XElement.
    /// </summary>
    public class ModbusTCPServerVariable : lanvoTra.Node.NodeBase.NodeClass, lanvoTra.Node.NodeBase.IXmlConvert
    {
        /// <summary>
        /// Names of the supported data types; the constructor uses Int16 as the default for Type.
        /// </summary>
        public const string Bool = "Bool";
        public const string UInt16 = "UInt16";
        public const string Int16 = "Int16";
        public const string UInt32 = "UInt32";
        public const string Int32 = "Int32";
        public const string Float = "Float";
        public const string Double = "Double";
        public const string String = "String";

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ModbusTCPServerVariable()
        {
            // New nodes start with placeholder name and description text, and with fixed NodeType
            // and NodeHead values inherited from the base.
            Name = "名称";
            Description = "描述";
            // VarAddress and Scale start as null; ToXmlElement then omits those attributes,
            // because XElement.SetAttributeValue removes an attribute when given null.
            VarAddress = null;
            NodeType = 100;
            NodeHead = "4";
            // Type and VarType both start as the same "Int16" text, so a fresh node writes
            // matching SwitchType and VarType attributes.
            Type = Int16;
            Scale = null;
            VarType = "Int16";
        }
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string varAddress;

        public string VarAddress
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return varAddress;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                varAddress = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string varType;

        public string VarType
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return varType;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                varType = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string type;

        public string Type
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return type;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                type = value;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string scale;

        public string Scale
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return scale;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                scale = value;
            }
        }

        /// <summary>
        /// Runtime-only value that is kept out of the XML, so it is lost when the node is saved and
        /// reloaded.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object value;

        public object Value
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return this.value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                this.value = value;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void LoadByXmlElement(System.Xml.Linq.XElement element)
        {
            base.LoadByXmlElement(element);
            // SwitchType and VarType are read with .Value directly, so an element missing either
            // one throws a NullReferenceException here. VarAddress and Scale use ?. and become
            // null when absent.
            this.Type = element.Attribute("SwitchType").Value;
            this.VarAddress = element.Attribute("VarAddress")?.Value;
            this.VarType = element.Attribute("VarType").Value;
            this.Scale = element.Attribute("Scale")?.Value;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override System.Xml.Linq.XElement ToXmlElement()
        {
            System.Xml.Linq.XElement element = base.ToXmlElement();
            // Type is stored under the attribute name SwitchType, which matches the name
            // LoadByXmlElement reads. If an attribute is renamed, both methods must change
            // together.
            element.SetAttributeValue("SwitchType", this.Type);
            element.SetAttributeValue("VarAddress", this.VarAddress);
            element.SetAttributeValue("VarType", this.VarType);
            element.SetAttributeValue("Scale", this.Scale);
            return element;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override List<NodeBase.NodeClassRenderItem> GetNodeClassRenders()
        {
            // The base rows come first, then these four rows in a fixed order.
            List<NodeBase.NodeClassRenderItem> items = base.GetNodeClassRenders();
            items.Add(new lanvoTra.Node.NodeBase.NodeClassRenderItem("变量读写地址", this.VarAddress));
            items.Add(new lanvoTra.Node.NodeBase.NodeClassRenderItem("变量类型", this.VarType));
            items.Add(new lanvoTra.Node.NodeBase.NodeClassRenderItem("变量系数", this.Scale));
            // When Value is null this row gets a null text instead of throwing.
            items.Add(new lanvoTra.Node.NodeBase.NodeClassRenderItem("变量当前值", this.Value?.ToString()));
            return items;
        }
    }

}
