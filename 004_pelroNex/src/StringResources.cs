namespace pelroNex
{
    /// <summary>
    /// 地址解析的提示信息
    /// </summary>
    public static class StringResources
    {
        /// <summary>
        /// 地址超出范围，后接最大地址
        /// </summary>
        public static string InovanceStringAddressException = "地址超出范围，最大地址为：";

        /// <summary>
        /// 地址格式不正确
        /// </summary>
        public static string InovanceAddressException = "地址格式不正确";
    }
}
