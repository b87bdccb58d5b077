using pelroNex.Common;

namespace pelroNex.PLC
{
    /// <summary>
    /// 基恩士PLC通讯类，采用MC协议3E帧ASCII格式，地址使用基恩士软元件名称(对应关系同KeyenceMCBinary)
    /// </summary>
    public class KeyencsMCAscii : MelsecMCAscii
    {
        public KeyencsMCAscii(DataFormat dataFormat = DataFormat.DCBA) : base(dataFormat)
        {
        }

        /// <summary>
        /// 写入字符串(使用当前编码)
        /// </summary>
        public MelrotroResult Write(string address, string value)
        {
            return Write(address, value, encoding);
        }

        protected override MelrotroResult<MelsecMcDataType, int> McAnalysisAddress(string address)
        {
            return KeyenceMCBinary.KeyenceAnalysisAddress(address);
        }
    }
}
