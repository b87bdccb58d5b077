using System.Collections.Generic;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Device
{
    /// <summary>
    /// 欧姆龙CIP PLC设备
    /// </summary>
    public class NodeOmronCIP : NodeClass
    {
        public NodeOmronCIP()
        {
            DeviceGroupList = new List<OmronCIPDeviceGroup>();
        }

        public string IpAddress { get; set; }
        public int Port { get; set; }
        public bool IsActive { get; set; }
        public int ConnectTimeOut { get; set; }
        public int ReConnectTime { get; set; }
        public int MaxErrorTimes { get; set; }
        public byte Slot { get; set; }

        public List<OmronCIPDeviceGroup> DeviceGroupList { get; set; }
    }
}
