namespace pelroNex
{
    /// <summary>
    /// 为地址提供一个数据类型，指示整数是十进制还是八进制
    /// </summary>
    public class InovanceDataType
    {
        /// <summary>
        /// 获取或设置数值是十进制还是八进制
        /// </summary>
        public int FromBase { get; private set; }

        /// <summary>
        /// 构造函数，指定数据类型
        /// </summary>
        /// <param name="fromBase">数据类型</param>
        public InovanceDataType(int fromBase)
        {
            // The base is stored as given, with no range check, and the private setter fixes it
            // for the life of the instance. Only X and Y use 8; every other shared instance uses
            // 10, so instances with equal bases differ only by reference.
            FromBase = fromBase;
        }

        /// <summary>
        /// 八进制的基地址
        /// </summary>
        public static readonly InovanceDataType X = new InovanceDataType(8);
        /// <summary>
        /// 八进制的基地址
        /// </summary>
        public static readonly InovanceDataType Y = new InovanceDataType(8);
        /// <summary>
        /// 十进制的基地址
        /// </summary>
        public static readonly InovanceDataType M = new InovanceDataType(10);
        /// <summary>
        /// 十进制的基地址
        /// </summary>
        public static readonly InovanceDataType S = new InovanceDataType(10);
        /// <summary>
        /// 十进制的基地址
        /// </summary>
        public static readonly InovanceDataType T = new InovanceDataType(10);
        /// <summary>
        /// 十进制的基地址
        /// </summary>
        public static readonly InovanceDataType C = new InovanceDataType(10);
        /// <summary>
        /// 十进制的基地址
        /// </summary>
        public static readonly InovanceDataType D = new InovanceDataType(10);
        /// <summary>
        /// 十进制的基地址
        /// </summary>
        public static readonly InovanceDataType TR = new InovanceDataType(10);
        /// <summary>
        /// 十进制的基地址
        /// </summary>
        public static readonly InovanceDataType CR = new InovanceDataType(10);
    }
}
