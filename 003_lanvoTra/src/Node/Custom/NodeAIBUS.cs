using System.Collections.Generic;
using System.IO.Ports;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Custom
{
    /// <summary>
    /// AIBUS仪表通道 (宇电)
    /// </summary>
    public class NodeAIBUS : NodeClass
    {
        public NodeAIBUS()
        {
            CustomGroupList = new List<AIBUSGroup>();
        }

        public string PortNum { get; set; }
        public int Paud { get; set; }
        public Parity Parity { get; set; }
        public string DataBits { get; set; }
        public StopBits StopBits { get; set; }
        public int SleepTime { get; set; }
        public bool IsActive { get; set; }

        public List<AIBUSGroup> CustomGroupList { get; set; }
    }
}
