namespace lanvoTra
{
    /// <summary>
    /// 配置文件属性名称
    /// </summary>
    public static class CFGCommon
    {
        public const string NodeTypeAttributeName = "NodeType";
        public const string NodeNameAttributeName = "Name";
        public const string NodeDescriptionAttributeName = "Description";
        public const string PortNumAttributeName = "PortNum";
        public const string PaudAttributeName = "Paud";
        public const string ParityAttributeName = "Parity";
        public const string DataBitsAttributeName = "DataBits";
        public const string StopBitsAttributeName = "StopBits";
        public const string SleepTimeAttributeName = "SleepTime";
        public const string IsActiveAttributeName = "IsActive";
        public const string ConnectTimeOutAttributeName = "ConnectTimeOut";
        public const string ReConnectTimeAttributeName = "ReConnectTime";
        public const string MaxErrorTimesAttributeName = "MaxErrorTimes";
        public const string ServerURLAttributeName = "ServerURL";
        public const string PortAttributeName = "Port";
        public const string DataFormatAttributeName = "DataFormat";
        public const string InovanceStoreAreaAttributeName = "StoreArea";
        public const string InovanceStartAttributeName = "Start";
        public const string InovanceLengthAttributeName = "Length";
        public const string InovanceSlaveIDAttributeName = "SlaveID";
        public const string ModbusUDPSlaveIDAttributeName = "SlaveID";
        public const string ModbusUDPStoreAreaAttributeName = "StoreArea";
        public const string ModbusUDPStartAttributeName = "Start";
        public const string ModbusUDPLengthAttributeName = "Length";
        public const string VariableAddressAttributeName = "VarAddress";
        public const string VariableTypeAttributeName = "VarType";
        public const string ScaleAttributeName = "Scale";
        public const string OffsetAttributeName = "Offset";
        public const string VariableAccessPropertyAttributeName = "AccessProperty";
    }

    /// <summary>
    /// 报警属性名称
    /// </summary>
    public static class AlarmConstant
    {
        public const string AlarmEnable = "AlarmEnable";
        public const string ArchiveEnable = "ArchiveEnable";
        public const string SetLimitEnable = "SetLimitEnable";
        public const string AlarmType = "AlarmType";
        public const string DiscreteAlarmType = "DiscreteAlarmType";
        public const string DiscreteAlarmPriority = "DiscreteAlarmPriority";
        public const string DiscreteAlarmNote = "DiscreteAlarmNote";
        public const string LoLoAlarmEnable = "LoLoAlarmEnable";
        public const string LoLoAlarmValue = "LoLoAlarmValue";
        public const string LoLoAlarmPriority = "LoLoAlarmPriority";
        public const string LoLoAlarmNote = "LoLoAlarmNote";
        public const string LowAlarmEnable = "LowAlarmEnable";
        public const string LowAlarmValue = "LowAlarmValue";
        public const string LowAlarmPriority = "LowAlarmPriority";
        public const string LowAlarmNote = "LowAlarmNote";
        public const string HighAlarmEnable = "HighAlarmEnable";
        public const string HighAlarmValue = "HighAlarmValue";
        public const string HighAlarmPriority = "HighAlarmPriority";
        public const string HighAlarmNote = "HighAlarmNote";
        public const string HiHiAlarmEnable = "HiHiAlarmEnable";
        public const string HiHiAlarmValue = "HiHiAlarmValue";
        public const string HiHiAlarmPriority = "HiHiAlarmPriority";
        public const string HiHiAlarmNote = "HiHiAlarmNote";
        public const string ArchivePeriod = "ArchivePeriod";
        public const string SetLimitMax = "SetLimitMax";
        public const string SetLimitMin = "SetLimitMin";
    }
}
