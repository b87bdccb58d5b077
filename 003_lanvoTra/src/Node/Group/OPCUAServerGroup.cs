using System.Collections.Generic;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// OPC UA从站变量组
    /// </summary>
    public class OPCUAServerGroup : NodeClass
    {
        /// <summary>
        /// 变量列表
        /// </summary>
        public List<OPCUAServerVariable> varList;

        public OPCUAServerGroup()
        {
            varList = new List<OPCUAServerVariable>();
        }
    }
}
