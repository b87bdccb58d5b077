/*
 * Holds the configuration of one variable node and moves it between XML attributes and a
 * property-list view. The configuration covers address, data type, start, scale, offset, access
 * mode and an Alarm object carrying alarm, archive and limit settings. LoadByXmlElement and
 * ToXmlElement each let the base NodeClass handle its part first and then handle this class's
 * attributes. The two must stay in step: the alarm, archive and limit groups are written only when
 * their enable flag is true and read only under that same flag. GetNodeClassRenders builds display
 * rows that follow the same flags. This class writes no attribute for Value, though it does
 * display it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using pelroNex.Common;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Variable
{
    public class MelsecVariable:NodeClass , IXmlConvert
    {
        #region 属性
        /// <summary>
        /// 变量地址
        /// </summary>
        public string VarAddress { get; set; }
        /// <summary>
        /// 变量类型
        /// </summary>
        public DataType VarType { get; set; }
        /// <summary>
        /// 变量类
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// 起始位
        /// </summary>
        public string Start { get; set; }
        /// <summary>
        /// 系数
        /// </summary>
        public string Scale { get; set; }
        /// <summary>
        /// 偏移量
        /// </summary>
        public string Offset { get; set; }
        /// <summary>
        /// 报警信息类
        /// </summary>
        public AlarmEnitity Alarm;
        /// <summary>
        /// 变量值
        /// </summary>
        public object Value { get; set; }
        /// <summary>
        /// 读写属性
        /// </summary>
        public ReadWrite AccessProperty { get; set; }
        #endregion
        #region 构造
        /// <summary>
        /// Defaults give a new variable address "D", Double type and read-only access, with start,
        /// scale and offset held as the texts "0", "1" and "0"; this class stores those three as
        /// strings and never parses them.
        /// </summary>
        public MelsecVariable():base()
        {
            // Alarm must exist before LoadByXmlElement runs, because loading fills the fields of
            // this same instance instead of creating a new one.
            Alarm = new AlarmEnitity();
            Name = "";
            Description = "";
            VarAddress = "D";
            NodeType = -1;
            NodeHead = "Variable";
            Type = "VarAddress";
            Start = "0";
            Scale = "1";
            Offset = "0";
            VarType = DataType.Double;
            AccessProperty = ReadWrite.只读;
        }
        #endregion
        #region 方法函数
        /// <summary>
        /// 将xml文件内某一节点转化成配置类信息
        /// </summary>
        /// <param name="element"></param>
        public override void LoadByXmlElement(XElement element)
        {
            // The base reads the shared node attributes first. Attribute returns null for a
            // missing name, so .Value then throws NullReferenceException; every attribute read
            // outside the flag checks below must therefore be present.
            base.LoadByXmlElement(element);
            Type = element.Attribute("Type").Value;
            //地址信息
            VarAddress = element.Attribute("VarAddress").Value;
            // Enum.Parse with ignoreCase true accepts "double" as well as "Double"; a name that
            // matches no member throws ArgumentException.
            VarType = (DataType)Enum.Parse(typeof(DataType), element.Attribute("VarType").Value, true);
            Scale = element.Attribute("Scale").Value;
            Offset = element.Attribute("Offset").Value;
            //位置信息
            Start = element.Attribute("Start").Value;
            // AccessProperty is parsed the same way, by member name, matching the name that
            // ToXmlElement writes.
            AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), element.Attribute("AccessProperty").Value, true);
            //报警信息
            Alarm.AlarmEnable = bool.Parse(element.Attribute("AlarmEnable").Value);
            Alarm.ArchiveEnable = bool.Parse(element.Attribute("ArchiveEnable").Value);
            Alarm.SetLimitEnable= bool.Parse(element.Attribute("SetLimitEnable").Value);
            // When a group's flag is false its fields are left untouched, so they keep whatever
            // the Alarm object already held.
            if (Alarm.AlarmEnable)
            {
                Alarm.AlarmType = bool.Parse(element.Attribute("AlarmType").Value);
                Alarm.DiscreteAlarmType = bool.Parse(element.Attribute("DiscreteAlarmType").Value);
                Alarm.DiscreteAlarmPriority = Int32.Parse(element.Attribute("DiscreteAlarmPriority").Value);
                Alarm.DiscreteAlarmNote = element.Attribute("DiscreteAlarmNote").Value;
                Alarm.LoLoAlarmEnable = bool.Parse(element.Attribute("LoLoAlarmEnable").Value);
                // Single.Parse and Int32.Parse use the current culture, as does ToString in
                // ToXmlElement. A value such as 1.5 therefore round-trips only when both calls run
                // under cultures with the same decimal separator.
                Alarm.LoLoAlarmValue = Single.Parse(element.Attribute("LoLoAlarmValue").Value);
                Alarm.LoLoAlarmPriority = Int32.Parse(element.Attribute("LoLoAlarmPriority").Value);
                Alarm.LoLoAlarmNote = element.Attribute("LoLoAlarmNote").Value;
                Alarm.LowAlarmEnable = bool.Parse(element.Attribute("LowAlarmEnable").Value);
                Alarm.LowAlarmValue = Single.Parse(element.Attribute("LowAlarmValue").Value);
                Alarm.LowAlarmPriority = Int32.Parse(element.Attribute("LowAlarmPriority").Value);
                Alarm.LowAlarmNote = element.Attribute("LowAlarmNote").Value;
                Alarm.HighAlarmEnable = bool.Parse(element.Attribute("HighAlarmEnable").Value);
                Alarm.HighAlarmValue = Single.Parse(element.Attribute("HighAlarmValue").Value);
                Alarm.HighAlarmPriority = Int32.Parse(element.Attribute("HighAlarmPriority").Value);
                Alarm.HighAlarmNote = element.Attribute("HighAlarmNote").Value;
                Alarm.HiHiAlarmEnable = bool.Parse(element.Attribute("HiHiAlarmEnable").Value);
                Alarm.HiHiAlarmValue = Single.Parse(element.Attribute("HiHiAlarmValue").Value);
                Alarm.HiHiAlarmPriority = Int32.Parse(element.Attribute("HiHiAlarmPriority").Value);
                Alarm.HiHiAlarmNote = element.Attribute("HiHiAlarmNote").Value;
            }
            if (Alarm.ArchiveEnable)
            {
                // ArchivePeriod is an integer that GetNodeClassRenders treats as a count of
                // seconds.
                Alarm.ArchivePeriod = Int32.Parse(element.Attribute("ArchivePeriod").Value);
            }
            if (Alarm.SetLimitEnable)
            {
                // SetLimitMax and SetLimitMin are read only when SetLimitEnable is true, mirroring
                // the limit block in ToXmlElement.
                Alarm.SetLimitMax = Single.Parse(element.Attribute("SetLimitMax").Value);
                Alarm.SetLimitMin = Single.Parse(element.Attribute("SetLimitMin").Value);
            }
        }
        /// <summary>
        /// 将当前配置类转化成为xml的节点
        /// </summary>
        /// <returns></returns>
        public override XElement ToXmlElement()
        {
            // Starting from the base element puts the base attributes first. SetAttributeValue
            // replaces an attribute of the same name and removes it when the value is null. A null
            // string property therefore leaves its attribute out, and LoadByXmlElement would then
            // throw on reading it.
            var element = base.ToXmlElement();
            element.SetAttributeValue("Type", Type);
            element.SetAttributeValue("VarAddress", VarAddress);
            // Enum values are stored as their member names, which the case-insensitive Enum.Parse
            // in LoadByXmlElement reads back.
            element.SetAttributeValue("VarType", VarType);
            element.SetAttributeValue("Scale", Scale);
            element.SetAttributeValue("Offset", Offset);
            element.SetAttributeValue("Start", Start);
            element.SetAttributeValue("AccessProperty", AccessProperty);
            // The three flags are written unconditionally because LoadByXmlElement reads them
            // unconditionally.
            element.SetAttributeValue("AlarmEnable", Alarm.AlarmEnable.ToString());
            element.SetAttributeValue("ArchiveEnable", Alarm.ArchiveEnable.ToString());
            element.SetAttributeValue("SetLimitEnable", Alarm.SetLimitEnable.ToString());
            // Groups are written under the same flags that LoadByXmlElement checks, so an element
            // produced here loads back without missing attributes.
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
            // ArchivePeriod is written only when archiving is on, matching the read in
            // LoadByXmlElement.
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
        /// 在属性列表框里显示类内变量
        /// </summary>
        /// <returns></returns>
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            // Rows are appended to the base list, so the base rows come first and this class's
            // rows follow in the order added.
            var result = base.GetNodeClassRenders();
            result.Add(new NodeClassRenderItem("VarAddress", this.VarAddress));
            result.Add(new NodeClassRenderItem("VarType(数据类型)", this.VarType.ToString()));
            result.Add(new NodeClassRenderItem("Start(起始位)", this.Start));
            result.Add(new NodeClassRenderItem("Scale(系数)", this.Scale.ToString()));
            result.Add(new NodeClassRenderItem("Offset(偏移量)", this.Offset.ToString()));
            result.Add(new NodeClassRenderItem("AccessProperty(读写属性)", this.AccessProperty.ToString()));
            // The null-conditional operator yields null text while no value has been assigned,
            // instead of throwing.
            result.Add(new NodeClassRenderItem("Value(值)", this.Value?.ToString()));
            // The alarm section is shown only when AlarmEnable is true, so the AlarmEnable row
            // inside it always reads 启用 (enabled).
            if (Alarm.AlarmEnable)
            {
                result.Add(new NodeClassRenderItem("AlarmEnable(报警配置)", Alarm.AlarmEnable ? "启用" : "禁用"));
                result.Add(new NodeClassRenderItem("AlarmType(报警类型)", Alarm.AlarmType ? "模拟量报警" : "数字量报警"));
                // AlarmType false means a digital alarm, shown as the discrete ON/OFF type,
                // priority and note. True means an analog alarm, shown as the level blocks below.
                if (!Alarm.AlarmType)
                {
                    result.Add(new NodeClassRenderItem("DiscreteAlarmType(数字量报警类型)", Alarm.DiscreteAlarmType ? "ON报警" : "OFF报警"));
                    result.Add(new NodeClassRenderItem("DiscreteAlarmPriority(报警优先级)", Alarm.DiscreteAlarmPriority.ToString()));
                    result.Add(new NodeClassRenderItem("DiscreteAlarmNote(报警信息)", Alarm.DiscreteAlarmNote));
                }
                else
                {
                    // Each of the four analog levels (LoLo, Low, High, HiHi) is listed only when
                    // its own enable flag is set. For example, with only High enabled the alarm
                    // section holds the two header rows plus the four High rows.
                    if (Alarm.LoLoAlarmEnable)
                    {
                        result.Add(new NodeClassRenderItem("LoLoAlarmEnable(低低报警配置)", Alarm.LoLoAlarmEnable ? "启用" : "禁用"));
                        result.Add(new NodeClassRenderItem("LoLoAlarmValue(低低报警值)", Alarm.LoLoAlarmValue.ToString()));
                        result.Add(new NodeClassRenderItem("LoLoAlarmPriority(低低报警优先级)", Alarm.LoLoAlarmPriority.ToString()));
                        result.Add(new NodeClassRenderItem("LoLoAlarmNote(低低报警信息)", Alarm.LoLoAlarmNote));
                    }
                    if (Alarm.LowAlarmEnable)
                    {
                        result.Add(new NodeClassRenderItem("LowAlarmEnable(低报警配置)", Alarm.LowAlarmEnable ? "启用" : "禁用"));
                        result.Add(new NodeClassRenderItem("LowAlarmValue(低报警值)", Alarm.LowAlarmValue.ToString()));
                        result.Add(new NodeClassRenderItem("LowAlarmPriority( 低报警优先级)", Alarm.LowAlarmPriority.ToString()));
                        result.Add(new NodeClassRenderItem("LowAlarmNote(低报警信息)", Alarm.LowAlarmNote));
                    }
                    if (Alarm.HighAlarmEnable)
                    {
                        result.Add(new NodeClassRenderItem("HighAlarmEnable(高报警配置)", Alarm.HighAlarmEnable ? "启用" : "禁用"));
                        result.Add(new NodeClassRenderItem("HighAlarmValue(高报警值)", Alarm.HighAlarmValue.ToString()));
                        result.Add(new NodeClassRenderItem("HighAlarmPriority(高报警优先级)", Alarm.HighAlarmPriority.ToString()));
                        result.Add(new NodeClassRenderItem("HighAlarmNote(高报警信息)", Alarm.HighAlarmNote));
                    }
                    if (Alarm.HiHiAlarmEnable)
                    {
                        result.Add(new NodeClassRenderItem("HiHiAlarmEnable(高高报警配置)", Alarm.HiHiAlarmEnable ? "启用" : "禁用"));
                        result.Add(new NodeClassRenderItem("HiHiAlarmValue(高高报警值)", Alarm.HiHiAlarmValue.ToString()));
                        result.Add(new NodeClassRenderItem("HiHiAlarmPriority(高高报警优先级)", Alarm.HiHiAlarmPriority.ToString()));
                        result.Add(new NodeClassRenderItem("HiHiAlarmNote(高高报警信息)", Alarm.HiHiAlarmNote));
                    }
                }
            }
            // The archive and limit sections are independent of AlarmEnable and can appear even
            // when the alarm section is hidden.
            if (Alarm.ArchiveEnable)
            {
                result.Add(new NodeClassRenderItem("ArchiveEnable(归档配置)", Alarm.ArchiveEnable ? "启用" : "禁用"));
                // Integer arithmetic splits the period into hours, minutes and seconds. For 3725:
                // 3725/3600 = 1, 3725%3600 = 125 and 125/60 = 2, 3725%60 = 5, giving the text
                // "1时2分钟5秒".
                result.Add(new NodeClassRenderItem("ArchivePeriod(归档时间)", (Alarm.ArchivePeriod / 3600).ToString() + "时" + (Alarm.ArchivePeriod % 3600 / 60).ToString() + "分钟" + (Alarm.ArchivePeriod % 60).ToString() + "秒"));
            }
            if (Alarm.SetLimitEnable)
            {
                // Inside this block the flag is true, so this row always reads 启用 (enabled).
                result.Add(new NodeClassRenderItem("SetLimitEnable(限值配置)", Alarm.SetLimitEnable ? "启用" : "禁用"));
                result.Add(new NodeClassRenderItem("SetLimitMax(高限值)", Alarm.SetLimitMax.ToString()));
                result.Add(new NodeClassRenderItem("SetLimitMin(低限值)", Alarm.SetLimitMin.ToString()));
            }
            // The caller receives the base rows plus only the rows whose flags allowed them, so
            // the list length varies with the alarm, archive and limit settings.
            return result;
        }
        #endregion
    }
}
