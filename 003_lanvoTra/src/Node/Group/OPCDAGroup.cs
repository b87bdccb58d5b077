using System.Collections.Generic;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// OPCDA变量组
    /// </summary>
    public class OPCDAGroup : NodeClass
    {
        public List<OPCDAVariable> varList;
        public OPCDAGroup()
        {
            varList = new List<OPCDAVariable>();
        }

        /// <summary>
        /// 更新周期
        /// </summary>
        public int UpdateRate { get; set; }
    }
}
