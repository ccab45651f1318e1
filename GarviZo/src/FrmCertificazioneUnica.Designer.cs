namespace GarviZo
{
    public partial class FrmCertificazioneUnica
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnStampa;
        private System.Windows.Forms.FolderBrowserDialog SelectFolderOutput;
        private System.Windows.Forms.Button btnDialog;
        private System.Windows.Forms.TextBox txtFolder;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Windows.Forms.Button btnStampaControllo;
        private System.Windows.Forms.Button btnAvvia;

        private System.Windows.Forms.MaskedTextBox AnnoElaborazione;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtCodice;
        private System.Windows.Forms.Button btnEsportaFlusso;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private int   fileGenerati = 0;
        private System.Windows.Forms.Button btnInvioSendEmail;
        private DataEntityThier.CreatePDFCU create = new DataEntityThier.CreatePDFCU();
        private System.Windows.Forms.CheckBox ckEsentiDaRitenFisc;
        
        /// <summary>
        /// Liberare le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnStampa = new System.Windows.Forms.Button();
            this.SelectFolderOutput = new System.Windows.Forms.FolderBrowserDialog();
            this.btnDialog = new System.Windows.Forms.Button();
            this.txtFolder = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.btnStampaControllo = new System.Windows.Forms.Button();
            this.btnAvvia = new System.Windows.Forms.Button();
            this.AnnoElaborazione = new System.Windows.Forms.MaskedTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtCodice = new System.Windows.Forms.TextBox();
            this.btnEsportaFlusso = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.btnInvioSendEmail = new System.Windows.Forms.Button();
            this.ckEsentiDaRitenFisc = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // btnStampa
            // 
            this.btnStampa.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStampa.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnStampa.Location = new System.Drawing.Point(238, 427);
            this.btnStampa.Name = "btnStampa";
            this.btnStampa.Size = new System.Drawing.Size(168, 44);
            this.btnStampa.TabIndex = 1;
            this.btnStampa.Text = "Avvia stampa dei PDF generati";
            this.btnStampa.UseVisualStyleBackColor = true;
            this.btnStampa.Click += new System.EventHandler(this.btnStampa_Click);
            // 
            // btnDialog
            // 
            this.btnDialog.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDialog.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnDialog.Location = new System.Drawing.Point(616, 92);
            this.btnDialog.Name = "btnDialog";
            this.btnDialog.Size = new System.Drawing.Size(70, 30);
            this.btnDialog.TabIndex = 2;
            this.btnDialog.Text = "Seleziona";
            this.btnDialog.UseVisualStyleBackColor = true;
            this.btnDialog.Click += new System.EventHandler(this.btnDialog_Click);
            // 
            // txtFolder
            // 
            this.txtFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFolder.Location = new System.Drawing.Point(26, 96);
            this.txtFolder.Name = "txtFolder";
            this.txtFolder.ReadOnly = true;
            this.txtFolder.Size = new System.Drawing.Size(568, 22);
            this.txtFolder.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(38, 58);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(584, 20);
            this.label1.TabIndex = 4;
            this.label1.Text = "Percorso per la creazione dei documenti PDF e l\'esportazione del flusso";
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // btnStampaControllo
            // 
            this.btnStampaControllo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStampaControllo.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnStampaControllo.Location = new System.Drawing.Point(238, 246);
            this.btnStampaControllo.Name = "btnStampaControllo";
            this.btnStampaControllo.Size = new System.Drawing.Size(168, 44);
            this.btnStampaControllo.TabIndex = 6;
            this.btnStampaControllo.Text = "Stampa elenco di controllo";
            this.btnStampaControllo.UseVisualStyleBackColor = true;
            this.btnStampaControllo.Click += new System.EventHandler(this.btnStampaControllo_Click);
            // 
            // btnAvvia
            // 
            this.btnAvvia.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAvvia.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnAvvia.Location = new System.Drawing.Point(238, 367);
            this.btnAvvia.Name = "btnAvvia";
            this.btnAvvia.Size = new System.Drawing.Size(168, 44);
            this.btnAvvia.TabIndex = 0;
            this.btnAvvia.Text = "Avvia generazione documenti PDF";
            this.btnAvvia.UseVisualStyleBackColor = true;
            this.btnAvvia.Click += new System.EventHandler(this.btnAvviaCreazionePDF_Click);
            // 
            // AnnoElaborazione
            // 
            this.AnnoElaborazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AnnoElaborazione.Location = new System.Drawing.Point(367, 20);
            this.AnnoElaborazione.Mask = "9999";
            this.AnnoElaborazione.Name = "AnnoElaborazione";
            this.AnnoElaborazione.Size = new System.Drawing.Size(39, 21);
            this.AnnoElaborazione.TabIndex = 22;
            this.AnnoElaborazione.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(159, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(202, 15);
            this.label2.TabIndex = 23;
            this.label2.Text = "Certificazione relativa all\'anno";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(23, 135);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(566, 15);
            this.label3.TabIndex = 24;
            this.label3.Text = "Codice da utilizzare per i percipienti con regime minimi e forfettario (campo 6 mo" +
    "dello)";
            // 
            // txtCodice
            // 
            this.txtCodice.Location = new System.Drawing.Point(616, 134);
            this.txtCodice.MaxLength = 2;
            this.txtCodice.Name = "txtCodice";
            this.txtCodice.Size = new System.Drawing.Size(28, 20);
            this.txtCodice.TabIndex = 25;
            // 
            // btnEsportaFlusso
            // 
            this.btnEsportaFlusso.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEsportaFlusso.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnEsportaFlusso.Location = new System.Drawing.Point(238, 308);
            this.btnEsportaFlusso.Name = "btnEsportaFlusso";
            this.btnEsportaFlusso.Size = new System.Drawing.Size(168, 44);
            this.btnEsportaFlusso.TabIndex = 26;
            this.btnEsportaFlusso.Text = "Esportazione flusso per l\'intermediario";
            this.btnEsportaFlusso.UseVisualStyleBackColor = true;
            this.btnEsportaFlusso.Click += new System.EventHandler(this.btnEsportaFlusso_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // btnInvioSendEmail
            // 
            this.btnInvioSendEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnInvioSendEmail.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnInvioSendEmail.Location = new System.Drawing.Point(238, 490);
            this.btnInvioSendEmail.Name = "btnInvioSendEmail";
            this.btnInvioSendEmail.Size = new System.Drawing.Size(168, 44);
            this.btnInvioSendEmail.TabIndex = 27;
            this.btnInvioSendEmail.Text = "Invia i documenti con SendEmail";
            this.btnInvioSendEmail.UseVisualStyleBackColor = true;
            this.btnInvioSendEmail.Click += new System.EventHandler(this.btnInvioSendEmail_Click);
            // 
            // ckEsentiDaRitenFisc
            // 
            this.ckEsentiDaRitenFisc.AutoSize = true;
            this.ckEsentiDaRitenFisc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckEsentiDaRitenFisc.Location = new System.Drawing.Point(136, 191);
            this.ckEsentiDaRitenFisc.Name = "ckEsentiDaRitenFisc";
            this.ckEsentiDaRitenFisc.Size = new System.Drawing.Size(389, 19);
            this.ckEsentiDaRitenFisc.TabIndex = 28;
            this.ckEsentiDaRitenFisc.Text = "Elabora solo i percipienti con regime minimi e forfettario";
            this.ckEsentiDaRitenFisc.UseVisualStyleBackColor = true;
            // 
            // FrmCertificazioneUnica
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(698, 576);
            this.Controls.Add(this.ckEsentiDaRitenFisc);
            this.Controls.Add(this.btnInvioSendEmail);
            this.Controls.Add(this.btnEsportaFlusso);
            this.Controls.Add(this.txtCodice);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.AnnoElaborazione);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnStampaControllo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtFolder);
            this.Controls.Add(this.btnDialog);
            this.Controls.Add(this.btnStampa);
            this.Controls.Add(this.btnAvvia);
            this.Name = "FrmCertificazioneUnica";
            this.Text = "Certificazione Unica";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
