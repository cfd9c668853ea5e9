/*
 * Square-root node of a formula tree: it holds a child list, lays it out, draws the radical sign,
 * copies itself, edits its children and serializes them. Each operation walks the children and
 * dispatches on the exact runtime type, recursing into the nested container types VelASTE,
 * VelJUUR, VelMURD, VelRUUTJUUR and VelSULG through same-named methods. Insert and delete share a
 * running counter compared with a cursor index, so positions are counted in depth-first order.
 * Layout compares levels that ArvutaMaksTasand assigns, and TooSalvestus writes the bracketed tag
 * format that AvaSõnest reads back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Drawing;

namespace PDF_Builder.valem
{
    [Serializable]
    public class VelRUUTJUUR : VELEMENT
    {
        /// <summary>
        /// Children drawn under the radical; the zoom-taking constructor puts one VELENTER here so
        /// a newly inserted root has an entry placeholder.
        /// </summary>
        public List<VELEMENT> m_arrELEMENT1;
        public VelRUUTJUUR():base()
        {
            m_arrELEMENT1 = new List<VELEMENT>();
        }

        public VelRUUTJUUR(int nSuum) : base()
        {
            m_arrELEMENT1 = new List<VELEMENT>();

            // The VELENTER is sized with false because it is the sole child, matching the Count !=
            // 1 argument passed during layout.
            VELENTER objVELENTER = new VELENTER();
            objVELENTER.ArvutaSuurus(nSuum, false);
            m_arrELEMENT1.Add(objVELENTER);
        }

        /// <summary>
        /// Turns child positions from local into absolute ones by adding this node's position, adds
        /// each child's rectangle to the flat index list, then recurses so nested children are
        /// offset by their parent's now absolute position. Positions change in place, so this
        /// relies on layout having just set them to local values.
        /// </summary>
        public void IndekseeriReastaElemendid(ref List<INDEKSELEMENT> arrINDEKSELEMENT)
        {
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT objVELEMENT = m_arrELEMENT1[i];

                objVELEMENT.m_ptPos.Offset(this.m_ptPos);

                INDEKSELEMENT objINDEKSELEMENT = new INDEKSELEMENT();
                objINDEKSELEMENT.m_Element = objVELEMENT;
                objINDEKSELEMENT.m_rElement = new Rectangle(
                    objVELEMENT.m_ptPos, objVELEMENT.m_cSuurus);
                arrINDEKSELEMENT.Add(objINDEKSELEMENT);

                if (objVELEMENT.GetType() == typeof(VelASTE))
                {
                    (objVELEMENT as VelASTE).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
                }
                else if (objVELEMENT.GetType() == typeof(VelJUUR))
                {
                    (objVELEMENT as VelJUUR).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
                }
                else if (objVELEMENT.GetType() == typeof(VelMURD))
                {
                    (objVELEMENT as VelMURD).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
                }
                else if (objVELEMENT.GetType() == typeof(VelRUUTJUUR))
                {
                    (objVELEMENT as VelRUUTJUUR).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
                }
                else if (objVELEMENT.GetType() == typeof(VelSULG))
                {
                    (objVELEMENT as VelSULG).IndekseeriReastaElemendid(ref arrINDEKSELEMENT);
                }
            }
        }

        /// <summary>
        /// Counts one position per child, in the same order as KustutaElement; when the counter
        /// equals the cursor before a child is handled, the new element is inserted at that child's
        /// index and the cursor becomes -1 so it cannot match again. Example: counter 3 and cursor
        /// 3 insert the element in front of the first child.
        /// </summary>
        public void LisaElement(ref int nElemendiLoendur, ref int nKursor, VELEMENT UusElement)
        {
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT objVELEMENT = m_arrELEMENT1[i];

                if (nElemendiLoendur == nKursor)
                {
                    m_arrELEMENT1.Insert(i, UusElement);
                    nKursor = -1;
                }

                if (objVELEMENT.GetType() == typeof(VelASTE))
                {
                    // A container takes one position itself, then passes the counter down so its
                    // inner elements take the following positions.
                    nElemendiLoendur++; (objVELEMENT as VelASTE).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement);
                }
                else if (objVELEMENT.GetType() == typeof(VelJUUR))
                {
                    nElemendiLoendur++; (objVELEMENT as VelJUUR).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement);
                }
                else if (objVELEMENT.GetType() == typeof(VelMURD))
                {
                    nElemendiLoendur++; (objVELEMENT as VelMURD).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement);
                }
                else if (objVELEMENT.GetType() == typeof(VelRUUTJUUR))
                {
                    nElemendiLoendur++; (objVELEMENT as VelRUUTJUUR).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement);
                }
                else if (objVELEMENT.GetType() == typeof(VelSULG))
                {
                    nElemendiLoendur++; (objVELEMENT as VelSULG).LisaElement(ref nElemendiLoendur, ref nKursor, UusElement);
                }
                else
                {
                    nElemendiLoendur++;
                }
            }
        }

        /// <summary>
        /// The first pass re-measures leaf elements when bArvutaSuurus is true and always recurses
        /// into containers so their sizes are current. The later passes lay out only the children
        /// whose level equals nTasand, left to right on one shared baseline.
        /// </summary>
        public void JoondaSuurenda(int nTasand, int nSuum, bool bArvutaSuurus)
        {
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT objVELEMENT = m_arrELEMENT1[i];

                // The VELENTER's second argument is false only when it is the only child.
                if (bArvutaSuurus == true && objVELEMENT.GetType() == typeof(VELENTER))
                {
                    (objVELEMENT as VELENTER).ArvutaSuurus(nSuum, this.m_arrELEMENT1.Count != 1);
                }
                else if (bArvutaSuurus == true && objVELEMENT.GetType() == typeof(VELMÄRK))
                {
                    (objVELEMENT as VELMÄRK).ArvutaSuurus(nSuum);
                }
                else if (bArvutaSuurus == true && objVELEMENT.GetType() == typeof(VELTEHTEMÄRK))
                {
                    (objVELEMENT as VELTEHTEMÄRK).ArvutaSuurus(nSuum);
                }
                else if (objVELEMENT.GetType() == typeof(VelASTE))
                {
                    (objVELEMENT as VelASTE).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
                }
                else if (objVELEMENT.GetType() == typeof(VelJUUR))
                {
                    (objVELEMENT as VelJUUR).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
                }
                else if (objVELEMENT.GetType() == typeof(VelMURD))
                {
                    (objVELEMENT as VelMURD).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
                }
                else if (objVELEMENT.GetType() == typeof(VelRUUTJUUR))
                {
                    (objVELEMENT as VelRUUTJUUR).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
                }
                else if (objVELEMENT.GetType() == typeof(VelSULG))
                {
                    (objVELEMENT as VelSULG).JoondaSuurenda(nTasand, nSuum, bArvutaSuurus);
                }
            }

            // bArvutaLaius records whether any child is on this level; if none is, the node keeps
            // its previous size and baseline.
            bool bArvutaLaius = false;
            int nSüsteemLaius = 0;
            int nSüsteemKõrgusülemineOsa = 0;
            int nSüsteemKõrgusalumineOsa = 0;
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT objVELEMENT = m_arrELEMENT1[i];
                if (objVELEMENT.m_nTasand == nTasand)
                {
                    if (objVELEMENT.GetType() == typeof(VELENTER))
                    {
                        (objVELEMENT as VELENTER).ArvutaSuurus(nSuum, this.m_arrELEMENT1.Count != 1);
                    }

                    nSüsteemLaius += objVELEMENT.m_cSuurus.Width;

                    // The row's ascent is the largest baseline and its descent the largest part
                    // below a baseline. Example: children with (height 20, baseline 10) and
                    // (height 30, baseline 12) give ascent 12, descent 18, row height 30.
                    if (nSüsteemKõrgusülemineOsa < objVELEMENT.m_nBaasJoon)
                    {
                        nSüsteemKõrgusülemineOsa = objVELEMENT.m_nBaasJoon;
                    }

                    if (nSüsteemKõrgusalumineOsa < objVELEMENT.m_cSuurus.Height - objVELEMENT.m_nBaasJoon)
                    {
                        nSüsteemKõrgusalumineOsa = objVELEMENT.m_cSuurus.Height - objVELEMENT.m_nBaasJoon;
                    }

                    bArvutaLaius = true;
                }
            }

            int nSüsteemKõrgus = nSüsteemKõrgusülemineOsa + nSüsteemKõrgusalumineOsa;

            int nVasak = 0;
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT objVELEMENT = m_arrELEMENT1[i];
                if (objVELEMENT.m_nTasand == nTasand)
                {
                    // Each child's top is placed so its baseline meets the row's ascent; with
                    // ascent 12, a child whose baseline is 10 gets y 2.
                    objVELEMENT.m_ptPos = new Point(nVasak, nSüsteemKõrgusülemineOsa - objVELEMENT.m_nBaasJoon);
                    nVasak += objVELEMENT.m_cSuurus.Width;

                }
            }

            if (bArvutaLaius)
            {
                // Leaves room for the radical: 16% of nSuum on the left and 4% on top, using
                // integer division. At nSuum 100 that is 16 and 4 pixels, so a 50x30 row becomes a
                // 66x34 node with baseline 30/2 + 4 = 19.
                this.m_cSuurus = new Size(nSuum * 16 / 100 + nSüsteemLaius, nSüsteemKõrgus + nSuum * 4 / 100);
                this.m_nBaasJoon = (nSüsteemKõrgus / 2) + (nSuum * 4 / 100);

                for (int i = 0; i < m_arrELEMENT1.Count; i++)
                {
                    VELEMENT objVELEMENT = m_arrELEMENT1[i];
                    if (objVELEMENT.m_nTasand == nTasand)
                    {
                        // Children shift by the same margins, so they sit right of the hook and
                        // below the bar.
                        objVELEMENT.m_ptPos.Offset(nSuum * 16 / 100, nSuum * 4 / 100);
                    }
                }
            }
        }

        /// <summary>
        /// Gives every child a level one above this node's own and raises nTasand to the deepest
        /// level found anywhere below. This node's m_nTasand must already have been set by its
        /// parent or by the caller.
        /// </summary>
        public void ArvutaMaksTasand(ref int nTasand)
        {
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT objVELEMENT = m_arrELEMENT1[i];

                objVELEMENT.m_nTasand = this.m_nTasand + 1;

                if (nTasand < objVELEMENT.m_nTasand)
                {
                    nTasand = objVELEMENT.m_nTasand;
                }

                if (objVELEMENT.GetType() == typeof(VelASTE))
                {
                    (objVELEMENT as VelASTE).ArvutaMaksTasand(ref nTasand);
                }
                else if (objVELEMENT.GetType() == typeof(VelJUUR))
                {
                    (objVELEMENT as VelJUUR).ArvutaMaksTasand(ref nTasand);
                }
                else if (objVELEMENT.GetType() == typeof(VelMURD))
                {
                    (objVELEMENT as VelMURD).ArvutaMaksTasand(ref nTasand);
                }
                else if (objVELEMENT.GetType() == typeof(VelRUUTJUUR))
                {
                    (objVELEMENT as VelRUUTJUUR).ArvutaMaksTasand(ref nTasand);
                }
                else if (objVELEMENT.GetType() == typeof(VelSULG))
                {
                    (objVELEMENT as VelSULG).ArvutaMaksTasand(ref nTasand);
                }
            }
        }

        /// <summary>
        /// Draws only the radical sign, in blue; the children are drawn elsewhere. The polyline
        /// starts at the left middle, makes a short tick, drops to the bottom at 8% of nSuum,
        /// climbs to the top at 12%, then runs across the full width as the bar.
        /// </summary>
        public void Joonista(Graphics g, int nSuum, Point ptNihe)
        {
            Point objPoint = m_ptPos;
            objPoint.Offset(ptNihe);

            // Thickness comes from repeating the polyline shifted by i pixels, 2% of nSuum times
            // but at least once: two passes at nSuum 100, one at nSuum 40.
            for (int i = 0; i < Math.Max(1, 2 * nSuum / 100); i++)
            {
                Point[] arrPoints = {
                    new Point(objPoint.X, i + objPoint.Y + this.m_cSuurus.Height / 2),
                    new Point(i + objPoint.X + 4 * nSuum / 100, i + objPoint.Y + this.m_cSuurus.Height / 2),
                    new Point(i + objPoint.X + 8 * nSuum / 100, objPoint.Y + this.m_cSuurus.Height),
                    new Point(i + objPoint.X + 12 * nSuum / 100, i + objPoint.Y),
                    new Point(objPoint.X + this.m_cSuurus.Width, i + objPoint.Y),
                };
                
                g.DrawLines(Pens.Blue, arrPoints);
            }
        }

        /// <summary>
        /// Builds a copy and appends it to the caller's list instead of returning it. Leaf children
        /// are recreated with a cloned font and their character or operator type, while nested
        /// containers append their own copies to the new child list. The copy and its leaves get no
        /// position or size, so layout must run again before drawing.
        /// </summary>
        public void TeeKoopia(ref List<VELEMENT> arrUUSELEMENT)
        {
            VelRUUTJUUR objVelRUUTJUUR = new VelRUUTJUUR();
            objVelRUUTJUUR.m_KIRI = this.m_KIRI.Klooni();

            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT objVELEMENT = m_arrELEMENT1[i];

                if (objVELEMENT.GetType() == typeof(VELENTER))
                {
                    VELENTER objNewVELENTER = new VELENTER();
                    objNewVELENTER.m_KIRI = objVELEMENT.m_KIRI.Klooni();
                    objVelRUUTJUUR.m_arrELEMENT1.Add(objNewVELENTER);
                }
                else if (objVELEMENT.GetType() == typeof(VELMÄRK))
                {
                    VELMÄRK objNewVELENTER = new VELMÄRK();
                    objNewVELENTER.m_KIRI = objVELEMENT.m_KIRI.Klooni();
                    objNewVELENTER.m_sMärk = (objVELEMENT as VELMÄRK).m_sMärk;
                    objVelRUUTJUUR.m_arrELEMENT1.Add(objNewVELENTER);
                }
                else if (objVELEMENT.GetType() == typeof(VELTEHTEMÄRK))
                {
                    VELTEHTEMÄRK objNewVELENTER = new VELTEHTEMÄRK();
                    objNewVELENTER.m_KIRI = objVELEMENT.m_KIRI.Klooni();
                    objNewVELENTER.m_Tüüp = (objVELEMENT as VELTEHTEMÄRK).m_Tüüp;
                    objVelRUUTJUUR.m_arrELEMENT1.Add(objNewVELENTER);
                }
                else if (objVELEMENT.GetType() == typeof(VelASTE))
                {
                    (objVELEMENT as VelASTE).TeeKoopia(ref objVelRUUTJUUR.m_arrELEMENT1);
                }
                else if (objVELEMENT.GetType() == typeof(VelJUUR))
                {
                    (objVELEMENT as VelJUUR).TeeKoopia(ref objVelRUUTJUUR.m_arrELEMENT1);
                }
                else if (objVELEMENT.GetType() == typeof(VelMURD))
                {
                    (objVELEMENT as VelMURD).TeeKoopia(ref objVelRUUTJUUR.m_arrELEMENT1);
                }
                else if (objVELEMENT.GetType() == typeof(VelRUUTJUUR))
                {
                    (objVELEMENT as VelRUUTJUUR).TeeKoopia(ref objVelRUUTJUUR.m_arrELEMENT1);
                }
                else if (objVELEMENT.GetType() == typeof(VelSULG))
                {
                    (objVELEMENT as VelSULG).TeeKoopia(ref objVelRUUTJUUR.m_arrELEMENT1);
                }
            }

            arrUUSELEMENT.Add(objVelRUUTJUUR);
        }

        /// <summary>
        /// Counts positions exactly as LisaElement does; the child at the cursor's position is
        /// removed unless it is a VELENTER, and the cursor becomes -1. So the entry placeholder is
        /// never deleted here.
        /// </summary>
        public void KustutaElement(ref int nElemendiLoendur, ref int nKursor)
        {
            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT objVELEMENT = m_arrELEMENT1[i];

                if (objVELEMENT.GetType() != typeof(VELENTER) && nElemendiLoendur == nKursor)
                {
                    m_arrELEMENT1.RemoveAt(i);
                    nKursor = -1;
                }

                if (objVELEMENT.GetType() == typeof(VelASTE))
                {
                    // Containers count one position, then pass the counter through their contents
                    // so the numbering stays aligned with LisaElement and the index list.
                    nElemendiLoendur++; (objVELEMENT as VelASTE).KustutaElement(ref nElemendiLoendur, ref nKursor);
                }
                else if (objVELEMENT.GetType() == typeof(VelJUUR))
                {
                    nElemendiLoendur++; (objVELEMENT as VelJUUR).KustutaElement(ref nElemendiLoendur, ref nKursor);
                }
                else if (objVELEMENT.GetType() == typeof(VelMURD))
                {
                    nElemendiLoendur++; (objVELEMENT as VelMURD).KustutaElement(ref nElemendiLoendur, ref nKursor);
                }
                else if (objVELEMENT.GetType() == typeof(VelRUUTJUUR))
                {
                    nElemendiLoendur++; (objVELEMENT as VelRUUTJUUR).KustutaElement(ref nElemendiLoendur, ref nKursor);
                }
                else if (objVELEMENT.GetType() == typeof(VelSULG))
                {
                    nElemendiLoendur++; (objVELEMENT as VelSULG).KustutaElement(ref nElemendiLoendur, ref nKursor);
                }
                else
                {
                    nElemendiLoendur++;
                }
            }
        }

        /// <summary>
        /// Produces the bracket-wrapped form that AvaSõnest reads back: each child writes its font
        /// data followed by one tag, and characters and operator types are stored as integers.
        /// Nested containers serialize themselves and are embedded as Base64 of UTF-8, so their
        /// brackets and angle brackets cannot disturb the outer parse. A root holding one VELENTER
        /// gives "[", its font text, "&lt;#VENTER&gt;", "]".
        /// </summary>
        public string TooSalvestus()
        {
            string output = "";

            output += "[";

            for (int i = 0; i < m_arrELEMENT1.Count; i++)
            {
                VELEMENT objVELEMENT = m_arrELEMENT1[i];

                output += objVELEMENT.m_KIRI.TooSalvestus();

                if (objVELEMENT.GetType() == typeof(VELENTER))
                {
                    output += "<#VENTER>";
                }
                else if (objVELEMENT.GetType() == typeof(VELMÄRK))
                {
                    output += "<#VMARK " + ((int)(objVELEMENT as VELMÄRK).m_sMärk).ToString() + ">";
                }
                else if (objVELEMENT.GetType() == typeof(VELTEHTEMÄRK))
                {
                    output += "<#VCHARACTER " + ((int)(objVELEMENT as VELTEHTEMÄRK).m_Tüüp).ToString() + ">";
                }
                else if (objVELEMENT.GetType() == typeof(VelASTE))
                {
                    string strBoks = (objVELEMENT as VelASTE).TooSalvestus();
                    strBoks = Convert.ToBase64String(Encoding.UTF8.GetBytes(strBoks));
                    output += "<#VDEGREE " + strBoks + ">";
                }
                else if (objVELEMENT.GetType() == typeof(VelJUUR))
                {
                    string strBoks = (objVELEMENT as VelJUUR).TooSalvestus();
                    strBoks = Convert.ToBase64String(Encoding.UTF8.GetBytes(strBoks));
                    output += "<#VROOT " + strBoks + ">";
                }
                else if (objVELEMENT.GetType() == typeof(VelMURD))
                {
                    string strBoks = (objVELEMENT as VelMURD).TooSalvestus();
                    strBoks = Convert.ToBase64String(Encoding.UTF8.GetBytes(strBoks));
                    output += "<#VFRACTURE " + strBoks + ">";
                }
                else if (objVELEMENT.GetType() == typeof(VelRUUTJUUR))
                {
                    string strBoks = (objVELEMENT as VelRUUTJUUR).TooSalvestus();
                    strBoks = Convert.ToBase64String(Encoding.UTF8.GetBytes(strBoks));
                    output += "<#VSQUARE " + strBoks + ">";
                }
                else if (objVELEMENT.GetType() == typeof(VelSULG))
                {
                    string strBoks = (objVELEMENT as VelSULG).TooSalvestus();
                    strBoks = Convert.ToBase64String(Encoding.UTF8.GetBytes(strBoks));
                    // Brackets also store their kind as an integer before the Base64 content,
                    // which is why the parser reads the content from the third token.
                    output += "<#VBRACKET " + ((int)(objVELEMENT as VelSULG).m_TUUP).ToString() + " " + strBoks + ">";
                }
            }

            output += "]";

            return output;
        }

        /// <summary>
        /// Finds each top-level "[...]" pair by tracking nesting depth, cuts it out of the string
        /// and passes its inside to LisaSõnest1; the scan repeats on the shortened string until it
        /// is empty. Inner brackets stay in the content, because a pair ends only when the depth
        /// returns to zero.
        /// </summary>
        public void AvaSõnest(string strBoks)
        {
            int nAvaFigureeritudSulg = 0;
            int nSulgeFigureeritudSulg = 0;
            int nFigureeritudTase = 0;
            while (true)
            {
                if (strBoks.Length == 0)
                {
                    break;
                }

                for (int i = 0; i < strBoks.Length; i++)
                {
                    char chTest = strBoks[i];

                    if (chTest == '[')
                    {
                        if (nFigureeritudTase == 0)
                        {
                            nAvaFigureeritudSulg = i;
                        }
                        nFigureeritudTase++;
                    }
                    else if (chTest == ']')
                    {
                        nFigureeritudTase--;

                        if (nFigureeritudTase == 0)
                        {
                            nSulgeFigureeritudSulg = i;

                            // Example: for "x[ab]y" the pair opens at 1 and closes at 4, the
                            // content is "ab" and the remaining string becomes "xy".
                            string strSisu = strBoks.Substring(nAvaFigureeritudSulg + 1, nSulgeFigureeritudSulg - (nAvaFigureeritudSulg + 1));
                            strBoks = strBoks.Substring(0, nAvaFigureeritudSulg) + strBoks.Substring(nSulgeFigureeritudSulg + 1);
                            LisaSõnest1(strSisu);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads "&lt;...&gt;" tags in order. A #VFONT tag sets the current font, and each later
        /// element tag takes a clone of it, so a font tag must come before the elements it applies
        /// to. A tag with no closing "&gt;" ends parsing.
        /// </summary>
        private void LisaSõnest1(string strSisu)
        {
            VKIRI objVKIRI = null;

            while (true)
            {
                if (strSisu.Length == 0)
                {
                    break;
                }

                if(strSisu[0] == '<')
                {
                    int nElemendiLõpp = strSisu.IndexOf('>', 0);

                    if (nElemendiLõpp == -1)
                    {
                        return;
                    }

                    string strMärksõna = strSisu.Substring(1, nElemendiLõpp - 1);

                    if (strMärksõna.Contains("#VFONT"))
                    {
                        // The font fields are split on single spaces: a Base64 UTF-8 font name, a
                        // size, four 0/1 flags, then a color integer.
                        string[] arrSplit = strMärksõna.Split(' ');
                        VKIRI objKIRI = new VKIRI();

                        byte[] bytes = Convert.FromBase64String(arrSplit[1]);
                        string strTekst = Encoding.UTF8.GetString(bytes);
                        objKIRI.m_strKirjatüüp = strTekst;
                        objKIRI.m_nSuurus = int.Parse(arrSplit[2]);
                        objKIRI.m_bPaks = arrSplit[3] == "1" ? true : false;
                        objKIRI.m_bKaldkiri = arrSplit[4] == "1" ? true : false;
                        objKIRI.m_bAllaJoonitud = arrSplit[5] == "1" ? true : false;
                        objKIRI.m_bLäbiJoonitud = arrSplit[6] == "1" ? true : false;
                        objKIRI.m_nKirjavärv = int.Parse(arrSplit[7]);

                        objVKIRI = objKIRI;
                    }
                    else if (strMärksõna.Contains("#VENTER"))
                    {
                        VELENTER objVELENTER = new VELENTER();
                        objVELENTER.m_KIRI = objVKIRI.Klooni();
                        m_arrELEMENT1.Add(objVELENTER);
                    }
                    else if (strMärksõna.Contains("#VMARK"))
                    {
                        string[] arrSplit = strMärksõna.Split(' ');

                        VELMÄRK objVELMÄRK = new VELMÄRK();
                        // The integer code written by TooSalvestus is cast back to a char.
                        objVELMÄRK.m_sMärk = (char)int.Parse(arrSplit[1]);
                        objVELMÄRK.m_KIRI = objVKIRI.Klooni();
                        m_arrELEMENT1.Add(objVELMÄRK);
                    }
                    else if (strMärksõna.Contains("#VCHARACTER"))
                    {
                        string[] arrSplit = strMärksõna.Split(' ');

                        VELTEHTEMÄRK objVELTEHTEMÄRK = new VELTEHTEMÄRK();
                        // Enum.Parse accepts the numeric string that TooSalvestus wrote for the
                        // operator type.
                        objVELTEHTEMÄRK.m_Tüüp = (VELTEHTEMÄRK.TÜÜP)Enum.Parse(typeof(VELTEHTEMÄRK.TÜÜP), arrSplit[1]);
                        objVELTEHTEMÄRK.m_KIRI = objVKIRI.Klooni();
                        m_arrELEMENT1.Add(objVELTEHTEMÄRK);
                    }
                    else if (strMärksõna.Contains("#VDEGREE"))
                    {
                        string[] arrSplit = strMärksõna.Split(' ');

                        VelASTE objVelASTE = new VelASTE();
                        byte[] bytes = Convert.FromBase64String(arrSplit[1]);
                        string strTekst = Encoding.UTF8.GetString(bytes);
                        // The decoded content is parsed recursively into the new node's own child
                        // list before the current font is attached.
                        objVelASTE.AvaSõnest(strTekst);
                        objVelASTE.m_KIRI = objVKIRI.Klooni();
                        m_arrELEMENT1.Add(objVelASTE);
                    }
                    else if (strMärksõna.Contains("#VROOT"))
                    {
                        string[] arrSplit = strMärksõna.Split(' ');

                        VelJUUR objVelJUUR = new VelJUUR();
                        byte[] bytes = Convert.FromBase64String(arrSplit[1]);
                        string strTekst = Encoding.UTF8.GetString(bytes);
                        objVelJUUR.AvaSõnest(strTekst);
                        objVelJUUR.m_KIRI = objVKIRI.Klooni();
                        m_arrELEMENT1.Add(objVelJUUR);
                    }
                    else if (strMärksõna.Contains("#VFRACTURE"))
                    {
                        string[] arrSplit = strMärksõna.Split(' ');

                        VelMURD objVelMURD = new VelMURD();
                        byte[] bytes = Convert.FromBase64String(arrSplit[1]);
                        string strTekst = Encoding.UTF8.GetString(bytes);
                        objVelMURD.AvaSõnest(strTekst);
                        objVelMURD.m_KIRI = objVKIRI.Klooni();
                        m_arrELEMENT1.Add(objVelMURD);
                    }
                    else if (strMärksõna.Contains("#VSQUARE"))
                    {
                        string[] arrSplit = strMärksõna.Split(' ');

                        VelRUUTJUUR objVelRUUTJUUR = new VelRUUTJUUR();
                        byte[] bytes = Convert.FromBase64String(arrSplit[1]);
                        string strTekst = Encoding.UTF8.GetString(bytes);
                        objVelRUUTJUUR.AvaSõnest(strTekst);
                        objVelRUUTJUUR.m_KIRI = objVKIRI.Klooni();
                        m_arrELEMENT1.Add(objVelRUUTJUUR);
                    }
                    else if (strMärksõna.Contains("#VBRACKET"))
                    {
                        string[] arrSplit = strMärksõna.Split(' ');

                        VelSULG objVelSULG = new VelSULG();
                        // The bracket kind is the first token and the Base64 content the second,
                        // matching TooSalvestus.
                        objVelSULG.m_TUUP = (VelSULG.SÄTE)Enum.Parse(typeof(VelSULG.SÄTE), arrSplit[1]);
                        byte[] bytes = Convert.FromBase64String(arrSplit[2]);
                        string strTekst = Encoding.UTF8.GetString(bytes);
                        objVelSULG.AvaSõnest(strTekst);
                        objVelSULG.m_KIRI = objVKIRI.Klooni();
                        m_arrELEMENT1.Add(objVelSULG);
                    }

                    // Drops the consumed tag and continues with the rest of the content.
                    strSisu = strSisu.Substring(nElemendiLõpp + 1);
                }
            }
        }
    }
}
