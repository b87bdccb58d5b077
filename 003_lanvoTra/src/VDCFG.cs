/*
 * Reads an XML configuration file and returns NodeVD objects, each carrying VDGroup lists of
 * VDVariable entries with alarm, archive and set-limit settings. LoadXmlFile descends from
 * Configuration through each child element to its NodeList children and keeps only those whose
 * Type attribute is "200000". Inside each kept NodeList, every element child becomes a group and
 * every element grandchild becomes a variable, all in document order. Any failure to load or parse
 * is passed to the caller instead of returning a partial list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using pelroNex.Common;
using pelroNexComponents.Common.DataHandle;
using lanvoTra.Node;
using lanvoTra.Node.Custom;
using lanvoTra.Node.Group;
using lanvoTra.Node.Variable;

namespace lanvoTra
{
    /// <summary>
    /// 容积站配置文件
    /// </summary>
    public class VDCFG
    {
        /// <summary>
        /// The string is passed straight to XmlDocument.Load as the file location. The result is
        /// empty when no NodeList carries Type "200000".
        /// </summary>
        public static List<NodeVD> LoadXmlFile(string xml)
        {

            List<NodeVD> nodeVDList = new List<NodeVD>();

            try
            {

                XmlDocument doc = new XmlDocument();
                // A missing file or malformed XML throws here and is passed on by the catch at the
                // end.
                doc.Load(xml);

                // When the document element has another name this yields null, and reading
                // ChildNodes on the next line throws.
                XmlNode rootNode = doc.SelectSingleNode("Configuration"); //根节点
                XmlNodeList rootNodes = rootNode.ChildNodes; //获取根节点的所有子节点
                foreach (XmlNode node in rootNodes)  //node为XmlNode类型
                {
                    XmlElement ele = node as XmlElement; //节点类型的转换，从XmlNode类型转到XmlElement类型
                    if (ele == null) continue;
                    XmlNodeList elements = ele.ChildNodes; //子节点的子节点集
                    XmlNodeList nodeLists = ele.ChildNodes; //子节点的孙子节点集

                    foreach (XmlNode el in elements)
                    {
                        if (el.Name == "NodeList")
                        {
                            string type = XMLCFG.XMLAttributeGetValue(el, "Type");
                            // Only NodeList elements with this exact Type string are built into
                            // nodes, and other values are skipped without error.
                            if (type == "200000")//设备站节点
                            {
                                // VDType is kept as raw text. Port must parse as an integer and
                                // IsActive as true or false in any letter case, otherwise
                                // FormatException stops the whole load.
                                NodeVD nodeVD = new NodeVD
                                {
                                    Name = XMLCFG.XMLAttributeGetValue(el, "Name"),
                                    Description = XMLCFG.XMLAttributeGetValue(el, "Description"),
                                    IpAddress = XMLCFG.XMLAttributeGetValue(el, "IpAddress"),
                                    Port = Int32.Parse(XMLCFG.XMLAttributeGetValue(el, "Port")),
                                    VDType = XMLCFG.XMLAttributeGetValue(el, "VDType"),
                                    IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(el, "IsActive"))
                                };
                                nodeLists = el.ChildNodes;
                                foreach (XmlNode cod in nodeLists)
                                {
                                    // Whitespace and comment nodes between groups are skipped,
                                    // while every element counts as a group regardless of its tag.
                                    if (cod.NodeType != XmlNodeType.Element) continue;
                                    VDGroup vg = new VDGroup
                                    {
                                        Name = XMLCFG.XMLAttributeGetValue(cod, "Name"),
                                        Description = XMLCFG.XMLAttributeGetValue(cod, "Description"),
                                        UpdateRate = Int32.Parse(XMLCFG.XMLAttributeGetValue(cod, "UpdateRate"))
                                    };
                                    // Iterating the XmlNode yields its child nodes, and only the
                                    // element children become variables.
                                    foreach (XmlNode gvd in cod)
                                    {
                                        if (gvd.NodeType != XmlNodeType.Element) continue;
                                        // VarType and AccessProperty are matched to enum members
                                        // ignoring case, so "read" would match a member named
                                        // Read; unknown names throw ArgumentException. FullName is
                                        // the node name, an underscore, then the variable name:
                                        // node "VD2" with variable "Flow" gives "VD2_Flow".
                                        VDVariable vdVariable = new VDVariable
                                        {

                                            Name = XMLCFG.XMLAttributeGetValue(gvd, "Name"),
                                            Description = XMLCFG.XMLAttributeGetValue(gvd, "Description"),
                                            VarAddress = XMLCFG.XMLAttributeGetValue(gvd, "VarAddress"),
                                            VarType = (DataType)Enum.Parse(typeof(DataType), XMLCFG.XMLAttributeGetValue(gvd, "VarType"), true),
                                            Scale = XMLCFG.XMLAttributeGetValue(gvd, "Scale"),
                                            Offset = XMLCFG.XMLAttributeGetValue(gvd, "Offset"),
                                            AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), XMLCFG.XMLAttributeGetValue(gvd, "AccessProperty"), true),
                                            FullName = string.Join("_", nodeVD.Name, XMLCFG.XMLAttributeGetValue(gvd, "Name"))
                                        };
                                        // The three enable flags are mandatory for every variable
                                        // element, because bool.Parse runs on each of them
                                        // unconditionally.
                                        AlarmEnitity alarmEnitity = new AlarmEnitity
                                        {
                                            AlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(gvd,"AlarmEnable")),
                                            ArchiveEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(gvd, "ArchiveEnable")),
                                            SetLimitEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(gvd, "SetLimitEnable"))
                                        };
                                        // All discrete and four-level limit alarm attributes must
                                        // be present and parse correctly when AlarmEnable is true.
                                        // When it is false they are not read at all.
                                        if (alarmEnitity.AlarmEnable)//使能报警
                                        {
                                            alarmEnitity.AlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(gvd, "AlarmType"));
                                            alarmEnitity.DiscreteAlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(gvd, "DiscreteAlarmType"));
                                            alarmEnitity.DiscreteAlarmPriority = Int32.Parse(XMLCFG.XMLAttributeGetValue(gvd, "DiscreteAlarmPriority"));
                                            alarmEnitity.DiscreteAlarmNote = XMLCFG.XMLAttributeGetValue(gvd, "DiscreteAlarmNote");
                                            alarmEnitity.LoLoAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(gvd, "LoLoAlarmEnable"));
                                            alarmEnitity.LoLoAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(gvd, "LoLoAlarmValue"));
                                            alarmEnitity.LoLoAlarmPriority = Int32.Parse(XMLCFG.XMLAttributeGetValue(gvd, "LoLoAlarmPriority"));
                                            alarmEnitity.LoLoAlarmNote = XMLCFG.XMLAttributeGetValue(gvd, "LoLoAlarmNote");
                                            alarmEnitity.LowAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(gvd, "LowAlarmEnable"));
                                            alarmEnitity.LowAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(gvd, "LowAlarmValue"));
                                            alarmEnitity.LowAlarmPriority = Int32.Parse(XMLCFG.XMLAttributeGetValue(gvd, "LowAlarmPriority"));
                                            alarmEnitity.LowAlarmNote = XMLCFG.XMLAttributeGetValue(gvd, "LowAlarmNote");
                                            alarmEnitity.HighAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(gvd, "HighAlarmEnable"));
                                            alarmEnitity.HighAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(gvd, "HighAlarmValue"));
                                            alarmEnitity.HighAlarmPriority = Int32.Parse(XMLCFG.XMLAttributeGetValue(gvd, "HighAlarmPriority"));
                                            alarmEnitity.HighAlarmNote = XMLCFG.XMLAttributeGetValue(gvd, "HighAlarmNote");
                                            alarmEnitity.HiHiAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(gvd, "HiHiAlarmEnable"));
                                            alarmEnitity.HiHiAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(gvd, "HiHiAlarmValue"));
                                            alarmEnitity.HiHiAlarmPriority = Int32.Parse(XMLCFG.XMLAttributeGetValue(gvd, "HiHiAlarmPriority"));
                                            alarmEnitity.HiHiAlarmNote = XMLCFG.XMLAttributeGetValue(gvd, "HiHiAlarmNote");
                                        }
                                        // ArchivePeriod only needs to appear in the element when
                                        // archiving is enabled.
                                        if (alarmEnitity.ArchiveEnable)//使能归档
                                        {
                                            alarmEnitity.ArchivePeriod = Int32.Parse(XMLCFG.XMLAttributeGetValue(gvd, "ArchivePeriod"));
                                        }
                                        // SetLimitMax and SetLimitMin are stored as read, and
                                        // their relative order is not checked.
                                        if (alarmEnitity.SetLimitEnable)//使能限制
                                        {
                                            alarmEnitity.SetLimitMax = float.Parse(XMLCFG.XMLAttributeGetValue(gvd, "SetLimitMax"));
                                            alarmEnitity.SetLimitMin = float.Parse(XMLCFG.XMLAttributeGetValue(gvd, "SetLimitMin"));

                                        }
                                        vdVariable.Alarm = alarmEnitity;
                                        // The variable joins its group only once all of its
                                        // settings have parsed successfully.
                                        vg.varList.Add(vdVariable);
                                    }
                                    // The group is attached only after all of its variables are
                                    // read, so group order follows the document.
                                    nodeVD.CustomGroupList.Add(vg);
                                }
                                // The node joins the result only when its groups and variables
                                // have all parsed, and nodes appear in document order.
                                nodeVDList.Add(nodeVD);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrowing here means a single bad attribute anywhere in the file stops the
                // call, and none of the nodes already built are returned.
                throw ex;
            }

            return nodeVDList;
        }
    }
}
