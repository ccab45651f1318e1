namespace GarviZo
{
    partial class FrmTabellaP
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
            this.lblDataDec = new System.Windows.Forms.Label();
            this.lblAliquota = new System.Windows.Forms.Label();
            this.lblDataTer = new System.Windows.Forms.Label();
            this.datadecorrenza = new System.Windows.Forms.MaskedTextBox();
            this.datatermine = new System.Windows.Forms.MaskedTextBox();
            this.aliquota = new System.Windows.Forms.MaskedTextBox();
            this.SuspendLayout();
            // 
            // lblDataDec
            // 
            this.lblDataDec.AutoSize = true;
            this.lblDataDec.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataDec.Location = new System.Drawing.Point(25, 38);
            this.lblDataDec.Name = "lblDataDec";
            this.lblDataDec.Size = new System.Drawing.Size(113, 15);
            this.lblDataDec.TabIndex = 0;
            this.lblDataDec.Text = "Data decorrenza";
            // 
            // lblAliquota
            // 
            this.lblAliquota.AutoSize = true;
            this.lblAliquota.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAliquota.Location = new System.Drawing.Point(25, 126);
            this.lblAliquota.Name = "lblAliquota";
            this.lblAliquota.Size = new System.Drawing.Size(59, 15);
            this.lblAliquota.TabIndex = 2;
            this.lblAliquota.Text = "Aliquota";
            // 
            // lblDataTer
            // 
            this.lblDataTer.AutoSize = true;
            this.lblDataTer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataTer.Location = new System.Drawing.Point(25, 84);
            this.lblDataTer.Name = "lblDataTer";
            this.lblDataTer.Size = new System.Drawing.Size(90, 15);
            this.lblDataTer.TabIndex = 4;
            this.lblDataTer.Text = "Data termine";
            // 
            // datadecorrenza
            // 
            this.datadecorrenza.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.datadecorrenza.Location = new System.Drawing.Point(172, 38);
            this.datadecorrenza.Mask = "00/00/0000";
            this.datadecorrenza.Name = "datadecorrenza";
            this.datadecorrenza.Size = new System.Drawing.Size(81, 21);
            this.datadecorrenza.TabIndex = 1;
            this.datadecorrenza.ValidatingType = typeof(System.DateTime);
            // 
            // datatermine
            // 
            this.datatermine.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.datatermine.Location = new System.Drawing.Point(172, 83);
            this.datatermine.Mask = "00/00/0000";
            this.datatermine.Name = "datatermine";
            this.datatermine.Size = new System.Drawing.Size(81, 21);
            this.datatermine.TabIndex = 2;
            this.datatermine.ValidatingType = typeof(System.DateTime);
            // 
            // aliquota
            // 
            this.aliquota.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.aliquota.Location = new System.Drawing.Point(172, 126);
            this.aliquota.Mask = "99.99";
            this.aliquota.Name = "aliquota";
            this.aliquota.Size = new System.Drawing.Size(42, 21);
            this.aliquota.TabIndex = 3;
            // 
            // FrmTabellaP
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(723, 390);
            this.Controls.Add(this.aliquota);
            this.Controls.Add(this.datatermine);
            this.Controls.Add(this.datadecorrenza);
            this.Controls.Add(this.lblDataTer);
            this.Controls.Add(this.lblAliquota);
            this.Controls.Add(this.lblDataDec);
            this.Name = "FrmTabellaP";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Aliquote percentuale";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmTabellaP_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblDataDec;
        private System.Windows.Forms.Label lblAliquota;
        private System.Windows.Forms.Label lblDataTer;
        private System.Windows.Forms.MaskedTextBox datadecorrenza;
        private System.Windows.Forms.MaskedTextBox datatermine;
        private System.Windows.Forms.MaskedTextBox aliquota;
    }
}
