using System.Drawing;

namespace selrovo.cn.BMSPro.Properties
{
    /// <summary>
    /// 图片资源：原图片文件缺失，均为空白占位图
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Blank()
        {
            return new Bitmap(24, 24);
        }

        internal static Bitmap lgs => Blank();
        internal static Bitmap qu => Blank();
        internal static Bitmap hgc => Blank();
        internal static Bitmap hls => Blank();
        internal static Bitmap hcs => Blank();
        internal static Bitmap hsczz => Blank();
        internal static Bitmap hsj => Blank();
        internal static Bitmap dsg2 => Blank();
        internal static Bitmap rl1 => Blank();
        internal static Bitmap soc => Blank();
        internal static Bitmap chg2 => Blank();
        internal static Bitmap SOH02 => Blank();
        internal static Bitmap soc2 => Blank();
        internal static Bitmap dianliu => Blank();
        internal static Bitmap zongdianya => Blank();
        internal static Bitmap sx => Blank();
        internal static Bitmap dianl1 => Blank();
        internal static Bitmap dianl2 => Blank();
        internal static Bitmap tx1 => Blank();
        internal static Bitmap tx2 => Blank();
        internal static Bitmap anj1 => Blank();
        internal static Bitmap anj2 => Blank();
        internal static Bitmap ble1 => Blank();
        internal static Bitmap ble2 => Blank();
        internal static Bitmap yaos1 => Blank();
        internal static Bitmap jgs => Blank();
    }
}
