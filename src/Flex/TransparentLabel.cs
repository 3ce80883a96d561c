using System.Drawing;
using System.Windows.Forms;

namespace Flex
{
    /// <summary>
    /// A Label drawn over its parent's background image, so the pages' text sits on the picture.
    /// </summary>
    public class TransparentLabel : Label
    {
        public TransparentLabel()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
        }
    }
}
