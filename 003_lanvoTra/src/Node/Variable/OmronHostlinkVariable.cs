/*
 * Represents one Omron Hostlink variable as a node: its address, data type, scaling, access mode,
 * current value, and the alarm, archive and set-limit settings kept in an AlarmEnitity.
 * LoadByXmlElement and ToXmlElement turn the node into XML attributes and back.
 * GetNodeClassRenders builds a label/value list for display. Each of the three methods calls the
 * base class first and then adds this class's data. The alarm, archive and limit attributes are
 * written and read only when their enable flag is true, so both XML methods must use the same
 * flags and attribute names.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using lanvoTra.Node.NodeBase;
using pelroNex;
using pelroNex.Common;

namespace lanvoTra.Node.Variable
{
    /// <summary>
    /// 欧姆龙Hostlink变量
    /// </summary>
    public class OmronHostlinkVariable : lanvoTra.Node.NodeBase.NodeClass, IXmlConvert
    {
        /// <summary>
        /// Holds the alarm, archive and limit settings. The constructor creates it, and every
        /// method below uses it without a null check, so code that replaces this public field must
        /// not set it to null.
        /// </summary>
        public AlarmEnitity Alarm;

        /// <summary>
        /// Defaults for a newly created node: a read-only Bool at address "0", start "0", scale "1"
        /// and offset "0", with a fresh alarm object.
        /// </summary>
        public OmronHostlinkVariable()
        {
            Alarm = new AlarmEnitity();
            Name = "NewOmronHostlinkVariable";
            Description = "HostlinkVariable";
            VarAddress = "0";
            // The node type is stored as the enum's integer value, so renumbering
            // NodeTypeDefination changes what this field holds.
            NodeType = (int)NodeTypeDefination.Variable_OmronHostlink;
            NodeHead = "Variable";
            this.Type = "OmronHostlinkVariable";
            this.Start = "0";
            this.Scale = "1";
            this.Offset = "0";
            this.VarType = DataType.Bool;
            this.AccessProperty = ReadWrite.只读;
        }
        /// <summary>
        /// 变量ID
        /// </summary>
        public string VarAddress { get; set; }

        /// <summary>
        /// 变量数据类型
        /// </summary>
        public DataType VarType { get; set; }

        /// <summary>
        /// Type, Start, Scale and Offset stay strings exactly as stored in XML. Nothing in this
        /// class parses them as numbers.
        /// </summary>
        public string Type { get; set; }
        public string Start { get; set; }
        public string Scale { get; set; }
        public string Offset { get; set; }
        /// <summary>
        /// The runtime value is not saved to XML. It appears only in the display list.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// 读写属性
        /// </summary>
        public ReadWrite AccessProperty { get; set; }

        /// <summary>
        /// Each attribute is read through .Value, so a missing attribute throws
        /// NullReferenceException. Besides the base attributes, type, VarID, VarType, Scale,
        /// Offset, start, AccessProperty and the three enable flags must always be present.
        /// </summary>
        public override void LoadByXmlElement(XElement element)
        {
            base.LoadByXmlElement(element);
            Type = element.Attribute("type").Value;
            VarAddress = element.Attribute("VarID").Value;
            // Enum.Parse ignores case here, so "bool" and "Bool" both load. An unknown name throws
            // ArgumentException.
            VarType = (DataType)Enum.Parse(typeof(DataType), element.Attribute("VarType").Value, true);
            Scale = element.Attribute("Scale").Value;
            Offset = element.Attribute("Offset").Value;
            Start = element.Attribute("start").Value;
            AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), element.Attribute("AccessProperty").Value, true);
            // bool.Parse accepts "True"/"False" in any case, which matches the bool.ToString()
            // output written by ToXmlElement.
            this.Alarm.AlarmEnable = bool.Parse(element.Attribute("AlarmEnable").Value);
            this.Alarm.ArchiveEnable = bool.Parse(element.Attribute("ArchiveEnable").Value);
            this.Alarm.SetLimitEnable = bool.Parse(element.Attribute("SetLimitEnable").Value);
            // The detailed alarm attributes are required only when AlarmEnable is true. When it is
            // false, these fields keep whatever values Alarm already holds.
            if (this.Alarm.AlarmEnable)
            {
                this.Alarm.AlarmType = bool.Parse(element.Attribute("AlarmType").Value);
                this.Alarm.DiscreteAlarmType = bool.Parse(element.Attribute("DiscreteAlarmType").Value);
                this.Alarm.DiscreteAlarmPriority = int.Parse(element.Attribute("DiscreteAlarmPriority").Value);
                this.Alarm.DiscreteAlarmNote = element.Attribute("DiscreteAlarmNote").Value;
                this.Alarm.LoLoAlarmEnable = bool.Parse(element.Attribute("LoLoAlarmEnable").Value);
                // float.Parse uses the current culture, as does the float.ToString() in
                // ToXmlElement. A file saved under one decimal separator may fail to load under
                // another.
                this.Alarm.LoLoAlarmValue = float.Parse(element.Attribute("LoLoAlarmValue").Value);
                this.Alarm.LoLoAlarmPriority = int.Parse(element.Attribute("LoLoAlarmPriority").Value);
                this.Alarm.LoLoAlarmNote = element.Attribute("LoLoAlarmNote").Value;
                this.Alarm.LowAlarmEnable = bool.Parse(element.Attribute("LowAlarmEnable").Value);
                this.Alarm.LowAlarmValue = float.Parse(element.Attribute("LowAlarmValue").Value);
                this.Alarm.LowAlarmPriority = int.Parse(element.Attribute("LowAlarmPriority").Value);
                this.Alarm.LowAlarmNote = element.Attribute("LowAlarmNote").Value;
                this.Alarm.HighAlarmEnable = bool.Parse(element.Attribute("HighAlarmEnable").Value);
                this.Alarm.HighAlarmValue = float.Parse(element.Attribute("HighAlarmValue").Value);
                this.Alarm.HighAlarmPriority = int.Parse(element.Attribute("HighAlarmPriority").Value);
                this.Alarm.HighAlarmNote = element.Attribute("HighAlarmNote").Value;
                this.Alarm.HiHiAlarmEnable = bool.Parse(element.Attribute("HiHiAlarmEnable").Value);
                this.Alarm.HiHiAlarmValue = float.Parse(element.Attribute("HiHiAlarmValue").Value);
                this.Alarm.HiHiAlarmPriority = int.Parse(element.Attribute("HiHiAlarmPriority").Value);
                this.Alarm.HiHiAlarmNote = element.Attribute("HiHiAlarmNote").Value;
            }
            // ArchivePeriod is read only when archiving is enabled. GetNodeClassRenders treats it
            // as seconds.
            if (this.Alarm.ArchiveEnable)
            {
                this.Alarm.ArchivePeriod = int.Parse(element.Attribute("ArchivePeriod").Value);
            }
            // The limit bounds are read only when SetLimitEnable is true, mirroring the condition
            // in ToXmlElement.
            if(this.Alarm.SetLimitEnable)
            {
                this.Alarm.SetLimitMax = float.Parse(element.Attribute("SetLimitMax").Value);
                this.Alarm.SetLimitMin = float.Parse(element.Attribute("SetLimitMin").Value);
            }
        }

        /// <summary>
        /// Builds on the base element and adds this node's attributes. SetAttributeValue replaces
        /// an attribute of the same name, and a null value removes it, so a null Type or VarAddress
        /// would leave out an attribute that LoadByXmlElement requires.
        /// </summary>
        public override XElement ToXmlElement()
        {
            XElement ele = base.ToXmlElement();
            ele.SetAttributeValue("type", this.Type);
            ele.SetAttributeValue("VarID", this.VarAddress);
            // The enum is written as its name, which Enum.Parse reads back in LoadByXmlElement.
            // The same applies to AccessProperty below.
            ele.SetAttributeValue("VarType", this.VarType);
            ele.SetAttributeValue("Scale", this.Scale);
            ele.SetAttributeValue("Offset", this.Offset);
            ele.SetAttributeValue("start", this.Start);
            ele.SetAttributeValue("AccessProperty", this.AccessProperty);
            ele.SetAttributeValue("AlarmEnable", this.Alarm.AlarmEnable.ToString());
            ele.SetAttributeValue("ArchiveEnable", this.Alarm.ArchiveEnable.ToString());
            ele.SetAttributeValue("SetLimitEnable", this.Alarm.SetLimitEnable.ToString());
            // Uses the same condition as the load path, so an element written with alarms disabled
            // has none of these attributes.
            if (this.Alarm.AlarmEnable)
            {
                ele.SetAttributeValue("AlarmType", this.Alarm.AlarmType.ToString());
                ele.SetAttributeValue("DiscreteAlarmType", this.Alarm.DiscreteAlarmType.ToString());
                ele.SetAttributeValue("DiscreteAlarmPriority", this.Alarm.DiscreteAlarmPriority.ToString());
                // The note strings are converted with ToString(), so each note must be non-null
                // whenever AlarmEnable is true, or this call throws.
                ele.SetAttributeValue("DiscreteAlarmNote", this.Alarm.DiscreteAlarmNote.ToString());
                ele.SetAttributeValue("LoLoAlarmEnable", this.Alarm.LoLoAlarmEnable.ToString());
                ele.SetAttributeValue("LoLoAlarmValue", this.Alarm.LoLoAlarmValue.ToString());
                ele.SetAttributeValue("LoLoAlarmPriority", this.Alarm.LoLoAlarmPriority.ToString());
                ele.SetAttributeValue("LoLoAlarmNote", this.Alarm.LoLoAlarmNote.ToString());
                ele.SetAttributeValue("LowAlarmEnable", this.Alarm.LowAlarmEnable.ToString());
                ele.SetAttributeValue("LowAlarmValue", this.Alarm.LowAlarmValue.ToString());
                ele.SetAttributeValue("LowAlarmPriority", this.Alarm.LowAlarmPriority.ToString());
                ele.SetAttributeValue("LowAlarmNote", this.Alarm.LowAlarmNote.ToString());
                ele.SetAttributeValue("HighAlarmEnable", this.Alarm.HighAlarmEnable.ToString());
                ele.SetAttributeValue("HighAlarmValue", this.Alarm.HighAlarmValue.ToString());
                ele.SetAttributeValue("HighAlarmPriority", this.Alarm.HighAlarmPriority.ToString());
                ele.SetAttributeValue("HighAlarmNote", this.Alarm.HighAlarmNote.ToString());
                ele.SetAttributeValue("HiHiAlarmEnable", this.Alarm.HiHiAlarmEnable.ToString());
                ele.SetAttributeValue("HiHiAlarmValue", this.Alarm.HiHiAlarmValue.ToString());
                ele.SetAttributeValue("HiHiAlarmPriority", this.Alarm.HiHiAlarmPriority.ToString());
                ele.SetAttributeValue("HiHiAlarmNote", this.Alarm.HiHiAlarmNote.ToString());
            }
            // Written only when archiving is enabled, matching the read in LoadByXmlElement.
            if (this.Alarm.ArchiveEnable)
            {
                ele.SetAttributeValue("ArchivePeriod", this.Alarm.ArchivePeriod.ToString());
            }
            if(this.Alarm.SetLimitEnable)
            {
                ele.SetAttributeValue("SetLimitEnable", this.Alarm.SetLimitEnable.ToString());
                ele.SetAttributeValue("SetLimitMax", this.Alarm.SetLimitMax.ToString());
                ele.SetAttributeValue("SetLimitMin", this.Alarm.SetLimitMin.ToString());
            }
            return ele;
        }

        /// <summary>
        /// Returns the base rows followed by this variable's rows. Alarm, archive and limit rows
        /// appear only when their enable flags are set.
        /// </summary>
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            List<NodeClassRenderItem> list = base.GetNodeClassRenders();
            list.Add(new NodeClassRenderItem("变量地址", this.VarAddress));
            list.Add(new NodeClassRenderItem("变量类型", this.VarType.ToString()));
            list.Add(new NodeClassRenderItem("起始地址", this.Start));
            list.Add(new NodeClassRenderItem("缩放系数", this.Scale.ToString()));
            list.Add(new NodeClassRenderItem("常数偏移量", this.Offset.ToString()));
            list.Add(new NodeClassRenderItem("访问属性", this.AccessProperty.ToString()));
            // The null-conditional call gives a null text when no value has been set, instead of
            // throwing.
            list.Add(new NodeClassRenderItem("数值", this.Value?.ToString()));
            if (this.Alarm.AlarmEnable)
            {
                list.Add(new NodeClassRenderItem("是否允许报警", this.Alarm.AlarmEnable ? "允许" : "禁止"));
                // AlarmType true selects analog alarms and false selects discrete alarms, and the
                // branch below follows the same choice.
                list.Add(new NodeClassRenderItem("报警类型", this.Alarm.AlarmType ? "模拟报警" : "离散报警"));
                if (!this.Alarm.AlarmType)
                {
                    // A discrete alarm shows its trigger mode, priority and text, and never the
                    // four analog limits.
                    list.Add(new NodeClassRenderItem("离散触发方式", this.Alarm.DiscreteAlarmType ? "一直触发" : "状态触发"));
                    list.Add(new NodeClassRenderItem("优先级", this.Alarm.DiscreteAlarmPriority.ToString()));
                    list.Add(new NodeClassRenderItem("报警文本", this.Alarm.DiscreteAlarmNote));
                }
                else
                {
                    // For analog alarms, each limit is listed only if enabled, in the order LoLo,
                    // Low, High, HiHi. Several rows share the labels "设定值", "优先级" and "报警文本", so
                    // readers must rely on order to tell them apart.
                    if (this.Alarm.LoLoAlarmEnable)
                    {
                        list.Add(new NodeClassRenderItem("是否允许LoLo报警", this.Alarm.LoLoAlarmEnable ? "允许" : "禁止"));
                        list.Add(new NodeClassRenderItem("设定值", this.Alarm.LoLoAlarmValue.ToString()));
                        list.Add(new NodeClassRenderItem("优先级", this.Alarm.LoLoAlarmPriority.ToString()));
                        list.Add(new NodeClassRenderItem("报警文本", this.Alarm.LoLoAlarmNote));
                    }
                    if (this.Alarm.LowAlarmEnable)
                    {
                        list.Add(new NodeClassRenderItem("是否允许Low报警", this.Alarm.LowAlarmEnable ? "允许" : "禁止"));
                        list.Add(new NodeClassRenderItem("设定值", this.Alarm.LowAlarmValue.ToString()));
                        list.Add(new NodeClassRenderItem("优先级", this.Alarm.LowAlarmPriority.ToString()));
                        list.Add(new NodeClassRenderItem("报警文本", this.Alarm.LowAlarmNote));

                    }
                    if (this.Alarm.HighAlarmEnable)
                    {
                        list.Add(new NodeClassRenderItem("是否允许High报警", this.Alarm.HighAlarmEnable ? "允许" : "禁止"));
                        list.Add(new NodeClassRenderItem("设定值", this.Alarm.HighAlarmValue.ToString()));
                        list.Add(new NodeClassRenderItem("优先级", this.Alarm.HighAlarmPriority.ToString()));
                        list.Add(new NodeClassRenderItem("报警文本", this.Alarm.HighAlarmNote));

                    }
                    if (this.Alarm.HiHiAlarmEnable)
                    {
                        list.Add(new NodeClassRenderItem("是否允许HiHi报警", this.Alarm.HiHiAlarmEnable ? "允许" : "禁止"));
                        list.Add(new NodeClassRenderItem("设定值", this.Alarm.HiHiAlarmValue.ToString()));
                        list.Add(new NodeClassRenderItem("优先级", this.Alarm.HiHiAlarmPriority.ToString()));
                        list.Add(new NodeClassRenderItem("报警文本", this.Alarm.HiHiAlarmNote));
                    }
                }
            }
            if (this.Alarm.ArchiveEnable)
            {
                list.Add(new NodeClassRenderItem("是否允许存档", this.Alarm.ArchiveEnable ? "允许" : "禁止"));
                // Splits ArchivePeriod, in seconds, into hours, minutes and seconds using integer
                // division. For example, 3725 gives 3725/3600 = 1 hour, 3725%3600 = 125 and 125/60
                // = 2 minutes, and 3725%60 = 5 seconds, so it is shown as "1时2分5秒".
                list.Add(new NodeClassRenderItem("存档周期", (this.Alarm.ArchivePeriod / 3600).ToString() + "时" + (this.Alarm.ArchivePeriod % 3600 / 60).ToString() + "分" + (this.Alarm.ArchivePeriod % 60).ToString() + "秒"));
            }
            // The limit rows show SetLimitMax and SetLimitMin as the float's default ToString()
            // text.
            if(this.Alarm.SetLimitEnable)
            {
                list.Add(new NodeClassRenderItem("允许限值设定", this.Alarm.SetLimitEnable ? "允许" : "禁止"));
                list.Add(new NodeClassRenderItem("最大值", this.Alarm.SetLimitMax.ToString()));
                list.Add(new NodeClassRenderItem("最小值", this.Alarm.SetLimitMin.ToString()));
            }
            return list;
        }
    }
}
