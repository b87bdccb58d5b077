namespace pelroNex.PLC
{
    /// <summary>
    /// 基恩士PLC的通信协议
    /// </summary>
    public enum KeyenceProtocolType
    {
        KeyenceMCBinary,
        KeyenceMCASCII,
        KeyenceLink
    }
}
