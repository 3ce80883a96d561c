namespace BrariDex.Updater.Cerb
{
    partial class CerbForm_Step3
    {
        /// <summary>
        /// Private variables
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Flex.TransparentLabel transparentLabel1;
        private System.Windows.Forms.Label lb_cerb_step3_tiltle;
        private System.Windows.Forms.ProgressBar progressbar_Cerb_step3;
        private System.Windows.Forms.RichTextBox richtextbox_Cerb_step3;
        private System.Windows.Forms.GroupBox groupbox;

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
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lb_cerb_step3_tiltle = new System.Windows.Forms.Label();
            this.progressbar_Cerb_step3 = new System.Windows.Forms.ProgressBar();
            this.richtextbox_Cerb_step3 = new System.Windows.Forms.RichTextBox();
            this.groupbox = new System.Windows.Forms.GroupBox();
            this.transparentLabel1 = new Flex.TransparentLabel();
            this.groupbox.SuspendLayout();
            this.SuspendLayout();
            // 
            // lb_cerb_step3_tiltle
            // 
            this.lb_cerb_step3_tiltle.AutoSize = true;
            this.lb_cerb_step3_tiltle.Location = new System.Drawing.Point(13, 32);
            this.lb_cerb_step3_tiltle.Name = "lb_cerb_step3_tiltle";
            this.lb_cerb_step3_tiltle.Size = new System.Drawing.Size(70, 13);
            this.lb_cerb_step3_tiltle.TabIndex = 16;
            this.lb_cerb_step3_tiltle.Text = "Connecting...";
            // 
            // progressbar_Cerb_step3
            // 
            this.progressbar_Cerb_step3.Location = new System.Drawing.Point(16, 48);
            this.progressbar_Cerb_step3.Name = "progressbar_Cerb_step3";
            this.progressbar_Cerb_step3.Size = new System.Drawing.Size(571, 23);
            this.progressbar_Cerb_step3.TabIndex = 23;
            // 
            // richtextbox_Cerb_step3
            // 
            this.richtextbox_Cerb_step3.Location = new System.Drawing.Point(11, 58);
            this.richtextbox_Cerb_step3.Name = "richtextbox_Cerb_step3";
            this.richtextbox_Cerb_step3.ReadOnly = true;
            this.richtextbox_Cerb_step3.Size = new System.Drawing.Size(603, 205);
            this.richtextbox_Cerb_step3.TabIndex = 22;
            this.richtextbox_Cerb_step3.Text = "";
            // 
            // groupbox
            // 
            this.groupbox.BackColor = System.Drawing.Color.Transparent;
            this.groupbox.Controls.Add(this.progressbar_Cerb_step3);
            this.groupbox.Controls.Add(this.lb_cerb_step3_tiltle);
            this.groupbox.ForeColor = System.Drawing.Color.White;
            this.groupbox.Location = new System.Drawing.Point(12, 269);
            this.groupbox.Name = "groupbox";
            this.groupbox.Size = new System.Drawing.Size(602, 90);
            this.groupbox.TabIndex = 24;
            this.groupbox.TabStop = false;
            this.groupbox.Text = "Progress";
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel1.Location = new System.Drawing.Point(218, 12);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(292, 24);
            this.transparentLabel1.TabIndex = 2;
            this.transparentLabel1.TabStop = false;
            this.transparentLabel1.Text = "FEZ Cerb Family Updater";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // CerbForm_Step3
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BackgroundImage = global::BrariDex.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.richtextbox_Cerb_step3);
            this.Controls.Add(this.groupbox);
            this.Controls.Add(this.transparentLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CerbForm_Step3";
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
    }
}
