/*
 * Shows a fixed-size about box with three labels and a Close button. The button's Cancel result,
 * also set as CancelButton, closes the form, so there is no handler code.
 */
using System;
using System.Windows.Forms;

namespace PDF_Builder.dialoog {
	public class MidagiDlg : System.Windows.Forms.Form {

		public MidagiDlg() {
			InitializeComponent();
    }

    #region Windows Form Designer generated code
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Label Pealdis1;
    private System.Windows.Forms.Label Pealdis2;
    private System.Windows.Forms.Label Pealdis3;
    private System.Windows.Forms.Button SulgeNupp;

    /// <summary>
    /// Clean up all used resources.
    /// </summary>
    protected override void Dispose(bool disposing) {
      // The designer never assigns components here, so it stays null and only the base dispose
      // runs.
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
      this.Pealdis2 = new System.Windows.Forms.Label();
      this.Pealdis3 = new System.Windows.Forms.Label();
      this.SulgeNupp = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // Pealdis1
      // 
      this.Pealdis1.AutoSize = true;
      this.Pealdis1.Location = new System.Drawing.Point(89, 11);
      this.Pealdis1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.Pealdis1.Name = "Pealdis1";
      this.Pealdis1.Size = new System.Drawing.Size(192, 16);
      this.Pealdis1.TabIndex = 0;
      this.Pealdis1.Text = "Copyright Example Author 2022";
      // 
      // Pealdis2
      // 
      this.Pealdis2.AutoSize = true;
      this.Pealdis2.Location = new System.Drawing.Point(140, 36);
      this.Pealdis2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.Pealdis2.Name = "Pealdis2";
      this.Pealdis2.Size = new System.Drawing.Size(73, 16);
      this.Pealdis2.TabIndex = 1;
      this.Pealdis2.Text = "Version 1.0";
      // 
      // Pealdis3
      // 
      this.Pealdis3.AutoSize = true;
      this.Pealdis3.Location = new System.Drawing.Point(101, 62);
      this.Pealdis3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.Pealdis3.Name = "Pealdis3";
      this.Pealdis3.Size = new System.Drawing.Size(170, 16);
      this.Pealdis3.TabIndex = 2;
      this.Pealdis3.Text = "Contact: author@mail.example";
      // 
      // SulgeNupp
      // 
      this.SulgeNupp.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.SulgeNupp.Location = new System.Drawing.Point(139, 155);
      this.SulgeNupp.Margin = new System.Windows.Forms.Padding(4);
      this.SulgeNupp.Name = "SulgeNupp";
      this.SulgeNupp.Size = new System.Drawing.Size(100, 28);
      this.SulgeNupp.TabIndex = 3;
      this.SulgeNupp.Text = "Close";
      this.SulgeNupp.UseVisualStyleBackColor = true;
      // 
      // MidagiDlg
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.SulgeNupp;
      this.ClientSize = new System.Drawing.Size(379, 198);
      this.Controls.Add(this.SulgeNupp);
      this.Controls.Add(this.Pealdis3);
      this.Controls.Add(this.Pealdis2);
      this.Controls.Add(this.Pealdis1);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Margin = new System.Windows.Forms.Padding(4);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "MidagiDlg";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "About PDF Builder";
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion
  }
}
