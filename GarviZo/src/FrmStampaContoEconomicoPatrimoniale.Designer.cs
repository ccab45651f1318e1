namespace GarviZo
{
    partial class FrmStampaContoEconomicoPatrimoniale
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
            this.rdSezioniContrapposte = new System.Windows.Forms.RadioButton();
            this.rdFinanziaria = new System.Windows.Forms.RadioButton();
            this.ckPatrimoniale = new System.Windows.Forms.CheckBox();
            this.ckEconomico = new System.Windows.Forms.CheckBox();
            this.annoesercizio = new System.Windows.Forms.MaskedTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnElaborazione = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdSezioniContrapposte);
            this.groupBox1.Controls.Add(this.rdFinanziaria);
            this.groupBox1.Controls.Add(this.ckPatrimoniale);
            this.groupBox1.Controls.Add(this.ckEconomico);
            this.groupBox1.Controls.Add(this.annoesercizio);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(30, 25);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(653, 179);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Opzioni";
            // 
            // rdSezioniContrapposte
            // 
            this.rdSezioniContrapposte.AutoSize = true;
            this.rdSezioniContrapposte.Location = new System.Drawing.Point(353, 139);
            this.rdSezioniContrapposte.Name = "rdSezioniContrapposte";
            this.rdSezioniContrapposte.Size = new System.Drawing.Size(168, 19);
            this.rdSezioniContrapposte.TabIndex = 47;
            this.rdSezioniContrapposte.TabStop = true;
            this.rdSezioniContrapposte.Text = "Formato Riclassificato";
            this.rdSezioniContrapposte.UseVisualStyleBackColor = true;
            // 
            // rdFinanziaria
            // 
            this.rdFinanziaria.AutoSize = true;
            this.rdFinanziaria.Location = new System.Drawing.Point(114, 139);
            this.rdFinanziaria.Name = "rdFinanziaria";
            this.rdFinanziaria.Size = new System.Drawing.Size(227, 19);
            this.rdFinanziaria.TabIndex = 46;
            this.rdFinanziaria.TabStop = true;
            this.rdFinanziaria.Text = "Formato Contabilità Finanziaria";
            this.rdFinanziaria.UseVisualStyleBackColor = true;
            // 
            // ckPatrimoniale
            // 
            this.ckPatrimoniale.AutoSize = true;
            this.ckPatrimoniale.Location = new System.Drawing.Point(353, 85);
            this.ckPatrimoniale.Name = "ckPatrimoniale";
            this.ckPatrimoniale.Size = new System.Drawing.Size(145, 19);
            this.ckPatrimoniale.TabIndex = 45;
            this.ckPatrimoniale.Text = "Stato Patrimoniale";
            this.ckPatrimoniale.UseVisualStyleBackColor = true;
            // 
            // ckEconomico
            // 
            this.ckEconomico.AutoSize = true;
            this.ckEconomico.Location = new System.Drawing.Point(164, 85);
            this.ckEconomico.Name = "ckEconomico";
            this.ckEconomico.Size = new System.Drawing.Size(138, 19);
            this.ckEconomico.TabIndex = 44;
            this.ckEconomico.Text = "Conto Economico";
            this.ckEconomico.UseVisualStyleBackColor = true;
            // 
            // annoesercizio
            // 
            this.annoesercizio.Location = new System.Drawing.Point(327, 35);
            this.annoesercizio.Mask = "9999";
            this.annoesercizio.Name = "annoesercizio";
            this.annoesercizio.Size = new System.Drawing.Size(43, 21);
            this.annoesercizio.TabIndex = 41;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(249, 38);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(66, 15);
            this.label5.TabIndex = 40;
            this.label5.Text = "Esercizio";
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
            this.btnElaborazione.Text = "Avvia l'elaborazione";
            this.btnElaborazione.UseVisualStyleBackColor = true;
            this.btnElaborazione.Click += new System.EventHandler(this.btnElaborazione_Click);
            // 
            // FrmStampaContoEconomicoPatrimoniale
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(723, 390);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnElaborazione);
            this.Name = "FrmStampaContoEconomicoPatrimoniale";
            this.Opacity = 0.5D;
            this.Text = "Stampa Conto Economico/Stato Patrimoniale";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnElaborazione;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.MaskedTextBox annoesercizio;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.CheckBox ckEconomico;
        private System.Windows.Forms.CheckBox ckPatrimoniale;
        private System.Windows.Forms.RadioButton rdSezioniContrapposte;
        private System.Windows.Forms.RadioButton rdFinanziaria;
    }
}
