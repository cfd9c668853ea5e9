/*
 * Combo-box-like color selector that paints the current Win32 color value as a swatch beside a
 * drop button. A click, Space, Return, Up or Down opens a VärviMärkija in a ToolStripDropDown
 * beneath it. The picker reports a choice through VärvKlikkidaSündmus, which is stored via Värv
 * and then forwarded to MuutusVärv listeners. The value 0x0FFFFFFF is drawn as the word Auto
 * instead of a swatch.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace PDF_Builder.juhtija
{
    public class VärvLiitboks : Control
    {   
        private int m_nVärv;
        private Font m_fTekst;

        public event MuutusVärvSündmus MuutusVärv;

        public VärvLiitboks()
{
            // Fixed 24-pixel height; Joonista draws the drop button as a square as tall as the
            // client area.
            this.Height = 24;
            this.m_fTekst = new Font("Arial",10);

            this.Paint += VärvLiitboks_Paint;
            this.MouseDown += VärvLiitboks_MouseDown;
            this.KeyDown += VärvLiitboks_KeyDown;
            this.GotFocus += VärvLiitboks_GotFocus;
            this.LostFocus += VärvLiitboks_LostFocus;
        }

        /// <summary>
        /// Focus changes only trigger a repaint; Joonista checks Focused to decide whether to draw
        /// the focus rectangle.
        /// </summary>
        void VärvLiitboks_LostFocus(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        void VärvLiitboks_GotFocus(object sender, EventArgs e)
        {
            this.Invalidate();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            // Shift is masked off so Shift+Up and Shift+Down are also claimed as input keys and
            // reach KeyDown rather than being handled as dialog keys.
            keyData &= (~Keys.Shift);
            if ((keyData == Keys.Up) || (keyData == Keys.Down))
            {
                return true;
            }
            return base.IsInputKey(keyData);
        }

        void VärvLiitboks_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Space:
                case Keys.Return:
                case Keys.Up:
                case Keys.Down:
                    this.KuvaMärkija();
                    break;
            }
        }

        void VärvLiitboks_MouseDown(object sender, MouseEventArgs e)
        {
            this.KuvaMärkija();
        }

        private void KuvaMärkija()
        {
            // A new picker is built each time the list opens; false selects the Auto caption
            // rather than None, and the current value is passed in so the matching cell starts out
            // selected.
            VärviMärkija clsMärkija = new VärviMärkija(false);
            clsMärkija.Värv = this.m_nVärv;
            ToolStripDropDown clsRippmenüü = new ToolStripDropDown();
            // Zero margins and padding on both the drop-down and the host make the popup match the
            // picker's own size.
            clsRippmenüü.Margin = Padding.Empty;
            clsRippmenüü.Padding = Padding.Empty;

            ToolStripControlHost clsHost = new ToolStripControlHost(clsMärkija);
            clsHost.Margin = Padding.Empty;
            clsHost.Padding = Padding.Empty;
            clsRippmenüü.Items.Add(clsHost);

            // Shown at the box's lower-left corner, with focus moved to the picker so its arrow,
            // Enter and Space keys work at once.
            clsRippmenüü.Show(this, new Point(0, this.Height));
            clsMärkija.Focus();

            clsMärkija.VärvKlikkidaSündmus += Märkija_VärvKlikkidaSündmus;
        }

        void Märkija_VärvKlikkidaSündmus(int nVärv)
        {
            // Stores the choice through the property, which repaints, then passes the same int on
            // to MuutusVärv subscribers.
            this.Värv = nVärv;
            if (this.MuutusVärv != null)
            {
                this.MuutusVärv(nVärv);
            }
        }

        public int Värv
        {
            set 
            { 
                this.m_nVärv = value; 
                this.Invalidate(); 
            }
            get 
            { 
                return this.m_nVärv; 
            }
        }
        
        private void VärvLiitboks_Paint(object sender, PaintEventArgs e)
        {
            this.Joonista(e.Graphics);
        }

        private void Joonista(Graphics g)
        {
            Size clsSuurus = this.ClientSize;

            ControlPaint.DrawBorder(g, this.ClientRectangle, Color.FromArgb(192, 192, 192), ButtonBorderStyle.Solid);

            int nKõrgus = clsSuurus.Height;
            int nLaius = clsSuurus.Width;
            // The client area is split into a color area on the left and a square button on the
            // right; a 100x24 client gives rVärv = (1,1,76,22) and rNupp = (77,1,22,22).
            Rectangle rVärv = new Rectangle(1, 1, nLaius - nKõrgus, nKõrgus - 2);
            Rectangle rNupp = new Rectangle(nLaius - nKõrgus + 1, 1, nKõrgus - 2, nKõrgus - 2);

            ControlPaint.DrawComboButton(g, rNupp, ButtonState.Normal);

            g.FillRectangle(new SolidBrush(Color.FromArgb(255, 255, 255)), rVärv);

            if (this.m_nVärv == 0x0FFFFFFF)
            {
                StringFormat fFormat = new StringFormat();
                fFormat.Alignment = StringAlignment.Center;
                fFormat.LineAlignment = StringAlignment.Center;
                g.DrawString("Auto", this.m_fTekst, SystemBrushes.WindowText, rVärv, fFormat);
            }
            else
            {
                // Other values are read as Win32 0x00BBGGRR colors and filled 2 pixels inside the
                // white area, leaving a white frame around the swatch.
                Color clsVärv = ColorTranslator.FromWin32(this.m_nVärv);
                g.FillRectangle(new SolidBrush(clsVärv), new Rectangle(rVärv.Left + 2, rVärv.Top + 2, rVärv.Width - 4, rVärv.Height - 4));
            }

            if (this.Focused == true)
            {
                Rectangle rFocus = rVärv;
                rFocus.Inflate(-1, -1);
                ControlPaint.DrawFocusRectangle(g, rFocus);
            }
        }
    }

}
