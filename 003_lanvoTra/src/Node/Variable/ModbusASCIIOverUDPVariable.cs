/*
 * Represents one variable node: its address, data type, scale, offset, access mode, current value
 * and a shared alarm settings object. The same values are read from and written to XML attributes,
 * and are turned into label/value rows for display. The constructor creates the alarm object and
 * fills defaults. LoadByXmlElement and ToXmlElement each call the base class first and then handle
 * this class's attributes. The alarm, archive and set-limit groups are read, written and shown
 * only when their enable flag on that alarm object is true, so all three methods must keep the
 * same gating to stay consistent.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Linq;
using pelroNex.Common;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Variable
{
    /// <summary>
    /// Overrides the base node's XML load/save and render-list methods, adding this variable's
    /// attributes after the base ones.
    /// </summary>
    public class ModbusASCIIOverUDPVariable : NodeClass, IXmlConvert
    {
        /// <summary>
        /// Used by both load and save, so the "Type" attribute name cannot drift between them.
        /// </summary>
        private const string XTypeAttr = "Type";

        /// <summary>
        /// 变量地址
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string varAddress;

        /// <summary>
        /// 变量地址
        /// </summary>
        public string VarAddress
        {
            get { return varAddress; }
            set { varAddress = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int groupID;

        public int GroupID
        {
            get { return groupID; }
            set { groupID = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataType varType;

        /// <summary>
        /// 变量类型
        /// </summary>
        public DataType VarType
        {
            get { return varType; }
            set { varType = value; }
        }

        /// <summary>
        /// Free-form string, kept apart from the VarType enum and persisted under the "Type"
        /// attribute.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string type;

        /// <summary>
        /// 变量类型
        /// </summary>
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Scale and Offset stay strings and are never parsed here, so whatever text is loaded is
        /// saved back unchanged; both must be non-null for GetNodeClassRenders, which calls
        /// ToString on them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string scale;

        /// <summary>
        /// 比例系数
        /// </summary>
        public string Scale
        {
            get { return scale; }
            set { scale = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string offset;

        /// <summary>
        /// 偏移量
        /// </summary>
        public string Offset
        {
            get { return offset; }
            set { offset = value; }
        }

        /// <summary>
        /// The current value is not written to or read from XML; it only appears as a render row,
        /// shown as null when unset.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object value;

        /// <summary>
        /// 当前值
        /// </summary>
        public object Value
        {
            get { return value; }
            set { this.value = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ReadWrite accessProperty;

        /// <summary>
        /// 读写
        /// </summary>
        public ReadWrite AccessProperty
        {
            get { return accessProperty; }
            set { accessProperty = value; }
        }

        /// <summary>
        /// 报警设置实体类
        /// </summary>
        public AlarmEnitity Alarm;

        public ModbusASCIIOverUDPVariable()
        {
            //初始化报警设置
            Alarm = new AlarmEnitity();
            Name = Diagnostic.Node变量;
            Description = Diagnostic.这是一个模拟的XXX变量;
            VarAddress = Diagnostic.IDP1_R1起始地址1;
            // Assigned as given; this class does not read it back.
            NodeType = 100;
            NodeHead = Diagnostic.读写变量;
            Type = Diagnostic.虚拟通讯;
            Scale = Diagnostic.None;
            Offset = Diagnostic.IDP1_R1起始地址1;
            // Defaults a fresh node to a float, read-only variable until an XML load overwrites
            // these.
            VarType = DataType.Float;
            AccessProperty = ReadWrite.只读;
        }

        public override void LoadByXmlElement(XElement element)
        {
            // Base attributes load first; every attribute read below is required, and a missing
            // one makes Attribute return null so .Value throws NullReferenceException.
            base.LoadByXmlElement(element);
            Type = element.Attribute(XTypeAttr).Value;
            VarAddress = element.Attribute("VarAddress").Value;
            // Enum parsing ignores case, so "float" and "Float" both load; an unknown name throws
            // ArgumentException.
            VarType = (DataType)System.Enum.Parse(typeof(DataType), element.Attribute("VarType").Value, true);
            Scale = element.Attribute("Scale").Value;
            Offset = element.Attribute("Offset").Value;
            AccessProperty = (ReadWrite)System.Enum.Parse(typeof(ReadWrite), element.Attribute("AccessProperty").Value, true);
            // bool.Parse accepts "True"/"false" in any case and throws FormatException on anything
            // else, such as "1".
            Alarm.AlarmEnable = bool.Parse(element.Attribute("AlarmEnable").Value);
            Alarm.ArchiveEnable = bool.Parse(element.Attribute("ArchiveEnable").Value);
            Alarm.SetLimitEnable = bool.Parse(element.Attribute("SetLimitEnable").Value);
            // When AlarmEnable is false none of these attributes are required, and the alarm
            // fields keep whatever values they already held.
            if (Alarm.AlarmEnable == true)
            {
                Alarm.AlarmType = bool.Parse(element.Attribute("AlarmType").Value);
                Alarm.DiscreteAlarmType = bool.Parse(element.Attribute("DiscreteAlarmType").Value);
                Alarm.DiscreteAlarmPriority = int.Parse(element.Attribute("DiscreteAlarmPriority").Value);
                Alarm.DiscreteAlarmNote = element.Attribute("DiscreteAlarmNote").Value;
                Alarm.LoLoAlarmEnable = bool.Parse(element.Attribute("LoLoAlarmEnable").Value);
                // float.Parse uses the current culture, matching the culture-dependent ToString
                // used when saving, so files round-trip only between machines with the same
                // decimal separator.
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

            // Archive and set-limit attributes are required only when their own flag is true,
            // mirroring the gating in ToXmlElement.
            if (Alarm.ArchiveEnable == true)
            {
                Alarm.ArchivePeriod = int.Parse(element.Attribute("ArchivePeriod").Value);
            }

            if (Alarm.SetLimitEnable == true)
            {
                Alarm.SetLimitMax = float.Parse(element.Attribute("SetLimitMax").Value);
                Alarm.SetLimitMin = float.Parse(element.Attribute("SetLimitMin").Value);
            }
        }

        public override XElement ToXmlElement()
        {
            // Writes on top of the base element. SetAttributeValue replaces an existing attribute
            // and removes it when given null, so a null string property here yields a file that
            // LoadByXmlElement rejects.
            XElement element = base.ToXmlElement();
            element.SetAttributeValue(XTypeAttr, Type);
            element.SetAttributeValue("VarAddress", VarAddress);
            // Enums are written by member name, the form Enum.Parse reads back.
            element.SetAttributeValue("VarType", VarType);
            element.SetAttributeValue("Scale", Scale);
            element.SetAttributeValue("Offset", Offset);
            element.SetAttributeValue("AccessProperty", AccessProperty);
            // Boolean ToString gives "True" or "False", both accepted by bool.Parse on load.
            element.SetAttributeValue("AlarmEnable", Alarm.AlarmEnable.ToString());
            element.SetAttributeValue("ArchiveEnable", Alarm.ArchiveEnable.ToString());
            element.SetAttributeValue("SetLimitEnable", Alarm.SetLimitEnable.ToString());
            // The alarm block is written only when enabled, so a disabled alarm leaves no detail
            // attributes for the loader to require.
            if (Alarm.AlarmEnable == true)
            {

                element.SetAttributeValue("AlarmType", Alarm.AlarmType.ToString());
                element.SetAttributeValue("DiscreteAlarmType", Alarm.DiscreteAlarmType.ToString());
                element.SetAttributeValue("DiscreteAlarmPriority", Alarm.DiscreteAlarmPriority.ToString());
                // Each note must be non-null while alarms are enabled, since ToString is called on
                // it directly.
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

            // Gated by the same flag the loader checks before reading ArchivePeriod.
            if (Alarm.ArchiveEnable == true)
            {
                element.SetAttributeValue("ArchivePeriod", Alarm.ArchivePeriod.ToString());
            }

            if (Alarm.SetLimitEnable == true)
            {
                // Rewrites the attribute already set above with the same value; SetAttributeValue
                // replaces it rather than adding a duplicate.
                element.SetAttributeValue("SetLimitEnable", Alarm.SetLimitEnable.ToString());
                element.SetAttributeValue("SetLimitMax", Alarm.SetLimitMax.ToString());
                element.SetAttributeValue("SetLimitMin", Alarm.SetLimitMin.ToString());
            }

            return element;

        }
        /// <summary>
        /// Extends the base rows with this variable's fields. Value is the only property here
        /// checked for null; Scale and Offset throw if null.
        /// </summary>
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            List<NodeClassRenderItem> defaultRenderItems = base.GetNodeClassRenders();
            defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.Modbus虚拟地址, VarAddress));
            defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.变量类型, VarType.ToString()));
            defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.比例系数, Scale.ToString()));
            defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.偏移量, Offset.ToString()));
            defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.读写, AccessProperty.ToString()));
            defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.Value值, Value == null ? null : Value.ToString()));
            // Alarm rows appear only when alarms are enabled, so inside this block the first row
            // always shows the enabled label.
            if (Alarm.AlarmEnable == true)
            {
                defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.是否允许报警, Alarm.AlarmEnable == true ? Diagnostic.启用报警 : Diagnostic.禁止报警));
                defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.报警类型设置, Alarm.AlarmType == true ? Diagnostic.限值报警 : Diagnostic.离散报警));
                // AlarmType false selects the discrete alarm rows; true selects the four limit
                // levels.
                if (Alarm.AlarmType == false)
                {
                    defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.离散报警方式, Alarm.DiscreteAlarmType == true ? Diagnostic.状态1次发报警 : Diagnostic.状态改变都报警));
                    defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.离散报警优先级, Alarm.DiscreteAlarmPriority.ToString()));
                    defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.离散报警备注, Alarm.DiscreteAlarmNote));
                }
                else
                {
                    // Each limit level adds its four rows only when that level's own enable flag
                    // is set, so its label row always shows the enabled text.
                    if (Alarm.LoLoAlarmEnable == true)
                    {
                        defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.低低报警, Alarm.LoLoAlarmEnable == true ? Diagnostic.启用报警 : Diagnostic.禁止报警));
                        defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.低低报警Value, Alarm.LoLoAlarmValue.ToString()));
                        defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.低低报警优先级, Alarm.LoLoAlarmPriority.ToString()));
                        defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.低低报警备注, Alarm.LoLoAlarmNote));
                    }
                    if (Alarm.LowAlarmEnable == true)
                    {
                        defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.低限报警, Alarm.LowAlarmEnable == true ? Diagnostic.启用报警 : Diagnostic.禁止报警));
                        defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.低限报警Value, Alarm.LowAlarmValue.ToString()));
                        defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.低限报警优先级, Alarm.LowAlarmPriority.ToString()));
                        defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.低限报警备注, Alarm.LowAlarmNote));
                    }
                    if (Alarm.HighAlarmEnable == true)
                    {
                        defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.高限报警, Alarm.HighAlarmEnable == true ? Diagnostic.启用报警 : Diagnostic.禁止报警));
                        defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.高限报警Value, Alarm.HighAlarmValue.ToString()));
                        defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.高限报警优先级, Alarm.HighAlarmPriority.ToString()));
                        defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.高限报警备注, Alarm.HighAlarmNote));
                    }
                    if (Alarm.HiHiAlarmEnable == true)
                    {
                        defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.高高报警, Alarm.HiHiAlarmEnable == true ? Diagnostic.启用报警 : Diagnostic.禁止报警));
                        defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.高高报警Value, Alarm.HiHiAlarmValue.ToString()));
                        defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.高高报警优先级, Alarm.HiHiAlarmPriority.ToString()));
                        defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.高高报警备注, Alarm.HiHiAlarmNote));
                    }
                }
            }

            // Archive rows follow the same gating as archive loading and saving.
            if (Alarm.ArchiveEnable == true)
            {
                defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.是否进行归档, Alarm.ArchiveEnable == true ? Diagnostic.启用报警 : Diagnostic.禁止报警));
                // ArchivePeriod is split with integer arithmetic into hours, minutes and seconds.
                // For example, 3725 gives 3725/3600 = 1, 3725%3600/60 = 2 and 3725%60 = 5,
                // rendered as 1, 2 and 5 with the hour, minute and second labels. A negative
                // period gives negative parts.
                defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.归档周期, (Alarm.ArchivePeriod / 3600).ToString() + Diagnostic.小时 + (Alarm.ArchivePeriod % 3600 / 60).ToString() + Diagnostic.分钟 + (Alarm.ArchivePeriod % 60).ToString() + Diagnostic.秒));
            }
            // Limit rows show max then min exactly as stored; nothing here checks that max exceeds
            // min.
            if (Alarm.SetLimitEnable == true)
            {
                defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.是否设定限值, Alarm.SetLimitEnable == true ? Diagnostic.启用报警 : Diagnostic.禁止报警));
                defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.限值上限, Alarm.SetLimitMax.ToString()));
                defaultRenderItems.Add(new NodeClassRenderItem(Diagnostic.限值下限, Alarm.SetLimitMin.ToString()));
            }
            // Returns the base list with these rows appended in the order they were added.
            return defaultRenderItems;
        }


    }
}
