namespace BrariDex.Updater.Common
{
    /// <summary>
    /// Shown when no board in TinyBooter mode is found.
    /// </summary>
    public class TinyBooterError : BootloaderError
    {
        public TinyBooterError()
            : base("No board in TinyBooter mode was found.\n\n" +
                   "- Reset the board into TinyBooter mode as shown in the first step.\n" +
                   "- Check the USB cable.\n" +
                   "- Then try again.")
        {
        }
    }
}
