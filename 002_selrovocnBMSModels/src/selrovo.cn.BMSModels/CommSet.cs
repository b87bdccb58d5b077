namespace selrovo.cn.BMSModels
{
    /// <summary>
    /// Plain settings holder with no checks: ints start at 0 and strings at null until assigned.
    /// Serial and CAN values sit side by side, and BaudRate and CanRate are separate fields even
    /// though both carry the same label.
    /// </summary>
    public class CommSet
    {
        /// <summary>
        /// 串口名称
        /// </summary>
        public string PortName { get; set; }

        /// <summary>
        /// 波特率
        /// </summary>
        public int BaudRate { get; set; }

        /// <summary>
        /// 设备地址
        /// </summary>
        public int DevAdd { get; set; }

        /// <summary>
        /// 睡眠时间
        /// </summary>
        public int SleepTime { get; set; }

        /// <summary>
        /// 波特率
        /// </summary>
        public int CanRate { get; set; }

        /// <summary>
        /// 通道
        /// </summary>
        public int CanChannel { get; set; }

        public int CanDataTyte { get; set; }

        /// <summary>
        /// 工作模式
        /// </summary>
        public int CanWorkMode { get; set; }

        /// <summary>
        /// 通讯帧格式
        /// </summary>
        public int CanDataFormat { get; set; }

        /// <summary>
        /// 设备类型
        /// </summary>
        public int DeviceTye { get; set; }

        /// <summary>
        /// 索引类型
        /// </summary>
        public int IndexTye { get; set; }

        /// <summary>
        /// 类型(TCP/Serial)
        /// </summary>
        public int Type { get; set; }
        
        public int LugType { get; set; }
        public string pwd { get; set; }
    }
}
