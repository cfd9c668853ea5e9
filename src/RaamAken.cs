/*
 * The main window. It hosts the page view DokÜmbris and is where the user reaches its public
 * jobs: the menus call them, the format toolbar VormingRiba sends EVORMINDA and PVORMINDA
 * requests to it in the way TekstiboksRaam and ValemRaam do, and the status bar shows where the
 * caret is. DokÜmbris calls back VärskendaVormingRiba, VõimetusMenüü and OlekuribaMuutus after
 * every refresh, already from its constructor, so all controls are built before it.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using PDF_Builder.dialoog;
using PDF_Builder.dokboks;
using PDF_Builder.element;
using PDF_Builder.juhtija;

namespace PDF_Builder
{
    /// <summary>
    /// g_FontMatKogumik is static and lives for the whole process. Programm.Valmista adds the font
    /// file only while the collection has no families, so calling it again does not load the file
    /// twice.
    /// </summary>
    public class RaamAken : Form
    {
        // Matemaatika font, Main laeb selle enne akna loomist
        public static PrivateFontCollection g_FontMatKogumik = new PrivateFontCollection();

        /// <summary>
        /// Null until the DokÜmbris constructor returns, which is why VõimetusMenüü and
        /// OlekuribaMuutus test it.
        /// </summary>
        public DokÜmbris m_cDokÜmbris;

        public RaamAken()
        {
            InitializeComponent();

            // The font box lists every installed family name. A name typed in is accepted by the
            // Enter handler only after it resolves to a family.
            foreach (FontFamily cFontFamily in FontFamily.Families)
                KirjatüüpLiit.Items.Add(cFontFamily.Name);

            m_cDokÜmbris = new DokÜmbris(this);
            m_cDokÜmbris.Dock = DockStyle.Fill;
            this.Controls.Add(m_cDokÜmbris);
            // Docking runs from the back of the z-order to the front. Bringing the Fill view to
            // the front docks it last, so it takes only the space the menu, toolbar and status
            // strip leave.
            m_cDokÜmbris.BringToFront();
        }

        // Fondi tõus: rea ülaservast alusjooneni pikslites
        public static float TooTõus(Graphics g, Font f)
        {
            FontFamily ff = f.FontFamily;
            // Ascent in pixels is the line height times the family's cell ascent over its line
            // spacing, both in design units. Example: height 20 px, ascent 1600 and spacing 2000
            // give 16 px.
            return f.GetHeight(g) * ff.GetCellAscent(f.Style) / ff.GetLineSpacing(f.Style);
        }

        #region Dokumendi tagasikutsed

        // Värskendamis meetod
        public void VärskendaVormingRiba(ELEMENT element)
        {
            // Setting Text can raise SelectedIndexChanged; the Focused checks in those handlers
            // keep this refresh from sending the value back as a new request.
            KIRI kiri = element.m_KIRI;
            PARLÕIK parlõik = element.m_PARRIDA.m_Lõik.m_LÕIK;
            PARLOEND.TÜÜP loend = element.m_PARRIDA.m_Lõik.m_LOEND.m_TÜÜP;
            // Text is written only when it differs, so an unchanged value raises no change events.
            if (KirjatüüpLiit.Text != kiri.m_strKirjatüüp)
                KirjatüüpLiit.Text = kiri.m_strKirjatüüp;
            // ToString uses the et-EE culture set in Programm, so 10.5 shows as 10,5, the same
            // form the Enter handler parses back.
            if (KirjasuurusLiit.Text != kiri.m_fKirjasuurus.ToString())
                KirjasuurusLiit.Text = kiri.m_fKirjasuurus.ToString();
            // Setting Checked raises no Click, so these assignments send no request back to the
            // document.
            PaksNupp.Checked = kiri.m_bPaks;
            KaldkiriNupp.Checked = kiri.m_bKaldkiri;
            AllaJoonitudNupp.Checked = kiri.m_bAllaJoonitud;
            LäbiJoonitudNupp.Checked = kiri.m_bLäbiJoonitud;
            AlaindeksNupp.Checked = kiri.m_bAlaindeks;
            ÜlaindeksNupp.Checked = kiri.m_bÜlaindeks;
            KirjavärvNupp.ForeColor = kiri.TooKirjavärv();
            // The value 0x0FFFFFFF is shown as the plain control colour. Any other value is read
            // as a Win32 colour.
            EsiletõstNupp.BackColor = (element.m_nEsiletõst == 0x0FFFFFFF) ? SystemColors.Control : ColorTranslator.FromWin32(element.m_nEsiletõst);
            JoondusVasakNupp.Checked = (parlõik.m_JOONDUS == PARLÕIK.JOONDUS.VASAKUL);
            JoondusKeskelNupp.Checked = (parlõik.m_JOONDUS == PARLÕIK.JOONDUS.KESKEL);
            JoondusParemalNupp.Checked = (parlõik.m_JOONDUS == PARLÕIK.JOONDUS.PAREMAL);
            JoondusRööbitiNupp.Checked = (parlõik.m_JOONDUS == PARLÕIK.JOONDUS.RÖÖBITI);
            TäppNupp.Checked = (loend == PARLOEND.TÜÜP.TÄPP);
            NumberNupp.Checked = (loend == PARLOEND.TÜÜP.NUMBER);
            // Combo indices are one below the REAVAHE values, the reverse of the +1 in
            // ReavaheLiit_SelectedIndexChanged. Example: value 2 selects index 1, the second
            // entry.
            int nReavahe = (int)parlõik.m_REAVAHE - 1;
            if (ReavaheLiit.SelectedIndex != nReavahe)
                ReavaheLiit.SelectedIndex = nReavahe;
        }

        /// <summary>
        /// Also receives a null element, for which every document-only item is switched off.
        /// </summary>
        public void VõimetusMenüü(ELEMENT element, MÕÕT.MÕÕTÜHIK mõõtühik, VAADE vaade)
        {
            // The document's own constructor already refreshes before it is assigned here.
            if (m_cDokÜmbris == null)
                return;

            // The clipboard items follow DokÜmbris' own checks, whatever the element is.
            LõikaMenüü.Enabled = m_cDokÜmbris.OnLõikelaudLõika();
            KopeeriMenüü.Enabled = m_cDokÜmbris.OnLõikelaudKopeeri();
            KleebiMenüü.Enabled = m_cDokÜmbris.OnKleebiLõikelauast();

            // A null element comes from the text box, formula and chart editors.
            bool bDokument = (element != null);
            KustutaMenüü.Enabled = bDokument;
            VaadeMenüü.Enabled = bDokument;
            LisaMenüü.Enabled = bDokument;
            VormingMenüü.Enabled = bDokument;
            // The is tests are false for null, so these three items also switch off outside the
            // document.
            VormingPiltMenüü.Enabled = element is ELPILT;
            VormingDiagrammMenüü.Enabled = element is ELDIAGRAMM;
            VormingObjektMenüü.Enabled = element is ELVALEM || element is ELTEKSTIBOKS;

            // Only the current view and the current unit are ticked.
            KüljendivaadeMenüü.Checked = (vaade == VAADE.KÜLJENDIVAADE);
            MustandMenüü.Checked = (vaade == VAADE.MUSTAND);
            CmMenüü.Checked = (mõõtühik == MÕÕT.MÕÕTÜHIK.CM);
            MmMenüü.Checked = (mõõtühik == MÕÕT.MÕÕTÜHIK.MM);
            PunktMenüü.Checked = (mõõtühik == MÕÕT.MÕÕTÜHIK.PUNKT);
            TollMenüü.Checked = (mõõtühik == MÕÕT.MÕÕTÜHIK.TOLL);
        }

        public void OlekuribaMuutus(EPOSITSIOON positsioon)
        {
            // Rida ja veerg loetakse nullist, kasutajale ühest
            LehekülgSilt.Text = "Page " + positsioon.m_nLehekülg;
            RidaSilt.Text = "Line " + (positsioon.m_nRida + 1);
            VeergSilt.Text = "Column " + (positsioon.m_nVeerg + 1);
            // Falls back to 100 while m_cDokÜmbris is still unassigned, during callbacks from its
            // own constructor.
            SuumSilt.Text = (m_cDokÜmbris != null ? m_cDokÜmbris.m_nSuum : 100) + "%";
        }

        #endregion

        #region Menüü sündmused

        private void UusMenüü_Click(object sender, EventArgs e)
        {
            // Editing boxes are hidden before the document closes. The document is then marked
            // open and given a fresh start through LooEnter, and focus returns to it.
            m_cDokÜmbris.PeidaBoksid();
            m_cDokÜmbris.SulgeDokument();
            m_cDokÜmbris.m_bAvatud = true;
            m_cDokÜmbris.LooEnter();
            m_cDokÜmbris.Focus();
        }

        #endregion

        #region Tööriistariba sündmused

        private void SaadaElement(EVORMINDA.TÜÜP tüüp, object oVäärtus)
        {
            // Type and value travel together in the request. The value is boxed, so each request
            // type carries its own value type, such as bool for PAKS or int for the colours.
            EVORMINDA vormindus = new EVORMINDA();
            vormindus.m_TÜÜP = tüüp;
            vormindus.m_oVäärtus = oVäärtus;
            m_cDokÜmbris.VormindaElement(vormindus);
        }

        private void SaadaParagraaf(PVORMINDA.TÜÜP tüüp, object oVäärtus)
        {
            // Same as SaadaElement, for requests that apply to whole paragraphs.
            PVORMINDA vorminds = new PVORMINDA();
            vorminds.m_TÜÜP = tüüp;
            vorminds.m_oVäärtus = oVäärtus;
            m_cDokÜmbris.VormindaParagraaf(vorminds);
        }

        private void KirjatüüpLiit_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter commits a typed font name. Other keys reach the combo box as usual.
            if (e.KeyCode == Keys.Return)
            {
                String strKirjatüüp = KirjatüüpLiit.Text;
                try
                {
                    // The FontFamily constructor throws for a name that is not installed, or
                    // (under Mono) falls back to another family.
                    FontFamily oKirjatüüp = new FontFamily(strKirjatüüp);    // Kontroll
                    // Only a family whose resolved name matches the typed text, ignoring case, is
                    // sent. A failed lookup is swallowed, and nothing is sent.
                    if (string.Compare(oKirjatüüp.Name, strKirjatüüp, true) == 0)
                        SaadaElement(EVORMINDA.TÜÜP.KIRJATÜÜP, strKirjatüüp);
                }
                catch
                {
                }
                // Enter is suppressed whether or not the name was accepted.
                e.SuppressKeyPress = true;
            }
        }

        private void KirjatüüpLiit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (KirjatüüpLiit.Focused)
                SaadaElement(EVORMINDA.TÜÜP.KIRJATÜÜP, KirjatüüpLiit.Text);
        }

        private void KirjasuurusLiit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Kontroll
                float fSuurus = 0;
                // Accepts 1 to 1024, parsed in the current culture. On bad input the method
                // returns before SuppressKeyPress, so that Enter is not suppressed.
                if (!float.TryParse(KirjasuurusLiit.Text, out fSuurus) || fSuurus < 1 || fSuurus > 1024)
                    return;
                SaadaElement(EVORMINDA.TÜÜP.KIRJASUURUS, fSuurus);
                // Suppressed only after a valid size has been sent.
                e.SuppressKeyPress = true;
            }
        }

        private void KirjasuurusLiit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The Focused test passes only changes the user makes in the list. The list entries
            // are whole numbers, so Parse accepts them.
            if (KirjasuurusLiit.Focused)
                SaadaElement(EVORMINDA.TÜÜP.KIRJASUURUS, float.Parse(KirjasuurusLiit.Text));
        }

        private void ReavaheLiit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Loendi järjekord on PARLÕIK.REAVAHE järjekord
            if (ReavaheLiit.Focused)
                SaadaParagraaf(PVORMINDA.TÜÜP.REAVAHE, (PARLÕIK.REAVAHE)(ReavaheLiit.SelectedIndex + 1));
        }

        private void VärviNupp_Click(object sender, EventArgs e)
        {
            // Kuvame märkjapaneeli
            ToolStripButton Nupp = sender as ToolStripButton;
            // One handler serves both colour buttons. The sender decides whether highlight or font
            // colour is picked, and the picker starts from the selected element's current value.
            ELEMENT element = m_cDokÜmbris.TooValitudElement();
            bool bEsiletõst = (Nupp == EsiletõstNupp);
            VärviMärkija cVärviMärkija = new VärviMärkija(bEsiletõst);
            cVärviMärkija.Värv = bEsiletõst ? element.m_nEsiletõst : element.m_KIRI.m_nKirjavärv;
            ToolStripDropDown drop = new ToolStripDropDown();
            // Zero margins and padding let the picker fill the dropdown exactly.
            drop.Margin = Padding.Empty;
            drop.Padding = Padding.Empty;
            ToolStripControlHost host = new ToolStripControlHost(cVärviMärkija);
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            drop.Items.Add(host);
            // Button bounds are relative to VormingRiba, so the dropdown opens just below the
            // clicked button.
            drop.Show(VormingRiba, new Point(Nupp.Bounds.Left, Nupp.Bounds.Bottom));
            cVärviMärkija.Focus();
            // Each pick sends the chosen value as an int request of the type chosen above.
            cVärviMärkija.VärvKlikkidaSündmus += delegate (int nVärv)
            {
                SaadaElement(bEsiletõst ? EVORMINDA.TÜÜP.ESILETÕST : EVORMINDA.TÜÜP.KIRJAVÄRV, nVärv);
            };
        }

        #endregion

        #region Administratiivne lõik. Ekraani vormistus jms tähtsusetu

        private ToolStripMenuItem LooMenüü(string strTekst, EventHandler sündmus)
        {
            // A null handler suits top-level menus that only open their own dropdowns.
            ToolStripMenuItem üksus = new ToolStripMenuItem(strTekst);
            if (sündmus != null)
                üksus.Click += sündmus;
            return üksus;
        }

        private ToolStripButton LooNupp(string strTekst, string strVihje, FontStyle stiil, EventHandler sündmus)
        {
            // Text-only button whose font shows the style it toggles, for example bold B.
            ToolStripButton nupp = new ToolStripButton(strTekst);
            nupp.DisplayStyle = ToolStripItemDisplayStyle.Text;
            nupp.Font = new Font(SystemFonts.MenuFont, stiil);
            nupp.ToolTipText = strVihje;
            nupp.Click += sündmus;
            return nupp;
        }

        /// <summary>
        /// Controls added later sit further back and are docked first. The menu strip, added after
        /// the toolbar, docks first and stays above it, and the status strip docks at the bottom.
        /// </summary>
        private void InitializeComponent()
        {
            this.Menüüriba = new MenuStrip();
            this.VormingRiba = new ToolStrip();
            this.Olekuriba = new StatusStrip();

            // Menüüd
            this.FailMenüü = LooMenüü("File", null);
            this.FailMenüü.DropDownItems.AddRange(new ToolStripItem[] {
                LooMenüü("New", UusMenüü_Click),
                new ToolStripSeparator(),
                LooMenüü("Exit", delegate { this.Close(); })});

            this.RedigeeriMenüü = LooMenüü("Edit", null);
            this.LõikaMenüü = LooMenüü("Cut", delegate { m_cDokÜmbris.LõikelaudLõika(); });
            this.LõikaMenüü.ShortcutKeys = Keys.Control | Keys.X;
            this.KopeeriMenüü = LooMenüü("Copy", delegate { m_cDokÜmbris.LõikelaudKopeeri(); });
            this.KopeeriMenüü.ShortcutKeys = Keys.Control | Keys.C;
            this.KleebiMenüü = LooMenüü("Paste", delegate { m_cDokÜmbris.KleebiLõikelauast(); });
            this.KleebiMenüü.ShortcutKeys = Keys.Control | Keys.V;
            this.KustutaMenüü = LooMenüü("Delete", delegate { m_cDokÜmbris.Kustuta(); });
            this.RedigeeriMenüü.DropDownItems.AddRange(new ToolStripItem[] {
                this.LõikaMenüü, this.KopeeriMenüü, this.KleebiMenüü, this.KustutaMenüü});

            this.VaadeMenüü = LooMenüü("View", null);
            this.KüljendivaadeMenüü = LooMenüü("Page layout", delegate { m_cDokÜmbris.MuudaVaade(VAADE.KÜLJENDIVAADE); });
            this.MustandMenüü = LooMenüü("Draft", delegate { m_cDokÜmbris.MuudaVaade(VAADE.MUSTAND); });
            this.CmMenüü = LooMenüü("Centimeters", delegate { m_cDokÜmbris.MuudaMõõtühik(MÕÕT.MÕÕTÜHIK.CM); });
            this.MmMenüü = LooMenüü("Millimeters", delegate { m_cDokÜmbris.MuudaMõõtühik(MÕÕT.MÕÕTÜHIK.MM); });
            this.PunktMenüü = LooMenüü("Points", delegate { m_cDokÜmbris.MuudaMõõtühik(MÕÕT.MÕÕTÜHIK.PUNKT); });
            this.TollMenüü = LooMenüü("Inches", delegate { m_cDokÜmbris.MuudaMõõtühik(MÕÕT.MÕÕTÜHIK.TOLL); });
            this.VaadeMenüü.DropDownItems.AddRange(new ToolStripItem[] {
                this.KüljendivaadeMenüü, this.MustandMenüü,
                new ToolStripSeparator(),
                this.CmMenüü, this.MmMenüü, this.PunktMenüü, this.TollMenüü,
                new ToolStripSeparator(),
                LooMenüü("Zoom...", delegate { m_cDokÜmbris.VaadeSuumi(); })});

            this.LisaMenüü = LooMenüü("Insert", null);
            this.LisaMenüü.DropDownItems.AddRange(new ToolStripItem[] {
                LooMenüü("Picture...", delegate { m_cDokÜmbris.LisaPilt(); }),
                LooMenüü("Text box", delegate { m_cDokÜmbris.LisaTekstiboks(); }),
                LooMenüü("Formula", delegate { m_cDokÜmbris.LisaValem(); }),
                LooMenüü("Chart...", delegate { m_cDokÜmbris.LisaDiagramm(); })});

            this.VormingMenüü = LooMenüü("Format", null);
            this.VormingPiltMenüü = LooMenüü("Picture...", delegate { m_cDokÜmbris.VormindaPilt(); });
            this.VormingDiagrammMenüü = LooMenüü("Chart...", delegate { m_cDokÜmbris.VormindaDiagramm(); });
            this.VormingObjektMenüü = LooMenüü("Object...", delegate { m_cDokÜmbris.VormindaObjekt(); });
            this.VormingMenüü.DropDownItems.AddRange(new ToolStripItem[] {
                LooMenüü("Font...", delegate { m_cDokÜmbris.VormindaKiri(); }),
                LooMenüü("Paragraph...", delegate { m_cDokÜmbris.VormindaParagraaf(); }),
                LooMenüü("Numbering...", delegate { m_cDokÜmbris.VormindaLoendNumber(); }),
                new ToolStripSeparator(),
                this.VormingPiltMenüü, this.VormingDiagrammMenüü, this.VormingObjektMenüü});

            this.AbiMenüü = LooMenüü("Help", null);
            this.AbiMenüü.DropDownItems.Add(LooMenüü("About...", delegate { new MidagiDlg().ShowDialog(this); }));

            this.Menüüriba.Items.AddRange(new ToolStripItem[] {
                this.FailMenüü, this.RedigeeriMenüü, this.VaadeMenüü,
                this.LisaMenüü, this.VormingMenüü, this.AbiMenüü});

            // Vormingu tööriistariba
            this.KirjatüüpLiit = new ToolStripComboBox();
            this.KirjatüüpLiit.Size = new Size(160, 23);
            this.KirjatüüpLiit.ToolTipText = "Font";
            this.KirjatüüpLiit.SelectedIndexChanged += new EventHandler(this.KirjatüüpLiit_SelectedIndexChanged);
            this.KirjatüüpLiit.KeyDown += new KeyEventHandler(this.KirjatüüpLiit_KeyDown);
            this.KirjasuurusLiit = new ToolStripComboBox();
            this.KirjasuurusLiit.Items.AddRange(new object[] {
                "8", "9", "10", "11", "12", "14", "16", "18", "20", "22", "24", "26", "28", "36", "48", "72"});
            this.KirjasuurusLiit.Size = new Size(50, 23);
            this.KirjasuurusLiit.ToolTipText = "Size";
            this.KirjasuurusLiit.SelectedIndexChanged += new EventHandler(this.KirjasuurusLiit_SelectedIndexChanged);
            this.KirjasuurusLiit.KeyDown += new KeyEventHandler(this.KirjasuurusLiit_KeyDown);
            // Lülitid küsivad vastupidist sellele, mis on näha
            this.PaksNupp = LooNupp("B", "Bold", FontStyle.Bold, delegate { SaadaElement(EVORMINDA.TÜÜP.PAKS, !PaksNupp.Checked); });
            this.KaldkiriNupp = LooNupp("I", "Italic", FontStyle.Italic, delegate { SaadaElement(EVORMINDA.TÜÜP.KALDKIRI, !KaldkiriNupp.Checked); });
            this.AllaJoonitudNupp = LooNupp("U", "Underline", FontStyle.Underline, delegate { SaadaElement(EVORMINDA.TÜÜP.ALLAJOONITUD, !AllaJoonitudNupp.Checked); });
            this.LäbiJoonitudNupp = LooNupp("S", "Strikeout", FontStyle.Strikeout, delegate { SaadaElement(EVORMINDA.TÜÜP.LÄBIJOONITUD, !LäbiJoonitudNupp.Checked); });
            this.ÜlaindeksNupp = LooNupp("x²", "Superscript", FontStyle.Regular, delegate { SaadaElement(EVORMINDA.TÜÜP.ÜLAINDEKS, !ÜlaindeksNupp.Checked); });
            this.AlaindeksNupp = LooNupp("x₂", "Subscript", FontStyle.Regular, delegate { SaadaElement(EVORMINDA.TÜÜP.ALAINDEKS, !AlaindeksNupp.Checked); });
            this.JoondusVasakNupp = LooNupp("Left", "Align left", FontStyle.Regular, delegate { SaadaParagraaf(PVORMINDA.TÜÜP.JOONDUS, PARLÕIK.JOONDUS.VASAKUL); });
            this.JoondusKeskelNupp = LooNupp("Center", "Center", FontStyle.Regular, delegate { SaadaParagraaf(PVORMINDA.TÜÜP.JOONDUS, PARLÕIK.JOONDUS.KESKEL); });
            this.JoondusParemalNupp = LooNupp("Right", "Align right", FontStyle.Regular, delegate { SaadaParagraaf(PVORMINDA.TÜÜP.JOONDUS, PARLÕIK.JOONDUS.PAREMAL); });
            this.JoondusRööbitiNupp = LooNupp("Justify", "Justify", FontStyle.Regular, delegate { SaadaParagraaf(PVORMINDA.TÜÜP.JOONDUS, PARLÕIK.JOONDUS.RÖÖBITI); });
            this.TäppNupp = LooNupp("•", "Bullets", FontStyle.Regular, delegate { SaadaParagraaf(PVORMINDA.TÜÜP.LOENDTÜÜP, TäppNupp.Checked ? PARLOEND.TÜÜP.POLE : PARLOEND.TÜÜP.TÄPP); });
            this.NumberNupp = LooNupp("1.", "Numbering", FontStyle.Regular, delegate { SaadaParagraaf(PVORMINDA.TÜÜP.LOENDTÜÜP, NumberNupp.Checked ? PARLOEND.TÜÜP.POLE : PARLOEND.TÜÜP.NUMBER); });
            this.ReavaheLiit = new ToolStripComboBox();
            this.ReavaheLiit.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ReavaheLiit.Items.AddRange(new object[] { "1.0", "1.5", "2.0", "Multiple" });
            this.ReavaheLiit.Size = new Size(75, 23);
            this.ReavaheLiit.ToolTipText = "Line spacing";
            this.ReavaheLiit.SelectedIndexChanged += new EventHandler(this.ReavaheLiit_SelectedIndexChanged);
            this.EsiletõstNupp = LooNupp("Highlight", "Highlight", FontStyle.Regular, VärviNupp_Click);
            this.KirjavärvNupp = LooNupp("A", "Font color", FontStyle.Bold, VärviNupp_Click);
            this.VormingRiba.Items.AddRange(new ToolStripItem[] {
                this.KirjatüüpLiit, this.KirjasuurusLiit,
                new ToolStripSeparator(),
                this.PaksNupp, this.KaldkiriNupp, this.AllaJoonitudNupp, this.LäbiJoonitudNupp,
                new ToolStripSeparator(),
                this.AlaindeksNupp, this.ÜlaindeksNupp,
                new ToolStripSeparator(),
                this.JoondusVasakNupp, this.JoondusKeskelNupp, this.JoondusParemalNupp, this.JoondusRööbitiNupp,
                new ToolStripSeparator(),
                this.TäppNupp, this.NumberNupp, this.ReavaheLiit,
                new ToolStripSeparator(),
                this.EsiletõstNupp, this.KirjavärvNupp});

            // Olekuriba
            this.LehekülgSilt = new ToolStripStatusLabel();
            this.RidaSilt = new ToolStripStatusLabel();
            this.VeergSilt = new ToolStripStatusLabel();
            this.SuumSilt = new ToolStripStatusLabel();
            this.Olekuriba.Items.AddRange(new ToolStripItem[] {
                this.LehekülgSilt, this.RidaSilt, this.VeergSilt, this.SuumSilt});

            // RaamAken
            this.ClientSize = new Size(1000, 700);
            this.Controls.Add(this.VormingRiba);
            this.Controls.Add(this.Menüüriba);
            this.Controls.Add(this.Olekuriba);
            this.MainMenuStrip = this.Menüüriba;
            this.Name = "RaamAken";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "PDF Builder";
        }

        /// <summary>
        /// These fields are all created in InitializeComponent. VormingRiba is public and is also
        /// the owner the colour dropdown is shown against.
        /// </summary>
        private MenuStrip Menüüriba;
        public ToolStrip VormingRiba;
        private StatusStrip Olekuriba;
        private ToolStripMenuItem FailMenüü;
        private ToolStripMenuItem RedigeeriMenüü;
        private ToolStripMenuItem LõikaMenüü;
        private ToolStripMenuItem KopeeriMenüü;
        private ToolStripMenuItem KleebiMenüü;
        private ToolStripMenuItem KustutaMenüü;
        private ToolStripMenuItem VaadeMenüü;
        private ToolStripMenuItem KüljendivaadeMenüü;
        private ToolStripMenuItem MustandMenüü;
        private ToolStripMenuItem CmMenüü;
        private ToolStripMenuItem MmMenüü;
        private ToolStripMenuItem PunktMenüü;
        private ToolStripMenuItem TollMenüü;
        private ToolStripMenuItem LisaMenüü;
        private ToolStripMenuItem VormingMenüü;
        private ToolStripMenuItem VormingPiltMenüü;
        private ToolStripMenuItem VormingDiagrammMenüü;
        private ToolStripMenuItem VormingObjektMenüü;
        private ToolStripMenuItem AbiMenüü;
        private ToolStripComboBox KirjatüüpLiit;
        private ToolStripComboBox KirjasuurusLiit;
        private ToolStripButton PaksNupp;
        private ToolStripButton KaldkiriNupp;
        private ToolStripButton AllaJoonitudNupp;
        private ToolStripButton LäbiJoonitudNupp;
        private ToolStripButton AlaindeksNupp;
        private ToolStripButton ÜlaindeksNupp;
        private ToolStripButton JoondusVasakNupp;
        private ToolStripButton JoondusKeskelNupp;
        private ToolStripButton JoondusParemalNupp;
        private ToolStripButton JoondusRööbitiNupp;
        private ToolStripButton TäppNupp;
        private ToolStripButton NumberNupp;
        private ToolStripComboBox ReavaheLiit;
        private ToolStripButton EsiletõstNupp;
        private ToolStripButton KirjavärvNupp;
        private ToolStripStatusLabel LehekülgSilt;
        private ToolStripStatusLabel RidaSilt;
        private ToolStripStatusLabel VeergSilt;
        private ToolStripStatusLabel SuumSilt;

        #endregion
    }
}
