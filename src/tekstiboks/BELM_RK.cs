using System;
using System.Drawing;
using System.Windows.Forms;

using System.Windows.Forms.VisualStyles;



namespace PDF_Builder.tekstiboks {
    /// <summary>
    /// See klass ekstiboksi elementi - ÄLI - ühe märgi kohta.
    /// </summary>
    [Serializable]
    public class BELMÄRK : BELEMENT {
        /// <summary>
        /// Märk.
        /// </summary>
        public char m_sMärk;
        /// <summary>
        /// Märgi laius.
        /// </summary>
        public int m_nLaius;
        /// <summary>
        /// Indeksi korral teisendatud märgi kõrgus.
        /// </summary>
        public int m_nIndeksKõrgus; 


        public BELMÄRK() {
            m_sMärk = ' ';
            m_nIndeksKõrgus = 0;
        }



        /// <summary>
        /// Selle meetodi kutsub funktsioon BPARAGRAAF.Kirjasuuruta() välja kõigi BELMÄRK emenditele ja annab talle argumendina ette protsendi kehtiva kirjasuurusest.
        /// </summary>
        /// <param name="nSuum">Protsent kehtivast kirjasuurusest.</param>
        public void ArvutaSuurus(int nSuum) {
            StringFormat formaat;
            formaat = new StringFormat(StringFormat.GenericTypographic);
            formaat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            Bitmap Joonis = new Bitmap(1, 1);
            Graphics gGraaf = Graphics.FromImage(Joonis);

            Font FONT = m_KIRI.TooKiri(nSuum, true);
            SizeF sizeSuurus = gGraaf.MeasureString(m_sMärk.ToString(), FONT, 0, formaat);

            m_cSuurus.Width = (int)sizeSuurus.Width;
            m_nIndeksKõrgus = (int)sizeSuurus.Height;
            m_nTõus = (int)RaamAken.TooTõus(gGraaf, FONT);

            FONT = m_KIRI.TooKiri(nSuum, false);
            sizeSuurus = gGraaf.MeasureString(m_sMärk.ToString(), FONT, 0, formaat);
            m_cSuurus.Height = (int)sizeSuurus.Height;

            gGraaf.Dispose();
            Joonis.Dispose();

            m_nLaius = m_cSuurus.Width;
        }


        /// <summary>
        /// Joonistab BTEKSTIBOKS.PAINT() meetodi käigus BELMÄRK elemendi ekraanile.
        /// </summary>
        /// <param name="ptNihe">
        /// Nihe rae esimese pikslist (X) ja esimesest uuele reale laskmise koordinaadist (Y) arvestades. Paraagrahvi esimese rea puhul on X = 0 ja tekstiboksi vasak/parem rõhtparameetri põhiselt 0 või 0 + paragrahvi vasak/parem taandepikkus. 
        /// <para>Teiste ridade puhul on X = paragrahi vasak/parem taandepikkus ning Y = eelmiste ridade kõrguste summa (kui asetseb ridade keskel).</para>
        /// </param>
        /// <param name="g">Graafika objekt.</param>
        /// <param name="fReaTõus">Rea tõstuongi suurim väärtus.</param>
        /// <param name="bValitud">Kirje valimise parameeter</param>
        /// <param name="font">Kirjatüüp</param>
        public void Joonista(Point ptNihe, Graphics g, float fReaTõus, bool bValitud, Font font) {
            StringFormat formaat;
            formaat = new StringFormat(StringFormat.GenericTypographic);
            formaat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;

            Point ptAlgus = new Point(m_ptPositsioon.X + ptNihe.X, m_ptPositsioon.Y + ptNihe.Y);
            if (!(m_KIRI.m_bÜlaindeks || m_KIRI.m_bAlaindeks))
                ptAlgus.Y += (int)(fReaTõus  - m_nTõus);
            if (m_KIRI.m_bAlaindeks)
                ptAlgus.Y += m_cSuurus.Height - m_nIndeksKõrgus;
            Rectangle recMärk = new Rectangle(ptAlgus, m_cSuurus);
            Color cColor = Color.Empty;
            if (bValitud) {
                g.FillRectangle(SystemBrushes.Highlight, recMärk);
                cColor = SystemColors.HighlightText;
            } else if (m_nEsiletõst != 0x0FFFFFFF) {
                using (SolidBrush brTaust = new SolidBrush(ColorTranslator.FromWin32(m_nEsiletõst)))
                    g.FillRectangle(brTaust, recMärk);
                cColor = m_KIRI.TooKirjavärv();
            } else
                cColor = m_KIRI.TooKirjavärv();
            using (SolidBrush brMärk = new SolidBrush(cColor))
                g.DrawString(m_sMärk.ToString(), font, brMärk, ptAlgus, formaat);
            formaat.Dispose();
        }
    }
}
