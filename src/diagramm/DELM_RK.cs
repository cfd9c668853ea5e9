using System.Drawing;

namespace PDF_Builder.diagramm
{
    public class DELMÄRK : DELEMENT
    {

        public char m_sMärk;

        public void ArvutaSuurus(int nSuum)
        {


            System.Drawing.StringFormat format = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
            format.FormatFlags = System.Drawing.StringFormatFlags.MeasureTrailingSpaces;
            System.Drawing.Bitmap bitmaP = new System.Drawing.Bitmap(1, 1);
            System.Drawing.Graphics graphiC = System.Drawing.Graphics.FromImage(bitmaP);
            Font font = TooKiri(nSuum);
            System.Drawing.SizeF size = graphiC.MeasureString(m_sMärk.ToString(), font, 0, format);
            m_cSuurus = new Size((int)size.Width, (int)size.Height);
            m_nTõus = (int)(RaamAken.TooTõus(graphiC,font));
            font.Dispose();
            graphiC.Dispose();
            bitmaP.Dispose();
            
        }

        public void Joonista(Graphics g, Point ptNihe, DRIDA rida,bool bValitud, Font font)
        {
            System.Drawing.StringFormat format = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
            format.FormatFlags = System.Drawing.StringFormatFlags.MeasureTrailingSpaces;


            Point ptSuunatud = new Point(m_ptPositsioon.X + ptNihe.X, m_ptPositsioon.Y + ptNihe.Y);

            ptSuunatud.Y += rida.m_nTõus - m_nTõus;
            Color color = Color.Empty;

            //Joonistame
            if (bValitud == true)
            {
                Point ptKesendatud = new Point(m_ptPositsioon.X + ptNihe.X, m_ptPositsioon.Y + ptNihe.Y);
                g.FillRectangle(SystemBrushes.Highlight, new Rectangle(ptKesendatud.X, ptKesendatud.Y, m_cSuurus.Width, rida.m_nKõrgus));
                color = SystemColors.HighlightText;
            }
            else {

                    color = TooKirjavärv();
                

            }

          using (SolidBrush bKiri = new System.Drawing.SolidBrush(color))
              g.DrawString(m_sMärk.ToString() ,font ,bKiri,ptSuunatud, format);




        }



    }

}
