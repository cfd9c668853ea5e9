/*
 * Sizes a one-character element from its measured glyph and draws it lined up with its row, in
 * highlight colors when selected. ArvutaSuurus sets m_cSuurus and m_nTõus, which Joonista later
 * uses for the highlight width and the vertical shift.
 */
using System.Drawing;

namespace PDF_Builder.diagramm
{
    public class DELMÄRK : DELEMENT
    {

        public char m_sMärk;

        public void ArvutaSuurus(int nSuum)
        {


            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            // MeasureTrailingSpaces keeps a lone space character from measuring as almost zero
            // width.
            format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            Bitmap bm = new Bitmap(1, 1);
            Graphics gr = Graphics.FromImage(bm);
            Font font = TooKiri(nSuum);
            SizeF size = gr.MeasureString(m_sMärk.ToString(), font, 0, format);
            m_cSuurus = new Size((int)size.Width, (int)size.Height);
            m_nTõus = (int)(RaamAken.TooTõus(gr,font));
            font.Dispose();
            gr.Dispose();
            bm.Dispose();
            
        }

        public void Joonista(Graphics g, Point ptNihe, DRIDA rida,bool bValitud, Font font)
        {
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;


            Point ptSuunatud = new Point(m_ptPositsioon.X + ptNihe.X, m_ptPositsioon.Y + ptNihe.Y);

            // Shifting by the row's m_nTõus minus this element's lines up glyphs of different
            // sizes; with 14 and 10, the text moves down 4 pixels.
            ptSuunatud.Y += rida.m_nTõus - m_nTõus;
            Color color = Color.Empty;

            //Joonistame
            if (bValitud == true)
            {
                // The highlight uses the unshifted point and the full row height so it covers the
                // whole line.
                Point ptKesendatud = new Point(m_ptPositsioon.X + ptNihe.X, m_ptPositsioon.Y + ptNihe.Y);
                g.FillRectangle(SystemBrushes.Highlight, new Rectangle(ptKesendatud.X, ptKesendatud.Y, m_cSuurus.Width, rida.m_nKõrgus));
                color = SystemColors.HighlightText;
            }
            else {

                    color = TooKirjavärv();
                

            }

          using (SolidBrush bKiri = new System.Drawing.SolidBrush(color))
              g.DrawString(m_sMärk.ToString() ,font ,bKiri,ptSuunatud, format);




        }



    }

}
