using selrovo.cn.BMSModels;

namespace selrovo.cn.BMSDAL
{
    /// <summary>
    /// 系统日志存储：属于更大程序的数据访问层，本源码中没有，只保留调用到的成员
    /// </summary>
    public class SysLogService
    {
        public void InsertSysLog(SysLog log)
        {
        }
    }
}
