using System;
using System.Drawing;
using System.Collections.Generic;

namespace PDF_Builder.valem
{
    // Sulgelement

    [Serializable]
    public class VelSULG : VELEMENT
    {
        public enum SÄTE { ÜMAR = 1, KANT = 2 };

        public List<VELEMENT> m_arrELEMENT1;         // Elemendid
        public SÄTE m_TUUP;                          // Sulgude tüüp

        // --------------------------------------------------------------------
        // Konstruktor
        // --------------------------------------------------------------------

        public VelSULG()
        {
            m_arrELEMENT1 = new List<VELEMENT>();    // Elementide loend
        }

        // --------------------------------------------------------------------
        // Konstruktor
        // --------------------------------------------------------------------

        public VelSULG(int nSuum)
        {
            m_TUUP = SÄTE.ÜMAR;                             // Sulgude tüüp

            m_arrELEMENT1 = new List<VELEMENT>();           // Elementide loend
            VELENTER elEnter = new VELENTER();                 // Reavahetus
            elEnter.ArvutaSuurus(nSuum, false);                // Arvuta enda suurus
            m_arrELEMENT1.Add(elEnter);                        // Lisame reavahetuse
        }

        // --------------------------------------------------------------------
        // Indekseerin suurused alamelementide järgi
        // --------------------------------------------------------------------

        public void IndekseeriReastaElemendid(ref List<INDEKSELEMENT> arrINDEKSELEMENT)
        {
            for (int n1 = 0; n1 < m_arrELEMENT1.Count; n1++)     // Vaatame valemit rekursiivselt
            {
                VELEMENT elElement;             // Element

                elElement = m_arrELEMENT1[n1];   // Tuleb uus element
                elElement.m_ptPos.Offset(m_ptPos);    // Liidame suhtelise asukoha enda asukohale

                // Elemendi kirje

                INDEKSELEMENT arrElement = new INDEKSELEMENT();   // Element
                arrElement.m_Element = elElement;            // Element
                arrElement.m_rElement = new Rectangle(elElement.m_ptPos, elElement.m_cSuurus);    // Elemendi piirkond
                arrINDEKSELEMENT.Add(arrElement);            // Element

                // Tee rekursioon edasi

                if (elElement.GetType() == typeof(VelASTE))       // Aste
                {
                    VelASTE elASTE =  elElement as VelASTE;       // Aste
                    elASTE.IndekseeriReastaElemendid(ref arrINDEKSELEMENT); // Tõmban rekursiooni edasi
                }
                else if (elElement.GetType() == typeof(VelJUUR))  // Juur
                {
                    VelJUUR elJUUR = elElement as VelJUUR;        // Juur
                    elJUUR.IndekseeriReastaElemendid(ref arrINDEKSELEMENT); // Tõmban rekursiooni edasi
                }
                else if (elElement.GetType() == typeof(VelMURD))  // Murd
                {
                    VelMURD elMURD = elElement as VelMURD;        // Murd
                    elMURD.IndekseeriReastaElemendid(ref arrINDEKSELEMENT); // Tõmban rekursiooni edasi
                }
                else if (elElement.GetType() == typeof(VelRUUTJUUR))   // Ruutjuur
                {
                    VelRUUTJUUR elRUUTJUUR = elElement as VelRUUTJUUR;     // Ruutjuur
                    elRUUTJUUR.IndekseeriReastaElemendid(ref arrINDEKSELEMENT); // Tõmban rekursiooni edasi
                }
                else if (elElement.GetType() == typeof(VelSULG))      // Sulud
                {
                    VelSULG elSULG = elElement as VelSULG;            // Sulud
                    elSULG.IndekseeriReastaElemendid(ref arrINDEKSELEMENT);     // Tõmban rekursiooni edasi
                }
            }
        }

        // --------------------------------------------------------------------
        // Lisa antud positsiooniga valemisse element
        // --------------------------------------------------------------------

        public void LisaElement(ref int nElemendiLoendur, ref int nKursor, VELEMENT UusElement)
        {
            for (int n1 = 0; n1 < m_arrELEMENT1.Count; n1++)   // Vaatame valemit rekursiivselt
            {
                VELEMENT elElement;           // Element

                // Tuvasta element

                elElement = m_arrELEMENT1[n1]; // Tuleb uus element

                // Kas positsioneerimine valemi elementidele

                if (nElemendiLoendur == nKursor)    // Lisame soovitud kohta
                {
                    m_arrELEMENT1.Insert(n1, UusElement);   // Lisame elemendi loendisse
                    nKursor = -1;                 // Rohkem ei pea lisama
                }

                // Tee rekursioon edasi

                if (elElement.GetType() == typeof(VelASTE))       // Aste
                {
                    nElemendiLoendur += 1;           // Elemendi tunnus

                    // Rekursioon

                    VelASTE elASTE = elElement as VelASTE;       // Aste
                    elASTE.LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); // Tõmban rekursiooni edasi
                }
                else if (elElement.GetType() == typeof(VelJUUR))     // Juur
                {
                    nElemendiLoendur += 1;           // Elemendi tunnus

                    // Rekursioon

                    VelJUUR elJUUR = elElement as VelJUUR;       // Juur
                    elJUUR.LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); // Tõmban rekursiooni edasi
                }
                else if (elElement.GetType() == typeof(VelMURD))     // Murd
                {
                    nElemendiLoendur += 1;           // Elemendi tunnus

                    // Rekursioon

                    VelMURD elMURD = elElement as VelMURD;       // Murd
                    elMURD.LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); // Tõmban rekursiooni edasi
                }
                else if (elElement.GetType() == typeof(VelRUUTJUUR))     // RuutJuur
                {
                    nElemendiLoendur += 1;           // Elemendi tunnus

                    // Rekursioon

                    VelRUUTJUUR elRUUTJUUR = elElement as VelRUUTJUUR;       // RuutJuur
                    elRUUTJUUR.LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); // Tõmban rekursiooni edasi
                }
                else if (elElement.GetType() == typeof(VelSULG))     // Sulud
                {
                    nElemendiLoendur += 1;           // Elemendi tunnus

                    // Rekursioon

                    VelSULG elSULG = elElement as VelSULG;       // Sulud
                    elSULG.LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); // Tõmban rekursiooni edasi
                }
                else                              // Tavaline element
                {
                    nElemendiLoendur += 1;           // Elemendi tunnus
                }
            }
        }

        // --------------------------------------------------------------------
        // Liigutan valemis elemente nii, et oleks rida moodustatud
        // Suurendan sulgud ja nende sisu ühtlaseks
        // --------------------------------------------------------------------

        public void JoondaSuurenda(int nTasand, int nSuum, bool bArvutaSuurus)
        {
            int n1, n2;           // Loendur
            VELEMENT elElement;           // Element

            for (int n3 = 0; n3 < m_arrELEMENT1.Count; n3++) // Vaatame valemit rekursiivselt
            {
                // Tuvasta element

                elElement = m_arrELEMENT1[n3]; // Tuleb uus element

                // Tee rekursioon

                if (bArvutaSuurus && elElement.GetType() == typeof(VELENTER))      // Enter
                {
                    VELENTER elENTER = elElement as VELENTER;                        // Enter
                    elENTER.ArvutaSuurus(nSuum, !(m_arrELEMENT1.Count == 1)); // Arvutame sellise suuruse, mis tunduks õige
                }
                else if (bArvutaSuurus && elElement.GetType() == typeof(VELMÄRK))  // Märk
                {
                    VELMÄRK elMÄRK = elElement as VELMÄRK;          // Märk
                    elMÄRK.ArvutaSuurus(nSuum);                     // Arvuta suurus
                }
                else if (bArvutaSuurus && elElement.GetType() == typeof(VELTEHTEMÄRK))   // Tehtemärk
                {
                    VELTEHTEMÄRK elTEHTEMÄRK = elElement as VELTEHTEMÄRK;    // Tehtemärk
                    elTEHTEMÄRK.ArvutaSuurus(nSuum);                        // Arvuta suurus
                }
                else if (elElement.GetType() == typeof(VelASTE))      // Aste
                {
                    VelASTE elASTE = elElement as VelASTE;            // Aste
                    elASTE.JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);  // Tõmban rekursiooni edasi
                }
                else if (elElement.GetType() == typeof(VelJUUR))     // Juur
                {
                    VelJUUR elJUUR = elElement as VelJUUR;           // Juur
                    elJUUR.JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);  // Tõmban rekursiooni edasi
                }
                else if (elElement.GetType() == typeof(VelMURD))     // Murd
                {
                    VelMURD elMURD = elElement as VelMURD;           // Murd
                    elMURD.JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);  // Tõmban rekursiooni edasi
                }
                else if (elElement.GetType() == typeof(VelRUUTJUUR))  // RuutJuur
                {
                    VelRUUTJUUR elRUUTJUUR = elElement as VelRUUTJUUR;     // RuutJuur
                    elRUUTJUUR.JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);  // Tõmban rekursiooni edasi
                }
                else if (elElement.GetType() == typeof(VelSULG))     // Sulud
                {
                    VelSULG elSULG = elElement as VelSULG;           // Sulud
                    elSULG.JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);  // Tõmban rekursiooni edasi
                }
            }

            // Määran positsioon

            bool bParandus = false;           // Parandust tehti
            int nLaiusSumma = 0;                // Elementide summaarne laius
            int nTasanditeSummaAlla = 0;     // Ridade kõrguste summa (iga tasandi suurim alla)
            int nTasanditeSummaYlla = 0;     // Ridade kõrguste summa (iga tasandi suurim yla)

            for (n1 = 0; n1 < m_arrELEMENT1.Count; n1++)   // Muudame elemendite koordinaate
            {
                // Tuvasta element

                elElement = m_arrELEMENT1[n1]; // Tuleb uus element

                // Elemendi parandamise läbiviimine

                if (elElement.m_nTasand == nTasand)      // Tasand sobib
                {
                    if (elElement.GetType() == typeof(VELENTER))      // Enter
                    {
                        VELENTER elENTER = elElement as VELENTER;     // Enter
                        elENTER.ArvutaSuurus(nSuum, !(m_arrELEMENT1.Count == 1));   // Arvutame õige suurusega
                    }

                    // Arvutamine

                    nLaiusSumma += elElement.m_cSuurus.Width;    // Summeerin positsioonid

                    if (nTasanditeSummaAlla < elElement.m_nBaasJoon)
                    {
                        nTasanditeSummaAlla = elElement.m_nBaasJoon;
                    }

                    if (nTasanditeSummaYlla < elElement.m_cSuurus.Height - elElement.m_nBaasJoon)
                    {
                        nTasanditeSummaYlla = elElement.m_cSuurus.Height - elElement.m_nBaasJoon;
                    }

                    bParandus = true;             // Parandust tehtigi
                }
            }

            n2 = nTasanditeSummaAlla + nTasanditeSummaYlla;  // Reavahe

            int nTasanditeSumma = 0;         // Ridade kõrguste summa

            for (int n3 = 0; n3 < m_arrELEMENT1.Count; n3++)   // Muudame elemendite koordinaate
            {
                // Tuvasta element

                VELEMENT elElement2 = m_arrELEMENT1[n3]; // Tuleb uus element

                // Elemendi parandamise läbiviimine

                if (elElement2.m_nTasand == nTasand)      // Tasand sobib
                {
                    // Määrata asukoht

                    elElement2.m_ptPos = new Point(nTasanditeSumma, nTasanditeSummaAlla - elElement2.m_nBaasJoon);
                    nTasanditeSumma += elElement2.m_cSuurus.Width;        // Asukoht oleks parem
                }
            }

            if (bParandus)                     // Parandust tehti
            {
                Font fn = new Font(RaamAken.g_FontMatKogumik.Families[0], n2, GraphicsUnit.Pixel);    // Font
                Bitmap bm = new Bitmap(1, 1);         // Temporary bitmap
                Graphics gr = Graphics.FromImage(bm); // Pintsel
                SizeF szVasak = new SizeF();          // Vasaku sulu suurus
                SizeF szParem = new SizeF();          // Parema sulu suurus

                switch (m_TUUP)                        // Sulu märgi tüüp
                {
                    case SÄTE.ÜMAR:
                        szVasak = gr.MeasureString(((char)33).ToString(), fn);      // Vasaku sulud
                        szParem = gr.MeasureString(((char)34).ToString(), fn);      // Parema sulud
                        break;
                    case SÄTE.KANT:
                        szVasak = gr.MeasureString(((char)35).ToString(), fn);      // Vasaku sulud
                        szParem = gr.MeasureString(((char)36).ToString(), fn);      // Parema sulud
                        break;
                }

                // Parandan sulgude suuruseid ja asukondi

                m_cSuurus = new Size((int)szVasak.Width + nLaiusSumma + (int)szParem.Width, n2);    // Suurus
                m_nBaasJoon = n2 / 2;                 // Kerimisjoon

                // Muudame asukohta paremaks

                for (int n3 = 0; n3 < m_arrELEMENT1.Count; n3++) // Muudame elemendite koordinaate
                {
                    // Tuvasta element

                    VELEMENT elElement2 = m_arrELEMENT1[n3]; // Tuleb uus element

                    // Elemendi parandamise läbiviimine

                    if (elElement2.m_nTasand == nTasand)    // Tasand sobib
                    {
                        elElement2.m_ptPos.Offset((int)szVasak.Width, 0); // Parandame sulus sisalduvate elementide asukohta
                    }
                }

                // Vabastan objektid

                gr.Dispose();                 // Vabastan pintsel
                bm.Dispose();                 // Vabastan bitmap
            }
        }

        // --------------------------------------------------------------------
        // Arvutame maksimaalse tasandi, mida valem kasutab
        // --------------------------------------------------------------------

        public void ArvutaMaksTasand(ref int nTasand)
        {
            for (int n1 = 0; n1 < m_arrELEMENT1.Count; n1++) // Käime kõik elemendid läbi
            {
                // Tuvasta element

                VELEMENT elElement = m_arrELEMENT1[n1];      // Tuleb uus element
                elElement.m_nTasand = m_nTasand + 1;         // Ühe võrra suurem kui isa-elemendil

                // Taseme salvestamine

                if (nTasand < elElement.m_nTasand)  // Tasand läheb paremaks
                {
                    nTasand = elElement.m_nTasand;         // Salvestame max tasandi
                }

                // Tee rekursioon edasi

                if (elElement.GetType() == typeof(VelASTE))       // Aste
                {
                    VelASTE elASTE = elElement as VelASTE;           // Aste
                    elASTE.ArvutaMaksTasand(ref nTasand);            // Tõmban rekursiooni edasi
                }
                else if (elElement.GetType() == typeof(VelJUUR))  // Juur
                {
                    VelJUUR elJUUR = elElement as VelJUUR;           // Juur
                    elJUUR.ArvutaMaksTasand(ref nTasand);            // Tõmban rekursiooni edasi
                }
                else if (elElement.GetType() == typeof(VelMURD))  // Murd
                {
                    VelMURD elMURD = elElement as VelMURD;           // Murd
                    elMURD.ArvutaMaksTasand(ref nTasand);            // Tõmban rekursiooni edasi
                }
                else if (elElement.GetType() == typeof(VelRUUTJUUR))  // RuutJuur
                {
                    VelRUUTJUUR elRUUTJUUR = elElement as VelRUUTJUUR;    // RuutJuur
                    elRUUTJUUR.ArvutaMaksTasand(ref nTasand);            // Tõmban rekursiooni edasi
                }
                else if (elElement.GetType() == typeof(VelSULG))  // Sulud
                {
                    VelSULG elSULG = elElement as VelSULG;           // Sulud
                    elSULG.ArvutaMaksTasand(ref nTasand);            // Tõmban rekursiooni edasi
                }
            }
        }

        // --------------------------------------------------------------------
        // Joonista valem
        // --------------------------------------------------------------------

        public void Joonista(Graphics g, int nSuum, Point ptNihe)
        {
            // Asukoht

            Point ptAsukoht = m_ptPos;    // Joonistamise asukoht
            ptAsukoht.Offset(ptNihe);     // Nihutan - kuna võib olla valemis valemis

            // Joonistan sulud

            int nKorgus = m_cSuurus.Height;          // Joonistamiseks kasutatav suurus
            Font fn = new Font(RaamAken.g_FontMatKogumik.Families[0], nKorgus, GraphicsUnit.Pixel);  // Font

            switch (m_TUUP)
            {
                case SÄTE.ÜMAR:                       // Ümarsulud
                    {
                        SizeF szVasak = g.MeasureString(((char)33).ToString(), fn);     // Vasak sulg, ümar
                        SizeF szParem = g.MeasureString(((char)34).ToString(), fn);     // Parem sulg, ümar
                        g.DrawString(((char)33).ToString(), fn, Brushes.Blue, ptAsukoht);   // Vasak
                        g.DrawString(((char)34).ToString(), fn, Brushes.Blue, new Point(ptAsukoht.X + m_cSuurus.Width - ((int)szParem.Width + 1), ptAsukoht.Y));    // Parem
                        break;
                    }
                case SÄTE.KANT:                      // Kantsulud
                    {
                        SizeF szVasak = g.MeasureString(((char)35).ToString(), fn);     // Vasak sulg, kant
                        SizeF szParem = g.MeasureString(((char)36).ToString(), fn);     // Parem sulg, kant
                        g.DrawString(((char)35).ToString(), fn, Brushes.Blue, ptAsukoht);   // Vasak
                        g.DrawString(((char)36).ToString(), fn, Brushes.Blue, new Point(ptAsukoht.X + m_cSuurus.Width - ((int)szParem.Width + 1), ptAsukoht.Y));    // Parem
                        break;
                    }
            }
            fn.Dispose();                             // Vabastan fondi
        }

        // --------------------------------------------------------------------
        // Kopeerin valemi uuele alale
        // --------------------------------------------------------------------

        public void TeeKoopia(ref List<VELEMENT> arrUUSELEMENT)
        {
            VelSULG arrSULG = new VelSULG();             // Sulg

            // Ühised väljad

            arrSULG.m_KIRI = m_KIRI.Klooni();       // Kiri
            arrSULG.m_TUUP = m_TUUP;           // Sulgude tüüp

            // Kopeerimis algoritm

            for (int n1 = 0; n1 < m_arrELEMENT1.Count; n1++)   // Käime kõik elemendid läbi
            {
                // Tuvasta element

                VELEMENT elElement = m_arrELEMENT1[n1];     // Tuleb uus element

                if (elElement.GetType() == typeof(VELENTER))     // Enter
                {
                    VELENTER arrENTER = new VELENTER();          // Enter
                    arrENTER.m_KIRI = elElement.m_KIRI.Klooni(); // Kiri
                    arrSULG.m_arrELEMENT1.Add(arrENTER);    // Lisame elemendi
                }
                else if (elElement.GetType() == typeof(VELMÄRK)) // Märk
                {
                    VELMÄRK arrMARK = new VELMÄRK();             // Märk
                    arrMARK.m_KIRI = elElement.m_KIRI.Klooni();  // Kiri
                    arrMARK.m_sMärk = (elElement as VELMÄRK).m_sMärk;  // Salvestan tähe kodeeringu
                    arrSULG.m_arrELEMENT1.Add(arrMARK);     // Lisame elemendi
                }
                else if (elElement.GetType() == typeof(VELTEHTEMÄRK))    // Tehtemärk
                {
                    VELTEHTEMÄRK arrTEHTEMARK = new VELTEHTEMÄRK();      // Tehtemärk
                    arrTEHTEMARK.m_KIRI = elElement.m_KIRI.Klooni();     // Kiri
                    arrTEHTEMARK.m_Tüüp = (elElement as VELTEHTEMÄRK).m_Tüüp;  // Salvestan tehtemärgi
                    arrSULG.m_arrELEMENT1.Add(arrTEHTEMARK); // Lisame elemendi
                }
                else if (elElement.GetType() == typeof(VelASTE)) // Asted ( valemid )
                {
                    VelASTE arrASTE = elElement as VelASTE;      // Tuleb sisaldav valem
                    arrASTE.TeeKoopia(ref arrSULG.m_arrELEMENT1);  // Tee kopeerimine
                }
                else if (elElement.GetType() == typeof(VelJUUR))  // Juured ( valemid )
                {
                    VelJUUR arrJUUR = elElement as VelJUUR;      // Tuleb sisaldav valem
                    arrJUUR.TeeKoopia(ref arrSULG.m_arrELEMENT1);  // Tee kopeerimine
                }
                else if (elElement.GetType() == typeof(VelMURD)) // Murrud ( valemid )
                {
                    VelMURD arrMURD = elElement as VelMURD;      // Tuleb sisaldav valem
                    arrMURD.TeeKoopia(ref arrSULG.m_arrELEMENT1);  // Tee kopeerimine
                }
                else if (elElement.GetType() == typeof(VelRUUTJUUR))  // Ruutjuured ( valemid )
                {
                    VelRUUTJUUR arrRUUTJUUR = elElement as VelRUUTJUUR;// Tuleb sisaldav valem
                    arrRUUTJUUR.TeeKoopia(ref arrSULG.m_arrELEMENT1);  // Tee kopeerimine
                }
                else if (elElement.GetType() == typeof(VelSULG)) // Sulud ( valemid )
                {
                    VelSULG cSulg = elElement as VelSULG;     // Tuleb sisaldav valem
                    cSulg.TeeKoopia(ref arrSULG.m_arrELEMENT1);  // Tee kopeerimine
                }
            }

            arrUUSELEMENT.Add(arrSULG);        // Lisame elemendi
        }

        // --------------------------------------------------------------------
        // Kustutab antud positsiooniga valemi elemendi
        // --------------------------------------------------------------------

        public void KustutaElement(ref int nElemendiLoendur, ref int nKursor)
        {
            for (int n1 = 0; n1 < m_arrELEMENT1.Count; n1++)   // Vaatame valemit rekursiivselt
            {
                VELEMENT elElement;           // Element

                // Otsitav positsioon

                elElement = m_arrELEMENT1[n1]; // Tuleb uus element

                // Positsioneerimine valemi elementidele

                if (elElement.GetType() != typeof(VELENTER))      // Kui pole võrdusmärk, vaid valemit tehakse
                {
                    if (nElemendiLoendur == nKursor)  // Kustutame soovitud kohast
                    {
                        m_arrELEMENT1.RemoveAt(n1);     // Kustutame elemendi loendist
                        nKursor = -1;               // Rohkem ei pea kustutama
                    }
                }

                // Tee rekursioon edasi

                if (elElement.GetType() == typeof(VelASTE))       // Aste
                {
                    nElemendiLoendur += 1;           // Elemendi tunnus

                    // Rekursioon

                    VelASTE elASTE = elElement as VelASTE;       // Aste
                    elASTE.KustutaElement(ref nElemendiLoendur, ref nKursor); // Tõmban rekursiooni edasi
                }
                else if (elElement.GetType() == typeof(VelJUUR))     // Juur
                {
                    nElemendiLoendur += 1;           // Elemendi tunnus

                    // Rekursioon

                    VelJUUR elJUUR = elElement as VelJUUR;       // Juur
                    elJUUR.KustutaElement(ref nElemendiLoendur, ref nKursor); // Tõmban rekursiooni edasi
                }
                else if (elElement.GetType() == typeof(VelMURD))     // Murd
                {
                    nElemendiLoendur += 1;           // Elemendi tunnus

                    // Rekursioon

                    VelMURD elMURD = elElement as VelMURD;       // Murd
                    elMURD.KustutaElement(ref nElemendiLoendur, ref nKursor); // Tõmban rekursiooni edasi
                }
                else if (elElement.GetType() == typeof(VelRUUTJUUR))     // RuutJuur
                {
                    nElemendiLoendur += 1;           // Elemendi tunnus

                    // Rekursioon

                    VelRUUTJUUR elRUUTJUUR = elElement as VelRUUTJUUR;       // RuutJuur
                    elRUUTJUUR.KustutaElement(ref nElemendiLoendur, ref nKursor); // Tõmban rekursiooni edasi
                }
                else if (elElement.GetType() == typeof(VelSULG))     // Sulud
                {
                    nElemendiLoendur += 1;           // Elemendi tunnus

                    // Rekursioon

                    VelSULG elSULG = elElement as VelSULG;       // Sulud
                    elSULG.KustutaElement(ref nElemendiLoendur, ref nKursor); // Tõmban rekursiooni edasi
                }
                else                              // Tavaline element
                {
                    nElemendiLoendur += 1;           // Elemendi tunnus
                }
            }
        }

        // --------------------------------------------------------------------
        // Salvestan valemi sõneks
        // --------------------------------------------------------------------

        public string TooSalvestus()
        {
            string strTagastus = "";        // Tagastame tunnused

            strTagastus += "[";                    // Algavad sulud

            for (int n1 = 0; n1 < m_arrELEMENT1.Count; n1++) // Käime kõik elemendid läbi
            {
                // Tuvasta element

                VELEMENT elElement = m_arrELEMENT1[n1];      // Tuleb uus element

                strTagastus += elElement.m_KIRI.TooSalvestus();       // Salvestan kirja andmed

                if (elElement.GetType() == typeof(VELENTER))     // Enter
                {
                    strTagastus += "<#VENTER>";          // Lisame elementi alguse
                }
                else if (elElement.GetType() == typeof(VELMÄRK)) // Märk
                {
                    strTagastus += "<#VMARK " + ((int)(elElement as VELMÄRK).m_sMärk).ToString() + ">";      // Salvestan tähe kodeeringu
                }
                else if (elElement.GetType() == typeof(VELTEHTEMÄRK))    // Tehtemärk
                {
                    strTagastus += "<#VCHARACTER " + ((int)(elElement as VELTEHTEMÄRK).m_Tüüp).ToString() + ">";     // Salvestan tehtemärgi
                }
                else if (elElement.GetType() == typeof(VelASTE)) // Asted ( valemid )
                {
                    // Siia teen rekursiooni

                    VelASTE arrASTE = elElement as VelASTE;      // Tuleb sisaldav valem
                    string strASTE = arrASTE.TooSalvestus();     // Salvestan tema

                    // - string ei tohi sisaldada '[' või ']' tähti

                    strASTE = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strASTE)); // Need tähed

                    // Kui salvestan, siis

                    strTagastus += "<#VDEGREE " + strASTE + ">";  // Tunnus ja salvestan alluva valemi sinna
                }
                else if (elElement.GetType() == typeof(VelJUUR))  // Juured ( valemid )
                {
                    // Siia teen rekursiooni

                    VelJUUR arrJUUR = elElement as VelJUUR;      // Tuleb sisaldav valem
                    string strJUUR = arrJUUR.TooSalvestus();     // Salvestan tema

                    // - string ei tohi sisaldada '[' või ']' tähti

                    strJUUR = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strJUUR)); // Need tähed

                    // Kui salvestan, siis

                    strTagastus += "<#VROOT " + strJUUR + ">";  // Tunnus ja salvestan alluva valemi sinna
                }
                else if (elElement.GetType() == typeof(VelMURD)) // Murrud ( valemid )
                {
                    // Siia teen rekursiooni

                    VelMURD arrMURD = elElement as VelMURD;      // Tuleb sisaldav valem
                    string strMURD = arrMURD.TooSalvestus();     // Salvestan tema

                    // - string ei tohi sisaldada '[' või ']' tähti

                    strMURD = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strMURD)); // Need tähed

                    // Kui salvestan, siis

                    strTagastus += "<#VFRACTURE " + strMURD + ">";  // Tunnus ja salvestan alluva valemi sinna
                }
                else if (elElement.GetType() == typeof(VelRUUTJUUR))  // Ruutjuured ( valemid )
                {
                    // Siia teen rekursiooni

                    VelRUUTJUUR arrRUUTJUUR = elElement as VelRUUTJUUR;// Tuleb sisaldav valem
                    string strRUUTJUUR = arrRUUTJUUR.TooSalvestus(); // Salvestan tema

                    // - string ei tohi sisaldada '[' või ']' tähti

                    strRUUTJUUR = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strRUUTJUUR)); // Need tähed

                    // Kui salvestan, siis

                    strTagastus += "<#VSQUARE " + strRUUTJUUR + ">";  // Tunnus ja salvestan alluva valemi sinna
                }
                else if (elElement.GetType() == typeof(VelSULG)) // Sulud ( valemid )
                {
                    // Siia teen rekursiooni

                    VelSULG arrSULG = elElement as VelSULG;      // Tuleb sisaldav valem
                    string strSULG = arrSULG.TooSalvestus();     // Salvestan tema

                    // - string ei tohi sisaldada '[' või ']' tähti

                    strSULG = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strSULG)); // Need tähed

                    // Kui salvestan, siis

                    strTagastus += "<#VBRACKET " + (int)(elElement as VelSULG).m_TUUP + " " + strSULG + ">";  // Tunnus ja salvestan alluva valemi sinna
                }
            }

            strTagastus += "]";                    // Lõpetavad sulud

            return strTagastus;             // Tagastan andmed
        }

        // --------------------------------------------------------------------
        // Avan salvestatud stringi
        // --------------------------------------------------------------------

        public void AvaSõnest(string strBoks)        // Boks, mis on avatud
        {
            int n1 = 0;                   // Boksi alguspositsioon
            int n2 = 0;                   // Boksi lõpupositsioon
            int n3 = 0;                   // Avatud sulgude arv

            while (true)                  // Lõputu ahel on lõbus
            {
                if (strBoks.Length == 0)         // Viimane boks, kuhu sisalduv info salvestada vaja
                {
                    break;                    // Salvestan vajaliku
                }

                for (int n4 = 0; n4 < strBoks.Length; n4++)    // Vaatame kõiki elemente läbi
                {
                    // Tuvasta element

                    char chChar = strBoks[n4];       // Tagarida märk

                    // Alustame

                    if (chChar == '[')               // Uus rida algab
                    {
                        if (n3 == 0)                  // Paljastav sulg
                        {
                            n1 = n4;              // Määrame boksi alguspositsiooni
                        }

                        n3++;                       // On suurem

                        continue;
                    }

                    // Lõpetame

                    if (chChar == ']')               // Rida lõppeb
                    {
                        n3--;                       // On väiksem

                        if (n3 == 0)                  // Viimane avatud sulg
                        {
                            n2 = n4;              // Määrame boksi lõpupositsiooni
                            string strSisu = strBoks.Substring(n1 + 1, n2 - (n1 + 1)); // Mis on boksi sisu
                            strBoks = strBoks.Substring(0, n1) + strBoks.Substring(n2 + 1); // Eemaldame boksi

                            LisaSõnest1(strSisu);     // Lisame tähed 
                        }
                    }
                }
            }
        }

        // --------------------------------------------------------------------
        // Ava rida elementidega
        // - Kuidas andmed on salvestatud:
        // - <#VFONT Fontfamily Size Bold Italic Underline Strikethrough KirjaVärv>
        // - <#VENTER>
        // - <#VMARK sMärk>
        // - <#VCHARACTER nTüüp>
        // - <#VDEGREE salvestus>
        // - <#VROOT salvestus>
        // - <#VFRACTURE salvestus>
        // - <#VSQUARE salvestus>
        // - <#VBRACKET nTüüp salvestus>
        // --------------------------------------------------------------------

        private void LisaSõnest1(string strSisu)       // Boks, mis on avatud
        {
            VKIRI kiri = null;            // Kiri

            while (true)                  // Lõputu ahel on lõbus
            {
                // Avame rea

                if (strSisu.Length == 0)         // Antud real keegi andmeid ei peitnud
                {
                    break;                    // Salvestan vajaliku
                }

                // Avame elemendi

                if (strSisu[0] != '<')           // Ei ole elemendi algus
                {
                    continue;                 // Proovin uuesti
                }

                // Leian lõpu

                int nElemendiLõpp = strSisu.IndexOf('>', 0);  // Elemendi lõpp

                if (nElemendiLõpp == -1)          // Vigane element
                {
                    return;                   // Fataalne viga
                }

                // Lisan kui on võimalik

                string strElement = strSisu.Substring(1, nElemendiLõpp - 1); // Mis on element

                if (strElement.Contains("#VFONT"))  // Kirjatüüp
                {
                    // Eksisteeriv koopia

                    string[] strRida = strElement.Split(' ');     // Tükeldame elemendi

                    // Tunnus

                    VKIRI uusKiri = new VKIRI();  // Kiri
                    byte[] data = Convert.FromBase64String(strRida[1]);
                    string strKirjatüüp = System.Text.Encoding.UTF8.GetString(data);
                    uusKiri.m_strKirjatüüp = strKirjatüüp;    // Fontfamily
                    uusKiri.m_nSuurus = int.Parse(strRida[2]);       // Size
                    uusKiri.m_bPaks = strRida[3] == "1" ? true : false;    // Bold
                    uusKiri.m_bKaldkiri = strRida[4] == "1" ? true : false;  // Italic
                    uusKiri.m_bAllaJoonitud = strRida[5] == "1" ? true : false;  // Underline
                    uusKiri.m_bLäbiJoonitud = strRida[6] == "1" ? true : false;  // Strikethrough
                    uusKiri.m_nKirjavärv = int.Parse(strRida[7]);    // KirjaVärv
                    kiri = uusKiri;         // Salvestame
                }
                else if (strElement.Contains("#VENTER")) // Enter
                {
                    // Lisa element rea

                    VELENTER arrENTER = new VELENTER();    // Enter
                    arrENTER.m_KIRI = kiri.Klooni();    // Kiri
                    m_arrELEMENT1.Add(arrENTER);      // Lisame elemendi
                }
                else if (strElement.Contains("#VMARK"))  // Märk
                {
                    // Eksisteeriv koopia

                    string[] strRida = strElement.Split(' ');     // Tükeldame elemendi

                    // Lisa element rea

                    VELMÄRK arrMARK = new VELMÄRK();    // Märk
                    arrMARK.m_sMärk = (Char)int.Parse(strRida[1]);  // Salvestan tähe kodeeringu
                    arrMARK.m_KIRI = kiri.Klooni();    // Kiri
                    m_arrELEMENT1.Add(arrMARK);      // Lisame elemendi
                }
                else if (strElement.Contains("#VCHARACTER")) // Tehtemärk
                {
                    // Eksisteeriv koopia

                    string[] strRida = strElement.Split(' ');     // Tükeldame elemendi

                    // Lisa element rea

                    VELTEHTEMÄRK arrTEHTEMARK = new VELTEHTEMÄRK();     // Tehtemärk
                    arrTEHTEMARK.m_Tüüp = (VELTEHTEMÄRK.TÜÜP)Enum.Parse(typeof(VELTEHTEMÄRK.TÜÜP), strRida[1]);     // Salvestan tehtemärgi
                    arrTEHTEMARK.m_KIRI = kiri.Klooni();    // Kiri
                    m_arrELEMENT1.Add(arrTEHTEMARK);      // Lisame elemendi
                }
                else if (strElement.Contains("#VDEGREE"))    // Aste ( valem )
                {
                    // Eksisteeriv koopia

                    string[] strRida = strElement.Split(' ');     // Tükeldame elemendi

                    // Paljastan salvestatud info
                    // - string ei tohi sisaldada '[' või ']' tähti

                    VelASTE arrASTE = new VelASTE();                // Tuleb sisaldav valem
                    byte[] data = Convert.FromBase64String(strRida[1]);
                    string strKirjatüüp = System.Text.Encoding.UTF8.GetString(data);
                    arrASTE.AvaSõnest(strKirjatüüp);  // Tee asteaal ja tekstist - tee vorm

                    // Lisamine

                    arrASTE.m_KIRI = kiri.Klooni();    // Kiri
                    m_arrELEMENT1.Add(arrASTE);      // Lisame elemendi
                }
                else if (strElement.Contains("#VROOT"))  // Juur ( valem )
                {
                    // Eksisteeriv koopia

                    string[] strRida = strElement.Split(' ');     // Tükeldame elemendi

                    // Paljastan salvestatud info
                    // - string ei tohi sisaldada '[' või ']' tähti

                    VelJUUR arrJUUR = new VelJUUR();                // Tuleb sisaldav valem
                    byte[] data = Convert.FromBase64String(strRida[1]);
                    string strKirjatüüp = System.Text.Encoding.UTF8.GetString(data);
                    arrJUUR.AvaSõnest(strKirjatüüp);  // Tee asteaal ja tekstist - tee vorm

                    // Lisamine

                    arrJUUR.m_KIRI = kiri.Klooni();    // Kiri
                    m_arrELEMENT1.Add(arrJUUR);      // Lisame elemendi
                }
                else if (strElement.Contains("#VFRACTURE"))  // Murd ( valem )
                {
                    // Eksisteeriv koopia

                    string[] strRida = strElement.Split(' ');     // Tükeldame elemendi

                    // Paljastan salvestatud info
                    // - string ei tohi sisaldada '[' või ']' tähti

                    VelMURD arrMURD = new VelMURD();                // Tuleb sisaldav valem
                    byte[] data = Convert.FromBase64String(strRida[1]);
                    string strKirjatüüp = System.Text.Encoding.UTF8.GetString(data);
                    arrMURD.AvaSõnest(strKirjatüüp);  // Tee asteaal ja tekstist - tee vorm

                    // Lisamine

                    arrMURD.m_KIRI = kiri.Klooni();    // Kiri
                    m_arrELEMENT1.Add(arrMURD);      // Lisame elemendi
                }
                else if (strElement.Contains("#VSQUARE"))    // Ruutjuur ( valem )
                {
                    // Eksisteeriv koopia

                    string[] strRida = strElement.Split(' ');     // Tükeldame elemendi

                    // Paljastan salvestatud info
                    // - string ei tohi sisaldada '[' või ']' tähti

                    VelRUUTJUUR arrRUUTJUUR = new VelRUUTJUUR();     // Tuleb sisaldav valem
                    byte[] data = Convert.FromBase64String(strRida[1]);
                    string strKirjatüüp = System.Text.Encoding.UTF8.GetString(data);
                    arrRUUTJUUR.AvaSõnest(strKirjatüüp);  // Tee asteaal ja tekstist - tee vorm

                    // Lisamine

                    arrRUUTJUUR.m_KIRI = kiri.Klooni();    // Kiri
                    m_arrELEMENT1.Add(arrRUUTJUUR);      // Lisame elemendi
                }
                else if (strElement.Contains("#VBRACKET"))   // Sulud ( valem )
                {
                    // Eksisteeriv koopia

                    string[] strRida = strElement.Split(' ');     // Tükeldame elemendi

                    // Paljastan salvestatud info
                    // - string ei tohi sisaldada '[' või ']' tähti

                    VelSULG arrSULG = new VelSULG();                // Tuleb sisaldav valem
                    arrSULG.m_TUUP = (SÄTE)Enum.Parse(typeof(SÄTE), strRida[1]);             // Salvestan elemendi tüübi
                    byte[] data = Convert.FromBase64String(strRida[2]);
                    string strKirjatüüp = System.Text.Encoding.UTF8.GetString(data);
                    arrSULG.AvaSõnest(strKirjatüüp);  // Tee asteaal ja tekstist - tee vorm

                    // Lisamine

                    arrSULG.m_KIRI = kiri.Klooni();    // Kiri
                    m_arrELEMENT1.Add(arrSULG);      // Lisame elemendi
                }

                strSisu = strSisu.Substring(nElemendiLõpp + 1); // Eemaldame antud elemendi
            }
        }
    }
}
