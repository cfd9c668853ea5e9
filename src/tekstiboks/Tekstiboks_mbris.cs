/*
 * An editable text control owned by DokÜmbris. It keeps the text as paragraphs of character, tab
 * and paragraph-mark elements and lays them out into rows, and it turns keys, mouse actions,
 * clipboard use and formatting requests into edits of that text. Caret and selection are flat
 * element indices counted across all paragraphs. Walking the rows must give the same count, so
 * edits change m_arrPARAGRAAF first and are followed by ReastaRead or ReastaElemendid before
 * indices are used again. Changes end in Värskenda, which reports the element at the selection
 * start to DokÜmbris, repaints through an off-screen bitmap and asks the main window to set its
 * menus.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using PDF_Builder.element;
using PDF_Builder.dokboks;   // DokÜmbris


namespace PDF_Builder.tekstiboks
{
	/// <summary>
	/// Summary description for TekstiboksÜmbris.
	/// </summary>
	public class TekstiboksÜmbris : Control
	{
		/// <summary>
		/// The caret stands before this element. It is kept from 0 to TooMaksKursor() - 1, so the
		/// final paragraph mark is the furthest the caret can go.
		/// </summary>
		public int			m_nKursor;                     // Kursori positsioon tekstis; string start at index = 0;
		/// <summary>
		/// Selection anchor. The selection is the half-open range from the smaller of this and
		/// m_nKursor up to the larger, and equal values mean no selection. Example: anchor 2 and
		/// caret 5 select elements 2, 3 and 4, not 5.
		/// </summary>
		int                 m_nShiftKursor;                // Shifti all deselecteeritud kursori poos (selekteerimist algatades)
		/// <summary>
		/// Toggled by the Insert key. When it is set, LisaMärk rewrites the character at the caret
		/// instead of inserting a new one before it.
		/// </summary>
		bool				m_bInsertSees;                 // Insert key state

		/// <summary>
		/// Paragraphs made in this file end with a BELENTER. LooEnter starts the text that way,
		/// Return and pasted line breaks add a fresh mark to the first half of a split, and
		/// KustutaElement removes a mark only by joining the next paragraph on.
		/// </summary>
		public List<BPARAGRAAF>	m_arrPARAGRAAF;               // Sisukate loend
		/// <summary>
		/// Rows come from BPARAGRAAF.ReastaRead and each points back to its paragraph. Reading the
		/// rows' elements in order must give the same sequence as reading the paragraphs, because
		/// flat indices are counted both ways.
		/// </summary>
		public List<BRIDA>		m_arrRIDA;                    // Ridade loend

		/// <summary>
		/// Zoom in percent. It is passed to every ArvutaSuurus and TooKiri call here and starts at
		/// 100.
		/// </summary>
		public int				m_nSuum;                    // Zoomimise suurendusvalem

		/// <summary>
		/// Blank margin in pixels around the text. Rows start at this offset, and TooAknaLaius
		/// takes it off both sides.
		/// </summary>
		Size				m_cServ;                  // Tühi piiripik

		/// <summary>
		/// Värskenda draws here before copying the picture to the screen, and Küljenda replaces the
		/// bitmap with one the size of the client area.
		/// </summary>
		Bitmap			m_bmGraafika;             // Puhver mälust kuvada stsr
		/// <summary>
		/// A Graphics object is bound to one image, so this is disposed and created again each time
		/// m_bmGraafika is replaced.
		/// </summary>
		Graphics		m_gGraafika;              // Puhver mälust kuvada stsr

		/// <summary>
		/// Receives the element at the selection start from Värskenda, and its m_cRaam gets the
		/// menu refresh.
		/// </summary>
		DokÜmbris	m_cDokÜmbris;            // Vanemobjekt raamistik

		/// <summary>
		/// Konstruktor // ühekaupa
		/// </summary>
		public TekstiboksÜmbris(DokÜmbris cDokÜmbris)
		{
            m_cDokÜmbris = cDokÜmbris;

            // A 1x1 bitmap, so m_gGraafika is usable before the first Layout event sizes the
            // buffer to the control.
            m_bmGraafika = new Bitmap(1, 1);
            m_gGraafika = Graphics.FromImage(m_bmGraafika);

            m_nKursor = 0;
            m_nShiftKursor = 0;
            m_bInsertSees = false;

            m_arrPARAGRAAF = new List<BPARAGRAAF>();
            m_arrRIDA = new List<BRIDA>();

            m_nSuum = 100;

            // A 4 pixel margin on every side.
            m_cServ = new Size(4, 4);
            // The text starts as one paragraph holding only a mark. Index 0 therefore exists, and
            // Joonista can read the first row's first element.
            LooEnter();

            // Layout and Resize both lead to Küljenda, which resizes the buffer and rewraps the
            // text at the new width.
            Layout += new LayoutEventHandler(TekstiboksÜmbris_Layout);
            Resize += new EventHandler(TekstiboksÜmbris_Resize);
            KeyPress += new KeyPressEventHandler(TekstiboksÜmbris_KeyPress);
            KeyDown += new KeyEventHandler(TekstiboksÜmbris_KeyDown);
            GotFocus += new EventHandler(TekstiboksÜmbris_GotFocus);
            LostFocus += new EventHandler(TekstiboksÜmbris_LostFocus);
            MouseDown += new MouseEventHandler(TekstiboksÜmbris_MouseDown);
            MouseUp += new MouseEventHandler(TekstiboksÜmbris_MouseUp);
            MouseMove += new MouseEventHandler(TekstiboksÜmbris_MouseMove);
            MouseDoubleClick += new MouseEventHandler(TekstiboksÜmbris_MouseDoubleClick);
            Paint += new PaintEventHandler(TekstiboksÜmbris_Paint);
        }

        private void TekstiboksÜmbris_Paint(object sender, PaintEventArgs e)
        {
            // Paints straight onto the surface given by the event, while Värskenda draws into the
            // buffer and copies it.
            Joonista(e.Graphics);
        }


        private void TekstiboksÜmbris_MouseDoubleClick(
            object sender,
            MouseEventArgs e
        )
        {
            // The second MouseDown of a double click has already collapsed the selection at the
            // clicked element, so TooValitudIndeksid returns the word around it. The anchor goes
            // to the start of the word and the caret to its end, and Värskenda is told to keep
            // that anchor.
            if (e.Button == MouseButtons.Left)
            {
                int g, n;
                TooValitudIndeksid(out g, out n);
                m_nShiftKursor = g;
                m_nKursor = n;
                Värskenda(true, true, false);
            }
        }

        private void TekstiboksÜmbris_MouseMove(
            object sender,
            MouseEventArgs e
        )
        {
            // While the left button is held, the caret follows the pointer and the anchor from
            // MouseDown stays, which stretches the selection. The Capture taken in MouseDown keeps
            // these events coming when the pointer leaves the control.
            if (e.Button == MouseButtons.Left)
            {
                int n = TooKursorPunktist(e.Location);
                m_nKursor = n;
                Värskenda(true, true, false);
            }
        }

        private void TekstiboksÜmbris_MouseUp(
            object sender,
            MouseEventArgs e
        )
        {
            // Frees the mouse capture taken in MouseDown, whichever button is released.
            Capture = false;
            if (e.Button == MouseButtons.Right)
            {
                // The menu is built anew on each right click, so its enabled items match the
                // selection and the clipboard at that moment.
                ContextMenuStrip cm = new ContextMenuStrip();

                // Lõika
                ToolStripMenuItem cmi_Lõika = new ToolStripMenuItem("&Lõika");
                cmi_Lõika.Enabled = OnLõika();
                cmi_Lõika.Click += new EventHandler(RediLõikaÜksus_Click);
                cm.Items.Add(cmi_Lõika);

                // Kopeeri
                ToolStripMenuItem cmi_Kopeeri = new ToolStripMenuItem("&Kopeeri");
                cmi_Kopeeri.Enabled = OnKopeeri();
                cmi_Kopeeri.Click += new EventHandler(RediKopeeriÜksus_Click);
                cm.Items.Add(cmi_Kopeeri);

                // Kleebi
                ToolStripMenuItem cmi_Kleebi = new ToolStripMenuItem("Kl&eebi");
                cmi_Kleebi.Enabled = OnKleebi();
                cmi_Kleebi.Click += new EventHandler(RediKleebiÜksus_Click);
                cm.Items.Add(cmi_Kleebi);

                cm.Items.Add(new ToolStripSeparator());

                // Kustuta
                ToolStripMenuItem cmi_Kustuta = new ToolStripMenuItem("K&ustuta");
                cmi_Kustuta.Click += new EventHandler(RediKustutaÜksus_Click);
                cm.Items.Add(cmi_Kustuta);

                cm.Items.Add(new ToolStripSeparator());

                // Vali kõik
                ToolStripMenuItem cmi_ValiKõik = new ToolStripMenuItem("&Vali kõik");
                cmi_ValiKõik.Click += new EventHandler(RediValiKõikÜksus_Click);
                cm.Items.Add(cmi_ValiKõik);

                // Shown at the click point, in this control's coordinates.
                cm.Show(this, e.Location);
            }
        }

        private void RediValiKõikÜksus_Click(object sender, EventArgs e)
        {
            ValiKõik();
        }

        private void RediKustutaÜksus_Click(object sender, EventArgs e)
        {
            Kustuta();
        }

        private void RediKleebiÜksus_Click(object sender, EventArgs e)
        {
            KleebiLõikelauast();
        }

        private void RediKopeeriÜksus_Click(object sender, EventArgs e)
        {
            KopeeriLõikelauda();
        }

        private void RediLõikaÜksus_Click(object sender, EventArgs e)
        {
            LõikelaudLõika();
        }

        // Mouse key stuff - - - - - - - //

        private void TekstiboksÜmbris_MouseDown(
            object sender,
            MouseEventArgs e
        )
        {
            // Takes focus first, because Joonista draws the caret only on a focused control.
            // Capture keeps the moves of a drag coming in.
            Focus();
            Capture = true;
            if (e.Button == MouseButtons.Left)
            {
                int n = TooKursorPunktist(e.Location);
                m_nKursor = n;
                // Only Shift on its own keeps the old anchor and stretches the selection to the
                // click. With no modifier, or with Ctrl added, the anchor moves to the clicked
                // element.
                if (ModifierKeys != Keys.Shift)
                {
                    m_nShiftKursor = m_nKursor;
                }
                // The blocking flag stops Värskenda from moving the anchor that was just set here.
                Värskenda(true, true, false);
            }
            // Paremaklikiga liikumine vaid, kui sihtpunktis puudub selektsioon
            else if (e.Button == MouseButtons.Right)
            {
                // Both ends count as inside here. A right click inside the selection, or exactly
                // at its end, keeps the selection for the context menu.
                int n1 = (m_nKursor < m_nShiftKursor) ? m_nKursor : m_nShiftKursor;
                int n2 = (m_nKursor > m_nShiftKursor) ? m_nKursor : m_nShiftKursor;
                int n = TooKursorPunktist(e.Location);
                if (n < n1 || n > n2)
                {
                    m_nKursor = n;
                    m_nShiftKursor = m_nKursor;
                    Värskenda(true, false, false);
                }
            }
        }

        private void TekstiboksÜmbris_LostFocus(
            object sender,
            EventArgs e
        )
        {
            // Redraws without moving the anchor, so the caret, which is drawn only with focus,
            // disappears.
            Värskenda(false, true, false);
        }

        private void TekstiboksÜmbris_GotFocus(
            object sender,
            EventArgs e
        )
        {
            // Redraws so the caret appears now that the control has focus.
            Värskenda(false, true, false);
        }

        private void TekstiboksÜmbris_KeyDown(
            object sender,
            KeyEventArgs e
        )
        {
            KlahvAlla(e.KeyCode, e.Shift, e.Control);
        }

        /// <summary>
        /// Käsitleb tekstimärke
        /// </summary>
        private void TekstiboksÜmbris_KeyPress(
            object sender,
            KeyPressEventArgs e
        )
        {
            // KeyDown runs first. LisaMärk ignores characters below space, such as those of Back,
            // Tab, Return and Escape, because KlahvAlla handles those keys.
            LisaMärk(e.KeyChar);
        }

        private void TekstiboksÜmbris_Resize(object sender, EventArgs e)
        {
            Küljenda();
        }

        private void TekstiboksÜmbris_Layout(object sender, LayoutEventArgs e)
        {
            Küljenda();
        }

        // Operaatorid - - - - - - - //

        /// <summary>
        /// Modifitseerib puhvri suurust raami muutmisel
        /// </summary>
        private void Küljenda()
        {
            // Skipped while width or height is zero, for example when the window is minimized,
            // because a Bitmap cannot be made with a zero side.
            Size sAkenasuurus = ClientSize;
            if (sAkenasuurus.Width > 0 && sAkenasuurus.Height > 0)
            {
                // The old bitmap and its Graphics are disposed before being replaced, so repeated
                // resizing does not pile up images.
                m_bmGraafika.Dispose();
                m_bmGraafika = new Bitmap(sAkenasuurus.Width, sAkenasuurus.Height);
                m_gGraafika.Dispose();
                m_gGraafika = Graphics.FromImage(m_bmGraafika);

                // Rows are rebuilt before drawing, because wrapping depends on TooAknaLaius and
                // the width has just changed.
                ReastaElemendid();

                Värskenda(false, true, false);
            }
        }

        /// <summary>
        /// Loob ühe enteriga dokumendi
        /// </summary>
        private void LooEnter()
        {

            // The mark is sized at the current zoom before layout places it.
            BELENTER cEnter = new BELENTER();
            cEnter.ArvutaSuurus(m_nSuum);

            BPARAGRAAF cParagraaf = new BPARAGRAAF();
            cParagraaf.m_arrELEMENT.Add(cEnter);
            m_arrPARAGRAAF.Add(cParagraaf);

            // The first row is made by hand, pointing at the paragraph and holding the mark,
            // before ReastaRead runs on it.
            BRIDA cRida = new BRIDA();
            cRida.m_PARAGRAAF = cParagraaf;
            cRida.m_arrELEMENT.Add(cEnter);
            m_arrRIDA.Add(cRida);

            // Width 0 is passed because the control has no size yet. Küljenda lays the text out
            // again at the real width once Layout or Resize arrives.
            cParagraaf.ReastaRead(m_arrRIDA, 0);
        }


        /// <summary>
        /// Töötleb klahvivajutused
        /// </summary>
        private void KlahvAlla(
            Keys Klahv,
            bool bShiftAll,
            bool bCtrlAll
        )
        {
            // Branches that move the caret end in Värskenda with bShiftAll. With Shift held the
            // anchor stays, so the selection grows instead of collapsing.
            switch (Klahv)
            {
                case Keys.Back:
                    // A selection is deleted first. Otherwise the caret steps left and deletes
                    // that element. At the start of a paragraph that element is the previous
                    // paragraph's mark, so the two paragraphs are joined.
                    if (KustutaValitudElemendid() == false)
                    {
                        if (m_nKursor > 0)
                        {
                            m_nKursor--;
                            KustutaElement(m_nKursor);
                            // The whole text is laid out again, because a join removes the rows of
                            // the paragraph that was merged in.
                            ReastaElemendid();
                            m_nShiftKursor = m_nKursor;
                            Värskenda(true, false, false);
                        }
                    }
                    break;

                case Keys.Tab:
                    LisaTab();
                    break;

                case Keys.Escape:
                    // Drops the selection by moving the anchor onto the caret.
                    m_nShiftKursor = m_nKursor;
                    Värskenda(false, false, false);
                    break;

                case Keys.Prior:
                    {
                        // Page Up adds row heights upwards from the caret's row until they pass
                        // TooAknaKõrgus, and n ends on the row where that happened, or on row 0.
                        // Example: with rows 20 px high, a height of 92 and the caret on row 10,
                        // rows 10 down to 6 sum to 100, so n is 6.
                        int n0 = TooValitudElemendiRida();
                        int n = 0;
                        int n2 = 0;
                        int n3 = 0;
                        for (n3 = n0; n3 >= 0; n3--)
                        {
                            n2 += m_arrRIDA[n3].m_nKõrgus;
                            n = n3;
                            if (n2 > TooAknaKõrgus())
                            {
                                break;
                            }
                        }

                        // The horizontal position to keep comes from the element at the selection
                        // start, which is the caret's element when nothing is selected.
                        BELEMENT cHeadElement = TooValitudElement();

                        // From the first row the caret goes to the very start of the text.
                        if (n0 == 0)
                        {
                            m_nKursor = 0;
                            Värskenda(true, false, bShiftAll);
                        }
                        else
                        {
                            // Leiame nihutamise indeks
                            int n1 = 0;
                            // n11 counts flat indices over all rows, but only row n is searched.
                            // An element whose span contains x wins at once. Otherwise the last
                            // element starting at or left of x is kept. Example: x = 25 on a row
                            // whose elements start at 0 and 8, each 8 wide, gives the second
                            // element, the end of that row.
                            int n11 = 0;
                            for (int i1 = 0; i1 < m_arrRIDA.Count; i1++)
                            {
                                BRIDA cRida = m_arrRIDA[i1];
                                for (int i2 = 0; i2 < cRida.m_arrELEMENT.Count; i2++)
                                {
                                    if (i1 == n)
                                    {
                                        BELEMENT cElement = cRida.m_arrELEMENT[i2];
                                        if (cHeadElement.m_ptPositsioon.X >= cElement.m_ptPositsioon.X && cHeadElement.m_ptPositsioon.X <= cElement.m_ptPositsioon.X + cElement.m_cSuurus.Width)
                                        {
                                            n1 = n11;
                                            // This break leaves only the inner loop. Later rows
                                            // never match i1 == n, so n1 keeps the element found
                                            // here.
                                            break;
                                        }
                                        if (i2 == 0 && cHeadElement.m_ptPositsioon.X < cElement.m_ptPositsioon.X)
                                        {
                                            n1 = n11;
                                        }
                                        else if (cHeadElement.m_ptPositsioon.X >= cElement.m_ptPositsioon.X)
                                        {
                                            n1 = n11;
                                        }
                                    }
                                    n11++;
                                }
                            }

                            m_nKursor = n1;
                            Värskenda(true, false, bShiftAll);
                        }
                    }
                    break;

                case Keys.Next:
                    {
                        // Page Down works like Page Up, going downwards. If the rows below never
                        // pass the height, n stops on the last row.
                        int n0 = TooValitudElemendiRida();
                        int n = 0;
                        int n2 = 0;
                        int n3 = 0;
                        for (n3 = n0; n3 < m_arrRIDA.Count; n3++)
                        {
                            n2 += m_arrRIDA[n3].m_nKõrgus;
                            n = n3;
                            if (n2 > TooAknaKõrgus())
                            {
                                break;
                            }
                        }

                        BELEMENT cHeadElement = TooValitudElement();

                        // From the last row the caret goes to the final paragraph mark.
                        if (n0 == m_arrRIDA.Count - 1)
                        {
                            m_nKursor = TooMaksKursor() - 1;
                            Värskenda(true, false, bShiftAll);
                        }
                        else
                        {
                            // Starts at the last index the caret can take, and the search over row
                            // n overwrites it.
                            int n1 = TooMaksKursor() - 1;
                            int n11 = 0;
                            for (int i1 = 0; i1 < m_arrRIDA.Count; i1++)
                            {
                                BRIDA cRida = m_arrRIDA[i1];
                                for (int i2 = 0; i2 < cRida.m_arrELEMENT.Count; i2++)
                                {
                                    if (i1 == n)
                                    {
                                        BELEMENT cElement = cRida.m_arrELEMENT[i2];
                                        if (cHeadElement.m_ptPositsioon.X >= cElement.m_ptPositsioon.X && cHeadElement.m_ptPositsioon.X <= cElement.m_ptPositsioon.X + cElement.m_cSuurus.Width)
                                        {
                                            n1 = n11;
                                            break;
                                        }
                                        if (i2 == 0 && cHeadElement.m_ptPositsioon.X < cElement.m_ptPositsioon.X)
                                        {
                                            n1 = n11;
                                        }
                                        else if (cHeadElement.m_ptPositsioon.X >= cElement.m_ptPositsioon.X)
                                        {
                                            n1 = n11;
                                        }
                                    }
                                    n11++;
                                }
                            }

                            m_nKursor = n1;
                            Värskenda(true, false, bShiftAll);
                        }
                    }
                    break;

                case Keys.Up:
                    {
                        // Up and Down use the same column search on the row just above or just
                        // below the caret's row. At the top row Up goes to index 0, and at the
                        // bottom row Down goes to the final mark.
                        BELEMENT cHeadElement = TooValitudElement();

                        int n0 = TooValitudElemendiRida();
                        if (n0 == 0)
                        {
                            m_nKursor = 0;
                            Värskenda(true, false, bShiftAll);
                        }
                        else
                        {
                            int n1 = 0;
                            int n11 = 0;
                            for (int i1 = 0; i1 < m_arrRIDA.Count; i1++)
                            {
                                BRIDA cRida = m_arrRIDA[i1];
                                for (int i2 = 0; i2 < cRida.m_arrELEMENT.Count; i2++)
                                {
                                    if (i1 == n0 - 1)
                                    {
                                        BELEMENT cElement = cRida.m_arrELEMENT[i2];
                                        if (cHeadElement.m_ptPositsioon.X >= cElement.m_ptPositsioon.X && cHeadElement.m_ptPositsioon.X <= cElement.m_ptPositsioon.X + cElement.m_cSuurus.Width)
                                        {
                                            n1 = n11;
                                            break;
                                        }
                                        if (i2 == 0 && cHeadElement.m_ptPositsioon.X < cElement.m_ptPositsioon.X)
                                        {
                                            n1 = n11;
                                        }
                                        else if (cHeadElement.m_ptPositsioon.X >= cElement.m_ptPositsioon.X)
                                        {
                                            n1 = n11;
                                        }
                                    }
                                    n11++;
                                }
                            }

                            m_nKursor = n1;
                            Värskenda(true, false, bShiftAll);
                        }
                    }
                    break;

                case Keys.Down:
                    {
                        BELEMENT cHeadElement = TooValitudElement();

                        int n0 = TooValitudElemendiRida();
                        if (n0 == m_arrRIDA.Count - 1)
                        {
                            m_nKursor = TooMaksKursor() - 1;
                            Värskenda(true, false, bShiftAll);
                        }
                        else
                        {
                            int n1 = TooMaksKursor() - 1;
                            int n11 = 0;
                            for (int i1 = 0; i1 < m_arrRIDA.Count; i1++)
                            {
                                BRIDA cRida = m_arrRIDA[i1];
                                for (int i2 = 0; i2 < cRida.m_arrELEMENT.Count; i2++)
                                {
                                    if (i1 == n0 + 1)
                                    {
                                        BELEMENT cElement = cRida.m_arrELEMENT[i2];
                                        if (cHeadElement.m_ptPositsioon.X >= cElement.m_ptPositsioon.X && cHeadElement.m_ptPositsioon.X <= cElement.m_ptPositsioon.X + cElement.m_cSuurus.Width)
                                        {
                                            n1 = n11;
                                            break;
                                        }
                                        if (i2 == 0 && cHeadElement.m_ptPositsioon.X < cElement.m_ptPositsioon.X)
                                        {
                                            n1 = n11;
                                        }
                                        else if (cHeadElement.m_ptPositsioon.X >= cElement.m_ptPositsioon.X)
                                        {
                                            n1 = n11;
                                        }
                                    }
                                    n11++;
                                }
                            }

                            m_nKursor = n1;
                            Värskenda(true, false, bShiftAll);
                        }
                    }
                    break;

                case Keys.Insert:
                    // Switches overwrite mode, which LisaMärk reads. Nothing is redrawn.
                    m_bInsertSees = !m_bInsertSees;
                    break;

                case Keys.Left:
                    // Left and Right stop at 0 and at the final paragraph mark, the last index the
                    // caret can take.
                    if (m_nKursor > 0)
                    {
                        m_nKursor--;
                        Värskenda(true, false, bShiftAll);
                    }
                    break;

                case Keys.Right:
                    if (m_nKursor < TooMaksKursor() - 1)
                    {
                        m_nKursor++;
                        Värskenda(true, false, bShiftAll);
                    }
                    break;

                case Keys.Home:
                    // Ctrl+Home and Ctrl+End jump to the first and last index. Plain Home and End
                    // find the caret's row and move to its first or last element. Example: for a
                    // row holding indices 7 to 12 with the caret on 10, Home gives 7 and End gives
                    // 7 + 6 - 1 = 12.
                    if (bCtrlAll)
                    {
                        m_nKursor = 0;
                        Värskenda(true, false, bShiftAll);
                    }
                    else
                    {
                        int n1 = 0;
                        for (int i = 0; i < m_arrRIDA.Count; i++)
                        {
                            BRIDA cRida = m_arrRIDA[i];
                            // n11 holds the first index of the row while n1 runs through its
                            // elements.
                            int n11 = n1;
                            for (int t = 0; t < cRida.m_arrELEMENT.Count; t++)
                            {
                                if (n1 == m_nKursor)
                                {
                                    m_nKursor = n11;
                                    Värskenda(true, false, bShiftAll);
                                    return;
                                }
                                n1++;
                            }
                        }
                    }
                    break;

                case Keys.End:
                    if (bCtrlAll)
                    {
                        m_nKursor = TooMaksKursor() - 1;
                        Värskenda(true, false, bShiftAll);
                    }
                    else
                    {
                        int n1 = 0;
                        for (int i = 0; i < m_arrRIDA.Count; i++)
                        {
                            BRIDA cRida = m_arrRIDA[i];
                            int n11 = n1;
                            for (int t = 0; t < cRida.m_arrELEMENT.Count; t++)
                            {
                                if (n1 == m_nKursor)
                                {
                                    m_nKursor = n11 + cRida.m_arrELEMENT.Count - 1;
                                    Värskenda(true, false, bShiftAll);
                                    return;
                                }
                                n1++;
                            }
                        }
                    }
                    break;

                case Keys.Return:
                    {
                        // Return removes any selection first. It then splits the caret's paragraph
                        // at the caret element: that element and everything after it, old mark
                        // included, move to a new paragraph with the same wrap and alignment, and
                        // the first half gets a fresh mark.
                        KustutaValitudElemendid();

                        int n1 = 0;
                        for (int i = 0; i < m_arrPARAGRAAF.Count; i++)
                        {
                            BPARAGRAAF cParagraaf = m_arrPARAGRAAF[i];
                            for (int t = 0; t < cParagraaf.m_arrELEMENT.Count; t++)
                            {
                                if (n1 == m_nKursor)
                                {
                                    //                    +++    Split paragraaf   +++                 //

                                    BELEMENT cElement = cParagraaf.m_arrELEMENT[t];

                                    // Uus Paragraaf algab sealtkohalt
                                    BPARAGRAAF cParagraafik = new BPARAGRAAF();
                                    cParagraafik.m_bMurraRida = cParagraaf.m_bMurraRida;
                                    cParagraafik.m_Joondus = cParagraaf.m_Joondus;
                                    cParagraafik.m_arrELEMENT.AddRange(cParagraaf.m_arrELEMENT.GetRange(t, cParagraaf.m_arrELEMENT.Count - t));
                                    cParagraaf.m_arrELEMENT.RemoveRange(t, cParagraaf.m_arrELEMENT.Count - t);


                                    // Uus Paragraaf algus algab Enteriga
                                    BELENTER cEnter = new BELENTER();
                                    // The new mark takes the caret element's font and highlight.
                                    // Klooni gives it its own font object, so formatting either
                                    // one later leaves the other as it is.
                                    cEnter.m_KIRI = cElement.m_KIRI.Klooni();
                                    cEnter.m_nEsiletõst = cElement.m_nEsiletõst;
                                    cEnter.ArvutaSuurus(m_nSuum);
                                    cParagraaf.m_arrELEMENT.Add(cEnter);

                                    // Placed right after its source, so paragraph order stays text
                                    // order.
                                    m_arrPARAGRAAF.Insert(i + 1, cParagraafik);

                                    // Leiame vaadeldava paragraafi viimase rea ja tekitame selle järele uue rea
                                    for (int ii = m_arrRIDA.Count - 1; ii >= 0; ii--)
                                    {
                                        BRIDA cRida = m_arrRIDA[ii];
                                        if (cRida.m_PARAGRAAF == cParagraaf)
                                        {
                                            // Gives the new paragraph a row of its own, after the
                                            // source paragraph's last row, so that it has one in
                                            // text order before ReastaRead runs on it.
                                            BRIDA cRibaa = new BRIDA();
                                            cRibaa.m_PARAGRAAF = cParagraafik;
                                            m_arrRIDA.Insert(ii + 1, cRibaa);
                                            break;
                                        }
                                    }

                                    // Värskendame
                                    cParagraaf.ReastaRead(m_arrRIDA, TooAknaLaius());
                                    cParagraafik.ReastaRead(m_arrRIDA, TooAknaLaius());
                                    // The inserted mark pushes the caret element one index on.
                                    // Example: the text a, b, mark with the caret on b (1) becomes
                                    // a, mark and then b, mark; b is now at 2 and the caret
                                    // follows it.
                                    m_nKursor++;
                                    m_nShiftKursor = m_nKursor;
                                    Värskenda(true, false, false);
                                    return;
                                }
                                n1++;
                            }
                        }
                    }
                    break;
                case Keys.Delete:
                    Kustuta();
                    break;
            }
        }

        /// <summary>
        /// Kustuta tekstist märk või enter või kustuta element
        /// </summary>
        public void Kustuta()
        {
            // Deletes the selection if there is one. Otherwise it deletes the element at the
            // caret: at a paragraph mark the next paragraph is joined on, and at the final mark
            // nothing changes. The caret index stays and now names the element that followed.
            if (KustutaValitudElemendid() == false)
            {
                KustutaElement(m_nKursor);
                ReastaElemendid();
                m_nShiftKursor = m_nKursor;
                Värskenda(true, false, false);
            }
        }

        /// <summary>
        /// Vali kogu tekst
        /// </summary>
        public void ValiKõik()
        {
            // Selects from 0 up to the final mark, which stays outside the half-open range. The
            // blocking flag keeps the anchor at 0.
            m_nShiftKursor = 0;
            m_nKursor = TooMaksKursor() - 1;
            Värskenda(true, true, false);
        }

        /// <summary>
        /// Elementide koguarv
        /// </summary>
        private int TooMaksKursor()
        {
            // Total number of elements. The text ends with a mark, so this count minus one is the
            // caret's last position.
            int n1 = 0;
            for (int i = 0; i < m_arrPARAGRAAF.Count; i++)
            {
                BPARAGRAAF cParagraaf = m_arrPARAGRAAF[i];
                n1 += cParagraaf.m_arrELEMENT.Count;
            }
            return n1;
        }

        /// <summary>
        /// Joonistab
        /// </summary>
        public void Joonista(Graphics g)
        {
            // Taust
            g.FillRectangle(SystemBrushes.Control, ClientRectangle);

            // Selection bounds, half-open as in KustutaValitudElemendid.
            int n1 = (m_nKursor < m_nShiftKursor) ? m_nKursor : m_nShiftKursor;
            int n2 = (m_nKursor > m_nShiftKursor) ? m_nKursor : m_nShiftKursor;

            Rectangle sClient = ClientRectangle;

            // Starts from the first element's font, so TooKiri is called again only when Võrdle
            // reports a different font. This needs at least one row holding at least one element.
            BKIRI cKiri = m_arrRIDA[0].m_arrELEMENT[0].m_KIRI;
            Font cFont = cKiri.TooKiri(m_nSuum, true);
            int nEsiletõst = m_arrRIDA[0].m_arrELEMENT[0].m_nEsiletõst;

            // Joonistatakse vaid nähtavad read

            int nt = 0;
            // n0 is the flat index of the element being drawn. Rows outside the client area still
            // add their element count, so n0 stays in step with m_nKursor.
            int n0 = 0;
            for (int i = 0; i < m_arrRIDA.Count; i++)
            {
                BRIDA cRida = m_arrRIDA[i];

                // Rows stack down from the top margin with no scroll offset, and nt is the sum of
                // the row heights above.
                Point sOffset = new Point(m_cServ.Width, m_cServ.Height + nt);
                Rectangle sElementRect = new Rectangle(sOffset, new Size(sClient.Width, cRida.m_nKõrgus));
                // Together the four tests keep any row that overlaps the client area vertically,
                // including a row taller than the whole area.
                if (sElementRect.Top <= sClient.Top && (sElementRect.Bottom) >= sClient.Top ||
                    sElementRect.Top >= sClient.Top && (sElementRect.Bottom) <= sClient.Bottom ||
                    sElementRect.Top <= sClient.Top && (sElementRect.Bottom) >= sClient.Bottom ||
                    sElementRect.Bottom >= sClient.Bottom && (sElementRect.Top) <= sClient.Bottom)
                {
                    bool bSee = false;

                    for (int t = 0; t < cRida.m_arrELEMENT.Count; t++)
                    {
                        BELEMENT cElement = cRida.m_arrELEMENT[t];

                        // Kirjatüübi vahetus vaid muutuse korral //
                        if (cKiri.Võrdle(cElement.m_KIRI) == false)
                        {
                            cKiri = cElement.m_KIRI;
                            cFont = cKiri.TooKiri(m_nSuum, true);
                        }
                        if (nEsiletõst != cElement.m_nEsiletõst)
                        {
                            nEsiletõst = cElement.m_nEsiletõst;
                        }

                        bSee = false;
                        // Only elements inside the half-open range are drawn as selected, so the
                        // element at the larger end is drawn plain.
                        if (n0 >= n1 && n0 < n2)
                        {
                            bSee = true;
                        }
                        // Exact type tests pick each element's own Joonista. A character gets the
                        // row's ascent and the current font, while tabs and marks get the row
                        // height.
                        if (cElement.GetType() == typeof(BELMÄRK))
                        {
                            ((BELMÄRK)cElement).Joonista(sOffset, g, cRida.m_nTõus, bSee, cFont);
                        }
                        else if (cElement.GetType() == typeof(BELTAB))
                        {
                            ((BELTAB)cElement).Joonista(sOffset, g, cRida.m_nKõrgus, bSee);
                        }
                        else if (cElement.GetType() == typeof(BELENTER))
                        {
                            ((BELENTER)cElement).Joonista(sOffset, g, cRida.m_nKõrgus, bSee);
                        }
                        n0++;
                    }
                }
                else
                {
                    n0 += cRida.m_arrELEMENT.Count;
                }

                nt += cRida.m_nKõrgus;
            }

            //Märgime Kursori
            n0 = 0;
            // The caret is drawn in a second pass, after all the text, so no element is painted
            // over it.
            nt = 0;
            for (int i = 0; i < m_arrRIDA.Count; i++)
            {
                BRIDA cRida = m_arrRIDA[i];

                Point sOffset = new Point(m_cServ.Width, m_cServ.Height + nt);
                Rectangle sElementRect = new Rectangle(sOffset, new Size(sClient.Width, cRida.m_nKõrgus));
                if (sElementRect.Top <= sClient.Top && (sElementRect.Bottom) >= sClient.Top ||
                    sElementRect.Top >= sClient.Top && (sElementRect.Bottom) <= sClient.Bottom ||
                    sElementRect.Top <= sClient.Top && (sElementRect.Bottom) >= sClient.Bottom ||
                    sElementRect.Bottom >= sClient.Bottom && (sElementRect.Top) <= sClient.Bottom)
                {
                    for (int t = 0; t < cRida.m_arrELEMENT.Count; t++)
                    {
                        BELEMENT cElement = cRida.m_arrELEMENT[t];
                        // Kursor vaid fookuses boksil
                        if (Focused && n0 == m_nKursor)
                        {
                            // The point lies at the bottom of the row, at the element's left edge.
                            // Two lines of row height drawn upwards from there make a caret 2 px
                            // wide.
                            Point sRectanglePosition = new Point((int)(cElement.m_ptPositsioon.X) + (sOffset.X), (int)(cElement.m_ptPositsioon.Y) + (sOffset.Y) + (cRida.m_nKõrgus - 1));
                            // The pen is created per draw and disposed by using.
                            using (Pen pKursor = new Pen(Color.FromArgb(32, 32, 32)))
                            {
                                g.DrawLine(pKursor, new Point(sRectanglePosition.X, sRectanglePosition.Y), new Point(sRectanglePosition.X, sRectanglePosition.Y - (cRida.m_nKõrgus)));
                                g.DrawLine(pKursor, new Point(sRectanglePosition.X + 1, sRectanglePosition.Y), new Point(sRectanglePosition.X + 1, sRectanglePosition.Y - (cRida.m_nKõrgus)));
                            }
                        }
                        n0++;
                    }
                }
                else
                {
                    n0 += cRida.m_arrELEMENT.Count;
                }

                nt += cRida.m_nKõrgus;
            }
        }

        /// <summary>
        /// Värskendab
        /// </summary>
        /// <param name="bNäitaKursor">Kursor nähtav või mitte</param>
        /// <param name="bBlokeeriKursor">Shifti kursorit ei sünkroniseerita</param>
        /// <param name="bShiftSees">Shift all</param>
        public void Värskenda(bool bNäitaKursor, bool bBlokeeriKursor, bool bShiftSees)
        {
            // Unless Shift is held or the caller blocks it, the anchor follows the caret and any
            // selection ends. Mouse, paste and formatting callers pass the blocking flag to keep
            // an anchor they have set themselves.
            if (bShiftSees == false && bBlokeeriKursor == false)
            {
                m_nShiftKursor = m_nKursor;
            }

            // Start of the selection. The element found there is the one whose formatting is
            // reported to DokÜmbris.
            int n1 = (m_nKursor < m_nShiftKursor) ? m_nKursor : m_nShiftKursor;

            // Selleks, et tuvastada parajasti oleva elemendi boksisuurus
            BELEMENT cEelElement = null;

            int n0 = 0;
            int nt = m_cServ.Height;
            Size sVirtualsize = new Size(0, m_cServ.Height);
            for (int i = 0; i < m_arrRIDA.Count; i++)
            {
                BRIDA cRida = m_arrRIDA[i];
                for (int t = 0; t < cRida.m_arrELEMENT.Count; t++)
                {
                    BELEMENT cElement = cRida.m_arrELEMENT[t];

                    // Virtuaalse boksi suurendamine - - - - - //
                    if (sVirtualsize.Width < m_cServ.Width + cElement.m_ptPositsioon.X + cElement.m_cSuurus.Width)
                    {
                        sVirtualsize.Width = (int)(m_cServ.Width + cElement.m_ptPositsioon.X + cElement.m_cSuurus.Width);
                    }

                    if (n1 == n0)
                    {
                        cEelElement = cElement;
                    }

                    n0++;
                }
                nt += cRida.m_nKõrgus;
                sVirtualsize.Height += cRida.m_nKõrgus;
            }
            sVirtualsize.Width += m_cServ.Width;
            sVirtualsize.Height += m_cServ.Height;

            // Null only when the start index matches no element.
            if (cEelElement != null)
            {
                m_cDokÜmbris.TekstiboksRibaMuutus(cEelElement);
            }

            // Everything is drawn into the buffer and then copied with a single DrawImage, so the
            // control is never seen half painted.
            Joonista(m_gGraafika);
            // The Graphics from CreateGraphics is disposed right after the copy.
            Graphics g = CreateGraphics();
            g.DrawImage(m_bmGraafika, new Point(0, 0));
            g.Dispose();

            // A null element tells the main window to switch off its document-only menus while
            // this box is being edited. Unit and view are passed on from the owner unchanged.
            m_cDokÜmbris.m_cRaam.VõimetusMenüü(null,
                m_cDokÜmbris.m_MÕÕTÜHIK, m_cDokÜmbris.m_VAADE);
        }

        /// <summary>
        /// Tagastab, kas selekteerimine võimaldab Lõikamist
        /// </summary>
        public bool OnLõika()
        {
            // True for any non-empty selection. The context menu uses it to enable Cut.
            if (m_nKursor != m_nShiftKursor)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tagastab, kas selekteerimine võimaldab Kopeerimist
        /// </summary>
        public bool OnKopeeri()
        {
            if (m_nKursor != m_nShiftKursor)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tagastab, kas lõikelaud võimaldab Kleepimist
        /// </summary>
        public bool OnKleebi()
        {
            // Only text counts, because KleebiLõikelauast reads nothing else.
            if (Clipboard.ContainsText() == true)
            {
                return true;
            }
            return false;
        }

        private int TooAknaLaius()
        {
            // Width handed to ReastaRead for wrapping: the client width less the margin on both
            // sides, for example 200 - 2 * 4 = 192.
            return ClientSize.Width - 2 * m_cServ.Width;
        }

        private int TooAknaKõrgus()
        {
            // Height used by Page Up and Page Down: the client height less twice m_cServ.Width,
            // for example 150 - 8 = 142.
            return ClientSize.Height - 2 * m_cServ.Width;
        }

        /// <summary>
        /// Lisab kursori kohale märgi (Insert režiimis asendab märgi)
        /// </summary>
        private void LisaMärk(char sMärk)
        {
            // Characters below space are left to KlahvAlla.
            if (sMärk >= ' ')
            {
                KustutaValitudElemendid();

                int n0 = 0;
                for (int i = 0; i < m_arrPARAGRAAF.Count; i++)
                {
                    BPARAGRAAF cParagraaf = m_arrPARAGRAAF[i];
                    for (int t = 0; t < cParagraaf.m_arrELEMENT.Count; t++)
                    {
                        if (n0 == m_nKursor)
                        {
                            BELEMENT cVanaElement = cParagraaf.m_arrELEMENT[t];
                            // In overwrite mode a character element at the caret is rewritten in
                            // place and sized again. A paragraph mark is never overwritten, so at
                            // a mark a character is inserted as usual.
                            if (m_bInsertSees && cVanaElement.GetType() == typeof(BELMÄRK) && (t < cParagraaf.m_arrELEMENT.Count - 1))
                            {
                                ((BELMÄRK)cVanaElement).m_sMärk = sMärk;
                                ((BELMÄRK)cVanaElement).ArvutaSuurus(m_nSuum);
                            }
                            else
                            {
                                BELMÄRK cElement = new BELMÄRK();
                                cElement.m_sMärk = sMärk;
                                // A new character takes its font and highlight from the element it
                                // goes in front of.
                                cElement.m_KIRI = cVanaElement.m_KIRI.Klooni();
                                cElement.m_nEsiletõst = cVanaElement.m_nEsiletõst;
                                cElement.ArvutaSuurus(m_nSuum);
                                cParagraaf.m_arrELEMENT.Insert(t, cElement);
                            }

                            // The caret moves past the new or rewritten character. Only this
                            // paragraph is laid out again, because no other paragraph changed.
                            m_nKursor++;
                            m_nShiftKursor = m_nKursor;
                            cParagraaf.ReastaRead(m_arrRIDA, TooAknaLaius());
                            Värskenda(true, false, false);

                            return;
                        }
                        n0++;
                    }
                }
            }
        }

        /// <summary>
        /// Kustutab antud indeksiga elemendi:
        ///     +Delete paragraafi lõpus ühendab järgmise paragraafi, paragraafe jääb ühe vähem
        ///     +Delete viimase enteri juures ei tee midagi
        ///     +Delete keskel, elemente ühe vähem
        /// </summary>
        private bool KustutaElement(int nIndeks)
        {
            // Returns true when something was removed. Layout is not redone here, so callers
            // follow with ReastaElemendid.
            int n0 = 0;
            for (int i = 0; i < m_arrPARAGRAAF.Count; i++)
            {
                BPARAGRAAF cParagraaf = m_arrPARAGRAAF[i];
                for (int t = 0; t < cParagraaf.m_arrELEMENT.Count; t++)
                {
                    if (n0 == nIndeks)
                    {
                        // Delete paragraaf juures
                        if (cParagraaf.m_arrELEMENT[t].GetType() == typeof(BELENTER) && i < m_arrPARAGRAAF.Count - 1)
                        {
                            // A mark that is not in the last paragraph is removed, and the next
                            // paragraph's elements are appended, which joins the two paragraphs.
                            cParagraaf.m_arrELEMENT.RemoveAt(t);
                            BPARAGRAAF cParagraafik = m_arrPARAGRAAF[i + 1];
                            cParagraaf.m_arrELEMENT.AddRange(cParagraafik.m_arrELEMENT.GetRange(0, cParagraafik.m_arrELEMENT.Count));
                            // Rows of the joined paragraph are removed one at a time. The scan
                            // restarts after each removal because RemoveAt shifts the rows that
                            // follow, and it stops when no row points at that paragraph.
                            for (;;)
                            {
                                bool bRea = false;
                                for (int w = 0; w < m_arrRIDA.Count; w++)
                                {
                                    if (m_arrRIDA[w].m_PARAGRAAF == cParagraafik)
                                    {
                                        m_arrRIDA.RemoveAt(w);
                                        bRea = true;
                                        break;
                                    }
                                }
                                if (bRea == false)
                                {
                                    break;
                                }
                            }
                            m_arrPARAGRAAF.RemoveAt(i + 1);
                            return true;
                        }

                        // Delete tavaline
                        if (t < cParagraaf.m_arrELEMENT.Count - 1)
                        {
                            // Reached only when t is not the paragraph's last element, which keeps
                            // each paragraph's final mark. Deleting at the text's final mark
                            // therefore returns false.
                            cParagraaf.m_arrELEMENT.RemoveAt(t);
                            return true;
                        }
                    }
                    n0++;
                }
            }
            return false;
        }

        /// <summary>
        /// Kustutab valitud elemendid
        /// </summary>
        private bool KustutaValitudElemendid()
        {
            int n1 = (m_nKursor < m_nShiftKursor) ? m_nKursor : m_nShiftKursor;
            int n2 = (m_nKursor > m_nShiftKursor) ? m_nKursor : m_nShiftKursor;

            // Deletes n2 - n1 elements, each at index n1. Example: a selection from 3 to 6 deletes
            // at 3 three times, removing the elements that were first at 3, 4 and 5. The final
            // mark lies outside any selection, so every call removes one element.
            if (n1 != n2)
            {
                for (int i = n1; i < n2; i++)
                {
                    KustutaElement(n1);                             // n1 on seetõttu, et äsja kustutatud elemendi asemele saab sama aadressi järgmine element
                }
                // Layout is done once after all deletions, then caret and anchor collapse onto the
                // start.
                ReastaElemendid();
                m_nKursor = n1;
                m_nShiftKursor = m_nKursor;
                Värskenda(true, false, false);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Rida paragraafe loendist         // Järjestikune moodus //
        /// </summary>
        public void ReastaElemendid()
        {
            // Lays out every paragraph in order at the current width. Used after changes that
            // touch several paragraphs or all sizes.
            for (int i = 0; i < m_arrPARAGRAAF.Count; i++)
            {
                BPARAGRAAF cParagraaf = m_arrPARAGRAAF[i];
                cParagraaf.ReastaRead(m_arrRIDA, TooAknaLaius());
            }
        }

        /// <summary>
        /// Lisa tabulaator
        /// </summary>
        void LisaTab()
        {
            // Works like LisaMärk without overwrite mode. The selection is removed, then a tab is
            // inserted before the caret element with that element's font and highlight, and the
            // caret steps past it.
            KustutaValitudElemendid();

            int n1 = 0;
            for (int i = 0; i < m_arrPARAGRAAF.Count; i++)
            {
                BPARAGRAAF cParagraaf = m_arrPARAGRAAF[i];
                for (int t = 0; t < cParagraaf.m_arrELEMENT.Count; t++)
                {
                    if (n1 == m_nKursor)
                    {
                        BELEMENT cVanaElement = cParagraaf.m_arrELEMENT[t];
                        BELTAB cElement = new BELTAB();
                        cElement.m_KIRI = cVanaElement.m_KIRI.Klooni();
                        cElement.m_nEsiletõst = cVanaElement.m_nEsiletõst;
                        cElement.ArvutaSuurus(m_nSuum);
                        cParagraaf.m_arrELEMENT.Insert(t, cElement);

                        m_nKursor++;
                        m_nShiftKursor = m_nKursor;
                        cParagraaf.ReastaRead(m_arrRIDA, TooAknaLaius());
                        Värskenda(true, false, false);
                        return;
                    }
                    n1++;
                }
            }
        }

        /// <summary>
        /// Leiab indeksi mis langeb kokku punktiga
        /// </summary>
        int TooKursorPunktist(Point ptPunkt)
        {
            // Takes a point in client coordinates and returns a flat index. n1 is the running
            // index, n11 the first index of the current row, n2 the best match so far.
            int n2 = 0;
            int n1 = 0;
            int nt = 0;
            for (int i = 0; i < m_arrRIDA.Count; i++)
            {
                BRIDA cRida = m_arrRIDA[i];
                int n11 = n1;

                for (int t = 0; t < cRida.m_arrELEMENT.Count; t++)
                {
                    BELEMENT cElement = cRida.m_arrELEMENT[t];

                    Point sOffset = new Point(m_cServ.Width, m_cServ.Height + nt);
                    Point sRectanglePosition = new Point((int)(cElement.m_ptPositsioon.X) + (sOffset.X), (int)(cElement.m_ptPositsioon.Y) + (sOffset.Y));
                    // An element's box spans the full row height, so a click above or below its
                    // glyph but inside its row still hits it.
                    Rectangle cR = new Rectangle(sRectanglePosition, new Size(cElement.m_cSuurus.Width, cRida.m_nKõrgus));
                    // On a miss, the next test asks whether the point is level with this row. If
                    // it is, n2 becomes this element when the point lies right of its left edge,
                    // and the row's first element otherwise. Walking the row left to right, a
                    // click past the end of the row leaves its last element. Example: with
                    // elements at x 4, 10 and 16, a click at x 40 gives the third and a click at x
                    // 2 gives the first.
                    if (cR.Contains(ptPunkt))
                    {
                        return n1;
                    }

                    // Kontrollib
                    if (cR.Contains(new Point(cR.Left, ptPunkt.Y)))
                    {
                        // Rea lõpust paremal jääb kursor rea viimasele elemendile
                        n2 = (cR.Left < ptPunkt.X) ? n1 : n11;
                    }
                    else if (cR.Bottom < ptPunkt.Y)
                    {
                        // A point below this row moves the match to this element, so a click under
                        // all the text lands on the last element. A click above the first row
                        // keeps 0.
                        n2 = n1;
                    }

                    n1++;
                }
                nt += cRida.m_nKõrgus;
            }

            return n2;
        }

        /// <summary>
        /// Kopeeri
        /// </summary>
        public void KopeeriLõikelauda()
        {
            // Walks the rows over the half-open selection. Marks become '\n', tabs '\t' and
            // characters themselves; font and highlight are not carried to the clipboard.
            if (m_nKursor != m_nShiftKursor)
            {
                int n0 = (m_nKursor < m_nShiftKursor) ? m_nKursor : m_nShiftKursor;
                int n1 = (m_nKursor > m_nShiftKursor) ? m_nKursor : m_nShiftKursor;

                BELEMENT cEelElement = TooElement(n0);

                if (n0 != n1)
                {
                    string st = "";
                    int n2 = 0;
                    for (int i = 0; i < m_arrRIDA.Count; i++)
                    {
                        BRIDA cRida = m_arrRIDA[i];
                        for (int t = 0; t < cRida.m_arrELEMENT.Count; t++)
                        {
                            BELEMENT cElement = cRida.m_arrELEMENT[t];
                            if (n0 <= n2 && n2 < n1)
                            {
                                if (cElement.GetType() == typeof(BELENTER))
                                {
                                    st += '\n';
                                }
                                else if (cElement.GetType() == typeof(BELTAB))
                                {
                                    st += '\t';
                                }
                                else if (cElement.GetType() == typeof(BELMÄRK))
                                {
                                    st += ((BELMÄRK)cElement).m_sMärk;
                                }
                            }
                            n2++;
                        }
                    }

                    // The clipboard is emptied and then given plain text only.
                    Clipboard.Clear();
                    Clipboard.SetText(st);
                }
            }
        }

        /// <summary>
        /// Kleebi
        /// </summary>
        public void KleebiLõikelauast()
        {
            // Does nothing when the clipboard holds no text. Otherwise the selection is removed
            // and the text goes in before the caret element.
            if (Clipboard.ContainsText() == true)
            {
                KustutaValitudElemendid();

                int n1 = m_nKursor;
                string st = Clipboard.GetText();
                int n2 = 0;
                for (int i = 0; i < m_arrPARAGRAAF.Count; i++)
                {
                    BPARAGRAAF cParagraaf = m_arrPARAGRAAF[i];
                    for (int t = 0; t < cParagraaf.m_arrELEMENT.Count; t++)
                    {
                        if (n2 == n1)
                        {
                            // nj is the insertion point within cParagraafHead and ni is that
                            // paragraph's index. Both advance as the text goes in.
                            int nj = t;
                            int ni = i;
                            BPARAGRAAF cParagraafHead = cParagraaf;
                            for (int h = 0; h < st.Length; h++)
                            {
                                char t0 = st[h];
                                // Each '\n' splits the current paragraph the way Return does, and
                                // insertion continues at the start of the new paragraph. Other
                                // characters below space, such as '\r', match no branch and are
                                // dropped, so '\r\n' line ends give one split each.
                                if (t0 == '\n')
                                {
                                    // -----                    +++    Split paragraaf   +++                 -----  //
                                    BELEMENT cElement = cParagraafHead.m_arrELEMENT[nj];

                                    // Uus Paragraaf algab sealtkohalt
                                    BPARAGRAAF cParagraafik = new BPARAGRAAF();
                                    cParagraafik.m_bMurraRida = cParagraafHead.m_bMurraRida;
                                    cParagraafik.m_Joondus = cParagraafHead.m_Joondus;
                                    cParagraafik.m_arrELEMENT.AddRange(cParagraafHead.m_arrELEMENT.GetRange(nj, cParagraafHead.m_arrELEMENT.Count - nj));
                                    cParagraafHead.m_arrELEMENT.RemoveRange(nj, cParagraafHead.m_arrELEMENT.Count - nj);

                                    // Uus Paragraaf algus algab Enteriga
                                    BELENTER cEnter = new BELENTER();
                                    cEnter.m_KIRI = cElement.m_KIRI.Klooni();
                                    cEnter.m_nEsiletõst = cElement.m_nEsiletõst;
                                    cEnter.ArvutaSuurus(m_nSuum);
                                    cParagraafHead.m_arrELEMENT.Add(cEnter);

                                    m_arrPARAGRAAF.Insert(ni + 1, cParagraafik);

                                    // Leiame vaadeldava paragraafi viimase rea ja tekitame selle järele uue rea
                                    for (int nri = m_arrRIDA.Count - 1; nri >= 0; nri--)
                                    {
                                        BRIDA cRida = m_arrRIDA[nri];
                                        if (cRida.m_PARAGRAAF == cParagraafHead)
                                        {
                                            BRIDA cRibaa = new BRIDA();
                                            cRibaa.m_PARAGRAAF = cParagraafik;
                                            m_arrRIDA.Insert(nri + 1, cRibaa);
                                            break;
                                        }
                                    }

                                    ni++;
                                    cParagraafHead = cParagraafik;
                                    nj = 0;

                                    // The new mark counts as one inserted element.
                                    n2++;
                                }
                                else if (t0 == '\t')
                                {
                                    BELEMENT cVanaElement = cParagraafHead.m_arrELEMENT[nj];
                                    BELTAB cElement = new BELTAB();
                                    cElement.m_KIRI = cVanaElement.m_KIRI.Klooni();
                                    cElement.m_nEsiletõst = cVanaElement.m_nEsiletõst;
                                    cElement.ArvutaSuurus(m_nSuum);
                                    cParagraafHead.m_arrELEMENT.Insert(nj, cElement);
                                    nj++;
                                    n2++;
                                }
                                else if (t0 >= ' ')
                                {
                                    BELEMENT cVanaElement = cParagraafHead.m_arrELEMENT[nj];
                                    BELMÄRK cElement = new BELMÄRK();
                                    cElement.m_sMärk = t0;
                                    cElement.m_KIRI = cVanaElement.m_KIRI.Klooni();
                                    cElement.m_nEsiletõst = cVanaElement.m_nEsiletõst;
                                    cElement.ArvutaSuurus(m_nSuum);
                                    cParagraafHead.m_arrELEMENT.Insert(nj, cElement);
                                    nj++;
                                    n2++;
                                }
                            }

                            // n2 started at the caret and grew by one for each inserted element,
                            // so the caret lands right after the pasted text. Example: pasting x,
                            // a tab and y at index 3 ends with the caret on 6.
                            m_nKursor = n2;
                            m_nShiftKursor = m_nKursor;
                            // The full text is laid out again, because a paste with line breaks
                            // changes several paragraphs.
                            ReastaElemendid();
                            Värskenda(true, true, false);
                            return;
                        }
                        n2++;
                    }
                }
            }
        }

        /// <summary>
        /// Tagastab viite valitud elemendile
        /// </summary>
        public BELEMENT TooValitudElement()
        {
            // Returns the element at the selection start, which is the caret's element when
            // nothing is selected. The result is null only if that index lies past the end.
            int n1 = (m_nKursor < m_nShiftKursor) ? m_nKursor : m_nShiftKursor;

            int n0 = 0;
            for (int i = 0; i < m_arrPARAGRAAF.Count; i++)
            {
                BPARAGRAAF cParagraaf = m_arrPARAGRAAF[i];
                for (int t = 0; t < cParagraaf.m_arrELEMENT.Count; t++)
                {
                    if (n0 == n1)
                    {
                        return cParagraaf.m_arrELEMENT[t];
                    }
                    n0++;
                }
            }

            return null;
        }

        /// <summary>
        /// Tagastab viite elemendile antud indeksist
        /// </summary>
        BELEMENT TooElement(int nIndeks)
        {
            // Flat-index lookup over the paragraphs. Returns null past the end.
            int n0 = 0;
            for (int i = 0; i < m_arrPARAGRAAF.Count; i++)
            {
                BPARAGRAAF cParagraaf = m_arrPARAGRAAF[i];
                for (int t = 0; t < cParagraaf.m_arrELEMENT.Count; t++)
                {
                    if (n0 == nIndeks)
                    {
                        return cParagraaf.m_arrELEMENT[t];
                    }
                    n0++;
                }
            }

            return null;
        }

        /// <summary>
        /// Tagastab viite valitud paragraafile
        /// </summary>
        BPARAGRAAF TooValitudParagraaf()
        {
            // The paragraph holding the selection start, found with the same flat count.
            int n1 = (m_nKursor < m_nShiftKursor) ? m_nKursor : m_nShiftKursor;

            int n0 = 0;
            for (int i = 0; i < m_arrPARAGRAAF.Count; i++)
            {
                BPARAGRAAF cParagraaf = m_arrPARAGRAAF[i];
                for (int t = 0; t < cParagraaf.m_arrELEMENT.Count; t++)
                {
                    if (n0 == n1)
                    {
                        return cParagraaf;
                    }
                    n0++;
                }
            }

            return null;
        }

        /// <summary>
        /// Tagastab valitud rea numbri.
        /// 
        /// Arvestab indeksiga
        /// </summary>
        int TooValitudElemendiRida()
        {
            // Uses the caret itself rather than the selection start, and returns the index of its
            // row. Returns 0 when no row holds the caret.
            int n1 = m_nKursor;

            int n0 = 0;
            for (int i = 0; i < m_arrRIDA.Count; i++)
            {
                BRIDA cRida = m_arrRIDA[i];
                for (int t = 0; t < cRida.m_arrELEMENT.Count; t++)
                {
                    if (n0 == n1)
                    {
                        return i;
                    }
                    n0++;
                }
            }

            return 0;
        }

        /// <summary>
        /// Lõika lõikelauale
        /// </summary>
        public void LõikelaudLõika()
        {
            // The copy has to come before the delete, because the delete moves the caret and ends
            // the selection.
            if (m_nKursor != m_nShiftKursor)
            {
                KopeeriLõikelauda();
                KustutaValitudElemendid();
            }
        }

        /// <summary>
        /// Tagastab valitud elementide esimese ja teise indeksi.
        /// 
        /// Kui Valitud puudub siis tagastab indeksid, mille vahel interval on valitud sõna (sõna suurune nagu tabulaadid)
        /// </summary>
        private void TooValitudIndeksid(out int n1, out int n2)
        {
            // With a selection, returns its ends. Without one, returns the word around the caret
            // as a half-open range, looking only inside the caret's row.
            if (m_nKursor != m_nShiftKursor)
            {
                n1 = (m_nKursor < m_nShiftKursor) ? m_nKursor : m_nShiftKursor;
                n2 = (m_nKursor > m_nShiftKursor) ? m_nKursor : m_nShiftKursor;
            }
            else
            {
                // Start and end default to 0, and both are overwritten when the caret's row is
                // found.
                n1 = 0;
                n2 = 0;

                int n0 = 0;
                for (int i = 0; i < m_arrRIDA.Count; i++)
                {
                    BRIDA cRida = m_arrRIDA[i];

                    int n01 = n0;
                    for (int t = 0; t < cRida.m_arrELEMENT.Count; t++)
                    {
                        if (m_nKursor == n0)
                        {
                            BRIDA cRidaHead = cRida;
                            n1 = n01;
                            // The backward scan starts at the element before the caret. The word
                            // begins after the nearest space or tab, or at the row's first
                            // element.
                            for (int t0 = t - 1; t0 >= 0; t0--)
                            {
                                BELEMENT cElement = cRidaHead.m_arrELEMENT[t0];
                                if (cElement.GetType() == typeof(BELMÄRK) && ((BELMÄRK)cElement).m_sMärk == ' ' || cElement.GetType() == typeof(BELTAB))
                                {
                                    n1 = n01 + t0 + 1;
                                    break;
                                }
                            }

                            // The word ends at the next space or tab, which stays outside the
                            // range, or else at the row's last element, also outside. Example: a
                            // row of a, b, space, c, d and mark at indices 0 to 5 with the caret
                            // on 4 gives 3 to 5, the letters c and d. A caret on a space takes
                            // both neighbouring words, because the scans skip the caret's own
                            // element.
                            n2 = n01 + cRidaHead.m_arrELEMENT.Count - 1;
                            for (int t1 = t + 1; t1 < cRidaHead.m_arrELEMENT.Count; t1++)
                            {
                                BELEMENT cElement = cRidaHead.m_arrELEMENT[t1];
                                if (cElement.GetType() == typeof(BELMÄRK) && ((BELMÄRK)cElement).m_sMärk == ' ' || cElement.GetType() == typeof(BELTAB))
                                {
                                    n2 = n01 + t1;
                                    break;
                                }
                            }
                        }
                        n0++;
                    }
                }
            }
        }

        /// <summary>
        /// Vormindab valitud paragraafi:
        ///     Joondus
        /// </summary>
        public void VormindaParagraaf(PVORMINDA vorminda)
        {
            // Both ends count here, so with no selection the caret's own paragraph is formatted.
            int n1 = (m_nKursor < m_nShiftKursor) ? m_nKursor : m_nShiftKursor;
            int n2 = (m_nKursor > m_nShiftKursor) ? m_nKursor : m_nShiftKursor;

            int n0 = 0;
            for (int i = 0; i < m_arrPARAGRAAF.Count; i++)
            {
                BPARAGRAAF cParagraaf = m_arrPARAGRAAF[i];
                for (int t = 0; t < cParagraaf.m_arrELEMENT.Count; t++)
                {
                    BELEMENT cElement = cParagraaf.m_arrELEMENT[t];

                    // Vormindab paragraafi, kui selles on valitud element; ülejäänud paragraafi elemendid jäetakse vahele
                    if (n1 <= n0 && n2 >= n0)
                    {
                        // Only alignment requests change anything. Requests of other PVORMINDA
                        // types still lead to a new layout and a redraw.
                        if (vorminda.m_TÜÜP == PVORMINDA.TÜÜP.JOONDUS)
                        {
                            // Maps the toolbar's PARLÕIK alignment onto the paragraph's own
                            // HoriJoondus values.
                            switch ((PARLÕIK.JOONDUS)vorminda.m_oVäärtus)
                            {
                                case PARLÕIK.JOONDUS.VASAKUL:
                                    cParagraaf.m_Joondus = BPARAGRAAF.HoriJoondus.VASAK;
                                    break;
                                case PARLÕIK.JOONDUS.KESKEL:
                                    cParagraaf.m_Joondus = BPARAGRAAF.HoriJoondus.KESK;
                                    break;
                                case PARLÕIK.JOONDUS.PAREMAL:
                                    cParagraaf.m_Joondus = BPARAGRAAF.HoriJoondus.PAREM;
                                    break;
                                case PARLÕIK.JOONDUS.RÖÖBITI:
                                    cParagraaf.m_Joondus = BPARAGRAAF.HoriJoondus.RÖÖP;
                                    break;
                            }
                        }

                        // Jumps to the next paragraph's first index: with the paragraph starting
                        // at s, element t sits at s + t, and adding Count - t gives s + Count.
                        n0 += cParagraaf.m_arrELEMENT.Count - t;
                        break;
                    }
                    n0++;
                }
            }

            ReastaElemendid();
            Värskenda(true, true, false);
            // Focus comes back here, so typing continues in the box after a toolbar click.
            Focus();
        }

        /// <summary>
        /// Vormindab elemendi:
        ///     Kiri
        ///     Paks
        ///     Kursiiv
        ///     
        ///     Esiletõst
        ///     
        ///     Üla- ja alaindeks
        /// </summary>
        public void VormindaElement(EVORMINDA vorminda)
        {
            int n1, n2;
            // Targets the selection, or with no selection the word around the caret, half-open. A
            // caret on a row holding only its mark gives an empty range, and nothing changes.
            TooValitudIndeksid(out n1, out n2);
            int n0 = 0;
            for (int i = 0; i < m_arrPARAGRAAF.Count; i++)
            {
                BPARAGRAAF cParagraaf = m_arrPARAGRAAF[i];
                for (int t = 0; t < cParagraaf.m_arrELEMENT.Count; t++)
                {
                    // Vormindab valitud elemendi
                    if (n1 <= n0 && n2 > n0)
                    {
                        BELEMENT cElement = cParagraaf.m_arrELEMENT[t];
                        // Each element's m_KIRI is changed in place. The elements made in this
                        // file each got their own Klooni copy, so formatting a range leaves
                        // neighbours outside it unchanged.
                        switch (vorminda.m_TÜÜP)
                        {
                            case EVORMINDA.TÜÜP.KIRI:
                                // A whole font is cloned, so the request's object is not shared
                                // with the elements.
                                cElement.m_KIRI = (vorminda.m_oVäärtus as BKIRI).Klooni();
                                break;
                            case EVORMINDA.TÜÜP.KIRJATÜÜP:
                                cElement.m_KIRI.m_strKirjatüüp = vorminda.m_oVäärtus.ToString();
                                break;
                            case EVORMINDA.TÜÜP.KIRJASUURUS:
                                cElement.m_KIRI.m_nSuurus = (int)vorminda.m_oVäärtus;
                                break;
                            case EVORMINDA.TÜÜP.PAKS:
                                cElement.m_KIRI.m_bPaks = (bool)vorminda.m_oVäärtus;
                                break;
                            case EVORMINDA.TÜÜP.KALDKIRI:
                                cElement.m_KIRI.m_bKaldkiri = (bool)vorminda.m_oVäärtus;
                                break;
                            case EVORMINDA.TÜÜP.ALLAJOONITUD:
                                cElement.m_KIRI.m_bAllakriipsutatud = (bool)vorminda.m_oVäärtus;
                                break;
                            case EVORMINDA.TÜÜP.LÄBIJOONITUD:
                                cElement.m_KIRI.m_bLäbikriipsutatud = (bool)vorminda.m_oVäärtus;
                                break;
                            case EVORMINDA.TÜÜP.KIRJAVÄRV:
                                cElement.m_KIRI.m_nKirjavärv = (int)vorminda.m_oVäärtus;
                                break;
                            case EVORMINDA.TÜÜP.ESILETÕST:
                                cElement.m_nEsiletõst = (int)vorminda.m_oVäärtus;
                                break;
                            // Superscript and subscript exclude each other: switching one on
                            // switches the other off, while switching one off leaves the other as
                            // it is.
                            case EVORMINDA.TÜÜP.ÜLAINDEKS:
                                cElement.m_KIRI.m_bÜlaindeks = (bool)vorminda.m_oVäärtus;
                                if (cElement.m_KIRI.m_bÜlaindeks == true)
                                {
                                    cElement.m_KIRI.m_bAlaindeks = false;
                                }
                                break;
                            case EVORMINDA.TÜÜP.ALAINDEKS:
                                cElement.m_KIRI.m_bAlaindeks = (bool)vorminda.m_oVäärtus;
                                if (cElement.m_KIRI.m_bAlaindeks == true)
                                {
                                    cElement.m_KIRI.m_bÜlaindeks = false;
                                }
                                break;
                        }

                        // The size is worked out again because font changes alter the element's
                        // width and height, which the layout then uses.
                        if (cElement.GetType() == typeof(BELMÄRK))
                        {
                            ((BELMÄRK)cElement).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement.GetType() == typeof(BELENTER))
                        {
                            ((BELENTER)cElement).ArvutaSuurus(m_nSuum);
                        }
                        else if (cElement.GetType() == typeof(BELTAB))
                        {
                            ((BELTAB)cElement).ArvutaSuurus(m_nSuum);
                        }
                    }
                    n0++;
                }
            }

            ReastaElemendid();
            Värskenda(true, true, false);
            Focus();
        }

        /// <summary>
        /// Sätib valitud paragraafide joonduse ja reamurdmise
        /// </summary>
        void SätiParagraaf(
            BPARAGRAAF.HoriJoondus Joondus,
            bool bMurraRida
        )
        {
            // Sets alignment and wrapping on each paragraph that holds an element in the inclusive
            // range from TooValitudIndeksid. A paragraph hit several times just gets the same
            // values again.
            int n1, n2;
            TooValitudIndeksid(out n1, out n2);
            int n0 = 0;
            for (int i = 0; i < m_arrPARAGRAAF.Count; i++)
            {
                BPARAGRAAF cParagraaf = m_arrPARAGRAAF[i];
                for (int t = 0; t < cParagraaf.m_arrELEMENT.Count; t++)
                {
                    if (n1 <= n0 && n2 >= n0)
                    {
                        cParagraaf.m_Joondus = Joondus;
                        cParagraaf.m_bMurraRida = bMurraRida;
                    }
                    n0++;
                }
            }

            ReastaElemendid();
            Värskenda(true, true, false);
        }

        /// <summary>
        /// Sätib paragraafi joonduse
        /// </summary>
        public void SätiParagraaf(BPARAGRAAF.HoriJoondus Joondus)
        {
            // Same as the private overload, but it sets alignment only and keeps each paragraph's
            // wrap flag.
            int n1, n2;
            TooValitudIndeksid(out n1, out n2);
            int n0 = 0;
            for (int i = 0; i < m_arrPARAGRAAF.Count; i++)
            {
                BPARAGRAAF cParagraaf = m_arrPARAGRAAF[i];
                for (int t = 0; t < cParagraaf.m_arrELEMENT.Count; t++)
                {
                    if (n1 <= n0 && n2 >= n0)
                    {
                        cParagraaf.m_Joondus = Joondus;
                    }
                    n0++;
                }
            }

            ReastaElemendid();
            Värskenda(true, true, false);
        }

        /// <summary>
        /// Override system key down
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            // Strip Shift
            switch (keyData & ~Keys.Shift)
            {
                // Arrows, Tab and Escape, with or without Shift, are claimed as input. They then
                // reach KeyDown instead of moving focus or acting on the form.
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
            // Other keys go to the base check with Shift removed.
            return base.IsInputKey(keyData & ~Keys.Shift);
        }

        /// <summary>
        /// Lülita suurendamiskordaja ja kaudselt ka pildi suurus
        /// </summary>
        /// <param name="nSuum">Suurendusvalem>0</param>
        private void Suumi(int nSuum)
        {
            // Stores the zoom, then sizes every element again at the new value, whatever its type.
            m_nSuum = nSuum;
            for (int i = 0; i < m_arrPARAGRAAF.Count; i++)
            {
                BPARAGRAAF cParagraaf = m_arrPARAGRAAF[i];
                for (int t = 0; t < cParagraaf.m_arrELEMENT.Count; t++)
                {
                    BELEMENT cElement = cParagraaf.m_arrELEMENT[t];
                    if (cElement.GetType() == typeof(BELMÄRK))
                    {
                        ((BELMÄRK)cElement).ArvutaSuurus(nSuum);
                    }
                    else if (cElement.GetType() == typeof(BELENTER))
                    {
                        ((BELENTER)cElement).ArvutaSuurus(m_nSuum);
                    }
                    else if (cElement.GetType() == typeof(BELTAB))
                    {
                        ((BELTAB)cElement).ArvutaSuurus(m_nSuum);
                    }
                }
            }

            // Rows are rebuilt from the new sizes and the text is redrawn with the anchor kept.
            ReastaElemendid();

            Värskenda(false, true, false);
        }

        /// <summary>
        /// Loob tekstikoopia
        /// </summary>
        public List<BPARAGRAAF> TeeKoopia()
        {
            // Deep copy: each paragraph is new and keeps its wrap and alignment, and each element
            // becomes a new object of the same exact type with a cloned font, the same highlight
            // and the same character. Rows are not copied and no sizes are computed; ArvutaSuurus,
            // as Suumi runs it, gives the copies their sizes.
            List<BPARAGRAAF> arrKoopia = new List<BPARAGRAAF>();

            for (int i = 0; i < m_arrPARAGRAAF.Count; i++)
            {
                BPARAGRAAF cParagraaf = m_arrPARAGRAAF[i];
                BPARAGRAAF cParagraafHead = new BPARAGRAAF();
                cParagraafHead.m_bMurraRida = cParagraaf.m_bMurraRida;
                cParagraafHead.m_Joondus = cParagraaf.m_Joondus;

                for (int t = 0; t < cParagraaf.m_arrELEMENT.Count; t++)
                {
                    BELEMENT cElement = cParagraaf.m_arrELEMENT[t];

                    // Exact type tests mean an element of any other type is left out of the copy.
                    if (cElement.GetType() == typeof(BELENTER))
                    {
                        BELENTER cNewElement = new BELENTER();
                        cNewElement.m_KIRI = cElement.m_KIRI.Klooni();
                        cNewElement.m_nEsiletõst = cElement.m_nEsiletõst;
                        cParagraafHead.m_arrELEMENT.Add(cNewElement);
                    }
                    if (cElement.GetType() == typeof(BELTAB))
                    {
                        BELTAB cNewElement = new BELTAB();
                        cNewElement.m_KIRI = cElement.m_KIRI.Klooni();
                        cNewElement.m_nEsiletõst = cElement.m_nEsiletõst;
                        cParagraafHead.m_arrELEMENT.Add(cNewElement);
                    }
                    if (cElement.GetType() == typeof(BELMÄRK))
                    {
                        BELMÄRK cNewElement = new BELMÄRK();
                        cNewElement.m_sMärk = ((BELMÄRK)cElement).m_sMärk;
                        cNewElement.m_KIRI = cElement.m_KIRI.Klooni();
                        cNewElement.m_nEsiletõst = cElement.m_nEsiletõst;
                        cParagraafHead.m_arrELEMENT.Add(cNewElement);
                    }
                }

                arrKoopia.Add(cParagraafHead);
            }

            return arrKoopia;
        }

        /// <summary>
        /// Tekstiboksi eel
        /// </summary>
        public void ValmistaBoksEtte()
        {
            // Gives each paragraph now in m_arrPARAGRAAF one empty row of its own, in paragraph
            // order, ready for ReastaRead.
            for (int i = 0; i < m_arrPARAGRAAF.Count; i++)
            {
                BPARAGRAAF cParagraaf = m_arrPARAGRAAF[i];
                BRIDA cRida = new BRIDA();
                cRida.m_PARAGRAAF = cParagraaf;
                m_arrRIDA.Add(cRida);
            }

            m_nKursor = 0;
            m_nShiftKursor = 0;
            m_bInsertSees = false;
            // Caret, anchor and overwrite mode start over, and Suumi sizes every element, lays the
            // text out and draws it.
            Suumi(m_nSuum);
        }

        /// <summary>
        /// Sisesta klaviatuurilt mõni sümbol
        /// </summary>
        public void LisaSümbol(string strKirjatüüp, char sMärk)
        {
            // Inserts one character before the caret in the given font family. It keeps the caret
            // element's other font settings and its highlight, and unlike LisaMärk it has no
            // overwrite mode and no filter for control characters.
            KustutaValitudElemendid();

            int n0 = 0;
            for (int i = 0; i < m_arrPARAGRAAF.Count; i++)
            {
                BPARAGRAAF cParagraaf = m_arrPARAGRAAF[i];
                for (int t = 0; t < cParagraaf.m_arrELEMENT.Count; t++)
                {
                    if (n0 == m_nKursor)
                    {
                        BELEMENT cVanaElement = cParagraaf.m_arrELEMENT[t];
                        BELMÄRK cElement = new BELMÄRK();
                        cElement.m_sMärk = sMärk;
                        cElement.m_KIRI = cVanaElement.m_KIRI.Klooni();
                        // Only the family changes on the clone, so size, style and colour come
                        // from the element at the caret.
                        cElement.m_KIRI.m_strKirjatüüp = strKirjatüüp;
                        cElement.m_nEsiletõst = cVanaElement.m_nEsiletõst;
                        cElement.ArvutaSuurus(m_nSuum);
                        cParagraaf.m_arrELEMENT.Insert(t, cElement);

                        m_nKursor++;
                        m_nShiftKursor = m_nKursor;
                        cParagraaf.ReastaRead(m_arrRIDA, TooAknaLaius());
                        Värskenda(true, false, false);
                        // Takes focus back from whatever control called this, so the caret shows
                        // and typing continues here.
                        Focus();

                        return;
                    }
                    n0++;
                }
            }
        }

        /// <summary>
        /// Vorminda kiri
        /// </summary>
        public void VormindaKiri()
        {
        }
    }
}
