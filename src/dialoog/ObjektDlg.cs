/*
 * Lets the user edit an object's width and height in a default unit and returns the new size
 * through UusSuurus. The constructor puts each incoming dimension into m_nMõõt of a fresh MÕÕT and
 * shows it in that unit. The OK handler parses the boxes with SätiMõõt, converts them with
 * TooMõõt(100), and accepts them only if both are large enough.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PDF_Builder.element;

namespace PDF_Builder.dialoog {
  public class ObjektDlg : System.Windows.Forms.Form {

    private Size m_cSuurus100;
    private MÕÕT.MÕÕTÜHIK m_VaikeMõõtühik;
    /// <summary>
    /// Set on every OK attempt, even one rejected as too small, so read UusSuurus only after
    /// ShowDialog returns OK.
    /// </summary>
    private Size m_cUusSuurus;

    #region Vormi andmed
    public ObjektDlg(Size cSuurus100, MÕÕT.MÕÕTÜHIK VaikeMõõtühik) {
      
      InitializeComponent();

      m_cSuurus100 = cSuurus100;
      m_VaikeMõõtühik = VaikeMõõtühik;
      
      MÕÕT mLai = new MÕÕT();
      mLai.m_nMõõt = m_cSuurus100.Width;
      LaiusBoks.Text = mLai.TooMõõtühik(m_VaikeMõõtühik);
      MÕÕT mKõrg = new MÕÕT();
      mKõrg.m_nMõõt = m_cSuurus100.Height;
      KõrgusBoks.Text = mKõrg.TooMõõtühik(m_VaikeMõõtühik);
    }
    #endregion

    private void OKNupp_Click(object sender, EventArgs e) {

      int nLaius = 0;
      int nKõrgus = 0;
      MÕÕT mLaius = new MÕÕT();
      // A parse failure shows a message, focuses the box and returns with the form still open;
      // width is checked before height.
      if (mLaius.SätiMõõt(LaiusBoks.Text, m_VaikeMõõtühik)) {
        nLaius = mLaius.TooMõõt(100);
      } else {
        MessageBox.Show("Incorrect width!");
        LaiusBoks.Focus();
        return;
      }
      MÕÕT mKõrgus = new MÕÕT();
      if (mKõrgus.SätiMõõt(KõrgusBoks.Text, m_VaikeMõõtühik)) {
        nKõrgus = mKõrgus.TooMõõt(100);
      } else {
        MessageBox.Show("Incorrect height!");
        KõrgusBoks.Focus();
        return;
      }

      m_cUusSuurus = new Size(nLaius, nKõrgus);
      // Rejects either dimension below 4 in TooMõõt(100) units, so a width of 3 fails and 4
      // passes; no box is focused and the form stays open.
      if (m_cUusSuurus.Width < 4 || m_cUusSuurus.Height < 4) {
        MessageBox.Show("Size too small!");
        return;
      }
      DialogResult = DialogResult.OK;
    }
    public Size UusSuurus {
      get {
        return this.m_cUusSuurus;
      }
    }

    #region Windows Form Designer generated code
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.GroupBox Grupp1;
    private System.Windows.Forms.TextBox KõrgusBoks;
    private System.Windows.Forms.Label Pealdis2;
    private System.Windows.Forms.TextBox LaiusBoks;
    private System.Windows.Forms.Label Pealdis1;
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
      this.Grupp1 = new System.Windows.Forms.GroupBox();
      this.KõrgusBoks = new System.Windows.Forms.TextBox();
      this.Pealdis2 = new System.Windows.Forms.Label();
      this.LaiusBoks = new System.Windows.Forms.TextBox();
      this.Pealdis1 = new System.Windows.Forms.Label();
      this.OKNupp = new System.Windows.Forms.Button();
      this.LoobuNupp = new System.Windows.Forms.Button();
      this.Grupp1.SuspendLayout();
      this.SuspendLayout();
      // 
      // Grupp1
      // 
      this.Grupp1.Controls.Add(this.KõrgusBoks);
      this.Grupp1.Controls.Add(this.Pealdis2);
      this.Grupp1.Controls.Add(this.LaiusBoks);
      this.Grupp1.Controls.Add(this.Pealdis1);
      this.Grupp1.Location = new System.Drawing.Point(12, 12);
      this.Grupp1.Name = "Grupp1";
      this.Grupp1.Size = new System.Drawing.Size(310, 104);
      this.Grupp1.TabIndex = 0;
      this.Grupp1.TabStop = false;
      this.Grupp1.Text = "Object size";
      // 
      // KõrgusBoks
      // 
      this.KõrgusBoks.Location = new System.Drawing.Point(227, 26);
      this.KõrgusBoks.Name = "KõrgusBoks";
      this.KõrgusBoks.Size = new System.Drawing.Size(70, 22);
      this.KõrgusBoks.TabIndex = 3;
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
      // 
      // Pealdis1
      // 
      this.Pealdis1.AutoSize = true;
      this.Pealdis1.Location = new System.Drawing.Point(6, 29);
      this.Pealdis1.Name = "Pealdis1";
      this.Pealdis1.Size = new System.Drawing.Size(44, 16);
      this.Pealdis1.TabIndex = 0;
      this.Pealdis1.Text = "Width:";
      // 
      // OKNupp
      // 
      this.OKNupp.Location = new System.Drawing.Point(158, 156);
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
      this.LoobuNupp.Location = new System.Drawing.Point(247, 156);
      this.LoobuNupp.Name = "LoobuNupp";
      this.LoobuNupp.Size = new System.Drawing.Size(75, 23);
      this.LoobuNupp.TabIndex = 2;
      this.LoobuNupp.Text = "Cancel";
      this.LoobuNupp.UseVisualStyleBackColor = true;
      // 
      // ObjektDlg
      // 
      this.AcceptButton = this.OKNupp;
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.LoobuNupp;
      this.ClientSize = new System.Drawing.Size(334, 191);
      this.Controls.Add(this.LoobuNupp);
      this.Controls.Add(this.OKNupp);
      this.Controls.Add(this.Grupp1);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Margin = new System.Windows.Forms.Padding(4);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ObjektDlg";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Object";
      this.Grupp1.ResumeLayout(false);
      this.Grupp1.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion
  }
}
