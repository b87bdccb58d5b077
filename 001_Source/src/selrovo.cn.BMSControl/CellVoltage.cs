using System.Drawing;
using System.Windows.Forms;
using selrovo.cn.BMSPro;

namespace selrovo.cn.BMSControl
{
    /// <summary>
    /// 单体电芯电压显示块：编号 + 电压，最高/最低电压着色
    /// </summary>
    public class CellVoltage : UserControl
    {
        private readonly Label lblIndex = new Label { Dock = DockStyle.Top, Height = 18, TextAlign = ContentAlignment.MiddleCenter };
        private readonly Label lblValue = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
        private int index;
        private int cellVolColor;
        private Language myLang = Language.Chinese;

        public CellVoltage()
        {
            BorderStyle = BorderStyle.FixedSingle;
            BackColor = Color.White;
            Controls.Add(lblValue);
            Controls.Add(lblIndex);
            CellVolValue = "0";
        }

        /// <summary>
        /// 电芯编号（从 1 开始）
        /// </summary>
        public int Index
        {
            get { return index; }
            set { index = value; ShowIndex(); }
        }

        /// <summary>
        /// 电压（V）
        /// </summary>
        public string CellVolValue
        {
            get { return lblValue.Text.Replace(" V", ""); }
            set { lblValue.Text = value + " V"; }
        }

        /// <summary>
        /// 0 正常，1 最高，2 最低
        /// </summary>
        public int CellVolColor
        {
            get { return cellVolColor; }
            set
            {
                cellVolColor = value;
                lblValue.ForeColor = value == 1 ? Color.FromArgb(252, 97, 84) : value == 2 ? Color.RoyalBlue : Color.FromArgb(144, 195, 36);
            }
        }

        public Language MyLang
        {
            get { return myLang; }
            set { myLang = value; ShowIndex(); }
        }

        private void ShowIndex()
        {
            lblIndex.Text = (myLang == Language.Chinese ? "电芯" : "Cell") + index;
        }
    }

    /// <summary>
    /// 电芯区的进度控件（程序未使用其成员）
    /// </summary>
    public class UserProgress : UserControl
    {
    }
}
