/*
 * Measures and paints the paragraph-end mark element. ArvutaSuurus measures the '¶' character with
 * the element's KIRI font, at the current zoom into m_cSuurus and at zoom 100 into m_cSuurus100.
 * Joonista later reads m_cSuurus and m_fTõus, so ArvutaSuurus must run first. Joonista paints only
 * a background box for the mark, not the glyph itself.
 */
using System.Drawing;

namespace PDF_Builder.element
{
    /// <summary>
    /// enter element.
    /// vasak alumine nurk on positsioon.
    /// </summary>
    class ELENTER : ELEMENT
    {
        // lõigu suurus
        // suurus
        public void ArvutaSuurus(int nSuum)
        {
            char cTEKST = '¶';

            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            // MeasureString needs a Graphics, and a 1×1 bitmap provides one; both are disposed at
            // the end.
            Bitmap bitmap = new Bitmap(1, 1);
            Graphics g = Graphics.FromImage(bitmap);

            Font font = m_KIRI.TooFont(nSuum, false);
            SizeF sizeTekst;
            sizeTekst = g.MeasureString(cTEKST.ToString(), font, 0, format);
            // Height comes from the full-size font and width from the index font, which
            // KIRI.TooFont shrinks to 70% for super- or subscript. The float result is truncated,
            // so 18.9 becomes 18.
            m_cSuurus.Height = (int)sizeTekst.Height;

            font.Dispose();
            font = m_KIRI.TooFont(nSuum, true);
            sizeTekst = g.MeasureString(cTEKST.ToString(), font, 0, format);
            m_cSuurus.Width = (int)sizeTekst.Width;

            m_fTõus = RaamAken.TooTõus(g, font);

            font.Dispose();
            font = m_KIRI.TooFont(100, false);
            sizeTekst = g.MeasureString(cTEKST.ToString(), font, 0, format);
            m_cSuurus100.Height = (int)sizeTekst.Height;

            font.Dispose();
            font = m_KIRI.TooFont(100, true);
            sizeTekst = g.MeasureString(cTEKST.ToString(), font, 0, format);
            m_cSuurus100.Width = (int)sizeTekst.Width;

            font.Dispose();
            format.Dispose();
            g.Dispose();
            bitmap.Dispose();
        }
        // joonistan
        // lõigu suurused ja pos õiged
        public void Joonista(
            Point ptNihe,
            Graphics g,
            float fReaTõus, int nKõrgus, int nTekstKõrgus, bool bValitud)
        {
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            // asukoht
            Point pt = new Point(
                m_ptPositsioon.X + ptNihe.X,
                m_ptPositsioon.Y + ptNihe.Y);
            // Moves the box down by the row's largest tõus minus this element's, which lines it up
            // with the row's tallest text; 12.6 - 10.2 truncates to 2.
            pt.Y += (int)(fReaTõus - m_fTõus);
            if (nKõrgus > nTekstKõrgus)
            {
                // In a row taller than its text the box drops by the gap, e.g. 30 - 22 = 8.
                pt.Y += nKõrgus - nTekstKõrgus;
            }
            Rectangle rEnter = new Rectangle(
                pt, m_cSuurus);

            // taust
            Color colorTaust = Color.Empty;
            if (bValitud)
            {
                g.FillRectangle(SystemBrushes.Highlight, rEnter);
                return;
            }
            else
            {
                // 0x0FFFFFFF means no esiletõst; any other value is read as a Win32 color.
                if (m_nEsiletõst != 0x0FFFFFFF)
                {
                    g.FillRectangle(new SolidBrush(ColorTranslator.FromWin32(m_nEsiletõst)), rEnter);
                }
            }
        }
    }
}
