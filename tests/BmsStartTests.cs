using System.IO;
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
        public static BmsTabar Start()
        {
            string dir = Path.Combine(Application.StartupPath, "Settings");
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Settings", "Settings.xml"), Path.Combine(dir, "Settings.xml"), true);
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
        }
    }
}
