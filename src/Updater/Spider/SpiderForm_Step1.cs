/*
 * First page of the Spider wizard. It creates an Updater for the Spider marked to also update
 * TinyBooter, or reuses the existing one. When a firmware or TinyBooter path is missing it fills
 * in SDK paths, then shows the TinyBooter path. Change... lets the user pick another file through
 * the updater's dialog, and Next hands the same updater to the second Spider step and activates
 * it, so that updater is the state carried down the wizard.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrariDex.Updater.Spider
{
    /// <summary>
    /// First Spider wizard step: how to connect the board, and the TinyBooter file to load.
    /// </summary>
    public class SpiderForm_Step1 : Form
    {
        private Flex.TransparentLabel transparentLabel1;
        private PictureBox pictureBox3;
        private Button bt_spider_next_button;
        private GroupBox groupBox2;
        private Button spider_step1_tinybooter_button;
        private TextBox tb_spider_step1_tinybooter_textbox;
        private GroupBox groupBox1;
        private Flex.TransparentLabel transparentLabel2;
        private Flex.TransparentLabel transparentLabel3;
        private Flex.TransparentLabel transparentLabel4;
        private Flex.TransparentLabel transparentLabel5;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Null until the first activation; the Change... handler dereferences it, so it depends on
        /// Activated having run first.
        /// </summary>
        public Updater spider_updater = null;
        private TinyConfiguaration tinyconfiguaration;

        public SpiderForm_Step1(TinyConfiguaration tinycfg)
        {
            InitializeComponent();
            tinyconfiguaration = tinycfg;
            Activated += new EventHandler(SpiderForm_Step1_Activated);
        }

        /// <summary>
        /// The updater is created on the first activation only and reused afterwards, so a
        /// TinyBooter file picked earlier survives a return to this page.
        /// </summary>
        private void SpiderForm_Step1_Activated(object sender, EventArgs e)
        {
            if (spider_updater == null)
            {
                spider_updater = new Updater(DeviceManager.RENVABEX_Device.Spider);
                // Other_StepDone checks this flag to route its Start Over back to this page
                // instead of step two.
                spider_updater.isNeedUpdateTinyBooter = true;
            }
            // If either path is missing, Init_RENVABEX_SDK_Path runs again; when both are set the
            // call is skipped, so a file chosen with Change... stays untouched.
            if (spider_updater.s_FirmwarePath_full == null || spider_updater.s_FirmwarePath_full.Length <= 0 ||
                spider_updater.s_TinyBooterFile_full == null || spider_updater.s_TinyBooterFile_full.Length <= 0)
            {
                spider_updater.Init_RENVABEX_SDK_Path();
            }
            // An empty path leaves the text box as it was instead of clearing it.
            if (spider_updater.s_TinyBooterFile_full != null && spider_updater.s_TinyBooterFile_full.Length > 0)
            {
                tb_spider_step1_tinybooter_textbox.Text = spider_updater.s_TinyBooterFile_full;
            }
        }

        private void bt_spider_next_button_Click(object sender, EventArgs e)
        {
            // Passes the same updater object, so the next step sees any TinyBooter file chosen on
            // this page.
            tinyconfiguaration._spiderupdater_step2.spider_updater = spider_updater;
            tinyconfiguaration._spiderupdater_step2.Activate();
        }

        private void spider_step1_tinybooter_button_Click(object sender, EventArgs e)
        {
            // The text box changes only on OK.
            if (spider_updater.OpenDialogForTinyBooter() == DialogResult.OK)
            {
                tb_spider_step1_tinybooter_textbox.Text = spider_updater.s_TinyBooterFile_full;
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
            this.bt_spider_next_button = new Button();
            this.groupBox2 = new GroupBox();
            this.spider_step1_tinybooter_button = new Button();
            this.tb_spider_step1_tinybooter_textbox = new TextBox();
            this.groupBox1 = new GroupBox();
            this.transparentLabel2 = new Flex.TransparentLabel();
            this.transparentLabel3 = new Flex.TransparentLabel();
            this.transparentLabel4 = new Flex.TransparentLabel();
            this.transparentLabel5 = new Flex.TransparentLabel();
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
            this.transparentLabel1.Text = "Spider Updater";
            this.transparentLabel1.TextAlign = ContentAlignment.TopLeft;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackgroundImage = Properties.Resources.Spider1;
            this.pictureBox3.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureBox3.Location = new Point(362, 79);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(250, 218);
            this.pictureBox3.TabIndex = 12;
            this.pictureBox3.TabStop = false;
            // 
            // bt_spider_next_button
            // 
            this.bt_spider_next_button.Location = new Point(539, 341);
            this.bt_spider_next_button.Name = "bt_spider_next_button";
            this.bt_spider_next_button.Size = new Size(75, 23);
            this.bt_spider_next_button.TabIndex = 13;
            this.bt_spider_next_button.Text = "Next";
            this.bt_spider_next_button.UseVisualStyleBackColor = true;
            this.bt_spider_next_button.Click += new EventHandler(this.bt_spider_next_button_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = Color.Transparent;
            this.groupBox2.BackgroundImageLayout = ImageLayout.Stretch;
            this.groupBox2.Controls.Add(this.spider_step1_tinybooter_button);
            this.groupBox2.Controls.Add(this.tb_spider_step1_tinybooter_textbox);
            this.groupBox2.ForeColor = Color.White;
            this.groupBox2.Location = new Point(7, 216);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(349, 81);
            this.groupBox2.TabIndex = 26;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "TinyBooter file";
            // 
            // spider_step1_tinybooter_button
            // 
            this.spider_step1_tinybooter_button.ForeColor = Color.Black;
            this.spider_step1_tinybooter_button.Location = new Point(277, 49);
            this.spider_step1_tinybooter_button.Name = "spider_step1_tinybooter_button";
            this.spider_step1_tinybooter_button.Size = new Size(66, 23);
            this.spider_step1_tinybooter_button.TabIndex = 23;
            this.spider_step1_tinybooter_button.Text = "Change...";
            this.spider_step1_tinybooter_button.UseVisualStyleBackColor = true;
            this.spider_step1_tinybooter_button.Click += new EventHandler(this.spider_step1_tinybooter_button_Click);
            // 
            // tb_spider_step1_tinybooter_textbox
            // 
            this.tb_spider_step1_tinybooter_textbox.ForeColor = Color.Black;
            this.tb_spider_step1_tinybooter_textbox.Location = new Point(12, 23);
            this.tb_spider_step1_tinybooter_textbox.Name = "tb_spider_step1_tinybooter_textbox";
            this.tb_spider_step1_tinybooter_textbox.Size = new Size(331, 20);
            this.tb_spider_step1_tinybooter_textbox.TabIndex = 21;
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = Color.Transparent;
            this.groupBox1.BackgroundImageLayout = ImageLayout.Stretch;
            this.groupBox1.Controls.Add(this.transparentLabel2);
            this.groupBox1.Controls.Add(this.transparentLabel3);
            this.groupBox1.Controls.Add(this.transparentLabel4);
            this.groupBox1.Controls.Add(this.transparentLabel5);
            this.groupBox1.ForeColor = Color.White;
            this.groupBox1.Location = new Point(7, 74);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(349, 136);
            this.groupBox1.TabIndex = 29;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Connection";
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.ForeColor = Color.White;
            this.transparentLabel2.Location = new Point(5, 22);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new Size(331, 23);
            this.transparentLabel2.TabIndex = 4;
            this.transparentLabel2.TabStop = false;
            this.transparentLabel2.Text = "- Disconnect all modules connected to FEZ Spider mainboard.";
            this.transparentLabel2.TextAlign = ContentAlignment.TopLeft;
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.ForeColor = Color.White;
            this.transparentLabel3.Location = new Point(5, 47);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new Size(331, 23);
            this.transparentLabel3.TabIndex = 5;
            this.transparentLabel3.TabStop = false;
            this.transparentLabel3.Text = "- Connect the USB Client DP or USB Client SP to FEZ Spider";
            this.transparentLabel3.TextAlign = ContentAlignment.TopLeft;
            // 
            // transparentLabel4
            // 
            this.transparentLabel4.ForeColor = Color.White;
            this.transparentLabel4.Location = new Point(14, 67);
            this.transparentLabel4.Name = "transparentLabel4";
            this.transparentLabel4.Size = new Size(322, 23);
            this.transparentLabel4.TabIndex = 6;
            this.transparentLabel4.TabStop = false;
            this.transparentLabel4.Text = "mainboard on socket number 1.";
            this.transparentLabel4.TextAlign = ContentAlignment.TopLeft;
            // 
            // transparentLabel5
            // 
            this.transparentLabel5.ForeColor = Color.White;
            this.transparentLabel5.Location = new Point(5, 92);
            this.transparentLabel5.Name = "transparentLabel5";
            this.transparentLabel5.Size = new Size(331, 23);
            this.transparentLabel5.TabIndex = 7;
            this.transparentLabel5.TabStop = false;
            this.transparentLabel5.Text = "- (Optional) Connect the LCD screen to the FEZ Spider.";
            this.transparentLabel5.TextAlign = ContentAlignment.TopLeft;
            // 
            // SpiderForm_Step1
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLight;
            this.BackgroundImage = Properties.Resources.BackGround8;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.bt_spider_next_button);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.transparentLabel1);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SpiderForm_Step1";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "SpiderForm_Step1";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
