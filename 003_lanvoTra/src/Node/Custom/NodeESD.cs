using System.Collections.Generic;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Custom
{
    /// <summary>
    /// 静电除尘器节点
    /// </summary>
    public class NodeESD : NodeClass
    {
        public NodeESD()
        {
            CustomGroupList = new List<ESDGroup>();
        }

        public string IpAddress { get; set; }
        public int Port { get; set; }
        public string ESDType { get; set; }
        public float MaxVoltage { get; set; }
        public float MaxCurrent { get; set; }
        public bool IsActive { get; set; }

        public List<ESDGroup> CustomGroupList { get; set; }
    }
}
