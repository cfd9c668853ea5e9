using PDF_Builder.tekstiboks;
using System;
using System.Collections.Generic;

namespace PDF_Builder.objekt
{
    [Serializable]
    public class LÕIKTEKSTIBOKS
    {
        public System.Collections.Generic.List<PDF_Builder.tekstiboks.BPARAGRAAF> m_arrPARAGRAAF;

        public List<PDF_Builder.tekstiboks.BPARAGRAAF> TeeKoopia()
        {
            List<PDF_Builder.tekstiboks.BPARAGRAAF> arrPARAGRAAF = new List<PDF_Builder.tekstiboks.BPARAGRAAF>();
            for (int i = 0; i < this.m_arrPARAGRAAF.Count; i++)
            {
                PDF_Builder.tekstiboks.BPARAGRAAF bPARAGRAAF = this.m_arrPARAGRAAF[i];
                PDF_Builder.tekstiboks.BPARAGRAAF pARAGRAAF2 = new PDF_Builder.tekstiboks.BPARAGRAAF();
                pARAGRAAF2.m_bMurraRida = bPARAGRAAF.m_bMurraRida;
                pARAGRAAF2.m_Joondus = bPARAGRAAF.m_Joondus;
                for (int j = 0; j < bPARAGRAAF.m_arrELEMENT.Count; j++)
                {
                    PDF_Builder.tekstiboks.BELEMENT bELEMENT = bPARAGRAAF.m_arrELEMENT[j];
                    if (bELEMENT.GetType() == typeof(PDF_Builder.tekstiboks.BELENTER))
                    {
                        PDF_Builder.tekstiboks.BELENTER bELENTER = new PDF_Builder.tekstiboks.BELENTER();
                        bELENTER.m_KIRI = bELEMENT.m_KIRI.Klooni();
                        bELENTER.m_nEsiletõst = bELEMENT.m_nEsiletõst;
                        pARAGRAAF2.m_arrELEMENT.Add(bELENTER);
                    }
                    if (bELEMENT.GetType() == typeof(PDF_Builder.tekstiboks.BELTAB))
                    {
                        PDF_Builder.tekstiboks.BELTAB bELTAB = new PDF_Builder.tekstiboks.BELTAB();
                        bELTAB.m_KIRI = bELEMENT.m_KIRI.Klooni();
                        bELTAB.m_nEsiletõst = bELEMENT.m_nEsiletõst;
                        pARAGRAAF2.m_arrELEMENT.Add(bELTAB);
                    }
                    if (bELEMENT.GetType() == typeof(PDF_Builder.tekstiboks.BELMÄRK))
                    {
                        PDF_Builder.tekstiboks.BELMÄRK bELMÄRK = new PDF_Builder.tekstiboks.BELMÄRK();
                        bELMÄRK.m_sMärk = (bELEMENT as BELMÄRK).m_sMärk;
                        bELMÄRK.m_KIRI = bELEMENT.m_KIRI.Klooni();
                        bELMÄRK.m_nEsiletõst = bELEMENT.m_nEsiletõst;
                        pARAGRAAF2.m_arrELEMENT.Add(bELMÄRK);
                    }
                }
                arrPARAGRAAF.Add(pARAGRAAF2);
            }
            return arrPARAGRAAF;
        }
    }
}
