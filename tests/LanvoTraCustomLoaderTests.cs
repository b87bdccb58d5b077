using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using lanvoTra;
using Xunit;

namespace Tests
{
    public class LanvoTraCustomLoaderTests
    {
        // one configuration dialect: root → wrapper → device element (kind attribute) → groups → variables
        class Dialect
        {
            public Func<string, IList> Load;
            public string Root, Device, Kind, Mine, Other, GroupList, Node, Group, FullName;
            public string Des = "Description", Archive = "Archive", VarType = "VarType='Float' ";
            public Dictionary<string, string> Renames = new Dictionary<string, string>();
        }

        const string Serial = "Paud='9600' StopBits='One' SleepTime='20' IsActive='True'";

        static readonly Dictionary<string, Dialect> Dialects = new Dictionary<string, Dialect>
        {
            ["ESD"] = new Dialect { Load = p => ESDCFG.LoadXmlFile(p), Root = "Configuration", Device = "NodeList", Kind = "Type", Mine = "100000", Other = "200000",
                GroupList = "CustomGroupList", FullName = "{0}_{2}", Group = "UpdateRate='500'",
                Node = "IpAddress='127.0.0.1' Port='502' ESDType='T1' MaxVoltage='72.5' MaxCurrent='1.5' IsActive='True'" },
            ["VD"] = new Dialect { Load = p => VDCFG.LoadXmlFile(p), Root = "Configuration", Device = "NodeList", Kind = "Type", Mine = "200000", Other = "100000",
                GroupList = "CustomGroupList", FullName = "{0}_{2}", Group = "UpdateRate='500'",
                Node = "IpAddress='127.0.0.1' Port='502' VDType='V2' IsActive='False'" },
            ["YD"] = new Dialect { Load = p => YDCFG.LoadXmlFile(p), Root = "MainNode", Device = "NodeRead", Kind = "DevType", Mine = "300000", Other = "90",
                GroupList = "CustomGroupList", FullName = "{1}.{2}", Des = "Des", Archive = "Record", VarType = "",
                Node = "SerialPort='COM3' PRT='Even' DataBits='8' " + Serial, Group = "IsActive='True' ModBusID='7' delay='300'",
                Renames = { ["Des"] = "Description", ["SerialPort"] = "PortNum", ["PRT"] = "Parity", ["ModBusID"] = "DevID", ["delay"] = "DelayTime",
                    ["RecordEnable"] = "ArchiveEnable", ["RecordPeriod"] = "ArchivePeriod" } },
            ["MT850H"] = new Dialect { Load = p => MT850HCFG.LoadXmlFile(p), Root = "NodeList", Device = "Node", Kind = "NodeType", Mine = "400000", Other = "100",
                GroupList = "CustomGroupList", FullName = "{0}.{2}", Group = "IsActive='False' DelayTime='300'",
                Node = "PortNum='COM3' Parity='Even' Databits='7' DataFormat='CDAB' " + Serial, Renames = { ["Databits"] = "DataBits" } },
            ["OPCDA"] = new Dialect { Load = p => OPCDACFG.LoadXmlFile(p), Root = "OPCDA", Device = "Node", Kind = "DataGatherMethod", Mine = "OPCDA", Other = "OPCUA",
                GroupList = "OPCDAGroupList", FullName = "{0}.{2}", Group = "UpdateRate='250'",
                Node = "ServerNode='localhost' ServerName='Demo.Server.1' OPCDAType='OPCDA自定义' CommType='订阅方式' IsActive='True' SleepTime='50'" },
            ["OPCUA"] = new Dialect { Load = p => OPCUACFG.LoadXmlFile(p), Root = "OPCUA", Device = "Node", Kind = "DataGatherMethod", Mine = "OPCUA", Other = "OPCDA",
                GroupList = "OPCUAGroupList", FullName = "{0}.{2}", Group = "ClientHandle='3' UpdateRate='250'",
                Node = "ServerURL='opc.tcp://127.0.0.1:4840' EndPoints='None' OPCUAType='Anonymous' CommType='同步方式' IsActive='True' SleepTime='50'" },
        };

        const string AlarmOn = "AlarmType='True' DiscreteAlarmType='True' DiscreteAlarmPriority='2' DiscreteAlarmNote='dn' " +
            "LoLoAlarmEnable='True' LoLoAlarmValue='1.5' LoLoAlarmPriority='1' LoLoAlarmNote='ll' LowAlarmEnable='False' LowAlarmValue='2.5' LowAlarmPriority='2' LowAlarmNote='lo' " +
            "HighAlarmEnable='True' HighAlarmValue='80.5' HighAlarmPriority='3' HighAlarmNote='hi' HiHiAlarmEnable='True' HiHiAlarmValue='90' HiHiAlarmPriority='4' HiHiAlarmNote='hh' ";

        static string Variable(Dialect d, string name, bool on) =>
            $"<V Name='{name}' {d.Des}='d{name}' VarAddress='12' {d.VarType}Scale='2' Offset='-1' AccessProperty='读写' " +
            $"AlarmEnable='{on}' {d.Archive}Enable='{on}' SetLimitEnable='{on}' " +
            (on ? AlarmOn + $"{d.Archive}Period='3661' SetLimitMax='100.5' SetLimitMin='-5'" : "") + "/>";

        static string Device(Dialect d, string name, string kind) =>
            $"<{d.Device} {d.Kind}='{kind}' Name='{name}' {d.Des}='d{name}' {d.Node}>" +
            string.Concat(new[] { "G1", "G2" }.Select(g => $"<G Name='{g}' {d.Des}='d{g}' {d.Group}>{Variable(d, g + "V1", false)}{Variable(d, g + "V2", true)}</G>")) +
            $"</{d.Device}>";

        static string Write(string xml)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, xml);
            return path;
        }

        static bool Has(object o, string name) => o.GetType().GetProperty(name) != null || o.GetType().GetField(name) != null;

        static object Get(object o, string name)
        {
            var p = o.GetType().GetProperty(name);
            return p != null ? p.GetValue(o) : o.GetType().GetField(name).GetValue(o);
        }

        // every attribute of the element (bar the kind) is on the object or its Alarm, with the same text
        static void AssertCarried(Dialect d, XElement e, object o)
        {
            foreach (var a in e.Attributes().Where(a => a.Name != d.Kind))
            {
                string name = d.Renames.TryGetValue(a.Name.LocalName, out var n) ? n : a.Name.LocalName;
                string value = Convert.ToString(Get(Has(o, name) ? o : Get(o, "Alarm"), name));
                Assert.True(a.Value == value, $"{o.GetType().Name}.{name}: '{value}', file '{a.Value}'");
            }
        }

        [Theory]
        [InlineData("ESD")]
        [InlineData("VD")]
        [InlineData("YD")]
        [InlineData("MT850H")]
        [InlineData("OPCDA")]
        [InlineData("OPCUA")]
        public void LoadsItsDevicesGroupsAndVariables(string dialect)
        {
            Dialect d = Dialects[dialect];
            string xml = $"<{d.Root}><W>{Device(d, "Other", d.Other)}{Device(d, "N1", d.Mine)}</W></{d.Root}>";
            IList nodes = d.Load(Write(xml));

            XElement device = XElement.Parse(xml).Elements().Single().Elements().Last();
            object node = Assert.Single(nodes);
            AssertCarried(d, device, node);
            var groups = (IList)Get(node, d.GroupList);
            Assert.Equal(2, groups.Count);
            foreach (var (ge, g) in device.Elements().Zip(groups.Cast<object>(), (ge, g) => (ge, g)))
            {
                AssertCarried(d, ge, g);
                var vars = (IList)Get(g, "varList");
                Assert.Equal(2, vars.Count);
                foreach (var (ve, v) in ge.Elements().Zip(vars.Cast<object>(), (ve, v) => (ve, v)))
                {
                    AssertCarried(d, ve, v);
                    Assert.Equal(string.Format(d.FullName, "N1", Get(g, "Name"), Get(v, "Name")), Get(v, "FullName"));
                    if (Has(v, "DeviceID")) Assert.Equal(Get(g, "DevID"), Get(v, "DeviceID"));
                }
            }
        }

        [Theory]
        [InlineData("ESD")]
        [InlineData("VD")]
        [InlineData("YD")]
        [InlineData("MT850H")]
        [InlineData("OPCDA")]
        [InlineData("OPCUA")]
        public void UnparsableAttributeRaises(string dialect)
        {
            Dialect d = Dialects[dialect];
            string xml = $"<{d.Root}><W>{Device(d, "N1", d.Mine)}</W></{d.Root}>".Replace("HighAlarmValue='80.5'", "HighAlarmValue='high'");
            Assert.Throws<FormatException>(() => d.Load(Write(xml)));
        }
    }
}
