/*
 * Runs one TinyBooter load in the background each time the form is activated, and shows its
 * outcome in the title label. The caller has to assign USBizi_updater before activation; until
 * then, activating the form does nothing. On activation the form hands its progress bar, log box
 * and title label to the updater and starts a worker thread. That thread calls LoadTinyBooter with
 * the configuration passed to the constructor. It then posts a success or failure message back to
 * the UI thread through Invoke.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace BrariDex.Updater.USBizi
{
    /// <summary>
    /// Second USBizi step: loads the TinyBooter through the boot loader on a worker thread and shows
    /// progress, log and outcome.
    /// </summary>
    public class USBiziForm_Step2 : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Flex.TransparentLabel transparentLabel1;
        public Label lb_USBizi_step2_tiltle;
        private ProgressBar progressbar_USBizi_step2;
        private RichTextBox richtextbox_USBizi_step2;
        private GroupBox groupbox;
        private Thread worker;

        /// <summary>
        /// Stays null until the caller sets it, and activation does nothing while it is null.
        /// </summary>
        public Updater USBizi_updater = null;
        private TinyConfiguaration tinyconfiguaration;

        public USBiziForm_Step2(TinyConfiguaration tinycfg)
        {
            InitializeComponent();
            tinyconfiguaration = tinycfg;
            Activated += new EventHandler(USBiziForm_Step2_Activated);
        }

        private void USBiziForm_Step2_Activated(object sender, EventArgs e)
        {
            // Re-activation while a load is running must not start a second one on the same port.
            if (USBizi_updater == null || (worker != null && worker.IsAlive))
                return;

            // The controls are handed over before the worker starts, so the load reports into this
            // form.
            USBizi_updater.progressbar = progressbar_USBizi_step2;
            USBizi_updater.richtextbox_log = richtextbox_USBizi_step2;
            USBizi_updater.progress_tilte = lb_USBizi_step2_tiltle;
            richtextbox_USBizi_step2.Clear();
            lb_USBizi_step2_tiltle.Text = "Connecting... ";

            // Copied to a local so the worker keeps this updater even if the public field is
            // replaced later.
            Updater updater = USBizi_updater;
            worker = new Thread(() => MyThreadUpdate(updater));
            worker.Start();
        }

        private void MyThreadUpdate(Updater updater)
        {
            bool ok;
            try
            {
                ok = updater.LoadTinyBooter(tinyconfiguaration);
            }
            catch
            {
                // An exception from the load counts as a failure instead of ending the thread
                // unreported.
                ok = false;
            }
            string result = ok ? "USBizi updated successfully!" : "USBizi updating failed!";
            // Invoke runs the label update on the UI thread, and the worker waits until it is
            // done.
            Invoke(new MethodInvoker(delegate { lb_USBizi_step2_tiltle.Text = result; }));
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
            this.lb_USBizi_step2_tiltle = new Label();
            this.progressbar_USBizi_step2 = new ProgressBar();
            this.richtextbox_USBizi_step2 = new RichTextBox();
            this.groupbox = new GroupBox();
            this.groupbox.SuspendLayout();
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
            // lb_USBizi_step2_tiltle
            // 
            this.lb_USBizi_step2_tiltle.AutoSize = true;
            this.lb_USBizi_step2_tiltle.Location = new Point(13, 32);
            this.lb_USBizi_step2_tiltle.MaximumSize = new Size(515, 20);
            this.lb_USBizi_step2_tiltle.Name = "lb_USBizi_step2_tiltle";
            this.lb_USBizi_step2_tiltle.Size = new Size(70, 13);
            this.lb_USBizi_step2_tiltle.TabIndex = 16;
            this.lb_USBizi_step2_tiltle.Text = "Connecting...";
            // 
            // progressbar_USBizi_step2
            // 
            this.progressbar_USBizi_step2.Location = new Point(16, 48);
            this.progressbar_USBizi_step2.Name = "progressbar_USBizi_step2";
            this.progressbar_USBizi_step2.Size = new Size(566, 23);
            this.progressbar_USBizi_step2.TabIndex = 26;
            // 
            // richtextbox_USBizi_step2
            // 
            this.richtextbox_USBizi_step2.Location = new Point(11, 45);
            this.richtextbox_USBizi_step2.Name = "richtextbox_USBizi_step2";
            this.richtextbox_USBizi_step2.ReadOnly = true;
            this.richtextbox_USBizi_step2.Size = new Size(603, 208);
            this.richtextbox_USBizi_step2.TabIndex = 25;
            this.richtextbox_USBizi_step2.Text = "";
            // 
            // groupbox
            // 
            this.groupbox.BackColor = Color.Transparent;
            this.groupbox.Controls.Add(this.progressbar_USBizi_step2);
            this.groupbox.Controls.Add(this.lb_USBizi_step2_tiltle);
            this.groupbox.ForeColor = Color.White;
            this.groupbox.Location = new Point(12, 268);
            this.groupbox.Name = "groupbox";
            this.groupbox.Size = new Size(602, 90);
            this.groupbox.TabIndex = 27;
            this.groupbox.TabStop = false;
            this.groupbox.Text = "Progress";
            // 
            // USBiziForm_Step2
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLight;
            this.BackgroundImage = Properties.Resources.BackGround8;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.richtextbox_USBizi_step2);
            this.Controls.Add(this.groupbox);
            this.Controls.Add(this.transparentLabel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "USBiziForm_Step2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "USBiziForm_Step2";
            this.groupbox.ResumeLayout(false);
            this.groupbox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
