using System.Collections.Generic;
using System.IO.Ports;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.Device
{
    /// <summary>
    /// 松下Mewtocol设备
    /// </summary>
    public class NodeMewtocol : NodeClass
    {
        public NodeMewtocol()
        {
            DeviceGroupList = new List<MewtocolDeviceGroup>();
        }

        public string PortNum { get; set; }
        public int Paud { get; set; }
        public Parity Parity { get; set; }
        public string DataBits { get; set; }
        public StopBits StopBits { get; set; }
        public bool IsActive { get; set; }
        public int ConnectTimeOut { get; set; }
        public int ReConnectTime { get; set; }
        public int MaxErrorTimes { get; set; }
        public int PLCStation { get; set; }

        public List<MewtocolDeviceGroup> DeviceGroupList { get; set; }
    }
}
