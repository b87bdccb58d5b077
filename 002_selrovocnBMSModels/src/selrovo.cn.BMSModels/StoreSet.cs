namespace selrovo.cn.BMSModels
{
    /// <summary>
    /// No validation here: StorePath stays null and StoreTime zero until assigned.
    /// </summary>
    public class StoreSet
    {
        /// <summary>
        /// 存储路径
        /// </summary>
        public string StorePath { get; set; }

        /// <summary>
        /// 是否默认
        /// </summary>
        public bool UseDefault { get; set; }

        /// <summary>
        /// 存储间隔
        /// </summary>
        public int StoreTime { get; set; }
    }
}
