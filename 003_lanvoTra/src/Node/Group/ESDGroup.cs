using System.Collections.Generic;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// 静电除尘器变量组
    /// </summary>
    public class ESDGroup : NodeClass
    {
        public List<ESDVariable> varList;
        public ESDGroup()
        {
            varList = new List<ESDVariable>();
        }

        public int UpdateRate { get; set; }
    }
}
