/*
 * Loads device settings from a configuration XML file into Modbus RTU-over-TCP node objects, each
 * with its groups of variables and their alarm, archive and set-limit data. The walk runs from the
 * KEPServerLanvoTraSheet root through every section element to device elements named
 * ModbusRTUOverTCP with DriverID "5000". It then goes down to their groups and to the variables
 * inside each group. Each object is finished before it is added to its parent list. A single bad
 * attribute value ends the load with an exception, so callers get either every matching device or
 * nothing.
 */
using System;
using System.Xml;
using System.Linq;
using System.Collections.Generic;


namespace lanvoTra
{
    public class ModbusRTUOverTCPCFG
    {

        /// <summary>
        /// The argument is a location to load from, a path or URL, not XML content. The result
        /// follows document order and is empty when nothing matches.
        /// </summary>
        public static List<lanvoTra.Node.Modbus.NodeModbusRTUOverTCP> LoadXmlFile(string xml)
        {
            List<lanvoTra.Node.Modbus.NodeModbusRTUOverTCP> cfgnodelist = new List<Node.Modbus.NodeModbusRTUOverTCP>();

            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // A null resolver means external DTDs or entities referenced by the file are not
                // retrieved during Load.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(xml);
                // Selects the document's root element only if it is named exactly this. Otherwise
                // rootnode is null and reading ChildNodes throws NullReferenceException.
                XmlNode rootnode = xmlDoc.SelectSingleNode("KEPServerLanvoTraSheet");
                XmlNodeList rootnodeChilds = rootnode.ChildNodes;
                foreach (XmlNode xn in rootnodeChilds)
                {
                    XmlElement xe = xn as XmlElement;
                    // Non-element children of the root are passed over. Any element name is
                    // accepted as a section.
                    if (xe == null) continue;
                    XmlNodeList xelist = xe.ChildNodes;
                    XmlNodeList xnodelist = xe.ChildNodes;

                    foreach (XmlNode xn1 in xelist)
                    {
                        // Element name and DriverID are compared as exact strings, so
                        // "modbusrtuovertcp" or a DriverID of "5000 " is skipped without an error.
                        if (xn1.Name == "ModbusRTUOverTCP")
                        {
                            string driver = lanvoTra.XMLCFG.XMLAttributeGetValue(xn1, "DriverID");
                            if (driver == 5000.ToString())
                            {
                                // All device attributes are required here, and each numeric,
                                // Boolean or enum value must parse or the load stops. The
                                // DataFormat enum name is matched case-insensitively.
                                lanvoTra.Node.Modbus.NodeModbusRTUOverTCP modbusnode = new lanvoTra.Node.Modbus.NodeModbusRTUOverTCP()
                                {
                                    Name = lanvoTra.XMLCFG.XMLAttributeGetValue(xn1, "Name"),
                                    Description = lanvoTra.XMLCFG.XMLAttributeGetValue(xn1, "Description"),
                                    ServerURL = lanvoTra.XMLCFG.XMLAttributeGetValue(xn1, "IPAddress"),
                                    Port = Int32.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn1, "Port")),
                                    IsActive = Boolean.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn1, "IsActive")),
                                    DataFormat = (pelroNex.Common.DataFormat)Enum.Parse(typeof(pelroNex.Common.DataFormat), lanvoTra.XMLCFG.XMLAttributeGetValue(xn1, "DataFormat"), true),
                                    ConnectTimeOut = Int32.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn1, "ConnectTimeOut")),
                                    ReConnectTime = Int32.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn1, "ReConnectTime")),
                                    MaxErrorTimes = Int32.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn1, "MaxErrorTimes"))
                                };
                                // The device's children are the groups read by the loop below.
                                xnodelist = xn1.ChildNodes;

                                //遍历二级节点
                                foreach (XmlNode xn2 in xnodelist)
                                {
                                    // Text and comment nodes between group elements are skipped.
                                    if (xn2.NodeType != XmlNodeType.Element) continue;
                                    // SlaveID, Start and Length are parsed as integers and stored
                                    // as given, with no range check in this method.
                                    lanvoTra.Node.Group.ModbusRTUOverTCPGroup gp = new Node.Group.ModbusRTUOverTCPGroup()
                                    {
                                        IsActive = Boolean.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn2, "IsActive")),
                                        Name = lanvoTra.XMLCFG.XMLAttributeGetValue(xn2, "Name"),
                                        Description = lanvoTra.XMLCFG.XMLAttributeGetValue(xn2, "Description"),
                                        SlaveID = Int32.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn2, "SlaveID")),
                                        StoreArea = (ModbusStoreArea)Enum.Parse(typeof(ModbusStoreArea), lanvoTra.XMLCFG.XMLAttributeGetValue(xn2, "StoreArea"), true),
                                        Start = Int32.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn2, "Start")),
                                        Length = Int32.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn2, "Length"))
                                    };

                                    //遍历点
                                    foreach (XmlNode xn3 in xn2)
                                    {
                                        // Each element child of the group is one variable; other
                                        // node types are ignored.
                                        if (xn3.NodeType != XmlNodeType.Element) continue;
                                        // GroupID takes the group's SlaveID rather than a group
                                        // index, so it repeats across groups that use the same
                                        // slave. FullName is "group.variable", for example
                                        // "Pump.Speed".
                                        var reg = new Node.Variable.ModbusRTUOverTCPVariable()
                                        {
                                            Name = lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "Name"),
                                            Description = lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "Description"),
                                            VarType = (pelroNex.Common.DataType)Enum.Parse(typeof(pelroNex.Common.DataType), lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "VarType"), true),
                                            VarAddress = lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "VarAddress"),
                                            Scale = lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "Scale"),
                                            Offset = lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "Offset"),
                                            AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "AccessProperty"), true),
                                            GroupID = gp.SlaveID,
                                            FullName = String.Join(".", new string[] { gp.Name, lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "Name") })
                                        };
                                        // These three flags are needed up front, because the
                                        // blocks below read further attributes only when their
                                        // flag is true.
                                        var alarm = new AlarmEnitity()
                                        {
                                            AlarmEnable = Boolean.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "AlarmEnable")),
                                            ArchiveEnable = Boolean.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "ArchiveEnable")),
                                            SetLimitEnable = Boolean.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "SetLimitEnable")),
                                        };
                                        // With AlarmEnable false, none of the alarm attributes are
                                        // read, so they can be left out of the file. With it true,
                                        // all four levels (LoLo, Low, High, HiHi) plus the
                                        // discrete fields must be present and valid, whatever each
                                        // level's own enable flag says.
                                        if (alarm.AlarmEnable)
                                        {
                                            alarm.AlarmType = Boolean.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "AlarmType"));
                                            alarm.DiscreteAlarmType = Boolean.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "DiscreteAlarmType"));
                                            alarm.DiscreteAlarmPriority = Int32.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "DiscreteAlarmPriority"));
                                            alarm.DiscreteAlarmNote = lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "DiscreteAlarmNote");

                                            alarm.LoLoAlarmEnable = Boolean.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "LoLoAlarmEnable"));
                                            // Parsed with the current culture's number format, so
                                            // "1.5" and "1,5" are read differently depending on
                                            // the machine.
                                            alarm.LoLoAlarmValue = float.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "LoLoAlarmValue"));
                                            alarm.LoLoAlarmPriority = Int32.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "LoLoAlarmPriority"));
                                            alarm.LoLoAlarmNote = lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "LoLoAlarmNote");

                                            alarm.LowAlarmEnable = Boolean.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "LowAlarmEnable"));
                                            alarm.LowAlarmValue = float.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "LowAlarmValue"));
                                            alarm.LowAlarmPriority = Int32.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "LowAlarmPriority"));
                                            alarm.LowAlarmNote = lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "LowAlarmNote");

                                            alarm.HighAlarmEnable = Boolean.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "HighAlarmEnable"));
                                            alarm.HighAlarmValue = float.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "HighAlarmValue"));
                                            alarm.HighAlarmPriority = Int32.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "HighAlarmPriority"));
                                            alarm.HighAlarmNote = lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "HighAlarmNote");

                                            alarm.HiHiAlarmEnable = Boolean.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "HiHiAlarmEnable"));
                                            alarm.HiHiAlarmValue = float.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "HiHiAlarmValue"));
                                            alarm.HiHiAlarmPriority = Int32.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "HiHiAlarmPriority"));
                                            alarm.HiHiAlarmNote = lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "HiHiAlarmNote");

                                        }
                                        // ArchivePeriod is read only when ArchiveEnable is true.
                                        if (alarm.ArchiveEnable)
                                        {
                                            alarm.ArchivePeriod = Int32.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "ArchivePeriod"));
                                        }
                                        // Min and max are both required when set limits are on,
                                        // and are stored as given.
                                        if (alarm.SetLimitEnable)
                                        {
                                            alarm.SetLimitMax = float.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "SetLimitMax"));
                                            alarm.SetLimitMin = float.Parse(lanvoTra.XMLCFG.XMLAttributeGetValue(xn3, "SetLimitMin"));
                                        }
                                        // The alarm settings are attached before the variable is
                                        // added to its group.
                                        reg.Alarm = alarm;
                                        gp.varList.Add(reg);
                                    }
                                    // The group is added to the device's RTU group list after all
                                    // its variables.
                                    modbusnode.ModbusRtuOverTCPGroupList.Add(gp);
                                }
                                cfgnodelist.Add(modbusnode);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures from loading or parsing propagate to the caller, and no list is
                // returned.
                throw ex;
            }
            // Returned only after the whole document has been walked without error.
            return cfgnodelist;
        }
    }
}
