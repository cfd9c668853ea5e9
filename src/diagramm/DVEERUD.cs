/*
 * Column settings: pixel width for wrapping and scrolling, and a hidden flag.
 */
namespace PDF_Builder.diagramm
{
    public class DVEERUD
    {
        public int m_nLaius;
        public bool m_bPeidetud;

        public DVEERUD()
        {

        }
    }
}
