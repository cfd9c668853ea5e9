
namespace PDF_Builder.element
{
    /// <summary>
    ///     PARTAB - tabelaatori parameetrid
    /// </summary>
    public class PARTAB
    {
        //Andmed
        #region andmed
        public MÕÕT m_mVÄÄRTUS;             //tabelaatori väärtus
        #endregion //andmed

        //Standard
        #region standard
        //Konstruktor
        /// <summary>
        ///     Konstruktor
        /// </summary>
        public PARTAB()
        {
            m_mVÄÄRTUS = new MÕÕT();
        }
        #endregion //standard

        #region KLooni
        //Klooni
        /// <summary>
        ///     Klooni
        /// </summary>
        public PARTAB Klooni()
        {
            return new PARTAB() { m_mVÄÄRTUS = m_mVÄÄRTUS.Klooni() };
        }
        #endregion //KLooni
    }
}
