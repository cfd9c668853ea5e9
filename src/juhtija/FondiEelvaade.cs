/*
 * Control that paints the sample text AaBbCc centered on a window-colored background, using the
 * font and text color of the KIRI last assigned through UusKiri.
 */
using System.Windows.Forms;
using System.Drawing;

namespace PDF_Builder.juhtija
{
    public class FondiEelvaade : Control
    {
        private PDF_Builder.element.KIRI m_KIRI;
        public PDF_Builder.element.KIRI UusKiri
        {
            set
            {
                // Keeps the result of value.Clone() rather than the passed object, then requests a
                // repaint so the new style is shown.
                this.m_KIRI = (PDF_Builder.element.KIRI)value.Clone();
                Invalidate();
            }
        }

        public FondiEelvaade()
        {
            this.m_KIRI = new PDF_Builder.element.KIRI();

            this.Paint += FondiEelvaade_Paint;
        }

        private void FondiEelvaade_Paint(object sender, PaintEventArgs e)
        {
            this.Joonista(e.Graphics);
        }

        private void Joonista(Graphics g)
        {
            Size clsSuurus = this.ClientSize;

            System.Drawing.Brush brush = System.Drawing.SystemBrushes.Window;
            g.FillRectangle(brush, this.ClientRectangle);

            string str = "AaBbCc";
            Font iFont = this.m_KIRI.TooFont(100,true);
            SizeF sf = g.MeasureString(str, iFont);
            // Centering math is x = (ClientWidth - textWidth) / 2 and the same for y; a 200x80
            // client with 120x40 text starts the sample at (40, 20), while text larger than the
            // client gives a negative offset and is clipped on both sides.
            g.DrawString(str, iFont, new SolidBrush(this.m_KIRI.TooKirjavärv()), new Point((clsSuurus.Width - (int)sf.Width)/2, (clsSuurus.Height - (int)sf.Height)/2));
           
        }
    }
}
