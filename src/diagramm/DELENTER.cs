/*
 * Measures a pilcrow glyph to size this element and, when selected, paints only a highlight block
 * for it, so ArvutaSuurus must run before Joonista sets the block width.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace PDF_Builder.diagramm
{
    public class DELENTER : DELEMENT
    {
        public void ArvutaSuurus(int nSuum)
        {
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            // A 1x1 bitmap only supplies a Graphics object to measure with; nothing is drawn on
            // it.
            Bitmap bm = new Bitmap(1, 1);
            Graphics gr = Graphics.FromImage(bm);
            Font font = TooKiri(nSuum);
            SizeF size = gr.MeasureString('¶'.ToString(), font, 0, format);
            // Casting to int drops fractions, so a measured width of 7.8 becomes 7.
            m_cSuurus = new Size((int)size.Width, (int)size.Height);
            m_nTõus = (int)(RaamAken.TooTõus(gr,font));
            gr.Dispose();
            bm.Dispose();

        }

        public void Joonista(Point ptNihe, Graphics g, int nKõrgus, bool bValitud)
        {

            //Joonistame
            if (bValitud == true)
            {
                Point ptSuunatud = new Point(m_ptPositsioon.X + ptNihe.X, m_ptPositsioon.Y + ptNihe.Y);
                g.FillRectangle(SystemBrushes.Highlight, new Rectangle(ptSuunatud.X, ptSuunatud.Y, m_cSuurus.Width, nKõrgus));
            }

        }

    }

}
