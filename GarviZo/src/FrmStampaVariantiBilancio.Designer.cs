namespace GarviZo
{
    partial class FrmStampaVariantiBilancio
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
            this.ckSeSoloConsolidate = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.annoeserciziofinale = new System.Windows.Forms.MaskedTextBox();
            this.annoesercizioiniziale = new System.Windows.Forms.MaskedTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.datavarianteaa = new System.Windows.Forms.MaskedTextBox();
            this.datavarianteda = new System.Windows.Forms.MaskedTextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.btnElaborazione = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ckSeSoloConsolidate);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.annoeserciziofinale);
            this.groupBox1.Controls.Add(this.annoesercizioiniziale);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.datavarianteaa);
            this.groupBox1.Controls.Add(this.datavarianteda);
            this.groupBox1.Controls.Add(this.label26);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(30, 25);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(653, 179);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Opzioni";
            // 
            // ckSeSoloConsolidate
            // 
            this.ckSeSoloConsolidate.AutoSize = true;
            this.ckSeSoloConsolidate.Location = new System.Drawing.Point(259, 139);
            this.ckSeSoloConsolidate.Name = "ckSeSoloConsolidate";
            this.ckSeSoloConsolidate.Size = new System.Drawing.Size(133, 19);
            this.ckSeSoloConsolidate.TabIndex = 44;
            this.ckSeSoloConsolidate.Text = "Solo consolidate";
            this.ckSeSoloConsolidate.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(344, 46);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 15);
            this.label3.TabIndex = 43;
            this.label3.Text = "All\' Esercizio";
            // 
            // annoeserciziofinale
            // 
            this.annoeserciziofinale.Location = new System.Drawing.Point(477, 43);
            this.annoeserciziofinale.Mask = "9999";
            this.annoeserciziofinale.Name = "annoeserciziofinale";
            this.annoeserciziofinale.Size = new System.Drawing.Size(44, 21);
            this.annoeserciziofinale.TabIndex = 42;
            // 
            // annoesercizioiniziale
            // 
            this.annoesercizioiniziale.Location = new System.Drawing.Point(234, 43);
            this.annoesercizioiniziale.Mask = "9999";
            this.annoesercizioiniziale.Name = "annoesercizioiniziale";
            this.annoesercizioiniziale.Size = new System.Drawing.Size(43, 21);
            this.annoesercizioiniziale.TabIndex = 41;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(88, 46);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(100, 15);
            this.label5.TabIndex = 40;
            this.label5.Text = "Dall\' Esercizio";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(344, 98);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 15);
            this.label1.TabIndex = 38;
            this.label1.Text = "Alla data Variante";
            // 
            // datavarianteaa
            // 
            this.datavarianteaa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.datavarianteaa.Location = new System.Drawing.Point(477, 95);
            this.datavarianteaa.Mask = "00/00/0000";
            this.datavarianteaa.Name = "datavarianteaa";
            this.datavarianteaa.Size = new System.Drawing.Size(81, 21);
            this.datavarianteaa.TabIndex = 37;
            this.datavarianteaa.ValidatingType = typeof(System.DateTime);
            // 
            // datavarianteda
            // 
            this.datavarianteda.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.datavarianteda.Location = new System.Drawing.Point(234, 95);
            this.datavarianteda.Mask = "00/00/0000";
            this.datavarianteda.Name = "datavarianteda";
            this.datavarianteda.Size = new System.Drawing.Size(81, 21);
            this.datavarianteda.TabIndex = 36;
            this.datavarianteda.ValidatingType = typeof(System.DateTime);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label26.Location = new System.Drawing.Point(88, 98);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(130, 15);
            this.label26.TabIndex = 35;
            this.label26.Text = "Dalla data Variante";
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
            // FrmStampaVariantiBilancio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(723, 390);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnElaborazione);
            this.Name = "FrmStampaVariantiBilancio";
            this.Opacity = 0.5D;
            this.Text = "Stampa varianti al Bilancio";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnElaborazione;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.MaskedTextBox annoeserciziofinale;
        private System.Windows.Forms.MaskedTextBox annoesercizioiniziale;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MaskedTextBox datavarianteaa;
        private System.Windows.Forms.MaskedTextBox datavarianteda;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.CheckBox ckSeSoloConsolidate;
    }
}
