using System;
using System.Drawing;

namespace PDF_Builder.valem
{
    // Valemi osa indeks: element ja tema ala

    [Serializable]
    public class INDEKSELEMENT
    {
        public VELEMENT m_Element;                   // Element
        public Rectangle m_rElement;                 // Elemendi ala
    }
}
