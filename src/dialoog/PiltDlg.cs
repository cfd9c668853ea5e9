/*
 * Lets the user set a picture's width and height as text in a default unit, with the original size
 * shown beside them for reference. The editable boxes start from the 100% size. While the lock box
 * is ticked, typing in one box recomputes the other from the original proportions. OK parses both
 * boxes, rejects unreadable text or sides under 4, and only then closes with OK, after which the
 * caller reads UusSuurus.
 */
using PDF_Builder.element;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PDF_Builder.dialoog
{
    public class PiltDlg : Form
    {
        #region Vormirakendused ja -meetodid
        /// <summary>
        /// The editable boxes start from cSuurus100 and the labels from cOrginaalSuurus, each
        /// turned into text by TooMõõtühik in the given unit.
        /// </summary>
        public PiltDlg(Size cOrginaalSuurus, Size cSuurus100, 
                                            MÕÕT.MÕÕTÜHIK VaikeMõõtühik)
        {
            InitializeComponent();

            m_cOrginaalSuurus = cOrginaalSuurus;
            m_cSuurus100 = cSuurus100;

            m_VaikeMõõtühik = VaikeMõõtühik;

            //Pildi laius
            MÕÕT mLai = new MÕÕT();
            mLai.m_nMõõt = m_cSuurus100.Width;
            LaiusBoks.Text = mLai.TooMõõtühik(m_VaikeMõõtühik);

            //Pildi kõrgus
            MÕÕT mKõrg = new MÕÕT();
            mKõrg.m_nMõõt = m_cSuurus100.Height;
            KõrgusBoks.Text = mKõrg.TooMõõtühik(m_VaikeMõõtühik);

            //Orginaalsuurus
            //Laius
            MÕÕT mOrigLai = new MÕÕT();
            mOrigLai.m_nMõõt = m_cOrginaalSuurus.Width;
            LaiusPealdis.Text = mOrigLai.TooMõõtühik(m_VaikeMõõtühik);

            //Kõrgus
            MÕÕT mOrigKõrg = new MÕÕT();
            mOrigKõrg.m_nMõõt = m_cOrginaalSuurus.Height;
            KõrgusPealdis.Text = mOrigKõrg.TooMõõtühik(m_VaikeMõõtühik);

            LukustaSuheRuut.Checked = true;

            // UusSuurus stays (0,0) unless OK gets as far as parsing both boxes.
            m_cUusSuurus = new Size();
        }

        //Juhuks kui dialoogi suhtes tehakse muudatusi
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Sündmused
        //Sündmus, mis tekib laiuse lahtrisse tekstitükki lisada
        private void LaiusBoks_TextChanged(object sender, EventArgs e)
        {
            // Only the user's typing triggers the update. When this handler writes KõrgusBoks,
            // that box is not focused, so its own handler does nothing and the two handlers cannot
            // loop.
            if (LaiusBoks.Focused == true && LukustaSuheRuut.Checked)
            {
                MÕÕT mLai = new MÕÕT();
                if (mLai.SätiMõõt(LaiusBoks.Text, m_VaikeMõõtühik))
                {
                    // The width's percent of the original width scales the original height.
                    // Example: original 300×200 and width 150 give 50 percent, then a height of
                    // 100.
                    int nLai  = mLai.TooMõõt(100);
                    //Lähtudes laiusest leitakse õige kõrgus
                    int nKõrg = (int)((float)(100 * nLai) / m_cOrginaalSuurus.Width
                                    * (float)m_cOrginaalSuurus.Height / 100f);
                    MÕÕT mKõrg = new MÕÕT();
                    mKõrg.m_nMõõt = nKõrg;
                    KõrgusBoks.Text = mKõrg.TooMõõtühik(m_VaikeMõõtühik);
                }
            }
        }

        //Sündmus, mis tekib kõrguse lahtrisse tekstitükki lisada
        private void KõrgusBoks_TextChanged(object sender, EventArgs e)
        {
            if (KõrgusBoks.Focused == true && LukustaSuheRuut.Checked)
            {
                MÕÕT mKõrg = new MÕÕT();
                if (mKõrg.SätiMõõt(KõrgusBoks.Text, m_VaikeMõõtühik))
                {
                    // This works like the width handler with the roles swapped: original 300×200
                    // and height 150 give 75 percent and a width of 225.
                    int nKõrg = mKõrg.TooMõõt(100);
                    //Lähtudes kõrgusest leitakse õige laius
                    int nLai  = (int)((float)(100 * nKõrg) / m_cOrginaalSuurus.Height
                                    * (float)m_cOrginaalSuurus.Width / 100f);

                    MÕÕT mLai = new MÕÕT();
                    mLai.m_nMõõt = nLai;
                    LaiusBoks.Text = mLai.TooMõõtühik(m_VaikeMõõtühik);
                }
            }
        }

        //OKNupu vajutamine loeb dialoogis antud pildisuuruse.
        //Tulemuse asetatakse uue suuruse muutujasse.
        private void OKNupp_Click(object sender, EventArgs e)
        {
            // If SätiMõõt rejects a box, a message shows, focus moves to that box and the handler
            // returns without setting DialogResult, so the dialog stays open.
            int nLai = 0;
            int nKõrg = 0;

            //Loeme laiuse
            MÕÕT mLai = new MÕÕT();
            if (mLai.SätiMõõt(LaiusBoks.Text, m_VaikeMõõtühik))
                nLai = mLai.TooMõõt(100);
            else
            {
                MessageBox.Show("Incorrect width!");
                LaiusBoks.Focus();
                return;
            }

            //Loeme kõrguse
            MÕÕT mKõrg = new MÕÕT();
            if (mKõrg.SätiMõõt(KõrgusBoks.Text, m_VaikeMõõtühik))
                nKõrg = mKõrg.TooMõõt(100);
            else
            {
                MessageBox.Show("Incorrect height!");
                KõrgusBoks.Focus();
                return;
            }

            m_cUusSuurus = new Size(nLai, nKõrg);

            // Either side under 4, in TooMõõt(100) values, is refused, but the rejected size is
            // still left in m_cUusSuurus.
            if (m_cUusSuurus.Width < 4 || m_cUusSuurus.Height < 4)
            {
                MessageBox.Show("Size too small!");
                return;
            }

            // Closing with OK happens only after both boxes parsed and both sides are at least 4.
            DialogResult = DialogResult.OK;
        }
        #endregion

        #region Muutujad
        /// <summary>
        /// Read by the caller after ShowDialog returns OK.
        /// </summary>
        public Size UusSuurus
        {
            get
            {
                return m_cUusSuurus;
            }
        }
        #endregion

        #region Administratiivne lõik. Ekraani seadistus jms asjad
        private void InitializeComponent()
        {
            this.Grupp1 = new GroupBox();
            this.LukustaSuheRuut = new CheckBox();
            this.KõrgusBoks = new TextBox();
            this.Pealdis2 = new Label();
            this.LaiusBoks = new TextBox();
            this.Pealdis1 = new Label();
            this.Grupp2 = new GroupBox();
            this.KõrgusPealdis = new Label();
            this.Pealdis4 = new Label();
            this.LaiusPealdis = new Label();
            this.Pealdis3 = new Label();
            this.OKNupp = new Button();
            this.LoobuNupp = new Button();
            this.Grupp1.SuspendLayout();
            this.Grupp2.SuspendLayout();
            this.SuspendLayout();
            // 
            // Grupp1
            // 
            this.Grupp1.Controls.Add(this.LukustaSuheRuut);
            this.Grupp1.Controls.Add(this.KõrgusBoks);
            this.Grupp1.Controls.Add(this.Pealdis2);
            this.Grupp1.Controls.Add(this.LaiusBoks);
            this.Grupp1.Controls.Add(this.Pealdis1);
            this.Grupp1.Location = new Point(12, 12);
            this.Grupp1.Name = "Grupp1";
            this.Grupp1.Size = new Size(310, 104);
            this.Grupp1.TabIndex = 0;
            this.Grupp1.TabStop = false;
            this.Grupp1.Text = "Picture size";
            // 
            // LukustaSuheRuut
            // 
            this.LukustaSuheRuut.AutoSize = true;
            this.LukustaSuheRuut.Location = new Point(20, 69);
            this.LukustaSuheRuut.Name = "LukustaSuheRuut";
            this.LukustaSuheRuut.Size = new Size(148, 20);
            this.LukustaSuheRuut.TabIndex = 4;
            this.LukustaSuheRuut.Text = "Lock the relationship";
            this.LukustaSuheRuut.UseVisualStyleBackColor = true;
            // 
            // KõrgusBoks
            // 
            this.KõrgusBoks.Location = new Point(227, 26);
            this.KõrgusBoks.Name = "KõrgusBoks";
            this.KõrgusBoks.Size = new Size(70, 22);
            this.KõrgusBoks.TabIndex = 3;
            this.KõrgusBoks.TextChanged += new EventHandler(this.KõrgusBoks_TextChanged);
            // 
            // Pealdis2
            // 
            this.Pealdis2.AutoSize = true;
            this.Pealdis2.Location = new Point(168, 29);
            this.Pealdis2.Name = "Pealdis2";
            this.Pealdis2.Size = new Size(49, 16);
            this.Pealdis2.TabIndex = 2;
            this.Pealdis2.Text = "Height:";
            // 
            // LaiusBoks
            // 
            this.LaiusBoks.Location = new Point(55, 26);
            this.LaiusBoks.Name = "LaiusBoks";
            this.LaiusBoks.Size = new Size(70, 22);
            this.LaiusBoks.TabIndex = 1;
            this.LaiusBoks.TextChanged += new EventHandler(this.LaiusBoks_TextChanged);
            // 
            // Pealdis1
            // 
            this.Pealdis1.AutoSize = true;
            this.Pealdis1.Location = new Point(6, 29);
            this.Pealdis1.Name = "Pealdis1";
            this.Pealdis1.Size = new Size(44, 16);
            this.Pealdis1.TabIndex = 0;
            this.Pealdis1.Text = "Width:";
            // 
            // Grupp2
            // 
            this.Grupp2.Controls.Add(this.KõrgusPealdis);
            this.Grupp2.Controls.Add(this.Pealdis4);
            this.Grupp2.Controls.Add(this.LaiusPealdis);
            this.Grupp2.Controls.Add(this.Pealdis3);
            this.Grupp2.Location = new Point(12, 136);
            this.Grupp2.Name = "Grupp2";
            this.Grupp2.Size = new Size(310, 72);
            this.Grupp2.TabIndex = 1;
            this.Grupp2.TabStop = false;
            this.Grupp2.Text = "Original size";
            // 
            // KõrgusPealdis
            // 
            this.KõrgusPealdis.AutoSize = true;
            this.KõrgusPealdis.Location = new Point(227, 31);
            this.KõrgusPealdis.Name = "KõrgusPealdis";
            this.KõrgusPealdis.Size = new Size(47, 16);
            this.KõrgusPealdis.TabIndex = 3;
            this.KõrgusPealdis.Text = "XXXXX";
            // 
            // Pealdis4
            // 
            this.Pealdis4.AutoSize = true;
            this.Pealdis4.Location = new Point(168, 31);
            this.Pealdis4.Name = "Pealdis4";
            this.Pealdis4.Size = new Size(49, 16);
            this.Pealdis4.TabIndex = 2;
            this.Pealdis4.Text = "Height:";
            // 
            // LaiusPealdis
            // 
            this.LaiusPealdis.AutoSize = true;
            this.LaiusPealdis.Location = new Point(52, 31);
            this.LaiusPealdis.Name = "LaiusPealdis";
            this.LaiusPealdis.Size = new Size(47, 16);
            this.LaiusPealdis.TabIndex = 1;
            this.LaiusPealdis.Text = "XXXXX";
            // 
            // Pealdis3
            // 
            this.Pealdis3.AutoSize = true;
            this.Pealdis3.Location = new Point(6, 31);
            this.Pealdis3.Name = "Pealdis3";
            this.Pealdis3.Size = new Size(44, 16);
            this.Pealdis3.TabIndex = 0;
            this.Pealdis3.Text = "Width:";
            // 
            // OKNupp
            // 
            this.OKNupp.Location = new Point(168, 222);
            this.OKNupp.Name = "OKNupp";
            this.OKNupp.Size = new Size(75, 23);
            this.OKNupp.TabIndex = 2;
            this.OKNupp.Text = "OK";
            this.OKNupp.UseVisualStyleBackColor = true;
            this.OKNupp.Click += new EventHandler(this.OKNupp_Click);
            // 
            // LoobuNupp
            // 
            this.LoobuNupp.DialogResult = DialogResult.Cancel;
            this.LoobuNupp.Location = new Point(249, 222);
            this.LoobuNupp.Name = "LoobuNupp";
            this.LoobuNupp.Size = new Size(75, 23);
            this.LoobuNupp.TabIndex = 3;
            this.LoobuNupp.Text = "Cancel";
            this.LoobuNupp.UseVisualStyleBackColor = true;
            // 
            // PiltDlg
            // 
            this.AcceptButton = this.OKNupp;
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.LoobuNupp;
            this.ClientSize = new Size(336, 257);
            this.Controls.Add(this.LoobuNupp);
            this.Controls.Add(this.OKNupp);
            this.Controls.Add(this.Grupp2);
            this.Controls.Add(this.Grupp1);
            this.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(186)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PiltDlg";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Picture";
            this.Grupp1.ResumeLayout(false);
            this.Grupp1.PerformLayout();
            this.Grupp2.ResumeLayout(false);
            this.Grupp2.PerformLayout();
            this.ResumeLayout(false);
        }

        //Private member variables
        private Size m_cOrginaalSuurus;
        private Size m_cSuurus100; //Suurus, kood oleks 100% mõõdus
        private MÕÕT.MÕÕTÜHIK m_VaikeMõõtühik;
        private Size m_cUusSuurus;
        private IContainer components = null;

        private GroupBox Grupp1;
        private CheckBox LukustaSuheRuut;
        private TextBox KõrgusBoks;
        private Label Pealdis2;
        private TextBox LaiusBoks;
        private Label Pealdis1;
        private GroupBox Grupp2;
        private Label KõrgusPealdis;
        private Label Pealdis4;
        private Label LaiusPealdis;
        private Label Pealdis3;
        private Button OKNupp;
        private Button LoobuNupp;
        #endregion
    }
}
