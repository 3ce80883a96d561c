/*
 * Wizard page where the user chooses a firmware file and sees the files it lists. On each
 * activation it titles itself from the shared Updater, shows the chosen path, hands over its list
 * view and fills it on a new thread. Change... opens the updater's file dialog and refills the
 * list on the UI thread. Next asks the updater whether it is ready and, if so, passes it to the
 * third-step form held by TinyConfiguaration. The button handlers dereference other_updater
 * without checking it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine;
using BrariDex.Properties;

namespace BrariDex.Updater.Other
{
    /// <summary>
    /// Firmware-file step shared by the wizards. The previous step sets other_updater before calling Activate.
    /// </summary>
    public class Other_Step2 : Form
    {
        private IContainer components = null;
        private Flex.TransparentLabel transparentLabel1;
        private Button bt_g120_step3_next;
        private Button spider_step1_firmware_button;
        private TextBox tb_g120_step2_firmware_textbox;
        private Flex.TransparentLabel transparentLabel11;
        private ListView listViewFiles;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private ColumnHeader columnHeader4;

        /// <summary>
        /// Shared between the wizard's step forms, each of which passes the same instance on.
        /// </summary>
        public Updater other_updater = null;
        TinyConfiguaration tinyconfiguaration;

        public Other_Step2(TinyConfiguaration tinycfg)
        {

            InitializeComponent();
            tinyconfiguaration = tinycfg;
            Activated += new EventHandler(G120Form_Step2_Activated);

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
            this.bt_g120_step3_next = new Button();
            this.spider_step1_firmware_button = new Button();
            this.tb_g120_step2_firmware_textbox = new TextBox();
            this.transparentLabel11 = new Flex.TransparentLabel();
            this.listViewFiles = new ListView();
            this.columnHeader1 = new ColumnHeader();
            this.columnHeader2 = new ColumnHeader();
            this.columnHeader3 = new ColumnHeader();
            this.columnHeader4 = new ColumnHeader();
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
            this.transparentLabel1.Text = "G120 Updater";
            this.transparentLabel1.TextAlign = ContentAlignment.TopLeft;
            // 
            // bt_g120_step3_next
            // 
            this.bt_g120_step3_next.Location = new Point(539, 345);
            this.bt_g120_step3_next.Name = "bt_g120_step3_next";
            this.bt_g120_step3_next.Size = new Size(75, 23);
            this.bt_g120_step3_next.TabIndex = 49;
            this.bt_g120_step3_next.Text = "Next";
            this.bt_g120_step3_next.UseVisualStyleBackColor = true;
            this.bt_g120_step3_next.Click += new EventHandler(this.bt_g120_step3_next_Click);
            // 
            // spider_step1_firmware_button
            // 
            this.spider_step1_firmware_button.Location = new Point(548, 75);
            this.spider_step1_firmware_button.Name = "spider_step1_firmware_button";
            this.spider_step1_firmware_button.Size = new Size(66, 23);
            this.spider_step1_firmware_button.TabIndex = 44;
            this.spider_step1_firmware_button.Text = "Change...";
            this.spider_step1_firmware_button.UseVisualStyleBackColor = true;
            this.spider_step1_firmware_button.Click += new EventHandler(this.spider_step1_firmware_button_Click);
            // 
            // tb_g120_step2_firmware_textbox
            // 
            this.tb_g120_step2_firmware_textbox.Location = new Point(12, 75);
            this.tb_g120_step2_firmware_textbox.Name = "tb_g120_step2_firmware_textbox";
            this.tb_g120_step2_firmware_textbox.Size = new Size(530, 20);
            this.tb_g120_step2_firmware_textbox.TabIndex = 43;
            // 
            // transparentLabel11
            // 
            this.transparentLabel11.ForeColor = Color.White;
            this.transparentLabel11.Location = new Point(12, 55);
            this.transparentLabel11.Name = "transparentLabel11";
            this.transparentLabel11.Size = new Size(263, 14);
            this.transparentLabel11.TabIndex = 42;
            this.transparentLabel11.TabStop = false;
            this.transparentLabel11.Text = "Select Firmware files:";
            this.transparentLabel11.TextAlign = ContentAlignment.TopLeft;
            // 
            // listViewFiles
            // 
            this.listViewFiles.Columns.AddRange(new ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.listViewFiles.GridLines = true;
            this.listViewFiles.Location = new Point(12, 116);
            this.listViewFiles.Name = "listViewFiles";
            this.listViewFiles.Size = new Size(602, 223);
            this.listViewFiles.TabIndex = 51;
            this.listViewFiles.UseCompatibleStateImageBehavior = false;
            this.listViewFiles.View = View.Details;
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
            // Other_Step2
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ControlLight;
            this.BackgroundImage = Resources.BackGround8;
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.listViewFiles);
            this.Controls.Add(this.bt_g120_step3_next);
            this.Controls.Add(this.spider_step1_firmware_button);
            this.Controls.Add(this.tb_g120_step2_firmware_textbox);
            this.Controls.Add(this.transparentLabel11);
            this.Controls.Add(this.transparentLabel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Location = new Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Other_Step2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "SpiderForm_Step1";
            this.Load += new EventHandler(this.SpiderForm_Step1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void G120Form_Step2_Activated(object sender, EventArgs e)
        {
            // Without an updater, activation changes nothing on the page.
            if (other_updater == null) return;

            string updatetitle = other_updater.GetCurrentDeviceUpdateName();
            if (updatetitle != null && updatetitle.Length > 0)
            {
                transparentLabel1.Text = updatetitle + " Updater";
            }
            else
            {
                // Clears the title when the updater reports no name.
                transparentLabel1.Text = "";
            }
            tb_g120_step2_firmware_textbox.Text = other_updater.s_FirmwarePath_full;

            // The updater fills this list itself. Activated fires each time the form gains focus,
            // so a new filling thread starts every time.
            other_updater.listViewFiles = listViewFiles;
            new Thread(other_updater.AddFirmwareFilesToListView).Start();
            
        }
      
        private void SpiderForm_Step1_Load(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Hands the updater back to the first G120 step form and brings that form forward.
        /// </summary>
        private void bt_g120_step3_back_Click(object sender, EventArgs e)
        {

            tinyconfiguaration._g120updater_step1.g120_updater = other_updater;
            tinyconfiguaration._g120updater_step1.Activate();
        }

        private void bt_g120_step3_next_Click(object sender, EventArgs e)
        {
            // Nothing happens unless the updater reports it is ready for this configuration. Only
            // then is the power hint shown and the next step activated.
            if (other_updater.IsReadyToUpdate(tinyconfiguaration))
            {
            MessageBox.Show("If you are having issues with this application, " +
                "try connecting external power to the board during operation.", "FEZ Config", MessageBoxButtons.OK,
                MessageBoxIcon.Information);
            tinyconfiguaration._other_step3.other_updater = other_updater;
            tinyconfiguaration._other_step3.Activate();}
        }

        private void spider_step1_tinybooter_button_Click(object sender, EventArgs e)
        {
           
        }

        private void spider_step1_firmware_button_Click(object sender, EventArgs e)
        {
            other_updater.OpenDialogForFirmware();
            // A cancelled or empty choice clears the text box.
            if (other_updater.s_FirmwarePath_full != null && other_updater.s_FirmwarePath_full.Length > 0)
            {
                tb_g120_step2_firmware_textbox.Text = other_updater.s_FirmwarePath_full;
            }
            else
            {
                tb_g120_step2_firmware_textbox.Text = "";
            }

            // Unlike activation, this refill runs synchronously on the UI thread.
            other_updater.AddFirmwareFilesToListView();
        }

    }
}
