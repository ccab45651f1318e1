namespace ReportThier
{
    partial class ReportViewer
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.panelComandi = new System.Windows.Forms.Panel();
            this.lblReport = new System.Windows.Forms.Label();
            this.btnEsportaPdf = new System.Windows.Forms.Button();
            this.btnStampa = new System.Windows.Forms.Button();
            this.tabReport = new System.Windows.Forms.TabControl();
            this.saveFileDialogPdf = new System.Windows.Forms.SaveFileDialog();
            this.panelComandi.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelComandi
            // 
            this.panelComandi.Controls.Add(this.lblReport);
            this.panelComandi.Controls.Add(this.btnEsportaPdf);
            this.panelComandi.Controls.Add(this.btnStampa);
            this.panelComandi.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelComandi.Location = new System.Drawing.Point(0, 0);
            this.panelComandi.Name = "panelComandi";
            this.panelComandi.Size = new System.Drawing.Size(884, 40);
            this.panelComandi.TabIndex = 0;
            // 
            // lblReport
            // 
            this.lblReport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblReport.AutoEllipsis = true;
            this.lblReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblReport.Location = new System.Drawing.Point(12, 12);
            this.lblReport.Name = "lblReport";
            this.lblReport.Size = new System.Drawing.Size(640, 18);
            this.lblReport.TabIndex = 0;
            this.lblReport.Text = "Report";
            // 
            // btnEsportaPdf
            // 
            this.btnEsportaPdf.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEsportaPdf.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEsportaPdf.Location = new System.Drawing.Point(662, 8);
            this.btnEsportaPdf.Name = "btnEsportaPdf";
            this.btnEsportaPdf.Size = new System.Drawing.Size(100, 25);
            this.btnEsportaPdf.TabIndex = 1;
            this.btnEsportaPdf.Text = "Esporta PDF";
            this.btnEsportaPdf.UseVisualStyleBackColor = true;
            this.btnEsportaPdf.Click += new System.EventHandler(this.btnEsportaPdf_Click);
            // 
            // btnStampa
            // 
            this.btnStampa.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStampa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStampa.Location = new System.Drawing.Point(772, 8);
            this.btnStampa.Name = "btnStampa";
            this.btnStampa.Size = new System.Drawing.Size(100, 25);
            this.btnStampa.TabIndex = 2;
            this.btnStampa.Text = "Stampa";
            this.btnStampa.UseVisualStyleBackColor = true;
            this.btnStampa.Click += new System.EventHandler(this.btnStampa_Click);
            // 
            // tabReport
            // 
            this.tabReport.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabReport.Location = new System.Drawing.Point(0, 40);
            this.tabReport.Name = "tabReport";
            this.tabReport.SelectedIndex = 0;
            this.tabReport.Size = new System.Drawing.Size(884, 521);
            this.tabReport.TabIndex = 3;
            // 
            // saveFileDialogPdf
            // 
            this.saveFileDialogPdf.DefaultExt = "pdf";
            this.saveFileDialogPdf.Filter = "File PDF (*.pdf)|*.pdf";
            this.saveFileDialogPdf.Title = "Esporta il report in PDF";
            // 
            // ReportViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Controls.Add(this.tabReport);
            this.Controls.Add(this.panelComandi);
            this.Name = "ReportViewer";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Report";
            this.panelComandi.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelComandi;
        private System.Windows.Forms.Label lblReport;
        private System.Windows.Forms.Button btnEsportaPdf;
        private System.Windows.Forms.Button btnStampa;
        private System.Windows.Forms.TabControl tabReport;
        private System.Windows.Forms.SaveFileDialog saveFileDialogPdf;
    }
}
