using System.Collections.Generic;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;
using pelroNex.Common;

namespace lanvoTra.Node.Modbus
{
    /// <summary>
    /// Modbus RTU over TCP通道
    /// </summary>
    public class NodeModbusRTUOverTCP : NodeClass
    {
        public NodeModbusRTUOverTCP()
        {
            ModbusRtuOverTCPGroupList = new List<ModbusRTUOverTCPGroup>();
        }

        public string ServerURL { get; set; }
        public int Port { get; set; }
        public bool IsActive { get; set; }
        public DataFormat DataFormat { get; set; }
        public int ConnectTimeOut { get; set; }
        public int ReConnectTime { get; set; }
        public int MaxErrorTimes { get; set; }

        public List<ModbusRTUOverTCPGroup> ModbusRtuOverTCPGroupList { get; set; }
    }
}
