using System.Collections.Generic;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// Modbus ASCII over TCP 变量组
    /// </summary>
    public class ModbusASCIIOverTCPGroup : NodeClass
    {
        /// <summary>
        /// 变量列表
        /// </summary>
        public List<ModbusASCIIOverTCPVariable> varList;

        public ModbusASCIIOverTCPGroup()
        {
            varList = new List<ModbusASCIIOverTCPVariable>();
        }

        public bool IsActive { get; set; }
        public int SlaveID { get; set; }
        public ModbusStoreArea StoreArea { get; set; }
        public int Start { get; set; }
        public int Length { get; set; }
    }
}
