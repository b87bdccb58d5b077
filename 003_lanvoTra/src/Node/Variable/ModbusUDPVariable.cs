/*
 * Holds one device variable's settings (address, data type, scale, offset, access mode, a live
 * value) together with an AlarmEnitity of alarm, archive and set-limit options. LoadByXmlElement
 * and ToXmlElement mirror each other: both let NodeClass handle its own attributes first, then use
 * the same attribute names, and both gate the alarm, archive and limit groups on the three flags
 * AlarmEnable, ArchiveEnable and SetLimitEnable. GetNodeClassRenders turns the same data into
 * labelled display rows on top of the base rows. Value and GroupID are not touched by either XML
 * method.
 */
using pelroNex;
using System.Xml.Linq;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using pelroNex.Communication.IExchangeData;
using lanvoTra.Node.NodeBase;
using pelroNex.Common;
using System;
using System.Collections.Generic;

namespace lanvoTra.Node.Variable
{
    /// <summary>
    /// 用于表征统一通信设备的变量节点
    /// </summary>
    public class ModbusUDPVariable : NodeClass, IXmlConvert
    {
        /// <summary>
        /// 实际编写程序时使用的变量地址属性
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string varAddress;

        /// <summary>
        /// 所属的通讯组属性
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int groupID;

        /// <summary>
        /// 变量数据类型属性
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataType varType;

        /// <summary>
        /// 所属的设备种类属性
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string type;

        /// <summary>
        /// 变量的Scale属性
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string scale;

        /// <summary>
        /// 变量Offset属性
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string offset;

        /// <summary>
        /// 变量的数据属性
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object value;
        /// <summary>
        /// 当前变量的读写操作属性
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ReadWrite accessProperty;

        /// <summary>
        /// 是否可以报警？报警信息
        /// </summary>
        public AlarmEnitity Alarm;
        /// <summary>
        /// 初始化统一通信设备的变量
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ModbusUDPVariable()
        {
            // Alarm is created first because LoadByXmlElement, ToXmlElement and
            // GetNodeClassRenders all dereference it with no null check; its flags start at
            // whatever AlarmEnitity gives them, and the sub-settings are only read or written when
            // the matching flag is true.
            Alarm = new AlarmEnitity();
            // Every text field starts as "NewField", so a new node never holds null strings; Scale
            // and Offset in particular are later called with ToString() in GetNodeClassRenders,
            // which would throw on null.
            Name = "NewField";
            Description = "NewField";
            VarAddress = "NewField";
            // NodeType and NodeHead are NodeClass members; NodeType is set to 100 for every node
            // built by this constructor.
            NodeType = 100;
            NodeHead = "NewField";
            Type = "NewField";
            Scale = "NewField";
            Offset = "NewField";
            // A new variable is DataType.Int with ReadWrite.只读 access until LoadByXmlElement or
            // other code replaces them.
            VarType = DataType.Int;
            AccessProperty = ReadWrite.只读;
        }

        /// <summary>
        /// 重新编写后的地址属性，主要是方便编程，用起来更加直观
        /// </summary>
        public string VarAddress
        {
            // The accessors are plain field pass-throughs with no validation or change
            // notification, so any value, null included, is stored as given; NoInlining only stops
            // the JIT from inlining them.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => varAddress;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => varAddress = value;
        }

        /// <summary>
        /// 匹配通讯组ID属性
        /// </summary>
        public int GroupID
        {
            // GroupID is neither saved nor loaded by the XML methods, so after LoadByXmlElement it
            // keeps whatever value it had before.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => groupID;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => groupID = value;
        }

        /// <summary>
        /// 数据类型属性
        /// </summary>
        public DataType VarType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => varType;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => varType = value;
        }

        /// <summary>
        /// 设备类型属性
        /// </summary>
        public string Type
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => type;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => type = value;
        }
        /// <summary>
        /// 数值缩放因子属性
        /// </summary>
        public string Scale
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => scale;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => scale = value;
        }
        /// <summary>
        /// 变量偏移值属性
        /// </summary>
        public string Offset
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => offset;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => offset = value;
        }
        /// <summary>
        /// 变量所有的数据属性
        /// </summary>
        public object Value
        {
            // Value holds the reading as an untyped object; it is not written to XML, and
            // GetNodeClassRenders shows it through Value?.ToString(), so a null Value yields a row
            // with null text.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => value;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.value = value;
        }
        /// <summary>
        /// 当前字段的读写属性
        /// </summary>
        public ReadWrite AccessProperty
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => accessProperty;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => accessProperty = value;
        }

        /// <summary>
        /// 根据指定的xml元素加载当前变量的数据
        /// </summary>
        /// <param name="element">指定的xml元素</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void LoadByXmlElement(XElement element)
        {
            // The base class restores its own attributes from the same element before this class
            // reads its attributes; ToXmlElement keeps the same order, so both share one element
            // layout.
            base.LoadByXmlElement(element);
            // Every attribute is read as Attribute(...).Value without a null check, so a missing
            // attribute throws NullReferenceException and the load stops partway, with the fields
            // set before it already overwritten.
            Type = element.Attribute("NodeRenderType").Value;
            VarAddress = element.Attribute("VarAddress").Value;
            // Enum names are parsed case-insensitively, so "int" and "Int" both match; an unknown
            // name throws ArgumentException. ToXmlElement writes the enum name, which is what this
            // expects.
            VarType = (DataType)Enum.Parse(typeof(DataType), element.Attribute("VarType").Value, true);
            Scale = element.Attribute("Scale").Value;
            Offset = element.Attribute("Offset").Value;
            AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), element.Attribute("AccessProperty").Value, true);
            // These three flags are required in every element; bool.Parse accepts "True" or
            // "False" in any letter case, matching the bool.ToString() output written by
            // ToXmlElement.
            Alarm.AlarmEnable = bool.Parse(element.Attribute("AlarmEnable").Value);
            Alarm.ArchiveEnable = bool.Parse(element.Attribute("Archive").Value);
            Alarm.SetLimitEnable = bool.Parse(element.Attribute("SetLimit").Value);
            // Alarm details are read only when AlarmEnable is true, since ToXmlElement writes them
            // only then; with the flag false these Alarm fields keep their previous values.
            if (Alarm.AlarmEnable)
            {
                Alarm.AlarmType = bool.Parse(element.Attribute("AlarmType").Value);
                Alarm.DiscreteAlarmType = bool.Parse(element.Attribute("DiscreteAlarmType").Value);
                // The names DiscreteAlarmePriority and DiscreteAlarmeNote must stay spelled
                // exactly as ToXmlElement writes them; changing either side alone breaks reading
                // of saved elements.
                Alarm.DiscreteAlarmPriority = int.Parse(element.Attribute("DiscreteAlarmePriority").Value);
                Alarm.DiscreteAlarmNote = (element.Attribute("DiscreteAlarmeNote").Value);
                Alarm.LoLoAlarmEnable = bool.Parse(element.Attribute("LoLoAlarmEnable").Value);
                // float.Parse and int.Parse use the current culture, as does ToString() in
                // ToXmlElement, so a value such as 12.5 reads back only under a culture with the
                // same decimal separator; otherwise it throws FormatException or is misread.
                Alarm.LoLoAlarmValue = float.Parse(element.Attribute("LoLoAlarmValue").Value);
                Alarm.LoLoAlarmPriority = int.Parse(element.Attribute("LoLoAlarmPriority").Value);
                Alarm.LoLoAlarmNote = (element.Attribute("LoLoAlarmNote").Value);
                Alarm.LowAlarmEnable = bool.Parse(element.Attribute("LowAlarmEnable").Value);
                Alarm.LowAlarmValue = float.Parse(element.Attribute("LowAlarmValue").Value);
                Alarm.LowAlarmPriority = int.Parse(element.Attribute("LowAlarmPriority").Value);
                Alarm.LowAlarmNote = (element.Attribute("LowAlarmNote").Value);
                Alarm.HighAlarmEnable = bool.Parse(element.Attribute("HighAlarmEnable").Value);
                Alarm.HighAlarmValue = float.Parse(element.Attribute("HighAlarmValue").Value);
                Alarm.HighAlarmPriority = int.Parse(element.Attribute("HighAlarmPriority").Value);
                Alarm.HighAlarmNote = (element.Attribute("HighAlarmNote").Value);
                Alarm.HiHiAlarmEnable = bool.Parse(element.Attribute("HiHiAlarmEnable").Value);
                Alarm.HiHiAlarmValue = float.Parse(element.Attribute("HiHiAlarmValue").Value);
                Alarm.HiHiAlarmPriority = int.Parse(element.Attribute("HiHiAlarmPriority").Value);
                Alarm.HiHiAlarmNote = (element.Attribute("HiHiAlarmNote").Value);

            }
            // ArchivePeriod is a count of seconds, as GetNodeClassRenders splits it into hours,
            // minutes and seconds; it is present only when archiving is on.
            if (Alarm.ArchiveEnable)
            {
                Alarm.ArchivePeriod = int.Parse(element.Attribute("ArchivePeriod").Value);
            }

            // The upper and lower limits are read only when SetLimitEnable is true; nothing here
            // checks that SetLimitMin is below SetLimitMax.
            if (Alarm.SetLimitEnable)
            {
                Alarm.SetLimitMax = float.Parse(element.Attribute("SetLimitMax").Value);
                Alarm.SetLimitMin = float.Parse(element.Attribute("SetLimitMin").Value);

            }
        }

        /// <summary>
        /// 将当前设备节点转换成一个xml元素用来保存
        /// </summary>
        /// <returns>转换之后的Xml元素</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override XElement ToXmlElement()
        {
            // Starts from the base element so NodeClass attributes come first; SetAttributeValue
            // replaces an existing attribute of the same name rather than adding a second one.
            var vxe = base.ToXmlElement();
            vxe.SetAttributeValue("NodeRenderType", Type);
            vxe.SetAttributeValue("VarAddress", VarAddress);
            // Enum values are written through ToString(), giving the member name such as "Int",
            // which Enum.Parse in LoadByXmlElement turns back into the same value.
            vxe.SetAttributeValue("VarType", VarType);
            vxe.SetAttributeValue("Scale", Scale);
            vxe.SetAttributeValue("Offset", Offset);
            vxe.SetAttributeValue("AccessProperty", AccessProperty);
            vxe.SetAttributeValue("AlarmEnable", Alarm.AlarmEnable.ToString());
            vxe.SetAttributeValue("Archive", Alarm.ArchiveEnable.ToString());
            vxe.SetAttributeValue("SetLimit", Alarm.SetLimitEnable.ToString());
            // Each group below is written only when its flag is true, mirroring the gates in
            // LoadByXmlElement, so a disabled group leaves no attributes behind and its Alarm
            // fields are not touched on reload.
            if (Alarm.AlarmEnable)
            {

                vxe.SetAttributeValue("AlarmType", Alarm.AlarmType.ToString());
                vxe.SetAttributeValue("DiscreteAlarmType", Alarm.DiscreteAlarmType.ToString());
                vxe.SetAttributeValue("DiscreteAlarmePriority", Alarm.DiscreteAlarmPriority.ToString());
                // Notes go through ToString(), so a null note throws NullReferenceException here;
                // notes loaded from XML are never null because they come from attribute values.
                vxe.SetAttributeValue("DiscreteAlarmeNote", Alarm.DiscreteAlarmNote.ToString());
                vxe.SetAttributeValue("LoLoAlarmEnable", Alarm.LoLoAlarmEnable.ToString());
                vxe.SetAttributeValue("LoLoAlarmValue", Alarm.LoLoAlarmValue.ToString());
                vxe.SetAttributeValue("LoLoAlarmPriority", Alarm.LoLoAlarmPriority.ToString());
                vxe.SetAttributeValue("LoLoAlarmNote", Alarm.LoLoAlarmNote.ToString());
                vxe.SetAttributeValue("LowAlarmEnable", Alarm.LowAlarmEnable.ToString());
                vxe.SetAttributeValue("LowAlarmValue", Alarm.LowAlarmValue.ToString());
                vxe.SetAttributeValue("LowAlarmPriority", Alarm.LowAlarmPriority.ToString());
                vxe.SetAttributeValue("LowAlarmNote", Alarm.LowAlarmNote.ToString());
                vxe.SetAttributeValue("HighAlarmEnable", Alarm.HighAlarmEnable.ToString());
                vxe.SetAttributeValue("HighAlarmValue", Alarm.HighAlarmValue.ToString());
                vxe.SetAttributeValue("HighAlarmPriority", Alarm.HighAlarmPriority.ToString());
                vxe.SetAttributeValue("HighAlarmNote", Alarm.HighAlarmNote.ToString());
                vxe.SetAttributeValue("HiHiAlarmEnable", Alarm.HiHiAlarmEnable.ToString());
                vxe.SetAttributeValue("HiHiAlarmValue", Alarm.HiHiAlarmValue.ToString());
                vxe.SetAttributeValue("HiHiAlarmPriority", Alarm.HiHiAlarmPriority.ToString());
                vxe.SetAttributeValue("HiHiAlarmNote", Alarm.HiHiAlarmNote.ToString());

            }
            if (Alarm.ArchiveEnable)
            {
                vxe.SetAttributeValue("ArchivePeriod", Alarm.ArchivePeriod.ToString());
            }

            if (Alarm.SetLimitEnable)
            {
                vxe.SetAttributeValue("SetLimit", Alarm.SetLimitEnable.ToString());
                vxe.SetAttributeValue("SetLimitMax", Alarm.SetLimitMax.ToString());
                vxe.SetAttributeValue("SetLimitMin", Alarm.SetLimitMin.ToString());

            }


            return vxe;
        }

        /// <summary>
        /// 获取当前节点所有的属性数据用来显示
        /// </summary>
        /// <returns>属性的数据列表</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            // Base rows come first and this class appends its own in display order, so the list
            // reads top-down as the node is shown.
            var mc = base.GetNodeClassRenders();
            mc.Add(new NodeClassRenderItem("变量地址", VarAddress));
            mc.Add(new NodeClassRenderItem("数据类型", VarType.ToString()));
            mc.Add(new NodeClassRenderItem("系数", Scale.ToString()));
            mc.Add(new NodeClassRenderItem("偏移", Offset.ToString()));
            mc.Add(new NodeClassRenderItem("读写限制", AccessProperty.ToString()));
            mc.Add(new NodeClassRenderItem("变量的数值", Value?.ToString()));
            // All alarm rows appear only when AlarmEnable is true; with it false the list jumps
            // straight to the archive and limit sections.
            if (Alarm.AlarmEnable)
            {
                mc.Add(new NodeClassRenderItem("报警类型", Alarm.AlarmEnable ? "已启动" : "已关闭"));
                // AlarmType picks the branch below: true shows "输入值" and the four level alarms,
                // false shows "存储值" and the discrete alarm settings.
                mc.Add(new NodeClassRenderItem("报警触发方式", Alarm.AlarmType ? "输入值" : "存储值"));


                if (!Alarm.AlarmType)
                {

                    // DiscreteAlarmType true is shown as "状态变0" and false as "状态变1".
                    mc.Add(new NodeClassRenderItem("离散报警触发方式", Alarm.DiscreteAlarmType ? "状态变0" : "状态变1"));
                    mc.Add(new NodeClassRenderItem("离散报警优先级", Alarm.DiscreteAlarmPriority.ToString()));
                    mc.Add(new NodeClassRenderItem("离散报警提示信息", Alarm.DiscreteAlarmNote));
                }
                else
                {
                    // Each level adds its four rows only when its own enable flag is set; the
                    // value, priority and note rows share the labels 报警极值, 报警优先级 and 报警提示信息, so
                    // only the preceding "…报警类型" row tells which level they belong to.
                    if (Alarm.LoLoAlarmEnable)
                    {
                        mc.Add(new NodeClassRenderItem("LoLo报警类型", Alarm.LoLoAlarmEnable ? "已启动" : "已关闭"));
                        mc.Add(new NodeClassRenderItem("报警极值", Alarm.LoLoAlarmValue.ToString()));
                        mc.Add(new NodeClassRenderItem("报警优先级", Alarm.LoLoAlarmPriority.ToString()));
                        mc.Add(new NodeClassRenderItem("报警提示信息", Alarm.LoLoAlarmNote));
                    }
                    if (Alarm.LowAlarmEnable)
                    {
                        mc.Add(new NodeClassRenderItem("Low报警类型", Alarm.LowAlarmEnable ? "已启动" : "已关闭"));
                        mc.Add(new NodeClassRenderItem("报警极值", Alarm.LowAlarmValue.ToString()));
                        mc.Add(new NodeClassRenderItem("报警优先级", Alarm.LowAlarmPriority.ToString()));
                        mc.Add(new NodeClassRenderItem("报警提示信息", Alarm.LowAlarmNote));
                    }
                    if (Alarm.HighAlarmEnable)
                    {
                        mc.Add(new NodeClassRenderItem("High报警类型", Alarm.HighAlarmEnable ? "已启动" : "已关闭"));
                        mc.Add(new NodeClassRenderItem("报警极值", Alarm.HighAlarmValue.ToString()));
                        mc.Add(new NodeClassRenderItem("报警优先级", Alarm.HighAlarmPriority.ToString()));
                        mc.Add(new NodeClassRenderItem("报警提示信息", Alarm.HighAlarmNote));
                    }
                    if (Alarm.HiHiAlarmEnable)
                    {
                        mc.Add(new NodeClassRenderItem("HiHi报警类型", Alarm.HiHiAlarmEnable ? "已启动" : "已关闭"));
                        mc.Add(new NodeClassRenderItem("报警极值", Alarm.HiHiAlarmValue.ToString()));
                        mc.Add(new NodeClassRenderItem("报警优先级", Alarm.HiHiAlarmPriority.ToString()));
                        mc.Add(new NodeClassRenderItem("报警提示信息", Alarm.HiHiAlarmNote));

                    }
                }

            }

            if (Alarm.ArchiveEnable)
            {
                mc.Add(new NodeClassRenderItem("归档类型", Alarm.ArchiveEnable ? "已启动" : "已关闭"));
                // The seconds count is split by integer division: 3725 gives 3725/3600 = 1 hour,
                // 3725%3600 = 125 and 125/60 = 2 minutes, 3725%60 = 5 seconds, shown as "1时2分5秒".
                mc.Add(new NodeClassRenderItem("归档周期", Alarm.ArchivePeriod / 3600 + "时" + Alarm.ArchivePeriod % 3600 / 60 + "分" + Alarm.ArchivePeriod % 60 + "秒"));
            }
            if (Alarm.SetLimitEnable)
            {

                // The limit rows appear only when SetLimitEnable is true, showing the loaded
                // SetLimitMax and SetLimitMin with default float formatting.
                mc.Add(new NodeClassRenderItem("限值触发类型", Alarm.SetLimitEnable ? "已启动" : "已关闭"));
                mc.Add(new NodeClassRenderItem("数值上限", Alarm.SetLimitMax.ToString()));
                mc.Add(new NodeClassRenderItem("数值下限", Alarm.SetLimitMin.ToString()));
            }
            return mc;

        }
    }
}
