/*
 * Builds a tree of Beckhoff node settings from an XML configuration file. LoadXmlFile reads the
 * document and walks every element under Root, turning each child named Node whose Type attribute
 * is the string 130 into a NodeBeckhoff. Each element child of such a Node becomes a
 * BeckhoffDeviceGroup. GetBeckhoffGroupNode fills that group with one BeckhoffVariable per element
 * child, and GetBeckhoffVariableNode recurses so deeper elements become nested variables in the
 * parent variable's varList. Attribute text comes from XMLCFG.XMLAttributeGetValue and is
 * converted with the framework Parse methods, so one bad value throws and no list is returned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml;
using pelroNex;
using pelroNex.Common;
using lanvoTra.Node.Device;
using lanvoTra.Node.Group;
using lanvoTra.Node.Variable;

namespace lanvoTra
{
    public class BeckhoffCFG
    {
        /// <summary>
        /// Takes a path or URL accepted by XmlDocument.Load. The elements between Root and Node
        /// only act as containers, and their own attributes are never read. Nodes from several
        /// containers therefore end up in one flat list, in document order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<NodeBeckhoff> LoadXmlFile(string xml)
        {
            List<NodeBeckhoff> _NodeBeckhoffsList = new List<NodeBeckhoff>();
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xml);
                // SelectSingleNode returns null when the document element is not named Root. The
                // next line then throws NullReferenceException, which the catch below passes on.
                XmlNode Opcs_Node = xmlDoc.SelectSingleNode("Root");
                XmlNodeList opcslist = Opcs_Node.ChildNodes;
                foreach (XmlNode mapserver in opcslist)
                {
                    // Comments, whitespace and other non-element children of Root are skipped
                    // here.
                    XmlElement xe = mapserver as XmlElement;
                    if (xe == null) continue;
                    XmlNodeList nodeList = xe.ChildNodes;
                    XmlNodeList groupNodeList = xe.ChildNodes;
                    foreach (XmlNode childnode in nodeList)
                    {
                        // The name comparison is ordinal and case-sensitive, so node, NODE and
                        // text nodes (named #text) are all ignored.
                        if (childnode.Name == "Node")
                        {
                            string nodeenable = XMLCFG.XMLAttributeGetValue(childnode, "Type");
                            // The attribute must read exactly 130. Values such as 0130 or 130 with
                            // spaces don't match, and that Node is skipped without error.
                            if (nodeenable == 130.ToString())
                            { 
                                // Port, IsActive and the three timing and count fields go through
                                // int.Parse or bool.Parse, which throw on null, empty or malformed
                                // text. bool.Parse accepts True or false in any letter case.
                                NodeBeckhoff nodeBeckhoff = new NodeBeckhoff
                                {
                                    Name = XMLCFG.XMLAttributeGetValue(childnode, "Name"),
                                    Description = XMLCFG.XMLAttributeGetValue(childnode, "Description"),
                                    IpAddress = XMLCFG.XMLAttributeGetValue(childnode, "IpAddress"),
                                    Port = int.Parse(XMLCFG.XMLAttributeGetValue(childnode, "Port")),
                                    IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(childnode, "IsActive")),
                                    ConnectTimeOut = int.Parse(XMLCFG.XMLAttributeGetValue(childnode, "ConnectTimeOut")),
                                    ReConnectTime = int.Parse(XMLCFG.XMLAttributeGetValue(childnode, "ReConnectTime")),
                                    MaxErrorTimes = int.Parse(XMLCFG.XMLAttributeGetValue(childnode, "MaxErrorTimes"))
                                };
                                // Every element child of the Node is treated as a group, whatever
                                // its element name.
                                groupNodeList = childnode.ChildNodes;
                                foreach (XmlNode group in groupNodeList)
                                {
                                    if (group.NodeType != XmlNodeType.Element) continue;
                                    BeckhoffDeviceGroup Bkf_Device_Group = new BeckhoffDeviceGroup()
                                    {
                                        IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(group, "IsActive")),
                                        Name = XMLCFG.XMLAttributeGetValue(group, "Name"),
                                        Description = XMLCFG.XMLAttributeGetValue(group, "Description"),
                                    };
                                    // The group's variables are loaded before it is appended, so
                                    // DeviceGroupList holds complete groups in XML order.
                                    GetBeckhoffGroupNode(group, Bkf_Device_Group);
                                    nodeBeckhoff.DeviceGroupList.Add(Bkf_Device_Group);
                                }
                                _NodeBeckhoffsList.Add(nodeBeckhoff);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrowing sends any XML or parse error to the caller, so a partial list is
                // never returned.
                throw ex;
            }
            // An empty list means the file parsed but held no Node with Type 130.
            return _NodeBeckhoffsList;
        }

        /// <summary>
        /// Enumerating the XmlNode directly visits its child nodes. Each element child becomes one
        /// BeckhoffVariable with an attached AlarmEnitity and is appended to device_group.varList
        /// in XML order. Element children of that variable go into its own varList through
        /// GetBeckhoffVariableNode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void GetBeckhoffGroupNode(XmlNode group, BeckhoffDeviceGroup device_group)
        {
            foreach (XmlNode tagGroup in group)
            {
                if (tagGroup.NodeType != XmlNodeType.Element) continue;
                // Enum.Parse with ignoreCase true accepts member names in any letter case and also
                // numeric strings, and throws ArgumentException for an unknown name. Scale and
                // Offset are kept as raw strings.
                BeckhoffVariable varinfo = new BeckhoffVariable()
                {
                    Name = XMLCFG.XMLAttributeGetValue(tagGroup, "Name"),
                    Description = XMLCFG.XMLAttributeGetValue(tagGroup, "Description"),
                    VarAddress = XMLCFG.XMLAttributeGetValue(tagGroup, "VarAddress"),
                    VarType = (ComplexDataType)Enum.Parse(typeof(ComplexDataType), XMLCFG.XMLAttributeGetValue(tagGroup, "VarType"), true),
                    Scale = XMLCFG.XMLAttributeGetValue(tagGroup, "Scale"),
                    Offset = XMLCFG.XMLAttributeGetValue(tagGroup, "Offset"),
                    AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), XMLCFG.XMLAttributeGetValue(tagGroup, "AccessProperty"), true),
                };
                // The three flags must always be present and parseable. The blocks below read only
                // the attributes each enabled flag needs, so a variable with all three flags false
                // may omit the alarm, archive and limit attributes. Those fields then keep
                // whatever values AlarmEnitity's construction gives them.
                AlarmEnitity alarm = new AlarmEnitity()
                {
                    AlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "AlarmEnable")),
                    ArchiveEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "ArchiveEnable")),
                    SetLimitEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "SetLimitEnable")),
                };
                if (alarm.AlarmEnable)
                {
                    // Once AlarmEnable is true, all twenty alarm attributes below must be present
                    // and parseable, even for levels whose own enable flag is false.
                    alarm.AlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "AlarmType"));
                    alarm.DiscreteAlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "DiscreteAlarmType"));
                    alarm.DiscreteAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "DiscreteAlarmPriority"));
                    alarm.DiscreteAlarmNote = XMLCFG.XMLAttributeGetValue(tagGroup, "DiscreteAlarmNote");

                    alarm.LoLoAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "LoLoAlarmEnable"));
                    // float.Parse uses the current culture's number format, so whether 1.5 or 1,5
                    // is accepted depends on the machine's regional settings.
                    alarm.LoLoAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "LoLoAlarmValue"));
                    alarm.LoLoAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "LoLoAlarmPriority"));
                    alarm.LoLoAlarmNote = XMLCFG.XMLAttributeGetValue(tagGroup, "LoLoAlarmNote");

                    alarm.LowAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "LowAlarmEnable"));
                    alarm.LowAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "LowAlarmValue"));
                    alarm.LowAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "LowAlarmPriority"));
                    alarm.LowAlarmNote = XMLCFG.XMLAttributeGetValue(tagGroup, "LowAlarmNote");

                    alarm.HighAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "HighAlarmEnable"));
                    alarm.HighAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "HighAlarmValue"));
                    alarm.HighAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "HighAlarmPriority"));
                    alarm.HighAlarmNote = XMLCFG.XMLAttributeGetValue(tagGroup, "HighAlarmNote");

                    alarm.HiHiAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "HiHiAlarmEnable"));
                    alarm.HiHiAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "HiHiAlarmValue"));
                    alarm.HiHiAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "HiHiAlarmPriority"));
                    alarm.HiHiAlarmNote = XMLCFG.XMLAttributeGetValue(tagGroup, "HiHiAlarmNote");
                }
                if (alarm.ArchiveEnable)
                {
                    // ArchivePeriod is required only when archiving is on.
                    alarm.ArchivePeriod = int.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "ArchivePeriod"));
                }
                if (alarm.SetLimitEnable)
                {
                    // Both limits are stored exactly as read.
                    alarm.SetLimitMax = float.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "SetLimitMax"));
                    alarm.SetLimitMin = float.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "SetLimitMin"));
                }
                varinfo.Alarm = alarm;
                device_group.varList.Add(varinfo);
                // HasChildNodes is also true for an element holding only text. In that case
                // GetBeckhoffVariableNode skips the non-element children and adds nothing.
                if (tagGroup.HasChildNodes)
                {
                    GetBeckhoffVariableNode(tagGroup, varinfo);
                }
            }
        }

        /// <summary>
        /// Reads attributes the same way as GetBeckhoffGroupNode, but appends each element child to
        /// beckhoffVariable.varList and then calls itself. Variables can therefore nest as deep as
        /// the call stack allows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static void GetBeckhoffVariableNode(XmlNode group, BeckhoffVariable beckhoffVariable)
        {
            foreach (XmlNode tagGroup in group.ChildNodes)
            {
                if (tagGroup.NodeType != XmlNodeType.Element) continue;
                BeckhoffVariable varinfo = new BeckhoffVariable()
                {
                    Name = XMLCFG.XMLAttributeGetValue(tagGroup, "Name"),
                    Description = XMLCFG.XMLAttributeGetValue(tagGroup, "Description"),
                    VarAddress = XMLCFG.XMLAttributeGetValue(tagGroup, "VarAddress"),
                    VarType = (ComplexDataType)Enum.Parse(typeof(ComplexDataType), XMLCFG.XMLAttributeGetValue(tagGroup, "VarType"), true),
                    Scale = XMLCFG.XMLAttributeGetValue(tagGroup, "Scale"),
                    Offset = XMLCFG.XMLAttributeGetValue(tagGroup, "Offset"),
                    AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), XMLCFG.XMLAttributeGetValue(tagGroup, "AccessProperty"), true),
                };
                AlarmEnitity alarm = new AlarmEnitity()
                {
                    AlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "AlarmEnable")),
                    ArchiveEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "ArchiveEnable")),
                    SetLimitEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "SetLimitEnable")),
                };
                // Same rule as at group level: the alarm attributes are required only when
                // AlarmEnable is true, and archive and limit attributes only when their flags are
                // set.
                if (alarm.AlarmEnable)
                {
                    alarm.AlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "AlarmType"));
                    alarm.DiscreteAlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "DiscreteAlarmType"));
                    alarm.DiscreteAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "DiscreteAlarmPriority"));
                    alarm.DiscreteAlarmNote = XMLCFG.XMLAttributeGetValue(tagGroup, "DiscreteAlarmNote");

                    alarm.LoLoAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "LoLoAlarmEnable"));
                    alarm.LoLoAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "LoLoAlarmValue"));
                    alarm.LoLoAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "LoLoAlarmPriority"));
                    alarm.LoLoAlarmNote = XMLCFG.XMLAttributeGetValue(tagGroup, "LoLoAlarmNote");

                    alarm.LowAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "LowAlarmEnable"));
                    alarm.LowAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "LowAlarmValue"));
                    alarm.LowAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "LowAlarmPriority"));
                    alarm.LowAlarmNote = XMLCFG.XMLAttributeGetValue(tagGroup, "LowAlarmNote");

                    alarm.HighAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "HighAlarmEnable"));
                    alarm.HighAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "HighAlarmValue"));
                    alarm.HighAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "HighAlarmPriority"));
                    alarm.HighAlarmNote = XMLCFG.XMLAttributeGetValue(tagGroup, "HighAlarmNote");

                    alarm.HiHiAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "HiHiAlarmEnable"));
                    alarm.HiHiAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "HiHiAlarmValue"));
                    alarm.HiHiAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "HiHiAlarmPriority"));
                    alarm.HiHiAlarmNote = XMLCFG.XMLAttributeGetValue(tagGroup, "HiHiAlarmNote");
                }
                if (alarm.ArchiveEnable)
                {
                    alarm.ArchivePeriod = int.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "ArchivePeriod"));
                }
                if (alarm.SetLimitEnable)
                {
                    alarm.SetLimitMax = float.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "SetLimitMax"));
                    alarm.SetLimitMin = float.Parse(XMLCFG.XMLAttributeGetValue(tagGroup, "SetLimitMin"));
                }
                varinfo.Alarm = alarm;
                // The child is attached before its own children are read, so the parent-child
                // links match the XML nesting.
                beckhoffVariable.varList.Add(varinfo);
                if (tagGroup.HasChildNodes)
                {
                    GetBeckhoffVariableNode(tagGroup, varinfo);
                }
            }
        }

        /// <summary>
        /// The class keeps no instance state, and the loader methods are static, so they need no
        /// instance.
        /// </summary>
        public BeckhoffCFG()
        {
        }
    }
}
