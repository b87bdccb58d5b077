using System;
using System.Collections.Generic;
using lanvoTra.Node.Modbus;

namespace selrovo.cn.BMSPro
{
    /// <summary>
    /// 通用方法
    /// </summary>
    public static class CommonMethods
    {
        /// <summary>
        /// 日志委托（序号, 内容, 是否报警, 是否确认）
        /// </summary>
        public static Action<int, string, bool, bool> AddLog;

        /// <summary>
        /// 配置文件中的设备
        /// </summary>
        public static List<NodeModbusRTU> ModbusRTUList = new List<NodeModbusRTU>();

        /// <summary>
        /// 当前语言
        /// </summary>
        public static Language myLang = Language.Chinese;
    }
}
