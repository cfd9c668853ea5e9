/*
 * Serializable copy of a diagram's title, type, labels and series. SätiKoopia fills it from an
 * ELDIAGRAMM and TooKoopia writes it back into one, and both directions clone each SILDID and SARI
 * with Klooni instead of sharing them.
 */
using System;
using System.Collections.Generic;
using PDF_Builder.element;

namespace PDF_Builder.objekt
{
    [Serializable]
    public class LÕIKDIAGRAMM
    {
        public List<SARI> m_arrSARI;
        public List<SILDID> m_arrSILDID;
        public string m_strPealkiri;
        public ELDIAGRAMM.TÜÜP m_TÜÜP;

        public LÕIKDIAGRAMM()
        {
            this.m_arrSARI = new List<SARI>();
            this.m_arrSILDID = new List<SILDID>();
        }

        /// <summary>
        /// Appends to the target's existing lists rather than replacing them, so the target needs
        /// empty label and series lists to avoid duplicates.
        /// </summary>
        public void TooKoopia(ELDIAGRAMM diagramm)
        {
            diagramm.m_strPealkiri = this.m_strPealkiri;
            diagramm.m_TÜÜP = this.m_TÜÜP;
            for (int i = 0; i < this.m_arrSILDID.Count; i++)
            {
                diagramm.m_arrSILDID.Add(this.m_arrSILDID[i].Klooni());
            }
            for (int j = 0; j < this.m_arrSARI.Count; j++)
            {
                diagramm.m_arrSARI.Add(this.m_arrSARI[j].Klooni());
            }
        }

        /// <summary>
        /// Likewise appends, so calling it twice on one object doubles every label and series.
        /// </summary>
        public void SätiKoopia(ELDIAGRAMM diagramm)
        {
            this.m_strPealkiri = diagramm.m_strPealkiri;
            this.m_TÜÜP = diagramm.m_TÜÜP;
            for (int i = 0; i < diagramm.m_arrSILDID.Count; i++)
            {
                this.m_arrSILDID.Add(diagramm.m_arrSILDID[i].Klooni());
            }
            for (int j = 0; j < diagramm.m_arrSARI.Count; j++)
            {
                this.m_arrSARI.Add(diagramm.m_arrSARI[j].Klooni());
            }
        }
    }
}
