/*
 * Holds a bitmap as a layout element and draws it scaled by a zoom percentage, bottom-aligned in
 * its row: Loo records the bitmap and its natural size, ArvutaSuurus derives the zoomed size, and
 * Joonista draws with it.
 */
using System.Drawing;

namespace PDF_Builder.element
{
    public class ELPILT : ELEMENT
    {
        //
        // Field

        public Bitmap m_bmKujutis; // Pilt
        public Size m_cOrginaalSuurus; // Kujutise algne suurus 100% puhul

        //
        // Constructor

        public ELPILT()
        {

            m_bmKujutis = null;
            m_cOrginaalSuurus = new Size();
        }

        //
        // Public

        public void Loo(Bitmap bm)
        {
            m_bmKujutis = bm;
            // The bitmap's own size becomes the 100% size; a null bm throws here.
            m_cOrginaalSuurus = bm.Size;
        }

        public void ArvutaSuurus(int nSuum)
        {
            // Without a bitmap both sizes are zero; otherwise the natural size is scaled by
            // integer percent, so 640x480 at 50 gives 320x240.
            if (m_bmKujutis == null) {
                m_cSuurus = new Size(0, 0);
                m_cSuurus100 = new Size(0, 0);
            }
            else {
                Size sz = m_cOrginaalSuurus;
                m_cSuurus = new Size((sz.Width * nSuum) / 100, (sz.Height * nSuum) / 100);
                m_cSuurus100 = new Size(sz.Width, sz.Height);
            }
            m_fTõus = 0;
        }

        public void Joonista(Point ptNihe, Graphics g, int nReaKõrgus, bool bValitud)
        {
            //
            // Positsioon

            Point ptTm = new Point(m_ptPositsioon.X + ptNihe.X, m_ptPositsioon.Y + ptNihe.Y);
            // Aligns the bottom edge to a row nReaKõrgus high; the whole bitmap is stretched into
            // the zoomed rectangle.
            ptTm.Y += (nReaKõrgus - m_cSuurus.Height);

            //
            // Joonista kujutis

            g.DrawImage(m_bmKujutis,
                new Rectangle(ptTm, m_cSuurus),
                new Rectangle(0, 0, m_bmKujutis.Width, m_bmKujutis.Height),
                GraphicsUnit.Pixel
            );

            //
            // Märgi joonise ümber, kui valitud
            //

            if (bValitud) {
                // The same translucent blue selection overlay as the chart element uses.
                Rectangle rcValitud = new Rectangle(ptTm, m_cSuurus);
                g.FillRectangle(new SolidBrush(Color.FromArgb(100, 0, 0, 200)), rcValitud);
            }
        }
    }
}
