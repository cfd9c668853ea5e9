/*
 * Draws a vertical ruler beside a page view, based on measurements pushed in through Värskenda,
 * which stores them and redraws at once. Drawing goes first into an off-screen bitmap sized to the
 * client area, which Küljenda rebuilds on every Resize or Layout, and that bitmap is then copied
 * onto the control; Paint events draw straight onto the supplied Graphics instead. Joonista places
 * the ruler on the selected page's band, picks a label step wide enough for its text at the
 * current zoom, then labels and ticks downward through the content and bottom margin and upward
 * through the top margin.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using PDF_Builder.element;

namespace PDF_Builder.dokboks
{
    class VertJoonlaud : Control
    {
        private DokÜmbris m_cÜmbris;
        private MÕÕT.MÕÕTÜHIK m_MÕÕTÜHIK;
        /// <summary>
        /// Height of the content area between the margins, drawn white; also the source of the
        /// unit-to-pixel conversion used to size label steps.
        /// </summary>
        private MÕÕT m_mKÕRGUS;
        private MÕÕT m_mALA;
        private MÕÕT m_mÜLA;
        /// <summary>
        /// Vertical offset added to the selected page's Top before the scroll position is
        /// subtracted.
        /// </summary>
        private int m_nYAlgus;
        private int m_nSuum;
        private int m_nVertKerija;
        private bool m_bKüljendivaade;
        /// <summary>
        /// Page rectangles in view coordinates, indexed by m_nValitudLeht; only Top and Height are
        /// used.
        /// </summary>
        private List<Rectangle> m_arrLEHTPOSITSIOON;
        private int m_nValitudLeht;
        /// <summary>
        /// Back buffer and the Graphics bound to it; Küljenda replaces both together so the
        /// Graphics never outlives its bitmap.
        /// </summary>
        private Bitmap m_bmGraafika;
        private Graphics m_gGraafika;

        public VertJoonlaud(DokÜmbris cÜmbris)
        {
            m_cÜmbris = cÜmbris;

            // A 1x1 placeholder lets Küljenda dispose the old buffer unconditionally the first
            // time a real size arrives.
            m_bmGraafika = new Bitmap(1, 1);
            m_gGraafika = Graphics.FromImage(m_bmGraafika);

            m_MÕÕTÜHIK = MÕÕT.MÕÕTÜHIK.CM;
            m_mÜLA = new MÕÕT();
            m_mKÕRGUS = new MÕÕT();
            m_mALA = new MÕÕT();
            m_nYAlgus = 0;
            m_nSuum = 100;
            m_nVertKerija = 0;
            m_bKüljendivaade = false;
            m_arrLEHTPOSITSIOON = new List<Rectangle>();
            m_nValitudLeht = 0;

            this.Layout += VertJoonlaud_Layout;
            this.Resize += VertJoonlaud_Resize;
            this.Paint += VertJoonlaud_Paint;
        }

        private void VertJoonlaud_Paint(object sender, PaintEventArgs e)
        {
            Joonista(e.Graphics);
        }

        private void VertJoonlaud_Resize(object sender, EventArgs e)
        {
            Küljenda();
        }

        private void VertJoonlaud_Layout(object sender, LayoutEventArgs e)
        {
            Küljenda();
        }

        private void Küljenda()
        {
            Size sSuurus = this.ClientSize;
            // A zero width or height would make the Bitmap constructor throw, so the old buffer is
            // kept until a usable size appears.
            if (sSuurus.Width > 0 && sSuurus.Height > 0)
            {
                // The new bitmap must exist before a Graphics can be created from it, so the old
                // Graphics is disposed in between.
                m_bmGraafika.Dispose();

                m_bmGraafika = new Bitmap(sSuurus.Width, sSuurus.Height);
                m_gGraafika.Dispose();
                m_gGraafika = Graphics.FromImage(m_bmGraafika);

                VärskendaGraafika();
            }
        }

        private void VärskendaGraafika()
        {
            Joonista(m_gGraafika);

            // Painting outside a Paint event shows the result immediately; the buffer is not
            // reused by Paint, which redraws from the fields.
            Graphics g = this.CreateGraphics();
            g.DrawImage(m_bmGraafika, new Point(0, 0));
            g.Dispose();
        }

        private void Joonista(Graphics g)
        {
            // Outside the page layout view the ruler is just a blank white strip.
            if (!m_bKüljendivaade)
            {
                using (SolidBrush bTaust = new SolidBrush(Color.FromArgb(255, 255, 255)))
                    g.FillRectangle(bTaust, this.ClientRectangle);
                return;
            }

            using (SolidBrush bTaust = new SolidBrush(Color.FromArgb(230, 230, 230)))
                g.FillRectangle(bTaust, this.ClientRectangle);

            // No ruler is drawn when the selected page index is past the end of the list, for
            // example when the list is empty.
            if (m_nValitudLeht > m_arrLEHTPOSITSIOON.Count - 1) return;

            int nAlaVihjePiksel = m_nVertKerija;
            // Screen y of the selected page's top edge. If m_nYAlgus is 10, the page Top is 500
            // and the scroll is 300, the page starts at y 210.
            int nAlaPiksel = m_nYAlgus + m_arrLEHTPOSITSIOON[m_nValitudLeht].Top - nAlaVihjePiksel;
            // Clipping to the page's band keeps labels and ticks from spilling above or below that
            // page.
            g.SetClip(new Rectangle(0, nAlaPiksel, this.ClientSize.Width, m_arrLEHTPOSITSIOON[m_nValitudLeht].Height));

            Size sSuurus = this.ClientSize;

            Color clJoonlaud = Color.FromArgb(32, 32, 32);
            Pen pJoonlaud = new Pen(clJoonlaud);
            SolidBrush bJoonlaud = new SolidBrush(clJoonlaud);

            Font fFont = new Font("Arial", 8);

            int nJupiKõrgusPx = 0;
            int nJupiKõrgusVal = 0;

            // Finds the smallest whole number of units whose scaled pixel length exceeds the width
            // of a sample label. If the label is 30 px wide and one unit is 38 px at 100% zoom, at
            // zoom 50 one unit gives 19 px and two units give 38 px, so labels step by 2 every 38
            // px. If no multiplier qualifies, the step stays at 1 px and 1 unit.
            switch (m_MÕÕTÜHIK)
            {
                case MÕÕT.MÕÕTÜHIK.CM:
                    // Centimetres and inches use a five-digit sample, millimetres and points a
                    // seven-digit one, since their values grow larger.
                    SizeF szSuurus = g.MeasureString("00000", fFont);
                    nJupiKõrgusPx = 1;
                    nJupiKõrgusVal = 1;
                    for (int nKordaja = 1; nKordaja < 99999; nKordaja++)
                    {
                        // Integer arithmetic: the pixel length is scaled by zoom percent and
                        // truncated, so small units can round down to zero at low zoom.
                        int nJupiSuurus = m_mKÕRGUS.TooPikselCM(nKordaja) * m_nSuum / 100;
                        if (nJupiSuurus > szSuurus.Width)
                        {
                            nJupiKõrgusPx = nJupiSuurus;
                            nJupiKõrgusVal = nKordaja;
                            break;
                        }
                    }
                    break;
                case MÕÕT.MÕÕTÜHIK.MM:
                    szSuurus = g.MeasureString("0000000", fFont);
                    nJupiKõrgusPx = 1;
                    nJupiKõrgusVal = 1;
                    for (int nKordaja = 1; nKordaja < 99999; nKordaja++)
                    {
                        int nJupiSuurus = m_mKÕRGUS.TooPikselMM(nKordaja) * m_nSuum / 100;
                        if (nJupiSuurus > szSuurus.Width)
                        {
                            nJupiKõrgusPx = nJupiSuurus;
                            nJupiKõrgusVal = nKordaja;
                            break;
                        }
                    }
                    break;
                case MÕÕT.MÕÕTÜHIK.PUNKT:
                    szSuurus = g.MeasureString("0000000", fFont);
                    nJupiKõrgusPx = 1;
                    nJupiKõrgusVal = 1;
                    for (int nKordaja = 1; nKordaja < 99999; nKordaja++)
                    {
                        int nJupiSuurus = m_mKÕRGUS.TooPikselPunkt(nKordaja) * m_nSuum / 100;
                        if (nJupiSuurus > szSuurus.Width)
                        {
                            nJupiKõrgusPx = nJupiSuurus;
                            nJupiKõrgusVal = nKordaja;
                            break;
                        }
                    }
                    break;
                case MÕÕT.MÕÕTÜHIK.TOLL:
                    szSuurus = g.MeasureString("00000", fFont);
                    nJupiKõrgusPx = 1;
                    nJupiKõrgusVal = 1;
                    for (int nKordaja = 1; nKordaja < 99999; nKordaja++)
                    {
                        int nJupiSuurus = m_mKÕRGUS.TooPikselToll(nKordaja) * m_nSuum / 100;
                        if (nJupiSuurus > szSuurus.Width)
                        {
                            nJupiKõrgusPx = nJupiSuurus;
                            nJupiKõrgusVal = nKordaja;
                            break;
                        }
                    }
                    break;
            }

            // White strip for the content area, starting below the top margin.
            Rectangle r = new Rectangle(7, nAlaPiksel + m_mÜLA.TooMõõt(m_nSuum), 15, m_mKÕRGUS.TooMõõt(m_nSuum));
            using (SolidBrush bLeht = new SolidBrush(Color.FromArgb(255, 255, 255)))
                g.FillRectangle(bLeht, r);
            // Grey strip for the bottom margin, directly under the content strip.
            r = new Rectangle(7, nAlaPiksel + m_mÜLA.TooMõõt(m_nSuum) + m_mKÕRGUS.TooMõõt(m_nSuum), 15, m_mALA.TooMõõt(m_nSuum));
            using (SolidBrush bVeeris = new SolidBrush(Color.FromArgb(164, 164, 164)))
                g.FillRectangle(bVeeris, r);

            // Bottom edge of the page as drawn; loops below stop before it.
            int nLoppPiksel = nAlaPiksel + m_mÜLA.TooMõõt(m_nSuum) + m_mKÕRGUS.TooMõõt(m_nSuum) + m_mALA.TooMõõt(m_nSuum);

            int nVäärtus = 0;
            // Labels start counting from zero at the content top; zero itself is skipped so the
            // margin boundary stays unlabelled.
            for (int nPiksel = nAlaPiksel + m_mÜLA.TooMõõt(m_nSuum); nPiksel < nLoppPiksel; nPiksel += nJupiKõrgusPx)
            {
                if (nVäärtus != 0)
                {
                    StringFormat sFormaat = new StringFormat();
                    sFormaat.FormatFlags = StringFormatFlags.DirectionVertical;
                    SizeF szTeksti = g.MeasureString(nVäärtus.ToString(), fFont);
                    // With vertical text, measured width and height swap roles: x centres the
                    // text's height across the control, and y centres its length on the tick.
                    g.DrawString(nVäärtus.ToString(), fFont, bJoonlaud, new PointF((sSuurus.Width - szTeksti.Height) / 2f - 2, nPiksel - szTeksti.Width / 2), sFormaat);
                    sFormaat.Dispose();
                }
                nVäärtus += nJupiKõrgusVal;
            }

            nVäärtus = 0;
            // Between labels, short ticks at one and three quarters and a longer tick at the half
            // step, each drawn only while still above the page bottom.
            for (int nPiksel = nAlaPiksel + m_mÜLA.TooMõõt(m_nSuum); nPiksel < nLoppPiksel; nPiksel += nJupiKõrgusPx)
            {
                if (nPiksel + nJupiKõrgusPx / 4 < nLoppPiksel)
                    g.DrawLine(pJoonlaud, new Point(12, nPiksel + nJupiKõrgusPx / 4), new Point(16, nPiksel + nJupiKõrgusPx / 4));
                if (nPiksel + nJupiKõrgusPx / 2 < nLoppPiksel)
                    g.DrawLine(pJoonlaud, new Point(10, nPiksel + nJupiKõrgusPx / 2), new Point(18, nPiksel + nJupiKõrgusPx / 2));
                if (nPiksel + nJupiKõrgusPx - nJupiKõrgusPx / 4 < nLoppPiksel)
                    g.DrawLine(pJoonlaud, new Point(12, nPiksel + nJupiKõrgusPx - nJupiKõrgusPx / 4), new Point(16, nPiksel + nJupiKõrgusPx - nJupiKõrgusPx / 4));
                nVäärtus += nJupiKõrgusVal;
            }

            // The top margin is measured upward from the content top, so its labels grow larger
            // toward the page's top edge.
            if (m_bKüljendivaade)
            {
                r = new Rectangle(7, nAlaPiksel, 15, m_mÜLA.TooMõõt(m_nSuum));
                using (SolidBrush bVeeris = new SolidBrush(Color.FromArgb(164, 164, 164)))
                    g.FillRectangle(bVeeris, r);

                // Upward loops start at the content top and run down to the page top in
                // nAlaPiksel.
                int nStartNihe = nAlaPiksel + m_mÜLA.TooMõõt(m_nSuum);

                nLoppPiksel = nAlaPiksel;
                nVäärtus = 0;
                for (int nPiksel = nStartNihe; nPiksel >= nLoppPiksel; nPiksel -= nJupiKõrgusPx)
                {
                    if (nVäärtus != 0)
                    {
                        StringFormat sFormaat = new StringFormat();
                        sFormaat.FormatFlags = StringFormatFlags.DirectionVertical;
                        SizeF szTeksti = g.MeasureString(nVäärtus.ToString(), fFont);
                        g.DrawString(nVäärtus.ToString(), fFont, bJoonlaud, new PointF((sSuurus.Width - szTeksti.Height) / 2f - 2, nPiksel - szTeksti.Width / 2), sFormaat);
                        sFormaat.Dispose();
                    }
                    nVäärtus += nJupiKõrgusVal;
                }

                nVäärtus = 0;
                // Mirrors the downward tick pattern, placing quarter and half ticks above each
                // label position.
                for (int nPiksel = nStartNihe; nPiksel >= nLoppPiksel; nPiksel -= nJupiKõrgusPx)
                {
                    if (nPiksel + nJupiKõrgusPx / 4 > nLoppPiksel)
                        g.DrawLine(pJoonlaud, new Point(12, nPiksel - nJupiKõrgusPx / 4), new Point(16, nPiksel - nJupiKõrgusPx / 4));
                    if (nPiksel + nJupiKõrgusPx / 2 > nLoppPiksel)
                        g.DrawLine(pJoonlaud, new Point(10, nPiksel - nJupiKõrgusPx / 2), new Point(18, nPiksel - nJupiKõrgusPx / 2));
                    if (nPiksel + nJupiKõrgusPx - nJupiKõrgusPx / 4 > nLoppPiksel)
                        g.DrawLine(pJoonlaud, new Point(12, nPiksel - nJupiKõrgusPx + nJupiKõrgusPx / 4), new Point(16, nPiksel - nJupiKõrgusPx + nJupiKõrgusPx / 4));
                    nVäärtus += nJupiKõrgusVal;
                }
            }

            // The clip is reset because g may be the control's own Paint Graphics or the shared
            // buffer Graphics, which are reused.
            g.ResetClip();
            fFont.Dispose();
            pJoonlaud.Dispose();
            bJoonlaud.Dispose();
        }

        /// <summary>
        /// Releases the buffer and its Graphics only on explicit disposal; the finalizer path
        /// leaves them to their own finalizers.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            if (bDisposing)
            {
                m_gGraafika.Dispose();
                m_bmGraafika.Dispose();
            }
            base.Dispose(bDisposing);
        }

        /// <summary>
        /// Values are stored before drawing so Joonista and later Paint events use the same state;
        /// margin and height measures are kept as returned by Klooni.
        /// </summary>
        public void Värskenda(MÕÕT.MÕÕTÜHIK mõõtühik, MÕÕT üla, MÕÕT kõrgus, MÕÕT ala, int nYAlgus, int nSuum, int nVertKerija, bool bKüljendivaade, List<Rectangle> arrLEHTPOSITSIOON, int nValitudLeht)
        {
            m_MÕÕTÜHIK = mõõtühik;
            m_mÜLA = üla.Klooni();
            m_mKÕRGUS = kõrgus.Klooni();
            m_mALA = ala.Klooni();
            m_nYAlgus = nYAlgus;
            m_nSuum = nSuum;
            m_nVertKerija = nVertKerija;
            m_bKüljendivaade = bKüljendivaade;
            // The list is kept by reference, so later changes the caller makes to it appear on the
            // next redraw.
            m_arrLEHTPOSITSIOON = arrLEHTPOSITSIOON;
            m_nValitudLeht = nValitudLeht;

            // Draws immediately rather than waiting for a Paint event.
            VärskendaGraafika();
        }
    }
}
