/*
 * Holds a formula element made of two child groups, lays them out side by side with the second
 * group sitting higher than the first, and converts the tree to and from a bracketed text format.
 * Most methods walk the first list and then the second, and pass VelASTE, VelJUUR, VelMURD,
 * VelRUUTJUUR and VelSULG children to the same-named method on that child, so each operation
 * reaches the whole subtree. JoondaSuurenda reads the m_nTasand values that ArvutaMaksTasand
 * writes, and IndekseeriReastaElemendid adds parent positions to the relative ones JoondaSuurenda
 * sets, so those three must run in that order. LisaElement and KustutaElement number the elements
 * in the same order IndekseeriReastaElemendid lists them, to find the one a cursor value points
 * at. TooSalvestus and AvaSõnest are inverses: nested composites travel as Base64 text inside a
 * tag, so brackets never nest in the outer string beyond the two groups.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace PDF_Builder.valem
{
    /// <summary>
    /// The attribute lets runtime serialization write instances, and that includes both lists and
    /// every child in them, so every child type must be serializable as well.
    /// </summary>
    [Serializable()]
    public class VelASTE : VELEMENT
    {
        //Valem
        public List<VELEMENT> m_arrELEMENT1;
        /// <summary>
        /// The two public lists are this element's two groups. Every method handles the whole first
        /// group before the second, and TooSalvestus writes them as two bracketed groups in that
        /// order. In layout the first group sits on the left, lowered by half the second group's
        /// height, and the second group sits to its right, starting at the top.
        /// </summary>
        public List<VELEMENT> m_arrELEMENT2;
        /// <summary>
        /// Leaves both groups empty. TeeKoopia and the parser use this constructor and then fill
        /// the lists themselves, so no VELENTER is added here.
        /// </summary>
        public VelASTE()
            : base()
        {
            m_arrELEMENT1 = new List<VELEMENT>();
            m_arrELEMENT2 = new List<VELEMENT>();
        }
        /// <summary>
        /// Builds a new element whose groups each hold one VELENTER sized with nSuum.
        /// KustutaElement never removes a VELENTER, so these entries stay and give the LisaElement
        /// counter a position inside each group even when the group has nothing else.
        /// </summary>
        public VelASTE(int nSuum)
        {
            m_arrELEMENT1 = new List<VELEMENT>();
            m_arrELEMENT2 = new List<VELEMENT>();
            VELENTER UusVELENTER1 = new VELENTER();
            // The false argument matches what JoondaSuurenda passes for a VELENTER that is the
            // only member of its group, because there Count != 1 is false.
            UusVELENTER1.ArvutaSuurus(nSuum, false);
            m_arrELEMENT1.Add(UusVELENTER1);
            VELENTER UusVELENTER2 = new VELENTER();
            UusVELENTER2.ArvutaSuurus(nSuum, false);
            m_arrELEMENT2.Add(UusVELENTER2);
        }
        /// <summary>
        /// Appends each child, then that child's descendants, to arrINDEKSELEMENT in pre-order,
        /// with the first group before the second. Each child's position is shifted by this
        /// element's position, which its own parent has already shifted the same way. The stored
        /// rectangles therefore end up in root coordinates. Call this once after each
        /// JoondaSuurenda pass, because every call adds the parent offset again.
        /// </summary>
        public void IndekseeriReastaElemendid(ref List<INDEKSELEMENT> arrINDEKSELEMENT)
        {
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT ChildElement = m_arrELEMENT1[i];
                // The offset has to be applied before the rectangle is built and before recursing,
                // because the child's descendants are shifted by this new absolute position.
                // Example: with this element at (40, 10), a child at (12, 5) moves to (52, 15),
                // and a grandchild at (3, 0) under it then moves to (55, 15).
                ChildElement.m_ptPos.Offset(m_ptPos);
                INDEKSELEMENT UusINDEKSELEMENT = new INDEKSELEMENT();
                UusINDEKSELEMENT.m_Element = ChildElement;
                // The rectangle uses the child's size from the last layout pass, so it is only
                // current if JoondaSuurenda ran after the last change to the tree.
                UusINDEKSELEMENT.m_rElement = new Rectangle(ChildElement.m_ptPos, ChildElement.m_cSuurus);
                arrINDEKSELEMENT.Add(UusINDEKSELEMENT);
                // Dispatch is on the exact runtime type. Children of any other type, such as
                // VELENTER, get an index entry but are not descended into.
                if (ChildElement.GetType() == typeof(VelASTE)) { (ChildElement as VelASTE).IndekseeriReastaElemendid(ref arrINDEKSELEMENT); }
                else if (ChildElement.GetType() == typeof(VelJUUR)) { (ChildElement as VelJUUR).IndekseeriReastaElemendid(ref arrINDEKSELEMENT); }
                else if (ChildElement.GetType() == typeof(VelMURD)) { (ChildElement as VelMURD).IndekseeriReastaElemendid(ref arrINDEKSELEMENT); }
                else if (ChildElement.GetType() == typeof(VelRUUTJUUR)) { (ChildElement as VelRUUTJUUR).IndekseeriReastaElemendid(ref arrINDEKSELEMENT); }
                else if (ChildElement.GetType() == typeof(VelSULG)) { (ChildElement as VelSULG).IndekseeriReastaElemendid(ref arrINDEKSELEMENT); }
            }
            // The second group is indexed only after the whole first group, including everything
            // nested in it, so its entries follow all of those in the list.
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT ChildElement = m_arrELEMENT2[i];
                ChildElement.m_ptPos.Offset(m_ptPos);
                INDEKSELEMENT UusINDEKSELEMENT = new INDEKSELEMENT();
                UusINDEKSELEMENT.m_Element = ChildElement;
                UusINDEKSELEMENT.m_rElement = new Rectangle(ChildElement.m_ptPos, ChildElement.m_cSuurus);
                arrINDEKSELEMENT.Add(UusINDEKSELEMENT);
                if (ChildElement.GetType() == typeof(VelASTE)) { (ChildElement as VelASTE).IndekseeriReastaElemendid(ref arrINDEKSELEMENT); }
                else if (ChildElement.GetType() == typeof(VelJUUR)) { (ChildElement as VelJUUR).IndekseeriReastaElemendid(ref arrINDEKSELEMENT); }
                else if (ChildElement.GetType() == typeof(VelMURD)) { (ChildElement as VelMURD).IndekseeriReastaElemendid(ref arrINDEKSELEMENT); }
                else if (ChildElement.GetType() == typeof(VelRUUTJUUR)) { (ChildElement as VelRUUTJUUR).IndekseeriReastaElemendid(ref arrINDEKSELEMENT); }
                else if (ChildElement.GetType() == typeof(VelSULG)) { (ChildElement as VelSULG).IndekseeriReastaElemendid(ref arrINDEKSELEMENT); }
            }
        }
        /// <summary>
        /// Inserts UusElement in front of the element whose running count equals nKursor. The count
        /// nElemendiLoendur is passed by reference through the recursion. It goes up by one for
        /// each child visited, before any recursion into that child, so elements are numbered in
        /// the order IndekseeriReastaElemendid appends them. After the insert nKursor becomes -1,
        /// which no count can match when counting starts at zero or more. A caller can test nKursor
        /// == -1 afterwards to learn whether an insert happened.
        /// </summary>
        public void LisaElement(ref int nElemendiLoendur, ref int nKursor, VELEMENT UusElement)
        {
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT ChildElement = m_arrELEMENT1[i];
                // The match is checked before the count goes up, so the new element goes in front
                // of the child that holds this count. Example: the count arrives as 5, nKursor is
                // 7, the first group is [X, VELENTER] and the second is [VELENTER]. X takes 5 and
                // the first VELENTER takes 6. The second group's VELENTER takes 7, so the element
                // is inserted at index 0 of the second group.
                if (nElemendiLoendur == nKursor) { m_arrELEMENT1.Insert(i, UusElement); nKursor = -1; }
                // A composite child takes one count for itself and its descendants take the counts
                // that follow, so a cursor can also land inside it and the insert then happens in
                // that child's own lists.
                if (ChildElement.GetType() == typeof(VelASTE)) { nElemendiLoendur++; (ChildElement as VelASTE).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); }
                else if (ChildElement.GetType() == typeof(VelJUUR)) { nElemendiLoendur++; (ChildElement as VelJUUR).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); }
                else if (ChildElement.GetType() == typeof(VelMURD)) { nElemendiLoendur++; (ChildElement as VelMURD).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); }
                else if (ChildElement.GetType() == typeof(VelRUUTJUUR)) { nElemendiLoendur++; (ChildElement as VelRUUTJUUR).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); }
                else if (ChildElement.GetType() == typeof(VelSULG)) { nElemendiLoendur++; (ChildElement as VelSULG).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); }
                else { nElemendiLoendur++; }
            }
            // Counting continues from where the first group left off, so the second group's
            // numbers come after all of the first group's nested elements.
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT ChildElement = m_arrELEMENT2[i];
                // Same check as in the first group. Because numbering runs straight on, a position
                // just past the first group's last element is only reached at the start of the
                // second group.
                if (nElemendiLoendur == nKursor) { m_arrELEMENT2.Insert(i, UusElement); nKursor = -1; }
                if (ChildElement.GetType() == typeof(VelASTE)) { nElemendiLoendur++; (ChildElement as VelASTE).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); }
                else if (ChildElement.GetType() == typeof(VelJUUR)) { nElemendiLoendur++; (ChildElement as VelJUUR).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); }
                else if (ChildElement.GetType() == typeof(VelMURD)) { nElemendiLoendur++; (ChildElement as VelMURD).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); }
                else if (ChildElement.GetType() == typeof(VelRUUTJUUR)) { nElemendiLoendur++; (ChildElement as VelRUUTJUUR).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); }
                else if (ChildElement.GetType() == typeof(VelSULG)) { nElemendiLoendur++; (ChildElement as VelSULG).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement); }
                else { nElemendiLoendur++; }
            }
        }
        /// <summary>
        /// Lays out the children whose m_nTasand equals nTasand, then sets this element's own size
        /// and baseline from them. The same nTasand is passed down the whole subtree, so one call
        /// lays out one depth everywhere. A composite child's size is set when its own children,
        /// one level deeper, are laid out, so deeper levels have to be done before shallower ones.
        /// When bArvutaSuurus is set, VELENTER, VELMÄRK and VELTEHTEMÄRK children are also resized
        /// with nSuum.
        /// </summary>
        public void JoondaSuurenda(int nTasand, int nSuum, bool bArvutaSuurus)
        {
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT ChildElement = m_arrELEMENT1[i];
                // A VELENTER gets false as its second argument only when it is the sole member of
                // its group. This resizing reaches matching children at every depth, not only
                // those on nTasand. When bArvutaSuurus is false these three branches never match
                // and such children are left alone.
                if (bArvutaSuurus && ChildElement.GetType() == typeof(VELENTER)) { (ChildElement as VELENTER).ArvutaSuurus(nSuum, m_arrELEMENT1.Count != 1); }
                else if (bArvutaSuurus && ChildElement.GetType() == typeof(VELMÄRK)) { (ChildElement as VELMÄRK).ArvutaSuurus(nSuum); }
                else if (bArvutaSuurus && ChildElement.GetType() == typeof(VELTEHTEMÄRK)) { (ChildElement as VELTEHTEMÄRK).ArvutaSuurus(nSuum); }
                else if (ChildElement.GetType() == typeof(VelASTE)) { (ChildElement as VelASTE).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus); }
                else if (ChildElement.GetType() == typeof(VelJUUR)) { (ChildElement as VelJUUR).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus); }
                else if (ChildElement.GetType() == typeof(VelMURD)) { (ChildElement as VelMURD).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus); }
                else if (ChildElement.GetType() == typeof(VelRUUTJUUR)) { (ChildElement as VelRUUTJUUR).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus); }
                else if (ChildElement.GetType() == typeof(VelSULG)) { (ChildElement as VelSULG).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus); }
            }
            // Resizing and recursion finish for both groups before either group is measured below,
            // so every width and height read later in this call is already current for this pass.
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT ChildElement = m_arrELEMENT2[i];
                if (bArvutaSuurus && ChildElement.GetType() == typeof(VELENTER)) { (ChildElement as VELENTER).ArvutaSuurus(nSuum, m_arrELEMENT2.Count != 1); }
                else if (bArvutaSuurus && ChildElement.GetType() == typeof(VELMÄRK)) { (ChildElement as VELMÄRK).ArvutaSuurus(nSuum); }
                else if (bArvutaSuurus && ChildElement.GetType() == typeof(VELTEHTEMÄRK)) { (ChildElement as VELTEHTEMÄRK).ArvutaSuurus(nSuum); }
                else if (ChildElement.GetType() == typeof(VelASTE)) { (ChildElement as VelASTE).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus); }
                else if (ChildElement.GetType() == typeof(VelJUUR)) { (ChildElement as VelJUUR).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus); }
                else if (ChildElement.GetType() == typeof(VelMURD)) { (ChildElement as VelMURD).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus); }
                else if (ChildElement.GetType() == typeof(VelRUUTJUUR)) { (ChildElement as VelRUUTJUUR).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus); }
                else if (ChildElement.GetType() == typeof(VelSULG)) { (ChildElement as VelSULG).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus); }
            }
            // bJoondaSuurenda records whether any child in either group is on nTasand. If none is,
            // this element's own size and baseline are left unchanged, which is what happens when
            // the call is for a level other than its children's.
            bool bJoondaSuurenda = false;
            int nSuurus1Pikkus = 0;
            int nSuurus1Baasjoon = 0;
            int nSuurus1Yjoon = 0;
            // Measures the first group: the total width, the largest distance from a child's top
            // to its baseline (m_nBaasJoon), and the largest distance from a baseline to a child's
            // bottom.
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT ChildElement = m_arrELEMENT1[i];
                if (ChildElement.m_nTasand == nTasand)
                {
                    // A VELENTER on this level is sized again here even when bArvutaSuurus is
                    // false, with the same sole-member rule as above, so its size is fresh before
                    // it is measured.
                    if (ChildElement.GetType() == typeof(VELENTER)) { (ChildElement as VELENTER).ArvutaSuurus(nSuum, m_arrELEMENT1.Count != 1); }
                    nSuurus1Pikkus += ChildElement.m_cSuurus.Width;
                    if (nSuurus1Baasjoon < ChildElement.m_nBaasJoon) { nSuurus1Baasjoon = ChildElement.m_nBaasJoon; }
                    // Example: child A is 10 wide, 20 high with baseline 15, and child B is 8
                    // wide, 12 high with baseline 12. The width becomes 18, Baasjoon 15, and Yjoon
                    // max(5, 0) = 5, so the group height below is 20.
                    if (nSuurus1Yjoon < ChildElement.m_cSuurus.Height - ChildElement.m_nBaasJoon) { nSuurus1Yjoon = ChildElement.m_cSuurus.Height - ChildElement.m_nBaasJoon; }
                    bJoondaSuurenda = true;
                }
            }
            int nSuurus1Körgus = nSuurus1Baasjoon + nSuurus1Yjoon;
            int ptSuurus1X = 0;
            // Places the group's children left to right from x = 0, each lowered so its baseline
            // meets the group's. In the example A goes to (0, 0) and B to (10, 3). These positions
            // are relative to this element until IndekseeriReastaElemendid shifts them.
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT ChildElement = m_arrELEMENT1[i];
                if (ChildElement.m_nTasand == nTasand)
                {
                    ChildElement.m_ptPos = new Point(ptSuurus1X, nSuurus1Baasjoon - ChildElement.m_nBaasJoon);
                    ptSuurus1X += ChildElement.m_cSuurus.Width;
                }
            }
            // The second group is measured and placed the same way, independently of the first.
            // bJoondaSuurenda is shared, so a match in either group turns on the combining step
            // below.
            int nSuurus2Pikkus = 0;
            int nSuurus2Baasjoon = 0;
            int nSuurus2Yjoon = 0;
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT ChildElement = m_arrELEMENT2[i];
                if (ChildElement.m_nTasand == nTasand)
                {
                    if (ChildElement.GetType() == typeof(VELENTER)) { (ChildElement as VELENTER).ArvutaSuurus(nSuum, m_arrELEMENT2.Count != 1); }
                    nSuurus2Pikkus += ChildElement.m_cSuurus.Width;
                    if (nSuurus2Baasjoon < ChildElement.m_nBaasJoon) { nSuurus2Baasjoon = ChildElement.m_nBaasJoon; }
                    if (nSuurus2Yjoon < ChildElement.m_cSuurus.Height - ChildElement.m_nBaasJoon) { nSuurus2Yjoon = ChildElement.m_cSuurus.Height - ChildElement.m_nBaasJoon; }
                    bJoondaSuurenda = true;
                }
            }
            int nSuurus2Körgus = nSuurus2Baasjoon + nSuurus2Yjoon;
            int ptSuurus2X = 0;
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT ChildElement = m_arrELEMENT2[i];
                if (ChildElement.m_nTasand == nTasand)
                {
                    // Second-group positions start at x = 0 like the first group's. The horizontal
                    // shift past the first group is added in the final step.
                    ChildElement.m_ptPos = new Point(ptSuurus2X, nSuurus2Baasjoon - ChildElement.m_nBaasJoon);
                    ptSuurus2X += ChildElement.m_cSuurus.Width;
                }
            }
            // Combines the groups. The width is the sum of both widths and the height is the sum
            // of both heights. The baseline adds half of each height, each halved with integer
            // division. Example: a first group 18 wide and 20 high with a second group 6 wide and
            // 10 high gives size (24, 30) and baseline 5 + 10 = 15. First-group children move down
            // 5, and second-group children move right 18 but keep their top.
            if (bJoondaSuurenda)
            {
                m_cSuurus = new Size(nSuurus1Pikkus + nSuurus2Pikkus, nSuurus1Körgus + nSuurus2Körgus);
                // Integer division rounds each half down, so with heights of 11 and 7 the baseline
                // is 5 + 3 = 8.
                m_nBaasJoon = nSuurus2Körgus / 2 + nSuurus1Körgus / 2;
                for (int i = 0; i < m_arrELEMENT1.Count; i++)
                {
                    VELEMENT ChildElement = m_arrELEMENT1[i];
                    // Only children on this level are moved, the same ones placed above. Children
                    // on other levels keep the positions set by their own level's pass.
                    if (ChildElement.m_nTasand == nTasand) { ChildElement.m_ptPos.Offset(0, nSuurus2Körgus / 2); }
                }
                for (int i = 0; i < m_arrELEMENT2.Count; i++)
                {
                    VELEMENT ChildElement = m_arrELEMENT2[i];
                    if (ChildElement.m_nTasand == nTasand) { ChildElement.m_ptPos.Offset(nSuurus1Pikkus, 0); }
                }
            }
        }
        /// <summary>
        /// Gives each child a level of this element's m_nTasand plus one and raises nTasand to the
        /// deepest level found. Children take their level from their parent, so this element's own
        /// level must be set before the call, as the loop here does for each child before
        /// recursing. Example: with this element at 2, its children get 3 and the children of a
        /// nested composite get 4, so nTasand ends at 4 or more when such nesting exists.
        /// </summary>
        public void ArvutaMaksTasand(ref int nTasand)
        {
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT ChildElement = m_arrELEMENT1[i];
                // The level must be set before the recursive call, because that call reads the
                // child's m_nTasand as its own level.
                ChildElement.m_nTasand = m_nTasand + 1;
                if (nTasand < ChildElement.m_nTasand) { nTasand = ChildElement.m_nTasand; }
                if (ChildElement.GetType() == typeof(VelASTE)) { (ChildElement as VelASTE).ArvutaMaksTasand(ref nTasand); }
                else if (ChildElement.GetType() == typeof(VelJUUR)) { (ChildElement as VelJUUR).ArvutaMaksTasand(ref nTasand); }
                else if (ChildElement.GetType() == typeof(VelMURD)) { (ChildElement as VelMURD).ArvutaMaksTasand(ref nTasand); }
                else if (ChildElement.GetType() == typeof(VelRUUTJUUR)) { (ChildElement as VelRUUTJUUR).ArvutaMaksTasand(ref nTasand); }
                else if (ChildElement.GetType() == typeof(VelSULG)) { (ChildElement as VelSULG).ArvutaMaksTasand(ref nTasand); }
            }
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT ChildElement = m_arrELEMENT2[i];
                ChildElement.m_nTasand = m_nTasand + 1;
                if (nTasand < ChildElement.m_nTasand) { nTasand = ChildElement.m_nTasand; }
                if (ChildElement.GetType() == typeof(VelASTE)) { (ChildElement as VelASTE).ArvutaMaksTasand(ref nTasand); }
                else if (ChildElement.GetType() == typeof(VelJUUR)) { (ChildElement as VelJUUR).ArvutaMaksTasand(ref nTasand); }
                else if (ChildElement.GetType() == typeof(VelMURD)) { (ChildElement as VelMURD).ArvutaMaksTasand(ref nTasand); }
                else if (ChildElement.GetType() == typeof(VelRUUTJUUR)) { (ChildElement as VelRUUTJUUR).ArvutaMaksTasand(ref nTasand); }
                else if (ChildElement.GetType() == typeof(VelSULG)) { (ChildElement as VelSULG).ArvutaMaksTasand(ref nTasand); }
            }
        }
        /// <summary>
        /// Copies the tree's content into a new VelASTE and appends it to arrUUSELEMENT rather than
        /// returning it. That lets nested composites add their copies straight into the copy's own
        /// group lists. Only fonts (through Klooni), VELMÄRK's m_sMärk, VELTEHTEMÄRK's m_Tüüp and
        /// the tree shape are copied here. Sizes, positions and levels are not copied, so the copy
        /// needs ArvutaMaksTasand and JoondaSuurenda before it is shown. Children of types not
        /// listed in the branches are not copied.
        /// </summary>
        public void TeeKoopia(ref List<VELEMENT> arrUUSELEMENT)
        {
            VelASTE Koopia = new VelASTE();
            Koopia.m_KIRI = m_KIRI.Klooni();
            // Composite children are given a reference to Koopia.m_arrELEMENT1, so their copies
            // land in the copy's first group in the same order as the originals.
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT ChildElement = m_arrELEMENT1[i];
                if (ChildElement.GetType() == typeof(VELENTER))
                {
                    VELENTER KoopiaElement = new VELENTER();
                    KoopiaElement.m_KIRI = ChildElement.m_KIRI.Klooni();
                    Koopia.m_arrELEMENT1.Add(KoopiaElement);
                }
                else if (ChildElement.GetType() == typeof(VELMÄRK))
                {
                    VELMÄRK KoopiaElement = new VELMÄRK();
                    KoopiaElement.m_KIRI = ChildElement.m_KIRI.Klooni();
                    KoopiaElement.m_sMärk = (ChildElement as VELMÄRK).m_sMärk;
                    Koopia.m_arrELEMENT1.Add(KoopiaElement);
                }
                else if (ChildElement.GetType() == typeof(VELTEHTEMÄRK))
                {
                    VELTEHTEMÄRK KoopiaElement = new VELTEHTEMÄRK();
                    KoopiaElement.m_KIRI = ChildElement.m_KIRI.Klooni();
                    KoopiaElement.m_Tüüp = (ChildElement as VELTEHTEMÄRK).m_Tüüp;
                    Koopia.m_arrELEMENT1.Add(KoopiaElement);
                }
                else if (ChildElement.GetType() == typeof(VelASTE)) { (ChildElement as VelASTE).TeeKoopia(ref Koopia.m_arrELEMENT1); }
                else if (ChildElement.GetType() == typeof(VelJUUR)) { (ChildElement as VelJUUR).TeeKoopia(ref Koopia.m_arrELEMENT1); }
                else if (ChildElement.GetType() == typeof(VelMURD)) { (ChildElement as VelMURD).TeeKoopia(ref Koopia.m_arrELEMENT1); }
                else if (ChildElement.GetType() == typeof(VelRUUTJUUR)) { (ChildElement as VelRUUTJUUR).TeeKoopia(ref Koopia.m_arrELEMENT1); }
                else if (ChildElement.GetType() == typeof(VelSULG)) { (ChildElement as VelSULG).TeeKoopia(ref Koopia.m_arrELEMENT1); }
            }
            // The second group is copied into Koopia.m_arrELEMENT2 the same way, so the two groups
            // keep their contents apart in the copy.
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT ChildElement = m_arrELEMENT2[i];
                if (ChildElement.GetType() == typeof(VELENTER))
                {
                    VELENTER KoopiaElement = new VELENTER();
                    KoopiaElement.m_KIRI = ChildElement.m_KIRI.Klooni();
                    Koopia.m_arrELEMENT2.Add(KoopiaElement);
                }
                else if (ChildElement.GetType() == typeof(VELMÄRK))
                {
                    VELMÄRK KoopiaElement = new VELMÄRK();
                    KoopiaElement.m_KIRI = ChildElement.m_KIRI.Klooni();
                    KoopiaElement.m_sMärk = (ChildElement as VELMÄRK).m_sMärk;
                    Koopia.m_arrELEMENT2.Add(KoopiaElement);
                }
                else if (ChildElement.GetType() == typeof(VELTEHTEMÄRK))
                {
                    VELTEHTEMÄRK KoopiaElement = new VELTEHTEMÄRK();
                    KoopiaElement.m_KIRI = ChildElement.m_KIRI.Klooni();
                    KoopiaElement.m_Tüüp = (ChildElement as VELTEHTEMÄRK).m_Tüüp;
                    Koopia.m_arrELEMENT2.Add(KoopiaElement);
                }
                else if (ChildElement.GetType() == typeof(VelASTE)) { (ChildElement as VelASTE).TeeKoopia(ref Koopia.m_arrELEMENT2); }
                else if (ChildElement.GetType() == typeof(VelJUUR)) { (ChildElement as VelJUUR).TeeKoopia(ref Koopia.m_arrELEMENT2); }
                else if (ChildElement.GetType() == typeof(VelMURD)) { (ChildElement as VelMURD).TeeKoopia(ref Koopia.m_arrELEMENT2); }
                else if (ChildElement.GetType() == typeof(VelRUUTJUUR)) { (ChildElement as VelRUUTJUUR).TeeKoopia(ref Koopia.m_arrELEMENT2); }
                else if (ChildElement.GetType() == typeof(VelSULG)) { (ChildElement as VelSULG).TeeKoopia(ref Koopia.m_arrELEMENT2); }
            }
            // The copy is appended only after both of its groups are filled, so the caller's list
            // never holds a half-built element.
            arrUUSELEMENT.Add(Koopia);
        }
        /// <summary>
        /// Removes the element whose running count equals nKursor, counting the same way as
        /// LisaElement. A VELENTER is never removed: when the cursor points at one nothing changes
        /// and nKursor keeps its value, so a caller can tell from nKursor == -1 whether a removal
        /// happened.
        /// </summary>
        public void KustutaElement(ref int nElemendiLoendur, ref int nKursor)
        {
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT ChildElement = m_arrELEMENT1[i];
                // Only the first match removes anything, because nKursor then becomes -1 and no
                // later count can equal it.
                if (ChildElement.GetType() != typeof(VELENTER) && nElemendiLoendur == nKursor) { m_arrELEMENT1.RemoveAt(i); nKursor = -1; }
                if (ChildElement.GetType() == typeof(VelASTE)) { nElemendiLoendur++; (ChildElement as VelASTE).KustutaElement(ref nElemendiLoendur, ref nKursor); }
                else if (ChildElement.GetType() == typeof(VelJUUR)) { nElemendiLoendur++; (ChildElement as VelJUUR).KustutaElement(ref nElemendiLoendur, ref nKursor); }
                else if (ChildElement.GetType() == typeof(VelMURD)) { nElemendiLoendur++; (ChildElement as VelMURD).KustutaElement(ref nElemendiLoendur, ref nKursor); }
                else if (ChildElement.GetType() == typeof(VelRUUTJUUR)) { nElemendiLoendur++; (ChildElement as VelRUUTJUUR).KustutaElement(ref nElemendiLoendur, ref nKursor); }
                else if (ChildElement.GetType() == typeof(VelSULG)) { nElemendiLoendur++; (ChildElement as VelSULG).KustutaElement(ref nElemendiLoendur, ref nKursor); }
                else { nElemendiLoendur++; }
            }
            // Counting continues into the second group, so the numbering matches the one
            // LisaElement and IndekseeriReastaElemendid use.
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT ChildElement = m_arrELEMENT2[i];
                if (ChildElement.GetType() != typeof(VELENTER) && nElemendiLoendur == nKursor) { m_arrELEMENT2.RemoveAt(i); nKursor = -1; }
                if (ChildElement.GetType() == typeof(VelASTE)) { nElemendiLoendur++; (ChildElement as VelASTE).KustutaElement(ref nElemendiLoendur, ref nKursor); }
                else if (ChildElement.GetType() == typeof(VelJUUR)) { nElemendiLoendur++; (ChildElement as VelJUUR).KustutaElement(ref nElemendiLoendur, ref nKursor); }
                else if (ChildElement.GetType() == typeof(VelMURD)) { nElemendiLoendur++; (ChildElement as VelMURD).KustutaElement(ref nElemendiLoendur, ref nKursor); }
                else if (ChildElement.GetType() == typeof(VelRUUTJUUR)) { nElemendiLoendur++; (ChildElement as VelRUUTJUUR).KustutaElement(ref nElemendiLoendur, ref nKursor); }
                else if (ChildElement.GetType() == typeof(VelSULG)) { nElemendiLoendur++; (ChildElement as VelSULG).KustutaElement(ref nElemendiLoendur, ref nKursor); }
                else { nElemendiLoendur++; }
            }
        }
        /// <summary>
        /// Writes the element as two bracket groups, first group then second, each child being its
        /// font's TooSalvestus output followed by a tag. VELMÄRK stores its character code as an
        /// integer, and VELTEHTEMÄRK and VelSULG store their enum as an integer. Nested composites
        /// are written by their own TooSalvestus, then UTF-8 and Base64 encoded. The Base64
        /// alphabet has no brackets, angle brackets, spaces or '#', so nested text cannot close a
        /// tag, split its fields or look like a tag name to the reader. Example: a character with
        /// code 65 becomes "&lt;#VMARK 65&gt;".
        /// </summary>
        public string TooSalvestus()
        {
            string strTagastus = "";
            strTagastus += "[";
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT ChildElement = m_arrELEMENT1[i];
                // The font text comes before every element's tag. LisaSõnest1 and LisaSõnest2
                // expect a #VFONT tag there, keep it as the current font, and give each following
                // element a clone of it.
                strTagastus += ChildElement.m_KIRI.TooSalvestus();
                if (ChildElement.GetType() == typeof(VELENTER)) { strTagastus += "<#VENTER>"; }
                else if (ChildElement.GetType() == typeof(VELMÄRK)) { strTagastus = strTagastus + "<#VMARK " + ((int)(ChildElement as VELMÄRK).m_sMärk).ToString() + ">"; }
                else if (ChildElement.GetType() == typeof(VELTEHTEMÄRK)) { strTagastus = strTagastus + "<#VCHARACTER " + (int)(ChildElement as VELTEHTEMÄRK).m_Tüüp + ">"; }
                else if (ChildElement.GetType() == typeof(VelASTE))
                {
                    string strSisu = (ChildElement as VelASTE).TooSalvestus();
                    // The nested string is encoded as UTF-8 bytes first, so any character in a
                    // font name or symbol survives the Base64 round trip and is decoded the same
                    // way by the reader.
                    strSisu = Convert.ToBase64String(System.Text.UTF8Encoding.UTF8.GetBytes(strSisu));
                    strTagastus = strTagastus + "<#VDEGREE " + strSisu + ">";
                }
                else if (ChildElement.GetType() == typeof(VelJUUR))
                {
                    string strSisu = (ChildElement as VelJUUR).TooSalvestus();
                    strSisu = Convert.ToBase64String(System.Text.UTF8Encoding.UTF8.GetBytes(strSisu));
                    strTagastus = strTagastus + "<#VROOT " + strSisu + ">";
                }
                else if (ChildElement.GetType() == typeof(VelMURD))
                {
                    string strSisu = (ChildElement as VelMURD).TooSalvestus();
                    strSisu = Convert.ToBase64String(System.Text.UTF8Encoding.UTF8.GetBytes(strSisu));
                    strTagastus = strTagastus + "<#VFRACTURE " + strSisu + ">";
                }
                else if (ChildElement.GetType() == typeof(VelRUUTJUUR))
                {
                    string strSisu = (ChildElement as VelRUUTJUUR).TooSalvestus();
                    strSisu = Convert.ToBase64String(System.Text.UTF8Encoding.UTF8.GetBytes(strSisu));
                    strTagastus = strTagastus + "<#VSQUARE " + strSisu + ">";
                }
                else if (ChildElement.GetType() == typeof(VelSULG))
                {
                    string strSisu = (ChildElement as VelSULG).TooSalvestus();
                    strSisu = Convert.ToBase64String(System.Text.UTF8Encoding.UTF8.GetBytes(strSisu));
                    // This tag has two fields: the enum value first, then the Base64 content. The
                    // reader takes them from positions 1 and 2 of the space split.
                    strTagastus = strTagastus + "<#VBRACKET " + (int)(ChildElement as VelSULG).m_TUUP + " " + strSisu + ">";
                }
            }
            // Closing the first group and opening the second here is what gives AvaSõnest exactly
            // two top-level groups to hand out.
            strTagastus += "]";
            strTagastus += "[";
            for (int i = 0; i < m_arrELEMENT2.Count; i++)
            {
                VELEMENT ChildElement = m_arrELEMENT2[i];
                strTagastus += ChildElement.m_KIRI.TooSalvestus();
                if (ChildElement.GetType() == typeof(VELENTER)) { strTagastus += "<#VENTER>"; }
                else if (ChildElement.GetType() == typeof(VELMÄRK)) { strTagastus = strTagastus + "<#VMARK " + ((int)(ChildElement as VELMÄRK).m_sMärk).ToString() + ">"; }
                else if (ChildElement.GetType() == typeof(VELTEHTEMÄRK)) { strTagastus = strTagastus + "<#VCHARACTER " + (int)(ChildElement as VELTEHTEMÄRK).m_Tüüp + ">"; }
                else if (ChildElement.GetType() == typeof(VelASTE))
                {
                    string strSisu = (ChildElement as VelASTE).TooSalvestus();
                    strSisu = Convert.ToBase64String(System.Text.UTF8Encoding.UTF8.GetBytes(strSisu));
                    strTagastus = strTagastus + "<#VDEGREE " + strSisu + ">";
                }
                else if (ChildElement.GetType() == typeof(VelJUUR))
                {
                    string strSisu = (ChildElement as VelJUUR).TooSalvestus();
                    strSisu = Convert.ToBase64String(System.Text.UTF8Encoding.UTF8.GetBytes(strSisu));
                    strTagastus = strTagastus + "<#VROOT " + strSisu + ">";
                }
                else if (ChildElement.GetType() == typeof(VelMURD))
                {
                    string strSisu = (ChildElement as VelMURD).TooSalvestus();
                    strSisu = Convert.ToBase64String(System.Text.UTF8Encoding.UTF8.GetBytes(strSisu));
                    strTagastus = strTagastus + "<#VFRACTURE " + strSisu + ">";
                }
                else if (ChildElement.GetType() == typeof(VelRUUTJUUR))
                {
                    string strSisu = (ChildElement as VelRUUTJUUR).TooSalvestus();
                    strSisu = Convert.ToBase64String(System.Text.UTF8Encoding.UTF8.GetBytes(strSisu));
                    strTagastus = strTagastus + "<#VSQUARE " + strSisu + ">";
                }
                else if (ChildElement.GetType() == typeof(VelSULG))
                {
                    string strSisu = (ChildElement as VelSULG).TooSalvestus();
                    strSisu = Convert.ToBase64String(System.Text.UTF8Encoding.UTF8.GetBytes(strSisu));
                    strTagastus = strTagastus + "<#VBRACKET " + (int)(ChildElement as VelSULG).m_TUUP + " " + strSisu + ">";
                }
            }
            strTagastus += "]";
            return strTagastus;
        }
        /// <summary>
        /// Parses text written by TooSalvestus into this element's groups, adding to whatever the
        /// lists already hold. It finds the first top-level bracket group by tracking depth and
        /// cuts that group out of the string. The group's inner text goes to LisaSõnest1 if it is
        /// the first group found and to LisaSõnest2 otherwise. Scanning then restarts from the
        /// beginning of the shorter string. The whole input is expected to consist of balanced
        /// bracket groups. Example: "[A][B]" sends "A" to LisaSõnest1, leaves "[B]", and then sends
        /// "B" to LisaSõnest2.
        /// </summary>
        public void AvaSõnest(string strBoks)
        {
            int nBoksAlgus = 0;
            int nBoksLõpp = 0;
            // nTase carries across passes of the outer loop, but it is back at zero after each
            // group is cut out.
            int nTase = 0;
            int nRida = 1;
            while (strBoks.Length > 0)
            {
                for (int i = 0; i < strBoks.Length; i++)
                {
                    char Char = strBoks[i];
                    if (Char == '[')
                    {
                        // Only the outermost bracket marks where a group starts. Deeper ones just
                        // raise the depth, so a bracket nested inside a group stays part of its
                        // text.
                        if (nTase == 0) { nBoksAlgus = i; }
                        nTase++;
                    }
                    else if (Char == ']')
                    {
                        nTase--;
                        if (nTase == 0)
                        {
                            nBoksLõpp = i;
                            // Boks is the text strictly between the matching brackets. For "[AB]"
                            // at index 0, nBoksAlgus is 0 and nBoksLõpp is 3, giving Substring(1,
                            // 2) = "AB".
                            string Boks = strBoks.Substring(nBoksAlgus + 1, nBoksLõpp - (nBoksAlgus + 1));
                            strBoks = strBoks.Substring(0, nBoksAlgus) + strBoks.Substring(nBoksLõpp + 1);
                            if (nRida == 1) { LisaSõnest1(Boks); } else { LisaSõnest2(Boks); }
                            nRida++;
                            // The string was just shortened, so the remaining indexes no longer
                            // match it. The scan must stop here and restart from the beginning.
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reads one group's tags in order into the first list. kiri holds the most recent #VFONT,
        /// and each element gets its own clone of it, so a #VFONT tag must come before the first
        /// element tag. Elements built here have no size, position or level yet. The text is
        /// expected to be tags written back to back, as TooSalvestus produces them.
        /// </summary>
        private void LisaSõnest1(string strSisu)
        {
            VKIRI kiri = null;
            while (strSisu.Length > 0)
            {
                if (strSisu[0] == '<')
                {
                    int Järgmine = strSisu.IndexOf('>', 0);
                    // A tag with no closing '>' ends parsing of this group, keeping the elements
                    // already added.
                    if (Järgmine == -1) { return; }
                    string Sisu = strSisu.Substring(1, Järgmine - 1);
                    // Contains tests the whole tag text, but a Base64 payload cannot hold '#', so
                    // only the tag name can match.
                    if (Sisu.Contains("#VFONT"))
                    {
                        // Fields split on spaces are: [1] Base64 of the font name, [2] size, [3]
                        // to [6] four flags where only "1" means true, and [7] the colour as an
                        // integer.
                        string[] arrParm = Sisu.Split(' ');
                        VKIRI UusKiri = new VKIRI();
                        byte[] Baitid = Convert.FromBase64String(arrParm[1]);
                        string Tekstiks = System.Text.UTF8Encoding.UTF8.GetString(Baitid);
                        UusKiri.m_strKirjatüüp = Tekstiks;
                        UusKiri.m_nSuurus = Int32.Parse(arrParm[2]);
                        UusKiri.m_bPaks = (arrParm[3] == "1");
                        UusKiri.m_bKaldkiri = (arrParm[4] == "1");
                        UusKiri.m_bAllaJoonitud = (arrParm[5] == "1");
                        UusKiri.m_bLäbiJoonitud = (arrParm[6] == "1");
                        UusKiri.m_nKirjavärv = Int32.Parse(arrParm[7]);
                        kiri = UusKiri;
                    }
                    else if (Sisu.Contains("#VENTER"))
                    {
                        VELENTER UusVELENTER = new VELENTER();
                        UusVELENTER.m_KIRI = kiri.Klooni();
                        m_arrELEMENT1.Add(UusVELENTER);
                    }
                    else if (Sisu.Contains("#VMARK"))
                    {
                        string[] arrParm = Sisu.Split(' ');
                        VELMÄRK UusVELMÄRK = new VELMÄRK();
                        // Turns back into a char the integer code TooSalvestus wrote for the
                        // character.
                        UusVELMÄRK.m_sMärk = (char)Int32.Parse(arrParm[1]);
                        UusVELMÄRK.m_KIRI = kiri.Klooni();
                        m_arrELEMENT1.Add(UusVELMÄRK);
                    }
                    else if (Sisu.Contains("#VCHARACTER"))
                    {
                        string[] arrParm = Sisu.Split(' ');
                        VELTEHTEMÄRK UusVELTEHTEMÄRK = new VELTEHTEMÄRK();
                        // Enum.Parse accepts the numeric string that TooSalvestus writes for the
                        // enum as well as a member name.
                        UusVELTEHTEMÄRK.m_Tüüp = (VELTEHTEMÄRK.TÜÜP)Enum.Parse(typeof(VELTEHTEMÄRK.TÜÜP), arrParm[1]);
                        UusVELTEHTEMÄRK.m_KIRI = kiri.Klooni();
                        m_arrELEMENT1.Add(UusVELTEHTEMÄRK);
                    }
                    else if (Sisu.Contains("#VDEGREE"))
                    {
                        string[] arrParm = Sisu.Split(' ');
                        VelASTE UusVelASTE = new VelASTE();
                        byte[] Baitid = Convert.FromBase64String(arrParm[1]);
                        string Tekstiks = System.Text.UTF8Encoding.UTF8.GetString(Baitid);
                        // Nested content is decoded from Base64 and UTF-8, then parsed by the
                        // child's own AvaSõnest before the child is added, so the tree is rebuilt
                        // depth first.
                        UusVelASTE.AvaSõnest(Tekstiks);
                        UusVelASTE.m_KIRI = kiri.Klooni();
                        m_arrELEMENT1.Add(UusVelASTE);
                    }
                    else if (Sisu.Contains("#VROOT"))
                    {
                        string[] arrParm = Sisu.Split(' ');
                        VelJUUR UusVelJUUR = new VelJUUR();
                        byte[] Baitid = Convert.FromBase64String(arrParm[1]);
                        string Tekstiks = System.Text.UTF8Encoding.UTF8.GetString(Baitid);
                        UusVelJUUR.AvaSõnest(Tekstiks);
                        UusVelJUUR.m_KIRI = kiri.Klooni();
                        m_arrELEMENT1.Add(UusVelJUUR);
                    }
                    else if (Sisu.Contains("#VFRACTURE"))
                    {
                        string[] arrParm = Sisu.Split(' ');
                        VelMURD UusVelMURD = new VelMURD();
                        byte[] Baitid = Convert.FromBase64String(arrParm[1]);
                        string Tekstiks = System.Text.UTF8Encoding.UTF8.GetString(Baitid);
                        UusVelMURD.AvaSõnest(Tekstiks);
                        UusVelMURD.m_KIRI = kiri.Klooni();
                        m_arrELEMENT1.Add(UusVelMURD);
                    }
                    else if (Sisu.Contains("#VSQUARE"))
                    {
                        string[] arrParm = Sisu.Split(' ');
                        VelRUUTJUUR UusVelRUUTJUUR = new VelRUUTJUUR();
                        byte[] Baitid = Convert.FromBase64String(arrParm[1]);
                        string Tekstiks = System.Text.UTF8Encoding.UTF8.GetString(Baitid);
                        UusVelRUUTJUUR.AvaSõnest(Tekstiks);
                        UusVelRUUTJUUR.m_KIRI = kiri.Klooni();
                        m_arrELEMENT1.Add(UusVelRUUTJUUR);
                    }
                    else if (Sisu.Contains("#VBRACKET"))
                    {
                        string[] arrParm = Sisu.Split(' ');
                        VelSULG UusVelSULG = new VelSULG();
                        // For VelSULG the enum is field [1] and the Base64 content is field [2],
                        // the same order TooSalvestus writes them in.
                        UusVelSULG.m_TUUP = (VelSULG.SÄTE)Enum.Parse(typeof(VelSULG.SÄTE), arrParm[1]);
                        byte[] Baitid = Convert.FromBase64String(arrParm[2]);
                        string Tekstiks = System.Text.UTF8Encoding.UTF8.GetString(Baitid);
                        UusVelSULG.AvaSõnest(Tekstiks);
                        UusVelSULG.m_KIRI = kiri.Klooni();
                        m_arrELEMENT1.Add(UusVelSULG);
                    }
                    // Drops the tag just handled, so the next pass of the loop starts at the
                    // following tag.
                    strSisu = strSisu.Substring(Järgmine + 1);
                }
            }
        }
        /// <summary>
        /// Parses the same way as LisaSõnest1 but fills the second list. AvaSõnest sends this
        /// method every group after the first. A change to the tag format has to be made here, in
        /// LisaSõnest1 and in TooSalvestus together.
        /// </summary>
        private void LisaSõnest2(string strSisu)
        {
            VKIRI kiri = null;
            while (strSisu.Length > 0)
            {
                if (strSisu[0] == '<')
                {
                    int Järgmine = strSisu.IndexOf('>', 0);
                    // As in the first group, a missing '>' stops parsing and keeps what has
                    // already been added.
                    if (Järgmine == -1) { return; }
                    string Sisu = strSisu.Substring(1, Järgmine - 1);
                    if (Sisu.Contains("#VFONT"))
                    {
                        string[] arrParm = Sisu.Split(' ');
                        VKIRI UusKiri = new VKIRI();
                        byte[] Baitid = Convert.FromBase64String(arrParm[1]);
                        string Tekstiks = System.Text.UTF8Encoding.UTF8.GetString(Baitid);
                        UusKiri.m_strKirjatüüp = Tekstiks;
                        UusKiri.m_nSuurus = Int32.Parse(arrParm[2]);
                        UusKiri.m_bPaks = (arrParm[3] == "1");
                        UusKiri.m_bKaldkiri = (arrParm[4] == "1");
                        UusKiri.m_bAllaJoonitud = (arrParm[5] == "1");
                        UusKiri.m_bLäbiJoonitud = (arrParm[6] == "1");
                        UusKiri.m_nKirjavärv = Int32.Parse(arrParm[7]);
                        kiri = UusKiri;
                    }
                    else if (Sisu.Contains("#VENTER"))
                    {
                        VELENTER UusVELENTER = new VELENTER();
                        UusVELENTER.m_KIRI = kiri.Klooni();
                        // Each element added to the second group also gets its own clone of the
                        // current font, so a #VFONT must come first in this group too.
                        m_arrELEMENT2.Add(UusVELENTER);
                    }
                    else if (Sisu.Contains("#VMARK"))
                    {
                        string[] arrParm = Sisu.Split(' ');
                        VELMÄRK UusVELMÄRK = new VELMÄRK();
                        UusVELMÄRK.m_sMärk = (char)Int32.Parse(arrParm[1]);
                        UusVELMÄRK.m_KIRI = kiri.Klooni();
                        m_arrELEMENT2.Add(UusVELMÄRK);
                    }
                    else if (Sisu.Contains("#VCHARACTER"))
                    {
                        string[] arrParm = Sisu.Split(' ');
                        VELTEHTEMÄRK UusVELTEHTEMÄRK = new VELTEHTEMÄRK();
                        UusVELTEHTEMÄRK.m_Tüüp = (VELTEHTEMÄRK.TÜÜP)Enum.Parse(typeof(VELTEHTEMÄRK.TÜÜP), arrParm[1]);
                        UusVELTEHTEMÄRK.m_KIRI = kiri.Klooni();
                        m_arrELEMENT2.Add(UusVELTEHTEMÄRK);
                    }
                    else if (Sisu.Contains("#VDEGREE"))
                    {
                        string[] arrParm = Sisu.Split(' ');
                        VelASTE UusVelASTE = new VelASTE();
                        byte[] Baitid = Convert.FromBase64String(arrParm[1]);
                        string Tekstiks = System.Text.UTF8Encoding.UTF8.GetString(Baitid);
                        UusVelASTE.AvaSõnest(Tekstiks);
                        UusVelASTE.m_KIRI = kiri.Klooni();
                        m_arrELEMENT2.Add(UusVelASTE);
                    }
                    else if (Sisu.Contains("#VROOT"))
                    {
                        string[] arrParm = Sisu.Split(' ');
                        VelJUUR UusVelJUUR = new VelJUUR();
                        byte[] Baitid = Convert.FromBase64String(arrParm[1]);
                        string Tekstiks = System.Text.UTF8Encoding.UTF8.GetString(Baitid);
                        UusVelJUUR.AvaSõnest(Tekstiks);
                        UusVelJUUR.m_KIRI = kiri.Klooni();
                        m_arrELEMENT2.Add(UusVelJUUR);
                    }
                    else if (Sisu.Contains("#VFRACTURE"))
                    {
                        string[] arrParm = Sisu.Split(' ');
                        VelMURD UusVelMURD = new VelMURD();
                        byte[] Baitid = Convert.FromBase64String(arrParm[1]);
                        string Tekstiks = System.Text.UTF8Encoding.UTF8.GetString(Baitid);
                        UusVelMURD.AvaSõnest(Tekstiks);
                        UusVelMURD.m_KIRI = kiri.Klooni();
                        m_arrELEMENT2.Add(UusVelMURD);
                    }
                    else if (Sisu.Contains("#VSQUARE"))
                    {
                        string[] arrParm = Sisu.Split(' ');
                        VelRUUTJUUR UusVelRUUTJUUR = new VelRUUTJUUR();
                        byte[] Baitid = Convert.FromBase64String(arrParm[1]);
                        string Tekstiks = System.Text.UTF8Encoding.UTF8.GetString(Baitid);
                        UusVelRUUTJUUR.AvaSõnest(Tekstiks);
                        UusVelRUUTJUUR.m_KIRI = kiri.Klooni();
                        m_arrELEMENT2.Add(UusVelRUUTJUUR);
                    }
                    else if (Sisu.Contains("#VBRACKET"))
                    {
                        string[] arrParm = Sisu.Split(' ');
                        VelSULG UusVelSULG = new VelSULG();
                        UusVelSULG.m_TUUP = (VelSULG.SÄTE)Enum.Parse(typeof(VelSULG.SÄTE), arrParm[1]);
                        byte[] Baitid = Convert.FromBase64String(arrParm[2]);
                        string Tekstiks = System.Text.UTF8Encoding.UTF8.GetString(Baitid);
                        UusVelSULG.AvaSõnest(Tekstiks);
                        UusVelSULG.m_KIRI = kiri.Klooni();
                        m_arrELEMENT2.Add(UusVelSULG);
                    }
                    // Drops the tag just handled, so the next pass of the loop reads the following
                    // tag.
                    strSisu = strSisu.Substring(Järgmine + 1);
                }
            }
        }
    }
}
