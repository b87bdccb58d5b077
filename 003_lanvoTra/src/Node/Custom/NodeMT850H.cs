using System.Collections.Generic;
using System.IO.Ports;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;
using pelroNex.Common;

namespace lanvoTra.Node.Custom
{
    /// <summary>
    /// MT850H通道
    /// </summary>
    public class NodeMT850H : NodeClass
    {
        public NodeMT850H()
        {
            CustomGroupList = new List<MT850HGroup>();
        }

        public string PortNum { get; set; }
        public int Paud { get; set; }
        public Parity Parity { get; set; }
        public string DataBits { get; set; }
        public StopBits StopBits { get; set; }
        public int SleepTime { get; set; }
        public bool IsActive { get; set; }
        public DataFormat DataFormat { get; set; }

        public List<MT850HGroup> CustomGroupList { get; set; }
    }
}
