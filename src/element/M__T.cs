/*
 * Holds one length as a whole number of pixels and converts it to and from centimetres,
 * millimetres, points and inches. Every conversion reads the vertical DPI of a Graphics made from
 * a throwaway 1x1 bitmap, so the stored pixel count depends on the DPI of the machine at the time
 * SätiMõõt ran. SätiMõõt parses text with a unit suffix into m_nMõõt. TooMõõtühik turns it back
 * into text, TooFail gives the raw pixel count for saving, and TooMõõt scales it by a zoom
 * percentage.
 */
using System;
using System.Xml.Serialization;

namespace PDF_Builder.element
{
    /// <summary>
    ///     MÕÕT - mõõdud
    /// </summary>
    public class MÕÕT
    {
        /// <summary>
        ///     Mõõtühik
        /// </summary>
        public enum MÕÕTÜHIK
        {
            /// <summary>
            /// Numbering starts at 1, so default(MÕÕTÜHIK), which is 0, matches no case in the
            /// switches below. TooMõõtühik then returns an empty string, and SätiMõõt with no
            /// suffix stores 0 and still returns true.
            /// </summary>
            CM = 1,
            MM,
            PUNKT,
            TOLL
        }
        
        /// <summary>
        ///     vahetult piksleites
        /// </summary>
        public int m_nMõõt;
        

        /// <summary>
        ///     Konstruktor
        /// </summary>
        public MÕÕT()
        {
            // A new measure starts at zero pixels, which every unit shows as 0.00.
            m_nMõõt = 0;
        }
        
        //TooFail - tagastab pikslites mõõdu failiga salvestamiseks
        /// <summary>
        ///     TooFail - tagastab pikslites mõõdu failiga salvestamiseks
        /// </summary>
        public string TooFail()
        {
            // Writes the pixel count, not a value in any unit, so a saved size is tied to the DPI
            // that was in use when it was set.
            return m_nMõõt.ToString();
        }
        
        //TooMõõtühik - tagastab mõõdu
        /// <summary>
        ///     TooMõõtühik - tagastab mõõdu
        /// </summary>
        public string TooMõõtühik(MÕÕTÜHIK mõõtühik)
        {
            // Each case converts pixels to the unit, formats it with two decimals in the current
            // culture's number format and appends the unit label. For example, 96 px at 96 DPI
            // gives 2.54 cm, 25.40 mm, 72.00 pt or 1.00'.
            switch(mõõtühik)
            {
                case MÕÕTÜHIK.CM:
                    return string.Format("{0:0.00}", TooCMPiksel(m_nMõõt)) + " cm";
                case MÕÕTÜHIK.MM:
                    return string.Format("{0:0.00}", TooMMPiksel(m_nMõõt)) + " mm";                    
                case MÕÕTÜHIK.PUNKT:
                    return string.Format("{0:0.00}", TooPunktPiksel(m_nMõõt)) + " pt";
                case MÕÕTÜHIK.TOLL:
                    return string.Format("{0:0.00}", TooTollPiksel(m_nMõõt)) + "'";
            }

            return "";
        }
        
        //SätiMõõt - seab mõõtühikus olev mõõt pikslites
        /// <summary>
        ///     SätiMõõt - seab mõõtühikus olev mõõt pikslites
        /// </summary>
        /// <param name="strMõõtühik">mõõt, mõõtühik lõpus</param>
        /// <param name="VaikeMõõtühik">kui mõõtühik puudub, siis see mõõtühik</param>
        public bool SätiMõõt(string strMõõtühik, MÕÕTÜHIK VaikeMõõtühik)
        {
            try
            {
                string strMõõt = "";
                MÕÕTÜHIK mõõtühik = VaikeMõõtühik;

                // Suffixes are tried case-insensitively in the order cm, mm, pt, then the
                // apostrophe for inches. The number is everything before the last occurrence of
                // the first suffix found, so any text after the unit is dropped; for example,
                // "1.5CM" gives "1.5" in CM.
                if (strMõõtühik.LastIndexOf("cm", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    strMõõt = strMõõtühik.Substring(0, strMõõtühik.LastIndexOf("cm", StringComparison.OrdinalIgnoreCase));
                    mõõtühik = MÕÕTÜHIK.CM;
                }
                else if (strMõõtühik.LastIndexOf("mm", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    strMõõt = strMõõtühik.Substring(0, strMõõtühik.LastIndexOf("mm", StringComparison.OrdinalIgnoreCase));
                    mõõtühik = MÕÕTÜHIK.MM;
                }
                else if (strMõõtühik.LastIndexOf("pt", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    strMõõt = strMõõtühik.Substring(0, strMõõtühik.LastIndexOf("pt", StringComparison.OrdinalIgnoreCase));
                    mõõtühik = MÕÕTÜHIK.PUNKT;
                }
                else if (strMõõtühik.LastIndexOf("'", StringComparison.OrdinalIgnoreCase) != -1)
                {
                    strMõõt = strMõõtühik.Substring(0, strMõõtühik.LastIndexOf("'", StringComparison.OrdinalIgnoreCase));
                    mõõtühik = MÕÕTÜHIK.TOLL;
                }
                else strMõõt = strMõõtühik;

                int nMõõt = 0;
                // double.Parse uses the current culture, and the cast in each TooPiksel method
                // truncates toward zero. For example, "10mm" at 96 DPI gives 10 * 96 / 25.4 =
                // 37.8, which is stored as 37.
                switch(mõõtühik)
                {
                    case MÕÕTÜHIK.CM:
                        nMõõt = TooPikselCM(double.Parse(strMõõt));
                        break;
                    case MÕÕTÜHIK.MM:
                        nMõõt = TooPikselMM(double.Parse(strMõõt));
                        break;
                    case MÕÕTÜHIK.PUNKT:
                        nMõõt = TooPikselPunkt(double.Parse(strMõõt));
                        break;
                    case MÕÕTÜHIK.TOLL:
                        nMõõt = TooPikselToll(double.Parse(strMõõt));
                        break;
                }

                // m_nMõõt is assigned only after parsing has succeeded, so a failed call leaves
                // the old value in place.
                m_nMõõt = nMõõt;

                return true;
            }

            catch
            {
                // Any exception, such as null text or an unparsable number, is swallowed and
                // reported only as false.
                return false;
            }
        }

        /// <summary>
        ///     TooMõõt - mõõdu suurus suuruse aste protsentides lahatud kujul
        /// </summary>
        public int TooMõõt(int nSuum)
        {
            // nSuum is a percentage, and the product is formed before the integer division. For
            // example, 37 px at 150 gives 37 * 150 / 100 = 55, with the fraction dropped.
            return m_nMõõt * nSuum / 100;
        }
        
        //Klooni
        /// <summary>
        ///     Klooni
        /// </summary>
        public MÕÕT Klooni()
        {
            // Copies only the pixel count into a new instance, so later changes to the copy leave
            // the original unchanged.
            return new MÕÕT() { m_nMõõt = m_nMõõt };
        }
        
        
        
        

        #region MÕÕDUK

        //TooPikselCM - tagastab CM
        /// <summary>
        ///     TooPikselCM - tagastab CM
        /// </summary>
        public int TooPikselCM(double dCM)
        {
            // Every conversion in this region builds and disposes a 1x1 bitmap and its Graphics
            // just to read DpiY. Centimetres use 2.54 per inch, millimetres 25.4 and points 72.
            // The unit-to-pixel methods truncate to int, while the pixel-to-unit methods return an
            // unrounded double.
            using (System.Drawing.Bitmap btmp = new System.Drawing.Bitmap(1, 1))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(btmp))
                return (int)(dCM * g.DpiY / 2.54);
        }

        //TooCMPiksel - tagastab Pikselit
        /// <summary>
        ///     TooCMPiksel - tagastab Pikselit
        /// </summary>
        public double TooCMPiksel(double dPiksel)
        {
            using (System.Drawing.Bitmap btmp = new System.Drawing.Bitmap(1, 1))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(btmp))
                return dPiksel * 2.54 / g.DpiY;
        }

        //TooPikselMM - tagastab mm
        /// <summary>
        ///     TooPikselMM - tagastab mm
        /// </summary>
        public int TooPikselMM(double dMM)
        {
            using (System.Drawing.Bitmap btmp = new System.Drawing.Bitmap(1, 1))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(btmp))
                return (int)(dMM * g.DpiY / 25.4);
        }

        //TooMMPiksel - tagastab mm
        /// <summary>
        ///     TooMMPiksel - tagastab mm
        /// </summary>
        public double TooMMPiksel(double dPiksel)
        {
            using (System.Drawing.Bitmap btmp = new System.Drawing.Bitmap(1, 1))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(btmp))
                return dPiksel * 25.4 / g.DpiY;
        }

        //TooPikselPunkt - tagastab Punkt
        /// <summary>
        ///     TooPikselPunkt - tagastab Punkt
        /// </summary>
        public int TooPikselPunkt(double dPunkt)
        {
            using (System.Drawing.Bitmap btmp = new System.Drawing.Bitmap(1, 1))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(btmp))
                return (int)(dPunkt * g.DpiY / 72.0);
        }

        //TooPunktPiksel - tagastab Pikselit
        /// <summary>
        ///     TooPunktPiksel - tagastab Pikselit
        /// </summary>
        public double TooPunktPiksel(double dPiksel)
        {
            using (System.Drawing.Bitmap btmp = new System.Drawing.Bitmap(1, 1))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(btmp))
                return dPiksel * 72.0 / g.DpiY;
        }

        //TooPikselToll - tagastab Punkt
        /// <summary>
        ///     TooPikselToll - tagastab Punkt
        /// </summary>
        public int TooPikselToll(double dToll)
        {
            using (System.Drawing.Bitmap btmp = new System.Drawing.Bitmap(1, 1))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(btmp))
                return (int)(dToll * g.DpiY);
        }

        //TooTollPiksel - tagastab Pikselit
        /// <summary>
        ///     TooTollPiksel - tagastab Pikselit
        /// </summary>
        public double TooTollPiksel(double dPiksel)
        {
            using (System.Drawing.Bitmap btmp = new System.Drawing.Bitmap(1, 1))
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(btmp))
                return dPiksel / g.DpiY;
        }

        
        #endregion //MÕÕDUK
    }
}
