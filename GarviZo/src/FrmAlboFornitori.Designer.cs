namespace GarviZo
{
    partial class FrmAlboFornitori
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
            this.lblRagioneSociale = new System.Windows.Forms.Label();
            this.ragionesociale = new System.Windows.Forms.TextBox();
            this.SeCategoriaFornitori = new System.Windows.Forms.CheckBox();
            this.SeCategoriaConsulenti = new System.Windows.Forms.CheckBox();
            this.lblCategorieMerceologiche = new System.Windows.Forms.Label();
            this.categoriemerceologiche = new System.Windows.Forms.TextBox();
            this.lblRappresentante = new System.Windows.Forms.Label();
            this.rappresentante = new System.Windows.Forms.TextBox();
            this.lblDataNascitaRapp = new System.Windows.Forms.Label();
            this.datanascitarapp = new System.Windows.Forms.MaskedTextBox();
            this.lblLuogoNascitaRapp = new System.Windows.Forms.Label();
            this.luogonascitarapp = new System.Windows.Forms.TextBox();
            this.lblSedeLegale = new System.Windows.Forms.Label();
            this.sedelegale = new System.Windows.Forms.TextBox();
            this.lblIndirizzo = new System.Windows.Forms.Label();
            this.indirizzo = new System.Windows.Forms.TextBox();
            this.lblCap = new System.Windows.Forms.Label();
            this.cap = new System.Windows.Forms.TextBox();
            this.lblProvincia = new System.Windows.Forms.Label();
            this.provincia = new System.Windows.Forms.TextBox();
            this.lblCodiceFiscale = new System.Windows.Forms.Label();
            this.codicefiscale = new System.Windows.Forms.TextBox();
            this.lblPartitaIva = new System.Windows.Forms.Label();
            this.partitaiva = new System.Windows.Forms.TextBox();
            this.lblTelefono = new System.Windows.Forms.Label();
            this.telefono = new System.Windows.Forms.TextBox();
            this.lblFax = new System.Windows.Forms.Label();
            this.fax = new System.Windows.Forms.TextBox();
            this.lblPostaElettronica = new System.Windows.Forms.Label();
            this.postaelettronica = new System.Windows.Forms.TextBox();
            this.lblPec = new System.Windows.Forms.Label();
            this.pec = new System.Windows.Forms.TextBox();
            this.lblBanca = new System.Windows.Forms.Label();
            this.banca = new System.Windows.Forms.TextBox();
            this.lblFiliale = new System.Windows.Forms.Label();
            this.filiale = new System.Windows.Forms.TextBox();
            this.lblIban = new System.Windows.Forms.Label();
            this.iban = new System.Windows.Forms.TextBox();
            this.lblDataIscrizione = new System.Windows.Forms.Label();
            this.dataiscrizione = new System.Windows.Forms.MaskedTextBox();
            this.lblDataSospensione = new System.Windows.Forms.Label();
            this.datasospensione = new System.Windows.Forms.MaskedTextBox();
            this.lblDataCancellazione = new System.Windows.Forms.Label();
            this.datacancellazione = new System.Windows.Forms.MaskedTextBox();
            this.lblDocumentoAssociato = new System.Windows.Forms.Label();
            this.documentoassociato = new System.Windows.Forms.TextBox();
            this.lblDataDocumento = new System.Windows.Forms.Label();
            this.datadocumento = new System.Windows.Forms.MaskedTextBox();
            this.hashdocumento = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblRagioneSociale
            // 
            this.lblRagioneSociale.AutoSize = true;
            this.lblRagioneSociale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRagioneSociale.Location = new System.Drawing.Point(20, 18);
            this.lblRagioneSociale.Name = "lblRagioneSociale";
            this.lblRagioneSociale.TabIndex = 0;
            this.lblRagioneSociale.Text = "Ragione sociale";
            // 
            // ragionesociale
            // 
            this.ragionesociale.Location = new System.Drawing.Point(160, 15);
            this.ragionesociale.Name = "ragionesociale";
            this.ragionesociale.Size = new System.Drawing.Size(630, 20);
            this.ragionesociale.TabIndex = 1;
            this.ragionesociale.MaxLength = 200;
            // 
            // SeCategoriaFornitori
            // 
            this.SeCategoriaFornitori.Location = new System.Drawing.Point(160, 42);
            this.SeCategoriaFornitori.Name = "SeCategoriaFornitori";
            this.SeCategoriaFornitori.Size = new System.Drawing.Size(150, 20);
            this.SeCategoriaFornitori.TabIndex = 2;
            this.SeCategoriaFornitori.Text = "Fornitore";
            // 
            // SeCategoriaConsulenti
            // 
            this.SeCategoriaConsulenti.Location = new System.Drawing.Point(320, 42);
            this.SeCategoriaConsulenti.Name = "SeCategoriaConsulenti";
            this.SeCategoriaConsulenti.Size = new System.Drawing.Size(150, 20);
            this.SeCategoriaConsulenti.TabIndex = 3;
            this.SeCategoriaConsulenti.Text = "Consulente";
            // 
            // lblCategorieMerceologiche
            // 
            this.lblCategorieMerceologiche.AutoSize = true;
            this.lblCategorieMerceologiche.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCategorieMerceologiche.Location = new System.Drawing.Point(20, 73);
            this.lblCategorieMerceologiche.Name = "lblCategorieMerceologiche";
            this.lblCategorieMerceologiche.TabIndex = 4;
            this.lblCategorieMerceologiche.Text = "Classi merceol.";
            // 
            // categoriemerceologiche
            // 
            this.categoriemerceologiche.Location = new System.Drawing.Point(160, 70);
            this.categoriemerceologiche.Name = "categoriemerceologiche";
            this.categoriemerceologiche.Size = new System.Drawing.Size(630, 40);
            this.categoriemerceologiche.TabIndex = 5;
            this.categoriemerceologiche.Multiline = true;
            // 
            // lblRappresentante
            // 
            this.lblRappresentante.AutoSize = true;
            this.lblRappresentante.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRappresentante.Location = new System.Drawing.Point(20, 123);
            this.lblRappresentante.Name = "lblRappresentante";
            this.lblRappresentante.TabIndex = 6;
            this.lblRappresentante.Text = "Rappresentante";
            // 
            // rappresentante
            // 
            this.rappresentante.Location = new System.Drawing.Point(160, 120);
            this.rappresentante.Name = "rappresentante";
            this.rappresentante.Size = new System.Drawing.Size(250, 20);
            this.rappresentante.TabIndex = 7;
            this.rappresentante.MaxLength = 200;
            // 
            // lblDataNascitaRapp
            // 
            this.lblDataNascitaRapp.AutoSize = true;
            this.lblDataNascitaRapp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataNascitaRapp.Location = new System.Drawing.Point(420, 123);
            this.lblDataNascitaRapp.Name = "lblDataNascitaRapp";
            this.lblDataNascitaRapp.TabIndex = 8;
            this.lblDataNascitaRapp.Text = "Nato il";
            // 
            // datanascitarapp
            // 
            this.datanascitarapp.Location = new System.Drawing.Point(480, 120);
            this.datanascitarapp.Name = "datanascitarapp";
            this.datanascitarapp.Size = new System.Drawing.Size(80, 20);
            this.datanascitarapp.TabIndex = 9;
            this.datanascitarapp.Mask = "00/00/0000";
            // 
            // lblLuogoNascitaRapp
            // 
            this.lblLuogoNascitaRapp.AutoSize = true;
            this.lblLuogoNascitaRapp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLuogoNascitaRapp.Location = new System.Drawing.Point(570, 123);
            this.lblLuogoNascitaRapp.Name = "lblLuogoNascitaRapp";
            this.lblLuogoNascitaRapp.TabIndex = 10;
            this.lblLuogoNascitaRapp.Text = "a";
            // 
            // luogonascitarapp
            // 
            this.luogonascitarapp.Location = new System.Drawing.Point(590, 120);
            this.luogonascitarapp.Name = "luogonascitarapp";
            this.luogonascitarapp.Size = new System.Drawing.Size(200, 20);
            this.luogonascitarapp.TabIndex = 11;
            this.luogonascitarapp.MaxLength = 100;
            // 
            // lblSedeLegale
            // 
            this.lblSedeLegale.AutoSize = true;
            this.lblSedeLegale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSedeLegale.Location = new System.Drawing.Point(20, 153);
            this.lblSedeLegale.Name = "lblSedeLegale";
            this.lblSedeLegale.TabIndex = 12;
            this.lblSedeLegale.Text = "Sede legale";
            // 
            // sedelegale
            // 
            this.sedelegale.Location = new System.Drawing.Point(160, 150);
            this.sedelegale.Name = "sedelegale";
            this.sedelegale.Size = new System.Drawing.Size(250, 20);
            this.sedelegale.TabIndex = 13;
            this.sedelegale.MaxLength = 200;
            // 
            // lblIndirizzo
            // 
            this.lblIndirizzo.AutoSize = true;
            this.lblIndirizzo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIndirizzo.Location = new System.Drawing.Point(420, 153);
            this.lblIndirizzo.Name = "lblIndirizzo";
            this.lblIndirizzo.TabIndex = 14;
            this.lblIndirizzo.Text = "Indirizzo";
            // 
            // indirizzo
            // 
            this.indirizzo.Location = new System.Drawing.Point(500, 150);
            this.indirizzo.Name = "indirizzo";
            this.indirizzo.Size = new System.Drawing.Size(290, 20);
            this.indirizzo.TabIndex = 15;
            this.indirizzo.MaxLength = 200;
            // 
            // lblCap
            // 
            this.lblCap.AutoSize = true;
            this.lblCap.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCap.Location = new System.Drawing.Point(20, 183);
            this.lblCap.Name = "lblCap";
            this.lblCap.TabIndex = 16;
            this.lblCap.Text = "CAP";
            // 
            // cap
            // 
            this.cap.Location = new System.Drawing.Point(160, 180);
            this.cap.Name = "cap";
            this.cap.Size = new System.Drawing.Size(60, 20);
            this.cap.TabIndex = 17;
            this.cap.MaxLength = 5;
            // 
            // lblProvincia
            // 
            this.lblProvincia.AutoSize = true;
            this.lblProvincia.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProvincia.Location = new System.Drawing.Point(240, 183);
            this.lblProvincia.Name = "lblProvincia";
            this.lblProvincia.TabIndex = 18;
            this.lblProvincia.Text = "Prov.";
            // 
            // provincia
            // 
            this.provincia.Location = new System.Drawing.Point(290, 180);
            this.provincia.Name = "provincia";
            this.provincia.Size = new System.Drawing.Size(40, 20);
            this.provincia.TabIndex = 19;
            this.provincia.MaxLength = 2;
            this.provincia.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            // 
            // lblCodiceFiscale
            // 
            this.lblCodiceFiscale.AutoSize = true;
            this.lblCodiceFiscale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCodiceFiscale.Location = new System.Drawing.Point(20, 213);
            this.lblCodiceFiscale.Name = "lblCodiceFiscale";
            this.lblCodiceFiscale.TabIndex = 20;
            this.lblCodiceFiscale.Text = "Codice fiscale";
            // 
            // codicefiscale
            // 
            this.codicefiscale.Location = new System.Drawing.Point(160, 210);
            this.codicefiscale.Name = "codicefiscale";
            this.codicefiscale.Size = new System.Drawing.Size(160, 20);
            this.codicefiscale.TabIndex = 21;
            this.codicefiscale.MaxLength = 16;
            this.codicefiscale.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            // 
            // lblPartitaIva
            // 
            this.lblPartitaIva.AutoSize = true;
            this.lblPartitaIva.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPartitaIva.Location = new System.Drawing.Point(340, 213);
            this.lblPartitaIva.Name = "lblPartitaIva";
            this.lblPartitaIva.TabIndex = 22;
            this.lblPartitaIva.Text = "Partita IVA";
            // 
            // partitaiva
            // 
            this.partitaiva.Location = new System.Drawing.Point(440, 210);
            this.partitaiva.Name = "partitaiva";
            this.partitaiva.Size = new System.Drawing.Size(120, 20);
            this.partitaiva.TabIndex = 23;
            this.partitaiva.MaxLength = 11;
            // 
            // lblTelefono
            // 
            this.lblTelefono.AutoSize = true;
            this.lblTelefono.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTelefono.Location = new System.Drawing.Point(20, 243);
            this.lblTelefono.Name = "lblTelefono";
            this.lblTelefono.TabIndex = 24;
            this.lblTelefono.Text = "Telefono";
            // 
            // telefono
            // 
            this.telefono.Location = new System.Drawing.Point(160, 240);
            this.telefono.Name = "telefono";
            this.telefono.Size = new System.Drawing.Size(160, 20);
            this.telefono.TabIndex = 25;
            this.telefono.MaxLength = 30;
            // 
            // lblFax
            // 
            this.lblFax.AutoSize = true;
            this.lblFax.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFax.Location = new System.Drawing.Point(340, 243);
            this.lblFax.Name = "lblFax";
            this.lblFax.TabIndex = 26;
            this.lblFax.Text = "Fax";
            // 
            // fax
            // 
            this.fax.Location = new System.Drawing.Point(440, 240);
            this.fax.Name = "fax";
            this.fax.Size = new System.Drawing.Size(160, 20);
            this.fax.TabIndex = 27;
            this.fax.MaxLength = 30;
            // 
            // lblPostaElettronica
            // 
            this.lblPostaElettronica.AutoSize = true;
            this.lblPostaElettronica.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPostaElettronica.Location = new System.Drawing.Point(20, 273);
            this.lblPostaElettronica.Name = "lblPostaElettronica";
            this.lblPostaElettronica.TabIndex = 28;
            this.lblPostaElettronica.Text = "Posta elettronica";
            // 
            // postaelettronica
            // 
            this.postaelettronica.Location = new System.Drawing.Point(160, 270);
            this.postaelettronica.Name = "postaelettronica";
            this.postaelettronica.Size = new System.Drawing.Size(250, 20);
            this.postaelettronica.TabIndex = 29;
            this.postaelettronica.MaxLength = 256;
            // 
            // lblPec
            // 
            this.lblPec.AutoSize = true;
            this.lblPec.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPec.Location = new System.Drawing.Point(420, 273);
            this.lblPec.Name = "lblPec";
            this.lblPec.TabIndex = 30;
            this.lblPec.Text = "PEC";
            // 
            // pec
            // 
            this.pec.Location = new System.Drawing.Point(480, 270);
            this.pec.Name = "pec";
            this.pec.Size = new System.Drawing.Size(310, 20);
            this.pec.TabIndex = 31;
            this.pec.MaxLength = 256;
            // 
            // lblBanca
            // 
            this.lblBanca.AutoSize = true;
            this.lblBanca.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBanca.Location = new System.Drawing.Point(20, 303);
            this.lblBanca.Name = "lblBanca";
            this.lblBanca.TabIndex = 32;
            this.lblBanca.Text = "Banca";
            // 
            // banca
            // 
            this.banca.Location = new System.Drawing.Point(160, 300);
            this.banca.Name = "banca";
            this.banca.Size = new System.Drawing.Size(250, 20);
            this.banca.TabIndex = 33;
            this.banca.MaxLength = 100;
            // 
            // lblFiliale
            // 
            this.lblFiliale.AutoSize = true;
            this.lblFiliale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFiliale.Location = new System.Drawing.Point(420, 303);
            this.lblFiliale.Name = "lblFiliale";
            this.lblFiliale.TabIndex = 34;
            this.lblFiliale.Text = "Filiale";
            // 
            // filiale
            // 
            this.filiale.Location = new System.Drawing.Point(480, 300);
            this.filiale.Name = "filiale";
            this.filiale.Size = new System.Drawing.Size(310, 20);
            this.filiale.TabIndex = 35;
            this.filiale.MaxLength = 100;
            // 
            // lblIban
            // 
            this.lblIban.AutoSize = true;
            this.lblIban.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIban.Location = new System.Drawing.Point(20, 333);
            this.lblIban.Name = "lblIban";
            this.lblIban.TabIndex = 36;
            this.lblIban.Text = "IBAN";
            // 
            // iban
            // 
            this.iban.Location = new System.Drawing.Point(160, 330);
            this.iban.Name = "iban";
            this.iban.Size = new System.Drawing.Size(320, 20);
            this.iban.TabIndex = 37;
            this.iban.MaxLength = 34;
            this.iban.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            // 
            // lblDataIscrizione
            // 
            this.lblDataIscrizione.AutoSize = true;
            this.lblDataIscrizione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataIscrizione.Location = new System.Drawing.Point(20, 363);
            this.lblDataIscrizione.Name = "lblDataIscrizione";
            this.lblDataIscrizione.TabIndex = 38;
            this.lblDataIscrizione.Text = "Data iscrizione";
            // 
            // dataiscrizione
            // 
            this.dataiscrizione.Location = new System.Drawing.Point(160, 360);
            this.dataiscrizione.Name = "dataiscrizione";
            this.dataiscrizione.Size = new System.Drawing.Size(80, 20);
            this.dataiscrizione.TabIndex = 39;
            this.dataiscrizione.Mask = "00/00/0000";
            // 
            // lblDataSospensione
            // 
            this.lblDataSospensione.AutoSize = true;
            this.lblDataSospensione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataSospensione.Location = new System.Drawing.Point(260, 363);
            this.lblDataSospensione.Name = "lblDataSospensione";
            this.lblDataSospensione.TabIndex = 40;
            this.lblDataSospensione.Text = "Sospensione";
            // 
            // datasospensione
            // 
            this.datasospensione.Location = new System.Drawing.Point(360, 360);
            this.datasospensione.Name = "datasospensione";
            this.datasospensione.Size = new System.Drawing.Size(80, 20);
            this.datasospensione.TabIndex = 41;
            this.datasospensione.Mask = "00/00/0000";
            // 
            // lblDataCancellazione
            // 
            this.lblDataCancellazione.AutoSize = true;
            this.lblDataCancellazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataCancellazione.Location = new System.Drawing.Point(460, 363);
            this.lblDataCancellazione.Name = "lblDataCancellazione";
            this.lblDataCancellazione.TabIndex = 42;
            this.lblDataCancellazione.Text = "Cancellazione";
            // 
            // datacancellazione
            // 
            this.datacancellazione.Location = new System.Drawing.Point(570, 360);
            this.datacancellazione.Name = "datacancellazione";
            this.datacancellazione.Size = new System.Drawing.Size(80, 20);
            this.datacancellazione.TabIndex = 43;
            this.datacancellazione.Mask = "00/00/0000";
            // 
            // lblDocumentoAssociato
            // 
            this.lblDocumentoAssociato.AutoSize = true;
            this.lblDocumentoAssociato.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDocumentoAssociato.Location = new System.Drawing.Point(20, 393);
            this.lblDocumentoAssociato.Name = "lblDocumentoAssociato";
            this.lblDocumentoAssociato.TabIndex = 44;
            this.lblDocumentoAssociato.Text = "Documento";
            // 
            // documentoassociato
            // 
            this.documentoassociato.Location = new System.Drawing.Point(160, 390);
            this.documentoassociato.Name = "documentoassociato";
            this.documentoassociato.Size = new System.Drawing.Size(250, 20);
            this.documentoassociato.TabIndex = 45;
            this.documentoassociato.ReadOnly = true;
            // 
            // lblDataDocumento
            // 
            this.lblDataDocumento.AutoSize = true;
            this.lblDataDocumento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataDocumento.Location = new System.Drawing.Point(420, 393);
            this.lblDataDocumento.Name = "lblDataDocumento";
            this.lblDataDocumento.TabIndex = 46;
            this.lblDataDocumento.Text = "del";
            // 
            // datadocumento
            // 
            this.datadocumento.Location = new System.Drawing.Point(460, 390);
            this.datadocumento.Name = "datadocumento";
            this.datadocumento.Size = new System.Drawing.Size(80, 20);
            this.datadocumento.TabIndex = 47;
            this.datadocumento.Mask = "00/00/0000";
            this.datadocumento.ReadOnly = true;
            // 
            // hashdocumento
            // 
            this.hashdocumento.Location = new System.Drawing.Point(550, 390);
            this.hashdocumento.Name = "hashdocumento";
            this.hashdocumento.Size = new System.Drawing.Size(240, 20);
            this.hashdocumento.TabIndex = 48;
            this.hashdocumento.ReadOnly = true;
            // 
            // FrmAlboFornitori
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(810, 430);
            this.Controls.Add(this.hashdocumento);
            this.Controls.Add(this.datadocumento);
            this.Controls.Add(this.lblDataDocumento);
            this.Controls.Add(this.documentoassociato);
            this.Controls.Add(this.lblDocumentoAssociato);
            this.Controls.Add(this.datacancellazione);
            this.Controls.Add(this.lblDataCancellazione);
            this.Controls.Add(this.datasospensione);
            this.Controls.Add(this.lblDataSospensione);
            this.Controls.Add(this.dataiscrizione);
            this.Controls.Add(this.lblDataIscrizione);
            this.Controls.Add(this.iban);
            this.Controls.Add(this.lblIban);
            this.Controls.Add(this.filiale);
            this.Controls.Add(this.lblFiliale);
            this.Controls.Add(this.banca);
            this.Controls.Add(this.lblBanca);
            this.Controls.Add(this.pec);
            this.Controls.Add(this.lblPec);
            this.Controls.Add(this.postaelettronica);
            this.Controls.Add(this.lblPostaElettronica);
            this.Controls.Add(this.fax);
            this.Controls.Add(this.lblFax);
            this.Controls.Add(this.telefono);
            this.Controls.Add(this.lblTelefono);
            this.Controls.Add(this.partitaiva);
            this.Controls.Add(this.lblPartitaIva);
            this.Controls.Add(this.codicefiscale);
            this.Controls.Add(this.lblCodiceFiscale);
            this.Controls.Add(this.provincia);
            this.Controls.Add(this.lblProvincia);
            this.Controls.Add(this.cap);
            this.Controls.Add(this.lblCap);
            this.Controls.Add(this.indirizzo);
            this.Controls.Add(this.lblIndirizzo);
            this.Controls.Add(this.sedelegale);
            this.Controls.Add(this.lblSedeLegale);
            this.Controls.Add(this.luogonascitarapp);
            this.Controls.Add(this.lblLuogoNascitaRapp);
            this.Controls.Add(this.datanascitarapp);
            this.Controls.Add(this.lblDataNascitaRapp);
            this.Controls.Add(this.rappresentante);
            this.Controls.Add(this.lblRappresentante);
            this.Controls.Add(this.categoriemerceologiche);
            this.Controls.Add(this.lblCategorieMerceologiche);
            this.Controls.Add(this.SeCategoriaConsulenti);
            this.Controls.Add(this.SeCategoriaFornitori);
            this.Controls.Add(this.ragionesociale);
            this.Controls.Add(this.lblRagioneSociale);
            this.Name = "FrmAlboFornitori";
            this.Text = "Albo fornitori";
            this.Load += new System.EventHandler(this.FrmAlboFornitori_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblRagioneSociale;
        private System.Windows.Forms.TextBox ragionesociale;
        private System.Windows.Forms.CheckBox SeCategoriaFornitori;
        private System.Windows.Forms.CheckBox SeCategoriaConsulenti;
        private System.Windows.Forms.Label lblCategorieMerceologiche;
        private System.Windows.Forms.TextBox categoriemerceologiche;
        private System.Windows.Forms.Label lblRappresentante;
        private System.Windows.Forms.TextBox rappresentante;
        private System.Windows.Forms.Label lblDataNascitaRapp;
        private System.Windows.Forms.MaskedTextBox datanascitarapp;
        private System.Windows.Forms.Label lblLuogoNascitaRapp;
        private System.Windows.Forms.TextBox luogonascitarapp;
        private System.Windows.Forms.Label lblSedeLegale;
        private System.Windows.Forms.TextBox sedelegale;
        private System.Windows.Forms.Label lblIndirizzo;
        private System.Windows.Forms.TextBox indirizzo;
        private System.Windows.Forms.Label lblCap;
        private System.Windows.Forms.TextBox cap;
        private System.Windows.Forms.Label lblProvincia;
        private System.Windows.Forms.TextBox provincia;
        private System.Windows.Forms.Label lblCodiceFiscale;
        private System.Windows.Forms.TextBox codicefiscale;
        private System.Windows.Forms.Label lblPartitaIva;
        private System.Windows.Forms.TextBox partitaiva;
        private System.Windows.Forms.Label lblTelefono;
        private System.Windows.Forms.TextBox telefono;
        private System.Windows.Forms.Label lblFax;
        private System.Windows.Forms.TextBox fax;
        private System.Windows.Forms.Label lblPostaElettronica;
        private System.Windows.Forms.TextBox postaelettronica;
        private System.Windows.Forms.Label lblPec;
        private System.Windows.Forms.TextBox pec;
        private System.Windows.Forms.Label lblBanca;
        private System.Windows.Forms.TextBox banca;
        private System.Windows.Forms.Label lblFiliale;
        private System.Windows.Forms.TextBox filiale;
        private System.Windows.Forms.Label lblIban;
        private System.Windows.Forms.TextBox iban;
        private System.Windows.Forms.Label lblDataIscrizione;
        private System.Windows.Forms.MaskedTextBox dataiscrizione;
        private System.Windows.Forms.Label lblDataSospensione;
        private System.Windows.Forms.MaskedTextBox datasospensione;
        private System.Windows.Forms.Label lblDataCancellazione;
        private System.Windows.Forms.MaskedTextBox datacancellazione;
        private System.Windows.Forms.Label lblDocumentoAssociato;
        private System.Windows.Forms.TextBox documentoassociato;
        private System.Windows.Forms.Label lblDataDocumento;
        private System.Windows.Forms.MaskedTextBox datadocumento;
        private System.Windows.Forms.TextBox hashdocumento;
    }
}
