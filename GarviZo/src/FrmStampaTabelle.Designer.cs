namespace GarviZo
{
    partial class FrmStampaTabelle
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lblEnti = new System.Windows.Forms.Label();
            this.cboEnti = new System.Windows.Forms.ComboBox();
            this.lblTabelle = new System.Windows.Forms.Label();
            this.cboFunzioni = new System.Windows.Forms.ComboBox();
            this.btnElaborazione = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lblEnti);
            this.groupBox1.Controls.Add(this.cboEnti);
            this.groupBox1.Controls.Add(this.lblTabelle);
            this.groupBox1.Controls.Add(this.cboFunzioni);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(30, 25);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(653, 179);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Opzioni";
            // 
            // lblEnti
            // 
            this.lblEnti.AutoSize = true;
            this.lblEnti.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEnti.Location = new System.Drawing.Point(43, 86);
            this.lblEnti.Name = "lblEnti";
            this.lblEnti.Size = new System.Drawing.Size(32, 15);
            this.lblEnti.TabIndex = 52;
            this.lblEnti.Text = "Enti";
            // 
            // cboEnti
            // 
            this.cboEnti.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEnti.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboEnti.FormattingEnabled = true;
            this.cboEnti.Location = new System.Drawing.Point(158, 83);
            this.cboEnti.Name = "cboEnti";
            this.cboEnti.Size = new System.Drawing.Size(421, 23);
            this.cboEnti.TabIndex = 51;
            // 
            // lblTabelle
            // 
            this.lblTabelle.AutoSize = true;
            this.lblTabelle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTabelle.Location = new System.Drawing.Point(43, 42);
            this.lblTabelle.Name = "lblTabelle";
            this.lblTabelle.Size = new System.Drawing.Size(55, 15);
            this.lblTabelle.TabIndex = 50;
            this.lblTabelle.Text = "Tabelle";
            // 
            // cboFunzioni
            // 
            this.cboFunzioni.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFunzioni.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboFunzioni.FormattingEnabled = true;
            this.cboFunzioni.Location = new System.Drawing.Point(158, 39);
            this.cboFunzioni.Name = "cboFunzioni";
            this.cboFunzioni.Size = new System.Drawing.Size(421, 23);
            this.cboFunzioni.TabIndex = 1;
            this.cboFunzioni.SelectionChangeCommitted += new System.EventHandler(this.cboFunzioni_SelectionChangeCommitted);
            // 
            // btnElaborazione
            // 
            this.btnElaborazione.FlatAppearance.BorderSize = 2;
            this.btnElaborazione.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnElaborazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnElaborazione.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnElaborazione.Location = new System.Drawing.Point(282, 309);
            this.btnElaborazione.Name = "btnElaborazione";
            this.btnElaborazione.Size = new System.Drawing.Size(162, 55);
            this.btnElaborazione.TabIndex = 15;
            this.btnElaborazione.Text = "Avvia l\'elaborazione";
            this.btnElaborazione.UseVisualStyleBackColor = true;
            this.btnElaborazione.Click += new System.EventHandler(this.btnElaborazione_Click);
            // 
            // FrmStampaTabelle
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(723, 390);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnElaborazione);
            this.Name = "FrmStampaTabelle";
            this.Opacity = 0.5D;
            this.Text = "Stampa tabelle";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnElaborazione;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cboFunzioni;
        private System.Windows.Forms.Label lblTabelle;
        private System.Windows.Forms.Label lblEnti;
        private System.Windows.Forms.ComboBox cboEnti;
    }
}
