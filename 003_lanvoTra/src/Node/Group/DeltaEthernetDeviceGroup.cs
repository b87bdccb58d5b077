using System.Collections.Generic;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// 台达以太网设备组
    /// </summary>
    public class DeltaEthernetDeviceGroup : NodeClass
    {
        public bool IsActive { get; set; }
        public DeltaStoreArea StoreArea { get; set; }
        public string Start { get; set; }
        public int Length { get; set; }
        public int SlaveID { get; set; }

        /// <summary>
        /// 设备组下的所有变量
        /// </summary>
        public List<DeltaEthernetVariable> varList;

        public DeltaEthernetDeviceGroup()
            : base()
        {
            varList = new List<DeltaEthernetVariable>();
        }
    }
}
