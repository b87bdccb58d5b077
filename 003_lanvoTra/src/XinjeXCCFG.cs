/*
 * Reads an XML configuration file and builds a list of NodeXinjeXC objects, each holding its
 * serial-port and connection settings, its device groups, and each group's variables with their
 * alarm settings. The loader finds the NodeList element, walks its element children, and keeps
 * "Node" children whose NodeType equals the name of MelrotroNodeType.ru_XC. For each kept node,
 * every element inside becomes a device group with a store area, a start, a length and a slave ID,
 * and every element inside a group becomes a variable. Each variable records its group's SlaveID
 * as its GroupID. Any parse error reaches the caller, and no partial list is returned.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Xml;
using pelroNex.Common;
using lanvoTra.Node.Device;
using lanvoTra.Node.Group;
using lanvoTra.Node.Variable;

namespace lanvoTra
{
    public class XinjeXCCFG
    {
        /// <summary>
        /// 加载XML配置文件
        /// </summary>
        /// <param name="xml"></param>
        public static List<NodeXinjeXC> LoadXmlFile(string xml)
        {
            // The result collects only nodes of this loader's type, and each one is added only
            // after all of its groups have been parsed.
            List<NodeXinjeXC> nodeList = new List<NodeXinjeXC>();
            try
            {
                XmlDocument doc = new XmlDocument();
                // XmlDocument.Load(string) takes a file path or URI, not XML text.
                doc.Load(xml);
                // The XPath is relative to the document, so it matches only when the document
                // element is named NodeList; otherwise root is null, the next line throws, and the
                // exception reaches the caller.
                XmlNode root = doc.SelectSingleNode("NodeList");
                XmlNodeList nodeXmlList = root.ChildNodes;
                foreach (XmlNode xn in nodeXmlList)
                {
                    XmlElement xe = xn as XmlElement;
                    // Comments, whitespace and text directly under NodeList give null from the
                    // as-cast and are skipped.
                    if (xe == null) continue;
                    XmlNodeList childNodeList0 = xe.ChildNodes;
                    XmlNodeList childNodeList = xe.ChildNodes;
                    foreach (XmlNode childNode in childNodeList0)
                    {
                        // Only children named exactly "Node" are considered, and the match is
                        // case-sensitive.
                        if (childNode.Name == "Node")
                        {
                            string DriverName = XMLCFG.XMLAttributeGetValue(childNode, "NodeType");
                            // The enum member's name is compared as case-sensitive text, so the
                            // attribute must spell it exactly. Nodes of any other type are skipped
                            // without error.
                            if (DriverName == MelrotroNodeType.ru_XC.ToString())
                            {
                                // All node attributes are required to parse, and one bad value
                                // throws. Parity and StopBits ignore case, and PortNum and
                                // DataBits stay strings. ConnectTimeOut, ReConnectTime and
                                // MaxErrorTimes must be whole numbers, so a value such as "1.5"
                                // throws a FormatException.
                                NodeXinjeXC node = new NodeXinjeXC()
                                {
                                    Name = XMLCFG.XMLAttributeGetValue(childNode, "Name"),
                                    Description = XMLCFG.XMLAttributeGetValue(childNode, "Description"),
                                    PortNum = XMLCFG.XMLAttributeGetValue(childNode, "PortNum"),
                                    Paud = int.Parse(XMLCFG.XMLAttributeGetValue(childNode, "Paud")),
                                    Parity = (Parity)Enum.Parse(typeof(Parity), XMLCFG.XMLAttributeGetValue(childNode, "Parity"), true),
                                    DataBits = XMLCFG.XMLAttributeGetValue(childNode, "Databits"),
                                    StopBits = (StopBits)Enum.Parse(typeof(StopBits), XMLCFG.XMLAttributeGetValue(childNode, "StopBits"), true),
                                    SleepTime = int.Parse(XMLCFG.XMLAttributeGetValue(childNode, "SleepTime")),
                                    IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(childNode, "IsActive")),
                                    ConnectTimeOut = int.Parse(XMLCFG.XMLAttributeGetValue(childNode, "ConnectTimeOut")),
                                    ReConnectTime = int.Parse(XMLCFG.XMLAttributeGetValue(childNode, "ReConnectTime")),
                                    MaxErrorTimes = int.Parse(XMLCFG.XMLAttributeGetValue(childNode, "MaxErrorTimes")),
                                };
                                // Each element child of the Node becomes a device group whatever
                                // its tag name, and non-element children are skipped.
                                childNodeList = childNode.ChildNodes;
                                foreach (XmlNode xn1 in childNodeList)
                                {
                                    if (xn1.NodeType != XmlNodeType.Element) continue;
                                    // StoreArea is parsed ignoring case into XinjeXCStoreArea.
                                    // Start stays a string while Length and SlaveID must be
                                    // integers. SlaveID is set here, before the variables are
                                    // read, because each variable copies it below.
                                    XinjeXCDeviceGroup group = new XinjeXCDeviceGroup()
                                    {
                                        IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(xn1, "IsActive")),
                                        Name = XMLCFG.XMLAttributeGetValue(xn1, "Name"),
                                        Description = XMLCFG.XMLAttributeGetValue(xn1, "Description"),
                                        StoreArea = (XinjeXCStoreArea)Enum.Parse(typeof(XinjeXCStoreArea), XMLCFG.XMLAttributeGetValue(xn1, "StoreArea"), true),
                                        Start = XMLCFG.XMLAttributeGetValue(xn1, "Start"),
                                        Length = int.Parse(XMLCFG.XMLAttributeGetValue(xn1, "Length")),
                                        SlaveID = int.Parse(XMLCFG.XMLAttributeGetValue(xn1, "SlaveID")),
                                    };
                                    // Enumerating an XmlNode yields its child nodes, so each
                                    // element directly inside the group becomes one variable.
                                    foreach (XmlNode xn2 in xn1)
                                    {
                                        if (xn2.NodeType != XmlNodeType.Element) continue;
                                        // GroupID copies the enclosing group's SlaveID, so for a
                                        // group with SlaveID "3" every variable in it gets GroupID
                                        // 3. FullName joins the node and variable names with a
                                        // dot, so node "PLC1" and variable "Speed" give
                                        // "PLC1.Speed".
                                        XinjeXCVariable item = new XinjeXCVariable()
                                        {
                                            Name = XMLCFG.XMLAttributeGetValue(xn2, "Name"),
                                            Description = XMLCFG.XMLAttributeGetValue(xn2, "Description"),
                                            VarAddress = XMLCFG.XMLAttributeGetValue(xn2, "VarAddress"),
                                            VarType = (DataType)Enum.Parse(typeof(DataType), XMLCFG.XMLAttributeGetValue(xn2, "VarType"), true),
                                            Start = XMLCFG.XMLAttributeGetValue(xn2, "Start"),
                                            Scale = XMLCFG.XMLAttributeGetValue(xn2, "Scale"),
                                            Offset = XMLCFG.XMLAttributeGetValue(xn2, "Offset"),
                                            AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), XMLCFG.XMLAttributeGetValue(xn2, "AccessProperty"), true),
                                            GroupID = group.SlaveID,
                                            FullName = String.Join(".", node.Name, XMLCFG.XMLAttributeGetValue(xn2, "Name")),
                                        };
                                        // These three flags are always read, and they decide which
                                        // of the remaining alarm, archive and limit attributes are
                                        // read below.
                                        item.Alarm = new AlarmEnitity()
                                        {
                                            AlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(xn2, "AlarmEnable")),
                                            ArchiveEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(xn2, "ArchiveEnable")),
                                            SetLimitEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(xn2, "SetLimitEnable")),
                                        };
                                        // When AlarmEnable is false, none of these twenty
                                        // attributes are read, so they may hold anything and the
                                        // fields keep whatever AlarmEnitity sets by default.
                                        if (item.Alarm.AlarmEnable)
                                        {
                                            item.Alarm.AlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(xn2, "AlarmType"));
                                            item.Alarm.DiscreteAlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(xn2, "DiscreteAlarmType"));
                                            item.Alarm.DiscreteAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(xn2, "DiscreteAlarmPriority"));
                                            item.Alarm.DiscreteAlarmNote = XMLCFG.XMLAttributeGetValue(xn2, "DiscreteAlarmNote");
                                            item.Alarm.LoLoAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(xn2, "LoLoAlarmEnable"));
                                            // float.Parse follows the current culture's decimal
                                            // separator, so "2.5" fails where a comma is expected.
                                            item.Alarm.LoLoAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(xn2, "LoLoAlarmValue"));
                                            item.Alarm.LoLoAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(xn2, "LoLoAlarmPriority"));
                                            item.Alarm.LoLoAlarmNote = XMLCFG.XMLAttributeGetValue(xn2, "LoLoAlarmNote");
                                            item.Alarm.LowAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(xn2, "LowAlarmEnable"));
                                            item.Alarm.LowAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(xn2, "LowAlarmValue"));
                                            item.Alarm.LowAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(xn2, "LowAlarmPriority"));
                                            item.Alarm.LowAlarmNote = XMLCFG.XMLAttributeGetValue(xn2, "LowAlarmNote");
                                            item.Alarm.HighAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(xn2, "HighAlarmEnable"));
                                            item.Alarm.HighAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(xn2, "HighAlarmValue"));
                                            item.Alarm.HighAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(xn2, "HighAlarmPriority"));
                                            item.Alarm.HighAlarmNote = XMLCFG.XMLAttributeGetValue(xn2, "HighAlarmNote");
                                            item.Alarm.HiHiAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(xn2, "HiHiAlarmEnable"));
                                            item.Alarm.HiHiAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(xn2, "HiHiAlarmValue"));
                                            item.Alarm.HiHiAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(xn2, "HiHiAlarmPriority"));
                                            item.Alarm.HiHiAlarmNote = XMLCFG.XMLAttributeGetValue(xn2, "HiHiAlarmNote");
                                        }
                                        if (item.Alarm.ArchiveEnable)
                                        {
                                            // ArchivePeriod is read only when archiving is
                                            // enabled.
                                            item.Alarm.ArchivePeriod = int.Parse(XMLCFG.XMLAttributeGetValue(xn2, "ArchivePeriod"));
                                        }
                                        if (item.Alarm.SetLimitEnable)
                                        {
                                            // The maximum and minimum are read independently, and
                                            // nothing here compares them.
                                            item.Alarm.SetLimitMax = float.Parse(XMLCFG.XMLAttributeGetValue(xn2, "SetLimitMax"));
                                            item.Alarm.SetLimitMin = float.Parse(XMLCFG.XMLAttributeGetValue(xn2, "SetLimitMin"));
                                        }
                                        // The variable joins its group only after its alarm
                                        // settings are complete, and the group joins the node only
                                        // after all of its variables are read.
                                        group.varList.Add(item);
                                    }
                                    node.DeviceGroupList.Add(group);
                                }
                                nodeList.Add(node);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            { throw ex; }
            // If no Node element matches, the result is an empty list rather than null.
            return nodeList;
        }
    }
}
