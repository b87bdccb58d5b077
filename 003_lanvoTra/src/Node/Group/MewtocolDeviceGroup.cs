using System.Collections.Generic;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// 松下Mewtocol设备组
    /// </summary>
    public class MewtocolDeviceGroup : NodeClass
    {
        public bool IsActive { get; set; }
        public PanasonicStoreArea StoreArea { get; set; }
        public string Start { get; set; }
        public int Length { get; set; }

        /// <summary>
        /// 设备组下的所有变量
        /// </summary>
        public List<MewtocolVariable> varList;

        public MewtocolDeviceGroup()
            : base()
        {
            varList = new List<MewtocolVariable>();
        }
    }
}
