/*
 * Reads the ChannelList XML layout and builds a NodeOPCUAServer for each Channel whose Driver
 * attribute is the text 20000. It walks the same root, container, Channel, group and variable
 * levels as the other loaders, but keeps far fewer attributes: a server URL and an enable flag per
 * channel, a name per group, and three text fields per variable. Objects are added to their
 * parents only when filled, in document order.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using lanvoTra.Node.Group;
using lanvoTra.Node.Server;
using lanvoTra.Node.Variable;

namespace lanvoTra
{
    /// <summary>
    /// 读取OPC UA从站配置文件
    /// </summary>
    public class OPCUAServerCFG
    {
        /// <summary>
        /// 加载OPCUA配置文件
        /// </summary>
        /// <param name="xml">配置文件</param>
        /// <returns></returns>
        public static List<NodeOPCUAServer> LoadXmlFile(string xml)
        {
            //新建列表
            List<NodeOPCUAServer> dataNodeList = new List<NodeOPCUAServer>();
            // The catch only rethrows, so a missing file, malformed XML, a missing ChannelList
            // root or an unparsable IsActive aborts the whole load.
            try
            {
                //打开Xml配置文件
                XmlDocument xmlDoc = new XmlDocument();
                //加载Xml配置文件
                xmlDoc.Load(xml);
                //获取根节点
                XmlNode xmlRootNode = xmlDoc.SelectSingleNode(@"ChannelList");
                //获取根节点的子节点列表
                XmlNodeList xmlRootList = xmlRootNode.ChildNodes;
                foreach (XmlNode xmlNode in xmlRootList)
                {
                    // Non-element root children are skipped, and each remaining element is a
                    // container whose name is not checked.
                    XmlElement itemNode = xmlNode as XmlElement;
                    if (itemNode == null) continue;
                    XmlNodeList channelNodeList = itemNode.ChildNodes;//通道列表
                    XmlNodeList deviceNodeList = itemNode.ChildNodes;//设备列表
                    // Only Channel children whose Driver equals the text "20000" are built; other
                    // channels are ignored.
                    foreach (XmlNode channelNode in channelNodeList)
                    {
                        //如果节点通道
                        if (channelNode.Name == "Channel")
                        {
                            //节点类型
                            string channelDriver = XMLCFG.XMLAttributeGetValue(channelNode, "Driver");
                            //如果是OPCUA服务器
                            if (channelDriver == 20000.ToString())
                            {
                                //新建OPCUA服务器
                                NodeOPCUAServer dataNode = new NodeOPCUAServer()
                                {
                                    //设备名称
                                    Name = XMLCFG.XMLAttributeGetValue(channelNode, "Name"),
                                    //设备描述
                                    Description = XMLCFG.XMLAttributeGetValue(channelNode, "Description"),
                                    //OPCUA从站Server URL
                                    ServerURL = XMLCFG.XMLAttributeGetValue(channelNode, "ServerURL"),
                                    //设备使能
                                    IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(channelNode, "IsActive")),
                                };
                                // IsActive is the only attribute in this loader that goes through
                                // a parse. The groups are this Channel's element children.
                                deviceNodeList = channelNode.ChildNodes;
                                foreach (XmlNode deviceNode in deviceNodeList)
                                {
                                    // Non-element nodes between groups are skipped.
                                    if (deviceNode.NodeType != XmlNodeType.Element) continue;
                                    //新建数据组
                                    OPCUAServerGroup dataDeynodeGroup = new OPCUAServerGroup()
                                    {
                                        Name = XMLCFG.XMLAttributeGetValue(deviceNode, "Name"),
                                    };
                                    // A group carries only its Name; its direct children are the
                                    // variables.
                                    foreach (XmlNode varNode in deviceNode)
                                    {
                                        // Only element children become variables.
                                        if (varNode.NodeType != XmlNodeType.Element) continue;
                                        //新建数据节点
                                        OPCUAServerVariable dataDeyVariable = new OPCUAServerVariable()
                                        {
                                            Name = XMLCFG.XMLAttributeGetValue(varNode, "Name"),
                                            VarType = XMLCFG.XMLAttributeGetValue(varNode, "VarType"),
                                            Scale = XMLCFG.XMLAttributeGetValue(varNode, "Scale")
                                        };
                                        // Name, VarType and Scale are stored as text with no
                                        // conversion.
                                        dataDeynodeGroup.varList.Add(dataDeyVariable);
                                    }
                                    // The group is added after all its variables.
                                    dataNode.ServerGroupList.Add(dataDeynodeGroup);
                                }
                                // A matching channel is added even when it has no groups.
                                dataNodeList.Add(dataNode);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                //抛出错误异常
                throw ex;
            }
            // The list is empty when no channel has Driver 20000.
            return dataNodeList;
        }
    }
}
