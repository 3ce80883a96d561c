using System;

namespace BrariDex.Updater.Spider
{
    public class SpiderForm_Step2 : System.Windows.Forms.Form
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
            this.bt_spider_step3_change_picture = new System.Windows.Forms.Button();
            this.bt_spider_step3_back = new System.Windows.Forms.Button();
            this.bt_spider_step3_update = new System.Windows.Forms.Button();
            this.pt_spider_step2_img = new System.Windows.Forms.PictureBox();
            this.transparentLabel8 = new Flex.TransparentLabel();
            this.transparentLabel7 = new Flex.TransparentLabel();
            this.transparentLabel6 = new Flex.TransparentLabel();
            this.transparentLabel5 = new Flex.TransparentLabel();
            this.transparentLabel4 = new Flex.TransparentLabel();
            this.transparentLabel3 = new Flex.TransparentLabel();
            this.transparentLabel2 = new Flex.TransparentLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pt_spider_step2_img)).BeginInit();
            this.SuspendLayout();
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
            this.transparentLabel1.Text = "Spider Updater";
            this.transparentLabel1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // bt_spider_step3_change_picture
            // 
            this.bt_spider_step3_change_picture.Location = new System.Drawing.Point(346, 293);
            this.bt_spider_step3_change_picture.Name = "bt_spider_step3_change_picture";
            this.bt_spider_step3_change_picture.Size = new System.Drawing.Size(250, 23);
            this.bt_spider_step3_change_picture.TabIndex = 28;
            this.bt_spider_step3_change_picture.Text = "See more picture...";
            this.bt_spider_step3_change_picture.UseVisualStyleBackColor = true;
            this.bt_spider_step3_change_picture.Click += new System.EventHandler(this.bt_spider_step3_change_picture_Click);
            // 
            // bt_spider_step3_back
            // 
            this.bt_spider_step3_back.Location = new System.Drawing.Point(448, 341);
            this.bt_spider_step3_back.Name = "bt_spider_step3_back";
            this.bt_spider_step3_back.Size = new System.Drawing.Size(75, 23);
            this.bt_spider_step3_back.TabIndex = 27;
            this.bt_spider_step3_back.Text = "Back";
            this.bt_spider_step3_back.UseVisualStyleBackColor = true;
            this.bt_spider_step3_back.Click += new System.EventHandler(this.bt_spider_step3_back_Click);
            // 
            // bt_spider_step3_update
            // 
            this.bt_spider_step3_update.Location = new System.Drawing.Point(539, 341);
            this.bt_spider_step3_update.Name = "bt_spider_step3_update";
            this.bt_spider_step3_update.Size = new System.Drawing.Size(75, 23);
            this.bt_spider_step3_update.TabIndex = 26;
            this.bt_spider_step3_update.Text = "Update";
            this.bt_spider_step3_update.UseVisualStyleBackColor = true;
            this.bt_spider_step3_update.Click += new System.EventHandler(this.bt_spider_step3_update_Click);
            // 
            // pt_spider_step2_img
            // 
            this.pt_spider_step2_img.BackgroundImage = global::BrariDex.Properties.Resources.Spider1;
            this.pt_spider_step2_img.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pt_spider_step2_img.Location = new System.Drawing.Point(346, 73);
            this.pt_spider_step2_img.Name = "pt_spider_step2_img";
            this.pt_spider_step2_img.Size = new System.Drawing.Size(250, 218);
            this.pt_spider_step2_img.TabIndex = 25;
            this.pt_spider_step2_img.TabStop = false;
            // 
            // transparentLabel8
            // 
            this.transparentLabel8.ForeColor = System.Drawing.Color.White;
            this.transparentLabel8.Location = new System.Drawing.Point(28, 243);
            this.transparentLabel8.Name = "transparentLabel8";
            this.transparentLabel8.Size = new System.Drawing.Size(276, 23);
            this.transparentLabel8.TabIndex = 24;
            this.transparentLabel8.TabStop = false;
            this.transparentLabel8.Text = "- Press the Update button when ready.";
            this.transparentLabel8.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel7
            // 
            this.transparentLabel7.ForeColor = System.Drawing.Color.White;
            this.transparentLabel7.Location = new System.Drawing.Point(28, 223);
            this.transparentLabel7.Name = "transparentLabel7";
            this.transparentLabel7.Size = new System.Drawing.Size(276, 23);
            this.transparentLabel7.TabIndex = 23;
            this.transparentLabel7.TabStop = false;
            this.transparentLabel7.Text = "- Press and release the RESET button on the Spider.";
            this.transparentLabel7.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel6
            // 
            this.transparentLabel6.ForeColor = System.Drawing.Color.White;
            this.transparentLabel6.Location = new System.Drawing.Point(28, 203);
            this.transparentLabel6.Name = "transparentLabel6";
            this.transparentLabel6.Size = new System.Drawing.Size(241, 23);
            this.transparentLabel6.TabIndex = 22;
            this.transparentLabel6.TabStop = false;
            this.transparentLabel6.Text = "the protective film on top of the switches if exist).";
            this.transparentLabel6.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel5
            // 
            this.transparentLabel5.ForeColor = System.Drawing.Color.White;
            this.transparentLabel5.Location = new System.Drawing.Point(28, 183);
            this.transparentLabel5.Name = "transparentLabel5";
            this.transparentLabel5.Size = new System.Drawing.Size(276, 23);
            this.transparentLabel5.TabIndex = 21;
            this.transparentLabel5.TabStop = false;
            this.transparentLabel5.Text = "the Loader mode as show in the picture. (First remove";
            this.transparentLabel5.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel4
            // 
            this.transparentLabel4.ForeColor = System.Drawing.Color.White;
            this.transparentLabel4.Location = new System.Drawing.Point(28, 163);
            this.transparentLabel4.Name = "transparentLabel4";
            this.transparentLabel4.Size = new System.Drawing.Size(253, 23);
            this.transparentLabel4.TabIndex = 20;
            this.transparentLabel4.TabStop = false;
            this.transparentLabel4.Text = "- Set the configuration switches on FEZ Spider to";
            this.transparentLabel4.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel3
            // 
            this.transparentLabel3.ForeColor = System.Drawing.Color.White;
            this.transparentLabel3.Location = new System.Drawing.Point(28, 143);
            this.transparentLabel3.Name = "transparentLabel3";
            this.transparentLabel3.Size = new System.Drawing.Size(145, 23);
            this.transparentLabel3.TabIndex = 19;
            this.transparentLabel3.TabStop = false;
            this.transparentLabel3.Text = "module to your PC.";
            this.transparentLabel3.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // transparentLabel2
            // 
            this.transparentLabel2.ForeColor = System.Drawing.Color.White;
            this.transparentLabel2.Location = new System.Drawing.Point(28, 123);
            this.transparentLabel2.Name = "transparentLabel2";
            this.transparentLabel2.Size = new System.Drawing.Size(197, 23);
            this.transparentLabel2.TabIndex = 18;
            this.transparentLabel2.TabStop = false;
            this.transparentLabel2.Text = "- Connect a USB cable from USB ";
            this.transparentLabel2.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // SpiderForm_Step2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.BackgroundImage = global::BrariDex.Properties.Resources.BackGround8;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(624, 376);
            this.ControlBox = false;
            this.Controls.Add(this.bt_spider_step3_change_picture);
            this.Controls.Add(this.bt_spider_step3_back);
            this.Controls.Add(this.bt_spider_step3_update);
            this.Controls.Add(this.pt_spider_step2_img);
            this.Controls.Add(this.transparentLabel8);
            this.Controls.Add(this.transparentLabel7);
            this.Controls.Add(this.transparentLabel6);
            this.Controls.Add(this.transparentLabel5);
            this.Controls.Add(this.transparentLabel4);
            this.Controls.Add(this.transparentLabel3);
            this.Controls.Add(this.transparentLabel2);
            this.Controls.Add(this.transparentLabel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Location = new System.Drawing.Point(180, 0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SpiderForm_Step2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Update Friendly name";
            this.Load += new System.EventHandler(this.SpiderForm_Step1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pt_spider_step2_img)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Flex.TransparentLabel transparentLabel1;
        private System.Windows.Forms.Button bt_spider_step3_change_picture;
        private System.Windows.Forms.Button bt_spider_step3_back;
        private System.Windows.Forms.Button bt_spider_step3_update;
        private System.Windows.Forms.PictureBox pt_spider_step2_img;
        private Flex.TransparentLabel transparentLabel8;
        private Flex.TransparentLabel transparentLabel7;
        private Flex.TransparentLabel transparentLabel6;
        private Flex.TransparentLabel transparentLabel5;
        private Flex.TransparentLabel transparentLabel4;
        private Flex.TransparentLabel transparentLabel3;
        private Flex.TransparentLabel transparentLabel2;
        private TinyConfiguaration tinyconfiguaration;

        public Updater spider_updater = null;

        private int currentpicture = 1;

        public SpiderForm_Step2(TinyConfiguaration tinycfg)
        {
            InitializeComponent();
            tinyconfiguaration = tinycfg;
            this.Activated += this.SpiderForm_Step2_Activated;
        }

        private void SpiderForm_Step2_Activated(object sender, System.EventArgs e)
        {
            if (spider_updater == null) return;
            currentpicture = 1;
            this.pt_spider_step2_img.BackgroundImage = global::BrariDex.Properties.Resources.Spider1;
        }

        private void SpiderForm_Step1_Load(object sender, System.EventArgs e)
        {

        }

        private void bt_spider_step2_back_Click(object sender, System.EventArgs e)
        {

        }

        private void bt_spider_step2_next_Click(object sender, System.EventArgs e)
        {

        }

        private void bt_spider_step3_back_Click(object sender, System.EventArgs e)
        {
            tinyconfiguaration._spiderupdater_step1.spider_updater = spider_updater;
            tinyconfiguaration._spiderupdater_step1.Activate();
        }

        private void bt_spider_step3_update_Click(object sender, System.EventArgs e)
        {
            tinyconfiguaration._other_step2.other_updater = spider_updater;
            tinyconfiguaration._other_step2.Activate();
        }

        private void bt_spider_step3_change_picture_Click(object sender, System.EventArgs e)
        {
            if (currentpicture >= 2) currentpicture = 0;
            else currentpicture++;

            switch (currentpicture)
            {
                case 0:
                    this.pt_spider_step2_img.BackgroundImage = global::BrariDex.Properties.Resources.Spider0;
                    break;
                case 1:
                default:
                    this.pt_spider_step2_img.BackgroundImage = global::BrariDex.Properties.Resources.Spider1;
                    break;
                case 2:
                    this.pt_spider_step2_img.BackgroundImage = global::BrariDex.Properties.Resources.Spider2;
                    break;
            }
        }


    }
}
