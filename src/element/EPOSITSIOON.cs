/*
 * Plain holder for an element together with its row, column, page and sheet numbers and three
 * rectangles around it.
 */
using System.Drawing;

namespace PDF_Builder.element
{
    public class EPOSITSIOON
    {
        public Rectangle m_rElementReaga;
        public Rectangle m_rElementKoguReaga;
        public Rectangle m_rElementKogu;
        public ELEMENT m_ELEMENT;
        public int m_nVeerg;
        public int m_nRida;
        public int m_nLehekülg;
        public int m_nLeht;

        public EPOSITSIOON()
        {
        }
    }
}
