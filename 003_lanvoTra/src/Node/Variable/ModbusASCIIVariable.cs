/*
 * Describes one variable node: its address, data type, scale and offset strings, access right, and
 * an AlarmEnitity that holds alarm, archive and limit settings. The constructor fills in defaults.
 * LoadByXmlElement and ToXmlElement move these settings to and from XML attributes on top of what
 * the base class handles. GetNodeClassRenders turns them into label and text rows for display. All
 * three methods gate the same three groups of fields on AlarmEnable, ArchiveEnable and
 * SetLimitEnable, so each group is written, read and shown only when its flag is true. GroupID and
 * Value are never written to or read from XML here, and Value is only displayed.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using pelroNex.Common;

namespace lanvoTra.Node.Variable
{
    /// <summary>
    /// modbus ASCII变量节点
    /// </summary>
    public class ModbusASCIIVariable : Node.NodeBase.NodeClass, NodeBase.IXmlConvert
    {
        /// <summary>
        /// 数据地址
        /// </summary>
        public string VarAddress { get; set; }
        /// <summary>
        /// 组ID
        /// </summary>
        public int GroupID { get; set; }
        /// <summary>
        /// 变量数据类型
        /// </summary>
        public DataType VarType { get; set; }
        /// <summary>
        /// 变量扫描类型
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// 量程倍率
        /// </summary>
        public string Scale { get; set; }
        /// <summary>
        /// 量程偏移量
        /// </summary>
        public string Offset { get; set; }
        /// <summary>
        /// 变量值
        /// </summary>
        public object Value { get; set; }
        /// <summary>
        /// 访问属性
        /// </summary>
        public ReadWrite AccessProperty { get; set; }
        /// <summary>
        /// 报警属性
        /// </summary>
        public AlarmEnitity Alarm;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ModbusASCIIVariable()
        {
            // Alarm is created first so that LoadByXmlElement, ToXmlElement and
            // GetNodeClassRenders can use its fields without a null check on any node built
            // through this constructor.
            Alarm = new AlarmEnitity();
            Name = "变量";
            Description = "节点描述";
            VarAddress = "0";
            NodeType = 100;
            NodeHead = "bc_modbus.png";
            Type = "ms";
            // Scale and Offset are kept as strings, and nothing in this class converts them to
            // numbers.
            Scale = "1";
            Offset = "0";
            VarType = DataType.Float;
            AccessProperty = ReadWrite.只读;
        }

        /// <summary>
        /// Every attribute in the unconditional part must be present. XElement.Attribute returns
        /// null for a missing name, so .Value then throws NullReferenceException and loading stops
        /// part way, with the fields set before it already changed.
        /// </summary>
        public override void LoadByXmlElement(XElement element)
        {
            // The base loader runs before this class reads its own attributes, so a failure there
            // leaves these fields untouched.
            base.LoadByXmlElement(element);

            Type = element.Attribute("Type").Value;
            VarAddress = element.Attribute("VarAddress").Value;
            // Enum names are matched without regard to letter case, so "float" and "Float" give
            // the same member. Text that is neither a member name nor a number throws
            // ArgumentException.
            VarType = (DataType)(Enum.Parse(typeof(DataType), element.Attribute("VarType").Value, true));

            Scale = element.Attribute("Scale").Value;
            Offset = element.Attribute("Offset").Value;
            AccessProperty = (ReadWrite)(Enum.Parse(typeof(ReadWrite), element.Attribute("AccessProperty").Value, true));

            // The three flags are read before anything else because they decide which further
            // attributes must exist. bool.Parse accepts True or False in any letter case, which
            // covers what ToXmlElement writes.
            Alarm.AlarmEnable = bool.Parse(element.Attribute("AlarmEnable").Value);
            Alarm.ArchiveEnable = bool.Parse(element.Attribute("ArchiveEnable").Value);
            Alarm.SetLimitEnable = bool.Parse(element.Attribute("SetLimitEnable").Value);


            // When this flag is false, none of these attributes are read and the Alarm fields keep
            // whatever values they already had, matching ToXmlElement, which omits them in that
            // case.
            if (Alarm.AlarmEnable)
            {
                Alarm.AlarmType = bool.Parse(element.Attribute("AlarmType").Value);
                Alarm.DiscreteAlarmType = bool.Parse(element.Attribute("DiscreteAlarmType").Value);
                Alarm.DiscreteAlarmPriority = int.Parse(element.Attribute("DiscreteAlarmPriority").Value);
                Alarm.DiscreteAlarmNote = element.Attribute("DiscreteAlarmNote").Value;
                Alarm.LoLoAlarmEnable = bool.Parse(element.Attribute("LoLoAlarmEnable").Value);
                // float.Parse here and float.ToString in ToXmlElement both use the current
                // culture, so a value written under one decimal separator reads back only under
                // the same separator.
                Alarm.LoLoAlarmValue = float.Parse(element.Attribute("LoLoAlarmValue").Value);
                Alarm.LoLoAlarmPriority = int.Parse(element.Attribute("LoLoAlarmPriority").Value);
                Alarm.LoLoAlarmNote = element.Attribute("LoLoAlarmNote").Value;
                Alarm.LowAlarmEnable = bool.Parse(element.Attribute("LowAlarmEnable").Value);
                Alarm.LowAlarmValue = float.Parse(element.Attribute("LowAlarmValue").Value);
                Alarm.LowAlarmPriority = int.Parse(element.Attribute("LowAlarmPriority").Value);
                Alarm.LowAlarmNote = element.Attribute("LowAlarmNote").Value;
                Alarm.HighAlarmEnable = bool.Parse(element.Attribute("HighAlarmEnable").Value);
                Alarm.HighAlarmValue = float.Parse(element.Attribute("HighAlarmValue").Value);
                Alarm.HighAlarmPriority = int.Parse(element.Attribute("HighAlarmPriority").Value);
                Alarm.HighAlarmNote = element.Attribute("HighAlarmNote").Value;
                Alarm.HiHiAlarmEnable = bool.Parse(element.Attribute("HiHiAlarmEnable").Value);
                Alarm.HiHiAlarmValue = float.Parse(element.Attribute("HiHiAlarmValue").Value);
                Alarm.HiHiAlarmPriority = int.Parse(element.Attribute("HiHiAlarmPriority").Value);
                Alarm.HiHiAlarmNote = element.Attribute("HiHiAlarmNote").Value;
            }

            if (Alarm.ArchiveEnable)
            {
                // ArchivePeriod is a count of seconds, as the display split in GetNodeClassRenders
                // shows.
                Alarm.ArchivePeriod = int.Parse(element.Attribute("ArchivePeriod").Value);
            }
            if (Alarm.SetLimitEnable)
            {
                Alarm.SetLimitMax = float.Parse(element.Attribute("SetLimitMax").Value);
                Alarm.SetLimitMin = float.Parse(element.Attribute("SetLimitMin").Value);
            }
        }

        /// <summary>
        /// Adds this class's attributes to the element the base class builds. SetAttributeValue
        /// replaces an attribute of the same name instead of adding a second one.
        /// </summary>
        public override XElement ToXmlElement()
        {
            XElement element = base.ToXmlElement();

            element.SetAttributeValue("Type", Type);
            element.SetAttributeValue("VarAddress", VarAddress);
            // Enum values are stored by their member name, which Enum.Parse in LoadByXmlElement
            // turns back into the same member.
            element.SetAttributeValue("VarType", VarType);
            element.SetAttributeValue("Scale", Scale);
            element.SetAttributeValue("Offset", Offset);
            element.SetAttributeValue("AccessProperty", AccessProperty);

            // The three flags are always written, which is what lets the loader read them
            // unconditionally.
            element.SetAttributeValue("AlarmEnable", Alarm.AlarmEnable.ToString());
            element.SetAttributeValue("ArchiveEnable", Alarm.ArchiveEnable.ToString());
            element.SetAttributeValue("SetLimitEnable", Alarm.SetLimitEnable.ToString());

            // Alarm details are written only when alarms are enabled. A node saved with the flag
            // off and loaded into a fresh instance gets only what AlarmEnitity's constructor sets
            // for these fields.
            if (Alarm.AlarmEnable)
            {
                element.SetAttributeValue("AlarmType", Alarm.AlarmType.ToString());
                element.SetAttributeValue("DiscreteAlarmType", Alarm.DiscreteAlarmType.ToString());
                element.SetAttributeValue("DiscreteAlarmPriority", Alarm.DiscreteAlarmPriority.ToString());
                element.SetAttributeValue("DiscreteAlarmNote", Alarm.DiscreteAlarmNote.ToString());
                element.SetAttributeValue("LoLoAlarmEnable", Alarm.LoLoAlarmEnable.ToString());
                element.SetAttributeValue("LoLoAlarmValue", Alarm.LoLoAlarmValue.ToString());
                element.SetAttributeValue("LoLoAlarmPriority", Alarm.LoLoAlarmPriority.ToString());
                element.SetAttributeValue("LoLoAlarmNote", Alarm.LoLoAlarmNote.ToString());
                element.SetAttributeValue("LowAlarmEnable", Alarm.LowAlarmEnable.ToString());
                element.SetAttributeValue("LowAlarmValue", Alarm.LowAlarmValue.ToString());
                element.SetAttributeValue("LowAlarmPriority", Alarm.LowAlarmPriority.ToString());
                element.SetAttributeValue("LowAlarmNote", Alarm.LowAlarmNote.ToString());
                element.SetAttributeValue("HighAlarmEnable", Alarm.HighAlarmEnable.ToString());
                element.SetAttributeValue("HighAlarmValue", Alarm.HighAlarmValue.ToString());
                element.SetAttributeValue("HighAlarmPriority", Alarm.HighAlarmPriority.ToString());
                element.SetAttributeValue("HighAlarmNote", Alarm.HighAlarmNote.ToString());
                element.SetAttributeValue("HiHiAlarmEnable", Alarm.HiHiAlarmEnable.ToString());
                element.SetAttributeValue("HiHiAlarmValue", Alarm.HiHiAlarmValue.ToString());
                element.SetAttributeValue("HiHiAlarmPriority", Alarm.HiHiAlarmPriority.ToString());
                element.SetAttributeValue("HiHiAlarmNote", Alarm.HiHiAlarmNote.ToString());
            }

            if (Alarm.ArchiveEnable)
            {
                element.SetAttributeValue("ArchivePeriod", Alarm.ArchivePeriod.ToString());
            }
            if (Alarm.SetLimitEnable)
            {
                element.SetAttributeValue("SetLimitEnable", Alarm.SetLimitEnable.ToString());
                element.SetAttributeValue("SetLimitMax", Alarm.SetLimitMax.ToString());
                element.SetAttributeValue("SetLimitMin", Alarm.SetLimitMin.ToString());
            }
            return element;
        }


        /// <summary>
        /// Returns the base rows with this node's rows appended in a fixed order, each as a label
        /// and a text value.
        /// </summary>
        public override List<NodeBase.NodeClassRenderItem> GetNodeClassRenders()
        {
            var list = base.GetNodeClassRenders();

            list.Add(new NodeBase.NodeClassRenderItem("数据地址", VarAddress));

            list.Add(new NodeBase.NodeClassRenderItem("数据类型", VarType.ToString()));
            list.Add(new NodeBase.NodeClassRenderItem("量程倍率", Scale.ToString()));
            list.Add(new NodeBase.NodeClassRenderItem("量程偏移", Offset.ToString()));
            list.Add(new NodeBase.NodeClassRenderItem("访问属性", AccessProperty.ToString()));
            // Value stays null until something assigns it; the conditional call then yields null
            // text instead of throwing.
            list.Add(new NodeBase.NodeClassRenderItem("变量当前值", Value?.ToString()));
            if (Alarm.AlarmEnable)
            {
                // The on/off text here always reads 开 because the branch runs only when alarms are
                // enabled. The same holds for each on/off row under its own flag below.
                list.Add(new NodeBase.NodeClassRenderItem("报警使能", Alarm.AlarmEnable ? "开" : "关"));
                // When AlarmType is true, the node is shown as analog with up to four threshold
                // blocks. When it is false, it is shown as digital, with the discrete trigger,
                // priority and note instead.
                list.Add(new NodeBase.NodeClassRenderItem("报警类型", Alarm.AlarmType ? "模拟量" : "数字量"));
                if (!Alarm.AlarmType)
                {
                    list.Add(new NodeBase.NodeClassRenderItem("开关量报警类型", Alarm.DiscreteAlarmType ? "边沿触发" : "状态触发"));
                    list.Add(new NodeBase.NodeClassRenderItem("报警优先级", Alarm.DiscreteAlarmPriority.ToString()));
                    list.Add(new NodeBase.NodeClassRenderItem("报警注释", Alarm.DiscreteAlarmNote));
                }
                else
                {
                    // Each threshold block appears only when its own flag is set. The blocks share
                    // the labels 阈值, 优先级 and 注释, so rows are told apart only by the heading row
                    // that precedes them.
                    if (Alarm.LoLoAlarmEnable)
                    {
                        list.Add(new NodeBase.NodeClassRenderItem("LoLo报警", Alarm.LoLoAlarmEnable ? "开" : "关"));
                        list.Add(new NodeBase.NodeClassRenderItem("阈值", Alarm.LoLoAlarmValue.ToString()));
                        list.Add(new NodeBase.NodeClassRenderItem("优先级", Alarm.LoLoAlarmPriority.ToString()));
                        list.Add(new NodeBase.NodeClassRenderItem("注释", Alarm.LoLoAlarmNote));
                    }
                    if (Alarm.LowAlarmEnable)
                    {
                        list.Add(new NodeBase.NodeClassRenderItem("Low报警", Alarm.LowAlarmEnable ? "开" : "关"));
                        list.Add(new NodeBase.NodeClassRenderItem("阈值", Alarm.LowAlarmValue.ToString()));
                        list.Add(new NodeBase.NodeClassRenderItem("优先级", Alarm.LowAlarmPriority.ToString()));
                        list.Add(new NodeBase.NodeClassRenderItem("注释", Alarm.LowAlarmNote));
                    }
                    if (Alarm.HighAlarmEnable)
                    {
                        list.Add(new NodeBase.NodeClassRenderItem("High报警", Alarm.HighAlarmEnable ? "开" : "关"));
                        list.Add(new NodeBase.NodeClassRenderItem("阈值", Alarm.HighAlarmValue.ToString()));
                        list.Add(new NodeBase.NodeClassRenderItem("优先级", Alarm.HighAlarmPriority.ToString()));
                        list.Add(new NodeBase.NodeClassRenderItem("注释", Alarm.HighAlarmNote));
                    }
                    if (Alarm.HiHiAlarmEnable)
                    {
                        list.Add(new NodeBase.NodeClassRenderItem("HiHi报警", Alarm.HiHiAlarmEnable ? "开" : "关"));
                        list.Add(new NodeBase.NodeClassRenderItem("阈值", Alarm.HiHiAlarmValue.ToString()));
                        list.Add(new NodeBase.NodeClassRenderItem("优先级", Alarm.HiHiAlarmPriority.ToString()));
                        list.Add(new NodeBase.NodeClassRenderItem("注释", Alarm.HiHiAlarmNote));
                    }
                }
            }
            if (Alarm.ArchiveEnable)
            {
                list.Add(new NodeBase.NodeClassRenderItem("归档使能", Alarm.ArchiveEnable ? "开" : "关"));
                // Splits the seconds with integer division. For example, 3725 gives 3725/3600 = 1,
                // (3725%3600)/60 = 125/60 = 2 and 3725%60 = 5, shown as 1h2mins5s.
                list.Add(new NodeBase.NodeClassRenderItem("归档周期", Alarm.ArchivePeriod / 3600 + "h" + (Alarm.ArchivePeriod % 3600) / 60 + "mins" + Alarm.ArchivePeriod % 60 + "s"));
            }
            // Limit rows follow the same gating as the XML methods, so a node with SetLimitEnable
            // false shows no limit rows at all.
            if (Alarm.SetLimitEnable)
            {
                list.Add(new NodeBase.NodeClassRenderItem("限定值使能", Alarm.SetLimitEnable ? "开" : "关"));
                list.Add(new NodeBase.NodeClassRenderItem("限定值Max", Alarm.SetLimitMax.ToString()));
                list.Add(new NodeBase.NodeClassRenderItem("限定值Min", Alarm.SetLimitMin.ToString()));
            }
            return list;
        }
    }
}
