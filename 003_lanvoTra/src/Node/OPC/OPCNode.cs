using System;
using System.Xml.Linq;
using lanvoTra.Node.NodeBase;

namespace lanvoTra.Node.OPC
{
    /// <summary>
    /// OPC节点基类 (OPCDA、OPCUA)
    /// </summary>
    public class OPCNode : NodeClass
    {
        /// <summary>
        /// OPC类型
        /// </summary>
        public int OPCType { get; set; }

        /// <summary>
        /// 休眠时间
        /// </summary>
        public int SleepTime { get; set; }

        /// <summary>
        /// 是否启用
        /// </summary>
        public bool IsActive { get; set; }

        /// <summary>
        /// 从XML加载[IsActive][SleepTime]
        /// </summary>
        public override void LoadByXmlElement(XElement element)
        {
            base.LoadByXmlElement(element);
            IsActive = bool.Parse(element.Attribute("IsActive").Value);
            SleepTime = int.Parse(element.Attribute("SleepTime").Value);
        }

        /// <summary>
        /// 保存[IsActive][SleepTime]到XML
        /// </summary>
        public override XElement ToXmlElement()
        {
            XElement xe = base.ToXmlElement();
            xe.SetAttributeValue("IsActive", IsActive);
            xe.SetAttributeValue("SleepTime", SleepTime);
            return xe;
        }
    }
}
