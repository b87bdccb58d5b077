/*
 * Reads a configuration XML file and builds a list of Siemens PLC device nodes, each holding its
 * groups, and each group holding its variables with their alarm settings. The code selects one
 * root node, looks at that node's element children, and takes the children of those that have the
 * device element name. It keeps only devices whose mode attribute equals "30". For each such
 * device, every element child becomes a group, and every element child of a group becomes a
 * variable. Any parse failure ends the whole load, so no partial list is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml;
using pelroNex;
using pelroNex.Common;
using lanvoTra.Node.Device;
using lanvoTra.Node.Group;

namespace lanvoTra
{
    public class SiemensCFG
    {
        /// <summary>
        /// The xml argument is passed to XmlDocument.Load, so it is a file path or URI, not XML
        /// text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<NodeSiemens> LoadXmlFile(string xml)
        {
            // Devices are added in document order. If no device element matches, the list comes
            // back empty.
            List<NodeSiemens> deviceSiemensList = new List<NodeSiemens>();
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xml);
                // If SelectSingleNode finds no match, root is null and reading ChildNodes throws a
                // NullReferenceException, which passes out through the catch block.
                XmlNode root = xmlDoc.SelectSingleNode(StringTable.Get(0));
                XmlNodeList aNode = root.ChildNodes;
                foreach (XmlNode xn in aNode)
                {
                    XmlElement xe = xn as XmlElement;
                    // Non-element children, such as comments or whitespace text, are skipped.
                    if (xe == null) continue;
                    XmlNodeList childs = xe.ChildNodes;
                    XmlNodeList aChildren = xe.ChildNodes;
                    foreach (XmlNode a in childs)
                    {
                        // The name match is exact and case-sensitive. Other children at this level
                        // are ignored.
                        if (a.Name == StringTable.Get(20))
                        {
                            string deviemode = XMLCFG.XMLAttributeGetValue(a, StringTable.Get(44));
                            // The mode is compared as text, so "30" matches but "030" or " 30" do
                            // not. Non-matching devices are skipped without error.
                            if (deviemode == 30.ToString())
                            {
                                // A missing attribute reads as an empty string. Name, description
                                // and IP address may therefore be absent, but Int32.Parse,
                                // Boolean.Parse and Enum.Parse throw on empty text, so every
                                // numeric, boolean and enum attribute must be present and well
                                // formed.
                                NodeSiemens device = new NodeSiemens
                                {
                                    Name = XMLCFG.XMLAttributeGetValue(a, StringTable.Get(68)),
                                    Description = XMLCFG.XMLAttributeGetValue(a, StringTable.Get(80)),
                                    IpAddress = XMLCFG.XMLAttributeGetValue(a, StringTable.Get(106)),
                                    Port = Int32.Parse(XMLCFG.XMLAttributeGetValue(a, StringTable.Get(128))),
                                    Rack = Int32.Parse(XMLCFG.XMLAttributeGetValue(a, StringTable.Get(2260))),
                                    Slot = Int32.Parse(XMLCFG.XMLAttributeGetValue(a, StringTable.Get(1664))),
                                    PlcType = (SiemensPLCType)Enum.Parse(typeof(SiemensPLCType), XMLCFG.XMLAttributeGetValue(a, StringTable.Get(140)), true),
                                    IsActive = Boolean.Parse(XMLCFG.XMLAttributeGetValue(a, StringTable.Get(158))),
                                    IsUseMultiRead = Boolean.Parse(XMLCFG.XMLAttributeGetValue(a, StringTable.Get(2272))),
                                    ConnectTimeOut = Int32.Parse(XMLCFG.XMLAttributeGetValue(a, StringTable.Get(178))),
                                    ReConnectTime = Int32.Parse(XMLCFG.XMLAttributeGetValue(a, StringTable.Get(210))),
                                    MaxErrorTimes = Int32.Parse(XMLCFG.XMLAttributeGetValue(a, StringTable.Get(240))),
                                };
                                // Every element child of the device is read as a group, whatever
                                // its element name.
                                aChildren = a.ChildNodes;
                                foreach (XmlNode groupNode in aChildren)
                                {
                                    if (groupNode.NodeType != XmlNodeType.Element) continue;
                                    // StoreArea is matched ignoring case. Start, Length and DBNo
                                    // must be integers under the current culture.
                                    SiemensDeviceGroup group = new SiemensDeviceGroup
                                    {
                                        IsActive = Boolean.Parse(XMLCFG.XMLAttributeGetValue(groupNode, StringTable.Get(158))),
                                        Name = XMLCFG.XMLAttributeGetValue(groupNode, StringTable.Get(68)),
                                        Description = XMLCFG.XMLAttributeGetValue(groupNode, StringTable.Get(80)),
                                        StoreArea = (SiemensStoreArea)Enum.Parse(typeof(SiemensStoreArea), XMLCFG.XMLAttributeGetValue(groupNode, StringTable.Get(270)), true),
                                        Start = Int32.Parse(XMLCFG.XMLAttributeGetValue(groupNode, StringTable.Get(292))),
                                        Length = Int32.Parse(XMLCFG.XMLAttributeGetValue(groupNode, StringTable.Get(306))),
                                        DBNo = Int32.Parse(XMLCFG.XMLAttributeGetValue(groupNode, StringTable.Get(2304))),
                                    };
                                    // Enumerating an XmlNode yields its child nodes, so each
                                    // element child of the group becomes one variable.
                                    foreach (XmlNode varNode in groupNode)
                                    {
                                        if (varNode.NodeType != XmlNodeType.Element) continue;
                                        // Start, Scale and Offset are kept as raw strings with no
                                        // check here. FullName joins the device name and the
                                        // variable's name with a separator from the table, so
                                        // device "P1" and variable "T5" give "P1", the separator,
                                        // then "T5".
                                        var device_var = new Node.Variable.SiemensVariable
                                        {
                                            Name = XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(68)),
                                            Description = XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(80)),
                                            VarAddress = XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(340)),
                                            VarType = (DataType)Enum.Parse(typeof(DataType), XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(364)), true),
                                            Start = XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(292)),
                                            Scale = XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(382)),
                                            Offset = XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(396)),
                                            AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(412)), true),
                                            FullName = string.Join(StringTable.Get(444), new string[]
                                            {
                                                device.Name,
                                                XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(68))
                                            }),
                                        };
                                        // The three flags are always read and must parse. The
                                        // detail attributes below are read only when their flag is
                                        // true, so a variable with a flag off needs none of that
                                        // flag's attributes.
                                        var alarm = new AlarmEnitity
                                        {
                                            AlarmEnable = Boolean.Parse(XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(450))),
                                            ArchiveEnable = Boolean.Parse(XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(476))),
                                            SetLimitEnable = Boolean.Parse(XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(506)))
                                        };
                                        // With alarms on, the discrete settings and all four
                                        // levels are required. Each level's value and priority is
                                        // parsed even when that level's own enable is false.
                                        // float.Parse uses the current culture, so "1.5" fails
                                        // where the decimal separator is a comma. Note attributes
                                        // may be missing and become empty.
                                        if (alarm.AlarmEnable)
                                        {
                                            alarm.AlarmType = Boolean.Parse(XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(538)));
                                            alarm.DiscreteAlarmType = Boolean.Parse(XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(560)));
                                            alarm.DiscreteAlarmPriority = Int32.Parse(XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(598)));
                                            alarm.DiscreteAlarmNote = XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(644));
                                            alarm.LoLoAlarmEnable = Boolean.Parse(XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(682)));
                                            alarm.LoLoAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(716)));
                                            alarm.LoLoAlarmPriority = Int32.Parse(XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(748)));
                                            alarm.LoLoAlarmNote = XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(786));
                                            alarm.LowAlarmEnable = Boolean.Parse(XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(816)));
                                            alarm.LowAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(848)));
                                            alarm.LowAlarmPriority = Int32.Parse(XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(878)));
                                            alarm.LowAlarmNote = XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(914));
                                            alarm.HighAlarmEnable = Boolean.Parse(XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(942)));
                                            alarm.HighAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(976)));
                                            alarm.HighAlarmPriority = Int32.Parse(XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(1008)));
                                            alarm.HighAlarmNote = XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(1046));
                                            alarm.HiHiAlarmEnable = Boolean.Parse(XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(1076)));
                                            alarm.HiHiAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(1110)));
                                            alarm.HiHiAlarmPriority = Int32.Parse(XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(1142)));
                                            alarm.HiHiAlarmNote = XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(1180));
                                        }
                                        if (alarm.ArchiveEnable)
                                        {
                                            // The archive period must be an integer, but only when
                                            // archiving is enabled.
                                            alarm.ArchivePeriod = Int32.Parse(XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(1210)));
                                        }
                                        if (alarm.SetLimitEnable)
                                        {
                                            // The maximum and minimum are parsed independently,
                                            // and nothing here checks that the maximum is at least
                                            // the minimum.
                                            alarm.SetLimitMax = float.Parse(XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(1240)));
                                            alarm.SetLimitMin = float.Parse(XMLCFG.XMLAttributeGetValue(varNode, StringTable.Get(1266)));
                                        }
                                        // Each variable gets its own alarm object, even when all
                                        // three flags are false.
                                        device_var.Alarm = alarm;
                                        group.varList.Add(device_var);
                                    }
                                    // A group is added only after all its variables parsed.
                                    device.DeviceGroupList.Add(group);
                                }
                                // A device is added only after all its groups parsed. An exception
                                // in any of them discards it along with the list.
                                deviceSiemensList.Add(device);
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // The caller receives the same exception object that was caught, and the list
                // built so far is not returned.
                throw exp;//抛出异常
            }
            // This is reached only when the whole file has parsed.
            return deviceSiemensList;
        }
    }
}
