/*
 * First page of the USBizi update wizard, showing the button sequence that puts the board into its
 * loader. When activated with an Updater assigned, it calls Init_RENVABEX_SDK_Path on it. Next
 * passes the same updater to the second-step form held by TinyConfiguaration and activates that
 * form, so USBizi_updater should be set before the user can press it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine;
using BrariDex.Properties;

namespace BrariDex.Updater.USBizi
{
    public class USBiziForm_Step1 : Form
    {
        private IContainer components = null;
        private Flex.TransparentLabel transparentLabel1;
        private PictureBox pictureBox3;
        private Flex.TransparentLabel transparentLabel4;
        private Flex.TransparentLabel transparentLabel3;
        private Flex.TransparentLabel transparentLabel2;
        private Button bt_USBizi_next_button;

        /// <summary>
        /// Assigned by whatever opens this step, then handed on to step two.
        /// </summary>
        public Updater USBizi_updater = null;
        TinyConfiguaration tinyconfiguaration;

        public USBiziForm_Step1(TinyConfiguaration tinycfg)
        {
            InitializeComponent();
            tinyconfiguaration = tinycfg;
            Activated += new EventHandler(USBiziForm_Step1_Activated);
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
            this.transparentLabel4 = new Flex.TransparentLabel();
            this.transparentLabel3 = new Flex.TransparentLabel();
            this.transparentLabel2 = new Flex.TransparentLabel();
            this.bt_USBizi_next_button = new Button();
            ((ISupportInitialize)(this.pictureBox3)).BeginInit();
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
            this.transparentLabel1.Text = "USBizi Updater";
            this.transparentLabel1.TextAlign = ContentAlignment.TopLeft;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackgroundImage = Resources.USBizi;
            this.pictureBox3.BackgroundImageLayout = ImageLayout.Stretch;
            this.pictureBox3.Location = new Point(356, 105);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(99, 99);
            this.pictureBox3.TabIndex = 12;
            this.pictureBox3.TabStop = false;
            // 
            // transparentLabel4
            // 
            this.transparentLabel4.ForeColor = Color.White;
            this.transparentLabel4.Location = new Point(80, 181);
            this.transparentLabel4.Name = "transparentLabel4";
            this.transparentLabel4.Size = new Size(259, 23);
            this.transparentLabel4.TabIndex = 10;
            this.transparentLabel4.TabStop = false;
            this.transparentLabel4.Text = "- Release the loader LDR button.";
            this.transparentLabel4.TextAlign = ContentAlignment.TopLeft;
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.ForeColor = Color.White;
            this.transparentLabel3.Location = new Point(80, 152);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new Size(282, 23);
            this.transparentLabel3.TabIndex = 9;
            this.transparentLabel3.TabStop = false;
            this.transparentLabel3.Text = "- Press and release the RESET button.";
            this.transparentLabel3.TextAlign = ContentAlignment.TopLeft;
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.ForeColor = Color.White;
            this.transparentLabel2.Location = new Point(80, 123);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new Size(213, 23);
            this.transparentLabel2.TabIndex = 8;
            this.transparentLabel2.TabStop = false;
            this.transparentLabel2.Text = "- Press and hold the loader LDR button.";
            this.transparentLabel2.TextAlign = ContentAlignment.TopLeft;
            // 
            // bt_USBizi_next_button
            // 
            this.bt_USBizi_next_button.ForeColor = Color.Black;
            this.bt_USBizi_next_button.Location = new Point(524, 336);
            this.bt_USBizi_next_button.Name = "bt_USBizi_next_button";
            this.bt_USBizi_next_button.Size = new Size(75, 23);
            this.bt_USBizi_next_button.TabIndex = 13;
            this.bt_USBizi_next_button.Text = "Next";
            this.bt_USBizi_next_button.UseVisualStyleBackColor = true;
            this.bt_USBizi_next_button.Click += new EventHandler(this.bt_USBizi_next_button_Click);
            // 
            // USBiziForm_Step1
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLight;
            this.BackgroundImage = Resources.BackGround8;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.bt_USBizi_next_button);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.transparentLabel4);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.transparentLabel1);
            this.ForeColor = Color.White;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "USBiziForm_Step1";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "USBiziForm_Step1";
            this.Load += new EventHandler(this.USBiziForm_Step1_Load);
            ((ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);
        }

        private void USBiziForm_Step1_Activated(object sender, EventArgs e)
        {
            // Activated fires on every focus gain, so the SDK path initialisation repeats each
            // time the form is shown again.
            if (USBizi_updater == null) return;

            USBizi_updater.Init_RENVABEX_SDK_Path();
        }

        private void bt_USBizi_next_button_Click(object sender, EventArgs e)
        {
            // The updater must be assigned before activation, because step two receives whatever
            // this field holds, even null.
            tinyconfiguaration._USBiziupdater_step2.USBizi_updater = USBizi_updater;
            tinyconfiguaration._USBiziupdater_step2.Activate();
        }

        private void USBiziForm_Step1_Load(object sender, EventArgs e)
        {

        }

    }
}
