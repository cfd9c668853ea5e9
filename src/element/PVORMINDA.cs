namespace PDF_Builder.element
{
    //PVORMINDA - parsle vorminda
    /// <summary>
    ///     PVORMINDA - parsle vorminda
    /// </summary>
    public class PVORMINDA
    {
        //Tüübid
        #region tüübid
        public enum TÜÜP
        {
            LÕIK = 1,           //muudetakse lõiku vastavalt oDATA väärtusele
            JOONDUS,            //muudetakse joondust
            LOENDTÜÜP,          //muudetakse loendi tüüpi                        
            LOEND,              //lisatakse loend
            REAVAHE,            //seatakse reavahe
            TAANEVASAK,         //seatakse vasaku poolne täane
            TAANEPAREM,         //seatakse parem poolne täane
            TAANETAANDRIDA,     //seatakse taandrea taane
            TAANDRIDA,          //seatakse terve lõigu taandrida
            TABULAATOR          //seatakse tabulaator
        }
        #endregion //tüübid

        //Andmed
        #region andmed
        public TÜÜP m_TÜÜP;             //vormindamise tüüp
        public object m_oVäärtus;       //vormindamise väärtus        
        #endregion //andmed

        //Standard
        #region standard
        //Konstruktor
        /// <summary>
        ///     Konstruktor
        /// </summary>
        public PVORMINDA()
        {
        }
        #endregion //standard
    }
}
