namespace GarviZo
{
    partial class frmSearch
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
            this.pnlCampi = new System.Windows.Forms.Panel();
            this.pnlPulsanti = new System.Windows.Forms.Panel();
            this.btnPulisci = new System.Windows.Forms.Button();
            this.btnChiudi = new System.Windows.Forms.Button();
            this.pnlPulsanti.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlCampi
            // 
            this.pnlCampi.AutoScroll = true;
            this.pnlCampi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCampi.Name = "pnlCampi";
            this.pnlCampi.TabIndex = 0;
            // 
            // pnlPulsanti
            // 
            this.pnlPulsanti.Controls.Add(this.btnPulisci);
            this.pnlPulsanti.Controls.Add(this.btnChiudi);
            this.pnlPulsanti.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlPulsanti.Name = "pnlPulsanti";
            this.pnlPulsanti.Size = new System.Drawing.Size(440, 40);
            this.pnlPulsanti.TabIndex = 1;
            // 
            // btnPulisci
            // 
            this.btnPulisci.Location = new System.Drawing.Point(230, 8);
            this.btnPulisci.Name = "btnPulisci";
            this.btnPulisci.Size = new System.Drawing.Size(90, 25);
            this.btnPulisci.TabIndex = 0;
            this.btnPulisci.Text = "Pulisci";
            this.btnPulisci.UseVisualStyleBackColor = true;
            this.btnPulisci.Click += new System.EventHandler(this.btnPulisci_Click);
            // 
            // btnChiudi
            // 
            this.btnChiudi.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnChiudi.Location = new System.Drawing.Point(330, 8);
            this.btnChiudi.Name = "btnChiudi";
            this.btnChiudi.Size = new System.Drawing.Size(90, 25);
            this.btnChiudi.TabIndex = 1;
            this.btnChiudi.Text = "Chiudi";
            this.btnChiudi.UseVisualStyleBackColor = true;
            this.btnChiudi.Click += new System.EventHandler(this.btnChiudi_Click);
            // 
            // frmSearch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnChiudi;
            this.ClientSize = new System.Drawing.Size(440, 360);
            this.Controls.Add(this.pnlCampi);
            this.Controls.Add(this.pnlPulsanti);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSearch";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ricerca";
            this.pnlPulsanti.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel pnlCampi;
        private System.Windows.Forms.Panel pnlPulsanti;
        private System.Windows.Forms.Button btnPulisci;
        private System.Windows.Forms.Button btnChiudi;
    }
}
