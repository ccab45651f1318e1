namespace GarviZo
{
    partial class FrmGenerazioneAlboFornitori
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnElaborazione = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ckStampa = new System.Windows.Forms.CheckBox();
            this.ckAggiornamSito = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnElaborazione
            // 
            this.btnElaborazione.FlatAppearance.BorderSize = 2;
            this.btnElaborazione.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnElaborazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnElaborazione.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnElaborazione.Location = new System.Drawing.Point(265, 247);
            this.btnElaborazione.Name = "btnElaborazione";
            this.btnElaborazione.Size = new System.Drawing.Size(162, 55);
            this.btnElaborazione.TabIndex = 13;
            this.btnElaborazione.Text = "Avvia l\'elaborazione";
            this.btnElaborazione.UseVisualStyleBackColor = true;
            this.btnElaborazione.Click += new System.EventHandler(this.btnElaborazione_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(21, 194);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(0, 15);
            this.lblMessage.TabIndex = 49;
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ckStampa);
            this.groupBox1.Controls.Add(this.ckAggiornamSito);
            this.groupBox1.Controls.Add(this.lblMessage);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(44, 26);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(653, 155);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Opzioni";
            // 
            // ckStampa
            // 
            this.ckStampa.AutoSize = true;
            this.ckStampa.Location = new System.Drawing.Point(186, 50);
            this.ckStampa.Name = "ckStampa";
            this.ckStampa.Size = new System.Drawing.Size(75, 19);
            this.ckStampa.TabIndex = 105;
            this.ckStampa.Text = "Stampa";
            this.ckStampa.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.ckStampa.UseVisualStyleBackColor = true;
            // 
            // ckAggiornamSito
            // 
            this.ckAggiornamSito.AutoSize = true;
            this.ckAggiornamSito.Location = new System.Drawing.Point(186, 85);
            this.ckAggiornamSito.Name = "ckAggiornamSito";
            this.ckAggiornamSito.Size = new System.Drawing.Size(232, 19);
            this.ckAggiornamSito.TabIndex = 104;
            this.ckAggiornamSito.Text = "Aggiornamento sito istituzionale";
            this.ckAggiornamSito.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.ckAggiornamSito.UseVisualStyleBackColor = true;
            // 
            // FrmGenerazioneAlboFornitori
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(723, 390);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnElaborazione);
            this.Name = "FrmGenerazioneAlboFornitori";
            this.Opacity = 0.5D;
            this.Text = "Generazione Albo Fornitori";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnElaborazione;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox ckStampa;
        private System.Windows.Forms.CheckBox ckAggiornamSito;
    }
}
