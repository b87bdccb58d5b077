// 代替OPCDA自动化客户端 (Windows COM, 此处不可用): NodeOPCDA只用作字段类型
namespace pelroNex
{
    public class OpcDaAuto
    {
    }
}
