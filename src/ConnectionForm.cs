/*
 * Runs the connection page over state held by the main window. The port-kind box and the Refresh
 * button rebuild the board list through RefreshDeviceNameInList. That method stores the names in
 * s_DeviceName and the chosen position in _currentDeviceIndex, which Connect and the other pages
 * then use. Connect asks the shared device manager to open that index and prints the result.
 * DumpToOutput and RefreshDeviceNameInList can be called from any thread, because each one
 * re-posts itself to the control's thread.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine;

namespace BrariDex
{
    /// <summary>
    /// Connection page: picks the port kind (index 0 USB, 1 Serial) and a listed board, connects
    /// to it and shows what it answers. The other pages and the updater read the selection here.
    /// </summary>
    public class ConnectionForm : System.Windows.Forms.Form
    {
        private Flex.TransparentLabel transparentLabel1;
        private Flex.TransparentLabel transparentLabel2;
        private Flex.TransparentLabel transparentLabel3;
        public System.Windows.Forms.ComboBox cb_debug_port;
        public System.Windows.Forms.ComboBox cb_DeviceName;
        private System.Windows.Forms.Button bt_refresh;
        private System.Windows.Forms.Button bt_connect;
        private System.Windows.Forms.RichTextBox richtextbox_output;

        /// <summary>
        /// The main window that built this page. It owns the device manager, the name list and the
        /// selected index, which this page reads and rewrites.
        /// </summary>
        private TinyConfiguaration tinyconfiguaration;

        /// <summary>
        /// The Wow6432Node branch is where Windows puts the keys of 32-bit installs on a 64-bit
        /// system. GetCurrentFirmwareInSDK picks between the two paths with
        /// Environment.Is64BitOperatingSystem.
        /// </summary>
        private const string SDK_RegisterPath_64 = @"SOFTWARE\Wow6432Node\Microsoft\.NETMicroFramework\v4.2\AssemblyFoldersEx\RENVABEX Premium NETMF v4.2 SDK";
        private const string SDK_RegisterPath_32 = @"SOFTWARE\Microsoft\.NETMicroFramework\v4.2\AssemblyFoldersEx\RENVABEX Premium NETMF v4.2 SDK";

        public ConnectionForm(TinyConfiguaration tinycfg)
        {
            tinyconfiguaration = tinycfg;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.transparentLabel1 = new Flex.TransparentLabel();
            this.transparentLabel2 = new Flex.TransparentLabel();
            this.transparentLabel3 = new Flex.TransparentLabel();
            this.cb_debug_port = new System.Windows.Forms.ComboBox();
            this.cb_DeviceName = new System.Windows.Forms.ComboBox();
            this.bt_refresh = new System.Windows.Forms.Button();
            this.bt_connect = new System.Windows.Forms.Button();
            this.richtextbox_output = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel1.Location = new System.Drawing.Point(238, 12);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(292, 24);
            this.transparentLabel1.Text = "Connection";
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.ForeColor = System.Drawing.Color.White;
            this.transparentLabel2.Location = new System.Drawing.Point(12, 55);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(120, 14);
            this.transparentLabel2.Text = "Port:";
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.ForeColor = System.Drawing.Color.White;
            this.transparentLabel3.Location = new System.Drawing.Point(140, 55);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(200, 14);
            this.transparentLabel3.Text = "Device:";
            // 
            // cb_debug_port
            // 
            this.cb_debug_port.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_debug_port.Items.AddRange(new object[] { "USB", "Serial" });
            this.cb_debug_port.Location = new System.Drawing.Point(12, 75);
            this.cb_debug_port.Name = "cb_debug_port";
            this.cb_debug_port.Size = new System.Drawing.Size(120, 21);
            this.cb_debug_port.TabIndex = 0;
            this.cb_debug_port.SelectedIndexChanged += new System.EventHandler(this.cb_debug_port_SelectedIndexChanged);
            // 
            // cb_DeviceName
            // 
            this.cb_DeviceName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_DeviceName.Location = new System.Drawing.Point(140, 75);
            this.cb_DeviceName.Name = "cb_DeviceName";
            this.cb_DeviceName.Size = new System.Drawing.Size(250, 21);
            this.cb_DeviceName.TabIndex = 1;
            this.cb_DeviceName.SelectedIndexChanged += new System.EventHandler(this.cb_DeviceName_SelectedIndexChanged);
            // 
            // bt_refresh
            // 
            this.bt_refresh.Location = new System.Drawing.Point(398, 74);
            this.bt_refresh.Name = "bt_refresh";
            this.bt_refresh.Size = new System.Drawing.Size(100, 23);
            this.bt_refresh.TabIndex = 2;
            this.bt_refresh.Text = "&Refresh";
            this.bt_refresh.UseVisualStyleBackColor = true;
            this.bt_refresh.Click += new System.EventHandler(this.bt_refresh_Click);
            // 
            // bt_connect
            // 
            this.bt_connect.Location = new System.Drawing.Point(506, 74);
            this.bt_connect.Name = "bt_connect";
            this.bt_connect.Size = new System.Drawing.Size(100, 23);
            this.bt_connect.TabIndex = 3;
            this.bt_connect.Text = "&Connect";
            this.bt_connect.UseVisualStyleBackColor = true;
            this.bt_connect.Click += new System.EventHandler(this.bt_connect_Click);
            // 
            // richtextbox_output
            // 
            this.richtextbox_output.Location = new System.Drawing.Point(12, 110);
            this.richtextbox_output.Name = "richtextbox_output";
            this.richtextbox_output.ReadOnly = true;
            this.richtextbox_output.Size = new System.Drawing.Size(600, 254);
            this.richtextbox_output.TabIndex = 4;
            this.richtextbox_output.Text = "";
            // 
            // ConnectionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::BrariDex.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.richtextbox_output);
            this.Controls.Add(this.bt_connect);
            this.Controls.Add(this.bt_refresh);
            this.Controls.Add(this.cb_DeviceName);
            this.Controls.Add(this.cb_debug_port);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.transparentLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectionForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ConnectionForm";
            this.Load += new System.EventHandler(this.ConnectionForm_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Selecting USB fills the device list for the first time.
        /// </summary>
        private void ConnectionForm_Load(object sender, EventArgs e)
        {
            // Setting the index raises SelectedIndexChanged, so the first list fill goes through
            // cb_debug_port_SelectedIndexChanged, which also drops any open device.
            cb_debug_port.SelectedIndex = 0;
        }

        private void cb_debug_port_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Changing the port kind drops the open device and the transport type, so no
            // connection from the previous kind outlives the switch. The list that follows is
            // filled silently.
            DisconnectAllDevice();
            RefreshDeviceNameInList(false);
        }

        private void cb_DeviceName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This index addresses s_DeviceName, which RefreshDeviceNameInList fills in the same
            // order as the box's items. It is -1 when the box has no selection.
            tinyconfiguaration._currentDeviceIndex = cb_DeviceName.SelectedIndex;
        }

        private void bt_refresh_Click(object sender, EventArgs e)
        {
            // Unlike the automatic refreshes, this one reports the count, for example "Found 2
            // device(s).".
            RefreshDeviceNameInList(true);
        }

        private void bt_connect_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // Cleared before the blocking connect, so a device-change message handled by the main
            // window does not rebuild the list while the connection opens.
            tinyconfiguaration.active_usb_event = false;
            ProgressForm progress = new ProgressForm(tinyconfiguaration);
            progress.Show(tinyconfiguaration);
            // ConnectToDevice blocks this thread, so Update paints the progress window now;
            // otherwise it would stay blank until the connect returns.
            progress.Update();
            // On success the device manager keeps the opened device in _mfdevice, which is read
            // below.
            bool connected = tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex);
            progress.Close();
            if (connected)
            {
                MFDevice dev = tinyconfiguaration._deviceManager._mfdevice;
                DumpToOutput("Connected to " + tinyconfiguaration.s_DeviceName[tinyconfiguaration._currentDeviceIndex], true, Color.Blue);
                // A board held in TinyBooter has no firmware version to show, only its booter's.
                Version version = dev.MFDeviceInfo.SolutionBuildVersion;
                if (version != null)
                    DumpToOutput("Firmware version: " + version, true, Color.Black);
                else
                    DumpToOutput("TinyBooter version: " + dev.GetOemMonitorInfo().Version, true, Color.Black);
            }
            tinyconfiguaration.active_usb_event = true;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Lets Invoke call DumpToOutput again on the text box's thread with the same three
        /// arguments.
        /// </summary>
        private delegate void DumpText(string text, bool newLine, Color color);

        public void DumpToOutput(string text, bool newLine, Color color)
        {
            if (richtextbox_output.InvokeRequired)
            {
                // Invoke waits until the call has run on the UI thread, so text from worker
                // threads stays in the order it was sent.
                richtextbox_output.Invoke(new DumpText(DumpToOutput), text, newLine, color);
                return;
            }
            // A separator goes only between entries, so the box never starts with an empty line.
            if (newLine && richtextbox_output.TextLength > 0) richtextbox_output.AppendText("\n");
            // Putting an empty selection at the end makes SelectionColor apply only to the text
            // appended next. Earlier lines keep their colours.
            richtextbox_output.SelectionStart = richtextbox_output.TextLength;
            richtextbox_output.SelectionLength = 0;
            richtextbox_output.SelectionColor = color;
            richtextbox_output.AppendText(text);
            richtextbox_output.ScrollToCaret();
        }

        /// <summary>
        /// Delegate that Invoke uses to run RefreshDeviceNameInList again on the combo box's
        /// thread.
        /// </summary>
        private delegate void RefreshList(bool showResult);

        /// <summary>
        /// Lists the boards on the selected port kind. The selected board stays selected while it
        /// is listed; otherwise the first one is, or none when the list is empty.
        /// </summary>
        public void RefreshDeviceNameInList(bool showResult)
        {
            if (cb_DeviceName.InvokeRequired)
            {
                cb_DeviceName.Invoke(new RefreshList(RefreshDeviceNameInList), showResult);
                return;
            }
            // The old choice is kept by its text, not its position, because the new list may be in
            // another order. If "COM3" was item 1 and is now item 0, FindStringExact returns 0.
            string selected = cb_DeviceName.Text;
            // The shared array is replaced before the items are rebuilt, so each combo index still
            // points at the same name in s_DeviceName.
            tinyconfiguaration.s_DeviceName = tinyconfiguaration._deviceManager.GetDeviceName();
            cb_DeviceName.Items.Clear();
            if (tinyconfiguaration.s_DeviceName != null)
                cb_DeviceName.Items.AddRange(tinyconfiguaration.s_DeviceName);
            int index = cb_DeviceName.FindStringExact(selected);
            if (index < 0 && cb_DeviceName.Items.Count > 0) index = 0;
            // An index of -1 clears the selection. Setting the index raises the change handler
            // only when the index really changes, so the next line stores it in every case.
            cb_DeviceName.SelectedIndex = index;
            tinyconfiguaration._currentDeviceIndex = index;
            if (showResult)
                DumpToOutput("Found " + cb_DeviceName.Items.Count + " device(s).", true, Color.Black);
        }

        public void DisconnectCurrentDevice()
        {
            DisconnectCurrentDevice(false);
        }

        public void DisconnectCurrentDevice(bool showResult)
        {
            // The device is disposed and set to null, so a second call does nothing to it. The
            // Engine is cleared in every case.
            if (tinyconfiguaration._deviceManager._mfdevice != null)
            {
                tinyconfiguaration._deviceManager._mfdevice.Dispose();
                tinyconfiguaration._deviceManager._mfdevice = null;
                if (showResult) DumpToOutput("Disconnected.", true, Color.Black);
            }
            tinyconfiguaration._deviceManager.Engine = null;
        }

        public void DisconnectAllDevice()
        {
            DisconnectCurrentDevice(false);
            // Also forgets the transport type, so the next list or connect chooses it again; the
            // port-kind change handler relies on this.
            tinyconfiguaration._deviceManager._currentTransportType = null;
        }

        public void DisConnectAndRunCLR()
        {
            // The device manager disconnects and lets the board run its runtime, then the Engine
            // reference is dropped here.
            tinyconfiguaration._deviceManager.DisConnectAndRunCLR();
            tinyconfiguaration._deviceManager.Engine = null;
        }

        /// <summary>
        /// The selected board's name after the first underscore, so "G120_Board1" gives "Board1"
        /// and a serial port name is returned whole. Null with no board selected.
        /// </summary>
        public string GetFriendlyName()
        {
            int index = tinyconfiguaration._currentDeviceIndex;
            // Guards against an empty selection and against an index left over from a list that
            // has since shrunk.
            if (tinyconfiguaration.s_DeviceName == null || index < 0 || index >= tinyconfiguaration.s_DeviceName.Length)
                return null;
            string name = tinyconfiguaration.s_DeviceName[index];
            // When there is no underscore, IndexOf returns -1 and Substring(0) keeps the whole
            // name.
            return name.Substring(name.IndexOf('_') + 1);
        }

        /// <summary>
        /// The firmware version the installed SDK ships, the second value of its registry key (the
        /// first is its folder); "" without an SDK.
        /// </summary>
        public string GetCurrentFirmwareInSDK()
        {
            // Value position 1 is read, as the registry reader counts them; a missing key or value
            // gives null, which becomes "".
            string version = NETUtil.AccessRegister.FindRegisterValue(Environment.Is64BitOperatingSystem ? SDK_RegisterPath_64 : SDK_RegisterPath_32, 1);
            return version == null ? "" : version;
        }
    }
}
