/*
 * Wizard page shown after a successful update. On activation it titles the page with the device
 * name and shows the firmware version string held by the updater it was given. Start Over picks
 * the page to return to from that updater, and the Hydra and Cerb subclasses override it with
 * their own targets. Unlike the failed page, nothing happens here while no updater is set, not
 * even clearing Updater.isThreadRunning.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace BrariDex.Updater.Other
{
    /// <summary>
    /// Shown after a successful update, with the firmware version read back from the board. The
    /// Hydra and Cerb wizards' done pages are this page with their own Start Over.
    /// </summary>
    public class Other_StepDone : Form
    {
        private Button bt_other_stepdone_stepover;
        private Label lb_firmware_version;
        private Flex.TransparentLabel device_title_txt;
        protected TinyConfiguaration tinyconfiguaration;
        private System.ComponentModel.IContainer components = null;
        public Updater other_updater = null;

        public Other_StepDone(TinyConfiguaration tinycfg)
        {
            InitializeComponent();
            tinyconfiguaration = tinycfg;
            Activated += new EventHandler(OtherForm_StepDone_Activated);
        }

        private void OtherForm_StepDone_Activated(object sender, EventArgs e)
        {
            // Returning here also skips clearing Updater.isThreadRunning, so the flag keeps its
            // value when this page opens without an updater.
            if (other_updater == null)
                return;

            Updater.isThreadRunning = false;
            string updatetitle = other_updater.GetCurrentDeviceUpdateName();
            if (updatetitle != null && updatetitle.Length > 0)
            {
                device_title_txt.Text = updatetitle + " updated successfully!";
            }
            else
            {
                device_title_txt.Text = "";
            }
            // Reads s_Firmware_version as it is at activation time; a null version shows only the
            // prefix.
            lb_firmware_version.Text = "Firmware version: " + other_updater.s_Firmware_version;
        }

        /// <summary>
        /// Without a boot loader update it returns to step two, otherwise to the board's step-one
        /// form (EMX, Spider, G120 or SpiderII).
        /// </summary>
        private void bt_other_stepdone_stepover_Click(object sender, EventArgs e)
        {
            // Guards StartOver, whose base version reads other_updater members without checking
            // for null.
            if (other_updater == null)
                return;
            StartOver();
        }

        protected virtual void StartOver()
        {
            // The flag is tested before the device, so with isNeedUpdateTinyBooter false every
            // device goes to _other_step2 whatever currentDevice is. With the flag true and a
            // device outside the four listed, nothing is activated and this page stays.
            if (other_updater.isNeedUpdateTinyBooter == false)
            {
                tinyconfiguaration._other_step2.Activate();
            }
            else if (other_updater.currentDevice == DeviceManager.RENVABEX_Device.EMX)
            {
                tinyconfiguaration._emxupdater_step1.Activate();
            }
            else if (other_updater.currentDevice == DeviceManager.RENVABEX_Device.Spider)
            {
                tinyconfiguaration._spiderupdater_step1.Activate();
            }
            else if (other_updater.currentDevice == DeviceManager.RENVABEX_Device.G120)
            {
                tinyconfiguaration._g120updater_step1.Activate();
            }
            else if (other_updater.currentDevice == DeviceManager.RENVABEX_Device.SpiderII)
            {
                tinyconfiguaration._spiderIIupdater_step1.Activate();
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
            this.bt_other_stepdone_stepover = new Button();
            this.lb_firmware_version = new Label();
            this.device_title_txt = new Flex.TransparentLabel();
            this.SuspendLayout();
            // 
            // bt_other_stepdone_stepover
            // 
            this.bt_other_stepdone_stepover.Location = new Point(524, 336);
            this.bt_other_stepdone_stepover.Name = "bt_other_stepdone_stepover";
            this.bt_other_stepdone_stepover.Size = new Size(75, 23);
            this.bt_other_stepdone_stepover.TabIndex = 20;
            this.bt_other_stepdone_stepover.Text = "&Start Over";
            this.bt_other_stepdone_stepover.UseVisualStyleBackColor = true;
            this.bt_other_stepdone_stepover.Click += new EventHandler(this.bt_other_stepdone_stepover_Click);
            // 
            // lb_firmware_version
            // 
            this.lb_firmware_version.AutoSize = true;
            this.lb_firmware_version.BackColor = Color.Transparent;
            this.lb_firmware_version.ForeColor = Color.White;
            this.lb_firmware_version.Location = new Point(105, 133);
            this.lb_firmware_version.Name = "lb_firmware_version";
            this.lb_firmware_version.Size = new Size(92, 13);
            this.lb_firmware_version.TabIndex = 32;
            this.lb_firmware_version.Text = "Firmware version: ";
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
            this.device_title_txt.Text = "XXXX updated successfully!";
            this.device_title_txt.TextAlign = ContentAlignment.TopLeft;
            // 
            // Other_StepDone
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLight;
            this.BackgroundImage = Properties.Resources.BackGround8;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.device_title_txt);
            this.Controls.Add(this.lb_firmware_version);
            this.Controls.Add(this.bt_other_stepdone_stepover);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Other_StepDone";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Other_StepDone";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
