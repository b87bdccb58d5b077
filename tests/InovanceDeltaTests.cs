using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Text;
using Devices;
using pelroNex;
using pelroNex.Common;
using Xunit;

namespace Tests
{
    /// <summary>ModbusRtu on a pty: ModbusAscii's requests sent and answered as RTU frames with CRC-16.</summary>
    public class ModbusRtuTests : IDisposable
    {
        readonly ModbusDevice device = new ModbusDevice();
        readonly ModbusRtu client = new ModbusRtu { SleepTime = 20, ReceiveTimeOut = 1000 };

        public void Dispose()
        {
            client.DisConnect();
            device.Dispose();
        }

        void Connect(ModbusDevice.Framing framing)
        {
            Assert.True(client.Connect(9600, device.ServePty(framing), 8, Parity.None, StopBits.One));
        }

        [Fact]
        public void Writes_and_reads_back_in_RTU_frames()
        {
            Connect(ModbusDevice.Rtu);
            Assert.True(client.Write(1, "100", "-2", DataType.Short).IsSuccess);
            Assert.Equal(0xFFFE, device.HoldingRegisters[100]);
            Assert.Equal(new byte[] { 0xFF, 0xFE }, client.ReadKeepReg(1, 100, 1));
        }

        [Fact]
        public void A_reply_with_a_wrong_CRC_gives_null()
        {
            Connect(new ModbusDevice.Framing
            {
                FrameLength = ModbusDevice.Rtu.FrameLength,
                Answer = (d, f) => { byte[] r = ModbusDevice.Rtu.Answer(d, f); r[r.Length - 1] ^= 0xFF; return r; }
            });
            device.HoldingRegisters[100] = 7;
            Assert.Null(client.ReadKeepReg(1, 100, 1));
        }
    }

    /// <summary>Inovance over Modbus RTU on a pty, Delta over Modbus TCP and UDP, each against the Modbus device stand-in.</summary>
    public class InovanceDeltaTests : IDisposable
    {
        readonly ModbusDevice device = new ModbusDevice();
        InovanceModbus inovance;
        DeltaModbusEthernet delta;

        public void Dispose()
        {
            inovance?.DisConnect();
            delta?.DisConnect();
            device.Dispose();
        }

        void ConnectInovance()
        {
            inovance = new InovanceModbus { SleepTime = 10, ReceiveTimeOut = 1000 };
            Assert.True(inovance.Connect(9600, device.ServePty(ModbusDevice.Rtu), 8, Parity.None, StopBits.One));
        }

        void ConnectDelta(DeltaModbusEthernetType type)
        {
            delta = new DeltaModbusEthernet(type, 50);
            int port = type == DeltaModbusEthernetType.DeltaTCP ? device.ServeTcp(ModbusDevice.Mbap) : device.ServeUdp(ModbusDevice.Mbap);
            Assert.True(delta.Connect("127.0.0.1", port));
        }

        /// <summary>Two addresses of an area, two values of a type: each address gets both values in turn.</summary>
        public static readonly object[][] Inovance =
        {
            new object[] { "X7", "X17", DataType.Bool, "1", "False" },
            new object[] { "Y0", "Y21", DataType.Bool, "True", "0" },
            new object[] { "M5", "M8000", DataType.Bool, "1", "false" },
            new object[] { "S3", "S900", DataType.Bool, "true", "0" },
            new object[] { "T1", "T200", DataType.Bool, "1", "False" },
            new object[] { "C2", "C199", DataType.Bool, "TRUE", "0" },
            new object[] { "D500.3", "TR60.15", DataType.Bool, "1", "false" },
            new object[] { "D100", "D7000", DataType.Short, "-1234", "32767" },
            new object[] { "TR5", "TR250", DataType.UShort, "65535", "7" },
            new object[] { "CR3", "CR199", DataType.Int, "-100000", "2147483647" },
            new object[] { "D200", "D8000", DataType.UInt, "4000000000", "1" },
            new object[] { "TR10", "TR20", DataType.Float, "1.5", "-0.25" },
            new object[] { "CR10", "CR20", DataType.Long, "-5000000000", "72623859790382856" },
            new object[] { "D300", "D310", DataType.ULong, "18446744073709551615", "42" },
            new object[] { "TR30", "TR40", DataType.Double, "2.5E+100", "-0.125" },
            new object[] { "D400.0", "CR50.0", DataType.String, "ABCD", "PLC1" },
        };

        /// <summary>Delta's areas: S, Y, T, M, C coils; D (both ranges), TR, CR registers. X are inputs (own test).</summary>
        public static readonly object[][] Delta =
        {
            new object[] { "S3", "S1000", DataType.Bool, "1", "False" },
            new object[] { "Y0", "Y17", DataType.Bool, "True", "0" },
            new object[] { "T1", "T255", DataType.Bool, "1", "false" },
            new object[] { "M5", "M4095", DataType.Bool, "true", "0" },
            new object[] { "M1600", "C64", DataType.Bool, "1", "False" }, // M1536 and up are a block of their own
            new object[] { "C2", "C199", DataType.Bool, "1", "False" },
            new object[] { "D500.3", "TR60.15", DataType.Bool, "1", "false" },
            new object[] { "D100", "D5000", DataType.Short, "-1234", "32767" },
            new object[] { "TR5", "TR250", DataType.UShort, "65535", "7" },
            new object[] { "CR3", "CR190", DataType.Int, "-100000", "2147483647" },
            new object[] { "D200", "D8000", DataType.UInt, "4000000000", "1" },
            new object[] { "TR10", "TR20", DataType.Float, "1.5", "-0.25" },
            new object[] { "CR10", "CR20", DataType.Long, "-5000000000", "72623859790382856" },
            new object[] { "D300", "D9990", DataType.ULong, "18446744073709551615", "42" },
            new object[] { "TR30", "TR40", DataType.Double, "2.5E+100", "-0.125" },
            new object[] { "D400.0", "CR50.0", DataType.String, "ABCD", "PLC1" },
        };

        /// <summary>The address logic is the same over TCP and UDP: each row runs over one of them, in turn.</summary>
        public static IEnumerable<object[]> DeltaOverTcpOrUdp =>
            Delta.Select((row, i) => new object[] { i % 2 == 0 ? DeltaModbusEthernetType.DeltaTCP : DeltaModbusEthernetType.DeltaUDP }.Concat(row).ToArray());

        [Theory]
        [MemberData(nameof(Inovance))]
        public void Inovance_writes_and_reads_back_by_type(string a1, string a2, DataType type, string v1, string v2)
        {
            ConnectInovance();
            foreach (var (x, y) in new[] { (v1, v2), (v2, v1) })
            {
                Assert.True(inovance.Write(a1, x, type).IsSuccess);
                Assert.True(inovance.Write(a2, y, type).IsSuccess);
                Assert.Equal(Expected(type, x), ReadInovance(type, a1, x.Length));
                Assert.Equal(Expected(type, y), ReadInovance(type, a2, y.Length));
            }
        }

        [Theory]
        [MemberData(nameof(DeltaOverTcpOrUdp))]
        public void Delta_writes_and_reads_back_by_type(DeltaModbusEthernetType transport, string a1, string a2, DataType type, string v1, string v2)
        {
            ConnectDelta(transport);
            foreach (var (x, y) in new[] { (v1, v2), (v2, v1) })
            {
                Assert.True(delta.Write(a1, x, type).IsSuccess);
                Assert.True(delta.Write(a2, y, type).IsSuccess);
                Assert.Equal(Expected(type, x), ReadDelta(type, a1, x.Length));
                Assert.Equal(Expected(type, y), ReadDelta(type, a2, y.Length));
            }
        }

        [Fact]
        public void Delta_reads_X_inputs_and_writes_unicode_text()
        {
            ConnectDelta(DeltaModbusEthernetType.DeltaUDP);
            device.DiscreteInputs[0x400 + 7] = true; // X7; X17 (octal) stays off
            bool x7 = false, x17 = true;
            Assert.True(delta.Readbool("X7", ref x7) && delta.Readbool("X17", ref x17));
            Assert.True(x7);
            Assert.False(x17);

            Assert.True(delta.WriteUnicodeString("D600", "台达").IsSuccess);
            Assert.Equal("台达", Encoding.Unicode.GetString(delta.ReadBytes("D600", 2).Content));
        }

        [Theory]
        [InlineData("Q100")] // unknown prefix
        [InlineData("M9000")] // beyond the area
        [InlineData("X8")] // not octal
        public void Inovance_rejected_address_fails(string address)
        {
            ConnectInovance();
            short v = 0;
            Assert.False(inovance.Write(address, "5", DataType.Short).IsSuccess);
            Assert.False(inovance.Readshort(address, ref v));
        }

        [Theory]
        [InlineData(DeltaModbusEthernetType.DeltaTCP, "Q100")]
        [InlineData(DeltaModbusEthernetType.DeltaTCP, "D10000")]
        [InlineData(DeltaModbusEthernetType.DeltaUDP, "X8")]
        public void Delta_rejected_address_fails(DeltaModbusEthernetType transport, string address)
        {
            ConnectDelta(transport);
            short v = 0;
            Assert.False(delta.Write(address, "5", DataType.Short).IsSuccess);
            Assert.False(delta.Readshort(address, ref v));
        }

        static string Expected(DataType type, string value)
        {
            return type == DataType.Bool ? (value == "1" || value.ToLower() == "true").ToString() : value;
        }

        string ReadInovance(DataType type, string address, int length)
        {
            return Read(type, address, length, inovance.Readbool, inovance.Readushort, inovance.Readshort, inovance.Readint,
                inovance.Readuint, inovance.Readfloat, inovance.Readlong, inovance.Readulong, inovance.Readdouble, inovance.Readstring);
        }

        string ReadDelta(DataType type, string address, int length)
        {
            return Read(type, address, length, (string a, ref bool v, int _) => delta.Readbool(a, ref v), (string a, ref ushort v, int _) => delta.Readushort(a, ref v),
                (string a, ref short v, int _) => delta.Readshort(a, ref v), (string a, ref int v, int _) => delta.Readint(a, ref v),
                (string a, ref uint v, int _) => delta.Readuint(a, ref v), (string a, ref float v, int _) => delta.Readfloat(a, ref v),
                (string a, ref long v, int _) => delta.Readlong(a, ref v), (string a, ref ulong v, int _) => delta.Readulong(a, ref v),
                (string a, ref double v, int _) => delta.Readdouble(a, ref v), (string a, ushort n, ref string v, int _) => delta.Readstring(a, n, ref v));
        }

        delegate bool Reader<T>(string address, ref T value, int slave);
        delegate bool StringReader(string address, ushort length, ref string value, int slave);

        /// <summary>Reads with the client's own typed reader; a register bit "D500.3" is read as its register.</summary>
        static string Read(DataType type, string address, int length, Reader<bool> b, Reader<ushort> us, Reader<short> s, Reader<int> i,
            Reader<uint> ui, Reader<float> f, Reader<long> l, Reader<ulong> ul, Reader<double> d, StringReader str)
        {
            string[] parts = address.Split('.');
            switch (type)
            {
                case DataType.Bool:
                    if (parts.Length == 1) return Get(b, address);
                    return ((ushort.Parse(Get(us, parts[0])) >> int.Parse(parts[1]) & 1) == 1).ToString();
                case DataType.UShort: return Get(us, address);
                case DataType.Short: return Get(s, address);
                case DataType.Int: return Get(i, address);
                case DataType.UInt: return Get(ui, address);
                case DataType.Float: return Get(f, address);
                case DataType.Long: return Get(l, address);
                case DataType.ULong: return Get(ul, address);
                case DataType.Double: return Get(d, address);
                default:
                    string text = null;
                    Assert.True(str(parts[0], (ushort)(length / 2), ref text, 1));
                    return text;
            }
        }

        static string Get<T>(Reader<T> read, string address)
        {
            T value = default(T);
            Assert.True(read(address, ref value, 1));
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
