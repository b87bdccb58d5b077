/*
 * Describes one Modbus RTU-over-TCP variable node: its address, data type, scale, offset, access
 * mode and runtime value, plus alarm, archive and set-limit settings kept in an AlarmEnitity.
 * LoadByXmlElement and ToXmlElement read and write one flat set of XML attributes on top of what
 * the base NodeClass handles. GetNodeClassRenders turns the same settings into label/value rows
 * for display. Three flags on Alarm (AlarmEnable, ArchiveEnable, SetLimitEnable) decide which
 * groups of attributes are written, read and shown, so all three methods must keep the same gating
 * to stay consistent.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using pelroNex.Common;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Variable
{

    /// <summary>
    /// RTUOverTCP变量类
    /// </summary>
    public class ModbusRTUOverTCPVariable : NodeClass, IXmlConvert
    {
        /// <summary>
        /// 变量地址
        /// </summary>
        public string VarAddress { get; set; }

        /// <summary>
        /// 变量组ID
        /// </summary>
        public int GroupID { get; set; }

        /// <summary>
        /// 变量类型
        /// </summary>
        public DataType VarType { get; set; }

        /// <summary>
        /// 功能类型
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// 变量缩放
        /// </summary>
        public string Scale { get; set; }

        /// <summary>
        /// 变量偏移
        /// </summary>
        public string Offset { get; set; }

        /// <summary>
        /// 变量值
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// 变量属性
        /// </summary>
        public ReadWrite AccessProperty { get; set; }

        /// <summary>
        /// 报警
        /// </summary>
        public AlarmEnitity Alarm;

        /// <summary>
        /// Gives a new variable usable defaults: Scale and Offset start as the strings "1.0" and
        /// "0", the data type is Float and access is read-only.
        /// </summary>
        public ModbusRTUOverTCPVariable()
        {
            // Alarm is created here because every other method uses it without a null check; the
            // AlarmEnitity defaults decide which groups are off on a fresh node.
            Alarm = new AlarmEnitity();
            Name = "变量名";
            Description = "说明";
            VarAddress = "0";
            NodeType = 100;
            NodeHead = "变量";
            Type = "Type";
            Scale = "1.0";
            Offset = "0";
            VarType = DataType.Float;
            AccessProperty = ReadWrite.只读;
        }

        /// <summary>
        /// 从XML转换
        /// </summary>
        /// <param name="element">XML元素</param>
        public override void LoadByXmlElement(XElement element)
        {
            // The base class reads its shared attributes first, and the lines below then overwrite
            // the values set by the constructor.
            base.LoadByXmlElement(element);
            // Each attribute read here is required: a missing one makes Attribute return null, so
            // .Value throws and the object is left partly loaded.
            this.Type = element.Attribute("Type").Value;
            this.VarAddress = element.Attribute("VarAddress").Value;
            // Parsing ignores case and expects the enum member name that ToXmlElement writes; an
            // unknown name throws.
            this.VarType = (DataType)System.Enum.Parse(typeof(DataType), element.Attribute("VarType").Value, true);
            this.Scale = element.Attribute("Scale").Value;
            this.Offset = element.Attribute("Offset").Value;
            this.AccessProperty = (ReadWrite)System.Enum.Parse(typeof(ReadWrite), element.Attribute("AccessProperty").Value, true);
            // The three flags are read before the groups they gate, because the ifs below decide
            // which optional attributes must exist.
            this.Alarm.AlarmEnable = bool.Parse(element.Attribute("AlarmEnable").Value);
            this.Alarm.ArchiveEnable = bool.Parse(element.Attribute("ArchiveEnable").Value);
            this.Alarm.SetLimitEnable = bool.Parse(element.Attribute("SetLimitEnable").Value);
            // Alarm detail attributes exist only when AlarmEnable was true at save time; when it
            // is false, the detail fields keep their previous values.
            if (this.Alarm.AlarmEnable)
            {
                // AlarmType chooses between the discrete settings and the four limit levels, as
                // GetNodeClassRenders shows.
                this.Alarm.AlarmType = bool.Parse(element.Attribute("AlarmType").Value);
                this.Alarm.DiscreteAlarmType = bool.Parse(element.Attribute("DiscreteAlarmType").Value);
                this.Alarm.DiscreteAlarmPriority = int.Parse(element.Attribute("DiscreteAlarmPriority").Value);
                this.Alarm.DiscreteAlarmNote = element.Attribute("DiscreteAlarmNote").Value;
                this.Alarm.LoLoAlarmEnable = bool.Parse(element.Attribute("LoLoAlarmEnable").Value);
                // float.Parse here and float ToString in ToXmlElement both use the current
                // culture, so values round-trip only when the decimal separator is the same on
                // save and load.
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
                // ArchivePeriod is an integer count of seconds, which GetNodeClassRenders splits
                // into hours, minutes and seconds.
                this.Alarm.ArchivePeriod = int.Parse(element.Attribute("ArchivePeriod").Value);
            }
            if (this.Alarm.SetLimitEnable)
            {
                // Present only when SetLimitEnable is set; otherwise both limits keep their
                // existing values.
                this.Alarm.SetLimitMax = float.Parse(element.Attribute("SetLimitMax").Value);
                this.Alarm.SetLimitMin = float.Parse(element.Attribute("SetLimitMin").Value);
            }
        }

        /// <summary>
        /// 转换为XML元素
        /// </summary>
        /// <returns>XML元素</returns>
        public override XElement ToXmlElement()
        {
            // Attributes are added onto the base element, so one element carries both the shared
            // node data and these settings; the names must match the ones LoadByXmlElement reads.
            XElement xElement = base.ToXmlElement();
            xElement.SetAttributeValue("Type", this.Type);
            xElement.SetAttributeValue("VarAddress", this.VarAddress);
            // Enum values are stored by member name, which Enum.Parse reads back.
            xElement.SetAttributeValue("VarType", this.VarType);
            xElement.SetAttributeValue("Scale", this.Scale);
            xElement.SetAttributeValue("Offset", this.Offset);
            xElement.SetAttributeValue("AccessProperty", this.AccessProperty);
            // The gating flags are written even when false, because LoadByXmlElement reads them
            // unconditionally.
            xElement.SetAttributeValue("AlarmEnable", this.Alarm.AlarmEnable.ToString());
            xElement.SetAttributeValue("ArchiveEnable", this.Alarm.ArchiveEnable.ToString());
            xElement.SetAttributeValue("SetLimitEnable", this.Alarm.SetLimitEnable.ToString());
            // Groups are written under the same conditions LoadByXmlElement reads them, so a
            // disabled group leaves no attributes in the element.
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
            if (this.Alarm.ArchiveEnable)
            {
                xElement.SetAttributeValue("ArchivePeriod", this.Alarm.ArchivePeriod.ToString());
            }
            if (this.Alarm.SetLimitEnable)
            {
                xElement.SetAttributeValue("SetLimitEnable", this.Alarm.SetLimitEnable.ToString());
                xElement.SetAttributeValue("SetLimitMax", this.Alarm.SetLimitMax.ToString());
                xElement.SetAttributeValue("SetLimitMin", this.Alarm.SetLimitMin.ToString());
            }
            // Value is not written here, so this method does not save a variable's runtime value.
            return xElement;

        }

        /// <summary>
        /// Builds the display rows: base rows first, then the parameter rows, then one block for
        /// each enabled alarm, archive or set-limit group, in that order.
        /// </summary>
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            List<NodeClassRenderItem> rs = base.GetNodeClassRenders();//继承基类基本的  属性
            //参数
            rs.Add(new NodeClassRenderItem("寄存器地址", this.VarAddress));
            rs.Add(new NodeClassRenderItem("变量类型", this.VarType.ToString()));
            // Scale and Offset are kept as text and shown unparsed; nothing in this class applies
            // them to Value.
            rs.Add(new NodeClassRenderItem("缩放", this.Scale.ToString()));
            rs.Add(new NodeClassRenderItem("偏移", this.Offset.ToString()));
            rs.Add(new NodeClassRenderItem("变量属性", this.AccessProperty.ToString()));
            // Value starts as null, so the null-conditional yields a null text instead of
            // throwing.
            rs.Add(new NodeClassRenderItem("变量值", this.Value?.ToString()));

           
            #region 基础报警
            // A disabled group adds no rows at all, so the enable row inside it only ever shows
            // the enabled text.
            if (this.Alarm.AlarmEnable)
            {
                rs.Add(new NodeClassRenderItem("报警设置", this.Alarm.AlarmEnable == true ? "启用" : "禁用"));
                rs.Add(new NodeClassRenderItem("报警类型", this.Alarm.AlarmType == true ? "BTM报警" : "开关量报警"));
                // AlarmType false shows the discrete (开关量) settings; true shows the four limit
                // levels instead, each only when its own enable flag is set.
                if (!this.Alarm.AlarmType)
                {
                    rs.Add(new NodeClassRenderItem("真值报警", this.Alarm.DiscreteAlarmType == true ? "合取" : "析取"));
                    rs.Add(new NodeClassRenderItem("报警优先级", this.Alarm.DiscreteAlarmPriority.ToString()));
                    rs.Add(new NodeClassRenderItem("报警备注", this.Alarm.DiscreteAlarmNote));
                }
                else
                {
                    // Each level adds rows with the same labels 报警值, 报警优先级 and 报警备注, so only the
                    // level's heading row before them tells the blocks apart.
                    if (this.Alarm.LoLoAlarmEnable)
                    {
                        rs.Add(new NodeClassRenderItem("极低报警设置", this.Alarm.LoLoAlarmEnable == true ? "启用" : "禁用"));
                        rs.Add(new NodeClassRenderItem("报警值", this.Alarm.LoLoAlarmValue.ToString()));
                        rs.Add(new NodeClassRenderItem("报警优先级", this.Alarm.LoLoAlarmPriority.ToString()));
                        rs.Add(new NodeClassRenderItem("报警备注", this.Alarm.LoLoAlarmNote));
                    }
                    if (this.Alarm.LowAlarmEnable)
                    {
                        rs.Add(new NodeClassRenderItem("低报警设置", this.Alarm.LowAlarmEnable == true ? "启用" : "禁用"));
                        rs.Add(new NodeClassRenderItem("报警值", this.Alarm.LowAlarmValue.ToString()));
                        rs.Add(new NodeClassRenderItem("报警优先级", this.Alarm.LowAlarmPriority.ToString()));
                        rs.Add(new NodeClassRenderItem("报警备注", this.Alarm.LowAlarmNote));
                    }
                    if (this.Alarm.HighAlarmEnable)
                    {
                        rs.Add(new NodeClassRenderItem("高报警设置", this.Alarm.HighAlarmEnable == true ? "启用" : "禁用"));
                        rs.Add(new NodeClassRenderItem("报警值", this.Alarm.HighAlarmValue.ToString()));
                        rs.Add(new NodeClassRenderItem("报警优先级", this.Alarm.HighAlarmPriority.ToString()));
                        rs.Add(new NodeClassRenderItem("报警备注", this.Alarm.HighAlarmNote));
                    }
                    if (this.Alarm.HiHiAlarmEnable)
                    {
                        rs.Add(new NodeClassRenderItem("极高报警设置", this.Alarm.HiHiAlarmEnable == true ? "启用" : "禁用"));
                        rs.Add(new NodeClassRenderItem("报警值", this.Alarm.HiHiAlarmValue.ToString()));
                        rs.Add(new NodeClassRenderItem("报警优先级", this.Alarm.HiHiAlarmPriority.ToString()));
                        rs.Add(new NodeClassRenderItem("报警备注", this.Alarm.HiHiAlarmNote));
                    }
                }
            }
            #endregion
            #region 变量归档
            if (this.Alarm.ArchiveEnable)
            {
                rs.Add(new NodeClassRenderItem("归档设置", this.Alarm.ArchiveEnable == true ? "启用" : "禁用"));
                // Splits the seconds into hours, minutes and seconds with integer division; for
                // 3725, 3725/3600 = 1, (3725 % 3600)/60 = 125/60 = 2 and 3725 % 60 = 5, giving
                // 1时2分5秒.
                rs.Add(new NodeClassRenderItem("归档周期", this.Alarm.ArchivePeriod / 3600 + "时" + ((this.Alarm.ArchivePeriod % 3600) / 60) + "分" + (this.Alarm.ArchivePeriod % 60) + "秒"));
            }
            #endregion
            #region 变量设定值限制
            // The limits are shown as stored, upper before lower, with no check of their order.
            if (this.Alarm.SetLimitEnable)
            {
                rs.Add(new NodeClassRenderItem("设定值限制", this.Alarm.SetLimitEnable == true ? "启用" : "禁用"));
                rs.Add(new NodeClassRenderItem("设定值上限", this.Alarm.SetLimitMax.ToString()));
                rs.Add(new NodeClassRenderItem("设定值下限", this.Alarm.SetLimitMin.ToString()));
            }
            #endregion
            // The list holds the base rows followed by the rows added here, so callers see the
            // shared properties first.
            return rs;
        }
    }
}
