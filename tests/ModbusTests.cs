using System;
using System.Globalization;
using System.IO.Ports;
using Devices;
using pelroNex;
using pelroNex.Common;
using Xunit;

namespace Tests
{
    /// <summary>The same jobs for every Modbus client, each against its own Modbus device stand-in.</summary>
    public abstract class ModbusClientTests : IDisposable
    {
        protected readonly ModbusDevice Device = new ModbusDevice();
        protected DataFormat Format = DataFormat.ABCD;

        protected abstract MelrotroResult Write(string address, string value, DataType type);
        protected abstract byte[] ReadOutputStatus(int address, int length);
        protected abstract byte[] ReadInputStatus(int address, int length);
        protected abstract byte[] ReadKeepReg(int address, int length);
        protected abstract byte[] ReadInputReg(int address, int length);
        protected abstract bool ForceMultiCoil(int address, bool[] value);

        public virtual void Dispose() => Device.Dispose();

        [Theory]
        [InlineData(DataType.Bool, "10", "1", "True")]
        [InlineData(DataType.Bool, "100.3", "true", "True")]
        [InlineData(DataType.Short, "100", "-2", "-2")]
        [InlineData(DataType.UShort, "100", "65535", "65535")]
        [InlineData(DataType.Int, "100", "-100000", "-100000")]
        [InlineData(DataType.UInt, "100", "4000000000", "4000000000")]
        [InlineData(DataType.Long, "100", "-5000000000", "-5000000000")]
        [InlineData(DataType.ULong, "100", "18446744073709551615", "18446744073709551615")]
        [InlineData(DataType.Float, "100", "-3.25", "-3.25")]
        [InlineData(DataType.Double, "100", "2.5E+100", "2.5E+100")]
        [InlineData(DataType.String, "100.0", "PLC1", "PLC1")]
        [InlineData(DataType.String, "100.0", "PLC", "PLC\0")]
        public void Write_by_type_reads_back(DataType type, string address, string value, string expected)
        {
            int reg = int.Parse(address.Split('.')[0]);
            if (type == DataType.Bool) // the device starts opposite to what is written
            {
                Device.Coils[reg] = expected != "True";
                Device.HoldingRegisters[reg] = (ushort)(expected == "True" ? 0 : 0xFFFF);
            }
            Assert.True(Write(address, value, type).IsSuccess);
            Assert.Equal(expected, ReadBack(type, address, reg, expected.Length));
        }

        string ReadBack(DataType type, string address, int reg, int length)
        {
            var c = CultureInfo.InvariantCulture;
            switch (type)
            {
                case DataType.Bool:
                    return address.Contains(".")
                        ? ((ShortLib.GetShortFromByteArray(ReadKeepReg(reg, 1), 0, Format) >> int.Parse(address.Split('.')[1]) & 1) == 1).ToString()
                        : ((ReadOutputStatus(reg, 1)[0] & 1) == 1).ToString();
                case DataType.Short: return ShortLib.GetShortFromByteArray(ReadKeepReg(reg, 1), 0, Format).ToString();
                case DataType.UShort: return UShortLib.GetUShortFromByteArray(ReadKeepReg(reg, 1), 0, Format).ToString();
                case DataType.Int: return IntLib.GetIntFromByteArray(ReadKeepReg(reg, 2), 0, Format).ToString();
                case DataType.UInt: return UIntLib.GetUIntFromByteArray(ReadKeepReg(reg, 2), 0, Format).ToString();
                case DataType.Long: return LongLib.GetLongFromByteArray(ReadKeepReg(reg, 4), 0, Format).ToString();
                case DataType.ULong: return ULongLib.GetULongFromByteArray(ReadKeepReg(reg, 4), 0, Format).ToString();
                case DataType.Float: return FloatLib.GetFloatFromByteArray(ReadKeepReg(reg, 2), 0, Format).ToString(c);
                case DataType.Double: return DoubleLib.GetDoubleFromByteArray(ReadKeepReg(reg, 4), 0, Format).ToString(c);
                default: return StringLib.GetStringFromByteArray(ReadKeepReg(reg, length / 2), 0, length);
            }
        }

        [Fact]
        public void Reads_inputs_and_writes_coils_from_device_state()
        {
            Device.DiscreteInputs[3] = Device.DiscreteInputs[9] = true;
            Device.InputRegisters[7] = 0xBEEF;
            Assert.Equal(new byte[] { 0x08, 0x02 }, ReadInputStatus(0, 10));
            Assert.Equal(new byte[] { 0xBE, 0xEF }, ReadInputReg(7, 1));

            Assert.True(ForceMultiCoil(20, new[] { true, false, true, true, false, false, false, false, true }));
            Assert.Equal(new[] { true, false, true, true, false, false, false, false, true }, new ArraySegment<bool>(Device.Coils, 20, 9));
            Assert.Equal(new byte[] { 0x0D, 0x01 }, ReadOutputStatus(20, 9));
        }

        [Fact]
        public void A_device_that_does_not_answer_gives_null_and_a_failed_write()
        {
            Device.Unit = 9; // another unit on the line: the device stays silent
            Assert.Null(ReadKeepReg(0, 1));
            Assert.False(Write("0", "5", DataType.Short).IsSuccess);
        }
    }

    public class ModbusTcpTests : ModbusClientTests
    {
        readonly ModbusTcp client = new ModbusTcp { WaitTimes = 50 }; // ~500 ms deadline: tests run in parallel

        public ModbusTcpTests()
        {
            Assert.True(client.Connect("127.0.0.1", Device.ServeTcp(ModbusDevice.Mbap).ToString()));
        }

        public override void Dispose()
        {
            client.DisConnect();
            base.Dispose();
        }

        protected override MelrotroResult Write(string a, string v, DataType t) => client.Write(a, v, t);
        protected override byte[] ReadOutputStatus(int a, int n) => client.ReadOutputStatus(a, n);
        protected override byte[] ReadInputStatus(int a, int n) => client.ReadInputStatus(a, n);
        protected override byte[] ReadKeepReg(int a, int n) => client.ReadKeepReg(a, n);
        protected override byte[] ReadInputReg(int a, int n) => client.ReadInputReg(a, n);
        protected override bool ForceMultiCoil(int a, bool[] v) => client.ForceMultiCoil(a, v);

        // register words the device holds: 32-bit 0x01020304, 64-bit 0x0102030405060708
        [Theory]
        [InlineData(DataFormat.ABCD, DataType.Int, "16909060", new ushort[] { 0x0102, 0x0304 })]
        [InlineData(DataFormat.BADC, DataType.Int, "16909060", new ushort[] { 0x0201, 0x0403 })]
        [InlineData(DataFormat.CDAB, DataType.Int, "16909060", new ushort[] { 0x0304, 0x0102 })]
        [InlineData(DataFormat.DCBA, DataType.Int, "16909060", new ushort[] { 0x0403, 0x0201 })]
        [InlineData(DataFormat.CDAB, DataType.Long, "72623859790382856", new ushort[] { 0x0708, 0x0506, 0x0304, 0x0102 })]
        [InlineData(DataFormat.DCBA, DataType.Short, "258", new ushort[] { 0x0201 })]
        public void DataFormat_lays_out_registers_and_reads_back(DataFormat format, DataType type, string value, ushort[] words)
        {
            client.DataFormat = Format = format;
            Assert.True(client.Write("40", value, type).IsSuccess);
            Assert.Equal(words, new ArraySegment<ushort>(Device.HoldingRegisters, 40, words.Length));
            Assert.Equal(value, type == DataType.Int ? IntLib.GetIntFromByteArray(client.ReadKeepReg(40, 2), 0, format).ToString()
                : type == DataType.Long ? LongLib.GetLongFromByteArray(client.ReadKeepReg(40, 4), 0, format).ToString()
                : ShortLib.GetShortFromByteArray(client.ReadKeepReg(40, 1), 0, format).ToString());
        }
    }

    public class ModbusUdpTests : ModbusClientTests
    {
        readonly ModbusUdp client;

        public ModbusUdpTests()
        {
            client = new ModbusUdp("127.0.0.1", Device.ServeUdp(ModbusDevice.Mbap)) { ReceiveTimeOut = 1000 };
        }

        protected override MelrotroResult Write(string a, string v, DataType t) => client.Write(a, v, t);
        protected override byte[] ReadOutputStatus(int a, int n) => client.ReadOutputStatus(a, n);
        protected override byte[] ReadInputStatus(int a, int n) => client.ReadInputStatus(a, n);
        protected override byte[] ReadKeepReg(int a, int n) => client.ReadKeepReg(a, n);
        protected override byte[] ReadInputReg(int a, int n) => client.ReadInputReg(a, n);
        protected override bool ForceMultiCoil(int a, bool[] v) => client.ForceMultiCoil(a, v);
    }

    public class ModbusAsciiTests : ModbusClientTests
    {
        readonly ModbusAscii client = new ModbusAscii { SleepTime = 20, ReceiveTimeOut = 1000 };

        public ModbusAsciiTests()
        {
            Assert.True(client.Connect(9600, Device.ServePty(ModbusDevice.Ascii), 8, Parity.None, StopBits.One));
        }

        public override void Dispose()
        {
            client.DisConnect();
            base.Dispose();
        }

        protected override MelrotroResult Write(string a, string v, DataType t) => client.Write(1, a, v, t);
        protected override byte[] ReadOutputStatus(int a, int n) => client.ReadOutputStatus(1, a, n);
        protected override byte[] ReadInputStatus(int a, int n) => client.ReadInputStatus(1, a, n);
        protected override byte[] ReadKeepReg(int a, int n) => client.ReadKeepReg(1, a, n);
        protected override byte[] ReadInputReg(int a, int n) => client.ReadInputReg(1, a, n);
        protected override bool ForceMultiCoil(int a, bool[] v) => client.ForceMultiCoil(1, a, v);
    }

    public class ModbusAsciiOverTcpTests : ModbusClientTests
    {
        readonly ModbusAsciiOverTCP client = new ModbusAsciiOverTCP { WaitTimes = 25 };

        public ModbusAsciiOverTcpTests()
        {
            Assert.True(client.Connect("127.0.0.1", Device.ServeTcp(ModbusDevice.Ascii).ToString()));
        }

        public override void Dispose()
        {
            client.DisConnect();
            base.Dispose();
        }

        protected override MelrotroResult Write(string a, string v, DataType t) => client.Write(1, a, v, t);
        protected override byte[] ReadOutputStatus(int a, int n) => client.ReadOutputStatus(1, a, n);
        protected override byte[] ReadInputStatus(int a, int n) => client.ReadInputStatus(1, a, n);
        protected override byte[] ReadKeepReg(int a, int n) => client.ReadKeepReg(1, a, n);
        protected override byte[] ReadInputReg(int a, int n) => client.ReadInputReg(1, a, n);
        protected override bool ForceMultiCoil(int a, bool[] v) => client.ForceMultiCoil(1, a, v);
    }

    public class ModbusAsciiOverUdpTests : ModbusClientTests
    {
        readonly ModbusAsciiOverUDP client;

        public ModbusAsciiOverUdpTests()
        {
            client = new ModbusAsciiOverUDP("127.0.0.1", Device.ServeUdp(ModbusDevice.Ascii)) { ReceiveTimeOut = 1000 };
        }

        protected override MelrotroResult Write(string a, string v, DataType t) => client.Write(1, a, v, t);
        protected override byte[] ReadOutputStatus(int a, int n) => client.ReadOutputStatus(1, a, n);
        protected override byte[] ReadInputStatus(int a, int n) => client.ReadInputStatus(1, a, n);
        protected override byte[] ReadKeepReg(int a, int n) => client.ReadKeepReg(1, a, n);
        protected override byte[] ReadInputReg(int a, int n) => client.ReadInputReg(1, a, n);
        protected override bool ForceMultiCoil(int a, bool[] v) => client.ForceMultiCoil(1, a, v);
    }
}
