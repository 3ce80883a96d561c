/*
 * Runs the first page of a G120 update. Each activation makes sure a G120 updater exists, lets
 * that updater set up its SDK paths when the firmware or TinyBooter path is missing, and shows the
 * TinyBooter path. Change... lets the user pick another TinyBooter file through the updater, and
 * Next hands the same updater to the shared second step form and activates that form.
 */
using System;
using System.Management;
using System.Windows.Forms;
using Microsoft.Win32;
using MFDeployTool;
using System.Drawing;

namespace BrariDex.Updater.G120
{
    public class G120Form_Step1 : Form
    {
        private Flex.TransparentLabel transparentLabel1;
        private PictureBox pictureBox3;
        private Flex.TransparentLabel transparentLabel5;
        private Flex.TransparentLabel transparentLabel4;
        private Flex.TransparentLabel transparentLabel3;
        private Flex.TransparentLabel transparentLabel2;
        private Button bt_g120_next_button;
        private GroupBox groupBox2;
        private Button g120_step1_tinybooter_button;
        private TextBox tb_g120_step1_tinybooter_textbox;
        private GroupBox groupBox1;
        private Flex.TransparentLabel transparentLabel7;
        private Flex.TransparentLabel transparentLabel6;
        private System.ComponentModel.IContainer components = null;

        #region Inialize for Updater.
        /// <summary>
        /// Stays null until the first activation creates it; later activations reuse the same
        /// instance along with any paths it already holds.
        /// </summary>
        public Updater g120_updater = null;
        #endregion

        private TinyConfiguaration tinyconfiguaration;        

        public G120Form_Step1(TinyConfiguaration tinycfg)
        {
            // Call to InitializeComponent
            InitializeComponent();
            tinyconfiguaration = tinycfg;
            Activated += new EventHandler(G120Form_Step1_Activated);
        }

        private void G120Form_Step1_Activated(object sender, EventArgs e)
        {
            if (g120_updater == null)
            {
                g120_updater = new Updater(DeviceManager.RENVABEX_Device.G120);
                // Marks this run as one that also flashes TinyBooter. Other_Step3 then loads
                // TinyBooter before the firmware, and Other_StepFailed sends Start Over back to
                // this page.
                g120_updater.isNeedUpdateTinyBooter = true;
            }

            if (g120_updater != null)
            {
                // The paths are left untouched only when both the firmware path and the TinyBooter
                // path are non-empty; if either one is null or empty, the updater's SDK path setup
                // runs.
                if ((g120_updater.s_FirmwarePath_full != null && g120_updater.s_FirmwarePath_full.Length > 0) && (g120_updater.s_TinyBooterFile_full != null && g120_updater.s_TinyBooterFile_full.Length > 0))
                {
                    
                }
                else
                {
                    g120_updater.Init_RENVABEX_SDK_Path();
                }

                // An empty path leaves the text box as it is rather than clearing it.
                if (g120_updater.s_TinyBooterFile_full != null && g120_updater.s_TinyBooterFile_full.Length > 0)
                {
                    tb_g120_step1_tinybooter_textbox.Text = g120_updater.s_TinyBooterFile_full;
                }
            }
        }

        private void SpiderForm_Step1_Load(object sender, EventArgs e)
        {

        }

        private void bt_g120_next_button_Click(object sender, EventArgs e)
        {
            // The second step gets this same instance, so anything set on it here carries over.
            tinyconfiguaration._other_step2.other_updater = g120_updater;
            tinyconfiguaration._other_step2.Activate();
        }

        private void g120_step1_tinybooter_button_Click(object sender, EventArgs e)
        {
            // The text box changes only on OK, so a cancelled dialog keeps the earlier path on
            // screen.
            if (g120_updater.OpenDialogForTinyBooter() == DialogResult.OK)
            {
                tb_g120_step1_tinybooter_textbox.Text = g120_updater.s_TinyBooterFile_full;
            }
        }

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
            this.transparentLabel1 = new Flex.TransparentLabel();
            this.pictureBox3 = new PictureBox();
            this.transparentLabel5 = new Flex.TransparentLabel();
            this.transparentLabel4 = new Flex.TransparentLabel();
            this.transparentLabel3 = new Flex.TransparentLabel();
            this.transparentLabel2 = new Flex.TransparentLabel();
            this.bt_g120_next_button = new Button();
            this.groupBox2 = new GroupBox();
            this.g120_step1_tinybooter_button = new Button();
            this.tb_g120_step1_tinybooter_textbox = new TextBox();
            this.groupBox1 = new GroupBox();
            this.transparentLabel7 = new Flex.TransparentLabel();
            this.transparentLabel6 = new Flex.TransparentLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel1.ForeColor = SystemColors.ControlLightLight;
            this.transparentLabel1.Location = new Point(238, 12);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new Size(292, 24);
            this.transparentLabel1.TabIndex = 2;
            this.transparentLabel1.TabStop = false;
            this.transparentLabel1.Text = "G120 Updater";
            this.transparentLabel1.TextAlign = ContentAlignment.TopLeft;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackgroundImage = Properties.Resources.G120_Board;
            this.pictureBox3.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureBox3.Location = new Point(424, 77);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(173, 245);
            this.pictureBox3.TabIndex = 12;
            this.pictureBox3.TabStop = false;
            // 
            // transparentLabel5
            // 
            this.transparentLabel5.ForeColor = Color.White;
            this.transparentLabel5.Location = new Point(7, 115);
            this.transparentLabel5.Name = "transparentLabel5";
            this.transparentLabel5.Size = new Size(266, 23);
            this.transparentLabel5.TabIndex = 11;
            this.transparentLabel5.TabStop = false;
            this.transparentLabel5.Text = "- Set these pins P2.10, P0.22 to HIGH. ";
            this.transparentLabel5.TextAlign = ContentAlignment.TopLeft;
            // 
            // transparentLabel4
            // 
            this.transparentLabel4.ForeColor = Color.White;
            this.transparentLabel4.Location = new Point(7, 93);
            this.transparentLabel4.Name = "transparentLabel4";
            this.transparentLabel4.Size = new Size(259, 23);
            this.transparentLabel4.TabIndex = 10;
            this.transparentLabel4.TabStop = false;
            this.transparentLabel4.Text = "- Reset the device.";
            this.transparentLabel4.TextAlign = ContentAlignment.TopLeft;
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.ForeColor = Color.White;
            this.transparentLabel3.Location = new Point(31, 115);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new Size(282, 23);
            this.transparentLabel3.TabIndex = 9;
            this.transparentLabel3.TabStop = false;
            this.transparentLabel3.Text = "- Set these pins P2.10, P0.22 to LOW. ";
            this.transparentLabel3.TextAlign = ContentAlignment.TopLeft;
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.ForeColor = Color.White;
            this.transparentLabel2.Location = new Point(31, 92);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new Size(213, 23);
            this.transparentLabel2.TabIndex = 8;
            this.transparentLabel2.TabStop = false;
            this.transparentLabel2.Text = "- Connect the device to the PC.";
            this.transparentLabel2.TextAlign = ContentAlignment.TopLeft;
            // 
            // bt_g120_next_button
            // 
            this.bt_g120_next_button.Location = new Point(539, 341);
            this.bt_g120_next_button.Name = "bt_g120_next_button";
            this.bt_g120_next_button.Size = new Size(75, 23);
            this.bt_g120_next_button.TabIndex = 13;
            this.bt_g120_next_button.Text = "Next";
            this.bt_g120_next_button.UseVisualStyleBackColor = true;
            this.bt_g120_next_button.Click += new EventHandler(this.bt_g120_next_button_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = Color.Transparent;
            this.groupBox2.BackgroundImageLayout = ImageLayout.Stretch;
            this.groupBox2.Controls.Add(this.g120_step1_tinybooter_button);
            this.groupBox2.Controls.Add(this.tb_g120_step1_tinybooter_textbox);
            this.groupBox2.ForeColor = Color.White;
            this.groupBox2.Location = new Point(24, 241);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(349, 84);
            this.groupBox2.TabIndex = 26;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "TinyBooter file";
            // 
            // g120_step1_tinybooter_button
            // 
            this.g120_step1_tinybooter_button.ForeColor = Color.Black;
            this.g120_step1_tinybooter_button.Location = new Point(277, 59);
            this.g120_step1_tinybooter_button.Name = "g120_step1_tinybooter_button";
            this.g120_step1_tinybooter_button.Size = new Size(66, 23);
            this.g120_step1_tinybooter_button.TabIndex = 23;
            this.g120_step1_tinybooter_button.Text = "Change...";
            this.g120_step1_tinybooter_button.UseVisualStyleBackColor = true;
            this.g120_step1_tinybooter_button.Click += new EventHandler(this.g120_step1_tinybooter_button_Click);
            // 
            // tb_g120_step1_tinybooter_textbox
            // 
            this.tb_g120_step1_tinybooter_textbox.ForeColor = Color.Black;
            this.tb_g120_step1_tinybooter_textbox.Location = new Point(12, 33);
            this.tb_g120_step1_tinybooter_textbox.Name = "tb_g120_step1_tinybooter_textbox";
            this.tb_g120_step1_tinybooter_textbox.Size = new Size(331, 20);
            this.tb_g120_step1_tinybooter_textbox.TabIndex = 21;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = Color.Transparent;
            this.groupBox1.BackgroundImageLayout = ImageLayout.Stretch;
            this.groupBox1.Controls.Add(this.transparentLabel7);
            this.groupBox1.Controls.Add(this.transparentLabel6);
            this.groupBox1.Controls.Add(this.transparentLabel5);
            this.groupBox1.Controls.Add(this.transparentLabel4);
            this.groupBox1.ForeColor = Color.White;
            this.groupBox1.Location = new Point(24, 68);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(349, 167);
            this.groupBox1.TabIndex = 27;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Connection";
            // 
            // transparentLabel7
            // 
            this.transparentLabel7.ForeColor = Color.White;
            this.transparentLabel7.Location = new Point(30, 138);
            this.transparentLabel7.Name = "transparentLabel7";
            this.transparentLabel7.Size = new Size(282, 23);
            this.transparentLabel7.TabIndex = 29;
            this.transparentLabel7.TabStop = false;
            this.transparentLabel7.Text = "(On FEZ Cobra II: Release LDR0 and LDR1 buttons). ";
            this.transparentLabel7.TextAlign = ContentAlignment.TopLeft;
            // 
            // transparentLabel6
            // 
            this.transparentLabel6.ForeColor = Color.White;
            this.transparentLabel6.Location = new Point(30, 71);
            this.transparentLabel6.Name = "transparentLabel6";
            this.transparentLabel6.Size = new Size(282, 23);
            this.transparentLabel6.TabIndex = 28;
            this.transparentLabel6.TabStop = false;
            this.transparentLabel6.Text = "(On FEZ Cobra II: Push LDR0 and LDR1 buttons). ";
            this.transparentLabel6.TextAlign = ContentAlignment.TopLeft;
            // 
            // G120Form_Step1
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLight;
            this.BackgroundImage = Properties.Resources.BackGround8;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.bt_g120_next_button);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "G120Form_Step1";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "SpiderForm_Step1";
            this.Load += new EventHandler(this.SpiderForm_Step1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
