using System.Collections.Generic;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// AIBUS仪表变量组
    /// </summary>
    public class AIBUSGroup : NodeClass
    {
        public List<AIBUSVariable> varList;
        public AIBUSGroup()
        {
            varList = new List<AIBUSVariable>();
        }

        public bool IsActive { get; set; }
        /// <summary>
        /// 仪表地址
        /// </summary>
        public byte DevID { get; set; }
        /// <summary>
        /// 延时
        /// </summary>
        public uint DelayTime { get; set; }
    }
}
