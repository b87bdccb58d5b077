/*
 * Models a Modbus RTU variable node: address, data type, scale and offset kept as strings, access
 * property, a runtime Value, and an Alarm object holding alarm, archive and range-limit settings.
 * LoadByXmlElement and ToXmlElement round-trip these settings as XML attributes, each handing the
 * common node fields to the base class first. The three flags AlarmEnable, ArchiveEnable and
 * SetLimitEnable decide which further attributes are written and read, so both methods must apply
 * the same conditions. GetNodeClassRenders adds label/value rows after the base rows for display,
 * and the same flags decide which rows appear.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using pelroNex.Common;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Variable
{
    /// <summary>
    /// ModbusRTU变量
    /// </summary>
    public class ModbusRTUVariable : NodeClass, IXmlConvert
    {
        #region 成员
        /// <summary>
        /// 变量地址
        /// </summary>
        public string VarAddress { get; set; }

        /// <summary>
        /// 关联的源通道组ID
        /// </summary>
        public int GroupID { get; set; }

        /// <summary>
        /// 变量类型
        /// </summary>
        public DataType VarType { get; set; }
        /// <summary>
        /// 变量类型 float;
        /// </summary>
        public string Type { get; set; }
        /// <summary>
        /// 系数
        /// </summary>
        public string Scale { get; set; }

        /// <summary>
        /// 偏移
        /// </summary>
        public string Offset { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        public Object Value { get; set; }

        /// <summary>
        /// 访问属性
        /// </summary>
        public ReadWrite AccessProperty { get; set; }

        /// <summary>
        /// Holds the alarm, archive and range-limit settings. It is created in the constructor and
        /// all three methods below use it without a null check, so it must stay non-null.
        /// </summary>
        public AlarmEnitity Alarm;

        #endregion 成员

        #region Func

        /// <summary>
        /// 构造函数
        /// </summary>
        public ModbusRTUVariable()
        {

            // Must exist before LoadByXmlElement, which writes into it rather than replacing it.
            Alarm = new AlarmEnitity();
            Name ="ModBus0001";
            Description = "描述";
            VarAddress = "0";
            NodeType = 100;
            NodeHead = "ModBus";
            // Type is a free-form string and VarType is the enum. They are separate properties,
            // saved and loaded separately, and this constructor gives them unrelated defaults.
            Type = "float";
            // Scale and Offset stay as text, default "1" and "0". Nothing in this class parses
            // them.
            Scale = "1";
            Offset = "0";
            VarType = DataType.Short;
            AccessProperty = ReadWrite.只读;
        }


        /// <summary>
        /// 从XMLElement中加载参数
        /// </summary>
        public override void LoadByXmlElement(XElement element)
        {
            // The base class reads the shared node attributes first. This method then adds the
            // Modbus-specific ones.
            base.LoadByXmlElement(element);
            // Attribute returns null for a missing attribute, so reading .Value throws. Every
            // attribute read in this method is required whenever its condition holds.
            Type = element.Attribute("Type").Value;
            VarAddress = element.Attribute("VarAddress").Value;
            // The parse ignores case and throws ArgumentException for a name that is not in
            // DataType. The enum names written by ToXmlElement parse back directly.
            VarType = (DataType)Enum.Parse(typeof(DataType),element.Attribute("VarType").Value,true);
            Scale = element.Attribute("Scale").Value;
            Offset = element.Attribute("Offset").Value;
            AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), element.Attribute("AccessProperty").Value, true);
            // Boolean.Parse accepts the "True"/"False" text that bool.ToString writes in
            // ToXmlElement.
            Alarm.AlarmEnable = Boolean.Parse(element.Attribute("AlarmEnable").Value);//是否开启报警功能
            Alarm.ArchiveEnable = Boolean.Parse(element.Attribute("ArchiveEnable").Value);//是否开启历史存档功能
            Alarm.SetLimitEnable = Boolean.Parse(element.Attribute("SetLimitEnable").Value);
            // The alarm attributes are read only when alarms are enabled. Otherwise those Alarm
            // members keep whatever values they already had.
            if (Alarm.AlarmEnable)
            {
                Alarm.AlarmType = Boolean.Parse(element.Attribute("AlarmType").Value);
                Alarm.DiscreteAlarmType = Boolean.Parse(element.Attribute("DiscreteAlarmType").Value);
                Alarm.DiscreteAlarmPriority = Int32.Parse(element.Attribute("DiscreteAlarmPriority").Value);
                Alarm.DiscreteAlarmNote = element.Attribute("DiscreteAlarmNote").Value;
                Alarm.LoLoAlarmEnable = Boolean.Parse(element.Attribute("LoLoAlarmEnable").Value);
                // The float.Parse calls and the float ToString calls in ToXmlElement both use the
                // current culture. A saved file reads back only under a culture with the same
                // decimal separator.
                Alarm.LoLoAlarmValue = float.Parse(element.Attribute("LoLoAlarmValue").Value);
                Alarm.LoLoAlarmPriority = Int32.Parse(element.Attribute("LoLoAlarmPriority").Value);
                Alarm.LoLoAlarmNote = element.Attribute("LoLoAlarmNote").Value;
                Alarm.LowAlarmEnable = Boolean.Parse(element.Attribute("LowAlarmEnable").Value);
                Alarm.LowAlarmValue = float.Parse(element.Attribute("LowAlarmValue").Value);
                Alarm.LowAlarmPriority = Int32.Parse(element.Attribute("LowAlarmPriority").Value);
                Alarm.LowAlarmNote = element.Attribute("LowAlarmNote").Value;
                Alarm.HighAlarmEnable = Boolean.Parse(element.Attribute("HighAlarmEnable").Value);
                Alarm.HighAlarmValue = float.Parse(element.Attribute("HighAlarmValue").Value);
                Alarm.HighAlarmPriority = Int32.Parse(element.Attribute("HighAlarmPriority").Value);
                Alarm.HighAlarmNote = element.Attribute("HighAlarmNote").Value;
                Alarm.HiHiAlarmEnable = Boolean.Parse(element.Attribute("HiHiAlarmEnable").Value);
                Alarm.HiHiAlarmValue = float.Parse(element.Attribute("HiHiAlarmValue").Value);
                Alarm.HiHiAlarmPriority = Int32.Parse(element.Attribute("HiHiAlarmPriority").Value);
                Alarm.HiHiAlarmNote = element.Attribute("HiHiAlarmNote").Value;
            }
            // ArchivePeriod is required only when archiving is on. GetNodeClassRenders treats it
            // as a count of seconds.
            if (Alarm.ArchiveEnable)
            {
                Alarm.ArchivePeriod = Int32.Parse(element.Attribute("ArchivePeriod").Value);
            }
            // Both range limits are required together when SetLimitEnable is true.
            if (Alarm.SetLimitEnable)
            {
                Alarm.SetLimitMax = float.Parse(element.Attribute("SetLimitMax").Value);
                Alarm.SetLimitMin = float.Parse(element.Attribute("SetLimitMin").Value);
            }

        }

        /// <summary>
        /// Mirrors LoadByXmlElement. Each conditional group is written under the same flag that
        /// Load checks, so a saved element carries every attribute Load will demand.
        /// </summary>
        public override XElement ToXmlElement()
        {
            XElement t = base.ToXmlElement();
            t.SetAttributeValue("Type", Type);
            t.SetAttributeValue("VarAddress", VarAddress);
            // The enum is stored as its member name, which Enum.Parse in Load reads back.
            t.SetAttributeValue("VarType", VarType);
            t.SetAttributeValue("Scale", Scale);
            t.SetAttributeValue("Offset", Offset);
            t.SetAttributeValue("AccessProperty", AccessProperty);
            // The three flags are always written, because Load reads them unconditionally to
            // decide what else to read.
            t.SetAttributeValue("AlarmEnable", Alarm.AlarmEnable.ToString());
            t.SetAttributeValue("ArchiveEnable", Alarm.ArchiveEnable.ToString());
            t.SetAttributeValue("SetLimitEnable", Alarm.SetLimitEnable.ToString());
            if (Alarm.AlarmEnable)
            {
                t.SetAttributeValue("AlarmType", Alarm.AlarmType.ToString());
                t.SetAttributeValue("DiscreteAlarmType", Alarm.DiscreteAlarmType.ToString());
                t.SetAttributeValue("DiscreteAlarmPriority", Alarm.DiscreteAlarmPriority.ToString());
                // Calling ToString on a null note string throws NullReferenceException. All four
                // level notes and the discrete note must therefore be non-null whenever
                // AlarmEnable is true.
                t.SetAttributeValue("DiscreteAlarmNote", Alarm.DiscreteAlarmNote.ToString());
                t.SetAttributeValue("LoLoAlarmEnable", Alarm.LoLoAlarmEnable.ToString());
                t.SetAttributeValue("LoLoAlarmValue", Alarm.LoLoAlarmValue.ToString());
                t.SetAttributeValue("LoLoAlarmPriority", Alarm.LoLoAlarmPriority.ToString());
                t.SetAttributeValue("LoLoAlarmNote", Alarm.LoLoAlarmNote.ToString());
                t.SetAttributeValue("LowAlarmEnable", Alarm.LowAlarmEnable.ToString());
                t.SetAttributeValue("LowAlarmValue", Alarm.LowAlarmValue.ToString());
                t.SetAttributeValue("LowAlarmPriority", Alarm.LowAlarmPriority.ToString());
                t.SetAttributeValue("LowAlarmNote", Alarm.LowAlarmNote.ToString());
                t.SetAttributeValue("HighAlarmEnable", Alarm.HighAlarmEnable.ToString());
                t.SetAttributeValue("HighAlarmValue", Alarm.HighAlarmValue.ToString());
                t.SetAttributeValue("HighAlarmPriority", Alarm.HighAlarmPriority.ToString());
                t.SetAttributeValue("HighAlarmNote", Alarm.HighAlarmNote.ToString());
                t.SetAttributeValue("HiHiAlarmEnable", Alarm.HiHiAlarmEnable.ToString());
                t.SetAttributeValue("HiHiAlarmValue", Alarm.HiHiAlarmValue.ToString());
                t.SetAttributeValue("HiHiAlarmPriority", Alarm.HiHiAlarmPriority.ToString());
                t.SetAttributeValue("HiHiAlarmNote", Alarm.HiHiAlarmNote.ToString());
            }
            if (Alarm.ArchiveEnable)
            {
                // Written as plain integer seconds.
                t.SetAttributeValue("ArchivePeriod", Alarm.ArchivePeriod.ToString());
            }
            if (Alarm.SetLimitEnable)
            {
                t.SetAttributeValue("SetLimitEnable", Alarm.SetLimitEnable.ToString());
                // The limits are written only when SetLimitEnable is true, matching the condition
                // in Load.
                t.SetAttributeValue("SetLimitMax", Alarm.SetLimitMax.ToString());
                t.SetAttributeValue("SetLimitMin", Alarm.SetLimitMin.ToString());
            }
            return t;
        }

        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            // Extends the list returned by the base class, so the base rows come first.
            List<NodeClassRenderItem> t = base.GetNodeClassRenders();
            t.Add(new NodeClassRenderItem("变量地址", VarAddress));
            t.Add(new NodeClassRenderItem("变量类型", VarType.ToString()));
            t.Add(new NodeClassRenderItem("系数", Scale.ToString()));
            t.Add(new NodeClassRenderItem("偏移", Offset.ToString()));
            t.Add(new NodeClassRenderItem("访问属性", AccessProperty.ToString()));
            // Value may be null before any reading arrives. The ?. then yields a null display text
            // instead of throwing.
            t.Add(new NodeClassRenderItem("变量值", Value?.ToString()));

            //报警部分
            if (Alarm.AlarmEnable)
            {
                // This branch runs only when AlarmEnable is true, so this row always shows 开启.
                t.Add(new NodeClassRenderItem("报警功能", Alarm.AlarmEnable == false ? "关闭" : "开启"));
                t.Add(new NodeClassRenderItem("报警类型", Alarm.AlarmType == false ? "离散量报警" : "模拟量报警"));
                // AlarmType false selects the discrete rows and true selects the analog level
                // rows. The two sets are never shown together.
                if (!Alarm.AlarmType)//离散量报警
                {
                    t.Add(new NodeClassRenderItem("离散量报警类型", Alarm.DiscreteAlarmType == false ? "下降沿触发" : "上升沿触发"));
                    t.Add(new NodeClassRenderItem("报警优先级", Alarm.DiscreteAlarmPriority.ToString()));
                    t.Add(new NodeClassRenderItem("报警备注", Alarm.DiscreteAlarmNote));
                }
                else//模拟量报警
                {
                    // Each analog level adds its four rows only when its own enable flag is set.
                    // Disabled levels are left out rather than shown as 关闭.
                    if (Alarm.LoLoAlarmEnable)
                    {
                        t.Add(new NodeClassRenderItem("LoLo报警功能", Alarm.LoLoAlarmEnable == false ? "关闭" : "开启"));
                        t.Add(new NodeClassRenderItem("LoLo报警值", Alarm.LoLoAlarmValue.ToString()));
                        t.Add(new NodeClassRenderItem("LoLo报警优先级", Alarm.LoLoAlarmPriority.ToString()));
                        t.Add(new NodeClassRenderItem("LoLo报警备注", Alarm.LoLoAlarmNote));
                    }
                    if (Alarm.LowAlarmEnable)
                    {
                        t.Add(new NodeClassRenderItem("Low报警功能", Alarm.LowAlarmEnable == false ? "关闭" : "开启"));
                        t.Add(new NodeClassRenderItem("Low报警值", Alarm.LowAlarmValue.ToString()));
                        t.Add(new NodeClassRenderItem("Low报警优先级", Alarm.LowAlarmPriority.ToString()));
                        t.Add(new NodeClassRenderItem("Low报警备注", Alarm.LowAlarmNote));
                    }
                    if (Alarm.HighAlarmEnable)
                    {
                        t.Add(new NodeClassRenderItem("High报警功能", Alarm.HighAlarmEnable == false ? "关闭" : "开启"));
                        t.Add(new NodeClassRenderItem("High报警值", Alarm.HighAlarmValue.ToString()));
                        t.Add(new NodeClassRenderItem("High报警优先级", Alarm.HighAlarmPriority.ToString()));
                        t.Add(new NodeClassRenderItem("High报警备注", Alarm.HighAlarmNote));
                    }
                    if (Alarm.HiHiAlarmEnable)
                    {
                        t.Add(new NodeClassRenderItem("HiHi报警功能", Alarm.HiHiAlarmEnable == false ? "关闭" : "开启"));
                        t.Add(new NodeClassRenderItem("HiHi报警值", Alarm.HiHiAlarmValue.ToString()));
                        t.Add(new NodeClassRenderItem("HiHi报警优先级", Alarm.HiHiAlarmPriority.ToString()));
                        t.Add(new NodeClassRenderItem("HiHi报警备注", Alarm.HiHiAlarmNote));
                    }
                }
            }
            if (Alarm.ArchiveEnable)
            {
                t.Add(new NodeClassRenderItem("历史存档功能", Alarm.ArchiveEnable == false ? "关闭" : "开启"));
                // Splits the seconds with integer division. For example, 3725 gives 3725/3600 = 1
                // hour, (3725 % 3600)/60 = 125/60 = 2 minutes and 3725 % 60 = 5 seconds, shown as
                // "1 小时 2 分钟 5 秒".
                t.Add(new NodeClassRenderItem("存盘周期", (Alarm.ArchivePeriod / 3600).ToString() + " 小时 " + ((Alarm.ArchivePeriod % 3600) / 60).ToString() + " 分钟 " + ((Alarm.ArchivePeriod % 60)).ToString() + " 秒"));
            }
            if (Alarm.SetLimitEnable)
            {
                // Shown only when range limiting is on, so this row always reads 开启 followed by
                // the max and min values.
                t.Add(new NodeClassRenderItem("量程设置功能", Alarm.SetLimitEnable == false ? "关闭" : "开启"));
                t.Add(new NodeClassRenderItem("量程最大值", Alarm.SetLimitMax.ToString()));
                t.Add(new NodeClassRenderItem("量程最小值", Alarm.SetLimitMin.ToString()));
            }
            // Callers receive the same list the base class created, now with these rows appended.
            return t;
        }
        #endregion Func





    }
}
