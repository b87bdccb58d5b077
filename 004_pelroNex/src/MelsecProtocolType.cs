namespace pelroNex
{
    /// <summary>
    /// 三菱PLC的通信协议
    /// </summary>
    public enum MelsecProtocolType
    {
        MCBinary,
        MCASCII,
        A1EBinary
    }
}
