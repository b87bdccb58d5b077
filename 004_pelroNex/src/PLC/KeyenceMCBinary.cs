using System;
using System.Linq;
using pelroNex.Common;

namespace pelroNex.PLC
{
    /// <summary>
    /// 基恩士PLC通讯类，采用MC协议3E帧二进制格式，地址使用基恩士软元件名称，例如"DM100","MR1015","W1A"
    /// </summary>
    public class KeyenceMCBinary : MelsecMC
    {
        public KeyenceMCBinary(DataFormat dataFormat = DataFormat.DCBA) : base(dataFormat)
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
            return KeyenceAnalysisAddress(address);
        }

        /// <summary>
        /// 基恩士软元件名称及对应的MC软元件：DM→D，W→W，B→B，MR→M，LR→L，CR→SM，R→X；继电器(MR起)地址为通道×100+位(00-15)，对应通道×16+位
        /// </summary>
        private static readonly string[] KeyenceNames = { "DM", "W", "B", "MR", "LR", "CR", "R" };

        private static readonly MelsecMcDataType[] McTypes = { MelsecMcDataType.D, MelsecMcDataType.W, MelsecMcDataType.B, MelsecMcDataType.M, MelsecMcDataType.L, MelsecMcDataType.SM, MelsecMcDataType.X };

        /// <summary>
        /// 解析基恩士地址，例如"DM100","MR1015","W1A"，返回对应的MC软元件类型和偏移地址
        /// </summary>
        internal static MelrotroResult<MelsecMcDataType, int> KeyenceAnalysisAddress(string address)
        {
            var result = new MelrotroResult<MelsecMcDataType, int>();
            try
            {
                address = address.ToUpper();
                string name = KeyenceNames.FirstOrDefault(n => address.StartsWith(n, StringComparison.Ordinal)) ?? "";
                int index = Array.IndexOf(KeyenceNames, name);
                bool relay = index > 2;
                int number = index < 0 ? 0 : Convert.ToInt32(address.Substring(name.Length), relay ? 10 : McTypes[index].FromBase);
                if (index < 0 || relay && number % 100 > 15)
                {
                    result.Message = "不支持的地址: " + address;
                    return result;
                }
                result.Content1 = McTypes[index];
                result.Content2 = relay ? number / 100 * 16 + number % 100 : number;
                result.IsSuccess = true;
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }
            return result;
        }
    }
}
