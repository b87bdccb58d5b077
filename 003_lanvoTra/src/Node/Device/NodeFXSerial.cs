using System.Collections.Generic;
using System.IO.Ports;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Device
{
    /// <summary>
    /// 三菱FX编程口设备
    /// </summary>
    public class NodeFXSerial : NodeClass
    {
        public NodeFXSerial()
        {
            DeviceGroupList = new List<FXSerialDeviceGroup>();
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

        public List<FXSerialDeviceGroup> DeviceGroupList { get; set; }
    }
}
