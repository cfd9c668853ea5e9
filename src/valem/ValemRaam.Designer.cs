namespace PDF_Builder.valem
{
    partial class ValemRaam
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vormi kirjutatud koodi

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
            this.KirjavärvNupp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.KorrutaNupp = new System.Windows.Forms.ToolStripButton();
            this.JagaNupp = new System.Windows.Forms.ToolStripButton();
            this.LiidaNupp = new System.Windows.Forms.ToolStripButton();
            this.LahutaNupp = new System.Windows.Forms.ToolStripButton();
            this.VõrdubNupp = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.MurdNupp = new System.Windows.Forms.ToolStripButton();
            this.AsteNupp = new System.Windows.Forms.ToolStripButton();
            this.JuurNupp = new System.Windows.Forms.ToolStripButton();
            this.RuutjuurNupp = new System.Windows.Forms.ToolStripButton();
            this.SulgNupp = new System.Windows.Forms.ToolStripButton();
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
            this.KirjavärvNupp,
            this.toolStripSeparator3,
            this.KorrutaNupp,
            this.JagaNupp,
            this.LiidaNupp,
            this.LahutaNupp,
            this.VõrdubNupp,
            this.toolStripSeparator4,
            this.MurdNupp,
            this.AsteNupp,
            this.JuurNupp,
            this.RuutjuurNupp,
            this.SulgNupp});
            this.Tööriistariba.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.Tööriistariba.Location = new System.Drawing.Point(0, 0);
            this.Tööriistariba.Name = "Tööriistariba";
            this.Tööriistariba.Size = new System.Drawing.Size(406, 46);
            this.Tööriistariba.TabIndex = 1;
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
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 23);
            // 
            // KorrutaNupp
            // 
            this.KorrutaNupp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.KorrutaNupp.Image = global::PDF_Builder.Properties.Resources.korruta;
            this.KorrutaNupp.ImageTransparentColor = System.Drawing.Color.White;
            this.KorrutaNupp.Name = "KorrutaNupp";
            this.KorrutaNupp.Size = new System.Drawing.Size(23, 20);
            this.KorrutaNupp.Text = "Multiply";
            this.KorrutaNupp.Click += new System.EventHandler(this.KorrutaNupp_Click);
            // 
            // JagaNupp
            // 
            this.JagaNupp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.JagaNupp.Image = global::PDF_Builder.Properties.Resources.jaga;
            this.JagaNupp.ImageTransparentColor = System.Drawing.Color.White;
            this.JagaNupp.Name = "JagaNupp";
            this.JagaNupp.Size = new System.Drawing.Size(23, 20);
            this.JagaNupp.Text = "Divide";
            this.JagaNupp.Click += new System.EventHandler(this.JagaNupp_Click);
            // 
            // LiidaNupp
            // 
            this.LiidaNupp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.LiidaNupp.Image = global::PDF_Builder.Properties.Resources.pluss;
            this.LiidaNupp.ImageTransparentColor = System.Drawing.Color.White;
            this.LiidaNupp.Name = "LiidaNupp";
            this.LiidaNupp.Size = new System.Drawing.Size(23, 20);
            this.LiidaNupp.Text = "Add";
            this.LiidaNupp.Click += new System.EventHandler(this.LiidaNupp_Click);
            // 
            // LahutaNupp
            // 
            this.LahutaNupp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.LahutaNupp.Image = global::PDF_Builder.Properties.Resources.miinus;
            this.LahutaNupp.ImageTransparentColor = System.Drawing.Color.White;
            this.LahutaNupp.Name = "LahutaNupp";
            this.LahutaNupp.Size = new System.Drawing.Size(23, 20);
            this.LahutaNupp.Text = "Subtract";
            this.LahutaNupp.Click += new System.EventHandler(this.LahutaNupp_Click);
            // 
            // VõrdubNupp
            // 
            this.VõrdubNupp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.VõrdubNupp.Image = global::PDF_Builder.Properties.Resources.võrdub;
            this.VõrdubNupp.ImageTransparentColor = System.Drawing.Color.White;
            this.VõrdubNupp.Name = "VõrdubNupp";
            this.VõrdubNupp.Size = new System.Drawing.Size(23, 20);
            this.VõrdubNupp.Text = "Equals";
            this.VõrdubNupp.Click += new System.EventHandler(this.VõrdubNupp_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 23);
            // 
            // MurdNupp
            // 
            this.MurdNupp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.MurdNupp.Image = global::PDF_Builder.Properties.Resources.murd;
            this.MurdNupp.ImageTransparentColor = System.Drawing.Color.White;
            this.MurdNupp.Name = "MurdNupp";
            this.MurdNupp.Size = new System.Drawing.Size(23, 20);
            this.MurdNupp.Text = "Fraction";
            this.MurdNupp.Click += new System.EventHandler(this.MurdNupp_Click);
            // 
            // AsteNupp
            // 
            this.AsteNupp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.AsteNupp.Image = global::PDF_Builder.Properties.Resources.aste;
            this.AsteNupp.ImageTransparentColor = System.Drawing.Color.White;
            this.AsteNupp.Name = "AsteNupp";
            this.AsteNupp.Size = new System.Drawing.Size(23, 20);
            this.AsteNupp.Text = "Degree";
            this.AsteNupp.Click += new System.EventHandler(this.AsteNupp_Click);
            // 
            // JuurNupp
            // 
            this.JuurNupp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.JuurNupp.Image = global::PDF_Builder.Properties.Resources.juur;
            this.JuurNupp.ImageTransparentColor = System.Drawing.Color.White;
            this.JuurNupp.Name = "JuurNupp";
            this.JuurNupp.Size = new System.Drawing.Size(23, 20);
            this.JuurNupp.Text = "Root";
            this.JuurNupp.Click += new System.EventHandler(this.JuurNupp_Click);
            // 
            // RuutjuurNupp
            // 
            this.RuutjuurNupp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.RuutjuurNupp.Image = global::PDF_Builder.Properties.Resources.ruutjuur;
            this.RuutjuurNupp.ImageTransparentColor = System.Drawing.Color.White;
            this.RuutjuurNupp.Name = "RuutjuurNupp";
            this.RuutjuurNupp.Size = new System.Drawing.Size(23, 20);
            this.RuutjuurNupp.Text = "Square root";
            this.RuutjuurNupp.Click += new System.EventHandler(this.RuutjuurNupp_Click);
            // 
            // SulgNupp
            // 
            this.SulgNupp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.SulgNupp.Image = global::PDF_Builder.Properties.Resources.sulg;
            this.SulgNupp.ImageTransparentColor = System.Drawing.Color.White;
            this.SulgNupp.Name = "SulgNupp";
            this.SulgNupp.Size = new System.Drawing.Size(23, 20);
            this.SulgNupp.Text = "Bracket";
            this.SulgNupp.Click += new System.EventHandler(this.SulgNupp_Click);
            // 
            // ValemRaam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(406, 57);
            this.Controls.Add(this.Tööriistariba);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ValemRaam";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Formula format";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ValemRaam_FormClosing);
            this.MouseEnter += new System.EventHandler(this.ValemRaam_MouseEnter);
            this.Tööriistariba.ResumeLayout(false);
            this.Tööriistariba.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
  }
}
