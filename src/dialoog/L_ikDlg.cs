/*
 * Edits a paragraph's alignment, indents, spacing and line step in a modal form. The constructor
 * fills the controls. The OK handler writes them back into m_PARAGRAAF in form order and stops at
 * the first value that SätiMõõt or double.Parse rejects. It then checks the indents against m_LEHT
 * and sets DialogResult to OK only when all checks pass. Paragraaf returns the edited object.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using PDF_Builder.element;

namespace PDF_Builder.dialoog {
  public class LõikDlg : System.Windows.Forms.Form {

    /// <summary>
    /// Holds the result of Klooni, not the caller's object; all edits land here.
    /// </summary>
    private LÕIK m_PARAGRAAF;
    /// <summary>
    /// Unit for the indent boxes; the before and after boxes always use PUNKT.
    /// </summary>
    private MÕÕT.MÕÕTÜHIK m_Mõõtühik;
    private LEHT m_LEHT;
    private MÕÕT m_mTABULAATOR;

    public LõikDlg(LÕIK paragraaf, MÕÕT.MÕÕTÜHIK mõõtühik, LEHT leht, MÕÕT tabulaator) {
      
      InitializeComponent();

      m_PARAGRAAF = paragraaf.Klooni();
      m_Mõõtühik = mõõtühik;
      m_LEHT = leht;
      m_mTABULAATOR = tabulaator;

      // Alignment and line-step items sit one below their enum value (value 1 is the first item),
      // while the special-indent item equals its enum value; OKNupp_Click reverses the same
      // offsets.
      this.JoondusLiitboks.SelectedIndex = (int)m_PARAGRAAF.m_LÕIK.m_JOONDUS - 1;
      this.VasakBoks.Text = paragraaf.m_LÕIK.m_mVasak.TooMõõtühik(mõõtühik);
      this.ParemBoks.Text = paragraaf.m_LÕIK.m_mParem.TooMõõtühik(mõõtühik);
      this.EritaaneLiitboks.SelectedIndex = (int)paragraaf.m_LÕIK.m_TAANE;
      this.EritaaneBoks.Text = paragraaf.m_LÕIK.m_mTaandrida.TooMõõtühik(mõõtühik);
      this.EnneBoks.Text = paragraaf.m_LÕIK.m_mEnne.TooMõõtühik(MÕÕT.MÕÕTÜHIK.PUNKT);
      this.PärastBoks.Text = paragraaf.m_LÕIK.m_mPärast.TooMõõtühik(MÕÕT.MÕÕTÜHIK.PUNKT);
      this.ReasammLiitboks.SelectedIndex = (int)paragraaf.m_LÕIK.m_REAVAHE - 1;
      this.ReasammBoks.Text = paragraaf.m_LÕIK.m_dMitmekordne.ToString();
    }
    private void OKNupp_Click(object sender, System.EventArgs e) {
      m_PARAGRAAF.m_LÕIK.m_JOONDUS = (PARLÕIK.JOONDUS)(JoondusLiitboks.SelectedIndex + 1);

      // A failing field shows a message, focuses its box and returns with the form still open;
      // fields written before it stay changed until the next try.
      if (!m_PARAGRAAF.m_LÕIK.m_mVasak.SätiMõõt(VasakBoks.Text, m_Mõõtühik)) {
        MessageBox.Show("Left value incorrect!");
        VasakBoks.Focus();
        return;
      }

      if (!m_PARAGRAAF.m_LÕIK.m_mParem.SätiMõõt(ParemBoks.Text, m_Mõõtühik)) {
        MessageBox.Show("Right value incorrect!");
        ParemBoks.Focus();
        return;
      }

      m_PARAGRAAF.m_LÕIK.m_TAANE = (PARLÕIK.TAANE)(this.EritaaneLiitboks.SelectedIndex);

      if (!m_PARAGRAAF.m_LÕIK.m_mTaandrida.SätiMõõt(EritaaneBoks.Text, m_Mõõtühik)) {
        MessageBox.Show("Special value incorrect!");
        EritaaneBoks.Focus();
        return;
      }

      if(!m_PARAGRAAF.m_LÕIK.m_mEnne.SätiMõõt(EnneBoks.Text, MÕÕT.MÕÕTÜHIK.PUNKT)) {
        MessageBox.Show("The value before is incorrect!");
        EnneBoks.Focus(); 
        return;
      }

      if(!m_PARAGRAAF.m_LÕIK.m_mPärast.SätiMõõt(PärastBoks.Text, MÕÕT.MÕÕTÜHIK.PUNKT)){
        MessageBox.Show("After the value is incorrect!");
        PärastBoks.Focus(); 
        return;
      }

      this.m_PARAGRAAF.m_LÕIK.m_REAVAHE = (PARLÕIK.REAVAHE) (ReasammLiitboks.SelectedIndex + 1);
      try {
        // Parsed with the current culture; any exception counts as bad input.
        this.m_PARAGRAAF.m_LÕIK.m_dMitmekordne = double.Parse(ReasammBoks.Text);
      } catch {
        MessageBox.Show("Row step value incorrect!");
        ReasammBoks.Focus();
        return;
      }

      // Limits compare the integers TooMõõt(100) returns: left plus the page's m_mVasak must be at
      // least zero, and left plus special at most m_mLaius, so left 500 and special 300 against
      // 700 fail.
      int nVasak = m_PARAGRAAF.m_LÕIK.m_mVasak.TooMõõt(100);
      if (nVasak + m_LEHT.m_mVasak.TooMõõt(100) < 0 || nVasak + m_PARAGRAAF.m_LÕIK.m_mTaandrida.TooMõõt(100) > m_LEHT.m_mLaius.TooMõõt(100)) {
        MessageBox.Show("The left indent does not fit within the bounds!");
        VasakBoks.Focus();
        return;
      }
    
      int nParem = m_PARAGRAAF.m_LÕIK.m_mParem.TooMõõt(100);
      // Right indent plus the page's m_mParem must be at least zero, and the right indent alone at
      // most m_mLaius.
      if (nParem + m_LEHT.m_mParem.TooMõõt(100) < 0 || nParem > m_LEHT.m_mLaius.TooMõõt(100)) {
        MessageBox.Show("The right indent does not fit within the bounds!");
        ParemBoks.Focus();
        return;
      }

      int nEritaane = m_PARAGRAAF.m_LÕIK.m_mTaandrida.TooMõõt(100);
      // Same two limits seen from the special indent: a negative value passes as long as adding
      // the page's m_mVasak keeps it at zero or above.
      if (nEritaane + m_LEHT.m_mVasak.TooMõõt(100) < 0 || nEritaane + m_PARAGRAAF.m_LÕIK.m_mVasak.TooMõõt(100) > m_LEHT.m_mLaius.TooMõõt(100)) {
        MessageBox.Show("The special one does not fit within the limits!");
        EritaaneBoks.Focus();
        return;
      }

      // Closes the modal form; ShowDialog then returns OK.
      DialogResult = DialogResult.OK;
    }
    public LÕIK Paragraaf {
      get {
        return this.m_PARAGRAAF;
      }
    }
    private void TabelduskohadNupp_Click(object sender, EventArgs e) {
      // This dialog sees m_PARAGRAAF as OK last wrote it, not the unsaved box text; the boxes keep
      // their text and apply to the new object on OK.
      TabelduskohadDlg oTabelduskohadDialoog = new TabelduskohadDlg(this.m_PARAGRAAF, this.m_Mõõtühik);
      if (oTabelduskohadDialoog.ShowDialog() == DialogResult.OK) {
        // On cancel the current working object is kept.
        this.m_PARAGRAAF = oTabelduskohadDialoog.Paragraaf.Klooni();
      }
    }

    #region Windows Form Designer generated code
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label Pealdis1;
    private System.Windows.Forms.ComboBox JoondusLiitboks;
    private System.Windows.Forms.GroupBox Grupp1;
    private System.Windows.Forms.TextBox EritaaneBoks;
    private System.Windows.Forms.Label Pealdis5;
    private System.Windows.Forms.ComboBox EritaaneLiitboks;
    private System.Windows.Forms.Label Pealdis4;
    private System.Windows.Forms.TextBox ParemBoks;
    private System.Windows.Forms.Label Pealdis3;
    private System.Windows.Forms.TextBox VasakBoks;
    private System.Windows.Forms.Label Pealdis2;
    private System.Windows.Forms.GroupBox Grupp2;
    private System.Windows.Forms.TextBox ReasammBoks;
    private System.Windows.Forms.Label Pealdis9;
    private System.Windows.Forms.ComboBox ReasammLiitboks;
    private System.Windows.Forms.Label Pealdis8;
    private System.Windows.Forms.TextBox PärastBoks;
    private System.Windows.Forms.Label Pealdis7;
    private System.Windows.Forms.TextBox EnneBoks;
    private System.Windows.Forms.Label Pealdis6;
    private System.Windows.Forms.Button TabelduskohadNupp;
    private System.Windows.Forms.Button OKNupp;
    private System.Windows.Forms.Button LoobuNupp;

    /// <summary>
    /// Clean up all used resources.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not change with editor.
    /// 
    /// </summary>
    private void InitializeComponent() {
      this.Pealdis1 = new System.Windows.Forms.Label();
      this.JoondusLiitboks = new System.Windows.Forms.ComboBox();
      this.Grupp1 = new System.Windows.Forms.GroupBox();
      this.EritaaneBoks = new System.Windows.Forms.TextBox();
      this.Pealdis5 = new System.Windows.Forms.Label();
      this.EritaaneLiitboks = new System.Windows.Forms.ComboBox();
      this.Pealdis4 = new System.Windows.Forms.Label();
      this.ParemBoks = new System.Windows.Forms.TextBox();
      this.Pealdis3 = new System.Windows.Forms.Label();
      this.VasakBoks = new System.Windows.Forms.TextBox();
      this.Pealdis2 = new System.Windows.Forms.Label();
      this.Grupp2 = new System.Windows.Forms.GroupBox();
      this.ReasammBoks = new System.Windows.Forms.TextBox();
      this.Pealdis9 = new System.Windows.Forms.Label();
      this.ReasammLiitboks = new System.Windows.Forms.ComboBox();
      this.Pealdis8 = new System.Windows.Forms.Label();
      this.PärastBoks = new System.Windows.Forms.TextBox();
      this.Pealdis7 = new System.Windows.Forms.Label();
      this.EnneBoks = new System.Windows.Forms.TextBox();
      this.Pealdis6 = new System.Windows.Forms.Label();
      this.TabelduskohadNupp = new System.Windows.Forms.Button();
      this.OKNupp = new System.Windows.Forms.Button();
      this.LoobuNupp = new System.Windows.Forms.Button();
      this.Grupp1.SuspendLayout();
      this.Grupp2.SuspendLayout();
      this.SuspendLayout();
      // 
      // Pealdis1
      // 
      this.Pealdis1.AutoSize = true;
      this.Pealdis1.Location = new System.Drawing.Point(12, 9);
      this.Pealdis1.Name = "Pealdis1";
      this.Pealdis1.Size = new System.Drawing.Size(103, 16);
      this.Pealdis1.TabIndex = 0;
      this.Pealdis1.Text = "Horisontal align:";
      // 
      // JoondusLiitboks
      // 
      this.JoondusLiitboks.FormattingEnabled = true;
      this.JoondusLiitboks.Items.AddRange(new object[] {
            "Left",
            "Center",
            "Right",
            "Justify"});
      this.JoondusLiitboks.Location = new System.Drawing.Point(15, 28);
      this.JoondusLiitboks.Name = "JoondusLiitboks";
      this.JoondusLiitboks.Size = new System.Drawing.Size(280, 24);
      this.JoondusLiitboks.TabIndex = 1;
      // 
      // Grupp1
      // 
      this.Grupp1.Controls.Add(this.EritaaneBoks);
      this.Grupp1.Controls.Add(this.Pealdis5);
      this.Grupp1.Controls.Add(this.EritaaneLiitboks);
      this.Grupp1.Controls.Add(this.Pealdis4);
      this.Grupp1.Controls.Add(this.ParemBoks);
      this.Grupp1.Controls.Add(this.Pealdis3);
      this.Grupp1.Controls.Add(this.VasakBoks);
      this.Grupp1.Controls.Add(this.Pealdis2);
      this.Grupp1.Location = new System.Drawing.Point(15, 69);
      this.Grupp1.Name = "Grupp1";
      this.Grupp1.Size = new System.Drawing.Size(374, 106);
      this.Grupp1.TabIndex = 2;
      this.Grupp1.TabStop = false;
      this.Grupp1.Text = "Indent";
      // 
      // EritaaneBoks
      // 
      this.EritaaneBoks.Location = new System.Drawing.Point(288, 59);
      this.EritaaneBoks.Name = "EritaaneBoks";
      this.EritaaneBoks.Size = new System.Drawing.Size(70, 22);
      this.EritaaneBoks.TabIndex = 7;
      // 
      // Pealdis5
      // 
      this.Pealdis5.AutoSize = true;
      this.Pealdis5.Location = new System.Drawing.Point(285, 29);
      this.Pealdis5.Name = "Pealdis5";
      this.Pealdis5.Size = new System.Drawing.Size(63, 16);
      this.Pealdis5.TabIndex = 6;
      this.Pealdis5.Text = "Measure:";
      // 
      // EritaaneLiitboks
      // 
      this.EritaaneLiitboks.FormattingEnabled = true;
      this.EritaaneLiitboks.Items.AddRange(new object[] {
            "(none)",
            "Front row",
            "Par indentation"});
      this.EritaaneLiitboks.Location = new System.Drawing.Point(156, 59);
      this.EritaaneLiitboks.Name = "EritaaneLiitboks";
      this.EritaaneLiitboks.Size = new System.Drawing.Size(121, 24);
      this.EritaaneLiitboks.TabIndex = 5;
      // 
      // Pealdis4
      // 
      this.Pealdis4.AutoSize = true;
      this.Pealdis4.Location = new System.Drawing.Point(153, 29);
      this.Pealdis4.Name = "Pealdis4";
      this.Pealdis4.Size = new System.Drawing.Size(73, 16);
      this.Pealdis4.TabIndex = 4;
      this.Pealdis4.Text = "Especially:";
      // 
      // ParemBoks
      // 
      this.ParemBoks.Location = new System.Drawing.Point(63, 59);
      this.ParemBoks.Name = "ParemBoks";
      this.ParemBoks.Size = new System.Drawing.Size(70, 22);
      this.ParemBoks.TabIndex = 3;
      // 
      // Pealdis3
      // 
      this.Pealdis3.AutoSize = true;
      this.Pealdis3.Location = new System.Drawing.Point(6, 62);
      this.Pealdis3.Name = "Pealdis3";
      this.Pealdis3.Size = new System.Drawing.Size(41, 16);
      this.Pealdis3.TabIndex = 2;
      this.Pealdis3.Text = "Right:";
      // 
      // VasakBoks
      // 
      this.VasakBoks.Location = new System.Drawing.Point(63, 26);
      this.VasakBoks.Name = "VasakBoks";
      this.VasakBoks.Size = new System.Drawing.Size(70, 22);
      this.VasakBoks.TabIndex = 1;
      // 
      // Pealdis2
      // 
      this.Pealdis2.AutoSize = true;
      this.Pealdis2.Location = new System.Drawing.Point(6, 29);
      this.Pealdis2.Name = "Pealdis2";
      this.Pealdis2.Size = new System.Drawing.Size(31, 16);
      this.Pealdis2.TabIndex = 0;
      this.Pealdis2.Text = "Left:";
      // 
      // Grupp2
      // 
      this.Grupp2.Controls.Add(this.ReasammBoks);
      this.Grupp2.Controls.Add(this.Pealdis9);
      this.Grupp2.Controls.Add(this.ReasammLiitboks);
      this.Grupp2.Controls.Add(this.Pealdis8);
      this.Grupp2.Controls.Add(this.PärastBoks);
      this.Grupp2.Controls.Add(this.Pealdis7);
      this.Grupp2.Controls.Add(this.EnneBoks);
      this.Grupp2.Controls.Add(this.Pealdis6);
      this.Grupp2.Location = new System.Drawing.Point(15, 193);
      this.Grupp2.Name = "Grupp2";
      this.Grupp2.Size = new System.Drawing.Size(374, 106);
      this.Grupp2.TabIndex = 3;
      this.Grupp2.TabStop = false;
      this.Grupp2.Text = "Steps";
      // 
      // ReasammBoks
      // 
      this.ReasammBoks.Location = new System.Drawing.Point(288, 61);
      this.ReasammBoks.Name = "ReasammBoks";
      this.ReasammBoks.Size = new System.Drawing.Size(70, 22);
      this.ReasammBoks.TabIndex = 7;
      // 
      // Pealdis9
      // 
      this.Pealdis9.AutoSize = true;
      this.Pealdis9.Location = new System.Drawing.Point(285, 30);
      this.Pealdis9.Name = "Pealdis9";
      this.Pealdis9.Size = new System.Drawing.Size(63, 16);
      this.Pealdis9.TabIndex = 6;
      this.Pealdis9.Text = "Measure:";
      // 
      // ReasammLiitboks
      // 
      this.ReasammLiitboks.FormattingEnabled = true;
      this.ReasammLiitboks.Items.AddRange(new object[] {
            "Single",
            "Half past",
            "Double",
            "Multiple"});
      this.ReasammLiitboks.Location = new System.Drawing.Point(156, 61);
      this.ReasammLiitboks.Name = "ReasammLiitboks";
      this.ReasammLiitboks.Size = new System.Drawing.Size(121, 24);
      this.ReasammLiitboks.TabIndex = 5;
      // 
      // Pealdis8
      // 
      this.Pealdis8.AutoSize = true;
      this.Pealdis8.Location = new System.Drawing.Point(153, 30);
      this.Pealdis8.Name = "Pealdis8";
      this.Pealdis8.Size = new System.Drawing.Size(66, 16);
      this.Pealdis8.TabIndex = 4;
      this.Pealdis8.Text = "Row step:";
      // 
      // PärastBoks
      // 
      this.PärastBoks.Location = new System.Drawing.Point(63, 61);
      this.PärastBoks.Name = "PärastBoks";
      this.PärastBoks.Size = new System.Drawing.Size(70, 22);
      this.PärastBoks.TabIndex = 3;
      // 
      // Pealdis7
      // 
      this.Pealdis7.AutoSize = true;
      this.Pealdis7.Location = new System.Drawing.Point(6, 64);
      this.Pealdis7.Name = "Pealdis7";
      this.Pealdis7.Size = new System.Drawing.Size(37, 16);
      this.Pealdis7.TabIndex = 2;
      this.Pealdis7.Text = "After:";
      // 
      // EnneBoks
      // 
      this.EnneBoks.Location = new System.Drawing.Point(63, 27);
      this.EnneBoks.Name = "EnneBoks";
      this.EnneBoks.Size = new System.Drawing.Size(70, 22);
      this.EnneBoks.TabIndex = 1;
      // 
      // Pealdis6
      // 
      this.Pealdis6.AutoSize = true;
      this.Pealdis6.Location = new System.Drawing.Point(6, 30);
      this.Pealdis6.Name = "Pealdis6";
      this.Pealdis6.Size = new System.Drawing.Size(50, 16);
      this.Pealdis6.TabIndex = 0;
      this.Pealdis6.Text = "Before:";
      // 
      // TabelduskohadNupp
      // 
      this.TabelduskohadNupp.Location = new System.Drawing.Point(15, 336);
      this.TabelduskohadNupp.Name = "TabelduskohadNupp";
      this.TabelduskohadNupp.Size = new System.Drawing.Size(140, 23);
      this.TabelduskohadNupp.TabIndex = 4;
      this.TabelduskohadNupp.Text = "Tabulation places...";
      this.TabelduskohadNupp.UseVisualStyleBackColor = true;
      this.TabelduskohadNupp.Click += new System.EventHandler(this.TabelduskohadNupp_Click);
      // 
      // OKNupp
      // 
      this.OKNupp.Location = new System.Drawing.Point(233, 336);
      this.OKNupp.Name = "OKNupp";
      this.OKNupp.Size = new System.Drawing.Size(75, 23);
      this.OKNupp.TabIndex = 5;
      this.OKNupp.Text = "OK";
      this.OKNupp.UseVisualStyleBackColor = true;
      this.OKNupp.Click += new System.EventHandler(this.OKNupp_Click);
      // 
      // LoobuNupp
      // 
      this.LoobuNupp.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.LoobuNupp.Location = new System.Drawing.Point(314, 336);
      this.LoobuNupp.Name = "LoobuNupp";
      this.LoobuNupp.Size = new System.Drawing.Size(75, 23);
      this.LoobuNupp.TabIndex = 6;
      this.LoobuNupp.Text = "Cancel";
      this.LoobuNupp.UseVisualStyleBackColor = true;
      // 
      // LõikDlg
      // 
      this.AcceptButton = this.OKNupp;
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.LoobuNupp;
      this.ClientSize = new System.Drawing.Size(405, 371);
      this.Controls.Add(this.LoobuNupp);
      this.Controls.Add(this.OKNupp);
      this.Controls.Add(this.TabelduskohadNupp);
      this.Controls.Add(this.Grupp2);
      this.Controls.Add(this.Grupp1);
      this.Controls.Add(this.JoondusLiitboks);
      this.Controls.Add(this.Pealdis1);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Margin = new System.Windows.Forms.Padding(4);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "LõikDlg";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Section";
      this.Grupp1.ResumeLayout(false);
      this.Grupp1.PerformLayout();
      this.Grupp2.ResumeLayout(false);
      this.Grupp2.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
