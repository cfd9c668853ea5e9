/*
 * Tests chart elements in three ways: inserting one through Insert > Chart with the type dialog
 * answered by a radio button, drawing a chart straight onto a bitmap and reading its pixels, and
 * editing its data in the sheet window that the page view keeps. The interactive tests start the
 * whole main window with Abi.Ava and dispose it at the end. Each dialog answer is queued with
 * Abi.Dialoogis before the menu click, because the modal dialog's loop runs inside PerformClick.
 * The drawing tests call Programm.Valmista themselves and build an ELDIAGRAMM directly with Loo,
 * then ArvutaSuurus, then Joonista.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PDF_Builder.diagramm;
using PDF_Builder.dialoog;
using PDF_Builder.dokboks;
using PDF_Builder.element;
using PDF_Builder.objekt;
using Xunit;

namespace PDF_Builder.Tests
{
    // Insert > Chart with the type dialog, and the data sheet window
    public class DiagrammTests
    {
        /// <summary>
        /// Picks the radio button by its control name and confirms with OK. It then returns the
        /// first chart in the first paragraph, so when a paragraph already holds a chart the result
        /// need not be the one just inserted.
        /// </summary>
        static ELDIAGRAMM LisaDiagramm(RaamAken raam, string strValik)
        {
            // This must be queued before PerformClick: ShowDialog blocks inside the click, and the
            // Idle handler runs only once the dialog's own loop is pumping.
            Abi.Dialoogis<DiagrammDlg>(dlg => { Abi.Vali(dlg, strValik); dlg.DialogResult = DialogResult.OK; });
            Abi.Menüü(raam, "Insert", "Chart...").PerformClick();
            return raam.m_cDokÜmbris.m_arrLÕIK[0].m_arrELEMENT.OfType<ELDIAGRAMM>().First();
        }

        /// <summary>
        /// Each radio button gives a chart type and its number of demo series: one for the pie
        /// chart and three for the others. Every type shares the same first series of four values
        /// and four labels.
        /// </summary>
        [Theory]
        [InlineData("SektorValik", ELDIAGRAMM.TÜÜP.SEKTORDIAGRAMM, 1)]
        [InlineData("TulpValik", ELDIAGRAMM.TÜÜP.TULPDIAGRAMM, 3)]
        [InlineData("JoonValik", ELDIAGRAMM.TÜÜP.JOONDIAGRAMM, 3)]
        [InlineData("LintValik", ELDIAGRAMM.TÜÜP.LINTDIAGRAMM, 3)]
        public void InsertingAChartPutsItsTypeWithTheDemoSeriesIntoTheParagraph(string strValik, ELDIAGRAMM.TÜÜP tüüp, int nSarju)
        {
            RaamAken raam = Abi.Ava();
            ELDIAGRAMM diagramm = LisaDiagramm(raam, strValik);
            Assert.Equal(tüüp, diagramm.m_TÜÜP);
            Assert.Equal(nSarju, diagramm.m_arrSARI.Count);
            Assert.Equal(new[] { 6.44, 4.00, 5.32, 2.41 }, diagramm.m_arrSARI[0].m_arrVäärtus);
            Assert.Equal(4, diagramm.m_arrSILDID.Count);
            // Inserting a chart also shows its data sheet window, which is closed before the main
            // window goes.
            Assert.True(raam.m_cDokÜmbris.m_cDiagrammRaam.Visible);
            raam.m_cDokÜmbris.m_cDiagrammRaam.Close();
            raam.Dispose();
        }

        /// <summary>
        /// Three equal columns whose middle label is far wider than the others, so a label placed
        /// from its column's left edge would show up as off centre.
        /// </summary>
        [Fact]
        public void ColumnChartLabelIsCentredUnderItsColumn()
        {
            Programm.Valmista();
            SARI sari = new SARI("S");
            sari.m_arrVäärtus.AddRange(new[] { 5.0, 5.0, 5.0 });
            ELDIAGRAMM diagramm = new ELDIAGRAMM();
            diagramm.Loo(ELDIAGRAMM.TÜÜP.TULPDIAGRAMM, new List<SARI> { sari }, new List<SILDID> { new SILDID("B"), new SILDID("A long label"), new SILDID("C") }, "");
            diagramm.ArvutaSuurus(100);
            Bitmap bm = new Bitmap(500, 300);
            Graphics g = Graphics.FromImage(bm);
            diagramm.Joonista(new Point(0, 0), g, 300, false, 100, false);
            // Only the columns and the legend square are pure black; a column is tall
            System.Func<int, int, bool> must = (x, y) => bm.GetPixel(x, y).ToArgb() == Color.Black.ToArgb();
            // Requiring black at y and also 20 rows higher keeps only pixels inside a shape at
            // least 21 rows tall, so nJalg is the bottom row of the columns and not of the legend
            // square.
            int nJalg = Enumerable.Range(20, 280).Last(y => Enumerable.Range(0, 500).Any(x => must(x, y) && must(x, y - 20)));
            // The middle category
            int[] arrTulp = Enumerable.Range(150, 200).Where(x => must(x, nJalg - 5)).ToArray();
            // Any pixel whose red part is below 200 in the 16 rows starting two below the column
            // foot counts as label ink; as with the column, only x from 150 to 349 is searched.
            int[] arrSilt = Enumerable.Range(150, 200).Where(x => Enumerable.Range(nJalg + 2, 16).Any(y => bm.GetPixel(x, y).R < 200)).ToArray();
            // Integer midpoints: a column over x 200..240 has midpoint 220, and a label over
            // 190..252 has 221, so the difference is 1 and lies within the allowed 3.
            Assert.InRange((arrSilt.Min() + arrSilt.Max()) / 2 - (arrTulp.Min() + arrTulp.Max()) / 2, -3, 3);
        }

        [Theory]
        [InlineData(ELDIAGRAMM.TÜÜP.TULPDIAGRAMM)]
        [InlineData(ELDIAGRAMM.TÜÜP.JOONDIAGRAMM)]
        [InlineData(ELDIAGRAMM.TÜÜP.LINTDIAGRAMM)]
        public void AChartOfOneCategoryIsDrawnWithItsLabel(ELDIAGRAMM.TÜÜP tüüp)
        {
            // For each chart type other than pie, one series with one value is drawn twice, and
            // only the label's text differs.
            Programm.Valmista();
            System.Func<string, Bitmap> joonista = strSilt =>
            {
                SARI sari = new SARI("S");
                sari.m_arrVäärtus.Add(5.0);
                ELDIAGRAMM diagramm = new ELDIAGRAMM();
                diagramm.Loo(tüüp, new List<SARI> { sari }, new List<SILDID> { new SILDID(strSilt) }, "");
                diagramm.ArvutaSuurus(100);
                Bitmap bm = new Bitmap(500, 300);
                diagramm.Joonista(new Point(0, 0), Graphics.FromImage(bm), 300, false, 100, false);
                return bm;
            };
            // Labels of the same width lay the chart out alike: they differ only where the label is drawn
            Bitmap bmAB = joonista("ab"), bmBA = joonista("ba");
            // n walks every pixel, with x = n % 500 and y = n / 500; a single differing pixel is
            // enough to show that the single category's label is drawn.
            Assert.Contains(Enumerable.Range(0, 500 * 300), n => bmAB.GetPixel(n % 500, n / 500) != bmBA.GetPixel(n % 500, n / 500));
        }

        /// <summary>
        /// The dialog is answered with Cancel, so the first paragraph must end up with no chart
        /// element.
        /// </summary>
        [Fact]
        public void CancelInsertsNoChart()
        {
            RaamAken raam = Abi.Ava();
            Abi.Dialoogis<DiagrammDlg>(dlg => dlg.DialogResult = DialogResult.Cancel);
            Abi.Menüü(raam, "Insert", "Chart...").PerformClick();
            Assert.Empty(raam.m_cDokÜmbris.m_arrLÕIK[0].m_arrELEMENT.OfType<ELDIAGRAMM>());
            raam.Dispose();
        }

        /// <summary>
        /// Cell (column 1, row 1) holds the first series' first value, 6.44. Typing "9" there and
        /// closing the sheet window must write 9.0 into the chart's data.
        /// </summary>
        [Fact]
        public void ANumberTypedIntoACellChangesTheChartWhenTheWindowCloses()
        {
            RaamAken raam = Abi.Ava();
            ELDIAGRAMM diagramm = LisaDiagramm(raam, "TulpValik");
            DiagrammRaam leht = raam.m_cDokÜmbris.m_cDiagrammRaam;
            leht.m_cÜmbris.m_nVeerg = 1;
            leht.m_cÜmbris.m_nRida = 1;
            Abi.Kirjuta(leht.m_cÜmbris, "9");
            leht.Close();
            Assert.False(leht.Visible);
            Assert.Equal(9.0, diagramm.m_arrSARI[0].m_arrVäärtus[0]);
            raam.Dispose();
        }

        [Fact]
        public void CopiedCellsPastedElsewhereChangeTheChart()
        {
            RaamAken raam = Abi.Ava();
            ELDIAGRAMM diagramm = LisaDiagramm(raam, "TulpValik");
            // Column B holds the first series and column C the second, one category per row from
            // row 1. Copying B2:B3 and pasting it at C2 puts the first series' 6.44 and 4.00 over
            // the second series' first two values.
            DiagrammÜmbris ümbris = raam.m_cDokÜmbris.m_cDiagrammRaam.m_cÜmbris;
            // B2:B3 onto C2:C3
            ümbris.m_nVeerg = ümbris.m_nShiftVeerg = 1;
            ümbris.m_nShiftRida = 1;
            ümbris.m_nRida = 2;
            Abi.Klahv(raam.m_cDokÜmbris.m_cDiagrammRaam, Keys.Control | Keys.C);
            ümbris.m_nVeerg = ümbris.m_nShiftVeerg = 2;
            ümbris.m_nRida = ümbris.m_nShiftRida = 1;
            Abi.Klahv(raam.m_cDokÜmbris.m_cDiagrammRaam, Keys.Control | Keys.V);
            Assert.Equal(new[] { 6.44, 4.00, 3.18, 1.44 }, diagramm.m_arrSARI[1].m_arrVäärtus);
            // Past the sheet's last column and row only the cells that fit are pasted
            ümbris.m_nVeerg = ümbris.m_nShiftVeerg = 254;
            ümbris.m_nRida = ümbris.m_nShiftRida = 254;
            Clipboard.SetText("1\t2\t3\r4\t5\t6\r7");
            Abi.Klahv(raam.m_cDokÜmbris.m_cDiagrammRaam, Keys.Control | Keys.V);
            Assert.Equal(new[] { "1", "2", "4", "5" }, new[] { ümbris.TooVäärtus(254, 254), ümbris.TooVäärtus(255, 254), ümbris.TooVäärtus(254, 255), ümbris.TooVäärtus(255, 255) });
            // Row 0 of column 254 still has no cell, so the paste created nothing outside its
            // target.
            Assert.Null(ümbris.TooLahter(254, 0, false));
            raam.Dispose();
        }

        [Fact]
        public void ACellTypedOnTwoLinesKeepsItsLinesInOrder()
        {
            RaamAken raam = Abi.Ava();
            LisaDiagramm(raam, "TulpValik");
            DiagrammÜmbris ümbris = raam.m_cDokÜmbris.m_cDiagrammRaam.m_cÜmbris;
            ümbris.m_nVeerg = ümbris.m_nShiftVeerg = 1;
            ümbris.m_nRida = ümbris.m_nShiftRida = 1;
            // The cell's text box is opened with 'a' already typed in. The click, Ctrl+Return and
            // "b" all go to that box, and DeaktiveeriTekstiBoks writes its rows back into the
            // cell.
            ümbris.AktiveeriTekstiBoks('a');
            DiagrammBoks boks = ümbris.Controls.OfType<DiagrammVaade>().Single().m_cBoks;
            // A click right of the 'a' keeps the caret after it
            Abi.Hiir(boks, "Down", 90, 8);
            Abi.Klahv(boks, Keys.Control | Keys.Return);
            Abi.Kirjuta(boks, "b");
            ümbris.DeaktiveeriTekstiBoks();
            // m_arrRIDA is private, so it is read by reflection; each row's first element is
            // joined, so the rows 'a' then 'b' give "ab".
            var arrRIDA = (List<DRIDA>)typeof(DLAHTER).GetField("m_arrRIDA", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(ümbris.TooLahter(1, 1, false));
            Assert.Equal("ab", string.Concat(arrRIDA.Select(r => ((DELMÄRK)r.m_arrELEMENT[0]).m_sMärk)));
            // A cell that holds no rows yet draws as an empty cell
            new DLAHTER().Joonista(Graphics.FromImage(new Bitmap(50, 30)), new Rectangle(0, 0, 50, 30), 100, new Rectangle(0, 0, 50, 30));
            raam.Dispose();
        }

        /// <summary>
        /// Two charts are inserted, then the sheet is closed, so that the double-click must reopen
        /// it.
        /// </summary>
        [Fact]
        public void ReEditingAChartFillsTheSheetWithItsOwnData()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            ELDIAGRAMM sektor = LisaDiagramm(raam, "SektorValik");
            LisaDiagramm(raam, "LintValik");
            dok.m_cDiagrammRaam.Close();
            // The pie chart's position on the page is found by its element, and the double-click
            // lands in the middle of it.
            int n = dok.m_arrEPOSITSIOON.FindIndex(p => p.m_ELEMENT == sektor);
            Abi.TopeltKlõps(dok, n);
            DiagrammÜmbris ümbris = dok.m_cDiagrammRaam.m_cÜmbris;
            Assert.True(dok.m_cDiagrammRaam.Visible);
            Assert.Same(sektor, ümbris.m_DIAGRAMM);
            // The pie chart has one series: column 1's header holds its name, and column 2, which
            // the band chart's data would fill, stays empty.
            Assert.Equal("Sale", ümbris.TooVäärtus(1, 0));
            Assert.Equal("", ümbris.TooVäärtus(2, 0));
            raam.Dispose();
        }
    }
}
