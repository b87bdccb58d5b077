using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using lanvoTra;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The Modbus, server and MQTT configuration loaders of lanvoTra, each on a file in its own dialect
    /// (root → any → device element with a type code → groups → variables).
    /// </summary>
    public class LanvoTraModbusLoaderTests
    {
        class Dialect
        {
            public string Root, Device, CodeAttr, Code, GroupList, Sep;
            public string[] Node, Group = ModbusGroup, Var = ModbusVar;
            public Func<string, string> Attr = n => n;
            public Func<string, IList> Load;
        }

        static readonly string[] Serial = { "Name", "Description", "PortNum", "Paud", "Parity", "DataBits", "StopBits", "IsActive", "SleepTime", "DataFormat", "ConnectTimeOut", "ReConnectTime", "MaxErrorTimes" };
        static readonly string[] Tcp = { "Name", "Description", "ServerURL", "Port", "IsActive", "DataFormat", "ConnectTimeOut", "ReConnectTime", "MaxErrorTimes" };
        static readonly string[] Udp = { "Name", "Description", "ServerURL", "Port", "IsActive", "DataFormat", "ConnectTimeOut" };
        static readonly string[] ModbusGroup = { "Name", "Description", "IsActive", "SlaveID", "StoreArea", "Start", "Length" };
        static readonly string[] ModbusVar = { "Name", "Description", "VarType", "VarAddress", "Scale", "Offset", "AccessProperty" };

        static readonly Dictionary<string, string> Values = new Dictionary<string, string>
        {
            ["Description"] = "desc", ["PortNum"] = "COM3", ["Paud"] = "19200", ["Parity"] = "Even", ["DataBits"] = "7",
            ["StopBits"] = "Two", ["IsActive"] = "True", ["SleepTime"] = "50", ["DataFormat"] = "CDAB", ["ConnectTimeOut"] = "1500",
            ["ReConnectTime"] = "3000", ["MaxErrorTimes"] = "4", ["ServerURL"] = "127.0.0.1", ["Port"] = "1502",
            ["SlaveID"] = "7", ["StoreArea"] = "输入寄存器", ["Start"] = "100", ["Length"] = "20",
            ["VarType"] = "Float", ["VarAddress"] = "40001", ["Scale"] = "0.5", ["Offset"] = "2", ["AccessProperty"] = "读写",
            ["UserName"] = "user", ["Password"] = "pw", ["PublishTopic"] = "bms/data", ["PublishPeriod"] = "1000", ["IsSubsribe"] = "True",
        };

        static readonly Dictionary<string, string> Alarm = new Dictionary<string, string>
        {
            ["AlarmEnable"] = "True", ["ArchiveEnable"] = "True", ["SetLimitEnable"] = "True", ["AlarmType"] = "True",
            ["DiscreteAlarmType"] = "False", ["DiscreteAlarmPriority"] = "2", ["DiscreteAlarmNote"] = "dn",
            ["LoLoAlarmEnable"] = "True", ["LoLoAlarmValue"] = "1.5", ["LoLoAlarmPriority"] = "3", ["LoLoAlarmNote"] = "ll",
            ["LowAlarmEnable"] = "False", ["LowAlarmValue"] = "2.5", ["LowAlarmPriority"] = "4", ["LowAlarmNote"] = "lo",
            ["HighAlarmEnable"] = "True", ["HighAlarmValue"] = "3.5", ["HighAlarmPriority"] = "5", ["HighAlarmNote"] = "hi",
            ["HiHiAlarmEnable"] = "False", ["HiHiAlarmValue"] = "4.5", ["HiHiAlarmPriority"] = "6", ["HiHiAlarmNote"] = "hh",
            ["ArchivePeriod"] = "60", ["SetLimitMax"] = "99.5", ["SetLimitMin"] = "-1.5",
        };

        static string Camel(string n) => (char.ToLower(n[0]) + n.Substring(1)).Replace("loLo", "lolo").Replace("hiHi", "hihi");

        static readonly Dictionary<string, Dialect> Dialects = new Dictionary<string, Dialect>
        {
            ["ModbusRTU"] = new Dialect { Root = "Configuration", Device = "ChannelSettings", CodeAttr = "CommMode", Code = "1000", Node = Serial, GroupList = "ModbusRTUGroupList", Sep = "|", Load = p => ModbusRTUCFG.LoadXmlFile(p) },
            ["ModbusTCP"] = new Dialect { Root = "Configuration", Device = "ChannelSettings", CodeAttr = "CommMode", Code = "2000", Node = Tcp, GroupList = "ModbusTCPGroupList", Sep = "|", Load = p => ModbusTCPCFG.LoadXmlFile(p) },
            ["ModbusASCII"] = new Dialect { Root = "DeviceGroups", Device = "DeviceGroups", CodeAttr = "Location", Code = "3000", Node = Serial, GroupList = "ModbusASCIIGroupList", Sep = "|", Load = p => ModbusASCIICFG.LoadXmlFile(p) },
            ["ModbusUDP"] = new Dialect { Root = "File", Device = "Node", CodeAttr = "NodeType", Code = "4000", Node = Udp, GroupList = "ModbusUDPGroupList", Sep = ".", Load = p => ModbusUDPCFG.LoadXmlFile(p) },
            ["ModbusRTUOverTCP"] = new Dialect { Root = "KEPServerLanvoTraSheet", Device = "ModbusRTUOverTCP", CodeAttr = "DriverID", Code = "5000", Node = Tcp, GroupList = "ModbusRtuOverTCPGroupList", Sep = ".", Attr = n => n == "ServerURL" ? "IPAddress" : n, Load = p => ModbusRTUOverTCPCFG.LoadXmlFile(p) },
            ["ModbusRTUOverUDP"] = new Dialect { Root = "nodes", Device = "modbusRtuOverUdp", Node = Udp, GroupList = "ModbusRTUOverUDPGroupList", Sep = ".", Attr = Camel, Load = p => ModbusRTUOverUDPCFG.LoadXmlFile(p) },
            ["ModbusASCIIOverTCP"] = new Dialect { Root = "KEPServerLanvoTraSheet", Device = "ModbusASCIIOverTCP", CodeAttr = "DriverID", Code = "7000", Node = Tcp, GroupList = "ModbusAsciiOverTCPGroupList", Sep = ".", Attr = n => n == "ServerURL" ? "IPAddress" : n, Load = p => ModbusASCIIOverTCPCFG.LoadXmlFile(p) },
            ["ModbusASCIIOverUDP"] = new Dialect { Root = "nodes", Device = "modbusAsciiOverUdp", Node = Udp, GroupList = "ModbusAsciiOverUDPGroupList", Sep = ".", Attr = Camel, Load = p => ModbusASCIIOverUDPCFG.LoadXmlFile(p) },
            ["ModbusTCPServer"] = new Dialect { Root = "ChannelList", Device = "Channel", CodeAttr = "Driver", Code = "10000", Node = new[] { "Name", "Description", "ServerURL", "Port", "IsActive" }, GroupList = "ServerGroupList", Group = new[] { "Name", "StoreArea", "Start", "Length" }, Var = new[] { "Name", "VarType", "VarAddress", "Scale" }, Load = p => ModbusTCPServerCFG.LoadXmlFile(p) },
            ["OPCUAServer"] = new Dialect { Root = "ChannelList", Device = "Channel", CodeAttr = "Driver", Code = "20000", Node = new[] { "Name", "Description", "ServerURL", "IsActive" }, GroupList = "ServerGroupList", Group = new[] { "Name" }, Var = new[] { "Name", "VarType", "Scale" }, Load = p => OPCUAServerCFG.LoadXmlFile(p) },
            ["MQTTClient"] = new Dialect { Root = "Root", Device = "Node", CodeAttr = "NodeType", Code = "30000", Node = new[] { "Name", "Description", "ServerURL", "IsActive", "UserName", "Password", "PublishTopic", "PublishPeriod", "IsSubsribe" }, Load = p => MQTTClientCFG.LoadXmlFile(p) },
        };

        static string Expected(Dialect d, string key, string name) =>
            key == "Name" ? name : d.Attr(key) == d.CodeAttr ? d.Code : Values[key];

        static XElement Element(Dialect d, string tag, string[] keys, string name, IEnumerable<KeyValuePair<string, string>> extra = null)
        {
            var e = new XElement(tag);
            foreach (string k in keys) e.SetAttributeValue(d.Attr(k), k == "Name" ? name : Values[k]);
            foreach (var kv in extra ?? Enumerable.Empty<KeyValuePair<string, string>>()) e.SetAttributeValue(d.Attr(kv.Key), kv.Value);
            return e;
        }

        /// <summary>
        /// Two devices (the second of another type code, where the dialect has one), each with groups G1, G2 holding V1 (alarm, archive and
        /// set-limit enabled) and V2 (all disabled); the alarm attributes only where the dialect has them.
        /// </summary>
        static string Write(Dialect d, string corrupt = null)
        {
            bool alarm = d.Var == ModbusVar;
            var off = Alarm.Keys.Take(3).ToDictionary(k => k, k => "False");
            XElement Device(string code, string name)
            {
                XElement dev = Element(d, d.Device, d.Node, name);
                if (d.CodeAttr != null) dev.SetAttributeValue(d.CodeAttr, code);
                if (d.GroupList != null)
                    foreach (string g in new[] { "G1", "G2" })
                    {
                        XElement group = Element(d, "Group", d.Group, g);
                        group.Add(new XComment("c"), Element(d, "Var", d.Var, "V1", alarm ? Alarm : null), Element(d, "Var", d.Var, "V2", alarm ? off : null));
                        dev.Add(new XComment("c"), group);
                    }
                return dev;
            }
            XElement first = Device(d.Code, "Dev1");
            if (corrupt != null) first.SetAttributeValue(d.Attr(corrupt), "x");
            string path = Path.GetTempFileName();
            new XElement(d.Root, new XComment("c"), new XElement("Items", new XComment("c"), first, Device(d.Code == "1000" ? "2000" : "1000", "Dev2"))).Save(path);
            return path;
        }

        static string Get(object o, string member)
        {
            var t = o.GetType();
            object v = t.GetProperty(member)?.GetValue(o) ?? t.GetField(member)?.GetValue(o);
            return member + "=" + Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        static void CarriedOver(Dialect d, object o, string[] keys, string name)
        {
            foreach (string k in keys) Assert.Equal(k + "=" + Expected(d, k, name), Get(o, k));
        }

        public static IEnumerable<object[]> Loaders => Dialects.Keys.Select(k => new object[] { k });

        [Theory]
        [MemberData(nameof(Loaders))]
        public void LoaderReadsItsDevicesGroupsAndVariables(string loader)
        {
            Dialect d = Dialects[loader];
            var nodes = d.Load(Write(d)).Cast<object>().ToList();
            Assert.Equal(d.CodeAttr == null ? 2 : 1, nodes.Count); // the element name alone marks the UDP dialects
            object node = nodes[0];
            CarriedOver(d, node, d.Node, "Dev1");
            if (d.GroupList == null) return;

            var groups = ((IList)node.GetType().GetProperty(d.GroupList).GetValue(node)).Cast<object>().ToList();
            Assert.Equal(2, groups.Count);
            for (int g = 0; g < 2; g++)
            {
                CarriedOver(d, groups[g], d.Group, "G" + (g + 1));
                var vars = ((IList)groups[g].GetType().GetField("varList").GetValue(groups[g])).Cast<object>().ToList();
                Assert.Equal(2, vars.Count);
                CarriedOver(d, vars[0], d.Var, "V1");
                CarriedOver(d, vars[1], d.Var, "V2");
                if (d.Var != ModbusVar) continue;

                Assert.Equal("GroupID=7", Get(vars[0], "GroupID"));
                Assert.Equal("FullName=G" + (g + 1) + d.Sep + "V2", Get(vars[1], "FullName"));
                object alarm = vars[0].GetType().GetField("Alarm").GetValue(vars[0]);
                foreach (var kv in Alarm) Assert.Equal(kv.Key + "=" + kv.Value, Get(alarm, kv.Key));
                object none = vars[1].GetType().GetField("Alarm").GetValue(vars[1]);
                Assert.Equal("AlarmEnable=False", Get(none, "AlarmEnable"));
                Assert.Equal("ArchivePeriod=0", Get(none, "ArchivePeriod"));
            }
        }

        [Theory]
        [MemberData(nameof(Loaders))]
        public void UnparsableAttributeRaises(string loader)
        {
            Dialect d = Dialects[loader];
            Assert.Throws<FormatException>(() => d.Load(Write(d, "IsActive")));
        }
    }
}
