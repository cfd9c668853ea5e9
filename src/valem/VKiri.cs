using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDF_Builder.valem
{
    [Serializable]
    public class VKIRI
    {
        public string m_strKirjatüüp;      // Kirja tüüp
        public int m_nSuurus;              // Kirja suurus
        public bool m_bPaks;               // Kirja paksus
        public bool m_bKaldkiri;           // Kirja kaldkiri
        public bool m_bAllaJoonitud;       // Teksti all joonimine
        public bool m_bLäbiJoonitud;       // Teksti läbitõmbamine
        public int m_nKirjavärv;           // Kirjavärv

        // --------------------------------------------------------------------
        // Konstruktor
        // --------------------------------------------------------------------

        public VKIRI()
        {
            m_strKirjatüüp = "Arial";      // Kirja tüüp
            m_nSuurus = 13;                // Kirja suurus
            m_bPaks = false;               // Kirja paksus
            m_bKaldkiri = false;           // Kirja kaldkiri
            m_bAllaJoonitud = false;       // Teksti all joonimine
            m_bLäbiJoonitud = false;       // Teksti läbitõmbamine

            m_nKirjavärv = 0x0FFFFFFF;           // Kirjavärv (vaikimisi must)
        }

        // ----------------------------------------------------------------------
        // Kloon
        // ----------------------------------------------------------------------

        public VKIRI Klooni()               // Kiri
        {
            VKIRI kiri = new VKIRI();       // Kiri

            kiri.m_strKirjatüüp = m_strKirjatüüp;    // Kirja tüüp
            kiri.m_nSuurus = m_nSuurus;              // Kirja suurus
            kiri.m_bPaks = m_bPaks;                  // Kirja paksus
            kiri.m_bKaldkiri = m_bKaldkiri;          // Kirja kaldkiri
            kiri.m_bAllaJoonitud = m_bAllaJoonitud;  // Teksti all joonimine
            kiri.m_bLäbiJoonitud = m_bLäbiJoonitud;  // Teksti läbitõmbamine
            kiri.m_nKirjavärv = m_nKirjavärv;        // KirjaVärv

            return kiri;                    // Tagastame kirja
        }

        // --------------------------------------------------------------------
        // Määran font - nSuum == 100(%)
        // --------------------------------------------------------------------

        public Font TooFont(int nSuum)      // Suum
        {
            int nKirjasuurus = (m_nSuurus * nSuum / 100);    // Kuva fonti suurus

            try
            {
                FontFamily ff = new FontFamily(m_strKirjatüüp); // Pere ja font

                FontStyle fs = FontStyle.Regular;           // Font Style
                if (m_bPaks) fs |= FontStyle.Bold;          // Kl bold
                if (m_bKaldkiri) fs |= FontStyle.Italic;    // Kl kaldkiri
                if (m_bAllaJoonitud) fs |= FontStyle.Underline;     // Kl All joonitud
                if (m_bLäbiJoonitud) fs |= FontStyle.Strikeout;     // Kl läbi joonitud

                // Kontrollin, et sellise fondiga ikka saab

                if (ff.IsStyleAvailable(fs)) // Kui leitud
                {
                    return new Font(ff, nKirjasuurus, fs);  // Kõlab hästi ja saab asutud
                }
                else                        // Ei leitud - kasutan mingit fonti
                {
                    return new Font(ff, nKirjasuurus);  // Muud ei olnud
                }
            }
            catch                           // Fonti ei saanud luua
            {
            }

            return new Font(SystemFonts.DefaultFont.FontFamily, nKirjasuurus);   // Default font
        }

        // ----------------------------------------------------------------------
        // Võrdle kirjad - True, kui ühesugused
        // ----------------------------------------------------------------------

        public bool Võrdle(VKIRI kiri)      // Kiri
        {
            // Kontrollin

            if (m_strKirjatüüp != kiri.m_strKirjatüüp) return false;    // Erineb
            if (m_nSuurus != kiri.m_nSuurus) return false;              // Erineb
            if (m_bPaks != kiri.m_bPaks) return false;                  // Erineb
            if (m_bKaldkiri != kiri.m_bKaldkiri) return false;          // Erineb
            if (m_bAllaJoonitud != kiri.m_bAllaJoonitud) return false;  // Erineb
            if (m_bLäbiJoonitud != kiri.m_bLäbiJoonitud) return false;  // Erineb
            if (m_nKirjavärv != kiri.m_nKirjavärv) return false;        // Erineb

            return true;
        }

        // ----------------------------------------------------------------------
        // Tooda värv
        // ----------------------------------------------------------------------

        public Color TooKirjavärv()         // Värv
        {
            if (m_nKirjavärv == 0x0FFFFFFF)  // on must
            {
                return Color.FromArgb(0, 0, 0);    // Must
            }
            else
            {
                return ColorTranslator.FromWin32(m_nKirjavärv);    // Konverteerin
            }
        }

        // --------------------------------------------------------------------
        // Salvestan 
        // --------------------------------------------------------------------

        // - Kuidas andmed on salvestatud:
        // - <#VFONT Fontfamily Size Bold Italic Underline Strikethrough KirjaVärv>

        public string TooSalvestus()        // Salvestan vaja
        {
            byte[] data = System.Text.Encoding.UTF8.GetBytes(m_strKirjatüüp);
            return "<#VFONT " + Convert.ToBase64String(data)
                + " " + m_nSuurus.ToString()
                + " " + (m_bPaks ? "1" : "0")
                + " " + (m_bKaldkiri ? "1" : "0")
                + " " + (m_bAllaJoonitud ? "1" : "0")
                + " " + (m_bLäbiJoonitud ? "1" : "0")
                + " " + m_nKirjavärv.ToString() + ">";
        }
    }

}
