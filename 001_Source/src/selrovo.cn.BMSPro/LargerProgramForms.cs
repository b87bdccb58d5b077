using System.Windows.Forms;
using selrovo.cn.BMSModels;

// 更大程序的界面：本源码中没有这些窗体，这里只写出调用到的成员，不编造内容。
namespace selrovo.cn.BMSPro
{
    public class FrmProtect : Form
    {
        public FormChangeDelegate FormChange;
        public void SetData() { }
        public void LangCh() { }
        public void LangEn() { }
    }

    public class FrmUpdate : Form
    {
        public FormChangeDelegate FormChange;
        public void LangCh() { }
        public void LangEn() { }
    }

    public class FrmCalibration : Form
    {
        public FormChangeDelegate FormChange;
    }

    public class FrmHardware : Form
    {
        public FormChangeDelegate FormChange;
    }

    public class NewHistoryForm : Form
    {
        public void LangCh() { }
        public void LangEn() { }
    }

    public class FrmStoreSet : Form
    {
        public StoreSet set;
        public SaveStoreSettingDelegate SaveDefaultSetting;
        public FrmStoreSet(StoreSet set) { this.set = set; }
    }

    public class BmsParamter : Form { }
    public class MotorForm : Form { }
    public class FrmSysLog : Form { }
    public class PramentSetData : Form { }
    public class ExtendForm : Form { }
    public class HisToryRecordForm : Form { }
    public class BmsState : Form { }
    public class BmsProduct : Form { }
    public class BmsHistory : Form { }
    public class BmsPrejectSetting : Form { }
}
