namespace lanvoTra
{
    /// <summary>
    /// 变量默认值与属性列表的文字 (值即名称; Scale 默认 "1", 地址和偏移默认 "0")
    /// </summary>
    public static class Diagnostic
    {
        public const string Node变量 = "Node变量";
        public const string 这是一个模拟的XXX变量 = "这是一个模拟的XXX变量";
        public const string IDP1_R1起始地址1 = "0";
        public const string 读写变量 = "读写变量";
        public const string 虚拟通讯 = "虚拟通讯";
        public const string None = "1";
        public const string Modbus虚拟地址 = "Modbus虚拟地址";
        public const string 变量类型 = "变量类型";
        public const string 比例系数 = "比例系数";
        public const string 偏移量 = "偏移量";
        public const string 读写 = "读写";
        public const string Value值 = "Value值";
        public const string 是否允许报警 = "是否允许报警";
        public const string 启用报警 = "启用报警";
        public const string 禁止报警 = "禁止报警";
        public const string 报警类型设置 = "报警类型设置";
        public const string 限值报警 = "限值报警";
        public const string 离散报警 = "离散报警";
        public const string 离散报警方式 = "离散报警方式";
        public const string 状态1次发报警 = "状态1次发报警";
        public const string 状态改变都报警 = "状态改变都报警";
        public const string 离散报警优先级 = "离散报警优先级";
        public const string 离散报警备注 = "离散报警备注";
        public const string 低低报警 = "低低报警";
        public const string 低低报警Value = "低低报警Value";
        public const string 低低报警优先级 = "低低报警优先级";
        public const string 低低报警备注 = "低低报警备注";
        public const string 低限报警 = "低限报警";
        public const string 低限报警Value = "低限报警Value";
        public const string 低限报警优先级 = "低限报警优先级";
        public const string 低限报警备注 = "低限报警备注";
        public const string 高限报警 = "高限报警";
        public const string 高限报警Value = "高限报警Value";
        public const string 高限报警优先级 = "高限报警优先级";
        public const string 高限报警备注 = "高限报警备注";
        public const string 高高报警 = "高高报警";
        public const string 高高报警Value = "高高报警Value";
        public const string 高高报警优先级 = "高高报警优先级";
        public const string 高高报警备注 = "高高报警备注";
        public const string 是否进行归档 = "是否进行归档";
        public const string 归档周期 = "归档周期";
        public const string 小时 = "小时";
        public const string 分钟 = "分钟";
        public const string 秒 = "秒";
        public const string 是否设定限值 = "是否设定限值";
        public const string 限值上限 = "限值上限";
        public const string 限值下限 = "限值下限";
    }
}
