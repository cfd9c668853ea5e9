/*
 * Draws the row header strip of a grid diagram and handles its mouse input: one numbered, bevelled
 * cell per row, starting at the row the vertical scroll bar points to. The user can drag a row's
 * lower edge to change that row's height. Row heights and the scroll position are read from the
 * parent DiagrammÜmbris, so the control works only when it sits directly inside one. Layout and
 * resize keep an off-screen bitmap at client size; VärskendaGraafika draws into that bitmap and
 * copies it to the screen, while Paint draws straight onto the surface it is given. A press near a
 * row edge records where the drag started, each move recomputes the height from that start, and
 * release ends the drag.
 */
using PDF_Builder.dokboks;
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace PDF_Builder.diagramm
{
    public class ReadPäis : Control
    {
        
        /// <summary>
        /// Index in the parent's row array of the row being resized; it is only used while
        /// m_bLohista is true.
        /// </summary>
        private int m_nLohiPäis;
		/// <summary>
		/// Mouse position at the press that started the drag; each later move is measured from this
		/// point, not from the previous move.
		/// </summary>
		private Point m_ptLohiPunkt;
		private int m_nLohiAlgSuurus;
		private bool m_bLohista;

		/// <summary>
		/// Off-screen buffer that Küljenda sizes to the client area; it starts at 1×1 so that it
		/// and m_gGraafika are never null before the first layout.
		/// </summary>
		private Bitmap m_bmGraafika;
		private Graphics m_gGraafika;

		public ReadPäis()
		{
			m_bmGraafika = new Bitmap(1, 1);
			m_gGraafika = Graphics.FromImage(m_bmGraafika);

			m_bLohista = false;
			
			this.Paint += ReadPäis_Paint;
            this.MouseDown += ReadPäis_MouseDown;
            this.MouseUp += ReadPäis_MouseUp;
            this.MouseMove += ReadPäis_MouseMove;
            this.Layout += ReadPäis_Layout;
            this.Resize += ReadPäis_Resize;
		}

        private void ReadPäis_Resize(object sender, EventArgs e)
        {
            Küljenda();
        }

        private void ReadPäis_Layout(object sender, LayoutEventArgs e)
        {
            Küljenda();
        }

        /// <summary>
        /// Replaces the buffer and its Graphics with a pair matching the client size, disposing the
        /// old pair first. A zero width or height is skipped because a Bitmap cannot have a zero
        /// dimension, so a collapsed control keeps its previous buffer.
        /// </summary>
        private void Küljenda()
        {
            Size cs = ClientSize;

            if (cs.Width > 0 && cs.Height > 0)
            {
                m_bmGraafika.Dispose();
                m_bmGraafika = new Bitmap(cs.Width, cs.Height);

                m_gGraafika.Dispose();
                m_gGraafika = Graphics.FromImage(m_bmGraafika);
            }
        }

    
		/// <summary>
		/// Redraws without waiting for a Paint message: renders the header into the buffer, then
		/// copies the buffer to the top-left corner of the screen through a temporary Graphics.
		/// </summary>
		public void VärskendaGraafika()
		{
			Joonista(m_gGraafika);

			Graphics g = CreateGraphics();
			
			g.DrawImage(m_bmGraafika, new Point(0, 0));
			g.Dispose();
        }

        /// <summary>
        /// Shows the vertical resize cursor whenever the pointer is within 3 pixels of a visible
        /// row's bottom edge. While a drag is active, it applies the new height to the row chosen
        /// at press time.
        /// </summary>
        private void ReadPäis_MouseMove(object sender, MouseEventArgs e)
        {
            Cursor cKursor = Cursors.Default;

            Size cs = ClientSize;
            
            DiagrammÜmbris cÜmbris = this.Parent as DiagrammÜmbris;
            
            VScrollBar cVertKerija = cÜmbris.m_cVertKerija;
            
            // Rows are stacked from Y=0 with a 1-pixel gap, so the row at the scroll bar value
            // sits at the top; for example, heights 20 and 30 give bottoms at 20 and 51.
            int nRidaY = 0;
            for (int n = cVertKerija.Value; n < cÜmbris.m_arrREAD.Length; n++)
            {
                DREAD rd = cÜmbris.m_arrREAD[n];
                
                Rectangle ra = new Rectangle(0, nRidaY, cs.Width, rd.m_nKõrgus);
                
                // The edge hit zone is 7 pixels tall: for a bottom at 20, any Y from 17 to 23
                // matches.
                if (ra.Bottom - 3 <= e.Location.Y &&
                    ra.Bottom + 3 >= e.Location.Y)
                {
                    cKursor = Cursors.SizeNS;
                    break;
                }

                // Stops once the running top passes the client height, so rows below the view are
                // not tested.
                if (nRidaY > cs.Height) break;
                nRidaY += rd.m_nKõrgus + 1;
            }

            Cursor = cKursor;
            if (m_bLohista)
            {
                // The height follows the total offset from the press point: a row of height 20
                // dragged from Y=40 to Y=55 becomes 35. A result below zero is ignored, and the
                // row keeps its last height.
                int nUusSuurus = m_nLohiAlgSuurus + (e.Location.Y - m_ptLohiPunkt.Y);

                if (nUusSuurus >= 0)
                {
                    cÜmbris.m_arrREAD[m_nLohiPäis].m_nKõrgus = nUusSuurus;
                    cÜmbris.m_arrREAD[m_nLohiPäis].m_bAutoSuurus = false;

                    cÜmbris.Värskenda(false, true, false);
                }
            }
        }

		private void ReadPäis_MouseUp(object sender, MouseEventArgs e)
		{
			m_bLohista = false;
			this.Capture = false;
		}

        private void ReadPäis_MouseDown(object sender, MouseEventArgs e)
        {
            // Capture is taken on every press, whether or not it is near an edge, so moves outside
            // the control keep reaching MouseMove until the button is released.
            this.Capture = true;
            
            Size cs = ClientSize;
            
            DiagrammÜmbris cÜmbris = this.Parent as DiagrammÜmbris;
            
            VScrollBar cVertKerija = cÜmbris.m_cVertKerija;
            
            int nRidaY = 0;
            for (int n = cVertKerija.Value; n < cÜmbris.m_arrREAD.Length; n++)
            {
                DREAD rd = cÜmbris.m_arrREAD[n];
                
                Rectangle ra = new Rectangle(0, nRidaY, cs.Width, rd.m_nKõrgus);
                
                if (ra.Bottom - 3 <= e.Location.Y &&
                    ra.Bottom + 3 >= e.Location.Y)
                {
                    m_nLohiPäis = n;
                    m_ptLohiPunkt = e.Location;
                    m_nLohiAlgSuurus = rd.m_nKõrgus;

                    m_bLohista = true;
                    // Returns on the first match, so the upper row wins when two edges are both
                    // within range.
                    return;
                }

                if (nRidaY > cs.Height) break;
                nRidaY += rd.m_nKõrgus + 1;
            }
        }

        private void ReadPäis_Paint(object sender, PaintEventArgs e)
        {
            Joonista(e.Graphics);
        }


        /// <summary>
        /// Fills the strip background, then draws each visible row as a filled cell with a light
        /// top-left bevel, a dark bottom-right bevel and its row number centred inside.
        /// </summary>
        private void Joonista(Graphics g)
        {
            StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
            sf.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            Font cRead = new Font(SystemFonts.CaptionFont.FontFamily, 12.0f);

            using (SolidBrush bTaust = new SolidBrush(Color.FromArgb(222, 222, 222)))
                g.FillRectangle(bTaust, this.ClientRectangle);

            Size cs = ClientSize;

            DiagrammÜmbris cÜmbris = this.Parent as DiagrammÜmbris;

            VScrollBar cVertKerija = cÜmbris.m_cVertKerija;
            
            int nRidaY = 0;
            for (int n = cVertKerija.Value; n < cÜmbris.m_arrREAD.Length; n++)
            {
                DREAD rd = cÜmbris.m_arrREAD[n];
                
                Rectangle ra = new Rectangle(0, nRidaY, cs.Width, rd.m_nKõrgus);
                using (SolidBrush bPäis = new SolidBrush(Color.FromArgb(220, 220, 220)))
                    g.FillRectangle(bPäis, ra);
                
                Point[] aPts = new Point[] { new Point(ra.Left, ra.Bottom),
                                                new Point(ra.Left, ra.Top),
                                                new Point(ra.Right - 1, ra.Top)};
                using (Pen pHele = new Pen(Color.FromArgb(255, 255, 255)))
                    g.DrawLines(pHele, aPts);
                aPts = new Point[] { new Point(ra.Right - 1, ra.Top),
                                        new Point(ra.Right - 1, ra.Bottom),
                                        new Point(ra.Left, ra.Bottom)};
                using (Pen pTume = new Pen(Color.FromArgb(196, 196, 196)))
                    g.DrawLines(pTume, aPts);

                // Labels are 1-based: array index 0 is shown as 1.
                SizeF sfRDSuurus = g.MeasureString((n + 1).ToString(), cRead, 0, sf);
                
                // Centring truncates the measured size; in a 40-pixel row with text 16 pixels
                // high, the text top lands 12 pixels down.
                using (SolidBrush bKiri = new SolidBrush(Color.FromArgb(0, 0, 0)))
                    g.DrawString((n + 1).ToString(), cRead,
                        bKiri,
                        new Point(ra.Left + (ra.Width - (int)(sfRDSuurus.Width)) / 2,
                            ra.Top + (ra.Height - (int)(sfRDSuurus.Height)) / 2),
                            sf);

                // The break is checked after drawing, so the first row that starts below the view
                // is still drawn, clipped by the control's edge.
                if (nRidaY > cs.Height) break;
                nRidaY += rd.m_nKõrgus + 1;
            }

            cRead.Dispose();
            sf.Dispose();
        }

        /// <summary>
        /// Returns the width the strip needs: the widest visible row number plus 10 pixels of
        /// padding, or 0 when no row is visible. Text is measured on a throwaway 1×1 bitmap, so
        /// this works before the control has a usable buffer.
        /// </summary>
        public int TooLaius()
        {
            StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
            sf.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;

            Bitmap bm = new Bitmap(1, 1);
            Graphics g = Graphics.FromImage(bm);

            int nLai = 0;

            Font cRead = new Font(SystemFonts.CaptionFont.FontFamily, 12.0f);

            Size cs = ClientSize;

            DiagrammÜmbris cÜmbris = this.Parent as DiagrammÜmbris;

            VScrollBar cVertKerija = cÜmbris.m_cVertKerija;

            int nRidaY = 0;
            for (int n = cVertKerija.Value; n < cÜmbris.m_arrREAD.Length; n++)
            {
                DREAD rd = cÜmbris.m_arrREAD[n];

                SizeF sfRDSuurus = g.MeasureString((n + 1).ToString(), cRead, 0, sf);

                // Here the height check comes before the width update, so the row past the bottom
                // of the view is not counted, unlike in Joonista.
                if (nRidaY > cs.Height) break;
                if (nLai < (int)sfRDSuurus.Width + 10) nLai = (int)sfRDSuurus.Width + 10;
                nRidaY += rd.m_nKõrgus + 1;
            }

            cRead.Dispose();
            sf.Dispose();
            g.Dispose();
            bm.Dispose();

            return nLai;
        }

    }
}
