using System.Collections.Generic;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;
using pelroNex.Common;

namespace lanvoTra.Node.Modbus
{
    /// <summary>
    /// ModbusUDP通道
    /// </summary>
    public class NodeModbusUDP : NodeClass
    {
        public NodeModbusUDP()
        {
            ModbusUDPGroupList = new List<ModbusUDPGroup>();
        }

        public string ServerURL { get; set; }
        public int Port { get; set; }
        public bool IsActive { get; set; }
        public DataFormat DataFormat { get; set; }
        public int ConnectTimeOut { get; set; }

        public List<ModbusUDPGroup> ModbusUDPGroupList { get; set; }
    }
}
