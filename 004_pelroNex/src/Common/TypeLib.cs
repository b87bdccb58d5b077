using System;
using System.Text;
using pelroNex.Common;

namespace pelroNex
{
    public static class ShortLib
    {
        public static short GetShortFromByteArray(byte[] value, int start, DataFormat dataFormat)
        {
            return BitConverter.ToInt16(ByteArrayLib.FromFormat(value, start, 2, dataFormat), 0);
        }

        /// <summary>
        /// 2字节按格式解码后置位/复位某一位 (0为最低位), 返回新值
        /// </summary>
        public static short SetbitValueFrom2ByteArray(this byte[] value, int bit, bool val, DataFormat dataFormat)
        {
            return (short)UShortLib.SetbitValueFromUShort((ushort)GetShortFromByteArray(value, 0, dataFormat), bit, val, dataFormat);
        }
    }

    public static class UShortLib
    {
        public static ushort GetUShortFromByteArray(byte[] value, int start, DataFormat dataFormat)
        {
            return BitConverter.ToUInt16(ByteArrayLib.FromFormat(value, start, 2, dataFormat), 0);
        }

        /// <summary>
        /// 置位/复位某一位 (0为最低位)
        /// </summary>
        public static ushort SetbitValueFromUShort(ushort value, int bit, bool val, DataFormat dataFormat)
        {
            return (ushort)(val ? value | (1 << bit) : value & ~(1 << bit));
        }
    }

    public static class IntLib
    {
        public static int GetIntFromByteArray(byte[] value, int start, DataFormat dataFormat)
        {
            return BitConverter.ToInt32(ByteArrayLib.FromFormat(value, start, 4, dataFormat), 0);
        }
    }

    public static class UIntLib
    {
        public static uint GetUIntFromByteArray(byte[] value, int start, DataFormat dataFormat)
        {
            return BitConverter.ToUInt32(ByteArrayLib.FromFormat(value, start, 4, dataFormat), 0);
        }
    }

    public static class FloatLib
    {
        public static float GetFloatFromByteArray(byte[] value, int start, DataFormat dataFormat)
        {
            return BitConverter.ToSingle(ByteArrayLib.FromFormat(value, start, 4, dataFormat), 0);
        }

        public static float[] GetFloatArrayFromByteArray(byte[] value, DataFormat dataFormat)
        {
            return ByteArrayLib.Split(value, 0, value.Length / 4, 4, (b, i) => GetFloatFromByteArray(b, i, dataFormat));
        }
    }

    public static class LongLib
    {
        public static long GetLongFromByteArray(byte[] value, int start, DataFormat dataFormat)
        {
            return BitConverter.ToInt64(ByteArrayLib.FromFormat(value, start, 8, dataFormat), 0);
        }

        public static long[] GetLongArrayFromByteArray(byte[] value, DataFormat dataFormat)
        {
            return ByteArrayLib.Split(value, 0, value.Length / 8, 8, (b, i) => GetLongFromByteArray(b, i, dataFormat));
        }
    }

    public static class ULongLib
    {
        public static ulong GetULongFromByteArray(byte[] value, int start, DataFormat dataFormat)
        {
            return BitConverter.ToUInt64(ByteArrayLib.FromFormat(value, start, 8, dataFormat), 0);
        }

        public static ulong[] GetULongArrayFromByteArray(byte[] value, DataFormat dataFormat)
        {
            return ByteArrayLib.Split(value, 0, value.Length / 8, 8, (b, i) => GetULongFromByteArray(b, i, dataFormat));
        }
    }

    public static class DoubleLib
    {
        public static double GetDoubleFromByteArray(byte[] value, int start, DataFormat dataFormat)
        {
            return BitConverter.ToDouble(ByteArrayLib.FromFormat(value, start, 8, dataFormat), 0);
        }

        public static double[] GetDoubleArrayFromByteArray(byte[] value, DataFormat dataFormat)
        {
            return ByteArrayLib.Split(value, 0, value.Length / 8, 8, (b, i) => GetDoubleFromByteArray(b, i, dataFormat));
        }
    }

    public static class StringLib
    {
        public static string GetStringFromByteArray(byte[] value, int start, int count, Encoding encoding = null)
        {
            return (encoding ?? Encoding.ASCII).GetString(value, start, count);
        }
    }

    /// <summary>
    /// 按字节顺序解码 (基恩士上位链路用)
    /// </summary>
    public class ReverseWordTransform
    {
        private readonly DataFormat dataFormat;

        public ReverseWordTransform(DataFormat dataFormat)
        {
            this.dataFormat = dataFormat;
        }

        public short TransInt16(byte[] buffer, int index) => ShortLib.GetShortFromByteArray(buffer, index, dataFormat);

        public float TransSingle(byte[] buffer, int index) => FloatLib.GetFloatFromByteArray(buffer, index, dataFormat);

        public float[] TransSingle(byte[] buffer, int index, int length) => ByteArrayLib.Split(buffer, index, length, 4, TransSingle);

        public long TransInt64(byte[] buffer, int index) => LongLib.GetLongFromByteArray(buffer, index, dataFormat);

        public long[] TransInt64(byte[] buffer, int index, int length) => ByteArrayLib.Split(buffer, index, length, 8, TransInt64);

        public ulong TransUInt64(byte[] buffer, int index) => ULongLib.GetULongFromByteArray(buffer, index, dataFormat);

        public ulong[] TransUInt64(byte[] buffer, int index, int length) => ByteArrayLib.Split(buffer, index, length, 8, TransUInt64);

        public double TransDouble(byte[] buffer, int index) => DoubleLib.GetDoubleFromByteArray(buffer, index, dataFormat);

        public double[] TransDouble(byte[] buffer, int index, int length) => ByteArrayLib.Split(buffer, index, length, 8, TransDouble);

        public string TransString(byte[] buffer, int index, int length, Encoding encoding) => StringLib.GetStringFromByteArray(buffer, index, length, encoding);
    }
}
