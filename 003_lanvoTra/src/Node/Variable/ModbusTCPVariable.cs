/*
 * Holds the settings of one Modbus TCP variable (address, data type, scale, offset, access mode
 * and runtime value) together with alarm, archive and set-limit options kept in a shared
 * AlarmEnitity. LoadByXmlElement and ToXmlElement move these settings to and from XML attributes,
 * and GetNodeClassRenders turns them into label/value rows for display. All three first delegate
 * to NodeClass and then add their own part. The same three Alarm flags (AlarmEnable,
 * ArchiveEnable, SetLimitEnable) decide which optional attributes are written, read and shown. An
 * element written by ToXmlElement therefore carries exactly the optional attributes that
 * LoadByXmlElement will ask for.
 */
namespace lanvoTra.Node.Variable
{
    using System;
    using System.Xml.Linq;
    using System.Collections.Generic;
    using pelroNex.Common;
    using System.Diagnostics;
    using lanvoTra.Node.NodeBase;
    
    /// <summary>
    /// Every override calls its NodeClass version first, so the base attributes and render rows
    /// come before the variable-specific ones added here.
    /// </summary>
    public class ModbusTCPVariable : NodeClass, IXmlConvert
    {
        
        /// <summary>
        /// Creates Alarm before anything else because all three overrides dereference it without a
        /// null check. Value stays null and GroupID stays 0 until set. The other strings get
        /// placeholder defaults, so a new node can be serialized and rendered straight away.
        /// </summary>
        public ModbusTCPVariable()
        {
            Alarm = new AlarmEnitity();
            Name = "变量名称";
            Description = "变量描述";
            VarAddress = "0";
            NodeType = 100;
            NodeHead = "1000";
            Type = "变量类型";
            Scale = "Scale";
            Offset = "0";
            VarType = DataType.Float;
            AccessProperty = ReadWrite.只读;
        }
        /// <summary>
        /// The address is kept as text and is not checked or converted to a number anywhere in this
        /// class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _VarAddress;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _GroupID;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataType _VarType;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Type;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Scale;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Offset;
        
        /// <summary>
        /// The runtime value is typed as object and is never written to or read from XML, so it
        /// does not survive a save and reload.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _Value;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ReadWrite _AccessProperty;
        
        /// <summary>
        /// This is a public field that only the constructor assigns; if a caller sets it to null,
        /// loading, saving and rendering all throw NullReferenceException.
        /// </summary>
        public AlarmEnitity Alarm;
        
        public string VarAddress
        {
            get
            {
                return this._VarAddress;
            }
            set
            {
                this._VarAddress = value;
            }
        }
        
        /// <summary>
        /// GroupID is not part of the XML attributes handled here, so after LoadByXmlElement it
        /// keeps whatever value it had before.
        /// </summary>
        public int GroupID
        {
            get
            {
                return this._GroupID;
            }
            set
            {
                this._GroupID = value;
            }
        }
        
        public DataType VarType
        {
            get
            {
                return this._VarType;
            }
            set
            {
                this._VarType = value;
            }
        }
        
        public string Type
        {
            get
            {
                return this._Type;
            }
            set
            {
                this._Type = value;
            }
        }
        
        public string Scale
        {
            get
            {
                return this._Scale;
            }
            set
            {
                this._Scale = value;
            }
        }
        
        public string Offset
        {
            get
            {
                return this._Offset;
            }
            set
            {
                this._Offset = value;
            }
        }
        
        public object Value
        {
            get
            {
                return this._Value;
            }
            set
            {
                this._Value = value;
            }
        }
        
        public ReadWrite AccessProperty
        {
            get
            {
                return this._AccessProperty;
            }
            set
            {
                this._AccessProperty = value;
            }
        }
        
        /// <summary>
        /// Reads attributes in a fixed order after the base load. A missing required attribute
        /// makes Attribute() return null, and the following .Value throws NullReferenceException; a
        /// malformed value makes the Parse call throw instead. Either way the object is left partly
        /// loaded.
        /// </summary>
        public override void LoadByXmlElement(XElement element)
        {
            base.LoadByXmlElement(element);
            this.Type = element.Attribute("Type").Value;
            VarAddress = element.Attribute("VarAddress").Value;
            // Enum.Parse ignores case here, so "float" and "Float" give the same member; it also
            // accepts a numeric string, and an unknown name throws ArgumentException.
            VarType = (DataType)(Enum.Parse(typeof(DataType), element.Attribute("VarType").Value, true));
            Scale = element.Attribute("Scale").Value;
            Offset = element.Attribute("Offset").Value;
            AccessProperty = (ReadWrite)(Enum.Parse(typeof(ReadWrite), element.Attribute("AccessProperty").Value, true));
            // The three flags are always required, because they decide which optional groups are
            // read below.
            Alarm.AlarmEnable = bool.Parse(element.Attribute("AlarmEnable").Value);
            Alarm.ArchiveEnable = bool.Parse(element.Attribute("ArchiveEnable").Value);
            Alarm.SetLimitEnable = bool.Parse(element.Attribute("SetLimitEnable").Value);
            // When a flag is false, its group is skipped entirely, so the matching Alarm members
            // keep their earlier values instead of being reset.
            if (Alarm.AlarmEnable)
            {
                Alarm.AlarmType = bool.Parse(element.Attribute("AlarmType").Value);
                Alarm.DiscreteAlarmType = bool.Parse(element.Attribute("DiscreteAlarmType").Value);
                Alarm.DiscreteAlarmPriority = Int32.Parse(element.Attribute("DiscreteAlarmPriority").Value);
                Alarm.DiscreteAlarmNote = element.Attribute("DiscreteAlarmNote").Value;
                Alarm.LoLoAlarmEnable = bool.Parse(element.Attribute("LoLoAlarmEnable").Value);
                // float.Parse uses the current culture, as does the float ToString in
                // ToXmlElement. A file therefore reloads only under a culture with the same
                // decimal separator: 12.5 is saved as "12,5" under a comma culture, and that text
                // fails to parse as 12.5 under a dot culture.
                Alarm.LoLoAlarmValue = float.Parse(element.Attribute("LoLoAlarmValue").Value);
                Alarm.LoLoAlarmPriority = Int32.Parse(element.Attribute("LoLoAlarmPriority").Value);
                Alarm.LoLoAlarmNote = element.Attribute("LoLoAlarmNote").Value;
                Alarm.LowAlarmEnable = bool.Parse(element.Attribute("LowAlarmEnable").Value);
                Alarm.LowAlarmValue = float.Parse(element.Attribute("LowAlarmValue").Value);
                Alarm.LowAlarmPriority = Int32.Parse(element.Attribute("LowAlarmPriority").Value);
                Alarm.LowAlarmNote = element.Attribute("LowAlarmNote").Value;
                Alarm.HighAlarmEnable = bool.Parse(element.Attribute("HighAlarmEnable").Value);
                Alarm.HighAlarmValue = float.Parse(element.Attribute("HighAlarmValue").Value);
                Alarm.HighAlarmPriority = Int32.Parse(element.Attribute("HighAlarmPriority").Value);
                Alarm.HighAlarmNote = element.Attribute("HighAlarmNote").Value;
                Alarm.HiHiAlarmEnable = bool.Parse(element.Attribute("HiHiAlarmEnable").Value);
                Alarm.HiHiAlarmValue = float.Parse(element.Attribute("HiHiAlarmValue").Value);
                Alarm.HiHiAlarmPriority = Int32.Parse(element.Attribute("HiHiAlarmPriority").Value);
                Alarm.HiHiAlarmNote = element.Attribute("HiHiAlarmNote").Value;
            }
            // The archive period is a whole number of seconds, as the h:m:s formatting in
            // GetNodeClassRenders shows.
            if (Alarm.ArchiveEnable)
            {
                Alarm.ArchivePeriod = Int32.Parse(element.Attribute("ArchivePeriod").Value);
            }
            if (Alarm.SetLimitEnable)
            {
                Alarm.SetLimitMax = float.Parse(element.Attribute("SetLimitMax").Value);
                Alarm.SetLimitMin = float.Parse(element.Attribute("SetLimitMin").Value);
            }
        }
        
        /// <summary>
        /// Builds on the element from NodeClass. Optional groups are emitted under the same flags
        /// that LoadByXmlElement checks, so the output round-trips.
        /// </summary>
        public override XElement ToXmlElement()
        {
            XElement element = base.ToXmlElement();
            element.SetAttributeValue("Type", Type);
            element.SetAttributeValue("VarAddress", VarAddress);
            // An enum value is written as its member name, which is the form Enum.Parse reads
            // back.
            element.SetAttributeValue("VarType", VarType);
            element.SetAttributeValue("Scale", Scale);
            element.SetAttributeValue("Offset", Offset);
            element.SetAttributeValue("AccessProperty", AccessProperty);
            // bool.ToString gives "True" or "False", and bool.Parse accepts either case.
            element.SetAttributeValue("AlarmEnable", Alarm.AlarmEnable.ToString());
            element.SetAttributeValue("ArchiveEnable", Alarm.ArchiveEnable.ToString());
            element.SetAttributeValue("SetLimitEnable", Alarm.SetLimitEnable.ToString());
            // Writing each alarm note calls ToString on the string itself, so a null note throws
            // here rather than being left out.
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
            // Without ArchiveEnable, no ArchivePeriod attribute is written, so a disabled period
            // is lost on reload and comes back as whatever Alarm already held.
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
        /// Appends rows to the base list in display order. Alarm rows appear only for enabled
        /// features, and Scale and Offset must be non-null because ToString is called on them.
        /// </summary>
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            List<NodeClassRenderItem> ps = base.GetNodeClassRenders();
            ps.Add(new NodeClassRenderItem("变量地址:", VarAddress));
            ps.Add(new NodeClassRenderItem("数据类型:", VarType.ToString()));
            ps.Add(new NodeClassRenderItem("比例系数:", Scale.ToString()));
            ps.Add(new NodeClassRenderItem("偏移数值:", Offset.ToString()));
            ps.Add(new NodeClassRenderItem("变量权限:", AccessProperty.ToString()));
            // The null-conditional passes a null text when no value has been read yet, instead of
            // throwing.
            ps.Add(new NodeClassRenderItem("变量数值:", Value?.ToString()));
            if (Alarm.AlarmEnable)
            {
                ps.Add(new NodeClassRenderItem("是否启用告警:", (Alarm.AlarmEnable == false ? "不启用" : "启用")));
                ps.Add(new NodeClassRenderItem("告警类型:", (Alarm.AlarmType == false ? "离散告警" : "限制告警")));
                // AlarmType false selects the discrete branch, which shows level, priority and
                // note; true selects the limit branch, which shows only the enabled LoLo, Low,
                // High and HiHi levels, in that order.
                if (Alarm.AlarmType == false)
                {
                    ps.Add(new NodeClassRenderItem("离散告警:", (Alarm.DiscreteAlarmType == false ? "低电平" : "高电平")));
                    ps.Add(new NodeClassRenderItem("告警优先级:", Alarm.DiscreteAlarmPriority.ToString()));
                    ps.Add(new NodeClassRenderItem("告警名称:", Alarm.DiscreteAlarmNote));
                }
                else
                {
                    // Each limit level adds four rows, so all four enabled gives sixteen rows, and
                    // their labels repeat across levels.
                    if (Alarm.LoLoAlarmEnable)
                    {
                        ps.Add(new NodeClassRenderItem("低_低报警:", (Alarm.LoLoAlarmEnable == false ? "不启用" : "启用")));
                        ps.Add(new NodeClassRenderItem("报警门限值:", Alarm.LoLoAlarmValue.ToString()));
                        ps.Add(new NodeClassRenderItem("告警优先级:", Alarm.LoLoAlarmPriority.ToString()));
                        ps.Add(new NodeClassRenderItem("告警名称:", Alarm.LoLoAlarmNote));
                    }
                    if (Alarm.LowAlarmEnable)
                    {
                        ps.Add(new NodeClassRenderItem("低报警:", (Alarm.LowAlarmEnable == false ? "不启用" : "启用")));
                        ps.Add(new NodeClassRenderItem("报警门限值:", Alarm.LowAlarmValue.ToString()));
                        ps.Add(new NodeClassRenderItem("告警优先级:", Alarm.LowAlarmPriority.ToString()));
                        ps.Add(new NodeClassRenderItem("告警名称:", Alarm.LowAlarmNote));
                    }
                    if (Alarm.HighAlarmEnable)
                    {
                        ps.Add(new NodeClassRenderItem("高报警:", (Alarm.HighAlarmEnable == false ? "不启用" : "启用")));
                        ps.Add(new NodeClassRenderItem("报警门限值:", Alarm.HighAlarmValue.ToString()));
                        ps.Add(new NodeClassRenderItem("告警优先级:", Alarm.HighAlarmPriority.ToString()));
                        ps.Add(new NodeClassRenderItem("告警名称:", Alarm.HighAlarmNote));
                    }
                    if (Alarm.HiHiAlarmEnable)
                    {
                        ps.Add(new NodeClassRenderItem("高_高报警:", (Alarm.HiHiAlarmEnable == false ? "不启用" : "启用")));
                        ps.Add(new NodeClassRenderItem("报警门限值:", Alarm.HiHiAlarmValue.ToString()));
                        ps.Add(new NodeClassRenderItem("告警优先级:", Alarm.HiHiAlarmPriority.ToString()));
                        ps.Add(new NodeClassRenderItem("告警名称:", Alarm.HiHiAlarmNote));
                    }
                }
            }
            if (Alarm.ArchiveEnable)
            {
                ps.Add(new NodeClassRenderItem("是否启用归档:", (Alarm.ArchiveEnable ? "启用" : "不启用")));
                // Splits the seconds into hours, minutes and seconds without zero padding. For
                // example, 3725 gives 3725/3600 = 1, (3725%3600)/60 = 125/60 = 2 and 125%60 = 5,
                // which shows as "1:2:5".
                ps.Add(new NodeClassRenderItem("归档周期:", (Alarm.ArchivePeriod / 3600).ToString() + ":" + ((Alarm.ArchivePeriod%3600) / 60).ToString() + ":" + ((Alarm.ArchivePeriod % 3600) % 60).ToString()));
            }
            // The maximum row is added before the minimum row.
            if (Alarm.SetLimitEnable)
            {
                ps.Add(new NodeClassRenderItem("限值控制:", (Alarm.SetLimitEnable ? "启用" : "不启用")));
                ps.Add(new NodeClassRenderItem("控制范围_MAX:", Alarm.SetLimitMax.ToString()));
                ps.Add(new NodeClassRenderItem("控制范围_MIN:", Alarm.SetLimitMin.ToString()));
            }
            // The caller receives the base rows followed by the ones added above.
            return ps;
        }
    }
}
