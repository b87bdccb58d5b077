/*
 * Defines the enums that describe a PLC connection: the exchange mode, each vendor's storage
 * areas, protocol variants and model types, the OPC DA mode, and read/write access. They hold no
 * state or behavior, and every member keeps its implicit value, counting up from zero in
 * declaration order.
 */
namespace lanvoTra
{
    public enum CommMethod
    {
        同步方式,
        异步方式,
        订阅方式
    }
    public enum InovanceStoreArea
    {
        M存储区, X存储区, Y存储区, S存储区, T存储区, C存储区, D存储区, TR存储区, CR存储区
    }
    public enum KeyenceStoreArea
    {
        RX存储区, RY存储区, B存储区, MR存储区, LR存储区, CR存储区, DM存储区, W存储区
    }
    public enum ModbusStoreArea
    {
        保持寄存器, 输入寄存器, 输出线圈, 输入线圈
    }
    public enum MelsecStoreArea
    {
        M存储区, X存储区, Y存储区, D存储区, L存储区, S存储区, B存储区, W存储区
    }
    public enum SiemensStoreArea
    {
        M存储区, I存储区, Q存储区, DB存储区, T存储区, C存储区
    }
    public enum XinjeXCStoreArea
    {
        M存储区, X存储区, Y存储区, S存储区, T存储区, C存储区, D存储区, TD存储区, CD存储区, FD存储区, ED存储区
    }
    public enum SiemensPPIStoreArea
    {
        M存储区, I存储区, Q存储区, V存储区, T存储区, C存储区
    }
    public enum OmronStoreArea
    {
        H存储区, D存储区, W存储区, CIO存储区, E0存储区, E1存储区, E2存储区
    }
    public enum MelsecProtocol
    {
        MCBinary, MCASCII, MCA1E
    }
    public enum KeyenceProtocol
    {
        KeyenceMCBinary, KeyenceMCASCII, KeyenceLink
    }
    public enum OmronProtocol
    {
        FinsTCP, FinsUDP
    }
    public enum SiemensPLCType
    {
        S7200, S7200Smart, S7300, S7400, S71200, S71500
    }
    public enum PanasonicStoreArea
    {
        X存储区, Y存储区, D存储区, R存储区, T存储区, C存储区, L存储区
    }
    /// <summary>
    /// Lists the same nine area names in the same order as InovanceStoreArea, so matching members
    /// share numbers, though the two remain distinct types.
    /// </summary>
    public enum DeltaStoreArea
    {
        M存储区, X存储区, Y存储区, S存储区, T存储区, C存储区, D存储区, TR存储区, CR存储区
    }
    public enum OPCDAType
    {
        OPCDA自动化, OPCDA自定义
    }
    /// <summary>
    /// 只读 is 0, 只写 is 1 and 读写 is 2, so a default-initialized value of this type is 只读.
    /// </summary>
    public enum ReadWrite
    {
        只读, 只写, 读写
    }
}
