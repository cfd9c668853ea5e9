/*
 * Holds a chart element's size, position and m_nTõus, all zero when constructed, and supplies a
 * zoom-scaled default font and black text.
 */
using System.Drawing;

namespace PDF_Builder.diagramm
{
    public class DELEMENT
    {
        public Size m_cSuurus;
        public Point m_ptPositsioon;
        public int m_nTõus;

        public DELEMENT()
        {
            m_cSuurus = new Size();
            m_ptPositsioon = new Point();
            m_nTõus = 0;
        }

        public Font TooKiri(int nSuum)
        {
            Font cKiri;
            // Integer division runs before the cast, so nSuum 110 gives 13, not 13.2.
            cKiri = new Font(SystemFonts.DefaultFont.FontFamily, (float)(12 * nSuum / 100));
            return cKiri;
        }

        public Color TooKirjavärv()
        {
            System.Drawing.Color cVärv = Color.FromArgb(0, 0, 0);
            return cVärv;
        }
    }
}
