/*
 * Lets callers read and write Delta PLC addresses such as D1000, M20 or Y10 over a Modbus UDP
 * client. Every read and write first passes the address through AnlysisAddress, which turns it
 * into a Modbus address and an area code (0 coils, 1 input coils, 4 holding registers), and then
 * calls the matching base-class request. Typed reads fetch raw bytes through ReadBytes and decode
 * them with the shared conversion libraries. Typed writes encode values into bytes and pass them
 * to the byte-array Write, which accepts register areas only. The string-based Write picks an
 * overload from a DataType value and turns any exception into a failed result.
 */
using System;
using System.Linq;
using System.Text;
using pelroNex.Common;
using DeltaModbusDataType = pelroNex.InovanceDataType;

namespace pelroNex
{
    /// <summary>
    /// 台达的Modbus Udp
    /// </summary>
    public class DeltaModbusUdp : ModbusUdp
    {
        /// <summary>
        /// 实例化一个台达Modbus Udp对象
        /// </summary>
        public DeltaModbusUdp(string ipAddress, int port, DataFormat dataFormat = DataFormat.ABCD) : base(ipAddress, port, dataFormat)
        {
        }

        /// <summary>
        /// 台达modbus的PLC地址
        /// 例如：D1000  M20  Y10
        /// </summary>
        private enum InputCoilOffset
        {
            /// <summary>
            /// X0 maps to Modbus input address 1024, and AnlysisAddress allows X numbers up to 255.
            /// </summary>
            X = 1024,
        }

        /// <summary>
        /// Base addresses for coil areas. AnlysisAddress adds the parsed number to one of these and
        /// reports area 0. M uses two blocks: numbers below 1536 start at M, and higher ones start
        /// at M2.
        /// </summary>
        private enum OutCoilOffset
        {
            S = 0,
            T = 1536,
            M = 2048,
            /// <summary>
            /// AnlysisAddress subtracts 1536 before adding this base, so M1536 lands exactly on
            /// 45056.
            /// </summary>
            M2 = 45056,
            C = 3584,
            Y = 1280,

        }

        /// <summary>
        /// Base addresses for register areas, reported as area 4. TR and CR share their values with
        /// T and C in the coil table, but they are sent as register requests instead of coil
        /// requests.
        /// </summary>
        private enum RegisterOffset
        {
            TR = 1536,
            CR = 3584,
            D = 4096,
            /// <summary>
            /// Used for D numbers of 4096 and above. AnlysisAddress subtracts 4096 first, so D4096
            /// lands on 36864.
            /// </summary>
            D2 = 36864,
        }


        /// <summary>
        /// 读取线圈、输入线圈的bool值
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public bool Readbool(string address, ref bool value)
        {
            // 通过对读取字节数组进行判断
            var read = ReadBytes(address, 1);
            // The value is true only when the first returned byte is exactly 0x01. On failure the
            // caller's value is left as it was passed in.
            if (read.IsSuccess)
            {
                // 提取对象
                value = read.Content[0] == 0x01;
            }
            return read.IsSuccess;
        }

        /// <summary>
        /// Resolves the address and sends the read that matches its area: area 0 reads coils, 1
        /// reads input coils and 4 reads holding registers. The length is passed unchanged as the
        /// item count. A null reply from the base call becomes a failed result built from an empty
        /// result, so it carries no message.
        /// </summary>
        public MelrotroResult<byte[]>  ReadBytes(string address,ushort length)
        {
            MelrotroResult<byte[]> result = new MelrotroResult<byte[]>();
            var anls = AnlysisAddress(address);
            if (anls.IsSuccess)
            {
                if (anls.Content2 == 0) // when read coils
                {
                    byte[] readcoils = this.ReadOutputStatus(anls.Content1, length);
                    if (readcoils != null)
                    {
                        result.IsSuccess = true;
                        result.Content = readcoils;
                        return result;
                    }
                    else
                    {
                        return MelrotroResult.CreateFailedResult<byte[]>(new MelrotroResult());
                    }
                }
                else if (anls.Content2 == 1) // when read input coils
                {
                    byte[] readcoils = this.ReadInputStatus(anls.Content1, length);
                    if (readcoils != null)
                    {
                        result.IsSuccess = true;
                        result.Content = readcoils;
                        return result;
                    }
                    else
                    {
                        return MelrotroResult.CreateFailedResult<byte[]>(new MelrotroResult());
                    }
                }
                else if (anls.Content2 == 4)
                {
                    byte[] read = this.ReadKeepReg(anls.Content1, length);
                    if (read != null)
                    {
                        result.IsSuccess = true;
                        result.Content = read;
                        return result;
                    }
                    else
                    {
                        return MelrotroResult.CreateFailedResult<byte[]>(new MelrotroResult());
                    }
                }
                else
                {
                    // On success AnlysisAddress reports only area 0, 1 or 4, so this branch guards
                    // against any area code this method has no request for.
                    return MelrotroResult.CreateFailedResult<byte[]>(anls);
                }
            }
            else
            {
                // The parse failure, including its message, is passed through.
                return MelrotroResult.CreateFailedResult<byte[]>(anls);
            }
        }

        /// <summary>
        /// Reads one register and decodes it with a fixed ABCD order instead of the instance
        /// DataFormat, so the constructor's format does not affect 16-bit reads. Readushort does
        /// the same.
        /// </summary>
        public bool Readshort(string address, ref short value)
        {
            // 通过对读取字节数组进行判断
            var read = ReadBytes(address, 1);
            if (read.IsSuccess)
            {
                // 提取对象
                value = ShortLib.GetShortFromByteArray(read.Content,0, DataFormat.ABCD);
            }
            return read.IsSuccess;
        }

        public bool Readushort(string address, ref ushort value)
        {
            // 通过对读取字节数组进行判断
            var read = this.ReadBytes(address, 1);
            if (read.IsSuccess)
            {
                // 提取对象
                value = UShortLib.GetUShortFromByteArray(read.Content,0, DataFormat.ABCD);
            }
            return read.IsSuccess;
        }

        /// <summary>
        /// Requests two registers (four bytes) and decodes them with the instance DataFormat, so
        /// the word order of 32-bit values follows the constructor setting.
        /// </summary>
        public bool Readint(string address, ref int value)
        {
            // 通过对读取字节数组进行判断
            var read = this.ReadBytes(address, 2);
            if (read.IsSuccess)
            {
                // 提取对象
                value = IntLib.GetIntFromByteArray(read.Content,0, DataFormat);
            }
            return read.IsSuccess;
        }


        /// <summary>
        /// Same request size and byte order as Readint, decoded as unsigned.
        /// </summary>
        public bool Readuint(string address, ref uint value)
        {
            // 通过对读取字节数组进行判断
            var read = this.ReadBytes(address, 2);
            if (read.IsSuccess)
            {
                // 提取对象
                value = UIntLib.GetUIntFromByteArray(read.Content,0, DataFormat);
            }
            return read.IsSuccess;
        }


        /// <summary>
        /// Two registers, decoded with the instance DataFormat, as in Readint.
        /// </summary>
        public bool Readfloat(string address, ref float value)
        {
            // 通过对读取字节数组进行判断
            var read = this.ReadBytes(address, 2);
            if (read.IsSuccess)
            {
                // 提取对象
                value = FloatLib.GetFloatFromByteArray(read.Content,0, DataFormat);
            }
            return read.IsSuccess;
        }

        /// <summary>
        /// Requests four registers (eight bytes) and decodes them with the instance DataFormat.
        /// </summary>
        public bool Readlong(string address, ref long value)
        {
            // 通过对读取字节数组进行判断
            var read = this.ReadBytes(address, 4);
            if (read.IsSuccess)
            {
                // 提取对象
                value = LongLib.GetLongFromByteArray(read.Content,0, DataFormat);
            }
            return read.IsSuccess;
        }

        /// <summary>
        /// Four registers, decoded as unsigned with the instance DataFormat.
        /// </summary>
        public bool Readulong(string address, ref ulong value)
        {
            // 通过对读取字节数组进行判断
            var read = this.ReadBytes(address, 4);
            if (read.IsSuccess)
            {
                // 提取对象
                value = ULongLib.GetULongFromByteArray(read.Content,0, DataFormat);
            }
            return read.IsSuccess;
        }

        /// <summary>
        /// Four registers, decoded as a double with the instance DataFormat.
        /// </summary>
        public bool Readdouble(string address, ref double value)
        {
            // 通过对读取字节数组进行判断
            var read = this.ReadBytes(address, 4);
            if (read.IsSuccess)
            {
                // 提取对象
                value = DoubleLib.GetDoubleFromByteArray(read.Content,0, DataFormat);
            }
            return read.IsSuccess;
        }

        /// <summary>
        /// The length counts registers, not characters. Every returned byte goes to the decoder, so
        /// length 5 requests five registers and decodes all ten bytes.
        /// </summary>
        public bool Readstring(string address, ushort length, ref string value)
        {
            // 通过对读取字节数组进行判断
            var read = this.ReadBytes(address, length);
            if (read.IsSuccess)
            {
                // 提取对象
                value = StringLib.GetStringFromByteArray(read.Content,0,read.Content.Length);
            }
            return read.IsSuccess;
        }

        /// <summary>
        /// Parses value with Convert according to vartype and calls the matching overload. Any
        /// exception is caught and returned as a failure with its message. This covers bad number
        /// text, overflow, a String address without a dot, and an empty address that AnlysisAddress
        /// cannot slice. For example, "70000" as Short throws OverflowException and the result
        /// fails.
        /// </summary>
        public MelrotroResult Write(string address, string value, Common.DataType vartype)
        {
            MelrotroResult result = new MelrotroResult();
            try
            {
                switch (vartype)
                {
                    case Common.DataType.Bool:
                        // A dot marks a bit inside a register, such as D100.3, so the write goes
                        // to WriteBoolReg. Without a dot the address is treated as a coil.
                        if (address.Contains('.'))
                        {
                            // Only "1" or "true" in any letter case gives true. Any other text,
                            // including "0", "on" or an empty string, gives false.
                            result = this.WriteBoolReg(address, value.ToString() == "1" || value.ToString().ToLower() == "true");
                        }
                        else
                        {
                            result = this.Write(address, value.ToString() == "1" || value.ToString().ToLower() == "true");
                        }
                        break;
                    case Common.DataType.Byte:
                        // Convert.ToByte accepts 0 to 255. The single byte goes to the byte-array
                        // Write, so only register addresses are accepted.
                        result = this.Write(address, new byte[] { Convert.ToByte(value) });
                        break;
                    case Common.DataType.Short:
                        result = this.Write(address, Convert.ToInt16(value));
                        break;
                    case Common.DataType.Int:
                        result = this.Write(address, Convert.ToInt32(value));
                        break;
                    case Common.DataType.Long:
                        result = this.Write(address, Convert.ToInt64(value));
                        break;
                    case Common.DataType.UShort:
                        result = this.Write(address, Convert.ToUInt16(value));
                        break;
                    case Common.DataType.UInt:
                        result = this.Write(address, Convert.ToUInt32(value));
                        break;
                    case Common.DataType.ULong:
                        result = this.Write(address, Convert.ToUInt64(value));
                        break;
                    case Common.DataType.Float:
                        result = this.Write(address, Convert.ToSingle(value));
                        break;
                    case Common.DataType.Double:
                        result = this.Write(address, Convert.ToDouble(value));
                        break;
                    case Common.DataType.String:
                        // The address must carry a dot suffix, and only the part before the first
                        // dot is used. For example, D200.10 writes the ASCII bytes starting at
                        // D200. Without a dot, IndexOf returns -1, Substring throws, and the catch
                        // below returns the failure.
                        result = this.Write(address.Substring(0,address.IndexOf('.')), value.ToString());
                        break;
                    default:
                        // Types without a case here fail with no message.
                        result = MelrotroResult.CreateFailedResult();
                        break;
                }
            }
            catch (Exception ex)
            {
                // The result keeps any fields already set, and only its success flag and message
                // change.
                result.IsSuccess = false;
                result.Message = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// Sets one bit of a register by reading the register, changing the bit and writing the
        /// whole word back, as two separate requests. The address needs exactly one dot, so "D100"
        /// or "D100.3.1" fails with no message. The bit index is parsed with Convert.ToInt32, so a
        /// non-numeric suffix throws here instead of returning a failure. Only the string-based
        /// Write catches that exception.
        /// </summary>
        public MelrotroResult WriteBoolReg(string address, bool value)
        {
            if (address.Contains('.'))//判断是否是bool类型  是判断是否存在.来辅助
            {
                string[] temp = address.Split('.');
                if (temp.Length == 2)
                {
                    ushort outstrt = 0;
                    // Reading with Readushort and writing back with ABCD keeps the word in the
                    // same byte order it was read in. A failed read stops the method before
                    // anything is written.
                    if (Readushort(temp[0], ref outstrt))
                    {
                        int bitindex = Convert.ToInt32(temp[1]); //得到bit的index索引值
                        // Only the bit at bitindex changes, and the other fifteen bits keep the
                        // values just read.
                        ushort writebyte = UShortLib.SetbitValueFromUShort(outstrt, bitindex, value, DataFormat.ABCD);
                        return this.Write(temp[0], ByteArrayLib.GetByteArrayFromUShortArray(new ushort[] { writebyte }, DataFormat.ABCD));
                    }
                    else
                    {
                        return MelrotroResult.CreateFailedResult();
                    }
                }
                else
                {
                    return MelrotroResult.CreateFailedResult();
                }
            }
            else
            {
                return MelrotroResult.CreateFailedResult();
            }
            
        }
        /// <summary>
        /// Writes the bytes starting at the resolved register through PreSetMultiReg. Every typed
        /// and string write ends here, so all of them are limited to register areas (D, TR, CR).
        /// </summary>
        public MelrotroResult Write(string address, byte[] value)
        {
            var anls = this.AnlysisAddress(address);
            if (anls.IsSuccess)
            {
                if (anls.Content2 != 4)//只有寄存器支持写入字符串
                {
                    return MelrotroResult.CreateFailedResult();
                }
                else
                {
                    if (PreSetMultiReg(anls.Content1, value))
                        return MelrotroResult.CreateSuccessResult();
                    else
                        return MelrotroResult.CreateFailedResult();
                }
            }
            else
            {
                // The parse failure is returned as it is, with its message.
                return anls;
            }
        }

        /// <summary>
        /// Writes a single coil by wrapping the value in a one-element array.
        /// </summary>
        public MelrotroResult Write(string address, bool value)
        {
            return this.Write(address, new bool[] { value });
        }

        /// <summary>
        /// Only coil areas (S, T, C, M, Y) are accepted. X inputs and registers fail with no
        /// message, and the values are forced onto consecutive coils starting at the resolved
        /// address.
        /// </summary>
        public MelrotroResult Write(string address, bool[] values)
        {
            var anls = this.AnlysisAddress(address);
            if (anls.IsSuccess)
            {
                if (anls.Content2 != 0)
                {
                    return MelrotroResult.CreateFailedResult();
                }
                else
                {
                    if (ForceMultiCoil(anls.Content1, values))
                        return MelrotroResult.CreateSuccessResult();
                    else
                        return MelrotroResult.CreateFailedResult();
                }
            }
            else
            {
                return anls;
            }
        }

        /// <summary>
        /// The array is encoded with the instance DataFormat, and each short takes one register.
        /// </summary>
        public MelrotroResult Write(string address, short[] values)
        {
            return this.Write(address, ByteArrayLib.GetByteArrayFromShortArray(values, DataFormat));
        }

        public MelrotroResult Write(string address, short value)
        {
            return this.Write(address, new short[] { value });
        }

        /// <summary>
        /// Encodes with the instance DataFormat, while Readushort and WriteBoolReg always use ABCD.
        /// </summary>
        public MelrotroResult Write(string address, ushort[] values)
        {
            return this.Write(address, ByteArrayLib.GetByteArrayFromUShortArray(values, DataFormat));
        }

        public MelrotroResult Write(string address, ushort value)
        {
            return this.Write(address, new ushort[] { value });
        }

        /// <summary>
        /// Each int takes two consecutive registers, so one int at D100 fills D100 and D101. A
        /// value starting at D4095 continues at Modbus address 8192, not at D4096, because D4096
        /// maps to a different block.
        /// </summary>
        public MelrotroResult Write(string address, int[] values)
        {
            return this.Write(address, ByteArrayLib.GetByteArrayFromIntArray(values, DataFormat));
        }

        public MelrotroResult Write(string address, int value)
        {
            return this.Write(address, new int[] { value });
        }

        public MelrotroResult Write(string address, uint[] values)
        {
            return this.Write(address, ByteArrayLib.GetByteArrayFromUIntArray(values, DataFormat));
        }

        public MelrotroResult Write(string address, uint value)
        {
            return this.Write(address, new uint[] { value });
        }

        /// <summary>
        /// Each float takes two registers and is encoded with the instance DataFormat.
        /// </summary>
        public MelrotroResult Write(string address, float[] values)
        {
            return this.Write(address, ByteArrayLib.GetByteArrayFromFloatArray(values, DataFormat));
        }

        public MelrotroResult Write(string address, float value)
        {
            return this.Write(address, new float[] { value });
        }

        /// <summary>
        /// Each long takes four registers, in the instance DataFormat.
        /// </summary>
        public MelrotroResult Write(string address, long[] values)
        {
            return this.Write(address, ByteArrayLib.GetByteArrayFromLongArray(values, DataFormat));
        }

        public MelrotroResult Write(string address, long value)
        {
            return this.Write(address, new long[] { value });
        }

        public MelrotroResult Write(string address, ulong[] values)
        {
            return this.Write(address, ByteArrayLib.GetByteArrayFromULongArray(values, DataFormat));
        }

        public MelrotroResult Write(string address, ulong value)
        {
            return this.Write(address, new ulong[] { value });
        }

        /// <summary>
        /// Each double takes four registers, in the instance DataFormat.
        /// </summary>
        public MelrotroResult Write(string address, double[] values)
        {
            return this.Write(address, ByteArrayLib.GetByteArrayFromDoubleArray(values, DataFormat));
        }

        public MelrotroResult Write(string address, double value)
        {
            return this.Write(address, new double[] { value });
        }
        /// <summary>
        /// Encoding.ASCII writes one byte per character and replaces characters outside ASCII with
        /// '?'.
        /// </summary>
        public MelrotroResult Write(string address, string value)
        {
            return this.Write(address, ByteArrayLib.GetByteArrayFromString(value,Encoding.ASCII));
        }

        /// <summary>
        /// Encoding.Unicode is UTF-16 little-endian, two bytes per character, so each character
        /// fills one register.
        /// </summary>
        public MelrotroResult WriteUnicodeString(string address, string value)
        {

            return this.Write(address, ByteArrayLib.GetByteArrayFromString(value, Encoding.Unicode));
        }
        /// <summary>
        /// The first letter, in any case, picks the area, and the remaining text is parsed with the
        /// radix from that area's FromBase. The number is checked against an upper limit and added
        /// to the area's base offset. Content1 holds the Modbus address and Content2 the area code.
        /// IsSuccess is set only at the end, and each rejection returns early with a message. An
        /// empty address makes Substring throw, and nothing here catches it.
        /// </summary>
        private MelrotroResult<int,int> AnlysisAddress(string address)
        {
            MelrotroResult<int, int> result = new MelrotroResult<int, int>();
            int addressstart = 0;

            switch (address.Substring(0, 1).ToLower())
            {
                case "s":
                    // S numbers up to 1023 map straight onto coils 0 to 1023.
                    if (GetStartAddress(address.Substring(1), DeltaModbusDataType.S.FromBase, out addressstart))
                    {
                        if (addressstart > 1023)
                        {
                            result.Message = "起始地址为:" + 1023;
                            return result;
                        }
                        result.Content1 = ((int)OutCoilOffset.S + addressstart);
                        result.Content2 = 0;
                    }
                    else
                    {
                        result.Message = "起始地址不合法";
                        return result;
                    }
                    break;
                case "t":
                    // This prefix check is case-sensitive. "TR5" and "Tr5" select the timer
                    // register, but "tr5" falls to the bit branch, where the "r" stays in the
                    // number text and parsing fails.
                    if (address.StartsWith("Tr") || address.StartsWith("TR"))
                    {
                        if (GetStartAddress(address.Substring(2), DeltaModbusDataType.TR.FromBase, out addressstart))
                        {
                            if (addressstart > 255)
                            {
                                result.Message = "起始地址为:" + 255;
                                return result;
                            }
                            result.Content1 = ((int)RegisterOffset.TR + addressstart);
                            result.Content2 = 4;
                        }
                        else
                        {
                            result.Message = "起始地址不合法";
                            return result;
                        }
                    }
                    else
                    {
                        // T bits up to 255 map to coils starting at 1536.
                        if (GetStartAddress(address.Substring(1), DeltaModbusDataType.T.FromBase, out addressstart))
                        {
                            if (addressstart > 255)
                            {
                                result.Message = "起始地址为:" + 255;
                                return result;
                            }
                            result.Content1 = ((int)OutCoilOffset.T + addressstart);
                            result.Content2 = 0;
                        }
                        else
                        {
                            result.Message = "起始地址不合法";
                            return result;
                        }
                    }
                    break;
                case "c":
                    if (address.StartsWith("Cr") || address.StartsWith("CR"))
                    {
                        // CR numbers up to 199 map to registers starting at 3584, and C bits below
                        // map to coils at the same base.
                        if (GetStartAddress(address.Substring(2), DeltaModbusDataType.CR.FromBase, out addressstart))
                        {
                            if (addressstart > 199)
                            {
                                result.Message = "起始地址为:" + 199;
                                return result;
                            }
                            result.Content1 = ((int)RegisterOffset.CR + addressstart);
                            result.Content2 = 4;
                        }
                        else
                        {
                            result.Message = "起始地址不合法";
                            return result;
                        }
                    }
                    else
                    {
                        if (GetStartAddress(address.Substring(1), DeltaModbusDataType.C.FromBase, out addressstart))
                        {
                            if (addressstart > 199)
                            {
                                result.Message = "起始地址为:" + 199;
                                return result;
                            }
                            result.Content1 = ((int)OutCoilOffset.C + addressstart);
                            result.Content2 = 0;
                        }
                        else
                        {
                            result.Message = "起始地址不合法";
                            return result;
                        }
                    }
                    break;
                case "d":
                    // D numbers below 4096 map to 4096 plus the number, so a parsed 100 becomes
                    // 4196. Numbers from 4096 to 9999 map to 36864 minus 4096 plus the number, so
                    // 4100 becomes 36868.
                    if (GetStartAddress(address.Substring(1), DeltaModbusDataType.D.FromBase, out addressstart))
                    {
                        if (addressstart < 4096)
                        {
                            result.Content1 = ((int)RegisterOffset.D + addressstart);
                            result.Content2 = 4;
                        }
                        else
                        {
                            if (addressstart > 9999)
                            {
                                result.Message = "起始地址为:" + 9999;
                                return result;
                            }
                            result.Content1 = ((int)RegisterOffset.D2 - 4096 + addressstart);
                            result.Content2 = 4;
                        }

                    }
                    else
                    {
                        result.Message = "起始地址不合法";
                        return result;
                    }
                    break;
                case "m":
                    if (GetStartAddress(address.Substring(1), DeltaModbusDataType.M.FromBase, out addressstart))
                    {

                        // M numbers up to 4095 are allowed. Below 1536 they map to 2048 plus the
                        // number, so M10 becomes 2058. From 1536 on they map to 45056 minus 1536
                        // plus the number, so M1600 becomes 45120.
                        if (addressstart > 4095)
                        {
                            result.Message = "起始地址为:" + 4095;
                            return result;
                        }
                        result.Content1 = addressstart < 1536 ? ((int)OutCoilOffset.M + addressstart) : ((int)OutCoilOffset.M2 - 1536 + addressstart);
                        result.Content2 = 0;
                    }
                    else
                    {
                        result.Message = "起始地址不合法";
                        return result;
                    }
                    break;
                case "x":
                    if (GetStartAddress(address.Substring(1), DeltaModbusDataType.X.FromBase, out addressstart))
                    {
                        if (addressstart > 255)
                        {
                            result.Message = "起始地址为:" + 255;
                            return result;
                        }
                        // Area 1 can only be read through ReadBytes, because both write paths
                        // reject it.
                        result.Content1 = ((int)InputCoilOffset.X + addressstart);
                        result.Content2 = 1;
                    }
                    else
                    {
                        result.Message = "起始地址不合法";
                        return result;
                    }
                    break;
                case "y":
                    if (GetStartAddress(address.Substring(1), DeltaModbusDataType.Y.FromBase, out addressstart))
                    {
                        if (addressstart > 255)
                        {
                            result.Message = "起始地址为:" + 255;
                            return result;
                        }
                        // Y bits up to 255 map to coils starting at 1280.
                        result.Content1 = ((int)OutCoilOffset.Y + addressstart);
                        result.Content2 = 0;
                    }
                    else
                    {
                        result.Message = "起始地址不合法";
                        return result;
                    }
                    break;
                default:
                    result.Message = "起始地址不合法";
                    return result;
            }

            // This is reached only after a branch has set both Content1 and Content2.
            result.IsSuccess = true;
            return result;

        }
        /// <summary>
        /// Convert.ToInt32 with a radix accepts only 2, 8, 10 or 16. Any exception, such as from an
        /// unsupported radix, characters invalid for that radix, empty text or overflow, returns
        /// false with result set to 0.
        /// </summary>
        private bool GetStartAddress(string start, int fromBase,out int result)
        {
            try
            {
                result = Convert.ToInt32(start, fromBase);
            }
            catch (Exception)
            {
                result = 0;
                return false;
            }
            return true;
        }
    }
}
