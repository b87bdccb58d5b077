using System.Collections.Generic;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Device
{
    /// <summary>
    /// 倍福ADS设备
    /// </summary>
    public class NodeBeckhoff : NodeClass
    {
        public NodeBeckhoff()
        {
            DeviceGroupList = new List<BeckhoffDeviceGroup>();
        }

        public string IpAddress { get; set; }
        public int Port { get; set; }
        public bool IsActive { get; set; }
        public int ConnectTimeOut { get; set; }
        public int ReConnectTime { get; set; }
        public int MaxErrorTimes { get; set; }

        public List<BeckhoffDeviceGroup> DeviceGroupList { get; set; }
    }
}
