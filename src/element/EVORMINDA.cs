/*
 * Pairs a formatting kind from TÜÜP with an untyped m_oVäärtus; the runtime type of the value
 * depends on the kind and is not checked here.
 */
namespace PDF_Builder.element
{
    /// <summary>
    /// muudab elemendi formaadi.
    /// </summary>
    public class EVORMINDA
    {
        public TÜÜP m_TÜÜP;
        public object m_oVäärtus;

        public enum TÜÜP
        {
            KIRI = 1,
            KIRJATÜÜP = 2,
            KIRJASUURUS = 3,
            PAKS = 4,
            KALDKIRI = 5,
            ALLAJOONITUD = 6,
            LÄBIJOONITUD = 7,
            KIRJAVÄRV = 8,
            ESILETÕST = 9,
            ÜLAINDEKS = 10,
            ALAINDEKS = 11,
        }

        public EVORMINDA()
        {
        }
    }
}
