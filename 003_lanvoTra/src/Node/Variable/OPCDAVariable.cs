/*
 * Represents an OPC DA variable as a configuration node. It holds the variable's address, type,
 * scaling strings, access mode and an alarm/archive/set-limit settings object. It reads and writes
 * these as attributes of an XML element, and turns them into label/value rows for display.
 * LoadByXmlElement and ToXmlElement use the same attribute names, and they skip the same optional
 * groups according to the three Alarm flags. This lets an element written by one be read back by
 * the other.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using pelroNex.Common;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Variable
{
    /// <summary>
    /// Extends NodeClass with OPC-specific fields. Each override calls the base implementation
    /// first and then adds its own attributes or rows on top of the base result.
    /// </summary>
    public class OPCDAVariable : NodeClass, IXmlConvert
    {
        /// <summary>
        /// Fills every property with placeholder defaults, so a freshly created node can be
        /// serialized or rendered without nulls in the string fields.
        /// </summary>
        public OPCDAVariable()
        {
            // Alarm must exist before LoadByXmlElement runs, because that method assigns into
            // Alarm's members directly and never creates the object itself.
            Alarm = new AlarmEnitity();
            Name = "name";
            VarAddress = "addr";
            Description = "why not";
            // Node type code 200 and the head string are fixed per class here, and are not read
            // back from XML by this class.
            NodeType = 200;
            NodeHead = "out_opc_out";
            Scale = "k";
            Offset = "b";
            VarType = DataType.Float;
            // New variables default to float data with read-only access.
            AccessProperty = ReadWrite.只读;
        }

        /// <summary>
        /// 变量的地址
        /// </summary>
        public String VarAddress { get; set; }

        /// <summary>
        /// 变量的类型，为了能正确的发送数据
        /// </summary>
        public DataType VarType { get; set; }

        /// <summary>
        /// 变换斜率
        /// </summary>
        public String Scale { get; set; }

        /// <summary>
        /// 数值偏移
        /// </summary>
        public String Offset { get; set; }
        /// <summary>
        /// Runtime value of the variable, null after construction. It is shown as the initial value
        /// in GetNodeClassRenders, but neither XML method here reads or writes it.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// OPC内部对服务的编码
        /// </summary>
        public Int32 GroupHandle { get; set; }

        /// <summary>
        /// OPC中对变量的编码
        /// </summary>
        public Int32 ClientHandle { get; set; }
        public String TimeStamp { get; set; }

        /// <summary>
        /// 读写属性
        /// </summary>
        public ReadWrite AccessProperty { get; set; }

        #region Alarm 组
        /// <summary>
        /// 报警,归档，设置值
        /// </summary>
        public AlarmEnitity Alarm;
        #endregion

        #region override methods
        /// <summary>
        /// Reads this node's state from an element produced by ToXmlElement. Every attribute it
        /// touches must be present: Attribute returns null for a missing name, so the following
        /// .Value throws NullReferenceException.
        /// </summary>
        public override void LoadByXmlElement(XElement element)
        {
            // The base part is loaded first, so the common node fields are set even if a later
            // attribute here fails to parse.
            base.LoadByXmlElement(element);

            VarAddress = element.Attribute("VarAddress").Value;
            // Enum names are matched case-insensitively, so "float" and "Float" both parse. A name
            // that is not a member throws ArgumentException.
            VarType = (DataType)Enum.Parse(typeof(DataType), element.Attribute("VarType").Value, true);
            Scale = element.Attribute("Scale").Value;
            Offset = element.Attribute("Offset").Value;
            AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), element.Attribute("ReadWrite").Value, true);

            // The three flags are always required. They decide which of the optional attribute
            // groups below must also be present.
            Alarm.AlarmEnable = Boolean.Parse(element.Attribute("AlarmEnable").Value);
            Alarm.ArchiveEnable = Boolean.Parse(element.Attribute("ArchiveEnable").Value);
            Alarm.SetLimitEnable = Boolean.Parse(element.Attribute("SetLimitEnable").Value);
            // The alarm detail attributes are read only when alarms are enabled. When the flag is
            // false, those Alarm members keep whatever values they held before this call.
            if (Alarm.AlarmEnable)
            {
                Alarm.AlarmType = Boolean.Parse(element.Attribute("AlarmType").Value);
                Alarm.DiscreteAlarmType = Boolean.Parse(element.Attribute("DiscreteAlarmType").Value);
                Alarm.DiscreteAlarmPriority = Int32.Parse(element.Attribute("DiscreteAlarmPriority").Value);
                Alarm.DiscreteAlarmNote = element.Attribute("DiscreteAlarmNote").Value;
                Alarm.LoLoAlarmEnable = Boolean.Parse(element.Attribute("LoLoAlarmEnable").Value);
                // Single.Parse uses the current culture, the same culture that ToString uses when
                // the value is written.
                Alarm.LoLoAlarmValue = Single.Parse(element.Attribute("LoLoAlarmValue").Value);
                Alarm.LoLoAlarmPriority = Int32.Parse(element.Attribute("LoLoAlarmPriority").Value);
                Alarm.LoLoAlarmNote = element.Attribute("LoLoAlarmNote").Value;
                Alarm.LowAlarmEnable = Boolean.Parse(element.Attribute("LowAlarmEnable").Value);
                Alarm.LowAlarmValue = Single.Parse(element.Attribute("LowAlarmValue").Value);
                Alarm.LowAlarmPriority = Int32.Parse(element.Attribute("LowAlarmPriority").Value);
                Alarm.LowAlarmNote = element.Attribute("LowAlarmNote").Value;
                Alarm.HighAlarmEnable = Boolean.Parse(element.Attribute("HighAlarmEnable").Value);
                Alarm.HighAlarmValue = Single.Parse(element.Attribute("HighAlarmValue").Value);
                Alarm.HighAlarmPriority = Int32.Parse(element.Attribute("HighAlarmPriority").Value);
                Alarm.HighAlarmNote = element.Attribute("HighAlarmNote").Value;
                Alarm.HiHiAlarmEnable = Boolean.Parse(element.Attribute("HiHiAlarmEnable").Value);
                Alarm.HiHiAlarmValue = Single.Parse(element.Attribute("HiHiAlarmValue").Value);
                Alarm.HiHiAlarmPriority = Int32.Parse(element.Attribute("HiHiAlarmPriority").Value);
                Alarm.HiHiAlarmNote = element.Attribute("HiHiAlarmNote").Value;
            }

            if (Alarm.ArchiveEnable)
            {
                // Period is an integer count of seconds. GetNodeClassRenders splits it into hours,
                // minutes and seconds.
                Alarm.ArchivePeriod = Int32.Parse(element.Attribute("ArchivePeriod").Value);
            }

            if (Alarm.SetLimitEnable)
            {
                // Both limits are required together whenever SetLimitEnable is true.
                Alarm.SetLimitMax = Single.Parse(element.Attribute("SetLimitMax").Value);
                Alarm.SetLimitMin = Single.Parse(element.Attribute("SetLimitMin").Value);
            }
        }

        /// <summary>
        /// Builds on the base element and adds attributes. The optional groups are written under
        /// the same flag conditions that LoadByXmlElement checks, so a disabled group leaves no
        /// attributes behind.
        /// </summary>
        public override XElement ToXmlElement()
        {
            XElement ele = base.ToXmlElement();
            // Passing the enum object makes SetAttributeValue store its name, which Enum.Parse
            // accepts on load.
            ele.SetAttributeValue("VarType", VarType);
            ele.SetAttributeValue("VarAddress", VarAddress);
            ele.SetAttributeValue("Scale", Scale);
            ele.SetAttributeValue("Offset", Offset);
            ele.SetAttributeValue("ReadWrite", AccessProperty);

            // bool.ToString gives "True" or "False", which Boolean.Parse reads back.
            ele.SetAttributeValue("AlarmEnable", Alarm.AlarmEnable.ToString());
            ele.SetAttributeValue("ArchiveEnable", Alarm.ArchiveEnable.ToString());
            ele.SetAttributeValue("SetLimitEnable", Alarm.SetLimitEnable.ToString());

            if (Alarm.AlarmEnable)
            {
                ele.SetAttributeValue("AlarmType", Alarm.AlarmType.ToString());
                ele.SetAttributeValue("DiscreteAlarmType", Alarm.DiscreteAlarmType.ToString());
                ele.SetAttributeValue("DiscreteAlarmPriority", Alarm.DiscreteAlarmPriority.ToString());
                ele.SetAttributeValue("DiscreteAlarmNote", Alarm.DiscreteAlarmNote.ToString());
                ele.SetAttributeValue("LoLoAlarmEnable", Alarm.LoLoAlarmEnable.ToString());
                ele.SetAttributeValue("LoLoAlarmValue", Alarm.LoLoAlarmValue.ToString());
                ele.SetAttributeValue("LoLoAlarmPriority", Alarm.LoLoAlarmPriority.ToString());
                ele.SetAttributeValue("LoLoAlarmNote", Alarm.LoLoAlarmNote.ToString());
                ele.SetAttributeValue("LowAlarmEnable", Alarm.LowAlarmEnable.ToString());
                ele.SetAttributeValue("LowAlarmValue", Alarm.LowAlarmValue.ToString());
                ele.SetAttributeValue("LowAlarmPriority", Alarm.LowAlarmPriority.ToString());
                ele.SetAttributeValue("LowAlarmNote", Alarm.LowAlarmNote.ToString());
                ele.SetAttributeValue("HighAlarmEnable", Alarm.HighAlarmEnable.ToString());
                ele.SetAttributeValue("HighAlarmValue", Alarm.HighAlarmValue.ToString());
                ele.SetAttributeValue("HighAlarmPriority", Alarm.HighAlarmPriority.ToString());
                ele.SetAttributeValue("HighAlarmNote", Alarm.HighAlarmNote.ToString());
                ele.SetAttributeValue("HiHiAlarmEnable", Alarm.HiHiAlarmEnable.ToString());
                ele.SetAttributeValue("HiHiAlarmValue", Alarm.HiHiAlarmValue.ToString());
                ele.SetAttributeValue("HiHiAlarmPriority", Alarm.HiHiAlarmPriority.ToString());
                ele.SetAttributeValue("HiHiAlarmNote", Alarm.HiHiAlarmNote.ToString());
            }

            if (Alarm.ArchiveEnable)
            {
                ele.SetAttributeValue("ArchivePeriod", Alarm.ArchivePeriod.ToString());
            }

            if (Alarm.SetLimitEnable)
            {
                // SetAttributeValue replaces an existing attribute of the same name. Setting
                // SetLimitEnable again here leaves one attribute holding the same value.
                ele.SetAttributeValue("SetLimitEnable", Alarm.SetLimitEnable.ToString());
                ele.SetAttributeValue("SetLimitMax", Alarm.SetLimitMax.ToString());
                ele.SetAttributeValue("SetLimitMin", Alarm.SetLimitMin.ToString());
            }
            return ele;
        }
        /// <summary>
        /// Appends this variable's label/value rows after the base rows, in a fixed order. The
        /// alarm, archive and set-limit sections appear only when their flag is true.
        /// </summary>
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            List<NodeClassRenderItem> nodeClassRenderItems = base.GetNodeClassRenders();
            nodeClassRenderItems.Add(new NodeClassRenderItem("变量地址:", VarAddress));
            nodeClassRenderItems.Add(new NodeClassRenderItem("变量类型:", VarType.ToString()));
            nodeClassRenderItems.Add(new NodeClassRenderItem("变换 斜率:", Scale.ToString()));
            nodeClassRenderItems.Add(new NodeClassRenderItem("变换 偏移:", Offset.ToString()));
            nodeClassRenderItems.Add(new NodeClassRenderItem("读写属性:", AccessProperty.ToString()));
            // The null-conditional gives a null value string when Value has not been set, instead
            // of throwing.
            nodeClassRenderItems.Add(new NodeClassRenderItem("变量初始值:", Value?.ToString()));
            if (Alarm.AlarmEnable)
            {
                nodeClassRenderItems.Add(new NodeClassRenderItem("报警属性:", Alarm.AlarmEnable ? "启用" : "不启用"));
                // AlarmType true means an analog alarm and false a discrete alarm. The branch
                // below shows either the discrete condition or the analog thresholds.
                nodeClassRenderItems.Add(new NodeClassRenderItem("报警类型:", Alarm.AlarmType ? "模拟量报警" : "离散量报警"));
                if (!Alarm.AlarmType)
                {
                    // DiscreteAlarmType true is shown as "not zero" and false as "not one".
                    nodeClassRenderItems.Add(new NodeClassRenderItem("报警条件:", Alarm.DiscreteAlarmType ? "不为零" : "不为一"));
                    nodeClassRenderItems.Add(new NodeClassRenderItem("优先级:", Alarm.DiscreteAlarmPriority.ToString()));
                    nodeClassRenderItems.Add(new NodeClassRenderItem("报警提示:", Alarm.DiscreteAlarmNote));
                }
                else
                {
                    // Each of the four analog thresholds adds its four rows only when its own
                    // enable flag is set. The limit, priority and note labels repeat for every
                    // threshold shown.
                    if (Alarm.LoLoAlarmEnable)
                    {
                        nodeClassRenderItems.Add(new NodeClassRenderItem("LoLo 报警属性:", Alarm.LoLoAlarmEnable ? "启用" : "不启用"));
                        nodeClassRenderItems.Add(new NodeClassRenderItem("报警限值:", Alarm.LoLoAlarmValue.ToString()));
                        nodeClassRenderItems.Add(new NodeClassRenderItem("报警优先级:", Alarm.LoLoAlarmPriority.ToString()));
                        nodeClassRenderItems.Add(new NodeClassRenderItem("报警提示:", Alarm.LoLoAlarmNote));
                    }
                    if (Alarm.LowAlarmEnable)
                    {
                        nodeClassRenderItems.Add(new NodeClassRenderItem("Low 报警属性:", Alarm.LowAlarmEnable ? "启用" : "不启用"));
                        nodeClassRenderItems.Add(new NodeClassRenderItem("报警限值:", Alarm.LowAlarmValue.ToString()));
                        nodeClassRenderItems.Add(new NodeClassRenderItem("报警优先级:", Alarm.LowAlarmPriority.ToString()));
                        nodeClassRenderItems.Add(new NodeClassRenderItem("报警提示:", Alarm.LowAlarmNote));
                    }
                    if (Alarm.HighAlarmEnable)
                    {
                        nodeClassRenderItems.Add(new NodeClassRenderItem("High 报警属性:", Alarm.HighAlarmEnable ? "启用" : "不启用"));
                        nodeClassRenderItems.Add(new NodeClassRenderItem("报警限值:", Alarm.HighAlarmValue.ToString()));
                        nodeClassRenderItems.Add(new NodeClassRenderItem("报警优先级:", Alarm.HighAlarmPriority.ToString()));
                        nodeClassRenderItems.Add(new NodeClassRenderItem("报警提示:", Alarm.HighAlarmNote));
                    }
                    if (Alarm.HiHiAlarmEnable)
                    {
                        nodeClassRenderItems.Add(new NodeClassRenderItem("HiHi 报警属性:", Alarm.HiHiAlarmEnable ? "启用" : "不启用"));
                        nodeClassRenderItems.Add(new NodeClassRenderItem("报警限值:", Alarm.HiHiAlarmValue.ToString()));
                        nodeClassRenderItems.Add(new NodeClassRenderItem("报警优先级:", Alarm.HiHiAlarmPriority.ToString()));
                        nodeClassRenderItems.Add(new NodeClassRenderItem("报警提示:", Alarm.HiHiAlarmNote));
                    }
                }
            }
            if (Alarm.ArchiveEnable)
            {
                nodeClassRenderItems.Add(new NodeClassRenderItem("归档属性:", Alarm.ArchiveEnable ? "启用" : "不启用"));
                // Integer division splits seconds into hours, minutes and seconds. For example,
                // 3725 gives 3725/3600=1, 3725%3600/60=125/60=2 and 3725%60=5, which displays as
                // "1时2分5秒". Hours are not capped at 24.
                nodeClassRenderItems.Add(new NodeClassRenderItem("归档周期:", (Alarm.ArchivePeriod / 3600) + "时" + (Alarm.ArchivePeriod % 3600 / 60) + "分" + (Alarm.ArchivePeriod % 60) + "秒"));
            }
            if (Alarm.SetLimitEnable)
            {
                nodeClassRenderItems.Add(new NodeClassRenderItem("上下限设值属性:", Alarm.SetLimitEnable ? "启用" : "不启用"));
                // Max is listed before min. Their values are shown as stored, without checking
                // that max is above min.
                nodeClassRenderItems.Add(new NodeClassRenderItem("上限:", Alarm.SetLimitMax.ToString()));
                nodeClassRenderItems.Add(new NodeClassRenderItem("下限:", Alarm.SetLimitMin.ToString()));
            }
            return nodeClassRenderItems;
        }
        #endregion
    }
}
