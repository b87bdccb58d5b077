using System.Collections.Generic;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// OPCUA变量组
    /// </summary>
    public class OPCUAGroup : NodeClass
    {
        public List<OPCUAVariable> varList;
        public OPCUAGroup()
        {
            varList = new List<OPCUAVariable>();
        }

        public int ClientHandle { get; set; }
        /// <summary>
        /// 更新周期
        /// </summary>
        public int UpdateRate { get; set; }
    }
}
