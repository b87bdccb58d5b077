/*
 * Defines a PLC variable node that holds its address, type strings, scale, offset, read/write
 * mode, a runtime value and an alarm, archive and input-limit configuration. The constructor fills
 * defaults from SystemConfigClass, keyed by node type 100. LoadByXmlElement and ToXmlElement are
 * mirror images: each runs the base class first, then handles this node's attributes. The alarm,
 * archive and limit attributes are only read or written when their enable flag is set.
 * GetNodeClassRenders turns the same state into label/value pairs for the configuration view, and
 * it is gated by the same flags.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using pelroNex.Common;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Variable
{
    /// <summary>
    /// 贝福施变量表
    /// </summary>
    public class BeckhoffVariable : NodeClass, IXmlConvert
    {

        public List<BeckhoffVariable> varList = new List<BeckhoffVariable>();


        #region 节点属性
        /// <summary>
        /// 变量名
        /// </summary>
        public string VarAddress { get; set; }
        /// <summary>
        /// 变量类型
        /// </summary>
        public ComplexDataType VarType { get; set; }
        /// <summary>
        /// A free-text type string kept separately from the VarType enum. It is filled from
        /// SystemConfigClass and saved under the "type" attribute.
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// 刻度
        /// </summary>
        public string Scale { get; set; }
        /// <summary>
        /// 偏移量
        /// </summary>
        public string Offset { get; set; }
        /// <summary>
        /// 数据的值
        /// </summary>
        public object Value { get; set; }
        /// <summary>
        /// 读写属性
        /// </summary>
        public ReadWrite AccessProperty { get; set; }
        /// <summary>
        /// Created once in the constructor and then filled in place by LoadByXmlElement. All three
        /// methods below dereference it without a null check, so it must not be set to null.
        /// </summary>
        public AlarmEnitity Alarm;
        #endregion
        #region 构造函数
        /// <summary>
        /// Every default comes from SystemConfigClass using the key 100, which is also the value
        /// stored in NodeType. Adding a similar node type means using a different key everywhere in
        /// this constructor.
        /// </summary>
        public BeckhoffVariable()
            : base()
        {
            Name = SystemConfigClass.GetNodeName(100);
            Description = SystemConfigClass.GetNodeDescription(100);
            VarAddress = SystemConfigClass.GetNodeVarAddress(100);
            NodeType = 100;
            NodeHead = SystemConfigClass.GetNodeHead(100);
            Type = SystemConfigClass.GetNodeType(100);
            Scale = SystemConfigClass.Getscale(100);
            Offset = SystemConfigClass.Getoffset(100);
            // Code-level defaults that do not come from configuration: no complex type, read-only
            // access and an alarm object with its own defaults.
            VarType = ComplexDataType.None;
            AccessProperty = ReadWrite.只读;
            Alarm = new AlarmEnitity();
        }
        #endregion

        #region 基类实现
        #region IXmlConvert接口实现
        /// <summary>
        /// 根据XML节点进行加载
        /// </summary>
        /// <param name="element"></param>
        public override void LoadByXmlElement(XElement element)
        {
            // The base class loads the shared node attributes first. Any base attribute that is
            // also set here would be overwritten by the lines below.
            base.LoadByXmlElement(element);

            // Attribute() returns null for a missing attribute, so .Value throws. Every attribute
            // read in this method is therefore required whenever its enable flag calls for it.
            Type = element.Attribute("type").Value;
            VarAddress = element.Attribute("varaddress").Value;
            // ignoreCase is true, so "none" and "None" both parse. A name that is not a member
            // throws ArgumentException. ToXmlElement writes the enum member name, so saved files
            // round-trip.
            VarType = (ComplexDataType)Enum.Parse(typeof(ComplexDataType), element.Attribute("vartype").Value, true);
            Scale = element.Attribute("scale").Value;
            Offset = element.Attribute("offset").Value;
            AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), element.Attribute("access_property").Value, true);
            // bool.Parse accepts "True"/"False" in any casing, which matches what bool.ToString
            // writes in ToXmlElement. Any other text throws FormatException.
            Alarm.AlarmEnable = bool.Parse(element.Attribute("alarm_enable").Value);
            Alarm.ArchiveEnable = bool.Parse(element.Attribute("archive_enable").Value);
            Alarm.SetLimitEnable = bool.Parse(element.Attribute("set_limit_enable").Value);
            // Detail attributes are read only when their flag is true, which matches what
            // ToXmlElement writes. When a flag is false, the related Alarm fields keep whatever
            // values they held before the call.
            if (Alarm.AlarmEnable)
            {
                Alarm.AlarmType = bool.Parse(element.Attribute("alarm_type").Value);
                Alarm.DiscreteAlarmType = bool.Parse(element.Attribute("discrete_alarm_type").Value);
                Alarm.DiscreteAlarmPriority = int.Parse(element.Attribute("discrete_alarm_priority").Value);
                Alarm.DiscreteAlarmNote = element.Attribute("discrete_alarm_note").Value;
                Alarm.LoLoAlarmEnable = bool.Parse(element.Attribute("lolo_alarm_enable").Value);
                // float.Parse and float.ToString both use the current culture. A file round-trips
                // reliably only when it is written and read under cultures with the same decimal
                // separator.
                Alarm.LoLoAlarmValue = float.Parse(element.Attribute("lolo_alarm_value").Value);
                Alarm.LoLoAlarmPriority = int.Parse(element.Attribute("lolo_alarm_priority").Value);
                Alarm.LoLoAlarmNote = element.Attribute("lolo_alarm_note").Value;
                Alarm.LowAlarmEnable = bool.Parse(element.Attribute("low_alarm_enable").Value);
                Alarm.LowAlarmValue = float.Parse(element.Attribute("low_alarm_value").Value);
                Alarm.LowAlarmPriority = int.Parse(element.Attribute("low_alarm_priority").Value);
                Alarm.LowAlarmNote = element.Attribute("low_alarm_note").Value;
                Alarm.HighAlarmEnable = bool.Parse(element.Attribute("high_alarm_enable").Value);
                Alarm.HighAlarmValue = float.Parse(element.Attribute("high_alarm_value").Value);
                Alarm.HighAlarmPriority = int.Parse(element.Attribute("high_alarm_priority").Value);
                Alarm.HighAlarmNote = element.Attribute("high_alarm_note").Value;
                Alarm.HiHiAlarmEnable = bool.Parse(element.Attribute("hihi_alarm_enable").Value);
                Alarm.HiHiAlarmValue = float.Parse(element.Attribute("hihi_alarm_value").Value);
                Alarm.HiHiAlarmPriority = int.Parse(element.Attribute("hihi_alarm_priority").Value);
                Alarm.HiHiAlarmNote = element.Attribute("hihi_alarm_note").Value;
            }
            if (Alarm.ArchiveEnable)
            {
                // ArchivePeriod is an integer count of seconds, as the hour/minute/second
                // breakdown in GetNodeClassRenders shows.
                Alarm.ArchivePeriod = int.Parse(element.Attribute("archive_period").Value);
            }
            if (Alarm.SetLimitEnable)
            {
                Alarm.SetLimitMax = float.Parse(element.Attribute("set_limit_max").Value);
                Alarm.SetLimitMin = float.Parse(element.Attribute("set_limit_min").Value);
            }
        }
        /// <summary>
        /// 将本对象转换为XML节点
        /// </summary>
        public override XElement ToXmlElement()
        {
            // Attributes are added onto the element produced by the base class. SetAttributeValue
            // replaces an attribute that already has the same name, and a null value removes that
            // attribute.
            XElement element = base.ToXmlElement();
            element.SetAttributeValue("type", Type);
            element.SetAttributeValue("varaddress", VarAddress);
            // Enum values are passed as objects and written as their member names, which is the
            // form Enum.Parse reads back in LoadByXmlElement.
            element.SetAttributeValue("vartype", VarType);
            element.SetAttributeValue("scale", Scale);
            element.SetAttributeValue("offset", Offset);
            element.SetAttributeValue("access_property", AccessProperty);
            element.SetAttributeValue("alarm_enable", Alarm.AlarmEnable.ToString());
            element.SetAttributeValue("archive_enable", Alarm.ArchiveEnable.ToString());
            element.SetAttributeValue("set_limit_enable", Alarm.SetLimitEnable.ToString());
            // Writes the same groups, under the same flag checks, that LoadByXmlElement reads.
            // Adding an attribute means changing both methods together.
            if (Alarm.AlarmEnable)
            {
                element.SetAttributeValue("alarm_type", Alarm.AlarmType.ToString());
                element.SetAttributeValue("discrete_alarm_type", Alarm.DiscreteAlarmType.ToString());
                element.SetAttributeValue("discrete_alarm_priority", Alarm.DiscreteAlarmPriority.ToString());
                element.SetAttributeValue("discrete_alarm_note", Alarm.DiscreteAlarmNote.ToString());
                element.SetAttributeValue("lolo_alarm_enable", Alarm.LoLoAlarmEnable.ToString());
                element.SetAttributeValue("lolo_alarm_value", Alarm.LoLoAlarmValue.ToString());
                element.SetAttributeValue("lolo_alarm_priority", Alarm.LoLoAlarmPriority.ToString());
                element.SetAttributeValue("lolo_alarm_note", Alarm.LoLoAlarmNote.ToString());
                element.SetAttributeValue("low_alarm_enable", Alarm.LowAlarmEnable.ToString());
                element.SetAttributeValue("low_alarm_value", Alarm.LowAlarmValue.ToString());
                element.SetAttributeValue("low_alarm_priority", Alarm.LowAlarmPriority.ToString());
                element.SetAttributeValue("low_alarm_note", Alarm.LowAlarmNote.ToString());
                element.SetAttributeValue("high_alarm_enable", Alarm.HighAlarmEnable.ToString());
                element.SetAttributeValue("high_alarm_value", Alarm.HighAlarmValue.ToString());
                element.SetAttributeValue("high_alarm_priority", Alarm.HighAlarmPriority.ToString());
                element.SetAttributeValue("high_alarm_note", Alarm.HighAlarmNote.ToString());
                element.SetAttributeValue("hihi_alarm_enable", Alarm.HiHiAlarmEnable.ToString());
                element.SetAttributeValue("hihi_alarm_value", Alarm.HiHiAlarmValue.ToString());
                element.SetAttributeValue("hihi_alarm_priority", Alarm.HiHiAlarmPriority.ToString());
                element.SetAttributeValue("hihi_alarm_note", Alarm.HiHiAlarmNote.ToString());
            }
            if (Alarm.ArchiveEnable)
            {
                element.SetAttributeValue("archive_period", Alarm.ArchivePeriod.ToString());
            }
            if (Alarm.SetLimitEnable)
            {
                element.SetAttributeValue("set_limit_enable", Alarm.SetLimitEnable.ToString());
                element.SetAttributeValue("set_limit_max", Alarm.SetLimitMax.ToString());
                element.SetAttributeValue("set_limit_min", Alarm.SetLimitMin.ToString());
            }
            return element;
        }
        /// <summary>
        /// 获取用于组态环境渲染的相关属性
        /// </summary>
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            // The base items come first, so the generic node properties appear above the
            // variable-specific ones in the view.
            List<NodeClassRenderItem> list = base.GetNodeClassRenders();
            list.Add(new NodeClassRenderItem("变量地址", VarAddress));
            list.Add(new NodeClassRenderItem("变量类型", VarType.ToString()));
            list.Add(new NodeClassRenderItem("刻度", Scale.ToString()));
            list.Add(new NodeClassRenderItem("偏移", Offset.ToString()));
            list.Add(new NodeClassRenderItem("读写属性", AccessProperty.ToString()));
            // Value is null until something assigns it. The ?. operator passes null through
            // instead of throwing.
            list.Add(new NodeClassRenderItem("数据", Value?.ToString()));
            if (Alarm.AlarmEnable)
            {
                list.Add(new NodeClassRenderItem("报警配置", Alarm.AlarmEnable ? "已启用" : "未启用"));
                list.Add(new NodeClassRenderItem("报警类型", Alarm.AlarmType ? "模拟量" : "离散量"));
                // AlarmType false means a discrete alarm, which shows one trigger condition,
                // priority and note. True means an analog alarm, which lists the four threshold
                // levels instead.
                if (!Alarm.AlarmType)
                {
                    list.Add(new NodeClassRenderItem("触发条件", Alarm.DiscreteAlarmType ? "量纲值False" : "量纲值True"));
                    list.Add(new NodeClassRenderItem("报警等级", Alarm.DiscreteAlarmPriority.ToString()));
                    list.Add(new NodeClassRenderItem("报警备注", Alarm.DiscreteAlarmNote));
                }
                else
                {
                    // Only the threshold levels whose own enable flag is set get rows, so an
                    // analog alarm with only a high level shows just the four high rows.
                    if (Alarm.LoLoAlarmEnable)
                    {
                        list.Add(new NodeClassRenderItem("初级警报", Alarm.LoLoAlarmEnable ? "已启用" : "未启用"));
                        list.Add(new NodeClassRenderItem("初级警报触发值", Alarm.LoLoAlarmValue.ToString()));
                        list.Add(new NodeClassRenderItem("初级警报等级", Alarm.LoLoAlarmPriority.ToString()));
                        list.Add(new NodeClassRenderItem("初级警报备注", Alarm.LoLoAlarmNote));
                    }
                    if (Alarm.LowAlarmEnable)
                    {
                        list.Add(new NodeClassRenderItem("低警报", Alarm.LowAlarmEnable ? "已启用" : "未启用"));
                        list.Add(new NodeClassRenderItem("低警报触发值", Alarm.LowAlarmValue.ToString()));
                        list.Add(new NodeClassRenderItem("低警报等级", Alarm.LowAlarmPriority.ToString()));
                        list.Add(new NodeClassRenderItem("低警报备注", Alarm.LowAlarmNote));
                    }
                    if (Alarm.HighAlarmEnable)
                    {
                        list.Add(new NodeClassRenderItem("高警报", Alarm.HighAlarmEnable ? "已启用" : "未启用"));
                        list.Add(new NodeClassRenderItem("高警报触发值", Alarm.HighAlarmValue.ToString()));
                        list.Add(new NodeClassRenderItem("高警报等级", Alarm.HighAlarmPriority.ToString()));
                        list.Add(new NodeClassRenderItem("高警报备注", Alarm.HighAlarmNote));
                    }
                    if (Alarm.HiHiAlarmEnable)
                    {
                        list.Add(new NodeClassRenderItem("极限警报", Alarm.HiHiAlarmEnable ? "已启用" : "未启用"));
                        list.Add(new NodeClassRenderItem("极限警报触发值", Alarm.HiHiAlarmValue.ToString()));
                        list.Add(new NodeClassRenderItem("极限警报等级", Alarm.HiHiAlarmPriority.ToString()));
                        list.Add(new NodeClassRenderItem("极限警报备注", Alarm.HiHiAlarmNote));
                    }
                }
            }
            if (Alarm.ArchiveEnable)
            {
                list.Add(new NodeClassRenderItem("历史归档", Alarm.ArchiveEnable ? "已启用" : "未启用"));
                // Splits the period in seconds using integer division. For example, 3725 gives
                // 3725/3600 = 1 hour, 3725%3600/60 = 125/60 = 2 minutes and 3725%60 = 5 seconds.
                list.Add(new NodeClassRenderItem("归档周期", Alarm.ArchivePeriod / 3600 + " 小时 " + Alarm.ArchivePeriod % 3600 / 60 + " 分钟 " + Alarm.ArchivePeriod % 60 + " 秒"));
            }
            // The limit bounds are shown only when input limiting is enabled, in the same way they
            // are only loaded and saved under that flag.
            if (Alarm.SetLimitEnable)
            {
                list.Add(new NodeClassRenderItem("输入边界限制", Alarm.SetLimitEnable ? "已启用" : "未启用"));
                list.Add(new NodeClassRenderItem("输入边界限制上限", Alarm.SetLimitMax.ToString()));
                list.Add(new NodeClassRenderItem("输入边界限制下限", Alarm.SetLimitMin.ToString()));
            }
            return list;
        }


        #endregion
        #endregion
    }
}
