/*
 * Turns toolbar input into formatting requests for the selected text element, and mirrors that
 * element's current formatting back onto the controls. Each handler builds one request with a kind
 * and a value and passes it to the shared m_cÜmbris. Character settings go as an EVORMINDA to
 * VormindaElement, and alignment goes as a PVORMINDA to VormindaParagraaf. VärskendaRiba works the
 * other way, copying font, size, toggles and alignment from a BELEMENT into the controls.
 */
using iTextSharp.text.pdf;
using PDF_Builder.element;
using PDF_Builder.juhtija;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDF_Builder.tekstiboks
{
    public partial class TekstiboksRaam : Form
    {
        /// <summary>
        /// Every handler uses this field directly, and the colour pickers also get the selected
        /// element from it, so it must be assigned before the window takes any input.
        /// </summary>
        public TekstiboksÜmbris m_cÜmbris;

        public TekstiboksRaam()
        {
            // Font names are added after the designer build, so the list holds the families
            // installed on this machine. These are the names the FontFamily check in
            // KirjatüüpLiit_KeyDown accepts.
            InitializeComponent();

            foreach (FontFamily cFontFamily in FontFamily.Families)
                KirjatüüpLiit.Items.Add(cFontFamily.Name);
        }

        private void TekstiboksRaam_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close and hiding instead keeps this instance alive, with its filled
            // font list and m_cÜmbris, so it can simply be shown again.
            this.Hide();
            e.Cancel = true;
        }

        // Värskendamis meetod
        public void VärskendaRiba(BELEMENT element)
        {
            // Character settings come from m_KIRI and alignment from the paragraph reached through
            // m_RIDA, so both must be set on the element.
            BKIRI kiri = element.m_KIRI;
            BPARAGRAAF parlõik = element.m_RIDA.m_PARAGRAAF;
            // Setting Text can select a matching item and raise SelectedIndexChanged; the Focused
            // checks in those handlers keep this refresh from sending the value back as a new
            // request.
            KirjatüüpLiit.Text = kiri.m_strKirjatüüp;
            // A size outside the preset list, for example 13, still shows as text with no item
            // selected.
            KirjasuurusLiit.Text = kiri.m_nSuurus.ToString();
            PaksNupp.Checked = kiri.m_bPaks;
            KaldkiriNupp.Checked = kiri.m_bKaldkiri;
            AllaJoonitudNupp.Checked = kiri.m_bAllakriipsutatud;
            LäbiJoonitudNupp.Checked = kiri.m_bLäbikriipsutatud;
            AlaindeksNupp.Checked = kiri.m_bAlaindeks;
            ÜlaindeksNupp.Checked = kiri.m_bÜlaindeks;
            // Each alignment button is compared against one value, so at most one is checked, and
            // any other m_Joondus value leaves all four unchecked.
            JoondusVasakNupp.Checked = (parlõik.m_Joondus == BPARAGRAAF.HoriJoondus.VASAK);
            JoondusKeskelNupp.Checked = (parlõik.m_Joondus == BPARAGRAAF.HoriJoondus.KESK);
            JoondusParemalNupp.Checked = (parlõik.m_Joondus == BPARAGRAAF.HoriJoondus.PAREM);
            JoondusRööbitiNupp.Checked = (parlõik.m_Joondus == BPARAGRAAF.HoriJoondus.RÖÖP);
        }

        // Tööriistariba alamosa sündmused

        private void KirjatüüpLiit_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter commits typed text, while picking from the list goes through
            // KirjatüüpLiit_SelectedIndexChanged.
            if (e.KeyCode == Keys.Return)
            {
                String strKirjatüüp = KirjatüüpLiit.Text;
                try
                {
                    // The FontFamily constructor throws for a name that is not installed, so an
                    // unknown font sends nothing; the empty catch also swallows anything
                    // VormindaElement throws.
                    FontFamily oKirjatüüp = new FontFamily(strKirjatüüp);    // Kontroll
                    oKirjatüüp.Dispose();
                    EVORMINDA vormindus = new EVORMINDA();
                    vormindus.m_TÜÜP = EVORMINDA.TÜÜP.KIRJATÜÜP;
                    vormindus.m_oVäärtus = strKirjatüüp;
                    m_cÜmbris.VormindaElement(vormindus);
                }
                catch
                {
                }
                // Enter is suppressed whether or not the font was accepted.
                e.SuppressKeyPress = true;
            }
        }

        private void KirjatüüpLiit_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a user's own selection counts; Text changes made while the box lacks focus are
            // ignored.
            if (KirjatüüpLiit.Focused)
            {
                String strKirjatüüp = KirjatüüpLiit.Text;
                EVORMINDA vormindus = new EVORMINDA();
                vormindus.m_TÜÜP = EVORMINDA.TÜÜP.KIRJATÜÜP;
                vormindus.m_oVäärtus = strKirjatüüp;
                m_cÜmbris.VormindaElement(vormindus);
            }
        }

        private void KirjasuurusLiit_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                String strSuurus = KirjasuurusLiit.Text;
                // Kontroll
                int nSuurus = 0;
                try
                {
                    // Accepted sizes are 1 to 1024 inclusive: "12" is sent as 12, while "0",
                    // "2000" or "abc" return early, and then the Enter key press is not
                    // suppressed.
                    nSuurus = int.Parse(strSuurus);
                    if (nSuurus < 1 || nSuurus > 1024)
                        return;
                }
                catch
                {
                    return;
                }
                // Teade
                EVORMINDA vormindus = new EVORMINDA();
                vormindus.m_TÜÜP = EVORMINDA.TÜÜP.KIRJASUURUS;
                vormindus.m_oVäärtus = nSuurus;
                m_cÜmbris.VormindaElement(vormindus);
                e.SuppressKeyPress = true;
            }
        }

        private void KirjasuurusLiit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (KirjasuurusLiit.Focused)
            {
                String strSuurus = KirjasuurusLiit.Text;
                // Preset items are whole numbers from 8 to 72, so a list pick parses without the
                // range check used for typed input.
                int nSuurus = int.Parse(strSuurus);
                EVORMINDA vormindus = new EVORMINDA();
                vormindus.m_TÜÜP = EVORMINDA.TÜÜP.KIRJASUURUS;
                vormindus.m_oVäärtus = nSuurus;
                m_cÜmbris.VormindaElement(vormindus);
            }
        }

        private void PaksNupp_Click(object sender, EventArgs e)
        {
            ToolStripButton b = sender as ToolStripButton;
            // No CheckOnClick is set, so Checked changes only through VärskendaRiba. The request
            // asks for the opposite of what is shown: a checked bold button sends false.
            Boolean bVäärtus = !b.Checked;
            EVORMINDA vormindus = new EVORMINDA();
            vormindus.m_TÜÜP = EVORMINDA.TÜÜP.PAKS;
            vormindus.m_oVäärtus = bVäärtus;
            m_cÜmbris.VormindaElement(vormindus);
        }

        private void KaldkiriNupp_Click(object sender, EventArgs e)
        {
            ToolStripButton b = sender as ToolStripButton;
            // Same inverse-of-shown rule as PaksNupp_Click.
            Boolean bVäärtus = !b.Checked;
            EVORMINDA vormindus = new EVORMINDA();
            vormindus.m_TÜÜP = EVORMINDA.TÜÜP.KALDKIRI;
            vormindus.m_oVäärtus = bVäärtus;
            m_cÜmbris.VormindaElement(vormindus);
        }

        private void AllaJoonitudNupp_Click(object sender, EventArgs e)
        {
            ToolStripButton b = sender as ToolStripButton;
            Boolean bVäärtus = !b.Checked;
            EVORMINDA vormindus = new EVORMINDA();
            vormindus.m_TÜÜP = EVORMINDA.TÜÜP.ALLAJOONITUD;
            vormindus.m_oVäärtus = bVäärtus;
            m_cÜmbris.VormindaElement(vormindus);
        }

        private void LäbiJoonitudNupp_Click(object sender, EventArgs e)
        {
            ToolStripButton b = sender as ToolStripButton;
            Boolean bVäärtus = !b.Checked;
            EVORMINDA vormindus = new EVORMINDA();
            vormindus.m_TÜÜP = EVORMINDA.TÜÜP.LÄBIJOONITUD;
            vormindus.m_oVäärtus = bVäärtus;
            m_cÜmbris.VormindaElement(vormindus);
        }

        private void JoondusVasakNupp_Click(object sender, EventArgs e)
        {
            // Alignment buttons send a fixed value rather than a toggle, so clicking the one
            // already checked sends it again.
            PVORMINDA vorminds = new PVORMINDA();
            vorminds.m_TÜÜP = PVORMINDA.TÜÜP.JOONDUS;
            vorminds.m_oVäärtus = PARLÕIK.JOONDUS.VASAKUL;
            m_cÜmbris.VormindaParagraaf(vorminds);
        }

        private void JoondusKeskelNupp_Click(object sender, EventArgs e)
        {
            PVORMINDA vorminds = new PVORMINDA();
            vorminds.m_TÜÜP = PVORMINDA.TÜÜP.JOONDUS;
            vorminds.m_oVäärtus = PARLÕIK.JOONDUS.KESKEL;
            m_cÜmbris.VormindaParagraaf(vorminds);
        }

        private void JoondusParemalNupp_Click(object sender, EventArgs e)
        {
            PVORMINDA vorminds = new PVORMINDA();
            vorminds.m_TÜÜP = PVORMINDA.TÜÜP.JOONDUS;
            vorminds.m_oVäärtus = PARLÕIK.JOONDUS.PAREMAL;
            m_cÜmbris.VormindaParagraaf(vorminds);
        }

        private void JoondusRööbitiNupp_Click(object sender, EventArgs e)
        {
            PVORMINDA vorminds = new PVORMINDA();
            vorminds.m_TÜÜP = PVORMINDA.TÜÜP.JOONDUS;
            vorminds.m_oVäärtus = PARLÕIK.JOONDUS.RÖÖBITI;
            m_cÜmbris.VormindaParagraaf(vorminds);
        }

        private void EsiletõstNupp_Click(object sender, EventArgs e)
        {
            // Küsime olemasoleva
            BELEMENT element = m_cÜmbris.TooValitudElement();
            // Kuvame märkjapaneeli
            ToolStripButton Nupp = sender as ToolStripButton;
            VärviMärkija cVärviMärkija = new VärviMärkija(true);
            // The picker starts at the element's current highlight; the element is read only for
            // this.
            cVärviMärkija.Värv = element.m_nEsiletõst;
            ToolStripDropDown drop = new ToolStripDropDown();
            drop.Margin = Padding.Empty;
            drop.Padding = Padding.Empty;
            ToolStripControlHost host = new ToolStripControlHost(cVärviMärkija);
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            drop.Items.Add(host);
            // Item Bounds are in Tööriistariba coordinates, so (Left, Bottom) opens the drop-down
            // just under the clicked button, and the zero margins and padding keep it flush with
            // the picker.
            drop.Show(Tööriistariba, new Point(Nupp.Bounds.Left, Nupp.Bounds.Bottom));
            cVärviMärkija.Focus();
            // Each click builds a new picker and drop-down, so this handler is attached once per
            // picker and receives only that picker's choice.
            cVärviMärkija.VärvKlikkidaSündmus += EsiletõstMärkija_VärvKlikkidaSündmus;
        }

        private void EsiletõstMärkija_VärvKlikkidaSündmus(Int32 nVärv)
        {
            EVORMINDA vormindus = new EVORMINDA();
            vormindus.m_TÜÜP = EVORMINDA.TÜÜP.ESILETÕST;
            // The Int32 colour from the picker is forwarded unchanged.
            vormindus.m_oVäärtus = nVärv;
            m_cÜmbris.VormindaElement(vormindus);
        }

        private void KirjavärvNupp_Click(object sender, EventArgs e)
        {
            // Küsime olemasoleva
            BELEMENT element = m_cÜmbris.TooValitudElement();
            // Kuvame märkjapaneeli
            ToolStripButton Nupp = sender as ToolStripButton;
            // Same drop-down as the highlight button, but built with false and seeded from the
            // font colour; its choice goes to KirjavärvMärkija_VärvKlikkidaSündmus.
            VärviMärkija cVärviMärkija = new VärviMärkija(false);
            cVärviMärkija.Värv = element.m_KIRI.m_nKirjavärv;
            ToolStripDropDown drop = new ToolStripDropDown();
            drop.Margin = Padding.Empty;
            drop.Padding = Padding.Empty;
            ToolStripControlHost host = new ToolStripControlHost(cVärviMärkija);
            host.Margin = Padding.Empty;
            host.Padding = Padding.Empty;
            drop.Items.Add(host);
            drop.Show(Tööriistariba, new Point(Nupp.Bounds.Left, Nupp.Bounds.Bottom));
            cVärviMärkija.Focus();
            cVärviMärkija.VärvKlikkidaSündmus += KirjavärvMärkija_VärvKlikkidaSündmus;
        }

        private void KirjavärvMärkija_VärvKlikkidaSündmus(Int32 nVärv)
        {
            EVORMINDA vormindus = new EVORMINDA();
            vormindus.m_TÜÜP = EVORMINDA.TÜÜP.KIRJAVÄRV;
            vormindus.m_oVäärtus = nVärv;
            m_cÜmbris.VormindaElement(vormindus);
        }

        private void AlaindeksNupp_Click(object sender, EventArgs e)
        {
            ToolStripButton b = sender as ToolStripButton;
            // Sends the inverse of the shown state, as the other toggles do.
            Boolean bVäärtus = !b.Checked;
            EVORMINDA vormindus = new EVORMINDA();
            vormindus.m_TÜÜP = EVORMINDA.TÜÜP.ALAINDEKS;
            vormindus.m_oVäärtus = bVäärtus;
            m_cÜmbris.VormindaElement(vormindus);
        }

        private void ÜlaindeksNupp_Click(object sender, EventArgs e)
        {
            ToolStripButton b = sender as ToolStripButton;
            // Sends the inverse of the shown state, as the other toggles do.
            Boolean bVäärtus = !b.Checked;
            EVORMINDA vormindus = new EVORMINDA();
            vormindus.m_TÜÜP = EVORMINDA.TÜÜP.ÜLAINDEKS;
            vormindus.m_oVäärtus = bVäärtus;
            m_cÜmbris.VormindaElement(vormindus);
        }

        private void TekstiboksRaam_MouseEnter(object sender, EventArgs e)
        {
            // Activating on hover brings this top-most tool window forward before a click. The
            // form's own MouseEnter is raised for its uncovered client area, not when the pointer
            // enters Tööriistariba itself.
            this.Activate();
        }
    }
}
