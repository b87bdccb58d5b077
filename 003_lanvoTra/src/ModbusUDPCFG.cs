/*
 * Reads the same XML layout as the Inovance loader but keeps only Node entries whose type
 * attribute is "4000", turning each into a NodeModbusUDP with its Modbus groups and their
 * variables. The path runs from the root File element through its element children to their Node
 * children, then each Node's element children as groups and each group's element children as
 * variables. Attribute text is fetched through XMLCFG.XMLAttributeGetValue and converted with
 * Parse calls, so any unconvertible value ends the whole load with an exception.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using pelroNex.Common;
using lanvoTra.Node.Variable;
using lanvoTra.Node.Modbus;
using lanvoTra.Node.Group;

namespace lanvoTra
    {
    /// <summary>
    /// Keeps no state, so each LoadXmlFile call parses the file again and returns a new list.
    /// </summary>
    public class ModbusUDPCFG
        {
        #region LoadXmlFile  载入XML配置
        /// <summary>
        /// NoInlining keeps this method from being inlined by the JIT. The argument is passed
        /// straight to XmlDocument.Load. The returned list holds one NodeModbusUDP per type "4000"
        /// Node in document order, and is empty if there are none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]  
        public static List<NodeModbusUDP> LoadXmlFile(string xml)
            {
            List<NodeModbusUDP> retList = new List<NodeModbusUDP>();
            try
                {
                XmlDocument document = new XmlDocument();
                // A missing file or malformed XML throws here before any node is built.
                document.Load(xml);
                // The root element must be named File. Otherwise SelectSingleNode returns null and
                // reading ChildNodes on the next line throws.
                XmlNode file = document.SelectSingleNode("File");
                XmlNodeList list = file.ChildNodes;
                foreach (XmlNode node in list)
                    {
                    XmlElement element = node as XmlElement;
                    // Non-element children of File, such as whitespace and comments, are skipped.
                    if (element == null) continue;
                    XmlNodeList childNodeList = element.ChildNodes;
                    XmlNodeList deviceNodeList = element.ChildNodes;
                    foreach (XmlNode xn in childNodeList)
                        {
                        // Only children named exactly "Node" are examined further.
                        if (xn.Name == "Node")
                            {
                            //判断节点是否时ModbusUdpNode节点
                            if (XMLCFG.XMLAttributeGetValue(xn, CFGCommon.NodeTypeAttributeName) == 4000.ToString())
                                {
                                #region 解析设备的具体信息  //给设备节点赋值
                                // ServerURL stays a string, Port and ConnectTimeOut must be
                                // integer text, IsActive must parse as a bool, and DataFormat is
                                // matched case-insensitively against the DataFormat enum names.
                                NodeModbusUDP node3 = new NodeModbusUDP();
                                node3.Name = XMLCFG.XMLAttributeGetValue(xn, CFGCommon.NodeNameAttributeName);
                                node3.Description = XMLCFG.XMLAttributeGetValue(xn, CFGCommon.NodeDescriptionAttributeName);
                                node3.ServerURL = XMLCFG.XMLAttributeGetValue(xn, CFGCommon.ServerURLAttributeName);
                                node3.Port = int.Parse(XMLCFG.XMLAttributeGetValue(xn, CFGCommon.PortAttributeName));
                                node3.IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(xn, CFGCommon.IsActiveAttributeName));
                                node3.DataFormat = (DataFormat)Enum.Parse(typeof(DataFormat), XMLCFG.XMLAttributeGetValue(xn, CFGCommon.DataFormatAttributeName), true);
                                node3.ConnectTimeOut = int.Parse(XMLCFG.XMLAttributeGetValue(xn, CFGCommon.ConnectTimeOutAttributeName));
                                #endregion

                                // The Node's own children are read next, and each element child
                                // becomes a ModbusUDPGroup.
                                deviceNodeList = xn.ChildNodes;
                                //ModbusUDPGroup 
                                foreach (XmlNode deviceNode in deviceNodeList)
                                    {
                                    // Only elements become groups, and their tag name is not
                                    // checked.
                                    if (deviceNode.NodeType != XmlNodeType.Element) continue;
                                    #region 解析设备的具体信息
                                    ModbusUDPGroup ModbusUDPGroup = new ModbusUDPGroup();
                                    ModbusUDPGroup.IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(deviceNode, CFGCommon.IsActiveAttributeName));
                                    ModbusUDPGroup.Name = XMLCFG.XMLAttributeGetValue(deviceNode, CFGCommon.NodeNameAttributeName);
                                    ModbusUDPGroup.Description = XMLCFG.XMLAttributeGetValue(deviceNode, CFGCommon.NodeDescriptionAttributeName);
                                    // SlaveID and StoreArea use the ModbusUDP attribute names
                                    // rather than the Inovance ones. StoreArea is matched
                                    // case-insensitively against ModbusStoreArea.
                                    ModbusUDPGroup.SlaveID = int.Parse(XMLCFG.XMLAttributeGetValue(deviceNode, CFGCommon.ModbusUDPSlaveIDAttributeName));
                                    ModbusUDPGroup.StoreArea = (ModbusStoreArea)Enum.Parse(typeof(ModbusStoreArea), XMLCFG.XMLAttributeGetValue(deviceNode, CFGCommon.ModbusUDPStoreAreaAttributeName), true);

                                    // Unlike the Inovance group, Start here must be integer text,
                                    // as must Length.
                                    ModbusUDPGroup.Start = int.Parse(XMLCFG.XMLAttributeGetValue(deviceNode, CFGCommon.ModbusUDPStartAttributeName));
                                    ModbusUDPGroup.Length = int.Parse(XMLCFG.XMLAttributeGetValue(deviceNode, CFGCommon.ModbusUDPLengthAttributeName));
                                    #endregion

                                    //去得到具体变量
                                    foreach (XmlNode varNode in deviceNode)
                                        {
                                        // Each element under a group is read as a variable
                                        // regardless of its tag name.
                                        if (varNode.NodeType != XmlNodeType.Element) continue;
                                        #region 解析变量的具体信息
                                        ModbusUDPVariable modbusTcpVar = new ModbusUDPVariable();
                                        modbusTcpVar.Name = XMLCFG.XMLAttributeGetValue(varNode, CFGCommon.NodeNameAttributeName);
                                        modbusTcpVar.Description = XMLCFG.XMLAttributeGetValue(varNode, CFGCommon.NodeDescriptionAttributeName);
                                        // VarType and AccessProperty are parsed
                                        // case-insensitively, while VarAddress, Scale and Offset
                                        // are stored as raw strings.
                                        modbusTcpVar.VarType = (DataType)Enum.Parse(typeof(DataType), XMLCFG.XMLAttributeGetValue(varNode, CFGCommon.VariableTypeAttributeName), true);
                                        modbusTcpVar.VarAddress = XMLCFG.XMLAttributeGetValue(varNode, CFGCommon.VariableAddressAttributeName);
                                        modbusTcpVar.Scale = XMLCFG.XMLAttributeGetValue(varNode, CFGCommon.ScaleAttributeName);
                                        modbusTcpVar.Offset = XMLCFG.XMLAttributeGetValue(varNode, CFGCommon.OffsetAttributeName);
                                        modbusTcpVar.AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), XMLCFG.XMLAttributeGetValue(varNode, CFGCommon.VariableAccessPropertyAttributeName), true);
                                        // GroupID is the group's SlaveID, so groups that share a
                                        // SlaveID give their variables the same GroupID.
                                        modbusTcpVar.GroupID = ModbusUDPGroup.SlaveID;
                                        // The prefix here is the group name, not the node name, so
                                        // group "Pump" with variable "Speed" gives "Pump.Speed".
                                        // Two nodes with same-named groups can therefore yield
                                        // equal FullNames.
                                        modbusTcpVar.FullName = string.Join(@".", new string[] { ModbusUDPGroup.Name, XMLCFG.XMLAttributeGetValue(varNode, CFGCommon.NodeNameAttributeName) });
                                        /*****************ALARM********* */
                                        AlarmEnitity alarmEnitity = new AlarmEnitity()
                                            {
                                            AlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.AlarmEnable)),
                                            ArchiveEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.ArchiveEnable)),
                                            SetLimitEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.SetLimitEnable))
                                            };
                                        // The per-level alarm attributes are needed only when
                                        // AlarmEnable is true. The three enable flags above are
                                        // read for every variable.
                                        if (alarmEnitity.AlarmEnable)
                                            {
                                            alarmEnitity.AlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.AlarmType));
                                            alarmEnitity.DiscreteAlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.DiscreteAlarmType));
                                            alarmEnitity.DiscreteAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.DiscreteAlarmPriority));
                                            alarmEnitity.DiscreteAlarmNote = XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.DiscreteAlarmNote);

                                            alarmEnitity.LoLoAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.LoLoAlarmEnable));
                                            // float.Parse follows the current culture, so the
                                            // decimal separator in threshold values must match the
                                            // machine's locale.
                                            alarmEnitity.LoLoAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.LoLoAlarmValue));
                                            alarmEnitity.LoLoAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.LoLoAlarmPriority));
                                            alarmEnitity.LoLoAlarmNote = XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.LoLoAlarmNote);

                                            alarmEnitity.LowAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.LowAlarmEnable));
                                            alarmEnitity.LowAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.LowAlarmValue));
                                            alarmEnitity.LowAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.LowAlarmPriority));
                                            alarmEnitity.LowAlarmNote = XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.LowAlarmNote);

                                            alarmEnitity.HighAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.HighAlarmEnable));
                                            alarmEnitity.HighAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.HighAlarmValue));
                                            alarmEnitity.HighAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.HighAlarmPriority));
                                            alarmEnitity.HighAlarmNote = XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.HighAlarmNote);

                                            alarmEnitity.HiHiAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.HiHiAlarmEnable));
                                            alarmEnitity.HiHiAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.HiHiAlarmValue));
                                            alarmEnitity.HiHiAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.HiHiAlarmPriority));
                                            alarmEnitity.HiHiAlarmNote = XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.HiHiAlarmNote);

                                            }

                                        // ArchivePeriod is read only for variables with archiving
                                        // enabled.
                                        if (alarmEnitity.ArchiveEnable)
                                            {
                                            alarmEnitity.ArchivePeriod = int.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.ArchivePeriod));
                                            }
                                        // SetLimitMax and SetLimitMin are read only when
                                        // SetLimitEnable is true, and their order is not checked
                                        // here.
                                        if (alarmEnitity.SetLimitEnable)
                                            {
                                            alarmEnitity.SetLimitMax = float.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.SetLimitMax));
                                            alarmEnitity.SetLimitMin = float.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.SetLimitMin));
                                            }
                                        modbusTcpVar.Alarm = alarmEnitity;
                                        #endregion
                                        // Variables are appended in file order within their group.
                                        ModbusUDPGroup.varList.Add(modbusTcpVar);
                                        }
                                    // The group is attached to the node once all its variables
                                    // have been read.
                                    node3.ModbusUDPGroupList.Add(ModbusUDPGroup);
                                    }
                                // The node enters the result only after every group under it is
                                // complete.
                                retList.Add(node3);
                                }
                            }
                        }
                    }
                }
            catch (Exception ex)
                {
                // Rethrows any load or parse failure, so callers get either the full list or an
                // exception and never part of the file.
                throw ex;
                }
            return retList;
            }
        #endregion 
        }
    }
