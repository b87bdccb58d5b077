namespace pelroNex
{
    /// <summary>
    /// 台达以太网通信方式
    /// </summary>
    public enum DeltaModbusEthernetType
    {
        DeltaTCP,
        DeltaUDP
    }

    /// <summary>
    /// 台达串口通信方式
    /// </summary>
    public enum DeltaModbusSerialType
    {
        DeltaRTU,
        DeltaASCII
    }
}
