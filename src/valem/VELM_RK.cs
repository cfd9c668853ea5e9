/*
 * Represents a single character in a formula: it measures the glyph in its font scaled by the zoom
 * value, then paints it at its stored position plus an offset, with a highlight background when
 * selected. ArvutaSuurus has to run before Joonista, because the highlight rectangle uses the size
 * it stores.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;

namespace PDF_Builder.valem
{
    [Serializable]
    public class VELMÄRK : VELEMENT
    {
        public char m_sMärk;
        public VELMÄRK() : base()
        {
            m_sMärk = ' ';
        }

        public void ArvutaSuurus(int nSuum)
        {
            StringFormat oFormaat = new StringFormat(StringFormat.GenericTypographic);
            // MeasureTrailingSpaces gives a space character a real width instead of measuring it
            // as empty.
            oFormaat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            
            // The 1x1 bitmap only supplies a Graphics object to measure with; nothing is drawn on
            // it.
            Bitmap objBitmap = new Bitmap(1, 1);
            Graphics objGraphics = Graphics.FromImage(objBitmap);
            
            Font oKirjatüüp = m_KIRI.TooFont(nSuum);
            SizeF oMõõdud = objGraphics.MeasureString(this.m_sMärk.ToString(), oKirjatüüp, 0, oFormaat);

            // Width and height are truncated to integers, and the baseline sits at half the
            // height; for example, a 13.6-pixel-high glyph gets height 13 and baseline 6.
            this.m_cSuurus = new Size((int)oMõõdud.Width, (int)oMõõdud.Height);
            this.m_nBaasJoon = this.m_cSuurus.Height / 2;

            objGraphics.Dispose();
            objBitmap.Dispose();
        }

        public void Joonista(Graphics g, bool bValitud, int nSuum, Point ptNihe)
        {

            StringFormat oFormaat = new StringFormat(StringFormat.GenericTypographic);
            oFormaat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;

            Point objPoint = m_ptPos;
            objPoint.Offset(ptNihe);
            Color objVärv = Color.Empty;

            if (bValitud)
            {
                Rectangle oLaius = new Rectangle(objPoint, this.m_cSuurus);
                g.FillRectangle(SystemBrushes.Highlight, oLaius);
                objVärv = SystemColors.HighlightText;
            }
            else
            {
                objVärv = m_KIRI.TooKirjavärv();
            }

            Font oKirjatüüp = m_KIRI.TooFont(nSuum);
            using (SolidBrush oPintsel = new SolidBrush(objVärv))
                g.DrawString(this.m_sMärk.ToString(), oKirjatüüp, oPintsel, objPoint, oFormaat);
            oKirjatüüp.Dispose();
            oFormaat.Dispose();
        }
    }
}
