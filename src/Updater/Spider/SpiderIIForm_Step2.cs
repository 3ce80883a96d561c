/*
 * Second wizard step for updating the board: it keeps the updater object handed over by the
 * previous step, shows a picture of the switch setup that the user can cycle through, and passes
 * that updater on. The back and update buttons reach the other step forms through the shared
 * configuration object and activate them.
 */
using System;
using System.Windows.Forms;
using Flex;

namespace BrariDex.Updater.Spider
{
    public partial class SpiderIIForm_Step2 : Form
    {
        TinyConfiguaration tinyconfiguaration;
        public Updater spiderII_updater = null;

        /// <summary>
        /// Index of the picture shown, from 0 to 2; it starts at 1 to match the designer's initial
        /// image.
        /// </summary>
        int currentpicture = 1;
  
        public SpiderIIForm_Step2(TinyConfiguaration tinycfg)
        {
            InitializeComponent();

            tinyconfiguaration = tinycfg;
            this.Activated += new EventHandler(SpiderForm_Step2_Activated);
        }

        private void SpiderForm_Step2_Activated(object sender, EventArgs e)
        {
            // Until a caller has set the updater, activation leaves the picture as it is.
            if (spiderII_updater == null) return;

            currentpicture = 1;
            this.pt_spider_step2_img.BackgroundImage = Properties.Resources.SpiderII1;
        }

        private void SpiderForm_Step1_Load(object sender, EventArgs e)
        {

        }

        private void bt_spider_step2_back_Click(object sender, EventArgs e)
        {

        }

        private void bt_spider_step2_next_Click(object sender, EventArgs e)
        {
       

        }

        private void bt_spider_step3_back_Click(object sender, EventArgs e)
        {
            // Hands the updater back so step one keeps it when shown again.
            tinyconfiguaration._spiderIIupdater_step1.spiderII_updater = spiderII_updater;
            tinyconfiguaration._spiderIIupdater_step1.Activate();
        }

        private void bt_spider_step3_update_Click(object sender, EventArgs e)
        {
            tinyconfiguaration._other_step2.other_updater = spiderII_updater;
            tinyconfiguaration._other_step2.Activate();
        }

        private void bt_spider_step3_change_picture_Click(object sender, EventArgs e)
        {
         
            // Cycles 1 to 2 to 0 to 1, so from 2 the index wraps to 0 and Spider0 is shown.
            if (currentpicture < 2)
                currentpicture++;
            else
                currentpicture = 0;

            switch (currentpicture)
            {
                case 0:
                    this.pt_spider_step2_img.BackgroundImage = Properties.Resources.Spider0;
                    break;

                // Any index outside 0 to 2 falls back to the first picture.
                default:
                case 1:
                    this.pt_spider_step2_img.BackgroundImage = Properties.Resources.SpiderII1;
                    break;

                case 2:
                    this.pt_spider_step2_img.BackgroundImage = Properties.Resources.SpiderII2;
                    break;
            }
        }
        }
}
