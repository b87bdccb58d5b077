using System;
using System.IO.Ports;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Devices;
using selrovo.cn.BMSControl;
using selrovo.cn.BMSPro;
using Xunit;

namespace Tests
{
    // BMS Pro's 0x1D poll, its display and the 0x71 clock frame, against the BMS stand-in on a pseudo-terminal
    [Collection("BmsApp")]
    public class BmsSerialTests
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        internal static object Get(object o, string field) => o.GetType().GetField(field, Any).GetValue(o);
        internal static string Text(object o, string control) => ((Control)Get(o, control)).Text;
        internal static object Call(object o, string method, params object[] args) => o.GetType().GetMethod(method, Any).Invoke(o, args);
        internal static void SetStatic(string property, object value) => typeof(Intervening_Variable).GetProperty(property).SetValue(null, value);

        /// <summary>The main screen as the program builds it: BmsTabar (status label, progress line), then BmsMain.</summary>
        internal static BmsMain NewMain()
        {
            new BmsTabar();
            SetStatic("IsChinese", true);
            SetStatic("CommType", 1);
            var main = new BmsMain();
            var handle = ((Control)Get(main, "pnl_Voltage")).Handle;   // tiles are added through pnl_Voltage.Invoke
            main.msg[1] = DateTime.Now.ToString();
            return main;
        }

        static SerialPort Open(BmsDevice dev)
        {
            var port = new SerialPort(dev.ServePty(), 9600);
            port.Open();
            Intervening_Variable.com_serialport = port;
            return port;
        }

        [Fact]
        public void PollShowsTheDevicesValues()
        {
            using (var dev = new BmsDevice())
            using (Open(dev))
            {
                var main = NewMain();
                Call(main, "getDataCmd", (byte)0x1D);

                Assert.Equal(dev.Cells.Sum() / 1000f + " V", Text(main, "lbl_TotalVoltage"));
                Assert.Equal("-12.5 A", Text(main, "lbl_TotalCurrent"));
                Assert.Equal("80%", Text(main, "label15"));
                Assert.Equal("384分钟", Text(main, "label11"));
                Assert.Equal(new[] { "31 ℃", "Mos", "24 ℃", "T3" }, new[] { "label72", "label78", "label75", "label76" }.Select(l => Text(main, l)));
                Assert.Equal(new[] { "3.325 V", "No.14", "3.287 V", "No.5", "38mV" }, new[] { "lab_h", "label12", "label44", "label9", "label86" }.Select(l => Text(main, l)));
                var tiles = (System.Collections.Generic.List<CellVoltage>)Get(main, "celvg");
                Assert.Equal(16, tiles.Count);
                Assert.Equal(1, tiles[13].CellVolColor);
                Assert.Equal(2, tiles[4].CellVolColor);

                dev.Apply("cell 2 3400");
                Call(main, "getDataCmd", (byte)0x1D);
                Assert.Equal("3.4 V", Text(main, "lab_h"));
                Assert.Equal("No.2", Text(main, "label12"));

                dev.Apply("cells 6");
                dev.Apply("cell 6 3280");
                Call(main, "getDataCmd", (byte)0x1D);
                Assert.Equal(6, tiles.Count);
                Assert.Equal(dev.Cells.Sum() / 1000f + " V", Text(main, "lbl_TotalVoltage"));
                Assert.Equal(new[] { "3.4 V", "No.2", "3.28 V", "No.6" }, new[] { "lab_h", "label12", "label44", "label9" }.Select(l => Text(main, l)));
            }
        }

        [Fact]
        public void CellCountChangesStillParse()
        {
            var dev = new BmsDevice();
            var main = NewMain();
            foreach (int cells in new[] { 8, 16, 0 })
            {
                dev.Apply("cells " + cells);
                dev.Apply("cycles " + (cells + 1));
                Call(main, "ReceviData", dev.Answer(Intervening_Variable.getParmas(0x1D)));
                Assert.Equal(cells + 1 + "", Text(main, "label67"));
                if (cells > 0)
                    Assert.Equal(cells, ((System.Collections.Generic.List<CellVoltage>)Get(main, "celvg")).Count);
            }
        }

        [Theory]
        [InlineData(43, 8, "三级放电高温")]
        [InlineData(11, 0x10, "一级热失控")]
        [InlineData(11, 0x11, "二级热失控")]
        [InlineData(13, 3, "放电过流1短路")]
        [InlineData(13, 2, "二级放电过流")]
        [InlineData(8, 0x21, "二级充电低温")]
        [InlineData(54, 0x12, "一级放电高温")]
        public void AlarmByteShowsItsText(int at, int value, string text)
        {
            var dev = new BmsDevice();
            dev.Apply("alarm " + at + " " + value);
            var main = NewMain();
            Call(main, "ReceviData", dev.Answer(Intervening_Variable.getParmas(0x1D)));
            Assert.Equal(text, Text(main, "textBox1").Trim().Replace(Environment.NewLine + Environment.NewLine, "|"));
        }

        [Theory]
        [InlineData(1, 0xD2)]
        [InlineData(3, 0xD6)]
        public void TimeFrameSetsTheClock(int type, int header)
        {
            using (var dev = new BmsDevice())
            using (Open(dev))
            {
                var main = NewMain();
                SetStatic("CommType", type);
                Call(main, "GetSytemTime");
                Assert.True(dev.ClockSet);
                Assert.InRange((dev.Clock - DateTime.Now).TotalSeconds, -3, 3);
                Assert.Equal(header, dev.LastRequest[1]);
                Assert.True((bool)Get(main, "Is_SettingTime"));
            }
        }
    }
}
