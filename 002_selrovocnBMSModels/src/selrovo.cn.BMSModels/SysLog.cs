/*
 * Holds one system log entry, with its time, message, state and type all stored as plain strings.
 */
namespace selrovo.cn.BMSModels
{
    public class SysLog
    {
        /// <summary>
        /// 时间
        /// </summary>
        public string LogTime { get; set; }

        /// <summary>
        /// 信息
        /// </summary>
        public string LogInfo { get; set; }

        public string LogState { get; set; }

        public string LogType { get; set; }
    }
}
