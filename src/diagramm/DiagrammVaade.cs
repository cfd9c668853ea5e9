/*
 * A grid control that draws cells and turns mouse input into cell selection. Its parent must be a
 * DiagrammÜmbris, because it is cast with `as` and used without a check. The parent supplies the
 * row and column arrays, the cursor and anchor fields (m_nVeerg/m_nRida and the Shift pair) and
 * the scrollbars whose values give the first visible row and column. Joonista lays out cells from
 * pixel 0 with a 1-pixel gap after each, and TooKursoridPunktis repeats the same walk to map a
 * pixel back to a (column, row). Mouse handlers move the parent's cursor and call its Värskenda,
 * and the right-click menu forwards its commands to the parent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDF_Builder.diagramm
{
    public class DiagrammVaade : Control
    {
        /// <summary>
        /// Added as a child control and hidden in the constructor; nothing else in this class reads
        /// it.
        /// </summary>
        public DiagrammBoks m_cBoks;

        /// <summary>
        /// Back buffer for VärskendaGraafika. The bitmap and the Graphics bound to it are always
        /// replaced together in Küljenda.
        /// </summary>
        private Bitmap   m_bmGraafika;
        private Graphics m_gGraafika;

        //=================================================================

        public DiagrammVaade()
        {
            // A 1x1 placeholder, so Küljenda can dispose both objects without a null check before
            // the first layout.
            m_bmGraafika =  new Bitmap(1, 1);
            m_gGraafika  =  Graphics.FromImage(m_bmGraafika);
            
            m_cBoks = new DiagrammBoks();
            Controls.Add(m_cBoks);
            m_cBoks.Hide();

            // Both Resize and Layout rebuild the back buffer to the new client size.
            Paint       += new PaintEventHandler(this.DiagrammVaade_Paint);
            MouseDown   += new MouseEventHandler(this.DiagrammVaade_MouseDown);
            MouseMove   += new MouseEventHandler(this.DiagrammVaade_MouseMove);
            MouseUp     += new MouseEventHandler(this.DiagrammVaade_MouseUp);
            Layout      += new LayoutEventHandler(this.DiagrammVaade_Layout);
            Resize      += new EventHandler(this.DiagrammVaade_Resize);
        }

        //=================================================================

        void DiagrammVaade_Resize(object sender, EventArgs e)
        {
            Küljenda();
        }

        //=================================================================

        void DiagrammVaade_Layout(object sender, LayoutEventArgs e)
        {
            Küljenda();
        }

        //=================================================================

        void Küljenda()
        {
            Size sSuurus = ClientSize;
            // The Bitmap constructor throws on a zero width or height, such as a collapsed
            // control, so the old buffer is kept in that case.
            if (sSuurus.Width > 0 && sSuurus.Height > 0)
            {
                m_bmGraafika.Dispose();
                m_bmGraafika  = new Bitmap(sSuurus.Width, sSuurus.Height);
                // The old Graphics targets the disposed bitmap, so it must be recreated from the
                // new one. The buffer's contents are lost until the next VärskendaGraafika.
                m_gGraafika.Dispose();
                m_gGraafika   = Graphics.FromImage(m_bmGraafika);
            }
        }

        //=================================================================

        public void VärskendaGraafika()
        {
            // The full grid is drawn off-screen first and then copied in one DrawImage, so the
            // screen never shows a half-drawn frame.
            Joonista(m_gGraafika);
            
            // Paints outside the Paint event, so it needs its own Graphics, which is disposed
            // straight away.
            Graphics gEkraan = CreateGraphics();
            gEkraan.DrawImage(m_bmGraafika, new Point(0, 0));
            gEkraan.Dispose();
        }

        //=================================================================

        void DiagrammVaade_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                Point ptLahter = TooKursoridPunktis(new Point(e.X, e.Y));
                // (-1,-1) means the pointer is not over a cell, and then no menu is shown.
                if (ptLahter.X != -1 && ptLahter.Y != -1)
                {
                    ContextMenuStrip rmLõigeMenüü = new ContextMenuStrip();
                    
                    ToolStripMenuItem rmiLõika = new ToolStripMenuItem("&Lõika");
                    rmiLõika.Click += new EventHandler(RediLõikaÜksus_Click);
                    rmLõigeMenüü.Items.Add(rmiLõika);

                    ToolStripMenuItem rmiKopeeri = new ToolStripMenuItem("Kop&eeri");
                    rmiKopeeri.Click += new EventHandler(RediKopeeriÜksus_Click);
                    rmLõigeMenüü.Items.Add(rmiKopeeri);

                    ToolStripMenuItem rmiKleebi = new ToolStripMenuItem("&Kleebi");
                    // Paste is enabled only when the clipboard holds text.
                    rmiKleebi.Enabled = OnKleebi();
                    rmiKleebi.Click += new EventHandler(RediKleebiÜksus_Click);
                    rmLõigeMenüü.Items.Add(rmiKleebi);

                    rmLõigeMenüü.Items.Add(new ToolStripSeparator());
                    
                    ToolStripMenuItem rmiAutoSuurus = new ToolStripMenuItem("&Automaatne kõrgus");
                    rmiAutoSuurus.Click += new EventHandler(SätiAutoKõrgusÜksus_Click);
                    rmLõigeMenüü.Items.Add(rmiAutoSuurus);

                    rmLõigeMenüü.Show(this, e.Location);
                }
            }
            
            // Releases the capture taken in MouseDown, whichever button was released.
            Capture = false;
        }

        //=================================================================

        bool OnKleebi()
        {
            if (Clipboard.ContainsText())
            {
                return true;
            }
            return false;
        }

        //=================================================================

        void RediKleebiÜksus_Click(Object sender, EventArgs e)
        {
            DiagrammÜmbris c = this.Parent as DiagrammÜmbris;
            c.KleebiLõikelauast();
        }

        //=================================================================

        void RediKopeeriÜksus_Click(Object sender, EventArgs e)
        {
            DiagrammÜmbris c = this.Parent as DiagrammÜmbris;
            c.KopeeriLõikelauda();
        }

        //=================================================================

        void RediLõikaÜksus_Click(Object sender, EventArgs e)
        {
            DiagrammÜmbris c = this.Parent as DiagrammÜmbris;
            c.LõikaLõikelauda();
        }

        //=================================================================

        void SätiAutoKõrgusÜksus_Click(Object sender, EventArgs e)
        {
            // Takes the row range between the cursor and the Shift anchor in either order. For
            // example, m_nRida 7 and m_nShiftRida 3 give rows 3 to 7 inclusive.
            DiagrammÜmbris c = this.Parent as DiagrammÜmbris;

            int nAlla = (c.m_nRida < c.m_nShiftRida ? c.m_nRida : c.m_nShiftRida);
            int nÜlal = (c.m_nRida > c.m_nShiftRida ? c.m_nRida : c.m_nShiftRida);
            for(int nRida = nAlla; nRida <= nÜlal; nRida++)
            {
                // The flag is set before ArvutaReaKõrgus recomputes that row's height.
                c.m_arrREAD[nRida].m_bAutoSuurus = true;
                c.ArvutaReaKõrgus(nRida);
            }

            // Refreshes once after all rows are recomputed, not once per row.
            c.Värskenda(false, true, false);
        }

        //=================================================================

        void DiagrammVaade_MouseMove(object sender, MouseEventArgs e)
        {
            // A left-button drag moves only the cursor cell; the Shift anchor is untouched here.
            // Positions off the grid leave the cursor on its last cell.
            if (e.Button == MouseButtons.Left)
            {
                Point ptPunkt = TooKursoridPunktis(new Point(e.X, e.Y));
                if (ptPunkt.X != -1 && ptPunkt.Y != -1)
                {
                    DiagrammÜmbris c = this.Parent as DiagrammÜmbris;
                    c.m_nVeerg = ptPunkt.X;
                    c.m_nRida  = ptPunkt.Y;
                    c.Värskenda(true, true, false);
                }
            }
        }

        //=================================================================

        void DiagrammVaade_MouseDown(object sender, MouseEventArgs e)
        {
            // Capture keeps MouseMove and MouseUp arriving while a drag leaves the control.
            Capture = true;
            Parent.Focus();

            DiagrammÜmbris c = this.Parent as DiagrammÜmbris;
            c.DeaktiveeriTekstiBoks();
            
            if (e.Button == MouseButtons.Left)
            {
                Point ptPunkt = TooKursoridPunktis(new Point(e.X, e.Y));

                if (ptPunkt.X != -1 && ptPunkt.Y != -1)
                {
                    c.m_nVeerg = ptPunkt.X;
                    c.m_nRida  = ptPunkt.Y;
                    {
                        // The third argument is true only when Shift is the sole modifier held,
                        // because Shift+Ctrl does not equal Keys.Shift.
                        c.Värskenda(true,
                                    false,
                                    (ModifierKeys == Keys.Shift) ? true : false );
                    }
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                Point ptLahter = TooKursoridPunktis(new Point(e.X, e.Y));
                if (ptLahter.X != -1 && ptLahter.Y != -1)
                {
                    // A right-click inside the current selection keeps it, so the menu acts on the
                    // whole range. For example, with columns 2 to 4 and rows 1 to 5 selected, a
                    // click on (3,2) changes nothing, while (6,2) moves the cursor there.
                    int nMinVeerg = (c.m_nVeerg < c.m_nShiftVeerg ? c.m_nVeerg : c.m_nShiftVeerg);
                    int nMaxVeerg = (c.m_nVeerg > c.m_nShiftVeerg ? c.m_nVeerg : c.m_nShiftVeerg);
                    int nMinRida  = (c.m_nRida  < c.m_nShiftRida  ? c.m_nRida  : c.m_nShiftRida );
                    int nMaxRida  = (c.m_nRida  > c.m_nShiftRida  ? c.m_nRida  : c.m_nShiftRida );

                    if(nMinVeerg > ptLahter.X || nMaxVeerg < ptLahter.X ||
                       nMinRida  > ptLahter.Y || nMaxRida  < ptLahter.Y )
                    {
                        c.m_nVeerg = ptLahter.X;
                        c.m_nRida  = ptLahter.Y;
                        c.Värskenda(true,false,false);
                    }
                }
            }
        }

        //=================================================================

        Point TooKursoridPunktis(Point ptPunkt)
        {
            // The (-1,-1) result is returned when no cell contains the point, including the
            // 1-pixel gaps between cells.
            Point ptTulem =  new Point(-1, -1);
            Size sSuurus = ClientSize;
            DiagrammÜmbris c = this.Parent as DiagrammÜmbris;
            HScrollBar cRiba = (this.Parent as DiagrammÜmbris).m_cHoriKerija;
            VScrollBar cKerija = (this.Parent as DiagrammÜmbris).m_cVertKerija;
            int nY = 0;

            // Starts at the scrollbar values, which are the first visible row and column, placed
            // at pixel 0.
            for (int nRida = cKerija.Value; nRida < c.m_arrREAD.Length; nRida++)
            {
                DREAD cRida = c.m_arrREAD[nRida];
                int nX = 0;
                for (int nVeerg = cRiba.Value; nVeerg < c.m_arrVEERUD.Length; nVeerg++)
                {
                    DVEERUD cVeerg = c.m_arrVEERUD[nVeerg];

                    Rectangle rcRect = new Rectangle(nX, 
                                                     nY, 
                                                     cVeerg.m_nLaius, 
                                                     cRida.m_nKõrgus);
                    // Rectangle.Contains excludes the right and bottom edges, and those are the
                    // gap pixels.
                    if(rcRect.Contains(ptPunkt))
                    {
                        // No early exit on a hit; the walk only stops at the client edge.
                        ptTulem = new Point(nVeerg, nRida);
                    }

                    // Tested before advancing, so one column that starts past the edge is still
                    // checked.
                    if(nX > sSuurus.Width)
                    {
                        break;
                    }

                    // The +1 is the grid-line gap. For example, widths 50 and 40 put the columns
                    // at x = 0, 51 and 92.
                    nX += cVeerg.m_nLaius + 1;
                }
                if(nY > sSuurus.Height)
                {
                    break;
                }
                nY += cRida.m_nKõrgus + 1;
            }

            return ptTulem;
        }

        //=================================================================

        void DiagrammVaade_Paint(object sender, PaintEventArgs e)
        {
            // Paint draws straight to the screen Graphics and does not use the back buffer.
            Joonista(e.Graphics);
        }

        //=================================================================
    
        void Joonista(Graphics g)
        {
            // Tausta joonistamine
            g.FillRectangle(SystemBrushes.Window, this.ClientRectangle);

            Size sSuurus = ClientSize;
            DiagrammÜmbris c = this.Parent as DiagrammÜmbris;
            HScrollBar cRiba = (this.Parent as DiagrammÜmbris).m_cHoriKerija;
            VScrollBar cKerija = (this.Parent as DiagrammÜmbris).m_cVertKerija;
            
            int nY = 0;

            // Lahtrite joonistamine
            for (int nRida = cKerija.Value; nRida < c.m_arrREAD.Length; nRida++)
            {
                DREAD cRida = c.m_arrREAD[nRida];
                int nX = 0;
                for (int nVeerg = cRiba.Value; nVeerg < c.m_arrVEERUD.Length; nVeerg++)
                {
                    DVEERUD cVeerg = c.m_arrVEERUD[nVeerg];

                    Rectangle rcRect = new Rectangle(nX, 
                                                     nY, 
                                                     cVeerg.m_nLaius, 
                                                     cRida.m_nKõrgus);

                    // A null cell is empty, and only its grid lines are drawn.
                    DLAHTER pLahter = c.TooLahter(nVeerg, nRida, false);
                    if(pLahter != null)
                    {
                        pLahter.Joonista(g, rcRect, c.m_nSuum, ClientRectangle);
                    }
                    // The line runs from bottom-left to bottom-right and then up to one pixel
                    // above the top. This fills the gap column and the gap row around the cell,
                    // and closes the corner with the previous row's line.
                    Point[] pArray = new Point[3];
                    pArray[0] = new Point(rcRect.Left,  rcRect.Bottom);
                    pArray[1] = new Point(rcRect.Right, rcRect.Bottom);
                    pArray[2] = new Point(rcRect.Right, rcRect.Top - 1);
                    using (Pen pJoon = new Pen(Color.FromArgb(196, 196, 196)))
                        g.DrawLines(pJoon, pArray);
              
                    if(nX > sSuurus.Width)
                    {
                        break;
                    }

                    nX += cVeerg.m_nLaius + 1;
                }
                if(nY > sSuurus.Height)
                {
                    break;
                }
                nY += cRida.m_nKõrgus + 1;
            }

            // Valiku joonistamine
            int nMinVeerg = (c.m_nVeerg < c.m_nShiftVeerg ? c.m_nVeerg : c.m_nShiftVeerg);
            int nMaxVeerg = (c.m_nVeerg > c.m_nShiftVeerg ? c.m_nVeerg : c.m_nShiftVeerg);
            int nMinRida  = (c.m_nRida  < c.m_nShiftRida  ? c.m_nRida  : c.m_nShiftRida );
            int nMaxRida  = (c.m_nRida  > c.m_nShiftRida  ? c.m_nRida  : c.m_nShiftRida );

            // The selection frame is measured in absolute pixels from column 0 and then shifted by
            // the scrolled-off width, so it is right even when the selection starts off-screen.
            int nXJooks = 0;
            int nX1     = 0;
            int nX2     = 0;
            int nX1Abs  = 0;
            for(int nVeerg = 0; nVeerg < c.m_arrVEERUD.Length; nVeerg++)
            {
                DVEERUD cVeerg = c.m_arrVEERUD[nVeerg];

                if(nVeerg == cRiba.Value)
                {
                    // The absolute x of the first visible column, which is the amount scrolled off
                    // to the left.
                    nX1Abs = nXJooks;
                }

                if(nVeerg == nMinVeerg)
                {
                    nX1 = nXJooks;
                }

                nXJooks += cVeerg.m_nLaius + 1;

                // Taken after the advance, so nX2 includes the selected column's gap pixel. For
                // example, widths 50, 40 and 30, with selection 1 to 2 and scroll 1, give nX1 =
                // 51, nX2 = 123 and nX1Abs = 51, which becomes 0 to 72 on screen.
                if(nVeerg == nMaxVeerg)
                {
                    nX2 = nXJooks;
                }
            }
            nX1 -= nX1Abs;
            nX2 -= nX1Abs;

            // The same measurement for rows, using heights and the vertical scrollbar.
            int nYJooks = 0;
            int nY1     = 0;
            int nY2     = 0;
            int nY1Abs  = 0;
            for(int nRida = 0; nRida < c.m_arrREAD.Length; nRida++)
            {
                DREAD cRida = c.m_arrREAD[nRida];

                if(nRida == cKerija.Value)
                {
                    nY1Abs = nYJooks;
                }

                if(nRida == nMinRida)
                {
                    nY1 = nYJooks;
                }

                nYJooks += cRida.m_nKõrgus + 1;

                if(nRida == nMaxRida)
                {
                    nY2 = nYJooks;
                }
            }
            nY1 -= nY1Abs;
            nY2 -= nY1Abs;

            // DrawRectangle covers width+1 pixels, so the right edge lands on nX2-1, which is the
            // last column's grid line (71 in the example above).
            Rectangle rcRaam = new Rectangle(nX1, 
                                             nY1,
                                             nX2 - (nX1 + 1),
                                             nY2 - (nY1 + 1));

            using (Pen pRaam = new Pen(Color.FromArgb(0, 0, 96)))
            {
                g.DrawRectangle(pRaam, rcRaam);
                // A second rectangle one pixel inside makes the frame two pixels thick.
                rcRaam.Inflate(-1, -1);
                g.DrawRectangle(pRaam, rcRaam);
            }
        }
    }
}
