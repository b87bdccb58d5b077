/*
 * Reads an XML configuration file into a list of NodeKeyenceSerial devices, each with its serial
 * port settings, timing limits and a tree of device groups and variables. LoadXmlFile loads the
 * document and walks the children of each element under the top-level DeviceGroups element,
 * handing them to a local parser. The parser keeps only DeviceGroups elements whose Location
 * attribute is "150". For each one it builds a device, a KeyenceSerialDeviceGroup per child
 * element, and a KeyenceSerialVariable with an AlarmEnitity per grandchild element, appending each
 * to its parent in document order. Devices go into LoadXmlFile's readList, which is returned only
 * after every element has been processed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml;
using pelroNex.Common;
using lanvoTra.Node.Device;
using lanvoTra.Node.Variable;
using lanvoTra.Node.Group;
using System.IO.Ports;

namespace lanvoTra
{
    public class KeyenceSerialCFG
    {
        /// <summary>
        /// Empty constructor; LoadXmlFile is static and needs no instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public KeyenceSerialCFG()
        {
        }
        /// <summary>
        /// Loads the file at the given path or URL and returns every matching device, or an empty
        /// list when none match. A malformed document, a missing root or any attribute that fails
        /// to parse throws, so no partial list is ever returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<NodeKeyenceSerial> LoadXmlFile(string xml)
        {
            // Captured by the local parser below, which appends each finished device here.
            List<NodeKeyenceSerial> readList = new List<NodeKeyenceSerial>();
            try
            {
                // 读取指定的 XML 文件，把参数读取到内存中；          
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the file are not
                // fetched during Load.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(xml);
                // Selects a top-level element named DeviceGroups; if there is none, root is null
                // and the next line throws, ending the load through the catch.
                XmlNode root = xmlDoc.SelectSingleNode("DeviceGroups"/*Root Node*/);
                XmlNodeList root_Nodes = root.ChildNodes;
                foreach (XmlNode root_Node in root_Nodes)
                {
                    // Text, whitespace and comment nodes are not elements and are skipped here.
                    XmlElement ele11 = root_Node as XmlElement;
                    if (ele11 == null) continue;
                    var DeviceGroupsList = ele11.ChildNodes;
                    // Only the children of each top-level child are examined, so device elements
                    // must be grandchildren of the root DeviceGroups element.
                    __ParseKeyenceDeviceGroups(DeviceGroupsList);
                }
                return readList;
            }
            catch (Exception ex)
            {
                // 传送上层异常信息；
                throw ex;
            }      

            // Local function that closes over readList, so the devices it builds become
            // LoadXmlFile's result.
            void __ParseKeyenceDeviceGroups(XmlNodeList DeviceGroupsList)
            {
                foreach (XmlNode DeviceGroups in DeviceGroupsList)
                {
                    if (DeviceGroups.Name == "DeviceGroups")
                    {
                        string location = XMLCFG.XMLAttributeGetValue(DeviceGroups, "Location");
                        // This is a string comparison that needs an exact match with "150";
                        // elements with any other Location are skipped without error.
                        if (location == 150.ToString())
                        {
                            // Enum.Parse is called with ignoreCase true, so "even" and "Even" both
                            // give Parity.Even, and numeric text such as "2" is also accepted.
                            // int.Parse and bool.Parse throw on text that is not a number or
                            // True/False, which aborts the whole load.
                            NodeKeyenceSerial varNode = new NodeKeyenceSerial
                            {
                                Name = XMLCFG.XMLAttributeGetValue(DeviceGroups, "Name"),
                                Description = XMLCFG.XMLAttributeGetValue(DeviceGroups, "Description"),

                                PortNum = XMLCFG.XMLAttributeGetValue(DeviceGroups, "PortNum"),
                                Paud = int.Parse(XMLCFG.XMLAttributeGetValue(DeviceGroups, "Paud")),
                                Parity = (Parity)Enum.Parse(typeof(Parity),XMLCFG.XMLAttributeGetValue(DeviceGroups, "Parity"), true),
                                DataBits = XMLCFG.XMLAttributeGetValue(DeviceGroups, "DataBits"),
                                StopBits = (StopBits)Enum.Parse(typeof(StopBits), XMLCFG.XMLAttributeGetValue(DeviceGroups, "StopBits"), true),

                                SleepTime = int.Parse(XMLCFG.XMLAttributeGetValue(DeviceGroups, "SleepTime")),
                                IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(DeviceGroups, "IsActive")),

                                ConnectTimeOut = int.Parse(XMLCFG.XMLAttributeGetValue(DeviceGroups, "ConnectTimeOut")),
                                ReConnectTime = int.Parse(XMLCFG.XMLAttributeGetValue(DeviceGroups, "ReConnectTime")),
                                MaxErrorTimes = int.Parse(XMLCFG.XMLAttributeGetValue(DeviceGroups, "MaxErrorTimes"))
                            };
                            // Every element child of the device element is treated as a group,
                            // whatever its tag name.
                            var groupList = DeviceGroups.ChildNodes;
                            foreach (XmlNode group in groupList)
                            {
                                // Skipping non-elements lets the file hold whitespace and comments
                                // between groups.
                                if (group.NodeType != XmlNodeType.Element) continue;
                                KeyenceSerialDeviceGroup dvrGroup = new KeyenceSerialDeviceGroup
                                {
                                    IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(group, "IsActive")),
                                    Name = XMLCFG.XMLAttributeGetValue(group, "Name"),
                                    Description = XMLCFG.XMLAttributeGetValue(group, "Description"),

                                    StoreArea = (KeyenceStoreArea)Enum.Parse(typeof(KeyenceStoreArea), XMLCFG.XMLAttributeGetValue(group, "StoreArea"), true),
                                    Start = XMLCFG.XMLAttributeGetValue(group, "Start"),
                                    Length = int.Parse(XMLCFG.XMLAttributeGetValue(group, "Length")),
                                };
                                // Enumerating an XmlNode walks its child nodes, so each element
                                // inside a group becomes a variable, in document order.
                                foreach (XmlNode variable in group)
                                {
                                    if (variable.NodeType != XmlNodeType.Element) continue;
                                    // FullName joins the device name and the variable name with a
                                    // pipe, and the group name is not part of it. For example,
                                    // device "Line1" and variable "Temp" give "Line1|Temp".
                                    KeyenceSerialVariable   serialVariable = new KeyenceSerialVariable
                                    {
                                        Name = XMLCFG.XMLAttributeGetValue(variable, "Name"),
                                        Description = XMLCFG.XMLAttributeGetValue(variable, "Description"),

                                        VarAddress = XMLCFG.XMLAttributeGetValue(variable, "VarAddress"),
                                        VarType = (DataType)Enum.Parse(typeof(DataType), XMLCFG.XMLAttributeGetValue(variable, "VarType"), true),
                                        Start = XMLCFG.XMLAttributeGetValue(variable, "Start"),
                                        Scale = XMLCFG.XMLAttributeGetValue(variable, "Scale"),
                                        Offset = XMLCFG.XMLAttributeGetValue(variable, "Offset"),                                 
                                        AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), XMLCFG.XMLAttributeGetValue(variable, "AccessProperty"), true),
                                        FullName = string.Join("|",new string[] { varNode.Name, XMLCFG.XMLAttributeGetValue(variable, "Name") })
                                    };
                                    // The three flags are always required. The attributes in the
                                    // blocks below are read and set only when their flag is True.
                                    AlarmEnitity alarm = new AlarmEnitity
                                    {
                                        AlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(variable, "AlarmEnable")),
                                        ArchiveEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(variable, "ArchiveEnable")),
                                        SetLimitEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(variable, "SetLimitEnable"))
                                    };
                                    // The discrete alarm and the four limit alarms (LoLo, Low,
                                    // High, HiHi) are read as one block. Every one of these
                                    // attributes must therefore be present once AlarmEnable is
                                    // True, even for a limit whose own enable flag is False.
                                    if (alarm.AlarmEnable)
                                    {
                                        alarm.AlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(variable, "AlarmType"));
                                        alarm.DiscreteAlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(variable, "DiscreteAlarmType"));
                                        alarm.DiscreteAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(variable, "DiscreteAlarmPriority"));
                                        alarm.DiscreteAlarmNote = XMLCFG.XMLAttributeGetValue(variable, "DiscreteAlarmNote");

                                        alarm.LoLoAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(variable, "LoLoAlarmEnable"));
                                        // float.Parse follows the current culture's number format,
                                        // so the decimal separator in these values must match it.
                                        alarm.LoLoAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(variable, "LoLoAlarmValue"));
                                        alarm.LoLoAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(variable, "LoLoAlarmPriority"));
                                        alarm.LoLoAlarmNote = XMLCFG.XMLAttributeGetValue(variable, "LoLoAlarmNote");

                                        alarm.LowAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(variable, "LowAlarmEnable"));
                                        alarm.LowAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(variable, "LowAlarmValue"));
                                        alarm.LowAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(variable, "LowAlarmPriority"));
                                        alarm.LowAlarmNote = XMLCFG.XMLAttributeGetValue(variable, "LowAlarmNote");

                                        alarm.HighAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(variable, "HighAlarmEnable"));
                                        alarm.HighAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(variable, "HighAlarmValue"));
                                        alarm.HighAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(variable, "HighAlarmPriority"));
                                        alarm.HighAlarmNote = XMLCFG.XMLAttributeGetValue(variable, "HighAlarmNote");

                                        alarm.HiHiAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(variable, "HiHiAlarmEnable"));
                                        alarm.HiHiAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(variable, "HiHiAlarmValue"));
                                        alarm.HiHiAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(variable, "HiHiAlarmPriority"));
                                        alarm.HiHiAlarmNote = XMLCFG.XMLAttributeGetValue(variable, "HiHiAlarmNote");
                                    }
                                    if (alarm.ArchiveEnable)
                                    {
                                        // ArchivePeriod is read only when archiving is enabled;
                                        // otherwise this attribute may be absent.
                                        alarm.ArchivePeriod = int.Parse(XMLCFG.XMLAttributeGetValue(variable, "ArchivePeriod"));
                                    }
                                    if (alarm.SetLimitEnable)
                                    {
                                        // Max and min are parsed independently; nothing here
                                        // checks that SetLimitMax is at least SetLimitMin.
                                        alarm.SetLimitMax = float.Parse(XMLCFG.XMLAttributeGetValue(variable, "SetLimitMax"));
                                        alarm.SetLimitMin = float.Parse(XMLCFG.XMLAttributeGetValue(variable, "SetLimitMin"));
                                    }
                                    // The alarm is attached only after all of its conditional
                                    // fields have been filled.
                                    serialVariable.Alarm = alarm;
                                    // Requires varList on the new group to be non-null; otherwise
                                    // this Add throws and the load fails.
                                    dvrGroup.varList.Add(serialVariable);
                                }
                                // A group is added only after all of its variables have parsed,
                                // preserving document order.
                                varNode.DeviceGroupList.Add(dvrGroup);
                            }
                            // A device reaches the result only after all of its groups and
                            // variables have parsed without error.
                            readList.Add(varNode);
                        }
                    }
                }
            }
        }
    }
}
