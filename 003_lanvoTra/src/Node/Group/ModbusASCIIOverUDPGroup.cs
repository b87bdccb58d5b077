/*
 * Keeps the settings of one Modbus ASCII over UDP connection: storage area, start address, length,
 * slave ID, a type tag, an enabled flag and its variable list. New instances get defaults from the
 * constructor. The settings go through XML as attributes named type, storearea, length, start,
 * slaveid and active, written by ToXmlElement on the base element and read back by
 * LoadByXmlElement after the base fields. GetNodeClassRenders adds five display rows after those
 * from the base class.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// Modbus Ascii over UDP 连接
    /// </summary>
    public  class ModbusASCIIOverUDPGroup:NodeClass,IXmlConvert
    {
        private ModbusStoreArea storeArea;
        private int start;
        private int length;
        private int slaveID;

        /// <summary>
        /// 连接类型标记
        /// </summary>
        private string type;

        /// <summary>
        /// 连接是否启用
        /// </summary>
        private bool isActive;

        /// <summary>
        /// 变量列表
        /// </summary>
        public List<Variable.ModbusASCIIOverUDPVariable> varList;
        /// <summary>
        /// Modbus节点初始化
        /// </summary>
        public ModbusASCIIOverUDPGroup()
        {
            // Starts empty and non-null; this class never fills the list or writes it to XML.
            varList = new List<Variable.ModbusASCIIOverUDPVariable>();
            Name = "newModbusASCII";
            Description = "新建的Modbus ASCII连接";
            StoreArea = ModbusStoreArea.保持寄存器;
            Start = 0;
            Length = 10;
            SlaveID = 1;
            NodeType = 100;
            NodeHead = "newModbusASCII-Head";
            Type = "Modbus_ASCII模式_over_UDP";
            isActive = true;
        }
        /// <summary>
        /// 连接存储区
        /// </summary>
        public ModbusStoreArea StoreArea
        {
            get { return storeArea; }
            set { storeArea = value; }
        }
        /// <summary>
        /// 连接起始地址
        /// </summary>
        public int Start
        {
            get { return start; }
            set { start = value; }
        }

        /// <summary>
        /// 连接长度
        /// </summary>
        public int Length
        {
            get { return length; }
            set { length = value; }
        }
        /// <summary>
        /// 从站站号
        /// </summary>
        public int SlaveID
        {
            get { return slaveID; }
            set { slaveID = value; }
        }

        public string Type { get => type; set => type = value; }
        public bool IsActive { get => isActive; set => isActive = value; }
   
        public override void LoadByXmlElement(XElement element)
        {
            // The base class reads its own fields before the connection attributes. A missing
            // attribute gives a null from Attribute, so reading Value throws.
            base.LoadByXmlElement(element);
            Type = element.Attribute("type").Value;
            // The true argument makes the match case-insensitive; the text is the member name that
            // ToXmlElement stores. A name that is not in the enum throws.
            StoreArea = (ModbusStoreArea)System.Enum.Parse(typeof(ModbusStoreArea), element.Attribute("storearea").Value, true);
            Length = int.Parse(element.Attribute("length").Value);
            // int.Parse throws on text that is not a whole number, for example "10.5" or an empty
            // value.
            Start = int.Parse(element.Attribute("start").Value);
            SlaveID = int.Parse(element.Attribute("slaveid").Value);
            IsActive = bool.Parse(element.Attribute("active").Value);
        }

        public override XElement ToXmlElement()
        {
            XElement element = base.ToXmlElement();
            element.SetAttributeValue("type", Type);
            // The enum goes out as its member name, so the load step can parse it back.
            element.SetAttributeValue("storearea", StoreArea);
            element.SetAttributeValue("length", Length);
            element.SetAttributeValue("start", Start);
            element.SetAttributeValue("slaveid", SlaveID);
            element.SetAttributeValue("active", IsActive);
            return element;
        }

        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            List<NodeClassRenderItem> items = base.GetNodeClassRenders();
            // A stored value of true displays as 是. A new node shows 是, 保持寄存器, 0, 10 and 1 in
            // these five rows.
            items.Add(new NodeClassRenderItem("连接启用", IsActive?"是":"否"));
            items.Add(new NodeClassRenderItem("存储区类型", StoreArea.ToString()));
            items.Add(new NodeClassRenderItem("起始地址", Start.ToString()));
            items.Add(new NodeClassRenderItem("地址长度", Length.ToString()));
            items.Add(new NodeClassRenderItem("从站ID", SlaveID.ToString()));
            return items;
        }

    }
}
