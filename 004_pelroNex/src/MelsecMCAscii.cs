using System;
using System.Linq;
using System.Text;
using pelroNex.Common;

namespace pelroNex
{
    /// <summary>
    /// 三菱PLC通讯类，采用MC协议3E帧ASCII格式通信，使用TCP连接方式；报文与二进制格式字段相同，以十六进制文本(高位在前)发送
    /// </summary>
    public class MelsecMCAscii : MelsecMC
    {
        /// <summary>
        /// 实例化一个三菱的MC协议ASCII格式的通讯对象
        /// </summary>
        public MelsecMCAscii(DataFormat dataFormat = DataFormat.DCBA) : base(dataFormat)
        {
        }

        /// <summary>
        /// 将二进制指令转换为ASCII报文发送，再将ASCII返回报文转换为二进制格式
        /// </summary>
        protected override byte[] SendAndReceive(byte[] SendByte)
        {
            MelsecMcDataType type = MelsecHelper.McDataTypes.FirstOrDefault(m => m.DataCode == SendByte[18]);
            if (type == null) return null;
            bool isBit = SendByte[13] == 0x01;
            int points = SendByte[19] + SendByte[20] * 256;
            StringBuilder body = new StringBuilder(Hex(SendByte, 9, 2) + Hex(SendByte, 11, 2) + Hex(SendByte, 13, 2) + type.AsciiCode);
            body.Append((SendByte[15] + SendByte[16] * 256 + SendByte[17] * 65536).ToString(type.FromBase == 16 ? "X6" : "D6"));
            body.Append(Hex(SendByte, 19, 2));
            if (SendByte.Length > 21)//写入的数据，位为每点一个字符，字为4个十六进制字符
            {
                if (isBit) for (int i = 0; i < points; i++) body.Append((SendByte[21 + i / 2] >> (i % 2 == 0 ? 4 : 0)) & 0x01);
                else for (int i = 21; i + 1 < SendByte.Length; i += 2) body.Append(Hex(SendByte, i, 2));
            }
            string command = "5000" + Hex(SendByte, 2, 1) + Hex(SendByte, 3, 1) + Hex(SendByte, 4, 2) + Hex(SendByte, 6, 1) + body.Length.ToString("X4") + body;
            byte[] response = base.SendAndReceive(Encoding.ASCII.GetBytes(command));
            if (response == null || response.Length < 22) return null;
            // 返回: D000 网络号 PLC编号 IO编号 站号 长度(4) 结束代码(4) 数据
            string text = Encoding.ASCII.GetString(response);
            byte[] result = new byte[11 + (isBit ? (text.Length - 21) / 2 : (text.Length - 22) / 4 * 2)];
            BitConverter.GetBytes(Convert.ToUInt16(text.Substring(18, 4), 16)).CopyTo(result, 9);
            for (int i = 22; i < text.Length; i++)
            {
                if (isBit && text[i] == '1') result[11 + (i - 22) / 2] |= (byte)((i - 22) % 2 == 0 ? 0x10 : 0x01);
                if (!isBit && (i - 22) % 4 == 0 && i + 4 <= text.Length)
                    BitConverter.GetBytes(Convert.ToUInt16(text.Substring(i, 4), 16)).CopyTo(result, 11 + (i - 22) / 2);
            }
            return result;
        }

        /// <summary>
        /// 小端的多字节字段转为高位在前的十六进制文本
        /// </summary>
        private static string Hex(byte[] data, int index, int count)
        {
            return string.Concat(Enumerable.Range(0, count).Select(i => data[index + count - 1 - i].ToString("X2")));
        }
    }
}
