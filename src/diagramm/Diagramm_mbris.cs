/*
 * A spreadsheet-like editor control for a chart's data: a fixed 256 by 256 grid of DLAHTER cells
 * with column and row headers, a drawing view, an in-place text box and two scroll bars. Cells are
 * created on demand and found by linear search on column and row. A cursor (m_nVeerg, m_nRida) and
 * an anchor (m_nShiftVeerg, m_nShiftRida) span the selection used for editing, copying, pasting
 * and clearing. Text box commits, paste and delete end in TabelMuutus, which rebuilds the chart's
 * series and labels from the grid and refreshes the document. Värskenda is the shared refresh
 * path: it settles the anchor, lays out the children, scrolls the cursor into view when asked and
 * repaints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PDF_Builder.dokboks;
using PDF_Builder.element;
using PDF_Builder.objekt;

namespace PDF_Builder.diagramm
{
    public class DiagrammÜmbris : Control
    {
        private DiagrammVaade m_cVaade;
        private VeerudPäis m_cVeerud;
        private ReadPäis m_cRead;
        public HScrollBar m_cHoriKerija;
        public VScrollBar m_cVertKerija;

        /// <summary>
        /// Fixed 256 columns and 256 rows. Keyboard movement, scrolling and paste all stay within
        /// these array lengths.
        /// </summary>
        public DVEERUD[] m_arrVEERUD = new DVEERUD[256];
        public DREAD[] m_arrREAD = new DREAD[256];
        /// <summary>
        /// Sparse cell store: only positions that were written to have a cell, kept in creation
        /// order.
        /// </summary>
        public List<DLAHTER> m_arrLAHTER;

        public int m_nVeerg;
        /// <summary>
        /// Selection anchor. While Shift is held it stays put, and the selection is the rectangle
        /// between it and the cursor.
        /// </summary>
        public int m_nShiftVeerg;
        public int m_nRida;
        public int m_nShiftRida;

        /// <summary>
        /// Edit rectangle and the cell where text box editing began, so the commit writes back to
        /// that cell even if the cursor has moved since.
        /// </summary>
        private Rectangle m_rRedigeeri;
        private int m_nRediVeerg;
        private int m_nRediRida;

        /// <summary>
        /// Zoom in percent. The 24-pixel minimum row height scales with it.
        /// </summary>
        public int m_nSuum;

        // OBJEKTI VIITED
        public ELDIAGRAMM m_DIAGRAMM;
        public DokÜmbris m_cDokÜmbris;

        public DiagrammÜmbris(DokÜmbris cDokÜmbris)
        {
            m_cDokÜmbris = cDokÜmbris;

            m_arrLAHTER = new List<DLAHTER>();
            m_nVeerg = 0;
            m_nShiftVeerg = 0;
            m_nRida = 0;
            m_nShiftRida = 0;
            m_nSuum = 100;

            // LOON VAIKIMISI VEERUD JA READ
            for (int a = 0; a < 256; a++)
            {
                DVEERUD cVeerg = new DVEERUD();
                // Defaults: columns are 100 pixels wide, rows are 24 pixels high and auto-sized,
                // and none are hidden.
                cVeerg.m_nLaius = 100;
                cVeerg.m_bPeidetud = false;
                m_arrVEERUD[a] = cVeerg;

                DREAD cRida = new DREAD();
                cRida.m_nKõrgus = 24;
                cRida.m_bPeidetud = false;
                cRida.m_bAutoSuurus = true;
                m_arrREAD[a] = cRida;
            }

            m_cVaade = new DiagrammVaade();
            m_cVeerud = new VeerudPäis();
            m_cRead = new ReadPäis();
            m_cHoriKerija = new HScrollBar();
            m_cVertKerija = new VScrollBar();

            Controls.Add(m_cVaade);
            Controls.Add(m_cVeerud);
            Controls.Add(m_cRead);
            Controls.Add(m_cHoriKerija);
            Controls.Add(m_cVertKerija);
            // Layout, resize and both scroll events refresh with bBlokeeri set, which keeps the
            // current selection and scroll position.
            Layout += new LayoutEventHandler(DiagrammÜmbris_Layout);
            Resize += new EventHandler(DiagrammÜmbris_Resize);
            KeyDown += new KeyEventHandler(DiagrammÜmbris_KeyDown);
            KeyPress += new KeyPressEventHandler(DiagrammÜmbris_KeyPress);
            m_cHoriKerija.Scroll += new ScrollEventHandler(M_cHoriKerija_Scroll);
            m_cVertKerija.Scroll += new ScrollEventHandler(M_cVertKerija_Scroll);
        }

        private void M_cVertKerija_Scroll(object sender, ScrollEventArgs e)
        {
            Värskenda(false, true, false);
        }

        private void M_cHoriKerija_Scroll(object sender, ScrollEventArgs e)
        {
            Värskenda(false, true, false);
        }

        private void DiagrammÜmbris_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only printable characters (code 32 and above) start editing. Control characters such
            // as backspace and carriage return are left to KeyDown.
            if (e.KeyChar >= 32)
            {
                AktiveeriTekstiBoks(e.KeyChar);
            }
        }

        public void AktiveeriTekstiBoks(char sMärk)
        {
            // Refreshing without Shift collapses the selection onto the cursor and scrolls it into
            // view before its rectangle is measured, so the box opens over one visible cell.
            Värskenda(true, false, false);

            Rectangle rBoks = TooElemendiRuut();

            // SEADISTAN TEKSTIBOKSI MÕÕTMED VASTAVALT ELEMENDILE
            m_cVaade.m_cBoks.SetBounds(rBoks.X, rBoks.Y, rBoks.Width, rBoks.Height);

            m_cVaade.m_cBoks.AlustaKirjutamist();

            // KUVAN TEKSTIBOKSI
            m_cVaade.m_cBoks.Show();

            // SEADISTAN TEKSTIBOKSI FOKUSE
            m_cVaade.m_cBoks.Focus();

            // MÄRGIN RIIDA AINULT KIRJUTAMISEL
            m_rRedigeeri = rBoks;
            // DeaktiveeriTekstiBoks writes to this remembered cell, not to wherever the cursor
            // points at that time.
            m_nRediVeerg = m_nVeerg;
            m_nRediRida = m_nRida;

            // LISAN TÄHEMÄRGI
            m_cVaade.m_cBoks.LisaMärk(sMärk);
        }

        public void DeaktiveeriTekstiBoks()
        {
            // Returns at once unless the box is open, so a second call does nothing.
            if (m_cVaade.m_cBoks.Visible == true)
            {
                DLAHTER cLäteLahter = TooLahter(m_nRediVeerg, m_nRediRida, true);

                // SALVESTAN ALGSE KOOPIA NAGU ON RIDA
                cLäteLahter.m_nLaius = m_arrVEERUD[m_nRediVeerg].m_nLaius;
                // SätiVäärtus builds new boxes from the text box's paragraphs, so the stored cell
                // does not share elements with the box.
                cLäteLahter.SätiVäärtus(m_cVaade.m_cBoks.m_arrLÕIK, m_nSuum);
                ArvutaReaKõrgus(m_nRediRida);

                // PEIDAN TEKSTIBOKSI ÄRA
                m_cVaade.m_cBoks.Hide();
                // Returns keyboard focus to the grid so that arrow keys move the cursor again.
                Focus();

                Värskenda(true, false, false);

                // TABELI MÄLU OBJEKT
                TabelMuutus();
            }
        }

        public void ArvutaReaKõrgus(int nRida)
        {
            // Rows with auto size off keep their stored height.
            if (m_arrREAD[nRida].m_bAutoSuurus == true)
            {
                // The floor is 24 pixels scaled by zoom, for example 36 at 150 percent. Any cell
                // in the row with taller wrapped content raises the height to that cell's total
                // line height.
                int nMaksKõrgus = 24 * m_nSuum / 100;

                // LEIAN MAKSIMAALSE RIDA KÕRGUSE
                for (int a = 0; a < m_arrVEERUD.Length; a++)
                {
                    // Looks at all 256 columns, each through a linear search of the cell list.
                    DLAHTER cLahter = TooLahter(a, nRida, false);
                    if (cLahter != null)
                    {
                        if (nMaksKõrgus < cLahter.m_nMaksKõrgus)
                        {
                            nMaksKõrgus = cLahter.m_nMaksKõrgus;
                        }
                    }
                }

                m_arrREAD[nRida].m_nKõrgus = nMaksKõrgus;
            }
        }

        /// <summary>
        /// Returns the cell at column v, row r. With bLoo true a missing cell is created and
        /// appended, otherwise null comes back. Because the search runs first, this path never adds
        /// a second cell for the same position.
        /// </summary>
        public DLAHTER TooLahter(int v, int r, bool bLoo)
        {
            for (int a = 0; a < m_arrLAHTER.Count; a++)
            {
                DLAHTER cLahter = m_arrLAHTER[a];
                if (cLahter.m_nVeerg == v && cLahter.m_nRida == r)
                {
                    return cLahter;
                }
            }

            if (bLoo == true)
            {
                DLAHTER cLahter = new DLAHTER();
                cLahter.m_nVeerg = v;
                cLahter.m_nRida = r;
                m_arrLAHTER.Add(cLahter);
                return cLahter;
            }
            return null;
        }

        /// <summary>
        /// Widens the edit box by one column when nMaksLaius exceeds its current width, up to the
        /// last column that still fully fits in the view.
        /// </summary>
        public void ArvutaBoksLaiusÜle(int nMaksLaius)
        {
            if (m_rRedigeeri.Width < nMaksLaius)
            {
                int nViimaneVeerg = 0;
                int nVeergudeLaius = 0;
                // Widths are summed from the first visible column, each with a 1-pixel gap. The
                // column before the one that overflows the view is taken as the last fully visible
                // one.
                for (int a = m_cHoriKerija.Value; a < m_arrVEERUD.Length; a++)
                {
                    DVEERUD cVeerg = m_arrVEERUD[a];

                    nVeergudeLaius += cVeerg.m_nLaius + 1;
                    if (nVeergudeLaius > m_cVaade.ClientSize.Width)
                    {
                        nViimaneVeerg = a - 1;
                        break;
                    }
                }

                if (m_nShiftVeerg + 1 <= nViimaneVeerg)
                {
                    // Growing moves the anchor, not the cursor, so the selection and the box both
                    // span one more column to the right.
                    m_nShiftVeerg++;

                    Rectangle rBoks = TooElemendiRuut();

                    // SEADISTAN TEKSTIBOKSI MÕÕTMED VASTAVALT ELEMENDILE
                    m_cVaade.m_cBoks.SetBounds(rBoks.X, rBoks.Y, rBoks.Width, rBoks.Height);
                    m_rRedigeeri = rBoks;
                }
            }
        }

        private void DiagrammÜmbris_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Arrow keys keep the cursor within 0 to 255. With Shift held the anchor stays and
                // the selection grows; otherwise the anchor follows the cursor.
                case Keys.Left:
                    if (m_nVeerg > 0)
                    {
                        m_nVeerg--;
                        Värskenda(true, false, e.Shift);
                    }
                    break;

                case Keys.Right:
                // Tab acts as Right and Enter acts as Down, so with Shift held they also extend
                // the selection.
                case Keys.Tab:
                    if (m_nVeerg < m_arrVEERUD.Length - 1)
                    {
                        m_nVeerg++;
                        Värskenda(true, false, e.Shift);
                    }
                    break;

                case Keys.Up:
                    if (m_nRida > 0)
                    {
                        m_nRida--;
                        Värskenda(true, false, e.Shift);
                    }
                    break;

                case Keys.Down:
                case Keys.Enter:
                    if (m_nRida < m_arrREAD.Length - 1)
                    {
                        m_nRida++;
                        Värskenda(true, false, e.Shift);
                    }
                    break;

                case Keys.Delete:
                    {
                        KustutaLahtrid();
                    }
                    break;

                case Keys.Back:
                    {
                        // Delete clears the whole selection. Backspace clears it and then steps
                        // one column left, and in column 0 Backspace does nothing.
                        if (m_nVeerg > 0)
                        {
                            KustutaLahtrid();
                            m_nVeerg--;
                            Värskenda(true, false, e.Shift);
                        }
                    }
                    break;
            }
        }

        private void DiagrammÜmbris_Resize(object sender, EventArgs e)
        {
            Värskenda(false, true, false);
        }

        private void DiagrammÜmbris_Layout(object sender, LayoutEventArgs e)
        {
            Värskenda(false, true, false);
        }

        private void Küljenda()
        {
            // The column header runs along the top, right of the row header. The row header runs
            // down the left side. The view fills the rest, less the system scroll bar sizes, so
            // the top-left and bottom-right corners stay uncovered.
            Size cSuurus = ClientSize;
            int nVeerudKõrgus = m_cVeerud.TooKõrgus();
            int nReadLaius = m_cRead.TooLaius();
            int nHoriKerijaKõrgus = SystemInformation.HorizontalScrollBarHeight;
            int nVertKerijaLaius = SystemInformation.VerticalScrollBarWidth;

            // KUJUNDAN KOMPONENTIDE POSITSIOONID
            m_cVeerud.SetBounds(nReadLaius, 0, cSuurus.Width - nReadLaius, nVeerudKõrgus);
            m_cRead.SetBounds(0, nVeerudKõrgus, nReadLaius, cSuurus.Height - nVeerudKõrgus);
            m_cVaade.SetBounds(nReadLaius, nVeerudKõrgus, cSuurus.Width - (nReadLaius + nVertKerijaLaius), cSuurus.Height - (nVeerudKõrgus + nHoriKerijaKõrgus));
            m_cHoriKerija.SetBounds(nReadLaius, cSuurus.Height - nHoriKerijaKõrgus, cSuurus.Width - (nReadLaius + nVertKerijaLaius), nHoriKerijaKõrgus);
            m_cVertKerija.SetBounds(cSuurus.Width - nVertKerijaLaius, nVeerudKõrgus, nVertKerijaLaius, cSuurus.Height - (nVeerudKõrgus + nHoriKerijaKõrgus));
        }

        public void ReastaVeerudÜle(int nVeerg)
        {
            // Re-wraps each existing cell in the column at its new width, then recomputes the
            // height of every row, including rows with no cell in this column.
            for (int r = 0; r < m_arrREAD.Length; r++)
            {
                DLAHTER cLahter = TooLahter(nVeerg, r, false);
                if (cLahter != null)
                {
                    cLahter.m_nLaius = m_arrVEERUD[nVeerg].m_nLaius;
                    cLahter.ReastaElemendid();
                }

                ArvutaReaKõrgus(r);
            }
        }

        public void ReastaElemendid()
        {
            // Re-wraps all cells at their column widths, then recomputes all 256 row heights.
            // Element sizes themselves are left as they are.
            for (int a = 0; a < m_arrLAHTER.Count; a++)
            {
                DLAHTER cLahter = m_arrLAHTER[a];

                cLahter.m_nLaius = m_arrVEERUD[cLahter.m_nVeerg].m_nLaius;
                cLahter.ReastaElemendid();
            }

            for (int r = 0; r < m_arrREAD.Length; r++)
            {
                ArvutaReaKõrgus(r);
            }
        }

        public void Värskenda(bool bNäitaLahter, bool bBlokeeri, bool bShiftSees)
        {
            // KUI SHIFT ON ALLAS HOIAN SHIFT VEERG JA SHIFT RIDA VÄÄRTUST KINNI
            if (bBlokeeri == false && bShiftSees == false)
            {
                m_nShiftVeerg = m_nVeerg;
                m_nShiftRida = m_nRida;
            }

            // KUJUNDAN KOMPONENTIDE POSITSIOONID
            Küljenda();

            // KERIAN EXCELI FOKUSSEL OLEVA ELEMENDI NÄHTAVALE ALALE
            if (bNäitaLahter == true)
            {
                Size cSuurus = m_cVaade.ClientSize;

                // HORISONTAALNE KERIMINE
                int iHoriValue = 0;
                // A cursor left of the first visible column scrolls straight to that column;
                // otherwise the steps below decide how far to scroll.
                if (m_nVeerg < m_cHoriKerija.Value)
                {
                    iHoriValue = m_nVeerg;
                }
                else
                {
                    // ARVUTAN MAKSIMAALSE LAAGRUSE JUHUL KUI PALJU VEERGE MAHUB SINNA ÄRA
                    int iSuurus = 0;
                    // iSuurus becomes the width of the columns that fully fit, starting from the
                    // current first column, each counted with its 1-pixel gap. With a 250-pixel
                    // view, 100-pixel columns and scroll value 0, iSuurus reaches 202.
                    for (int a = m_cHoriKerija.Value; a < m_arrVEERUD.Length; a++)
                    {
                        DVEERUD cVeerg = m_arrVEERUD[a];
                        if ((iSuurus + cVeerg.m_nLaius) > cSuurus.Width)
                        {
                            break;
                        }
                        iSuurus += cVeerg.m_nLaius + 1;
                    }

                    // ARVUTAN VAJALIKU MUUTUJA VÄÄRTUSE
                    int iUusValue = 0;
                    // Each column up to the cursor whose right edge passes iSuurus adds one step.
                    // With the cursor in column 3, columns 2 and 3 pass 202, so the scroll value
                    // becomes 2 and columns 2 and 3 are shown.
                    int iNihkesuurus = 0;
                    for (int a = m_cHoriKerija.Value; a < m_arrVEERUD.Length; a++)
                    {
                        DVEERUD cVeerg = m_arrVEERUD[a];
                        if ((iNihkesuurus + cVeerg.m_nLaius) > iSuurus)
                        {
                            iUusValue++;
                        }
                        if (a == m_nVeerg) break;
                        iNihkesuurus += cVeerg.m_nLaius + 1;
                    }
                    iHoriValue = m_cHoriKerija.Value + iUusValue;
                }
                // Maximum is raised by LargeChange because a WinForms scroll bar lets the user
                // reach only Maximum − LargeChange + 1. It is set before Value, since the Value
                // setter rejects numbers above Maximum.
                m_cHoriKerija.Maximum = m_arrVEERUD.Length + m_cHoriKerija.LargeChange;
                m_cHoriKerija.Value = iHoriValue;

                // VERTIKAALNE KERIMINE
                int iVertValue = 0;
                // Rows follow the same steps as columns, with row heights and a 1-pixel gap in
                // place of column widths.
                if (m_nRida < m_cVertKerija.Value)
                {
                    iVertValue = m_nRida;
                }
                else
                {
                    // ARVUTAN MAKSIMAALSE LAAGRUSE JUHUL KUI PALJU RIDU MAHUB SINNA ÄRA
                    int iRecordHeight = 0;
                    for (int a = m_cVertKerija.Value; a < m_arrREAD.Length; a++)
                    {
                        DREAD cRIDA = m_arrREAD[a];

                        if ((iRecordHeight + cRIDA.m_nKõrgus) > cSuurus.Height)
                        {
                            break;
                        }

                        iRecordHeight += cRIDA.m_nKõrgus + 1;
                    }

                    // ARVUTAN VAJALIKU MUUTUJA VÄÄRTUSE
                    int iNewRowValue = 0;
                    int iSumRowHeight = 0;
                    for (int r = m_cVertKerija.Value; r < m_arrREAD.Length; r++)
                    {
                        DREAD cRIDA = m_arrREAD[r];

                        if ((iSumRowHeight + cRIDA.m_nKõrgus) > iRecordHeight)
                        {
                            iNewRowValue++;
                        }

                        if (r == m_nRida) break;

                        iSumRowHeight += cRIDA.m_nKõrgus + 1;
                    }
                    iVertValue = m_cVertKerija.Value + iNewRowValue;
                }
                m_cVertKerija.Maximum = m_arrREAD.Length + m_cVertKerija.LargeChange;
                m_cVertKerija.Value = iVertValue;
            }

            // The view and both headers are repainted on every call, whether or not anything
            // scrolled.
            m_cVaade.VärskendaGraafika();
            m_cVeerud.VärskendaGraafika();
            m_cRead.VärskendaGraafika();

            // KONTROLLIN FAILIS PEIDETUD ELEMENTE
            m_cDokÜmbris.m_cRaam.VõimetusMenüü(null, m_cDokÜmbris.m_MÕÕTÜHIK, m_cDokÜmbris.m_VAADE);
        }

        /// <summary>
        /// KONTROLLIN KAS KLAVIATUURILT VAJUTATUD KLAHV ON MÕNE ELEMENDI PIIR TUVASTUS NUPP
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            // ELIMINEERIN NOLGI SHIFTI KLAHVI
            keyData &= ~Keys.Shift;

            // Shift is stripped first, so Shift+arrow counts too. Arrows, Tab and Escape are
            // claimed as input keys so they reach KeyDown instead of moving focus between
            // controls.
            switch (keyData)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                case Keys.Tab:
                case Keys.Escape:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        private Rectangle TooElemendiRuut()
        {
            // In each direction the selection runs from the smaller to the larger of cursor and
            // anchor, so it works whichever way it was extended.
            int iStartVeerg = m_nVeerg < m_nShiftVeerg ? m_nVeerg : m_nShiftVeerg;
            int iEndVeerg = m_nVeerg > m_nShiftVeerg ? m_nVeerg : m_nShiftVeerg;
            int iStartRida = m_nRida < m_nShiftRida ? m_nRida : m_nShiftRida;
            int iEndRida = m_nRida > m_nShiftRida ? m_nRida : m_nShiftRida;

            // VERTIKAALSETE RIDADE ARVUTAMINE
            int iY = 0;
            int iStartY = 0;
            int iEndY = 0;
            int iKeriBase = 0;
            // iY, iStartY and iEndY accumulate column widths, which are horizontal offsets, while
            // iX accumulates row heights. Each column or row adds a 1-pixel gap, and offsets are
            // measured from index 0.
            for (int i = 0; i < m_arrVEERUD.Length; i++)
            {
                DVEERUD cVeerg = m_arrVEERUD[i];

                if (i == m_cHoriKerija.Value)
                {
                    iKeriBase = iY;
                }

                // ALGRIDADE ARVUTUST SÄTIN SIIS KUI JUHTUB RIDA TÖÖTLEME
                if (i == iStartVeerg)
                {
                    iStartY = iY;
                }

                iY += cVeerg.m_nLaius + 1;

                if (i == iEndVeerg)
                {
                    iEndY = iY;
                }
            }

            // Subtracting the offset of the first visible column makes the rectangle relative to
            // the view. With 100-pixel columns, scroll 0 and columns 1 to 2 selected, start is 101
            // and end is 303. The returned width, 303 − 102 = 201, leaves out the trailing gap.
            iStartY -= iKeriBase;
            iEndY -= iKeriBase;

            // HORISONTAALSETE RIDADE ARVUTAMINE
            int iX = 0;
            int iStartX = 0;
            int iEndX = 0;
            int iVertKeriBase = 0;
            for (int i = 0; i < m_arrREAD.Length; i++)
            {
                DREAD cRida = m_arrREAD[i];

                if (i == m_cVertKerija.Value)
                {
                    iVertKeriBase = iX;
                }

                // ALGRIDADE ARVUTUST SÄTIN SIIS KUI JUHTUB RIDA TÖÖTLEME
                if (i == iStartRida)
                {
                    iStartX = iX;
                }

                iX += cRida.m_nKõrgus + 1;

                if (i == iEndRida)
                {
                    iEndX = iX;
                }
            }

            iStartX -= iVertKeriBase;
            iEndX -= iVertKeriBase;

            // LOON AJUTINE ELEMENDI PIIRATLEV RUUT
            return new Rectangle(iStartY, iStartX, iEndY - (iStartY + 1), iEndX - (iStartX + 1));
        }

        public void PuhastaVäärtused()
        {
            // Clears content, resets cursor and anchor, and sets zoom back to 100. Column widths
            // and row heights stay, and nothing is repainted.
            m_arrLAHTER.Clear();
            m_nVeerg = 0;
            m_nRida = 0;
            m_nShiftVeerg = 0;
            m_nShiftRida = 0;
            m_nSuum = 100;
        }

        public void SätiVäärtus(double dVäärtus, int v, int r)
        {
            // "0.##" keeps at most two decimals and drops trailing zeros, so 3.14159 becomes
            // "3.14" and 2.0 becomes "2". The current culture sets the separator, as it does for
            // double.Parse in TooSari.
            string s = dVäärtus.ToString("0.##");
            TooLahter(v, r, true).SätiVäärtus(s, m_nSuum);
        }

        public void SätiVäärtus(string strVäärtus, int v, int r)
        {
            TooLahter(v, r, true).SätiVäärtus(strVäärtus, m_nSuum);
        }

        public string TooVäärtus(int v, int r)
        {
            string strVäärtus = "";

            // A position with no cell reads as an empty string.
            DLAHTER cLahter = TooLahter(v, r, false);
            if (cLahter != null)
            {
                // LOEN ELEMENTIDEST VÄÄRTUSE
                strVäärtus = cLahter.TooVäärtus();
            }

            return strVäärtus;
        }

        public List<SILDID> TooSildid()
        {
            // Labels come from column 0, rows 1 to 255. Empty cells are skipped, so the list holds
            // only filled labels in row order, and row 0 of that column is never read.
            List<SILDID> arrSildid = new List<SILDID>();

            // ALGUSES LOEN ELEMENTIDEST INFO RAPORTILE
            for (int r = 1; r < this.m_arrREAD.Length; r++)
            {
                string strVäärtus = TooVäärtus(0, r);
                if (strVäärtus != "")
                {
                    arrSildid.Add(new SILDID(strVäärtus));
                }
            }

            return arrSildid;
        }

        public List<SARI> TooSari()
        {
            // Each column from 1 on that has a name in row 0 becomes a series, with its values
            // taken from rows 1 to 255. Empty cells and text that double.Parse rejects are left
            // out, so a series holds only the parsed values, in row order.
            List<SARI> arrSari = new List<SARI>();

            // ALGUSES LOEN ELEMENTIDEST INFO RAPORTILE
            for (int v = 1; v < this.m_arrVEERUD.Length; v++)
            {
                // LEIAN SARJA NIMETUSE
                string strNimetus = TooVäärtus(v, 0);
                if (strNimetus != "")
                {
                    SARI cSari = new SARI(strNimetus);

                    // LEIAN SARJA VÄÄRTUSED
                    for (int r = 1; r < this.m_arrREAD.Length; r++)
                    {
                        string strVäärtus = TooVäärtus(v, r);
                        if (strVäärtus != "")
                        {
                            try
                            {
                                cSari.m_arrVäärtus.Add(double.Parse(strVäärtus));
                            }
                            catch
                            {
                                // SELLES MINGIT LAHTRI SISUGA POLE MIDA TEHA
                            }
                        }
                    }

                    arrSari.Add(cSari);
                }
            }

            return arrSari;
        }

        /// <summary>
        /// CUT - LÕIKAN VAL EXCEL LÕIKELAUALE
        /// </summary>
        public void LõikaLõikelauda()
        {
            // KOPEERIN PUHVRISSE
            Kopeeri();

            // KUSTUTAN ELEMENDID ARA
            KustutaLahtrid();
        }

        /// <summary>
        /// COPY - KOPEERIN VAL EXCEL LÕIKELAUALE
        /// </summary>
        public void KopeeriLõikelauda()
        {
            // KOPEERIN PUHVRISSE
            Kopeeri();
        }

        /// <summary>
        /// Pasting starts at the cursor cell, not at the top-left corner of the selection.
        /// </summary>
        public void KleebiLõikelauast()
        {
            // KLEEBIN UUED ELEMENTID SISSE
            Kleebi();
        }

        /// <summary>
        /// KLEEBIN PUHVRIST EXCELI VAADE
        /// </summary>
        private void Kleebi()
        {
            // KONTROLLIN KAS TAHVEL EXCELISSE ON MIDAGI SALVESTATUD
            if (Clipboard.ContainsText() == true)
            {
                // Tab ends a field and moves one column right. CR ends a row and returns to the
                // starting column one row down. LF and other control characters are ignored, so
                // CRLF and CR-only text both work. Pasting "1\t2\r\n3" at column 1, row 1 fills
                // (1,1), (2,1) and (1,2).
                string strVäärtus = Clipboard.GetText();

                // TSÜKLIS VAATAN EXCELI EXPORTI ANDMEID
                int iVeerg = m_nVeerg;
                int iRida = m_nRida;
                string strVäärtused = "";

                for (int a = 0; a < strVäärtus.Length; a++)
                {
                    char cMärk = strVäärtus[a];

                    // \t
                    if (cMärk == 9)
                    {
                        // An empty field writes nothing, so that cell keeps whatever it held
                        // before.
                        if (strVäärtused != "")
                        {
                            // UUS ELEMENT
                            DLAHTER cLäteLahter = TooLahter(iVeerg, iRida, true);

                            cLäteLahter.m_nLaius = m_arrVEERUD[iVeerg].m_nLaius;
                            cLäteLahter.SätiVäärtus(strVäärtused, m_nSuum);
                            ArvutaReaKõrgus(iRida);

                            strVäärtused = "";
                        }

                        iVeerg++;
                    }
                    // \r
                    else if (cMärk == 13)
                    {
                        if (strVäärtused != "")
                        {
                            // UUS ELEMENT
                            DLAHTER cLäteLahter = TooLahter(iVeerg, iRida, true);

                            cLäteLahter.m_nLaius = m_arrVEERUD[iVeerg].m_nLaius;
                            cLäteLahter.SätiVäärtus(strVäärtused, m_nSuum);
                            ArvutaReaKõrgus(iRida);

                            strVäärtused = "";
                        }

                        iVeerg = m_nVeerg;
                        iRida++;
                    }
                    else if (cMärk >= 32 && iVeerg < m_arrVEERUD.Length && iRida < m_arrREAD.Length)
                    {
                        // Characters are collected only while the target lies inside the grid.
                        // Text past column 255 or row 255 is never stored, so every later
                        // m_arrVEERUD[iVeerg] lookup stays in range.
                        strVäärtused += cMärk.ToString();
                    }
                }

                // The last field has no trailing separator, so it is written here.
                if (strVäärtused != "")
                {
                    // UUS ELEMENT
                    DLAHTER cLäteLahter = TooLahter(iVeerg, iRida, true);

                    cLäteLahter.m_nLaius = m_arrVEERUD[iVeerg].m_nLaius;
                    cLäteLahter.SätiVäärtus(strVäärtused, m_nSuum);
                    ArvutaReaKõrgus(iRida);

                    strVäärtused = "";
                }

                Värskenda(false, true, false);

                // TABELI MÄLU OBJEKT
                TabelMuutus();
            }
        }

        /// <summary>
        /// KOPEERIN VAL EXCEL MÄLUSE
        /// </summary>
        private void Kopeeri()
        {
            // Builds tab-separated columns and CR-separated rows over the selection, and missing
            // cells add nothing between the separators. A 2 by 2 selection holding a, b and c,
            // with an empty fourth cell, gives "a\tb\rc\t".
            string strVäärtused = "";
            bool bOnVäärtus = false;

            // MÄRGISTEN RIDA/VEERU ELEMENTIDEST INFO KOPEERIMISEKS
            int iStartVeerg = m_nVeerg < m_nShiftVeerg ? m_nVeerg : m_nShiftVeerg;
            int iEndVeerg = m_nVeerg > m_nShiftVeerg ? m_nVeerg : m_nShiftVeerg;
            int iStartRida = m_nRida < m_nShiftRida ? m_nRida : m_nShiftRida;
            int iEndRida = m_nRida > m_nShiftRida ? m_nRida : m_nShiftRida;

            for (int r = iStartRida; r <= iEndRida; r++)
            {
                for (int v = iStartVeerg; v <= iEndVeerg; v++)
                {
                    DLAHTER cLahter = TooLahter(v, r, false);

                    if (cLahter != null)
                    {
                        string strVäärtus = cLahter.TooVäärtus();
                        strVäärtused += strVäärtus;

                        if (strVäärtus != "")
                        {
                            bOnVäärtus = true;
                        }
                    }

                    if (v < iEndVeerg)
                    {
                        strVäärtused += "\t";
                    }
                }

                if (r < iEndRida)
                {
                    strVäärtused += "\r";
                }
            }

            // The clipboard is replaced only when at least one cell has text, so copying an empty
            // selection leaves it unchanged.
            if (bOnVäärtus)
            {
                // PUHASTAN TAHVLI
                Clipboard.Clear();

                // KOPEERIN RIDA ELEMENTIDEST INFO MÄLUSE
                Clipboard.SetText(strVäärtused);
            }
        }

        /// <summary>
        /// KUSTUTAN EXCEL LAHTRID
        /// </summary>
        private void KustutaLahtrid()
        {
            // MÄRGISTEN RIDA/VEERU ELEMENTIDEST INFO KOPEERIMISEKS
            int iStartVeerg = m_nVeerg < m_nShiftVeerg ? m_nVeerg : m_nShiftVeerg;
            int iEndVeerg = m_nVeerg > m_nShiftVeerg ? m_nVeerg : m_nShiftVeerg;
            int iStartRida = m_nRida < m_nShiftRida ? m_nRida : m_nShiftRida;
            int iEndRida = m_nRida > m_nShiftRida ? m_nRida : m_nShiftRida;

            for (int r = iStartRida; r <= iEndRida; r++)
            {
                for (int v = iStartVeerg; v <= iEndVeerg; v++)
                {
                    // Every position in the selection gets an empty value, which creates a cell
                    // where none existed. Such a cell holds only an end box.
                    TooLahter(v, r, true).SätiVäärtus("", m_nSuum);
                }

                ArvutaReaKõrgus(r);
            }

            Värskenda(false, true, false);

            // TABELI MÄLU OBJEKT
            TabelMuutus();
        }

        /// <summary>
        /// KOPEERIN MUUDATUSED TABELI MÄLUSESSE
        /// </summary>
        private void TabelMuutus()
        {
            // m_DIAGRAMM must be assigned before any edit reaches this point. Series and labels
            // are rebuilt whole from the grid each time, not patched.
            m_DIAGRAMM.m_arrSARI = TooSari();
            m_DIAGRAMM.m_arrSILDID = TooSildid();

            // TEEN TABELI MUUTMISE JÄREL PROGRAMMIS TAASTAMISE
            m_cDokÜmbris.Värskenda(true, false, false, true);
        }
    }
}
