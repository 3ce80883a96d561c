using System.Drawing;

namespace BrariDex.Properties
{
    /// <summary>
    /// The program's pictures and the Hydra sector-erase image. Their contents are not among the
    /// project's files, so each is a blank placeholder: a plain picture of the size the pages
    /// show, and an empty byte array.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap BackGround8 { get { return Blank(624, 376, Color.FromArgb(40, 48, 64)); } }
        internal static Bitmap EMX_Board { get { return Board(); } }
        internal static Bitmap G120_Board { get { return Board(); } }
        internal static Bitmap USBizi { get { return Board(); } }
        internal static Bitmap Spider0 { get { return Board(); } }
        internal static Bitmap Spider1 { get { return Board(); } }
        internal static Bitmap Spider2 { get { return Board(); } }
        internal static Bitmap SpiderII1 { get { return Board(); } }
        internal static Bitmap SpiderII2 { get { return Board(); } }
        internal static byte[] HydraEraseSectorZeroHex { get { return new byte[0]; } }
        internal static byte[] HydraEraseSectorZeroSig { get { return new byte[0]; } }

        private static Bitmap Board()
        {
            return Blank(240, 180, Color.Gainsboro);
        }

        private static Bitmap Blank(int width, int height, Color color)
        {
            Bitmap bmp = new Bitmap(width, height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(color);
            }
            return bmp;
        }
    }
}
