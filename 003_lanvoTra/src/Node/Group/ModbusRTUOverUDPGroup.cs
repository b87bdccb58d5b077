using System.Collections.Generic;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// Modbus RTU over UDP 变量组
    /// </summary>
    public class ModbusRTUOverUDPGroup : NodeClass
    {
        /// <summary>
        /// 变量列表
        /// </summary>
        public List<ModbusRTUOverUDPVariable> varList;

        public ModbusRTUOverUDPGroup()
        {
            varList = new List<ModbusRTUOverUDPVariable>();
        }

        public bool IsActive { get; set; }
        public int SlaveID { get; set; }
        public ModbusStoreArea StoreArea { get; set; }
        public int Start { get; set; }
        public int Length { get; set; }
    }
}
