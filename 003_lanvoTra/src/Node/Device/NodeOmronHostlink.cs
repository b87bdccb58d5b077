using System.Collections.Generic;
using System.IO.Ports;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Device
{
    /// <summary>
    /// 欧姆龙HostLink设备
    /// </summary>
    public class NodeOmronHostlink : NodeClass
    {
        public NodeOmronHostlink()
        {
            DeviceGroupList = new List<OmronHostlinkDeviceGroup>();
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
        public int PLCStation { get; set; }
        public int PLCUnit { get; set; }
        public int PCUnit { get; set; }
        public int DeviceNum { get; set; }

        public List<OmronHostlinkDeviceGroup> DeviceGroupList { get; set; }
    }
}
