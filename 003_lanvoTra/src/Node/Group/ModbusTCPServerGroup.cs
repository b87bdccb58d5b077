/*
 * Describes one Modbus TCP server data table: a storage area named by one of four string
 * constants, a start address, a length and its ModbusTCPServerVariable list. Unlike the client
 * groups, area and start are kept as plain strings, so they are stored and shown exactly as set.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    public class ModbusTCPServerGroup : NodeClass, IXmlConvert
    {
        /// <summary>
        /// StoreArea holds one of these text values. LoadByXmlElement does not check that the
        /// loaded text matches any of them.
        /// </summary>
        public const string Store4x = "保持寄存器";
        public const string Store3x = "输入寄存器";
        public const string Store0x = "输出线圈";
        public const string Store1x = "输入线圈";
        public List<ModbusTCPServerVariable> varList;
        /// <summary>
        /// Defaults give a 100-entry table starting at "0" in the Store4x area.
        /// </summary>
        public ModbusTCPServerGroup()
        {
            varList = new List<ModbusTCPServerVariable>();
            Name = "NewGroup";
            Description = "新建Modbus数据表";
            StoreArea = Store4x;
            NodeType = 100;
            NodeHead = "⚙";
            Type = "ModbusTCPServerGroup";
            Start = "0";
            Length = 100;
        }
        public string StoreArea { get; set; }
        public string Type { get; set; }
        public string Start { get; set; }
        public int Length { get; set; }
        /// <summary>
        /// Only Length is parsed. StoreArea and Start are copied as text, so any string is
        /// accepted, but a missing attribute still throws.
        /// </summary>
        public override void LoadByXmlElement(XElement element)
        {
            base.LoadByXmlElement(element);
            Type = element.Attribute("Type").Value;
            StoreArea = element.Attribute("StoreArea").Value;
            Start = element.Attribute("Start").Value;
            Length = int.Parse(element.Attribute("Length").Value);
        }
        public override XElement ToXmlElement()
        {
            XElement result = base.ToXmlElement();
            result.SetAttributeValue("Type", Type);
            result.SetAttributeValue("StoreArea", StoreArea);
            result.SetAttributeValue("Start", Start);
            result.SetAttributeValue("Length", Length);
            return result;
        }
        /// <summary>
        /// Area and start are passed straight through because they are already strings; only Length
        /// needs ToString.
        /// </summary>
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            var result = base.GetNodeClassRenders();
            result.Add(new NodeClassRenderItem("存储区", StoreArea));
            result.Add(new NodeClassRenderItem("起始地址", Start));
            result.Add(new NodeClassRenderItem("变量长度", Length.ToString()));
            return result;
        }
    }
}
