/*
 * A WinForms control that edits text held as element objects: DELMÄRK elements carry one character
 * and DELENTER elements end paragraphs. The elements are grouped into paragraphs (m_arrLÕIK) and
 * wrapped display rows (m_arrRIDA), with a flat caret index and a selection anchor. Keyboard,
 * mouse and context-menu handlers change the element lists, rewrap through the paragraphs'
 * ReastaRead and then redraw. Värskenda scrolls the caret into view, renders with Joonista into an
 * offscreen bitmap and copies that to the screen, while the Paint event runs Joonista directly.
 * Caret indices are counted over paragraphs or over rows, and the code relies on both orders
 * giving the same index. Cut, copy and paste exchange plain text with the system clipboard, using
 * '\n' for paragraph ends.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PDF_Builder.diagramm
{
    /// <summary>
    /// The document is kept twice. m_arrLÕIK holds the elements in reading order, and m_arrRIDA
    /// holds the same element objects split into rows, each row pointing back to its paragraph
    /// through m_LÕIK. Every paragraph ends with a DELENTER, and deletion never removes the last
    /// paragraph's DELENTER. So the document always has at least one element and one row.
    /// </summary>
    public class DiagrammBoks : Control
    {
        //---  paneelilähendi sisemised
        int m_nKursor;
        /// <summary>
        /// m_nKursor is the flat index of the element the caret sits before, and m_nShiftKursor is
        /// the other end of the selection. The selection runs from the smaller value up to, but not
        /// including, the larger, so equal values mean nothing is selected.
        /// </summary>
        int m_nShiftKursor;
        /// <summary>
        /// When true, typed characters overwrite the DELMÄRK at the caret instead of being
        /// inserted; the Insert key toggles it.
        /// </summary>
        bool m_bInsertSees;
        public List<DLÕIK> m_arrLÕIK;
        List<DRIDA> m_arrRIDA;
        /// <summary>
        /// Passed to every ArvutaSuurus and TooKiri call; it is set to 100 here and in
        /// AlustaKirjutamist and changed nowhere else.
        /// </summary>
        int m_nSuum;
        /// <summary>
        /// Vertical scroll offset in pixels, subtracted from row tops when drawing and hit-testing;
        /// Värskenda adjusts it to keep the caret row visible.
        /// </summary>
        int m_nVertKerija;
        /// <summary>
        /// Margin on each side of the client area; TooLaius and TooKõrgus subtract it twice, and
        /// Joonista shifts every row by it.
        /// </summary>
        Point m_ptServ;
        //--- looming
        Bitmap m_bmGraafika;
        /// <summary>
        /// Offscreen target for Värskenda. It starts as a 1x1 bitmap so redraws work before the
        /// first layout, and Küljenda replaces the bitmap and its Graphics at the client size.
        /// </summary>
        Graphics m_gGraafika;

        public DiagrammBoks()
        {
            m_bmGraafika = new Bitmap(1, 1);
            m_gGraafika = Graphics.FromImage(m_bmGraafika);

            //--- paneelilähendi sisemised
            m_nKursor = 0;
            m_nShiftKursor = 0;
            m_bInsertSees = false;
            m_arrLÕIK = new List<DLÕIK>();
            m_arrRIDA = new List<DRIDA>();
            m_nSuum = 100;
            m_nVertKerija = 0;
            m_ptServ = new Point(1, 1);

            // LooEnter runs before any handler is attached. Joonista reads the first element of
            // the first row, so a paragraph, a row and a DELENTER must exist from the start.
            LooEnter();

            //--- sündmused
            this.Paint += new PaintEventHandler(DiagrammBoks_Paint);
            this.KeyDown += new KeyEventHandler(DiagrammBoks_KeyDown);
            this.KeyPress += new KeyPressEventHandler(DiagrammBoks_KeyPress);
            this.Layout += new LayoutEventHandler(DiagrammBoks_Layout);
            this.Resize += new EventHandler(DiagrammBoks_Resize);
            this.MouseMove += new MouseEventHandler(DiagrammBoks_MouseMove);
            this.MouseDown += new MouseEventHandler(DiagrammBoks_MouseDown);
            this.MouseUp += new MouseEventHandler(DiagrammBoks_MouseUp);
        }
        /// <summary>
        /// On right-button release this builds a fresh context menu. Cut and copy are enabled only
        /// while a selection exists, and paste only while the clipboard holds text. Capture taken
        /// in MouseDown is released here for every button.
        /// </summary>
        private void DiagrammBoks_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip cmsÜksus = new ContextMenuStrip();
                ToolStripMenuItem cmiÜksus = new ToolStripMenuItem("&Lõika");
                cmiÜksus.Enabled = this.OnLõika();
                cmiÜksus.Click += new EventHandler(this.RediLõikaÜksus_Click);
                cmsÜksus.Items.Add(cmiÜksus);

                cmiÜksus = new ToolStripMenuItem("Kop&eeri");
                cmiÜksus.Enabled = this.OnKopeeri();
                cmiÜksus.Click += new EventHandler(this.RediKopeeriÜksus_Click);
                cmsÜksus.Items.Add(cmiÜksus);


                cmiÜksus = new ToolStripMenuItem("&Kleebi");
                cmiÜksus.Enabled = this.OnKleebi();
                cmiÜksus.Click += new EventHandler(this.RediKleebiÜksus_Click);
                cmsÜksus.Items.Add(cmiÜksus);

                cmsÜksus.Show(this, e.Location);
            }
            this.Capture = false;
        }
        private void RediKleebiÜksus_Click(object sender, EventArgs e)
        {
            this.KleebiLõikelauast();
        }
        private void RediKopeeriÜksus_Click(object sender, EventArgs e)
        {
            this.KopeeriLõikelauda();
        }
        /// <summary>
        /// Cut copies first and then deletes the selection; with no selection both calls return
        /// without changing anything.
        /// </summary>
        private void RediLõikaÜksus_Click(object sender, EventArgs e)
        {
            this.KopeeriLõikelauda();
            this.KustutaValitudElemendid();
        }
        private void DiagrammBoks_MouseDown(object sender, MouseEventArgs e)
        {
            // Capturing the mouse keeps MouseMove events coming while the button is held outside
            // the control, so drag selection continues past the edges.
            this.Capture = true;

            if (e.Button == MouseButtons.Left)
            {
                // A left press puts both caret and anchor on the element that was hit, which
                // clears any selection; later MouseMove events move only m_nKursor.
                int nKursor = TooKursorPunktist(e.Location);
                m_nKursor = nKursor;
                m_nShiftKursor = m_nKursor;
                this.Värskenda(false);
                return;
            }
            if (e.Button == MouseButtons.Right)
            {
                // A right press inside the current selection, ends included, keeps the selection
                // so the menu acts on it; a press outside moves the caret there and clears the
                // selection. Example: with a selection of 3..7, a hit at 5 keeps it, and a hit at
                // 9 sets both ends to 9.
                int nKursorP = m_nKursor < m_nShiftKursor ? m_nKursor : m_nShiftKursor;
                int nKursorK = m_nKursor > m_nShiftKursor ? m_nKursor : m_nShiftKursor;
                int nKursor = TooKursorPunktist(e.Location);
                if (nKursor < nKursorP || nKursor > nKursorK)
                {
                    m_nKursor = nKursor;
                    m_nShiftKursor = m_nKursor;
                    this.Värskenda(false);
                }
            }
        }
        private void DiagrammBoks_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Only the caret follows the drag, and Värskenda(true) keeps the anchor, so the
                // selection spans from the press point to the current point.
                int nKursor = TooKursorPunktist(e.Location);
                m_nKursor = nKursor;
                this.Värskenda(true);
            }
        }
        private void DiagrammBoks_Resize(object sender, EventArgs e)
        {
            this.Küljenda();
        }
        private void DiagrammBoks_Layout(object sender, LayoutEventArgs e)
        {
            this.Küljenda();
        }
        /// <summary>
        /// Replaces the offscreen bitmap and its Graphics with a pair matching the client size,
        /// disposing the old pair first. A zero width or height is skipped because Bitmap rejects
        /// zero dimensions, and the previous bitmap then stays in place.
        /// </summary>
        private void Küljenda()
        {
            Size size = this.ClientSize;
            if (size.Width > 0 && size.Height > 0)
            {
                m_bmGraafika.Dispose();
                m_bmGraafika = new Bitmap(size.Width, size.Height);
                m_gGraafika.Dispose();
                m_gGraafika = Graphics.FromImage(m_bmGraafika);
            }
        }
        /// <summary>
        /// KeyPress supplies characters and KeyDown supplies navigation and editing keys. KlahvAlla
        /// ignores Space, so a space is inserted only through this handler.
        /// </summary>
        private void DiagrammBoks_KeyPress(object sender, KeyPressEventArgs e)
        {
            LisaMärk(e.KeyChar);
        }
        private void DiagrammBoks_KeyDown(object sender, KeyEventArgs e)
        {
            KlahvAlla(e.KeyCode, e.Shift, e.Control);
        }
        /// <summary>
        /// Resets to an empty document. Both lists are cleared, then LooEnter recreates the single
        /// paragraph, row and DELENTER, so caret index 0 stays valid.
        /// </summary>
        public void AlustaKirjutamist()
        {
            m_nKursor = 0;
            m_nShiftKursor = 0;
            m_bInsertSees = false;
            m_nSuum = 100;
            m_nVertKerija = 0;
            m_arrLÕIK.Clear();
            m_arrRIDA.Clear();
            LooEnter();
            this.Värskenda(false);
        }
        /// <summary>
        /// Shift is masked off first, so arrows, Tab and Escape count as input keys with or without
        /// Shift. This lets Shift+arrow selection reach KeyDown instead of moving focus. Ctrl
        /// combinations are not masked and fall to the base check.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            keyData = keyData & ~Keys.Shift;
            switch (keyData)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                case Keys.Tab:
                case Keys.Escape:
                    return true;
            }
            return base.IsInputKey(keyData);
        }
        public void LisaMärk(char sMärk)
        {
            // Characters below space, such as backspace, carriage return and tab, are dropped
            // here.
            if (sMärk >= ' ')
            {
                // Walks the elements in paragraph order, counting a flat index, until it reaches
                // the element at the caret.
                int nIndeks = 0;
                for (int nLõik = 0; nLõik < m_arrLÕIK.Count; nLõik++)
                {
                    DLÕIK ülLõik = m_arrLÕIK[nLõik];
                    for (int nElement = 0; nElement < ülLõik.m_arrELEMENT.Count; nElement++)
                    {
                        DELEMENT ülElement = ülLõik.m_arrELEMENT[nElement];
                        if (nIndeks == m_nKursor)
                        {
                            // Overwrite applies only to a DELMÄRK that is not its paragraph's last
                            // element, so the closing DELENTER is never replaced. Otherwise the
                            // new DELMÄRK is inserted before the caret element and pushes it
                            // right.
                            if (m_bInsertSees && ülElement.GetType() == typeof(DELMÄRK) && nElement < (ülLõik.m_arrELEMENT.Count - 1))
                            {
                                ((DELMÄRK)ülElement).m_sMärk = sMärk;
                                ((DELMÄRK)ülElement).ArvutaSuurus(m_nSuum);
                            }
                            else
                            {
                                DELMÄRK ülMärk = new DELMÄRK();
                                ülMärk.m_sMärk = sMärk;
                                ülMärk.ArvutaSuurus(m_nSuum);
                                ülLõik.m_arrELEMENT.Insert(nElement, ülMärk);
                            }
                            // The caret moves past the new character and the selection collapses.
                            // Only this paragraph is rewrapped, after EelReastamine has run over
                            // all paragraphs. Example: "ab" plus a DELENTER with the caret at 1
                            // becomes "axb" after typing 'x', with the caret at 2 on 'b'.
                            m_nKursor++;
                            m_nShiftKursor = m_nKursor;
                            this.EelReastamine();
                            ülLõik.ReastaRead(m_arrRIDA, this.TooLaius());
                            this.Värskenda(false);
                            return;
                        }
                        nIndeks++;
                    }
                }
            }
        }
        /// <summary>
        /// With bShiftSees false, the anchor is moved to the caret, which clears the selection;
        /// true keeps the anchor so navigation extends it. The method then finds the caret
        /// rectangle in row order, scrolls to show it, renders into the offscreen bitmap and copies
        /// that to the screen at once instead of waiting for a Paint event.
        /// </summary>
        void Värskenda(bool bShiftSees)
        {
            if (!bShiftSees)
            {
                m_nShiftKursor = m_nKursor;
            }

            Rectangle rzKursor = new Rectangle(0, 0, 0, 0);
            int nIndeks = 0;
            int nY = 0;
            for (int nRida = 0; nRida < m_arrRIDA.Count; nRida++)
            {
                DRIDA ülRida = m_arrRIDA[nRida];
                for (int nElement = 0; nElement < ülRida.m_arrELEMENT.Count; nElement++)
                {
                    DELEMENT ülElement = ülRida.m_arrELEMENT[nElement];
                    if (m_nKursor == nIndeks)
                    {
                        // The caret rectangle in document coordinates: the top is the sum of
                        // earlier row heights, then the element's X and width and the row height.
                        // If no element matches the caret index, the rectangle stays empty at 0.
                        rzKursor = new Rectangle(ülElement.m_ptPositsioon.X, nY, ülElement.m_cSuurus.Width, ülRida.m_nKõrgus);
                    }
                    nIndeks++;
                }
                nY += ülRida.m_nKõrgus;
            }

            // Scrolls by the least amount needed to show the caret row. Example: 20-pixel rows,
            // caret in row 10 (top 200, bottom 220), usable height 100 and scroll 0. Since 220 - 0
            // > 100, the scroll becomes 120 and the row's bottom meets the view's bottom.
            int nVertKerija = m_nVertKerija;
            if (nVertKerija > rzKursor.Top)
            {
                nVertKerija = rzKursor.Top;
            }
            if ((rzKursor.Bottom - nVertKerija) > this.TooKõrgus())
            {
                nVertKerija = rzKursor.Bottom - this.TooKõrgus();
            }
            m_nVertKerija = nVertKerija;

            this.Joonista(m_gGraafika);
            Graphics gEkraan = this.CreateGraphics();
            gEkraan.DrawImage(m_bmGraafika, new Point(0, 0));
            gEkraan.Dispose();
        }
        /// <summary>
        /// Usable width for wrapping rows: the client width minus the margin on both sides, e.g.
        /// 200 - 2 * 1 = 198.
        /// </summary>
        int TooLaius()
        {
            Size size = this.ClientSize;
            return (size.Width - (2 * m_ptServ.X));
        }
        /// <summary>
        /// Usable height for scrolling and paging, found the same way from the client height.
        /// </summary>
        int TooKõrgus()
        {
            Size size = this.ClientSize;
            return (size.Height - (2 * m_ptServ.Y));
        }
        /// <summary>
        /// Paints straight onto the event's Graphics; the offscreen bitmap is used only by
        /// Värskenda.
        /// </summary>
        void DiagrammBoks_Paint(object sender, PaintEventArgs e)
        {
            this.Joonista(e.Graphics);
        }
        /// <summary>
        /// Appends one paragraph and one row that hold the same new DELENTER instance, points the
        /// row's m_LÕIK at the paragraph, then calls ReastaRead with width 0.
        /// </summary>
        void LooEnter()
        {
            DELENTER ülEnter = new DELENTER();
            ülEnter.ArvutaSuurus(m_nSuum);

            DLÕIK ülLõik = new DLÕIK();
            ülLõik.m_arrELEMENT.Add(ülEnter);
            m_arrLÕIK.Add(ülLõik);

            DRIDA ülRida = new DRIDA();
            ülRida.m_LÕIK = ülLõik;
            ülRida.m_arrELEMENT.Add(ülEnter);
            m_arrRIDA.Add(ülRida);

            ülLõik.ReastaRead(m_arrRIDA, 0);
        }
        /// <summary>
        /// Draws in two passes over the rows. The first pass draws every element of each visible
        /// row and tells it whether its flat index is in the selection. The second pass draws the
        /// caret, so no element drawn later can cover it. Rows outside the client area are skipped
        /// but still advance the index by their element count, so later indices stay aligned.
        /// </summary>
        void Joonista(Graphics g)
        {
            g.FillRectangle(SystemBrushes.Window, this.ClientRectangle);

            int nKursorP = m_nKursor < m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            int nKursorK = m_nKursor > m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            Rectangle rzClient = this.ClientRectangle;

            // All characters use the font taken from the first element of the first row; this
            // needs at least one element, which LooEnter provides.
            Font ülKiri = m_arrRIDA[0].m_arrELEMENT[0].TooKiri(m_nSuum);

            int nY = 0;
            int nIndeks = 0;
            for (int nRida = 0; nRida < m_arrRIDA.Count; nRida++)
            {
                DRIDA ülRida = m_arrRIDA[nRida];
                // Row origin: the summed height minus the scroll, then shifted by the margin;
                // element positions are added to it.
                Point ptRiba = new Point(0, nY - m_nVertKerija);
                ptRiba.Offset(m_ptServ);
                Rectangle rzRida = new Rectangle(ptRiba, new Size(rzClient.Width, ülRida.m_nKõrgus));
                // The four tests accept a row that crosses the top edge, lies fully inside, spans
                // the whole height or crosses the bottom edge, i.e. any row overlapping the client
                // rectangle.
                if ((rzRida.Top <= rzClient.Top && rzRida.Bottom >= rzClient.Top)
                    || (rzRida.Top >= rzClient.Top && rzRida.Bottom <= rzClient.Bottom)
                    || (rzRida.Top <= rzClient.Top && rzRida.Bottom >= rzClient.Bottom)
                    || (rzRida.Bottom >= rzClient.Bottom && rzRida.Top <= rzClient.Bottom))
                {
                    Boolean bValitud = false;
                    for (int nElement = 0; nElement < ülRida.m_arrELEMENT.Count; nElement++)
                    {
                        DELEMENT ülElement = ülRida.m_arrELEMENT[nElement];

                        bValitud = false;
                        // Half-open selection: with ends 2 and 5, elements 2, 3 and 4 are
                        // highlighted and 5 is not.
                        if (nIndeks >= nKursorP && nIndeks < nKursorK)
                        {
                            bValitud = true;
                        }
                        // Exact type checks choose the draw call; an element of any other type is
                        // counted but not drawn.
                        if (ülElement.GetType() == typeof(DELMÄRK))
                        {
                            ((DELMÄRK)ülElement).Joonista(g, ptRiba, ülRida, bValitud, ülKiri);
                        }
                        else if (ülElement.GetType() == typeof(DELENTER))
                        {
                            ((DELENTER)ülElement).Joonista(ptRiba, g, ülRida.m_nKõrgus, bValitud);
                        }
                        nIndeks++;
                    }
                }
                else
                {
                    nIndeks += ülRida.m_arrELEMENT.Count;
                }
                nY += ülRida.m_nKõrgus;
            }

            nIndeks = 0;
            nY = 0;
            for (int nRida = 0; nRida < m_arrRIDA.Count; nRida++)
            {
                DRIDA ülRida = m_arrRIDA[nRida];
                Point ptRiba = new Point(0, nY - m_nVertKerija);
                ptRiba.Offset(m_ptServ);
                Rectangle rzRida = new Rectangle(ptRiba, new Size(rzClient.Width, ülRida.m_nKõrgus));
                if ((rzRida.Top <= rzClient.Top && rzRida.Bottom >= rzClient.Top)
                    || (rzRida.Top >= rzClient.Top && rzRida.Bottom <= rzClient.Bottom)
                    || (rzRida.Top <= rzClient.Top && rzRida.Bottom >= rzClient.Bottom)
                    || (rzRida.Bottom >= rzClient.Bottom && rzRida.Top <= rzClient.Bottom))
                {
                    for (int nElement = 0; nElement < ülRida.m_arrELEMENT.Count; nElement++)
                    {
                        DELEMENT ülElement = ülRida.m_arrELEMENT[nElement];

                        // The caret is drawn only while the control has focus. It is two adjacent
                        // one-pixel vertical lines in dark grey at the element's left edge,
                        // running from the row's bottom pixel up by the row height.
                        if (this.Focused && nIndeks == m_nKursor)
                        {
                            Point ptKursor = new Point(ülElement.m_ptPositsioon.X + ptRiba.X, ülElement.m_ptPositsioon.Y + ptRiba.Y + (ülRida.m_nKõrgus - 1));
                            using (Pen pKursor = new Pen(Color.FromArgb(32, 32, 32)))
                            {
                                g.DrawLine(pKursor, new Point(ptKursor.X, ptKursor.Y), new Point(ptKursor.X, ptKursor.Y - ülRida.m_nKõrgus));
                                g.DrawLine(pKursor, new Point(ptKursor.X + 1, ptKursor.Y), new Point(ptKursor.X + 1, ptKursor.Y - ülRida.m_nKõrgus));
                            }
                        }
                        nIndeks++;
                    }
                }
                else
                {
                    nIndeks += ülRida.m_arrELEMENT.Count;
                }
                nY += ülRida.m_nKõrgus;
            }
        }
        /// <summary>
        /// Row index that holds the caret, counted in row order; it returns 0 when no element
        /// matches the caret.
        /// </summary>
        private int TooValitudElemendiRida()
        {
            int nKursor = m_nKursor;
            int nIndeks = 0;
            for (int nRida = 0; nRida < m_arrRIDA.Count; nRida++)
            {
                DRIDA ülRida = m_arrRIDA[nRida];
                for (int nElement = 0; nElement < ülRida.m_arrELEMENT.Count; nElement++)
                {
                    if (nIndeks == nKursor)
                    {
                        return nRida;
                    }
                    nIndeks++;
                }
            }
            return 0;
        }
        /// <summary>
        /// Element at the caret, counted in paragraph order, or null when the caret is past the
        /// end. The vertical moves use it to read the starting X.
        /// </summary>
        public DELEMENT TooValitudElement()
        {
            int nKursor = m_nKursor;
            int nIndeks = 0;
            for (int nLõik = 0; nLõik < m_arrLÕIK.Count; nLõik++)
            {
                DLÕIK ülLõik = m_arrLÕIK[nLõik];
                for (int nElement = 0; nElement < ülLõik.m_arrELEMENT.Count; nElement++)
                {
                    if (nIndeks == nKursor)
                    {
                        return ülLõik.m_arrELEMENT[nElement];
                    }
                    nIndeks++;
                }
            }
            return null;
        }
        /// <summary>
        /// Total element count; the largest valid caret index is one less, which is the final
        /// DELENTER.
        /// </summary>
        private int TooMaksKursor()
        {
            int nIndeks = 0;
            for (int nLõik = 0; nLõik < m_arrLÕIK.Count; nLõik++)
            {
                DLÕIK ülLõik = m_arrLÕIK[nLõik];
                nIndeks += ülLõik.m_arrELEMENT.Count;
            }
            return nIndeks;
        }
        /// <summary>
        /// Each case that moves the caret passes bShiftAll to Värskenda, so Shift extends the
        /// selection and no Shift clears it. Editing cases collapse the selection themselves.
        /// </summary>
        private void KlahvAlla(Keys Klahv, bool bShiftAll, bool bCtrlAll)
        {
            switch (Klahv)
            {
                case Keys.Escape:
                    // Escape only drops the selection; the caret stays where it is.
                    m_nShiftKursor = m_nKursor;
                    this.Värskenda(false);
                    break;
                case Keys.PageUp:
                    {
                        // PageUp adds row heights upward from the caret row until the total
                        // exceeds the usable height; the target is the row where that happens, or
                        // row 0 if it never does. Example: usable height 100, 20-pixel rows, caret
                        // on row 12: the totals are 20, 40, 60, 80 and 100 for rows 12 to 8, then
                        // 120 on row 7, so the target is row 7.
                        int nRidaAlgus = this.TooValitudElemendiRida();
                        int nÜleLäheRida = 0;
                        int nKõrgus = 0;
                        for (int nRida = nRidaAlgus; nRida >= 0; nRida--)
                        {
                            nKõrgus += m_arrRIDA[nRida].m_nKõrgus;
                            nÜleLäheRida = nRida;
                            if (nKõrgus > this.TooKõrgus())
                            {
                                break;
                            }
                        }
                        DELEMENT ülAlgusElement = this.TooValitudElement();
                        // On the first row, PageUp goes to element 0.
                        if (nRidaAlgus == 0)
                        {
                            m_nKursor = 0;
                            this.Värskenda(bShiftAll);
                            break;
                        }

                        // Chooses the target-row element under the starting X. An element whose
                        // span contains X, right edge included, wins and ends that row's scan.
                        // Otherwise the last element starting at or left of X is used, or the
                        // first element when X lies left of it. Example: X 45 in a row with
                        // elements at 0, 10 and 20, each 10 wide, picks the element at 20.
                        int nKursor = 0;
                        int nIndeks = 0;
                        for (int nRida = 0; nRida < m_arrRIDA.Count; nRida++)
                        {
                            DRIDA ülRida = m_arrRIDA[nRida];
                            for (int nElement = 0; nElement < ülRida.m_arrELEMENT.Count; nElement++)
                            {
                                if (nRida == nÜleLäheRida)
                                {
                                    DELEMENT ülElement = ülRida.m_arrELEMENT[nElement];
                                    if (ülAlgusElement.m_ptPositsioon.X >= ülElement.m_ptPositsioon.X && ülAlgusElement.m_ptPositsioon.X <= (ülElement.m_ptPositsioon.X + ülElement.m_cSuurus.Width))
                                    {
                                        nKursor = nIndeks;
                                        break;
                                    }
                                    if (nElement == 0 && ülAlgusElement.m_ptPositsioon.X < ülElement.m_ptPositsioon.X)
                                    {
                                        nKursor = nIndeks;
                                    }
                                    else if (ülAlgusElement.m_ptPositsioon.X >= ülElement.m_ptPositsioon.X)
                                    {
                                        nKursor = nIndeks;
                                    }
                                }
                                nIndeks++;
                            }
                        }
                        m_nKursor = nKursor;
                        this.Värskenda(bShiftAll);
                        break;
                    }
                case Keys.PageDown:
                    {
                        // PageDown mirrors PageUp going downward; if the totals never exceed the
                        // usable height, the target is the last row.
                        int nRidaAlgus = this.TooValitudElemendiRida();
                        int nÜleLäheRida = 0;
                        int nKõrgus = 0;
                        for (int nRida = nRidaAlgus; nRida < m_arrRIDA.Count; nRida++)
                        {
                            nKõrgus += m_arrRIDA[nRida].m_nKõrgus;
                            nÜleLäheRida = nRida;
                            if (nKõrgus > this.TooKõrgus())
                            {
                                break;
                            }
                        }
                        DELEMENT ülAlgusElement = this.TooValitudElement();
                        // On the last row, PageDown goes to the final element.
                        if (nRidaAlgus == (m_arrRIDA.Count - 1))
                        {
                            m_nKursor = this.TooMaksKursor() - 1;
                            this.Värskenda(bShiftAll);
                            break;
                        }

                        int nKursor = this.TooMaksKursor() - 1;
                        int nIndeks = 0;
                        for (int nRida = 0; nRida < m_arrRIDA.Count; nRida++)
                        {
                            DRIDA ülRida = m_arrRIDA[nRida];
                            for (int nElement = 0; nElement < ülRida.m_arrELEMENT.Count; nElement++)
                            {
                                if (nRida == nÜleLäheRida)
                                {
                                    DELEMENT ülElement = ülRida.m_arrELEMENT[nElement];
                                    if (ülAlgusElement.m_ptPositsioon.X >= ülElement.m_ptPositsioon.X && ülAlgusElement.m_ptPositsioon.X <= (ülElement.m_ptPositsioon.X + ülElement.m_cSuurus.Width))
                                    {
                                        nKursor = nIndeks;
                                        break;
                                    }
                                    if (nElement == 0 && ülAlgusElement.m_ptPositsioon.X < ülElement.m_ptPositsioon.X)
                                    {
                                        nKursor = nIndeks;
                                    }
                                    else if (ülAlgusElement.m_ptPositsioon.X >= ülElement.m_ptPositsioon.X)
                                    {
                                        nKursor = nIndeks;
                                    }
                                }
                                nIndeks++;
                            }
                        }
                        m_nKursor = nKursor;
                        this.Värskenda(bShiftAll);
                        break;
                    }
                case Keys.Up:
                    {
                        DELEMENT ülAlgusElement = this.TooValitudElement();
                        // Up targets the row just above the caret row and uses the same X matching
                        // as PageUp; on the first row it goes to element 0.
                        int nRidaAlgus = this.TooValitudElemendiRida();
                        if (nRidaAlgus == 0)
                        {
                            m_nKursor = 0;
                            this.Värskenda(bShiftAll);
                            break;
                        }

                        int nKursor = 0;
                        int nIndeks = 0;
                        for (int nRida = 0; nRida < m_arrRIDA.Count; nRida++)
                        {
                            DRIDA ülRida = m_arrRIDA[nRida];
                            for (int nElement = 0; nElement < ülRida.m_arrELEMENT.Count; nElement++)
                            {
                                if (nRida == (nRidaAlgus - 1))
                                {
                                    DELEMENT ülElement = ülRida.m_arrELEMENT[nElement];
                                    if (ülAlgusElement.m_ptPositsioon.X >= ülElement.m_ptPositsioon.X && ülAlgusElement.m_ptPositsioon.X <= (ülElement.m_ptPositsioon.X + ülElement.m_cSuurus.Width))
                                    {
                                        nKursor = nIndeks;
                                        break;
                                    }
                                    if (nElement == 0 && ülAlgusElement.m_ptPositsioon.X < ülElement.m_ptPositsioon.X)
                                    {
                                        nKursor = nIndeks;
                                    }
                                    else if (ülAlgusElement.m_ptPositsioon.X >= ülElement.m_ptPositsioon.X)
                                    {
                                        nKursor = nIndeks;
                                    }
                                }
                                nIndeks++;
                            }
                        }
                        m_nKursor = nKursor;
                        this.Värskenda(bShiftAll);
                        break;
                    }
                case Keys.Down:
                    {
                        DELEMENT ülAlgusElement = this.TooValitudElement();
                        // Down targets the row just below; on the last row it goes to the final
                        // DELENTER.
                        int nRidaAlgus = this.TooValitudElemendiRida();
                        if (nRidaAlgus == (m_arrRIDA.Count - 1))
                        {
                            m_nKursor = this.TooMaksKursor() - 1;
                            this.Värskenda(bShiftAll);
                            break;
                        }

                        int nKursor = this.TooMaksKursor() - 1;
                        int nIndeks = 0;
                        for (int nRida = 0; nRida < m_arrRIDA.Count; nRida++)
                        {
                            DRIDA ülRida = m_arrRIDA[nRida];
                            for (int nElement = 0; nElement < ülRida.m_arrELEMENT.Count; nElement++)
                            {
                                if (nRida == (nRidaAlgus + 1))
                                {
                                    DELEMENT ülElement = ülRida.m_arrELEMENT[nElement];
                                    if (ülAlgusElement.m_ptPositsioon.X >= ülElement.m_ptPositsioon.X && ülAlgusElement.m_ptPositsioon.X <= (ülElement.m_ptPositsioon.X + ülElement.m_cSuurus.Width))
                                    {
                                        nKursor = nIndeks;
                                        break;
                                    }
                                    if (nElement == 0 && ülAlgusElement.m_ptPositsioon.X < ülElement.m_ptPositsioon.X)
                                    {
                                        nKursor = nIndeks;
                                    }
                                    else if (ülAlgusElement.m_ptPositsioon.X >= ülElement.m_ptPositsioon.X)
                                    {
                                        nKursor = nIndeks;
                                    }
                                }
                                nIndeks++;
                            }
                        }
                        m_nKursor = nKursor;
                        this.Värskenda(bShiftAll);
                        break;
                    }
                case Keys.Insert:
                    // Insert only flips overwrite mode and does not redraw.
                    m_bInsertSees = !m_bInsertSees;
                    break;
                case Keys.Left:
                    // Left and Right stay between 0 and the last index; at either end the key does
                    // nothing, and the selection is not cleared either.
                    if (m_nKursor > 0)
                    {
                        m_nKursor--;
                        this.Värskenda(bShiftAll);
                    }
                    break;
                case Keys.Right:
                    if (m_nKursor < (this.TooMaksKursor() - 1))
                    {
                        m_nKursor++;
                        this.Värskenda(bShiftAll);
                    }
                    break;
                case Keys.Home:
                    // Ctrl+Home goes to element 0. Plain Home moves to the first flat index of the
                    // caret's row, which is kept in nElAlgus before that row is scanned.
                    if (bCtrlAll)
                    {
                        m_nKursor = 0;
                        this.Värskenda(bShiftAll);
                        return;
                    }
                    int nIndeksÄra = 0;
                    for (int nRida = 0; nRida < m_arrRIDA.Count; nRida++)
                    {
                        DRIDA ülRida = m_arrRIDA[nRida];
                        int nElAlgus = nIndeksÄra;
                        for (int nElement = 0; nElement < ülRida.m_arrELEMENT.Count; nElement++)
                        {
                            if (nIndeksÄra == m_nKursor)
                            {
                                m_nKursor = nElAlgus;
                                this.Värskenda(bShiftAll);
                                return;
                            }
                            nIndeksÄra++;
                        }
                    }
                    break;
                case Keys.End:
                    // Ctrl+End goes to the final element. Plain End moves to the last element of
                    // the caret's row: the row's start plus its count minus one, e.g. a row
                    // starting at 8 with 5 elements gives 12.
                    if (bCtrlAll)
                    {
                        m_nKursor = this.TooMaksKursor() - 1;
                        this.Värskenda(bShiftAll);
                        return;
                    }
                    int nIndeksLõpp = 0;
                    for (int nRida = 0; nRida < m_arrRIDA.Count; nRida++)
                    {
                        DRIDA ülRida = m_arrRIDA[nRida];
                        int nElAlgus = nIndeksLõpp;
                        for (int nElement = 0; nElement < ülRida.m_arrELEMENT.Count; nElement++)
                        {
                            if (nIndeksLõpp == m_nKursor)
                            {
                                m_nKursor = nElAlgus + (ülRida.m_arrELEMENT.Count - 1);
                                this.Värskenda(bShiftAll);
                                return;
                            }
                            nIndeksLõpp++;
                        }
                    }
                    break;
                // Plain Return ends editing through DeaktiveeriTekstiBoks on the grandparent,
                // which must be a DiagrammÜmbris.
                case Keys.Return:
                    // Ctrl+Return splits the caret's paragraph. The elements from the caret
                    // onward, including the old DELENTER, move to a new paragraph inserted after
                    // it, and the shortened paragraph gets a fresh DELENTER, so both paragraphs
                    // still end with one.
                    if (bCtrlAll)
                    {
                        int nIndeks = 0;
                        for (int nLõik = 0; nLõik < m_arrLÕIK.Count; nLõik++)
                        {
                            DLÕIK ülLõik = m_arrLÕIK[nLõik];
                            for (int nElement = 0; nElement < ülLõik.m_arrELEMENT.Count; nElement++)
                            {
                                if (nIndeks == m_nKursor)
                                {
                                    DELEMENT ülElement = ülLõik.m_arrELEMENT[nElement];
                                    DLÕIK ülUusLõik = new DLÕIK();
                                    ülUusLõik.m_arrELEMENT.AddRange(ülLõik.m_arrELEMENT.GetRange(nElement, ülLõik.m_arrELEMENT.Count - nElement));
                                    ülLõik.m_arrELEMENT.RemoveRange(nElement, ülLõik.m_arrELEMENT.Count - nElement);
                                    DELENTER ülEnter = new DELENTER();
                                    ülEnter.ArvutaSuurus(m_nSuum);
                                    ülLõik.m_arrELEMENT.Add(ülEnter);
                                    m_arrLÕIK.Insert(nLõik + 1, ülUusLõik);
                                    // The new paragraph gets an empty row inserted after the old
                                    // paragraph's last row, found by searching from the end. This
                                    // keeps row order matching paragraph order before both
                                    // paragraphs are rewrapped.
                                    for (int nR = m_arrRIDA.Count - 1; nR >= 0; nR--)
                                    {
                                        if (m_arrRIDA[nR].m_LÕIK == ülLõik)
                                        {
                                            DRIDA ülUusRida = new DRIDA();
                                            ülUusRida.m_LÕIK = ülUusLõik;
                                            m_arrRIDA.Insert(nR + 1, ülUusRida);
                                            break;
                                        }
                                    }
                                    this.EelReastamine();
                                    ülLõik.ReastaRead(m_arrRIDA, this.TooLaius());
                                    ülUusLõik.ReastaRead(m_arrRIDA, this.TooLaius());
                                    // The caret index now points at the added DELENTER, so one
                                    // step right lands on the first moved element. Example: "ab"
                                    // plus a DELENTER with the caret at 1 becomes "a" plus a
                                    // DELENTER and "b" plus a DELENTER, and the caret goes from 1
                                    // to 2, on 'b'.
                                    this.m_nKursor++;
                                    m_nShiftKursor = m_nKursor;
                                    this.Värskenda(false);
                                    return;
                                }
                                nIndeks++;
                            }
                        }
                        return;
                    }
                    (this.Parent.Parent as DiagrammÜmbris).DeaktiveeriTekstiBoks();
                    break;
                case Keys.Delete:
                    this.Kustuta();
                    break;
                case Keys.Back:
                    // Backspace deletes the selection if there is one. Otherwise it steps left and
                    // deletes that element, and at a paragraph start that element is the previous
                    // DELENTER, so the two paragraphs merge. All paragraphs are rewrapped
                    // afterwards.
                    if (!this.KustutaValitudElemendid())
                    {
                        if (m_nKursor > 0)
                        {
                            m_nKursor--;
                            this.KustutaElement(m_nKursor);
                            this.EelReastamine();
                            this.ReastaElemendid();
                            m_nShiftKursor = m_nKursor;
                            this.Värskenda(false);
                        }
                    }
                    break;
                // These keys are swallowed without effect; a space is still typed through
                // KeyPress.
                case Keys.IMEConvert:
                case Keys.IMENonconvert:
                case Keys.IMEAccept:
                case Keys.IMEModeChange:
                case Keys.Space:
                case Keys.Select:
                case Keys.Print:
                case Keys.Execute:
                case Keys.Snapshot:
                    break;
            }
        }
        /// <summary>
        /// With no selection this removes the element at the caret, and the next element slides
        /// into the caret's index. On the final DELENTER, KustutaElement removes nothing, but the
        /// rows are still rewrapped and redrawn.
        /// </summary>
        public void Kustuta()
        {
            if (!this.KustutaValitudElemendid())
            {
                this.KustutaElement(m_nKursor);
                this.EelReastamine();
                this.ReastaElemendid();
                m_nShiftKursor = m_nKursor;
                this.Värskenda(false);
            }
        }
        /// <summary>
        /// Deletes at the smaller end once per selected element, because each removal shifts the
        /// next element into that index. Example: ends 7 and 3 give four deletions at index 3,
        /// leaving caret and anchor at 3. The larger end is at most the last index, so the final
        /// DELENTER is never in range. Returns false without changes when nothing is selected.
        /// </summary>
        private bool KustutaValitudElemendid()
        {
            int nKursorP = m_nKursor < m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            int nKursorK = m_nKursor > m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            if (nKursorP != nKursorK)
            {
                for (int nKursor = nKursorP; nKursor < nKursorK; nKursor++)
                {
                    this.KustutaElement(nKursorP);
                }
                this.EelReastamine();
                this.ReastaElemendid();
                m_nKursor = nKursorP;
                m_nShiftKursor = m_nKursor;
                this.Värskenda(false);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Rewraps every paragraph at the current usable width, for edits that can touch more than
        /// one paragraph.
        /// </summary>
        public void ReastaElemendid()
        {
            for (int nLõik = 0; nLõik < m_arrLÕIK.Count; nLõik++)
            {
                DLÕIK ülLõik = m_arrLÕIK[nLõik];
                ülLõik.ReastaRead(m_arrRIDA, this.TooLaius());
            }
        }
        /// <summary>
        /// Deletes the element at a flat index, counted in paragraph order, and reports whether
        /// anything was removed. A DELENTER of any paragraph except the last merges the next
        /// paragraph into this one: its elements are appended, every row pointing at it is dropped,
        /// then the paragraph itself is dropped. Any other element is removed unless it is its
        /// paragraph's last element.
        /// </summary>
        private Boolean KustutaElement(int nIndeks)
        {
            int nLoendur = 0;
            for (int nLõik = 0; nLõik < m_arrLÕIK.Count; nLõik++)
            {
                DLÕIK ülLõik = m_arrLÕIK[nLõik];
                for (int nElement = 0; nElement < ülLõik.m_arrELEMENT.Count; nElement++)
                {
                    if (nLoendur == nIndeks)
                    {
                        if (ülLõik.m_arrELEMENT[nElement].GetType() == typeof(DELENTER) && (nLõik < m_arrLÕIK.Count - 1))
                        {
                            ülLõik.m_arrELEMENT.RemoveAt(nElement);
                            DLÕIK ülJärgmineLõik = m_arrLÕIK[nLõik + 1];
                            ülLõik.m_arrELEMENT.AddRange(ülJärgmineLõik.m_arrELEMENT.GetRange(0, ülJärgmineLõik.m_arrELEMENT.Count));
                            Boolean bLõik;
                            // The row search restarts after each removal because RemoveAt shifts
                            // the later rows; it stops once a full pass finds no row for the
                            // merged paragraph.
                            do
                            {
                                bLõik = false;
                                for (int nR = 0; nR < m_arrRIDA.Count; nR++)
                                {
                                    if (m_arrRIDA[nR].m_LÕIK == ülJärgmineLõik)
                                    {
                                        m_arrRIDA.RemoveAt(nR);
                                        bLõik = true;
                                        break;
                                    }
                                }
                            } while (bLõik);
                            m_arrLÕIK.RemoveAt(nLõik + 1);
                            return true;
                        }
                        if (nElement < ülLõik.m_arrELEMENT.Count - 1)
                        {
                            ülLõik.m_arrELEMENT.RemoveAt(nElement);
                            return true;
                        }
                    }

                    nLoendur++;
                }
            }
            return false;
        }
        /// <summary>
        /// Runs EelReastamine on every paragraph, keeps the largest returned value and passes it to
        /// ArvutaBoksLaiusÜle on the grandparent DiagrammÜmbris.
        /// </summary>
        private void EelReastamine()
        {
            int nKaugelLäks = 0;
            for (int nLõik = 0; nLõik < m_arrLÕIK.Count; nLõik++)
            {
                DLÕIK ülLõik = m_arrLÕIK[nLõik];
                int nKaugus = ülLõik.EelReastamine();
                if (nKaugelLäks < nKaugus)
                {
                    nKaugelLäks = nKaugus;
                }
            }
            (this.Parent.Parent as DiagrammÜmbris).ArvutaBoksLaiusÜle(nKaugelLäks);
        }
        /// <summary>
        /// Maps a client point to a flat index. A point inside an element's rectangle returns that
        /// element at once. Otherwise the last candidate wins: in a row whose height band holds the
        /// point, the last element whose left edge is left of the point, or else the row's first
        /// element. A row lying wholly above the point also makes its elements candidates. So a
        /// point below all text gives the final element, and a point above all rows gives 0.
        /// Rectangles include the scroll offset but not the margin.
        /// </summary>
        private int TooKursorPunktist(Point ptPunkt)
        {
            int nKursorÜl = 0;
            int nKursor = 0;
            int nY = 0;
            for (int nRida = 0; nRida < m_arrRIDA.Count; nRida++)
            {
                DRIDA ülRida = m_arrRIDA[nRida];
                int nÜlKursor = nKursor;
                for (int nElement = 0; nElement < ülRida.m_arrELEMENT.Count; nElement++)
                {
                    DELEMENT ülElement = ülRida.m_arrELEMENT[nElement];

                    Point ptRiba = new Point(0, nY - m_nVertKerija);
                    Point ptElement = new Point(ülElement.m_ptPositsioon.X + ptRiba.X, ülElement.m_ptPositsioon.Y + ptRiba.Y);
                    Rectangle rzElement = new Rectangle(ptElement, new Size(ülElement.m_cSuurus.Width, ülRida.m_nKõrgus));

                    if (rzElement.Contains(ptPunkt))
                    {
                        return nKursor;
                    }
                    // Testing the element's own left edge at the point's Y checks only the row
                    // band; for an element of nonzero width it is true when top ≤ Y < bottom.
                    if (rzElement.Contains(new Point(rzElement.Left, ptPunkt.Y)))
                    {
                        // Example: a click at X 35 in a row with elements starting at 0, 10 and
                        // 20: each one left of 35 replaces the candidate, and the element at 20
                        // remains.
                        nKursorÜl = (rzElement.Left < ptPunkt.X) ? nKursor : nÜlKursor;
                    }
                    else if (rzElement.Bottom < ptPunkt.Y)
                    {
                        nKursorÜl = nKursor;
                    }
                    nKursor++;
                }
                nY += ülRida.m_nKõrgus;
            }
            return nKursorÜl;
        }
        /// <summary>
        /// Deletes any selection, then inserts the clipboard text at the caret in paragraph order.
        /// Each '\n' splits the paragraph as Ctrl+Return does, and insertion continues in the new
        /// paragraph. Characters from space upward become DELMÄRK elements, and others such as '\r'
        /// and '\t' are dropped, so "\r\n" yields a single break. Afterwards all paragraphs are
        /// rewrapped.
        /// </summary>
        private void KleebiLõikelauast()
        {
            if (Clipboard.ContainsText())
            {
                this.KustutaValitudElemendid();
                int ValitudKursor = m_nKursor;
                String sTekstElement = Clipboard.GetText();
                int nIndeks = 0;
                for (int nLõik = 0; nLõik < m_arrLÕIK.Count; nLõik++)
                {
                    DLÕIK ülLõik = m_arrLÕIK[nLõik];
                    for (int nElement = 0; nElement < ülLõik.m_arrELEMENT.Count; nElement++)
                    {
                        if (nIndeks == ValitudKursor)
                        {
                            int nSihtElement = nElement;
                            int nSihtLõik = nLõik;
                            DLÕIK ülSihtLõik = ülLõik;
                            for (int nK = 0; nK < sTekstElement.Length; nK++)
                            {
                                char sMärk = sTekstElement[nK];
                                if (sMärk == '\n')
                                {
                                    DLÕIK ülUusLõik = new DLÕIK();
                                    ülUusLõik.m_arrELEMENT.AddRange(ülSihtLõik.m_arrELEMENT.GetRange(nSihtElement, ülSihtLõik.m_arrELEMENT.Count - nSihtElement));
                                    ülSihtLõik.m_arrELEMENT.RemoveRange(nSihtElement, ülSihtLõik.m_arrELEMENT.Count - nSihtElement);
                                    DELENTER ülEnter = new DELENTER();
                                    ülEnter.ArvutaSuurus(m_nSuum);
                                    ülSihtLõik.m_arrELEMENT.Add(ülEnter);
                                    m_arrLÕIK.Insert(nSihtLõik + 1, ülUusLõik);
                                    for (int nR = m_arrRIDA.Count - 1; nR >= 0; nR--)
                                    {
                                        if (m_arrRIDA[nR].m_LÕIK == ülSihtLõik)
                                        {
                                            DRIDA ülUusRida = new DRIDA();
                                            ülUusRida.m_LÕIK = ülUusLõik;
                                            m_arrRIDA.Insert(nR + 1, ülUusRida);
                                            break;
                                        }
                                    }
                                    // After a split, insertion continues at the start of the new
                                    // paragraph, which holds the elements that followed the caret,
                                    // so they stay after the pasted text. The added DELENTER is
                                    // counted in ValitudKursor.
                                    nSihtLõik++;
                                    ülSihtLõik = ülUusLõik;
                                    nSihtElement = 0;
                                    ValitudKursor++;
                                    continue;
                                }
                                else if (sMärk >= ' ')
                                {
                                    DELMÄRK ülMärk = new DELMÄRK();
                                    ülMärk.m_sMärk = sMärk;
                                    ülMärk.ArvutaSuurus(m_nSuum);
                                    ülSihtLõik.m_arrELEMENT.Insert(nSihtElement, ülMärk);
                                    nSihtElement++;
                                    ValitudKursor++;
                                    continue;
                                }
                            }
                            // Example: pasting "ab\ncd" at caret 0 of "x" plus a DELENTER gives
                            // "ab" plus a DELENTER and "cdx" plus a DELENTER. Five characters were
                            // counted, so the caret moves to 5, on 'x'.
                            m_nKursor = ValitudKursor;
                            m_nShiftKursor = m_nKursor;
                            this.ReastaElemendid();
                            this.Värskenda(false);
                            return;
                        }
                        nIndeks++;
                    }
                }
            }
        }

        /// <summary>
        /// Copy and cut are offered only when the selection is non-empty.
        /// </summary>
        private Boolean OnKopeeri()
        {
            return !(m_nKursor == m_nShiftKursor);
        }
        private Boolean OnLõika()
        {
            return !(m_nKursor == m_nShiftKursor);
        }
        /// <summary>
        /// Paste is offered only when the clipboard holds text.
        /// </summary>
        private Boolean OnKleebi()
        {
            if (Clipboard.ContainsText())
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Builds plain text from the selected elements in row order, writing '\n' for each
        /// DELENTER and the character of each DELMÄRK. The clipboard is cleared and replaced only
        /// when the text is non-empty, so an empty selection leaves it unchanged.
        /// </summary>
        private void KopeeriLõikelauda()
        {
            String sTekstElement = "";
            int nKursorP = m_nKursor < m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            int nKursorK = m_nKursor > m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            if (nKursorP == nKursorK)
            {
                return;
            }
            int nIndeks = 0;
            for (int nRida = 0; nRida < m_arrRIDA.Count; nRida++)
            {
                DRIDA ülRida = m_arrRIDA[nRida];
                for (int nElement = 0; nElement < ülRida.m_arrELEMENT.Count; nElement++)
                {
                    if (nKursorP <= nIndeks && nKursorK > nIndeks)
                    {
                        DELEMENT ülElement = ülRida.m_arrELEMENT[nElement];
                        if (ülElement.GetType() == typeof(DELENTER))
                        {
                            sTekstElement += ('\n').ToString();
                        }
                        else if (ülElement.GetType() == typeof(DELMÄRK))
                        {
                            sTekstElement += (((DELMÄRK)ülElement).m_sMärk).ToString();
                        }
                    }
                    nIndeks++;
                }
            }
            if (sTekstElement != "")
            {
                Clipboard.Clear();
                Clipboard.SetText(sTekstElement);
            }
        }
    }
}
