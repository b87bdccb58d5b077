/*
 * Reads MQTT client settings from an XML configuration file. Every element under Root is scanned
 * for children named Node whose NodeType attribute is the string 30000, and each match becomes a
 * NodeMQTTClient built only from that Node's own attributes. The selecting attribute here is
 * NodeType, not Type, and child elements of a Node are never read.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Xml;
using pelroNex;
using pelroNex.Common;
using lanvoTra.Node.Device;
using lanvoTra.Node.Group;
using lanvoTra.Node.Server;
using lanvoTra.Node.Variable;

namespace lanvoTra
{
    public class MQTTClientCFG
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<NodeMQTTClient> LoadXmlFile(string xml)
        {
            List<NodeMQTTClient> _NodeMQTTClientList = new List<NodeMQTTClient>();
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xml);
                // If the document element is not named Root, Opcs_Node is null, so the next line
                // throws and the catch rethrows it.
                XmlNode Opcs_Node = xmlDoc.SelectSingleNode("Root");
                XmlNodeList opcslist = Opcs_Node.ChildNodes;
                foreach (XmlNode mapserver in opcslist)
                {
                    XmlElement xe = mapserver as XmlElement;
                    if (xe == null) continue;
                    XmlNodeList nodeList = xe.ChildNodes;
                    XmlNodeList groupNodeList = xe.ChildNodes;
                    foreach (XmlNode childnode in nodeList)
                    {
                        if (childnode.Name == "Node")
                        {
                            string nodeenable = XMLCFG.XMLAttributeGetValue(childnode, "NodeType");
                            // The match is an exact string comparison, and any other NodeType
                            // value skips the Node silently.
                            if(30000.ToString() == nodeenable)
                            { 
                                // PublishPeriod goes through int.Parse, and IsActive and
                                // IsSubsribe through bool.Parse, so those attributes must hold
                                // valid text or the whole load throws. The string fields are
                                // stored as XMLCFG.XMLAttributeGetValue returns them.
                                NodeMQTTClient client = new NodeMQTTClient()
                                {
                                    Name = XMLCFG.XMLAttributeGetValue(childnode, "Name"),
                                    Description = XMLCFG.XMLAttributeGetValue(childnode, "Description"),
                                    ServerURL = XMLCFG.XMLAttributeGetValue(childnode, "ServerURL"),
                                    IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(childnode, "IsActive")),
                                    UserName = XMLCFG.XMLAttributeGetValue(childnode, "UserName"),
                                    Password = XMLCFG.XMLAttributeGetValue(childnode, "Password"),
                                    PublishTopic = XMLCFG.XMLAttributeGetValue(childnode, "PublishTopic"),
                                    PublishPeriod = int.Parse(XMLCFG.XMLAttributeGetValue(childnode, "PublishPeriod")),
                                    IsSubsribe = bool.Parse(XMLCFG.XMLAttributeGetValue(childnode, "IsSubsribe")),
                                };
                                _NodeMQTTClientList.Add(client);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure reaches the caller, and the list built so far is discarded.
                throw ex;
            }
            return _NodeMQTTClientList;
        }
    }
}
