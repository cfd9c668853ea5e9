/*
 * Edits a paragraph's tab stops. Every change goes to m_arrTAB of the LÕIK returned by Klooni, and
 * then the combo box is rebuilt from it in order, so item i always shows m_arrTAB[i]. Set and
 * Enter parse the typed text in m_Mõõtühik, add it, sort by m_nMõõt and merge equal values. Clear
 * and Clear all remove stops. The caller reads the result through Paragraaf.
 */
using PDF_Builder.element;
using System;
using System.Windows.Forms;

namespace PDF_Builder.dialoog
{
    public class TabelduskohadDlg : Form
    {
        private LÕIK m_PARAGRAAF;
        /// <summary>
        /// The unit used both to parse typed text in SätiMõõt and to format list entries with
        /// TooMõõtühik.
        /// </summary>
        private MÕÕT.MÕÕTÜHIK m_Mõõtühik;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox Grupp1;
        private System.Windows.Forms.Button TühjendaKõikNupp;
        private System.Windows.Forms.Button TühjendaNupp;
        private System.Windows.Forms.Button SeaNupp;
        private System.Windows.Forms.ComboBox TabelduskohtLiitboks;
        private System.Windows.Forms.Button OKNupp;
        private System.Windows.Forms.Button LoobuNupp;

        public TabelduskohadDlg(LÕIK paragraaf, MÕÕT.MÕÕTÜHIK mõõtühik)
        {
            InitializeComponent();
            // Set and Clear start disabled. The TextChanged and SelectedIndexChanged handlers
            // enable them once there is text or a selection.
            SeaNupp.Enabled = false;
            TühjendaNupp.Enabled = false;

            // All later edits go to the LÕIK returned by Klooni, held in m_PARAGRAAF.
            m_PARAGRAAF = paragraaf.Klooni();
            m_Mõõtühik = mõõtühik;

            TabelduskohtLiitboks.Items.Clear();
            for (int i = 0; i < m_PARAGRAAF.m_arrTAB.Count; i++)
            {
                PARTAB cTab = m_PARAGRAAF.m_arrTAB[i];
                TabelduskohtLiitboks.Items.Add(cTab.m_mVÄÄRTUS.TooMõõtühik(m_Mõõtühik));
            }
        }

        private void SeaNupp_Click(object sender, EventArgs e)
        {
            string strMõõt = TabelduskohtLiitboks.Text;
            MÕÕT cMõõt = new MÕÕT();

            // Text that SätiMõõt rejects adds nothing and leaves the list as it was.
            if (!cMõõt.SätiMõõt(strMõõt, m_Mõõtühik))
                return;

            PARTAB cUusTab = new PARTAB();
            cUusTab.m_mVÄÄRTUS = cMõõt;

            // lisa mõõt
            m_PARAGRAAF.m_arrTAB.Add(cUusTab);

            // järjesta mõõdud
            m_PARAGRAAF.m_arrTAB.Sort(delegate (PARTAB p1, PARTAB p2)
            {
                return p1.m_mVÄÄRTUS.m_nMõõt.CompareTo(p2.m_mVÄÄRTUS.m_nMõõt);
            });

            // kustuta topelt mõõdud
            bool bNextIt;
            // Removes the first of any adjacent pair with equal m_nMõõt and restarts the scan,
            // ending after a pass with no removal. For example, 10, 20, 20 loses one 20 in the
            // first pass, and the second pass leaves 10, 20.
            do
            {
                bNextIt = false;
                for (int i = 0; i < m_PARAGRAAF.m_arrTAB.Count; i++)
                {
                    if (i + 1 < m_PARAGRAAF.m_arrTAB.Count)
                    {
                        if (m_PARAGRAAF.m_arrTAB[i].m_mVÄÄRTUS.m_nMõõt == m_PARAGRAAF.m_arrTAB[i + 1].m_mVÄÄRTUS.m_nMõõt)
                        {
                            m_PARAGRAAF.m_arrTAB.RemoveAt(i);
                            bNextIt = true;
                            break;
                        }
                    }
                }
            } while (bNextIt);

            TabelduskohtLiitboks.Items.Clear();
            for (int i = 0; i < m_PARAGRAAF.m_arrTAB.Count; i++)
            {
                PARTAB cTab = m_PARAGRAAF.m_arrTAB[i];
                TabelduskohtLiitboks.Items.Add(cTab.m_mVÄÄRTUS.TooMõõtühik(m_Mõõtühik));

                // After merging, only one entry can equal the new value, so this selects the stop
                // just added.
                if (cMõõt.m_nMõõt == cTab.m_mVÄÄRTUS.m_nMõõt)
                    TabelduskohtLiitboks.SelectedIndex = i;
            }
        }

        private void TühjendaNupp_Click(object sender, EventArgs e)
        {
            if (TabelduskohtLiitboks.SelectedIndex != -1)
            {
                // Items and m_arrTAB share indexes, so the selected index removes the matching
                // stop.
                m_PARAGRAAF.m_arrTAB.RemoveAt(TabelduskohtLiitboks.SelectedIndex);
                TabelduskohtLiitboks.SelectedIndex = -1;

                TabelduskohtLiitboks.Items.Clear();
                for (int i = 0; i < m_PARAGRAAF.m_arrTAB.Count; i++)
                {
                    PARTAB cTab = m_PARAGRAAF.m_arrTAB[i];
                    TabelduskohtLiitboks.Items.Add(cTab.m_mVÄÄRTUS.TooMõõtühik(m_Mõõtühik));
                    // Setting the selection on every pass leaves the last stop selected, or none
                    // when the list is now empty.
                    TabelduskohtLiitboks.SelectedIndex = i;
                }
            }
        }

        private void TühjendaKõikNupp_Click(object sender, EventArgs e)
        {
            // Clears both the stops and the shown items so the two stay in step.
            m_PARAGRAAF.m_arrTAB.Clear();
            TabelduskohtLiitboks.Items.Clear();
        }

        private void OKNupp_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal dialog. Cancel closes it through its own
            // DialogResult, with no handler.
            this.DialogResult = DialogResult.OK;
        }

        private void TabelduskohtLiitboks_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (TabelduskohtLiitboks.SelectedIndex == -1)
            {
                TühjendaNupp.Enabled = false;
            }
            else
            {
                TühjendaNupp.Enabled = true;
            }
        }

        private void TabelduskohtLiitboks_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter repeats the Set button's steps: parse, add, sort, merge, rebuild and select
            // the new stop.
            if (e.KeyCode == Keys.Enter)
            {
                // otsustame, kas mõõdu saab
                string strMõõt = TabelduskohtLiitboks.Text;
                MÕÕT cMõõt = new MÕÕT();

                if (!cMõõt.SätiMõõt(strMõõt, m_Mõõtühik))
                    return;

                PARTAB cUusTab = new PARTAB();
                cUusTab.m_mVÄÄRTUS = cMõõt;

                // lisa mõõt
                m_PARAGRAAF.m_arrTAB.Add(cUusTab);

                // järjesta mõõdud
                m_PARAGRAAF.m_arrTAB.Sort(delegate (PARTAB p1, PARTAB p2)
                {
                    return p1.m_mVÄÄRTUS.m_nMõõt.CompareTo(p2.m_mVÄÄRTUS.m_nMõõt);
                });

                // kustuta topelt mõõdud
                bool bNextIt;
                do
                {
                    bNextIt = false;
                    for (int i = 0; i < m_PARAGRAAF.m_arrTAB.Count; i++)
                    {
                        if (i + 1 < m_PARAGRAAF.m_arrTAB.Count)
                        {
                            if (m_PARAGRAAF.m_arrTAB[i].m_mVÄÄRTUS.m_nMõõt == m_PARAGRAAF.m_arrTAB[i + 1].m_mVÄÄRTUS.m_nMõõt)
                            {
                                m_PARAGRAAF.m_arrTAB.RemoveAt(i);
                                bNextIt = true;
                                break;
                            }
                        }
                    }
                } while (bNextIt);

                TabelduskohtLiitboks.Items.Clear();
                for (int i = 0; i < m_PARAGRAAF.m_arrTAB.Count; i++)
                {
                    PARTAB cTab = m_PARAGRAAF.m_arrTAB[i];
                    TabelduskohtLiitboks.Items.Add(cTab.m_mVÄÄRTUS.TooMõõtühik(m_Mõõtühik));

                    if (cMõõt.m_nMõõt == cTab.m_mVÄÄRTUS.m_nMõõt)
                        TabelduskohtLiitboks.SelectedIndex = i;
                }

                // Keeps the Enter key from being passed on to the combo box.
                e.SuppressKeyPress = true;
            }
        }

        private void TabelduskohtLiitboks_TextChanged(object sender, EventArgs e)
        {
            // Set is enabled for any non-empty text. Whether the text is a valid measure is
            // checked only when Set or Enter runs.
            if (TabelduskohtLiitboks.Text == "")
            {
                SeaNupp.Enabled = false;
            }
            else
            {
                SeaNupp.Enabled = true;
            }
        }
        public LÕIK Paragraaf => m_PARAGRAAF;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The combo box uses the Simple style, so the list of stops stays visible under the edit
        /// field.
        /// </summary>
        private void InitializeComponent()
        {
            this.Grupp1 = new System.Windows.Forms.GroupBox();
            this.TühjendaKõikNupp = new System.Windows.Forms.Button();
            this.TühjendaNupp = new System.Windows.Forms.Button();
            this.SeaNupp = new System.Windows.Forms.Button();
            this.TabelduskohtLiitboks = new System.Windows.Forms.ComboBox();
            this.OKNupp = new System.Windows.Forms.Button();
            this.LoobuNupp = new System.Windows.Forms.Button();
            this.Grupp1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Grupp1
            // 
            this.Grupp1.Controls.Add(this.TühjendaKõikNupp);
            this.Grupp1.Controls.Add(this.TühjendaNupp);
            this.Grupp1.Controls.Add(this.SeaNupp);
            this.Grupp1.Controls.Add(this.TabelduskohtLiitboks);
            this.Grupp1.Location = new System.Drawing.Point(12, 12);
            this.Grupp1.Name = "Grupp1";
            this.Grupp1.Size = new System.Drawing.Size(290, 210);
            this.Grupp1.TabIndex = 0;
            this.Grupp1.TabStop = false;
            this.Grupp1.Text = "Tabulation places";
            // 
            // TühjendaKõikNupp
            // 
            this.TühjendaKõikNupp.Location = new System.Drawing.Point(168, 179);
            this.TühjendaKõikNupp.Name = "TühjendaKõikNupp";
            this.TühjendaKõikNupp.Size = new System.Drawing.Size(116, 23);
            this.TühjendaKõikNupp.TabIndex = 3;
            this.TühjendaKõikNupp.Text = "Clear all";
            this.TühjendaKõikNupp.UseVisualStyleBackColor = true;
            this.TühjendaKõikNupp.Click += new System.EventHandler(this.TühjendaKõikNupp_Click);
            // 
            // TühjendaNupp
            // 
            this.TühjendaNupp.Location = new System.Drawing.Point(87, 179);
            this.TühjendaNupp.Name = "TühjendaNupp";
            this.TühjendaNupp.Size = new System.Drawing.Size(75, 23);
            this.TühjendaNupp.TabIndex = 2;
            this.TühjendaNupp.Text = "Clear";
            this.TühjendaNupp.UseVisualStyleBackColor = true;
            this.TühjendaNupp.Click += new System.EventHandler(this.TühjendaNupp_Click);
            // 
            // SeaNupp
            // 
            this.SeaNupp.Location = new System.Drawing.Point(6, 179);
            this.SeaNupp.Name = "SeaNupp";
            this.SeaNupp.Size = new System.Drawing.Size(75, 23);
            this.SeaNupp.TabIndex = 1;
            this.SeaNupp.Text = "Set";
            this.SeaNupp.UseVisualStyleBackColor = true;
            this.SeaNupp.Click += new System.EventHandler(this.SeaNupp_Click);
            // 
            // TabelduskohtLiitboks
            // 
            this.TabelduskohtLiitboks.DropDownStyle = System.Windows.Forms.ComboBoxStyle.Simple;
            this.TabelduskohtLiitboks.FormattingEnabled = true;
            this.TabelduskohtLiitboks.Location = new System.Drawing.Point(6, 21);
            this.TabelduskohtLiitboks.Name = "TabelduskohtLiitboks";
            this.TabelduskohtLiitboks.Size = new System.Drawing.Size(180, 152);
            this.TabelduskohtLiitboks.TabIndex = 0;
            this.TabelduskohtLiitboks.SelectedIndexChanged += new System.EventHandler(this.TabelduskohtLiitboks_SelectedIndexChanged);
            this.TabelduskohtLiitboks.TextChanged += new System.EventHandler(this.TabelduskohtLiitboks_TextChanged);
            this.TabelduskohtLiitboks.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TabelduskohtLiitboks_KeyDown);
            // Enter in the box adds the typed stop, it does not press the OK button
            this.TabelduskohtLiitboks.PreviewKeyDown += delegate (object sender, PreviewKeyDownEventArgs e) { e.IsInputKey |= e.KeyCode == Keys.Enter; };
            // 
            // OKNupp
            // 
            this.OKNupp.Location = new System.Drawing.Point(146, 268);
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
            this.LoobuNupp.Location = new System.Drawing.Point(227, 268);
            this.LoobuNupp.Name = "LoobuNupp";
            this.LoobuNupp.Size = new System.Drawing.Size(75, 23);
            this.LoobuNupp.TabIndex = 2;
            this.LoobuNupp.Text = "Cancel";
            this.LoobuNupp.UseVisualStyleBackColor = true;
            // 
            // TabelduskohadDlg
            // 
            this.AcceptButton = this.OKNupp;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.LoobuNupp;
            this.ClientSize = new System.Drawing.Size(316, 303);
            this.Controls.Add(this.LoobuNupp);
            this.Controls.Add(this.OKNupp);
            this.Controls.Add(this.Grupp1);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TabelduskohadDlg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Tabulation places";
            this.Grupp1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
