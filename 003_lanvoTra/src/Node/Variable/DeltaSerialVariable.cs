/*
 * Represents one variable node: its address, data type, scaling fields, access mode, a runtime
 * value, and the alarm, archive and set-limit settings held in an AlarmEnitity. LoadByXmlElement
 * and ToXmlElement move these fields to and from one XML element's attributes, each calling the
 * NodeClass base first so the shared node attributes come first. GetNodeClassRenders builds the
 * label/value rows shown for the node. Alarm, archive and set-limit attributes are written and
 * read only when their enable flag is true, so a saved element and its reload agree on which
 * optional attributes exist.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Linq;
using pelroNex.Common;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Variable
{
    /// <summary>
    /// Variable node type that plugs into the NodeClass base for shared node data and implements
    /// IXmlConvert for the XML round trip.
    /// </summary>
    public class DeltaSerialVariable : NodeClass, IXmlConvert
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string varAddress;//变量地址

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int groupID;//所属组编号


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataType varType;//变量类型

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string type;//数据类型

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string start;//起始位

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string scale;//缩放

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string offset;//偏移

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object value;//原始数值

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ReadWrite accessProperty;//数据访问类型



        /// <summary>
        /// The alarm object is created once in the constructor and never replaced; loading writes
        /// into this same instance, so fields a load skips keep their previous values.
        /// </summary>
        public AlarmEnitity Alarm;

        /// <summary>
        /// Runs the base constructor first, then sets defaults: empty strings for the text fields,
        /// String as the data type and read-only access, so a new node can be rendered or saved
        /// before anything else is set.
        /// </summary>
        public DeltaSerialVariable() : base()
        {
            //Alarm
            Alarm = new AlarmEnitity();

            Name = "newkeep";
            Description = "";

            VarAddress = "";
            NodeType = 100;
            NodeHead = "þûëþ";
            Type = "";

            Start = "";
            Scale = "";
            Offset = "";
            VarType = DataType.String;
            AccessProperty = ReadWrite.只读;
        }

        public string VarAddress //变量地址
        {
            get => varAddress;
            set { varAddress = value; }
        }

        public int GroupID //所属组编号
        {
            get => groupID;
            set { groupID = value; }
        }

        public DataType VarType //变量类型
        {
            get => varType;
            set { varType = value; }
        }


        public string Type //数据类型
        {
            get => type;
            set { this.type = value; }
        }

        public string Start //起始位
        {
            get => start;
            set { start = value; }
        }

        public string Scale //缩放
        {
            get => scale;
            set { scale = value; }
        }

        public string Offset //偏移
        {
            get => offset;
            set { offset = value; }
        }

        /// <summary>
        /// Holds the raw value as an untyped object; it appears in the render list but is not among
        /// the attributes ToXmlElement writes.
        /// </summary>
        public object Value
        {
            get => value;
            set { this.value = value; }
        }

        public ReadWrite AccessProperty //数据访问类型
        {
            get => accessProperty;
            set { accessProperty = value; }
        }



        /// <summary>
        /// Loads the base node attributes first, then this class's attributes, then the alarm
        /// block, so one element carries both layers.
        /// </summary>
        public override void LoadByXmlElement(XElement element)
        {
            base.LoadByXmlElement(element);

            // Attribute returns null when an attribute is absent, so each required attribute here
            // throws a NullReferenceException on .Value if the element lacks it.
            this.Type = element.Attribute("Type").Value;
            this.VarAddress = element.Attribute("VarAddress").Value;

            // Enum names are parsed with ignoreCase true, so "string" and "String" both load; a
            // name not in DataType throws.
            this.VarType = (DataType)Enum.Parse(typeof(DataType), element.Attribute("DataType").Value, true);

            Scale = element.Attribute("Scale").Value;
            Offset = element.Attribute("Offset").Value;
            Start = element.Attribute("Start").Value;

            this.AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), element.Attribute("AccessProperty").Value, true);

            // The three enable flags are read before the conditional blocks because they decide
            // which optional attributes must be present.
            Alarm.AlarmEnable = bool.Parse(element.Attribute("AlarmEnable").Value);
            Alarm.ArchiveEnable = bool.Parse(element.Attribute("ArchiveEnable").Value);
            Alarm.SetLimitEnable = bool.Parse(element.Attribute("SetLimitEnable").Value);

            // The alarm detail attributes are read only when AlarmEnable is true, matching
            // ToXmlElement, which writes them only in that case.
            if (Alarm.AlarmEnable)
            {
                Alarm.AlarmType = bool.Parse(element.Attribute("AlarmType").Value);

                Alarm.DiscreteAlarmType = bool.Parse(element.Attribute("DiscreteAlarmType").Value);
                Alarm.DiscreteAlarmPriority = int.Parse(element.Attribute("DiscreteAlarmPriority").Value);
                Alarm.DiscreteAlarmNote = element.Attribute("DiscreteAlarmNote").Value;

                Alarm.LoLoAlarmEnable = bool.Parse(element.Attribute("LoLoAlarmEnable").Value);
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
            // ArchivePeriod is parsed as an int; the render code treats it as a count of seconds.
            if (Alarm.ArchiveEnable)
            {
                Alarm.ArchivePeriod = int.Parse(element.Attribute("ArchivePeriod").Value);
            }
            // Both limits are parsed with float.Parse under the current culture, the same culture
            // ToString uses when saving them.
            if (Alarm.SetLimitEnable)
            {
                Alarm.SetLimitMax = float.Parse(element.Attribute("SetLimitMax").Value);
                Alarm.SetLimitMin = float.Parse(element.Attribute("SetLimitMin").Value);
            }
        }

        /// <summary>
        /// Builds on the base element and adds this class's attributes; SetAttributeValue replaces
        /// an attribute of the same name, so a name set twice is stored once.
        /// </summary>
        public override XElement ToXmlElement()
        {
            XElement xmlEle = base.ToXmlElement();

            xmlEle.SetAttributeValue("Type", Type);
            xmlEle.SetAttributeValue("VarAddress", VarAddress);
            // Passing the enum object makes the attribute text its enum name, which is the form
            // Enum.Parse reads back.
            xmlEle.SetAttributeValue("DataType", VarType);
            xmlEle.SetAttributeValue("Scale", Scale);
            xmlEle.SetAttributeValue("Offset", Offset);
            xmlEle.SetAttributeValue("Start", Start);
            xmlEle.SetAttributeValue("AccessProperty", AccessProperty);
            // bool.ToString gives "True" or "False", which bool.Parse accepts on load.
            xmlEle.SetAttributeValue("AlarmEnable", Alarm.AlarmEnable.ToString());
            xmlEle.SetAttributeValue("ArchiveEnable", Alarm.ArchiveEnable.ToString());
            xmlEle.SetAttributeValue("SetLimitEnable", Alarm.SetLimitEnable.ToString());

            // Disabled sections write no attributes at all, so a reload never tries to parse them.
            if (Alarm.AlarmEnable)
            {
                xmlEle.SetAttributeValue("AlarmType", Alarm.AlarmType.ToString());

                xmlEle.SetAttributeValue("DiscreteAlarmType", Alarm.DiscreteAlarmType.ToString());
                xmlEle.SetAttributeValue("DiscreteAlarmPriority", Alarm.DiscreteAlarmPriority.ToString());
                xmlEle.SetAttributeValue("DiscreteAlarmNote", Alarm.DiscreteAlarmNote.ToString());

                xmlEle.SetAttributeValue("LoLoAlarmEnable", Alarm.LoLoAlarmEnable.ToString());
                xmlEle.SetAttributeValue("LoLoAlarmValue", Alarm.LoLoAlarmValue.ToString());
                xmlEle.SetAttributeValue("LoLoAlarmPriority", Alarm.LoLoAlarmPriority.ToString());
                xmlEle.SetAttributeValue("LoLoAlarmNote", Alarm.LoLoAlarmNote.ToString());

                xmlEle.SetAttributeValue("LowAlarmEnable", Alarm.LowAlarmEnable.ToString());
                xmlEle.SetAttributeValue("LowAlarmValue", Alarm.LowAlarmValue.ToString());
                xmlEle.SetAttributeValue("LowAlarmPriority", Alarm.LowAlarmPriority.ToString());
                xmlEle.SetAttributeValue("LowAlarmNote", Alarm.LowAlarmNote.ToString());

                xmlEle.SetAttributeValue("HighAlarmEnable", Alarm.HighAlarmEnable.ToString());
                xmlEle.SetAttributeValue("HighAlarmValue", Alarm.HighAlarmValue.ToString());
                xmlEle.SetAttributeValue("HighAlarmPriority", Alarm.HighAlarmPriority.ToString());
                xmlEle.SetAttributeValue("HighAlarmNote", Alarm.HighAlarmNote.ToString());

                xmlEle.SetAttributeValue("HiHiAlarmEnable", Alarm.HiHiAlarmEnable.ToString());
                xmlEle.SetAttributeValue("HiHiAlarmValue", Alarm.HiHiAlarmValue.ToString());
                xmlEle.SetAttributeValue("HiHiAlarmPriority", Alarm.HiHiAlarmPriority.ToString());
                xmlEle.SetAttributeValue("HiHiAlarmNote", Alarm.HiHiAlarmNote.ToString());

            }
            if (Alarm.ArchiveEnable)
            {
                xmlEle.SetAttributeValue("ArchivePeriod", Alarm.ArchivePeriod.ToString());
            }
            if (Alarm.SetLimitEnable)
            {
                xmlEle.SetAttributeValue("SetLimitEnable", Alarm.SetLimitEnable.ToString());
                xmlEle.SetAttributeValue("SetLimitMax", Alarm.SetLimitMax.ToString());
                xmlEle.SetAttributeValue("SetLimitMin", Alarm.SetLimitMin.ToString());
            }
            return xmlEle;
        }



        /// <summary>
        /// Appends this node's rows after the base rows; the order of Add calls is the display
        /// order.
        /// </summary>
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            List<NodeClassRenderItem> items = base.GetNodeClassRenders();
            items.Add(new NodeClassRenderItem("变量地址", VarAddress));

            items.Add(new NodeClassRenderItem("变量类型", VarType.ToString()));


            items.Add(new NodeClassRenderItem("起始位", Start));
            items.Add(new NodeClassRenderItem("缩放", Scale.ToString()));

            items.Add(new NodeClassRenderItem("偏移", Offset.ToString()));
            items.Add(new NodeClassRenderItem("访问权限", AccessProperty.ToString()));
            // Value may be null, so the null-conditional call passes a null text instead of
            // throwing.
            items.Add(new NodeClassRenderItem("变量数值", Value?.ToString()));

            // Alarm rows appear only when alarms are enabled; inside, AlarmType chooses between
            // the discrete block and the four analog levels.
            if (Alarm.AlarmEnable)
            {
                items.Add(new NodeClassRenderItem("启用报警", Alarm.AlarmEnable ? "是" : "否"));
                items.Add(new NodeClassRenderItem("模拟量报警", Alarm.AlarmType ? "是" : "否"));

                // AlarmType false means a discrete alarm, which shows only the trigger state,
                // priority and note; the analog level fields are not shown.
                if (!Alarm.AlarmType)//开关量告警
                {
                    items.Add(new NodeClassRenderItem("故障状态", Alarm.DiscreteAlarmType ? "置位时" : "清零时"));
                    items.Add(new NodeClassRenderItem("报警优先级", Alarm.DiscreteAlarmPriority.ToString()));
                    items.Add(new NodeClassRenderItem("数值注释", Alarm.DiscreteAlarmNote));
                }
                else//模拟量告警
                {
                    // Each analog level is listed only when its own enable flag is set, so an
                    // analog alarm with every level disabled adds just the two header rows.
                    if (Alarm.LoLoAlarmEnable)
                    {
                        items.Add(new NodeClassRenderItem("二级低报警", Alarm.LoLoAlarmEnable ? "是" : "否"));
                        items.Add(new NodeClassRenderItem("报警值", Alarm.LoLoAlarmValue.ToString()));
                        items.Add(new NodeClassRenderItem("报警优先级", Alarm.LoLoAlarmPriority.ToString()));
                        items.Add(new NodeClassRenderItem("报警值注释", Alarm.LoLoAlarmNote));
                    }
                    if (Alarm.LowAlarmEnable)
                    {
                        items.Add(new NodeClassRenderItem("一级低报警", Alarm.LowAlarmEnable ? "是" : "否"));
                        items.Add(new NodeClassRenderItem("报警值", Alarm.LowAlarmValue.ToString()));
                        items.Add(new NodeClassRenderItem("报警优先级", Alarm.LowAlarmPriority.ToString()));
                        items.Add(new NodeClassRenderItem("报警值注释", Alarm.LowAlarmNote));
                    }
                    if (Alarm.HighAlarmEnable)
                    {
                        items.Add(new NodeClassRenderItem("一级高报警", Alarm.HighAlarmEnable ? "是" : "否"));
                        items.Add(new NodeClassRenderItem("报警值", Alarm.HighAlarmValue.ToString()));
                        items.Add(new NodeClassRenderItem("报警优先级", Alarm.HighAlarmPriority.ToString()));
                        items.Add(new NodeClassRenderItem("报警值注释", Alarm.HighAlarmNote));
                    }
                    if (Alarm.HiHiAlarmEnable)
                    {
                        items.Add(new NodeClassRenderItem("二级高报警", Alarm.HiHiAlarmEnable ? "是" : "否"));
                        items.Add(new NodeClassRenderItem("报警值", Alarm.HiHiAlarmValue.ToString()));
                        items.Add(new NodeClassRenderItem("报警优先级", Alarm.HiHiAlarmPriority.ToString()));
                        items.Add(new NodeClassRenderItem("报警值注释", Alarm.HiHiAlarmNote));
                    }
                }
            }
            if (Alarm.ArchiveEnable)
            {
                items.Add(new NodeClassRenderItem("启用历史数据", Alarm.ArchiveEnable ? "是" : "否"));
                // Splits the period into hours, minutes and seconds with integer division; for
                // example 3725 gives 3725/3600 = 1 hour, 3725%3600 = 125 and 125/60 = 2 minutes,
                // and 3725%60 = 5 seconds.
                items.Add(new NodeClassRenderItem("归档周期", 
                    (Alarm.ArchivePeriod / 3600) + " 小时" + 
                    (Alarm.ArchivePeriod % 3600 / 60) +" 分钟"+ 
                    (Alarm.ArchivePeriod % 60) +" 秒"));
            }
            // Set-limit rows appear only when SetLimitEnable is true, the same condition under
            // which the limits are saved and loaded.
            if (Alarm.SetLimitEnable)
            {
                items.Add(new NodeClassRenderItem("启设置定值", Alarm.SetLimitEnable ? "是" : "否"));
                items.Add(new NodeClassRenderItem("设置最大值", Alarm.SetLimitMax.ToString()));
                items.Add(new NodeClassRenderItem("设置最小值", Alarm.SetLimitMin.ToString()));
            }

            return items;
        }
    }
}
