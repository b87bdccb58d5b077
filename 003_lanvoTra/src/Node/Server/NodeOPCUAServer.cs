using System.Collections.Generic;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Server
{
    /// <summary>
    /// OPC UA从站
    /// </summary>
    public class NodeOPCUAServer : NodeClass
    {
        public NodeOPCUAServer()
        {
            ServerGroupList = new List<OPCUAServerGroup>();
        }

        public string ServerURL { get; set; }
        public bool IsActive { get; set; }

        public List<OPCUAServerGroup> ServerGroupList { get; set; }
    }
}
