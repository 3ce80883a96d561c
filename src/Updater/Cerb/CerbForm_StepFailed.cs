namespace BrariDex.Updater.Cerb
{
    /// <summary>
    /// Shown after a failed Cerb Family update; Start Over runs the update again, as the wizard has
    /// no earlier page.
    /// </summary>
    public class CerbForm_StepFailed : Hydra.HydraForm_StepFailed
    {
        public CerbForm_StepFailed(TinyConfiguaration tinycfg)
            : base(tinycfg)
        {
            Name = "CerbForm_StepFailed";
        }

        public Updater Cerb_updater
        {
            get { return hydra_updater; }
            set { hydra_updater = value; }
        }

        protected override void StartOver()
        {
            tinyconfiguaration._cerbupdater_step3.cerb_updater = Cerb_updater;
            tinyconfiguaration._cerbupdater_step3.Activate();
        }
    }
}
