using System.Collections.Generic;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// 汇川设备组
    /// </summary>
    public class InovanceDeviceGroup : NodeClass
    {
        public bool IsActive { get; set; }
        public InovanceStoreArea StoreArea { get; set; }
        public string Start { get; set; }
        public int Length { get; set; }
        public int SlaveID { get; set; }

        /// <summary>
        /// 设备组下的所有变量
        /// </summary>
        public List<InovanceVariable> varList;

        public InovanceDeviceGroup()
            : base()
        {
            varList = new List<InovanceVariable>();
        }
    }
}
