/*
 * Writes messages through two named log4net loggers: "InfoLog" for info messages and "Error" for
 * errors with an exception. The logger is fetched on every call and writes only when that level is
 * enabled.
 */
using System;
using log4net;

namespace selrovo.cn.BMSPro
{
    public class LogHelper
    {
        public static void Info(String message)
        {
            ILog logger = LogManager.GetLogger("InfoLog");

            if (logger.IsInfoEnabled)
            {
                logger.Info(message);
            }

            logger = null;
        }

        public static void Error(String message, Exception ex)
        {
            ILog logger = LogManager.GetLogger("Error");

            if (logger.IsErrorEnabled)
            {
                logger.Error(message, ex);
            }

            logger = null;
        }
    }
}
