/*
 * Wizard page shown when an update fails. On each activation it clears the static
 * Updater.isThreadRunning flag and titles the page with the device name from the updater it was
 * given. Start Over passes that same updater to the Hydra firmware step and activates it, and
 * subclasses override StartOver to send it elsewhere. The link opens the address shown in its own
 * text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BrariDex.Updater.Hydra
{
    /// <summary>
    /// Shown after a failed Hydra update. Offers Start Over and a manual-update link. The Cerb
    /// wizard's failed page is this page with its own Start Over.
    /// </summary>
    public class HydraForm_StepFailed : Form
    {
        private Button bt_hydra_stepfailed_stepover;
        private Label label3;
        private Label label4;
        private Label label5;
        private LinkLabel linkLabel1;
        private Flex.TransparentLabel device_title_txt;
        protected TinyConfiguaration tinyconfiguaration;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// While this is null, activation leaves device_title_txt with whatever text it had before.
        /// </summary>
        public Updater hydra_updater = null;

        public HydraForm_StepFailed(TinyConfiguaration tinycfg)
        {
            InitializeComponent();
            tinyconfiguaration = tinycfg;
            Activated += new EventHandler(HydraForm_StepFailed_Activated);
        }

        private void HydraForm_StepFailed_Activated(object sender, EventArgs e)
        {
            // Cleared even with no updater set, as Other_StepFailed does.
            Updater.isThreadRunning = false;

            if (hydra_updater == null)
                return;

            string updatetitle = hydra_updater.GetCurrentDeviceUpdateName();
            // A null or empty name blanks the title, rather than showing " updating failed!" with
            // nothing in front of it.
            if (updatetitle != null && updatetitle.Length > 0)
            {
                device_title_txt.Text = updatetitle + " updating failed!";
            }
            else
            {
                device_title_txt.Text = "";
            }
        }

        private void bt_hydra_stepfailed_stepover_Click(object sender, EventArgs e)
        {
            StartOver();
        }

        protected virtual void StartOver()
        {
            tinyconfiguaration._hydraupdater_step2.hydra_updater = hydra_updater;
            tinyconfiguaration._hydraupdater_step2.Activate();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The label's text is both what the user sees and the address that opens, so changing
            // one changes the other.
            TinyConfiguaration.OpenWebsite(linkLabel1.Text);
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
            this.bt_hydra_stepfailed_stepover = new Button();
            this.label3 = new Label();
            this.label4 = new Label();
            this.label5 = new Label();
            this.linkLabel1 = new LinkLabel();
            this.device_title_txt = new Flex.TransparentLabel();
            this.SuspendLayout();
            // 
            // bt_hydra_stepfailed_stepover
            // 
            this.bt_hydra_stepfailed_stepover.Location = new Point(524, 336);
            this.bt_hydra_stepfailed_stepover.Name = "bt_hydra_stepfailed_stepover";
            this.bt_hydra_stepfailed_stepover.Size = new Size(75, 23);
            this.bt_hydra_stepfailed_stepover.TabIndex = 20;
            this.bt_hydra_stepfailed_stepover.Text = "&Start Over";
            this.bt_hydra_stepfailed_stepover.UseVisualStyleBackColor = true;
            this.bt_hydra_stepfailed_stepover.Click += new EventHandler(this.bt_hydra_stepfailed_stepover_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.ForeColor = Color.White;
            this.label3.Location = new Point(105, 133);
            this.label3.Name = "label3";
            this.label3.Size = new Size(168, 13);
            this.label3.TabIndex = 32;
            this.label3.Text = "- Please click Start Over to restart.";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.Transparent;
            this.label4.ForeColor = Color.White;
            this.label4.Location = new Point(105, 156);
            this.label4.Name = "label4";
            this.label4.Size = new Size(86, 13);
            this.label4.TabIndex = 29;
            this.label4.Text = "- Or you can visit";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = Color.Transparent;
            this.label5.ForeColor = Color.White;
            this.label5.Location = new Point(113, 177);
            this.label5.Name = "label5";
            this.label5.Size = new Size(206, 13);
            this.label5.TabIndex = 30;
            this.label5.Text = "for information on how to update manually.";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.BackColor = Color.Transparent;
            this.linkLabel1.ForeColor = Color.White;
            this.linkLabel1.Location = new Point(195, 156);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new Size(289, 13);
            this.linkLabel1.TabIndex = 28;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "https://docs.example/firmware-update";
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // device_title_txt
            // 
            this.device_title_txt.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.device_title_txt.ForeColor = SystemColors.ControlLightLight;
            this.device_title_txt.Location = new Point(174, 74);
            this.device_title_txt.Name = "device_title_txt";
            this.device_title_txt.Size = new Size(385, 24);
            this.device_title_txt.TabIndex = 33;
            this.device_title_txt.TabStop = false;
            this.device_title_txt.Text = "XXXX updating failed!";
            this.device_title_txt.TextAlign = ContentAlignment.TopLeft;
            // 
            // HydraForm_StepFailed
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLight;
            this.BackgroundImage = Properties.Resources.BackGround8;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.device_title_txt);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.bt_hydra_stepfailed_stepover);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HydraForm_StepFailed";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "HydraForm_StepFailed";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
