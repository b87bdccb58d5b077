using System;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Devices;
using pelroNex;
using pelroNex.PLC;
using Xunit;

namespace Tests
{
    /// <summary>Keyence KV clients against the Keyence upper-link stand-in (TCP and pty) and the MC stand-in.</summary>
    public class KeyenceTests : IDisposable
    {
        readonly KeyenceDevice device = new KeyenceDevice();
        readonly McDevice mc = new McDevice();

        public void Dispose()
        {
            device.Dispose();
            mc.Dispose();
        }

        delegate bool Reader<T>(string address, ref T value);

        static void RoundTrip<T>(Func<string, T, bool> write, Reader<T> read, string address, params T[] values)
        {
            foreach (T v in values)
            {
                T got = default(T);
                Assert.True(write(address, v), address + " write " + v);
                Assert.True(read(address, ref got), address + " read");
                Assert.Equal(v, got);
            }
        }

        Keyence Open(KeyenceProtocolType type)
        {
            var plc = new Keyence(type) { ConnectTimeOut = 10000 };
            // ~500 ms reply deadline instead of ~50 ms and a longer connect wait, as tests run in parallel; the facade keeps its client private
            object client = typeof(Keyence).GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Select(f => f.GetValue(plc)).Single(c => c is MelsecMC || c is KeyenceLink);
            client.GetType().GetProperty("WaitTimes").SetValue(client, 100);
            Assert.True(plc.Connect("127.0.0.1", type == KeyenceProtocolType.KeyenceLink ? device.ServeTcp() : mc.Port));
            return plc;
        }

        [Theory]
        [InlineData(KeyenceProtocolType.KeyenceLink)]
        [InlineData(KeyenceProtocolType.KeyenceMCBinary)]
        [InlineData(KeyenceProtocolType.KeyenceMCASCII)]
        public void Values_read_back(KeyenceProtocolType type)
        {
            Keyence plc = Open(type);
            RoundTrip((a, v) => plc.Write(a, v), plc.Readbool, "MR100", true, false);
            RoundTrip((a, v) => plc.Write(a, v), plc.Readbool, "CR1015", true, false);
            RoundTrip<short>(plc.Write, plc.Readshort, "DM100", -2);
            RoundTrip<short>(plc.Write, plc.Readshort, "W1A", short.MinValue);
            RoundTrip<short>(plc.Write, plc.Readshort, "WA0", 7);
            RoundTrip<ushort>(plc.Write, plc.Readushort, "DM101", 65535);
            RoundTrip<int>(plc.Write, plc.Readint, "DM102", -100000);
            RoundTrip<uint>(plc.Write, plc.Readuint, "DM104", 4000000000);
            RoundTrip<float>(plc.Write, plc.Readfloat, "DM106", -3.25f);
            RoundTrip<long>(plc.Write, plc.Readlong, "DM110", -5000000000);
            RoundTrip<ulong>(plc.Write, plc.Readulong, "DM120", ulong.MaxValue);
            RoundTrip<double>(plc.Write, plc.Readdouble, "DM130", 2.5E+100);
            string got = null;
            Assert.True(plc.Write("DM300", "PLC1"));
            Assert.True(plc.Readstring("DM300", 2, ref got));
            Assert.Equal("PLC1", got);
            ushort word = 0;
            Assert.True(plc.Write("DM400", (ushort)1));
            Assert.True(plc.Write("DM400.A", true, true));
            Assert.True(plc.Readushort("DM400", ref word));
            Assert.Equal(0x401, word);
        }

        [Theory]
        [InlineData(KeyenceProtocolType.KeyenceLink)]
        [InlineData(KeyenceProtocolType.KeyenceMCBinary)] // MC ASCII parses addresses the same way (KeyenceAnalysisAddress)
        public void Unknown_device_fails(KeyenceProtocolType type)
        {
            Keyence plc = Open(type);
            short value = 0;
            Assert.False(plc.Write("QQ100", (short)1));
            Assert.False(plc.Readshort("QQ100", ref value));
        }

        [Fact]
        public void Serial_connects_reads_back_and_runs()
        {
            device.Station = 1;
            var plc = new KeyenceSerial { StationId = 1 };
            Assert.True(plc.Connect(9600, device.ServePty(), 8, Parity.None, StopBits.One));
            Assert.True(device.Connected);
            RoundTrip((a, v) => plc.Write(a, v), plc.Readbool, "MR100", true, false);
            RoundTrip((a, v) => plc.Write(a, v), plc.Readbool, "LR1015", true, false);
            RoundTrip<short>(plc.Write, plc.Readshort, "DM100", -2);
            RoundTrip<short>(plc.Write, plc.Readshort, "W1A", short.MinValue);
            RoundTrip<ushort>(plc.Write, plc.Readushort, "DM101", 65535);
            RoundTrip<int>(plc.Write, plc.Readint, "DM102", -100000);
            RoundTrip<uint>(plc.Write, plc.Readuint, "DM104", 4000000000);
            RoundTrip<float>(plc.Write, plc.Readfloat, "DM106", -3.25f);
            RoundTrip<long>(plc.Write, plc.Readlong, "DM110", -5000000000);
            RoundTrip<ulong>(plc.Write, plc.Readulong, "DM120", ulong.MaxValue);
            RoundTrip<double>(plc.Write, plc.Readdouble, "DM130", 2.5E+100);
            string got = null;
            Assert.True(plc.Write("DM300", "PLC1"));
            Assert.True(plc.Readstring("DM300", 2, ref got));
            Assert.Equal("PLC1", got);
            Assert.True(plc.StopPLC());
            Assert.False(plc.GetPLCState());
            Assert.True(plc.StartPLC());
            Assert.True(plc.GetPLCState());
            plc.DisConnect();
            Assert.False(device.Connected);
        }

        [Fact]
        public void Link_sets_resets_runs_and_stops()
        {
            var link = new KeyenceLink { WaitTimes = 100, ConnectTimeOut = 10000 };
            Assert.True(link.Connect("127.0.0.1", device.ServeTcp()));
            bool[] bits = null;
            Assert.True(link.SetBool("MR1014", 3));
            Assert.True(link.RstBool("MR1015"));
            Assert.True(link.Readbool("MR1014", 4, ref bits));
            Assert.Equal(new[] { true, false, true, false }, bits);
            Assert.True(link.StopPLC());
            Assert.False(link.GetPLCState());
            Assert.True(link.StartPLC());
            Assert.True(link.GetPLCState());
        }

        [Fact]
        public void Link_read_without_a_reply_fails()
        {
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            var link = new KeyenceLink { WaitTimes = 5 };
            Assert.True(link.Connect("127.0.0.1", ((IPEndPoint)silent.LocalEndpoint).Port));
            short value = 0;
            Assert.False(link.Readshort("DM100", ref value));
            silent.Stop();
        }
    }
}
