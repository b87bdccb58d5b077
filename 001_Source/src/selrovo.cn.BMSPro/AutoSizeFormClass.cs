using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace selrovo.cn.BMSPro
{
    /// <summary>
    /// 记录窗体及控件的初始大小，窗体大小改变时按比例缩放
    /// </summary>
    public class AutoSizeFormClass
    {
        private Size oldSize;
        private readonly Dictionary<Control, Rectangle> oldBounds = new Dictionary<Control, Rectangle>();

        public void controllInitializeSize(Control mForm)
        {
            oldSize = mForm.ClientSize;
            oldBounds.Clear();
            AddControl(mForm);
        }

        private void AddControl(Control ctl)
        {
            foreach (Control c in ctl.Controls)
            {
                oldBounds[c] = c.Bounds;
                AddControl(c);
            }
        }

        public void controlAutoSize(Control mForm)
        {
            if (oldSize.Width == 0 || oldSize.Height == 0)
            {
                return;
            }
            float wScale = (float)mForm.ClientSize.Width / oldSize.Width;
            float hScale = (float)mForm.ClientSize.Height / oldSize.Height;
            foreach (KeyValuePair<Control, Rectangle> kv in oldBounds)
            {
                Rectangle r = kv.Value;
                kv.Key.Bounds = new Rectangle((int)(r.X * wScale), (int)(r.Y * hScale), (int)(r.Width * wScale), (int)(r.Height * hScale));
            }
        }
    }

    /// <summary>
    /// 控件自适应注册（窗体布局由 AutoSizeFormClass 负责，这里无需处理）
    /// </summary>
    public static class AutoControlSize
    {
        public static void RegisterFormControl(Form form)
        {
        }
    }
}
