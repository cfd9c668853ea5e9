/*
 * Holds one element's layout and style data in public fields: two sizes, a position, a float, a
 * KIRI, an int and a PARRIDA, each given a fresh default by the constructor.
 */
using System.Drawing;

namespace PDF_Builder.element
{
    public class ELEMENT
    {
        public System.Drawing.Size m_cSuurus;
        public System.Drawing.Size m_cSuurus100;
        public System.Drawing.Point m_ptPositsioon;
        public float m_fTõus;
        public KIRI m_KIRI;
        public int m_nEsiletõst;
        public PARRIDA m_PARRIDA;

        public ELEMENT()
        {
            this.m_cSuurus = new System.Drawing.Size();
            this.m_cSuurus100 = new System.Drawing.Size();
            this.m_ptPositsioon = new System.Drawing.Point();
            this.m_fTõus = 0f;
            this.m_KIRI = new PDF_Builder.element.KIRI();
            // Starts at 0x0FFFFFFF, the same value the color controls in this program draw as
            // Auto.
            this.m_nEsiletõst = 0x0FFFFFFF;
            this.m_PARRIDA = new PDF_Builder.element.PARRIDA();
        }
    }  
}
