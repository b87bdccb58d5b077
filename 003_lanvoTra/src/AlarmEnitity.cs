namespace lanvoTra
{
    /// <summary>
    /// 变量的报警、历史存档和量程设置
    /// </summary>
    public class AlarmEnitity
    {
        public bool AlarmEnable { get; set; }
        public bool ArchiveEnable { get; set; }
        public bool SetLimitEnable { get; set; }

        /// <summary>
        /// true: 模拟量报警 (LoLo/Low/High/HiHi); false: 离散量报警
        /// </summary>
        public bool AlarmType { get; set; }
        public bool DiscreteAlarmType { get; set; }
        public int DiscreteAlarmPriority { get; set; }
        public string DiscreteAlarmNote { get; set; } = "";

        public bool LoLoAlarmEnable { get; set; }
        public float LoLoAlarmValue { get; set; }
        public int LoLoAlarmPriority { get; set; }
        public string LoLoAlarmNote { get; set; } = "";

        public bool LowAlarmEnable { get; set; }
        public float LowAlarmValue { get; set; }
        public int LowAlarmPriority { get; set; }
        public string LowAlarmNote { get; set; } = "";

        public bool HighAlarmEnable { get; set; }
        public float HighAlarmValue { get; set; }
        public int HighAlarmPriority { get; set; }
        public string HighAlarmNote { get; set; } = "";

        public bool HiHiAlarmEnable { get; set; }
        public float HiHiAlarmValue { get; set; }
        public int HiHiAlarmPriority { get; set; }
        public string HiHiAlarmNote { get; set; } = "";

        /// <summary>
        /// 存盘周期 (秒)
        /// </summary>
        public int ArchivePeriod { get; set; }
        public float SetLimitMax { get; set; }
        public float SetLimitMin { get; set; }
    }
}
