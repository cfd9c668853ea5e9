using System;
using System.Drawing;

namespace PDF_Builder.valem
{
    [Serializable]
    public class VELEMENT
    {
        public Size      m_cSuurus;   // elemendi mõõtmed
        public Point     m_ptPos;     // elemendi koordinaadid
        public VKIRI     m_KIRI;      // kirja sätted
        public int       m_nTasand;   // kõrgus üle põhijoone
        public int       m_nBaasJoon; // põhijoone kaugus elemendi ülaservast

        public VELEMENT() : base()
        {
            m_KIRI = new VKIRI();
        }
    }
}
