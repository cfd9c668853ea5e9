/*
 * Measures and draws a single character element, the only element type here that actually paints a
 * glyph. ArvutaSuurus fills m_cSuurus and m_fTõus at the current zoom, m_cSuurus100 at zoom 100,
 * and m_nIndeksKõrgus from the index font. Joonista uses these, together with row metrics passed
 * in by the caller, to place the character vertically. It fills a selection or esiletõst
 * background and then draws the character with the caller's font.
 */
using System.Drawing;

namespace PDF_Builder.element
{
    /// <summary>
    /// märgi element.
    /// vasak alumine nurk on positsioon.
    /// </summary>
    class ELMÄRK : ELEMENT
    {
        public char m_sMärk;
        /// <summary>
        /// Height of the character in the index font at the current zoom; Joonista uses it to push
        /// subscript down.
        /// </summary>
        public int m_nIndeksKõrgus;

        public ELMÄRK()
        {
            // The element starts as character 0 until m_sMärk is set.
            m_sMärk = (char)0x00;
        }
        // lõigu suurus
        // suurus
        public void ArvutaSuurus(int nSuum)
        {
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            Bitmap bitmap = new Bitmap(1, 1);
            Graphics g = Graphics.FromImage(bitmap);

            Font font = m_KIRI.TooFont(nSuum, false);
            SizeF sizeTekst;
            sizeTekst = g.MeasureString(m_sMärk.ToString(), font, 0, format);
            m_cSuurus.Height = (int)sizeTekst.Height;

            font.Dispose();
            font = m_KIRI.TooFont(nSuum, true);
            sizeTekst = g.MeasureString(m_sMärk.ToString(), font, 0, format);
            m_cSuurus.Width = (int)sizeTekst.Width;

            m_fTõus = RaamAken.TooTõus(g, font);
            // Taken from the index-font measurement, so for index text it is lower than
            // m_cSuurus.Height, e.g. 14 against 20.
            m_nIndeksKõrgus = (int)sizeTekst.Height;

            font.Dispose();
            font = m_KIRI.TooFont(100, false);
            sizeTekst = g.MeasureString(m_sMärk.ToString(), font, 0, format);
            m_cSuurus100.Height = (int)sizeTekst.Height;

            font.Dispose();
            font = m_KIRI.TooFont(100, true);
            sizeTekst = g.MeasureString(m_sMärk.ToString(), font, 0, format);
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
            float fReaTõus, int nKõrgus, int nTekstKõrgus, bool bValitud,
            Font font)
        {
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;

            // joonista tekst
            // asukoht
            Point pt = new Point(
                m_ptPositsioon.X + ptNihe.X,
                m_ptPositsioon.Y + ptNihe.Y);
            // Only plain text is moved onto the row's baseline; superscript skips this shift and
            // stays at the top of its box.
            if (!m_KIRI.m_bÜlaindeks && !m_KIRI.m_bAlaindeks)
            {
                pt.Y += (int)(fReaTõus - m_fTõus);
            }
            // Subscript moves down by the full height minus the index height, e.g. 20 - 14 = 6, so
            // the smaller glyph sits at the bottom of the box.
            if (m_KIRI.m_bAlaindeks)
            {
                // all
                pt.Y += m_cSuurus.Height - m_nIndeksKõrgus;
            }
            if (nKõrgus > nTekstKõrgus)
            {
                pt.Y += nKõrgus - nTekstKõrgus;
            }
            Rectangle rMärk = new Rectangle(
                pt, m_cSuurus);

            // taust
            Color colorTaust = Color.Empty;
            // Selected text gets the highlight fill and HighlightText color. Otherwise the text
            // uses the KIRI font color, with or without an esiletõst fill.
            if (bValitud)
            {
                // märgi taust
                g.FillRectangle(SystemBrushes.Highlight, rMärk);
                colorTaust = SystemColors.HighlightText;
            }
            else
            {
                if (m_nEsiletõst != 0x0FFFFFFF)
                {
                    // märgi taust
                    using (SolidBrush bTaust = new SolidBrush(ColorTranslator.FromWin32(m_nEsiletõst)))
                        g.FillRectangle(bTaust, rMärk);
                    colorTaust = m_KIRI.TooKirjavärv();
                }
                else
                {
                    colorTaust = m_KIRI.TooKirjavärv();
                }
            }
            // märk
            using (SolidBrush bMärk = new SolidBrush(colorTaust))
                g.DrawString(m_sMärk.ToString(), font, bMärk, pt, format);
            // The character was drawn above at pt as the top-left point, with the font supplied by
            // the caller rather than one built from m_KIRI.
            format.Dispose();
        }
    }
}
