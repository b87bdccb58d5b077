/*
 * Holds the settings of a variable-group node: address, data type, type name, start, scale and
 * offset strings, access mode, a current value and an alarm entity. LoadByXmlElement and
 * ToXmlElement use the same attribute names. Both first handle the base node's attributes, then
 * the plain settings, then three enable flags. The alarm, archive and limit detail attributes are
 * handled only when their flag is true, so saving and reloading uses one layout.
 * GetNodeClassRenders turns the same state into label/value rows for display, following the same
 * flag checks.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using pelroNex.Common;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Variable {
    /// <summary>
    /// 汇川变量组。
    /// </summary>
    public class InovanceVariable : NodeClass, IXmlConvert {

        #region 变量
        /// <summary>
        /// 变量组地址。
        /// </summary>
        private string _VarAddress;

        /// <summary>
        /// 组ID。
        /// </summary>
        private int _GroupID;

        /// <summary>
        /// 变量组类型。
        /// </summary>
        private DataType _VarType;

        /// <summary>
        /// 变量类型。
        /// </summary>
        private string _Type;

        /// <summary>
        /// 起始。
        /// </summary>
        private string _Start;

        /// <summary>
        /// 比例系数。
        /// </summary>
        private string _Scale;

        /// <summary>
        /// 加法系数。
        /// </summary>
        private string _Offset;

        /// <summary>
        /// 变量值。
        /// </summary>
        private object _Value;

        /// <summary>
        /// 变量是否可写。
        /// </summary>
        private ReadWrite _AccessProperty;
        #endregion


        /// <summary>
        /// 汇川变量组报警实体。
        /// </summary>
        public AlarmEnitity Alarm;

        /// <summary>
        /// 初始化 lanvoTra.Node.Variable.InovanceVariable 类的实例。
        /// </summary>
        public InovanceVariable()
        {
            // Alarm is created before anything else, so load, save and render can dereference it
            // without null checks.
            this.Alarm = new AlarmEnitity();
            this.Name = "汇川变量";
            this.Description = "请输入描述";
            this.VarAddress = "4X00001.0";
            this.NodeType = 100;
            // NodeHead joins a fixed group label and Name with a semicolon, using the Name value
            // set just above.
            this.NodeHead = "单优汇川变量组;" + this.Name;
            // Type is a free string and VarType is an enum, and this class does nothing to keep
            // them matched. Both defaults are set here independently ("REAL" and Float).
            this.Type = "REAL";
            // Start, Scale and Offset are kept as strings and never parsed in this class, so any
            // text is accepted. They default to "0", "1" and "0".
            this.Start = "0";
            this.Scale = "1";
            this.Offset = "0";
            this.VarType = DataType.Float;
            // A new node is read-only until AccessProperty is changed or loaded from XML.
            this.AccessProperty = ReadWrite.只读;
        }

        /// <summary>
        /// 【pelroNex.Common 变量名称】生成。
        /// </summary>
        public string VarAddress
        {
            get { return this._VarAddress; }
            set { this._VarAddress = value; }
        }

        /// <summary>
        /// 【pelroNex.Common 组ID】生成。
        /// </summary>
        public int GroupID
        {
            get { return this._GroupID; }
            set { this._GroupID = value; }
        }

        /// <summary>
        /// 【pelroNex.Common 变量类型】生成。
        /// </summary>
        public DataType VarType
        {
            get { return this._VarType; }
            set { this._VarType = value; }
        }

        /// <summary>
        /// 变量类型。
        /// </summary>
        public string Type
        {
            get { return this._Type; }
            set { this._Type = value; }
        }

        /// <summary>
        /// 起始。
        /// </summary>
        public string Start
        {
            get { return this._Start; }
            set { this._Start = value; }
        }

        /// <summary>
        /// 比例系数。
        /// </summary>
        public string Scale
        {
            get { return this._Scale; }
            set { this._Scale = value; }
        }

        /// <summary>
        /// 加法系数。
        /// </summary>
        public string Offset
        {
            get { return this._Offset; }
            set { this._Offset = value; }
        }

        /// <summary>
        /// 变量值。
        /// </summary>
        public object Value
        {
            // Value is not set by the constructor or by XML loading, so it stays null until a
            // caller assigns it. GetNodeClassRenders guards that case with ?.
            get { return this._Value; }
            set { this._Value = value; }
        }

        /// <summary>
        /// 变量是否可写。
        /// </summary>
        public ReadWrite AccessProperty
        {
            get { return this._AccessProperty; }
            set { this._AccessProperty = value; }
        }

        /// <summary>
        /// 通过xml元素解析为节点。该方法主要在解析xml时使用。
        /// </summary>
        /// <param name="element">Xml元素。</param>
        public override void LoadByXmlElement(XElement element)
        {
            // The base call goes first so the common node attributes are filled before this type's
            // own. Each element.Attribute(...) returns null when the attribute is absent, and
            // reading .Value on it then throws. Every attribute read here is therefore required.
            base.LoadByXmlElement(element);
            this.Type = element.Attribute("type").Value;
            this.VarAddress = element.Attribute("address").Value;
            // Enum.Parse with ignoreCase true accepts the enum name that ToXmlElement writes, in
            // any letter case. A name that matches no member throws.
            this.VarType = (DataType)Enum.Parse(typeof(DataType), element.Attribute("varType").Value, true);
            this.Scale = element.Attribute("scale").Value;
            this.Offset = element.Attribute("offset").Value;
            this.Start = element.Attribute("start").Value;
            // Same parsing rule as varType, applied to the access mode.
            this.AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), element.Attribute("accessProperty").Value, true);

            // The three flags are read unconditionally because they decide which of the later
            // attribute groups exist. bool.Parse accepts "True"/"False" in any case, matching
            // bool.ToString output.
            this.Alarm.AlarmEnable = bool.Parse(element.Attribute("alarmEnable").Value);
            this.Alarm.ArchiveEnable = bool.Parse(element.Attribute("archiveEnable").Value);
            this.Alarm.SetLimitEnable = bool.Parse(element.Attribute("setLimitEnable").Value);

            // Detail attributes are read only when alarms are enabled. When the flag is false, the
            // matching Alarm fields are left as they were on this Alarm instance and are not
            // reset.
            if (this.Alarm.AlarmEnable) {
                // The discrete settings and all four analog threshold groups are read together
                // whatever AlarmType says, so all of them must be present when alarms are enabled.
                this.Alarm.AlarmType = bool.Parse(element.Attribute("alarmType").Value);
                this.Alarm.DiscreteAlarmType = bool.Parse(element.Attribute("discreteAlarmType").Value);
                this.Alarm.DiscreteAlarmPriority = int.Parse(element.Attribute("discreteAlarmPriority").Value);
                this.Alarm.DiscreteAlarmNote = element.Attribute("discreteAlarmNote").Value;
                this.Alarm.LoLoAlarmEnable = bool.Parse(element.Attribute("loLoAlarmEnable").Value);
                this.Alarm.LoLoAlarmValue = float.Parse(element.Attribute("loLoAlarmValue").Value);
                this.Alarm.LoLoAlarmPriority = int.Parse(element.Attribute("loLoAlarmPriority").Value);
                this.Alarm.LoLoAlarmNote = element.Attribute("loLoAlarmNote").Value;
                this.Alarm.LowAlarmEnable = bool.Parse(element.Attribute("lowAlarmEnable").Value);
                this.Alarm.LowAlarmValue = float.Parse(element.Attribute("lowAlarmValue").Value);
                this.Alarm.LowAlarmPriority = int.Parse(element.Attribute("lowAlarmPriority").Value);
                this.Alarm.LowAlarmNote = element.Attribute("lowAlarmNote").Value;
                this.Alarm.HighAlarmEnable = bool.Parse(element.Attribute("highAlarmEnable").Value);
                this.Alarm.HighAlarmValue = float.Parse(element.Attribute("highAlarmValue").Value);
                this.Alarm.HighAlarmPriority = int.Parse(element.Attribute("highAlarmPriority").Value);
                this.Alarm.HighAlarmNote = element.Attribute("highAlarmNote").Value;
                this.Alarm.HiHiAlarmEnable = bool.Parse(element.Attribute("hiHiAlarmEnable").Value);
                this.Alarm.HiHiAlarmValue = float.Parse(element.Attribute("hiHiAlarmValue").Value);
                this.Alarm.HiHiAlarmPriority = int.Parse(element.Attribute("hiHiAlarmPriority").Value);
                this.Alarm.HiHiAlarmNote = element.Attribute("hiHiAlarmNote").Value;
            }
            // archivePeriod is required only when archiving is enabled. Otherwise the attribute
            // may be absent and is not touched.
            if (this.Alarm.ArchiveEnable) {
                this.Alarm.ArchivePeriod = int.Parse(element.Attribute("archivePeriod").Value);
            }
            // Max and min are read only together. With the flag on, both attributes must exist.
            if (this.Alarm.SetLimitEnable) {
                this.Alarm.SetLimitMax = float.Parse(element.Attribute("setLimitMax").Value);
                this.Alarm.SetLimitMin = float.Parse(element.Attribute("setLimitMin").Value);
            }
        }

        /// <summary>
        /// 将节点转换为xml元素。该方法主要在构建xml时使用。
        /// </summary>
        /// <returns>Xml元素。</returns>
        public override XElement ToXmlElement()
        {
            // The base element already carries the common node attributes, and this type's
            // attributes are added to it. SetAttributeValue adds a missing attribute or replaces
            // an existing one.
            XElement _result = base.ToXmlElement();
            _result.SetAttributeValue("type", this.Type);
            _result.SetAttributeValue("address", this.VarAddress);
            // The enum objects are stored in their string form, which is the member name.
            // LoadByXmlElement turns it back with Enum.Parse.
            _result.SetAttributeValue("varType", this.VarType);
            _result.SetAttributeValue("scale", this.Scale);
            _result.SetAttributeValue("offset", this.Offset);
            _result.SetAttributeValue("start", this.Start);
            _result.SetAttributeValue("accessProperty", this.AccessProperty); 

            // The three flags are written every time so the loader can decide which attribute
            // groups to expect.
            _result.SetAttributeValue("alarmEnable", this.Alarm.AlarmEnable.ToString());
            _result.SetAttributeValue("archiveEnable", this.Alarm.ArchiveEnable.ToString());
            _result.SetAttributeValue("setLimitEnable", this.Alarm.SetLimitEnable.ToString());

            // Alarm details are written only under the same condition the loader uses to read
            // them. A node with alarms off saves none of these attributes.
            if (this.Alarm.AlarmEnable) {
                _result.SetAttributeValue("alarmType", this.Alarm.AlarmType.ToString());
                _result.SetAttributeValue("discreteAlarmType", this.Alarm.DiscreteAlarmType.ToString());
                _result.SetAttributeValue("discreteAlarmPriority", this.Alarm.DiscreteAlarmPriority.ToString());
                _result.SetAttributeValue("discreteAlarmNote", this.Alarm.DiscreteAlarmNote.ToString());
                // All four analog threshold groups are written even when their own enable flag is
                // false, because the loader expects every one of them.
                _result.SetAttributeValue("loLoAlarmEnable", this.Alarm.LoLoAlarmEnable.ToString());
                _result.SetAttributeValue("loLoAlarmValue", this.Alarm.LoLoAlarmValue.ToString());
                _result.SetAttributeValue("loLoAlarmPriority", this.Alarm.LoLoAlarmPriority.ToString());
                _result.SetAttributeValue("loLoAlarmNote", this.Alarm.LoLoAlarmNote.ToString());
                _result.SetAttributeValue("lowAlarmEnable", this.Alarm.LowAlarmEnable.ToString());
                _result.SetAttributeValue("lowAlarmValue", this.Alarm.LowAlarmValue.ToString());
                _result.SetAttributeValue("lowAlarmPriority", this.Alarm.LowAlarmPriority.ToString());
                _result.SetAttributeValue("lowAlarmNote", this.Alarm.LowAlarmNote.ToString());
                _result.SetAttributeValue("highAlarmEnable", this.Alarm.HighAlarmEnable.ToString());
                _result.SetAttributeValue("highAlarmValue", this.Alarm.HighAlarmValue.ToString());
                _result.SetAttributeValue("highAlarmPriority", this.Alarm.HighAlarmPriority.ToString());
                _result.SetAttributeValue("highAlarmNote", this.Alarm.HighAlarmNote.ToString());
                _result.SetAttributeValue("hiHiAlarmEnable", this.Alarm.HiHiAlarmEnable.ToString());
                _result.SetAttributeValue("hiHiAlarmValue", this.Alarm.HiHiAlarmValue.ToString());
                _result.SetAttributeValue("hiHiAlarmPriority", this.Alarm.HiHiAlarmPriority.ToString());
                _result.SetAttributeValue("hiHiAlarmNote", this.Alarm.HiHiAlarmNote.ToString());
            }
            // archivePeriod is written only when archiving is on, mirroring the loader.
            if (this.Alarm.ArchiveEnable) {
                _result.SetAttributeValue("archivePeriod", this.Alarm.ArchivePeriod.ToString());
            }
            if (this.Alarm.SetLimitEnable) {
                _result.SetAttributeValue("setLimitEnable", this.Alarm.SetLimitEnable.ToString());
                // Max and min are written as a pair under the same flag the loader checks.
                _result.SetAttributeValue("setLimitMax", this.Alarm.SetLimitMax.ToString());
                _result.SetAttributeValue("setLimitMin", this.Alarm.SetLimitMin.ToString());
            }
            return _result;
        }

        /// <summary>
        /// 获取节点的描述渲染对象。该方法负责获取节点的参考信息（ServerMonitor需要填充它）。
        /// </summary>
        /// <returns>渲染对象集合。</returns>
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            // The base rows come first, and this type's rows are appended after them in display
            // order.
            List<NodeClassRenderItem> _result = base.GetNodeClassRenders();
            _result.Add(new NodeClassRenderItem("变量组地址：", this.VarAddress))   ;
            _result.Add(new NodeClassRenderItem("变量组类型：", this.VarType.ToString()));
            _result.Add(new NodeClassRenderItem("变量起始：", this.Start));
            _result.Add(new NodeClassRenderItem("比例系数：", this.Scale.ToString()));
            _result.Add(new NodeClassRenderItem("加法系数：", this.Offset.ToString()));
            _result.Add(new NodeClassRenderItem("是否可写：", this.AccessProperty.ToString()));
            // With Value null, ?. passes null as the row's value instead of throwing.
            _result.Add(new NodeClassRenderItem("变量值：", this.Value?.ToString()));

            // >: 报警记录属性获取
            if (this.Alarm.AlarmEnable) {
                // This row is reached only inside the enabled branch, so its text is the "yes"
                // label.
                _result.Add(new NodeClassRenderItem("是否开启报警：", this.Alarm.AlarmEnable ? "是" : "否"));
                // AlarmType true is labelled analog alarm and false discrete alarm. That choice
                // decides whether the discrete rows or the threshold rows follow.
                _result.Add(new NodeClassRenderItem("报警类型：", this.Alarm.AlarmType ? "模拟量报警" : "离散量报警"));
                if (!this.Alarm.AlarmType) {
                    // DiscreteAlarmType true is labelled rising-edge trigger and false
                    // falling-edge trigger.
                    _result.Add(new NodeClassRenderItem("量化方式：", this.Alarm.DiscreteAlarmType ? "上升沿触发" : "下降沿触发"));
                    _result.Add(new NodeClassRenderItem("报警等级：", this.Alarm.DiscreteAlarmPriority.ToString()));
                    _result.Add(new NodeClassRenderItem("报警描述：", this.Alarm.DiscreteAlarmNote));
                } else {
                    // Each analog threshold adds four rows (enabled, value, priority, note) only
                    // when its own flag is set. The priority and note labels repeat for each
                    // threshold, and the group order tells them apart.
                    if (this.Alarm.LoLoAlarmEnable) {
                        _result.Add(new NodeClassRenderItem("低低限报警：", this.Alarm.LoLoAlarmEnable ? "是" : "否"));
                        _result.Add(new NodeClassRenderItem("低低阀值：", this.Alarm.LoLoAlarmValue.ToString()));
                        _result.Add(new NodeClassRenderItem("报警等级：", this.Alarm.LoLoAlarmPriority.ToString()));
                        _result.Add(new NodeClassRenderItem("报警描述：", this.Alarm.LoLoAlarmNote));
                    }
                    if (this.Alarm.LowAlarmEnable) {
                        _result.Add(new NodeClassRenderItem("低限报警：", this.Alarm.LowAlarmEnable ? "是" : "否"));
                        _result.Add(new NodeClassRenderItem("低阀值：", this.Alarm.LowAlarmValue.ToString()));
                        _result.Add(new NodeClassRenderItem("报警等级：", this.Alarm.LowAlarmPriority.ToString()));
                        _result.Add(new NodeClassRenderItem("报警描述：", this.Alarm.LowAlarmNote));
                    }
                    if (this.Alarm.HighAlarmEnable) {
                        _result.Add(new NodeClassRenderItem("高限报警：", this.Alarm.HighAlarmEnable ? "是" : "否"));
                        _result.Add(new NodeClassRenderItem("高阀值：", this.Alarm.HighAlarmValue.ToString()));
                        _result.Add(new NodeClassRenderItem("报警等级：", this.Alarm.HighAlarmPriority.ToString()));
                        _result.Add(new NodeClassRenderItem("报警描述：", this.Alarm.HighAlarmNote));
                    }
                    if (this.Alarm.HiHiAlarmEnable) {
                        _result.Add(new NodeClassRenderItem("高高限报警：", this.Alarm.HiHiAlarmEnable ? "是" : "否"));
                        _result.Add(new NodeClassRenderItem("高高阀值：", this.Alarm.HiHiAlarmValue.ToString()));
                        _result.Add(new NodeClassRenderItem("报警等级：", this.Alarm.HiHiAlarmPriority.ToString()));
                        _result.Add(new NodeClassRenderItem("报警描述：", this.Alarm.HiHiAlarmNote));
                    }
                }
            }

            // >: 归档属性获取
            if (this.Alarm.ArchiveEnable) {
                _result.Add(new NodeClassRenderItem("是否开启归档：", this.Alarm.ArchiveEnable ? "是" : "否"));
                // ArchivePeriod is treated as seconds and split with integer division and
                // remainder. For example, 3725 gives 3725/3600 = 1 hour, 3725%3600 = 125 and
                // 125/60 = 2 minutes, and 3725%60 = 5 seconds, so the text reads 1小时2分5秒. Hours
                // are not capped, so 90000 shows 25 hours.
                _result.Add(new NodeClassRenderItem("归档周期：", this.Alarm.ArchivePeriod / 3600 + "小时" + this.Alarm.ArchivePeriod % 3600 / 60 + "分" + this.Alarm.ArchivePeriod % 60 + "秒"));
            }

            // >: 限幅属性获取
            if (this.Alarm.SetLimitEnable) {
                // The limit rows appear only with limiting on and show the max then the min as
                // stored floats.
                _result.Add(new NodeClassRenderItem("是否开启限幅：", this.Alarm.SetLimitEnable ? "是" : "否"));
                _result.Add(new NodeClassRenderItem("上限：", this.Alarm.SetLimitMax.ToString()));
                _result.Add(new NodeClassRenderItem("下限：", this.Alarm.SetLimitMin.ToString()));
            }
            // The caller gets the base rows followed by whichever of this type's rows passed the
            // flag checks.
            return _result;
        }
    }
}
