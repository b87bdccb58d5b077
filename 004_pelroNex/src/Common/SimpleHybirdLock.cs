using System.Threading;

namespace pelroNex.Common
{
    /// <summary>
    /// 简单互斥锁
    /// </summary>
    public class SimpleHybirdLock
    {
        private readonly object sync = new object();

        public void Enter()
        {
            Monitor.Enter(sync);
        }

        public void Leave()
        {
            Monitor.Exit(sync);
        }
    }
}
