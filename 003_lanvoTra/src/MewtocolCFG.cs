/*
 * Builds NodeMewtocol devices from the same ModDriver XML layout that HostlinkCFG reads. It
 * selects Device elements whose DeviceType is the text 70 and fills each with MewtocolDeviceGroup
 * groups, whose MewtocolVariable variables carry AlarmEnitity settings. The walk goes from
 * ModDriver to its child elements, their Device children, each Device's element children as
 * groups, and then each group's element children as variables. Compared with the Hostlink loader,
 * the device reads no SleepTime, PLCUnit, PCUnit or DeviceNum, and group data areas parse as
 * PanasonicStoreArea. Any parse failure throws, and the caller receives no list.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Xml;
using System.Runtime.CompilerServices;

using lanvoTra.Node.Device;
using lanvoTra.Node.Group;
using lanvoTra.Node.Variable;
using pelroNex.Common;


namespace lanvoTra
{
    /// <summary>
    /// 使用HMI监视 PLC,采用PLC使用Mewtocol协议类通讯连接;
    /// </summary>
    public class MewtocolCFG
    {
        /// <summary>
        /// 根据xml配置文件,载入Mewtocol协议PLC设备
        /// </summary>
        /// <param name="xml">配置文件路径名称</param>
        /// <returns>返回配置Mewtocol组态设置类列表的每一个节点</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<NodeMewtocol> LoadXmlFile(string xml)
        {
            // Stays empty when no Device has DeviceType 70, for example when the file holds only
            // type 60 devices.
            List<NodeMewtocol> myxlist = new List<NodeMewtocol>();
            try
            {
                XmlDocument xd = new XmlDocument();
                // The file is loaded again on every call, so a file holding both device kinds is
                // parsed once by each loader that reads it.
                xd.Load(xml);
                // A root element with another name yields null here and a NullReferenceException
                // on the next line.
                XmlNode xn = xd.SelectSingleNode("ModDriver");
                XmlNodeList xnl = xn.ChildNodes;  //Connection
                foreach (XmlNode node in xnl)     
                {
                    XmlElement xe = node as XmlElement;
                    // Skips non-element nodes such as comments and whitespace under ModDriver.
                    if (xe == null) continue;
                    XmlNodeList childxnl = xe.ChildNodes;  //ModDriver DeviceList
                    XmlNodeList nodelist1 = xe.ChildNodes;
                    foreach (XmlNode node1 in childxnl)
                    {
                        // The name test is an exact, case-sensitive comparison with Device.
                        if (node1.Name == "Device") //ModDriver DeviceList Device
                        {
                            string ss = XMLCFG.XMLAttributeGetValue(node1, "DeviceType");
                            // Exact text comparison: DeviceType 70 is loaded, while 60 or any
                            // other value is passed over without error.
                            if (ss == 70.ToString())
                            {
                                NodeMewtocol dev;
                                // For this device kind only the serial line, station number,
                                // activity flag and connection timing are read, and any other
                                // attributes on the Device element are ignored. PLCStation and the
                                // timing values must be plain integers, or int.Parse throws.
                                dev = new NodeMewtocol()
                                {
                                    Name = XMLCFG.XMLAttributeGetValue(node1, "NAME"),
                                    Description = XMLCFG.XMLAttributeGetValue(node1, "DESCRIPTION"),
                                    PortNum = XMLCFG.XMLAttributeGetValue(node1, "PORT"),
                                    Paud = int.Parse(XMLCFG.XMLAttributeGetValue(node1, "BaudRate")),
                                    Parity = (Parity)Enum.Parse(typeof(Parity), XMLCFG.XMLAttributeGetValue(node1, "Parity"), true),
                                    DataBits = XMLCFG.XMLAttributeGetValue(node1, "DataBits"),
                                    StopBits = (StopBits)Enum.Parse(typeof(StopBits), XMLCFG.XMLAttributeGetValue(node1, "StopBits"), true),
                                    PLCStation = int.Parse(XMLCFG.XMLAttributeGetValue(node1, "PLCStation")),
                                    IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(node1, "IsActive")),
                                    ConnectTimeOut = int.Parse(XMLCFG.XMLAttributeGetValue(node1, "ConnectTimeOut")),
                                    ReConnectTime = int.Parse(XMLCFG.XMLAttributeGetValue(node1, "ReConnectTime")),
                                    MaxErrorTimes = int.Parse(XMLCFG.XMLAttributeGetValue(node1, "MaxErrorTimes"))
                                };
                                #region // 载入Device下的DeviceGroupList
                                // nodelist1 now holds this Device's children; each element child
                                // becomes one group whatever its name.
                                nodelist1 = node1.ChildNodes;
                                foreach (XmlNode node2 in nodelist1)
                                {
                                    if (node2.NodeType != XmlNodeType.Element) continue;
                                    MewtocolDeviceGroup mewdevicegroup;
                                    // DataArea must name a PanasonicStoreArea member in any letter
                                    // case or be its numeric value; DataAddress is stored unparsed
                                    // as Start.
                                    mewdevicegroup = new MewtocolDeviceGroup()
                                    {
                                        IsActive = bool.Parse(XMLCFG.XMLAttributeGetValue(node2, "IsActive")),
                                        Name = XMLCFG.XMLAttributeGetValue(node2, "NAME"),
                                        Description = XMLCFG.XMLAttributeGetValue(node2, "DESCRIPTION"),
                                        StoreArea = (PanasonicStoreArea)Enum.Parse(typeof(PanasonicStoreArea), XMLCFG.XMLAttributeGetValue(node2, "DataArea"), true),
                                        Start = XMLCFG.XMLAttributeGetValue(node2, "DataAddress"),
                                        Length = int.Parse(XMLCFG.XMLAttributeGetValue(node2, "Length"))
                                    };
                                    #region // 载入DeviceGroup下的Varible
                                    // Iterates only the group's direct children; elements nested
                                    // deeper are not visited.
                                    foreach (XmlNode node3 in node2)
                                    {
                                        if (node3.NodeType != XmlNodeType.Element) continue;
                                        MewtocolVariable mewvar;
                                        // Scale, Offset, StartBit and DataAddress stay as strings;
                                        // only DataType and ReadWrite are converted, both through
                                        // case-insensitive Enum.Parse. FullName prefixes the
                                        // device name, for example PLC_A.Speed.
                                        mewvar = new MewtocolVariable()
                                        {
                                            Name = XMLCFG.XMLAttributeGetValue(node3, "NAME"),
                                            Description = XMLCFG.XMLAttributeGetValue(node3, "DESCRIPTION"),
                                            VarAddress = XMLCFG.XMLAttributeGetValue(node3, "DataAddress"),
                                            VarType = (DataType)(Enum.Parse(typeof(DataType), XMLCFG.XMLAttributeGetValue(node3, "DataType"), true)),
                                            Start = XMLCFG.XMLAttributeGetValue(node3, "StartBit"),
                                            Scale = XMLCFG.XMLAttributeGetValue(node3, "Scale"),
                                            Offset = XMLCFG.XMLAttributeGetValue(node3, "Offset"),
                                            AccessProperty = (ReadWrite)Enum.Parse(typeof(ReadWrite), XMLCFG.XMLAttributeGetValue(node3, "ReadWrite"), true),
                                            FullName = String.Join(".", dev.Name, XMLCFG.XMLAttributeGetValue(node3, "NAME")),
                                        };
                                        #region 载入变量的报警、归档与设定限值
                                        AlarmEnitity alarm;
                                        // These three flags are required for every variable;
                                        // bool.Parse rejects anything but true or false, such as 1
                                        // or yes.
                                        alarm = new AlarmEnitity()
                                        {
                                            AlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(node3, "AlarmEnable")),
                                            ArchiveEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(node3, "ArchiveEnable")),
                                            SetLimitEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(node3, "SetLimitEnable"))
                                        };

                                        // With alarms enabled, all twenty attributes below are
                                        // read together, each priority as an integer and each
                                        // threshold as a float in the current culture.
                                        if (alarm.AlarmEnable == true)
                                        {
                                            alarm.AlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(node3, "AlarmType"));
                                            alarm.DiscreteAlarmType = bool.Parse(XMLCFG.XMLAttributeGetValue(node3, "DiscreteAlarmType"));
                                            alarm.DiscreteAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(node3, "DiscreteAlarmPriority"));
                                            alarm.DiscreteAlarmNote = XMLCFG.XMLAttributeGetValue(node3, "DiscreteAlarmNote");

                                            alarm.LoLoAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(node3, "LoLoAlarmEnable"));
                                            alarm.LoLoAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(node3, "LoLoAlarmValue"));
                                            alarm.LoLoAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(node3, "LoLoAlarmPriority"));
                                            alarm.LoLoAlarmNote = XMLCFG.XMLAttributeGetValue(node3, "LoLoAlarmNote");

                                            alarm.LowAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(node3, "LowAlarmEnable"));
                                            alarm.LowAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(node3, "LowAlarmValue"));
                                            alarm.LowAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(node3, "LowAlarmPriority"));
                                            alarm.LowAlarmNote = XMLCFG.XMLAttributeGetValue(node3, "LowAlarmNote");

                                            alarm.HighAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(node3, "HighAlarmEnable"));
                                            alarm.HighAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(node3, "HighAlarmValue"));
                                            alarm.HighAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(node3, "HighAlarmPriority"));
                                            alarm.HighAlarmNote = XMLCFG.XMLAttributeGetValue(node3, "HighAlarmNote");

                                            alarm.HiHiAlarmEnable = bool.Parse(XMLCFG.XMLAttributeGetValue(node3, "HiHiAlarmEnable"));
                                            alarm.HiHiAlarmValue = float.Parse(XMLCFG.XMLAttributeGetValue(node3, "HiHiAlarmValue"));
                                            alarm.HiHiAlarmPriority = int.Parse(XMLCFG.XMLAttributeGetValue(node3, "HiHiAlarmPriority"));
                                            alarm.HiHiAlarmNote = XMLCFG.XMLAttributeGetValue(node3, "HiHiAlarmNote");
                                        }
                                        // Without ArchiveEnable, the ArchivePeriod attribute is
                                        // not consulted.
                                        if (alarm.ArchiveEnable == true)
                                        {
                                            alarm.ArchivePeriod = int.Parse(XMLCFG.XMLAttributeGetValue(node3, "ArchivePeriod"));
                                        }
                                        // SetLimitMax and SetLimitMin are parsed as floats only
                                        // when the set-limit flag is on.
                                        if (alarm.SetLimitEnable == true)
                                        {
                                            alarm.SetLimitMax = float.Parse(XMLCFG.XMLAttributeGetValue(node3, "SetLimitMax"));
                                            alarm.SetLimitMin = float.Parse(XMLCFG.XMLAttributeGetValue(node3, "SetLimitMin"));
                                        }
                                        // Attached after the three conditional sections, so the
                                        // variable always carries an alarm object, even when every
                                        // flag is false.
                                        mewvar.Alarm = alarm;
                                        #endregion

                                        // Variables keep document order within the group.
                                        mewdevicegroup.varList.Add(mewvar);
                                    }
                                    #endregion
                                    // The group joins the device after its variables, so its
                                    // varList is complete when added.
                                    dev.DeviceGroupList.Add(mewdevicegroup);
                                }
                                #endregion
                                // A device is appended only after all its groups load without
                                // error.
                                myxlist.Add(dev);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrows to the caller, and the list built so far is discarded.
                throw ex;
            }
            // Reached only when every matching device parsed without error.
            return myxlist;
        }
    }
}
