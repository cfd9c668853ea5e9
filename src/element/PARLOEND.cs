/*
 * Keeps the settings for a paragraph's list marker, either a bullet or a number, together with
 * marker sizes measured from them. m_lSuurus is filled only by ArvutaSuurus, which measures a
 * sample marker with m_KIRI at the given zoom and at 100. Those sizes therefore reflect the type
 * and font as of its last call. Klooni carries the cached sizes over as they stand, and Joonista
 * draws marker text with a font and colour supplied by the caller.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace PDF_Builder.element
{
    //PARLOEND - loendi parameetrid
    /// <summary>
    ///     PARLOEND - loendi parameetrid
    /// </summary>
    public class PARLOEND
    {
        //LSUURUS - loendi suurus
        /// <summary>
        ///     LSUURUS - loendi suurus
        /// </summary>
        public struct LSUURUS
        {
            /// <summary>
            /// Both sizes are whole pixels truncated from MeasureString, one at the zoom passed to
            /// ArvutaSuurus and one at 100. m_nTõus holds what RaamAken.TooTõus returned for the
            /// zoomed font.
            /// </summary>
            public Size m_cSuurus;                  //vaike suurus
            public Size m_cSuurus100;               //suurus 100 suurusastmega
            public int m_nTõus;
        }

        //Loendi tüüp
        /// <summary>
        ///     Loendi tüüp
        /// </summary>
        public enum TÜÜP
        {
            /// <summary>
            /// With POLE, ArvutaSuurus leaves both sizes and m_nTõus at zero.
            /// </summary>
            POLE = 0,
            TÄPP = 1,
            NUMBER = 2,
        }

        #region andmed
        public TÜÜP m_TÜÜP;                             //loendi tüüp
        public int m_nAlgusNumber;                      //loendi algusnumber 
        public KIRI m_KIRI;                             //loendi kiri
        public LSUURUS m_lSuurus;                       //loendi suurus
        #endregion //andmed

        #region standard
        public PARLOEND()
        {
            m_TÜÜP = TÜÜP.POLE;
            m_nAlgusNumber = -1;
            m_KIRI = new KIRI();
            // The list font starts with the typeface name Symbol.
            m_KIRI.m_strKirjatüüp = "Symbol";
            m_lSuurus = new LSUURUS();
        }
        #endregion //standard

        #region loendi suurus
        
        #region ArvutaSuurus
        /// <summary>
        ///     ArvutaSuurus - arvutab pildi suuruse
        /// </summary>
        /// <param name="nSuum">suuruse astmetes</param>
        public void ArvutaSuurus(int nSuum)
        {
            Bitmap bm = new Bitmap(1, 1);
            Graphics g = Graphics.FromImage(bm);

            // Reset first so that POLE, or any value the switch does not handle, ends with zero
            // sizes rather than those of an earlier call.
            m_lSuurus.m_cSuurus = new Size(0, 0);                              //vaikeseade - loendit ei ole
            m_lSuurus.m_cSuurus100 = new Size(0, 0);
            m_lSuurus.m_nTõus = 0;
            
            switch (m_TÜÜP)
            {
                case TÜÜP.TÄPP:
                    // The measured text is the dot followed by two spaces, so the width includes
                    // the gap before the paragraph text.
                    string strTäpp = "·" + "  ";
                    Font fTäpp = m_KIRI.TooFont(nSuum, true);
                    SizeF szTäpp = g.MeasureString(strTäpp, fTäpp);
                    m_lSuurus.m_cSuurus = new Size((int)szTäpp.Width, (int)szTäpp.Height);
                    m_lSuurus.m_nTõus = (int)RaamAken.TooTõus(g, fTäpp);

                    Font fTäpp100 = m_KIRI.TooFont(100, true);
                    SizeF szTäpp100 = g.MeasureString(strTäpp, fTäpp100);
                    m_lSuurus.m_cSuurus100 = new Size((int)szTäpp100.Width, (int)szTäpp100.Height);
                    break;

                case TÜÜP.NUMBER:
                    // A fixed three-digit sample with its period and space is measured, so the
                    // reserved width does not depend on the list's actual numbers.
                    string strNumber = "000. ";
                    Font fNumber = m_KIRI.TooFont(nSuum, true);
                    SizeF szNumber = g.MeasureString(strNumber, fNumber);
                    m_lSuurus.m_cSuurus = new Size((int)szNumber.Width, (int)szNumber.Height);
                    m_lSuurus.m_nTõus = (int)RaamAken.TooTõus(g, fNumber);

                    Font fNumber100 = m_KIRI.TooFont(100, true);
                    SizeF szNumber100 = g.MeasureString(strNumber, fNumber100);
                    m_lSuurus.m_cSuurus100 = new Size((int)szNumber100.Width, (int)szNumber100.Height);
                    break;
            }

            // The Graphics is disposed before the bitmap it was made from.
            g.Dispose();
            bm.Dispose();
        }
        
        #endregion //ArvutaSuurus

        #endregion //loendi suurus

        #region KLOONI
        //Klooni
        /// <summary>
        ///     Klooni
        /// </summary>
        public PARLOEND Klooni()
        {
            // LSUURUS is a struct, so assigning it copies the sizes. The font comes from
            // m_KIRI.Clone() rather than sharing the same reference.
            return new PARLOEND() 
            { 
                m_TÜÜP = m_TÜÜP, 
                m_nAlgusNumber = m_nAlgusNumber, 
                m_lSuurus = m_lSuurus,
                m_KIRI = (KIRI)m_KIRI.Clone() 
            };
        }
        
        #endregion //KLOONI

        
        #region JOONISTAMINE
        //Joonista
        /// <summary>
        ///     Joonista
        /// </summary>
        /// <param name="strTekst">tekst</param>
        /// <param name="ptNihe">nihe paikast, kus joonistab</param>
        /// <param name="g">elementi joonistamise graafik</param>
        /// <param name="font">kiri</param>
        /// <param name="cl">värv</param>
        public void Joonista(string strTekst, Point ptNihe, Graphics g, Font font, Color cl)
        {
            StringFormat format = new StringFormat(StringFormat.GenericTypographic);
            // Assigning FormatFlags replaces the flags copied from GenericTypographic with
            // MeasureTrailingSpaces alone, so trailing spaces in the marker text are included when
            // it is measured.
            format.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;

            // A new SolidBrush is made from cl on each call, and the text is drawn starting at
            // ptNihe.
            g.DrawString(strTekst, font, new SolidBrush(cl), ptNihe, format);
        }
        
        
        #endregion //JOONISTAMINE
    }
}
