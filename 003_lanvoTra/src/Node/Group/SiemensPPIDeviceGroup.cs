using System.Collections.Generic;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// 西门子PPI设备组
    /// </summary>
    public class SiemensPPIDeviceGroup : NodeClass
    {
        public bool IsActive { get; set; }
        public SiemensPPIStoreArea StoreArea { get; set; }
        public int Start { get; set; }
        public int Length { get; set; }

        /// <summary>
        /// 设备组下的所有变量
        /// </summary>
        public List<SiemensPPIVariable> varList;

        public SiemensPPIDeviceGroup()
            : base()
        {
            varList = new List<SiemensPPIVariable>();
        }
    }
}
