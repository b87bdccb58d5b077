using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using selrovo.cn.BMSPro;
using Xunit;

namespace Tests
{
    [Collection("BmsApp")]
    public class BmsStartTests
    {
        [Fact]
        public void StartCreatesBmsTabarWithTheMonitorAndLoadsSettingsXml()
        {
            BmsTabar tabar = BmsApp.Start();
            try
            {
                Assert.NotNull(Intervening_Variable.bmsMain);
                Assert.True(Intervening_Variable.bmsMain.Visible);
                Assert.Single(CommonMethods.ModbusRTUList);
                Assert.NotNull(Intervening_Variable.timer1);
                Assert.Equal("6688", Intervening_Variable.pwd);
            }
            finally
            {
                BmsApp.Close(tabar);
            }
        }
    }

    /// <summary>Starts BMS Pro's main window the way Program.Main does, and closes it without the exit path (which ends the process).</summary>
    public static class BmsApp
    {
        /// <summary>
        /// The program reads Settings\Settings.xml beside its exe (Application.StartupPath); under the test host that
        /// is the host's folder, so the built Settings.xml is copied there first.
        /// </summary>
        private static CultureInfo uiCulture;

        public static BmsTabar Start()
        {
            uiCulture = Thread.CurrentThread.CurrentUICulture;
            string dir = Path.Combine(Application.StartupPath, "Settings");
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Settings", "Settings.xml"), Path.Combine(dir, "Settings.xml"), true);
            Intervening_Variable.com_serialport = null; // a fresh start: no port left open by an earlier test
            BmsTabar tabar = new BmsTabar();
            tabar.Show();
            return tabar;
        }

        public static void Close(BmsTabar tabar)
        {
            Intervening_Variable.timer1?.Stop();
            Intervening_Variable.com_serialport?.Close();
            Intervening_Variable.com_serialport = null;
            tabar.Dispose();
            Intervening_Variable.bmsMain = null;
            Intervening_Variable.mianForm = null;
            CommonMethods.ModbusRTUList.Clear();
            Thread.CurrentThread.CurrentUICulture = uiCulture;
        }

        public static ToolStripItem Menu(BmsTabar tabar, string name)
        {
            return tabar.Controls.OfType<MenuStrip>().First().Items.OfType<ToolStripMenuItem>()
                .SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()).First(i => i.Name == name);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        /// <summary>Runs act on the first shown form of type T (e.g. a modal dialog) from this thread's message loop, then closes it.</summary>
        public static System.Windows.Forms.Timer WhenShown<T>(Action<T> act) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    timer.Stop();
                    try
                    {
                        act(form);
                    }
                    finally
                    {
                        form.Close();
                    }
                }
            };
            timer.Start();
            return timer;
        }
    }
}
