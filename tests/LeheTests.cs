/*
 * Tests the page view's own handling: keys and mouse calls on DokÜmbris, tab and indent markers on
 * the horizontal ruler, pictures, the clipboard, and zoom and draft views. The ruler tests first
 * find where the paragraph's zero falls on the ruler with Null, then drag relative to it, so they
 * do not depend on the page's offset. Tab and indent values are read back as m_nMõõt, which at
 * 100% zoom equal the pixel distances dragged.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PDF_Builder.dialoog;
using PDF_Builder.dokboks;
using PDF_Builder.element;
using Xunit;

namespace PDF_Builder.Tests
{
    // The page's own jobs: keys, mouse, ruler, pictures, clipboard, views
    public class LeheTests
    {
        // Drags on the ruler as a user does: down, moves, up
        static void Lohista(HoriJoonlaud joonlaud, int y, int x0, params int[] arrX)
        {
            // A press at x0, a move through each given x, then a release at the last one. With a
            // single x it is a click with one move onto the same point.
            Abi.Hiir(joonlaud, "Down", x0, y);
            foreach (int x in arrX)
                Abi.Hiir(joonlaud, "Move", x, y);
            Abi.Hiir(joonlaud, "Up", arrX.Last(), y);
        }

        // Where the paragraph's zero lies on the ruler: a click there adds a tab at 0
        static int Null(HoriJoonlaud joonlaud, LÕIK lõik)
        {
            // A click at 300 on the tab row makes one tab, and 300 minus its value is the ruler's
            // zero. For example, a tab of 250 puts zero at 50. The tab is then cleared, so each
            // test starts with none. Single requires the paragraph to have had no tabs before.
            Lohista(joonlaud, 10, 300, 300);
            int nNull = 300 - lõik.m_arrTAB.Single().m_mVÄÄRTUS.m_nMõõt;
            lõik.m_arrTAB.Clear();
            return nNull;
        }

        [Fact]
        public void RulerTabsAreAddedDraggedPastANeighbourAndDraggedOff()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            HoriJoonlaud joonlaud = dok.Controls.OfType<HoriJoonlaud>().Single();
            LÕIK lõik = dok.m_arrLÕIK[0];
            int x0 = Null(joonlaud, lõik);
            // Clicks on empty places of the tab row add stops, kept in the order of their value.
            Lohista(joonlaud, 10, x0 + 100, x0 + 100);
            Lohista(joonlaud, 10, x0 + 200, x0 + 200);
            Assert.Equal(new[] { 100, 200 }, lõik.m_arrTAB.Select(t => t.m_mVÄÄRTUS.m_nMõõt));
            // The tab at 100 is carried past the one at 200 and let go at 260
            Lohista(joonlaud, 10, x0 + 102, x0 + 150, x0 + 200, x0 + 250, x0 + 260);
            Assert.Equal(new[] { 200, 260 }, lõik.m_arrTAB.Select(t => t.m_mVÄÄRTUS.m_nMõõt));
            // A drag that ends at -200, left of the ruler's zero, removes the stop that was picked
            // up.
            Lohista(joonlaud, 10, x0 + 202, x0 + 100, x0 - 200);
            Assert.Equal(new[] { 260 }, lõik.m_arrTAB.Select(t => t.m_mVÄÄRTUS.m_nMõõt));
            // Over two paragraphs selected, the caret's paragraph with more tabs loses its second
            Abi.Klahv(dok, Keys.Enter);
            Lohista(joonlaud, 10, x0 + 100, x0 + 100);
            Abi.Klahv(dok, Keys.Control | Keys.Home);
            Abi.Klahv(dok, Keys.Control | Keys.End | Keys.Shift);
            // After Ctrl+Home and Ctrl+Shift+End select both paragraphs, the drag starts 2 px from
            // the 260 stop and ends off the ruler. The asserts expect each paragraph to keep the
            // stop it had.
            Lohista(joonlaud, 10, x0 + 262, x0 + 150, x0 - 200);
            Assert.Equal(new[] { 260 }, lõik.m_arrTAB.Select(t => t.m_mVÄÄRTUS.m_nMõõt));
            Assert.Equal(new[] { 100 }, dok.m_arrLÕIK[1].m_arrTAB.Select(t => t.m_mVÄÄRTUS.m_nMõõt));
            raam.Dispose();
        }

        [Fact]
        public void RulerIndentMarkersSetFirstLineHangingAndLeftIndents()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            HoriJoonlaud joonlaud = dok.Controls.OfType<HoriJoonlaud>().Single();
            // A local function, so each assert reads the paragraph's format as it is after the
            // drag.
            PARLÕIK parlõik() => dok.m_arrLÕIK[0].m_LÕIK;
            int x0 = Null(joonlaud, dok.m_arrLÕIK[0]);
            // Hanging marker to 50: first line at 0, the body at 50
            Lohista(joonlaud, 20, x0, x0 + 50);
            Assert.Equal(PARLÕIK.TAANE.LÕIGUTAANE, parlõik().m_TAANE);
            Assert.Equal(0, parlõik().m_mVasak.m_nMõõt);
            Assert.Equal(50, parlõik().m_mTaandrida.m_nMõõt);
            // The left box moves both: first line 20, body 70
            Lohista(joonlaud, 28, x0 + 50, x0 + 70);
            Assert.Equal(20, parlõik().m_mVasak.m_nMõõt);
            Assert.Equal(50, parlõik().m_mTaandrida.m_nMõõt);
            // First-line marker to 100, right of the body at 70: the body stays
            Lohista(joonlaud, 8, x0 + 20, x0 + 100);
            Assert.Equal(PARLÕIK.TAANE.ESIREATAANE, parlõik().m_TAANE);
            Assert.Equal(70, parlõik().m_mVasak.m_nMõõt);
            Assert.Equal(30, parlõik().m_mTaandrida.m_nMõõt);
            raam.Dispose();
        }
    
        [Fact]
        public void KeysEditTheTextAndMoveTheCaret()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            // Every paragraph ends in its own "\n", so "abc", Enter, "de", Tab gives "abc\nde\t\n"
            // in two paragraphs.
            Abi.Kirjuta(dok, "abc");
            Abi.Klahv(dok, Keys.Enter);
            Abi.Kirjuta(dok, "de");
            Abi.Klahv(dok, Keys.Tab);
            Assert.Equal("abc\nde\t\n", Abi.Tekst(dok));
            Assert.Equal(2, dok.m_arrLÕIK.Count);
            // Backspace removes the tab. Ctrl+Home then Delete removes the 'a' that starts the
            // document.
            Abi.Klahv(dok, Keys.Back);
            Abi.Klahv(dok, Keys.Control | Keys.Home);
            Abi.Klahv(dok, Keys.Delete);
            Assert.Equal("bc\nde\n", Abi.Tekst(dok));
            // Overwrite
            Abi.Klahv(dok, Keys.Insert);
            Abi.Kirjuta(dok, "X");
            Assert.Equal("Xc\nde\n", Abi.Tekst(dok));
            Abi.Klahv(dok, Keys.Insert);
            // Down to the second line, Shift+Home selects back to its start, typing replaces it
            Abi.Klahv(dok, Keys.Down);
            Abi.Klahv(dok, Keys.End);
            Abi.Klahv(dok, Keys.Home | Keys.Shift);
            Abi.Kirjuta(dok, "Y");
            Assert.Equal("Xc\nY\n", Abi.Tekst(dok));
            // Esc drops a selection, Ctrl+End goes to the last place, PgUp back to the top
            Abi.Klahv(dok, Keys.Home | Keys.Shift);
            Abi.Klahv(dok, Keys.Escape);
            // With no selection, OnKopeeri returns false, as after the plain click in the mouse
            // test.
            Assert.False(dok.OnKopeeri());
            // PageUp puts "1" before 'X'. Ctrl+End then puts "2" at the end of the last paragraph,
            // before its "\n".
            Abi.Klahv(dok, Keys.PageUp);
            Abi.Kirjuta(dok, "1");
            Abi.Klahv(dok, Keys.Control | Keys.End);
            Abi.Kirjuta(dok, "2");
            Assert.Equal("1Xc\nY2\n", Abi.Tekst(dok));
            raam.Dispose();
        }

        [Fact]
        public void MouseClickDragAndDoubleClickPlaceAndSelect()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            Abi.Kirjuta(dok, "tere maailm");
            // In "tere maailm" element 2 is 'r', element 4 is the space and element 7 is an 'a' of
            // "maailm"; m_arrEPOSITSIOON runs in the same order.
            Point pt = Abi.Keskel(dok, 2);
            dok.HiirAlla(new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0));
            dok.HiirÜles(new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0));
            // A plain click in the middle of an element makes it the element TooValitudElement
            // returns, without making a selection.
            Assert.Same(dok.m_arrEPOSITSIOON[2].m_ELEMENT, dok.TooValitudElement());
            Assert.False(dok.OnKopeeri());
            // Dragging from 'r' over 'e' selects "re"
            Point pt2 = Abi.Keskel(dok, 4);
            dok.HiirAlla(new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0));
            dok.HiirLiiguta(new MouseEventArgs(MouseButtons.Left, 1, pt2.X, pt2.Y, 0));
            dok.HiirÜles(new MouseEventArgs(MouseButtons.Left, 1, pt2.X, pt2.Y, 0));
            dok.KopeeriLõikelauda();
            Assert.Equal("re", Clipboard.GetText());
            // A double-click in a word selects the word
            Point pt3 = Abi.Keskel(dok, 7);
            dok.HiirAlla(new MouseEventArgs(MouseButtons.Left, 1, pt3.X, pt3.Y, 0));
            dok.HiirÜles(new MouseEventArgs(MouseButtons.Left, 1, pt3.X, pt3.Y, 0));
            // The press and release come first, as a real double-click sends them. Trim lets the
            // copied word carry white space at either end.
            dok.HiirTopeltAlla(new MouseEventArgs(MouseButtons.Left, 2, pt3.X, pt3.Y, 0));
            dok.KopeeriLõikelauda();
            Assert.Equal("maailm", Clipboard.GetText().Trim());
            raam.Dispose();
        }

        [Fact]
        public void PictureHandleDragAndFormatPictureResizeIt()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            // A freshly inserted picture is the selected element, so the cast to ELPILT holds.
            Abi.LisaPilt(dok, new Bitmap(100, 50));
            ELPILT pilt = (ELPILT)dok.TooValitudElement();
            Rectangle r = dok.m_arrEPOSITSIOON[0].m_rElementKogu;
            // The south-east handle, 40 px to the right
            dok.HiirAlla(new MouseEventArgs(MouseButtons.Left, 1, r.Right + 4, r.Bottom + 4, 0));
            dok.HiirLiiguta(new MouseEventArgs(MouseButtons.Left, 1, r.Right + 44, r.Bottom + 4, 0));
            dok.HiirÜles(new MouseEventArgs(MouseButtons.Left, 1, r.Right + 44, r.Bottom + 4, 0));
            Assert.True(pilt.m_cOrginaalSuurus.Width > 100);
            // The ratio is taken after the drag, so the dialog must keep the ratio the drag left.
            double dSuhe = (double)pilt.m_cOrginaalSuurus.Width / pilt.m_cOrginaalSuurus.Height;
            // Format > Picture with the ratio locked: a new width brings its height
            Abi.Dialoogis<PiltDlg>(dlg =>
            {
                Abi.Leia(dlg, "LaiusBoks").Text = "5 cm";
                ((Button)Abi.Leia(dlg, "OKNupp")).PerformClick();
            });
            Abi.Menüü(raam, "Format", "Picture...").PerformClick();
            // Precision 1 compares the ratios to one decimal place, which allows for rounding to
            // whole pixels.
            Assert.Equal(dSuhe, (double)pilt.m_cOrginaalSuurus.Width / pilt.m_cOrginaalSuurus.Height, 1);
            Assert.Equal(new MÕÕT().TooPikselCM(5), pilt.m_cOrginaalSuurus.Width);
            raam.Dispose();
        }

        [Fact]
        public void ObjectsGoThroughTheProgramsOwnClipboardFormatAndPlainTextComesIn()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            // "a" and a picture are selected with Ctrl+Home then Shift+End. The copy must put the
            // program's own "PDFBUILDER" format on the clipboard, and the paste after End must
            // repeat both elements.
            Abi.Kirjuta(dok, "a");
            Abi.LisaPilt(dok, new Bitmap(30, 20));
            Abi.Klahv(dok, Keys.Control | Keys.Home);
            Abi.Klahv(dok, Keys.End | Keys.Shift);
            Abi.Menüü(raam, "Edit", "Copy").PerformClick();
            Assert.True(Clipboard.ContainsData("PDFBUILDER"));
            Abi.Klahv(dok, Keys.End);
            Abi.Menüü(raam, "Edit", "Paste").PerformClick();
            Assert.Equal("a[ELPILT]a[ELPILT]\n", Abi.Tekst(dok));
            // Text from another program, with a tab and a new paragraph
            Clipboard.SetText("x\ty\nz");
            Abi.Menüü(raam, "Edit", "Paste").PerformClick();
            Assert.Equal("a[ELPILT]a[ELPILT]x\ty\nz\n", Abi.Tekst(dok));
            raam.Dispose();
        }

        [Fact]
        public void ZoomDraftAndUnitsKeepTheTextAndScaleIt()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            Abi.Kirjuta(dok, "ab");
            ELEMENT märk = dok.m_arrLÕIK[0].m_arrELEMENT[0];
            // The width of 'a' at 100% is the base for the 200% check.
            int nLaius = märk.m_cSuurus.Width;
            Abi.Dialoogis<SuumiDlg>(dlg =>
            {
                Abi.Vali(dlg, "Protsent200Valik");
                ((Button)Abi.Leia(dlg, "OKNupp")).PerformClick();
            });
            Abi.Menüü(raam, "View", "Zoom...").PerformClick();
            Assert.Equal(200, dok.m_nSuum);
            // ±2 px allows for rounding when the glyph is measured at the new size.
            Assert.InRange(märk.m_cSuurus.Width, 2 * nLaius - 2, 2 * nLaius + 2);
            Assert.Equal("200%", raam.Controls.OfType<StatusStrip>().Single().Items[3].Text);
            Abi.Menüü(raam, "View", "Draft").PerformClick();
            Abi.Kirjuta(dok, "c");
            Assert.Equal("abc\n", Abi.Tekst(dok));
            // Typing still works in draft view. Status item 2 counts columns from 1, so the caret
            // after three characters is at column 4.
            Assert.Equal("Column 4", raam.Controls.OfType<StatusStrip>().Single().Items[2].Text);
            raam.Dispose();
        }
    }
}
