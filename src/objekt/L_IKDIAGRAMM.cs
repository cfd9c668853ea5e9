using PDF_Builder.element;

namespace PDF_Builder.objekt
{
    [System.Serializable]
    public class LÕIKDIAGRAMM
    {
        public System.Collections.Generic.List<PDF_Builder.objekt.SARI> m_arrSARI;
        public System.Collections.Generic.List<PDF_Builder.objekt.SILDID> m_arrSILDID;
        public string m_strPealkiri;
        public PDF_Builder.element.ELDIAGRAMM.TÜÜP m_TÜÜP;

        public LÕIKDIAGRAMM()
        {
            this.m_arrSARI = new System.Collections.Generic.List<PDF_Builder.objekt.SARI>();
            this.m_arrSILDID = new System.Collections.Generic.List<PDF_Builder.objekt.SILDID>();
        }

        public void TooKoopia(ELDIAGRAMM diagramm)
        {
            diagramm.m_strPealkiri = this.m_strPealkiri;
            diagramm.m_TÜÜP = this.m_TÜÜP;
            for (int i = 0; i < this.m_arrSILDID.Count; i++)
            {
                PDF_Builder.objekt.SILDID sildid = this.m_arrSILDID[i];
                diagramm.m_arrSILDID.Add(sildid.Klooni());
            }
            for (int j = 0; j < this.m_arrSARI.Count; j++)
            {
                PDF_Builder.objekt.SARI sari = this.m_arrSARI[j];
                diagramm.m_arrSARI.Add(sari.Klooni());
            }
        }

        public void SätiKoopia(ELDIAGRAMM diagramm)
        {
            this.m_strPealkiri = diagramm.m_strPealkiri;
            this.m_TÜÜP = diagramm.m_TÜÜP;
            for (int i = 0; i < diagramm.m_arrSILDID.Count; i++)
            {
                PDF_Builder.objekt.SILDID item = diagramm.m_arrSILDID[i];
                this.m_arrSILDID.Add(item.Klooni());
            }
            for (int j = 0; j < diagramm.m_arrSARI.Count; j++)
            {
                PDF_Builder.objekt.SARI item = diagramm.m_arrSARI[j];
                this.m_arrSARI.Add(item.Klooni());
            }
        }
    }
}
