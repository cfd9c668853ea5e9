using System;
using System.Collections.Generic;

namespace PDF_Builder.tekstiboks {
    /// <summary>
    /// See klass hoiab infot ühtsest reast tekstiboksis.
    /// </summary>    
    [Serializable]
    public class BRIDA {
        /// <summary>
        /// BELEMENT tüüpi list.
        /// </summary>
        public List<BELEMENT> m_arrELEMENT;
        /// <summary>
        /// Viit paragrahvile BPARAGRAAF, kuhu rida kuulub.
        /// </summary>
        public BPARAGRAAF m_PARAGRAAF;
        /// <summary>
        /// Rea kõrgus.
        /// </summary>
        public int m_nKõrgus;        
        /// <summary>
        /// Rea tõus.
        /// </summary>
        public int m_nTõus;

        public BRIDA() {
            m_arrELEMENT = new List<BELEMENT>();
            m_PARAGRAAF = null;
            m_nKõrgus = 0;
            m_nTõus = 0;
        }
    }
}
