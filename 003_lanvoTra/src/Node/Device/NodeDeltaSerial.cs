using System.Collections.Generic;
using System.IO.Ports;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;
using pelroNex;

namespace lanvoTra.Node.Device
{
    /// <summary>
    /// 台达串口设备
    /// </summary>
    public class NodeDeltaSerial : NodeClass
    {
        public NodeDeltaSerial()
        {
            DeviceGroupList = new List<DeltaSerialDeviceGroup>();
        }

        public string PortNum { get; set; }
        public int Paud { get; set; }
        public Parity Parity { get; set; }
        public string DataBits { get; set; }
        public StopBits StopBits { get; set; }
        public int SleepTime { get; set; }
        public bool IsActive { get; set; }
        public int ConnectTimeOut { get; set; }
        public int ReConnectTime { get; set; }
        public int MaxErrorTimes { get; set; }
        public DeltaModbusSerialType DeltaSerialType { get; set; }

        public List<DeltaSerialDeviceGroup> DeviceGroupList { get; set; }
    }
}
