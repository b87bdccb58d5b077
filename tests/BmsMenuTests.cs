using System.IO;
using System.Linq;
using System.Windows.Forms;
using Devices;
using HZH_Controls.Forms;
using selrovo.cn.BMSPro;
using Xunit;
using Settings = selrovo.cn.BMSPro.Properties.Settings;

namespace Tests
{
    [Collection("BmsApp")]
    public class BmsMenuTests
    {
        [Fact]
        public void CommSetSavesThePortAndReconnects()
        {
            string oldPort = new Settings().PortName;
            using (Pty pty = new Pty())
            {
                BmsTabar tabar = BmsApp.Start();
                Intervening_Variable.timer1.Stop();
                try
                {
                    using (BmsApp.WhenShown<FrmCommSet>(frm =>
                    {
                        BmsApp.Find<ComboBox>(frm, "cmbType").SelectedIndex = 0;
                        BmsApp.Find<ComboBox>(frm, "cmbPortName").Text = pty.SlaveName;
                        BmsApp.Find<Button>(frm, "btnSave").PerformClick();
                    }))
                    {
                        BmsApp.Menu(tabar, "tsm_CommSet").PerformClick();
                    }

                    Assert.Equal(pty.SlaveName, new Settings().PortName);
                    Assert.Equal(pty.SlaveName, Intervening_Variable.com_serialport.PortName);
                    byte[] request = Intervening_Variable.getParmas(0x1D);
                    Intervening_Variable.com_serialport.Write(request, 0, request.Length);
                    byte[] buf = new byte[16];
                    Assert.Equal(request, buf.Take(pty.Read(buf, 2000)).ToArray());
                }
                finally
                {
                    BmsApp.Close(tabar);
                    Settings settings = new Settings();
                    settings.PortName = oldPort;
                    settings.Save();
                }
            }
        }

        [Theory]
        [InlineData("", "密码不能为空.")]
        [InlineData("1234", "密码不匹配.")]
        [InlineData("6688", null)]
        public void PasswordCheckAnswersEmptyWrongAndStoredPassword(string password, string message)
        {
            CommonMethods.myLang = Language.Chinese;
            Intervening_Variable.pwd = "6688";
            string shown = null;
            using (Manager manager = new Manager())
            using (BmsApp.WhenShown<FrmDialog>(dialog => shown = dialog.Controls.OfType<Label>().First().Text))
            {
                manager.Show();
                BmsApp.Find<TextBox>(manager, "textBox1").Text = password;
                BmsApp.Find<Button>(manager, "button1").PerformClick();
            }
            Assert.Equal(message, shown);
        }

        [Fact]
        public void EnglishIsSavedAndTheNextStartIsEnglish()
        {
            BmsTabar tabar = BmsApp.Start();
            Intervening_Variable.mianForm.setLug(1);
            BmsApp.Close(tabar);
            Assert.Equal(1, new Settings().LugTye);

            tabar = BmsApp.Start();
            try
            {
                Assert.False(Intervening_Variable.IsChinese);
                Assert.Equal(Language.English, CommonMethods.myLang);
                Assert.Equal("Communication(&W)", BmsApp.Menu(tabar, "tsm_CommSet").Text);
                Assert.Equal("Total voltage", BmsApp.Find<Label>(Intervening_Variable.bmsMain, "label1").Text);
                Assert.Contains("语言名称=英文", File.ReadAllText(Path.Combine(Application.StartupPath, "Settings", "System.ini")));
            }
            finally
            {
                Intervening_Variable.mianForm.setLug(0);
                BmsApp.Close(tabar);
            }
            Assert.Equal(0, new Settings().LugTye);
        }
    }
}
