/*
 * Lays a paragraph out in rows and works out its line spacing. JoondaLõik takes this paragraph's
 * rows out of the shared row list. It fixes tab widths and splits the elements into rows, using
 * zoom-100 widths checked against nLaius100. Each finished span goes to JoondaRida, which builds a
 * PARRIDA at the current zoom. JoondaRida sets each element's X position and widens gaps for
 * justified alignment. The new rows go back into the shared list where the old rows were, and into
 * m_arrRIDA. TooReavahe turns the paragraph's REAVAHE setting into extra space below a row.
 */
using System.Collections.Generic;
using System.Drawing;

//  element -> rida      -> leht
//          -> lõigu 

namespace PDF_Builder.element
{
    public class LÕIK
    {
        /// <summary>
        /// Elements in reading order; JoondaLõik and JoondaRida change their widths, positions and
        /// row links.
        /// </summary>
        public List<ELEMENT> m_arrELEMENT;  // lõigu elementide massiiv
        /// <summary>
        /// Rows from the last JoondaLõik; the same PARRIDA objects also sit in the shared row list
        /// passed to it.
        /// </summary>
        public List<PARRIDA> m_arrRIDA;     // lõigu kui tervik on jaotatud ridadeks
        public PARLÕIK m_LÕIK;
        public PARLOEND m_LOEND;
        public List<PARTAB> m_arrTAB;

        public int m_nLoendur;

        public LÕIK()
        {
            m_arrELEMENT = new List<ELEMENT>();
            m_arrRIDA = new List<PARRIDA>();
            m_LÕIK = new PARLÕIK();
            m_LOEND = new PARLOEND();
            m_arrTAB = new List<PARTAB>();
        }
        // klooni
        public LÕIK Klooni()
        {
            // Copies only the paragraph settings, list settings and tab stops; the copy starts
            // with no elements and no rows.
            LÕIK lõigutulemus = new LÕIK();
            lõigutulemus.m_LÕIK = m_LÕIK.Klooni();
            lõigutulemus.m_LOEND = m_LOEND.Klooni();
            for (int t = 0; t < m_arrTAB.Count; t++)
            {
                lõigutulemus.m_arrTAB.Add(m_arrTAB[t].Klooni());
            }

            return lõigutulemus;
        }
        // jaotab l5igu ridadeks
        public void JoondaLõik(List<PARRIDA> arrRIDA, int nLaius, int nLaius100, int nSuum, MÕÕT mTABULAATOR)
        {
            int nJrk = 0;

            // lõikan selle osad massiivist v2lja
            while (true)
            {
                // Each pass removes the first row that belongs to this paragraph, and the loop
                // ends when a pass finds none. With contiguous rows every removal happens at the
                // same index, so nJrk ends as the index where the block began. With no old rows it
                // stays 0.
                bool bLõplik = false;
                for (int i = 0; i < arrRIDA.Count; i++)
                {
                    if (arrRIDA[i].m_Lõik == this)
                    {
                        arrRIDA.RemoveAt(i);
                        nJrk = i;
                        bLõplik = true;
                        break;
                    }
                }
                if (!bLõplik)
                {
                    break;
                }
            }

            // tühikute laius taastatakse
            for (int i = 0; i < m_arrELEMENT.Count; i++)
            {
                // Brings each space back to its measured width, undoing widening done by an
                // earlier justified layout.
                ELEMENT lELEMENT = m_arrELEMENT[i];
                if (lELEMENT.GetType() == typeof(ELTÜHIK))
                {
                    lELEMENT.m_cSuurus.Width =
                        ((ELTÜHIK)lELEMENT).m_nLaius;
                }
            }

            // uuendatav - -lõigu read
            List<PARRIDA> arrUUSRIDA = new List<PARRIDA>();

            // loendi suurus
            m_LOEND.ArvutaSuurus(nSuum);
            int nLoendiLaius = 0;
            // The list marker's zoom-100 width counts toward every row, including rows after a
            // break.
            if (m_LOEND.m_TÜÜP != PARLOEND.TÜÜP.POLE)
            {
                nLoendiLaius = m_LOEND.m_lSuurus.m_cSuurus100.Width;
            }

            int nReaAlgus = 0;
            int nReaLaius = nLoendiLaius;
            bool bEsimeneRida = true;

            // joondame iga elemendi kaupa
            for (int i = 0; i < m_arrELEMENT.Count; i++)
            {
                ELEMENT lELEMENT = m_arrELEMENT[i];

                // A tab's width is the distance from its place in the row to the next stop,
                // including the left margin and any indent that applies to this row.
                if (lELEMENT.GetType() == typeof(ELTAB))
                {
                    // määran laiuse -> tabulaator
                    // taanded
                    int nTaandrida = m_LÕIK.m_mVasak.TooMõõt(100);
                    if (bEsimeneRida)
                    {
                        if (m_LÕIK.m_TAANE == PARLÕIK.TAANE.ESIREATAANE)
                        {
                            nTaandrida += m_LÕIK.m_mTaandrida.TooMõõt(100);
                        }
                    }
                    else
                    {
                        if (m_LÕIK.m_TAANE == PARLÕIK.TAANE.LÕIGUTAANE)
                        {
                            nTaandrida += m_LÕIK.m_mTaandrida.TooMõõt(100);
                        }
                    }

                    bool bLeitudSuurem = false;
                    // Takes the first stop in m_arrTAB order beyond the current place. For a stop
                    // at 300, with indent 50 and row width 180, the tab is 70 wide, or 105 at zoom
                    // 150.
                    for (int j = 0; j < m_arrTAB.Count; j++)
                    {
                        int nUusLaius = m_arrTAB[j].m_mVÄÄRTUS.TooMõõt(100);
                        if (nUusLaius > nTaandrida + nReaLaius)
                        {
                            lELEMENT.m_cSuurus100.Width = nUusLaius - (nTaandrida + nReaLaius);
                            lELEMENT.m_cSuurus.Width = lELEMENT.m_cSuurus100.Width * nSuum / 100;
                            bLeitudSuurem = true;
                            break;
                        }
                    }
                    if (!bLeitudSuurem)
                    {
                        // With no such stop, the default tab steps are walked from 0. With step
                        // 125 and place 230, the walk reaches 250, so the tab is 20 wide.
                        for (int nUusLaius = 0; ; nUusLaius += mTABULAATOR.TooMõõt(100))
                        {
                            if (nUusLaius > nTaandrida + nReaLaius)
                            {
                                lELEMENT.m_cSuurus100.Width = nUusLaius - (nTaandrida + nReaLaius);
                                lELEMENT.m_cSuurus.Width = lELEMENT.m_cSuurus100.Width * nSuum / 100;
                                break;
                            }
                        }
                    }
                }

                // veerised
                int nVeerisLaius = m_LÕIK.m_mVasak.TooMõõt(100) + m_LÕIK.m_mParem.TooMõõt(100);
                // ESIREATAANE adds the indent to the first row only; LÕIGUTAANE adds it to every
                // later row.
                if (bEsimeneRida)
                {
                    if (m_LÕIK.m_TAANE == PARLÕIK.TAANE.ESIREATAANE)
                    {
                        nVeerisLaius += m_LÕIK.m_mTaandrida.TooMõõt(100);
                    }
                }
                else
                {
                    if (m_LÕIK.m_TAANE == PARLÕIK.TAANE.LÕIGUTAANE)
                    {
                        nVeerisLaius += m_LÕIK.m_mTaandrida.TooMõõt(100);
                    }
                }

                // uus rida
                if (lELEMENT.GetType() != typeof(ELENTER) && nReaAlgus < i && nVeerisLaius + nReaLaius + lELEMENT.m_cSuurus100.Width > nLaius100)
                {
                    // The row is closed before element i when i would make it too wide. An ENTER
                    // never starts a new row, and neither does an element that would be first in
                    // its row, so an oversized element still gets a row.
                    JoondaRida(nReaAlgus, i - 1, arrUUSRIDA, false, nLaius, bEsimeneRida, nSuum);

                    nReaLaius = nLoendiLaius;
                    nReaAlgus = i;

                    bEsimeneRida = false;
                }

                // hoian esimesed sõnad õigel real
                nReaLaius += lELEMENT.m_cSuurus100.Width;
                // After a space or tab the code looks ahead to the next word. If that word would
                // not fit, the row ends right after the separator, which keeps the word whole on
                // the next row.
                if (lELEMENT.GetType() == typeof(ELTÜHIK) || (lELEMENT.GetType() == typeof(ELTAB)))
                {
                    int nSõnaLaius = 0;
                    for (int j = i + 1; j < m_arrELEMENT.Count; j++)
                    {
                        // järgmise sõna pikkus
                        ELEMENT lJärgmineELEMENT = m_arrELEMENT[j];
                        // The sum includes the next separator too, or runs to the end of the
                        // paragraph when there is none.
                        nSõnaLaius += lJärgmineELEMENT.m_cSuurus100.Width;
                        // enne TÜHIKUID
                        if (lJärgmineELEMENT.GetType() == typeof(ELTÜHIK) || (lJärgmineELEMENT.GetType() == typeof(ELTAB)))
                        {
                            break;
                        }
                    }

                    // siis, et järgneks, ei tuleks sõna
                    if (nReaLaius + nVeerisLaius + nSõnaLaius > nLaius100)
                    {
                        JoondaRida(nReaAlgus, i, arrUUSRIDA, false, nLaius, bEsimeneRida, nSuum);

                        nReaLaius = nLoendiLaius;
                        nReaAlgus = i + 1;

                        bEsimeneRida = false;
                    }
                }
            }

            // The last span is always closed with bViimaneRida set. An empty paragraph still gives
            // one row, with no elements and height 0.
            JoondaRida(nReaAlgus, m_arrELEMENT.Count - 1, arrUUSRIDA, true, nLaius, bEsimeneRida, nSuum);

            m_arrRIDA.Clear();

            // kas on lisamine või kohale kopeerimine
            for (int i = 0; i < arrUUSRIDA.Count; i++)
            {
                // The new rows go back into the shared list at nJrk, so the rows of other
                // paragraphs keep their order.
                arrRIDA.Insert(i + nJrk, arrUUSRIDA[i]);
                m_arrRIDA.Add(arrUUSRIDA[i]);
            }
        }
        /// <summary>
        /// elemendid e1 kuni e2 üheks reaks.
        /// bViimaneRida - kas viimane rida.
        /// bEsimeneRida - kas esimene rida.
        /// Lisab rea arrUUSRIDA lõppu.
        /// </summary>
        private void JoondaRida(int e1, int e2, List<PARRIDA> arrUUSRIDA, bool bViimaneRida, int nLaius, bool bEsimeneRida, int nSuum)
        {
            // JoondaRida works at the current zoom, so the list marker width comes from m_cSuurus
            // rather than the m_cSuurus100 used when choosing breaks.
            int nLoendiLaius = 0;
            if (m_LOEND.m_TÜÜP != PARLOEND.TÜÜP.POLE)
            {
                nLoendiLaius = m_LOEND.m_lSuurus.m_cSuurus.Width;
            }

            // vasak-parem veeris
            int nVeeris = m_LÕIK.m_mVasak.TooMõõt(nSuum) + m_LÕIK.m_mParem.TooMõõt(nSuum);

            // The indent rule here must match the one used while breaking rows, or the layout will
            // disagree with the line-width check.
            if (bEsimeneRida)
            {
                if (m_LÕIK.m_TAANE == PARLÕIK.TAANE.ESIREATAANE)
                {
                    nVeeris += m_LÕIK.m_mTaandrida.TooMõõt(nSuum);
                }
            }
            else
            {
                if (m_LÕIK.m_TAANE == PARLÕIK.TAANE.LÕIGUTAANE)
                {
                    nVeeris += m_LÕIK.m_mTaandrida.TooMõõt(nSuum);
                }
            }

            int nReaKõrgus = 0;
            int nReaKõrgus100 = 0;
            int nTekstiKõrgus = 0;
            int nTekstiKõrgus100 = 0;
            int nReaPikkus = nVeeris + nLoendiLaius;
            float fReaTõus = 0;

            // kõik elemendid
            for (int i = e1; i <= e2; i++)
            {
                ELEMENT lELEMENT = m_arrELEMENT[i];

                // mitte tekstiKõrgus, sest see meelevaldne
                if (nReaKõrgus < lELEMENT.m_cSuurus.Height)
                {
                    // Row height is the tallest element of any type. Only ENTER, MÄRK, TÜHIK and
                    // TAB elements feed nTekstiKõrgus and fReaTõus.
                    nReaKõrgus = lELEMENT.m_cSuurus.Height;
                }
                if (nReaKõrgus100 < lELEMENT.m_cSuurus100.Height)
                {
                    nReaKõrgus100 = lELEMENT.m_cSuurus100.Height;
                }
                // teksti elemendid
                if (lELEMENT.GetType() == typeof(ELENTER) ||
                    lELEMENT.GetType() == typeof(ELMÄRK) ||
                   (lELEMENT.GetType() == typeof(ELTÜHIK)) ||
                   (lELEMENT.GetType() == typeof(ELTAB)))
                {
                    if (nTekstiKõrgus < lELEMENT.m_cSuurus.Height)
                    {
                        nTekstiKõrgus = lELEMENT.m_cSuurus.Height;
                    }
                    if (nTekstiKõrgus100 < lELEMENT.m_cSuurus100.Height)
                    {
                        nTekstiKõrgus100 = lELEMENT.m_cSuurus100.Height;
                    }

                    if (fReaTõus < lELEMENT.m_fTõus)
                        fReaTõus = lELEMENT.m_fTõus;
                }

                // laius võetakse elementide järgi ja mitte suurusest,
                // mis on suurem kui vaik suurus
                nReaPikkus += lELEMENT.m_cSuurus.Width;
            }

            // The start is the left margin plus indent plus list width, because the right margin
            // is taken back out. With left 40, right 30, indent 20 and list 25, the start is 115 -
            // 30 = 85.
            int nReaAlgus = nVeeris + nLoendiLaius - m_LÕIK.m_mParem.TooMõõt(nSuum);
            if (m_LÕIK.m_JOONDUS == PARLÕIK.JOONDUS.RÖÖBITI && !bViimaneRida)
            {
                // loetakse vahed 
                int nValge = nLaius - nReaPikkus;
                // Justification applies to every row except the last, and only when space is left
                // over.
                if (nValge > 0)
                {
                    // vahed: sõna sõnalt - loetakse vahed
                    int nVahesidKokku = 0;
                    for (int i = e1; i <= e2; i++)
                    {
                        ELEMENT lELEMENT = m_arrELEMENT[i];

                        if (i != e2)
                        {
                            if (lELEMENT.GetType() == typeof(ELTÜHIK) ||
                                (lELEMENT.GetType() == typeof(ELTAB)))
                            {
                                // Counts the spaces and tabs in the row, leaving out the final
                                // element, so a trailing separator is not widened.
                                nVahesidKokku++;
                            }
                        }
                    }

                    // suurendan suureks ühikuid
                    int nVahesidTehtud = 0;
                    int nSuurendatud = 0;
                    for (int i = e1; i <= e2; i++)
                    {
                        ELEMENT lELEMENT = m_arrELEMENT[i];

                        if (i != e2)
                        {
                            if (lELEMENT.GetType() == typeof(ELTÜHIK) ||
                                (lELEMENT.GetType() == typeof(ELTAB)))
                            {
                                nVahesidTehtud++;

                                // Each gap gets nValge / gaps and the last gap gets the remainder.
                                // 10 pixels over 3 gaps become 3, 3 and 4.
                                if (nVahesidTehtud == nVahesidKokku)
                                {
                                    lELEMENT.m_cSuurus.Width += (nValge - nSuurendatud);
                                }
                                else
                                {
                                    lELEMENT.m_cSuurus.Width += nValge / nVahesidKokku;
                                    nSuurendatud += nValge / nVahesidKokku;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                if (m_LÕIK.m_JOONDUS == PARLÕIK.JOONDUS.KESKEL)
                {
                    // keskjoondus
                    if (nLaius > nReaPikkus)
                    {
                        // Centering adds half the free space, using integer division, so 15 free
                        // pixels give 7.
                        nReaAlgus += (nLaius - nReaPikkus) / 2;
                    }
                }
                else
                {
                    if (m_LÕIK.m_JOONDUS == PARLÕIK.JOONDUS.PAREMAL)
                    {
                        // paremjoondus
                        if (nLaius > nReaPikkus)
                        {
                            // Right alignment adds all the free space. Left alignment, and the
                            // last row of a justified paragraph, keep the start unchanged.
                            nReaAlgus += (nLaius - nReaPikkus);
                        }
                    }
                }
            }


            // MÄÄRA UUS REA
            PARRIDA lRIDA = new PARRIDA();
            // The row records its heights, its tõus, and whether it is the first or last row;
            // Joonista methods later read these as fReaTõus, nKõrgus and nTekstKõrgus.
            lRIDA.m_Lõik = this;
            lRIDA.m_nKõrgus = nReaKõrgus;
            lRIDA.m_nKõrgus100 = nReaKõrgus100;
            lRIDA.m_nTekstiKõrgus = nTekstiKõrgus;
            lRIDA.m_nTekstiKõrgus100 = nTekstiKõrgus100;
            lRIDA.m_fTõus = fReaTõus;
            lRIDA.m_bEsimeneRida = bEsimeneRida;
            lRIDA.m_bViimaneRida = bViimaneRida;

            // määran elementide positsioonid
            int nPosX = nReaAlgus;
            for (int i = e1; i <= e2; i++)
            {
                ELEMENT lELEMENT = m_arrELEMENT[i];

                // X positions build up from the row start by element widths, including any
                // widening; Y stays 0 at this point.
                lELEMENT.m_ptPositsioon = new Point(nPosX, 0);

                lELEMENT.m_PARRIDA = lRIDA;

                lRIDA.m_arrELEMENT.Add(lELEMENT);
                nPosX += lELEMENT.m_cSuurus.Width;
            }
            // m_nLaius is the X reached after the last element, so it includes the start offset.
            lRIDA.m_nLaius = nPosX;

            arrUUSRIDA.Add(lRIDA);
        }
        /// <summary>
        /// reavahe lisa vastavalt lõigu reavahele.
        /// </summary>
        /// <returns></returns>
        public int TooReavahe(int nTekstiReaKõrgus)
        {
            // Returns only the extra space beyond the text height. With a height of 20, single
            // gives 0, one-and-a-half gives 10, and double gives 20. A multiple of 2.5 gives 30,
            // and any other setting gives 0.
            int nReavahe = nTekstiReaKõrgus;
            switch (m_LÕIK.m_REAVAHE)
            {
                case PARLÕIK.REAVAHE.ÜKSIK:
                    return 0;
                case PARLÕIK.REAVAHE.POOLTEIST:
                    return (int)(0.5 * nReavahe);
                case PARLÕIK.REAVAHE.KAKSIK:
                    return nReavahe;
                case PARLÕIK.REAVAHE.MITMEKORDNE:
                    return (int)((m_LÕIK.m_dMitmekordne - 1) * nReavahe);
            }
            return 0;
        }
    }
}
