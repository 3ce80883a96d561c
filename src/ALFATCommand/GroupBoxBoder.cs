/*
 * A GroupBox that draws its own frame and caption. OnPaint measures the caption and draws the
 * left, right and bottom edges. It then draws the top edge in two pieces, leaving a gap where the
 * caption goes, and writes the caption in TextColor. BorderColor, TextColor and BorderSize are
 * plain fields that are read only while painting.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ALFATCommand
{
    class GroupBoxBoder : GroupBox
    {
        private Color borderColor;
        private Color textColor;
        private int borderSize;
        private int textOff = 5;
        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }
        public Color TextColor
        {
            get { return textColor; }
            set { textColor = value; }
        }
        public int BorderSize
        {
            get { return borderSize; }
            set { borderSize = value; }
        }
        
        public GroupBoxBoder()
        {
            BackColor = Color.Transparent;
            borderColor = Color.Pink;
            textColor = Color.Blue;
            borderSize = 1;
            Cursor = Cursors.Hand;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Pen pen = new Pen(borderColor, borderSize);
            Size txtsize = TextRenderer.MeasureText(Text, Font);
            float w = txtsize.Width;
            float h = txtsize.Height;
            // The width and height are reduced by borderSize so the right and bottom lines fall
            // inside the control's client area.
            Rectangle rect = new Rectangle(0, 0, Width - borderSize, Height - borderSize);
            // The side lines start at half the caption height, so they meet the top line at the
            // caption's midline.
            g.DrawLine(pen, borderSize, h / 2, borderSize, rect.Height);
            g.DrawLine(pen, rect.Width, h / 2, rect.Width, rect.Height);
            g.DrawLine(pen, borderSize, rect.Height, rect.Width, rect.Height);
            // The top edge is split around the caption. With a caption 40 px wide, one segment
            // runs from borderSize to x=5 and the other from x=47 to the right edge.
            g.DrawLine(pen, borderSize, h / 2, textOff, h / 2);
            g.DrawLine(pen, w + textOff+2, h / 2, rect.Width, h / 2);
            SolidBrush br = new SolidBrush(textColor);
            g.DrawString(this.Text, Font, br, textOff+2, 0);
            br.Dispose();
            pen.Dispose();
        }
    }
}
