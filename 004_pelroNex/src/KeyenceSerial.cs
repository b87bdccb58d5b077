/*
 * Drives a controller over a serial port using a text command set, where most requests end in "\r"
 * and every reply is read back as text. Connect opens the port and sends a handshake, and every
 * later call goes through SendAndReceive, which holds InteractiveLock so only one exchange uses
 * the shared port at a time. Typed reads build RD or RDS commands with a type suffix from
 * GetDataType and parse the space-separated decimal reply. Float, long, ulong and double are read
 * as raw 16-bit words through ReadBytes and rebuilt with DataFormat. Writes run the other way:
 * values become decimal text in a WRS command, wider types are split into shorts first, and a
 * reply starting with "OK" counts as success.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using pelroNex.Common;

#endregion

namespace pelroNex
{
    public class KeyenceSerial
    {
        /// <summary>
        /// The open port that every exchange uses; it stays null until Connect runs, and Connect
        /// replaces it each time.
        /// </summary>
        private SerialPort MyCom;

        /// <summary>
        /// Copied onto the port only inside Connect, so a change made while connected takes effect
        /// on the next Connect.
        /// </summary>
        public int ReadTimeOut { get; set; }

        public int WriteTimeOut { get; set; }

        private bool dtrEnable;

        /// <summary>
        /// Pushes the value straight onto an existing port and also stores it, so the next Connect
        /// applies it to the new port too.
        /// </summary>
        public bool DtrEnable
        {
            get { return dtrEnable; }
            set
            {
                if (MyCom != null) MyCom.DtrEnable = value;
                dtrEnable = value;
            }
        }

        private bool rtsEnable;

        /// <summary>
        /// Works the same way as DtrEnable: it applies now if a port exists and is reapplied on
        /// every Connect.
        /// </summary>
        public bool RtsEnable
        {
            get { return rtsEnable; }
            set
            {
                if (MyCom != null) MyCom.RtsEnable = value;
                rtsEnable = value;
            }
        }

        /// <summary>
        /// Used to decode reply bytes and to build the Connect and DisConnect commands;
        /// SerialPort.Write(string) encodes outgoing text with the port's own Encoding, not with
        /// this one.
        /// </summary>
        public Encoding encoding { get; set; }

        /// <summary>
        /// Milliseconds SendAndReceive waits for the first reply byte; once any byte has arrived,
        /// this limit no longer applies.
        /// </summary>
        public int ReceiveTimeOut { get; set; }

        /// <summary>
        /// Byte order used when words are turned into float, long, ulong or double values and back;
        /// it defaults to DCBA.
        /// </summary>
        public DataFormat DataFormat { get; set; }

        /// <summary>
        /// Serialises SendAndReceive so that two threads cannot interleave a command and its reply
        /// on the one port.
        /// </summary>
        private SimpleHybirdLock InteractiveLock;

        /// <summary>
        /// Poll interval in milliseconds, and also the stretch of silence that marks a reply as
        /// finished.
        /// </summary>
        public int SleepTime { get; set; }

        /// <summary>
        /// When above zero, it is sent as two digits in the Connect handshake; at zero it is left
        /// out.
        /// </summary>
        public short StationId { get; set; }

        /// <summary>
        /// Sets the defaults: 2000 ms for each timeout, ASCII text, DCBA order, a 20 ms poll and
        /// station 0.
        /// </summary>
        public KeyenceSerial()
        {
            ReadTimeOut = 2000;
            WriteTimeOut = 2000;
            encoding = Encoding.ASCII;
            ReceiveTimeOut = 2000;
            DataFormat = DataFormat.DCBA;
            InteractiveLock = new SimpleHybirdLock();
            SleepTime = 20;
            StationId = 0;
        }

        /// <summary>
        /// Returns true only when the port opens and the handshake draws a non-null reply of any
        /// content; a failed open or a silent controller gives false.
        /// </summary>
        public bool Connect(int iBaudRate, string iPortName, int iDataBits, Parity iParity, StopBits iStopBits)
        {
            // Closes a port that is still open from an earlier Connect before the field is
            // replaced.
            if (MyCom != null && MyCom.IsOpen)
            {
                MyCom.Close();
            }

            MyCom = new SerialPort(iPortName, iBaudRate, iParity, iDataBits, iStopBits);
            if (MyCom.IsOpen)
            {
                MyCom.Close();
            }

            // The timeouts and line settings must be set before Open so that the new port starts
            // with them.
            MyCom.ReadTimeout = ReadTimeOut;
            MyCom.WriteTimeout = WriteTimeOut;
            MyCom.DtrEnable = dtrEnable;
            MyCom.RtsEnable = rtsEnable;
            try
            {
                MyCom.Open();
            }
            catch (Exception)
            {
                // An open failure, such as a busy or missing port name, is reported as false and
                // the handshake is skipped.
                return false;
            }

            // The handshake is a fixed two-byte command, then the optional station digits, then
            // byte 13.
            ByteArray byteArray = new ByteArray();
            byteArray.Add(new byte[2] { 67, 82 });
            if (StationId > 0)
            {
                // Format D2 pads to two digits, so StationId 5 adds "05".
                byteArray.Add(encoding.GetBytes(StationId.ToString("D2")));
            }

            byteArray.Add((byte)13);
            string text = SendAndReceive(encoding.GetString(byteArray.array));
            // With no reply the port is closed again, so a failed Connect leaves no open port
            // behind.
            if (text == null)
            {
                MyCom.Close();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sends a fixed three-byte command and ignores the reply, then closes the port if it is
        /// open.
        /// </summary>
        public void DisConnect()
        {
            ByteArray byteArray = new ByteArray();
            byteArray.Add(new byte[3] { 67, 81, 13 });
            SendAndReceive(encoding.GetString(byteArray.array));
            if (MyCom.IsOpen)
            {
                MyCom.Close();
            }
        }

        /// <summary>
        /// With isBit set, each coil becomes one byte of 0 or 1. Otherwise length counts 16-bit
        /// words, read as signed decimals and laid out by DataFormat at two bytes per word, so a
        /// length of 2 gives 4 bytes.
        /// </summary>
        public byte[] ReadBytes(string address, int length, bool isBit = false)
        {
            if (isBit)
            {
                bool[] value = new bool[length];
                if (Readbool(address, length, ref value))
                {
                    byte[] array = new byte[length];
                    for (int i = 0; i < length; i++)
                    {
                        array[i] = (byte)(value[i] ? 1 : 0);
                    }

                    return array;
                }

                return null;
            }

            // RDS with the .S suffix asks for signed word values, for example "RDS D10.S 2\r".
            string text = Read(address, length, LinkDataType.Short);
            if (text == null)
            {
                return null;
            }

            // A reply that fails to parse gives null here, and that null passes straight up to the
            // caller.
            short[] shorts = GetShortArray(text);
            if (shorts == null)
            {
                return null;
            }

            ByteArray byteArray = new ByteArray();
            byteArray.Add(ByteArrayLib.GetByteArrayFromShortArray(shorts, DataFormat));
            return byteArray.array;
        }

        /// <summary>
        /// The reply must be exactly "1" for true. A null reply throws into the catch, so the
        /// method returns false and value is left unchanged.
        /// </summary>
        public bool Readbool(string address, ref bool value)
        {
            try
            {
                value = (Read(address) ?? throw new InvalidOperationException()) == "1";
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Reads count bits with RDS and no suffix. A null reply makes GetBoolArray throw, which is
        /// reported as false.
        /// </summary>
        public bool Readbool(string address, int count, ref bool[] value)
        {
            try
            {
                value = GetBoolArray(Read(address, count));
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Single-word reads use RD with a type suffix and parse the whole reply with short.Parse;
        /// a null or non-numeric reply gives false.
        /// </summary>
        public bool Readshort(string address, ref short value)
        {
            try
            {
                value = short.Parse(Read(address, LinkDataType.Short));
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public bool Readshort(string address, int count, ref short[] value)
        {
            try
            {
                // GetShortArray returns null instead of throwing, so null is turned into an
                // exception here to make the call return false.
                value = GetShortArray(Read(address, count, LinkDataType.Short)) ?? throw new FormatException();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// RD with .U reads the word as unsigned; out-of-range text makes ushort.Parse throw, which
        /// is reported as false.
        /// </summary>
        public bool Readushort(string address, ref ushort value)
        {
            try
            {
                value = ushort.Parse(Read(address, LinkDataType.UShort));
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public bool Readushort(string address, int count, ref ushort[] value)
        {
            try
            {
                // GetUShortArray throws on a null or malformed reply, and the catch turns that
                // into false.
                value = GetUShortArray(Read(address, count, LinkDataType.UShort));
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// RD with .L reads a signed 32-bit value in one call, not two separate words.
        /// </summary>
        public bool Readint(string address, ref int value)
        {
            try
            {
                value = int.Parse(Read(address, LinkDataType.Int));
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// RDS with .L returns count 32-bit values separated by spaces.
        /// </summary>
        public bool Readint(string address, int count, ref int[] value)
        {
            try
            {
                value = GetIntArray(Read(address, count, LinkDataType.Int));
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// RD with .D reads an unsigned 32-bit value and parses it directly.
        /// </summary>
        public bool Readuint(string address, ref uint value)
        {
            try
            {
                value = uint.Parse(Read(address, LinkDataType.UInt));
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public bool Readuint(string address, int count, ref uint[] value)
        {
            try
            {
                value = GetUIntArray(Read(address, count, LinkDataType.UInt));
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public bool Readfloat(string address, ref float value)
        {
            try
            {
                // A float spans two words, so two words are read as four bytes and decoded from
                // offset 0 in DataFormat order.
                value = FloatLib.GetFloatFromByteArray(ReadBytes(address, 2), 0, DataFormat);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public bool Readfloat(string address, int count, ref float[] value)
        {
            try
            {
                // Each float takes two words, so three floats need 6 words, which is 12 bytes.
                value = FloatLib.GetFloatArrayFromByteArray(ReadBytes(address, 2 * count), DataFormat);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public bool Readlong(string address, ref long value)
        {
            try
            {
                // A long spans four words (8 bytes), decoded in DataFormat order.
                value = LongLib.GetLongFromByteArray(ReadBytes(address, 4), 0, DataFormat);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public bool Readlong(string address, int count, ref long[] value)
        {
            try
            {
                // The word count is 4 times count; two longs read 8 words.
                value = LongLib.GetLongArrayFromByteArray(ReadBytes(address, 4 * count), DataFormat);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public bool Readulong(string address, ref ulong value)
        {
            try
            {
                // Like Readlong, but the 8 bytes are decoded as unsigned.
                value = ULongLib.GetULongFromByteArray(ReadBytes(address, 4), 0, DataFormat);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public bool Readulong(string address, int count, ref ulong[] value)
        {
            try
            {
                value = ULongLib.GetULongArrayFromByteArray(ReadBytes(address, 4 * count), DataFormat);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public bool Readdouble(string address, ref double value)
        {
            try
            {
                // A double spans four words, which is 8 bytes.
                value = DoubleLib.GetDoubleFromByteArray(ReadBytes(address, 4), 0, DataFormat);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        public bool Readdouble(string address, int count, ref double[] value)
        {
            try
            {
                // Each double takes four words, so the request is 4 times count words.
                value = DoubleLib.GetDoubleArrayFromByteArray(ReadBytes(address, 4 * count), DataFormat);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// length counts words, not characters: ReadBytes returns two bytes per word, so length 5
        /// yields up to 10 ASCII characters, decoded with ASCII whatever the encoding property
        /// says.
        /// </summary>
        public bool Readstring(string address, int length, ref string value)
        {
            try
            {
                byte[] byteArray = ReadBytes(address, length);
                value = StringLib.GetStringFromByteArray(byteArray, 0, byteArray.Length, Encoding.ASCII);
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds "RD", the address with any X or Y removed, the type suffix and "\r". For example
        /// "D10" with Short becomes "RD D10.S\r". CRLF pairs are removed from the reply, and null
        /// passes through.
        /// </summary>
        public string Read(string address, LinkDataType tpye = LinkDataType.None)
        {
            address = AddressHandle(address);
            string str = "RD " + address + GetDataType(tpye) + "\r";
            return SendAndReceive(str)?.Replace("\r\n", string.Empty);
        }

        public string Read(string address, int count, LinkDataType tpye = LinkDataType.None)
        {
            address = AddressHandle(address);
            // Adds the count after a space, for example "RDS D10.U 4\r" for four unsigned words.
            string str = "RDS " + address + GetDataType(tpye) + " " + count + "\r";
            return SendAndReceive(str)?.Replace("\r\n", string.Empty);
        }

        /// <summary>
        /// Parses the text value into the chosen type and sends it through the matching typed
        /// Write. Parse or format errors are caught, and their message goes into the result with
        /// IsSuccess false.
        /// </summary>
        public MelrotroResult Write(string address, string value, DataType dataType)
        {
            MelrotroResult result = new MelrotroResult();
            try
            {
                switch (dataType)
                {
                    // Both "1" and any casing of "true" mean set. An address holding '.' is
                    // treated as word.bit and goes to the read-modify-write path.
                    case DataType.Bool:
                        result.IsSuccess = ((!address.Contains('.'))
                            ? Write(address, value == "1" || value.ToLower() == "true")
                            : Write(address, value == "1" || value.ToLower() == "true", isRegBool: true));
                        break;
                    // A byte is widened to short and written as one signed word.
                    case DataType.Byte:
                        result.IsSuccess = Write(address, (short)Convert.ToByte(value));
                        break;
                    case DataType.Short:
                        result.IsSuccess = Write(address, Convert.ToInt16(value));
                        break;
                    case DataType.Int:
                        result.IsSuccess = Write(address, Convert.ToInt32(value));
                        break;
                    case DataType.Long:
                        result.IsSuccess = Write(address, Convert.ToInt64(value));
                        break;
                    case DataType.UShort:
                        result.IsSuccess = Write(address, Convert.ToUInt16(value));
                        break;
                    case DataType.UInt:
                        result.IsSuccess = Write(address, Convert.ToUInt32(value));
                        break;
                    case DataType.ULong:
                        result.IsSuccess = Write(address, Convert.ToUInt64(value));
                        break;
                    case DataType.Float:
                        result.IsSuccess = Write(address, Convert.ToSingle(value));
                        break;
                    case DataType.Double:
                        result.IsSuccess = Write(address, Convert.ToDouble(value));
                        break;
                    case DataType.String:
                        // Only the part before the first '.' is used as the address. An address
                        // without '.' makes Substring throw, and the catch records the failure.
                        result.IsSuccess = Write(address.Substring(0, address.IndexOf('.')), value, LinkDataType.None);
                        break;
                    default:
                        // Any other DataType replaces the result with a ready-made failed result.
                        result = MelrotroResult.CreateFailedResult();
                        break;
                }
            }
            catch (Exception ex3)
            {
                result.IsSuccess = false;
                result.Message = ex3.Message;
            }

            return result;
        }

        /// <summary>
        /// Groups the bytes in pairs, decoding each pair as a short in DataFormat order, and writes
        /// them with one WRS .S command. An odd length returns false at once, before anything is
        /// sent.
        /// </summary>
        public bool Write(string address, byte[] value)
        {
            if (value.Length % 2 != 0)
            {
                return false;
            }

            List<short> list = new List<short>();
            for (int i = 0; i < value.Length; i += 2)
            {
                list.Add(ShortLib.GetShortFromByteArray(value, i, DataFormat));
            }

            return Write(address, list.ToArray());
        }

        /// <summary>
        /// A single coil is driven with ST to set it or RS to reset it, not with a WR command.
        /// </summary>
        public bool Write(string address, bool value)
        {
            if (!value)
            {
                return RstBool(address);
            }

            return SetBool(address);
        }

        /// <summary>
        /// Changes one bit inside a word with a read-modify-write: it reads the word before the
        /// '.', sets or clears the bit, then writes the whole word back. The bit index is
        /// hexadecimal, so "D10.A" changes bit 10 of D10. Any other address shape or a failed read
        /// returns false.
        /// </summary>
        private bool Write(string address, bool value, bool isRegBool)
        {
            if (isRegBool && address.Contains('.'))
            {
                string[] array = address.Split('.');
                if (array.Length == 2)
                {
                    ushort value2 = 0;
                    if (Readushort(array[0], ref value2))
                    {
                        int bitIndex = Convert.ToInt32(array[1], 16);
                        // The bit is placed with ABCD order, whatever the DataFormat property
                        // holds.
                        ushort value3 = UShortLib.SetbitValueFromUShort(value2, bitIndex, value, DataFormat.ABCD);
                        return Write(array[0], value3);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Sets or resets count consecutive coils with STS or RSS.
        /// </summary>
        public bool Write(string address, int count, bool value)
        {
            if (value)
            {
                return SetBool(address, count);
            }

            return RstBool(address, count);
        }

        /// <summary>
        /// Each value is sent as decimal text in a single WRS .S command, so all values go in one
        /// exchange.
        /// </summary>
        public bool Write(string address, short[] values)
        {
            List<string> list = new List<string>();
            foreach (short num in values)
            {
                list.Add(num.ToString());
            }

            return Write(address, list.Count, list, LinkDataType.Short);
        }

        public bool Write(string address, short value)
        {
            return Write(address, new short[1] { value });
        }

        /// <summary>
        /// Sent as WRS with .U, so values above 32767 keep their unsigned meaning.
        /// </summary>
        public bool Write(string address, ushort[] values)
        {
            List<string> list = new List<string>();
            foreach (ushort num in values)
            {
                list.Add(num.ToString());
            }

            return Write(address, list.Count, list, LinkDataType.UShort);
        }

        public bool Write(string address, ushort value)
        {
            return Write(address, new ushort[1] { value });
        }

        /// <summary>
        /// Sent as WRS with .L, one 32-bit value per entry.
        /// </summary>
        public bool Write(string address, int[] values)
        {
            List<string> list = new List<string>();
            foreach (int num in values)
            {
                list.Add(num.ToString());
            }

            return Write(address, list.Count, list, LinkDataType.Int);
        }

        public bool Write(string address, int value)
        {
            return Write(address, new int[1] { value });
        }

        /// <summary>
        /// Sent as WRS with .D, one unsigned 32-bit value per entry.
        /// </summary>
        public bool Write(string address, uint[] values)
        {
            List<string> list = new List<string>();
            foreach (uint num in values)
            {
                list.Add(num.ToString());
            }

            return Write(address, list.Count, list, LinkDataType.UInt);
        }

        public bool Write(string address, uint value)
        {
            return Write(address, new uint[1] { value });
        }

        /// <summary>
        /// Floats are turned into bytes in DataFormat order, so each float becomes two signed
        /// words.
        /// </summary>
        public bool Write(string address, float[] values)
        {
            return Write(address, ByteArrayLib.GetByteArrayFromFloatArray(values, DataFormat));
        }

        public bool Write(string address, float value)
        {
            return Write(address, new float[1] { value });
        }

        /// <summary>
        /// Each long becomes four signed words through the byte path.
        /// </summary>
        public bool Write(string address, long[] values)
        {
            return Write(address, ByteArrayLib.GetByteArrayFromLongArray(values, DataFormat));
        }

        public bool Write(string address, long value)
        {
            return Write(address, new long[1] { value });
        }

        /// <summary>
        /// Each ulong becomes four signed words through the byte path.
        /// </summary>
        public bool Write(string address, ulong[] values)
        {
            return Write(address, ByteArrayLib.GetByteArrayFromULongArray(values, DataFormat));
        }

        public bool Write(string address, ulong value)
        {
            return Write(address, new ulong[1] { value });
        }

        /// <summary>
        /// Each double becomes four signed words through the byte path.
        /// </summary>
        public bool Write(string address, double[] values)
        {
            return Write(address, ByteArrayLib.GetByteArrayFromDoubleArray(values, DataFormat));
        }

        public bool Write(string address, double value)
        {
            return Write(address, new double[1] { value });
        }

        /// <summary>
        /// Sends "WR" with the address, suffix and raw value text. Success means the reply begins
        /// with "OK", and a null reply gives false.
        /// </summary>
        public bool Write(string address, string value, LinkDataType tpye = LinkDataType.None)
        {
            address = AddressHandle(address);
            string str = "WR " + address + GetDataType(tpye) + " " + value + "\r";
            string text = SendAndReceive(str);
            if (text == null)
            {
                return false;
            }

            return text.Substring(0, 2) == "OK";
        }

        /// <summary>
        /// Writes the first count entries of value in one WRS command, for example "WRS D10.S 2 5
        /// -3\r". Asking for more entries than the list holds returns false before anything is
        /// sent, and any extra entries are ignored.
        /// </summary>
        public bool Write(string address, int count, List<string> value, LinkDataType tpye = LinkDataType.None)
        {
            address = AddressHandle(address);
            StringBuilder stringBuilder = new StringBuilder("WRS " + address + GetDataType(tpye) + " " + count);
            if (count > value.Count)
            {
                return false;
            }

            for (int i = 0; i < count; i++)
            {
                stringBuilder.Append(" " + value[i]);
            }

            stringBuilder.Append("\r");
            string text = SendAndReceive(stringBuilder.ToString());
            if (text == null)
            {
                return false;
            }

            return text.Substring(0, 2) == "OK";
        }

        /// <summary>
        /// ST sets one coil; the reply must begin with "OK".
        /// </summary>
        public bool SetBool(string address)
        {
            address = AddressHandle(address);
            string str = "ST " + address + "\r";
            string text = SendAndReceive(str);
            if (text == null)
            {
                return false;
            }

            return text.Substring(0, 2) == "OK";
        }

        /// <summary>
        /// STS sets count coils starting at address.
        /// </summary>
        public bool SetBool(string address, int count)
        {
            address = AddressHandle(address);
            string str = "STS " + address + " " + count + "\r";
            string text = SendAndReceive(str);
            if (text == null)
            {
                return false;
            }

            return text.Substring(0, 2) == "OK";
        }

        /// <summary>
        /// RS resets one coil.
        /// </summary>
        public bool RstBool(string address)
        {
            address = AddressHandle(address);
            string str = "RS " + address + "\r";
            string text = SendAndReceive(str);
            if (text == null)
            {
                return false;
            }

            return text.Substring(0, 2) == "OK";
        }

        /// <summary>
        /// RSS resets count coils starting at address.
        /// </summary>
        public bool RstBool(string address, int count)
        {
            address = AddressHandle(address);
            string str = "RSS " + address + " " + count + "\r";
            string text = SendAndReceive(str);
            if (text == null)
            {
                return false;
            }

            return text.Substring(0, 2) == "OK";
        }

        /// <summary>
        /// Sends "R\r"; a reply beginning with "OK" counts as success.
        /// </summary>
        public bool StartPLC()
        {
            string sendStr = "R\r";
            string text = SendAndReceive(sendStr);
            if (text == null)
            {
                return false;
            }

            return text.Substring(0, 2) == "OK";
        }

        /// <summary>
        /// Sends "P\r"; a reply beginning with "OK" counts as success.
        /// </summary>
        public bool StopPLC()
        {
            string sendStr = "P\r";
            string text = SendAndReceive(sendStr);
            if (text == null)
            {
                return false;
            }

            return text.Substring(0, 2) == "OK";
        }

        /// <summary>
        /// Sends "?K\r" and returns true only when the reply starts with "1". Any other first
        /// character, or no reply, gives false.
        /// </summary>
        public bool GetPLCState()
        {
            string sendStr = "?K\r";
            string text = SendAndReceive(sendStr);
            if (text == null)
            {
                return false;
            }

            return text.Substring(0, 1) == "1";
        }

        /// <summary>
        /// Maps a type to the suffix added after the address: UShort gives .U, Short .S, UInt .D,
        /// Int .L and Hex .H. Any other type, None included, gives no suffix, so the controller's
        /// default format applies.
        /// </summary>
        public string GetDataType(LinkDataType dataType)
        {
            string empty = string.Empty;
            switch (dataType)
            {
                case LinkDataType.UShort:
                    empty = ".U";
                    break;
                case LinkDataType.Short:
                    empty = ".S";
                    break;
                case LinkDataType.UInt:
                    empty = ".D";
                    break;
                case LinkDataType.Int:
                    empty = ".L";
                    break;
                case LinkDataType.Hex:
                    empty = ".H";
                    break;
                case LinkDataType.None:
                    empty = "";
                    break;
                default:
                    empty = "";
                    break;
            }

            return empty;
        }

        /// <summary>
        /// Removes every occurrence of the first letter found, checked in the order X, x, Y, y, so
        /// "X100" becomes "100". Only one letter kind is removed per call, so "X1y" becomes "1y".
        /// </summary>
        private string AddressHandle(string address)
        {
            if (address.Contains('X'))
            {
                return address.Replace("X", string.Empty);
            }

            if (address.Contains('x'))
            {
                return address.Replace("x", string.Empty);
            }

            if (address.Contains('Y'))
            {
                return address.Replace("Y", string.Empty);
            }

            if (address.Contains('y'))
            {
                return address.Replace("y", string.Empty);
            }

            return address;
        }

        /// <summary>
        /// Splits the reply on single spaces and skips empty tokens from doubled spaces. "1" or
        /// "true" in any case maps to true, and anything else to false. A reply with no space gives
        /// one element.
        /// </summary>
        private bool[] GetBoolArray(string val)
        {
            List<bool> list = new List<bool>();
            if (val.Contains(' '))
            {
                string[] array = Regex.Split(val, " ", RegexOptions.IgnoreCase);
                for (int i = 0; i < array.Length; i++)
                {
                    if (array[i].Length > 0)
                    {
                        list.Add(array[i].ToLower() == "true" || array[i].ToLower() == "1");
                    }
                }
            }
            else
            {
                list.Add(val.ToLower() == "true" || val.ToLower() == "1");
            }

            return list.ToArray();
        }

        /// <summary>
        /// Unlike the other parsers, this one returns null when any token fails Convert.ToInt16, so
        /// its callers test for null instead of catching.
        /// </summary>
        private short[] GetShortArray(string val)
        {
            List<short> list = new List<short>();
            try
            {
                if (val.Contains(' '))
                {
                    string[] array = Regex.Split(val, " ", RegexOptions.IgnoreCase);
                    foreach (string text in array)
                    {
                        if (text.Length > 0)
                        {
                            list.Add(Convert.ToInt16(text));
                        }
                    }
                }
                else
                {
                    list.Add(Convert.ToInt16(val));
                }
            }
            catch
            {
                return null;
            }

            return list.ToArray();
        }

        /// <summary>
        /// Splits like GetBoolArray but converts each token with Convert.ToUInt16, which throws on
        /// text that is negative, too large or not numeric.
        /// </summary>
        private ushort[] GetUShortArray(string val)
        {
            List<ushort> list = new List<ushort>();
            if (val.Contains(' '))
            {
                string[] array = Regex.Split(val, " ", RegexOptions.IgnoreCase);
                foreach (string text in array)
                {
                    if (text.Length > 0)
                    {
                        list.Add(Convert.ToUInt16(text));
                    }
                }
            }
            else
            {
                list.Add(Convert.ToUInt16(val));
            }

            return list.ToArray();
        }

        /// <summary>
        /// Each token goes through Convert.ToInt32, and a bad token throws to the caller.
        /// </summary>
        private int[] GetIntArray(string val)
        {
            List<int> list = new List<int>();
            if (val.Contains(' '))
            {
                string[] array = Regex.Split(val, " ", RegexOptions.IgnoreCase);
                foreach (string text in array)
                {
                    if (text.Length > 0)
                    {
                        list.Add(Convert.ToInt32(text));
                    }
                }
            }
            else
            {
                list.Add(Convert.ToInt32(val));
            }

            return list.ToArray();
        }

        /// <summary>
        /// Each token goes through Convert.ToUInt32, and a bad token throws to the caller.
        /// </summary>
        private uint[] GetUIntArray(string val)
        {
            List<uint> list = new List<uint>();
            if (val.Contains(' '))
            {
                string[] array = Regex.Split(val, " ", RegexOptions.IgnoreCase);
                foreach (string text in array)
                {
                    if (text.Length > 0)
                    {
                        list.Add(Convert.ToUInt32(text));
                    }
                }
            }
            else
            {
                list.Add(Convert.ToUInt32(val));
            }

            return list.ToArray();
        }

        /// <summary>
        /// Writes the command, then polls every SleepTime ms. It keeps reading while bytes are
        /// waiting and stops at the first poll that finds none after data has arrived. With 20 ms
        /// polls and a 2000 ms limit, roughly 100 empty polls pass before it gives up and returns
        /// null. Any port exception also gives null.
        /// </summary>
        private string SendAndReceive(string SendStr)
        {
            // Taken before the write, so a command and its reply form one exchange that no other
            // thread can interleave.
            InteractiveLock.Enter();
            byte[] array;
            byte[] buffer = new byte[1024];
            MemoryStream memoryStream = new MemoryStream();
            try
            {
                MyCom.Write(SendStr);
                DateTime now = DateTime.Now;
                while (true)
                {
                    // The sleep runs before each check and gives the reply time to arrive; it also
                    // sets how long a pause must be before the reply is treated as complete.
                    Thread.Sleep(SleepTime);
                    // Reads as many bytes as are waiting, up to 1024, and then polls again.
                    if (MyCom.BytesToRead >= 1)
                    {
                        int count = MyCom.Read(buffer, 0, buffer.Length);
                        memoryStream.Write(buffer, 0, count);
                        continue;
                    }

                    // Data is already buffered and nothing new came in this poll, so the reply is
                    // taken as complete.
                    if (memoryStream.Length > 0)
                    {
                        break;
                    }

                    // The timeout is measured from the write and is only checked while nothing has
                    // been received.
                    TimeSpan timeSpan = DateTime.Now - now;
                    if (timeSpan.TotalMilliseconds > (double)ReceiveTimeOut)
                    {
                        memoryStream.Dispose();
                        return null;
                    }
                }

                array = memoryStream.ToArray();
                memoryStream.Dispose();
                // Decodes the whole reply with the encoding property, including any trailing CRLF,
                // which callers strip or ignore.
                return encoding.GetString(array);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                // Released in finally, so the lock is freed on success, on timeout and on
                // exceptions.
                InteractiveLock.Leave();
            }
        }
    }
}
