/*
 * Draws a chart element into a GDI+ Graphics, scaled by a zoom percentage: a pie, grouped vertical
 * bars, lines, or horizontal bars, built from a list of data series and a list of category labels.
 * Loo fills the data and sets the 100% size to 500 by 300. ArvutaSuurus turns that into the zoomed
 * m_cSuurus that Joonista reads. Joonista then lays out the title, legend, value axis and marks
 * inside that rectangle. The branch it takes is chosen by m_TÜÜP, and every branch picks colours
 * from the same table by series or slice position while drawing is clipped to the chart rectangle.
 */
using PDF_Builder.objekt;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PDF_Builder.element
{
    /// <summary>
    /// Chart element laid out like other ELEMENT items; its position and zoomed size come from the
    /// inherited m_ptPositsioon and m_cSuurus fields, which this class reads but does not declare.
    /// </summary>
    public class ELDIAGRAMM : ELEMENT
    {
        //
        // Enum

        public enum TÜÜP
        {
            SEKTORDIAGRAMM = 1,   // Sekoritüüpi diagramm
            TULPDIAGRAMM = 2,   // Tulbadiagramm
            JOONDIAGRAMM = 3,    // Joondiagramm
            LINTDIAGRAMM = 4    // Lindiagramm
        }

        //
        // Field

        public Size m_cOrginaalSuurus;                             // Diagrammi algne suurus 100% puhul

        /// <summary>
        /// Data series, each with a caption (m_strPealdis) and one value per category label, so
        /// m_arrVäärtus[i] belongs to m_arrSILDID[i]; the pie branch reads only the first series.
        /// </summary>
        public List<SARI> m_arrSARI;
        /// <summary>
        /// Category labels; their count sets how many slices, bar groups, line points or horizontal
        /// bar groups are drawn.
        /// </summary>
        public List<SILDID> m_arrSILDID;
        /// <summary>
        /// Title drawn centred at the top of every chart type.
        /// </summary>
        public String m_strPealkiri;
        /// <summary>
        /// Selects which branch of Joonista runs; any other value draws only the background and
        /// frame.
        /// </summary>
        public TÜÜP m_TÜÜP;
        //
        // Private

        private Color[] m_arrVÄRVID = {
            Color.FromArgb(0,0,0),   // must
            Color.FromArgb(255,0,0), // punane
            Color.FromArgb(0,255,0),  // roheline
            Color.FromArgb(0,0,255),   // sinine
            Color.FromArgb(255,255,0),  // kollane
            Color.FromArgb(0,255,255),   // tumekollane
            Color.FromArgb(255,0,255),    // roosa
            Color.FromArgb(192,192,192),    // hele hall
            Color.FromArgb(128,128,128),    // hall
            Color.FromArgb(128,0,0),    // bordoo
            Color.FromArgb(128,128,0),   // roheline khaki
            Color.FromArgb(0,128,0),     // summer-green
            Color.FromArgb(128,0,128),    // lilla
            Color.FromArgb(0,128,128),     // türkiisroheline
            Color.FromArgb(0,0,128)       // tumesinine
        };

        //
        // Constructor

        public ELDIAGRAMM()
        {
            // Empty lists and a placeholder title let Joonista run before any data is loaded; with
            // no series, every branch skips its content and only the background and frame appear.
            m_arrSARI = new List<SARI>();
            m_arrSILDID = new List<SILDID>();
            m_TÜÜP = TÜÜP.SEKTORDIAGRAMM;
            m_strPealkiri = "Diagrammi tiitel";
        }
         //
        // Public

        public void Loo(TÜÜP tüüp, List<SARI> arrSARI, List<SILDID> arrSILDID, String strTiitel)
        {
            m_TÜÜP = tüüp;
            m_strPealkiri = strTiitel;
            // Stores clones of each series and label rather than the caller's objects, appending
            // them after any entries the lists already hold.
            for (int i = 0; i < arrSARI.Count; i++) {
                m_arrSARI.Add(arrSARI[i].Klooni());
            }
            for (int i = 0; i < arrSILDID.Count; i++) {
                m_arrSILDID.Add(arrSILDID[i].Klooni());
            }
            // Fixed 100% size; ArvutaSuurus scales from it, so without a Loo call the size stays 0
            // by 0.
            m_cOrginaalSuurus = new Size(500, 300);
        }

        public void Loo()
        {
            // This overload sets only the 100% size and keeps whatever series, labels and title
            // are already in the fields.
            m_cOrginaalSuurus = new Size(500, 300);
        }

        public void ArvutaSuurus(int nSuum)
        {
            // Integer percent scaling with truncation: at nSuum 150 the 500x300 base becomes
            // 750x450, and at 33 it becomes 165x99.
            m_cSuurus = new Size((m_cOrginaalSuurus.Width * nSuum) / 100, (m_cOrginaalSuurus.Height * nSuum) / 100);
            // m_cSuurus100 keeps the unscaled size next to the zoomed one.
            m_cSuurus100 = new Size(m_cOrginaalSuurus.Width, m_cOrginaalSuurus.Height);
            m_fTõus = 0;
        }

        private double Degrees2Radians(double dNurk)
        {
            return (dNurk * Math.PI) / 180.0;
        }

        public void Joonista(Point ptNihe, Graphics g, int nReaKõrgus, bool bValitud, int nSuum, bool bPDF)
        {
            //
            // Positsioon

            Point ptTm = new Point(m_ptPositsioon.X + ptNihe.X, m_ptPositsioon.Y + ptNihe.Y);
            // Aligns the chart's bottom edge with the bottom of a row nReaKõrgus high; a 300 px
            // chart in a 320 px row starts 20 px below the row top.
            ptTm.Y += (nReaKõrgus - m_cSuurus.Height);

            // For PDF output the chart is drawn at the origin of the supplied Graphics, ignoring
            // both position and row offset.
            if (bPDF) {
                ptTm = new Point(0, 0);
            }
            Rectangle rcDiagramm = new Rectangle(ptTm, m_cSuurus);
            // The clip keeps all text and marks inside the chart rectangle until ResetClip at the
            // end of the method.
            g.SetClip(rcDiagramm);

            // Joonistame valge tausta

            g.FillRectangle(SystemBrushes.Window, rcDiagramm);
            // The frame is drawn one pixel smaller so its right and bottom edges stay inside the
            // clip.
            g.DrawRectangle(new Pen(Color.FromArgb(192, 192, 192)), new Rectangle(rcDiagramm.Left, rcDiagramm.Top, rcDiagramm.Width - 1, rcDiagramm.Height - 1));

            // Any exception in the drawing below is caught and ignored, so drawing stops where it
            // failed but the selection overlay and ResetClip still run.
            try {
                // Font sizes are scaled with integer division before the float cast: at nSuum 150
                // the title size is 19 and the label sizes 15.
                Font font = new Font(SystemFonts.CaptionFont.FontFamily, (float)((13 * nSuum) / 100));
                Font fontS = new Font(SystemFonts.CaptionFont.FontFamily, (float)((10 * nSuum) / 100));
                Font fontL = new Font(SystemFonts.CaptionFont.FontFamily, (float)((10 * nSuum) / 100));
                Color colTekst = Color.FromArgb(64, 64, 64);
                Color colL = Color.FromArgb(0, 0, 0);
                // Margins and gaps scale the same way; at 100% they are 4, 10, 14, 16, 10, 20 and
                // 30 pixels.
                int nZoom1 = (4 * nSuum) / 100;
                int nZoomV = (10 * nSuum) / 100;
                int nZoomSilt = (14 * nSuum) / 100;
                int nZoomAlla = (16 * nSuum) / 100;
                int nZoomAla = (10 * nSuum) / 100;
                int nZoomTulp = (20 * nSuum) / 100;
                int nZoomLintTulp = (30 * nSuum) / 100;

                // The pie legend lists the category labels, because each slice is one category of
                // the first series.
                if (m_TÜÜP == TÜÜP.SEKTORDIAGRAMM) {
                    if (m_arrSARI.Count > 0) {

                        // Title

                        SizeF szfPealkiri = g.MeasureString(m_strPealkiri, font);
                        // The title is centred horizontally, nZoom1 below the top edge; the other
                        // branches place it the same way.
                        g.DrawString(m_strPealkiri, font, new SolidBrush(colL), new Point(rcDiagramm.Left + ((rcDiagramm.Width - (int)szfPealkiri.Width) / 2), rcDiagramm.Top + nZoom1));

                        // Calculate totals and labels lenght total

                        int nSiltTotal = 0;
                        // Legend width is the sum of the label widths plus one nZoomSilt gap
                        // between neighbours, so the whole row can be centred.
                        for (int i = 0; i < m_arrSILDID.Count; i++) {
                            SizeF szfText = g.MeasureString(m_arrSILDID[i].m_strSilt, fontS);
                            nSiltTotal += (int)szfText.Width;
                            if (i < m_arrSILDID.Count - 1) {
                                nSiltTotal += nZoomSilt;
                            }
                        }
                        // Left offset that centres the legend; it goes negative when the labels
                        // are wider than the chart, and the clip then cuts the ends.
                        int nSiltX = (rcDiagramm.Width - nSiltTotal) / 2;

                        for (int i = 0; i < m_arrSILDID.Count; i++) {
                            // Silt

                            SizeF szfText = g.MeasureString(m_arrSILDID[i].m_strSilt, fontS);
                            // Legend text sits nZoom1 above the bottom edge of the chart.
                            g.DrawString(m_arrSILDID[i].m_strSilt, fontS, new SolidBrush(colTekst),
                                new Point(rcDiagramm.Left + nSiltX, rcDiagramm.Bottom - (nZoom1 + (int)szfText.Height)));

                            // Silt milli joonistame

                            g.FillRectangle(new SolidBrush(m_arrVÄRVID[i]),
                                new Rectangle(rcDiagramm.Left + nSiltX - nZoomV, rcDiagramm.Bottom - (nZoom1 + ((int)szfText.Height + nZoomV) / 2), nZoomV, nZoomV));

                            // Each colour swatch is an nZoomV square placed just left of its text
                            // and vertically centred on it; the next entry starts after the text
                            // width plus the gap.
                            nSiltX += (int)szfText.Width + nZoomSilt;
                        }

                        // Nyyd saame numbrid
                        // Viis normal height pealkirja all ja pool normaalse ala all

                        SizeF szfNumbers = g.MeasureString(" ", fontS);

                        // Katame ala jota ei kasutanud aga pole meil

                        int nVabaKõrgus = rcDiagramm.Height - ((int)szfPealkiri.Height + (int)szfNumbers.Height + nZoomAlla);
                        // Free area for the pie: the height minus the title, one text line and
                        // nZoomAlla, and the width minus nZoomAlla.
                        int nVabaLaius = rcDiagramm.Width - nZoomAlla;

                        // Joonistame *ümmarga* rooga

                        Rectangle rc = new Rectangle();
                        // The pie uses a square whose side is the smaller free dimension, centred
                        // along the longer one; at 100% in 500x300 the free width of 484 is
                        // larger, so the square shifts right by half the difference.
                        if (nVabaKõrgus > nVabaLaius) {

                            // y-rida on pikem kui x-rida

                            rc = new Rectangle(rcDiagramm.Left + nZoomV, rcDiagramm.Top + (int)szfPealkiri.Height + nZoomV + (nVabaKõrgus - nVabaLaius) / 2, nVabaLaius, nVabaLaius);
                        }
                        else {

                            // x-rida on pikem kui y-rida

                            rc = new Rectangle(rcDiagramm.Left + nZoomV + (nVabaLaius - nVabaKõrgus) / 2, rcDiagramm.Top + (int)szfPealkiri.Height + nZoomV, nVabaKõrgus, nVabaKõrgus);
                        }

                        // Joonistame rõngad

                        SARI rea = m_arrSARI[0];
                        // The sum covers all values of the first series, but slices are drawn only
                        // for the first m_arrSILDID.Count values, so that series needs at least
                        // that many.
                        double dSumma = 0;
                        for (int j = 0; j < rea.m_arrVäärtus.Count; j++) {
                            dSumma += rea.m_arrVäärtus[j];
                        }
                        int nNurkSumma = 0;
                        for (int i = 0; i < m_arrSILDID.Count; i++) {
                            // A slice angle is the value's share of 360 degrees, truncated to
                            // whole degrees; values 1, 1, 2 (sum 4) give 90 and 90 for the first
                            // two slices.
                            int nAngle = (int)(((100.0 * rea.m_arrVäärtus[i]) / dSumma) * 360.0 / 100.0);
                            // The last slice takes whatever remains of 360, so truncation never
                            // leaves a gap; with 1, 1, 2 it is 360 - 180 = 180.
                            if (i == m_arrSILDID.Count - 1) {
                                nAngle = 360 - nNurkSumma;
                            }

                            // Negated angles make GDI+ sweep counter-clockwise from the three
                            // o'clock direction, so each slice starts where the previous one
                            // ended.
                            float fAlgusNurk = (float)-nNurkSumma;
                            float fNurk = (float)-nAngle;
                            g.FillPie(new SolidBrush(m_arrVÄRVID[i]), new Rectangle(rc.Left, rc.Top, rc.Width, rc.Height), fAlgusNurk, fNurk);
                            // The white outline separates adjacent slices.
                            g.DrawPie(new Pen(Color.FromArgb(255, 255, 255)), new Rectangle(rc.Left, rc.Top, rc.Width, rc.Height), fAlgusNurk, fNurk);

                            nNurkSumma += nAngle;
                        }
                    }
                }
                else if (m_TÜÜP == TÜÜP.TULPDIAGRAMM) {
                    if (m_arrSARI.Count > 0) {

                        // Title

                        SizeF szfPealkiri = g.MeasureString(m_strPealkiri, font);
                        g.DrawString(m_strPealkiri, font, new SolidBrush(colL), new Point(rcDiagramm.Left + ((rcDiagramm.Width - (int)szfPealkiri.Width) / 2), rcDiagramm.Top + nZoom1));

                        // Calculate total length

                        int nSiltTotal = 0;
                        // For the bar, line and horizontal bar charts, the legend lists series
                        // captions, with one swatch per series colour.
                        for (int i = 0; i < m_arrSARI.Count; i++) {
                            SizeF szfText = g.MeasureString(m_arrSARI[i].m_strPealdis, fontS);
                            nSiltTotal += (int)szfText.Width;
                            if (i < m_arrSARI.Count - 1) {
                                nSiltTotal += nZoomSilt;
                            }
                        }
                        int nSiltX = (rcDiagramm.Width - nSiltTotal) / 2;

                        for (int i = 0; i < m_arrSARI.Count; i++) {
                            // Silt

                            SizeF szfText = g.MeasureString(m_arrSARI[i].m_strPealdis, fontS);
                            g.DrawString(m_arrSARI[i].m_strPealdis, fontS, new SolidBrush(colTekst),
                                new Point(rcDiagramm.Left + nSiltX, rcDiagramm.Bottom - (nZoom1 + (int)szfText.Height)));

                            // Silt milli joonistame

                            g.FillRectangle(new SolidBrush(m_arrVÄRVID[i]),
                                new Rectangle(rcDiagramm.Left + nSiltX - nZoomV, rcDiagramm.Bottom - (nZoom1 + ((int)szfText.Height + nZoomV) / 2), nZoomV, nZoomV));

                            nSiltX += (int)szfText.Width + nZoomSilt;
                        }

                        // Nyyd saame numbrid
                        // Viis normal height pealkirja all ja pool normaalse ala all

                        SizeF szfNumbers = g.MeasureString(" ", fontS);
                        SizeF szfNumbersAla = g.MeasureString(" ", fontL);
                        // The plot height also leaves room for the category labels under the zero
                        // line.
                        int nVabaKõrgus = rcDiagramm.Height - ((int)szfPealkiri.Height + (int)szfNumbers.Height + (int)szfNumbersAla.Height + nZoomAlla);
                        int nVabaLaius = rcDiagramm.Width - nZoomAlla;

                        // Joonistame joone ja teeme numbrid

                        Rectangle rc = new Rectangle();
                        // Plot rectangle below the title; the grid, bars and labels are placed
                        // relative to it.
                        rc = new Rectangle(rcDiagramm.Left + nZoomV, rcDiagramm.Top + (int)szfPealkiri.Height + nZoomV, nVabaLaius, nVabaKõrgus);

                        // Finds the largest value across all series, starting from 0, so the scale
                        // always begins at zero.
                        double dVäärtus = 0;
                        for (int i = 0; i < m_arrSARI.Count; i++) {
                            for (int j = 0; j < m_arrSARI[i].m_arrVäärtus.Count; j++) {
                                if (dVäärtus < m_arrSARI[i].m_arrVäärtus[j]) {
                                    dVäärtus = m_arrSARI[i].m_arrVäärtus[j];
                                }
                            }
                        }
                        // The rounded maximum plus one is at least 1, so the loop below settles on
                        // a power of ten of at least 10.
                        int nVäärtus = (int)Math.Round(dVäärtus) + 1;

                        int nJärg = 1;
                        SizeF szfNewNumbers = new SizeF();
                        int nY0 = 0;
                        int nY1 = 0;
                        // The scale top nJärg is the first power of ten strictly greater than
                        // nVäärtus: a maximum of 37 gives 38 and a top of 100, while 99.6 gives
                        // 101 and a top of 1000.
                        while (true) {
                            if (nVäärtus < nJärg) {
                                szfNewNumbers = g.MeasureString(nJärg.ToString(), fontL);
                                // Eleven grid lines (i = 0 to 10) are spaced rc.Height/11 apart,
                                // starting nZoomV above the plot bottom and moving upward.
                                int nSamm = rc.Height / 11;
                                int nY = rc.Bottom - nZoomV;
                                int nVaart = nJärg;
                                for (int i = 0; i <= 10; i++) {
                                    // nVaart drops by nJärg/10 on each step, so the labels read 0,
                                    // nJärg/10, and so on up to nJärg; for a top of 100 they are
                                    // 0, 10, ..., 100.
                                    int nV = nJärg - nVaart;
                                    nVaart -= nJärg / 10;
                                    SizeF szfNumber = g.MeasureString(nJärg.ToString(), fontL);
                                    g.DrawString(nV.ToString(), fontL, new SolidBrush(colTekst), new Point(rc.Left + nZoom1, nY - (int)szfNumber.Height / 2));
                                    // Grid lines start to the right of the widest axis label (the
                                    // nJärg text) plus nZoomAla.
                                    g.DrawLine(new Pen(colTekst), new Point(rc.Left + (int)szfNewNumbers.Width + nZoomAla, nY), new Point(rc.Right - nZoomAla, nY));
                                    // nY0 is the zero line and nY1 the line for nJärg; all bar
                                    // heights are scaled to the distance between them.
                                    if (i == 0) {
                                        nY0 = nY;
                                    }
                                    else if (i == 10) {
                                        nY1 = nY;
                                    }
                                    nY -= nSamm;

                                }
                                break;
                            }
                            nJärg *= 10;
                        }

                        // Joonistame tulbad

                        int nTulbaLaius = nZoomTulp;
                        int nTulbaVahe = nZoomV;
                        // A group holds one bar per series with nZoomV gaps between bars;
                        // nTulbaKoguLaius is that group width times the number of labels.
                        int nTulpadeKoguLaius = m_arrSARI.Count * nTulbaLaius + ((m_arrSARI.Count - 1) * nTulbaVahe);
                        int nTulbaKoguLaius = 0;
                        for (int i = 0; i < m_arrSILDID.Count; i++) {
                            nTulbaKoguLaius += nTulpadeKoguLaius;
                        }

                        int nAlgus = nZoomLintTulp;

                        // Leftover width is shared as equal gaps between groups; Math.Max keeps
                        // the divisor at least 1 when there is only one label.
                        int nTühi = (rc.Width - (2 * nAlgus + (int)szfNewNumbers.Width) - nTulbaKoguLaius) / Math.Max(1, m_arrSILDID.Count - 1);

                        // The first group starts after the axis labels plus the nAlgus margin.
                        nSiltX = rc.Left + nAlgus + (int)szfNewNumbers.Width;
                        for (int i = 0; i < m_arrSILDID.Count; i++) {

                            // Joonistame ühe annuse tulbad

                            int annuseX = nSiltX;
                            for (int j = 0; j < m_arrSARI.Count; j++) {
                                int annuseH = nY0 - nY1;
                                // Bar height is value / nJärg of the zero-to-top distance: value
                                // 37 with a top of 100 and 200 px gives 74 px, drawn upward from
                                // nY0.
                                int annuseV = (int)(((100.0 * m_arrSARI[j].m_arrVäärtus[i]) / nJärg) * annuseH / 100.0);

                                Rectangle rc2 = new Rectangle(annuseX, nY0 - annuseV, nTulbaLaius, annuseV);
                                g.FillRectangle(new SolidBrush(m_arrVÄRVID[j]), rc2);

                                annuseX += nTulbaLaius + nTulbaVahe;
                            }

                            // Silt alla

                            SizeF sSizeV = g.MeasureString(m_arrSILDID[i].m_strSilt, fontL);
                            // The category label is centred under the whole group, nZoom1 below
                            // the zero line.
                            g.DrawString(m_arrSILDID[i].m_strSilt, fontL, new SolidBrush(colTekst), new Point(nSiltX + (nTulpadeKoguLaius - (int)sSizeV.Width) / 2, nY0 + nZoom1));

                            // Liigutame järegmisele annusele
                            // aga vaja panna ka vahe

                            nSiltX += nTulpadeKoguLaius + nTühi;
                        }
                    }
                }
                else if (m_TÜÜP == TÜÜP.JOONDIAGRAMM) {
                    if (m_arrSARI.Count > 0) {

                        // Title

                        SizeF szfPealkiri = g.MeasureString(m_strPealkiri, font);
                        g.DrawString(m_strPealkiri, font, new SolidBrush(colL), new Point(rcDiagramm.Left + ((rcDiagramm.Width - (int)szfPealkiri.Width) / 2), rcDiagramm.Top + nZoom1));

                        // Calculate total length

                        int nSiltTotal = 0;
                        for (int i = 0; i < m_arrSARI.Count; i++) {
                            SizeF szfText = g.MeasureString(m_arrSARI[i].m_strPealdis, fontS);
                            nSiltTotal += (int)szfText.Width;
                            if (i < m_arrSARI.Count - 1) {
                                nSiltTotal += nZoomSilt;
                            }
                        }
                        int nSiltX = (rcDiagramm.Width - nSiltTotal) / 2;

                        for (int i = 0; i < m_arrSARI.Count; i++) {
                            // Silt

                            SizeF szfText = g.MeasureString(m_arrSARI[i].m_strPealdis, fontS);
                            g.DrawString(m_arrSARI[i].m_strPealdis, fontS, new SolidBrush(colTekst),
                                new Point(rcDiagramm.Left + nSiltX, rcDiagramm.Bottom - (nZoom1 + (int)szfText.Height)));

                            // Silt milli joonistame

                            g.FillRectangle(new SolidBrush(m_arrVÄRVID[i]),
                                new Rectangle(rcDiagramm.Left + nSiltX - nZoomV, rcDiagramm.Bottom - (nZoom1 + ((int)szfText.Height + nZoomV) / 2), nZoomV, nZoomV));

                            nSiltX += (int)szfText.Width + nZoomSilt;
                        }

                        // Nyyd saame numbrid
                        // Viis normal height pealkirja all ja pool normaalse ala all

                        SizeF szfNumbers = g.MeasureString(" ", fontS);
                        SizeF szfNumbersAla = g.MeasureString(" ", fontL);
                        int nVabaKõrgus = rcDiagramm.Height - ((int)szfPealkiri.Height + (int)szfNumbers.Height + (int)szfNumbersAla.Height + nZoomAlla);
                        int nVabaLaius = rcDiagramm.Width - nZoomAlla;

                        // Joonistame joone ja teeme numbrid

                        Rectangle rc = new Rectangle();
                        rc = new Rectangle(rcDiagramm.Left + nZoomV, rcDiagramm.Top + (int)szfPealkiri.Height + nZoomV, nVabaLaius, nVabaKõrgus);

                        double dVäärtus = 0;
                        for (int j = 0; j < m_arrSARI.Count; j++) {
                            for (int k = 0; k < m_arrSARI[j].m_arrVäärtus.Count; k++) {
                                if (dVäärtus < m_arrSARI[j].m_arrVäärtus[k]) {
                                    dVäärtus = m_arrSARI[j].m_arrVäärtus[k];
                                }
                            }
                        }
                        int nVäärtus = (int)Math.Round(dVäärtus) + 1;

                        int nJärg = 1;
                        SizeF szfNewNumbers = new SizeF();
                        int nY0 = 0;
                        int nY1 = 0;
                        // Uses the same power-of-ten scale and eleven horizontal grid lines as the
                        // bar chart, with nY0 as zero and nY1 as nJärg.
                        while (true) {
                            if (nVäärtus < nJärg) {
                                szfNewNumbers = g.MeasureString(nJärg.ToString(), fontL);
                                int nSamm = rc.Height / 11;
                                int nY = rc.Bottom - nZoomV;
                                int nVaart = nJärg;
                                for (int i = 0; i <= 10; i++) {
                                    int nV = nJärg - nVaart;
                                    nVaart -= nJärg / 10;
                                    SizeF szfNumber = g.MeasureString(nJärg.ToString(), fontL);
                                    g.DrawString(nV.ToString(), fontL, new SolidBrush(colTekst), new Point(rc.Left + nZoom1, nY - (int)szfNumber.Height / 2));
                                    g.DrawLine(new Pen(colTekst), new Point(rc.Left + (int)szfNewNumbers.Width + nZoomAla, nY), new Point(rc.Right - nZoomAla, nY));
                                    if (i == 0) {
                                        nY0 = nY;
                                    }
                                    else if (i == 10) {
                                        nY1 = nY;
                                    }
                                    nY -= nSamm;
                                }
                                break;
                            }

                            nJärg *= 10;
                        }

                        // Joonistame tulbad

                        int nSilt = 0;
                        // Each category gets a column as wide as the widest label, and the points
                        // sit at the column centres.
                        for (int j = 0; j < m_arrSILDID.Count; j++) {
                            SizeF szfText = g.MeasureString(m_arrSILDID[j].m_strSilt, fontL);
                            if (nSilt < szfText.Width) {
                                nSilt = (int)szfText.Width;
                            }
                        }

                        int nTulpadeKoguLaius = nSilt;

                        int nTulbaKoguLaius = 0;
                        for (int i = 0; i < m_arrSILDID.Count; i++) {
                            nTulbaKoguLaius += nTulpadeKoguLaius;
                        }

                        int nAlgus = nZoomLintTulp;

                        // The gap between columns shares out the remaining width, as the bar
                        // groups do.
                        int nTühi = (rc.Width - (2 * nAlgus + (int)szfNewNumbers.Width) - nTulbaKoguLaius) / Math.Max(1, m_arrSILDID.Count - 1);

                        nSiltX = rc.Left + nAlgus + (int)szfNewNumbers.Width;

                        for (int i = 0; i < m_arrSARI.Count; i++) {
                            // nEelmineX of 0 marks the first point of a series, for which no
                            // segment is drawn; each later point is joined to the previous one in
                            // the series colour.
                            int nEelmineX = 0;
                            int nEelmineY = 0;
                            int annuseX = nSiltX;
                            for (int j = 0; j < m_arrSILDID.Count; j++) {
                                int annuseH = nY0 - nY1;
                                // Point height uses the same value / nJärg scaling as the bars,
                                // measured up from nY0.
                                int annuseV = (int)(((100.0 * m_arrSARI[i].m_arrVäärtus[j]) / nJärg) * annuseH / 100.0);

                                // Joonistame ühe annuse tulbad

                                if (nEelmineX != 0) {
                                    g.DrawLine(new Pen(m_arrVÄRVID[i]), new Point(nEelmineX + nSilt / 2, nEelmineY), new Point(annuseX + nSilt / 2, nY0 - annuseV));
                                }

                                // Silt alla

                                SizeF sSizeV = g.MeasureString(m_arrSILDID[j].m_strSilt, fontL);
                                // Category labels are centred under their column; every series
                                // draws them again at the same spot.
                                g.DrawString(m_arrSILDID[j].m_strSilt, fontL, new SolidBrush(colTekst), new Point(annuseX + (nSilt - (int)sSizeV.Width) / 2, nY0 + nZoom1));

                                // Liigutame järegmisele annusele
                                // aga vaja panna ka vahe

                                nEelmineX = annuseX;
                                nEelmineY = nY0 - annuseV;

                                annuseX += nSilt + nTühi;

                            }
                        }
                    }
                }
                else if (m_TÜÜP == TÜÜP.LINTDIAGRAMM) {

                    //saame kogu suruse ja suurimad väärtuse jne
                    if (m_arrSARI.Count > 0) {

                        // Title

                        SizeF szfPealkiri = g.MeasureString(m_strPealkiri, font);
                        g.DrawString(m_strPealkiri, font, new SolidBrush(colL), new Point(rcDiagramm.Left + ((rcDiagramm.Width - (int)szfPealkiri.Width) / 2), rcDiagramm.Top + nZoom1));

                        // Calculate total length

                        int nSiltTotal = 0;
                        for (int i = 0; i < m_arrSARI.Count; i++) {
                            SizeF szfText = g.MeasureString(m_arrSARI[i].m_strPealdis, fontS);
                            nSiltTotal += (int)szfText.Width;
                            if (i < m_arrSARI.Count - 1) {
                                nSiltTotal += nZoomSilt;
                            }
                        }
                        int nSiltX = (rcDiagramm.Width - nSiltTotal) / 2;

                        for (int i = 0; i < m_arrSARI.Count; i++) {
                            // Silt

                            SizeF szfText = g.MeasureString(m_arrSARI[i].m_strPealdis, fontS);
                            g.DrawString(m_arrSARI[i].m_strPealdis, fontS, new SolidBrush(colTekst),
                                new Point(rcDiagramm.Left + nSiltX, rcDiagramm.Bottom - (nZoom1 + (int)szfText.Height)));

                            // Silt milli joonistame

                            g.FillRectangle(new SolidBrush(m_arrVÄRVID[i]),
                                new Rectangle(rcDiagramm.Left + nSiltX - nZoomV, rcDiagramm.Bottom - (nZoom1 + ((int)szfText.Height + nZoomV) / 2), nZoomV, nZoomV));

                            nSiltX += (int)szfText.Width + nZoomSilt;
                        }

                        // Nyyd saame numbrid
                        // Viis normal height pealkirja all ja pool normaalse ala all

                        SizeF szfNumbers = g.MeasureString(" ", fontS);
                        SizeF szfNumbersAla = g.MeasureString(" ", fontL);
                        int nVabaKõrgus = rcDiagramm.Height - ((int)szfPealkiri.Height + (int)szfNumbers.Height + (int)szfNumbersAla.Height + nZoomAlla);
                        int nVabaLaius = rcDiagramm.Width - nZoomAlla;

                        // Joonistame joone ja teeme numbrid

                        Rectangle rc = new Rectangle();
                        rc = new Rectangle(rcDiagramm.Left + nZoomV, rcDiagramm.Top + (int)szfPealkiri.Height + nZoomV, nVabaLaius, nVabaKõrgus);

                        SizeF szfNumber1 = g.MeasureString(" ", fontL);

                        // The left column is as wide as the widest category label plus nZoomAla,
                        // and the value axis starts right after it.
                        int nLintide = 0;
                        for (int j = 0; j < m_arrSILDID.Count; j++) {
                            SizeF szfText = g.MeasureString(m_arrSILDID[j].m_strSilt, fontL);
                            int nK = (int)szfText.Width;
                            if (nLintide < nK) {
                                nLintide = nK;
                            }
                        }
                        nLintide += nZoomAla;

                        double dVäärtus = 0;
                        for (int i = 0; i < m_arrSARI.Count; i++) {
                            for (int j = 0; j < m_arrSARI[i].m_arrVäärtus.Count; j++) {
                                if (dVäärtus < m_arrSARI[i].m_arrVäärtus[j]) {
                                    dVäärtus = m_arrSARI[i].m_arrVäärtus[j];
                                }
                            }
                        }
                        int nVäärtus = (int)Math.Round(dVäärtus) + 1;

                        int nJärg = 1;
                        int nX0 = 0;
                        int nX1 = 0;
                        // Finds the scale top as the other branches do, but here the eleven grid
                        // lines are vertical: they start at the end of the label column and step
                        // right by (rc.Width - label column) / 11.
                        while (true) {
                            if (nVäärtus < nJärg) {
                                SizeF szfNumber = g.MeasureString(nJärg.ToString(), fontL);
                                int nSamm = (rc.Width - nLintide) / 11;
                                int nX = rc.Left + nLintide;
                                int nVaart = nJärg;
                                for (int i = 0; i <= 10; i++) {
                                    int nV = nJärg - nVaart;
                                    nVaart -= nJärg / 10;
                                    SizeF szfNumber2 = g.MeasureString(nV.ToString(), fontL);
                                    // Each value label is centred under its grid line at the plot
                                    // bottom.
                                    g.DrawString(nV.ToString(), fontL, new SolidBrush(colTekst), new Point(nX - (int)szfNumber2.Width / 2, rc.Bottom));
                                    g.DrawLine(new Pen(colTekst), new Point(nX, rc.Top), new Point(nX, rc.Bottom));
                                    // nX0 is the zero line and nX1 the nJärg line; bar lengths
                                    // scale to the distance between them.
                                    if (i == 0) {
                                        nX0 = nX;
                                    }
                                    else if (i == 10) {
                                        nX1 = nX;
                                    }
                                    nX += nSamm;

                                }
                                break;
                            }

                            nJärg *= 10;
                        }
                        //teeme lindi 8
                        int nLindiLaius = nZoomSilt;
                        int nRühmaLaius = nLindiLaius * m_arrSARI.Count;
                        // Height left after all groups and nZoomAlla is shared as gaps between
                        // groups; Math.Max avoids dividing by zero when there is one label.
                        int nUusMin = (rc.Height - nZoomAlla - (m_arrSILDID.Count * nRühmaLaius))/Math.Max(1, m_arrSILDID.Count-1);
                        // joonistame ühe annuse lindi        

                        SizeF szfSpace = g.MeasureString(" ", fontL);
                        // Each category label is vertically centred on its group of bars.
                        int nSiltY = rc.Top + nZoomV + (nRühmaLaius - (int)szfSpace.Height) / 2;
                        int nLintY = rc.Top + nZoomV;
                        for (int i = 0; i < m_arrSILDID.Count; i++) {
                            g.DrawString(m_arrSILDID[i].m_strSilt, fontL, new SolidBrush(colTekst), new Point(rc.Left, nSiltY));
                            int annuseX = rc.Left + nLintide;
                            int annuseY = nLintY;
                            for (int j = 0; j < m_arrSARI.Count; j++) {
                                int annuseL = nX1 - nX0;
                                // Bar length is value / nJärg of the zero-to-top width: value 5
                                // with a top of 10 and 300 px gives 150 px, drawn rightward from
                                // nX0.
                                int annuseV = (int)(((100.0 * m_arrSARI[j].m_arrVäärtus[i]) / nJärg) * annuseL / 100.0);

                                Rectangle rc2 = new Rectangle(annuseX, annuseY, annuseV, nLindiLaius);
                                g.FillRectangle(new SolidBrush(m_arrVÄRVID[j]), rc2);
                                // The next series' bar goes directly below, with no gap inside the
                                // group.
                                annuseY += nLindiLaius;
                            }
                           // Liigutame järegmisele annusele
                           // aga vaja panna ka vahe
                            nSiltY += nRühmaLaius + nUusMin;
                            // Advances by one group height plus the shared gap to the next
                            // category.
                            nLintY += nRühmaLaius + nUusMin;
                        }
                    }
                }
            }
            catch {
            }

            //
            // Märgi joonise ümber, kui valitud

            if (bValitud) {
                // Selection shows as a translucent blue layer (alpha 100 of 255) over the whole
                // chart, still inside the clip.
                Rectangle rcValitud = new Rectangle(ptTm, m_cSuurus);
                g.FillRectangle(new SolidBrush(Color.FromArgb(100, 0, 0, 200)), rcValitud);
            }

            // Dispose

            g.ResetClip();
        }
    }
}
