/*
 * Row settings: pixel height, hidden flag, and content-driven auto height.
 */
namespace PDF_Builder.diagramm
{
    public class DREAD
    {
        public int m_nKõrgus;
        public bool m_bPeidetud;
        public bool m_bAutoSuurus;

        public DREAD()
        {

        }
    }
}
