using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrariDex
{
    public class ProgressForm : Form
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
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.label = new Flex.TransparentLabel();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(24, 54);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(277, 24);
            this.progressBar.TabIndex = 0;
            // 
            // label
            // 
            this.label.Location = new System.Drawing.Point(24, 31);
            this.label.Name = "label";
            this.label.Size = new System.Drawing.Size(277, 17);
            this.label.TabIndex = 1;
            this.label.TabStop = false;
            this.label.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(318, 92);
            this.ControlBox = false;
            this.Controls.Add(this.label);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FEZ Config";
            this.Load += new System.EventHandler(this.ProgressForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ProgressBar progressBar;
        private Flex.TransparentLabel label;

        private TinyConfiguaration tinyconfiguaration;

        public ProgressForm(TinyConfiguaration tinycfg)
        {
            InitializeComponent();

            tinyconfiguaration = tinycfg;

            this.Deactivate += new EventHandler(ProgressForm_Deactivate);
            this.Activated += new EventHandler(ProgressForm_Activated);
        }

        private void ProgressForm_Load(object sender, EventArgs e)
        {
            label.Text = "Connecting to device ";

            Graphics graphics = CreateGraphics();
            float dpiX, dpiY;

            dpiX = graphics.DpiX;
            dpiY = graphics.DpiY;
            graphics.Dispose();

            System.Drawing.Size formSize = new System.Drawing.Size((this.Size.Width * 96) / 96, (int)((this.Size.Height * dpiY) / 96));
            this.Size = formSize;
        }

        public int maxloop = 0;
        public int currentloop = 0;
        public bool isActive = false;
        void ProgressForm_Activated(object sender, EventArgs e)
        {
            isActive = true;
        }

        void ProgressForm_Deactivate(object sender, EventArgs e)
        {
            isActive = false;
        }

        public void SetMaxValueBar(int max)
        {
            progressBar.Maximum = max;
        }

        public void SetMinValueBar(int min)
        {
            progressBar.Value = min;
        }

        delegate void SetValue(int value);

        public void SetTextTitle(string text)
        {
            label.Text = text;
            this.Update();
        }

        private delegate void SetText(string text);

        private delegate void UpdateForm();

        private delegate void HideForm();

        private int val = 0, tot = 1;
        public void UpdateDelpymentProgressBar(long value, long total, string status)
        {
            int val = (int)value;
            int tot = (int)total;

            if (label.InvokeRequired)
            {
                SetText SetStatus = SetTextTitle;
                label.Invoke(SetStatus, new object[] { status });
            }
            else label.Text = status;

            if (progressBar.InvokeRequired)
            {
                SetValue ChangeMaxValue = SetMaxValueBar;
                SetValue ChangeMinValue = SetMinValueBar;
                if (val >= tot && "Restart device...".CompareTo(status) == 0)
                {
                    progressBar.Invoke(ChangeMaxValue, new object[] { val });
                    progressBar.Invoke(ChangeMinValue, new object[] { val });
                    if(currentloop >= maxloop)
                    {
                        HideForm del = this.Hide;
                        this.Invoke(del);
                    }
                }
                else
                {
                    progressBar.Invoke(ChangeMaxValue, new object[] { tot });
                    progressBar.Invoke(ChangeMinValue, new object[] { val });
                }

            }
            else
            {
                if (val >= tot && "Restart device...".CompareTo(status) == 0)
                {
                    progressBar.Maximum = val;
                    progressBar.Value = val;
                     if(currentloop >= maxloop)
                        this.Hide();
                }
                else
                {
                    progressBar.Maximum = tot;
                    progressBar.Value = val;
                }
            }
        }
    }
}
