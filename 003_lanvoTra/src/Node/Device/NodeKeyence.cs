using System.Collections.Generic;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Device
{
    /// <summary>
    /// 基恩士以太网PLC设备
    /// </summary>
    public class NodeKeyence : NodeClass
    {
        public NodeKeyence()
        {
            DeviceGroupList = new List<KeyenceDeviceGroup>();
        }

        public string IpAddress { get; set; }
        public int Port { get; set; }
        public bool IsActive { get; set; }
        public int ConnectTimeOut { get; set; }
        public int ReConnectTime { get; set; }
        public int MaxErrorTimes { get; set; }
        public KeyenceProtocol PlcType { get; set; }

        public List<KeyenceDeviceGroup> DeviceGroupList { get; set; }
    }
}
