/*
 * Lets the user pick the type of a new chart: pie, column, line or bar. OK closes the dialog and
 * the caller reads the choice from Tüüp, 0 to 3 in that order.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PDF_Builder.dialoog
{
    /// <summary>
    /// ShowDialog returns the DialogResult of the button pressed, and AcceptButton and CancelButton
    /// make Enter and Escape act as OK and Cancel.
    /// </summary>
    public class DiagrammDlg : Form
    {
        #region Vormirakendused ja -meetodid
        public DiagrammDlg()
        {
            InitializeComponent();
        }
        #endregion

        #region Muutujad
        /// <summary>
        /// 0 sektordiagramm, 1 tulpdiagramm, 2 joondiagramm, 3 lintdiagramm
        /// </summary>
        public int Tüüp
        {
            get
            {
                // Radio buttons in one group box exclude each other, so at most one test succeeds.
                // Pie, which starts checked, is the fallback.
                if (TulpValik.Checked)
                    return 1;
                if (JoonValik.Checked)
                    return 2;
                if (LintValik.Checked)
                    return 3;
                return 0;
            }
        }
        #endregion

        #region Administratiivne lõik. Ekraani vormistus jms tähtsusetu
        private void InitializeComponent()
        {
            this.Grupp1 = new GroupBox();
            this.SektorValik = new RadioButton();
            this.TulpValik = new RadioButton();
            this.JoonValik = new RadioButton();
            this.LintValik = new RadioButton();
            this.OKNupp = new Button();
            this.LoobuNupp = new Button();
            this.Grupp1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Grupp1
            // 
            this.Grupp1.Controls.Add(this.SektorValik);
            this.Grupp1.Controls.Add(this.TulpValik);
            this.Grupp1.Controls.Add(this.JoonValik);
            this.Grupp1.Controls.Add(this.LintValik);
            this.Grupp1.Location = new Point(12, 12);
            this.Grupp1.Name = "Grupp1";
            this.Grupp1.Size = new Size(170, 124);
            this.Grupp1.TabStop = false;
            this.Grupp1.Text = "Chart type";
            // 
            // SektorValik
            // 
            this.SektorValik.Checked = true;
            this.SektorValik.Location = new Point(12, 20);
            this.SektorValik.Name = "SektorValik";
            this.SektorValik.Size = new Size(150, 24);
            this.SektorValik.Text = "Pie";
            // 
            // TulpValik
            // 
            this.TulpValik.Location = new Point(12, 44);
            this.TulpValik.Name = "TulpValik";
            this.TulpValik.Size = new Size(150, 24);
            this.TulpValik.Text = "Column";
            // 
            // JoonValik
            // 
            this.JoonValik.Location = new Point(12, 68);
            this.JoonValik.Name = "JoonValik";
            this.JoonValik.Size = new Size(150, 24);
            this.JoonValik.Text = "Line";
            // 
            // LintValik
            // 
            this.LintValik.Location = new Point(12, 92);
            this.LintValik.Name = "LintValik";
            this.LintValik.Size = new Size(150, 24);
            this.LintValik.Text = "Bar";
            // 
            // OKNupp
            // 
            this.OKNupp.DialogResult = DialogResult.OK;
            this.OKNupp.Location = new Point(196, 18);
            this.OKNupp.Name = "OKNupp";
            this.OKNupp.Size = new Size(75, 23);
            this.OKNupp.Text = "OK";
            // 
            // LoobuNupp
            // 
            this.LoobuNupp.DialogResult = DialogResult.Cancel;
            this.LoobuNupp.Location = new Point(196, 47);
            this.LoobuNupp.Name = "LoobuNupp";
            this.LoobuNupp.Size = new Size(75, 23);
            this.LoobuNupp.Text = "Cancel";
            // 
            // DiagrammDlg
            // 
            this.AcceptButton = this.OKNupp;
            this.CancelButton = this.LoobuNupp;
            this.ClientSize = new Size(284, 148);
            this.Controls.Add(this.Grupp1);
            this.Controls.Add(this.OKNupp);
            this.Controls.Add(this.LoobuNupp);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DiagrammDlg";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Chart";
            this.Grupp1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private GroupBox Grupp1;
        private RadioButton SektorValik;
        private RadioButton TulpValik;
        private RadioButton JoonValik;
        private RadioButton LintValik;
        private Button OKNupp;
        private Button LoobuNupp;
        #endregion
    }
}
