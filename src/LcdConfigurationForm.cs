using Microsoft.NetMicroFramework.Tools.MFDeployTool.Engine;

namespace BrariDex
{
    /// <summary>
    /// The LCD settings page. Its settings are not among these files; the other pages only ask it
    /// to let go of the config helper it holds before they talk to the board.
    /// </summary>
    public class LcdConfigurationForm : System.Windows.Forms.Form
    {
        private MFConfigHelper m_cfgHelper = null;
        private TinyConfiguaration tinyconfiguaration;

        public LcdConfigurationForm(TinyConfiguaration tinycfg)
        {
            tinyconfiguaration = tinycfg;
        }

        public void DisposeConfigHelper(bool setnull)
        {
            if (m_cfgHelper != null)
            {
                m_cfgHelper.Dispose();
                if (setnull)
                {
                    m_cfgHelper = null;
                }
            }
        }
    }
}
