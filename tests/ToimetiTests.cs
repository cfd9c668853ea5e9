/*
 * Drives the text box and formula editors over the page with menu clicks, toolbar buttons, keys
 * and mouse events, then clicks the page so the edit is written into the first paragraph's
 * elements, and asserts on that structure and its fonts. Each window test opens its own window,
 * edits, commits with a page click, checks, and disposes the window. The last four tests build
 * model objects directly after Programm.Valmista. They check drawing, conversion to an iTextSharp
 * font, and that text forms read back to the same structure.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PDF_Builder.dialoog;
using PDF_Builder.dokboks;
using PDF_Builder.element;
using PDF_Builder.tekstiboks;
using PDF_Builder.valem;
using Xunit;

namespace PDF_Builder.Tests
{
    // The text box and formula editors over the page, and the model's text forms
    public class ToimetiTests
    {
        [Fact]
        public void TextBoxTypedAndMadeBoldIsWrittenBackWhenThePageIsClicked()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            Abi.Menüü(raam, "Insert", "Text box").PerformClick();
            Assert.True(dok.m_cTekstiboks.Visible);
            // OwnerItem is the menu item holding the Formula entry, so the whole submenu is
            // expected disabled while the text box is open, not just the one entry.
            Assert.False(raam.VormingRiba.Enabled);
            Assert.False(Abi.Menüü(raam, "Insert", "Formula").OwnerItem.Enabled);
            Abi.Kirjuta(dok.m_cTekstiboks, "ab");
            // A click right of the line's last character puts the caret at the line's end
            Abi.Hiir(dok.m_cTekstiboks, "Down", 140, 10);
            // After typing "ab" the caret positions run from 0 to 2, so 2 is after 'b'.
            Assert.Equal(2, dok.m_cTekstiboks.m_nKursor);
            // Shift+Home extends the selection from position 2 back to 0, covering both
            // characters, so Bold applies to "ab".
            Abi.Klahv(dok.m_cTekstiboks, Keys.Home | Keys.Shift);
            Abi.RaamiNupp<TekstiboksRaam>("Bold").PerformClick();
            // The assertions after this read the committed model, not the editor, so the page
            // click has to come first.
            Abi.KlõpsLehel(dok);
            Assert.False(dok.m_cTekstiboks.Visible);
            Assert.True(raam.VormingRiba.Enabled);
            // Single also asserts that exactly one text box was added to the first paragraph.
            ELTEKSTIBOKS boks = dok.m_arrLÕIK[0].m_arrELEMENT.OfType<ELTEKSTIBOKS>().Single();
            BELMÄRK[] märgid = boks.m_arrPARAGRAAF[0].m_arrELEMENT.OfType<BELMÄRK>().ToArray();
            Assert.Equal("ab", new string(märgid.Select(m => m.m_sMärk).ToArray()));
            Assert.All(märgid, m => Assert.True(m.m_KIRI.m_bPaks));
            raam.Dispose();
        }

        [Fact]
        public void FormatObjectResizesATextBox()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            Abi.Menüü(raam, "Insert", "Text box").PerformClick();
            // The empty text box is closed first so that Ctrl+Home goes to the document and not to
            // the editor.
            Abi.KlõpsLehel(dok);
            Abi.Klahv(dok, Keys.Control | Keys.Home);
            Assert.True(Abi.Menüü(raam, "Format", "Object...").Enabled);
            // The handler is registered before the menu click because that click is what opens the
            // dialog. It sets 4 cm by 2 cm and presses OK.
            Abi.Dialoogis<ObjektDlg>(dlg =>
            {
                Abi.Leia(dlg, "LaiusBoks").Text = "4 cm";
                Abi.Leia(dlg, "KõrgusBoks").Text = "2 cm";
                ((Button)Abi.Leia(dlg, "OKNupp")).PerformClick();
            });
            Abi.Menüü(raam, "Format", "Object...").PerformClick();
            ELTEKSTIBOKS boks = dok.m_arrLÕIK[0].m_arrELEMENT.OfType<ELTEKSTIBOKS>().Single();
            // Expected pixels come from the same MÕÕT.TooPikselCM conversion rather than fixed
            // numbers, so the check follows whatever that conversion returns.
            Assert.Equal(new Size(new MÕÕT().TooPikselCM(4), new MÕÕT().TooPikselCM(2)), boks.m_cOrginaalSuurus);
            raam.Dispose();
        }

        [Fact]
        public void FormulaFractionTypedIntoItsSlotsIsWrittenBackAndReopens()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            Abi.Menüü(raam, "Insert", "Formula").PerformClick();
            Assert.True(dok.m_cValemiBoks.Visible);
            Abi.Kirjuta(dok.m_cValemiBoks, "a+");
            Abi.RaamiNupp<ValemRaam>("Fraction").PerformClick();
            // After the fraction is inserted the caret is in its first slot, so 'x' goes to
            // m_arrELEMENT1. Right then moves to m_arrELEMENT2, where '2' is typed.
            Abi.Kirjuta(dok.m_cValemiBoks, "x");
            Abi.Klahv(dok.m_cValemiBoks, Keys.Right);
            Abi.Kirjuta(dok.m_cValemiBoks, "2");
            Abi.KlõpsLehel(dok);
            Assert.False(dok.m_cValemiBoks.Visible);
            ELVALEM valem = dok.m_arrLÕIK[0].m_arrELEMENT.OfType<ELVALEM>().Single();
            // The '+' is expected as VELTEHTEMÄRK, not VELMÄRK, so index 1 checks that 'a' and '+'
            // were typed in as different element types.
            Assert.IsType<VELMÄRK>(valem.m_arrELEMENT1[0]);
            Assert.IsType<VELTEHTEMÄRK>(valem.m_arrELEMENT1[1]);
            VelMURD murd = Assert.IsType<VelMURD>(valem.m_arrELEMENT1[2]);
            Assert.Equal('x', murd.m_arrELEMENT1.OfType<VELMÄRK>().Single().m_sMärk);
            Assert.Equal('2', murd.m_arrELEMENT2.OfType<VELMÄRK>().Single().m_sMärk);
            // A double-click on it opens it again with the same parts
            Abi.TopeltKlõps(dok, dok.m_arrEPOSITSIOON.FindIndex(p => p.m_ELEMENT == valem));
            Assert.True(dok.m_cValemiBoks.Visible);
            // Index 2 matches the committed order a, +, fraction, so reopening restores position
            // as well as type.
            Assert.IsType<VelMURD>(dok.m_cValemiBoks.m_arrELEMENT1[2]);
            raam.Dispose();
        }

        [Fact]
        public void DeletingASelectedFractionKeepsWhatFollowsIt()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            Abi.Menüü(raam, "Insert", "Formula").PerformClick();
            ValemiBoks boks = dok.m_cValemiBoks;
            Abi.Kirjuta(boks, "ab");
            Abi.Klahv(boks, Keys.Left);
            // Left leaves the caret between 'a' and 'b', so the fraction goes between them: a,
            // fraction, b, end mark.
            Abi.RaamiNupp<ValemRaam>("Fraction").PerformClick();
            // Cut of 'a' and the fraction copies the 'a' and loses nothing
            boks.m_nShiftKursor = 0;
            // Anchor 0 to caret 4 covers 'a' and the whole fraction with its two empty slots.
            boks.m_nKursor = 4;
            // The selection fields are set directly rather than through keys, and Värskenda is
            // called before Cut.
            boks.Värskenda(true, false);
            Abi.Menüü(raam, "Edit", "Cut").PerformClick();
            // Only "a" reaches the clipboard text, so the fraction adds no plain characters to it.
            Assert.Equal("a", Clipboard.GetText());
            Assert.Equal(new[] { typeof(VELMÄRK), typeof(VelMURD), typeof(VELMÄRK), typeof(VELENTER) }, boks.m_arrELEMENT1.Select(e => e.GetType()));
            // The fraction with its two empty slots
            boks.m_nShiftKursor = 1;
            // Anchor 1 to caret 4 covers just the fraction, the three caret steps after 'a'.
            boks.m_nKursor = 4;
            Abi.Klahv(boks, Keys.Delete);
            Assert.Equal(new[] { typeof(VELMÄRK), typeof(VELMÄRK), typeof(VELENTER) }, boks.m_arrELEMENT1.Select(e => e.GetType()));
            // 'b' moving to index 1 shows that only the fraction was removed.
            Assert.Equal('b', ((VELMÄRK)boks.m_arrELEMENT1[1]).m_sMärk);
            raam.Dispose();
        }

        [Fact]
        public void APastedFormulaKeepsItsFont()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            Abi.Menüü(raam, "Insert", "Formula").PerformClick();
            Abi.Kirjuta(dok.m_cValemiBoks, "a+");
            // Two Shift+Left presses from the end select '+' and then 'a', so Bold covers both.
            Abi.Klahv(dok.m_cValemiBoks, Keys.Left | Keys.Shift);
            Abi.Klahv(dok.m_cValemiBoks, Keys.Left | Keys.Shift);
            Abi.RaamiNupp<ValemRaam>("Bold").PerformClick();
            Abi.KlõpsLehel(dok);
            Assert.True(dok.m_arrLÕIK[0].m_arrELEMENT.OfType<ELVALEM>().Single().m_arrELEMENT1[1].m_KIRI.m_bPaks);
            Abi.Klahv(dok, Keys.Control | Keys.Home);
            // In the document the formula is one element, so one Shift+Right from the start
            // selects all of it.
            Abi.Klahv(dok, Keys.Right | Keys.Shift);
            Abi.Menüü(raam, "Edit", "Copy").PerformClick();
            Abi.Klahv(dok, Keys.End);
            Abi.Menüü(raam, "Edit", "Paste").PerformClick();
            ELVALEM kleebitud = dok.m_arrLÕIK[0].m_arrELEMENT.OfType<ELVALEM>().Last();
            Assert.Equal(2, dok.m_arrLÕIK[0].m_arrELEMENT.OfType<ELVALEM>().Count());
            // Both parts of the pasted copy must still be bold, not only the original.
            Assert.True(kleebitud.m_arrELEMENT1[0].m_KIRI.m_bPaks);
            Assert.True(kleebitud.m_arrELEMENT1[1].m_KIRI.m_bPaks);
            raam.Dispose();
        }

        [Fact]
        public void FractionBarAndRootSignsAreDrawnAtTwentyPercent()
        {
            Programm.Valmista();
            foreach (VELEMENT osa in new VELEMENT[] { new VelMURD(20), new VelJUUR(20), new VelRUUTJUUR(20) })
            {
                ELVALEM valem = new ELVALEM(20);
                osa.m_KIRI = new VKIRI();
                valem.m_arrELEMENT1.Insert(0, osa);
                // Size is computed, then preparation, then drawing, and the test keeps that order
                // for each part.
                valem.ArvutaSuurus(20);
                valem.ValmistaEtteValem();
                Bitmap bm = new Bitmap(200, 100);
                valem.Joonista(new Point(0, 0), Graphics.FromImage(bm), 100, false, 20, false);
                bool bSinine = false;
                for (int x = 0; x < bm.Width; x++)
                    for (int y = 0; y < bm.Height; y++)
                        bSinine |= bm.GetPixel(x, y).ToArgb() == Color.Blue.ToArgb();
                // The type name is the failure message, so a failure names which of the three
                // parts had no blue pixel.
                Assert.True(bSinine, osa.GetType().Name);
            }
        }

        [Fact]
        public void SharpFontCarriesFamilySizeStylesAndColour()
        {
            Programm.Valmista();
            KIRI kiri = new KIRI();
            kiri.m_strKirjatüüp = "DejaVu Sans";
            kiri.m_fKirjasuurus = 20;
            kiri.m_bPaks = true;
            kiri.m_bAllaJoonitud = true;
            kiri.m_nKirjavärv = 0x0000FF;    // punane (Win32 BGR)
            iTextSharp.text.Font font = kiri.TooSharpFont();
            // Precision 0 compares the float size rounded to whole units.
            Assert.Equal(20f, font.Size, 0);
            Assert.Equal(iTextSharp.text.Font.BOLD | iTextSharp.text.Font.UNDERLINE, font.Style);
            // Read as BGR, the low byte 0xFF is red, so R is 255, and B, from the high byte 0x00,
            // is 0.
            Assert.Equal(255, font.Color.R);
            Assert.Equal(0, font.Color.B);
        }

        [Fact]
        public void FormulaTextFormReadsBackToTheSameStructure()
        {
            Programm.Valmista();
            ELVALEM valem = new ELVALEM(100);
            VelMURD murd = new VelMURD(100);
            murd.m_arrELEMENT1.Insert(0, new VELMÄRK { m_sMärk = 'x', m_KIRI = new VKIRI() });
            murd.m_arrELEMENT2.Insert(0, new VELMÄRK { m_sMärk = '2', m_KIRI = new VKIRI() });
            murd.m_KIRI = new VKIRI();
            // Before the end mark that a new formula holds
            valem.m_arrELEMENT1.Insert(0, new VELMÄRK { m_sMärk = 'a', m_KIRI = new VKIRI { m_bPaks = true } });
            valem.m_arrELEMENT1.Insert(1, murd);
            // The fraction is at index 1, after the bold 'a', and the end mark stays last.
            string strTekst = valem.TooSalvestus();

            ELVALEM loetud = new ELVALEM();
            // The parameterless instance is filled only from the string, so anything it ends up
            // holding came from the text form.
            loetud.AvaSõnest(strTekst);
            // Comparing the rewritten string with the first catches any field that is lost either
            // writing or reading.
            Assert.Equal(strTekst, loetud.TooSalvestus());
            Assert.Equal(new[] { typeof(VELMÄRK), typeof(VelMURD), typeof(VELENTER) }, loetud.m_arrELEMENT1.Select(e => e.GetType()));
            Assert.True(loetud.m_arrELEMENT1[0].m_KIRI.m_bPaks);
            Assert.Equal('2', ((VelMURD)loetud.m_arrELEMENT1[1]).m_arrELEMENT2.OfType<VELMÄRK>().Single().m_sMärk);
        }

        [Fact]
        public void TextBoxTaggedTextFormGivesItsParagraphsAndCharacters()
        {
            Programm.Valmista();
            // The font name goes into the tag as base64 of its UTF-8 bytes.
            string strKiri = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("Arial"));
            ELTEKSTIBOKS boks = new ELTEKSTIBOKS();
            // Clearing first means the count of 2 below counts only the paragraphs parsed from the
            // string.
            boks.m_arrPARAGRAAF.Clear();
            // Each TENTER ends a paragraph, giving two. Each TMARK carries a character code: 104
            // and 105 give "hi", and 33 gives '!'.
            boks.AvaSõnest("<#TSECTION KESK><#TFONT " + strKiri + " 12 1 0 0 0 0 0 0><#THIGHLIGHT 255>"
                + "<#TMARK 104><#TMARK 105><#TENTER><#TSECTION VASAK><#TMARK 33><#TENTER>");
            Assert.Equal(2, boks.m_arrPARAGRAAF.Count);
            Assert.Equal(BPARAGRAAF.HoriJoondus.KESK, boks.m_arrPARAGRAAF[0].m_Joondus);
            BELMÄRK[] märgid = boks.m_arrPARAGRAAF[0].m_arrELEMENT.OfType<BELMÄRK>().ToArray();
            Assert.Equal("hi", new string(märgid.Select(m => m.m_sMärk).ToArray()));
            // Bold and size 12 come from the TFONT tag, and highlight 255 comes from THIGHLIGHT,
            // on every mark that follows them.
            Assert.True(märgid[0].m_KIRI.m_bPaks);
            Assert.Equal(12, märgid[0].m_KIRI.m_nSuurus);
            Assert.Equal(255, märgid[0].m_nEsiletõst);
            // The second paragraph starts after the first TENTER and holds only the '!' mark.
            Assert.Equal('!', boks.m_arrPARAGRAAF[1].m_arrELEMENT.OfType<BELMÄRK>().Single().m_sMärk);
        }
    }
}
