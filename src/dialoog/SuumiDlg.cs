/*
 * Lets the user choose a zoom percentage from fixed radio choices between 10 and 400, or enter a
 * custom number. The constructor ticks the choice that matches the current value and puts any
 * other value into the custom box with a percent sign. OK turns the ticked choice back into a
 * number and closes only if that succeeds, after which the caller reads it from Protsent.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PDF_Builder.dialoog
{
    public class SuumiDlg : Form
    {
        #region Vormirakendused ja -meetodid
        /// <summary>
        /// Any value other than 10, 20, 40, 80, 100, 200 or 400 selects Custom, so 150 shows "150%"
        /// in the box.
        /// </summary>
        public SuumiDlg(int nProtsent)
        {
            InitializeComponent();
            m_nProtsent = nProtsent;

            //Leiame millise valiku siia panna
            if (m_nProtsent == 10)
                Protsent10Valik.Checked = true;
            else
                if (m_nProtsent == 20)
                    Protsent20Valik.Checked = true;
            else
                        if (m_nProtsent == 40)
                Protsent40Valik.Checked = true;
            else
                if (m_nProtsent == 80)
                Protsent80Valik.Checked = true;
            else
                if (m_nProtsent == 100)
                Protsent100Valik.Checked = true;
            else
                if (m_nProtsent == 200)
                Protsent200Valik.Checked = true;
            else
                if (m_nProtsent == 400)
                Protsent400Valik.Checked = true;
            else//Kohandatud
            {
                KohandatudValik.Checked = true;
                KohandatudBoks.Text = m_nProtsent.ToString() + "%";
            }
        }
        #endregion

        #region Muutujad
        /// <summary>
        /// Returns the constructor's value until OK succeeds, so after Cancel it is still the value
        /// passed in.
        /// </summary>
        public int Protsent
        {
            get
            {
                return m_nProtsent;
            }
        }
        #endregion

        #region Sündmused
        //OKNupu tekitat sündmus
        private void OKNupp_Click(object sender, EventArgs e)
        {
            //Otsime millise valiku peale vajutati
            if (Protsent10Valik.Checked)
                m_nProtsent = 10;
            else
                if (Protsent20Valik.Checked)
                m_nProtsent = 20;
            else
                    if (Protsent40Valik.Checked)
                m_nProtsent = 40;
            else
                if (Protsent80Valik.Checked)
                m_nProtsent = 80;
            else
                if (Protsent100Valik.Checked)
                m_nProtsent = 100;
            else
                if (Protsent200Valik.Checked)
                m_nProtsent = 200;
            else
                if (Protsent400Valik.Checked)
                m_nProtsent = 400;
            else//Kohandatud
            {
                // Spaces and trailing percent signs are removed before parsing, so "150%" and "
                // 150 " both give 150. Any text Int32.Parse refuses, such as "abc" or an empty
                // box, shows the message and keeps the dialog open with the old value unchanged.
                try
                {
                    m_nProtsent = Int32.Parse(KohandatudBoks.Text.Trim().TrimEnd('%'));
                }
                catch 
                {
                    MessageBox.Show("Integer controls!");

                    KohandatudBoks.Focus();
                    return;
                }
            }

            // Reached only when a value was found, and closing with OK is what the caller checks
            // before reading Protsent.
            DialogResult = DialogResult.OK;
        }
        #endregion

        #region Administratiivne lõik. Ekraani vormistus jms tähtsusetu
        //Juhuks kui dialoogi lõime muudatusi teeme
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
            this.Grupp1 = new GroupBox();
            this.KohandatudBoks = new TextBox();
            this.KohandatudValik = new RadioButton();
            this.Protsent400Valik = new RadioButton();
            this.Protsent200Valik = new RadioButton();
            this.Protsent100Valik = new RadioButton();
            this.Protsent80Valik = new RadioButton();
            this.Protsent40Valik = new RadioButton();
            this.Protsent20Valik = new RadioButton();
            this.Protsent10Valik = new RadioButton();
            this.OKNupp = new Button();
            this.LoobuNupp = new Button();
            this.Grupp1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Grupp1
            // 
            this.Grupp1.Controls.Add(this.KohandatudBoks);
            this.Grupp1.Controls.Add(this.KohandatudValik);
            this.Grupp1.Controls.Add(this.Protsent400Valik);
            this.Grupp1.Controls.Add(this.Protsent200Valik);
            this.Grupp1.Controls.Add(this.Protsent100Valik);
            this.Grupp1.Controls.Add(this.Protsent80Valik);
            this.Grupp1.Controls.Add(this.Protsent40Valik);
            this.Grupp1.Controls.Add(this.Protsent20Valik);
            this.Grupp1.Controls.Add(this.Protsent10Valik);
            this.Grupp1.Location = new Point(13, 13);
            this.Grupp1.Margin = new Padding(4);
            this.Grupp1.Name = "Grupp1";
            this.Grupp1.Padding = new Padding(4);
            this.Grupp1.Size = new Size(245, 295);
            this.Grupp1.TabIndex = 0;
            this.Grupp1.TabStop = false;
            this.Grupp1.Text = "Zoom";
            // 
            // KohandatudBoks
            // 
            this.KohandatudBoks.Location = new Point(117, 235);
            this.KohandatudBoks.Margin = new Padding(4);
            this.KohandatudBoks.Name = "KohandatudBoks";
            this.KohandatudBoks.Size = new Size(92, 22);
            this.KohandatudBoks.TabIndex = 8;
            // 
            // KohandatudValik
            // 
            this.KohandatudValik.AutoSize = true;
            this.KohandatudValik.Location = new Point(8, 236);
            this.KohandatudValik.Margin = new Padding(4);
            this.KohandatudValik.Name = "KohandatudValik";
            this.KohandatudValik.Size = new Size(73, 20);
            this.KohandatudValik.TabIndex = 7;
            this.KohandatudValik.TabStop = true;
            this.KohandatudValik.Text = "Custom:";
            this.KohandatudValik.UseVisualStyleBackColor = true;
            // 
            // Protsent400Valik
            // 
            this.Protsent400Valik.AutoSize = true;
            this.Protsent400Valik.Location = new Point(8, 192);
            this.Protsent400Valik.Margin = new Padding(4);
            this.Protsent400Valik.Name = "Protsent400Valik";
            this.Protsent400Valik.Size = new Size(58, 20);
            this.Protsent400Valik.TabIndex = 6;
            this.Protsent400Valik.TabStop = true;
            this.Protsent400Valik.Text = "400%";
            this.Protsent400Valik.UseVisualStyleBackColor = true;
            // 
            // Protsent200Valik
            // 
            this.Protsent200Valik.AutoSize = true;
            this.Protsent200Valik.Location = new Point(8, 164);
            this.Protsent200Valik.Margin = new Padding(4);
            this.Protsent200Valik.Name = "Protsent200Valik";
            this.Protsent200Valik.Size = new Size(58, 20);
            this.Protsent200Valik.TabIndex = 5;
            this.Protsent200Valik.TabStop = true;
            this.Protsent200Valik.Text = "200%";
            this.Protsent200Valik.UseVisualStyleBackColor = true;
            // 
            // Protsent100Valik
            // 
            this.Protsent100Valik.AutoSize = true;
            this.Protsent100Valik.Location = new Point(8, 136);
            this.Protsent100Valik.Margin = new Padding(4);
            this.Protsent100Valik.Name = "Protsent100Valik";
            this.Protsent100Valik.Size = new Size(58, 20);
            this.Protsent100Valik.TabIndex = 4;
            this.Protsent100Valik.TabStop = true;
            this.Protsent100Valik.Text = "100%";
            this.Protsent100Valik.UseVisualStyleBackColor = true;
            // 
            // Protsent80Valik
            // 
            this.Protsent80Valik.AutoSize = true;
            this.Protsent80Valik.Location = new Point(8, 108);
            this.Protsent80Valik.Margin = new Padding(4);
            this.Protsent80Valik.Name = "Protsent80Valik";
            this.Protsent80Valik.Size = new Size(51, 20);
            this.Protsent80Valik.TabIndex = 3;
            this.Protsent80Valik.TabStop = true;
            this.Protsent80Valik.Text = "80%";
            this.Protsent80Valik.UseVisualStyleBackColor = true;
            // 
            // Protsent40Valik
            // 
            this.Protsent40Valik.AutoSize = true;
            this.Protsent40Valik.Location = new Point(8, 80);
            this.Protsent40Valik.Margin = new Padding(4);
            this.Protsent40Valik.Name = "Protsent40Valik";
            this.Protsent40Valik.Size = new Size(51, 20);
            this.Protsent40Valik.TabIndex = 2;
            this.Protsent40Valik.TabStop = true;
            this.Protsent40Valik.Text = "40%";
            this.Protsent40Valik.UseVisualStyleBackColor = true;
            // 
            // Protsent20Valik
            // 
            this.Protsent20Valik.AutoSize = true;
            this.Protsent20Valik.Location = new Point(8, 52);
            this.Protsent20Valik.Margin = new Padding(4);
            this.Protsent20Valik.Name = "Protsent20Valik";
            this.Protsent20Valik.Size = new Size(51, 20);
            this.Protsent20Valik.TabIndex = 1;
            this.Protsent20Valik.TabStop = true;
            this.Protsent20Valik.Text = "20%";
            this.Protsent20Valik.UseVisualStyleBackColor = true;
            // 
            // Protsent10Valik
            // 
            this.Protsent10Valik.AutoSize = true;
            this.Protsent10Valik.Location = new Point(8, 24);
            this.Protsent10Valik.Margin = new Padding(4);
            this.Protsent10Valik.Name = "Protsent10Valik";
            this.Protsent10Valik.Size = new Size(51, 20);
            this.Protsent10Valik.TabIndex = 0;
            this.Protsent10Valik.TabStop = true;
            this.Protsent10Valik.Text = "10%";
            this.Protsent10Valik.UseVisualStyleBackColor = true;
            // 
            // OKNupp
            // 
            this.OKNupp.Location = new Point(284, 13);
            this.OKNupp.Margin = new Padding(4);
            this.OKNupp.Name = "OKNupp";
            this.OKNupp.Size = new Size(100, 28);
            this.OKNupp.TabIndex = 1;
            this.OKNupp.Text = "OK";
            this.OKNupp.UseVisualStyleBackColor = true;
            this.OKNupp.Click += new EventHandler(this.OKNupp_Click);
            // 
            // LoobuNupp
            // 
            this.LoobuNupp.DialogResult = DialogResult.Cancel;
            this.LoobuNupp.Location = new Point(284, 49);
            this.LoobuNupp.Margin = new Padding(4);
            this.LoobuNupp.Name = "LoobuNupp";
            this.LoobuNupp.Size = new Size(100, 28);
            this.LoobuNupp.TabIndex = 2;
            this.LoobuNupp.Text = "Cancel";
            this.LoobuNupp.UseVisualStyleBackColor = true;
            // 
            // SuumiDlg
            // 
            this.AutoScaleDimensions = new SizeF(8F, 16F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(396, 397);
            this.Controls.Add(this.LoobuNupp);
            this.Controls.Add(this.OKNupp);
            this.Controls.Add(this.Grupp1);
            this.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(186)));
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Margin = new Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SuumiDlg";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Zoom";
            this.Grupp1.ResumeLayout(false);
            this.Grupp1.PerformLayout();
            this.ResumeLayout(false);
        }

        private IContainer components = null;
        private GroupBox Grupp1;
        private TextBox KohandatudBoks;
        private RadioButton KohandatudValik;
        private RadioButton Protsent400Valik;
        private RadioButton Protsent200Valik;
        private RadioButton Protsent100Valik;
        private RadioButton Protsent80Valik;
        private RadioButton Protsent40Valik;
        private RadioButton Protsent20Valik;
        private RadioButton Protsent10Valik;
        private Button OKNupp;
        private Button LoobuNupp;
        /// <summary>
        /// The constructor replaces 100 with the given value.
        /// </summary>
        private int m_nProtsent = 100;
        #endregion
    }
}
