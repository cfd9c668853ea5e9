/*
 * Serializable holder of a paragraph list. Its TeeKoopia builds a new list of new BPARAGRAAF
 * objects, copying each paragraph's m_bMurraRida and m_Joondus and rebuilding its BELENTER, BELTAB
 * and BELMÄRK elements with cloned KIRI values.
 */
using PDF_Builder.tekstiboks;
using System;
using System.Collections.Generic;

namespace PDF_Builder.objekt
{
    [Serializable]
    public class LÕIKTEKSTIBOKS
    {
        /// <summary>
        /// Has no initializer here, so it must be assigned before TeeKoopia is called.
        /// </summary>
        public List<BPARAGRAAF> m_arrPARAGRAAF;

        public List<BPARAGRAAF> TeeKoopia()
        {
            List<BPARAGRAAF> arrPARAGRAAF = new List<BPARAGRAAF>();
            for (int i = 0; i < this.m_arrPARAGRAAF.Count; i++)
            {
                BPARAGRAAF cParagraaf = this.m_arrPARAGRAAF[i];
                BPARAGRAAF cKoopia = new BPARAGRAAF();
                cKoopia.m_bMurraRida = cParagraaf.m_bMurraRida;
                cKoopia.m_Joondus = cParagraaf.m_Joondus;
                for (int j = 0; j < cParagraaf.m_arrELEMENT.Count; j++)
                {
                    BELEMENT cElement = cParagraaf.m_arrELEMENT[j];
                    // Types are matched exactly with GetType, so subclasses of these three types
                    // and any other element type are left out of the copy.
                    if (cElement.GetType() == typeof(BELENTER))
                    {
                        BELENTER cEnter = new BELENTER();
                        cEnter.m_KIRI = cElement.m_KIRI.Klooni();
                        cEnter.m_nEsiletõst = cElement.m_nEsiletõst;
                        cKoopia.m_arrELEMENT.Add(cEnter);
                    }
                    if (cElement.GetType() == typeof(BELTAB))
                    {
                        BELTAB cTab = new BELTAB();
                        cTab.m_KIRI = cElement.m_KIRI.Klooni();
                        cTab.m_nEsiletõst = cElement.m_nEsiletõst;
                        cKoopia.m_arrELEMENT.Add(cTab);
                    }
                    if (cElement.GetType() == typeof(BELMÄRK))
                    {
                        BELMÄRK cMärk = new BELMÄRK();
                        // Only BELMÄRK has an extra field, m_sMärk, which is copied as is.
                        cMärk.m_sMärk = (cElement as BELMÄRK).m_sMärk;
                        cMärk.m_KIRI = cElement.m_KIRI.Klooni();
                        cMärk.m_nEsiletõst = cElement.m_nEsiletõst;
                        cKoopia.m_arrELEMENT.Add(cMärk);
                    }
                }
                arrPARAGRAAF.Add(cKoopia);
            }
            return arrPARAGRAAF;
        }
    }
}
