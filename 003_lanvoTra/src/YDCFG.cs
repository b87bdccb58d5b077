/*
 * Reads an XML configuration file and builds the list of NodeAIBUS devices it describes, each with
 * serial settings, groups carrying a device ID and delay, and variables with alarm settings.
 * LoadXmlFile walks the same four levels as the Siemens loader: element children of MainNode,
 * their NodeRead children whose DevType is the text 300000, those devices' element children as
 * groups, and the groups' element children as variables. Each variable copies its group's DevID,
 * so the group must be built before its variables. Any attribute that fails to convert aborts the
 * whole load.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using pelroNex.Common;
using lanvoTra.Node.Custom;
namespace lanvoTra
{
    /// <summary>
    /// Holds only the static loader and keeps no state between calls.
    /// </summary>
    public class YDCFG
    {
        /// <summary>
        /// 加载XML文件
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<NodeAIBUS> LoadXmlFile(string xml)
        {
            // Stays empty when no NodeRead element has DevType 300000.
            List<NodeAIBUS> nodeList = new List<NodeAIBUS>();

            try
            {
                XmlDocument doc = new XmlDocument();
                // Clearing the resolver stops Load from fetching external DTDs or entities named
                // in the file.
                doc.XmlResolver = null;
                doc.Load(xml);
                // If the root is not named MainNode, root is null and the next line throws into
                // the catch below.
                XmlNode root = doc.SelectSingleNode("MainNode");
                XmlNodeList children = root.ChildNodes;
                foreach (XmlNode node in children)
                {
                    XmlElement elem = node as XmlElement;
                    if (elem == null) continue;
                    XmlNodeList Elemchildren = elem.ChildNodes;
                    XmlNodeList Elemchildren2 = elem.ChildNodes;
                    // Non-element children drop out at the Name check, since names such as #text
                    // never equal NodeRead.
                    foreach (XmlNode tNode in Elemchildren)
                    {
                        if (tNode.Name == "NodeRead")
                        {
                            string devType = (XMLCFG.XMLAttributeGetValue(tNode, "DevType"));
                            // A plain string comparison, so only the exact text 300000 matches;
                            // other values skip the node without error.
                            if (devType == 300000.ToString())
                            {
                                // Unlike the Siemens device, only port, Paud, PRT, DataBits,
                                // StopBits, SleepTime and IsActive are read; PRT and StopBits
                                // match case-insensitively and DataBits stays text.
                                NodeAIBUS tempdev = new NodeAIBUS
                                {
                                    Name = XMLCFG.XMLAttributeGetValue(tNode, "Name"),
                                    Description = XMLCFG.XMLAttributeGetValue(tNode, "Des"),
                                    PortNum = XMLCFG.XMLAttributeGetValue(tNode, "SerialPort"),
                                    Paud = int.Parse(XMLCFG.XMLAttributeGetValue(tNode, "Paud")),
                                    Parity = (Parity)Enum.Parse(typeof(Parity), XMLCFG.XMLAttributeGetValue(tNode, "PRT"), true),
                                    DataBits = XMLCFG.XMLAttributeGetValue(tNode, "DataBits"),
                                    StopBits = (StopBits)Enum.Parse(typeof(StopBits), XMLCFG.XMLAttributeGetValue(tNode, "StopBits"), true),
                                    SleepTime = int.Parse(XMLCFG.XMLAttributeGetValue(tNode, "SleepTime")),
                                    IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(tNode, "IsActive")),
                                };
                                // Each element child of the NodeRead becomes one group.
                                Elemchildren2 = tNode.ChildNodes;
                                foreach (XmlNode dNode in Elemchildren2)
                                {
                                    if (dNode.NodeType != XmlNodeType.Element) continue;
                                    // DevID comes from the ModBusID attribute through
                                    // Convert.ToByte, so 256 throws OverflowException; DelayTime
                                    // comes from the delay attribute through uint.Parse, so -1
                                    // also throws OverflowException.
                                    Node.Group.AIBUSGroup tempdg = new Node.Group.AIBUSGroup
                                    {
                                        IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(dNode, "IsActive")),
                                        Name = XMLCFG.XMLAttributeGetValue(dNode, "Name"),
                                        Description = XMLCFG.XMLAttributeGetValue(dNode, "Des"),
                                        DevID = Convert.ToByte(XMLCFG.XMLAttributeGetValue(dNode, "ModBusID")),
                                        DelayTime = uint.Parse(XMLCFG.XMLAttributeGetValue(dNode, "delay")),
                                    };
                                    foreach (XmlNode variable in dNode)
                                    {
                                        if (variable.NodeType != XmlNodeType.Element) continue;
                                        // DeviceID is copied from the finished group, and
                                        // VarAddress must fit a byte, 0 to 255; FullName joins the
                                        // group name, not the device name as the Siemens loader
                                        // does, so group Boiler and variable Temp give
                                        // Boiler.Temp.
                                        Node.Variable.AIBUSVariable varItem = new Node.Variable.AIBUSVariable
                                        {
                                            Name = XMLCFG.XMLAttributeGetValue(variable, "Name"),
                                            Description = XMLCFG.XMLAttributeGetValue(variable, "Des"),
                                            DeviceID = tempdg.DevID,
                                            VarAddress = Convert.ToByte(XMLCFG.XMLAttributeGetValue(variable, "VarAddress")),
                                            Scale = XMLCFG.XMLAttributeGetValue(variable, "Scale"),
                                            Offset = XMLCFG.XMLAttributeGetValue(variable, "Offset"),
                                            AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), XMLCFG.XMLAttributeGetValue(variable, "AccessProperty"), true),
                                            FullName = String.Join(".", new string[] { tempdg.Name, XMLCFG.XMLAttributeGetValue(variable, "Name") }),
                                        };
                                        // Only the three enable flags are always read;
                                        // RecordEnable feeds ArchiveEnable, and each flag gates
                                        // the attributes parsed below.
                                        AlarmEnitity tempAlarm = new AlarmEnitity
                                        {
                                            AlarmEnable = Boolean.Parse(XMLCFG.XMLAttributeGetValue(variable, "AlarmEnable")),
                                            ArchiveEnable = Boolean.Parse(XMLCFG.XMLAttributeGetValue(variable, "RecordEnable")),
                                            SetLimitEnable = Boolean.Parse(XMLCFG.XMLAttributeGetValue(variable, "SetLimitEnable")),
                                        };
                                        // When alarms are enabled, every level's value, priority
                                        // and note must be present and convert, regardless of each
                                        // level's own enable flag.
                                        if (tempAlarm.AlarmEnable)
                                        {
                                            tempAlarm.AlarmType = Boolean.Parse(XMLCFG.XMLAttributeGetValue(variable, "AlarmType"));
                                            tempAlarm.DiscreteAlarmType = Boolean.Parse(XMLCFG.XMLAttributeGetValue(variable, "DiscreteAlarmType"));
                                            tempAlarm.DiscreteAlarmPriority = Int32.Parse(XMLCFG.XMLAttributeGetValue(variable, "DiscreteAlarmPriority"));
                                            tempAlarm.DiscreteAlarmNote = XMLCFG.XMLAttributeGetValue(variable, "DiscreteAlarmNote");
                                            tempAlarm.LoLoAlarmEnable = Boolean.Parse(XMLCFG.XMLAttributeGetValue(variable, "LoLoAlarmEnable"));
                                            // Single.Parse follows the current culture, so the
                                            // decimal separator in the file must match the
                                            // machine's settings.
                                            tempAlarm.LoLoAlarmValue = Single.Parse(XMLCFG.XMLAttributeGetValue(variable, "LoLoAlarmValue"));
                                            tempAlarm.LoLoAlarmPriority = Int32.Parse(XMLCFG.XMLAttributeGetValue(variable, "LoLoAlarmPriority"));
                                            tempAlarm.LoLoAlarmNote = XMLCFG.XMLAttributeGetValue(variable, "LoLoAlarmNote");
                                            tempAlarm.LowAlarmEnable = Boolean.Parse(XMLCFG.XMLAttributeGetValue(variable, "LowAlarmEnable"));
                                            tempAlarm.LowAlarmValue = Single.Parse(XMLCFG.XMLAttributeGetValue(variable, "LowAlarmValue"));
                                            tempAlarm.LowAlarmPriority = Int32.Parse(XMLCFG.XMLAttributeGetValue(variable, "LowAlarmPriority"));
                                            tempAlarm.LowAlarmNote = XMLCFG.XMLAttributeGetValue(variable, "LowAlarmNote");
                                            tempAlarm.HighAlarmEnable = Boolean.Parse(XMLCFG.XMLAttributeGetValue(variable, "HighAlarmEnable"));
                                            tempAlarm.HighAlarmValue = Single.Parse(XMLCFG.XMLAttributeGetValue(variable, "HighAlarmValue"));
                                            tempAlarm.HighAlarmPriority = Int32.Parse(XMLCFG.XMLAttributeGetValue(variable, "HighAlarmPriority"));
                                            tempAlarm.HighAlarmNote = XMLCFG.XMLAttributeGetValue(variable, "HighAlarmNote");
                                            tempAlarm.HiHiAlarmEnable = Boolean.Parse(XMLCFG.XMLAttributeGetValue(variable, "HiHiAlarmEnable"));
                                            tempAlarm.HiHiAlarmValue = Single.Parse(XMLCFG.XMLAttributeGetValue(variable, "HiHiAlarmValue"));
                                            tempAlarm.HiHiAlarmPriority = Int32.Parse(XMLCFG.XMLAttributeGetValue(variable, "HiHiAlarmPriority"));
                                            tempAlarm.HiHiAlarmNote = XMLCFG.XMLAttributeGetValue(variable, "HiHiAlarmNote");
                                        }

                                        if (tempAlarm.ArchiveEnable)
                                        {
                                            // Read from RecordPeriod only when RecordEnable was
                                            // true.
                                            tempAlarm.ArchivePeriod = Int32.Parse(XMLCFG.XMLAttributeGetValue(variable, "RecordPeriod"));
                                        }

                                        if (tempAlarm.SetLimitEnable)
                                        {
                                            // Both limits are read only when SetLimitEnable is
                                            // true and stored as read.
                                            tempAlarm.SetLimitMax = Single.Parse(XMLCFG.XMLAttributeGetValue(variable, "SetLimitMax"));
                                            tempAlarm.SetLimitMin = Single.Parse(XMLCFG.XMLAttributeGetValue(variable, "SetLimitMin"));
                                        }

                                        // The variable is added to the group's varList only after
                                        // its alarm is complete, keeping file order.
                                        varItem.Alarm = tempAlarm;
                                        tempdg.varList.Add(varItem);
                                    }

                                    // Groups go into CustomGroupList, and only after all their
                                    // variables have parsed.
                                    tempdev.CustomGroupList.Add(tempdg);
                                }

                                nodeList.Add(tempdev);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is thrown again from here, so callers never get a partial list.
                throw ex;
            }

            // Reached only when every matching device parsed.
            return nodeList;
        }
    }
}
