using selrovo.cn.BMSModels;

namespace selrovo.cn.BMSPro
{
    public enum Language
    {
        Chinese,
        English
    }

    public enum FormName
    {
        保护参数,
        校准参数,
        硬件参数,
        固件更新
    }

    /// <summary>
    /// CAN 收到一帧完整 BMS 数据
    /// </summary>
    public delegate void CanHomeDelegate(byte[] data);

    /// <summary>
    /// 保存通讯配置
    /// </summary>
    public delegate void SaveDefaultSettingDelegate(CommSet set);

    /// <summary>
    /// 保存存储配置
    /// </summary>
    public delegate void SaveStoreSettingDelegate(StoreSet set);

    /// <summary>
    /// 子窗体进入/离开
    /// </summary>
    public delegate void FormChangeDelegate(FormName formName, bool isEnter);
}
