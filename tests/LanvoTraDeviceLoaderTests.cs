using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using lanvoTra;
using Xunit;

namespace Tests
{
    // The PLC device loaders. Each test writes a file in the loader's dialect: a device of the
    // loader's type code with two groups of two variables, the first with alarm, archive and set-limit enabled
    // (the tree dialects nest one more, enabled too, in it), and a device of another code. Every attribute gets
    // a value of its own, and each loaded object is checked against the attributes of its element.
    public class LanvoTraDeviceLoaderTests
    {
        class Dialect
        {
            public string Root, Device, Sep;
            public string Node, Group, Var, Alarm = StdAlarm;
            public bool Tree, NestedInGroup;
        }

        const string Eth = "Name Description IpAddress Port IsActive ConnectTimeOut ReConnectTime MaxErrorTimes";
        const string Ser = "Name Description PortNum Paud Parity DataBits StopBits SleepTime IsActive ConnectTimeOut ReConnectTime MaxErrorTimes";
        const string Grp = "Name Description IsActive StoreArea Start Length";
        const string Var = "Name Description VarAddress VarType Start Scale Offset AccessProperty";
        const string TagVar = "Name Description VarAddress VarType Scale Offset AccessProperty";
        const string StdAlarm = "AlarmEnable ArchiveEnable SetLimitEnable AlarmType DiscreteAlarmType DiscreteAlarmPriority DiscreteAlarmNote " +
            "LoLoAlarmEnable LoLoAlarmValue LoLoAlarmPriority LoLoAlarmNote LowAlarmEnable LowAlarmValue LowAlarmPriority LowAlarmNote " +
            "HighAlarmEnable HighAlarmValue HighAlarmPriority HighAlarmNote HiHiAlarmEnable HiHiAlarmValue HiHiAlarmPriority HiHiAlarmNote " +
            "ArchivePeriod SetLimitMax SetLimitMin";
        static readonly string[] Levels = { "LoLo", "Low", "High", "HiHi" };

        // "Prop" or "Prop=attribute"; the edits rename a property's attribute, add a property or ("-Prop") drop one
        static string Edit(string list, string edits)
        {
            var items = list.Split(' ').ToList();
            foreach (string e in edits.Split(' '))
            {
                string prop = e.TrimStart('-').Split('=')[0];
                int i = items.FindIndex(x => x.Split('=')[0] == prop);
                if (e.StartsWith("-")) items.RemoveAt(i);
                else if (i >= 0) items[i] = e;
                else items.Add(e);
            }
            return string.Join(" ", items);
        }

        // The alarm attribute names of the Delta and OmronCIP dialects follow a pattern per level
        static string LevelAlarm(string head, Func<string, string, string> name)
        {
            return head + " " + string.Join(" ", Levels.SelectMany(l => new[] { "Enable", "Value", "Priority", "Note" }
                .Select(p => l + "Alarm" + p + "=" + name(l, p))));
        }

        static readonly string DeltaAlarm = LevelAlarm("AlarmEnable=alarmEnable ArchiveEnable=archiveEnable SetLimitEnable=setLimitEnable " +
            "AlarmType=isDigital DiscreteAlarmType=dIsDigitalAlarm DiscreteAlarmPriority=dAlarmLevel DiscreteAlarmNote=dInfo " +
            "ArchivePeriod=archivePeriod SetLimitMax=SetLimitMaxValue SetLimitMin=SetLimitMinValue",
            (l, p) => p == "Enable" ? "isAlarm" + l : "alarm" + l + p.Replace("Priority", "Level").Replace("Note", "Info"));
        const string DeltaGroup = "Name=name Description=description IsActive=active StoreArea=storageArea Start=startAddress Length=count SlaveID=stationID";
        const string DeltaVar = "Name=name Description=description VarAddress=address VarType=dataType Start=startAddress Scale=ratio Offset=offset AccessProperty=accessType";
        const string DeltaNode = "Name=name Description=description IsActive=active ConnectTimeOut=timeout ReConnectTime=reconnect MaxErrorTimes=resetTimes";
        static readonly string MelsecAlarm = Edit(StdAlarm, "AlarmEnable=PointAlarmEnable ArchiveEnable=PointArchiveEnable SetLimitEnable=PointSetlimitEnable " +
            "AlarmType=PointAlarmType DiscreteAlarmType=AlarmType DiscreteAlarmPriority=AlarmPriority SetLimitMax=setlimitmax SetLimitMin=setlimitmin");
        const string HostlinkNode = "Name=NAME Description=DESCRIPTION PortNum=PORT Paud=BaudRate PLCStation";
        const string HostlinkGroup = "Name=NAME Description=DESCRIPTION StoreArea=DataArea Start=DataAddress";
        const string HostlinkVar = "Name=NAME Description=DESCRIPTION VarAddress=DataAddress VarType=DataType Start=StartBit AccessProperty=ReadWrite";
        static readonly Dictionary<string, string> CipLevel = new Dictionary<string, string> { { "LoLo", "LOWLOW" }, { "Low", "LOW" }, { "High", "HIGH" }, { "HiHi", "HIGHHIGH" } };

        static readonly Dictionary<string, Dialect> Dialects = new Dictionary<string, Dialect>
        {
            { "MelsecCFG", new Dialect { Root = "DeviceList", Device = "Device DeviceType=10", Sep = "/", Node = Edit(Eth, "IsActive=Enable PlcType IsFX5UMC"),
                Group = Edit(Grp, "IsActive=Enable"), Var = Edit(Var, "VarAddress=Address VarType=DataType"), Alarm = MelsecAlarm } },
            { "OmronCFG", new Dialect { Root = "DeviceList", Device = "Device DeviceType=40", Sep = "/", Node = Edit(Eth, "IsActive=Enable SA1 DA1 DA2 PlcType"),
                Group = Edit(Grp, "IsActive=Enable"), Var = Edit(Var, "VarAddress=Address VarType=DataType"), Alarm = MelsecAlarm } },
            { "KeyenceCFG", new Dialect { Root = "Root", Device = "Group PlcProtocol=50", Sep = ".", Node = Eth + " PlcType", Group = Edit(Grp, "Length=length"), Var = Var } },
            { "SiemensCFG", new Dialect { Root = StringTable.Get(0), Device = StringTable.Get(20) + " " + StringTable.Get(44) + "=30", Sep = StringTable.Get(444),
                Node = Eth + " Rack Slot PlcType IsUseMultiRead", Group = Grp + " DBNo", Var = Var } },
            { "DeltaEthernetCFG", new Dialect { Root = "DeviceConfiguration", Device = "station type=140", Sep = ".",
                Node = DeltaNode + " IpAddress=IP Port=port DeltaEthernetType=deviceType", Group = DeltaGroup, Var = DeltaVar, Alarm = DeltaAlarm } },

            { "FXSerialCFG", new Dialect { Root = "Root", Device = "Group PlcProtocol=20", Sep = ".", Node = Edit(Ser, "Paud=paud Parity=parity SleepTime=sleeptime"),
                Group = Edit(Grp, "Length=length"), Var = Var } },
            { "HostlinkCFG", new Dialect { Root = "ModDriver", Device = "Device DeviceType=60", Sep = ".", Node = Edit(Ser, HostlinkNode + " PLCUnit PCUnit DeviceNum"),
                Group = Edit(Grp, HostlinkGroup), Var = Edit(Var, HostlinkVar) } },
            { "MewtocolCFG", new Dialect { Root = "ModDriver", Device = "Device DeviceType=70", Sep = ".", Node = Edit(Ser, HostlinkNode + " -SleepTime"),
                Group = Edit(Grp, HostlinkGroup), Var = Edit(Var, HostlinkVar) } },
            { "FXLinkCFG", new Dialect { Root = "ChannelList", Device = "Channel Driver=80", Sep = "/", Node = Ser + " StationNo TimeOut SumCheckEnable", Group = Grp, Var = Var } },
            { "SiemensPPICFG", new Dialect { Root = "MainNode", Device = "NodeRead DevType=90", Sep = ".", Node = Edit(Ser, "Description=Des PortNum=SerialPort Parity=PRT Station"),
                Group = Edit(Grp, "Description=Des"), Var = Edit(Var, "Description=Des VarType=DataType"), Alarm = Edit(StdAlarm, "ArchiveEnable=RecordEnable ArchivePeriod=RecordPeriod") } },
            { "XinjeXCCFG", new Dialect { Root = "NodeList", Device = "Node NodeType=100", Sep = ".", Node = Edit(Ser, "DataBits=Databits"), Group = Grp + " SlaveID", Var = Var } },
            { "InovanceCFG", new Dialect { Root = "File", Device = "Node " + CFGCommon.NodeTypeAttributeName + "=110", Sep = ".", Node = Ser, Group = Grp + " SlaveID", Var = Var } },
            { "DeltaSerialCFG", new Dialect { Root = "DeviceConfiguration", Device = "station type=120", Sep = ".",
                Node = DeltaNode + " PortNum=portName Paud=baudRate Parity=paritycheck DataBits=dataBits StopBits=stopBits SleepTime=sendInterval DeltaSerialType=deviceType",
                Group = DeltaGroup, Var = DeltaVar, Alarm = DeltaAlarm } },
            { "KeyenceSerialCFG", new Dialect { Root = "DeviceGroups", Device = "DeviceGroups Location=150", Sep = "|", Node = Ser, Group = Grp, Var = Var } },

            { "BeckhoffCFG", new Dialect { Root = "Root", Device = "Node Type=130", Tree = true, Node = Eth, Group = "Name Description IsActive", Var = TagVar } },
            { "ABCIPCFG", new Dialect { Root = "Device", Device = "ABCIP Protocol=170", Sep = ".", Tree = true, NestedInGroup = true, Node = Eth + " Slot",
                Group = "Name Description IsActive", Var = TagVar } },
            { "OmronCIPCFG", new Dialect { Root = "DRIVERCFG", Device = "DEVICE DEVPROTOCOLTYPE=160", Sep = ".", Tree = true, NestedInGroup = true,
                Node = "Name=DEVNAME Description=DEVDESC IpAddress=DEVIP Port=DEVPORT Slot=IPSEGMENT IsActive=ENABLE ConnectTimeOut=DEVCONNECT ReConnectTime=DEVRECONNECTCYC MaxErrorTimes=DEVFAILED",
                Group = "Name=DEVGRPNAME Description=DEVGRPDESC IsActive=ENABLE",
                Var = "Name=DEVVARNAME Description=DEVVARDESC VarAddress=DEVVARADDR VarType=DEVVARTYPE Scale=DEVVARCIF Offset=DEVVARCOF AccessProperty=DEVVARREADWRITE",
                Alarm = LevelAlarm("AlarmEnable=DEVVARALARM ArchiveEnable=DEVVARARCHIVE SetLimitEnable=DEVVARSETLIMIT AlarmType=DEVVARALARMTYPE " +
                    "DiscreteAlarmType=DEVVARALARMDISCRETETYPE DiscreteAlarmPriority=DEVVARALARMDISCRETEPRIO DiscreteAlarmNote=DEVVARALARMDISCRETENOTE " +
                    "ArchivePeriod=DEVVARARCHIVEPERIOD SetLimitMax=DEVVARSETMAX SetLimitMin=DEVVARSETMIN",
                    (l, p) => "DEVVARALARM" + CipLevel[l] + (p == "Enable" ? "TYPE" : p == "Value" ? "" : p == "Priority" ? "PRIO" : "NOTE")) } },
        };

        static readonly string[] Flags = { "AlarmEnable", "ArchiveEnable", "SetLimitEnable" };

        static IEnumerable<(string prop, string attr)> Pairs(string list)
        {
            return list.Split(' ').Select(x => x.Split('=')).Select(x => (x[0], x.Length > 1 ? x[1] : x[0]));
        }

        static string Attr(string list, string prop)
        {
            return Pairs(list).First(p => p.prop == prop).attr;
        }

        static object Member(object o, string name)
        {
            Type t = o.GetType();
            PropertyInfo p = t.GetProperty(name);
            return p != null ? p.GetValue(o) : t.GetField(name).GetValue(o);
        }

        static Type Member(Type t, string name)
        {
            return t.GetProperty(name)?.PropertyType ?? t.GetField(name).FieldType;
        }

        int n;

        // a value of the property's type that no other attribute in the file has
        string Value(Type t)
        {
            n++;
            if (t == typeof(string)) return "s" + n;
            if (t == typeof(bool)) return n % 2 == 0 ? "True" : "False";
            if (t == typeof(byte)) return (n % 256).ToString();
            if (t.IsEnum) return Enum.GetNames(t)[n % Enum.GetNames(t).Length];
            return n.ToString();
        }

        XElement Element(string name, Type type, string list, params object[] content)
        {
            var e = new XElement(name, content);
            foreach (var (prop, attr) in Pairs(list))
                e.SetAttributeValue(attr, Value(Member(type, prop)));
            return e;
        }

        XElement Variable(Dialect d, Type type, bool alarm, params object[] nested)
        {
            XElement v = Element("Tag", type, d.Var, nested);
            foreach (var (prop, attr) in Pairs(d.Alarm))
                if (Flags.Contains(prop)) v.SetAttributeValue(attr, alarm.ToString());
                else if (alarm) v.SetAttributeValue(attr, Value(typeof(AlarmEnitity).GetProperty(prop).PropertyType));
            return v;
        }

        XDocument Sample(Dialect d, Type nodeType)
        {
            Type groupType = Member(nodeType, "DeviceGroupList").GetGenericArguments()[0];
            Type varType = Member(groupType, "varList").GetGenericArguments()[0];
            string[] device = d.Device.Split(' ', '=');
            var groups = Enumerable.Range(0, 2).Select(g => Element("DeviceGroup", groupType, d.Group, new XComment("c"),
                Variable(d, varType, g == 0, d.Tree && g == 0 ? new object[] { new XComment("c"), Variable(d, varType, true) } : new XElement[0]),
                Variable(d, varType, false)));
            XElement node = Element(device[0], nodeType, d.Node, new XAttribute(device[1], device[2]), new XComment("c"), groups);
            return new XDocument(new XElement(d.Root, new XComment("c"), new XElement("List", new XComment("c"), node, new XElement(device[0], new XAttribute(device[1], "0")))));
        }

        static void AssertCarried(object o, XElement e, string list)
        {
            foreach (var (prop, attr) in Pairs(list))
                Assert.True(e.Attribute(attr).Value == Convert.ToString(Member(o, prop)), $"{o.GetType().Name}.{prop} <- {attr}");
        }

        void AssertVariable(Dialect d, object v, XElement e, string deviceName, object group)
        {
            AssertCarried(v, e, d.Var);
            // a variable with the three flags off has no other alarm attribute
            bool alarm = bool.Parse(e.Attribute(Attr(d.Alarm, "AlarmEnable")).Value);
            AssertCarried(Member(v, "Alarm"), e, alarm ? d.Alarm : string.Join(" ", d.Alarm.Split(' ').Where(x => Flags.Contains(x.Split('=')[0]))));
            Assert.Equal(d.Sep == null ? null : deviceName + d.Sep + Member(v, "Name"), Member(v, "FullName"));
            if (v.GetType().GetProperty("GroupID") != null) Assert.Equal(Member(group, "SlaveID"), Member(v, "GroupID"));
            if (d.Tree) AssertList(Member(v, "varList"), e.Elements(), (c, ce) => AssertVariable(d, c, ce, deviceName, group));
        }

        static void AssertList(object list, IEnumerable<XElement> elements, Action<object, XElement> check)
        {
            var items = ((IEnumerable)list).Cast<object>().ToList();
            Assert.Equal(elements.Count(), items.Count);
            foreach (var (item, e) in items.Zip(elements, (i, e) => (i, e))) check(item, e);
        }

        [Theory]
        [InlineData("MelsecCFG")]
        [InlineData("OmronCFG")]
        [InlineData("KeyenceCFG")]
        [InlineData("SiemensCFG")]
        [InlineData("DeltaEthernetCFG")]
        public void LoadsEthernetPlcFile(string loader) { LoadsEveryAttribute(loader); }

        [Theory]
        [InlineData("FXSerialCFG")]
        [InlineData("HostlinkCFG")]
        [InlineData("MewtocolCFG")]
        [InlineData("FXLinkCFG")]
        [InlineData("SiemensPPICFG")]
        [InlineData("XinjeXCCFG")]
        [InlineData("InovanceCFG")]
        [InlineData("DeltaSerialCFG")]
        [InlineData("KeyenceSerialCFG")]
        public void LoadsSerialPlcFile(string loader) { LoadsEveryAttribute(loader); }

        [Theory]
        [InlineData("BeckhoffCFG")]
        [InlineData("ABCIPCFG")]
        [InlineData("OmronCIPCFG")]
        public void LoadsTagTreeFile(string loader) { LoadsEveryAttribute(loader); }

        void LoadsEveryAttribute(string loader)
        {
            Dialect d = Dialects[loader];
            MethodInfo load = typeof(XMLCFG).Assembly.GetType("lanvoTra." + loader).GetMethod("LoadXmlFile");
            XDocument doc = Sample(d, load.ReturnType.GetGenericArguments()[0]);
            var nodes = (IList)Load(load, doc);

            XElement device = doc.Root.Element("List").Elements().First();
            object node = Assert.Single(nodes);
            AssertCarried(node, device, d.Node);
            AssertList(Member(node, "DeviceGroupList"), device.Elements(), (g, ge) =>
            {
                AssertCarried(g, ge, d.Group);
                var vars = d.NestedInGroup ? ge.Descendants() : ge.Elements();
                AssertList(Member(g, "varList"), vars, (v, ve) => AssertVariable(d, v, ve, (string)Member(node, "Name"), g));
                if (d.NestedInGroup)
                {
                    var leaves = vars.Where(e => !e.HasElements).ToList();
                    AssertList(Member(g, "VariableList"), leaves, (v, ve) => Assert.Equal(ve.Attribute(Attr(d.Var, "Name")).Value, Member(v, "Name")));
                    Assert.Equal(leaves.Select(e => e.Attribute(Attr(d.Var, "VarAddress")).Value), (IEnumerable<string>)Member(g, "VarNameList"));
                }
            });
        }

        [Theory]
        [InlineData("MelsecCFG")]
        [InlineData("OmronCFG")]
        [InlineData("KeyenceCFG")]
        [InlineData("SiemensCFG")]
        [InlineData("DeltaEthernetCFG")]
        [InlineData("FXSerialCFG")]
        [InlineData("HostlinkCFG")]
        [InlineData("MewtocolCFG")]
        [InlineData("FXLinkCFG")]
        [InlineData("SiemensPPICFG")]
        [InlineData("XinjeXCCFG")]
        [InlineData("InovanceCFG")]
        [InlineData("DeltaSerialCFG")]
        [InlineData("KeyenceSerialCFG")]
        [InlineData("BeckhoffCFG")]
        [InlineData("ABCIPCFG")]
        [InlineData("OmronCIPCFG")]
        public void UnparsableSetLimitRaises(string loader)
        {
            Dialect d = Dialects[loader];
            MethodInfo load = typeof(XMLCFG).Assembly.GetType("lanvoTra." + loader).GetMethod("LoadXmlFile");
            XDocument doc = Sample(d, load.ReturnType.GetGenericArguments()[0]);
            doc.Descendants("Tag").First().SetAttributeValue(Attr(d.Alarm, "SetLimitMin"), "x");
            Assert.Throws<FormatException>(() => Load(load, doc));
        }

        static object Load(MethodInfo load, XDocument doc)
        {
            string path = Path.GetTempFileName();
            try
            {
                doc.Save(path);
                return load.Invoke(null, new object[] { path });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
