using System;
using System.Linq;
using System.Reflection;
using System.Text;
using Devices;
using pelroNex;
using pelroNex.Common;
using Xunit;

namespace Tests
{
    public class MelsecTests : IDisposable
    {
        readonly McDevice device = new McDevice();
        Melsec plc;

        Melsec Open(MelsecProtocolType protocol)
        {
            plc = new Melsec(protocol);
            // ~500 ms reply deadline instead of ~50 ms, as tests run in parallel; the facade keeps its client private
            typeof(Melsec).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Select(f => f.GetValue(plc)).OfType<MelsecMC>().Single().WaitTimes = 100;
            Assert.True(plc.Connect("127.0.0.1", device.Port));
            return plc;
        }

        public void Dispose()
        {
            plc?.DisConnect();
            device.Dispose();
        }

        [Theory]
        [InlineData(MelsecProtocolType.MCBinary)]
        [InlineData(MelsecProtocolType.MCASCII)]
        [InlineData(MelsecProtocolType.A1EBinary)]
        public void BitsAndWordsReadBackWhatWasWritten(MelsecProtocolType protocol)
        {
            var plc = Open(protocol);
            Assert.True(plc.Write("M10", true) && plc.Write("M11", true) && plc.Write("M11", false) && plc.Write("Y1F", true));
            Assert.Equal(new byte[] { 1, 0, 0, 0 }, plc.ReadBytes("M10", 4));
            bool bit = false;
            Assert.True(plc.Readbool("Y1F", ref bit) && bit);

            Assert.True(plc.Write("D100", (short)-2) && plc.Write("W1F", (ushort)0xABCD));
            short s = 0;
            ushort u = 0;
            Assert.True(plc.Readshort("D100", ref s) && plc.Readushort("W1F", ref u));
            Assert.Equal(-2, s);
            Assert.Equal(0xABCD, u);
        }

        [Theory]
        [InlineData(MelsecProtocolType.MCBinary)]
        [InlineData(MelsecProtocolType.MCASCII)]
        [InlineData(MelsecProtocolType.A1EBinary)]
        public void EveryValueTypeReadsBackWhatWasWritten(MelsecProtocolType protocol)
        {
            var plc = Open(protocol);
            var values = new[]
            {
                (DataType.Byte, "7"), (DataType.Short, "-1234"), (DataType.UShort, "65535"), (DataType.Int, "-100000"), (DataType.UInt, "4294967295"),
                (DataType.Long, "-5000000000"), (DataType.ULong, "18446744073709551615"), (DataType.Float, "-2.25"), (DataType.Double, "1E+300"),
            };
            for (int i = 0; i < values.Length; i++)
            {
                string address = "D" + (200 + 10 * i);
                Assert.True(plc.Write(address, values[i].Item2, values[i].Item1).IsSuccess, address);
                Assert.Equal(values[i].Item2, Read(plc, values[i].Item1, address));
            }
        }

        static string Read(Melsec plc, DataType type, string address)
        {
            short s = 0; ushort us = 0; int i = 0; uint ui = 0; long l = 0; ulong ul = 0; float f = 0; double d = 0;
            switch (type)
            {
                case DataType.Byte:
                case DataType.Short: return plc.Readshort(address, ref s) ? s.ToString() : null;
                case DataType.UShort: return plc.Readushort(address, ref us) ? us.ToString() : null;
                case DataType.Int: return plc.Readint(address, ref i) ? i.ToString() : null;
                case DataType.UInt: return plc.Readuint(address, ref ui) ? ui.ToString() : null;
                case DataType.Long: return plc.Readlong(address, ref l) ? l.ToString() : null;
                case DataType.ULong: return plc.Readulong(address, ref ul) ? ul.ToString() : null;
                case DataType.Float: return plc.Readfloat(address, ref f) ? f.ToString() : null;
                default: return plc.Readdouble(address, ref d) ? d.ToString() : null;
            }
        }

        [Theory]
        [InlineData(MelsecProtocolType.MCBinary)]
        [InlineData(MelsecProtocolType.MCASCII)]
        [InlineData(MelsecProtocolType.A1EBinary)]
        public void StringReadsBackInTheGivenEncoding(MelsecProtocolType protocol)
        {
            var plc = Open(protocol);
            string text = null;
            Assert.True(plc.Write("D400", "ABCD", Encoding.ASCII));
            Assert.True(plc.Readstring("D400", 2, ref text));
            Assert.Equal("ABCD", text);
            Assert.True(plc.Write("D410", "AB", Encoding.Unicode));
            Assert.Equal(new byte[] { 0x41, 0, 0x42, 0 }, plc.ReadBytes("D410", 2));
        }

        // the three protocols share one address parser (MelsecHelper.McAnalysisAddress)
        [Fact]
        public void UnknownDevicePrefixFails()
        {
            var plc = Open(MelsecProtocolType.MCBinary);
            short s = 0;
            Assert.False(plc.Write("Q100", "1", DataType.Short).IsSuccess);
            Assert.False(plc.Write("Q100", (short)1));
            Assert.False(plc.Readshort("Q100", ref s));
        }
    }
}
