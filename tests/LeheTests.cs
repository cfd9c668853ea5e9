using System.Linq;
using System.Windows.Forms;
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
            Abi.Hiir(joonlaud, "Down", x0, y);
            foreach (int x in arrX)
                Abi.Hiir(joonlaud, "Move", x, y);
            Abi.Hiir(joonlaud, "Up", arrX.Last(), y);
        }

        // Where the paragraph's zero lies on the ruler: a click there adds a tab at 0
        static int Null(HoriJoonlaud joonlaud, LÕIK lõik)
        {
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
            Lohista(joonlaud, 10, x0 + 100, x0 + 100);
            Lohista(joonlaud, 10, x0 + 200, x0 + 200);
            Assert.Equal(new[] { 100, 200 }, lõik.m_arrTAB.Select(t => t.m_mVÄÄRTUS.m_nMõõt));
            // The tab at 100 is carried past the one at 200 and let go at 260
            Lohista(joonlaud, 10, x0 + 102, x0 + 150, x0 + 200, x0 + 250, x0 + 260);
            Assert.Equal(new[] { 200, 260 }, lõik.m_arrTAB.Select(t => t.m_mVÄÄRTUS.m_nMõõt));
            Lohista(joonlaud, 10, x0 + 202, x0 + 100, x0 - 200);
            Assert.Equal(new[] { 260 }, lõik.m_arrTAB.Select(t => t.m_mVÄÄRTUS.m_nMõõt));
            raam.Dispose();
        }

        [Fact]
        public void RulerIndentMarkersSetFirstLineHangingAndLeftIndents()
        {
            RaamAken raam = Abi.Ava();
            DokÜmbris dok = raam.m_cDokÜmbris;
            HoriJoonlaud joonlaud = dok.Controls.OfType<HoriJoonlaud>().Single();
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
    }
}
