/*
 * This form is a floating toolbar that edits the font of the selected formula element and inserts
 * math structures into the formula box held in m_cBoks. Each formatting control builds an
 * EVORMINDA holding a type tag and a boxed value, then passes it to m_cBoks.VormindaElement. The
 * insert buttons call the matching Lisa method on m_cBoks and then give focus back to it.
 * VärskendaRiba copies an element's font state back into the controls. m_cBoks must be assigned
 * before any handler runs, because every handler dereferences it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PDF_Builder.element;
using PDF_Builder.juhtija;

namespace PDF_Builder.valem
{
  public partial class ValemRaam : Form
  {
    #region Rakendus

    private IContainer components = null;
    private ToolStrip Tööriistariba;
    private ToolStripComboBox KirjatüüpLiit;
    private ToolStripComboBox KirjasuurusLiit;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripButton PaksNupp;
    private ToolStripButton KaldkiriNupp;
    private ToolStripButton AllaJoonitudNupp;
    private ToolStripButton LäbiJoonitudNupp;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripButton KirjavärvNupp;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripButton KorrutaNupp;
    private ToolStripButton JagaNupp;
    private ToolStripButton LiidaNupp;
    private ToolStripButton LahutaNupp;
    private ToolStripButton VõrdubNupp;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripButton MurdNupp;
    private ToolStripButton AsteNupp;
    private ToolStripButton JuurNupp;
    private ToolStripButton RuutjuurNupp;
    private ToolStripButton SulgNupp;

    public ValemRaam()
    {
      // InitializeComponent must run first, because it creates KirjatüüpLiit, which the loop below
      // fills.
      InitializeComponent();

      //Lisa font combobox'i fondid süsteemist
      foreach (FontFamily family in FontFamily.Families)
        KirjatüüpLiit.Items.Add(family.Name);
    }

    /// <summary>
    /// Cancelling the close and hiding the window keeps this instance and its m_cBoks link alive,
    /// so the owner can call Show on it again.
    /// </summary>
    private void ValemRaam_FormClosing(object sender, FormClosingEventArgs e)
    {
      Hide();
      e.Cancel = true;
    }

    /// <summary>
    /// Font family, size and the four style flags are synced here, but colour is not. element must
    /// be non-null. Setting Text to the text of a list item can select that item and raise
    /// SelectedIndexChanged.
    /// </summary>
    public void VärskendaRiba(VELEMENT element)
    {
      VKIRI kiri = element.m_KIRI;
      KirjatüüpLiit.Text = kiri.m_strKirjatüüp;
      KirjasuurusLiit.Text = kiri.m_nSuurus.ToString();
      PaksNupp.Checked = kiri.m_bPaks;
      KaldkiriNupp.Checked = kiri.m_bKaldkiri;
      AllaJoonitudNupp.Checked = kiri.m_bAllaJoonitud;
      LäbiJoonitudNupp.Checked = kiri.m_bLäbiJoonitud;
    }
    #endregion

    public ValemiBoks m_cBoks;

    /// <summary>
    /// Only Enter applies the typed font name. Any exception, whether from the font check or from
    /// VormindaElement, is swallowed. The key press is suppressed whether or not the name was
    /// valid.
    /// </summary>
    private void KirjatüüpLiit_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode==Keys.Enter)
      {
        String strKirjatüüp = KirjatüüpLiit.Text;

        try
        {
          // The FontFamily is built only so that an unknown name throws, which skips the
          // formatting call. The object itself is freed at once.
          new FontFamily(strKirjatüüp).Dispose();

          EVORMINDA vo = new EVORMINDA();
          vo.m_TÜÜP = EVORMINDA.TÜÜP.KIRJATÜÜP;
          vo.m_oVäärtus = strKirjatüüp;

          m_cBoks.VormindaElement(vo);
        }
        catch { }

        e.SuppressKeyPress = true;
      }
    }

    private void KirjatüüpLiit_SelectedIndexChanged(object sender, EventArgs e)
    {
      // The Focused check limits this to picks the user makes, so a change of Text made by
      // VärskendaRiba does not send a format request back.
      if (KirjatüüpLiit.Focused)
      {
        String strKirjatüüp = KirjatüüpLiit.Text;

        EVORMINDA vo = new EVORMINDA();
        vo.m_TÜÜP = EVORMINDA.TÜÜP.KIRJATÜÜP;
        vo.m_oVäärtus = strKirjatüüp;
        m_cBoks.VormindaElement(vo);
      }
    }

    /// <summary>
    /// Typed sizes must parse as an int in 1..1024. For example, "14" sends a boxed 14, while "0",
    /// "2000" or "abc" return early. An early return skips SuppressKeyPress, so that Enter press is
    /// not suppressed.
    /// </summary>
    private void KirjasuurusLiit_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode==Keys.Enter)
      {
        String strKirjasuurus = KirjasuurusLiit.Text;
        int nKirjasuurus = 0;
        try
        {
          nKirjasuurus = int.Parse(strKirjasuurus);
          if (nKirjasuurus<1 || nKirjasuurus>1024)
          {
            return;
          }
        }
        catch
        {
          return;
        }
        EVORMINDA vo = new EVORMINDA();
        vo.m_TÜÜP = EVORMINDA.TÜÜP.KIRJASUURUS;
        vo.m_oVäärtus = nKirjasuurus;
        m_cBoks.VormindaElement(vo);

        e.SuppressKeyPress = true;
      }
    }

    private void KirjasuurusLiit_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (KirjasuurusLiit.Focused)
      {
        int nKirjasuurus = int.Parse(KirjasuurusLiit.Text);

        EVORMINDA vo = new EVORMINDA();
        vo.m_TÜÜP = EVORMINDA.TÜÜP.KIRJASUURUS;
        vo.m_oVäärtus = nKirjasuurus;
        m_cBoks.VormindaElement(vo);
      }
    }

    /// <summary>
    /// CheckOnClick is not set, so a click does not toggle Checked. The request carries the inverse
    /// of the state last set by VärskendaRiba: Checked false sends true. The next three handlers
    /// work the same way.
    /// </summary>
    private void PaksNupp_Click(object sender, EventArgs e)
    {
      bool bPaks = !(sender as ToolStripButton).Checked;

      EVORMINDA vo = new EVORMINDA();
      vo.m_TÜÜP = EVORMINDA.TÜÜP.PAKS;
      vo.m_oVäärtus = bPaks;
      m_cBoks.VormindaElement(vo);
    }

    private void KaldkiriNupp_Click(object sender, EventArgs e)
    {
      bool bKaldkiri = !(sender as ToolStripButton).Checked;

      EVORMINDA vo = new EVORMINDA();
      vo.m_TÜÜP = EVORMINDA.TÜÜP.KALDKIRI;
      vo.m_oVäärtus = bKaldkiri;
      m_cBoks.VormindaElement(vo);
    }

    private void AllaJoonitudNupp_Click(object sender, EventArgs e)
    {
      bool bAllaJoonitud = !(sender as ToolStripButton).Checked;

      EVORMINDA vo = new EVORMINDA();
      vo.m_TÜÜP = EVORMINDA.TÜÜP.ALLAJOONITUD;
      vo.m_oVäärtus = bAllaJoonitud;
      m_cBoks.VormindaElement(vo);
    }

    private void LäbiJoonitudNupp_Click(object sender, EventArgs e)
    {
      bool bLäbiJoonitud = !(sender as ToolStripButton).Checked;

      EVORMINDA vo = new EVORMINDA();
      vo.m_TÜÜP = EVORMINDA.TÜÜP.LÄBIJOONITUD;
      vo.m_oVäärtus = bLäbiJoonitud;
      m_cBoks.VormindaElement(vo);
    }

    /// <summary>
    /// Each click builds a new picker and drop-down. The picker starts at the selected element's
    /// colour, so TooValitudElement must return non-null. The drop-down is shown in toolbar
    /// coordinates, just under the button's bounds.
    /// </summary>
    private void KirjavärvNupp_Click(object sender, EventArgs e)
    {
      VELEMENT element = m_cBoks.TooValitudElement();
      ToolStripButton nupp = sender as ToolStripButton;

      VärviMärkija märkija = new VärviMärkija(false);
      märkija.Värv = element.m_KIRI.m_nKirjavärv;

      ToolStripDropDown dropdown = new ToolStripDropDown();
      dropdown.Margin = Padding.Empty;
      dropdown.Padding = Padding.Empty;

      ToolStripControlHost host = new ToolStripControlHost(märkija);
      host.Margin = Padding.Empty;
      host.Padding = Padding.Empty;

      dropdown.Items.Add(host);
      dropdown.Show(Tööriistariba, new Point(nupp.Bounds.Left, nupp.Bounds.Bottom));

      märkija.Focus();
      märkija.VärvKlikkidaSündmus += KirjavärvMärkija_VärvKlikkidaSündmus;
    }

    /// <summary>
    /// The picked colour is passed through unchanged as a boxed int under the KIRJAVÄRV tag.
    /// </summary>
    private void KirjavärvMärkija_VärvKlikkidaSündmus(int nVärv)
    {
      EVORMINDA vo = new EVORMINDA();
      vo.m_TÜÜP = EVORMINDA.TÜÜP.KIRJAVÄRV;
      vo.m_oVäärtus = nVärv;
      m_cBoks.VormindaElement(vo);
    }

    #region Märkide nupud
    /// <summary>
    /// Every insert button moves focus back to m_cBoks, so typing carries on in the formula rather
    /// than on the toolbar.
    /// </summary>
    private void KorrutaNupp_Click(object sender, EventArgs e)
    {
      m_cBoks.LisaMärk('*');
      m_cBoks.Focus();
    }

    private void JagaNupp_Click(object sender, EventArgs e)
    {
      m_cBoks.LisaMärk('/');
      m_cBoks.Focus();
    }

    private void LiidaNupp_Click(object sender, EventArgs e)
    {
      m_cBoks.LisaMärk('+');
      m_cBoks.Focus();
    }

    private void LahutaNupp_Click(object sender, EventArgs e)
    {
      m_cBoks.LisaMärk('-');
      m_cBoks.Focus();
    }

    private void VõrdubNupp_Click(object sender, EventArgs e)
    {
      m_cBoks.LisaMärk('=');
      m_cBoks.Focus();
    }

    private void MurdNupp_Click(object sender, EventArgs e)
    {
      m_cBoks.LisaMurd();
      m_cBoks.Focus();
    }

    private void AsteNupp_Click(object sender, EventArgs e)
    {
      m_cBoks.LisaAste();
      m_cBoks.Focus();
    }

    private void JuurNupp_Click(object sender, EventArgs e)
    {
      m_cBoks.LisaJuur();
      m_cBoks.Focus();
    }

    private void RuutjuurNupp_Click(object sender, EventArgs e)
    {
      m_cBoks.LisaRuutjuur();
      m_cBoks.Focus();
    }

    private void SulgNupp_Click(object sender, EventArgs e)
    {
      // This button always inserts a round bracket.
      m_cBoks.LisaSulg(VelSULG.SÄTE.ÜMAR);
      m_cBoks.Focus();
    }
    #endregion

    /// <summary>
    /// Activating the form on mouse entry makes the window active as soon as the pointer is over
    /// it, before any toolbar item is clicked.
    /// </summary>
    private void ValemRaam_MouseEnter(object sender, EventArgs e)
    {
      Activate();
    }
  }
}
