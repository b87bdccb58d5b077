/*
 * Holds one variable node: its address, data type, Start/Scale/Offset text, access mode, a runtime
 * value and an alarm, archive and limit configuration, which it round-trips through XML attributes
 * and turns into label/value rows for display. LoadByXmlElement and ToXmlElement each let the base
 * class handle the shared attributes first, then handle this class's attributes, with AlarmEnable,
 * ArchiveEnable and SetLimitEnable deciding which optional groups are read or written. The two
 * methods must use the same attribute names and the same flags. Value and GroupID are neither
 * saved to nor loaded from XML here.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Linq;
using pelroNex.Common;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Variable
{
    public class XinjeXCVariable : NodeBase.NodeClass, IXmlConvert
    {
        /// <summary>
        /// DebuggerBrowsable(Never) hides these backing fields in the debugger, so only the public
        /// properties that wrap them are shown.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _mVarAddress;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _mGroupId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataType _mVarType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _mType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _mStart;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _mScale;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _mOffset;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _mValue;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ReadWrite _mAccessProperty;


        /// <summary>
        /// Created in the constructor and written into by LoadByXmlElement rather than replaced, so
        /// it must never be set to null, or loading, saving and rendering all fail on the first
        /// Alarm access.
        /// </summary>
        public AlarmEnitity Alarm;

        /// <summary>
        /// Gives a new node placeholder values so it can be shown and saved at once; GroupID stays
        /// 0 and Value stays null.
        /// </summary>
        public XinjeXCVariable()
        {
            this.Alarm = new AlarmEnitity();
            Name = "V_Example";
            Description = "XCVariable变量";
            VarAddress = "0x1000";
            NodeType = 100;
            NodeHead = "V";

            Type = "protocol";
            Start = "0";
            Scale = "0";
            Offset = "0";
            VarType = DataType.Int;
            AccessProperty = ReadWrite.只读;
        }

        public string VarAddress
        {
            get => _mVarAddress;
            set => _mVarAddress = value;
        }

        public int GroupID
        {
            get => _mGroupId;
            set => _mGroupId = value;
        }

        public DataType VarType
        {
            get => _mVarType;
            set => _mVarType = value;
        }

        public string Type
        {
            get => _mType;
            set => _mType = value;
        }

        /// <summary>
        /// Start, Scale and Offset are kept as text and never parsed in this class, so they
        /// round-trip to XML unchanged.
        /// </summary>
        public string Start
        {
            get => _mStart;
            set => _mStart = value;
        }

        public string Scale
        {
            get => _mScale;
            set => _mScale = value;
        }

        public string Offset
        {
            get => _mOffset;
            set => _mOffset = value;
        }

        /// <summary>
        /// Not persisted by ToXmlElement; only GetNodeClassRenders reads it, and a null value gives
        /// a null display text.
        /// </summary>
        public object Value
        {
            get => _mValue;
            set => _mValue = value;
        }

        public ReadWrite AccessProperty
        {
            get => _mAccessProperty;
            set => _mAccessProperty = value;
        }

        /// <summary>
        /// Every attribute that is read must be present, since Attribute returns null for a missing
        /// name and .Value then throws; a malformed bool, int, float or enum name also throws,
        /// leaving the node partly loaded.
        /// </summary>
        public override void LoadByXmlElement(XElement element)
        {
            base.LoadByXmlElement(element);
            Type = element.Attribute("type").Value;
            VarAddress = element.Attribute("varAddress").Value;
            // Enum names are matched case-insensitively, so "int" and "Int" both give
            // DataType.Int; ToXmlElement writes the enum name back, so the two sides agree.
            VarType = (DataType)Enum.Parse(typeof(DataType), element.Attribute("varType").Value, true);
            Scale = element.Attribute("scale").Value;
            Offset = element.Attribute("offset").Value;
            Start = element.Attribute("start").Value;
            AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), element.Attribute("access").Value, true);
            // The three flags are read before the groups they guard, because each one decides
            // whether its group's attributes must exist in the element.
            Alarm.AlarmEnable = bool.Parse(element.Attribute("alarmFlag").Value);
            Alarm.ArchiveEnable = bool.Parse(element.Attribute("archiveFlag").Value);
            Alarm.SetLimitEnable = bool.Parse(element.Attribute("setLimitFlag").Value);
            if (Alarm.AlarmEnable)
            {
                // Once alarms are on, all four limit bands and the discrete fields are required,
                // even for bands whose own enable flag is false, because ToXmlElement writes them
                // all under the same condition.
                Alarm.AlarmType = bool.Parse(element.Attribute("digitalOrAnalog").Value);
                Alarm.DiscreteAlarmType = bool.Parse(element.Attribute("discreteAlarmType").Value);
                Alarm.DiscreteAlarmPriority = int.Parse(element.Attribute("discreteAlarmPriority").Value);
                Alarm.DiscreteAlarmNote = element.Attribute("discreteAlarmNote").Value;
                Alarm.LoLoAlarmEnable = bool.Parse(element.Attribute("loloAlarmFlag").Value);
                // float.Parse uses the current culture, as ToString does on save, so a file reads
                // back correctly only under a culture with the same decimal separator.
                Alarm.LoLoAlarmValue = float.Parse(element.Attribute("loloAlarmValue").Value);
                Alarm.LoLoAlarmPriority = int.Parse(element.Attribute("loloAlarmPriority").Value);
                // The attribute is named loloAlarmLimitNote, unlike the other bands' note names;
                // ToXmlElement writes the same name, so both places must change together.
                Alarm.LoLoAlarmNote = element.Attribute("loloAlarmLimitNote").Value;
                Alarm.LowAlarmEnable = bool.Parse(element.Attribute("lowAlarmFlag").Value);
                Alarm.LowAlarmValue = float.Parse(element.Attribute("lowAlarmValue").Value);
                Alarm.LowAlarmPriority = int.Parse(element.Attribute("lowAlarmPriority").Value);
                Alarm.LowAlarmNote = element.Attribute("lowAlarmNote").Value;
                Alarm.HighAlarmEnable = bool.Parse(element.Attribute("highAlarmFlag").Value);
                Alarm.HighAlarmValue = float.Parse(element.Attribute("highAlarmValue").Value);
                Alarm.HighAlarmPriority = int.Parse(element.Attribute("highAlarmPriority").Value);
                Alarm.HighAlarmNote = element.Attribute("highAlarmNote").Value;
                Alarm.HiHiAlarmEnable = bool.Parse(element.Attribute("hihiAlarmFlag").Value);
                Alarm.HiHiAlarmValue = float.Parse(element.Attribute("hihiAlarmValue").Value);
                Alarm.HiHiAlarmPriority = int.Parse(element.Attribute("hihiAlarmPriority").Value);
                Alarm.HiHiAlarmNote = element.Attribute("hihiAlarmNote").Value;
            }

            if (Alarm.ArchiveEnable)
            {
                // Read as whole seconds; GetNodeClassRenders splits this count into hours, minutes
                // and seconds.
                Alarm.ArchivePeriod = int.Parse(element.Attribute("archivePeriod").Value);
            }

            if (Alarm.SetLimitEnable)
            {
                Alarm.SetLimitMax = float.Parse(element.Attribute("setLimitMax").Value);
                Alarm.SetLimitMin = float.Parse(element.Attribute("setLimitMin").Value);
            }
        }

        /// <summary>
        /// Returns the element built by the base class, with this class's attributes added, and
        /// writes an optional group only when its flag is true, which matches what LoadByXmlElement
        /// expects to find.
        /// </summary>
        public override XElement ToXmlElement()
        {
            XElement element = base.ToXmlElement();
            element.SetAttributeValue("type", this.Type);
            element.SetAttributeValue("varAddress", this.VarAddress);
            // Enum values are passed as objects, and XElement stores their ToString text, the enum
            // name that Enum.Parse reads back.
            element.SetAttributeValue("varType", this.VarType);
            element.SetAttributeValue("scale", this.Scale);
            element.SetAttributeValue("offset", this.Offset);
            element.SetAttributeValue("start", this.Start);
            element.SetAttributeValue("access", this.AccessProperty);
            element.SetAttributeValue("alarmFlag", Alarm.AlarmEnable.ToString());
            element.SetAttributeValue("archiveFlag", Alarm.ArchiveEnable.ToString());
            element.SetAttributeValue("setLimitFlag", Alarm.SetLimitEnable.ToString());
            if (Alarm.AlarmEnable)
            {
                element.SetAttributeValue("digitalOrAnalog", Alarm.AlarmType.ToString());
                element.SetAttributeValue("discreteAlarmType", Alarm.DiscreteAlarmType.ToString());
                element.SetAttributeValue("discreteAlarmPriority", Alarm.DiscreteAlarmPriority.ToString());
                // The note strings must be non-null when alarms are enabled, because ToString is
                // called on each one; notes loaded from XML are always non-null strings.
                element.SetAttributeValue("discreteAlarmNote", Alarm.DiscreteAlarmNote.ToString());
                element.SetAttributeValue("loloAlarmFlag", Alarm.LoLoAlarmEnable.ToString());
                element.SetAttributeValue("loloAlarmValue", Alarm.LoLoAlarmValue.ToString());
                element.SetAttributeValue("loloAlarmPriority", Alarm.LoLoAlarmPriority.ToString());
                element.SetAttributeValue("loloAlarmLimitNote", Alarm.LoLoAlarmNote.ToString());
                element.SetAttributeValue("lowAlarmFlag", Alarm.LowAlarmEnable.ToString());
                element.SetAttributeValue("lowAlarmValue", Alarm.LowAlarmValue.ToString());
                element.SetAttributeValue("lowAlarmPriority", Alarm.LowAlarmPriority.ToString());
                element.SetAttributeValue("lowAlarmNote", Alarm.LowAlarmNote.ToString());
                element.SetAttributeValue("highAlarmFlag", Alarm.HighAlarmEnable.ToString());
                element.SetAttributeValue("highAlarmValue", Alarm.HighAlarmValue.ToString());
                element.SetAttributeValue("highAlarmPriority", Alarm.HighAlarmPriority.ToString());
                element.SetAttributeValue("highAlarmNote", Alarm.HighAlarmNote.ToString());
                element.SetAttributeValue("hihiAlarmFlag", Alarm.HiHiAlarmEnable.ToString());
                element.SetAttributeValue("hihiAlarmValue", Alarm.HiHiAlarmValue.ToString());
                element.SetAttributeValue("hihiAlarmPriority", Alarm.HiHiAlarmPriority.ToString());
                element.SetAttributeValue("hihiAlarmNote", Alarm.HiHiAlarmNote.ToString());
            }

            if (Alarm.ArchiveEnable)
            {
                element.SetAttributeValue("archivePeriod", Alarm.ArchivePeriod.ToString());
            }

            if (Alarm.SetLimitEnable)
            {
                // SetAttributeValue replaces an existing attribute of the same name, so this
                // overwrites setLimitFlag with the value already written and the element still
                // holds only one copy.
                element.SetAttributeValue("setLimitFlag", Alarm.SetLimitEnable.ToString());
                element.SetAttributeValue("setLimitMax", Alarm.SetLimitMax.ToString());
                element.SetAttributeValue("setLimitMin", Alarm.SetLimitMin.ToString());
            }

            return element;
        }

        /// <summary>
        /// Appends this class's rows after the base rows, and the list order is the display order.
        /// Alarm, archive and limit rows appear only when their flags are set.
        /// </summary>
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            var listResult = base.GetNodeClassRenders();

            listResult.Add(new NodeClassRenderItem("变量地址", VarAddress));
            listResult.Add(new NodeClassRenderItem("数据类型", VarType.ToString()));
            listResult.Add(new NodeClassRenderItem("Start值", Start));

            listResult.Add(new NodeClassRenderItem("缩放倍数", Scale.ToString()));
            listResult.Add(new NodeClassRenderItem("Offset值", Offset.ToString()));

            listResult.Add(new NodeClassRenderItem("权限属性", AccessProperty.ToString()));
            // Value may be null, since nothing here sets it; the null-conditional then yields a
            // null text instead of throwing.
            listResult.Add(new NodeClassRenderItem("数据初值", Value?.ToString()));
            if (Alarm.AlarmEnable)
            {
                listResult.Add(new NodeClassRenderItem("报警属性", Alarm.AlarmEnable ? "是" : "否"));
                listResult.Add(new NodeClassRenderItem("报警类型", Alarm.AlarmType ? "模拟量变量" : "数字量变量"));
                // AlarmType false takes the discrete branch, which shows the trigger state,
                // priority and note. True takes the analog branch, which adds four rows for each
                // limit band that has its own enable flag set.
                if (!Alarm.AlarmType)
                {
                    listResult.Add(new NodeClassRenderItem("开关量条件", Alarm.DiscreteAlarmType ? "双态变量为True" : "双态变量为False"));
                    listResult.Add(new NodeClassRenderItem("报警优先级", Alarm.DiscreteAlarmPriority.ToString()));
                    listResult.Add(new NodeClassRenderItem("报警备注", Alarm.DiscreteAlarmNote));
                }
                else
                {
                    if (Alarm.LoLoAlarmEnable)
                    {
                        listResult.Add(new NodeClassRenderItem("LoLo限报警", Alarm.LoLoAlarmEnable ? "是" : "否"));
                        listResult.Add(new NodeClassRenderItem("LoLo限定值", Alarm.LoLoAlarmValue.ToString()));
                        listResult.Add(new NodeClassRenderItem("LoLo优先级", Alarm.LoLoAlarmPriority.ToString()));
                        listResult.Add(new NodeClassRenderItem("LoLo备注", Alarm.LoLoAlarmNote));
                    }

                    if (Alarm.LowAlarmEnable)
                    {
                        listResult.Add(new NodeClassRenderItem("Lo限报警", Alarm.LowAlarmEnable ? "是" : "否"));
                        listResult.Add(new NodeClassRenderItem("Lo限定值", Alarm.LowAlarmValue.ToString()));
                        listResult.Add(new NodeClassRenderItem("Lo优先级", Alarm.LowAlarmPriority.ToString()));
                        listResult.Add(new NodeClassRenderItem("Lo备注", Alarm.LowAlarmNote));
                    }

                    if (Alarm.HighAlarmEnable)
                    {
                        listResult.Add(new NodeClassRenderItem("Hi限报警", Alarm.HighAlarmEnable ? "是" : "否"));
                        listResult.Add(new NodeClassRenderItem("Hi限定值", Alarm.HighAlarmValue.ToString()));
                        listResult.Add(new NodeClassRenderItem("Hi优先级", Alarm.HighAlarmPriority.ToString()));
                        listResult.Add(new NodeClassRenderItem("Hi备注", Alarm.HighAlarmNote));
                    }

                    if (Alarm.HiHiAlarmEnable)
                    {
                        listResult.Add(new NodeClassRenderItem("HiHi限报警", Alarm.HiHiAlarmEnable ? "是" : "否"));
                        listResult.Add(new NodeClassRenderItem("HiHi限定值", Alarm.HiHiAlarmValue.ToString()));
                        listResult.Add(new NodeClassRenderItem("HiHi优先级", Alarm.HiHiAlarmPriority.ToString()));
                        listResult.Add(new NodeClassRenderItem("HiHi备注", Alarm.HiHiAlarmNote));
                    }
                }
            }

            if (Alarm.ArchiveEnable)
            {
                listResult.Add(new NodeClassRenderItem("归档存储", Alarm.ArchiveEnable ? "是" : "否"));
                // ArchivePeriod is seconds split by integer division, for example 3725 gives
                // 3725/3600 = 1 hour, 3725%3600/60 = 125/60 = 2 minutes, and 3725%60 = 5 seconds.
                listResult.Add(new NodeClassRenderItem("归档周期", Alarm.ArchivePeriod / 3600 + "时" + (Alarm.ArchivePeriod % 3600 / 60) + "分" + (Alarm.ArchivePeriod % 60) + "秒"));
            }

            // Shows the configured maximum and minimum only when limits are enabled, matching the
            // condition under which they are saved and loaded.
            if (Alarm.SetLimitEnable)
            {
                listResult.Add(new NodeClassRenderItem("使用限值", Alarm.SetLimitEnable ? "是" : "否"));
                listResult.Add(new NodeClassRenderItem("上限值", Alarm.SetLimitMax.ToString()));
                listResult.Add(new NodeClassRenderItem("下限值", Alarm.SetLimitMin.ToString()));
            }

            return listResult;
        }
    }
}
