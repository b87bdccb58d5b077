/*
 * Holds one variable node's configuration: address, data type, scale, offset, access mode, a live
 * value, and an alarm, archive and limit settings object. The configuration is read from and
 * written to XML attributes, and it is also turned into label/value rows. LoadByXmlElement and
 * ToXmlElement use the same attribute keys, and both let the base class handle its part before
 * adding their own. The three enable flags on Alarm decide which groups of attributes are read,
 * written and shown, so the flags always come first. The constructor creates the Alarm object, and
 * every later method changes or reads it in place.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Linq;
using pelroNex.Common;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Variable
{
    public class ModbusASCIIOverTCPVariable : NodeClass, IXmlConvert
    {
        /// <summary>
        /// Fills every field with placeholder text and fixed defaults, so a new node can be
        /// serialized and rendered before any XML has been loaded.
        /// </summary>
        public ModbusASCIIOverTCPVariable()
        {
            // Must run before any other method, because loading, serializing and rendering all use
            // Alarm without checking it for null.
            Alarm = new AlarmEnitity();
            this.Name        = "变量名称";
            this.Description = "变量描述说明";
            this.VarAddress = "地址";
            this.NodeType = 100;   //节点类型
            this.NodeHead = "变量";   //节点的头部
            this.Type = "服务端";              //数据类型
            this.Scale = "默认值";
            this.Offset = ("偏移量");
            // Enum defaults are written to XML by name and read back by Enum.Parse, so a freshly
            // built node can make the round trip.
            this.VarType = DataType.Short;  //变量类型
            this.AccessProperty = ReadWrite.只读;  //读写属性     
        }

        /// <summary>
        /// Hiding each backing field from the debugger means only the public property appears in
        /// watch windows; the same attribute is used on every field below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _VarAddress;
        /// <summary>
        /// 变量地址
        /// </summary>
        public string VarAddress { get => _VarAddress; set => _VarAddress = value; }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _GroupID;
        /// <summary>
        /// 变量的分组ID
        /// </summary>
        public int GroupID { get => _GroupID; set => _GroupID = value; }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataType _VarType;
        /// <summary>
        /// 变量类型
        /// </summary>
        public DataType VarType { get => _VarType; set => _VarType = value; }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Type;
        public string Type { get => _Type; set => _Type = value; }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Scale;
        /// <summary>
        /// Stored as plain text and never parsed here; GetNodeClassRenders calls Scale.ToString(),
        /// which needs a non-null value.
        /// </summary>
        public string Scale { get => _Scale; set => _Scale = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _Offset;
        public string Offset { get => _Offset; set => _Offset = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private object _Value;
        /// <summary>
        /// Not written to or read from XML; it appears only in the rendered rows, where a null
        /// value gives a null text entry.
        /// </summary>
        public  object Value { get => _Value; set => _Value = value; }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ReadWrite _AccessProperty;
        public ReadWrite AccessProperty { get => _AccessProperty; set => _AccessProperty = value; }

        /// <summary>
        /// A public field rather than a property; LoadByXmlElement overwrites its members in place
        /// and does not replace the object.
        /// </summary>
        public AlarmEnitity Alarm;

        /// <summary>
        /// Calls the base loader first, then reads the required attributes. A missing attribute
        /// makes Attribute(...) return null, so .Value throws. Text that cannot be parsed makes the
        /// Parse calls throw FormatException, leaving the node partly loaded.
        /// </summary>
        public override void LoadByXmlElement(XElement element)
        {
            base.LoadByXmlElement(element);
            Type = element.Attribute("类型").Value;
            VarAddress = element.Attribute("地址").Value;
            // The last argument, true, makes the match case-insensitive, so "short" and "Short"
            // both parse. Numeric text is also accepted by Enum.Parse.
            VarType = (DataType)Enum.Parse(typeof(DataType), element.Attribute("数据类型").Value, true);
            Scale = element.Attribute("量程").Value;
            Offset = element.Attribute("偏移").Value;
            AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), element.Attribute("读写属性").Value, true);

            // These three flags are always read, and they decide which groups below must be
            // present. A group whose flag is false is skipped, and Alarm keeps whatever values
            // that group already had.
            Alarm.AlarmEnable             = Boolean.Parse(element.Attribute("报警是否启用").Value);
            Alarm.ArchiveEnable           = Boolean.Parse(element.Attribute("归档是否启用").Value);
            Alarm.SetLimitEnable          = Boolean.Parse(element.Attribute("压限是否启用").Value);
            if (Alarm.AlarmEnable)
            {
                Alarm.AlarmType               = Boolean.Parse(element.Attribute("模拟量报警").Value);
                Alarm.DiscreteAlarmType       = Boolean.Parse(element.Attribute("离散量报警类型").Value);             
                Alarm.DiscreteAlarmPriority   = int.Parse(element.Attribute("离散量报警优先级").Value);
                Alarm.DiscreteAlarmNote       = element.Attribute("离散量报警提示").Value;
                Alarm.LoLoAlarmEnable         = Boolean.Parse(element.Attribute("LoLo报警是否启用").Value);
                Alarm.LoLoAlarmValue          = float.Parse(element.Attribute("LoLo报警设定值").Value);
                // The priority comes from the attribute whose key ends in 报警类型. ToXmlElement
                // writes the priority under that same key, so the pair stays consistent.
                Alarm.LoLoAlarmPriority       = int.Parse(element.Attribute("LoLo报警类型").Value);
                Alarm.LoLoAlarmNote           = element.Attribute("LoLo报警提示").Value;
                Alarm.LowAlarmEnable          = Boolean.Parse(element.Attribute("Low报警是否启用").Value);
                Alarm.LowAlarmValue           = float.Parse(element.Attribute("Low报警设定值").Value);
                Alarm.LowAlarmPriority        = int.Parse(element.Attribute("Low报警类型").Value);
                Alarm.LowAlarmNote            = element.Attribute("Low报警提示").Value;
                Alarm.HighAlarmEnable         = Boolean.Parse(element.Attribute("High报警是否启用").Value);
                Alarm.HighAlarmValue          = float.Parse(element.Attribute("High报警设定值").Value);
                Alarm.HighAlarmPriority       = int.Parse(element.Attribute("High报警类型").Value);
                Alarm.HighAlarmNote           = element.Attribute("High报警提示").Value;
                Alarm.HiHiAlarmEnable         = Boolean.Parse(element.Attribute("HiHi报警是否启用").Value);
                Alarm.HiHiAlarmValue          = float.Parse(element.Attribute("HiHi报警设定值").Value);
                Alarm.HiHiAlarmPriority       = int.Parse(element.Attribute("HiHi报警类型").Value);
                Alarm.HiHiAlarmNote           = element.Attribute("HiHi报警提示").Value;
            }
            if(Alarm.ArchiveEnable)
            {
                // An integer count that GetNodeClassRenders splits into hours, minutes and
                // seconds, so it is treated as seconds.
                Alarm.ArchivePeriod           = int.Parse(element.Attribute("归档记录").Value);
            }
            if(Alarm.SetLimitEnable)
            {
                Alarm.SetLimitMax             = float.Parse(element.Attribute("压限上限").Value);
                Alarm.SetLimitMin             = float.Parse(element.Attribute("压限下限").Value);
            }
        }

        /// <summary>
        /// Mirrors LoadByXmlElement key for key. Any attribute added here needs a matching read
        /// there, or a saved node will not reload the same way.
        /// </summary>
        public override XElement ToXmlElement()
        {
            XElement element = base.ToXmlElement();
            element.SetAttributeValue("类型", Type);
            element.SetAttributeValue("地址", VarAddress);
            // XElement turns the enum into its name with ToString, which is the form Enum.Parse
            // reads back.
            element.SetAttributeValue("数据类型", VarType);
            element.SetAttributeValue("量程", Scale);
            element.SetAttributeValue("偏移", Offset);
            element.SetAttributeValue("读写属性", AccessProperty);
            // bool.ToString gives "True" or "False", both of which Boolean.Parse accepts. Float
            // values are written and parsed using the current culture on both sides.
            element.SetAttributeValue("报警是否启用", Alarm.AlarmEnable.ToString());
            element.SetAttributeValue("归档是否启用", Alarm.ArchiveEnable.ToString());
            element.SetAttributeValue("压限是否启用", Alarm.SetLimitEnable.ToString());
            // A group is written only when its flag is true. This matches the loader, which needs
            // the group's attributes only in that same case.
            if (Alarm.AlarmEnable)
            {
                element.SetAttributeValue("模拟量报警", Alarm.AlarmType.ToString());
                element.SetAttributeValue("离散量报警类型", Alarm.DiscreteAlarmType.ToString());               
                element.SetAttributeValue("离散量报警优先级", Alarm.DiscreteAlarmPriority.ToString());
                element.SetAttributeValue("离散量报警提示", Alarm.DiscreteAlarmNote.ToString());
                element.SetAttributeValue("LoLo报警是否启用", Alarm.LoLoAlarmEnable.ToString());
                element.SetAttributeValue("LoLo报警设定值", Alarm.LoLoAlarmValue.ToString());
                element.SetAttributeValue("LoLo报警类型", Alarm.LoLoAlarmPriority.ToString());
                element.SetAttributeValue("LoLo报警提示", Alarm.LoLoAlarmNote.ToString());
                element.SetAttributeValue("Low报警是否启用", Alarm.LowAlarmEnable.ToString());
                element.SetAttributeValue("Low报警设定值", Alarm.LowAlarmValue.ToString());
                element.SetAttributeValue("Low报警类型", Alarm.LowAlarmPriority.ToString());
                element.SetAttributeValue("Low报警提示", Alarm.LowAlarmNote.ToString());
                element.SetAttributeValue("High报警是否启用", Alarm.HighAlarmEnable.ToString());
                element.SetAttributeValue("High报警设定值", Alarm.HighAlarmValue.ToString());
                element.SetAttributeValue("High报警类型", Alarm.HighAlarmPriority.ToString());
                element.SetAttributeValue("High报警提示", Alarm.HighAlarmNote.ToString());
                element.SetAttributeValue("HiHi报警是否启用", Alarm.HiHiAlarmEnable.ToString());
                element.SetAttributeValue("HiHi报警设定值", Alarm.HiHiAlarmValue.ToString());
                element.SetAttributeValue("HiHi报警类型", Alarm.HiHiAlarmPriority.ToString());
                element.SetAttributeValue("HiHi报警提示", Alarm.HiHiAlarmNote.ToString());
            }
            if (Alarm.ArchiveEnable)
            {
                element.SetAttributeValue("归档记录", Alarm.ArchivePeriod.ToString());
            }
            if (Alarm.SetLimitEnable)
            {
                // SetAttributeValue replaces the attribute of the same name set above, so the
                // element still carries it only once.
                element.SetAttributeValue("压限是否启用", Alarm.SetLimitEnable.ToString());
                element.SetAttributeValue("压限上限", Alarm.SetLimitMax.ToString());
                element.SetAttributeValue("压限下限", Alarm.SetLimitMin.ToString());
            }
            return element;          
        }

        /// <summary>
        /// Adds this node's rows after the base class's rows, in the order of the Add calls below.
        /// Alarm, archive and limit rows appear only when their flags are set.
        /// </summary>
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            List<NodeClassRenderItem> items = base.GetNodeClassRenders();
            items.Add(new NodeClassRenderItem("地址", VarAddress));
            items.Add(new NodeClassRenderItem("变量类型", VarType.ToString()));
            items.Add(new NodeClassRenderItem("量程", Scale.ToString()));
            items.Add(new NodeClassRenderItem("偏移", Offset.ToString()));
            items.Add(new NodeClassRenderItem("读写属性", AccessProperty.ToString()));
            items.Add(new NodeClassRenderItem("实时值", Value?.ToString()));
            if (Alarm.AlarmEnable)
            {
                items.Add(new NodeClassRenderItem("报警", Alarm.AlarmEnable == true ? "启用" : "禁用"));
                items.Add(new NodeClassRenderItem("报警类型", Alarm.AlarmType == true ? "模拟量" : "数字量"));
                // AlarmType false selects the discrete rows: contact type, priority and note. True
                // selects the analog rows instead, and each of the four threshold levels adds its
                // four rows only when its own enable flag is set.
                if (Alarm.AlarmType == false)
                {
                    items.Add(new NodeClassRenderItem("开关量报警类型", Alarm.DiscreteAlarmType == true ? "常开" : "常闭"));
                    items.Add(new NodeClassRenderItem("开关量报警优先级", Alarm.DiscreteAlarmPriority.ToString()));
                    items.Add(new NodeClassRenderItem("开关量报警提示", Alarm.DiscreteAlarmNote));
                }
                else
                {
                    if (Alarm.LoLoAlarmEnable)
                    {
                        items.Add(new NodeClassRenderItem("LoLo报警", Alarm.LoLoAlarmEnable == true ? "启用" : "禁用"));
                        items.Add(new NodeClassRenderItem("LoLo报警设定值", Alarm.LoLoAlarmValue.ToString()));
                        items.Add(new NodeClassRenderItem("LoLo报警优先级", Alarm.LoLoAlarmPriority.ToString()));
                        items.Add(new NodeClassRenderItem("LoLo报警提示", Alarm.LoLoAlarmNote));
                    }
                    if (Alarm.LowAlarmEnable)
                    {
                        items.Add(new NodeClassRenderItem("Low报警", Alarm.LowAlarmEnable == true ? "启用" : "禁用"));
                        items.Add(new NodeClassRenderItem("Low报警设定值", Alarm.LowAlarmValue.ToString()));
                        items.Add(new NodeClassRenderItem("Low报警优先级", Alarm.LowAlarmPriority.ToString()));
                        items.Add(new NodeClassRenderItem("Low报警提示", Alarm.LowAlarmNote));
                    }
                    if (Alarm.HighAlarmEnable)
                    {
                        items.Add(new NodeClassRenderItem("High报警", Alarm.HighAlarmEnable == true ? "启用" : "禁用"));
                        items.Add(new NodeClassRenderItem("High报警设定值", Alarm.HighAlarmValue.ToString()));
                        items.Add(new NodeClassRenderItem("High报警优先级", Alarm.HighAlarmPriority.ToString()));
                        items.Add(new NodeClassRenderItem("High报警提示", Alarm.HighAlarmNote));
                    }
                    if (Alarm.HiHiAlarmEnable)
                    {
                        items.Add(new NodeClassRenderItem("HiHi报警", Alarm.HiHiAlarmEnable == true ? "启用" : "禁用"));
                        items.Add(new NodeClassRenderItem("HiHi报警设定值", Alarm.HiHiAlarmValue.ToString()));
                        items.Add(new NodeClassRenderItem("HiHi报警优先级", Alarm.HiHiAlarmPriority.ToString()));
                        items.Add(new NodeClassRenderItem("HiHi报警提示", Alarm.HiHiAlarmNote));
                    }
                }
            }
            if (Alarm.ArchiveEnable)
            {
                items.Add(new NodeClassRenderItem("归档状态", Alarm.ArchiveEnable == true ? "启用" : "禁用"));
                // Uses integer division and remainders. For example, ArchivePeriod 3725 gives
                // 3725/3600 = 1 hour, then 3725%3600 = 125 and 125/60 = 2 minutes, then 3725%60 =
                // 5 seconds, so the row reads "1小时2分钟5秒".
                items.Add(new NodeClassRenderItem("归档周期", Alarm.ArchivePeriod / 3600 + "小时" + Alarm.ArchivePeriod % (3600) / 60 + "分钟" + Alarm.ArchivePeriod % 60 + "秒"));
            }
            if (Alarm.SetLimitEnable)
            {
                items.Add(new NodeClassRenderItem("压限是否启用", Alarm.SetLimitEnable == true ? "启用" : "禁用"));
                items.Add(new NodeClassRenderItem("压限上限", Alarm.SetLimitMax.ToString()));
                items.Add(new NodeClassRenderItem("压限下限", Alarm.SetLimitMin.ToString()));
            }
            // Returns the same list the base class produced, with this node's rows added to it.
            return items;
        }
    }
}
