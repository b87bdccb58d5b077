using System.Collections.Generic;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Custom
{
    /// <summary>
    /// 容积站节点
    /// </summary>
    public class NodeVD : NodeClass
    {
        public NodeVD()
        {
            CustomGroupList = new List<VDGroup>();
        }

        public string IpAddress { get; set; }
        public int Port { get; set; }
        public string VDType { get; set; }
        public bool IsActive { get; set; }

        public List<VDGroup> CustomGroupList { get; set; }
    }
}
