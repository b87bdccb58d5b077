using System.Collections.Generic;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// 台达串口设备组
    /// </summary>
    public class DeltaSerialDeviceGroup : NodeClass
    {
        public bool IsActive { get; set; }
        public DeltaStoreArea StoreArea { get; set; }
        public string Start { get; set; }
        public int Length { get; set; }
        public int SlaveID { get; set; }

        /// <summary>
        /// 设备组下的所有变量
        /// </summary>
        public List<DeltaSerialVariable> varList;

        public DeltaSerialDeviceGroup()
            : base()
        {
            varList = new List<DeltaSerialVariable>();
        }
    }
}
