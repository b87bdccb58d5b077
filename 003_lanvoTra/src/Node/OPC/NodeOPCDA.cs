/*
 * Holds the settings of an OPC DA server connection node and moves them between the object, an XML
 * element and display rows. The constructor sets defaults. LoadByXmlElement lets the base class
 * read its part, then overwrites the four server settings. ToXmlElement writes the same four
 * settings under the same attribute keys, so a saved node loads back with the same values.
 * GetNodeClassRenders appends these settings and the live connection state to the base display
 * list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml.Linq;
using pelroNex;
using lanvoTra.Node.Group;
using lanvoTra.Node.NodeBase;
using lanvoTra.Node.Variable;

namespace lanvoTra.Node.OPC
{
    /// <summary>
    /// OPCDA节点
    /// </summary>
    public class NodeOPCDA : OPCNode, IXmlConvert
    {
        #region OPCDA相关属性
        /// <summary>
        /// 线程传递
        /// </summary>
        public CancellationTokenSource cts;
        /// <summary>
        /// 通讯速率
        /// </summary>
        public Stopwatch sw;
        /// <summary>
        /// 通讯速率
        /// </summary>
        public Int64 CommRate { get; set; }
        /// <summary>
        /// 服务器节点
        /// </summary>
        public String ServerNode { get; set; }
        /// <summary>
        /// 服务器名称
        /// </summary>
        public String ServerName { get; set; }
        /// <summary>
        /// OPCDA类型
        /// </summary>
        public OPCDAType OPCDAType { get; set; }
        /// <summary>
        /// OPCDA自动化
        /// </summary>
        public OpcDaAuto opcdaauto;
        /// <summary>
        /// OPCDA客户端
        /// </summary>
        public OpcdaCustom opcdacustom;
        /// <summary>
        /// 通讯方式
        /// </summary>
        public CommMethod CommType { get; set; }
        /// <summary>
        /// 是否已连接服务器
        /// </summary>
        public Boolean IsConnected { get; set; }
        /// <summary>
        /// 分组列表
        /// </summary>
        public List<OPCDAGroup> OPCDAGroupList;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NodeOPCDA()
        {
            // The stopwatch and group list are created here, so they are not null on a new node;
            // cts, opcdaauto and opcdacustom are left null by this constructor.
            sw = new Stopwatch();
            OPCDAGroupList = new List<OPCDAGroup>();
            // The default name, description, server node and server name are texts taken from the
            // string table by fixed index. A new node shows them until a load or a caller replaces
            // them.
            Name = StringTable.Get(2316);
            Description = StringTable.Get(2346);
            // Every new node starts with OPCType 100 and SleepTime 0. This class's own
            // LoadByXmlElement reads neither value.
            OPCType = 100;
            SleepTime = 0;
            ServerNode = StringTable.Get(2360);
            ServerName = StringTable.Get(2382);
            // A new node defaults to asynchronous communication and the automation interface. Both
            // are replaced when the node is loaded from XML.
            CommType = CommMethod.异步方式;
            OPCDAType = OPCDAType.OPCDA自动化;
        }
        #endregion

        #region IXmlConvert接口
        /// <summary>
        /// 通过XML更改OPC服务器节点参数
        /// 依次为[ServerNode][ServerName][OPCDAType][CommType]
        /// </summary>
        /// <param name="element"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void LoadByXmlElement(XElement element)
        {
            // The base class reads its attributes first. Each of the four attributes after it must
            // be present, because Attribute returns null for a missing name and reading Value on
            // null throws a NullReferenceException.
            base.LoadByXmlElement(element);
            ServerNode = element.Attribute(StringTable.Get(1494)).Value;
            ServerName = element.Attribute(StringTable.Get(2084)).Value;
            // Enum.Parse is called with ignoreCase true, so "opcda自动化" matches as well. Text that
            // names no member, or an empty value, throws.
            OPCDAType = (OPCDAType)Enum.Parse(typeof(OPCDAType), element.Attribute(StringTable.Get(2108)).Value, true);
            CommType = (CommMethod)Enum.Parse(typeof(CommMethod), element.Attribute(StringTable.Get(2036)).Value, true);
        }

        /// <summary>
        /// 转换OPC服务器节点参数为XML格式
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override XElement ToXmlElement()
        {
            // SetAttributeValue writes the enum values as their member names, which is the form
            // Enum.Parse accepts in LoadByXmlElement. The keys are the same four used there.
            XElement xe = base.ToXmlElement();
            // If ServerNode or ServerName is null, SetAttributeValue removes that attribute
            // instead of writing it. A later LoadByXmlElement of that element would then throw.
            xe.SetAttributeValue(StringTable.Get(1494), ServerNode);
            xe.SetAttributeValue(StringTable.Get(2084), ServerName);
            xe.SetAttributeValue(StringTable.Get(2108), OPCDAType);
            xe.SetAttributeValue(StringTable.Get(2036), CommType);
            return xe;
        }
        #endregion

        #region IEntity接口方法
        /// <summary>
        /// 获取显示列表
        /// 依次为[节点名称][节点描述][OPC服务器节点][OPC服务器名称]
        /// [OPCDA类型][休眠时间][通讯方式][是否启用][是否已连接][通讯速率]
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override List<NodeClassRenderItem> GetNodeClassRenders()
        {
            // The rows go after those from the base class in a fixed order: server node, server
            // name, DA type, sleep time, communication method, active state, connected state.
            List<NodeClassRenderItem> nodeclass = base.GetNodeClassRenders();
            nodeclass.Add(new NodeClassRenderItem(StringTable.Get(2430), ServerNode));
            nodeclass.Add(new NodeClassRenderItem(StringTable.Get(2444), ServerName));
            nodeclass.Add(new NodeClassRenderItem(StringTable.Get(2458), OPCDAType.ToString()));
            nodeclass.Add(new NodeClassRenderItem(StringTable.Get(2476), SleepTime.ToString()));
            nodeclass.Add(new NodeClassRenderItem(StringTable.Get(2488), CommType.ToString()));
            // Each boolean is shown as one of two string-table texts, not as True or False.
            nodeclass.Add(new NodeClassRenderItem(StringTable.Get(2500), IsActive ? StringTable.Get(2522) : StringTable.Get(2512)));
            nodeclass.Add(new NodeClassRenderItem(StringTable.Get(2532), IsConnected ? StringTable.Get(2554) : StringTable.Get(2544)));
            //增加判断 如果为订阅方式时不采用读取方式  
            if (IsConnected && (CommType != CommMethod.订阅方式)) nodeclass.Add(new NodeClassRenderItem(StringTable.Get(2564), CommRate.ToString() + StringTable.Get(2576)));
            // This class adds seven rows, plus an eighth rate row when the node is connected and
            // not subscribing. The rate text is CommRate followed by a suffix from the table, for
            // example 250 followed by that suffix.
            return nodeclass;
        }
        #endregion
    }
}
