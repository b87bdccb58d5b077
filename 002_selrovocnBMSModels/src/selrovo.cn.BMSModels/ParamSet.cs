namespace selrovo.cn.BMSModels
{
    /// <summary>
    /// VarValue is held as a string whatever the parameter's type, so readers must parse it.
    /// </summary>
    public class ParamSet
    {
        /// <summary>
        /// 参数名称
        /// </summary>
        public string VarName { get; set; }

        /// <summary>
        /// 参数描述
        /// </summary>
        public string VarDesc { get; set; }

        /// <summary>
        /// 参数值
        /// </summary>
        public string VarValue { get; set; }
    }
}
