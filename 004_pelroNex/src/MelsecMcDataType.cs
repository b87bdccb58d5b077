namespace pelroNex
{
    /// <summary>
    /// 三菱PLC的软元件类型，包含MC协议的软元件代码及位/字单位
    /// </summary>
    public class MelsecMcDataType
    {
        /// <summary>
        /// 实例化一个软元件类型
        /// </summary>
        /// <param name="code">二进制的软元件代码</param>
        /// <param name="type">0: 字单位，1: 位单位</param>
        /// <param name="asciiCode">ASCII格式的软元件代码，2个字符</param>
        /// <param name="fromBase">地址的进制，8、10、16</param>
        public MelsecMcDataType(byte code, byte type, string asciiCode, int fromBase)
        {
            DataCode = code;
            DataType = type;
            AsciiCode = asciiCode;
            FromBase = fromBase;
        }

        /// <summary>
        /// 软元件代码(二进制)
        /// </summary>
        public byte DataCode { get; private set; }
        /// <summary>
        /// 0: 字单位，1: 位单位
        /// </summary>
        public byte DataType { get; private set; }
        /// <summary>
        /// 软元件代码(ASCII)，1E帧的软元件代码也由它得出
        /// </summary>
        public string AsciiCode { get; private set; }
        /// <summary>
        /// 地址的进制
        /// </summary>
        public int FromBase { get; private set; }

        /// <summary>
        /// 内部继电器
        /// </summary>
        public static readonly MelsecMcDataType M = new MelsecMcDataType(0x90, 0x01, "M*", 10);
        /// <summary>
        /// 输入继电器
        /// </summary>
        public static readonly MelsecMcDataType X = new MelsecMcDataType(0x9C, 0x01, "X*", 16);
        /// <summary>
        /// 输出继电器
        /// </summary>
        public static readonly MelsecMcDataType Y = new MelsecMcDataType(0x9D, 0x01, "Y*", 16);
        /// <summary>
        /// 数据寄存器
        /// </summary>
        public static readonly MelsecMcDataType D = new MelsecMcDataType(0xA8, 0x00, "D*", 10);
        /// <summary>
        /// 锁存继电器
        /// </summary>
        public static readonly MelsecMcDataType L = new MelsecMcDataType(0x92, 0x01, "L*", 10);
        /// <summary>
        /// 步进继电器
        /// </summary>
        public static readonly MelsecMcDataType S = new MelsecMcDataType(0x98, 0x01, "S*", 10);
        /// <summary>
        /// 链接继电器
        /// </summary>
        public static readonly MelsecMcDataType B = new MelsecMcDataType(0xA0, 0x01, "B*", 16);
        /// <summary>
        /// 链接寄存器
        /// </summary>
        public static readonly MelsecMcDataType W = new MelsecMcDataType(0xB4, 0x00, "W*", 16);
        /// <summary>
        /// 特殊继电器
        /// </summary>
        public static readonly MelsecMcDataType SM = new MelsecMcDataType(0x91, 0x01, "SM", 10);
    }
}
