using System.Collections.Generic;

namespace PDF_Builder.element
{
    //PARRIDA - rea parameetred
    /// <summary>
    ///     PARRIDA - rea parameetred
    /// </summary>
    public class PARRIDA
    {
        #region Andmed
        public int m_nKõrgus;                       //rea kõrgus
        public int m_nKõrgus100;                    //kõrgus 100 suurusastmega
        public float m_fTõus;                       //tõus reast allajoone kuni jõetakse läbi suhtetõus * tekstisuurus

        public int m_nTekstiKõrgus;                 //tekstisuurus

        public int m_nTekstiKõrgus100;              //100 suurusastmega


        public LÕIK m_Lõik;                         //viide lõigule

        public List<ELEMENT> m_arrELEMENT;          //reas olevad elemendid

        public bool m_bEsimeneRida;                 //näitab, et on esimene rida
        public bool m_bViimaneRida;                 //näitab, et on viimane rida

        public int m_nLaius;                        //rea laius (koos loendiga)
        #endregion //Andmed

        #region Konstruktor
        public PARRIDA()
        {
            m_arrELEMENT = new List<ELEMENT>();
        }
        #endregion //Konstruktor
    }
}
