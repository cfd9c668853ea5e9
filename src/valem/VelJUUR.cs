/*
 * Holds a two-part formula element whose children sit in m_arrELEMENT1 and m_arrELEMENT2; any
 * child may itself be a container, and every method that walks the lists handles list 1 before
 * list 2 and picks its branch by exact runtime type. ArvutaMaksTasand gives children their nesting
 * levels, JoondaSuurenda sizes them and places list 2 to the right of and below list 1,
 * IndekseeriReastaElemendid turns those local positions into absolute rectangles, and Joonista
 * draws an outline from the stored size and corner. LisaElement and KustutaElement number the
 * elements in the same pre-order to insert or remove at a cursor. TooSalvestus writes two
 * bracketed groups of tags that AvaSõnest reads back, and TeeKoopia builds a structural copy.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;

namespace PDF_Builder.valem
{
    /// <summary>
    /// Position, size, baseline, level and m_KIRI come from VELEMENT; this type adds the two child
    /// lists and the corner point used for drawing.
    /// </summary>
    [Serializable]
    public class VelJUUR : VELEMENT
    {
        /// <summary>
        /// Children laid out from the local origin; their combined width and height become
        /// m_ptRist. Counters and the index visit this list first.
        /// </summary>
        public List<VELEMENT> m_arrELEMENT1;
        /// <summary>
        /// Children placed to the right of list 1 by the gap 12 * nSuum / 100 and below it by list
        /// 1's height; the bar drawn by Joonista runs above them.
        /// </summary>
        public List<VELEMENT> m_arrELEMENT2;
        /// <summary>
        /// Local corner (list 1 width, list 1 height), set only when JoondaSuurenda finds children
        /// at its level; it is (0,0) until then and is neither copied by TeeKoopia nor written by
        /// TooSalvestus.
        /// </summary>
        Point m_ptRist;

        /// <summary>
        /// Starts with empty lists; TeeKoopia and the loaders use this form because they append
        /// children and need no seed entries.
        /// </summary>
        public VelJUUR()
        {
            m_arrELEMENT1 = new List<VELEMENT>();
            m_arrELEMENT2 = new List<VELEMENT>();
        }
        /// <summary>
        /// Seeds each list with one VELENTER sized for zoom nSuum. LisaElement can only insert in
        /// front of an existing entry, so without these seeds an empty list could never receive a
        /// new element.
        /// </summary>
        public VelJUUR(int nSuum)
        {
            m_arrELEMENT1 = new List<VELEMENT>();
            m_arrELEMENT2 = new List<VELEMENT>();
            VELENTER eElement = new VELENTER();
            eElement.ArvutaSuurus(nSuum, false);
            m_arrELEMENT1.Add(eElement);
            VELENTER eElement2 = new VELENTER();
            eElement2.ArvutaSuurus(nSuum, false);
            m_arrELEMENT2.Add(eElement2);
        }
        /// <summary>
        /// Appends every descendant to arrINDEKSELEMENT in pre-order, list 1 then list 2, each with
        /// its rectangle. This element's m_ptPos must already be absolute, e.g. parent at (100,40)
        /// and child at local (22,14) gives a rectangle at (122,54).
        /// </summary>
        public void IndekseeriReastaElemendid(ref List<INDEKSELEMENT> arrINDEKSELEMENT)
        {
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT eElement = m_arrELEMENT1[i];
                // Offset changes the stored position itself, so calling this again without a new
                // layout pass adds the offset a second time.
                eElement.m_ptPos.Offset(m_ptPos);

                INDEKSELEMENT indEl = new INDEKSELEMENT();
                indEl.m_Element = eElement;
                indEl.m_rElement = new Rectangle(eElement.m_ptPos, eElement.m_cSuurus);
                arrINDEKSELEMENT.Add(indEl);
                // Recursing after the Add keeps each container ahead of its children, and the
                // nested call offsets those children by the container's now absolute position.
                if (eElement.GetType() == typeof(VelASTE))
                    ((VelASTE)eElement).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
                else if (eElement.GetType() == typeof(VelJUUR))
                    ((VelJUUR)eElement).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
                else if (eElement.GetType() == typeof(VelMURD))
                    ((VelMURD)eElement).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
                else if (eElement.GetType() == typeof(VelRUUTJUUR))
                    ((VelRUUTJUUR)eElement).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
                else if (eElement.GetType() == typeof(VelSULG))
                    ((VelSULG)eElement).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
            }
            // List 2 entries follow every list 1 entry and all of their descendants in the index.
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT eElement = m_arrELEMENT2[i];
                eElement.m_ptPos.Offset(m_ptPos);

                INDEKSELEMENT indEl = new INDEKSELEMENT();
                indEl.m_Element = eElement;
                indEl.m_rElement = new Rectangle(eElement.m_ptPos, eElement.m_cSuurus);
                arrINDEKSELEMENT.Add(indEl);
                if (eElement.GetType() == typeof(VelASTE))
                    ((VelASTE)eElement).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
                else if (eElement.GetType() == typeof(VelJUUR))
                    ((VelJUUR)eElement).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
                else if (eElement.GetType() == typeof(VelMURD))
                    ((VelMURD)eElement).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
                else if (eElement.GetType() == typeof(VelRUUTJUUR))
                    ((VelRUUTJUUR)eElement).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
                else if (eElement.GetType() == typeof(VelSULG))
                    ((VelSULG)eElement).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
            }
        }
        /// <summary>
        /// Inserts UusElement in front of the element whose pre-order number equals nKursor.
        /// nElemendiLoendur carries the running number through nested calls. Example: the counter
        /// enters at 5 with cursor 6 and list 1 = [A, B] plain; A is compared at 5 and raises it to
        /// 6, then B matches and the new element goes to index 1.
        /// </summary>
        public void LisaElement(ref int nElemendiLoendur, ref int nKursor, VELEMENT UusElement)
        {
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT eElement = m_arrELEMENT1[i];
                // The test runs before this element is counted, so the match means "this element
                // has number nKursor". Resetting nKursor to -1 stops any later match here or in
                // nested calls while the counter stays non-negative.
                if (nElemendiLoendur == nKursor)
                {
                    m_arrELEMENT1.Insert(i, UusElement);
                    nKursor = -1;
                }

                // Every element takes one number before its nested children are numbered, the same
                // pre-order in which IndekseeriReastaElemendid lists them.
                if (eElement.GetType() == typeof(VelASTE))
                {
                    nElemendiLoendur++;
                    ((VelASTE)eElement).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement);
                }
                else if (eElement.GetType() == typeof(VelJUUR))
                {
                    nElemendiLoendur++;
                    ((VelJUUR)eElement).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement);
                }
                else if (eElement.GetType() == typeof(VelMURD))
                {
                    nElemendiLoendur++;
                    ((VelMURD)eElement).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement);
                }
                else if (eElement.GetType() == typeof(VelRUUTJUUR))
                {
                    nElemendiLoendur++;
                    ((VelRUUTJUUR)eElement).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement);
                }
                else if (eElement.GetType() == typeof(VelSULG))
                {
                    nElemendiLoendur++;
                    ((VelSULG)eElement).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement);
                }
                else
                    nElemendiLoendur++;
            }
            // The counter carries on from list 1, so list 2 numbers start after all of list 1's
            // descendants. A cursor just past a list's last entry is never matched inside that
            // list.
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT eElement = m_arrELEMENT2[i];
                if (nElemendiLoendur == nKursor)
                {
                    m_arrELEMENT2.Insert(i, UusElement);
                    nKursor = -1;
                }

                if (eElement.GetType() == typeof(VelASTE))
                {
                    nElemendiLoendur++;
                    ((VelASTE)eElement).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement);
                }
                else if (eElement.GetType() == typeof(VelJUUR))
                {
                    nElemendiLoendur++;
                    ((VelJUUR)eElement).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement);
                }
                else if (eElement.GetType() == typeof(VelMURD))
                {
                    nElemendiLoendur++;
                    ((VelMURD)eElement).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement);
                }
                else if (eElement.GetType() == typeof(VelRUUTJUUR))
                {
                    nElemendiLoendur++;
                    ((VelRUUTJUUR)eElement).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement);
                }
                else if (eElement.GetType() == typeof(VelSULG))
                {
                    nElemendiLoendur++;
                    ((VelSULG)eElement).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement);
                }
                else
                    nElemendiLoendur++;
            }
        }
        /// <summary>
        /// Lays out the children whose m_nTasand equals nTasand and sets this element's size,
        /// baseline and m_ptRist from them. Nested containers are visited first, but this element
        /// only reads their current m_cSuurus. Their size is set only in a pass with their own
        /// children's level, and levels must come from ArvutaMaksTasand beforehand.
        /// </summary>
        public void JoondaSuurenda(int nTasand, int nSuum, bool bArvutaSuurus)
        {
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT eElement = m_arrELEMENT1[i];
                // Leaf sizes are recomputed only when bArvutaSuurus is set, while containers are
                // always descended. VELENTER's second argument is true exactly when it shares its
                // list with other entries.
                if (bArvutaSuurus && eElement.GetType() == typeof(VELENTER))
                    ((VELENTER)eElement).ArvutaSuurus(nSuum, m_arrELEMENT1.Count != 1);
                else if (bArvutaSuurus && eElement.GetType() == typeof(VELMÄRK))
                    ((VELMÄRK)eElement).ArvutaSuurus(nSuum);
                else if (bArvutaSuurus && eElement.GetType() == typeof(VELTEHTEMÄRK))
                    ((VELTEHTEMÄRK)eElement).ArvutaSuurus(nSuum);
                else if (eElement.GetType() == typeof(VelASTE))
                    ((VelASTE)eElement).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
                else if (eElement.GetType() == typeof(VelJUUR))
                    ((VelJUUR)eElement).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
                else if (eElement.GetType() == typeof(VelMURD))
                    ((VelMURD)eElement).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
                else if (eElement.GetType() == typeof(VelRUUTJUUR))
                    ((VelRUUTJUUR)eElement).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
                else if (eElement.GetType() == typeof(VelSULG))
                    ((VelSULG)eElement).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
            }

            // The same recursion for list 2, with the VELENTER flag based on list 2's count.
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT eElement = m_arrELEMENT2[i];
                if (bArvutaSuurus && eElement.GetType() == typeof(VELENTER))
                    ((VELENTER)eElement).ArvutaSuurus(nSuum, m_arrELEMENT2.Count != 1);
                else if (bArvutaSuurus && eElement.GetType() == typeof(VELMÄRK))
                    ((VELMÄRK)eElement).ArvutaSuurus(nSuum);
                else if (bArvutaSuurus && eElement.GetType() == typeof(VELTEHTEMÄRK))
                    ((VELTEHTEMÄRK)eElement).ArvutaSuurus(nSuum);
                else if (eElement.GetType() == typeof(VelASTE))
                    ((VelASTE)eElement).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
                else if (eElement.GetType() == typeof(VelJUUR))
                    ((VelJUUR)eElement).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
                else if (eElement.GetType() == typeof(VelMURD))
                    ((VelMURD)eElement).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
                else if (eElement.GetType() == typeof(VelRUUTJUUR))
                    ((VelRUUTJUUR)eElement).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
                else if (eElement.GetType() == typeof(VelSULG))
                    ((VelSULG)eElement).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
            }

            // bLeidus records whether either list has a child at level nTasand. If neither has
            // one, the size, baseline and m_ptRist of this element are left as they were.
            bool bLeidus = false;
            int nLaius = 0;
            int nBaasjooneYlal = 0, nBaasjooneAlla=0;
            // Measures list 1 children at this level: total width, largest part above the baseline
            // and largest part below it. VELENTER is resized here even when bArvutaSuurus is
            // false.
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT eElement = m_arrELEMENT1[i];
                if (eElement.m_nTasand == nTasand)
                {
                    if (eElement.GetType() == typeof(VELENTER))
                        ((VELENTER)eElement).ArvutaSuurus(nSuum, m_arrELEMENT1.Count != 1);
                    nLaius += eElement.m_cSuurus.Width;
                    if (nBaasjooneYlal < eElement.m_nBaasJoon)
                        nBaasjooneYlal = eElement.m_nBaasJoon;
                    if (nBaasjooneAlla < eElement.m_cSuurus.Height - eElement.m_nBaasJoon)
                        nBaasjooneAlla = eElement.m_cSuurus.Height - eElement.m_nBaasJoon;
                    bLeidus = true;
                }
            }
            // Height is the largest ascent plus the largest descent, e.g. (baseline, height) pairs
            // (10,14) and (6,12) give 10 + max(4,6) = 16.
            int nKõrgus = nBaasjooneYlal + nBaasjooneAlla;
            int nPos = 0;
            // This needs the largest ascent from the pass above. Each child's top is set so its
            // baseline lands at nBaasjooneYlal, and x accumulates widths from 0.
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT eElement = m_arrELEMENT1[i];
                if (eElement.m_nTasand == nTasand)
                {
                    eElement.m_ptPos = new Point(nPos, nBaasjooneYlal - eElement.m_nBaasJoon);
                    nPos = nPos + eElement.m_cSuurus.Width;
                }
            }

            // List 2 is measured and placed the same way in its own origin and is moved into place
            // below.
            int nLaius2 = 0;
            int nBaasjooneYlal2 = 0, nBaasjooneAlla2 = 0;
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT eElement = m_arrELEMENT2[i];
                if (eElement.m_nTasand == nTasand)
                {
                    if (eElement.GetType() == typeof(VELENTER))
                        ((VELENTER)eElement).ArvutaSuurus(nSuum, m_arrELEMENT2.Count != 1);
                    nLaius2 += eElement.m_cSuurus.Width;
                    if (nBaasjooneYlal2 < eElement.m_nBaasJoon)
                        nBaasjooneYlal2 = eElement.m_nBaasJoon;
                    if (nBaasjooneAlla2 < eElement.m_cSuurus.Height - eElement.m_nBaasJoon)
                        nBaasjooneAlla2 = eElement.m_cSuurus.Height - eElement.m_nBaasJoon;
                    bLeidus = true;
                }
            }
            int nKõrgus2 = nBaasjooneYlal2 + nBaasjooneAlla2;
            int nPos2 = 0;
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT eElement = m_arrELEMENT2[i];
                if (eElement.m_nTasand == nTasand)
                {
                    eElement.m_ptPos = new Point(nPos2, nBaasjooneYlal2 - eElement.m_nBaasJoon);
                    nPos2 = nPos2 + eElement.m_cSuurus.Width;
                }
            }

            // Example at nSuum 100: list 1 has width 10 and height 14, and list 2 has width 28 and
            // height 16. The size becomes (10+12+28, 14+16) = (50,30), the baseline 14+8 = 22,
            // list 2 moves by (22,14), and m_ptRist is (10,14).
            if (bLeidus)
            {
                // The gap uses integer division: nSuum 150 gives 18 and nSuum 5 gives 0. The total
                // height stacks both lists because list 2 sits fully below list 1.
                m_cSuurus = new Size(nLaius + 12 * nSuum / 100 + nLaius2, nKõrgus+nKõrgus2);
                // The baseline is list 1's full height plus half of list 2's height, rounded down,
                // which is the middle of list 2's box.
                m_nBaasJoon = nKõrgus + nKõrgus2/2;
                // Only children at this level are moved; list 2 entries at other levels keep their
                // coordinates.
                for (int i = 0; i < m_arrELEMENT2.Count; i++)
                {
                    VELEMENT eElement = m_arrELEMENT2[i];
                    if (eElement.m_nTasand == nTasand)
                    {
                        eElement.m_ptPos.Offset(nLaius + 12 * nSuum / 100, nKõrgus);
                    }
                }
                m_ptRist = new Point(nLaius, nKõrgus);
            }
        }
        /// <summary>
        /// Sets each direct child's level to this element's level plus one and raises nTasand to
        /// the deepest level seen, recursing into containers. Example: own level 2 gives children
        /// 3, and children of a nested container get 4, so nTasand ends at least 4. It must run
        /// before JoondaSuurenda, which filters on these levels.
        /// </summary>
        public void ArvutaMaksTasand(ref int nTasand)
        {
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT eElement = m_arrELEMENT1[i];
                eElement.m_nTasand = m_nTasand + 1;
                if (nTasand < eElement.m_nTasand)
                    nTasand = eElement.m_nTasand;
                if (eElement.GetType() == typeof(VelASTE))
                    ((VelASTE)eElement).ArvutaMaksTasand(ref nTasand);
                else if (eElement.GetType() == typeof(VelJUUR))
                    ((VelJUUR)eElement).ArvutaMaksTasand(ref nTasand);
                else if (eElement.GetType() == typeof(VelMURD))
                    ((VelMURD)eElement).ArvutaMaksTasand(ref nTasand);
                else if (eElement.GetType() == typeof(VelRUUTJUUR))
                    ((VelRUUTJUUR)eElement).ArvutaMaksTasand(ref nTasand);
                else if (eElement.GetType() == typeof(VelSULG))
                    ((VelSULG)eElement).ArvutaMaksTasand(ref nTasand);
            }
            // List 2 children get the same level as list 1 children.
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT eElement = m_arrELEMENT2[i];
                eElement.m_nTasand = m_nTasand + 1;
                if (nTasand < eElement.m_nTasand)
                    nTasand = eElement.m_nTasand;
                if (eElement.GetType() == typeof(VelASTE))
                    ((VelASTE)eElement).ArvutaMaksTasand(ref nTasand);
                else if (eElement.GetType() == typeof(VelJUUR))
                    ((VelJUUR)eElement).ArvutaMaksTasand(ref nTasand);
                else if (eElement.GetType() == typeof(VelMURD))
                    ((VelMURD)eElement).ArvutaMaksTasand(ref nTasand);
                else if (eElement.GetType() == typeof(VelRUUTJUUR))
                    ((VelRUUTJUUR)eElement).ArvutaMaksTasand(ref nTasand);
                else if (eElement.GetType() == typeof(VelSULG))
                    ((VelSULG)eElement).ArvutaMaksTasand(ref nTasand);
            }
        }
        /// <summary>
        /// Draws the outline for this element at m_ptPos shifted by ptNihe, using m_ptRist and
        /// m_cSuurus from the last layout. It draws only the outline; the elements in both lists
        /// are not drawn here.
        /// </summary>
        public void Joonista(Graphics g, int nSuum, Point ptNihe)
        {
            Point ptPos = m_ptPos;
            ptPos.Offset(ptNihe);

            // Line thickness comes from repeating the polyline, each copy shifted one pixel. nSuum
            // 100 gives 2 copies, and nSuum 40 gives 80/100 = 0, which Math.Max raises to 1.
            for (int i = 0; i < Math.Max(1, 2 * nSuum / 100); i++)
            {
                // Five vertices: from the left edge at 6 units below the corner, to the corner,
                // down to the bottom edge, up to 6 units above the corner, then right to the full
                // width. Units are nSuum/100. Example at (0,0) with nSuum 100, m_ptRist (10,14),
                // size (50,30) and i 0: (0,20), (10,20), (14,30), (18,8), (50,8).
                Point[] ptTipud = {new Point(ptPos.X, ptPos.Y + m_ptRist.Y + 6 * nSuum / 100 + i),
                               new Point(ptPos.X + m_ptRist.X + i, ptPos.Y + m_ptRist.Y + 6 * nSuum / 100 + i),
                               new Point(ptPos.X + m_ptRist.X + 4 * nSuum / 100 + i, ptPos.Y+m_cSuurus.Height ),
                               new Point(ptPos.X + m_ptRist.X + 8 * nSuum / 100 + i, ptPos.Y + m_ptRist.Y - 6 * nSuum / 100 -i),
                               new Point(ptPos.X + m_cSuurus.Width, ptPos.Y + m_ptRist.Y - 6 * nSuum / 100 -i)};
                // Later copies move the lower points down and the upper points up by i, so the
                // strokes thicken outward.
                g.DrawLines(Pens.Blue, ptTipud);
            }
        }
        /// <summary>
        /// Appends a copy of this element to arrUUSELEMENT rather than returning it, so nested
        /// containers can add their copies straight into the parent copy's list. Only the
        /// structure, m_KIRI clones and leaf values are copied. Size, position, level and m_ptRist
        /// are not, so the copy needs ArvutaMaksTasand and JoondaSuurenda before use.
        /// </summary>
        public void TeeKoopia(ref List<VELEMENT> arrUUSELEMENT)
        {
            VelJUUR koopia = new VelJUUR();
            // The copy's own m_KIRI is cloned; a child type matched by none of the branches below
            // is left out of the copy.
            koopia.m_KIRI = m_KIRI.Klooni();
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT eElement = m_arrELEMENT1[i];
                // Leaf copies receive only m_KIRI and their character or type value. Container
                // children call their own TeeKoopia, which adds to koopia.m_arrELEMENT1.
                if (eElement.GetType() == typeof(VELENTER))
                {
                    VELENTER eElement1 = new VELENTER();
                    eElement1.m_KIRI = eElement.m_KIRI.Klooni();
                    koopia.m_arrELEMENT1.Add(eElement1);
                }
                else if (eElement.GetType() == typeof(VELMÄRK))
                {
                    VELMÄRK eElement1 = new VELMÄRK();
                    eElement1.m_KIRI = eElement.m_KIRI.Klooni();
                    eElement1.m_sMärk = ((VELMÄRK)eElement).m_sMärk;
                    koopia.m_arrELEMENT1.Add(eElement1);
                }
                else if (eElement.GetType() == typeof(VELTEHTEMÄRK))
                {
                    VELTEHTEMÄRK eElement1 = new VELTEHTEMÄRK();
                    eElement1.m_KIRI = eElement.m_KIRI.Klooni();
                    eElement1.m_Tüüp = ((VELTEHTEMÄRK)eElement).m_Tüüp;
                    koopia.m_arrELEMENT1.Add(eElement1);
                }
                else if (eElement.GetType() == typeof(VelASTE))
                    ((VelASTE)eElement).TeeKoopia(ref koopia.m_arrELEMENT1);
                else if (eElement.GetType() == typeof(VelJUUR))
                    ((VelJUUR)eElement).TeeKoopia(ref koopia.m_arrELEMENT1);
                else if (eElement.GetType() == typeof(VelMURD))
                    ((VelMURD)eElement).TeeKoopia(ref koopia.m_arrELEMENT1);
                else if (eElement.GetType() == typeof(VelRUUTJUUR))
                    ((VelRUUTJUUR)eElement).TeeKoopia(ref koopia.m_arrELEMENT1);
                else if (eElement.GetType() == typeof(VelSULG))
                    ((VelSULG)eElement).TeeKoopia(ref koopia.m_arrELEMENT1);
            }
            // List 2 is copied the same way into koopia.m_arrELEMENT2, keeping the order of the
            // entries.
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT eElement = m_arrELEMENT2[i];
                if (eElement.GetType() == typeof(VELENTER))
                {
                    VELENTER eElement1 = new VELENTER();
                    eElement1.m_KIRI = eElement.m_KIRI.Klooni();
                    koopia.m_arrELEMENT2.Add(eElement1);
                }
                else if (eElement.GetType() == typeof(VELMÄRK))
                {
                    VELMÄRK eElement1 = new VELMÄRK();
                    eElement1.m_KIRI = eElement.m_KIRI.Klooni();
                    eElement1.m_sMärk = ((VELMÄRK)eElement).m_sMärk;
                    koopia.m_arrELEMENT2.Add(eElement1);
                }
                else if (eElement.GetType() == typeof(VELTEHTEMÄRK))
                {
                    VELTEHTEMÄRK eElement1 = new VELTEHTEMÄRK();
                    eElement1.m_KIRI = eElement.m_KIRI.Klooni();
                    eElement1.m_Tüüp = ((VELTEHTEMÄRK)eElement).m_Tüüp;
                    koopia.m_arrELEMENT2.Add(eElement1);
                }
                else if (eElement.GetType() == typeof(VelASTE))
                    ((VelASTE)eElement).TeeKoopia(ref koopia.m_arrELEMENT2);
                else if (eElement.GetType() == typeof(VelJUUR))
                    ((VelJUUR)eElement).TeeKoopia(ref koopia.m_arrELEMENT2);
                else if (eElement.GetType() == typeof(VelMURD))
                    ((VelMURD)eElement).TeeKoopia(ref koopia.m_arrELEMENT2);
                else if (eElement.GetType() == typeof(VelRUUTJUUR))
                    ((VelRUUTJUUR)eElement).TeeKoopia(ref koopia.m_arrELEMENT2);
                else if (eElement.GetType() == typeof(VelSULG))
                    ((VelSULG)eElement).TeeKoopia(ref koopia.m_arrELEMENT2);
            }
            // Appending happens after both lists are filled, so the caller receives a complete
            // copy.
            arrUUSELEMENT.Add(koopia);
        }
        /// <summary>
        /// Removes the element whose pre-order number equals nKursor, numbering elements exactly as
        /// LisaElement does. VELENTER entries are never removed here; if the cursor lands on one,
        /// nKursor keeps its value and the walk goes on.
        /// </summary>
        public void KustutaElement(ref int nElemendiLoendur, ref int nKursor)
        {
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT eElement = m_arrELEMENT1[i];
                // The test runs before this element is counted; after a removal nKursor becomes
                // -1, so nothing else is removed in this walk.
                if (eElement.GetType() != typeof(VELENTER) && nElemendiLoendur == nKursor)
                {
                    m_arrELEMENT1.RemoveAt(i);
                    nKursor = -1;
                }
                if (eElement.GetType() == typeof(VelASTE))
                {
                    nElemendiLoendur++;
                    ((VelASTE)eElement).KustutaElement(ref nElemendiLoendur, ref nKursor);
                }
                else if (eElement.GetType() == typeof(VelJUUR))
                {
                    nElemendiLoendur++;
                    ((VelJUUR)eElement).KustutaElement(ref nElemendiLoendur, ref nKursor);
                }
                else if (eElement.GetType() == typeof(VelMURD))
                {
                    nElemendiLoendur++;
                    ((VelMURD)eElement).KustutaElement(ref nElemendiLoendur, ref nKursor);
                }
                else if (eElement.GetType() == typeof(VelRUUTJUUR))
                {
                    nElemendiLoendur++;
                    ((VelRUUTJUUR)eElement).KustutaElement(ref nElemendiLoendur, ref nKursor);
                }
                else if (eElement.GetType() == typeof(VelSULG))
                {
                    nElemendiLoendur++;
                    ((VelSULG)eElement).KustutaElement(ref nElemendiLoendur, ref nKursor);
                }
                else
                    nElemendiLoendur++;
            }
            // Numbering continues from list 1 into list 2, as in LisaElement.
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT eElement = m_arrELEMENT2[i];
                if (eElement.GetType() != typeof(VELENTER) && nElemendiLoendur == nKursor)
                {
                    m_arrELEMENT2.RemoveAt(i);
                    nKursor = -1;
                }

                if (eElement.GetType() == typeof(VelASTE))
                {
                    nElemendiLoendur++;
                    ((VelASTE)eElement).KustutaElement(ref nElemendiLoendur, ref nKursor);
                }
                else if (eElement.GetType() == typeof(VelJUUR))
                {
                    nElemendiLoendur++;
                    ((VelJUUR)eElement).KustutaElement(ref nElemendiLoendur, ref nKursor);
                }
                else if (eElement.GetType() == typeof(VelMURD))
                {
                    nElemendiLoendur++;
                    ((VelMURD)eElement).KustutaElement(ref nElemendiLoendur, ref nKursor);
                }
                else if (eElement.GetType() == typeof(VelRUUTJUUR))
                {
                    nElemendiLoendur++;
                    ((VelRUUTJUUR)eElement).KustutaElement(ref nElemendiLoendur, ref nKursor);
                }
                else if (eElement.GetType() == typeof(VelSULG))
                {
                    nElemendiLoendur++;
                    ((VelSULG)eElement).KustutaElement(ref nElemendiLoendur, ref nKursor);
                }
                else
                    nElemendiLoendur++;
            }
        }

        /// <summary>
        /// Produces "[" + list 1 entries + "][" + list 2 entries + "]". Each entry is its m_KIRI
        /// text followed by one tag, and AvaSõnest reads this layout back.
        /// </summary>
        public string TooSalvestus()
        {
            string strTagastus = "";

            strTagastus += "[";
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                var eElement = m_arrELEMENT1[i];

                // The reader attaches the most recent #VFONT tag it has seen to every element tag,
                // so each element's tag must come after font text.
                strTagastus += eElement.m_KIRI.TooSalvestus();

                // Characters are written as their integer code and read back with (char)int.Parse.
                if (eElement.GetType() == typeof(VELENTER))
                    strTagastus += "<#VENTER>";
                else if (eElement.GetType() == typeof(VELMÄRK))
                    strTagastus += "<#VMARK " + ((int)((VELMÄRK)eElement).m_sMärk).ToString() + ">";
                else if (eElement.GetType() == typeof(VELTEHTEMÄRK))
                {
                    // Enum values are written as integers; Enum.Parse in the reader accepts that
                    // numeric text.
                    strTagastus += "<#VCHARACTER " + ((int)((VELTEHTEMÄRK)eElement).m_Tüüp).ToString() + ">";
                }
                else if (eElement.GetType() == typeof(VelASTE))
                {
                    // Nested output is stored as Base64 of its UTF-8 bytes. Base64 uses only
                    // letters, digits, '+', '/' and '=', so no '[', ']', '<', '>', space or '#'
                    // from inside reaches the outer text, which keeps the reader's bracket count,
                    // '>' search, space split and tag tests working.
                    string strASTE = ((VelASTE)eElement).TooSalvestus();
                    strASTE = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strASTE));
                    strTagastus += "<#VDEGREE " + strASTE + ">";
                }
                else if (eElement.GetType() == typeof(VelJUUR))
                {
                    string strASTE = ((VelJUUR)eElement).TooSalvestus();
                    strASTE = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strASTE));
                    strTagastus += "<#VROOT " + strASTE + ">";
                }
                else if (eElement.GetType() == typeof(VelMURD))
                {
                    string strMurd = ((VelMURD)eElement).TooSalvestus();
                    strMurd = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strMurd));
                    strTagastus += "<#VFRACTURE " + strMurd + ">";
                }
                else if (eElement.GetType() == typeof(VelRUUTJUUR))
                {
                    string strASTE = ((VelRUUTJUUR)eElement).TooSalvestus();
                    strASTE = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strASTE));
                    strTagastus += "<#VSQUARE " + strASTE + ">";
                }
                else if (eElement.GetType() == typeof(VelSULG))
                {
                    string strSulg = ((VelSULG)eElement).TooSalvestus();
                    strSulg = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strSulg));
                    // The bracket tag has an extra integer field before its payload, so the reader
                    // takes the payload from the third part.
                    strTagastus += "<#VBRACKET "+((int)((VelSULG)eElement).m_TUUP).ToString()+" " + strSulg + ">";
                }
            }
            // Closing list 1's group here and opening a new one lets AvaSõnest send the first
            // group to list 1 and the next to list 2.
            strTagastus += "]";

            strTagastus += "[";
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                var eElement = m_arrELEMENT2[i];

                strTagastus += eElement.m_KIRI.TooSalvestus();

                if (eElement.GetType() == typeof(VELENTER))
                    strTagastus += "<#VENTER>";
                else if (eElement.GetType() == typeof(VELMÄRK))
                    strTagastus += "<#VMARK " + ((int)((VELMÄRK)eElement).m_sMärk).ToString() + ">";
                else if (eElement.GetType() == typeof(VELTEHTEMÄRK))
                {
                    strTagastus += "<#VCHARACTER " + ((int)((VELTEHTEMÄRK)eElement).m_Tüüp).ToString() + ">";
                }
                else if (eElement.GetType() == typeof(VelASTE))
                {
                    string strASTE = ((VelASTE)eElement).TooSalvestus();
                    strASTE = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strASTE));
                    strTagastus += "<#VDEGREE " + strASTE + ">";
                }
                else if (eElement.GetType() == typeof(VelJUUR))
                {
                    string strASTE = ((VelJUUR)eElement).TooSalvestus();
                    strASTE = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strASTE));
                    strTagastus += "<#VROOT " + strASTE + ">";
                }
                else if (eElement.GetType() == typeof(VelMURD))
                {
                    string strMurd = ((VelMURD)eElement).TooSalvestus();
                    strMurd = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strMurd));
                    strTagastus += "<#VFRACTURE " + strMurd + ">";
                }
                else if (eElement.GetType() == typeof(VelRUUTJUUR))
                {
                    string strASTE = ((VelRUUTJUUR)eElement).TooSalvestus();
                    strASTE = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strASTE));
                    strTagastus += "<#VSQUARE " + strASTE + ">";
                }
                else if (eElement.GetType() == typeof(VelSULG))
                {
                    string strSulg = ((VelSULG)eElement).TooSalvestus();
                    strSulg = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(strSulg));
                    strTagastus += "<#VBRACKET " + ((int)((VelSULG)eElement).m_TUUP).ToString() + " " + strSulg + ">";
                }
            }
            strTagastus += "]";
            return strTagastus;
        }
        /// <summary>
        /// Splits strBoks into its top-level [..] groups. The first group goes to LisaSõnest1 and
        /// any later group to LisaSõnest2, appending to whatever the lists already hold. Example:
        /// "[A][B]" sends "A" to list 1, leaves "[B]", then sends "B" to list 2 and ends when the
        /// string is empty.
        /// </summary>
        public void AvaSõnest(string strBoks)
        {
            int nBoksAlgus = 0;
            int nBoksLõpp = 0;

            // nDepth counts open brackets so that only the bracket that returns depth to 0 closes
            // a group; nVariant counts groups handled so far.
            int nDepth = 0, nVariant = 1;
            while (strBoks.Length != 0)
            {
                for (int i = 0; i < strBoks.Length; i++)
                {
                    char ch = strBoks[i];
                    if (ch == ('['))
                    {
                        if (nDepth == 0)
                            nBoksAlgus = i;
                        nDepth++;
                    }
                    if (ch == (']'))
                    {
                        nDepth--;
                        if (nDepth == 0)
                        {
                            nBoksLõpp = i;
                            string strSisu = strBoks.Substring(nBoksAlgus + 1, nBoksLõpp - (nBoksAlgus + 1));
                            // The finished group is cut out of strBoks, so the outer loop ends
                            // once every group has been removed.
                            strBoks = strBoks.Substring(0, nBoksAlgus) + strBoks.Substring(nBoksLõpp + 1);
                            if (nVariant == 1)
                                LisaSõnest1(strSisu);
                            else
                                LisaSõnest2(strSisu);
                            nVariant++;
                            // The scan restarts from index 0 on the shortened string, with nDepth
                            // back at 0 after the matched bracket.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads "&lt;...&gt;" tags in order and appends the elements they describe to list 1. A
        /// #VFONT tag sets the font that later element tags in this group clone into their m_KIRI.
        /// </summary>
        void LisaSõnest1(string strSisu)
        {
            // kiri starts null for every group, so a #VFONT tag must come before the first element
            // tag.
            VKIRI kiri = null;
            while (strSisu.Length != 0)
            {
                char ch = strSisu[0];
                if (ch == '<')
                {
                    // A tag with no closing '>' ends parsing; elements added before it stay in the
                    // list.
                    int nElemendiLõpp = strSisu.IndexOf('>', 0);
                    if (nElemendiLõpp == -1)
                        return;
                    string strTekst = strSisu.Substring(1, nElemendiLõpp - 1);

                    // Contains checks the whole tag text, but payloads are Base64 and cannot hold
                    // '#', so only the tag name can match. No tag name contains another, so the
                    // order of the tests does not change the result.
                    if (strTekst.Contains("#VFONT"))
                    {
                        string[] strOsad = strTekst.Split(' ');
                        byte[] aBytes = Convert.FromBase64String(strOsad[1]);
                        string sFont = System.Text.Encoding.UTF8.GetString(aBytes);
                        // Parts after the name: Base64 UTF-8 font name, integer m_nSuurus, four
                        // flags that are true only for the text "1", and integer m_nKirjavärv.
                        kiri = new VKIRI() { m_strKirjatüüp = sFont, m_nSuurus = int.Parse(strOsad[2]), m_bPaks = strOsad[3] == "1", m_bKaldkiri = strOsad[4] == "1", m_bAllaJoonitud = strOsad[5] == "1", m_bLäbiJoonitud = strOsad[6] == "1", m_nKirjavärv = int.Parse(strOsad[7]) };
                    }
                    else if (strTekst.Contains("#VENTER"))
                    {
                        VELENTER eUusElement = new VELENTER();
                        eUusElement.m_KIRI = kiri.Klooni();
                        m_arrELEMENT1.Add(eUusElement);
                    }
                    else if (strTekst.Contains("#VMARK"))
                    {
                        string[] strOsad = strTekst.Split(' ');
                        VELMÄRK eUusElement = new VELMÄRK();
                        // Reverses TooSalvestus, which wrote the character as its integer code.
                        eUusElement.m_sMärk = (char)int.Parse(strOsad[1]);
                        eUusElement.m_KIRI = kiri.Klooni();
                        m_arrELEMENT1.Add(eUusElement);
                    }
                    else if (strTekst.Contains("#VCHARACTER"))
                    {
                        string[] strOsad = strTekst.Split(' ');
                        VELTEHTEMÄRK eUusElement = new VELTEHTEMÄRK();
                        eUusElement.m_Tüüp = (VELTEHTEMÄRK.TÜÜP)Enum.Parse(typeof(VELTEHTEMÄRK.TÜÜP), strOsad[1]);
                        eUusElement.m_KIRI = kiri.Klooni();
                        m_arrELEMENT1.Add(eUusElement);
                    }
                    else if (strTekst.Contains("#VDEGREE"))
                    {
                        string[] strOsad = strTekst.Split(' ');
                        VelASTE eUusElement = new VelASTE();
                        byte[] aBytes = Convert.FromBase64String(strOsad[1]);
                        string sSisu = System.Text.Encoding.UTF8.GetString(aBytes);
                        // The nested element is filled from its decoded text before this group's
                        // font is attached to it.
                        eUusElement.AvaSõnest(sSisu);
                        eUusElement.m_KIRI = kiri.Klooni();
                        m_arrELEMENT1.Add(eUusElement);
                    }
                    else if (strTekst.Contains("#VROOT"))
                    {
                        string[] strOsad = strTekst.Split(' ');
                        VelJUUR eUusElement = new VelJUUR();
                        byte[] aBytes = Convert.FromBase64String(strOsad[1]);
                        string sSisu = System.Text.Encoding.UTF8.GetString(aBytes);
                        eUusElement.AvaSõnest(sSisu);
                        eUusElement.m_KIRI = kiri.Klooni();
                        m_arrELEMENT1.Add(eUusElement);
                    }
                    else if (strTekst.Contains("#VFRACTURE"))
                    {
                        string[] strOsad = strTekst.Split(' ');
                        VelMURD eUusElement = new VelMURD();
                        byte[] aBytes = Convert.FromBase64String(strOsad[1]);
                        string sSisu = System.Text.Encoding.UTF8.GetString(aBytes);
                        eUusElement.AvaSõnest(sSisu);
                        eUusElement.m_KIRI = kiri.Klooni();
                        m_arrELEMENT1.Add(eUusElement);
                    }
                    else if (strTekst.Contains("#VSQUARE"))
                    {
                        string[] strOsad = strTekst.Split(' ');
                        VelRUUTJUUR eUusElement = new VelRUUTJUUR();
                        byte[] aBytes = Convert.FromBase64String(strOsad[1]);
                        string sSisu = System.Text.Encoding.UTF8.GetString(aBytes);
                        eUusElement.AvaSõnest(sSisu);
                        eUusElement.m_KIRI = kiri.Klooni();
                        m_arrELEMENT1.Add(eUusElement);
                    }
                    else if (strTekst.Contains("#VBRACKET"))
                    {
                        string[] strOsad = strTekst.Split(' ');
                        VelSULG eUusElement = new VelSULG();
                        // Part 1 is the enum value and part 2 the Base64 payload, matching the
                        // order written by TooSalvestus.
                        eUusElement.m_TUUP = (VelSULG.SÄTE)Enum.Parse(typeof(VelSULG.SÄTE), strOsad[1]);
                        byte[] aBytes = Convert.FromBase64String(strOsad[2]);
                        string sString = System.Text.Encoding.UTF8.GetString(aBytes);
                        eUusElement.AvaSõnest(sString);
                        eUusElement.m_KIRI = kiri.Klooni();
                        m_arrELEMENT1.Add(eUusElement);
                    }
                    // Drops the consumed tag including its '>'; a tag that matches no name is
                    // discarded by this same step.
                    strSisu = strSisu.Substring(nElemendiLõpp + 1);
                }
            }
        }
        /// <summary>
        /// Same reading as LisaSõnest1 but appends to list 2. AvaSõnest uses it for the second and
        /// any later group.
        /// </summary>
        void LisaSõnest2(string strSisu)
        {
            // A font set while reading list 1 does not carry over; this group needs its own #VFONT
            // before its first element.
            VKIRI kiri = null;
            while (strSisu.Length != 0)
            {
                char ch = strSisu[0];
                if (ch == '<')
                {
                    // As in list 1, a missing '>' stops reading and keeps what was already added.
                    int nElemendiLõpp = strSisu.IndexOf('>', 0);
                    if (nElemendiLõpp == -1)
                        return;
                    string strTekst = strSisu.Substring(1, nElemendiLõpp - 1);

                    if (strTekst.Contains("#VFONT"))
                    {
                        string[] strOsad = strTekst.Split(' ');
                        byte[] aBytes = Convert.FromBase64String(strOsad[1]);
                        string sFont = System.Text.Encoding.UTF8.GetString(aBytes);
                        // Same field layout as the list 1 reader: font name in Base64, size, four
                        // "1" flags and m_nKirjavärv.
                        kiri = new VKIRI() { m_strKirjatüüp = sFont, m_nSuurus = int.Parse(strOsad[2]), m_bPaks = strOsad[3] == "1", m_bKaldkiri = strOsad[4] == "1", m_bAllaJoonitud = strOsad[5] == "1", m_bLäbiJoonitud = strOsad[6] == "1", m_nKirjavärv = int.Parse(strOsad[7]) };
                    }
                    else if (strTekst.Contains("#VENTER"))
                    {
                        VELENTER eUusElement = new VELENTER();
                        eUusElement.m_KIRI = kiri.Klooni();
                        m_arrELEMENT2.Add(eUusElement);
                    }
                    else if (strTekst.Contains("#VMARK"))
                    {
                        string[] strOsad = strTekst.Split(' ');
                        VELMÄRK eUusElement = new VELMÄRK();
                        eUusElement.m_sMärk = (char)int.Parse(strOsad[1]);
                        eUusElement.m_KIRI = kiri.Klooni();
                        m_arrELEMENT2.Add(eUusElement);
                    }
                    else if (strTekst.Contains("#VCHARACTER"))
                    {
                        string[] strOsad = strTekst.Split(' ');
                        VELTEHTEMÄRK eUusElement = new VELTEHTEMÄRK();
                        eUusElement.m_Tüüp = (VELTEHTEMÄRK.TÜÜP)Enum.Parse(typeof(VELTEHTEMÄRK.TÜÜP), strOsad[1]);
                        eUusElement.m_KIRI = kiri.Klooni();
                        m_arrELEMENT2.Add(eUusElement);
                    }
                    else if (strTekst.Contains("#VDEGREE"))
                    {
                        string[] strOsad = strTekst.Split(' ');
                        VelASTE eUusElement = new VelASTE();
                        byte[] aBytes = Convert.FromBase64String(strOsad[1]);
                        string sSisu = System.Text.Encoding.UTF8.GetString(aBytes);
                        // Nested containers again parse their decoded payload with their own
                        // AvaSõnest.
                        eUusElement.AvaSõnest(sSisu);
                        eUusElement.m_KIRI = kiri.Klooni();
                        m_arrELEMENT2.Add(eUusElement);
                    }
                    else if (strTekst.Contains("#VROOT"))
                    {
                        string[] strOsad = strTekst.Split(' ');
                        VelJUUR eUusElement = new VelJUUR();
                        byte[] aBytes = Convert.FromBase64String(strOsad[1]);
                        string sSisu = System.Text.Encoding.UTF8.GetString(aBytes);
                        eUusElement.AvaSõnest(sSisu);
                        eUusElement.m_KIRI = kiri.Klooni();
                        m_arrELEMENT2.Add(eUusElement);
                    }
                    else if (strTekst.Contains("#VFRACTURE"))
                    {
                        string[] strOsad = strTekst.Split(' ');
                        VelMURD eUusElement = new VelMURD();
                        byte[] aBytes = Convert.FromBase64String(strOsad[1]);
                        string sSisu = System.Text.Encoding.UTF8.GetString(aBytes);
                        eUusElement.AvaSõnest(sSisu);
                        eUusElement.m_KIRI = kiri.Klooni();
                        m_arrELEMENT2.Add(eUusElement);
                    }
                    else if (strTekst.Contains("#VSQUARE"))
                    {
                        string[] strOsad = strTekst.Split(' ');
                        VelRUUTJUUR eUusElement = new VelRUUTJUUR();
                        byte[] aBytes = Convert.FromBase64String(strOsad[1]);
                        string sSisu = System.Text.Encoding.UTF8.GetString(aBytes);
                        eUusElement.AvaSõnest(sSisu);
                        eUusElement.m_KIRI = kiri.Klooni();
                        m_arrELEMENT2.Add(eUusElement);
                    }
                    else if (strTekst.Contains("#VBRACKET"))
                    {
                        string[] strOsad = strTekst.Split(' ');
                        VelSULG eUusElement = new VelSULG();
                        // Enum first and payload second, as written by TooSalvestus.
                        eUusElement.m_TUUP = (VelSULG.SÄTE)Enum.Parse(typeof(VelSULG.SÄTE), strOsad[1]);
                        byte[] aBytes = Convert.FromBase64String(strOsad[2]);
                        string sString = System.Text.Encoding.UTF8.GetString(aBytes);
                        eUusElement.AvaSõnest(sString);
                        eUusElement.m_KIRI = kiri.Klooni();
                        m_arrELEMENT2.Add(eUusElement);
                    }
                    // Each pass removes exactly one tag and its '>' from the front of strSisu.
                    strSisu = strSisu.Substring(nElemendiLõpp + 1);
                }
            }
        }
    }
}
