using lanvoTra.Node.NodeBase;
using pelroNex.Common;

namespace lanvoTra.Node.Variable
{
    /// <summary>
    /// 容积站变量
    /// </summary>
    public class VDVariable : NodeClass
    {
        public string VarAddress { get; set; }
        public DataType VarType { get; set; }
        public string Scale { get; set; }
        public string Offset { get; set; }
        public ReadWrite AccessProperty { get; set; }

        /// <summary>
        /// 报警,归档，设置值
        /// </summary>
        public AlarmEnitity Alarm;
    }
}
