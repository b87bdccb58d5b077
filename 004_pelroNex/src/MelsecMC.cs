using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using pelroNex.Common;

namespace pelroNex
{
    /// <summary>
    /// 三菱PLC通讯类，采用MC协议二进制格式通信，使用TCP连接方式
    /// </summary>
    /// <remarks>注意：读取的地址格式均为十进制</remarks>
    public class MelsecMC
    {
        #region Constructor

        /// <summary>
        /// 实例化一个三菱的MC协议的通讯对象
        /// </summary>
        public MelsecMC(DataFormat dataFormat = DataFormat.DCBA)
        {
            this.dataformat = DataFormat.DCBA;
            this.encoding = Encoding.Default;
            this.InteractiveLock = new SimpleHybirdLock();
            this.IsFx5U = false;
            this.NetworkNumber = 0x00;
            this.NetworkStationNumber = 0x00;
            this.WaitTimes = 10;
            this.ConnectTimeOut = 2000;
            this.dataformat = dataFormat;
        }

        #endregion

        #region Public Members

        /// <summary>
        /// 获取或设置数据的格式
        /// </summary>
        public DataFormat dataformat { get; set; }//获取或设置当前读取生成结果值的解析规则

        private Socket tcpclient { get; set; }//tcp套接字
        /// <summary>
        /// 获取设置文本信息的解析字符格式
        /// </summary>
        public Encoding encoding { get; set; }
        /// <summary>
        /// 是否使用了三菱的FX5U系列PLC
        /// </summary>
        public bool IsFx5U { get; set; }
        /// <summary>
        /// 1E帧指定的其他站号数据
        /// </summary>
        private byte NetworkNumber { get; set; }
        /// <summary>
        /// 1E帧的网络站号
        /// </summary>
        private byte NetworkStationNumber { get; set; }
        /// <summary>
        /// 接收数据超时时间
        /// </summary>
        public int WaitTimes { get; set; }
        public int ConnectTimeOut { get; set; }
        /// <summary>
        /// 连接PLC
        /// </summary>
        /// <param name="Ip"></param>
        /// <param name="Port"></param>
        /// <returns></returns>
        public bool Connect(string Ip, int Port)
        {
            try
{
                tcpclient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                tcpclient.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 2000);//设置接收超时时间
                tcpclient.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, 2000);//设置发送超时时间
                IPEndPoint ipep = new IPEndPoint(IPAddress.Parse(Ip), Port);
                IAsyncResult result = tcpclient.BeginConnect(ipep, null, null);
                result.AsyncWaitHandle.WaitOne(ConnectTimeOut, true);//连接超时时间
                if (!result.IsCompleted)
                {
                    tcpclient.Close();
                    return false;
                }
                tcpclient.EndConnect(result);
            }
            catch (Exception ex)
            { return false; }
            return true;
        }
        /// <summary>
        /// 断开连接
        /// </summary>
        public void DisConnect()
        {
            if (tcpclient != null)
            {
                tcpclient.Close();
            }
        }
        /// <summary>
        /// 返回从指定地址开始的指定长度的字节数组
        /// </summary>
        /// <param name="address"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public byte[] ReadBytes(string address, ushort length)
        {
            MelrotroResult<byte[]> data = Read(address, length); if (data.IsSuccess) return data.Content; return null;
        }
        /// <summary>
        /// 返回从指定地址开始的指定长度的字节数组
        /// </summary>
        /// <param name="address">要读取的地址</param>
        /// <param name="length">要读取的数据长度</param>
        /// <returns></returns>
        public MelrotroResult<byte[]> Read(string address, ushort length)
        {
            MelrotroResult<byte[]> command = BuildReadCommand(address, length, NetworkNumber, NetworkStationNumber);
            if (!command.IsSuccess)
                return MelrotroResult.CreateFailedResult<byte[]>(command);
            byte[] data = SendAndReceive(command.Content);
            if (data != null && data.Length > 10)//PLC正常返回
            {
                ushort count = BitConverter.ToUInt16(data, 9);
                if (count != 0)//PLC返回指令异常.可能是由于指定的读取地址不存在
                    return MelrotroResult.CreateFailedResult<byte[]>(new MelrotroResult());
                bool isBit = command.Content[13] == 0x01;
                return ExtractActualData(data, isBit);
            }
            else//PLC无返回
            {
                return MelrotroResult.CreateFailedResult<byte[]>(new MelrotroResult { });
            }
        }
        /// <summary>
        /// 读取指定地址的1位bool数值
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        public bool Readbool(string address, ref bool value)
        {
            MelrotroResult<bool[]> res = ReadBool(address, 1);
            if (res.IsSuccess)
            {
                value = res.Content[0];
            }
            return res.IsSuccess;
        }
        /// <summary>
        /// 从PLC批量读取指定数量的bool数值
        /// </summary>
        /// <param name="address"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public MelrotroResult<bool[]> ReadBool(string address, ushort length)
        {
            MelrotroResult<MelsecMcDataType, int> analysis = McAnalysisAddress(address);
            if (!analysis.IsSuccess) return MelrotroResult.CreateFailedResult<bool[]>(analysis);
            if (analysis.Content1.DataType == 0x00) return MelrotroResult.CreateFailedResult<bool[]>(analysis);
            MelrotroResult<byte[]> content =Read(address, length);
            if (!content.IsSuccess) return MelrotroResult.CreateFailedResult<bool[]>(content);
            return MelrotroResult.CreateSuccessResult<bool[]>(content.Content.Select(m => m == 0x01).Take(length).ToArray());
        }
        /// <summary>
        /// 读取单个bool变量
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public MelrotroResult<bool> ReadBool(string address)
        {
            MelrotroResult<bool[]> res = ReadBool(address, 1);
            if (!res.IsSuccess) return MelrotroResult.CreateFailedResult<bool>(res);
            return MelrotroResult.CreateSuccessResult<bool>(res.Content[0]);
        }
        /// <summary>
        /// 读取指定地址的1位signed 16 integer整型数值
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        public bool Readshort(string address, ref short value)
        {
            MelrotroResult<byte[]> res = Read(address, 1);
            if (res.IsSuccess)
            {
                value = ShortLib.GetShortFromByteArray(res.Content, 0, dataformat);
            }
            return res.IsSuccess;
        }
        /// <summary>
        /// 读取指定地址的1位unsigned 16 integer整型数值
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        public bool Readushort(string address, ref ushort value)
        {
            MelrotroResult<byte[]> res = Read(address, 1);
            if (res.IsSuccess)
            {
                value = UShortLib.GetUShortFromByteArray(res.Content, 0, dataformat);
            }
            return res.IsSuccess;
        }
        /// <summary>
        /// 读取指定地址的2位signed 32 integer整型数值
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        public bool Readint(string address, ref int value)
        {
            MelrotroResult<byte[]> res = Read(address, 2);
            if (res.IsSuccess)
            {
                value = IntLib.GetIntFromByteArray(res.Content, 0, dataformat);
            }
            return res.IsSuccess;
        }
        /// <summary>
        /// 读取指定地址的2位unsigned 32 integer整型数值
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        public bool Readuint(string address, ref uint value)
        {
            MelrotroResult<byte[]> res = Read(address, 2);
            if (res.IsSuccess)
            {
                value = UIntLib.GetUIntFromByteArray(res.Content, 0, dataformat);
            }
            return res.IsSuccess;
        }
        /// <summary>
        /// 读取指定地址的2位单精度浮点型数值
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        public bool Readfloat(string address, ref float value)
        {
            MelrotroResult<byte[]> res = Read(address, 2);
            if (res.IsSuccess)
            {
                value = FloatLib.GetFloatFromByteArray(res.Content, 0, dataformat);
            }
            return res.IsSuccess;
        }
        /// <summary>
        /// 读取指定地址的4位signed 64 integer整型数值
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        public bool Readlong(string address, ref long value)
        {
            MelrotroResult<byte[]> res = Read(address, 4);
            if (res.IsSuccess)
            {
                value = LongLib.GetLongFromByteArray(res.Content, 0, dataformat);
            }
            return res.IsSuccess;
        }
        /// <summary>
        /// 读取指定地址的4位unsigned 64 integer整型数值
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        public bool Readulong(string address, ref ulong value)
        {
            MelrotroResult<byte[]> res = Read(address, 4);
            if (res.IsSuccess)
            {
                value = ULongLib.GetULongFromByteArray(res.Content, 0, dataformat);
            }
            return res.IsSuccess;
        }
        /// <summary>
        /// 读取指定地址的4位双精度浮点型数值
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        public bool Readdouble(string address, ref double value)
        {
            MelrotroResult<byte[]> res = Read(address, 4);
            if (res.IsSuccess)
            {
                value = DoubleLib.GetDoubleFromByteArray(res.Content, 0, dataformat);
            }
            return res.IsSuccess;
        }
        /// <summary>
        /// 读取字符信息，每2个字符占用一个地址，地址可以输入0-7168，实际大小不一定
        /// </summary>
        /// <param name="address">起始地址</param>
        /// <param name="length">总数据长度以字节为单位</param>
        /// <param name="value">读取的返回值</param>
        public bool Readstring(string address, int length, ref string value)
        {
            MelrotroResult<byte[]> res = Read(address, (ushort)length);
            if (res.IsSuccess)
            {
                value = StringLib.GetStringFromByteArray(res.Content, 0, res.Content.Length, Encoding.ASCII);
            }
            return res.IsSuccess;
        }
        /// <summary>
        /// 将数据写入到PLC数据，地址格式为"D100","M100","H100"，具体可参照示例代码，返回是否成功写入
        /// </summary>
        public MelrotroResult Write(string address, string value,DataType vartype)
        {
            MelrotroResult result = new MelrotroResult();
            try
            {
                switch (vartype)
                {
                    case DataType.Bool:
                        
                        if (address.Contains('.')) result=Write(address,value.ToString()=="1"||value.ToString().ToLower() =="true", true);
                        else result=Write(address, (value.ToString() == "1" || value.ToString().ToLower() == "true"));
                        break;
                    case DataType.Byte:
                        result = Write(address, new byte[] { Convert.ToByte(value) });
                        break;
                    case DataType.Short:
                        result = Write(address, Convert.ToInt16(value));
                        break;
                    case DataType.Int:
                        result = Write(address, Convert.ToInt32(value));
                        break;
                    case DataType.UShort:
                        result = Write(address, Convert.ToUInt16(value));
                        break;
                    case DataType.UInt:
                        result = Write(address, Convert.ToUInt32(value));
                        break;
                    case DataType.Long:
                        result = Write(address, Convert.ToInt64(value));
                        break;
                    case DataType.ULong:
                        result = Write(address, Convert.ToUInt64(value));
                        break;
                    case DataType.Float:
                        result = Write(address, Convert.ToSingle(value));
                        break;
                    case DataType.Double:

                        result = Write(address, Convert.ToDouble(value));
                        break;
                    case DataType.String:
                        result = Write(address.Substring(0,address.IndexOf('.')), encoding.GetBytes(value.ToString()));
                        break;
                    default:
                        result = MelrotroResult.CreateFailedResult();
                        break;
                }
            }
            catch (Exception ex)
            {
                result.IsSuccess =false;
                result.Message = ex.Message;
            }
            return result;
        }
        /// <summary>
        /// 将二进制数据写入到PLC当中，地址格式为"D100","M100","H100"
        /// </summary>
        /// <param name="address">initial address of plc</param>
        /// <param name="value">byte array value</param>
        public MelrotroResult Write(string address, byte[] value)
        {
            MelrotroResult<byte[]> command = BuildWriteCommand(address, value, NetworkNumber, NetworkStationNumber);
            if (!command.IsSuccess)
                return command;
            byte[] data = SendAndReceive(command.Content);
            if (data != null)//PLC正常返回
            {
                ushort count = BitConverter.ToUInt16(data, 9);
                if (count != 0)//PLC返回指令异常.可能是由于指定的读取地址不存在
                {
                    return MelrotroResult.CreateFailedResult();
                }
                else//PLC正常返回
                {
                    return MelrotroResult.CreateSuccessResult();
                }
            }
            else//PLC无返回
            {
                return MelrotroResult.CreateFailedResult();
            }
        }
        /// <summary>
        /// 向PLC中仅写入一位bool类型的数据，返回是否写入成功，地址格式为"M100"
        /// </summary>
        /// <param name="address">initial address of plc</param>
        /// <param name="value">boo value</param>
        /// <returns></returns>
        public MelrotroResult Write(string address, bool value)
        {
            return Write(address, new bool[] { value });
        }
        public MelrotroResult Write(string address, bool value,bool IsRegBool) 
        {
            if (IsRegBool)
            {
                if (address.Contains('.'))
                {
                    string[] vs = address.Split('.');
                    if (vs.Length == 2)
                    {
                        ushort mdata = 0;
                        if (Readushort(vs[0], ref mdata))
                        {
                            int n = Convert.ToInt32(vs[1], 16);
                            ushort value1 = UShortLib.SetbitValueFromUShort(mdata, n, value, DataFormat.ABCD);
                            return Write(vs[0], value1);
                        }
                    }
                }
            }
            return MelrotroResult.CreateFailedResult();
        }
        /// <summary>
        /// 向PLC中名称写入bool数组，返回是否写入成功，地址格式都是"M100"
        /// </summary>
        /// <param name="address">initial address of plc</param>
        /// <param name="values">bool array value</param>
        /// <returns></returns>
        public MelrotroResult Write(string address, bool[] values)
        {
            return Write(address, values.Select(m => m ? (byte)0x01 : (byte)0x00).ToArray());
        }
        /// <summary>
        /// 向PLC中写入16位的有符号整型，返回是否写入成功，地址格式为"D100","M100","H100"
        /// </summary>
        /// <param name="address">initial address of plc</param>
        /// <param name="value">值</param>
        /// <returns>是否写入成功</returns>
        public MelrotroResult Write(string address, short[] values)
        {
            return Write(address, ByteArrayLib.GetByteArrayFromShortArray(values, dataformat));
        }
        public MelrotroResult Write(string address, short value)
        {
            return Write(address, new short[] { value });
        }
        /// <summary>
        /// 向PLC中写入16位的无符号整型，返回是否写入成功，地址格式为"D100","M100","H100"
        /// </summary>
        /// <param name="address">initial address of plc</param>
        /// <param name="value">值</param>
        /// <returns>是否写入成功</returns>
        public MelrotroResult Write(string address, ushort[] values)
        {
            return Write(address, ByteArrayLib.GetByteArrayFromUShortArray(values, dataformat));
        }
        public MelrotroResult Write(string address, ushort value)
        {
            return Write(address, new ushort[] { value });
        }
        /// <summary>
        /// 向PLC中写入32位的有符号整型，返回是否写入成功，地址格式为"D100","M100","H100"
        /// </summary>
        /// <param name="address">initial address of plc</param>
        /// <param name="value">值</param>
        /// <returns>是否写入成功</returns>
        public MelrotroResult Write(string address, int[] values)
        {
            return Write(address, ByteArrayLib.GetByteArrayFromIntArray(values, dataformat));
        }
        public MelrotroResult Write(string address, int value)
        {
            return Write(address, new int[] { value });
        }
        /// <summary>
        /// 向PLC中写入32位的无符号整型，返回是否写入成功，地址格式为"D100","M100","H100"
        /// </summary>
        /// <param name="address">initial address of plc</param>
        /// <param name="value">值</param>
        /// <returns>是否写入成功</returns>
        public MelrotroResult Write(string address, uint[] values)
        {
            return Write(address, ByteArrayLib.GetByteArrayFromUIntArray(values, dataformat));
        }
        public MelrotroResult Write(string address, uint value)
        {
            return Write(address, new uint[] { value });
        }
        /// <summary>
        /// 向PLC中写入32位的单精度浮点型，返回是否写入成功，地址格式为"D100","M100","H100"
        /// </summary>
        /// <param name="address">initial address of plc</param>
        /// <param name="value">值</param>
        /// <returns>是否写入成功</returns>
        public MelrotroResult Write(string address, float[] values)
        {
            return Write(address, ByteArrayLib.GetByteArrayFromFloatArray(values, dataformat));
        }
        public MelrotroResult Write(string address, float value)
        {
            return Write(address, new float[] { value });
        }
        /// <summary>
        /// 向PLC中写入64位的有符号整型，返回是否写入成功，地址格式为"D100","M100","H100"
        /// </summary>
        /// <param name="address">initial address of plc</param>
        /// <param name="value">值</param>
        /// <returns>是否写入成功</returns>
        public MelrotroResult Write(string address, long[] values)
        {
            return Write(address, ByteArrayLib.GetByteArrayFromLongArray(values, dataformat));
        }
        public MelrotroResult Write(string address, long value)
        {
            return Write(address, new long[] { value });
        }
        /// <summary>
        /// 向PLC中写入64位的无符号整型，返回是否写入成功，地址格式为"D100","M100","H100"
        /// </summary>
        /// <param name="address">initial address of plc</param>
        /// <param name="value">值</param>
        /// <returns>是否写入成功</returns>
        public MelrotroResult Write(string address, ulong[] values)
        {
            return Write(address, ByteArrayLib.GetByteArrayFromULongArray(values, dataformat));
        }
        public MelrotroResult Write(string address, ulong value)
        {
            return Write(address, new ulong[] { value });
        }
        /// <summary>
        /// 向PLC中写入64位的双精度浮点型，返回是否写入成功，地址格式为"D100","M100","H100"
        /// </summary>
        /// <param name="address">initial address of plc</param>
        /// <param name="value">值</param>
        /// <returns>是否写入成功</returns>
        public MelrotroResult Write(string address, double[] values)
        {
            return Write(address, ByteArrayLib.GetByteArrayFromDoubleArray(values, dataformat));
        }
        public MelrotroResult Write(string address, double value)
        {
            return Write(address, new double[] { value });
        }
        /// <summary>
        /// 向PLC中写入指定长度的字符串，超出截断，不够补0，地址格式为"D100","M100","H100"
        /// </summary>
        /// <param name="address">起始地址</param>
        /// <param name="value">字符串数据</param>
        /// <returns>是否写入成功</returns>
        public MelrotroResult Write(string address, string value, Encoding encoding)
        {
            byte[] buffer = ByteArrayLib.GetByteArrayFromString(value, encoding);
            return Write(address, buffer);
        }
        /// <summary>
        /// 生成一个读取字数据指令头
        /// </summary>
        /// <param name="address">起始地址，示例M100,D100,B1A</param>
        /// <param name="length">指代读取的数据长度</param>
        /// <param name="networkNumber">可选参数，网络号</param>
        /// <param name="networkStationNumber">可选参数，网络站号</param>
        /// <returns>带有成功标志的指令数据</returns>
        public MelrotroResult<byte[]> BuildReadCommand(string address, ushort length, byte networkNumber = 0x00, byte networkStationNumber = 0x00)
        {
            MelrotroResult<MelsecMcDataType, int> analysis = McAnalysisAddress(address);

            if (!analysis.IsSuccess) return MelrotroResult.CreateFailedResult<byte[]>(analysis);

            byte[] _PLCCommand = new byte[21];
            _PLCCommand[0] = 0x50;// 副标题(固定)
            _PLCCommand[1] = 0x00;//
            _PLCCommand[2] = networkNumber;// 网络号(对方的网络号)
            _PLCCommand[3] = 0xFF;//PLC编号，对方IO编号(对于多连接的是PLC的站号，对于单连接的始终为0xFF)
            _PLCCommand[4] = 0xFF;//
            _PLCCommand[5] = 0x03;//
            _PLCCommand[6] = networkStationNumber;//网络站号，对方的网络站号
            _PLCCommand[7] = 0x0C;//请求数据长度（从监视定时器开始到请求数据的最后位置的数据长度）
            _PLCCommand[8] = 0x00;//
            _PLCCommand[9] = 0x0A;//CPU监视定时器（单位为0.25s）
            _PLCCommand[10] = 0x00;// 这里设置0.25*10
            _PLCCommand[11] = 0x01;//批量读取命令
            _PLCCommand[12] = 0x04;//
            _PLCCommand[13] = analysis.Content1.DataType;//位单位软元件，字单位软元件
            _PLCCommand[14] = 0x00;//子命令(fx3u，fx5u扩展命令)
            _PLCCommand[15] = BitConverter.GetBytes(analysis.Content2)[0];//地址
            _PLCCommand[16] = BitConverter.GetBytes(analysis.Content2)[1];//地址
            _PLCCommand[17] = BitConverter.GetBytes(analysis.Content2)[2];//地址
            _PLCCommand[18] = analysis.Content1.DataCode;// 软元件代码
            _PLCCommand[19] = (byte)(length % 256);//长度
            _PLCCommand[20] = (byte)(length / 256);//长度

            return MelrotroResult.CreateSuccessResult<byte[]>(_PLCCommand);
        }
        /// <summary>
        /// 生成一个写入字为单位的指令头
        /// </summary>
        /// <param name="address">PLC的起始地址</param>
        /// <param name="value">原始的字节数据</param>
        /// <param name="networkNumber">网络号，按照实际情况进行设置</param>
        /// <param name="networkStationNumber">网络站号，默认为0</param>
        /// <returns>带有成功标志的指令数据</returns>
        public MelrotroResult<byte[]> BuildWriteCommand(string address, byte[] value, byte networkNumber = 0x00, byte networkStationNumber = 0x00)
        {
            MelrotroResult<MelsecMcDataType, int> analysis = McAnalysisAddress(address);

            if (!analysis.IsSuccess) return MelrotroResult.CreateFailedResult<byte[]>(analysis);

            int length = -1;  // 长度校验
            if (analysis.Content1.DataType == 0x01)
            {
                //写入bool数组
                length = value.Length;//记录原始的bool长度
                value = MelsecHelper.TransBoolArrayToByteData(value);//重新计算真实的原始字节数据
            }
            else if (value.Length % 2 == 1)
            {
                Array.Resize(ref value, value.Length + 1);//字单位补齐为整字
            }

            byte[] _PLCCommand = new byte[21 + value.Length];
            _PLCCommand[0] = 0x50;// 副标题(固定)
            _PLCCommand[1] = 0x00;//
            _PLCCommand[2] = networkNumber;// 网络号(对方的网络号)
            _PLCCommand[3] = 0xFF;//PLC编号，对方IO编号(对于多连接的是PLC的站号，对于单连接的始终为0xFF)
            _PLCCommand[4] = 0xFF;//
            _PLCCommand[5] = 0x03;//
            _PLCCommand[6] = networkStationNumber;//网络站号，对方的网络站号
            _PLCCommand[7] = (byte)((_PLCCommand.Length - 9) % 256);//请求数据长度（从监视定时器开始到请求数据的最后位置的数据长度）
            _PLCCommand[8] = (byte)((_PLCCommand.Length - 9) / 256);//
            _PLCCommand[9] = 0x0A;//CPU监视定时器（单位为0.25s）
            _PLCCommand[10] = 0x00;// 这里设置0.25*10
            _PLCCommand[11] = 0x01;//批量写入命令
            _PLCCommand[12] = 0x14;//
            _PLCCommand[13] = analysis.Content1.DataType;//位单位软元件，字单位软元件
            _PLCCommand[14] = 0x00;//子命令(fx3u，fx5u扩展命令)
            _PLCCommand[15] = BitConverter.GetBytes(analysis.Content2)[0];//地址
            _PLCCommand[16] = BitConverter.GetBytes(analysis.Content2)[1];//地址
            _PLCCommand[17] = BitConverter.GetBytes(analysis.Content2)[2];//地址
            _PLCCommand[18] = analysis.Content1.DataCode;// 软元件代码
            if (analysis.Content1.DataType == 0x01)
            {
                if (length > 0)
                {
                    _PLCCommand[19] = (byte)(length % 256);//长度
                    _PLCCommand[20] = (byte)(length / 256);//长度
                }
                else
                {
                    _PLCCommand[19] = (byte)((value.Length * 2) % 256);//长度
                    _PLCCommand[20] = (byte)((value.Length * 2) / 256);//长度
                }

            }
            else
            {
                _PLCCommand[19] = (byte)((value.Length / 2) % 256);//长度
                _PLCCommand[20] = (byte)((value.Length / 2) / 256);//长度
            }
            Array.Copy(value, 0, _PLCCommand, 21, value.Length);
            return MelrotroResult.CreateSuccessResult<byte[]>(_PLCCommand);
        }
        /// <summary>
        /// 从PLC反馈的数据中提取出实际的数据内容，需要传入反馈数据，是否位读取
        /// </summary>
        /// <param name="response"></param>
        /// <param name="isBit"></param>
        /// <returns></returns>
        public static MelrotroResult<byte[]> ExtractActualData(byte[] response, bool isBit)
        {
            if (isBit)
            {
                //位读取
                byte[] Content = new byte[(response.Length - 11) * 2];
                for (int i = 11; i < response.Length; i++)
                {
                    if ((response[i] & 0x10) == 0x10)
                    {
                        Content[(i - 11) * 2 + 0] = 0x01;
                    }
                    if ((response[i] & 0x01) == 0x01)
                    {
                        Content[(i - 11) * 2 + 1] = 0x01;
                    }
                }
                return MelrotroResult.CreateSuccessResult<byte[]>(Content);
            }

            else
            {
                //字读取
                byte[] Content = new byte[response.Length - 11];
                Array.Copy(response, 11, Content, 0, Content.Length);
                return MelrotroResult.CreateSuccessResult<byte[]>(Content);
            }
        }

        #endregion
        #region Private Method
        /// <summary>
        /// 解析地址，得到软元件类型和偏移地址(派生类可换用自己的软元件名称)
        /// </summary>
        protected virtual MelrotroResult<MelsecMcDataType, int> McAnalysisAddress(string address)
        {
            return MelsecHelper.McAnalysisAddress(address, IsFx5U);
        }
        /// <summary>
        /// 核心的数据交互方法
        /// </summary>
        /// <param name="SendByte">发送的字节数据</param>
        /// <returns></returns>
        protected virtual byte[] SendAndReceive(byte[] SendByte)
        {
            InteractiveLock.Enter();
            byte[] buffer = new byte[1024];
            MemoryStream ms = new MemoryStream();
            try
            {
                // 步骤一：发送数据
                tcpclient.Send(SendByte, SendByte.Length, SocketFlags.None);

                // 步骤二：在指定的时间内接收反馈数据，反馈接收完成，结束等待
                int receiveCount = 0;
                while (true)
                {
                    Thread.Sleep(5);
                    if (tcpclient.Available > 0)
                    {
                        int sz = tcpclient.Receive(buffer, SocketFlags.None);
                        ms.Write(buffer, 0, sz);
                    }
                    else
                    {
                        receiveCount += 1;  // 超时加1，达到WaitTimes则视为接收失败
                        if (ms.Length > 0) break;
                        if (receiveCount >= WaitTimes) return null;
                    }
                }
                byte[] result = ms.ToArray();
                ms.Dispose();
                return result;
            }
            catch (Exception ex)
            {
                // 发送数据失败，可能是自动化系统没有启动起来
                return null;
            }
            finally
            {
                InteractiveLock.Leave();
            }
        }

        /// <summary>
        /// 与PLC交互时使用的锁
        /// </summary>
        private SimpleHybirdLock InteractiveLock;
        #endregion
    }
}
