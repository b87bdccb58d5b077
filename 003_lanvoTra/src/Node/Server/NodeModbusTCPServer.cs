using System.Collections.Generic;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Server
{
    /// <summary>
    /// ModbusTCP从站
    /// </summary>
    public class NodeModbusTCPServer : NodeClass
    {
        public NodeModbusTCPServer()
        {
            ServerGroupList = new List<ModbusTCPServerGroup>();
        }

        public string ServerURL { get; set; }
        public int Port { get; set; }
        public bool IsActive { get; set; }

        public List<ModbusTCPServerGroup> ServerGroupList { get; set; }
    }
}
