/*
 * Holds one tag variable's settings: its address, data type, scaling and offset text, access
 * right, live value and an alarm, archive and limit setup. It copies these to and from attributes
 * of an XML element and builds name/value rows for display. Both the load and the save method let
 * the base class handle its part first and then add their own attributes. The alarm, archive and
 * limit flags decide which further attributes are read and written. The display rows use the same
 * flags and also hide the analog levels that are switched off.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using lanvoTra.Node.NodeBase;
using pelroNex.Common;

namespace lanvoTra.Node.Variable
{
    /// <summary>
    /// The class keeps no state beyond its properties and the Alarm object, so an instance can be
    /// loaded, edited, saved and rendered in any order.
    /// </summary>
    public class DeltaEthernetVariable : NodeClass, IXmlConvert
    {
        #region 
        public string VarAddress { get; set; }
        public int GroupID { get; set; }
        /// <summary>
        /// VarType is the parsed data-type enum, while Type below is a free text label saved under
        /// its own attribute.
        /// </summary>
        public DataType VarType { get; set; }
        public string Type { get; set; }

        /// <summary>
        /// Start, Scale and Offset stay as plain strings. This class never turns them into numbers,
        /// so any text is kept and written back as it was read.
        /// </summary>
        public string Start { get; set; }

        public string Scale { get; set; }
        public string Offset { get; set; }
        /// <summary>
        /// Value is never written to or read from XML. It only shows up in the display rows.
        /// </summary>
        public object Value { get; set; }
        public ReadWrite AccessProperty { get; set; }
        /// <summary>
        /// Created once with the instance, and each load overwrites its fields in place. Groups
        /// whose flag is false are skipped, so they keep whatever values they already had.
        /// </summary>
        public AlarmEnitity Alarm = new AlarmEnitity();



        #endregion

        #region 

        /// <summary>
        /// Defaults for a new tag: address "0", Short type, read-only, scale 1 and offset 0. These
        /// are stored as the strings "1" and "0".
        /// </summary>
        public DeltaEthernetVariable()
        {
            Name = "新建变量";
            Description = "描述";
            VarAddress = "0";
            NodeType = 100;
            NodeHead = "Tag";
            Type = "三菱变量节点";
            Start = "";
            Scale = "1";
            Offset = "0";
            VarType = DataType.Short;
            AccessProperty = ReadWrite.只读;
        }


        #endregion

        #region 

        public override void LoadByXmlElement(XElement element)
        {
            // The base attributes are read before this class's own. Any attribute read below that
            // is absent makes .Value throw a NullReferenceException, which stops the load partway
            // through.
            base.LoadByXmlElement(element);

            Type = element.Attribute("类型").Value;
            VarAddress = element.Attribute("地址").Value;
            // Enum names match case-insensitively. A name that is not in DataType throws an
            // ArgumentException.
            VarType = (DataType)System.Enum.Parse(typeof(DataType), element.Attribute("变量类型").Value, true);

            Scale = element.Attribute("比例转换").Value;
            Offset = element.Attribute("偏移转换").Value;
            Start = element.Attribute("起始采样").Value;

            AccessProperty = (ReadWrite)System.Enum.Parse(typeof(ReadWrite), element.Attribute("访问权限").Value, true);

            // bool.Parse takes "True"/"False" in any case, which matches the bool.ToString() text
            // that ToXmlElement writes.
            Alarm.AlarmEnable = bool.Parse(element.Attribute("报警").Value);
            Alarm.ArchiveEnable = bool.Parse(element.Attribute("归档").Value);
            Alarm.SetLimitEnable = bool.Parse(element.Attribute("限值").Value); ;
            // All four analog levels and the discrete settings are read whenever alarms are on,
            // whatever AlarmType says, because ToXmlElement writes all of them in that case.
            if (Alarm.AlarmEnable)
            {
                Alarm.AlarmType = bool.Parse(element.Attribute("报警类型").Value);

                Alarm.DiscreteAlarmType = bool.Parse(element.Attribute("报警条件").Value);
                Alarm.DiscreteAlarmPriority = int.Parse(element.Attribute("报警级别").Value);
                Alarm.DiscreteAlarmNote = element.Attribute("报警描述").Value;

                Alarm.LoLoAlarmEnable = bool.Parse(element.Attribute("LoLo").Value);
                // float.Parse and the float.ToString in ToXmlElement both use the current culture.
                // A file saved under one decimal separator may fail to parse under another.
                Alarm.LoLoAlarmValue = float.Parse(element.Attribute("LoLo值").Value);
                Alarm.LoLoAlarmPriority = int.Parse(element.Attribute("LoLo级别").Value);
                Alarm.LoLoAlarmNote = element.Attribute("LoLo描述").Value;


                Alarm.LowAlarmEnable = bool.Parse(element.Attribute("Low").Value);
                Alarm.LowAlarmValue = float.Parse(element.Attribute("Low值").Value);
                Alarm.LowAlarmPriority = int.Parse(element.Attribute("Low级别").Value);
                Alarm.LowAlarmNote = element.Attribute("Low描述").Value;


                Alarm.HighAlarmEnable = bool.Parse(element.Attribute("High").Value);
                Alarm.HighAlarmValue = float.Parse(element.Attribute("High值").Value);
                Alarm.HighAlarmPriority = int.Parse(element.Attribute("High级别").Value);
                Alarm.HighAlarmNote = element.Attribute("High描述").Value;


                Alarm.HiHiAlarmEnable = bool.Parse(element.Attribute("HiHi").Value);
                Alarm.HiHiAlarmValue = float.Parse(element.Attribute("HiHi值").Value);
                Alarm.HiHiAlarmPriority = int.Parse(element.Attribute("HiHi级别").Value);
                Alarm.HiHiAlarmNote = element.Attribute("HiHi描述").Value;
            }

            if (Alarm.ArchiveEnable)
            {
                // The period is an integer, and the display rows split it as seconds.
                Alarm.ArchivePeriod = int.Parse(element.Attribute("归档周期").Value);

            }
            if (Alarm.SetLimitEnable)
            {
                Alarm.SetLimitMax = float.Parse(element.Attribute("限值最大值").Value);
                Alarm.SetLimitMin = float.Parse(element.Attribute("限值最小值").Value);
            }
        }

        public override XElement ToXmlElement()
        {
            // SetAttributeValue adds each attribute or replaces one of the same name on the
            // element that the base class returns.
            XElement e = base.ToXmlElement();
            e.SetAttributeValue("类型", Type);
            e.SetAttributeValue("地址", VarAddress);
            // The enum is saved by its name, so LoadByXmlElement can read it back with Enum.Parse.
            e.SetAttributeValue("变量类型", VarType);
            e.SetAttributeValue("比例转换", Scale);
            e.SetAttributeValue("偏移转换", Offset);
            e.SetAttributeValue("起始采样", Start);

            e.SetAttributeValue("访问权限", AccessProperty);
            e.SetAttributeValue("报警", Alarm.AlarmEnable.ToString());
            e.SetAttributeValue("归档", Alarm.ArchiveEnable.ToString());
            e.SetAttributeValue("限值", Alarm.SetLimitEnable.ToString());

            // Every alarm field is written whenever alarms are on, including levels whose own
            // enable is false. A later load then finds every attribute it expects.
            if (Alarm.AlarmEnable)
            {
                e.SetAttributeValue("报警类型", Alarm.AlarmType.ToString());
                e.SetAttributeValue("报警条件", Alarm.DiscreteAlarmType.ToString());
                e.SetAttributeValue("报警级别", Alarm.DiscreteAlarmPriority.ToString());
                e.SetAttributeValue("报警描述", Alarm.DiscreteAlarmNote.ToString());

                e.SetAttributeValue("LoLo", Alarm.LoLoAlarmEnable.ToString());
                e.SetAttributeValue("LoLo值", Alarm.LoLoAlarmValue.ToString());
                e.SetAttributeValue("LoLo级别", Alarm.LoLoAlarmPriority.ToString());
                e.SetAttributeValue("LoLo描述", Alarm.LoLoAlarmNote.ToString());

                e.SetAttributeValue("Low", Alarm.LowAlarmEnable.ToString());
                e.SetAttributeValue("Low值", Alarm.LowAlarmValue.ToString());
                e.SetAttributeValue("Low级别", Alarm.LowAlarmPriority.ToString());
                e.SetAttributeValue("Low描述", Alarm.LowAlarmNote.ToString());

                e.SetAttributeValue("High", Alarm.HighAlarmEnable.ToString());
                e.SetAttributeValue("High值", Alarm.HighAlarmValue.ToString());
                e.SetAttributeValue("High级别", Alarm.HighAlarmPriority.ToString());
                e.SetAttributeValue("High描述", Alarm.HighAlarmNote.ToString());

                e.SetAttributeValue("HiHi", Alarm.HiHiAlarmEnable.ToString());
                e.SetAttributeValue("HiHi值", Alarm.HiHiAlarmValue.ToString());
                e.SetAttributeValue("HiHi级别", Alarm.HiHiAlarmPriority.ToString());
                e.SetAttributeValue("HiHi描述", Alarm.HiHiAlarmNote.ToString());

            }

            // The archive period and limit bounds are written only when their flag is set, which
            // matches the reads guarded by the same flags.
            if (Alarm.ArchiveEnable)
            {
                e.SetAttributeValue("归档周期", Alarm.ArchivePeriod.ToString());

            }
            if (Alarm.SetLimitEnable)
            {
                e.SetAttributeValue("限值", Alarm.SetLimitEnable.ToString());
                e.SetAttributeValue("限值最大值", Alarm.SetLimitMax.ToString());
                e.SetAttributeValue("限值最小值", Alarm.SetLimitMin.ToString());
            }
            return e;
        }

        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            // The base rows come first, and this class appends its own after them.
            List<NodeClassRenderItem> render = base.GetNodeClassRenders();

            render.Add(new NodeClassRenderItem("地址", VarAddress));
            render.Add(new NodeClassRenderItem("变量类型", VarType.ToString()));
            render.Add(new NodeClassRenderItem("起始采样", Start));
            render.Add(new NodeClassRenderItem("比例转换", Scale.ToString()));
            render.Add(new NodeClassRenderItem("偏移转换", Offset.ToString()));
            render.Add(new NodeClassRenderItem("访问权限", AccessProperty.ToString()));
            // A null Value gives a row with null text instead of throwing.
            render.Add(new NodeClassRenderItem("当前值", Value?.ToString()));
            if (Alarm.AlarmEnable)
            {
                // Inside this branch AlarmEnable is always true, so this row always reads "启用".
                render.Add(new NodeClassRenderItem("报警", Alarm.AlarmEnable ? "启用" : "禁用"));
                render.Add(new NodeClassRenderItem("报警类型", Alarm.AlarmType ? "模拟量报警" : "离散量报警"));
                // A false AlarmType means a discrete alarm, shown with its ON/OFF condition. A
                // true AlarmType means an analog alarm, shown through its four levels.
                if (!Alarm.AlarmType)
                {
                    render.Add(new NodeClassRenderItem("报警条件", Alarm.DiscreteAlarmType ? "ON" : "OFF"));
                    render.Add(new NodeClassRenderItem("报警级别", Alarm.DiscreteAlarmPriority.ToString()));
                    render.Add(new NodeClassRenderItem("报警描述", Alarm.DiscreteAlarmNote));

                }
                else
                {
                    // Each analog level adds its four rows only when that level is enabled, so the
                    // row count varies from 0 to 16.
                    if (Alarm.LoLoAlarmEnable)
                    {
                        render.Add(new NodeClassRenderItem("LoLo", Alarm.LoLoAlarmEnable ? "启用" : "禁用"));
                        render.Add(new NodeClassRenderItem("LoLo值", Alarm.LoLoAlarmValue.ToString()));
                        render.Add(new NodeClassRenderItem("LoLo级别", Alarm.LoLoAlarmPriority.ToString()));
                        render.Add(new NodeClassRenderItem("LoLo描述", Alarm.LoLoAlarmNote));

                    }
                    if (Alarm.LowAlarmEnable)
                    {
                        render.Add(new NodeClassRenderItem("Low", Alarm.LowAlarmEnable ? "启用" : "禁用"));
                        render.Add(new NodeClassRenderItem("Low值", Alarm.LowAlarmValue.ToString()));
                        render.Add(new NodeClassRenderItem("Low级别", Alarm.LowAlarmPriority.ToString()));
                        render.Add(new NodeClassRenderItem("Low描述", Alarm.LowAlarmNote));

                    }

                    if (Alarm.HighAlarmEnable)
                    {
                        render.Add(new NodeClassRenderItem("High", Alarm.HighAlarmEnable ? "启用" : "禁用"));
                        render.Add(new NodeClassRenderItem("High值", Alarm.HighAlarmValue.ToString()));
                        render.Add(new NodeClassRenderItem("High级别", Alarm.HighAlarmPriority.ToString()));
                        render.Add(new NodeClassRenderItem("High描述", Alarm.HighAlarmNote));
                    }
                    if (Alarm.HiHiAlarmEnable)
                    {
                        render.Add(new NodeClassRenderItem("HiHi", Alarm.HiHiAlarmEnable ? "启用" : "禁用"));
                        render.Add(new NodeClassRenderItem("HiHi值", Alarm.HiHiAlarmValue.ToString()));
                        render.Add(new NodeClassRenderItem("HiHi级别", Alarm.HiHiAlarmPriority.ToString()));
                        render.Add(new NodeClassRenderItem("HiHi描述", Alarm.HiHiAlarmNote));

                    }
                }
            }

            if (Alarm.ArchiveEnable)
            {
                render.Add(new NodeClassRenderItem("归档", Alarm.ArchiveEnable ? "启用" : "禁用"));
                // ArchivePeriod is split with integer maths into hours, minutes and seconds. For
                // example, 3725 gives 3725/3600=1, 3725%3600/60=2 and 3725%60=5, shown as
                // "1时2分5秒".
                render.Add(new NodeClassRenderItem("归档周期", Alarm.ArchivePeriod / 3600 + "时" + Alarm.ArchivePeriod % 3600 / 60 + "分" + Alarm.ArchivePeriod % 60 + "秒"));
            }

            // The limit rows appear only when limits are on, so the "限值" row always shows "启用".
            if (Alarm.SetLimitEnable)
            {
                render.Add(new NodeClassRenderItem("限值", Alarm.SetLimitEnable ? "启用" : "禁用"));
                render.Add(new NodeClassRenderItem("限值最大值", Alarm.SetLimitMax.ToString()));
                render.Add(new NodeClassRenderItem("限值最小值", Alarm.SetLimitMin.ToString()));
            }


            return render;
        }

        #endregion
    }
}
