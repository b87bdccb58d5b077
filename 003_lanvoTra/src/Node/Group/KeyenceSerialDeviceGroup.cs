using System.Collections.Generic;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// 基恩士串口设备组
    /// </summary>
    public class KeyenceSerialDeviceGroup : NodeClass
    {
        public bool IsActive { get; set; }
        public KeyenceStoreArea StoreArea { get; set; }
        public string Start { get; set; }
        public int Length { get; set; }

        /// <summary>
        /// 设备组下的所有变量
        /// </summary>
        public List<KeyenceSerialVariable> varList;

        public KeyenceSerialDeviceGroup()
            : base()
        {
            varList = new List<KeyenceSerialVariable>();
        }
    }
}
