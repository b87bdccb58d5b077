using System.Collections.Generic;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// 容积站变量组
    /// </summary>
    public class VDGroup : NodeClass
    {
        public List<VDVariable> varList;
        public VDGroup()
        {
            varList = new List<VDVariable>();
        }

        public int UpdateRate { get; set; }
    }
}
