using pelroNex.Common;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Variable
{
    /// <summary>
    /// 三菱FX编程口变量
    /// </summary>
    public class FXSerialVariable : NodeClass
    {
        public string VarAddress { get; set; }
        public DataType VarType { get; set; }
        public string Start { get; set; }
        public string Scale { get; set; }
        public string Offset { get; set; }
        public ReadWrite AccessProperty { get; set; }

        /// <summary>
        /// 报警信息类
        /// </summary>
        public AlarmEnitity Alarm;
    }
}
