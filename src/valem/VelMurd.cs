/*
 * Models a stacked fraction in a formula tree as two child lists, one laid out above a horizontal
 * bar and one below it. Children may be nested containers, which every method reaches by testing
 * each child's exact runtime type. ArvutaMaksTasand first gives each child a nesting level one
 * deeper than this element. JoondaSuurenda then sizes and places the children of one level and
 * derives this fraction's size, baseline and bar offset, which Joonista uses to draw only the bar.
 * IndekseeriReastaElemendid turns relative child positions into accumulated ones and flattens the
 * tree into rectangles, while LisaElement and KustutaElement share a ref counter that numbers
 * elements in pre-order to insert or remove at a cursor. TooSalvestus writes both lists as two
 * bracketed tag groups, with nested containers Base64-encoded, and AvaSõnest with its two helpers
 * reads that format back into the lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PDF_Builder.valem
{
    /// <summary>
    /// [Serializable] lets the formatter-based .NET serializers include this element and its child
    /// lists; the tag-string format of TooSalvestus and AvaSõnest is separate from it.
    /// </summary>
    [Serializable]
    public class VelMURD : VELEMENT
    {
        /// <summary>
        /// Laid out as the top row; every loop in the class walks this list before m_arrELEMENT2,
        /// so pre-order numbering, indexing and serialisation all put its members first.
        /// </summary>
        public List<VELEMENT> m_arrELEMENT1;                            // Jagatava elemendid
        /// <summary>
        /// Laid out below the bar, shifted down by the top row's height plus the gap; AvaSõnest
        /// fills it from every bracket group after the first.
        /// </summary>
        public List<VELEMENT> m_arrELEMENT2;                            // Jagava elemendid      
        /// <summary>
        /// Y offset of the bar's first pixel row, relative to this element's position; only
        /// JoondaSuurenda sets it, and only when it finds children of the requested level, so it
        /// stays 0 until then.
        /// </summary>
        private int m_nMurruJoon;                                       // Murru joon

        // Konstruktorid

        public VelMURD()
        {
            // Both lists start empty with no placeholder; TeeKoopia and the parser use this
            // constructor and then fill the lists themselves.
            m_arrELEMENT1 = new List<VELEMENT>();
            m_arrELEMENT2 = new List<VELEMENT>();
        }

        public VelMURD(int nSuum)
        {
            m_arrELEMENT1 = new List<VELEMENT>();
            m_arrELEMENT2 = new List<VELEMENT>();            
            // Two separate VELENTER instances, so each row owns its own placeholder and layout can
            // position them independently.
            VELENTER Element = new VELENTER();
            // The false flag matches what JoondaSuurenda passes for a VELENTER that is alone in
            // its row, so the placeholders start at the size layout would give them.
            Element.ArvutaSuurus(nSuum, false);
            m_arrELEMENT1.Add(Element);
            VELENTER Element2 = new VELENTER();
            Element2.ArvutaSuurus(nSuum, false);
            m_arrELEMENT2.Add(Element2);
        }

        // Klass funktsioonid
        #region Funktsioonid

        public void IndekseeriReastaElemendid(ref List<INDEKSELEMENT> arrINDEKSELEMENT)
        {
            // Depth-first walk that appends one INDEKSELEMENT per child, top row before bottom row
            // and each parent before its own children. JoondaSuurenda leaves each child's position
            // relative to this fraction; it is first shifted by this fraction's position, so the
            // rectangle and the position read by the recursive call accumulate down the tree.
            // Example: a fraction at (100, 50) with a child at (4, 0) moves the child to (104,
            // 50), and its rectangle starts there.
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT Element = m_arrELEMENT1[i];
                // The shift is stored on the child, and the recursive call below reads that stored
                // value as its own m_ptPos when shifting the grandchildren.
                Element.m_ptPos.Offset(m_ptPos);

                INDEKSELEMENT iElement = new INDEKSELEMENT();
                iElement.m_Element = Element;
                iElement.m_rElement = new System.Drawing.Rectangle(Element.m_ptPos, Element.m_cSuurus);
                arrINDEKSELEMENT.Add(iElement);

                // Exact type comparison rather than 'is': only these five container types are
                // descended into, and any other type is indexed without its contents.
                if (Element.GetType() == typeof(VelASTE))
                { (Element as VelASTE).IndekseeriReastaElemendid(ref arrINDEKSELEMENT); }
                else if(Element.GetType() == typeof(VelJUUR))
                { (Element as VelJUUR).IndekseeriReastaElemendid(ref arrINDEKSELEMENT); }
                else if (Element.GetType() == typeof(VelMURD))
                { (Element as VelMURD).IndekseeriReastaElemendid(ref arrINDEKSELEMENT); }
                else if (Element.GetType() == typeof(VelRUUTJUUR))
                { (Element as VelRUUTJUUR).IndekseeriReastaElemendid(ref arrINDEKSELEMENT); }
                else if (Element.GetType() == typeof(VelSULG))
                { (Element as VelSULG).IndekseeriReastaElemendid(ref arrINDEKSELEMENT); }
            }

            // Same pass for the bottom row; its relative positions already include the downward
            // shift set by JoondaSuurenda, so adding this fraction's position places them below
            // the bar.
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT Element = m_arrELEMENT2[i];
                Element.m_ptPos.Offset(m_ptPos);

                INDEKSELEMENT iElement = new INDEKSELEMENT();
                iElement.m_Element = Element;
                iElement.m_rElement = new System.Drawing.Rectangle(Element.m_ptPos, Element.m_cSuurus);
                arrINDEKSELEMENT.Add(iElement);

                if (Element.GetType() == typeof(VelASTE)) { (Element as VelASTE).IndekseeriReastaElemendid(ref arrINDEKSELEMENT); }
                else if (Element.GetType() == typeof(VelJUUR)) { (Element as VelJUUR).IndekseeriReastaElemendid(ref arrINDEKSELEMENT); }
                else if (Element.GetType() == typeof(VelMURD)) { (Element as VelMURD).IndekseeriReastaElemendid(ref arrINDEKSELEMENT); }
                else if (Element.GetType() == typeof(VelRUUTJUUR)) { (Element as VelRUUTJUUR).IndekseeriReastaElemendid(ref arrINDEKSELEMENT); }
                else if (Element.GetType() == typeof(VelSULG)) { (Element as VelSULG).IndekseeriReastaElemendid(ref arrINDEKSELEMENT); }
            }
        }

        public void LisaElement(ref int nElemendiLoendur, ref int nKursor, VELEMENT UusElement)
        {
            // Inserts UusElement before the element whose pre-order number equals nKursor.
            // nElemendiLoendur is shared by ref across the tree: each element adds one, and a
            // container adds one for itself before the recursive call numbers its contents.
            // Setting nKursor to -1 after inserting stops any further match here or in the
            // callers. Example: the counter enters at 5 with cursor 6 and top row [a, b]; a gets
            // number 5, and at b the counter is 6, so UusElement goes in at index 1, ahead of b.
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT Element = m_arrELEMENT1[i];
                // The match is tested before the current element is counted, so the insertion
                // lands ahead of it; a cursor equal to the count after the last top-row element
                // lands at index 0 of the bottom row.
                if (nElemendiLoendur == nKursor)
                {
                    m_arrELEMENT1.Insert(i, UusElement);
                    nKursor = -1;
                }

                // The counter is bumped before recursing, so the container's own number comes
                // before the numbers of its contents.
                if (Element.GetType() == typeof(VelASTE))
                { nElemendiLoendur++; (Element as VelASTE).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); }
                else if (Element.GetType() == typeof(VelJUUR))
                { nElemendiLoendur++; (Element as VelJUUR).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); }
                else if (Element.GetType() == typeof(VelMURD))
                { nElemendiLoendur++; (Element as VelMURD).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); }
                else if (Element.GetType() == typeof(VelRUUTJUUR))
                { nElemendiLoendur++; (Element as VelRUUTJUUR).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); }
                else if (Element.GetType() == typeof(VelSULG))
                { nElemendiLoendur++; (Element as VelSULG).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); }
                else { nElemendiLoendur++; }
            }

            // The bottom row continues the numbering where the top row stopped; if nKursor is
            // never matched, nothing is inserted and it keeps its value, which a caller can
            // compare with -1.
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT Element = m_arrELEMENT2[i];
                if (nElemendiLoendur == nKursor)
                {
                    m_arrELEMENT2.Insert(i, UusElement);
                    nKursor = -1;
                }

                if (Element.GetType() == typeof(VelASTE))
                { nElemendiLoendur++; (Element as VelASTE).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); }
                else if (Element.GetType() == typeof(VelJUUR))
                { nElemendiLoendur++; (Element as VelJUUR).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); }
                else if (Element.GetType() == typeof(VelMURD))
                { nElemendiLoendur++; (Element as VelMURD).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); }
                else if (Element.GetType() == typeof(VelRUUTJUUR))
                { nElemendiLoendur++; (Element as VelRUUTJUUR).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); }
                else if (Element.GetType() == typeof(VelSULG))
                { nElemendiLoendur++; (Element as VelSULG).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); }
                else { nElemendiLoendur++; }
            }
        }

        /// <summary>
        /// Lays out the children whose m_nTasand equals nTasand and, if there are any, derives this
        /// fraction's size, baseline and bar offset from them. Nested containers receive the same
        /// nTasand, so each call settles one depth only. Because this fraction's size is read from
        /// its children's sizes, a deeper level has to be laid out before the level that holds this
        /// fraction's children. The child positions set here are relative to this fraction's
        /// top-left corner.
        /// </summary>
        public void JoondaSuurenda(int nTasand, int nSuum, bool bArvutaSuurus)
        {
            // Uuendame suurus
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT Element = m_arrELEMENT1[i];

                // Leaf sizes are recomputed only when bArvutaSuurus is set; when it is false the
                // leaf tests fail and fall through to the container tests, which never match a
                // leaf, so leaves keep their sizes while containers are still visited. A VELENTER
                // gets the flag false only when it is alone in its row.
                if (bArvutaSuurus && Element.GetType() == typeof(VELENTER))
                { (Element as VELENTER).ArvutaSuurus(nSuum, m_arrELEMENT1.Count == 1 ? false : true); }
                else if (bArvutaSuurus && Element.GetType() == typeof(VELMÄRK)) { (Element as VELMÄRK).ArvutaSuurus(nSuum); }
                else if (bArvutaSuurus && Element.GetType() == typeof(VELTEHTEMÄRK)) { (Element as VELTEHTEMÄRK).ArvutaSuurus(nSuum); }
                else if (Element.GetType() == typeof(VelASTE)) { (Element as VelASTE).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus); }
                else if (Element.GetType() == typeof(VelJUUR)) { (Element as VelJUUR).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus); }
                else if (Element.GetType() == typeof(VelMURD)) { (Element as VelMURD).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus); }
                else if (Element.GetType() == typeof(VelRUUTJUUR)) { (Element as VelRUUTJUUR).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus); }
                else if (Element.GetType() == typeof(VelSULG)) { (Element as VelSULG).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus); }
            }

            // Same refresh for the bottom row, with the single-element test taken on
            // m_arrELEMENT2's count.
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT Element = m_arrELEMENT2[i];

                if (bArvutaSuurus && Element.GetType() == typeof(VELENTER))
                { (Element as VELENTER).ArvutaSuurus(nSuum, m_arrELEMENT2.Count == 1 ? false : true); }
                else if (bArvutaSuurus && Element.GetType() == typeof(VELMÄRK)) { (Element as VELMÄRK).ArvutaSuurus(nSuum); }
                else if (bArvutaSuurus && Element.GetType() == typeof(VELTEHTEMÄRK)) { (Element as VELTEHTEMÄRK).ArvutaSuurus(nSuum); }
                else if (Element.GetType() == typeof(VelASTE)) { (Element as VelASTE).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus); }
                else if (Element.GetType() == typeof(VelJUUR)) { (Element as VelJUUR).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus); }
                else if (Element.GetType() == typeof(VelMURD)) { (Element as VelMURD).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus); }
                else if (Element.GetType() == typeof(VelRUUTJUUR)) { (Element as VelRUUTJUUR).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus); }
                else if (Element.GetType() == typeof(VelSULG)) { (Element as VelSULG).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus); }
            }
            
            // Arvutame joonduse ala 1.
            bool ElementidOnOlemas = false;
            // Row metrics: nLaiusSumma is the summed width, nBaasJooneMax the largest distance
            // from a child's top to its baseline, and nÜlaosaMaks the largest extent below the
            // baseline (height minus m_nBaasJoon).
            int nLaiusSumma = 0;
            int nBaasJooneMax = 0;
            int nÜlaosaMaks = 0;
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT Element = m_arrELEMENT1[i];

                // After ArvutaMaksTasand every child of this fraction has the same level, so this
                // test selects either a whole row or none of it.
                if (Element.m_nTasand == nTasand)
                {
                    // Matching VELENTER children are resized here even when bArvutaSuurus is
                    // false, so a placeholder's size follows nSuum and its row's element count on
                    // every layout pass.
                    if (Element.GetType() == typeof(VELENTER))
                    { (Element as VELENTER).ArvutaSuurus(nSuum, m_arrELEMENT1.Count == 1 ? false : true); }

                    nLaiusSumma += Element.m_cSuurus.Width;
                    if (nBaasJooneMax < Element.m_nBaasJoon) { nBaasJooneMax = Element.m_nBaasJoon; }
                    if (nÜlaosaMaks < Element.m_cSuurus.Height - Element.m_nBaasJoon) { nÜlaosaMaks = Element.m_cSuurus.Height - Element.m_nBaasJoon; }
                    ElementidOnOlemas = true;
                }
            }
            // Row height is the tallest part above the baseline plus the deepest part below it.
            // Example: child A with height 20 and baseline 15 and child B with height 30 and
            // baseline 18 give a maximum of 18 and max(5, 12) = 12, so the height is 30.
            int nKõrgusSumma = nBaasJooneMax + nÜlaosaMaks;

            int nLaiusNihe = 0;
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT Element = m_arrELEMENT1[i];
                if (Element.m_nTasand == nTasand)
                {
                    // Children sit side by side with their baselines aligned at y = nBaasJooneMax;
                    // in the example above, A goes to (0, 3) and B to (A's width, 0).
                    Element.m_ptPos = new System.Drawing.Point(nLaiusNihe, nBaasJooneMax - Element.m_nBaasJoon);
                    nLaiusNihe += Element.m_cSuurus.Width;
                }
            }

            // Arvutame joonduse ala 2.            
            int nLaiusSumma2 = 0;
            // Bottom-row metrics are computed the same way; ElementidOnOlemas is shared, so a
            // level present in either row triggers the final sizing.
            int nBaasJooneMax2 = 0;
            int nÜlaosaMaks2 = 0;
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT Element = m_arrELEMENT2[i];
                if (Element.m_nTasand == nTasand)
                {
                    if (Element.GetType() == typeof(VELENTER))
                    { (Element as VELENTER).ArvutaSuurus(nSuum, m_arrELEMENT2.Count == 1 ? false : true); }

                    nLaiusSumma2 += Element.m_cSuurus.Width;
                    if (nBaasJooneMax2 < Element.m_nBaasJoon) { nBaasJooneMax2 = Element.m_nBaasJoon; }
                    if (nÜlaosaMaks2 < Element.m_cSuurus.Height - Element.m_nBaasJoon) { nÜlaosaMaks2 = Element.m_cSuurus.Height - Element.m_nBaasJoon; }
                    ElementidOnOlemas = true;
                }
            }
            int nKõrgusSumma2 = nBaasJooneMax2 + nÜlaosaMaks2;

            int nLaiusNihe2 = 0;
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT Element = m_arrELEMENT2[i];
                if (Element.m_nTasand == nTasand)
                {
                    Element.m_ptPos = new System.Drawing.Point(nLaiusNihe2, nBaasJooneMax2 - Element.m_nBaasJoon);
                    nLaiusNihe2 += Element.m_cSuurus.Width;
                }
            }

            // Arvutame joonduse ala kokku.
            if (ElementidOnOlemas)
            {
                // The overall width is that of the wider row. If neither row has a child at this
                // level, this whole block is skipped, and the size, baseline and bar offset keep
                // their earlier values.
                int nLaius = 0; if (nLaiusSumma > nLaiusSumma2) { nLaius = nLaiusSumma; } else { nLaius = nLaiusSumma2; }               

                // Height stacks the top row, a gap of 6*nSuum/100 and the bottom row, all with
                // integer division: nSuum 100 gives a 6-pixel gap, 50 gives 3 and 10 gives 0.
                m_cSuurus = new System.Drawing.Size(nLaius, nKõrgusSumma + (6 * nSuum) / 100 + nKõrgusSumma2);
                // The baseline falls inside the gap, at the top-row height plus 3*nSuum/100; a top
                // row of height 30 at nSuum 100 gives 33, which an enclosing row uses to align
                // this fraction.
                m_nBaasJoon = nKõrgusSumma + (3 * nSuum) / 100;

                for (int i = 0; i < m_arrELEMENT1.Count; i++)
                {
                    VELEMENT Element = m_arrELEMENT1[i];
                    if (Element.m_nTasand == nTasand)
                    {                        
                        // Centres the top row: widths 40 above and 60 below give nLaius 60 and a
                        // shift of (60 - 40) / 2 = 10, and odd differences round down.
                        Element.m_ptPos.Offset(((nLaius - nLaiusSumma) / 2), 0); 
                    }
                }

                for (int i = 0; i < m_arrELEMENT2.Count; i++)
                {
                    VELEMENT Element = m_arrELEMENT2[i];
                    if (Element.m_nTasand == nTasand)
                    {                        
                        // Centres the bottom row and moves it below the top row and the gap, for
                        // example down by 30 + 6 = 36 at nSuum 100.
                        Element.m_ptPos.Offset(((nLaius - nLaiusSumma2) / 2), nKõrgusSumma + ((6 * nSuum) / 100)); 
                    }
                }

                // The bar offset is the top-row height plus 2*nSuum/100; Joonista draws max(1,
                // 2*nSuum/100) rows from here, so with a top row of 30 at nSuum 100 the bar fills
                // y 32 and 33 inside the gap 30 to 35.
                m_nMurruJoon = nKõrgusSumma + (2 * nSuum) / 100;
            }
        }

        /// <summary>
        /// Sets each child's level to this element's m_nTasand + 1 and raises nTasand to the
        /// deepest level seen, recursing so the whole subtree gets levels. It reads this element's
        /// own level, so that must be set before the call, which the top-down recursion ensures for
        /// nested containers. Example: a fraction at level 2 with a nested fraction in its top row
        /// gives its own children level 3 and the nested fraction's children level 4, leaving
        /// nTasand at least 4.
        /// </summary>
        public void ArvutaMaksTasand(ref int nTasand)
        {
            // Uuendame max TASANDIT
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT Element = m_arrELEMENT1[i];
                // Any earlier level is overwritten, so the levels follow the tree's current shape
                // each time this pass runs.
                Element.m_nTasand = m_nTasand + 1;
                if (nTasand < Element.m_nTasand) { nTasand = Element.m_nTasand; }
                if (Element.GetType() == typeof(VelASTE)) { (Element as VelASTE).ArvutaMaksTasand(ref nTasand); }
                else if (Element.GetType() == typeof(VelJUUR)) { (Element as VelJUUR).ArvutaMaksTasand(ref nTasand); }
                else if (Element.GetType() == typeof(VelMURD)) { (Element as VelMURD).ArvutaMaksTasand(ref nTasand); }
                else if (Element.GetType() == typeof(VelRUUTJUUR)) { (Element as VelRUUTJUUR).ArvutaMaksTasand(ref nTasand); }
                else if (Element.GetType() == typeof(VelSULG)) { (Element as VelSULG).ArvutaMaksTasand(ref nTasand); }
            }

            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT Element = m_arrELEMENT2[i];
                Element.m_nTasand = m_nTasand + 1;
                if (nTasand < Element.m_nTasand) { nTasand = Element.m_nTasand; }
                if (Element.GetType() == typeof(VelASTE)) { (Element as VelASTE).ArvutaMaksTasand(ref nTasand); }
                else if (Element.GetType() == typeof(VelJUUR)) { (Element as VelJUUR).ArvutaMaksTasand(ref nTasand); }
                else if (Element.GetType() == typeof(VelMURD)) { (Element as VelMURD).ArvutaMaksTasand(ref nTasand); }
                else if (Element.GetType() == typeof(VelRUUTJUUR)) { (Element as VelRUUTJUUR).ArvutaMaksTasand(ref nTasand); }
                else if (Element.GetType() == typeof(VelSULG)) { (Element as VelSULG).ArvutaMaksTasand(ref nTasand); }
            }
        }

        /// <summary>
        /// Draws only the fraction bar; the children are not drawn here. The bar is m_cSuurus.Width
        /// wide and starts m_nMurruJoon below this element's position shifted by ptNihe, so it
        /// depends on JoondaSuurenda having run for this fraction's children.
        /// </summary>
        public void Joonista(System.Drawing.Graphics g, int nSuum, System.Drawing.Point ptNihe)
        {
            // Point is a struct, so the offset changes only this local copy and leaves m_ptPos as
            // it was.
            System.Drawing.Point ptPaigutus = m_ptPos;
            ptPaigutus.Offset(ptNihe);

            // Thickness comes from stacked one-pixel lines, (2*nSuum)/100 of them, with at least
            // one, so a low value such as nSuum 40 (which gives 0) still shows a bar.
            for (int i = 0; i < Math.Max(1, (2 * nSuum) / 100); i++)
            {
                g.DrawLine(System.Drawing.Pens.Blue,
                    new System.Drawing.Point(ptPaigutus.X, ptPaigutus.Y + m_nMurruJoon + i),
                    new System.Drawing.Point(ptPaigutus.X + m_cSuurus.Width, ptPaigutus.Y + m_nMurruJoon + i));
            }
        }

        /// <summary>
        /// Appends a structural copy of this fraction to arrUUSELEMENT. The list is taken by ref so
        /// each nested container below can append its own copy to the new row in the same way.
        /// Leaves become new instances carrying Klooni() of their m_KIRI plus their type-specific
        /// value, and a child whose exact type matches no branch is left out. Sizes, positions,
        /// levels and the bar offset are not copied, so the copy needs ArvutaMaksTasand and
        /// JoondaSuurenda before it is indexed or drawn.
        /// </summary>
        public void TeeKoopia(ref List<VELEMENT> arrUUSELEMENT)
        {
            VelMURD MURD = new VelMURD();
            MURD.m_KIRI = m_KIRI.Klooni();

            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT Element = m_arrELEMENT1[i];

                // A VELENTER copy gets only its m_KIRI; its size comes from the next layout pass.
                if (Element.GetType() == typeof(VELENTER))
                {
                    VELENTER Uuselement = new VELENTER();
                    Uuselement.m_KIRI = Element.m_KIRI.Klooni();
                    MURD.m_arrELEMENT1.Add(Uuselement);
                }
                else if (Element.GetType() == typeof(VELMÄRK))
                {
                    VELMÄRK Uuselement = new VELMÄRK();
                    Uuselement.m_KIRI = Element.m_KIRI.Klooni();
                    Uuselement.m_sMärk = (Element as VELMÄRK).m_sMärk;
                    MURD.m_arrELEMENT1.Add(Uuselement);
                }
                else if (Element.GetType() == typeof(VELTEHTEMÄRK))
                {
                    VELTEHTEMÄRK Uuselement = new VELTEHTEMÄRK();
                    Uuselement.m_KIRI = Element.m_KIRI.Klooni();
                    Uuselement.m_Tüüp = (Element as VELTEHTEMÄRK).m_Tüüp;
                    MURD.m_arrELEMENT1.Add(Uuselement);
                }
                else if (Element.GetType() == typeof(VelASTE))
                { (Element as VelASTE).TeeKoopia(ref MURD.m_arrELEMENT1); }
                else if (Element.GetType() == typeof(VelJUUR))
                { (Element as VelJUUR).TeeKoopia(ref MURD.m_arrELEMENT1); }
                else if (Element.GetType() == typeof(VelMURD))
                { (Element as VelMURD).TeeKoopia(ref MURD.m_arrELEMENT1); }
                else if (Element.GetType() == typeof(VelRUUTJUUR))
                { (Element as VelRUUTJUUR).TeeKoopia(ref MURD.m_arrELEMENT1); }
                else if (Element.GetType() == typeof(VelSULG))
                { (Element as VelSULG).TeeKoopia(ref MURD.m_arrELEMENT1); }
            }

            // Bottom-row children go into MURD.m_arrELEMENT2, so each copied element stays in the
            // same row as its source.
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT Element = m_arrELEMENT2[i];

                if (Element.GetType() == typeof(VELENTER))
                {
                    VELENTER Uuselement = new VELENTER();
                    Uuselement.m_KIRI = Element.m_KIRI.Klooni();
                    MURD.m_arrELEMENT2.Add(Uuselement);
                }
                else if (Element.GetType() == typeof(VELMÄRK))
                {
                    VELMÄRK Uuselement = new VELMÄRK();
                    Uuselement.m_KIRI = Element.m_KIRI.Klooni();
                    Uuselement.m_sMärk = (Element as VELMÄRK).m_sMärk;
                    MURD.m_arrELEMENT2.Add(Uuselement);
                }
                else if (Element.GetType() == typeof(VELTEHTEMÄRK))
                {
                    VELTEHTEMÄRK Uuselement = new VELTEHTEMÄRK();
                    Uuselement.m_KIRI = Element.m_KIRI.Klooni();
                    Uuselement.m_Tüüp = (Element as VELTEHTEMÄRK).m_Tüüp;
                    MURD.m_arrELEMENT2.Add(Uuselement);
                }
                else if (Element.GetType() == typeof(VelASTE))
                { (Element as VelASTE).TeeKoopia(ref MURD.m_arrELEMENT2); }
                else if (Element.GetType() == typeof(VelJUUR))
                { (Element as VelJUUR).TeeKoopia(ref MURD.m_arrELEMENT2); }
                else if (Element.GetType() == typeof(VelMURD))
                { (Element as VelMURD).TeeKoopia(ref MURD.m_arrELEMENT2); }
                else if (Element.GetType() == typeof(VelRUUTJUUR))
                { (Element as VelRUUTJUUR).TeeKoopia(ref MURD.m_arrELEMENT2); }
                else if (Element.GetType() == typeof(VelSULG))
                { (Element as VelSULG).TeeKoopia(ref MURD.m_arrELEMENT2); }
            }

            // Only the finished fraction reaches the caller's list; nested copies were appended to
            // MURD's own rows.
            arrUUSELEMENT.Add(MURD);
        }

        public void KustutaElement(ref int nElemendiLoendur, ref int nKursor)
        {
            // Removes the element whose pre-order number equals nKursor, numbering exactly as
            // LisaElement does, then sets nKursor to -1 so no later element is removed. A VELENTER
            // at the cursor is never removed, and in that case nKursor keeps its value. Example:
            // the counter enters at 5 with cursor 5 and top row [x, y]; x is removed from index 0.
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT Element = m_arrELEMENT1[i];
                // The type test comes first, so a VELENTER at the cursor is counted like any other
                // leaf but kept in the list.
                if (Element.GetType() != typeof(VELENTER) && nElemendiLoendur == nKursor)
                {
                    m_arrELEMENT1.RemoveAt(i);
                    nKursor = -1;
                }

                if (Element.GetType() == typeof(VelASTE))
                { nElemendiLoendur++; (Element as VelASTE).KustutaElement(ref nElemendiLoendur, ref nKursor); }
                else if (Element.GetType() == typeof(VelJUUR))
                { nElemendiLoendur++; (Element as VelJUUR).KustutaElement(ref nElemendiLoendur, ref nKursor); }
                else if (Element.GetType() == typeof(VelMURD))
                { nElemendiLoendur++; (Element as VelMURD).KustutaElement(ref nElemendiLoendur, ref nKursor); }
                else if (Element.GetType() == typeof(VelRUUTJUUR))
                { nElemendiLoendur++; (Element as VelRUUTJUUR).KustutaElement(ref nElemendiLoendur, ref nKursor); }
                else if (Element.GetType() == typeof(VelSULG))
                { nElemendiLoendur++; (Element as VelSULG).KustutaElement(ref nElemendiLoendur, ref nKursor); }
                else { nElemendiLoendur++; }
            }

            // The bottom row continues the numbering from where the top row stopped.
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT Element = m_arrELEMENT2[i];
                if (Element.GetType() != typeof(VELENTER) && nElemendiLoendur == nKursor)
                {
                    m_arrELEMENT2.RemoveAt(i);
                    nKursor = -1;
                }

                if (Element.GetType() == typeof(VelASTE))
                { nElemendiLoendur++; (Element as VelASTE).KustutaElement(ref nElemendiLoendur, ref nKursor); }
                else if (Element.GetType() == typeof(VelJUUR))
                { nElemendiLoendur++; (Element as VelJUUR).KustutaElement(ref nElemendiLoendur, ref nKursor); }
                else if (Element.GetType() == typeof(VelMURD))
                { nElemendiLoendur++; (Element as VelMURD).KustutaElement(ref nElemendiLoendur, ref nKursor); }
                else if (Element.GetType() == typeof(VelRUUTJUUR))
                { nElemendiLoendur++; (Element as VelRUUTJUUR).KustutaElement(ref nElemendiLoendur, ref nKursor); }
                else if (Element.GetType() == typeof(VelSULG))
                { nElemendiLoendur++; (Element as VelSULG).KustutaElement(ref nElemendiLoendur, ref nKursor); }
                else { nElemendiLoendur++; }
            }
        }

        /// <summary>
        /// Serialises the rows as '[' top ']' followed by '[' bottom ']', each element written as
        /// its m_KIRI.TooSalvestus() output followed by one tag. The parser reads a #VFONT tag and
        /// applies its settings to every element tag after it. This fraction's own m_KIRI is not
        /// written here; when it sits inside another fraction, the outer one writes it ahead of the
        /// #VFRACTURE tag, as done below for each child.
        /// </summary>
        public String TooSalvestus()
        {
            String strTagastus = "";

            strTagastus += "[";
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT Element = m_arrELEMENT1[i];
                strTagastus += Element.m_KIRI.TooSalvestus();

                // Leaf tags carry their value as a decimal integer: a VELMÄRK holding 'x' becomes
                // <#VMARK 120>, and a VELTEHTEMÄRK's enum is written as its numeric value, which
                // Enum.Parse reads back.
                if (Element.GetType() == typeof(VELENTER)) { strTagastus += "<#VENTER>"; }
                else if (Element.GetType() == typeof(VELMÄRK)) { strTagastus += "<#VMARK " + (int)(Element as VELMÄRK).m_sMärk + ">"; }
                else if (Element.GetType() == typeof(VELTEHTEMÄRK)) { strTagastus += "<#VCHARACTER " + (int)(Element as VELTEHTEMÄRK).m_Tüüp + ">"; }
                else if (Element.GetType() == typeof(VelASTE))
                {
                    // A nested container's whole string, brackets and tags included, is UTF-8
                    // encoded and then Base64-encoded. The Base64 alphabet has no '[', ']', '<',
                    // '>', '#' or space, so the outer parser's bracket matching, '>' search,
                    // keyword test and Split(' ') never meet the nested delimiters.
                    String strMärksõna = (Element as VelASTE).TooSalvestus();
                    strMärksõna = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strMärksõna));
                    strTagastus += "<#VDEGREE " + strMärksõna + ">";
                }
                else if (Element.GetType() == typeof(VelJUUR))
                {
                    String strMärksõna = (Element as VelJUUR).TooSalvestus();
                    strMärksõna = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strMärksõna));
                    strTagastus += "<#VROOT " + strMärksõna + ">";
                }
                else if (Element.GetType() == typeof(VelMURD))
                {
                    String strMärksõna = (Element as VelMURD).TooSalvestus();
                    strMärksõna = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strMärksõna));
                    strTagastus += "<#VFRACTURE " + strMärksõna + ">";
                }
                else if (Element.GetType() == typeof(VelRUUTJUUR))
                {
                    String strMärksõna = (Element as VelRUUTJUUR).TooSalvestus();
                    strMärksõna = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strMärksõna));
                    strTagastus += "<#VSQUARE " + strMärksõna + ">";
                }
                else if (Element.GetType() == typeof(VelSULG))
                {
                    String strMärksõna = (Element as VelSULG).TooSalvestus();
                    strMärksõna = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strMärksõna));
                    // VelSULG writes its m_TUUP as a number before the payload, so the parser
                    // reads the type from field 1 and the payload from field 2.
                    strTagastus += "<#VBRACKET " + (int)(Element as VelSULG).m_TUUP + " " + strMärksõna + ">";
                }
            }
            strTagastus += "]";

            // The bottom group follows directly with nothing in between; AvaSõnest tells the two
            // apart only by bracket depth.
            strTagastus += "[";
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT Element = m_arrELEMENT2[i];
                strTagastus += Element.m_KIRI.TooSalvestus();

                if (Element.GetType() == typeof(VELENTER)) { strTagastus += "<#VENTER>"; }
                else if (Element.GetType() == typeof(VELMÄRK)) { strTagastus += "<#VMARK " + (int)(Element as VELMÄRK).m_sMärk + ">"; }
                else if (Element.GetType() == typeof(VELTEHTEMÄRK)) { strTagastus += "<#VCHARACTER " + (int)(Element as VELTEHTEMÄRK).m_Tüüp + ">"; }
                else if (Element.GetType() == typeof(VelASTE))
                {
                    String strMärksõna = (Element as VelASTE).TooSalvestus();
                    strMärksõna = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strMärksõna));
                    strTagastus += "<#VDEGREE " + strMärksõna + ">";
                }
                else if (Element.GetType() == typeof(VelJUUR))
                {
                    String strMärksõna = (Element as VelJUUR).TooSalvestus();
                    strMärksõna = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strMärksõna));
                    strTagastus += "<#VROOT " + strMärksõna + ">";
                }
                else if (Element.GetType() == typeof(VelMURD))
                {
                    String strMärksõna = (Element as VelMURD).TooSalvestus();
                    strMärksõna = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strMärksõna));
                    strTagastus += "<#VFRACTURE " + strMärksõna + ">";
                }
                else if (Element.GetType() == typeof(VelRUUTJUUR))
                {
                    String strMärksõna = (Element as VelRUUTJUUR).TooSalvestus();
                    strMärksõna = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strMärksõna));
                    strTagastus += "<#VSQUARE " + strMärksõna + ">";
                }
                else if (Element.GetType() == typeof(VelSULG))
                {
                    String strMärksõna = (Element as VelSULG).TooSalvestus();
                    strMärksõna = System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strMärksõna));
                    strTagastus += "<#VBRACKET " + (int)(Element as VelSULG).m_TUUP  + " " + strMärksõna + ">";
                }
            }

            strTagastus += "]";

            return strTagastus;
        }

        /// <summary>
        /// Splits strBoks into top-level bracket groups and passes the first to LisaSõnest1 (top
        /// row) and every later one to LisaSõnest2 (bottom row). Both helpers append to the
        /// existing lists rather than replacing them, so a fresh VelMURD() is the expected target.
        /// </summary>
        public void AvaSõnest(String strBoks)
        {
            // Here nTasand is the bracket depth, not the element level used by layout; nAvatudTüüp
            // counts the groups already handled.
            int nAlgus = 0, nLõpp = 0, nTasand = 0, nAvatudTüüp = 1;

            while (true)
            {
                if (strBoks.Length == 0) { break; }

                // Each pass scans from the start for one complete group at depth 0, cuts it out of
                // strBoks and starts over, so the string loses one group per pass. Example:
                // '[A][B]' gives 'A' to the top row and leaves '[B]', then gives 'B' to the bottom
                // row and leaves an empty string.
                for (int i = 0; i < strBoks.Length; i++)
                {
                    char cMärk = strBoks[i];

                    if (cMärk == '[')
                    {
                        if (nTasand == 0) { nAlgus = i; }
                        nTasand++;
                    }
                    else if (cMärk == ']')
                    {
                        nTasand--;
                        if (nTasand == 0)
                        {
                            nLõpp = i;
                            // The group's content excludes its own brackets; inner brackets stay
                            // in it, since only a return to depth 0 closes a group.
                            String strMärksõna = strBoks.Substring(nAlgus + 1, nLõpp - (nAlgus + 1));
                            strBoks = strBoks.Substring(0, nAlgus) + strBoks.Substring(nLõpp + 1);

                            // A third or later group also goes to the bottom row, since any value
                            // above 1 selects LisaSõnest2.
                            if (nAvatudTüüp == 1) { LisaSõnest1(strMärksõna); }
                            else { LisaSõnest2(strMärksõna); }

                            nAvatudTüüp++;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads a sequence of &lt;...&gt; tags into m_arrELEMENT1 in order. Aktiivne_Kiri holds
        /// the VKIRI built from the latest #VFONT tag, and every element tag after it takes
        /// Klooni() of that value as its m_KIRI, so each element tag depends on a #VFONT tag
        /// appearing before it in the same group.
        /// </summary>
        private void LisaSõnest1(String strSisu)
        {
            VKIRI Aktiivne_Kiri = null;

            while (true)
            {
                if (strSisu.Length == 0) { break; }

                // Each tag is consumed whole: the text between '<' and the first '>' selects the
                // branch, and the text after '>' is kept for the next pass; a tag that matches no
                // keyword is passed over.
                if (strSisu[0] == '<')
                {
                    int nSulguLoppKoht = strSisu.IndexOf('>', 0);
                    // A '<' with no closing '>' ends parsing and drops the rest of the text, while
                    // elements already added stay in the list.
                    if (nSulguLoppKoht == -1) { return; }

                    String strMärksõna = strSisu.Substring(1, nSulguLoppKoht - 1);
                    // Keywords are found with Contains on the whole tag text; Base64 payloads
                    // cannot contain '#', so a payload never triggers another branch.
                    if (strMärksõna.Contains("#VFONT"))
                    {
                        // Field 1 is Base64 UTF-8 text for m_strKirjatüüp, fields 2 and 7 are
                        // integers for m_nSuurus and m_nKirjavärv, and fields 3 to 6 are flags for
                        // which only the exact text "1" gives true. Fewer than eight fields throws
                        // IndexOutOfRangeException, and non-numeric integers make Int32.Parse
                        // throw FormatException.
                        String[] arrParameter = strMärksõna.Split(' ');
                        VKIRI Kirjatüüp = new VKIRI();
                        byte[] data = System.Convert.FromBase64String(arrParameter[1]);
                        String strKirjatüüp = System.Text.Encoding.UTF8.GetString(data);
                        Kirjatüüp.m_strKirjatüüp = strKirjatüüp;
                        Kirjatüüp.m_nSuurus = System.Int32.Parse(arrParameter[2]);
                        Kirjatüüp.m_bPaks = arrParameter[3] == "1" ? true : false;
                        Kirjatüüp.m_bKaldkiri = arrParameter[4] == "1" ? true : false;
                        Kirjatüüp.m_bAllaJoonitud = arrParameter[5] == "1" ? true : false;
                        Kirjatüüp.m_bLäbiJoonitud = arrParameter[6] == "1" ? true : false;
                        Kirjatüüp.m_nKirjavärv = System.Int32.Parse(arrParameter[7]);
                        // Replaces the current VKIRI for all later tags in this group only;
                        // LisaSõnest2 starts again from null.
                        Aktiivne_Kiri = Kirjatüüp;
                    }
                    else if (strMärksõna.Contains("#VENTER"))
                    {
                        VELENTER Element = new VELENTER();
                        Element.m_KIRI = Aktiivne_Kiri.Klooni();
                        m_arrELEMENT1.Add(Element);
                    }
                    else if (strMärksõna.Contains("#VMARK"))
                    {
                        String[] arrParameter = strMärksõna.Split(' ');

                        VELMÄRK Element = new VELMÄRK();
                        // The integer is the character code written by TooSalvestus, cast back to
                        // char.
                        Element.m_sMärk = (char)(System.Int32.Parse(arrParameter[1]));
                        Element.m_KIRI = Aktiivne_Kiri.Klooni();
                        m_arrELEMENT1.Add(Element);
                    }
                    else if (strMärksõna.Contains("#VCHARACTER"))
                    {
                        String[] arrParameter = strMärksõna.Split(' ');

                        VELTEHTEMÄRK Element = new VELTEHTEMÄRK();
                        // Enum.Parse accepts the numeric text that TooSalvestus writes as well as
                        // member names; a number with no matching member still parses, to an
                        // unnamed enum value.
                        Element.m_Tüüp = (VELTEHTEMÄRK.TÜÜP)Enum.Parse(typeof(VELTEHTEMÄRK.TÜÜP), arrParameter[1]);
                        Element.m_KIRI = Aktiivne_Kiri.Klooni();
                        m_arrELEMENT1.Add(Element);
                    }
                    else if (strMärksõna.Contains("#VDEGREE"))
                    {
                        String[] arrParameter = strMärksõna.Split(' ');

                        VelASTE Element = new VelASTE();                       
                        byte[] data = System.Convert.FromBase64String(arrParameter[1]);
                        String strTekst = System.Text.Encoding.UTF8.GetString(data);
                        // The decoded payload is parsed by the child's own AvaSõnest before its
                        // m_KIRI is set, which adds one level of recursion per nesting depth.
                        Element.AvaSõnest(strTekst);
                        Element.m_KIRI = Aktiivne_Kiri.Klooni();
                        m_arrELEMENT1.Add(Element);
                    }
                    else if (strMärksõna.Contains("#VROOT"))
                    {
                        String[] arrParameter = strMärksõna.Split(' ');

                        VelJUUR Element = new VelJUUR();
                        byte[] data = System.Convert.FromBase64String(arrParameter[1]);
                        String strTekst = System.Text.Encoding.UTF8.GetString(data);
                        Element.AvaSõnest(strTekst);
                        Element.m_KIRI = Aktiivne_Kiri.Klooni();
                        m_arrELEMENT1.Add(Element);
                    }
                    else if (strMärksõna.Contains("#VFRACTURE"))
                    {
                        String[] arrParameter = strMärksõna.Split(' ');

                        VelMURD Element = new VelMURD();
                        byte[] data = System.Convert.FromBase64String(arrParameter[1]);
                        String strTekst = System.Text.Encoding.UTF8.GetString(data);
                        // A nested fraction goes back through this same parser, filling its own
                        // two lists.
                        Element.AvaSõnest(strTekst);
                        Element.m_KIRI = Aktiivne_Kiri.Klooni();
                        m_arrELEMENT1.Add(Element);
                    }
                    else if (strMärksõna.Contains("#VSQUARE"))
                    {
                        String[] arrParameter = strMärksõna.Split(' ');

                        VelRUUTJUUR Element = new VelRUUTJUUR();
                        byte[] data = System.Convert.FromBase64String(arrParameter[1]);
                        String strTekst = System.Text.Encoding.UTF8.GetString(data);
                        Element.AvaSõnest(strTekst);
                        Element.m_KIRI = Aktiivne_Kiri.Klooni();
                        m_arrELEMENT1.Add(Element);
                    }
                    else if (strMärksõna.Contains("#VBRACKET"))
                    {
                        String[] arrParameter = strMärksõna.Split(' ');

                        VelSULG Element = new VelSULG();
                        // For VelSULG the type comes from field 1 and the payload from field 2,
                        // unlike the other containers, which carry the payload in field 1.
                        Element.m_TUUP = (VelSULG.SÄTE)Enum.Parse(typeof(VelSULG.SÄTE), arrParameter[1]);

                        byte[] data = System.Convert.FromBase64String(arrParameter[2]);
                        String strTekst = System.Text.Encoding.UTF8.GetString(data);
                        Element.AvaSõnest(strTekst);
                        Element.m_KIRI = Aktiivne_Kiri.Klooni();
                        m_arrELEMENT1.Add(Element);
                    }

                    // Dropping everything up to and including '>' is what moves the loop on to the
                    // next tag.
                    strSisu = strSisu.Substring(nSulguLoppKoht + 1);
                }
            }
        }

        /// <summary>
        /// Same parser as LisaSõnest1, but it fills m_arrELEMENT2; Aktiivne_Kiri starts at null
        /// again, so the bottom group needs its own #VFONT tag before its first element tag.
        /// </summary>
        private void LisaSõnest2(String strSisu)
        {
            VKIRI Aktiivne_Kiri = null;

            while (true)
            {
                if (strSisu.Length == 0) { break; }

                if (strSisu[0] == '<')
                {
                    int nSulguLoppKoht = strSisu.IndexOf('>', 0);
                    if (nSulguLoppKoht == -1) { return; }

                    String strMärksõna = strSisu.Substring(1, nSulguLoppKoht - 1);
                    if (strMärksõna.Contains("#VFONT"))
                    {
                        String[] arrParameter = strMärksõna.Split(' ');
                        VKIRI Kirjatüüp = new VKIRI();
                        byte[] data = System.Convert.FromBase64String(arrParameter[1]);
                        String strKirjatüüp = System.Text.Encoding.UTF8.GetString(data);
                        Kirjatüüp.m_strKirjatüüp = strKirjatüüp;
                        Kirjatüüp.m_nSuurus = System.Int32.Parse(arrParameter[2]);
                        Kirjatüüp.m_bPaks = arrParameter[3] == "1" ? true : false;
                        Kirjatüüp.m_bKaldkiri = arrParameter[4] == "1" ? true : false;
                        Kirjatüüp.m_bAllaJoonitud = arrParameter[5] == "1" ? true : false;
                        Kirjatüüp.m_bLäbiJoonitud = arrParameter[6] == "1" ? true : false;
                        Kirjatüüp.m_nKirjavärv = System.Int32.Parse(arrParameter[7]);
                        Aktiivne_Kiri = Kirjatüüp;
                    }
                    else if (strMärksõna.Contains("#VENTER"))
                    {
                        VELENTER Element = new VELENTER();
                        Element.m_KIRI = Aktiivne_Kiri.Klooni();
                        m_arrELEMENT2.Add(Element);
                    }
                    else if (strMärksõna.Contains("#VMARK"))
                    {
                        String[] arrParameter = strMärksõna.Split(' ');

                        VELMÄRK Element = new VELMÄRK();
                        Element.m_sMärk = (char)(System.Int32.Parse(arrParameter[1]));
                        Element.m_KIRI = Aktiivne_Kiri.Klooni();
                        m_arrELEMENT2.Add(Element);
                    }
                    else if (strMärksõna.Contains("#VCHARACTER"))
                    {
                        String[] arrParameter = strMärksõna.Split(' ');

                        VELTEHTEMÄRK Element = new VELTEHTEMÄRK();
                        Element.m_Tüüp = (VELTEHTEMÄRK.TÜÜP)Enum.Parse(typeof(VELTEHTEMÄRK.TÜÜP), arrParameter[1]);
                        Element.m_KIRI = Aktiivne_Kiri.Klooni();
                        m_arrELEMENT2.Add(Element);
                    }
                    else if (strMärksõna.Contains("#VDEGREE"))
                    {
                        String[] arrParameter = strMärksõna.Split(' ');

                        VelASTE Element = new VelASTE();
                        byte[] data = System.Convert.FromBase64String(arrParameter[1]);
                        String strTekst = System.Text.Encoding.UTF8.GetString(data);
                        Element.AvaSõnest(strTekst);
                        Element.m_KIRI = Aktiivne_Kiri.Klooni();
                        m_arrELEMENT2.Add(Element);
                    }
                    else if (strMärksõna.Contains("#VROOT"))
                    {
                        String[] arrParameter = strMärksõna.Split(' ');

                        VelJUUR Element = new VelJUUR();
                        byte[] data = System.Convert.FromBase64String(arrParameter[1]);
                        String strTekst = System.Text.Encoding.UTF8.GetString(data);
                        Element.AvaSõnest(strTekst);
                        Element.m_KIRI = Aktiivne_Kiri.Klooni();
                        m_arrELEMENT2.Add(Element);
                    }
                    else if (strMärksõna.Contains("#VFRACTURE"))
                    {
                        String[] arrParameter = strMärksõna.Split(' ');

                        VelMURD Element = new VelMURD();
                        byte[] data = System.Convert.FromBase64String(arrParameter[1]);
                        String strTekst = System.Text.Encoding.UTF8.GetString(data);
                        Element.AvaSõnest(strTekst);
                        Element.m_KIRI = Aktiivne_Kiri.Klooni();
                        m_arrELEMENT2.Add(Element);
                    }
                    else if (strMärksõna.Contains("#VSQUARE"))
                    {
                        String[] arrParameter = strMärksõna.Split(' ');

                        VelRUUTJUUR Element = new VelRUUTJUUR();
                        byte[] data = System.Convert.FromBase64String(arrParameter[1]);
                        String strTekst = System.Text.Encoding.UTF8.GetString(data);
                        Element.AvaSõnest(strTekst);
                        Element.m_KIRI = Aktiivne_Kiri.Klooni();
                        m_arrELEMENT2.Add(Element);
                    }
                    else if (strMärksõna.Contains("#VBRACKET"))
                    {
                        String[] arrParameter = strMärksõna.Split(' ');

                        VelSULG Element = new VelSULG();
                        Element.m_TUUP = (VelSULG.SÄTE)Enum.Parse(typeof(VelSULG.SÄTE), arrParameter[1]);
                        byte[] data = System.Convert.FromBase64String(arrParameter[2]);
                        String strTekst = System.Text.Encoding.UTF8.GetString(data);
                        Element.AvaSõnest(strTekst);
                        Element.m_KIRI = Aktiivne_Kiri.Klooni();
                        m_arrELEMENT2.Add(Element);
                    }

                    strSisu = strSisu.Substring(nSulguLoppKoht + 1);
                }
            }
        }

        #endregion
    }
}
