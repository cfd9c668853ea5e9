/*
 * Keeps one grid cell's text as paragraphs of character and end boxes, wraps them into lines that
 * fit the cell width, and paints the lines that fall inside the cell rectangle. Callers set
 * m_nLaius first, then load content through either SätiVäärtus overload, which rebuilds the
 * paragraphs and calls ReastaElemendid at once. That step lets each paragraph replace its own
 * lines in the shared m_arrRIDA list, then sums the line heights into m_nMaksKõrgus, which the
 * grid reads to size auto-height rows. TooVäärtus flattens the paragraphs back into a string.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PDF_Builder.diagramm
{
    public class DLAHTER
    {
        public int m_nVeerg;
        public int m_nRida;
        /// <summary>
        /// Source paragraphs. m_arrRIDA holds the wrapped lines built from them, and each line
        /// points back to its paragraph.
        /// </summary>
        private List<DLÕIK> m_arrLÕIK;
        private List<DRIDA> m_arrRIDA;
        /// <summary>
        /// Inner padding: X is taken off both sides of the wrap width, and the whole point is added
        /// to each line's drawing origin.
        /// </summary>
        private Point m_ptServ;
        public int m_nLaius;
        public int m_nMaksKõrgus;

        public DLAHTER()
        {
            m_arrLÕIK = new List<DLÕIK>();
            m_arrRIDA = new List<DRIDA>();
            m_ptServ = new Point(1, 1);
            m_nLaius = 0;
            m_nMaksKõrgus = 0;
        }

        public void ReastaElemendid()
        {
            // LÄBIN LÕIKE JA VAATAN MIS SEAL VALMIS PANDI
            for (int i = 0; i < m_arrLÕIK.Count; i++)
            {
                DLÕIK cLõik = m_arrLÕIK[i];
                // All paragraphs share one wrap width. Each paragraph removes its old lines from
                // m_arrRIDA and inserts the new ones where the old ones were.
                cLõik.ReastaRead(m_arrRIDA, TooLaius());
            }

            // ARVUTAN LOODUD RIDADE SUURUSE
            m_nMaksKõrgus = 0;
            for (int i = 0; i < m_arrRIDA.Count; i++)
            {
                DRIDA cRida = m_arrRIDA[i];
                m_nMaksKõrgus += cRida.m_nKõrgus;
            }
        }

        public void SätiVäärtus(List<DLÕIK> arrLäteLõik, int nSuum)
        {
            m_arrLÕIK.Clear();
            m_arrRIDA.Clear();

            for (int i = 0; i < arrLäteLõik.Count; i++)
            {
                DLÕIK cLäteLõik = arrLäteLõik[i];
                DLÕIK cLõik = new DLÕIK();

                // Only character and end boxes are copied, each as a new object sized for the
                // zoom, so the cell shares no boxes with the source. Other element types are
                // dropped.
                for (int z = 0; z < cLäteLõik.m_arrELEMENT.Count; z++)
                {
                    DELEMENT cLäteKast = cLäteLõik.m_arrELEMENT[z];
                    if (cLäteKast.GetType() == typeof(DELMÄRK))
                    {
                        DELMÄRK cKast = new DELMÄRK();
                        cKast.m_sMärk = (cLäteKast as DELMÄRK).m_sMärk;
                        cKast.ArvutaSuurus(nSuum);
                        cLõik.m_arrELEMENT.Add(cKast);
                    }
                    else if (cLäteKast.GetType() == typeof(DELENTER))
                    {
                        DELENTER cKast = new DELENTER();
                        cKast.ArvutaSuurus(nSuum);
                        cLõik.m_arrELEMENT.Add(cKast);
                    }
                }

                m_arrLÕIK.Add(cLõik);
            }

            // LISANUD ELEMENDID TULEB REASTADA
            ReastaElemendid();
        }

        private int TooLaius()
        {
            // A 100-pixel cell with padding 1 leaves 98 pixels for the lines.
            return m_nLaius - (2 * m_ptServ.X);
        }

        public void Joonista(Graphics g, Rectangle rLahter, int nSuum, Rectangle rLahtrid)
        {
            // SEADISTAN KAADRI JA GRAAFIKA OBJEKTIDE PIIRID
            g.SetClip(rLahter);
            // Lines outside this area are not drawn, but they still add their height to nNiheY so
            // that later lines keep their offsets.
            Rectangle rKast = rLahter;

            // TAUSTA JOONISTAMINE
            g.FillRectangle(SystemBrushes.Window, rKast);

            // One font, built for the zoom, serves every character in the cell and is disposed
            // after drawing.
            Font cFont = new DELEMENT().TooKiri(nSuum);
            int nNiheY = 0, nLoendur = 0;

            // POSITSIONEERIN LÕIKE
            for (int a = 0; a < m_arrRIDA.Count; a++)
            {
                DRIDA cRida = m_arrRIDA[a];

                // ARVUTAN RIDA MÕÕTMED
                Point pRida = new Point(rLahter.Left, rLahter.Top + nNiheY);
                pRida.Offset(m_ptServ);

                // The test below accepts a line that crosses the top edge, lies inside, covers the
                // area or crosses the bottom edge. With the area at 10 to 34, a line from 40 to 60
                // fails all four tests and is skipped.
                Rectangle rRida = new Rectangle(pRida, new Size(rKast.Width, cRida.m_nKõrgus));

                // KONTROLLIN ET KAST OLEKS NÄHTAVA ALA PEALE
                if (rRida.Top <= rKast.Top && rRida.Bottom >= rKast.Top ||
                    rRida.Top >= rKast.Top && rRida.Bottom <= rKast.Bottom ||
                    rRida.Top <= rKast.Top && rRida.Bottom >= rKast.Bottom ||
                    rRida.Bottom >= rKast.Bottom && rRida.Top <= rKast.Bottom
                    )
                {
                    // POSITSIONEERIN LÕIKU ELEMENDID
                    bool bSälguPanek = false;
                    for (int b = 0; b < cRida.m_arrELEMENT.Count; b++)
                    {
                        DELEMENT cElement = cRida.m_arrELEMENT[b];
                        if (cElement.GetType() == typeof(DELMÄRK))
                        {
                            (cElement as DELMÄRK).Joonista(g, pRida, cRida, bSälguPanek, cFont);
                        }
                        else if (cElement.GetType() == typeof(DELENTER))
                        {
                            (cElement as DELENTER).Joonista(pRida, g, cRida.m_nKõrgus, bSälguPanek);
                        }

                        nLoendur++;
                    }
                }
                else
                {
                    nLoendur += cRida.m_arrELEMENT.Count;
                }

                nNiheY += cRida.m_nKõrgus;
            }

            // VABASTAN KAADRI OBJEKTI PIIRID
            g.ResetClip();
            cFont.Dispose();
        }

        public string TooVäärtus()
        {
            // Only character boxes contribute, so paragraph breaks leave no trace. A cell with no
            // paragraphs gives an empty string.
            string strVäärtus = "";

            // LÄBIN LÕIKE JA VAATAN MIS SEAL VALMIS PANDI
            for (int i = 0; i < m_arrLÕIK.Count; i++)
            {
                DLÕIK cLõik = m_arrLÕIK[i];

                // LOON LÕIKES OLEVAST ELEMENDITEST REAALSE VÄÄRTUSE
                for (int z = 0; z < cLõik.m_arrELEMENT.Count; z++)
                {
                    DELEMENT cElement = cLõik.m_arrELEMENT[z];

                    if (cElement.GetType() == typeof(DELMÄRK))
                    {
                        strVäärtus += (cElement as DELMÄRK).m_sMärk.ToString();
                    }
                }
            }

            return strVäärtus;
        }

        public void SätiVäärtus(string strVäärtus, int nSuum)
        {
            m_arrLÕIK.Clear();
            m_arrRIDA.Clear();

            // The whole string becomes one paragraph with a sized box per character, control
            // characters included. An empty string gives a paragraph holding only the end box.
            DLÕIK cLõik = new DLÕIK();
            for (int a = 0; a < strVäärtus.Length; a++)
            {
                char cMärk = strVäärtus[a];
                DELMÄRK cKast = new DELMÄRK();
                cKast.m_sMärk = cMärk;
                cKast.ArvutaSuurus(nSuum);
                cLõik.m_arrELEMENT.Add(cKast);
            }

            DELENTER cLõpp = new DELENTER();
            cLõpp.ArvutaSuurus(nSuum);
            cLõik.m_arrELEMENT.Add(cLõpp);

            m_arrLÕIK.Add(cLõik);

            // LISANUD ELEMENDID TULEB REASTADA
            ReastaElemendid();
        }
    }
}
