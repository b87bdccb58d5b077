/*
 * Runs the main borderless window of the BMS tool. It has a custom title bar, a language menu and
 * a column of side buttons, and each button shows one child form inside panel_workare. A child
 * form is created on its first visit and kept in a static field of Intervening_Variable, so later
 * clicks reuse the same instance. Each child is embedded as a non-top-level control that fills the
 * panel and is brought to the front on every visit. The language comes from a saved setting in the
 * constructor and is applied in Load. Switching it from the menu saves the choice and restarts the
 * process.
 */
using selrovo.cn.BMSControl;
using selrovo.cn.BMSModels;

namespace selrovo.cn.BMSPro {

    /// <summary>
    /// Main host form. The constructor must run before Load, because Load depends on the language
    /// flag and the panels the constructor prepares.
    /// </summary>
    public class BmsTabar : System.Windows.Forms.Form {
        private System.Windows.Forms.Panel titleBar;
        private System.Windows.Forms.Button imgButton;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Label icon;
        private System.Windows.Forms.Label title;
        /// <summary>
        /// Public aliases for four designer buttons, assigned in the constructor after
        /// InitializeComponent has created them, so code holding this form can reach those buttons.
        /// </summary>
        public System.Windows.Forms.Button shengchangzhizao, canshushezhi, gongchengshezhi, lishijilu;

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem tsm_Restart;
        private System.Windows.Forms.ToolStripMenuItem tsm_Exit;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem tsm_CommSet;
        private System.Windows.Forms.ToolStripMenuItem tsm_StoreSet;
        private System.Windows.Forms.ToolStripMenuItem tsm_RegSet;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem10;
        private System.Windows.Forms.ToolStripMenuItem tsm_RecordStart;
        private System.Windows.Forms.ToolStripMenuItem tsm_RecordStop;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem tsm_Chinese;
        private System.Windows.Forms.ToolStripMenuItem tsm_English;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem13;
        private System.Windows.Forms.ToolStripMenuItem tsm_Help;
        private System.Windows.Forms.ToolStripMenuItem tsm_About;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel_workare;

        private bool isDragging = false;
        private bool IsOne = true;
        private bool IsOneLug = true;
        private System.Drawing.Point dragCursorPoint;
        private System.Drawing.Point dragFormPoint;
        /// <summary>
        /// Cursor position, relative to the title bar, at the moment the left button was pressed.
        /// mouseMove_Click moves the form by the cursor's distance from this point.
        /// </summary>
        private System.Drawing.Point mouseDownPoint;
        /// <summary>
        /// Path of the INI file that Load and both language menu handlers write the current
        /// language name into. It is built from the executable's folder.
        /// </summary>
        string SystemPath = System.Windows.Forms.Application.StartupPath + "\\Settings\\System.ini";
        /// <summary>
        /// Resource manager over this form's resources. ApplyResource reads from it, so the culture
        /// set on the thread at the time of the call decides which texts are loaded.
        /// </summary>
        System.ComponentModel.ComponentResourceManager resource = new System.ComponentModel.ComponentResourceManager(typeof(BmsTabar));

        private AutoSizeFormClass asc = new AutoSizeFormClass();
        /// <summary>
        /// Application settings instance. The constructor reads LugTye from it: 0 selects Chinese
        /// and any other value selects English.
        /// </summary>
        Properties.Settings DefaultSetting = new selrovo.cn.BMSPro.Properties.Settings();
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// InitializeComponent must run first because the aliases, panel_workare and label2 are
        /// used below. The language flag must be set before the title text is chosen.
        /// </summary>
        public BmsTabar() {
            InitializeComponent();
            // 初始化设置语言
            int sar_LugType = DefaultSetting.LugTye;
            // For example, a saved LugTye of 0 makes IsChinese true, and 1 or any other number
            // makes it false.
            if (sar_LugType == 0) {
                Intervening_Variable.IsChinese = true;
            }
            else {
                Intervening_Variable.IsChinese = false;
            }
            shengchangzhizao = this.button3;
            canshushezhi = this.button6;
            gongchengshezhi = this.button9;
            lishijilu = this.button7;
            // With the system border removed, the panel built below acts as the title bar and
            // carries dragging, the icon and the close button.
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            titleBar = new System.Windows.Forms.Panel();
            titleBar.Dock = System.Windows.Forms.DockStyle.Top;
            titleBar.Height = 25;//将设置标签的高度
            titleBar.BackColor = System.Drawing.Color.FromArgb(79, 196, 230);
            this.Controls.Add(titleBar);// 设置标签条为窗体的属性
            // All three mouse handlers are attached to the bar, so dragging the bar moves the
            // whole window, as a normal border would.
            titleBar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mouseDown_Click);
            titleBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouseMove_Click);
            titleBar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mouseUp_Click);
            title = new System.Windows.Forms.Label();
            title.ForeColor = System.Drawing.Color.Black;
            // The title text is picked once here from IsChinese; the language menu handlers
            // replace it later.
            if (Intervening_Variable.IsChinese) {
                title.Text = "示例电子BMS";
            }
            else {
                title.Text = "SYNEDOR-Electronics BMS";
            }
            titleBar.Controls.Add(title);//当标签条显示的窗体
            title.Location = new System.Drawing.Point(30, 7);
            icon = new System.Windows.Forms.Label();
            icon.Width = 25;
            icon.Height = 25;
            icon.Location = new System.Drawing.Point(2, 1);
            icon.Image = Properties.Resources.lgs;
            titleBar.Controls.Add(icon);//显示系统窗体的图标
            closeButton = new System.Windows.Forms.Button();
            closeButton.Image = Properties.Resources.qu;
            closeButton.Width = 25;
            closeButton.Click += new System.EventHandler(this.close_Click);
            titleBar.Controls.Add(closeButton);//显示系统窗体关闭按钮
            // The X position is computed once from the bar's width at this point, which leaves a
            // 30-pixel gap from its right edge.
            closeButton.Location = new System.Drawing.Point(titleBar.Width - 30, 1);
            this.panel_workare.AutoScroll = true;
            this.panel_workare.AutoScroll = true;//添加滚动条
            // The communication status label and a new progress line are published through
            // Intervening_Variable so other code can update them. The progress line is added
            // directly to the form at fixed coordinates and brought to the front so the other
            // controls do not cover it.
            Intervening_Variable.lb_state = label2;
            Intervening_Variable.uCProcessLine = new HZH_Controls.Controls.UCProcessLine();
            Intervening_Variable.uCProcessLine.SetBounds(11, 608, 150, 8);
            this.Controls.Add(Intervening_Variable.uCProcessLine);
            Intervening_Variable.uCProcessLine.BringToFront();
        }
        //控件应用资源
        private void ApplyResource() {
            // Applies resources only to the form's direct children, looking each one up by its
            // control Name.
            foreach (System.Windows.Forms.Control control in this.Controls) {
                resource.ApplyResources(control, control.Name);
            }
        }
        /// <summary>
        /// Reloads localized properties for each direct child of the given control. A menu strip
        /// gets its top-level items and one level of drop-down items updated. Any other tool strip
        /// gets only its top-level items updated. Every other control is updated as a whole, by
        /// name. The form's own entries are applied last.
        /// </summary>
        private void ApplyResource(System.Windows.Forms.Control control) {
            foreach (System.Windows.Forms.Control c in control.Controls) {
                System.Windows.Forms.MenuStrip ms = c as System.Windows.Forms.MenuStrip;
                if (ms != null) {
                    foreach (System.Windows.Forms.ToolStripItem toolStripMenuItem in ms.Items) {
                        resource.ApplyResources(toolStripMenuItem, toolStripMenuItem.Name);
                        System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1 = toolStripMenuItem as System.Windows.Forms.ToolStripMenuItem;
                        foreach (System.Windows.Forms.ToolStripItem toolStripMenuItem2 in toolStripMenuItem1.DropDownItems) {
                            resource.ApplyResources(toolStripMenuItem2, toolStripMenuItem2.Name);
                        }
                    }
                }
                else {
                    System.Windows.Forms.ToolStrip ts = c as System.Windows.Forms.ToolStrip;
                    if (ts != null) {
                        foreach (System.Windows.Forms.ToolStripItem toolStripItem in ts.Items) {
                            resource.ApplyResources(toolStripItem, toolStripItem.Name);
                            System.Windows.Forms.ToolStripDropDownButton tsd = toolStripItem as System.Windows.Forms.ToolStripDropDownButton;
                        }
                    }
                    else {
                        resource.ApplyResources(c, c.Name);
                    }
                }

            }
            // Layout is resumed and recalculated after the children have their new texts and
            // sizes. Then the form-level entries stored under "$this" are applied.
            this.ResumeLayout(false);
            this.PerformLayout();
            resource.ApplyResources(this, "$this");
        }
        /// <summary>
        /// The title-bar close button ends the whole application, not just this window.
        /// </summary>
        private void close_Click(object sender, System.EventArgs e) {
            System.Windows.Forms.Application.Exit(); //退出应用程序
        }
        //定义窗体拖放的相关函数
        private void mouseDown_Click(object sender, System.Windows.Forms.MouseEventArgs e) {
            // Only the left button starts a drag. The press location, relative to the title bar,
            // is kept as the anchor for later moves.
            if (e.Button == System.Windows.Forms.MouseButtons.Left) {
                isDragging = true;
                dragCursorPoint = e.Location;
                dragFormPoint = this.Location;

                mouseDownPoint = e.Location;
            }
        }
        private void mouseMove_Click(object sender, System.Windows.Forms.MouseEventArgs e) {
            if (e.Button == System.Windows.Forms.MouseButtons.Left) {
                // The form moves by the cursor's offset from the press point. For example, pressed
                // at (100,10) with the cursor now at (112,7), the form moves 12 right and 3 up.
                // The bar moves with the form, so the cursor ends up back at the same relative
                // spot and the next offset starts near zero.
                this.Location = new System.Drawing.Point(this.Location.X + (e.X - this.mouseDownPoint.X), this.Location.Y + (e.Y - this.mouseDownPoint.Y));
            }
        }

        private void mouseUp_Click(object sender, System.Windows.Forms.MouseEventArgs e) {
            if (e.Button == System.Windows.Forms.MouseButtons.Left) {
                isDragging = false;
            }
        }

        private void button1_Click(object sender, System.EventArgs e) {
            buttonmian();
        }

        /// <summary>
        /// Highlights button1 in light grey, resets the other seven side buttons to white and shows
        /// the monitoring view. On the first call the view is created, registered in both bmsMain
        /// and mianForm, and added to panel_workare. On later calls it is only brought to the
        /// front.
        /// </summary>
        private void buttonmian() {

            bool IsLoading = false;

            button1.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            button1.FlatAppearance.BorderSize = 0;
            button2.BackColor = System.Drawing.Color.White;
            button2.FlatAppearance.BorderSize = 0;
            button3.BackColor = System.Drawing.Color.White;
            button3.FlatAppearance.BorderSize = 0;
            button6.BackColor = System.Drawing.Color.White;
            button6.FlatAppearance.BorderSize = 0;
            button8.BackColor = System.Drawing.Color.White;
            button8.FlatAppearance.BorderSize = 0;
            button9.BackColor = System.Drawing.Color.White;
            button9.FlatAppearance.BorderSize = 0;
            button7.BackColor = System.Drawing.Color.White;
            button7.FlatAppearance.BorderSize = 0;
            button4.BackColor = System.Drawing.Color.White;
            button4.FlatAppearance.BorderSize = 0;

            if (Intervening_Variable.bmsMain == null) {
                Intervening_Variable.bmsMain = new BmsMain();
                // Load calls this method, so mianForm is assigned before any menu handler that
                // calls into it can run.
                Intervening_Variable.mianForm = Intervening_Variable.bmsMain;
                // TopLevel must be false before a Form can be added to another control's Controls
                // collection; WinForms refuses a top-level control there.
                Intervening_Variable.bmsMain.TopLevel = false;
                Intervening_Variable.bmsMain.Dock = System.Windows.Forms.DockStyle.Fill;
                this.panel_workare.Controls.Add(Intervening_Variable.bmsMain);
                Intervening_Variable.bmsMain.BringToFront();
                Intervening_Variable.bmsMain.Show();
                IsLoading = false;
            }
            else {
                IsLoading = true;
                Intervening_Variable.bmsMain.BringToFront();
            }
        }

        /// <summary>
        /// Highlights button2 and paints buttons 4, 6, 7, 8 and 9 green, the same colour as the
        /// menu strip, while buttons 1 and 3 turn white. It opens no child form.
        /// </summary>
        private void button2_Click(object sender, System.EventArgs e) {
            button2.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            button2.FlatAppearance.BorderSize = 0;
            button1.BackColor = System.Drawing.Color.White;
            button1.FlatAppearance.BorderSize = 0;
            button3.BackColor = System.Drawing.Color.White;
            button3.FlatAppearance.BorderSize = 0;
            button6.BackColor = System.Drawing.Color.FromArgb(144, 195, 36);
            button6.FlatAppearance.BorderSize = 0;
            button8.BackColor = System.Drawing.Color.FromArgb(144, 195, 36);
            button8.FlatAppearance.BorderSize = 0;
            button9.BackColor = System.Drawing.Color.FromArgb(144, 195, 36);
            button9.FlatAppearance.BorderSize = 0;
            button7.BackColor = System.Drawing.Color.FromArgb(144, 195, 36);
            button7.FlatAppearance.BorderSize = 0;
            button4.BackColor = System.Drawing.Color.FromArgb(144, 195, 36);
            button4.FlatAppearance.BorderSize = 0;
        }

        /// <summary>
        /// Follows the same create-once pattern as buttonmian for the FrmProtect view. A new
        /// instance is localized once after being shown; an existing one is brought forward and
        /// refreshed with SetData instead.
        /// </summary>
        private void button3_Click(object sender, System.EventArgs e) {

            button3.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            button3.FlatAppearance.BorderSize = 0;
            button2.BackColor = System.Drawing.Color.White;
            button2.FlatAppearance.BorderSize = 0;
            button1.BackColor = System.Drawing.Color.White;
            button1.FlatAppearance.BorderSize = 0;
            button6.BackColor = System.Drawing.Color.White;
            button6.FlatAppearance.BorderSize = 0;
            button8.BackColor = System.Drawing.Color.White;
            button8.FlatAppearance.BorderSize = 0;
            button9.BackColor = System.Drawing.Color.White;
            button9.FlatAppearance.BorderSize = 0;
            button7.BackColor = System.Drawing.Color.White;
            button7.FlatAppearance.BorderSize = 0;
            button4.BackColor = System.Drawing.Color.White;
            button4.FlatAppearance.BorderSize = 0;
            bool ISLoad = false;
            if (Intervening_Variable.frmProtect == null) {
                Intervening_Variable.frmProtect = new FrmProtect();
                Intervening_Variable.frmProtect.TopLevel = false;
                Intervening_Variable.frmProtect.Dock = System.Windows.Forms.DockStyle.Fill;
                this.panel_workare.Controls.Add(Intervening_Variable.frmProtect);
                Intervening_Variable.frmProtect.BringToFront();
                Intervening_Variable.frmProtect.Show();
            }
            else {
                ISLoad = true;
                Intervening_Variable.frmProtect.BringToFront();
                Intervening_Variable.frmProtect.SetData();
            }
            // ISLoad is true only when the form already existed, so LangCh or LangEn runs only on
            // first creation.
            if (!ISLoad) {
                if (Intervening_Variable.IsChinese) {
                    Intervening_Variable.frmProtect.LangCh();
                }
                else {
                    Intervening_Variable.frmProtect.LangEn();
                }
            }
        }

        /// <summary>
        /// Shows the parameter view using the same create-once, bring-to-front pattern, without a
        /// language call.
        /// </summary>
        private void button6_Click(object sender, System.EventArgs e) {

            button6.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            button6.FlatAppearance.BorderSize = 0;
            button3.BackColor = System.Drawing.Color.White;
            button3.FlatAppearance.BorderSize = 0;
            button2.BackColor = System.Drawing.Color.White;
            button2.FlatAppearance.BorderSize = 0;
            button1.BackColor = System.Drawing.Color.White;
            button1.FlatAppearance.BorderSize = 0;
            button8.BackColor = System.Drawing.Color.White;
            button8.FlatAppearance.BorderSize = 0;
            button9.BackColor = System.Drawing.Color.White;
            button9.FlatAppearance.BorderSize = 0;
            button7.BackColor = System.Drawing.Color.White;
            button7.FlatAppearance.BorderSize = 0;
            button4.BackColor = System.Drawing.Color.White;
            button4.FlatAppearance.BorderSize = 0;
            bool ISLoad = false;
            if (Intervening_Variable.bmsParamter == null) {
                Intervening_Variable.bmsParamter = new BmsParamter();
                Intervening_Variable.bmsParamter.TopLevel = false;
                Intervening_Variable.bmsParamter.Dock = System.Windows.Forms.DockStyle.Fill;
                this.panel_workare.Controls.Add(Intervening_Variable.bmsParamter);
                Intervening_Variable.bmsParamter.BringToFront();
                Intervening_Variable.bmsParamter.Show();
            }
            else {
                Intervening_Variable.bmsParamter.BringToFront();
                ISLoad = true;
            }
        }

        /// <summary>
        /// Only updates the highlight colours; it opens no child form.
        /// </summary>
        private void button8_Click(object sender, System.EventArgs e) {

            button8.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            button8.FlatAppearance.BorderSize = 0;
            button3.BackColor = System.Drawing.Color.White;
            button3.FlatAppearance.BorderSize = 0;
            button2.BackColor = System.Drawing.Color.White;
            button2.FlatAppearance.BorderSize = 0;
            button1.BackColor = System.Drawing.Color.White;
            button1.FlatAppearance.BorderSize = 0;
            button6.BackColor = System.Drawing.Color.White;
            button6.FlatAppearance.BorderSize = 0;
            button9.BackColor = System.Drawing.Color.White;
            button9.FlatAppearance.BorderSize = 0;
            button7.BackColor = System.Drawing.Color.White;
            button7.FlatAppearance.BorderSize = 0;
            button4.BackColor = System.Drawing.Color.White;
            button4.FlatAppearance.BorderSize = 0;
        }

        /// <summary>
        /// Shows the update view, created once and reused. As with FrmProtect, the language is
        /// applied only on first creation.
        /// </summary>
        private void button9_Click(object sender, System.EventArgs e) {

            button9.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            button9.FlatAppearance.BorderSize = 0;
            button3.BackColor = System.Drawing.Color.White;
            button3.FlatAppearance.BorderSize = 0;
            button2.BackColor = System.Drawing.Color.White;
            button2.FlatAppearance.BorderSize = 0;
            button1.BackColor = System.Drawing.Color.White;
            button1.FlatAppearance.BorderSize = 0;
            button6.BackColor = System.Drawing.Color.White;
            button6.FlatAppearance.BorderSize = 0;
            button8.BackColor = System.Drawing.Color.White;
            button8.FlatAppearance.BorderSize = 0;
            button7.BackColor = System.Drawing.Color.White;
            button7.FlatAppearance.BorderSize = 0;
            button4.BackColor = System.Drawing.Color.White;
            button4.FlatAppearance.BorderSize = 0;
            bool ISLoad = false;
            if (Intervening_Variable.frmUpdate == null) {
                Intervening_Variable.frmUpdate = new FrmUpdate();
                Intervening_Variable.frmUpdate.TopLevel = false;
                Intervening_Variable.frmUpdate.Dock = System.Windows.Forms.DockStyle.Fill;
                this.panel_workare.Controls.Add(Intervening_Variable.frmUpdate);
                Intervening_Variable.frmUpdate.BringToFront();
                Intervening_Variable.frmUpdate.Show();
            }
            else {
                Intervening_Variable.frmUpdate.BringToFront();
                ISLoad = true;
            }
            if (!ISLoad) {
                if (Intervening_Variable.IsChinese) {
                    Intervening_Variable.frmUpdate.LangCh();
                }
                else {
                    Intervening_Variable.frmUpdate.LangEn();
                }
            }
        }

        /// <summary>
        /// Shows the history view, created once and reused. The language is applied only when the
        /// instance is new.
        /// </summary>
        private void button7_Click(object sender, System.EventArgs e) {

            button7.BackColor = System.Drawing.Color.FromArgb(229, 229, 229);
            button7.FlatAppearance.BorderSize = 0;
            button3.BackColor = System.Drawing.Color.White;
            button3.FlatAppearance.BorderSize = 0;
            button2.BackColor = System.Drawing.Color.White;
            button2.FlatAppearance.BorderSize = 0;
            button1.BackColor = System.Drawing.Color.White;
            button1.FlatAppearance.BorderSize = 0;
            button6.BackColor = System.Drawing.Color.White;
            button6.FlatAppearance.BorderSize = 0;
            button8.BackColor = System.Drawing.Color.White;
            button8.FlatAppearance.BorderSize = 0;
            button9.BackColor = System.Drawing.Color.White;
            button9.FlatAppearance.BorderSize = 0;
            button4.BackColor = System.Drawing.Color.White;
            button4.FlatAppearance.BorderSize = 0;
            bool ISLoad = false;
            if (Intervening_Variable.newHistoryForm == null) {
                Intervening_Variable.newHistoryForm = new NewHistoryForm();
                Intervening_Variable.newHistoryForm.TopLevel = false;
                Intervening_Variable.newHistoryForm.Dock = System.Windows.Forms.DockStyle.Fill;

                this.panel_workare.Controls.Add(Intervening_Variable.newHistoryForm);
                Intervening_Variable.newHistoryForm.BringToFront();
                Intervening_Variable.newHistoryForm.Show();
            }
            else {
                Intervening_Variable.newHistoryForm.BringToFront();
                ISLoad = true;
            }
            if (!ISLoad) {
                if (Intervening_Variable.IsChinese) {
                    Intervening_Variable.newHistoryForm.LangCh();
                }
                else {
                    Intervening_Variable.newHistoryForm.LangEn();
                }
            }
        }

        /// <summary>
        /// Runs after the constructor has set IsChinese. It records the language name in the INI
        /// file, switches the UI culture and reloads resources. Then it syncs the menu check marks,
        /// shows the monitoring view, and sizes and centres the window.
        /// </summary>
        private void BmsTabar_Load(object sender, System.EventArgs e) {
            if (Intervening_Variable.IsChinese) {
                //中文
                BMSHelper.IniConfigHelper.WriteIniData("当前语言", "语言名称", "中文", SystemPath);
                // CurrentUICulture is set before ApplyResource so the resource manager picks the
                // zh-CN resources; the English branch does the same with en-US.
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-CN");
                this.ApplyResource(this);
            }
            else {
                //英文
                BMSHelper.IniConfigHelper.WriteIniData("当前语言", "语言名称", "英文", SystemPath);
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                this.ApplyResource(this);
            }

            int index = 0;
            // Finds the language menu by its Name. It checks its first drop-down item when Chinese
            // is active and its second when English is active, because the designer always starts
            // with Chinese checked.
            foreach (System.Windows.Forms.ToolStripItem toolStripItem in this.menuStrip1.Items) {
                if (toolStripItem.Name == "toolStripMenuItem1") {
                    System.Windows.Forms.ToolStripMenuItem toolStripMenu = toolStripItem as System.Windows.Forms.ToolStripMenuItem;
                    toolStripMenu.Checked = true;
                    int index1 = 0;
                    foreach (System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1 in toolStripMenu.DropDownItems) {
                        if (Intervening_Variable.IsChinese) {
                            if (index1 == 0) {
                                toolStripMenuItem1.Checked = true;
                            }
                            else {
                                toolStripMenuItem1.Checked = false;
                            }
                        }
                        else {
                            if (index1 == 1) {
                                toolStripMenuItem1.Checked = true;
                            }
                            else {
                                toolStripMenuItem1.Checked = false;
                            }
                        }

                        index1++;
                    }
                }
            }

            // Shows the monitoring view at start-up. This also assigns mianForm, which the
            // communication and language handlers call into.
            buttonmian();


            System.Windows.Forms.Screen screen;
            screen = System.Windows.Forms.Screen.PrimaryScreen;
            // 获取屏幕的工作区（去除任务栏和状态栏等区域）
            System.Drawing.Rectangle workingArea = screen.WorkingArea;

            // 屏幕的宽度和高度
            int screenWidth = workingArea.Width;
            int screenHeight = workingArea.Height;
            // The window size comes from a table of exact working-area sizes, and each entry
            // subtracts fixed margins. For example, a 1366×728 area gives a 1223×688 form. A
            // 2560-wide area at least 1500 high changes only the width. Any size not listed keeps
            // the designer size.
            if (screenWidth == 1366 && screenHeight == 728) {
                this.Height = screenHeight - 40;
                this.Width = screenWidth - 143;
            }
            else if (screenWidth == 1360 && screenHeight == 728) {
                this.Height = screenHeight - 40;
                this.Width = screenWidth - 138;
            }
            else if (screenWidth == 1280 && screenHeight == 984)//12.8
            {
                this.Height = screenHeight - 285;
                this.Width = screenWidth - 55;
            }
            else if (screenWidth == 1280 && screenHeight == 920)//12.8
            {
                this.Height = screenHeight - 220;
                this.Width = screenWidth - 55;
            }
            else if (screenWidth == 1280 && screenHeight == 760)//12.8
            {
                this.Height = screenHeight - 75;
                this.Width = screenWidth - 55;
            }
            else if (screenWidth == 1280 && screenHeight == 680)//12.8
            {
                this.Height = screenHeight + 5;
                this.Width = screenWidth - 55;
            }
            else if (screenWidth == 1400 && screenHeight == 1010)//14
            {
                this.Height = screenHeight - 310;
                this.Width = screenWidth - 175;
            }
            else if (screenWidth == 1440 && screenHeight == 860)
            {
                this.Height = screenHeight - 160;
                this.Width = screenWidth - 215;
            }

            else if (screenWidth == 1600 && screenHeight == 860)//16
            {
                this.Height = screenHeight - 160;
                this.Width = screenWidth - 373;
            }
            else if (screenWidth == 1600 && screenHeight == 1160)//16
            {
                this.Height = screenHeight - 460;
                this.Width = screenWidth - 373;
            }
            else if (screenWidth == 1680 && screenHeight == 1010)//16
            {
                this.Height = screenHeight - 310;
                this.Width = screenWidth - 453;
            }
            else if (screenWidth == 1485 && screenHeight == 1074)//20
            {
                this.Height = screenHeight - 375;
                this.Width = screenWidth - 254;
            }
            else if (screenWidth == 1536 && screenHeight == 1112)//20
            {
                this.Height = screenHeight - 412;
                this.Width = screenWidth - 306;
            }
            else if (screenWidth == 2560 && screenHeight >= 1500)//27
            {
                this.Width = screenWidth - 200;
            }
            // 计算窗口的居中位置（以工作区为基准）
            int x = (workingArea.Width - this.Width) / 2;
            int y = (workingArea.Height - this.Height) / 2;

            // 设置窗口位置
            this.Location = new System.Drawing.Point(x, y);
        }

        private void tsm_Restart_Click(object sender, System.EventArgs e) {

        }

        private void tsb_Exit_Click(object sender, System.EventArgs e) {
            System.Windows.Forms.Application.Exit();
        }

        /// <summary>
        /// Delegates to tsb_Exit_Click, which ignores its arguments, so passing null for both is
        /// harmless.
        /// </summary>
        private void tsm_Exit_Click(object sender, System.EventArgs e) {
            tsb_Exit_Click(null, null);
        }

        /// <summary>
        /// Opens the communication settings dialog only once mianForm exists. It passes the main
        /// view's set object and two save callbacks, so the dialog's changes are stored by the main
        /// view. The dialog is localized and then shown modally.
        /// </summary>
        private void tsm_CommSet_Click(object sender, System.EventArgs e) {
            if (Intervening_Variable.mianForm != null) {
                FrmCommSet frmCommSet = new FrmCommSet(Intervening_Variable.mianForm.set);
                frmCommSet.SaveDefaultSetting = new SaveDefaultSettingDelegate(Intervening_Variable.mianForm.SaveDefaultSetting);  // 保存通讯参数
                frmCommSet.SaveDefaultCanSetting = new SaveDefaultSettingDelegate(Intervening_Variable.mianForm.SaveDefaultCanSetting); // 保存CAN通讯参数
                if (Intervening_Variable.IsChinese) {
                    frmCommSet.LangCh();
                }
                else {
                    frmCommSet.LangEn();
                }
                frmCommSet.ShowDialog();
            }
        }

        /// <summary>
        /// Exits the application when this handler is raised by a closed form.
        /// </summary>
        private void TabarContrroler_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e) {
            System.Windows.Forms.Application.Exit();
        }

        private void TabarContrroler_SizeChanged(object sender, System.EventArgs e) {

        }

        /// <summary>
        /// Highlights button4 in yellow with a one-pixel border, unlike the grey used by the other
        /// buttons. It shows the motor view, created once and reused, without a language call.
        /// </summary>
        private void button4_Click(object sender, System.EventArgs e) {
            button4.BackColor = System.Drawing.Color.FromArgb(255, 210, 0);
            button4.FlatAppearance.BorderSize = 1;
            button1.BackColor = System.Drawing.Color.White;
            button1.FlatAppearance.BorderSize = 0;
            button3.BackColor = System.Drawing.Color.White;
            button3.FlatAppearance.BorderSize = 0;
            button6.BackColor = System.Drawing.Color.White;
            button6.FlatAppearance.BorderSize = 0;
            button8.BackColor = System.Drawing.Color.White;
            button8.FlatAppearance.BorderSize = 0;
            button9.BackColor = System.Drawing.Color.White;
            button9.FlatAppearance.BorderSize = 0;
            button7.BackColor = System.Drawing.Color.White;
            button7.FlatAppearance.BorderSize = 0;
            button2.BackColor = System.Drawing.Color.White;
            button2.FlatAppearance.BorderSize = 0;
            if (Intervening_Variable.motorForm == null) {
                Intervening_Variable.motorForm = new MotorForm();
                Intervening_Variable.motorForm.TopLevel = false;
                Intervening_Variable.motorForm.Dock = System.Windows.Forms.DockStyle.Fill;

                this.panel_workare.Controls.Add(Intervening_Variable.motorForm);
                Intervening_Variable.motorForm.BringToFront();
                Intervening_Variable.motorForm.Show();
            }
            else {
                Intervening_Variable.motorForm.BringToFront();
            }
        }

        /// <summary>
        /// Disables the shared timer and clears IsLugFlag before switching to English. The INI
        /// entry, culture and menu checks change only when Chinese was checked. The main view is
        /// still told setLug(1) and the prompt is still shown in either case before the restart.
        /// </summary>
        private void tsm_English_Click(object sender, System.EventArgs e) {
            Intervening_Variable.timer1.Enabled = false;
            Intervening_Variable.IsLugFlag = false;
            // Thread.Sleep blocks the UI thread for the full second, so the window neither
            // repaints nor responds during the pause.
            System.Threading.Thread.Sleep(1000);
            if (tsm_Chinese.Checked) {
                tsm_Chinese.Checked = false;
                tsm_English.Checked = true;
                Intervening_Variable.IsChinese = false;
                BMSHelper.IniConfigHelper.WriteIniData("当前语言", "语言名称", "英文", SystemPath);
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
                this.ApplyResource(this);
            }
            // Passes 1 for English; the Chinese handler passes 0. This is the same numbering the
            // constructor reads from LugTye.
            Intervening_Variable.mianForm.setLug(1);
            System.Windows.Forms.MessageBox.Show("语言设置成功，点击确定，重启系统生效");
            RestartApplication();
            title.Text = "SYNEDOR-Electronics BMS";
            Intervening_Variable.IsLugFlag = true;
            Intervening_Variable.timer1.Enabled = true;
        }

        /// <summary>
        /// Mirrors the English handler: the timer is paused, and the INI, culture and check marks
        /// change only when English was checked. The main view is then told setLug(0) before the
        /// prompt and the restart.
        /// </summary>
        private void tsm_Chinese_Click(object sender, System.EventArgs e) {

            Intervening_Variable.timer1.Enabled = false;
            Intervening_Variable.IsLugFlag = false;
            System.Threading.Thread.Sleep(1000);

            if (tsm_English.Checked) {
                tsm_Chinese.Checked = true;
                tsm_English.Checked = false;
                Intervening_Variable.IsChinese = true;
                BMSHelper.IniConfigHelper.WriteIniData("当前语言", "语言名称", "中文", SystemPath);
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-CN");
                this.ApplyResource(this);
            }

            Intervening_Variable.mianForm.setLug(0);
            IsOneLug = true;
            title.Text = "示例电子BMS";
            System.Windows.Forms.MessageBox.Show("The language setting is successful, and the system restart will take effect.");
            Intervening_Variable.IsLugFlag = true;
            Intervening_Variable.timer1.Enabled = true;
            RestartApplication();
        }

        /// <summary>
        /// Closes the shared serial port if it is open, so the new process can open it. Then it
        /// starts a new copy of the executable and ends this process with exit code 0. It is static
        /// so it can be called without a form instance.
        /// </summary>
        public static void RestartApplication() {
            if (Intervening_Variable.com_serialport != null) {
                if (Intervening_Variable.com_serialport.IsOpen) {
                    Intervening_Variable.com_serialport.Close();
                }
            }
            string processName = System.Windows.Forms.Application.ExecutablePath;
            System.Diagnostics.Process.Start(processName);
            System.Environment.Exit(0);  // 杀死后不再显示进程兼不会去执行后面所有代码   Environment.Exit(0)和Application.Exit()还区别就是，Environment.Exit(0)它强行关闭程序，而使用Application.Exit()关闭程序，如果程序事件循环了，则不会立即关闭，并且可以取消关闭处理。
        }

        private void panel_workare_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {

        }

        /// <summary>
        /// Opens the licensing dialog modally after localizing it. Unlike the communication dialog,
        /// it does not depend on mianForm.
        /// </summary>
        private void tsm_RegSet_Click(object sender, System.EventArgs e) {

            Manager regist = new Manager();
            if (Intervening_Variable.IsChinese) {
                regist.LangCh();
            }
            else {
                regist.LangEn();
            }
            regist.ShowDialog();
        }

        /// <summary>
        /// Disposes the designer component container when called from Dispose(), then lets the base
        /// form release its controls.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the menu strip, status labels, side buttons, left picture box and work panel at
        /// fixed pixel positions for a 1095×620 client area. Among the side buttons only button1
        /// starts visible, and the system, storage and help menus start hidden. The constructor
        /// adds the custom title bar after this method returns.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BmsTabar));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_Restart = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_CommSet = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_StoreSet = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_RegSet = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_RecordStart = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_RecordStop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_Chinese = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_English = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem13 = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_About = new System.Windows.Forms.ToolStripMenuItem();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.button9 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel_workare = new System.Windows.Forms.Panel();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem4,
            this.toolStripMenuItem5,
            this.toolStripMenuItem10,
            this.toolStripMenuItem1,
            this.toolStripMenuItem13});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(1095, 29);
            this.menuStrip1.TabIndex = 16;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.AutoSize = false;
            this.toolStripMenuItem4.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsm_Restart,
            this.tsm_Exit});
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(77, 25);
            this.toolStripMenuItem4.Text = "系统（&S）";
            this.toolStripMenuItem4.Visible = false;
            // 
            // tsm_Restart
            // 
            this.tsm_Restart.Name = "tsm_Restart";
            this.tsm_Restart.Size = new System.Drawing.Size(156, 22);
            this.tsm_Restart.Text = "重启系统（&R）";
            // 
            // tsm_Exit
            // 
            this.tsm_Exit.Name = "tsm_Exit";
            this.tsm_Exit.Size = new System.Drawing.Size(156, 22);
            this.tsm_Exit.Text = "退出系统（&E）";
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.AutoSize = false;
            this.toolStripMenuItem5.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsm_CommSet,
            this.tsm_StoreSet,
            this.tsm_RegSet});
            this.toolStripMenuItem5.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(77, 25);
            this.toolStripMenuItem5.Text = "选择（&T)";
            // 
            // tsm_CommSet
            // 
            this.tsm_CommSet.Name = "tsm_CommSet";
            this.tsm_CommSet.Size = new System.Drawing.Size(160, 22);
            this.tsm_CommSet.Text = "通信设置（&W）";
            this.tsm_CommSet.Click += new System.EventHandler(this.tsm_CommSet_Click);
            // 
            // tsm_StoreSet
            // 
            this.tsm_StoreSet.Name = "tsm_StoreSet";
            this.tsm_StoreSet.Size = new System.Drawing.Size(160, 22);
            this.tsm_StoreSet.Text = "存储设置（&W）";
            this.tsm_StoreSet.Visible = false;
            // 
            // tsm_RegSet
            // 
            this.tsm_RegSet.Name = "tsm_RegSet";
            this.tsm_RegSet.Size = new System.Drawing.Size(160, 22);
            this.tsm_RegSet.Text = "授权管理（&S）";
            this.tsm_RegSet.Click += new System.EventHandler(this.tsm_RegSet_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.AutoSize = false;
            this.toolStripMenuItem10.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsm_RecordStart,
            this.tsm_RecordStop});
            this.toolStripMenuItem10.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(74, 25);
            this.toolStripMenuItem10.Text = "存储（&S)";
            this.toolStripMenuItem10.Visible = false;
            // 
            // tsm_RecordStart
            // 
            this.tsm_RecordStart.Name = "tsm_RecordStart";
            this.tsm_RecordStart.Size = new System.Drawing.Size(160, 22);
            this.tsm_RecordStart.Text = "开始记录（&W）";
            // 
            // tsm_RecordStop
            // 
            this.tsm_RecordStop.Checked = true;
            this.tsm_RecordStop.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsm_RecordStop.Name = "tsm_RecordStop";
            this.tsm_RecordStop.Size = new System.Drawing.Size(160, 22);
            this.tsm_RecordStop.Text = "停止记录（&S）";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsm_Chinese,
            this.tsm_English});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(74, 25);
            this.toolStripMenuItem1.Text = "语言（&L）";
            // 
            // tsm_Chinese
            // 
            this.tsm_Chinese.Checked = true;
            this.tsm_Chinese.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsm_Chinese.Name = "tsm_Chinese";
            this.tsm_Chinese.Size = new System.Drawing.Size(124, 22);
            this.tsm_Chinese.Text = "简体中文";
            this.tsm_Chinese.Click += new System.EventHandler(this.tsm_Chinese_Click);
            // 
            // tsm_English
            // 
            this.tsm_English.Name = "tsm_English";
            this.tsm_English.Size = new System.Drawing.Size(124, 22);
            this.tsm_English.Text = "English";
            this.tsm_English.Click += new System.EventHandler(this.tsm_English_Click);
            // 
            // toolStripMenuItem13
            // 
            this.toolStripMenuItem13.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsm_Help,
            this.tsm_About});
            this.toolStripMenuItem13.Name = "toolStripMenuItem13";
            this.toolStripMenuItem13.Size = new System.Drawing.Size(77, 25);
            this.toolStripMenuItem13.Text = "帮助（&H）";
            this.toolStripMenuItem13.Visible = false;
            // 
            // tsm_Help
            // 
            this.tsm_Help.Name = "tsm_Help";
            this.tsm_Help.Size = new System.Drawing.Size(156, 22);
            this.tsm_Help.Text = "查看帮助（&V）";
            // 
            // tsm_About
            // 
            this.tsm_About.Name = "tsm_About";
            this.tsm_About.Size = new System.Drawing.Size(156, 22);
            this.tsm_About.Text = "关于系统（&A）";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.White;
            this.label2.Font = new System.Drawing.Font("宋体", 8F);
            this.label2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label2.Location = new System.Drawing.Point(18, 593);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 11);
            this.label2.TabIndex = 17;
            this.label2.Text = "RS485";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.White;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(11, 569);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 18;
            this.label1.Text = "通讯状态:";
            // 
            // button9
            // 
            this.button9.BackColor = System.Drawing.Color.White;
            this.button9.FlatAppearance.BorderSize = 0;
            this.button9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button9.Font = new System.Drawing.Font("宋体", 9.5F);
            this.button9.Image = Properties.Resources.hgc;
            this.button9.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button9.Location = new System.Drawing.Point(20, 203);
            this.button9.Margin = new System.Windows.Forms.Padding(2);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(146, 35);
            this.button9.TabIndex = 7;
            this.button9.Text = "工程设置   ";
            this.button9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button9.UseVisualStyleBackColor = false;
            this.button9.Visible = false;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // button8
            // 
            this.button8.BackColor = System.Drawing.Color.White;
            this.button8.FlatAppearance.BorderSize = 0;
            this.button8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button8.Font = new System.Drawing.Font("宋体", 9.5F);
            this.button8.Image = ((System.Drawing.Image)(resources.GetObject("button8.Image")));
            this.button8.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button8.Location = new System.Drawing.Point(20, 339);
            this.button8.Margin = new System.Windows.Forms.Padding(2);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(146, 35);
            this.button8.TabIndex = 8;
            this.button8.Text = "主动均衡   ";
            this.button8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button8.UseVisualStyleBackColor = false;
            this.button8.Visible = false;
            // 
            // button7
            // 
            this.button7.BackColor = System.Drawing.Color.White;
            this.button7.FlatAppearance.BorderSize = 0;
            this.button7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button7.Font = new System.Drawing.Font("宋体", 9.5F);
            this.button7.Image = Properties.Resources.hls;
            this.button7.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button7.Location = new System.Drawing.Point(20, 250);
            this.button7.Margin = new System.Windows.Forms.Padding(2);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(146, 35);
            this.button7.TabIndex = 9;
            this.button7.Text = "历史记录   ";
            this.button7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button7.UseVisualStyleBackColor = false;
            this.button7.Visible = false;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // button6
            // 
            this.button6.BackColor = System.Drawing.Color.White;
            this.button6.FlatAppearance.BorderSize = 0;
            this.button6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button6.Font = new System.Drawing.Font("宋体", 9.5F);
            this.button6.Image = Properties.Resources.hcs;
            this.button6.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button6.Location = new System.Drawing.Point(20, 157);
            this.button6.Margin = new System.Windows.Forms.Padding(2);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(146, 35);
            this.button6.TabIndex = 10;
            this.button6.Text = "参数设置   ";
            this.button6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button6.UseVisualStyleBackColor = false;
            this.button6.Visible = false;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.White;
            this.button3.FlatAppearance.BorderSize = 0;
            this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button3.Font = new System.Drawing.Font("宋体", 9.5F);
            this.button3.Image = Properties.Resources.hsczz;
            this.button3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button3.Location = new System.Drawing.Point(20, 112);
            this.button3.Margin = new System.Windows.Forms.Padding(2);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(146, 35);
            this.button3.TabIndex = 11;
            this.button3.Text = "生产制造   ";
            this.button3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Visible = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.White;
            this.button4.FlatAppearance.BorderSize = 0;
            this.button4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button4.Font = new System.Drawing.Font("宋体", 9.5F);
            this.button4.Image = ((System.Drawing.Image)(resources.GetObject("button4.Image")));
            this.button4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button4.Location = new System.Drawing.Point(20, 294);
            this.button4.Margin = new System.Windows.Forms.Padding(2);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(146, 35);
            this.button4.TabIndex = 12;
            this.button4.Text = "马达控制   ";
            this.button4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Visible = false;
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.White;
            this.button2.FlatAppearance.BorderSize = 0;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.Font = new System.Drawing.Font("宋体", 9.5F);
            this.button2.Image = ((System.Drawing.Image)(resources.GetObject("button2.Image")));
            this.button2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button2.Location = new System.Drawing.Point(20, 383);
            this.button2.Margin = new System.Windows.Forms.Padding(2);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(146, 35);
            this.button2.TabIndex = 13;
            this.button2.Text = "并行监控   ";
            this.button2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Visible = false;
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.White;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Font = new System.Drawing.Font("宋体", 9.5F);
            this.button1.Image = Properties.Resources.hsj;
            this.button1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.button1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.button1.Location = new System.Drawing.Point(20, 67);
            this.button1.Margin = new System.Windows.Forms.Padding(2);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(146, 35);
            this.button1.TabIndex = 14;
            this.button1.Text = "数据监控   ";
            this.button1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.pictureBox1.Location = new System.Drawing.Point(0, 59);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(191, 558);
            this.pictureBox1.TabIndex = 6;
            this.pictureBox1.TabStop = false;
            // 
            // panel_workare
            // 
            this.panel_workare.BackColor = System.Drawing.Color.White;
            this.panel_workare.Location = new System.Drawing.Point(187, 59);
            this.panel_workare.Margin = new System.Windows.Forms.Padding(2);
            this.panel_workare.Name = "panel_workare";
            this.panel_workare.Size = new System.Drawing.Size(899, 558);
            this.panel_workare.TabIndex = 15;
            // 
            // BmsTabar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.ClientSize = new System.Drawing.Size(1095, 620);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button9);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.panel_workare);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BmsTabar";
            this.Text = "BmsTabar";
            this.Load += new System.EventHandler(this.BmsTabar_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
