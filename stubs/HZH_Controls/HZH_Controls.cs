// Stand-in for HZH_Controls (the HZH WinForms control library, not on NuGet):
// only the types and members BMS Pro calls, in the library's namespaces.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using HZH_Controls.Controls;

namespace HZH_Controls
{
    public enum TextInputType { NotControl, Number, NumAndDotAndEnglish }
}

namespace HZH_Controls.Controls
{
    public enum KeyBoardType { Null, Num }

    /// <summary>Progress line, Value 0-100.</summary>
    public class UCProcessLine : UserControl
    {
        private int value;

        public int Value
        {
            get { return value; }
            set { this.value = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.FillRectangle(Brushes.LightGray, ClientRectangle);
            e.Graphics.FillRectangle(Brushes.MediumSeaGreen, 0, 0, Width * value / 100, Height);
        }
    }
}

namespace HZH_Controls.Forms
{
    /// <summary>Modal message dialog with an OK button.</summary>
    public class FrmDialog : Form
    {
        private readonly Label lblMsg = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        private FrmDialog(string strMessage, string strTitle)
        {
            Text = strTitle;
            lblMsg.Text = strMessage;
            ClientSize = new Size(300, 120);
            StartPosition = FormStartPosition.CenterParent;
            Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(lblMsg);
            Controls.Add(ok);
            AcceptButton = ok;
        }

        public static DialogResult ShowDialog(IWin32Window owner, string strMessage, string strTitle)
        {
            using (FrmDialog frm = new FrmDialog(strMessage, strTitle))
            {
                return frm.ShowDialog(owner);
            }
        }
    }

    /// <summary>Form with one labelled text box per name.</summary>
    public class FrmInputs : Form
    {
        public FrmInputs(string strTitle, string[] inPutLabels, Dictionary<string, TextInputType> inTypes = null,
            Dictionary<string, string> regexs = null, Dictionary<string, KeyBoardType> keyBoards = null,
            List<string> lstMustInput = null, Dictionary<string, string> defaultValues = null)
        {
            Text = strTitle;
            ClientSize = new Size(320, 40 + 30 * inPutLabels.Length);
            for (int i = 0; i < inPutLabels.Length; i++)
            {
                Controls.Add(new Label { Text = inPutLabels[i], Location = new Point(10, 13 + 30 * i), AutoSize = true });
                Controls.Add(new TextBox { Location = new Point(100, 10 + 30 * i), Width = 200 });
            }
        }
    }
}
