using System.Collections.Generic;
using System.IO.Ports;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Device
{
    /// <summary>
    /// 汇川串口设备
    /// </summary>
    public class NodeInovance : NodeClass
    {
        public NodeInovance()
        {
            DeviceGroupList = new List<InovanceDeviceGroup>();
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

        public List<InovanceDeviceGroup> DeviceGroupList { get; set; }
    }
}
