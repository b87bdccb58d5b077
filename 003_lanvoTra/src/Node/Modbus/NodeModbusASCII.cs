using System.Collections.Generic;
using System.IO.Ports;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;
using pelroNex.Common;

namespace lanvoTra.Node.Modbus
{
    /// <summary>
    /// ModbusASCII通道
    /// </summary>
    public class NodeModbusASCII : NodeClass
    {
        public NodeModbusASCII()
        {
            ModbusASCIIGroupList = new List<ModbusASCIIGroup>();
        }

        public string PortNum { get; set; }
        public int Paud { get; set; }
        public Parity Parity { get; set; }
        public string DataBits { get; set; }
        public StopBits StopBits { get; set; }
        public int SleepTime { get; set; }
        public bool IsActive { get; set; }
        public DataFormat DataFormat { get; set; }
        public int ConnectTimeOut { get; set; }
        public int ReConnectTime { get; set; }
        public int MaxErrorTimes { get; set; }

        public List<ModbusASCIIGroup> ModbusASCIIGroupList { get; set; }
    }
}
