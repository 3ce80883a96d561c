/*
 * Runs the update on a worker thread and reports the result by activating the done form or the
 * failed form. Activation only goes ahead once an updater has been handed over and no earlier
 * update thread is alive. It then gives the updater this form's progress bar, log box and title
 * label, clears the log, sets the title from the device name and starts MyThreadUpdate. The worker
 * loads TinyBooter when the updater asks for it, checks the device and then loads firmware. The
 * updater is passed to whichever result form follows, and that form is activated on its own UI
 * thread through Invoke.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Management;
using BrariDex.Properties;
using Microsoft.Build.Logging;
using Microsoft.Build.Execution;
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;
using Microsoft.Build.Tasks;
using System.Drawing;

namespace BrariDex.Updater.Other
{
    public class Other_Step3 : Form
    {
        private TinyConfiguaration tinyconfiguaration;
        public Label lb_other_step3_tiltle;
        private ProgressBar progressbar_other_step3;
        private RichTextBox richtextbox_other_step3;
        private GroupBox groupbox;
        private Flex.TransparentLabel device_title_txt;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem copyToolStripMenuItem;
        public Updater other_updater = null;
        /// <summary>
        /// Kept so that activation can tell whether an earlier update is still running and avoid
        /// starting a second one.
        /// </summary>
        private Thread update_thread;
        private System.ComponentModel.IContainer components = null;

        public Other_Step3(TinyConfiguaration tinycfg)
        {
            // Call to InitializeComponent
            InitializeComponent();
            tinyconfiguaration = tinycfg;
            Activated += new EventHandler(OtherForm_Step3_Activated);
        }

        /// <summary>
        /// Has no parameters, so ActiveFormDone and ActiveFormFailed can be passed to
        /// Control.Invoke.
        /// </summary>
        private delegate void CallFunctionEmptyParam();

        private void ActiveFormDone()
        {
            tinyconfiguaration._other_stepdone.Activate();
        }

        private void ActiveFormFailed()
        {
            tinyconfiguaration._other_stepfailed.Activate();
        }

        /// <summary>
        /// Called from the worker thread for every kind of failure. It first puts the updater on
        /// the failed form so that form's Activated handler can read the device name. It then
        /// activates the form through Invoke whenever the caller is not that form's UI thread.
        /// </summary>
        private void ShowFormFailed()           
        {            
            CallFunctionEmptyParam show_function_failed = new CallFunctionEmptyParam(ActiveFormFailed);
            tinyconfiguaration._other_stepfailed.other_updater = other_updater;
            if (tinyconfiguaration._other_stepfailed.InvokeRequired == true)
            {
                tinyconfiguaration._other_stepfailed.Invoke(show_function_failed);
            }
            else
            {
                tinyconfiguaration._other_stepfailed.Activate();
            }            
        }

        /// <summary>
        /// A false result stops the chain where it happens. For example, with
        /// isNeedUpdateTinyBooter true and LoadTinyBooter returning false, neither isCorrectDevice
        /// nor LoadFirmware runs and the failed form is shown.
        /// </summary>
        private void MyThreadUpdate()
        {
            // Starts as true so that, when no TinyBooter load is needed, the device check runs
            // straight away.
            bool bLoadCorrect = true;
            if (tinyconfiguaration._other_step3.other_updater.isNeedUpdateTinyBooter)
            {
                bLoadCorrect = tinyconfiguaration._other_step3.other_updater.LoadTinyBooter(tinyconfiguaration);
            }
            if (bLoadCorrect == true)
            {
                if (tinyconfiguaration._other_step3.other_updater.isCorrectDevice(tinyconfiguaration))
                {
                    if (tinyconfiguaration._other_step3.other_updater.LoadFirmware(tinyconfiguaration))
                    {
                        tinyconfiguaration._other_stepdone.other_updater = other_updater;
                        CallFunctionEmptyParam show_function_done = new CallFunctionEmptyParam(ActiveFormDone);
                        // On the worker thread InvokeRequired is true, so Activate runs through
                        // ActiveFormDone on the thread that owns the done form.
                        if (tinyconfiguaration._other_stepdone.InvokeRequired == true)
                        {
                            tinyconfiguaration._other_stepdone.Invoke(show_function_done);
                        }
                        else
                        {
                            tinyconfiguaration._other_stepdone.Activate();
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
            else
            {
                ShowFormFailed();            
            }
        }

        private void OtherForm_Step3_Activated(object sender, EventArgs e)
        {
            // With no updater handed over, or while an update still runs, activation does nothing
            // and no thread starts.
            if (other_updater == null || (update_thread != null && update_thread.IsAlive))
                return;

            // These lines reach the updater through tinyconfiguaration._other_step3, while the
            // checks above and the title below use this form's other_updater field.
            tinyconfiguaration._other_step3.lb_other_step3_tiltle.Text = "Connecting... ";
            tinyconfiguaration._other_step3.other_updater.progressbar = progressbar_other_step3;
            tinyconfiguaration._other_step3.other_updater.richtextbox_log = richtextbox_other_step3;
            tinyconfiguaration._other_step3.other_updater.progress_tilte = lb_other_step3_tiltle;
            // Clears any text left from an earlier run.
            tinyconfiguaration._other_step3.richtextbox_other_step3.Clear();

            string updatetitle = other_updater.GetCurrentDeviceUpdateName();
            // A null or empty device name blanks the title instead of showing " Updater" on its
            // own.
            if (updatetitle != null && updatetitle.Length > 0)
            {
                device_title_txt.Text = other_updater.GetCurrentDeviceUpdateName() + " Updater";
            }    
            else
            {
                device_title_txt.Text = "";
            }    

            // Each activation that gets past the checks above starts a new thread. A default
            // Thread is a foreground thread, so the process stays alive until the update returns.
            update_thread = new Thread(new ThreadStart(MyThreadUpdate));
            update_thread.Start();
        }


        private void SpiderForm_Step1_Load(object sender, EventArgs e)
        {
            richtextbox_other_step3.MouseDown += richtextbox_other_step3_MouseDown;
        }

        private void richtextbox_other_step3_MouseDown(object sender, MouseEventArgs e)
        {
            // Only a right press opens the Copy menu, shown at the screen position of the cursor.
            if (e.Button == MouseButtons.Right)
            {               
                contextMenu.Show(Cursor.Position);
            }
        }

        private void transparentLabel1_Click(object sender, EventArgs e)
        {

        }

        private void richtextbox_other_step3_TextChanged(object sender, EventArgs e)
        {

        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clipboard.SetText rejects an empty string, so nothing is copied when no text is
            // selected.
            if (richtextbox_other_step3.SelectedText != null && richtextbox_other_step3.SelectedText.Length > 0)
            {
                Clipboard.SetText(richtextbox_other_step3.SelectedText);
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
            this.components = new System.ComponentModel.Container();
            this.lb_other_step3_tiltle = new Label();
            this.progressbar_other_step3 = new ProgressBar();
            this.richtextbox_other_step3 = new RichTextBox();
            this.groupbox = new GroupBox();
            this.device_title_txt = new Flex.TransparentLabel();
            this.contextMenu = new ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new ToolStripMenuItem();
            this.groupbox.SuspendLayout();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // lb_other_step3_tiltle
            // 
            this.lb_other_step3_tiltle.AutoSize = true;
            this.lb_other_step3_tiltle.Location = new Point(13, 32);
            this.lb_other_step3_tiltle.MaximumSize = new Size(515, 20);
            this.lb_other_step3_tiltle.Name = "lb_other_step3_tiltle";
            this.lb_other_step3_tiltle.Size = new Size(70, 13);
            this.lb_other_step3_tiltle.TabIndex = 16;
            this.lb_other_step3_tiltle.Text = "Connecting...";
            // 
            // progressbar_other_step3
            // 
            this.progressbar_other_step3.Location = new Point(16, 48);
            this.progressbar_other_step3.Name = "progressbar_other_step3";
            this.progressbar_other_step3.Size = new Size(566, 23);
            this.progressbar_other_step3.TabIndex = 26;
            // 
            // richtextbox_other_step3
            // 
            this.richtextbox_other_step3.EnableAutoDragDrop = true;
            this.richtextbox_other_step3.Location = new Point(11, 45);
            this.richtextbox_other_step3.Name = "richtextbox_other_step3";
            this.richtextbox_other_step3.ReadOnly = true;
            this.richtextbox_other_step3.ScrollBars = RichTextBoxScrollBars.None;
            this.richtextbox_other_step3.Size = new Size(603, 208);
            this.richtextbox_other_step3.TabIndex = 25;
            this.richtextbox_other_step3.Text = "";
            this.richtextbox_other_step3.TextChanged += new EventHandler(this.richtextbox_other_step3_TextChanged);
            // 
            // groupbox
            // 
            this.groupbox.BackColor = Color.Transparent;
            this.groupbox.Controls.Add(this.progressbar_other_step3);
            this.groupbox.Controls.Add(this.lb_other_step3_tiltle);
            this.groupbox.ForeColor = Color.White;
            this.groupbox.Location = new Point(12, 268);
            this.groupbox.Name = "groupbox";
            this.groupbox.Size = new Size(602, 90);
            this.groupbox.TabIndex = 27;
            this.groupbox.TabStop = false;
            this.groupbox.Text = "Progress";
            // 
            // device_title_txt
            // 
            this.device_title_txt.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.device_title_txt.ForeColor = SystemColors.ControlLightLight;
            this.device_title_txt.Location = new Point(238, 12);
            this.device_title_txt.Name = "device_title_txt";
            this.device_title_txt.Size = new Size(292, 24);
            this.device_title_txt.TabIndex = 2;
            this.device_title_txt.TabStop = false;
            this.device_title_txt.Text = "XXXX Updater";
            this.device_title_txt.TextAlign = ContentAlignment.TopLeft;
            this.device_title_txt.Click += new EventHandler(this.transparentLabel1_Click);
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new ToolStripItem[] {
            this.copyToolStripMenuItem});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new Size(103, 26);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new Size(102, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // Other_Step3
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLight;
            this.BackgroundImage = BrariDex.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.richtextbox_other_step3);
            this.Controls.Add(this.groupbox);
            this.Controls.Add(this.device_title_txt);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Other_Step3";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "SpiderForm_Step1";
            this.Load += new EventHandler(this.SpiderForm_Step1_Load);
            this.groupbox.ResumeLayout(false);
            this.groupbox.PerformLayout();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
