/*
 * Defines one variable node of a ModbusRTUOverUDP device: its address, data type, scale, offset,
 * access mode, runtime value, and an alarm, archive and set-limit configuration held in an
 * AlarmEnitity. LoadByXmlElement and ToXmlElement both call the base node first and then read or
 * write the same attribute names, so a saved element reloads into the same state. The three flags
 * AlarmEnable, ArchiveEnable and SetLimitEnable decide which attribute groups exist in the XML.
 * GetNodeClassRenders turns the same state into label/value rows, applying the same flags.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Linq;
using System.ComponentModel;
using lanvoTra.Node.NodeBase;
using pelroNex.Common;

namespace lanvoTra.Node.Variable
{
    public class ModbusRTUOverUDPVariable : NodeClass, IXmlConvert
    {
        /// <summary>
        /// Each backing field is hidden from the debugger, so the debugger shows only the public
        /// properties that wrap them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string varAddress;

        /// <summary>
        /// Only in memory: GroupID is neither written to XML nor read from it, and it is not listed
        /// among the rendered rows.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int groupID;

        /// <summary>
        /// The enum data type, stored separately from the free-text type string below; XML keeps
        /// both.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataType varType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string type;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string scale;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string offset;

        /// <summary>
        /// Holds the runtime reading. It is shown by GetNodeClassRenders but is not saved in the
        /// XML, so it starts as null after a load.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object value;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private ReadWrite accessProperty;

        /// <summary>
        /// Public and created once in the constructor; LoadByXmlElement fills this same instance
        /// rather than replacing it.
        /// </summary>
        public AlarmEnitity Alarm;

        public ModbusRTUOverUDPVariable()
            : base()
        {
            // Alarm is created before anything else so that the load, save and render methods can
            // read its flags without a null check.
            Alarm = new AlarmEnitity();
            this.Name = "变量名";
            this.Description = "变量描述";
            this.varAddress = "偏移";
            // Node type and head are fixed here for every instance of this class and are handled
            // by the base node.
            base.NodeType = 100;
            base.NodeHead = "MBRU";
            this.type = "类型";
            this.scale = "比例";
            this.offset = "偏移";
            // Defaults in use until a load: an Int data type and the read-only access mode.
            this.varType = DataType.Int;
            this.accessProperty = ReadWrite.只读;
        }
        public string VarAddress
        {
            get
            {
                return this.varAddress;
            }
            set
            {
                this.varAddress = value;
            }
        }
        public int GroupID
        {
            get
            {
                return groupID;
            }
            set
            {
                this.groupID = value;
            }
        }
        public DataType VarType
        {
            get
            {
                return this.varType;
            }
            set
            {
                this.varType = value;
            }
        }
        public string Type
        {
            get
            {
                return this.type;
            }
            set
            {
                this.type = value;
            }
        }
        public string Scale
        {
            get
            {
                return this.scale;
            }
            set
            {
                this.scale = value;
            }
        }
        /// <summary>
        /// 偏移参数
        /// </summary>
        public string Offset
        {
            get
            {
                return this.offset;
            }
            set
            {
                this.offset = value;
            }
        }
        public object Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }
        public ReadWrite AccessProperty
        {
            get
            {
                return this.accessProperty;
            }
            set
            {
                this.accessProperty = value;
            }
        }

        /// <summary>
        /// Every attribute read here must exist: Attribute returns null for a missing name, and the
        /// following .Value access then throws, so a partial element aborts the load with some
        /// properties already set.
        /// </summary>
        public override void LoadByXmlElement(XElement element)
        {
            // The base call runs first so that the shared node attributes are loaded before this
            // class's own attributes.
            base.LoadByXmlElement(element);
            Type = element.Attribute("type").Value;
            VarAddress = element.Attribute("varAddress").Value;
            // Enum.Parse here ignores case and also accepts a numeric string; a name it does not
            // know raises ArgumentException.
            VarType = (DataType)Enum.Parse(typeof(DataType), element.Attribute("varType").Value, true);
            Scale = element.Attribute("scale").Value;
            Offset = element.Attribute("offset").Value;
            AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), element.Attribute("accessProperty").Value, true);
            //报警参数
            Alarm.AlarmEnable = bool.Parse(element.Attribute("AlarmEnable").Value);
            // bool.Parse accepts only "True" or "False", in any case and with surrounding spaces;
            // ToXmlElement writes exactly these strings.
            Alarm.ArchiveEnable = bool.Parse(element.Attribute("ArchiveEnable").Value);
            Alarm.SetLimitEnable = bool.Parse(element.Attribute("SetLimitEnable").Value);
            // Alarm detail attributes are read only when the flag is true, matching ToXmlElement,
            // which writes them only in that case. When the flag is false, the detail fields keep
            // the values they held before the load.
            if (Alarm.AlarmEnable)
            {
                Alarm.AlarmType = bool.Parse(element.Attribute("AlarmType").Value);
                Alarm.DiscreteAlarmType = bool.Parse(element.Attribute("DiscreteAlarmType").Value);
                Alarm.DiscreteAlarmPriority = int.Parse(element.Attribute("DiscreteAlarmPriority").Value);
                Alarm.DiscreteAlarmNote = element.Attribute("DiscreteAlarmNote").Value;
                Alarm.LoLoAlarmEnable = bool.Parse(element.Attribute("LoLoAlarmEnable").Value);
                // float.Parse uses the current culture, like the float ToString in ToXmlElement,
                // so a file's decimal separator must match the culture it is loaded under.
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
                // ArchivePeriod is a count of seconds, as the formatting in GetNodeClassRenders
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
        /// Returns the base element with this class's attributes added. Alarm groups whose flag is
        /// false are left out entirely, which is why the loader checks the same flags before
        /// reading them.
        /// </summary>
        public override XElement ToXmlElement()
        {
            XElement element = base.ToXmlElement();
            // SetAttributeValue removes the attribute when the value is null. A null Type,
            // VarAddress, Scale or Offset therefore produces an element that LoadByXmlElement
            // cannot read back.
            element.SetAttributeValue("type", Type);
            element.SetAttributeValue("varAddress", VarAddress);
            // The enum is stored as its name string, which Enum.Parse in LoadByXmlElement turns
            // back into the value.
            element.SetAttributeValue("varType", this.VarType);
            element.SetAttributeValue("scale", Scale);
            element.SetAttributeValue("offset", Offset);
            element.SetAttributeValue("accessProperty", this.AccessProperty);
            //报警参数
            element.SetAttributeValue("AlarmEnable", Alarm.AlarmEnable.ToString());
            element.SetAttributeValue("ArchiveEnable", Alarm.ArchiveEnable.ToString());
            element.SetAttributeValue("SetLimitEnable", Alarm.SetLimitEnable.ToString());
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
        /// Builds display rows by appending to the base node's list; values go through ToString,
        /// and Value uses ?. so a null reading yields a null row value.
        /// </summary>
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            List<NodeClassRenderItem> list = base.GetNodeClassRenders();
            list.Add(new NodeClassRenderItem("地址", VarAddress));
            list.Add(new NodeClassRenderItem("数据类型", VarType.ToString()));
            list.Add(new NodeClassRenderItem("比例", Scale.ToString()));
            list.Add(new NodeClassRenderItem("偏移", Offset.ToString()));
            list.Add(new NodeClassRenderItem("读写", AccessProperty.ToString()));
            list.Add(new NodeClassRenderItem("数值", Value?.ToString()));

            //报警参数
            if (Alarm.AlarmEnable)
            {
                // The enable row is added only inside its own flag check, so it always shows "是".
                // The same holds for the other enable rows below.
                list.Add(new NodeClassRenderItem("报警使能", Alarm.AlarmEnable == true ? "是" : "否"));
                // AlarmType true selects the analog layout with four threshold groups; false
                // selects the discrete layout with a single edge, priority and note.
                list.Add(new NodeClassRenderItem("报警类型", Alarm.AlarmType == true ? "模拟量" : "数字量"));
                if (!Alarm.AlarmType)
                {
                    // DiscreteAlarmType true is shown as a 0-to-1 change, false as a 1-to-0
                    // change.
                    list.Add(new NodeClassRenderItem("开关量类型", Alarm.DiscreteAlarmType == true ? "0 变 1" : "1 变 0"));
                    list.Add(new NodeClassRenderItem("报警优先级", Alarm.DiscreteAlarmPriority.ToString()));
                    list.Add(new NodeClassRenderItem("报警备注", Alarm.DiscreteAlarmNote));
                }
                else
                {
                    // Each of the four analog thresholds is listed only when its own enable flag
                    // is set, so the row count varies from zero to sixteen.
                    if (Alarm.LoLoAlarmEnable)
                    {
                        list.Add(new NodeClassRenderItem("LoLo报警使能", Alarm.LoLoAlarmEnable == true ? "是" : "否"));
                        list.Add(new NodeClassRenderItem("LoLo报警值", Alarm.LoLoAlarmValue.ToString()));
                        list.Add(new NodeClassRenderItem("LoLo报警优先级", Alarm.LoLoAlarmPriority.ToString()));
                        list.Add(new NodeClassRenderItem("LoLo报警备注", Alarm.LoLoAlarmNote));
                    }
                    if (Alarm.LowAlarmEnable)
                    {
                        list.Add(new NodeClassRenderItem("Low报警使能", Alarm.LowAlarmEnable == true ? "是" : "否"));
                        list.Add(new NodeClassRenderItem("Low报警值", Alarm.LowAlarmValue.ToString()));
                        list.Add(new NodeClassRenderItem("Low报警优先级", Alarm.LowAlarmPriority.ToString()));
                        list.Add(new NodeClassRenderItem("Low报警备注", Alarm.LowAlarmNote));
                    }
                    if (Alarm.HighAlarmEnable)
                    {
                        list.Add(new NodeClassRenderItem("High报警使能", Alarm.HighAlarmEnable == true ? "是" : "否"));
                        list.Add(new NodeClassRenderItem("High报警值", Alarm.HighAlarmValue.ToString()));
                        list.Add(new NodeClassRenderItem("High报警优先级", Alarm.HighAlarmPriority.ToString()));
                        list.Add(new NodeClassRenderItem("High报警备注", Alarm.HighAlarmNote));
                    }
                    if (Alarm.HiHiAlarmEnable)
                    {
                        list.Add(new NodeClassRenderItem("HiHi报警使能", Alarm.HiHiAlarmEnable == true ? "是" : "否"));
                        list.Add(new NodeClassRenderItem("HiHi报警值", Alarm.HiHiAlarmValue.ToString()));
                        list.Add(new NodeClassRenderItem("HiHi报警优先级", Alarm.HiHiAlarmPriority.ToString()));
                        list.Add(new NodeClassRenderItem("HiHi报警备注", Alarm.HiHiAlarmNote));
                    }
                }              
            }
            // The archive and limit sections are checked independently of AlarmEnable, so they can
            // appear even when alarms are off.
            if (Alarm.ArchiveEnable)
            {
                list.Add(new NodeClassRenderItem("归档使能", Alarm.ArchiveEnable == true ? "是" : "否"));
                // Splits the period in seconds into h:m:s without zero padding. For example, 3725
                // gives 3725/3600=1, (3725%3600)/60=125/60=2 and 3725%60=5, so it shows "1:2:5".
                // Hours do not wrap at 24, so 90000 shows "25:0:0".
                list.Add(new NodeClassRenderItem("归档间隔", (Alarm.ArchivePeriod / 3600).ToString() + ":"
                                                         + ((Alarm.ArchivePeriod % 3600) / 60).ToString() + ":"
                                                         + ((Alarm.ArchivePeriod % 60) / 1).ToString() + ""));
            }
            if (Alarm.SetLimitEnable)
            {
                list.Add(new NodeClassRenderItem("限值使能", Alarm.SetLimitEnable == true ? "是" : "否"));
                list.Add(new NodeClassRenderItem("上限", Alarm.SetLimitMax.ToString()));
                list.Add(new NodeClassRenderItem("下限", Alarm.SetLimitMin.ToString()));
            }
            return list;
        }

    }
}
