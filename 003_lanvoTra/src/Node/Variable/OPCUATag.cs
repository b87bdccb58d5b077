/*
 * Defines a node-tree variable that holds an address, data type, scale, offset, access mode, live
 * value and a set of alarm, archive and limit settings. It moves that data between XML attributes
 * and a list of display rows. The constructor seeds defaults. LoadByXmlElement and ToXmlElement
 * each let the base class handle the shared node fields first and then use the same ToRS attribute
 * keys. The three enable flags are always read and written, but each group of sub-settings is
 * touched only when its flag is true, so loading and saving stay symmetric. GetNodeClassRenders
 * applies the same flag gating to decide which label/value rows to show.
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
    /// Stores its alarm-related data in one AlarmEnitity instance rather than in separate
    /// properties, so every alarm read and write goes through Alarm.
    /// </summary>
    public class OPCUAVariable : NodeClass, IXmlConvert
    {
        /// <summary>
        /// 变量地址
        /// </summary>
        public string VarAddress { get; set; }

        /// <summary>
        /// 变量数据类型
        /// </summary>
        public DataType VarType { get; set; }

        /// <summary>
        /// 变量比例值
        /// </summary>
        public string Scale { get; set; }

        /// <summary>
        /// 变量偏移量
        /// </summary>
        public string Offset { get; set; }

        /// <summary>
        /// Shown by GetNodeClassRenders but neither loaded from nor written to XML here, so it
        /// starts null after construction or loading.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// 读写属性
        /// </summary>
        public ReadWrite AccessProperty { get; set; }

        /// <summary>
        /// 报警:使能标志,归档:使能标志,设限:使能标志。
        /// </summary>
        public AlarmEnitity Alarm;

        /// <summary>
        /// Sets every persisted property to a default so that a new node can be saved or rendered
        /// before any XML has been loaded.
        /// </summary>
        public OPCUAVariable():base()
        {
            // Alarm must exist before LoadByXmlElement assigns into its members, because that
            // method never creates it.
            Alarm = new AlarmEnitity();
            Name = 4298.ToRS();
            VarAddress = 4316.ToRS();
            Description =4362.ToRS(); 
            // NodeType 200 is the fixed type code this class gives its nodes; the base class uses
            // NodeType and NodeHead.
            NodeType = 200;
            NodeHead = 2912.ToRS();

            Scale = 2946.ToRS();
            Offset = 2952.ToRS();
            // A new variable defaults to Float and the 只读 access value until loading or editing
            // changes them.
            VarType = DataType.Float;
            AccessProperty = ReadWrite.只读;
        }

        /// <summary>
        /// Expects every attribute listed below to be present, because a missing attribute makes
        /// Attribute return null and the following .Value throws; the gated groups are required
        /// only when their flag parsed as true.
        /// </summary>
        public override void LoadByXmlElement(XElement element)
        {
            // The base fields are filled first, and then this method adds the variable-specific
            // ones on top.
            base.LoadByXmlElement(element);

            VarAddress = element.Attribute(340.ToRS()).Value;
            // Enum.Parse with ignoreCase accepts the enum name that ToXmlElement writes, in any
            // letter case, and also a numeric string; any other text throws.
            VarType = (DataType)Enum.Parse(typeof(DataType), element.Attribute(364.ToRS()).Value, true);
            Scale = element.Attribute(382.ToRS()).Value;
            Offset = element.Attribute(396.ToRS()).Value;
            AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), element.Attribute(412.ToRS()).Value, true);

            // bool.Parse accepts the "True"/"False" text produced by bool.ToString on save; the
            // three flags must be parsed before the gated blocks below test them.
            Alarm.AlarmEnable = bool.Parse(element.Attribute(450.ToRS()).Value);
            Alarm.ArchiveEnable = bool.Parse(element.Attribute(476.ToRS()).Value);
            Alarm.SetLimitEnable = bool.Parse(element.Attribute(506.ToRS()).Value);

            // With alarms disabled, none of the discrete or level attributes are read, so those
            // Alarm members keep whatever values they already held.
            if (Alarm.AlarmEnable)
            {
                Alarm.AlarmType = bool.Parse(element.Attribute(538.ToRS()).Value);
                Alarm.DiscreteAlarmType = bool.Parse(element.Attribute(560.ToRS()).Value);
                Alarm.DiscreteAlarmPriority = int.Parse(element.Attribute(598.ToRS()).Value);
                Alarm.DiscreteAlarmNote = element.Attribute(644.ToRS()).Value;

                Alarm.LoLoAlarmEnable = bool.Parse(element.Attribute(682.ToRS()).Value);
                // float.Parse uses the current culture, as does ToString on save, so 1.5 saved as
                // "1,5" under a comma-decimal culture reloads only under a culture that uses the
                // same separator.
                Alarm.LoLoAlarmValue = float.Parse(element.Attribute(716.ToRS()).Value);
                Alarm.LoLoAlarmPriority = int.Parse(element.Attribute(748.ToRS()).Value);
                Alarm.LoLoAlarmNote = element.Attribute(786.ToRS()).Value;

                Alarm.LowAlarmEnable = bool.Parse(element.Attribute(816.ToRS()).Value);
                Alarm.LowAlarmValue = float.Parse(element.Attribute(848.ToRS()).Value);
                Alarm.LowAlarmPriority = int.Parse(element.Attribute(878.ToRS()).Value);
                Alarm.LowAlarmNote = element.Attribute(914.ToRS()).Value;

                Alarm.HighAlarmEnable = bool.Parse(element.Attribute(942.ToRS()).Value);
                Alarm.HighAlarmValue = float.Parse(element.Attribute(976.ToRS()).Value);
                Alarm.HighAlarmPriority = int.Parse(element.Attribute(1008.ToRS()).Value);
                Alarm.HighAlarmNote = element.Attribute(1046.ToRS()).Value;

                Alarm.HiHiAlarmEnable = bool.Parse(element.Attribute(1076.ToRS()).Value);
                Alarm.HiHiAlarmValue = float.Parse(element.Attribute(1110.ToRS()).Value);
                Alarm.HiHiAlarmPriority = int.Parse(element.Attribute(1142.ToRS()).Value);
                Alarm.HiHiAlarmNote = element.Attribute(1180.ToRS()).Value;
            }

            // ArchivePeriod is read only when archiving is enabled, which mirrors the save side.
            if (Alarm.ArchiveEnable)
            {
                Alarm.ArchivePeriod = int.Parse( element.Attribute(1210.ToRS()).Value);
            }

            // The limit bounds are parsed as floats with no check that the maximum is at least the
            // minimum.
            if (Alarm.SetLimitEnable)
            {
                Alarm.SetLimitMax = float.Parse(element.Attribute(1240.ToRS()).Value);
                Alarm.SetLimitMin = float.Parse(element.Attribute(1266.ToRS()).Value);
            }
        }

        /// <summary>
        /// Starts from the base element and adds attributes to it; SetAttributeValue replaces any
        /// attribute that already has the same name instead of adding a second one.
        /// </summary>
        public override XElement ToXmlElement()
        {
            XElement res = base.ToXmlElement();

            // The enum is passed as an object and written as its name, which is the form
            // LoadByXmlElement parses back.
            res.SetAttributeValue(364.ToRS(), VarType);
            res.SetAttributeValue(340.ToRS(), VarAddress);
            res.SetAttributeValue(382.ToRS(), Scale);
            res.SetAttributeValue(396.ToRS(), Offset);
            res.SetAttributeValue(412.ToRS(), AccessProperty);
            res.SetAttributeValue(450.ToRS(), Alarm.AlarmEnable.ToString());
            res.SetAttributeValue(476.ToRS(), Alarm.ArchiveEnable.ToString());
            res.SetAttributeValue(506.ToRS(), Alarm.SetLimitEnable.ToString());

            // Sub-attributes for a disabled group are not written, which keeps the saved element
            // small and matches the gated reads in LoadByXmlElement.
            if (Alarm.AlarmEnable)
            {
                res.SetAttributeValue(538.ToRS(), Alarm.AlarmType.ToString());
                res.SetAttributeValue(560.ToRS(), Alarm.DiscreteAlarmType.ToString());
                res.SetAttributeValue(598.ToRS(), Alarm.DiscreteAlarmPriority.ToString());
                // The note strings are written only while alarms are enabled, using the same ToRS
                // keys that loading reads.
                res.SetAttributeValue(644.ToRS(), Alarm.DiscreteAlarmNote.ToString());

                res.SetAttributeValue(682.ToRS(), Alarm.LoLoAlarmEnable.ToString());
                res.SetAttributeValue(716.ToRS(), Alarm.LoLoAlarmValue.ToString());
                res.SetAttributeValue(748.ToRS(), Alarm.LoLoAlarmPriority.ToString());
                res.SetAttributeValue(786.ToRS(), Alarm.LoLoAlarmNote.ToString());

                res.SetAttributeValue(816.ToRS(), Alarm.LowAlarmEnable.ToString());
                res.SetAttributeValue(848.ToRS(), Alarm.LowAlarmValue.ToString());
                res.SetAttributeValue(878.ToRS(), Alarm.LowAlarmPriority.ToString());
                res.SetAttributeValue(914.ToRS(), Alarm.LowAlarmNote.ToString());

                res.SetAttributeValue(942.ToRS(), Alarm.HighAlarmEnable.ToString());
                res.SetAttributeValue(976.ToRS(), Alarm.HighAlarmValue.ToString());
                res.SetAttributeValue(1008.ToRS(), Alarm.HighAlarmPriority.ToString());
                res.SetAttributeValue(1046.ToRS(), Alarm.HighAlarmNote.ToString());

                res.SetAttributeValue(1076.ToRS(), Alarm.HiHiAlarmEnable.ToString());
                res.SetAttributeValue(1110.ToRS(), Alarm.HiHiAlarmValue.ToString());
                res.SetAttributeValue(1142.ToRS(), Alarm.HiHiAlarmPriority.ToString());
                res.SetAttributeValue(1180.ToRS(), Alarm.HiHiAlarmNote.ToString());
            }

            // A disabled archive omits its period attribute entirely.
            if (Alarm.ArchiveEnable)
            {
                res.SetAttributeValue(1210.ToRS(), Alarm.ArchivePeriod.ToString());
            }

            // The limit bounds are written only when SetLimitEnable is true, the same condition
            // under which loading reads them.
            if (Alarm.SetLimitEnable)
            {
                res.SetAttributeValue(506.ToRS(), Alarm.SetLimitEnable.ToString());
                res.SetAttributeValue(1240.ToRS(), Alarm.SetLimitMax.ToString());
                res.SetAttributeValue(1266.ToRS(), Alarm.SetLimitMin.ToString());
            }

            return res;
        }

        /// <summary>
        /// Builds display rows by appending label/value pairs, each label coming from ToRS, after
        /// the base rows, in a fixed order: core fields first, then alarm, archive and limit rows.
        /// </summary>
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            List<NodeClassRenderItem> res = base.GetNodeClassRenders();

            res.Add(new NodeClassRenderItem(2970.ToRS(), VarAddress));
            res.Add(new NodeClassRenderItem(3562.ToRS(), VarType.ToString()));
            res.Add(new NodeClassRenderItem(2982.ToRS(), Scale.ToString()));
            res.Add(new NodeClassRenderItem(2994.ToRS(), Offset.ToString()));
            res.Add(new NodeClassRenderItem(3004.ToRS(), AccessProperty.ToString()));
            // The null-conditional gives a null value text when no live value has been assigned.
            res.Add(new NodeClassRenderItem(3016.ToRS(), Value?.ToString()));
            if (Alarm.AlarmEnable)
            {
                res.Add(new NodeClassRenderItem(3028.ToRS(), Alarm.AlarmEnable ? 3048.ToRS() : 3040.ToRS()));
                res.Add(new NodeClassRenderItem(3056.ToRS(), Alarm.AlarmType ? 3080.ToRS() : 3068.ToRS()));
                // AlarmType false shows the discrete-alarm rows; true shows the four level alarms,
                // each only when its own enable flag is set.
                if (!Alarm.AlarmType)
                {
                    res.Add(new NodeClassRenderItem(3092.ToRS(), Alarm.DiscreteAlarmType ? 3118.ToRS() : 3108.ToRS()));
                    res.Add(new NodeClassRenderItem(3128.ToRS(), Alarm.DiscreteAlarmPriority.ToString()));
                    res.Add(new NodeClassRenderItem(3146.ToRS(), Alarm.DiscreteAlarmNote));
                }
                else
                {
                    if (Alarm.LoLoAlarmEnable)
                    {
                        res.Add(new NodeClassRenderItem(3162.ToRS(), Alarm.LoLoAlarmEnable ? 3048.ToRS() : 3040.ToRS()));
                        res.Add(new NodeClassRenderItem(3178.ToRS(), Alarm.LoLoAlarmValue.ToString()));
                        res.Add(new NodeClassRenderItem(3196.ToRS(), Alarm.LoLoAlarmPriority.ToString()));
                        res.Add(new NodeClassRenderItem(3214.ToRS(), Alarm.LoLoAlarmNote));
                    }
                    if (Alarm.LowAlarmEnable)
                    {
                        res.Add(new NodeClassRenderItem(3234.ToRS(), Alarm.LowAlarmEnable ? 3048.ToRS() : 3040.ToRS()));
                        res.Add(new NodeClassRenderItem(3248.ToRS(), Alarm.LowAlarmValue.ToString()));
                        res.Add(new NodeClassRenderItem(3264.ToRS(), Alarm.LowAlarmPriority.ToString()));
                        res.Add(new NodeClassRenderItem(3280.ToRS(), Alarm.LowAlarmNote));
                    }
                    if (Alarm.HighAlarmEnable)
                    {
                        res.Add(new NodeClassRenderItem(3298.ToRS(), Alarm.HighAlarmEnable ? 3048.ToRS() : 3040.ToRS()));
                        res.Add(new NodeClassRenderItem(3314.ToRS(), Alarm.HighAlarmValue.ToString()));
                        res.Add(new NodeClassRenderItem(3332.ToRS(), Alarm.HighAlarmPriority.ToString()));
                        res.Add(new NodeClassRenderItem(3350.ToRS(), Alarm.HighAlarmNote));
                    }
                    if (Alarm.HiHiAlarmEnable)
                    {
                        res.Add(new NodeClassRenderItem(3370.ToRS(), Alarm.HiHiAlarmEnable ? 3048.ToRS() : 3040.ToRS()));
                        res.Add(new NodeClassRenderItem(3386.ToRS(), Alarm.HiHiAlarmValue.ToString()));
                        res.Add(new NodeClassRenderItem(3404.ToRS(), Alarm.HiHiAlarmPriority.ToString()));
                        res.Add(new NodeClassRenderItem(3422.ToRS(), Alarm.HiHiAlarmNote));
                    }
                }
            }
            if (Alarm.ArchiveEnable)
            {
                res.Add(new NodeClassRenderItem(3442.ToRS(), Alarm.ArchiveEnable ? 3048.ToRS() : 3040.ToRS()));
                // ArchivePeriod is split as a count of seconds using integer arithmetic: for
                // example, 3725 gives 3725/3600 = 1, then 3725%3600 = 125 and 125/60 = 2, then
                // 3725%60 = 5. Because / and % bind tighter than +, each part is computed as an
                // int before being joined with the ToRS separator strings.
                res.Add(new NodeClassRenderItem(3454.ToRS(), Alarm.ArchivePeriod / 3600 + 3466.ToRS() + Alarm.ArchivePeriod % 3600 / 60 + 3474.ToRS() + Alarm.ArchivePeriod % 60+3482.ToRS()));
            }
            // The limit rows appear only when limits are enabled, and they show the maximum before
            // the minimum.
            if (Alarm.SetLimitEnable)
            {
                res.Add(new NodeClassRenderItem(3488.ToRS(), Alarm.SetLimitEnable ? 3048.ToRS() : 3040.ToRS()));
                res.Add(new NodeClassRenderItem(3504.ToRS(), Alarm.SetLimitMax.ToString()));
                res.Add(new NodeClassRenderItem(3516.ToRS(), Alarm.SetLimitMin.ToString()));
            }
            return res;
        }
    }
}
