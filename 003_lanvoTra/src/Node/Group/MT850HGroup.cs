using System.Collections.Generic;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// MT850H变量组
    /// </summary>
    public class MT850HGroup : NodeClass
    {
        public List<MT850HVariable> varList;
        public MT850HGroup()
        {
            varList = new List<MT850HVariable>();
        }

        public bool IsActive { get; set; }
        /// <summary>
        /// 延时
        /// </summary>
        public uint DelayTime { get; set; }
    }
}
