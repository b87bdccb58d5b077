// 代替OPCDA自定义接口客户端 (Windows COM, 此处不可用): NodeOPCDA只用作字段类型
namespace pelroNex
{
    public class OpcdaCustom
    {
    }
}
