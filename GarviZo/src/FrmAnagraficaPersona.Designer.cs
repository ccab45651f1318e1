namespace GarviZo
{
    partial class FrmAnagraficaPersona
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
            this.sepersonafisica = new System.Windows.Forms.CheckBox();
            this.lblCognome = new System.Windows.Forms.Label();
            this.cognome = new System.Windows.Forms.TextBox();
            this.lblNome = new System.Windows.Forms.Label();
            this.nome = new System.Windows.Forms.TextBox();
            this.lblDenominazioneana = new System.Windows.Forms.Label();
            this.denominazioneana = new System.Windows.Forms.TextBox();
            this.lblCodiceFiscale = new System.Windows.Forms.Label();
            this.codicefiscale = new System.Windows.Forms.TextBox();
            this.btnCalcolaCodiceFiscale = new System.Windows.Forms.Button();
            this.btnDatiDaCodiceFiscale = new System.Windows.Forms.Button();
            this.lblSesso = new System.Windows.Forms.Label();
            this.sesso = new System.Windows.Forms.TextBox();
            this.lblDataNascita = new System.Windows.Forms.Label();
            this.datanascita = new System.Windows.Forms.MaskedTextBox();
            this.lblComuneNascita = new System.Windows.Forms.Label();
            this.comunenascita = new System.Windows.Forms.TextBox();
            this.lblProvinciaNascita = new System.Windows.Forms.Label();
            this.provincianascita = new System.Windows.Forms.TextBox();
            this.lblBelfioreNascita = new System.Windows.Forms.Label();
            this.belfiorenascita = new System.Windows.Forms.TextBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.email = new System.Windows.Forms.TextBox();
            this.lblPec = new System.Windows.Forms.Label();
            this.pec = new System.Windows.Forms.TextBox();
            this.grpIndirizzo = new System.Windows.Forms.GroupBox();
            this.lblTipoIndirizzo = new System.Windows.Forms.Label();
            this.codiceindirizzo = new System.Windows.Forms.ComboBox();
            this.lblDenominazione = new System.Windows.Forms.Label();
            this.denominazione = new System.Windows.Forms.TextBox();
            this.lblNumeroCivico = new System.Windows.Forms.Label();
            this.numerocivico = new System.Windows.Forms.TextBox();
            this.lblCap = new System.Windows.Forms.Label();
            this.cap = new System.Windows.Forms.TextBox();
            this.lblComune = new System.Windows.Forms.Label();
            this.comune = new System.Windows.Forms.TextBox();
            this.lblProvincia = new System.Windows.Forms.Label();
            this.provincia = new System.Windows.Forms.TextBox();
            this.lblCodiceBelfiore = new System.Windows.Forms.Label();
            this.codicebelfiore = new System.Windows.Forms.TextBox();
            this.lblFrazione = new System.Windows.Forms.Label();
            this.frazione = new System.Windows.Forms.TextBox();
            this.lblPresso = new System.Windows.Forms.Label();
            this.presso = new System.Windows.Forms.TextBox();
            this.lblTelefono = new System.Windows.Forms.Label();
            this.telefono = new System.Windows.Forms.TextBox();
            this.lblFax = new System.Windows.Forms.Label();
            this.fax = new System.Windows.Forms.TextBox();
            this.btnAggiungiIndirizzo = new System.Windows.Forms.Button();
            this.btnEliminaIndirizzo = new System.Windows.Forms.Button();
            this.dataGridindirizzi = new System.Windows.Forms.DataGridView();
            this.grpIndirizzo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridindirizzi)).BeginInit();
            this.SuspendLayout();
            // 
            // sepersonafisica
            // 
            this.sepersonafisica.Location = new System.Drawing.Point(20, 15);
            this.sepersonafisica.Name = "sepersonafisica";
            this.sepersonafisica.Size = new System.Drawing.Size(150, 20);
            this.sepersonafisica.TabIndex = 0;
            this.sepersonafisica.Text = "Persona fisica";
            this.sepersonafisica.CheckedChanged += new System.EventHandler(this.sepersonafisica_CheckedChanged);
            // 
            // lblCognome
            // 
            this.lblCognome.AutoSize = true;
            this.lblCognome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCognome.Location = new System.Drawing.Point(20, 48);
            this.lblCognome.Name = "lblCognome";
            this.lblCognome.TabIndex = 1;
            this.lblCognome.Text = "Cognome";
            // 
            // cognome
            // 
            this.cognome.Location = new System.Drawing.Point(130, 45);
            this.cognome.Name = "cognome";
            this.cognome.Size = new System.Drawing.Size(250, 20);
            this.cognome.TabIndex = 2;
            this.cognome.MaxLength = 100;
            // 
            // lblNome
            // 
            this.lblNome.AutoSize = true;
            this.lblNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNome.Location = new System.Drawing.Point(400, 48);
            this.lblNome.Name = "lblNome";
            this.lblNome.TabIndex = 3;
            this.lblNome.Text = "Nome";
            // 
            // nome
            // 
            this.nome.Location = new System.Drawing.Point(480, 45);
            this.nome.Name = "nome";
            this.nome.Size = new System.Drawing.Size(250, 20);
            this.nome.TabIndex = 4;
            this.nome.MaxLength = 100;
            // 
            // lblDenominazioneana
            // 
            this.lblDenominazioneana.AutoSize = true;
            this.lblDenominazioneana.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDenominazioneana.Location = new System.Drawing.Point(20, 78);
            this.lblDenominazioneana.Name = "lblDenominazioneana";
            this.lblDenominazioneana.TabIndex = 5;
            this.lblDenominazioneana.Text = "Denominazione";
            // 
            // denominazioneana
            // 
            this.denominazioneana.Location = new System.Drawing.Point(130, 75);
            this.denominazioneana.Name = "denominazioneana";
            this.denominazioneana.Size = new System.Drawing.Size(600, 20);
            this.denominazioneana.TabIndex = 6;
            this.denominazioneana.MaxLength = 200;
            // 
            // lblCodiceFiscale
            // 
            this.lblCodiceFiscale.AutoSize = true;
            this.lblCodiceFiscale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCodiceFiscale.Location = new System.Drawing.Point(20, 108);
            this.lblCodiceFiscale.Name = "lblCodiceFiscale";
            this.lblCodiceFiscale.TabIndex = 7;
            this.lblCodiceFiscale.Text = "Codice fiscale";
            // 
            // codicefiscale
            // 
            this.codicefiscale.Location = new System.Drawing.Point(130, 105);
            this.codicefiscale.Name = "codicefiscale";
            this.codicefiscale.Size = new System.Drawing.Size(160, 20);
            this.codicefiscale.TabIndex = 8;
            this.codicefiscale.MaxLength = 16;
            this.codicefiscale.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            // 
            // btnCalcolaCodiceFiscale
            // 
            this.btnCalcolaCodiceFiscale.Location = new System.Drawing.Point(300, 103);
            this.btnCalcolaCodiceFiscale.Name = "btnCalcolaCodiceFiscale";
            this.btnCalcolaCodiceFiscale.Size = new System.Drawing.Size(130, 25);
            this.btnCalcolaCodiceFiscale.TabIndex = 9;
            this.btnCalcolaCodiceFiscale.Text = "Calcola C.F.";
            this.btnCalcolaCodiceFiscale.UseVisualStyleBackColor = true;
            this.btnCalcolaCodiceFiscale.Click += new System.EventHandler(this.btnCalcolaCodiceFiscale_Click);
            // 
            // btnDatiDaCodiceFiscale
            // 
            this.btnDatiDaCodiceFiscale.Location = new System.Drawing.Point(440, 103);
            this.btnDatiDaCodiceFiscale.Name = "btnDatiDaCodiceFiscale";
            this.btnDatiDaCodiceFiscale.Size = new System.Drawing.Size(160, 25);
            this.btnDatiDaCodiceFiscale.TabIndex = 10;
            this.btnDatiDaCodiceFiscale.Text = "Dati nascita da C.F.";
            this.btnDatiDaCodiceFiscale.UseVisualStyleBackColor = true;
            this.btnDatiDaCodiceFiscale.Click += new System.EventHandler(this.btnDatiDaCodiceFiscale_Click);
            // 
            // lblSesso
            // 
            this.lblSesso.AutoSize = true;
            this.lblSesso.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSesso.Location = new System.Drawing.Point(20, 138);
            this.lblSesso.Name = "lblSesso";
            this.lblSesso.TabIndex = 11;
            this.lblSesso.Text = "Sesso (M/F)";
            // 
            // sesso
            // 
            this.sesso.Location = new System.Drawing.Point(130, 135);
            this.sesso.Name = "sesso";
            this.sesso.Size = new System.Drawing.Size(30, 20);
            this.sesso.TabIndex = 12;
            this.sesso.MaxLength = 1;
            this.sesso.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            // 
            // lblDataNascita
            // 
            this.lblDataNascita.AutoSize = true;
            this.lblDataNascita.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataNascita.Location = new System.Drawing.Point(200, 138);
            this.lblDataNascita.Name = "lblDataNascita";
            this.lblDataNascita.TabIndex = 13;
            this.lblDataNascita.Text = "Data nascita";
            // 
            // datanascita
            // 
            this.datanascita.Location = new System.Drawing.Point(300, 135);
            this.datanascita.Name = "datanascita";
            this.datanascita.Size = new System.Drawing.Size(90, 20);
            this.datanascita.TabIndex = 14;
            this.datanascita.Mask = "00/00/0000";
            // 
            // lblComuneNascita
            // 
            this.lblComuneNascita.AutoSize = true;
            this.lblComuneNascita.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblComuneNascita.Location = new System.Drawing.Point(20, 168);
            this.lblComuneNascita.Name = "lblComuneNascita";
            this.lblComuneNascita.TabIndex = 15;
            this.lblComuneNascita.Text = "Comune nascita";
            // 
            // comunenascita
            // 
            this.comunenascita.Location = new System.Drawing.Point(130, 165);
            this.comunenascita.Name = "comunenascita";
            this.comunenascita.Size = new System.Drawing.Size(250, 20);
            this.comunenascita.TabIndex = 16;
            this.comunenascita.MaxLength = 100;
            // 
            // lblProvinciaNascita
            // 
            this.lblProvinciaNascita.AutoSize = true;
            this.lblProvinciaNascita.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProvinciaNascita.Location = new System.Drawing.Point(400, 168);
            this.lblProvinciaNascita.Name = "lblProvinciaNascita";
            this.lblProvinciaNascita.TabIndex = 17;
            this.lblProvinciaNascita.Text = "Prov.";
            // 
            // provincianascita
            // 
            this.provincianascita.Location = new System.Drawing.Point(480, 165);
            this.provincianascita.Name = "provincianascita";
            this.provincianascita.Size = new System.Drawing.Size(40, 20);
            this.provincianascita.TabIndex = 18;
            this.provincianascita.MaxLength = 2;
            this.provincianascita.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            // 
            // lblBelfioreNascita
            // 
            this.lblBelfioreNascita.AutoSize = true;
            this.lblBelfioreNascita.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBelfioreNascita.Location = new System.Drawing.Point(540, 168);
            this.lblBelfioreNascita.Name = "lblBelfioreNascita";
            this.lblBelfioreNascita.TabIndex = 19;
            this.lblBelfioreNascita.Text = "Cod. catastale";
            // 
            // belfiorenascita
            // 
            this.belfiorenascita.Location = new System.Drawing.Point(660, 165);
            this.belfiorenascita.Name = "belfiorenascita";
            this.belfiorenascita.Size = new System.Drawing.Size(60, 20);
            this.belfiorenascita.TabIndex = 20;
            this.belfiorenascita.MaxLength = 4;
            this.belfiorenascita.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            // 
            // lblEmail
            // 
            this.lblEmail.AutoSize = true;
            this.lblEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmail.Location = new System.Drawing.Point(20, 198);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.TabIndex = 21;
            this.lblEmail.Text = "Email";
            // 
            // email
            // 
            this.email.Location = new System.Drawing.Point(130, 195);
            this.email.Name = "email";
            this.email.Size = new System.Drawing.Size(250, 20);
            this.email.TabIndex = 22;
            this.email.MaxLength = 256;
            // 
            // lblPec
            // 
            this.lblPec.AutoSize = true;
            this.lblPec.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPec.Location = new System.Drawing.Point(400, 198);
            this.lblPec.Name = "lblPec";
            this.lblPec.TabIndex = 23;
            this.lblPec.Text = "PEC";
            // 
            // pec
            // 
            this.pec.Location = new System.Drawing.Point(480, 195);
            this.pec.Name = "pec";
            this.pec.Size = new System.Drawing.Size(250, 20);
            this.pec.TabIndex = 24;
            this.pec.MaxLength = 256;
            // 
            // grpIndirizzo
            // 
            this.grpIndirizzo.Controls.Add(this.lblTipoIndirizzo);
            this.grpIndirizzo.Controls.Add(this.codiceindirizzo);
            this.grpIndirizzo.Controls.Add(this.lblDenominazione);
            this.grpIndirizzo.Controls.Add(this.denominazione);
            this.grpIndirizzo.Controls.Add(this.lblNumeroCivico);
            this.grpIndirizzo.Controls.Add(this.numerocivico);
            this.grpIndirizzo.Controls.Add(this.lblCap);
            this.grpIndirizzo.Controls.Add(this.cap);
            this.grpIndirizzo.Controls.Add(this.lblComune);
            this.grpIndirizzo.Controls.Add(this.comune);
            this.grpIndirizzo.Controls.Add(this.lblProvincia);
            this.grpIndirizzo.Controls.Add(this.provincia);
            this.grpIndirizzo.Controls.Add(this.lblCodiceBelfiore);
            this.grpIndirizzo.Controls.Add(this.codicebelfiore);
            this.grpIndirizzo.Controls.Add(this.lblFrazione);
            this.grpIndirizzo.Controls.Add(this.frazione);
            this.grpIndirizzo.Controls.Add(this.lblPresso);
            this.grpIndirizzo.Controls.Add(this.presso);
            this.grpIndirizzo.Controls.Add(this.lblTelefono);
            this.grpIndirizzo.Controls.Add(this.telefono);
            this.grpIndirizzo.Controls.Add(this.lblFax);
            this.grpIndirizzo.Controls.Add(this.fax);
            this.grpIndirizzo.Controls.Add(this.btnAggiungiIndirizzo);
            this.grpIndirizzo.Controls.Add(this.btnEliminaIndirizzo);
            this.grpIndirizzo.Location = new System.Drawing.Point(20, 230);
            this.grpIndirizzo.Name = "grpIndirizzo";
            this.grpIndirizzo.Size = new System.Drawing.Size(780, 145);
            this.grpIndirizzo.TabIndex = 25;
            this.grpIndirizzo.Text = "Indirizzo";
            // 
            // lblTipoIndirizzo
            // 
            this.lblTipoIndirizzo.AutoSize = true;
            this.lblTipoIndirizzo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTipoIndirizzo.Location = new System.Drawing.Point(10, 23);
            this.lblTipoIndirizzo.Name = "lblTipoIndirizzo";
            this.lblTipoIndirizzo.TabIndex = 26;
            this.lblTipoIndirizzo.Text = "Tipo";
            // 
            // codiceindirizzo
            // 
            this.codiceindirizzo.Location = new System.Drawing.Point(110, 20);
            this.codiceindirizzo.Name = "codiceindirizzo";
            this.codiceindirizzo.Size = new System.Drawing.Size(150, 21);
            this.codiceindirizzo.TabIndex = 27;
            this.codiceindirizzo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblDenominazione
            // 
            this.lblDenominazione.AutoSize = true;
            this.lblDenominazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDenominazione.Location = new System.Drawing.Point(280, 23);
            this.lblDenominazione.Name = "lblDenominazione";
            this.lblDenominazione.TabIndex = 28;
            this.lblDenominazione.Text = "Via/Piazza";
            // 
            // denominazione
            // 
            this.denominazione.Location = new System.Drawing.Point(370, 20);
            this.denominazione.Name = "denominazione";
            this.denominazione.Size = new System.Drawing.Size(280, 20);
            this.denominazione.TabIndex = 29;
            this.denominazione.MaxLength = 200;
            // 
            // lblNumeroCivico
            // 
            this.lblNumeroCivico.AutoSize = true;
            this.lblNumeroCivico.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumeroCivico.Location = new System.Drawing.Point(660, 23);
            this.lblNumeroCivico.Name = "lblNumeroCivico";
            this.lblNumeroCivico.TabIndex = 30;
            this.lblNumeroCivico.Text = "N.";
            // 
            // numerocivico
            // 
            this.numerocivico.Location = new System.Drawing.Point(690, 20);
            this.numerocivico.Name = "numerocivico";
            this.numerocivico.Size = new System.Drawing.Size(70, 20);
            this.numerocivico.TabIndex = 31;
            this.numerocivico.MaxLength = 10;
            // 
            // lblCap
            // 
            this.lblCap.AutoSize = true;
            this.lblCap.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCap.Location = new System.Drawing.Point(10, 53);
            this.lblCap.Name = "lblCap";
            this.lblCap.TabIndex = 32;
            this.lblCap.Text = "CAP";
            // 
            // cap
            // 
            this.cap.Location = new System.Drawing.Point(110, 50);
            this.cap.Name = "cap";
            this.cap.Size = new System.Drawing.Size(60, 20);
            this.cap.TabIndex = 33;
            this.cap.MaxLength = 5;
            // 
            // lblComune
            // 
            this.lblComune.AutoSize = true;
            this.lblComune.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblComune.Location = new System.Drawing.Point(190, 53);
            this.lblComune.Name = "lblComune";
            this.lblComune.TabIndex = 34;
            this.lblComune.Text = "Comune";
            // 
            // comune
            // 
            this.comune.Location = new System.Drawing.Point(260, 50);
            this.comune.Name = "comune";
            this.comune.Size = new System.Drawing.Size(220, 20);
            this.comune.TabIndex = 35;
            this.comune.MaxLength = 100;
            this.comune.Leave += new System.EventHandler(this.comune_Leave);
            // 
            // lblProvincia
            // 
            this.lblProvincia.AutoSize = true;
            this.lblProvincia.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProvincia.Location = new System.Drawing.Point(490, 53);
            this.lblProvincia.Name = "lblProvincia";
            this.lblProvincia.TabIndex = 36;
            this.lblProvincia.Text = "Prov.";
            // 
            // provincia
            // 
            this.provincia.Location = new System.Drawing.Point(540, 50);
            this.provincia.Name = "provincia";
            this.provincia.Size = new System.Drawing.Size(40, 20);
            this.provincia.TabIndex = 37;
            this.provincia.MaxLength = 2;
            this.provincia.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            // 
            // lblCodiceBelfiore
            // 
            this.lblCodiceBelfiore.AutoSize = true;
            this.lblCodiceBelfiore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCodiceBelfiore.Location = new System.Drawing.Point(590, 53);
            this.lblCodiceBelfiore.Name = "lblCodiceBelfiore";
            this.lblCodiceBelfiore.TabIndex = 38;
            this.lblCodiceBelfiore.Text = "Cod. cat.";
            // 
            // codicebelfiore
            // 
            this.codicebelfiore.Location = new System.Drawing.Point(670, 50);
            this.codicebelfiore.Name = "codicebelfiore";
            this.codicebelfiore.Size = new System.Drawing.Size(60, 20);
            this.codicebelfiore.TabIndex = 39;
            this.codicebelfiore.MaxLength = 4;
            this.codicebelfiore.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            // 
            // lblFrazione
            // 
            this.lblFrazione.AutoSize = true;
            this.lblFrazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFrazione.Location = new System.Drawing.Point(10, 83);
            this.lblFrazione.Name = "lblFrazione";
            this.lblFrazione.TabIndex = 40;
            this.lblFrazione.Text = "Frazione";
            // 
            // frazione
            // 
            this.frazione.Location = new System.Drawing.Point(110, 80);
            this.frazione.Name = "frazione";
            this.frazione.Size = new System.Drawing.Size(200, 20);
            this.frazione.TabIndex = 41;
            this.frazione.MaxLength = 100;
            // 
            // lblPresso
            // 
            this.lblPresso.AutoSize = true;
            this.lblPresso.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPresso.Location = new System.Drawing.Point(330, 83);
            this.lblPresso.Name = "lblPresso";
            this.lblPresso.TabIndex = 42;
            this.lblPresso.Text = "Presso";
            // 
            // presso
            // 
            this.presso.Location = new System.Drawing.Point(390, 80);
            this.presso.Name = "presso";
            this.presso.Size = new System.Drawing.Size(200, 20);
            this.presso.TabIndex = 43;
            this.presso.MaxLength = 100;
            // 
            // lblTelefono
            // 
            this.lblTelefono.AutoSize = true;
            this.lblTelefono.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTelefono.Location = new System.Drawing.Point(10, 113);
            this.lblTelefono.Name = "lblTelefono";
            this.lblTelefono.TabIndex = 44;
            this.lblTelefono.Text = "Telefono";
            // 
            // telefono
            // 
            this.telefono.Location = new System.Drawing.Point(110, 110);
            this.telefono.Name = "telefono";
            this.telefono.Size = new System.Drawing.Size(150, 20);
            this.telefono.TabIndex = 45;
            this.telefono.MaxLength = 30;
            // 
            // lblFax
            // 
            this.lblFax.AutoSize = true;
            this.lblFax.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFax.Location = new System.Drawing.Point(280, 113);
            this.lblFax.Name = "lblFax";
            this.lblFax.TabIndex = 46;
            this.lblFax.Text = "Fax";
            // 
            // fax
            // 
            this.fax.Location = new System.Drawing.Point(330, 110);
            this.fax.Name = "fax";
            this.fax.Size = new System.Drawing.Size(150, 20);
            this.fax.TabIndex = 47;
            this.fax.MaxLength = 30;
            // 
            // btnAggiungiIndirizzo
            // 
            this.btnAggiungiIndirizzo.Location = new System.Drawing.Point(560, 106);
            this.btnAggiungiIndirizzo.Name = "btnAggiungiIndirizzo";
            this.btnAggiungiIndirizzo.Size = new System.Drawing.Size(100, 26);
            this.btnAggiungiIndirizzo.TabIndex = 48;
            this.btnAggiungiIndirizzo.Text = "Aggiungi";
            this.btnAggiungiIndirizzo.UseVisualStyleBackColor = true;
            this.btnAggiungiIndirizzo.Click += new System.EventHandler(this.btnAggiungiIndirizzo_Click);
            // 
            // btnEliminaIndirizzo
            // 
            this.btnEliminaIndirizzo.Location = new System.Drawing.Point(670, 106);
            this.btnEliminaIndirizzo.Name = "btnEliminaIndirizzo";
            this.btnEliminaIndirizzo.Size = new System.Drawing.Size(100, 26);
            this.btnEliminaIndirizzo.TabIndex = 49;
            this.btnEliminaIndirizzo.Text = "Elimina";
            this.btnEliminaIndirizzo.UseVisualStyleBackColor = true;
            this.btnEliminaIndirizzo.Click += new System.EventHandler(this.btnEliminaIndirizzo_Click);
            // 
            // dataGridindirizzi
            // 
            this.dataGridindirizzi.Location = new System.Drawing.Point(20, 385);
            this.dataGridindirizzi.Name = "dataGridindirizzi";
            this.dataGridindirizzi.Size = new System.Drawing.Size(780, 200);
            this.dataGridindirizzi.TabIndex = 50;
            this.dataGridindirizzi.AllowUserToAddRows = false;
            this.dataGridindirizzi.AllowUserToDeleteRows = false;
            this.dataGridindirizzi.ReadOnly = true;
            this.dataGridindirizzi.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // FrmAnagraficaPersona
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(820, 600);
            this.Controls.Add(this.dataGridindirizzi);
            this.Controls.Add(this.grpIndirizzo);
            this.Controls.Add(this.pec);
            this.Controls.Add(this.lblPec);
            this.Controls.Add(this.email);
            this.Controls.Add(this.lblEmail);
            this.Controls.Add(this.belfiorenascita);
            this.Controls.Add(this.lblBelfioreNascita);
            this.Controls.Add(this.provincianascita);
            this.Controls.Add(this.lblProvinciaNascita);
            this.Controls.Add(this.comunenascita);
            this.Controls.Add(this.lblComuneNascita);
            this.Controls.Add(this.datanascita);
            this.Controls.Add(this.lblDataNascita);
            this.Controls.Add(this.sesso);
            this.Controls.Add(this.lblSesso);
            this.Controls.Add(this.btnDatiDaCodiceFiscale);
            this.Controls.Add(this.btnCalcolaCodiceFiscale);
            this.Controls.Add(this.codicefiscale);
            this.Controls.Add(this.lblCodiceFiscale);
            this.Controls.Add(this.denominazioneana);
            this.Controls.Add(this.lblDenominazioneana);
            this.Controls.Add(this.nome);
            this.Controls.Add(this.lblNome);
            this.Controls.Add(this.cognome);
            this.Controls.Add(this.lblCognome);
            this.Controls.Add(this.sepersonafisica);
            this.Name = "FrmAnagraficaPersona";
            this.Text = "Anagrafica persona";
            this.Load += new System.EventHandler(this.FrmAnagraficaPersona_Load);
            this.grpIndirizzo.ResumeLayout(false);
            this.grpIndirizzo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridindirizzi)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.CheckBox sepersonafisica;
        private System.Windows.Forms.Label lblCognome;
        private System.Windows.Forms.TextBox cognome;
        private System.Windows.Forms.Label lblNome;
        private System.Windows.Forms.TextBox nome;
        private System.Windows.Forms.Label lblDenominazioneana;
        private System.Windows.Forms.TextBox denominazioneana;
        private System.Windows.Forms.Label lblCodiceFiscale;
        private System.Windows.Forms.TextBox codicefiscale;
        private System.Windows.Forms.Button btnCalcolaCodiceFiscale;
        private System.Windows.Forms.Button btnDatiDaCodiceFiscale;
        private System.Windows.Forms.Label lblSesso;
        private System.Windows.Forms.TextBox sesso;
        private System.Windows.Forms.Label lblDataNascita;
        private System.Windows.Forms.MaskedTextBox datanascita;
        private System.Windows.Forms.Label lblComuneNascita;
        private System.Windows.Forms.TextBox comunenascita;
        private System.Windows.Forms.Label lblProvinciaNascita;
        private System.Windows.Forms.TextBox provincianascita;
        private System.Windows.Forms.Label lblBelfioreNascita;
        private System.Windows.Forms.TextBox belfiorenascita;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.TextBox email;
        private System.Windows.Forms.Label lblPec;
        private System.Windows.Forms.TextBox pec;
        private System.Windows.Forms.GroupBox grpIndirizzo;
        private System.Windows.Forms.Label lblTipoIndirizzo;
        private System.Windows.Forms.ComboBox codiceindirizzo;
        private System.Windows.Forms.Label lblDenominazione;
        private System.Windows.Forms.TextBox denominazione;
        private System.Windows.Forms.Label lblNumeroCivico;
        private System.Windows.Forms.TextBox numerocivico;
        private System.Windows.Forms.Label lblCap;
        private System.Windows.Forms.TextBox cap;
        private System.Windows.Forms.Label lblComune;
        private System.Windows.Forms.TextBox comune;
        private System.Windows.Forms.Label lblProvincia;
        private System.Windows.Forms.TextBox provincia;
        private System.Windows.Forms.Label lblCodiceBelfiore;
        private System.Windows.Forms.TextBox codicebelfiore;
        private System.Windows.Forms.Label lblFrazione;
        private System.Windows.Forms.TextBox frazione;
        private System.Windows.Forms.Label lblPresso;
        private System.Windows.Forms.TextBox presso;
        private System.Windows.Forms.Label lblTelefono;
        private System.Windows.Forms.TextBox telefono;
        private System.Windows.Forms.Label lblFax;
        private System.Windows.Forms.TextBox fax;
        private System.Windows.Forms.Button btnAggiungiIndirizzo;
        private System.Windows.Forms.Button btnEliminaIndirizzo;
        private System.Windows.Forms.DataGridView dataGridindirizzi;
    }
}
