using System;
using pelroNex.Common;

namespace pelroNex
{
    /// <summary>
    /// 三菱PLC通讯类，采用MC协议1E帧二进制格式通信，使用TCP连接方式
    /// </summary>
    public class MelsecA1E : MelsecMC
    {
        /// <summary>
        /// 实例化一个三菱的1E帧的通讯对象
        /// </summary>
        public MelsecA1E(DataFormat dataFormat = DataFormat.DCBA) : base(dataFormat)
        {
        }

        /// <summary>
        /// 将3E帧指令转换为1E帧发送，再将1E帧返回报文转换为3E帧格式
        /// </summary>
        protected override byte[] SendAndReceive(byte[] SendByte)
        {
            MelsecMcDataType type = Array.Find(MelsecHelper.McDataTypes, m => m.DataCode == SendByte[18]);
            if (type == null) return null;
            string code = type.AsciiCode.Replace('*', ' ');
            byte[] command = new byte[12 + SendByte.Length - 21];
            command[0] = (byte)((SendByte[12] == 0x14 ? 0x02 : 0x00) + (SendByte[13] == 0x01 ? 0x00 : 0x01));//00位读取,01字读取,02位写入,03字写入
            command[1] = 0xFF;//PLC编号
            command[2] = 0x0A;//CPU监视定时器
            command[3] = 0x00;
            Array.Copy(SendByte, 15, command, 4, 3);//地址，4字节
            command[8] = (byte)code[1];//软元件代码，2字节
            command[9] = (byte)code[0];
            command[10] = SendByte[19];//点数，0为256点
            command[11] = 0x00;
            Array.Copy(SendByte, 21, command, 12, SendByte.Length - 21);
            byte[] response = base.SendAndReceive(command);
            if (response == null || response.Length < 2) return null;
            // 返回: 副标题 结束代码 数据
            byte[] result = new byte[11 + response.Length - 2];
            result[9] = response[1];
            Array.Copy(response, 2, result, 11, response.Length - 2);
            return result;
        }
    }
}
