/*
 * Popup color grid with an Auto (or None) button on top, a 4x4 palette of 16 fixed colors, and a
 * Custom button at the bottom. Each cell has a selection index: -1 none, 0 the top button, 1-16
 * palette entry i+1, 17 Custom. Mouse moves track the hovered index, while mouse down and arrow
 * keys move the selected one. Mouse up or Enter/Space turn the selection into a Win32 color int
 * through SätiVärv, raise VärvKlikkidaSündmus and dispose the parent drop-down. Redraws between
 * paints go through an off-screen bitmap that Küljenda sizes and Värskenda copies onto the
 * control.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;

namespace PDF_Builder.juhtija
{
    public class VärviMärkija : Control
    {
        /// <summary>
        /// Palette in grid order: entry i is drawn in m_arrRuut[i] and is selected as index i + 1.
        /// </summary>
        private Color[] m_arrVÄRV = new Color[16] { Color.FromArgb(0, 0, 0), Color.FromArgb(192, 192, 192), 
            Color.FromArgb(128, 128, 128), Color.FromArgb(255, 255, 255), 
            Color.FromArgb(128, 0, 0), Color.FromArgb(255, 0, 0), Color.FromArgb(128, 0, 128), 
            Color.FromArgb(255, 0, 255), Color.FromArgb(0, 128, 0), Color.FromArgb(0, 255, 0), 
            Color.FromArgb(128, 128, 0), Color.FromArgb(255, 255, 0), Color.FromArgb(0, 0, 128), 
            Color.FromArgb(0, 0, 255), Color.FromArgb(0, 128, 128), Color.FromArgb(0, 255, 255)};

        /// <summary>
        /// Cell rectangles, filled row by row by the constructor, four per row.
        /// </summary>
        private Rectangle[] m_arrRuut = new Rectangle[16];
        private Rectangle m_rAuto;
        private Rectangle m_rKohandatud;
        /// <summary>
        /// Selected and hovered indices share one scheme: -1 none, 0 the top button, 1-16 palette
        /// cells, 17 Custom.
        /// </summary>
        private int m_nValitud;
        private int m_nHiirPeal;
        private Size m_cNupp;
        private Font m_fTekst;
        private int m_nVahe;
        /// <summary>
        /// Color offered to and taken back from the ColorDialog; Värv also sets it when it receives
        /// a non-palette color.
        /// </summary>
        private Color m_clKohandatud;
        /// <summary>
        /// Current result as a Win32 color int, or 0x0FFFFFFF for the top button.
        /// </summary>
        private int m_nVärv;
        private bool m_bTaustaMärkija;
        /// <summary>
        /// Kept so Dispose can compare it with the application's keyboard capture.
        /// </summary>
        private Control m_cRippmenüü;
        private Bitmap m_bmGraafika;
        private Graphics m_gGraafika;

        public event VärvKlikkida VärvKlikkidaSündmus;

        public VärviMärkija(bool bTaustaMärkija)
        {
            // Placeholder 1x1 buffer so Värskenda has a target before the first Küljenda replaces
            // it with one sized to the client.
            this.m_bmGraafika = new Bitmap(1, 1);
            this.m_gGraafika = Graphics.FromImage(m_bmGraafika);

            this.m_bTaustaMärkija = bTaustaMärkija;
            this.m_cNupp = new Size(24,24);
            this.m_nValitud = -1;
            this.m_nHiirPeal = -1;
            this.m_fTekst = new Font("Arial",10);
            this.m_nVahe = 2;

            // A throwaway 1x1 bitmap supplies a Graphics for measuring text height without using
            // the control's own Graphics.
            Bitmap bmTmp = new Bitmap(1,1);
            Graphics gTmp = Graphics.FromImage(bmTmp);
            int nPikkus = (int)gTmp.MeasureString(" ", this.m_fTekst).Height + 1;
            gTmp.Dispose(); 
            bmTmp.Dispose();            

            // Buttons grow only when the measured line height plus one exceeds 24: an nPikkus of
            // 25 makes them 29x29, while 24 or less keeps them at 24x24.
            if (this.m_cNupp.Height < nPikkus) 
            {
                this.m_cNupp = new Size(nPikkus + 4, nPikkus + 4);
            }

            int nY = m_nVahe;
            int nX = m_nVahe;
            // With the default 24x24 buttons and a 2-pixel gap, the top button is (2,2,102,24),
            // spanning four cells and three gaps.
            this.m_rAuto = new Rectangle(nX, nY, m_cNupp.Width * 4 + m_nVahe * 3, m_cNupp.Height);
            nY += this.m_cNupp.Height + m_nVahe;
            int nIndex = 0;
            // Palette rows start at y = 28, 54, 80 and 106 and columns at x = 2, 28, 54 and 80, so
            // index order runs left to right, then down.
            for (int i = 0; i < 4; i++) 
            {
                nX = m_nVahe;
                for (int j = 0; j < 4; j++) 
                {
                    this.m_arrRuut[nIndex] = new Rectangle(nX, nY, this.m_cNupp.Width, this.m_cNupp.Height);
                    nX += this.m_cNupp.Width + m_nVahe;
                    nIndex ++;
                }
                nY += this.m_cNupp.Height + m_nVahe;
            }
            nX = m_nVahe;
            // After the grid nY is 132, so Custom sits at (2,132,102,24).
            this.m_rKohandatud = new Rectangle(nX, nY, m_cNupp.Width * 4 + m_nVahe * 3, m_cNupp.Height);
            nY += this.m_cNupp.Height + m_nVahe;

            // The final size adds a gap on each side: width 24*4 + 2*5 = 106, height 158.
            this.Size = new Size(m_cNupp.Width * 4 + m_nVahe * 5, nY);

            this.Paint += VärviMärkija_Paint;
            this.MouseMove += VärviMärkija_MouseMove;
            this.MouseLeave += VärviMärkija_MouseLeave;
            this.KeyDown += VärviMärkija_KeyDown;
            this.MouseDown += VärviMärkija_MouseDown;
            this.MouseUp += VärviMärkija_MouseUp;
            this.Resize += VärviMärkija_Resize;
            this.Layout +=new LayoutEventHandler(VärviMärkija_Layout);
        }

        void VärviMärkija_Layout(object sender, LayoutEventArgs e)
        {
            this.Küljenda();
        }

        void VärviMärkija_Resize(object sender, EventArgs e)
        {
            this.Küljenda();
        }

        /// <summary>
        /// A null parent is ignored, so after the picker is removed the last drop-down stays in
        /// m_cRippmenüü for the comparison in Dispose.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            // Rippmenüü, mis märkijat kannab
            if (this.Parent != null)
                m_cRippmenüü = this.Parent;
            base.OnParentChanged(e);
        }

        protected override void Dispose(bool disposing)
        {
            // Mono jätab suletud rippmenüü klaviatuuri hõivama ja järgmine klahv viib
            // kõrvaldatud rippmenüüsse: vabastan hõive koos märkijaga
            PropertyInfo piHõive = typeof(Application).GetProperty("KeyboardCapture", BindingFlags.NonPublic | BindingFlags.Static);
            // Reads the non-public static Application.KeyboardCapture by reflection; if that
            // property is absent, GetProperty returns null and nothing changes. The capture is
            // cleared only when it still points at this picker's drop-down, and this step runs
            // whether or not disposing is true.
            if (piHõive != null && piHõive.GetValue(null, null) == m_cRippmenüü)
                piHõive.SetValue(null, null, null);
            if (disposing)
            {
                // Managed resources are released only on explicit disposal: the font and the
                // off-screen bitmap and Graphics pair.
                this.m_fTekst.Dispose();
                this.m_gGraafika.Dispose();
                this.m_bmGraafika.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Recreates the off-screen bitmap and its Graphics at client size on each Layout and
        /// Resize; a client with zero width or height keeps the previous buffer, since Bitmap
        /// rejects empty sizes.
        /// </summary>
        private void Küljenda() 
        {
            Size clSuurus = this.ClientSize;

            if (clSuurus.Width > 0 && clSuurus.Height > 0)
            {
                if (clSuurus.Height > 0 && clSuurus.Width > 0)
                {
                    this.m_bmGraafika.Dispose();
                    this.m_bmGraafika = new Bitmap(clSuurus.Width, clSuurus.Height);
                    this.m_gGraafika.Dispose();
                    this.m_gGraafika = Graphics.FromImage(this.m_bmGraafika);
                }
            }
        }

        /// <summary>
        /// Commits the cell under the pointer on release: it sets the selection, converts it with
        /// SätiVärv, raises VärvKlikkidaSündmus and then disposes the parent drop-down, in that
        /// order.
        /// </summary>
        void VärviMärkija_MouseUp(object sender, MouseEventArgs e)
        {
            //HIIREKLAHVIGA
            if (this.m_rAuto.Contains(e.Location))
            {
                this.m_nValitud = 0;
                this.SätiVärv();
                if (this.VärvKlikkidaSündmus != null)
                {
                    this.VärvKlikkidaSündmus(this.Värv);
                }
                this.Parent.Dispose();
                return;
            }

            if (this.m_rKohandatud.Contains(e.Location))
            {
                // Custom opens a ColorDialog seeded with the last custom color; Cancel still
                // closes the drop-down but raises no event and leaves m_nVärv unchanged.
                this.m_nValitud = 17;

                ColorDialog clsDialog = new ColorDialog();
                clsDialog.Color = this.m_clKohandatud;
                if (clsDialog.ShowDialog() == DialogResult.OK)
                {
                    this.m_clKohandatud = clsDialog.Color;

                    this.SätiVärv();

                    if (this.VärvKlikkidaSündmus != null)
                    {
                        this.VärvKlikkidaSündmus(this.Värv);
                    }
                }
                this.Parent.Dispose();
                return;
            }

            // A release outside every cell, for example in a gap, changes nothing and leaves the
            // drop-down open.
            for (int i = 0; i < this.m_arrRuut.Length; i++)
            {
                if (this.m_arrRuut[i].Contains(e.Location))
                {
                    this.m_nValitud = i + 1;
                    this.SätiVärv();

                    if (this.VärvKlikkidaSündmus != null)
                    {
                        this.VärvKlikkidaSündmus(this.Värv);
                    }
                    this.Parent.Dispose();
                    break;
                }
            }
        }

        /// <summary>
        /// A press only moves the selection highlight; the value and the event wait for MouseUp
        /// over a cell.
        /// </summary>
        void VärviMärkija_MouseDown(object sender, MouseEventArgs e)
        {
//HIIREKLAHVIGA
            if (this.m_rAuto.Contains(e.Location))
            {
                this.m_nValitud = 0;
                this.Värskenda();
                return;
            }

            if (this.m_rKohandatud.Contains(e.Location))
            {
                this.m_nValitud = 17;
                this.Värskenda();
                return;
            }

            for (int i = 0; i < this.m_arrRuut.Length; i++)
            {
                if (this.m_arrRuut[i].Contains(e.Location))
                {
                    this.m_nValitud = i + 1;
                    this.Värskenda();
                    break;
                }
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Shift is masked so shifted arrows reach KeyDown too; all four arrows are claimed
            // because they move through the grid.
            keyData &= (~Keys.Shift);
            switch (keyData)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        void VärviMärkija_KeyDown(object sender, KeyEventArgs e)
        {
            // With nothing selected, the first key of any kind only selects the top button.
            if (this.m_nValitud == -1)
            {
                this.m_nValitud = 0;
                this.Värskenda();
                return;
            }
            // Left and Right step through the linear order 0..17, crossing row ends; Up and Down
            // step by 4 and stay within 0..17, so Down from palette index 1 gives 5, the cell
            // below it.
            switch (e.KeyCode)
            {
                case Keys.Left:
                    if (this.m_nValitud > 0)
                    {
                        this.m_nValitud--;
                        this.Värskenda();
                    }
                    break;
                case Keys.Right:
                    if (this.m_nValitud < 17)
                    {
                        this.m_nValitud++;
                        this.Värskenda();
                    }
                    break;
                case Keys.Up:
                    if ((this.m_nValitud - 4) >= 0)
                    {
                        this.m_nValitud -= 4;
                        this.Värskenda();
                    }
                    break;
                case Keys.Down:
                    if ((this.m_nValitud + 4) <= 17)
                    {
                        this.m_nValitud += 4;
                        this.Värskenda();
                    }
                    break;
                case Keys.Return:
                case Keys.Space:

                    // Enter or Space on Custom behaves like clicking it; on any other index the
                    // current selection is committed directly.
                    if (this.m_nValitud == 17)
                    {
                        ColorDialog clsDialog = new ColorDialog();
                        clsDialog.Color = this.m_clKohandatud;
                        if (clsDialog.ShowDialog() == DialogResult.OK)
                        {
                            this.m_clKohandatud = clsDialog.Color;
                            this.SätiVärv();
                            if (this.VärvKlikkidaSündmus != null)
                            {
                                this.VärvKlikkidaSündmus(this.Värv);
                            }
                        }
                        this.Parent.Dispose();
                    }
                    else
                        if (this.m_nValitud != -1)
                        {
                            this.SätiVärv();
                            if (this.VärvKlikkidaSündmus != null)
                            {
                                this.VärvKlikkidaSündmus(this.Värv);
                            }
                            this.Parent.Dispose();
                        }

                    break;
                case Keys.PageDown:
                case Keys.PageUp:
                case Keys.End:
                case Keys.Home:
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Leaving the control clears the hover highlight.
        /// </summary>
        void VärviMärkija_MouseLeave(object sender, EventArgs e)
        {
            this.m_nHiirPeal = -1;
            this.Värskenda();
        }

        /// <summary>
        /// Hit-tests in the same order as the click handlers (top button, Custom, then palette); a
        /// point in no cell clears the hover.
        /// </summary>
        void VärviMärkija_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.m_rAuto.Contains(e.Location))
            {
                this.m_nHiirPeal = 0;
                this.Värskenda();
                return;
            }

            if (this.m_rKohandatud.Contains(e.Location))
            {
                this.m_nHiirPeal = 17;
                this.Värskenda();
                return;
            }

            for (int i = 0; i < this.m_arrRuut.Length; i++)
            {
                if (this.m_arrRuut[i].Contains(e.Location))
                {
                    this.m_nHiirPeal = i + 1;
                    this.Värskenda();
                    return;
                }
            }
            
            this.m_nHiirPeal = -1;
            this.Värskenda();
        }

        /// <summary>
        /// Redraws at once instead of waiting for Paint: the full grid is drawn into m_bmGraafika,
        /// then copied to the control at (0,0) through a temporary Graphics that the using block
        /// disposes.
        /// </summary>
        private void Värskenda() 
{
            this.Joonista(this.m_gGraafika);
            using (Graphics g = this.CreateGraphics())
            {
                g.DrawImage(this.m_bmGraafika, new Point(0, 0));
            }
        }

        private void VärviMärkija_Paint(object sender, PaintEventArgs e)
        {
            // Paint itself draws straight onto e.Graphics without the buffer.
            this.Joonista(e.Graphics);
        }

        private void Joonista(Graphics g)
        {
            // The top caption depends on the constructor flag, None when true and Auto when false;
            // Color.Empty marks cells with no color fill.
            if (this.m_bTaustaMärkija == true)
            {
                this.JoonistaRuut(g, this.m_nValitud == 0, this.m_nHiirPeal == 0, this.m_rAuto, Color.Empty, "None");
            }
            else
            {
                this.JoonistaRuut(g, this.m_nValitud == 0, this.m_nHiirPeal == 0, this.m_rAuto, Color.Empty, "Auto");
            }

            for (int i = 0; i < this.m_arrRuut.Length; i++)
            {
                this.JoonistaRuut(g, this.m_nValitud == i + 1, this.m_nHiirPeal == i + 1, this.m_arrRuut[i], this.m_arrVÄRV[i], "");
            }

            this.JoonistaRuut(g, this.m_nValitud == 17, this.m_nHiirPeal == 17, this.m_rKohandatud, Color.Empty, "Custom");
        }

        /// <summary>
        /// Draws one cell: Color.Empty gets the window background and any other color a solid fill.
        /// For the border, hover (RaisedOuter) wins over selection (Raised), and any other cell is
        /// Sunken, so a hovered selected cell looks hovered. The caption is centered, and palette
        /// cells pass an empty one.
        /// </summary>
        private void JoonistaRuut(Graphics g, bool bValitud, bool bHiirPeal, Rectangle rRuut, Color clVärv, string strPealdis)
        {
            if (clVärv == Color.Empty)
            {
                g.FillRectangle(SystemBrushes.Window, rRuut);
            }
            else
            {
                using (SolidBrush bVärv = new SolidBrush(clVärv))
                    g.FillRectangle(bVärv, rRuut);
            }

            if (bHiirPeal == true)
            {
                ControlPaint.DrawBorder3D(g, rRuut, Border3DStyle.RaisedOuter);
            }
            else
            {
                if (bValitud == true)
                {   
                    ControlPaint.DrawBorder3D(g, rRuut, Border3DStyle.Raised);
                }
                else
                {
                    ControlPaint.DrawBorder3D(g, rRuut, Border3DStyle.Sunken);
                }
            }
            StringFormat fFormat = new StringFormat();
            fFormat.Alignment = StringAlignment.Center;
            fFormat.LineAlignment = StringAlignment.Center;
            g.DrawString(strPealdis, this.m_fTekst, SystemBrushes.WindowText, rRuut, fFormat);
            fFormat.Dispose();
        }

        /// <summary>
        /// Maps the selection index to a Win32 color int: 0 gives 0x0FFFFFFF, 17 the custom color,
        /// and 1-16 the palette entry at index - 1, while -1 leaves m_nVärv as it was. For example,
        /// index 6 is pure red, which ToWin32 turns into 0x000000FF.
        /// </summary>
        private void SätiVärv()
        {
            if (this.m_nValitud != -1)
            {
                if (this.m_nValitud == 0)
                {
                    this.m_nVärv = 0x0FFFFFFF;
                }
                else
                    if (this.m_nValitud == 17)
                    {
                        this.m_nVärv = ColorTranslator.ToWin32(this.m_clKohandatud);
                    }
                    else
                    {
                        this.m_nVärv = ColorTranslator.ToWin32(this.m_arrVÄRV[this.m_nValitud - 1]);
                    }
            }
        }
        /// <summary>
        /// Setting a color also selects its cell. A value whose R, G and B match a palette entry
        /// selects that entry, and any other value becomes the custom color and selects Custom.
        /// 0x0FFFFFFF selects the top button and resets the custom color to black. The control then
        /// redraws through Värskenda.
        /// </summary>
        public int Värv
        {
            set
            {
                this.m_nVärv = value;
                if (this.m_nVärv != 0x0FFFFFFF)
                {
                    this.m_clKohandatud = ColorTranslator.FromWin32(this.m_nVärv);
                    this.m_nValitud = 17;
                    for (int i = 0; i < this.m_arrVÄRV.Length; i++)
                    {
                        // Only R, G and B are compared, so alpha plays no part in the match.
                        if (this.m_arrVÄRV[i].R == this.m_clKohandatud.R && this.m_arrVÄRV[i].G == this.m_clKohandatud.G && this.m_arrVÄRV[i].B == this.m_clKohandatud.B)
                        {
                            this.m_nValitud = i + 1;
                        }
                    }
                }
                else
                {
                    this.m_clKohandatud = Color.FromArgb(0, 0, 0);
                    this.m_nValitud = 0;
                }
                this.Värskenda();
            }
            get 
            { 
                return this.m_nVärv; 
            }
        }
    }
}
