/*
 * Runs a Windows Forms panel that sends short ASCII commands to up to five serial devices through
 * Com objects, addressed by a device ID and a floor number. Every received chunk from any port is
 * appended to the one shared buffer bufferISR. A 10 ms timer, timerISR, or timerLichtSchrTest in
 * its place, looks for marker byte 96 in that buffer, reports the status byte just before it
 * through errorHandler, and routes the reply text by lastClicked. The flag recOK is the busy gate:
 * senders refuse while it is false, and timerPollCom and timerBatchMode send their next command
 * only after a reply or a timeout sets it true again. Opening port 1 creates a timestamped log
 * file that records commands, status texts and replies. A scan timer probes every listed port with
 * RFV and fills the tabs with the ports that answer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace USBdllTest
{
public partial class FormUSBdll : Form
{
    /// <summary>
    /// Its values are stored in lastClicked, which picks the sCommands row in timerPollCom and the
    /// reply branch in timerISR. Counting resumes after each explicit value, so bREF is 7, bSEND is
    /// 8 and bREAD is 9. sCommands has rows 0 to 6 only, so timerPollCom can run only with bOPEN
    /// through bOPENCOM; any larger index would throw IndexOutOfRangeException.
    /// </summary>
    enum BClicked
    {
        bOPEN=0,
        bCLOSE,
        bSHAKE,
        bHEAT,
        bFREQU,
        bTEMP,
        /// <summary>
        /// bBatch is set apart at 11 and only routes batch replies in timerISR; it never indexes
        /// sCommands.
        /// </summary>
        bBatch=11,
        bOPENCOM=6,
        bREF,
        bSEND,
        bREAD,
        
    }


 	private Button bDllRFV;
    private Button bOpen;
    private Button bClose;
    /// <summary>
    /// True means no reply is awaited and a new command may go out. Sequence and batch senders set
    /// it false before sending, and the reply marker or a timeout sets it true again.
    /// </summary>
    private bool recOK;
    private OpenFileDialog openFlashFile;
    private TextBox textCommand;
    /// <summary>
    /// Holds a BClicked value for the command in flight; it must be set before the reply arrives,
    /// because timerISR reads it to decide where the reply goes.
    /// </summary>
    private int lastClicked;
    private System.ComponentModel.IContainer components;
    private ComboBox cmbPortName;
    private Label lComport;
    private Label lFloor;
    private ComboBox cmbFloor;
    private Label lDeviceID;
    private ComboBox cmbDeviceID;
    private LinkLabel linkSELNOVIK;
    private Button bOpenDrawer;
    private Button bShake;
    private Button bHeat;
    private Button bReadFrequ;
    private Button bReadTemp;
    private Button bCloseDrawer;
    private Label lFrequ;
    private Label lYAxis;
    private Label lSensor1;
    private Label lXAxis;
    private Label lTemp;
    private Label lAmplitude;
    private Label lSensor3;
    private Label lSensor2;
    private TextBox textBTemp;
    private TextBox textBSensor3;
    private TextBox textBSensor2;
    private TextBox textBYAxis;
    private TextBox textBFrequ;
    private TextBox textBAmplitude;
    private TextBox textBXAxis;
    private System.Windows.Forms.Timer timerPollCom;
    /// <summary>
    /// Column of sCommands for the next poll command. For sequence rows, timerISR adds 1 after each
    /// reply, and timerPollCom sets it back to 0 when the sequence ends or times out.
    /// </summary>
    private int     pollStep;
    /// <summary>
    /// Ticks without a reply, shared by three timers with different limits: more than 200 ticks of
    /// 80 ms in timerPollCom (about 16 s), more than 100 ticks of 120 ms in timerSimpleReply (about
    /// 12 s), and more than timeoutCntMax × 1000 ticks in timerBatchMode. A reply found by timerISR
    /// resets it to 0.
    /// </summary>
    private int timeoutCnt;
    /// <summary>
    /// Port name used the next time port 1 is opened. The combo box handler and the port scan set
    /// it; PortName2 to PortName5 do the same for the other tabs.
    /// </summary>
    private string PortName;
    private string PortName2;
    private string PortName3;
    private string PortName4;
    private string PortName5;
    private TextBox textBSensor1;
    private System.Windows.Forms.Timer timerSimpleReply;
    private RichTextBox logWindow;
    private Label lError;
    private OpenFileDialog openBatchFile;
    private Button bOpenBatchFile;
    private string[] batchFileLines;
    private Label lBatchCommand;
    private System.Windows.Forms.Timer timerBatchMode;
    private Button bREF;
    private Label lREF;
    private CheckBox cUpload;
    private ProgressBar progressUpload;
    /// <summary>
    /// Count of valid entries in batchFileLines; entries past it may still hold lines from an
    /// earlier, longer file.
    /// </summary>
    private int nrOfBatchFileLines;
    /// <summary>
    /// Holds the return value of the latest closeCom call, shared by all five close buttons and
    /// tested in bOpen_Click.
    /// </summary>
    private int ComportOpenClose;
    private RadioButton radioR;
    private RadioButton radioC;
    private RadioButton radioS;
    private CheckBox cbChecksum;
    /// <summary>
    /// Command table for timerPollCom. The row is lastClicked and the column is pollStep, the step
    /// count. Each poll sequence sends one cell per reply and ends once pollStep passes 5.
    /// </summary>
    private string[,] sCommands;
    /// <summary>
    /// One Com per tab. Each exposes a serial port as .comport, whose DataReceived event the
    /// constructor attaches to the matching port_DataReceived handler.
    /// </summary>
    public Com comport;
    public Com comport2;
    public Com comport3;
    public Com comport4;
    public Com comport5;
        
    /// <summary>
    /// Length of the command now in instruction. Convert.ToByte throws OverflowException for text
    /// longer than 255 characters.
    /// </summary>
    private byte MsgLength;
    /// <summary>
    /// Shared 128-byte send buffer that every sender overwrites from index 0. Together with the
    /// 128-char copy arrays, it limits a command to 128 characters.
    /// </summary>
    private byte[] instruction;
    /// <summary>
    /// Size of the chunk the last DataReceived handler read; timerISR uses MsgLengthISR - bytesISR
    /// to find where that chunk begins.
    /// </summary>
    private int bytesISR;
    /// <summary>
    /// Fill level of bufferISR and the offset for the next read. It goes back to 0 after a handled
    /// reply, after about 20 quiet ticks, and around each scan probe.
    /// </summary>
    private int MsgLengthISR;
    /// <summary>
    /// Count of timer ticks since the last received chunk. Each DataReceived handler sets it to 0;
    /// after more than 20 ticks (about 210 ms at 10 ms) the reader timers drop a partial buffer.
    /// </summary>
    private int CntRecISR;
    /// <summary>
    /// Index of the next batch line to run. It is moved back to repeat a line, for a timeout or a
    /// delay, or to the loop start.
    /// </summary>
    private int batchFileLine;
    /// <summary>
    /// Batch timeout in thousands of 20 ms ticks; bOpenBatchFile_Click sets it to 1, which is about
    /// 20 s.
    /// </summary>
    private int timeoutCntMax;
    private System.Windows.Forms.Timer timerISR;
    /// <summary>
    /// Receive buffer of 8192 bytes shared by all five ports; the marker scans look only at indexes
    /// below 1024.
    /// </summary>
    private byte[] bufferISR;
    /// <summary>
    /// Text of the latest status decoded by errorHandler; the timeout handlers use a local of the
    /// same name, so they leave this field unchanged.
    /// </summary>
    string errstr;
    private TabControl tabControl;
    private TabPage tabPage1;
    private TabPage tabPage2;
    private TabPage tabPage3;
    private TabPage tabPage4;
    private TabPage tabPage5;
    private Button bOpen2;
    private Button bClose2;
    private ComboBox cmbPortName2;
    private Label lPort2;
    private Label lFloor2;
    private ComboBox cmbFloor2;
    private Label lDeviceID2;
    private ComboBox cmbDeviceID2;
    private Button bSend2;
    private TextBox tBSend2;
    private Button bSend3;
    private TextBox tBSend3;
    private Button bOpen3;
    private Button bClose3;
    private ComboBox cmbPortName3;
    private Label label1;
    private Label label2;
    private ComboBox cmbFloor3;
    private Label label3;
    private ComboBox cmbDeviceID3;
    private Button bSend4;
    private TextBox tBSend4;
    private Button bOpen4;
    private Button bClose4;
    private ComboBox cmbPortName4;
    private Label label4;
    private Label label5;
    private ComboBox cmbFloor4;
    private Label label6;
    private ComboBox cmbDeviceID4;
    private Button bSend5;
    private TextBox tBSend5;
    private Button bOpen5;
    private Button bClose5;
    private ComboBox cmbPortName5;
    private Label label7;
    private Label label8;
    private ComboBox cmbFloor5;
    private Label label9;
    private ComboBox cmbDeviceID5;
		



    /// <summary>
    /// Start/stop toggles: false means the next click starts the sequence, and true means the next
    /// click sends the stop command.
    /// </summary>
    bool hasShakeBeenOddClicked=false;
    bool hasHeatBeenOddClicked = false;
    /// <summary>
    /// Batch loop state: cntLoops counts passes, nrOfLoops is the parsed target, and loopBeginLine
    /// is the index of the loop-begin line.
    /// </summary>
    private int cntLoops;
    private int nrOfLoops;
    /// <summary>
    /// Batch delay state: delayInMs holds the parsed count of 100 ms ticks, and cntDelayInMs counts
    /// the ticks already waited.
    /// </summary>
    private int cntDelayInMs;
    private int delayInMs;
    private int loopBeginLine;



        
       
   
        
    /// <summary>
    /// Scan result for one port: the device ID that was probed, the port name, how many of floors 0
    /// to 5 answered with status OK, and the reply text per floor (null for floors that did not
    /// answer).
    /// </summary>
    public class MyIncShakers
        {
        public byte DeviceID;
        public string PortName;
        public byte NrOfFloors; 
        public string[] SerialNumber = new string[6];
        }

        /// <summary>
        /// One entry per tab, replaced with new empty objects at the start of each scan;
        /// nrOfMasterInc indexes the entry being filled.
        /// </summary>
        MyIncShakers[] IncTabs = new MyIncShakers[5];
        private Button bInitComPorts;
        /// <summary>
        /// Holds up to 128 port names; the count goes into the byte nrOfSerialPorts.
        /// </summary>
        string[] serialPortNames = new string[128];
        byte nrOfSerialPorts;
        /// <summary>
        /// Current state (0 to 5) of the timerComPortScan state machine.
        /// </summary>
        byte ComPortScanState;
        /// <summary>
        /// Ticks spent waiting for one floor's reply during a scan.
        /// </summary>
        byte timeoutScanCnt;
        /// <summary>
        /// Number of ports found with at least one answering floor, which is also the IncTabs index
        /// now being filled; state 1 stops at 5 so the index stays in range.
        /// </summary>
        byte nrOfMasterInc;
        /// <summary>
        /// Floor 0 to 5 being probed on the current port, sent as the floor argument.
        /// </summary>
        byte floorScan;
        /// <summary>
        /// Index into serialPortNames of the port being scanned.
        /// </summary>
        byte portScan;
        private System.Windows.Forms.Timer timerComPortScan;
        private CheckBox cbHex;
        private System.Windows.Forms.Timer timerSendEnable;
        /// <summary>
        /// Remembers whether bDllRFV_Click paused timerLichtSchrTest, so the same handler can turn
        /// it back on.
        /// </summary>
        bool TimerLSTwasOn = false;
        private CheckBox cBT0X;
        private NotifyIcon notifyIcon1;
        /// <summary>
        /// Time of day prefixed to each log file entry, followed by ", ".
        /// </summary>
        string timeStamp;
        private PictureBox pictureBox1;
        private Button bLichtSchranke;
private System.Windows.Forms.Timer timerLichtSchrTest;
private Button bLSShow;
        /// <summary>
        /// Log file, null until bOpen_Click creates it. The senders that write to it without ?.
        /// need port 1 to have been opened first.
        /// </summary>
        private StreamWriter myStreamWriter = null;

        

    /// <summary>
    /// Managed objects are released only on an explicit Dispose; the finalizer path goes straight
    /// to the base class.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            components?.Dispose();      // the timers and the tray icon
            myStreamWriter?.Close();    // writes out the rest of the log
        }
    	base.Dispose(disposing);       
    }
        
            
    /// <summary>
    /// Builds the controls of the five tabs, the log window and the timers. timerISR starts enabled
    /// at 10 ms; the other timers start off, with 80 ms for polling, 120 ms for simple-reply
    /// timeouts, 20 ms for batch and 10 ms for scanning. The default setpoints 370, 160 and 20 are
    /// in the tenth units shown by their labels, which is 37.0 degrees, 16.0 Hz and 2.0 mm.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUSBdll));
        this.bDllRFV = new System.Windows.Forms.Button();
        this.bOpen = new System.Windows.Forms.Button();
        this.bClose = new System.Windows.Forms.Button();
        this.openFlashFile = new System.Windows.Forms.OpenFileDialog();
        this.textCommand = new System.Windows.Forms.TextBox();
        this.cmbPortName = new System.Windows.Forms.ComboBox();
        this.lComport = new System.Windows.Forms.Label();
        this.lFloor = new System.Windows.Forms.Label();
        this.cmbFloor = new System.Windows.Forms.ComboBox();
        this.lDeviceID = new System.Windows.Forms.Label();
        this.cmbDeviceID = new System.Windows.Forms.ComboBox();
        this.linkSELNOVIK = new System.Windows.Forms.LinkLabel();
        this.bOpenDrawer = new System.Windows.Forms.Button();
        this.bShake = new System.Windows.Forms.Button();
        this.bHeat = new System.Windows.Forms.Button();
        this.bReadFrequ = new System.Windows.Forms.Button();
        this.bReadTemp = new System.Windows.Forms.Button();
        this.bCloseDrawer = new System.Windows.Forms.Button();
        this.lFrequ = new System.Windows.Forms.Label();
        this.lYAxis = new System.Windows.Forms.Label();
        this.lSensor1 = new System.Windows.Forms.Label();
        this.lXAxis = new System.Windows.Forms.Label();
        this.lTemp = new System.Windows.Forms.Label();
        this.lAmplitude = new System.Windows.Forms.Label();
        this.lSensor3 = new System.Windows.Forms.Label();
        this.lSensor2 = new System.Windows.Forms.Label();
        this.textBTemp = new System.Windows.Forms.TextBox();
        this.textBSensor3 = new System.Windows.Forms.TextBox();
        this.textBSensor2 = new System.Windows.Forms.TextBox();
        this.textBYAxis = new System.Windows.Forms.TextBox();
        this.textBFrequ = new System.Windows.Forms.TextBox();
        this.textBAmplitude = new System.Windows.Forms.TextBox();
        this.textBXAxis = new System.Windows.Forms.TextBox();
        this.timerPollCom = new System.Windows.Forms.Timer(this.components);
        this.timerSimpleReply = new System.Windows.Forms.Timer(this.components);
        this.textBSensor1 = new System.Windows.Forms.TextBox();
        this.logWindow = new System.Windows.Forms.RichTextBox();
        this.lError = new System.Windows.Forms.Label();
        this.openBatchFile = new System.Windows.Forms.OpenFileDialog();
        this.bOpenBatchFile = new System.Windows.Forms.Button();
        this.lBatchCommand = new System.Windows.Forms.Label();
        this.timerBatchMode = new System.Windows.Forms.Timer(this.components);
        this.bREF = new System.Windows.Forms.Button();
        this.lREF = new System.Windows.Forms.Label();
        this.cUpload = new System.Windows.Forms.CheckBox();
        this.progressUpload = new System.Windows.Forms.ProgressBar();
        this.radioR = new System.Windows.Forms.RadioButton();
        this.radioC = new System.Windows.Forms.RadioButton();
        this.radioS = new System.Windows.Forms.RadioButton();
        this.cbChecksum = new System.Windows.Forms.CheckBox();
        this.timerISR = new System.Windows.Forms.Timer(this.components);
        this.tabControl = new System.Windows.Forms.TabControl();
        this.tabPage1 = new System.Windows.Forms.TabPage();
        this.cBT0X = new System.Windows.Forms.CheckBox();
        this.cbHex = new System.Windows.Forms.CheckBox();
        this.tabPage2 = new System.Windows.Forms.TabPage();
        this.bSend2 = new System.Windows.Forms.Button();
        this.tBSend2 = new System.Windows.Forms.TextBox();
        this.bOpen2 = new System.Windows.Forms.Button();
        this.bClose2 = new System.Windows.Forms.Button();
        this.cmbPortName2 = new System.Windows.Forms.ComboBox();
        this.lPort2 = new System.Windows.Forms.Label();
        this.lFloor2 = new System.Windows.Forms.Label();
        this.cmbFloor2 = new System.Windows.Forms.ComboBox();
        this.lDeviceID2 = new System.Windows.Forms.Label();
        this.cmbDeviceID2 = new System.Windows.Forms.ComboBox();
        this.tabPage3 = new System.Windows.Forms.TabPage();
        this.bSend3 = new System.Windows.Forms.Button();
        this.tBSend3 = new System.Windows.Forms.TextBox();
        this.bOpen3 = new System.Windows.Forms.Button();
        this.bClose3 = new System.Windows.Forms.Button();
        this.cmbPortName3 = new System.Windows.Forms.ComboBox();
        this.label1 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.cmbFloor3 = new System.Windows.Forms.ComboBox();
        this.label3 = new System.Windows.Forms.Label();
        this.cmbDeviceID3 = new System.Windows.Forms.ComboBox();
        this.tabPage4 = new System.Windows.Forms.TabPage();
        this.bSend4 = new System.Windows.Forms.Button();
        this.tBSend4 = new System.Windows.Forms.TextBox();
        this.bOpen4 = new System.Windows.Forms.Button();
        this.bClose4 = new System.Windows.Forms.Button();
        this.cmbPortName4 = new System.Windows.Forms.ComboBox();
        this.label4 = new System.Windows.Forms.Label();
        this.label5 = new System.Windows.Forms.Label();
        this.cmbFloor4 = new System.Windows.Forms.ComboBox();
        this.label6 = new System.Windows.Forms.Label();
        this.cmbDeviceID4 = new System.Windows.Forms.ComboBox();
        this.tabPage5 = new System.Windows.Forms.TabPage();
        this.bSend5 = new System.Windows.Forms.Button();
        this.tBSend5 = new System.Windows.Forms.TextBox();
        this.bOpen5 = new System.Windows.Forms.Button();
        this.bClose5 = new System.Windows.Forms.Button();
        this.cmbPortName5 = new System.Windows.Forms.ComboBox();
        this.label7 = new System.Windows.Forms.Label();
        this.label8 = new System.Windows.Forms.Label();
        this.cmbFloor5 = new System.Windows.Forms.ComboBox();
        this.label9 = new System.Windows.Forms.Label();
        this.cmbDeviceID5 = new System.Windows.Forms.ComboBox();
        this.bInitComPorts = new System.Windows.Forms.Button();
        this.timerComPortScan = new System.Windows.Forms.Timer(this.components);
        this.timerSendEnable = new System.Windows.Forms.Timer(this.components);
        this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
        this.pictureBox1 = new System.Windows.Forms.PictureBox();
        this.bLichtSchranke = new System.Windows.Forms.Button();
        this.timerLichtSchrTest = new System.Windows.Forms.Timer(this.components);
        this.bLSShow = new System.Windows.Forms.Button();
        this.tabControl.SuspendLayout();
        this.tabPage1.SuspendLayout();
        this.tabPage2.SuspendLayout();
        this.tabPage3.SuspendLayout();
        this.tabPage4.SuspendLayout();
        this.tabPage5.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
        this.SuspendLayout();
        // 
        // bDllRFV
        // 
        this.bDllRFV.Enabled = false;
        this.bDllRFV.Location = new System.Drawing.Point(3, 180);
        this.bDllRFV.Name = "bDllRFV";
        this.bDllRFV.Size = new System.Drawing.Size(120, 23);
        this.bDllRFV.TabIndex = 0;
        this.bDllRFV.Text = "SendCom";
        this.bDllRFV.UseVisualStyleBackColor = true;
        this.bDllRFV.Click += new System.EventHandler(this.bDllRFV_Click);
        // 
        // bOpen
        // 
        this.bOpen.Location = new System.Drawing.Point(3, 6);
        this.bOpen.Name = "bOpen";
        this.bOpen.Size = new System.Drawing.Size(88, 23);
        this.bOpen.TabIndex = 1;
        this.bOpen.Text = "Open Com";
        this.bOpen.UseVisualStyleBackColor = true;
        this.bOpen.Click += new System.EventHandler(this.bOpen_Click);
        // 
        // bClose
        // 
        this.bClose.Enabled = false;
        this.bClose.Location = new System.Drawing.Point(383, 6);
        this.bClose.Name = "bClose";
        this.bClose.Size = new System.Drawing.Size(85, 23);
        this.bClose.TabIndex = 2;
        this.bClose.Text = "Com is closed";
        this.bClose.UseVisualStyleBackColor = true;
        this.bClose.Click += new System.EventHandler(this.bClose_Click);
        // 
        // openFlashFile
        // 
        this.openFlashFile.DefaultExt = "hex";
        this.openFlashFile.DereferenceLinks = false;
        this.openFlashFile.FileName = "openFlashFile";
        this.openFlashFile.Filter = "IntelFormatHexFile|*.hex";
        // 
        // textCommand
        // 
        this.textCommand.AcceptsReturn = true;
        this.textCommand.AcceptsTab = true;
        this.textCommand.AllowDrop = true;
        this.textCommand.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
        this.textCommand.Location = new System.Drawing.Point(140, 182);
        this.textCommand.Name = "textCommand";
        this.textCommand.ScrollBars = System.Windows.Forms.ScrollBars.Both;
        this.textCommand.Size = new System.Drawing.Size(185, 20);
        this.textCommand.TabIndex = 7;
        this.textCommand.Tag = "#";
        this.textCommand.Text = "RFV";
        this.textCommand.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textCommand_KeyPress);
        // 
        // cmbPortName
        // 
        this.cmbPortName.FormattingEnabled = true;
        this.cmbPortName.Items.AddRange(new object[] {
            "try again",
            "COM5",
            "COM6",
            "COM7",
            "COM8"});
        this.cmbPortName.Location = new System.Drawing.Point(129, 6);
        this.cmbPortName.Name = "cmbPortName";
        this.cmbPortName.Size = new System.Drawing.Size(63, 21);
        this.cmbPortName.TabIndex = 10;
        this.cmbPortName.Text = "COM5";
        this.cmbPortName.SelectedIndexChanged += new System.EventHandler(this.cmbPortName_SelectedIndexChanged);
        // 
        // lComport
        // 
        this.lComport.AutoSize = true;
        this.lComport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lComport.Location = new System.Drawing.Point(91, 9);
        this.lComport.Name = "lComport";
        this.lComport.Size = new System.Drawing.Size(32, 16);
        this.lComport.TabIndex = 11;
        this.lComport.Text = "Port";
        // 
        // lFloor
        // 
        this.lFloor.AutoSize = true;
        this.lFloor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lFloor.Location = new System.Drawing.Point(197, 9);
        this.lFloor.Name = "lFloor";
        this.lFloor.Size = new System.Drawing.Size(39, 16);
        this.lFloor.TabIndex = 12;
        this.lFloor.Text = "Floor";
        // 
        // cmbFloor
        // 
        this.cmbFloor.FormattingEnabled = true;
        this.cmbFloor.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5"});
        this.cmbFloor.Location = new System.Drawing.Point(236, 8);
        this.cmbFloor.Name = "cmbFloor";
        this.cmbFloor.Size = new System.Drawing.Size(33, 21);
        this.cmbFloor.TabIndex = 13;
        this.cmbFloor.Text = "0";
        // 
        // lDeviceID
        // 
        this.lDeviceID.AutoSize = true;
        this.lDeviceID.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lDeviceID.Location = new System.Drawing.Point(271, 9);
        this.lDeviceID.Name = "lDeviceID";
        this.lDeviceID.Size = new System.Drawing.Size(67, 16);
        this.lDeviceID.TabIndex = 14;
        this.lDeviceID.Text = "Device ID";
        // 
        // cmbDeviceID
        // 
        this.cmbDeviceID.FormattingEnabled = true;
        this.cmbDeviceID.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15"});
        this.cmbDeviceID.Location = new System.Drawing.Point(337, 8);
        this.cmbDeviceID.Name = "cmbDeviceID";
        this.cmbDeviceID.Size = new System.Drawing.Size(40, 21);
        this.cmbDeviceID.TabIndex = 15;
        this.cmbDeviceID.Text = "2";
        // 
        // linkSELNOVIK
        // 
        this.linkSELNOVIK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.linkSELNOVIK.AutoSize = true;
        this.linkSELNOVIK.Location = new System.Drawing.Point(625, 480);
        this.linkSELNOVIK.Name = "linkSELNOVIK";
        this.linkSELNOVIK.Size = new System.Drawing.Size(71, 13);
        this.linkSELNOVIK.TabIndex = 16;
        this.linkSELNOVIK.TabStop = true;
        this.linkSELNOVIK.Text = "SELNOVIK.com";
        this.linkSELNOVIK.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkSELNOVIK_LinkClicked);
        // 
        // bOpenDrawer
        // 
        this.bOpenDrawer.Enabled = false;
        this.bOpenDrawer.Location = new System.Drawing.Point(3, 35);
        this.bOpenDrawer.Name = "bOpenDrawer";
        this.bOpenDrawer.Size = new System.Drawing.Size(120, 23);
        this.bOpenDrawer.TabIndex = 17;
        this.bOpenDrawer.Text = "Open Drawer";
        this.bOpenDrawer.UseVisualStyleBackColor = true;
        this.bOpenDrawer.Click += new System.EventHandler(this.bOpenDrawer_Click);
        // 
        // bShake
        // 
        this.bShake.Enabled = false;
        this.bShake.Location = new System.Drawing.Point(3, 64);
        this.bShake.Name = "bShake";
        this.bShake.Size = new System.Drawing.Size(120, 23);
        this.bShake.TabIndex = 18;
        this.bShake.Text = "Shake";
        this.bShake.UseVisualStyleBackColor = true;
        this.bShake.Click += new System.EventHandler(this.bShake_Click);
        // 
        // bHeat
        // 
        this.bHeat.Enabled = false;
        this.bHeat.Location = new System.Drawing.Point(3, 93);
        this.bHeat.Name = "bHeat";
        this.bHeat.Size = new System.Drawing.Size(120, 23);
        this.bHeat.TabIndex = 19;
        this.bHeat.Text = "Heat";
        this.bHeat.UseVisualStyleBackColor = true;
        this.bHeat.Click += new System.EventHandler(this.bHeat_Click_1);
        // 
        // bReadFrequ
        // 
        this.bReadFrequ.Enabled = false;
        this.bReadFrequ.Location = new System.Drawing.Point(3, 122);
        this.bReadFrequ.Name = "bReadFrequ";
        this.bReadFrequ.Size = new System.Drawing.Size(120, 23);
        this.bReadFrequ.TabIndex = 20;
        this.bReadFrequ.Text = "Read Frequencies";
        this.bReadFrequ.UseVisualStyleBackColor = true;
        this.bReadFrequ.Click += new System.EventHandler(this.bReadFrequ_Click);
        // 
        // bReadTemp
        // 
        this.bReadTemp.Enabled = false;
        this.bReadTemp.Location = new System.Drawing.Point(3, 151);
        this.bReadTemp.Name = "bReadTemp";
        this.bReadTemp.Size = new System.Drawing.Size(120, 23);
        this.bReadTemp.TabIndex = 21;
        this.bReadTemp.Text = "Read Temperatures";
        this.bReadTemp.UseVisualStyleBackColor = true;
        this.bReadTemp.Click += new System.EventHandler(this.bReadTemp_Click);
        // 
        // bCloseDrawer
        // 
        this.bCloseDrawer.Enabled = false;
        this.bCloseDrawer.Location = new System.Drawing.Point(140, 35);
        this.bCloseDrawer.Name = "bCloseDrawer";
        this.bCloseDrawer.Size = new System.Drawing.Size(114, 23);
        this.bCloseDrawer.TabIndex = 22;
        this.bCloseDrawer.Text = "Close Drawer";
        this.bCloseDrawer.UseVisualStyleBackColor = true;
        this.bCloseDrawer.Click += new System.EventHandler(this.bCloseDrawer_Click);
        // 
        // lFrequ
        // 
        this.lFrequ.AutoSize = true;
        this.lFrequ.Location = new System.Drawing.Point(137, 69);
        this.lFrequ.Name = "lFrequ";
        this.lFrequ.Size = new System.Drawing.Size(108, 13);
        this.lFrequ.TabIndex = 23;
        this.lFrequ.Text = "Frequency [1/10 Hz]:";
        // 
        // lYAxis
        // 
        this.lYAxis.AutoSize = true;
        this.lYAxis.Location = new System.Drawing.Point(236, 127);
        this.lYAxis.Name = "lYAxis";
        this.lYAxis.Size = new System.Drawing.Size(39, 13);
        this.lYAxis.TabIndex = 24;
        this.lYAxis.Text = "Y-Axis:";
        // 
        // lSensor1
        // 
        this.lSensor1.AutoSize = true;
        this.lSensor1.Location = new System.Drawing.Point(139, 156);
        this.lSensor1.Name = "lSensor1";
        this.lSensor1.Size = new System.Drawing.Size(52, 13);
        this.lSensor1.TabIndex = 25;
        this.lSensor1.Text = "Sensor 1:";
        // 
        // lXAxis
        // 
        this.lXAxis.AutoSize = true;
        this.lXAxis.Location = new System.Drawing.Point(137, 127);
        this.lXAxis.Name = "lXAxis";
        this.lXAxis.Size = new System.Drawing.Size(39, 13);
        this.lXAxis.TabIndex = 26;
        this.lXAxis.Text = "X-Axis:";
        // 
        // lTemp
        // 
        this.lTemp.AutoSize = true;
        this.lTemp.Location = new System.Drawing.Point(137, 98);
        this.lTemp.Name = "lTemp";
        this.lTemp.Size = new System.Drawing.Size(109, 13);
        this.lTemp.TabIndex = 27;
        this.lTemp.Text = "Temperature [1/10 °]:";
        // 
        // lAmplitude
        // 
        this.lAmplitude.AutoSize = true;
        this.lAmplitude.Location = new System.Drawing.Point(315, 69);
        this.lAmplitude.Name = "lAmplitude";
        this.lAmplitude.Size = new System.Drawing.Size(107, 13);
        this.lAmplitude.TabIndex = 29;
        this.lAmplitude.Text = "Amplitude [1/10 mm]:";
        // 
        // lSensor3
        // 
        this.lSensor3.AutoSize = true;
        this.lSensor3.Location = new System.Drawing.Point(331, 156);
        this.lSensor3.Name = "lSensor3";
        this.lSensor3.Size = new System.Drawing.Size(52, 13);
        this.lSensor3.TabIndex = 30;
        this.lSensor3.Text = "Sensor 3:";
        // 
        // lSensor2
        // 
        this.lSensor2.AutoSize = true;
        this.lSensor2.Location = new System.Drawing.Point(236, 156);
        this.lSensor2.Name = "lSensor2";
        this.lSensor2.Size = new System.Drawing.Size(52, 13);
        this.lSensor2.TabIndex = 31;
        this.lSensor2.Text = "Sensor 2:";
        // 
        // textBTemp
        // 
        this.textBTemp.Location = new System.Drawing.Point(268, 93);
        this.textBTemp.Name = "textBTemp";
        this.textBTemp.Size = new System.Drawing.Size(30, 20);
        this.textBTemp.TabIndex = 32;
        this.textBTemp.Text = "370";
        // 
        // textBSensor3
        // 
        this.textBSensor3.Location = new System.Drawing.Point(392, 153);
        this.textBSensor3.Name = "textBSensor3";
        this.textBSensor3.Size = new System.Drawing.Size(30, 20);
        this.textBSensor3.TabIndex = 33;
        // 
        // textBSensor2
        // 
        this.textBSensor2.Location = new System.Drawing.Point(295, 151);
        this.textBSensor2.Name = "textBSensor2";
        this.textBSensor2.Size = new System.Drawing.Size(30, 20);
        this.textBSensor2.TabIndex = 35;
        // 
        // textBYAxis
        // 
        this.textBYAxis.Location = new System.Drawing.Point(295, 124);
        this.textBYAxis.Name = "textBYAxis";
        this.textBYAxis.Size = new System.Drawing.Size(30, 20);
        this.textBYAxis.TabIndex = 36;
        // 
        // textBFrequ
        // 
        this.textBFrequ.Location = new System.Drawing.Point(269, 66);
        this.textBFrequ.Name = "textBFrequ";
        this.textBFrequ.Size = new System.Drawing.Size(29, 20);
        this.textBFrequ.TabIndex = 37;
        this.textBFrequ.Text = "160";
        // 
        // textBAmplitude
        // 
        this.textBAmplitude.Location = new System.Drawing.Point(437, 66);
        this.textBAmplitude.Name = "textBAmplitude";
        this.textBAmplitude.Size = new System.Drawing.Size(31, 20);
        this.textBAmplitude.TabIndex = 38;
        this.textBAmplitude.Text = "20";
        // 
        // textBXAxis
        // 
        this.textBXAxis.Location = new System.Drawing.Point(200, 124);
        this.textBXAxis.Name = "textBXAxis";
        this.textBXAxis.Size = new System.Drawing.Size(29, 20);
        this.textBXAxis.TabIndex = 39;
        // 
        // timerPollCom
        // 
        this.timerPollCom.Interval = 80;
        this.timerPollCom.Tick += new System.EventHandler(this.timerPollCom_Tick);
        // 
        // timerSimpleReply
        // 
        this.timerSimpleReply.Interval = 120;
        this.timerSimpleReply.Tick += new System.EventHandler(this.timerSimpleReply_Tick);
        // 
        // textBSensor1
        // 
        this.textBSensor1.Location = new System.Drawing.Point(200, 153);
        this.textBSensor1.Name = "textBSensor1";
        this.textBSensor1.Size = new System.Drawing.Size(30, 20);
        this.textBSensor1.TabIndex = 40;
        // 
        // logWindow
        // 
        this.logWindow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.logWindow.Location = new System.Drawing.Point(1, 253);
        this.logWindow.Name = "logWindow";
        this.logWindow.Size = new System.Drawing.Size(554, 220);
        this.logWindow.TabIndex = 41;
        this.logWindow.Text = "";
        // 
        // lError
        // 
        this.lError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.lError.AutoSize = true;
        this.lError.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lError.Location = new System.Drawing.Point(14, 476);
        this.lError.Name = "lError";
        this.lError.Size = new System.Drawing.Size(129, 18);
        this.lError.TabIndex = 42;
        this.lError.Text = "Error Messages";
        // 
        // openBatchFile
        // 
        this.openBatchFile.FileName = "openBatchFile";
        // 
        // bOpenBatchFile
        // 
        this.bOpenBatchFile.Enabled = false;
        this.bOpenBatchFile.Location = new System.Drawing.Point(484, 6);
        this.bOpenBatchFile.Name = "bOpenBatchFile";
        this.bOpenBatchFile.Size = new System.Drawing.Size(104, 23);
        this.bOpenBatchFile.TabIndex = 43;
        this.bOpenBatchFile.Text = "Open Batch File";
        this.bOpenBatchFile.UseVisualStyleBackColor = true;
        this.bOpenBatchFile.Click += new System.EventHandler(this.bOpenBatchFile_Click);
        // 
        // lBatchCommand
        // 
        this.lBatchCommand.AutoSize = true;
        this.lBatchCommand.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lBatchCommand.Location = new System.Drawing.Point(481, 38);
        this.lBatchCommand.Name = "lBatchCommand";
        this.lBatchCommand.Size = new System.Drawing.Size(107, 16);
        this.lBatchCommand.TabIndex = 44;
        this.lBatchCommand.Text = "Batch Command";
        // 
        // timerBatchMode
        // 
        this.timerBatchMode.Interval = 20;
        this.timerBatchMode.Tick += new System.EventHandler(this.timerBatchMode_Tick);
        // 
        // bREF
        // 
        this.bREF.Enabled = false;
        this.bREF.Location = new System.Drawing.Point(318, 91);
        this.bREF.Name = "bREF";
        this.bREF.Size = new System.Drawing.Size(104, 23);
        this.bREF.TabIndex = 45;
        this.bREF.Text = "Report Error Flags";
        this.bREF.UseVisualStyleBackColor = true;
        this.bREF.Click += new System.EventHandler(this.bREF_Click);
        // 
        // lREF
        // 
        this.lREF.AutoSize = true;
        this.lREF.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lREF.ForeColor = System.Drawing.SystemColors.Info;
        this.lREF.Location = new System.Drawing.Point(428, 96);
        this.lREF.Name = "lREF";
        this.lREF.Size = new System.Drawing.Size(239, 13);
        this.lREF.TabIndex = 46;
        this.lREF.Text = "No Error Flags read                                               ";
        // 
        // cUpload
        // 
        this.cUpload.AutoSize = true;
        this.cUpload.Location = new System.Drawing.Point(594, 9);
        this.cUpload.Name = "cUpload";
        this.cUpload.Size = new System.Drawing.Size(60, 17);
        this.cUpload.TabIndex = 47;
        this.cUpload.Text = "Upload";
        this.cUpload.UseVisualStyleBackColor = true;
        // 
        // progressUpload
        // 
        this.progressUpload.ForeColor = System.Drawing.SystemColors.HotTrack;
        this.progressUpload.Location = new System.Drawing.Point(484, 64);
        this.progressUpload.Name = "progressUpload";
        this.progressUpload.Size = new System.Drawing.Size(203, 21);
        this.progressUpload.TabIndex = 48;
        // 
        // radioR
        // 
        this.radioR.AutoSize = true;
        this.radioR.Location = new System.Drawing.Point(664, 11);
        this.radioR.Name = "radioR";
        this.radioR.Size = new System.Drawing.Size(33, 17);
        this.radioR.TabIndex = 49;
        this.radioR.Text = "R";
        this.radioR.UseVisualStyleBackColor = true;
        // 
        // radioC
        // 
        this.radioC.AutoSize = true;
        this.radioC.Checked = true;
        this.radioC.Location = new System.Drawing.Point(679, 26);
        this.radioC.Name = "radioC";
        this.radioC.Size = new System.Drawing.Size(32, 17);
        this.radioC.TabIndex = 51;
        this.radioC.TabStop = true;
        this.radioC.Text = "C";
        this.radioC.UseVisualStyleBackColor = true;
        // 
        // radioS
        // 
        this.radioS.AutoSize = true;
        this.radioS.Location = new System.Drawing.Point(652, -3);
        this.radioS.Name = "radioS";
        this.radioS.Size = new System.Drawing.Size(32, 17);
        this.radioS.TabIndex = 52;
        this.radioS.Text = "S";
        this.radioS.UseVisualStyleBackColor = true;
        // 
        // cbChecksum
        // 
        this.cbChecksum.AutoSize = true;
        this.cbChecksum.Checked = true;
        this.cbChecksum.CheckState = System.Windows.Forms.CheckState.Checked;
        this.cbChecksum.Location = new System.Drawing.Point(268, 39);
        this.cbChecksum.Name = "cbChecksum";
        this.cbChecksum.Size = new System.Drawing.Size(117, 17);
        this.cbChecksum.TabIndex = 54;
        this.cbChecksum.Text = "Checksum enabled";
        this.cbChecksum.UseVisualStyleBackColor = true;
        // 
        // timerISR
        // 
        this.timerISR.Enabled = true;
        this.timerISR.Interval = 10;
        this.timerISR.Tick += new System.EventHandler(this.timerISR_Tick);
        // 
        // tabControl
        // 
        this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.tabControl.Controls.Add(this.tabPage1);
        this.tabControl.Controls.Add(this.tabPage2);
        this.tabControl.Controls.Add(this.tabPage3);
        this.tabControl.Controls.Add(this.tabPage4);
        this.tabControl.Controls.Add(this.tabPage5);
        this.tabControl.Location = new System.Drawing.Point(0, 3);
        this.tabControl.Name = "tabControl";
        this.tabControl.SelectedIndex = 0;
        this.tabControl.Size = new System.Drawing.Size(713, 248);
        this.tabControl.TabIndex = 55;
        // 
        // tabPage1
        // 
        this.tabPage1.BackColor = System.Drawing.Color.LightSteelBlue;
        this.tabPage1.Controls.Add(this.cBT0X);
        this.tabPage1.Controls.Add(this.cbHex);
        this.tabPage1.Controls.Add(this.bOpen);
        this.tabPage1.Controls.Add(this.cbChecksum);
        this.tabPage1.Controls.Add(this.bDllRFV);
        this.tabPage1.Controls.Add(this.radioS);
        this.tabPage1.Controls.Add(this.bClose);
        this.tabPage1.Controls.Add(this.radioC);
        this.tabPage1.Controls.Add(this.textCommand);
        this.tabPage1.Controls.Add(this.radioR);
        this.tabPage1.Controls.Add(this.cmbPortName);
        this.tabPage1.Controls.Add(this.progressUpload);
        this.tabPage1.Controls.Add(this.lComport);
        this.tabPage1.Controls.Add(this.cUpload);
        this.tabPage1.Controls.Add(this.lFloor);
        this.tabPage1.Controls.Add(this.lREF);
        this.tabPage1.Controls.Add(this.cmbFloor);
        this.tabPage1.Controls.Add(this.bREF);
        this.tabPage1.Controls.Add(this.lDeviceID);
        this.tabPage1.Controls.Add(this.lBatchCommand);
        this.tabPage1.Controls.Add(this.cmbDeviceID);
        this.tabPage1.Controls.Add(this.bOpenBatchFile);
        this.tabPage1.Controls.Add(this.bOpenDrawer);
        this.tabPage1.Controls.Add(this.bShake);
        this.tabPage1.Controls.Add(this.bHeat);
        this.tabPage1.Controls.Add(this.textBSensor1);
        this.tabPage1.Controls.Add(this.bReadFrequ);
        this.tabPage1.Controls.Add(this.textBXAxis);
        this.tabPage1.Controls.Add(this.bReadTemp);
        this.tabPage1.Controls.Add(this.textBAmplitude);
        this.tabPage1.Controls.Add(this.bCloseDrawer);
        this.tabPage1.Controls.Add(this.textBFrequ);
        this.tabPage1.Controls.Add(this.lFrequ);
        this.tabPage1.Controls.Add(this.textBYAxis);
        this.tabPage1.Controls.Add(this.lYAxis);
        this.tabPage1.Controls.Add(this.textBSensor2);
        this.tabPage1.Controls.Add(this.lSensor1);
        this.tabPage1.Controls.Add(this.textBSensor3);
        this.tabPage1.Controls.Add(this.lXAxis);
        this.tabPage1.Controls.Add(this.textBTemp);
        this.tabPage1.Controls.Add(this.lTemp);
        this.tabPage1.Controls.Add(this.lSensor2);
        this.tabPage1.Controls.Add(this.lAmplitude);
        this.tabPage1.Controls.Add(this.lSensor3);
        this.tabPage1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.tabPage1.Location = new System.Drawing.Point(4, 22);
        this.tabPage1.Name = "tabPage1";
        this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
        this.tabPage1.Size = new System.Drawing.Size(705, 222);
        this.tabPage1.TabIndex = 0;
        this.tabPage1.Text = "First Com Port";
        // 
        // cBT0X
        // 
        this.cBT0X.AutoSize = true;
        this.cBT0X.Location = new System.Drawing.Point(422, 184);
        this.cBT0X.Name = "cBT0X";
        this.cBT0X.Size = new System.Drawing.Size(46, 17);
        this.cBT0X.TabIndex = 56;
        this.cBT0X.Text = "T0X";
        this.cBT0X.UseVisualStyleBackColor = true;
        // 
        // cbHex
        // 
        this.cbHex.AutoSize = true;
        this.cbHex.Location = new System.Drawing.Point(342, 184);
        this.cbHex.Name = "cbHex";
        this.cbHex.Size = new System.Drawing.Size(80, 17);
        this.cbHex.TabIndex = 55;
        this.cbHex.Text = "Hex Output";
        this.cbHex.UseVisualStyleBackColor = true;
        this.cbHex.CheckedChanged += new System.EventHandler(this.cbHex_CheckedChanged);
        // 
        // tabPage2
        // 
        this.tabPage2.BackColor = System.Drawing.Color.LightCoral;
        this.tabPage2.Controls.Add(this.bSend2);
        this.tabPage2.Controls.Add(this.tBSend2);
        this.tabPage2.Controls.Add(this.bOpen2);
        this.tabPage2.Controls.Add(this.bClose2);
        this.tabPage2.Controls.Add(this.cmbPortName2);
        this.tabPage2.Controls.Add(this.lPort2);
        this.tabPage2.Controls.Add(this.lFloor2);
        this.tabPage2.Controls.Add(this.cmbFloor2);
        this.tabPage2.Controls.Add(this.lDeviceID2);
        this.tabPage2.Controls.Add(this.cmbDeviceID2);
        this.tabPage2.Location = new System.Drawing.Point(4, 22);
        this.tabPage2.Name = "tabPage2";
        this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
        this.tabPage2.Size = new System.Drawing.Size(705, 222);
        this.tabPage2.TabIndex = 1;
        this.tabPage2.Text = "Second Com Port";
        // 
        // bSend2
        // 
        this.bSend2.Enabled = false;
        this.bSend2.Location = new System.Drawing.Point(6, 186);
        this.bSend2.Name = "bSend2";
        this.bSend2.Size = new System.Drawing.Size(120, 23);
        this.bSend2.TabIndex = 24;
        this.bSend2.Text = "SendCom";
        this.bSend2.UseVisualStyleBackColor = true;
        this.bSend2.Click += new System.EventHandler(this.bSend2_Click);
        // 
        // tBSend2
        // 
        this.tBSend2.Location = new System.Drawing.Point(143, 188);
        this.tBSend2.Name = "tBSend2";
        this.tBSend2.Size = new System.Drawing.Size(185, 20);
        this.tBSend2.TabIndex = 25;
        this.tBSend2.Text = "RFV";
        // 
        // bOpen2
        // 
        this.bOpen2.Location = new System.Drawing.Point(6, 6);
        this.bOpen2.Name = "bOpen2";
        this.bOpen2.Size = new System.Drawing.Size(88, 23);
        this.bOpen2.TabIndex = 16;
        this.bOpen2.Text = "Open Com";
        this.bOpen2.UseVisualStyleBackColor = true;
        this.bOpen2.Click += new System.EventHandler(this.bOpen2_Click);
        // 
        // bClose2
        // 
        this.bClose2.Enabled = false;
        this.bClose2.Location = new System.Drawing.Point(386, 6);
        this.bClose2.Name = "bClose2";
        this.bClose2.Size = new System.Drawing.Size(85, 23);
        this.bClose2.TabIndex = 17;
        this.bClose2.Text = "Com is closed";
        this.bClose2.UseVisualStyleBackColor = true;
        this.bClose2.Click += new System.EventHandler(this.bClose2_Click);
        // 
        // cmbPortName2
        // 
        this.cmbPortName2.FormattingEnabled = true;
        this.cmbPortName2.Items.AddRange(new object[] {
            "try again",
            "COM5",
            "COM6",
            "COM7",
            "COM8"});
        this.cmbPortName2.Location = new System.Drawing.Point(132, 6);
        this.cmbPortName2.Name = "cmbPortName2";
        this.cmbPortName2.Size = new System.Drawing.Size(63, 21);
        this.cmbPortName2.TabIndex = 18;
        this.cmbPortName2.Text = "COM5";
        this.cmbPortName2.SelectedIndexChanged += new System.EventHandler(this.cmbPortName2_SelectedIndexChanged);
        // 
        // lPort2
        // 
        this.lPort2.AutoSize = true;
        this.lPort2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lPort2.Location = new System.Drawing.Point(94, 9);
        this.lPort2.Name = "lPort2";
        this.lPort2.Size = new System.Drawing.Size(32, 16);
        this.lPort2.TabIndex = 19;
        this.lPort2.Text = "Port";
        // 
        // lFloor2
        // 
        this.lFloor2.AutoSize = true;
        this.lFloor2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lFloor2.Location = new System.Drawing.Point(200, 9);
        this.lFloor2.Name = "lFloor2";
        this.lFloor2.Size = new System.Drawing.Size(39, 16);
        this.lFloor2.TabIndex = 20;
        this.lFloor2.Text = "Floor";
        // 
        // cmbFloor2
        // 
        this.cmbFloor2.FormattingEnabled = true;
        this.cmbFloor2.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5"});
        this.cmbFloor2.Location = new System.Drawing.Point(239, 8);
        this.cmbFloor2.Name = "cmbFloor2";
        this.cmbFloor2.Size = new System.Drawing.Size(33, 21);
        this.cmbFloor2.TabIndex = 21;
        this.cmbFloor2.Text = "0";
        // 
        // lDeviceID2
        // 
        this.lDeviceID2.AutoSize = true;
        this.lDeviceID2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lDeviceID2.Location = new System.Drawing.Point(274, 9);
        this.lDeviceID2.Name = "lDeviceID2";
        this.lDeviceID2.Size = new System.Drawing.Size(67, 16);
        this.lDeviceID2.TabIndex = 22;
        this.lDeviceID2.Text = "Device ID";
        // 
        // cmbDeviceID2
        // 
        this.cmbDeviceID2.FormattingEnabled = true;
        this.cmbDeviceID2.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15"});
        this.cmbDeviceID2.Location = new System.Drawing.Point(340, 8);
        this.cmbDeviceID2.Name = "cmbDeviceID2";
        this.cmbDeviceID2.Size = new System.Drawing.Size(40, 21);
        this.cmbDeviceID2.TabIndex = 23;
        this.cmbDeviceID2.Text = "2";
        // 
        // tabPage3
        // 
        this.tabPage3.BackColor = System.Drawing.Color.Khaki;
        this.tabPage3.Controls.Add(this.bSend3);
        this.tabPage3.Controls.Add(this.tBSend3);
        this.tabPage3.Controls.Add(this.bOpen3);
        this.tabPage3.Controls.Add(this.bClose3);
        this.tabPage3.Controls.Add(this.cmbPortName3);
        this.tabPage3.Controls.Add(this.label1);
        this.tabPage3.Controls.Add(this.label2);
        this.tabPage3.Controls.Add(this.cmbFloor3);
        this.tabPage3.Controls.Add(this.label3);
        this.tabPage3.Controls.Add(this.cmbDeviceID3);
        this.tabPage3.Location = new System.Drawing.Point(4, 22);
        this.tabPage3.Name = "tabPage3";
        this.tabPage3.Size = new System.Drawing.Size(705, 222);
        this.tabPage3.TabIndex = 2;
        this.tabPage3.Text = "Third Com Port";
        // 
        // bSend3
        // 
        this.bSend3.Enabled = false;
        this.bSend3.Location = new System.Drawing.Point(5, 183);
        this.bSend3.Name = "bSend3";
        this.bSend3.Size = new System.Drawing.Size(120, 23);
        this.bSend3.TabIndex = 34;
        this.bSend3.Text = "SendCom";
        this.bSend3.UseVisualStyleBackColor = true;
        this.bSend3.Click += new System.EventHandler(this.bSend3_Click);
        // 
        // tBSend3
        // 
        this.tBSend3.Location = new System.Drawing.Point(142, 185);
        this.tBSend3.Name = "tBSend3";
        this.tBSend3.Size = new System.Drawing.Size(185, 20);
        this.tBSend3.TabIndex = 35;
        this.tBSend3.Text = "RFV";
        // 
        // bOpen3
        // 
        this.bOpen3.Location = new System.Drawing.Point(5, 3);
        this.bOpen3.Name = "bOpen3";
        this.bOpen3.Size = new System.Drawing.Size(88, 23);
        this.bOpen3.TabIndex = 26;
        this.bOpen3.Text = "Open Com";
        this.bOpen3.UseVisualStyleBackColor = true;
        this.bOpen3.Click += new System.EventHandler(this.bOpen3_Click);
        // 
        // bClose3
        // 
        this.bClose3.Enabled = false;
        this.bClose3.Location = new System.Drawing.Point(385, 3);
        this.bClose3.Name = "bClose3";
        this.bClose3.Size = new System.Drawing.Size(85, 23);
        this.bClose3.TabIndex = 27;
        this.bClose3.Text = "Com is closed";
        this.bClose3.UseVisualStyleBackColor = true;
        this.bClose3.Click += new System.EventHandler(this.bClose3_Click);
        // 
        // cmbPortName3
        // 
        this.cmbPortName3.FormattingEnabled = true;
        this.cmbPortName3.Items.AddRange(new object[] {
            "try again",
            "COM5",
            "COM6",
            "COM7",
            "COM8"});
        this.cmbPortName3.Location = new System.Drawing.Point(131, 3);
        this.cmbPortName3.Name = "cmbPortName3";
        this.cmbPortName3.Size = new System.Drawing.Size(63, 21);
        this.cmbPortName3.TabIndex = 28;
        this.cmbPortName3.Text = "COM5";
        this.cmbPortName3.SelectedIndexChanged += new System.EventHandler(this.cmbPortName3_SelectedIndexChanged);
        // 
        // label1
        // 
        this.label1.AutoSize = true;
        this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label1.Location = new System.Drawing.Point(93, 6);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(32, 16);
        this.label1.TabIndex = 29;
        this.label1.Text = "Port";
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label2.Location = new System.Drawing.Point(199, 6);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(39, 16);
        this.label2.TabIndex = 30;
        this.label2.Text = "Floor";
        // 
        // cmbFloor3
        // 
        this.cmbFloor3.FormattingEnabled = true;
        this.cmbFloor3.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5"});
        this.cmbFloor3.Location = new System.Drawing.Point(238, 5);
        this.cmbFloor3.Name = "cmbFloor3";
        this.cmbFloor3.Size = new System.Drawing.Size(33, 21);
        this.cmbFloor3.TabIndex = 31;
        this.cmbFloor3.Text = "0";
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label3.Location = new System.Drawing.Point(273, 6);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(67, 16);
        this.label3.TabIndex = 32;
        this.label3.Text = "Device ID";
        // 
        // cmbDeviceID3
        // 
        this.cmbDeviceID3.FormattingEnabled = true;
        this.cmbDeviceID3.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15"});
        this.cmbDeviceID3.Location = new System.Drawing.Point(339, 5);
        this.cmbDeviceID3.Name = "cmbDeviceID3";
        this.cmbDeviceID3.Size = new System.Drawing.Size(40, 21);
        this.cmbDeviceID3.TabIndex = 33;
        this.cmbDeviceID3.Text = "2";
        // 
        // tabPage4
        // 
        this.tabPage4.BackColor = System.Drawing.Color.PaleGreen;
        this.tabPage4.Controls.Add(this.bSend4);
        this.tabPage4.Controls.Add(this.tBSend4);
        this.tabPage4.Controls.Add(this.bOpen4);
        this.tabPage4.Controls.Add(this.bClose4);
        this.tabPage4.Controls.Add(this.cmbPortName4);
        this.tabPage4.Controls.Add(this.label4);
        this.tabPage4.Controls.Add(this.label5);
        this.tabPage4.Controls.Add(this.cmbFloor4);
        this.tabPage4.Controls.Add(this.label6);
        this.tabPage4.Controls.Add(this.cmbDeviceID4);
        this.tabPage4.Location = new System.Drawing.Point(4, 22);
        this.tabPage4.Name = "tabPage4";
        this.tabPage4.Size = new System.Drawing.Size(705, 222);
        this.tabPage4.TabIndex = 3;
        this.tabPage4.Text = "Fourth Com Port";
        // 
        // bSend4
        // 
        this.bSend4.Enabled = false;
        this.bSend4.Location = new System.Drawing.Point(5, 183);
        this.bSend4.Name = "bSend4";
        this.bSend4.Size = new System.Drawing.Size(120, 23);
        this.bSend4.TabIndex = 34;
        this.bSend4.Text = "SendCom";
        this.bSend4.UseVisualStyleBackColor = true;
        this.bSend4.Click += new System.EventHandler(this.bSend4_Click);
        // 
        // tBSend4
        // 
        this.tBSend4.Location = new System.Drawing.Point(142, 185);
        this.tBSend4.Name = "tBSend4";
        this.tBSend4.Size = new System.Drawing.Size(185, 20);
        this.tBSend4.TabIndex = 35;
        this.tBSend4.Text = "RFV";
        // 
        // bOpen4
        // 
        this.bOpen4.Location = new System.Drawing.Point(5, 3);
        this.bOpen4.Name = "bOpen4";
        this.bOpen4.Size = new System.Drawing.Size(88, 23);
        this.bOpen4.TabIndex = 26;
        this.bOpen4.Text = "Open Com";
        this.bOpen4.UseVisualStyleBackColor = true;
        this.bOpen4.Click += new System.EventHandler(this.bOpen4_Click);
        // 
        // bClose4
        // 
        this.bClose4.Enabled = false;
        this.bClose4.Location = new System.Drawing.Point(385, 3);
        this.bClose4.Name = "bClose4";
        this.bClose4.Size = new System.Drawing.Size(85, 23);
        this.bClose4.TabIndex = 27;
        this.bClose4.Text = "Com is closed";
        this.bClose4.UseVisualStyleBackColor = true;
        this.bClose4.Click += new System.EventHandler(this.bClose4_Click);
        // 
        // cmbPortName4
        // 
        this.cmbPortName4.FormattingEnabled = true;
        this.cmbPortName4.Items.AddRange(new object[] {
            "try again",
            "COM5",
            "COM6",
            "COM7",
            "COM8"});
        this.cmbPortName4.Location = new System.Drawing.Point(131, 3);
        this.cmbPortName4.Name = "cmbPortName4";
        this.cmbPortName4.Size = new System.Drawing.Size(63, 21);
        this.cmbPortName4.TabIndex = 28;
        this.cmbPortName4.Text = "COM5";
        this.cmbPortName4.SelectedIndexChanged += new System.EventHandler(this.cmbPortName4_SelectedIndexChanged);
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label4.Location = new System.Drawing.Point(93, 6);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(32, 16);
        this.label4.TabIndex = 29;
        this.label4.Text = "Port";
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label5.Location = new System.Drawing.Point(199, 6);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(39, 16);
        this.label5.TabIndex = 30;
        this.label5.Text = "Floor";
        // 
        // cmbFloor4
        // 
        this.cmbFloor4.FormattingEnabled = true;
        this.cmbFloor4.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5"});
        this.cmbFloor4.Location = new System.Drawing.Point(238, 5);
        this.cmbFloor4.Name = "cmbFloor4";
        this.cmbFloor4.Size = new System.Drawing.Size(33, 21);
        this.cmbFloor4.TabIndex = 31;
        this.cmbFloor4.Text = "0";
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label6.Location = new System.Drawing.Point(273, 6);
        this.label6.Name = "label6";
        this.label6.Size = new System.Drawing.Size(67, 16);
        this.label6.TabIndex = 32;
        this.label6.Text = "Device ID";
        // 
        // cmbDeviceID4
        // 
        this.cmbDeviceID4.FormattingEnabled = true;
        this.cmbDeviceID4.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15"});
        this.cmbDeviceID4.Location = new System.Drawing.Point(339, 5);
        this.cmbDeviceID4.Name = "cmbDeviceID4";
        this.cmbDeviceID4.Size = new System.Drawing.Size(40, 21);
        this.cmbDeviceID4.TabIndex = 33;
        this.cmbDeviceID4.Text = "2";
        // 
        // tabPage5
        // 
        this.tabPage5.BackColor = System.Drawing.Color.Thistle;
        this.tabPage5.Controls.Add(this.bSend5);
        this.tabPage5.Controls.Add(this.tBSend5);
        this.tabPage5.Controls.Add(this.bOpen5);
        this.tabPage5.Controls.Add(this.bClose5);
        this.tabPage5.Controls.Add(this.cmbPortName5);
        this.tabPage5.Controls.Add(this.label7);
        this.tabPage5.Controls.Add(this.label8);
        this.tabPage5.Controls.Add(this.cmbFloor5);
        this.tabPage5.Controls.Add(this.label9);
        this.tabPage5.Controls.Add(this.cmbDeviceID5);
        this.tabPage5.Location = new System.Drawing.Point(4, 22);
        this.tabPage5.Name = "tabPage5";
        this.tabPage5.Size = new System.Drawing.Size(705, 222);
        this.tabPage5.TabIndex = 4;
        this.tabPage5.Text = "Fifth Com Port";
        // 
        // bSend5
        // 
        this.bSend5.Enabled = false;
        this.bSend5.Location = new System.Drawing.Point(5, 183);
        this.bSend5.Name = "bSend5";
        this.bSend5.Size = new System.Drawing.Size(120, 23);
        this.bSend5.TabIndex = 34;
        this.bSend5.Text = "SendCom";
        this.bSend5.UseVisualStyleBackColor = true;
        this.bSend5.Click += new System.EventHandler(this.bSend5_Click);
        // 
        // tBSend5
        // 
        this.tBSend5.Location = new System.Drawing.Point(142, 185);
        this.tBSend5.Name = "tBSend5";
        this.tBSend5.Size = new System.Drawing.Size(185, 20);
        this.tBSend5.TabIndex = 35;
        this.tBSend5.Text = "RFV";
        // 
        // bOpen5
        // 
        this.bOpen5.Location = new System.Drawing.Point(5, 3);
        this.bOpen5.Name = "bOpen5";
        this.bOpen5.Size = new System.Drawing.Size(88, 23);
        this.bOpen5.TabIndex = 26;
        this.bOpen5.Text = "Open Com";
        this.bOpen5.UseVisualStyleBackColor = true;
        this.bOpen5.Click += new System.EventHandler(this.bOpen5_Click);
        // 
        // bClose5
        // 
        this.bClose5.Enabled = false;
        this.bClose5.Location = new System.Drawing.Point(385, 3);
        this.bClose5.Name = "bClose5";
        this.bClose5.Size = new System.Drawing.Size(85, 23);
        this.bClose5.TabIndex = 27;
        this.bClose5.Text = "Com is closed";
        this.bClose5.UseVisualStyleBackColor = true;
        this.bClose5.Click += new System.EventHandler(this.bClose5_Click);
        // 
        // cmbPortName5
        // 
        this.cmbPortName5.FormattingEnabled = true;
        this.cmbPortName5.Items.AddRange(new object[] {
            "try again",
            "COM5",
            "COM6",
            "COM7",
            "COM8"});
        this.cmbPortName5.Location = new System.Drawing.Point(131, 3);
        this.cmbPortName5.Name = "cmbPortName5";
        this.cmbPortName5.Size = new System.Drawing.Size(63, 21);
        this.cmbPortName5.TabIndex = 28;
        this.cmbPortName5.Text = "COM5";
        this.cmbPortName5.SelectedIndexChanged += new System.EventHandler(this.cmbPortName5_SelectedIndexChanged);
        // 
        // label7
        // 
        this.label7.AutoSize = true;
        this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label7.Location = new System.Drawing.Point(93, 6);
        this.label7.Name = "label7";
        this.label7.Size = new System.Drawing.Size(32, 16);
        this.label7.TabIndex = 29;
        this.label7.Text = "Port";
        // 
        // label8
        // 
        this.label8.AutoSize = true;
        this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label8.Location = new System.Drawing.Point(199, 6);
        this.label8.Name = "label8";
        this.label8.Size = new System.Drawing.Size(39, 16);
        this.label8.TabIndex = 30;
        this.label8.Text = "Floor";
        // 
        // cmbFloor5
        // 
        this.cmbFloor5.FormattingEnabled = true;
        this.cmbFloor5.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5"});
        this.cmbFloor5.Location = new System.Drawing.Point(238, 5);
        this.cmbFloor5.Name = "cmbFloor5";
        this.cmbFloor5.Size = new System.Drawing.Size(33, 21);
        this.cmbFloor5.TabIndex = 31;
        this.cmbFloor5.Text = "0";
        // 
        // label9
        // 
        this.label9.AutoSize = true;
        this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label9.Location = new System.Drawing.Point(273, 6);
        this.label9.Name = "label9";
        this.label9.Size = new System.Drawing.Size(67, 16);
        this.label9.TabIndex = 32;
        this.label9.Text = "Device ID";
        // 
        // cmbDeviceID5
        // 
        this.cmbDeviceID5.FormattingEnabled = true;
        this.cmbDeviceID5.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15"});
        this.cmbDeviceID5.Location = new System.Drawing.Point(339, 5);
        this.cmbDeviceID5.Name = "cmbDeviceID5";
        this.cmbDeviceID5.Size = new System.Drawing.Size(40, 21);
        this.cmbDeviceID5.TabIndex = 33;
        this.cmbDeviceID5.Text = "2";
        // 
        // bInitComPorts
        // 
        this.bInitComPorts.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.bInitComPorts.Location = new System.Drawing.Point(443, 1);
        this.bInitComPorts.Name = "bInitComPorts";
        this.bInitComPorts.Size = new System.Drawing.Size(270, 23);
        this.bInitComPorts.TabIndex = 56;
        this.bInitComPorts.Text = "Find Incubator Shakers @ Com Ports";
        this.bInitComPorts.UseVisualStyleBackColor = true;
        this.bInitComPorts.Click += new System.EventHandler(this.bInitComPorts_Click);
        // 
        // timerComPortScan
        // 
        this.timerComPortScan.Interval = 10;
        this.timerComPortScan.Tick += new System.EventHandler(this.timerComPortScan_Tick);
        // 
        // timerSendEnable
        // 
        this.timerSendEnable.Interval = 300;
        this.timerSendEnable.Tick += new System.EventHandler(this.timerSendEnable_Tick);
        // 
        // notifyIcon1
        // 
        this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
        this.notifyIcon1.Text = "Selnovik Incubator Control";
        this.notifyIcon1.Visible = true;
        // 
        // pictureBox1
        // 
        this.pictureBox1.Image = global::USBdllTest.Properties.Resources.Nichts_1;
        this.pictureBox1.Location = new System.Drawing.Point(634, 351);
        this.pictureBox1.Name = "pictureBox1";
        this.pictureBox1.Size = new System.Drawing.Size(63, 63);
        this.pictureBox1.TabIndex = 57;
        this.pictureBox1.TabStop = false;
        // 
        // bLichtSchranke
        // 
        this.bLichtSchranke.Enabled = false;
        this.bLichtSchranke.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.bLichtSchranke.Location = new System.Drawing.Point(568, 265);
        this.bLichtSchranke.Name = "bLichtSchranke";
        this.bLichtSchranke.Size = new System.Drawing.Size(134, 80);
        this.bLichtSchranke.TabIndex = 57;
        this.bLichtSchranke.Text = "Lichtschranken test";
        this.bLichtSchranke.UseVisualStyleBackColor = true;
        this.bLichtSchranke.Click += new System.EventHandler(this.bLichtSchranke_Click);
        // 
        // timerLichtSchrTest
        // 
        this.timerLichtSchrTest.Tick += new System.EventHandler(this.timerLichtSchrTest_Tick);
        // 
        // bLSShow
        // 
        this.bLSShow.Enabled = false;
        this.bLSShow.Location = new System.Drawing.Point(568, 351);
        this.bLSShow.Name = "bLSShow";
        this.bLSShow.Size = new System.Drawing.Size(60, 63);
        this.bLSShow.TabIndex = 57;
        this.bLSShow.UseVisualStyleBackColor = true;
        // 
        // FormUSBdll
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.SystemColors.InactiveCaptionText;
        this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
        this.ClientSize = new System.Drawing.Size(714, 498);
        this.Controls.Add(this.bLSShow);
        this.Controls.Add(this.bLichtSchranke);
        this.Controls.Add(this.pictureBox1);
        this.Controls.Add(this.bInitComPorts);
        this.Controls.Add(this.tabControl);
        this.Controls.Add(this.lError);
        this.Controls.Add(this.logWindow);
        this.Controls.Add(this.linkSELNOVIK);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        this.Name = "FormUSBdll";
        this.Text = "Incubator Shaker Control";
        this.Load += new System.EventHandler(this.FormUSBdll_Load);
        this.tabControl.ResumeLayout(false);
        this.tabPage1.ResumeLayout(false);
        this.tabPage1.PerformLayout();
        this.tabPage2.ResumeLayout(false);
        this.tabPage2.PerformLayout();
        this.tabPage3.ResumeLayout(false);
        this.tabPage3.PerformLayout();
        this.tabPage4.ResumeLayout(false);
        this.tabPage4.PerformLayout();
        this.tabPage5.ResumeLayout(false);
        this.tabPage5.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }		
        #region Form Functions and methods

    /// <summary>
    /// Sets up the shared state, then InitializeComponent and InitGUI, and only then attaches the
    /// receive handlers. The Com objects must exist before their ports can take a handler.
    /// </summary>
    public FormUSBdll()
    {
        // Starts idle so the first command is not refused as busy.
        recOK = true;
        pollStep = 0;
        timeoutCnt = 0;
        PortName = "COM5";
        PortName2 = "COM5";
        PortName3 = "COM5";
        PortName4 = "COM5";
        PortName5 = "COM5";
       

        // A batch file can supply at most 2000 lines; bOpenBatchFile_Click cuts longer files to
        // this size.
        batchFileLines = new string[2000];
        nrOfBatchFileLines = 0;
       
            // Rows follow BClicked: open drawer, close drawer, shake, heat, frequencies,
            // temperatures, and a row for bOPENCOM. timerPollCom appends the setpoints to the
            // shake and heat cells. With the default boxes, the shake row sends SAX20, SAY20,
            // SFX160, SFY160, SPS90, ASE1. The empty cells are never reached, because the per-row
            // jumps end each sequence first.
            sCommands = new string[7,7] {
          { "AID", "AOD","RAT","RAT","RAT","RDC1","RDC2"},
          { "RFV", "ACD","RAT","RAT","RAT","RDC1","RDC2"},
          { "SAX", "SAY","SFX","SFY","SPS","ASE1",""},
          { "SMT", "STT","SHE1","","","",""},
          { "RFX1", "RFY1","","","","",""},
          { "RAT1", "RAT2","RAT3","","","",""},
          {"RFV","RFV1","RFV22","RFV23","RFV24","RFV25","" }                         
                                         };

        // Each Com must exist before InitializeComponent returns, because the handler hookup below
        // reaches into its port.
        comport = new Com();
        comport2 = new Com();
        comport3 = new Com();
        comport4 = new Com();
        comport5 = new Com();

        MsgLength = 0;
        instruction = new byte[128];
        MsgLengthISR = 0;
        bufferISR = new byte[8192];
        errstr = "";
        // InitGUI runs after InitializeComponent because it replaces the port list that the
        // designer code just filled.
        InitializeComponent();
        InitGUI();

        // All five handlers append to the same bufferISR, so timerISR sees one stream whatever
        // port the data came from.
        comport.comport.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(port_DataReceived);
        comport2.comport.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(port_DataReceived2);
        comport3.comport.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(port_DataReceived3);
        comport4.comport.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(port_DataReceived4);
        comport5.comport.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(port_DataReceived5);

    }

    /// <summary>
    /// Replaces the fixed port names in tab 1's list with the ports the system reports now; tabs 2
    /// to 5 keep their fixed lists until their selection changes.
    /// </summary>
    private void InitGUI()
    {
        cmbPortName.Items.Clear();
        foreach (string s in System.IO.Ports.SerialPort.GetPortNames())
            cmbPortName.Items.Add(s);
    }

    /// <summary>
    /// Sends the text of textCommand once on port 1, as a plain command (bSEND), so timerISR prints
    /// the reply in its default branch. timerLichtSchrTest also sends on port 1 and consumes
    /// replies, so it is paused for the send and enabled again afterwards.
    /// </summary>
    private void bDllRFV_Click(object sender, EventArgs e)
    {
        
        if (timerLichtSchrTest.Enabled == true)
        {
            TimerLSTwasOn = true;
            timerLichtSchrTest.Enabled = false;
        }

       

        // A refused send must also restore the paused test timer, because the resume at the end of
        // the else branch is not reached.
        if (recOK == false)
        {
            MessageBox.Show("I am busy");
            timerLichtSchrTest.Enabled = TimerLSTwasOn;     // nothing was sent: the paused poll goes on
            TimerLSTwasOn = false;
        }
        else
        { 
            // bSEND routes the reply to the default branch of timerISR and does not advance any
            // sequence.
            lastClicked = (int)BClicked.bSEND;

           
            {
                string command = textCommand.Text;
                char[] commandChar = new char[128];

                // Set before the copy; the send calls take the length from here, not from the
                // array.
                MsgLength = Convert.ToByte( command.Length);

                command.CopyTo(0, commandChar, 0, command.Length);
                // Copies each character as a byte into instruction and echoes it to the log window
                // in the same loop.
                for (int i = 0; i < command.Length; instruction[i] = Convert.ToByte(commandChar[i]), logWindow.Text += commandChar[i], i++) ;
               // Only the checksum path writes the command to the log file; a send without a
               // checksum still appends the reply text there when it arrives.
               if(cbChecksum.Checked==true)
               {
            logWindow.Text += " --> ";
           timeStamp = System.DateTime.Now.TimeOfDay + ", ";
            myStreamWriter.Write(timeStamp + textCommand.Text+", ");

                   // With T0X checked, the floor argument is 40 instead of the value in cmbFloor.
                   if(cBT0X.Checked==true)
                comport.sendMsgconCS(instruction, MsgLength, Byte.Parse(cmbDeviceID.Text),40);
                else
                       comport.sendMsgconCS(instruction, MsgLength, Byte.Parse(cmbDeviceID.Text), Byte.Parse(cmbFloor.Text));
               }
               else
               {
                   logWindow.Text += " --> ";
                   comport.sendMsg(instruction, MsgLength, Byte.Parse(cmbDeviceID.Text), Byte.Parse(cmbFloor.Text));
               }
                logWindow.ForeColor = System.Drawing.Color.DarkSlateBlue;
                // Focus returns to the command box so Enter can resend right away through
                // textCommand_KeyPress.
                textCommand.Focus();
            }

            if (TimerLSTwasOn == true)
            {
                timerLichtSchrTest.Enabled = true;
                TimerLSTwasOn = false;
            }
        }
    }

    /// <summary>
    /// Opens port 1 at 19200 baud, enables the tab 1 controls, starts a new log file and resets the
    /// busy state. Any exception, whether from opening the port or creating the file, ends in the
    /// single catch with a message box. The buttons are enabled only after Open returns, so a
    /// failed open leaves them disabled, although the open and close texts have already changed.
    /// </summary>
    private void bOpen_Click(object sender, EventArgs e)
    {
        try
        {
            cmbPortName.Text = PortName;
            bClose.Text = "Close Com";
            bOpen.Text = "Com is Open";
            bOpen.ForeColor = Color.BlueViolet;
            bClose.ForeColor = Color.Black;

            // BaudRate and PortName are set while the port is still closed; each open uses the
            // latest PortName.
            comport.comport.BaudRate = 19200;
            comport.comport.PortName = PortName;
 
            comport.comport.Open();

            if (ComportOpenClose == 170)
                MessageBox.Show("This Port does not exist");
            {
                bHeat.Enabled = true;
                bREF.Enabled = true;
                bCloseDrawer.Enabled = true;
                bOpenDrawer.Enabled = true;
                bShake.Enabled = true;
                bOpenBatchFile.Enabled = true;
                bReadFrequ.Enabled = true;
                bReadTemp.Enabled = true;
                bDllRFV.Enabled = true;
                bOpen.Enabled = true;
                bClose.Enabled = true;
                bOpen.Enabled = false;
                bREF.Enabled = true;
                bLichtSchranke.Enabled = true;
                logWindow.Text = "";
            }


            // The name is built from date and time parts without zero padding; 9:05 gives the
            // suffix "_9h5".
            string fname = "logfileIncUSB";
            fname = fname + DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day + "_" + DateTime.Now.Hour + "h" + DateTime.Now.Minute;
             fname+=(".txt");
            myStreamWriter?.Close();        // the log of the previous open
            // File.CreateText replaces an existing file, so two opens within the same minute
            // overwrite the first log.
            myStreamWriter = File.CreateText(fname);
            fname = "Selnovik Incubator logfile ";
            fname += DateTime.Now;
            fname += '\n';
            myStreamWriter.Write(fname);
            myStreamWriter.Write(myStreamWriter.NewLine);
            myStreamWriter.Flush();


            // The port just opened has no reply pending, so the busy flag and all sequence timers
            // are reset.
            recOK=true;
            lastClicked = (int)BClicked.bOPENCOM;
            timerBatchMode.Enabled = false;
            timerPollCom.Enabled = false;
            timerSimpleReply.Enabled = false;
                       
        }
        catch (Exception ex)
        {
            MessageBox.Show("Error opening file or port"+Environment.NewLine+ "Please verify that the names are correct"+Environment.NewLine+Environment.NewLine+ "Exception: " + ex.Message);
        }
    }

    /// <summary>
    /// Disables the tab 1 command buttons and closes port 1 through closeCom. The log file stays
    /// open until the next open or until disposal.
    /// </summary>
    private void bClose_Click(object sender, EventArgs e)
    {
        bClose.Text = "Com is Closed";
        bOpen.Text = "Open Com";
        bOpen.ForeColor = Color.Black;
        bClose.ForeColor = Color.BlueViolet;
        bREF.Enabled = false;
        bHeat.Enabled = false;
        bCloseDrawer.Enabled = false;
        bOpenDrawer.Enabled = false;
        bShake.Enabled = false;
        bOpenBatchFile.Enabled = false;
        bReadFrequ.Enabled = false;
        bReadTemp.Enabled = false;
        bDllRFV.Enabled = false;
        bOpen.Enabled = true;
        bClose.Enabled = false;

        ComportOpenClose = comport.closeCom();
    }

    /// <summary>
    /// Drops spaces and turns each pair of hex digits into one byte: "0A 1F" gives {0x0A, 0x1F}.
    /// For an odd digit count such as "ABC", the buffer gets one byte and Substring(2, 2) throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private Byte[] HexStringToByteArray(String s)
    {
        s = s.Replace(" ", "");
        Byte[] buffer = new Byte[s.Length / 2];
        for (int i = 0; i < s.Length; i += 2)
        {
            buffer[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
        }
        return buffer;
    }

    /// <summary>
    /// Keeps the chosen text as the port used by the next open, then refills the list from the ports
    /// present now.
    /// </summary>
    private void cmbPortName_SelectedIndexChanged(object sender, EventArgs e)
    {
        {
            PortName = this.cmbPortName.Text;     // the choice, before Clear resets the selection
            cmbPortName.Items.Clear();
            // Refills the list from comport's GetPortNames, so a port added since startup shows up
            // after the next selection.
            foreach (string s in this.comport.GetPortNames())
                this.cmbPortName.Items.Add(s);
            cmbPortName.FormatString.IsNormalized();
        }
    }

    /// <summary>
    /// Shows the about box without blocking, with this form as its owner.
    /// </summary>
    private void linkSELNOVIK_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        AboutSelnovik aboutBox = new AboutSelnovik();
        aboutBox.Show(this);
    }

    /// <summary>
    /// Turns the status character before reply marker 96 into a message for lError and the log
    /// file. A space means success and is shown in black; any known error code is shown in
    /// IndianRed. An unknown code sets recOK back to false after timerISR set it true, so senders
    /// stay blocked until a timeout handler clears it.
    /// </summary>
    private void errorHandler(char errcode)
    {
        lError.ForeColor = System.Drawing.Color.IndianRed;
        switch (errcode)
        {
            case ' ':errstr = "Msg OK"; lError.ForeColor = System.Drawing.Color.Black; break;
            case '!': errstr = "Watchdog, software or power on reset"; break;
            case '"': errstr = "invalid command"; break;
            case '#': errstr = "invalid operand"; break;
            case '$': errstr = "USB crc or other protocol error"; break;
            case '%': errstr = "invalid device"; break;
            case '&': errstr = "device ID error"; break;
            case '\'': errstr = "device not initialised"; break;
            case '(': errstr = "command not possible (labware missing?)"; break;
            case ')': errstr = "drawer mismatch"; break;
            case '*': errstr = "unexpected labware status"; break;
            case '-': errstr = "Drawer not perfectly closed (can not read NTC resistor DWP)"; break;
            case '.': errstr = "Floor Id error"; break;
            case '/': errstr = "timeout from device"; break;
            case '\\': errstr = "invalid command"; break;
            case 'R': errstr = "ERR_CMD_CODE_END_OF_HEX_FILE"; break;
            case 'S': errstr = "ERR_CMD_CODE_ERASE_CHAR_DETECT"; break;
            case 'T': errstr = "ERR_CMD_CODE_BOOTCMD_TREADED"; break;
            case 'U': errstr = "ERR_CMD_CODE_ALL_OK"; break;
            case '+': errstr = "ERR_CODE_CHECKSUM_ERR"; break;
            case ',': errstr = "ERR_CODE_HEXFILE_CORRUPT_ERR"; break;
            case '4': errstr = "ERR_CODE_IntelLine_ERR"; break;
            default: errstr = "unexpected errorcode"; recOK = false;break;
        }
        lError.Text = errstr;
        myStreamWriter?.Write(errstr + ", ");      // null until port 1 is opened
        
    }

    /// <summary>
    /// Runs every 80 ms while a poll sequence is active and does one of three things: it ends the
    /// sequence, it times out, or it sends the next cell once the last reply has arrived. Sending
    /// happens only when recOK is true, so each command waits for the reply to the one before.
    /// </summary>
    private void timerPollCom_Tick(object sender, EventArgs e)
    {
        // A sequence ends when pollStep passes 5. Cases below add 5 to pollStep to jump out early
        // once their row has no more commands.
        if(pollStep > 5 && recOK == true)
        {
            timerPollCom.Enabled = false;
            pollStep = 0;
        }
        else
        { 
        // The post-increment counts only while a reply is pending. More than 200 ticks of 80 ms,
        // about 16 s, abandons the sequence and frees the busy flag.
        if(recOK==false && timeoutCnt++ > 200)//timeout from device
        {
                    string errstr = "Timeout Communication PollCom, reset Device" + pollStep;
                    errstr+= "timeoutCnt: " + timeoutCnt;
                    timeoutCnt = 0;
                    timerPollCom.Enabled = false;
                    pollStep = 0;
                    recOK = true;
                    lError.ForeColor = System.Drawing.Color.Coral;
                    lError.Text = errstr;
        }
        else if (recOK == true)
        {
            // Cleared before sending, so the following ticks wait until timerISR finds the reply.
            recOK = false;
            // The cell is read before the switch, so a jump in pollStep below affects only later
            // ticks. For heat, step 2 sends SHE1, sets pollStep to 7, the reply raises it to 8,
            // and the next tick ends the sequence.
            string command=sCommands[lastClicked,pollStep];
           
            switch (lastClicked)
            {
                // Steps 0 and 1 append the amplitude, steps 2 and 3 the frequency, and step 4 the
                // fixed 90. With the defaults, step 0 sends SAX20 and step 2 sends SFX160.
                case (int)BClicked.bSHAKE:
                    if(pollStep==0 || pollStep==1)
                    command+=textBAmplitude.Text;
                    if(pollStep == 2 || pollStep == 3)
                    command+=textBFrequ.Text;
                    if(pollStep == 4)
                    command+="90"; //phase Shift
                    break;
                // Heat row: SMT gets 890 and STT gets the target temperature. At step 2, SHE1 is
                // sent and pollStep jumps to 7, which ends the sequence after its reply.
                case (int)BClicked.bHEAT:
                    if (pollStep == 1)
                           command += textBTemp.Text;
                    if (pollStep == 0)
                        command += "890"; //GetMaxSlope
                    if (pollStep == 2)
                        pollStep += 5;
                    break;

                // Used by bFREQU (row 4). After RFY1 at step 1, pollStep becomes 6 so only two
                // commands go out.
                default:
                    if(pollStep==1)
                        pollStep+=5;
                    break;
                // These rows send three commands. Step 2 jumps to 7, so the temperature row sends
                // RAT1, RAT2, RAT3, and the drawer rows send their first three cells.
                case (int)BClicked.bOPEN:
                case (int)BClicked.bCLOSE:
                case (int)BClicked.bTEMP:
                    if (pollStep == 2)
                        pollStep += 5;
                    break;
                // For bOPENCOM, the six cells RFV to RFV25 go out, and step 5 jumps to 10.
                case (int)BClicked.bOPENCOM:
                    if (pollStep == 5)
                        pollStep += 5;
                    break;
                    
            }
       
            // Same conversion as the manual senders, using the cell text possibly extended by the
            // switch.
            char[] commandChar = new char[128];

            MsgLength = Convert.ToByte(command.Length);

            command.CopyTo(0, commandChar, 0, command.Length);
            for (int i = 0; i < command.Length; instruction[i] = Convert.ToByte(commandChar[i]), i++) ;

            timeStamp = System.DateTime.Now.TimeOfDay + ", ";
            // Written before the send with no null check, so a sequence needs the log that
            // bOpen_Click creates.
            myStreamWriter.Write(timeStamp +command+ ", ");
            if (cbChecksum.Checked == true)
            {

                // Poll commands always use cmbFloor; the T0X floor override of the manual senders
                // does not apply here.
                comport.sendMsgconCS(instruction, MsgLength, Byte.Parse(cmbDeviceID.Text), Byte.Parse(cmbFloor.Text));
            }
            else
            {
                comport.sendMsg(instruction, MsgLength, Byte.Parse(cmbDeviceID.Text), Byte.Parse(cmbFloor.Text));
            }
        }
        }
    }

    /// <summary>
    /// Toggles shaking on port 1. The first click starts the bSHAKE sequence in timerPollCom; the
    /// next click sends ASE0 directly and arms timerSimpleReply as its timeout.
    /// </summary>
    private void bShake_Click(object sender, EventArgs e)
        {
            if (recOK == false)
            {
                MessageBox.Show("I am busy");
            }
            else
            {
            if (hasShakeBeenOddClicked == true)
            {
                hasShakeBeenOddClicked = false;
                string command = "ASE0";
                // timerSimpleReply only watches for a timeout; timerISR turns it off when the ASE0
                // reply arrives.
                timerSimpleReply.Enabled = true;
                lastClicked = (int)BClicked.bSEND;     // one command: its reply steps no sequence
                MsgLength = Convert.ToByte(command.Length);
                 char[] commandChar = new char[128];
                command.CopyTo(0, commandChar, 0, command.Length);
                for (int i = 0; i < command.Length; instruction[i] = Convert.ToByte(commandChar[i]), i++) ;
                timeStamp = System.DateTime.Now.TimeOfDay + ", ";
                myStreamWriter.Write(timeStamp + command + ", ");
                if(cbChecksum.Checked==true)
                 comport.sendMsgconCS(instruction, MsgLength, Byte.Parse(cmbDeviceID.Text), Byte.Parse(cmbFloor.Text));
                else
                    comport.sendMsg(instruction, MsgLength, Byte.Parse(cmbDeviceID.Text), Byte.Parse(cmbFloor.Text));

                    // The text and colour change right after the send and do not wait for the
                    // reply.
                    bShake.Text = "Shake";
                    bShake.ForeColor = Color.CadetBlue;
            }
            else
            {
                hasShakeBeenOddClicked = true;
                timerPollCom.Enabled = true;
                lastClicked = (int)BClicked.bSHAKE;
                
                bShake.Text = "Stop Shaking";
                bShake.ForeColor = Color.BlueViolet;
            }
                
                // Both paths end here. The start path needs recOK true, because timerPollCom's
                // first tick sends only when it is.
                timeoutCnt = 0;
                recOK = true;
            }
        }

    /// <summary>
    /// Toggles heating on port 1 the same way as bShake_Click: with the defaults, the start sends
    /// SMT890, STT370 and SHE1 in sequence, and the stop sends SHE0 directly. Every click clears
    /// the error flag text in lREF.
    /// </summary>
    private void bHeat_Click_1(object sender, EventArgs e)
    {
        lREF.Text = "";
        if (recOK == false)
        {
            MessageBox.Show("I am busy");
        }
        else
        {
            if (hasHeatBeenOddClicked == true)
            {
                hasHeatBeenOddClicked = false;
                string command = "SHE0";
                timerSimpleReply.Enabled = true;
                lastClicked = (int)BClicked.bSEND;     // one command: its reply steps no sequence
                MsgLength = Convert.ToByte(command.Length);
                char[] commandChar = new char[128];
                command.CopyTo(0, commandChar, 0, command.Length);
                timeStamp = System.DateTime.Now.TimeOfDay + ", ";
                myStreamWriter.Write(timeStamp + command + ", ");
                // The conversion follows the log write here; the order does not matter, because
                // the log uses the string, not instruction.
                for (int i = 0; i < command.Length; instruction[i] = Convert.ToByte(commandChar[i]), i++) ;
                if(cbChecksum.Checked==true)
                comport.sendMsgconCS(instruction, MsgLength, Byte.Parse(cmbDeviceID.Text), Byte.Parse(cmbFloor.Text));
                else
                    comport.sendMsg(instruction, MsgLength, Byte.Parse(cmbDeviceID.Text), Byte.Parse(cmbFloor.Text));
                bHeat.Text = "Heat";
                bHeat.ForeColor = Color.CadetBlue;
            }
            else
            {
                hasHeatBeenOddClicked = true;
                timerPollCom.Enabled = true;
                lastClicked = (int)BClicked.bHEAT;
                
                bHeat.Text = "Stop Heating";
                bHeat.ForeColor = Color.BlueViolet;
            }
            timeoutCnt = 0;
            recOK = true;
        }
    }

    /// <summary>
    /// Starts the two-step bFREQU sequence, RFX1 then RFY1; timerISR puts the replies in the X and
    /// Y boxes.
    /// </summary>
    private void bReadFrequ_Click(object sender, EventArgs e)
    {
        if (recOK == false)
        {
            MessageBox.Show("I am busy");
        }
        else
        {
            timerPollCom.Enabled = true;
            lastClicked = (int)BClicked.bFREQU;
            timeoutCnt = 0;
            recOK = true;
        }
    }

    /// <summary>
    /// Starts the three-step temperature sequence, RAT1 to RAT3, which fills the three sensor
    /// boxes.
    /// </summary>
    private void bReadTemp_Click(object sender, EventArgs e)
    {
        if (recOK == false)
        {
            MessageBox.Show("I am busy");
        }
        else
        {
            timerPollCom.Enabled = true;
            lastClicked = (int)BClicked.bTEMP;
            timeoutCnt = 0;
            recOK = true;
        }

    }

    /// <summary>
    /// Starts row 0 of sCommands: AID, AOD, then RAT.
    /// </summary>
    private void bOpenDrawer_Click(object sender, EventArgs e)
    {
        if (recOK == false)
        {
            MessageBox.Show("I am busy");
        }
        else
        {
            timerPollCom.Enabled = true;
            lastClicked = (int)BClicked.bOPEN;
            timeoutCnt = 0;
            recOK = true;
        }
    }

    /// <summary>
    /// Starts row 1 of sCommands: RFV, ACD, then RAT.
    /// </summary>
    private void bCloseDrawer_Click(object sender, EventArgs e)
    {
        if (recOK == false)
        {
            MessageBox.Show("I am busy");
        }
        else
        {
            timerPollCom.Enabled = true;
            lastClicked = (int)BClicked.bCLOSE;
            timeoutCnt = 0;
            recOK = true;
        }

    }      

    /// <summary>
    /// Sends REF directly. lastClicked = bREF makes timerISR decode the reply in ErrorFlags.
    /// </summary>
    private void bREF_Click(object sender, EventArgs e)
    {
        if(recOK==false)
        {
            MessageBox.Show("I am busy");
        }
        else
        {
            string command = "REF";
            MsgLength = Convert.ToByte(command.Length);
            char[] commandChar = new char[128];
            command.CopyTo(0, commandChar, 0, command.Length);
            timeStamp = System.DateTime.Now.TimeOfDay + ", ";
            myStreamWriter.Write(timeStamp + command+ ", ");
            for (int i = 0; i < command.Length; instruction[i] = Convert.ToByte(commandChar[i]), i++) ;
            if(cbChecksum.Checked==true)
            comport.sendMsgconCS(instruction, MsgLength, Byte.Parse(cmbDeviceID.Text), Byte.Parse(cmbFloor.Text));
            else
                comport.sendMsg(instruction, MsgLength, Byte.Parse(cmbDeviceID.Text), Byte.Parse(cmbFloor.Text));
            // recOK stays true, so the busy guard does not hold other sends while the REF reply is
            // pending. Setting lastClicked after the send is in time, because timerISR runs on the
            // UI thread and cannot tick inside this handler.
            timeoutCnt = 0;
            recOK = true;
            lastClicked = (int)BClicked.bREF;
        }
    }
    
    /// <summary>
    /// Runs every 120 ms while a stop command awaits its reply. More than 100 ticks, about 12 s,
    /// counts as a timeout; the message ends with the current pollStep.
    /// </summary>
    private void timerSimpleReply_Tick(object sender, EventArgs e)
    {
        if(timeoutCnt++>100)
        {
            string errstr = "Timeout Communication Simple"+pollStep;
            timeoutCnt = 0;
            timerSimpleReply.Enabled = false;
            pollStep = 0;
            recOK = true;
            lError.ForeColor = System.Drawing.Color.DarkMagenta;
            lError.Text = errstr;
        }
    }

    /// <summary>
    /// Loads a batch file, or with Upload checked an Intel hex file, into batchFileLines and starts
    /// timerBatchMode, which plays it line by line. A cancelled dialog changes nothing.
    /// </summary>
    private void bOpenBatchFile_Click(object sender, EventArgs e)
    {
        OpenFileDialog fileDialog = openBatchFile;
        if (cUpload.Checked == true)
            fileDialog = openFlashFile;
        // A cancelled dialog leaves the previous lines, counters and timers untouched.
        if (fileDialog.ShowDialog(this) != DialogResult.OK)
            return;

        // Reads the whole file at once; in upload mode each Intel hex line is later sent in full.
        string[] lines = File.ReadAllLines(fileDialog.FileName);
        // batchFileLines holds 2000 lines; the rest of a longer file is not played.
        nrOfBatchFileLines = Math.Min(lines.Length, batchFileLines.Length);
        Array.Copy(lines, batchFileLines, nrOfBatchFileLines);

        // Every batch counter starts from zero, so a loop or delay left unfinished in an earlier
        // file does not carry over.
        batchFileLine = 0;
        cntLoops = nrOfLoops = loopBeginLine = 0;
        cntDelayInMs = delayInMs = 0;
        timeoutCnt = 0;
        // 1000 ticks of 20 ms is about 20 s.
        timeoutCntMax = 1;                  // 1000 ticks without a reply, then the line is sent again
        // The progress bar counts one step per reply, up to the number of lines loaded.
        if (cUpload.Checked == true)
        {
            progressUpload.Minimum = 0;
            progressUpload.Maximum = nrOfBatchFileLines;
            progressUpload.Step = 1;
            progressUpload.Value = 0;
        }
        // bBatch makes timerISR send each reply to the progress bar or the log, and stop this
        // timer after the last line.
        lastClicked = (int)BClicked.bBatch;
        recOK = true;
        timerBatchMode.Enabled = true;
    }

    /// <summary>
    /// Runs every 20 ms (100 ms during a delay line) and handles one batch line each time recOK
    /// allows. Lines starting with 'B' are handled locally and send nothing; every other line is
    /// sent on port 1. The timeout branch steps batchFileLine back one so the unanswered line goes
    /// out again on the next send.
    /// </summary>
    private void timerBatchMode_Tick(object sender, EventArgs e)
    {
        if (timeoutCnt++ > timeoutCntMax*1000)
        {
            string errstr = "Timeout Communication Batchfile";
            timeoutCnt = 0;
            lError.ForeColor = System.Drawing.Color.Red;
            lError.Text = errstr;
            if (cUpload.Checked == false)
            {
                batchFileLine--;
            }
            else
            {
                batchFileLine--;
            }
          recOK = true;
        }
      
        else if (batchFileLine < nrOfBatchFileLines && recOK == true && batchFileLine >= 0)
        {
            lError.Text = "Msg sent";
            recOK = false;
            lBatchCommand.Text = batchFileLines[batchFileLine];
           
            // Outside upload mode, a line of 7 or more characters sends only its first 3
            // characters: "RAT1 x" (6 chars) is sent whole, while "SAX0020" (7 chars) sends "SAX".
            int len = 0;
            if ((batchFileLines[batchFileLine].Length >= 7) && cUpload.Checked == false)
                len = 3;
            else
                len = batchFileLines[batchFileLine].Length;

            MsgLength = Convert.ToByte(len);
            char[] commandChar = new char[128];

            // The whole line is copied, so a line longer than 128 characters throws
            // ArgumentOutOfRangeException here.
            batchFileLines[batchFileLine].CopyTo(0, commandChar, 0, batchFileLines[batchFileLine].Length);

            // Control lines need 'B' at index 0 and a selector at index 5, and most take digits
            // from index 7. Nothing is sent, so recOK goes straight back to true and the next tick
            // goes on.
            if (commandChar[0] == 'B')
            {
                char[] loopdigit = new char[128];
                recOK = true;
                switch (commandChar[5])
                {
                    case 'B':
                        // Four characters at index 7 to 10 are read as decimal digits by
                        // subtracting '0', without checking that they are digits: "0012" gives 12.
                        // The loop start is this line itself.
                        batchFileLines[batchFileLine].CopyTo(7, loopdigit, 0, 4);
                        nrOfLoops = loopdigit[3] - 48 + (loopdigit[2] - 48) * 10 + (loopdigit[1] - 48) * 100 + (loopdigit[0] - 48) * 1000;
                        loopBeginLine = batchFileLine;
                        break;
                    // With nrOfLoops 3, the first two passes jump back to the begin line (the ++
                    // below then lands on the first body line), and the third pass resets
                    // cntLoops, so the body runs 3 times. A value of 0 or 1 runs it once.
                    case 'E':
                        cntLoops++;
                        if (cntLoops < nrOfLoops)
                        {
                            batchFileLine = loopBeginLine;
                        }
                        else
                        {
                            cntLoops = 0;
                        }
                        break;
                    // Sets tab 1's floor to the single character at index 7; later sends parse it
                    // with Byte.Parse.
                    case 'G':
                        batchFileLines[batchFileLine].CopyTo(7, loopdigit, 0, 1);
                        cmbFloor.Text = "";
                        cmbFloor.Text += loopdigit[0];
                        break;
                    case 'Y':
                        batchFileLines[batchFileLine].CopyTo(7, loopdigit, 0, 4);
                        if (delayInMs == 0)
                            delayInMs = loopdigit[3] - 48 + (loopdigit[2] - 48) * 10 + (loopdigit[1] - 48) * 100 + (loopdigit[0] - 48) * 1000;
                        if (cntDelayInMs < delayInMs)
                        {
                            cntDelayInMs++;
                            timerBatchMode.Interval = 100;
                            batchFileLine--;
                        }
                        else
                        {
                            cntDelayInMs = 0;
                            timerBatchMode.Interval = 20;
                            delayInMs = 0;
                        }
                        break;
                    // 'L' adds a line break to the log window and 'R' clears it.
                    case 'L':
                        logWindow.Text += '\n';
                        break;
                    case 'R':
                        logWindow.Clear();
                        break;
                    // Unknown selectors show a message, and the line is skipped.
                    default:
                        MessageBox.Show("Unknown Batchmode Command");
                        break;
                }

            }
            else
            {
                // Only len bytes go into instruction, matching MsgLength set above.
                for (int i = 0; i < len; instruction[i] = Convert.ToByte(commandChar[i]), i++) ;
                timeStamp = System.DateTime.Now.TimeOfDay + ", ";
                myStreamWriter.Write(timeStamp + batchFileLines[batchFileLine] + ", ");
                // A line starting with 'H' is sent without a checksum while radio C is checked,
                // even when the checksum box is set.
                if (cbChecksum.Checked == false || (commandChar[0] == 'H' && radioC.Checked == true))
                    comport.sendMsg(instruction, MsgLength, Byte.Parse(cmbDeviceID.Text), Byte.Parse(cmbFloor.Text));
                else
                    comport.sendMsgconCS(instruction, MsgLength, Byte.Parse(cmbDeviceID.Text), Byte.Parse(cmbFloor.Text));

            }
            // Runs after every handled line; after a loop jump or a delay step it lands on the
            // line that must run next.
            batchFileLine++;
           
        }
    }

    /// <summary>
    /// Enter sends the box text on port 1 like bDllRFV_Click; '+' first replaces the text with AOD
    /// and '-' with ACD. The length check runs before that replacement, so an empty box sends
    /// nothing even for '+'. This path does not pause timerLichtSchrTest.
    /// </summary>
    private void textCommand_KeyPress(object sender, KeyPressEventArgs e)
    {
        if (textCommand.Text.Length < 1 || textCommand.Text.Length > 128)
            return;

        if(e.KeyChar=='\r' || e.KeyChar=='+' || e.KeyChar=='-')
        {
            if (e.KeyChar == '+')
                textCommand.Text = "AOD";
            if (e.KeyChar == '-')
                textCommand.Text = "ACD";

            if (recOK == false)
            {
                MessageBox.Show("I am busy");
            }
            else
            {
                lastClicked = (int)BClicked.bSEND;

                {
                    string command = textCommand.Text;
                    char[] commandChar = new char[128];

                    MsgLength = Convert.ToByte(command.Length);

                    command.CopyTo(0, commandChar, 0, command.Length);
                    for (int i = 0; i < command.Length; instruction[i] = Convert.ToByte(commandChar[i]), logWindow.Text += commandChar[i], i++) ;
                    if (cbChecksum.Checked == true)
                    {
                        logWindow.Text += " --> ";
                        timeStamp = System.DateTime.Now.TimeOfDay + ", ";
                        myStreamWriter.Write(timeStamp + textCommand.Text + ", ");
                        if (cBT0X.Checked == true)
                            comport.sendMsgconCS(instruction, MsgLength, Byte.Parse(cmbDeviceID.Text), 40);
                        else
                            comport.sendMsgconCS(instruction, MsgLength, Byte.Parse(cmbDeviceID.Text), Byte.Parse(cmbFloor.Text));
                    }
                    else
                    {
                        logWindow.Text += " --> ";
                        comport.sendMsg(instruction, MsgLength, Byte.Parse(cmbDeviceID.Text), Byte.Parse(cmbFloor.Text));
                    }
                    logWindow.ForeColor = System.Drawing.Color.DarkSlateBlue;
                    textCommand.Focus();
                }
            }
        }
    }

    /// <summary>
    /// Writes each byte as two uppercase hex digits followed by a space: {0x0A, 0xFF} gives "0A FF
    /// " with a trailing space.
    /// </summary>
    string ByteArrayToHexString(byte[] data)
    {
        var stringBuilder = new System.Text.StringBuilder(data.Length * 3);
        foreach (byte b in data)
            stringBuilder.Append(Convert.ToString(b, 16).PadLeft(2, '0').PadRight(3, ' '));
        return stringBuilder.ToString().ToUpper();
    }

    /// <summary>
    /// Synchronized on the form like the receive handlers, so a chunk cannot be appended while this
    /// tick scans or resets the buffer. Each tick drops stale data, scans the newest chunk for
    /// marker 96, then builds the reply text and routes it by lastClicked.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    private void timerISR_Tick(object sender, EventArgs e)
    {
        bool AllOkFlag = false;

        // More than 20 ticks of 10 ms with no new chunk, about 210 ms, discards a partial reply.
        if (CntRecISR++ > 20)
        {
            MsgLengthISR = bytesISR = CntRecISR = 0;
        }
        // Start of the newest chunk: after chunks of 5 and 4 bytes, MsgLengthISR is 9 and bytesISR
        // is 4, so bytes 5 to 8 are scanned and earlier chunks are not rescanned.
        int bytesToProcess = MsgLengthISR - bytesISR;
        // Values out of range fall back to a full scan from 0.
        if (bytesToProcess > 1024 || bytesToProcess < 0)
                bytesToProcess = 0;

        try
        {
            for (int i = bytesToProcess; i < MsgLengthISR; ++i)
            {
                // Index 0 is the length byte, never the marker, and bufferISR[i - 1] must exist.
                if (i > 0 && i < 1024)
                {
                    if (bufferISR[i] == 96)
                    {
                            // Set before errorHandler runs, so an unknown status code can still
                            // turn the flag back to false.
                            recOK = true;
                            errorHandler((char)bufferISR[i - 1]);
                            timeoutCnt = 0;
                            AllOkFlag = true;
                    }
                }
            }
        }
        catch
        {
            
        }

        if (AllOkFlag == true)
        {
            // A reply has arrived, so the stop-command timeout no longer applies.
            timerSimpleReply.Enabled = false;
            string returnStr = "";

            // Takes bytes 1 to MsgLengthISR - 4, leaving out the first byte and the last three: a
            // 9-byte reply gives 5 characters, and 4 bytes or fewer give an empty string.
            for (int i = 1; i < MsgLengthISR-3; returnStr += (char)bufferISR[i], i++) ;
            
            myStreamWriter?.Write(returnStr + "\r\n");
            myStreamWriter?.Flush();
            // Dispatches on the sequence that sent the command. Incrementing pollStep here lets
            // timerPollCom send the next cell of the sCommands row.
            switch (lastClicked)
            {
                case (int)BClicked.bTEMP:
                    // Temperature replies arrive in the order RAT1, RAT2, RAT3. pollStep 0, 1 and 2
                    // pick sensor 1, 2 and 3.
                    if (pollStep == 0)
                        textBSensor1.Text = "";
                    if (pollStep == 1)
                        textBSensor2.Text = "";
                    // textBSensor3 is cleared on every temperature reply, so it ends up holding
                    // only the RAT3 reply, which arrives at pollStep 7 after the jump in
                    // timerPollCom.
                    textBSensor3.Text = "";
                    if (pollStep == 0)
                        textBSensor1.Text += returnStr;
                    else
                        if (pollStep == 1)
                            textBSensor2.Text += returnStr;
                        else textBSensor3.Text += returnStr;
                    pollStep++;
                    break;
                // The X box is filled at step 0 and the Y box at any later step; the Y box is
                // cleared on each reply.
                case (int)BClicked.bFREQU:
                    if (pollStep == 0)
                        textBXAxis.Text = "";
                    textBYAxis.Text = "";
                    if (pollStep == 0)
                        textBXAxis.Text += returnStr;
                    else textBYAxis.Text += returnStr;
                    pollStep++;
                    break;
                // pollStep is left unchanged, because REF is a single command outside
                // timerPollCom.
                case (int)BClicked.bREF:
                    ErrorFlags(returnStr);
                    break;
                case (int)BClicked.bOPEN:
                    pollStep++;
                    break;
                case (int)BClicked.bCLOSE:
                    pollStep++;
                    break;
                case (int)BClicked.bSHAKE:
                    pollStep++;
                    break;
                case (int)BClicked.bHEAT:
                    pollStep++;
                    break;
                case (int)BClicked.bBatch:
                    if (cUpload.Checked)
                    {
                        progressUpload.PerformStep();
                    }
                    else
                    {
                        logWindow.Text += returnStr;
                    }
                    // batchFileLine is raised when a line is sent, so after the reply to the last
                    // line it equals nrOfBatchFileLines and the batch timer stops.
                    if (batchFileLine >= nrOfBatchFileLines)
                    {
                        timerBatchMode.Enabled = false;
                        batchFileLine = 0;
                    }
                    break;
                // Prints the replies to the RFV sent by bOpen2_Click through bOpen5_Click, and any
                // reply that arrives right after port 1 opens.
                case (int)BClicked.bOPENCOM:
                    logWindow.Text += returnStr;
                    break;
                // bSEND and any other value land here. With Hex Output checked, the whole buffer
                // is dumped, byte 0 included, instead of the trimmed text.
                default:
                    logWindow.Text += "\n";
                    if (cbHex.Checked == true)
                    {
                        byte[] returnback = new byte[MsgLengthISR];

                        for (int i = 0; i < MsgLengthISR; returnback[i] = bufferISR[i], i++) ;

                        logWindow.Text += ByteArrayToHexString(returnback);
                    }
                    else
                    {
                        logWindow.Text += returnStr;
                    }
                    break;

            }
            // Runs only when a marker was found, so the next reply is written from offset 0.
            bytesISR = MsgLengthISR = 0;

        }

    }

    /// <summary>
    /// Reads the REF reply as a decimal number and lists a message for each of the 27 bits from 1
    /// to 67108864 that is set. An empty string returns before lREF is touched. Each character is
    /// taken as a digit by subtracting '0', with no check that it is one.
    /// </summary>
    private void ErrorFlags(string strEF)
    {
        char[] strEFchar = new char[strEF.Length];
        if (strEF.Length == 0)
            return;
        strEF.CopyTo(0, strEFchar, 0, strEF.Length);
        int flags;
        lREF.Text = "";
        // "129" gives 1, then 12, then 129 = 128 + 1, which sets bits 0 and 7, the first message
        // and the temperature difference warning.
        flags = strEFchar[0] - 48;
        for(int i=1;i<strEFchar.Length;i++)
        {
            flags *= 10;
            flags += strEFchar[i]-48;
        }
        // Only 0 shows "No Error"; any set bit adds its own line, each ending in '\n', to the text
        // cleared above.
        if (flags == 0)
        {
                lREF.ForeColor = System.Drawing.Color.Black;
                lREF.Text = "No Error";
        }
        else lREF.ForeColor = System.Drawing.Color.DarkRed;
        if ((flags & 1) == 1)
        {
            lREF.Text += "Max. time (t1) exceeded for reaching TT+BO after start";
            lREF.Text += '\n';
        }
        if ((flags & 2) == 2)
        {
            lREF.Text += "Max. time (t3) exceeded for reaching TT after switching off booster";
            lREF.Text += '\n';
        }
        if ((flags & 4) == 4)
        {
            lREF.Text += "Over swing over warning level of sensor 2 during t1-t2. Additional Bit 13 will be set";
            lREF.Text += '\n';
        }
        if ((flags & 8) == 8)
        {
            lREF.Text += "Over swing over warning level of sensor 3 during t1-t2";
            lREF.Text += '\n';
        }
        if ((flags & 16) == 16)
        {
            lREF.Text += "Over- or under swing under/above warning level during stable boost phase (t2) of sensor 3";
            lREF.Text += '\n';
        }
        if ((flags & 32) == 32)
        {
            lREF.Text += "Over- or under swing under/above warning level during stable phase (t4) of sensor 2";
            lREF.Text += '\n';
        }
        if ((flags & 64) == 64)
        {
            lREF.Text += "Over- or under swing under/above warning level during stable phase (t4) of sensor 3";
            lREF.Text += '\n';
        }
        if ((flags & 128) == 128)
        {
            lREF.Text += "Temperature difference between sensor 1 and 2 reaches warning level";
            lREF.Text += '\n';
        }
        if ((flags & 256) == 256)
        {
            lREF.Text += "Temperature difference between sensor 1 and 2 reaches error level";
            lREF.Text += '\n';
        }
        if ((flags & 512) == 512)
        {
            lREF.Text += "Sensors 1 or 2 reach the max. allowed temperature";
            lREF.Text += '\n';
        }
        if ((flags & 1024) == 1024)
        {
            lREF.Text += "Sensor 1 is out of range (broken line)";
            lREF.Text += '\n';
        }
        if ((flags & 2048) == 2048)
        {
            lREF.Text += "Sensor 2 is out of range (broken line)";
            lREF.Text += '\n';
        }
        if ((flags & 4096) == 4096)
        {
            lREF.Text += "Sensor 3 is out of range (broken line)";
            lREF.Text += '\n';
        }
        if ((flags & 8192) == 8192)
        {
            lREF.Text += "Set additional to all warning flags regarding sensor 2, if error limit is reached";
            lREF.Text += '\n';
        }
        if ((flags & 16384) == 16384)
        {
            lREF.Text += "Set additional to all warning flags regarding sensor 3, if error limit is reached";
            lREF.Text += '\n';
        }
        if ((flags & 32768) == 32768)
        {
            lREF.Text += "Temperature difference between sensor 1 and 3 reaches warning level (fan failure detection)";
            lREF.Text += '\n';
        }
        if ((flags & 65536) == 65536)
        {
            lREF.Text += "Shaker amplitude X-Axis reaches error level ten times in a row";
            lREF.Text += '\n';
        }
        if ((flags & 131072) == 131072)
        {
            lREF.Text += "Shaker amplitude Y-Axis reaches error level ten times in a row";
            lREF.Text += '\n';
        }
        if ((flags & 262144) == 262144)
        {
            lREF.Text += "No Shaker movement X-Axis detected";
            lREF.Text += '\n';
        }
        if ((flags & 524288) == 524288)
        {
            lREF.Text += "No Shaker movement Y-Axis detected";
            lREF.Text += '\n';
        }
        if ((flags & 1048576) == 1048576)
        {
            lREF.Text += "Shaker amplitude X-Axis diverges from set value twenty times in a row";
            lREF.Text += '\n';
        }
        if ((flags & 2097152) == 2097152)
        {
            lREF.Text += "Shaker amplitude Y-Axis diverges from set value twenty times in a row";
            lREF.Text += '\n';
        }
        if ((flags & 4194304) == 4194304)
        {
            lREF.Text += "Shaker frequency X-Axis diverges from set value fifty times in a row";
            lREF.Text += '\n';
        }
        if ((flags & 8388608) == 8388608)
        {
            lREF.Text += "Shaker frequency Y-Axis diverges from set value fifty times in a row";
            lREF.Text += '\n';
        }
        if ((flags & 16777216) == 16777216)
        {
            lREF.Text += "Phase shift between X- and Y-Axis diverges from set value fifty times in a row";
            lREF.Text += '\n';
        }
        if ((flags & 33554432) == 33554432)
        {
            lREF.Text += "Hall-Sensor X-Axis is out of range (broken line)";
            lREF.Text += '\n';
        }
        if ((flags & 67108864) == 67108864)
        {
            lREF.Text += "Hall-Sensor Y-Axis is out of range (broken line)";
            lREF.Text += '\n';
        }


    }

    #endregion

    /// <summary>
    /// Runs on a serial port worker thread, not the UI thread. It appends at offset MsgLengthISR in
    /// the shared buffer that the UI timers read and reset; the receive handlers, timerISR and
    /// timerLichtSchrTest are synchronized, so only one of them works on the buffer at a time.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    void port_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
    {
        if (comport.comport.IsOpen == true)
        {
            // Appends the pending bytes at offset MsgLengthISR. The buffer has 8192 bytes, so a
            // read that would end past it throws.
            bytesISR = comport.comport.BytesToRead;
            comport.comport.Read(bufferISR, MsgLengthISR, bytesISR);

            MsgLengthISR += bytesISR;
        }
        // Marks fresh data, so the reader timers do not drop the buffer for about the next 20
        // ticks.
        CntRecISR = 0;

    }

    /// <summary>
    /// Same as port_DataReceived, but for port 2, writing into the same buffer and counters.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    void port_DataReceived2(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
    {
        if (comport2.comport.IsOpen == true)
        {
            bytesISR = comport2.comport.BytesToRead;
            comport2.comport.Read(bufferISR, MsgLengthISR, bytesISR);

            MsgLengthISR += bytesISR;
        }
        CntRecISR = 0;

    }

    /// <summary>
    /// Same as port_DataReceived for port 3.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    void port_DataReceived3(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
    {
        if (comport3.comport.IsOpen == true)
        {
            bytesISR = comport3.comport.BytesToRead;
            comport3.comport.Read(bufferISR, MsgLengthISR, bytesISR);

            MsgLengthISR += bytesISR;
        }
        CntRecISR = 0;
    }

    /// <summary>
    /// Same as port_DataReceived for port 4.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    void port_DataReceived4(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
    {
        if (comport4.comport.IsOpen == true)
        {
            bytesISR = comport4.comport.BytesToRead;
            comport4.comport.Read(bufferISR, MsgLengthISR, bytesISR);

            MsgLengthISR += bytesISR;
        }
        CntRecISR = 0;
    }

    /// <summary>
    /// Same as port_DataReceived for port 5.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    void port_DataReceived5(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
    {
        if (comport5.comport.IsOpen == true)
        {
            bytesISR = comport5.comport.BytesToRead;
            comport5.comport.Read(bufferISR, MsgLengthISR, bytesISR);

            MsgLengthISR += bytesISR;
        }
        CntRecISR = 0;
    }

    /// <summary>
    /// Opens port 2 at 19200 baud and sends RFV at once. Without a checksum the floor is always 0.
    /// A failed open is reported and nothing is sent.
    /// </summary>
    private void bOpen2_Click(object sender, EventArgs e)
    {

        {
            cmbPortName2.Text = PortName2;
            bClose2.Text = "Close Com";
            bOpen2.Text = "Com is Open";
            bOpen2.ForeColor = Color.BlueViolet;
            bClose2.ForeColor = Color.Black;

            comport2.comport.BaudRate = 19200;
            comport2.comport.PortName = PortName2;
            // Only Open is guarded. A failure returns before the send button is enabled, although
            // the button texts have already changed to open.
            try
            {
                comport2.comport.Open();
            }
            catch
            {
                MessageBox.Show("This Port does not exist or is already open");
                return;
            }

            bSend2.Enabled = true;
            bOpen2.Enabled = false;
            bClose2.Enabled = true;

         // The RFV reply is printed through the bOPENCOM branch of timerISR, set below.
         string command = "RFV";
            char[] commandChar = new char[128];
            command.CopyTo(0, commandChar, 0, command.Length);
            for (int i = 0; i < command.Length; instruction[i] = Convert.ToByte(commandChar[i]), i++) ;

            // The length is fixed at 3, the length of "RFV"; MsgLength is not used.
            if (cbChecksum.Checked == true)
                comport2.sendMsgconCS(instruction, 3, Byte.Parse(cmbDeviceID2.Text), Byte.Parse(cmbFloor2.Text));
            else
            comport2.sendMsg(instruction, 3, Byte.Parse(cmbDeviceID2.Text), 0);

            // Resets the shared busy state and stops the port 1 sequence timers, the same as
            // opening port 1 does.
            recOK = true;
            lastClicked = (int)BClicked.bOPENCOM;
            timerBatchMode.Enabled = false;
            timerPollCom.Enabled = false;
            timerSimpleReply.Enabled = false;

        }
    }

    /// <summary>
    /// Same as bOpen2_Click for port 3 and its tab's controls.
    /// </summary>
    private void bOpen3_Click(object sender, EventArgs e)
    {

        {
            cmbPortName3.Text = PortName3;
            bClose3.Text = "Close Com";
            bOpen3.Text = "Com is Open";
            bOpen3.ForeColor = Color.BlueViolet;
            bClose3.ForeColor = Color.Black;

            comport3.comport.BaudRate = 19200;
            comport3.comport.PortName = PortName3;
            try
            {
                comport3.comport.Open();
            }
            catch
            {
                MessageBox.Show("This Port does not exist or is already open");
                return;
            }

            bSend3.Enabled = true;
           
            bOpen3.Enabled = false;
            bClose3.Enabled = true;

            string command = "RFV";
            char[] commandChar = new char[128];
            command.CopyTo(0, commandChar, 0, command.Length);
            for (int i = 0; i < command.Length; instruction[i] = Convert.ToByte(commandChar[i]), i++) ;

            if(cbChecksum.Checked==true)
            comport3.sendMsgconCS(instruction, 3, Byte.Parse(cmbDeviceID3.Text), Byte.Parse(cmbFloor3.Text));
            else
                comport3.sendMsg(instruction, 3, Byte.Parse(cmbDeviceID3.Text), 0);

            recOK = true;
            lastClicked = (int)BClicked.bOPENCOM;
            timerBatchMode.Enabled = false;
            timerPollCom.Enabled = false;
            timerSimpleReply.Enabled = false;

        }
    }

    /// <summary>
    /// Same as bOpen2_Click for port 4 and its tab's controls.
    /// </summary>
    private void bOpen4_Click(object sender, EventArgs e)
    {

        {
            cmbPortName4.Text = PortName4;
            bClose4.Text = "Close Com";
            bOpen4.Text = "Com is Open";
            bOpen4.ForeColor = Color.BlueViolet;
            bClose4.ForeColor = Color.Black;

            comport4.comport.BaudRate = 19200;
            comport4.comport.PortName = PortName4;
            try
            {
                comport4.comport.Open();
            }
            catch
            {
                MessageBox.Show("This Port does not exist or is already open");
                return;
            }

            bSend4.Enabled = true;
           
            bOpen4.Enabled = false;
            bClose4.Enabled = true;

             string command = "RFV";
            char[] commandChar = new char[128];
            command.CopyTo(0, commandChar, 0, command.Length);
            for (int i = 0; i < command.Length; instruction[i] = Convert.ToByte(commandChar[i]), i++) ;

            if (cbChecksum.Checked == true)
                comport4.sendMsgconCS(instruction, 3, Byte.Parse(cmbDeviceID4.Text), Byte.Parse(cmbFloor4.Text));
            else
            comport4.sendMsg(instruction, 3, Byte.Parse(cmbDeviceID4.Text), 0);

            recOK = true;
            lastClicked = (int)BClicked.bOPENCOM;
            timerBatchMode.Enabled = false;
            timerPollCom.Enabled = false;
            timerSimpleReply.Enabled = false;

        }
    }

    /// <summary>
    /// Same as bOpen2_Click for port 5 and its tab's controls.
    /// </summary>
    private void bOpen5_Click(object sender, EventArgs e)
    {

        {
            cmbPortName5.Text = PortName5;
            bClose5.Text = "Close Com";
            bOpen5.Text = "Com is Open";
            bOpen5.ForeColor = Color.BlueViolet;
            bClose5.ForeColor = Color.Black;

            comport5.comport.BaudRate = 19200;
            comport5.comport.PortName = PortName5;
            try
            {
                comport5.comport.Open();
            }
            catch
            {
                MessageBox.Show("This Port does not exist or is already open");
                return;
            }

            bSend5.Enabled = true;
          
            bOpen5.Enabled = false;
            bClose5.Enabled = true;

               string command = "RFV";
            char[] commandChar = new char[128];
            command.CopyTo(0, commandChar, 0, command.Length);
            for (int i = 0; i < command.Length; instruction[i] = Convert.ToByte(commandChar[i]), i++) ;

            if (cbChecksum.Checked == true)
                comport5.sendMsgconCS(instruction, 3, Byte.Parse(cmbDeviceID5.Text), Byte.Parse(cmbFloor5.Text));
            else
            comport5.sendMsg(instruction, 3, Byte.Parse(cmbDeviceID5.Text), 0);

            recOK = true;
            lastClicked = (int)BClicked.bOPENCOM;
            timerBatchMode.Enabled = false;
            timerPollCom.Enabled = false;
            timerSimpleReply.Enabled = false;
        }
    }

    /// <summary>
    /// Same as port 1's list handler, but for tab 2 and PortName2.
    /// </summary>
    private void cmbPortName2_SelectedIndexChanged(object sender, EventArgs e)
    {
        {
            PortName2 = this.cmbPortName2.Text;     // the choice, before Clear resets the selection
            cmbPortName2.Items.Clear();
            foreach (string s in this.comport2.GetPortNames())
                this.cmbPortName2.Items.Add(s);
            cmbPortName2.FormatString.IsNormalized();
        }
    }

    /// <summary>
    /// Same as port 1's list handler for tab 3 and PortName3.
    /// </summary>
    private void cmbPortName3_SelectedIndexChanged(object sender, EventArgs e)
    {
        {
            PortName3 = this.cmbPortName3.Text;     // the choice, before Clear resets the selection
            cmbPortName3.Items.Clear();
            foreach (string s in this.comport3.GetPortNames())
                this.cmbPortName3.Items.Add(s);
            cmbPortName3.FormatString.IsNormalized();
        }
    }

    /// <summary>
    /// Same as port 1's list handler for tab 4 and PortName4.
    /// </summary>
    private void cmbPortName4_SelectedIndexChanged(object sender, EventArgs e)
    {
        {
            PortName4 = this.cmbPortName4.Text;     // the choice, before Clear resets the selection
            cmbPortName4.Items.Clear();
            foreach (string s in this.comport4.GetPortNames())
                this.cmbPortName4.Items.Add(s);
            cmbPortName4.FormatString.IsNormalized();
        }
    }
    /// <summary>
    /// Same as port 1's list handler for tab 5 and PortName5.
    /// </summary>
    private void cmbPortName5_SelectedIndexChanged(object sender, EventArgs e)
    {
        {
            PortName5 = this.cmbPortName5.Text;     // the choice, before Clear resets the selection
            cmbPortName5.Items.Clear();
            foreach (string s in this.comport5.GetPortNames())
                this.cmbPortName5.Items.Add(s);
            cmbPortName5.FormatString.IsNormalized();
        }
    }
    /// <summary>
    /// Closes port 2 and disables its send button. The result of closeCom goes into the field that
    /// port 1 also uses.
    /// </summary>
    private void bClose2_Click(object sender, EventArgs e)
    {
        bClose2.Text = "Com is Closed";
        bOpen2.Text = "Open Com";
        bOpen2.ForeColor = Color.Black;
        bClose2.ForeColor = Color.BlueViolet;
        bSend2.Enabled = false;
        bOpen2.Enabled = true;
        bClose2.Enabled = false;

        ComportOpenClose = comport2.closeCom();
    }

    /// <summary>
    /// Same as bClose2_Click for port 3.
    /// </summary>
    private void bClose3_Click(object sender, EventArgs e)
    {
        bClose3.Text = "Com is Closed";
        bOpen3.Text = "Open Com";
        bOpen3.ForeColor = Color.Black;
        bClose3.ForeColor = Color.BlueViolet;
        bSend3.Enabled = false;
        bOpen3.Enabled = true;
        bClose3.Enabled = false;

        ComportOpenClose = comport3.closeCom();
    }

    /// <summary>
    /// Same as bClose2_Click for port 4.
    /// </summary>
    private void bClose4_Click(object sender, EventArgs e)
    {
        bClose4.Text = "Com is Closed";
        bOpen4.Text = "Open Com";
        bOpen4.ForeColor = Color.Black;
        bClose4.ForeColor = Color.BlueViolet;
      bSend4.Enabled = false;
        bOpen4.Enabled = true;
        bClose4.Enabled = false;

        ComportOpenClose = comport4.closeCom();
    }

    /// <summary>
    /// Same as bClose2_Click for port 5.
    /// </summary>
    private void bClose5_Click(object sender, EventArgs e)
    {
        bClose5.Text = "Com is Closed";
        bOpen5.Text = "Open Com";
        bOpen5.ForeColor = Color.Black;
        bClose5.ForeColor = Color.BlueViolet;
        bSend5.Enabled = false;
        bOpen5.Enabled = true;
        bClose5.Enabled = false;

        ComportOpenClose = comport5.closeCom();
    }

    /// <summary>
    /// Sends tBSend2's text once on port 2 with tab 2's device ID and floor. The reply goes to
    /// timerISR's default branch, and nothing is written to the log file at send time. The colour
    /// set at the end applies to the whole log window: dark red for port 2, then gold, dark green
    /// and dark violet for ports 3 to 5.
    /// </summary>
    private void bSend2_Click(object sender, EventArgs e)
    {
        if (recOK == false)
        {
            MessageBox.Show("I am busy");
        }
        else
        {
            lastClicked = (int)BClicked.bSEND;

            {
                string command = tBSend2.Text;
                char[] commandChar = new char[128];

                MsgLength = Convert.ToByte(command.Length);

                command.CopyTo(0, commandChar, 0, command.Length);
                for (int i = 0; i < command.Length; instruction[i] = Convert.ToByte(commandChar[i]), logWindow.Text += commandChar[i], i++) ;
                if (cbChecksum.Checked == true)
                {
                    logWindow.Text += " --> ";
                    comport2.sendMsgconCS(instruction, MsgLength, Byte.Parse(cmbDeviceID2.Text), Byte.Parse(cmbFloor2.Text));
                }
                else
                {
                    logWindow.Text += " --> ";
                    comport2.sendMsg(instruction, MsgLength, Byte.Parse(cmbDeviceID2.Text), Byte.Parse(cmbFloor2.Text));
                }
                logWindow.ForeColor = System.Drawing.Color.DarkRed;
            }
        }
    }

    /// <summary>
    /// Same as bSend2_Click for port 3.
    /// </summary>
    private void bSend3_Click(object sender, EventArgs e)
    {
        if (recOK == false)
        {
            MessageBox.Show("I am busy");
        }
        else
        {
            lastClicked = (int)BClicked.bSEND;

            {
                string command = tBSend3.Text;
                char[] commandChar = new char[128];

                MsgLength = Convert.ToByte(command.Length);

                command.CopyTo(0, commandChar, 0, command.Length);
                for (int i = 0; i < command.Length; instruction[i] = Convert.ToByte(commandChar[i]), logWindow.Text += commandChar[i], i++) ;
                if (cbChecksum.Checked == true)
                {
                    logWindow.Text += " --> ";
                    comport3.sendMsgconCS(instruction, MsgLength, Byte.Parse(cmbDeviceID3.Text), Byte.Parse(cmbFloor3.Text));
                }
                else
                {
                    logWindow.Text += " --> ";
                    comport3.sendMsg(instruction, MsgLength, Byte.Parse(cmbDeviceID3.Text), Byte.Parse(cmbFloor3.Text));
                }
                logWindow.ForeColor = System.Drawing.Color.Gold;
            }
        }
    }

    /// <summary>
    /// Same as bSend2_Click for port 4.
    /// </summary>
    private void bSend4_Click(object sender, EventArgs e)
    {
        if (recOK == false)
        {
            MessageBox.Show("I am busy");
        }
        else
        {
            lastClicked = (int)BClicked.bSEND;

            {
                string command = tBSend4.Text;
                char[] commandChar = new char[128];

                MsgLength = Convert.ToByte(command.Length);

                command.CopyTo(0, commandChar, 0, command.Length);
                for (int i = 0; i < command.Length; instruction[i] = Convert.ToByte(commandChar[i]), logWindow.Text += commandChar[i], i++) ;
                if (cbChecksum.Checked == true)
                {
                    logWindow.Text += " --> ";
                    comport4.sendMsgconCS(instruction, MsgLength, Byte.Parse(cmbDeviceID4.Text), Byte.Parse(cmbFloor4.Text));
                }
                else
                {
                    logWindow.Text += " --> ";
                    comport4.sendMsg(instruction, MsgLength, Byte.Parse(cmbDeviceID4.Text), Byte.Parse(cmbFloor4.Text));
                }
                logWindow.ForeColor = System.Drawing.Color.DarkGreen;
            }
        }
    }

    /// <summary>
    /// Same as bSend2_Click for port 5.
    /// </summary>
    private void bSend5_Click(object sender, EventArgs e)
    {
        if (recOK == false)
        {
            MessageBox.Show("I am busy");
        }
        else
        {
            lastClicked = (int)BClicked.bSEND;

            {
                string command = tBSend5.Text;
                char[] commandChar = new char[128];

                MsgLength = Convert.ToByte(command.Length);

                command.CopyTo(0, commandChar, 0, command.Length);
                for (int i = 0; i < command.Length; instruction[i] = Convert.ToByte(commandChar[i]), logWindow.Text += commandChar[i], i++) ;
                if (cbChecksum.Checked == true)
                {
                    logWindow.Text += " --> ";
                    comport5.sendMsgconCS(instruction, MsgLength, Byte.Parse(cmbDeviceID5.Text), Byte.Parse(cmbFloor5.Text));
                }
                else
                {
                    logWindow.Text += " --> ";
                    comport5.sendMsg(instruction, MsgLength, Byte.Parse(cmbDeviceID5.Text), Byte.Parse(cmbFloor5.Text));
                }
                logWindow.ForeColor = System.Drawing.Color.DarkViolet;
            }
        }
    }

    /// <summary>
    /// Prepares a port scan. It creates empty scan entries, copies the port names, and hands the
    /// buffer from timerISR to timerComPortScan, because timerISR would otherwise consume and reset
    /// the replies the scan waits for.
    /// </summary>
    private void bInitComPorts_Click(object sender, EventArgs e)
    {
        byte a=0;
        MyIncShakers[] newTabs = new MyIncShakers[5];
        for(a=0;a<5;a++)
        {
            newTabs[a] = new MyIncShakers();
        }
        // a is 5 after the loop above; the port names start at index 0.
        a = 0;
        // The byte counter allows at most 255 names, and serialPortNames holds 128, so a longer
        // list would throw here.
        foreach (string s in comport2.GetPortNames())
        {
            serialPortNames[a] = s;
            a++;
        }
        nrOfSerialPorts = a;
        for (a = 0; a < 5; a++)
        {
            IncTabs[a] = newTabs[a];
        }
        this.timerComPortScan.Enabled = true;
        this.timerISR.Enabled = false;

        // comport2 serves as the probe port for every name in the list, at the same 19200 baud the
        // open buttons use.
        comport2.comport.BaudRate = 19200;
       
        ComPortScanState = timeoutScanCnt = nrOfMasterInc = floorScan = 0;
    }

    /// <summary>
    /// Scan state machine behind bInitComPorts, every 10 ms: opens each listed port with comport2,
    /// asks floors 0 to 5 with RFV (device ID of the first tab) and keeps each floor that answers
    /// "Msg OK". States: 0 start, 1 open the next port, 2 send, 3 wait for the reply, 4 close the
    /// port, 5 report and hand back to timerISR.
    /// </summary>
    private void timerComPortScan_Tick(object sender, EventArgs e)
    {
        switch (ComPortScanState)
        {
            case 0:
                portScan = 0;
                ComPortScanState = 1;
                break;
            case 1:
                if (portScan >= nrOfSerialPorts || nrOfMasterInc >= 5)
                {
                    ComPortScanState = 5;
                    break;
                }
                try
                {
                    // If tab 2 holds comport2 open, setting PortName throws inside this try, so
                    // every port is skipped.
                    comport2.comport.PortName = serialPortNames[portScan];
                    comport2.comport.Open();
                }
                catch
                {
                    portScan++;             // cannot be opened: skip it
                    break;
                }
                floorScan = 0;
                ComPortScanState = 2;
                break;
            case 2:
                string command = "RFV";
                char[] commandChar = new char[128];
                command.CopyTo(0, commandChar, 0, command.Length);
                for (int i = 0; i < command.Length; instruction[i] = Convert.ToByte(commandChar[i]), i++) ;
                // The buffer is emptied before sending, so the reply starts at index 0 and the
                // scan below can start at index 1.
                bytesISR = MsgLengthISR = 0;
                timeoutScanCnt = 0;
                ComPortScanState = 3;
                // Each probe uses tab 1's device ID and the floor being scanned, 0 to 5.
                if (cbChecksum.Checked == true)
                    comport2.sendMsgconCS(instruction, (byte)command.Length, Byte.Parse(cmbDeviceID.Text), floorScan);
                else
                    comport2.sendMsg(instruction, (byte)command.Length, Byte.Parse(cmbDeviceID.Text), floorScan);
                break;
            case 3:
                // The reply is complete at byte 96; the byte before it is the status.
                for (int i = 1; i < MsgLengthISR && i < 1024; i++)
                {
                    if (bufferISR[i] == 96)
                    {
                        // A space is the success status, the same one errorHandler reports as "Msg
                        // OK"; the text between byte 1 and the status byte is kept. With the
                        // marker at index 8, bytes 1 to 6 are kept.
                        if (bufferISR[i - 1] == ' ')
                        {
                            string answer = "";
                            for (int k = 1; k < i - 1; answer += (char)bufferISR[k], k++) ;
                            IncTabs[nrOfMasterInc].SerialNumber[floorScan] = answer;
                            IncTabs[nrOfMasterInc].NrOfFloors++;
                        }
                        // Any reply, good or bad, moves on to the next floor; after floor 5, the
                        // state goes to 4.
                        floorScan++;
                        ComPortScanState = (byte)(floorScan < 6 ? 2 : 4);
                        return;
                    }
                }
                // about 300 ms without a reply: nothing answers on this port
                if (timeoutScanCnt++ > 30)
                    ComPortScanState = 4;
                break;
            case 4:
                comport2.closeCom();
                // An entry with no answering floor is kept at the same index and reused for the
                // next port.
                if (IncTabs[nrOfMasterInc].NrOfFloors > 0)
                {
                    IncTabs[nrOfMasterInc].PortName = serialPortNames[portScan];
                    IncTabs[nrOfMasterInc].DeviceID = Byte.Parse(cmbDeviceID.Text);
                    nrOfMasterInc++;
                }
                portScan++;
                ComPortScanState = 1;
                break;
            // State 5 logs each port found and copies its name and device ID to the matching tab's
            // boxes and PortName field. It then clears the buffer and hands reading back to
            // timerISR.
            default:
                ComboBox[] portNameBoxes = { cmbPortName, cmbPortName2, cmbPortName3, cmbPortName4, cmbPortName5 };
                ComboBox[] deviceIDBoxes = { cmbDeviceID, cmbDeviceID2, cmbDeviceID3, cmbDeviceID4, cmbDeviceID5 };
                if (nrOfMasterInc == 0)
                    logWindow.Text += "No Incubator Shaker found\n";
                for (int a = 0; a < nrOfMasterInc; a++)
                {
                    logWindow.Text += IncTabs[a].PortName + ": Device ID " + IncTabs[a].DeviceID + ", " + IncTabs[a].NrOfFloors + " floor(s)";
                    for (int floor = 0; floor < 6; floor++)
                        if (IncTabs[a].SerialNumber[floor] != null)
                            logWindow.Text += ", T0" + floor + ": " + IncTabs[a].SerialNumber[floor];
                    logWindow.Text += "\n";
                    portNameBoxes[a].Text = IncTabs[a].PortName;
                    deviceIDBoxes[a].Text = IncTabs[a].DeviceID.ToString();
                }
                if (nrOfMasterInc > 0) PortName = IncTabs[0].PortName;
                if (nrOfMasterInc > 1) PortName2 = IncTabs[1].PortName;
                if (nrOfMasterInc > 2) PortName3 = IncTabs[2].PortName;
                if (nrOfMasterInc > 3) PortName4 = IncTabs[3].PortName;
                if (nrOfMasterInc > 4) PortName5 = IncTabs[4].PortName;
                bytesISR = MsgLengthISR = 0;
                this.timerComPortScan.Enabled = false;
                this.timerISR.Enabled = true;
                break;
        }
    }

    /// <summary>
    /// Moves focus to the port 1 send button once, then turns itself off.
    /// </summary>
    private void timerSendEnable_Tick(object sender, EventArgs e)
    {
        bDllRFV.Focus();
        timerSendEnable.Enabled = false;
    }

    /// <summary>
    /// Attached in InitializeComponent; the setup work happens in the constructor.
    /// </summary>
    private void FormUSBdll_Load(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Does nothing on change; timerISR reads cbHex.Checked itself when it prints a reply.
    /// </summary>
    private void cbHex_CheckedChanged(object sender, EventArgs e)
    {

    }

    /// <summary>
    /// Switches the reply reading between timerISR and timerLichtSchrTest. Both consume and reset
    /// bufferISR, so exactly one of them is enabled at a time. The test timer uses the default 100
    /// ms interval.
    /// </summary>
    private void bLichtSchranke_Click(object sender, EventArgs e)
    {
        if(timerLichtSchrTest.Enabled==false)
        {
            bLichtSchranke.Text = "Stop Lichtschranken Test";
            timerLichtSchrTest.Enabled = true;
            timerISR.Enabled = false;
           
        }
        else
        {
            bLichtSchranke.Text = "Start Lichtschranken Test";
            timerLichtSchrTest.Enabled = false;
            timerISR.Enabled = true;
        }
    }

    /// <summary>
    /// Takes the place of timerISR during the test: it does the same stale-data drop and marker
    /// scan, then shows the reply as an image and a coloured button. When nothing has arrived, it
    /// sends RLR on port 1 instead.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    private void timerLichtSchrTest_Tick(object sender, EventArgs e)
    {
        bool AllOkFlag = false;

        if (CntRecISR++ > 20)
        {
            MsgLengthISR = bytesISR = CntRecISR = 0;
        }
        int bytesToProcess = MsgLengthISR - bytesISR;
        if (bytesToProcess > 1024 || bytesToProcess < 0)
            bytesToProcess = 0;

            for (int i = bytesToProcess; i < MsgLengthISR; ++i)
            {
                if (i > 0 && i < 1024)
                {
                    if (bufferISR[i] == 96)
                    {
                        recOK = true;
                        errorHandler((char)bufferISR[i - 1]);
                        timeoutCnt = 0;
                        AllOkFlag = true;
                    }
                }
            }
        if (AllOkFlag == true)
        {
            timerLichtSchrTest.Enabled = false;
            string returnStr = "";

            for (int i = 1; i < MsgLengthISR - 3; returnStr += (char)bufferISR[i], i++) ;
            // Any '1' anywhere in the reply text shows Nichts_2 with a red "-"; otherwise it shows
            // Nichts_1 with a green "+".
            if (returnStr.Contains("1"))
            {
                pictureBox1.Image = Properties.Resources.Nichts_2;
                bLSShow.BackColor = Color.Red;
                bLSShow.Text = "-";
            }
            else
            {
                pictureBox1.Image = Properties.Resources.Nichts_1;
                bLSShow.BackColor = Color.Green;
                bLSShow.Text = "+";
            }
            // The buffer is emptied, so the next tick finds MsgLengthISR 0 and sends the next RLR.
            bytesISR = MsgLengthISR = 0;
            timerLichtSchrTest.Enabled = true; 

        }
        else
        {
            // RLR goes out only while the buffer is empty. Once bytes are pending, the tick waits
            // for the marker, or for the 20-tick drop that empties the buffer.
            if (MsgLengthISR == 0)
            {
                string command = "RLR";
                // Sized to the command's length, unlike the fixed 128-char arrays in the other
                // senders.
                char[] commandChar = new char[command.Length];
                command.CopyTo(0, commandChar, 0, command.Length);
                for (int i = 0; i < command.Length; instruction[i] = Convert.ToByte(commandChar[i]), i++) ;

                if (cbChecksum.Checked == true)
                    comport.sendMsgconCS(instruction, (byte)command.Length, Byte.Parse(cmbDeviceID.Text), Byte.Parse(cmbFloor.Text));
                else
                    comport.sendMsg(instruction, (byte)command.Length, Byte.Parse(cmbDeviceID.Text), Byte.Parse(cmbFloor.Text));
            }
        }
    }

    
    }
}
