/*
 * Represents one FXLink variable node as a set of address, type, scaling, access and alarm
 * settings, and moves those settings between an XElement and the node. LoadByXmlElement and
 * ToXmlElement both call the NodeClass base first, then handle this node's own attributes, and
 * both use the same flags to decide which alarm, archive and limit attributes are present. A file
 * written by ToXmlElement therefore has exactly the attributes LoadByXmlElement goes on to read.
 * GetNodeClassRenders builds the display rows from the same state, including the runtime Value,
 * which is not written to or read from XML. The Alarm object is created with the node and is
 * filled in place on load.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Linq;
using pelroNex.Common;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Variable
{
    public class FXLinkVariable : NodeClass, IXmlConvert
    {
        /// <summary>
        /// Gives a new node usable defaults, so ToXmlElement can write every always-present
        /// attribute before anything is loaded; Start, Scale and Offset are kept as text and are
        /// not parsed anywhere in this class.
        /// </summary>
        public FXLinkVariable()
        {
            this.Name = "NewFXLinkVariable";
            this.Description = "Note";
            this.VarAddress = "DB1.0";
            this.NodeType = 100;
            this.NodeHead = "FXLink";

            this.Type = "FXLinkVar";
            this.Start = "0";
            this.Scale = "1";
            this.Offset = "0";


            VarType = DataType.Float;
            AccessProperty = ReadWrite.只读;
        }

        #region 变量

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string varAddress;
        /// <summary>
        /// 变量地址
        /// </summary>
        public string VarAddress
        {
            get { return this.varAddress; }
            set { this.varAddress = value; }
        }


        /// <summary>
        /// Stored as a DataType enum; in XML it is written by member name and read back by
        /// Enum.Parse ignoring case.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataType varType;
        /// <summary>
        /// 变量类型
        /// </summary>
        public DataType VarType
        {
            get { return this.varType; }
            set { this.varType = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string type;
        public string Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string start;
        public string Start
        {
            get { return this.start; }
            set { this.start = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string scale;

        public string Scale
        {
            get { return this.scale; }
            set { this.scale = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string offset;

        public string Offset
        {
            get { return this.offset; }
            set { this.offset = value; }
        }


        /// <summary>
        /// Holds the current runtime value only; neither XML method touches it, so it is lost on a
        /// save and load round trip.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object value;

        public object Value
        {
            get { return this.value; }
            set { this.value = value; }
        }


        /// <summary>
        /// Written to XML by member name and parsed back ignoring case, like VarType.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ReadWrite accessProperty;
        /// <summary>
        /// 访问权限
        /// </summary>
        public ReadWrite AccessProperty
        {
            get { return this.accessProperty; }
            set { this.accessProperty = value; }
        }

        /// <summary>
        /// 报警属性
        /// </summary>
        public AlarmEnitity Alarm = new AlarmEnitity();

        #endregion


        #region 重载函数

        /// <summary>
        /// Reads the node back in the same order ToXmlElement writes it; every attribute it reads
        /// must be present, because a missing one makes Attribute return null and the following
        /// .Value throws.
        /// </summary>
        public override void LoadByXmlElement(XElement element)
        {
            // The base call runs first so shared node fields are loaded before this node's own
            // attributes.
            base.LoadByXmlElement(element);
            Type = element.Attribute("Type").Value;
            VarAddress = element.Attribute("VarAddress").Value;
            // Enum.Parse with ignoreCase true, so "float" and "Float" both map to DataType.Float;
            // an unknown name throws.
            VarType = (DataType)Enum.Parse(typeof(DataType), element.Attribute("VarType").Value, true);
            Scale = element.Attribute("Scale").Value;
            Offset = element.Attribute("Offset").Value;
            Start = element.Attribute("Start").Value;
            AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), element.Attribute("AccessProperty").Value, true);

            // The three flags are always read, since they decide which of the optional groups
            // below exist in the element.
            Alarm.AlarmEnable = bool.Parse(element.Attribute("AlarmEnable").Value);
            Alarm.ArchiveEnable = bool.Parse(element.Attribute("ArchiveEnable").Value);
            Alarm.SetLimitEnable = bool.Parse(element.Attribute("SetLimitEnable").Value);

            // The alarm group is read only when AlarmEnable is true; when it is false, the
            // existing values in Alarm are left unchanged rather than reset.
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

            // ArchivePeriod is written only when archiving is on, so it is read only under the
            // same flag.
            if (Alarm.ArchiveEnable)
            {
                Alarm.ArchivePeriod = int.Parse(element.Attribute("ArchivePeriod").Value);
            }

            // The limit pair is optional on the same terms as ArchivePeriod; both values are
            // required once the flag is true.
            if (Alarm.SetLimitEnable)
            {
                Alarm.SetLimitMax = float.Parse(element.Attribute("SetLimitMax").Value);
                Alarm.SetLimitMin = float.Parse(element.Attribute("SetLimitMin").Value);
            }

        }

        /// <summary>
        /// Builds on the base element and adds this node's attributes, leaving out any optional
        /// group whose flag is false, so the output matches what LoadByXmlElement expects.
        /// </summary>
        public override XElement ToXmlElement()
        {
            XElement element = base.ToXmlElement();

            element.SetAttributeValue("Type", this.Type);
            element.SetAttributeValue("VarAddress", this.VarAddress);

            // Enums are passed directly and end up as their member names, which the ignore-case
            // Enum.Parse on load accepts.
            element.SetAttributeValue("VarType", this.VarType);
            element.SetAttributeValue("Scale", this.Scale);
            element.SetAttributeValue("Offset", this.Offset);
            element.SetAttributeValue("Start", this.Start);
            element.SetAttributeValue("AccessProperty", this.AccessProperty);

            // Numbers and booleans are written with ToString and read back with Parse under the
            // current culture, so a decimal float such as 1.5 only round-trips when both sides run
            // under the same culture settings.
            element.SetAttributeValue("AlarmEnable", this.Alarm.AlarmEnable.ToString());
            element.SetAttributeValue("ArchiveEnable", this.Alarm.ArchiveEnable.ToString());
            element.SetAttributeValue("SetLimitEnable", this.Alarm.SetLimitEnable.ToString());

            // All four threshold groups and the discrete settings are written whenever alarms are
            // on, even if a particular threshold is disabled, because loading reads every one of
            // them under this flag.
            if (Alarm.AlarmEnable)
            {
                element.SetAttributeValue("AlarmType", this.Alarm.AlarmType.ToString());

                element.SetAttributeValue("DiscreteAlarmType", this.Alarm.DiscreteAlarmType.ToString());
                element.SetAttributeValue("DiscreteAlarmPriority", this.Alarm.DiscreteAlarmPriority.ToString());
                element.SetAttributeValue("DiscreteAlarmNote", this.Alarm.DiscreteAlarmNote.ToString());

                element.SetAttributeValue("LoLoAlarmEnable", this.Alarm.LoLoAlarmEnable.ToString());
                // Each threshold is written as four attributes: enable, value, priority and note.
                element.SetAttributeValue("LoLoAlarmValue", this.Alarm.LoLoAlarmValue.ToString());
                element.SetAttributeValue("LoLoAlarmPriority", this.Alarm.LoLoAlarmPriority.ToString());
                element.SetAttributeValue("LoLoAlarmNote", this.Alarm.LoLoAlarmNote.ToString());

                element.SetAttributeValue("LowAlarmEnable", this.Alarm.LowAlarmEnable.ToString());
                element.SetAttributeValue("LowAlarmValue", this.Alarm.LowAlarmValue.ToString());
                element.SetAttributeValue("LowAlarmPriority", this.Alarm.LowAlarmPriority.ToString());
                element.SetAttributeValue("LowAlarmNote", this.Alarm.LowAlarmNote.ToString());

                element.SetAttributeValue("HighAlarmEnable", this.Alarm.HighAlarmEnable.ToString());
                element.SetAttributeValue("HighAlarmValue", this.Alarm.HighAlarmValue.ToString());
                element.SetAttributeValue("HighAlarmPriority", this.Alarm.HighAlarmPriority.ToString());
                element.SetAttributeValue("HighAlarmNote", this.Alarm.HighAlarmNote.ToString());

                element.SetAttributeValue("HiHiAlarmEnable", this.Alarm.HiHiAlarmEnable.ToString());
                element.SetAttributeValue("HiHiAlarmValue", this.Alarm.HiHiAlarmValue.ToString());
                element.SetAttributeValue("HiHiAlarmPriority", this.Alarm.HiHiAlarmPriority.ToString());
                element.SetAttributeValue("HiHiAlarmNote", this.Alarm.HiHiAlarmNote.ToString());

            }

            if (Alarm.ArchiveEnable)
            {
                element.SetAttributeValue("ArchivePeriod", this.Alarm.ArchivePeriod.ToString());
            }

            // SetLimitEnable is set again here with the same value that was written above, so the
            // attribute keeps that value.
            if (Alarm.SetLimitEnable)
            {
                element.SetAttributeValue("SetLimitEnable", this.Alarm.SetLimitEnable.ToString());
                element.SetAttributeValue("SetLimitMax", this.Alarm.SetLimitMax.ToString());
                element.SetAttributeValue("SetLimitMin", this.Alarm.SetLimitMin.ToString());
            }

            return element;
        }

        /// <summary>
        /// Extends the base row list with this node's rows in a fixed order: the basic fields
        /// first, then the alarm, archive and limit sections, each only when its flag is set.
        /// </summary>
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            // The base rows come first, so this node's rows always follow the shared node rows.
            List<NodeClassRenderItem> list = base.GetNodeClassRenders();

            list.Add(new NodeClassRenderItem("地址", VarAddress));
            list.Add(new NodeClassRenderItem("类型", VarType.ToString()));
            list.Add(new NodeClassRenderItem("起点", Start));
            list.Add(new NodeClassRenderItem("比例", Scale.ToString()));
            list.Add(new NodeClassRenderItem("常量", Offset.ToString()));
            list.Add(new NodeClassRenderItem("权限", AccessProperty.ToString()));
            // A null Value gives a null text for the row instead of throwing.
            list.Add(new NodeClassRenderItem("值", Value?.ToString()));

            #region 报警
            #region 报警类型

            // Because this block only runs when AlarmEnable is true, the conditional on the next
            // row always picks its first text; the same holds for each nested enable check below.
            if (Alarm.AlarmEnable)
            {
                list.Add(new NodeClassRenderItem("报警", Alarm.AlarmEnable ? "激活" : "关闭"));
                // AlarmType chooses between the analog threshold rows and the discrete rows; only
                // one of the two branches is shown.
                list.Add(new NodeClassRenderItem("", Alarm.AlarmType ? "模拟" : "离散"));
                // The discrete branch shows whether the discrete alarm is inverted, plus its
                // priority and note.
                if (Alarm.AlarmType == false)
                {
                    list.Add(new NodeClassRenderItem("", Alarm.DiscreteAlarmType ? "取反" : "不变"));
                    list.Add(new NodeClassRenderItem("等级", Alarm.DiscreteAlarmPriority.ToString()));
                    list.Add(new NodeClassRenderItem("消息", Alarm.DiscreteAlarmNote));
                }
                else
                {
                    // In the analog branch, each of the four thresholds adds its four rows only
                    // when that threshold is enabled, so turning them all off leaves just the
                    // header rows.
                    if (Alarm.LoLoAlarmEnable)
                    {
                        list.Add(new NodeClassRenderItem("双低", Alarm.LoLoAlarmEnable ? "激活" : "关闭"));
                        list.Add(new NodeClassRenderItem("设定", Alarm.LoLoAlarmValue.ToString()));
                        list.Add(new NodeClassRenderItem("等级", Alarm.LoLoAlarmPriority.ToString()));
                        list.Add(new NodeClassRenderItem("消息", Alarm.LoLoAlarmNote));
                    }

                    if (Alarm.LowAlarmEnable)
                    {
                        list.Add(new NodeClassRenderItem("低限", Alarm.LowAlarmEnable ? "激活" : "关闭"));
                        list.Add(new NodeClassRenderItem("设定", Alarm.LowAlarmValue.ToString()));
                        list.Add(new NodeClassRenderItem("等级", Alarm.LowAlarmPriority.ToString()));
                        list.Add(new NodeClassRenderItem("消息", Alarm.LowAlarmNote));
                    }

                    if (Alarm.HighAlarmEnable)
                    {
                        list.Add(new NodeClassRenderItem("高限", Alarm.HighAlarmEnable ? "激活" : "关闭"));
                        list.Add(new NodeClassRenderItem("设定", Alarm.HighAlarmValue.ToString()));
                        list.Add(new NodeClassRenderItem("等级", Alarm.HighAlarmPriority.ToString()));
                        list.Add(new NodeClassRenderItem("消息", Alarm.HighAlarmNote));
                    }

                    if (Alarm.HiHiAlarmEnable)
                    {
                        list.Add(new NodeClassRenderItem("双高", Alarm.HiHiAlarmEnable ? "激活" : "关闭"));
                        list.Add(new NodeClassRenderItem("设定", Alarm.HiHiAlarmValue.ToString()));
                        list.Add(new NodeClassRenderItem("等级", Alarm.HiHiAlarmPriority.ToString()));
                        list.Add(new NodeClassRenderItem("消息", Alarm.HiHiAlarmNote));
                    }
                }
            }

            // The archive section is shown only when archiving is on, and is independent of
            // AlarmEnable.
            if (Alarm.ArchiveEnable)
            {
                list.Add(new NodeClassRenderItem("历史", Alarm.ArchiveEnable ? "激活" : "关闭"));
                // ArchivePeriod is treated as seconds and split into hours, minutes and seconds;
                // for example, 3725 gives 3725/3600 = 1, 3725%3600/60 = 2 and 3725%60 = 5, which
                // shows as "1H2M5S".
                list.Add(new NodeClassRenderItem("周期", (Alarm.ArchivePeriod / 3600).ToString() + "H" + (Alarm.ArchivePeriod % 3600 / 60).ToString() + "M" + (Alarm.ArchivePeriod % 60).ToString() + "S"));
            }

            // The limit rows appear only when SetLimitEnable is true, showing the max value first
            // and then the min.
            if (Alarm.SetLimitEnable)
            {
                list.Add(new NodeClassRenderItem("限值", Alarm.SetLimitEnable ? "激活" : "关闭"));
                list.Add(new NodeClassRenderItem("最大", Alarm.SetLimitMax.ToString()));
                list.Add(new NodeClassRenderItem("最小", Alarm.SetLimitMin.ToString()));
            }
            #endregion
            #endregion

            // The returned list is the one from the base call with this node's rows added to its
            // end.
            return list;

        }
        #endregion
    }
}
