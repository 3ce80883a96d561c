namespace BrariDex.Updater.Hydra
{
    /// <summary>
    /// Shown after a successful Hydra update; Start Over goes back to the firmware step.
    /// </summary>
    public class HydraForm_StepDone : Other.Other_StepDone
    {
        public HydraForm_StepDone(TinyConfiguaration tinycfg)
            : base(tinycfg)
        {
            Name = "HydraForm_StepDone";
        }

        public Updater hydra_updater
        {
            get { return other_updater; }
            set { other_updater = value; }
        }

        protected override void StartOver()
        {
            tinyconfiguaration._hydraupdater_step2.hydra_updater = hydra_updater;
            tinyconfiguaration._hydraupdater_step2.Activate();
        }
    }
}
