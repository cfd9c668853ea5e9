using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using PDF_Builder.element;
using PDF_Builder.valem;
using System.Drawing.Imaging;
using PDF_Builder.tekstiboks;
using PDF_Builder.diagramm;
using PDF_Builder.objekt;
using Microsoft.Win32;
using PDF_Builder.dialoog;

namespace PDF_Builder.dokboks
{
    /// <summary>
    /// The editing methods here keep every paragraph ending in an ELENTER: LooEnter creates one,
    /// Return and pasted newlines give the first half a new ELENTER while the tail keeps the old
    /// one, and KustutaElement never removes a paragraph's last element unless it is an ELENTER
    /// being merged with the next paragraph. Because of this, the caret can sit before the final
    /// paragraph mark but never past it.
    /// </summary>
    public class DokÜmbris : Control
    {
        /// <summary>
        /// Child control that shows the painted bitmap. Its client size sets the scroll ranges, and
        /// points in its client area plus the scroll-bar values give document coordinates.
        /// </summary>
        private DokVaade m_cVaade;
        private HoriJoonlaud m_cHoriJoonlaud;
        private VertJoonlaud m_cVertJoonlaud;
        private HScrollBar m_cHoriKerija;
        private VScrollBar m_cVertKerija;
        /// <summary>
        /// Caret as a flat element index: the paragraphs' element lists are counted in order from
        /// 0, and the caret sits before the element with this index. Movement keeps it between 0
        /// and TooMaksKursor() - 1.
        /// </summary>
        private int m_nKursor;
        /// <summary>
        /// Selection anchor in the same index space. The selection is the half-open range from the
        /// smaller to the larger of this and m_nKursor. Example: caret 7 and anchor 3 select
        /// elements 3, 4, 5 and 6, and equal values select nothing.
        /// </summary>
        private int m_nShiftKursor;
        /// <summary>
        /// Toggled by the Insert key. When true, LisaMärk overwrites a character element at the
        /// caret instead of inserting before it.
        /// </summary>
        private bool m_bInsertSees;
        /// <summary>
        /// Paragraphs in document order. Every flat-index loop in this class walks these element
        /// lists, so their order defines caret positions.
        /// </summary>
        public List<LÕIK> m_arrLÕIK;
        /// <summary>
        /// Row list for the whole document. Each row points to its paragraph through m_Lõik, and
        /// Home, End, word selection and Return all walk it in order, so the rows of one paragraph
        /// are kept together and in paragraph order.
        /// </summary>
        public List<PARRIDA> m_arrRIDA;
        /// <summary>
        /// Zoom in percent. Sizes computed with 100 decide page breaks, and sizes computed with
        /// this value place things on screen.
        /// </summary>
        public int m_nSuum;
        /// <summary>
        /// Off-screen bitmap the current view is painted into before one DrawImage copies it to
        /// m_cVaade. KüljendaAknad recreates it whenever the view size changes.
        /// </summary>
        private Bitmap m_bmGraafika;
        private Graphics m_gGraafika;
        /// <summary>
        /// Index into m_arrEPOSITSIOON of the element whose formula, text box or chart editor was
        /// last opened. PeidaTekstiboks and PeidaValemiBoks write the edited content back to the
        /// element at this index.
        /// </summary>
        private int m_nRediKursor;
        /// <summary>
        /// Draft-view offset added to every position in the draft layout. SulgeDokument sets it to
        /// (10, 4).
        /// </summary>
        private Point m_ptServ;
        /// <summary>
        /// Default tab measure passed to every JoondaLõik call.
        /// </summary>
        public MÕÕT m_mTABULAATOR;
        public MÕÕT.MÕÕTÜHIK m_MÕÕTÜHIK;
        public string m_strFailinimi;
        /// <summary>
        /// Set by AlustaKirjutamist when a keystroke inserts content. The timer clears it once more
        /// than a second has passed since m_dtKirjutamine.
        /// </summary>
        private bool m_bKirjuta;
        private DateTime m_dtKirjutamine;
        private System.Windows.Forms.Timer m_tAegur;
        /// <summary>
        /// Selects the layout that Värskenda computes and Joonista paints.
        /// </summary>
        public VAADE m_VAADE;
        public LEHT m_LEHT;
        /// <summary>
        /// Top offset of the first page and the gap between pages, in screen pixels.
        /// VärskendaKüljendivaade recomputes both from the zoom: 20 and 10 at 100%, 30 and 15 at
        /// 150%.
        /// </summary>
        private int m_nLeheNiheÜlevalt;
        private int m_nLehtedeVahe;
        /// <summary>
        /// Screen x of the text origin in the page view: the page is centred in the control, then
        /// shifted right by the page's left margin.
        /// </summary>
        private int m_nX0punkt;
        /// <summary>
        /// One entry per element, in flat-index order, rebuilt by every Värskenda. Entry i is the
        /// element at caret index i, with its row and page numbers and its rectangles in document
        /// coordinates.
        /// </summary>
        public List<EPOSITSIOON> m_arrEPOSITSIOON;
        /// <summary>
        /// Page rectangles in document coordinates, one per page in the page view.
        /// EPOSITSIOON.m_nLeht indexes this list.
        /// </summary>
        public List<Rectangle> m_arrLEHTPOSITSIOON;
        /// <summary>
        /// Active resize handle: 0 means no drag, 1 to 8 are the handles named at the assignment in
        /// HiirAlla.
        /// </summary>
        private int m_nVedaja;
        /// <summary>
        /// Mouse point at drag start in document coordinates, the element box at drag start, and
        /// the live box that mouse moves recompute from those two.
        /// </summary>
        private Point m_ptVedaja;
        private Rectangle m_rVedaja;
        private Rectangle m_rUusVedaja;
        public TekstiboksÜmbris m_cTekstiboks;
        public ValemiBoks m_cValemiBoks;
        public DiagrammRaam m_cDiagrammRaam;
        private TekstiboksRaam m_cTekstiboksRaam;
        private ValemRaam m_cValemRaam;
        public RaamAken m_cRaam;
        /// <summary>
        /// Cleared by any Värskenda call with bMuutus true and set again by SulgeDokument.
        /// </summary>
        public bool m_bSalvestatud;
        /// <summary>
        /// While false, Värskenda returns immediately, so nothing is laid out or painted.
        /// </summary>
        public bool m_bAvatud;

        /// <summary>
        /// Builds the child controls, the editors and empty collections, then resets state and
        /// creates one empty paragraph. The calls run in an order that keeps the first refresh from
        /// reading empty lists or a missing timer.
        /// </summary>
        public DokÜmbris(RaamAken cRaam)
        {
            m_cRaam = cRaam;

            // Placeholder bitmap so m_gGraafika is never null before KüljendaAknad can size the
            // buffer to the view.
            m_bmGraafika = new Bitmap(1, 1);
            m_gGraafika = Graphics.FromImage(m_bmGraafika);

            m_cVaade = new DokVaade(this);
            m_cHoriJoonlaud = new HoriJoonlaud(this);
            m_cVertJoonlaud = new VertJoonlaud(this);
            m_cHoriKerija = new HScrollBar();
            m_cVertKerija = new VScrollBar();

            // Rulers, view and scroll bars are placed by KüljendaAknad on each Layout and Resize.
            this.Controls.Add(m_cVaade);
            this.Controls.Add(m_cHoriJoonlaud);
            this.Controls.Add(m_cVertJoonlaud);
            this.Controls.Add(m_cHoriKerija);
            this.Controls.Add(m_cVertKerija);

            // The text box and formula editors are children of the view, so their bounds are view
            // coordinates. KuvaTekstiboks and KuvaValemiBoks place them over the edited element.
            m_cTekstiboks = new TekstiboksÜmbris(this);
            m_cTekstiboks.Hide();
            m_cVaade.Controls.Add(m_cTekstiboks);
            m_cValemiBoks = new ValemiBoks(this);
            m_cValemiBoks.Hide();
            m_cVaade.Controls.Add(m_cValemiBoks);
            // The chart frame and the two editor frames are not added to Controls. They stay
            // hidden until an editor is opened.
            m_cDiagrammRaam = new DiagrammRaam(this);
            m_cDiagrammRaam.Hide();

            m_cTekstiboksRaam = new TekstiboksRaam();
            m_cTekstiboksRaam.Hide();

            m_cValemRaam = new ValemRaam();
            m_cValemRaam.Hide();

            m_arrLÕIK = new List<LÕIK>();
            m_arrRIDA = new List<PARRIDA>();
            m_arrEPOSITSIOON = new List<EPOSITSIOON>();
            m_arrLEHTPOSITSIOON = new List<Rectangle>();

            // Must run after the lists exist, because it clears them, and before the Tick
            // subscription below, because it creates m_tAegur. It leaves m_bAvatud false.
            SulgeDokument();
            // Refreshing is enabled only now, so the LooEnter call below is the first one that
            // lays out and paints.
            m_bAvatud = true;

            // Gives the document its one required paragraph. Värskenda reads
            // m_arrEPOSITSIOON[m_nKursor], and that throws on an empty document.
            this.LooEnter();

            this.Layout += new LayoutEventHandler(DokÜmbris_Layout);
            this.Resize += new EventHandler(DokÜmbris_Resize);

            // Subscribes to the timer created by the SulgeDokument call above.
            this.m_tAegur.Tick += new EventHandler(M_tAegur_Tick);

            this.KeyPress += new KeyPressEventHandler(DokÜmbris_KeyPress);
            this.KeyDown += new KeyEventHandler(DokÜmbris_KeyDown);

            this.m_cHoriKerija.Scroll += new ScrollEventHandler(M_cHoriKerija_Scroll);
            this.m_cVertKerija.Scroll += new ScrollEventHandler(M_cVertKerija_Scroll);

            this.MouseWheel += new MouseEventHandler(DokÜmbris_MouseWheel);

            this.GotFocus += new EventHandler(DokÜmbris_GotFocus);
            this.LostFocus += new EventHandler(DokÜmbris_LostFocus);
        }

        /// <summary>
        /// Resets every document setting to its default and empties the content, leaving no
        /// paragraphs and m_bAvatud false. A caller has to add at least one paragraph and set
        /// m_bAvatud before the next Värskenda, or nothing is drawn.
        /// </summary>
        public void SulgeDokument()
        {
            m_nKursor = 0;
            m_nShiftKursor = 0;
            m_bInsertSees = false;
            m_arrLÕIK.Clear();
            m_arrRIDA.Clear();
            // Zoom 100, draft offset (10, 4), page view, a 1,41 cm default tab and centimetres as
            // the ruler unit.
            m_nSuum = 100;
            m_ptServ = new Point(10, 4);
            m_VAADE = VAADE.KÜLJENDIVAADE;
            m_mTABULAATOR = new MÕÕT();
            m_mTABULAATOR.SätiMõõt("1,41 cm", MÕÕT.MÕÕTÜHIK.CM);
            m_MÕÕTÜHIK = MÕÕT.MÕÕTÜHIK.CM;
            m_bSalvestatud = true;
            m_strFailinimi = "";
            m_bKirjuta = false;
            m_dtKirjutamine = DateTime.Now;
            // A new 100 ms timer is created each time this runs.
            m_tAegur = new System.Windows.Forms.Timer();
            m_tAegur.Interval = 100;
            m_tAegur.Start();
            m_LEHT = new LEHT();
            m_nLeheNiheÜlevalt = 10;
            m_nLehtedeVahe = 20;
            m_nX0punkt = 0;
            m_arrEPOSITSIOON.Clear();
            m_arrLEHTPOSITSIOON.Clear();
            m_nVedaja = 0;

            m_bAvatud = false;
        }

        /// <summary>
        /// Repaints without moving the view, because the caret and object handles are drawn only
        /// while the control is focused.
        /// </summary>
        private void DokÜmbris_LostFocus(object sender, EventArgs e)
        {
            Värskenda(false, true, false, false);
        }

        private void DokÜmbris_GotFocus(object sender, EventArgs e)
        {
            Värskenda(false, true, false, false);
        }

        /// <summary>
        /// Each wheel event scrolls exactly 30 pixels up or down, whatever the size of Delta, and
        /// clamps the result to the scroll bar's range. Example: Value 20 and wheel up gives 20 -
        /// 30 &lt; 0, so Value becomes Minimum.
        /// </summary>
        private void DokÜmbris_MouseWheel(object sender, MouseEventArgs e)
        {
            // Takes focus so the following keystrokes reach KeyDown and KeyPress.
            this.Focus();
            if (e.Delta > 0)
            {
                //Scroll up
                if (m_cVertKerija.Value - 30 >= m_cVertKerija.Minimum)
                {
                    m_cVertKerija.Value -= 30;
                }
                else
                {
                    m_cVertKerija.Value = m_cVertKerija.Minimum;
                }
            }
            else
            {
                //Scroll down
                if (m_cVertKerija.Value + 30 <= m_cVertKerija.Maximum)
                {
                    m_cVertKerija.Value += 30;
                }
                else
                {
                    m_cVertKerija.Value = m_cVertKerija.Maximum;
                }
            }

            // bBlokeeriKursor true keeps the selection anchor, and bNäitaKursor false leaves the
            // new scroll position alone instead of pulling it back to the caret.
            Värskenda(false, true, false, false);
        }

        /// <summary>
        /// Only repaints. Drawing reads the scroll-bar values directly when it converts document
        /// coordinates to view coordinates.
        /// </summary>
        private void M_cVertKerija_Scroll(object sender, ScrollEventArgs e)
        {
            this.Focus();
            Värskenda(false, true, false, false);
        }

        private void M_cHoriKerija_Scroll(object sender, ScrollEventArgs e)
        {
            this.Focus();
            Värskenda(false, true, false, false);
        }

        /// <summary>
        /// Navigation and editing keys go to KlahvAlla, and typed characters arrive separately
        /// through KeyPress.
        /// </summary>
        private void DokÜmbris_KeyDown(object sender, KeyEventArgs e)
        {
            KlahvAlla(e.KeyCode, e.Shift, e.Control);
        }

        /// <summary>
        /// KeyPress also fires for Tab, Enter and Backspace with control characters below ' '.
        /// LisaMärk ignores those, so KlahvAlla's handling of the same keys is not doubled.
        /// </summary>
        private void DokÜmbris_KeyPress(object sender, KeyPressEventArgs e)
        {
            LisaMärk(e.KeyChar);
        }

        /// <summary>
        /// Reports arrows, Tab and Escape as input keys, alone or with Shift, so Windows Forms
        /// delivers them to KeyDown instead of using them for focus navigation.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            // Removing the Shift bit lets Shift+arrow match the same cases, which selection by
            // keyboard needs.
            keyData &= ~Keys.Shift;

            switch (keyData)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                case Keys.Tab:
                case Keys.Escape:
                    return true;
                default:
                    break;
            }

            return base.IsInputKey(keyData);
        }

        /// <summary>
        /// Clears the typing flag once more than one second has passed since the last
        /// AlustaKirjutamist. Example: the last keystroke at t = 0 s and ticks every 100 ms clear
        /// it at the first tick after 1.0 s.
        /// </summary>
        private void M_tAegur_Tick(object sender, EventArgs e)
        {
            if (m_bKirjuta)
            {
                TimeSpan cVahe = DateTime.Now - m_dtKirjutamine;
                if (cVahe.TotalSeconds > 1d)
                {
                    m_bKirjuta = false;
                }
            }
        }

        /// <summary>
        /// Appends one paragraph that holds only a paragraph mark, together with its single row,
        /// then lays it out and refreshes. The element list and the row list get the same ELENTER
        /// instance, so the flat index and the row index both start at it.
        /// </summary>
        public void LooEnter()
        {
            ELENTER m_tempEnter = new ELENTER();
            // Sizes the mark at the current zoom before layout, because row heights come from
            // element sizes.
            m_tempEnter.ArvutaSuurus(m_nSuum);

            LÕIK m_tempParagraph = new LÕIK();
            m_tempParagraph.m_arrELEMENT.Add(m_tempEnter);
            m_arrLÕIK.Add(m_tempParagraph);

            PARRIDA m_tempTextLine = new PARRIDA();
            // The back link from row to paragraph is what KustutaElement and Return use to find
            // and remove or insert rows of a paragraph.
            m_tempTextLine.m_Lõik = m_tempParagraph;
            m_tempTextLine.m_arrELEMENT.Add(m_tempEnter);
            m_arrRIDA.Add(m_tempTextLine);

            // Arguments: the shared row list, the page text width at the current zoom, the same
            // width at 100, the zoom and the default tab.
            m_tempParagraph.JoondaLõik(m_arrRIDA, m_LEHT.TooLaius(m_nSuum), m_LEHT.TooLaius(100), m_nSuum, m_mTABULAATOR);
            Värskenda(false, false, false, false);
        }

        /// <summary>
        /// Marks typing active and restarts the one-second window that M_tAegur_Tick checks.
        /// </summary>
        public void AlustaKirjutamist()
        {
            if (!m_bKirjuta)
            {
                m_bKirjuta = true;
            }

            m_dtKirjutamine = DateTime.Now;
        }

        private void LõpetaKirjutamine()
        {
            if (m_bKirjuta)
            {
                m_bKirjuta = false;
            }
        }

        private void DokÜmbris_Resize(object sender, EventArgs e)
        {
            KüljendaAknad();
        }

        private void DokÜmbris_Layout(object sender, LayoutEventArgs e)
        {
            KüljendaAknad();
        }

        /// <summary>
        /// Lays out the children inside the client area. Worked example: client 800x600, ruler
        /// thickness 20 and scroll bars 17 wide put the horizontal ruler at (20, 0, 780, 20), the
        /// vertical ruler at (0, 20, 20, 580), the view at (20, 20, 763, 563), the horizontal bar
        /// along the bottom and the vertical bar along the right.
        /// </summary>
        private void KüljendaAknad()
        {
            Size m_tempSize = this.ClientSize;

            // One value is used as both the horizontal ruler's height and the vertical ruler's
            // width, which leaves a square empty corner at the top left.
            int nJoonlaudSuurus = m_cHoriJoonlaud.TooKõrgus();

            m_cHoriJoonlaud.SetBounds(nJoonlaudSuurus, 0, m_tempSize.Width - nJoonlaudSuurus, nJoonlaudSuurus);
            m_cVertJoonlaud.SetBounds(0, nJoonlaudSuurus, nJoonlaudSuurus, m_tempSize.Height - nJoonlaudSuurus);
            m_cVaade.SetBounds(nJoonlaudSuurus, nJoonlaudSuurus, m_tempSize.Width - (nJoonlaudSuurus + SystemInformation.VerticalScrollBarWidth), m_tempSize.Height - (nJoonlaudSuurus + SystemInformation.HorizontalScrollBarHeight));

            m_cHoriKerija.SetBounds(nJoonlaudSuurus, m_tempSize.Height - SystemInformation.HorizontalScrollBarHeight, m_tempSize.Width - (nJoonlaudSuurus + SystemInformation.VerticalScrollBarWidth), SystemInformation.HorizontalScrollBarHeight);
            m_cVertKerija.SetBounds(m_tempSize.Width - SystemInformation.VerticalScrollBarWidth, nJoonlaudSuurus, SystemInformation.VerticalScrollBarWidth, m_tempSize.Height - (nJoonlaudSuurus + SystemInformation.HorizontalScrollBarHeight));

            // A minimized or very small window gives a zero or negative view size, and a Bitmap of
            // that size cannot be created, so the old buffer is kept until the view has a real
            // size again.
            if (m_cVaade.Width > 0 && m_cVaade.Height > 0)
            {
                // The old bitmap and its Graphics are disposed before they are replaced, so each
                // resize does not leave GDI objects behind.
                m_bmGraafika.Dispose();
                m_gGraafika.Dispose();
                m_bmGraafika = new Bitmap(m_cVaade.Width, m_cVaade.Height);
                m_gGraafika = Graphics.FromImage(m_bmGraafika);

                Värskenda(false, true, false, false);
            }
        }

        /// <summary>
        /// Paints the current layout into the given Graphics. A view value other than the two
        /// listed paints nothing.
        /// </summary>
        public void Joonista(Graphics g)
        {
            switch (m_VAADE)
            {
                case VAADE.KÜLJENDIVAADE: JoonistaKüljendivaade(g); break;
                case VAADE.MUSTAND: JoonistaMustand(g); break;
                default: break;
            }
        }
        /// <summary>
        /// Draws one empty page. rLeht is in document coordinates and is shifted by the scroll
        /// values into view coordinates. Rectangle is a struct, so the Offset does not change the
        /// caller's value. The left and top edges get a lighter gray and the right and bottom edges
        /// a darker gray, which gives the page a raised edge.
        /// </summary>
        private void JoonistaTühiLeht(Graphics g, Rectangle rLeht)
        {
            rLeht.Offset(-m_cHoriKerija.Value, -m_cVertKerija.Value);
            g.FillRectangle(SystemBrushes.Window, rLeht);

            Point[] ptKollane = {
                                    new Point(rLeht.Left, rLeht.Bottom),
                                    new Point(rLeht.Left, rLeht.Top),
                                    new Point(rLeht.Right, rLeht.Top)
                                };

            using (Pen pKollane = new Pen(Color.FromArgb(210, 210, 210)))
                g.DrawLines(pKollane, ptKollane);
            // The bottom line ends one pixel left of the page so it meets the lighter left edge at
            // the corner.
            Point[] ptSinine ={
                                    new Point(rLeht.Right, rLeht.Top),
                                    new Point(rLeht.Right, rLeht.Bottom),
                                    new Point(rLeht.Left - 1, rLeht.Bottom)
                              };

            using (Pen pSinine = new Pen(Color.FromArgb(160, 160, 160)))
                g.DrawLines(pSinine, ptSinine);
        }
        /// <summary>
        /// Paints the page view in three passes over the same layout that VärskendaKüljendivaade
        /// computes: pages, list markers and elements first, then the caret or object handles, then
        /// the resize outline if a drag is in progress. The caret pass runs after all text is
        /// painted, so a later row never covers handles that reach outside their element. Both
        /// passes repeat the same page-break walk, so positions here must stay in step with
        /// VärskendaKüljendivaade.
        /// </summary>
        private void JoonistaKüljendivaade(Graphics g)
        {
            // Everything outside the pages shows the system workspace colour.
            g.FillRectangle(SystemBrushes.AppWorkspace, m_cVaade.ClientRectangle);

            // Selection bounds: elements with nKursor1 <= index < nKursor2 are painted as
            // selected.
            int nKursor1 = (m_nKursor < m_nShiftKursor) ?
                             m_nKursor : m_nShiftKursor;
            int nKursor2 = (m_nKursor > m_nShiftKursor) ?
                             m_nKursor : m_nShiftKursor;

            // The whole control's client rectangle is used as the visible band in the overlap
            // tests, not the view's.
            Rectangle m_tempRect = this.ClientRectangle;

            // The first element's font is the starting cache value. A new Font is created only
            // when an element's KIRI differs (OnSama), so a run of same-styled characters shares
            // one Font. This reads m_arrRIDA[0].m_arrELEMENT[0], so at least one row with an
            // element has to exist.
            KIRI m_tempFontProps = m_arrRIDA[0].m_arrELEMENT[0].m_KIRI;
            Font m_tempFont = m_tempFontProps.TooFont(m_nSuum, true);

            int nEsiletõst = m_arrRIDA[0].m_arrELEMENT[0].m_nEsiletõst;

            // nPosY is the screen-scale y of the current row top. nKõrgus is the 100-scale height
            // already used on the current page, and that value decides page breaks independently
            // of zoom.
            int nPosY = m_nLeheNiheÜlevalt + m_LEHT.m_mÜla.TooMõõt(m_nSuum);
            int nKõrgus = 0;
            int nElement = 0;

            // Running number for numbered paragraphs, reset by any paragraph that is not numbered.
            int nLoendur = 1;

            // 1-based page number of the page being filled.
            int nLehepunkt = 1;

            // The first page's rectangle starts one top margin above the first text line and one
            // left margin left of the text origin.
            JoonistaTühiLeht(g, new Rectangle(m_nX0punkt - m_LEHT.m_mVasak.TooMõõt(m_nSuum), nPosY - m_LEHT.m_mÜla.TooMõõt(m_nSuum), m_LEHT.m_mLaius.TooMõõt(m_nSuum), m_LEHT.m_mKõrgus.TooMõõt(m_nSuum)));

            for (int i = 0; i < m_arrLÕIK.Count; i++)
            {
                LÕIK m_tempParagraph = m_arrLÕIK[i];

                // Number resets: a numbered paragraph with a start value other than -1 restarts
                // the count, but only when it begins a run of numbered paragraphs. Example:
                // numbered (start 5), numbered, bulleted, numbered (start -1) are drawn as 5., 6.,
                // then the bullet resets the counter to 1, and the last one is drawn as 1.
                if (m_tempParagraph.m_LOEND.m_TÜÜP == PARLOEND.TÜÜP.NUMBER)
                {
                    if (m_tempParagraph.m_LOEND.m_nAlgusNumber != -1)
                        if (i == 0 || (m_arrLÕIK[i - 1].m_LOEND.m_TÜÜP != PARLOEND.TÜÜP.NUMBER))
                            nLoendur = m_tempParagraph.m_LOEND.m_nAlgusNumber;
                }
                else
                    nLoendur = 1;

                // Space before the paragraph is added at scale 100. If it pushes the page past its
                // usable height, a new page starts and the space is dropped instead of carried
                // over.
                nKõrgus += m_tempParagraph.m_LÕIK.m_mEnne.TooMõõt(100);
                if (nKõrgus > m_LEHT.TooKõrgus(100))
                {                    
                    nLehepunkt++;
                    // Top of the text on page n: top offset + (n - 1) × (page height + gap) + top
                    // margin. Example with assumed values at 100%: offset 20, page height 1000,
                    // gap 10 and top margin 50 put page 3's text at 20 + 2 × 1010 + 50 = 2090.
                    nPosY = m_nLeheNiheÜlevalt + (nLehepunkt - 1) * (m_LEHT.m_mKõrgus.TooMõõt(m_nSuum) + m_nLehtedeVahe) + m_LEHT.m_mÜla.TooMõõt(m_nSuum);
                    nKõrgus = 0;
                    JoonistaTühiLeht(g, new Rectangle(m_nX0punkt - m_LEHT.m_mVasak.TooMõõt(m_nSuum), nPosY - m_LEHT.m_mÜla.TooMõõt(m_nSuum), m_LEHT.m_mLaius.TooMõõt(m_nSuum), m_LEHT.m_mKõrgus.TooMõõt(m_nSuum)));
                }
                else
                    nPosY += m_tempParagraph.m_LÕIK.m_mEnne.TooMõõt(m_nSuum);

                // Paragraph origin in view coordinates. The list marker is drawn here, at the
                // start of the paragraph's first row.
                Point m_tempPoint0 = new Point(m_nX0punkt - m_cHoriKerija.Value, nPosY - m_cVertKerija.Value);
                Rectangle m_tempFirstLineRect = new Rectangle(m_tempPoint0, new Size(m_tempRect.Width, m_tempParagraph.m_arrRIDA[0].m_nKõrgus));

                // The four clauses together accept any row whose top is at or above the visible
                // bottom and whose bottom is at or below the visible top, so only rows that touch
                // the visible band are painted.
                if ((m_tempFirstLineRect.Top <= m_tempRect.Top
                        && m_tempFirstLineRect.Bottom >= m_tempRect.Top) ||
                    (m_tempFirstLineRect.Top >= m_tempRect.Top
                        && m_tempFirstLineRect.Bottom <= m_tempRect.Bottom) ||
                    (m_tempFirstLineRect.Top <= m_tempRect.Top
                        && m_tempFirstLineRect.Bottom >= m_tempRect.Bottom) ||
                    (m_tempFirstLineRect.Bottom >= m_tempRect.Bottom
                        && m_tempFirstLineRect.Top <= m_tempRect.Bottom))
                {
                    // Bullets are centred vertically in the first row: y + (row height - bullet
                    // height) / 2. Example: a 24 px row and a 10 px bullet draw it 7 px below the
                    // row top.
                    if (m_tempParagraph.m_LOEND.m_TÜÜP == PARLOEND.TÜÜP.TÄPP)
                    {
                        Font m_tempBullFont = m_tempParagraph.m_LOEND.m_KIRI.TooFont(m_nSuum, true);
                        Char cLoend = '·';
                        string sLoend = cLoend.ToString();
                        m_tempParagraph.m_LOEND.Joonista(
                                                          sLoend,
                                                          new Point(
                                                                     m_tempPoint0.X,
                                                                     m_tempPoint0.Y + ((m_tempParagraph.m_arrRIDA[0].m_nKõrgus - m_tempParagraph.m_LOEND.m_lSuurus.m_cSuurus.Height) / 2)
                                                                   ),
                                                          g,
                                                          m_tempBullFont,
                                                          Color.FromArgb(0, 0, 0));
                    }
                    else if (m_tempParagraph.m_LOEND.m_TÜÜP == PARLOEND.TÜÜP.NUMBER)
                    {
                        // Numbers are baseline-aligned instead: the first row's ascent minus the
                        // number's own ascent, so the digits sit on the same baseline as the text.
                        Font m_tempBullFont = m_tempParagraph.m_LOEND.m_KIRI.TooFont(m_nSuum, true);
                        string sLoend = nLoendur.ToString() + ".";
                        m_tempParagraph.m_LOEND.Joonista(
                                                          sLoend,
                                                          new Point(
                                                                     m_tempPoint0.X,
                                                                     m_tempPoint0.Y + (int)m_tempParagraph.m_arrRIDA[0].m_fTõus - m_tempParagraph.m_LOEND.m_lSuurus.m_nTõus
                                                                   ),
                                                          g,
                                                          m_tempBullFont,
                                                          Color.FromArgb(0, 0, 0));
                    }
                }

                // Row loop. Before a row is placed, its height plus its line spacing, both at
                // scale 100, must fit in the page's remaining height; otherwise the row starts a
                // new page.
                for (int j = 0; j < m_tempParagraph.m_arrRIDA.Count; j++)
                {
                    PARRIDA m_tempTextLine = m_tempParagraph.m_arrRIDA[j];

                    // Example at scale 100: usable height 900 and 880 already used mean a 16 px
                    // row with 4 px spacing fits exactly (900 is not greater than 900), and an 18
                    // px row moves to the next page.
                    if (nKõrgus + m_tempTextLine.m_nKõrgus100 + m_tempParagraph.TooReavahe(m_tempTextLine.m_nTekstiKõrgus100) > m_LEHT.TooKõrgus(100))
                    {
                        nLehepunkt++;
                        nPosY = m_nLeheNiheÜlevalt + (nLehepunkt - 1) * (m_LEHT.m_mKõrgus.TooMõõt(m_nSuum) + m_nLehtedeVahe) + m_LEHT.m_mÜla.TooMõõt(m_nSuum);
                        nKõrgus = 0;
                        JoonistaTühiLeht(g, new Rectangle(m_nX0punkt - m_LEHT.m_mVasak.TooMõõt(m_nSuum), nPosY - m_LEHT.m_mÜla.TooMõõt(m_nSuum), m_LEHT.m_mLaius.TooMõõt(m_nSuum), m_LEHT.m_mKõrgus.TooMõõt(m_nSuum)));
                    }

                    // Rows are placed at the text origin. Each element's own x offset inside the
                    // row is applied by its Joonista method.
                    Point m_tempPoint = new Point(m_nX0punkt - m_cHoriKerija.Value, nPosY - m_cVertKerija.Value);
                    Rectangle m_tempTextLineRect = new Rectangle(m_tempPoint, new Size(m_tempRect.Width, m_tempTextLine.m_nKõrgus));

                    if ((m_tempTextLineRect.Top <= m_tempRect.Top
                            && m_tempTextLineRect.Bottom >= m_tempRect.Top) ||
                        (m_tempTextLineRect.Top >= m_tempRect.Top
                            && m_tempTextLineRect.Bottom <= m_tempRect.Bottom) ||
                        (m_tempTextLineRect.Top <= m_tempRect.Top
                            && m_tempTextLineRect.Bottom >= m_tempRect.Bottom) ||
                        (m_tempTextLineRect.Bottom >= m_tempRect.Bottom
                            && m_tempTextLineRect.Top <= m_tempRect.Bottom))
                    {
                        // Elements in a visible row are painted one by one, and nElement tracks
                        // the flat index of each so the selection test matches m_nKursor and
                        // m_nShiftKursor.
                        bool bValitudElement = false;

                        for (int k = 0; k < m_tempTextLine.m_arrELEMENT.Count; k++)
                        {
                            ELEMENT m_tempElement = m_tempTextLine.m_arrELEMENT[k];

                            // The cached font changes only when the element's font attributes
                            // differ from the previous one.
                            if (!(m_tempFontProps.OnSama(m_tempElement.m_KIRI)))
                            {
                                m_tempFontProps = m_tempElement.m_KIRI;
                                m_tempFont = m_tempFontProps.TooFont(m_nSuum, true);
                            }

                            if (nEsiletõst != m_tempElement.m_nEsiletõst)
                            {
                                nEsiletõst = m_tempElement.m_nEsiletõst;
                            }

                            bValitudElement = false;
                            // Half-open test: the element at the larger bound is not selected, so
                            // the caret position itself is never highlighted.
                            if ((nElement >= nKursor1 && nElement < nKursor2))
                            {
                                bValitudElement = true;
                            }

                            // Exact type comparison picks one drawing call per element type. The
                            // text types get the row's ascent, height and text height for baseline
                            // placement. The object types get the row height, the zoom and false
                            // for the last parameter.
                            if (m_tempElement.GetType() == typeof(ELMÄRK))
                            {
                                (m_tempElement as ELMÄRK).Joonista(
                                                                    m_tempPoint,
                                                                    g,
                                                                    m_tempTextLine.m_fTõus,
                                                                    m_tempTextLine.m_nKõrgus,
                                                                    m_tempTextLine.m_nTekstiKõrgus,
                                                                    bValitudElement,
                                                                    m_tempFont);
                            }
                            else if (m_tempElement.GetType() == typeof(ELTÜHIK))
                            {
                                (m_tempElement as ELTÜHIK).Joonista(
                                                                    m_tempPoint,
                                                                    g,
                                                                    m_tempTextLine.m_fTõus,
                                                                    m_tempTextLine.m_nKõrgus,
                                                                    m_tempTextLine.m_nTekstiKõrgus,
                                                                    bValitudElement);
                            }
                            else if (m_tempElement.GetType() == typeof(ELTAB))
                            {
                                (m_tempElement as ELTAB).Joonista(
                                                                    m_tempPoint,
                                                                    g,
                                                                    m_tempTextLine.m_fTõus,
                                                                    m_tempTextLine.m_nKõrgus,
                                                                    m_tempTextLine.m_nTekstiKõrgus,
                                                                    bValitudElement);
                            }
                            else if (m_tempElement.GetType() == typeof(ELENTER))
                            {
                                (m_tempElement as ELENTER).Joonista(
                                                                    m_tempPoint,
                                                                    g,
                                                                    m_tempTextLine.m_fTõus,
                                                                    m_tempTextLine.m_nKõrgus,
                                                                    m_tempTextLine.m_nTekstiKõrgus,
                                                                    bValitudElement);
                            }
                            else if (m_tempElement.GetType() == typeof(ELPILT))
                            {
                                (m_tempElement as ELPILT).Joonista(
                                                                    m_tempPoint,
                                                                    g,
                                                                    m_tempTextLine.m_nKõrgus,
                                                                    bValitudElement);
                            }
                            else if (m_tempElement.GetType() == typeof(ELTEKSTIBOKS))
                            {
                                (m_tempElement as ELTEKSTIBOKS).Joonista(
                                                                        m_tempPoint,
                                                                        g,
                                                                        m_tempTextLine.m_nKõrgus,
                                                                        bValitudElement,
                                                                        m_nSuum,
                                                                        false);
                            }
                            else if (m_tempElement.GetType() == typeof(ELVALEM))
                            {
                                (m_tempElement as ELVALEM).Joonista(
                                                                    m_tempPoint,
                                                                    g,
                                                                    m_tempTextLine.m_nKõrgus,
                                                                    bValitudElement,
                                                                    m_nSuum,
                                                                    false);
                            }
                            else if (m_tempElement.GetType() == typeof(ELDIAGRAMM))
                            {
                                (m_tempElement as ELDIAGRAMM).Joonista(
                                                                        m_tempPoint,
                                                                        g,
                                                                        m_tempTextLine.m_nKõrgus,
                                                                        bValitudElement,
                                                                        m_nSuum,
                                                                        false);
                            }
                            // Counted after painting so the next element gets the next flat index.
                            nElement++;
                        }
                    }
                    else
                    {
                        // Rows outside the visible band are skipped, but their elements still have
                        // to be counted so later flat indexes stay correct.
                        nElement += m_tempTextLine.m_arrELEMENT.Count;
                    }
                    // The screen position advances by row height plus line spacing at the current
                    // zoom, and the page usage by the same amounts at scale 100, so breaks do not
                    // move when zooming.
                    nPosY = nPosY + m_tempTextLine.m_nKõrgus + m_tempParagraph.TooReavahe(m_tempTextLine.m_nTekstiKõrgus);
                    nKõrgus = nKõrgus + m_tempTextLine.m_nKõrgus100 + m_tempParagraph.TooReavahe(m_tempTextLine.m_nTekstiKõrgus100);
                }

                // Space after the paragraph follows the same rule as space before: if it
                // overflows, a new page is drawn and the space is not added.
                nKõrgus += m_tempParagraph.m_LÕIK.m_mPärast.TooMõõt(100);
                if (nKõrgus > m_LEHT.TooKõrgus(100))
                {
                    nLehepunkt++;
                    nPosY = m_nLeheNiheÜlevalt + (nLehepunkt - 1) * (m_LEHT.m_mKõrgus.TooMõõt(m_nSuum) + m_nLehtedeVahe) + m_LEHT.m_mÜla.TooMõõt(m_nSuum);
                    nKõrgus = 0;
                    JoonistaTühiLeht(g, new Rectangle(m_nX0punkt - m_LEHT.m_mVasak.TooMõõt(m_nSuum), nPosY - m_LEHT.m_mÜla.TooMõõt(m_nSuum), m_LEHT.m_mLaius.TooMõõt(m_nSuum), m_LEHT.m_mKõrgus.TooMõõt(m_nSuum)));
                }
                else
                    nPosY += m_tempParagraph.m_LÕIK.m_mPärast.TooMõõt(m_nSuum);

                // The counter grows only after a numbered paragraph, so the next numbered
                // paragraph in the run shows the next value.
                if (m_tempParagraph.m_LOEND.m_TÜÜP == PARLOEND.TÜÜP.NUMBER)
                {
                    nLoendur++;
                }
            }

            // Second pass: the page walk is repeated without painting content, only to find where
            // the caret element is and draw the caret or the object's handles over everything
            // else.
            nElement = 0;

            nPosY = m_nLeheNiheÜlevalt + m_LEHT.m_mÜla.TooMõõt(m_nSuum);
            nKõrgus = 0;

            nLehepunkt = 1;

            for (int i = 0; i < m_arrLÕIK.Count; i++)
            {
                LÕIK m_tempParagraph = m_arrLÕIK[i];

                nKõrgus += m_tempParagraph.m_LÕIK.m_mEnne.TooMõõt(100);
                if (nKõrgus > m_LEHT.TooKõrgus(100))
                {
                    nLehepunkt++;
                    nPosY = m_nLeheNiheÜlevalt + (nLehepunkt - 1) * (m_LEHT.m_mKõrgus.TooMõõt(m_nSuum) + m_nLehtedeVahe) + m_LEHT.m_mÜla.TooMõõt(m_nSuum);
                    nKõrgus = 0;
                }
                else
                    nPosY += m_tempParagraph.m_LÕIK.m_mEnne.TooMõõt(m_nSuum);

                for (int j = 0; j < m_tempParagraph.m_arrRIDA.Count; j++)
                {
                    PARRIDA m_tempTextLine = m_tempParagraph.m_arrRIDA[j];

                    if (nKõrgus + m_tempTextLine.m_nKõrgus100 + m_tempParagraph.TooReavahe(m_tempTextLine.m_nTekstiKõrgus100) > m_LEHT.TooKõrgus(100))
                    {
                        nLehepunkt++;
                        nPosY = m_nLeheNiheÜlevalt + (nLehepunkt - 1) * (m_LEHT.m_mKõrgus.TooMõõt(m_nSuum) + m_nLehtedeVahe) + m_LEHT.m_mÜla.TooMõõt(m_nSuum);
                        nKõrgus = 0;
                    }

                    Point m_tempPoint = new Point(m_nX0punkt - m_cHoriKerija.Value, nPosY - m_cVertKerija.Value);
                    Rectangle m_tempTextLineRect = new Rectangle(m_tempPoint, new Size(m_tempRect.Width, m_tempTextLine.m_nKõrgus));

                    if ((m_tempTextLineRect.Top <= m_tempRect.Top
                            && m_tempTextLineRect.Bottom >= m_tempRect.Top) ||
                        (m_tempTextLineRect.Top >= m_tempRect.Top
                            && m_tempTextLineRect.Bottom <= m_tempRect.Bottom) ||
                        (m_tempTextLineRect.Top <= m_tempRect.Top
                            && m_tempTextLineRect.Bottom >= m_tempRect.Bottom) ||
                        (m_tempTextLineRect.Bottom >= m_tempRect.Bottom
                            && m_tempTextLineRect.Top <= m_tempRect.Bottom))
                    {
                        for (int k = 0; k < m_tempTextLine.m_arrELEMENT.Count; k++)
                        {
                            ELEMENT m_tempElement = m_tempTextLine.m_arrELEMENT[k];

                            // The caret and handles are drawn only while the control has focus,
                            // which is why focus changes repaint.
                            if (this.Focused && nElement == m_nKursor)
                            {
                                // For pictures, charts, formulas and text boxes the caret is drawn
                                // as a dashed frame with resize handles instead of a text bar.
                                if (m_tempElement.GetType() == typeof(ELPILT) ||
                                    m_tempElement.GetType() == typeof(ELDIAGRAMM) ||
                                    m_tempElement.GetType() == typeof(ELVALEM) ||
                                    m_tempElement.GetType() == typeof(ELTEKSTIBOKS))
                                {
                                    // Frame around the element's box, one pixel larger on each
                                    // side. The element box is bottom-aligned in the row, so the
                                    // frame is shifted down by row height minus element height.
                                    Rectangle rRaam =
                                        new
                                        Rectangle(
                                                   m_tempElement.m_ptPositsioon.X + m_tempPoint.X - 1,
                                                   m_tempElement.m_ptPositsioon.Y + m_tempPoint.Y - 1,
                                                   m_tempElement.m_cSuurus.Width + 1,
                                                   m_tempElement.m_cSuurus.Height + 1);
                                    rRaam.Offset(0, m_tempTextLine.m_nKõrgus - m_tempElement.m_cSuurus.Height);

                                    float[] m_tempFloat = { 1, 1 };
                                    Pen m_tempPen = new Pen(Color.FromArgb(32, 32, 32), 1);
                                    m_tempPen.DashPattern = m_tempFloat;

                                    g.DrawRectangle(m_tempPen, rRaam);

                                    // Handle squares are 9 px. The hit tests in HiirAlla and
                                    // HiirLiiguta rebuild the same squares from m_rElementKogu, so
                                    // this size has to change in all three places.
                                    int nPidemeSuurus = 9;

                                    // The four corner handles sit just outside the frame's
                                    // corners.
                                    Rectangle rPideÜlaVasak = new Rectangle(rRaam.Left - nPidemeSuurus, rRaam.Top - nPidemeSuurus, nPidemeSuurus, nPidemeSuurus);
                                    Rectangle rPideÜlaParem = new Rectangle(rRaam.Right, rRaam.Top - nPidemeSuurus, nPidemeSuurus, nPidemeSuurus);
                                    Rectangle rPideAlaParem = new Rectangle(rRaam.Right, rRaam.Bottom, nPidemeSuurus, nPidemeSuurus);
                                    Rectangle rPideAlaVasak = new Rectangle(rRaam.Left - nPidemeSuurus, rRaam.Bottom, nPidemeSuurus, nPidemeSuurus);

                                    Rectangle rPideÜla = Rectangle.Empty;
                                    Rectangle rPideParem = Rectangle.Empty;
                                    Rectangle rPideAla = Rectangle.Empty;
                                    Rectangle rPideVasak = Rectangle.Empty;

                                    // Edge-centre handles appear only when that side is at least 2
                                    // × 9 + 12 = 30 px, so small objects keep corner handles only.
                                    // Example: a frame 29 px wide gets no top or bottom centre
                                    // handle, one 100 px wide gets them at left + 45.
                                    if (rRaam.Width - (2 * nPidemeSuurus + 12) >= 0)
                                    {
                                        rPideÜla = new Rectangle(rRaam.Left + ((rRaam.Width - nPidemeSuurus) / 2), rRaam.Top - nPidemeSuurus, nPidemeSuurus, nPidemeSuurus);
                                        rPideAla = new Rectangle(rRaam.Left + ((rRaam.Width - nPidemeSuurus) / 2), rRaam.Bottom, nPidemeSuurus, nPidemeSuurus);
                                    }
                                    if (rRaam.Height - (2 * nPidemeSuurus + 12) >= 0)
                                    {
                                        rPideParem = new Rectangle(rRaam.Right, rRaam.Top + ((rRaam.Height - nPidemeSuurus) / 2), nPidemeSuurus, nPidemeSuurus);
                                        rPideVasak = new Rectangle(rRaam.Left - nPidemeSuurus, rRaam.Top + ((rRaam.Height - nPidemeSuurus) / 2), nPidemeSuurus, nPidemeSuurus);
                                    }

                                    // Handles are light gray squares with dark outlines. Empty
                                    // rectangles mark edge handles that were left out.
                                    g.FillRectangle(new SolidBrush(Color.FromArgb(200, 200, 200)), rPideÜlaVasak);
                                    g.DrawRectangle(new Pen(Color.FromArgb(32, 32, 32)), rPideÜlaVasak);
                                    g.FillRectangle(new SolidBrush(Color.FromArgb(200, 200, 200)), rPideÜlaParem);
                                    g.DrawRectangle(new Pen(Color.FromArgb(32, 32, 32)), rPideÜlaParem);
                                    g.FillRectangle(new SolidBrush(Color.FromArgb(200, 200, 200)), rPideAlaParem);
                                    g.DrawRectangle(new Pen(Color.FromArgb(32, 32, 32)), rPideAlaParem);
                                    g.FillRectangle(new SolidBrush(Color.FromArgb(200, 200, 200)), rPideAlaVasak);
                                    g.DrawRectangle(new Pen(Color.FromArgb(32, 32, 32)), rPideAlaVasak);
                                    if (rPideÜla != Rectangle.Empty)
                                    {
                                        g.FillRectangle(new SolidBrush(Color.FromArgb(200, 200, 200)), rPideÜla);
                                        g.DrawRectangle(new Pen(Color.FromArgb(32, 32, 32)), rPideÜla);
                                    }
                                    if (rPideParem != Rectangle.Empty)
                                    {
                                        g.FillRectangle(new SolidBrush(Color.FromArgb(200, 200, 200)), rPideParem);
                                        g.DrawRectangle(new Pen(Color.FromArgb(32, 32, 32)), rPideParem);
                                    }
                                    if (rPideAla != Rectangle.Empty)
                                    {
                                        g.FillRectangle(new SolidBrush(Color.FromArgb(200, 200, 200)), rPideAla);
                                        g.DrawRectangle(new Pen(Color.FromArgb(32, 32, 32)), rPideAla);
                                    }
                                    if (rPideVasak != Rectangle.Empty)
                                    {
                                        g.FillRectangle(new SolidBrush(Color.FromArgb(200, 200, 200)), rPideVasak);
                                        g.DrawRectangle(new Pen(Color.FromArgb(32, 32, 32)), rPideVasak);
                                    }
                                }
                                else
                                {
                                    // For text the caret is a 2 px wide bar at the element's left
                                    // edge, from one pixel above the row bottom up by the row's
                                    // text height.
                                    Point m_tempMark = new Point(
                                                                m_tempPoint.X + m_tempElement.m_ptPositsioon.X,
                                                                m_tempPoint.Y + m_tempElement.m_ptPositsioon.Y + m_tempTextLine.m_nKõrgus - 1);
                                    g.DrawLine(
                                                new Pen(Color.FromArgb(32, 32, 32)),
                                                new Point(m_tempMark.X, m_tempMark.Y),
                                                new Point(m_tempMark.X, m_tempMark.Y - m_tempTextLine.m_nTekstiKõrgus));
                                    g.DrawLine(
                                                new Pen(Color.FromArgb(32, 32, 32)),
                                                new Point(m_tempMark.X + 1, m_tempMark.Y),
                                                new Point(m_tempMark.X + 1, m_tempMark.Y - m_tempTextLine.m_nTekstiKõrgus));
                                }
                            }
                            // The flat index advances for every element, whether or not it is the
                            // caret.
                            nElement++;
                        }
                    }
                    else
                    {
                        // Invisible rows still advance the flat index, as in the first pass.
                        nElement += m_tempTextLine.m_arrELEMENT.Count;
                    }
                    nPosY = nPosY + m_tempTextLine.m_nKõrgus + m_tempParagraph.TooReavahe(m_tempTextLine.m_nTekstiKõrgus);
                    nKõrgus = nKõrgus + m_tempTextLine.m_nKõrgus100 + m_tempParagraph.TooReavahe(m_tempTextLine.m_nTekstiKõrgus100);
                }

                nKõrgus += m_tempParagraph.m_LÕIK.m_mPärast.TooMõõt(100);
                if (nKõrgus > m_LEHT.TooKõrgus(100))
                {
                    nLehepunkt++;
                    nPosY = m_nLeheNiheÜlevalt + (nLehepunkt - 1) * (m_LEHT.m_mKõrgus.TooMõõt(m_nSuum) + m_nLehtedeVahe) + m_LEHT.m_mÜla.TooMõõt(m_nSuum);
                    nKõrgus = 0;
                }
                else
                    nPosY += m_tempParagraph.m_LÕIK.m_mPärast.TooMõõt(m_nSuum);
            }

            // During a resize drag the live box m_rUusVedaja is outlined in dashed red, shifted
            // from document to view coordinates by the scroll values.
            if (m_nVedaja != 0)
            {
                Rectangle m_tempVedajaRect = m_rUusVedaja;
                m_tempVedajaRect.Offset(-m_cHoriKerija.Value, -m_cVertKerija.Value);

                float[] m_tempFloat = { 1, 1 };
                Pen m_tempPen = new Pen(Color.FromArgb(196, 32, 32), 1);
                m_tempPen.DashPattern = m_tempFloat;

                g.DrawRectangle(m_tempPen, m_tempVedajaRect);
            }
        }
        /// <summary>
        /// Paints the draft view: the same three passes as the page view, but with no pages. Rows
        /// follow each other continuously from y = 0, every position is shifted by m_ptServ, and
        /// the background is the window colour.
        /// </summary>
        private void JoonistaMustand(Graphics g)
        {
            g.FillRectangle(SystemBrushes.Window, m_cVaade.ClientRectangle);

            // Selected elements are those in the half-open range between the smaller and larger of
            // caret and anchor.
            int nKursor1 = (m_nKursor < m_nShiftKursor) ?
                             m_nKursor : m_nShiftKursor;
            int nKursor2 = (m_nKursor > m_nShiftKursor) ?
                             m_nKursor : m_nShiftKursor;

            Rectangle m_tempRect = this.ClientRectangle;

            // Same single-font cache as in the page view, which needs at least one row with an
            // element.
            KIRI m_tempFontProps = m_arrRIDA[0].m_arrELEMENT[0].m_KIRI;
            Font m_tempFont = m_tempFontProps.TooFont(m_nSuum, true);

            int nEsiletõst = m_arrRIDA[0].m_arrELEMENT[0].m_nEsiletõst;

            // nKõrgus is declared for symmetry but the draft walk only advances nPosY, because
            // draft rows are never pushed to a new page.
            int nPosY = 0;
            int nKõrgus = 0;
            int nElement = 0;

            int nLoendur = 1;

            for (int i = 0; i < m_arrLÕIK.Count; i++)
            {
                LÕIK m_tempParagraph = m_arrLÕIK[i];

                // Numbering rule as in the page view: a start value other than -1 restarts the
                // count only at the first numbered paragraph of a run.
                if (m_tempParagraph.m_LOEND.m_TÜÜP == PARLOEND.TÜÜP.NUMBER)
                {
                    if (m_tempParagraph.m_LOEND.m_nAlgusNumber != -1)
                        if (i == 0 || (m_arrLÕIK[i - 1].m_LOEND.m_TÜÜP != PARLOEND.TÜÜP.NUMBER))
                            nLoendur = m_tempParagraph.m_LOEND.m_nAlgusNumber;
                }
                else
                    nLoendur = 1;

                // Space before is always added in draft, whatever the page height.
                nPosY += m_tempParagraph.m_LÕIK.m_mEnne.TooMõõt(m_nSuum);

                // The paragraph origin is the scrolled position shifted by m_ptServ, so the first
                // row starts at (10, 4) in document coordinates.
                Point m_tempPoint0 = new Point(-m_cHoriKerija.Value, nPosY - m_cVertKerija.Value);
                m_tempPoint0.Offset(m_ptServ);
                Rectangle m_tempFirstLineRect = new Rectangle(m_tempPoint0, new Size(m_tempRect.Width, m_tempParagraph.m_arrRIDA[0].m_nKõrgus));
                // Only paragraphs whose first row touches the visible band get a list marker.
                if ((m_tempFirstLineRect.Top <= m_tempRect.Top
                        && m_tempFirstLineRect.Bottom >= m_tempRect.Top) ||
                    (m_tempFirstLineRect.Top >= m_tempRect.Top
                        && m_tempFirstLineRect.Bottom <= m_tempRect.Bottom) ||
                    (m_tempFirstLineRect.Top <= m_tempRect.Top
                        && m_tempFirstLineRect.Bottom >= m_tempRect.Bottom) ||
                    (m_tempFirstLineRect.Bottom >= m_tempRect.Bottom
                        && m_tempFirstLineRect.Top <= m_tempRect.Bottom))
                {
                    // Bullet centred in the first row, as in the page view.
                    if (m_tempParagraph.m_LOEND.m_TÜÜP == PARLOEND.TÜÜP.TÄPP)
                    {
                        Font m_tempBullFont = m_tempParagraph.m_LOEND.m_KIRI.TooFont(m_nSuum, true);
                        Char cLoend = '·';
                        string sLoend = cLoend.ToString();
                        m_tempParagraph.m_LOEND.Joonista(
                                                          sLoend,
                                                          new Point(
                                                                     m_tempPoint0.X,
                                                                     m_tempPoint0.Y + ((m_tempParagraph.m_arrRIDA[0].m_nKõrgus - m_tempParagraph.m_LOEND.m_lSuurus.m_cSuurus.Height) / 2)
                                                                   ),
                                                          g,
                                                          m_tempBullFont,
                                                          Color.FromArgb(0, 0, 0));
                    }
                    else if (m_tempParagraph.m_LOEND.m_TÜÜP == PARLOEND.TÜÜP.NUMBER)
                    {
                        // Number aligned on the first row's baseline using the two ascents.
                        Font m_tempBullFont = m_tempParagraph.m_LOEND.m_KIRI.TooFont(m_nSuum, true);
                        string sLoend = nLoendur.ToString() + ".";
                        m_tempParagraph.m_LOEND.Joonista(
                                                          sLoend,
                                                          new Point(
                                                                     m_tempPoint0.X,
                                                                     m_tempPoint0.Y + (int)m_tempParagraph.m_arrRIDA[0].m_fTõus - m_tempParagraph.m_LOEND.m_lSuurus.m_nTõus
                                                                   ),
                                                          g,
                                                          m_tempBullFont,
                                                          Color.FromArgb(0, 0, 0));
                    }
                }

                for (int j = 0; j < m_tempParagraph.m_arrRIDA.Count; j++)
                {
                    // Each row is placed at the scrolled draft origin. The element offsets inside
                    // it are applied by the element drawing methods.
                    PARRIDA m_tempTextLine = m_tempParagraph.m_arrRIDA[j];

                    Point m_tempPoint = new Point(-m_cHoriKerija.Value, nPosY - m_cVertKerija.Value);
                    m_tempPoint.Offset(m_ptServ);
                    Rectangle m_tempTextLineRect = new Rectangle(m_tempPoint, new Size(m_tempRect.Width, m_tempTextLine.m_nKõrgus));

                    // Visibility test: the row overlaps the control's client rectangle vertically.
                    if ((m_tempTextLineRect.Top <= m_tempRect.Top
                            && m_tempTextLineRect.Bottom >= m_tempRect.Top) ||
                        (m_tempTextLineRect.Top >= m_tempRect.Top
                            && m_tempTextLineRect.Bottom <= m_tempRect.Bottom) ||
                        (m_tempTextLineRect.Top <= m_tempRect.Top
                            && m_tempTextLineRect.Bottom >= m_tempRect.Bottom) ||
                        (m_tempTextLineRect.Bottom >= m_tempRect.Bottom
                            && m_tempTextLineRect.Top <= m_tempRect.Bottom))
                    {
                        bool bValitudElement = false;

                        // Paints each element of a visible row and counts its flat index for the
                        // selection test.
                        for (int k = 0; k < m_tempTextLine.m_arrELEMENT.Count; k++)
                        {
                            ELEMENT m_tempElement = m_tempTextLine.m_arrELEMENT[k];

                            if (!(m_tempFontProps.OnSama(m_tempElement.m_KIRI)))
                            {
                                m_tempFontProps = m_tempElement.m_KIRI;
                                m_tempFont = m_tempFontProps.TooFont(m_nSuum, true);
                            }

                            if (nEsiletõst != m_tempElement.m_nEsiletõst)
                            {
                                nEsiletõst = m_tempElement.m_nEsiletõst;
                            }

                            bValitudElement = false;
                            if ((nElement >= nKursor1 && nElement < nKursor2))
                            {
                                bValitudElement = true;
                            }

                            // Type dispatch identical to the page view, so both layouts render
                            // elements the same way.
                            if (m_tempElement.GetType() == typeof(ELMÄRK))
                            {
                                (m_tempElement as ELMÄRK).Joonista(
                                                                    m_tempPoint,
                                                                    g,
                                                                    m_tempTextLine.m_fTõus,
                                                                    m_tempTextLine.m_nKõrgus,
                                                                    m_tempTextLine.m_nTekstiKõrgus,
                                                                    bValitudElement,
                                                                    m_tempFont);
                            }
                            else if (m_tempElement.GetType() == typeof(ELTÜHIK))
                            {
                                (m_tempElement as ELTÜHIK).Joonista(
                                                                    m_tempPoint,
                                                                    g,
                                                                    m_tempTextLine.m_fTõus,
                                                                    m_tempTextLine.m_nKõrgus,
                                                                    m_tempTextLine.m_nTekstiKõrgus,
                                                                    bValitudElement);
                            }
                            else if (m_tempElement.GetType() == typeof(ELTAB))
                            {
                                (m_tempElement as ELTAB).Joonista(
                                                                    m_tempPoint,
                                                                    g,
                                                                    m_tempTextLine.m_fTõus,
                                                                    m_tempTextLine.m_nKõrgus,
                                                                    m_tempTextLine.m_nTekstiKõrgus,
                                                                    bValitudElement);
                            }
                            else if (m_tempElement.GetType() == typeof(ELENTER))
                            {
                                (m_tempElement as ELENTER).Joonista(
                                                                    m_tempPoint,
                                                                    g,
                                                                    m_tempTextLine.m_fTõus,
                                                                    m_tempTextLine.m_nKõrgus,
                                                                    m_tempTextLine.m_nTekstiKõrgus,
                                                                    bValitudElement);
                            }
                            else if (m_tempElement.GetType() == typeof(ELPILT))
                            {
                                (m_tempElement as ELPILT).Joonista(
                                                                    m_tempPoint,
                                                                    g,
                                                                    m_tempTextLine.m_nKõrgus,
                                                                    bValitudElement);
                            }
                            else if (m_tempElement.GetType() == typeof(ELTEKSTIBOKS))
                            {
                                (m_tempElement as ELTEKSTIBOKS).Joonista(
                                                                        m_tempPoint,
                                                                        g,
                                                                        m_tempTextLine.m_nKõrgus,
                                                                        bValitudElement,
                                                                        m_nSuum,
                                                                        false);
                            }
                            else if (m_tempElement.GetType() == typeof(ELVALEM))
                            {
                                (m_tempElement as ELVALEM).Joonista(
                                                                    m_tempPoint,
                                                                    g,
                                                                    m_tempTextLine.m_nKõrgus,
                                                                    bValitudElement,
                                                                    m_nSuum,
                                                                    false);
                            }
                            else if (m_tempElement.GetType() == typeof(ELDIAGRAMM))
                            {
                                (m_tempElement as ELDIAGRAMM).Joonista(
                                                                        m_tempPoint,
                                                                        g,
                                                                        m_tempTextLine.m_nKõrgus,
                                                                        bValitudElement,
                                                                        m_nSuum,
                                                                        false);
                            }
                            nElement++;
                        }
                    }
                    else
                    {
                        // Skipped rows still contribute their element count to the flat index.
                        nElement += m_tempTextLine.m_arrELEMENT.Count;
                    }
                    // Draft rows advance by row height plus line spacing at the current zoom only.
                    nPosY = nPosY + m_tempTextLine.m_nKõrgus + m_tempParagraph.TooReavahe(m_tempTextLine.m_nTekstiKõrgus);
                }

                // The numbering counter advances after each numbered paragraph, whether or not it
                // was visible.
                nPosY += m_tempParagraph.m_LÕIK.m_mPärast.TooMõõt(m_nSuum);
                if (m_tempParagraph.m_LOEND.m_TÜÜP == PARLOEND.TÜÜP.NUMBER)
                {
                    nLoendur++;
                }
            }

            // Second draft pass finds the caret element and draws the caret or handles on top of
            // all text.
            nElement = 0;

            nPosY = 0;
            nKõrgus = 0;

            for (int i = 0; i < m_arrLÕIK.Count; i++)
            {
                LÕIK m_tempParagraph = m_arrLÕIK[i];

                nPosY += m_tempParagraph.m_LÕIK.m_mEnne.TooMõõt(m_nSuum);

                for (int j = 0; j < m_tempParagraph.m_arrRIDA.Count; j++)
                {
                    PARRIDA m_tempTextLine = m_tempParagraph.m_arrRIDA[j];

                    Point m_tempPoint = new Point(-m_cHoriKerija.Value, nPosY - m_cVertKerija.Value);
                    m_tempPoint.Offset(m_ptServ);
                    Rectangle m_tempTextLineRect = new Rectangle(m_tempPoint, new Size(m_tempRect.Width, m_tempTextLine.m_nKõrgus));

                    if ((m_tempTextLineRect.Top <= m_tempRect.Top
                            && m_tempTextLineRect.Bottom >= m_tempRect.Top) ||
                        (m_tempTextLineRect.Top >= m_tempRect.Top
                            && m_tempTextLineRect.Bottom <= m_tempRect.Bottom) ||
                        (m_tempTextLineRect.Top <= m_tempRect.Top
                            && m_tempTextLineRect.Bottom >= m_tempRect.Bottom) ||
                        (m_tempTextLineRect.Bottom >= m_tempRect.Bottom
                            && m_tempTextLineRect.Top <= m_tempRect.Bottom))
                    {
                        for (int k = 0; k < m_tempTextLine.m_arrELEMENT.Count; k++)
                        {
                            ELEMENT m_tempElement = m_tempTextLine.m_arrELEMENT[k];

                            // Drawn only when focused, at the element whose flat index equals the
                            // caret.
                            if (this.Focused && nElement == m_nKursor)
                            {
                                if (m_tempElement.GetType() == typeof(ELPILT) ||
                                    m_tempElement.GetType() == typeof(ELDIAGRAMM) ||
                                    m_tempElement.GetType() == typeof(ELVALEM) ||
                                    m_tempElement.GetType() == typeof(ELTEKSTIBOKS))
                                {
                                    // Dashed frame one pixel larger than the object,
                                    // bottom-aligned in its row like the element itself.
                                    Rectangle rRaam =
                                        new
                                        Rectangle(
                                                   m_tempElement.m_ptPositsioon.X + m_tempPoint.X - 1,
                                                   m_tempElement.m_ptPositsioon.Y + m_tempPoint.Y - 1,
                                                   m_tempElement.m_cSuurus.Width + 1,
                                                   m_tempElement.m_cSuurus.Height + 1);
                                    rRaam.Offset(0, m_tempTextLine.m_nKõrgus - m_tempElement.m_cSuurus.Height);

                                    float[] m_tempFloat = { 1, 1 };
                                    Pen m_tempPen = new Pen(Color.FromArgb(32, 32, 32), 1);
                                    m_tempPen.DashPattern = m_tempFloat;

                                    g.DrawRectangle(m_tempPen, rRaam);

                                    // Same 9 px handles and 30 px minimum side for edge-centre
                                    // handles as the page view and the hit tests.
                                    int nPidemeSuurus = 9;

                                    Rectangle rPideÜlaVasak = new Rectangle(rRaam.Left - nPidemeSuurus, rRaam.Top - nPidemeSuurus, nPidemeSuurus, nPidemeSuurus);
                                    Rectangle rPideÜlaParem = new Rectangle(rRaam.Right, rRaam.Top - nPidemeSuurus, nPidemeSuurus, nPidemeSuurus);
                                    Rectangle rPideAlaParem = new Rectangle(rRaam.Right, rRaam.Bottom, nPidemeSuurus, nPidemeSuurus);
                                    Rectangle rPideAlaVasak = new Rectangle(rRaam.Left - nPidemeSuurus, rRaam.Bottom, nPidemeSuurus, nPidemeSuurus);

                                    Rectangle rPideÜla = Rectangle.Empty;
                                    Rectangle rPideParem = Rectangle.Empty;
                                    Rectangle rPideAla = Rectangle.Empty;
                                    Rectangle rPideVasak = Rectangle.Empty;

                                    if (rRaam.Width - (2 * nPidemeSuurus + 12) >= 0)
                                    {
                                        rPideÜla = new Rectangle(rRaam.Left + ((rRaam.Width - nPidemeSuurus) / 2), rRaam.Top - nPidemeSuurus, nPidemeSuurus, nPidemeSuurus);
                                        rPideAla = new Rectangle(rRaam.Left + ((rRaam.Width - nPidemeSuurus) / 2), rRaam.Bottom, nPidemeSuurus, nPidemeSuurus);
                                    }
                                    if (rRaam.Height - (2 * nPidemeSuurus + 12) >= 0)
                                    {
                                        rPideParem = new Rectangle(rRaam.Right, rRaam.Top + ((rRaam.Height - nPidemeSuurus) / 2), nPidemeSuurus, nPidemeSuurus);
                                        rPideVasak = new Rectangle(rRaam.Left - nPidemeSuurus, rRaam.Top + ((rRaam.Height - nPidemeSuurus) / 2), nPidemeSuurus, nPidemeSuurus);
                                    }

                                    g.FillRectangle(new SolidBrush(Color.FromArgb(200, 200, 200)), rPideÜlaVasak);
                                    g.DrawRectangle(new Pen(Color.FromArgb(32, 32, 32)), rPideÜlaVasak);
                                    g.FillRectangle(new SolidBrush(Color.FromArgb(200, 200, 200)), rPideÜlaParem);
                                    g.DrawRectangle(new Pen(Color.FromArgb(32, 32, 32)), rPideÜlaParem);
                                    g.FillRectangle(new SolidBrush(Color.FromArgb(200, 200, 200)), rPideAlaParem);
                                    g.DrawRectangle(new Pen(Color.FromArgb(32, 32, 32)), rPideAlaParem);
                                    g.FillRectangle(new SolidBrush(Color.FromArgb(200, 200, 200)), rPideAlaVasak);
                                    g.DrawRectangle(new Pen(Color.FromArgb(32, 32, 32)), rPideAlaVasak);
                                    if (rPideÜla != Rectangle.Empty)
                                    {
                                        g.FillRectangle(new SolidBrush(Color.FromArgb(200, 200, 200)), rPideÜla);
                                        g.DrawRectangle(new Pen(Color.FromArgb(32, 32, 32)), rPideÜla);
                                    }
                                    if (rPideParem != Rectangle.Empty)
                                    {
                                        g.FillRectangle(new SolidBrush(Color.FromArgb(200, 200, 200)), rPideParem);
                                        g.DrawRectangle(new Pen(Color.FromArgb(32, 32, 32)), rPideParem);
                                    }
                                    if (rPideAla != Rectangle.Empty)
                                    {
                                        g.FillRectangle(new SolidBrush(Color.FromArgb(200, 200, 200)), rPideAla);
                                        g.DrawRectangle(new Pen(Color.FromArgb(32, 32, 32)), rPideAla);
                                    }
                                    if (rPideVasak != Rectangle.Empty)
                                    {
                                        g.FillRectangle(new SolidBrush(Color.FromArgb(200, 200, 200)), rPideVasak);
                                        g.DrawRectangle(new Pen(Color.FromArgb(32, 32, 32)), rPideVasak);
                                    }
                                }
                                else
                                {
                                    // Text caret: two one-pixel lines, from the row bottom up by
                                    // the text height.
                                    Point m_tempMark = new Point(
                                                                m_tempElement.m_ptPositsioon.X + m_tempPoint.X,
                                                                m_tempElement.m_ptPositsioon.Y + m_tempPoint.Y + m_tempTextLine.m_nKõrgus - 1);
                                    g.DrawLine(
                                                new Pen(Color.FromArgb(32, 32, 32)),
                                                new Point(m_tempMark.X, m_tempMark.Y),
                                                new Point(m_tempMark.X, m_tempMark.Y - m_tempTextLine.m_nTekstiKõrgus));
                                    g.DrawLine(
                                                new Pen(Color.FromArgb(32, 32, 32)),
                                                new Point(m_tempMark.X + 1, m_tempMark.Y),
                                                new Point(m_tempMark.X + 1, m_tempMark.Y - m_tempTextLine.m_nTekstiKõrgus));
                                }
                            }
                            nElement++;
                        }
                    }
                    else
                    {
                        // Keeps the flat index aligned when a row is off-screen.
                        nElement += m_tempTextLine.m_arrELEMENT.Count;
                    }
                    nPosY = nPosY + m_tempTextLine.m_nKõrgus + m_tempParagraph.TooReavahe(m_tempTextLine.m_nTekstiKõrgus);
                }
                nPosY += m_tempParagraph.m_LÕIK.m_mPärast.TooMõõt(m_nSuum);
            }

            // Live resize outline drawn in dashed red in view coordinates.
            if (m_nVedaja != 0)
            {
                Rectangle m_tempVedajaRect = m_rUusVedaja;
                m_tempVedajaRect.Offset(-m_cHoriKerija.Value, -m_cVertKerija.Value);

                float[] m_tempFloat = { 1, 1 };
                Pen m_tempPen = new Pen(Color.FromArgb(196, 32, 32), 1);
                m_tempPen.DashPattern = m_tempFloat;

                g.DrawRectangle(m_tempPen, m_tempVedajaRect);
            }
        }
        /// <summary>
        /// Lays out every paragraph again. It is used after edits that may have changed several
        /// paragraphs or removed rows, such as deletions, merges, pastes, zoom and paragraph
        /// formatting.
        /// </summary>
        public void ReastaElemendid()
        {
            for (int i = 0; i < m_arrLÕIK.Count; i++)
            {
                m_arrLÕIK[i].JoondaLõik(m_arrRIDA, m_LEHT.TooLaius(m_nSuum), m_LEHT.TooLaius(100), m_nSuum, m_mTABULAATOR);
            }
        }
        /// <summary>
        /// Central refresh. bNäitaKursor scrolls the caret into view. bBlokeeriKursor keeps the
        /// selection anchor even without Shift. bShiftSees extends the selection from the anchor.
        /// bMuutus marks the document unsaved. Nothing happens while m_bAvatud is false.
        /// </summary>
        public void Värskenda(bool bNäitaKursor, bool bBlokeeriKursor, bool bShiftSees, bool bMuutus)
        {
            if (!m_bAvatud)
                return;

            switch (m_VAADE)
            {
                case VAADE.KÜLJENDIVAADE: VärskendaKüljendivaade(bNäitaKursor, bBlokeeriKursor, bShiftSees, bMuutus); break;
                case VAADE.MUSTAND: VärskendaMustand(bNäitaKursor, bBlokeeriKursor, bShiftSees, bMuutus); break;
                default: break;
            }
        }
        /// <summary>
        /// Computes page-view positions for all elements and pages, feeds the rulers, owner frame
        /// and scroll bars, optionally scrolls the caret into view, then paints into the back
        /// buffer and copies it to the view. The page-break rules must match those in
        /// JoonistaKüljendivaade exactly, or hit tests and painting disagree.
        /// </summary>
        private void VärskendaKüljendivaade(bool bNäitaKursor, bool bBlokeeriKursor, bool bShiftSees, bool bMuutus)
        {
            // Unless Shift is held or the caller asks to keep it, the anchor collapses to the
            // caret, which is how plain caret moves clear the selection.
            if (!bShiftSees)
                if (!bBlokeeriKursor)
                    m_nShiftKursor = m_nKursor;

            if (bMuutus)
                m_bSalvestatud = false;

            int nLeheLaius = m_LEHT.m_mLaius.TooMõõt(m_nSuum);

            // Centres the page horizontally, with a minimum left gap of 10 px at 100%. Example:
            // client 1000 wide, page 800 gives (1000 - 800) / 2 = 100, and a page wider than the
            // client falls back to the 10 × zoom / 100 minimum.
            m_nX0punkt = (this.ClientSize.Width - nLeheLaius) / 2;
            if (m_nX0punkt < 10 * m_nSuum / 100)
                m_nX0punkt = 10 * m_nSuum / 100;

            // The page's left margin is then added, so m_nX0punkt is the x where text rows start,
            // and element x offsets are relative to it.
            m_nX0punkt = m_nX0punkt + m_LEHT.m_mVasak.TooMõõt(m_nSuum);

            m_nLeheNiheÜlevalt = 20 * m_nSuum / 100;
            m_nLehtedeVahe = 10 * m_nSuum / 100;

            // Both position lists are rebuilt from scratch, so earlier indexes into them are
            // invalid after this call.
            m_arrEPOSITSIOON.Clear();
            m_arrLEHTPOSITSIOON.Clear();

            int nElementIndeks = 0;
            int nPosY = m_nLeheNiheÜlevalt + m_LEHT.m_mÜla.TooMõõt(m_nSuum);
            int nKõrgus = 0;
            int nLõik = 0;
            int nRida = 0;
            int nLeht = 1;

            // The first page rectangle is recorded before any content, so a document always has at
            // least one page.
            Rectangle m_tempPage = new Rectangle(m_nX0punkt - m_LEHT.m_mVasak.TooMõõt(m_nSuum), nPosY - m_LEHT.m_mÜla.TooMõõt(m_nSuum), m_LEHT.m_mLaius.TooMõõt(m_nSuum), m_LEHT.m_mKõrgus.TooMõõt(m_nSuum));
            m_arrLEHTPOSITSIOON.Add(m_tempPage);

            for (int i = 0; i < m_arrLÕIK.Count; i++)
            {
                LÕIK m_tempParagraph = m_arrLÕIK[i];

                // Each paragraph gets its 0-based position in m_arrLÕIK.
                m_tempParagraph.m_nLoendur = nLõik;

                // Page-break walk matching JoonistaKüljendivaade: overflowing space before starts
                // a new page and is dropped, a row that does not fit starts a new page, and
                // overflowing space after starts a new page. Every new page appends its rectangle.
                nKõrgus += m_tempParagraph.m_LÕIK.m_mEnne.TooMõõt(100);
                if (nKõrgus > m_LEHT.TooKõrgus(100))
                {
                    nLeht++;
                    nPosY = m_nLeheNiheÜlevalt + (nLeht - 1) * (m_LEHT.m_mKõrgus.TooMõõt(m_nSuum) + m_nLehtedeVahe) + m_LEHT.m_mÜla.TooMõõt(m_nSuum);
                    nKõrgus = 0;

                    m_tempPage = new Rectangle(m_nX0punkt - m_LEHT.m_mVasak.TooMõõt(m_nSuum), nPosY - m_LEHT.m_mÜla.TooMõõt(m_nSuum), m_LEHT.m_mLaius.TooMõõt(m_nSuum), m_LEHT.m_mKõrgus.TooMõõt(m_nSuum));
                    m_arrLEHTPOSITSIOON.Add(m_tempPage);
                }
                else
                    nPosY += m_tempParagraph.m_LÕIK.m_mEnne.TooMõõt(m_nSuum);

                for (int j = 0; j < m_tempParagraph.m_arrRIDA.Count; j++)
                {
                    PARRIDA m_tempTextLine = m_tempParagraph.m_arrRIDA[j];

                    // The fit test compares the used height plus this row's height and line
                    // spacing, all at scale 100, with the page's usable height.
                    if (nKõrgus + m_tempTextLine.m_nKõrgus100 + m_tempParagraph.TooReavahe(m_tempTextLine.m_nTekstiKõrgus100) > m_LEHT.TooKõrgus(100))
                    {
                        nLeht++;
                        nPosY = m_nLeheNiheÜlevalt + (nLeht - 1) * (m_LEHT.m_mKõrgus.TooMõõt(m_nSuum) + m_nLehtedeVahe) + m_LEHT.m_mÜla.TooMõõt(m_nSuum);
                        nKõrgus = 0;

                        m_tempPage = new Rectangle(m_nX0punkt - m_LEHT.m_mVasak.TooMõõt(m_nSuum), nPosY - m_LEHT.m_mÜla.TooMõõt(m_nSuum), m_LEHT.m_mLaius.TooMõõt(m_nSuum), m_LEHT.m_mKõrgus.TooMõõt(m_nSuum));
                        m_arrLEHTPOSITSIOON.Add(m_tempPage);
                    }

                    // Three rectangles per element, all at the text origin plus the element's x
                    // offset. m_rElementReaga covers the row height, m_rElementKoguReaga adds the
                    // line spacing below, and m_rElementKogu is the element's own box
                    // bottom-aligned in the row, used for handles and double-click hits.
                    for (int k = 0; k < m_tempTextLine.m_arrELEMENT.Count; k++)
                    {
                        ELEMENT m_tempElement = m_tempTextLine.m_arrELEMENT[k];

                        Rectangle m_tempElementRect = new Rectangle(
                                    m_nX0punkt + m_tempElement.m_ptPositsioon.X,
                                    nPosY,
                                    m_tempElement.m_cSuurus.Width,
                                    m_tempTextLine.m_nKõrgus);

                        Rectangle m_tempPositionRect = new Rectangle(
                                    m_nX0punkt + m_tempElement.m_ptPositsioon.X,
                                    nPosY,
                                    m_tempElement.m_cSuurus.Width,
                                    m_tempTextLine.m_nKõrgus + m_tempParagraph.TooReavahe(m_tempTextLine.m_nTekstiKõrgus));

                        // Example: a 30 px row holding a 20 px high picture gives a box starting
                        // 10 px below the row top.
                        Rectangle m_tempSelectionRect = new Rectangle(
                                    m_nX0punkt + m_tempElement.m_ptPositsioon.X,
                                    nPosY + (m_tempTextLine.m_nKõrgus - m_tempElement.m_cSuurus.Height),
                                    m_tempElement.m_cSuurus.Width,
                                    m_tempElement.m_cSuurus.Height);

                        EPOSITSIOON m_tempElementPosition = new EPOSITSIOON();
                        m_tempElementPosition.m_rElementReaga = m_tempElementRect;
                        m_tempElementPosition.m_rElementKoguReaga = m_tempPositionRect;
                        m_tempElementPosition.m_rElementKogu = m_tempSelectionRect;
                        m_tempElementPosition.m_ELEMENT = m_tempElement;
                        // Column is the element's position within its row. Row is a counter over
                        // the whole document, which Up and Down use to prefer the adjacent row.
                        m_tempElementPosition.m_nVeerg = k;
                        m_tempElementPosition.m_nRida = nRida;
                        // m_nLehekülg is the 1-based page number, and m_nLeht the 0-based index of
                        // the page rectangle in m_arrLEHTPOSITSIOON.
                        m_tempElementPosition.m_nLehekülg = nLeht;
                        m_tempElementPosition.m_nLeht = m_arrLEHTPOSITSIOON.Count - 1;

                        m_arrEPOSITSIOON.Add(m_tempElementPosition);

                        nElementIndeks++;
                    }

                    // Advances the screen y by the zoomed row height and spacing, and the page
                    // usage by the same values at scale 100.
                    nPosY = nPosY + m_tempTextLine.m_nKõrgus + m_tempParagraph.TooReavahe(m_tempTextLine.m_nTekstiKõrgus);
                    nKõrgus = nKõrgus + m_tempTextLine.m_nKõrgus100 + m_tempParagraph.TooReavahe(m_tempTextLine.m_nTekstiKõrgus100);

                    nRida++;
                }

                nKõrgus += m_tempParagraph.m_LÕIK.m_mPärast.TooMõõt(100);
                if (nKõrgus > m_LEHT.TooKõrgus(100))
                {
                    nLeht++;
                    nPosY = m_nLeheNiheÜlevalt + (nLeht - 1) * (m_LEHT.m_mKõrgus.TooMõõt(m_nSuum) + m_nLehtedeVahe) + m_LEHT.m_mÜla.TooMõõt(m_nSuum);
                    nKõrgus = 0;

                    m_tempPage = new Rectangle(m_nX0punkt - m_LEHT.m_mVasak.TooMõõt(m_nSuum), nPosY - m_LEHT.m_mÜla.TooMõõt(m_nSuum), m_LEHT.m_mLaius.TooMõõt(m_nSuum), m_LEHT.m_mKõrgus.TooMõõt(m_nSuum));
                    m_arrLEHTPOSITSIOON.Add(m_tempPage);
                }
                else
                    nPosY += m_tempParagraph.m_LÕIK.m_mPärast.TooMõõt(m_nSuum);

                // Paragraph counter written into the next paragraph's m_nLoendur.
                nLõik++;
            }

            // Ruler inputs for the horizontal ruler: page left margin, text width at scale 100 and
            // page right margin, wrapped as measures.
            MÕÕT m_tempVasakpoole = new MÕÕT();
            m_tempVasakpoole.m_nMõõt = m_LEHT.m_mVasak.m_nMõõt;

            MÕÕT m_tempTaane = new MÕÕT();
            m_tempTaane.m_nMõõt = m_LEHT.TooLaius(100);

            MÕÕT m_tempParemapoole = new MÕÕT();
            m_tempParemapoole.m_nMõõt = m_LEHT.m_mParem.m_nMõõt;

            // Indexes by the caret, so m_nKursor must be a valid index into the freshly built
            // list. The ruler shows the caret paragraph's indents and tabs.
            EPOSITSIOON m_tempKursor = m_arrEPOSITSIOON[m_nKursor];
            m_cHoriJoonlaud.Värskenda(
                m_MÕÕTÜHIK,
                m_tempKursor.m_ELEMENT.m_PARRIDA.m_Lõik.m_LÕIK,
                m_tempVasakpoole,
                m_tempTaane,
                m_tempParemapoole,
                m_nX0punkt,
                m_nSuum,
                m_tempKursor.m_ELEMENT.m_PARRIDA.m_Lõik.m_arrTAB,
                m_cHoriKerija.Value,
                true);

            MÕÕT m_tempÜlaosa = new MÕÕT();
            m_tempÜlaosa.m_nMõõt = m_LEHT.m_mÜla.m_nMõõt;

            MÕÕT m_tempLeheKõrgus = new MÕÕT();
            m_tempLeheKõrgus.m_nMõõt = m_LEHT.TooKõrgus(100);

            MÕÕT m_tempAlaosa = new MÕÕT();
            m_tempAlaosa.m_nMõõt = m_LEHT.m_mAla.m_nMõõt;

            // The vertical ruler gets the page's top margin, usable height, bottom margin, all
            // page rectangles and the index of the caret's page.
            m_cVertJoonlaud.Värskenda(
                m_MÕÕTÜHIK,
                m_tempÜlaosa,
                m_tempLeheKõrgus,
                m_tempAlaosa,
                0,
                m_nSuum,
                m_cVertKerija.Value,
                true,
                m_arrLEHTPOSITSIOON,
                m_tempKursor.m_nLeht);

            // The format bar reflects the first selected element, while the menu state and the
            // status bar follow the caret element.
            int m_tempKursor1 = (m_nKursor < m_nShiftKursor) ?
                                 m_nKursor : m_nShiftKursor;
            EPOSITSIOON m_tempElementPosition1 = m_arrEPOSITSIOON[m_tempKursor1];

            m_cRaam.VärskendaVormingRiba(m_tempElementPosition1.m_ELEMENT);
            m_cRaam.VõimetusMenüü(m_tempKursor.m_ELEMENT, m_MÕÕTÜHIK, m_VAADE);
            m_cRaam.OlekuribaMuutus(m_tempKursor);

            // Scrollable content size: page width plus 60 px at 100% of side room, and height from
            // the top offset to the end of the last page including gaps. Example at 100%: page 800
            // wide gives 860, and 3 pages of 1000 with gaps of 10 and offset 20 give 20 + 3000 +
            // 30 = 3050.
            Size m_tempSize2 = new Size(nLeheLaius + (int)(60 * (float)m_nSuum / 100),
            m_nLeheNiheÜlevalt + (nLeht * m_LEHT.m_mKõrgus.TooMõõt(m_nSuum) + (nLeht * m_nLehtedeVahe)));

            Rectangle m_tempRect2 = m_arrEPOSITSIOON[m_nKursor].m_rElementKoguReaga;

            // A Windows Forms scroll bar can only reach Maximum - LargeChange + 1 through user
            // scrolling, so LargeChange is added to the overflow. Example: content 3050 high and
            // view 550 give Maximum 2530, so scrolling reaches about 2500, the exact overflow.
            m_cHoriKerija.LargeChange = 30;
            m_cHoriKerija.SmallChange = 15;
            // If the content fits in the view, Maximum 0 leaves nothing to scroll.
            if (m_tempSize2.Width < m_cVaade.ClientSize.Width)
            {
                m_cHoriKerija.Maximum = 0;
            }
            else
            {
                m_cHoriKerija.Maximum = m_tempSize2.Width - m_cVaade.ClientSize.Width + m_cHoriKerija.LargeChange;
            }
            m_cVertKerija.LargeChange = 30;
            m_cVertKerija.SmallChange = 15;
            if (m_tempSize2.Height < m_cVaade.ClientSize.Height)
            {
                m_cVertKerija.Maximum = 0;
            }
            else
            {
                m_cVertKerija.Maximum = m_tempSize2.Height - m_cVaade.ClientSize.Height + m_cVertKerija.LargeChange;
            }

            // Scrolls the smallest distance that shows the caret element's full-height rectangle.
            // If it lies left of or above the view, its left or top edge becomes the view edge,
            // and if it reaches past the right or bottom edge, its far edge is aligned with the
            // view's far edge.
            if (bNäitaKursor)
            {
                int nHoriPosa = m_cHoriKerija.Value;
                if (nHoriPosa > m_tempRect2.Left)
                    nHoriPosa = m_tempRect2.Left;

                if (m_tempRect2.Right - nHoriPosa > m_cVaade.ClientSize.Width)
                    nHoriPosa = m_tempRect2.Right - m_cVaade.ClientSize.Width;
                // Setting Value outside the scroll bar's range throws, and the catch keeps the
                // previous scroll position in that case.
                try
                {
                    m_cHoriKerija.Value = nHoriPosa;
                }
                catch
                {
                    //Wrong value
                }

                int nVertPosa = m_cVertKerija.Value;
                if (nVertPosa > m_tempRect2.Top)
                    nVertPosa = m_tempRect2.Top;

                if (m_tempRect2.Bottom - nVertPosa > m_cVaade.ClientSize.Height)
                    nVertPosa = m_tempRect2.Bottom - m_cVaade.ClientSize.Height;
                try
                {
                    m_cVertKerija.Value = nVertPosa;
                }
                catch
                {
                    //Wrong value
                }
            }

            // Painting goes to the back buffer first, and one DrawImage copies it to the view.
            Joonista(m_gGraafika);

            Graphics gWnd = m_cVaade.CreateGraphics();
            gWnd.DrawImage(m_bmGraafika, new Point(0, 0));
            gWnd.Dispose();
        }
        /// <summary>
        /// Draft counterpart of VärskendaKüljendivaade. Positions are continuous from y = 0 and
        /// offset by m_ptServ. Page numbers are still counted for each element with the same
        /// 100-scale rules, but no page rectangles are recorded. The scroll range comes from the
        /// lowest element instead of a page count.
        /// </summary>
        private void VärskendaMustand(bool bNäitaKursor, bool bBlokeeriKursor, bool bShiftSees, bool bMuutus)
        {
            // Same anchor rule as the page view: without Shift or a blocking caller the selection
            // collapses.
            if (!bShiftSees)
                if (!bBlokeeriKursor)
                    m_nShiftKursor = m_nKursor;

            if (bMuutus)
                m_bSalvestatud = false;

            m_arrEPOSITSIOON.Clear();

            // Draft content width is the page width plus the right margin plus 30 px at 100%. The
            // height starts at 0 and is raised below to the lowest element's bottom.
            Size m_tempViimane = new Size(m_LEHT.m_mLaius.TooMõõt(m_nSuum) + m_LEHT.m_mParem.TooMõõt(m_nSuum)
                                 + 30 * m_nSuum / 100, 0);

            int nElementIndeks = 0;
            int nPosY = 0;
            int nKõrgus = 0;
            int nLõik = 0;
            int nRida = 0;
            int nLeht = 1;

            for (int i = 0; i < m_arrLÕIK.Count; i++)
            {
                LÕIK m_tempParagraph = m_arrLÕIK[i];

                m_tempParagraph.m_nLoendur = nLõik;

                // Screen y always advances by the space before, unlike the page view, while
                // nKõrgus only counts toward the page number.
                nPosY += m_tempParagraph.m_LÕIK.m_mEnne.TooMõõt(m_nSuum);
                nKõrgus += m_tempParagraph.m_LÕIK.m_mEnne.TooMõõt(100);

                // A page overflow here only increments the page number, because the draft layout
                // has no gaps or page tops.
                if (nKõrgus > m_LEHT.TooKõrgus(100))
                {
                    nLeht++;
                    nKõrgus = 0;
                }

                for (int j = 0; j < m_tempParagraph.m_arrRIDA.Count; j++)
                {
                    PARRIDA m_tempTextLine = m_tempParagraph.m_arrRIDA[j];

                    if (nKõrgus + m_tempTextLine.m_nKõrgus100 + m_tempParagraph.TooReavahe(m_tempTextLine.m_nTekstiKõrgus100) > m_LEHT.TooKõrgus(100))
                    {
                        nLeht++;
                        nKõrgus = 0;
                    }

                    for (int k = 0; k < m_tempTextLine.m_arrELEMENT.Count; k++)
                    {
                        ELEMENT m_tempElement = m_tempTextLine.m_arrELEMENT[k];

                        // Same three rectangles as in the page view, but relative to x = 0 and
                        // then shifted by m_ptServ.
                        Rectangle m_tempElementRect = new Rectangle(
                                m_tempElement.m_ptPositsioon.X,
                                nPosY,
                                m_tempElement.m_cSuurus.Width,
                                m_tempTextLine.m_nKõrgus);
                        m_tempElementRect.Offset(m_ptServ);

                        Rectangle m_tempPositionRect = new Rectangle(
                                    m_tempElement.m_ptPositsioon.X,
                                    nPosY,
                                    m_tempElement.m_cSuurus.Width,
                                    m_tempTextLine.m_nKõrgus + m_tempParagraph.TooReavahe(m_tempTextLine.m_nTekstiKõrgus));
                        m_tempPositionRect.Offset(m_ptServ);

                        Rectangle m_tempSelectionRect = new Rectangle(
                                    m_tempElement.m_ptPositsioon.X,
                                    nPosY + (m_tempTextLine.m_nKõrgus - m_tempElement.m_cSuurus.Height),
                                    m_tempElement.m_cSuurus.Width,
                                    m_tempElement.m_cSuurus.Height);
                        m_tempSelectionRect.Offset(m_ptServ);

                        EPOSITSIOON m_tempElementPosition = new EPOSITSIOON();
                        m_tempElementPosition.m_rElementReaga = m_tempElementRect;
                        m_tempElementPosition.m_rElementKoguReaga = m_tempPositionRect;
                        m_tempElementPosition.m_rElementKogu = m_tempSelectionRect;
                        m_tempElementPosition.m_ELEMENT = m_tempElement;
                        m_tempElementPosition.m_nVeerg = k;
                        m_tempElementPosition.m_nRida = nRida;
                        m_tempElementPosition.m_nLehekülg = nLeht;

                        m_arrEPOSITSIOON.Add(m_tempElementPosition);

                        nElementIndeks++;
                    }

                    nPosY = nPosY + m_tempTextLine.m_nKõrgus + m_tempParagraph.TooReavahe(m_tempTextLine.m_nTekstiKõrgus);
                    nKõrgus = nKõrgus + m_tempTextLine.m_nKõrgus100 + m_tempParagraph.TooReavahe(m_tempTextLine.m_nTekstiKõrgus100);

                    nRida++;
                }

                nPosY += m_tempParagraph.m_LÕIK.m_mPärast.TooMõõt(m_nSuum);
                nKõrgus += m_tempParagraph.m_LÕIK.m_mPärast.TooMõõt(100);

                if (nKõrgus > m_LEHT.TooKõrgus(100))
                {
                    nLeht++;
                    nKõrgus = 0;
                }

                nLõik++;
            }

            // The left-margin measure stays at its default value and the ruler origin is
            // m_ptServ.X, so the draft ruler starts at the draft text.
            MÕÕT m_tempVasakpoole = new MÕÕT();

            MÕÕT m_tempTaane = new MÕÕT();
            m_tempTaane.m_nMõõt = m_LEHT.TooLaius(100);

            MÕÕT m_tempParemapoole = new MÕÕT();
            m_tempParemapoole.m_nMõõt = m_LEHT.m_mParem.m_nMõõt;

            // The element under the caret supplies the paragraph whose indents and tabs the ruler
            // shows, so the caret must be a valid index.
            EPOSITSIOON m_tempKursor = m_arrEPOSITSIOON[m_nKursor];
            m_cHoriJoonlaud.Värskenda(
                m_MÕÕTÜHIK,
                m_tempKursor.m_ELEMENT.m_PARRIDA.m_Lõik.m_LÕIK,
                m_tempVasakpoole,
                m_tempTaane,
                m_tempParemapoole,
                m_ptServ.X,
                m_nSuum,
                m_tempKursor.m_ELEMENT.m_PARRIDA.m_Lõik.m_arrTAB,
                m_cHoriKerija.Value,
                false);

            MÕÕT m_tempÜlaosa = new MÕÕT();
            m_tempÜlaosa.m_nMõõt = m_LEHT.m_mÜla.m_nMõõt;

            MÕÕT m_tempLeheKõrgus = new MÕÕT();
            m_tempLeheKõrgus.m_nMõõt = m_LEHT.TooKõrgus(100);

            MÕÕT m_tempAlaosa = new MÕÕT();
            m_tempAlaosa.m_nMõõt = m_LEHT.m_mAla.m_nMõõt;

            m_cVertJoonlaud.Värskenda(
                m_MÕÕTÜHIK,
                m_tempÜlaosa,
                m_tempLeheKõrgus,
                m_tempAlaosa,
                0,
                m_nSuum,
                m_cVertKerija.Value,
                false,
                m_arrLEHTPOSITSIOON,
                m_tempKursor.m_nLeht);

            int m_tempKursor1 = (m_nKursor < m_nShiftKursor) ?
                                 m_nKursor : m_nShiftKursor;
            EPOSITSIOON m_tempElementPosition1 = m_arrEPOSITSIOON[m_tempKursor1];

            m_cRaam.VärskendaVormingRiba(m_tempElementPosition1.m_ELEMENT);
            m_cRaam.VõimetusMenüü(m_tempKursor.m_ELEMENT, m_MÕÕTÜHIK, m_VAADE);
            m_cRaam.OlekuribaMuutus(m_tempKursor);

            // The content height is the largest bottom of any element's full rectangle.
            for (int i = 0; i < m_arrEPOSITSIOON.Count; i++)
            {
                Rectangle m_tempRect1 = m_arrEPOSITSIOON[i].m_rElementKoguReaga;
                if (m_tempViimane.Height < m_tempRect1.Bottom)
                    m_tempViimane.Height = m_tempRect1.Bottom;
            }

            // Caret rectangle used below to scroll it into view.
            Rectangle m_tempRect2 = m_arrEPOSITSIOON[m_nKursor].m_rElementKoguReaga;

            // Scroll maximum is the overflow plus LargeChange, so user scrolling reaches exactly
            // the overflow.
            m_cHoriKerija.LargeChange = 30;
            m_cHoriKerija.SmallChange = 15;
            if (m_tempViimane.Width < m_cVaade.ClientSize.Width)
            {
                m_cHoriKerija.Maximum = 0;
            }
            else
            {
                m_cHoriKerija.Maximum = m_tempViimane.Width - m_cVaade.ClientSize.Width + m_cHoriKerija.LargeChange;
            }
            m_cVertKerija.LargeChange = 30;
            m_cVertKerija.SmallChange = 15;
            if (m_tempViimane.Height < m_cVaade.ClientSize.Height)
            {
                m_cVertKerija.Maximum = 0;
            }
            else
            {
                m_cVertKerija.Maximum = m_tempViimane.Height - m_cVaade.ClientSize.Height + m_cVertKerija.LargeChange;
            }

            // Same minimal scroll as the page view: the caret's left or top edge is brought into
            // view first, then its right or bottom edge.
            if (bNäitaKursor)
            {
                int nHoriPosa = m_cHoriKerija.Value;
                if (nHoriPosa > m_tempRect2.Left)
                    nHoriPosa = m_tempRect2.Left;

                if (m_tempRect2.Right - nHoriPosa > m_cVaade.ClientSize.Width)
                    nHoriPosa = m_tempRect2.Right - m_cVaade.ClientSize.Width;
                // Out-of-range scroll values throw, and the catch leaves the current position.
                try
                {
                    m_cHoriKerija.Value = nHoriPosa;
                }
                catch
                {
                    //Wrong value
                }

                int nVertPosa = m_cVertKerija.Value;
                if (nVertPosa > m_tempRect2.Top)
                    nVertPosa = m_tempRect2.Top;

                if (m_tempRect2.Bottom - nVertPosa > m_cVaade.ClientSize.Height)
                    nVertPosa = m_tempRect2.Bottom - m_cVaade.ClientSize.Height;
                try
                {
                    m_cVertKerija.Value = nVertPosa;
                }
                catch
                {
                    //Wrong value
                }
            }

            // Paints into the back buffer, then copies it to the view in one call.
            Joonista(m_gGraafika);

            Graphics gWnd = m_cVaade.CreateGraphics();
            gWnd.DrawImage(m_bmGraafika, new Point(0, 0));
            gWnd.Dispose();
        }
        /// <summary>
        /// Handles typed characters from KeyPress. A space becomes a space element and any other
        /// character from ' ' up becomes a character element. Control characters below ' ' do
        /// nothing here, because Tab, Enter and Backspace are handled in KlahvAlla. Any selection
        /// is deleted first, so typing replaces it.
        /// </summary>
        private void LisaMärk(char sMärk)
        {
            if (sMärk == ' ')
            {
                this.KustutaValitudElemendid();

                this.AlustaKirjutamist();

                // Walks the paragraphs in flat-index order to find the element at the caret. The
                // new element goes before it, in that paragraph, at position j.
                int nKElement = 0;

                for (int i = 0; i < m_arrLÕIK.Count; i++)
                {
                    LÕIK m_tempParagraph = m_arrLÕIK[i];

                    for (int j = 0; j < m_tempParagraph.m_arrELEMENT.Count; j++)
                    {
                        ELEMENT m_tempElement = m_tempParagraph.m_arrELEMENT[j];

                        if (nKElement == m_nKursor)
                        {
                            ELTÜHIK m_tempSpace = new ELTÜHIK();
                            // The space copies the font and raise of the element it is inserted
                            // before, so text typed at a position takes the style of what follows
                            // it.
                            m_tempSpace.m_KIRI = (KIRI)m_tempElement.m_KIRI.Clone();
                            m_tempSpace.m_nEsiletõst = m_tempElement.m_nEsiletõst;
                            m_tempSpace.ArvutaSuurus(m_nSuum);

                            m_tempParagraph.m_arrELEMENT.Insert(j, m_tempSpace);

                            // The caret moves past the new element and the selection collapses to
                            // it.
                            m_nKursor++;
                            m_nShiftKursor = m_nKursor;

                            // Only this paragraph is laid out again, because a single insertion
                            // cannot change other paragraphs' rows.
                            m_tempParagraph.JoondaLõik(m_arrRIDA, m_LEHT.TooLaius(m_nSuum), m_LEHT.TooLaius(100), m_nSuum, m_mTABULAATOR);
                            this.Värskenda(true, false, false, true);
                            return;
                        }
                        nKElement++;
                    }
                }
            }
            else if (sMärk >= ' ')
            {
                this.KustutaValitudElemendid();

                this.AlustaKirjutamist();

                int nKElement = 0;

                for (int i = 0; i < m_arrLÕIK.Count; i++)
                {
                    LÕIK m_tempParagraph = m_arrLÕIK[i];

                    for (int j = 0; j < m_tempParagraph.m_arrELEMENT.Count; j++)
                    {
                        ELEMENT m_tempElement = m_tempParagraph.m_arrELEMENT[j];

                        if (nKElement == m_nKursor)
                        {
                            // Overwrite mode replaces a character element only if it is not its
                            // paragraph's last element. In every other case, including overwrite
                            // mode at a space or a paragraph mark, the character is inserted.
                            if (m_bInsertSees && m_tempElement.GetType() == typeof(ELMÄRK) && j < m_tempParagraph.m_arrELEMENT.Count - 1)
                            {
                                (m_tempElement as ELMÄRK).m_sMärk = sMärk;
                                (m_tempElement as ELMÄRK).ArvutaSuurus(m_nSuum);
                            }
                            else
                            {
                                // The new character copies font and raise from the element that
                                // will follow it, and is sized at the current zoom before layout.
                                ELMÄRK m_tempMark = new ELMÄRK();
                                m_tempMark.m_sMärk = sMärk;
                                m_tempMark.m_KIRI = (KIRI)m_tempElement.m_KIRI.Clone();
                                m_tempMark.m_nEsiletõst = m_tempElement.m_nEsiletõst;
                                m_tempMark.ArvutaSuurus(m_nSuum);

                                m_tempParagraph.m_arrELEMENT.Insert(j, m_tempMark);
                            }

                            m_nKursor++;
                            m_nShiftKursor = m_nKursor;

                            m_tempParagraph.JoondaLõik(m_arrRIDA, m_LEHT.TooLaius(m_nSuum), m_LEHT.TooLaius(100), m_nSuum, m_mTABULAATOR);
                            this.Värskenda(true, false, false, true);
                            return;
                        }
                        nKElement++;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the selection, if any, as one operation. It returns true when something was
        /// selected, leaving the caret at the start of the former selection. It returns false with
        /// no change when caret and anchor are equal.
        /// </summary>
        private bool KustutaValitudElemendid()
        {
            int nKursor1 = (m_nKursor < m_nShiftKursor) ?
                             m_nKursor : m_nShiftKursor;
            int nKursor2 = (m_nKursor > m_nShiftKursor) ?
                             m_nKursor : m_nShiftKursor;
            if (nKursor1 != nKursor2)
            {
                // Each deletion shifts the later elements down by one, so deleting at nKursor1
                // nKursor2 - nKursor1 times removes the whole range. Example: selection 3..6 calls
                // KustutaElement(3) three times.
                for (int i = nKursor1; i < nKursor2; i++)
                {
                    this.KustutaElement(nKursor1);
                }
                // All paragraphs are laid out again, because a deleted paragraph mark merges
                // paragraphs and drops rows.
                this.ReastaElemendid();
                m_nKursor = nKursor1;
                m_nShiftKursor = m_nKursor;
                this.Värskenda(true, false, false, true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Removes the element at a flat index and returns whether anything was removed. A
        /// paragraph mark is removed only if a later paragraph exists, and then the next paragraph
        /// is merged into this one. Any other element is removed unless it is its paragraph's last
        /// element. An index past the end, or the final paragraph mark, returns false.
        /// </summary>
        private bool KustutaElement(int nIndeks)
        {
            int nElementIndeks = 0;

            for (int i = 0; i < m_arrLÕIK.Count; i++)
            {
                LÕIK m_tempParagraph = m_arrLÕIK[i];

                for (int j = 0; j < m_tempParagraph.m_arrELEMENT.Count; j++)
                {
                    ELEMENT m_tempElement = m_tempParagraph.m_arrELEMENT[j];
                    if (nElementIndeks == nIndeks)
                    {
                        if (m_tempElement.GetType() == typeof(ELENTER))
                        {
                            if (i < m_arrLÕIK.Count - 1)
                            {
                                // Merging: the mark is removed, the next paragraph's elements are
                                // appended, its rows are removed from the shared row list, and the
                                // paragraph itself is removed. The merged paragraph keeps this
                                // paragraph's formatting.
                                m_tempParagraph.m_arrELEMENT.RemoveAt(j);

                                LÕIK m_tempParagraph2 = m_arrLÕIK[i + 1];
                                m_tempParagraph.m_arrELEMENT.AddRange(m_tempParagraph2.m_arrELEMENT.GetRange(0, m_tempParagraph2.m_arrELEMENT.Count));

                                bool bKustuta;
                                // Restarts the scan after every removal, because removing from
                                // m_arrRIDA shifts indexes. It stops once a full pass finds no row
                                // belonging to the merged paragraph.
                                do
                                {
                                    bKustuta = false;
                                    for (int k = 0; k < m_arrRIDA.Count; k++)
                                    {
                                        if (m_arrRIDA[k].m_Lõik == m_tempParagraph2)
                                        {
                                            m_arrRIDA.RemoveAt(k);
                                            bKustuta = true;
                                            break;
                                        }
                                    }
                                }
                                while (bKustuta);

                                m_arrLÕIK.RemoveAt(i + 1);

                                return true;
                            }
                        }
                        else
                        {
                            if (j < m_tempParagraph.m_arrELEMENT.Count - 1)
                            {
                                m_tempParagraph.m_arrELEMENT.RemoveAt(j);
                                return true;
                            }
                        }
                    }
                    nElementIndeks++;
                }
            }

            return false;
        }
        /// <summary>
        /// Dispatches navigation and editing keys. Caret moves pass bShiftAll to Värskenda so that
        /// Shift extends the selection from the anchor instead of collapsing it.
        /// </summary>
        private void KlahvAlla(Keys Klahv, bool bShiftAll, bool bCtrlAll)
        {
            switch (Klahv)
            {
                case Keys.Back:
                    {
                        // Backspace deletes the selection if there is one. Otherwise it moves left
                        // and deletes the element there, so at index 0 nothing happens.
                        if (this.KustutaValitudElemendid())
                            break;

                        if (m_nKursor > 0)
                        {
                            m_nKursor--;
                            this.KustutaElement(m_nKursor);
                            this.ReastaElemendid();
                            m_nShiftKursor = m_nKursor;
                            this.Värskenda(true, false, false, true);
                        }
                        break;
                    }
                // Escape only collapses the selection onto the caret and repaints without
                // scrolling.
                case Keys.Escape:
                    {
                        m_nShiftKursor = m_nKursor;
                        this.Värskenda(false, false, false, false);
                        break;
                    }
                case Keys.PageUp:
                    {
                        // PageUp and PageDown use the client height as the minimum vertical
                        // distance, so the caret jumps at least one screen of rows. Up and Down
                        // use 0, so any higher or lower row qualifies.
                        m_nKursor = this.TooLähimElementÜlalt(m_nKursor, ClientSize.Height);
                        this.Värskenda(true, false, bShiftAll, false);
                        break;
                    }
                case Keys.PageDown:
                    {
                        m_nKursor = this.TooLähimElementAlt(m_nKursor, ClientSize.Height);
                        this.Värskenda(true, false, bShiftAll, false);
                        break;
                    }
                case Keys.Up:
                    {
                        m_nKursor = this.TooLähimElementÜlalt(m_nKursor, 0);
                        this.Värskenda(true, false, bShiftAll, false);
                        break;
                    }
                case Keys.Down:
                    {
                        m_nKursor = this.TooLähimElementAlt(m_nKursor, 0);
                        this.Värskenda(true, false, bShiftAll, false);
                        break;
                    }
                case Keys.Tab:
                    {
                        this.LisaTab();
                        break;
                    }
                // Insert only toggles overwrite mode. Nothing is repainted because no visible
                // state changes.
                case Keys.Insert:
                    {
                        m_bInsertSees = !(m_bInsertSees);
                        break;
                    }
                case Keys.Left:
                    {
                        // Left stops at the first element.
                        if (m_nKursor > 0)
                        {
                            m_nKursor--;
                            this.Värskenda(true, false, bShiftAll, false);
                        }
                        break;
                    }
                case Keys.Right:
                    {
                        // Right stops at the last element, the final paragraph mark, so the caret
                        // never goes past the end.
                        if (m_nKursor < this.TooMaksKursor() - 1)
                        {
                            m_nKursor++;
                            this.Värskenda(true, false, bShiftAll, false);
                        }
                        break;
                    }
                case Keys.Home:
                    {
                        // Ctrl+Home goes to the document start. Plain Home goes to the first
                        // element of the caret's row.
                        if (bCtrlAll)
                        {
                            m_nKursor = 0;
                            this.Värskenda(true, false, bShiftAll, false);
                        }
                        else
                        {
                            // Walks the rows in order, counting flat indexes. nEsimeneIndeks holds
                            // the index of the current row's first element, and it becomes the
                            // caret once the row holding the caret is found.
                            int nElementIndeks = 0;
                            int nEsimeneIndeks;
                            for (int i = 0; i < m_arrRIDA.Count; i++)
                            {
                                PARRIDA m_tempTextLine = m_arrRIDA[i];
                                nEsimeneIndeks = nElementIndeks;
                                for (int j = 0; j < m_tempTextLine.m_arrELEMENT.Count; j++)
                                {
                                    ELEMENT m_tempElement = m_tempTextLine.m_arrELEMENT[j];
                                    if (nElementIndeks == m_nKursor)
                                    {
                                        m_nKursor = nEsimeneIndeks;
                                        this.Värskenda(true, false, bShiftAll, false);
                                        return;
                                    }
                                    nElementIndeks++;
                                }
                            }
                        }
                        break;
                    }
                case Keys.End:
                    {
                        if (bCtrlAll)
                        {
                            // Ctrl+End goes to the last element. Plain End goes to the last
                            // element of the caret's row, which for the last row of a paragraph is
                            // its paragraph mark.
                            m_nKursor = this.TooMaksKursor() - 1;
                            this.Värskenda(true, false, bShiftAll, false);
                        }
                        else
                        {
                            int nElementIndeks = 0;
                            int nEsimeneIndeks;
                            for (int i = 0; i < m_arrRIDA.Count; i++)
                            {
                                PARRIDA m_tempTextLine = m_arrRIDA[i];
                                nEsimeneIndeks = nElementIndeks;
                                for (int j = 0; j < m_tempTextLine.m_arrELEMENT.Count; j++)
                                {
                                    ELEMENT m_tempElement = m_tempTextLine.m_arrELEMENT[j];
                                    if (nElementIndeks == m_nKursor)
                                    {
                                        // First index of the row plus its element count minus one.
                                        // Example: a row starting at index 10 with 6 elements puts
                                        // the caret on index 15.
                                        m_nKursor = nEsimeneIndeks + (m_tempTextLine.m_arrELEMENT.Count - 1);
                                        this.Värskenda(true, false, bShiftAll, false);
                                        return;
                                    }
                                    nElementIndeks++;
                                }
                            }
                        }
                        break;
                    }
                case Keys.Return:
                    {
                        // Enter replaces any selection first, then splits the caret's paragraph in
                        // two.
                        this.KustutaValitudElemendid();

                        EPOSITSIOON pElementPosition = m_arrEPOSITSIOON[m_nKursor];
                        ELEMENT pElement = pElementPosition.m_ELEMENT;

                        int nElementIndeks = 0;

                        for (int i = 0; i < m_arrLÕIK.Count; i++)
                        {
                            LÕIK m_tempParagraph = m_arrLÕIK[i];

                            for (int j = 0; j < m_tempParagraph.m_arrELEMENT.Count; j++)
                            {
                                ELEMENT m_tempElement = m_tempParagraph.m_arrELEMENT[j];
                                // Split at element j: elements j to the end move into a new
                                // paragraph that Klooni makes from this one, and this paragraph is
                                // closed with a new paragraph mark styled like the element at the
                                // caret. Example: "abc¶" with the caret on b becomes "a¶" and
                                // "bc¶".
                                if (nElementIndeks == m_nKursor)
                                {
                                    LÕIK m_tempParagraph2 = m_tempParagraph.Klooni();
                                    m_tempParagraph2.m_arrELEMENT.AddRange(m_tempParagraph.m_arrELEMENT.GetRange(
                                                                            j,
                                                                            m_tempParagraph.m_arrELEMENT.Count - j));

                                    m_tempParagraph.m_arrELEMENT.RemoveRange(j, m_tempParagraph.m_arrELEMENT.Count - j);

                                    ELENTER m_tempEnter = new ELENTER();
                                    m_tempEnter.m_KIRI = (KIRI)m_tempElement.m_KIRI.Clone();
                                    m_tempEnter.m_nEsiletõst = m_tempElement.m_nEsiletõst;
                                    m_tempEnter.ArvutaSuurus(m_nSuum);

                                    m_tempParagraph.m_arrELEMENT.Add(m_tempEnter);

                                    // The new paragraph is inserted right after the original.
                                    m_arrLÕIK.Insert(i + 1, m_tempParagraph2);

                                    // An empty row for the new paragraph is placed after the
                                    // original's last row, found by scanning backward, so the row
                                    // list keeps paragraph order before JoondaLõik fills both
                                    // paragraphs' rows.
                                    for (int k = m_arrRIDA.Count - 1; k >= 0; k--)
                                    {
                                        PARRIDA m_tempTextLine = m_arrRIDA[k];

                                        if (m_tempTextLine.m_Lõik == m_tempParagraph)
                                        {
                                            PARRIDA m_tempTextLine2 = new PARRIDA();
                                            m_tempTextLine2.m_Lõik = m_tempParagraph2;

                                            m_arrRIDA.Insert(k + 1, m_tempTextLine2);

                                            break;
                                        }
                                    }

                                    m_tempParagraph.JoondaLõik(m_arrRIDA, m_LEHT.TooLaius(m_nSuum), m_LEHT.TooLaius(100), m_nSuum, m_mTABULAATOR);
                                    m_tempParagraph2.JoondaLõik(m_arrRIDA, m_LEHT.TooLaius(m_nSuum), m_LEHT.TooLaius(100), m_nSuum, m_mTABULAATOR);

                                    // The new paragraph mark now occupies the caret's old index,
                                    // so one step forward puts the caret on the first element of
                                    // the new paragraph.
                                    m_nKursor++;
                                    m_nShiftKursor = m_nKursor;

                                    this.Värskenda(true, false, false, true);

                                    return;
                                }
                                nElementIndeks++;
                            }
                        }
                        break;
                    }
                case Keys.Delete:
                    {
                        // Delete removes the selection, or the element at the caret, and leaves
                        // the caret index where it was.
                        this.Kustuta();
                        break;
                    }
                default: break;
            }
        }

        /// <summary>
        /// Tab inserts a tab element before the caret, styled like the element at the caret, after
        /// deleting any selection. It lays out only that paragraph and moves the caret past the
        /// tab.
        /// </summary>
        private void LisaTab()
        {
            this.KustutaValitudElemendid();

            this.AlustaKirjutamist();

            int nKElement = 0;

            for (int i = 0; i < m_arrLÕIK.Count; i++)
            {
                LÕIK m_tempParagraph = m_arrLÕIK[i];

                for (int j = 0; j < m_tempParagraph.m_arrELEMENT.Count; j++)
                {
                    ELEMENT m_tempElement = m_tempParagraph.m_arrELEMENT[j];

                    if (nKElement == m_nKursor)
                    {
                        ELTAB m_tempTab = new ELTAB();
                        m_tempTab.m_KIRI = (KIRI)m_tempElement.m_KIRI.Clone();
                        m_tempTab.m_nEsiletõst = m_tempElement.m_nEsiletõst;
                        m_tempTab.ArvutaSuurus(m_nSuum);

                        m_tempParagraph.m_arrELEMENT.Insert(j, m_tempTab);

                        m_nKursor++;
                        m_nShiftKursor = m_nKursor;

                        m_tempParagraph.JoondaLõik(m_arrRIDA, m_LEHT.TooLaius(m_nSuum), m_LEHT.TooLaius(100), m_nSuum, m_mTABULAATOR);
                        this.Värskenda(true, false, false, true);
                        return;
                    }
                    nKElement++;
                }
            }
        }

        /// <summary>
        /// Forward delete: the selection if there is one, otherwise the element at the caret. If
        /// nothing can be removed, such as the final paragraph mark, only the layout and refresh
        /// happen.
        /// </summary>
        public void Kustuta()
        {
            if (!this.KustutaValitudElemendid())
            {
                this.KustutaElement(m_nKursor);
                this.ReastaElemendid();
                m_nShiftKursor = m_nKursor;
                this.Värskenda(true, false, false, true);
            }
        }

        /// <summary>
        /// Finds the caret index to go to when moving up. It takes elements before nSihtKursor
        /// whose row top is higher by more than nMinKaugus and scores each by horizontal distance
        /// plus vertical distance. The closest one in the row directly above wins, otherwise the
        /// closest overall, and with no candidate it returns 0.
        /// </summary>
        private int TooLähimElementÜlalt(int nSihtKursor, int nMinKaugus)
        {
            int m_nLähim = 0;

            List<KAUGELEMENT> vElemDist = new List<KAUGELEMENT>();

            EPOSITSIOON m_tempSihtElementPosition = m_arrEPOSITSIOON[nSihtKursor];
            ELEMENT m_tempSihtElem = m_tempSihtElementPosition.m_ELEMENT;

            for (int i = nSihtKursor - 1; i >= 0; i--)
            {
                ELEMENT m_tempElement = m_arrEPOSITSIOON[i].m_ELEMENT;
                EPOSITSIOON m_tempElementPosition = m_arrEPOSITSIOON[i];
                // Elements in the same row (same y) are excluded, so moving up always changes
                // rows.
                if ((m_tempElementPosition.m_rElementReaga.Y != m_tempSihtElementPosition.m_rElementReaga.Y)
                    && ((m_tempSihtElementPosition.m_rElementReaga.Y) > m_tempElementPosition.m_rElementReaga.Y + nMinKaugus))
                {
                    // Example: caret at x = 100 in row 5; row 4 elements at x = 90 and x = 120, 20
                    // px higher, score 30 and 40, so x = 90 is chosen.
                    int nDist = Math.Abs(m_tempSihtElementPosition.m_rElementReaga.X - m_tempElementPosition.m_rElementReaga.X)
                                + (m_tempSihtElementPosition.m_rElementReaga.Y - m_tempElementPosition.m_rElementReaga.Y);
                    KAUGELEMENT pElemDist = new KAUGELEMENT();
                    pElemDist.m_nKursor = i;
                    pElemDist.m_nKaugus = nDist;
                    pElemDist.m_Pos = m_tempElementPosition;
                    vElemDist.Add(pElemDist);
                }
            }

            // Sorted by score ascending. List.Sort is not stable, so elements with equal scores
            // may come in any order.
            vElemDist.Sort(
                delegate(KAUGELEMENT p1, KAUGELEMENT p2)
                {
                    return p1.m_nKaugus.CompareTo(p2.m_nKaugus);
                }
                );

            for (int i = 0; i < vElemDist.Count; i++)
            {
                // The row directly above wins even if a farther row has a smaller score. That case
                // only happens with a large nMinKaugus, as for PageUp.
                if (vElemDist[i].m_Pos.m_nRida == (m_tempSihtElementPosition.m_nRida - 1))
                {
                    return vElemDist[i].m_nKursor;
                }
            }

            if (vElemDist.Count > 0)
            {
                return vElemDist.First().m_nKursor;
            }

            return m_nLähim;
        }

        /// <summary>
        /// Mirror of TooLähimElementÜlalt for moving down. It scans elements after nSihtKursor in
        /// rows lower by more than nMinKaugus, prefers the row directly below and otherwise takes
        /// the closest. With no candidate it returns the last valid caret index.
        /// </summary>
        private int TooLähimElementAlt(int nSihtKursor, int nMinKaugus)
        {
            int m_nLähim = this.TooMaksKursor() - 1;

            List<KAUGELEMENT> vElemDist = new List<KAUGELEMENT>();

            EPOSITSIOON m_tempSihtElementPosition = m_arrEPOSITSIOON[nSihtKursor];
            ELEMENT m_tempSihtElem = m_tempSihtElementPosition.m_ELEMENT;

            for (int i = nSihtKursor + 1; i < m_arrEPOSITSIOON.Count; i++)
            {
                ELEMENT m_tempElement = m_arrEPOSITSIOON[i].m_ELEMENT;
                EPOSITSIOON m_tempElementPosition = m_arrEPOSITSIOON[i];
                // Same-row elements are excluded, and the candidate's top must be below the caret
                // row's top plus nMinKaugus.
                if ((m_tempElementPosition.m_rElementReaga.Y != m_tempSihtElementPosition.m_rElementReaga.Y)
                    && ((m_tempSihtElementPosition.m_rElementReaga.Y + nMinKaugus) < m_tempElementPosition.m_rElementReaga.Y))
                {
                    int nDist = Math.Abs(m_tempElementPosition.m_rElementReaga.X - m_tempSihtElementPosition.m_rElementReaga.X)
                                + (m_tempElementPosition.m_rElementReaga.Y - m_tempSihtElementPosition.m_rElementReaga.Y);
                    KAUGELEMENT pElemDist = new KAUGELEMENT();
                    pElemDist.m_nKursor = i;
                    pElemDist.m_nKaugus = nDist;
                    pElemDist.m_Pos = m_tempElementPosition;
                    vElemDist.Add(pElemDist);
                }
            }

            vElemDist.Sort(
                delegate(KAUGELEMENT p1, KAUGELEMENT p2)
                {
                    return p1.m_nKaugus.CompareTo(p2.m_nKaugus);
                }
                );

            for (int i = 0; i < vElemDist.Count; i++)
            {
                if (vElemDist[i].m_Pos.m_nRida == (m_tempSihtElementPosition.m_nRida + 1))
                {
                    return vElemDist[i].m_nKursor;
                }
            }

            if (vElemDist.Count > 0)
            {
                return vElemDist.First().m_nKursor;
            }

            return m_nLähim;
        }

        /// <summary>
        /// Counts every element in every paragraph. The last valid caret index is this count minus
        /// one.
        /// </summary>
        private int TooMaksKursor()
        {
            int m_nKursor = 0;
            for (int i = 0; i < m_arrLÕIK.Count; i++)
            {
                LÕIK m_tempParagraph = m_arrLÕIK[i];
                for (int j = 0; j < m_tempParagraph.m_arrELEMENT.Count; j++)
                {
                    ELEMENT m_tempElement = m_tempParagraph.m_arrELEMENT[j];
                    m_nKursor++;
                }
            }
            return m_nKursor;
        }

        /// <summary>
        /// Converts a view point to a caret index. An element whose line-spacing rectangle contains
        /// the point wins outright. Otherwise the last matching fallback wins: an element in the
        /// clicked row band left of the point, the first element of that row when the point is left
        /// of the row, or any element whose row ends above the point. A click below all text
        /// therefore gives the last element, and one above all text gives 0.
        /// </summary>
        private int TooKursorPunktist(Point ptPunkt)
        {
            int m_nKursor = 0;

            for (int i = 0; i < m_arrEPOSITSIOON.Count; i++)
            {
                ELEMENT m_tempElement = m_arrEPOSITSIOON[i].m_ELEMENT;
                EPOSITSIOON m_tempElementPosition = m_arrEPOSITSIOON[i];
                Rectangle m_tempRect = m_tempElementPosition.m_rElementKoguReaga;
                // Positions are stored in document coordinates, so they are shifted by the scroll
                // values into the point's view coordinates.
                m_tempRect.Offset(-m_cHoriKerija.Value, -m_cVertKerija.Value);

                if (m_tempRect.Contains(ptPunkt))
                {
                    return i;
                }
                else if (m_tempRect.Contains(new Point(m_tempRect.Left, ptPunkt.Y)))
                {
                    if (m_tempRect.Left < ptPunkt.X)
                    {
                        m_nKursor = i;
                    }
                    else if (m_tempRect.Left > ptPunkt.X)
                    {
                        if (i - 1 >= 0)
                        {
                            // True only for the first element of a row, since the previous element
                            // belongs to the row before. A click in the left margin then lands at
                            // the row start.
                            if (m_arrEPOSITSIOON[i].m_nRida - 1 == m_arrEPOSITSIOON[i - 1].m_nRida)
                            {
                                m_nKursor = i;
                            }
                        }
                    }
                }
                else if (m_tempRect.Bottom < ptPunkt.Y)
                {
                    m_nKursor = i;
                }
            }

            return m_nKursor;
        }
        /// <summary>
        /// Ends a resize drag or shows the context menu. For the left button it computes the final
        /// box from the start box and the mouse offset, converts it to scale 100 and applies it to
        /// the element under the caret.
        /// </summary>
        public void HiirÜles(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point m_tempClickPoint = e.Location;
                // e.Location is relative to the view, and adding the scroll values gives document
                // coordinates, the same space as m_ptVedaja and m_rVedaja.
                m_tempClickPoint.Offset(m_cHoriKerija.Value, m_cVertKerija.Value);
                if (m_nVedaja == 1)
                {
                    // Handle 1 (top left) moves the top-left corner and keeps the bottom-right
                    // fixed. Example: dragging by (+20, +10) turns a box at (100, 100, 200, 150)
                    // into (120, 110, 180, 140).
                    int x = m_tempClickPoint.X - m_ptVedaja.X;
                    int y = m_tempClickPoint.Y - m_ptVedaja.Y;
                    m_rUusVedaja = new Rectangle(m_rVedaja.X + x, m_rVedaja.Y + y, m_rVedaja.Width - x, m_rVedaja.Height - y);
                }
                else if (m_nVedaja == 2)
                {
                    // Handles 2 and 6 change only the height, and 4 and 8 only the width. 3, 5 and
                    // 7 follow the same pattern as 1 for their corners.
                    int y = m_tempClickPoint.Y - m_ptVedaja.Y;
                    m_rUusVedaja = new Rectangle(m_rVedaja.X, m_rVedaja.Y + y, m_rVedaja.Width, m_rVedaja.Height - y);
                }
                else if (m_nVedaja == 3)
                {
                    int x = m_tempClickPoint.X - m_ptVedaja.X;
                    int y = m_tempClickPoint.Y - m_ptVedaja.Y;
                    m_rUusVedaja = new Rectangle(m_rVedaja.X, m_rVedaja.Y + y, m_rVedaja.Width + x, m_rVedaja.Height - y);
                }
                else if (m_nVedaja == 4)
                {
                    int x = m_tempClickPoint.X - m_ptVedaja.X;
                    m_rUusVedaja = new Rectangle(m_rVedaja.X, m_rVedaja.Y, m_rVedaja.Width + x, m_rVedaja.Height);
                }
                else if (m_nVedaja == 5)
                {
                    int x = m_tempClickPoint.X - m_ptVedaja.X;
                    int y = m_tempClickPoint.Y - m_ptVedaja.Y;
                    m_rUusVedaja = new Rectangle(m_rVedaja.X, m_rVedaja.Y, m_rVedaja.Width + x, m_rVedaja.Height + y);
                }
                else if (m_nVedaja == 6)
                {
                    int y = m_tempClickPoint.Y - m_ptVedaja.Y;
                    m_rUusVedaja = new Rectangle(m_rVedaja.X, m_rVedaja.Y, m_rVedaja.Width, m_rVedaja.Height + y);
                }
                else if (m_nVedaja == 7)
                {
                    int x = m_tempClickPoint.X - m_ptVedaja.X;
                    int y = m_tempClickPoint.Y - m_ptVedaja.Y;
                    m_rUusVedaja = new Rectangle(m_rVedaja.X + x, m_rVedaja.Y, m_rVedaja.Width - x, m_rVedaja.Height + y);
                }
                else if (m_nVedaja == 8)
                {
                    int x = m_tempClickPoint.X - m_ptVedaja.X;
                    m_rUusVedaja = new Rectangle(m_rVedaja.X + x, m_rVedaja.Y, m_rVedaja.Width - x, m_rVedaja.Height);
                }

                if (m_nVedaja != 0)
                {
                    // The drag ends here whether or not the new size is accepted.
                    m_nVedaja = 0;
                    ELEMENT m_tempElement = m_arrEPOSITSIOON[m_nKursor].m_ELEMENT;

                    if (m_tempElement.GetType() == typeof(ELPILT))
                    {
                        // The box is converted to scale 100 by multiplying by 100 and dividing by
                        // the zoom, and it is applied only if both sides are at least 3 at that
                        // scale. Example: at 200% a 5 px wide box gives 2 and is rejected, while
                        // 300 px gives 150 and is stored.
                        if (m_rUusVedaja.Width * 100 / m_nSuum >= 3 &&
                            m_rUusVedaja.Height * 100 / m_nSuum >= 3)
                        {
                            (m_tempElement as ELPILT).m_cOrginaalSuurus = new Size(m_rUusVedaja.Width * 100 / m_nSuum, m_rUusVedaja.Height * 100 / m_nSuum);
                            (m_tempElement as ELPILT).ArvutaSuurus(m_nSuum);
                            // All paragraphs are laid out again, because a new object size can
                            // change the height of its row and move the rows that follow.
                            this.ReastaElemendid();
                            this.Värskenda(true, true, false, true);
                        }
                    }
                    else if (m_tempElement.GetType() == typeof(ELDIAGRAMM))
                    {
                        if (m_rUusVedaja.Width * 100 / m_nSuum >= 3 &&
                            m_rUusVedaja.Height * 100 / m_nSuum >= 3)
                        {
                            (m_tempElement as ELDIAGRAMM).m_cOrginaalSuurus = new Size(m_rUusVedaja.Width * 100 / m_nSuum, m_rUusVedaja.Height * 100 / m_nSuum);
                            (m_tempElement as ELDIAGRAMM).ArvutaSuurus(m_nSuum);
                            this.ReastaElemendid();
                            this.Värskenda(true, true, false, true);
                        }
                    }
                    else if (m_tempElement.GetType() == typeof(ELVALEM))
                    {
                        if (m_rUusVedaja.Width * 100 / m_nSuum >= 3 &&
                            m_rUusVedaja.Height * 100 / m_nSuum >= 3)
                        {
                            (m_tempElement as ELVALEM).m_cOrginaalSuurus = new Size(m_rUusVedaja.Width * 100 / m_nSuum, m_rUusVedaja.Height * 100 / m_nSuum);
                            (m_tempElement as ELVALEM).ArvutaSuurus(m_nSuum);
                            (m_tempElement as ELVALEM).ValmistaEtteValem();
                            this.ReastaElemendid();
                            this.Värskenda(true, true, false, true);
                        }
                    }
                    else if (m_tempElement.GetType() == typeof(ELTEKSTIBOKS))
                    {
                        if (m_rUusVedaja.Width * 100 / m_nSuum >= 3 &&
                            m_rUusVedaja.Height * 100 / m_nSuum >= 3)
                        {
                            (m_tempElement as ELTEKSTIBOKS).m_cOrginaalSuurus = new Size(m_rUusVedaja.Width * 100 / m_nSuum, m_rUusVedaja.Height * 100 / m_nSuum);
                            (m_tempElement as ELTEKSTIBOKS).ArvutaSuurus(m_nSuum);
                            (m_tempElement as ELTEKSTIBOKS).ValmistaBoksEtte();
                            this.ReastaElemendid();
                            this.Värskenda(true, true, false, true);
                        }
                    }
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                // A new context menu is built on each right release. Cut and Copy are enabled only
                // with a selection, and Paste only when the clipboard has this editor's format,
                // text or an image.
                ContextMenuStrip oContextMenu = new ContextMenuStrip();

                ToolStripMenuItem cCut = new ToolStripMenuItem("Cut");
                cCut.Enabled = (OnLõika());
                cCut.Click += new EventHandler(LõikaÜksus_Click);
                oContextMenu.Items.Add(cCut);

                ToolStripMenuItem cCopy = new ToolStripMenuItem("Copy");
                cCopy.Enabled = (OnKopeeri());
                cCopy.Click += new EventHandler(KopeeriÜksus_Click);
                oContextMenu.Items.Add(cCopy);

                ToolStripMenuItem cPaste = new ToolStripMenuItem("Paste");
                cPaste.Enabled = (OnKleebi());
                cPaste.Click += new EventHandler(KleebiÜksus_Click);
                oContextMenu.Items.Add(cPaste);

                // Shown at the click point in the view's client coordinates.
                oContextMenu.Show(m_cVaade, e.Location);
            }
        }

        private void KleebiÜksus_Click(object sender, EventArgs e)
        {
            KleebiLõikelauast();
        }

        private void KopeeriÜksus_Click(object sender, EventArgs e)
        {
            KopeeriLõikelauda();
        }

        private void LõikaÜksus_Click(object sender, EventArgs e)
        {
            LõikelaudLõika();
        }

        /// <summary>
        /// Mouse press. Any open formula or text box editor is committed and closed first. A left
        /// press on a resize handle of the object under the caret starts a drag. Any other left
        /// press moves the caret, keeping the anchor when Shift is held. A right press outside the
        /// selection moves the caret there.
        /// </summary>
        public void HiirAlla(MouseEventArgs e)
        {
            this.PeidaBoksid();

            if (e.Button == MouseButtons.Left)
            {
                // Handles exist only when the caret sits on an object with nothing selected, which
                // is the state in which they are drawn.
                ELEMENT m_tempElement = m_nKursor == m_nShiftKursor ? m_arrEPOSITSIOON[m_nKursor].m_ELEMENT : null;
                if (m_tempElement != null)
                {
                    if (m_tempElement.GetType() == typeof(ELPILT) ||
                        m_tempElement.GetType() == typeof(ELDIAGRAMM) ||
                        m_tempElement.GetType() == typeof(ELVALEM) ||
                        m_tempElement.GetType() == typeof(ELTEKSTIBOKS))
                    {
                        // m_rElementKogu is the object's bottom-aligned box in document
                        // coordinates, and the handle squares are rebuilt around it with the 9 px
                        // size used in painting.
                        Rectangle rRaam = m_arrEPOSITSIOON[m_nKursor].m_rElementKogu;

                        int nPidemeSuurus = 9;

                        Rectangle rPideÜlaVasak = new Rectangle(rRaam.Left - nPidemeSuurus, rRaam.Top - nPidemeSuurus, nPidemeSuurus, nPidemeSuurus);
                        Rectangle rPideÜlaParem = new Rectangle(rRaam.Right, rRaam.Top - nPidemeSuurus, nPidemeSuurus, nPidemeSuurus);
                        Rectangle rPideAlaParem = new Rectangle(rRaam.Right, rRaam.Bottom, nPidemeSuurus, nPidemeSuurus);
                        Rectangle rPideAlaVasak = new Rectangle(rRaam.Left - nPidemeSuurus, rRaam.Bottom, nPidemeSuurus, nPidemeSuurus);

                        Rectangle rPideÜla = Rectangle.Empty;
                        Rectangle rPideParem = Rectangle.Empty;
                        Rectangle rPideAla = Rectangle.Empty;
                        Rectangle rPideVasak = Rectangle.Empty;

                        // Edge-centre handles count only for sides of at least 30 px, matching
                        // what painting shows.
                        if (rRaam.Width - (2 * nPidemeSuurus + 12) >= 0)
                        {
                            rPideÜla = new Rectangle(rRaam.Left + ((rRaam.Width - nPidemeSuurus) / 2), rRaam.Top - nPidemeSuurus, nPidemeSuurus, nPidemeSuurus);
                            rPideAla = new Rectangle(rRaam.Left + ((rRaam.Width - nPidemeSuurus) / 2), rRaam.Bottom, nPidemeSuurus, nPidemeSuurus);
                        }
                        if (rRaam.Height - (2 * nPidemeSuurus + 12) >= 0)
                        {
                            rPideParem = new Rectangle(rRaam.Right, rRaam.Top + ((rRaam.Height - nPidemeSuurus) / 2), nPidemeSuurus, nPidemeSuurus);
                            rPideVasak = new Rectangle(rRaam.Left - nPidemeSuurus, rRaam.Top + ((rRaam.Height - nPidemeSuurus) / 2), nPidemeSuurus, nPidemeSuurus);
                        }

                        Point m_tempClickPoint = e.Location;
                        m_tempClickPoint.Offset(m_cHoriKerija.Value, m_cVertKerija.Value);
                        int nDrag = 0;
                        // Corners are tested before edge centres, so a point that lies in both
                        // picks the corner.
                        if (rPideÜlaVasak.Contains(m_tempClickPoint))
                            nDrag = 1;
                        else if (rPideÜlaParem.Contains(m_tempClickPoint))
                            nDrag = 3;
                        else if (rPideAlaParem.Contains(m_tempClickPoint))
                            nDrag = 5;
                        else if (rPideAlaVasak.Contains(m_tempClickPoint))
                            nDrag = 7;
                        else if (rPideÜla != Rectangle.Empty && rPideÜla.Contains(m_tempClickPoint))
                            nDrag = 2;
                        else if (rPideParem != Rectangle.Empty && rPideParem.Contains(m_tempClickPoint))
                            nDrag = 4;
                        else if (rPideAla != Rectangle.Empty && rPideAla.Contains(m_tempClickPoint))
                            nDrag = 6;
                        else if (rPideVasak != Rectangle.Empty && rPideVasak.Contains(m_tempClickPoint))
                            nDrag = 8;

                        if (nDrag != 0)
                        {
                            // m_ptVedaja, m_rVedaja and m_rUusVedaja are set together so the first
                            // mouse move has a consistent start point and box. The return skips
                            // caret placement, which keeps the object selected.
                            m_nVedaja = nDrag; // (1=NW, 2=N, 3=NE, 4=E, 5=SE, 6=S, 7=SW, 8=W)
                            m_ptVedaja = m_tempClickPoint;
                            m_rVedaja = rRaam;
                            m_rUusVedaja = rRaam;
                            return;
                        }
                    }
                }

                // Moves the caret to the clicked element.
                int nKursor = TooKursorPunktist(e.Location);

                m_nKursor = nKursor;
                // Exact comparison: only Shift alone keeps the anchor and extends the selection.
                // With no modifier or other modifiers the anchor collapses.
                if (Control.ModifierKeys != Keys.Shift)
                {
                    m_nShiftKursor = m_nKursor;
                }
                // bBlokeeriKursor true keeps the anchor set just above instead of resetting it
                // inside Värskenda.
                this.Värskenda(true, true, false, false);
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Right press inside the selection, ends included, leaves it as it is, so the
                // context menu acts on it.
                int nKursor1 = (m_nKursor < m_nShiftKursor) ?
                                 m_nKursor : m_nShiftKursor;
                int nKursor2 = (m_nKursor > m_nShiftKursor) ?
                                 m_nKursor : m_nShiftKursor;
                int nKursor = TooKursorPunktist(e.Location);
                if (nKursor < nKursor1 || nKursor > nKursor2)
                {
                    m_nKursor = nKursor;
                    m_nShiftKursor = m_nKursor;
                    this.Värskenda(true, false, false, false);
                }
            }
        }

        /// <summary>
        /// Double click. On a formula, text box or chart it opens that object's editor. Otherwise
        /// it selects the word around the caret, or keeps the existing selection, with the anchor
        /// at the start and the caret at the end.
        /// </summary>
        public void HiirTopeltAlla(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                for (int i = 0; i < m_arrEPOSITSIOON.Count; i++)
                {
                    // Hit test against each element's own bottom-aligned box in view coordinates.
                    // The first matching editable object wins.
                    Rectangle m_tempRect = m_arrEPOSITSIOON[i].m_rElementKogu;
                    m_tempRect.Offset(-m_cHoriKerija.Value, -m_cVertKerija.Value);
                    ELEMENT m_tempElement = m_arrEPOSITSIOON[i].m_ELEMENT;
                    if (m_tempRect.Contains(e.Location))
                    {
                        if (m_tempElement.GetType() == typeof(ELVALEM))
                        {
                            m_nRediKursor = i;
                            this.KuvaValemiBoks();
                            return;
                        }
                        else if (m_tempElement.GetType() == typeof(ELTEKSTIBOKS))
                        {
                            m_nRediKursor = i;
                            this.KuvaTekstiboks();
                            return;
                        }
                        else if (m_tempElement.GetType() == typeof(ELDIAGRAMM))
                        {
                            m_nRediKursor = i;
                            this.RedigeeriArveDiagramm();
                            return;
                        }
                    }
                }

                // The previous single click has already placed the caret, so with no selection
                // this selects the word at that caret.
                int m_tempKursor1, m_tempKursor2;
                TooValitudIndeksid(out m_tempKursor1, out m_tempKursor2);

                m_nShiftKursor = m_tempKursor1;
                m_nKursor = m_tempKursor2;
                this.Värskenda(true, true, false, false);
            }
        }
        /// <summary>
        /// Returns the selection bounds, or if nothing is selected, the word around the caret. n1
        /// is the first element after the previous space or tab in the caret's row, or the row
        /// start. n2 is the next space or tab after the caret, or the row's last element, both as
        /// exclusive ends. If the caret is not found, both stay 0.
        /// </summary>
        private void TooValitudIndeksid(out int n1, out int n2)
        {
            if (m_nKursor != m_nShiftKursor)
            {
                n1 = (m_nKursor < m_nShiftKursor) ?
                                 m_nKursor : m_nShiftKursor;
                n2 = (m_nKursor > m_nShiftKursor) ?
                                 m_nKursor : m_nShiftKursor;
                return;
            }

            n1 = 0;
            n2 = 0;
            int nElementIndeks = 0;
            for (int i = 0; i < m_arrRIDA.Count; i++)
            {
                PARRIDA m_tempTextLine = m_arrRIDA[i];
                int nFirstElementIndex = nElementIndeks;
                for (int j = 0; j < m_tempTextLine.m_arrELEMENT.Count; j++)
                {
                    ELEMENT m_tempElement = m_tempTextLine.m_arrELEMENT[j];
                    // Example: row "ab cd¶" at indexes 0 to 5 with the caret at 4. Scanning back
                    // finds the space at 2, so n1 = 3. Scanning forward finds no space, so n2 = 0
                    // + 6 - 1 = 5, which selects "cd". With the caret at 1, n1 = 0 and n2 = 2,
                    // which selects "ab".
                    if (m_nKursor == nElementIndeks)
                    {
                        n1 = nFirstElementIndex;
                        for (int k = j - 1; k >= 0; k--)
                        {
                            ELEMENT m_tempElement2 = m_tempTextLine.m_arrELEMENT[k];
                            if (m_tempElement2.GetType() == typeof(ELTÜHIK) ||
                               m_tempElement2.GetType() == typeof(ELTAB))
                            {
                                n1 = nFirstElementIndex + k + 1;
                                break;
                            }
                        }

                        n2 = nFirstElementIndex + m_tempTextLine.m_arrELEMENT.Count - 1;
                        for (int k = j + 1; k < m_tempTextLine.m_arrELEMENT.Count; k++)
                        {
                            ELEMENT m_tempElement2 = m_tempTextLine.m_arrELEMENT[k];
                            if (m_tempElement2.GetType() == typeof(ELTÜHIK) ||
                               m_tempElement2.GetType() == typeof(ELTAB))
                            {
                                n2 = nFirstElementIndex + k;
                                break;
                            }
                        }

                        return;
                    }
                    nElementIndeks++;
                }
            }

            return;
        }
        /// <summary>
        /// Mouse move. It picks the pointer shape from the handle under the mouse and, with the
        /// left button down, either updates the resize box or extends the selection to the element
        /// under the pointer. The pointer defaults to the text beam.
        /// </summary>
        public void HiirLiiguta(MouseEventArgs e)
        {
            Cursor cKursor = Cursors.IBeam;

            if (m_arrEPOSITSIOON.Count != 0)
            {
                // Handle hover shapes appear only when the caret sits on an object with nothing
                // selected, the same state in which handles are drawn and accepted in HiirAlla.
                ELEMENT m_tempElement = m_nKursor == m_nShiftKursor ? m_arrEPOSITSIOON[m_nKursor].m_ELEMENT : null;
                if (m_tempElement != null)
                {
                    if (m_tempElement.GetType() == typeof(ELPILT) ||
                        m_tempElement.GetType() == typeof(ELDIAGRAMM) ||
                        m_tempElement.GetType() == typeof(ELVALEM) ||
                        m_tempElement.GetType() == typeof(ELTEKSTIBOKS))
                    {

                        Rectangle rRaam = m_arrEPOSITSIOON[m_nKursor].m_rElementKogu;

                        int nPidemeSuurus = 9;

                        Rectangle rPideÜlaVasak = new Rectangle(rRaam.Left - nPidemeSuurus, rRaam.Top - nPidemeSuurus, nPidemeSuurus, nPidemeSuurus);
                        Rectangle rPideÜlaParem = new Rectangle(rRaam.Right, rRaam.Top - nPidemeSuurus, nPidemeSuurus, nPidemeSuurus);
                        Rectangle rPideAlaParem = new Rectangle(rRaam.Right, rRaam.Bottom, nPidemeSuurus, nPidemeSuurus);
                        Rectangle rPideAlaVasak = new Rectangle(rRaam.Left - nPidemeSuurus, rRaam.Bottom, nPidemeSuurus, nPidemeSuurus);

                        Rectangle rPideÜla = Rectangle.Empty;
                        Rectangle rPideParem = Rectangle.Empty;
                        Rectangle rPideAla = Rectangle.Empty;
                        Rectangle rPideVasak = Rectangle.Empty;

                        if (rRaam.Width - (2 * nPidemeSuurus + 12) >= 0)
                        {
                            rPideÜla = new Rectangle(rRaam.Left + ((rRaam.Width - nPidemeSuurus) / 2), rRaam.Top - nPidemeSuurus, nPidemeSuurus, nPidemeSuurus);
                            rPideAla = new Rectangle(rRaam.Left + ((rRaam.Width - nPidemeSuurus) / 2), rRaam.Bottom, nPidemeSuurus, nPidemeSuurus);
                        }
                        if (rRaam.Height - (2 * nPidemeSuurus + 12) >= 0)
                        {
                            rPideParem = new Rectangle(rRaam.Right, rRaam.Top + ((rRaam.Height - nPidemeSuurus) / 2), nPidemeSuurus, nPidemeSuurus);
                            rPideVasak = new Rectangle(rRaam.Left - nPidemeSuurus, rRaam.Top + ((rRaam.Height - nPidemeSuurus) / 2), nPidemeSuurus, nPidemeSuurus);
                        }

                        Point m_tempClickPoint = e.Location;
                        m_tempClickPoint.Offset(m_cHoriKerija.Value, m_cVertKerija.Value);
                        // Diagonal pointers for corners, vertical for top and bottom, horizontal
                        // for left and right. The order of tests matches HiirAlla.
                        if (rPideÜlaVasak.Contains(m_tempClickPoint))
                            cKursor = Cursors.SizeNWSE;
                        else if (rPideÜlaParem.Contains(m_tempClickPoint))
                            cKursor = Cursors.SizeNESW;
                        else if (rPideAlaParem.Contains(m_tempClickPoint))
                            cKursor = Cursors.SizeNWSE;
                        else if (rPideAlaVasak.Contains(m_tempClickPoint))
                            cKursor = Cursors.SizeNESW;
                        else if (rPideÜla != Rectangle.Empty && rPideÜla.Contains(m_tempClickPoint))
                            cKursor = Cursors.SizeNS;
                        else if (rPideParem != Rectangle.Empty && rPideParem.Contains(m_tempClickPoint))
                            cKursor = Cursors.SizeWE;
                        else if (rPideAla != Rectangle.Empty && rPideAla.Contains(m_tempClickPoint))
                            cKursor = Cursors.SizeNS;
                        else if (rPideVasak != Rectangle.Empty && rPideVasak.Contains(m_tempClickPoint))
                            cKursor = Cursors.SizeWE;
                    }
                }
            }

            // While dragging, the live box is recomputed from the start box and mouse offset with
            // the same formulas as in HiirÜles, and each move repaints so the red outline follows
            // the mouse.
            if (e.Button == MouseButtons.Left)
            {
                Point m_tempClickPoint = e.Location;
                m_tempClickPoint.Offset(m_cHoriKerija.Value, m_cVertKerija.Value);
                if (m_nVedaja == 1)
                {
                    int x = m_tempClickPoint.X - m_ptVedaja.X;
                    int y = m_tempClickPoint.Y - m_ptVedaja.Y;
                    m_rUusVedaja = new Rectangle(m_rVedaja.X + x, m_rVedaja.Y + y, m_rVedaja.Width - x, m_rVedaja.Height - y);
                    this.Värskenda(true, true, false, true);
                    cKursor = Cursors.SizeNWSE;
                }
                else if (m_nVedaja == 2)
                {
                    int y = m_tempClickPoint.Y - m_ptVedaja.Y;
                    m_rUusVedaja = new Rectangle(m_rVedaja.X, m_rVedaja.Y + y, m_rVedaja.Width, m_rVedaja.Height - y);
                    this.Värskenda(true, true, false, true);
                    cKursor = Cursors.SizeNS;
                }
                else if (m_nVedaja == 3)
                {
                    int x = m_tempClickPoint.X - m_ptVedaja.X;
                    int y = m_tempClickPoint.Y - m_ptVedaja.Y;
                    m_rUusVedaja = new Rectangle(m_rVedaja.X, m_rVedaja.Y + y, m_rVedaja.Width + x, m_rVedaja.Height - y);
                    this.Värskenda(true, true, false, true);
                    cKursor = Cursors.SizeNESW;
                }
                else if (m_nVedaja == 4)
                {
                    int x = m_tempClickPoint.X - m_ptVedaja.X;
                    m_rUusVedaja = new Rectangle(m_rVedaja.X, m_rVedaja.Y, m_rVedaja.Width + x, m_rVedaja.Height);
                    this.Värskenda(true, true, false, true);
                    cKursor = Cursors.SizeWE;
                }
                else if (m_nVedaja == 5)
                {
                    int x = m_tempClickPoint.X - m_ptVedaja.X;
                    int y = m_tempClickPoint.Y - m_ptVedaja.Y;
                    m_rUusVedaja = new Rectangle(m_rVedaja.X, m_rVedaja.Y, m_rVedaja.Width + x, m_rVedaja.Height + y);
                    this.Värskenda(true, true, false, true);
                    cKursor = Cursors.SizeNWSE;
                }
                else if (m_nVedaja == 6)
                {
                    int y = m_tempClickPoint.Y - m_ptVedaja.Y;
                    m_rUusVedaja = new Rectangle(m_rVedaja.X, m_rVedaja.Y, m_rVedaja.Width, m_rVedaja.Height + y);
                    this.Värskenda(true, true, false, true);
                    cKursor = Cursors.SizeNS;
                }
                else if (m_nVedaja == 7)
                {
                    int x = m_tempClickPoint.X - m_ptVedaja.X;
                    int y = m_tempClickPoint.Y - m_ptVedaja.Y;
                    m_rUusVedaja = new Rectangle(m_rVedaja.X + x, m_rVedaja.Y, m_rVedaja.Width - x, m_rVedaja.Height + y);
                    this.Värskenda(true, true, false, true);
                    cKursor = Cursors.SizeNESW;
                }
                else if (m_nVedaja == 8)
                {
                    int x = m_tempClickPoint.X - m_ptVedaja.X;
                    m_rUusVedaja = new Rectangle(m_rVedaja.X + x, m_rVedaja.Y, m_rVedaja.Width - x, m_rVedaja.Height);
                    this.Värskenda(true, true, false, true);
                    cKursor = Cursors.SizeWE;
                }
                else
                {
                    // Without a handle drag, a left-button move is a selection drag. Only the
                    // caret moves, and Värskenda keeps the anchor because bBlokeeriKursor is true.
                    int nKursor = TooKursorPunktist(e.Location);
                    m_nKursor = nKursor;
                    this.Värskenda(true, true, false, false);
                }
            }

            m_cVaade.Cursor = cKursor;
        }
        /// <summary>
        /// Removes the tab stop at nIndeks from every paragraph touched by the caret or selection,
        /// then sorts and removes duplicates. Paragraphs with fewer stops are skipped.
        /// </summary>
        public void LõikKustutaTabulaator(int nIndeks)
        {
            int m_tempKursor1 = (m_nKursor < m_nShiftKursor) ?
                                 m_nKursor : m_nShiftKursor;
            int m_tempKursor2 = (m_nKursor > m_nShiftKursor) ?
                                 m_nKursor : m_nShiftKursor;
            List<LÕIK> vPar = new List<LÕIK>();
            // Inclusive range: the element at the larger bound counts too, so with no selection
            // the caret's own paragraph is used.
            for (int i = m_tempKursor1; i <= m_tempKursor2; i++)
            {
                ELEMENT m_tempElement = m_arrEPOSITSIOON[i].m_ELEMENT;
                if (vPar.Contains(m_tempElement.m_PARRIDA.m_Lõik) == false)
                    vPar.Add(m_tempElement.m_PARRIDA.m_Lõik);
            }

            for (int i = 0; i < vPar.Count; i++)
            {
                if (nIndeks < vPar[i].m_arrTAB.Count)
                    vPar[i].m_arrTAB.RemoveAt(nIndeks);
            }

            this.KorrastaTabulaatorid(vPar);
            this.ReastaElemendid();
            this.Värskenda(true, true, false, true);
        }
        /// <summary>
        /// Sets tab stop nIndeks to a new value in each paragraph touched by the caret or
        /// selection. Stops are not sorted again here, so callers use LõikKorrastaTabulaatorid
        /// after a ruler drag if the order may have changed.
        /// </summary>
        public void LõikMuudaTabulaator(int nIndeks, int nUusVäärtus)
        {
            int m_tempKursor1 = (m_nKursor < m_nShiftKursor) ?
                                 m_nKursor : m_nShiftKursor;
            int m_tempKursor2 = (m_nKursor > m_nShiftKursor) ?
                                 m_nKursor : m_nShiftKursor;
            List<LÕIK> vPar = new List<LÕIK>();
            for (int i = m_tempKursor1; i <= m_tempKursor2; i++)
            {
                ELEMENT m_tempElement = m_arrEPOSITSIOON[i].m_ELEMENT;
                if (vPar.Contains(m_tempElement.m_PARRIDA.m_Lõik) == false)
                    vPar.Add(m_tempElement.m_PARRIDA.m_Lõik);
            }

            for (int i = 0; i < vPar.Count; i++)
            {
                if (nIndeks < vPar[i].m_arrTAB.Count)
                    vPar[i].m_arrTAB[nIndeks].m_mVÄÄRTUS.m_nMõõt = nUusVäärtus;
            }

            this.ReastaElemendid();
            this.Värskenda(true, true, false, true);
        }
        /// <summary>
        /// Sorts and removes duplicate tab stops in every paragraph touched by the caret or
        /// selection, then lays out and repaints without marking the document changed.
        /// </summary>
        public void LõikKorrastaTabulaatorid()
        {
            int m_tempKursor1 = (m_nKursor < m_nShiftKursor) ?
                                 m_nKursor : m_nShiftKursor;
            int m_tempKursor2 = (m_nKursor > m_nShiftKursor) ?
                                 m_nKursor : m_nShiftKursor;
            List<LÕIK> vPar = new List<LÕIK>();
            for (int i = m_tempKursor1; i <= m_tempKursor2; i++)
            {
                ELEMENT m_tempElement = m_arrEPOSITSIOON[i].m_ELEMENT;
                if (vPar.Contains(m_tempElement.m_PARRIDA.m_Lõik) == false)
                    vPar.Add(m_tempElement.m_PARRIDA.m_Lõik);
            }
            KorrastaTabulaatorid(vPar);
            this.ReastaElemendid();
            this.Värskenda(true, true, false, false);
        }
        /// <summary>
        /// Sorts each paragraph's tab stops by position, then removes equal neighbours one at a
        /// time until none remain. Example: positions 5, 3, 5 become 3, 5, 5 and then 3, 5.
        /// </summary>
        private void KorrastaTabulaatorid(List<LÕIK> arrLÕIK)
        {
            for (int i = 0; i < arrLÕIK.Count; i++)
            {
                LÕIK m_tempParagraph = arrLÕIK[i];
                m_tempParagraph.m_arrTAB.Sort(
                    delegate(PARTAB p1, PARTAB p2)
                    {
                        return p1.m_mVÄÄRTUS.m_nMõõt.CompareTo(p2.m_mVÄÄRTUS.m_nMõõt);
                    }
                    );
                // The scan restarts after each removal, because removing shifts the list under the
                // index.
                bool bKustuta;
                do
                {
                    bKustuta = false;
                    for (int j = 0; j < m_tempParagraph.m_arrTAB.Count; j++)
                    {
                        if (j + 1 < m_tempParagraph.m_arrTAB.Count)
                        {
                            if (m_tempParagraph.m_arrTAB[j].m_mVÄÄRTUS.m_nMõõt == m_tempParagraph.m_arrTAB[j + 1].m_mVÄÄRTUS.m_nMõõt)
                            {
                                m_tempParagraph.m_arrTAB.RemoveAt(j);
                                bKustuta = true;
                                break;
                            }
                        }
                    }
                }
                while (bKustuta);
            }
        }
        /// <summary>
        /// Applies one paragraph attribute to every paragraph with an element in the inclusive
        /// range from caret to anchor, then lays out everything and repaints. Each paragraph is
        /// changed once: after applying, the index skips to the next paragraph's first element.
        /// </summary>
        public void VormindaParagraaf(PVORMINDA vorminda)
        {
            int nKursor1 = (m_nKursor < m_nShiftKursor) ?
                             m_nKursor : m_nShiftKursor;
            int nKursor2 = (m_nKursor > m_nShiftKursor) ?
                             m_nKursor : m_nShiftKursor;
            int nElementIndeks = 0;

            for (int i = 0; i < m_arrLÕIK.Count; i++)
            {
                LÕIK m_tempParagraph = m_arrLÕIK[i];

                for (int j = 0; j < m_tempParagraph.m_arrELEMENT.Count; j++)
                {
                    ELEMENT m_tempElement = m_tempParagraph.m_arrELEMENT[j];

                    if (nKursor1 <= nElementIndeks && nKursor2 >= nElementIndeks)
                    {
                        switch (vorminda.m_TÜÜP)
                        {
                            // Whole format and list settings are stored as Klooni copies, so the
                            // paragraphs do not share one object with the caller or with each
                            // other.
                            case PVORMINDA.TÜÜP.LÕIK: m_tempParagraph.m_LÕIK = (vorminda.m_oVäärtus as PARLÕIK).Klooni(); break;
                            case PVORMINDA.TÜÜP.JOONDUS: m_tempParagraph.m_LÕIK.m_JOONDUS = (PARLÕIK.JOONDUS)vorminda.m_oVäärtus; break;
                            case PVORMINDA.TÜÜP.LOENDTÜÜP: m_tempParagraph.m_LOEND.m_TÜÜP = (PARLOEND.TÜÜP)vorminda.m_oVäärtus; break;
                            case PVORMINDA.TÜÜP.LOEND: m_tempParagraph.m_LOEND = (vorminda.m_oVäärtus as PARLOEND).Klooni(); break;
                            case PVORMINDA.TÜÜP.REAVAHE:
                                {
                                    m_tempParagraph.m_LÕIK.m_REAVAHE = (PARLÕIK.REAVAHE)vorminda.m_oVäärtus;
                                    if (m_tempParagraph.m_LÕIK.m_REAVAHE == PARLÕIK.REAVAHE.MITMEKORDNE)
                                    {
                                        // Choosing the multiple line-spacing mode also sets its
                                        // factor to 3.
                                        m_tempParagraph.m_LÕIK.m_dMitmekordne = 3;
                                    }
                                    break;
                                }
                            case PVORMINDA.TÜÜP.TAANEVASAK:
                                int vasak = (int)vorminda.m_oVäärtus;
                                // A new left indent is accepted only if it does not reach left of
                                // the page edge (indent plus page left margin at least 0) and,
                                // with the first-line indent added, stays within the page width.
                                // Otherwise the value is ignored.
                                if (vasak + m_LEHT.m_mVasak.TooMõõt(100) >= 0 && vasak + m_tempParagraph.m_LÕIK.m_mTaandrida.TooMõõt(100) <= m_LEHT.m_mLaius.TooMõõt(100))
                                    m_tempParagraph.m_LÕIK.m_mVasak.m_nMõõt = (int)vorminda.m_oVäärtus;
                                break;
                            case PVORMINDA.TÜÜP.TAANEPAREM:
                                int paremale = (int)vorminda.m_oVäärtus;
                                // A right indent is accepted if indent plus page right margin is
                                // at least 0 and it is not wider than the page.
                                if (paremale + m_LEHT.m_mParem.TooMõõt(100) >= 0 && paremale <= m_LEHT.m_mLaius.TooMõõt(100))
                                    m_tempParagraph.m_LÕIK.m_mParem.m_nMõõt = (int)vorminda.m_oVäärtus;
                                break;
                            case PVORMINDA.TÜÜP.TAANETAANDRIDA:
                                int taand = (int)vorminda.m_oVäärtus;
                                // A first-line indent is accepted under the same two bounds, with
                                // the paragraph's left indent in place of the first-line indent.
                                if (taand + m_LEHT.m_mVasak.TooMõõt(100) >= 0 && taand + m_tempParagraph.m_LÕIK.m_mVasak.TooMõõt(100) <= m_LEHT.m_mLaius.TooMõõt(100))
                                    m_tempParagraph.m_LÕIK.m_mTaandrida.m_nMõõt = (int)vorminda.m_oVäärtus;
                                break;
                            case PVORMINDA.TÜÜP.TAANDRIDA: m_tempParagraph.m_LÕIK.m_TAANE = (PARLÕIK.TAANE)vorminda.m_oVäärtus; break;
                            case PVORMINDA.TÜÜP.TABULAATOR:
                                // The paragraph's tab stops are replaced by copies of the given
                                // list.
                                List<PARTAB> vTAB = (List<PARTAB>)vorminda.m_oVäärtus;
                                m_tempParagraph.m_arrTAB.Clear();
                                for (int k = 0; k < vTAB.Count; k++)
                                {
                                    m_tempParagraph.m_arrTAB.Add(vTAB[k].Klooni());
                                }
                                break;
                            default: break;
                        }
                        // Adds the elements left in this paragraph (Count - j), so after the break
                        // nElementIndeks equals the flat index of the next paragraph's first
                        // element. Example: a 10-element paragraph starting at index 40 matched at
                        // j = 0 moves the index to 50.
                        nElementIndeks = nElementIndeks + (m_tempParagraph.m_arrELEMENT.Count - j);
                        break;
                    }
                    nElementIndeks++;
                }
            }
            this.Focus();
            this.ReastaElemendid();
            this.Värskenda(true, true, false, true);
        }

        /// <summary>
        /// Adds a tab stop at nVäärtus to every paragraph touched by the caret or selection, then
        /// sorts, so adding an existing position leaves one stop there.
        /// </summary>
        public void LõikLisaTabulaator(int nVäärtus)
        {
            int nKursor1 = (m_nKursor < m_nShiftKursor) ?
                             m_nKursor : m_nShiftKursor;
            int nKursor2 = (m_nKursor > m_nShiftKursor) ?
                             m_nKursor : m_nShiftKursor;
            List<LÕIK> vPar = new List<LÕIK>();
            for (int i = nKursor1; i <= nKursor2; i++)
            {
                ELEMENT m_tempElement = m_arrEPOSITSIOON[i].m_ELEMENT;
                if (vPar.Contains(m_tempElement.m_PARRIDA.m_Lõik) == false)
                    vPar.Add(m_tempElement.m_PARRIDA.m_Lõik);
            }

            for (int i = 0; i < vPar.Count; i++)
            {
                PARTAB m_tempTab = new PARTAB();
                m_tempTab.m_mVÄÄRTUS.m_nMõõt = nVäärtus;
                vPar[i].m_arrTAB.Add(m_tempTab);
            }
            KorrastaTabulaatorid(vPar);

            this.ReastaElemendid();
            this.Värskenda(true, true, false, true);
        }
        /// <summary>
        /// Switches layout and repaints without scrolling to the caret. The positions are rebuilt
        /// for the new layout inside Värskenda.
        /// </summary>
        public void MuudaVaade(VAADE vaade)
        {
            m_VAADE = vaade;
            this.Värskenda(false, true, false, false);
        }
        public void MuudaMõõtühik(MÕÕT.MÕÕTÜHIK mõõtühik)
        {
            m_MÕÕTÜHIK = mõõtühik;
            this.Värskenda(false, true, false, false);
        }
        /// <summary>
        /// Opens the font dialog with the first selected element's font and, on OK, applies the
        /// chosen font to the selection, or to the word at the caret, through VormindaElement.
        /// </summary>
        public void VormindaKiri()
        {
            ELEMENT oElement = TooValitudElement();

            FontDlg dlgKiri = new FontDlg(oElement.m_KIRI);

            if (dlgKiri.ShowDialog() == DialogResult.OK)
            {
                EVORMINDA vorminda = new EVORMINDA();
                vorminda.m_TÜÜP = EVORMINDA.TÜÜP.KIRI;
                vorminda.m_oVäärtus = dlgKiri.UusKiri;
                this.VormindaElement(vorminda);
            }
            this.Focus();
        }
        /// <summary>
        /// Returns the element at the smaller of caret and anchor, which is the caret element when
        /// nothing is selected.
        /// </summary>
        public ELEMENT TooValitudElement()
        {
            int nIndex = (m_nKursor < m_nShiftKursor) ?
                              m_nKursor : m_nShiftKursor;
            return m_arrEPOSITSIOON[nIndex].m_ELEMENT;
        }
        /// <summary>
        /// Applies one character attribute to the selected elements, or with no selection to the
        /// word around the caret, as given by TooValitudIndeksid. Text elements are sized again,
        /// and then everything is laid out and repainted.
        /// </summary>
        public void VormindaElement(EVORMINDA vorminda)
        {
            int nKursor1;
            int nKursor2;
            TooValitudIndeksid(out nKursor1, out nKursor2);

            int nElementIndeks = 0;

            for (int i = 0; i < m_arrLÕIK.Count; i++)
            {
                LÕIK m_tempParagraph = m_arrLÕIK[i];

                for (int j = 0; j < m_tempParagraph.m_arrELEMENT.Count; j++)
                {
                    ELEMENT m_tempElement = m_tempParagraph.m_arrELEMENT[j];

                    // Half-open range: the element at nKursor2 is not changed. Example: selection
                    // 3..6 formats elements 3, 4 and 5.
                    if (nKursor1 <= nElementIndeks && nKursor2 > nElementIndeks)
                    {
                        switch (vorminda.m_TÜÜP)
                        {
                            // A whole new font is cloned for each element, so the elements do not
                            // share one KIRI object.
                            case EVORMINDA.TÜÜP.KIRI: m_tempElement.m_KIRI = (KIRI)(vorminda.m_oVäärtus as KIRI).Clone(); break;
                            case EVORMINDA.TÜÜP.KIRJATÜÜP: m_tempElement.m_KIRI.m_strKirjatüüp = vorminda.m_oVäärtus.ToString(); break;
                            case EVORMINDA.TÜÜP.KIRJASUURUS: m_tempElement.m_KIRI.m_fKirjasuurus = (float)vorminda.m_oVäärtus; break;
                            case EVORMINDA.TÜÜP.PAKS: m_tempElement.m_KIRI.m_bPaks = (bool)vorminda.m_oVäärtus; break;
                            case EVORMINDA.TÜÜP.KALDKIRI: m_tempElement.m_KIRI.m_bKaldkiri = (bool)vorminda.m_oVäärtus; break;
                            case EVORMINDA.TÜÜP.ALLAJOONITUD: m_tempElement.m_KIRI.m_bAllaJoonitud = (bool)vorminda.m_oVäärtus; break;
                            case EVORMINDA.TÜÜP.LÄBIJOONITUD: m_tempElement.m_KIRI.m_bLäbiJoonitud = (bool)vorminda.m_oVäärtus; break;
                            case EVORMINDA.TÜÜP.KIRJAVÄRV: m_tempElement.m_KIRI.m_nKirjavärv = (int)vorminda.m_oVäärtus; break;
                            case EVORMINDA.TÜÜP.ESILETÕST: m_tempElement.m_nEsiletõst = (int)vorminda.m_oVäärtus; break;
                            // Superscript and subscript exclude each other: turning one on turns
                            // the other off, and turning one off leaves the other alone.
                            case EVORMINDA.TÜÜP.ÜLAINDEKS:
                                m_tempElement.m_KIRI.m_bÜlaindeks = (bool)vorminda.m_oVäärtus;
                                if (m_tempElement.m_KIRI.m_bÜlaindeks)
                                {
                                    m_tempElement.m_KIRI.m_bAlaindeks = false;
                                }
                                break;
                            case EVORMINDA.TÜÜP.ALAINDEKS:
                                m_tempElement.m_KIRI.m_bAlaindeks = (bool)vorminda.m_oVäärtus;
                                if (m_tempElement.m_KIRI.m_bAlaindeks)
                                {
                                    m_tempElement.m_KIRI.m_bÜlaindeks = false;
                                }
                                break;
                            default: break;
                        }
                        // Only characters, spaces, paragraph marks and tabs get new sizes here.
                        // Objects keep theirs.
                        if (m_tempElement.GetType() == typeof(ELMÄRK))
                            (m_tempElement as ELMÄRK).ArvutaSuurus(m_nSuum);
                        else if (m_tempElement.GetType() == typeof(ELTÜHIK))
                            (m_tempElement as ELTÜHIK).ArvutaSuurus(m_nSuum);
                        else if (m_tempElement.GetType() == typeof(ELENTER))
                            (m_tempElement as ELENTER).ArvutaSuurus(m_nSuum);
                        else if (m_tempElement.GetType() == typeof(ELTAB))
                            (m_tempElement as ELTAB).ArvutaSuurus(m_nSuum);
                    }
                    nElementIndeks++;
                }
            }

            this.Focus();
            this.ReastaElemendid();
            this.Värskenda(true, true, false, true);
        }
        /// <summary>
        /// Returns the paragraph containing the first selected element, or the caret's paragraph.
        /// </summary>
        public LÕIK TooValitudLõik()
        {
            int nIndex = (m_nKursor < m_nShiftKursor) ?
                          m_nKursor : m_nShiftKursor;
            return m_arrEPOSITSIOON[nIndex].m_ELEMENT.m_PARRIDA.m_Lõik;
        }
        /// <summary>
        /// Opens the paragraph dialog for the first selected paragraph and, on OK, applies its
        /// format and then its tab list as two separate passes over the selected paragraphs.
        /// </summary>
        public void VormindaParagraaf()
        {
            LõikDlg dlgLõik = new LõikDlg(this.TooValitudLõik(), m_MÕÕTÜHIK, m_LEHT, m_mTABULAATOR);

            if (dlgLõik.ShowDialog() == DialogResult.OK)
            {
                PVORMINDA vorminda = new PVORMINDA();
                vorminda.m_TÜÜP = PVORMINDA.TÜÜP.LÕIK;
                vorminda.m_oVäärtus = dlgLõik.Paragraaf.m_LÕIK;
                this.VormindaParagraaf(vorminda);

                PVORMINDA vormindaTab = new PVORMINDA();
                vormindaTab.m_TÜÜP = PVORMINDA.TÜÜP.TABULAATOR;
                vormindaTab.m_oVäärtus = dlgLõik.Paragraaf.m_arrTAB;
                this.VormindaParagraaf(vormindaTab);
            }
            this.Focus();
        }
        /// <summary>
        /// Asks for a starting number and makes the selected paragraphs numbered. A start of 1 is
        /// stored as -1, so the numbering in painting continues from the previous run instead of
        /// restarting, and any other value restarts numbering at that paragraph.
        /// </summary>
        public void VormindaLoendNumber()
        {
            LoendNumberDlg dlgNumber = new LoendNumberDlg();

            if (dlgNumber.ShowDialog() == DialogResult.OK)
            {
                PARLOEND m_tempNumber = new PARLOEND();
                m_tempNumber.m_TÜÜP = PARLOEND.TÜÜP.NUMBER;
                if (dlgNumber.AlgusNumber == 1)
                    m_tempNumber.m_nAlgusNumber = -1;
                else
                    m_tempNumber.m_nAlgusNumber = dlgNumber.AlgusNumber;

                PVORMINDA vorminda = new PVORMINDA();
                vorminda.m_TÜÜP = PVORMINDA.TÜÜP.LOEND;
                vorminda.m_oVäärtus = m_tempNumber;
                this.VormindaParagraaf(vorminda);
            }
            this.Focus();
        }
        /// <summary>
        /// Lets the user pick an image file and inserts it at the caret. If loading or inserting
        /// throws, a message is shown and the document is left as the failure found it.
        /// </summary>
        public void LisaPilt()
        {
            OpenFileDialog dlgOpen = new OpenFileDialog();

            dlgOpen.Title = "Add picture";
            dlgOpen.Filter = "BMP files|*.bmp|JPG files|*.jpg|GIF files|*.gif|PNG files|*.png|All files|*.*";
            dlgOpen.FilterIndex = 5; // Selects "All files"

            if (dlgOpen.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    // The inserted element gets its own clone, so the loaded bitmap can be
                    // disposed right after.
                    Bitmap tempBitmap = new Bitmap(dlgOpen.FileName);
                    this.LisaPilt(tempBitmap);
                    tempBitmap.Dispose();
                }
                catch (Exception)
                {
                    MessageBox.Show("Invalid file type.");
                }
            }

            dlgOpen.Dispose();
            this.Focus();
        }
        /// <summary>
        /// Inserts a copy of the bitmap as a picture before the caret, after deleting any
        /// selection. The caret index is not advanced, so the caret lands on the new picture and
        /// its resize handles show.
        /// </summary>
        private void LisaPilt(Bitmap bm)
        {
            RectangleF recBm = new RectangleF(0, 0, bm.Width, bm.Height);
            PixelFormat pfBm = bm.PixelFormat;
            // Bitmap.Clone with a rectangle and pixel format returns a new bitmap, so the element
            // owns an image that does not depend on the caller's instance.
            Bitmap bmMuudetud = bm.Clone(recBm, pfBm);

            this.KustutaValitudElemendid();

            int nKursor = 0;
            for (int i = 0; i < m_arrLÕIK.Count; i++)
            {
                LÕIK m_tempParagraph = m_arrLÕIK[i];

                for (int j = 0; j < m_tempParagraph.m_arrELEMENT.Count; j++)
                {
                    ELEMENT m_tempElement = m_tempParagraph.m_arrELEMENT[j];

                    if (nKursor == m_nKursor)
                    {
                        ELPILT m_tempPicture = new ELPILT();
                        m_tempPicture.Loo(bmMuudetud);
                        m_tempPicture.m_KIRI = (KIRI)m_tempElement.m_KIRI.Clone();
                        m_tempPicture.m_nEsiletõst = m_tempElement.m_nEsiletõst;
                        m_tempPicture.ArvutaSuurus(m_nSuum);

                        m_tempParagraph.m_arrELEMENT.Insert(j, m_tempPicture);

                        m_nShiftKursor = m_nKursor;

                        m_tempParagraph.JoondaLõik(m_arrRIDA, m_LEHT.TooLaius(m_nSuum), m_LEHT.TooLaius(100), m_nSuum, m_mTABULAATOR);
                        this.Värskenda(true, false, false, true);
                        return;
                    }
                    nKursor++;
                }
            }
        }
        /// <summary>
        /// Inserts an empty text box before the caret, styled like the element there, lays out and
        /// refreshes so its position exists, then opens the text box editor over it.
        /// </summary>
        public void LisaTekstiboks()
        {
            this.KustutaValitudElemendid();

            int nKElement = 0;

            for (int i = 0; i < m_arrLÕIK.Count; i++)
            {
                LÕIK m_tempParagraph = m_arrLÕIK[i];

                for (int j = 0; j < m_tempParagraph.m_arrELEMENT.Count; j++)
                {
                    ELEMENT m_tempElement = m_tempParagraph.m_arrELEMENT[j];

                    if (nKElement == m_nKursor)
                    {
                        ELTEKSTIBOKS m_tempTextbox = new ELTEKSTIBOKS(m_nSuum);
                        m_tempTextbox.m_KIRI = (KIRI)m_tempElement.m_KIRI.Clone();
                        m_tempTextbox.m_nEsiletõst = m_tempElement.m_nEsiletõst;
                        m_tempTextbox.ArvutaSuurus(m_nSuum);

                        m_tempParagraph.m_arrELEMENT.Insert(j, m_tempTextbox);
                        m_nShiftKursor = m_nKursor;

                        m_tempParagraph.JoondaLõik(m_arrRIDA, m_LEHT.TooLaius(m_nSuum), m_LEHT.TooLaius(100), m_nSuum, m_mTABULAATOR);
                        this.Värskenda(true, false, false, true);

                        // The text box now occupies the caret index, and Värskenda has just
                        // rebuilt positions, so this index points at it for KuvaTekstiboks.
                        m_nRediKursor = m_nKursor;
                        this.KuvaTekstiboks();

                        return;
                    }
                    nKElement++;
                }
            }
        }
        /// <summary>
        /// Opens the text box editor over the element at m_nRediKursor: it copies the content in,
        /// matches zoom and size to the element's box in view coordinates, shows the editor and its
        /// frame, gives it focus and disables the main format bar until PeidaTekstiboks.
        /// </summary>
        private void KuvaTekstiboks()
        {
            Rectangle m_tempRect = m_arrEPOSITSIOON[m_nRediKursor].m_rElementKogu;
            m_tempRect.Offset(-m_cHoriKerija.Value, -m_cVertKerija.Value);

            ELEMENT m_tempElement = m_arrEPOSITSIOON[m_nRediKursor].m_ELEMENT;

            if (m_tempElement.GetType() == typeof(ELTEKSTIBOKS))
            {
                m_cTekstiboks.m_arrPARAGRAAF = (m_tempElement as ELTEKSTIBOKS).TeeKoopia();
                m_cTekstiboks.m_arrRIDA.Clear();
                m_cTekstiboks.m_nSuum = m_nSuum;
                // Size is set before ValmistaBoksEtte and the bounds after it.
                m_cTekstiboks.Size = m_tempRect.Size;
                m_cTekstiboks.ValmistaBoksEtte();
                m_cTekstiboks.SetBounds(m_tempRect.X, m_tempRect.Y, m_tempRect.Width, m_tempRect.Height);
                m_cTekstiboks.Show();
                m_cTekstiboks.Värskenda(true, false, false);

                m_cTekstiboksRaam.m_cÜmbris = m_cTekstiboks;
                m_cTekstiboksRaam.Show();

                m_cTekstiboks.Focus();
                m_cRaam.VormingRiba.Enabled = false;
            }
        }

        /// <summary>
        /// Closes the text box editor: copies its content back into the element at m_nRediKursor,
        /// rebuilds that element at the current zoom, hides the editor and frame, returns focus to
        /// the document, repaints as changed and re-enables the format bar. It expects
        /// m_nRediKursor to still point at the edited text box.
        /// </summary>
        public void PeidaTekstiboks()
        {
            ELEMENT m_tempElement = m_arrEPOSITSIOON[m_nRediKursor].m_ELEMENT;
            (m_tempElement as ELTEKSTIBOKS).m_arrPARAGRAAF = m_cTekstiboks.TeeKoopia();
            (m_tempElement as ELTEKSTIBOKS).m_arrRIDA.Clear();
            (m_tempElement as ELTEKSTIBOKS).m_nSuum = m_nSuum;
            (m_tempElement as ELTEKSTIBOKS).ValmistaBoksEtte();

            m_cTekstiboks.Hide();
            this.Focus();
            this.Värskenda(true, false, false, true);

            m_cTekstiboksRaam.Hide();
            m_cRaam.VormingRiba.Enabled = true;
        }

        /// <summary>
        /// Commits and closes any open formula or text box editor. An empty position list means
        /// there is nothing to write back to.
        /// </summary>
        public void PeidaBoksid()
        {
            if (m_arrEPOSITSIOON.Count != 0)
            {
                if (m_cValemiBoks.Visible)
                    this.PeidaValemiBoks();
                if (m_cTekstiboks.Visible)
                    this.PeidaTekstiboks();
            }
        }

        /// <summary>
        /// Opens the formula editor over the element at m_nRediKursor, copying its content and
        /// line-wrap setting, resetting the editor's caret and selection to 0 and sizing it to the
        /// element's box in view coordinates. The main format bar is disabled until
        /// PeidaValemiBoks.
        /// </summary>
        private void KuvaValemiBoks()
        {
            Rectangle m_tempRect = m_arrEPOSITSIOON[m_nRediKursor].m_rElementKogu;
            m_tempRect.Offset(-m_cHoriKerija.Value, -m_cVertKerija.Value);

            ELEMENT m_tempElement = m_arrEPOSITSIOON[m_nRediKursor].m_ELEMENT;

            if (m_tempElement.GetType() == typeof(ELVALEM))
            {
                m_cValemiBoks.m_arrELEMENT1 = (m_tempElement as ELVALEM).TeeKoopia();
                m_cValemiBoks.m_bMurraRead = (m_tempElement as ELVALEM).m_bMurraRead;
                m_cValemiBoks.m_nSuum = m_nSuum;
                m_cValemiBoks.m_nKursor = 0;
                m_cValemiBoks.m_nShiftKursor = 0;
                m_cValemiBoks.Size = m_tempRect.Size;
                m_cValemiBoks.ValmistaEtteValem(true);
                m_cValemiBoks.SetBounds(m_tempRect.X, m_tempRect.Y, m_tempRect.Width, m_tempRect.Height);
                m_cValemiBoks.Show();
                m_cValemiBoks.Värskenda(false, false, true);

                m_cValemRaam.m_cBoks = m_cValemiBoks;
                m_cValemRaam.Show();

                m_cValemiBoks.Focus();
                m_cRaam.VormingRiba.Enabled = false;
            }
        }
        /// <summary>
        /// Closes the formula editor, writing content and line-wrap setting back into the element
        /// at m_nRediKursor and rebuilding it at the current zoom before repainting.
        /// </summary>
        public void PeidaValemiBoks()
        {
            ELEMENT m_tempElement = m_arrEPOSITSIOON[m_nRediKursor].m_ELEMENT;
            (m_tempElement as ELVALEM).m_arrELEMENT1 = m_cValemiBoks.TeeKoopia();
            (m_tempElement as ELVALEM).m_bMurraRead = m_cValemiBoks.m_bMurraRead;
            (m_tempElement as ELVALEM).m_nSuum = m_nSuum;
            (m_tempElement as ELVALEM).ValmistaEtteValem();

            m_cValemiBoks.Hide();
            this.Focus();
            this.Värskenda(true, false, false, true);

            m_cValemRaam.Hide();
            m_cRaam.VormingRiba.Enabled = true;
        }
        /// <summary>
        /// Loads the chart at m_nRediKursor into the chart frame's grid: labels go in row 0 from
        /// column 1, series names in column 0 from row 1, and each series' values at (series + 1,
        /// value + 1). The element is linked to the frame after the grid is rebuilt.
        /// </summary>
        private void RedigeeriArveDiagramm()
        {
            if (m_arrEPOSITSIOON[m_nRediKursor].m_ELEMENT != null && m_arrEPOSITSIOON[m_nRediKursor].m_ELEMENT.GetType() == typeof(ELDIAGRAMM))
            {
                ELDIAGRAMM cDiagramm = ((m_arrEPOSITSIOON[m_nRediKursor].m_ELEMENT) as ELDIAGRAMM);

                m_cDiagrammRaam.m_cÜmbris.PuhastaVäärtused();

                for (int i = 0; i < cDiagramm.m_arrSILDID.Count; i++)
                {
                    SILDID m_tempChartTags = cDiagramm.m_arrSILDID[i];
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(m_tempChartTags.m_strSilt, 0, i + 1);
                }

                for (int i = 0; i < cDiagramm.m_arrSARI.Count; i++)
                {
                    SARI m_tempChartRow = cDiagramm.m_arrSARI[i];
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(m_tempChartRow.m_strPealdis, i + 1, 0);
                    for (int j = 0; j < m_tempChartRow.m_arrVäärtus.Count; j++)
                    {
                        m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(m_tempChartRow.m_arrVäärtus[j], i + 1, j + 1);
                    }
                }

                m_cDiagrammRaam.Show();
                m_cDiagrammRaam.m_cÜmbris.ReastaElemendid();
                m_cDiagrammRaam.m_cÜmbris.Värskenda(true, true, false);
                m_cDiagrammRaam.m_cÜmbris.m_DIAGRAMM = m_arrEPOSITSIOON[m_nRediKursor].m_ELEMENT as ELDIAGRAMM;
            }
        }

        /// <summary>
        /// Inserts an empty formula before the caret, styled like the element there, then opens the
        /// formula editor on it. The caret index is unchanged, so it points at the new formula.
        /// </summary>
        public void LisaValem()
        {
            this.KustutaValitudElemendid();

            int nKElement = 0;

            for (int i = 0; i < m_arrLÕIK.Count; i++)
            {
                LÕIK m_tempParagraph = m_arrLÕIK[i];

                for (int j = 0; j < m_tempParagraph.m_arrELEMENT.Count; j++)
                {
                    ELEMENT m_tempElement = m_tempParagraph.m_arrELEMENT[j];

                    if (nKElement == m_nKursor)
                    {
                        ELVALEM m_tempMath = new ELVALEM(m_nSuum);
                        m_tempMath.m_KIRI = (KIRI)m_tempElement.m_KIRI.Clone();
                        m_tempMath.m_nEsiletõst = m_tempElement.m_nEsiletõst;
                        m_tempMath.ArvutaSuurus(m_nSuum);

                        m_tempParagraph.m_arrELEMENT.Insert(j, m_tempMath);
                        m_nShiftKursor = m_nKursor;

                        m_tempParagraph.JoondaLõik(m_arrRIDA, m_LEHT.TooLaius(m_nSuum), m_LEHT.TooLaius(100), m_nSuum, m_mTABULAATOR);
                        this.Värskenda(true, false, false, true);

                        m_nRediKursor = m_nKursor;
                        this.KuvaValemiBoks();

                        return;
                    }
                    nKElement++;
                }
            }
        }
        /// <summary>
        /// Asks for a chart type and inserts a chart with sample data. Type 0 is a pie chart with
        /// one series and quarter labels, and types 1 to 3 are bar, line and strip charts with
        /// three series and four categories. Any other result or Cancel inserts nothing.
        /// </summary>
        public void LisaDiagramm()
        {
            DiagrammDlg dlgDiagramm = new DiagrammDlg();

            if (dlgDiagramm.ShowDialog() == DialogResult.OK)
            {
                int nTüüp = dlgDiagramm.Tüüp;

                if (nTüüp == 0)
                {
                    // The sample data is written into the frame's grid first, and the new chart
                    // reads its series and labels back from that grid, so the grid and the element
                    // start out equal.
                    m_cDiagrammRaam.m_cÜmbris.PuhastaVäärtused();
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("Sale", 1, 0);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("1.quarter", 0, 1);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("2.quarter", 0, 2);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("3.quarter", 0, 3);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("4.quarter", 0, 4);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(6.44, 1, 1);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(4.00, 1, 2);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(5.32, 1, 3);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(2.41, 1, 4);

                    m_cDiagrammRaam.Show();
                    m_cDiagrammRaam.m_cÜmbris.ReastaElemendid();
                    m_cDiagrammRaam.m_cÜmbris.Värskenda(true, true, false);

                    LisaDiagramm(ELDIAGRAMM.TÜÜP.SEKTORDIAGRAMM,
                                    m_cDiagrammRaam.m_cÜmbris.TooSari(),
                                    m_cDiagrammRaam.m_cÜmbris.TooSildid(),
                                    "Sale");

                    // After the insertion the caret index points at the new chart, and the frame
                    // is linked to it so later grid edits reach this element.
                    m_cDiagrammRaam.m_cÜmbris.m_DIAGRAMM = m_arrEPOSITSIOON[m_nKursor].m_ELEMENT as ELDIAGRAMM;
                }

                else if (nTüüp == 1)
                {
                    m_cDiagrammRaam.m_cÜmbris.PuhastaVäärtused();
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("Category 1", 0, 1);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("Category 2", 0, 2);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("Category 3", 0, 3);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("Category 4", 0, 4);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("Series 1", 1, 0);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(6.44, 1, 1);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(4.00, 1, 2);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(5.32, 1, 3);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(2.41, 1, 4);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("Series 2", 2, 0);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(4.35, 2, 1);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(2.22, 2, 2);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(3.18, 2, 3);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(1.44, 2, 4);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("Series 3", 3, 0);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(6.14, 3, 1);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(4.52, 3, 2);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(2.12, 3, 3);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(4.12, 3, 4);

                    m_cDiagrammRaam.Show();
                    m_cDiagrammRaam.m_cÜmbris.ReastaElemendid();
                    m_cDiagrammRaam.m_cÜmbris.Värskenda(true, true, false);

                    LisaDiagramm(ELDIAGRAMM.TÜÜP.TULPDIAGRAMM,
                                    m_cDiagrammRaam.m_cÜmbris.TooSari(),
                                    m_cDiagrammRaam.m_cÜmbris.TooSildid(),
                                    "Title");

                    m_cDiagrammRaam.m_cÜmbris.m_DIAGRAMM = m_arrEPOSITSIOON[m_nKursor].m_ELEMENT as ELDIAGRAMM;
                }

                else if (nTüüp == 2)
                {
                    m_cDiagrammRaam.m_cÜmbris.PuhastaVäärtused();
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("Category 1", 0, 1);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("Category 2", 0, 2);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("Category 3", 0, 3);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("Category 4", 0, 4);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("Series 1", 1, 0);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(6.44, 1, 1);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(4.00, 1, 2);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(5.32, 1, 3);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(2.41, 1, 4);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("Series 2", 2, 0);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(4.35, 2, 1);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(2.22, 2, 2);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(3.18, 2, 3);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(1.44, 2, 4);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("Series 3", 3, 0);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(6.14, 3, 1);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(4.52, 3, 2);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(2.12, 3, 3);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(4.12, 3, 4);

                    m_cDiagrammRaam.Show();
                    m_cDiagrammRaam.m_cÜmbris.ReastaElemendid();
                    m_cDiagrammRaam.m_cÜmbris.Värskenda(true, true, false);

                    LisaDiagramm(ELDIAGRAMM.TÜÜP.JOONDIAGRAMM,
                                    m_cDiagrammRaam.m_cÜmbris.TooSari(),
                                    m_cDiagrammRaam.m_cÜmbris.TooSildid(),
                                    "Title");

                    m_cDiagrammRaam.m_cÜmbris.m_DIAGRAMM = m_arrEPOSITSIOON[m_nKursor].m_ELEMENT as ELDIAGRAMM;
                }

                else if (nTüüp == 3)
                {
                    m_cDiagrammRaam.m_cÜmbris.PuhastaVäärtused();
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("Category 1", 0, 1);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("Category 2", 0, 2);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("Category 3", 0, 3);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("Category 4", 0, 4);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("Series 1", 1, 0);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(6.44, 1, 1);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(4.00, 1, 2);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(5.32, 1, 3);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(2.41, 1, 4);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("Series 2", 2, 0);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(4.35, 2, 1);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(2.22, 2, 2);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(3.18, 2, 3);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(1.44, 2, 4);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus("Series 3", 3, 0);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(6.14, 3, 1);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(4.52, 3, 2);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(2.12, 3, 3);
                    m_cDiagrammRaam.m_cÜmbris.SätiVäärtus(4.12, 3, 4);

                    m_cDiagrammRaam.Show();
                    m_cDiagrammRaam.m_cÜmbris.ReastaElemendid();
                    m_cDiagrammRaam.m_cÜmbris.Värskenda(true, true, false);

                    LisaDiagramm(ELDIAGRAMM.TÜÜP.LINTDIAGRAMM,
                                    m_cDiagrammRaam.m_cÜmbris.TooSari(),
                                    m_cDiagrammRaam.m_cÜmbris.TooSildid(),
                                    "Title");

                    m_cDiagrammRaam.m_cÜmbris.m_DIAGRAMM = m_arrEPOSITSIOON[m_nKursor].m_ELEMENT as ELDIAGRAMM;
                }
            }
        }
        /// <summary>
        /// Inserts a chart built from the given series, labels and title before the caret, after
        /// deleting any selection, styled like the element there. The caret is not advanced, so the
        /// new chart is the caret element.
        /// </summary>
        private void LisaDiagramm(ELDIAGRAMM.TÜÜP tüüp, List<SARI> arrSARI, List<SILDID> arrSILDID, string strTiitel)
        {
            this.KustutaValitudElemendid();

            int nKElement = 0;

            for (int i = 0; i < m_arrLÕIK.Count; i++)
            {
                LÕIK m_tempParagraph = m_arrLÕIK[i];

                for (int j = 0; j < m_tempParagraph.m_arrELEMENT.Count; j++)
                {
                    ELEMENT m_tempElement = m_tempParagraph.m_arrELEMENT[j];

                    if (nKElement == m_nKursor)
                    {
                        ELDIAGRAMM m_tempChart = new ELDIAGRAMM();
                        m_tempChart.Loo(tüüp, arrSARI, arrSILDID, strTiitel);
                        m_tempChart.m_KIRI = (KIRI)m_tempElement.m_KIRI.Clone();
                        m_tempChart.m_nEsiletõst = m_tempElement.m_nEsiletõst;
                        m_tempChart.ArvutaSuurus(m_nSuum);

                        m_tempParagraph.m_arrELEMENT.Insert(j, m_tempChart);

                        m_nShiftKursor = m_nKursor;

                        m_tempParagraph.JoondaLõik(m_arrRIDA, m_LEHT.TooLaius(m_nSuum), m_LEHT.TooLaius(100), m_nSuum, m_mTABULAATOR);
                        this.Värskenda(true, false, false, true);
                        return;
                    }
                    nKElement++;
                }
            }
        }
        /// <summary>
        /// Forwards a text box element's formatting to the text box frame's toolbar.
        /// </summary>
        public void TekstiboksRibaMuutus(BELEMENT element)
        {
            m_cTekstiboksRaam.VärskendaRiba(element);
        }
        public void ValemRibaMuutus(VELEMENT element)
        {
            m_cValemRaam.VärskendaRiba(element);
        }
        /// <summary>
        /// For a picture under the caret, opens the size dialog with its scale-100 and current
        /// sizes and, on OK, stores the new size, resizes, lays out all paragraphs and repaints.
        /// Other elements are ignored.
        /// </summary>
        public void VormindaPilt()
        {
            ELEMENT m_tempElement = m_arrEPOSITSIOON[m_nKursor].m_ELEMENT;

            if (m_tempElement.GetType() == typeof(ELPILT))
            {
                ELPILT m_tempPicture = m_tempElement as ELPILT;

                PiltDlg dlgPilt = new PiltDlg(m_tempPicture.m_cOrginaalSuurus, m_tempPicture.m_cSuurus100, m_MÕÕTÜHIK);
                if (dlgPilt.ShowDialog() == DialogResult.OK)
                {
                    m_tempPicture.m_cOrginaalSuurus = dlgPilt.UusSuurus;
                    m_tempPicture.ArvutaSuurus(m_nSuum);

                    this.ReastaElemendid();
                    
                    this.Värskenda(true, true, false, true);
                }
                this.Focus();
            }
        }
        /// <summary>
        /// For a chart under the caret, lets the user edit title and size, then resizes and lays
        /// out everything again. Other elements are ignored.
        /// </summary>
        public void VormindaDiagramm()
        {
            ELEMENT m_tempElement = m_arrEPOSITSIOON[m_nKursor].m_ELEMENT;

            if (m_tempElement.GetType() == typeof(ELDIAGRAMM))
            {
                ELDIAGRAMM m_tempChart = m_tempElement as ELDIAGRAMM;

                VormingDiagrammDlg dlgVormingDiagramm = new VormingDiagrammDlg(
                            m_tempChart.m_strPealkiri,
                            m_tempChart.m_cOrginaalSuurus, m_tempChart.m_cSuurus100, m_MÕÕTÜHIK);
                if (dlgVormingDiagramm.ShowDialog() == DialogResult.OK)
                {
                    m_tempChart.m_strPealkiri = dlgVormingDiagramm.UusPealkiri;
                    m_tempChart.m_cOrginaalSuurus = dlgVormingDiagramm.UusSuurus;
                    m_tempChart.ArvutaSuurus(m_nSuum);

                    this.ReastaElemendid();
                    this.Värskenda(true, true, false, true);
                }
                this.Focus();
            }
        }
        /// <summary>
        /// Size dialog for a formula or text box under the caret. After OK the object is resized
        /// and its content rebuilt for the new size.
        /// </summary>
        public void VormindaObjekt()
        {
            ELEMENT m_tempElement = m_arrEPOSITSIOON[m_nKursor].m_ELEMENT;

            if (m_tempElement.GetType() == typeof(ELVALEM))
            {
                ELVALEM m_tempMath = m_tempElement as ELVALEM;

                ObjektDlg dlgObjekt = new ObjektDlg(m_tempMath.m_cSuurus100, m_MÕÕTÜHIK);
                if (dlgObjekt.ShowDialog() == DialogResult.OK)
                {
                    m_tempMath.m_cOrginaalSuurus = dlgObjekt.UusSuurus;
                    m_tempMath.ArvutaSuurus(m_nSuum);
                    m_tempMath.ValmistaEtteValem();

                    this.ReastaElemendid();
                    this.Värskenda(true, true, false, true);
                }
                this.Focus();
            }
            else if (m_tempElement.GetType() == typeof(ELTEKSTIBOKS))
            {
                ELTEKSTIBOKS m_tempTextbox = m_tempElement as ELTEKSTIBOKS;

                ObjektDlg dlgObjekt = new ObjektDlg(m_tempTextbox.m_cSuurus100, m_MÕÕTÜHIK);
                if (dlgObjekt.ShowDialog() == DialogResult.OK)
                {
                    m_tempTextbox.m_cOrginaalSuurus = dlgObjekt.UusSuurus;
                    m_tempTextbox.ArvutaSuurus(m_nSuum);
                    m_tempTextbox.ValmistaBoksEtte();

                    this.ReastaElemendid();
                    this.Värskenda(true, true, false, true);
                }
                this.Focus();
            }
        }
        /// <summary>
        /// Asks for a zoom percent and applies it, then returns focus to the document.
        /// </summary>
        public void VaadeSuumi()
        {
            SuumiDlg dlgZoom = new SuumiDlg(m_nSuum);
            if (dlgZoom.ShowDialog() == DialogResult.OK)
                Suumi(dlgZoom.Protsent);

            this.Focus();
        }

        /// <summary>
        /// Sets the zoom and resizes every element at it, then lays out and repaints without
        /// scrolling. Characters with the same glyph and font, spaces with the same font and
        /// paragraph marks with the same font copy the size of the first one computed, so each
        /// distinct style is measured once. Other element types are always recomputed.
        /// </summary>
        public void Suumi(int nSuum)
        {
            List<ELMÄRK> m_arrMärk = new List<ELMÄRK>();
            List<ELTÜHIK> m_arrTühik = new List<ELTÜHIK>();
            List<ELENTER> arrArvutatudEnter = new List<ELENTER>();
            // The new zoom is stored first because the object branches below read m_nSuum.
            m_nSuum = nSuum;

            for (int i = 0; i < m_arrLÕIK.Count; i++)
            {
                LÕIK m_tempParagraph = m_arrLÕIK[i];

                for (int j = 0; j < m_tempParagraph.m_arrELEMENT.Count; j++)
                {
                    ELEMENT m_tempElement = m_tempParagraph.m_arrELEMENT[j];

                    if (m_tempElement.GetType() == typeof(ELMÄRK))
                    {
                        bool bLeitud = false;
                        for (int m = 0; m < m_arrMärk.Count; m++)
                        {
                            ELMÄRK m_tempMark = m_arrMärk[m];
                            // A match copies all four size fields from the cached character. The
                            // scan goes on past the first match, and later matches copy the same
                            // values.
                            if (m_tempMark.m_sMärk == (m_tempElement as ELMÄRK).m_sMärk &&
                               m_tempMark.m_KIRI.OnSama(m_tempElement.m_KIRI))
                            {
                                (m_tempElement as ELMÄRK).m_cSuurus = m_tempMark.m_cSuurus;
                                (m_tempElement as ELMÄRK).m_cSuurus100 = m_tempMark.m_cSuurus100;
                                (m_tempElement as ELMÄRK).m_fTõus = m_tempMark.m_fTõus;
                                (m_tempElement as ELMÄRK).m_nIndeksKõrgus = m_tempMark.m_nIndeksKõrgus;
                                bLeitud = true;
                            }
                        }
                        if (bLeitud == false)
                        {
                            (m_tempElement as ELMÄRK).ArvutaSuurus(nSuum);
                            m_arrMärk.Add(m_tempElement as ELMÄRK);
                        }
                    }
                    else if (m_tempElement.GetType() == typeof(ELTÜHIK))
                    {
                        bool bLeitud = false;
                        for (int m = 0; m < m_arrTühik.Count; m++)
                        {
                            ELTÜHIK m_tempSpace = m_arrTühik[m];
                            if ((m_tempSpace as ELTÜHIK).m_KIRI.OnSama(m_tempElement.m_KIRI))
                            {
                                (m_tempElement as ELTÜHIK).m_cSuurus = m_tempSpace.m_cSuurus;
                                (m_tempElement as ELTÜHIK).m_cSuurus100 = m_tempSpace.m_cSuurus100;
                                (m_tempElement as ELTÜHIK).m_fTõus = m_tempSpace.m_fTõus;
                                (m_tempElement as ELTÜHIK).m_nLaius = m_tempSpace.m_nLaius;
                                bLeitud = true;
                            }
                        }
                        if (bLeitud == false)
                        {
                            (m_tempElement as ELTÜHIK).ArvutaSuurus(nSuum);
                            m_arrTühik.Add(m_tempElement as ELTÜHIK);
                        }
                    }
                    else if (m_tempElement.GetType() == typeof(ELENTER))
                    {
                        bool bLeitud = false;
                        for (int m = 0; m < arrArvutatudEnter.Count; m++)
                        {
                            ELENTER cArvutatudEnter = arrArvutatudEnter[m];
                            if (cArvutatudEnter.m_KIRI.OnSama(m_tempElement.m_KIRI))
                            {
                                (m_tempElement as ELENTER).m_cSuurus = cArvutatudEnter.m_cSuurus;
                                (m_tempElement as ELENTER).m_cSuurus100 = cArvutatudEnter.m_cSuurus100;
                                (m_tempElement as ELENTER).m_fTõus = cArvutatudEnter.m_fTõus;
                                bLeitud = true;
                            }
                        }
                        if (bLeitud == false)
                        {
                            (m_tempElement as ELENTER).ArvutaSuurus(nSuum);
                            arrArvutatudEnter.Add(m_tempElement as ELENTER);
                        }
                    }
                    else if (m_tempElement.GetType() == typeof(ELTAB))
                    {
                        (m_tempElement as ELTAB).ArvutaSuurus(m_nSuum);
                    }
                    else if (m_tempElement.GetType() == typeof(ELPILT))
                    {
                        (m_tempElement as ELPILT).ArvutaSuurus(m_nSuum);
                    }
                    else if (m_tempElement.GetType() == typeof(ELDIAGRAMM))
                    {
                        (m_tempElement as ELDIAGRAMM).ArvutaSuurus(m_nSuum);
                    }
                    else if (m_tempElement.GetType() == typeof(ELVALEM))
                    {
                        (m_tempElement as ELVALEM).ArvutaSuurus(m_nSuum);
                        (m_tempElement as ELVALEM).m_nSuum = m_nSuum;
                        (m_tempElement as ELVALEM).ValmistaEtteValem();
                    }
                    else if (m_tempElement.GetType() == typeof(ELTEKSTIBOKS))
                    {
                        (m_tempElement as ELTEKSTIBOKS).ArvutaSuurus(m_nSuum);
                        (m_tempElement as ELTEKSTIBOKS).m_nSuum = m_nSuum;
                        (m_tempElement as ELTEKSTIBOKS).ValmistaBoksEtte();
                    }
                }
            }
            // Sizes changed for all elements, so every paragraph is laid out again before
            // repainting.
            this.ReastaElemendid();
            this.Värskenda(false, true, false, false);
        }
        /// <summary>
        /// Element at a flat index, read from the position list of the last refresh.
        /// </summary>
        private ELEMENT TooElement(int nIndeks)
        {
            return m_arrEPOSITSIOON[nIndeks].m_ELEMENT;
        }
        /// <summary>
        /// Copies the selection to the clipboard in one of three forms. A selection of one picture
        /// is copied as an image. A selection of only characters, spaces, tabs and paragraph marks
        /// is copied as plain text. Anything else is copied as this editor's own "PDFBUILDER" data.
        /// With no selection nothing is copied.
        /// </summary>
        public void KopeeriLõikelauda()
        {
            int nIndeks = (m_nKursor < m_nShiftKursor) ?
                              m_nKursor : m_nShiftKursor;
            int nIndeks2 = (m_nKursor > m_nShiftKursor) ?
                              m_nKursor : m_nShiftKursor;

            ELEMENT m_tempElement = TooElement(nIndeks);

            if (nIndeks != nIndeks2)
            {
                if (m_tempElement.GetType() == typeof(ELPILT))
                {
                    // One element selected (end = start + 1) and it is a picture.
                    if (nIndeks == nIndeks2 - 1)
                    {
                        Clipboard.Clear();
                        Clipboard.SetImage((m_tempElement as ELPILT).m_bmKujutis);
                        return;
                    }
                }

                // Checks the half-open selection for any element that is not plain text.
                bool bAinultTekst = true;
                for (int i = 0; i < m_arrEPOSITSIOON.Count; i++)
                {
                    if (nIndeks <= i && nIndeks2 > i)
                    {
                        ELEMENT m_tempElement1 = m_arrEPOSITSIOON[i].m_ELEMENT;

                        if (m_tempElement1.GetType() != typeof(ELENTER) &&
                            m_tempElement1.GetType() != typeof(ELMÄRK) &&
                            m_tempElement1.GetType() != typeof(ELTAB) &&
                            m_tempElement1.GetType() != typeof(ELTÜHIK))
                        {
                            bAinultTekst = false;
                            break;
                        }
                    }
                }
                // Text mapping: paragraph mark gives '\n', tab '\t', space ' ', character its
                // char. Example: a selection of "a", space, "b" and a paragraph mark copies "a
                // b\n".
                if (bAinultTekst)
                {
                    string strTekst = "";
                    for (int i = 0; i < m_arrEPOSITSIOON.Count; i++)
                    {
                        if (nIndeks <= i && nIndeks2 > i)
                        {
                            ELEMENT m_tempElement1 = m_arrEPOSITSIOON[i].m_ELEMENT;

                            if (m_tempElement1.GetType() == typeof(ELENTER))
                            {
                                strTekst = strTekst + '\n';
                            }
                            else if (m_tempElement1.GetType() == typeof(ELTAB))
                            {
                                strTekst = strTekst + '\t';
                            }
                            else if (m_tempElement1.GetType() == typeof(ELMÄRK))
                            {
                                strTekst = strTekst + (m_tempElement1 as ELMÄRK).m_sMärk;
                            }
                            else if (m_tempElement1.GetType() == typeof(ELTÜHIK))
                            {
                                strTekst = strTekst + ' ';
                            }
                        }
                    }
                    if(strTekst != "")
                    {
                        Clipboard.Clear();
                        Clipboard.SetText(strTekst);
                        return;
                    }
                }
                else
                {
                    // Mixed content keeps objects: pictures as bitmaps, charts as LÕIKDIAGRAMM
                    // copies, formulas and text boxes as copies of their content, and text as
                    // chars, in document order.
                    LÕIKELAUD arrLõikelaud = new LÕIKELAUD();
                    for (int i = 0; i < m_arrEPOSITSIOON.Count; i++)
                    {
                        if (nIndeks <= i && nIndeks2 > i)
                        {
                            ELEMENT m_tempElement1 = m_arrEPOSITSIOON[i].m_ELEMENT;

                            if (m_tempElement1.GetType() == typeof(ELENTER))
                            {
                                arrLõikelaud.Lisa('\n');
                            }
                            else if (m_tempElement1.GetType() == typeof(ELTAB))
                            {
                                arrLõikelaud.Lisa('\t');
                            }
                            else if (m_tempElement1.GetType() == typeof(ELMÄRK))
                            {
                                arrLõikelaud.Lisa((m_tempElement1 as ELMÄRK).m_sMärk);
                            }
                            else if (m_tempElement1.GetType() == typeof(ELTÜHIK))
                            {
                                arrLõikelaud.Lisa(' ');
                            }
                            else if (m_tempElement1.GetType() == typeof(ELPILT))
                            {
                                arrLõikelaud.Lisa((m_tempElement1 as ELPILT).m_bmKujutis);
                            }
                            else if (m_tempElement1.GetType() == typeof(ELDIAGRAMM))
                            {
                                LÕIKDIAGRAMM cLõikDiagramm = new LÕIKDIAGRAMM();
                                cLõikDiagramm.SätiKoopia(m_tempElement1 as ELDIAGRAMM);
                                arrLõikelaud.Lisa(cLõikDiagramm);
                            }
                            else if (m_tempElement1.GetType() == typeof(ELVALEM))
                            {
                                LÕIKVALEM cLõikValem = new LÕIKVALEM();
                                cLõikValem.m_arrELEMENT1 = (m_tempElement1 as ELVALEM).TeeKoopia();
                                arrLõikelaud.Lisa(cLõikValem);
                            }
                            else if (m_tempElement1.GetType() == typeof(ELTEKSTIBOKS))
                            {
                                LÕIKTEKSTIBOKS cLõikTekstiboks = new LÕIKTEKSTIBOKS();
                                cLõikTekstiboks.m_arrPARAGRAAF = (m_tempElement1 as ELTEKSTIBOKS).TeeKoopia();
                                arrLõikelaud.Lisa(cLõikTekstiboks);
                            }
                        }
                    }
                    // The clipboard is replaced only if something was collected.
                    if (arrLõikelaud.Üldarv != 0)
                    {
                        Clipboard.Clear();
                        Clipboard.SetData("PDFBUILDER", arrLõikelaud);
                    }
                }
            }
        }
        /// <summary>
        /// Cut goes to an open formula or text box editor first. Otherwise it copies the selection
        /// and deletes it.
        /// </summary>
        public void LõikelaudLõika()
        {
            if (m_cValemiBoks.Visible)
            {
                m_cValemiBoks.LõikelaudLõika();
                return;
            }
            else if (m_cTekstiboks.Visible)
            {
                m_cTekstiboks.LõikelaudLõika();
                return;
            }

            this.KopeeriLõikelauda();
            this.KustutaValitudElemendid();
        }
        /// <summary>
        /// Copy goes to an open editor first, and otherwise copies the document selection.
        /// </summary>
        public void LõikelaudKopeeri()
        {
            if (m_cValemiBoks.Visible)
            {
                m_cValemiBoks.LõikelaudKopeeri();
                return;
            }
            else if (m_cTekstiboks.Visible)
            {
                m_cTekstiboks.KopeeriLõikelauda();
                return;
            }

            this.KopeeriLõikelauda();
        }
        /// <summary>
        /// Paste goes to an open editor first. Otherwise the first available format is pasted at
        /// the caret, in this order: this editor's own data, plain text, an image. Any selection is
        /// deleted first. Pasted elements take the font and raise of the element at the insertion
        /// point, and the caret ends after the pasted content.
        /// </summary>
        public void KleebiLõikelauast()
        {
            if (m_cValemiBoks.Visible)
            {
                m_cValemiBoks.KleebiLõikelauast();
                return;
            }
            else if (m_cTekstiboks.Visible)
            {
                m_cTekstiboks.KleebiLõikelauast();
                return;
            }

            // Per-paste caches of already measured characters and spaces, so repeated glyphs in
            // the pasted content are measured once.
            List<ELMÄRK> m_arrMärk = new List<ELMÄRK>();
            List<ELTÜHIK> m_arrTühik = new List<ELTÜHIK>();

            if (Clipboard.ContainsData("PDFBUILDER"))
            {
                this.KustutaValitudElemendid();

                LÕIKELAUD arrLõikelaud = (LÕIKELAUD)Clipboard.GetData("PDFBUILDER");

                // nKursor follows the insertion point and becomes the final caret.
                int nKursor = m_nKursor;

                int nElementIndeks = 0;

                for (int i = 0; i < m_arrLÕIK.Count; i++)
                {
                    LÕIK m_tempParagraph = m_arrLÕIK[i];

                    for (int j = 0; j < m_tempParagraph.m_arrELEMENT.Count; j++)
                    {
                        ELEMENT m_tempElement = m_tempParagraph.m_arrELEMENT[j];

                        if (nElementIndeks == nKursor)
                        {
                            // ni, nj and m_tempParagraph1 track the paragraph and position where
                            // the next pasted item goes. They change when a newline splits the
                            // paragraph.
                            int nj = j;
                            int ni = i;
                            LÕIK m_tempParagraph1 = m_tempParagraph;

                            for (int n = 0; n < arrLõikelaud.Üldarv; n++)
                            {
                                if (arrLõikelaud.TooObjekt(n).GetType() == typeof(char))
                                {
                                    char cChar = (char)arrLõikelaud.TooObjekt(n);
                                    // A newline splits the paragraph exactly as Enter does, then
                                    // pasting continues at the start of the new paragraph, before
                                    // the moved tail.
                                    if (cChar == '\n')
                                    {
                                        ELEMENT m_tempElement1 = m_tempParagraph1.m_arrELEMENT[nj];

                                        LÕIK m_tempParagraph2 = new LÕIK();
                                        m_tempParagraph2 = m_tempParagraph1.Klooni();
                                        m_tempParagraph2.m_arrELEMENT.AddRange(
                                            m_tempParagraph1.m_arrELEMENT.GetRange(
                                                nj,
                                                m_tempParagraph1.m_arrELEMENT.Count - nj));

                                        m_tempParagraph1.m_arrELEMENT.RemoveRange(nj, m_tempParagraph1.m_arrELEMENT.Count - nj);

                                        ELENTER m_tempEnter = new ELENTER();
                                        m_tempEnter.m_KIRI = (KIRI)m_tempElement1.m_KIRI.Clone();
                                        m_tempEnter.m_nEsiletõst = m_tempElement1.m_nEsiletõst;
                                        m_tempEnter.ArvutaSuurus(m_nSuum);

                                        m_tempParagraph1.m_arrELEMENT.Add(m_tempEnter);

                                        m_arrLÕIK.Insert(ni + 1, m_tempParagraph2);

                                        // An empty row for the new paragraph is inserted after the
                                        // current paragraph's last row, keeping the row list in
                                        // paragraph order until layout.
                                        for (int k = m_arrRIDA.Count - 1; k >= 0; k--)
                                        {
                                            PARRIDA m_tempTextLine = m_arrRIDA[k];

                                            if (m_tempTextLine.m_Lõik == m_tempParagraph1)
                                            {
                                                PARRIDA m_tempTextLine2 = new PARRIDA();
                                                m_tempTextLine2.m_Lõik = m_tempParagraph2;

                                                m_arrRIDA.Insert(k + 1, m_tempTextLine2);

                                                break;
                                            }                                            
                                        }

                                        // Later items go into the new paragraph, at its first
                                        // element, which is the first moved element.
                                        ni++;

                                        m_tempParagraph1 = m_tempParagraph2;

                                        nj = 0;
                                        nKursor++;
                                    }
                                    else if (cChar == '\t')
                                    {
                                        ELEMENT m_tempElement1 = m_tempParagraph1.m_arrELEMENT[nj];

                                        ELTAB m_tempTab = new ELTAB();
                                        m_tempTab.m_KIRI = (KIRI)m_tempElement1.m_KIRI.Clone();
                                        m_tempTab.m_nEsiletõst = m_tempElement1.m_nEsiletõst;
                                        m_tempTab.ArvutaSuurus(m_nSuum);

                                        m_tempParagraph1.m_arrELEMENT.Insert(nj, m_tempTab);

                                        nj++;
                                        nKursor++;
                                    }
                                    else if (cChar == ' ')
                                    {
                                        ELEMENT m_tempElement1 = m_tempParagraph1.m_arrELEMENT[nj];

                                        ELTÜHIK m_tempSpace2 = new ELTÜHIK();
                                        m_tempSpace2.m_KIRI = (KIRI)m_tempElement1.m_KIRI.Clone();
                                        m_tempSpace2.m_nEsiletõst = m_tempElement1.m_nEsiletõst;

                                        bool bLeitud = false;
                                        for (int m = 0; m < m_arrTühik.Count; m++)
                                        {
                                            ELTÜHIK m_tempSpace = m_arrTühik[m];
                                            if ((m_tempSpace as ELTÜHIK).m_KIRI.OnSama(m_tempSpace2.m_KIRI))
                                            {
                                                m_tempSpace2.m_cSuurus = m_tempSpace.m_cSuurus;
                                                m_tempSpace2.m_cSuurus100 = m_tempSpace.m_cSuurus100;
                                                m_tempSpace2.m_fTõus = m_tempSpace.m_fTõus;
                                                m_tempSpace2.m_nLaius = m_tempSpace.m_nLaius;
                                                bLeitud = true;
                                            }
                                        }
                                        if (bLeitud == false)
                                        {
                                            m_tempSpace2.ArvutaSuurus(m_nSuum);
                                            m_arrTühik.Add(m_tempSpace2);
                                        }

                                        m_tempParagraph1.m_arrELEMENT.Insert(nj, m_tempSpace2);

                                        nj++;
                                        nKursor++;
                                    }
                                    else if (cChar >= ' ')
                                    {
                                        ELEMENT m_tempElement1 = m_tempParagraph1.m_arrELEMENT[nj];

                                        ELMÄRK m_tempMark = new ELMÄRK();
                                        m_tempMark.m_sMärk = cChar;
                                        m_tempMark.m_KIRI = (KIRI)m_tempElement1.m_KIRI.Clone();
                                        m_tempMark.m_nEsiletõst = m_tempElement1.m_nEsiletõst;

                                        bool bLeitud = false;
                                        for (int m = 0; m < m_arrMärk.Count; m++)
                                        {
                                            ELMÄRK m_tempMark1 = m_arrMärk[m];
                                            if (m_tempMark1.m_sMärk == cChar &&
                                               m_tempMark1.m_KIRI.OnSama(m_tempMark.m_KIRI))
                                            {
                                                m_tempMark.m_cSuurus = m_tempMark1.m_cSuurus;
                                                m_tempMark.m_cSuurus100 = m_tempMark1.m_cSuurus100;
                                                m_tempMark.m_fTõus = m_tempMark1.m_fTõus;
                                                m_tempMark.m_nIndeksKõrgus = m_tempMark1.m_nIndeksKõrgus;
                                                bLeitud = true;
                                            }
                                        }
                                        if (bLeitud == false)
                                        {
                                            m_tempMark.ArvutaSuurus(m_nSuum);
                                            m_arrMärk.Add(m_tempMark);
                                        }

                                        m_tempParagraph1.m_arrELEMENT.Insert(nj, m_tempMark);

                                        nj++;
                                        nKursor++;
                                    }
                                }
                                else if (arrLõikelaud.TooObjekt(n).GetType() == typeof(string))
                                {
                                    string m_tempString = (string)arrLõikelaud.TooObjekt(n);
                                    for (int m = 0; m < m_tempString.Length; m++)
                                    {
                                        ELEMENT m_tempElement1 = m_tempParagraph1.m_arrELEMENT[nj];

                                        ELMÄRK m_tempMark = new ELMÄRK();
                                        m_tempMark.m_sMärk = m_tempString[m];
                                        m_tempMark.m_KIRI = (KIRI)m_tempElement1.m_KIRI.Clone();
                                        m_tempMark.m_nEsiletõst = m_tempElement1.m_nEsiletõst;

                                        m_tempMark.ArvutaSuurus(m_nSuum);
                                        m_arrMärk.Add(m_tempMark);

                                        m_tempParagraph1.m_arrELEMENT.Insert(nj, m_tempMark);

                                        nj++;
                                        nKursor++;
                                    }
                                }
                                else if (arrLõikelaud.TooObjekt(n).GetType() == typeof(Bitmap))
                                {
                                    Bitmap tempBitmap = (Bitmap)arrLõikelaud.TooObjekt(n);
                                    RectangleF recBm = new RectangleF(0, 0, tempBitmap.Width, tempBitmap.Height);
                                    PixelFormat pfBm = tempBitmap.PixelFormat;
                                    Bitmap bmMuudetud = tempBitmap.Clone(recBm, pfBm);

                                    ELEMENT m_tempElement1 = m_tempParagraph1.m_arrELEMENT[nj];

                                    ELPILT m_tempPicture = new ELPILT();
                                    m_tempPicture.Loo(bmMuudetud);
                                    m_tempPicture.m_KIRI = (KIRI)m_tempElement1.m_KIRI.Clone();
                                    m_tempPicture.m_nEsiletõst = m_tempElement1.m_nEsiletõst;
                                    m_tempPicture.ArvutaSuurus(m_nSuum);

                                    m_tempParagraph1.m_arrELEMENT.Insert(nj, m_tempPicture);

                                    nj++;
                                    nKursor++;
                                }
                                else if (arrLõikelaud.TooObjekt(n).GetType() == typeof(LÕIKDIAGRAMM))
                                {
                                    ELEMENT m_tempElement1 = m_tempParagraph1.m_arrELEMENT[nj];

                                    LÕIKDIAGRAMM cLõikDiagramm =
                                        ((LÕIKDIAGRAMM)(arrLõikelaud.TooObjekt(n)));
                                    // A chart is rebuilt from its clipboard copy into a freshly
                                    // created element.
                                    ELDIAGRAMM m_tempChart2 = new ELDIAGRAMM();
                                    m_tempChart2.Loo();
                                    cLõikDiagramm.TooKoopia(m_tempChart2);
                                    m_tempChart2.m_KIRI = (KIRI)m_tempElement1.m_KIRI.Clone();
                                    m_tempChart2.m_nEsiletõst = m_tempElement1.m_nEsiletõst;
                                    m_tempChart2.ArvutaSuurus(m_nSuum);

                                    m_tempParagraph1.m_arrELEMENT.Insert(nj, m_tempChart2);

                                    nj++;
                                    nKursor++;
                                }
                                else if (arrLõikelaud.TooObjekt(n).GetType() == typeof(LÕIKVALEM))
                                {
                                    ELEMENT m_tempElement1 = m_tempParagraph1.m_arrELEMENT[nj];

                                    ELVALEM m_tempMath = new ELVALEM(m_nSuum);
                                    m_tempMath.m_KIRI = (KIRI)m_tempElement1.m_KIRI.Clone();
                                    m_tempMath.m_nEsiletõst = m_tempElement1.m_nEsiletõst;
                                    m_tempMath.ArvutaSuurus(m_nSuum);

                                    LÕIKVALEM cLõikValem =
                                        ((LÕIKVALEM)(arrLõikelaud.TooObjekt(n)));
                                    m_tempMath.m_arrELEMENT1 = cLõikValem.TeeKoopia();
                                    // Pasted formulas always get line wrapping turned on before
                                    // their content is rebuilt.
                                    m_tempMath.m_bMurraRead = true;
                                    m_tempMath.ValmistaEtteValem();

                                    m_tempParagraph1.m_arrELEMENT.Insert(nj, m_tempMath);

                                    nj++;
                                    nKursor++;
                                }
                                else if (arrLõikelaud.TooObjekt(n).GetType() == typeof(LÕIKTEKSTIBOKS))
                                {
                                    ELEMENT m_tempElement1 = m_tempParagraph1.m_arrELEMENT[nj];

                                    ELTEKSTIBOKS m_tempTextbox = new ELTEKSTIBOKS(m_nSuum);
                                    m_tempTextbox.m_KIRI = (KIRI)m_tempElement1.m_KIRI.Clone();
                                    m_tempTextbox.m_nEsiletõst = m_tempElement1.m_nEsiletõst;
                                    m_tempTextbox.ArvutaSuurus(m_nSuum);

                                    LÕIKTEKSTIBOKS cLõikTekstiboks =
                                        ((LÕIKTEKSTIBOKS)(arrLõikelaud.TooObjekt(n)));
                                    m_tempTextbox.m_arrPARAGRAAF = cLõikTekstiboks.TeeKoopia();
                                    m_tempTextbox.m_arrRIDA.Clear();
                                    m_tempTextbox.ValmistaBoksEtte();

                                    m_tempParagraph1.m_arrELEMENT.Insert(nj, m_tempTextbox);

                                    nj++;
                                    nKursor++;
                                }
                            }

                            m_nKursor = nKursor;
                            m_nShiftKursor = m_nKursor;

                            // A paste may have split paragraphs, so every paragraph is laid out
                            // again.
                            this.ReastaElemendid();
                            this.Värskenda(true, false, false, true);

                            return;
                        }
                        nElementIndeks++;
                    }
                }
            }
            else if (Clipboard.ContainsText())
            {
                this.KustutaValitudElemendid();

                int nKursor = m_nKursor;

                // Plain text paste follows the same rules as char items above: '\n' splits the
                // paragraph, '\t' becomes a tab, ' ' a space, other chars from ' ' up become
                // characters, and chars below ' ' such as '\r' are dropped.
                string strTekst = Clipboard.GetText();
                int nElementIndeks = 0;
                for (int i = 0; i < m_arrLÕIK.Count; i++)
                {
                    LÕIK m_tempParagraph = m_arrLÕIK[i];

                    for (int j = 0; j < m_tempParagraph.m_arrELEMENT.Count; j++)
                    {
                        ELEMENT m_tempElement = m_tempParagraph.m_arrELEMENT[j];

                        if (nElementIndeks == nKursor)
                        {
                            int nj = j;
                            int ni = i;
                            LÕIK m_tempParagraph1 = m_tempParagraph;

                            for (int n = 0; n < strTekst.Length; n++)
                            {
                                char cChar = strTekst[n];
                                // Splits as Enter does, with the new paragraph mark styled like
                                // the element at the insertion point.
                                if (cChar == '\n')
                                {
                                    ELEMENT m_tempElement1 = m_tempParagraph1.m_arrELEMENT[nj];

                                    LÕIK m_tempParagraph2 = new LÕIK();
                                    m_tempParagraph2 = m_tempParagraph1.Klooni();
                                    m_tempParagraph2.m_arrELEMENT.AddRange(
                                        m_tempParagraph1.m_arrELEMENT.GetRange(
                                            nj,
                                            m_tempParagraph1.m_arrELEMENT.Count - nj));

                                    m_tempParagraph1.m_arrELEMENT.RemoveRange(nj, m_tempParagraph1.m_arrELEMENT.Count - nj);

                                    ELENTER m_tempEnter = new ELENTER();
                                    m_tempEnter.m_KIRI = (KIRI)m_tempElement1.m_KIRI.Clone();
                                    m_tempEnter.m_nEsiletõst = m_tempElement1.m_nEsiletõst;
                                    m_tempEnter.ArvutaSuurus(m_nSuum);

                                    m_tempParagraph1.m_arrELEMENT.Add(m_tempEnter);

                                    m_arrLÕIK.Insert(ni + 1, m_tempParagraph2);

                                    // Places the new paragraph's row after the current paragraph's
                                    // rows so the row list stays in order.
                                    for (int k = m_arrRIDA.Count - 1; k >= 0; k--)
                                    {
                                        PARRIDA m_tempTextLine = m_arrRIDA[k];

                                        if (m_tempTextLine.m_Lõik == m_tempParagraph1)
                                        {
                                            PARRIDA m_tempTextLine2 = new PARRIDA();
                                            m_tempTextLine2.m_Lõik = m_tempParagraph2;

                                            m_arrRIDA.Insert(k + 1, m_tempTextLine2);

                                            break;
                                        }
                                    }

                                    ni++;

                                    m_tempParagraph1 = m_tempParagraph2;

                                    nj = 0;
                                    nKursor++;
                                }
                                else if (cChar == '\t')
                                {
                                    ELEMENT m_tempElement1 = m_tempParagraph1.m_arrELEMENT[nj];

                                    ELTAB m_tempTab = new ELTAB();
                                    m_tempTab.m_KIRI = (KIRI)m_tempElement1.m_KIRI.Clone();
                                    m_tempTab.m_nEsiletõst = m_tempElement1.m_nEsiletõst;
                                    m_tempTab.ArvutaSuurus(m_nSuum);

                                    m_tempParagraph1.m_arrELEMENT.Insert(nj, m_tempTab);

                                    nj++;
                                    nKursor++;
                                }
                                else if (cChar == ' ')
                                {
                                    ELEMENT m_tempElement1 = m_tempParagraph1.m_arrELEMENT[nj];

                                    ELTÜHIK m_tempSpace2 = new ELTÜHIK();
                                    m_tempSpace2.m_KIRI = (KIRI)m_tempElement1.m_KIRI.Clone();
                                    m_tempSpace2.m_nEsiletõst = m_tempElement1.m_nEsiletõst;

                                    bool bLeitud = false;
                                    for (int m = 0; m < m_arrTühik.Count; m++)
                                    {
                                        ELTÜHIK m_tempSpace = m_arrTühik[m];
                                        if ((m_tempSpace as ELTÜHIK).m_KIRI.OnSama(m_tempSpace2.m_KIRI))
                                        {
                                            m_tempSpace2.m_cSuurus = m_tempSpace.m_cSuurus;
                                            m_tempSpace2.m_cSuurus100 = m_tempSpace.m_cSuurus100;
                                            m_tempSpace2.m_fTõus = m_tempSpace.m_fTõus;
                                            m_tempSpace2.m_nLaius = m_tempSpace.m_nLaius;
                                            bLeitud = true;
                                        }
                                    }
                                    if (bLeitud == false)
                                    {
                                        m_tempSpace2.ArvutaSuurus(m_nSuum);
                                        m_arrTühik.Add(m_tempSpace2);
                                    }

                                    m_tempParagraph1.m_arrELEMENT.Insert(nj, m_tempSpace2);

                                    nj++;
                                    nKursor++;
                                }
                                else if (cChar >= ' ')
                                {
                                    ELEMENT m_tempElement1 = m_tempParagraph1.m_arrELEMENT[nj];

                                    ELMÄRK m_tempMark = new ELMÄRK();
                                    m_tempMark.m_sMärk = cChar;
                                    m_tempMark.m_KIRI = (KIRI)m_tempElement1.m_KIRI.Clone();
                                    m_tempMark.m_nEsiletõst = m_tempElement1.m_nEsiletõst;

                                    bool bLeitud = false;
                                    for (int m = 0; m < m_arrMärk.Count; m++)
                                    {
                                        ELMÄRK m_tempMark1 = m_arrMärk[m];
                                        if (m_tempMark1.m_sMärk == cChar &&
                                           m_tempMark1.m_KIRI.OnSama(m_tempMark.m_KIRI))
                                        {
                                            m_tempMark.m_cSuurus = m_tempMark1.m_cSuurus;
                                            m_tempMark.m_cSuurus100 = m_tempMark1.m_cSuurus100;
                                            m_tempMark.m_fTõus = m_tempMark1.m_fTõus;
                                            m_tempMark.m_nIndeksKõrgus = m_tempMark1.m_nIndeksKõrgus;
                                            bLeitud = true;
                                        }
                                    }
                                    if (bLeitud == false)
                                    {
                                        m_tempMark.ArvutaSuurus(m_nSuum);
                                        m_arrMärk.Add(m_tempMark);
                                    }

                                    m_tempParagraph1.m_arrELEMENT.Insert(nj, m_tempMark);

                                    nj++;
                                    nKursor++;
                                }
                            }

                            m_nKursor = nKursor;
                            m_nShiftKursor = m_nKursor;

                            this.ReastaElemendid();
                            this.Värskenda(true, false, false, true);

                            return;
                        }
                        nElementIndeks++;
                    }
                }
            }
            else if (Clipboard.ContainsImage())
            {
                this.KustutaValitudElemendid();

                int nKursor = m_nKursor;

                int nElementIndeks = 0;

                for (int i = 0; i < m_arrLÕIK.Count; i++)
                {
                    LÕIK m_tempParagraph = m_arrLÕIK[i];

                    for (int j = 0; j < m_tempParagraph.m_arrELEMENT.Count; j++)
                    {
                        ELEMENT m_tempElement = m_tempParagraph.m_arrELEMENT[j];

                        if (nElementIndeks == nKursor)
                        {
                            // Clipboard.GetImage returns an Image, and it is cast to Bitmap to be
                            // cloned. Unlike LisaPilt, the caret is then advanced past the pasted
                            // picture.
                            Bitmap tempBitmap = (Bitmap)(object)Clipboard.GetImage();
                            RectangleF recBm = new RectangleF(0, 0, tempBitmap.Width, tempBitmap.Height);
                            PixelFormat pfBm = tempBitmap.PixelFormat;
                            Bitmap bmMuudetud = tempBitmap.Clone(recBm, pfBm);

                            ELEMENT m_tempElement1 = m_tempParagraph.m_arrELEMENT[j];

                            ELPILT m_tempPicture = new ELPILT();
                            m_tempPicture.Loo(bmMuudetud);
                            // The picture takes its font from the element at the insertion point
                            // and its raise from the same element.
                            m_tempPicture.m_KIRI = (KIRI)m_tempElement.m_KIRI.Clone();
                            m_tempPicture.m_nEsiletõst = m_tempElement1.m_nEsiletõst;
                            m_tempPicture.ArvutaSuurus(m_nSuum);

                            m_tempParagraph.m_arrELEMENT.Insert(j, m_tempPicture);

                            nKursor++;
                            m_nKursor = nKursor;
                            m_nShiftKursor = m_nKursor;

                            this.ReastaElemendid();
                            this.Värskenda(true, false, false, true);

                            return;
                        }
                        nElementIndeks++;
                    }
                }
            }
        }
        /// <summary>
        /// Cut is available only when something is selected.
        /// </summary>
        public bool OnLõika()
        {
            if (m_nKursor == m_nShiftKursor)
            {
                return false;
            }

            return true;
        }
        public bool OnKopeeri()
        {
            if (m_nKursor == m_nShiftKursor)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// Paste is offered when the clipboard holds this editor's data, any text or an image,
        /// which are the three forms KleebiLõikelauast accepts.
        /// </summary>
        public bool OnKleebi()
        {
            if (Clipboard.ContainsData("PDFBUILDER"))
            {
                return true;
            }
            else if (Clipboard.ContainsText())
            {
                return true;
            }
            else if (Clipboard.ContainsImage())
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Asks an open formula or text box editor first, so menu state follows whichever surface
        /// KleebiLõikelauast and the cut and copy methods would act on.
        /// </summary>
        public bool OnLõikelaudLõika()
        {
            if (m_cValemiBoks.Visible)
            {
                return m_cValemiBoks.OnLõika();
            }
            else if (m_cTekstiboks.Visible)
            {
                return m_cTekstiboks.OnLõika();
            }
            else
            {
                return this.OnLõika();
            }
        }
        public bool OnLõikelaudKopeeri()
        {
            if (m_cValemiBoks.Visible)
            {
                return m_cValemiBoks.OnKopeeri();
            }
            else if (m_cTekstiboks.Visible)
            {
                return m_cTekstiboks.OnKopeeri();
            }

            return this.OnKopeeri();
        }
        public bool OnKleebiLõikelauast()
        {
            if (m_cValemiBoks.Visible)
            {
                return m_cValemiBoks.OnKleebi();
            }
            else if (m_cTekstiboks.Visible)
            {
                return m_cTekstiboks.OnKleebi();
            }

            return this.OnKleebi();
        }
    }
}
