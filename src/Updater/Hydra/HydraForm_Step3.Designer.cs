using System;

namespace BrariDex.Updater.Hydra
{
    public class HydraForm_Step3 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TinyConfiguaration tinyconfiguaration;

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
            this.lb_hydra_step3_tiltle = new System.Windows.Forms.Label();
            this.progressbar_hydra_step3 = new System.Windows.Forms.ProgressBar();
            this.richtextbox_hydra_step3 = new System.Windows.Forms.RichTextBox();
            this.groupbox = new System.Windows.Forms.GroupBox();
            this.transparentLabel1 = new Flex.TransparentLabel();
            this.groupbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // lb_hydra_step3_tiltle
            // 
            this.lb_hydra_step3_tiltle.AutoSize = true;
            this.lb_hydra_step3_tiltle.Location = new System.Drawing.Point(13, 32);
            this.lb_hydra_step3_tiltle.MaximumSize = new System.Drawing.Size(515, 20);
            this.lb_hydra_step3_tiltle.Name = "lb_hydra_step3_tiltle";
            this.lb_hydra_step3_tiltle.Size = new System.Drawing.Size(70, 13);
            this.lb_hydra_step3_tiltle.TabIndex = 16;
            this.lb_hydra_step3_tiltle.Text = "Connecting...";
            // 
            // progressbar_hydra_step3
            // 
            this.progressbar_hydra_step3.Location = new System.Drawing.Point(16, 48);
            this.progressbar_hydra_step3.Name = "progressbar_hydra_step3";
            this.progressbar_hydra_step3.Size = new System.Drawing.Size(566, 23);
            this.progressbar_hydra_step3.TabIndex = 26;
            // 
            // richtextbox_hydra_step3
            // 
            this.richtextbox_hydra_step3.Location = new System.Drawing.Point(11, 58);
            this.richtextbox_hydra_step3.Name = "richtextbox_hydra_step3";
            this.richtextbox_hydra_step3.ReadOnly = true;
            this.richtextbox_hydra_step3.Size = new System.Drawing.Size(603, 192);
            this.richtextbox_hydra_step3.TabIndex = 25;
            this.richtextbox_hydra_step3.Text = "";
            // 
            // groupbox
            // 
            this.groupbox.BackColor = System.Drawing.Color.Transparent;
            this.groupbox.Controls.Add(this.progressbar_hydra_step3);
            this.groupbox.Controls.Add(this.lb_hydra_step3_tiltle);
            this.groupbox.ForeColor = System.Drawing.Color.White;
            this.groupbox.Location = new System.Drawing.Point(12, 268);
            this.groupbox.Name = "groupbox";
            this.groupbox.Size = new System.Drawing.Size(602, 90);
            this.groupbox.TabIndex = 27;
            this.groupbox.TabStop = false;
            this.groupbox.Text = "Progress";
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
                ((byte)(0)));
            this.transparentLabel1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel1.Location = new System.Drawing.Point(238, 12);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(292, 24);
            this.transparentLabel1.TabIndex = 2;
            this.transparentLabel1.TabStop = false;
            this.transparentLabel1.Text = "Hydra Updater";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // HydraForm_Step3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BackgroundImage = global::BrariDex.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.richtextbox_hydra_step3);
            this.Controls.Add(this.groupbox);
            this.Controls.Add(this.transparentLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HydraForm_Step3";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SpiderForm_Step1";
            this.Load += new System.EventHandler(this.SpiderForm_Step1_Load);
            this.groupbox.ResumeLayout(false);
            this.groupbox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private Flex.TransparentLabel transparentLabel1;
        public System.Windows.Forms.Label lb_hydra_step3_tiltle;
        private System.Windows.Forms.ProgressBar progressbar_hydra_step3;
        private System.Windows.Forms.RichTextBox richtextbox_hydra_step3;
        private System.Windows.Forms.GroupBox groupbox;

        public Updater hydra_updater = null;
        private System.Threading.Thread update_thread;

        public HydraForm_Step3(TinyConfiguaration tinycfg)
        {
            InitializeComponent();
            tinyconfiguaration = tinycfg;
            this.Activated += this.HydraForm_Step3_Activated;
        }

        private void ActiveFormDone()
        {
            tinyconfiguaration._hydraupdater_stepdone.Activate();
        }

        private void ActiveFormFailed()
        {
            tinyconfiguaration._hydraupdater_stepfailed.Activate();
        }

        private void ShowFormFailed()
        {
            CallFunctionEmptyParam ac = new CallFunctionEmptyParam(ActiveFormFailed);
            tinyconfiguaration._hydraupdater_stepfailed.hydra_updater = hydra_updater;
            if (tinyconfiguaration._hydraupdater_stepfailed.InvokeRequired)
            {
                tinyconfiguaration._hydraupdater_stepfailed.Invoke(ac);
            }
            else
            {
                tinyconfiguaration._hydraupdater_stepfailed.Activate();
            }
        }

        private void MyThreadUpdate()
        {
            if (tinyconfiguaration._hydraupdater_step3.hydra_updater.isCorrectDevice(tinyconfiguaration))
            {
                if (tinyconfiguaration._hydraupdater_step3.hydra_updater.LoadFirmware(tinyconfiguaration))
                {
                    tinyconfiguaration._hydraupdater_stepdone.hydra_updater = hydra_updater;
                    CallFunctionEmptyParam ac = new CallFunctionEmptyParam(ActiveFormDone);
                    if (tinyconfiguaration._hydraupdater_stepdone.InvokeRequired)
                    {
                        tinyconfiguaration._hydraupdater_stepdone.Invoke(ac);
                    }
                    else
                    {
                        tinyconfiguaration._hydraupdater_stepdone.Activate();
                    }
                }
                else
                {
                    ShowFormFailed();
                }
            }
            else
            {
                ShowFormFailed();
            }
        }

        private void HydraForm_Step3_Activated(object sender, System.EventArgs e)
        {
            // An activation while an update still runs starts no second one.
            if (hydra_updater == null || (update_thread != null && update_thread.IsAlive)) return;
            tinyconfiguaration._hydraupdater_step3.lb_hydra_step3_tiltle.Text = "Connecting... ";
            tinyconfiguaration._hydraupdater_step3.hydra_updater.progressbar = this.progressbar_hydra_step3;
            tinyconfiguaration._hydraupdater_step3.hydra_updater.richtextbox_log = this.richtextbox_hydra_step3;
            tinyconfiguaration._hydraupdater_step3.hydra_updater.progress_tilte = this.lb_hydra_step3_tiltle;

            update_thread = new System.Threading.Thread(this.MyThreadUpdate);
            update_thread.Start();
        }

        private void SpiderForm_Step1_Load(object sender, System.EventArgs e)
        {

        }

        private delegate void CallFunctionEmptyParam();

    }
}
