/*
 * Reads an XML configuration file into a list of NodeABCIP devices. Each device holds device
 * groups, and each group holds variables with their alarm, archive and set-limit settings.
 * LoadXmlFile walks from Device to each ABCIP element to its group elements, and hands each group
 * element to GetABCIPGroupNode, which builds one ABCIPVariable per child element. Variables that
 * have child nodes are expanded by GetABCIPVariableNode, which calls itself for each deeper level.
 * Every variable goes into the group's varList, but only leaves go into VarNameList and
 * VariableList.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using pelroNex.Common;
using lanvoTra.Node.Device;
using lanvoTra.Node.Group;
using lanvoTra.Node.Variable;

namespace lanvoTra
{
    /// <summary>
    /// AB PLC配置解析
    /// </summary>
    public class ABCIPCFG
    {
        /// <summary>
        /// 选择指定的XML配置文档
        /// </summary>
        /// <param name="xml">XML文档的全路径名</param>
        /// <returns></returns>
        public static List<NodeABCIP> LoadXmlFile(string xml)
        {
            // Filled as the document is walked, but an exception leaves the method before the
            // return, so callers never receive a partially built list.
            List<NodeABCIP> nodeABCIPList = new List<NodeABCIP>();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(xml);
                // Selects the document element named Device. If the root has another name this is
                // null, the next line throws, and the catch passes that exception on.
                XmlNode nodeDevice = doc.SelectSingleNode("Device");

                XmlNodeList nodeList = nodeDevice.ChildNodes;

                foreach (XmlNode xn in nodeList)
                {
                    // Skips comments, text and other non-element children so only elements are
                    // treated as device entries.
                    if (xn.NodeType != XmlNodeType.Element) continue;
                    XmlElement xe = (XmlElement)xn as XmlElement;

                    XmlNodeList ls = xe.ChildNodes;
                    XmlNodeList group = xe.ChildNodes;
                    // Only children named ABCIP are considered; elements with other names at this
                    // level are ignored without error.
                    foreach (XmlNode xl in ls)
                    {
                        if (xl.Name == "ABCIP")
                        {
                            string type = XMLCFG.XMLAttributeGetValue(xl, "Protocol");
                            // The Protocol attribute must equal the enum member's name as text,
                            // compared case-sensitively with string ==; an ABCIP element with any
                            // other protocol is skipped.
                            if (type == MelrotroNodeType.ru_AB.ToString())
                            {
                                // Numeric and bool attributes are parsed here, and a malformed
                                // value throws. Slot must fit a byte (0 to 255), so for example
                                // "256" throws OverflowException.
                                NodeABCIP nodeABCIP = new NodeABCIP()
                                {
                                    Name = XMLCFG.XMLAttributeGetValue(xl, "Name"),
                                    Description = XMLCFG.XMLAttributeGetValue(xl, "Description"),
                                    IpAddress = XMLCFG.XMLAttributeGetValue(xl, "IpAddress"),
                                    Port = int.Parse(XMLCFG.XMLAttributeGetValue(xl, "Port")),
                                    Slot = byte.Parse(XMLCFG.XMLAttributeGetValue(xl, "Slot")),
                                    IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(xl, "IsActive")),
                                    ConnectTimeOut = int.Parse(XMLCFG.XMLAttributeGetValue(xl, "ConnectTimeOut")),
                                    ReConnectTime = int.Parse(XMLCFG.XMLAttributeGetValue(xl, "ReConnectTime")),
                                    MaxErrorTimes = int.Parse(XMLCFG.XMLAttributeGetValue(xl, "MaxErrorTimes")),
                                };
                                // Each element child of the ABCIP element is taken as one
                                // communication group.
                                group = xl.ChildNodes;
                                //获取节点下的通讯组
                                foreach (XmlNode xg in group)
                                {
                                    if (xg.NodeType != XmlNodeType.Element) continue;
                                    ABCIPDeviceGroup abciDeviceGroup = new ABCIPDeviceGroup()
                                    {
                                        IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(xg, "IsActive")),
                                        Name = XMLCFG.XMLAttributeGetValue(xg, "Name"),
                                        Description = XMLCFG.XMLAttributeGetValue(xg, "Description"),
                                    };
                                    // The device name is passed down so every variable's FullName
                                    // is prefixed with it.
                                    GetABCIPGroupNode(nodeABCIP.Name,xg, abciDeviceGroup);
                                    nodeABCIP.DeviceGroupList.Add(abciDeviceGroup);
                                }
                                // The device is added only after all of its groups have been
                                // built.
                                nodeABCIPList.Add(nodeABCIP);
                            }
                        }
                    }
                }
            }
            catch (Exception emsg)
            {
                // Passes the caught exception on to the caller; nothing is logged or recovered
                // here.
                throw emsg;
            }
            return nodeABCIPList;
        }

        /// <summary>
        /// 获取节点下的通讯组
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        private static void GetABCIPGroupNode(string devName, XmlNode group, ABCIPDeviceGroup gp)
        {
            // Enumerating an XmlNode yields its child nodes, so each element under the group
            // element becomes one top-level variable of the group.
            foreach (XmlNode xg in group)
            {
                if (xg.NodeType != XmlNodeType.Element) continue;
                AlarmEnitity enitity;
                // FullName joins device and variable name with a dot, e.g. device PLC1 and
                // variable Temp give PLC1.Temp. VarType and AccessProperty parse enum names
                // ignoring case, and an unknown name throws ArgumentException. Scale and Offset
                // are kept as strings.
                ABCIPVariable abCIPVariable = new ABCIPVariable()
                {
                    Name = XMLCFG.XMLAttributeGetValue(xg, "Name"),
                    Description = XMLCFG.XMLAttributeGetValue(xg, "Description"),
                    VarAddress = XMLCFG.XMLAttributeGetValue(xg, "VarAddress"),
                    VarType = (ComplexDataType)Enum.Parse(typeof(ComplexDataType), XMLCFG.XMLAttributeGetValue(xg, "VarType"), true),
                    Scale = XMLCFG.XMLAttributeGetValue(xg, "Scale"),
                    Offset = XMLCFG.XMLAttributeGetValue(xg, "Offset"),
                    AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), XMLCFG.XMLAttributeGetValue(xg, "AccessProperty"), true),
                    FullName = String.Join(".", new string[] { devName, XMLCFG.XMLAttributeGetValue(xg, "Name") }),
                };
                // The three enable flags are always parsed. The attributes read below are needed
                // only when their flag is true, so a variable with AlarmEnable false may leave out
                // every alarm attribute.
                enitity = new AlarmEnitity
                {
                    AlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(xg, "AlarmEnable")),
                    ArchiveEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(xg, "ArchiveEnable")),
                    SetLimitEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(xg, "SetLimitEnable")),
                };
                // Reads the discrete settings and the LoLo, Low, High and HiHi levels. Each
                // level's Enable flag is stored, but all four levels' values, priorities and notes
                // are parsed whatever that flag says.
                if (enitity.AlarmEnable)
                {
                    enitity.AlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(xg, "AlarmType"));
                    enitity.DiscreteAlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(xg, "DiscreteAlarmType"));
                    enitity.DiscreteAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(xg, "DiscreteAlarmPriority"));
                    enitity.DiscreteAlarmNote = XMLCFG.XMLAttributeGetValue(xg, "DiscreteAlarmNote");
                    enitity.LoLoAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(xg, "LoLoAlarmEnable"));
                    // float.Parse with no format provider uses the current culture, so the decimal
                    // separator expected in the file follows the machine's settings.
                    enitity.LoLoAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(xg, "LoLoAlarmValue"));
                    enitity.LoLoAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(xg, "LoLoAlarmPriority"));
                    enitity.LoLoAlarmNote = XMLCFG.XMLAttributeGetValue(xg, "LoLoAlarmNote");
                    enitity.LowAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(xg, "LowAlarmEnable"));
                    enitity.LowAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(xg, "LowAlarmValue"));
                    enitity.LowAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(xg, "LowAlarmPriority"));
                    enitity.LowAlarmNote = XMLCFG.XMLAttributeGetValue(xg, "LowAlarmNote");
                    enitity.HighAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(xg, "HighAlarmEnable"));
                    enitity.HighAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(xg, "HighAlarmValue"));
                    enitity.HighAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(xg, "HighAlarmPriority"));
                    enitity.HighAlarmNote = XMLCFG.XMLAttributeGetValue(xg, "HighAlarmNote");
                    enitity.HiHiAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(xg, "HiHiAlarmEnable"));
                    enitity.HiHiAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(xg, "HiHiAlarmValue"));
                    enitity.HiHiAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(xg, "HiHiAlarmPriority"));
                    enitity.HiHiAlarmNote = XMLCFG.XMLAttributeGetValue(xg, "HiHiAlarmNote");
                }
                if (enitity.ArchiveEnable)
                {
                    // ArchivePeriod is parsed as an int only when archiving is enabled.
                    enitity.ArchivePeriod = int.Parse(XMLCFG.XMLAttributeGetValue(xg, "ArchivePeriod"));
                }
                if (enitity.SetLimitEnable)
                {
                    // Both limits are parsed with float.Parse in the current culture, like the
                    // alarm values.
                    enitity.SetLimitMax = float.Parse(XMLCFG.XMLAttributeGetValue(xg, "SetLimitMax"));
                    enitity.SetLimitMin = float.Parse(XMLCFG.XMLAttributeGetValue(xg, "SetLimitMin"));
                }
                abCIPVariable.Alarm = enitity;
                // Every variable, leaf or not, is added to the group's flat varList.
                gp.varList.Add(abCIPVariable);
                //含子属性
                if (xg.HasChildNodes)
                {
                    // HasChildNodes counts any child node, including comments or text. An element
                    // with such children is expanded here and is not itself listed in VarNameList
                    // or VariableList.
                    GetABCIPVariableNode(devName, xg, gp, abCIPVariable);
                }
                else
                {
                    // A leaf's address goes to VarNameList and the object to VariableList. Both
                    // are appended together here, so they stay paired entry by entry.
                    gp.VarNameList.Add(abCIPVariable.VarAddress);
                    gp.VariableList.Add(abCIPVariable);
                }
            }

        }

        /// <summary>
        /// The JIT is told never to inline this method. It repeats the variable parsing of
        /// GetABCIPGroupNode for each element child of a variable element, recursing as deep as the
        /// XML nests.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void GetABCIPVariableNode(string devName, XmlNode group, ABCIPDeviceGroup gp, ABCIPVariable abCIPVariable)
        {
            foreach (XmlNode xg in group.ChildNodes)
            {
                if (xg.NodeType != XmlNodeType.Element) continue;
                AlarmEnitity enitity;
                // FullName still uses the device name, not the parent variable's name. For
                // example, child Sub under Temp on device PLC1 gets PLC1.Sub.
                ABCIPVariable abCIPVariable2 = new ABCIPVariable()
                {
                    Name = XMLCFG.XMLAttributeGetValue(xg, "Name"),
                    Description = XMLCFG.XMLAttributeGetValue(xg, "Description"),
                    VarAddress = XMLCFG.XMLAttributeGetValue(xg, "VarAddress"),
                    VarType = (ComplexDataType)Enum.Parse(typeof(ComplexDataType), XMLCFG.XMLAttributeGetValue(xg, "VarType"), true),
                    Scale = XMLCFG.XMLAttributeGetValue(xg, "Scale"),
                    Offset = XMLCFG.XMLAttributeGetValue(xg, "Offset"),
                    AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), XMLCFG.XMLAttributeGetValue(xg, "AccessProperty"), true),
                    FullName = String.Join(".",new string[] { devName,XMLCFG.XMLAttributeGetValue(xg, "Name")}),
                };
                enitity = new AlarmEnitity
                {
                    AlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(xg, "AlarmEnable")),
                    ArchiveEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(xg, "ArchiveEnable")),
                    SetLimitEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(xg, "SetLimitEnable")),
                };
                // Same optional alarm block as for top-level variables: these attributes are
                // required only when AlarmEnable is true.
                if (enitity.AlarmEnable)
                {
                    enitity.AlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(xg, "AlarmType"));
                    enitity.DiscreteAlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(xg, "DiscreteAlarmType"));
                    enitity.DiscreteAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(xg, "DiscreteAlarmPriority"));
                    enitity.DiscreteAlarmNote = XMLCFG.XMLAttributeGetValue(xg, "DiscreteAlarmNote");
                    enitity.LoLoAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(xg, "LoLoAlarmEnable"));
                    enitity.LoLoAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(xg, "LoLoAlarmValue"));
                    enitity.LoLoAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(xg, "LoLoAlarmPriority"));
                    enitity.LoLoAlarmNote = XMLCFG.XMLAttributeGetValue(xg, "LoLoAlarmNote");
                    enitity.LowAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(xg, "LowAlarmEnable"));
                    enitity.LowAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(xg, "LowAlarmValue"));
                    enitity.LowAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(xg, "LowAlarmPriority"));
                    enitity.LowAlarmNote = XMLCFG.XMLAttributeGetValue(xg, "LowAlarmNote");
                    enitity.HighAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(xg, "HighAlarmEnable"));
                    enitity.HighAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(xg, "HighAlarmValue"));
                    enitity.HighAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(xg, "HighAlarmPriority"));
                    enitity.HighAlarmNote = XMLCFG.XMLAttributeGetValue(xg, "HighAlarmNote");
                    enitity.HiHiAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(xg, "HiHiAlarmEnable"));
                    enitity.HiHiAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(xg, "HiHiAlarmValue"));
                    enitity.HiHiAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(xg, "HiHiAlarmPriority"));
                    enitity.HiHiAlarmNote = XMLCFG.XMLAttributeGetValue(xg, "HiHiAlarmNote");
                }
                // ArchivePeriod is needed only when this child's ArchiveEnable is true.
                if (enitity.ArchiveEnable)
                {
                    enitity.ArchivePeriod = int.Parse(XMLCFG.XMLAttributeGetValue(xg, "ArchivePeriod"));
                }
                // SetLimitMax and SetLimitMin are needed only when this child's SetLimitEnable is
                // true.
                if (enitity.SetLimitEnable)
                {
                    enitity.SetLimitMax = float.Parse(XMLCFG.XMLAttributeGetValue(xg, "SetLimitMax"));
                    enitity.SetLimitMin = float.Parse(XMLCFG.XMLAttributeGetValue(xg, "SetLimitMin"));
                }
                abCIPVariable2.Alarm = enitity;
                //添加到通讯组
                gp.varList.Add(abCIPVariable2);
                // Besides the group's flat varList, the child is linked into its parent's varList,
                // so the XML tree shape is kept on the objects.
                abCIPVariable.varList.Add(abCIPVariable2);
                //含子属性
                if (xg.HasChildNodes)
                {
                    // Recurses with this child as the new parent; depth is bounded only by how
                    // deeply the XML nests.
                    GetABCIPVariableNode(devName, xg, gp, abCIPVariable2);
                }
                else//不含子属性
                {
                    // As at the top level, only leaves become paired entries in VarNameList and
                    // VariableList.
                    gp.VarNameList.Add(abCIPVariable2.VarAddress);
                    gp.VariableList.Add(abCIPVariable2);
                }


            }

        }

    }
}
