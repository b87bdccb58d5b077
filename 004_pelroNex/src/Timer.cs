/*
 * Converts timer words that pack a scale code and three decimal digits into 16 bits. ToArray feeds
 * a buffer two bytes at a time to FromByteArray, while the ToByteArray overloads write ushort
 * words high byte first.
 */
using System;
using pelroNex.Common;
using static PublicFunction.PublicFunction;


namespace pelroNex
{
    public static class Timers
    {
        /// <summary>
        /// 字节数组到double的转换
        /// </summary>
        public static double FromByteArray(byte[] bytes)
        {
            double data = 0;
            short value = ShortLib.GetShortFromByteArray(new byte[] { bytes[0], bytes[1] }, 0, DataFormat.ABCD);
            string s = Conversion.ValToBinString(value);
            // Characters 4-7, 8-11 and 12-15 of the word's binary string are each read as one
            // decimal digit for hundreds, tens and ones.
            data = Conversion.BinStringToInt(s.Substring(4, 4)) * 100;
            data += Conversion.BinStringToInt(s.Substring(8, 4)) * 10;
            data += Conversion.BinStringToInt(s.Substring(12, 4));

            // Characters 2-3 pick the scale: for binary string 0001001000110100 the digits give
            // 234 and code 01 turns it into 23.4.
            switch (s.Substring(2, 2))
            {
                case "00":
                    data *= 0.01;
                    break;
                case "01":
                    data *= 0.1;
                    break;
                case "10":
                    data *= 1.0;
                    break;
                case "11":
                    data *= 10.0;
                    break;
            }

            return data;
        }

        /// <summary>
        /// 将1个ushort值转换为2字节数组
        /// </summary>       
        public static byte[] ToByteArray(ushort value)
        {
            byte[] result = new byte[2];
            Int32 m = 2; //高位在前
            long k = value;
            // Each pass peels off the lowest byte and stores it from the end: 4660 puts 52 in
            // result[1], leaving 4608, then 18 in result[0], giving {18, 52}.
            for (int j = 0; j < m; j++)
            {
                long bValue = (long)(Math.Pow(256, j));
                long bb = (k / bValue);
                result[m - j - 1] = (byte)(bb & 0xFF);
                k = k - result[m - j - 1] * bValue;
            }
            return result;
        }

        /// <summary>
        /// 将ushort数组转换为字节数组
        /// </summary>       
        public static byte[] ToByteArray(ushort[] value)
        {
            ByteArray ba = new ByteArray();
            foreach (var v in value)
                ba.Add(ToByteArray(v));

            return ba.array;
        }

        /// <summary>
        /// 返回字节数组代表的 double数组, 每2个字节一个值.
        /// </summary>
        /// <param name="bytes"></param>
        public static double[] ToArray(byte[] bytes)
        {

            double[] data = new double[bytes.Length / 2];
            int jj = 0;
            // Integer division drops an odd trailing byte, so five bytes give two values; the two
            // jj++ run left to right, keeping byte order.
            for (int n = 0; n < bytes.Length / 2; n++)
                data[n] = FromByteArray(new byte[] { bytes[jj++], bytes[jj++] });

            return data;
        }


    }
}
