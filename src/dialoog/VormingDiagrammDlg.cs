/*
 * Edits a chart's title and size on two tab pages, showing and parsing sizes in the default unit.
 * The constructor fills the width and height boxes from cSuurus100 and the labels from
 * cOrginaalSuurus. While the lock box is checked, typing in one box recomputes the other from the
 * original proportions. OK, and leaving the Size page, parse both boxes with SätiMõõt, convert
 * them with TooMõõt(100) and reject a side below 4. The caller reads UusSuurus and UusPealkiri.
 */
using PDF_Builder.element;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDF_Builder.dialoog
{
    public class VormingDiagrammDlg : Form
    {
        /// <summary>
        /// Its width-to-height ratio drives the locked update. Otherwise it is only shown in the
        /// labels.
        /// </summary>
        private Size m_cOrginaalSuurus;
        private Size m_cSuurus100;
        private MÕÕT.MÕÕTÜHIK m_VaikeMõõtühik;
        /// <summary>
        /// Stays empty until OK or leaving the Size page stores parsed values.
        /// </summary>
        private Size m_cUusSuurus;
        private string m_strPealkiri;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl SakkCtrl;
        private System.Windows.Forms.TabPage SisuLeht;
        private System.Windows.Forms.TextBox PealkiriBoks;
        private System.Windows.Forms.Label Pealdis1;
        private System.Windows.Forms.TabPage SuurusLeht;
        private System.Windows.Forms.GroupBox Grupp2;
        private System.Windows.Forms.Label KõrgusPealdis;
        private System.Windows.Forms.Label Pealdis4;
        private System.Windows.Forms.Label LaiusPealdis;
        private System.Windows.Forms.Label Pealdis3;
        private System.Windows.Forms.GroupBox Grupp1;
        private System.Windows.Forms.CheckBox LukustaSuheRuut;
        private System.Windows.Forms.TextBox KõrgusBoks;
        private System.Windows.Forms.Label Pealdis2;
        private System.Windows.Forms.TextBox LaiusBoks;
        private System.Windows.Forms.Label Pealdis5;
        private System.Windows.Forms.Button OKNupp;
        private System.Windows.Forms.Button LoobuNupp;

        public VormingDiagrammDlg(string strPealkiri, Size cOrginaalSuurus, Size cSuurus100, MÕÕT.MÕÕTÜHIK VaikeMõõtühik)
        {
            InitializeComponent();

            m_strPealkiri = strPealkiri;
            this.PealkiriBoks.Text = strPealkiri;

            m_cOrginaalSuurus = cOrginaalSuurus;
            m_cSuurus100 = cSuurus100;
            m_VaikeMõõtühik = VaikeMõõtühik;

            MÕÕT mõõt;
            mõõt = new MÕÕT(); mõõt.m_nMõõt = m_cSuurus100.Width;
            LaiusBoks.Text = mõõt.TooMõõtühik(m_VaikeMõõtühik);
            mõõt = new MÕÕT(); mõõt.m_nMõõt = m_cSuurus100.Height;
            KõrgusBoks.Text = mõõt.TooMõõtühik(m_VaikeMõõtühik);

            MÕÕT mõõt2;
            mõõt2 = new MÕÕT(); mõõt2.m_nMõõt = m_cOrginaalSuurus.Width;
            LaiusPealdis.Text = mõõt2.TooMõõtühik(m_VaikeMõõtühik);
            mõõt2 = new MÕÕT(); mõõt2.m_nMõõt = m_cOrginaalSuurus.Height;
            KõrgusPealdis.Text = mõõt2.TooMõõtühik(m_VaikeMõõtühik);

            LukustaSuheRuut.Checked = true;
            m_cUusSuurus = new Size();
        }

        private void LaiusBoks_TextChanged(object sender, EventArgs e)
        {
            // Only the box being typed in reacts. Setting KõrgusBoks.Text below fires that box's
            // handler too, but it is not focused, so the boxes do not update each other in a loop.
            if (LaiusBoks.Focused && LukustaSuheRuut.Checked)
            {
                MÕÕT cMõõt = new MÕÕT();

                if (cMõõt.SätiMõõt(LaiusBoks.Text, m_VaikeMõõtühik))
                {
                    int nLaius = cMõõt.TooMõõt(100);
                    // The width's percentage of the original width is applied to the original
                    // height. With an original of 200 by 150 and a width of 299: 29900 / 200 gives
                    // 149.5, and 149.5 * 150 / 100 = 224.25, which becomes 224.
                    int nKõrgus = (int)((float)(100 * nLaius) / m_cOrginaalSuurus.Width * (float)m_cOrginaalSuurus.Height / (float)100);

                    MÕÕT cMõõt2 = new MÕÕT(); cMõõt2.m_nMõõt = nKõrgus;
                    KõrgusBoks.Text = cMõõt2.TooMõõtühik(m_VaikeMõõtühik);
                }
            }
        }

        private void KõrgusBoks_TextChanged(object sender, EventArgs e)
        {
            if (KõrgusBoks.Focused && LukustaSuheRuut.Checked)
            {
                MÕÕT cMõõt = new MÕÕT();

                if (cMõõt.SätiMõõt(KõrgusBoks.Text, m_VaikeMõõtühik))
                {
                    int nKõrgus = cMõõt.TooMõõt(100);
                    // Mirrors the width case: the height's percentage of the original height is
                    // applied to the original width.
                    int nLaius = (int)((float)(100 * nKõrgus) / m_cOrginaalSuurus.Height * (float)m_cOrginaalSuurus.Width / (float)100);

                    MÕÕT cMõõt2 = new MÕÕT(); cMõõt2.m_nMõõt = nLaius;
                    LaiusBoks.Text = cMõõt2.TooMõõtühik(m_VaikeMõõtühik);
                }
            }
        }

        private void OKNupp_Click(object sender, EventArgs e)
        {
            // Width is checked first. The first box that fails shows a message, takes focus and
            // keeps the dialog open.
            int nLaius = 0;
            int nKõrgus = 0;

            MÕÕT cMõõt = new MÕÕT();
            if (cMõõt.SätiMõõt(LaiusBoks.Text, m_VaikeMõõtühik))
            {
                nLaius = cMõõt.TooMõõt(100);
            }
            else
            {
                MessageBox.Show("Incorrect width!");
                LaiusBoks.Focus();
                return;
            }

            MÕÕT cMõõt2 = new MÕÕT();
            if (cMõõt2.SätiMõõt(KõrgusBoks.Text, m_VaikeMõõtühik))
            {
                nKõrgus = cMõõt2.TooMõõt(100);
            }
            else
            {
                MessageBox.Show("Incorrect height!");
                KõrgusBoks.Focus();
                return;
            }

            // The size is stored before the minimum check, so a too-small size still replaces
            // m_cUusSuurus.
            m_cUusSuurus = new Size(nLaius, nKõrgus);

            if (m_cUusSuurus.Width < 4 || m_cUusSuurus.Height < 4)
            {
                MessageBox.Show("Size too small!");
                return;
            }

            // The title is taken only here, so after Cancel, UusPealkiri still returns the
            // constructor's title.
            m_strPealkiri = PealkiriBoks.Text;
            DialogResult = DialogResult.OK;
        }

        private void SakkCtrl_Deselecting(object sender, TabControlCancelEventArgs e)
        {
            // Index 1 is the Size page. A failed field does not return early: its value stays 0,
            // so the minimum check also fails and shows a second message. Each failure cancels the
            // page change.
            if (e.TabPageIndex == 1)
            {
                int nLaius = 0;
                int nKõrgus = 0;

                MÕÕT cMõõt = new MÕÕT();
                if (cMõõt.SätiMõõt(LaiusBoks.Text, m_VaikeMõõtühik))
                {
                    nLaius = cMõõt.TooMõõt(100);
                }
                else
                {
                    MessageBox.Show("Incorrect width!");
                    LaiusBoks.Focus();
                    e.Cancel = true;
                }

                MÕÕT cMõõt2 = new MÕÕT();
                if (cMõõt2.SätiMõõt(KõrgusBoks.Text, m_VaikeMõõtühik))
                {
                    nKõrgus = cMõõt2.TooMõõt(100);
                }
                else
                {
                    MessageBox.Show("Incorrect height!");
                    KõrgusBoks.Focus();
                    e.Cancel = true;
                }

                m_cUusSuurus = new Size(nLaius, nKõrgus);
                if (m_cUusSuurus.Width < 4 || m_cUusSuurus.Height < 4)
                {
                    MessageBox.Show("Size too small!");
                    e.Cancel = true;
                }
            }
        }
        public Size UusSuurus => m_cUusSuurus;
        public string UusPealkiri => m_strPealkiri;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SakkCtrl = new System.Windows.Forms.TabControl();
            this.SisuLeht = new System.Windows.Forms.TabPage();
            this.PealkiriBoks = new System.Windows.Forms.TextBox();
            this.Pealdis1 = new System.Windows.Forms.Label();
            this.SuurusLeht = new System.Windows.Forms.TabPage();
            this.Grupp2 = new System.Windows.Forms.GroupBox();
            this.KõrgusPealdis = new System.Windows.Forms.Label();
            this.Pealdis4 = new System.Windows.Forms.Label();
            this.LaiusPealdis = new System.Windows.Forms.Label();
            this.Pealdis3 = new System.Windows.Forms.Label();
            this.Grupp1 = new System.Windows.Forms.GroupBox();
            this.LukustaSuheRuut = new System.Windows.Forms.CheckBox();
            this.KõrgusBoks = new System.Windows.Forms.TextBox();
            this.Pealdis2 = new System.Windows.Forms.Label();
            this.LaiusBoks = new System.Windows.Forms.TextBox();
            this.Pealdis5 = new System.Windows.Forms.Label();
            this.OKNupp = new System.Windows.Forms.Button();
            this.LoobuNupp = new System.Windows.Forms.Button();
            this.SakkCtrl.SuspendLayout();
            this.SisuLeht.SuspendLayout();
            this.SuurusLeht.SuspendLayout();
            this.Grupp2.SuspendLayout();
            this.Grupp1.SuspendLayout();
            this.SuspendLayout();
            // 
            // SakkCtrl
            // 
            this.SakkCtrl.Controls.Add(this.SisuLeht);
            this.SakkCtrl.Controls.Add(this.SuurusLeht);
            this.SakkCtrl.Location = new System.Drawing.Point(12, 12);
            this.SakkCtrl.Name = "SakkCtrl";
            this.SakkCtrl.SelectedIndex = 0;
            this.SakkCtrl.Size = new System.Drawing.Size(330, 236);
            this.SakkCtrl.TabIndex = 0;
            this.SakkCtrl.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.SakkCtrl_Deselecting);
            // 
            // SisuLeht
            // 
            this.SisuLeht.Controls.Add(this.PealkiriBoks);
            this.SisuLeht.Controls.Add(this.Pealdis1);
            this.SisuLeht.Location = new System.Drawing.Point(4, 25);
            this.SisuLeht.Name = "SisuLeht";
            this.SisuLeht.Padding = new System.Windows.Forms.Padding(3);
            this.SisuLeht.Size = new System.Drawing.Size(322, 207);
            this.SisuLeht.TabIndex = 0;
            this.SisuLeht.Text = "Content";
            this.SisuLeht.UseVisualStyleBackColor = true;
            // 
            // PealkiriBoks
            // 
            this.PealkiriBoks.Location = new System.Drawing.Point(52, 23);
            this.PealkiriBoks.Name = "PealkiriBoks";
            this.PealkiriBoks.Size = new System.Drawing.Size(240, 22);
            this.PealkiriBoks.TabIndex = 1;
            // 
            // Pealdis1
            // 
            this.Pealdis1.AutoSize = true;
            this.Pealdis1.Location = new System.Drawing.Point(6, 26);
            this.Pealdis1.Name = "Pealdis1";
            this.Pealdis1.Size = new System.Drawing.Size(36, 16);
            this.Pealdis1.TabIndex = 0;
            this.Pealdis1.Text = "Title:";
            // 
            // SuurusLeht
            // 
            this.SuurusLeht.Controls.Add(this.Grupp2);
            this.SuurusLeht.Controls.Add(this.Grupp1);
            this.SuurusLeht.Location = new System.Drawing.Point(4, 25);
            this.SuurusLeht.Name = "SuurusLeht";
            this.SuurusLeht.Padding = new System.Windows.Forms.Padding(3);
            this.SuurusLeht.Size = new System.Drawing.Size(322, 207);
            this.SuurusLeht.TabIndex = 1;
            this.SuurusLeht.Text = "Size";
            this.SuurusLeht.UseVisualStyleBackColor = true;
            // 
            // Grupp2
            // 
            this.Grupp2.Controls.Add(this.KõrgusPealdis);
            this.Grupp2.Controls.Add(this.Pealdis4);
            this.Grupp2.Controls.Add(this.LaiusPealdis);
            this.Grupp2.Controls.Add(this.Pealdis3);
            this.Grupp2.Location = new System.Drawing.Point(6, 130);
            this.Grupp2.Name = "Grupp2";
            this.Grupp2.Size = new System.Drawing.Size(310, 72);
            this.Grupp2.TabIndex = 1;
            this.Grupp2.TabStop = false;
            this.Grupp2.Text = "Original size";
            // 
            // KõrgusPealdis
            // 
            this.KõrgusPealdis.AutoSize = true;
            this.KõrgusPealdis.Location = new System.Drawing.Point(227, 31);
            this.KõrgusPealdis.Name = "KõrgusPealdis";
            this.KõrgusPealdis.Size = new System.Drawing.Size(47, 16);
            this.KõrgusPealdis.TabIndex = 3;
            this.KõrgusPealdis.Text = "XXXXX";
            // 
            // Pealdis4
            // 
            this.Pealdis4.AutoSize = true;
            this.Pealdis4.Location = new System.Drawing.Point(168, 31);
            this.Pealdis4.Name = "Pealdis4";
            this.Pealdis4.Size = new System.Drawing.Size(49, 16);
            this.Pealdis4.TabIndex = 2;
            this.Pealdis4.Text = "Height:";
            // 
            // LaiusPealdis
            // 
            this.LaiusPealdis.AutoSize = true;
            this.LaiusPealdis.Location = new System.Drawing.Point(52, 31);
            this.LaiusPealdis.Name = "LaiusPealdis";
            this.LaiusPealdis.Size = new System.Drawing.Size(47, 16);
            this.LaiusPealdis.TabIndex = 1;
            this.LaiusPealdis.Text = "XXXXX";
            // 
            // Pealdis3
            // 
            this.Pealdis3.AutoSize = true;
            this.Pealdis3.Location = new System.Drawing.Point(6, 31);
            this.Pealdis3.Name = "Pealdis3";
            this.Pealdis3.Size = new System.Drawing.Size(44, 16);
            this.Pealdis3.TabIndex = 0;
            this.Pealdis3.Text = "Width:";
            // 
            // Grupp1
            // 
            this.Grupp1.Controls.Add(this.LukustaSuheRuut);
            this.Grupp1.Controls.Add(this.KõrgusBoks);
            this.Grupp1.Controls.Add(this.Pealdis2);
            this.Grupp1.Controls.Add(this.LaiusBoks);
            this.Grupp1.Controls.Add(this.Pealdis5);
            this.Grupp1.Location = new System.Drawing.Point(6, 6);
            this.Grupp1.Name = "Grupp1";
            this.Grupp1.Size = new System.Drawing.Size(310, 104);
            this.Grupp1.TabIndex = 0;
            this.Grupp1.TabStop = false;
            this.Grupp1.Text = "Chart size";
            // 
            // LukustaSuheRuut
            // 
            this.LukustaSuheRuut.AutoSize = true;
            this.LukustaSuheRuut.Location = new System.Drawing.Point(20, 69);
            this.LukustaSuheRuut.Name = "LukustaSuheRuut";
            this.LukustaSuheRuut.Size = new System.Drawing.Size(148, 20);
            this.LukustaSuheRuut.TabIndex = 4;
            this.LukustaSuheRuut.Text = "Lock the relationship";
            this.LukustaSuheRuut.UseVisualStyleBackColor = true;
            // 
            // KõrgusBoks
            // 
            this.KõrgusBoks.Location = new System.Drawing.Point(227, 26);
            this.KõrgusBoks.Name = "KõrgusBoks";
            this.KõrgusBoks.Size = new System.Drawing.Size(70, 22);
            this.KõrgusBoks.TabIndex = 3;
            this.KõrgusBoks.TextChanged += new System.EventHandler(this.KõrgusBoks_TextChanged);
            // 
            // Pealdis2
            // 
            this.Pealdis2.AutoSize = true;
            this.Pealdis2.Location = new System.Drawing.Point(168, 29);
            this.Pealdis2.Name = "Pealdis2";
            this.Pealdis2.Size = new System.Drawing.Size(49, 16);
            this.Pealdis2.TabIndex = 2;
            this.Pealdis2.Text = "Height:";
            // 
            // LaiusBoks
            // 
            this.LaiusBoks.Location = new System.Drawing.Point(55, 26);
            this.LaiusBoks.Name = "LaiusBoks";
            this.LaiusBoks.Size = new System.Drawing.Size(70, 22);
            this.LaiusBoks.TabIndex = 1;
            this.LaiusBoks.TextChanged += new System.EventHandler(this.LaiusBoks_TextChanged);
            // 
            // Pealdis5
            // 
            this.Pealdis5.AutoSize = true;
            this.Pealdis5.Location = new System.Drawing.Point(6, 29);
            this.Pealdis5.Name = "Pealdis5";
            this.Pealdis5.Size = new System.Drawing.Size(44, 16);
            this.Pealdis5.TabIndex = 0;
            this.Pealdis5.Text = "Width:";
            // 
            // OKNupp
            // 
            this.OKNupp.Location = new System.Drawing.Point(186, 276);
            this.OKNupp.Name = "OKNupp";
            this.OKNupp.Size = new System.Drawing.Size(75, 23);
            this.OKNupp.TabIndex = 1;
            this.OKNupp.Text = "OK";
            this.OKNupp.UseVisualStyleBackColor = true;
            this.OKNupp.Click += new System.EventHandler(this.OKNupp_Click);
            // 
            // LoobuNupp
            // 
            this.LoobuNupp.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.LoobuNupp.Location = new System.Drawing.Point(267, 276);
            this.LoobuNupp.Name = "LoobuNupp";
            this.LoobuNupp.Size = new System.Drawing.Size(75, 23);
            this.LoobuNupp.TabIndex = 2;
            this.LoobuNupp.Text = "Cancel";
            this.LoobuNupp.UseVisualStyleBackColor = true;
            // 
            // VormingDiagrammDlg
            // 
            this.AcceptButton = this.OKNupp;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.LoobuNupp;
            this.ClientSize = new System.Drawing.Size(354, 311);
            this.Controls.Add(this.LoobuNupp);
            this.Controls.Add(this.OKNupp);
            this.Controls.Add(this.SakkCtrl);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VormingDiagrammDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Diagram";
            this.SakkCtrl.ResumeLayout(false);
            this.SisuLeht.ResumeLayout(false);
            this.SisuLeht.PerformLayout();
            this.SuurusLeht.ResumeLayout(false);
            this.Grupp2.ResumeLayout(false);
            this.Grupp2.PerformLayout();
            this.Grupp1.ResumeLayout(false);
            this.Grupp1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
