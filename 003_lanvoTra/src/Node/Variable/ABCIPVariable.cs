/*
 * Holds the configuration of one AB PLC variable node: its address, data type, engineering scale
 * and offset, access mode, current value, and an Alarm object with alarm, archive and manual-limit
 * settings. LoadByXmlElement reads back the attributes that ToXmlElement writes, and both first
 * hand the shared node attributes to the NodeClass base. The alarm-detail, archive-period and
 * limit attributes are written and read only when their matching enable flag is true, so the three
 * flags are handled before the details they gate. GetNodeClassRenders turns the same state into
 * label/value rows for display, gated by the same flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Linq;
using pelroNex.Common;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Variable
{
    /// <summary>
    /// AB PLC IP通信变量
    /// </summary>
    public class ABCIPVariable : NodeClass, IXmlConvert
    {
        /// <summary>
        /// 用于批量读取PLC数据时使用的分组变量
        /// </summary>
        public List<ABCIPVariable> varList;

        /// <summary>                                                                   
        /// 变量访问地址
        /// </summary>
        public string VarAddress { get; set; }
        /// <summary>
        /// 变量的数据类型
        /// </summary>
        public ComplexDataType VarType { get; set; }
        /// <summary>
        /// 变量的数据工程类型
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// 变量的数据工程量转换系数
        /// </summary>
        public string Scale { get; set; }
        /// <summary>
        /// 变量的数据工程量转换偏移
        /// </summary>
        public string Offset { get; set; }
        /// <summary>
        /// 变量的当前值
        /// </summary>
        public object Value { get; set; }
        /// <summary>
        /// 变量的读写属性
        /// </summary>
        public ReadWrite AccessProperty { get; set; }
        /// <summary>
        /// Holds the alarm, archive and manual-limit settings; the constructor creates it so load
        /// and save can set its members without a null check.
        /// </summary>
        public AlarmEnitity Alarm;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ABCIPVariable()
        {
            //初始化各个变量
            varList = new List<ABCIPVariable>();
            // Alarm must exist before LoadByXmlElement runs, because loading writes straight into
            // its members.
            Alarm = new AlarmEnitity();
            Name = "新建变量";
            Description = "";
            NodeType = 100;
            NodeHead = "VAR";
            Type = "Levl";
            // Scale and Offset are kept as text; this class never parses them, so whatever string
            // is set is displayed and saved unchanged.
            Scale = "1";
            Offset = "0";
            VarType = ComplexDataType.Int;
            AccessProperty = ReadWrite.只读;
        }

        /// <summary>
        /// 从Xml元素加载该变量节点配置对象
        /// </summary>
        /// <param name="element"></param>
        public override void LoadByXmlElement(XElement element)
        {
            // The base class loads the shared node attributes first; the lines below add only the
            // variable-specific ones.
            base.LoadByXmlElement(element);
            // Type, VarType, Scale, Offset and AccessProperty are required: a missing attribute
            // gives null and .Value then throws. VarAddress alone uses ?. and becomes null when
            // absent.
            this.Type = element.Attribute("Type").Value;
            this.VarAddress = element.Attribute("VarAddress")?.Value;
            // Enum.Parse ignores case here, so "int" and "Int" both work; an unknown name throws
            // ArgumentException.
            this.VarType = (ComplexDataType)Enum.Parse(typeof(ComplexDataType), element.Attribute("VarType").Value, true);
            this.Scale = element.Attribute("Scale").Value;
            this.Offset = element.Attribute("Offset").Value;
            this.AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), element.Attribute("AccessProperty").Value, true);

            // These three flags are read unconditionally because ToXmlElement always writes them,
            // and they decide which later attributes must be present.
            this.Alarm.AlarmEnable = bool.Parse(element.Attribute("AlarmEnable").Value);
            this.Alarm.ArchiveEnable = bool.Parse(element.Attribute("ArchiveEnable").Value);
            this.Alarm.SetLimitEnable = bool.Parse(element.Attribute("SetLimitEnable").Value);
            // When AlarmEnable is false none of the alarm details are read, so those Alarm members
            // keep whatever values they already had.
            if (this.Alarm.AlarmEnable)
            {
                // The discrete settings and all four limit levels are read whatever AlarmType
                // says, because ToXmlElement writes all of them whenever alarms are enabled.
                this.Alarm.AlarmType = bool.Parse(element.Attribute("AlarmType").Value);
                this.Alarm.DiscreteAlarmType = bool.Parse(element.Attribute("DiscreteAlarmType").Value);
                this.Alarm.DiscreteAlarmPriority = int.Parse(element.Attribute("DiscreteAlarmPriority").Value);
                this.Alarm.DiscreteAlarmNote = element.Attribute("DiscreteAlarmNote").Value;
                
                this.Alarm.LoLoAlarmEnable = bool.Parse(element.Attribute("LoLoAlarmEnable").Value);
                // float.Parse and int.Parse throw FormatException on text that is not a number,
                // which aborts the rest of the load.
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
            if (this.Alarm.ArchiveEnable)
            {
                // ArchivePeriod is a count of seconds; GetNodeClassRenders splits it into hours,
                // minutes and seconds.
                this.Alarm.ArchivePeriod = int.Parse(element.Attribute("ArchivePeriod").Value);
            }
            if (this.Alarm.SetLimitEnable)
            {
                // Both bounds are read only when manual limits are enabled, mirroring the write
                // side.
                this.Alarm.SetLimitMax = float.Parse(element.Attribute("SetLimitMax").Value);
                this.Alarm.SetLimitMin = float.Parse(element.Attribute("SetLimitMin").Value);
            }
        }

        /// <summary>
        /// 将该变量节点配置对象转为XElement对象
        /// </summary>
        /// <returns></returns>
        public override XElement ToXmlElement()
        {
            // Attributes are added onto the element the base class built; SetAttributeValue
            // replaces an attribute of the same name and removes it when the value is null, so a
            // null VarAddress leaves no attribute, which the ?. read handles.
            XElement element = base.ToXmlElement();
            element.SetAttributeValue("VarAddress", VarAddress);
            element.SetAttributeValue("Type", Type);
            // The enum value is written by its member name, which the case-insensitive Enum.Parse
            // in LoadByXmlElement reads back.
            element.SetAttributeValue("VarType", VarType);
            element.SetAttributeValue("Scale", Scale);
            element.SetAttributeValue("Offset", Offset);
            element.SetAttributeValue("AccessProperty", AccessProperty);

            // Booleans are written as "True" or "False", which bool.Parse accepts on load.
            element.SetAttributeValue("AlarmEnable", this.Alarm.AlarmEnable.ToString());
            element.SetAttributeValue("ArchiveEnable", this.Alarm.ArchiveEnable.ToString());
            element.SetAttributeValue("SetLimitEnable", this.Alarm.SetLimitEnable.ToString());
            // Every alarm detail is written when alarms are on, including levels whose own enable
            // flag is false, so loading always finds all of them.
            if (this.Alarm.AlarmEnable)
            {
                element.SetAttributeValue("AlarmType", this.Alarm.AlarmType.ToString());

                element.SetAttributeValue("DiscreteAlarmType", this.Alarm.DiscreteAlarmType.ToString());
                element.SetAttributeValue("DiscreteAlarmPriority", this.Alarm.DiscreteAlarmPriority.ToString());
                element.SetAttributeValue("DiscreteAlarmNote", this.Alarm.DiscreteAlarmNote.ToString());

                element.SetAttributeValue("LoLoAlarmEnable", this.Alarm.LoLoAlarmEnable.ToString());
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
            if (this.Alarm.ArchiveEnable)
            {
                // Written only when archiving is on, matching the conditional read in
                // LoadByXmlElement.
                element.SetAttributeValue("ArchivePeriod", this.Alarm.ArchivePeriod.ToString());
            }
            if (this.Alarm.SetLimitEnable)
            {
                // This replaces the SetLimitEnable attribute already set above with the same
                // value, so the element still carries it only once.
                element.SetAttributeValue("SetLimitEnable", this.Alarm.SetLimitEnable.ToString());
                element.SetAttributeValue("SetLimitMax", this.Alarm.SetLimitMax.ToString());
                element.SetAttributeValue("SetLimitMin", this.Alarm.SetLimitMin.ToString());
            }
            return element;
        }

        /// <summary>
        /// 获取该变量节点配置对象的显示列表
        /// </summary>
        /// <returns></returns>
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            // Starts from the base class rows so the shared node fields appear before the
            // variable-specific ones.
            List<NodeClassRenderItem> list = base.GetNodeClassRenders();
            list.Add(new NodeClassRenderItem("变量地址", this.VarAddress));
            list.Add(new NodeClassRenderItem("变量类型", this.VarType.ToString()));
            list.Add(new NodeClassRenderItem("变量比例", this.Scale.ToString()));
            list.Add(new NodeClassRenderItem("变量偏移", this.Offset.ToString()));
            list.Add(new NodeClassRenderItem("访问属性", this.AccessProperty.ToString()));
            // Value stays null until something assigns it, and ?. then passes null instead of
            // throwing.
            list.Add(new NodeClassRenderItem("当前值", this.Value?.ToString()));

            if (this.Alarm.AlarmEnable)
            {
                // Inside this block AlarmEnable is true, so this row always shows the first text.
                list.Add(new NodeClassRenderItem("报警模式", this.Alarm.AlarmEnable ? "使用报警及归档功能" : "不设置报警及归档功能"));
                list.Add(new NodeClassRenderItem("设限模式", this.Alarm.AlarmType ? "模拟量设限异常报警" : "开关量异常报警"));

                // AlarmType false selects the discrete on/off alarm rows; true selects the analog
                // limit rows below.
                if (!this.Alarm.AlarmType)
                {
                    // DiscreteAlarmType true is shown as an alarm on a change from 0 to 1, false
                    // as an alarm on a change from 1 to 0.
                    list.Add(new NodeClassRenderItem("报警类型", this.Alarm.DiscreteAlarmType ? "0变1异常" : "1变0异常"));
                    list.Add(new NodeClassRenderItem("报警优先级", this.Alarm.DiscreteAlarmPriority.ToString()));
                    list.Add(new NodeClassRenderItem("报警说明", this.Alarm.DiscreteAlarmNote));
                }
                else
                {
                    // Each limit level adds its four rows only when that level is enabled. The
                    // labels repeat from level to level, so the levels are told apart only by
                    // their order: LoLo, Low, High, HiHi.
                    if(this.Alarm.LoLoAlarmEnable)
                    {
                        list.Add(new NodeClassRenderItem("报警类型", this.Alarm.LoLoAlarmEnable ? "使用报警及归档功能" : "不设置报警及归档功能"));
                        list.Add(new NodeClassRenderItem("设限数值", this.Alarm.LoLoAlarmValue.ToString()));
                        list.Add(new NodeClassRenderItem("报警优先级", this.Alarm.LoLoAlarmPriority.ToString() ));
                        list.Add(new NodeClassRenderItem("报警说明", this.Alarm.LoLoAlarmNote ));
                    }
                    if (this.Alarm.LowAlarmEnable)
                    {
                        list.Add(new NodeClassRenderItem("报警类型", this.Alarm.LowAlarmEnable ? "使用报警及归档功能" : "不设置报警及归档功能"));
                        list.Add(new NodeClassRenderItem("设限数值", this.Alarm.LowAlarmValue.ToString()));
                        list.Add(new NodeClassRenderItem("报警优先级", this.Alarm.LowAlarmPriority.ToString()));
                        list.Add(new NodeClassRenderItem("报警说明", this.Alarm.LowAlarmNote ));
                    }
                    if (this.Alarm.HighAlarmEnable)
                    {
                        list.Add(new NodeClassRenderItem("报警类型", this.Alarm.HighAlarmEnable ? "使用报警及归档功能" : "不设置报警及归档功能"));
                        list.Add(new NodeClassRenderItem("设限数值", this.Alarm.HighAlarmValue.ToString()));
                        list.Add(new NodeClassRenderItem("报警优先级", this.Alarm.HighAlarmPriority.ToString()));
                        list.Add(new NodeClassRenderItem("报警说明", this.Alarm.HighAlarmNote ));
                    }
                    if (this.Alarm.HiHiAlarmEnable)
                    {
                        list.Add(new NodeClassRenderItem("报警类型", this.Alarm.HiHiAlarmEnable ? "使用报警及归档功能" : "不设置报警及归档功能"));
                        list.Add(new NodeClassRenderItem("设限数值", this.Alarm.HiHiAlarmValue.ToString()));
                        list.Add(new NodeClassRenderItem("报警优先级", this.Alarm.HiHiAlarmPriority.ToString()));
                        list.Add(new NodeClassRenderItem("报警说明", this.Alarm.HiHiAlarmNote ));
                    }
                }
            }
            // The archive rows depend only on ArchiveEnable and appear even when alarms are off.
            if (this.Alarm.ArchiveEnable)
            {
                list.Add(new NodeClassRenderItem("数据归档", this.Alarm.ArchiveEnable ? "使用报警及归档功能" : "不设置报警及归档功能"));
                // Integer arithmetic splits the seconds. For example, 3725 gives 3725/3600 = 1
                // hour, 3725%3600 = 125 and 125/60 = 2 minutes, and 3725%60 = 5 seconds, shown as
                // "1小时2分钟5秒".
                list.Add(new NodeClassRenderItem("归档周期", (this.Alarm.ArchivePeriod / 3600).ToString() + "小时" + (this.Alarm.ArchivePeriod % 3600 / 60).ToString() + "分钟" + (this.Alarm.ArchivePeriod % 60).ToString() + "秒"));
            }
            if (this.Alarm.SetLimitEnable)
            {
                // The flag row is reached only when SetLimitEnable is true, so it always shows the
                // first text, followed by the upper and lower bounds.
                list.Add(new NodeClassRenderItem("启用手动特殊参数设定", this.Alarm.SetLimitEnable ? "使用报警及归档功能" : "不设置报警及归档功能"));
                list.Add(new NodeClassRenderItem("参数上限值", this.Alarm.SetLimitMax.ToString()));
                list.Add(new NodeClassRenderItem("参数下限值", this.Alarm.SetLimitMin.ToString()));
            }

            // The caller receives the base rows first, then the variable rows, then whichever
            // alarm, archive and limit rows their flags allowed.
            return list;
        }
    }
}
