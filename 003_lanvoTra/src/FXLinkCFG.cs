/*
 * Reads an XML configuration file and turns each Channel whose Driver is the ru_FXlink enum name
 * into a NodeFXLink that carries serial-port settings, its groups and their variables. Data moves
 * down five element levels: the ChannelList root, a container element whose name is not checked,
 * Channel, group and variable. Each object is filled completely before it is added to its parent,
 * so the returned list holds only fully built nodes, in document order. A missing root, or a
 * number, boolean or enum name that fails to parse, aborts the whole load with an exception
 * instead of returning a partial list.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Xml;
using pelroNex.Common;
using lanvoTra.Node.Device;
using lanvoTra.Node.Group;
using lanvoTra.Node.Variable;

namespace lanvoTra
{
    /// <summary>
    /// 读取三菱FXLink下位机配置文件
    /// </summary>
    public class FXLinkCFG
    {
        /// <summary>
        /// 加载FXLink配置文件
        /// </summary>
        /// <param name="xml">配置文件</param>
        /// <returns></returns>
        public static List<NodeFXLink> LoadXmlFile(string xml)
        {
            //新建列表
            List<NodeFXLink> dataNodeList = new List<NodeFXLink>();
            // Everything from loading the file to reading the last variable runs in this one
            // block, and the catch only rethrows. So a single bad value anywhere in the file
            // discards every node already built, and the caller gets the exception.
            try
            {
                //打开Xml配置文件
                XmlDocument xmlDoc = new XmlDocument();
                //加载Xml配置文件
                xmlDoc.Load(xml);
                //获取根节点
                XmlNode xmlRootNode = xmlDoc.SelectSingleNode(@"ChannelList");
                //获取根节点的子节点列表
                XmlNodeList xmlRootList = xmlRootNode.ChildNodes;

                // xmlRootNode is null when the document element is not ChannelList, so the
                // ChildNodes read just above throws before this loop starts.
                foreach (XmlNode xmlNode in xmlRootList)
                {
                    // Whitespace, comments and other non-element children of the root are skipped;
                    // each remaining element is treated as a container whatever its tag name.
                    XmlElement itemNode = xmlNode as XmlElement;
                    if (itemNode == null) continue;
                    // Channels are looked for one level below the root, among the children of each
                    // container.
                    XmlNodeList channelNodeList = itemNode.ChildNodes;//通道列表
                    XmlNodeList deviceNodeList = itemNode.ChildNodes;//设备列表
                    // Text nodes report names such as #text, so the Name test below also filters
                    // them without a separate NodeType check. Channels whose Driver is not the
                    // ru_FXlink enum name are skipped here, so one file can list channels for
                    // other drivers.
                    foreach (XmlNode channelNode in channelNodeList)
                    {
                        //如果节点通道
                        if (channelNode.Name == "Channel")
                        {
                            //节点类型
                            string channelDriver = XMLCFG.XMLAttributeGetValue(channelNode, "Driver");
                            //如果是三菱FXLink下位机
                            if (channelDriver == MelrotroNodeType.ru_FXlink.ToString())
                            {
                                //新建下位机
                                NodeFXLink dataNode = new NodeFXLink()
                                {
                                    //设备名称
                                    Name = XMLCFG.XMLAttributeGetValue(channelNode, "Name"),
                                    //设备描述
                                    Description = XMLCFG.XMLAttributeGetValue(channelNode, "Description"),
                                    //串口端口号
                                    PortNum= XMLCFG.XMLAttributeGetValue(channelNode, "PortNum"),
                                    //串口设备波特率
                                    Paud = int.Parse(XMLCFG.XMLAttributeGetValue(channelNode, "Paud")),
                                    //串口设备的奇偶校验
                                    Parity = (Parity)Enum.Parse(typeof(Parity), XMLCFG.XMLAttributeGetValue(channelNode, "Parity"),true),
                                    //串口数据位
                                    DataBits = XMLCFG.XMLAttributeGetValue(channelNode, "DataBits"),
                                    //串口数据停止位
                                    StopBits = (StopBits)Enum.Parse(typeof(StopBits), XMLCFG.XMLAttributeGetValue(channelNode, "StopBits"), true),
                                    //发送指令前的休眠的时间
                                    SleepTime = int.Parse(XMLCFG.XMLAttributeGetValue(channelNode, "SleepTime")),
                                    //三菱Link下位机站号
                                    StationNo = int.Parse(XMLCFG.XMLAttributeGetValue(channelNode, "StationNo")),
                                    //设备响应超时时间
                                    TimeOut = int.Parse(XMLCFG.XMLAttributeGetValue(channelNode, "TimeOut")),
                                    //指令和校验
                                    SumCheckEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(channelNode, "SumCheckEnable")),
                                    //设备使能
                                    IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(channelNode, "IsActive")),
                                    //连接超时时间(ms)
                                    ConnectTimeOut = int.Parse(XMLCFG.XMLAttributeGetValue(channelNode, "ConnectTimeOut")),
                                    //设备重连时间(ms)
                                    ReConnectTime = int.Parse(XMLCFG.XMLAttributeGetValue(channelNode, "ReConnectTime")),
                                    //最大出错次数
                                    MaxErrorTimes = int.Parse(XMLCFG.XMLAttributeGetValue(channelNode, "MaxErrorTimes")),
                                };
                                // The channel attributes above go through int.Parse, bool.Parse
                                // and case-insensitive Enum.Parse. For example, "9600" gives Paud
                                // 9600, "True" and "true" both pass, and "even" matches
                                // Parity.Even, while a missing or malformed value throws. PortNum
                                // and DataBits are kept as raw strings. The groups are the
                                // children of this Channel.
                                deviceNodeList = channelNode.ChildNodes;
                                // Every element child becomes a group whatever its tag name.
                                foreach (XmlNode deviceNode in deviceNodeList)
                                {
                                    // Skipping non-elements keeps whitespace and comments between
                                    // groups from being parsed as groups.
                                    if (deviceNode.NodeType != XmlNodeType.Element) continue;
                                    //新建数据组
                                    FXLinkDeviceGroup dataDeynodeGroup = new FXLinkDeviceGroup()
                                    {
                                        IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(deviceNode, "IsActive")),
                                        Name = XMLCFG.XMLAttributeGetValue(deviceNode, "Name"),
                                        Description = XMLCFG.XMLAttributeGetValue(deviceNode, "Description"),
                                        StoreArea = (MelsecStoreArea)Enum.Parse(typeof(MelsecStoreArea), XMLCFG.XMLAttributeGetValue(deviceNode, "StoreArea"), true),
                                        Start = XMLCFG.XMLAttributeGetValue(deviceNode, "Start"),
                                        Length = int.Parse(XMLCFG.XMLAttributeGetValue(deviceNode, "Length")),
                                    };
                                    // The group's StoreArea must name a MelsecStoreArea member,
                                    // ignoring case, and Length must be an integer, while Start
                                    // stays as text. Enumerating deviceNode walks its direct
                                    // children, which are the variables.
                                    foreach (XmlNode varNode in deviceNode)
                                    {
                                        // Only element children are variables; anything else
                                        // inside a group is ignored.
                                        if (varNode.NodeType != XmlNodeType.Element) continue;
                                        //新建变量
                                        FXLinkVariable dataDeyVariable = new FXLinkVariable()
                                        {
                                            Name = XMLCFG.XMLAttributeGetValue(varNode, "Name"),
                                            Description = XMLCFG.XMLAttributeGetValue(varNode, "Description"),
                                            VarAddress = XMLCFG.XMLAttributeGetValue(varNode, "VarAddress"),
                                            VarType = (DataType)Enum.Parse(typeof(DataType), XMLCFG.XMLAttributeGetValue(varNode, "VarType"), true),
                                            Start = XMLCFG.XMLAttributeGetValue(varNode, "Start"),
                                            Scale = XMLCFG.XMLAttributeGetValue(varNode, "Scale"),
                                            Offset = XMLCFG.XMLAttributeGetValue(varNode, "Offset"),
                                            AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), XMLCFG.XMLAttributeGetValue(varNode, "AccessProperty"), true),
                                            FullName = string.Join("/", new string[] { dataNode.Name, XMLCFG.XMLAttributeGetValue(varNode, "Name") }),
                                            Alarm = new AlarmEnitity()
                                            {
                                                //报警记录使能
                                                AlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, "AlarmEnable")),
                                                //历史存储使能
                                                ArchiveEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, "ArchiveEnable")),
                                                //限值设定使能
                                                SetLimitEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, "SetLimitEnable"))
                                            }
                                        };
                                        // FullName joins the channel name and the variable name
                                        // with a slash: channel "Line1" and variable "Temp" give
                                        // "Line1/Temp". The group name is not part of it. The
                                        // three enable flags are always required, but every alarm
                                        // attribute below is read only when AlarmEnable is true. A
                                        // variable with AlarmEnable false may therefore omit them,
                                        // and they are not set here. Limit values go through
                                        // float.Parse, which follows the current culture's decimal
                                        // separator.
                                        if (dataDeyVariable.Alarm.AlarmEnable)
                                        {
                                            //报警类型
                                            dataDeyVariable.Alarm.AlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, "AlarmType"));
                                            //开关量报警类型
                                            dataDeyVariable.Alarm.DiscreteAlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, "DiscreteAlarmType"));
                                            //开关量报警优先级
                                            dataDeyVariable.Alarm.DiscreteAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(varNode, "DiscreteAlarmPriority"));
                                            //开关量报警备注
                                            dataDeyVariable.Alarm.DiscreteAlarmNote = XMLCFG.XMLAttributeGetValue(varNode, "DiscreteAlarmNote");
                                            //模拟量报警LoLo开关
                                            dataDeyVariable.Alarm.LoLoAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, "LoLoAlarmEnable"));
                                            //模拟量报警LoLo限值
                                            dataDeyVariable.Alarm.LoLoAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(varNode, "LoLoAlarmValue"));
                                            //模拟量报警LoLo优先级
                                            dataDeyVariable.Alarm.LoLoAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(varNode, "LoLoAlarmPriority"));
                                            //模拟量报警LoLo备注
                                            dataDeyVariable.Alarm.LoLoAlarmNote = XMLCFG.XMLAttributeGetValue(varNode, "LoLoAlarmNote");
                                            //模拟量报警Low开关
                                            dataDeyVariable.Alarm.LowAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, "LowAlarmEnable"));
                                            //模拟量报警Low限值
                                            dataDeyVariable.Alarm.LowAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(varNode, "LowAlarmValue"));
                                            //模拟量报警Low优先级
                                            dataDeyVariable.Alarm.LowAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(varNode, "LowAlarmPriority"));
                                            //模拟量报警Low备注
                                            dataDeyVariable.Alarm.LowAlarmNote = XMLCFG.XMLAttributeGetValue(varNode, "LowAlarmNote");
                                            //模拟量报警High开关
                                            dataDeyVariable.Alarm.HighAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, "HighAlarmEnable"));
                                            //模拟量报警High限值
                                            dataDeyVariable.Alarm.HighAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(varNode, "HighAlarmValue"));
                                            //模拟量报警High优先级
                                            dataDeyVariable.Alarm.HighAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(varNode, "HighAlarmPriority"));
                                            //模拟量报警High备注
                                            dataDeyVariable.Alarm.HighAlarmNote = XMLCFG.XMLAttributeGetValue(varNode, "HighAlarmNote");
                                            //模拟量报警HiHi开关
                                            dataDeyVariable.Alarm.HiHiAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, "HiHiAlarmEnable"));
                                            //模拟量报警HiHi限值
                                            dataDeyVariable.Alarm.HiHiAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(varNode, "HiHiAlarmValue"));
                                            //模拟量报警HiHi优先级
                                            dataDeyVariable.Alarm.HiHiAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(varNode, "HiHiAlarmPriority"));
                                            //模拟量报警HiHi备注
                                            dataDeyVariable.Alarm.HiHiAlarmNote = XMLCFG.XMLAttributeGetValue(varNode, "HiHiAlarmNote");
                                        }
                                        // ArchivePeriod must be present and an integer only when
                                        // archiving is enabled; otherwise it is not read.
                                        if (dataDeyVariable.Alarm.ArchiveEnable)
                                        {
                                            //历史存储周期
                                            dataDeyVariable.Alarm.ArchivePeriod = int.Parse(XMLCFG.XMLAttributeGetValue(varNode, "ArchivePeriod"));
                                        }
                                        // Both setpoint bounds are read, and must parse as floats,
                                        // only when SetLimitEnable is true.
                                        if (dataDeyVariable.Alarm.SetLimitEnable)
                                        {
                                            //限值设定上限
                                            dataDeyVariable.Alarm.SetLimitMax = float.Parse(XMLCFG.XMLAttributeGetValue(varNode, "SetLimitMax"));
                                            //限值设定下限
                                            dataDeyVariable.Alarm.SetLimitMin = float.Parse(XMLCFG.XMLAttributeGetValue(varNode, "SetLimitMin"));
                                        }
                                        // The variable joins its group only after every
                                        // conditional block has parsed, so a group never holds a
                                        // half-read variable.
                                        dataDeynodeGroup.varList.Add(dataDeyVariable);
                                    }
                                    // The group is added after all its variables, so the groups
                                    // keep the order they have in the file.
                                    dataNode.DeviceGroupList.Add(dataDeynodeGroup);
                                }
                                // The channel is added after all its groups; a channel with no
                                // group elements is still added.
                                dataNodeList.Add(dataNode);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //抛出错误异常
                throw ex;
            }
            // Reached only when the whole file parsed; the list is empty when no channel names the
            // FXLink driver.
            return dataNodeList;
        }
    }
}
