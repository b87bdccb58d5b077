/*
 * Reads and writes Modbus data over a TCP socket using the Modbus ASCII framing. Each operation
 * builds a binary request (device address, function code, start address, then a count or value)
 * and appends an LRC byte. It converts that request to ASCII, wraps it in ':' and CR/LF, and hands
 * it to SendAndReceive, which runs one exchange at a time under a lock. Read methods unwrap the
 * reply through GetCoreFromAsciiMsg and check the function code and byte count; write methods
 * compare the reply with the request. Connect must succeed before any exchange, because the socket
 * field starts out null.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Net;
using System.IO;
using System.Threading;

namespace pelroNex
{
    /// <summary>
    /// One instance owns one socket, and each Connect call replaces it, so every read and write
    /// goes to the most recent connection.
    /// </summary>
    public class ModbusAsciiOverTCP
    {
        /// <summary>
        /// tcp客户端
        /// </summary>
        private Socket tcpclient = null;
        /// <summary>
        /// TCP连接超时时间，单位毫秒
        /// </summary>
        public int ConnectTimeOut { get; set; } = 2000;
        /// <summary>
        /// 发送超时时间
        /// </summary>
        public int SendTimeOut { get; set; } = 2000;
        /// <summary>
        /// 接收超时时间
        /// </summary>
        public int ReceiveTimeOut { get; set; } = 2000;
        /// <summary>
        /// 传输数据的大小端格式
        /// </summary>
        public Common.DataFormat DataFormat { get; set; } = Common.DataFormat.ABCD;
       
        /// <summary>
        /// 连接指定ip和端口号的设备
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <returns></returns>
        public bool Connect(string ip, string port) 
        {
            // The timeouts are copied into the socket here, so changing ReceiveTimeOut or
            // SendTimeOut later has no effect until Connect is called again.
            tcpclient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            tcpclient.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, this.ReceiveTimeOut);
            tcpclient.SetSocketOption(SocketOptionLevel.Socket,SocketOptionName.SendTimeout, this.SendTimeOut);

            // IPAddress.Parse and int.Parse throw on malformed text, and nothing in this method
            // catches them, so the exception reaches the caller. Only IPv4 addresses fit the
            // InterNetwork socket.
            IPEndPoint iPEndPoint = new IPEndPoint(IPAddress.Parse(ip), int.Parse(port));
            IAsyncResult iar = tcpclient.BeginConnect(iPEndPoint, null, null);
            // Blocks for at most ConnectTimeOut milliseconds. The connection counts as made only
            // if the attempt has both completed and left the socket connected. A refused or
            // timed-out attempt closes the socket and returns false.
            iar.AsyncWaitHandle.WaitOne(ConnectTimeOut, true);
            if (!iar.IsCompleted || !tcpclient.Connected)
            {
                tcpclient.Close();
                return false;
            }
            return true;
        }
        /// <summary>
        /// 强制释放资源，断开TCP连接
        /// </summary>
        /// <returns></returns>
        public void DisConnect()
        {
            // The null-conditional lets this run safely even if Connect was never called.
            tcpclient?.Close();
        }
        /// <summary>
        /// 读线圈
        /// </summary>
        /// <param name="iDevAdd"></param>
        /// <param name="iAddress"></param>
        /// <param name="iLength"></param>
        /// <returns></returns>
        public byte[] ReadOutputStatus(int iDevAdd, int iAddress, int iLength)
        {
            // Request layout is device, function 1, address high/low, count high/low. For example,
            // device 1, address 100 and 10 coils give 01 01 00 64 00 0A, whose byte sum is 112
            // (0x70), so LRC appends 0x90. The casts keep only the low 8 bits of the device id,
            // and only the low 16 bits of the address and count.
            ByteArray send = new ByteArray();
            send.Add(new byte[] { (byte)iDevAdd });
            send.Add(new byte[] { 1 });
            send.Add(new byte[] { (byte)(iAddress / 256), (byte)(iAddress % 256) });
            send.Add(new byte[] { (byte)(iLength / 256), (byte)(iLength % 256) });
            send.Add(LRC(send.array)); ;
            // The ASCII form, not the binary bytes, is what travels on the wire, and the reply is
            // decoded back the same way.
            byte[] bytes = send.array.GetAsciiBytesFromByteArray();


            byte[] finalsend = ByteArrayLib.CombineThreeByteArray(new byte[] { 0x3A }, bytes, new byte[] { 0x0D, 0x0A });//起始位要加上“：”同时结束位为CR/LF:0x3A,0x0D,0x0A。

            // Coils are packed eight per byte, so the expected byte count is rounded up: 10 coils
            // need 2 bytes, and 16 coils also need 2.
            int RequireLength = iLength % 8 == 0 ? iLength / 8 : iLength / 8 + 1;
            byte[] receive = null;
            if (SendAndReceive(finalsend,ref receive))
            {
                // A reply is only considered if it arrived, is framed by ':' and CR/LF, and passes
                // the LRC check; otherwise core is null.
                byte[] core = GetCoreFromAsciiMsg(receive);
                // The decoded core is device, function, byte count, then data, so its length must
                // be exactly 3 plus the data size. An exception reply, which carries a different
                // function code and length, fails these checks and yields null.
                if(core !=null && core.Length == RequireLength + 3)
                {
                    if (core[1] == 1 && core[2] == RequireLength)
                    {
                        // The packed coil bytes are returned as received; unpacking them into
                        // individual bits is left to the caller.
                        return core.GetByteArray(3, RequireLength);
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 获取离散量输入数据
        /// </summary>
        /// <param name="iDevAdd"></param>
        /// <param name="iAddress"></param>
        /// <param name="iLength"></param>
        /// <returns></returns>
        public byte[] ReadInputStatus(int iDevAdd, int iAddress, int iLength)
        {
            ByteArray send = new ByteArray();
            send.Add(new byte[] { (byte)iDevAdd });
            // Same exchange as ReadOutputStatus except for function code 2, which the reply check
            // below also expects.
            send.Add(new byte[] { 2 });
            send.Add(new byte[] { (byte)(iAddress / 256), (byte)(iAddress % 256) });
            send.Add(new byte[] { (byte)(iLength / 256), (byte)(iLength % 256) });
            send.Add(LRC(send.array)); ;
            byte[] bytes = send.array.GetAsciiBytesFromByteArray();


            byte[] finalsend = ByteArrayLib.CombineThreeByteArray(new byte[] { 0x3A }, bytes, new byte[] { 0x0D, 0x0A });//起始位要加上“：”同时结束位为CR/LF:0x3A,0x0D,0x0A。

            int RequireLength = iLength % 8 == 0 ? iLength / 8 : iLength / 8 + 1;
            byte[] receive = null;
            if (SendAndReceive(finalsend, ref receive))
            {
                byte[] core = GetCoreFromAsciiMsg(receive);
                if (core != null && core.Length == RequireLength + 3)
                {
                    if (core[1] == 2 && core[2] == RequireLength)
                    {
                        return core.GetByteArray(3, RequireLength);
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 读保持寄存器
        /// </summary>
        /// <param name="iDevAdd"></param>
        /// <param name="iAddress"></param>
        /// <param name="iLength"></param>
        /// <returns></returns>
        public byte[] ReadKeepReg(int iDevAdd, int iAddress, int iLength)
        {
            ByteArray send = new ByteArray();
            send.Add(new byte[] { (byte)iDevAdd });
            send.Add(new byte[] { 3 });
            send.Add(new byte[] { (byte)(iAddress / 256), (byte)(iAddress % 256) });
            send.Add(new byte[] { (byte)(iLength / 256), (byte)(iLength % 256) });
            send.Add(LRC(send.array)); ;
            byte[] bytes = send.array.GetAsciiBytesFromByteArray();


            byte[] finalsend = ByteArrayLib.CombineThreeByteArray(new byte[] { 0x3A }, bytes, new byte[] { 0x0D, 0x0A });//起始位要加上“：”同时结束位为CR/LF:0x3A,0x0D,0x0A。

            // Each register is two bytes. For example, 10 registers expect 20 data bytes and a
            // 23-byte core. Because the reply's byte-count field is a single byte, only requests
            // whose byte count fits in one byte (up to 127 registers) can match.
            int RequireLength = iLength * 2;
            byte[] receive = null;
            if (SendAndReceive(finalsend, ref receive))
            {
                byte[] core = GetCoreFromAsciiMsg(receive);
                if (core != null && core.Length == 3 + RequireLength)
                {
                    if (core[1] == 3 && core[2] == RequireLength)
                    {
                        // Register bytes come back in wire order; DataFormat is not applied on
                        // reads.
                        return core.GetByteArray(3, RequireLength);
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 读输入寄存器
        /// </summary>
        /// <param name="iDevAdd"></param>
        /// <param name="iAddress"></param>
        /// <param name="iLength"></param>
        /// <returns></returns>
        public byte[] ReadInputReg(int iDevAdd, int iAddress, int iLength)
        {
            ByteArray send = new ByteArray();
            send.Add(new byte[] { (byte)iDevAdd });
            // Same exchange as ReadKeepReg except for function code 4, which the reply check below
            // also expects.
            send.Add(new byte[] { 4 });
            send.Add(new byte[] { (byte)(iAddress / 256), (byte)(iAddress % 256) });
            send.Add(new byte[] { (byte)(iLength / 256), (byte)(iLength % 256) });
            send.Add(LRC(send.array)); ;
            byte[] bytes = send.array.GetAsciiBytesFromByteArray();


            byte[] finalsend = ByteArrayLib.CombineThreeByteArray(new byte[] { 0x3A }, bytes, new byte[] { 0x0D, 0x0A });//起始位要加上“：”同时结束位为CR/LF:0x3A,0x0D,0x0A。

            int RequireLength = iLength * 2;
            byte[] receive = null;
            if (SendAndReceive(finalsend, ref receive))
            {
                byte[] core = GetCoreFromAsciiMsg(receive);
                if (core != null && core.Length == 3 + RequireLength)
                {
                    if (core[1] == 4 && core[2] == RequireLength)
                    {
                        return core.GetByteArray(3, RequireLength);
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 强制线圈设置，设置单个bool量
        /// </summary>
        /// <param name="iDevAdd">设备标识</param>
        /// <param name="iAddress">地址</param>
        /// <param name="SetValue">状态</param>
        /// <returns></returns>
        public bool ForceCoil(int iDevAdd, int iAddress, bool SetValue)
        {
            ByteArray send = new ByteArray();
            send.Add(new byte[] { (byte)iDevAdd });
            send.Add(new byte[] { 5 });
            send.Add(new byte[] { (byte)(iAddress / 256), (byte)(iAddress % 256) });
            // Modbus encodes a coil value as 0xFF00 for on and 0x0000 for off.
            byte[] bytes = SetValue ? new byte[] { 0xFF, 0x00 } : new byte[] { 0x00, 0x00 };
            send.Add(bytes);
            send.Add(LRC(send.array));

            byte[] SendMsg = send.array.GetAsciiBytesFromByteArray();
            byte[] tcpWriteBuff = ByteArrayLib.CombineThreeByteArray(new byte[] { 0x3A }, SendMsg, new byte[] { 0x0D, 0x0A });//起始位要加上“：”同时结束位为CR/LF:0x3A,0x0D,0x0A。
            byte[] receive = null;
            if(SendAndReceive(tcpWriteBuff,ref receive))
            {
                // For this function the device replies with an echo of the request, so success
                // means the whole received frame equals the sent frame.
                return tcpWriteBuff.ByteArrayEquals(receive);
            }
            return false;
        }
        /// <summary>
        /// 预设寄存器，设置单个寄存器
        /// </summary>
        /// <param name="iDevAdd">设备标识</param>
        /// <param name="iAddress">地址</param>
        /// <param name="SetValue">值</param>
        /// <returns></returns>
        public bool PreSetSingleReg(int iDevAdd, int iAddress, short SetValue)
        {
            ByteArray send = new ByteArray();
            send.Add(new byte[] { (byte)iDevAdd });
            send.Add(new byte[] { 6 });
            send.Add(new byte[] { (byte)(iAddress / 256), (byte)(iAddress % 256) });
            // The two value bytes are ordered according to DataFormat. The result then goes
            // through the same echo comparison as ForceCoil.
            send.Add(SetValue.GetByteArrayFromShort(DataFormat));
            send.Add(LRC(send.array));

            byte[] SendMsg = send.array.GetAsciiBytesFromByteArray();
            byte[] tcpWriteBuff = ByteArrayLib.CombineThreeByteArray(new byte[] { 0x3A }, SendMsg, new byte[] { 0x0D, 0x0A });//起始位要加上“：”同时结束位为CR/LF:0x3A,0x0D,0x0A。

            byte[] receive = null;
            if (SendAndReceive(tcpWriteBuff, ref receive))
            {
                return tcpWriteBuff.ByteArrayEquals(receive);
            }
            return false;
        }
        /// <summary>
        /// Identical to the short overload except for the unsigned conversion, so values up to
        /// 65535 are written without being treated as negative.
        /// </summary>
        public bool PreSetSingleReg(int iDevAdd, int iAddress, ushort SetValue)
        {
            ByteArray send = new ByteArray();
            send.Add(new byte[] { (byte)iDevAdd });
            send.Add(new byte[] { 6 });
            send.Add(new byte[] { (byte)(iAddress / 256), (byte)(iAddress % 256) });
            send.Add(SetValue.GetByteArrayFromUShort(DataFormat));
            send.Add(LRC(send.array));

            byte[] SendMsg = send.array.GetAsciiBytesFromByteArray();
            byte[] tcpWriteBuff = ByteArrayLib.CombineThreeByteArray(new byte[] { 0x3A }, SendMsg, new byte[] { 0x0D, 0x0A });//起始位要加上“：”同时结束位为CR/LF:0x3A,0x0D,0x0A。

            byte[] receive = null;
            if (SendAndReceive(tcpWriteBuff, ref receive))
            {
                return tcpWriteBuff.ByteArrayEquals(receive);
            }
            return false;
        }

        /// <summary>
        /// 批量强制线圈，设置多个
        /// </summary>
        /// <param name="iDevAdd"></param>
        /// <param name="iAddress"></param>
        /// <param name="SetValue"></param>
        /// <returns></returns>
        public bool ForceMultiCoil(int iDevAdd, int iAddress, bool[] SetValue)
        {
            // The bools are packed into bytes first. A null result aborts before anything is sent.
            byte[] bytes = SetValue.GetByteArrayFromBoolArray();
            if (bytes == null)
                return false;
            ByteArray send = new ByteArray();
            send.Add(new byte[] { (byte)iDevAdd });
            send.Add(new byte[] { 0x0F });
            send.Add(new byte[] { (byte)(iAddress / 256), (byte)(iAddress % 256) });
            // The quantity field counts coils (the bool array length), while the next byte counts
            // the packed data bytes.
            send.Add(new byte[] { (byte)(SetValue.Length / 256), (byte)(SetValue.Length % 256) });//线圈数量
            send.Add((byte)bytes .Length);
            send.Add(bytes);
            send.Add(LRC(send.array));

            byte[] SendMsg = send.array.GetAsciiBytesFromByteArray();
            byte[] tcpWriteBuff = ByteArrayLib.CombineThreeByteArray(new byte[] { 0x3A }, SendMsg, new byte[] { 0x0D, 0x0A });//起始位要加上“：”同时结束位为CR/LF:0x3A,0x0D,0x0A。

            byte[] receive = null;
            if (SendAndReceive(tcpWriteBuff, ref receive))
            {
                // The reply to function 15 repeats device, function, start address and quantity.
                // In ASCII these take the ':' plus 12 characters, so only those first 13 bytes of
                // reply and request are compared; the data part of the request is never echoed.
                byte[] previous = receive.GetByteArray(0, 13);

                return tcpWriteBuff.GetByteArray(0, 13).ByteArrayEquals(previous);
            }
            return false;
        }
        /// <summary>
        /// 预设寄存器，设置单个布尔值
        /// </summary>
        /// <param name="iDevAdd"></param>
        /// <param name="iAddress"></param>
        /// <param name="SetValue"></param>
        /// <returns></returns>
        public bool PreSetBoolReg(int iDevAdd, string iAddress, bool SetValue)
        {
            // The address uses the form "register.bit". For example, "40.3" targets bit 3 of
            // holding register 40.
            if (!iAddress.Contains('.'))//地址点表地址
            {
                return false;
            }
            string[] address = iAddress.Split(new char[] { '.' });
            if (address.Length != 2)
            {
                return false;
            }
            // int.Parse throws on a non-numeric part. Write catches that; a direct caller of this
            // method does not get that protection.
            int Hight = int.Parse(address[0]);
            int Low = int.Parse(address[1]);
            // A register has 16 bits, so only bit indexes 0 to 15 are accepted.
            if (Low >= 16 || Low < 0)
            {
                return false;
            }
            // This is a read-modify-write. The current register value is read, one bit is changed
            // in the two returned bytes using DataFormat, and the whole register is written back
            // with function 6. The read and the write are separate exchanges, each taking the lock
            // on its own.
            byte[] ReadBytes= ReadKeepReg(iDevAdd, Hight, 1);
            if (ReadBytes == null)
            {
                return false;
            }
            if (ReadBytes.Length != 2) {
                return false;
            }

            return PreSetSingleReg(iDevAdd, Hight, ReadBytes.SetbitValueFrom2ByteArray(Low, SetValue,DataFormat));
        }
        /// <summary>
        /// 预设多个寄存器的值
        /// </summary>
        /// <param name="iDevAdd">设备标识</param>
        /// <param name="iAddress">起始地址</param>
        /// <param name="SetValue">要写入的值</param>
        /// <returns></returns>
        public bool PreSetMultiReg(int iDevAdd, int iAddress, byte[] SetValue)
        {
            // Registers are two bytes wide, so the payload must be non-empty and of even length.
            // For example, 4 bytes become 2 registers.
            if (SetValue == null || SetValue.Length == 0 || SetValue.Length % 2 == 1)
            {
                return false;
            }
            int registerLength = SetValue.Length / 2;
            ByteArray send = new ByteArray();
            send.Add(new byte[] { (byte)iDevAdd });
            send.Add(new byte[] { 16 });
            send.Add(new byte[] { (byte)(iAddress / 256), (byte)(iAddress % 256) });
            send.Add(new byte[] { (byte)(registerLength / 256), (byte)(registerLength % 256) });//寄存器数量
            // The byte-count field is a single byte, so the cast keeps only the low 8 bits of the
            // payload length.
            send.Add((byte)SetValue.Length);
            send.Add(SetValue);
            send.Add(LRC(send.array));

            byte[] SendMsg = send.array.GetAsciiBytesFromByteArray();
            byte[] tcpWriteBuff = ByteArrayLib.CombineThreeByteArray(new byte[] { 0x3A }, SendMsg, new byte[] { 0x0D, 0x0A });//起始位要加上“：”同时结束位为CR/LF:0x3A,0x0D,0x0A。

            byte[] receive = null;
            if (SendAndReceive(tcpWriteBuff, ref receive))
            {
                // Only the first six characters are compared: the ':', the two-character device
                // address, the two-character function code and the first character of the start
                // address.
                byte[] previous = receive.GetByteArray(0, 6);

                return tcpWriteBuff.GetByteArray(0, 6).ByteArrayEquals(previous);
            }
            return false;
        }
        /// <summary>
        /// Each typed overload converts its value to bytes in DataFormat order and delegates to the
        /// byte[] version. The register count follows from the byte length that the converter
        /// returns.
        /// </summary>
        public bool PreSetMultiReg(int iDevAdd, int iAddress, float SetValue)
        {
            return PreSetMultiReg(iDevAdd, iAddress, SetValue.GetByteArrayFromFloat(DataFormat));
        }
        public bool PreSetMultiReg(int iDevAdd, int iAddress, int SetValue)
        {
            return PreSetMultiReg(iDevAdd, iAddress, SetValue.GetByteArrayFromInt(DataFormat));
        }
        public bool PreSetMultiReg(int iDevAdd, int iAddress, uint SetValue)
        {
            return PreSetMultiReg(iDevAdd, iAddress, SetValue.GetByteArrayFromUInt(DataFormat));
        }
        public bool PreSetMultiReg(int iDevAdd, int iAddress, float[] SetValue)
        {
            return PreSetMultiReg(iDevAdd, iAddress, SetValue.GetByteArrayFromFloatArray(DataFormat));
        }
        public bool PreSetMultiReg(int iDevAdd, int iAddress, int[] SetValue)
        {
            return PreSetMultiReg(iDevAdd, iAddress, SetValue.GetByteArrayFromIntArray(DataFormat));
        }
        public bool PreSetMultiReg(int iDevAdd, int iAddress, short[] SetValue)
        {
            return PreSetMultiReg(iDevAdd, iAddress, SetValue.GetByteArrayFromShortArray(DataFormat));
        }
        public bool PreSetMultiReg(int iDevAdd, int iAddress, uint[] SetValue)
        {
            return PreSetMultiReg(iDevAdd, iAddress, SetValue.GetByteArrayFromUIntArray(DataFormat));
        }

        public bool PreSetMultiReg(int iDevAdd, int iAddress, ushort[] SetValue)
        {
            return PreSetMultiReg(iDevAdd, iAddress, SetValue.GetByteArrayFromUShortArray(DataFormat));
        }

        public bool PreSetMultiReg(int iDevAdd, int iAddress, long SetValue)
        {
            return PreSetMultiReg(iDevAdd, iAddress, SetValue.GetByteArrayFromLong(DataFormat));
        }
        public bool PreSetMultiReg(int iDevAdd, int iAddress, ulong SetValue)
        {
            return PreSetMultiReg(iDevAdd, iAddress, SetValue.GetByteArrayFromULong(DataFormat));
        }
        public bool PreSetMultiReg(int iDevAdd, int iAddress, double SetValue)
        {
            return PreSetMultiReg(iDevAdd, iAddress, SetValue.GetByteArrayFromDouble(DataFormat));
        }
        public bool PreSetMultiReg(int iDevAdd, int iAddress, long[] SetValue)
        {
            return PreSetMultiReg(iDevAdd, iAddress, SetValue.GetByteArrayFromLongArray(DataFormat));
        }
        public bool PreSetMultiReg(int iDevAdd, int iAddress, ulong[] SetValue)
        {
            return PreSetMultiReg(iDevAdd, iAddress, SetValue.GetByteArrayFromULongArray(DataFormat));
        }
        public bool PreSetMultiReg(int iDevAdd, int iAddress, double[] SetValue)
        {
            return PreSetMultiReg(iDevAdd, iAddress, SetValue.GetByteArrayFromDoubleArray(DataFormat));
        }




        /// <summary>
        /// 传输休息时间
        /// </summary>
        public int SleepTime { get; set; } = 20;
        /// <summary>
        /// 等待响应次数
        /// </summary>
        public int WaitTimes { get; set; } = 10;
        /// <summary>
        /// 串口互锁对象，保证监控和通讯可以同时进行
        /// </summary>
        private Common.SimpleHybirdLock InteractiveLock = new Common.SimpleHybirdLock();
        /// <summary>
        /// 发送并且接收数据
        /// </summary>
        /// <param name="SendByte"></param>
        /// <returns></returns>
        private bool SendAndReceive(byte[] SendByte,ref byte[] response)
        {
           
            // The whole send-and-wait sequence runs under the lock, so concurrent callers cannot
            // interleave one request with another's reply.
            InteractiveLock.Enter();
            // Data is read in chunks of up to 1024 bytes and collected in the stream, so a reply
            // that arrives in several pieces is joined before it is returned.
            byte[] tcpReadBuff = new byte[1024];
            MemoryStream ms = new MemoryStream();
            try
            {
                // If Connect was never called, or the socket is closed, this throws. The catch
                // below turns that into a false return, and the finally block still releases the
                // lock.
                tcpclient.Send(SendByte, SendByte.Length, SocketFlags.None);//将SendByte以此方式发送出去
                int num = 0;
                // Polls every SleepTime milliseconds. Polls that find no data are counted, and the
                // method gives up after WaitTimes empty polls if nothing has arrived; with the
                // defaults that is about 10 × 20 = 200 ms. Once some bytes have arrived, the first
                // empty poll ends the reply, so a frame must reach the socket without a pause
                // longer than one polling interval.
                while (true)
                {
                    Thread.Sleep(SleepTime);
                    if (tcpclient.Available > 0)
                    {
                        int num2 = tcpclient.Receive(tcpReadBuff, SocketFlags.None);
                        ms.Write(tcpReadBuff, 0, num2);
                    }
                    else
                    {
                        num++;
                        if (num >= WaitTimes && ms.Length == 0)
                        {
                            return false;
                        }
                        if (ms.Length > 0)
                        {
                            break;
                        }
                    }
                }
                // response is assigned only on success, so after a false return the caller's
                // variable keeps its previous value.
                response = ms.ToArray();
                ms.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
            finally
            {
                InteractiveLock.Leave();
            }
        }
        /// <summary>
        /// 计算LRC
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="start"></param>
        /// <param name="len"></param>
        /// <returns></returns>
        private byte[] LRC(byte[] buffer, int start = 0, int len = 0)
        {
            // Returns null for a missing or empty buffer, a negative start, or a range that runs
            // past the end. A len of 0 means "through the end of the buffer".
            if (buffer == null || buffer.Length == 0)return null;
            if (start < 0)return null;
            if (len == 0)len= buffer.Length - start;
            int end  = start + len;
            if (end > buffer.Length)return null;
            byte sumofdata = 0;
            for (int i = start; i < end; i++)
            {
                // The addition happens in a byte, so the sum wraps modulo 256.
                sumofdata += buffer[i];
            }
            // XOR with 0xFF followed by adding 1 is the two's complement, which makes the data sum
            // plus the LRC equal 0 modulo 256. For example, a sum of 0x70 gives 0x8F + 1 = 0x90,
            // and 0x70 + 0x90 = 0x100.
            sumofdata = (byte)((sumofdata ^ 0xFF) + 1);
            return new byte[] { sumofdata };
        }
        /// <summary>
        /// 校验LRC
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private bool CheckLRC(byte[] value)
        {
            if (value == null)
                return false;
            if (value.Length <= 1)
                return false;

            // The last byte is the received LRC. It is recomputed over all preceding bytes and
            // compared. The length check above guarantees at least one data byte, so LRC here
            // never returns null.
            int DataLength = value.Length;
            byte[] core = new byte[DataLength - 1];
            Array.Copy(value, 0, core, 0, core.Length);
            byte[] lrc = LRC(core);
            return lrc[0] == value[DataLength - 1];
        }
        /// <summary>
        /// 从Ascii帧中获取modbus数据核心
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private byte[] GetCoreFromAsciiMsg(byte[] value)
        {
            // A valid frame starts with ':' (0x3A) and ends with CR/LF. Anything else yields null,
            // and the read methods treat that as failure.
            if (value[0] != 0x3A || value[value.Length - 2] != 0x0D || value[value.Length - 1] != 0x0A)
                return null;
            // Strips the ':' and the CR/LF, leaving only the ASCII payload. For example, the reply
            // 01 03 02 00 0A with LRC 0xF0 is 6 binary bytes; its 15-byte frame leaves 12
            // characters here.
            byte[] ascii = value.GetByteArray(1, value.Length - 3);
            byte[] data = ascii.GetBytesArrayFromASCIIByteArray();
            if (CheckLRC(data))
            {
                // The verified LRC byte is dropped, so callers receive device, function, byte
                // count and data.
                return data.GetByteArray(0, data.Length - 1);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Converts the text value according to dataType and chooses the matching write. Any parse,
        /// conversion or socket exception is caught and reported through Message instead of being
        /// thrown.
        /// </summary>
        public MelrotroResult Write(int devId,string address,string value,Common.DataType dataType)
        {
            MelrotroResult result = new MelrotroResult();
            try
            {
                switch (dataType)
                {
                    case Common.DataType.Bool:
                        // A plain integer address means a coil (function 5). Any other address is
                        // treated as "register.bit" and goes to the read-modify-write path.
                        if (int.TryParse(address, out int iAddress))//输出线圈
                        {
                            // Only "1" or "true" (in any case) mean true; every other string
                            // writes false.
                            result.IsSuccess = ForceCoil(devId, iAddress, value == "1" || value.ToLower() == "true");
                        }
                        else
                        {
                            result.IsSuccess = PreSetBoolReg(devId, address, value == "1" || value.ToLower() == "true");
                        }
                        break;
                    // Byte values are not written, and the result is returned as constructed.
                    case Common.DataType.Byte:
                        break;
                    case Common.DataType.Short:
                        // 16-bit types fit one register and use function 6. Wider types use
                        // function 16 across several registers.
                        result.IsSuccess = PreSetSingleReg(devId, int.Parse(address), Convert.ToInt16(value));
                        break;
                    case Common.DataType.Int:
                        result.IsSuccess = PreSetMultiReg(devId, int.Parse(address), Convert.ToInt32(value));
                        break;
                    case Common.DataType.Long:
                        result.IsSuccess = PreSetMultiReg(devId, int.Parse(address), Convert.ToInt64(value));
                        break;
                    case Common.DataType.UShort:
                        result.IsSuccess = PreSetSingleReg(devId, int.Parse(address), Convert.ToUInt16(value));
                        break;
                    case Common.DataType.UInt:
                        result.IsSuccess = PreSetMultiReg(devId, int.Parse(address), Convert.ToUInt32(value));
                        break;
                    case Common.DataType.ULong:
                        result.IsSuccess = PreSetMultiReg(devId, int.Parse(address), Convert.ToUInt64(value));
                        break;
                    case Common.DataType.Float:
                        result.IsSuccess = PreSetMultiReg(devId, int.Parse(address), Convert.ToSingle(value));
                        break;
                    case Common.DataType.Double:
                        result.IsSuccess = PreSetMultiReg(devId, int.Parse(address), Convert.ToDouble(value));
                        break;
                    case Common.DataType.String:
                        // The register number is the text before the first '.'. An address without
                        // a dot makes Substring throw, which the catch reports. An odd-length
                        // string is padded with '\0' so the bytes fill whole registers; for
                        // example, "abc" becomes 4 bytes and 2 registers.
                        result.IsSuccess = PreSetMultiReg(devId, int.Parse(address.Substring(0, address.IndexOf('.'))), (value.Length % 2 == 1 ? value + "\0" : value).GetByteArrayFromString(System.Text.Encoding.ASCII));
                        break;
                    default:
                        // Unlisted data types replace the result with a failed one instead of
                        // attempting a write.
                        result = MelrotroResult.CreateFailedResult();
                        break;
                }
            }
            catch (Exception e)
            {
                // Here, failure carries the exception text, whereas write methods that fail
                // without throwing only leave IsSuccess false.
                result.IsSuccess = false;
                result.Message = e.Message;
            }
            return result;
        }

    }
}
