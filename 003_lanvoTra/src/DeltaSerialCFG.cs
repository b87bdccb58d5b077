/*
 * Reads an XML configuration file and returns the serial station nodes whose station elements
 * carry type "120". It walks from the DeviceConfiguration element through each zone element to its
 * station children, their group elements and each group's variable elements. Station attributes
 * cover the serial line settings (port name, baud rate, parity, data bits, stop bits, send
 * interval) plus timeout and reconnect values. Each variable gets an alarm object whose optional
 * parts are read only when their enable flags are set. Objects are attached bottom-up, and any
 * exception ends the load with no partial result returned.
 */
using System;
using System.Xml;
using System.IO.Ports;
using System.Collections.Generic;
using lanvoTra.Node.Device;
using lanvoTra.Node.Variable;
using lanvoTra.Node.Group;
using pelroNex;
using pelroNex.Common;
using System.Runtime.CompilerServices;

namespace lanvoTra
{
    /// <summary>
    /// 台达串口站点配置
    /// </summary>
    public class DeltaSerialCFG
    {
        /// <summary>
        /// 台达串口站点配置
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<NodeDeltaSerial> LoadXmlFile(string xml)
        {
            // Holds finished stations; it comes back empty if no station element has type "120".
            List<NodeDeltaSerial> nodeList = new List<NodeDeltaSerial>();
            try
            {
                XmlDocument xd = new XmlDocument();
                // The string is used as a file path or URI; a missing file or malformed XML throws
                // at this point.
                xd.Load(xml);
                // The first DeviceConfiguration element anywhere in the document is used; without
                // one root is null and the following line throws.
                XmlNode root = xd.SelectSingleNode("//DeviceConfiguration");

                XmlNodeList xmlList = root.ChildNodes;
                foreach (XmlNode zoneNode in xmlList)
                {
                    XmlElement zoneStation = zoneNode as XmlElement;
                    // Non-element children of the root, such as comments or whitespace, are
                    // skipped; element names at this level are not checked.
                    if (zoneStation == null) continue;
                    // Both variables start on the zone's children; nodes is later re-pointed at
                    // each station's children, while ns drives the station loop.
                    XmlNodeList nodes = zoneStation.ChildNodes;
                    XmlNodeList ns = zoneStation.ChildNodes;
                    foreach (XmlNode deviceNode in ns)
                    {
                        // Only direct children named exactly "station" (case-sensitive) are
                        // considered.
                        if (deviceNode.Name == "station")
                        {
                            var type = XMLCFG.XMLAttributeGetValue(deviceNode, "type");
                            // An exact string comparison against "120"; stations with any other
                            // type text are left for other loaders or ignored.
                            if (type == 120.ToString())
                            {
                                // Paud takes baudRate, and DataBits keeps its text unparsed while
                                // the other numeric fields go through int.Parse. Parity and
                                // StopBits use the System.IO.Ports enums with case-insensitive
                                // names, so "even" yields Parity.Even. Enum.Parse also accepts a
                                // numeric string as the underlying value, so stopBits "1" becomes
                                // StopBits.One. Any unconvertible attribute throws and stops the
                                // load.
                                NodeDeltaSerial station = new NodeDeltaSerial()
                                {
                                    Name = XMLCFG.XMLAttributeGetValue(deviceNode, "name"),
                                    Description = XMLCFG.XMLAttributeGetValue(deviceNode, "description"),
                                    PortNum = XMLCFG.XMLAttributeGetValue(deviceNode, "portName"),
                                    Paud = int.Parse(XMLCFG.XMLAttributeGetValue(deviceNode, "baudRate")),
                                    Parity = (Parity)Enum.Parse(typeof(Parity), XMLCFG.XMLAttributeGetValue(deviceNode, "paritycheck"), true),
                                    DataBits = XMLCFG.XMLAttributeGetValue(deviceNode, "dataBits"),
                                    StopBits = (StopBits)Enum.Parse(typeof(StopBits), XMLCFG.XMLAttributeGetValue(deviceNode, "stopBits"), true),
                                    SleepTime = int.Parse(XMLCFG.XMLAttributeGetValue(deviceNode, "sendInterval")),
                                    DeltaSerialType = (DeltaModbusSerialType)Enum.Parse(typeof(DeltaModbusSerialType), XMLCFG.XMLAttributeGetValue(deviceNode, "deviceType"), true),
                                    IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(deviceNode, "active")),
                                    ConnectTimeOut = int.Parse(XMLCFG.XMLAttributeGetValue(deviceNode, "timeout")),
                                    ReConnectTime = int.Parse(XMLCFG.XMLAttributeGetValue(deviceNode, "reconnect")),
                                    MaxErrorTimes = int.Parse(XMLCFG.XMLAttributeGetValue(deviceNode, "resetTimes")),
                                };
                                // Every element under the station is read as a group, whatever its
                                // element name.
                                nodes = deviceNode.ChildNodes;

                                foreach (XmlNode groupNode in nodes)
                                {
                                    // Skips text, whitespace and comment nodes so only elements
                                    // are parsed as groups.
                                    if (groupNode.NodeType != XmlNodeType.Element) continue;
                                    // storageArea is matched to a DeltaStoreArea member ignoring
                                    // case. startAddress stays a string, and count and stationID
                                    // must be integer text.
                                    var group = new DeltaSerialDeviceGroup()
                                    {
                                        IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(groupNode, "active")),
                                        Name = XMLCFG.XMLAttributeGetValue(groupNode, "name"),
                                        Description = XMLCFG.XMLAttributeGetValue(groupNode, "description"),
                                        StoreArea = (DeltaStoreArea)Enum.Parse(typeof(DeltaStoreArea), XMLCFG.XMLAttributeGetValue(groupNode, "storageArea"), true),
                                        Start = XMLCFG.XMLAttributeGetValue(groupNode, "startAddress"),
                                        Length = int.Parse(XMLCFG.XMLAttributeGetValue(groupNode, "count")),
                                        SlaveID = int.Parse(XMLCFG.XMLAttributeGetValue(groupNode, "stationID"))
                                    };
                                    // Iterating the group node yields its children; each element
                                    // child becomes one variable.
                                    foreach (XmlNode varUserNode in groupNode)
                                    {
                                        if (varUserNode.NodeType != XmlNodeType.Element) continue;
                                        // GroupID takes the enclosing group's SlaveID, so
                                        // stationID "3" gives GroupID 3. FullName is station name
                                        // plus "." plus variable name, e.g. "COM_Station.Level".
                                        DeltaSerialVariable variable = new DeltaSerialVariable()
                                        {
                                            Name = XMLCFG.XMLAttributeGetValue(varUserNode, "name"),
                                            Description = XMLCFG.XMLAttributeGetValue(varUserNode, "description"),
                                            VarAddress = XMLCFG.XMLAttributeGetValue(varUserNode, "address"),
                                            VarType = (DataType)Enum.Parse(typeof(DataType), XMLCFG.XMLAttributeGetValue(varUserNode, "dataType"), true),
                                            Start = XMLCFG.XMLAttributeGetValue(varUserNode, "startAddress"),
                                            Scale = XMLCFG.XMLAttributeGetValue(varUserNode, "ratio"),
                                            Offset = XMLCFG.XMLAttributeGetValue(varUserNode, "offset"),
                                            AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), XMLCFG.XMLAttributeGetValue(varUserNode, "accessType"), true),
                                            GroupID = group.SlaveID,
                                            FullName = string.Join(".", new string[] { station.Name, XMLCFG.XMLAttributeGetValue(varUserNode, "name") })
                                        };
                                        // The enable flags are parsed up front and gate which of
                                        // the remaining alarm attributes are read.
                                        AlarmEnitity alarm = new AlarmEnitity()
                                        {
                                            AlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varUserNode, "alarmEnable")),
                                            ArchiveEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varUserNode, "archiveEnable")),
                                            SetLimitEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varUserNode, "setLimitEnable")),
                                        };
                                        if (alarm.AlarmEnable)
                                        {
                                            // With alarming on, every attribute in this block is
                                            // parsed, so all of them must hold valid text, even
                                            // for limit levels that are themselves disabled.
                                            alarm.AlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(varUserNode, "isDigital"));
                                            alarm.DiscreteAlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(varUserNode, "dIsDigitalAlarm"));
                                            alarm.DiscreteAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(varUserNode, "dAlarmLevel"));
                                            alarm.DiscreteAlarmNote = XMLCFG.XMLAttributeGetValue(varUserNode, "dInfo");
                                            alarm.LoLoAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varUserNode, "isAlarmLoLo"));
                                            // Limit values are floats parsed with the current
                                            // culture, so "12.5" depends on the machine's decimal
                                            // separator.
                                            alarm.LoLoAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(varUserNode, "alarmLoLoValue"));
                                            alarm.LoLoAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(varUserNode, "alarmLoLoLevel"));
                                            alarm.LoLoAlarmNote = XMLCFG.XMLAttributeGetValue(varUserNode, "alarmLoLoInfo");
                                            alarm.LowAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varUserNode, "isAlarmLow"));
                                            alarm.LowAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(varUserNode, "alarmLowValue"));
                                            alarm.LowAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(varUserNode, "alarmLowLevel"));
                                            alarm.LowAlarmNote = XMLCFG.XMLAttributeGetValue(varUserNode, "alarmLowInfo");
                                            alarm.HighAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varUserNode, "isAlarmHigh"));
                                            alarm.HighAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(varUserNode, "alarmHighValue"));
                                            alarm.HighAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(varUserNode, "alarmHighLevel"));
                                            alarm.HighAlarmNote = XMLCFG.XMLAttributeGetValue(varUserNode, "alarmHighInfo");
                                            alarm.HiHiAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varUserNode, "isAlarmHiHi"));
                                            alarm.HiHiAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(varUserNode, "alarmHiHiValue"));
                                            alarm.HiHiAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(varUserNode, "alarmHiHiLevel"));
                                            alarm.HiHiAlarmNote = XMLCFG.XMLAttributeGetValue(varUserNode, "alarmHiHiInfo");
                                        }
                                        if (alarm.ArchiveEnable)
                                        {
                                            // With archiving off, archivePeriod is not read at
                                            // all.
                                            alarm.ArchivePeriod = int.Parse(XMLCFG.XMLAttributeGetValue(varUserNode, "archivePeriod"));
                                        }
                                        if (alarm.SetLimitEnable)
                                        {
                                            // SetLimitMaxValue and SetLimitMinValue are read only
                                            // when setLimitEnable is true, and their capitalised
                                            // names differ from the rest.
                                            alarm.SetLimitMax = float.Parse(XMLCFG.XMLAttributeGetValue(varUserNode, "SetLimitMaxValue"));
                                            alarm.SetLimitMin = float.Parse(XMLCFG.XMLAttributeGetValue(varUserNode, "SetLimitMinValue"));
                                        }
                                        // Alarm settings are attached before the variable enters
                                        // the group list.
                                        variable.Alarm = alarm;
                                        group.varList.Add(variable);
                                    }
                                    // A group is added only once all its variables have parsed.
                                    station.DeviceGroupList.Add(group);
                                }
                                // The station joins the result only after its whole subtree has
                                // been built.
                                nodeList.Add(station);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Passes the same exception object on to the caller without handling it.
                throw ex;
            }
            // Returned only when no exception occurred during the walk.
            return nodeList;
        }
    }
}
