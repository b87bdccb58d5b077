using System.Collections.Generic;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// ModbusUDP 变量组
    /// </summary>
    public class ModbusUDPGroup : NodeClass
    {
        /// <summary>
        /// 变量列表
        /// </summary>
        public List<ModbusUDPVariable> varList;

        public ModbusUDPGroup()
        {
            varList = new List<ModbusUDPVariable>();
        }

        public bool IsActive { get; set; }
        public int SlaveID { get; set; }
        public ModbusStoreArea StoreArea { get; set; }
        public int Start { get; set; }
        public int Length { get; set; }
    }
}
