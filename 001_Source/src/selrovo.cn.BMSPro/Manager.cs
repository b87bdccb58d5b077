/*
 * Handles a password prompt and runtime language switching for this form. button1_Click compares
 * the typed text with Intervening_Variable.pwd and, when the text is empty or does not match,
 * shows a Chinese or English dialog chosen by Intervening_Variable.IsChinese. LangEn and LangCh
 * set the shared language flag, save the choice to Settings\System.ini, switch the thread's UI
 * culture and reapply localized resources to every control through ApplyResource. label1_Click
 * opens a four-field input dialog with regex checks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

using selrovo.cn.BMSHelper;

namespace selrovo.cn.BMSPro
{
    public partial class Manager : Form
    {
        /// <summary>
        /// INI file under the application's startup folder; LangEn and LangCh record the chosen
        /// language here.
        /// </summary>
        string SystemPath = Application.StartupPath + @"\Settings\System.ini";
        /// <summary>
        /// Resources tied to the Manager type; ApplyResource looks up each control's entries by the
        /// control's Name.
        /// </summary>
        System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(Manager));

        public Manager()
        {
            InitializeComponent();
        }

        private void Manager_Load(object sender, EventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
            string pwd = textBox1.Text;
            // Null or empty text takes the "cannot be empty" branch. String.Equals compares
            // ordinally and case-sensitively.
            if (pwd != null && pwd.Length > 0)
            {
                if (pwd.Equals(Intervening_Variable.pwd))
                {
                   
                    
                }
                else
                {
                    if (Intervening_Variable.IsChinese)
                    {
                        HZH_Controls.Forms.FrmDialog.ShowDialog(this, "密码不匹配.", "提示");
                    }
                    else
                    {
                        HZH_Controls.Forms.FrmDialog.ShowDialog(this, "Password mismatch.", "提示");
                    }
                }
            }
            else
            {
                if (Intervening_Variable.IsChinese)
                {
                    HZH_Controls.Forms.FrmDialog.ShowDialog(this, "密码不能为空.", "提示");
                }
                else
                {
                    HZH_Controls.Forms.FrmDialog.ShowDialog(this, "Password cannot be empty.", "提示");
                }
            }
        }
    

        /// <summary>
        /// 英文转换
        /// </summary>
        public void LangEn()
        {
            // The setter also writes CommonMethods.myLang, so all code reading IsChinese sees the
            // switch.
            Intervening_Variable.IsChinese = false;
            IniConfigHelper.WriteIniData("当前语言", "语言名称", "英文", SystemPath);
            // The UI culture must be set before ApplyResource, because ApplyResources without a
            // culture argument reads CurrentUICulture.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");

            ApplyResource(this);

        }

        /// <summary>
        /// 中文转换
        /// </summary>
        public void LangCh()
        {
            Intervening_Variable.IsChinese = true;
            IniConfigHelper.WriteIniData("当前语言", "语言名称", "中文", SystemPath);

            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-CN");
            ApplyResource(this);

        }


        private void ApplyResource(Control control)
        {
            try
            {
                foreach (Control childControl in control.Controls)
                {   
                    // A DataGridView gets only its columns localized, each by its column Name; the
                    // grid control itself is not passed to ApplyResources.
                    DataGridView d = childControl as DataGridView;
                    if (d != null)
                    {
                        //转换列头
                        for (int i = 0; i < d.ColumnCount; i++)
                        {
                            resources.ApplyResources(d.Columns[i],d.Columns[i].Name);
                        }
                    }
                    else if (childControl.HasChildren)
                    {
                        // A container is localized first and then walked recursively, so nested
                        // controls at any depth are reached.
                        resources.ApplyResources(childControl, childControl.Name);
                        ApplyResource(childControl);
                    }
                    else
                    {
                        resources.ApplyResources(childControl, childControl.Name);
                    }
                }
                // this is always the form, so every recursive call also resumes layout and
                // reapplies the form's own "$this" entry. Any exception stops the walk where it
                // occurred and is ignored.
                this.ResumeLayout(false);
                this.PerformLayout();
                resources.ApplyResources(this, "$this");
            }
            catch (Exception)
            {
            }
        }

        private void label1_Click(object sender, EventArgs e)
        {

            // The dictionaries are keyed by field labels, so each key must match a label in the
            // names array exactly. The phone field must match ^1\d{10}$ (a 1 followed by ten
            // digits), and the ID field ^\d{18}$.
            HZH_Controls.Forms.FrmInputs frm_manager = new HZH_Controls.Forms.FrmInputs("动态多输入窗体测试",
                new[] { "姓名", "电话", "身份证号", "住址" },
                new Dictionary<string, HZH_Controls.TextInputType>() { { "电话", HZH_Controls.TextInputType.NumAndDotAndEnglish }, { "身份证号", HZH_Controls.TextInputType.NumAndDotAndEnglish } },
                new Dictionary<string, string>() { { "电话", @"^1\d{10}$" }, { "身份证号", @"^\d{18}$" } },
                new Dictionary<string, HZH_Controls.Controls.KeyBoardType>() { { "电话", HZH_Controls.Controls.KeyBoardType.Num }, { "身份证号", HZH_Controls.Controls.KeyBoardType.Num } },
                new List<string>() { "姓名", "电话", "身份证号" }, null);

            frm_manager.ShowDialog(this);
        }
    }
}
