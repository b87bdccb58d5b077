using System;
using System.ComponentModel;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using selrovo.cn.BMSModels;

namespace selrovo.cn.BMSPro
{
    /// <summary>
    /// 通信设置：串口 / CAN / RS485
    /// </summary>
    public partial class FrmCommSet : Form
    {
        public SaveDefaultSettingDelegate SaveDefaultSetting;
        public SaveDefaultSettingDelegate SaveDefaultCanSetting;
        private CommSet set;
        ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmCommSet));

        //设备类型，顺序同 BmsMain.kDeviceType
        private static readonly string[] DeviceNames = {
            "USBCAN1", "USBCAN2", "PCIECANFD-200U", "USBCANFD-200U", "USBCANFD-100U", "USBCANFD-400U",
            "USBCAN-I", "USBCAN-II", "USBCAN-II+", "USBCAN-4E-U", "CANFDCOM-100IE", "CANFDCOM-400IE", "CANFDCOM-800U",
            "iCANFD-40R", "iCANFD-800U", "PCIECANFD-400UT", "PCIECANFD-80UT", "USBCANFD-80UT",
            "ZCANPRO USBCANFD-800U", "ZCANPRO USBCANFD-400U", "ZCANPRO USBCANFD-200U 2CH", "ZCANPRO USBCANFD-100U 2CH",
            "ZCANPRO CANFDCOM-800U", "ZCANPRO CANFDCOM-400U", "USBCAN-4E-DTU" };

        //CAN 波特率，顺序同 BmsMain.kBaudrate
        private static readonly string[] CanRates = { "1Mbps", "800kbps", "500kbps", "250kbps", "125kbps", "100kbps", "50kbps", "20kbps", "10kbps", "5kbps" };

        public FrmCommSet(CommSet set)
        {
            InitializeComponent();
            this.set = set;
            cmbPortName.Items.AddRange(SerialPort.GetPortNames());
            cmbBaudRate.Items.AddRange(new object[] { "1200", "2400", "4800", "9600", "19200", "38400", "57600", "115200" });
            cmbDeviceType.Items.AddRange(DeviceNames);
            cmbCanRate.Items.AddRange(CanRates);
            cmbType.SelectedIndex = set.Type >= 1 && set.Type <= 3 ? set.Type - 1 : 0;
            cmbPortName.Text = set.PortName;
            cmbBaudRate.Text = set.BaudRate.ToString();
            numDevAdd.Value = set.DevAdd;
            numSleepTime.Value = set.SleepTime;
            cmbDeviceType.SelectedIndex = set.DeviceTye;
            numDeviceIndex.Value = set.IndexTye;
            cmbCanRate.SelectedIndex = set.CanRate;
            numCanChannel.Value = set.CanChannel;
            cmbWorkMode.SelectedIndex = set.CanWorkMode;
            cmbDataType.SelectedIndex = set.CanDataTyte;
            cmbDataFormat.SelectedIndex = set.CanDataFormat;
        }

        private void cmbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            grpCan.Enabled = cmbType.SelectedIndex == 1;
            grpSerial.Enabled = !grpCan.Enabled;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            int baudRate;
            if (!int.TryParse(cmbBaudRate.Text, out baudRate))
            {
                MessageBox.Show(Intervening_Variable.IsChinese ? "波特率错误" : "Invalid baud rate");
                return;
            }
            CommSet sets = new CommSet
            {
                Type = cmbType.SelectedIndex + 1,
                PortName = cmbPortName.Text,
                BaudRate = baudRate,
                DevAdd = (int)numDevAdd.Value,
                SleepTime = (int)numSleepTime.Value,
                DeviceTye = cmbDeviceType.SelectedIndex,
                IndexTye = (int)numDeviceIndex.Value,
                CanRate = cmbCanRate.SelectedIndex,
                CanChannel = (int)numCanChannel.Value,
                CanWorkMode = cmbWorkMode.SelectedIndex,
                CanDataTyte = cmbDataType.SelectedIndex,
                CanDataFormat = cmbDataFormat.SelectedIndex,
                LugType = set.LugType,
                pwd = set.pwd
            };
            if (sets.Type == 2)
            {
                SaveDefaultCanSetting?.Invoke(sets);
            }
            else
            {
                SaveDefaultSetting?.Invoke(sets);
            }
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// 中文转换
        /// </summary>
        public void LangCh()
        {
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-CN");
            ApplyResource(this);
        }

        /// <summary>
        /// 英文转换
        /// </summary>
        public void LangEn()
        {
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            ApplyResource(this);
        }

        private void ApplyResource(Control control)
        {
            foreach (Control c in control.Controls)
            {
                resources.ApplyResources(c, c.Name);
                ApplyResource(c);
            }
            if (control == this)
            {
                resources.ApplyResources(this, "$this");
            }
        }
    }
}
