/*
 * A Windows Forms control for editing a formula held as a tree. m_arrELEMENT1 holds the top-level
 * elements, and each composite type carries its own children, reached through recursive methods of
 * the same names. ValmistaEtteValem lays the tree out and flattens it, pre-order, into
 * m_arrINDEKSELEMENT; the cursor and the selection anchor are indices into that flat list, and
 * insert and delete walk the tree with a running counter in the same order. Each edit removes the
 * selection, changes the tree, rebuilds the index and calls Värskenda, which draws into an
 * offscreen bitmap, copies it to the screen and reports the selected element to the owning
 * DokÜmbris.
 */
using System;
using System.Collections.Generic;
using PDF_Builder.dokboks;
using System.Drawing;
using System.Windows.Forms;

namespace PDF_Builder.valem
{
    /// <summary>
    /// Keyboard input arrives two ways: KeyDown handles navigation and deletion, and KeyPress
    /// handles characters. Mouse clicks and drags move the cursor by hit-testing the rectangles
    /// stored in the flat index.
    /// </summary>
    public class ValemiBoks : Control
    {
        /// <summary>
        /// Top-level elements in formula order. Elements nested inside a composite are not in this
        /// list, but they do appear in the flat index. The constructor seeds the list with a
        /// VELENTER, and the deletion walk never removes a VELENTER, so edits made through this
        /// control never leave it empty.
        /// </summary>
        public List<VELEMENT> m_arrELEMENT1;
        /// <summary>
        /// Width and height of the laid-out level, set by JoondaSuurenda only when that level had
        /// at least one element.
        /// </summary>
        private Size m_cSuurus;
        /// <summary>
        /// One wrapped row: m_n1 and m_n2 are its first and last indices into m_arrELEMENT1, both
        /// inclusive.
        /// </summary>
        private class REAALAD
        {
            public int m_n1;
            public int m_n2;
            public REAALAD ()
            {
            }

        };
        /// <summary>
        /// Half of m_cSuurus.Height, set together with it in JoondaSuurenda.
        /// </summary>
        private int m_nBaasJoon;
        /// <summary>
        /// Scale in percent, applied to element sizes and spacing. At 100 the gap between wrapped
        /// rows is 6*100/100 = 6 pixels; at 150 it is 9.
        /// </summary>
        public int m_nSuum;
        /// <summary>
        /// Base level for the top-level elements. ArvutaMaksTasand resets it to 0, so every
        /// top-level element gets level 1.
        /// </summary>
        private int m_nTasand;
        /// <summary>
        /// Flat, pre-order list of every element paired with its screen rectangle, rebuilt by
        /// ValmistaEtteValem after each change. All cursor, selection and hit-test indices refer to
        /// it, so it must be rebuilt after the tree changes and before those indices are used
        /// again.
        /// </summary>
        private List<INDEKSELEMENT> m_arrINDEKSELEMENT;
        /// <summary>
        /// Cursor index into m_arrINDEKSELEMENT. New elements are inserted at this index, and the
        /// caret is drawn at the left edge of the entry it names.
        /// </summary>
        public int m_nKursor;
        /// <summary>
        /// Selection anchor. The selection runs from the smaller of the two cursors up to, but not
        /// including, the larger; equal values mean nothing is selected.
        /// </summary>
        public int m_nShiftKursor;
        /// <summary>
        /// Offscreen buffer the formula is drawn into before being copied to the control. Küljenda
        /// replaces it with one of client size on each layout.
        /// </summary>
        private Bitmap m_bmGraafika;
        /// <summary>
        /// Graphics bound to m_bmGraafika; it has to be recreated whenever the bitmap is replaced,
        /// as Küljenda does.
        /// </summary>
        private Graphics m_gGraafika;
        /// <summary>
        /// When true, top-level elements wrap into rows that fit the client width; when false they
        /// all stay on one row.
        /// </summary>
        public bool m_bMurraRead;
        /// <summary>
        /// Owner that is told about the selected element on every refresh, and whose frame has its
        /// menu state updated.
        /// </summary>
        private DokÜmbris m_cDokÜmbris;
        /// <summary>
        /// Starts with a single VELENTER sized with false, which matches what JoondaSuurenda passes
        /// when it is the only element. The index is built with full sizing before any handler is
        /// attached, because Värskenda and the hit tests index into it. The 1 by 1 bitmap is
        /// replaced by Küljenda once the control has a nonzero size.
        /// </summary>
        public ValemiBoks(DokÜmbris cDokÜmbris)
        {
            m_cDokÜmbris = cDokÜmbris;
            m_bmGraafika = new Bitmap(1, 1);
            m_gGraafika = Graphics.FromImage(m_bmGraafika);
            m_arrELEMENT1 = new List<VELEMENT>();
            m_arrINDEKSELEMENT = new List<INDEKSELEMENT>();
            m_nSuum = 100;
            m_nKursor = 0;
            m_nShiftKursor = 0;
            m_bMurraRead = true;
            VELENTER cEnter = new VELENTER();
            cEnter.ArvutaSuurus(m_nSuum, false);
            m_arrELEMENT1.Add(cEnter);
            ValmistaEtteValem(true);
            this.Paint += new PaintEventHandler(ValemiBoks_Paint);
            this.MouseDown += new MouseEventHandler(ValemiBoks_MouseDown);
            this.KeyDown += new KeyEventHandler(ValemiBoks_KeyDown);
            this.KeyPress += new KeyPressEventHandler(ValemiBoks_KeyPress);
            this.Layout += new LayoutEventHandler(ValemiBoks_Layout);
            this.Resize += new EventHandler(ValemiBoks_Resize);
            this.MouseUp += new MouseEventHandler(ValemiBoks_MouseUp);
            this.GotFocus += new EventHandler(ValemiBoks_GotFocus);
            this.LostFocus += new EventHandler(ValemiBoks_LostFocus);
            this.MouseMove += new MouseEventHandler(ValemiBoks_MouseMove);
        }
        /// <summary>
        /// Dragging with the left button moves only the cursor. Värskenda is called with
        /// bBlokeeriKursor true, so the anchor set on MouseDown stays and the drag extends the
        /// selection.
        /// </summary>
        private void ValemiBoks_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                for (int i = 0; i < m_arrINDEKSELEMENT.Count; i++)
                {
                    Rectangle cRect = m_arrINDEKSELEMENT[i].m_rElement;
                    if (cRect.Contains(e.Location))
                    {
                        m_nKursor = i;
                        Värskenda(false, true);
                    }
                }
            }
        }
        /// <summary>
        /// Focus changes repaint without relayout and without touching the selection.
        /// </summary>
        private void ValemiBoks_LostFocus(object sender, EventArgs e)
        {
            Värskenda(false, true, false);
        }
        private void ValemiBoks_GotFocus(object sender, EventArgs e)
        {
            Värskenda(false, true, false);
        }
        /// <summary>
        /// Builds a fresh context menu on each right-button release. Cut, Copy and Paste are
        /// enabled according to the current selection and clipboard, while Delete and Select All
        /// are always enabled; the submenu inserts composite elements at the cursor.
        /// </summary>
        private void ValemiBoks_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ContextMenuStrip cMenü = new ContextMenuStrip();
                ToolStripItem cMenüÜksus;
                cMenüÜksus = new ToolStripMenuItem("&Lõika");
                cMenüÜksus.Enabled = OnLõika();
                cMenüÜksus.Click += new EventHandler(RediLõikaÜksus_Click);
                cMenü.Items.Add(cMenüÜksus);

                cMenüÜksus = new ToolStripMenuItem("&Kopeeri");
                cMenüÜksus.Enabled = OnKopeeri();
                cMenüÜksus.Click += new EventHandler(RediKopeeriÜksus_Click);
                cMenü.Items.Add(cMenüÜksus);

                cMenüÜksus = new ToolStripMenuItem("Kl&eebi");
                cMenüÜksus.Enabled = OnKleebi();
                cMenüÜksus.Click += new EventHandler(RediKleebiÜksus_Click);
                cMenü.Items.Add(cMenüÜksus);

                cMenü.Items.Add(new ToolStripSeparator());

                cMenüÜksus = new ToolStripMenuItem("K&ustuta");
                cMenüÜksus.Click += new EventHandler(RediKustutaÜksus_Click);
                cMenü.Items.Add(cMenüÜksus);

                cMenü.Items.Add(new ToolStripSeparator());

                cMenüÜksus = new ToolStripMenuItem("&Vali kõik");
                cMenüÜksus.Click += new EventHandler(RediValiKõikÜksus_Click);
                cMenü.Items.Add(cMenüÜksus);

                cMenü.Items.Add(new ToolStripSeparator());

                ToolStripMenuItem cLisa = new ToolStripMenuItem("Lisa");

                System.Windows.Forms.ToolStripMenuItem cMenüÜksus2;
                cMenüÜksus2 = new ToolStripMenuItem("Murd");
                cMenüÜksus2.Click += new EventHandler(LisaMurdÜksus_Click);
                cLisa.DropDownItems.Add(cMenüÜksus2);

                cMenüÜksus2 = new ToolStripMenuItem("Aste");
                cMenüÜksus2.Click += new EventHandler(LisaAsteÜksus_Click);
                cLisa.DropDownItems.Add(cMenüÜksus2);

                cMenüÜksus2 = new ToolStripMenuItem("Juur");
                cMenüÜksus2.Click += new EventHandler(LisaJuurÜksus_Click);
                cLisa.DropDownItems.Add(cMenüÜksus2);

                cMenüÜksus2 = new ToolStripMenuItem("Ruutjuur");
                cMenüÜksus2.Click += new EventHandler(LisaRuutjuurÜksus_Click);
                cLisa.DropDownItems.Add(cMenüÜksus2);

                System.Windows.Forms.ToolStripMenuItem cSulg;
                cSulg = new ToolStripMenuItem("Sulg");

                cMenüÜksus2 = new ToolStripMenuItem("Ümar");
                cMenüÜksus2.Click += new EventHandler(LisaSulgÜmarÜksus_Click);
                cSulg.DropDownItems.Add(cMenüÜksus2);

                cMenüÜksus2 = new ToolStripMenuItem("Kandiline");
                cMenüÜksus2.Click += new EventHandler(LisaSulgKantÜksus_Click);
                cSulg.DropDownItems.Add(cMenüÜksus2);

                cLisa.DropDownItems.Add(cSulg);

                cMenü.Items.Add(cLisa);

                // Show takes screen coordinates, so the client-relative click position is
                // converted first.
                cMenü.Show(this.PointToScreen(e.Location));
            }
        }
        /// <summary>
        /// The menu handlers only forward to the public edit methods, so menu actions and outside
        /// callers share one path.
        /// </summary>
        private void RediValiKõikÜksus_Click(object sender, EventArgs e)
        {
            ValiKõik();
        }
        private void RediKustutaÜksus_Click(object sender, EventArgs e)
        {
            KustutaElement();
        }
        private void RediKleebiÜksus_Click(object sender, EventArgs e)
        {
            KleebiLõikelauast();
        }
        private void RediKopeeriÜksus_Click(object sender, EventArgs e)
        {
            LõikelaudKopeeri();
        }
        private void RediLõikaÜksus_Click(object sender, EventArgs e)
        {
            LõikelaudLõika();
        }
        /// <summary>
        /// Each bracket item passes its kind to LisaSulg, which sets it on the new element.
        /// </summary>
        private void LisaSulgKantÜksus_Click(object sender, EventArgs e)
        {
            LisaSulg(VelSULG.SÄTE.KANT);
        }
        private void LisaSulgÜmarÜksus_Click(object sender, EventArgs e)
        {
            LisaSulg(VelSULG.SÄTE.ÜMAR);
        }
        private void LisaRuutjuurÜksus_Click(object sender, EventArgs e)
        {
            LisaRuutjuur();
        }
        private void LisaJuurÜksus_Click(object sender, EventArgs e)
        {
            LisaJuur();
        }
        private void LisaAsteÜksus_Click(object sender, EventArgs e)
        {
            LisaAste();
        }
        private void LisaMurdÜksus_Click(object sender, EventArgs e)
        {
            LisaMurd();
        }
        /// <summary>
        /// Both Resize and Layout rebuild the buffer and the layout, because wrapping depends on
        /// the client width.
        /// </summary>
        private void ValemiBoks_Resize(object sender, EventArgs e)
        {
            Küljenda();
        }
        private void ValemiBoks_Layout(object sender, LayoutEventArgs e)
        {
            Küljenda();
        }
        /// <summary>
        /// Shift is masked out first, so Shift+arrow also counts as an input key and reaches
        /// KeyDown to extend the selection. Without this override, the arrows, Tab and Escape would
        /// go to dialog navigation instead of this control.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            keyData &= ~Keys.Shift;
            switch (keyData)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                case Keys.Tab:
                case Keys.Escape:
                    {
                        return true;
                    }
            }
            return base.IsInputKey(keyData);
        }
        /// <summary>
        /// Zero sizes are skipped because a Bitmap cannot be created with a zero dimension. The old
        /// bitmap and its Graphics are disposed before being replaced. Only positions are
        /// recomputed, not element sizes, since only the available width changed.
        /// </summary>
        private void Küljenda()
        {
            Size cSuurus = ClientSize;
            if (cSuurus.Width > 0 && cSuurus.Height > 0)
            {
                m_bmGraafika.Dispose();
                m_bmGraafika = new Bitmap(cSuurus.Width, cSuurus.Height);
                m_gGraafika.Dispose();
                m_gGraafika = Graphics.FromImage(m_bmGraafika);
                ValmistaEtteValem(false);
                Värskenda(false, true, false);
            }
        }
        /// <summary>
        /// Every typed character, operators included, goes through LisaMärk, which drops control
        /// characters.
        /// </summary>
        private void ValemiBoks_KeyPress(object sender, KeyPressEventArgs e)
        {
            LisaMärk(e.KeyChar);
        }

        /// <summary>
        /// The characters + - * / = become a VELTEHTEMÄRK of the matching type. Any other character
        /// with code 32 or above becomes a VELMÄRK, and lower codes such as backspace (8) and
        /// carriage return (13) are ignored, leaving Backspace to KeyDown. Each branch removes the
        /// selection, measures the new element, inserts it at the cursor and moves the cursor past
        /// it.
        /// </summary>
        public void LisaMärk(char sMärk)
        {
            if (sMärk == '+')
            {
                // Removing the selection can move m_nKursor to where the selection began, so
                // m_nKursor must be read only after this call.
                KustutaValitudElemendid();
                VELTEHTEMÄRK cElement = new VELTEHTEMÄRK();
                cElement.m_Tüüp = VELTEHTEMÄRK.TÜÜP.PLUSS;
                cElement.ArvutaSuurus(m_nSuum);
                // The counter starts at 0 for the pre-order walk. The target is a local copy
                // because LisaElement sets it to -1 once the insert is done, and m_nKursor must
                // not be overwritten that way.
                int nElemendiLoendur = 0;
                int nKursor = m_nKursor;
                LisaElement(ref nElemendiLoendur, ref nKursor, cElement);
                // The new element now sits at the old cursor index, so the cursor steps one entry
                // forward to stay after it.
                m_nKursor++;
                // The whole tree is not remeasured here, only repositioned, because the new
                // element was already measured above.
                ValmistaEtteValem(false);
                // With both flags false, the selection collapses onto the new cursor.
                Värskenda(false, false);
            }
            else if (sMärk == '-')
            {
                KustutaValitudElemendid();
                VELTEHTEMÄRK cElement = new VELTEHTEMÄRK();
                cElement.m_Tüüp = VELTEHTEMÄRK.TÜÜP.MIINUS;
                cElement.ArvutaSuurus(m_nSuum);
                int nElemendiLoendur = 0;
                int nKursor = m_nKursor;
                LisaElement(ref nElemendiLoendur, ref nKursor, cElement);
                m_nKursor++;
                ValmistaEtteValem(false);
                Värskenda(false, false);
            }
            else if (sMärk == '*')
            {
                KustutaValitudElemendid();
                VELTEHTEMÄRK cElement = new VELTEHTEMÄRK();
                cElement.m_Tüüp = VELTEHTEMÄRK.TÜÜP.KORDA;
                cElement.ArvutaSuurus(m_nSuum);
                int nElemendiLoendur = 0;
                int nKursor = m_nKursor;
                LisaElement(ref nElemendiLoendur, ref nKursor, cElement);
                m_nKursor++;
                ValmistaEtteValem(false);
                Värskenda(false, false);
            }
            else if (sMärk == '/')
            {
                KustutaValitudElemendid();
                VELTEHTEMÄRK cElement = new VELTEHTEMÄRK();
                cElement.m_Tüüp = VELTEHTEMÄRK.TÜÜP.JAGADA;
                cElement.ArvutaSuurus(m_nSuum);
                int nElemendiLoendur = 0;
                int nKursor = m_nKursor;
                LisaElement(ref nElemendiLoendur, ref nKursor, cElement);
                m_nKursor++;
                ValmistaEtteValem(false);
                Värskenda(false, false);
            }
            else if (sMärk == '=')
            {
                KustutaValitudElemendid();
                VELTEHTEMÄRK cElement = new VELTEHTEMÄRK();
                cElement.m_Tüüp = VELTEHTEMÄRK.TÜÜP.VÕRDUB;
                cElement.ArvutaSuurus(m_nSuum);
                int nElemendiLoendur = 0;
                int nKursor = m_nKursor;
                LisaElement(ref nElemendiLoendur, ref nKursor, cElement);
                m_nKursor++;
                ValmistaEtteValem(false);
                Värskenda(false, false);
            }
            else if (sMärk >= 32)
            {
                KustutaValitudElemendid();
                VELMÄRK cElement = new VELMÄRK();
                cElement.m_sMärk = sMärk;
                cElement.ArvutaSuurus(m_nSuum);
                int nElemendiLoendur = 0;
                int nKursor = m_nKursor;
                LisaElement(ref nElemendiLoendur, ref nKursor, cElement);
                m_nKursor++;
                ValmistaEtteValem(false);
                Värskenda(false, false);
            }
        }
        /// <summary>
        /// Each composite is built with the current scale and inserted like a character. The
        /// following m_nKursor++ moves the cursor to the entry right after the composite in the
        /// index, which is the first entry the composite's own indexing appends, if it appends any.
        /// </summary>
        public void LisaMurd()
        {
            KustutaValitudElemendid();
            VelMURD cElement = new VelMURD(m_nSuum);
            int nElemendiLoendur = 0;
            int nKursor = m_nKursor;
            LisaElement(ref nElemendiLoendur, ref nKursor, cElement);
            m_nKursor++;
            ValmistaEtteValem(false);
            Värskenda(false, false);
        }
        public void LisaAste()
        {
            KustutaValitudElemendid();
            VelASTE cElement = new VelASTE(m_nSuum);
            int nElemendiLoendur = 0;
            int nKursor = m_nKursor;
            LisaElement(ref nElemendiLoendur, ref nKursor, cElement);
            m_nKursor++;
            ValmistaEtteValem(false);
            Värskenda(false, false);
        }
        public void LisaJuur()
        {
            KustutaValitudElemendid();
            VelJUUR cElement = new VelJUUR(m_nSuum);
            int nElemendiLoendur = 0;
            int nKursor = m_nKursor;
            LisaElement(ref nElemendiLoendur, ref nKursor, cElement);
            m_nKursor++;
            ValmistaEtteValem(false);
            Värskenda(false, false);
        }
        public void LisaRuutjuur()
        {
            KustutaValitudElemendid();
            VelRUUTJUUR cElement = new VelRUUTJUUR(m_nSuum);
            int nElemendiLoendur = 0;
            int nKursor = m_nKursor;
            LisaElement(ref nElemendiLoendur, ref nKursor, cElement);
            m_nKursor++;
            ValmistaEtteValem(false);
            Värskenda(false, false);
        }
        /// <summary>
        /// The bracket kind is set before insertion so it is already in place when the element is
        /// laid out.
        /// </summary>
        public void LisaSulg(VelSULG.SÄTE tüüp)
        {
            KustutaValitudElemendid();
            VelSULG cElement = new VelSULG(m_nSuum);
            cElement.m_TUUP = tüüp;
            int nElemendiLoendur = 0;
            int nKursor = m_nKursor;
            LisaElement(ref nElemendiLoendur, ref nKursor, cElement);
            m_nKursor++;
            ValmistaEtteValem(false);
            Värskenda(false, false);
        }
        /// <summary>
        /// Only navigation and deletion keys are handled here; text arrives through KeyPress.
        /// </summary>
        private void ValemiBoks_KeyDown(object sender, KeyEventArgs e)
        {
            KlahvAlla(e.KeyCode, e.Shift);
        }
        /// <summary>
        /// Left and Right keep the cursor within 0 to Count - 1 of the flat index, and at either
        /// end the key does nothing. With Shift held the anchor stays, so the selection grows or
        /// shrinks; otherwise Värskenda collapses it.
        /// </summary>
        void KlahvAlla(Keys klahv, bool bShiftAlla)
        {
            switch (klahv)
            {
                case Keys.Left:
                    if (m_nKursor > 0)
                    {
                        m_nKursor--;
                        Värskenda(bShiftAlla, false);
                    }
                    break;
                case Keys.Right:
                    if (m_nKursor < m_arrINDEKSELEMENT.Count - 1)
                    {
                        m_nKursor++;
                        Värskenda(bShiftAlla, false);
                    }
                    break;
                case Keys.Delete:
                    KustutaElement();
                    break;
                // Backspace first removes a selection if there is one. Otherwise it steps the
                // cursor back one entry and deletes the element there, so at index 0 nothing
                // happens.
                case Keys.Back:
                    if (!KustutaValitudElemendid() && m_nKursor > 0)
                    {
                        m_nKursor--;
                        int nElemendiLoendur = 0;
                        int nKursor = m_nKursor;
                        KustutaElement(ref nElemendiLoendur, ref nKursor);
                        ValmistaEtteValem(false);
                        Värskenda(false, false);
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Removes the selection if there is one, otherwise the element at the cursor. If the
        /// cursor sits on a VELENTER, the walk leaves it in place.
        /// </summary>
        void KustutaElement()
        {
            if (!KustutaValitudElemendid())
            {
                int nElemendiLoendur = 0;
                int nKursor = m_nKursor;
                KustutaElement(ref nElemendiLoendur, ref nKursor);
                ValmistaEtteValem(false);
                Värskenda(false, false);
            }
        }
        /// <summary>
        /// Deletes the selected range and returns true if anything was removed; it returns false
        /// otherwise, including when the selection is empty. Every deletion targets flat index
        /// nMin, because after each removal and reindexing the next selected entry has moved into
        /// that index.
        /// </summary>
        bool KustutaValitudElemendid()
        {
            int nMin = m_nKursor < m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            int nMax = m_nKursor > m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            bool bMärk = false;
            int nKokku = m_arrINDEKSELEMENT.Count;
            for (int i = nMin; i < nMax; i++)
            {
                int nElemendiLoendur = 0;
                int nKursor = nMin;
                KustutaElement(ref nElemendiLoendur, ref nKursor);
                // nKursor becomes -1 only when an element was actually removed. A VELENTER at nMin
                // leaves it unchanged, and the loop simply moves on.
                if (nKursor == -1)
                {
                    bMärk = true;
                    // Murd, sulg jms viis kaasa ka oma osad
                    ValmistaEtteValem(false);
                    // Advances i past the extra entries removed along with a composite. For
                    // example, a composite indexed with two children drops the count by 3, so i
                    // grows by 2 here plus 1 from the loop, stepping past all 3 selected entries.
                    i += nKokku - m_arrINDEKSELEMENT.Count - 1;
                    nKokku = m_arrINDEKSELEMENT.Count;
                }
            }
            if (bMärk)
            {
                // Sizes are recomputed after all removals, since each VELENTER is measured with a
                // flag based on the top-level count, which may have changed. The cursor then
                // returns to where the selection began, clamped to the last index when the range
                // ran to the end.
                ValmistaEtteValem(true);
                m_nKursor = nMin;
                if (m_nKursor > m_arrINDEKSELEMENT.Count - 1)
                {
                    m_nKursor = m_arrINDEKSELEMENT.Count - 1;
                }
                m_nShiftKursor = m_nKursor;
                Värskenda(false, false);
                return true;
            }
            return false;
        }
        /// <summary>
        /// bShiftSees keeps the anchor for keyboard selection, and bBlokeeriKursor keeps it for
        /// mouse actions and formatting; the selection collapses to the cursor only when both are
        /// false. The index must be non-empty and both cursors within it, because the element at
        /// the selection start is read unconditionally and reported to the owner.
        /// </summary>
        public void Värskenda(bool bShiftSees, bool bBlokeeriKursor, bool bSuurenda = true)
        {
            if (!bShiftSees && !bBlokeeriKursor)
            {
                m_nShiftKursor = m_nKursor;
            }
            if (bSuurenda)
            {
                Size cSuurus = new Size(4, 4);
                for (int i = 0; i < m_arrINDEKSELEMENT.Count; i++)
                {
                    INDEKSELEMENT cINDEKSELEMENT = m_arrINDEKSELEMENT[i];
                    if (cSuurus.Width < cINDEKSELEMENT.m_rElement.Right)
                    {
                        cSuurus.Width = cINDEKSELEMENT.m_rElement.Right;
                    }
                    if (cSuurus.Height < cINDEKSELEMENT.m_rElement.Bottom)
                    {
                        cSuurus.Height = cINDEKSELEMENT.m_rElement.Bottom;
                    }
                }
                cSuurus.Width += 4;
                cSuurus.Height += 4;
            }
            int nMin = m_nKursor < m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            VELEMENT cElement = m_arrINDEKSELEMENT[nMin].m_Element;
            if (cElement != null)
            {
                m_cDokÜmbris.ValemRibaMuutus(cElement);
            }
            // Draws into the buffer and then copies it to the control through a temporary
            // Graphics, so the screen updates immediately without waiting for a Paint event.
            Joonista(m_gGraafika);
            Graphics g = CreateGraphics();
            g.DrawImage(m_bmGraafika, new Point(0, 0));
            g.Dispose();
            // The owner's frame refreshes its menu state after every redraw.
            m_cDokÜmbris.m_cRaam.VõimetusMenüü(null, m_cDokÜmbris.m_MÕÕTÜHIK, m_cDokÜmbris.m_VAADE);
        }
        /// <summary>
        /// Focus is taken first so that keystrokes after a click come here. The loop does not stop
        /// at the first hit, so where rectangles overlap the last matching index wins, and
        /// Värskenda runs once per hit.
        /// </summary>
        private void ValemiBoks_MouseDown(object sender, MouseEventArgs e)
        {
            Focus();
            if (e.Button == MouseButtons.Left)
            {
                for (int i = 0; i < m_arrINDEKSELEMENT.Count; i++)
                {
                    Rectangle cRect = m_arrINDEKSELEMENT[i].m_rElement;
                    if (cRect.Contains(e.Location))
                    {
                        m_nKursor = i;
                        // The anchor is kept only when Shift is the sole modifier held, which
                        // gives Shift+click selection; Ctrl+Shift+click resets it.
                        if (ModifierKeys != Keys.Shift)
                        {
                            m_nShiftKursor = m_nKursor;
                        }
                        Värskenda(false, true);
                    }
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A right-click inside the current range, with its end index included, keeps the
                // selection so the context menu acts on it. A right-click outside moves the cursor
                // there and clears the selection.
                for (int i = 0; i < m_arrINDEKSELEMENT.Count; i++)
                {
                    Rectangle cRect = m_arrINDEKSELEMENT[i].m_rElement;
                    if (cRect.Contains(e.Location))
                    {
                        int nMin = m_nKursor < m_nShiftKursor ? m_nKursor : m_nShiftKursor;
                        int nMax = m_nKursor > m_nShiftKursor ? m_nKursor : m_nShiftKursor;
                        if (i < nMin || i > nMax)
                        {
                            m_nKursor = i;
                            m_nShiftKursor = m_nKursor;
                            Värskenda(false, true);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// ArvutaMaksTasand assigns nesting levels and reports the deepest one. JoondaSuurenda then
        /// runs once per level, from that depth down to 0, so deeper passes set sizes and positions
        /// before shallower ones read them. IndekseeriReastaElemendid records every element with a
        /// 4 pixel margin. Passing true also remeasures the leaf elements, which is needed after
        /// font or scale changes.
        /// </summary>
        public void ValmistaEtteValem(bool bArvutaSuurus)
        {
            // Cleared first because IndekseeriReastaElemendid only appends.
            m_arrINDEKSELEMENT.Clear();
            int nTasand = 0;
            ArvutaMaksTasand(ref nTasand);
            for (int i = nTasand; i >= 0; i--)
            {
                JoondaSuurenda(i, m_nSuum, bArvutaSuurus);
            }
            Point ptNihe = new Point(4, 4);
            IndekseeriReastaElemendid(ref m_arrINDEKSELEMENT, ptNihe);
        }
        /// <summary>
        /// Paint draws straight onto e.Graphics rather than copying the buffer.
        /// </summary>
        private void ValemiBoks_Paint(object sender, PaintEventArgs e)
        {
            Joonista(e.Graphics);
        }
        /// <summary>
        /// Fills the background, draws each index entry through its own Joonista, then draws the
        /// caret. Leaf element types receive the selection flag for highlighting; the composite
        /// types are called without it.
        /// </summary>
        void Joonista(Graphics g)
        {
            g.FillRectangle(SystemBrushes.Control, ClientRectangle);
            int nMin = m_nKursor < m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            int nMax = m_nKursor > m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            for (int i = 0; i < m_arrINDEKSELEMENT.Count; i++)
            {
                INDEKSELEMENT cINDEKSELEMENT = m_arrINDEKSELEMENT[i];
                bool bVali2 = false;
                // The test is half-open: with anchor 2 and cursor 5, entries 2, 3 and 4 are
                // highlighted and the caret sits at entry 5.
                if (i >= nMin && i < nMax)
                {
                    bVali2 = true;
                }
                if (cINDEKSELEMENT.m_Element.GetType() == typeof(VELMÄRK))
                {
                    (cINDEKSELEMENT.m_Element as VELMÄRK).Joonista(g, bVali2, m_nSuum, new Point(0, 0));
                }
                else if (cINDEKSELEMENT.m_Element.GetType() == typeof(VELENTER))
                {
                    (cINDEKSELEMENT.m_Element as VELENTER).Joonista(g, bVali2, new Point(0, 0));
                }
                else if (cINDEKSELEMENT.m_Element.GetType() == typeof(VelMURD))
                {
                    (cINDEKSELEMENT.m_Element as VelMURD).Joonista(g, m_nSuum, new Point(0, 0));
                }
                else if (cINDEKSELEMENT.m_Element.GetType() == typeof(VelJUUR))
                {
                    (cINDEKSELEMENT.m_Element as VelJUUR).Joonista(g, m_nSuum, new Point(0, 0));
                }
                else if (cINDEKSELEMENT.m_Element.GetType() == typeof(VelRUUTJUUR))
                {
                    (cINDEKSELEMENT.m_Element as VelRUUTJUUR).Joonista(g, m_nSuum, new Point(0, 0));
                }
                else if (cINDEKSELEMENT.m_Element.GetType() == typeof(VelSULG))
                {
                    (cINDEKSELEMENT.m_Element as VelSULG).Joonista(g, m_nSuum, new Point(0, 0));
                }
                else if (cINDEKSELEMENT.m_Element.GetType() == typeof(VELTEHTEMÄRK))
                {
                    (cINDEKSELEMENT.m_Element as VELTEHTEMÄRK).Joonista(g, bVali2, m_nSuum, new Point(0, 0));
                }
                // The caret is two adjacent one-pixel vertical lines at the left edge of the
                // cursor entry, so it is 2 pixels wide and as tall as that entry.
                if (i == m_nKursor)
                {
                    using (Pen cKursor = new Pen(Color.FromArgb(32, 32, 32)))
                    {
                        g.DrawLine(cKursor, new Point(cINDEKSELEMENT.m_rElement.Left, cINDEKSELEMENT.m_rElement.Top),
                            new Point(cINDEKSELEMENT.m_rElement.Left, cINDEKSELEMENT.m_rElement.Bottom));
                        g.DrawLine(cKursor, new Point(cINDEKSELEMENT.m_rElement.Left + 1, cINDEKSELEMENT.m_rElement.Top),
                            new Point(cINDEKSELEMENT.m_rElement.Left + 1, cINDEKSELEMENT.m_rElement.Bottom));
                    }
                }
            }
        }
        /// <summary>
        /// Appends each top-level element, followed by whatever its composite method appends. This
        /// gives the pre-order that the counter walks in LisaElement and KustutaElement follow.
        /// ptNihe is added to m_ptPos in place, so this must follow a JoondaSuurenda pass that set
        /// fresh positions, or the offset would accumulate.
        /// </summary>
        void IndekseeriReastaElemendid(ref List<INDEKSELEMENT> arrINDEKSELEMENT, Point ptNihe)
        {
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT cElement = m_arrELEMENT1[i];
                cElement.m_ptPos.Offset(ptNihe);
                INDEKSELEMENT cINDEKSELEMENT = new INDEKSELEMENT();
                cINDEKSELEMENT.m_Element = cElement;
                cINDEKSELEMENT.m_rElement = new Rectangle(cElement.m_ptPos, cElement.m_cSuurus);
                arrINDEKSELEMENT.Add(cINDEKSELEMENT);

                if (cElement.GetType() == typeof(VelASTE))
                {
                    (cElement as VelASTE).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
                }
                else if (cElement.GetType() == typeof(VelJUUR))
                {
                    (cElement as VelJUUR).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
                }
                else if (cElement.GetType() == typeof(VelMURD))
                {
                    (cElement as VelMURD).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
                }
                else if (cElement.GetType() == typeof(VelRUUTJUUR))
                {
                    (cElement as VelRUUTJUUR).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
                }
                else if (cElement.GetType() == typeof(VelSULG))
                {
                    (cElement as VelSULG).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
                }
            }
        }
        /// <summary>
        /// Walks the top level, counting entries in index order. When the counter equals the
        /// target, it inserts before the element at i and sets the target to -1 so no later step
        /// matches. A composite counts one step for itself, and its method then continues the count
        /// through its children and may insert inside. A target beyond every entry inserts nothing.
        /// </summary>
        void LisaElement(ref int nElemendiLoendur, ref int nKursor, VELEMENT UusElement)
        {
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT cElement = m_arrELEMENT1[i];
                // Example: with a top level of a, a fraction and b, and target 1, a counts as 0.
                // At i = 1 the counter is 1, so the new element goes in before the fraction, at
                // the top level.
                if (nElemendiLoendur == nKursor)
                {
                    m_arrELEMENT1.Insert(i, UusElement);
                    nKursor = -1;
                }
                if (cElement.GetType() == typeof(VelASTE))
                {
                    nElemendiLoendur++;
                    (cElement as VelASTE).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement);
                }
                else if (cElement.GetType() == typeof(VelJUUR))
                {
                    nElemendiLoendur++;
                    (cElement as VelJUUR).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement);
                }
                else if (cElement.GetType() == typeof(VelMURD))
                {
                    nElemendiLoendur++;
                    (cElement as VelMURD).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement);
                }
                else if (cElement.GetType() == typeof(VelRUUTJUUR))
                {
                    nElemendiLoendur++;
                    (cElement as VelRUUTJUUR).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement);
                }
                else if (cElement.GetType() == typeof(VelSULG))
                {
                    nElemendiLoendur++;
                    (cElement as VelSULG).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement);
                }
                else
                {
                    // Leaf elements take one counter step and have no children to search.
                    nElemendiLoendur++;
                }
            }
        }
        /// <summary>
        /// The first loop always recurses into composites, and remeasures leaf elements only when
        /// bArvutaSuurus is set. The rest positions the top-level elements whose level equals
        /// nTasand. Since ArvutaMaksTasand gives all of them level 1, that part does work only in
        /// the pass for level 1.
        /// </summary>
        void JoondaSuurenda(int nTasand, int nSuum, bool bArvutaSuurus)
        {
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT cElement = m_arrELEMENT1[i];
                // A VELENTER is measured with a flag that is false only when it is the sole
                // top-level element.
                if (bArvutaSuurus && cElement.GetType() == typeof(VELENTER))
                {
                    (cElement as VELENTER).ArvutaSuurus(nSuum, m_arrELEMENT1.Count != 1);
                }
                else if (bArvutaSuurus && cElement.GetType() == typeof(VELMÄRK))
                {
                    (cElement as VELMÄRK).ArvutaSuurus(nSuum);
                }
                else if (bArvutaSuurus && cElement.GetType() == typeof(VELTEHTEMÄRK))
                {
                    (cElement as VELTEHTEMÄRK).ArvutaSuurus(nSuum);
                }
                else if (cElement.GetType() == typeof(VelASTE))
                {
                    (cElement as VelASTE).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
                }
                else if (cElement.GetType() == typeof(VelJUUR))
                {
                    (cElement as VelJUUR).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
                }
                else if (cElement.GetType() == typeof(VelMURD))
                {
                    (cElement as VelMURD).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
                }
                else if (cElement.GetType() == typeof(VelRUUTJUUR))
                {
                    (cElement as VelRUUTJUUR).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
                }
                else if (cElement.GetType() == typeof(VelSULG))
                {
                    (cElement as VelSULG).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
                }
            }
            // bMärk records whether any element had this level, and guards the update of
            // m_cSuurus.
            bool bMärk = false;
            int nKõrgus = 0;
            int nLaius = 0;
            // Wrapping takes two passes: first the element indices are split into rows, then each
            // row is baseline-aligned and stacked below the one before.
            if (m_bMurraRead)
            {
                List<REAALAD> arrREAALAD = new List<REAALAD>();
                int nReaAlgus = 0;
                int nReaLaius = 0;
                Point ptNihe = new Point(4, 4);
                for (int i = 0; i < m_arrELEMENT1.Count; i++)
                {
                    VELEMENT cElement = m_arrELEMENT1[i];
                    if (cElement.m_nTasand == nTasand)
                    {
                        if (cElement.GetType() == typeof(VELENTER))
                        {
                            (cElement as VELENTER).ArvutaSuurus(nSuum, m_arrELEMENT1.Count != 1);
                        }
                        // A row's first element never triggers a break, so an element wider than
                        // the control still gets a row of its own.
                        if (i > nReaAlgus)
                        {
                            // Breaks when this element would push the row, plus the 4 pixel margin
                            // on each side, past the client width. Example: with client width 100
                            // and widths of 30 each, the third gives 60 + 30 + 8 = 98 and fits,
                            // while a fourth gives 90 + 30 + 8 = 128 and starts a new row.
                            if (nReaLaius + cElement.m_cSuurus.Width + 2 * ptNihe.X > this.ClientSize.Width)
                            {
                                REAALAD cREAALAD = new REAALAD();
                                cREAALAD.m_n1 = nReaAlgus;
                                cREAALAD.m_n2 = i - 1;
                                arrREAALAD.Add(cREAALAD);
                                nReaAlgus = i;
                                nReaLaius = 0;
                            }
                        }
                        nReaLaius += cElement.m_cSuurus.Width;
                    }
                }
                // The last row, from the last break to the end of the list, is always added. For
                // an empty list its range is 0 to -1, so no element is visited.
                REAALAD cREAALAD2 = new REAALAD();
                cREAALAD2.m_n1 = nReaAlgus;
                cREAALAD2.m_n2 = m_arrELEMENT1.Count - 1;
                arrREAALAD.Add(cREAALAD2);
                int nLaius2 = 0;
                for (int i = 0; i < arrREAALAD.Count; i++)
                {
                    REAALAD cREAALAD = arrREAALAD[i];
                    int nReaLaius2 = 0;
                    int nBaasjoon = 0;
                    int nKõrgus2 = 0;
                    // For each row, nBaasjoon becomes the largest m_nBaasJoon and nKõrgus2 the
                    // largest height below it, so the row height is their sum.
                    for (int j = cREAALAD.m_n1; j <= cREAALAD.m_n2; j++)
                    {
                        VELEMENT cElement = m_arrELEMENT1[j];
                        if (cElement.m_nTasand == nTasand)
                        {
                            if (cElement.GetType() == typeof(VELENTER))
                            {
                                (cElement as VELENTER).ArvutaSuurus(nSuum, m_arrELEMENT1.Count != 1);
                            }
                            nReaLaius2 += cElement.m_cSuurus.Width;
                            if (nBaasjoon < cElement.m_nBaasJoon)
                            {
                                nBaasjoon = cElement.m_nBaasJoon;
                            }
                            if (nKõrgus2 < cElement.m_cSuurus.Height - cElement.m_nBaasJoon)
                            {
                                nKõrgus2 = cElement.m_cSuurus.Height - cElement.m_nBaasJoon;
                            }
                            bMärk = true;
                        }
                    }
                    int nReakõrgus = nBaasjoon + nKõrgus2;
                    int nNihe = 0;
                    for (int j = cREAALAD.m_n1; j <= cREAALAD.m_n2; j++)
                    {
                        VELEMENT cElement = m_arrELEMENT1[j];
                        if (cElement.m_nTasand == nTasand)
                        {
                            // Each element's y lines its m_nBaasJoon up with the row's. Example: A
                            // with height 20 and m_nBaasJoon 15, and B with height 30 and 20, give
                            // nBaasjoon 20 and nKõrgus2 10, so the row is 30 high; A sits 5 below
                            // the row top and B at the top.
                            cElement.m_ptPos = new Point(nNihe, nKõrgus + nBaasjoon - cElement.m_nBaasJoon);
                            nNihe += cElement.m_cSuurus.Width;
                        }
                    }
                    if (nLaius2 < nReaLaius2)
                    {
                        nLaius2 = nReaLaius2;
                    }
                    // Rows are separated by 6 pixels at scale 100, scaled by m_nSuum with integer
                    // division.
                    nKõrgus += nReakõrgus + 6 * m_nSuum / 100;
                }
                nLaius = nLaius2;
            }
            else
            {
                // Without wrapping, every element of this level goes on a single row, aligned the
                // same way starting at y 0.
                int nReaLaius = 0;
                int nBaasjoon = 0;
                int nKõrgus2 = 0;
                for (int i = 0; i < m_arrELEMENT1.Count; i++)
                {
                    VELEMENT cElement = m_arrELEMENT1[i];
                    if (cElement.m_nTasand == nTasand)
                    {
                        if (cElement.GetType() == typeof(VELENTER))
                        {
                            (cElement as VELENTER).ArvutaSuurus(nSuum, m_arrELEMENT1.Count != 1);
                        }
                        nReaLaius += cElement.m_cSuurus.Width;
                        if (nBaasjoon < cElement.m_nBaasJoon)
                        {
                            nBaasjoon = cElement.m_nBaasJoon;
                        }
                        if (nKõrgus2 < cElement.m_cSuurus.Height - cElement.m_nBaasJoon)
                        {
                            nKõrgus2 = cElement.m_cSuurus.Height - cElement.m_nBaasJoon;
                        }
                        bMärk = true;
                    }
                }
                int nNihe = 0;
                for (int i = 0; i < m_arrELEMENT1.Count; i++)
                {
                    VELEMENT cElement = m_arrELEMENT1[i];
                    if (cElement.m_nTasand == nTasand)
                    {
                        cElement.m_ptPos = new Point(nNihe, nBaasjoon - cElement.m_nBaasJoon);
                        nNihe += cElement.m_cSuurus.Width;
                    }
                }
            }
            // m_nBaasJoon is half the total height by integer division, so a height of 45 gives
            // 22.
            if (bMärk)
            {
                m_cSuurus = new Size(nLaius, nKõrgus);
                m_nBaasJoon = nKõrgus / 2;
            }
        }
        /// <summary>
        /// Resets m_nTasand and gives every top-level element level 1, raising nTasand to the
        /// highest level seen; composites raise it further through their own method. nTasand is
        /// never lowered here, so callers start it at 0.
        /// </summary>
        void ArvutaMaksTasand(ref int nTasand)
        {
            m_nTasand = 0;
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT cElement = m_arrELEMENT1[i];
                cElement.m_nTasand = m_nTasand + 1;
                if (nTasand < cElement.m_nTasand)
                {
                    nTasand = cElement.m_nTasand;
                }
                if (cElement.GetType() == typeof(VelASTE))
                {
                    (cElement as VelASTE).ArvutaMaksTasand(ref nTasand);
                }
                else if (cElement.GetType() == typeof(VelJUUR))
                {
                    (cElement as VelJUUR).ArvutaMaksTasand(ref nTasand);
                }
                else if (cElement.GetType() == typeof(VelMURD))
                {
                    (cElement as VelMURD).ArvutaMaksTasand(ref nTasand);
                }
                else if (cElement.GetType() == typeof(VelRUUTJUUR))
                {
                    (cElement as VelRUUTJUUR).ArvutaMaksTasand(ref nTasand);
                }
                else if (cElement.GetType() == typeof(VelSULG))
                {
                    (cElement as VelSULG).ArvutaMaksTasand(ref nTasand);
                }
            }
        }
        /// <summary>
        /// Builds a separate list. Leaf elements are recreated with a cloned m_KIRI plus their
        /// character or operator type, and each composite appends its copy through its own
        /// TeeKoopia. Size and position are not set on the new leaf elements.
        /// </summary>
        public List<VELEMENT> TeeKoopia()
        {
            List<VELEMENT> arrELEMENT2 = new List<VELEMENT>();
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT cElement = m_arrELEMENT1[i];
                // A VELENTER carries over only its cloned m_KIRI.
                if (cElement.GetType() == typeof(VELENTER))
                {
                    VELENTER cENTER = new VELENTER();
                    cENTER.m_KIRI = cElement.m_KIRI.Klooni();
                    arrELEMENT2.Add(cENTER);
                }
                else if (cElement.GetType() == typeof(VELMÄRK))
                {
                    VELMÄRK cMÄRK = new VELMÄRK();
                    cMÄRK.m_KIRI = cElement.m_KIRI.Klooni();
                    cMÄRK.m_sMärk = (cElement as VELMÄRK).m_sMärk;
                    arrELEMENT2.Add(cMÄRK);
                }
                else if (cElement.GetType() == typeof(VELTEHTEMÄRK))
                {
                    VELTEHTEMÄRK cVELTEHTEMÄRK = new VELTEHTEMÄRK();
                    cVELTEHTEMÄRK.m_KIRI = cElement.m_KIRI.Klooni();
                    cVELTEHTEMÄRK.m_Tüüp = (cElement as VELTEHTEMÄRK).m_Tüüp;
                    arrELEMENT2.Add(cVELTEHTEMÄRK);
                }
                else if (cElement.GetType() == typeof(VelASTE))
                {
                    (cElement as VelASTE).TeeKoopia(ref arrELEMENT2);
                }
                else if (cElement.GetType() == typeof(VelJUUR))
                {
                    (cElement as VelJUUR).TeeKoopia(ref arrELEMENT2);
                }
                else if (cElement.GetType() == typeof(VelMURD))
                {
                    (cElement as VelMURD).TeeKoopia(ref arrELEMENT2);
                }
                else if (cElement.GetType() == typeof(VelRUUTJUUR))
                {
                    (cElement as VelRUUTJUUR).TeeKoopia(ref arrELEMENT2);
                }
                else if (cElement.GetType() == typeof(VelSULG))
                {
                    (cElement as VelSULG).TeeKoopia(ref arrELEMENT2);
                }
            }
            return arrELEMENT2;
        }
        /// <summary>
        /// Mirrors LisaElement: the entry whose counter equals the target is removed unless it is a
        /// VELENTER, and the target then becomes -1 so no later entry matches.
        /// </summary>
        void KustutaElement(ref int nElemendiLoendur, ref int nKursor)
        {
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT cElement = m_arrELEMENT1[i];
                // A targeted VELENTER is skipped, so this walk can never remove one.
                if (cElement.GetType() != typeof(VELENTER) && nElemendiLoendur == nKursor)
                {
                    m_arrELEMENT1.RemoveAt(i);
                    nKursor = -1;
                }
                if (cElement.GetType() == typeof(VelASTE))
                {
                    nElemendiLoendur++;
                    (cElement as VelASTE).KustutaElement(ref nElemendiLoendur, ref nKursor);
                }
                else if (cElement.GetType() == typeof(VelJUUR))
                {
                    nElemendiLoendur++;
                    (cElement as VelJUUR).KustutaElement(ref nElemendiLoendur, ref nKursor);
                }
                else if (cElement.GetType() == typeof(VelMURD))
                {
                    nElemendiLoendur++;
                    (cElement as VelMURD).KustutaElement(ref nElemendiLoendur, ref nKursor);
                }
                else if (cElement.GetType() == typeof(VelRUUTJUUR))
                {
                    nElemendiLoendur++;
                    (cElement as VelRUUTJUUR).KustutaElement(ref nElemendiLoendur, ref nKursor);
                }
                else if (cElement.GetType() == typeof(VelSULG))
                {
                    nElemendiLoendur++;
                    (cElement as VelSULG).KustutaElement(ref nElemendiLoendur, ref nKursor);
                }
                else
                {
                    nElemendiLoendur++;
                }
            }
        }
        /// <summary>
        /// Returns the element at the start of the selection, or at the cursor when nothing is
        /// selected; the index must not be empty.
        /// </summary>
        public VELEMENT TooValitudElement()
        {
            int nMin = m_nKursor < m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            return m_arrINDEKSELEMENT[nMin].m_Element;
        }
        /// <summary>
        /// Applies one formatting change to every element in the selection. m_oVäärtus must hold
        /// the type each case casts to, a VKIRI, int or bool, or the cast throws; KIRJATÜÜP takes
        /// any value through ToString. In the KIRI case each element gets its own clone. Sizes are
        /// recomputed afterwards, and the selection is kept.
        /// </summary>
        public void VormindaElement(element.EVORMINDA vorminda)
        {
            int nMin = m_nKursor < m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            int nMax = m_nKursor > m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            for (int i = 0; i < m_arrINDEKSELEMENT.Count; i++)
            {
                VELEMENT cElement = m_arrINDEKSELEMENT[i].m_Element;
                if (nMin <= i && nMax > i)
                {
                    switch (vorminda.m_TÜÜP)
                    {
                        case element.EVORMINDA.TÜÜP.KIRI:
                            cElement.m_KIRI = (vorminda.m_oVäärtus as VKIRI).Klooni();
                            break;
                        case element.EVORMINDA.TÜÜP.KIRJATÜÜP:
                            cElement.m_KIRI.m_strKirjatüüp = vorminda.m_oVäärtus.ToString();
                            break;
                        case element.EVORMINDA.TÜÜP.KIRJASUURUS:
                            cElement.m_KIRI.m_nSuurus = (int)vorminda.m_oVäärtus;
                            break;
                        case element.EVORMINDA.TÜÜP.PAKS:
                            cElement.m_KIRI.m_bPaks = (bool)vorminda.m_oVäärtus;
                            break;
                        case element.EVORMINDA.TÜÜP.KALDKIRI:
                            cElement.m_KIRI.m_bKaldkiri = (bool)vorminda.m_oVäärtus;
                            break;
                        case element.EVORMINDA.TÜÜP.ALLAJOONITUD:
                            cElement.m_KIRI.m_bAllaJoonitud = (bool)vorminda.m_oVäärtus;
                            break;
                        case element.EVORMINDA.TÜÜP.LÄBIJOONITUD:
                            cElement.m_KIRI.m_bLäbiJoonitud = (bool)vorminda.m_oVäärtus;
                            break;
                        case element.EVORMINDA.TÜÜP.KIRJAVÄRV:
                            cElement.m_KIRI.m_nKirjavärv = (int)vorminda.m_oVäärtus;
                            break;
                    }
                }
            }
            ValmistaEtteValem(true);
            Värskenda(false, true);
            // Focus is taken back so typing continues in the formula after the change.
            Focus();
        }
        /// <summary>
        /// Only VELMÄRK characters in the selection make up the clipboard text. Example: selecting
        /// a, + and b copies "ab" and deletes nothing, because + is a VELTEHTEMÄRK.
        /// </summary>
        public void LõikelaudLõika()
        {
            int nMin = m_nKursor < m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            int nMax = m_nKursor > m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            String strValem = "";
            // Lõikelauale läheb ainult tekst: murru, juure jms korral valikut ei kustutata
            bool bAinultMärgid = true;
            for (int i = 0; i < m_arrINDEKSELEMENT.Count; i++)
            {
                VELEMENT cElement = m_arrINDEKSELEMENT[i].m_Element;
                if (nMin <= i && nMax > i)
                {
                    if (cElement.GetType() == typeof(VELMÄRK))
                    {
                        strValem += (cElement as VELMÄRK).m_sMärk.ToString();
                    }
                    else
                    {
                        bAinultMärgid = false;
                    }
                }
            }
            // The clipboard is left untouched when the selection holds no VELMÄRK.
            if (strValem != "")
            {
                Clipboard.Clear();
                Clipboard.SetText(strValem);
                if (bAinultMärgid)
                    KustutaValitudElemendid();
            }
        }
        /// <summary>
        /// Collects the same text as cutting, without deleting; non-character elements are skipped
        /// silently.
        /// </summary>
        public void LõikelaudKopeeri()
        {
            int nMin = m_nKursor < m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            int nMax = m_nKursor > m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            String strValem = "";
            for (int i = 0; i < m_arrINDEKSELEMENT.Count; i++)
            {
                VELEMENT cElement = m_arrINDEKSELEMENT[i].m_Element;
                if (nMin <= i && nMax > i)
                {
                    if (cElement.GetType() == typeof(VELMÄRK))
                    {
                        strValem += (cElement as VELMÄRK).m_sMärk.ToString();
                    }
                }
            }
            if (strValem != "")
            {
                Clipboard.Clear();
                Clipboard.SetText(strValem);
            }
        }
        /// <summary>
        /// Pastes each character of the clipboard text as a VELMÄRK, so a pasted + does not become
        /// a VELTEHTEMÄRK. Unlike typed input, control characters such as line breaks are inserted
        /// too.
        /// </summary>
        public void KleebiLõikelauast()
        {
            if (Clipboard.ContainsText())
            {
                // Removing the selection can move m_nKursor to the selection start, which the
                // local copy then reads.
                KustutaValitudElemendid();
                int nKursor = m_nKursor;
                String strValem = Clipboard.GetText();
                for (int i = 0; i < strValem.Length; i++)
                {
                    VELMÄRK cElement = new VELMÄRK();
                    cElement.m_sMärk = strValem[i];
                    cElement.ArvutaSuurus(m_nSuum);
                    int nElemendiLoendur2 = 0;
                    int nKursor2 = nKursor;
                    // Each character goes one index further on. The tree walk finds positions by
                    // counting rather than through m_arrINDEKSELEMENT, so consecutive inserts work
                    // before the index is rebuilt once at the end.
                    LisaElement(ref nElemendiLoendur2, ref nKursor2, cElement);
                    nKursor++;
                }
                m_nKursor = nKursor;
                ValmistaEtteValem(false);
                Värskenda(false, false);
            }
        }
        /// <summary>
        /// True when the selection holds at least one VELMÄRK. This enables Cut even when other
        /// selected elements will keep the cut from deleting anything.
        /// </summary>
        public bool OnLõika()
        {
            int nMin = m_nKursor < m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            int nMax = m_nKursor > m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            String strValem = "";
            for (int i = 0; i < m_arrINDEKSELEMENT.Count; i++)
            {
                VELEMENT cElement = m_arrINDEKSELEMENT[i].m_Element;
                if (nMin <= i && nMax > i)
                {
                    if (cElement.GetType() == typeof(VELMÄRK))
                    {
                        strValem += (cElement as VELMÄRK).m_sMärk.ToString();
                    }
                }
            }
            if (strValem != "")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same test as OnLõika, used to enable Copy.
        /// </summary>
        public bool OnKopeeri()
        {
            int nMin = m_nKursor < m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            int nMax = m_nKursor > m_nShiftKursor ? m_nKursor : m_nShiftKursor;
            String strValem = "";
            for (int i = 0; i < m_arrINDEKSELEMENT.Count; i++)
            {
                VELEMENT cElement = m_arrINDEKSELEMENT[i].m_Element;
                if (nMin <= i && nMax > i)
                {
                    if (cElement.GetType() == typeof(VELMÄRK))
                    {
                        strValem += (cElement as VELMÄRK).m_sMärk.ToString();
                    }
                }
            }
            if (strValem != "")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Paste is enabled whenever the clipboard holds text, regardless of the selection.
        /// </summary>
        public bool OnKleebi()
        {
            if (Clipboard.ContainsText())
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// The font family is set on the new element before ArvutaSuurus, so it is measured in that
        /// font. Focus is then taken so typing continues here.
        /// </summary>
        public void LisaSümbol(String strKirjatüüp, char sMärk)
        {
            KustutaValitudElemendid();
            VELMÄRK cElement = new VELMÄRK();
            cElement.m_sMärk = sMärk;
            cElement.m_KIRI.m_strKirjatüüp = strKirjatüüp;
            cElement.ArvutaSuurus(m_nSuum);
            int nElemendiLoendur = 0;
            int nKursor = m_nKursor;
            LisaElement(ref nElemendiLoendur, ref nKursor, cElement);
            m_nKursor++;
            ValmistaEtteValem(false);
            Värskenda(false, false);
            Focus();
        }
        public void VormindaKiri()
        {
        }
        /// <summary>
        /// Sets the anchor to 0 and the cursor to the last entry. Because the selection is
        /// half-open, that last entry stays unselected and holds the caret.
        /// </summary>
        void ValiKõik()
        {
            m_nShiftKursor = 0;
            m_nKursor = m_arrINDEKSELEMENT.Count - 1;
            Värskenda(true, true, false);
        }

    }
}
