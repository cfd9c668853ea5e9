using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;

namespace PDF_Builder.tekstiboks
{
    [Serializable]
    public class BELEMENT      // Element
    {
        public Size m_cSuurus;               // Elemendi suurus
        public Point m_ptPositsioon;              // Elemendi positsioon
        public int m_nTõus;                // Tõus
        public BKIRI m_KIRI;                // Kirja atr.
        public int m_nEsiletõst;           // Esiletõsta värv
        public BRIDA m_RIDA;                // Rida, kuhu element kuulub

        // --------------------------------------------------------------------
        // Konstruktor
        // --------------------------------------------------------------------

        public BELEMENT()                   // Element
        {
            m_cSuurus = new Size();              // Elemendi suurus
            m_ptPositsioon = new Point();             // Elemendi positsioon
            m_nTõus = 0;                    // Tõus
            m_KIRI = new BKIRI();               // Kirja atr.
            m_nEsiletõst = 0x0FFFFFFF;      // Esiletõsta värv (puudub)
            m_RIDA = null;                  // Kes rida kuulub
        }
    }
}
