namespace GarviZo
{
    partial class FrmFornitoriCorrispondenti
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
            this.lblDenominazione = new System.Windows.Forms.Label();
            this.denominazione = new System.Windows.Forms.TextBox();
            this.btnAnagrafica = new System.Windows.Forms.Button();
            this.lblCodiceFiscale = new System.Windows.Forms.Label();
            this.codicefiscale = new System.Windows.Forms.TextBox();
            this.lblPartitaIva = new System.Windows.Forms.Label();
            this.partitaiva = new System.Windows.Forms.TextBox();
            this.lblCodiceAttivitaIva = new System.Windows.Forms.Label();
            this.codiceattivitàiva = new System.Windows.Forms.TextBox();
            this.lblCategoria = new System.Windows.Forms.Label();
            this.cboCategorie = new System.Windows.Forms.ComboBox();
            this.lblCodiceForn = new System.Windows.Forms.Label();
            this.CodiceForn = new System.Windows.Forms.TextBox();
            this.lblCodRicerca = new System.Windows.Forms.Label();
            this.CodRicerca = new System.Windows.Forms.TextBox();
            this.lblModPagam = new System.Windows.Forms.Label();
            this.cboModPagam = new System.Windows.Forms.ComboBox();
            this.modalitàpagamento = new System.Windows.Forms.TextBox();
            this.lblModRisco = new System.Windows.Forms.Label();
            this.cboModRisco = new System.Windows.Forms.ComboBox();
            this.modalitàriscossione = new System.Windows.Forms.TextBox();
            this.SeSoggettoRitenutaFiscale = new System.Windows.Forms.CheckBox();
            this.cboRitenuteFiscali = new System.Windows.Forms.ComboBox();
            this.SeSoggetto770CU = new System.Windows.Forms.CheckBox();
            this.cboCausali770CU = new System.Windows.Forms.ComboBox();
            this.SeSoggettoIVA = new System.Windows.Forms.CheckBox();
            this.SeSoggettoContributoPrev = new System.Windows.Forms.CheckBox();
            this.lblPercCassa = new System.Windows.Forms.Label();
            this.cboPercCassa = new System.Windows.Forms.ComboBox();
            this.lblBanca = new System.Windows.Forms.Label();
            this.cboBanche = new System.Windows.Forms.ComboBox();
            this.lblAbi = new System.Windows.Forms.Label();
            this.codiceabi = new System.Windows.Forms.TextBox();
            this.lblCab = new System.Windows.Forms.Label();
            this.codicecab = new System.Windows.Forms.TextBox();
            this.lblContoCorrente = new System.Windows.Forms.Label();
            this.contocorrente = new System.Windows.Forms.TextBox();
            this.lblCin = new System.Windows.Forms.Label();
            this.cin = new System.Windows.Forms.TextBox();
            this.lblIban = new System.Windows.Forms.Label();
            this.iban = new System.Windows.Forms.TextBox();
            this.lblNote = new System.Windows.Forms.Label();
            this.note = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblDenominazione
            // 
            this.lblDenominazione.AutoSize = true;
            this.lblDenominazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDenominazione.Location = new System.Drawing.Point(20, 18);
            this.lblDenominazione.Name = "lblDenominazione";
            this.lblDenominazione.TabIndex = 0;
            this.lblDenominazione.Text = "Persona";
            // 
            // denominazione
            // 
            this.denominazione.Location = new System.Drawing.Point(150, 15);
            this.denominazione.Name = "denominazione";
            this.denominazione.Size = new System.Drawing.Size(400, 20);
            this.denominazione.TabIndex = 1;
            this.denominazione.ReadOnly = true;
            // 
            // btnAnagrafica
            // 
            this.btnAnagrafica.Location = new System.Drawing.Point(650, 12);
            this.btnAnagrafica.Name = "btnAnagrafica";
            this.btnAnagrafica.Size = new System.Drawing.Size(140, 26);
            this.btnAnagrafica.TabIndex = 2;
            this.btnAnagrafica.Text = "Anagrafica";
            this.btnAnagrafica.UseVisualStyleBackColor = true;
            this.btnAnagrafica.Click += new System.EventHandler(this.btnAnagrafica_Click);
            // 
            // lblCodiceFiscale
            // 
            this.lblCodiceFiscale.AutoSize = true;
            this.lblCodiceFiscale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCodiceFiscale.Location = new System.Drawing.Point(20, 48);
            this.lblCodiceFiscale.Name = "lblCodiceFiscale";
            this.lblCodiceFiscale.TabIndex = 3;
            this.lblCodiceFiscale.Text = "Codice fiscale";
            // 
            // codicefiscale
            // 
            this.codicefiscale.Location = new System.Drawing.Point(150, 45);
            this.codicefiscale.Name = "codicefiscale";
            this.codicefiscale.Size = new System.Drawing.Size(160, 20);
            this.codicefiscale.TabIndex = 4;
            this.codicefiscale.ReadOnly = true;
            // 
            // lblPartitaIva
            // 
            this.lblPartitaIva.AutoSize = true;
            this.lblPartitaIva.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPartitaIva.Location = new System.Drawing.Point(330, 48);
            this.lblPartitaIva.Name = "lblPartitaIva";
            this.lblPartitaIva.TabIndex = 5;
            this.lblPartitaIva.Text = "Partita IVA";
            // 
            // partitaiva
            // 
            this.partitaiva.Location = new System.Drawing.Point(430, 45);
            this.partitaiva.Name = "partitaiva";
            this.partitaiva.Size = new System.Drawing.Size(120, 20);
            this.partitaiva.TabIndex = 6;
            this.partitaiva.MaxLength = 11;
            // 
            // lblCodiceAttivitaIva
            // 
            this.lblCodiceAttivitaIva.AutoSize = true;
            this.lblCodiceAttivitaIva.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCodiceAttivitaIva.Location = new System.Drawing.Point(570, 48);
            this.lblCodiceAttivitaIva.Name = "lblCodiceAttivitaIva";
            this.lblCodiceAttivitaIva.TabIndex = 7;
            this.lblCodiceAttivitaIva.Text = "Cod. att. IVA";
            // 
            // codiceattivitàiva
            // 
            this.codiceattivitàiva.Location = new System.Drawing.Point(680, 45);
            this.codiceattivitàiva.Name = "codiceattivitàiva";
            this.codiceattivitàiva.Size = new System.Drawing.Size(110, 20);
            this.codiceattivitàiva.TabIndex = 8;
            this.codiceattivitàiva.MaxLength = 10;
            // 
            // lblCategoria
            // 
            this.lblCategoria.AutoSize = true;
            this.lblCategoria.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCategoria.Location = new System.Drawing.Point(20, 78);
            this.lblCategoria.Name = "lblCategoria";
            this.lblCategoria.TabIndex = 9;
            this.lblCategoria.Text = "Categoria";
            // 
            // cboCategorie
            // 
            this.cboCategorie.Location = new System.Drawing.Point(150, 75);
            this.cboCategorie.Name = "cboCategorie";
            this.cboCategorie.Size = new System.Drawing.Size(300, 21);
            this.cboCategorie.TabIndex = 10;
            this.cboCategorie.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblCodiceForn
            // 
            this.lblCodiceForn.AutoSize = true;
            this.lblCodiceForn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCodiceForn.Location = new System.Drawing.Point(470, 78);
            this.lblCodiceForn.Name = "lblCodiceForn";
            this.lblCodiceForn.TabIndex = 11;
            this.lblCodiceForn.Text = "Codice";
            // 
            // CodiceForn
            // 
            this.CodiceForn.Location = new System.Drawing.Point(530, 75);
            this.CodiceForn.Name = "CodiceForn";
            this.CodiceForn.Size = new System.Drawing.Size(60, 20);
            this.CodiceForn.TabIndex = 12;
            this.CodiceForn.MaxLength = 9;
            // 
            // lblCodRicerca
            // 
            this.lblCodRicerca.AutoSize = true;
            this.lblCodRicerca.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCodRicerca.Location = new System.Drawing.Point(600, 78);
            this.lblCodRicerca.Name = "lblCodRicerca";
            this.lblCodRicerca.TabIndex = 13;
            this.lblCodRicerca.Text = "Cod. ric.";
            // 
            // CodRicerca
            // 
            this.CodRicerca.Location = new System.Drawing.Point(670, 75);
            this.CodRicerca.Name = "CodRicerca";
            this.CodRicerca.Size = new System.Drawing.Size(120, 20);
            this.CodRicerca.TabIndex = 14;
            this.CodRicerca.MaxLength = 20;
            // 
            // lblModPagam
            // 
            this.lblModPagam.AutoSize = true;
            this.lblModPagam.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblModPagam.Location = new System.Drawing.Point(20, 108);
            this.lblModPagam.Name = "lblModPagam";
            this.lblModPagam.TabIndex = 15;
            this.lblModPagam.Text = "Mod. pagamento";
            // 
            // cboModPagam
            // 
            this.cboModPagam.Location = new System.Drawing.Point(150, 105);
            this.cboModPagam.Name = "cboModPagam";
            this.cboModPagam.Size = new System.Drawing.Size(250, 21);
            this.cboModPagam.TabIndex = 16;
            this.cboModPagam.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // modalitàpagamento
            // 
            this.modalitàpagamento.Location = new System.Drawing.Point(410, 105);
            this.modalitàpagamento.Name = "modalitàpagamento";
            this.modalitàpagamento.Size = new System.Drawing.Size(380, 20);
            this.modalitàpagamento.TabIndex = 17;
            this.modalitàpagamento.MaxLength = 200;
            // 
            // lblModRisco
            // 
            this.lblModRisco.AutoSize = true;
            this.lblModRisco.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblModRisco.Location = new System.Drawing.Point(20, 138);
            this.lblModRisco.Name = "lblModRisco";
            this.lblModRisco.TabIndex = 18;
            this.lblModRisco.Text = "Mod. riscossione";
            // 
            // cboModRisco
            // 
            this.cboModRisco.Location = new System.Drawing.Point(150, 135);
            this.cboModRisco.Name = "cboModRisco";
            this.cboModRisco.Size = new System.Drawing.Size(250, 21);
            this.cboModRisco.TabIndex = 19;
            this.cboModRisco.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // modalitàriscossione
            // 
            this.modalitàriscossione.Location = new System.Drawing.Point(410, 135);
            this.modalitàriscossione.Name = "modalitàriscossione";
            this.modalitàriscossione.Size = new System.Drawing.Size(380, 20);
            this.modalitàriscossione.TabIndex = 20;
            this.modalitàriscossione.MaxLength = 200;
            // 
            // SeSoggettoRitenutaFiscale
            // 
            this.SeSoggettoRitenutaFiscale.Location = new System.Drawing.Point(20, 168);
            this.SeSoggettoRitenutaFiscale.Name = "SeSoggettoRitenutaFiscale";
            this.SeSoggettoRitenutaFiscale.Size = new System.Drawing.Size(200, 20);
            this.SeSoggettoRitenutaFiscale.TabIndex = 21;
            this.SeSoggettoRitenutaFiscale.Text = "Sogg. a riten. fiscale";
            // 
            // cboRitenuteFiscali
            // 
            this.cboRitenuteFiscali.Location = new System.Drawing.Point(230, 165);
            this.cboRitenuteFiscali.Name = "cboRitenuteFiscali";
            this.cboRitenuteFiscali.Size = new System.Drawing.Size(300, 21);
            this.cboRitenuteFiscali.TabIndex = 22;
            this.cboRitenuteFiscali.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // SeSoggetto770CU
            // 
            this.SeSoggetto770CU.Location = new System.Drawing.Point(20, 198);
            this.SeSoggetto770CU.Name = "SeSoggetto770CU";
            this.SeSoggetto770CU.Size = new System.Drawing.Size(200, 20);
            this.SeSoggetto770CU.TabIndex = 23;
            this.SeSoggetto770CU.Text = "Sogg. a 770/CU";
            // 
            // cboCausali770CU
            // 
            this.cboCausali770CU.Location = new System.Drawing.Point(230, 195);
            this.cboCausali770CU.Name = "cboCausali770CU";
            this.cboCausali770CU.Size = new System.Drawing.Size(300, 21);
            this.cboCausali770CU.TabIndex = 24;
            this.cboCausali770CU.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // SeSoggettoIVA
            // 
            this.SeSoggettoIVA.Location = new System.Drawing.Point(20, 228);
            this.SeSoggettoIVA.Name = "SeSoggettoIVA";
            this.SeSoggettoIVA.Size = new System.Drawing.Size(200, 20);
            this.SeSoggettoIVA.TabIndex = 25;
            this.SeSoggettoIVA.Text = "Sogg. IVA";
            // 
            // SeSoggettoContributoPrev
            // 
            this.SeSoggettoContributoPrev.Location = new System.Drawing.Point(230, 228);
            this.SeSoggettoContributoPrev.Name = "SeSoggettoContributoPrev";
            this.SeSoggettoContributoPrev.Size = new System.Drawing.Size(200, 20);
            this.SeSoggettoContributoPrev.TabIndex = 26;
            this.SeSoggettoContributoPrev.Text = "Sogg. contributo prev.";
            // 
            // lblPercCassa
            // 
            this.lblPercCassa.AutoSize = true;
            this.lblPercCassa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPercCassa.Location = new System.Drawing.Point(450, 230);
            this.lblPercCassa.Name = "lblPercCassa";
            this.lblPercCassa.TabIndex = 27;
            this.lblPercCassa.Text = "% cassa";
            // 
            // cboPercCassa
            // 
            this.cboPercCassa.Location = new System.Drawing.Point(530, 225);
            this.cboPercCassa.Name = "cboPercCassa";
            this.cboPercCassa.Size = new System.Drawing.Size(100, 21);
            this.cboPercCassa.TabIndex = 28;
            this.cboPercCassa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblBanca
            // 
            this.lblBanca.AutoSize = true;
            this.lblBanca.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBanca.Location = new System.Drawing.Point(20, 263);
            this.lblBanca.Name = "lblBanca";
            this.lblBanca.TabIndex = 29;
            this.lblBanca.Text = "Banca";
            // 
            // cboBanche
            // 
            this.cboBanche.Location = new System.Drawing.Point(150, 260);
            this.cboBanche.Name = "cboBanche";
            this.cboBanche.Size = new System.Drawing.Size(300, 21);
            this.cboBanche.TabIndex = 30;
            this.cboBanche.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboBanche.SelectionChangeCommitted += new System.EventHandler(this.cboBanche_SelectionChangeCommitted);
            // 
            // lblAbi
            // 
            this.lblAbi.AutoSize = true;
            this.lblAbi.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAbi.Location = new System.Drawing.Point(470, 263);
            this.lblAbi.Name = "lblAbi";
            this.lblAbi.TabIndex = 31;
            this.lblAbi.Text = "ABI";
            // 
            // codiceabi
            // 
            this.codiceabi.Location = new System.Drawing.Point(510, 260);
            this.codiceabi.Name = "codiceabi";
            this.codiceabi.Size = new System.Drawing.Size(60, 20);
            this.codiceabi.TabIndex = 32;
            this.codiceabi.MaxLength = 5;
            // 
            // lblCab
            // 
            this.lblCab.AutoSize = true;
            this.lblCab.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCab.Location = new System.Drawing.Point(590, 263);
            this.lblCab.Name = "lblCab";
            this.lblCab.TabIndex = 33;
            this.lblCab.Text = "CAB";
            // 
            // codicecab
            // 
            this.codicecab.Location = new System.Drawing.Point(630, 260);
            this.codicecab.Name = "codicecab";
            this.codicecab.Size = new System.Drawing.Size(60, 20);
            this.codicecab.TabIndex = 34;
            this.codicecab.MaxLength = 5;
            // 
            // lblContoCorrente
            // 
            this.lblContoCorrente.AutoSize = true;
            this.lblContoCorrente.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblContoCorrente.Location = new System.Drawing.Point(20, 293);
            this.lblContoCorrente.Name = "lblContoCorrente";
            this.lblContoCorrente.TabIndex = 35;
            this.lblContoCorrente.Text = "Conto corrente";
            // 
            // contocorrente
            // 
            this.contocorrente.Location = new System.Drawing.Point(150, 290);
            this.contocorrente.Name = "contocorrente";
            this.contocorrente.Size = new System.Drawing.Size(160, 20);
            this.contocorrente.TabIndex = 36;
            this.contocorrente.MaxLength = 20;
            // 
            // lblCin
            // 
            this.lblCin.AutoSize = true;
            this.lblCin.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCin.Location = new System.Drawing.Point(330, 293);
            this.lblCin.Name = "lblCin";
            this.lblCin.TabIndex = 37;
            this.lblCin.Text = "CIN";
            // 
            // cin
            // 
            this.cin.Location = new System.Drawing.Point(370, 290);
            this.cin.Name = "cin";
            this.cin.Size = new System.Drawing.Size(30, 20);
            this.cin.TabIndex = 38;
            this.cin.MaxLength = 1;
            // 
            // lblIban
            // 
            this.lblIban.AutoSize = true;
            this.lblIban.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIban.Location = new System.Drawing.Point(420, 293);
            this.lblIban.Name = "lblIban";
            this.lblIban.TabIndex = 39;
            this.lblIban.Text = "IBAN";
            // 
            // iban
            // 
            this.iban.Location = new System.Drawing.Point(470, 290);
            this.iban.Name = "iban";
            this.iban.Size = new System.Drawing.Size(320, 20);
            this.iban.TabIndex = 40;
            this.iban.MaxLength = 34;
            this.iban.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            // 
            // lblNote
            // 
            this.lblNote.AutoSize = true;
            this.lblNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNote.Location = new System.Drawing.Point(20, 323);
            this.lblNote.Name = "lblNote";
            this.lblNote.TabIndex = 41;
            this.lblNote.Text = "Note";
            // 
            // note
            // 
            this.note.Location = new System.Drawing.Point(150, 320);
            this.note.Name = "note";
            this.note.Size = new System.Drawing.Size(640, 60);
            this.note.TabIndex = 42;
            this.note.MaxLength = 500;
            this.note.Multiline = true;
            // 
            // FrmFornitoriCorrispondenti
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(810, 400);
            this.Controls.Add(this.note);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.iban);
            this.Controls.Add(this.lblIban);
            this.Controls.Add(this.cin);
            this.Controls.Add(this.lblCin);
            this.Controls.Add(this.contocorrente);
            this.Controls.Add(this.lblContoCorrente);
            this.Controls.Add(this.codicecab);
            this.Controls.Add(this.lblCab);
            this.Controls.Add(this.codiceabi);
            this.Controls.Add(this.lblAbi);
            this.Controls.Add(this.cboBanche);
            this.Controls.Add(this.lblBanca);
            this.Controls.Add(this.cboPercCassa);
            this.Controls.Add(this.lblPercCassa);
            this.Controls.Add(this.SeSoggettoContributoPrev);
            this.Controls.Add(this.SeSoggettoIVA);
            this.Controls.Add(this.cboCausali770CU);
            this.Controls.Add(this.SeSoggetto770CU);
            this.Controls.Add(this.cboRitenuteFiscali);
            this.Controls.Add(this.SeSoggettoRitenutaFiscale);
            this.Controls.Add(this.modalitàriscossione);
            this.Controls.Add(this.cboModRisco);
            this.Controls.Add(this.lblModRisco);
            this.Controls.Add(this.modalitàpagamento);
            this.Controls.Add(this.cboModPagam);
            this.Controls.Add(this.lblModPagam);
            this.Controls.Add(this.CodRicerca);
            this.Controls.Add(this.lblCodRicerca);
            this.Controls.Add(this.CodiceForn);
            this.Controls.Add(this.lblCodiceForn);
            this.Controls.Add(this.cboCategorie);
            this.Controls.Add(this.lblCategoria);
            this.Controls.Add(this.codiceattivitàiva);
            this.Controls.Add(this.lblCodiceAttivitaIva);
            this.Controls.Add(this.partitaiva);
            this.Controls.Add(this.lblPartitaIva);
            this.Controls.Add(this.codicefiscale);
            this.Controls.Add(this.lblCodiceFiscale);
            this.Controls.Add(this.btnAnagrafica);
            this.Controls.Add(this.denominazione);
            this.Controls.Add(this.lblDenominazione);
            this.Name = "FrmFornitoriCorrispondenti";
            this.Text = "Fornitori/corrispondenti";
            this.Load += new System.EventHandler(this.FrmFornitoriCorrispondenti_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblDenominazione;
        private System.Windows.Forms.TextBox denominazione;
        private System.Windows.Forms.Button btnAnagrafica;
        private System.Windows.Forms.Label lblCodiceFiscale;
        private System.Windows.Forms.TextBox codicefiscale;
        private System.Windows.Forms.Label lblPartitaIva;
        private System.Windows.Forms.TextBox partitaiva;
        private System.Windows.Forms.Label lblCodiceAttivitaIva;
        private System.Windows.Forms.TextBox codiceattivitàiva;
        private System.Windows.Forms.Label lblCategoria;
        private System.Windows.Forms.ComboBox cboCategorie;
        private System.Windows.Forms.Label lblCodiceForn;
        private System.Windows.Forms.TextBox CodiceForn;
        private System.Windows.Forms.Label lblCodRicerca;
        private System.Windows.Forms.TextBox CodRicerca;
        private System.Windows.Forms.Label lblModPagam;
        private System.Windows.Forms.ComboBox cboModPagam;
        private System.Windows.Forms.TextBox modalitàpagamento;
        private System.Windows.Forms.Label lblModRisco;
        private System.Windows.Forms.ComboBox cboModRisco;
        private System.Windows.Forms.TextBox modalitàriscossione;
        private System.Windows.Forms.CheckBox SeSoggettoRitenutaFiscale;
        private System.Windows.Forms.ComboBox cboRitenuteFiscali;
        private System.Windows.Forms.CheckBox SeSoggetto770CU;
        private System.Windows.Forms.ComboBox cboCausali770CU;
        private System.Windows.Forms.CheckBox SeSoggettoIVA;
        private System.Windows.Forms.CheckBox SeSoggettoContributoPrev;
        private System.Windows.Forms.Label lblPercCassa;
        private System.Windows.Forms.ComboBox cboPercCassa;
        private System.Windows.Forms.Label lblBanca;
        private System.Windows.Forms.ComboBox cboBanche;
        private System.Windows.Forms.Label lblAbi;
        private System.Windows.Forms.TextBox codiceabi;
        private System.Windows.Forms.Label lblCab;
        private System.Windows.Forms.TextBox codicecab;
        private System.Windows.Forms.Label lblContoCorrente;
        private System.Windows.Forms.TextBox contocorrente;
        private System.Windows.Forms.Label lblCin;
        private System.Windows.Forms.TextBox cin;
        private System.Windows.Forms.Label lblIban;
        private System.Windows.Forms.TextBox iban;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.TextBox note;
    }
}
