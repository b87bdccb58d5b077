/*
 * Reads an XML configuration file into a list of NodeOmron devices, each with device groups whose
 * variables carry alarm, archive and set-limit settings. The single static method walks the
 * DeviceList root, then its child elements, then the Device elements under them whose DeviceType
 * attribute is the text "40", then each element under such a device as a group, and each element
 * under a group as a variable. Values come from XMLCFG.XMLAttributeGetValue and pass through int,
 * byte, bool, float and Enum parsing, so any bad value stops the load and no partial list is
 * returned. Calls share no state.
 */
using System.Collections.Generic;
using System.Xml;
using pelroNex.Common;
using lanvoTra.Node.Device;
using lanvoTra.Node.Group;
using lanvoTra.Node.Variable;

namespace lanvoTra {

    /// <summary>
    /// Has no fields; its only member is the static LoadXmlFile.
    /// </summary>
    public class OmronCFG {
        /// <summary>
        /// 读取Omron配置文件
        /// </summary>
        /// <param name="xml">配置文件路径</param>
        /// <returns></returns>
        public static List<NodeOmron> LoadXmlFile(string xml) {
            // The list is built up as devices complete and is returned only when no exception
            // occurred.
            List<NodeOmron> list = new List<NodeOmron>();
            try {
                XmlDocument doc = new XmlDocument();
                doc.Load(xml);
                // Only a root element named DeviceList is found; with any other root this yields
                // null and reading ChildNodes on the next line throws.
                XmlNode ndDeviceList = doc.SelectSingleNode("DeviceList");
                XmlNodeList nodes = ndDeviceList.ChildNodes;
                // Container elements under the root are accepted under any name; non-element nodes
                // fail the cast and are skipped.
                foreach (var item in nodes) {
                    XmlElement ele = item as XmlElement;
                    if (ele == null) continue;
                    XmlNodeList nodesDevice1 = ele.ChildNodes;
                    XmlNodeList nodesDevice2 = ele.ChildNodes;
                    foreach (XmlNode xnDevice in nodesDevice1) {
                        // The match on "Device" is case-sensitive, and other siblings are ignored.
                        if (xnDevice.Name == "Device") {
                            string str = XMLCFG.XMLAttributeGetValue(xnDevice, "DeviceType");
                            // Only devices whose DeviceType text equals "40" are loaded; other
                            // device types in the same file are skipped silently, and " 40" or
                            // "040" would not match.
                            if (str == 40.ToString()) {
                                // SA1, DA1 and DA2 go through byte.Parse, so each must be a whole
                                // number from 0 to 255; 256 raises OverflowException and an empty
                                // value raises FormatException. The enum is parsed
                                // case-insensitively.
                                NodeOmron node = new NodeOmron() {

                                    Name = XMLCFG.XMLAttributeGetValue(xnDevice, "Name"),
                                    Description = XMLCFG.XMLAttributeGetValue(xnDevice, "Description"),
                                    IpAddress = XMLCFG.XMLAttributeGetValue(xnDevice, "IpAddress"),
                                    Port = int.Parse(XMLCFG.XMLAttributeGetValue(xnDevice, "Port")),
                                    SA1 = byte.Parse(XMLCFG.XMLAttributeGetValue(xnDevice, "SA1")),
                                    DA1 = byte.Parse(XMLCFG.XMLAttributeGetValue(xnDevice, "DA1")),
                                    DA2 = byte.Parse(XMLCFG.XMLAttributeGetValue(xnDevice, "DA2")),
                                    PlcType = (OmronProtocol)System.Enum.Parse(typeof(OmronProtocol), XMLCFG.XMLAttributeGetValue(xnDevice, "PlcType"), true),
                                    IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(xnDevice, "Enable")),
                                    ConnectTimeOut = int.Parse(XMLCFG.XMLAttributeGetValue(xnDevice, "ConnectTimeOut")),
                                    ReConnectTime = int.Parse(XMLCFG.XMLAttributeGetValue(xnDevice, "ReConnectTime")),
                                    MaxErrorTimes = int.Parse(XMLCFG.XMLAttributeGetValue(xnDevice, "MaxErrorTimes")),
                                };
                                // Each element child of the Device becomes one OmronDeviceGroup,
                                // whatever its tag name.
                                nodesDevice2 = xnDevice.ChildNodes;
                                foreach (XmlNode dr in nodesDevice2) {
                                    if (dr.NodeType != XmlNodeType.Element) continue;
                                    OmronDeviceGroup log = new OmronDeviceGroup() {
                                        IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(dr, "Enable")),
                                        Name = XMLCFG.XMLAttributeGetValue(dr, "Name"),
                                        Description = XMLCFG.XMLAttributeGetValue(dr, "Description"),
                                        StoreArea = (OmronStoreArea)System.Enum.Parse(typeof(OmronStoreArea), XMLCFG.XMLAttributeGetValue(dr, "StoreArea"), true),
                                        Start = XMLCFG.XMLAttributeGetValue(dr, "Start"),
                                        Length = int.Parse(XMLCFG.XMLAttributeGetValue(dr, "Length")),
                                    };
                                    // Enumerating the group node walks its child nodes; each
                                    // element child becomes one OmronVariable in document order.
                                    foreach (XmlNode tag in dr) {
                                        if (tag.NodeType != XmlNodeType.Element) continue;
                                        // FullName is device name, slash, tag name, e.g. "Press2"
                                        // and "Temp" give "Press2/Temp"; the group name is not
                                        // part of it, so equal tag names in different groups of
                                        // one device collide.
                                        OmronVariable var = new OmronVariable() {
                                            Name = XMLCFG.XMLAttributeGetValue(tag, "Name"),
                                            Description = XMLCFG.XMLAttributeGetValue(tag, "Description"),
                                            VarAddress = XMLCFG.XMLAttributeGetValue(tag, "Address"),
                                            VarType = (DataType)System.Enum.Parse(typeof(DataType), XMLCFG.XMLAttributeGetValue(tag, "DataType"), true),
                                            Start = XMLCFG.XMLAttributeGetValue(tag, "Start"),
                                            Scale = XMLCFG.XMLAttributeGetValue(tag, "Scale"),
                                            Offset = XMLCFG.XMLAttributeGetValue(tag, "Offset"),
                                            AccessProperty = (ReadWrite)System.Enum.Parse(typeof(ReadWrite), XMLCFG.XMLAttributeGetValue(tag, "AccessProperty"), true),
                                            FullName= string.Join("/", new[] { node.Name, XMLCFG.XMLAttributeGetValue(tag, "Name") })
                                        };
                                        // The three enable flags are mandatory on every tag and
                                        // decide which further attributes are read below.
                                        AlarmEnitity ae = new AlarmEnitity() {
                                            AlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(tag, "PointAlarmEnable")),
                                            ArchiveEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(tag, "PointArchiveEnable")),
                                            SetLimitEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(tag, "PointSetlimitEnable")),
                                        };
                                        // With PointAlarmEnable true, every discrete and
                                        // LoLo/Low/High/HiHi attribute must parse, even for a
                                        // level whose own enable flag is false; with it false none
                                        // of them are read. float.Parse follows the current
                                        // culture's decimal separator.
                                        if (ae.AlarmEnable) {
                                            ae.AlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(tag, "PointAlarmType"));
                                            ae.DiscreteAlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(tag, "AlarmType"));
                                            ae.DiscreteAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(tag, "AlarmPriority"));
                                            ae.DiscreteAlarmNote = XMLCFG.XMLAttributeGetValue(tag, "DiscreteAlarmNote");
                                            ae.LoLoAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(tag, "LoLoAlarmEnable"));
                                            ae.LoLoAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(tag, "LoLoAlarmValue"));
                                            ae.LoLoAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(tag, "LoLoAlarmPriority"));
                                            ae.LoLoAlarmNote = XMLCFG.XMLAttributeGetValue(tag, "LoLoAlarmNote");
                                            ae.LowAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(tag, "LowAlarmEnable"));
                                            ae.LowAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(tag, "LowAlarmValue"));
                                            ae.LowAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(tag, "LowAlarmPriority"));
                                            ae.LowAlarmNote = XMLCFG.XMLAttributeGetValue(tag, "LowAlarmNote");
                                            ae.HighAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(tag, "HighAlarmEnable"));
                                            ae.HighAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(tag, "HighAlarmValue"));
                                            ae.HighAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(tag, "HighAlarmPriority"));
                                            ae.HighAlarmNote = XMLCFG.XMLAttributeGetValue(tag, "HighAlarmNote");
                                            ae.HiHiAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(tag, "HiHiAlarmEnable"));
                                            ae.HiHiAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(tag, "HiHiAlarmValue"));
                                            ae.HiHiAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(tag, "HiHiAlarmPriority"));
                                            ae.HiHiAlarmNote = XMLCFG.XMLAttributeGetValue(tag, "HiHiAlarmNote");
                                        }
                                        // ArchivePeriod is required only when PointArchiveEnable
                                        // is true.
                                        if (ae.ArchiveEnable) {
                                            ae.ArchivePeriod = int.Parse(XMLCFG.XMLAttributeGetValue(tag, "ArchivePeriod"));//归档周期
                                        }
                                        // The set limits use lowercase attribute names setlimitmax
                                        // and setlimitmin and are stored without comparing them.
                                        if (ae.SetLimitEnable) {
                                            ae.SetLimitMax = float.Parse(XMLCFG.XMLAttributeGetValue(tag, "setlimitmax")); ;
                                            ae.SetLimitMin = float.Parse(XMLCFG.XMLAttributeGetValue(tag, "setlimitmin")); ;
                                        }
                                        // The alarm settings are attached only after all optional
                                        // blocks are read, and the variable is then appended to
                                        // its group.
                                        var.Alarm = ae;
                                        log.varList.Add(var);
                                    }
                                    // The group is added to the device after all its variables, so
                                    // groups keep file order.
                                    node.DeviceGroupList.Add(log);
                                }
                                list.Add(node);
                            }
                        }
                    }
                }
            } catch (System.Exception ex) {
                // Any failure from loading, XPath or parsing reaches the caller from here, with
                // the partially built list discarded.
                throw ex;
            }
            return list;
        }

    }
}
