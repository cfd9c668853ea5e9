
/*
 * Holds a paragraph's formatting: alignment, left and right indents, the indent mode with its
 * first-line indent, space before and after, and line spacing. The spacing carries a multiplier
 * that applies when it is MITMEKORDNE. Every length is a MÕÕT in pixels, and Klooni duplicates
 * each one through MÕÕT.Klooni. A copied paragraph therefore never shares a measurement object
 * with its source.
 */
namespace PDF_Builder.element
{
    /// <summary>
    ///     PARLÕIK - lõigu parameetrid
    /// </summary>
    public class PARLÕIK
    {
        #region Tüübid

        public enum JOONDUS
        {
            /// <summary>
            /// Numbering starts at 1, so 0 is not a named alignment. The same holds for REAVAHE
            /// below, while TAANE starts with POLE at 0.
            /// </summary>
            VASAKUL = 1,
            KESKEL,
            PAREMAL,
            RÖÖBITI
        }

        public enum REAVAHE
        {
            ÜKSIK = 1,
            POOLTEIST,
            KAKSIK,
            MITMEKORDNE
        }

        //Tääne
        public enum TAANE
        {
            POLE = 0,
            ESIREATAANE,            //esirea täane (edasi lükkamine)
            LÕIGUTAANE              //terve lõigu täane
        }

        #endregion //Tüübid


        //Andmed
        #region andmed
        public JOONDUS m_JOONDUS;               //joondus
        public MÕÕT m_mVasak;                   //vasak indent
        public MÕÕT m_mParem;                   //parem indent

        public TAANE m_TAANE;                   //täane
        public MÕÕT m_mTaandrida;               //esirea taane
        public MÕÕT m_mEnne;                    //Space Before
        public MÕÕT m_mPärast;                  //Space After
        
        public REAVAHE m_REAVAHE;               //reavahe
        public double m_dMitmekordne;           //Reavahe milikordne kui m_REAVAHE = MITMEKORDNE
        #endregion andmed

        #region standard
        /// <summary>
        /// Defaults to left alignment, zero-pixel indents and spacing, no indent mode, and
        /// POOLTEIST line spacing with the multiplier at 1.0.
        /// </summary>
        public PARLÕIK()
        {
            m_JOONDUS = JOONDUS.VASAKUL;
            m_mVasak = new MÕÕT();
            m_mParem = new MÕÕT();

            m_TAANE = TAANE.POLE;
            m_mTaandrida = new MÕÕT();
            m_mEnne = new MÕÕT();
            m_mPärast = new MÕÕT();

            m_REAVAHE = REAVAHE.POOLTEIST;
            m_dMitmekordne = 1.0;
        }
        #endregion standard

        #region KLOONI
        //Klooni
        /// <summary>
        ///     Klooni
        /// </summary>
        public PARLÕIK Klooni()
        {
            // Enum and double fields copy by value. Each MÕÕT goes through its own Klooni call,
            // which throws if that field has been set to null.
            return new PARLÕIK() 
            {
                m_JOONDUS = m_JOONDUS, 
                m_mVasak = m_mVasak.Klooni(), 
                m_mParem = m_mParem.Klooni(), 
                m_TAANE = m_TAANE,
                m_mTaandrida = m_mTaandrida.Klooni(), 
                m_mEnne = m_mEnne.Klooni(), 
                m_mPärast = m_mPärast.Klooni(), 
                m_REAVAHE = m_REAVAHE,
                m_dMitmekordne = m_dMitmekordne 
            };
        }
        #endregion //KLOONI
    }
}
