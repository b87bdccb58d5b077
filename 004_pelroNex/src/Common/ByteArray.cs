using System.Collections.Generic;

namespace pelroNex
{
    /// <summary>
    /// 可增长的字节缓冲区
    /// </summary>
    public class ByteArray
    {
        private readonly List<byte> list = new List<byte>();

        /// <summary>
        /// 已加入的字节
        /// </summary>
        public byte[] array
        {
            get { return list.ToArray(); }
        }

        public void Add(byte item)
        {
            list.Add(item);
        }

        public void Add(byte[] items)
        {
            list.AddRange(items);
        }
    }

    /// <summary>
    /// 字节数组拼接
    /// </summary>
    public static class SoftBasic
    {
        public static byte[] SpliceTwoByteArray(byte[] bytes1, byte[] bytes2)
        {
            return ByteArrayLib.CombineThreeByteArray(bytes1, bytes2, new byte[0]);
        }
    }
}
