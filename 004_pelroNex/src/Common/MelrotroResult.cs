namespace pelroNex
{
    /// <summary>
    /// 操作结果
    /// </summary>
    public class MelrotroResult
    {
        public MelrotroResult()
        {
        }

        public MelrotroResult(int errorCode, string msg)
        {
            ErrorCode = errorCode;
            Message = msg;
        }

        public bool IsSuccess { get; set; }

        public string Message { get; set; }

        public int ErrorCode { get; set; }

        public static MelrotroResult CreateSuccessResult()
        {
            return new MelrotroResult { IsSuccess = true };
        }

        public static MelrotroResult CreateFailedResult()
        {
            return new MelrotroResult();
        }

        public static MelrotroResult<T> CreateSuccessResult<T>(T content)
        {
            return new MelrotroResult<T> { IsSuccess = true, Content = content };
        }

        public static MelrotroResult<T> CreateFailedResult<T>(MelrotroResult result)
        {
            return new MelrotroResult<T>(result.ErrorCode, result.Message);
        }
    }

    /// <summary>
    /// 带一个结果内容的操作结果
    /// </summary>
    public class MelrotroResult<T> : MelrotroResult
    {
        public MelrotroResult()
        {
        }

        public MelrotroResult(int errorCode, string msg) : base(errorCode, msg)
        {
        }

        public T Content { get; set; }
    }

    /// <summary>
    /// 带两个结果内容的操作结果
    /// </summary>
    public class MelrotroResult<T1, T2> : MelrotroResult
    {
        public T1 Content1 { get; set; }

        public T2 Content2 { get; set; }
    }
}
