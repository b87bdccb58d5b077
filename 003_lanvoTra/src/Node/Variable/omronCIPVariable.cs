/*
 * Represents one OmronCIP variable node and moves its settings between three forms: an XML
 * element, a live object, and label/value rows for a property table. The node holds an address, a
 * data type, scale and offset strings, an access mode, a runtime value, and one alarm object with
 * alarm, archive and set-limit settings. LoadByXmlElement and ToXmlElement each let the base class
 * handle its own part first, then read or write this class's attributes under matching names.
 * Alarm, archive and set-limit attributes are read, written and rendered only when their enable
 * flag is true, so each flag has to be set before the values that depend on it. Value is shown in
 * the property table but never written to or read from XML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using lanvoTra.Node.NodeBase;
using pelroNex.Common;
using System.Diagnostics;
using pelroNex;
using pelroNex.Common.OmronCIP;
using lanvoTra.Form;
namespace lanvoTra.Node.Variable
{
    /// <summary>
    /// A variable node that both NodeClass and IXmlConvert callers use, through the three
    /// overridden methods below.
    /// </summary>
    public class OmronCIPVariable : NodeClass, IXmlConvert
    {
        /// <summary>
        /// Created empty in the constructor, so code that adds child variables needs no null check;
        /// the XML and render methods here do not touch it.
        /// </summary>
        public List<OmronCIPVariable> varList;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string varAddress;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ComplexDataType varType;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string type;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string scale;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string offset;
        /// <summary>
        /// Runtime output of the variable. It starts as null, and the render method calls ToString
        /// on it with a null check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object value;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ReadWrite accessProperty;
        /// <summary>
        /// Created once in the constructor. LoadByXmlElement writes into this same object and does
        /// not replace it.
        /// </summary>
        public AlarmEnitity Alarm;
        /// <summary>
        /// NodeType and NodeHead are base-class fields that identify this node kind. The other
        /// defaults give a new variable a scale of "1", an offset of "X", a Short data type and the
        /// read-only access mode before any XML is loaded.
        /// </summary>
        public OmronCIPVariable()
        {
            varList = new List<OmronCIPVariable>();
            Name = "Variable";
            Description = "";
            NodeType = 100;
            NodeHead = "OmronCIP";
            Type = "通用";
            Scale = "1";
            Offset = "X";
            VarType = ComplexDataType.Short;
            AccessProperty = ReadWrite.只读;
            this.Alarm = new AlarmEnitity();
        }
        /// <summary>
        /// 变量地址
        /// </summary>
        public string VarAddress { get => varAddress; set => varAddress = value; }
        /// <summary>
        /// 变量类型
        /// </summary>
        public ComplexDataType VarType { get => varType; set => varType = value; }
        /// <summary>
        /// 类型区分
        /// </summary>
        public string Type { get => type; set => type = value; }
        /// <summary>
        /// 比例系数
        /// </summary>
        public string Scale { get => scale; set => scale = value; }
        /// <summary>
        /// 偏移值
        /// </summary>
        public string Offset { get => offset; set => offset = value; }
        /// <summary>
        /// 输出
        /// </summary>
        public object Value { get => value; set => this.value = value; }
        /// <summary>
        /// 访问属性
        /// </summary>
        public ReadWrite AccessProperty { get => accessProperty; set => accessProperty = value; }
        /// <summary>
        /// 从XML再生
        /// </summary>
        /// <param name="element"></param>
        public override void LoadByXmlElement(XElement element)
        {
            // Runs first so the base class reads its shared attributes before the ones that belong
            // to this class.
            base.LoadByXmlElement(element);
            // Only varAddress may be missing: the ?. leaves VarAddress null. Every later attribute
            // is used directly, so if one is missing, .Value throws NullReferenceException.
            this.VarAddress = element.Attribute("varAddress")?.Value;
            this.Type = element.Attribute("type").Value;
            // Enum.Parse with ignoreCase true accepts the member name that ToXmlElement writes. An
            // unknown name throws ArgumentException.
            this.VarType = (ComplexDataType)Enum.Parse(typeof(ComplexDataType), element.Attribute("varType").Value, true);
            this.Scale = element.Attribute("scale").Value;
            this.Offset = element.Attribute("offset").Value;
            this.AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), element.Attribute("access").Value, true);
            // bool.Parse ignores case and matches the "True"/"False" text that bool.ToString
            // writes. All three enable flags are read here, before the blocks that depend on them.
            this.Alarm.AlarmEnable = bool.Parse(element.Attribute("alarmEnable").Value);
            this.Alarm.ArchiveEnable = bool.Parse(element.Attribute("archiveEnable").Value);
            this.Alarm.SetLimitEnable = bool.Parse(element.Attribute("setLimitEnable").Value);
            // The threshold and note attributes are read only when alarms are enabled. This
            // matches ToXmlElement, which writes them only in that case, so a disabled alarm does
            // not require them in the XML.
            if (this.Alarm.AlarmEnable)
            {
                this.Alarm.AlarmType = bool.Parse(element.Attribute("alarmType").Value);
                this.Alarm.DiscreteAlarmType = bool.Parse(element.Attribute("discreteAlarmType").Value);
                this.Alarm.DiscreteAlarmPriority = int.Parse(element.Attribute("discreteAlarmPriority").Value);
                this.Alarm.DiscreteAlarmNote = element.Attribute("discreteAlarmNote").Value;
                this.Alarm.LoLoAlarmEnable = bool.Parse(element.Attribute("loloAlarmEnable").Value);
                // float.Parse uses the current culture, and so does the float.ToString that writes
                // the value. A value like 1.5 reads back correctly only if both sides use the same
                // decimal separator.
                this.Alarm.LoLoAlarmValue = float.Parse(element.Attribute("loloAlarmValue").Value);
                this.Alarm.LoLoAlarmPriority = int.Parse(element.Attribute("loloAlarmPriority").Value);
                this.Alarm.LoLoAlarmNote = element.Attribute("loloAlarmNote").Value;
                this.Alarm.LowAlarmEnable = bool.Parse(element.Attribute("lowAlarmEnable").Value);
                this.Alarm.LowAlarmValue = float.Parse(element.Attribute("lowAlarmValue").Value);
                this.Alarm.LowAlarmPriority = int.Parse(element.Attribute("lowAlarmPriority").Value);
                this.Alarm.LowAlarmNote = element.Attribute("lowAlarmNote").Value;
                this.Alarm.HighAlarmEnable = bool.Parse(element.Attribute("highAlarmEnable").Value);
                this.Alarm.HighAlarmValue = float.Parse(element.Attribute("highAlarmValue").Value);
                this.Alarm.HighAlarmPriority = int.Parse(element.Attribute("highAlarmPriority").Value);
                this.Alarm.HighAlarmNote = element.Attribute("highAlarmNote").Value;
                this.Alarm.HiHiAlarmEnable = bool.Parse(element.Attribute("hihiAlarmEnable").Value);
                this.Alarm.HiHiAlarmValue = float.Parse(element.Attribute("hihiAlarmValue").Value);
                this.Alarm.HiHiAlarmPriority = int.Parse(element.Attribute("hihiAlarmPriority").Value);
                this.Alarm.HiHiAlarmNote = element.Attribute("hihiAlarmNote").Value;
            }
            // The archive period is an integer number of seconds; the render method splits it into
            // hours, minutes and seconds.
            if (this.Alarm.ArchiveEnable)
            {
                this.Alarm.ArchivePeriod = int.Parse(element.Attribute("archivePeriod").Value);
            }
            // Both limits are needed only when set limits are enabled. Otherwise SetLimitMax and
            // SetLimitMin keep whatever values the Alarm object already had.
            if (this.Alarm.SetLimitEnable)
            {
                this.Alarm.SetLimitMax = float.Parse(element.Attribute("setLimitMax").Value);
                this.Alarm.SetLimitMin = float.Parse(element.Attribute("setLimitMin").Value);
            }
        }
        /// <summary>
        /// 转换成XML元素
        /// </summary>
        /// <returns></returns>
        public override XElement ToXmlElement()
        {
            // Starts from the base element and adds this class's attributes to it.
            // SetAttributeValue replaces an attribute that already has the same name and leaves
            // the attribute out when the value is null, so a null VarAddress produces no
            // varAddress attribute.
            XElement element = base.ToXmlElement();
            element.SetAttributeValue("varAddress", this.VarAddress);
            element.SetAttributeValue("type", this.Type);
            // The enum is passed as an object, and XLinq converts it with ToString, so the member
            // name is stored. LoadByXmlElement parses that name back.
            element.SetAttributeValue("varType", this.VarType);
            element.SetAttributeValue("scale", this.Scale);
            element.SetAttributeValue("offset", this.Offset);
                element.SetAttributeValue("access", this.AccessProperty);
                element.SetAttributeValue("alarmEnable", this.Alarm.AlarmEnable.ToString());
            element.SetAttributeValue("archiveEnable", this.Alarm.ArchiveEnable.ToString());
            element.SetAttributeValue("setLimitEnable", this.Alarm.SetLimitEnable.ToString());
            // Writes the dependent attributes under the same enable flags that LoadByXmlElement
            // checks, so a saved element always reloads with the attributes it needs.
            if (this.Alarm.AlarmEnable)
            {
                element.SetAttributeValue("alarmType", this.Alarm.AlarmType.ToString());
                element.SetAttributeValue("discreteAlarmType", this.Alarm.DiscreteAlarmType.ToString());
                element.SetAttributeValue("discreteAlarmPriority", this.Alarm.DiscreteAlarmPriority.ToString());
                element.SetAttributeValue("discreteAlarmNote", this.Alarm.DiscreteAlarmNote.ToString());
                element.SetAttributeValue("loloAlarmEnable", this.Alarm.LoLoAlarmEnable.ToString());
                element.SetAttributeValue("loloAlarmValue", this.Alarm.LoLoAlarmValue.ToString());
                element.SetAttributeValue("loloAlarmPriority", this.Alarm.LoLoAlarmPriority.ToString());
                element.SetAttributeValue("loloAlarmNote", this.Alarm.LoLoAlarmNote.ToString());
                element.SetAttributeValue("lowAlarmEnable", this.Alarm.LowAlarmEnable.ToString());
                element.SetAttributeValue("lowAlarmValue", this.Alarm.LowAlarmValue.ToString());
                element.SetAttributeValue("lowAlarmPriority", this.Alarm.LowAlarmPriority.ToString());
                element.SetAttributeValue("lowAlarmNote", this.Alarm.LowAlarmNote.ToString());
                element.SetAttributeValue("highAlarmEnable", this.Alarm.HighAlarmEnable.ToString());
                element.SetAttributeValue("highAlarmValue", this.Alarm.HighAlarmValue.ToString());
                element.SetAttributeValue("highAlarmPriority", this.Alarm.HighAlarmPriority.ToString());
                element.SetAttributeValue("highAlarmNote", this.Alarm.HighAlarmNote.ToString());
                element.SetAttributeValue("hihiAlarmEnable", this.Alarm.HiHiAlarmEnable.ToString());
                element.SetAttributeValue("hihiAlarmValue", this.Alarm.HiHiAlarmValue.ToString());
                element.SetAttributeValue("hihiAlarmPriority", this.Alarm.HiHiAlarmPriority.ToString());
                element.SetAttributeValue("hihiAlarmNote", this.Alarm.HiHiAlarmNote.ToString());
            }
            // Written only when archiving is enabled, under the same condition LoadByXmlElement
            // uses to read it.
            if (this.Alarm.ArchiveEnable)
            {
                element.SetAttributeValue("archivePeriod", this.Alarm.ArchivePeriod.ToString());
            }
            if (this.Alarm.SetLimitEnable)
            {
                // setLimitEnable was already written above. SetAttributeValue overwrites it with
                // the same value, so the element still has only one such attribute.
                element.SetAttributeValue("setLimitEnable", this.Alarm.SetLimitEnable.ToString());
                element.SetAttributeValue("setLimitMax", this.Alarm.SetLimitMax.ToString());
                element.SetAttributeValue("setLimitMin", this.Alarm.SetLimitMin.ToString());
            }
            return element;
        }
        /// <summary>
        /// 渲染到属性表的元素
        /// </summary>
        /// <returns></returns>
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            // Starts from the base class rows, so this class's rows come after the shared ones.
            List<NodeClassRenderItem> nodeClassRenderItemList = base.GetNodeClassRenders();
            // VarAddress and Value may be null, so both use ?. and the row gets a null value.
            // Scale and Offset are set in the constructor and called directly.
            nodeClassRenderItemList.Add(new NodeClassRenderItem("变量地址", this.VarAddress?.ToString()));
            nodeClassRenderItemList.Add(new NodeClassRenderItem("变量类型", this.VarType.ToString()));
            nodeClassRenderItemList.Add(new NodeClassRenderItem("比例系数", this.Scale.ToString()));
            nodeClassRenderItemList.Add(new NodeClassRenderItem("偏移值", this.Offset.ToString()));
            nodeClassRenderItemList.Add(new NodeClassRenderItem("访问属性", this.AccessProperty.ToString()));
            nodeClassRenderItemList.Add(new NodeClassRenderItem("输出", this.Value?.ToString()));
            // None of the alarm rows appear unless alarms are enabled.
            if (this.Alarm.AlarmEnable)
            {
                nodeClassRenderItemList.Add(new NodeClassRenderItem("报警使能", this.Alarm.AlarmEnable ? "启用" : "停用"));
                // AlarmType chooses between the two alarm modes shown below: true selects the four
                // analog limit levels, false selects the single discrete alarm.
                nodeClassRenderItemList.Add(new NodeClassRenderItem("报警类型", this.Alarm.AlarmType ? "模拟量报警" : "开关量报警"));
                // For the discrete mode, only the discrete type, priority and note are shown; the
                // four limit levels are skipped.
                if (!this.Alarm.AlarmType)
                {
                    // DiscreteAlarmType true renders the label with 1, false the label with 0.
                    nodeClassRenderItemList.Add(new NodeClassRenderItem("开关量类型", this.Alarm.DiscreteAlarmType?"1报警":"0报警"));
                    nodeClassRenderItemList.Add(new NodeClassRenderItem("开关量报警优先级", this.Alarm.DiscreteAlarmPriority.ToString()));
                    nodeClassRenderItemList.Add(new NodeClassRenderItem("开关量报警备注", this.Alarm.DiscreteAlarmNote));
                }
                else
                {
                    // In analog mode, each of the four levels (LoLo, Low, High, HiHi) adds its
                    // enable, limit, priority and note rows only when that level is enabled.
                    if (this.Alarm.LoLoAlarmEnable)
                    {
                        nodeClassRenderItemList.Add(new NodeClassRenderItem("LoLo报警使能", this.Alarm.LoLoAlarmEnable ? "启用" : "停用"));
                        nodeClassRenderItemList.Add(new NodeClassRenderItem("LoLo报警限值", this.Alarm.LoLoAlarmValue.ToString()));
                        nodeClassRenderItemList.Add(new NodeClassRenderItem("LoLo报警优先级", this.Alarm.LoLoAlarmPriority.ToString()));
                        nodeClassRenderItemList.Add(new NodeClassRenderItem("LoLo报警备注", this.Alarm.LoLoAlarmNote));
                    }
                    if (this.Alarm.LowAlarmEnable)
                    {
                        nodeClassRenderItemList.Add(new NodeClassRenderItem("Low报警使能", this.Alarm.LowAlarmEnable ? "启用" : "停用"));
                        nodeClassRenderItemList.Add(new NodeClassRenderItem("Low报警限值", this.Alarm.LowAlarmValue.ToString()));
                        nodeClassRenderItemList.Add(new NodeClassRenderItem("Low报警优先级", this.Alarm.LowAlarmPriority.ToString()));
                        nodeClassRenderItemList.Add(new NodeClassRenderItem("Low报警备注", this.Alarm.LowAlarmNote));
                    }
                    if (this.Alarm.HighAlarmEnable)
                    {
                        nodeClassRenderItemList.Add(new NodeClassRenderItem("High报警使能", this.Alarm.HighAlarmEnable ? "启用" : "停用"));
                        nodeClassRenderItemList.Add(new NodeClassRenderItem("High报警限值", this.Alarm.HighAlarmValue.ToString()));
                        nodeClassRenderItemList.Add(new NodeClassRenderItem("High报警优先级", this.Alarm.HighAlarmPriority.ToString()));
                        nodeClassRenderItemList.Add(new NodeClassRenderItem("High报警备注", this.Alarm.HighAlarmNote));
                    }
                    if (this.Alarm.HiHiAlarmEnable)
                    {
                        nodeClassRenderItemList.Add(new NodeClassRenderItem("HiHi报警使能", this.Alarm.HiHiAlarmEnable ? "启用" : "停用"));
                        nodeClassRenderItemList.Add(new NodeClassRenderItem("HiHi报警限值", this.Alarm.HiHiAlarmValue.ToString()));
                        nodeClassRenderItemList.Add(new NodeClassRenderItem("HiHi报警优先级", this.Alarm.HiHiAlarmPriority.ToString()));
                        nodeClassRenderItemList.Add(new NodeClassRenderItem("HiHi报警备注", this.Alarm.HiHiAlarmNote));
                    }
                }
            }
            // Archive rows are added whether or not alarms are enabled, because they depend only
            // on ArchiveEnable.
            if (this.Alarm.ArchiveEnable)
            {
                nodeClassRenderItemList.Add(new NodeClassRenderItem("归档使能", this.Alarm.ArchiveEnable ? "启用" : "停用"));
                // Integer division splits the seconds. For example, 3725 gives 3725/3600 = 1 hour,
                // 3725%3600/60 = 125/60 = 2 minutes, and 3725%60 = 5 seconds, so the row reads
                // 1小时2分5秒.
                nodeClassRenderItemList.Add(new NodeClassRenderItem("归档周期", (this.Alarm.ArchivePeriod/3600).ToString()+"小时"
                    + (this.Alarm.ArchivePeriod%3600/60).ToString()+"分"
                    + (this.Alarm.ArchivePeriod % 60).ToString()+"秒"));
            }
            // Set-limit rows depend only on SetLimitEnable, like the XML attributes for these
            // limits.
            if (this.Alarm.SetLimitEnable)
            {
                nodeClassRenderItemList.Add(new NodeClassRenderItem("设定限值使能", this.Alarm.SetLimitEnable ? "启用" : "停用"));
                nodeClassRenderItemList.Add(new NodeClassRenderItem("设定最大限值", this.Alarm.SetLimitMax.ToString()));
                nodeClassRenderItemList.Add(new NodeClassRenderItem("设定最小限值", this.Alarm.SetLimitMin.ToString()));
            }
            // Returns one list with the base rows first, then the variable rows, then the alarm,
            // archive and set-limit rows that are enabled.
            return nodeClassRenderItemList;
        }
    }
}
