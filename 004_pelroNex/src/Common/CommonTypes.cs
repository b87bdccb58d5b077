namespace pelroNex.Common
{
    /// <summary>
    /// 西门子存储区
    /// </summary>
    public enum StoreType
    {
        M,
        I,
        Q,
        DB,
        T,
        C
    }
}

namespace pelroNex
{
    /// <summary>
    /// 协议报文: 报文头 + 报文头给出长度的内容
    /// </summary>
    public interface INetMessage
    {
        int ProtocolHeadBytesLength { get; }

        byte[] HeadBytes { get; set; }

        byte[] ContentBytes { get; set; }

        int GetContentLengthByHeadBytes();
    }

    /// <summary>
    /// 基恩士上位链路数据格式
    /// </summary>
    public enum LinkDataType
    {
        None,
        Short,
        UShort,
        Int,
        UInt,
        Hex
    }

    /// <summary>
    /// AB CIP 客户端 (OmronCipNet 的基类)
    /// </summary>
    public class AllenBradleyNet
    {
    }
}

namespace pelroNex.Ads
{
}

namespace pelroNex.SiemenS7
{
}

namespace PublicFunction
{
    /// <summary>
    /// 公共函数
    /// </summary>
    public static class PublicFunction
    {
        /// <summary>
        /// 进制转换
        /// </summary>
        public static class Conversion
        {
            /// <summary>
            /// 16位值转二进制字符串, 高位在前
            /// </summary>
            public static string ValToBinString(short value)
            {
                return System.Convert.ToString((ushort)value, 2).PadLeft(16, '0');
            }

            /// <summary>
            /// 二进制字符串转整数
            /// </summary>
            public static int BinStringToInt(string txt)
            {
                return System.Convert.ToInt32(txt, 2);
            }
        }
    }
}
