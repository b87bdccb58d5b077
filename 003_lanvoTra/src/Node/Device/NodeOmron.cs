using System.Collections.Generic;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Device
{
    /// <summary>
    /// 欧姆龙Fins PLC设备
    /// </summary>
    public class NodeOmron : NodeClass
    {
        public NodeOmron()
        {
            DeviceGroupList = new List<OmronDeviceGroup>();
        }

        public string IpAddress { get; set; }
        public int Port { get; set; }
        public bool IsActive { get; set; }
        public int ConnectTimeOut { get; set; }
        public int ReConnectTime { get; set; }
        public int MaxErrorTimes { get; set; }
        public byte SA1 { get; set; }
        public byte DA1 { get; set; }
        public byte DA2 { get; set; }
        public OmronProtocol PlcType { get; set; }

        public List<OmronDeviceGroup> DeviceGroupList { get; set; }
    }
}
