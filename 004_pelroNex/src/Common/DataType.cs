namespace pelroNex.Common
{
    /// <summary>
    /// 变量数据类型
    /// </summary>
    public enum DataType
    {
        Bool,
        Byte,
        Short,
        UShort,
        Int,
        UInt,
        Long,
        ULong,
        Float,
        Double,
        String
    }

    /// <summary>
    /// 字节顺序: ABCD 大端, DCBA 小端, CDAB 字交换, BADC 字内字节交换
    /// </summary>
    public enum DataFormat
    {
        ABCD,
        BADC,
        CDAB,
        DCBA
    }

    /// <summary>
    /// 复杂数据类型 (CIP/ADS 标签)
    /// </summary>
    public enum ComplexDataType
    {
        None,
        Bool,
        Byte,
        Short,
        UShort,
        Int,
        UInt,
        Long,
        ULong,
        Float,
        Double,
        String
    }
}
