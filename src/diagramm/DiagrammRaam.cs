/*
 * Tool window holding the chart's data sheet. DokÜmbris builds it once and shows it again for
 * every chart it edits, so closing only hides it, after the cell being typed in is committed.
 * Ctrl+X, Ctrl+C and Ctrl+V reach the sheet's clipboard here, since the main window's shortcuts
 * do not reach this separate window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PDF_Builder.dokboks;

namespace PDF_Builder.diagramm
{
    public class DiagrammRaam : Form
    {
        public DiagrammÜmbris m_cÜmbris;

        public DiagrammRaam(DokÜmbris cDokÜmbris)
        {
            m_cÜmbris = new DiagrammÜmbris(cDokÜmbris);
            m_cÜmbris.Dock = DockStyle.Fill;

            this.Controls.Add(m_cÜmbris);
            this.ClientSize = new Size(500, 200);
            this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            this.KeyPreview = true;
            this.Name = "DiagrammRaam";
            this.ShowInTaskbar = false;
            this.Text = "Chart data";
            this.TopMost = true;
            this.FormClosing += new FormClosingEventHandler(DiagrammRaam_FormClosing);
            this.KeyDown += new KeyEventHandler(DiagrammRaam_KeyDown);
        }

        private void DiagrammRaam_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Pooleli lahter salvestatakse ja aken peidetakse
            m_cÜmbris.DeaktiveeriTekstiBoks();
            this.Hide();
            e.Cancel = true;
        }

        private void DiagrammRaam_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Control)
                return;

            switch (e.KeyCode)
            {
                case Keys.X: m_cÜmbris.LõikaLõikelauda(); break;
                case Keys.C: m_cÜmbris.KopeeriLõikelauda(); break;
                case Keys.V: m_cÜmbris.KleebiLõikelauast(); break;
                default: return;
            }
            e.SuppressKeyPress = true;
        }
    }
}
