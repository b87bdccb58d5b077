using System.Collections.Generic;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// 欧姆龙HostLink设备组
    /// </summary>
    public class OmronHostlinkDeviceGroup : NodeClass
    {
        public bool IsActive { get; set; }
        public OmronStoreArea StoreArea { get; set; }
        public string Start { get; set; }
        public int Length { get; set; }

        /// <summary>
        /// 设备组下的所有变量
        /// </summary>
        public List<OmronHostlinkVariable> varList;

        public OmronHostlinkDeviceGroup()
            : base()
        {
            varList = new List<OmronHostlinkVariable>();
        }
    }
}
