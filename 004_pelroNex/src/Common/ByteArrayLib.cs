using System;
using System.Text;
using pelroNex.Common;

namespace pelroNex
{
    /// <summary>
    /// 字节数组工具: 截取、比较、拼接、十六进制ASCII转换, 以及各类型按字节顺序转为字节数组
    /// </summary>
    public static class ByteArrayLib
    {
        /// <summary>
        /// 按字节顺序重排: 输入为大端字节 B0..Bn-1 时得到该格式的字节, 反之亦然 (各格式自逆)
        /// ABCD 不变; DCBA 全部反序; CDAB 字顺序反转, 字内字节不变; BADC 字顺序不变, 字内字节交换
        /// </summary>
        internal static byte[] Reorder(byte[] bytes, DataFormat dataFormat)
        {
            int n = bytes.Length;
            byte[] result = new byte[n];
            for (int i = 0; i < n; i++)
            {
                int j = i;
                if (dataFormat == DataFormat.DCBA) j = n - 1 - i;
                else if (dataFormat == DataFormat.CDAB) j = n - 2 - (i & ~1) + (i & 1);
                else if (dataFormat == DataFormat.BADC) j = i ^ 1;
                result[i] = bytes[j];
            }
            return result;
        }

        /// <summary>
        /// BitConverter 的字节 (本机顺序) 转为指定格式
        /// </summary>
        internal static byte[] ToFormat(byte[] native, DataFormat dataFormat)
        {
            if (BitConverter.IsLittleEndian) Array.Reverse(native);
            return Reorder(native, dataFormat);
        }

        /// <summary>
        /// 指定格式的字节转为 BitConverter 的字节 (本机顺序)
        /// </summary>
        internal static byte[] FromFormat(byte[] source, int start, int length, DataFormat dataFormat)
        {
            byte[] native = Reorder(GetByteArray(source, start, length), dataFormat);
            if (BitConverter.IsLittleEndian) Array.Reverse(native);
            return native;
        }

        /// <summary>
        /// 截取字节数组, 越界或为空时返回null
        /// </summary>
        public static byte[] GetByteArray(this byte[] source, int start, int length)
        {
            if (source == null || start < 0 || length < 0 || start + length > source.Length) return null;
            byte[] result = new byte[length];
            Array.Copy(source, start, result, 0, length);
            return result;
        }

        public static bool ByteArrayEquals(this byte[] b1, byte[] b2)
        {
            if (b1 == null || b2 == null || b1.Length != b2.Length) return false;
            for (int i = 0; i < b1.Length; i++)
            {
                if (b1[i] != b2[i]) return false;
            }
            return true;
        }

        public static byte[] CombineThreeByteArray(byte[] bytes1, byte[] bytes2, byte[] bytes3)
        {
            ByteArray array = new ByteArray();
            array.Add(bytes1);
            array.Add(bytes2);
            array.Add(bytes3);
            return array.array;
        }

        /// <summary>
        /// 每个字节转为2个大写十六进制ASCII字符
        /// </summary>
        public static byte[] GetAsciiBytesFromByteArray(this byte[] value)
        {
            return Encoding.ASCII.GetBytes(BitConverter.ToString(value).Replace("-", ""));
        }

        /// <summary>
        /// 十六进制ASCII字符转回字节, 长度为奇数或含非法字符时返回null
        /// </summary>
        public static byte[] GetBytesArrayFromASCIIByteArray(this byte[] value)
        {
            if (value == null || value.Length % 2 != 0) return null;
            byte[] result = new byte[value.Length / 2];
            try
            {
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = Convert.ToByte(Encoding.ASCII.GetString(value, 2 * i, 2), 16);
                }
            }
            catch (FormatException)
            {
                return null;
            }
            return result;
        }

        /// <summary>
        /// 布尔数组按Modbus方式打包, 低位在前; 为空时返回null
        /// </summary>
        public static byte[] GetByteArrayFromBoolArray(this bool[] value)
        {
            if (value == null || value.Length == 0) return null;
            byte[] result = new byte[(value.Length + 7) / 8];
            for (int i = 0; i < value.Length; i++)
            {
                if (value[i]) result[i / 8] |= (byte)(1 << (i % 8));
            }
            return result;
        }

        public static byte[] GetByteArrayFromString(this string value, Encoding encoding)
        {
            return encoding.GetBytes(value);
        }

        public static byte[] GetByteArrayFromShort(this short value, DataFormat dataFormat) => ToFormat(BitConverter.GetBytes(value), dataFormat);

        public static byte[] GetByteArrayFromUShort(this ushort value, DataFormat dataFormat) => ToFormat(BitConverter.GetBytes(value), dataFormat);

        public static byte[] GetByteArrayFromInt(this int value, DataFormat dataFormat) => ToFormat(BitConverter.GetBytes(value), dataFormat);

        public static byte[] GetByteArrayFromUInt(this uint value, DataFormat dataFormat) => ToFormat(BitConverter.GetBytes(value), dataFormat);

        public static byte[] GetByteArrayFromFloat(this float value, DataFormat dataFormat) => ToFormat(BitConverter.GetBytes(value), dataFormat);

        public static byte[] GetByteArrayFromLong(this long value, DataFormat dataFormat) => ToFormat(BitConverter.GetBytes(value), dataFormat);

        public static byte[] GetByteArrayFromULong(this ulong value, DataFormat dataFormat) => ToFormat(BitConverter.GetBytes(value), dataFormat);

        public static byte[] GetByteArrayFromDouble(this double value, DataFormat dataFormat) => ToFormat(BitConverter.GetBytes(value), dataFormat);

        public static byte[] GetByteArrayFromShortArray(this short[] value, DataFormat dataFormat) => Join(value, v => GetByteArrayFromShort(v, dataFormat));

        public static byte[] GetByteArrayFromUShortArray(this ushort[] value, DataFormat dataFormat) => Join(value, v => GetByteArrayFromUShort(v, dataFormat));

        public static byte[] GetByteArrayFromIntArray(this int[] value, DataFormat dataFormat) => Join(value, v => GetByteArrayFromInt(v, dataFormat));

        public static byte[] GetByteArrayFromUIntArray(this uint[] value, DataFormat dataFormat) => Join(value, v => GetByteArrayFromUInt(v, dataFormat));

        public static byte[] GetByteArrayFromFloatArray(this float[] value, DataFormat dataFormat) => Join(value, v => GetByteArrayFromFloat(v, dataFormat));

        public static byte[] GetByteArrayFromLongArray(this long[] value, DataFormat dataFormat) => Join(value, v => GetByteArrayFromLong(v, dataFormat));

        public static byte[] GetByteArrayFromULongArray(this ulong[] value, DataFormat dataFormat) => Join(value, v => GetByteArrayFromULong(v, dataFormat));

        public static byte[] GetByteArrayFromDoubleArray(this double[] value, DataFormat dataFormat) => Join(value, v => GetByteArrayFromDouble(v, dataFormat));

        private static byte[] Join<T>(T[] value, Func<T, byte[]> convert)
        {
            ByteArray array = new ByteArray();
            foreach (T item in value)
            {
                array.Add(convert(item));
            }
            return array.array;
        }

        /// <summary>
        /// 从index起按每个元素的字节数size拆分, 逐个转换count个
        /// </summary>
        internal static T[] Split<T>(byte[] value, int index, int count, int size, Func<byte[], int, T> convert)
        {
            T[] result = new T[count];
            for (int i = 0; i < count; i++)
            {
                result[i] = convert(value, index + i * size);
            }
            return result;
        }
    }
}
