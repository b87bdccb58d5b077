/*
 * Reads an XML configuration file and builds the Modbus ASCII-over-UDP nodes it describes, each
 * node holding its groups and each group its variables. LoadXmlFile walks four levels: the "nodes"
 * root, every element under it, any child of those named "modbusAsciiOverUdp" (one node each),
 * then that child's elements as groups and their elements as variables. Each variable copies its
 * slave ID and a name prefix from the group built just before it, so a group is always created
 * before its variables are parsed. A failed load or parse anywhere ends the call, and no list is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using lanvoTra.Node.Group;
using lanvoTra.Node.Modbus;
using lanvoTra.Node.Variable;
using pelroNex.Common;

namespace lanvoTra
{
    /// <summary>
    /// Holds only the static loader and keeps no state, so each call builds a new list from the
    /// file it is given.
    /// </summary>
    public class ModbusASCIIOverUDPCFG
    {
        /// <summary>
        /// 加载XML配置文件
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static List<NodeModbusASCIIOverUDP> LoadXmlFile(string xml)
        {
            //实例化一个节点链表
            List<NodeModbusASCIIOverUDP> nodelist = new List<NodeModbusASCIIOverUDP>();

            // Loading and every parse run inside this block, so one bad attribute ends the whole
            // call with an exception instead of returning the nodes read so far.
            try
            {
                //实例化一个xml
                XmlDocument xmlDoc = new XmlDocument();

                //加载xml文件
                xmlDoc.Load(xml);

                //获取XML根节点
                XmlNode root = xmlDoc.SelectSingleNode("nodes");

                //获取节点组
                XmlNodeList nodeList = root.ChildNodes;
                //遍历节点组
                foreach (XmlNode xxx in nodeList)
                {
                    // Comments, whitespace and other non-element children of the root are skipped.
                    // The element's own name is not checked, so a modbusAsciiOverUdp child is
                    // found under any top-level element.
                    XmlElement xe = xxx as XmlElement;
                    if (xe == null) continue;
                    XmlNodeList sysnodeList = xe.ChildNodes;
                    XmlNodeList node_list = xe.ChildNodes;
                    //遍历子节点
                    foreach (XmlNode sysnode in sysnodeList)
                    {

                        //判断是否Modbus_ASCIIOverUDP节点
                        if (sysnode.Name == "modbusAsciiOverUdp")//All child nodes belongs to Modbus_ASCIIOverUDP
                        {
                            {
                                // port and connectTimeOut must be integer text, and isActive must
                                // read as true or false in any casing. dataFormat must name a
                                // DataFormat member, matched without regard to case because of the
                                // true argument.
                                NodeModbusASCIIOverUDP nmr = new NodeModbusASCIIOverUDP()
                                {
                                    Name = XMLCFG.XMLAttributeGetValue(sysnode, "name"),
                                    Description = XMLCFG.XMLAttributeGetValue(sysnode, "description"),
                                    ServerURL = XMLCFG.XMLAttributeGetValue(sysnode, "serverURL"),
                                    Port = Int32.Parse(XMLCFG.XMLAttributeGetValue(sysnode, "port")),
                                    IsActive = Boolean.Parse(XMLCFG.XMLAttributeGetValue(sysnode, "isActive")),
                                    DataFormat=(pelroNex.Common.DataFormat)Enum.Parse(typeof(pelroNex.Common.DataFormat), XMLCFG.XMLAttributeGetValue(sysnode, "dataFormat"), true),
                                    ConnectTimeOut = Int32.Parse(XMLCFG.XMLAttributeGetValue(sysnode, "connectTimeOut")),

                                };


                                // Every element child of the node is read as one group, with no
                                // check on the element's name at this level.
                                node_list = sysnode.ChildNodes;//节点组

                                //二级子节点遍历
                                foreach (XmlNode nodexxx in node_list)
                                {
                                    // Only elements become groups, so text and comment nodes
                                    // between group elements are passed over.
                                    if (nodexxx.NodeType != XmlNodeType.Element) continue;
                                    //实例化组
                                    ModbusASCIIOverUDPGroup GROUP = new ModbusASCIIOverUDPGroup()
                                    {
                                        IsActive = Boolean.Parse(XMLCFG.XMLAttributeGetValue(nodexxx, "isActive")),
                                        Name = XMLCFG.XMLAttributeGetValue(nodexxx, "name"),
                                        Description = XMLCFG.XMLAttributeGetValue(nodexxx, "description"),
                                        SlaveID = Int32.Parse(XMLCFG.XMLAttributeGetValue(nodexxx, "slaveID")),
                                        StoreArea = (ModbusStoreArea)Enum.Parse(typeof(ModbusStoreArea), XMLCFG.XMLAttributeGetValue(nodexxx, "storeArea"), true),
                                        Start = Int32.Parse(XMLCFG.XMLAttributeGetValue(nodexxx, "start")),
                                        Length = Int32.Parse(XMLCFG.XMLAttributeGetValue(nodexxx, "length")),
                                    };
                                    //遍历tag
                                    foreach (XmlNode node in nodexxx)
                                    {
                                        // Only element children become variables. Each variable
                                        // copies GROUP.SlaveID into GroupID and prefixes its own
                                        // name with the group's name: a group "G1" with slaveID 3
                                        // holding a variable "T1" gives GroupID 3 and FullName
                                        // "G1.T1". varAddress, scale and offset are kept as raw
                                        // strings, while varType and accessProperty must name enum
                                        // members, with case ignored.
                                        if (node.NodeType != XmlNodeType.Element) continue;
                                        //实例化一个变量class
                                        ModbusASCIIOverUDPVariable MV = new ModbusASCIIOverUDPVariable()
                                        {
                                            Name = XMLCFG.XMLAttributeGetValue(node, "name"),
                                            Description = XMLCFG.XMLAttributeGetValue(node, "description"),
                                            VarType = (pelroNex.Common.DataType)Enum.Parse(typeof(pelroNex.Common.DataType), XMLCFG.XMLAttributeGetValue(node, "varType"), true),
                                            VarAddress = XMLCFG.XMLAttributeGetValue(node, "varAddress"),
                                            Scale = XMLCFG.XMLAttributeGetValue(node, "scale"),
                                            Offset = XMLCFG.XMLAttributeGetValue(node, "offset"),
                                            AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), XMLCFG.XMLAttributeGetValue(node, "accessProperty"), true),
                                            GroupID = GROUP.SlaveID,
                                            FullName = string.Join(".", new string[] { GROUP.Name, XMLCFG.XMLAttributeGetValue(node, "name") }),

                                            Alarm = new AlarmEnitity
                                            {
                                                AlarmEnable = Boolean.Parse(XMLCFG.XMLAttributeGetValue(node, "alarmEnable")),
                                                ArchiveEnable = Boolean.Parse(XMLCFG.XMLAttributeGetValue(node, "archiveEnable")),
                                                SetLimitEnable = Boolean.Parse(XMLCFG.XMLAttributeGetValue(node, "setLimitEnable")),

                                            }
                                        };

                                        // The detailed alarm attributes are read only when
                                        // alarmEnable is true. Otherwise they are not set here and
                                        // need not appear in the XML.
                                        if (MV.Alarm.AlarmEnable)
                                        {
                                            MV.Alarm.AlarmType = Boolean.Parse(XMLCFG.XMLAttributeGetValue(node, "alarmType"));
                                            MV.Alarm.DiscreteAlarmType = Boolean.Parse(XMLCFG.XMLAttributeGetValue(node, "discreteAlarmType"));
                                            MV.Alarm.DiscreteAlarmPriority = Int32.Parse(XMLCFG.XMLAttributeGetValue(node, "discreteAlarmPriority"));
                                            MV.Alarm.DiscreteAlarmNote = XMLCFG.XMLAttributeGetValue(node, "discreteAlarmNote");


                                            // The per-limit enable flags do not gate their own
                                            // values. With alarmEnable true, loloAlarmValue and
                                            // loloAlarmPriority are parsed even when
                                            // loloAlarmEnable is false, so the value and priority
                                            // of all four limits must parse. Single.Parse follows
                                            // the current culture, so a value such as "1.5"
                                            // depends on that culture's decimal separator.
                                            MV.Alarm.LoLoAlarmEnable = Boolean.Parse(XMLCFG.XMLAttributeGetValue(node, "loloAlarmEnable"));
                                            MV.Alarm.LoLoAlarmValue = Single.Parse(XMLCFG.XMLAttributeGetValue(node, "loloAlarmValue"));
                                            MV.Alarm.LoLoAlarmPriority = Int32.Parse(XMLCFG.XMLAttributeGetValue(node, "loloAlarmPriority"));
                                            MV.Alarm.LoLoAlarmNote = XMLCFG.XMLAttributeGetValue(node, "loloAlarmNote");

                                            MV.Alarm.LowAlarmEnable = Boolean.Parse(XMLCFG.XMLAttributeGetValue(node, "lowAlarmEnable"));
                                            MV.Alarm.LowAlarmValue = Single.Parse(XMLCFG.XMLAttributeGetValue(node, "lowAlarmValue"));
                                            MV.Alarm.LowAlarmPriority = Int32.Parse(XMLCFG.XMLAttributeGetValue(node, "lowAlarmPriority"));
                                            MV.Alarm.LowAlarmNote = XMLCFG.XMLAttributeGetValue(node, "lowAlarmNote");

                                            MV.Alarm.HighAlarmEnable = Boolean.Parse(XMLCFG.XMLAttributeGetValue(node, "highAlarmEnable"));
                                            MV.Alarm.HighAlarmValue = Single.Parse(XMLCFG.XMLAttributeGetValue(node, "highAlarmValue"));
                                            MV.Alarm.HighAlarmPriority = Int32.Parse(XMLCFG.XMLAttributeGetValue(node, "highAlarmPriority"));
                                            MV.Alarm.HighAlarmNote = XMLCFG.XMLAttributeGetValue(node, "highAlarmNote");

                                            MV.Alarm.HiHiAlarmEnable = Boolean.Parse(XMLCFG.XMLAttributeGetValue(node, "hihiAlarmEnable"));
                                            MV.Alarm.HiHiAlarmValue = Single.Parse(XMLCFG.XMLAttributeGetValue(node, "hihiAlarmValue"));
                                            MV.Alarm.HiHiAlarmPriority = Int32.Parse(XMLCFG.XMLAttributeGetValue(node, "hihiAlarmPriority"));
                                            MV.Alarm.HiHiAlarmNote = XMLCFG.XMLAttributeGetValue(node, "hihiAlarmNote");
                                        }

                                        // archivePeriod is read, as an integer, only when
                                        // archiving is enabled.
                                        if (MV.Alarm.ArchiveEnable)
                                        {
                                            MV.Alarm.ArchivePeriod = Int32.Parse(XMLCFG.XMLAttributeGetValue(node, "archivePeriod"));
                                        }

                                        // Both setpoint limits are parsed only when setLimitEnable
                                        // is true. Nothing here checks that the minimum is below
                                        // the maximum.
                                        if (MV.Alarm.SetLimitEnable)
                                        {
                                            MV.Alarm.SetLimitMax = Single.Parse(XMLCFG.XMLAttributeGetValue(node, "setLimitMax"));
                                            MV.Alarm.SetLimitMin = Single.Parse(XMLCFG.XMLAttributeGetValue(node, "setLimitMin"));
                                        }

                                        //添加变量到组
                                        GROUP.varList.Add(MV);
                                    }

                                    //添加组到交换机节点
                                    nmr.ModbusAsciiOverUDPGroupList.Add(GROUP);
                                }

                                // A node is appended only after all its groups and variables are
                                // read. Several modbusAsciiOverUdp elements, even ones with the
                                // same name, each give their own entry, in document order.
                                nodelist.Add(nmr);                   
                            }
                        }
                    }


                }

            }
            catch (Exception e)
            {
                // Passes on whatever loading or parsing raised, such as an XmlException or file
                // error from Load or a FormatException from a Parse call. The caller gets no
                // partial list.
                throw e;
            }

            //返回节点链表
            return nodelist;
        }
    }
}
