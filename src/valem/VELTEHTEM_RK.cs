using System;
using System.Windows.Forms;
using System.Drawing;

namespace PDF_Builder.valem
{
    [Serializable]
    public class VELTEHTEMÄRK : VELEMENT     // Märk
    {
        public enum TÜÜP { PLUSS = 1, MIINUS = 2, KORDA = 4, JAGADA = 5, VÕRDUB = 6 }   // Tehtemärgid

        public TÜÜP m_Tüüp;                    // Tehtemärgi kood

        // --------------------------------------------------------------------
        // Arvutan suuruse
        // --------------------------------------------------------------------

        public void ArvutaSuurus(int nSuum)
        {
            // Suuruse salvestamine

            StringFormat fmt = new StringFormat(StringFormat.GenericTypographic);   // Format
            fmt.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;  // Format

            Bitmap bm = new Bitmap(1, 1);                               // Temporary bitmap
            Graphics gr = Graphics.FromImage(bm);                       // Pintsel

            char chChar = '\0';               // Tähemärk

            switch (m_Tüüp)                        // Tehtemärgi tüüp
            {
                case TÜÜP.PLUSS:
                    chChar = ((char)37);
                    break;
                case TÜÜP.MIINUS:
                    chChar = ((char)38);
                    break;
                case TÜÜP.KORDA:
                    chChar = ((char)39);
                    break;
                case TÜÜP.JAGADA:
                    chChar = ((char)40);
                    break;
                case TÜÜP.VÕRDUB:
                    chChar = ((char)41);
                    break;
            }

            Font fn = new Font(RaamAken.g_FontMatKogumik.Families[0], (float)(m_KIRI.m_nSuurus * 1.50 * nSuum / 100)); // Font
            SizeF sz = gr.MeasureString(chChar.ToString(), fn, 0, fmt);     // Lahter

            m_cSuurus = new Size((int)sz.Width, (int)sz.Height);            // Suurus
            m_nBaasJoon = (int)(m_cSuurus.Height / 2);                      // Rea kerimisjoon

            // Temp objektide vabastan

            fn.Dispose();                                                   // Vabastan fondi
            fmt.Dispose();                                                  // Vabastan formaadi
            gr.Dispose();                                                   // Vabastan pintsel
            bm.Dispose();                                                   // Vabastan bitmap
        }

        // --------------------------------------------------------------------
        // Joonistan 
        // --------------------------------------------------------------------

        // g       - graafikaobjekt
        // bValitud- kas element on valitud (tuleb omale taust joonistada)
        // nSuum   - kui suur on suum
        // ptNihe  - valemit joonistatakse teise valemi sisse

        public void Joonista(Graphics g, bool bValitud, int nSuum, Point ptNihe)
        {
            // Asukoht

            StringFormat fmt = new StringFormat(StringFormat.GenericTypographic);   // Format
            fmt.FormatFlags = StringFormatFlags.MeasureTrailingSpaces;              // Format

            Point ptAsukoht = m_ptPos;    // Joonistamise asukoht
            ptAsukoht.Offset(ptNihe);     // Nihutan - kuna võib olla valemis valemis

            // Objekte

            Color clr = Color.Empty;      // Värv

            if (bValitud)                 // Tuleb valitud element
            {
                Rectangle rValitud = new Rectangle(ptAsukoht, m_cSuurus);    // Valitud ala
                g.FillRectangle(SystemBrushes.Highlight, rValitud);        // Valitud ala
                clr = SystemColors.HighlightText;   // Temast tuleksid valitud
            }
            else                          // Kui element on valimata
            {
                clr = Color.Blue;         // Märgid
            }

            // Märk

            char chChar = '\0';               // Tähemärk

            switch (m_Tüüp)                   // Sinu märk
            {
                case TÜÜP.PLUSS:
                    chChar = ((char)37);
                    break;
                case TÜÜP.MIINUS:
                    chChar = ((char)38);
                    break;
                case TÜÜP.KORDA:
                    chChar = ((char)39);
                    break;
                case TÜÜP.JAGADA:
                    chChar = ((char)40);
                    break;
                case TÜÜP.VÕRDUB:
                    chChar = ((char)41);
                    break;
            }

            using (Font fn = new Font(RaamAken.g_FontMatKogumik.Families[0], (float)(m_KIRI.m_nSuurus * 1.50 * nSuum / 100))) // Font
            using (SolidBrush br = new SolidBrush(clr))                                     // Pintsel
                g.DrawString(chChar.ToString(), fn, br, ptAsukoht, fmt);                    // Joonistan märgi
            fmt.Dispose();                                                  // Vabastan formaadi
        }
    }
}
