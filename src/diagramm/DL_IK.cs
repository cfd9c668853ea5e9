/*
 * Word-wraps one paragraph of boxes into lines no wider than a given width and splices them into a
 * line list shared by all paragraphs of a cell. ReastaRead removes this paragraph's previous lines
 * and remembers where they sat. It then walks the elements to find break points and hands each
 * finished span to ReastaRida, which measures the span and places its elements. Elements are
 * shared by reference between paragraph and lines, so each layout rewrites their m_ptPositsioon.
 */
using System.Collections.Generic;
using System.Drawing;

namespace PDF_Builder.diagramm
{
    public class DLÕIK
    {
        public List<DELEMENT> m_arrELEMENT;

        public DLÕIK()
        {
            m_arrELEMENT = new List<DELEMENT>();
        }

        public DLÕIK Klooni()
        {
            // The copy starts with an empty element list.
            return new DLÕIK();
        }

        public void ReastaRead(List<DRIDA> arrRIDA, int nLaius)
        {
            // KORDAN LÕIKE ELEMENDID REAS
            // ARVUTAN ELEMENTIDE MÕÕTMED, JA NING ELEMENTIDE POSITSIONEERING REAS

            int nAlgusRida = arrRIDA.Count;

            // PUHSTAN KÕIK VANAD ARVUTSED
            while (true)
            {
                bool bLeiti = false;

                for (int r = 0; r < arrRIDA.Count; r++)
                {
                    DRIDA cRida = arrRIDA[r];
                    if (cRida.m_LÕIK == this)
                    {
                        arrRIDA.RemoveAt(r);

                        // Each pass restarts at index 0 and removes the first remaining line of
                        // this paragraph. With contiguous lines the next one slides into the same
                        // index, so nAlgusRida ends at the old block's start, or stays at the
                        // list's end if there was no old block.
                        nAlgusRida = r;
                        bLeiti = true;
                        break;
                    }
                }

                if (bLeiti == false) break;
            }

            // SEADISTAN UUTE RIDADE ARVUTUSE
            List<DRIDA> arrUUSRIDA = new List<DRIDA>();
            int iEsimene = 0;
            int nLaiuseSumma = 0;
            {
                // ARVUTAN RIDA ELEMENTIDE SUHTES
                for (int e = 0; e < m_arrELEMENT.Count; e++)
                {
                    DELEMENT cElement = m_arrELEMENT[e];

                    // KAS ON OLEMAS REA PIIRANG
                    if (cElement.GetType() != typeof(DELENTER))
                    {
                        // KONTROLLIN KAS RIDA TÄIS ELEMENT EEMALDADA
                        if (iEsimene < e)
                        {
                            // Breaks before an element that would overflow, but never on a line's
                            // first element, so a box wider than nLaius gets a line of its own.
                            // End boxes skip this test and stay with the text before them.
                            if (nLaiuseSumma + cElement.m_cSuurus.Width > nLaius)
                            {
                                ReastaRida(iEsimene, e - 1, arrUUSRIDA, nLaius);

                                nLaiuseSumma = 0;
                                iEsimene = e;
                            }
                        }
                    }

                    // KONTROLLIN KAS LISADA ELEMENT TÄITIS RIDA ÄRA
                    nLaiuseSumma += cElement.m_cSuurus.Width;

                    // KONTROLLIN KAS SELLE ELEMENDI PÄRAST REA HAKKAB TÜHI JOON
                    if (cElement.GetType() == typeof(DELMÄRK) && (cElement as DELMÄRK).m_sMärk == ' ')
                    {
                        // After a space, the width of the next word, up to and including the next
                        // space or the paragraph's end, decides whether to break right after this
                        // space. With nLaius 50 and 10-pixel boxes, "abc defg" reaches 40 at the
                        // space, the lookahead adds at least 40, and 80 > 50 ends the line with
                        // "abc ".
                        int nTulevatLaius = 0;

                        // MUUDAN STRINGI NII KAUGELE ETTE KUI MÕNI TÜHI MÄRK ON
                        for (int a = e + 1; a < m_arrELEMENT.Count; a++)
                        {
                            DELEMENT cElement2 = m_arrELEMENT[a];
                            nTulevatLaius += cElement2.m_cSuurus.Width;
                            if (cElement2.GetType() == typeof(DELMÄRK) && (cElement2 as DELMÄRK).m_sMärk == ' ')
                            {
                                break;
                            }
                        }

                        // KONTROLLIN KAS RIDA TÄIS UUS ELEMENT TÜHJA SARJA PeALE EEMALDADA
                        if (nLaiuseSumma + nTulevatLaius > nLaius)
                        {
                            ReastaRida(iEsimene, e, arrUUSRIDA, nLaius);

                            nLaiuseSumma = 0;
                            iEsimene = e + 1;
                        }
                    }
                }
            }

            // An empty paragraph, or a break on its last element, leaves e1 past e2 here, which
            // gives a line with no elements and height 0.
            ReastaRida(iEsimene, m_arrELEMENT.Count - 1, arrUUSRIDA, nLaius);

            // TAGASTAN UUSLOODUD RIDADE HULGA
            for (int a = 0; a < arrUUSRIDA.Count; a++)
            {
                arrRIDA.Insert(a + nAlgusRida, arrUUSRIDA[a]);
            }
        }

        private void ReastaRida(int e1, int e2, List<DRIDA> arrUUSRIDA, int nLaius)
        {
            // ARVUTAN REA PARAMEETRID
            int nKõrgus = 0;
            int nLaiuseSumma = 0;
            int nTõus = 0;

            // Line height and m_nTõus are the largest among the line's elements, so one tall box
            // raises the whole line.
            for (int a = e1; a <= e2; a++)
            {
                DELEMENT cElement = m_arrELEMENT[a];

                if (nKõrgus < cElement.m_cSuurus.Height)
                {
                    nKõrgus = cElement.m_cSuurus.Height;
                }

                if(nTõus < cElement.m_nTõus)
                {
                    nTõus = cElement.m_nTõus;
                }

                nLaiuseSumma += cElement.m_cSuurus.Width;
            }

            // LISAN UUE JOONE
            DRIDA cUusRida = new DRIDA();
            cUusRida.m_LÕIK = this;
            cUusRida.m_nKõrgus = nKõrgus;
            cUusRida.m_nTõus = nTõus;

            int nPositsioon = 0;
            for (int e = e1; e <= e2; e++)
            {
                DELEMENT cElement = m_arrELEMENT[e];

                // x accumulates widths from the line start. y stays 0, because the line's own
                // offset supplies the vertical place.
                cElement.m_ptPositsioon = new Point(nPositsioon, 0);
                cUusRida.m_arrELEMENT.Add(cElement);
                nPositsioon += cElement.m_cSuurus.Width;
            }
            arrUUSRIDA.Add(cUusRida);
        }

        /// <summary>
        /// EELPANDUD ELEMENTIDE POSITSIONEERIMISE ALGORITM
        /// </summary>
        public int EelReastamine()
        {
            int nKogu = 0;
            for (int r = 0; r < m_arrELEMENT.Count; r++)
            {
                DELEMENT cElement = m_arrELEMENT[r];
                nKogu += cElement.m_cSuurus.Width;
            }
            return nKogu;
        }
    }
}
