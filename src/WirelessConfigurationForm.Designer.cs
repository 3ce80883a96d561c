using System;
using System.Windows.Forms;

namespace BrariDex
{
    public class WirelessConfigurationForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.bt_wirelesscfg_load = new System.Windows.Forms.Button();
            this.bt_wirelesscfg_apply = new System.Windows.Forms.Button();
            this.comboBoxAuthentication = new System.Windows.Forms.ComboBox();
            this.comboBoxEncryption = new System.Windows.Forms.ComboBox();
            this.checkBox80211a = new System.Windows.Forms.CheckBox();
            this.checkBox80211b = new System.Windows.Forms.CheckBox();
            this.checkBox80211g = new System.Windows.Forms.CheckBox();
            this.checkBox80211n = new System.Windows.Forms.CheckBox();
            this.checkBoxEncryptConfigData = new System.Windows.Forms.CheckBox();
            this.textBoxPassPhrase = new System.Windows.Forms.TextBox();
            this.comboBoxNetKey = new System.Windows.Forms.ComboBox();
            this.textBoxNetworkKey = new System.Windows.Forms.TextBox();
            this.textBoxReKeyInternal = new System.Windows.Forms.TextBox();
            this.textBoxSSID = new System.Windows.Forms.TextBox();
            this.transparentLabel8 = new Flex.TransparentLabel();
            this.transparentLabel7 = new Flex.TransparentLabel();
            this.transparentLabel6 = new Flex.TransparentLabel();
            this.transparentLabel5 = new Flex.TransparentLabel();
            this.transparentLabel4 = new Flex.TransparentLabel();
            this.transparentLabel3 = new Flex.TransparentLabel();
            this.transparentLabel2 = new Flex.TransparentLabel();
            this.transparentLabel1 = new Flex.TransparentLabel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // bt_wirelesscfg_load
            // 
            this.bt_wirelesscfg_load.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bt_wirelesscfg_load.Location = new System.Drawing.Point(300, 339);
            this.bt_wirelesscfg_load.Name = "bt_wirelesscfg_load";
            this.bt_wirelesscfg_load.Size = new System.Drawing.Size(130, 23);
            this.bt_wirelesscfg_load.TabIndex = 0;
            this.bt_wirelesscfg_load.Text = "Load from device";
            this.bt_wirelesscfg_load.UseVisualStyleBackColor = true;
            this.bt_wirelesscfg_load.Click += new System.EventHandler(this.bt_wirelesscfg_load_Click);
            // 
            // bt_wirelesscfg_apply
            // 
            this.bt_wirelesscfg_apply.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bt_wirelesscfg_apply.Location = new System.Drawing.Point(450, 339);
            this.bt_wirelesscfg_apply.Name = "bt_wirelesscfg_apply";
            this.bt_wirelesscfg_apply.Size = new System.Drawing.Size(130, 23);
            this.bt_wirelesscfg_apply.TabIndex = 22;
            this.bt_wirelesscfg_apply.Text = "Apply to device";
            this.bt_wirelesscfg_apply.UseVisualStyleBackColor = true;
            this.bt_wirelesscfg_apply.Click += new System.EventHandler(this.bt_wirelesscfg_apply_Click);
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
            this.comboBoxAuthentication.Location = new System.Drawing.Point(130, 86);
            this.comboBoxAuthentication.Name = "comboBoxAuthentication";
            this.comboBoxAuthentication.Size = new System.Drawing.Size(136, 21);
            this.comboBoxAuthentication.TabIndex = 23;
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
            this.comboBoxEncryption.Location = new System.Drawing.Point(130, 127);
            this.comboBoxEncryption.Name = "comboBoxEncryption";
            this.comboBoxEncryption.Size = new System.Drawing.Size(136, 21);
            this.comboBoxEncryption.TabIndex = 24;
            // 
            // checkBox80211a
            // 
            this.checkBox80211a.AutoSize = true;
            this.checkBox80211a.BackgroundImage = global::BrariDex.Properties.Resources.BackGround8;
            this.checkBox80211a.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.checkBox80211a.Location = new System.Drawing.Point(120, 171);
            this.checkBox80211a.Name = "checkBox80211a";
            this.checkBox80211a.Size = new System.Drawing.Size(65, 17);
            this.checkBox80211a.TabIndex = 25;
            this.checkBox80211a.Text = "802.11a";
            this.checkBox80211a.UseVisualStyleBackColor = true;
            // 
            // checkBox80211b
            // 
            this.checkBox80211b.AutoSize = true;
            this.checkBox80211b.BackgroundImage = global::BrariDex.Properties.Resources.BackGround8;
            this.checkBox80211b.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.checkBox80211b.Location = new System.Drawing.Point(191, 171);
            this.checkBox80211b.Name = "checkBox80211b";
            this.checkBox80211b.Size = new System.Drawing.Size(65, 17);
            this.checkBox80211b.TabIndex = 26;
            this.checkBox80211b.Text = "802.11b";
            this.checkBox80211b.UseVisualStyleBackColor = true;
            // 
            // checkBox80211g
            // 
            this.checkBox80211g.AutoSize = true;
            this.checkBox80211g.BackgroundImage = global::BrariDex.Properties.Resources.BackGround8;
            this.checkBox80211g.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.checkBox80211g.Location = new System.Drawing.Point(120, 211);
            this.checkBox80211g.Name = "checkBox80211g";
            this.checkBox80211g.Size = new System.Drawing.Size(65, 17);
            this.checkBox80211g.TabIndex = 27;
            this.checkBox80211g.Text = "802.11g";
            this.checkBox80211g.UseVisualStyleBackColor = true;
            // 
            // checkBox80211n
            // 
            this.checkBox80211n.AutoSize = true;
            this.checkBox80211n.BackgroundImage = global::BrariDex.Properties.Resources.BackGround8;
            this.checkBox80211n.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.checkBox80211n.Location = new System.Drawing.Point(191, 211);
            this.checkBox80211n.Name = "checkBox80211n";
            this.checkBox80211n.Size = new System.Drawing.Size(65, 17);
            this.checkBox80211n.TabIndex = 28;
            this.checkBox80211n.Text = "802.11n";
            this.checkBox80211n.UseVisualStyleBackColor = true;
            // 
            // checkBoxEncryptConfigData
            // 
            this.checkBoxEncryptConfigData.AutoSize = true;
            this.checkBoxEncryptConfigData.BackgroundImage = global::BrariDex.Properties.Resources.BackGround8;
            this.checkBoxEncryptConfigData.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.checkBoxEncryptConfigData.Location = new System.Drawing.Point(120, 251);
            this.checkBoxEncryptConfigData.Name = "checkBoxEncryptConfigData";
            this.checkBoxEncryptConfigData.Size = new System.Drawing.Size(59, 17);
            this.checkBoxEncryptConfigData.TabIndex = 29;
            this.checkBoxEncryptConfigData.Text = "Enable";
            this.checkBoxEncryptConfigData.UseVisualStyleBackColor = true;
            // 
            // textBoxPassPhrase
            // 
            this.textBoxPassPhrase.Location = new System.Drawing.Point(379, 86);
            this.textBoxPassPhrase.Name = "textBoxPassPhrase";
            this.textBoxPassPhrase.Size = new System.Drawing.Size(194, 20);
            this.textBoxPassPhrase.TabIndex = 31;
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
            this.comboBoxNetKey.Location = new System.Drawing.Point(379, 127);
            this.comboBoxNetKey.Name = "comboBoxNetKey";
            this.comboBoxNetKey.Size = new System.Drawing.Size(194, 21);
            this.comboBoxNetKey.TabIndex = 32;
            // 
            // textBoxNetworkKey
            // 
            this.textBoxNetworkKey.Location = new System.Drawing.Point(379, 166);
            this.textBoxNetworkKey.Name = "textBoxNetworkKey";
            this.textBoxNetworkKey.Size = new System.Drawing.Size(194, 20);
            this.textBoxNetworkKey.TabIndex = 33;
            // 
            // textBoxReKeyInternal
            // 
            this.textBoxReKeyInternal.Location = new System.Drawing.Point(379, 206);
            this.textBoxReKeyInternal.Name = "textBoxReKeyInternal";
            this.textBoxReKeyInternal.Size = new System.Drawing.Size(194, 20);
            this.textBoxReKeyInternal.TabIndex = 34;
            // 
            // textBoxSSID
            // 
            this.textBoxSSID.Location = new System.Drawing.Point(379, 246);
            this.textBoxSSID.Name = "textBoxSSID";
            this.textBoxSSID.Size = new System.Drawing.Size(194, 20);
            this.textBoxSSID.TabIndex = 35;
            // 
            // transparentLabel8
            // 
            this.transparentLabel8.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel8.Location = new System.Drawing.Point(290, 91);
            this.transparentLabel8.Name = "transparentLabel8";
            this.transparentLabel8.Size = new System.Drawing.Size(91, 23);
            this.transparentLabel8.TabIndex = 30;
            this.transparentLabel8.TabStop = false;
            this.transparentLabel8.Text = "Pass phrase";
            this.transparentLabel8.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel7
            // 
            this.transparentLabel7.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel7.Location = new System.Drawing.Point(290, 251);
            this.transparentLabel7.Name = "transparentLabel7";
            this.transparentLabel7.Size = new System.Drawing.Size(91, 23);
            this.transparentLabel7.TabIndex = 7;
            this.transparentLabel7.TabStop = false;
            this.transparentLabel7.Text = "SSID";
            this.transparentLabel7.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel6
            // 
            this.transparentLabel6.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel6.Location = new System.Drawing.Point(290, 211);
            this.transparentLabel6.Name = "transparentLabel6";
            this.transparentLabel6.Size = new System.Drawing.Size(91, 23);
            this.transparentLabel6.TabIndex = 6;
            this.transparentLabel6.TabStop = false;
            this.transparentLabel6.Text = "ReKey Internal";
            this.transparentLabel6.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel5
            // 
            this.transparentLabel5.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel5.Location = new System.Drawing.Point(290, 132);
            this.transparentLabel5.Name = "transparentLabel5";
            this.transparentLabel5.Size = new System.Drawing.Size(91, 23);
            this.transparentLabel5.TabIndex = 5;
            this.transparentLabel5.TabStop = false;
            this.transparentLabel5.Text = "Network Key";
            this.transparentLabel5.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel4
            // 
            this.transparentLabel4.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel4.Location = new System.Drawing.Point(23, 251);
            this.transparentLabel4.Name = "transparentLabel4";
            this.transparentLabel4.Size = new System.Drawing.Size(115, 23);
            this.transparentLabel4.TabIndex = 4;
            this.transparentLabel4.TabStop = false;
            this.transparentLabel4.Text = "Encrypt Config";
            this.transparentLabel4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel3.Location = new System.Drawing.Point(23, 171);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(91, 23);
            this.transparentLabel3.TabIndex = 3;
            this.transparentLabel3.TabStop = false;
            this.transparentLabel3.Text = "Radio";
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel2.Location = new System.Drawing.Point(23, 132);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(91, 23);
            this.transparentLabel2.TabIndex = 2;
            this.transparentLabel2.TabStop = false;
            this.transparentLabel2.Text = "Encryption";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel1.Location = new System.Drawing.Point(23, 91);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(91, 23);
            this.transparentLabel1.TabIndex = 1;
            this.transparentLabel1.TabStop = false;
            this.transparentLabel1.Text = "Authentication";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // groupBox1
            // 
            this.groupBox1.BackgroundImage = global::BrariDex.Properties.Resources.BackGround8;
            this.groupBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(572, 309);
            this.groupBox1.TabIndex = 36;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Wireless Configuration";
            // 
            // WirelessConfigurationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::BrariDex.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.bt_wirelesscfg_apply);
            this.Controls.Add(this.bt_wirelesscfg_load);
            this.Controls.Add(this.textBoxSSID);
            this.Controls.Add(this.textBoxReKeyInternal);
            this.Controls.Add(this.textBoxNetworkKey);
            this.Controls.Add(this.comboBoxNetKey);
            this.Controls.Add(this.textBoxPassPhrase);
            this.Controls.Add(this.transparentLabel8);
            this.Controls.Add(this.checkBoxEncryptConfigData);
            this.Controls.Add(this.checkBox80211n);
            this.Controls.Add(this.checkBox80211g);
            this.Controls.Add(this.checkBox80211b);
            this.Controls.Add(this.checkBox80211a);
            this.Controls.Add(this.comboBoxEncryption);
            this.Controls.Add(this.comboBoxAuthentication);
            this.Controls.Add(this.transparentLabel7);
            this.Controls.Add(this.transparentLabel6);
            this.Controls.Add(this.transparentLabel5);
            this.Controls.Add(this.transparentLabel4);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "WirelessConfigurationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Load += new System.EventHandler(this.WirelessConfigurationForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button bt_wirelesscfg_load;
        private Flex.TransparentLabel transparentLabel1;
        private Flex.TransparentLabel transparentLabel2;
        private Flex.TransparentLabel transparentLabel3;
        private Flex.TransparentLabel transparentLabel4;
        private Flex.TransparentLabel transparentLabel5;
        private Flex.TransparentLabel transparentLabel6;
        private Flex.TransparentLabel transparentLabel7;
        private System.Windows.Forms.Button bt_wirelesscfg_apply;
        private System.Windows.Forms.ComboBox comboBoxAuthentication;
        private System.Windows.Forms.ComboBox comboBoxEncryption;
        private System.Windows.Forms.CheckBox checkBox80211a;
        private System.Windows.Forms.CheckBox checkBox80211b;
        private System.Windows.Forms.CheckBox checkBox80211g;
        private System.Windows.Forms.CheckBox checkBox80211n;
        private System.Windows.Forms.CheckBox checkBoxEncryptConfigData;
        private Flex.TransparentLabel transparentLabel8;
        private System.Windows.Forms.TextBox textBoxPassPhrase;
        private System.Windows.Forms.ComboBox comboBoxNetKey;
        private System.Windows.Forms.TextBox textBoxNetworkKey;
        private System.Windows.Forms.TextBox textBoxReKeyInternal;
        private System.Windows.Forms.TextBox textBoxSSID;
        private System.Windows.Forms.GroupBox groupBox1;

        private TinyConfiguaration tinyconfiguaration = null;
        private BrariDex.Wireless_Configuration.RENVABEX_WirelessConfiguration wirelessconfig = null;

        public WirelessConfigurationForm(TinyConfiguaration tinycfg)
		{
            InitializeComponent();
            tinyconfiguaration = tinycfg;
		}

        private void bt_wirelesscfg_load_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                tinyconfiguaration._lcdform.DisposeConfigHelper(true);
                tinyconfiguaration._wirelessform.DisposeConfigHelper(true);
                tinyconfiguaration._networkform.DisposeConfigHelper(true);
                LoadConfiguration();
                DisplayConfiguration();
            }
            catch (Exception)
            {
                if (NETUtil.ConvertUtil.FindSubString(tinyconfiguaration._connectionform.cb_DeviceName.Text, "USBizi_"))
                    MessageBox.Show("Device has an old or unsupported configuration.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                else
                    MessageBox.Show("No response from device.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            this.Cursor = Cursors.Default;
        }

        private void LoadConfiguration()
        {
            if (tinyconfiguaration._deviceManager.ConnectToDevice(tinyconfiguaration._currentDeviceIndex, 5))
            {
                wirelessconfig = new BrariDex.Wireless_Configuration.RENVABEX_WirelessConfiguration(tinyconfiguaration._deviceManager._mfdevice);
                if (wirelessconfig != null)
                {
                    tinyconfiguaration._deviceManager._mfdevice.ConnectToTinyBooter();
                    wirelessconfig.Load();
                }
            }
        }

        private void DisplayConfiguration()
        {
            if(wirelessconfig != null)
            {
                textBoxPassPhrase.Text = wirelessconfig.PassPhrase;

                int index = (int)Math.Log((wirelessconfig.NetworkKeyLength / 8.0), 2);
                if ((index < comboBoxNetKey.Items.Count) && (index >= 0))
                    comboBoxNetKey.SelectedIndex = index;
                else
                    comboBoxNetKey.SelectedIndex = comboBoxNetKey.Items.Count-1;

                textBoxNetworkKey.Text = wirelessconfig.NetworkKey;
                textBoxReKeyInternal.Text = wirelessconfig.ReKeyInternal;
                textBoxSSID.Text = wirelessconfig.SSID;

                checkBox80211a.Checked = ((wirelessconfig.Radio & 1) != 0) ? true : false;
                checkBox80211b.Checked = ((wirelessconfig.Radio & 2) != 0) ? true : false;
                checkBox80211g.Checked = ((wirelessconfig.Radio & 4) != 0) ? true : false;
                checkBox80211n.Checked = ((wirelessconfig.Radio & 8) != 0) ? true : false;

                try
                {
                    comboBoxAuthentication.SelectedIndex = wirelessconfig.Authentication;
                    comboBoxEncryption.SelectedIndex = wirelessconfig.Encryption;
                }
                catch (Exception) { }    

                checkBoxEncryptConfigData.Checked = wirelessconfig.UseEncryption;
            }
        }

        public void ResetDisplay()
        {
            textBoxPassPhrase.Text = "";

            comboBoxNetKey.SelectedIndex = 0;

            textBoxNetworkKey.Text = "";
            textBoxReKeyInternal.Text = "";
            textBoxSSID.Text = "";

            checkBox80211a.Checked = false; ;
            checkBox80211b.Checked = false;
            checkBox80211g.Checked = false;
            checkBox80211n.Checked = false;

            try
            {
                comboBoxAuthentication.SelectedIndex = 0;
                comboBoxEncryption.SelectedIndex = 0;
            }
            catch (Exception) { }

            checkBoxEncryptConfigData.Checked = false;

            this.Update();
        }

        private bool ValidateWirelessData()
        {
            Object objToValidate = null;
            try
            {

                wirelessconfig.Authentication = comboBoxAuthentication.SelectedIndex;
                wirelessconfig.Encryption = comboBoxEncryption.SelectedIndex;

                int radio = (checkBox80211a.Checked ? 1 : 0) +
                            (checkBox80211b.Checked ? 2 : 0) +
                            (checkBox80211g.Checked ? 4 : 0) +
                            (checkBox80211n.Checked ? 8 : 0);

                wirelessconfig.Radio = radio;

                wirelessconfig.UseEncryption = checkBoxEncryptConfigData.Checked;

                objToValidate = textBoxPassPhrase;
                wirelessconfig.PassPhrase = textBoxPassPhrase.Text;
                wirelessconfig.NetworkKeyLength = (int)(Math.Pow(2, (double)comboBoxNetKey.SelectedIndex) * 8);

                objToValidate = textBoxNetworkKey;
                wirelessconfig.NetworkKey = textBoxNetworkKey.Text;

                wirelessconfig.ReKeyLength = textBoxReKeyInternal.Text.Length/2;
                objToValidate = textBoxReKeyInternal;
                wirelessconfig.ReKeyInternal = textBoxReKeyInternal.Text;

                objToValidate = textBoxSSID;
                wirelessconfig.SSID = textBoxSSID.Text;

                return true;
            }
            catch (Exception)
            {
                if (objToValidate != null)
                {
                    if (objToValidate is TextBox)
                    {
                        ((TextBox)objToValidate).Focus();
                        ((TextBox)objToValidate).Select(0, ((TextBox)objToValidate).Text.Length);
                    }
                }

                return false;
            }
        }

        private void WirelessConfigurationForm_Load(object sender, EventArgs e)
        {
            ResetDisplay();
        }

        public void DisposeConfigHelper(bool setnull)
        {
            if(wirelessconfig != null)
            {
                if(wirelessconfig.m_cfgHelper != null)
                    wirelessconfig.m_cfgHelper.Dispose();

                if(setnull)
                {
                    wirelessconfig.m_cfgHelper = null;
                    wirelessconfig = null;
                }
            }
        }

        private void bt_wirelesscfg_apply_Click(object sender, EventArgs e)
        {
            try
            {
                if (DialogResult.OK != MessageBox.Show("Wireless configuration will be changed. Are you sure you want to continue?", "FEZ Config", MessageBoxButtons.OKCancel, MessageBoxIcon.Information))
                    return;

                if (wirelessconfig == null)
                {
                    MessageBox.Show("No wireless configuration found. Press the button 'Load from device' to load wiress configuration from device.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                this.Cursor = Cursors.WaitCursor;

                if (ValidateWirelessData())
                {
                    wirelessconfig.Save();
                    MessageBox.Show("Wireless configuration has been saved successfully.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception)
            {
                if (NETUtil.ConvertUtil.FindSubString(tinyconfiguaration._connectionform.cb_DeviceName.Text, "USBizi_"))
                    MessageBox.Show("Device has an old or unsupported configuration.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                else
                    MessageBox.Show("No response from device.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            this.Cursor = Cursors.Default;
        }
    }
}
