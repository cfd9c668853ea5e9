/*
 * One wrapped cell line: its elements, height, largest m_nTõus and source paragraph.
 */
using System.Collections.Generic;

namespace PDF_Builder.diagramm
{
    public class DRIDA
    {
        public List<DELEMENT> m_arrELEMENT;
        public int m_nKõrgus;
        public int m_nTõus;
        public DLÕIK m_LÕIK;

        public DRIDA()
        {
            m_arrELEMENT = new List<DELEMENT>();
        }
    }
}
