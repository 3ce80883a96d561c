/*
 * Windows Forms panel that reads and writes a connected device's network settings for three
 * interfaces, one tab each: index 0 built-in Ethernet, 1 ENC28 Ethernet and 2 RS910 WiFi, the last
 * also carrying wireless settings. Each tab's Load button fills its fields from a
 * RENVABEX_NetworkConfiguration loaded for that index and enables the tab's Apply button. Apply
 * asks for confirmation, checks each field through the device manager, writes the values into the
 * configuration's m_cfg and MacAddress and saves, first reconnecting with ConnectToTinyBooter when
 * the engine reports a TinyCLR connection. The networkconfig and wirelessconfig fields are shared
 * by all tabs; an exception during a load or apply sets them to null, so the next load reconnects.
 * ShowNetworkConfigForm, run on activation or through RefreshNetworkConfigForm, shows all three
 * tabs for EMX, G120 or G400 device names and only the first, renamed Ethernet, for other names.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Net;
using BrariDex.Wireless_Configuration;

namespace BrariDex
{
    /// <summary>
    /// All device work goes through the TinyConfiguaration given to the constructor: its
    /// _deviceManager, _currentDeviceIndex, _connectionform and active_usb_event members.
    /// </summary>
    public class NetworkForm : System.Windows.Forms.Form
    {
        private const string NextWorkCondfig_Title = "Network Configuration";
        private System.Windows.Forms.TabControl network_tabControl;
        private System.Windows.Forms.TabPage tabpage0;
        private Flex.TransparentLabel transparentLabel1;
        private System.Windows.Forms.TextBox page0_tb_StaticIPAddress;
        private Flex.TransparentLabel transparentLabel2;
        private System.Windows.Forms.TextBox page0_tb_SubetMask;
        private Flex.TransparentLabel transparentLabel5;
        private System.Windows.Forms.CheckBox page0_chkbox_DHCP;
        private System.Windows.Forms.TextBox page0_tb_DSN1;
        private Flex.TransparentLabel transparentLabel7;
        private System.Windows.Forms.TextBox page0_tb_MacAddress;
        private Flex.TransparentLabel transparentLabel3;
        private Flex.TransparentLabel transparentLabel4;
        private System.Windows.Forms.TextBox page0_tb_DefaultGateway;
        private Flex.TransparentLabel txt_DSN1;
        private System.Windows.Forms.TextBox page0_tb_DSN2;
        private System.Windows.Forms.TabPage tabpage1;
        private System.Windows.Forms.TabPage tabpage2;
        private Flex.TransparentLabel transparentLabel6;
        private System.Windows.Forms.TextBox page1_tb_StaticIPAddress;
        private Flex.TransparentLabel transparentLabel9;
        private System.Windows.Forms.TextBox page1_tb_SubetMask;
        private Flex.TransparentLabel transparentLabel11;
        private System.Windows.Forms.CheckBox page1_chkbox_DHCP;
        private System.Windows.Forms.TextBox page1_tb_DSN1;
        private Flex.TransparentLabel transparentLabel12;
        private System.Windows.Forms.TextBox page1_tb_MacAddress;
        private Flex.TransparentLabel transparentLabel13;
        private Flex.TransparentLabel transparentLabel14;
        private System.Windows.Forms.TextBox page1_tb_DefaultGateway;
        private Flex.TransparentLabel transparentLabel15;
        private System.Windows.Forms.TextBox page1_tb_DSN2;
        private Flex.TransparentLabel transparentLabel16;
        private System.Windows.Forms.TextBox page2_tb_StaticIPAddress;
        private Flex.TransparentLabel transparentLabel17;
        private System.Windows.Forms.TextBox page2_tb_SubetMask;
        private Flex.TransparentLabel transparentLabel19;
        private System.Windows.Forms.CheckBox page2_chkbox_DHCP;
        private System.Windows.Forms.TextBox page2_tb_DSN1;
        private Flex.TransparentLabel transparentLabel20;
        private System.Windows.Forms.TextBox page2_tb_MacAddress;
        private Flex.TransparentLabel transparentLabel21;
        private Flex.TransparentLabel transparentLabel22;
        private System.Windows.Forms.TextBox page2_tb_DefaultGateway;
        private Flex.TransparentLabel transparentLabel23;
        private System.Windows.Forms.TextBox page2_tb_DSN2;
        private Flex.TransparentLabel transparentLabel24;
        /// <summary>
        /// Its SelectedIndex is copied as a number into the wireless Authentication value and set
        /// back from it on load, so the order of the designer items defines the stored values.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxAuthentication;
        private Flex.TransparentLabel transparentLabel25;
        /// <summary>
        /// Same index-as-value rule as the authentication box: the item position is what the
        /// wireless Encryption value holds.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxEncryption;
        private System.Windows.Forms.CheckBox checkBoxEncryptConfigData;
        private Flex.TransparentLabel transparentLabel26;
        private Flex.TransparentLabel transparentLabel27;
        private Flex.TransparentLabel transparentLabel28;
        private Flex.TransparentLabel transparentLabel29;
        private System.Windows.Forms.TextBox textBoxPassPhrase;
        /// <summary>
        /// Item index i stands for a NetworkKeyLength of 2^i × 8, so "64-bit" at index 0 is 8 and
        /// "2048-bit" at index 5 is 256, the label's bit count divided by 8.
        /// </summary>
        private System.Windows.Forms.ComboBox comboBoxNetKey;
        private System.Windows.Forms.TextBox textBoxNetworkKey;
        private System.Windows.Forms.TextBox textBoxSSID;
        /// <summary>
        /// Each Apply button is enabled only by a successful load of its own tab; an apply disables
        /// it once past validation, when isSaved stops it, or on an exception, and ResetDisplay
        /// disables all three.
        /// </summary>
        private System.Windows.Forms.Button bt_network_apply_page0;
        private System.Windows.Forms.Button bt_network_load_page0;
        private System.Windows.Forms.Button bt_network_apply_page1;
        private System.Windows.Forms.Button bt_network_load_page1;
        private System.Windows.Forms.Button bt_network_apply_page2;
        private System.Windows.Forms.Button bt_network_load_page2;

        /// <summary>
        /// Host object passed to the constructor; it is not null-checked anywhere in this class.
        /// </summary>
        private TinyConfiguaration tinyconfiguaration;
        /// <summary>
        /// One configuration object shared by all three tabs; currentNetworkIndex records which
        /// interface index it was last loaded for, which is why each apply compares it with its own
        /// tab's index before writing.
        /// </summary>
        private RENVABEX_NetworkConfiguration networkconfig;
        /// <summary>
        /// Filled only by the WiFi tab's load and apply; a load reuses it without reloading as long
        /// as it is not null.
        /// </summary>
        private RENVABEX_WirelessConfiguration wirelessconfig;
        /// <summary>
        /// Recomputed on every activation after the first; true when the connection form lists no
        /// device names or the current device's port is reported as a duplicate, and then the whole
        /// tab control is disabled.
        /// </summary>
        bool disable_function = false;
        private System.Windows.Forms.TabControl network_tabControl_backup;


        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Stores the host before InitializeComponent and subscribes the extra events after it,
        /// because network_tabControl exists only once InitializeComponent has run.
        /// </summary>
        public NetworkForm(TinyConfiguaration tinycfg)
        {
            tinyconfiguaration = tinycfg;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            this.Deactivate += new System.EventHandler(this.NetworkForm_Deactivate);
            this.network_tabControl.Selected += new TabControlEventHandler(network_tabControl_Selected);
            this.Activated += new EventHandler(NetworkForm_Activated);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds three tab pages: pages 0 and 1 share one layout of labels and boxes, page 2
        /// places the same network fields in a left column and the wireless fields in a right
        /// column. The authentication, encryption and key-length combo boxes get fixed item lists
        /// whose indexes are stored as numbers, so reordering those items changes what is read and
        /// written. The form itself is borderless, without a control box or taskbar entry, and
        /// placed manually at (180, 0).
        /// </summary>
        private void InitializeComponent()
        {
            this.network_tabControl = new System.Windows.Forms.TabControl();
            this.tabpage0 = new System.Windows.Forms.TabPage();
            this.bt_network_apply_page0 = new System.Windows.Forms.Button();
            this.bt_network_load_page0 = new System.Windows.Forms.Button();
            this.transparentLabel1 = new Flex.TransparentLabel();
            this.page0_tb_StaticIPAddress = new System.Windows.Forms.TextBox();
            this.transparentLabel2 = new Flex.TransparentLabel();
            this.page0_tb_SubetMask = new System.Windows.Forms.TextBox();
            this.transparentLabel5 = new Flex.TransparentLabel();
            this.page0_chkbox_DHCP = new System.Windows.Forms.CheckBox();
            this.page0_tb_DSN1 = new System.Windows.Forms.TextBox();
            this.transparentLabel7 = new Flex.TransparentLabel();
            this.page0_tb_MacAddress = new System.Windows.Forms.TextBox();
            this.transparentLabel3 = new Flex.TransparentLabel();
            this.transparentLabel4 = new Flex.TransparentLabel();
            this.page0_tb_DefaultGateway = new System.Windows.Forms.TextBox();
            this.txt_DSN1 = new Flex.TransparentLabel();
            this.page0_tb_DSN2 = new System.Windows.Forms.TextBox();
            this.tabpage1 = new System.Windows.Forms.TabPage();
            this.bt_network_apply_page1 = new System.Windows.Forms.Button();
            this.bt_network_load_page1 = new System.Windows.Forms.Button();
            this.page1_tb_StaticIPAddress = new System.Windows.Forms.TextBox();
            this.page1_tb_SubetMask = new System.Windows.Forms.TextBox();
            this.page1_chkbox_DHCP = new System.Windows.Forms.CheckBox();
            this.page1_tb_DSN1 = new System.Windows.Forms.TextBox();
            this.page1_tb_MacAddress = new System.Windows.Forms.TextBox();
            this.page1_tb_DefaultGateway = new System.Windows.Forms.TextBox();
            this.page1_tb_DSN2 = new System.Windows.Forms.TextBox();
            this.transparentLabel6 = new Flex.TransparentLabel();
            this.transparentLabel9 = new Flex.TransparentLabel();
            this.transparentLabel11 = new Flex.TransparentLabel();
            this.transparentLabel12 = new Flex.TransparentLabel();
            this.transparentLabel13 = new Flex.TransparentLabel();
            this.transparentLabel14 = new Flex.TransparentLabel();
            this.transparentLabel15 = new Flex.TransparentLabel();
            this.tabpage2 = new System.Windows.Forms.TabPage();
            this.bt_network_apply_page2 = new System.Windows.Forms.Button();
            this.bt_network_load_page2 = new System.Windows.Forms.Button();
            this.textBoxSSID = new System.Windows.Forms.TextBox();
            this.textBoxNetworkKey = new System.Windows.Forms.TextBox();
            this.comboBoxNetKey = new System.Windows.Forms.ComboBox();
            this.textBoxPassPhrase = new System.Windows.Forms.TextBox();
            this.checkBoxEncryptConfigData = new System.Windows.Forms.CheckBox();
            this.comboBoxEncryption = new System.Windows.Forms.ComboBox();
            this.comboBoxAuthentication = new System.Windows.Forms.ComboBox();
            this.page2_tb_StaticIPAddress = new System.Windows.Forms.TextBox();
            this.page2_tb_SubetMask = new System.Windows.Forms.TextBox();
            this.page2_chkbox_DHCP = new System.Windows.Forms.CheckBox();
            this.page2_tb_DSN1 = new System.Windows.Forms.TextBox();
            this.page2_tb_MacAddress = new System.Windows.Forms.TextBox();
            this.page2_tb_DefaultGateway = new System.Windows.Forms.TextBox();
            this.page2_tb_DSN2 = new System.Windows.Forms.TextBox();
            this.transparentLabel29 = new Flex.TransparentLabel();
            this.transparentLabel27 = new Flex.TransparentLabel();
            this.transparentLabel28 = new Flex.TransparentLabel();
            this.transparentLabel26 = new Flex.TransparentLabel();
            this.transparentLabel25 = new Flex.TransparentLabel();
            this.transparentLabel24 = new Flex.TransparentLabel();
            this.transparentLabel16 = new Flex.TransparentLabel();
            this.transparentLabel17 = new Flex.TransparentLabel();
            this.transparentLabel19 = new Flex.TransparentLabel();
            this.transparentLabel20 = new Flex.TransparentLabel();
            this.transparentLabel21 = new Flex.TransparentLabel();
            this.transparentLabel22 = new Flex.TransparentLabel();
            this.transparentLabel23 = new Flex.TransparentLabel();
            this.network_tabControl.SuspendLayout();
            this.tabpage0.SuspendLayout();
            this.tabpage1.SuspendLayout();
            this.tabpage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // network_tabControl
            // 
            this.network_tabControl.Controls.Add(this.tabpage0);
            this.network_tabControl.Controls.Add(this.tabpage1);
            this.network_tabControl.Controls.Add(this.tabpage2);
            this.network_tabControl.Location = new System.Drawing.Point(11, 19);
            this.network_tabControl.Name = "network_tabControl";
            this.network_tabControl.SelectedIndex = 0;
            this.network_tabControl.Size = new System.Drawing.Size(602, 321);
            this.network_tabControl.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            this.network_tabControl.TabIndex = 43;
            // 
            // tabpage0
            // 
            this.tabpage0.BackgroundImage = global::BrariDex.Properties.Resources.BackGround8;
            this.tabpage0.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tabpage0.Controls.Add(this.bt_network_apply_page0);
            this.tabpage0.Controls.Add(this.bt_network_load_page0);
            this.tabpage0.Controls.Add(this.transparentLabel1);
            this.tabpage0.Controls.Add(this.page0_tb_StaticIPAddress);
            this.tabpage0.Controls.Add(this.transparentLabel2);
            this.tabpage0.Controls.Add(this.page0_tb_SubetMask);
            this.tabpage0.Controls.Add(this.transparentLabel5);
            this.tabpage0.Controls.Add(this.page0_chkbox_DHCP);
            this.tabpage0.Controls.Add(this.page0_tb_DSN1);
            this.tabpage0.Controls.Add(this.transparentLabel7);
            this.tabpage0.Controls.Add(this.page0_tb_MacAddress);
            this.tabpage0.Controls.Add(this.transparentLabel3);
            this.tabpage0.Controls.Add(this.transparentLabel4);
            this.tabpage0.Controls.Add(this.page0_tb_DefaultGateway);
            this.tabpage0.Controls.Add(this.txt_DSN1);
            this.tabpage0.Controls.Add(this.page0_tb_DSN2);
            this.tabpage0.Location = new System.Drawing.Point(4, 22);
            this.tabpage0.Name = "tabpage0";
            this.tabpage0.Padding = new System.Windows.Forms.Padding(3);
            this.tabpage0.Size = new System.Drawing.Size(594, 295);
            this.tabpage0.TabIndex = 0;
            this.tabpage0.Text = "Built-in Ethernet";
            this.tabpage0.UseVisualStyleBackColor = true;
            this.tabpage0.Click += new System.EventHandler(this.tabpage0_Click);
            // 
            // bt_network_apply_page0
            // 
            this.bt_network_apply_page0.Location = new System.Drawing.Point(394, 252);
            this.bt_network_apply_page0.Name = "bt_network_apply_page0";
            this.bt_network_apply_page0.Size = new System.Drawing.Size(170, 23);
            this.bt_network_apply_page0.TabIndex = 40;
            this.bt_network_apply_page0.Text = "&Apply Built-in Ethernet Config";
            this.bt_network_apply_page0.UseVisualStyleBackColor = true;
            this.bt_network_apply_page0.Click += new System.EventHandler(this.bt_network_apply_page0_Click);
            // 
            // bt_network_load_page0
            // 
            this.bt_network_load_page0.Location = new System.Drawing.Point(195, 252);
            this.bt_network_load_page0.Name = "bt_network_load_page0";
            this.bt_network_load_page0.Size = new System.Drawing.Size(170, 23);
            this.bt_network_load_page0.TabIndex = 39;
            this.bt_network_load_page0.Text = "&Load Built-in Ethernet Config";
            this.bt_network_load_page0.UseVisualStyleBackColor = true;
            this.bt_network_load_page0.Click += new System.EventHandler(this.bt_network_load_page0_Click);
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel1.Location = new System.Drawing.Point(116, 30);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(116, 23);
            this.transparentLabel1.TabIndex = 22;
            this.transparentLabel1.TabStop = false;
            this.transparentLabel1.Text = "Static IP Address:";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // page0_tb_StaticIPAddress
            // 
            this.page0_tb_StaticIPAddress.Location = new System.Drawing.Point(237, 25);
            this.page0_tb_StaticIPAddress.Name = "page0_tb_StaticIPAddress";
            this.page0_tb_StaticIPAddress.Size = new System.Drawing.Size(209, 20);
            this.page0_tb_StaticIPAddress.TabIndex = 29;
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel2.Location = new System.Drawing.Point(116, 60);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(116, 23);
            this.transparentLabel2.TabIndex = 23;
            this.transparentLabel2.TabStop = false;
            this.transparentLabel2.Text = "Subnet Mask:";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // page0_tb_SubetMask
            // 
            this.page0_tb_SubetMask.Location = new System.Drawing.Point(238, 55);
            this.page0_tb_SubetMask.Name = "page0_tb_SubetMask";
            this.page0_tb_SubetMask.Size = new System.Drawing.Size(208, 20);
            this.page0_tb_SubetMask.TabIndex = 30;
            // 
            // transparentLabel5
            // 
            this.transparentLabel5.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel5.Location = new System.Drawing.Point(115, 120);
            this.transparentLabel5.Name = "transparentLabel5";
            this.transparentLabel5.Size = new System.Drawing.Size(116, 23);
            this.transparentLabel5.TabIndex = 26;
            this.transparentLabel5.TabStop = false;
            this.transparentLabel5.Text = "DHCP:";
            this.transparentLabel5.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // page0_chkbox_DHCP
            // 
            this.page0_chkbox_DHCP.AutoSize = true;
            this.page0_chkbox_DHCP.ForeColor = System.Drawing.Color.White;
            this.page0_chkbox_DHCP.Location = new System.Drawing.Point(238, 120);
            this.page0_chkbox_DHCP.Name = "page0_chkbox_DHCP";
            this.page0_chkbox_DHCP.Size = new System.Drawing.Size(59, 17);
            this.page0_chkbox_DHCP.TabIndex = 38;
            this.page0_chkbox_DHCP.Text = "Enable";
            this.page0_chkbox_DHCP.UseVisualStyleBackColor = true;
            this.page0_chkbox_DHCP.CheckedChanged += new System.EventHandler(this.page0_chkbox_DHCP_CheckedChanged);
            // 
            // page0_tb_DSN1
            // 
            this.page0_tb_DSN1.Location = new System.Drawing.Point(237, 175);
            this.page0_tb_DSN1.Name = "page0_tb_DSN1";
            this.page0_tb_DSN1.Size = new System.Drawing.Size(209, 20);
            this.page0_tb_DSN1.TabIndex = 34;
            // 
            // transparentLabel7
            // 
            this.transparentLabel7.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel7.Location = new System.Drawing.Point(115, 210);
            this.transparentLabel7.Name = "transparentLabel7";
            this.transparentLabel7.Size = new System.Drawing.Size(116, 23);
            this.transparentLabel7.TabIndex = 28;
            this.transparentLabel7.TabStop = false;
            this.transparentLabel7.Text = "DNS Second Address:";
            this.transparentLabel7.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // page0_tb_MacAddress
            // 
            this.page0_tb_MacAddress.Location = new System.Drawing.Point(237, 145);
            this.page0_tb_MacAddress.Name = "page0_tb_MacAddress";
            this.page0_tb_MacAddress.Size = new System.Drawing.Size(209, 20);
            this.page0_tb_MacAddress.TabIndex = 33;
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel3.Location = new System.Drawing.Point(115, 90);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(116, 23);
            this.transparentLabel3.TabIndex = 24;
            this.transparentLabel3.TabStop = false;
            this.transparentLabel3.Text = "Default Gateway:";
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel4
            // 
            this.transparentLabel4.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel4.Location = new System.Drawing.Point(115, 150);
            this.transparentLabel4.Name = "transparentLabel4";
            this.transparentLabel4.Size = new System.Drawing.Size(116, 23);
            this.transparentLabel4.TabIndex = 25;
            this.transparentLabel4.TabStop = false;
            this.transparentLabel4.Text = "MAC Address:";
            this.transparentLabel4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // page0_tb_DefaultGateway
            // 
            this.page0_tb_DefaultGateway.Location = new System.Drawing.Point(237, 85);
            this.page0_tb_DefaultGateway.Name = "page0_tb_DefaultGateway";
            this.page0_tb_DefaultGateway.Size = new System.Drawing.Size(209, 20);
            this.page0_tb_DefaultGateway.TabIndex = 31;
            // 
            // txt_DSN1
            // 
            this.txt_DSN1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.txt_DSN1.Location = new System.Drawing.Point(115, 180);
            this.txt_DSN1.Name = "txt_DSN1";
            this.txt_DSN1.Size = new System.Drawing.Size(116, 23);
            this.txt_DSN1.TabIndex = 27;
            this.txt_DSN1.TabStop = false;
            this.txt_DSN1.Text = "DNS Primary Address:";
            this.txt_DSN1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // page0_tb_DSN2
            // 
            this.page0_tb_DSN2.Location = new System.Drawing.Point(237, 205);
            this.page0_tb_DSN2.Name = "page0_tb_DSN2";
            this.page0_tb_DSN2.Size = new System.Drawing.Size(209, 20);
            this.page0_tb_DSN2.TabIndex = 35;
            // 
            // tabpage1
            // 
            this.tabpage1.BackgroundImage = global::BrariDex.Properties.Resources.BackGround8;
            this.tabpage1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tabpage1.Controls.Add(this.bt_network_apply_page1);
            this.tabpage1.Controls.Add(this.bt_network_load_page1);
            this.tabpage1.Controls.Add(this.page1_tb_StaticIPAddress);
            this.tabpage1.Controls.Add(this.page1_tb_SubetMask);
            this.tabpage1.Controls.Add(this.page1_chkbox_DHCP);
            this.tabpage1.Controls.Add(this.page1_tb_DSN1);
            this.tabpage1.Controls.Add(this.page1_tb_MacAddress);
            this.tabpage1.Controls.Add(this.page1_tb_DefaultGateway);
            this.tabpage1.Controls.Add(this.page1_tb_DSN2);
            this.tabpage1.Controls.Add(this.transparentLabel6);
            this.tabpage1.Controls.Add(this.transparentLabel9);
            this.tabpage1.Controls.Add(this.transparentLabel11);
            this.tabpage1.Controls.Add(this.transparentLabel12);
            this.tabpage1.Controls.Add(this.transparentLabel13);
            this.tabpage1.Controls.Add(this.transparentLabel14);
            this.tabpage1.Controls.Add(this.transparentLabel15);
            this.tabpage1.Location = new System.Drawing.Point(4, 22);
            this.tabpage1.Name = "tabpage1";
            this.tabpage1.Size = new System.Drawing.Size(594, 295);
            this.tabpage1.TabIndex = 1;
            this.tabpage1.Text = "ENC28 Ethernet";
            this.tabpage1.UseVisualStyleBackColor = true;
            // 
            // bt_network_apply_page1
            // 
            this.bt_network_apply_page1.Location = new System.Drawing.Point(394, 252);
            this.bt_network_apply_page1.Name = "bt_network_apply_page1";
            this.bt_network_apply_page1.Size = new System.Drawing.Size(170, 23);
            this.bt_network_apply_page1.TabIndex = 55;
            this.bt_network_apply_page1.Text = "&Apply ENC28 Ethernet Config";
            this.bt_network_apply_page1.UseVisualStyleBackColor = true;
            this.bt_network_apply_page1.Click += new System.EventHandler(this.bt_network_apply_page1_Click);
            // 
            // bt_network_load_page1
            // 
            this.bt_network_load_page1.Location = new System.Drawing.Point(195, 252);
            this.bt_network_load_page1.Name = "bt_network_load_page1";
            this.bt_network_load_page1.Size = new System.Drawing.Size(163, 23);
            this.bt_network_load_page1.TabIndex = 54;
            this.bt_network_load_page1.Text = "&Load ENC28 Ethernet Config";
            this.bt_network_load_page1.UseVisualStyleBackColor = true;
            this.bt_network_load_page1.Click += new System.EventHandler(this.bt_network_load_page1_Click);
            // 
            // page1_tb_StaticIPAddress
            // 
            this.page1_tb_StaticIPAddress.Location = new System.Drawing.Point(237, 25);
            this.page1_tb_StaticIPAddress.Name = "page1_tb_StaticIPAddress";
            this.page1_tb_StaticIPAddress.Size = new System.Drawing.Size(209, 20);
            this.page1_tb_StaticIPAddress.TabIndex = 47;
            // 
            // page1_tb_SubetMask
            // 
            this.page1_tb_SubetMask.Location = new System.Drawing.Point(238, 55);
            this.page1_tb_SubetMask.Name = "page1_tb_SubetMask";
            this.page1_tb_SubetMask.Size = new System.Drawing.Size(208, 20);
            this.page1_tb_SubetMask.TabIndex = 48;
            // 
            // page1_chkbox_DHCP
            // 
            this.page1_chkbox_DHCP.AutoSize = true;
            this.page1_chkbox_DHCP.ForeColor = System.Drawing.Color.White;
            this.page1_chkbox_DHCP.Location = new System.Drawing.Point(238, 120);
            this.page1_chkbox_DHCP.Name = "page1_chkbox_DHCP";
            this.page1_chkbox_DHCP.Size = new System.Drawing.Size(59, 17);
            this.page1_chkbox_DHCP.TabIndex = 53;
            this.page1_chkbox_DHCP.Text = "Enable";
            this.page1_chkbox_DHCP.UseVisualStyleBackColor = true;
            this.page1_chkbox_DHCP.CheckedChanged += new System.EventHandler(this.page1_chkbox_DHCP_CheckedChanged);
            // 
            // page1_tb_DSN1
            // 
            this.page1_tb_DSN1.Location = new System.Drawing.Point(237, 175);
            this.page1_tb_DSN1.Name = "page1_tb_DSN1";
            this.page1_tb_DSN1.Size = new System.Drawing.Size(209, 20);
            this.page1_tb_DSN1.TabIndex = 51;
            // 
            // page1_tb_MacAddress
            // 
            this.page1_tb_MacAddress.Location = new System.Drawing.Point(237, 145);
            this.page1_tb_MacAddress.Name = "page1_tb_MacAddress";
            this.page1_tb_MacAddress.Size = new System.Drawing.Size(209, 20);
            this.page1_tb_MacAddress.TabIndex = 50;
            // 
            // page1_tb_DefaultGateway
            // 
            this.page1_tb_DefaultGateway.Location = new System.Drawing.Point(237, 85);
            this.page1_tb_DefaultGateway.Name = "page1_tb_DefaultGateway";
            this.page1_tb_DefaultGateway.Size = new System.Drawing.Size(209, 20);
            this.page1_tb_DefaultGateway.TabIndex = 49;
            // 
            // page1_tb_DSN2
            // 
            this.page1_tb_DSN2.Location = new System.Drawing.Point(237, 205);
            this.page1_tb_DSN2.Name = "page1_tb_DSN2";
            this.page1_tb_DSN2.Size = new System.Drawing.Size(209, 20);
            this.page1_tb_DSN2.TabIndex = 52;
            // 
            // transparentLabel6
            // 
            this.transparentLabel6.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel6.Location = new System.Drawing.Point(116, 30);
            this.transparentLabel6.Name = "transparentLabel6";
            this.transparentLabel6.Size = new System.Drawing.Size(116, 23);
            this.transparentLabel6.TabIndex = 40;
            this.transparentLabel6.TabStop = false;
            this.transparentLabel6.Text = "Static IP Address:";
            this.transparentLabel6.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel9
            // 
            this.transparentLabel9.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel9.Location = new System.Drawing.Point(116, 60);
            this.transparentLabel9.Name = "transparentLabel9";
            this.transparentLabel9.Size = new System.Drawing.Size(116, 23);
            this.transparentLabel9.TabIndex = 41;
            this.transparentLabel9.TabStop = false;
            this.transparentLabel9.Text = "Subnet Mask:";
            this.transparentLabel9.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel11
            // 
            this.transparentLabel11.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel11.Location = new System.Drawing.Point(115, 120);
            this.transparentLabel11.Name = "transparentLabel11";
            this.transparentLabel11.Size = new System.Drawing.Size(116, 23);
            this.transparentLabel11.TabIndex = 44;
            this.transparentLabel11.TabStop = false;
            this.transparentLabel11.Text = "DHCP:";
            this.transparentLabel11.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel12
            // 
            this.transparentLabel12.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel12.Location = new System.Drawing.Point(115, 210);
            this.transparentLabel12.Name = "transparentLabel12";
            this.transparentLabel12.Size = new System.Drawing.Size(116, 23);
            this.transparentLabel12.TabIndex = 46;
            this.transparentLabel12.TabStop = false;
            this.transparentLabel12.Text = "DNS Second Address:";
            this.transparentLabel12.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel13
            // 
            this.transparentLabel13.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel13.Location = new System.Drawing.Point(115, 90);
            this.transparentLabel13.Name = "transparentLabel13";
            this.transparentLabel13.Size = new System.Drawing.Size(116, 23);
            this.transparentLabel13.TabIndex = 42;
            this.transparentLabel13.TabStop = false;
            this.transparentLabel13.Text = "Default Gateway:";
            this.transparentLabel13.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel14
            // 
            this.transparentLabel14.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel14.Location = new System.Drawing.Point(115, 150);
            this.transparentLabel14.Name = "transparentLabel14";
            this.transparentLabel14.Size = new System.Drawing.Size(116, 23);
            this.transparentLabel14.TabIndex = 43;
            this.transparentLabel14.TabStop = false;
            this.transparentLabel14.Text = "MAC Address:";
            this.transparentLabel14.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel15
            // 
            this.transparentLabel15.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel15.Location = new System.Drawing.Point(115, 180);
            this.transparentLabel15.Name = "transparentLabel15";
            this.transparentLabel15.Size = new System.Drawing.Size(116, 23);
            this.transparentLabel15.TabIndex = 45;
            this.transparentLabel15.TabStop = false;
            this.transparentLabel15.Text = "DNS Primary Address:";
            this.transparentLabel15.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // tabpage2
            // 
            this.tabpage2.BackgroundImage = global::BrariDex.Properties.Resources.BackGround8;
            this.tabpage2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tabpage2.Controls.Add(this.bt_network_apply_page2);
            this.tabpage2.Controls.Add(this.bt_network_load_page2);
            this.tabpage2.Controls.Add(this.textBoxSSID);
            this.tabpage2.Controls.Add(this.textBoxNetworkKey);
            this.tabpage2.Controls.Add(this.comboBoxNetKey);
            this.tabpage2.Controls.Add(this.textBoxPassPhrase);
            this.tabpage2.Controls.Add(this.checkBoxEncryptConfigData);
            this.tabpage2.Controls.Add(this.comboBoxEncryption);
            this.tabpage2.Controls.Add(this.comboBoxAuthentication);
            this.tabpage2.Controls.Add(this.page2_tb_StaticIPAddress);
            this.tabpage2.Controls.Add(this.page2_tb_SubetMask);
            this.tabpage2.Controls.Add(this.page2_chkbox_DHCP);
            this.tabpage2.Controls.Add(this.page2_tb_DSN1);
            this.tabpage2.Controls.Add(this.page2_tb_MacAddress);
            this.tabpage2.Controls.Add(this.page2_tb_DefaultGateway);
            this.tabpage2.Controls.Add(this.page2_tb_DSN2);
            this.tabpage2.Controls.Add(this.transparentLabel29);
            this.tabpage2.Controls.Add(this.transparentLabel27);
            this.tabpage2.Controls.Add(this.transparentLabel28);
            this.tabpage2.Controls.Add(this.transparentLabel26);
            this.tabpage2.Controls.Add(this.transparentLabel25);
            this.tabpage2.Controls.Add(this.transparentLabel24);
            this.tabpage2.Controls.Add(this.transparentLabel16);
            this.tabpage2.Controls.Add(this.transparentLabel17);
            this.tabpage2.Controls.Add(this.transparentLabel19);
            this.tabpage2.Controls.Add(this.transparentLabel20);
            this.tabpage2.Controls.Add(this.transparentLabel21);
            this.tabpage2.Controls.Add(this.transparentLabel22);
            this.tabpage2.Controls.Add(this.transparentLabel23);
            this.tabpage2.Location = new System.Drawing.Point(4, 22);
            this.tabpage2.Name = "tabpage2";
            this.tabpage2.Size = new System.Drawing.Size(594, 295);
            this.tabpage2.TabIndex = 2;
            this.tabpage2.Text = "RS910 WiFi";
            this.tabpage2.UseVisualStyleBackColor = true;
            // 
            // bt_network_apply_page2
            // 
            this.bt_network_apply_page2.Location = new System.Drawing.Point(394, 252);
            this.bt_network_apply_page2.Name = "bt_network_apply_page2";
            this.bt_network_apply_page2.Size = new System.Drawing.Size(170, 23);
            this.bt_network_apply_page2.TabIndex = 57;
            this.bt_network_apply_page2.Text = "&Apply RS910 WiFi Config";
            this.bt_network_apply_page2.UseVisualStyleBackColor = true;
            this.bt_network_apply_page2.Click += new System.EventHandler(this.bt_network_apply_page2_Click);
            // 
            // bt_network_load_page2
            // 
            this.bt_network_load_page2.Location = new System.Drawing.Point(195, 252);
            this.bt_network_load_page2.Name = "bt_network_load_page2";
            this.bt_network_load_page2.Size = new System.Drawing.Size(170, 23);
            this.bt_network_load_page2.TabIndex = 56;
            this.bt_network_load_page2.Text = "&Load RS910 WiFi Config";
            this.bt_network_load_page2.UseVisualStyleBackColor = true;
            this.bt_network_load_page2.Click += new System.EventHandler(this.bt_network_load_page2_Click);
            // 
            // textBoxSSID
            // 
            this.textBoxSSID.Location = new System.Drawing.Point(419, 201);
            this.textBoxSSID.Name = "textBoxSSID";
            this.textBoxSSID.Size = new System.Drawing.Size(138, 20);
            this.textBoxSSID.TabIndex = 75;
            // 
            // textBoxNetworkKey
            // 
            this.textBoxNetworkKey.Location = new System.Drawing.Point(419, 174);
            this.textBoxNetworkKey.Name = "textBoxNetworkKey";
            this.textBoxNetworkKey.Size = new System.Drawing.Size(138, 20);
            this.textBoxNetworkKey.TabIndex = 73;
            // 
            // comboBoxNetKey
            // 
            this.comboBoxNetKey.FormattingEnabled = true;
            this.comboBoxNetKey.Items.AddRange(new object[] {
            "64-bit",
            "128-bit",
            "256-bit",
            "512-bit",
            "1024-bit",
            "2048-bit"});
            this.comboBoxNetKey.Location = new System.Drawing.Point(419, 144);
            this.comboBoxNetKey.Name = "comboBoxNetKey";
            this.comboBoxNetKey.Size = new System.Drawing.Size(138, 21);
            this.comboBoxNetKey.TabIndex = 72;
            // 
            // textBoxPassPhrase
            // 
            this.textBoxPassPhrase.Location = new System.Drawing.Point(419, 113);
            this.textBoxPassPhrase.Name = "textBoxPassPhrase";
            this.textBoxPassPhrase.Size = new System.Drawing.Size(138, 20);
            this.textBoxPassPhrase.TabIndex = 71;
            // 
            // checkBoxEncryptConfigData
            // 
            this.checkBoxEncryptConfigData.AutoSize = true;
            this.checkBoxEncryptConfigData.BackgroundImage = global::BrariDex.Properties.Resources.BackGround8;
            this.checkBoxEncryptConfigData.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.checkBoxEncryptConfigData.Location = new System.Drawing.Point(419, 84);
            this.checkBoxEncryptConfigData.Name = "checkBoxEncryptConfigData";
            this.checkBoxEncryptConfigData.Size = new System.Drawing.Size(59, 17);
            this.checkBoxEncryptConfigData.TabIndex = 66;
            this.checkBoxEncryptConfigData.Text = "Enable";
            this.checkBoxEncryptConfigData.UseVisualStyleBackColor = true;
            // 
            // comboBoxEncryption
            // 
            this.comboBoxEncryption.FormattingEnabled = true;
            this.comboBoxEncryption.Items.AddRange(new object[] {
            "None",
            "WEP",
            "WPA",
            "WPAPSK",
            "Certificate"});
            this.comboBoxEncryption.Location = new System.Drawing.Point(419, 50);
            this.comboBoxEncryption.Name = "comboBoxEncryption";
            this.comboBoxEncryption.Size = new System.Drawing.Size(138, 21);
            this.comboBoxEncryption.TabIndex = 58;
            // 
            // comboBoxAuthentication
            // 
            this.comboBoxAuthentication.FormattingEnabled = true;
            this.comboBoxAuthentication.Items.AddRange(new object[] {
            "None",
            "EAP",
            "PEAP",
            "WCN",
            "Open",
            "Shared"});
            this.comboBoxAuthentication.Location = new System.Drawing.Point(419, 21);
            this.comboBoxAuthentication.Name = "comboBoxAuthentication";
            this.comboBoxAuthentication.Size = new System.Drawing.Size(138, 21);
            this.comboBoxAuthentication.TabIndex = 56;
            // 
            // page2_tb_StaticIPAddress
            // 
            this.page2_tb_StaticIPAddress.Location = new System.Drawing.Point(134, 21);
            this.page2_tb_StaticIPAddress.Name = "page2_tb_StaticIPAddress";
            this.page2_tb_StaticIPAddress.Size = new System.Drawing.Size(138, 20);
            this.page2_tb_StaticIPAddress.TabIndex = 47;
            // 
            // page2_tb_SubetMask
            // 
            this.page2_tb_SubetMask.Location = new System.Drawing.Point(135, 51);
            this.page2_tb_SubetMask.Name = "page2_tb_SubetMask";
            this.page2_tb_SubetMask.Size = new System.Drawing.Size(137, 20);
            this.page2_tb_SubetMask.TabIndex = 48;
            // 
            // page2_chkbox_DHCP
            // 
            this.page2_chkbox_DHCP.AutoSize = true;
            this.page2_chkbox_DHCP.ForeColor = System.Drawing.Color.White;
            this.page2_chkbox_DHCP.Location = new System.Drawing.Point(135, 116);
            this.page2_chkbox_DHCP.Name = "page2_chkbox_DHCP";
            this.page2_chkbox_DHCP.Size = new System.Drawing.Size(59, 17);
            this.page2_chkbox_DHCP.TabIndex = 53;
            this.page2_chkbox_DHCP.Text = "Enable";
            this.page2_chkbox_DHCP.UseVisualStyleBackColor = true;
            this.page2_chkbox_DHCP.CheckedChanged += new System.EventHandler(this.page2_chkbox_DHCP_CheckedChanged);
            // 
            // page2_tb_DSN1
            // 
            this.page2_tb_DSN1.Location = new System.Drawing.Point(134, 169);
            this.page2_tb_DSN1.Name = "page2_tb_DSN1";
            this.page2_tb_DSN1.Size = new System.Drawing.Size(138, 20);
            this.page2_tb_DSN1.TabIndex = 51;
            // 
            // page2_tb_MacAddress
            // 
            this.page2_tb_MacAddress.Location = new System.Drawing.Point(134, 139);
            this.page2_tb_MacAddress.Name = "page2_tb_MacAddress";
            this.page2_tb_MacAddress.Size = new System.Drawing.Size(138, 20);
            this.page2_tb_MacAddress.TabIndex = 50;
            // 
            // page2_tb_DefaultGateway
            // 
            this.page2_tb_DefaultGateway.Location = new System.Drawing.Point(134, 81);
            this.page2_tb_DefaultGateway.Name = "page2_tb_DefaultGateway";
            this.page2_tb_DefaultGateway.Size = new System.Drawing.Size(138, 20);
            this.page2_tb_DefaultGateway.TabIndex = 49;
            // 
            // page2_tb_DSN2
            // 
            this.page2_tb_DSN2.Location = new System.Drawing.Point(134, 199);
            this.page2_tb_DSN2.Name = "page2_tb_DSN2";
            this.page2_tb_DSN2.Size = new System.Drawing.Size(138, 20);
            this.page2_tb_DSN2.TabIndex = 52;
            // 
            // transparentLabel29
            // 
            this.transparentLabel29.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel29.Location = new System.Drawing.Point(324, 204);
            this.transparentLabel29.Name = "transparentLabel29";
            this.transparentLabel29.Size = new System.Drawing.Size(91, 23);
            this.transparentLabel29.TabIndex = 70;
            this.transparentLabel29.TabStop = false;
            this.transparentLabel29.Text = "SSID";
            this.transparentLabel29.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel27
            // 
            this.transparentLabel27.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel27.Location = new System.Drawing.Point(324, 118);
            this.transparentLabel27.Name = "transparentLabel27";
            this.transparentLabel27.Size = new System.Drawing.Size(91, 23);
            this.transparentLabel27.TabIndex = 68;
            this.transparentLabel27.TabStop = false;
            this.transparentLabel27.Text = "Pass phrase";
            this.transparentLabel27.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel28
            // 
            this.transparentLabel28.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel28.Location = new System.Drawing.Point(324, 149);
            this.transparentLabel28.Name = "transparentLabel28";
            this.transparentLabel28.Size = new System.Drawing.Size(91, 23);
            this.transparentLabel28.TabIndex = 67;
            this.transparentLabel28.TabStop = false;
            this.transparentLabel28.Text = "Network Key";
            this.transparentLabel28.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel26
            // 
            this.transparentLabel26.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel26.Location = new System.Drawing.Point(324, 86);
            this.transparentLabel26.Name = "transparentLabel26";
            this.transparentLabel26.Size = new System.Drawing.Size(115, 23);
            this.transparentLabel26.TabIndex = 65;
            this.transparentLabel26.TabStop = false;
            this.transparentLabel26.Text = "Encrypt Config";
            this.transparentLabel26.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel25
            // 
            this.transparentLabel25.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel25.Location = new System.Drawing.Point(322, 50);
            this.transparentLabel25.Name = "transparentLabel25";
            this.transparentLabel25.Size = new System.Drawing.Size(91, 23);
            this.transparentLabel25.TabIndex = 57;
            this.transparentLabel25.TabStop = false;
            this.transparentLabel25.Text = "Encryption:";
            this.transparentLabel25.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel24
            // 
            this.transparentLabel24.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel24.Location = new System.Drawing.Point(322, 26);
            this.transparentLabel24.Name = "transparentLabel24";
            this.transparentLabel24.Size = new System.Drawing.Size(91, 23);
            this.transparentLabel24.TabIndex = 55;
            this.transparentLabel24.TabStop = false;
            this.transparentLabel24.Text = "Authentication:";
            this.transparentLabel24.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel16
            // 
            this.transparentLabel16.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel16.Location = new System.Drawing.Point(13, 26);
            this.transparentLabel16.Name = "transparentLabel16";
            this.transparentLabel16.Size = new System.Drawing.Size(116, 23);
            this.transparentLabel16.TabIndex = 40;
            this.transparentLabel16.TabStop = false;
            this.transparentLabel16.Text = "Static IP Address:";
            this.transparentLabel16.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel17
            // 
            this.transparentLabel17.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel17.Location = new System.Drawing.Point(13, 56);
            this.transparentLabel17.Name = "transparentLabel17";
            this.transparentLabel17.Size = new System.Drawing.Size(116, 23);
            this.transparentLabel17.TabIndex = 41;
            this.transparentLabel17.TabStop = false;
            this.transparentLabel17.Text = "Subnet Mask:";
            this.transparentLabel17.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel19
            // 
            this.transparentLabel19.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel19.Location = new System.Drawing.Point(12, 116);
            this.transparentLabel19.Name = "transparentLabel19";
            this.transparentLabel19.Size = new System.Drawing.Size(116, 23);
            this.transparentLabel19.TabIndex = 44;
            this.transparentLabel19.TabStop = false;
            this.transparentLabel19.Text = "DHCP:";
            this.transparentLabel19.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel20
            // 
            this.transparentLabel20.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel20.Location = new System.Drawing.Point(12, 204);
            this.transparentLabel20.Name = "transparentLabel20";
            this.transparentLabel20.Size = new System.Drawing.Size(116, 23);
            this.transparentLabel20.TabIndex = 46;
            this.transparentLabel20.TabStop = false;
            this.transparentLabel20.Text = "DNS Second Address:";
            this.transparentLabel20.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel21
            // 
            this.transparentLabel21.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel21.Location = new System.Drawing.Point(12, 86);
            this.transparentLabel21.Name = "transparentLabel21";
            this.transparentLabel21.Size = new System.Drawing.Size(116, 23);
            this.transparentLabel21.TabIndex = 42;
            this.transparentLabel21.TabStop = false;
            this.transparentLabel21.Text = "Default Gateway:";
            this.transparentLabel21.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel22
            // 
            this.transparentLabel22.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel22.Location = new System.Drawing.Point(12, 144);
            this.transparentLabel22.Name = "transparentLabel22";
            this.transparentLabel22.Size = new System.Drawing.Size(116, 23);
            this.transparentLabel22.TabIndex = 43;
            this.transparentLabel22.TabStop = false;
            this.transparentLabel22.Text = "MAC Address:";
            this.transparentLabel22.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel23
            // 
            this.transparentLabel23.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel23.Location = new System.Drawing.Point(12, 174);
            this.transparentLabel23.Name = "transparentLabel23";
            this.transparentLabel23.Size = new System.Drawing.Size(116, 23);
            this.transparentLabel23.TabIndex = 45;
            this.transparentLabel23.TabStop = false;
            this.transparentLabel23.Text = "DNS Primary Address:";
            this.transparentLabel23.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // NetworkForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::BrariDex.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.network_tabControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NetworkForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Built-in Ethernet";
            this.Load += new System.EventHandler(this.NetworkForm_Load);
            this.network_tabControl.ResumeLayout(false);
            this.tabpage0.ResumeLayout(false);
            this.tabpage0.PerformLayout();
            this.tabpage1.ResumeLayout(false);
            this.tabpage1.PerformLayout();
            this.tabpage2.ResumeLayout(false);
            this.tabpage2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region setting form controller

        /// <summary>
        /// Runs ShowNetworkConfigForm through Control.Invoke, so it can be called from a thread
        /// other than the form's UI thread; Invoke waits until the method has finished there.
        /// </summary>
        public void RefreshNetworkConfigForm()
        {
            RefeshForm methodInvoker = new RefeshForm(ShowNetworkConfigForm);
            Invoke(methodInvoker);
        }

        /// <summary>
        /// False until the first ShowNetworkConfigForm call, which only caches the tab pages and
        /// skips the device checks.
        /// </summary>
        bool active_fristime = false;
        /// <summary>
        /// Holds the three designer pages so they survive TabPages.Clear and can be re-added in
        /// their original order when the layout switches between one and three tabs.
        /// </summary>
        TabPage[] tabpage = new TabPage[3];
        /// <summary>
        /// Adapts the tabs to the selected device. The first call only records the pages; every
        /// later call sets disable_function, enables or disables the tab control, and, when the
        /// connection form returns a non-empty friendly name, rebuilds the tab list for the device
        /// type.
        /// </summary>
        private void ShowNetworkConfigForm()
        {
            // On the first call the designer's three-tab layout stays as it is until a later call
            // checks the device.
            if (!active_fristime)
            {
                active_fristime = true;
                network_tabControl_backup = network_tabControl;
                tabpage[0] = this.network_tabControl.TabPages[0];
                tabpage[1] = this.network_tabControl.TabPages[1];
                tabpage[2] = this.network_tabControl.TabPages[2];
            }
            else
            {
                // Count 0 means no device is listed; the second test asks the device manager
                // whether the current device index shares a port with another entry. Either case
                // disables every tab.
                disable_function = (tinyconfiguaration._connectionform.cb_DeviceName.Items.Count == 0) || tinyconfiguaration._deviceManager.IsDuplicatePort(tinyconfiguaration._currentDeviceIndex, true);
                this.network_tabControl.Enabled = !disable_function;

                // A null or empty friendly name leaves both the tab layout and the labels
                // unchanged; only the enabled state above is updated.
                string sNameSearch = tinyconfiguaration._connectionform.GetFriendlyName();
                if (sNameSearch != null && sNameSearch.Length > 0)
                {
                    // The type test reads the device combo box text, not the friendly name: a text
                    // containing "EMX", "G120" or "G400" selects the three-tab layout, any other
                    // text the single-tab layout.
                    if (NETUtil.ConvertUtil.FindSubString(tinyconfiguaration._connectionform.cb_DeviceName.Text, "EMX") || (NETUtil.ConvertUtil.FindSubString(tinyconfiguaration._connectionform.cb_DeviceName.Text, "G120")) || (NETUtil.ConvertUtil.FindSubString(tinyconfiguaration._connectionform.cb_DeviceName.Text, "G400")))
                    {
                        // The count check skips the rebuild when the layout already matches, so
                        // repeated activations keep the current tab selection instead of clearing
                        // it.
                        if (this.network_tabControl.TabCount != 3)
                        {
                            // Clear detaches the pages from the control; the tabpage array still
                            // references them, which is what makes the re-adds below possible.
                            this.network_tabControl.TabPages.Clear();

                            // Restores the built-in wording that the single-tab branch replaces
                            // with plain "Ethernet".
                            this.tabpage[0].Text = "Built-in Ethernet";
                            this.bt_network_load_page0.Text = "&Load Built-in Ethernet Config";
                            this.bt_network_apply_page0.Text = "&Apply Built-in Ethernet Config";

                            this.network_tabControl.TabPages.Add(this.tabpage[0]);
                            this.network_tabControl.TabPages.Add(this.tabpage[1]);
                            this.network_tabControl.TabPages.Add(this.tabpage[2]);
                        }
                    }
                    else
                    {
                        // Devices without the three names get only page 0; the ENC28 and WiFi
                        // pages are detached but keep their field values.
                        if (this.network_tabControl.TabCount != 1)
                        {
                            this.network_tabControl.TabPages.Clear();

                            // Page 0 and its two buttons are renamed to the generic Ethernet
                            // wording while it is the only tab.
                            this.tabpage[0].Text = "Ethernet";
                            this.bt_network_load_page0.Text = "&Load Ethernet Config";
                            this.bt_network_apply_page0.Text = "&Apply Ethernet Config";

                            this.network_tabControl.TabPages.Add(this.tabpage[0]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each activation re-checks the device, so switching devices elsewhere and returning to
        /// this form updates the tabs.
        /// </summary>
        void NetworkForm_Activated(object sender, EventArgs e)
        {
            ShowNetworkConfigForm();
        }

        /// <summary>
        /// Subscribed in the constructor; selecting a tab performs no extra work here.
        /// </summary>
        void network_tabControl_Selected(object sender, TabControlEventArgs e)
        {

        }

        #endregion

        /// <summary>
        /// Load runs before the first activation, while all three designer tabs are still attached,
        /// so ResetDisplay gives every page its defaults.
        /// </summary>
        private void NetworkForm_Load(object sender, System.EventArgs e)
        {
            ResetDisplay();
        }
        
        /// <summary>
        /// Subscribed in the constructor; deactivation performs no work here.
        /// </summary>
        private void NetworkForm_Deactivate(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Disposes the shared configuration's m_cfgHelper when one exists. With setnull false the
        /// networkconfig object stays assigned, so a later load may still take the reuse path with
        /// it; with setnull true both references are cleared and the next load reconnects and
        /// builds a new object.
        /// </summary>
        public void DisposeConfigHelper(bool setnull)
        {
            if (networkconfig != null)
            {
                if (networkconfig.m_cfgHelper != null)
                {
                    networkconfig.m_cfgHelper.Dispose();
                }
                if (setnull)
                {
                    networkconfig.m_cfgHelper = null;
                    networkconfig = null;
                }
            }
        }

        /// <summary>
        /// Resets the pages attached right now and then disables all three Apply buttons, so no tab
        /// can be applied again without a fresh load.
        /// </summary>
        public void ResetDisplay()
        {
            // Loops over the attached tabs only: with the single-tab layout just page 0 is reset
            // and the detached pages 1 and 2 keep their values.
            for (int page = 0; page < network_tabControl.TabCount; page++)
            {
                ResetDisplay(page);
            }

            bt_network_apply_page0.Enabled = false;
            bt_network_apply_page1.Enabled = false;
            bt_network_apply_page2.Enabled = false;
        }

        /// <summary>
        /// Writes placeholder values into one page; any page number other than 0, 1 or 2 changes
        /// nothing.
        /// </summary>
        public void ResetDisplay(int page)
        {
            if (page == 0)
            {
                page0_tb_StaticIPAddress.Text = "0.0.0.0";
                page0_tb_SubetMask.Text = "0.0.0.0";
                page0_tb_MacAddress.Text = "00-00-00-00-00-00";
                // Unchecking raises CheckedChanged only if the box was checked, and that handler
                // re-enables the static IP, mask and gateway boxes.
                page0_chkbox_DHCP.Checked = false;
                page0_tb_DSN1.Text = "0.0.0.0";
                page0_tb_DSN2.Text = "0.0.0.0";
                page0_tb_DefaultGateway.Text = "0.0.0.0";
            }

            if (page == 1)
            {
                page1_tb_StaticIPAddress.Text = "0.0.0.0";
                page1_tb_SubetMask.Text = "0.0.0.0";
                page1_tb_MacAddress.Text = "00-00-00-00-00-00";
                page1_chkbox_DHCP.Checked = false;
                page1_tb_DSN1.Text = "0.0.0.0";
                page1_tb_DSN2.Text = "0.0.0.0";
                page1_tb_DefaultGateway.Text = "0.0.0.0";
            }

            if (page == 2)
            {
                page2_tb_StaticIPAddress.Text = "0.0.0.0";
                page2_tb_SubetMask.Text = "0.0.0.0";
                page2_tb_MacAddress.Text = "00-00-00-00-00-00";
                page2_chkbox_DHCP.Checked = false;
                page2_tb_DSN1.Text = "0.0.0.0";
                page2_tb_DSN2.Text = "0.0.0.0";
                page2_tb_DefaultGateway.Text = "0.0.0.0";

                // Page 2 also clears the wireless side; index 0 of the key-length box exists
                // because the designer adds six items.
                textBoxPassPhrase.Text = "";
                comboBoxNetKey.SelectedIndex = 0;
                textBoxNetworkKey.Text = "";
                textBoxSSID.Text = "";
                // Any exception from these two selections is ignored, so the encryption check box
                // below is still cleared.
                try
                {
                    comboBoxAuthentication.SelectedIndex = 0;
                    comboBoxEncryption.SelectedIndex = 0;
                }
                catch (Exception)
                {
                }
                checkBoxEncryptConfigData.Checked = false;
            }
        }

        /// <summary>
        /// Copies the wireless inputs from the controls into the given object and returns true; if
        /// any step throws, it focuses and selects the text box reached last and returns false. It
        /// writes through the object's properties, so a partial copy may remain on the object when
        /// false is returned.
        /// </summary>
        private bool ValidateWirelessData(ref RENVABEX_WirelessConfiguration wireless_config)
        {
            // Set just before each text box is read, so the catch knows which box to highlight; it
            // stays null if the combo and check box steps throw.
            object control = null;

            try
            {
                // The selected indexes are stored as they are, including -1 when nothing is
                // selected.
                wireless_config.Authentication = comboBoxAuthentication.SelectedIndex;
                wireless_config.Encryption = comboBoxEncryption.SelectedIndex;
                wireless_config.UseEncryption = checkBoxEncryptConfigData.Checked;

                control = textBoxPassPhrase;
                wireless_config.PassPhrase = textBoxPassPhrase.Text;
                // The cast truncates before the multiply: index 2 gives 4 × 8 = 32, and index -1
                // gives (int)0.5 = 0, so 0 × 8 = 0.
                wireless_config.NetworkKeyLength = (int)System.Math.Pow(2, comboBoxNetKey.SelectedIndex) * 8;
                control = textBoxNetworkKey;
                wireless_config.NetworkKey = textBoxNetworkKey.Text;
                control = textBoxSSID;
                wireless_config.SSID = textBoxSSID.Text;
            }
            catch (Exception)
            {
                // Focus and full selection show the user which field failed.
                if ((control != null) && (control is TextBox))
                {
                    ((TextBox)control).Focus();
                    ((TextBox)control).Select(0, ((TextBox)control).Text.Length);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads interface 0 into the page. It reuses the shared object when one exists, the engine
        /// has no TinyCLR connection and isSaved is false; otherwise it reconnects, builds a new
        /// configuration object and loads it. Any exception clears networkconfig, keeps Apply
        /// disabled and shows one of two messages.
        /// </summary>
        private void bt_network_load_page0_Click(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // Cleared for the whole device exchange and set again at the end; the catch below
            // takes every exception, so that line is always reached.
            tinyconfiguaration.active_usb_event = false;

            try
            {
                #region get network configuratioen

                // Short-circuit order matters: _mfdevice is only dereferenced when networkconfig
                // is not null.
                if ((networkconfig != null) && !tinyconfiguaration._deviceManager._mfdevice.GetEngine().IsConnectedToTinyCLR && !RENVABEX_NetworkConfiguration.isSaved)
                {
                    networkconfig.currentNetworkIndex = 0;
                    networkconfig.Load(networkconfig.currentNetworkIndex);
                }
                else
                {
                    // When the connection fails, networkconfig keeps its earlier value; if that is
                    // null, the field reads below throw and the catch reports no response.
                    if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex, 5))
                    {
                        tinyconfiguaration._deviceManager._mfdevice.ConnectToTinyBooter();
                        networkconfig = null;
                        networkconfig = new RENVABEX_NetworkConfiguration(tinyconfiguaration._deviceManager._mfdevice);
                        // The parameterless Load comes first, then the index is set and
                        // Load(index) runs; every reconnect in this class keeps this order.
                        networkconfig.Load();
                        networkconfig.currentNetworkIndex = 0;
                        networkconfig.Load(networkconfig.currentNetworkIndex);
                    }
                }
                #endregion
                // Addresses are shown with ToString on the values the configuration exposes.
                page0_tb_StaticIPAddress.Text = networkconfig.IpAddress.ToString();
                page0_tb_SubetMask.Text = networkconfig.SubNetMask.ToString();
                page0_tb_MacAddress.Text = "";
                // Each MAC byte is formatted by IntToStringHex and followed by a dash except the
                // last, so six bytes give six parts with five dashes.
                for (int i = 0; i < networkconfig.MacAddress.Length; i++)
                {
                    page0_tb_MacAddress.Text += NETUtil.ConvertUtil.IntToStringHex(networkconfig.MacAddress[i]);
                    if (i < networkconfig.MacAddress.Length - 1) page0_tb_MacAddress.Text += "-";
                }
                page0_chkbox_DHCP.Checked = networkconfig.EnableDhcp;
                page0_tb_DSN1.Text = networkconfig.PrimaryDns.ToString();
                page0_tb_DSN2.Text = networkconfig.SecondaryDns.ToString();
                page0_tb_DefaultGateway.Text = networkconfig.Gateway.ToString();

                // Only a load that reached this point makes Apply possible for this tab.
                bt_network_apply_page0.Enabled = true;
            }
            catch
            {
                // Dropping networkconfig forces the next load onto the reconnect path.
                bt_network_apply_page0.Enabled = false;
                networkconfig = null;
                // A device name containing "USBizi_" gets the unsupported-configuration message;
                // every other name gets the no-response message.
                if (NETUtil.ConvertUtil.FindSubString(tinyconfiguaration._connectionform.cb_DeviceName.Text, "USBizi_"))
                {
                    MessageBox.Show("Device has an old or unsupported configuration.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("No response from device.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            tinyconfiguaration.active_usb_event = true;
            this.Cursor = Cursors.Default;
        }


        /// <summary>
        /// Saves the page-0 fields as interface 0. Order: confirm, refuse when isSaved is set,
        /// validate every field, then write into m_cfg and save, directly or after a reconnect. A
        /// field refused by validation returns with nothing written and networkconfig unchanged.
        /// </summary>
        private void bt_network_apply_page0_Click(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // Cancelling leaves everything unchanged, including the Apply button.
            DialogResult dlgResult = MessageBox.Show
                ("Network configuration will be changed. Are you sure you want to continue?",
                 "FEZ Config", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
            if (dlgResult != DialogResult.OK)
            {
                this.Cursor = Cursors.Default;
                return;
            }

            // Once the static isSaved flag is set, applies stop here and loads take the reconnect
            // path, so the user must load again before another apply.
            if (RENVABEX_NetworkConfiguration.isSaved)
            {
                this.Cursor = Cursors.Default;
                bt_network_apply_page0.Enabled = false;
                // The OK/Cancel answer of this notice is not read; both end the same way.
                MessageBox.Show("The network configuaration has been changed. Please re-load again!", "FEZ Config", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                return;
            }

            // Cleared only after the two dialogs; the finally below sets it again on every exit
            // from the try, including early returns.
            tinyconfiguaration.active_usb_event = false;
            try
            {
                #region check data
                // The parsed IPAddress is discarded; each field is converted again from its text
                // by Convert4BytesAddressStringToInt.
                IPAddress ip;

                // Fields are checked in the order IP, mask, gateway, MAC, primary DNS, secondary
                // DNS; the first refusal returns before any value reaches networkconfig. Boxes
                // disabled by the DHCP check box are still checked and written.
                if (!tinyconfiguaration._deviceManager.CheckDecimalToIp("Invalid IP address", this.page0_tb_StaticIPAddress, out ip))
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
                uint StaticIP_dec = tinyconfiguaration._deviceManager.Convert4BytesAddressStringToInt(page0_tb_StaticIPAddress.Text);

                if (!tinyconfiguaration._deviceManager.CheckDecimalToIp("Invalid Subnet Mask address", this.page0_tb_SubetMask, out ip))
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
                uint SubnetMask_dec = tinyconfiguaration._deviceManager.Convert4BytesAddressStringToInt(page0_tb_SubetMask.Text);

                if (!tinyconfiguaration._deviceManager.CheckDecimalToIp("Invalid Default Gateway address", this.page0_tb_DefaultGateway, out ip))
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
                uint DefaultGateway_dec = tinyconfiguaration._deviceManager.Convert4BytesAddressStringToInt(page0_tb_DefaultGateway.Text);

                UInt64 MacAddress_dec;
                try
                {
                    MacAddress_dec = tinyconfiguaration._deviceManager.Convert6BytesMacAddressStringToInt(this.page0_tb_MacAddress.Text);
                    // UInt64.MaxValue is the converter's invalid-MAC result and is treated like a
                    // parse exception. The number itself is used only for this check; the bytes
                    // written come from ConverMacAddressToArrayString.
                    if (MacAddress_dec == UInt64.MaxValue)
                    {
                        MessageBox.Show("Invalid MAC address", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                catch
                {
                    MessageBox.Show("Invalid MAC address", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Cursor = Cursors.Default;
                    return;
                }

                if (!tinyconfiguaration._deviceManager.CheckDecimalToIp("Invalid Primary DSN address", this.page0_tb_DSN1, out ip))
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
                uint DSN1_dec = tinyconfiguaration._deviceManager.Convert4BytesAddressStringToInt(page0_tb_DSN1.Text);

                if (!tinyconfiguaration._deviceManager.CheckDecimalToIp("Invalid Second DSN address", this.page0_tb_DSN2, out ip))
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
                uint DSN2_dec = tinyconfiguaration._deviceManager.Convert4BytesAddressStringToInt(page0_tb_DSN2.Text);

                // Stored below as flags 1 for DHCP on and 0 for off.
                Boolean enabledhcp = page0_chkbox_DHCP.Checked;
                #endregion
                #region aprsent

                // The shared object may still be on another tab's index; it is moved to 0 and
                // reloaded before the fields overwrite m_cfg. A null networkconfig throws here and
                // lands in the catch.
                if (networkconfig.currentNetworkIndex != 0)
                {
                    networkconfig.currentNetworkIndex = 0;
                    networkconfig.Load(networkconfig.currentNetworkIndex);
                }

                // Values are written as the numbers produced during validation, not re-read from
                // the boxes.
                networkconfig.m_cfg.ipaddr = StaticIP_dec;
                networkconfig.m_cfg.subnetmask = SubnetMask_dec;
                networkconfig.m_cfg.gateway = DefaultGateway_dec;
                networkconfig.m_cfg.dnsServer1 = DSN1_dec;
                networkconfig.m_cfg.dnsServer2 = DSN2_dec;
                // DHCP on gives flags = 1, off gives 0; no other bits are kept from the loaded
                // value.
                networkconfig.m_cfg.flags = (uint)(enabledhcp ? 1 : 0);
                networkconfig.MacAddress = tinyconfiguaration._deviceManager.ConverMacAddressToArrayString(page0_tb_MacAddress.Text);

                networkconfig.currentNetworkIndex = 0;

                // Without a TinyCLR connection the already-prepared object is saved as index 0.
                if (!tinyconfiguaration._deviceManager._mfdevice.GetEngine().IsConnectedToTinyCLR)
                {
                    networkconfig.Save(0);
                }
                else
                {
                    // With a TinyCLR connection the object is replaced by one loaded after
                    // ConnectToTinyBooter, so every value must be written again before Save; the
                    // values prepared above are not carried over.
                    if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex, 5))
                    {
                        if (tinyconfiguaration._deviceManager._mfdevice != null)
                        {
                            tinyconfiguaration._deviceManager._mfdevice.ConnectToTinyBooter();
                            networkconfig = null;
                            networkconfig = new RENVABEX_NetworkConfiguration(tinyconfiguaration._deviceManager._mfdevice);
                            networkconfig.Load();
                            networkconfig.currentNetworkIndex = 0;
                            networkconfig.Load(networkconfig.currentNetworkIndex);

                            networkconfig.m_cfg.ipaddr = StaticIP_dec;
                            networkconfig.m_cfg.subnetmask = SubnetMask_dec;
                            networkconfig.m_cfg.gateway = DefaultGateway_dec;
                            networkconfig.m_cfg.dnsServer1 = DSN1_dec;
                            networkconfig.m_cfg.dnsServer2 = DSN2_dec;
                            networkconfig.m_cfg.flags = (uint)(enabledhcp ? 1 : 0);
                            networkconfig.MacAddress = tinyconfiguaration._deviceManager.ConverMacAddressToArrayString(page0_tb_MacAddress.Text);
                            networkconfig.currentNetworkIndex = 0;

                            networkconfig.Save(0);
                        }
                    }
                }
                // Apply is disabled after a save, so another apply needs a fresh load. A reconnect
                // that failed has shown its own message and saved nothing.
                this.bt_network_apply_page0.Enabled = false;
                // Shown only when the static isSaved flag is set; otherwise the apply ends without
                // a message.
                if (RENVABEX_NetworkConfiguration.isSaved)
                    MessageBox.Show("Network configuration has been saved successfully.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Information);
                #endregion
            }
            catch (Exception)
            {
                // Dropping networkconfig forces the next load to reconnect.
                networkconfig = null;
                bt_network_apply_page0.Enabled = false;
                if (NETUtil.ConvertUtil.FindSubString(tinyconfiguaration._connectionform.cb_DeviceName.Text, "USBizi_"))
                {
                    MessageBox.Show("Device has an old or unsupported configuration.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("No response from device.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                // Also after an early return on a refused field.
                tinyconfiguaration.active_usb_event = true;
            }
            // Early returns inside the try reset the cursor themselves; this line covers normal
            // completion and the catch.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Same flow as the page-0 load, for interface index 1 and the page-1 controls.
        /// </summary>
        private void bt_network_load_page1_Click(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            tinyconfiguaration.active_usb_event = false;

            try
            {
                #region get network configuratioen

                // Reuse needs an existing object, no TinyCLR connection and isSaved false;
                // otherwise the device is reconnected.
                if ((networkconfig != null) && !tinyconfiguaration._deviceManager._mfdevice.GetEngine().IsConnectedToTinyCLR && !RENVABEX_NetworkConfiguration.isSaved)
                {
                    networkconfig.currentNetworkIndex = 1;
                    networkconfig.Load(networkconfig.currentNetworkIndex);
                }
                else
                {
                    if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex, 5))
                    {
                        tinyconfiguaration._deviceManager._mfdevice.ConnectToTinyBooter();
                        networkconfig = null;
                        networkconfig = new RENVABEX_NetworkConfiguration(tinyconfiguaration._deviceManager._mfdevice);
                        networkconfig.Load();
                        networkconfig.currentNetworkIndex = 1;
                        networkconfig.Load(networkconfig.currentNetworkIndex);
                    }
                }
                #endregion
                page1_tb_StaticIPAddress.Text = networkconfig.IpAddress.ToString();
                page1_tb_SubetMask.Text = networkconfig.SubNetMask.ToString();
                page1_tb_MacAddress.Text = "";
                for (int i = 0; i < networkconfig.MacAddress.Length; i++)
                {
                    page1_tb_MacAddress.Text += NETUtil.ConvertUtil.IntToStringHex(networkconfig.MacAddress[i]);
                    if (i < networkconfig.MacAddress.Length - 1) page1_tb_MacAddress.Text += "-";
                }
                page1_chkbox_DHCP.Checked = networkconfig.EnableDhcp;
                page1_tb_DSN1.Text = networkconfig.PrimaryDns.ToString();
                page1_tb_DSN2.Text = networkconfig.SecondaryDns.ToString();
                page1_tb_DefaultGateway.Text = networkconfig.Gateway.ToString();

                bt_network_apply_page1.Enabled = true;
            }
            catch
            {
                bt_network_apply_page1.Enabled = false;
                networkconfig = null;
                if (NETUtil.ConvertUtil.FindSubString(tinyconfiguaration._connectionform.cb_DeviceName.Text, "USBizi_"))
                {
                    MessageBox.Show("Device has an old or unsupported configuration.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("No response from device.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            tinyconfiguaration.active_usb_event = true;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Same flow as the page-0 apply for index 1; here the confirmation and isSaved check are
        /// inside the try, so the finally also runs after them.
        /// </summary>
        private void bt_network_apply_page1_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                DialogResult dlgResult = MessageBox.Show
                                            ("Network configuration will be changed. Are you sure you want to continue?",
                                             "FEZ Config", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                if (dlgResult != DialogResult.OK)
                {
                    this.Cursor = Cursors.Default;
                    return;
                }

                // Refuses further applies once isSaved is set, until the user loads again.
                if (RENVABEX_NetworkConfiguration.isSaved)
                {
                    this.Cursor = Cursors.Default;
                    bt_network_apply_page1.Enabled = false;
                    MessageBox.Show("The network configuaration has been changed. Please re-load again!", "FEZ Config", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                    return;
                }

                tinyconfiguaration.active_usb_event = false;

                #region check data
                // Only the boolean result of each check is used; the values come from
                // Convert4BytesAddressStringToInt.
                IPAddress ip;

                if (!tinyconfiguaration._deviceManager.CheckDecimalToIp("Invalid IP address", this.page1_tb_StaticIPAddress, out ip))
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
                uint StaticIP_dec = tinyconfiguaration._deviceManager.Convert4BytesAddressStringToInt(page1_tb_StaticIPAddress.Text);

                if (!tinyconfiguaration._deviceManager.CheckDecimalToIp("Invalid Subnet Mask address", this.page1_tb_SubetMask, out ip))
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
                uint SubnetMask_dec = tinyconfiguaration._deviceManager.Convert4BytesAddressStringToInt(page1_tb_SubetMask.Text);

                if (!tinyconfiguaration._deviceManager.CheckDecimalToIp("Invalid Defult Gateway address", this.page1_tb_DefaultGateway, out ip))
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
                uint DefaultGateway_dec = tinyconfiguaration._deviceManager.Convert4BytesAddressStringToInt(page1_tb_DefaultGateway.Text);

                UInt64 MacAddress_dec;
                try
                {
                    MacAddress_dec = tinyconfiguaration._deviceManager.Convert6BytesMacAddressStringToInt(this.page1_tb_MacAddress.Text);
                    if (MacAddress_dec == UInt64.MaxValue)
                    {
                        MessageBox.Show("Invalid MAC address", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                catch
                {
                    MessageBox.Show("Invalid MAC address", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Cursor = Cursors.Default;
                    return;
                }

                if (!tinyconfiguaration._deviceManager.CheckDecimalToIp("Invalid Primary DSN address", this.page1_tb_DSN1, out ip))
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
                uint DSN1_dec = tinyconfiguaration._deviceManager.Convert4BytesAddressStringToInt(page1_tb_DSN1.Text);

                if (!tinyconfiguaration._deviceManager.CheckDecimalToIp("Invalid Second DSN address", this.page1_tb_DSN2, out ip))
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
                uint DSN2_dec = tinyconfiguaration._deviceManager.Convert4BytesAddressStringToInt(page1_tb_DSN2.Text);

                Boolean enabledhcp = page1_chkbox_DHCP.Checked;
                #endregion
                // Moves the shared object to index 1 and reloads it when another tab used it last.
                if (networkconfig.currentNetworkIndex != 1)
                {
                    networkconfig.currentNetworkIndex = 1;
                    networkconfig.Load(networkconfig.currentNetworkIndex);
                }

                networkconfig.m_cfg.ipaddr = StaticIP_dec;
                networkconfig.m_cfg.subnetmask = SubnetMask_dec;
                networkconfig.m_cfg.gateway = DefaultGateway_dec;
                networkconfig.m_cfg.dnsServer1 = DSN1_dec;
                networkconfig.m_cfg.dnsServer2 = DSN2_dec;
                // DHCP is stored as flags 1 or 0.
                networkconfig.m_cfg.flags = (uint)(enabledhcp ? 1 : 0);
                networkconfig.MacAddress = tinyconfiguaration._deviceManager.ConverMacAddressToArrayString(page1_tb_MacAddress.Text);
                networkconfig.currentNetworkIndex = 1;

                if (!tinyconfiguaration._deviceManager._mfdevice.GetEngine().IsConnectedToTinyCLR)
                {
                    networkconfig.Save(1);
                }
                else
                {
                    // Reconnect path: a new object is loaded and every value is written to it
                    // again before Save(1).
                    if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex, 5))
                    {
                        if (tinyconfiguaration._deviceManager._mfdevice != null)
                        {
                            tinyconfiguaration._deviceManager._mfdevice.ConnectToTinyBooter();
                            networkconfig = null;
                            networkconfig = new RENVABEX_NetworkConfiguration(tinyconfiguaration._deviceManager._mfdevice);
                            networkconfig.Load();
                            networkconfig.currentNetworkIndex = 1;
                            networkconfig.Load(networkconfig.currentNetworkIndex);

                            networkconfig.m_cfg.ipaddr = StaticIP_dec;
                            networkconfig.m_cfg.subnetmask = SubnetMask_dec;
                            networkconfig.m_cfg.gateway = DefaultGateway_dec;
                            networkconfig.m_cfg.dnsServer1 = DSN1_dec;
                            networkconfig.m_cfg.dnsServer2 = DSN2_dec;
                            networkconfig.m_cfg.flags = (uint)(enabledhcp ? 1 : 0);
                            networkconfig.MacAddress = tinyconfiguaration._deviceManager.ConverMacAddressToArrayString(page1_tb_MacAddress.Text);
                            networkconfig.Save(networkconfig.currentNetworkIndex);
                        }
                    }
                }
                // Disabled after any apply that got past validation; a new apply needs a new load.
                this.bt_network_apply_page1.Enabled = false;
                if (RENVABEX_NetworkConfiguration.isSaved)
                    MessageBox.Show("Network configuration has been saved successfully.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception)
            {
                networkconfig = null;
                bt_network_apply_page1.Enabled = false;
                if (NETUtil.ConvertUtil.FindSubString(tinyconfiguaration._connectionform.cb_DeviceName.Text, "USBizi_"))
                {
                    MessageBox.Show("Device has an old or unsupported configuration.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("No response from device.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                // Also after an early return on a refused field.
                tinyconfiguaration.active_usb_event = true;
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Loads interface 2 like the other tabs, then fills the wireless fields from
        /// wirelessconfig. Any exception clears both networkconfig and wirelessconfig.
        /// </summary>
        private void bt_network_load_page2_Click(object sender, System.EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            tinyconfiguaration.active_usb_event = false;

            try
            {
                #region get network configuratioen
                if ((networkconfig != null) && !tinyconfiguaration._deviceManager._mfdevice.GetEngine().IsConnectedToTinyCLR && !RENVABEX_NetworkConfiguration.isSaved)
                {
                    networkconfig.currentNetworkIndex = 2;
                    networkconfig.Load(networkconfig.currentNetworkIndex);
                }
                else
                {
                    if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex, 5))
                    {
                        // Cleared before the _mfdevice check, so a null device leaves
                        // networkconfig null and the field reads below throw into the catch.
                        networkconfig = null;
                        if (tinyconfiguaration._deviceManager._mfdevice != null)
                        {
                            tinyconfiguaration._deviceManager._mfdevice.ConnectToTinyBooter();
                            networkconfig = new RENVABEX_NetworkConfiguration(tinyconfiguaration._deviceManager._mfdevice);
                            networkconfig.Load();
                            networkconfig.currentNetworkIndex = 2;
                            networkconfig.Load(networkconfig.currentNetworkIndex);
                        }
                    }
                }
                #endregion
                page2_tb_StaticIPAddress.Text = networkconfig.IpAddress.ToString();
                page2_tb_SubetMask.Text = networkconfig.SubNetMask.ToString();
                page2_tb_MacAddress.Text = "";
                for (int i = 0; i < networkconfig.MacAddress.Length; i++)
                {
                    page2_tb_MacAddress.Text += NETUtil.ConvertUtil.IntToStringHex(networkconfig.MacAddress[i]);
                    if (i < networkconfig.MacAddress.Length - 1) page2_tb_MacAddress.Text += "-";
                }
                page2_chkbox_DHCP.Checked = networkconfig.EnableDhcp;
                page2_tb_DSN1.Text = networkconfig.PrimaryDns.ToString();
                page2_tb_DSN2.Text = networkconfig.SecondaryDns.ToString();
                page2_tb_DefaultGateway.Text = networkconfig.Gateway.ToString();

                // The wireless object is created and loaded only when none exists, so later loads
                // show its cached values until an exception or an apply replaces it.
                if (wirelessconfig == null)
                {
                    wirelessconfig = new RENVABEX_WirelessConfiguration(tinyconfiguaration._deviceManager._mfdevice);
                    if (wirelessconfig != null)
                    {
                        wirelessconfig.Load();
                    }
                }
                #region display wirelss
                if (wirelessconfig != null)
                {
                    textBoxPassPhrase.Text = wirelessconfig.PassPhrase;
                    // Inverts the apply formula: a length of 32 gives log2(32 / 8) = 2, the
                    // "256-bit" entry.
                    int netkeyIndex = ((int)System.Math.Log((double)wirelessconfig.NetworkKeyLength / 8, 2));
                    // An index outside 0..5, for example from a length of 0 or above 256, selects
                    // the last entry.
                    comboBoxNetKey.SelectedIndex = ((netkeyIndex < comboBoxNetKey.Items.Count) && (netkeyIndex >= 0)) ? netkeyIndex : (comboBoxNetKey.Items.Count - 1);
                    textBoxNetworkKey.Text = wirelessconfig.NetworkKey;
                    textBoxSSID.Text = wirelessconfig.SSID;
                    // SelectedIndex throws ArgumentOutOfRangeException for indexes outside the
                    // list; the exception is ignored, and if the authentication value throws, the
                    // encryption box is not set.
                    try
                    {
                        comboBoxAuthentication.SelectedIndex = wirelessconfig.Authentication;
                        comboBoxEncryption.SelectedIndex = wirelessconfig.Encryption;
                    }
                    catch (Exception)
                    {

                    }
                    checkBoxEncryptConfigData.Checked = wirelessconfig.UseEncryption;
                }
                #endregion
                // Reached only when the network and wireless values have both been shown.
                bt_network_apply_page2.Enabled = true;
            }
            catch
            {
                // Both shared objects are dropped so the next load reconnects for each.
                bt_network_apply_page2.Enabled = false;
                networkconfig = null;
                wirelessconfig = null;
                if (NETUtil.ConvertUtil.FindSubString(tinyconfiguaration._connectionform.cb_DeviceName.Text, "USBizi_"))
                {
                    MessageBox.Show("Device has an old or unsupported configuration.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("No response from device.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            this.Cursor = Cursors.Default;
            tinyconfiguaration.active_usb_event = true;
        }

        /// <summary>
        /// Applies interface 2 like the other tabs and then saves the wireless settings through a
        /// separate connection. The success message needs both the network save flag and the
        /// wireless save.
        /// </summary>
        private void bt_network_apply_page2_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                DialogResult dlgResult = MessageBox.Show
                    ("Network configuration will be changed. Are you sure you want to continue?",
                     "FEZ Config", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                if (dlgResult != DialogResult.OK)
                {
                    this.Cursor = Cursors.Default;
                    return;
                }

                if (RENVABEX_NetworkConfiguration.isSaved)
                {
                    this.Cursor = Cursors.Default;
                    bt_network_apply_page2.Enabled = false;
                    MessageBox.Show("The network configuaration has been changed. Please re-load again!", "FEZ Config", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                    return;
                }

                // Cleared only after the dialogs; the finally sets it again on every exit.
                tinyconfiguaration.active_usb_event = false;

                #region check data
                IPAddress ip;

                // Same six-field validation as the other tabs; the wireless fields are checked
                // only later by ValidateWirelessData.
                if (!tinyconfiguaration._deviceManager.CheckDecimalToIp("Invalid IP address", this.page2_tb_StaticIPAddress, out ip))
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
                uint StaticIP_dec = tinyconfiguaration._deviceManager.Convert4BytesAddressStringToInt(page2_tb_StaticIPAddress.Text);

                if (!tinyconfiguaration._deviceManager.CheckDecimalToIp("Invalid Subnet Mask address", this.page2_tb_SubetMask, out ip))
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
                uint SubnetMask_dec = tinyconfiguaration._deviceManager.Convert4BytesAddressStringToInt(page2_tb_SubetMask.Text);

                if (!tinyconfiguaration._deviceManager.CheckDecimalToIp("Invalid Defult Gateway address", this.page2_tb_DefaultGateway, out ip))
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
                uint DefaultGateway_dec = tinyconfiguaration._deviceManager.Convert4BytesAddressStringToInt(page2_tb_DefaultGateway.Text);

                UInt64 MacAddress_dec;
                try
                {
                    MacAddress_dec = tinyconfiguaration._deviceManager.Convert6BytesMacAddressStringToInt(this.page2_tb_MacAddress.Text);
                    if (MacAddress_dec == UInt64.MaxValue)
                    {
                        MessageBox.Show("Invalid MAC address", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        this.Cursor = Cursors.Default;
                        return;
                    }
                }
                catch
                {
                    MessageBox.Show("Invalid MAC address", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.Cursor = Cursors.Default;
                    return;
                }

                if (!tinyconfiguaration._deviceManager.CheckDecimalToIp("Invalid Primary DSN address", this.page2_tb_DSN1, out ip))
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
                uint DSN1_dec = tinyconfiguaration._deviceManager.Convert4BytesAddressStringToInt(page2_tb_DSN1.Text);

                if (!tinyconfiguaration._deviceManager.CheckDecimalToIp("Invalid Second DSN address", this.page2_tb_DSN2, out ip))
                {
                    this.Cursor = Cursors.Default;
                    return;
                }
                uint DSN2_dec = tinyconfiguaration._deviceManager.Convert4BytesAddressStringToInt(page2_tb_DSN2.Text);

                Boolean enabledhcp = page2_chkbox_DHCP.Checked;
                #endregion

                #region apply

                // Moves the shared object to index 2 and reloads it if another tab used it last.
                if (networkconfig.currentNetworkIndex != 2)
                {
                    networkconfig.currentNetworkIndex = 2;
                    networkconfig.Load(networkconfig.currentNetworkIndex);
                }

                networkconfig.m_cfg.ipaddr = StaticIP_dec;
                networkconfig.m_cfg.subnetmask = SubnetMask_dec;
                networkconfig.m_cfg.gateway = DefaultGateway_dec;
                networkconfig.m_cfg.dnsServer1 = DSN1_dec;
                networkconfig.m_cfg.dnsServer2 = DSN2_dec;
                networkconfig.m_cfg.flags = (uint)(enabledhcp ? 1 : 0);
                networkconfig.MacAddress = tinyconfiguaration._deviceManager.ConverMacAddressToArrayString(page2_tb_MacAddress.Text);

                // Without a TinyCLR connection the prepared object is saved as index 2.
                if (!tinyconfiguaration._deviceManager._mfdevice.GetEngine().IsConnectedToTinyCLR)
                {
                    networkconfig.Save(2);
                }
                else
                {
                    if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex, 5))
                    {
                        if (tinyconfiguaration._deviceManager._mfdevice != null)
                        {
                            tinyconfiguaration._deviceManager._mfdevice.ConnectToTinyBooter();
                            // Replaces the prepared object with one loaded after
                            // ConnectToTinyBooter, so all values are written again.
                            networkconfig = new RENVABEX_NetworkConfiguration(tinyconfiguaration._deviceManager._mfdevice);
                            networkconfig.Load();
                            networkconfig.currentNetworkIndex = 2;
                            networkconfig.Load(networkconfig.currentNetworkIndex);

                            networkconfig.m_cfg.ipaddr = StaticIP_dec;
                            networkconfig.m_cfg.subnetmask = SubnetMask_dec;
                            networkconfig.m_cfg.gateway = DefaultGateway_dec;
                            networkconfig.m_cfg.dnsServer1 = DSN1_dec;
                            networkconfig.m_cfg.dnsServer2 = DSN2_dec;
                            networkconfig.m_cfg.flags = (uint)(enabledhcp ? 1 : 0);
                            networkconfig.MacAddress = tinyconfiguaration._deviceManager.ConverMacAddressToArrayString(page2_tb_MacAddress.Text);
                            networkconfig.Save(networkconfig.currentNetworkIndex);
                        }

                    }
                }

                // Blocks the UI thread for one second between the network save and the wireless
                // reconnect.
                System.Threading.Thread.Sleep(1000);
                // Stays null when the reconnect below fails, so the next WiFi load builds a fresh
                // wireless object.
                wirelessconfig = null;
                bool wirelessSaved = false;
                // The wireless part always goes through ConnectToDevice and ConnectToTinyBooter,
                // whatever the TinyCLR state.
                if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex, 5))
                {
                    if (tinyconfiguaration._deviceManager._mfdevice != null)
                    {
                        tinyconfiguaration._deviceManager._mfdevice.ConnectToTinyBooter();
                        wirelessconfig = new RENVABEX_WirelessConfiguration(tinyconfiguaration._deviceManager._mfdevice);
                        wirelessconfig.Load();
                        // Loads the device's wireless values, overwrites them with the form's
                        // inputs and saves; a false result has already focused the failing box and
                        // nothing is saved.
                        if (ValidateWirelessData(ref wirelessconfig))
                        {
                            wirelessconfig.Save();
                            wirelessSaved = true;
                        }
                    }
                }
                #endregion
                this.bt_network_apply_page2.Enabled = false;
                // Without both saves no message appears, although the network part may already be
                // saved.
                if (RENVABEX_NetworkConfiguration.isSaved && wirelessSaved)
                    MessageBox.Show("Network configuration has been saved successfully.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception)
            {
                // Both shared objects are dropped so the next load reconnects.
                networkconfig = null;
                wirelessconfig = null;
                bt_network_apply_page2.Enabled = false;
                if (NETUtil.ConvertUtil.FindSubString(tinyconfiguaration._connectionform.cb_DeviceName.Text, "USBizi_"))
                {
                    MessageBox.Show("Device has an old or unsupported configuration.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("No response from device.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            finally
            {
                // Also after an early return on a refused field.
                tinyconfiguaration.active_usb_event = true;
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// DHCP on disables the static IP, mask and gateway boxes; DNS and MAC stay editable, and
        /// all boxes are still validated and written on apply.
        /// </summary>
        private void page0_chkbox_DHCP_CheckedChanged(object sender, System.EventArgs e)
        {
            page0_tb_StaticIPAddress.Enabled = !page0_chkbox_DHCP.Checked;
            page0_tb_SubetMask.Enabled = !page0_chkbox_DHCP.Checked;
            page0_tb_DefaultGateway.Enabled = !page0_chkbox_DHCP.Checked;
        }

        /// <summary>
        /// Same rule as the page-0 handler for the page-1 boxes.
        /// </summary>
        private void page1_chkbox_DHCP_CheckedChanged(object sender, System.EventArgs e)
        {
            page1_tb_StaticIPAddress.Enabled = !page1_chkbox_DHCP.Checked;
            page1_tb_SubetMask.Enabled = !page1_chkbox_DHCP.Checked;
            page1_tb_DefaultGateway.Enabled = !page1_chkbox_DHCP.Checked;
        }

        /// <summary>
        /// Same rule as the page-0 handler for the page-2 network boxes; the wireless fields are
        /// unaffected.
        /// </summary>
        private void page2_chkbox_DHCP_CheckedChanged(object sender, System.EventArgs e)
        {
            page2_tb_StaticIPAddress.Enabled = !page2_chkbox_DHCP.Checked;
            page2_tb_SubetMask.Enabled = !page2_chkbox_DHCP.Checked;
            page2_tb_DefaultGateway.Enabled = !page2_chkbox_DHCP.Checked;
        }

        /// <summary>
        /// Wired to the page-0 Click event; clicking the page performs no work here.
        /// </summary>
        private void tabpage0_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Parameterless delegate that lets RefreshNetworkConfigForm pass ShowNetworkConfigForm to
        /// Invoke.
        /// </summary>
        private delegate void RefeshForm();
    }
}
