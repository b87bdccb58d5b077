/*
 * Talks Modbus TCP to one device over a single socket that Connect opens and every request reuses.
 * Each public read or write builds a request frame with ByteArray: a 7-byte header (transaction id
 * 0, protocol id 0, a two-byte length, then SlaveAddress), a function code, and a big-endian
 * address and count or value. It then hands the frame to SendAndReceive, which holds a lock for
 * the whole exchange. Reads check the byte-count field at reply index 8 before slicing out the
 * data. Writes compare the device's echo with the request. Write parses strings by DataType and
 * routes them to the typed overloads, and DataFormat sets how multi-byte values are ordered.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.IO;
using System.Runtime.CompilerServices;
using pelroNex.Common;

namespace pelroNex
{
    /// <summary>
    /// Modbus的Tcp类,提供TCP连接和读写Modbus协议的各个数据类型值，
    /// </summary>
    public class ModbusTcp
    {
        /// <summary>
        /// Holds the socket that Connect creates and every exchange uses; while it is null, Send in
        /// SendAndReceive throws, which is caught there and turns into a false result.
        /// </summary>
        private Socket tcpclient = null;

        /// <summary>
        /// Entered and left only in SendAndReceive, so that two threads sharing this instance
        /// cannot interleave their requests and replies on the one socket.
        /// </summary>
        private SimpleHybirdLock InteractiveLock = new SimpleHybirdLock();

        /// <summary>
        /// 发送超时时间，单位ms
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int sendTimeOut = 2000;
        /// <summary>
        /// 发送超时时间，单位ms
        /// </summary>
        
        public int SendTimeOut { [MethodImpl(MethodImplOptions.NoInlining)] get { return sendTimeOut; } [MethodImpl(MethodImplOptions.NoInlining)] set { sendTimeOut = value; } }

        /// <summary>
        /// 接收超时时间，单位ms
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int receiveTimeOut = 2000;
        /// <summary>
        /// 接收超时时间，单位ms
        /// </summary>

        public int ReceiveTimeOut { [MethodImpl(MethodImplOptions.NoInlining)] get { return receiveTimeOut; } [MethodImpl(MethodImplOptions.NoInlining)] set { receiveTimeOut = value; } }

        /// <summary>
        /// 多个寄存器数据存储格式
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DataFormat dataFormat = DataFormat.ABCD;
        /// <summary>
        /// 多个寄存器数据存储格式
        /// </summary>
        
        public DataFormat DataFormat { [MethodImpl(MethodImplOptions.NoInlining)] get { return dataFormat; } [MethodImpl(MethodImplOptions.NoInlining)] set { dataFormat = value; } }

        /// <summary>
        /// 接收反馈重试次数
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int waitTimes = 10;
        /// <summary>
        /// 接收反馈重试次数
        /// </summary>
        
        public int WaitTimes { [MethodImpl(MethodImplOptions.NoInlining)] get { return waitTimes; } [MethodImpl(MethodImplOptions.NoInlining)] set { waitTimes = value; } }

        /// <summary>
        /// 每次重试的间隔时间
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int sleepTime = 10;
        /// <summary>
        /// 每次重试的间隔时间
        /// </summary>
        
        public int SleepTime { [MethodImpl(MethodImplOptions.NoInlining)] get { return sleepTime; } [MethodImpl(MethodImplOptions.NoInlining)] set { sleepTime = value; } }

        /// <summary>
        /// 获取或设置PLC的从站的地址
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private byte slaveAddress = 0x01;
        /// <summary>
        /// 获取或设置PLC的从站的地址
        /// </summary>
        
        public byte SlaveAddress { [MethodImpl(MethodImplOptions.NoInlining)] get { return slaveAddress; } [MethodImpl(MethodImplOptions.NoInlining)] set { slaveAddress = value; } }

        /// <summary>
        /// 获取或设置连接的超时时间，单位为毫秒
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int connectTimeOut = 2000;
        /// <summary>
        /// 获取或设置连接的超时时间，单位为毫秒
        /// </summary>
        
        public int ConnectTimeOut { [MethodImpl(MethodImplOptions.NoInlining)] get { return connectTimeOut; } [MethodImpl(MethodImplOptions.NoInlining)] set { connectTimeOut = value; } }

        #region 连接服务器

        /// <summary>
        /// 同步连接服务器，如果超时，则返回false
        /// </summary>
        /// <param name="ip">ip地址</param>
        /// <param name="port">端口号</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Connect(string ip, string port)
        {
            // A new socket is created on every call; the socket option values below are copied
            // into it at this point only.
            tcpclient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			// ReceiveTimeOut and SendTimeOut take effect only here, so changing the properties
			// after connecting changes nothing until the next Connect.
			tcpclient.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, ReceiveTimeOut);
            tcpclient.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, SendTimeOut);
            // IPAddress.Parse and int.Parse throw on malformed text, and those exceptions reach
            // the caller; only a timeout or a failed connect gives false.
            IPEndPoint endpoint = new IPEndPoint(IPAddress.Parse(ip), int.Parse(port));
            IAsyncResult async = tcpclient.BeginConnect(endpoint, null, null);
            // Blocks for at most ConnectTimeOut ms (2000 by default) and returns sooner once the
            // connect attempt finishes either way.
            async.AsyncWaitHandle.WaitOne(ConnectTimeOut, true);
            // Both checks are needed: if the attempt has not completed, the wait timed out; if it
            // completed without Connected, the attempt failed, for example because it was refused.
            if (!async.IsCompleted || !tcpclient.Connected)
            {
                // The field still points at this closed socket, so later reads and writes fail
                // inside SendAndReceive and return false or null.
                tcpclient.Close();
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 断开与服务器的连接
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void DisConnect()
        {
            // The null-conditional makes DisConnect a no-op when Connect was never called.
            tcpclient?.Close();
        }


        #endregion

        #region 读取线圈

        /// <summary>
        /// 批量的读取线圈，需要指定起始地址，长度
        /// </summary>
        /// <param name="iAddress">起始地址</param>
        /// <param name="iLength">长度</param>
        /// <returns>线圈状态的字节数组，失败返回null</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ReadOutputStatus(int iAddress, int iLength)
        {
            ByteArray bm = new ByteArray();
            // Header length 0x0006 counts the six bytes that follow it: unit id, function code
            // 0x01, two address bytes and two quantity bytes.
            bm.Add(new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x06, SlaveAddress, 0x01 });
            // Splits the address into high and low bytes, e.g. 300 gives 0x01, 0x2C; the casts
            // keep only 8 bits each, so values above 65535 wrap.
            bm.Add((byte)(iAddress / 256));
            bm.Add((byte)(iAddress % 256));
            bm.Add((byte)(iLength / 256));
            bm.Add((byte)(iLength % 256));
            // The number of whole bytes the coil states are packed into: 10 coils give 10/8+1 = 2
            // bytes, and 16 coils give exactly 2.
            int count = iLength % 8 == 0 ? iLength / 8 : iLength / 8 + 1;
            byte[] modbus_value = null;
            if (SendAndReceive(bm.array, ref modbus_value))
            {
                // Index 8 is the byte-count field after the 7-byte header and the function code;
                // if it differs from the expected count, the result is null.
                if (count == modbus_value[8])
                {
                    // Returns the packed bytes starting at index 9 without unpacking them into
                    // individual coil states.
                    return modbus_value.GetByteArray(8 + 1, count);
                }
            }
            return null;
        }

        #endregion

        #region 读取离散输入

        /// <summary>
        /// 批量的读取输入点，需要指定起始地址，长度
        /// </summary>
        /// <param name="iAddress">起始地址</param>
        /// <param name="iLength">长度</param>
        /// <returns>输入状态的字节数组，失败返回null</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ReadInputStatus(int iAddress, int iLength)
        {
            ByteArray bm = new ByteArray();
            // Same frame and checks as ReadOutputStatus, but with function code 0x02.
            bm.Add(new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x06, SlaveAddress, 0x02 });
            bm.Add((byte)(iAddress / 256));
            bm.Add((byte)(iAddress % 256));
            bm.Add((byte)(iLength / 256));
            bm.Add((byte)(iLength % 256));
            
            
            // Ceiling of iLength/8, e.g. 9 inputs give 2 bytes.
            int count = iLength % 8 == 0 ? iLength / 8 : iLength / 8 + 1;
            
            byte[] modbus_value = null;
            if (SendAndReceive(bm.array, ref modbus_value))
            {
                if (count == modbus_value[8])
                {
                    return modbus_value.GetByteArray(8 + 1, count);
                }
            }
            return null;
        }

        #endregion

        #region 读取保持寄存器

        /// <summary>
        /// 读取保持寄存器的值，需要指定起始地址，寄存器数量
        /// </summary>
        /// <param name="iAddress">起始地址</param>
        /// <param name="iLength">长度</param>
        /// <returns>字节数组的结果对象</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ReadKeepReg(int iAddress, int iLength)
        {
            ByteArray bm = new ByteArray();
            bm.Add(new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x06, SlaveAddress, 0x03 });
            bm.Add((byte)(iAddress / 256));
            bm.Add((byte)(iAddress % 256));
            bm.Add((byte)(iLength / 256));
            bm.Add((byte)(iLength % 256));
            // Each register is two bytes, so 2 registers expect count 4 and a reply of 9 + 4 = 13
            // bytes.
            int count = iLength * 2;
            byte[] modbus_value = null;
            if (SendAndReceive(bm.array, ref modbus_value))
            {
                // The reply must be exactly header, function, byte count and data. SendAndReceive
                // stops at the first empty poll once data has arrived, so a reply split across
                // polls fails here.
                if (modbus_value.Length == 9 + count)
                {
                    if (count == modbus_value[8])
                    {
                        // The register bytes are returned in the order they arrived; DataFormat is
                        // not applied on reads.
                        return modbus_value.GetByteArray(8 + 1, count);
                    }
                }
            }
            return null;
        }


        #endregion

        #region 读取输入寄存器

        /// <summary>
        /// 读取输入寄存器的值，需要指定起始地址，寄存器数量
        /// </summary>
        /// <param name="iAddress">起始地址</param>
        /// <param name="iLength">长度</param>
        /// <returns>字节数组的结果对象</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ReadInputReg(int iAddress, int iLength)
        {
            ByteArray bm = new ByteArray();
            // Same as ReadKeepReg except for function code 0x04; the same length and byte-count
            // checks apply.
            bm.Add(new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x06, SlaveAddress, 0x04 });
            bm.Add((byte)(iAddress / 256));
            bm.Add((byte)(iAddress % 256));
            bm.Add((byte)(iLength / 256));
            bm.Add((byte)(iLength % 256));
            int count = iLength * 2;
            byte[] modbus_value = null;
            if (SendAndReceive(bm.array, ref modbus_value))
            {
                if (modbus_value.Length == 9 + count)
                {
                    if (count == modbus_value[8])
                    {
                        return modbus_value.GetByteArray(8 + 1, count);
                    }
                }
            }
            return null;
        }
        #endregion

        #region 强置线圈

        /// <summary>
        /// 写一个线圈为开或关
        /// </summary>
        /// <param name="iAddress">线圈地址</param>
        /// <param name="SetValue">true为ON,false为OFF</param>
        /// <returns>是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ForceCoil(int iAddress, bool SetValue)
        {
            ByteArray bm = new ByteArray();
            bm.Add(new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x06, SlaveAddress, 0x05 });
            bm.Add((byte)(iAddress / 256));
            bm.Add((byte)(iAddress % 256));
            // Function 0x05 encodes ON as 0xFF00 and OFF as 0x0000.
            bm.Add(SetValue == true ? new byte[] { 0xFF, 0x00 } : new byte[] { 0x00, 0x00 });

            byte[] modbus_value = null;
            if (SendAndReceive(bm.array, ref modbus_value))
            {
                // A successful single-coil write is answered with an exact echo of the request, so
                // any other reply, including an exception reply, gives false.
                return ByteArrayLib.ByteArrayEquals(bm.array, modbus_value);
            }
            return false;
        }

        #endregion

        #region 预置单寄存器

        /// <summary>
        /// 写一个short类型的数据
        /// </summary>
        /// <param name="iAddress">寄存器地址位置</param>
        /// <param name="SetValue">数据值</param>
        /// <returns>是否写入成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetSingleReg(int iAddress, short SetValue)
        {
            ByteArray bm = new ByteArray();
            bm.Add(new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x06, SlaveAddress, 0x06 });
            bm.Add((byte)(iAddress / 256));
            bm.Add((byte)(iAddress % 256));
            // The order of the two value bytes is left to GetByteArrayFromShort with the current
            // DataFormat.
            bm.Add(ByteArrayLib.GetByteArrayFromShort(SetValue, DataFormat));
            byte[] modbus_value = null;
            if (SendAndReceive(bm.array, ref modbus_value))
            {
                // Success means the reply is byte-for-byte equal to the request.
                return ByteArrayLib.ByteArrayEquals(bm.array, modbus_value);
            }
            return false;
        }

        /// <summary>
        /// 写一个ushort类型的数据
        /// </summary>
        /// <param name="iAddress">寄存器地址位置</param>
        /// <param name="SetValue">数据值</param>
        /// <returns>是否写入成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetSingleReg(int iAddress, ushort SetValue)
        {
            ByteArray bm = new ByteArray();
            bm.Add(new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x06, SlaveAddress, 0x06 });
            bm.Add((byte)(iAddress / 256));
            bm.Add((byte)(iAddress % 256));
            // Same as the short overload, with the ushort converter.
            bm.Add(ByteArrayLib.GetByteArrayFromUShort(SetValue, DataFormat));
            byte[] modbus_value = null;
            if (SendAndReceive(bm.array, ref modbus_value))
            {
                return ByteArrayLib.ByteArrayEquals(bm.array, modbus_value);
            }
            return false;
        }

        #endregion

        #region 预置多寄存器

        /// <summary>
        /// 预置字节数组到指定的地址中
        /// </summary>
        /// <param name="iAddress">地址</param>
        /// <param name="SetValue">数据值</param>
        /// <returns>写入是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iAddress, byte[] SetValue)
        {
            // Registers are 16 bits wide, so null, empty or odd-length data is rejected before any
            // network traffic.
            if (SetValue == null || SetValue.Length == 0 || SetValue.Length % 2 == 1)
            {
                return false;
            }
            int wordCount = SetValue.Length / 2;
            ByteArray bm = new ByteArray();
            bm.Add(new byte[] { 0x00, 0x00, 0x00, 0x00 });
            // The header length counts unit id, function code, two address bytes, two quantity
            // bytes and the byte-count byte (7), plus the data; 4 data bytes give 11 (0x000B).
            int requestLength = 0x07 + SetValue.Length;
            bm.Add((byte)(requestLength / 256));
            bm.Add((byte)(requestLength % 256));
            bm.Add(new byte[] { SlaveAddress, 0x10 });
            bm.Add((byte)(iAddress / 256));
            bm.Add((byte)(iAddress % 256));
            bm.Add((byte)(wordCount / 256));
            bm.Add((byte)(wordCount % 256));
            // The byte count is sent as one byte.
            bm.Add((byte)(SetValue.Length));
            bm.Add(SetValue);
            byte[] modbus_value = null;
            if (SendAndReceive(bm.array, ref modbus_value))
            {
                // A function 0x10 reply echoes the first 12 request bytes (header, unit, function,
                // address, quantity), but its length field is 6. So bytes 4 and 5 of the copy are
                // patched to 0x0006 before comparing; a 4-byte write's 0x000B becomes 0x0006.
                byte[] ByteCheck = bm.array.GetByteArray(0, 12);
                ByteCheck[4] = 0x00;
                ByteCheck[5] = 0x06;
                return ByteArrayLib.ByteArrayEquals(ByteCheck, modbus_value);
            }
            return false;
        }

        /// <summary>
        /// 预置float数据到指定的地址中
        /// </summary>
        /// <param name="iAddress">地址</param>
        /// <param name="SetValue">数据值</param>
        /// <returns>写入是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iAddress, float SetValue)
        {
            // Like every typed overload below, this converts the value with ByteArrayLib under the
            // current DataFormat and reuses the byte[] overload, so its validation and echo check
            // apply.
            return PreSetMultiReg(iAddress, ByteArrayLib.GetByteArrayFromFloat(SetValue, DataFormat));
        }

        /// <summary>
        /// 预置int数据到指定的地址中
        /// </summary>
        /// <param name="iAddress">地址</param>
        /// <param name="SetValue">数据值</param>
        /// <returns>写入是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iAddress, int SetValue)
        {
            return PreSetMultiReg(iAddress, ByteArrayLib.GetByteArrayFromInt(SetValue, DataFormat));
        }

        /// <summary>
        /// 预置uint数据到指定的地址中
        /// </summary>
        /// <param name="iAddress">地址</param>
        /// <param name="SetValue">数据值</param>
        /// <returns>写入是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iAddress, uint SetValue)
        {
            return PreSetMultiReg(iAddress, ByteArrayLib.GetByteArrayFromUInt(SetValue, DataFormat));
        }

        /// <summary>
        /// 预置float数组到指定的地址中
        /// </summary>
        /// <param name="iAddress">地址</param>
        /// <param name="SetValue">数据值</param>
        /// <returns>写入是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iAddress, float[] SetValue)
        {
            // Array overloads convert the whole array into one byte block, so all elements go out
            // in a single request starting at iAddress.
            return PreSetMultiReg(iAddress, ByteArrayLib.GetByteArrayFromFloatArray(SetValue, DataFormat));
        }

        /// <summary>
        /// 预置int数组到指定的地址中
        /// </summary>
        /// <param name="iAddress">地址</param>
        /// <param name="SetValue">数据值</param>
        /// <returns>写入是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iAddress, int[] SetValue)
        {
            return PreSetMultiReg(iAddress, ByteArrayLib.GetByteArrayFromIntArray(SetValue, DataFormat));
        }

        /// <summary>
        /// 预置short数组到指定的地址中
        /// </summary>
        /// <param name="iAddress">地址</param>
        /// <param name="SetValue">数据值</param>
        /// <returns>写入是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iAddress, short[] SetValue)
        {
            return PreSetMultiReg(iAddress, ByteArrayLib.GetByteArrayFromShortArray(SetValue, DataFormat));
        }

        /// <summary>
        /// 预置uint数组到指定的地址中
        /// </summary>
        /// <param name="iAddress">地址</param>
        /// <param name="SetValue">数据值</param>
        /// <returns>写入是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iAddress, uint[] SetValue)
        {
            return PreSetMultiReg(iAddress, ByteArrayLib.GetByteArrayFromUIntArray(SetValue, DataFormat));
        }

        /// <summary>
        /// 预置ushort数组到指定的地址中
        /// </summary>
        /// <param name="iAddress">地址</param>
        /// <param name="SetValue">数据值</param>
        /// <returns>写入是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iAddress, ushort[] SetValue)
        {
            return PreSetMultiReg(iAddress, ByteArrayLib.GetByteArrayFromUShortArray(SetValue, DataFormat));
        }

        /// <summary>
        /// 预置 long类型 到指定的地址中
        /// </summary>
        /// <param name="iAddress">起始地址</param>
        /// <param name="SetValue">写入值</param>
        /// <returns>是否写入成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iAddress, long SetValue)
        {
            return PreSetMultiReg(iAddress, ByteArrayLib.GetByteArrayFromLong(SetValue, DataFormat));
        }

        /// <summary>
        /// 预置ulong型到指定的地址中
        /// </summary>
        /// <param name="iAddress">地址</param>
        /// <param name="SetValue">数据值</param>
        /// <returns>写入是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iAddress, ulong SetValue)
        {
            return PreSetMultiReg(iAddress, ByteArrayLib.GetByteArrayFromULong(SetValue, DataFormat));
        }

        /// <summary>
        /// 预置double型到指定的地址中
        /// </summary>
        /// <param name="iAddress">地址</param>
        /// <param name="SetValue">数据值</param>
        /// <returns>写入是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iAddress, double SetValue)
        {
            return PreSetMultiReg(iAddress, ByteArrayLib.GetByteArrayFromDouble(SetValue, DataFormat));
        }

        /// <summary>
        /// 预置 long数组 到指定的地址中
        /// </summary>
        /// <param name="iAddress">起始地址</param>
        /// <param name="SetValue">写入值</param>
        /// <returns>是否写入成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iAddress, long[] SetValue)
        {
            return PreSetMultiReg(iAddress, ByteArrayLib.GetByteArrayFromLongArray(SetValue, DataFormat));
        }

        /// <summary>
        /// 预置ulong数组到指定的地址中
        /// </summary>
        /// <param name="iAddress">地址</param>
        /// <param name="SetValue">数据值</param>
        /// <returns>写入是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iAddress, ulong[] SetValue)
        {
            return PreSetMultiReg(iAddress, ByteArrayLib.GetByteArrayFromULongArray(SetValue, DataFormat));
        }

        /// <summary>
        /// 预置double数组到指定的地址中
        /// </summary>
        /// <param name="iAddress">地址</param>
        /// <param name="SetValue">数据值</param>
        /// <returns>写入是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iAddress, double[] SetValue)
        {
            return PreSetMultiReg(iAddress, ByteArrayLib.GetByteArrayFromDoubleArray(SetValue, DataFormat));
        }

        /// <summary>
        /// 预置布尔值到指定的地址的位中去
        /// </summary>
        /// <param name="iAddress">100.5字符串，表示100地址的第5位</param>
        /// <param name="SetValue">写入值</param>
        /// <returns>是否写入成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetBoolReg(string iAddress, bool SetValue)
        {
            // The address must look like "register.bit", e.g. "100.5" for bit 5 of register 100; a
            // plain number returns false.
            if (!iAddress.Contains('.'))
            {
                return false;
            }
            string[] address = iAddress.Split('.');
            if (address.Length != 2)
            {
                return false;
            }

            // int.Parse throws on non-numeric parts; this method does not catch it, but Write
            // does.
            int finalAddress = int.Parse(address[0]);
            int bitIndex = int.Parse(address[1]);
            // Only bits 0 through 15 of a 16-bit register are accepted.
            if (bitIndex >= 16 || bitIndex < 0)
            {
                return false;
            }

            // 读取数据
            byte[] bytes = ReadKeepReg(finalAddress, 1);
            if (bytes == null)
            {
                return false;
            }

            if (bytes.Length != 2)
            {
                return false;
            }

            // The bytes are combined with the chosen bit set or cleared under DataFormat, and the
            // result is written back through PreSetSingleReg, which encodes it again with the same
            // DataFormat.
            return PreSetSingleReg(finalAddress, ShortLib.SetbitValueFrom2ByteArray(bytes, bitIndex, SetValue, DataFormat));
        }

        #endregion

        #region 强制多线圈

        /// <summary>
        /// 强制多线圈，也就是可以为true或是false，强行设置DO的值
        /// </summary>
        /// <param name="iAddress">线圈地址</param>
        /// <param name="SetValue">设置的多线圈值</param>
        /// <returns>是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ForceMultiCoil(int iAddress, bool[] SetValue)
        {
            byte[] buffer = ByteArrayLib.GetByteArrayFromBoolArray(SetValue);
            // A null result from the bool packer ends the call before any frame is built.
            if (buffer == null) return false;

            ByteArray bm = new ByteArray();
            bm.Add(new byte[] { 0x00, 0x00, 0x00, 0x00 });
            // Same length rule as PreSetMultiReg: 7 fixed bytes plus the packed coil bytes.
            int requestLength = 0x07 + buffer.Length;
            bm.Add((byte)(requestLength / 256));
            bm.Add((byte)(requestLength % 256));
            bm.Add(new byte[] { SlaveAddress, 0x0F });
            bm.Add((byte)(iAddress / 256));
            bm.Add((byte)(iAddress % 256));
            // The quantity is the number of coils, while the byte count below is the number of
            // packed bytes; if 10 coils pack into 2 bytes, the frame carries quantity 10, byte
            // count 2 and length 9.
            bm.Add((byte)(SetValue.Length / 256));
            bm.Add((byte)(SetValue.Length % 256));
            bm.Add((byte)(buffer.Length));
            bm.Add(buffer);
            byte[] modbus_value = null;
            if (SendAndReceive(bm.array, ref modbus_value))
            {
                // Same echo check as PreSetMultiReg: the first 12 request bytes with the length
                // field patched to 6.
                byte[] ByteCheck = bm.array.GetByteArray(0, 12);
                ByteCheck[4] = 0x00;
                ByteCheck[5] = 0x06;
                return ByteArrayLib.ByteArrayEquals(ByteCheck, modbus_value);
            }
            return false;
        }

        #endregion

        #region 设备同步通信方法


        /// <summary>
        /// 发送modbus命令，并获取反馈信息
        /// </summary>
        /// <param name="SendByte">命令</param>
        /// <param name="response">反馈报文</param>
        /// <returns>是否成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool SendAndReceive(byte[] SendByte, ref byte[] response)
        {
            // The lock covers the send and the whole reply wait, and the finally block releases it
            // even when the socket throws.
            InteractiveLock.Enter();
            // Each Receive reads up to 1024 bytes; larger replies are assembled from several reads
            // in Reply.
            byte[] result = new byte[1024];
            MemoryStream Reply = new MemoryStream();
            

            try
            {
                // Blocks for up to the SendTimeOut that Connect applied to the socket.
                tcpclient.Send(SendByte, SendByte.Length, SocketFlags.None);

                // Counts empty polls; it only matters before the first reply byte arrives.
                int ConnectionNumber = 0;
                while (true) // 循环
                {
                    // Sleeps before every poll, so even an immediate reply costs at least
                    // SleepTime ms.
                    Thread.Sleep(SleepTime);

                    // Receive is called only when bytes are already buffered, so it does not wait
                    // on ReceiveTimeOut here.
                    if (tcpclient.Available > 0)
                    {
                        int receive = tcpclient.Receive(result, SocketFlags.None);
                        Reply.Write(result, 0, receive);
                    }
                    else
                    {
                        ConnectionNumber++;
                        // Once any data has arrived, the first empty poll ends the reply, so the
                        // reply length is decided by timing and never by the Modbus length field.
                        if (Reply.Length > 0) break;
                        // With the defaults (10 polls of 10 ms) the call gives up roughly 100 ms
                        // after sending if nothing arrives, and leaves response unchanged.
                        if (ConnectionNumber >= WaitTimes) return false;
                        continue;
                    }
                }

                // response is assigned only on this path, so callers that pass null keep null on
                // every failure.
                response = Reply.ToArray();
                Reply.Dispose();
                return true;
            }
            catch (Exception)
            {
                // Any exception, including one from a null or closed socket, becomes false; the
                // finally block still releases the lock.
                return false;
            }
            finally
            {
                InteractiveLock.Leave();
            }
        }

        #endregion



        #region Write
        /// <summary>
        /// 写入指定类型的数据
        /// </summary>
        /// <param name="address">地址</param>
        /// <param name="value">原始数据值</param>
        /// <param name="dataType">数据类型</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MelrotroResult Write(string address, string value, DataType dataType)
        {
            MelrotroResult result = new MelrotroResult();

            try
            {
                switch (dataType)
                {
                    case DataType.Bool:

                        // A plain integer address is written as a coil (function 0x05); any other
                        // text goes to PreSetBoolReg as "register.bit". The value counts as on
                        // only for "1" or a case-insensitive "true"; a null value throws and is
                        // caught below.
                        if (int.TryParse(address, out int int_addr))
                        {
                            result.IsSuccess = ForceCoil(int_addr, value == "1" || value.ToLower() == "true");
                        }
                        else
                        {
                            result.IsSuccess = PreSetBoolReg(address, value == "1" || value.ToLower() == "true");
                        }

                        break;
                    // Byte writes send nothing and return the result as constructed.
                    case DataType.Byte:
                        break;
                    case DataType.Short:
                        // Convert.ToInt16 and the other conversions throw on text that is out of
                        // range or not a number; the catch below turns that into a failed result
                        // with a message.
                        result.IsSuccess = PreSetSingleReg(int.Parse(address), Convert.ToInt16(value));
                        break;
                    case DataType.Int:
                        // Types wider than 16 bits go through the multi-register write, which uses
                        // the current DataFormat.
                        result.IsSuccess = PreSetMultiReg(int.Parse(address), Convert.ToInt32(value));
                        break;
                    case DataType.Long:
                        result.IsSuccess = PreSetMultiReg(int.Parse(address), Convert.ToInt64(value));
                        break;
                    case DataType.UShort:
                        result.IsSuccess = PreSetSingleReg(int.Parse(address), Convert.ToUInt16(value));
                        break;
                    case DataType.UInt:
                        result.IsSuccess = PreSetMultiReg(int.Parse(address), Convert.ToUInt32(value));
                        break;
                    case DataType.ULong:
                        result.IsSuccess = PreSetMultiReg(int.Parse(address), Convert.ToUInt64(value));
                        break;
                    case DataType.Float:
                        result.IsSuccess = PreSetMultiReg(int.Parse(address), Convert.ToSingle(value));
                        break;
                    case DataType.Double:
                        result.IsSuccess = PreSetMultiReg(int.Parse(address), Convert.ToDouble(value));
                        break;
                    case DataType.String:
                        // Only the part of the address before '.' is used as the register; an
                        // address without '.' throws in Substring and is caught below. Odd-length
                        // text is padded with one "\0" so the byte count is even: "ABC" becomes
                        // "ABC\0", 4 bytes, 2 registers.
                        result.IsSuccess = PreSetMultiReg(int.Parse(address.Substring(0, address.IndexOf('.'))), (value.Length % 2 == 1 ? value + "\0" : value).GetByteArrayFromString(Encoding.ASCII));

                        break;
                    default:
                        // Any DataType not listed gets the library's failed result.
                        result = MelrotroResult.CreateFailedResult();
                        break;
                }
            }
            catch (Exception ex)
            {
                // Every exception thrown while parsing or writing ends here; its message is kept
                // for the caller instead of being rethrown.
                result.IsSuccess = false;
                result.Message = ex.Message;
            }

            return result;
        }

        #endregion
    }
}
