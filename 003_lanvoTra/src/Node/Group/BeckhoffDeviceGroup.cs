using System.Collections.Generic;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// 倍福ADS设备组
    /// </summary>
    public class BeckhoffDeviceGroup : NodeClass
    {
        public bool IsActive { get; set; }

        /// <summary>
        /// 设备组下的所有变量
        /// </summary>
        public List<BeckhoffVariable> varList;

        public BeckhoffDeviceGroup()
            : base()
        {
            varList = new List<BeckhoffVariable>();
        }
    }
}
