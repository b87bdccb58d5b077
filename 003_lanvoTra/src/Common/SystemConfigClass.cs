namespace lanvoTra
{
    /// <summary>
    /// 按节点类型提供变量默认值
    /// </summary>
    public static class SystemConfigClass
    {
        public static string GetNodeName(int nodeType)
        {
            return "Variable";
        }

        public static string GetNodeDescription(int nodeType)
        {
            return "描述";
        }

        public static string GetNodeVarAddress(int nodeType)
        {
            return "0";
        }

        public static string GetNodeHead(int nodeType)
        {
            return "Variable";
        }

        public static string GetNodeType(int nodeType)
        {
            return "float";
        }

        public static string Getscale(int nodeType)
        {
            return "1";
        }

        public static string Getoffset(int nodeType)
        {
            return "0";
        }
    }
}
