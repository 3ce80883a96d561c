/*
 * Runs the flash step of the Cerb updater wizard. Each time the form is activated after an updater
 * has been handed to it, it points the updater's progress bar, log and title outputs at this
 * form's controls, clears the log and starts a worker thread. The worker gets the updater through
 * the step-three form held in the shared configuration object, checks the device and then loads
 * the firmware. On success it passes the updater to the done form and activates it. On a false
 * result or any exception it passes it to the failed form instead, using Invoke when that form's
 * thread differs from the worker's.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using BrariDex.Updater;
namespace BrariDex.Updater.Cerb
{
    public partial class CerbForm_Step3 : Form
    {
        private TinyConfiguaration tinyconfiguaration;
        /// <summary>
        /// Set by an earlier step; while it is null, activation starts nothing.
        /// </summary>
        public Updater cerb_updater = null;
        /// <summary>
        /// Kept so a second activation during a running update does not start another thread.
        /// </summary>
        private Thread update_thread;
        private delegate void CallFunctionEmptyParam();

        public CerbForm_Step3(TinyConfiguaration tinycfg)
        {
            InitializeComponent();
            tinyconfiguaration = tinycfg;
            this.Activated += new System.EventHandler(this.CerbForm_Step3_Activated);
        }

        /// <summary>
        /// Runs on the done form's UI thread through Invoke from the worker.
        /// </summary>
        private void ActiveFormDone()
        {
            tinyconfiguaration._cerbupdater_stepdone.Activate();
        }
        private void ActiveFormFailed()
        {
            tinyconfiguaration._cerbupdater_stepfailed.Activate();
        }

        /// <summary>
        /// Runs on the worker thread. Only true from both isCorrectDevice and LoadFirmware reaches
        /// the done form; false from either falls through to the failure path.
        /// </summary>
        private void MyThreadUpdate()
        {
            CallFunctionEmptyParam aFuncEmpty;
            try
            {
                if (tinyconfiguaration._cerbupdater_step3.cerb_updater.isCorrectDevice(tinyconfiguaration) == true)
                {
                    if (tinyconfiguaration._cerbupdater_step3.cerb_updater.LoadFirmware(tinyconfiguaration) == true)
                    {
                        // The updater is assigned before activation, so the done form already
                        // holds it when it comes forward.
                        tinyconfiguaration._cerbupdater_stepdone.Cerb_updater = this.cerb_updater;
                        if (tinyconfiguaration._cerbupdater_stepdone.InvokeRequired)
                        {
                            aFuncEmpty = new CallFunctionEmptyParam(ActiveFormDone);
                            // Invoke blocks the worker until the activation has run on the form's
                            // own thread.
                            tinyconfiguaration._cerbupdater_stepdone.Invoke(aFuncEmpty);
                        }
                        else
                        {
                            tinyconfiguaration._cerbupdater_stepdone.Activate();
                        }
                        return;                        
                    }
                }
            }
            catch
            {
                
            }
            // Reached on a false result or after an exception swallowed by the empty catch.
            tinyconfiguaration._cerbupdater_stepfailed.Cerb_updater = this.cerb_updater;
            if (tinyconfiguaration._cerbupdater_stepfailed.InvokeRequired)
            {
                aFuncEmpty = new CallFunctionEmptyParam(ActiveFormFailed);
                tinyconfiguaration._cerbupdater_stepfailed.Invoke(aFuncEmpty);
            }
            else
            {
                tinyconfiguaration._cerbupdater_stepfailed.Activate();
            }
        }

        private void CerbForm_Step3_Activated(object sender, System.EventArgs e)
        {
            // Nothing runs until an updater has been handed to this step, nor while an update
            // still runs.
            if (cerb_updater == null || (update_thread != null && update_thread.IsAlive))   return;
            tinyconfiguaration._cerbupdater_step3.lb_cerb_step3_tiltle.Text ="Connecting... ";
            // Outputs are bound before the thread starts, so progress and log text from the
            // updater land on this form.
            cerb_updater.progressbar = this.progressbar_Cerb_step3;
            cerb_updater.richtextbox_log = this.richtextbox_Cerb_step3;
            cerb_updater.progress_tilte = this.lb_cerb_step3_tiltle;
            cerb_updater.richtextbox_log.Clear();
            update_thread = new Thread(new ThreadStart(MyThreadUpdate));
            update_thread.Start();            
        }

        /// <summary>
        /// Empty handler that the designer code wires to Load.
        /// </summary>
        private void SpiderForm_Step1_Load(object sender, EventArgs e)
        {
            
        }

    }
}
