namespace GarviZo
{
    partial class FrmTabellaFirmeMovimenti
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
            this.cboTipoMovimento = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.intestazione1 = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.firma1 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.firma2 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.intestazione2 = new System.Windows.Forms.TextBox();
            this.datatermine = new System.Windows.Forms.MaskedTextBox();
            this.datadecorrenza = new System.Windows.Forms.MaskedTextBox();
            this.lblDataTer = new System.Windows.Forms.Label();
            this.lblDataDec = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cboTipoMovimento
            // 
            this.cboTipoMovimento.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTipoMovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboTipoMovimento.FormattingEnabled = true;
            this.cboTipoMovimento.Location = new System.Drawing.Point(194, 35);
            this.cboTipoMovimento.Name = "cboTipoMovimento";
            this.cboTipoMovimento.Size = new System.Drawing.Size(266, 23);
            this.cboTipoMovimento.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(49, 38);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(109, 15);
            this.label6.TabIndex = 104;
            this.label6.Text = "Tipo movimento";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(49, 153);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(93, 15);
            this.label2.TabIndex = 107;
            this.label2.Text = "Intestazione1";
            // 
            // intestazione1
            // 
            this.intestazione1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.intestazione1.Location = new System.Drawing.Point(194, 153);
            this.intestazione1.MaxLength = 100;
            this.intestazione1.Name = "intestazione1";
            this.intestazione1.Size = new System.Drawing.Size(517, 21);
            this.intestazione1.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(49, 192);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 15);
            this.label3.TabIndex = 109;
            this.label3.Text = "Firma1";
            // 
            // firma1
            // 
            this.firma1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.firma1.Location = new System.Drawing.Point(194, 192);
            this.firma1.MaxLength = 100;
            this.firma1.Name = "firma1";
            this.firma1.Size = new System.Drawing.Size(517, 21);
            this.firma1.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(49, 270);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 15);
            this.label4.TabIndex = 113;
            this.label4.Text = "Firma2";
            // 
            // firma2
            // 
            this.firma2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.firma2.Location = new System.Drawing.Point(194, 270);
            this.firma2.MaxLength = 100;
            this.firma2.Name = "firma2";
            this.firma2.Size = new System.Drawing.Size(517, 21);
            this.firma2.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(49, 231);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(93, 15);
            this.label5.TabIndex = 111;
            this.label5.Text = "Intestazione2";
            // 
            // intestazione2
            // 
            this.intestazione2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.intestazione2.Location = new System.Drawing.Point(194, 231);
            this.intestazione2.MaxLength = 100;
            this.intestazione2.Name = "intestazione2";
            this.intestazione2.Size = new System.Drawing.Size(517, 21);
            this.intestazione2.TabIndex = 6;
            // 
            // datatermine
            // 
            this.datatermine.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.datatermine.Location = new System.Drawing.Point(194, 115);
            this.datatermine.Mask = "00/00/0000";
            this.datatermine.Name = "datatermine";
            this.datatermine.Size = new System.Drawing.Size(81, 21);
            this.datatermine.TabIndex = 3;
            this.datatermine.ValidatingType = typeof(System.DateTime);
            // 
            // datadecorrenza
            // 
            this.datadecorrenza.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.datadecorrenza.Location = new System.Drawing.Point(194, 75);
            this.datadecorrenza.Mask = "00/00/0000";
            this.datadecorrenza.Name = "datadecorrenza";
            this.datadecorrenza.Size = new System.Drawing.Size(81, 21);
            this.datadecorrenza.TabIndex = 2;
            this.datadecorrenza.ValidatingType = typeof(System.DateTime);
            // 
            // lblDataTer
            // 
            this.lblDataTer.AutoSize = true;
            this.lblDataTer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataTer.Location = new System.Drawing.Point(47, 116);
            this.lblDataTer.Name = "lblDataTer";
            this.lblDataTer.Size = new System.Drawing.Size(90, 15);
            this.lblDataTer.TabIndex = 117;
            this.lblDataTer.Text = "Data termine";
            // 
            // lblDataDec
            // 
            this.lblDataDec.AutoSize = true;
            this.lblDataDec.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataDec.Location = new System.Drawing.Point(47, 75);
            this.lblDataDec.Name = "lblDataDec";
            this.lblDataDec.Size = new System.Drawing.Size(113, 15);
            this.lblDataDec.TabIndex = 114;
            this.lblDataDec.Text = "Data decorrenza";
            // 
            // FrmTabellaFirmeMovimenti
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(723, 390);
            this.Controls.Add(this.datatermine);
            this.Controls.Add(this.datadecorrenza);
            this.Controls.Add(this.lblDataTer);
            this.Controls.Add(this.lblDataDec);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.firma2);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.intestazione2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.firma1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.intestazione1);
            this.Controls.Add(this.cboTipoMovimento);
            this.Controls.Add(this.label6);
            this.Name = "FrmTabellaFirmeMovimenti";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Firme movimenti";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmTabellaFirmeMovimenti_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox cboTipoMovimento;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox intestazione1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox firma1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox firma2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox intestazione2;
        private System.Windows.Forms.MaskedTextBox datatermine;
        private System.Windows.Forms.MaskedTextBox datadecorrenza;
        private System.Windows.Forms.Label lblDataTer;
        private System.Windows.Forms.Label lblDataDec;
    }
}
