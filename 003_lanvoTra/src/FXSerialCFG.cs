/*
 * Reads an XML configuration file and builds the list of FX serial PLC nodes it describes, each
 * holding device groups that in turn hold variables with their alarm, archive and set-limit
 * settings. The walk goes Root, then each element under Root, then each child named Group whose
 * PlcProtocol attribute matches the FX serial protocol code, then that node's element children as
 * device groups, then their element children as variables. Every value comes from an attribute
 * through XMLCFG.XMLAttributeGetValue and is parsed to its type on the spot. Any parse error
 * aborts the whole load.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using lanvoTra.Node.Device;
using lanvoTra.Node.Group;
using lanvoTra.Node.Variable;

namespace lanvoTra
{
    /// <summary>
    /// 对FXSerial设备的配置文件解析
    /// </summary>
    public class FXSerialCFG
    {
        /// <summary>
        /// 解析FXSerial配置文件
        /// </summary>
        /// <param name="xml">FXSerial配置文件路径</param>
        public static List<NodeFXSerial> LoadXmlFile(string xml)
        {
            // Collects one NodeFXSerial per matching Group node; it reaches the caller only if
            // every node parses without error.
            List<NodeFXSerial> Plclist = new List<NodeFXSerial>();
            try
            {
                System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
                // Load throws if the file cannot be read or is not well-formed XML, and that
                // exception leaves through the catch below.
                xDoc.Load(xml);

                System.Xml.XmlNode xNode;
                System.Xml.XmlElement xElem1;

                // SelectSingleNode returns null when the document element is not named Root, and
                // reading ChildNodes on it then throws NullReferenceException.
                xNode = xDoc.SelectSingleNode("Root");
                System.Xml.XmlNodeList xNodeList = xNode.ChildNodes;
                foreach (System.Xml.XmlNode node in xNodeList)
                {
                    xElem1 = node as System.Xml.XmlElement;
                    // Skips text, whitespace and comment nodes under Root; the names of the
                    // element children are not checked, so every element found here is searched
                    // for Group children.
                    if (xElem1 == null) continue;
                    System.Xml.XmlNodeList nodePlclist = xElem1.ChildNodes;
                    // This starting value is never read, because the variable is reassigned from
                    // each matching PLC node before the group loop uses it.
                    System.Xml.XmlNodeList deviceNodelist = xElem1.ChildNodes;
                    // 进入Plclist
                    foreach (System.Xml.XmlNode nodePlc in nodePlclist)
                    {
                        // 判断采集类型
                        if (nodePlc.Name == "Group")
                        {
                            // Group nodes of other protocols sit in the same file; this attribute
                            // decides which of them this parser keeps.
                            string programType = XMLCFG.XMLAttributeGetValue(nodePlc, "PlcProtocol");

                            // The match is an exact string comparison against the enum's integer
                            // value, so if that value were 7, only the text "7" matches and "07"
                            // or " 7" are passed over.
                            if (programType == ((int)ProtocolEnum.FXSERIAL).ToString())
                            {
                                // Enum.Parse is called with ignoreCase true, so parity "even" or
                                // "EVEN" gives Parity.Even, and a numeric string such as "2" is
                                // accepted too; PortNum and DataBits stay as text while paud,
                                // sleeptime and the timing fields must be valid integers.
                                NodeFXSerial plc = new NodeFXSerial()
                                {
                                    Name = XMLCFG.XMLAttributeGetValue(nodePlc, "Name"),
                                    Description = XMLCFG.XMLAttributeGetValue(nodePlc, "Description"),
                                    PortNum = XMLCFG.XMLAttributeGetValue(nodePlc, "PortNum"),
                                    Paud = System.Int32.Parse(XMLCFG.XMLAttributeGetValue(nodePlc, "paud")),
                                    Parity = (System.IO.Ports.Parity)System.Enum.Parse(typeof(System.IO.Ports.Parity), XMLCFG.XMLAttributeGetValue(nodePlc, "parity"), true),
                                    DataBits = XMLCFG.XMLAttributeGetValue(nodePlc, "DataBits"),
                                    StopBits = (System.IO.Ports.StopBits)System.Enum.Parse(typeof(System.IO.Ports.StopBits), XMLCFG.XMLAttributeGetValue(nodePlc, "StopBits"), true),
                                    SleepTime = System.Int32.Parse(XMLCFG.XMLAttributeGetValue(nodePlc, "sleeptime")),
                                    IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(nodePlc, "IsActive")),
                                    ConnectTimeOut = System.Int32.Parse(XMLCFG.XMLAttributeGetValue(nodePlc, "ConnectTimeOut")),
                                    ReConnectTime = System.Int32.Parse(XMLCFG.XMLAttributeGetValue(nodePlc, "ReConnectTime")),
                                    MaxErrorTimes = System.Int32.Parse(XMLCFG.XMLAttributeGetValue(nodePlc, "MaxErrorTimes")),
                                };

                                // 进入DeviceGroup
                                deviceNodelist = nodePlc.ChildNodes;
                                // Every element child of the PLC node is treated as a device group
                                // whatever its tag name, so any other element placed here must
                                // still carry the group attributes.
                                foreach (System.Xml.XmlNode nodeGroup in deviceNodelist)
                                {
                                    if (nodeGroup.NodeType != System.Xml.XmlNodeType.Element) continue;
                                    // StoreArea is matched case-insensitively against
                                    // MelsecStoreArea, Start stays as text, and the lowercase
                                    // "length" attribute must parse as an integer.
                                    FXSerialDeviceGroup group = new FXSerialDeviceGroup()
                                    {
                                        IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(nodeGroup, "IsActive")),
                                        Name = XMLCFG.XMLAttributeGetValue(nodeGroup, "Name"),
                                        Description = XMLCFG.XMLAttributeGetValue(nodeGroup, "Description"),
                                        StoreArea = (MelsecStoreArea)System.Enum.Parse(typeof(MelsecStoreArea), XMLCFG.XMLAttributeGetValue(nodeGroup, "StoreArea"), true),
                                        Start = XMLCFG.XMLAttributeGetValue(nodeGroup, "Start"),
                                        Length = System.Int32.Parse(XMLCFG.XMLAttributeGetValue(nodeGroup, "length")),
                                    };

                                    // Enumerating an XmlNode yields its child nodes, so each
                                    // element child of the group becomes one variable.
                                    foreach (System.Xml.XmlNode nodeVariable in nodeGroup)
                                    {
                                        if (nodeVariable.NodeType != System.Xml.XmlNodeType.Element) continue;
                                        // FullName joins the PLC name and the variable name with a
                                        // dot, for example "Line1" and "Temp" give "Line1.Temp";
                                        // the group name is not part of it, so the same variable
                                        // name in two groups of one PLC yields the same FullName.
                                        FXSerialVariable var = new FXSerialVariable()
                                        {
                                            Name = XMLCFG.XMLAttributeGetValue(nodeVariable, "Name"),
                                            Description = XMLCFG.XMLAttributeGetValue(nodeVariable, "Description"),
                                            VarAddress = XMLCFG.XMLAttributeGetValue(nodeVariable, "VarAddress"),
                                            VarType = (pelroNex.Common.DataType)System.Enum.Parse(typeof(pelroNex.Common.DataType), XMLCFG.XMLAttributeGetValue(nodeVariable, "VarType"), true),
                                            Start = XMLCFG.XMLAttributeGetValue(nodeVariable, "Start"),
                                            Scale = XMLCFG.XMLAttributeGetValue(nodeVariable, "Scale"),
                                            Offset = XMLCFG.XMLAttributeGetValue(nodeVariable, "Offset"),
                                            AccessProperty = (lanvoTra.ReadWrite)System.Enum.Parse(typeof(lanvoTra.ReadWrite), XMLCFG.XMLAttributeGetValue(nodeVariable, "AccessProperty"), true),
                                            FullName = String.Join(".", plc.Name, XMLCFG.XMLAttributeGetValue(nodeVariable, "Name"))
                                        };


                                        // These three flags are required on every variable,
                                        // because bool.Parse only accepts "True" or "False" in any
                                        // letter case.
                                        AlarmEnitity p = new AlarmEnitity()
                                        {
                                            AlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(nodeVariable, "AlarmEnable")),
                                            ArchiveEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(nodeVariable, "ArchiveEnable")),
                                            SetLimitEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(nodeVariable, "SetLimitEnable")),
                                        };
                                        // The alarm attributes are read only when AlarmEnable is
                                        // true; otherwise they are never looked up and may be left
                                        // out of the XML.
                                        if (p.AlarmEnable)
                                        {
                                            // Once alarms are enabled, all four levels (LoLo, Low,
                                            // High, HiHi) need value, priority and note
                                            // attributes, even a level whose own enable flag is
                                            // False.
                                            p.AlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(nodeVariable, "AlarmType"));
                                            p.DiscreteAlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(nodeVariable, "DiscreteAlarmType"));
                                            p.DiscreteAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(nodeVariable, "DiscreteAlarmPriority"));
                                            p.DiscreteAlarmNote = XMLCFG.XMLAttributeGetValue(nodeVariable, "DiscreteAlarmNote");
                                            p.LoLoAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(nodeVariable, "LoLoAlarmEnable"));
                                            // float.Parse uses the current culture, so a value
                                            // such as "12.5" can fail or be read differently on a
                                            // machine whose decimal separator is a comma.
                                            p.LoLoAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(nodeVariable, "LoLoAlarmValue"));
                                            p.LoLoAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(nodeVariable, "LoLoAlarmPriority"));
                                            p.LoLoAlarmNote = XMLCFG.XMLAttributeGetValue(nodeVariable, "LoLoAlarmNote");
                                            p.LowAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(nodeVariable, "LowAlarmEnable"));
                                            p.LowAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(nodeVariable, "LowAlarmValue"));
                                            p.LowAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(nodeVariable, "LowAlarmPriority"));
                                            p.LowAlarmNote = XMLCFG.XMLAttributeGetValue(nodeVariable, "LowAlarmNote");
                                            p.HighAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(nodeVariable, "HighAlarmEnable"));
                                            p.HighAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(nodeVariable, "HighAlarmValue"));
                                            p.HighAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(nodeVariable, "HighAlarmPriority"));
                                            p.HighAlarmNote = XMLCFG.XMLAttributeGetValue(nodeVariable, "HighAlarmNote");
                                            p.HiHiAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(nodeVariable, "HiHiAlarmEnable"));
                                            p.HiHiAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(nodeVariable, "HiHiAlarmValue"));
                                            p.HiHiAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(nodeVariable, "HiHiAlarmPriority"));
                                            p.HiHiAlarmNote = XMLCFG.XMLAttributeGetValue(nodeVariable, "HiHiAlarmNote");
                                        }
                                        if (p.ArchiveEnable)
                                        {
                                            // ArchivePeriod is required only when archiving is
                                            // enabled and must be an integer.
                                            p.ArchivePeriod = int.Parse(XMLCFG.XMLAttributeGetValue(nodeVariable, "ArchivePeriod"));
                                        }
                                        if (p.SetLimitEnable)
                                        {
                                            // Both limits are required when SetLimitEnable is
                                            // true; nothing here checks that SetLimitMin is not
                                            // above SetLimitMax.
                                            p.SetLimitMax = float.Parse(XMLCFG.XMLAttributeGetValue(nodeVariable, "SetLimitMax"));
                                            p.SetLimitMin = float.Parse(XMLCFG.XMLAttributeGetValue(nodeVariable, "SetLimitMin"));
                                        }//添加到组变量里
                                        var.Alarm = p;
                                        // Each variable is added to its group only after its alarm
                                        // settings are fully parsed.
                                        group.varList.Add(var);
                                    }
                                    // A group is attached to its PLC only after all of its
                                    // variables are read.
                                    plc.DeviceGroupList.Add(group);
                                }
                                // A PLC reaches the list only after all of its groups are read, so
                                // every entry in the list is complete.
                                Plclist.Add(plc);
                            }
                        }
                    }

                }
            }
            catch (System.Exception ex)
            {

                // Rethrowing with "throw ex" sends the error on to the caller but resets its stack
                // trace to this line.
                throw ex;
            }
            // If the file has no matching Group nodes, the result is an empty list, not null.
            return Plclist;
        }
    }
}
