/*
 * Reads an XML configuration file and builds a list of NodeModbusTCP channels, each with
 * ModbusTCPGroup objects holding ModbusTCPVariable entries and their AlarmEnitity settings. It
 * descends from the Configuration root to child elements, then to ChannelSettings children with
 * CommMode "2000", then to each element child as a group, and then to each of the group's element
 * children as a variable. Values are read through XMLCFG.XMLAttributeGetValue and converted with
 * int, bool, float or Enum parsing. Any error propagates out, and no partial result is returned.
 */
using System;
using pelroNex.Common;
using lanvoTra.Node.Modbus;
using lanvoTra.Node.Group;
using lanvoTra.Node.Variable;
using System.Xml;
using System.Collections.Generic;
namespace lanvoTra
{
    /// <summary>
    /// Exposes only a static loader, so no state is shared between calls.
    /// </summary>
    public class ModbusTCPCFG
    {
        /// <summary>
        /// The string is handed to XmlDocument.Load as a path or URI. Channels are returned in
        /// document order. The result is an empty list if no ChannelSettings has CommMode "2000".
        /// </summary>
        public static List<NodeModbusTCP> LoadXmlFile(string xml)
        {
            List<NodeModbusTCP> nodeModbusTCPLIST = new List<NodeModbusTCP>();
            try
            {
                XmlDocument doc = new XmlDocument();
                // Leaving the resolver null stops XmlDocument from retrieving external DTDs or
                // entities, so the file must stand on its own.
                doc.XmlResolver = null;
                doc.Load(xml);
                // Returns the document element only if its name is Configuration. Otherwise root
                // is null, and reading ChildNodes throws into the catch.
                XmlNode root = doc.SelectSingleNode("Configuration");
                XmlNodeList nl = root.ChildNodes;
                foreach (XmlNode node in nl)
                {
                    // Only element nodes are cast to XmlElement. Whitespace and comment nodes
                    // would fail the cast.
                    if (node.NodeType != XmlNodeType.Element) continue;
                    XmlElement xe = (XmlElement)node;
                    XmlNodeList temp = xe.ChildNodes;
                    XmlNodeList fff = xe.ChildNodes;
                    foreach (XmlNode nodetemp in temp)
                    {
                        // Exact, case-sensitive tag match, checked only on direct children of each
                        // container element.
                        if (nodetemp.Name == "ChannelSettings")
                        {
                            var CommMode = XMLCFG.XMLAttributeGetValue(nodetemp, "CommMode");
                            // Textual comparison: only the exact string "2000" selects a TCP
                            // channel. "1000" channels are left to ModbusRTUCFG.
                            if (CommMode == 2000.ToString())
                            {
                                // ServerURL is kept as text, while Port and the timing values go
                                // through int.Parse. A missing or non-numeric value aborts the
                                // load. DataFormat matches enum names case-insensitively.
                                NodeModbusTCP nodeModebusTCp = new NodeModbusTCP()
                                {
                                    Name = XMLCFG.XMLAttributeGetValue(nodetemp, "Name"),
                                    Description = XMLCFG.XMLAttributeGetValue(nodetemp, "Description"),
                                    ServerURL = XMLCFG.XMLAttributeGetValue(nodetemp, "ServerURL"),
                                    Port = int.Parse(XMLCFG.XMLAttributeGetValue(nodetemp, "Port")),
                                    IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(nodetemp, "IsActive")),
                                    DataFormat = (DataFormat)(System.Enum.Parse(typeof(DataFormat), XMLCFG.XMLAttributeGetValue(nodetemp, "DataFormat"), true)),
                                    ConnectTimeOut = int.Parse(XMLCFG.XMLAttributeGetValue(nodetemp, "ConnectTimeOut")),
                                    ReConnectTime = int.Parse(XMLCFG.XMLAttributeGetValue(nodetemp, "ReConnectTime")),
                                    MaxErrorTimes = int.Parse(XMLCFG.XMLAttributeGetValue(nodetemp, "MaxErrorTimes"))
                                };
                                // Every element child of the channel becomes a group, regardless
                                // of its tag.
                                fff = nodetemp.ChildNodes;
                                foreach (XmlNode grouptemp in fff)
                                {
                                    if (grouptemp.NodeType != XmlNodeType.Element) continue;
                                    // Built before its variables, which read this group's SlaveID
                                    // and Name.
                                    ModbusTCPGroup modebusTCPGroup = new ModbusTCPGroup()
                                    {
                                        IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(grouptemp, "IsActive")),
                                        Name = XMLCFG.XMLAttributeGetValue(grouptemp, "Name"),
                                        Description = XMLCFG.XMLAttributeGetValue(grouptemp, "Description"),
                                        
                                        SlaveID = int.Parse(XMLCFG.XMLAttributeGetValue(grouptemp, "SlaveID")),
                                        StoreArea = (ModbusStoreArea)(Enum.Parse(typeof(ModbusStoreArea), XMLCFG.XMLAttributeGetValue(grouptemp, "StoreArea"), true)),
                                        
                                        Start = int.Parse(XMLCFG.XMLAttributeGetValue(grouptemp, "Start")),
                                        
                                        Length = int.Parse(XMLCFG.XMLAttributeGetValue(grouptemp, "Length")),
                                        
                                    };                                  
                                // Iterating the XmlNode yields its direct children, and each
                                // element child is read as a variable.
                                foreach (XmlNode itemtemp in grouptemp)
                                {
                                    if (itemtemp.NodeType != XmlNodeType.Element) continue;
                                    // GroupID copies the group's SlaveID, so groups sharing a
                                    // SlaveID give their variables equal GroupIDs. FullName is
                                    // "group|variable", for example "Pump|Flow". Scale and Offset
                                    // stay unparsed strings.
                                    ModbusTCPVariable modebusTCPVariable = new ModbusTCPVariable()
                                    {
                                        Name = XMLCFG.XMLAttributeGetValue(itemtemp, "Name"),
                                        Description = XMLCFG.XMLAttributeGetValue(itemtemp, "Description"),
                                        
                                        VarType = (DataType)(Enum.Parse(typeof(DataType), XMLCFG.XMLAttributeGetValue(itemtemp, "VarType"), true)),
                                        VarAddress= XMLCFG.XMLAttributeGetValue(itemtemp, "VarAddress"),
                                        
                                        Scale = (XMLCFG.XMLAttributeGetValue(itemtemp, "Scale")),
                                        Offset = XMLCFG.XMLAttributeGetValue(itemtemp, "Offset"),
                                        
                                       
                                        AccessProperty = (ReadWrite)(Enum.Parse(typeof(ReadWrite), XMLCFG.XMLAttributeGetValue(itemtemp, "AccessProperty"), true)),
                                        GroupID = modebusTCPGroup.SlaveID,
                                        FullName = string.Join("|", modebusTCPGroup.Name, XMLCFG.XMLAttributeGetValue(itemtemp, "Name"))
                                    };
                                    // The three flags are required. Their dependent attributes are
                                    // read only when the flag is true, and are otherwise left
                                    // unassigned here.
                                    AlarmEnitity alarmEnitity = new AlarmEnitity()
                                    {
                                        AlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(itemtemp, "AlarmEnable")),
                                        ArchiveEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(itemtemp, "ArchiveEnable")),
                                       
                                        SetLimitEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(itemtemp, "SetLimitEnable"))
                                    };
                                    // When AlarmEnable is true, every discrete and limit-level
                                    // attribute must parse, including those for levels whose own
                                    // enable flag is false. Float values follow the current
                                    // culture's decimal separator.
                                    if (alarmEnitity.AlarmEnable )
                                    {
                                        alarmEnitity.AlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(itemtemp, "AlarmType"));   
                                        alarmEnitity.DiscreteAlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(itemtemp, "DiscreteAlarmType"));
                                        alarmEnitity.DiscreteAlarmPriority =int.Parse(XMLCFG.XMLAttributeGetValue(itemtemp, "DiscreteAlarmPriority"));
                                        alarmEnitity.DiscreteAlarmNote = XMLCFG.XMLAttributeGetValue(itemtemp, "DiscreteAlarmNote");
                                        alarmEnitity.LoLoAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(itemtemp, "LoLoAlarmEnable"));
                                        alarmEnitity.LoLoAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(itemtemp, "LoLoAlarmValue"));
                                        alarmEnitity.LoLoAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(itemtemp, "LoLoAlarmPriority"));
                                        alarmEnitity.LoLoAlarmNote = XMLCFG.XMLAttributeGetValue(itemtemp, "LoLoAlarmNote");
                                        alarmEnitity.LowAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(itemtemp, "LowAlarmEnable"));
                                        alarmEnitity.LowAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(itemtemp, "LowAlarmValue"));
                                        alarmEnitity.LowAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(itemtemp, "LowAlarmPriority"));
                                        alarmEnitity.LowAlarmNote = XMLCFG.XMLAttributeGetValue(itemtemp, "LowAlarmNote");
                                        alarmEnitity.HighAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(itemtemp, "HighAlarmEnable"));
                                        alarmEnitity.HighAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(itemtemp, "HighAlarmValue"));
                                        alarmEnitity.HighAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(itemtemp, "HighAlarmPriority"));
                                        alarmEnitity.HighAlarmNote = XMLCFG.XMLAttributeGetValue(itemtemp, "HighAlarmNote");
                                        alarmEnitity.HiHiAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(itemtemp, "HiHiAlarmEnable"));
                                        alarmEnitity.HiHiAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(itemtemp, "HiHiAlarmValue"));
                                        alarmEnitity.HiHiAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(itemtemp, "HiHiAlarmPriority"));
                                        alarmEnitity.HiHiAlarmNote = XMLCFG.XMLAttributeGetValue(itemtemp, "HiHiAlarmNote");
                                    }
                                    // ArchivePeriod is required only when archiving is on.
                                    if (alarmEnitity.ArchiveEnable)
                                    {
                                        alarmEnitity.ArchivePeriod = int.Parse(XMLCFG.XMLAttributeGetValue(itemtemp, "ArchivePeriod"));
                                    }                             
                                    // Both limits are read together, with no check that the
                                    // minimum is below the maximum.
                                    if (alarmEnitity.SetLimitEnable)
                                    {
                                        alarmEnitity.SetLimitMax = float.Parse(XMLCFG.XMLAttributeGetValue(itemtemp, "SetLimitMax"));
                                        alarmEnitity.SetLimitMin = float.Parse(XMLCFG.XMLAttributeGetValue(itemtemp, "SetLimitMin"));
                                    }
                                    // The alarm settings are attached before the variable is added
                                    // to the group's varList.
                                    modebusTCPVariable.Alarm = alarmEnitity;
                                    modebusTCPGroup.varList.Add(modebusTCPVariable);

                                  
                                }
                              
                                    // The group is added to the channel once all its variables are
                                    // in place.
                                    nodeModebusTCp.ModbusTCPGroupList.Add(modebusTCPGroup);
                                }
                                // The channel is appended after its groups are complete, which
                                // keeps document order.
                                nodeModbusTCPLIST.Add(nodeModebusTCp);
                            }
                      }
                    }

                }
        }
      
           
            catch (Exception ex)
            {
                // Any failure ends the method here. The caller receives the exception instead of a
                // partly filled list.
                throw ex;
             
             
            }
            return nodeModbusTCPLIST;
        }

    }
}
