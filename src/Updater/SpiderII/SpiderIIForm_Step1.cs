/*
 * First step of the Spider II update wizard: it shows the TinyBooter file and passes an Updater on
 * to the step-two form. On the first activation the form creates its own Updater for the SpiderII
 * device with TinyBooter updating turned on. On every activation it calls Init_RENVABEX_SDK_Path
 * when either the firmware path or the TinyBooter path is null or empty, then shows the TinyBooter
 * path if one is set. The Next button hands that same instance to step two and activates it.
 */
using System;
using System.Windows.Forms;

namespace BrariDex.Updater.SpiderII
{
    public partial class SpiderIIForm_Step1 : Form
    {
        TinyConfiguaration tinyconfiguaration;
        public Updater spiderII_updater = null;

        public SpiderIIForm_Step1(TinyConfiguaration tinycfg)
        {
            InitializeComponent();
            this.tinyconfiguaration = tinycfg;
            this.Activated += new EventHandler(G120Form_Step1_Activated);
        }

        void G120Form_Step1_Activated(object sender, EventArgs e)
        {
            if (spiderII_updater == null)
            {
                spiderII_updater = new Updater(DeviceManager.RENVABEX_Device.SpiderII);
                spiderII_updater.isNeedUpdateTinyBooter = true;
            }
            if (spiderII_updater != null)
            {
                // If both paths are already set, Init_RENVABEX_SDK_Path is skipped, so values
                // chosen earlier are kept.
                if (spiderII_updater.s_FirmwarePath_full == null || spiderII_updater.s_FirmwarePath_full.Length <= 0 ||
                    spiderII_updater.s_TinyBooterFile_full == null || spiderII_updater.s_TinyBooterFile_full.Length <= 0)
                {
                    spiderII_updater.Init_RENVABEX_SDK_Path();
                }
                if (spiderII_updater.s_TinyBooterFile_full != null && spiderII_updater.s_TinyBooterFile_full.Length > 0)
                {
                    tb_g120_step1_tinybooter_textbox.Text = spiderII_updater.s_TinyBooterFile_full;
                }
            }
        }

        private void SpiderForm_Step1_Load(object sender, EventArgs e)
        {

        }

        private void bt_g120_next_button_Click(object sender, EventArgs e)
        {
            tinyconfiguaration._spiderIIupdater_step2.spiderII_updater = this.spiderII_updater;
            tinyconfiguaration._spiderIIupdater_step2.Activate();
        }

        private void g120_step1_tinybooter_button_Click(object sender, EventArgs e)
        {
            // The text box changes only when the dialog returns OK; a cancelled dialog keeps the
            // shown path.
            if (spiderII_updater.OpenDialogForTinyBooter() == DialogResult.OK)
            {
                tb_g120_step1_tinybooter_textbox.Text = spiderII_updater.s_TinyBooterFile_full;
            }
        }
    }
}
