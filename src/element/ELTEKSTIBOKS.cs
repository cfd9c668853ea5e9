/*
 * Holds a text box element made of paragraphs of characters, tabs and line breaks, and lays them
 * out as rows inside the box at a zoom percentage. AvaSõnest builds the paragraphs from a tagged
 * string and then calls ValmistaBoksEtte, which creates the rows, resizes every element for the
 * zoom and reflows the paragraphs into the shared row list. Joonista then walks those rows top to
 * bottom, painting each element with its font. TeeKoopia copies the paragraph content without the
 * rows. The paragraph list, the row list and the zoom are shared state, so layout must run before
 * drawing.
 */
using PDF_Builder.tekstiboks;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

namespace PDF_Builder.element
{
    public class ELTEKSTIBOKS : ELEMENT
    {
        /// <summary>
        /// Unzoomed box size; ArvutaSuurus scales it by the zoom percentage into m_cSuurus.
        /// </summary>
        public Size m_cOrginaalSuurus; //Originaal suurus ilma suumita
        public List<BPARAGRAAF> m_arrPARAGRAAF; //Paragraaf sisaldab teksti, värvi, joonduse, ja on tervikuks puhutud
        public List<BRIDA> m_arrRIDA; //Rida sisaldab numbreid, mis näitib elemendi amttükki, algust ja lõppu
        /// <summary>
        /// Zoom in percent, where 100 means the original size.
        /// </summary>
        public int m_nSuum;
        /// <summary>
        /// Width and height of the inner margin, 4 by 4 in both constructors; the margin is taken
        /// off each side when reflowing and drawing.
        /// </summary>
        private Size m_cServ; //Serv teeb teksti ääres tühja ruumi ümber

        private BPARAGRAAF m_JooksevLõik; //Praegu töötav lõik. Elementide lisamisel viitab siia
        private BKIRI m_JooksevKiri; //Praegu töödeldavad kirjad. Elementide lisamisel viitab siia.
        /// <summary>
        /// Highlight value given to each element created by AvaSõnest until the next #THIGHLIGHT
        /// tag changes it.
        /// </summary>
        private int m_nJooksevEsiletõst; //Jooksev Esitõst, dünaamika reeglite alusel.

        /// <summary>
        /// Starts with no paragraphs, no rows and an empty original size, so content is expected to
        /// come from AvaSõnest.
        /// </summary>
        public ELTEKSTIBOKS()
        {
            m_nSuum = 100;
            m_arrPARAGRAAF = new List<BPARAGRAAF>();
            m_arrRIDA = new List<BRIDA>();
            m_cServ = new Size(4, 4);
            m_cOrginaalSuurus = new Size();
        }

        /// <summary>
        /// Starts with one paragraph holding a single line break at the given zoom; the 150 by 150
        /// original size is set after that paragraph has been laid out.
        /// </summary>
        public ELTEKSTIBOKS(int nSuum)
        {
            m_nSuum = nSuum;
            m_arrPARAGRAAF = new List<BPARAGRAAF>();
            m_arrRIDA = new List<BRIDA>();
            m_cServ = new Size(4, 4);
            LooEnter();
            m_cOrginaalSuurus = new Size(150, 150);
        }

        /// <summary>
        /// Builds one paragraph with one line break and one row pointing to that paragraph and
        /// holding the same element, then reflows with an available width of 0.
        /// </summary>
        private void LooEnter()
        {
            BELENTER oEnter = new BELENTER();
            oEnter.ArvutaSuurus(m_nSuum);
            //Uus paragraaf
            BPARAGRAAF oPARAGRAAF = new BPARAGRAAF();
            oPARAGRAAF.m_arrELEMENT.Add(oEnter);
            this.m_arrPARAGRAAF.Add(oPARAGRAAF);
            //Reasta
            BRIDA oRIDA = new BRIDA();
            oRIDA.m_PARAGRAAF = oPARAGRAAF;
            oRIDA.m_arrELEMENT.Add(oEnter);
            this.m_arrRIDA.Add(oRIDA);
            oPARAGRAAF.ReastaRead(m_arrRIDA, 0);
        }

        /// <summary>
        /// Each side is scaled and truncated toward zero; for example 150 at zoom 33 gives 150 * 33
        /// / 100 = 49.5, stored as 49, and at zoom 150 gives 225.
        /// </summary>
        public void ArvutaSuurus(int nSuum)
        {
            m_cSuurus = new Size((int)((double)m_cOrginaalSuurus.Width * (double)nSuum / 100.0), (int)((double)m_cOrginaalSuurus.Height * (double)nSuum / 100.0));
            // The unzoomed size is kept alongside the zoomed one.
            m_cSuurus100 = new Size(m_cOrginaalSuurus.Width, m_cOrginaalSuurus.Height);
            m_fTõus = 0;
        }

        /// <summary>
        /// Adds one row per paragraph, linked to that paragraph, to the existing row list, then
        /// resizes all elements and reflows them at the current zoom.
        /// </summary>
        public void ValmistaBoksEtte()
        {
            for (int i = 0; i < m_arrPARAGRAAF.Count; i++)
            {
                BRIDA oRIDA = new BRIDA();
                oRIDA.m_PARAGRAAF = m_arrPARAGRAAF[i];
                m_arrRIDA.Add(oRIDA);
            }
            Suumi(m_nSuum);
        }

        /// <summary>
        /// Resizes each character, tab and line break for the new zoom, then reflows the rows so
        /// line breaks follow the new sizes.
        /// </summary>
        private void Suumi(int nSuum)
        {
            m_nSuum = nSuum;
            //Suumi elemente
            for (int i = 0; i < m_arrPARAGRAAF.Count; i++)
            {
                BPARAGRAAF oBPARAGRAAF = m_arrPARAGRAAF[i];
                for (int j = 0; j < oBPARAGRAAF.m_arrELEMENT.Count; j++)
                {
                    BELEMENT oBELEMENT = oBPARAGRAAF.m_arrELEMENT[j];
                    // The exact runtime type is compared, so an element of any other type,
                    // including a subtype of these three, is not resized.
                    if (oBELEMENT.GetType() == typeof(BELMÄRK))
                    {
                        ((BELMÄRK)oBELEMENT).ArvutaSuurus(nSuum);
                    }
                    else if (oBELEMENT.GetType() == typeof(BELENTER))
                    {
                        ((BELENTER)oBELEMENT).ArvutaSuurus(m_nSuum);
                    }
                    else if (oBELEMENT.GetType() == typeof(BELTAB))
                    {
                        ((BELTAB)oBELEMENT).ArvutaSuurus(m_nSuum);
                    }
                }
            }
            ReastaElemendid();
        }

        /// <summary>
        /// Every paragraph reflows into the same shared row list using the box width minus the
        /// margin on both sides; for example a 225 wide box leaves 225 - 2 * 4 = 217.
        /// </summary>
        public void ReastaElemendid()
        {
            for (int i = 0; i < m_arrPARAGRAAF.Count; i++)
            {
                m_arrPARAGRAAF[i].ReastaRead(m_arrRIDA, (int)m_cSuurus.Width - 2 * m_cServ.Width);
            }
        }

        /// <summary>
        /// Returns new paragraphs with the same alignment and line-break flag, where each element
        /// gets a cloned font and the same highlight; rows and sizes are not copied.
        /// </summary>
        public List<BPARAGRAAF> TeeKoopia()
        {
            List<BPARAGRAAF> arrPARAGRAAF = new List<BPARAGRAAF>();
            for (int i = 0; i < m_arrPARAGRAAF.Count; i++)
            {
                BPARAGRAAF cParagraaf = m_arrPARAGRAAF[i];
                BPARAGRAAF cUusParagraaf = new BPARAGRAAF();
                cUusParagraaf.m_bMurraRida = cParagraaf.m_bMurraRida;
                cUusParagraaf.m_Joondus = cParagraaf.m_Joondus;
                //Paragraaf koosneb kirjadest ja elementidest
                for (int j = 0; j < cParagraaf.m_arrELEMENT.Count; j++)
                {
                    BELEMENT cElement = cParagraaf.m_arrELEMENT[j];
                    // Only these three exact types are matched, so an element of any other type is
                    // left out of the copy.
                    if (cElement.GetType() == typeof(BELENTER))
                    {
                        BELENTER cUusElement = new BELENTER();
                        cUusElement.m_KIRI = cElement.m_KIRI.Klooni();
                        cUusElement.m_nEsiletõst = cElement.m_nEsiletõst;
                        cUusParagraaf.m_arrELEMENT.Add(cUusElement);
                    }
                    if (cElement.GetType() == typeof(BELTAB))
                    {
                        BELTAB cUusElement = new BELTAB();
                        cUusElement.m_KIRI = cElement.m_KIRI.Klooni();
                        cUusElement.m_nEsiletõst = cElement.m_nEsiletõst;
                        cUusParagraaf.m_arrELEMENT.Add(cUusElement);
                    }
                    if (cElement.GetType() == typeof(BELMÄRK))
                    {
                        BELMÄRK cUusElement = new BELMÄRK();
                        cUusElement.m_sMärk = (cElement as BELMÄRK).m_sMärk;
                        cUusElement.m_KIRI = cElement.m_KIRI.Klooni();
                        cUusElement.m_nEsiletõst = cElement.m_nEsiletõst;
                        cUusParagraaf.m_arrELEMENT.Add(cUusElement);
                    }
                }
                arrPARAGRAAF.Add(cUusParagraaf);
            }
            return arrPARAGRAAF;
        }

        /// <summary>
        /// Paints the box background, every row of elements and an optional selection overlay, all
        /// clipped to the box rectangle.
        /// </summary>
        public void Joonista(Point ptElementNihe, System.Drawing.Graphics g, int nReaKõrgus, bool bValitud, int nSuum, bool bPDF)
        {
            //Positsioon
            Point ptNihe = new Point(m_ptPositsioon.X + ptElementNihe.X, m_ptPositsioon.Y + ptElementNihe.Y);
            // Moves the box down so its bottom lines up with the bottom of the given row height; a
            // row 300 high and a box 225 high shift it down 75.
            ptNihe.Y += nReaKõrgus - (int)m_cSuurus.Height;
            //Arvesta PDF-i erisust
            if (bPDF)
            {
                // For PDF output the box is drawn at the origin and the element offset and
                // position are ignored.
                ptNihe = new Point(0, 0);
            }
            Rectangle elementKast = new Rectangle(ptNihe, m_cSuurus);
            // Clipping keeps text and the selection overlay inside the box; it is cleared again at
            // the end.
            g.SetClip(elementKast);
            g.FillRectangle(SystemBrushes.Control, elementKast);
            //Esimene element
            BKIRI kiri = m_arrRIDA[0].m_arrELEMENT[0].m_KIRI;
            // The starting font is taken from the first element of the first row, so the row list
            // must not be empty and its first row must hold an element.
            Font font = kiri.TooKiri(m_nSuum, true);
            int esiletõst = m_arrRIDA[0].m_arrELEMENT[0].m_nEsiletõst;
            //Summa
            int nNiheY = 0;
            //Loes read
            int nElemendiLoendur = 0;
            for (int i = 0; i < m_arrRIDA.Count; i++)
            {
                BRIDA rida = m_arrRIDA[i];
                // Each row starts at the box's top-left plus the margin, moved down by the heights
                // of all rows above it; every element in the row is given this same starting
                // point.
                Point ptJoonistuspunkt = new Point(elementKast.Left + m_cServ.Width, elementKast.Top + m_cServ.Height + nNiheY);
                //Mine elementide juurde
                for (int j = 0; j < rida.m_arrELEMENT.Count; j++)
                {
                    BELEMENT element = rida.m_arrELEMENT[j];
                    //Kui font on vahetunud
                    if (!kiri.Võrdle(element.m_KIRI))
                    {
                        // A new font object is built only when an element's font differs from the
                        // current one, so runs of text in the same font reuse one.
                        kiri = element.m_KIRI;
                        font = kiri.TooKiri(m_nSuum, true);
                    }
                    //Messes muutused
                    if (esiletõst != element.m_nEsiletõst)
                    {
                        esiletõst = element.m_nEsiletõst;
                    }

                    //Märk
                    if (element.GetType() == typeof(BELMÄRK))
                    {
                        ((BELMÄRK)element).Joonista(ptJoonistuspunkt, g, rida.m_nTõus, false, font);
                    }
                    //Tabulaator
                    if (element.GetType() == typeof(BELTAB))
                    {
                        ((BELTAB)element).Joonista(ptJoonistuspunkt, g, rida.m_nKõrgus, false);
                    }
                    //Enter
                    else if (element.GetType() == typeof(BELENTER))
                    {
                        ((BELENTER)element).Joonista(ptJoonistuspunkt, g, rida.m_nKõrgus, false);
                    }
                    //Suurenda elementide summa
                    nElemendiLoendur++;
                }
                // Adds the row height to the running offset so the next row is drawn below this
                // one.
                nNiheY += rida.m_nKõrgus;
            }
            //Kui valitud element
            if (bValitud)
            {
                Rectangle boksRect = new Rectangle(ptNihe, m_cSuurus);
                // Semi-transparent blue, alpha 100 of 255, laid over the whole box to show it is
                // selected.
                g.FillRectangle(new SolidBrush(Color.FromArgb(100, 0, 0, 200)), boksRect);
            }
            g.ResetClip();
        }

        /// <summary>
        /// Reads tags of the form &lt;keyword params&gt; from left to right, splitting parameters
        /// on spaces; any character outside a tag is skipped. A tag without a closing '&gt;' stops
        /// reading at once and no layout is done. #TSECTION and #TFONT must come before any
        /// #TENTER, #TTAB or #TMARK, since those elements copy the current font and are added to
        /// the current paragraph.
        /// </summary>
        public void AvaSõnest(String strSisu)
        {
            while (strSisu.Length > 0)
            {
                //Käsk
                if (strSisu[0] == '<')
                {
                    int nElemendiLõpp = strSisu.IndexOf('>', 0);
                    if (nElemendiLõpp == -1) return;
                    // The keyword is the text between '<' and '>'; branches are tested in the
                    // order below and the first keyword found inside it wins.
                    string strMärksõna = strSisu.Substring(1, nElemendiLõpp - 1);
                    //Uus lõik
                    if (strMärksõna.Contains("#TSECTION"))
                    {
                        String[] arrParameter = strMärksõna.Split(' ');
                        BPARAGRAAF lõik = new BPARAGRAAF();
                        // The second word must name a value of the alignment enum, otherwise
                        // Enum.Parse throws.
                        lõik.m_Joondus = (BPARAGRAAF.HoriJoondus)Enum.Parse(typeof(BPARAGRAAF.HoriJoondus), arrParameter[1]);
                        this.m_arrPARAGRAAF.Add(lõik);
                        m_JooksevLõik = lõik;
                    }
                    //Kiri
                    else if (strMärksõna.Contains("#TFONT"))
                    {
                        String[] arrParameter = strMärksõna.Split(' ');
                        BKIRI kiri = new BKIRI();
                        // The font family name is stored as Base64 of its UTF-8 bytes, so names
                        // with spaces survive the split on spaces.
                        byte[] arrBaidid = Convert.FromBase64String(arrParameter[1]);
                        string strKirjatüüp = System.Text.Encoding.UTF8.GetString(arrBaidid);
                        kiri.m_strKirjatüüp = strKirjatüüp;
                        kiri.m_nSuurus = int.Parse(arrParameter[2]);
                        // Each style flag is on only when its word is exactly "1"; parameters 3 to
                        // 8 are bold, italic, underline, strikeout, superscript and subscript, and
                        // parameter 9 is the colour as an integer.
                        kiri.m_bPaks = ((arrParameter[3] == "1") ? true : false);
                        kiri.m_bKaldkiri = ((arrParameter[4] == "1") ? true : false);
                        kiri.m_bAllakriipsutatud = ((arrParameter[5] == "1") ? true : false);
                        kiri.m_bLäbikriipsutatud = ((arrParameter[6] == "1") ? true : false);
                        kiri.m_bÜlaindeks = ((arrParameter[7] == "1") ? true : false);
                        kiri.m_bAlaindeks = ((arrParameter[8] == "1") ? true : false);
                        kiri.m_nKirjavärv = int.Parse(arrParameter[9]);
                        m_JooksevKiri = kiri;
                    }
                    //Värv esiletõst
                    else if (strMärksõna.Contains("#THIGHLIGHT"))
                    {
                        String[] arrParameter = strMärksõna.Split(' ');
                        int nEsiletõstmine = int.Parse(arrParameter[1]);
                        this.m_nJooksevEsiletõst = nEsiletõstmine;
                    }
                    //Enter
                    else if (strMärksõna.Contains("#TENTER"))
                    {
                        BELENTER cEnter = new BELENTER();
                        // The element gets its own clone of the current font, so later changes to
                        // one element's font do not reach the others.
                        cEnter.m_KIRI = m_JooksevKiri.Klooni();
                        cEnter.m_nEsiletõst = m_nJooksevEsiletõst;
                        this.m_JooksevLõik.m_arrELEMENT.Add(cEnter);
                    }
                    //Tab
                    else if (strMärksõna.Contains("#TTAB"))
                    {
                        BELTAB cTab = new BELTAB();
                        cTab.m_KIRI = m_JooksevKiri.Klooni();
                        cTab.m_nEsiletõst = m_nJooksevEsiletõst;
                        this.m_JooksevLõik.m_arrELEMENT.Add(cTab);
                    }
                    //Märk
                    else if (strMärksõna.Contains("#TMARK"))
                    {
                        String[] arrParameter = strMärksõna.Split(' ');
                        BELMÄRK elemMärk = new BELMÄRK();
                        // The character is given as its decimal code and cast to char, so codes
                        // above 65535 are cut to 16 bits.
                        elemMärk.m_sMärk = (char)int.Parse(arrParameter[1]);
                        elemMärk.m_KIRI = m_JooksevKiri.Klooni();
                        elemMärk.m_nEsiletõst = m_nJooksevEsiletõst;
                        m_JooksevLõik.m_arrELEMENT.Add(elemMärk);
                    }
                    //Tavaline Käsk
                    strSisu = strSisu.Substring(nElemendiLõpp + 1);
                    continue;
                }
                //Käskude vahel olev märk jäetakse vahele
                strSisu = strSisu.Substring(1);
            }
            // Once every tag has been read, rows are built and laid out at the current zoom.
            ValmistaBoksEtte();
        }
    } //Class
} //Namespace
