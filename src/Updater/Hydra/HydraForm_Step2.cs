/*
 * Second step of the Hydra update wizard: it shows the chosen firmware path, lists the firmware
 * files and passes the shared Updater on to the step-three form. The Updater is not created here.
 * It must be assigned to hydra_updater from outside before activation, or the Activated handler
 * does nothing. Each activation copies the firmware path into the text box, points the updater at
 * this form's list view and fills it on a new thread. The Change button fills it again on the UI
 * thread after the file dialog.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace BrariDex.Updater.Hydra
{
    public partial class HydraForm_Step2 : Form
    {
        TinyConfiguaration tinyconfiguaration;
        /// <summary>
        /// Assigned from outside this form; while it is null, activation returns at once without
        /// touching the controls.
        /// </summary>
        public Updater hydra_updater = null;

        public HydraForm_Step2(TinyConfiguaration tinycfg)
        {
            InitializeComponent();
            this.tinyconfiguaration = tinycfg;
            this.Activated += new EventHandler(HydraForm_Step2_Activated);
        }

        void HydraForm_Step2_Activated(object sender, EventArgs e)
        {
            if (hydra_updater == null)
                return;
            tb_hydra_step2_firmware_textbox.Text = hydra_updater.s_FirmwarePath_full;
            // now fill this listview;
            hydra_updater.listViewFiles = listViewFiles;
            new Thread(hydra_updater.AddFirmwareFilesToListView).Start();
        }

        private void SpiderForm_Step1_Load(object sender, EventArgs e)
        {

        }

        private void bt_hydra_step2_next_Click(object sender, EventArgs e)
        {
            // IsReadyToUpdate decides whether to advance; when it returns false, the form stays on
            // this step.
            if (!hydra_updater.IsReadyToUpdate(tinyconfiguaration))
            {
                return;
            }
            else
            {
                MessageBox.Show("If you are having issues with this application, try connecting external power to the board during operation.", "FEZ Config", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // The same Updater reference is handed on, so the firmware choice made here
                // carries into the next form.
                tinyconfiguaration._hydraupdater_step3.hydra_updater = this.hydra_updater;
                tinyconfiguaration._hydraupdater_step3.Activate();
            }
        }

        private void bt_hydra_step2_back_Click(object sender, EventArgs e)
        {
            tinyconfiguaration._hydraupdater_step3.hydra_updater = this.hydra_updater;
            tinyconfiguaration._hydraupdater_step3.Activate();
        }

        private void hydra_step2_firmware_button_Click(object sender, EventArgs e)
        {
            hydra_updater.OpenDialogForFirmware();
            // A null or empty path after the dialog clears the text box instead of leaving the
            // earlier value.
            if (hydra_updater.s_FirmwarePath_full != null && hydra_updater.s_FirmwarePath_full.Length > 0)
            {
                tb_hydra_step2_firmware_textbox.Text = hydra_updater.s_FirmwarePath_full;
            }
            else
            {
                tb_hydra_step2_firmware_textbox.Text = "";
            }
            hydra_updater.AddFirmwareFilesToListView();
        }
    }
}
