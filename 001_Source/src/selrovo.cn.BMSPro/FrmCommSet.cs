using System.Windows.Forms;
using selrovo.cn.BMSModels;

namespace selrovo.cn.BMSPro
{
    public partial class FrmCommSet : Form
    {
        public SaveDefaultSettingDelegate SaveDefaultSetting;
        public SaveDefaultSettingDelegate SaveDefaultCanSetting;
        private CommSet set;

        public FrmCommSet(CommSet set)
        {
            this.set = set;
        }

        public void LangCh()
        {
        }

        public void LangEn()
        {
        }
    }
}
