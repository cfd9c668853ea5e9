/*
 * Draws the column header strip of a grid diagram and handles its mouse input: one lettered,
 * bevelled cell per column, starting at the column the horizontal scroll bar points to. The user
 * can drag a column's right edge to change that column's width. Column widths and the scroll
 * position come from the parent DiagrammÜmbris, so the control must sit directly inside one. An
 * off-screen bitmap is kept at client size on layout and resize; VärskendaGraafika fills it and
 * copies it to the screen, while Paint draws directly. A press records where the drag started,
 * each move recomputes the width from that start and hands the change to the parent, and release
 * ends the drag.
 */
using PDF_Builder.dokboks;
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace PDF_Builder.diagramm
{
    public class VeerudPäis : Control
    {
        /// <summary>
        /// Index in the parent's column array of the column being resized; it is only read while
        /// m_bLohista is true.
        /// </summary>
        private int m_nLohiPäis;
		private Point m_ptLohiPunkt;
		/// <summary>
		/// Column width at the moment of the press; the new width is this value plus the horizontal
		/// offset from m_ptLohiPunkt.
		/// </summary>
		private int m_nLohiAlgSuurus;
		private bool m_bLohista;

		private Bitmap m_bmGraafika;
		private Graphics m_gGraafika;

		public VeerudPäis()
		{
			m_bmGraafika = new Bitmap(1, 1);
			m_gGraafika = Graphics.FromImage(m_bmGraafika);

			m_bLohista = false;
			
			this.Paint += VeerudPäis_Paint;
			this.MouseUp += VeerudPäis_MouseUp;
			this.MouseDown += VeerudPäis_MouseDown;
			this.MouseMove += VeerudPäis_MouseMove;
            this.Layout += VeerudPäis_Layout;
            this.Resize += VeerudPäis_Resize;
		}

        private void VeerudPäis_Resize(object sender, EventArgs e)
        {
            Küljenda();
        }

        private void VeerudPäis_Layout(object sender, LayoutEventArgs e)
        {
            Küljenda();
        }

        /// <summary>
        /// Rebuilds the buffer and its Graphics at client size, skipping zero dimensions because a
        /// Bitmap cannot be created with them.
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
        /// Renders into the off-screen buffer and copies it to the screen at once, without going
        /// through Paint.
        /// </summary>
        public void VärskendaGraafika()
		{
			Joonista(m_gGraafika);
			
			Graphics g = CreateGraphics();
			g.DrawImage(m_bmGraafika, new Point(0, 0));
			g.Dispose();
        }

        private void VeerudPäis_MouseMove(object sender, MouseEventArgs e)
        {
            Cursor cKursor = Cursors.Default;

            Size cs = ClientSize;

            DiagrammÜmbris cÜmbris = this.Parent as DiagrammÜmbris;
            
            HScrollBar cHoriKerija = cÜmbris.m_cHoriKerija;
            
            // Columns run from X=0 with a 1-pixel gap: widths 50 and 60 give right edges at 50 and
            // 111, and an edge is hit when X is within 3 pixels of it.
            int nVeerg = 0;
            for (int n = cHoriKerija.Value; n < cÜmbris.m_arrVEERUD.Length; n++)
            {
                DVEERUD vd = cÜmbris.m_arrVEERUD[n];
                
                Rectangle ra = new Rectangle(nVeerg, 0, vd.m_nLaius, cs.Height);
                if (ra.Right - 3 <= e.Location.X && ra.Right + 3 >= e.Location.X)
                {
                    cKursor = Cursors.SizeWE;
                    break;
                }

                if (nVeerg > cs.Width) break;
                nVeerg += vd.m_nLaius + 1;
            }

            Cursor = cKursor;
            if (m_bLohista)
            {
                // A 50-pixel column dragged from X=100 to X=80 becomes 30; negative results are
                // dropped.
                int nUusSuurus = m_nLohiAlgSuurus + (e.Location.X - m_ptLohiPunkt.X);

                if (nUusSuurus >= 0)
                {
                    cÜmbris.m_arrVEERUD[m_nLohiPäis].m_nLaius = nUusSuurus;

                    // The parent receives the changed column's index before the refresh; no
                    // auto-size flag is cleared here, unlike in the row header.
                    cÜmbris.ReastaVeerudÜle(m_nLohiPäis);

                    cÜmbris.Värskenda(false, true, false);
                }
            }
        }

        private void VeerudPäis_MouseDown(object sender, MouseEventArgs e)
        {
            // Capture is taken on every press, so drag moves are delivered even when the pointer
            // leaves the control.
            this.Capture = true;
            
            Size cs = ClientSize;
            
            DiagrammÜmbris cÜmbris = this.Parent as DiagrammÜmbris;
            
            HScrollBar cHoriKerija = cÜmbris.m_cHoriKerija;
            
            int nVeerg = 0;
            for (int n = cHoriKerija.Value; n < cÜmbris.m_arrVEERUD.Length; n++)
            {
                DVEERUD vd = cÜmbris.m_arrVEERUD[n];
                
                Rectangle ra = new Rectangle(nVeerg, 0, vd.m_nLaius, cs.Height);
                
                if (ra.Right - 3 <= e.Location.X &&
                    ra.Right + 3 >= e.Location.X)
                {
                    m_nLohiPäis = n;
                    m_ptLohiPunkt = e.Location;
                    m_nLohiAlgSuurus = vd.m_nLaius;

                    m_bLohista = true;
                    // The first matching edge wins; returning here leaves m_bLohista set, so
                    // MouseMove starts resizing.
                    return;
                }

                if (nVeerg > cs.Width) break;
                nVeerg += vd.m_nLaius + 1;
            }
        }

        private void VeerudPäis_MouseUp(object sender, MouseEventArgs e)
        {
            m_bLohista = false;
            this.Capture = false;
        }

        private void VeerudPäis_Paint(object sender, PaintEventArgs e)
        {
            Joonista(e.Graphics);
        }

        /// <summary>
        /// Fills the background, then draws each visible column as a filled cell with a light
        /// left-top bevel, a dark right-bottom bevel and its letter label centred inside. The first
        /// column past the right edge is still drawn before the loop stops.
        /// </summary>
        private void Joonista(Graphics g)
        {
            StringFormat sf = new StringFormat(StringFormat.GenericTypographic);
            sf.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            Font cPealkiri = new Font(SystemFonts.CaptionFont.FontFamily, 12.0f);

            using (SolidBrush bTaust = new SolidBrush(Color.FromArgb(222, 222, 222)))
                g.FillRectangle(bTaust, this.ClientRectangle);

            Size cs = ClientSize;

            DiagrammÜmbris cÜmbris = this.Parent as DiagrammÜmbris;

            HScrollBar cHoriKerija = cÜmbris.m_cHoriKerija;

            int nVeerg = 0;
            for (int n = cHoriKerija.Value; n < cÜmbris.m_arrVEERUD.Length; n++)
            {
                DVEERUD vd = cÜmbris.m_arrVEERUD[n];

                Rectangle ra = new Rectangle(nVeerg, 0, vd.m_nLaius, cs.Height);

                using (SolidBrush bPäis = new SolidBrush(Color.FromArgb(220, 220, 220)))
                    g.FillRectangle(bPäis, ra);
                
                Point[] aPts = new Point[] { new Point(ra.Left, ra.Bottom),
                                                new Point(ra.Left, ra.Top),
                                                new Point(ra.Right, ra.Top)};
                using (Pen pHele = new Pen(Color.FromArgb(255, 255, 255)))
                    g.DrawLines(pHele, aPts);
                aPts = new Point[] { new Point(ra.Right, ra.Top),
                                        new Point(ra.Right, ra.Bottom - 1),
                                        new Point(ra.Left - 1, ra.Bottom - 1)};
                using (Pen pTume = new Pen(Color.FromArgb(196, 196, 196)))
                    g.DrawLines(pTume, aPts);
                
                string sPS = TooPealdiseSümbol(n);
                SizeF sfPSSuurus = g.MeasureString(sPS, cPealkiri, 0, sf);

                using (SolidBrush bKiri = new SolidBrush(Color.FromArgb(0, 0, 0)))
                    g.DrawString(sPS, cPealkiri, bKiri,
                        new Point(ra.Left + (ra.Width - (int)(sfPSSuurus.Width)) / 2,
                            ra.Top + (ra.Height - (int)(sfPSSuurus.Height)) / 2), sf);

                if (nVeerg > cs.Width) break;
                nVeerg += vd.m_nLaius + 1;
            }

            cPealkiri.Dispose();
            sf.Dispose();
        }

        /// <summary>
        /// Releases the off-screen buffer and its Graphics only on explicit disposal, before the
        /// base control does its own cleanup.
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
		/// The strip height is fixed at 24 pixels, whatever the font or content.
		/// </summary>
		public int TooKõrgus()
		{
            return 24;
        }

        /// <summary>
        /// Turns a zero-based column index into a letter label. Indices 0 to 25 give A to Z; larger
        /// ones give two letters, the first from the quotient by 26 and the second from the
        /// remainder.
        /// </summary>
        private string TooPealdiseSümbol(int n)
        {
            string sPS = "";

            string[] aaSümbolid =
            {
                "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N",
                "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z"
            };

            if (n < aaSümbolid.Length) sPS = (string)aaSümbolid[n];
            else
            {
                // For n=27, nJagaja=1 and nJääk=1, which gives A then B, so AB; n=26 gives AA and
                // n=51 gives AZ.
                int nJagaja = n / aaSümbolid.Length;
                string sY = (string)aaSümbolid[nJagaja - 1];

                int nJääk = n - nJagaja * aaSümbolid.Length;
                string sChar = (string)aaSümbolid[nJääk];
                
                sPS = sY + sChar;
            }

            return sPS;
        }
    }
}
