namespace selrovo.cn.BMSPro
{
    partial class FrmCommSet
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCommSet));
            this.lblType = new System.Windows.Forms.Label();
            this.cmbType = new System.Windows.Forms.ComboBox();
            this.grpSerial = new System.Windows.Forms.GroupBox();
            this.lblPortName = new System.Windows.Forms.Label();
            this.cmbPortName = new System.Windows.Forms.ComboBox();
            this.lblBaudRate = new System.Windows.Forms.Label();
            this.cmbBaudRate = new System.Windows.Forms.ComboBox();
            this.lblDevAdd = new System.Windows.Forms.Label();
            this.numDevAdd = new System.Windows.Forms.NumericUpDown();
            this.lblSleepTime = new System.Windows.Forms.Label();
            this.numSleepTime = new System.Windows.Forms.NumericUpDown();
            this.grpCan = new System.Windows.Forms.GroupBox();
            this.lblDeviceType = new System.Windows.Forms.Label();
            this.cmbDeviceType = new System.Windows.Forms.ComboBox();
            this.lblDeviceIndex = new System.Windows.Forms.Label();
            this.numDeviceIndex = new System.Windows.Forms.NumericUpDown();
            this.lblCanRate = new System.Windows.Forms.Label();
            this.cmbCanRate = new System.Windows.Forms.ComboBox();
            this.lblCanChannel = new System.Windows.Forms.Label();
            this.numCanChannel = new System.Windows.Forms.NumericUpDown();
            this.lblWorkMode = new System.Windows.Forms.Label();
            this.cmbWorkMode = new System.Windows.Forms.ComboBox();
            this.lblDataType = new System.Windows.Forms.Label();
            this.cmbDataType = new System.Windows.Forms.ComboBox();
            this.lblDataFormat = new System.Windows.Forms.Label();
            this.cmbDataFormat = new System.Windows.Forms.ComboBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpSerial.SuspendLayout();
            this.grpCan.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblType
            // 
            resources.ApplyResources(this.lblType, "lblType");
            this.lblType.Name = "lblType";
            // 
            // cmbType
            // 
            this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbType.Items.AddRange(new object[] {
            resources.GetString("cmbType.Items"),
            resources.GetString("cmbType.Items1"),
            resources.GetString("cmbType.Items2")});
            resources.ApplyResources(this.cmbType, "cmbType");
            this.cmbType.Name = "cmbType";
            this.cmbType.SelectedIndexChanged += new System.EventHandler(this.cmbType_SelectedIndexChanged);
            // 
            // grpSerial
            // 
            this.grpSerial.Controls.Add(this.lblPortName);
            this.grpSerial.Controls.Add(this.cmbPortName);
            this.grpSerial.Controls.Add(this.lblBaudRate);
            this.grpSerial.Controls.Add(this.cmbBaudRate);
            this.grpSerial.Controls.Add(this.lblDevAdd);
            this.grpSerial.Controls.Add(this.numDevAdd);
            this.grpSerial.Controls.Add(this.lblSleepTime);
            this.grpSerial.Controls.Add(this.numSleepTime);
            resources.ApplyResources(this.grpSerial, "grpSerial");
            this.grpSerial.Name = "grpSerial";
            // 
            // lblPortName
            // 
            resources.ApplyResources(this.lblPortName, "lblPortName");
            this.lblPortName.Name = "lblPortName";
            // 
            // cmbPortName
            // 
            resources.ApplyResources(this.cmbPortName, "cmbPortName");
            this.cmbPortName.Name = "cmbPortName";
            // 
            // lblBaudRate
            // 
            resources.ApplyResources(this.lblBaudRate, "lblBaudRate");
            this.lblBaudRate.Name = "lblBaudRate";
            // 
            // cmbBaudRate
            // 
            resources.ApplyResources(this.cmbBaudRate, "cmbBaudRate");
            this.cmbBaudRate.Name = "cmbBaudRate";
            // 
            // lblDevAdd
            // 
            resources.ApplyResources(this.lblDevAdd, "lblDevAdd");
            this.lblDevAdd.Name = "lblDevAdd";
            // 
            // numDevAdd
            // 
            this.numDevAdd.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            resources.ApplyResources(this.numDevAdd, "numDevAdd");
            this.numDevAdd.Name = "numDevAdd";
            // 
            // lblSleepTime
            // 
            resources.ApplyResources(this.lblSleepTime, "lblSleepTime");
            this.lblSleepTime.Name = "lblSleepTime";
            // 
            // numSleepTime
            // 
            this.numSleepTime.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            resources.ApplyResources(this.numSleepTime, "numSleepTime");
            this.numSleepTime.Name = "numSleepTime";
            // 
            // grpCan
            // 
            this.grpCan.Controls.Add(this.lblDeviceType);
            this.grpCan.Controls.Add(this.cmbDeviceType);
            this.grpCan.Controls.Add(this.lblDeviceIndex);
            this.grpCan.Controls.Add(this.numDeviceIndex);
            this.grpCan.Controls.Add(this.lblCanRate);
            this.grpCan.Controls.Add(this.cmbCanRate);
            this.grpCan.Controls.Add(this.lblCanChannel);
            this.grpCan.Controls.Add(this.numCanChannel);
            this.grpCan.Controls.Add(this.lblWorkMode);
            this.grpCan.Controls.Add(this.cmbWorkMode);
            this.grpCan.Controls.Add(this.lblDataType);
            this.grpCan.Controls.Add(this.cmbDataType);
            this.grpCan.Controls.Add(this.lblDataFormat);
            this.grpCan.Controls.Add(this.cmbDataFormat);
            resources.ApplyResources(this.grpCan, "grpCan");
            this.grpCan.Name = "grpCan";
            // 
            // lblDeviceType
            // 
            resources.ApplyResources(this.lblDeviceType, "lblDeviceType");
            this.lblDeviceType.Name = "lblDeviceType";
            // 
            // cmbDeviceType
            // 
            this.cmbDeviceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbDeviceType, "cmbDeviceType");
            this.cmbDeviceType.Name = "cmbDeviceType";
            // 
            // lblDeviceIndex
            // 
            resources.ApplyResources(this.lblDeviceIndex, "lblDeviceIndex");
            this.lblDeviceIndex.Name = "lblDeviceIndex";
            // 
            // numDeviceIndex
            // 
            this.numDeviceIndex.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            resources.ApplyResources(this.numDeviceIndex, "numDeviceIndex");
            this.numDeviceIndex.Name = "numDeviceIndex";
            // 
            // lblCanRate
            // 
            resources.ApplyResources(this.lblCanRate, "lblCanRate");
            this.lblCanRate.Name = "lblCanRate";
            // 
            // cmbCanRate
            // 
            this.cmbCanRate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbCanRate, "cmbCanRate");
            this.cmbCanRate.Name = "cmbCanRate";
            // 
            // lblCanChannel
            // 
            resources.ApplyResources(this.lblCanChannel, "lblCanChannel");
            this.lblCanChannel.Name = "lblCanChannel";
            // 
            // numCanChannel
            // 
            this.numCanChannel.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            resources.ApplyResources(this.numCanChannel, "numCanChannel");
            this.numCanChannel.Name = "numCanChannel";
            // 
            // lblWorkMode
            // 
            resources.ApplyResources(this.lblWorkMode, "lblWorkMode");
            this.lblWorkMode.Name = "lblWorkMode";
            // 
            // cmbWorkMode
            // 
            this.cmbWorkMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWorkMode.Items.AddRange(new object[] {
            resources.GetString("cmbWorkMode.Items"),
            resources.GetString("cmbWorkMode.Items1")});
            resources.ApplyResources(this.cmbWorkMode, "cmbWorkMode");
            this.cmbWorkMode.Name = "cmbWorkMode";
            // 
            // lblDataType
            // 
            resources.ApplyResources(this.lblDataType, "lblDataType");
            this.lblDataType.Name = "lblDataType";
            // 
            // cmbDataType
            // 
            this.cmbDataType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDataType.Items.AddRange(new object[] {
            resources.GetString("cmbDataType.Items"),
            resources.GetString("cmbDataType.Items1")});
            resources.ApplyResources(this.cmbDataType, "cmbDataType");
            this.cmbDataType.Name = "cmbDataType";
            // 
            // lblDataFormat
            // 
            resources.ApplyResources(this.lblDataFormat, "lblDataFormat");
            this.lblDataFormat.Name = "lblDataFormat";
            // 
            // cmbDataFormat
            // 
            this.cmbDataFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDataFormat.Items.AddRange(new object[] {
            resources.GetString("cmbDataFormat.Items"),
            resources.GetString("cmbDataFormat.Items1")});
            resources.ApplyResources(this.cmbDataFormat, "cmbDataFormat");
            this.cmbDataFormat.Name = "cmbDataFormat";
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // FrmCommSet
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.cmbType);
            this.Controls.Add(this.grpSerial);
            this.Controls.Add(this.grpCan);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.Name = "FrmCommSet";
            this.grpSerial.ResumeLayout(false);
            this.grpCan.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.ComboBox cmbType;
        private System.Windows.Forms.GroupBox grpSerial;
        private System.Windows.Forms.Label lblPortName;
        private System.Windows.Forms.ComboBox cmbPortName;
        private System.Windows.Forms.Label lblBaudRate;
        private System.Windows.Forms.ComboBox cmbBaudRate;
        private System.Windows.Forms.Label lblDevAdd;
        private System.Windows.Forms.NumericUpDown numDevAdd;
        private System.Windows.Forms.Label lblSleepTime;
        private System.Windows.Forms.NumericUpDown numSleepTime;
        private System.Windows.Forms.GroupBox grpCan;
        private System.Windows.Forms.Label lblDeviceType;
        private System.Windows.Forms.ComboBox cmbDeviceType;
        private System.Windows.Forms.Label lblDeviceIndex;
        private System.Windows.Forms.NumericUpDown numDeviceIndex;
        private System.Windows.Forms.Label lblCanRate;
        private System.Windows.Forms.ComboBox cmbCanRate;
        private System.Windows.Forms.Label lblCanChannel;
        private System.Windows.Forms.NumericUpDown numCanChannel;
        private System.Windows.Forms.Label lblWorkMode;
        private System.Windows.Forms.ComboBox cmbWorkMode;
        private System.Windows.Forms.Label lblDataType;
        private System.Windows.Forms.ComboBox cmbDataType;
        private System.Windows.Forms.Label lblDataFormat;
        private System.Windows.Forms.ComboBox cmbDataFormat;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnCancel;
    }
}
