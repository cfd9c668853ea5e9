using System;
using System.Drawing;
using System.Windows.Forms;

using System.Windows.Forms.VisualStyles;



namespace PDF_Builder.tekstiboks {
    /// <summary>
    /// Class BELTAB joonistab tekstiboksi elemendi ('\t' tabulatsioonimärk).
    /// </summary>
    [Serializable]
    public class BELTAB : BELEMENT {

        /// <summary>
        /// Selle meetodi kutsub funktsioon BPARAGRAAF.Kirjasuuruta() välja kõigi BELMÄRK emenditele ja annab talle argumendina ette protsendi kehtiva kirjasuurusest.
        /// </summary>
        /// <param name="nSuum">Protsent kehtiva kirjasuurusest.</param>
        public void ArvutaSuurus(int nSuum) {
            StringFormat formaat;
            formaat = new StringFormat(StringFormat.GenericTypographic);
            formaat.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;
            Bitmap Joonis = new Bitmap(1, 1);
            Graphics gGraaf = Graphics.FromImage(Joonis);

            Font FONT = m_KIRI.TooKiri(nSuum, true);
            SizeF sizeSuurus = gGraaf.MeasureString("\t", FONT, 0, formaat);

            m_cSuurus.Width = (int)sizeSuurus.Width;
            m_nTõus = (int)RaamAken.TooTõus(gGraaf, FONT);

            FONT.Dispose();
            FONT = m_KIRI.TooKiri(nSuum, false);
            sizeSuurus = gGraaf.MeasureString("\t", FONT, 0, formaat);
            m_cSuurus.Height = (int)sizeSuurus.Height;
            FONT.Dispose();

            gGraaf.Dispose();
            Joonis.Dispose();
        }


        /// <summary>
        /// Joonistab BELTAB klassi elemendi.        
        /// </summary>
        /// <param name="ptNihe">
        /// Nihe rae esimese pikslist (X) ja esimesest uuele reale laskmise koordinaadist (Y) arvestades. Paraagrahvi esimese rea puhul on X = 0 ja tekstiboksi vasak/parem rõhtparameetri põhiselt 0 või 0 + paragrahvi vasak/parem taandepikkus. 
        /// <para>Teiste ridade puhul on X = paragrahi vasak/parem taandepikkus ning Y = eelmiste ridade kõrguste summa (kui asetseb ridade keskel).</para>
        /// </param>
        /// <param name="g">Graafika objekt.</param>
        /// <param name="nKõrgus">Joonestatava elemenit kõrgus.</param>
        /// <param name="bValitud">Element on valitud.</param>
        public void Joonista(Point ptNihe, Graphics g, int nKõrgus, bool bValitud) {
            Point ptAlgus = new Point(m_ptPositsioon.X + ptNihe.X, m_ptPositsioon.Y + ptNihe.Y);
            Rectangle recRas = new Rectangle(ptAlgus.X, ptAlgus.Y, m_cSuurus.Width, nKõrgus);
            if (bValitud) {
                g.FillRectangle(SystemBrushes.Highlight, recRas);
            } else if (m_nEsiletõst != 0x0FFFFFFF) {
                using (SolidBrush brTaust = new SolidBrush(ColorTranslator.FromWin32(m_nEsiletõst)))
                    g.FillRectangle(brTaust, recRas);
            }
        }
    }
}
