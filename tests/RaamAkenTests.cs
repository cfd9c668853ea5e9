/*
 * Tests the main window's menus, format toolbar and status bar, as a user would use them. Toolbar
 * buttons are found by their tooltip with Abi.Nupp and menu items by their text with Abi.Menüü. A
 * dialog is answered with Abi.Dialoogis before the click that opens it. Most tests type "ab" and
 * select it with Shift+Home, so that the command has something to act on. The results are then
 * read back from the elements' m_KIRI, the paragraph's m_LÕIK and m_LOEND, or the status bar
 * items.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PDF_Builder.dialoog;
using PDF_Builder.dokboks;
using PDF_Builder.element;
using Xunit;

namespace PDF_Builder.Tests
{
    // The main window's menus, format toolbar and status bar, driven as a user drives them.
    public class RaamAkenTests
    {
        [Fact]
        public void BoldOnASelectionSetsTheCharactersAndTheToolbarShowsIt()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            Abi.Kirjuta(dok, "ab");
            Abi.Klahv(dok, Keys.Home | Keys.Shift);
            // After typing "ab", Shift+Home selected both characters, so every ELMÄRK in the
            // paragraph must turn bold.
            ToolStripButton paks = (ToolStripButton)Abi.Nupp(raam, "Bold");
            paks.PerformClick();
            Assert.All(dok.m_arrLÕIK[0].m_arrELEMENT.OfType<ELMÄRK>(), m => Assert.True(m.m_KIRI.m_bPaks));
            Assert.True(paks.Checked);
            // A second click sends the opposite of what is shown
            paks.PerformClick();
            Assert.False(dok.m_arrLÕIK[0].m_arrELEMENT[0].m_KIRI.m_bPaks);
            raam.Dispose();
        }

        [Fact]
        public void FontNameAndSizeTypedInTheToolbarAreSentOnlyWhenValid()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            Abi.Kirjuta(dok, "ab");
            Abi.Klahv(dok, Keys.Home | Keys.Shift);
            ToolStripComboBox kiri = (ToolStripComboBox)Abi.Nupp(raam, "Font");
            kiri.Text = "DejaVu Sans";
            // A typed name is sent only on Enter. "No Such Font" is refused and leaves "DejaVu
            // Sans", so the test needs that font installed.
            Abi.Klahv(kiri.ComboBox, Keys.Return);
            Assert.Equal("DejaVu Sans", dok.m_arrLÕIK[0].m_arrELEMENT[0].m_KIRI.m_strKirjatüüp);
            kiri.Text = "No Such Font";
            Abi.Klahv(kiri.ComboBox, Keys.Return);
            Assert.Equal("DejaVu Sans", dok.m_arrLÕIK[0].m_arrELEMENT[0].m_KIRI.m_strKirjatüüp);
            ToolStripComboBox suurus = (ToolStripComboBox)Abi.Nupp(raam, "Size");
            suurus.Text = "20";
            Abi.Klahv(suurus.ComboBox, Keys.Return);
            Assert.Equal(20f, dok.m_arrLÕIK[0].m_arrELEMENT[0].m_KIRI.m_fKirjasuurus);
            // Out of range is refused
            suurus.Text = "2000";
            Abi.Klahv(suurus.ComboBox, Keys.Return);
            Assert.Equal(20f, dok.m_arrLÕIK[0].m_arrELEMENT[0].m_KIRI.m_fKirjasuurus);
            raam.Dispose();
        }

        [Fact]
        public void SizeAndStyleTypedIntoTheFontDialogAreAppliedAtOK()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            Abi.Kirjuta(dok, "ab");
            Abi.Klahv(dok, Keys.Home | Keys.Shift);
            Abi.Dialoogis<FontDlg>(dlg =>
            {
                // Values are typed into the combo boxes, not picked from their lists, and are
                // still applied at OK. Elements 0 and 1 are both in the selection.
                Abi.Leia(dlg, "SuurusLiitboks").Text = "26";
                Abi.Leia(dlg, "KirjalaadLiitboks").Text = "Bold";
                ((Button)Abi.Leia(dlg, "OKNupp")).PerformClick();
            });
            Abi.Menüü(raam, "Format", "Font...").PerformClick();
            Assert.Equal(26f, dok.m_arrLÕIK[0].m_arrELEMENT[0].m_KIRI.m_fKirjasuurus);
            Assert.True(dok.m_arrLÕIK[0].m_arrELEMENT[1].m_KIRI.m_bPaks);
            raam.Dispose();
        }

        [Fact]
        public void EnterInTheTabsBoxAddsTheTypedStopAndLeavesTheDialogOpen()
        {
            RaamAken raam = Abi.Ava();
            DialogResult pärastEnterit = DialogResult.Abort;
            Abi.Dialoogis<LõikDlg>(dlg =>
            {
                // Queued inside the outer answer, so it waits for the tab dialog that the
                // TabelduskohadNupp click opens from within the paragraph dialog.
                Abi.Dialoogis<TabelduskohadDlg>(tabDlg =>
                {
                    ComboBox kast = (ComboBox)Abi.Leia(tabDlg, "TabelduskohtLiitboks");
                    kast.Focus();
                    kast.Text = "3 cm";
                    // The key goes first through the dialog keys, then to the box
                    Message m = Message.Create(kast.Handle, 0x100, (System.IntPtr)Keys.Enter, System.IntPtr.Zero);
                    if (kast.PreProcessControlMessage(ref m) != PreProcessControlState.MessageProcessed)
                        Abi.Klahv(kast, Keys.Enter);
                    pärastEnterit = tabDlg.DialogResult;
                    ((Button)Abi.Leia(tabDlg, "OKNupp")).PerformClick();
                });
                ((Button)Abi.Leia(dlg, "TabelduskohadNupp")).PerformClick();
                ((Button)Abi.Leia(dlg, "OKNupp")).PerformClick();
            });
            Abi.Menüü(raam, "Format", "Paragraph...").PerformClick();
            // pärastEnterit starts as Abort, so the assert also fails if the inner handler never
            // ran. None shows that Enter did not close the dialog.
            Assert.Equal(DialogResult.None, pärastEnterit);
            Assert.Equal(new MÕÕT().TooPikselCM(3), raam.m_cDokÜmbris.m_arrLÕIK[0].m_arrTAB.Single().m_mVÄÄRTUS.m_nMõõt);
            raam.Dispose();
        }

        [Fact]
        public void FontColourPickedFromTheToolbarColoursTheSelectionAndFreesTheKeyboard()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            Abi.Kirjuta(dok, "ab");
            Abi.Klahv(dok, Keys.Home | Keys.Shift);
            Abi.Nupp(raam, "Font color").PerformClick();
            // Under Mono the shown drop-down holds the keyboard
            PropertyInfo piHõive = typeof(Application).GetProperty("KeyboardCapture", BindingFlags.NonPublic | BindingFlags.Static);
            // The drop-down is reached through Application's non-public static KeyboardCapture
            // property, which holds the shown drop-down.
            ToolStripDropDown drop = (ToolStripDropDown)piHõive.GetValue(null, null);
            Control märkija = ((ToolStripControlHost)drop.Items[0]).Control;
            // The red square: second column of the second row
            Abi.Hiir(märkija, "Up", 38, 62);
            Assert.Equal(ColorTranslator.ToWin32(Color.Red), dok.m_arrLÕIK[0].m_arrELEMENT[0].m_KIRI.m_nKirjavärv);
            Assert.True(drop.IsDisposed);
            Assert.Null(piHõive.GetValue(null, null));
            // Custom, then Cancel in the colour dialog, leaves the highlight as it was: none
            Abi.Nupp(raam, "Highlight").PerformClick();
            märkija = ((ToolStripControlHost)((ToolStripDropDown)piHõive.GetValue(null, null)).Items[0]).Control;
            System.EventHandler ootel = null;
            // Answers whichever modal form first becomes visible with Cancel, since the custom
            // colour dialog is not one of the program's own dialog types.
            ootel = delegate
            {
                Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                if (dlg != null)
                {
                    Application.Idle -= ootel;
                    dlg.DialogResult = DialogResult.Cancel;
                }
            };
            Application.Idle += ootel;
            Abi.Hiir(märkija, "Up", 50, 144);
            // After Cancel, m_nEsiletõst must keep the value it had before.
            Assert.Equal(0x0FFFFFFF, dok.m_arrLÕIK[0].m_arrELEMENT[0].m_nEsiletõst);
            raam.Dispose();
        }

        [Fact]
        public void AlignmentAndListButtonsFormatTheParagraph()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            Abi.Kirjuta(dok, "ab");
            // The button's Checked state follows the paragraph's alignment.
            Abi.Nupp(raam, "Center").PerformClick();
            Assert.Equal(PARLÕIK.JOONDUS.KESKEL, dok.m_arrLÕIK[0].m_LÕIK.m_JOONDUS);
            Assert.True(((ToolStripButton)Abi.Nupp(raam, "Center")).Checked);
            Abi.Nupp(raam, "Bullets").PerformClick();
            Assert.Equal(PARLOEND.TÜÜP.TÄPP, dok.m_arrLÕIK[0].m_LOEND.m_TÜÜP);
            // Numbering replaces the bullets, so the list type switches without first being
            // removed.
            Abi.Nupp(raam, "Numbering").PerformClick();
            Assert.Equal(PARLOEND.TÜÜP.NUMBER, dok.m_arrLÕIK[0].m_LOEND.m_TÜÜP);
            // Pressing the shown list type again removes the list
            Abi.Nupp(raam, "Numbering").PerformClick();
            Assert.Equal(PARLOEND.TÜÜP.POLE, dok.m_arrLÕIK[0].m_LOEND.m_TÜÜP);
            raam.Dispose();
        }

        [Fact]
        public void LineSpacingFromTheToolbarAndMultipleMeansThreeLines()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            Abi.Kirjuta(dok, "ab");
            ToolStripComboBox reavahe = (ToolStripComboBox)Abi.Nupp(raam, "Line spacing");
            reavahe.Focus();
            // Index 2 is double spacing and index 3 is multiple; the box is focused first, as a
            // user's choice would do.
            reavahe.SelectedIndex = 2;
            Assert.Equal(PARLÕIK.REAVAHE.KAKSIK, dok.m_arrLÕIK[0].m_LÕIK.m_REAVAHE);
            // For a line of 20, TooReavahe gives 20 under double spacing and 40 under multiple,
            // one extra line and two extra lines.
            Assert.Equal(20, dok.m_arrLÕIK[0].TooReavahe(20));
            reavahe.Focus();
            reavahe.SelectedIndex = 3;
            Assert.Equal(PARLÕIK.REAVAHE.MITMEKORDNE, dok.m_arrLÕIK[0].m_LÕIK.m_REAVAHE);
            // Three lines: two more below each line
            Assert.Equal(40, dok.m_arrLÕIK[0].TooReavahe(20));
            raam.Dispose();
        }

        [Fact]
        public void ViewAndUnitMenusSwitchTheDocument()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            ToolStripMenuItem mustand = (ToolStripMenuItem)Abi.Menüü(raam, "View", "Draft");
            mustand.PerformClick();
            Assert.Equal(VAADE.MUSTAND, dok.m_VAADE);
            Assert.True(mustand.Checked);
            ToolStripMenuItem toll = (ToolStripMenuItem)Abi.Menüü(raam, "View", "Inches");
            // The unit items act as a group: choosing Inches checks it and unchecks Centimeters.
            toll.PerformClick();
            Assert.Equal(MÕÕT.MÕÕTÜHIK.TOLL, dok.m_MÕÕTÜHIK);
            Assert.True(toll.Checked);
            Assert.False(((ToolStripMenuItem)Abi.Menüü(raam, "View", "Centimeters")).Checked);
            raam.Dispose();
        }

        [Fact]
        public void CutThenPasteMovesText()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            // Two Shift+Left presses from the end select "cd". Cut leaves "ab ", and the paste at
            // Home puts "cd" in front.
            Abi.Kirjuta(dok, "ab cd");
            Abi.Klahv(dok, Keys.Left | Keys.Shift);
            Abi.Klahv(dok, Keys.Left | Keys.Shift);
            Abi.Menüü(raam, "Edit", "Cut").PerformClick();
            Assert.Equal("ab \n", Abi.Tekst(dok));
            Abi.Klahv(dok, Keys.Home);
            Assert.True(Abi.Menüü(raam, "Edit", "Paste").Enabled);
            Abi.Menüü(raam, "Edit", "Paste").PerformClick();
            Assert.Equal("cdab \n", Abi.Tekst(dok));
            raam.Dispose();
        }

        [Fact]
        public void FormatPictureIsEnabledOnlyOnAPicture()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            Abi.Kirjuta(dok, "a");
            // With a character before the caret, Format > Picture is disabled. After the insert
            // the picture is selected, so it turns on, while Format > Object stays off.
            Assert.False(Abi.Menüü(raam, "Format", "Picture...").Enabled);
            Abi.LisaPilt(dok, new Bitmap(20, 10));
            Assert.IsType<ELPILT>(dok.TooValitudElement());
            Assert.True(Abi.Menüü(raam, "Format", "Picture...").Enabled);
            Assert.False(Abi.Menüü(raam, "Format", "Object...").Enabled);
            raam.Dispose();
        }

        [Fact]
        public void StatusBarShowsTheCaretLineAndColumn()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            Abi.Kirjuta(dok, "ab");
            Abi.Klahv(dok, Keys.Enter);
            Abi.Kirjuta(dok, "c");
            string strOlek = string.Join(" ", raam.Controls.OfType<StatusStrip>().Single().Items.Cast<ToolStripItem>().Select(i => i.Text));
            Assert.Equal("Page 1 Line 2 Column 2 100%", strOlek);
            raam.Dispose();
        }

        [Fact]
        public void FileNewEmptiesTheDocument()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            Abi.Kirjuta(dok, "ab");
            // File > New leaves one empty paragraph, shown as a lone "\n", and typing goes on into
            // it.
            Abi.Menüü(raam, "File", "New").PerformClick();
            Assert.Equal("\n", Abi.Tekst(dok));
            Abi.Kirjuta(dok, "c");
            Assert.Equal("c\n", Abi.Tekst(dok));
            raam.Dispose();
        }
    }
}
