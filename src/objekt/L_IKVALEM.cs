using PDF_Builder.valem;
using System;
using System.Collections.Generic;

namespace PDF_Builder.objekt
{
    [Serializable]
    public class LÕIKVALEM
    {
        public System.Collections.Generic.List<PDF_Builder.valem.VELEMENT> m_arrELEMENT1;

        public List<PDF_Builder.valem.VELEMENT> TeeKoopia()
        {
            List<PDF_Builder.valem.VELEMENT> arrELEMENT = new List<PDF_Builder.valem.VELEMENT>();
            for (int i = 0; i < this.m_arrELEMENT1.Count; i++)
            {
                PDF_Builder.valem.VELEMENT vELEMENT = this.m_arrELEMENT1[i];
                if (vELEMENT.GetType() == typeof(PDF_Builder.valem.VELENTER))
                {
                    PDF_Builder.valem.VELENTER vELENTER = new PDF_Builder.valem.VELENTER();
                    vELENTER.m_KIRI = vELEMENT.m_KIRI.Klooni();
                    arrELEMENT.Add(vELENTER);
                }
                else if (vELEMENT.GetType() == typeof(PDF_Builder.valem.VELMÄRK))
                {
                    PDF_Builder.valem.VELMÄRK vELMÄRK = new PDF_Builder.valem.VELMÄRK();
                    vELMÄRK.m_KIRI = vELEMENT.m_KIRI.Klooni();
                    vELMÄRK.m_sMärk = (vELEMENT as PDF_Builder.valem.VELMÄRK).m_sMärk;
                    arrELEMENT.Add(vELMÄRK);
                }
                else if (vELEMENT.GetType() == typeof(PDF_Builder.valem.VELTEHTEMÄRK))
                {
                    PDF_Builder.valem.VELTEHTEMÄRK vELTEHTEMÄRK = new PDF_Builder.valem.VELTEHTEMÄRK();
                    vELTEHTEMÄRK.m_KIRI = vELEMENT.m_KIRI.Klooni();
                    vELTEHTEMÄRK.m_Tüüp = (vELEMENT as PDF_Builder.valem.VELTEHTEMÄRK).m_Tüüp;
                    arrELEMENT.Add(vELTEHTEMÄRK);
                }
                else if (vELEMENT.GetType() == typeof(PDF_Builder.valem.VelASTE))
                {
                    (vELEMENT as PDF_Builder.valem.VelASTE).TeeKoopia(ref arrELEMENT);
                }
                else if (vELEMENT.GetType() == typeof(PDF_Builder.valem.VelJUUR))
                {
                    (vELEMENT as PDF_Builder.valem.VelJUUR).TeeKoopia(ref arrELEMENT);
                }
                else if (vELEMENT.GetType() == typeof(PDF_Builder.valem.VelMURD))
                {
                    (vELEMENT as PDF_Builder.valem.VelMURD).TeeKoopia(ref arrELEMENT);
                }
                else if (vELEMENT.GetType() == typeof(PDF_Builder.valem.VelRUUTJUUR))
                {
                    (vELEMENT as PDF_Builder.valem.VelRUUTJUUR).TeeKoopia(ref arrELEMENT);
                }
                else if (vELEMENT.GetType() == typeof(PDF_Builder.valem.VelSULG))
                {
                    (vELEMENT as PDF_Builder.valem.VelSULG).TeeKoopia(ref arrELEMENT);
                }
            }
            return arrELEMENT;
        }
    }
}
