/*
 * Serializable ordered list of arbitrary objects: Lisa appends, TooObjekt returns the item at a
 * zero-based index and Üldarv gives the count.
 */
using System;
using System.Collections.Generic;

namespace PDF_Builder.objekt
{
    [Serializable]
    public class LÕIKELAUD
    {
        private List<object> m_arrObjekt;

        public LÕIKELAUD()
        {
            this.m_arrObjekt = new List<object>();
        }

        public void Lisa(object oObjekt)
        {
            this.m_arrObjekt.Add(oObjekt);
        }

        /// <summary>
        /// An index outside 0..Üldarv-1 makes the List indexer throw ArgumentOutOfRangeException.
        /// </summary>
        public object TooObjekt(int n)
        {
            return this.m_arrObjekt[n];
        }

        public int Üldarv
        {
            get
            {
                return this.m_arrObjekt.Count;
            }
        }
    }
}
