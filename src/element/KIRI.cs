/*
 * Holds one set of font settings and turns it into fonts. TooFont builds a GDI+ Font scaled by
 * zoom, with index text reduced, and falls back when a family or style cannot be used.
 * TooKirjavärv resolves the stored color. OnSama compares two settings field by field.
 * TooSharpFont turns the settings into an iTextSharp font for PDF output. Clone gives a shallow
 * copy.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDF_Builder.element
{
    public class KIRI : ICloneable
    {
        public string m_strKirjatüüp;
        public float m_fKirjasuurus;    // suurus punktides
        public bool m_bPaks;
        public bool m_bKaldkiri;
        public bool m_bAllaJoonitud;
        public bool m_bLäbiJoonitud;
        public bool m_bÜlaindeks;
        public bool m_bAlaindeks;
        /// <summary>
        /// 0x0FFFFFFF marks the default color; any other value is a Win32 color.
        /// </summary>
        public int m_nKirjavärv;

        public KIRI()
        {

            // font
            m_strKirjatüüp = "Arial";
            m_fKirjasuurus = 13;
            m_bPaks = false;
            m_bKaldkiri = false;
            m_bKaldkiri = false;
            m_bLäbiJoonitud = false;
            m_bÜlaindeks = false;
            m_bAlaindeks = false;
            // värv
            m_nKirjavärv = 0x0FFFFFFF; // must
        }
        public Color TooKirjavärv()
        {
            // The default marker gives black; other values go through ColorTranslator.FromWin32.
            if (m_nKirjavärv == 0x0FFFFFFF)
            {
                return Color.FromArgb(0, 0, 0);
            }
            return ColorTranslator.FromWin32(m_nKirjavärv);
        }
        /// <summary>
        /// Returns true only when all nine settings match; it stops at the first difference.
        /// </summary>
        public bool OnSama(KIRI TestKiri)
        {

            if (m_strKirjatüüp != TestKiri.m_strKirjatüüp) return false;
            if (m_fKirjasuurus != TestKiri.m_fKirjasuurus) return false;
            if (m_bPaks != TestKiri.m_bPaks) return false;
            if (m_bKaldkiri != TestKiri.m_bKaldkiri) return false;
            if (m_bAllaJoonitud != TestKiri.m_bAllaJoonitud) return false;
            if (m_bLäbiJoonitud != TestKiri.m_bLäbiJoonitud) return false;
            if (m_bÜlaindeks != TestKiri.m_bÜlaindeks) return false;
            if (m_bAlaindeks != TestKiri.m_bAlaindeks) return false;
            if (m_nKirjavärv != TestKiri.m_nKirjavärv) return false;

            return true;
        }
        // suurus
        public Font TooFont(int nSuum, bool bIndeksFont)
        {
            Font fontTulemus = null;
            // Zoom is a percentage: 13 pt at zoom 150 gives 13 * 150 / 100 = 19.5.
            float fSuuremus = m_fKirjasuurus * nSuum / 100;

            if (bIndeksFont)
            {
                if (m_bÜlaindeks || m_bAlaindeks)
                {
                    // Applies only when an index font is requested and super- or subscript is set,
                    // e.g. 19.5 becomes 13.65.
                    fSuuremus = fSuuremus * 70 / 100;
                }
            }

            FontStyle s = FontStyle.Regular;
            if (m_bPaks)
            {
                s |= FontStyle.Bold;
            }
            if (m_bKaldkiri)
            {
                s |= FontStyle.Italic;
            }
            if (m_bAllaJoonitud)
            {
                s |= FontStyle.Underline;
            }
            if (m_bLäbiJoonitud)
            {
                s |= FontStyle.Strikeout;
            }

            // If the family cannot be created, the system default family is used at the same size,
            // with all styles dropped.
            try
            {
                // kas võimaldatud font
                FontFamily fontfamily = new FontFamily(m_strKirjatüüp);
                // iga stiil pole võimalik
                if (fontfamily.IsStyleAvailable(s))
                {
                    fontTulemus = new Font(fontfamily, fSuuremus, s);
                }
                else
                {
                    // If the style combination is not available, the font is made regular, so
                    // bold, italic and lines are all lost together.
                    fontTulemus = new Font(fontfamily, fSuuremus);
                }
            }
            catch
            {
                // default
                fontTulemus = new Font(SystemFonts.DefaultFont.FontFamily, fSuuremus);
            }

            return fontTulemus;
        }
        public object Clone()
        {
            // All fields are value types or strings, so the shallow copy shares nothing that can
            // be changed.
            return MemberwiseClone();
        }

        public iTextSharp.text.Font TooSharpFont()
        {
            // Uses zoom 100 and the index size, so super- and subscript fonts go to the PDF at
            // 70%. The style bits are read from the built font, so any fallback above is carried
            // over.
            Font font = TooFont(100, true);
            int nIndekseid = 0;

            if (font.Bold)
            {
                nIndekseid |= iTextSharp.text.Font.BOLD;
            }
            if (font.Italic)
            {
                nIndekseid |= iTextSharp.text.Font.ITALIC;
            }
            if (font.Underline)
            {
                nIndekseid |= iTextSharp.text.Font.UNDERLINE;
            }
            if (font.Strikeout)
            {
                nIndekseid |= iTextSharp.text.Font.STRIKETHRU;
            }

            // Builds the PDF color from TooKirjavärv, so the default marker also becomes black
            // here; the GDI+ font is disposed once its name and size have been read.
            iTextSharp.text.BaseColor col = new iTextSharp.text.BaseColor(TooKirjavärv());
            iTextSharp.text.Font cSharpFont = iTextSharp.text.FontFactory.GetFont(
                font.Name,
                font.Size,
                nIndekseid,
                col
            );
            font.Dispose();
            return cSharpFont;
        }
    }
}
