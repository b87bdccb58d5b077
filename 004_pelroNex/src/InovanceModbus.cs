/*
 * Turns PLC-style addresses such as M100, X17, TR5 or D200 into a numeric Modbus start address
 * plus a coil-or-register flag, then reads and writes typed values through the inherited Modbus
 * RTU requests. Every read and write that reaches the device goes through AnlysisAddress first.
 * ReadBytes uses its flag to choose a coil read or a holding-register read, and the typed Read
 * methods decode the returned bytes in ABCD order. Typed Write overloads wrap a scalar in a
 * one-element array and turn arrays into bytes in the same ABCD order. They end in the byte-array
 * or bool-array Write, each of which fails on an address of the wrong kind. The string-driven
 * Write picks an overload by DataType and turns any exception into a failed result that carries
 * the exception message.
 */
using System;
using System.Linq;
using System.Text;
using pelroNex.Common;

namespace pelroNex
{
    /// <summary>
    /// 汇川PLC型号的设备助手类，适用于AM400，H5U
    /// </summary>
    /// <example>
    /// PLC的型号如下：
    /// <list type="number">
    /// <item>H3U PLC</item>
    /// <item>AM600 PLC</item>
    /// <item>H5U PLC</item>
    /// <item>AM400 PLC</item>
    /// </list>
    /// 地址的描述比较特殊，分别如下：
    /// <list type="bullet">
    /// <item>
    /// 输入继电器：X0 起，八进制
    /// </item>
    /// <item>
    /// 输出继电器：Y0 起，八进制
    /// </item>
    /// <item>
    /// 辅助继电器：M0 - M8256
    /// </item>
    /// <item>
    /// 状态寄存器：S0 起
    /// </item>
    /// <item>
    /// 定时器状态：T0 起
    /// </item>
    /// <item>
    /// 定时器当前值：TR0 起
    /// </item>
    /// <item>
    /// 计数器状态：C0 起
    /// </item>
    /// <item>
    /// 计数器当前值：CR0 起
    /// </item>
    /// </list>
    /// </example>
    public class InovanceModbus : ModbusRtu
    {
        /// <summary>
        /// 读取单个线圈的信息，需要指定地址及站号，返回读取结果
        /// </summary>
        /// <param name="address">线圈地址，示例：M1091 或者 S4092</param>
        /// <param name="value">读取的结果对象</param>
        /// <param name="SlaveID">PLC的站号ID</param>
        /// <returns>是否读取成功</returns>
        public bool Readbool(string address, ref bool value, int SlaveID = 1)
        {
            // One unit is requested. For a coil address that is one coil and for a register
            // address one register. value is only assigned when the read succeeds, so on failure
            // the caller's variable keeps what it held before.
            MelrotroResult<byte[]> result = ReadBytes(address, 1, SlaveID);
            if (result.IsSuccess)
            {
                // Only a first byte of exactly 0x01 gives true; 0x00 or any other byte gives
                // false.
                value = result.Content[0] == 0x01;
            }
            return result.IsSuccess;
        }


        /// <summary>
        /// 读取PLC的数据信息，指定地址，长度，站号，单位为字节，内部根据地址的关键字，调取相关的功能码
        /// </summary>
        /// <param name="address">辅助继电器地址</param>
        /// <param name="length">数据长度</param>
        /// <param name="SlaveID">PLC的站号ID</param>
        /// <returns>带成功标志的字节数组</returns>
        public MelrotroResult<byte[]> ReadBytes(string address, ushort length, int SlaveID = 1)
        {
            // This default result is only filled and returned on the success paths; the failure
            // paths build new failed results instead.
            MelrotroResult<byte[]> read = new MelrotroResult<byte[]>();
            // Content1 is the translated Modbus start address and Content2 is true for coil areas
            // and false for register areas. For example "D100" gives 100 and false, and "M10"
            // gives 10 and true.
            MelrotroResult<int, bool> analysis = AnlysisAddress(address);
            if (analysis.IsSuccess)
            {
                // length is forwarded unchanged to whichever read is chosen. The typed readers
                // below pass 1, 2 and 4 for 16-, 32- and 64-bit values.
                if (analysis.Content2)
                {
                    // 读取的为线圈的值，需要使用功能码0x01
                    byte[] buffer = ReadOutputStatus(SlaveID, analysis.Content1, length);
                    // A null buffer is the only failure signal checked here. A non-null buffer is
                    // returned as it is, without comparing its size to the requested length.
                    if (buffer != null)
                    {
                        read.IsSuccess = true;
                        read.Content = buffer;
                        return read;
                    }
                    else
                    {
                        // The failed result is built from a fresh MelrotroResult, so it does not
                        // carry the analysis message.
                        return MelrotroResult.CreateFailedResult<byte[]>(new MelrotroResult());
                    }
                }
                else
                {
                    // 读取的数值数据，使用功能码0x03
                    byte[] buffer = ReadKeepReg(SlaveID, analysis.Content1, length);
                    // This is the same null check as in the coil branch; only the read request
                    // differs.
                    if (buffer != null)
                    {
                        read.IsSuccess = true;
                        read.Content = buffer;
                        return read;
                    }
                    else
                    {
                        return MelrotroResult.CreateFailedResult<byte[]>(new MelrotroResult());
                    }
                }
            }
            else
            {
                // 分析是否成功
                return MelrotroResult.CreateFailedResult<byte[]>(analysis);
            }
        }

        /// <summary>
        /// 读取short类型
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public bool Readshort(string address, ref short value, int SlaveID = 1)
        {
            // One unit is read and decoded as a signed 16-bit value from offset 0 in ABCD order,
            // the same order the short Write overloads use to encode.
            MelrotroResult<byte[]> result = ReadBytes(address, 1, SlaveID);
            if (result.IsSuccess)
            {
                value = ShortLib.GetShortFromByteArray(result.Content, 0, DataFormat.ABCD);
            }
            return result.IsSuccess;
        }

        /// <summary>
        /// 读取ushort类型
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public bool Readushort(string address, ref ushort value, int SlaveID = 1)
        {
            // This is the same one-unit read as Readshort; only the decoder differs, giving the
            // unsigned 0 to 65535 range.
            MelrotroResult<byte[]> result = ReadBytes(address, 1, SlaveID);
            if (result.IsSuccess)
            {
                value = UShortLib.GetUShortFromByteArray(result.Content, 0, DataFormat.ABCD);
            }
            return result.IsSuccess;
        }


        /// <summary>
        /// 读取32位类型
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public bool Readint(string address, ref int value, int SlaveID = 1)
        {
            // Two units are requested for a 32-bit value, and the decoder starts at offset 0 of
            // the returned bytes in ABCD order.
            MelrotroResult<byte[]> result = ReadBytes(address, 2, SlaveID);
            if (result.IsSuccess)
            {
                value = IntLib.GetIntFromByteArray(result.Content, 0, DataFormat.ABCD);
            }
            return result.IsSuccess;
        }

        /// <summary>
        /// 读取32位类型
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public bool Readuint(string address, ref uint value, int SlaveID = 1)
        {
            // This is the same two-unit read as Readint; the bytes are decoded as unsigned.
            MelrotroResult<byte[]> result = ReadBytes(address, 2, SlaveID);
            if (result.IsSuccess)
            {
                value = UIntLib.GetUIntFromByteArray(result.Content, 0, DataFormat.ABCD);
            }
            return result.IsSuccess;
        }

        /// <summary>
        /// 读取32位类型
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public bool Readfloat(string address, ref float value, int SlaveID = 1)
        {
            // The two-unit read matches Readint, but the bytes are decoded as a single-precision
            // float in ABCD order, the order the float Write uses.
            MelrotroResult<byte[]> result = ReadBytes(address, 2, SlaveID);
            if (result.IsSuccess)
            {
                value = FloatLib.GetFloatFromByteArray(result.Content, 0, DataFormat.ABCD);
            }
            return result.IsSuccess;
        }

        /// <summary>
        /// 读取64位类型
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public bool Readlong(string address, ref long value, int SlaveID = 1)
        {
            // Four units are requested for a 64-bit value, and decoding starts at offset 0 in ABCD
            // order.
            MelrotroResult<byte[]> result = ReadBytes(address, 4, SlaveID);
            if (result.IsSuccess)
            {
                value = LongLib.GetLongFromByteArray(result.Content, 0, DataFormat.ABCD);
            }
            return result.IsSuccess;
        }

        /// <summary>
        /// 读取64位类型
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public bool Readulong(string address, ref ulong value, int SlaveID = 1)
        {
            // This is the same four-unit read as Readlong, decoded as unsigned.
            MelrotroResult<byte[]> result = ReadBytes(address, 4, SlaveID);
            if (result.IsSuccess)
            {
                value = ULongLib.GetULongFromByteArray(result.Content, 0, DataFormat.ABCD);
            }
            return result.IsSuccess;
        }

        /// <summary>
        /// 读取64位类型
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public bool Readdouble(string address, ref double value, int SlaveID = 1)
        {
            // This is the same four-unit read as Readlong, decoded as a double-precision float.
            MelrotroResult<byte[]> result = ReadBytes(address, 4, SlaveID);
            if (result.IsSuccess)
            {
                value = DoubleLib.GetDoubleFromByteArray(result.Content, 0, DataFormat.ABCD);
            }
            return result.IsSuccess;
        }



        /// <summary>
        /// 读取字符串数据，默认ASCII编码
        /// </summary>
        /// <param name="address">起始地址</param>
        /// <param name="length">总长度</param>
        /// <param name="value">字符串值</param>
        /// <param name="SlaveID">站号</param>
        /// <returns></returns>
        public bool Readstring(string address, ushort length, ref string value, int SlaveID = 1)
        {
            // length is passed unchanged as the unit count, and the whole returned buffer is
            // decoded from offset 0, whatever its size turns out to be.
            MelrotroResult<byte[]> result = ReadBytes(address, length, SlaveID);
            if (result.IsSuccess)
            {
                value = StringLib.GetStringFromByteArray(result.Content, 0, result.Content.Length);
            }
            return result.IsSuccess;
        }



        /// <summary>
        /// 按照指定的数据类型写入指定的数据，返回是否写入成功，地址格式为"M100","S100","TR100","CR100"
        /// </summary>
        /// <param name="address">数据地址</param>
        /// <param name="value">实际的数据值</param>
        /// <param name="vartype">指定的数据类型</param>
        /// <param name="SlaveID">从站号</param>
        /// <returns>是否写入成功</returns>
        public MelrotroResult Write(string address, string value, DataType vartype, int SlaveID = 1)
        {
            // This default result is replaced by the switch. Exceptions from parsing, Substring or
            // the write itself are handled by the catch below.
            MelrotroResult result = new MelrotroResult();

            try
            {
                // The text is parsed with Convert under the current culture, so for Float or
                // Double a text such as "1.5" depends on the thread's decimal separator. Text out
                // of range, such as "300" for Byte, throws OverflowException and ends in the
                // catch.
                switch (vartype)
                {
                    // An address with a dot, such as "D10.3", sets one bit inside a register; an
                    // address without a dot writes a single coil. The text counts as on only for
                    // "1", or for "true" or "on" in any letter case. Any other text, including
                    // "yes", writes false.
                    case DataType.Bool: if (address.Contains(".")) result.IsSuccess = WriteBoolReg(address, value.ToString() == "1" || value.ToString().ToLower() == "true" || value.ToString().ToLower() == "on", SlaveID).IsSuccess; else result.IsSuccess = Write(address, value.ToString() == "1" || value.ToString().ToLower() == "true" || value.ToString().ToLower() == "on", SlaveID).IsSuccess; break;
                    // The single byte goes through the byte-array Write, so a coil address fails
                    // there without a request.
                    case DataType.Byte: result.IsSuccess = Write(address, new byte[] { Convert.ToByte(value) }, SlaveID).IsSuccess; break;
                    // Short through Double each parse the text and call the matching scalar Write
                    // overload, and that Write's IsSuccess is copied into this result.
                    case DataType.Short: result.IsSuccess = Write(address, Convert.ToInt16(value), SlaveID).IsSuccess; break;
                    case DataType.Int: result.IsSuccess = Write(address, Convert.ToInt32(value), SlaveID).IsSuccess; break;
                    case DataType.Long: result.IsSuccess = Write(address, Convert.ToInt64(value), SlaveID).IsSuccess; break;
                    case DataType.UShort: result.IsSuccess = Write(address, Convert.ToUInt16(value), SlaveID).IsSuccess; break;
                    case DataType.UInt: result.IsSuccess = Write(address, Convert.ToUInt32(value), SlaveID).IsSuccess; break;
                    case DataType.ULong: result.IsSuccess = Write(address, Convert.ToUInt64(value), SlaveID).IsSuccess; break;
                    case DataType.Float: result.IsSuccess = Write(address, Convert.ToSingle(value), SlaveID).IsSuccess; break;
                    case DataType.Double: result.IsSuccess = Write(address, Convert.ToDouble(value), SlaveID).IsSuccess; break;
                    // The part before the first dot is the start address, so "D200.10" writes to
                    // D200. Without a dot IndexOf returns -1, Substring throws, and the catch
                    // returns a failed result with the exception message. The text is sent as
                    // ASCII.
                    case DataType.String: result.IsSuccess = Write(address.Substring(0, address.IndexOf('.')), value.ToString(), SlaveID).IsSuccess; break;
                    // Any DataType not listed fails without sending anything to the PLC.
                    default: result = MelrotroResult.CreateFailedResult(); break;
                }
            }
            catch (Exception ex)
            {
                // The exception is not rethrown; the caller gets a failed result with only the
                // exception message kept.
                result.IsSuccess = false;
                result.Message = ex.Message;
            }

            return result;
        }

        /// <summary>
        /// 按照位的方式，将值写入到寄存器中，地址格式为"TR100.0"
        /// </summary>
        /// <param name="address">数据地址</param>
        /// <param name="value">实际的数据值</param>
        /// <param name="SlaveID">站号</param>
        /// <returns>写入是否成功</returns>
        public MelrotroResult WriteBoolReg(string address, bool value, int SlaveID = 1)
        {
            // The address must contain a dot; "D10" fails here without any request.
            if (address.Contains("."))
            {
                string[] splits = address.Split('.');
                // "D10.3" splits into two parts; "D10.3.1" gives three parts and fails without a
                // request.
                if (splits.Length == 2)
                {
                    ushort rValue = 0;
                    // This is a read-modify-write. The whole 16-bit register is read first so that
                    // its other bits are written back as they were. The read and the write are two
                    // separate requests.
                    if (Readushort(splits[0], ref rValue, SlaveID))
                    {
                        // A non-numeric bit index such as "D10.x" makes Convert.ToInt32 throw.
                        // This method does not catch it, but the DataType-driven Write does.
                        int _index = Convert.ToInt32(splits[1]);
                        ushort tmp = UShortLib.SetbitValueFromUShort(rValue, _index, value, DataFormat.ABCD);
                        // The new word goes only to the register part of the address, "D10" in the
                        // example, through the ushort Write.
                        return Write(splits[0], tmp, SlaveID);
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
        /// 写入原始的字节数据，需要精确到位，注意，如果欲写入的数据大于1100个字节，建议分批次写入
        /// </summary>
        /// <param name="address">起始地址</param>
        /// <param name="value">原始的字节数据</param>
        /// <param name="SlaveID">站号</param>
        /// <returns>是否写入成功</returns>
        public MelrotroResult Write(string address, byte[] value, int SlaveID = 1)
        {
            // Bytes can only be written to register areas; a coil address fails below without a
            // request.
            MelrotroResult<int, bool> analysis = AnlysisAddress(address);
            if (analysis.IsSuccess)
            {
                if (analysis.Content2)
                {
                    // 地址为线圈类型的
                    return MelrotroResult.CreateFailedResult();
                }
                else
                {
                    // The bytes go unchanged to PreSetMultiReg at the translated start address,
                    // and its boolean result becomes success or failure.
                    if (PreSetMultiReg(SlaveID, analysis.Content1, value))
                    {
                        return MelrotroResult.CreateSuccessResult();
                    }
                    else
                    {
                        return MelrotroResult.CreateFailedResult();
                    }
                }
            }
            else
            {
                // The analysis result is returned as it is, so its message about the bad address
                // reaches the caller.
                return analysis;
            }
        }

        /// <summary>
        /// 写入单个的线圈信息
        /// </summary>
        /// <param name="address">线圈地址</param>
        /// <param name="value">值</param>
        /// <param name="SlaveID">站号</param>
        /// <returns>写入是否成功</returns>
        public MelrotroResult Write(string address, bool value, int SlaveID = 1)
        {
            // A single coil is wrapped in a one-element array, so one coil and many coils follow
            // the same path.
            return Write(address, new bool[] { value }, SlaveID);
        }

        /// <summary>
        /// 写入多个的线圈信息
        /// </summary>
        /// <param name="address">线圈地址</param>
        /// <param name="values">值</param>
        /// <param name="SlaveID">站号</param>
        /// <returns>写入是否成功</returns>
        public MelrotroResult Write(string address, bool[] values, int SlaveID = 1)
        {
            MelrotroResult<int, bool> analysis = AnlysisAddress(address);
            if (analysis.IsSuccess)
            {
                // Coils can only be written to areas flagged as coils (M, X, Y, S, plain T and
                // plain C). D, TR and CR addresses fail without a request.
                if (analysis.Content2)
                {
                    // The translated start address and all values go to ForceMultiCoil in one
                    // call; its boolean result decides success.
                    if (ForceMultiCoil(SlaveID, analysis.Content1, values))
                    {
                        return MelrotroResult.CreateSuccessResult();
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
                // Returning the analysis result keeps its address error message for the caller.
                return analysis;
            }
        }

        /// <summary>
        /// 写入short数组值
        /// </summary>
        /// <param name="address"></param>
        /// <param name="values"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public MelrotroResult Write(string address, short[] values, int SlaveID = 1)
        {
            // The shorts are turned into bytes in ABCD order and handed to the byte-array Write,
            // so only register addresses accept them.
            return Write(address, ByteArrayLib.GetByteArrayFromShortArray(values, DataFormat.ABCD), SlaveID);
        }

        /// <summary>
        /// 写入short数据
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public MelrotroResult Write(string address, short value, int SlaveID = 1)
        {
            // The scalar is wrapped in a one-element array so that it takes the same conversion
            // path as the array overload.
            return Write(address, new short[] { value }, SlaveID);
        }

        /// <summary>
        /// 写入ushort数组值
        /// </summary>
        /// <param name="address"></param>
        /// <param name="values"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public MelrotroResult Write(string address, ushort[] values, int SlaveID = 1)
        {
            // The encoding is the same as for short arrays but unsigned, again ending in the
            // byte-array Write.
            return Write(address, ByteArrayLib.GetByteArrayFromUShortArray(values, DataFormat.ABCD), SlaveID);
        }

        /// <summary>
        /// 写入ushort数据
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public MelrotroResult Write(string address, ushort value, int SlaveID = 1)
        {
            return Write(address, new ushort[] { value }, SlaveID);
        }

        /// <summary>
        /// 写入int[]信息
        /// </summary>
        /// <param name="address"></param>
        /// <param name="values"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public MelrotroResult Write(string address, int[] values, int SlaveID = 1)
        {
            // The ints are converted in ABCD order, the same order Readint decodes with, then
            // written as raw bytes.
            return Write(address, ByteArrayLib.GetByteArrayFromIntArray(values, DataFormat.ABCD), SlaveID);
        }

        /// <summary>
        /// 写入int数据
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public MelrotroResult Write(string address, int value, int SlaveID = 1)
        {
            return Write(address, new int[] { value }, SlaveID);
        }


        /// <summary>
        /// 写入uint[]信息
        /// </summary>
        /// <param name="address"></param>
        /// <param name="values"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public MelrotroResult Write(string address, uint[] values, int SlaveID = 1)
        {
            // This is the same conversion path as int arrays, with unsigned values.
            return Write(address, ByteArrayLib.GetByteArrayFromUIntArray(values, DataFormat.ABCD), SlaveID);
        }

        /// <summary>
        /// 写入uint数据
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public MelrotroResult Write(string address, uint value, int SlaveID = 1)
        {
            return Write(address, new uint[] { value }, SlaveID);
        }


        /// <summary>
        /// 写入float[]数组信息
        /// </summary>
        /// <param name="address"></param>
        /// <param name="values"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public MelrotroResult Write(string address, float[] values, int SlaveID = 1)
        {
            // The floats are converted in ABCD order to match Readfloat, then written as raw bytes
            // to a register area.
            return Write(address, ByteArrayLib.GetByteArrayFromFloatArray(values, DataFormat.ABCD), SlaveID);
        }

        /// <summary>
        /// 写入float数据
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public MelrotroResult Write(string address, float value, int SlaveID = 1)
        {
            return Write(address, new float[] { value }, SlaveID);
        }

        /// <summary>
        /// 写入long[]数组信息
        /// </summary>
        /// <param name="address"></param>
        /// <param name="values"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public MelrotroResult Write(string address, long[] values, int SlaveID = 1)
        {
            // The longs are converted in ABCD order to match Readlong, then written as raw bytes.
            return Write(address, ByteArrayLib.GetByteArrayFromLongArray(values, DataFormat.ABCD), SlaveID);
        }

        /// <summary>
        /// 写入long数据
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public MelrotroResult Write(string address, long value, int SlaveID = 1)
        {
            return Write(address, new long[] { value }, SlaveID);
        }


        /// <summary>
        /// 写入ulong[]数组信息
        /// </summary>
        /// <param name="address"></param>
        /// <param name="values"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public MelrotroResult Write(string address, ulong[] values, int SlaveID = 1)
        {
            // This is the same path as long arrays, with unsigned values.
            return Write(address, ByteArrayLib.GetByteArrayFromULongArray(values, DataFormat.ABCD), SlaveID);
        }

        /// <summary>
        /// 写入ulong数据
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public MelrotroResult Write(string address, ulong value, int SlaveID = 1)
        {
            return Write(address, new ulong[] { value }, SlaveID);
        }


        /// <summary>
        /// 写入double[]数组信息
        /// </summary>
        /// <param name="address"></param>
        /// <param name="values"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public MelrotroResult Write(string address, double[] values, int SlaveID = 1)
        {
            // The doubles are converted in ABCD order to match Readdouble, then written as raw
            // bytes.
            return Write(address, ByteArrayLib.GetByteArrayFromDoubleArray(values, DataFormat.ABCD), SlaveID);
        }

        /// <summary>
        /// 写入double数据
        /// </summary>
        /// <param name="address"></param>
        /// <param name="value"></param>
        /// <param name="SlaveID"></param>
        /// <returns></returns>
        public MelrotroResult Write(string address, double value, int SlaveID = 1)
        {
            return Write(address, new double[] { value }, SlaveID);
        }

        /// <summary>
        /// 写入ASCII字符串信息
        /// </summary>
        /// <param name="address">起始地址</param>
        /// <param name="value">原始的字符串数据</param>
        /// <param name="SlaveID">站号</param>
        /// <returns>是否写入成功</returns>
        public MelrotroResult Write(string address, string value, int SlaveID = 1)
        {
            // The ASCII encoding is passed in, so the conversion yields one byte per character;
            // "AB" gives two bytes, which then go through the byte-array Write.
            byte[] temp = ByteArrayLib.GetByteArrayFromString(value, Encoding.ASCII);
            return Write(address, temp, SlaveID);
        }

        /// <summary>
        /// 写入Unicode字符串信息
        /// </summary>
        /// <param name="address">起始地址</param>
        /// <param name="value">字符串数据</param>
        /// <param name="SlaveID">站号</param>
        /// <returns>是否写入成功</returns>
        public MelrotroResult WriteUnicodeString(string address, string value, int SlaveID = 1)
        {
            // Encoding.Unicode is UTF-16 little-endian with two bytes per character, so "AB" gives
            // four bytes. A coil address fails in the byte-array Write.
            byte[] temp = ByteArrayLib.GetByteArrayFromString(value, Encoding.Unicode);
            return Write(address, temp, SlaveID);
        }



        #region Address Analysis
        /// <summary>
        /// 分析汇川地址，并转换成相应的内部地址
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public MelrotroResult<int, bool> AnlysisAddress(string address)
        {
            // IsSuccess stays false on every early return below, so those results carry only a
            // message.
            MelrotroResult<int, bool> result = new MelrotroResult<int, bool>();
            int tmp = 0;
            // Only the first character chooses the area, in any letter case. An empty address
            // makes Substring throw and a null address throws too; neither is caught here.
            switch (address.Substring(0, 1).ToLower())
            {
                case "m":
                    // The text after M is parsed in base 10; "M100" gives 100, used with no offset
                    // added.
                    if (GetStartAddress(address.Substring(1), InovanceDataType.M.FromBase, out tmp))
                    {
                        // Below CoilOffset.M2 (0x1F40, which is 8000) the number is used directly.
                        // From 8000 upward it must not exceed 8256, so "M8300" fails with the
                        // limit appended to the message. Both branches use the number as the start
                        // address without an offset.
                        if (tmp < (int)CoilOffset.M2)
                        {
                            result.Content1 = tmp;
                            result.Content2 = true;
                        }
                        else
                        {
                            if (tmp > 8256)
                            {
                                result.Message = StringResources.InovanceStringAddressException + 8256;
                                return result;
                            }
                            result.Content1 = tmp;
                            result.Content2 = true;
                        }
                    }
                    else
                    {
                        result.Message = StringResources.InovanceAddressException;
                        return result;
                    }
                    break;
                case "x":
                    // X numbers are octal. "X17" parses to 15 and becomes 0xF800 + 15 = 63503 as a
                    // coil. "X8" fails because 8 is not an octal digit.
                    if (GetStartAddress(address.Substring(1), InovanceDataType.X.FromBase, out tmp))
                    {
                        // The limit applies to the parsed number before the offset is added.
                        if (tmp > 63743)
                        {
                            result.Message = StringResources.InovanceStringAddressException + 63743;
                            return result;
                        }
                        result.Content1 = (int)CoilOffset.X + tmp;
                        result.Content2 = true;
                    }
                    else
                    {
                        result.Message = StringResources.InovanceAddressException;
                        return result;
                    }
                    break;
                case "y":
                    // Y is octal too, with offset 0xFC00; "Y10" parses to 8 and gives 64512 + 8 =
                    // 64520.
                    if (GetStartAddress(address.Substring(1), InovanceDataType.Y.FromBase, out tmp))
                    {
                        if (tmp > 64767)
                        {
                            result.Message = StringResources.InovanceStringAddressException + 64767;
                            return result;
                        }
                        result.Content1 = (int)CoilOffset.Y + tmp;
                        result.Content2 = true;
                    }
                    else
                    {
                        result.Message = StringResources.InovanceAddressException;
                        return result;
                    }
                    break;
                case "s":
                    // S is decimal with offset 0xE000 (57344); "S100" gives 57444 as a coil.
                    if (GetStartAddress(address.Substring(1), InovanceDataType.S.FromBase, out tmp))
                    {
                        if (tmp > 58343)
                        {
                            result.Message = StringResources.InovanceStringAddressException + 58343;
                            return result;
                        }
                        result.Content1 = (int)CoilOffset.S + tmp;
                        result.Content2 = true;
                    }
                    else
                    {
                        result.Message = StringResources.InovanceAddressException;
                        return result;
                    }
                    break;
                case "t":
                    // TR must be tested before plain T because both share the first letter. The
                    // test ignores case, so "tr5" also counts as TR.
                    if (address.StartsWith("TR", StringComparison.OrdinalIgnoreCase))
                    {
                        // Two letters are skipped. "TR5" parses to 5 and becomes 0xF000 + 5 =
                        // 61445 as a register address.
                        if (GetStartAddress(address.Substring(2), InovanceDataType.TR.FromBase, out tmp))
                        {
                            if (tmp > 61695)
                            {
                                result.Message = StringResources.InovanceStringAddressException + 61695;
                                return result;
                            }
                            result.Content1 = (int)RegisterOffset.TR + tmp;
                            result.Content2 = false;
                        }
                        else
                        {
                            result.Message = StringResources.InovanceAddressException;
                            return result;
                        }
                    }
                    else
                    {
                        // Plain T uses the same offset and limit as TR but is flagged as a coil,
                        // so ReadBytes sends a coil read for it.
                        if (GetStartAddress(address.Substring(1), InovanceDataType.T.FromBase, out tmp))
                        {
                            if (tmp > 61695)
                            {
                                result.Message = StringResources.InovanceStringAddressException + 61695;
                                return result;
                            }
                            result.Content1 = (int)RegisterOffset.TR + tmp;
                            result.Content2 = true;
                        }
                        else
                        {
                            result.Message = StringResources.InovanceAddressException;
                            return result;
                        }
                    }
                    break;
                case "c":
                    // CR is tested before plain C for the same reason as TR. "CR3" gives 0xF400 +
                    // 3 = 62467 as a register address.
                    if (address.StartsWith("CR", StringComparison.OrdinalIgnoreCase))
                    {
                        if (GetStartAddress(address.Substring(2), InovanceDataType.CR.FromBase, out tmp))
                        {
                            if (tmp > 62663)
                            {
                                result.Message = StringResources.InovanceStringAddressException + 62663;
                                return result;
                            }
                            result.Content1 = (int)RegisterOffset.CR + tmp;
                            result.Content2 = false;
                        }
                        else
                        {
                            result.Message = StringResources.InovanceAddressException;
                            return result;
                        }
                    }
                    else
                    {

                        // Plain C shares the CR offset but has its own limit of 62719 and is
                        // flagged as a coil.
                        if (GetStartAddress(address.Substring(1), InovanceDataType.C.FromBase, out tmp))
                        {
                            if (tmp > 62719)
                            {
                                result.Message = StringResources.InovanceStringAddressException + 62719;
                                return result;
                            }
                            result.Content1 = (int)RegisterOffset.CR + tmp;
                            result.Content2 = true;
                        }
                        else
                        {
                            result.Message = StringResources.InovanceAddressException;
                            return result;
                        }
                    }
                    break;
                case "d":
                    // D has offset 0 and no upper-limit check; "D200" gives start address 200 as a
                    // register.
                    if (GetStartAddress(address.Substring(1), InovanceDataType.D.FromBase, out tmp))
                    {
                        result.Content1 = (int)RegisterOffset.D + tmp;
                        result.Content2 = false;
                    }
                    else
                    {
                        result.Message = StringResources.InovanceAddressException;
                        return result;
                    }
                    break;
                // Any other first letter fails, for example "W100".
                default:
                    result.Message = StringResources.InovanceAddressException;
                    return result;
            }
            // This line is reached only when a case has set both contents without returning early.
            result.IsSuccess = true;
            return result;
        }

        /// <summary>
        /// Parses the text in the given base. Any exception, such as a digit outside the base,
        /// gives false and a result of 0 instead of throwing.
        /// </summary>
        private bool GetStartAddress(string start, int fromBase, out int result)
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
        #endregion

        /// <summary>
        /// Values added to the parsed number for register areas: D starts at 0, TR at 0xF000
        /// (61440) and CR at 0xF400 (62464).
        /// </summary>
        enum RegisterOffset
        {
            D = 0,
            TR = 0xF000,
            CR = 0xF400,
            CR2 = 0xF700
        }

        /// <summary>
        /// Start offsets of the coil areas. AnlysisAddress adds the S, X and Y offsets to the
        /// parsed number and uses M2 only as the 8000 threshold for M.
        /// </summary>
        enum CoilOffset
        {
            M = 0x0000,
            M2 = 0x1F40,
            S = 0xE000,
            T = 0xF000,
            C = 0xF400,
            X = 0xF800,
            Y = 0xFC00
        }
    }
}
