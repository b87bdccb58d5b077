using System.Collections.Generic;
using lanvoTra.Node.Group;

namespace lanvoTra.Node.OPC
{
    /// <summary>
    /// OPCUA节点
    /// </summary>
    public class NodeOPCUA : OPCNode
    {
        public NodeOPCUA()
        {
            OPCUAGroupList = new List<OPCUAGroup>();
        }

        /// <summary>
        /// 服务器地址
        /// </summary>
        public string ServerURL { get; set; }

        /// <summary>
        /// 终结点
        /// </summary>
        public string EndPoints { get; set; }

        /// <summary>
        /// OPCUA类型
        /// </summary>
        public string OPCUAType { get; set; }

        /// <summary>
        /// 通讯方式
        /// </summary>
        public CommMethod CommType { get; set; }

        /// <summary>
        /// 分组列表
        /// </summary>
        public List<OPCUAGroup> OPCUAGroupList;
    }
}
