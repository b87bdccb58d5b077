using System.Collections.Generic;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;
using pelroNex.Common;

namespace lanvoTra.Node.Modbus
{
    /// <summary>
    /// ModbusTCP通道
    /// </summary>
    public class NodeModbusTCP : NodeClass
    {
        public NodeModbusTCP()
        {
            ModbusTCPGroupList = new List<ModbusTCPGroup>();
        }

        public string ServerURL { get; set; }
        public int Port { get; set; }
        public bool IsActive { get; set; }
        public DataFormat DataFormat { get; set; }
        public int ConnectTimeOut { get; set; }
        public int ReConnectTime { get; set; }
        public int MaxErrorTimes { get; set; }

        public List<ModbusTCPGroup> ModbusTCPGroupList { get; set; }
    }
}
