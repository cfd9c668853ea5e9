 /*
  * Breaks a text box paragraph's elements into rows and places them. ReastaRead takes the row list
  * shared by the whole text box, removes this paragraph's old rows, rebuilds rows from the element
  * list using each element's measured size, and inserts the new rows where the old ones stood.
  * ReastaRida builds one row from an index range, aligns it, and sets each element's horizontal
  * position and its reference back to the row. Element widths are rewritten during layout (tabs,
  * justified spaces), so element sizes must already be measured before ReastaRead runs.
  */
 using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using System.Windows.Forms.VisualStyles;


namespace PDF_Builder.tekstiboks
{
    /// <summary>
    /// See klass hoiab infot tekstiboksi paragrahvi kohta.
    /// </summary>  
    [Serializable]
    public class BPARAGRAAF
    {
        /// <summary>
        /// BELEMENT tüüpi list.         
        /// </summary>
        public List<BELEMENT> m_arrELEMENT;



        /// <summary>
        /// Paragrahvi horisontaalne tekstijoondus rea sees.
        /// </summary>
        public enum HoriJoondus
        {
            /// <summary>
            /// Joondus reale vasemalt.
            /// </summary>
            VASAK,
            /// <summary>
            /// Joondus reale keskelt.
            /// </summary>
            KESK,
            /// <summary>
            /// Joondus reale paremalt.
            /// </summary>
            PAREM,
            /// <summary>
            /// Joondus reale laiali.
            /// </summary>
            RÖÖP
        }



        /// <summary>
        /// Paragrahvi tekstijoondus rea sees.
        /// </summary>       
        public HoriJoondus m_Joondus;
        /// <summary>
        /// Murra rida atribuut.
        /// </summary>
        public bool m_bMurraRida;



        /// <summary>
        /// New paragraphs start with no elements, left alignment and line wrapping turned on.
        /// </summary>
        public BPARAGRAAF()
        {
            m_arrELEMENT = new List<BELEMENT>();
            m_Joondus = HoriJoondus.VASAK;
            m_bMurraRida = true;
        }



        /// <summary>
        /// See funktsioon jagab paragrahvi elemendid ridadeks ja asendab ridade listis selle paragrahvi senised read uutega.
        /// </summary>
        /// <param name="arrRIDA">Tekstiboksi ridade list.</param>
        /// <param name="nLaius">Rea kogulaius, pikslites.</param>
        public void ReastaRead(List<BRIDA> arrRIDA, int nLaius)
        {
            // Removes this paragraph's rows one at a time, restarting the scan after each removal.
            // For contiguous rows, nIndex ends as the position where the paragraph's first row
            // was. If no row belongs to this paragraph, nIndex stays 0 and the new rows go to the
            // front of the list.
            int nIndex = 0;
            bool bVali;
            do
            {
                bVali = false;
                for (int t = 0; t < arrRIDA.Count; ++t)
                {
                    if (arrRIDA[t].m_PARAGRAAF == this)
                    {
                        arrRIDA.RemoveAt(t);
                        nIndex = t;
                        bVali = true;
                        break;
                    }
                }
            } while (bVali);

            // Restores each character's measured width, undoing any widening that an earlier
            // justified layout added to spaces.
            for (int t = 0; t < m_arrELEMENT.Count; ++t)
            {
                BELEMENT element = m_arrELEMENT[t];
                if (element.GetType() == typeof(BELMÄRK))
                    element.m_cSuurus.Width = (element as BELMÄRK).m_nLaius;
            }

            List<BRIDA> arrUUSRIDA = new List<BRIDA>();
            int nALGUS = 0;
            int nLaiusSum = 0;
            for (int t = 0; t < m_arrELEMENT.Count; ++t)
            {
                BELEMENT element = m_arrELEMENT[t];
                // A tab stretches to the next multiple of 27 strictly past the current row width.
                // At a row width of 40 it becomes 14 wide (reaching 54), at 54 it becomes 27 wide
                // (reaching 81), and at 0 it is 27 wide.
                if (element.GetType() == typeof(BELTAB))
                    for (int i = 0; ; i += 27)
                        if (i > nLaiusSum) {
                            element.m_cSuurus.Width = i - nLaiusSum;
                            break;
                        }

                // Breaks before element t when adding it would overflow, but only if the row
                // already holds an element. An element wider than nLaius therefore still gets a
                // row of its own instead of an empty row being emitted.
                if (m_bMurraRida && nALGUS < t && nLaiusSum + element.m_cSuurus.Width > nLaius)
                {
                    ReastaRida(nALGUS, t - 1, arrUUSRIDA, false, nLaius);
                    nLaiusSum = 0;
                    nALGUS = t;
                }
                nLaiusSum += element.m_cSuurus.Width;
                // At a space, the code adds the width of the following word, up to and including
                // the next space or tab. If the row plus that word would overflow, the row ends
                // after this space, so the space stays at the row's end and the word starts the
                // next row.
                if (m_bMurraRida && element.GetType() == typeof(BELMÄRK) && (element as BELMÄRK).m_sMärk == ' ')
                {
                    int nLaiusÕigus = 0;
                    for (int i = t + 1; i < m_arrELEMENT.Count; ++i)
                    {
                        BELEMENT ELEMENT = m_arrELEMENT[i];
                        nLaiusÕigus += ELEMENT.m_cSuurus.Width;
                        if ((ELEMENT.GetType() == typeof(BELMÄRK) && (ELEMENT as BELMÄRK).m_sMärk == ' ') || ELEMENT.GetType() == typeof(BELTAB))
                            break;
                    }
                    if (nLaiusSum + nLaiusÕigus > nLaius)
                    {
                        ReastaRida(nALGUS, t, arrUUSRIDA, false, nLaius);
                        nLaiusSum = 0;
                        nALGUS = t + 1;
                    }
                }
            }
            // The remaining elements form the last row, which is never justified. An empty
            // paragraph yields one row with no elements and zero height.
            ReastaRida(nALGUS, m_arrELEMENT.Count - 1, arrUUSRIDA, true, nLaius);

            // The new rows are inserted, in order, at the position the old rows held.
            for (int t = 0; t < arrUUSRIDA.Count; ++t)
                arrRIDA.Insert(t + nIndex, arrUUSRIDA[t]);
        }



        /// <summary>
        /// Koostab paragrahvi elementidest indeksitega e1 kuni e2 uue rea, joondab selle ja lisab uute ridade listi. Funktsiooni kutsub välja ReastaRead () funktsioon.
        /// </summary>
        /// <param name="e1">Rea esimese elemendi indeks.</param>
        /// <param name="e2">Rea viimase elemendi indeks.</param>
        /// <param name="arrUUSRIDA">Uute ridade list, kuhu rida lisatakse.</param>
        /// <param name="bViimaneRida">Kas tegemist on paragrahvi viimase reaga (seda ei joondata laiali).</param>
        /// <param name="nLaius">Laius piksleites.</param>
        private void ReastaRida(int e1, int e2, List<BRIDA> arrUUSRIDA, bool bViimaneRida, int nLaius)
        {
            int nKõrgus = 0, nTõus = 0, nTõelineLaius = 0;
            BELEMENT ELEMENT;
            BRIDA RIDA;
            int nPosAlgus;

            // The row's height and ascent are the largest among its elements, and nTõelineLaius is
            // the sum of their widths.
            for (int t = e1; t <= e2; ++t)
            {
                ELEMENT = m_arrELEMENT[t];
                if (nKõrgus < ELEMENT.m_cSuurus.Height)
                    nKõrgus = ELEMENT.m_cSuurus.Height;
                if (nTõus < ELEMENT.m_nTõus)
                    nTõus = ELEMENT.m_nTõus;
                nTõelineLaius += ELEMENT.m_cSuurus.Width;
            }

            nPosAlgus = 0;
            if (m_Joondus == HoriJoondus.RÖÖP && !bViimaneRida)
            {
                int nValge = nLaius - nTõelineLaius;
                if (nValge > 0)
                {
                    int nValgeKohti = 0;
                    for (int t = e1; t <= e2; ++t)
                    {
                        ELEMENT = m_arrELEMENT[t];
                        if (t != e2)
                            if ((ELEMENT.GetType() == typeof(BELMÄRK) && (ELEMENT as BELMÄRK).m_sMärk == ' ') ||
                                ELEMENT.GetType() == typeof(BELTAB))
                                ++nValgeKohti;
                    }

                    // The free width nValge is shared among the spaces and tabs, excluding the
                    // row's final element. Each place gets nValge / nValgeKohti, and the last one
                    // gets the remainder, so 10 pixels over 3 places gives 3, 3 and 4. With no
                    // such places nothing widens and no division happens.
                    int nLaienduskokku = 0;
                    int nKoht = 0;
                    for (int t = e1; t <= e2; ++t)
                    {
                        ELEMENT = m_arrELEMENT[t];
                        if (t != e2)
                            if ((ELEMENT.GetType() == typeof(BELMÄRK) && (ELEMENT as BELMÄRK).m_sMärk == ' ') ||
                                ELEMENT.GetType() == typeof(BELTAB))
                            {
                                ++nKoht;
                                if (nKoht == nValgeKohti)
                                    ELEMENT.m_cSuurus.Width += nValge - nLaienduskokku;
                                else
                                {
                                    ELEMENT.m_cSuurus.Width += nValge / nValgeKohti;
                                    nLaienduskokku += nValge / nValgeKohti;
                                }
                            }
                    }
                }
            }
            else
                switch (m_Joondus)
                {
                    // The last row of a justified paragraph falls into this case and is left
                    // aligned.
                    case HoriJoondus.VASAK:
                    case HoriJoondus.RÖÖP:
                        nPosAlgus = 0; break;
                    // Centering starts the row at half the free space, so a width of 200 and a row
                    // of 150 start at 25. A row wider than nLaius starts at 0.
                    case HoriJoondus.KESK:
                        if (nLaius > nTõelineLaius)
                            nPosAlgus = (nLaius - nTõelineLaius) / 2; break;
                    case HoriJoondus.PAREM:
                        if (nLaius > nTõelineLaius)
                        nPosAlgus = nLaius - nTõelineLaius; break;
                }

            RIDA = new BRIDA();
            RIDA.m_PARAGRAAF = this;
            RIDA.m_nKõrgus = nKõrgus;
            RIDA.m_nTõus = nTõus;

            // Elements are placed left to right from the alignment offset with Y set to 0. Each
            // element's width includes any justification widening, and each element gets a
            // reference to its new row.
            int nPos = nPosAlgus;
            for (int t = e1; t <= e2; ++t)
            {
                ELEMENT = m_arrELEMENT[t];
                ELEMENT.m_ptPositsioon = new Point(nPos, 0);
                ELEMENT.m_RIDA = RIDA;
                RIDA.m_arrELEMENT.Add(ELEMENT);
                nPos += ELEMENT.m_cSuurus.Width;
            }

            arrUUSRIDA.Add(RIDA);
        }
    }
}
