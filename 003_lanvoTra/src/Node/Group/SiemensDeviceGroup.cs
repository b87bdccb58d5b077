using System.Collections.Generic;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// 西门子以太网PLC设备组
    /// </summary>
    public class SiemensDeviceGroup : NodeClass
    {
        public bool IsActive { get; set; }
        public SiemensStoreArea StoreArea { get; set; }
        public int Start { get; set; }
        public int Length { get; set; }
        public int DBNo { get; set; }

        /// <summary>
        /// 设备组下的所有变量
        /// </summary>
        public List<SiemensVariable> varList;

        public SiemensDeviceGroup()
            : base()
        {
            varList = new List<SiemensVariable>();
        }
    }
}
