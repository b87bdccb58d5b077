/*
 * Describes one device variable node: its address, data type, scaling fields, access mode and
 * alarm, archive and set-limit settings, saved to and loaded from the attributes of one XML
 * element and turned into label/value rows for display. Each override calls the NodeClass version
 * first and then adds its own data, so base attributes and rows always come first. The alarm,
 * archive and set-limit groups are each guarded by a flag. Saving and loading check the same
 * flags, so the XML only carries a group when its flag is true.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Runtime.CompilerServices;
using lanvoTra.Node.NodeBase;
using pelroNex.Common;

namespace lanvoTra.Node.Variable
{
    /// <summary>
    /// A node for one variable that is read or written through VarAddress. It implements
    /// IXmlConvert through the LoadByXmlElement and ToXmlElement overrides, and adds its own rows
    /// in GetNodeClassRenders.
    /// </summary>
    public class SiemensVariable : NodeClass, IXmlConvert
    {
        /// <summary>
        /// Created once in the constructor and never replaced. Loading writes into this same
        /// instance, so fields in a group whose flag is false keep whatever values they held before
        /// the load.
        /// </summary>
        public AlarmEnitity Alarm;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SiemensVariable()
        {
            // Alarm must exist before anything reads it. Every method below dereferences it
            // without a null check.
            Alarm = new AlarmEnitity();
            Name = "New Var";
            Description = "New Description";
            // The remaining assignments give a new node a complete set of values, so ToXmlElement
            // can save it before the user edits anything. No later code checks these defaults.
            VarAddress = "DB1.DBX0.0";
            NodeType = 100;
            NodeHead = "Var";
            Type = "SiemensVariable";
            Start = "0";
            Scale = "1";
            Offset = "0";
            VarType = DataType.Float;
            // New variables default to the ReadWrite member 只读 until a loaded ACCESSPROPERTY
            // attribute replaces it.
            AccessProperty = ReadWrite.只读;
        }

        /// <summary>
        /// Stored and displayed exactly as given. Nothing in this class parses or checks the
        /// address text; it round-trips through the DEVICEADDRESS attribute.
        /// </summary>
        public string VarAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public DataType VarType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Kept apart from the base node fields and round-tripped through the TYPE attribute. A
        /// loaded file therefore overrides the "SiemensVariable" default.
        /// </summary>
        public string Type
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Start, Scale and Offset stay strings here. They are copied verbatim to and from XML, so
        /// any numeric meaning is applied elsewhere.
        /// </summary>
        public string Start
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string Scale
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string Offset
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// The current value is not persisted by either XML method. It only appears in the render
        /// rows, where null shows as a null value.
        /// </summary>
        public object Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public ReadWrite AccessProperty
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void LoadByXmlElement(XElement element)
        {
            // The base class reads its shared attributes first. This method then reads the
            // variable-specific ones from the same element.
            base.LoadByXmlElement(element);
            // Each required attribute must exist. Attribute returns null when it is missing, and
            // reading .Value on that null throws, which aborts the load part-way.
            Type = element.Attribute("TYPE").Value;
            VarAddress = element.Attribute("DEVICEADDRESS").Value;
            // ignoreCase is true, so "float" and "Float" both map to the same DataType member. A
            // name that matches no member throws ArgumentException.
            VarType = (DataType)Enum.Parse(typeof(DataType), element.Attribute("DATATYPE").Value, true);
            Scale = element.Attribute("SCALE").Value;
            Offset = element.Attribute("OFFSET").Value;
            Start = element.Attribute("START").Value;
            AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), element.Attribute("ACCESSPROPERTY").Value, true);
            // bool.Parse accepts "True" or "False" in any case, which matches the text that
            // bool.ToString writes in ToXmlElement.
            Alarm.AlarmEnable = bool.Parse(element.Attribute("ALARMENABLE").Value);
            Alarm.ArchiveEnable = bool.Parse(element.Attribute("ARCHIVEENABLE").Value);
            Alarm.SetLimitEnable = bool.Parse(element.Attribute("SETLIMITENABLE").Value);
            // The threshold and discrete attributes are only required when ALARMENABLE is true.
            // Otherwise they are not read at all, even if present.
            if (Alarm.AlarmEnable)
            {
                Alarm.AlarmType = bool.Parse(element.Attribute("ALARMTYPE").Value);
                Alarm.DiscreteAlarmType = bool.Parse(element.Attribute("DISCRETEALARMTYPE").Value);
                Alarm.DiscreteAlarmPriority = int.Parse(element.Attribute("DISCRETEALARMPRIORITY").Value);
                Alarm.DiscreteAlarmNote = element.Attribute("DISCRETEALARMNOTE").Value;
                Alarm.LoLoAlarmEnable = bool.Parse(element.Attribute("LOLOALARMENABLE").Value);
                // float.Parse uses the current culture, and ToXmlElement writes with the current
                // culture. A file saved under one decimal separator may not load under another.
                Alarm.LoLoAlarmValue = float.Parse(element.Attribute("LOLOALARMVALUE").Value);
                Alarm.LoLoAlarmPriority = int.Parse(element.Attribute("LOLOALARMPRIORITY").Value);
                Alarm.LoLoAlarmNote = element.Attribute("LOLOALARMNOTE").Value;
                Alarm.LowAlarmEnable = bool.Parse(element.Attribute("LOWALARMENABLE").Value);
                Alarm.LowAlarmValue = float.Parse(element.Attribute("LOWALARMVALUE").Value);
                Alarm.LowAlarmPriority = int.Parse(element.Attribute("LOWALARMPRIORITY").Value);
                Alarm.LowAlarmNote = element.Attribute("LOWALARMNOTE").Value;
                Alarm.HighAlarmEnable = bool.Parse(element.Attribute("HIGHALARMENABLE").Value);
                Alarm.HighAlarmValue = float.Parse(element.Attribute("HIGHALARMVALUE").Value);
                Alarm.HighAlarmPriority = int.Parse(element.Attribute("HIGHALARMPRIORITY").Value);
                Alarm.HighAlarmNote = element.Attribute("HIGHALARMNOTE").Value;
                Alarm.HiHiAlarmEnable = bool.Parse(element.Attribute("HIHIALARMENABLE").Value);
                Alarm.HiHiAlarmValue = float.Parse(element.Attribute("HIHIALARMVALUE").Value);
                Alarm.HiHiAlarmPriority = int.Parse(element.Attribute("HIHIALARMPRIORITY").Value);
                Alarm.HiHiAlarmNote = element.Attribute("HIHIALARMNOTE").Value;
            }
            // ARCHIVEPERIOD is read only when archiving is enabled. The value is a whole number
            // that GetNodeClassRenders treats as seconds.
            if (Alarm.ArchiveEnable)
            {
                Alarm.ArchivePeriod = int.Parse(element.Attribute("ARCHIVEPERIOD").Value);
            }
            // Both limits are required together once SETLIMITENABLE is true.
            if (Alarm.SetLimitEnable)
            {
                Alarm.SetLimitMax = float.Parse(element.Attribute("SETLIMITMAX").Value);
                Alarm.SetLimitMin = float.Parse(element.Attribute("SETLIMITMIN").Value);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override XElement ToXmlElement()
        {
            // Starts from the element built by the base class, so the variable attributes sit
            // alongside the base ones on one element.
            XElement result = base.ToXmlElement();
            result.SetAttributeValue("TYPE", Type);
            result.SetAttributeValue("DEVICEADDRESS", VarAddress);
            // Enum values are written as their member names, which Enum.Parse in LoadByXmlElement
            // turns back into the same member.
            result.SetAttributeValue("DATATYPE", VarType);
            result.SetAttributeValue("SCALE", Scale);
            result.SetAttributeValue("OFFSET", Offset);
            result.SetAttributeValue("START", Start);
            result.SetAttributeValue("ACCESSPROPERTY", AccessProperty);
            result.SetAttributeValue("ALARMENABLE", Alarm.AlarmEnable.ToString());
            result.SetAttributeValue("ARCHIVEENABLE", Alarm.ArchiveEnable.ToString());
            result.SetAttributeValue("SETLIMITENABLE", Alarm.SetLimitEnable.ToString());
            // These guards mirror those in LoadByXmlElement. Changing a condition on one side
            // without the other makes saved files fail to load or drop settings.
            if (Alarm.AlarmEnable)
            {
                result.SetAttributeValue("ALARMTYPE", Alarm.AlarmType.ToString());
                result.SetAttributeValue("DISCRETEALARMTYPE", Alarm.DiscreteAlarmType.ToString());
                result.SetAttributeValue("DISCRETEALARMPRIORITY", Alarm.DiscreteAlarmPriority.ToString());
                result.SetAttributeValue("DISCRETEALARMNOTE", Alarm.DiscreteAlarmNote.ToString());
                result.SetAttributeValue("LOLOALARMENABLE", Alarm.LoLoAlarmEnable.ToString());
                // The float is written with the current culture's number format, which is the same
                // culture float.Parse uses on load.
                result.SetAttributeValue("LOLOALARMVALUE", Alarm.LoLoAlarmValue.ToString());
                result.SetAttributeValue("LOLOALARMPRIORITY", Alarm.LoLoAlarmPriority.ToString());
                result.SetAttributeValue("LOLOALARMNOTE", Alarm.LoLoAlarmNote.ToString());
                result.SetAttributeValue("LOWALARMENABLE", Alarm.LowAlarmEnable.ToString());
                result.SetAttributeValue("LOWALARMVALUE", Alarm.LowAlarmValue.ToString());
                result.SetAttributeValue("LOWALARMPRIORITY", Alarm.LowAlarmPriority.ToString());
                result.SetAttributeValue("LOWALARMNOTE", Alarm.LowAlarmNote.ToString());
                result.SetAttributeValue("HIGHALARMENABLE", Alarm.HighAlarmEnable.ToString());
                result.SetAttributeValue("HIGHALARMVALUE", Alarm.HighAlarmValue.ToString());
                result.SetAttributeValue("HIGHALARMPRIORITY", Alarm.HighAlarmPriority.ToString());
                result.SetAttributeValue("HIGHALARMNOTE", Alarm.HighAlarmNote.ToString());
                result.SetAttributeValue("HIHIALARMENABLE", Alarm.HiHiAlarmEnable.ToString());
                result.SetAttributeValue("HIHIALARMVALUE", Alarm.HiHiAlarmValue.ToString());
                result.SetAttributeValue("HIHIALARMPRIORITY", Alarm.HiHiAlarmPriority.ToString());
                result.SetAttributeValue("HIHIALARMNOTE", Alarm.HiHiAlarmNote.ToString());
            }
            if (Alarm.ArchiveEnable)
            {
                result.SetAttributeValue("ARCHIVEPERIOD", Alarm.ArchivePeriod.ToString());
            }
            if (Alarm.SetLimitEnable)
            {
                result.SetAttributeValue("SETLIMITENABLE", Alarm.SetLimitEnable.ToString());
                result.SetAttributeValue("SETLIMITMAX", Alarm.SetLimitMax.ToString());
                result.SetAttributeValue("SETLIMITMIN", Alarm.SetLimitMin.ToString());
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            // Appends to the base rows, so the base fields always appear first.
            List<NodeClassRenderItem> result = base.GetNodeClassRenders();
            result.Add(new NodeClassRenderItem("地址", VarAddress));
            result.Add(new NodeClassRenderItem("数据类型", VarType.ToString()));
            result.Add(new NodeClassRenderItem("换算系数", Scale.ToString()));
            result.Add(new NodeClassRenderItem("偏移", Offset.ToString()));
            result.Add(new NodeClassRenderItem("起始", Start));
            result.Add(new NodeClassRenderItem("访问属性", AccessProperty.ToString()));
            // Value may still be null if no value has been read yet. The null-conditional passes
            // null instead of throwing.
            result.Add(new NodeClassRenderItem("变量值", Value?.ToString()));
            if (Alarm.AlarmEnable)
            {
                result.Add(new NodeClassRenderItem("是否报警", Alarm.AlarmEnable ? "是" : "否"));
                result.Add(new NodeClassRenderItem("是否高级", Alarm.AlarmType ? "高级报警" : "简单报警"));
                // AlarmType picks which settings are shown. When it is false, only the discrete
                // alarm rows appear; when it is true, only the four threshold groups are
                // considered.
                if (!Alarm.AlarmType)
                {
                    result.Add(new NodeClassRenderItem("开关量类型", Alarm.DiscreteAlarmType ? "真报警" : "假报警"));
                    result.Add(new NodeClassRenderItem("开关量优先级", Alarm.DiscreteAlarmPriority.ToString()));
                    result.Add(new NodeClassRenderItem("开关量备注", Alarm.DiscreteAlarmNote));
                }
                else
                {
                    // Each threshold group adds its four rows only when its own enable flag is
                    // set. An advanced alarm with all four flags false adds only the two header
                    // rows above.
                    if (Alarm.LoLoAlarmEnable)
                    {
                        result.Add(new NodeClassRenderItem("下下限报警", Alarm.LoLoAlarmEnable ? "是" : "否"));
                        result.Add(new NodeClassRenderItem("下下限值", Alarm.LoLoAlarmValue.ToString()));
                        result.Add(new NodeClassRenderItem("下下限优先级", Alarm.LoLoAlarmPriority.ToString()));
                        result.Add(new NodeClassRenderItem("下下限备注", Alarm.LoLoAlarmNote));
                    }
                    if (Alarm.LowAlarmEnable)
                    {
                        result.Add(new NodeClassRenderItem("下限报警", Alarm.LowAlarmEnable ? "是" : "否"));
                        result.Add(new NodeClassRenderItem("下限值", Alarm.LowAlarmValue.ToString()));
                        result.Add(new NodeClassRenderItem("下限优先级", Alarm.LowAlarmPriority.ToString()));
                        result.Add(new NodeClassRenderItem("下限备注", Alarm.LowAlarmNote));
                    }
                    if (Alarm.HighAlarmEnable)
                    {
                        result.Add(new NodeClassRenderItem("上限报警", Alarm.HighAlarmEnable ? "是" : "否"));
                        result.Add(new NodeClassRenderItem("上限值", Alarm.HighAlarmValue.ToString()));
                        result.Add(new NodeClassRenderItem("上限优先级", Alarm.HighAlarmPriority.ToString()));
                        result.Add(new NodeClassRenderItem("上限备注", Alarm.HighAlarmNote));
                    }
                    if (Alarm.HiHiAlarmEnable)
                    {
                        result.Add(new NodeClassRenderItem("高限报警", Alarm.HiHiAlarmEnable ? "是" : "否"));
                        result.Add(new NodeClassRenderItem("高限值", Alarm.HiHiAlarmValue.ToString()));
                        result.Add(new NodeClassRenderItem("高限优先级", Alarm.HiHiAlarmPriority.ToString()));
                        result.Add(new NodeClassRenderItem("高限备注", Alarm.HiHiAlarmNote));
                    }
                }
            }
            if (Alarm.ArchiveEnable)
            {
                result.Add(new NodeClassRenderItem("是否归档", Alarm.ArchiveEnable ? "是" : "否"));
                // Splits the period, taken as seconds, into hours, minutes and seconds. For
                // example, 3725 gives 3725/3600 = 1 hour, (3725%3600)/60 = 125/60 = 2 minutes and
                // 3725%60 = 5 seconds, shown as 1时2分5秒.
                result.Add(new NodeClassRenderItem("归档周期", (Alarm.ArchivePeriod / 3600).ToString() + "时" + ((Alarm.ArchivePeriod % 3600) / 60).ToString() + "分" + ((Alarm.ArchivePeriod % 60)).ToString() + "秒"));
            }
            if (Alarm.SetLimitEnable)
            {
                result.Add(new NodeClassRenderItem("是否限定", Alarm.SetLimitEnable ? "是" : "否"));
                // These labels are the same as the ones for the low and high alarm values. When
                // both groups are shown, the list holds two rows with each of these labels.
                result.Add(new NodeClassRenderItem("上限值", Alarm.SetLimitMax.ToString()));
                result.Add(new NodeClassRenderItem("下限值", Alarm.SetLimitMin.ToString()));
            }
            return result;
        }
    }
}
