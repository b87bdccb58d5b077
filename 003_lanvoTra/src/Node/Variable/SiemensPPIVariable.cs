/*
 * Describes a Siemens PPI variable node and moves it between XML, memory and a list of labelled
 * display rows. LoadByXmlElement and ToXmlElement each call the base version first and then handle
 * this class's attributes, using the same attribute names and the same three flags (AlarmEnable,
 * ArchiveEnable, SetLimitEnable) to decide which alarm groups appear. An element written by
 * ToXmlElement therefore carries exactly the optional groups that LoadByXmlElement will look for.
 * GetNodeClassRenders appends rows to the base list, following the same flags plus AlarmType to
 * pick which alarm rows to show. All three methods read or write the single Alarm object created
 * in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using pelroNex.Common;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Variable
{
    /// <summary>
    /// 西门子变量类
    /// </summary>
    public class SiemensPPIVariable : NodeClass, IXmlConvert
    {
        /// <summary>
        /// 变量
        /// </summary>
        public SiemensPPIVariable()
        {
            // Alarm is created here, before any load, because the loading, saving and rendering
            // methods all use it without a null check.
            Alarm = new AlarmEnitity();
            Name = "Variable";
            Description = "Variable";
            VarAddress = "D0nm";
            NodeType = 100;
            NodeHead = "Variable";
            Type = "Siemens_PPI";
            Start = "0";
            Scale = "1";
            Offset = "0";
            // A new variable starts as a Short value with the 只读 access setting until
            // LoadByXmlElement overwrites these.
            VarType = DataType.Short;
            AccessProperty = ReadWrite.只读;
        }

        /// <summary>
        /// 变量地址
        /// </summary>
        public string VarAddress  { get; set; }
        /// <summary>
        /// 数据类型
        /// </summary>
        public DataType VarType { get; set; }
        /// <summary>
        /// 节点类型
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// 起始地址
        /// </summary>
        public string Start { get; set; }
        /// <summary>
        /// 比列因子
        /// </summary>
        public string Scale { get; set; }
        /// <summary>
        /// 偏移量
        /// </summary>
        public string Offset { get; set; }
        /// <summary>
        /// 当前值
        /// </summary>
        public object Value { get; set; }
        /// <summary>
        /// 读写属性  
        /// </summary>
        public ReadWrite AccessProperty { get; set; }

        /// <summary>
        /// Shared by the loading, saving and rendering methods. LoadByXmlElement fills this
        /// object's fields in place and never replaces it.
        /// </summary>
        public AlarmEnitity Alarm;

        /// <summary>
        /// 从Xml中获取
        /// </summary>
        /// <param name="element"></param>
        public override void LoadByXmlElement(XElement element)
        {
            // The base loader runs first; the assignments below set only this class's own members.
            base.LoadByXmlElement(element);

            // Each attribute is read through Value, so a missing attribute throws a
            // NullReferenceException and aborts the load partway through. Scale, Offset and Start
            // stay as strings and are never parsed to numbers here.
            Type = element.Attribute("Type").Value;
            VarAddress = element.Attribute("VarAddress").Value;
            // Enum names are matched case-insensitively, so "short" and "Short" both load. An
            // unknown name throws an ArgumentException.
            VarType = (DataType)Enum.Parse(typeof(DataType), element.Attribute("VarType").Value, true);
            Scale = element.Attribute("Scale").Value;
            Offset = element.Attribute("Offset").Value;
            Start = element.Attribute("Start").Value;
            // The access setting is stored under the attribute name "Property", not
            // "AccessProperty". ToXmlElement uses the same name.
            AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), element.Attribute("Property").Value, true);

            #region 报警相关

            // These three flags are always required. They decide which of the optional groups
            // below must also be present in the element.
            Alarm.AlarmEnable = bool.Parse(element.Attribute("AlarmEnable").Value);
            Alarm.ArchiveEnable = bool.Parse(element.Attribute("ArchiveEnable").Value);
            Alarm.SetLimitEnable = bool.Parse(element.Attribute("SetLimitEnable").Value);

            // The alarm details are read only when alarms are enabled. Both the discrete and the
            // four threshold groups are read, whatever AlarmType says. When the flag is false,
            // these fields keep whatever values Alarm already held.
            if (Alarm.AlarmEnable)
            {
                Alarm.AlarmType = bool.Parse(element.Attribute("AlarmType").Value);
                Alarm.DiscreteAlarmType = bool.Parse(element.Attribute("DiscreteAlarmType").Value);
                Alarm.DiscreteAlarmPriority = int.Parse(element.Attribute("DiscreteAlarmPriority").Value);
                Alarm.DiscreteAlarmNote = element.Attribute("DiscreteAlarmNote").Value;

                Alarm.LoLoAlarmEnable = bool.Parse(element.Attribute("LoLoAlarmEnable").Value);
                // float.Parse uses the current culture, matching the float ToString calls in
                // ToXmlElement. A file saved under a culture with a comma decimal separator may
                // therefore fail to load under another culture.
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

            // ArchivePeriod is required only when archiving is enabled. It is a count of seconds,
            // as the hour/minute/second split in GetNodeClassRenders shows.
            if (Alarm.ArchiveEnable)
            {
                Alarm.ArchivePeriod = int.Parse(element.Attribute("ArchivePeriod").Value);
            }
            // Both limits are read together and only when limit checking is enabled.
            if (Alarm.SetLimitEnable)
            {
                Alarm.SetLimitMax = float.Parse(element.Attribute("SetLimitMax").Value);
                Alarm.SetLimitMin = float.Parse(element.Attribute("SetLimitMin").Value);
            }

            #endregion

        }
        /// <summary>
        /// 转换成XML
        /// </summary>
        /// <returns></returns>
        public override XElement ToXmlElement()
        {
            // Attributes are added to the base element, so the base's attributes come first and
            // the names here must not clash with them.
            XElement xElement = base.ToXmlElement();

            xElement.SetAttributeValue("Type", Type);
            xElement.SetAttributeValue("VarAddress", VarAddress);
            // SetAttributeValue stores the enum's name text, which Enum.Parse in LoadByXmlElement
            // reads back.
            xElement.SetAttributeValue("VarType", VarType);
            xElement.SetAttributeValue("Scale", Scale);
            xElement.SetAttributeValue("Offset", Offset);
            xElement.SetAttributeValue("Start", Start);
            xElement.SetAttributeValue("Property", AccessProperty);
            #region 报警相关

            // bool.ToString gives "True" or "False", which bool.Parse accepts on reload.
            xElement.SetAttributeValue("AlarmEnable", Alarm.AlarmEnable.ToString());
            xElement.SetAttributeValue("ArchiveEnable", Alarm.ArchiveEnable.ToString());
            xElement.SetAttributeValue("SetLimitEnable", Alarm.SetLimitEnable.ToString());

            // This uses the same gate as the load, so a disabled alarm leaves no detail attributes
            // and the reload does not look for them.
            if (Alarm.AlarmEnable)
            {
                xElement.SetAttributeValue("AlarmType", Alarm.AlarmType.ToString());
                xElement.SetAttributeValue("DiscreteAlarmType", Alarm.DiscreteAlarmType.ToString());
                xElement.SetAttributeValue("DiscreteAlarmPriority", Alarm.DiscreteAlarmPriority.ToString());
                // The note strings have ToString called on them, so a null note throws a
                // NullReferenceException here. Every note must be non-null whenever alarms are
                // enabled.
                xElement.SetAttributeValue("DiscreteAlarmNote", Alarm.DiscreteAlarmNote.ToString());

                xElement.SetAttributeValue("LoLoAlarmEnable", Alarm.LoLoAlarmEnable.ToString());
                // Floats are formatted with the current culture, mirroring float.Parse on load.
                xElement.SetAttributeValue("LoLoAlarmValue", Alarm.LoLoAlarmValue.ToString());
                xElement.SetAttributeValue("LoLoAlarmPriority", Alarm.LoLoAlarmPriority.ToString());
                xElement.SetAttributeValue("LoLoAlarmNote", Alarm.LoLoAlarmNote.ToString());

                xElement.SetAttributeValue("LowAlarmEnable", Alarm.LowAlarmEnable.ToString());
                xElement.SetAttributeValue("LowAlarmValue", Alarm.LowAlarmValue.ToString());
                xElement.SetAttributeValue("LowAlarmPriority", Alarm.LowAlarmPriority.ToString());
                xElement.SetAttributeValue("LowAlarmNote", Alarm.LowAlarmNote.ToString());

                xElement.SetAttributeValue("HighAlarmEnable", Alarm.HighAlarmEnable.ToString());
                xElement.SetAttributeValue("HighAlarmValue", Alarm.HighAlarmValue.ToString());
                xElement.SetAttributeValue("HighAlarmPriority", Alarm.HighAlarmPriority.ToString());
                xElement.SetAttributeValue("HighAlarmNote", Alarm.HighAlarmNote.ToString());

                xElement.SetAttributeValue("HiHiAlarmEnable", Alarm.HiHiAlarmEnable.ToString());
                xElement.SetAttributeValue("HiHiAlarmValue", Alarm.HiHiAlarmValue.ToString());
                xElement.SetAttributeValue("HiHiAlarmPriority", Alarm.HiHiAlarmPriority.ToString());
                xElement.SetAttributeValue("HiHiAlarmNote", Alarm.HiHiAlarmNote.ToString());
            }

            if (Alarm.ArchiveEnable)
            {
                // Written as a plain integer number of seconds.
                xElement.SetAttributeValue("ArchivePeriod", Alarm.ArchivePeriod.ToString());
            }
            // The limits are written only when enabled, matching the conditional read in
            // LoadByXmlElement.
            if (Alarm.SetLimitEnable)
            {
                xElement.SetAttributeValue("SetLimitEnable", Alarm.SetLimitEnable.ToString());
                xElement.SetAttributeValue("SetLimitMax", Alarm.SetLimitMax.ToString());
                xElement.SetAttributeValue("SetLimitMin", Alarm.SetLimitMin.ToString());
            }

            #endregion

            return xElement;
        }




        /// <summary>
        /// Returns the base rows followed by this variable's label/value pairs for display. The
        /// rows depend on the alarm flags at the moment of the call.
        /// </summary>
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            List<NodeClassRenderItem> nodeClassRenders = base.GetNodeClassRenders();
            nodeClassRenders.Add(new NodeClassRenderItem("变量地址", VarAddress));
            nodeClassRenders.Add(new NodeClassRenderItem("数据类型", VarType.ToString()));
            nodeClassRenders.Add(new NodeClassRenderItem("比列因子", Scale.ToString()));
            nodeClassRenders.Add(new NodeClassRenderItem("偏移量", Offset.ToString()));
            nodeClassRenders.Add(new NodeClassRenderItem("起始地址", Start));
            nodeClassRenders.Add(new NodeClassRenderItem("读写属性", AccessProperty.ToString()));
            // The null-conditional gives a null row value when no Value has been assigned yet,
            // instead of throwing.
            nodeClassRenders.Add(new NodeClassRenderItem("变量值", Value?.ToString()));
            #region 报警属性
            // No alarm rows appear at all when alarms are disabled, even though the detail fields
            // may still hold values.
            if (Alarm.AlarmEnable)
            {
                nodeClassRenders.Add(new NodeClassRenderItem("使能报警",
                        Alarm.AlarmEnable ? "开启" : "关闭"));

                nodeClassRenders.Add(new NodeClassRenderItem("报警类型",
                      Alarm.AlarmType ? "模拟报警" : "离散报警"));

                // A false AlarmType means discrete: only the discrete state, priority and note are
                // shown. A true AlarmType shows the four threshold levels instead.
                if (!Alarm.AlarmType)
                {
                    nodeClassRenders.Add(new NodeClassRenderItem("报警状态",
                       Alarm.DiscreteAlarmType ? "True" : "False"));
                    nodeClassRenders.Add(new NodeClassRenderItem("报警优先级",
                       Alarm.DiscreteAlarmPriority.ToString()));
                    nodeClassRenders.Add(new NodeClassRenderItem("消息描述",
                       Alarm.DiscreteAlarmNote));
                }
                else
                {
                    // Each threshold level adds its four rows only when its own enable flag is
                    // set. For example, with only HighAlarmEnable set, just the four HI rows are
                    // added.
                    if (Alarm.LoLoAlarmEnable)
                    {
                        nodeClassRenders.Add(new NodeClassRenderItem("LO-LO报警",
                             Alarm.LoLoAlarmEnable ? "开启" : "关闭"));
                        nodeClassRenders.Add(new NodeClassRenderItem("LO-LO判断值",
                             Alarm.LoLoAlarmValue.ToString()));
                        nodeClassRenders.Add(new NodeClassRenderItem("LO-LO优先级",
                             Alarm.LoLoAlarmPriority.ToString()));
                        nodeClassRenders.Add(new NodeClassRenderItem("LO-LO消息描述",
                             Alarm.LoLoAlarmNote));
                    }

                    if (Alarm.LowAlarmEnable)
                    {
                        nodeClassRenders.Add(new NodeClassRenderItem("LO报警",
                             Alarm.LowAlarmEnable ? "开启" : "关闭"));
                        nodeClassRenders.Add(new NodeClassRenderItem("LO判断值",
                             Alarm.LowAlarmValue.ToString()));
                        nodeClassRenders.Add(new NodeClassRenderItem("LO优先级",
                             Alarm.LowAlarmPriority.ToString()));
                        nodeClassRenders.Add(new NodeClassRenderItem("LO消息描述",
                             Alarm.LowAlarmNote));
                    }

                    if (Alarm.HighAlarmEnable)
                    {
                        nodeClassRenders.Add(new NodeClassRenderItem("HI报警",
                             Alarm.HighAlarmEnable ? "开启" : "关闭"));
                        nodeClassRenders.Add(new NodeClassRenderItem("HI判断值",
                             Alarm.HighAlarmValue.ToString()));
                        nodeClassRenders.Add(new NodeClassRenderItem("HI优先级",
                             Alarm.HighAlarmPriority.ToString()));
                        nodeClassRenders.Add(new NodeClassRenderItem("HI消息描述",
                             Alarm.HighAlarmNote));
                    }

                    if (Alarm.HiHiAlarmEnable)
                    {
                        nodeClassRenders.Add(new NodeClassRenderItem("HI-HI报警",
                             Alarm.HiHiAlarmEnable ? "开启" : "关闭"));
                        nodeClassRenders.Add(new NodeClassRenderItem("HI-HI判断值",
                             Alarm.HiHiAlarmValue.ToString()));
                        nodeClassRenders.Add(new NodeClassRenderItem("HI-HI优先级",
                             Alarm.HiHiAlarmPriority.ToString()));
                        nodeClassRenders.Add(new NodeClassRenderItem("HI-HI消息描述",
                             Alarm.HiHiAlarmNote));
                    }
                }
            }

            // The archive rows appear only when archiving is enabled.
            if (Alarm.ArchiveEnable)
            {
                nodeClassRenders.Add(new NodeClassRenderItem("归档报警",
                  Alarm.ArchiveEnable ? "开启" : "关闭"));
                // Splits the seconds into hours, minutes and seconds using integer division. For
                // example, 3725 gives 3725/3600 = 1 hour, (3725 % 3600)/60 = 125/60 = 2 minutes,
                // and 3725 % 60 = 5 seconds, displayed as "1时2分5秒".
                nodeClassRenders.Add(new NodeClassRenderItem("归档周期",
              (Alarm.ArchivePeriod / 3600).ToString() + "时" +
              ((Alarm.ArchivePeriod % 3600) / 60).ToString() + "分" +
              (Alarm.ArchivePeriod % 60).ToString() + "秒"));
            }
            // The limit rows are shown only when limit checking is enabled, using the floats'
            // default formatting.
            if (Alarm.SetLimitEnable)
            {
                nodeClassRenders.Add(new NodeClassRenderItem("设限报警",
                 Alarm.SetLimitEnable ? "开启" : "关闭"));
                nodeClassRenders.Add(new NodeClassRenderItem("设限上限",
                Alarm.SetLimitMax.ToString()));
                nodeClassRenders.Add(new NodeClassRenderItem("设限下限",
                Alarm.SetLimitMin.ToString()));
            }
            #endregion
            // The returned list is the same list obtained from the base call, with this class's
            // rows appended in the order added.
            return nodeClassRenders;
        }
    }
}
