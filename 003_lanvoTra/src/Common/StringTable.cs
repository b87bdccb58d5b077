using System.Collections.Generic;

namespace lanvoTra
{
    /// <summary>
    /// 字符串表: 编号为原字符串池中的偏移 (下一个编号 = 编号 + 4 + 2*长度).
    /// 原字符串池不在仓库中, 能还原的为原值, 其余为同长度的替代值.
    /// </summary>
    public static class StringTable
    {
        private static readonly Dictionary<int, string> table = new Dictionary<int, string>
        {
            // SiemensCFG: 根节点, 设备节点, 设备类型属性
            { 0, "Settings" }, { 20, "SiemensPLC" }, { 44, "DeviceType" },
            { 68, "Name" }, { 80, "Description" }, { 106, "IpAddress" }, { 128, "Port" }, { 140, "PlcType" },
            { 158, "IsActive" }, { 178, "ConnectTimeOut" }, { 210, "ReConnectTime" }, { 240, "MaxErrorTimes" },
            { 270, "StoreArea" }, { 292, "Start" }, { 306, "Length" },
            { 340, "VarAddress" }, { 364, "VarType" }, { 382, "Scale" }, { 396, "Offset" }, { 412, "AccessProperty" },
            { 444, "." },
            // 报警属性
            { 450, "AlarmEnable" }, { 476, "ArchiveEnable" }, { 506, "SetLimitEnable" }, { 538, "AlarmType" },
            { 560, "DiscreteAlarmType" }, { 598, "DiscreteAlarmPriority" }, { 644, "DiscreteAlarmNote" },
            { 682, "LoLoAlarmEnable" }, { 716, "LoLoAlarmValue" }, { 748, "LoLoAlarmPriority" }, { 786, "LoLoAlarmNote" },
            { 816, "LowAlarmEnable" }, { 848, "LowAlarmValue" }, { 878, "LowAlarmPriority" }, { 914, "LowAlarmNote" },
            { 942, "HighAlarmEnable" }, { 976, "HighAlarmValue" }, { 1008, "HighAlarmPriority" }, { 1046, "HighAlarmNote" },
            { 1076, "HiHiAlarmEnable" }, { 1110, "HiHiAlarmValue" }, { 1142, "HiHiAlarmPriority" }, { 1180, "HiHiAlarmNote" },
            { 1210, "ArchivePeriod" }, { 1240, "SetLimitMax" }, { 1266, "SetLimitMin" },
            { 1494, "ServerNode" }, { 1664, "Slot" }, { 2036, "CommType" }, { 2084, "ServerName" }, { 2108, "OPCDAType" },
            { 2260, "Rack" }, { 2272, "IsUseMultiRead" }, { 2304, "DBNo" },
            // NodeOPCDA 默认值与属性列表
            { 2316, "OPCDA_Channel" }, { 2346, "OPCDA" }, { 2360, "localhost" }, { 2382, "KEPware.KEPServerEx.V6" },
            { 2430, "服务器节点" }, { 2444, "服务器名称" }, { 2458, "OPCDA类型" }, { 2476, "扫描周期" }, { 2488, "通讯方式" },
            { 2500, "是否启用" }, { 2512, "未启用" }, { 2522, "已启用" }, { 2532, "连接状态" }, { 2544, "未连接" },
            { 2554, "已连接" }, { 2564, "通讯周期" }, { 2576, "ms" },
            // OPCUAVariable 默认值与属性列表
            { 2912, "OPCUA_Tag_Image" }, { 2946, "1" }, { 2952, "0" },
            { 2970, "变量地址" }, { 2982, "比例系数" }, { 2994, "偏移量" }, { 3004, "访问属性" }, { 3016, "当前数值" },
            { 3028, "报警功能" }, { 3040, "关闭" }, { 3048, "开启" },
            { 3056, "报警类型" }, { 3068, "离散报警" }, { 3080, "限值报警" },
            { 3092, "离散报警类型" }, { 3108, "下降沿" }, { 3118, "上升沿" }, { 3128, "离散报警优先级" }, { 3146, "离散报警备注" },
            { 3162, "LoLo报警" }, { 3178, "LoLo报警值" }, { 3196, "LoLo优先级" }, { 3214, "LoLo报警备注" },
            { 3234, "Low报警" }, { 3248, "Low报警值" }, { 3264, "Low优先级" }, { 3280, "Low报警备注" },
            { 3298, "High报警" }, { 3314, "High报警值" }, { 3332, "High优先级" }, { 3350, "High报警备注" },
            { 3370, "HiHi报警" }, { 3386, "HiHi报警值" }, { 3404, "HiHi优先级" }, { 3422, "HiHi报警备注" },
            { 3442, "历史存档" }, { 3454, "存盘周期" }, { 3466, "小时" }, { 3474, "分钟" }, { 3482, "秒" },
            { 3488, "量程设置功能" }, { 3504, "量程上限" }, { 3516, "量程下限" }, { 3562, "变量类型" },
            { 4298, "UA_Tag1" }, { 4316, "ns=2;s=Channel1.Tag01" }, { 4362, "描述" },
        };

        /// <summary>
        /// 按编号取字符串
        /// </summary>
        public static string Get(int id)
        {
            return table[id];
        }

        /// <summary>
        /// 按编号取字符串 (扩展方法)
        /// </summary>
        public static string ToRS(this int id)
        {
            return Get(id);
        }
    }
}
