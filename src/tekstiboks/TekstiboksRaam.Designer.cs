namespace PDF_Builder.tekstiboks
{
    partial class TekstiboksRaam
    {
        private System.ComponentModel.IContainer components = null;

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
            this.Tööriistariba = new System.Windows.Forms.ToolStrip();
            this.KirjatüüpLiit = new System.Windows.Forms.ToolStripComboBox();
            this.KirjasuurusLiit = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.PaksNupp = new System.Windows.Forms.ToolStripButton();
            this.KaldkiriNupp = new System.Windows.Forms.ToolStripButton();
            this.AllaJoonitudNupp = new System.Windows.Forms.ToolStripButton();
            this.LäbiJoonitudNupp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.AlaindeksNupp = new System.Windows.Forms.ToolStripButton();
            this.ÜlaindeksNupp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.JoondusVasakNupp = new System.Windows.Forms.ToolStripButton();
            this.JoondusKeskelNupp = new System.Windows.Forms.ToolStripButton();
            this.JoondusParemalNupp = new System.Windows.Forms.ToolStripButton();
            this.JoondusRööbitiNupp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.EsiletõstNupp = new System.Windows.Forms.ToolStripButton();
            this.KirjavärvNupp = new System.Windows.Forms.ToolStripButton();
            this.Tööriistariba.SuspendLayout();
            this.SuspendLayout();
            // 
            // Tööriistariba
            // 
            this.Tööriistariba.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.KirjatüüpLiit,
            this.KirjasuurusLiit,
            this.toolStripSeparator1,
            this.PaksNupp,
            this.KaldkiriNupp,
            this.AllaJoonitudNupp,
            this.LäbiJoonitudNupp,
            this.toolStripSeparator2,
            this.AlaindeksNupp,
            this.ÜlaindeksNupp,
            this.toolStripSeparator4,
            this.JoondusVasakNupp,
            this.JoondusKeskelNupp,
            this.JoondusParemalNupp,
            this.JoondusRööbitiNupp,
            this.toolStripSeparator3,
            this.EsiletõstNupp,
            this.KirjavärvNupp});
            this.Tööriistariba.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.Tööriistariba.Location = new System.Drawing.Point(0, 0);
            this.Tööriistariba.Name = "Tööriistariba";
            this.Tööriistariba.Size = new System.Drawing.Size(368, 46);
            this.Tööriistariba.TabIndex = 0;
            this.Tööriistariba.Text = "toolStrip1";
            // 
            // KirjatüüpLiit
            // 
            this.KirjatüüpLiit.Name = "KirjatüüpLiit";
            this.KirjatüüpLiit.Size = new System.Drawing.Size(180, 23);
            this.KirjatüüpLiit.ToolTipText = "Font";
            this.KirjatüüpLiit.SelectedIndexChanged += new System.EventHandler(this.KirjatüüpLiit_SelectedIndexChanged);
            this.KirjatüüpLiit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KirjatüüpLiit_KeyDown);
            // 
            // KirjasuurusLiit
            // 
            this.KirjasuurusLiit.Items.AddRange(new object[] {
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
            this.KirjasuurusLiit.Name = "KirjasuurusLiit";
            this.KirjasuurusLiit.Size = new System.Drawing.Size(75, 23);
            this.KirjasuurusLiit.ToolTipText = "Size";
            this.KirjasuurusLiit.SelectedIndexChanged += new System.EventHandler(this.KirjasuurusLiit_SelectedIndexChanged);
            this.KirjasuurusLiit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KirjasuurusLiit_KeyDown);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
            // 
            // PaksNupp
            // 
            this.PaksNupp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.PaksNupp.Image = global::PDF_Builder.Properties.Resources.paks;
            this.PaksNupp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.PaksNupp.Name = "PaksNupp";
            this.PaksNupp.Size = new System.Drawing.Size(23, 20);
            this.PaksNupp.Text = "Bold";
            this.PaksNupp.Click += new System.EventHandler(this.PaksNupp_Click);
            // 
            // KaldkiriNupp
            // 
            this.KaldkiriNupp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.KaldkiriNupp.Image = global::PDF_Builder.Properties.Resources.kaldkiri;
            this.KaldkiriNupp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.KaldkiriNupp.Name = "KaldkiriNupp";
            this.KaldkiriNupp.Size = new System.Drawing.Size(23, 20);
            this.KaldkiriNupp.Text = "Italic";
            this.KaldkiriNupp.Click += new System.EventHandler(this.KaldkiriNupp_Click);
            // 
            // AllaJoonitudNupp
            // 
            this.AllaJoonitudNupp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AllaJoonitudNupp.Image = global::PDF_Builder.Properties.Resources.allajoonitud;
            this.AllaJoonitudNupp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AllaJoonitudNupp.Name = "AllaJoonitudNupp";
            this.AllaJoonitudNupp.Size = new System.Drawing.Size(23, 20);
            this.AllaJoonitudNupp.Text = "Underline";
            this.AllaJoonitudNupp.Click += new System.EventHandler(this.AllaJoonitudNupp_Click);
            // 
            // LäbiJoonitudNupp
            // 
            this.LäbiJoonitudNupp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.LäbiJoonitudNupp.Image = global::PDF_Builder.Properties.Resources.läbijoonitud;
            this.LäbiJoonitudNupp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.LäbiJoonitudNupp.Name = "LäbiJoonitudNupp";
            this.LäbiJoonitudNupp.Size = new System.Drawing.Size(23, 20);
            this.LäbiJoonitudNupp.Text = "StriketOut";
            this.LäbiJoonitudNupp.Click += new System.EventHandler(this.LäbiJoonitudNupp_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 23);
            // 
            // AlaindeksNupp
            // 
            this.AlaindeksNupp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AlaindeksNupp.Image = global::PDF_Builder.Properties.Resources.alaindeks;
            this.AlaindeksNupp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AlaindeksNupp.Name = "AlaindeksNupp";
            this.AlaindeksNupp.Size = new System.Drawing.Size(23, 20);
            this.AlaindeksNupp.Text = "Sub";
            this.AlaindeksNupp.Click += new System.EventHandler(this.AlaindeksNupp_Click);
            // 
            // ÜlaindeksNupp
            // 
            this.ÜlaindeksNupp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ÜlaindeksNupp.Image = global::PDF_Builder.Properties.Resources.ülaindeks;
            this.ÜlaindeksNupp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ÜlaindeksNupp.Name = "ÜlaindeksNupp";
            this.ÜlaindeksNupp.Size = new System.Drawing.Size(23, 20);
            this.ÜlaindeksNupp.Text = "Sup";
            this.ÜlaindeksNupp.Click += new System.EventHandler(this.ÜlaindeksNupp_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 23);
            // 
            // JoondusVasakNupp
            // 
            this.JoondusVasakNupp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.JoondusVasakNupp.Image = global::PDF_Builder.Properties.Resources.joondusvasakul;
            this.JoondusVasakNupp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.JoondusVasakNupp.Name = "JoondusVasakNupp";
            this.JoondusVasakNupp.Size = new System.Drawing.Size(23, 20);
            this.JoondusVasakNupp.Text = "Left";
            this.JoondusVasakNupp.Click += new System.EventHandler(this.JoondusVasakNupp_Click);
            // 
            // JoondusKeskelNupp
            // 
            this.JoondusKeskelNupp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.JoondusKeskelNupp.Image = global::PDF_Builder.Properties.Resources.joonduskeskel;
            this.JoondusKeskelNupp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.JoondusKeskelNupp.Name = "JoondusKeskelNupp";
            this.JoondusKeskelNupp.Size = new System.Drawing.Size(23, 20);
            this.JoondusKeskelNupp.Text = "Center";
            this.JoondusKeskelNupp.Click += new System.EventHandler(this.JoondusKeskelNupp_Click);
            // 
            // JoondusParemalNupp
            // 
            this.JoondusParemalNupp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.JoondusParemalNupp.Image = global::PDF_Builder.Properties.Resources.joondusparemal;
            this.JoondusParemalNupp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.JoondusParemalNupp.Name = "JoondusParemalNupp";
            this.JoondusParemalNupp.Size = new System.Drawing.Size(23, 20);
            this.JoondusParemalNupp.Text = "Right";
            this.JoondusParemalNupp.Click += new System.EventHandler(this.JoondusParemalNupp_Click);
            // 
            // JoondusRööbitiNupp
            // 
            this.JoondusRööbitiNupp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.JoondusRööbitiNupp.Image = global::PDF_Builder.Properties.Resources.joondusrööbiti;
            this.JoondusRööbitiNupp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.JoondusRööbitiNupp.Name = "JoondusRööbitiNupp";
            this.JoondusRööbitiNupp.Size = new System.Drawing.Size(23, 20);
            this.JoondusRööbitiNupp.Text = "Justify";
            this.JoondusRööbitiNupp.Click += new System.EventHandler(this.JoondusRööbitiNupp_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 23);
            // 
            // EsiletõstNupp
            // 
            this.EsiletõstNupp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.EsiletõstNupp.Image = global::PDF_Builder.Properties.Resources.esiletõst;
            this.EsiletõstNupp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.EsiletõstNupp.Name = "EsiletõstNupp";
            this.EsiletõstNupp.Size = new System.Drawing.Size(23, 20);
            this.EsiletõstNupp.Text = "Highlight";
            this.EsiletõstNupp.Click += new System.EventHandler(this.EsiletõstNupp_Click);
            // 
            // KirjavärvNupp
            // 
            this.KirjavärvNupp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.KirjavärvNupp.Image = global::PDF_Builder.Properties.Resources.tekstivärv;
            this.KirjavärvNupp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.KirjavärvNupp.Name = "KirjavärvNupp";
            this.KirjavärvNupp.Size = new System.Drawing.Size(23, 20);
            this.KirjavärvNupp.Text = "Font color";
            this.KirjavärvNupp.Click += new System.EventHandler(this.KirjavärvNupp_Click);
            // 
            // TekstiboksRaam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(368, 57);
            this.Controls.Add(this.Tööriistariba);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "TekstiboksRaam";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Textbox format";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TekstiboksRaam_FormClosing);
            this.MouseEnter += new System.EventHandler(this.TekstiboksRaam_MouseEnter);
            this.Tööriistariba.ResumeLayout(false);
            this.Tööriistariba.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip Tööriistariba;
        private System.Windows.Forms.ToolStripComboBox KirjatüüpLiit;
        private System.Windows.Forms.ToolStripComboBox KirjasuurusLiit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton PaksNupp;
        private System.Windows.Forms.ToolStripButton KaldkiriNupp;
        private System.Windows.Forms.ToolStripButton AllaJoonitudNupp;
        private System.Windows.Forms.ToolStripButton LäbiJoonitudNupp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton JoondusVasakNupp;
        private System.Windows.Forms.ToolStripButton JoondusKeskelNupp;
        private System.Windows.Forms.ToolStripButton JoondusParemalNupp;
        private System.Windows.Forms.ToolStripButton JoondusRööbitiNupp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton EsiletõstNupp;
        private System.Windows.Forms.ToolStripButton KirjavärvNupp;
        private System.Windows.Forms.ToolStripButton AlaindeksNupp;
        private System.Windows.Forms.ToolStripButton ÜlaindeksNupp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    }
}
