using System;
using System.Linq;

namespace pelroNex
{
    /// <summary>
    /// 三菱MC协议的辅助方法
    /// </summary>
    public static class MelsecHelper
    {
        /// <summary>
        /// 支持的软元件类型
        /// </summary>
        public static readonly MelsecMcDataType[] McDataTypes =
        {
            MelsecMcDataType.M, MelsecMcDataType.X, MelsecMcDataType.Y, MelsecMcDataType.D,
            MelsecMcDataType.L, MelsecMcDataType.S, MelsecMcDataType.B, MelsecMcDataType.W, MelsecMcDataType.SM
        };

        /// <summary>
        /// 解析地址，例如"D100","M100","X1A"，返回软元件类型和偏移地址；X,Y,B,W为十六进制，FX5U的X,Y为八进制，其余为十进制
        /// </summary>
        /// <param name="address">地址</param>
        /// <param name="isFx5U">是否FX5U</param>
        public static MelrotroResult<MelsecMcDataType, int> McAnalysisAddress(string address, bool isFx5U)
        {
            var result = new MelrotroResult<MelsecMcDataType, int>();
            try
            {
                address = address.ToUpper();
                MelsecMcDataType type = McDataTypes.Where(m => address.StartsWith(m.AsciiCode.TrimEnd('*')))
                    .OrderByDescending(m => m.AsciiCode.TrimEnd('*').Length).FirstOrDefault();
                if (type == null)
                {
                    result.Message = "不支持的地址: " + address;
                    return result;
                }
                int fromBase = isFx5U && (type == MelsecMcDataType.X || type == MelsecMcDataType.Y) ? 8 : type.FromBase;
                result.Content1 = type;
                result.Content2 = Convert.ToInt32(address.Substring(type.AsciiCode.TrimEnd('*').Length), fromBase);
                result.IsSuccess = true;
            }
            catch (Exception ex)
            {
                result.Message = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// 将0/1组成的数组压缩为MC协议的位数据，每个字节2个点，第一个点在高4位
        /// </summary>
        /// <param name="zeroOne">每个字节一个点，0x00或0x01</param>
        public static byte[] TransBoolArrayToByteData(byte[] zeroOne)
        {
            byte[] data = new byte[(zeroOne.Length + 1) / 2];
            for (int i = 0; i < zeroOne.Length; i++)
            {
                if (zeroOne[i] == 0x01) data[i / 2] |= (byte)(i % 2 == 0 ? 0x10 : 0x01);
            }
            return data;
        }
    }
}
