/*
 * Loads the OPC UA node configuration from an XML file into NodeOPCUA objects, following one fixed
 * path: the OPCUA root, its element children, their Node children, and then group and variable
 * elements. Node elements are kept only when DataGatherMethod names the OPCUA enum value. Each
 * node gets its server URL, endpoints and type text, each group becomes an OPCUAGroup with a
 * client handle and update rate, and each variable becomes an OPCUAVariable with an alarm, archive
 * and set-limit description. Loading is all-or-nothing: any unreadable value ends the call with an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using pelroNex.CommonMethod;
using pelroNex.Common;
using lanvoTra.Node.Group;
using lanvoTra.Node;
using lanvoTra.Node.OPC;
using lanvoTra.Node.Variable;

namespace lanvoTra
{
    /// <summary>
    /// OPCUA配置文件加载操作类
    /// </summary>
    public class OPCUACFG
    {
        /// <summary>
        /// 加载OPCUA配置文件
        /// </summary>
        /// <param name="xml">xml文件路径</param>
        /// <returns>OPCUA参数集合</returns>
        public static List<NodeOPCUA> LoadXmlFile(string xml)
        {
            // Filled only with nodes whose whole subtree parsed; it comes back empty when no Node
            // element names the OPCUA method.
            List<NodeOPCUA> cfglist = new List<NodeOPCUA>();
            try
            {
                XmlDocument xmldoc = new XmlDocument();//创建一个xml文档对象
                // Load throws on a missing file or bad XML. The document element must be named
                // OPCUA; otherwise the lookup below yields null and the ChildNodes access throws
                // NullReferenceException.
                xmldoc.Load(xml);//加载xml文件
                //加载根节点OPCUA
                XmlNode xn = xmldoc.SelectSingleNode("OPCUA");
                //得到根节点下的所有子节点，即Client
                XmlNodeList xnlList = xn.ChildNodes;

                foreach (XmlNode xnl in xnlList)
                {
                    // Non-element children such as whitespace and comments are skipped, which also
                    // keeps the XmlElement cast from throwing.
                    if (xnl.NodeType != XmlNodeType.Element) continue;
                    XmlElement xe = (XmlElement)xnl;
                    //得到Client下的其他子节点，此处即为Node节点
                    XmlNodeList ClientXnl = xe.ChildNodes;
                    XmlNodeList xnl1 = xe.ChildNodes;
                    
                    foreach (XmlNode item in ClientXnl)
                    {
                        // Only children named Node are considered; text nodes are named #text and
                        // drop out here.
                        if (item.Name == "Node")
                        {
                            // The attribute value must match the enum name exactly, including
                            // case; a Node with any other value, or differing only in letter case,
                            // is silently ignored.
                            var ParaString = XMLCFG.XMLAttributeGetValue(item, "DataGatherMethod");
                            //判断是否为OPCUA类型
                            if (ParaString == DataGatherMethod.OPCUA.ToString())
                            {
                                // OPCUAType is stored as plain text, while CommType, SleepTime and
                                // IsActive are parsed, and an unparsable value throws and aborts
                                // the load. The CommType match ignores case.
                                NodeOPCUA node = new NodeOPCUA
                                {
                                    Name = XMLCFG.XMLAttributeGetValue(item, "Name"),
                                    Description = XMLCFG.XMLAttributeGetValue(item, "Description"),
                                    ServerURL = XMLCFG.XMLAttributeGetValue(item, "ServerURL"),
                                    EndPoints = XMLCFG.XMLAttributeGetValue(item, "EndPoints"),
                                    OPCUAType = XMLCFG.XMLAttributeGetValue(item, "OPCUAType"),
                                    CommType = (CommMethod)Enum.Parse(typeof(CommMethod), XMLCFG.XMLAttributeGetValue(item, "CommType"), true),
                                    SleepTime = int.Parse(XMLCFG.XMLAttributeGetValue(item, "SleepTime")),
                                    IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(item, "IsActive"))
                                };
                                xnl1 = item.ChildNodes;
                                // Each element child of the Node becomes a group, regardless of
                                // its tag name.
                                foreach (XmlNode client in xnl1)
                                {
                                    // ClientHandle and UpdateRate are read with int.Parse and must
                                    // both be present as integers on every group.
                                    if (client.NodeType != XmlNodeType.Element) continue;
                                    //加载变量数据
                                    OPCUAGroup cfg = new OPCUAGroup
                                    {
                                        Name = XMLCFG.XMLAttributeGetValue(client, "Name"),//名称
                                        Description = XMLCFG.XMLAttributeGetValue(client, "Description"),
                                        ClientHandle = int.Parse(XMLCFG.XMLAttributeGetValue(client, "ClientHandle")),
                                        UpdateRate = int.Parse(XMLCFG.XMLAttributeGetValue(client, "UpdateRate")),
                                    };

                                    //循环以获取变量列表信息
                                    foreach (XmlNode variable in client)
                                    {
                                        // Each element child of a group becomes one variable; the
                                        // enable flags read next are mandatory and gate the
                                        // optional attributes.
                                        if (variable.NodeType != XmlNodeType.Element) continue;
                                        AlarmEnitity alarm = new AlarmEnitity
                                        {
                                            AlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(variable, "AlarmEnable")),
                                            ArchiveEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(variable, "ArchiveEnable")),
                                            SetLimitEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(variable, "SetLimitEnable")),
                                        };

                                        // With AlarmEnable false, none of the discrete or limit
                                        // alarm attributes is read, so they may be left out of the
                                        // file.
                                        if (alarm.AlarmEnable)//如果报警使能
                                        {
                                            alarm.AlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(variable, "AlarmType"));
                                            alarm.DiscreteAlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(variable, "DiscreteAlarmType"));
                                            alarm.DiscreteAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(variable, "DiscreteAlarmPriority"));
                                            alarm.DiscreteAlarmNote = XMLCFG.XMLAttributeGetValue(variable, "DiscreteAlarmNote");

                                            alarm.LoLoAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(variable, "LoLoAlarmEnable"));
                                            // Limit values go through culture-sensitive
                                            // float.Parse, so "0.5" parses only where the current
                                            // culture uses a dot as its decimal separator.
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

                                        // ArchivePeriod is consulted only for archived variables.
                                        if (alarm.ArchiveEnable)//如果归档使能
                                        {
                                            alarm.ArchivePeriod = int.Parse(XMLCFG.XMLAttributeGetValue(variable, "ArchivePeriod"));
                                        }

                                        // SetLimitMax and SetLimitMin must both appear when set
                                        // limits are enabled.
                                        if (alarm.SetLimitEnable)//如果设定限值使能
                                        {
                                            alarm.SetLimitMax = float.Parse(XMLCFG.XMLAttributeGetValue(variable, "SetLimitMax"));
                                            alarm.SetLimitMin = float.Parse(XMLCFG.XMLAttributeGetValue(variable, "SetLimitMin"));
                                        }
                                        // FullName prefixes the variable name with its node name
                                        // and a dot; for example, node "Boiler" and variable
                                        // "Pressure" give "Boiler.Pressure". Scale and Offset are
                                        // stored unparsed.
                                        OPCUAVariable variable1 = new OPCUAVariable
                                        {
                                            Name = XMLCFG.XMLAttributeGetValue(variable, "Name"),
                                            Description = XMLCFG.XMLAttributeGetValue(variable, "Description"),
                                            VarType = (DataType)Enum.Parse(typeof(DataType), XMLCFG.XMLAttributeGetValue(variable, "VarType"), true),
                                            VarAddress = XMLCFG.XMLAttributeGetValue(variable, "VarAddress"),
                                            Scale = XMLCFG.XMLAttributeGetValue(variable, "Scale"),
                                            Offset = XMLCFG.XMLAttributeGetValue(variable, "Offset"),
                                            AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), XMLCFG.XMLAttributeGetValue(variable, "AccessProperty"), true),
                                            FullName = String.Join(".", new string[] { node.Name, XMLCFG.XMLAttributeGetValue(variable, "Name") }),
                                            Alarm = alarm,
                                        };
                                        // Variables keep the order they have in the file.
                                        cfg.varList.Add(variable1);
                                    }
                                    // A group is attached only after all of its variables parsed.
                                    node.OPCUAGroupList.Add(cfg);
                                }
                                cfglist.Add(node);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception from loading or parsing reaches the caller, and no partial list is
                // returned.
                throw e;
            }
            // Reached only when the whole file parsed without error.
            return cfglist;
        }
    }
}
