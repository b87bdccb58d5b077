/*
 * Polls a battery management board over a serial/RS485 port or a CAN adapter and turns each reply
 * frame into labels, per-cell voltage tiles and a running text log on the main window. The
 * constructor loads saved settings, MianForm_Load reads the XML device list, InitialInfo opens the
 * chosen link, and a 2-second System.Timers.Timer then drives OnTimedEvent, which sends command
 * 0x1D. Serial replies are read back in getDataCmd or getDataCmdT and passed to ReceviData; on
 * CAN, getCanDataCmd only sends, and InitialInfo registers ReceviData with CanUtil for the receive
 * side. ReceviData branches on the command byte (0x1D or 0x21) and writes into the shared msg
 * array, the min/max and total-voltage fields and the static Intervening_Variable state, and these
 * values carry over from one frame to the next. Cross-thread checks are switched off, so the timer
 * and the worker loops write to controls directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Forms;
using selrovo.cn.BMSControl;
using selrovo.cn.BMSDAL;
using selrovo.cn.BMSHelper;
using selrovo.cn.BMSModels;
using selrovo.cn.BMSPro.Properties;

namespace selrovo.cn.BMSPro
{
    /// <summary>
    /// 系统主界面
    /// </summary>
    public partial class BmsMain : Form
    {
        /// <summary>
        /// Builds a fresh CommSet that carries only the language code and hands it to
        /// SaveLugSetting, which persists just LugType; the form's own set field and
        /// Intervening_Variable.IsChinese are left as they are.
        /// </summary>
        public  void setLug(int type) {
            CommSet set = new CommSet();
            set.LugType = type;
            SaveLugSetting(set);
        }
        /// <summary>
        /// Same pattern as setLug for the password: only pwd is filled in, and SavePwdSetting both
        /// saves it and copies it into Intervening_Variable.pwd, which InitialInfo checks for a
        /// null or empty value.
        /// </summary>
        public  void setPwd(string pwd)
        {
            CommSet set = new CommSet();
            set.pwd = pwd;
            SavePwdSetting(set);
        }

        /// <summary>
        /// Step order matters: controls must exist before AutoControlSize registers them and before
        /// the combo boxes are set, and InitializeSystem must run before MianForm_Load because
        /// InitialInfo relies on the set field it fills.
        /// </summary>
        public BmsMain()
        {
            InitializeComponent();
            // Turns off WinForms cross-thread checks for the whole process, which lets the
            // System.Timers.Timer callback, the polling loops and ReceviData assign control
            // properties from non-UI threads without an exception.
            Control.CheckForIllegalCrossThreadCalls = false;
            AutoControlSize.RegisterFormControl(this);
            // comboBox2 is the polling-period selector: SendData and getDataCmdT compute
            // (SelectedIndex + 1) * 1000 ms, so index 0 means a 1000 ms base period.
            comboBox2.SelectedIndex = 0;
            //初始化系统基本数据
            InitializeSystem();
            // comboBox1_SelectedIndexChanged has no body, so selecting index 1 here only sets the
            // displayed choice.
            comboBox1.SelectedIndex = 1;
            //滚动
            panel1.AutoScroll = true;
            panel1.AutoScroll = true;
        }

        #region Common
        /// string 类型的当前时间
        private string CurrentTime
        {
            // Time of day in 24-hour HH:mm:ss form, used as the time column of the rows built in
            // AddLogMethod.
            get { return System.DateTime.Now.ToString("HH:mm:ss"); }
        }

        /// <summary>
        /// Wraps CommonMethods.myLang, not Intervening_Variable.IsChinese; the two language flags
        /// are set in different places (LoadDefaultSetting and LangEn/LangCh set the latter), and
        /// ReceviData reads Intervening_Variable.IsChinese while this property drives the log and
        /// alarm texts.
        /// </summary>
        private bool IsChinese
        {
            get => CommonMethods.myLang == Language.Chinese;
            set => CommonMethods.myLang = value ? Language.Chinese : Language.English;
        }

        #endregion
        /// <summary>
        /// 通讯配置参数
        /// </summary>
        public CommSet set = new CommSet();

        /// <summary>
        /// 存储配置参数
        /// </summary>
        private StoreSet storeSet = new StoreSet();

        private int CurrentBatteryCount = 36;
        /// <summary>
        /// BMS上传数据的IC数量
        /// </summary>
        private int cell_number =0;
      
        /// <summary>
        /// 周期计数
        /// </summary>
        private int CycleCount = 0;

        /// <summary>
        /// Copied from CycleCount in the 0x1D handler just before that frame's cycle count is
        /// decoded, so it holds the count from the previous frame, whichever command supplied it.
        /// </summary>
        private int LastCycleCount = 0;

        /// <summary>
        /// Set from totalVoltage (mV) whenever it is still zero or negative at that point of the
        /// 0x1D handler, so it latches the first positive pack total and then keeps it.
        /// </summary>
        private int LastVaToatl = 0;

        /// <summary>
        /// Charge state taken from frame flags: 0 charging, 1 discharging, 2 standby; SiglerBatter
        /// picks its charge or discharge formula from it and the 0x1D handler picks the
        /// pictureBox14 image.
        /// </summary>
        private int IsDsgFlag = 0;
        /// <summary>
        /// Latches Intervening_Variable.Remcap from the first 0x1D frame in which it is still zero;
        /// a frame reporting zero capacity leaves it at zero so a later frame sets it.
        /// </summary>
        private int RemCapLast = 0;
        /// <summary>
        /// Counts 0x1D frames that get past the msg[1] check; once it reaches 5 the next 0x1D frame
        /// clears textBox1, so the alarm text box holds about five frames of messages.
        /// </summary>
        private int Index_Tag = 0;
        /// <summary>
        /// Row of values shared between the pollers and ReceviData, one slot per field: 0 event
        /// number, 1 request time, 3 event text, 4 and 5 discharge and charge minutes, 6 cycle
        /// count, 7 SOC text, 8 to 10 capacities, 15 to 22 pack summary, 23 onward one cell voltage
        /// each, and 53 to 60 temperatures. ReceviData stops early on a frame when msg[1] is empty,
        /// so the pollers write a timestamp there before each request.
        /// </summary>
        public string[] msg = new string[128];
        /// <summary>
        /// Event counter that each logged event pre-increments, so the first event is numbered 1;
        /// it keeps counting across frames.
        /// </summary>
        public int msgIndex = 0;
        /// <summary>
        /// Read before the charge, discharge, standby and no-alarm events are added; the 0x21
        /// handler sets it back to false once the frame is processed.
        /// </summary>
        private bool IsWaring = false;

        /// <summary>
        /// Tiles in cell order: celvg[i] shows cell i of the latest 0x1D frame. AddCellVoltage
        /// rebuilds it whenever the frame's cell count differs from Count, and UpdateInfo and
        /// SetVoltageItems index into it directly.
        /// </summary>
        private List<CellVoltage> celvg = new List<CellVoltage>();
        List<int> cel_last = new List<int>();
        /// <summary>
        /// Per-cell charge and discharge figures written by SiglerBatter; 64 entries, one per
        /// possible cell index.
        /// </summary>
        private float[] chg_cur_cell = new float[64];
        private float[] dsg_cur_cell = new float[64];
        /// <summary>
        /// Raw cell voltage in millivolts from the latest 0x1D frame, written by UpdateInfo at the
        /// cell's index.
        /// </summary>
        private int[] val_cur_cell = new int[64];

        /// <summary>
        /// Running extremes over one frame, in millivolts: UpdateInfo compares each cell against
        /// them, and the 0x1D handler resets them to 0 and 5000 after use, so any cell below 5000
        /// mV can become the minimum in the next frame.
        /// </summary>
        private int max_cell = 0;
        /// <summary>
        /// Text forms in volts of the extreme cells, e.g. "3.5"; they keep the last values between
        /// frames and feed lab_h, label44 and the difference in label86.
        /// </summary>
        private string max_voltage = "";
        private string min_voltage = "";
        private int min_cell = 5000;
        /// <summary>
        /// Sum of all cell voltages in millivolts for the current frame; UpdateInfo zeroes it
        /// before summing, and it is divided by 1000 for display.
        /// </summary>
        private int totalVoltage = 0;
        /// <summary>
        /// 睡眠时间
        /// </summary>
        private int SleepTime = 700;
        /// <summary>
        /// Bit masks read by getBState: bits 0 to 7 of Equal_Buffer stand for cells 0 to 7, bits 0
        /// to 7 of Equal_Buffer1 for cells 8 to 15.
        /// </summary>
        int Equal_Buffer = 0, Equal_Buffer1 = 0;
        /// <summary>
        /// Temperature extremes of the last 0x1D frame; the handler restarts them at -100 and 100
        /// before comparing.
        /// </summary>
        private int max_temp = 0;
        private int min_temp = 0;
        /// <summary>
        /// Temperatures in whole degrees; the 0x21 handler reads them as big-endian 16-bit values
        /// and the 0x1D handler as truncated floats, so both frame types overwrite them.
        /// </summary>
        private int t1;
        private int t2;
        private int t3;
        /// <summary>
        /// Sensor names that go with max_temp and min_temp on label78 and label76.
        /// </summary>
        private string max_pos = "T1";
        private string min_pos = "T1";
        /// <summary>
        /// Device list file read in MianForm_Load; InitialInfo requires it to yield exactly one
        /// entry.
        /// </summary>
        private string xmlPath = Application.StartupPath + @"\Settings\Settings.xml";
        /// <summary>
        /// Application settings store; LoadDefaultSetting and LoadSaveSetting read it and every
        /// Save* method writes it back with Save().
        /// </summary>
        private Properties.Settings DefaultSetting = new Properties.Settings();
        /// <summary>
        /// Open sub-page codes; it starts with 0 and 2, and FormChangeMethod adds and removes codes
        /// as child forms are entered and left.
        /// </summary>
        ArrayList arraylist = new ArrayList() { 0, 2 };
        /// <summary>
        /// Latched to true by the first 0x1D frame that reports at least one cell.
        /// </summary>
        private bool isPower = false;
        /// <summary>
        /// Records initial control sizes in MianForm_Load and rescales them in
        /// MianForm_SizeChanged.
        /// </summary>
        private AutoSizeFormClass asc = new AutoSizeFormClass();
        /// <summary>
        /// Polling interval in ms: OnTimedEvent copies it into the timer's Interval, CmdData sleeps
        /// for it, and getDataCmd picks its reply wait from it. At 2000 neither short-wait range
        /// applies, so getDataCmd waits SleepTime.
        /// </summary>
        private int Sleep_time = 2000;
        private int Send_Time = 0;
        /// <summary>
        /// Toggle for GetBmsData and SendData: false sends 0x1D, true sends 0x21, and it flips
        /// after each send, so the two requests alternate.
        /// </summary>
        private bool IsStuta = false;
        private int LastScond = 0;
        /// <summary>
        /// Gate for the polling loops: while false, SendData and the CAN branch of GetBmsData send
        /// a time calibration instead of a data request. A serial calibration reply whose first
        /// byte is 235 and byte 4 is 255 sets it true, a reply with any other first byte sets it
        /// false, and SendTime and timer1_Tick set it true directly.
        /// </summary>
        private bool Is_SettingTime = false;
        /// <summary>
        /// Cleared to 0 when a calibration is acknowledged.
        /// </summary>
        private int Time_Flag = 0;
        /// <summary>
        /// Send_Flag counts requests since the last reply that DataReceived returned (getDataCmd
        /// resets it to 0 on a reply), so it measures consecutive misses; Revice_Flag counts every
        /// request made through getDataCmd.
        /// </summary>
        private int Send_Flag = 0;
        private int Revice_Flag = 0;
        /// <summary>
        /// Per-cell status bytes copied from a 0x21 frame; the layout depends on the cell count
        /// (24, 16 or 8), and other counts leave it untouched.
        /// </summary>
        private byte[] cell_statue = new byte[24];
        /// <summary>
        /// Estimated minutes derived in the 0x1D handler from the full capacity and the current;
        /// kept unchanged when the current truncates to 0.
        /// </summary>
        private float mins = 0;
        /// <summary>
        /// Remaining charge and discharge minutes from the 0x1D frame, with 0xFFFF mapped to 0.
        /// </summary>
        private int CHGRemTime = 0;
        private int DSGRemTime = 0;
        /// <summary>
        /// Width threshold in pixels: SetVoltageItems fits 8 to 10 tiles per row only when the form
        /// is wider than this, otherwise 7.
        /// </summary>
        private int frw_width = 1380;
        /// <summary>
        /// Only element 0 is used: byte 13 of the latest 0x1D frame, tested bit by bit for
        /// short-circuit and over-current events in both frame handlers.
        /// </summary>
        private byte[] ds_ch_byte = new byte[8];
        /// <summary>
        /// SOC text taken from byte 89 of a 0x1D frame, parsed back to a float for label6_soc_k.
        /// </summary>
        private string Remcap_Kae = "0";
        /// <summary>
        /// Zero-based positions of the highest and lowest cell from UpdateInfo; the labels show
        /// them plus one, so max_m 0 appears as No.1.
        /// </summary>
        private int max_m = 0;
        private int min_n = 0;
        /// <summary>
        /// Flips between 0 and 1 on each cell update pass in UpdateInfo.
        /// </summary>
        private int BlaceFlag = 0;
        /// <summary>
        /// Names of acknowledged alarms: AddLogMethod adds an alarm text when it is acked and
        /// removes it when the same text comes back unacked, checking Contains first so no text is
        /// stored twice.
        /// </summary>
        List<string> AlarmInfoList = new List<string>();


        #region CAN底层配置

        /// <summary>
        /// CAN channel number used by init_can and as the prefix of the SetValue paths, e.g.
        /// "0/baud_rate" when it is 0.
        /// </summary>
        private int channel_index_;
        /// <summary>
        /// Handles returned by the ZCAN open and init calls; both are also copied into CanUtil.
        /// </summary>
        private IntPtr device_handle_;
        private IntPtr channel_handle_;
        private IntPtr lin_channel_handle;
        private IProperty property_;
        /// <summary>
        /// Background receiver created once by start_can and then re-pointed at new handles on
        /// later starts.
        /// </summary>
        private recvdatathread recv_data_thread_;

        //设备类型及通道数量
        private DeviceInfo[] kDeviceType = new DeviceInfo[]{
			new DeviceInfo(3, 1),	//USBCAN1
			new DeviceInfo(4, 2),	//USBCAN2
			
			new DeviceInfo(16, 2),	//PCIECANFD-200U
			new DeviceInfo(20,1),	//USBCANFD-200U
			new DeviceInfo(21, 2),	//USBCANFD-100U
			new DeviceInfo(31, 4),	//USBCANFD-400U
			
			new DeviceInfo(38,1),	//USBCAN-I
			new DeviceInfo(39,2),	//USBCAN-II
			
			new DeviceInfo(62,2),	//USBCAN-II+
			new DeviceInfo(61,4),	//USBCAN-4E-U
			
			new DeviceInfo(41, 2),	//云盒子CANFDCOM_100IE修改了
			new DeviceInfo(76, 4),	//云盒子CANFDCOM_400IE修改了
			new DeviceInfo(59, 8),	//云盒子CANFDCOM_800U修改了
            new DeviceInfo(42, 1),  //iCANFD_40R
            new DeviceInfo(43, 1),  //iCANFD_800U

            new DeviceInfo(17, 1),  //PCIECANFD_400UT
            new DeviceInfo(12, 1),  //PEIECANFD_80UT
            new DeviceInfo(25, 1),  //USBCANFD_80UT
            new DeviceInfo(48, 2),  //ZCANPRO_USBCANFD_800U
            new DeviceInfo(49, 2),  //ZCANPRO_USBCANFD_400U
            new DeviceInfo(52, 4),  //ZCANPRO_USBCANFD_200U_2CH
            new DeviceInfo(53, 4),  //ZCANPRO_USBCANFD_100U_2CH
            new DeviceInfo(57, 8),  //云盒子ZCANPRO_CANFDCOM_800U
            new DeviceInfo(58, 8),  //云盒子ZCANPRO_CANFDCOM_400U
            
            new DeviceInfo(46, 1),  //USBCAN_4E_DTU
		};


        //波特率
        private uint[] kBaudrate = new uint[] {
			1000000, 800000, 500000, 250000, 125000,100000,50000, 20000, 10000, 5000
		};

        /// <summary>
        /// Set by openCan after a successful open and checked first by init_can; close_can clears
        /// it.
        /// </summary>
        private bool m_bOpen = false;
        /// <summary>
        /// When true, init_can skips the rate and standard settings and the channel configuration;
        /// close_can resets it to false.
        /// </summary>
        private bool m_bCloud = false;
        /// <summary>
        /// Set by start_can once ZCAN_StartCAN succeeds; InitialInfo copies it into
        /// CanUtil.canopened, which gates all CAN polling.
        /// </summary>
        private bool m_bStarted = false;
        #endregion

        #region 滚动条

        /// <summary>
        /// Blocking wait with better precision than Thread.Sleep alone: it sleeps for all but the
        /// last 16 ms and yields in a loop for the rest, checking a Stopwatch. For ms = 2000 it
        /// sleeps 1984 ms and then spins with Sleep(0) until 2000 ms have passed; for ms = 10,
        /// realMs is negative and the whole wait is spent yielding, which keeps a core busy.
        /// </summary>
        private static void Sleep(int ms)
        {
            var sw = System.Diagnostics.Stopwatch.StartNew();
            //小于16ms的时候，不停的让出当前线程执行时间片，准确度会很高
            int realMs = ms - 16;
            if (realMs > 0) //大于16ms的时候，让Thread.Sleep提供休眠功能，此时准确度不如上面高效，但是在这个时间段比Sleep高效
            {
                Thread.Sleep(realMs);
            }
            // Thread.Sleep(0) gives up the rest of the time slice without a minimum delay, so this
            // loop ends within about one scheduler slice of the target.
            while (sw.ElapsedMilliseconds < ms)
            {
                Thread.Sleep(0);
            }
        }
        #endregion

        /// <summary>
        /// INI file that LangEn and LangCh update with the chosen language.
        /// </summary>
        string SystemPath = Application.StartupPath + @"\Settings\System.ini";
        /// <summary>
        /// On closing, releases the CAN device if the CAN link is up and then kills the current
        /// process. Kill ends every thread at once, including the endless loops and the timer, so
        /// no later cleanup or other FormClosing handler runs and the close cannot be cancelled.
        /// </summary>
        private void FrmParmaSet_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (set.Type == 2 && CanUtil.canopened == 1)
                close_can();
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }


        /// <summary>
        /// Rescales all controls from the sizes recorded by asc.controllInitializeSize in
        /// MianForm_Load.
        /// </summary>
        private void MianForm_SizeChanged(object sender, EventArgs e)
        {
            asc.controlAutoSize(this);
        }

        /// <summary>
        /// 发送时间校准指令 
        /// </summary>
        private void SendTime()
        {
            // Endless loop that never returns, so it has to run on its own thread. Each pass
            // disables the polling timer, marks the clock as set, sleeps ten minutes and then, if
            // a serial port is open, sends a fresh calibration before re-enabling the timer;
            // polling through OnTimedEvent is paused during each ten-minute sleep.
            while (true)
            {
                _timer.Enabled = false;
                Is_SettingTime = true;
                Thread.Sleep(10 * 60 * 1000);
                if (Intervening_Variable.com_serialport != null)
                    GetSytemTime();
                _timer.Enabled = true;
            }
        }
        /// <summary>
        /// Elapsed fires on a thread-pool thread, not the UI thread, and with the default AutoReset
        /// it keeps firing; if a handler outlasts the interval, the next one can start on another
        /// thread while the first still runs.
        /// </summary>
        System.Timers.Timer _timer;
        /// <summary>
        /// Startup sequence: load the XML device list, open the link in InitialInfo, calibrate the
        /// clock over serial, then start the 2-second polling timer. If the XML file cannot be read
        /// the method returns after logging, so neither the link nor the timer is started here.
        /// </summary>
        private void MianForm_Load(object sender, EventArgs e)
        {
            Intervening_Variable.isMainGetData = true;
            // Closing the form then runs FrmParmaSet_FormClosing, which releases CAN and ends the
            // process.
            FormClosing += FrmParmaSet_FormClosing;
            try
            {
                // Throws on a missing or malformed file; the catch below logs the message and
                // returns.
                CommonMethods.ModbusRTUList = lanvoTra.ModbusRTUCFG.LoadXmlFile(xmlPath);
            }
            catch (Exception ex)
            {
                CommonMethods.AddLog(1, IsChinese ? "配置文件读取失败：" + ex.Message : "Config Read Error", false, false);
                return;
            }

            CommonMethods.AddLog(0, IsChinese ? "配置文件读取成功" : "Config Read Success", false, false);

            // On a successful serial open this assigns Intervening_Variable.com_serialport, which
            // the next check relies on.
            InitialInfo();

            // The clock calibration is sent twice back to back, each call waiting SleepTime for a
            // reply, and 100 ms more pass before the timer starts; if no serial port was opened,
            // no calibration is sent here.
            if (Intervening_Variable.com_serialport != null)
            {
                GetSytemTime();
                GetSytemTime();
                Thread.Sleep(100);
            }
            Intervening_Variable.isMainGetData = true;

            // The first tick comes after 2000 ms; from then on OnTimedEvent sets Interval to
            // Sleep_time on every tick.
            _timer = new System.Timers.Timer(2000);

            _timer.Elapsed += OnTimedEvent;

            _timer.Enabled = true;
            // Published through Intervening_Variable.timer1 so code outside this form can reach
            // the same timer.
            Intervening_Variable.timer1 = _timer;
            // Runs after the layout is complete so later SizeChanged events scale from these
            // recorded sizes.
            asc.controllInitializeSize(this);
        }


        /// <summary>
        /// Contains no await, so despite async it runs synchronously to completion on the caller's
        /// thread and returns a completed task; it performs one 0x1D poll after stamping msg[1].
        /// </summary>
        private async Task DoAsyncWork()
        {
            // 异步方法逻辑
            Console.WriteLine("异步任务开始执行...");
            msg[1] = DateTime.Now.ToString();
            if (Intervening_Variable.isMainGetData)
                getDataCmd(0x1D);
            Console.WriteLine("异步任务执行完毕。");
        }

        /// <summary>
        /// Endless polling loop for a dedicated thread: waits Sleep_time with the precise Sleep
        /// helper, stamps msg[1] so ReceviData accepts the reply, then requests 0x1D over serial.
        /// </summary>
        private void CmdData()
        {
            while (true)
            {
                Sleep(Sleep_time);
                msg[1] = DateTime.Now.ToString();
                if (Intervening_Variable.isMainGetData)
                    getDataCmd(0x1D);
            }
        }

        /// <summary>
        /// 数据刷新
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread every timer interval. Only command 0x1D is requested
            // here: over CAN when set.Type is 2 and CanUtil reports the link open, over serial for
            // types 1 and 3. All exceptions are swallowed so a bad frame or a closed port does not
            // stop the timer.
            try
            {
                // Resets the shared progress bar; getDataCmd and getCanDataCmd move it to 20, 40
                // or 50 and a parsed reply brings it to 100.
                Intervening_Variable.uCProcessLine.Value = 00;
                Intervening_Variable.IsRevice++;
                // Re-reads Sleep_time each tick, so a changed polling rate takes effect from the
                // next interval.
                _timer.Interval = Sleep_time;
                // Stamping msg[1] before the request matters: ReceviData stops processing a frame
                // early when msg[1] is empty, and it empties all of msg at the end of each 0x21
                // frame.
                msg[1] = DateTime.Now.ToString();
                if (Intervening_Variable.isMainGetData)
                {
                    // InitialInfo sets CanUtil.canopened from m_bStarted, so CAN polling starts
                    // only after start_can succeeded.
                    if (set.Type == 2 && CanUtil.canopened == 1)
                    {
                        getCanDataCmd(0x1D);
                    }
                    else if (set.Type == 1 || set.Type == 3)
                    {
                        getDataCmd(0x1D);
                    }
                }
            }
            catch
            {
            }
        }

        private void SettingBatteryValue()
        {
            // Hands the full read to Intervening_Variable.ReadAllData.
            Intervening_Variable.ReadAllData();
        }

        /// <summary>
        /// Alternating poller: in serial mode 0x1D and 0x21 requests take turns through IsStuta. In
        /// CAN mode it waits for IsReviceFinsh and sends a time calibration until Is_SettingTime is
        /// true, then alternates the same two requests through getDataCmd. Exceptions are
        /// swallowed.
        /// </summary>
        private void GetBmsData()
        {
            try
            {
                if (set.Type == 1)
                {
                    if (Intervening_Variable.isMainGetData && Intervening_Variable.com_serialport != null)
                    {
                        if (!IsStuta)
                        {
                            getDataCmd(0x1D);
                        }
                        else
                        {
                            // A null msg[1] would make the 0x21 handler throw on msg[1].Equals,
                            // and an empty one would make it skip the frame, so a timestamp is
                            // written first.
                            if (msg[1] == null || !(msg[1].Length > 0))
                                msg[1] = System.DateTime.Now.ToString();
                            getDataCmd(0x21);
                        }
                        // Flipped after each send, so the next call sends the other command.
                        IsStuta = !IsStuta;
                    }
                }
                else if (set.Type == 2 && CanUtil.canopened == 1)
                {
                    // IsReviceFinsh is set by GetSytemTime and by getDataCmd when no reply
                    // arrived; until it is true nothing is sent on CAN.
                    if (Intervening_Variable.IsReviceFinsh)
                    {
                        if (!Is_SettingTime)
                        {
                            GetSytemTime();
                        }
                        else
                        {
                            if (!IsStuta)
                            {
                                getDataCmd(0x1D);
                            }
                            else
                            {
                                getDataCmd(0x21);
                            }
                            IsStuta = !IsStuta;

                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// 初始化系统数据
        /// </summary>
        private void InitializeSystem()
        {
            //数据初始化
            CommonMethods.AddLog = MyAddLog;
            // AddLog is pointed at MyAddLog just before this so the failure log below has a
            // target. LoadDefaultSetting returns null when any stored value fails to convert; the
            // method then logs and returns.
            set = LoadDefaultSetting();
            // LoadSaveSetting likewise returns null on a conversion error.
            storeSet = LoadSaveSetting();
            if (set == null)
            {
                CommonMethods.AddLog(1, (IsChinese ? "通信配置信息读取失败" : "Setting Read Error"), false, false);
                return;
            }
        }

    


        #region 自定义方法

        /// <summary>
        /// Switches the UI to English: records the choice in System.ini, sets the UI culture of the
        /// calling thread and reapplies the form's localized resources.
        /// ComponentResourceManager.ApplyResources picks strings by the current thread's UI
        /// culture, so this must run on the UI thread for the change to reach the controls.
        /// </summary>
        public void LangEn()
        {
            Intervening_Variable.IsChinese = false;
            selrovo.cn.BMSHelper.IniConfigHelper.WriteIniData("当前语言", "语言名称", "英文", SystemPath);
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            ApplyResource(this);
        }

        /// <summary>
        /// Chinese counterpart of LangEn with the same order of steps; only
        /// Intervening_Variable.IsChinese changes, not CommonMethods.myLang.
        /// </summary>
        public void LangCh()
        {
            Intervening_Variable.IsChinese = true;
            selrovo.cn.BMSHelper.IniConfigHelper.WriteIniData("当前语言", "语言名称", "中文", SystemPath);
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("zh-CN");
            ApplyResource(this);
        }

        #endregion
        /// <summary>
        /// 发送指令查询
        /// </summary>
        private void SendData()
        {
            // Endless loop for a worker thread. Each pass waits half the period chosen in
            // comboBox2, e.g. index 0 gives (0 + 1) * 1000 / 2 = 500 ms and index 2 gives 1500 ms,
            // then, once the previous exchange is marked finished, sends either a time calibration
            // or the next of the alternating 0x1D and 0x21 requests. The same logic runs for
            // serial (type 1 with a port open) and for an open CAN link.
            while (true)
            {
                Thread.Sleep(0);
                // Reads comboBox2 from the worker thread on every pass, so a change in the UI
                // applies to the next wait.
                int int_time = (comboBox2.SelectedIndex + 1) * 1000;
                Thread.Sleep(int_time / 2);
                DateTime now = System.DateTime.Now;
                try
                {
                    if (set.Type == 1)
                    {
                        if (Intervening_Variable.isMainGetData && Intervening_Variable.com_serialport != null)
                        {
                            if (Intervening_Variable.IsReviceFinsh)
                            {
                                // A calibration is sent until a reply sets Is_SettingTime; only
                                // then do data requests start.
                                if (!Is_SettingTime)
                                {
                                    GetSytemTime();
                                }
                                else
                                {
                                    if (!IsStuta)
                                    {
                                        getDataCmd(0x1D);
                                    }
                                    else
                                    {
                                        getDataCmd(0x21);
                                    }
                                    IsStuta = !IsStuta;

                                }
                            }
                        }
                    }
                    else if (set.Type == 2 && CanUtil.canopened == 1)
                    {
                        if (Intervening_Variable.IsReviceFinsh)
                        {
                            if (!Is_SettingTime)
                            {
                                GetSytemTime();
                            }
                            else
                            {
                                if (!IsStuta)
                                {
                                    getDataCmd(0x1D);
                                }
                                else
                                {
                                    getDataCmd(0x21);
                                }
                                IsStuta = !IsStuta;

                            }
                        }
                    }
                }
                catch (Exception ex)
                {

                }

            }
        }
        /// <summary>
        /// 将10进制转换为BCD码
        /// </summary>
        /// <param name="bcd"></param>
        /// <returns></returns>
        private int bcd_decimal_code(int bcd)
        {
            // Converts 0 to 99 into packed BCD by adding 6 for every ten: 59 becomes 59 + 5 * 6 =
            // 89, which is 0x59, so each decimal digit sits in its own nibble. Values of 100 or
            // more no longer fit one byte as BCD.
            int result = (bcd + (bcd / 10) * 6);
            return result;
        }
        //校准时间
        private void GetSytemTime()
        {
            // Builds a 16-byte clock-setting frame from the PC clock, with the date and time
            // fields in BCD, and sends it over CAN or RS485. On serial it waits SleepTime, reads
            // whatever bytes are available and sets Is_SettingTime from the reply. It sets
            // IsReviceFinsh at the end on every path, so the next poll may proceed whether or not
            // a reply came.
            DateTime syste_time = DateTime.Now;
            int hour = syste_time.Hour;
            // Half-day flag: 1 for hours 0 to 12 (12 included), 0 for 13 to 23.
            int mer = 1;
            if (hour > 12)
            {
                mer = 0;
            }
            string year = syste_time.Year + "";
            string month = syste_time.Month + "";
            string day = syste_time.Day + "";
            string hourStr = hour + "";
            string minStr = syste_time.Minute + "";
            string second = syste_time.Second + "";
            // DayOfWeek.ToString gives the English day name regardless of culture, which the chain
            // below maps to 1 (Monday) through 7 (Sunday); int_week stays 1 if nothing matches.
            string week = syste_time.DayOfWeek + "";
            Byte int_week = 1;
            if (week.Equals("Monday"))
            {
                int_week = 1;
            }
            else if (week.Equals("Tuesday"))
            {
                int_week = 2;
            }
            else if (week.Equals("Wednesday"))
            {
                int_week = 3;
            }
            else if (week.Equals("Thursday"))
            {
                int_week = 4;
            }
            else if (week.Equals("Friday"))
            {
                int_week = 5;
            }
            else if (week.Equals("Saturday"))
            {
                int_week = 6;
            }
            else if (week.Equals("Sunday"))
            {
                int_week = 7;
            }
            //发送设置
            byte[] time = new byte[16];
            // Leading bytes 0 to 4 and the command byte 0x71 at 5; the values 235 and 210 are
            // written in decimal through Byte.Parse.
            time[0] = Byte.Parse("235");
            time[1] = byte.Parse("210");
            time[2] = 0x01;
            time[3] = 0x04;
            time[4] = 0xFF;
            //0x71 校准 
            time[5] = 0x71;
            // Characters 1 to 3 of the four-digit year are parsed, so the thousands digit is
            // dropped before the BCD conversion; month, day, hour, minute and second follow as one
            // BCD byte each.
            time[6] = (byte)(bcd_decimal_code(int.Parse(year.Substring(1, 3))));
            time[7] = (byte)(bcd_decimal_code(int.Parse(month)));
            time[8] = (byte)(bcd_decimal_code(int.Parse(day)));
            // E.g. hour 23 becomes 23 + 2 * 6 = 35, which is 0x23.
            time[9] = (byte)(bcd_decimal_code(int.Parse(hourStr)));
            time[10] = (byte)(bcd_decimal_code(int.Parse(minStr)));
            time[11] = (byte)(bcd_decimal_code(int.Parse(second)));
            // Byte 12 is the weekday as a plain 1 to 7, not BCD, and byte 13 the half-day flag.
            time[12] = int_week;
            time[13] = Byte.Parse(mer + "");
            // Communication type 3 changes only byte 1 of the frame.
            if (Intervening_Variable.CommType == 3)
            {
                time[1] = Byte.Parse("214");
            }
            // The checksum byte from Intervening_Variable.checkxorsum is computed after every
            // field, including the type-3 byte, is in place; the trailing byte 245 closes the
            // frame.
            time[14] = Intervening_Variable.checkxorsum(time, 3, 3);
            time[15] = Byte.Parse("245");
            // With an open CAN link the frame goes out through CanUtil and no reply is read here,
            // so Is_SettingTime is not changed on this path.
            if (set.Type == 2 && CanUtil.canopened == 1)
            {
                CanUtil.sendCanData(time);
            }
            else
            {
                int rs = Intervening_Variable.SendRS485DataApi(time, 16);
                // Waits SleepTime (700 ms) for the board to answer; whatever has arrived by then
                // is taken as the reply.
                Thread.Sleep(SleepTime);
                int toDo = Intervening_Variable.com_serialport.BytesToRead;
                byte[] buf_Result = new byte[toDo];
                // A reply whose first byte is 235 and whose byte 4 is 255, with more than four
                // bytes available, counts as an acknowledgement; any other first byte clears
                // Is_SettingTime, and an empty input buffer leaves it unchanged.
                if (toDo > 0 && Intervening_Variable.com_serialport.Read(buf_Result, 0, toDo) != 0)
                {
                    if (buf_Result[0] == 235)
                    {
                        if (toDo > 4 && buf_Result[4] == 255)
                        {
                            Is_SettingTime = true;
                            Time_Flag = 0;

                        }
                    }
                    else
                    {
                        Is_SettingTime = false;
                    }
                }
            }

            // Set on every path, so a failed or unanswered calibration still lets the next poll
            // run.
            Intervening_Variable.IsReviceFinsh = true;
        }
        /// <summary>
        /// Serial request and reply for one command: builds the frame with getParmas, sends 8
        /// bytes, waits, reads with DataReceived and hands any reply to ReceviData. The wait
        /// depends on Sleep_time: strictly between 500 and 750 gives 400 ms, below 250 gives 200
        /// ms, and anything else, including the default 2000, gives SleepTime (700 ms).
        /// </summary>
        private void getDataCmd(byte cmd)
        {
            Send_Flag++;
            Revice_Flag++;


            byte[] buf = Intervening_Variable.getParmas(cmd);
            Intervening_Variable.SendRS485DataApi(buf, 8);
            // Progress reaches 20 after sending, 50 after waiting and 100 once ReceviData returns
            // without throwing.
            Intervening_Variable.uCProcessLine.Value = 20;
            if (Sleep_time < 750 && Sleep_time > 500)
            {
                Thread.Sleep(400);
            }
            else if (Sleep_time < 250)
            {
                Thread.Sleep(200);
            }
            else
            {
                Thread.Sleep(SleepTime);
            }
            Intervening_Variable.uCProcessLine.Value = 50;
            // null means nothing usable arrived; IsReviceFinsh is then set so the alternating
            // pollers may send again.
            buf = Intervening_Variable.DataReceived();
            if (buf != null)
            {
                // A reply resets the consecutive-miss counter.
                Send_Flag = 0;
                // Parsing errors, such as an index past the end of a short frame, are swallowed so
                // one bad frame does not end polling; the progress bar then stays at 50.
                try
                {
                    ReceviData(buf);
                    Intervening_Variable.uCProcessLine.Value = 100;

                }
                catch (Exception ex)
                {

                }
            }
            else
            {
                Intervening_Variable.IsReviceFinsh = true;
            }
        }

        /// <summary>
        /// Returns comboBox2, the polling-period selector, which timer1_Tick passes to getDataCmdT.
        /// </summary>
        private ComboBox GetComboBox1()
        {
            return comboBox2;
        }
        /// <summary>
        /// Asynchronous variant used by timer1_Tick: sends 9 bytes, awaits 300 ms without blocking,
        /// then polls DataReceived every 10 ms until a frame of the expected length arrives (70
        /// bytes for 0x1D, 81 otherwise) or the retry budget runs out. The budget comes from
        /// comboBox2: with index 0, tag = 1000 / 2 - 300 = 200 and the loop stops once falg reaches
        /// 100, about nine retries; with index 1, tag = 700 and it stops at falg 600, about 59
        /// retries.
        /// </summary>
        private async Task getDataCmdT(byte cmd, ComboBox comboBox1)
        {
            byte[] buf = Intervening_Variable.getParmas(cmd);
            Intervening_Variable.SendRS485DataApi(buf, 9);
            int int_time = (comboBox1.SelectedIndex + 1) * 1000;
            await Task.Delay(300);
            buf = Intervening_Variable.DataReceived();
            int tag = int_time / 2 - 300;
            int falg = 10;
            int len = 81;
            if (cmd == 0x1D)
            {
                len = 70;
            }
            while (buf == null || buf.Length < len)
            {
                // Thread.Sleep blocks the thread running the continuation after the await, unlike
                // the Task.Delay above.
                System.Threading.Thread.Sleep(10);
                buf = Intervening_Variable.DataReceived();
                falg += 10;
                if (!(tag - falg > 100))
                    break;
            }
            // A short or missing reply is not parsed; the exchange is marked finished and a
            // failure is logged instead.
            if (buf != null && buf.Length >= len)
            {
                ReceviData(buf);
            }
            else {
                Intervening_Variable.IsReviceFinsh = true;
                CommonMethods.AddLog(0, "获取数据失败", false, false);
            }
        }
        /// <summary>
        /// Sends the command over CAN and leaves the progress bar at 40; replies are not read here,
        /// since InitialInfo registers ReceviData with CanUtil for the receive side.
        /// </summary>
        private void getCanDataCmd(Byte cmd)
        {
            Intervening_Variable.uCProcessLine.Value = 20;
            byte[] buf = Intervening_Variable.getParmas(cmd);
            CanUtil.can_send(buf);
            Intervening_Variable.uCProcessLine.Value = 40;


        }

        /// <summary>
        /// Parser for every reply frame. Only frames whose first byte is 235 or 189 are examined;
        /// byte 4 selects the kind (255 with byte 5 equal to 0x20 is a warning frame, 0x77 a data
        /// frame) and byte 5 the command. Offsets are fixed per command, so a frame shorter than
        /// the largest offset read throws IndexOutOfRangeException, which getDataCmd catches.
        /// Multi-byte integers are big-endian, e.g. bytes 0x01 and 0x2C give 300, while floats go
        /// through BitConverter in the machine's byte order.
        /// </summary>
        private void ReceviData(byte[] temp_rev)
        {
            if (temp_rev[0] == 235 || temp_rev[0] == 189)
            {
                int id_temp = temp_rev[3];
                if (temp_rev[4] == 255)
                {
                    // Warning frame: bytes 6 to 19 each carry a warning code, mostly 1 for active;
                    // temperature bytes 12 and 13 use 0x11 for high and 0x21 for low, and byte 15
                    // uses 1 for high and 2 for low.
                    if (temp_rev[5] == 0x20)
                    {
                        if (temp_rev[6] == 1)
                        {
                            CommonMethods.AddLog(0, "单体过压警告", false, false);
                        }
                        else if (temp_rev[6] == 2)
                        {
                            CommonMethods.AddLog(0, "总体过压警告", false, false);
                        }
                        else if (temp_rev[6] == 16)
                        {
                            CommonMethods.AddLog(0, "电池已充满", false, false);
                        }
                        if (temp_rev[7] == 1)
                        {
                            CommonMethods.AddLog(0, "单体过压警告", false, false);
                        }
                        else if (temp_rev[7] == 2)
                        {
                            CommonMethods.AddLog(0, "总体过压警告", false, false);
                        }
                        if (temp_rev[8] == 1)
                        {
                            CommonMethods.AddLog(0, "单节电池过压警告", false, false);
                        }
                        if (temp_rev[9] == 1)
                        {
                            CommonMethods.AddLog(0, "单节电池欠压警告", false, false);
                        }
                        if (temp_rev[10] == 1)
                        {
                            CommonMethods.AddLog(0, "总体过压警告", false, false);
                        }
                        if (temp_rev[11] == 1)
                        {
                            CommonMethods.AddLog(0, "总体欠压警告", false, false);
                        }
                        if (temp_rev[12] == 0x11)
                        {
                            CommonMethods.AddLog(0, "充电高温警告", false, false);
                        }
                        if (temp_rev[12] == 0x21)
                        {
                            CommonMethods.AddLog(0, "充电低温警告", false, false);
                        }
                        if (temp_rev[13] == 0x11)
                        {
                            CommonMethods.AddLog(0, "放电高温警告", false, false);
                        }
                        if (temp_rev[13] == 0x21)
                        {
                            CommonMethods.AddLog(0, "放电低温警告", false, false);
                        }
                        if (temp_rev[14] == 1)
                        {
                            CommonMethods.AddLog(0, "mos管高温警告", false, false);
                        }
                        if (temp_rev[15] == 1)
                        {
                            CommonMethods.AddLog(0, "板子高温警告", false, false);
                        }
                        if (temp_rev[15] == 2)
                        {
                            CommonMethods.AddLog(0, "板子低温警告", false, false);
                        }
                        if (temp_rev[16] == 1)
                        {
                            CommonMethods.AddLog(0, "压差过大警告", false, false);
                        }
                        if (temp_rev[17] == 1)
                        {
                            CommonMethods.AddLog(0, "soc警告", false, false);
                        }
                        if (temp_rev[18] == 1)
                        {
                            CommonMethods.AddLog(0, "充电过流警告", false, false);
                        }
                        if (temp_rev[19] == 1)
                        {
                            CommonMethods.AddLog(0, "放电过流警告", false, false);
                        }
                    }
                }
                // Data frame: command 0x21 carries settings, statuses and temperatures, command
                // 0x1D the live pack data and the cell voltages.
                if (temp_rev[4] == 0x77)
                {
                    switch ((int)temp_rev[5])
                    {
                        case 0x21:
                            // An empty msg[1] skips the frame and a null one throws; msg is
                            // cleared at the end of each 0x21 frame, so the poller must stamp
                            // msg[1] again before the next 0x21 reply is processed.
                            if (msg[1].Equals(""))
                                break;
                            // Four bytes read as a float in the machine's byte order: on a
                            // little-endian PC byte 56 is the least significant.
                            Intervening_Variable.sampling_resister = BitConverter.ToSingle(new byte[] { temp_rev[56], temp_rev[57], temp_rev[58], temp_rev[59] }, 0) + "";
                            string a = BitConverter.ToSingle(new byte[] { temp_rev[109], temp_rev[110], temp_rev[111], temp_rev[112] }, 0) + "";
                            // Scales to thousandths and truncates, e.g. a float of 1.2345 gives
                            // 1234.
                            float result = float.Parse(a) * 1000;
                            int c = (int)result;
                            Intervening_Variable.adc2_k = c + "";
                            #region 高低6相电芯检测
                            // Copies per-cell status bytes by cell count: 24 cells take bytes 60
                            // to 75 into slots 0 to 15 and bytes 113 to 120 into slots 16 to 23,
                            // 16 cells take only bytes 60 to 75, and 8 cells take bytes 113 to 120
                            // into slots 0 to 7.
                            if (Intervening_Variable.cell_number == 24)
                            {
                                for (int k = 0; k < 16; k++)
                                {
                                    cell_statue[k] = temp_rev[60 + k];
                                }
                                for (int k = 0; k < 8; k++)
                                {
                                    cell_statue[k + 16] = temp_rev[113 + k];
                                }
                            }
                            else if (Intervening_Variable.cell_number == 16)
                            {
                                //16节
                                for (int k = 0; k < 16; k++)
                                {
                                    cell_statue[k] = temp_rev[60 + k];
                                }
                            }
                            else if (Intervening_Variable.cell_number == 8)
                            {
                                for (int k = 0; k < 8; k++)
                                {
                                    cell_statue[k] = temp_rev[113 + k];
                                }
                            }
                            #endregion
                            // Cycle count, big-endian over bytes 107 and 108, e.g. 0x01 and 0x2C
                            // give 300.
                            CycleCount = temp_rev[107] * 256 + temp_rev[108];
                            msg[6] = CycleCount + "";
                            label67.Text = CycleCount + "";
                            msg[13] = "";
                            msg[16] = lbl_TotalCurrent.Text;
                           // Six temperatures, each a big-endian unsigned 16-bit value shown as
                           // whole degrees; the label order does not follow the byte order
                           // (label61 takes bytes 98 and 99, label50 bytes 96 and 97).
                           t1 = temp_rev[90] * 256 + temp_rev[91];
                            label47.Text = t1 + " ℃";
                            msg[53] = t1 + "";
                            t2 = temp_rev[92] * 256 + temp_rev[93];
                            label48.Text = t2 + " ℃";
                            msg[54] = t2 + "";
                            t3 = temp_rev[94] * 256 + temp_rev[95];
                            label57.Text = t3 + " ℃";
                            msg[55] = t3 + "";
                            int itemp = temp_rev[98] * 256 + temp_rev[99];
                            label61.Text = itemp + " ℃";
                            msg[56] = itemp + "";
                            int itemp1 = temp_rev[96] * 256 + temp_rev[97];
                            label50.Text = itemp1 + " ℃";
                            msg[57] = itemp1 + "";
                            int itemp2 = temp_rev[100] * 256 + temp_rev[101];
                            label49.Text = itemp2 + " ℃";
                            msg[58] = itemp2 + "";


                            #region 字符换颜色
                            // Switch states at bytes 102 and 103: 1 shows ON in green, 0 or 2
                            // shows OFF in red, and any other value leaves the label as it was.
                            if (temp_rev[102] == 0)
                            {
                                label7.Text = "OFF";
                                label7.ForeColor = System.Drawing.Color.Red;
                                Color[] colors = new Color[] { Color.FromArgb(218, 31, 63) };
                            }
                            else if (temp_rev[102] == 1)
                            {
                                Color[] colors = new Color[] { Color.FromArgb(76, 176, 80) };
                                label7.Text = "ON";
                                label7.ForeColor = Color.FromArgb(78, 170, 81);
                            }
                            else if (temp_rev[102] == 2)
                            {
                                Color[] colors = new Color[] { Color.FromArgb(255, 77, 59) };
                                label7.Text = "OFF";
                                label7.ForeColor = System.Drawing.Color.Red;
                            }
                            if (temp_rev[103] == 0)
                            {
                                Color[] colors = new Color[] { Color.FromArgb(241, 206, 107) };
                                label8.Text = "OFF";
                                label8.ForeColor = System.Drawing.Color.Red;
                            }
                            else if (temp_rev[103] == 1)
                            {
                                Color[] colors = new Color[] { Color.FromArgb(76, 176, 80) };
                                label8.Text = "ON";
                                label8.ForeColor = Color.FromArgb(78, 170, 81);
                            }
                            else if (temp_rev[103] == 2)
                            {
                                Color[] colors = new Color[] { Color.FromArgb(241, 206, 107) };
                                label8.Text = "OFF";
                                label8.ForeColor = System.Drawing.Color.Red;
                            }
                            #endregion
                            #region 添加日志
                            // Event section: each active flag takes the next event number into
                            // msg[0] and its text into msg[3]; later events in the same frame
                            // overwrite earlier ones in those two slots.
                            if (temp_rev[76] == 1)
                            {
                                msg[0] = "  " + (++msgIndex);
                                msg[3] = "单体过压";

                            }
                            else if (temp_rev[76] == 2)
                            {
                                msg[0] = "  " + (++msgIndex);
                                msg[3] = "总体体过压";
                                AddData();
                            }
                            else if (temp_rev[76] == 0x10)
                            {
                                msg[0] = "  " + (++msgIndex);
                                msg[3] = "已充满";
                                AddData();
                            }
                            if (temp_rev[78] == 1)
                            {
                                msg[0] = "  " + (++msgIndex);
                                msg[3] = "单节电池过压";
                                AddData();
                            }
                            ////判断单体欠压1
                            if (temp_rev[50] == 1)
                            {
                                msg[0] = "  " + (++msgIndex);
                                msg[3] = "单节电池欠压";
                                AddData();
                            }

                            ////判断总体过压1
                            if (temp_rev[51] == 1)
                            {
                                msg[0] = "  " + (++msgIndex);
                                msg[3] = "总体过压";
                                AddData();
                            }

                            ////判断总体欠压1
                            if (temp_rev[52] == 1)
                            {
                                msg[0] = "  " + (++msgIndex);
                                msg[3] = "总体欠压告警";
                                AddData();
                            }

                            if (temp_rev[53] == 0x11)
                            {
                                msg[0] = "  " + (++msgIndex);
                                msg[3] = "充电高温";
                                AddData();
                            }
                            if (temp_rev[53] == 0x21)
                            {
                                msg[0] = "  " + (++msgIndex);
                                msg[3] = "充电低温";
                                AddData();
                            }

                            if (temp_rev[54] == 0x11)
                            {
                                msg[0] = "  " + (++msgIndex);
                                msg[3] = "放电高温";
                                AddData();
                            }
                            if (temp_rev[54] == 0x21)
                            {
                                msg[0] = (++msgIndex) + "";
                                msg[3] = "放电低温";
                                AddData();
                            }
                            if (temp_rev[55] == 1)
                            {
                                msg[0] = "  " + (++msgIndex);
                                msg[3] = "mos管高温";
                                AddData();
                            }
                            if (temp_rev[55] == 1)
                            {
                                msg[0] = "  " + (++msgIndex);
                                msg[3] = "板子高温";
                                AddData();
                            }
                            if (temp_rev[56] == 2)
                            {
                                msg[0] = "  " + (++msgIndex);
                                msg[3] = "板子低温";
                                AddData();
                            }

                            if (temp_rev[57] == 1)
                            {
                                msg[0] = "  " + (++msgIndex);
                                msg[3] = "压差过大";
                                AddData();
                            }

                            if (temp_rev[58] == 1)
                            {
                                CommonMethods.AddLog(0, "soc过低告警", false, false);
                                msg[0] = "  " + (++msgIndex);
                                msg[3] = "soc过低告警";
                                AddData();
                            }
                            if (temp_rev[59] == 1)
                            {
                                msg[0] = "  " + (++msgIndex);
                                msg[3] = "充电过流";
                                AddData();
                            }
                            if (temp_rev[60] == 1)
                            {
                                msg[0] = "  " + (++msgIndex);
                                msg[3] = "放电过流1告警";
                                AddData();
                            }

                            /****************充电流程判断*************/
                            //0::充满；1:充电；2:放电;3:待机
                            if (temp_rev[87] == 1)
                            {
                                msg[0] = (++msgIndex) + "";
                                msg[3] = "充电";
                                IsDsgFlag = 0;
                                if (!IsWaring)
                                    AddData();
                            }
                            if (temp_rev[88] == 1)
                            {
                                msg[0] = (++msgIndex) + "";
                                msg[3] = "放电";

                                IsDsgFlag = 1;
                                if (!IsWaring)
                                    AddData();
                            }
                            #region 芯片告警状态
                            /*添加 LOG*/
                            if (temp_rev[38] == 1)
                            {
                                msg[0] = (++msgIndex) + "";
                                msg[3] = "芯片断线告警";
                                AddData();
                            }
                            if (temp_rev[39] == 1)
                            {
                                msg[0] = (++msgIndex) + "";
                                msg[3] = "电芯温度过热告警";
                                AddData();
                            }
                            if (temp_rev[40] == 1)
                            {
                                msg[0] = (++msgIndex) + "";
                                msg[3] = "电芯放电低温告警";
                                AddData();
                            }

                            if (temp_rev[41] == 1)
                            {
                                msg[0] = (++msgIndex) + "";
                                msg[3] = "电芯充电低温告警";
                                AddData();
                            }
                            if (temp_rev[42] == 1)
                            {
                                msg[0] = (++msgIndex) + "";
                                msg[3] = "电芯充电高温告警";
                                AddData();
                            }
                            if (temp_rev[43] == 1)
                            {
                                msg[0] = (++msgIndex) + "";
                                msg[3] = "电芯放电高温告警";
                                AddData();
                            }
                            if (temp_rev[44] == 1)
                            {
                                msg[0] = (++msgIndex) + "";
                                msg[3] = "PWM放电短路告警";
                                AddData();
                            }
                            if (temp_rev[45] == 1)
                            {
                                msg[0] = (++msgIndex) + "";
                                msg[3] = "PWM放电过流2告警";
                                AddData();
                            }
                            if (temp_rev[46] == 1)
                            {
                                msg[0] = (++msgIndex) + "";
                                msg[3] = "电芯放电短路告警";
                                AddData();
                            }
                            if (temp_rev[47] == 1)
                            {
                                msg[0] = (++msgIndex) + "";
                                msg[3] = "电芯放电过流2告警";
                                AddData();
                            }
                            if (temp_rev[48] == 1)
                            {
                                msg[0] = (++msgIndex) + "";
                                msg[3] = "电芯放电过流1告警";

                            }
                            if (temp_rev[49] == 1)
                            {
                                msg[0] = (++msgIndex) + "";
                                msg[3] = "电芯过放告警";
                                AddData();
                            }
                            if (temp_rev[50] == 1)
                            {
                                msg[0] = (++msgIndex) + "";
                                msg[3] = "电芯过压告警";

                            }



                            if (temp_rev[40] == 1)
                            {
                                msg[0] = (++msgIndex) + "";
                                msg[3] = "温度采集失效";
                                AddData();
                            }
                            if (temp_rev[41] == 1)
                            {
                                msg[0] = (++msgIndex) + "";
                                msg[3] = "单节电池小于1.5v";
                                AddData();
                            }
                            if (temp_rev[42] == 1)
                            {
                                msg[0] = (++msgIndex) + "";
                                msg[3] = "电压采集失效";
                                AddData();
                            }
                            // Uses byte 13 from the most recent 0x1D frame, not from this frame.
                            // The checks form an else-if chain, so at most one of these events is
                            // added, and a value of exactly 4 adds none.
                            if (ds_ch_byte[0] == 0x4)
                            {
                            }
                            else if ((ds_ch_byte[0] & 0x1) == 1)
                            {
                                msg[0] = "  " + (++msgIndex);
                                msg[3] = "短路告警";
                                AddData();
                            }
                            else if ((ds_ch_byte[0] & 0x2) == 2)
                            {
                                msg[0] = "  " + (++msgIndex);
                                msg[3] = "放电过流1告警";
                                AddData();
                            }
                            else if ((ds_ch_byte[0] & 0x3) == 3)
                            {
                                msg[0] = "  " + (++msgIndex);
                                msg[3] = "放电过流1短路告警";
                                AddData();
                            }
                            else if ((ds_ch_byte[0] & 0x4) == 0x4)
                            {
                                msg[0] = "  " + (++msgIndex);
                                msg[3] = "充电过流告警";
                                AddData();
                            }
                            //判断待机
                            if (temp_rev[104] == 0 && temp_rev[105] == 0)
                            {
                                if (!IsWaring)
                                {
                                    IsDsgFlag = 2;
                                    msg[0] = (++msgIndex) + "";
                                    msg[3] = "待机";
                                    AddData();
                                }
                            }
                            // While IsWaring is false, every 0x21 frame ends with a no-alarm
                            // event.
                            if (!IsWaring)
                            {
                                msg[0] = (++msgIndex) + "";
                                msg[3] = "无告警";
                                AddData();
                            }
                            // totalVoltage is zeroed here; the next UpdateInfo pass rebuilds it
                            // from the cell voltages.
                            totalVoltage = 0;
                            #endregion

                            IsWaring = false;
                            // Clears all 128 slots, msg[1] included, so the next 0x21 frame is
                            // skipped unless a poller stamps msg[1] first.
                            for (int j = 0; j < msg.Length; j++)
                            {
                                msg[j] = "";
                            }
                            #endregion
                            break;
                        case 0x1D:
                            // The text box holds about five frames of alarm lines before it is
                            // cleared.
                            if (Index_Tag >= 5)
                            {
                                textBox1.Clear();
                                Index_Tag = 0;
                            }
                            pictureBox16.Image = Resources.tx2;
                            // rev_bytes must hold this frame when UpdateInfo runs below: the first
                            // voltage tile UpdateInfo finds takes the array and sets rev_bytes to
                            // null, so the remaining tiles see nothing and the cell pass happens
                            // once per frame.
                            Intervening_Variable.rev_bytes = null;
                            Intervening_Variable.rev_bytes = temp_rev;
                            label46.Text = temp_rev[6] + "";
                            //串数
                            Intervening_Variable.cell_number = temp_rev[6];
                            Intervening_Variable.Pack_type = temp_rev[12];
                            cell_number = temp_rev[6];
                            // Tiles are rebuilt only when the count changes, e.g. going from 16 to
                            // 24 cells clears and recreates all 24 tiles.
                            if (celvg.Count != temp_rev[6])
                            {
                                AddCellVoltage(temp_rev[6]);
                            }

                            if (temp_rev[6] > 0)
                            {
                                isPower = true;
                            }
                            // Fills the tiles, totalVoltage, the min/max fields and msg[23] onward
                            // from this frame.
                            UpdateInfo(this);
                            // Shows the millivolt sum just built by UpdateInfo in volts, e.g.
                            // 52800 shows as 52.8 V.
                            lbl_TotalVoltage.Text = ((float)totalVoltage / 1000) + " V";
                            // Pack current as a float from bytes 14 to 17; ia keeps it truncated
                            // toward zero, e.g. -12.7 becomes -12, for the time estimate below.
                            int ia = (int)BitConverter.ToSingle(new byte[] { temp_rev[14], temp_rev[15], temp_rev[16], temp_rev[17] }, 0);
                            lbl_TotalCurrent.Text = BitConverter.ToSingle(new byte[] { temp_rev[14], temp_rev[15], temp_rev[16], temp_rev[17] }, 0) + " A";
                            // Keeps the first seven characters of the current text, e.g.
                            // "-12.34567 A" becomes "-12.345" plus " A".
                            if (lbl_TotalCurrent.Text.Length > 7)
                            {
                                lbl_TotalCurrent.Text = lbl_TotalCurrent.Text.Substring(0, 7) + " A";
                            }
                            // Byte 13 is kept for the short-circuit and over-current checks in
                            // both frame handlers.
                            ds_ch_byte[0] = temp_rev[13];
                            Remcap_Kae = temp_rev[89] + "";
                            if (!("0".Equals(Remcap_Kae)))
                            {
                                if ((Remcap_Kae.Length >= 6))
                                {
                                    Remcap_Kae = Remcap_Kae.Substring(0, 5);
                                }
                            }
                            lab_h.Text = max_voltage + " V";
                            label44.Text = min_voltage + " V";
                            // The difference is shown in whole millivolts, truncated, e.g. 3.5 and
                            // 3.25 give 250mV.
                            if (max_voltage.Length > 0 && min_voltage.Length > 0)
                            {
                                label86.Text = (int)((float.Parse(max_voltage) - float.Parse(min_voltage)) * 1000) + "mV";
                            }

                            // msg[20] to msg[22] copy the difference and switch-state texts; the
                            // switch labels still show the previous frame's state here, since they
                            // are updated further down.
                            msg[20] = label86.Text;
                            msg[21] = label7.Text + "";
                            msg[22] = label8.Text + "";
                            /**修改充放电剩余时间计算： 放电剩余时间 = 剩余容量/放电电流
                            * 充电剩余时间 = (满充容量-剩余容量)/充电电流
                            *//////////////////////////////


                            float i = (float)BitConverter.ToSingle(new byte[] { temp_rev[14], temp_rev[15], temp_rev[16], temp_rev[17] }, 0);
                            if (i < 0)
                                i *= -1;
                            // Remaining capacity, big-endian over bytes 18 to 21; it is divided by
                            // 1000 for display (52340 shows as 52.34), except that a value of
                            // exactly 100 is shown unscaled.
                            Intervening_Variable.Remcap = temp_rev[18] * 256 * 256 * 256 + temp_rev[19] * 256 * 256 + temp_rev[20] * 256 + temp_rev[21];
                            if (Intervening_Variable.Remcap == 100)
                            {
                                msg[8] = (float)Intervening_Variable.Remcap + "";
                            }
                            else
                            {
                                msg[8] = (Intervening_Variable.Remcap / 1000f) + "";
                            }
                            if (RemCapLast == 0)
                            {
                                RemCapLast = Intervening_Variable.Remcap;
                            }
                            // Full-charge capacity, big-endian over bytes 22 to 25, also shown
                            // divided by 1000.
                            Intervening_Variable.RemFullCap = (temp_rev[22] << 24 | temp_rev[23] << 16 | temp_rev[24] << 8 | temp_rev[25]);
                            msg[9] = (Intervening_Variable.RemFullCap / 1000f) + "";
                            label7_s.Text = (msg[8] + "Ah");
                            label8_z.Text = (msg[9] + "Ah");
                            // SOC byte 44, capped at 100 for display.
                            float fsoc = temp_rev[44];
                            if (fsoc > 100)
                                fsoc = 100;
                            label15.Text = (int)fsoc + "%";
                            //充满剩余时间
                            if (ia != 0)
                            {
                                if (ia < 0)
                                    ia *= -1;
                                mins = (Intervening_Variable.RemFullCap * 0.06f) / ia;
                            }

                            int int_remFullCap = temp_rev[34] << 24 | temp_rev[35] << 16 | temp_rev[36] << 8 | temp_rev[37];
                            // Design capacity, big-endian over bytes 26 to 29, shown divided by
                            // 10.
                            Intervening_Variable.RemFullCapDesign = (temp_rev[26] << 24 | temp_rev[27] << 16 | temp_rev[28] << 8 | temp_rev[29]);
                            msg[10] = (Intervening_Variable.RemFullCapDesign / 10f) + "";
                            /**
                            * 上报报文协议-0731.pdf
                            * 当前电池量（剩余容量）：电池当前的剩余容量，单位mAh
                            * 满充容量：电池满充时的剩余容量(默认设计容量)，单位mAh
                            * 充电剩余时间和放电剩余时间，单位分钟； FF FF表示充电饱和或没有在充放电
                            * 额定容量：电池设计容量 单位10mAh
                            * 当前平均功率：单位100w
                            * 当前平均电流：实时放电电流 单位0.001A
                            * 电池SOC：单位% 范围0-100%
                            * 电池最大温差：单位0.1度
                            ***/
                            if (temp_rev[30] == 255 && temp_rev[31] == 255)
                            {
                                temp_rev[30] = 0;
                                temp_rev[31] = 0;
                            }

                            // Charge minutes, big-endian, e.g. 0x00 and 0x5A give 90.
                            CHGRemTime = temp_rev[30] << 8 | temp_rev[31];
                            string smin = CHGRemTime + "";
                            // Shown one-based, so max_m 0 reads No.1; UpdateInfo set both
                            // positions from this frame.
                            label12.Text = "No." + (max_m + 1);
                            label9.Text = "No." + (min_n + 1);
                            // smin comes from an integer and contains no '.', so the else branch
                            // builds the text, e.g. 90 becomes "90分钟" or "90min".
                            if (!(smin.IndexOf(".") == -1))
                            {
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[5] = (smin.Substring(0, smin.IndexOf("."))) + "分钟";
                                }
                                else
                                {
                                    msg[5] = (smin.Substring(0, smin.IndexOf("."))) + "min";
                                }

                            }
                            else
                            {
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[5] = (smin) + "分钟";
                                }
                                else
                                {
                                    msg[5] = (smin) + "min";
                                }

                            }
                            // Both branches show the same msg[5]; the language is already part of
                            // the text.
                            if (Intervening_Variable.IsChinese)
                            {
                                label13.Text = msg[5];
                            }
                            else
                            {
                                label13.Text = msg[5];
                            }
                            /**
                            * 充电剩余时间和放电剩余时间，单位分钟； FF FF表示充电饱和或没有在充放电
                            ***/
                            if (temp_rev[32] == 255 && temp_rev[33] == 255)
                            {
                                temp_rev[32] = 0;
                                temp_rev[33] = 0;
                            }

                            // Discharge minutes from bytes 32 and 33, handled the same way.
                            DSGRemTime = temp_rev[32] << 8 | temp_rev[33];
                            smin = DSGRemTime + "";
                            if (!(smin.IndexOf(".") == -1))
                            {
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[4] = (smin.Substring(0, smin.IndexOf("."))) + "分钟";
                                }
                                else
                                {
                                    msg[4] = (smin.Substring(0, smin.IndexOf("."))) + "min";

                                }
                            }
                            else
                            {
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[4] = (smin) + "分钟";
                                }
                                else
                                {
                                    msg[4] = (smin) + "min";
                                }
                            }
                            if (Intervening_Variable.IsChinese)
                            {
                                label11.Text = msg[4];
                            }
                            else
                            {
                                label11.Text = msg[4];
                            }
                            // Bytes 34 and 35 are rewritten to 0 when both are 255; the image
                            // checks further down read the same bytes, so 0xFFFF there shows the
                            // ble1 and anj1 images.
                            if (temp_rev[34] == 255 && temp_rev[35] == 255)
                            {
                                temp_rev[34] = 0;
                                temp_rev[35] = 0;
                            }


                            int fbl = temp_rev[34] << 8 | temp_rev[35];
                            smin = fbl + "";

                            if (!(smin.IndexOf(".") == -1))
                            {
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[11] = smin.Substring(0, smin.IndexOf(".")) + "分钟";
                                }
                                else
                                {
                                    msg[11] = smin.Substring(0, smin.IndexOf(".")) + "min";
                                }

                            }
                            else
                            {
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[11] = smin + "分钟";
                                }
                                else
                                {
                                    msg[11] = smin + "min";
                                }

                            }
                            msg[11] = smin;
                            if (temp_rev[36] == 255 && temp_rev[37] == 255)
                            {
                                temp_rev[36] = 0;
                                temp_rev[37] = 0;
                            }

                            int jy = temp_rev[36] << 8 | temp_rev[37];
                            smin = jy + "";
                            if (!(smin.IndexOf(".") == -1))
                            {
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[12] = smin.Substring(0, smin.IndexOf(".")) + "分钟";
                                }
                                else
                                {
                                    msg[12] = smin.Substring(0, smin.IndexOf(".")) + "min";
                                }
                            }
                            else
                            {
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[12] = smin + "分钟";
                                }
                                else
                                {
                                    msg[12] = smin + "min";
                                }
                            }
                            // msg[11] and msg[12] end as zero minutes in the current language,
                            // whatever bytes 34 to 37 held.
                            if (Intervening_Variable.IsChinese)
                            {
                                msg[12] = 0 + "分钟";
                                msg[11] = 0 + "分钟";
                            }
                            else
                            {
                                msg[12] = 0 + "min";
                                msg[11] = 0 + "min";
                            }



                            // Remcap_Kae holds the decimal text of byte 89, so it parses as a
                            // whole number, e.g. 87 shows as 87%.
                            float sf = (float)float.Parse(Remcap_Kae);
                            msg[7] = sf + "%";
                            label6_soc_k.Text = sf + "%";
                            msg[3] = "";
                            msg[15] = (float)totalVoltage / 1000 + "";
                            // Average cell voltage in volts: 52800 mV over 16 cells gives 3.3;
                            // with 0 cells the float division yields NaN or infinity instead of
                            // throwing.
                            msg[17] = totalVoltage / 1000f / temp_rev[6] + "";
                            msg[18] = max_voltage + "";
                            msg[19] = min_voltage + "";
                            if (!(LastVaToatl > 0))
                                LastVaToatl = totalVoltage;
                            // Resets the extremes so the next UpdateInfo pass starts fresh;
                            // max_voltage and min_voltage keep their text.
                            max_cell = 0;
                            min_cell = 5000;

                            LastCycleCount = CycleCount;
                            // Without a timestamp in msg[1] the rest is skipped: temperatures,
                            // switch states and alarms stay as they were, and the progress bar
                            // does not reach 100.
                            if (msg[1].Equals(""))
                                break;
                            #region T1-T4
                            // Bytes 45 and 46 together, big-endian, in tenths: 0x01 0xF4 is 500
                            // and shows as 50; both zero clears the value.
                            if (temp_rev[45] == 0 && temp_rev[46] == 0)
                            {
                                Intervening_Variable.sampling_resister = "";
                            }
                            else
                            {
                                Intervening_Variable.sampling_resister = ((temp_rev[45] * 256 + temp_rev[46]) / 10f) + "";

                            }
                            // In this frame the cycle count sits at bytes 90 and 91, not at 107
                            // and 108 as in 0x21.
                            CycleCount = temp_rev[90] * 256 + temp_rev[91];
                            msg[6] = CycleCount + "";
                            label67.Text = CycleCount + "";
                            msg[13] = "";
                            msg[16] = lbl_TotalCurrent.Text;
                            // Sentinels: a reading must exceed -100 to become the maximum and be
                            // below 100 to become the minimum; sensors are compared in turn and a
                            // later equal reading does not replace the position.
                            max_temp = -100;
                            min_temp = 100;
                            // Each temperature is a 4-byte float truncated to whole degrees; t4 is
                            // shown but not compared for the extremes.
                            t1 = (int)BitConverter.ToSingle(new byte[] { temp_rev[61], temp_rev[62], temp_rev[63], temp_rev[64] }, 0);
                            label47.Text = t1 + " ℃";
                            msg[55] = t1 + "";
                            if (t1 > max_temp)
                            {
                                max_temp = t1;
                                max_pos = "T1";
                            }
                            if (t1 < min_temp)
                            {
                                min_temp = t1;
                                min_pos = "T1";
                            }
                            t2 = (int)BitConverter.ToSingle(new byte[] { temp_rev[65], temp_rev[66], temp_rev[67], temp_rev[68] }, 0);

                            label48.Text = t2 + " ℃";
                            msg[56] = t2 + "";
                            if (t2 > max_temp)
                            {
                                max_temp = t2;
                                max_pos = "T2";
                            }
                            if (t2 < min_temp)
                            {
                                min_temp = t2;
                                min_pos = "T2";
                            }
                            t3 = (int)BitConverter.ToSingle(new byte[] { temp_rev[69], temp_rev[70], temp_rev[71], temp_rev[72] }, 0);

                            label57.Text = t3 + " ℃";
                            msg[57] = t3 + "";
                            if (t3 > max_temp)
                            {
                                max_temp = t3;
                                max_pos = "T3";
                            }
                            if (t3 < min_temp)
                            {
                                min_temp = t3;
                                min_pos = "T3";
                            }
                            int t4 = (int)BitConverter.ToSingle(new byte[] { temp_rev[73], temp_rev[74], temp_rev[75], temp_rev[76] }, 0);

                            label61.Text = t4 + " ℃";
                            msg[58] = t4 + "";

                            int t5 = (int)BitConverter.ToSingle(new byte[] { temp_rev[77], temp_rev[78], temp_rev[79], temp_rev[80] }, 0);

                            label50.Text = t5 + " ℃";
                            msg[59] = t5 + "";
                            if (t5 > max_temp)
                            {
                                max_temp = t5;
                                max_pos = "Mos";
                            }
                            if (t5 < min_temp)
                            {
                                min_temp = t5;
                                min_pos = "Mos";
                            }
                            int t6 = (int)BitConverter.ToSingle(new byte[] { temp_rev[81], temp_rev[82], temp_rev[83], temp_rev[84] }, 0);

                            label49.Text = t6 + " ℃";
                            msg[60] = t6 + "";
                            // Board position names follow Intervening_Variable.IsChinese at the
                            // time the frame is parsed.
                            if (t6 > max_temp)
                            {
                                max_temp = t6;
                                if (Intervening_Variable.IsChinese)
                                {
                                    max_pos = "板子";
                                }
                                else
                                {
                                    max_pos = "board";
                                }

                            }
                            if (t6 < min_temp)
                            {
                                min_temp = t6;
                                if (Intervening_Variable.IsChinese)
                                {
                                    min_pos = "板子";
                                }
                                else
                                {
                                    min_pos = "board";
                                }

                            }

                            #endregion
                            // Extremes and their sensor names from the comparisons above.
                            label72.Text = max_temp + " ℃";
                            label75.Text = min_temp + " ℃";
                            label78.Text = max_pos;
                            label76.Text = min_pos;
                            #region 充放电
                            // Same ON/OFF display as in the 0x21 frame, read from bytes 85 and 86
                            // with a different green.
                            if (temp_rev[85] == 0)
                            {
                                label7.Text = "OFF";
                                label7.ForeColor = System.Drawing.Color.Red;
                                Color[] colors = new Color[] { Color.FromArgb(218, 31, 63) };
                            }
                            else if (temp_rev[85] == 1)
                            {
                                Color[] colors = new Color[] { Color.FromArgb(144, 195, 36) };
                                label7.Text = "ON";
                                label7.ForeColor = Color.FromArgb(144, 195, 36);
                            }
                            else if (temp_rev[85] == 2)
                            {
                                Color[] colors = new Color[] { Color.FromArgb(255, 77, 59) };
                                label7.Text = "OFF";
                                label7.ForeColor = System.Drawing.Color.Red;
                            }
                            if (temp_rev[86] == 0)
                            {
                                Color[] colors = new Color[] { Color.FromArgb(241, 206, 107) };
                                label8.Text = "OFF";
                                label8.ForeColor = System.Drawing.Color.Red;

                            }
                            else if (temp_rev[86] == 1)
                            {
                                Color[] colors = new Color[] { Color.FromArgb(144, 195, 36) };
                                label8.Text = "ON";
                                label8.ForeColor = Color.FromArgb(144, 195, 36);
                            }
                            else if (temp_rev[86] == 2)
                            {
                                Color[] colors = new Color[] { Color.FromArgb(241, 206, 107) };
                                label8.Text = "OFF";
                                label8.ForeColor = System.Drawing.Color.Red;
                            }
                            #endregion
                            // Bytes 34 and 35 set to 1 select the active images; these bytes may
                            // already have been zeroed above when both were 255.
                            if (temp_rev[34] == 1)
                            {
                                pictureBox15.Image = Resources.ble2;
                            }
                            else
                            {
                                pictureBox15.Image = Resources.ble1;
                            }
                            if (temp_rev[35] == 1)
                            {
                                pictureBox13.Image = Resources.anj2;
                            }
                            else
                            {
                                pictureBox13.Image = Resources.anj1;
                            }
                            #region 告警LOG
                            // Byte 8 is tested with two-bit masks, each requiring both bits set;
                            // e.g. 0x33 matches all four masks and adds four events, while 0x11
                            // matches only the first.
                            byte WarningStatus1 = temp_rev[8];
                            if ((WarningStatus1 & 0X11) == 0X11)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "二级充电高温";
                                    // Each event is appended to textBox1 followed by a blank line,
                                    // in the current language; textBox1 is cleared every fifth
                                    // frame.
                                    textBox1.Text += "二级充电高温" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "chg high temperature secondary";
                                    textBox1.Text += "chg high temperature secondary" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            if ((WarningStatus1 & 0X21) == 0X21)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "二级充电低温";
                                    textBox1.Text += "二级充电低温" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "chg low temperature secondary";
                                    textBox1.Text += "chg low temperature secondary" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            if ((WarningStatus1 & 0X12) == 0X12)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "二级放电高温";
                                    textBox1.Text += "二级放电高温" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "dsg high temperature secondary";
                                    textBox1.Text += "dsg high temperature secondary" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            if ((WarningStatus1 & 0X22) == 0X22)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "二级放电低温";
                                    textBox1.Text += "二级放电低温" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "dsg low temperature secondary";
                                    textBox1.Text += "dsg low temperature secondary" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }

                            // Byte 9: bit 0 board high temperature, bit 1 board low; both can be
                            // reported together.
                            byte WarningStatus2 = temp_rev[9];
                            if ((WarningStatus2 & 0x1) == 1)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "二级板子高温";
                                    textBox1.Text += "二级板子高温" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "Board high temperature secondary";
                                    textBox1.Text += "Board high temperature secondary" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            if ((WarningStatus2 & 0x2) == 0x2)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "二级板子低温";
                                    textBox1.Text += "二级板子低温" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "Board low temperature secondary";
                                    textBox1.Text += "Board low temperature secondary" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }


                            // Byte 10: only bit 2 is checked.
                            byte WarningStatus3 = temp_rev[10];
                            if ((WarningStatus3 & 0x4) == 0x4)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "二级MOS高温";
                                    textBox1.Text += "二级MOS高温" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "mos high temperature secondary";
                                    textBox1.Text += "mos high temperature secondary" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }

                            // Byte 43 holds a single code: 1 to 8 are mutually exclusive in this
                            // else-if chain, and 9 is checked separately.
                            byte WarningStatus4 = temp_rev[43];
                            if ((WarningStatus4) == 0x01)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "三级单体过压";
                                    textBox1.Text += "三级单体过压" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "single overvoltage three-level";
                                    textBox1.Text += "single overvoltage three-level" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            else if ((WarningStatus4) == 0x02)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "三级单体欠压";
                                    textBox1.Text += "三级单体欠压" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "single undervoltage three-level";
                                    textBox1.Text += "single undervoltage three-level" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            else if ((WarningStatus4) == 0x03)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "三级放电过流";
                                    textBox1.Text += "三级放电过流" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "dsg overcurrent three-level";
                                    textBox1.Text += "dsg overcurrent three-level" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            else if ((WarningStatus4) == 0x04)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "三级充电过流";
                                    textBox1.Text += "三级充电过流" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "chg overcurrent three-level";
                                    textBox1.Text += "chg overcurrent three-level" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            else if ((WarningStatus4) == 0x05)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "三级充电低温";
                                    textBox1.Text += "三级充电低温" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "chg low temp three-level";
                                    textBox1.Text += "chg low temp three-level" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            else if ((WarningStatus4) == 0x06)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "三级充电高温";
                                    textBox1.Text += "三级充电高温" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "chg high temp three-level";
                                    textBox1.Text += "chg high temp three-level" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            else if ((WarningStatus4) == 0x07)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "三级放电低温";
                                    textBox1.Text += "三级放电低温" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "dsg low temp three-level";
                                    textBox1.Text += "dsg low temp three-level" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            else if ((WarningStatus4) == 0x08)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "三级放电高温";
                                    textBox1.Text += "三级放电高温" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "dsd high temp three-level";
                                    textBox1.Text += "dsg high temp three-level" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }


                            if ((WarningStatus4) == 0x09)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "二级短路";
                                    textBox1.Text += "二级短路" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "short-circuit secondary";
                                    textBox1.Text += "short-circuit secondary" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }


                            // Byte 47: 1 single-cell overvoltage, 2 total overvoltage, 0x10 fully
                            // charged.
                            if (temp_rev[47] == 0x01)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "二级单体过压";
                                    textBox1.Text += "二级单体过压" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "single overvoltage secondary";
                                    textBox1.Text += "single overvoltage secondary" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();

                            }
                            else if (temp_rev[47] == 0x02)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "二级总体过压";
                                    textBox1.Text += "二级总体过压" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "total voltage secondary";
                                    textBox1.Text += "total voltage secondary" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            else if (temp_rev[47] == 0x10)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "已充满";
                                    textBox1.Text += "已充满" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "fully charged";
                                    textBox1.Text += "fully charged" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            // Byte 48: 1 single-cell undervoltage, 2 total undervoltage.
                            if (temp_rev[48] == 0x01)
                            {
                                msg[0] = (++msgIndex) + "";
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "单体二级欠压";
                                    textBox1.Text += "单体二级欠压" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "single undervoltage secondary";
                                    textBox1.Text += "single undervoltage secondary" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            else if (temp_rev[48] == 0x02)
                            {
                                msg[0] = (++msgIndex) + "";
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "总体二级欠压";
                                    textBox1.Text += "总体二级欠压" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "total undervoltage secondary";
                                    textBox1.Text += "total undervoltage secondary" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }


                            // Bytes 49 to 60 each carry one level-1 flag; byte 53 uses 0x11 and
                            // 0x21 for high and low temperature, and byte 54 also accepts 0x12 and
                            // 0x22.
                            if (temp_rev[49] == 0x01)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "一级单体过压";
                                    textBox1.Text += "一级单体过压" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "single overvoltage level 1";
                                    textBox1.Text += "single overvoltage level 1" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            if (temp_rev[50] == 0x01)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "一级单体欠压";
                                    textBox1.Text += "一级单体欠压" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "single undervoltage level 1";
                                    textBox1.Text += "single undervoltage level 1" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            if (temp_rev[51] == 0x01)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "一级总体过压";
                                    textBox1.Text += "一级总体过压" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "total overvoltage level 1";
                                    textBox1.Text += "total overvoltage level 1" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            if (temp_rev[52] == 0x01)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "一级总体欠压";
                                    textBox1.Text += "一级总体欠压" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "total undervoltage level 1";
                                    textBox1.Text += "total undervoltage level 1" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }

                            // Here the text is set before the event number; the result in msg is
                            // the same as in the other events.
                            if (temp_rev[53] == 0x11)
                            {
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "一级充电高温";
                                    textBox1.Text += "一级充电高温" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "chg high temp level 1";
                                    textBox1.Text += "chg high temp level 1" + Environment.NewLine + Environment.NewLine;
                                }




                                msg[0] = "  " + (++msgIndex);
                                AddData();
                            }
                            if (temp_rev[53] == 0x21)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "一级充电低温";
                                    textBox1.Text += "一级充电低温" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "chg low temp level 1";
                                    textBox1.Text += "chg low temp level 1" + Environment.NewLine + Environment.NewLine;
                                }


                                AddData();
                            }

                            if (temp_rev[54] == 0x12 || temp_rev[54] == 0x11)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "一级放电高温";
                                    textBox1.Text += "一级放电高温" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "dsg high temp level 1";
                                    textBox1.Text += "dsg high temp level 1" + Environment.NewLine + Environment.NewLine;
                                }

                                AddData();
                            }
                            if (temp_rev[54] == 0x22 || temp_rev[54] == 0x21)
                            {
                                msg[0] = (++msgIndex) + "";
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "一级放电低温";
                                    textBox1.Text += "一级放电低温" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "esd low temp level 1";
                                    textBox1.Text += "esd low temp level 1" + Environment.NewLine + Environment.NewLine;
                                }


                                AddData();
                            }
                            if (temp_rev[55] == 0x01)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "一级mos管高温";
                                    textBox1.Text += "一级mos管高温" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "mos high temp level 1";
                                    textBox1.Text += "mos high temp level 1" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            if (temp_rev[56] == 0x01)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "一级板子高温";
                                    textBox1.Text += "一级板子高温" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "board high temp level 1";
                                    textBox1.Text += "board high temp level 1" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            if (temp_rev[56] == 0x02)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "一级板子低温";
                                    textBox1.Text += "一级板子低温" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "board low temp level 1";
                                    textBox1.Text += "board low temp level 1" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }

                            if (temp_rev[57] == 0x01)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "压差过大";
                                    textBox1.Text += "压差过大" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "Large voltage diff";
                                    textBox1.Text += "Large voltage diff" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            if (temp_rev[58] == 0x01)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "soc过低";
                                    textBox1.Text += "soc过低" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "soc low";
                                    textBox1.Text += "soc low" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            if (temp_rev[59] == 0x01)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "一级充电过流";
                                    textBox1.Text += "一级充电过流" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "chg overcurrent level 1";
                                    textBox1.Text += "chg overcurrent level 1" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            if (temp_rev[60] == 0x01)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "一级放电过流";
                                    textBox1.Text += "一级放电过流" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "dsg overcurrent level 1";
                                    textBox1.Text += "dsg overcurrent level 1" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            /****************充电流程判断*************/
                            //0::充满；1:充电；2:放电;3:待机
                            if (temp_rev[87] == 0x01)
                            {
                                msg[0] = (++msgIndex) + "";
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "充电";
                                    label52.Text = "充电";
                                }
                                else
                                {
                                    msg[3] = "charge";
                                    label52.Text = "charge";
                                }
                                IsDsgFlag = 0;
                                msg[14] = "";
                                if (!IsWaring)
                                    AddData();
                            }
                            if (temp_rev[88] == 0x01)
                            {
                                msg[0] = (++msgIndex) + "";
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "放电";
                                    label52.Text = "放电";
                                }
                                else
                                {
                                    msg[3] = "discharge";
                                    label52.Text = "discharge";
                                }
                                IsDsgFlag = 1;
                                msg[13] = "";
                                if (!IsWaring)
                                    AddData();
                            }
                            // Counted only for frames that reached this point, i.e. those with
                            // msg[1] set.
                            Index_Tag++;
                            if (temp_rev[40] == 1)
                            {
                                msg[0] = (++msgIndex) + "";
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "温度采集失效";
                                    textBox1.Text += "温度采集失效" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "collect temp failure";
                                    textBox1.Text += "collect temp failure" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            if (temp_rev[41] == 1)
                            {
                                msg[0] = (++msgIndex) + "";
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "单节电池小于1.5v";
                                    textBox1.Text += "单节电池小于1.5v" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "Voltage is less than 1.5v";
                                    textBox1.Text += "Voltage is less than 1.5v" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            if (temp_rev[42] == 1)
                            {
                                msg[0] = (++msgIndex) + "";
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "电压采集失效";
                                    textBox1.Text += "电压采集失效" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "collect voltage failure";
                                    textBox1.Text += "collect voltage failure" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }

                            // The low two bits of byte 13 select short circuit (1), discharge
                            // over-current (2) or both (3); the charge over-current bit 2 is
                            // reported only when those two bits are 0.
                            if ((ds_ch_byte[0] & 0x3) == 1)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "短路告警";
                                    textBox1.Text += "短路告警" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "short-circuit";
                                    textBox1.Text += "short-circuit" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            else if ((ds_ch_byte[0] & 0x3) == 2)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "二级放电过流";
                                    textBox1.Text += "二级放电过流" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "dsg overcurrent level 2";
                                    textBox1.Text += "dsg overcurrent level 2" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            else if ((ds_ch_byte[0] & 0x3) == 3)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "放电过流1短路";
                                    textBox1.Text += "放电过流1短路" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "dsg overcurrent1 short-circuit ";
                                    textBox1.Text += "dsg overcurrent1 short-circuit" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            else if ((ds_ch_byte[0] & 0x4) == 0x4)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "二级充电过流";
                                    textBox1.Text += "二级充电过流" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "chg overcurrent level 2";
                                    textBox1.Text += "chg overcurrent level 2" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }


                            // Byte 11 thermal runaway: bit 4 must be set in every case; bit 4
                            // alone with bits 0 and 1 clear is level 1, with bit 0 level 2, with
                            // bit 1 level 3. E.g. 0x13 reports levels 2 and 3 but not 1.
                            if ((temp_rev[11] & 0X13) == 0X10)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "一级热失控";
                                    textBox1.Text += "一级热失控" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "Thermal runaway level 1";
                                    textBox1.Text += "Thermal runaway level 1" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            if ((temp_rev[11] & 0X11) == 0X11)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "二级热失控";
                                    textBox1.Text += "二级热失控" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "Thermal runaway level 2";
                                    textBox1.Text += "Thermal runaway level 2" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            if ((temp_rev[11] & 0X12) == 0X12)
                            {
                                msg[0] = "  " + (++msgIndex);
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "三级级热失控";
                                    textBox1.Text += "三级级热失控" + Environment.NewLine + Environment.NewLine;
                                }
                                else
                                {
                                    msg[3] = "Thermal runaway level 3";
                                    textBox1.Text += "Thermal runaway level 3" + Environment.NewLine + Environment.NewLine;
                                }
                                AddData();
                            }
                            //判断待机
                            if (temp_rev[87] == 0 && temp_rev[88] == 0)
                            {
                                IsDsgFlag = 2;
                                msg[0] = (++msgIndex) + "";
                                if (Intervening_Variable.IsChinese)
                                {
                                    msg[3] = "待机";
                                    label52.Text = "待机";
                                }
                                else
                                {
                                    msg[3] = "holding state";
                                    label52.Text = "standby";
                                }
                                AddData();
                            }


                            // pictureBox14 shows dianl2 unless IsDsgFlag is 2; when no flag and no
                            // standby applied, IsDsgFlag keeps its earlier value.
                            if (IsDsgFlag != 2)
                            {
                                pictureBox14.Image = Resources.dianl2;
                            }
                            else
                            {
                                pictureBox14.Image = Resources.dianl1;
                            }
                            #endregion
                            // Reset for the next UpdateInfo pass; the total was already copied
                            // into the labels and msg.
                            totalVoltage = 0;
                            // Moves the caret to the end so the newest alarm lines are visible.
                            textBox1.SelectionStart = textBox1.Text.Length;
                            textBox1.ScrollToCaret();
                            Intervening_Variable.uCProcessLine.Value = 100;
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// 添加数据
        /// </summary>
        private void AddData()
        {

        }
        /// <summary>
        /// 获取三元电芯均衡状态
        /// </summary>
        /// <param name="tag"></param>
        /// <returns></returns>
        private int getBState(int tag)
        {
            // Returns 1 when the balancing bit for cell tag is set, else 0; tags 0 to 7 test
            // Equal_Buffer bits 0 to 7 and 8 to 15 test Equal_Buffer1 bits 0 to 7, e.g. tag 10
            // tests Equal_Buffer1 & 0x04. Any other tag returns 0.
            if (tag == 0)
            {
                if ((Equal_Buffer & 0x1) == 1)
                {
                    return 1;
                }
            }
            if (tag == 1)
            {
                if ((Equal_Buffer & 0x2) == 2)
                {
                    return 1;
                }
            }
            if (tag == 2)
            {
                if ((Equal_Buffer & 0x4) == 4)
                {
                    return 1;
                }
            }
            if (tag == 3)
            {
                if ((Equal_Buffer & 0x8) == 8)
                {
                    return 1;
                }
            }
            if (tag == 4)
            {
                if ((Equal_Buffer & 0x10) == 0x10)
                {
                    return 1;
                }
            }
            if (tag == 5)
            {
                if ((Equal_Buffer & 0x20) == 0x20)
                {
                    return 1;
                }
            }
            if (tag == 6)
            {
                if ((Equal_Buffer & 0x40) == 0x40)
                {
                    return 1;
                }
            }
            if (tag == 7)
            {
                if ((Equal_Buffer & 0x80) == 0x80)
                {
                    return 1;
                }
            }
            if (tag == 8)
            {
                if ((Equal_Buffer1 & 0x01) == 0x01)
                {
                    return 1;
                }
            }
            if (tag == 9)
            {
                if ((Equal_Buffer1 & 0x02) == 0x02)
                {
                    return 1;
                }
            }
            if (tag == 10)
            {
                if ((Equal_Buffer1 & 0x04) == 0x04)
                {
                    return 1;
                }
            }
            if (tag == 11)
            {
                if ((Equal_Buffer1 & 0x08) == 0x08)
                {
                    return 1;
                }
            }
            if (tag == 12)
            {
                if ((Equal_Buffer1 & 0x10) == 0x10)
                {
                    return 1;
                }
            }
            if (tag == 13)
            {
                if ((Equal_Buffer1 & 0x20) == 0x20)
                {
                    return 1;
                }
            }
            if (tag == 14)
            {
                if ((Equal_Buffer1 & 0x40) == 0x40)
                {
                    return 1;
                }
            }
            if (tag == 15)
            {
                if ((Equal_Buffer1 & 0x80) == 0x80)
                {
                    return 1;
                }
            }
            return 0;
        }
        /// <summary>
        /// 更新运行信息
        /// </summary>
        /// <param name="ctl"></param>
        private void UpdateInfo(Control ctl)
        {
            // Walks the control tree recursively until it meets a CellVoltage tile with a
            // non-empty Tag, then consumes Intervening_Variable.rev_bytes and, for a 0x1D frame,
            // updates every tile through celvg, not only the one found. Because rev_bytes is set
            // to null on first use, later tiles in the walk do nothing, so the cell pass runs once
            // per frame.
            foreach (Control c in ctl.Controls)
            {
                CellVoltage cv = c as CellVoltage;
                if (cv != null)
                {
                    // Tiles without a Tag are passed over, and the walk goes into child containers
                    // only for controls that are not tiles.
                    if (cv.Tag != null && cv.Tag.ToString().Length > 0)
                    {
                        String str = cv.Tag.ToString();
                        byte[] bytes_data = Intervening_Variable.rev_bytes;
                        Intervening_Variable.rev_bytes = null;
                        // A null or empty array means an earlier tile in this walk already
                        // consumed the frame.
                        if (bytes_data != null && bytes_data.Length > 0)
                        {
                            // Cell count from byte 6; cell i is a big-endian millivolt value at
                            // bytes 92 + 2i and 93 + 2i, so 24 cells read up to byte 139.
                            int count = bytes_data[6];
                            switch ((int)bytes_data[5])
                            {
                                case 0x1D:
                                    totalVoltage = 0;
                                    for (int i = 0; i < count; i++)
                                    {
                                        // E.g. bytes 0x0C and 0xE4 give 3300 mV, shown as "3.3".
                                        String tempStr = ((bytes_data[(2 * i) + 92] * 256 + bytes_data[(2 * i) + 93]) / 1000f) + "";
                                        int value = bytes_data[(2 * i) + 92] * 256 + bytes_data[(2 * i) + 93];
                                        val_cur_cell[i] = value;
                                        // celvg[i] must exist, which holds because ReceviData
                                        // rebuilds the tiles for a changed count before calling
                                        // here.
                                        CellVoltage control = celvg[i];
                                        //控件赋值
                                        control.CellVolValue = tempStr;
                                        control.CellVolColor = 0;

                                        // Strict comparisons keep the first cell holding an
                                        // extreme, e.g. two cells at 3400 mV leave max_m at the
                                        // lower index.
                                        if (value > max_cell)
                                        {
                                            max_cell = value;
                                            max_m = i;
                                            max_voltage = tempStr;
                                        }
                                        if (value < min_cell)
                                        {
                                            min_cell = value;
                                            min_n = i;
                                            min_voltage = tempStr;
                                        }
                                        totalVoltage += value;
                                        // Cell i goes to msg[23 + i]; msg has 128 slots.
                                        msg[23 + i] = tempStr + "";
                                    }
                                    // The highest tile is coloured 1 and the lowest 2 after all
                                    // tiles were reset to 0; with all cells equal both positions
                                    // are cell 0 and that tile ends with colour 2.
                                    CellVoltage val_ctl = celvg[max_m];
                                    val_ctl.CellVolColor = 1;
                                    CellVoltage ctl_val2 = celvg[min_n];
                                    ctl_val2.CellVolColor = 2;
                                    if (BlaceFlag == 0)
                                    {
                                        BlaceFlag = 1;
                                    }
                                    else
                                    {
                                        BlaceFlag = 0;
                                    }
                                    break;
                            }
                        }
                    }
                }
                else if (c.HasChildren)
                {
                    UpdateInfo(c);
                }
            }
        }

        /// <summary>
        /// Lays out the existing tiles in celvg without creating them: 7 per row by default, and
        /// when the form is wider than frw_width, 8 for a panel narrower than 700 px, 9 for 701 to
        /// 799 px and 10 otherwise. Tiles are 79 by 60 px. The row count is Count / fnum plus one
        /// when that quotient is non-zero, e.g. 20 cells at 7 per row give 3 rows.
        /// </summary>
        private void SetVoltageItems(int Count)
        {

            int pnl_width = 70;
            int pnl_height = 54;
            int fromX = this.Width;

            pnl_Voltage.Controls.Clear();
            //每行显示数量
            int fnum = 7;
            int lengwidth = pnl_Voltage.Width;
            int fpart = pnl_Voltage.Width / pnl_width;
            if (fromX > frw_width)
            {
                if (lengwidth < 700)
                    fnum = 8;
                else if (lengwidth > 700 && lengwidth < 800)
                    fnum = 9;
                else
                    fnum = 10;
            }
            int fmax = Count / fnum == 0 ? Count / fnum : Count / fnum + 1;
            //当前d电芯数量
            int val_count = 0;
            for (int j = 0; j < fmax; j++)
            {
                int space_x = 5;
                if (fnum == 9)
                    space_x = 30;
                else if (fnum == 10)
                    space_x = 20;
                int fromY = 5;
                pnl_width = 79;
                pnl_height = 60;
                // The last row takes the remainder, e.g. 20 - 7 * 2 = 6; val_count stops the loop
                // once every tile is placed.
                int pojso_now_line = j == fmax - 1 ? Count - fnum * j : fnum;
                for (int i = 0; i < pojso_now_line; i++)
                {
                    if (val_count >= Count)
                    {
                        break;
                    }
                    CellVoltage cv = celvg[val_count];
                    val_count++;
                    cv.BringToFront();
                    // Index is 1-based and row-major, e.g. row 1, column 2 at 7 per row is cell
                    // 10.
                    cv.Index = (fnum * j + i + 1);
                    cv.Size = new System.Drawing.Size(pnl_width, pnl_height);
                    cv.Location = new System.Drawing.Point(space_x + pnl_width * i, fromY + pnl_height * j);
                    cv.Tag = "VCell" + cv.Index;
                    cv.MyLang = CommonMethods.myLang;
                    // Invoke runs the add on the panel's UI thread and waits for it, since this
                    // can be called from a polling thread.
                    pnl_Voltage.Invoke(new Action(() =>
                    {
                        pnl_Voltage.Controls.Add(cv);
                    }));
                }
            }
        }

        /// <summary>
        /// 清除电池数据
        /// </summary>
        public void clearValtage()
        {
            // Removes the tiles from the panel but leaves celvg filled, so ReceviData does not
            // rebuild them while the cell count stays the same.
            pnl_Voltage.Controls.Clear();
        }

        /// <summary>
        /// 添加电芯显示模块
        /// </summary>
        /// <param name="Count">电芯数量</param>
        private void AddCellVoltage(int Count)
        {
            // Creates Count new tiles in rows of 8, each 67 by 48 px at x = 15 + 67 * column and y
            // = 5 + 48 * row, replacing both the panel's controls and celvg. E.g. 20 cells give 3
            // rows with 4 on the last, and cell 20 lands at (216, 101). A count of 0 leaves the
            // existing tiles and celvg unchanged.
            Control.CheckForIllegalCrossThreadCalls = false;
            if (Count > 0)
            {
                int pnl_width = 60;
                int pnl_height = 45;
                int fromX = this.Width;
                int fromY = this.Height;
                //正常值为8
                int fnum = 8;
                pnl_Voltage.Controls.Clear();
                celvg.Clear();
                // Ceiling division: 16 cells give exactly 2 rows, 17 give 3.
                int fmax = Count % fnum == 0 ? Count / fnum : Count / fnum + 1;
                for (int j = 0; j < fmax; j++)
                {
                    int space_x = 15;
                    int fromY1 = 5;
                    pnl_width = 67;
                    pnl_height = 48;
                    // The last row holds Count - 8 * j tiles, e.g. 20 - 16 = 4.
                    int pojso_now_line = j == fmax - 1 ? Count - fnum * j : fnum;
                    for (int i = 0; i < pojso_now_line; i++)
                    {
                        CellVoltage cv = new CellVoltage();
                        cv.BringToFront();
                        cv.Index = (fnum * j + i + 1);
                        cv.Size = new System.Drawing.Size(pnl_width, pnl_height);
                        cv.Location = new System.Drawing.Point(space_x + pnl_width * i, fromY1 + pnl_height * j);
                        // The Tag must be non-empty, because UpdateInfo acts only on tiles with a
                        // Tag.
                        cv.Tag = "VCell" + cv.Index;
                        cv.MyLang = CommonMethods.myLang;
                        pnl_Voltage.Invoke(new Action(() =>
                        {
                            pnl_Voltage.Controls.Add(cv);
                        }));
                        // celvg order equals cell order, which UpdateInfo relies on when it writes
                        // celvg[i].
                        celvg.Add(cv);
                    }
                }
            }
        }

        /// <summary>
        /// 加载默认通讯参数配置
        /// </summary>
        /// <returns></returns>
        private CommSet LoadDefaultSetting()
        {
            // Copies stored values into a new CommSet, converting text to numbers; any conversion
            // failure returns null rather than a partial set. It also sets
            // Intervening_Variable.pwd and Intervening_Variable.IsChinese (language code 0 means
            // Chinese, anything else English) as side effects.
            CommSet set = new CommSet();

            try
            {
                set.PortName = DefaultSetting.PortName;
                set.BaudRate = Convert.ToInt32(DefaultSetting.BaudRate);
                set.DevAdd = Convert.ToInt32(DefaultSetting.DevAddress);
                set.SleepTime = Convert.ToInt32(DefaultSetting.SleepTime);
                //通讯方式配置
                set.CanRate = Convert.ToInt32(DefaultSetting.CanRate);
                set.CanChannel = Convert.ToInt32(DefaultSetting.CanChannel);
                set.CanDataTyte = Convert.ToInt32(DefaultSetting.CanDataTyte);
                set.CanWorkMode = Convert.ToInt32(DefaultSetting.CanWorkMode);
                set.CanDataFormat = Convert.ToInt32(DefaultSetting.CanDataFormat);
                set.DeviceTye = Convert.ToInt32(DefaultSetting.DeviceTye);
                set.IndexTye = Convert.ToInt32(DefaultSetting.IndexTye);

                set.Type = Convert.ToInt32(DefaultSetting.Type);
                set.LugType = Convert.ToInt32(DefaultSetting.LugTye);
                set.pwd = DefaultSetting.Pwd;
                Intervening_Variable.pwd = set.pwd;
                if (set.LugType == 0)
                {
                    Intervening_Variable.IsChinese = true;
                }
                else { Intervening_Variable.IsChinese = false; }

            }
            catch (Exception ex)
            {
                return null;
            }

            return set;
        }

        /// <summary>
        /// 加载默认存储配置
        /// </summary>
        /// <returns></returns>
        private StoreSet LoadSaveSetting()
        {
            // Reads the storage path, the default flag (stored as "1" for true) and the store
            // time; a conversion failure returns null.
            StoreSet set = new StoreSet();
            try
            {
                set.StorePath = DefaultSetting.StorePath;
                set.UseDefault = DefaultSetting.UseDefault == "1";
                set.StoreTime = Convert.ToInt32(DefaultSetting.StoreTime);
            }
            catch (Exception ex)
            {
                return null;
            }
            return set;
        }

        /// <summary>
        /// 保存通讯信息配置
        /// </summary>
        /// <param name="sets"></param>
        public void SaveDefaultSetting(CommSet sets)
        {
            // Persists only the serial fields and the link type, replaces the form's set with the
            // caller's object and reopens the link through InitialInfo; FrmCommSet calls it
            // through a delegate.
            DefaultSetting.PortName = sets.PortName;
            DefaultSetting.BaudRate = sets.BaudRate.ToString();
            DefaultSetting.DevAddress = sets.DevAdd.ToString();
            DefaultSetting.SleepTime = sets.SleepTime.ToString();
            DefaultSetting.Type = sets.Type;
            DefaultSetting.Save();
            set = sets;
            InitialInfo();
        }

        /// <summary>
        /// 保存通讯信息配置
        /// </summary>
        /// <param name="sets"></param>
        public void SaveDefaultCanSetting(CommSet sets)
        {
            // CAN counterpart: stores the CAN fields and the link type, then reopens through
            // InitialInfo, which runs openCan, init_can and start_can again.
            DefaultSetting.CanRate = sets.CanRate;
            DefaultSetting.CanChannel = sets.CanChannel;
            DefaultSetting.CanDataTyte = sets.CanDataTyte;
            DefaultSetting.CanWorkMode = sets.CanWorkMode;
            DefaultSetting.CanDataFormat = sets.CanDataFormat;
            DefaultSetting.Type = sets.Type;
            DefaultSetting.DeviceTye = sets.DeviceTye;
            DefaultSetting.IndexTye = sets.IndexTye;
            set = sets;
            DefaultSetting.Save();
            InitialInfo();
        }
        /// <summary>
        /// 保存语言
        /// </summary>
        /// <param name="sets"></param>
        public void SaveLugSetting(CommSet sets)
        {
            // Only the language code is written; the rest of sets is ignored.
            DefaultSetting.LugTye = sets.LugType;

            DefaultSetting.Save();
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="sets"></param>
        public void SavePwdSetting(CommSet sets)
        {
            // Saves the password and updates Intervening_Variable.pwd, which InitialInfo checks.
            DefaultSetting.Pwd = sets.pwd;
            DefaultSetting.Save();
            Intervening_Variable.pwd = sets.pwd;
        }

        /// <summary>
        /// 保存存储配置
        /// </summary>
        /// <param name="set"></param>
        private void SaveStoreSetting(StoreSet set)
        {
            // UseDefault is stored as "1" or "0", the form LoadSaveSetting reads back.
            DefaultSetting.StorePath = set.StorePath;
            DefaultSetting.UseDefault = set.UseDefault ? "1" : "0";
            DefaultSetting.StoreTime = set.StoreTime.ToString();
            DefaultSetting.Save();
        }

        /// <summary>
        /// 触发电芯模块充放电电流值
        /// </summary>
        private void SiglerBatter()
        {
            // Derives per-cell charge or discharge figures from the pack current text and the time
            // estimates. m is (mins - CHGRemTime) / 60, e.g. mins 600 and CHGRemTime 540 give 1,
            // so while charging each cell gets current * 1 * 0.95; the discharge branch uses (mins
            // - DSGRemTime) / 60 instead. Standby (IsDsgFlag 2) writes nothing.
            float minsr = (mins - CHGRemTime);
            float m = (minsr / 60f);
            float minsr1 = (mins - DSGRemTime);
            float m1 = (minsr1 / 60f);

            float oktemp = float.Parse(lbl_TotalCurrent.Text);
            for (int i = 0; i < cell_number; i++)
            {
                if (IsDsgFlag == 1)
                {
                    oktemp = oktemp * (-1);
                    float test = oktemp * m1;
                    dsg_cur_cell[i] = test;
                }
                else if (IsDsgFlag == 0)
                {
                    float test = (oktemp * m) * 0.95f;
                    chg_cur_cell[i] = test;
                }
            }
        }
        /// <summary>
        /// 初始化系统参数
        /// </summary>
        private void InitialInfo()
        {
            //通讯信息设置、协议信息设置
            if (CommonMethods.ModbusRTUList.Count != 1)
            {
                // The XML device list must hold exactly one entry; otherwise this logs and returns
                // before any link is opened.
                CommonMethods.AddLog(1, "配置文件信息错误，设备数量不为1", false, false);
                return;
            }
            // Shares the current settings with CanUtil and the link type with Intervening_Variable
            // before opening anything.
            CanUtil.set = set;

            Intervening_Variable.CommType = set.Type;

            // A null or empty stored password is replaced by a built-in default through setPwd,
            // which also saves it.
            if (Intervening_Variable.pwd == null)
            {
                setPwd("6688");
            }
            else
            {
                if ("".Equals(Intervening_Variable.pwd))
                {
                    setPwd("6688");
                }
            }
            // Types 1 and 3 both use serialPort1 at 8 data bits, no parity, one stop bit; a
            // missing port name skips opening.
            if (set.Type == 1 || set.Type == 3)
            {
                if (set.PortName != null)
                {
                    try
                    {
                        if (serialPort1 != null)
                        {
                            // SerialPort does not allow PortName to change while open, so an open
                            // port is closed first.
                            if (serialPort1.IsOpen) { serialPort1.Close(); }
                        }
                        serialPort1.BaudRate = Convert.ToInt32((set.BaudRate));
                        serialPort1.PortName = set.PortName;
                        Intervening_Variable.PortName = set.PortName;
                        serialPort1.DataBits = 8;
                        serialPort1.StopBits = StopBits.One;
                        serialPort1.Parity = Parity.None;
                        serialPort1.Open();
                        // On success the port becomes Intervening_Variable.com_serialport and the
                        // receive flags are set so polling can start at once; the status label
                        // text is the same whether or not the open worked.
                        if (serialPort1.IsOpen)
                        {
                            Intervening_Variable.IsReviceFinsh = true;
                            Intervening_Variable.isMainGetData = true;
                            Intervening_Variable.com_serialport = serialPort1;
                            if (Intervening_Variable.IsChinese)
                            {
                                if (set.Type == 1)
                                {
                                    Intervening_Variable.lb_state.Text = "串口";
                                }
                                else { Intervening_Variable.lb_state.Text = "RS485"; }
                            }
                            else
                            {
                                if (set.Type == 1)
                                {
                                    Intervening_Variable.lb_state.Text = "SerialPort";
                                }
                                else { Intervening_Variable.lb_state.Text = "RS485"; }
                            }
                        }
                        else
                        {
                            if (Intervening_Variable.IsChinese)
                            {
                                if (set.Type == 1)
                                {
                                    Intervening_Variable.lb_state.Text = "串口";
                                }
                                else { Intervening_Variable.lb_state.Text = "RS485"; }
                            }
                            else
                            {
                                if (set.Type == 1)
                                {
                                    Intervening_Variable.lb_state.Text = "SerialPort";
                                }
                                else { Intervening_Variable.lb_state.Text = "RS485"; }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        if (Intervening_Variable.IsChinese)
                        {
                            if (set.Type == 1)
                            {
                                Intervening_Variable.lb_state.Text = "串口";
                            }
                            else { Intervening_Variable.lb_state.Text = "RS485"; }
                        }
                        else
                        {
                            if (set.Type == 1)
                            {
                                Intervening_Variable.lb_state.Text = "SerialPort";
                            }
                            else { Intervening_Variable.lb_state.Text = "RS485"; }
                        }
                    }
                }
            }
            else if (set.Type == 2)
            {
                try
                {
                    // Reset so a failed start leaves CanUtil.canopened at 0. The three steps run
                    // in order; each shows a message box on failure, but the later steps still
                    // run.
                    m_bStarted = false;
                    openCan();
                    init_can();
                    start_can();
                    CanUtil.canopened = m_bStarted ? 1 : 0;
                    Intervening_Variable.isMainGetData = true;
                    // Receive side of CAN: CanUtil is given ReceviData to call with incoming
                    // frames.
                    CanUtil.ReceviData = new CanHomeDelegate(ReceviData);
                    if (Intervening_Variable.IsChinese)
                    {
                        Intervening_Variable.lb_state.Text = "Can";
                    }
                    else { Intervening_Variable.lb_state.Text = "CAN"; }
                }
                catch (Exception ex)
                {
                    // Exceptions from the native calls, such as a missing library, are shown in a
                    // message box, and the status label still reads Can.
                    MessageBox.Show(ex.Message);
                    Intervening_Variable.lb_state.Text = "Can";
                }

            }
        }

        private void MyAddLog(int index, string log, bool isAlarm, bool isAck)
        {
        }
        /// <summary>
        /// 获取报警信息
        /// </summary>
        /// <param name="log"></param>
        /// <returns></returns>
        private string GetAlarmInfo(string log)
        {
            // Alarm texts may hold two languages separated by '|', Chinese first: "过压|Overvoltage"
            // gives the first part when IsChinese is true and the second otherwise; text without
            // '|' is returned whole.
            if (log.Contains('|'))
            {
                return log.Split('|')[IsChinese ? 0 : 1];
            }
            else
            {
                return log;
            }
        }

        /// <summary>
        /// Builds a log row stamped with CurrentTime, tracks acknowledged alarms in AlarmInfoList,
        /// writes the text to LogHelper and inserts a SysLog row with a full timestamp, the state
        /// ACK, UNACK or 无 and a type of system alarm or system log.
        /// </summary>
        private void AddLogMethod(int index, string log, bool isAlarm, bool isAck)
        {
            ListViewItem item = new ListViewItem("    " + CurrentTime, index);
            string result = string.Empty;

            // For alarms the language part is chosen and ACK or UNACK appended, e.g. an
            // unacknowledged "过压|Overvoltage" in English becomes "Overvoltage  UNACK".
            if (isAlarm)
            {
                string alarmInfo = GetAlarmInfo(log);
                result = isAck ? alarmInfo + "  ACK" : alarmInfo + "  UNACK";
                if (isAck)
                {
                    if (!AlarmInfoList.Contains(alarmInfo))
                    {
                        AlarmInfoList.Add(alarmInfo);
                    }
                }
                else
                {
                    if (AlarmInfoList.Contains(alarmInfo))
                    {
                        AlarmInfoList.Remove(alarmInfo);
                    }
                }
            }
            else
            {
                result = log;
            }

            item.SubItems.Add(result);

            RefreshAlarm();
            LogHelper.Info(result);

            //保存记录到表
            new SysLogService().InsertSysLog(new SysLog
            {
                LogTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                LogInfo = isAlarm ? GetAlarmInfo(log) : log,
                LogState = isAlarm ? (isAck ? "ACK" : "UNACK") : "无",
                LogType = isAlarm ? "系统报警" : "系统日志"
            });
        }

        private void RefreshAlarm()
        {
        }

        /// <summary>
        /// Tracks open sub-pages in arraylist: entering a page adds its codes and leaving removes
        /// them. ArrayList.Remove drops only the first equal element, so entering twice and leaving
        /// once leaves one copy; the firmware page changes nothing.
        /// </summary>
        private void FormChangeMethod(FormName formName, bool isEnter)
        {
            switch (formName)
            {
                case FormName.保护参数:
                    if (isEnter)
                    {
                        arraylist.Add(3);
                        arraylist.Add(6);
                    }
                    else
                    {
                        arraylist.Remove(3);
                        arraylist.Remove(6);
                    }
                    break;
                case FormName.校准参数:
                    if (isEnter)
                    {
                        arraylist.Add(5);
                    }
                    else
                    {
                        arraylist.Remove(5);
                    }
                    break;
                case FormName.硬件参数:
                    if (isEnter)
                    {
                        arraylist.Add(4);
                        arraylist.Add(7);
                    }
                    else
                    {
                        arraylist.Remove(4);
                        arraylist.Remove(7);
                    }
                    break;
                case FormName.固件更新:
                    if (isEnter)
                    {
                    }
                    else
                    {
                    }
                    break;
            }
        }

        #region 底层绑定的按钮

        /// <summary>
        /// Each toolbar button opens or reactivates a child form by its title through OpenForm.
        /// </summary>
        private void tsb_CalibrationParam_Click(object sender, EventArgs e)
        {
            OpenForm("主动均衡");
        }

        private void tsb_HardwareConfig_Click(object sender, EventArgs e)
        {
            OpenForm("硬件参数");

        }

        private void tsb_ProtectParam_Click_1(object sender, EventArgs e)
        {
            OpenForm("参数设定");
        }

        private void tsb_Exit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void tsb_Restart_Click(object sender, EventArgs e)
        {
            OpenForm("参数设置2");
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            OpenForm("历史记录");
        }

        /// <summary>
        /// Menu items reuse the toolbar handlers with null arguments, which those handlers do not
        /// read.
        /// </summary>
        private void tsm_Restart_Click(object sender, EventArgs e)
        {
            tsb_Restart_Click(null, null);
        }

        private void tsm_Exit_Click(object sender, EventArgs e)
        {
            tsb_Exit_Click(null, null);
        }

        /// <summary>
        /// Opens the communication dialog on the current set; its save delegates reopen the link
        /// through SaveDefaultSetting or SaveDefaultCanSetting.
        /// </summary>
        private void tsm_CommSet_Click(object sender, EventArgs e)
        {
            FrmCommSet form = new FrmCommSet(set);
            form.SaveDefaultSetting = SaveDefaultSetting;
            form.SaveDefaultCanSetting = SaveDefaultCanSetting;
            form.ShowDialog();
        }

        private void tsm_StoreSet_Click(object sender, EventArgs e)
        {
            // storeSet is replaced only when the dialog returns OK; writing to the settings store
            // goes through SaveStoreSetting.
            FrmStoreSet form = new FrmStoreSet(storeSet);
            form.SaveDefaultSetting = SaveStoreSetting;
            DialogResult result = form.ShowDialog();
            if (result == DialogResult.OK)
            {
                storeSet = form.set;
            }
        }

        private void tsm_RecordStart_Click(object sender, EventArgs e)
        {
        }

        private void tsm_RecordStop_Click(object sender, EventArgs e)
        {
        }
        #endregion

        private void label50_Click(object sender, EventArgs e)
        {

        }
        private async Task timer1_TickAsync(object sender, EventArgs e)
        {

        }

        int step = 0;
        /// <summary>
        /// Polls only with a serial port present. Once Is_SettingTime is set it alternates 0x1D and
        /// 0x21 through step, stamping msg[1] first so ReceviData accepts the reply. When
        /// Is_SettingTime is false it only sets it, so data polling starts on the next tick without
        /// a calibration. As async void, an exception from getDataCmdT is raised on the caller's
        /// synchronization context rather than returned.
        /// </summary>
        private async void timer1_Tick(object sender, EventArgs e)
        {
            if (Intervening_Variable.com_serialport != null)
            {
                if (Intervening_Variable.isMainGetData && Is_SettingTime)
                {
                    DateTime now;
                    switch (step)
                    {
                        case 0:
                            now = DateTime.Now;
                            msg[1] = now.ToString();
                            await getDataCmdT(0x1D, GetComboBox1());
                            // step is flipped only after the awaited exchange finishes.
                            step = 1;
                            Console.WriteLine("数据时间：" + now.ToString());
                            break;
                        case 1:
                            now = DateTime.Now;
                            msg[1] = now.ToString();
                            await getDataCmdT(0x21, GetComboBox1());
                            step = 0;
                            Console.WriteLine("数据时间：" + now.ToString());
                            break;
                    }


                }
                else
                {
                    //设置时间
                    Is_SettingTime = true;

                }

            }
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void tsb_HardwareUpdate_Click(object sender, EventArgs e)
        {
            OpenForm("固件更新");
        }

        private void tsb_SystemLog_Click(object sender, EventArgs e)
        {
            OpenForm("系统日志");
        }
        /// <summary>
        /// Reuses an open form whose Text equals the requested name, activating it instead of
        /// creating a second one; otherwise creates the form for that name, and unknown names do
        /// nothing. The protect, calibration, hardware and update forms get FormChangeMethod as
        /// their FormChange delegate.
        /// </summary>
        private void OpenForm(string formName)
        {
            foreach (Form form in Application.OpenForms)
            {
                if (form.Text == formName)
                {
                    form.Activate();
                    return;
                }
            }

            switch (formName)
            {
                case "参数设定":
                    FrmProtect frm2 = new FrmProtect();
                    frm2.FormChange = FormChangeMethod;
                    frm2.Show();
                    break;
                case "主动均衡":
                    FrmCalibration frm3 = new FrmCalibration();
                    frm3.FormChange = FormChangeMethod;
                    frm3.Show();
                    break;
                case "硬件参数":
                    FrmHardware frm4 = new FrmHardware();
                    frm4.FormChange = FormChangeMethod;
                    frm4.Show();
                    break;
                case "固件更新":
                    FrmUpdate frm5 = new FrmUpdate();
                    frm5.FormChange = FormChangeMethod;
                    frm5.Show();
                    break;
                case "系统日志":
                    FrmSysLog frm6 = new FrmSysLog();
                    frm6.Show();
                    break;
                case "参数设置2":
                    PramentSetData frmPramentSetData = new PramentSetData();
                    frmPramentSetData.Show();
                    break;
                case "参数设置3":
                    ExtendForm frmExtendForm = new ExtendForm();
                    frmExtendForm.Show();
                    break;
                case "历史记录":
                    HisToryRecordForm frmHisToryRecordForm = new HisToryRecordForm();
                    frmHisToryRecordForm.Show();
                    break;
            }
        }
        /// <summary>
        /// set.DeviceTye is a position in kDeviceType, not a device code, e.g. 1 selects the entry
        /// with code 4. The device index comes from set.IndexTye except for code 46, which opens
        /// index 0. A zero handle shows a message and returns with m_bOpen still false; otherwise
        /// the handle goes to CanUtil, the device information is fetched, and m_bOpen is set.
        /// </summary>
        private void openCan()
        {
            uint device_type = (uint)set.DeviceTye;
            uint device_index = 0;
            if (kDeviceType[device_type].device_type != 46)
            {
                device_index = (uint)set.IndexTye;
            }
            device_handle_ = Method.ZCAN_OpenDevice(kDeviceType[device_type].device_type, device_index, 0);
            if (device_handle_ == (IntPtr)0)
            {
                MessageBox.Show("打开设备失败,请检查设备类型和设备索引号是否正确", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            CanUtil.device_handle = device_handle_;
            // For code 41 a value is read from the device and copied into a 30-byte array.
            if (kDeviceType[device_type].device_type == 41)
            {
                string get_value_str = "0/get_cn/1";
                byte[] get_data = new byte[30];
                IntPtr get_value = Method.ZCAN_GetValue(device_handle_, get_value_str);
                Marshal.Copy(get_value, get_data, 0, 30);
            }
            //获取设备信息
            ZCAN_DEVICE_INFO info = new ZCAN_DEVICE_INFO();
            // The struct is marshalled into unmanaged memory, filled by ZCAN_GetDeviceInf and
            // copied back before the buffer is freed.
            IntPtr pInfo = Marshal.AllocHGlobal(Marshal.SizeOf(info));
            Marshal.StructureToPtr(info, pInfo, true);
            uint ret = Method.ZCAN_GetDeviceInf(device_handle_, pInfo);
            info = (ZCAN_DEVICE_INFO)Marshal.PtrToStructure(pInfo, typeof(ZCAN_DEVICE_INFO));
            int num = 0;
            Marshal.FreeHGlobal(pInfo);
            m_bOpen = true;
        }
        /// <summary>
        /// Writes the CAN FD standard for channel_index_ through a text path, e.g.
        /// "0/canfd_standard" with value "0"; true when the call returns 1.
        /// </summary>
        private bool setCANFDStandard(int canfd_standard)//0-CAN_FD_ISO; 1-CANFD_BOSCH
        {
            string str_path = channel_index_ + "/canfd_standard";
            string str_value = canfd_standard.ToString();
            UInt32 result = Method.ZCAN_SetValue(device_handle_, str_path, System.Text.Encoding.ASCII.GetBytes(str_value));
            return result == 1;
        }
        /// <summary>
        /// Sets the channel rate as decimal text, e.g. "0/baud_rate" = "500000"; true when the call
        /// returns 1.
        /// </summary>
        private bool setBaudrate(UInt32 baud)
        {
            string str_path = channel_index_ + "/baud_rate";
            string str_value = baud.ToString();
            return (1 == Method.ZCAN_SetValue(device_handle_, str_path, System.Text.Encoding.ASCII.GetBytes(str_value)));
        }
        /// <summary>
        /// Requires openCan to have succeeded. Devices fall into three groups by code: the need_set
        /// codes skip rate setup and configuration here, codes 38, 39, 61 and 62 get the FD layout
        /// with acc_code 0 and acc_mask 0xFFFFFFFF, and codes 41, 42, 43, 59 and 76 get the ISO FD
        /// standard (59 excepted). Only devices in none of these groups get a rate, taken from
        /// kBaudrate at set.CanRate, e.g. index 2 is 500000.
        /// </summary>
        private void init_can()
        {
            if (!m_bOpen)
            {
                MessageBox.Show("设备还没打开", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            UInt32 m_devtype = kDeviceType[set.DeviceTye].device_type;
            bool need_set = false;
            if (m_devtype == 17 || m_devtype == 12 || m_devtype == 25 ||
                m_devtype == 52 || m_devtype == 53 || m_devtype == 48 ||
                m_devtype == 49 || m_devtype == 57 || m_devtype == 58)
            {
                need_set = true;
            }
            bool is_canfd1 = false;
            if (m_devtype == 38 || m_devtype == 39 ||
                m_devtype == 61 || m_devtype == 62)
            {
                is_canfd1 = true;
            }
            bool is_canfd = false;
            if (m_devtype == 42 || m_devtype == 41 || m_devtype == 76 ||
                m_devtype == 43 || m_devtype == 59)
            {
                is_canfd = true;
            }
            if (!m_bCloud)
            {
                if (!need_set)
                {
                    if (is_canfd && m_devtype != 59)
                    {
                        if (!setCANFDStandard(0))
                        {
                            MessageBox.Show("设置CANFD标准失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                    }
                    if (!(is_canfd || is_canfd1))
                    {
                        if (!setBaudrate(kBaudrate[set.CanRate]))
                        {
                            MessageBox.Show("设置波特率失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                    }
                }
            }
            ZCAN_CHANNEL_INIT_CONFIG config = new ZCAN_CHANNEL_INIT_CONFIG();
            // For devices outside the need_set group the config is filled; can_type 1 selects the
            // FD layout and 0 the classic layout. The work mode from settings is written first and
            // then replaced by 0 in each branch.
            if (!m_bCloud && (!need_set))
            {
                config.canfd.mode = (byte)this.set.CanWorkMode;
                if (is_canfd)
                {
                    config.can_type = 1;
                    config.canfd.mode = 0;
                }
                else if (is_canfd1)
                {
                    config.can_type = 1;
                    config.canfd.filter = 0;
                    config.canfd.acc_code = 0;
                    config.canfd.acc_mask = 0xFFFFFFFF;
                    config.canfd.mode = 0;
                }
                else
                {
                    config.can_type = 0;
                    config.can.filter = 0;
                    config.can.acc_code = 0;
                    config.can.acc_mask = 0xFFFFFFFF;
                    config.can.mode = 0;
                }
            }
            // The config is marshalled into unmanaged memory for ZCAN_InitCAN and freed right
            // after; the returned channel handle is stored in CanUtil even when it is zero.
            IntPtr pConfig = Marshal.AllocHGlobal(Marshal.SizeOf(config));
            Marshal.StructureToPtr(config, pConfig, true);
            channel_handle_ = Method.ZCAN_InitCAN(device_handle_, (uint)channel_index_, pConfig);
            Marshal.FreeHGlobal(pConfig);
            CanUtil.channel_handle = channel_handle_;
            if (channel_handle_ == (IntPtr)0)
            {
                MessageBox.Show("初始化CAN失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        /// <summary>
        /// Clears the channel's filter, then sets the mode, a start and end ID (the same value, so
        /// a range of one ID) and the acknowledgement, stopping at the first call that returns 0.
        /// start_can uses it for codes 48, 49, 52, 53, 57 and 58.
        /// </summary>
        private bool setFilter()
        {
            string path = channel_index_ + "/filter_clear";
            string value = "0";
            if (0 == Method.ZCAN_SetValue(device_handle_, path, System.Text.Encoding.ASCII.GetBytes(value)))
            {
                return false;
            }

            path = channel_index_ + "/filter_mode";
            value = "0";
            if (value == "2")
                return true;

            if (0 == Method.ZCAN_SetValue(device_handle_, path, System.Text.Encoding.ASCII.GetBytes(value)))
            {

                return false;
            }

            path = channel_index_ + "/filter_start";
            value = "00000671";
            if (0 == Method.ZCAN_SetValue(device_handle_, path, System.Text.Encoding.ASCII.GetBytes(value)))
            {
                return false;
            }

            path = channel_index_ + "/filter_end";
            value = "00000671";
            if (0 == Method.ZCAN_SetValue(device_handle_, path, System.Text.Encoding.ASCII.GetBytes(value)))
            {
                return false;
            }

            path = channel_index_ + "/filter_ack";
            value = "0";
            if (0 == Method.ZCAN_SetValue(device_handle_, path, System.Text.Encoding.ASCII.GetBytes(value)))
            {

                return false;
            }
            return true;
        }
        private void pnl_Voltage_Paint(object sender, PaintEventArgs e)
        {

        }
        /// <summary>
        /// 数据接收
        /// </summary>
        /// <param name="data"></param>
        /// <param name="len"></param>
        private void AddData(ZCAN_ReceiveFD_Data[] data, uint len)
        {
            // Formats each received FD frame's payload as two-digit hex pairs into a local string,
            // e.g. bytes 0x01 and 0xAB give "01 AB ".
            string str = "";
            for (UInt32 ind = 0; ind < len; ind++)
            {
                ZCAN_ReceiveFD_Data can = data[ind];
                UInt32 id = data[ind].frame.can_id;
                for (UInt32 i = 0; i < can.frame.len; i++)
                {
                    str = string.Format("{0:G}{1:X2} ", str, can.frame.data[i]);
                }
            }
        }
        private void AddData(ZCANDataObj[] data, uint len)
        {
            // Same formatting for mixed data objects: only CAN/CAN FD data frames add bytes, an
            // error frame replaces the text, and media-status entries are skipped.
            string str = "";
            for (UInt32 ind = 0; ind < len; ++ind)
            {
                ZCANDataObj zcanData = data[ind];
                if (zcanData.dataType == (int)ZCANDataType.ZCAN_DT_ZCAN_CAN_CANFD_DATA)
                {
                    uint id = data[ind].zcanCANFDData.frame.can_id;
                    for (uint i = 0; i < zcanData.zcanCANFDData.frame.len; i++)
                    {
                        str = string.Format("{0:G}{1:X2} ", str, zcanData.zcanCANFDData.frame.data[i]);
                    }
                }
                if (zcanData.dataType == (int)ZCANDataType.ZCAN_DT_ERR_DATA)
                {
                    str = "收到错误帧";
                }
                if (zcanData.dataType == (int)ZCANDataType.ZCAN_DT_ZCAN_MEDIA_STATUS)
                {
                    continue;
                }
            }
        }
        /// <summary>
        /// Formats LIN messages: error and wake-up messages get a fixed description, other messages
        /// list direction, ID and payload in hex.
        /// </summary>
        private void AddData(ZCAN_LIN_MSG[] data, UInt32 len)
        {
            string str = "";
            for (UInt32 index = 0; index < len; ++index)
            {
                ZCAN_LIN_MSG zcanData = data[index];
                byte chnl = zcanData.chnl;
                byte msg_type = zcanData.dataType;
                // The low 6 bits of the raw ID byte are kept, e.g. raw 0xC1 gives 0x01.
                byte pid = (byte)(zcanData.zcanLINData.pid.rawVal & 0x3F);
                string dir = (zcanData.zcanLINData.rxData.dir == 0)
                    ? "接收" : "发送";
                byte payload_len = zcanData.zcanLINData.rxData.datalen;
                if (msg_type == (int)ZCANDataType.ZCAN_LIN_MSG_TYPE_ERROR)
                {
                    str = string.Format("LIN通道:{0:X1}" + " 接收到LIN错误帧，可能当前报文头没有响应", zcanData.chnl);
                }
                else if (msg_type == (int)ZCANDataType.ZCAN_LIN_MSG_TYPE_WAKEUP)
                {
                    ZCANLINEventData wake_data;
                    // The LIN data is copied into an unmanaged buffer sized for a whole
                    // ZCAN_LIN_MSG and read back as a ZCANLINEventData to get the wake-up
                    // timestamp and type.
                    int len_event = Marshal.SizeOf(typeof(ZCAN_LIN_MSG));
                    IntPtr ptr_event = Marshal.AllocHGlobal(len_event);
                    Marshal.StructureToPtr(zcanData.zcanLINData, ptr_event, false);
                    wake_data = (ZCANLINEventData)Marshal.PtrToStructure(ptr_event, typeof(ZCANLINEventData));
                    str = string.Format("LIN通道:{0} 接收到唤醒报文 时间戳：{1}  事件类型：{2}", zcanData.chnl,
                        wake_data.timeStamp, wake_data.type);
                }
                else
                {
                    //接收长度
                    str = string.Format("LIN通道:{0:X1}" + "  {1:G}LIN报文: ID:0x{2:X8}  长度:{3:D1}" + " 数据:"
                        , zcanData.chnl, dir, pid, payload_len);
                    for (UInt32 i = 0; i < payload_len; i++)
                    {
                        str = string.Format("{0:G}{1:X2} ", str, zcanData.zcanLINData.rxData.data[i]);
                    }
                }
            }
        }



        /// <summary>
        /// Starts the channel, marks it started, sets the filter on devices that need it and
        /// attaches the receive thread. A start failure returns before m_bStarted is set, so
        /// CanUtil.canopened stays 0; a filter failure returns after it is set, so the link still
        /// counts as open.
        /// </summary>
        private void start_can()
        {
            if (Method.ZCAN_StartCAN(channel_handle_) != 1)
            {
                MessageBox.Show("启动CAN失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            m_bStarted = true;
            UInt32 m_devtype = kDeviceType[set.DeviceTye].device_type;
            if ((m_devtype == 52 || m_devtype == 53 ||
              m_devtype == 48 || m_devtype == 49 ||
              m_devtype == 57 || m_devtype == 58) && !setFilter())
            {
                MessageBox.Show("设置滤波失败", "提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The receive thread is created once; later starts only hand it the new handles, so
            // the CanUtil.AddCanData handler is attached a single time.
            if (recv_data_thread_ == null)
            {
                recv_data_thread_ = new recvdatathread();
                recv_data_thread_.setChannelHandle(channel_handle_);
                recv_data_thread_.setStart(true);//启动线程
                //添加CAN接收事件
                recv_data_thread_.RecvCANData += new recvdatathread.RecvCANDataEventHandler(CanUtil.AddCanData);
                recv_data_thread_.setDeviceHandle(device_handle_);
            }
            else
            {
                recv_data_thread_.setChannelHandle(channel_handle_);
                recv_data_thread_.setDeviceHandle(device_handle_);
            }
            // Merge flag 0 is set on every start.
            recv_data_thread_.setMerge_flag(0);//默认启动混合接收控制

        }
        /// <summary>
        /// Closes the whole device and resets the open and cloud flags; CanUtil.canopened and the
        /// receive thread are left as they are.
        /// </summary>
        private void close_can()
        {
            Method.ZCAN_CloseDevice(device_handle_);
            m_bOpen = false;
            m_bCloud = false;
        }
        private void panel3_Paint(object sender, PaintEventArgs e)
        {

        }

        private void label484_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Resource manager for BmsMain; ApplyResource reads localized properties from it for the
        /// current UI culture.
        /// </summary>
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BmsMain));
 
        //对ctl中的资源进行处理
        private void ApplyResource(Control control)
        {
            // Applies localized resources to each child control by name, recursing into containers
            // after applying their own; DataGridView columns are handled by column name instead of
            // the grid itself. The form's layout is resumed and its own "$this" resources applied
            // at every recursion level. Any exception is swallowed, which stops the rest of that
            // level.
            try
            {

                foreach (Control ctl in control.Controls)
                {
                    DataGridView dataGridView = ctl as DataGridView;
                    if (dataGridView != null)
                    {
                        for (int i = 0; i < dataGridView.ColumnCount; i++)
                        {
                            resources.ApplyResources(dataGridView.Columns[i], dataGridView.Columns[i].Name);
                        }
                    }
                    else
                    {
                        if (ctl.HasChildren)
                        {
                            resources.ApplyResources(ctl, ctl.Name);
                            ApplyResource(ctl);
                        }
                        else
                        {
                            resources.ApplyResources(ctl, ctl.Name);
                        }
                    }
                }

                this.ResumeLayout(false);
                this.PerformLayout();
                resources.ApplyResources(this, "$this");
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Endless loop that appends a numbered line every 200 ms and scrolls textBox1 to the end;
        /// it needs its own thread and relies on the disabled cross-thread checks.
        /// </summary>
        private void textBoxAdd()
        {
            int tag = 0;
            while (true)
            {
                Thread.Sleep(200);
                tag++;
                textBox1.Text += "这是第" + tag + "行" + Environment.NewLine + Environment.NewLine;
                textBox1.SelectionStart = textBox1.Text.Length;
                textBox1.ScrollToCaret();
            }
        }
    }
}
