using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using pelroNex.Common;

namespace pelroNex
{
    public class KeyenceLink
    {
        private ReverseWordTransform ByteTransform;

        private DataFormat dataFormat;

        private int sendTimeOut;

        private int receiveTimeOut;

        private Encoding textEncoding;

        private int connectTimeOut;

        private int waitTimes;

        private Socket socket;

        private byte[] bReceive;

        private SimpleHybirdLock InteractiveLock;

        public int SendTimeOut
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.sendTimeOut;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.sendTimeOut = value;
            }
        }

        public int ReceiveTimeOut
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.receiveTimeOut;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.receiveTimeOut = value;
            }
        }

        public Encoding encoding
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.textEncoding;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.textEncoding = value;
            }
        }

        public int ConnectTimeOut
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.connectTimeOut;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.connectTimeOut = value;
            }
        }

        public int WaitTimes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.waitTimes;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.waitTimes = value;
            }
        }

        private Socket tcpclient
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.socket;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.socket = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public KeyenceLink(DataFormat dataFormat = DataFormat.DCBA)
        {
            this.sendTimeOut = 2000;
            this.receiveTimeOut = 2000;
            this.textEncoding = Encoding.ASCII;
            this.connectTimeOut = 2000;
            this.waitTimes = 10;
            this.bReceive = new byte[512];
            this.InteractiveLock = new SimpleHybirdLock();
            this.ByteTransform = new ReverseWordTransform(dataFormat);
            this.dataFormat = dataFormat;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Connect(string Ip, int Port)
        {
            try
            {
                this.tcpclient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                this.tcpclient.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, this.ReceiveTimeOut);
                this.tcpclient.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, this.SendTimeOut);
                IPEndPoint remoteEndPoint = new IPEndPoint(IPAddress.Parse(Ip), Port);
                IAsyncResult asyncResult = this.tcpclient.BeginConnect(remoteEndPoint, null, null);
                asyncResult.AsyncWaitHandle.WaitOne(this.ConnectTimeOut, true);
                if (!asyncResult.IsCompleted)
                {
                    this.tcpclient.Close();
                    return false;
                }
                this.tcpclient.EndConnect(asyncResult);
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisConnect()
        {
            if (this.tcpclient != null)
            {
                if (this.tcpclient.Connected)
                {
                    this.tcpclient.Shutdown(SocketShutdown.Both);
                    this.tcpclient.Disconnect(false);
                }
                this.tcpclient.Close();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ReadBytes(string address, int length, bool isBit = false)
        {
            if (isBit)
            {
                bool[] array = new bool[length];
                if (Readbool(address, length, ref array))
                {
                    byte[] array2 = new byte[length];
                    for (int i = 0; i < length; i++)
                    {
                        array2[i] = (array[i] ? ((byte)1) : ((byte)0));
                    }
                    return array2;
                }
                return null;
            }
            string str = Read(address, length, LinkDataType.Short);
            if (str == null)
            {
                return null;
            }
            short[] shortArray = GetShortArray(str);
            if (shortArray != null)
            {
                ByteArray byteArray = new ByteArray();
                foreach (short value in shortArray)
                {
                    byteArray.Add(BitConverter.GetBytes(value));
                }
                return byteArray.array;
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Readbool(string address, ref bool value)
        {
            try
            {
                string text = Read(address, LinkDataType.None);
                if (text == null)
                {
                    return false;
                }
                value = (text == "1");
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Readbool(string address, int count, ref bool[] value)
        {
            try
            {
                value = GetBoolArray(Read(address, count, LinkDataType.None));
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Readshort(string address, ref short value)
        {
            try
            {
                string text = Read(address, LinkDataType.Short);
                if (text == null)
                {
                    return false;
                }
                value = Convert.ToInt16(text);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Readshort(string address, int count, ref short[] value)
        {
            try
            {
                value = GetShortArray(Read(address, count, LinkDataType.Short));
                if (value == null)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Readushort(string address, ref ushort value)
        {
            try
            {
                string text = Read(address, LinkDataType.UShort);
                if (text == null)
                {
                    return false;
                }
                value = Convert.ToUInt16(text);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Readushort(string address, int count, ref ushort[] value)
        {
            try
            {
                value = GetUShortArray(Read(address, count, LinkDataType.UShort));
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Readint(string address, ref int value)
        {
            try
            {
                string text = Read(address, LinkDataType.Int);
                if (text == null)
                {
                    return false;
                }
                value = Convert.ToInt32(text);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Readint(string address, int count, ref int[] value)
        {
            try
            {
                value = GetIntArray(Read(address, count, LinkDataType.Int));
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Readuint(string address, ref uint value)
        {
            try
            {
                string text = Read(address, LinkDataType.UInt);
                if (text == null)
                {
                    return false;
                }
                value = Convert.ToUInt32(text);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Readuint(string address, int count, ref uint[] value)
        {
            try
            {
                value = GetUIntArray(Read(address, count, LinkDataType.UInt));
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Readfloat(string address, ref float value)
        {
            try
            {
                value = ByteTransform.TransSingle(ReadBytes(address, 2), 0);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Readfloat(string address, int count, ref float[] value)
        {
            try
            {
                value = ByteTransform.TransSingle(ReadBytes(address, 2 * count), 0, count);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Readlong(string address, ref long value)
        {
            try
            {
                value = ByteTransform.TransInt64(ReadBytes(address, 4), 0);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Readlong(string address, int count, ref long[] value)
        {
            try
            {
                value = ByteTransform.TransInt64(ReadBytes(address, 4 * count), 0, count);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Readulong(string address, ref ulong value)
        {
            try
            {
                value = ByteTransform.TransUInt64(ReadBytes(address, 4), 0);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Readulong(string address, int count, ref ulong[] value)
        {
            try
            {
                value = ByteTransform.TransUInt64(ReadBytes(address, 4 * count), 0, count);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Readdouble(string address, ref double value)
        {
            try
            {
                value = ByteTransform.TransDouble(ReadBytes(address, 4), 0);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Readdouble(string address, int count, ref double[] value)
        {
            try
            {
                value = ByteTransform.TransDouble(ReadBytes(address, 4 * count), 0, count);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Readstring(string address, int length, ref string value)
        {
            try
            {
                byte[] array = ReadBytes(address, length);
                value = ByteTransform.TransString(array, 0, array.Length, Encoding.ASCII);
            }
            catch (Exception ex)
            {
                return false;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Read(string address, LinkDataType tpye = LinkDataType.None)
        {
            address = AddressHandle(address);
            string str = "RD " + address + GetDataType(tpye) + "\r";
            return SendAndReceive(str)?.Replace("\r\n", "");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Read(string address, int count, LinkDataType tpye = LinkDataType.None)
        {
            address = AddressHandle(address);
            string str = "RDS " + address + GetDataType(tpye) + " " + count.ToString() + "\r";
            return SendAndReceive(str)?.Replace("\r\n", "");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MelrotroResult Write(string address, string value, DataType vartype)
        {
            MelrotroResult result = new MelrotroResult();
            try
            {
                switch (vartype)
                {
                    case DataType.Bool:
                        if (address.Contains('.'))
                        {
                            result.IsSuccess = Write(address, value.ToString() == "1" || value.ToString().ToLower() == "true", true);
                        }
                        else
                        {
                            result.IsSuccess = Write(address, value.ToString() == "1" || value.ToString().ToLower() == "true");
                        }
                        break;
                    case DataType.Byte:
                        result.IsSuccess = Write(address, new byte[1] { Convert.ToByte(value) });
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
                        result.IsSuccess = Write(address.Substring(0, address.IndexOf('.')), Encoding.ASCII.GetBytes(value.ToString()));
                        break;
                    default:
                        result = MelrotroResult.CreateFailedResult();
                        break;
                }
            }
            catch (Exception ex)
            {
                result.IsSuccess = false;
                result.Message = ex.Message;
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Write(string address, byte[] value)
        {
            if (value.Length % 2 != 0)
            {
                return false;
            }
            List<short> list = new List<short>();
            for (int i = 0; i < value.Length; i += 2)
            {
                list.Add(ByteTransform.TransInt16(value, i));
            }
            return Write(address, list.ToArray());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Write(string address, bool value)
        {
            if (value)
            {
                return SetBool(address);
            }
            return RstBool(address);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Write(string address, bool value, bool IsRegBool)
        {
            if (IsRegBool && address.Contains('.'))
            {
                string[] array = address.Split(new char[1] { '.' });
                if (array.Length == 2)
                {
                    ushort value2 = 0;
                    if (Readushort(array[0], ref value2))
                    {
                        int bit = Convert.ToInt32(array[1], 16);
                        ushort value3 = UShortLib.SetbitValueFromUShort(value2, bit, value, DataFormat.ABCD);
                        return Write(array[0], value3);
                    }
                }
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Write(string address, int count, bool value)
        {
            if (value)
            {
                return SetBool(address, count);
            }
            return RstBool(address, count);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Write(string address, short[] values)
        {
            List<string> list = new List<string>();
            foreach (short num in values)
            {
                list.Add(num.ToString());
            }
            return Write(address, list.Count, list, LinkDataType.Short);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Write(string address, short value)
        {
            return Write(address, new short[1] { value });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Write(string address, ushort[] values)
        {
            List<string> list = new List<string>();
            foreach (int num in values)
            {
                list.Add(num.ToString());
            }
            return Write(address, list.Count, list, LinkDataType.UShort);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Write(string address, ushort value)
        {
            return Write(address, new ushort[1] { value });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Write(string address, int[] values)
        {
            List<string> list = new List<string>();
            foreach (int num in values)
            {
                list.Add(num.ToString());
            }
            return Write(address, list.Count, list, LinkDataType.Int);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Write(string address, int value)
        {
            return Write(address, new int[1] { value });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Write(string address, uint[] values)
        {
            List<string> list = new List<string>();
            foreach (uint num in values)
            {
                list.Add(num.ToString());
            }
            return Write(address, list.Count, list, LinkDataType.UInt);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Write(string address, uint value)
        {
            return Write(address, new uint[1] { value });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Write(string address, float[] values)
        {
            return Write(address, ByteArrayLib.GetByteArrayFromFloatArray(values, dataFormat));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Write(string address, float value)
        {
            return Write(address, new float[1] { value });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Write(string address, long[] values)
        {
            return Write(address, ByteArrayLib.GetByteArrayFromLongArray(values, dataFormat));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Write(string address, long value)
        {
            return Write(address, new long[1] { value });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Write(string address, ulong[] values)
        {
            return Write(address, ByteArrayLib.GetByteArrayFromULongArray(values, dataFormat));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Write(string address, ulong value)
        {
            return Write(address, new ulong[1] { value });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Write(string address, double[] values)
        {
            return Write(address, ByteArrayLib.GetByteArrayFromDoubleArray(values, dataFormat));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Write(string address, double value)
        {
            return Write(address, new double[1] { value });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Write(string address, string value, LinkDataType tpye = LinkDataType.None)
        {
            address = AddressHandle(address);
            string s = "WR " + address + GetDataType(tpye) + " " + value + "\r";
            string text = SendAndReceive(s);
            if (text == null)
            {
                return false;
            }
            return text.Substring(0, 2) == "OK";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Write(string address, int count, List<string> value, LinkDataType tpye = LinkDataType.None)
        {
            address = AddressHandle(address);
            StringBuilder stringBuilder = new StringBuilder("WRS " + address + GetDataType(tpye) + " " + count.ToString());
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SetBool(string address)
        {
            address = AddressHandle(address);
            string s = "ST " + address + "\r";
            string text = SendAndReceive(s);
            if (text == null)
            {
                return false;
            }
            return text.Substring(0, 2) == "OK";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool SetBool(string address, int count)
        {
            address = AddressHandle(address);
            string s = "STS " + address + " " + count.ToString() + "\r";
            string text = SendAndReceive(s);
            if (text == null)
            {
                return false;
            }
            return text.Substring(0, 2) == "OK";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool RstBool(string address)
        {
            address = AddressHandle(address);
            string s = "RS " + address + "\r";
            string text = SendAndReceive(s);
            if (text == null)
            {
                return false;
            }
            return text.Substring(0, 2) == "OK";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool RstBool(string address, int count)
        {
            address = AddressHandle(address);
            string s = "RSS " + address + " " + count.ToString() + "\r";
            string text = SendAndReceive(s);
            if (text == null)
            {
                return false;
            }
            return text.Substring(0, 2) == "OK";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool StartPLC()
        {
            string s = "R1\r";
            string text = SendAndReceive(s);
            if (text == null)
            {
                return false;
            }
            return text.Substring(0, 2) == "OK";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool StopPLC()
        {
            string s = "R0\r";
            string text = SendAndReceive(s);
            if (text == null)
            {
                return false;
            }
            return text.Substring(0, 2) == "OK";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetPLCState()
        {
            string s = "?M\r";
            string text = SendAndReceive(s);
            if (text == null)
            {
                return false;
            }
            return text.Substring(0, 1) == "1";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetDataType(LinkDataType dataType)
        {
            string empty = string.Empty;
            switch (dataType)
            {
                case LinkDataType.UShort:
                    return ".U";
                case LinkDataType.Short:
                    return ".S";
                case LinkDataType.UInt:
                    return ".D";
                case LinkDataType.Int:
                    return ".L";
                case LinkDataType.Hex:
                    return ".H";
                case LinkDataType.None:
                    return "";
                default:
                    return "";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string AddressHandle(string address)
        {
            if (address.Contains('X'))
            {
                address = address.Replace(".X", "");
            }
            else if (address.Contains('x'))
            {
                address = address.Replace(".x", "");
            }
            else if (address.Contains('Y'))
            {
                address = address.Replace(".Y", "");
            }
            else if (address.Contains('y'))
            {
                address = address.Replace(".y", "");
            }
            return address;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool[] GetBoolArray(string val)
        {
            List<bool> list = new List<bool>();
            if (val.Contains(' '))
            {
                string[] array = Regex.Split(val, "\\s+", RegexOptions.IgnoreCase);
                foreach (string text in array)
                {
                    if (text.Length > 0)
                    {
                        list.Add(text.ToLower() == "true" || text.ToLower() == "1");
                    }
                }
            }
            else
            {
                list.Add(val.ToLower() == "true" || val.ToLower() == "1");
            }
            return list.ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private short[] GetShortArray(string val)
        {
            List<short> list = new List<short>();
            try
            {
                if (val.Contains(' '))
                {
                    string[] array = Regex.Split(val, "\\s+", RegexOptions.IgnoreCase);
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
            catch (Exception)
            {
                return null;
            }
            return list.ToArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ushort[] GetUShortArray(string val)
        {
            List<ushort> list = new List<ushort>();
            if (val.Contains(' '))
            {
                string[] array = Regex.Split(val, "\\s+", RegexOptions.IgnoreCase);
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int[] GetIntArray(string val)
        {
            List<int> list = new List<int>();
            if (val.Contains(' '))
            {
                string[] array = Regex.Split(val, "\\s+", RegexOptions.IgnoreCase);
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        private uint[] GetUIntArray(string val)
        {
            List<uint> list = new List<uint>();
            if (val.Contains(' '))
            {
                string[] array = Regex.Split(val, "\\s+", RegexOptions.IgnoreCase);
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string SendAndReceive(string SendStr)
        {
            this.InteractiveLock.Enter();
            byte[] array = new byte[1024];
            MemoryStream memoryStream = new MemoryStream();
            try
            {
                this.tcpclient.Send(this.encoding.GetBytes(SendStr));
                int idleCount = 0;
                while (true)
                {
                    Thread.Sleep(5);
                    if (this.tcpclient.Available > 0)
                    {
                        int count = this.tcpclient.Receive(array, SocketFlags.None);
                        memoryStream.Write(array, 0, count);
                    }
                    else
                    {
                        idleCount++;
                        if (memoryStream.Length > 0)
                        {
                            break;
                        }
                        if (idleCount >= this.WaitTimes)
                        {
                            return null;
                        }
                    }
                }
                byte[] bytes = memoryStream.ToArray();
                memoryStream.Dispose();
                return this.encoding.GetString(bytes);
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                this.InteractiveLock.Leave();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] SendAndReceive(byte[] SendByte)
        {
            this.InteractiveLock.Enter();
            byte[] array = new byte[1024];
            MemoryStream memoryStream = new MemoryStream();
            try
            {
                this.tcpclient.Send(SendByte, SendByte.Length, SocketFlags.None);
                int idleCount = 0;
                while (true)
                {
                    Thread.Sleep(5);
                    if (this.tcpclient.Available > 0)
                    {
                        int count = this.tcpclient.Receive(array, SocketFlags.None);
                        memoryStream.Write(array, 0, count);
                    }
                    else
                    {
                        idleCount++;
                        if (memoryStream.Length > 0)
                        {
                            break;
                        }
                        if (idleCount >= this.WaitTimes)
                        {
                            return null;
                        }
                    }
                }
                byte[] array2 = memoryStream.ToArray();
                memoryStream.Dispose();
                return array2;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                this.InteractiveLock.Leave();
            }
        }
    }
}
