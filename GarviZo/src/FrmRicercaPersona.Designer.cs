namespace GarviZo
{
    partial class FrmRicercaPersona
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
            this.lblCognome = new System.Windows.Forms.Label();
            this.cognome = new System.Windows.Forms.TextBox();
            this.lblCodiceFiscale = new System.Windows.Forms.Label();
            this.codicefiscale = new System.Windows.Forms.TextBox();
            this.btnRicerca = new System.Windows.Forms.Button();
            this.lblTrovati = new System.Windows.Forms.Label();
            this.DgvPersone = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.DgvPersone)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCognome
            // 
            this.lblCognome.AutoSize = true;
            this.lblCognome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCognome.Location = new System.Drawing.Point(20, 18);
            this.lblCognome.Name = "lblCognome";
            this.lblCognome.TabIndex = 0;
            this.lblCognome.Text = "Cognome";
            // 
            // cognome
            // 
            this.cognome.Location = new System.Drawing.Point(140, 15);
            this.cognome.Name = "cognome";
            this.cognome.Size = new System.Drawing.Size(250, 20);
            this.cognome.TabIndex = 1;
            this.cognome.MaxLength = 100;
            // 
            // lblCodiceFiscale
            // 
            this.lblCodiceFiscale.AutoSize = true;
            this.lblCodiceFiscale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCodiceFiscale.Location = new System.Drawing.Point(20, 48);
            this.lblCodiceFiscale.Name = "lblCodiceFiscale";
            this.lblCodiceFiscale.TabIndex = 2;
            this.lblCodiceFiscale.Text = "Codice fiscale";
            // 
            // codicefiscale
            // 
            this.codicefiscale.Location = new System.Drawing.Point(140, 45);
            this.codicefiscale.Name = "codicefiscale";
            this.codicefiscale.Size = new System.Drawing.Size(160, 20);
            this.codicefiscale.TabIndex = 3;
            this.codicefiscale.MaxLength = 16;
            this.codicefiscale.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            // 
            // btnRicerca
            // 
            this.btnRicerca.Location = new System.Drawing.Point(450, 20);
            this.btnRicerca.Name = "btnRicerca";
            this.btnRicerca.Size = new System.Drawing.Size(140, 40);
            this.btnRicerca.TabIndex = 4;
            this.btnRicerca.Text = "Avvia la ricerca";
            this.btnRicerca.UseVisualStyleBackColor = true;
            this.btnRicerca.Click += new System.EventHandler(this.btnRicerca_Click);
            // 
            // lblTrovati
            // 
            this.lblTrovati.AutoSize = true;
            this.lblTrovati.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTrovati.Location = new System.Drawing.Point(20, 78);
            this.lblTrovati.Name = "lblTrovati";
            this.lblTrovati.TabIndex = 5;
            this.lblTrovati.Text = "";
            // 
            // DgvPersone
            // 
            this.DgvPersone.Location = new System.Drawing.Point(20, 100);
            this.DgvPersone.Name = "DgvPersone";
            this.DgvPersone.Size = new System.Drawing.Size(720, 380);
            this.DgvPersone.TabIndex = 6;
            this.DgvPersone.AllowUserToAddRows = false;
            this.DgvPersone.AllowUserToDeleteRows = false;
            this.DgvPersone.ReadOnly = true;
            // 
            // FrmRicercaPersona
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 500);
            this.Controls.Add(this.DgvPersone);
            this.Controls.Add(this.lblTrovati);
            this.Controls.Add(this.btnRicerca);
            this.Controls.Add(this.codicefiscale);
            this.Controls.Add(this.lblCodiceFiscale);
            this.Controls.Add(this.cognome);
            this.Controls.Add(this.lblCognome);
            this.Name = "FrmRicercaPersona";
            this.Text = "Ricerca persona";
            this.KeyPreview = true;
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmRicercaPersona_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.DgvPersone)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblCognome;
        private System.Windows.Forms.TextBox cognome;
        private System.Windows.Forms.Label lblCodiceFiscale;
        private System.Windows.Forms.TextBox codicefiscale;
        private System.Windows.Forms.Button btnRicerca;
        private System.Windows.Forms.Label lblTrovati;
        private System.Windows.Forms.DataGridView DgvPersone;
    }
}
