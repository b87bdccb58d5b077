using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Variable
{
    /// <summary>
    /// AIBUS仪表变量
    /// </summary>
    public class AIBUSVariable : NodeClass
    {
        /// <summary>
        /// 参数代号
        /// </summary>
        public byte VarAddress { get; set; }

        /// <summary>
        /// 仪表地址
        /// </summary>
        public byte DeviceID { get; set; }
        public string Scale { get; set; }
        public string Offset { get; set; }
        public ReadWrite AccessProperty { get; set; }

        /// <summary>
        /// 报警,归档，设置值
        /// </summary>
        public AlarmEnitity Alarm;
    }
}
