using System.Collections.Generic;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;
using pelroNex.Common;

namespace lanvoTra.Node.Modbus
{
    /// <summary>
    /// Modbus RTU over UDP通道
    /// </summary>
    public class NodeModbusRTUOverUDP : NodeClass
    {
        public NodeModbusRTUOverUDP()
        {
            ModbusRTUOverUDPGroupList = new List<ModbusRTUOverUDPGroup>();
        }

        public string ServerURL { get; set; }
        public int Port { get; set; }
        public bool IsActive { get; set; }
        public DataFormat DataFormat { get; set; }
        public int ConnectTimeOut { get; set; }

        public List<ModbusRTUOverUDPGroup> ModbusRTUOverUDPGroupList { get; set; }
    }
}
