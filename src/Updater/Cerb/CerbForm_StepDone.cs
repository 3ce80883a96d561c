namespace BrariDex.Updater.Cerb
{
    /// <summary>
    /// Shown after a successful Cerb Family update; Start Over runs the update again, as the wizard
    /// has no earlier page.
    /// </summary>
    public class CerbForm_StepDone : Other.Other_StepDone
    {
        public CerbForm_StepDone(TinyConfiguaration tinycfg)
            : base(tinycfg)
        {
            Name = "CerbForm_StepDone";
        }

        public Updater Cerb_updater
        {
            get { return other_updater; }
            set { other_updater = value; }
        }

        protected override void StartOver()
        {
            tinyconfiguaration._cerbupdater_step3.cerb_updater = Cerb_updater;
            tinyconfiguaration._cerbupdater_step3.Activate();
        }
    }
}
