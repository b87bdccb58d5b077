using System.Collections.Generic;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// 三菱FX编程口设备组
    /// </summary>
    public class FXSerialDeviceGroup : NodeClass
    {
        public bool IsActive { get; set; }
        public MelsecStoreArea StoreArea { get; set; }
        public string Start { get; set; }
        public int Length { get; set; }

        /// <summary>
        /// 设备组下的所有变量
        /// </summary>
        public List<FXSerialVariable> varList;

        public FXSerialDeviceGroup()
            : base()
        {
            varList = new List<FXSerialVariable>();
        }
    }
}
