namespace BrariDex.Updater.Hydra
{
    partial class HydraForm_Step2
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
            this.transparentLabel1 = new Flex.TransparentLabel();
            this.bt_hydra_step2_next = new System.Windows.Forms.Button();
            this.hydra_step2_firmware_button = new System.Windows.Forms.Button();
            this.tb_hydra_step2_firmware_textbox = new System.Windows.Forms.TextBox();
            this.transparentLabel11 = new Flex.TransparentLabel();
            this.listViewFiles = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // transparentLabel1
            // 
            this.transparentLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.transparentLabel1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.transparentLabel1.Location = new System.Drawing.Point(238, 12);
            this.transparentLabel1.Name = "transparentLabel1";
            this.transparentLabel1.Size = new System.Drawing.Size(292, 24);
            this.transparentLabel1.TabIndex = 2;
            this.transparentLabel1.TabStop = false;
            this.transparentLabel1.Text = "Hydra Updater";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // bt_hydra_step2_next
            // 
            this.bt_hydra_step2_next.Location = new System.Drawing.Point(539, 345);
            this.bt_hydra_step2_next.Name = "bt_hydra_step2_next";
            this.bt_hydra_step2_next.Size = new System.Drawing.Size(75, 23);
            this.bt_hydra_step2_next.TabIndex = 58;
            this.bt_hydra_step2_next.Text = "Next";
            this.bt_hydra_step2_next.UseVisualStyleBackColor = true;
            this.bt_hydra_step2_next.Click += new System.EventHandler(this.bt_hydra_step2_next_Click);
            // 
            // hydra_step2_firmware_button
            // 
            this.hydra_step2_firmware_button.Location = new System.Drawing.Point(548, 81);
            this.hydra_step2_firmware_button.Name = "hydra_step2_firmware_button";
            this.hydra_step2_firmware_button.Size = new System.Drawing.Size(66, 23);
            this.hydra_step2_firmware_button.TabIndex = 53;
            this.hydra_step2_firmware_button.Text = "Change...";
            this.hydra_step2_firmware_button.UseVisualStyleBackColor = true;
            this.hydra_step2_firmware_button.Click += new System.EventHandler(this.hydra_step2_firmware_button_Click);
            // 
            // tb_hydra_step2_firmware_textbox
            // 
            this.tb_hydra_step2_firmware_textbox.Location = new System.Drawing.Point(12, 83);
            this.tb_hydra_step2_firmware_textbox.Name = "tb_hydra_step2_firmware_textbox";
            this.tb_hydra_step2_firmware_textbox.Size = new System.Drawing.Size(518, 20);
            this.tb_hydra_step2_firmware_textbox.TabIndex = 52;
            // 
            // transparentLabel11
            // 
            this.transparentLabel11.ForeColor = System.Drawing.Color.White;
            this.transparentLabel11.Location = new System.Drawing.Point(12, 63);
            this.transparentLabel11.Name = "transparentLabel11";
            this.transparentLabel11.Size = new System.Drawing.Size(263, 14);
            this.transparentLabel11.TabIndex = 51;
            this.transparentLabel11.TabStop = false;
            this.transparentLabel11.Text = " Select Firmware files:";
            this.transparentLabel11.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // listViewFiles
            // 
            this.listViewFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.listViewFiles.GridLines = true;
            this.listViewFiles.Location = new System.Drawing.Point(12, 125);
            this.listViewFiles.Name = "listViewFiles";
            this.listViewFiles.Size = new System.Drawing.Size(602, 202);
            this.listViewFiles.TabIndex = 60;
            this.listViewFiles.UseCompatibleStateImageBehavior = false;
            this.listViewFiles.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Name";
            this.columnHeader1.Width = 105;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "File";
            this.columnHeader2.Width = 273;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Base Address";
            this.columnHeader3.Width = 97;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Size";
            this.columnHeader4.Width = 66;
            // 
            // HydraForm_Step2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BackgroundImage = global::BrariDex.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.listViewFiles);
            this.Controls.Add(this.bt_hydra_step2_next);
            this.Controls.Add(this.hydra_step2_firmware_button);
            this.Controls.Add(this.tb_hydra_step2_firmware_textbox);
            this.Controls.Add(this.transparentLabel11);
            this.Controls.Add(this.transparentLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HydraForm_Step2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "SpiderForm_Step1";
            this.Load += new System.EventHandler(this.SpiderForm_Step1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Flex.TransparentLabel transparentLabel1;
        private System.Windows.Forms.Button bt_hydra_step2_next;
        private System.Windows.Forms.Button hydra_step2_firmware_button;
        private System.Windows.Forms.TextBox tb_hydra_step2_firmware_textbox;
        private Flex.TransparentLabel transparentLabel11;
        private System.Windows.Forms.ListView listViewFiles;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
    }
}
