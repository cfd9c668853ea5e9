/*
 * Describes a page as an orientation plus six MÕÕT values: width, height and four margins. The
 * constructor fills in defaults: portrait, 21.00 × 29.70 cm, and 1.50 cm for every margin. Klooni
 * copies each measure through MÕÕT.Klooni. TooLaius and TooKõrgus give the space left inside the
 * margins at a given zoom.
 */
namespace PDF_Builder.element
{
    public class LEHT
    {
        public ORIENTATSIOON m_ORIENTATSIOON;   // portree maastik
        public MÕÕT m_mLaius;      // lehe laius
        public MÕÕT m_mKõrgus;     // lehe kõrgus
        public MÕÕT m_mVasak;      // vasak veeris
        public MÕÕT m_mÜla;        // ylemine veeris
        public MÕÕT m_mParem;      // parem veeris
        public MÕÕT m_mAla;        // alumine veeris

        public enum ORIENTATSIOON
        {
            PORTREE = 0x01,
            MAASTIK = 0x02,
        }

        public LEHT()
        {
            m_ORIENTATSIOON = ORIENTATSIOON.PORTREE;

            m_mLaius = new MÕÕT();
            m_mKõrgus = new MÕÕT();
            m_mVasak = new MÕÕT();
            m_mÜla = new MÕÕT();
            m_mParem = new MÕÕT();
            m_mAla = new MÕÕT();

            // default
            m_mVasak.SätiMõõt("1,50 cm", MÕÕT.MÕÕTÜHIK.CM);
            // Each margin gets its own MÕÕT object, so changing one margin leaves the others
            // unchanged.
            m_mParem.SätiMõõt("1,50 cm", MÕÕT.MÕÕTÜHIK.CM);
            m_mÜla.SätiMõõt("1,50 cm", MÕÕT.MÕÕTÜHIK.CM);
            m_mAla.SätiMõõt("1,50 cm", MÕÕT.MÕÕTÜHIK.CM);

            // default
            m_mLaius.SätiMõõt("21,00 cm", MÕÕT.MÕÕTÜHIK.CM);
            // The values are passed as text with a comma decimal separator and parsed by SätiMõõt.
            m_mKõrgus.SätiMõõt("29,70 cm", MÕÕT.MÕÕTÜHIK.CM);
        }
        // klooni
        public LEHT Klooni()
        {
            // The new page first gets the constructor defaults, and every field is then replaced
            // with a copy of this page's value.
            LEHT lehtTulemus = new LEHT();

            lehtTulemus.m_ORIENTATSIOON = m_ORIENTATSIOON;

            lehtTulemus.m_mLaius = m_mLaius.Klooni();
            lehtTulemus.m_mKõrgus = m_mKõrgus.Klooni();
            lehtTulemus.m_mVasak = m_mVasak.Klooni();
            lehtTulemus.m_mParem = m_mParem.Klooni();
            lehtTulemus.m_mÜla = m_mÜla.Klooni();
            lehtTulemus.m_mAla = m_mAla.Klooni();

            return lehtTulemus;
        }

        public int TooLaius(int nSuum)
        {
            // Usable width is the page width minus both side margins, each taken at the same zoom.
            return m_mLaius.TooMõõt(nSuum) -
                (m_mVasak.TooMõõt(nSuum) + m_mParem.TooMõõt(nSuum));
        }
        public int TooKõrgus(int nSuum)
        {
            return m_mKõrgus.TooMõõt(nSuum) - 
                (m_mÜla.TooMõõt(nSuum) + m_mAla.TooMõõt(nSuum));
        }
    }
}
