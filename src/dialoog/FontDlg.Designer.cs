using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PDF_Builder.element;
using PDF_Builder.juhtija;

namespace PDF_Builder.dialoog
{
    //
    // Kirjastiil: f. Kirjatyyli
    //
    public class FontDlg : Form
    {
        private KIRI m_KIRI;                // Kirja mida muudame
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label Pealdis1;
        private System.Windows.Forms.ComboBox KirjatüüpLiitboks;
        private System.Windows.Forms.Label Pealdis2;
        private System.Windows.Forms.ComboBox KirjalaadLiitboks;
        private System.Windows.Forms.Label Pealdis3;
        private System.Windows.Forms.ComboBox SuurusLiitboks;
        private System.Windows.Forms.Label Pealdis4;
        private PDF_Builder.juhtija.VärvLiitboks KirjavärvLiitboks;
        private System.Windows.Forms.GroupBox Grupp1;
        private System.Windows.Forms.CheckBox AlaindeksRuut;
        private System.Windows.Forms.CheckBox ÜlaindeksRuut;
        private System.Windows.Forms.CheckBox LäbiKriipsutamaRuut;
        private System.Windows.Forms.CheckBox AllaKriipsutamaRuut;
        private System.Windows.Forms.GroupBox Grupp2;
        private PDF_Builder.juhtija.FondiEelvaade BoksEelvaade;
        private System.Windows.Forms.Button OKNupp;
        private System.Windows.Forms.Button LoobuNupp;

        public FontDlg(KIRI kiri)
        {
            InitializeComponent();
            m_KIRI = (KIRI)kiri.Clone();

            // Fondid, ainult Windowsi fondid
            foreach (System.Drawing.FontFamily ft in System.Drawing.FontFamily.Families)
                KirjatüüpLiitboks.Items.Add(ft.Name);
            KirjatüüpLiitboks.Text = m_KIRI.m_strKirjatüüp;

            // Font style
            if (m_KIRI.m_bPaks == true && m_KIRI.m_bKaldkiri == true)
                KirjalaadLiitboks.SelectedIndex = 3;
            else if (m_KIRI.m_bPaks == false && m_KIRI.m_bKaldkiri == true)
                KirjalaadLiitboks.SelectedIndex = 2;
            else if (m_KIRI.m_bPaks == true && m_KIRI.m_bKaldkiri == false)
                KirjalaadLiitboks.SelectedIndex = 1;
            else if (m_KIRI.m_bPaks == false && m_KIRI.m_bKaldkiri == false)
                KirjalaadLiitboks.SelectedIndex = 0;

            // Font size
            SuurusLiitboks.Text = ((int)m_KIRI.m_fKirjasuurus).ToString();

            // Muud omadused
            AllaKriipsutamaRuut.Checked = m_KIRI.m_bAllaJoonitud;
            LäbiKriipsutamaRuut.Checked = m_KIRI.m_bLäbiJoonitud;
            ÜlaindeksRuut.Checked = m_KIRI.m_bÜlaindeks;
            AlaindeksRuut.Checked = m_KIRI.m_bAlaindeks;

            // Värv
            KirjavärvLiitboks.Värv = m_KIRI.m_nKirjavärv;

            EelvaadeMuutus();
        }

        public KIRI UusKiri
        {
            get
            {
                return m_KIRI;
            }
        }

        //-----------------------------------------------------

        private void AllaKriipsutamaRuut_CheckedChanged(object sender, System.EventArgs e)
        {
            m_KIRI.m_bAllaJoonitud = AllaKriipsutamaRuut.Checked;
            EelvaadeMuutus();
        }
        private void LäbiKriipsutamaRuut_CheckedChanged(object sender, System.EventArgs e)
        {
            m_KIRI.m_bLäbiJoonitud = LäbiKriipsutamaRuut.Checked;
            EelvaadeMuutus();
        }
        private void ÜlaindeksRuut_CheckedChanged(object sender, System.EventArgs e)
        {
            m_KIRI.m_bÜlaindeks = ÜlaindeksRuut.Checked;
            if (m_KIRI.m_bÜlaindeks == true)
            {
                m_KIRI.m_bAlaindeks = false;
                AlaindeksRuut.Checked = false;
            }
            EelvaadeMuutus();
        }
        private void AlaindeksRuut_CheckedChanged(object sender, System.EventArgs e)
        {
            m_KIRI.m_bAlaindeks = AlaindeksRuut.Checked;
            if (m_KIRI.m_bAlaindeks == true)
            {
                m_KIRI.m_bÜlaindeks = false;
                ÜlaindeksRuut.Checked = false;
            }
            EelvaadeMuutus();
        }

        //-----------------------------------------------------

        private void EelvaadeMuutus()
        {
            BoksEelvaade.UusKiri = m_KIRI;
        }

        //-----------------------------------------------------

        private void KirjatüüpLiitboks_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // See on siin, et me exept ühe Tab vajutuse, ei teeks muutust ilma mõjuta
            if (KirjatüüpLiitboks.Focused == true)
            {
                string strTüüp = KirjatüüpLiitboks.SelectedItem.ToString();
                m_KIRI.m_strKirjatüüp = strTüüp;
                EelvaadeMuutus();
            }
        }


        private void KirjatüüpLiitboks_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                string strTüüp = KirjatüüpLiitboks.Text;
                m_KIRI.m_strKirjatüüp = strTüüp;
                EelvaadeMuutus();
                e.SuppressKeyPress = true;
            }
        }


        private void KirjalaadLiitboks_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // See on siin, et me exept ühe Tab vajutuse, ei teeks muutust ilma mõjuta
            if (KirjalaadLiitboks.Focused == true)
            {
                string strKirjalaad = KirjalaadLiitboks.SelectedItem.ToString();
                if (strKirjalaad.Equals("Regular", StringComparison.OrdinalIgnoreCase) == true)
                {
                    m_KIRI.m_bPaks = false;
                    m_KIRI.m_bKaldkiri = false;
                }
                else if (strKirjalaad.Equals("Bold", StringComparison.OrdinalIgnoreCase) == true)
                {
                    m_KIRI.m_bPaks = true;
                    m_KIRI.m_bKaldkiri = false;
                }
                else if (strKirjalaad.Equals("Italic", StringComparison.OrdinalIgnoreCase) == true)
                {
                    m_KIRI.m_bPaks = false;
                    m_KIRI.m_bKaldkiri = true;
                }
                else if (strKirjalaad.Equals("Bold italic", StringComparison.OrdinalIgnoreCase) == true)
                {
                    m_KIRI.m_bPaks = true;
                    m_KIRI.m_bKaldkiri = true;
                }

                EelvaadeMuutus();
            }
        }

        private void KirjalaadLiitboks_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                string strKirjalaad = KirjalaadLiitboks.Text;
                if (strKirjalaad.Equals("Regular", StringComparison.OrdinalIgnoreCase) == true)
                {
                    m_KIRI.m_bPaks = false;
                    m_KIRI.m_bKaldkiri = false;
                }
                else if (strKirjalaad.Equals("Bold", StringComparison.OrdinalIgnoreCase) == true)
                {
                    m_KIRI.m_bPaks = true;
                    m_KIRI.m_bKaldkiri = false;
                }
                else if (strKirjalaad.Equals("Italic", StringComparison.OrdinalIgnoreCase) == true)
                {
                    m_KIRI.m_bPaks = false;
                    m_KIRI.m_bKaldkiri = true;
                }
                else if (strKirjalaad.Equals("Bold italic", StringComparison.OrdinalIgnoreCase) == true)
                {
                    m_KIRI.m_bPaks = true;
                    m_KIRI.m_bKaldkiri = true;
                }

                EelvaadeMuutus();
                e.SuppressKeyPress = true;
            }
        }


        private void SuurusLiitboks_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // See on siin, et me exept ühe Tab vajutuse, ei teeks muutust ilma mõjuta
            if (SuurusLiitboks.Focused == true)
            {
                string strSuurus = SuurusLiitboks.SelectedItem.ToString();

                // Paikneb, 1-1200
                try
                {
                    int nSuurus = int.Parse(strSuurus);
                    if (nSuurus >= 1 && nSuurus <= 1200)
                    {
                        m_KIRI.m_fKirjasuurus = nSuurus;
                    }
                }
                catch
                {
                }
                EelvaadeMuutus();
            }
        }
        private void SuurusLiitboks_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Enter)
            {
                string strSuurus = SuurusLiitboks.Text;

                // Paikneb, 1-1200
                try
                {
                    int nSuurus = int.Parse(strSuurus);
                    if (nSuurus >= 1 && nSuurus <= 1200)
                    {
                        m_KIRI.m_fKirjasuurus = nSuurus;
                    }
                }
                catch
                {
                }

                EelvaadeMuutus();
                e.SuppressKeyPress = true;
            }
        }

        //-----------------------------------------------------

        private void KirjavärvLiitboks_MuutusVärv(int nUusVärv)
        {
            m_KIRI.m_nKirjavärv = nUusVärv;
            EelvaadeMuutus();
        }

        //-----------------------------------------------------

        // Nupp OK
        private void OKNupp_Click(object sender, System.EventArgs e)
        {
            // Suurus
            try
            {
                int nSuurus = int.Parse(SuurusLiitboks.Text);
                // Mok oleks väga väike või suur font
                if (nSuurus < 1 || nSuurus > 1200)
                {
                    System.Windows.Forms.MessageBox.Show("Font size 1 - 1200!");
                    SuurusLiitboks.Focus();
                    return;
                }
                m_KIRI.m_fKirjasuurus = nSuurus;
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Integer controls!");
                SuurusLiitboks.Focus();
                return;
            }

            // Fondiaad
            if (KirjalaadLiitboks.Text.Equals("Regular", StringComparison.OrdinalIgnoreCase) == false &&
                KirjalaadLiitboks.Text.Equals("Bold", StringComparison.OrdinalIgnoreCase) == false &&
                KirjalaadLiitboks.Text.Equals("Italic", StringComparison.OrdinalIgnoreCase) == false &&
                KirjalaadLiitboks.Text.Equals("Bold italic", StringComparison.OrdinalIgnoreCase) == false)
            {
                System.Windows.Forms.MessageBox.Show("The font is incorrect!");
                KirjalaadLiitboks.Focus();
                return;
            }
            m_KIRI.m_bPaks = KirjalaadLiitboks.Text.StartsWith("Bold", StringComparison.OrdinalIgnoreCase);
            m_KIRI.m_bKaldkiri = KirjalaadLiitboks.Text.EndsWith("Italic", StringComparison.OrdinalIgnoreCase);

            // Siiani oli hea
            DialogResult = DialogResult.OK;
        }

        //-----------------------------------------------------

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Pealdis1 = new System.Windows.Forms.Label();
            this.KirjatüüpLiitboks = new System.Windows.Forms.ComboBox();
            this.Pealdis2 = new System.Windows.Forms.Label();
            this.KirjalaadLiitboks = new System.Windows.Forms.ComboBox();
            this.Pealdis3 = new System.Windows.Forms.Label();
            this.SuurusLiitboks = new System.Windows.Forms.ComboBox();
            this.Pealdis4 = new System.Windows.Forms.Label();
            this.Grupp1 = new System.Windows.Forms.GroupBox();
            this.AlaindeksRuut = new System.Windows.Forms.CheckBox();
            this.ÜlaindeksRuut = new System.Windows.Forms.CheckBox();
            this.LäbiKriipsutamaRuut = new System.Windows.Forms.CheckBox();
            this.AllaKriipsutamaRuut = new System.Windows.Forms.CheckBox();
            this.Grupp2 = new System.Windows.Forms.GroupBox();
            this.OKNupp = new System.Windows.Forms.Button();
            this.LoobuNupp = new System.Windows.Forms.Button();
            this.BoksEelvaade = new PDF_Builder.juhtija.FondiEelvaade();
            this.KirjavärvLiitboks = new PDF_Builder.juhtija.VärvLiitboks();
            this.Grupp1.SuspendLayout();
            this.Grupp2.SuspendLayout();
            this.SuspendLayout();
            // 
            // Pealdis1
            // 
            this.Pealdis1.AutoSize = true;
            this.Pealdis1.Location = new System.Drawing.Point(13, 9);
            this.Pealdis1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Pealdis1.Name = "Pealdis1";
            this.Pealdis1.Size = new System.Drawing.Size(36, 16);
            this.Pealdis1.TabIndex = 0;
            this.Pealdis1.Text = "Font:";
            // 
            // KirjatüüpLiitboks
            // 
            this.KirjatüüpLiitboks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.KirjatüüpLiitboks.FormattingEnabled = true;
            this.KirjatüüpLiitboks.Location = new System.Drawing.Point(16, 28);
            this.KirjatüüpLiitboks.Margin = new System.Windows.Forms.Padding(4);
            this.KirjatüüpLiitboks.Name = "KirjatüüpLiitboks";
            this.KirjatüüpLiitboks.Size = new System.Drawing.Size(200, 104);
            this.KirjatüüpLiitboks.TabIndex = 1;
            this.KirjatüüpLiitboks.SelectedIndexChanged += new System.EventHandler(this.KirjatüüpLiitboks_SelectedIndexChanged);
            this.KirjatüüpLiitboks.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KirjatüüpLiitboks_KeyDown);
            // 
            // Pealdis2
            // 
            this.Pealdis2.AutoSize = true;
            this.Pealdis2.Location = new System.Drawing.Point(222, 9);
            this.Pealdis2.Name = "Pealdis2";
            this.Pealdis2.Size = new System.Drawing.Size(40, 16);
            this.Pealdis2.TabIndex = 2;
            this.Pealdis2.Text = "Style:";
            // 
            // KirjalaadLiitboks
            // 
            this.KirjalaadLiitboks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.KirjalaadLiitboks.FormattingEnabled = true;
            this.KirjalaadLiitboks.Items.AddRange(new object[] {
            "Regular",
            "Bold",
            "Italic",
            "Bold italic"});
            this.KirjalaadLiitboks.Location = new System.Drawing.Point(225, 28);
            this.KirjalaadLiitboks.Name = "KirjalaadLiitboks";
            this.KirjalaadLiitboks.Size = new System.Drawing.Size(129, 101);
            this.KirjalaadLiitboks.TabIndex = 3;
            this.KirjalaadLiitboks.SelectedIndexChanged += new System.EventHandler(this.KirjalaadLiitboks_SelectedIndexChanged);
            this.KirjalaadLiitboks.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KirjalaadLiitboks_KeyDown);
            // 
            // Pealdis3
            // 
            this.Pealdis3.AutoSize = true;
            this.Pealdis3.Location = new System.Drawing.Point(359, 9);
            this.Pealdis3.Name = "Pealdis3";
            this.Pealdis3.Size = new System.Drawing.Size(36, 16);
            this.Pealdis3.TabIndex = 4;
            this.Pealdis3.Text = "Size:";
            // 
            // SuurusLiitboks
            // 
            this.SuurusLiitboks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.SuurusLiitboks.FormattingEnabled = true;
            this.SuurusLiitboks.Items.AddRange(new object[] {
            "8",
            "9",
            "10",
            "11",
            "12",
            "14",
            "16",
            "18",
            "20",
            "22",
            "24",
            "26",
            "28",
            "36",
            "48",
            "72"});
            this.SuurusLiitboks.Location = new System.Drawing.Point(362, 28);
            this.SuurusLiitboks.Name = "SuurusLiitboks";
            this.SuurusLiitboks.Size = new System.Drawing.Size(70, 101);
            this.SuurusLiitboks.TabIndex = 5;
            this.SuurusLiitboks.SelectedIndexChanged += new System.EventHandler(this.SuurusLiitboks_SelectedIndexChanged);
            this.SuurusLiitboks.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SuurusLiitboks_KeyDown);
            // 
            // Pealdis4
            // 
            this.Pealdis4.AutoSize = true;
            this.Pealdis4.Location = new System.Drawing.Point(13, 136);
            this.Pealdis4.Name = "Pealdis4";
            this.Pealdis4.Size = new System.Drawing.Size(42, 16);
            this.Pealdis4.TabIndex = 6;
            this.Pealdis4.Text = "Color:";
            // 
            // Grupp1
            // 
            this.Grupp1.Controls.Add(this.AlaindeksRuut);
            this.Grupp1.Controls.Add(this.ÜlaindeksRuut);
            this.Grupp1.Controls.Add(this.LäbiKriipsutamaRuut);
            this.Grupp1.Controls.Add(this.AllaKriipsutamaRuut);
            this.Grupp1.Location = new System.Drawing.Point(16, 194);
            this.Grupp1.Name = "Grupp1";
            this.Grupp1.Size = new System.Drawing.Size(200, 136);
            this.Grupp1.TabIndex = 8;
            this.Grupp1.TabStop = false;
            this.Grupp1.Text = "Effects";
            // 
            // AlaindeksRuut
            // 
            this.AlaindeksRuut.AutoSize = true;
            this.AlaindeksRuut.Location = new System.Drawing.Point(6, 99);
            this.AlaindeksRuut.Name = "AlaindeksRuut";
            this.AlaindeksRuut.Size = new System.Drawing.Size(50, 20);
            this.AlaindeksRuut.TabIndex = 3;
            this.AlaindeksRuut.Text = "Sub";
            this.AlaindeksRuut.UseVisualStyleBackColor = true;
            this.AlaindeksRuut.CheckedChanged += new System.EventHandler(this.AlaindeksRuut_CheckedChanged);
            // 
            // ÜlaindeksRuut
            // 
            this.ÜlaindeksRuut.AutoSize = true;
            this.ÜlaindeksRuut.Location = new System.Drawing.Point(6, 73);
            this.ÜlaindeksRuut.Name = "ÜlaindeksRuut";
            this.ÜlaindeksRuut.Size = new System.Drawing.Size(50, 20);
            this.ÜlaindeksRuut.TabIndex = 2;
            this.ÜlaindeksRuut.Text = "Sup";
            this.ÜlaindeksRuut.UseVisualStyleBackColor = true;
            this.ÜlaindeksRuut.CheckedChanged += new System.EventHandler(this.ÜlaindeksRuut_CheckedChanged);
            // 
            // LäbiKriipsutamaRuut
            // 
            this.LäbiKriipsutamaRuut.AutoSize = true;
            this.LäbiKriipsutamaRuut.Location = new System.Drawing.Point(6, 47);
            this.LäbiKriipsutamaRuut.Name = "LäbiKriipsutamaRuut";
            this.LäbiKriipsutamaRuut.Size = new System.Drawing.Size(81, 20);
            this.LäbiKriipsutamaRuut.TabIndex = 1;
            this.LäbiKriipsutamaRuut.Text = "Striketout";
            this.LäbiKriipsutamaRuut.UseVisualStyleBackColor = true;
            this.LäbiKriipsutamaRuut.CheckedChanged += new System.EventHandler(this.LäbiKriipsutamaRuut_CheckedChanged);
            // 
            // AllaKriipsutamaRuut
            // 
            this.AllaKriipsutamaRuut.AutoSize = true;
            this.AllaKriipsutamaRuut.Location = new System.Drawing.Point(6, 21);
            this.AllaKriipsutamaRuut.Name = "AllaKriipsutamaRuut";
            this.AllaKriipsutamaRuut.Size = new System.Drawing.Size(84, 20);
            this.AllaKriipsutamaRuut.TabIndex = 0;
            this.AllaKriipsutamaRuut.Text = "Underline";
            this.AllaKriipsutamaRuut.UseVisualStyleBackColor = true;
            this.AllaKriipsutamaRuut.CheckedChanged += new System.EventHandler(this.AllaKriipsutamaRuut_CheckedChanged);
            // 
            // Grupp2
            // 
            this.Grupp2.Controls.Add(this.BoksEelvaade);
            this.Grupp2.Location = new System.Drawing.Point(225, 194);
            this.Grupp2.Name = "Grupp2";
            this.Grupp2.Size = new System.Drawing.Size(207, 136);
            this.Grupp2.TabIndex = 9;
            this.Grupp2.TabStop = false;
            this.Grupp2.Text = "Preview";
            // 
            // OKNupp
            // 
            this.OKNupp.Location = new System.Drawing.Point(279, 356);
            this.OKNupp.Name = "OKNupp";
            this.OKNupp.Size = new System.Drawing.Size(75, 23);
            this.OKNupp.TabIndex = 10;
            this.OKNupp.Text = "OK";
            this.OKNupp.UseVisualStyleBackColor = true;
            this.OKNupp.Click += new System.EventHandler(this.OKNupp_Click);
            // 
            // LoobuNupp
            // 
            this.LoobuNupp.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.LoobuNupp.Location = new System.Drawing.Point(361, 356);
            this.LoobuNupp.Name = "LoobuNupp";
            this.LoobuNupp.Size = new System.Drawing.Size(75, 23);
            this.LoobuNupp.TabIndex = 11;
            this.LoobuNupp.Text = "Cancel";
            this.LoobuNupp.UseVisualStyleBackColor = true;
            // 
            // BoksEelvaade
            // 
            this.BoksEelvaade.Location = new System.Drawing.Point(6, 21);
            this.BoksEelvaade.Name = "BoksEelvaade";
            this.BoksEelvaade.Size = new System.Drawing.Size(195, 109);
            this.BoksEelvaade.TabIndex = 0;
            // 
            // KirjavärvLiitboks
            // 
            this.KirjavärvLiitboks.Location = new System.Drawing.Point(16, 156);
            this.KirjavärvLiitboks.Name = "KirjavärvLiitboks";
            this.KirjavärvLiitboks.Size = new System.Drawing.Size(200, 23);
            this.KirjavärvLiitboks.TabIndex = 7;
            this.KirjavärvLiitboks.Värv = 0;
            this.KirjavärvLiitboks.MuutusVärv += new PDF_Builder.juhtija.MuutusVärvSündmus(this.KirjavärvLiitboks_MuutusVärv);
            // 
            // FontDlg
            // 
            this.AcceptButton = this.OKNupp;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.LoobuNupp;
            this.ClientSize = new System.Drawing.Size(448, 391);
            this.Controls.Add(this.LoobuNupp);
            this.Controls.Add(this.OKNupp);
            this.Controls.Add(this.Grupp2);
            this.Controls.Add(this.Grupp1);
            this.Controls.Add(this.KirjavärvLiitboks);
            this.Controls.Add(this.Pealdis4);
            this.Controls.Add(this.SuurusLiitboks);
            this.Controls.Add(this.Pealdis3);
            this.Controls.Add(this.KirjalaadLiitboks);
            this.Controls.Add(this.Pealdis2);
            this.Controls.Add(this.KirjatüüpLiitboks);
            this.Controls.Add(this.Pealdis1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FontDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Font";
            this.Grupp1.ResumeLayout(false);
            this.Grupp1.PerformLayout();
            this.Grupp2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }


    //
    // Loendnumber, Listnumber
    //
    public class LoendNumberDlg : Form
    {
        private int m_nAlgusNumber;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label Pealdis1;
        private System.Windows.Forms.TextBox AlgusNumberBoks;
        private System.Windows.Forms.Button OKNupp;
        private System.Windows.Forms.Button LoobuNupp;


        public LoendNumberDlg()
        {
            InitializeComponent();
            m_nAlgusNumber = 1;
            AlgusNumberBoks.Text = "1";
        }

        private void OKNupp_Click(object sender, System.EventArgs e)
        {
            int nNumber = 1;
            try
            {
                nNumber = int.Parse(AlgusNumberBoks.Text);
            }
            catch
            {
                MessageBox.Show("Integer controls!");
                AlgusNumberBoks.Focus();
                return;
            }
            m_nAlgusNumber = nNumber;
            DialogResult = DialogResult.OK;
        }


        public int AlgusNumber
        {
            get
            {
                return m_nAlgusNumber;
            }
        }


        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Pealdis1 = new System.Windows.Forms.Label();
            this.AlgusNumberBoks = new System.Windows.Forms.TextBox();
            this.OKNupp = new System.Windows.Forms.Button();
            this.LoobuNupp = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Pealdis1
            // 
            this.Pealdis1.AutoSize = true;
            this.Pealdis1.Location = new System.Drawing.Point(12, 20);
            this.Pealdis1.Name = "Pealdis1";
            this.Pealdis1.Size = new System.Drawing.Size(85, 16);
            this.Pealdis1.TabIndex = 0;
            this.Pealdis1.Text = "Start number:";
            // 
            // AlgusNumberBoks
            // 
            this.AlgusNumberBoks.Location = new System.Drawing.Point(111, 17);
            this.AlgusNumberBoks.Name = "AlgusNumberBoks";
            this.AlgusNumberBoks.Size = new System.Drawing.Size(100, 22);
            this.AlgusNumberBoks.TabIndex = 1;
            // 
            // OKNupp
            // 
            this.OKNupp.Location = new System.Drawing.Point(136, 147);
            this.OKNupp.Name = "OKNupp";
            this.OKNupp.Size = new System.Drawing.Size(75, 23);
            this.OKNupp.TabIndex = 2;
            this.OKNupp.Text = "OK";
            this.OKNupp.UseVisualStyleBackColor = true;
            this.OKNupp.Click += new System.EventHandler(this.OKNupp_Click);
            // 
            // LoobuNupp
            // 
            this.LoobuNupp.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.LoobuNupp.Location = new System.Drawing.Point(136, 176);
            this.LoobuNupp.Name = "LoobuNupp";
            this.LoobuNupp.Size = new System.Drawing.Size(75, 23);
            this.LoobuNupp.TabIndex = 3;
            this.LoobuNupp.Text = "Cancel";
            this.LoobuNupp.UseVisualStyleBackColor = true;
            // 
            // LoendNumberDlg
            // 
            this.AcceptButton = this.OKNupp;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.LoobuNupp;
            this.ClientSize = new System.Drawing.Size(228, 211);
            this.Controls.Add(this.LoobuNupp);
            this.Controls.Add(this.OKNupp);
            this.Controls.Add(this.AlgusNumberBoks);
            this.Controls.Add(this.Pealdis1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoendNumberDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "List number";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
