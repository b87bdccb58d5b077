using System.Configuration;

namespace selrovo.cn.BMSPro.Properties
{
    /// <summary>
    /// 用户设置（默认值见各项的 DefaultSettingValue；保存到用户配置）
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Mono 保存时把未改动的字符串设置写成空值，这里先把每个值重新赋一遍
        /// </summary>
        public override void Save()
        {
            foreach (SettingsPropertyValue value in PropertyValues)
            {
                value.PropertyValue = value.PropertyValue;
            }
            base.Save();
        }

        [UserScopedSetting]
        [DefaultSettingValue("/dev/ttyUSB0")]
        public string PortName
        {
            get { return (string)this["PortName"]; }
            set { this["PortName"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("9600")]
        public string BaudRate
        {
            get { return (string)this["BaudRate"]; }
            set { this["BaudRate"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public string DevAddress
        {
            get { return (string)this["DevAddress"]; }
            set { this["DevAddress"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("700")]
        public string SleepTime
        {
            get { return (string)this["SleepTime"]; }
            set { this["SleepTime"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string StorePath
        {
            get { return (string)this["StorePath"]; }
            set { this["StorePath"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public string UseDefault
        {
            get { return (string)this["UseDefault"]; }
            set { this["UseDefault"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public string StoreTime
        {
            get { return (string)this["StoreTime"]; }
            set { this["StoreTime"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Pwd
        {
            get { return (string)this["Pwd"]; }
            set { this["Pwd"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("2")]
        public int CanRate
        {
            get { return (int)this["CanRate"]; }
            set { this["CanRate"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int CanChannel
        {
            get { return (int)this["CanChannel"]; }
            set { this["CanChannel"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int CanDataTyte
        {
            get { return (int)this["CanDataTyte"]; }
            set { this["CanDataTyte"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int CanWorkMode
        {
            get { return (int)this["CanWorkMode"]; }
            set { this["CanWorkMode"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int CanDataFormat
        {
            get { return (int)this["CanDataFormat"]; }
            set { this["CanDataFormat"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int DeviceTye
        {
            get { return (int)this["DeviceTye"]; }
            set { this["DeviceTye"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int IndexTye
        {
            get { return (int)this["IndexTye"]; }
            set { this["IndexTye"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("1")]
        public int Type
        {
            get { return (int)this["Type"]; }
            set { this["Type"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int LugTye
        {
            get { return (int)this["LugTye"]; }
            set { this["LugTye"] = value; }
        }
    }
}
