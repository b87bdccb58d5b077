/*
 * Reads a configuration XML file and builds a list of serial Inovance nodes, each holding its
 * device groups and each group holding its variables with their alarm settings. LoadXmlFile walks
 * down four levels: the root File element, its element children, their children named Node whose
 * type attribute is "110", then each Node's element children as groups and each group's element
 * children as variables. Every value comes from XMLCFG.XMLAttributeGetValue and most are converted
 * with Parse calls, so the file must supply text each conversion accepts. Node entries of other
 * types, such as the "4000" entries read by ModbusUDPCFG, are passed over.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.IO.Ports;
using System.Runtime.CompilerServices;
using pelroNex.Common;
using lanvoTra.Node.Variable;
using lanvoTra.Node.Device;
using lanvoTra.Node.Group;

namespace lanvoTra
    {
    /// <summary>
    /// Holds no fields, so each LoadXmlFile call builds a fresh list from the file and shares no
    /// state with earlier calls.
    /// </summary>
    public class InovanceCFG
        {

        #region LoadXmlFile  载入XML配置
        /// <summary>
        /// NoInlining stops the JIT from inlining this method, so it always runs as its own stack
        /// frame. The argument is the path handed to XmlDocument.Load. The result holds one
        /// NodeInovance per matching Node element, in document order, and is empty when the file
        /// has none.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]  
        public static List<NodeInovance> LoadXmlFile(string xml)
            {
            List<NodeInovance> retList = new List<NodeInovance>();
            try
                {
                XmlDocument document = new XmlDocument();
                // Load reads and parses the whole file at once, so a missing file or malformed XML
                // throws here before anything is collected.
                document.Load(xml);
                // The XPath "File" is evaluated against the document node, so it matches only a
                // root element named File. With any other root name file is null and the next line
                // throws.
                XmlNode file = document.SelectSingleNode("File");
                XmlNodeList list = file.ChildNodes;
                foreach (XmlNode node in list)
                    {
                    XmlElement element = node as XmlElement;
                    // Text, whitespace and comment nodes under File are not XmlElement instances
                    // and are skipped.
                    if (element == null) continue;
                    XmlNodeList childNodeList = element.ChildNodes;
                    XmlNodeList deviceNodeList = element.ChildNodes;
                    foreach (XmlNode xn in childNodeList)
                        {
                        // The name test is an exact, case-sensitive match, so a "node" element is
                        // ignored.
                        if (xn.Name == "Node")
                            {
                            // 110-serialportNode
                            //判断节点是否时InovanceSerialPortNode节点
                            if (XMLCFG.XMLAttributeGetValue(xn, CFGCommon.NodeTypeAttributeName) == 110.ToString())
                                {
                                #region 解析设备的具体信息  //给设备节点赋值
                                // Name, Description, PortNum and DataBits are kept as raw strings,
                                // while Paud, SleepTime, ConnectTimeOut, ReConnectTime and
                                // MaxErrorTimes must be integer text and IsActive must be "true"
                                // or "false" in any letter case.
                                NodeInovance inovanceNode = new NodeInovance();
                                inovanceNode.Name = XMLCFG.XMLAttributeGetValue(xn, CFGCommon.NodeNameAttributeName);
                                inovanceNode.Description = XMLCFG.XMLAttributeGetValue(xn, CFGCommon.NodeDescriptionAttributeName);
                                inovanceNode.PortNum = XMLCFG.XMLAttributeGetValue(xn, CFGCommon.PortNumAttributeName);
                                inovanceNode.Paud = int.Parse(XMLCFG.XMLAttributeGetValue(xn, CFGCommon.PaudAttributeName));
                                // Parity and StopBits are matched to the System.IO.Ports enum
                                // names without regard to case, so "even" gives Parity.Even and
                                // "one" gives StopBits.One.
                                inovanceNode.Parity = (Parity)Enum.Parse(typeof(Parity), XMLCFG.XMLAttributeGetValue(xn, CFGCommon.ParityAttributeName), true);
                                inovanceNode.DataBits = XMLCFG.XMLAttributeGetValue(xn, CFGCommon.DataBitsAttributeName);
                                inovanceNode.StopBits = (StopBits)Enum.Parse(typeof(StopBits), XMLCFG.XMLAttributeGetValue(xn, CFGCommon.StopBitsAttributeName), true);
                                inovanceNode.SleepTime = int.Parse(XMLCFG.XMLAttributeGetValue(xn, CFGCommon.SleepTimeAttributeName));
                                inovanceNode.IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(xn, CFGCommon.IsActiveAttributeName));
                                inovanceNode.ConnectTimeOut = int.Parse(XMLCFG.XMLAttributeGetValue(xn, CFGCommon.ConnectTimeOutAttributeName));
                                inovanceNode.ReConnectTime = int.Parse(XMLCFG.XMLAttributeGetValue(xn, CFGCommon.ReConnectTimeAttributeName));
                                inovanceNode.MaxErrorTimes = int.Parse(XMLCFG.XMLAttributeGetValue(xn, CFGCommon.MaxErrorTimesAttributeName));
                                #endregion

                                // From here on the Node's own children are read, and each element
                                // child is treated as a device group.
                                deviceNodeList = xn.ChildNodes;
                                //InovanceDeviceGroup 
                                foreach (XmlNode deviceNode in deviceNodeList)
                                    {
                                    // Only element nodes become groups, and their tag name is
                                    // never checked, so any element under a Node is read as a
                                    // group.
                                    if (deviceNode.NodeType != XmlNodeType.Element) continue;
                                    #region 解析设备的具体信息
                                    InovanceDeviceGroup InovanceDeviceGroup = new InovanceDeviceGroup();
                                    InovanceDeviceGroup.IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(deviceNode, CFGCommon.IsActiveAttributeName));
                                    InovanceDeviceGroup.Name = XMLCFG.XMLAttributeGetValue(deviceNode, CFGCommon.NodeNameAttributeName);
                                    InovanceDeviceGroup.Description = XMLCFG.XMLAttributeGetValue(deviceNode, CFGCommon.NodeDescriptionAttributeName);
                                    // StoreArea is parsed case-insensitively into
                                    // InovanceStoreArea, Start stays a string, and Length and
                                    // SlaveID must parse as integers.
                                    InovanceDeviceGroup.StoreArea = (InovanceStoreArea)Enum.Parse(typeof(InovanceStoreArea), XMLCFG.XMLAttributeGetValue(deviceNode, CFGCommon.InovanceStoreAreaAttributeName), true);
                                    InovanceDeviceGroup.Start = XMLCFG.XMLAttributeGetValue(deviceNode, CFGCommon.InovanceStartAttributeName);
                                    InovanceDeviceGroup.Length = int.Parse(XMLCFG.XMLAttributeGetValue(deviceNode, CFGCommon.InovanceLengthAttributeName));
                                    InovanceDeviceGroup.SlaveID = int.Parse(XMLCFG.XMLAttributeGetValue(deviceNode, CFGCommon.InovanceSlaveIDAttributeName));
                                    #endregion

                                    //去得到具体变量
                                    foreach (XmlNode varNode in deviceNode)
                                        {
                                        // Every element child of a group is read as a variable,
                                        // whatever its tag name.
                                        if (varNode.NodeType != XmlNodeType.Element) continue;
                                        #region 解析变量的具体信息
                                        InovanceVariable InovanceVar = new InovanceVariable();
                                        InovanceVar.Name = XMLCFG.XMLAttributeGetValue(varNode, CFGCommon.NodeNameAttributeName);
                                        InovanceVar.Description = XMLCFG.XMLAttributeGetValue(varNode, CFGCommon.NodeDescriptionAttributeName);
                                        InovanceVar.VarAddress = XMLCFG.XMLAttributeGetValue(varNode, CFGCommon.VariableAddressAttributeName);
                                        // VarType and AccessProperty are matched
                                        // case-insensitively against the DataType and ReadWrite
                                        // enum names. Scale and Offset are stored as unparsed
                                        // strings.
                                        InovanceVar.VarType = (DataType)Enum.Parse(typeof(DataType), XMLCFG.XMLAttributeGetValue(varNode, CFGCommon.VariableTypeAttributeName), true);
                                        InovanceVar.Start = XMLCFG.XMLAttributeGetValue(varNode, CFGCommon.InovanceStartAttributeName);
                                        InovanceVar.Scale = XMLCFG.XMLAttributeGetValue(varNode, CFGCommon.ScaleAttributeName);
                                        InovanceVar.Offset = XMLCFG.XMLAttributeGetValue(varNode, CFGCommon.OffsetAttributeName);
                                        InovanceVar.AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), XMLCFG.XMLAttributeGetValue(varNode, CFGCommon.VariableAccessPropertyAttributeName), true);
                                        // GroupID copies the group's SlaveID rather than a
                                        // position, so two groups with the same SlaveID give their
                                        // variables the same GroupID.
                                        InovanceVar.GroupID = InovanceDeviceGroup.SlaveID;
                                        // The name prefix comes from the owning Node, not the
                                        // group, so node "Line1" with variable "Temp" gives
                                        // "Line1.Temp" whatever group holds it.
                                        InovanceVar.FullName = string.Join(@".", new string[] { inovanceNode.Name, XMLCFG.XMLAttributeGetValue(varNode, CFGCommon.NodeNameAttributeName) });
                                        /*****************ALARM********* */
                                        AlarmEnitity alarmEnitity = new AlarmEnitity()
                                            {
                                            AlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.AlarmEnable)),
                                            ArchiveEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.ArchiveEnable)),
                                            SetLimitEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.SetLimitEnable))
                                            };
                                        // The three enable flags are read for every variable. The
                                        // discrete alarm and the LoLo, Low, High and HiHi
                                        // attributes are read only when AlarmEnable is true, so a
                                        // disabled variable needs none of them in the file.
                                        if (alarmEnitity.AlarmEnable)
                                            {
                                            alarmEnitity.AlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.AlarmType));
                                            alarmEnitity.DiscreteAlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.DiscreteAlarmType));
                                            alarmEnitity.DiscreteAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.DiscreteAlarmPriority));
                                            alarmEnitity.DiscreteAlarmNote = XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.DiscreteAlarmNote);

                                            alarmEnitity.LoLoAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.LoLoAlarmEnable));
                                            // The threshold values use float.Parse with the
                                            // current culture, so a decimal written as "1.5" or
                                            // "1,5" parses only when it matches the machine's
                                            // locale.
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

                                        // ArchivePeriod is required only when ArchiveEnable is
                                        // true.
                                        if (alarmEnitity.ArchiveEnable)
                                            {
                                            alarmEnitity.ArchivePeriod = int.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.ArchivePeriod));
                                            }
                                        // The set limits are read only when SetLimitEnable is
                                        // true, and this method does not compare SetLimitMax with
                                        // SetLimitMin.
                                        if (alarmEnitity.SetLimitEnable)
                                            {
                                            alarmEnitity.SetLimitMax = float.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.SetLimitMax));
                                            alarmEnitity.SetLimitMin = float.Parse(XMLCFG.XMLAttributeGetValue(varNode, AlarmConstant.SetLimitMin));
                                            }
                                        InovanceVar.Alarm = alarmEnitity;
                                        #endregion
                                        // The finished variable is appended to its group in
                                        // document order, so list positions follow the file.
                                        InovanceDeviceGroup.varList.Add(InovanceVar);
                                        }
                                    // The group is added to the node after all its variables have
                                    // been read.
                                    inovanceNode.DeviceGroupList.Add(InovanceDeviceGroup);
                                    }
                                // The node joins the result only after all its groups and
                                // variables are built.
                                retList.Add(inovanceNode);
                                }
                            }
                        }
                    }
                }
            catch (Exception ex)
                {
                // Any error from loading or parsing leaves the method through this rethrow, so the
                // caller gets either the complete list or an exception and never a partial list.
                throw ex;
                }
            return retList;
            }
        #endregion
        }
    }
