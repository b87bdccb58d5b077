namespace lanvoTra
{
    /// <summary>
    /// 协议编号 (与配置文件中的 PlcProtocol 比较)
    /// </summary>
    public enum ProtocolEnum
    {
        FXSERIAL = 20,
        KeyencePLC = 50
    }

    /// <summary>
    /// 节点类型定义
    /// </summary>
    public enum NodeTypeDefination
    {
        Variable_OmronHostlink = 100
    }

    /// <summary>
    /// 节点类型编号
    /// </summary>
    public static class MelrotroNodeType
    {
        public const int ru_FXlink = 80;
        public const int ru_XC = 100;
        public const int ru_AB = 170;
    }
}
