/*
 * Serializable data series made of a caption and a list of double values, with Klooni producing a
 * copy of both.
 */
using System;
using System.Collections.Generic;

namespace PDF_Builder.objekt
{
    [Serializable]
    public class SARI
    {
        public string m_strPealdis;
        public List<double> m_arrVäärtus;

        public SARI(string strPealdis)
        {
            this.m_strPealdis = strPealdis;
            this.m_arrVäärtus = new List<double>();
        }

        /// <summary>
        /// The parameterless form starts with an empty caption and no values.
        /// </summary>
        public SARI()
        {
            this.m_strPealdis = "";
            this.m_arrVäärtus = new List<double>();
        }

        /// <summary>
        /// Copies the values one by one into the new series' own list, so later edits to either
        /// list leave the other alone.
        /// </summary>
        public SARI Klooni()
        {
            SARI sari = new SARI(this.m_strPealdis);
            for (int i = 0; i < this.m_arrVäärtus.Count; i++)
            {
                sari.m_arrVäärtus.Add(this.m_arrVäärtus[i]);
            }
            return sari;
        }
    }
}
