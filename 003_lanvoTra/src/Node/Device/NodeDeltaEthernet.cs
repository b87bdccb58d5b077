using System.Collections.Generic;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;
using pelroNex;

namespace lanvoTra.Node.Device
{
    /// <summary>
    /// 台达以太网设备
    /// </summary>
    public class NodeDeltaEthernet : NodeClass
    {
        public NodeDeltaEthernet()
        {
            DeviceGroupList = new List<DeltaEthernetDeviceGroup>();
        }

        public string IpAddress { get; set; }
        public int Port { get; set; }
        public bool IsActive { get; set; }
        public int ConnectTimeOut { get; set; }
        public int ReConnectTime { get; set; }
        public int MaxErrorTimes { get; set; }
        public DeltaModbusEthernetType DeltaEthernetType { get; set; }

        public List<DeltaEthernetDeviceGroup> DeviceGroupList { get; set; }
    }
}
