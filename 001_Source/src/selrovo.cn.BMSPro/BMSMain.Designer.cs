namespace selrovo.cn.BMSPro
{
    partial class BmsMain
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BmsMain));
            this.panel2 = new System.Windows.Forms.Panel();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.pictureBox8 = new System.Windows.Forms.PictureBox();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label7_s = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label8_z = new System.Windows.Forms.Label();
            this.lbl_TotalCurrent = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.lbl_TotalVoltage = new System.Windows.Forms.Label();
            this.label6_soc_k = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.pnl_Voltage = new System.Windows.Forms.Panel();
            this.userProgress1 = new selrovo.cn.BMSControl.UserProgress();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label51 = new System.Windows.Forms.Label();
            this.label84 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.label491 = new System.Windows.Forms.Label();
            this.label501 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label484 = new System.Windows.Forms.Label();
            this.label477 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label199 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label465 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.label99 = new System.Windows.Forms.Label();
            this.label45 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label441 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.label43 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.label28 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            this.label48 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label49 = new System.Windows.Forms.Label();
            this.label59 = new System.Windows.Forms.Label();
            this.label61 = new System.Windows.Forms.Label();
            this.label58 = new System.Windows.Forms.Label();
            this.label57 = new System.Windows.Forms.Label();
            this.label56 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label55 = new System.Windows.Forms.Label();
            this.label112 = new System.Windows.Forms.Label();
            this.label109 = new System.Windows.Forms.Label();
            this.label111 = new System.Windows.Forms.Label();
            this.label95 = new System.Windows.Forms.Label();
            this.labeltemp1 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label67 = new System.Windows.Forms.Label();
            this.label100 = new System.Windows.Forms.Label();
            this.label86 = new System.Windows.Forms.Label();
            this.label68 = new System.Windows.Forms.Label();
            this.label69 = new System.Windows.Forms.Label();
            this.label46 = new System.Windows.Forms.Label();
            this.label78 = new System.Windows.Forms.Label();
            this.label77 = new System.Windows.Forms.Label();
            this.label63 = new System.Windows.Forms.Label();
            this.label76 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.label75 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label44 = new System.Windows.Forms.Label();
            this.label74 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label66 = new System.Windows.Forms.Label();
            this.label73 = new System.Windows.Forms.Label();
            this.label97 = new System.Windows.Forms.Label();
            this.label72 = new System.Windows.Forms.Label();
            this.lab_h = new System.Windows.Forms.Label();
            this.label81 = new System.Windows.Forms.Label();
            this.label83 = new System.Windows.Forms.Label();
            this.label80 = new System.Windows.Forms.Label();
            this.label82 = new System.Windows.Forms.Label();
            this.label79 = new System.Windows.Forms.Label();
            this.label71 = new System.Windows.Forms.Label();
            this.label98 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.pictureBox11 = new System.Windows.Forms.PictureBox();
            this.pictureBox10 = new System.Windows.Forms.PictureBox();
            this.pictureBox14 = new System.Windows.Forms.PictureBox();
            this.pictureBox16 = new System.Windows.Forms.PictureBox();
            this.pictureBox13 = new System.Windows.Forms.PictureBox();
            this.pictureBox15 = new System.Windows.Forms.PictureBox();
            this.pictureBox12 = new System.Windows.Forms.PictureBox();
            this.pictureBox9 = new System.Windows.Forms.PictureBox();
            this.label60 = new System.Windows.Forms.Label();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnl_Voltage.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.pictureBox6);
            this.panel2.Controls.Add(this.pictureBox7);
            this.panel2.Controls.Add(this.pictureBox8);
            this.panel2.Controls.Add(this.pictureBox5);
            this.panel2.Controls.Add(this.pictureBox4);
            this.panel2.Controls.Add(this.pictureBox3);
            this.panel2.Controls.Add(this.pictureBox2);
            this.panel2.Controls.Add(this.pictureBox1);
            this.panel2.Controls.Add(this.label7_s);
            this.panel2.Controls.Add(this.label18);
            this.panel2.Controls.Add(this.label17);
            this.panel2.Controls.Add(this.label8_z);
            this.panel2.Controls.Add(this.lbl_TotalCurrent);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.label40);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Controls.Add(this.label16);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label15);
            this.panel2.Controls.Add(this.label30);
            this.panel2.Controls.Add(this.lbl_TotalVoltage);
            this.panel2.Controls.Add(this.label6_soc_k);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.panel2.Name = "panel2";
            // 
            // pictureBox6
            // 
            this.pictureBox6.Image = global::selrovo.cn.BMSPro.Properties.Resources.dsg2;
            resources.ApplyResources(this.pictureBox6, "pictureBox6");
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.TabStop = false;
            // 
            // pictureBox7
            // 
            this.pictureBox7.Image = global::selrovo.cn.BMSPro.Properties.Resources.rl1;
            resources.ApplyResources(this.pictureBox7, "pictureBox7");
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.TabStop = false;
            // 
            // pictureBox8
            // 
            this.pictureBox8.Image = global::selrovo.cn.BMSPro.Properties.Resources.soc;
            resources.ApplyResources(this.pictureBox8, "pictureBox8");
            this.pictureBox8.Name = "pictureBox8";
            this.pictureBox8.TabStop = false;
            // 
            // pictureBox5
            // 
            this.pictureBox5.Image = global::selrovo.cn.BMSPro.Properties.Resources.chg2;
            resources.ApplyResources(this.pictureBox5, "pictureBox5");
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.TabStop = false;
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = global::selrovo.cn.BMSPro.Properties.Resources.SOH02;
            resources.ApplyResources(this.pictureBox4, "pictureBox4");
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::selrovo.cn.BMSPro.Properties.Resources.soc2;
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::selrovo.cn.BMSPro.Properties.Resources.dianliu;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::selrovo.cn.BMSPro.Properties.Resources.zongdianya;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label7_s
            // 
            resources.ApplyResources(this.label7_s, "label7_s");
            this.label7_s.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label7_s.Name = "label7_s";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label18.Name = "label18";
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label17.Name = "label17";
            // 
            // label8_z
            // 
            resources.ApplyResources(this.label8_z, "label8_z");
            this.label8_z.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label8_z.Name = "label8_z";
            // 
            // lbl_TotalCurrent
            // 
            this.lbl_TotalCurrent.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lbl_TotalCurrent, "lbl_TotalCurrent");
            this.lbl_TotalCurrent.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.lbl_TotalCurrent.Name = "lbl_TotalCurrent";
            this.lbl_TotalCurrent.Tag = "CurCadc";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.label3.Name = "label3";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label8.Name = "label8";
            // 
            // label40
            // 
            resources.ApplyResources(this.label40, "label40");
            this.label40.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label40.Name = "label40";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label7.Name = "label7";
            // 
            // label16
            // 
            resources.ApplyResources(this.label16, "label16");
            this.label16.BackColor = System.Drawing.Color.Transparent;
            this.label16.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label16.Name = "label16";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label4.Name = "label4";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label2.Name = "label2";
            // 
            // label15
            // 
            resources.ApplyResources(this.label15, "label15");
            this.label15.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label15.Name = "label15";
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label30.Name = "label30";
            // 
            // lbl_TotalVoltage
            // 
            this.lbl_TotalVoltage.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lbl_TotalVoltage, "lbl_TotalVoltage");
            this.lbl_TotalVoltage.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.lbl_TotalVoltage.Name = "lbl_TotalVoltage";
            this.lbl_TotalVoltage.Tag = "Voltage";
            // 
            // label6_soc_k
            // 
            resources.ApplyResources(this.label6_soc_k, "label6_soc_k");
            this.label6_soc_k.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label6_soc_k.Name = "label6_soc_k";
            // 
            // label11
            // 
            this.label11.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label11, "label11");
            this.label11.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label11.Name = "label11";
            // 
            // pnl_Voltage
            // 
            this.pnl_Voltage.BackColor = System.Drawing.Color.White;
            this.pnl_Voltage.Controls.Add(this.userProgress1);
            resources.ApplyResources(this.pnl_Voltage, "pnl_Voltage");
            this.pnl_Voltage.Name = "pnl_Voltage";
            // 
            // userProgress1
            // 
            resources.ApplyResources(this.userProgress1, "userProgress1");
            this.userProgress1.Name = "userProgress1";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.label51);
            this.panel1.Controls.Add(this.label84);
            this.panel1.Controls.Add(this.label38);
            this.panel1.Controls.Add(this.label37);
            this.panel1.Controls.Add(this.label21);
            this.panel1.Controls.Add(this.label36);
            this.panel1.Controls.Add(this.label491);
            this.panel1.Controls.Add(this.label501);
            this.panel1.Controls.Add(this.label20);
            this.panel1.Controls.Add(this.label484);
            this.panel1.Controls.Add(this.label477);
            this.panel1.Controls.Add(this.label35);
            this.panel1.Controls.Add(this.label199);
            this.panel1.Controls.Add(this.label34);
            this.panel1.Controls.Add(this.label14);
            this.panel1.Controls.Add(this.label465);
            this.panel1.Controls.Add(this.label33);
            this.panel1.Controls.Add(this.label99);
            this.panel1.Controls.Add(this.label45);
            this.panel1.Controls.Add(this.label32);
            this.panel1.Controls.Add(this.label25);
            this.panel1.Controls.Add(this.label441);
            this.panel1.Controls.Add(this.label31);
            this.panel1.Controls.Add(this.label24);
            this.panel1.Controls.Add(this.label43);
            this.panel1.Controls.Add(this.label29);
            this.panel1.Controls.Add(this.label23);
            this.panel1.Controls.Add(this.label42);
            this.panel1.Controls.Add(this.label28);
            this.panel1.Controls.Add(this.label22);
            this.panel1.Controls.Add(this.label41);
            this.panel1.Controls.Add(this.label27);
            this.panel1.Controls.Add(this.label13);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.label39);
            this.panel1.Controls.Add(this.label26);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.comboBox1);
            this.panel1.Controls.Add(this.comboBox2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label51
            // 
            this.label51.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label51, "label51");
            this.label51.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label51.Name = "label51";
            // 
            // label84
            // 
            resources.ApplyResources(this.label84, "label84");
            this.label84.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label84.Name = "label84";
            // 
            // label38
            // 
            this.label38.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label38, "label38");
            this.label38.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label38.Name = "label38";
            // 
            // label37
            // 
            resources.ApplyResources(this.label37, "label37");
            this.label37.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label37.Name = "label37";
            // 
            // label21
            // 
            resources.ApplyResources(this.label21, "label21");
            this.label21.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label21.Name = "label21";
            // 
            // label36
            // 
            resources.ApplyResources(this.label36, "label36");
            this.label36.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label36.Name = "label36";
            // 
            // label491
            // 
            resources.ApplyResources(this.label491, "label491");
            this.label491.BackColor = System.Drawing.Color.Transparent;
            this.label491.ForeColor = System.Drawing.Color.Black;
            this.label491.Name = "label491";
            // 
            // label501
            // 
            resources.ApplyResources(this.label501, "label501");
            this.label501.BackColor = System.Drawing.Color.Transparent;
            this.label501.ForeColor = System.Drawing.Color.Black;
            this.label501.Name = "label501";
            // 
            // label20
            // 
            resources.ApplyResources(this.label20, "label20");
            this.label20.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label20.Name = "label20";
            // 
            // label484
            // 
            resources.ApplyResources(this.label484, "label484");
            this.label484.BackColor = System.Drawing.Color.Transparent;
            this.label484.ForeColor = System.Drawing.Color.Black;
            this.label484.Name = "label484";
            this.label484.Click += new System.EventHandler(this.label484_Click);
            // 
            // label477
            // 
            resources.ApplyResources(this.label477, "label477");
            this.label477.BackColor = System.Drawing.Color.Transparent;
            this.label477.ForeColor = System.Drawing.Color.Black;
            this.label477.Name = "label477";
            // 
            // label35
            // 
            resources.ApplyResources(this.label35, "label35");
            this.label35.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label35.Name = "label35";
            // 
            // label199
            // 
            resources.ApplyResources(this.label199, "label199");
            this.label199.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label199.Name = "label199";
            // 
            // label34
            // 
            resources.ApplyResources(this.label34, "label34");
            this.label34.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label34.Name = "label34";
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label14.Name = "label14";
            // 
            // label465
            // 
            resources.ApplyResources(this.label465, "label465");
            this.label465.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label465.Name = "label465";
            // 
            // label33
            // 
            resources.ApplyResources(this.label33, "label33");
            this.label33.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label33.Name = "label33";
            // 
            // label99
            // 
            resources.ApplyResources(this.label99, "label99");
            this.label99.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label99.Name = "label99";
            // 
            // label45
            // 
            this.label45.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label45, "label45");
            this.label45.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label45.Name = "label45";
            // 
            // label32
            // 
            this.label32.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label32, "label32");
            this.label32.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label32.Name = "label32";
            // 
            // label25
            // 
            this.label25.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label25, "label25");
            this.label25.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label25.Name = "label25";
            // 
            // label441
            // 
            this.label441.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label441, "label441");
            this.label441.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label441.Name = "label441";
            // 
            // label31
            // 
            this.label31.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label31, "label31");
            this.label31.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label31.Name = "label31";
            // 
            // label24
            // 
            this.label24.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label24, "label24");
            this.label24.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label24.Name = "label24";
            // 
            // label43
            // 
            this.label43.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label43, "label43");
            this.label43.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label43.Name = "label43";
            // 
            // label29
            // 
            this.label29.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label29, "label29");
            this.label29.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label29.Name = "label29";
            // 
            // label23
            // 
            this.label23.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label23, "label23");
            this.label23.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label23.Name = "label23";
            // 
            // label42
            // 
            this.label42.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label42, "label42");
            this.label42.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label42.Name = "label42";
            // 
            // label28
            // 
            this.label28.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label28, "label28");
            this.label28.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label28.Name = "label28";
            // 
            // label22
            // 
            this.label22.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label22, "label22");
            this.label22.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label22.Name = "label22";
            // 
            // label41
            // 
            this.label41.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label41, "label41");
            this.label41.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label41.Name = "label41";
            // 
            // label27
            // 
            this.label27.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label27, "label27");
            this.label27.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label27.Name = "label27";
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label13, "label13");
            this.label13.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label13.Name = "label13";
            // 
            // label39
            // 
            resources.ApplyResources(this.label39, "label39");
            this.label39.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label39.Name = "label39";
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label26.Name = "label26";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label6.Name = "label6";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label5.Name = "label5";
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            resources.GetString("comboBox1.Items"),
            resources.GetString("comboBox1.Items1"),
            resources.GetString("comboBox1.Items2"),
            resources.GetString("comboBox1.Items3"),
            resources.GetString("comboBox1.Items4"),
            resources.GetString("comboBox1.Items5"),
            resources.GetString("comboBox1.Items6"),
            resources.GetString("comboBox1.Items7"),
            resources.GetString("comboBox1.Items8"),
            resources.GetString("comboBox1.Items9"),
            resources.GetString("comboBox1.Items10"),
            resources.GetString("comboBox1.Items11")});
            resources.ApplyResources(this.comboBox1, "comboBox1");
            this.comboBox1.Name = "comboBox1";
            // 
            // comboBox2
            // 
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Items.AddRange(new object[] {
            resources.GetString("comboBox2.Items"),
            resources.GetString("comboBox2.Items1"),
            resources.GetString("comboBox2.Items2"),
            resources.GetString("comboBox2.Items3"),
            resources.GetString("comboBox2.Items4"),
            resources.GetString("comboBox2.Items5"),
            resources.GetString("comboBox2.Items6"),
            resources.GetString("comboBox2.Items7"),
            resources.GetString("comboBox2.Items8"),
            resources.GetString("comboBox2.Items9")});
            resources.ApplyResources(this.comboBox2, "comboBox2");
            this.comboBox2.Name = "comboBox2";
            // 
            // label48
            // 
            resources.ApplyResources(this.label48, "label48");
            this.label48.ForeColor = System.Drawing.Color.FromArgb(144, 195, 80);
            this.label48.Name = "label48";
            // 
            // label50
            // 
            resources.ApplyResources(this.label50, "label50");
            this.label50.ForeColor = System.Drawing.Color.FromArgb(144, 195, 80);
            this.label50.Name = "label50";
            // 
            // label47
            // 
            resources.ApplyResources(this.label47, "label47");
            this.label47.ForeColor = System.Drawing.Color.FromArgb(144, 195, 80);
            this.label47.Name = "label47";
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.label49);
            this.panel3.Controls.Add(this.label59);
            this.panel3.Controls.Add(this.label61);
            this.panel3.Controls.Add(this.label58);
            this.panel3.Controls.Add(this.label57);
            this.panel3.Controls.Add(this.label56);
            this.panel3.Controls.Add(this.label48);
            this.panel3.Controls.Add(this.label10);
            this.panel3.Controls.Add(this.label55);
            this.panel3.Controls.Add(this.label112);
            this.panel3.Controls.Add(this.label109);
            this.panel3.Controls.Add(this.label111);
            this.panel3.Controls.Add(this.label95);
            this.panel3.Controls.Add(this.label50);
            this.panel3.Controls.Add(this.labeltemp1);
            this.panel3.Controls.Add(this.label47);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.panel3.Name = "panel3";
            // 
            // label49
            // 
            resources.ApplyResources(this.label49, "label49");
            this.label49.ForeColor = System.Drawing.Color.FromArgb(144, 195, 80);
            this.label49.Name = "label49";
            // 
            // label59
            // 
            resources.ApplyResources(this.label59, "label59");
            this.label59.ForeColor = System.Drawing.Color.FromArgb(144, 195, 80);
            this.label59.Name = "label59";
            // 
            // label61
            // 
            resources.ApplyResources(this.label61, "label61");
            this.label61.ForeColor = System.Drawing.Color.FromArgb(144, 195, 80);
            this.label61.Name = "label61";
            // 
            // label58
            // 
            resources.ApplyResources(this.label58, "label58");
            this.label58.ForeColor = System.Drawing.Color.FromArgb(144, 195, 80);
            this.label58.Name = "label58";
            // 
            // label57
            // 
            resources.ApplyResources(this.label57, "label57");
            this.label57.ForeColor = System.Drawing.Color.FromArgb(144, 195, 80);
            this.label57.Name = "label57";
            // 
            // label56
            // 
            resources.ApplyResources(this.label56, "label56");
            this.label56.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label56.Name = "label56";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label10.Name = "label10";
            // 
            // label55
            // 
            resources.ApplyResources(this.label55, "label55");
            this.label55.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label55.Name = "label55";
            // 
            // label112
            // 
            resources.ApplyResources(this.label112, "label112");
            this.label112.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label112.Name = "label112";
            // 
            // label109
            // 
            resources.ApplyResources(this.label109, "label109");
            this.label109.BackColor = System.Drawing.Color.Transparent;
            this.label109.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label109.Name = "label109";
            // 
            // label111
            // 
            resources.ApplyResources(this.label111, "label111");
            this.label111.BackColor = System.Drawing.Color.Transparent;
            this.label111.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label111.Name = "label111";
            // 
            // label95
            // 
            resources.ApplyResources(this.label95, "label95");
            this.label95.BackColor = System.Drawing.Color.Transparent;
            this.label95.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label95.Name = "label95";
            // 
            // labeltemp1
            // 
            resources.ApplyResources(this.labeltemp1, "labeltemp1");
            this.labeltemp1.BackColor = System.Drawing.Color.Transparent;
            this.labeltemp1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.labeltemp1.Name = "labeltemp1";
            // 
            // panel4
            // 
            this.panel4.BackColor = System.Drawing.Color.White;
            this.panel4.Controls.Add(this.label67);
            this.panel4.Controls.Add(this.label100);
            this.panel4.Controls.Add(this.label86);
            this.panel4.Controls.Add(this.label68);
            this.panel4.Controls.Add(this.label69);
            this.panel4.Controls.Add(this.label46);
            this.panel4.Controls.Add(this.label78);
            this.panel4.Controls.Add(this.label77);
            this.panel4.Controls.Add(this.label63);
            this.panel4.Controls.Add(this.label76);
            this.panel4.Controls.Add(this.label9);
            this.panel4.Controls.Add(this.label52);
            this.panel4.Controls.Add(this.label75);
            this.panel4.Controls.Add(this.label12);
            this.panel4.Controls.Add(this.label44);
            this.panel4.Controls.Add(this.label74);
            this.panel4.Controls.Add(this.label19);
            this.panel4.Controls.Add(this.label66);
            this.panel4.Controls.Add(this.label73);
            this.panel4.Controls.Add(this.label97);
            this.panel4.Controls.Add(this.label72);
            this.panel4.Controls.Add(this.lab_h);
            this.panel4.Controls.Add(this.label81);
            this.panel4.Controls.Add(this.label83);
            this.panel4.Controls.Add(this.label80);
            this.panel4.Controls.Add(this.label82);
            this.panel4.Controls.Add(this.label79);
            this.panel4.Controls.Add(this.label71);
            this.panel4.Controls.Add(this.label98);
            this.panel4.Controls.Add(this.textBox1);
            this.panel4.Controls.Add(this.pictureBox11);
            this.panel4.Controls.Add(this.pictureBox10);
            this.panel4.Controls.Add(this.pictureBox14);
            this.panel4.Controls.Add(this.pictureBox16);
            this.panel4.Controls.Add(this.pictureBox13);
            this.panel4.Controls.Add(this.pictureBox15);
            this.panel4.Controls.Add(this.pictureBox12);
            this.panel4.Controls.Add(this.pictureBox9);
            this.panel4.Controls.Add(this.label60);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // label67
            // 
            resources.ApplyResources(this.label67, "label67");
            this.label67.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label67.Name = "label67";
            // 
            // label100
            // 
            resources.ApplyResources(this.label100, "label100");
            this.label100.BackColor = System.Drawing.Color.Transparent;
            this.label100.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label100.Name = "label100";
            // 
            // label86
            // 
            this.label86.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label86, "label86");
            this.label86.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label86.Name = "label86";
            // 
            // label68
            // 
            resources.ApplyResources(this.label68, "label68");
            this.label68.BackColor = System.Drawing.Color.Transparent;
            this.label68.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label68.Name = "label68";
            // 
            // label69
            // 
            resources.ApplyResources(this.label69, "label69");
            this.label69.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label69.Name = "label69";
            // 
            // label46
            // 
            this.label46.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label46, "label46");
            this.label46.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label46.Name = "label46";
            // 
            // label78
            // 
            this.label78.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label78, "label78");
            this.label78.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label78.Name = "label78";
            // 
            // label77
            // 
            resources.ApplyResources(this.label77, "label77");
            this.label77.BackColor = System.Drawing.Color.Transparent;
            this.label77.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label77.Name = "label77";
            // 
            // label63
            // 
            resources.ApplyResources(this.label63, "label63");
            this.label63.BackColor = System.Drawing.Color.Transparent;
            this.label63.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label63.Name = "label63";
            // 
            // label76
            // 
            this.label76.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label76, "label76");
            this.label76.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label76.Name = "label76";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label9.Name = "label9";
            // 
            // label52
            // 
            this.label52.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label52, "label52");
            this.label52.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label52.Name = "label52";
            // 
            // label75
            // 
            this.label75.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label75, "label75");
            this.label75.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label75.Name = "label75";
            // 
            // label12
            // 
            this.label12.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label12, "label12");
            this.label12.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label12.Name = "label12";
            // 
            // label44
            // 
            this.label44.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label44, "label44");
            this.label44.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label44.Name = "label44";
            // 
            // label74
            // 
            resources.ApplyResources(this.label74, "label74");
            this.label74.BackColor = System.Drawing.Color.Transparent;
            this.label74.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label74.Name = "label74";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.BackColor = System.Drawing.Color.Transparent;
            this.label19.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label19.Name = "label19";
            // 
            // label66
            // 
            resources.ApplyResources(this.label66, "label66");
            this.label66.BackColor = System.Drawing.Color.Transparent;
            this.label66.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label66.Name = "label66";
            // 
            // label73
            // 
            resources.ApplyResources(this.label73, "label73");
            this.label73.BackColor = System.Drawing.Color.Transparent;
            this.label73.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label73.Name = "label73";
            // 
            // label97
            // 
            resources.ApplyResources(this.label97, "label97");
            this.label97.BackColor = System.Drawing.Color.Transparent;
            this.label97.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label97.Name = "label97";
            // 
            // label72
            // 
            this.label72.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.label72, "label72");
            this.label72.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.label72.Name = "label72";
            // 
            // lab_h
            // 
            this.lab_h.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lab_h, "lab_h");
            this.lab_h.ForeColor = System.Drawing.Color.FromArgb(144, 195, 36);
            this.lab_h.Name = "lab_h";
            // 
            // label81
            // 
            resources.ApplyResources(this.label81, "label81");
            this.label81.BackColor = System.Drawing.Color.Transparent;
            this.label81.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label81.Name = "label81";
            // 
            // label83
            // 
            resources.ApplyResources(this.label83, "label83");
            this.label83.BackColor = System.Drawing.Color.Transparent;
            this.label83.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label83.Name = "label83";
            // 
            // label80
            // 
            resources.ApplyResources(this.label80, "label80");
            this.label80.BackColor = System.Drawing.Color.Transparent;
            this.label80.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label80.Name = "label80";
            // 
            // label82
            // 
            resources.ApplyResources(this.label82, "label82");
            this.label82.BackColor = System.Drawing.Color.Transparent;
            this.label82.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label82.Name = "label82";
            // 
            // label79
            // 
            resources.ApplyResources(this.label79, "label79");
            this.label79.BackColor = System.Drawing.Color.Transparent;
            this.label79.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label79.Name = "label79";
            // 
            // label71
            // 
            resources.ApplyResources(this.label71, "label71");
            this.label71.BackColor = System.Drawing.Color.Transparent;
            this.label71.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label71.Name = "label71";
            // 
            // label98
            // 
            resources.ApplyResources(this.label98, "label98");
            this.label98.BackColor = System.Drawing.Color.Transparent;
            this.label98.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label98.Name = "label98";
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.White;
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.ForeColor = System.Drawing.Color.FromArgb(252, 97, 84);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            // 
            // pictureBox11
            // 
            this.pictureBox11.BackgroundImage = global::selrovo.cn.BMSPro.Properties.Resources.sx;
            resources.ApplyResources(this.pictureBox11, "pictureBox11");
            this.pictureBox11.Name = "pictureBox11";
            this.pictureBox11.TabStop = false;
            // 
            // pictureBox10
            // 
            this.pictureBox10.BackgroundImage = global::selrovo.cn.BMSPro.Properties.Resources.sx;
            resources.ApplyResources(this.pictureBox10, "pictureBox10");
            this.pictureBox10.Name = "pictureBox10";
            this.pictureBox10.TabStop = false;
            // 
            // pictureBox14
            // 
            this.pictureBox14.BackgroundImage = global::selrovo.cn.BMSPro.Properties.Resources.dianl1;
            resources.ApplyResources(this.pictureBox14, "pictureBox14");
            this.pictureBox14.Name = "pictureBox14";
            this.pictureBox14.TabStop = false;
            // 
            // pictureBox16
            // 
            this.pictureBox16.BackgroundImage = global::selrovo.cn.BMSPro.Properties.Resources.tx1;
            resources.ApplyResources(this.pictureBox16, "pictureBox16");
            this.pictureBox16.Name = "pictureBox16";
            this.pictureBox16.TabStop = false;
            // 
            // pictureBox13
            // 
            this.pictureBox13.BackgroundImage = global::selrovo.cn.BMSPro.Properties.Resources.anj1;
            resources.ApplyResources(this.pictureBox13, "pictureBox13");
            this.pictureBox13.Name = "pictureBox13";
            this.pictureBox13.TabStop = false;
            // 
            // pictureBox15
            // 
            this.pictureBox15.BackgroundImage = global::selrovo.cn.BMSPro.Properties.Resources.ble1;
            resources.ApplyResources(this.pictureBox15, "pictureBox15");
            this.pictureBox15.Name = "pictureBox15";
            this.pictureBox15.TabStop = false;
            // 
            // pictureBox12
            // 
            this.pictureBox12.BackgroundImage = global::selrovo.cn.BMSPro.Properties.Resources.yaos1;
            resources.ApplyResources(this.pictureBox12, "pictureBox12");
            this.pictureBox12.Name = "pictureBox12";
            this.pictureBox12.TabStop = false;
            // 
            // pictureBox9
            // 
            this.pictureBox9.BackgroundImage = global::selrovo.cn.BMSPro.Properties.Resources.jgs;
            resources.ApplyResources(this.pictureBox9, "pictureBox9");
            this.pictureBox9.Name = "pictureBox9";
            this.pictureBox9.TabStop = false;
            // 
            // label60
            // 
            resources.ApplyResources(this.label60, "label60");
            this.label60.BackColor = System.Drawing.Color.Transparent;
            this.label60.ForeColor = System.Drawing.Color.FromArgb(252, 97, 84);
            this.label60.Name = "label60";
            // 
            // BmsMain
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnl_Voltage);
            this.Controls.Add(this.panel2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "BmsMain";
            this.Load += new System.EventHandler(this.MianForm_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnl_Voltage.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.PictureBox pictureBox8;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label7_s;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label8_z;
        private System.Windows.Forms.Label lbl_TotalCurrent;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Label lbl_TotalVoltage;
        private System.Windows.Forms.Label label6_soc_k;
        private System.Windows.Forms.Panel pnl_Voltage;
        private selrovo.cn.BMSControl.UserProgress userProgress1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label199;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label99;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label label51;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Label label465;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Label label441;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.Label label57;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label112;
        private System.Windows.Forms.Label label501;
        private System.Windows.Forms.Label label491;
        private System.Windows.Forms.Label label484;
        private System.Windows.Forms.Label label477;
        private System.Windows.Forms.Label label109;
        private System.Windows.Forms.Label label111;
        private System.Windows.Forms.Label label95;
        private System.Windows.Forms.Label labeltemp1;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.PictureBox pictureBox9;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.PictureBox pictureBox10;
        private System.Windows.Forms.Label lab_h;
        private System.Windows.Forms.Label label98;
        private System.Windows.Forms.Label label63;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.Label label97;
        private System.Windows.Forms.Label label67;
        private System.Windows.Forms.Label label100;
        private System.Windows.Forms.Label label86;
        private System.Windows.Forms.Label label68;
        private System.Windows.Forms.Label label69;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.Label label78;
        private System.Windows.Forms.Label label77;
        private System.Windows.Forms.Label label76;
        private System.Windows.Forms.Label label75;
        private System.Windows.Forms.Label label74;
        private System.Windows.Forms.Label label73;
        private System.Windows.Forms.Label label72;
        private System.Windows.Forms.Label label71;
        private System.Windows.Forms.PictureBox pictureBox11;
        private System.Windows.Forms.Label label81;
        private System.Windows.Forms.Label label80;
        private System.Windows.Forms.Label label79;
        private System.Windows.Forms.PictureBox pictureBox14;
        private System.Windows.Forms.PictureBox pictureBox13;
        private System.Windows.Forms.PictureBox pictureBox12;
        private System.Windows.Forms.Label label83;
        private System.Windows.Forms.Label label82;
        private System.Windows.Forms.PictureBox pictureBox16;
        private System.Windows.Forms.PictureBox pictureBox15;
        private System.IO.Ports.SerialPort serialPort1;
        private System.Windows.Forms.Label label84;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label52;
        private System.Windows.Forms.Label label19;
    }
}
