using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;

namespace PDF_Builder.tekstiboks
{
    [Serializable]
    public class BELENTER : BELEMENT     // Reavahetuse element
    {
        // ----------------------------------------------------------------------
        // Arvuta suurus
        // ----------------------------------------------------------------------

        public void ArvutaSuurus(int nSuum)
        {
            // Suuruse salvestamine

            StringFormat fmt = new StringFormat(StringFormat.GenericTypographic);       // Format
            fmt.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;                  // Format

            Bitmap bm = new Bitmap(1, 1);       // Temporary bitmap
            Graphics gr = Graphics.FromImage(bm);   // Pintsel

            // Laius

            System.Drawing.Font fn = m_KIRI.TooKiri(nSuum, true);   // Font
            SizeF sz = gr.MeasureString('¶'.ToString(), fn, 0, fmt); // Lahter
            m_cSuurus.Width = (int)sz.Width;      // Suurus

            // Kõrgus

            m_nTõus = (int)RaamAken.TooTõus(gr, fn);     // Fondi tõusu kõrgus üleval

            fn = m_KIRI.TooKiri(nSuum, false);                                      // Font
            sz = gr.MeasureString('¶'.ToString(), fn, 0, fmt); // Lahter
            m_cSuurus.Height = (int)sz.Height;    // Suurus

            // Temp objektide vabastan

            gr.Dispose();                       // Vabastan pintsel
            bm.Dispose();                       // Vabastan bitmap
        }

        // ----------------------------------------------------------------------
        // Joonistan 
        // ----------------------------------------------------------------------

        public void Joonista(Point ptNihe, Graphics g, int nKõrgus, bool bValitud)
        {
            Point ptAsukoht;              // Asukoht

            ptAsukoht = new Point(m_ptPositsioon.X + ptNihe.X, m_ptPositsioon.Y + ptNihe.Y); // Siia suunan tähe
            Rectangle rec = new Rectangle(ptAsukoht.X, ptAsukoht.Y, m_cSuurus.Width, nKõrgus);

            if (bValitud)                 // Tuleb valitud element
            {
                g.FillRectangle(SystemBrushes.Highlight, rec); // Tuleb taustaks
            }
            else                          // Tuleb mitte valitud element
            {
                if (m_nEsiletõst != 0x0FFFFFFF)  // Esiletõst on määratud
                {
                    using (SolidBrush br = new SolidBrush(ColorTranslator.FromWin32(m_nEsiletõst)))
                        g.FillRectangle(br, rec); // Tuleb taustaks
                }
            }
        }
    }
}
