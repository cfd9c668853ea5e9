/*
 * Serializable holder of formula elements. Its TeeKoopia builds a new element list in which
 * VELENTER, VELMÄRK and VELTEHTEMÄRK are recreated with a cloned KIRI and their own extra field.
 * VelASTE, VelJUUR, VelMURD, VelRUUTJUUR and VelSULG are instead asked to add their copies through
 * their own TeeKoopia.
 */
using PDF_Builder.valem;
using System;
using System.Collections.Generic;

namespace PDF_Builder.objekt
{
    [Serializable]
    public class LÕIKVALEM
    {
        /// <summary>
        /// Has no initializer here, so it must be assigned before TeeKoopia is called.
        /// </summary>
        public List<VELEMENT> m_arrELEMENT1;

        public List<VELEMENT> TeeKoopia()
        {
            // One output list collects every copy in the order of m_arrELEMENT1, and the composite
            // cases receive it by ref.
            List<VELEMENT> arrELEMENT = new List<VELEMENT>();
            for (int i = 0; i < this.m_arrELEMENT1.Count; i++)
            {
                VELEMENT cElement = this.m_arrELEMENT1[i];
                // Exact GetType matches pick one branch per element; a type not listed here,
                // including a subclass of a listed type, adds nothing to the result.
                if (cElement.GetType() == typeof(VELENTER))
                {
                    VELENTER cEnter = new VELENTER();
                    cEnter.m_KIRI = cElement.m_KIRI.Klooni();
                    arrELEMENT.Add(cEnter);
                }
                else if (cElement.GetType() == typeof(VELMÄRK))
                {
                    VELMÄRK cMärk = new VELMÄRK();
                    cMärk.m_KIRI = cElement.m_KIRI.Klooni();
                    cMärk.m_sMärk = (cElement as VELMÄRK).m_sMärk;
                    arrELEMENT.Add(cMärk);
                }
                else if (cElement.GetType() == typeof(VELTEHTEMÄRK))
                {
                    VELTEHTEMÄRK cTehtemärk = new VELTEHTEMÄRK();
                    cTehtemärk.m_KIRI = cElement.m_KIRI.Klooni();
                    cTehtemärk.m_Tüüp = (cElement as VELTEHTEMÄRK).m_Tüüp;
                    arrELEMENT.Add(cTehtemärk);
                }
                else if (cElement.GetType() == typeof(VelASTE))
                {
                    (cElement as VelASTE).TeeKoopia(ref arrELEMENT);
                }
                else if (cElement.GetType() == typeof(VelJUUR))
                {
                    (cElement as VelJUUR).TeeKoopia(ref arrELEMENT);
                }
                else if (cElement.GetType() == typeof(VelMURD))
                {
                    (cElement as VelMURD).TeeKoopia(ref arrELEMENT);
                }
                else if (cElement.GetType() == typeof(VelRUUTJUUR))
                {
                    (cElement as VelRUUTJUUR).TeeKoopia(ref arrELEMENT);
                }
                else if (cElement.GetType() == typeof(VelSULG))
                {
                    (cElement as VelSULG).TeeKoopia(ref arrELEMENT);
                }
            }
            return arrELEMENT;
        }
    }
}
