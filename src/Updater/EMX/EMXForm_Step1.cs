/*
 * Runs the first step of the EMX update wizard. On each activation it creates the EMX updater
 * once, with TinyBooter update turned on, fills in SDK paths when the firmware or TinyBooter path
 * is missing, and shows the TinyBooter path in the text box. "Change..." lets the user pick
 * another TinyBooter file through the updater's own dialog. "Next" hands the same updater to the
 * second step form in the shared configuration and activates that form. The labels in
 * InitializeComponent only show connection and reset instructions.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
namespace BrariDex.Updater.EMX
{
    public class   EMXForm_Step1   :   System.Windows.Forms.Form
    {
        private Flex.TransparentLabel device_title_txt;
        private Flex.TransparentLabel transparentLabel7;
        private Flex.TransparentLabel transparentLabel5;
        private Flex.TransparentLabel transparentLabel4;
        private Flex.TransparentLabel transparentLabel2;
        private PictureBox pictureBox3;
        private Button button1;
        private TextBox tb_emx_step1_tinybooter_textbox;
        private Button emx_step1_tinybooter_button;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private Flex.TransparentLabel transparentLabel1;
        private Flex.TransparentLabel transparentLabel6;
    /// <summary>
    /// Private variables
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Created lazily on first activation and then reused, so a file chosen with "Change..."
    /// survives later activations.
    /// </summary>
    public Updater emx_updater=null;
    private TinyConfiguaration tinyconfiguaration;
    /// <summary>
    /// Constructor
    /// </summary>
        public EMXForm_Step1(TinyConfiguaration tinycfg)
        {
            InitializeComponent();
            tinyconfiguaration = tinycfg;
            this.Activated += new System.EventHandler(this.EMXForm_Step1_Activated);
        }
        private void EMXForm_Step1_Activated(object sender, System.EventArgs e)
        {
            if (this.emx_updater == null)
            {
                this.emx_updater = new Updater(DeviceManager.RENVABEX_Device.EMX);
                this.emx_updater.isNeedUpdateTinyBooter = true;
            }
            if (this.emx_updater != null)
            {
                // SDK paths are looked up when either path is null or empty. For example, a set
                // firmware path with an empty TinyBooter path still triggers the lookup.
                if (this.emx_updater.s_FirmwarePath_full == null || this.emx_updater.s_FirmwarePath_full.Length <= 0 || this.emx_updater.s_TinyBooterFile_full == null || this.emx_updater.s_TinyBooterFile_full.Length <= 0)
                {
                    this.emx_updater.Init_RENVABEX_SDK_Path();
                }
                // The text box changes only when a path is known, so an unresolved lookup leaves
                // its current text.
                if (this.emx_updater.s_TinyBooterFile_full != null && this.emx_updater.s_TinyBooterFile_full.Length > 0)
                {
                    this.tb_emx_step1_tinybooter_textbox.Text = this.emx_updater.s_TinyBooterFile_full;
                }
            }
        }
    /// <summary>
    /// Dispose the form
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        {
            components.Dispose();
        }
      base.Dispose( disposing );
    }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.device_title_txt = new Flex.TransparentLabel();
            this.transparentLabel6 = new Flex.TransparentLabel();
            this.transparentLabel7 = new Flex.TransparentLabel();
            this.transparentLabel4 = new Flex.TransparentLabel();
            this.transparentLabel5 = new Flex.TransparentLabel();
            this.transparentLabel2 = new Flex.TransparentLabel();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.button1 = new System.Windows.Forms.Button();
            this.tb_emx_step1_tinybooter_textbox = new System.Windows.Forms.TextBox();
            this.emx_step1_tinybooter_button = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.transparentLabel1 = new Flex.TransparentLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // device_title_txt
            // 
            this.device_title_txt.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.device_title_txt.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.device_title_txt.Location = new System.Drawing.Point(238, 12);
            this.device_title_txt.Name = "device_title_txt";
            this.device_title_txt.Size = new System.Drawing.Size(160, 24);
            this.device_title_txt.TabIndex = 2;
            this.device_title_txt.TabStop = false;
            this.device_title_txt.Text = "EMX Updater";
            this.device_title_txt.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel6
            // 
            this.transparentLabel6.ForeColor = System.Drawing.Color.White;
            this.transparentLabel6.Location = new System.Drawing.Point(22, 76);
            this.transparentLabel6.Name = "transparentLabel6";
            this.transparentLabel6.Size = new System.Drawing.Size(282, 23);
            this.transparentLabel6.TabIndex = 29;
            this.transparentLabel6.TabStop = false;
            this.transparentLabel6.Text = "(On FEZ Cobra: Push UP, SELECT, and DOWN buttons). ";
            this.transparentLabel6.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel7
            // 
            this.transparentLabel7.ForeColor = System.Drawing.Color.White;
            this.transparentLabel7.Location = new System.Drawing.Point(23, 101);
            this.transparentLabel7.Name = "transparentLabel7";
            this.transparentLabel7.Size = new System.Drawing.Size(324, 18);
            this.transparentLabel7.TabIndex = 17;
            this.transparentLabel7.TabStop = false;
            this.transparentLabel7.Text = "- Set these pins: IO4, IO0, IO30 to LOW  (or connect to Ground).";
            this.transparentLabel7.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel4
            // 
            this.transparentLabel4.ForeColor = System.Drawing.Color.White;
            this.transparentLabel4.Location = new System.Drawing.Point(12, 122);
            this.transparentLabel4.Name = "transparentLabel4";
            this.transparentLabel4.Size = new System.Drawing.Size(251, 30);
            this.transparentLabel4.TabIndex = 14;
            this.transparentLabel4.TabStop = false;
            this.transparentLabel4.Text = "- Set these pins: IO4, IO0, IO30 to HIGH.";
            this.transparentLabel4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel5
            // 
            this.transparentLabel5.ForeColor = System.Drawing.Color.White;
            this.transparentLabel5.Location = new System.Drawing.Point(12, 99);
            this.transparentLabel5.Name = "transparentLabel5";
            this.transparentLabel5.Size = new System.Drawing.Size(242, 18);
            this.transparentLabel5.TabIndex = 15;
            this.transparentLabel5.TabStop = false;
            this.transparentLabel5.Text = "- Reset the device.";
            this.transparentLabel5.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.ForeColor = System.Drawing.Color.White;
            this.transparentLabel2.Location = new System.Drawing.Point(23, 76);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(251, 30);
            this.transparentLabel2.TabIndex = 12;
            this.transparentLabel2.TabStop = false;
            this.transparentLabel2.Text = "- Connect the device to PC.";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackgroundImage = global::BrariDex.Properties.Resources.EMX_Board;
            this.pictureBox3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBox3.Location = new System.Drawing.Point(401, 69);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(208, 246);
            this.pictureBox3.TabIndex = 19;
            this.pictureBox3.TabStop = false;
            // 
            // button1
            // 
            this.button1.ForeColor = System.Drawing.Color.Black;
            this.button1.Location = new System.Drawing.Point(539, 341);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 20;
            this.button1.Text = "Next";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // tb_emx_step1_tinybooter_textbox
            // 
            this.tb_emx_step1_tinybooter_textbox.ForeColor = System.Drawing.Color.Black;
            this.tb_emx_step1_tinybooter_textbox.Location = new System.Drawing.Point(12, 33);
            this.tb_emx_step1_tinybooter_textbox.Name = "tb_emx_step1_tinybooter_textbox";
            this.tb_emx_step1_tinybooter_textbox.Size = new System.Drawing.Size(340, 20);
            this.tb_emx_step1_tinybooter_textbox.TabIndex = 21;
            // 
            // emx_step1_tinybooter_button
            // 
            this.emx_step1_tinybooter_button.ForeColor = System.Drawing.Color.Black;
            this.emx_step1_tinybooter_button.Location = new System.Drawing.Point(287, 62);
            this.emx_step1_tinybooter_button.Name = "emx_step1_tinybooter_button";
            this.emx_step1_tinybooter_button.Size = new System.Drawing.Size(66, 23);
            this.emx_step1_tinybooter_button.TabIndex = 23;
            this.emx_step1_tinybooter_button.Text = "Change...";
            this.emx_step1_tinybooter_button.UseVisualStyleBackColor = true;
            this.emx_step1_tinybooter_button.Click += new System.EventHandler(this.emx_step1_tinybooter_button_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.groupBox1.Controls.Add(this.transparentLabel1);
            this.groupBox1.Controls.Add(this.transparentLabel6);
            this.groupBox1.Controls.Add(this.transparentLabel4);
            this.groupBox1.Controls.Add(this.transparentLabel5);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(11, 49);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(359, 180);
            this.groupBox1.TabIndex = 24;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Connection";
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.Color.Transparent;
            this.groupBox2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.groupBox2.Controls.Add(this.emx_step1_tinybooter_button);
            this.groupBox2.Controls.Add(this.tb_emx_step1_tinybooter_textbox);
            this.groupBox2.ForeColor = System.Drawing.Color.White;
            this.groupBox2.Location = new System.Drawing.Point(11, 235);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(359, 94);
            this.groupBox2.TabIndex = 25;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "TinyBooter file";
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.ForeColor = System.Drawing.Color.White;
            this.transparentLabel1.Location = new System.Drawing.Point(22, 147);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(298, 23);
            this.transparentLabel1.TabIndex = 30;
            this.transparentLabel1.TabStop = false;
            this.transparentLabel1.Text = "(On FEZ Cobra: Release UP, SELECT, and DOWN buttons). ";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // EMXForm_Step1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BackgroundImage = global::BrariDex.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.button1);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.transparentLabel7);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.device_title_txt);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EMXForm_Step1";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SpiderForm_Step1";
            this.Load += new System.EventHandler(this.SpiderForm_Step1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
        private void SpiderForm_Step1_Load(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Passes the updater before activating the next form, so that form already holds it.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            tinyconfiguaration._other_step2.other_updater = this.emx_updater;
            tinyconfiguaration._other_step2.Activate();
        }
        private void emx_step1_tinybooter_button_Click(object sender, EventArgs e)
        {
            // On a cancelled dialog the text box keeps its previous path.
            if (this.emx_updater.OpenDialogForTinyBooter() == DialogResult.OK)
            {
                this.tb_emx_step1_tinybooter_textbox.Text = this.emx_updater.s_TinyBooterFile_full;
            }
        }
    }
}
