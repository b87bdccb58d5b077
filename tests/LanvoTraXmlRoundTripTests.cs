using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using lanvoTra;
using lanvoTra.Node.NodeBase;
using Xunit;

namespace Tests
{
    public class LanvoTraXmlRoundTripTests
    {
        static readonly string[] Names =
        {
            "ModbusRTUVariable", "ModbusTCPVariable", "ModbusASCIIVariable", "ModbusUDPVariable", "ModbusASCIIOverTCPVariable",
            "ModbusRTUOverTCPVariable", "ModbusASCIIOverUDPVariable", "ModbusRTUOverUDPVariable", "ModbusTCPServerVariable",
            "OPCUAServerVariable", "MelsecVariable", "SiemensVariable", "SiemensPPIVariable", "XinjeXCVariable", "InovanceVariable",
            "DeltaEthernetVariable", "DeltaSerialVariable", "OmronHostlinkVariable", "MewtocolVariable", "FXLinkVariable",
            "OmronCIPVariable", "ABCIPVariable", "BeckhoffVariable", "OPCDAVariable", "OPCUAVariable",
            "ModbusRTUGroup", "ModbusTCPGroup", "ModbusASCIIGroup", "ModbusASCIIOverUDPGroup", "ModbusRTUOverTCPGroup",
            "ModbusTCPServerGroup", "FXLinkDeviceGroup", "OmronCIPDeviceGroup", "XinjeXCDeviceGroup", "NodeOPCDA",
        };

        public static IEnumerable<object[]> Classes => Names.Select(n => new object[] { n });
        public static IEnumerable<object[]> ClassesAndAlarm => Names.SelectMany(n => Alarm(New(n)) == null ? new[] { new object[] { n, false } } : new[] { new object[] { n, false }, new object[] { n, true } });

        static NodeClass New(string name) =>
            (NodeClass)Activator.CreateInstance(typeof(NodeClass).Assembly.GetTypes().Single(t => t.Name == name));

        static AlarmEnitity Alarm(object o) => (AlarmEnitity)o.GetType().GetField("Alarm")?.GetValue(o);

        // another value of the property's type than the current one, distinct for each i
        static object Other(Type t, object current, int i)
        {
            if (t == typeof(bool)) return !(bool)current;
            if (t.IsEnum)
            {
                Array values = Enum.GetValues(t);
                return values.GetValue((Array.IndexOf(values, current) + 1) % values.Length);
            }
            object v = Number(t, 100 + i);
            return v.Equals(current) ? Number(t, 200 + i) : v;
        }

        static object Number(Type t, int n) =>
            t == typeof(string) || t == typeof(object) ? n.ToString() : t == typeof(float) ? n + 0.5f : Convert.ChangeType(n, t);

        static IEnumerable<PropertyInfo> Settable(Type t) => t.GetProperties().Where(p => p.GetSetMethod() != null &&
            (p.PropertyType == typeof(string) || p.PropertyType == typeof(object) || p.PropertyType.IsEnum || p.PropertyType.IsPrimitive));

        static void Set(object o, PropertyInfo p, int i) => p.SetValue(o, Other(p.PropertyType, p.GetValue(o), i));

        // the properties the class writes to its XML: changing one changes the saved element
        static List<PropertyInfo> Saved(string name) => Settable(New(name).GetType()).Where(p =>
        {
            NodeClass o = New(name);
            string before = o.ToXmlElement().ToString();
            Set(o, p, 0);
            return o.ToXmlElement().ToString() != before;
        }).ToList();

        static NodeClass Changed(string name, IEnumerable<PropertyInfo> properties, bool alarm)
        {
            NodeClass o = New(name);
            int i = 0;
            foreach (var p in properties) Set(o, p, i++);
            // 报警、归档、设限全部启用, 模拟量报警, 各值互不相同
            if (alarm && Alarm(o) != null)
                foreach (var p in typeof(AlarmEnitity).GetProperties()) Set(Alarm(o), p, 800 + i++);
            return o;
        }

        static void AssertRoundTrip(NodeClass a, List<PropertyInfo> saved)
        {
            NodeClass b = New(a.GetType().Name);
            b.LoadByXmlElement(a.ToXmlElement());
            foreach (var p in saved)
                Assert.True(Equals(p.GetValue(a), p.GetValue(b)), $"{a.GetType().Name}.{p.Name}: {p.GetValue(b)}, saved {p.GetValue(a)}");
            if (Alarm(a) != null)
                foreach (var p in typeof(AlarmEnitity).GetProperties())
                    Assert.True(Equals(p.GetValue(Alarm(a)), p.GetValue(Alarm(b))), $"{a.GetType().Name}.Alarm.{p.Name}: {p.GetValue(Alarm(b))}, saved {p.GetValue(Alarm(a))}");
        }

        // run-time values and what the loaders fill in, not part of the saved configuration
        static readonly string[] NotSaved = { "Value", "NodeType", "NodeHead", "FullName", "GroupID", "GroupHandle", "ClientHandle", "TimeStamp", "CommRate", "IsConnected", "OPCType" };

        [Theory]
        [MemberData(nameof(ClassesAndAlarm))]
        public void SavesAndLoadsBackAnEqualObject(string name, bool alarm)
        {
            List<PropertyInfo> saved = Saved(name);
            // every configuration property is saved (the device groups' VarAddress is unused)
            var unsaved = Settable(New(name).GetType()).Select(p => p.Name).Except(saved.Select(p => p.Name)).Except(NotSaved);
            Assert.DoesNotContain(unsaved, p => !(name.EndsWith("Group") && p == "VarAddress"));
            AssertRoundTrip(Changed(name, saved, alarm), saved);
        }

        // a new object whose address, scale or description were never set: a missing attribute loads as null
        [Theory]
        [MemberData(nameof(Classes))]
        public void SavesAndLoadsBackANewObject(string name) => AssertRoundTrip(New(name), Saved(name));

        static string[] Values(NodeClass o) => o.GetNodeClassRenders().Select(r => r.Value).ToArray();

        [Theory]
        [MemberData(nameof(Classes))]
        public void RendersListTheRightRows(string name)
        {
            NodeClass o = Changed(name, Settable(New(name).GetType()), false);
            var rows = o.GetNodeClassRenders();
            // VarType and Value rows are not labelled as another property
            foreach (string p in new[] { "VarType", "Value" }.Where(p => o.GetType().GetProperty(p) != null))
            {
                string label = rows.Single(r => r.Value == o.GetType().GetProperty(p).GetValue(o).ToString()).Label;
                Assert.False(new[] { "倍率", "比例", "偏移", "地址", "时间" }.Any(label.Contains), $"{name}.{p} row labelled {label}");
            }

            AlarmEnitity a = Alarm(o);
            if (a == null) return;
            int i = 0;
            foreach (var p in typeof(AlarmEnitity).GetProperties()) Set(a, p, 800 + i++);
            string[] analog = { a.LoLoAlarmNote, a.LowAlarmNote, a.HighAlarmNote, a.HiHiAlarmNote }, limits = { a.SetLimitMax.ToString(), a.SetLimitMin.ToString() };
            // everything off: no alarm, archive or limit rows
            a.AlarmEnable = a.ArchiveEnable = a.SetLimitEnable = false;
            string[] off = Values(o);
            Assert.Empty(off.Intersect(analog.Concat(limits).Append(a.DiscreteAlarmNote)));
            // alarm on, 模拟量 (AlarmType true): the LoLo..HiHi rows, no discrete row or wording
            a.AlarmEnable = true;
            string[] on = Values(o);
            Assert.Equal(analog, on.Intersect(analog));
            Assert.DoesNotContain(a.DiscreteAlarmNote, on);
            Assert.DoesNotContain(on, v => v != null && new[] { "离散", "数字量", "开关量" }.Any(v.Contains));
            // 离散量: the discrete rows, no analog rows or wording
            a.AlarmType = false;
            on = Values(o);
            Assert.Contains(a.DiscreteAlarmNote, on);
            Assert.Empty(on.Intersect(analog.Concat(limits)));
            Assert.DoesNotContain(on, v => v != null && new[] { "模拟", "限值", "限制" }.Any(v.Contains));
            // archive alone adds rows; set-limit alone adds the limits
            a.AlarmEnable = false;
            a.ArchiveEnable = true;
            Assert.True(Values(o).Length > off.Length, $"{name}: no archive rows");
            Assert.Empty(Values(o).Intersect(analog.Concat(limits).Append(a.DiscreteAlarmNote)));
            a.ArchiveEnable = false;
            a.SetLimitEnable = true;
            Assert.Equal(limits, Values(o).Intersect(limits));
        }
    }
}
