using System;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using System.Runtime.CompilerServices;
using pelroNex.Common;
namespace pelroNex
{
    public class ModbusAsciiOverUDP
    {
        public int ConnectTimeOut { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = 2000;
        public int SendTimeOut { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = 2000;
        public int ReceiveTimeOut { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = 2000;
        public DataFormat DataFormat { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = DataFormat.ABCD;
        private SimpleHybirdLock InteractiveLock = new SimpleHybirdLock();
        public int SleepTime { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = 20;
        public int WaitTimes { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = 10;
        public int ReceiveBufferLength { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = 2048;
        /// <summary>
        /// IP地址
        /// </summary>
        public string IpAddress { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 端口
        /// </summary>
        public int Port { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ModbusAsciiOverUDP(string ipAddress, int port, DataFormat dataFormat = DataFormat.ABCD)
        {
            this.IpAddress = ipAddress;
            this.Port = port;
            this.DataFormat = dataFormat;
        }


        /// <summary>
        /// 读取线圈状态
        /// </summary>
        /// <param name="iDevAdd">设备地址</param>
        /// <param name="iAddress">寄存器地址</param>
        /// <param name="iLength">读取的数量</param>
        /// <returns>线圈读取结果，读取失败返回NULL</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ReadOutputStatus(int iDevAdd, int iAddress, int iLength)
        {
            ByteArray by = new ByteArray();
            by.Add(new byte[] { (byte)iDevAdd, 0x01, (byte)(iAddress / 256), (byte)(iAddress % 256) });
            by.Add(new byte[] { (byte)(iLength / 256), (byte)(iLength % 256) });
            by.Add(LRC(by.array, 0, 0));
            byte[] sendFrame = ByteArrayLib.GetAsciiBytesFromByteArray(by.array);
            sendFrame = ByteArrayLib.CombineThreeByteArray(new byte[] { 0x3A }, sendFrame, new byte[] { 0x0D, 0x0A });
            int bufferLength = iLength % 8 == 0 ? iLength / 8 : (iLength / 8 + 1);
            byte[] receiveResult = null;
            if (this.SendAndReceive(sendFrame, ref receiveResult))
            {
                byte[] temp = this.GetCoreFromAsciiMsg(receiveResult);
                if (temp != null)
                {
                    if (temp.Length == bufferLength + 3)
                    {
                        if (temp[1] == 0x01)
                        {            //确确认功能码正确
                            if (temp[2] == bufferLength)
                            {         //确认数据长度正确
                                return ByteArrayLib.GetByteArray(temp, 3, bufferLength);
                            }
                        }
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// 读取离散量输入
        /// </summary>
        /// <param name="iDevAdd">设备地址</param>
        /// <param name="iAddress">起始地址</param>
        /// <param name="iLength">读取的数量</param>
        /// <returns>线圈读取结果，读取失败返回NULL</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ReadInputStatus(int iDevAdd, int iAddress, int iLength)
        {
            ByteArray by = new ByteArray();
            by.Add(new byte[] { (byte)iDevAdd, 0x02, (byte)(iAddress / 256), (byte)(iAddress % 256) });
            by.Add(new byte[] { (byte)(iLength / 256), (byte)(iLength % 256) });
            by.Add(LRC(by.array, 0, 0));
            byte[] sendFrame = ByteArrayLib.GetAsciiBytesFromByteArray(by.array);
            sendFrame = ByteArrayLib.CombineThreeByteArray(new byte[] { 0x3A }, sendFrame, new byte[] { 0x0D, 0x0A });
            int bufferLength = iLength % 8 == 0 ? iLength / 8 : (iLength / 8 + 1);
            byte[] receiveResult = null;
            if (this.SendAndReceive(sendFrame, ref receiveResult))
            {
                byte[] temp = this.GetCoreFromAsciiMsg(receiveResult);
                if (temp != null)
                {
                    if (temp.Length == bufferLength + 3)
                    {
                        if (temp[1] == 0x02)
                        {            //确确认功能码正确
                            if (temp[2] == bufferLength)
                            {         //确认数据长度正确
                                return ByteArrayLib.GetByteArray(temp, 3, bufferLength);
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 读取保持寄存器
        /// </summary>
        /// <param name="iDevAdd">设备地址</param>
        /// <param name="iAddress">读取位置</param>
        /// <param name="iLength">读取数量</param>
        /// <returns>返回读取结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ReadKeepReg(int iDevAdd, int iAddress, int iLength)
        {
            ByteArray by = new ByteArray();
            by.Add(new byte[] { (byte)iDevAdd, 0x03, (byte)(iAddress / 256), (byte)(iAddress % 256) });
            by.Add(new byte[] { (byte)(iLength / 256), (byte)(iLength % 256) });
            by.Add(LRC(by.array, 0, 0));
            byte[] sendFrame = ByteArrayLib.GetAsciiBytesFromByteArray(by.array);
            sendFrame = ByteArrayLib.CombineThreeByteArray(new byte[] { 0x3A }, sendFrame, new byte[] { 0x0D, 0x0A });
            int bufferLength = iLength * 2;
            byte[] receiveResult = null;
            if (this.SendAndReceive(sendFrame, ref receiveResult))
            {
                byte[] temp = this.GetCoreFromAsciiMsg(receiveResult);
                if (temp != null)
                {
                    if (temp.Length == 3 + bufferLength)
                    {
                        if (temp[1] == 0x03)
                        {            //确确认功能码正确
                            if (temp[2] == bufferLength)
                            {         //确认数据长度正确
                                return ByteArrayLib.GetByteArray(temp, 3, bufferLength);
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 读取输入寄存器
        /// </summary>
        /// <param name="iDevAdd">设备地址</param>
        /// <param name="iAddress">读取位置</param>
        /// <param name="iLength">读取数量</param>
        /// <returns>返回读取结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ReadInputReg(int iDevAdd, int iAddress, int iLength)
        {
            ByteArray by = new ByteArray();
            by.Add(new byte[] { (byte)iDevAdd, 0x04, (byte)(iAddress / 256), (byte)(iAddress % 256) });
            by.Add(new byte[] { (byte)(iLength / 256), (byte)(iLength % 256) });
            by.Add(LRC(by.array, 0, 0));
            byte[] sendFrame = ByteArrayLib.GetAsciiBytesFromByteArray(by.array);
            sendFrame = ByteArrayLib.CombineThreeByteArray(new byte[] { 0x3A }, sendFrame, new byte[] { 0x0D, 0x0A });
            int bufferLength = iLength * 2;
            byte[] receiveResult = null;
            if (this.SendAndReceive(sendFrame, ref receiveResult))
            {
                byte[] temp = this.GetCoreFromAsciiMsg(receiveResult);
                if (temp != null)
                {
                    if (temp.Length == 3 + bufferLength)
                    {
                        if (temp[1] == 0x04)
                        {            //确确认功能码正确
                            if (temp[2] == bufferLength)
                            {         //确认数据长度正确
                                return ByteArrayLib.GetByteArray(temp, 3, bufferLength);
                            }
                        }
                    }
                }
            }
            return null;
        }

        #region 设置线圈
        /// <summary>
        /// 设置线圈状态
        /// </summary>
        /// <param name="iDevAdd">设备编号</param>
        /// <param name="iAddress">线圈地址</param>
        /// <param name="SetValue">线圈状态</param>
        /// <returns>是否设置成功</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ForceCoil(int iDevAdd, int iAddress, bool SetValue)
        {
            ByteArray by = new ByteArray();
            by.Add(new byte[] { (byte)iDevAdd, 0x05, (byte)(iAddress / 256), (byte)(iAddress % 256) });
            by.Add(SetValue ? new byte[] { 0xFF, 0x00 } : new byte[] { 0x00, 0x00 });
            by.Add(LRC(by.array, 0, 0));
            byte[] sendFrame = ByteArrayLib.GetAsciiBytesFromByteArray(by.array);
            sendFrame = ByteArrayLib.CombineThreeByteArray(new byte[] { 0x3A }, sendFrame, new byte[] { 0x0D, 0x0A });
            byte[] receiveResult = null;
            if (this.SendAndReceive(sendFrame, ref receiveResult))
            {
                return ByteArrayLib.ByteArrayEquals(sendFrame, receiveResult);
            }
            else return false;
        }
        #endregion

        #region 设置寄存器
        #region 写单个寄存器
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetSingleReg(int iDevAdd, int iAddress, short SetValue)
        {
            ByteArray by = new ByteArray();
            by.Add(new byte[] { (byte)iDevAdd, 0x06, (byte)(iAddress / 256), (byte)(iAddress % 256) });
            by.Add(ByteArrayLib.GetByteArrayFromShort(SetValue, this.DataFormat));
            by.Add(LRC(by.array, 0, 0));
            byte[] sendFrame = ByteArrayLib.GetAsciiBytesFromByteArray(by.array);
            sendFrame = ByteArrayLib.CombineThreeByteArray(new byte[] { 0x3A }, sendFrame, new byte[] { 0x0D, 0x0A });
            byte[] receiveResult = null;
            if (this.SendAndReceive(sendFrame, ref receiveResult))
            {
                return ByteArrayLib.ByteArrayEquals(sendFrame, receiveResult);
            }
            else return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetSingleReg(int iDevAdd, int iAddress, ushort SetValue)
        {
            ByteArray by = new ByteArray();
            by.Add(new byte[] { (byte)iDevAdd, 0x06, (byte)(iAddress / 256), (byte)(iAddress % 256) });
            by.Add(ByteArrayLib.GetByteArrayFromUShort(SetValue, this.DataFormat));
            by.Add(LRC(by.array, 0, 0));
            byte[] sendFrame = ByteArrayLib.GetAsciiBytesFromByteArray(by.array);
            sendFrame = ByteArrayLib.CombineThreeByteArray(new byte[] { 0x3A }, sendFrame, new byte[] { 0x0D, 0x0A });
            byte[] receiveResult = null;
            if (this.SendAndReceive(sendFrame, ref receiveResult))
            {
                return ByteArrayLib.ByteArrayEquals(sendFrame, receiveResult);
            }
            else return false;
        }
        #endregion
        #region 写多个线圈
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ForceMultiCoil(int iDevAdd, int iAddress, bool[] SetValue)
        {
            byte[] temp = ByteArrayLib.GetByteArrayFromBoolArray(SetValue);
            if (temp == null) return false;
            ByteArray by = new ByteArray();
            by.Add(new byte[] { (byte)iDevAdd, 0x0F, (byte)(iAddress / 256), (byte)(iAddress % 256) });
            by.Add(new byte[] { (byte)(SetValue.Length / 256), (byte)(SetValue.Length % 256) });
            by.Add((byte)temp.Length);
            by.Add(temp);
            by.Add(LRC(by.array, 0, 0));
            byte[] sendFrame = ByteArrayLib.GetAsciiBytesFromByteArray(by.array);
            sendFrame = ByteArrayLib.CombineThreeByteArray(new byte[] { 0x3A }, sendFrame, new byte[] { 0x0D, 0x0A });
            byte[] receiveResult = null;
            if (this.SendAndReceive(sendFrame, ref receiveResult))
            {
                byte[] rt = ByteArrayLib.GetByteArray(receiveResult, 0, 13);
                return ByteArrayLib.ByteArrayEquals(ByteArrayLib.GetByteArray(sendFrame, 0, 13), rt);
            }
            else return false;
        }
        #endregion

        #region 写单个bool值寄存器
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetBoolReg(int iDevAdd, string iAddress, bool SetValue)
        {
            if (!iAddress.Contains('.')) return false;
            string[] address = iAddress.Split('.');
            if (address.Length != 2) return false;
            int reg = int.Parse(address[0]);
            int offset = int.Parse(address[1]);
            if (offset >= 16 || offset < 0) return false;
            byte[] getorg = this.ReadKeepReg(iDevAdd, reg, 1);
            if (getorg == null) return false;
            if (getorg.Length != 2) return false;
            return this.PreSetSingleReg(iDevAdd, reg, ShortLib.SetbitValueFrom2ByteArray(getorg, offset, SetValue, DataFormat));
        }
        #endregion
        #region 写多个寄存器
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iDevAdd, int iAddress, byte[] SetValue)
        {
            if (SetValue == null || SetValue.Length == 0 || (SetValue.Length % 2) == 1) return false;
            int Length = SetValue.Length / 2;
            ByteArray by = new ByteArray();
            by.Add(new byte[] { (byte)iDevAdd, 0x10, (byte)(iAddress / 256), (byte)(iAddress % 256) });
            by.Add(new byte[] { (byte)(Length / 256), (byte)(Length % 256) });
            by.Add((byte)SetValue.Length);
            by.Add(SetValue);
            by.Add(LRC(by.array, 0, 0));
            byte[] sendFrame = ByteArrayLib.GetAsciiBytesFromByteArray(by.array);
            sendFrame = ByteArrayLib.CombineThreeByteArray(new byte[] { 0x3A }, sendFrame, new byte[] { 0x0D, 0x0A });
            byte[] receiveResult = null;
            if (this.SendAndReceive(sendFrame, ref receiveResult))
            {
                byte[] rt = ByteArrayLib.GetByteArray(receiveResult, 0, 6);
                return ByteArrayLib.ByteArrayEquals(ByteArrayLib.GetByteArray(sendFrame, 0, 6), rt);
            }
            else return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iDevAdd, int iAddress, float SetValue)
        {
            return this.PreSetMultiReg(iDevAdd, iAddress, ByteArrayLib.GetByteArrayFromFloat(SetValue, DataFormat));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iDevAdd, int iAddress, int SetValue)
        {
            return this.PreSetMultiReg(iDevAdd, iAddress, ByteArrayLib.GetByteArrayFromInt(SetValue, DataFormat));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iDevAdd, int iAddress, uint SetValue)
        {
            return this.PreSetMultiReg(iDevAdd, iAddress, ByteArrayLib.GetByteArrayFromUInt(SetValue, DataFormat));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iDevAdd, int iAddress, float[] SetValue)
        {
            return this.PreSetMultiReg(iDevAdd, iAddress, ByteArrayLib.GetByteArrayFromFloatArray(SetValue, DataFormat));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iDevAdd, int iAddress, int[] SetValue)
        {
            return this.PreSetMultiReg(iDevAdd, iAddress, ByteArrayLib.GetByteArrayFromIntArray(SetValue, DataFormat));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iDevAdd, int iAddress, short[] SetValue)
        {
            return this.PreSetMultiReg(iDevAdd, iAddress, ByteArrayLib.GetByteArrayFromShortArray(SetValue, DataFormat));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iDevAdd, int iAddress, uint[] SetValue)
        {
            return this.PreSetMultiReg(iDevAdd, iAddress, ByteArrayLib.GetByteArrayFromUIntArray(SetValue, DataFormat));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iDevAdd, int iAddress, ushort[] SetValue)
        {
            return this.PreSetMultiReg(iDevAdd, iAddress, ByteArrayLib.GetByteArrayFromUShortArray(SetValue, DataFormat));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iDevAdd, int iAddress, long SetValue)
        {
            return this.PreSetMultiReg(iDevAdd, iAddress, ByteArrayLib.GetByteArrayFromLong(SetValue, DataFormat));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iDevAdd, int iAddress, ulong SetValue)
        {
            return this.PreSetMultiReg(iDevAdd, iAddress, ByteArrayLib.GetByteArrayFromULong(SetValue, DataFormat));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iDevAdd, int iAddress, double SetValue)
        {
            return this.PreSetMultiReg(iDevAdd, iAddress, ByteArrayLib.GetByteArrayFromDouble(SetValue, DataFormat));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iDevAdd, int iAddress, long[] SetValue)
        {
            return this.PreSetMultiReg(iDevAdd, iAddress, ByteArrayLib.GetByteArrayFromLongArray(SetValue, DataFormat));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iDevAdd, int iAddress, ulong[] SetValue)
        {
            return this.PreSetMultiReg(iDevAdd, iAddress, ByteArrayLib.GetByteArrayFromULongArray(SetValue, DataFormat));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool PreSetMultiReg(int iDevAdd, int iAddress, double[] SetValue)
        {
            return this.PreSetMultiReg(iDevAdd, iAddress, ByteArrayLib.GetByteArrayFromDoubleArray(SetValue, DataFormat));
        }
        #endregion
        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool SendAndReceive(byte[] SendByte, ref byte[] Response)
        {
            InteractiveLock.Enter();
            try
            {
                System.Net.IPEndPoint server = new IPEndPoint(IPAddress.Parse(IpAddress), Port);
                using (Socket mySocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                {
                    mySocket.SendTo(SendByte, SendByte.Length, SocketFlags.None, server);//向服务器发送消息

                    IPEndPoint sender = new IPEndPoint(IPAddress.Any, 0);
                    EndPoint tmpRemote = (EndPoint)sender;
                    mySocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, ReceiveTimeOut);
                    byte[] recv = new byte[ReceiveBufferLength];
                    int length = mySocket.ReceiveFrom(recv, ref tmpRemote);
                    Response = recv.Take(length).ToArray();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                InteractiveLock.Leave();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] LRC(byte[] buffer, int start = 0, int len = 0)
        {
            if (buffer == null || buffer.Length == 0) return null;
            if (start < 0) return null;
            if (len == 0) len = buffer.Length - start;
            int end = start + len;
            if (end > buffer.Length) return null;
            byte messageLRC = 0;
            for (int loop = start; loop < end; loop++)
            {
                messageLRC += buffer[loop];
            }
            messageLRC = (byte)((messageLRC ^ 0xFF) + 1);
            return new byte[] { messageLRC };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckLRC(byte[] value)
        {
            if (value == null) return false;
            if (value.Length <= 1) return false;
            int i = value.Length;
            byte[] temp = new byte[i - 1];
            Array.Copy(value, 0, temp, 0, temp.Length);
            byte[] lrc = this.LRC(temp, 0, temp.Length);
            return lrc[0] == value[i - 1];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private byte[] GetCoreFromAsciiMsg(byte[] value)
        {
            if (value[0] != 0x3A) return null;
            if (value[value.Length - 2] != 0x0D) return null;
            if (value[value.Length - 1] != 0x0A) return null;
            byte[] temp = ByteArrayLib.GetByteArray(value, 1, value.Length - 3);
            byte[] temp1 = ByteArrayLib.GetBytesArrayFromASCIIByteArray(temp);
            if (this.CheckLRC(temp1))
            {
                return ByteArrayLib.GetByteArray(temp1, 0, temp1.Length - 1);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 通用写入语句
        /// </summary>
        /// <param name="devId">寄存器ID</param>
        /// <param name="address">数据地址¸</param>
        /// <param name="value">值，bool类型为"1"与"0"</param>
        /// <returns>结果</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MelrotroResult Write(int devId, string address, string value, DataType dataType)
        {
            MelrotroResult ret = new MelrotroResult();
            try
            {
                switch (dataType)
                {
                    case DataType.Bool:
                        int temp;
                        if (int.TryParse(address, out temp))
                        {
                            ret.IsSuccess = this.ForceCoil(devId, temp, value == "1" || value.ToLower() == "true");
                        }
                        else
                        {
                            ret.IsSuccess = this.PreSetBoolReg(devId, address, value == "1" || value.ToLower() == "true");
                        }
                        break;
                    case DataType.Byte:
                        break;
                    case DataType.Short:
                        ret.IsSuccess = this.PreSetSingleReg(devId, int.Parse(address), Convert.ToInt16(value));
                        break;
                    case DataType.Int:
                        ret.IsSuccess = this.PreSetMultiReg(devId, int.Parse(address), Convert.ToInt32(value));
                        break;
                    case DataType.Long:
                        ret.IsSuccess = this.PreSetMultiReg(devId, int.Parse(address), Convert.ToInt64(value));
                        break;
                    case DataType.UShort:
                        ret.IsSuccess = this.PreSetSingleReg(devId, int.Parse(address), Convert.ToUInt16(value));
                        break;
                    case DataType.UInt:
                        ret.IsSuccess = this.PreSetMultiReg(devId, int.Parse(address), Convert.ToUInt32(value));
                        break;
                    case DataType.ULong:
                        ret.IsSuccess = this.PreSetMultiReg(devId, int.Parse(address), Convert.ToUInt64(value));
                        break;
                    case DataType.Float:
                        ret.IsSuccess = this.PreSetMultiReg(devId, int.Parse(address), Convert.ToSingle(value));
                        break;
                    case DataType.Double:
                        ret.IsSuccess = this.PreSetMultiReg(devId, int.Parse(address), Convert.ToDouble(value));
                        break;
                    case DataType.String:
                        byte[] temp2 = ByteArrayLib.GetByteArrayFromString(value.Length % 2 == 1 ? value + "\0" : value, System.Text.Encoding.ASCII);
                        ret.IsSuccess = this.PreSetMultiReg(devId, int.Parse(address.Substring(0, address.IndexOf('.'))), temp2);
                        break;
                    default:
                        ret = MelrotroResult.CreateFailedResult();
                        break;
                }
            }
            catch (Exception e)
            {
                ret.IsSuccess = false;
                ret.Message = e.Message;
            }
            return ret;
        }



    }
}
