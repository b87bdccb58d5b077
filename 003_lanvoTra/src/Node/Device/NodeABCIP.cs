using System.Collections.Generic;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Device
{
    /// <summary>
    /// AB CIP PLC设备
    /// </summary>
    public class NodeABCIP : NodeClass
    {
        public NodeABCIP()
        {
            DeviceGroupList = new List<ABCIPDeviceGroup>();
        }

        public string IpAddress { get; set; }
        public int Port { get; set; }
        public bool IsActive { get; set; }
        public int ConnectTimeOut { get; set; }
        public int ReConnectTime { get; set; }
        public int MaxErrorTimes { get; set; }
        public byte Slot { get; set; }

        public List<ABCIPDeviceGroup> DeviceGroupList { get; set; }
    }
}
