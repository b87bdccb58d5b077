/*
 * Models one addressable variable in the node tree, holding its address, numeric type, start
 * value, scale, offset, access mode, a runtime value and an alarm/archive/limit settings object.
 * It round-trips through the attributes of a single XML element. LoadByXmlElement and ToXmlElement
 * both layer their attributes on top of the base node's, and both use the three flags AlarmEnable,
 * ArchiveEnable and SetLimitEnable on the shared Alarm object to decide which optional attribute
 * groups exist. GetNodeClassRenders flattens the same state into label/value pairs for display,
 * following the same flags plus the alarm kind and the per-level enables.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Linq;
using pelroNex.Common;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Variable
{
    /// <summary>
    /// Scale, Offset and Start are kept as strings and are never parsed here, so any text can be
    /// stored and written back unchanged. Value is neither saved nor loaded; it only shows up in
    /// the render list.
    /// </summary>
    public class MewtocolVariable : Node.NodeBase.NodeClass, Node.NodeBase.IXmlConvert
    {
        /// <summary>
        /// MewTocol变量地址描述
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String varAddress;
        /// <summary>
        /// MewTocol变量数值类型
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataType varType;
        /// <summary>
        /// MewTocol变量类型
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String type;
        /// <summary>
        /// 开始地址
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String start;
        /// <summary>
        /// 缩放比例
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String scale;
        /// <summary>
        /// 偏移量
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private String offset;
        /// <summary>
        /// 值
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object value;
        /// <summary>
        /// 读写属性
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ReadWrite accessProperty;
        /// <summary>
        /// Created once in the constructor and dereferenced without null checks by the load, save
        /// and render methods, so replacing it with null makes all three throw.
        /// </summary>
        public AlarmEnitity Alarm;

        /// <summary>
        /// Sets the defaults a freshly created variable shows before any XML is loaded. The Type
        /// string and the VarType enum are assigned separately and nothing keeps them in step.
        /// </summary>
        public MewtocolVariable() 
        {
            this.Alarm = new AlarmEnitity();

            Name = "新建变量";
            Description = "描述";
            VarAddress = "D0";
            NodeType = 100;
            NodeHead = "V";
            Type = "INT";
            Start = "0";
            Scale = "1";
            Offset = "0";
            VarType = DataType.Int;
            this.AccessProperty = ReadWrite.只读;
        }

        /// <summary>
        /// MewTocol变量地址描述
        /// </summary>
        public string VarAddress { get => varAddress; set => varAddress = value; }

        /// <summary>
        /// MewTocol变量数值类型
        /// </summary>
        public DataType VarType { get => varType; set => varType = value; }

        /// <summary>
        /// MewTocol变量类型
        /// </summary>
        public string Type { get => type; set => type = value; }

        /// <summary>
        /// 开始地址
        /// </summary>
        public string Start { get => start; set => start = value; }

        /// <summary>
        /// 缩放比例
        /// </summary>
        public string Scale { get => scale; set => scale = value; }

        /// <summary>
        /// 偏移量
        /// </summary>
        public string Offset { get => offset; set => offset = value; }

        /// <summary>
        /// 值
        /// </summary>
        public object Value { get => this.value; set => this.value = value; }

        /// <summary>
        /// 读写属性
        /// </summary>
        public ReadWrite AccessProperty { get => accessProperty; set => accessProperty = value; }

        /// <summary>
        /// The base class reads its attributes first and the variable's own attributes follow.
        /// XElement.Attribute returns null for a missing name and .Value then throws, so every
        /// unconditional attribute below must be present. Alarm fields in a disabled group are not
        /// assigned and keep whatever values they already held.
        /// </summary>
        public override void LoadByXmlElement(XElement element)
        {
            base.LoadByXmlElement(element);

            this.Type = element.Attribute("type").Value;
            this.VarAddress = element.Attribute("address").Value;
            // Enum.Parse with ignoreCase true accepts the enum member name in any casing, which
            // matches the member name ToXmlElement writes. An unknown name throws
            // ArgumentException.
            this.VarType = (DataType)Enum.Parse(typeof(DataType), element.Attribute("vartype").Value, true);
            this.Scale = element.Attribute("scale").Value;
            this.Offset = element.Attribute("offset").Value;
            this.Start = element.Attribute("startvalue").Value;
            this.AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), element.Attribute("readwriteproperty").Value, true);
            // The three flags must be read before the conditional blocks, because they decide
            // which groups of attributes are expected. Boolean.Parse accepts "True"/"False" in any
            // case, which is what bool.ToString() produces on save.
            this.Alarm.AlarmEnable = Boolean.Parse(element.Attribute("AlarmEnable").Value);
            this.Alarm.ArchiveEnable = Boolean.Parse(element.Attribute("ArchiveEnable").Value);
            this.Alarm.SetLimitEnable = Boolean.Parse(element.Attribute("SetLimitEnable").Value);


            // Every level's enable, threshold, priority and note is read whenever alarms are on,
            // even levels that are turned off. This mirrors ToXmlElement, which writes all of them
            // under the same flag.
            if (this.Alarm.AlarmEnable)
            {
                this.Alarm.AlarmType = Boolean.Parse(element.Attribute("AlarmType").Value);
                this.Alarm.DiscreteAlarmType = Boolean.Parse(element.Attribute("DiscreteAlarmType").Value);
                this.Alarm.DiscreteAlarmPriority = Int32.Parse(element.Attribute("DiscreteAlarmPriority").Value);
                this.Alarm.DiscreteAlarmNote = element.Attribute("DiscreteAlarmNote").Value;
                this.Alarm.LoLoAlarmEnable = Boolean.Parse(element.Attribute("LoLoAlarmEnable").Value);
                // float.Parse uses the current culture, and ToXmlElement formats with the current
                // culture too. A file saved under a culture with a comma decimal separator, e.g.
                // "1,5", may therefore not load the same way under a culture that expects a
                // period.
                this.Alarm.LoLoAlarmValue = float.Parse(element.Attribute("LoLoAlarmValue").Value);
                this.Alarm.LoLoAlarmPriority = Int32.Parse(element.Attribute("LoLoAlarmPriority").Value);
                this.Alarm.LoLoAlarmNote = element.Attribute("LoLoAlarmNote").Value;

                this.Alarm.LowAlarmEnable = Boolean.Parse(element.Attribute("LowAlarmEnable").Value);
                this.Alarm.LowAlarmValue = float.Parse(element.Attribute("LowAlarmValue").Value);
                this.Alarm.LowAlarmPriority = Int32.Parse(element.Attribute("LowAlarmPriority").Value);
                this.Alarm.LowAlarmNote = element.Attribute("LowAlarmNote").Value;

                this.Alarm.HighAlarmEnable = Boolean.Parse(element.Attribute("HighAlarmEnable").Value);
                this.Alarm.HighAlarmValue = float.Parse(element.Attribute("HighAlarmValue").Value);
                this.Alarm.HighAlarmPriority = Int32.Parse(element.Attribute("HighAlarmPriority").Value);
                this.Alarm.HighAlarmNote = element.Attribute("HighAlarmNote").Value;

                this.Alarm.HiHiAlarmEnable = Boolean.Parse(element.Attribute("HiHiAlarmEnable").Value);
                this.Alarm.HiHiAlarmValue = float.Parse(element.Attribute("HiHiAlarmValue").Value);
                this.Alarm.HiHiAlarmPriority = Int32.Parse(element.Attribute("HiHiAlarmPriority").Value);
                this.Alarm.HiHiAlarmNote = element.Attribute("HiHiAlarmNote").Value;
            }


            // The period is only read when archiving is on. GetNodeClassRenders formats it as a
            // count of seconds.
            if(this.Alarm.ArchiveEnable)
            {
                this.Alarm.ArchivePeriod = Int32.Parse(element.Attribute("ArchivePeriod").Value);
            }

            // SetLimitMax and SetLimitMin are parsed as they stand, and nothing checks that the
            // maximum is not below the minimum.
            if(this.Alarm.SetLimitEnable)
            {
                this.Alarm.SetLimitMax =float.Parse(element.Attribute("SetLimitMax").Value);
                this.Alarm.SetLimitMin = float.Parse(element.Attribute("SetLimitMin").Value);
            }

        }

        /// <summary>
        /// Produces the counterpart of LoadByXmlElement. Each conditional group is written under
        /// the same flag that the loader tests, so an element this method writes contains exactly
        /// the attributes the loader will ask for.
        /// </summary>
        public override XElement ToXmlElement()
        {
            // Starting from the base element keeps the base attributes that LoadByXmlElement
            // passes on to base.LoadByXmlElement.
            XElement xElement = base.ToXmlElement();
            xElement.SetAttributeValue("type", this.Type);
            xElement.SetAttributeValue("address", this.VarAddress);
            // The enum objects are passed without an explicit ToString. The attribute text comes
            // out as the member name, which Enum.Parse reads back.
            xElement.SetAttributeValue("vartype", this.VarType);
            xElement.SetAttributeValue("scale", this.Scale);
            xElement.SetAttributeValue("offset", this.Offset);
            xElement.SetAttributeValue("startvalue", this.Start);
            xElement.SetAttributeValue("readwriteproperty", this.AccessProperty);
            xElement.SetAttributeValue("AlarmEnable", this.Alarm.AlarmEnable.ToString());
            xElement.SetAttributeValue("ArchiveEnable", this.Alarm.ArchiveEnable.ToString());
            xElement.SetAttributeValue("SetLimitEnable", this.Alarm.SetLimitEnable.ToString());

            // The alarm notes are strings, and calling ToString on them requires each one to be
            // non-null whenever alarms are enabled.
            if (this.Alarm.AlarmEnable)
            {
                xElement.SetAttributeValue("AlarmType", this.Alarm.AlarmType.ToString());
                xElement.SetAttributeValue("DiscreteAlarmType", this.Alarm.DiscreteAlarmType.ToString());
                xElement.SetAttributeValue("DiscreteAlarmPriority", this.Alarm.DiscreteAlarmPriority.ToString());
                xElement.SetAttributeValue("DiscreteAlarmNote", this.Alarm.DiscreteAlarmNote.ToString());
                xElement.SetAttributeValue("LoLoAlarmEnable", this.Alarm.LoLoAlarmEnable.ToString());
                xElement.SetAttributeValue("LoLoAlarmValue", this.Alarm.LoLoAlarmValue.ToString());
                xElement.SetAttributeValue("LoLoAlarmPriority", this.Alarm.LoLoAlarmPriority.ToString());
                xElement.SetAttributeValue("LoLoAlarmNote", this.Alarm.LoLoAlarmNote.ToString());
                xElement.SetAttributeValue("LowAlarmEnable", this.Alarm.LowAlarmEnable.ToString());
                xElement.SetAttributeValue("LowAlarmValue", this.Alarm.LowAlarmValue.ToString());
                xElement.SetAttributeValue("LowAlarmPriority", this.Alarm.LowAlarmPriority.ToString());
                xElement.SetAttributeValue("LowAlarmNote", this.Alarm.LowAlarmNote.ToString());
                xElement.SetAttributeValue("HighAlarmEnable", this.Alarm.HighAlarmEnable.ToString());
                xElement.SetAttributeValue("HighAlarmValue", this.Alarm.HighAlarmValue.ToString());
                xElement.SetAttributeValue("HighAlarmPriority", this.Alarm.HighAlarmPriority.ToString());
                xElement.SetAttributeValue("HighAlarmNote", this.Alarm.HighAlarmNote.ToString());
                xElement.SetAttributeValue("HiHiAlarmEnable", this.Alarm.HiHiAlarmEnable.ToString());
                xElement.SetAttributeValue("HiHiAlarmValue", this.Alarm.HiHiAlarmValue.ToString());
                xElement.SetAttributeValue("HiHiAlarmPriority", this.Alarm.HiHiAlarmPriority.ToString());
                xElement.SetAttributeValue("HiHiAlarmNote", this.Alarm.HiHiAlarmNote.ToString());
            }


            // With ArchiveEnable false no ArchivePeriod attribute is written, and the loader then
            // skips it.
            if (this.Alarm.ArchiveEnable)
            {
                xElement.SetAttributeValue("ArchivePeriod", this.Alarm.ArchivePeriod.ToString());
            }

            if (this.Alarm.SetLimitEnable)
            {
                // SetAttributeValue replaces an attribute that has the same name, so the element
                // still ends up with a single SetLimitEnable attribute.
                xElement.SetAttributeValue("SetLimitEnable", this.Alarm.SetLimitEnable.ToString());
                xElement.SetAttributeValue("SetLimitMax", this.Alarm.SetLimitMax.ToString());
                xElement.SetAttributeValue("SetLimitMin", this.Alarm.SetLimitMin.ToString());
            }

            return xElement;
        }

        /// <summary>
        /// Appends this variable's rows after the base node's rows, so the base rows always come
        /// first in the display order.
        /// </summary>
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            List<NodeClassRenderItem> resultList = base.GetNodeClassRenders();

            resultList.Add(new NodeClassRenderItem("地址", this.VarAddress));
            resultList.Add(new NodeClassRenderItem("数据类型", this.VarType.ToString()));
            resultList.Add(new NodeClassRenderItem("开始值", this.Start));
            resultList.Add(new NodeClassRenderItem("缩放比例", this.Scale.ToString()));
            resultList.Add(new NodeClassRenderItem("偏移", this.Offset.ToString()));
            resultList.Add(new NodeClassRenderItem("读取方式", this.AccessProperty.ToString()));
            // The null-conditional operator keeps an unset Value from throwing and passes null as
            // the displayed text.
            resultList.Add(new NodeClassRenderItem("值", this.Value?.ToString()));
            // Inside this block AlarmEnable is known to be true, so the first row it adds always
            // reads "Y".
            if (this.Alarm.AlarmEnable)
            {
                resultList.Add(new NodeClassRenderItem("产生告警", this.Alarm.AlarmEnable == true ? "Y" : "N"));
                resultList.Add(new NodeClassRenderItem("计数量报警", this.Alarm.AlarmType == true ? "Y" : "N"));

                // AlarmType false selects the discrete alarm fields. AlarmType true selects the
                // four threshold levels, and each level is listed only when its own enable flag is
                // set.
                if (this.Alarm.AlarmType == false)
                {
                    resultList.Add(new NodeClassRenderItem("气动触发量", this.Alarm.DiscreteAlarmType == true ? "Y" : "N"));
                    resultList.Add(new NodeClassRenderItem("告警优先级", this.Alarm.DiscreteAlarmPriority.ToString()));
                    resultList.Add(new NodeClassRenderItem("报警定义", this.Alarm.DiscreteAlarmNote));
                }
                else
                {
                    // The levels are added in the fixed order LoLo, Low, High, HiHi, and each one
                    // that is enabled contributes four rows.
                    if (this.Alarm.LoLoAlarmEnable == true)
                    {
                        resultList.Add(new NodeClassRenderItem("低低报", this.Alarm.LoLoAlarmEnable == true ? "Y" : "N"));
                        resultList.Add(new NodeClassRenderItem("低报阈值", this.Alarm.LoLoAlarmValue.ToString()));
                        resultList.Add(new NodeClassRenderItem("低低报优先级", this.Alarm.LoLoAlarmPriority.ToString()));
                        resultList.Add(new NodeClassRenderItem("报警定义", this.Alarm.LoLoAlarmNote));
                    }
                    if (this.Alarm.LowAlarmEnable == true)
                    {
                        resultList.Add(new NodeClassRenderItem("低报", this.Alarm.LowAlarmEnable == true ? "Y" : "N"));
                        resultList.Add(new NodeClassRenderItem("低报阈值", this.Alarm.LowAlarmValue.ToString()));
                        resultList.Add(new NodeClassRenderItem("低报优先级", this.Alarm.LowAlarmPriority.ToString()));
                        resultList.Add(new NodeClassRenderItem("报警定义", this.Alarm.LowAlarmNote));
                    }
                    if (this.Alarm.HighAlarmEnable == true)
                    {
                        resultList.Add(new NodeClassRenderItem("高报", this.Alarm.HighAlarmEnable == true ? "Y" : "N"));
                        resultList.Add(new NodeClassRenderItem("高报阈值", this.Alarm.HighAlarmValue.ToString()));
                        resultList.Add(new NodeClassRenderItem("高报优先级", this.Alarm.HighAlarmPriority.ToString()));
                        resultList.Add(new NodeClassRenderItem("报警定义", this.Alarm.HighAlarmNote));
                    }
                    if (this.Alarm.HiHiAlarmEnable == true)
                    {
                        resultList.Add(new NodeClassRenderItem("高高报", this.Alarm.HiHiAlarmEnable == true ? "Y" : "N"));
                        resultList.Add(new NodeClassRenderItem("高高报阈值", this.Alarm.HiHiAlarmValue.ToString()));
                        resultList.Add(new NodeClassRenderItem("高高报优先级", this.Alarm.HiHiAlarmPriority.ToString()));
                        resultList.Add(new NodeClassRenderItem("报警定义", this.Alarm.HiHiAlarmNote));
                    }
                }
            }



            // The archive, limit and alarm sections are independent, so any combination of the
            // three can appear.
            if (this.Alarm.ArchiveEnable)
            {
                resultList.Add(new NodeClassRenderItem("归档", this.Alarm.ArchiveEnable == true ? "Y" : "N"));
                // Integer division splits ArchivePeriod seconds into hours, minutes and seconds
                // without zero padding. For example, 3725 gives 3725/3600 = 1, (3725%3600)/60 =
                // 125/60 = 2 and 3725%60 = 5, which displays as "1:2:5".
                resultList.Add(new NodeClassRenderItem("归档周期"
                                                    , $"{(this.Alarm.ArchivePeriod / 3600).ToString()}:{((this.Alarm.ArchivePeriod % 3600) / 60).ToString()}:{(this.Alarm.ArchivePeriod % 60).ToString()}")) ;
            }

            // Only shown when limits are enabled, which matches the flag ToXmlElement uses to
            // decide whether to write SetLimitMax and SetLimitMin.
            if (this.Alarm.SetLimitEnable)
            {
                resultList.Add(new NodeClassRenderItem("设置限制", this.Alarm.SetLimitEnable == true ? "Y" : "N"));
                resultList.Add(new NodeClassRenderItem("限制最大", this.Alarm.SetLimitMax.ToString()));
                resultList.Add(new NodeClassRenderItem("限制最小", this.Alarm.SetLimitMin.ToString()));
            }

            // The returned list is the one obtained from the base method with these rows added to
            // it.
            return resultList;
        }
    }
}
