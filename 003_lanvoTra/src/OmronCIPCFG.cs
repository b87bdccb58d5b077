/*
 * Builds in-memory device, group and variable objects from a driver configuration XML file.
 * LoadXmlFile walks the DRIVERCFG root, keeps only DEVICE elements whose protocol attribute is
 * "160", and turns each element child of such a device into a group. Each group is handed to
 * GetOmronCIPGroupNode, which creates one variable per element child and recurses through
 * GetOmronCIPVariableNode for nested variables. No state lives between calls; every parse writes
 * only into the group and variable objects passed down. Any malformed attribute throws and stops
 * the whole load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using pelroNex.Common;
using lanvoTra.Node.Device;
using lanvoTra.Node.Group;
using lanvoTra.Node.Variable;

namespace lanvoTra
{
    /// <summary>
    /// OmronCIPCFG
    /// </summary>
    public class OmronCIPCFG
    {

        /// <summary>
        /// LoadXmlFile
        /// </summary>
        /// <param name="xml">文件路径</param>
        /// <returns></returns>
        public static List<NodeOmronCIP> LoadXmlFile(string xml)
        {

            // Stays empty and is returned as is when the file has no matching devices, so callers
            // must handle a zero-length result.
            List<NodeOmronCIP> nodeOmronCIPList = new List<NodeOmronCIP>();
            // Exceptions from loading or parsing reach the caller, so a load yields either the
            // full list or an exception, never a partly filled list.
            try
            {
                XmlDocument xmlDocument = new XmlDocument();
                // Parses the whole file at once. A missing file or malformed XML throws here,
                // before any node is read.
                xmlDocument.Load(xml);
                //获取xml文档的根目录
                XmlNode root = xmlDocument.SelectSingleNode("DRIVERCFG");
                //获取根目录的子文档结构
                XmlNodeList xmlList = root.ChildNodes;
                //遍历每一个子标签
                foreach (XmlNode node in xmlList)
                {
                    //将子标签转换为元素
                    XmlElement elment = node as XmlElement;
                    // Skips comments, text and other non-element children of the root, which have
                    // no ChildNodes worth walking.
                    if (elment == null) continue;
                    //获取标签中的所有子节点
                    XmlNodeList secondXmlList = elment.ChildNodes;
                    XmlNodeList thirdXmlList = elment.ChildNodes;
                    // DEVICE elements are looked for one level below the root's children, not
                    // directly under DRIVERCFG.
                    foreach (XmlNode deviceNode in secondXmlList)
                    {
                        // The tag name must match exactly, including case.
                        if (deviceNode.Name == "DEVICE")
                        {
                            //设备通讯协议类型是160才是欧姆龙
                            string protocolType = XMLCFG.XMLAttributeGetValue(deviceNode, "DEVPROTOCOLTYPE");
                            // Ordinal string equality, so an attribute such as "0160" or " 160"
                            // does not select the device.
                            if (protocolType == 160.ToString())
                            {
                                // Each numeric and boolean attribute is parsed strictly.
                                // Int32.Parse and Byte.Parse throw on text that is not a number,
                                // Byte.Parse also throws outside 0 to 255 (so a slot of 256
                                // fails), and bool.Parse accepts only "true" or "false" in any
                                // case.
                                NodeOmronCIP nodeOmronCIP = new NodeOmronCIP
                                {
                                    //获取配置文件的设备的节点上的属性-节点名属性值
                                    Name = XMLCFG.XMLAttributeGetValue(deviceNode, "DEVNAME"),
                                    Description = XMLCFG.XMLAttributeGetValue(deviceNode, "DEVDESC"),
                                    IpAddress = XMLCFG.XMLAttributeGetValue(deviceNode, "DEVIP"),
                                    Port = Int32.Parse(XMLCFG.XMLAttributeGetValue(deviceNode, "DEVPORT")),
                                    Slot = Byte.Parse(XMLCFG.XMLAttributeGetValue(deviceNode, "IPSEGMENT")),
                                    IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(deviceNode, "ENABLE")),
                                    ConnectTimeOut = Int32.Parse(XMLCFG.XMLAttributeGetValue(deviceNode, "DEVCONNECT")),
                                    ReConnectTime = Int32.Parse(XMLCFG.XMLAttributeGetValue(deviceNode, "DEVRECONNECTCYC")),
                                    MaxErrorTimes = Int32.Parse(XMLCFG.XMLAttributeGetValue(deviceNode, "DEVFAILED"))
                                };
                                //获取deviceNode的所有子节点：获取第二层标签<DEVICEVARGROUP>
                                thirdXmlList = deviceNode.ChildNodes;

                                // Every element child of the device becomes a group whatever its
                                // tag name; only non-element nodes are skipped.
                                foreach (XmlNode groupNode in thirdXmlList)
                                {
                                    if (groupNode.NodeType != XmlNodeType.Element) continue;
                                    // Groups take no numeric attributes, only the enable flag,
                                    // name and description.
                                    OmronCIPDeviceGroup gp = new OmronCIPDeviceGroup
                                    {
                                        //获取组的通讯状态(心跳)属性
                                        IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(groupNode, "ENABLE")),
                                        Name = XMLCFG.XMLAttributeGetValue(groupNode, "DEVGRPNAME"),
                                        Description = XMLCFG.XMLAttributeGetValue(groupNode, "DEVGRPDESC")
                                    };
                                    //获取当前组下的所有变量
                                    GetOmronCIPGroupNode(nodeOmronCIP.Name, groupNode, gp);
                                    // The group is attached only after its variables are filled,
                                    // so every group in DeviceGroupList is complete.
                                    nodeOmronCIP.DeviceGroupList.Add(gp);
                                }

                                // Added after all its groups are built; a failure in any group
                                // aborts the load before this line.
                                nodeOmronCIPList.Add(nodeOmronCIP);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            // Devices appear in document order, and each keeps its groups in document order.
            return nodeOmronCIPList;
        }


        /// <summary>
        /// 变量数据采集配置信息读取
        /// </summary>
        /// <param name="group"></param>
        /// <param name="gp"></param>
        private static void GetOmronCIPGroupNode(string devName, XmlNode group, OmronCIPDeviceGroup gp)
        {
            //从组里面取出标签<DEVICEVARIABLE>的循环
            //单独标签的变量赋值
            foreach (XmlNode idxNode in group)
            {
                // Only elements become variables; whitespace and comment nodes inside the group
                // are ignored.
                if (idxNode.NodeType != XmlNodeType.Element) continue;
                // FullName joins the device name and variable name with a dot. For example, device
                // "PLC1" and variable "Temp" give "PLC1.Temp". VarType and AccessProperty are
                // parsed case-insensitively against their enum names and throw on unknown text.
                OmronCIPVariable variable = new OmronCIPVariable
                {
                    Name = XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARNAME"),
                    Description = XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARDESC"),
                    VarAddress = XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARADDR"),
                    VarType = (ComplexDataType)Enum.Parse(typeof(ComplexDataType), XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARTYPE"), true),
                    Scale = XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARCIF"),
                    Offset = XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARCOF"),
                    AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARREADWRITE"), true),
                    FullName = string.Join(".", new string[] { devName, XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARNAME") })
                };

                // The three enable flags are always required. The attributes they guard are read
                // only when the flag is true, so a variable with alarms off may omit every alarm
                // attribute.
                var AlarmEnitity = new AlarmEnitity
                {
                    AlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARM")),
                    ArchiveEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARARCHIVE")),
                    SetLimitEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARSETLIMIT"))
                };
                // With alarms on, all four limit levels and the discrete settings must be present
                // and parse, even for levels whose own enable flag is false.
                if (AlarmEnitity.AlarmEnable)
                {
                    AlarmEnitity.AlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMTYPE"));
                    AlarmEnitity.DiscreteAlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMDISCRETETYPE"));
                    AlarmEnitity.DiscreteAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMDISCRETEPRIO"));
                    AlarmEnitity.DiscreteAlarmNote = XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMDISCRETENOTE");
                    AlarmEnitity.LoLoAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMLOWLOWTYPE"));
                    // float.Parse uses the current culture, so the decimal separator in the file
                    // must match it.
                    AlarmEnitity.LoLoAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMLOWLOW"));
                    AlarmEnitity.LoLoAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMLOWLOWPRIO"));
                    AlarmEnitity.LoLoAlarmNote = XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMLOWLOWNOTE");
                    AlarmEnitity.LowAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMLOWTYPE"));
                    AlarmEnitity.LowAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMLOW"));
                    AlarmEnitity.LowAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMLOWPRIO"));
                    AlarmEnitity.LowAlarmNote = XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMLOWNOTE");
                    AlarmEnitity.HighAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMHIGHTYPE"));
                    AlarmEnitity.HighAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMHIGH"));
                    AlarmEnitity.HighAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMHIGHPRIO"));
                    AlarmEnitity.HighAlarmNote = XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMHIGHNOTE");
                    AlarmEnitity.HiHiAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMHIGHHIGHTYPE"));
                    AlarmEnitity.HiHiAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMHIGHHIGH"));
                    AlarmEnitity.HiHiAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMHIGHHIGHPRIO"));
                    AlarmEnitity.HiHiAlarmNote = XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMHIGHHIGHNOTE");
                }
                // ArchivePeriod is left at its default when archiving is off.
                if (AlarmEnitity.ArchiveEnable)
                {
                    AlarmEnitity.ArchivePeriod = int.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARARCHIVEPERIOD"));
                }
                // With limits off, SetLimitMax and SetLimitMin keep their defaults and are never
                // read from the file.
                if (AlarmEnitity.SetLimitEnable)
                {
                    AlarmEnitity.SetLimitMax = float.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARSETMAX"));
                    AlarmEnitity.SetLimitMin = float.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARSETMIN"));
                }
                variable.Alarm = AlarmEnitity;



                // Every variable goes into varList, including array parents that have nested
                // children.
                gp.varList.Add(variable);
                //当前标签idxNode是否有子节点，若有则递归调用
                if (idxNode.HasChildNodes)
                {
                    // Nested elements are treated as the elements of an array-like variable.
                    // HasChildNodes counts any node kind, so an element holding only a comment
                    // also takes this path, adds nothing and is never listed as a leaf.
                    GetOmronCIPVariableNode(devName, idxNode, gp, variable);
                }
                else
                {
                    // VarNameList and VariableList always grow together, so index i in one matches
                    // index i in the other. Only leaf variables enter them.
                    gp.VarNameList.Add(variable.VarAddress);
                    gp.VariableList.Add(variable);
                }
            }
        }

        /// <summary>
        /// 变量数组数据采集信息读取
        /// </summary>
        /// <param name="group"></param>
        /// <param name="gp"></param>
        private static void GetOmronCIPVariableNode(string devName, XmlNode group, OmronCIPDeviceGroup gp, OmronCIPVariable omronCIPVariable)
        {
            //从组里面取出标签<DEVICEVARIABLE>里面内嵌套的第二层<DEVICEVARIABLE>的循环
            //也就是数组的数据段
            foreach (XmlNode idxNode in group.ChildNodes)
            {
                // Non-element children of the parent variable are skipped, so they add no array
                // entries.
                if (idxNode.NodeType != XmlNodeType.Element) continue;

                // FullName uses only the device name and this node's own DEVVARNAME, not the
                // parent's name. Device "PLC1" with nested variable "X" gives "PLC1.X" at any
                // depth, so two same-named children under different parents share one FullName.
                OmronCIPVariable variable = new OmronCIPVariable
                {
                    Name = XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARNAME"),
                    Description = XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARDESC"),
                    VarAddress = XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARADDR"),
                    VarType = (ComplexDataType)Enum.Parse(typeof(ComplexDataType), XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARTYPE"), true),
                    Scale = XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARCIF"),
                    Offset = XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARCOF"),
                    AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARREADWRITE"), true),
                    FullName = string.Join(".", new string[] { devName, XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARNAME") })
                };

                // Same attribute rules as the top-level variables: alarm, archive and limit
                // details are required only when their flag is true.
                var AlarmEnitity = new AlarmEnitity
                {
                    AlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARM")),
                    ArchiveEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARARCHIVE")),
                    SetLimitEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARSETLIMIT"))
                };
                if (AlarmEnitity.AlarmEnable)
                {
                    AlarmEnitity.AlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMTYPE"));
                    AlarmEnitity.DiscreteAlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMDISCRETETYPE"));
                    AlarmEnitity.DiscreteAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMDISCRETEPRIO"));
                    AlarmEnitity.DiscreteAlarmNote = XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMDISCRETENOTE");
                    AlarmEnitity.LoLoAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMLOWLOWTYPE"));
                    AlarmEnitity.LoLoAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMLOWLOW"));
                    AlarmEnitity.LoLoAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMLOWLOWPRIO"));
                    AlarmEnitity.LoLoAlarmNote = XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMLOWLOWNOTE");
                    AlarmEnitity.LowAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMLOWTYPE"));
                    AlarmEnitity.LowAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMLOW"));
                    AlarmEnitity.LowAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMLOWPRIO"));
                    AlarmEnitity.LowAlarmNote = XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMLOWNOTE");
                    AlarmEnitity.HighAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMHIGHTYPE"));
                    AlarmEnitity.HighAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMHIGH"));
                    AlarmEnitity.HighAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMHIGHPRIO"));
                    AlarmEnitity.HighAlarmNote = XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMHIGHNOTE");
                    AlarmEnitity.HiHiAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMHIGHHIGHTYPE"));
                    AlarmEnitity.HiHiAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMHIGHHIGH"));
                    AlarmEnitity.HiHiAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMHIGHHIGHPRIO"));
                    AlarmEnitity.HiHiAlarmNote = XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARALARMHIGHHIGHNOTE");
                }
                if (AlarmEnitity.ArchiveEnable)
                {
                    AlarmEnitity.ArchivePeriod = int.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARARCHIVEPERIOD"));
                }
                if (AlarmEnitity.SetLimitEnable)
                {
                    AlarmEnitity.SetLimitMax = float.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARSETMAX"));
                    AlarmEnitity.SetLimitMin = float.Parse(XMLCFG.XMLAttributeGetValue(idxNode, "DEVVARSETMIN"));
                }
                variable.Alarm = AlarmEnitity;

                // The group's varList receives variables at every nesting level, so it holds
                // parents and leaves alike.
                gp.varList.Add(variable);
                // The parent keeps only its direct children; deeper ones are attached to their own
                // immediate parent on the next recursion.
                omronCIPVariable.varList.Add(variable);

                //递归
                if (idxNode.HasChildNodes)
                {
                    // Recursion depth follows the XML nesting depth, with no limit applied here.
                    GetOmronCIPVariableNode(devName, idxNode, gp, variable);
                }
                else
                {
                    // Only leaves reach the paired name and variable lists, keeping their indexes
                    // aligned as at the top level.
                    gp.VarNameList.Add(variable.VarAddress);
                    gp.VariableList.Add(variable);
                }
            }

        }
    }
}
