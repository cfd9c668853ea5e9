using System;
using System.Drawing;
using System.Windows.Forms;

using System.Windows.Forms.VisualStyles;



namespace PDF_Builder.tekstiboks {
    /// <summary>
    /// See klass hoiab tekstidele rakendatavaid kirjatüübi isandusmääranguid. 
    /// <para>Klass on lisatud eraldi, et probleemideta isandusi kopeerida, lahti siduda teistest klasslitest.</para>
    /// </summary>
    [Serializable]
    public class BKIRI {
        /// <summary>
        /// Kirjatüüp.
        /// Kehtiv väärtus loetakse süsteemi 'System.Drawi.FontFamily(…)' klassi kaudu kui 'System.Drawing.FontStyle.Regular' kirjastiil. Punktis rakendatakse siis järgmisi atribuute.
        /// </summary>
        public string m_strKirjatüüp;
        /// <summary>
        /// Kirja suurus, punktides.
        /// </summary>
        public int m_nSuurus;
        /// <summary>
        /// Paks kiri kui tõene on atribuut, siis kasutatakse paksu kirja.
        /// </summary>
        public bool m_bPaks;
        /// <summary>
        /// Kaldkiri kui tõene on atribuut, siis on kasutusel kaldkiri.
        /// </summary>
        public bool m_bKaldkiri;
        /// <summary>
        /// Allakriipsutus kui tõene on atribuut, siis kasutatakse allakriipsutust.
        /// </summary>
        public bool m_bAllakriipsutatud;
        /// <summary>
        /// Läbikriipsutatud kui tõene on atribuut, siis kasutatakse läbikriipsutust.
        /// </summary>
        public bool m_bLäbikriipsutatud;
        /// <summary>
        /// Ülaindeksi kirjatüüp, kui tõene on atribuut, siis teisendatakse märk ülaindeksisse.
        /// </summary>
        public bool m_bÜlaindeks;
        /// <summary>
        /// Alaindeksi kirjatüüp, kui tõene on atribuut, siis teisendatakse märk alaindeksisse.
        /// </summary>
        public bool m_bAlaindeks;
        /// <summary>
        /// Kirja värv.
        /// </summary>
        public int m_nKirjavärv;


        public BKIRI() {
            m_strKirjatüüp = "Arial";
            m_nSuurus = 13;
            m_bPaks = false;
            m_bKaldkiri = false;
            m_bAllakriipsutatud = false;
            m_bLäbikriipsutatud = false;
            m_bÜlaindeks = false;
            m_bAlaindeks = false;
            m_nKirjavärv = 0x0FFFFFFF;
        }



        /// <summary>
        /// See võrdleb kahte tekstiboksi elemendis (BELMÄRK ja BELTAB) kehtivTAL KIRJASTIILI.
        /// </summary>
        /// <param name="kiri">Teine võrreldav kirjastiil.</param>
        /// <returns>Kaks kirjastiili on samad true või ei ole samad false.</returns>
        public bool Võrdle(BKIRI kiri) {
            if (m_strKirjatüüp == kiri.m_strKirjatüüp &&
                m_nSuurus == kiri.m_nSuurus &&
                m_bPaks == kiri.m_bPaks &&
                m_bKaldkiri == kiri.m_bKaldkiri &&
                m_bAllakriipsutatud == kiri.m_bAllakriipsutatud &&
                m_bLäbikriipsutatud == kiri.m_bLäbikriipsutatud &&
                m_bÜlaindeks == kiri.m_bÜlaindeks &&
                m_bAlaindeks == kiri.m_bAlaindeks &&
                m_nKirjavärv == kiri.m_nKirjavärv
                )
                return true;
            else
                return false;
        }



        /// <summary>
        /// See funktsioon luuakse koopia BKIRI(Kirjastiili) klassi elementist.
        /// </summary>
        /// <returns>BKIRIST luuakse uus BKIRI tekst.</returns>
        public BKIRI Klooni() {
            return new BKIRI() {
                m_strKirjatüüp = this.m_strKirjatüüp,
                m_nSuurus = this.m_nSuurus,
                m_bPaks = this.m_bPaks,
                m_bKaldkiri = this.m_bKaldkiri,
                m_bAllakriipsutatud = this.m_bAllakriipsutatud,
                m_bLäbikriipsutatud = this.m_bLäbikriipsutatud,
                m_bÜlaindeks = this.m_bÜlaindeks,
                m_bAlaindeks = this.m_bAlaindeks,
                m_nKirjavärv = this.m_nKirjavärv,
            };
        }



        /// <summary>
        /// See funktsioon tagastab kehtiva kirjatüübiga kirjatüübi. Funktsioon kasutatakse peamiselt kui protsent kehtivast kirjatüübist tuleb lisada parameeter.
        /// </summary>
        /// <param name="nSuum">Protsent kehtiva kirjatüübi suurusest.</param>
        /// <param name="bIndeks">Üla- või alaindeksi puhul 70% kehtivast kirjasuurusest.</param>
        /// <returns>Kirjatüüp-kirjastiil kehtivalt muudetud kirjatüübiga.</returns>
        public Font TooKiri(int nSuum, bool bIndeks) {
            Font FONT = null;
            int nDeltaSuurus = m_nSuurus * nSuum / 100;
            if (bIndeks)
                if (m_bÜlaindeks || m_bAlaindeks)
                    nDeltaSuurus = nDeltaSuurus * 70 / 100;
            try {
                FontFamily fontFamily = new FontFamily(m_strKirjatüüp);
                FontStyle fontstyle = FontStyle.Regular;
                if (m_bPaks)
                    fontstyle |= FontStyle.Bold;
                if (m_bKaldkiri)
                    fontstyle |= FontStyle.Italic;
                if (m_bAllakriipsutatud)
                    fontstyle |= FontStyle.Underline;
                if (m_bLäbikriipsutatud)
                    fontstyle |= FontStyle.Strikeout;
                if (!fontFamily.IsStyleAvailable(fontstyle))
                    FONT = new Font(fontFamily, nDeltaSuurus);
                else
                    FONT = new Font(fontFamily, (float)nDeltaSuurus, fontstyle);
            } catch {
                FONT = new Font(SystemFonts.DefaultFont.FontFamily, (float)nDeltaSuurus);
            }
            return FONT;
        }



        /// <summary>
        /// Tagastab kehtiva kirja värvi.
        /// </summary>
        /// <returns>Kirja värv.</returns>
        public Color TooKirjavärv() {
            if (m_nKirjavärv == 0x0FFFFFFF)
                return Color.FromArgb(0, 0, 0);
            else
                return ColorTranslator.FromWin32(m_nKirjavärv);
        }
    }
}
