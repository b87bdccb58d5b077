using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace selrovo.cn.BMSPro
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            MonoCaptionTextColor();
            Application.Run(new BmsTabar());
        }

        /// <summary>
        /// 界面上的文字标签用 SystemColors.ActiveCaptionText（Windows 10 为黑色），
        /// Mono 中它是白色，在白底面板上看不见：在 Mono 下把它设为黑色。
        /// </summary>
        private static void MonoCaptionTextColor()
        {
            if (Type.GetType("Mono.Runtime") == null)
            {
                return;
            }
            BindingFlags flags = BindingFlags.Static | BindingFlags.NonPublic;
            Type table = typeof(Color).Assembly.GetType("System.Drawing.KnownColorTable");
            table?.GetMethod("EnsureColorTable", flags)?.Invoke(null, null);
            int[] colors = table?.GetField("s_colorTable", flags)?.GetValue(null) as int[];
            if (colors != null)
            {
                colors[(int)KnownColor.ActiveCaptionText] = Color.Black.ToArgb();
            }
        }
    }
}
