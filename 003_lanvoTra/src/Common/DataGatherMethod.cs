namespace pelroNex.CommonMethod
{
    /// <summary>
    /// 数据采集方式
    /// </summary>
    public enum DataGatherMethod
    {
        OPCDA,
        OPCUA
    }
}
