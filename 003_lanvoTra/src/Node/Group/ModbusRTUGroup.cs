/*
 * Holds the settings of one Modbus RTU variable group and its list of ModbusRTUVariable entries.
 * The constructor sets defaults. ToXmlElement and LoadByXmlElement write and read the same six
 * attributes on top of the base node's element, and GetNodeClassRenders adds display rows for the
 * node view.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    public class ModbusRTUGroup : NodeClass, IXmlConvert
    {
       
        /// <summary>
        /// Created empty by the constructor; the XML and render methods here do not touch it.
        /// </summary>
        public List<ModbusRTUVariable> varList;
        /// <summary>
        /// Defaults give slave 1, start 0 and length 10 in the 保持寄存器 area, with the group active.
        /// </summary>
        public ModbusRTUGroup()
        {
            varList = new List<ModbusRTUVariable>();
            Name = "NewGroup";
            Description = "新建变量组";
            StoreArea = ModbusStoreArea.保持寄存器;
            Start =  0;
            Length = 10;
            SlaveID = 1;
            NodeType = 100;
            NodeHead = "⚙";
            Type = "ModbusRTUGroup";
            IsActive = true;
        }
        public ModbusStoreArea StoreArea { get; set; }
        public int Start { get; set; }
        public int Length { get; set; }

        public int SlaveID { get; set; }

        public string Type { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Every attribute must exist, because a missing one makes Attribute return null and the
        /// .Value access throws. StoreArea is matched by enum name, ignoring case.
        /// </summary>
        public override void LoadByXmlElement(XElement element)
        {
            base.LoadByXmlElement(element);
            Type = element.Attribute("Type").Value;
            StoreArea = (ModbusStoreArea)Enum.Parse(typeof(ModbusStoreArea), element.Attribute("StoreArea").Value, true);
            Length = int.Parse(element.Attribute("Length").Value);
            Start = int.Parse(element.Attribute("Start").Value);
            SlaveID = int.Parse(element.Attribute("SlaveID").Value);
            IsActive = bool.Parse(element.Attribute("IsActive").Value);
        }

        /// <summary>
        /// StoreArea is written as its enum name and IsActive as true or false, which are the forms
        /// LoadByXmlElement parses back.
        /// </summary>
        public override XElement ToXmlElement()
        {
            XElement result = base.ToXmlElement();
            result.SetAttributeValue("Type", Type);
            result.SetAttributeValue("StoreArea", StoreArea);
            result.SetAttributeValue("Length", Length);
            result.SetAttributeValue("Start", Start);
            result.SetAttributeValue("SlaveID", SlaveID);
            result.SetAttributeValue("IsActive", IsActive);
            return result;
        }

        /// <summary>
        /// The first added row shows the group name with ▶ when active and ❚❚ when not.
        /// </summary>
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            var result = base.GetNodeClassRenders();
            result.Add(new NodeClassRenderItem(this.Name, IsActive ? "▶" : "❚❚"));
            result.Add(new NodeClassRenderItem("存储区", StoreArea.ToString()));
            result.Add(new NodeClassRenderItem("起始地址", Start.ToString()));
            result.Add(new NodeClassRenderItem("变量长度", Length.ToString()));
            result.Add(new NodeClassRenderItem("站地址", SlaveID.ToString()));
            return result;
        }

    }
}
