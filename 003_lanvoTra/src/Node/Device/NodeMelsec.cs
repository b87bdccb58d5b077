using System.Collections.Generic;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Device
{
    /// <summary>
    /// 三菱以太网PLC设备
    /// </summary>
    public class NodeMelsec : NodeClass
    {
        public NodeMelsec()
        {
            DeviceGroupList = new List<MelsecDeviceGroup>();
        }

        public string IpAddress { get; set; }
        public int Port { get; set; }
        public bool IsActive { get; set; }
        public int ConnectTimeOut { get; set; }
        public int ReConnectTime { get; set; }
        public int MaxErrorTimes { get; set; }
        public MelsecProtocol PlcType { get; set; }
        public bool IsFX5UMC { get; set; }

        public List<MelsecDeviceGroup> DeviceGroupList { get; set; }
    }
}
