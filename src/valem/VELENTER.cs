/*
 * Measures and draws a pilcrow marker element. ArvutaSuurus sets the element's size and baseline
 * from the pilcrow's size in its font at the given zoom, and records the bMitu flag. Joonista
 * paints the element at its stored position plus an offset, so ArvutaSuurus must run first.
 */
using System;
using System.Drawing;
using System.Drawing.Text;

namespace PDF_Builder.valem
{
    [Serializable]
    public class VELENTER : VELEMENT
    {
        /// <summary>
        /// Set by ArvutaSuurus; when true, an unselected element draws nothing.
        /// </summary>
        private bool  m_bMitu;

        public void ArvutaSuurus(int nSuum, bool bMitu)
        {
            StringFormat  oFormat = new StringFormat(StringFormat.GenericTypographic);
            oFormat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;

            // The 1x1 bitmap only supplies a Graphics for measuring.
            Bitmap    picDummy   = new Bitmap(1, 1);
            Graphics  g          = Graphics.FromImage(picDummy);
            string    sTekst     = @"¶";
            Font      oFont      = m_KIRI.TooFont(nSuum);
            SizeF     cSize      = g.MeasureString(sTekst, oFont, 0, oFormat);
            m_cSuurus            = new Size((int)cSize.Width, (int)cSize.Height);
            m_nBaasJoon          = m_cSuurus.Height / 2; // põhijoone moodustame teksti kõrguse keskmisest positsioonist
            // The height stays as measured and the width shrinks to 2 pixels.
            if (bMitu) m_cSuurus.Width = 2;

            m_bMitu   = bMitu;

            g.Dispose();
            picDummy.Dispose();
        }

        public void Joonista(Graphics g, bool bValitud, Point ptNihe)
        {
            Point     ptPos   = m_ptPos;
            ptPos.Offset(ptNihe);

            // A selected element is highlighted whatever m_bMitu is.
            if (bValitud)
            {
                Rectangle   cRectS  = new Rectangle(ptPos, m_cSuurus);
                g.FillRectangle(SystemBrushes.Highlight, cRectS);
            }
            else
            {
                if (!m_bMitu)
                {
                    Rectangle   cRect = new Rectangle(ptPos, m_cSuurus);
                    using (SolidBrush cPintsel = new SolidBrush(Color.FromArgb(164, 164, 164)))
                        g.FillRectangle(cPintsel, cRect);
                }
            }
        }
    }
}
