/*
 * Serializable label text, with Klooni returning a new SILDID that holds the same string.
 */
using System;

namespace PDF_Builder.objekt
{
    [Serializable]
    public class SILDID
    {
        public string m_strSilt;

        public SILDID(string strSilt)
        {
            this.m_strSilt = strSilt;
        }

        public SILDID Klooni()
        {
            return new SILDID(this.m_strSilt);
        }
    }
}
