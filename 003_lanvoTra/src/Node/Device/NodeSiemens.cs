using System.Collections.Generic;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Device
{
    /// <summary>
    /// 西门子以太网PLC设备
    /// </summary>
    public class NodeSiemens : NodeClass
    {
        public NodeSiemens()
        {
            DeviceGroupList = new List<SiemensDeviceGroup>();
        }

        public string IpAddress { get; set; }
        public int Port { get; set; }
        public bool IsActive { get; set; }
        public int ConnectTimeOut { get; set; }
        public int ReConnectTime { get; set; }
        public int MaxErrorTimes { get; set; }
        public int Rack { get; set; }
        public int Slot { get; set; }
        public SiemensPLCType PlcType { get; set; }
        public bool IsUseMultiRead { get; set; }

        public List<SiemensDeviceGroup> DeviceGroupList { get; set; }
    }
}
