using System;
using System.Collections.Generic;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.Group
{
    /// <summary>
    /// AB CIP PLC设备组
    /// </summary>
    public class ABCIPDeviceGroup : NodeClass
    {
        public bool IsActive { get; set; }

        /// <summary>
        /// 设备组下的所有变量
        /// </summary>
        public List<ABCIPVariable> varList;

        public List<String> VarNameList { get; set; }

        public List<ABCIPVariable> VariableList;

        public ABCIPDeviceGroup()
            : base()
        {
            varList = new List<ABCIPVariable>();
            VariableList = new List<ABCIPVariable>();
            VarNameList = new List<String>();
        }
    }
}
