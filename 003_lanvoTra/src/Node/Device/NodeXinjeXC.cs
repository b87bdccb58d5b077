using System.Collections.Generic;
using System.IO.Ports;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Device
{
    /// <summary>
    /// 信捷XC设备
    /// </summary>
    public class NodeXinjeXC : NodeClass
    {
        public NodeXinjeXC()
        {
            DeviceGroupList = new List<XinjeXCDeviceGroup>();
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

        public List<XinjeXCDeviceGroup> DeviceGroupList { get; set; }
    }
}
