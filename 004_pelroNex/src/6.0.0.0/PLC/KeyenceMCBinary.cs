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
        /// 基恩士软元件对应的MC软元件：DM→D，W→W，B→B，MR→M，LR→L，CR→SM，R→X；继电器地址为通道×100+位(00-15)，对应通道×16+位
        /// </summary>
        internal static MelrotroResult<MelsecMcDataType, int> KeyenceAnalysisAddress(string address)
        {
            var result = new MelrotroResult<MelsecMcDataType, int>();
            try
            {
                address = address.ToUpper();
                string name = new string(address.TakeWhile(char.IsLetter).ToArray());
                MelsecMcDataType[] types = { MelsecMcDataType.D, MelsecMcDataType.W, MelsecMcDataType.B, MelsecMcDataType.M, MelsecMcDataType.L, MelsecMcDataType.SM, MelsecMcDataType.X };
                int index = Array.IndexOf(new[] { "DM", "W", "B", "MR", "LR", "CR", "R" }, name);
                if (index < 0)
                {
                    result.Message = "不支持的地址: " + address;
                    return result;
                }
                int number = Convert.ToInt32(address.Substring(name.Length), index == 1 || index == 2 ? 16 : 10);
                if (index > 2)
                {
                    if (number % 100 > 15)
                    {
                        result.Message = "不支持的地址: " + address;
                        return result;
                    }
                    number = number / 100 * 16 + number % 100;
                }
                result.Content1 = types[index];
                result.Content2 = number;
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
