using System.Collections.Generic;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// 基恩士以太网PLC设备组
    /// </summary>
    public class KeyenceDeviceGroup : NodeClass
    {
        public bool IsActive { get; set; }
        public KeyenceStoreArea StoreArea { get; set; }
        public string Start { get; set; }
        public int Length { get; set; }

        /// <summary>
        /// 设备组下的所有变量
        /// </summary>
        public List<KeyenceVariable> varList;

        public KeyenceDeviceGroup()
            : base()
        {
            varList = new List<KeyenceVariable>();
        }
    }
}
