namespace GarviZo
{
    partial class FrmPianoContiFinanziario
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.lblEsercizio = new System.Windows.Forms.Label();
            this.esercizio = new System.Windows.Forms.TextBox();
            this.lblMese = new System.Windows.Forms.Label();
            this.cboMeseBilancio = new System.Windows.Forms.ComboBox();
            this.btnNuovo = new System.Windows.Forms.Button();
            this.btnSituazione = new System.Windows.Forms.Button();
            this.lblStato = new System.Windows.Forms.Label();
            this.treeViewPconti = new System.Windows.Forms.TreeView();
            this.gbConto = new System.Windows.Forms.GroupBox();
            this.lblMastro = new System.Windows.Forms.Label();
            this.mastro = new System.Windows.Forms.ComboBox();
            this.lblCodice = new System.Windows.Forms.Label();
            this.codice = new System.Windows.Forms.TextBox();
            this.lblTitolo = new System.Windows.Forms.Label();
            this.titolo = new System.Windows.Forms.TextBox();
            this.lblCategoria = new System.Windows.Forms.Label();
            this.categoria = new System.Windows.Forms.TextBox();
            this.lblCapitolo = new System.Windows.Forms.Label();
            this.capitolo = new System.Windows.Forms.TextBox();
            this.lblPartitaria = new System.Windows.Forms.Label();
            this.partitaria = new System.Windows.Forms.TextBox();
            this.lblDescrizione = new System.Windows.Forms.Label();
            this.descrizione = new System.Windows.Forms.TextBox();
            this.lblDescrizioneBreve = new System.Windows.Forms.Label();
            this.descrizionebreve = new System.Windows.Forms.TextBox();
            this.gbImporti = new System.Windows.Forms.GroupBox();
            this.lblCompetenza = new System.Windows.Forms.Label();
            this.lblCassa = new System.Windows.Forms.Label();
            this.lblPrevisioni = new System.Windows.Forms.Label();
            this.previsioniiniziali = new System.Windows.Forms.TextBox();
            this.previsioniinizialicassa = new System.Windows.Forms.TextBox();
            this.lblVarPiu = new System.Windows.Forms.Label();
            this.variazioniprevisionipiù = new System.Windows.Forms.TextBox();
            this.variazioniprevisionicassapiù = new System.Windows.Forms.TextBox();
            this.lblVarMeno = new System.Windows.Forms.Label();
            this.variazioniprevisionimeno = new System.Windows.Forms.TextBox();
            this.variazioniprevisionicassameno = new System.Windows.Forms.TextBox();
            this.lblBlocco = new System.Windows.Forms.Label();
            this.sebloccatostanziamento = new System.Windows.Forms.CheckBox();
            this.sebloccatostanziamentocassa = new System.Windows.Forms.CheckBox();
            this.lblStanziato = new System.Windows.Forms.Label();
            this.movimentistanziati = new System.Windows.Forms.TextBox();
            this.lblLiquidazioni = new System.Windows.Forms.Label();
            this.liquidazioni = new System.Windows.Forms.TextBox();
            this.lblOrdinativi = new System.Windows.Forms.Label();
            this.ordinativi = new System.Windows.Forms.TextBox();
            this.lblResidui = new System.Windows.Forms.Label();
            this.residui = new System.Windows.Forms.TextBox();
            this.ordinatoresidui = new System.Windows.Forms.TextBox();
            this.lblDisponibilita = new System.Windows.Forms.Label();
            this.disponibilitàcompetenza = new System.Windows.Forms.TextBox();
            this.disponibilitàcassa = new System.Windows.Forms.TextBox();
            this.gbConto.SuspendLayout();
            this.gbImporti.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblEsercizio
            // 
            this.lblEsercizio.Location = new System.Drawing.Point(12, 15);
            this.lblEsercizio.Name = "lblEsercizio";
            this.lblEsercizio.AutoSize = true;
            this.lblEsercizio.Text = "Esercizio";
            // 
            // esercizio
            // 
            this.esercizio.Location = new System.Drawing.Point(75, 12);
            this.esercizio.Name = "esercizio";
            this.esercizio.Size = new System.Drawing.Size(60, 20);
            this.esercizio.ReadOnly = true;
            // 
            // lblMese
            // 
            this.lblMese.Location = new System.Drawing.Point(150, 15);
            this.lblMese.Name = "lblMese";
            this.lblMese.AutoSize = true;
            this.lblMese.Text = "Mese";
            // 
            // cboMeseBilancio
            // 
            this.cboMeseBilancio.Location = new System.Drawing.Point(190, 12);
            this.cboMeseBilancio.Name = "cboMeseBilancio";
            this.cboMeseBilancio.Size = new System.Drawing.Size(120, 21);
            this.cboMeseBilancio.SelectedIndexChanged += new System.EventHandler(this.cboMeseBilancio_SelectedIndexChanged);
            this.cboMeseBilancio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // btnNuovo
            // 
            this.btnNuovo.Location = new System.Drawing.Point(390, 10);
            this.btnNuovo.Name = "btnNuovo";
            this.btnNuovo.Size = new System.Drawing.Size(110, 24);
            this.btnNuovo.Text = "Nuovo conto";
            this.btnNuovo.Click += new System.EventHandler(this.btnNuovo_Click);
            this.btnNuovo.UseVisualStyleBackColor = true;
            // 
            // btnSituazione
            // 
            this.btnSituazione.Location = new System.Drawing.Point(510, 10);
            this.btnSituazione.Name = "btnSituazione";
            this.btnSituazione.Size = new System.Drawing.Size(170, 24);
            this.btnSituazione.Text = "Situazione amministrativa";
            this.btnSituazione.Click += new System.EventHandler(this.btnSituazione_Click);
            this.btnSituazione.UseVisualStyleBackColor = true;
            // 
            // lblStato
            // 
            this.lblStato.Location = new System.Drawing.Point(690, 15);
            this.lblStato.Name = "lblStato";
            this.lblStato.AutoSize = true;
            this.lblStato.Text = "";
            // 
            // treeViewPconti
            // 
            this.treeViewPconti.Location = new System.Drawing.Point(12, 42);
            this.treeViewPconti.Name = "treeViewPconti";
            this.treeViewPconti.Size = new System.Drawing.Size(365, 520);
            this.treeViewPconti.HideSelection = false;
            this.treeViewPconti.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewPconti_AfterSelect);
            // 
            // gbConto
            // 
            this.gbConto.Controls.Add(this.lblMastro);
            this.gbConto.Controls.Add(this.mastro);
            this.gbConto.Controls.Add(this.lblCodice);
            this.gbConto.Controls.Add(this.codice);
            this.gbConto.Controls.Add(this.lblTitolo);
            this.gbConto.Controls.Add(this.titolo);
            this.gbConto.Controls.Add(this.lblCategoria);
            this.gbConto.Controls.Add(this.categoria);
            this.gbConto.Controls.Add(this.lblCapitolo);
            this.gbConto.Controls.Add(this.capitolo);
            this.gbConto.Controls.Add(this.lblPartitaria);
            this.gbConto.Controls.Add(this.partitaria);
            this.gbConto.Controls.Add(this.lblDescrizione);
            this.gbConto.Controls.Add(this.descrizione);
            this.gbConto.Controls.Add(this.lblDescrizioneBreve);
            this.gbConto.Controls.Add(this.descrizionebreve);
            this.gbConto.Location = new System.Drawing.Point(390, 42);
            this.gbConto.Name = "gbConto";
            this.gbConto.Size = new System.Drawing.Size(470, 160);
            this.gbConto.Text = "Conto";
            // 
            // lblMastro
            // 
            this.lblMastro.Location = new System.Drawing.Point(10, 25);
            this.lblMastro.Name = "lblMastro";
            this.lblMastro.AutoSize = true;
            this.lblMastro.Text = "Mastro";
            // 
            // mastro
            // 
            this.mastro.Location = new System.Drawing.Point(80, 22);
            this.mastro.Name = "mastro";
            this.mastro.Size = new System.Drawing.Size(50, 21);
            this.mastro.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblCodice
            // 
            this.lblCodice.Location = new System.Drawing.Point(150, 25);
            this.lblCodice.Name = "lblCodice";
            this.lblCodice.AutoSize = true;
            this.lblCodice.Text = "Codice";
            // 
            // codice
            // 
            this.codice.Location = new System.Drawing.Point(200, 22);
            this.codice.Name = "codice";
            this.codice.Size = new System.Drawing.Size(90, 20);
            this.codice.ReadOnly = true;
            // 
            // lblTitolo
            // 
            this.lblTitolo.Location = new System.Drawing.Point(10, 53);
            this.lblTitolo.Name = "lblTitolo";
            this.lblTitolo.AutoSize = true;
            this.lblTitolo.Text = "Titolo";
            // 
            // titolo
            // 
            this.titolo.Location = new System.Drawing.Point(80, 50);
            this.titolo.Name = "titolo";
            this.titolo.Size = new System.Drawing.Size(40, 20);
            // 
            // lblCategoria
            // 
            this.lblCategoria.Location = new System.Drawing.Point(130, 53);
            this.lblCategoria.Name = "lblCategoria";
            this.lblCategoria.AutoSize = true;
            this.lblCategoria.Text = "Categoria";
            // 
            // categoria
            // 
            this.categoria.Location = new System.Drawing.Point(190, 50);
            this.categoria.Name = "categoria";
            this.categoria.Size = new System.Drawing.Size(40, 20);
            // 
            // lblCapitolo
            // 
            this.lblCapitolo.Location = new System.Drawing.Point(240, 53);
            this.lblCapitolo.Name = "lblCapitolo";
            this.lblCapitolo.AutoSize = true;
            this.lblCapitolo.Text = "Capitolo";
            // 
            // capitolo
            // 
            this.capitolo.Location = new System.Drawing.Point(295, 50);
            this.capitolo.Name = "capitolo";
            this.capitolo.Size = new System.Drawing.Size(50, 20);
            // 
            // lblPartitaria
            // 
            this.lblPartitaria.Location = new System.Drawing.Point(355, 53);
            this.lblPartitaria.Name = "lblPartitaria";
            this.lblPartitaria.AutoSize = true;
            this.lblPartitaria.Text = "Partitaria";
            // 
            // partitaria
            // 
            this.partitaria.Location = new System.Drawing.Point(415, 50);
            this.partitaria.Name = "partitaria";
            this.partitaria.Size = new System.Drawing.Size(45, 20);
            // 
            // lblDescrizione
            // 
            this.lblDescrizione.Location = new System.Drawing.Point(10, 83);
            this.lblDescrizione.Name = "lblDescrizione";
            this.lblDescrizione.AutoSize = true;
            this.lblDescrizione.Text = "Descrizione";
            // 
            // descrizione
            // 
            this.descrizione.Location = new System.Drawing.Point(80, 80);
            this.descrizione.Name = "descrizione";
            this.descrizione.Size = new System.Drawing.Size(380, 40);
            this.descrizione.Multiline = true;
            this.descrizione.MaxLength = 500;
            // 
            // lblDescrizioneBreve
            // 
            this.lblDescrizioneBreve.Location = new System.Drawing.Point(10, 131);
            this.lblDescrizioneBreve.Name = "lblDescrizioneBreve";
            this.lblDescrizioneBreve.AutoSize = true;
            this.lblDescrizioneBreve.Text = "Descr. breve";
            // 
            // descrizionebreve
            // 
            this.descrizionebreve.Location = new System.Drawing.Point(80, 128);
            this.descrizionebreve.Name = "descrizionebreve";
            this.descrizionebreve.Size = new System.Drawing.Size(380, 20);
            this.descrizionebreve.MaxLength = 100;
            // 
            // gbImporti
            // 
            this.gbImporti.Controls.Add(this.lblCompetenza);
            this.gbImporti.Controls.Add(this.lblCassa);
            this.gbImporti.Controls.Add(this.lblPrevisioni);
            this.gbImporti.Controls.Add(this.previsioniiniziali);
            this.gbImporti.Controls.Add(this.previsioniinizialicassa);
            this.gbImporti.Controls.Add(this.lblVarPiu);
            this.gbImporti.Controls.Add(this.variazioniprevisionipiù);
            this.gbImporti.Controls.Add(this.variazioniprevisionicassapiù);
            this.gbImporti.Controls.Add(this.lblVarMeno);
            this.gbImporti.Controls.Add(this.variazioniprevisionimeno);
            this.gbImporti.Controls.Add(this.variazioniprevisionicassameno);
            this.gbImporti.Controls.Add(this.lblBlocco);
            this.gbImporti.Controls.Add(this.sebloccatostanziamento);
            this.gbImporti.Controls.Add(this.sebloccatostanziamentocassa);
            this.gbImporti.Controls.Add(this.lblStanziato);
            this.gbImporti.Controls.Add(this.movimentistanziati);
            this.gbImporti.Controls.Add(this.lblLiquidazioni);
            this.gbImporti.Controls.Add(this.liquidazioni);
            this.gbImporti.Controls.Add(this.lblOrdinativi);
            this.gbImporti.Controls.Add(this.ordinativi);
            this.gbImporti.Controls.Add(this.lblResidui);
            this.gbImporti.Controls.Add(this.residui);
            this.gbImporti.Controls.Add(this.ordinatoresidui);
            this.gbImporti.Controls.Add(this.lblDisponibilita);
            this.gbImporti.Controls.Add(this.disponibilitàcompetenza);
            this.gbImporti.Controls.Add(this.disponibilitàcassa);
            this.gbImporti.Location = new System.Drawing.Point(390, 208);
            this.gbImporti.Name = "gbImporti";
            this.gbImporti.Size = new System.Drawing.Size(470, 354);
            this.gbImporti.Text = "Importi del mese";
            // 
            // lblCompetenza
            // 
            this.lblCompetenza.Location = new System.Drawing.Point(170, 18);
            this.lblCompetenza.Name = "lblCompetenza";
            this.lblCompetenza.AutoSize = true;
            this.lblCompetenza.Text = "Competenza";
            // 
            // lblCassa
            // 
            this.lblCassa.Location = new System.Drawing.Point(320, 18);
            this.lblCassa.Name = "lblCassa";
            this.lblCassa.AutoSize = true;
            this.lblCassa.Text = "Cassa";
            // 
            // lblPrevisioni
            // 
            this.lblPrevisioni.Location = new System.Drawing.Point(10, 40);
            this.lblPrevisioni.Name = "lblPrevisioni";
            this.lblPrevisioni.AutoSize = true;
            this.lblPrevisioni.Text = "Previsioni iniziali";
            // 
            // previsioniiniziali
            // 
            this.previsioniiniziali.Location = new System.Drawing.Point(150, 37);
            this.previsioniiniziali.Name = "previsioniiniziali";
            this.previsioniiniziali.Size = new System.Drawing.Size(120, 20);
            this.previsioniiniziali.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // previsioniinizialicassa
            // 
            this.previsioniinizialicassa.Location = new System.Drawing.Point(300, 37);
            this.previsioniinizialicassa.Name = "previsioniinizialicassa";
            this.previsioniinizialicassa.Size = new System.Drawing.Size(120, 20);
            this.previsioniinizialicassa.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblVarPiu
            // 
            this.lblVarPiu.Location = new System.Drawing.Point(10, 66);
            this.lblVarPiu.Name = "lblVarPiu";
            this.lblVarPiu.AutoSize = true;
            this.lblVarPiu.Text = "Variazioni in più";
            // 
            // variazioniprevisionipiù
            // 
            this.variazioniprevisionipiù.Location = new System.Drawing.Point(150, 63);
            this.variazioniprevisionipiù.Name = "variazioniprevisionipiù";
            this.variazioniprevisionipiù.Size = new System.Drawing.Size(120, 20);
            this.variazioniprevisionipiù.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // variazioniprevisionicassapiù
            // 
            this.variazioniprevisionicassapiù.Location = new System.Drawing.Point(300, 63);
            this.variazioniprevisionicassapiù.Name = "variazioniprevisionicassapiù";
            this.variazioniprevisionicassapiù.Size = new System.Drawing.Size(120, 20);
            this.variazioniprevisionicassapiù.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblVarMeno
            // 
            this.lblVarMeno.Location = new System.Drawing.Point(10, 92);
            this.lblVarMeno.Name = "lblVarMeno";
            this.lblVarMeno.AutoSize = true;
            this.lblVarMeno.Text = "Variazioni in meno";
            // 
            // variazioniprevisionimeno
            // 
            this.variazioniprevisionimeno.Location = new System.Drawing.Point(150, 89);
            this.variazioniprevisionimeno.Name = "variazioniprevisionimeno";
            this.variazioniprevisionimeno.Size = new System.Drawing.Size(120, 20);
            this.variazioniprevisionimeno.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // variazioniprevisionicassameno
            // 
            this.variazioniprevisionicassameno.Location = new System.Drawing.Point(300, 89);
            this.variazioniprevisionicassameno.Name = "variazioniprevisionicassameno";
            this.variazioniprevisionicassameno.Size = new System.Drawing.Size(120, 20);
            this.variazioniprevisionicassameno.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblBlocco
            // 
            this.lblBlocco.Location = new System.Drawing.Point(10, 118);
            this.lblBlocco.Name = "lblBlocco";
            this.lblBlocco.AutoSize = true;
            this.lblBlocco.Text = "Blocco stanziamento";
            // 
            // sebloccatostanziamento
            // 
            this.sebloccatostanziamento.Location = new System.Drawing.Point(150, 117);
            this.sebloccatostanziamento.Name = "sebloccatostanziamento";
            this.sebloccatostanziamento.AutoSize = true;
            this.sebloccatostanziamento.Text = "Attivo";
            // 
            // sebloccatostanziamentocassa
            // 
            this.sebloccatostanziamentocassa.Location = new System.Drawing.Point(300, 117);
            this.sebloccatostanziamentocassa.Name = "sebloccatostanziamentocassa";
            this.sebloccatostanziamentocassa.AutoSize = true;
            this.sebloccatostanziamentocassa.Text = "Attivo";
            // 
            // lblStanziato
            // 
            this.lblStanziato.Location = new System.Drawing.Point(10, 150);
            this.lblStanziato.Name = "lblStanziato";
            this.lblStanziato.AutoSize = true;
            this.lblStanziato.Text = "Stanziato";
            // 
            // movimentistanziati
            // 
            this.movimentistanziati.Location = new System.Drawing.Point(150, 147);
            this.movimentistanziati.Name = "movimentistanziati";
            this.movimentistanziati.Size = new System.Drawing.Size(120, 20);
            this.movimentistanziati.ReadOnly = true;
            this.movimentistanziati.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblLiquidazioni
            // 
            this.lblLiquidazioni.Location = new System.Drawing.Point(10, 176);
            this.lblLiquidazioni.Name = "lblLiquidazioni";
            this.lblLiquidazioni.AutoSize = true;
            this.lblLiquidazioni.Text = "Liquidato";
            // 
            // liquidazioni
            // 
            this.liquidazioni.Location = new System.Drawing.Point(150, 173);
            this.liquidazioni.Name = "liquidazioni";
            this.liquidazioni.Size = new System.Drawing.Size(120, 20);
            this.liquidazioni.ReadOnly = true;
            this.liquidazioni.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblOrdinativi
            // 
            this.lblOrdinativi.Location = new System.Drawing.Point(10, 202);
            this.lblOrdinativi.Name = "lblOrdinativi";
            this.lblOrdinativi.AutoSize = true;
            this.lblOrdinativi.Text = "Ordinato";
            // 
            // ordinativi
            // 
            this.ordinativi.Location = new System.Drawing.Point(150, 199);
            this.ordinativi.Name = "ordinativi";
            this.ordinativi.Size = new System.Drawing.Size(120, 20);
            this.ordinativi.ReadOnly = true;
            this.ordinativi.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblResidui
            // 
            this.lblResidui.Location = new System.Drawing.Point(10, 228);
            this.lblResidui.Name = "lblResidui";
            this.lblResidui.AutoSize = true;
            this.lblResidui.Text = "Residui / ordinato residui";
            // 
            // residui
            // 
            this.residui.Location = new System.Drawing.Point(150, 225);
            this.residui.Name = "residui";
            this.residui.Size = new System.Drawing.Size(120, 20);
            this.residui.ReadOnly = true;
            this.residui.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ordinatoresidui
            // 
            this.ordinatoresidui.Location = new System.Drawing.Point(300, 225);
            this.ordinatoresidui.Name = "ordinatoresidui";
            this.ordinatoresidui.Size = new System.Drawing.Size(120, 20);
            this.ordinatoresidui.ReadOnly = true;
            this.ordinatoresidui.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblDisponibilita
            // 
            this.lblDisponibilita.Location = new System.Drawing.Point(10, 262);
            this.lblDisponibilita.Name = "lblDisponibilita";
            this.lblDisponibilita.AutoSize = true;
            this.lblDisponibilita.Text = "Disponibilità";
            // 
            // disponibilitàcompetenza
            // 
            this.disponibilitàcompetenza.Location = new System.Drawing.Point(150, 259);
            this.disponibilitàcompetenza.Name = "disponibilitàcompetenza";
            this.disponibilitàcompetenza.Size = new System.Drawing.Size(120, 20);
            this.disponibilitàcompetenza.ReadOnly = true;
            this.disponibilitàcompetenza.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // disponibilitàcassa
            // 
            this.disponibilitàcassa.Location = new System.Drawing.Point(300, 259);
            this.disponibilitàcassa.Name = "disponibilitàcassa";
            this.disponibilitàcassa.Size = new System.Drawing.Size(120, 20);
            this.disponibilitàcassa.ReadOnly = true;
            this.disponibilitàcassa.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // FrmPianoContiFinanziario
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(875, 575);
            this.Controls.Add(this.lblEsercizio);
            this.Controls.Add(this.esercizio);
            this.Controls.Add(this.lblMese);
            this.Controls.Add(this.cboMeseBilancio);
            this.Controls.Add(this.btnNuovo);
            this.Controls.Add(this.btnSituazione);
            this.Controls.Add(this.lblStato);
            this.Controls.Add(this.treeViewPconti);
            this.Controls.Add(this.gbConto);
            this.Controls.Add(this.gbImporti);
            this.Name = "FrmPianoContiFinanziario";
            this.Text = "Piano dei conti finanziario";
            this.Load += new System.EventHandler(this.FrmPianoContiFinanziario_Load);
            this.gbImporti.ResumeLayout(false);
            this.gbImporti.PerformLayout();
            this.gbConto.ResumeLayout(false);
            this.gbConto.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblEsercizio;
        private System.Windows.Forms.TextBox esercizio;
        private System.Windows.Forms.Label lblMese;
        protected System.Windows.Forms.ComboBox cboMeseBilancio;
        private System.Windows.Forms.Button btnNuovo;
        private System.Windows.Forms.Button btnSituazione;
        private System.Windows.Forms.Label lblStato;
        private System.Windows.Forms.TreeView treeViewPconti;
        private System.Windows.Forms.GroupBox gbConto;
        private System.Windows.Forms.Label lblMastro;
        private System.Windows.Forms.ComboBox mastro;
        private System.Windows.Forms.Label lblCodice;
        private System.Windows.Forms.TextBox codice;
        private System.Windows.Forms.Label lblTitolo;
        private System.Windows.Forms.TextBox titolo;
        private System.Windows.Forms.Label lblCategoria;
        private System.Windows.Forms.TextBox categoria;
        private System.Windows.Forms.Label lblCapitolo;
        private System.Windows.Forms.TextBox capitolo;
        private System.Windows.Forms.Label lblPartitaria;
        private System.Windows.Forms.TextBox partitaria;
        private System.Windows.Forms.Label lblDescrizione;
        private System.Windows.Forms.TextBox descrizione;
        private System.Windows.Forms.Label lblDescrizioneBreve;
        private System.Windows.Forms.TextBox descrizionebreve;
        private System.Windows.Forms.GroupBox gbImporti;
        private System.Windows.Forms.Label lblCompetenza;
        private System.Windows.Forms.Label lblCassa;
        private System.Windows.Forms.Label lblPrevisioni;
        private System.Windows.Forms.TextBox previsioniiniziali;
        private System.Windows.Forms.TextBox previsioniinizialicassa;
        private System.Windows.Forms.Label lblVarPiu;
        private System.Windows.Forms.TextBox variazioniprevisionipiù;
        private System.Windows.Forms.TextBox variazioniprevisionicassapiù;
        private System.Windows.Forms.Label lblVarMeno;
        private System.Windows.Forms.TextBox variazioniprevisionimeno;
        private System.Windows.Forms.TextBox variazioniprevisionicassameno;
        private System.Windows.Forms.Label lblBlocco;
        private System.Windows.Forms.CheckBox sebloccatostanziamento;
        private System.Windows.Forms.CheckBox sebloccatostanziamentocassa;
        private System.Windows.Forms.Label lblStanziato;
        private System.Windows.Forms.TextBox movimentistanziati;
        private System.Windows.Forms.Label lblLiquidazioni;
        private System.Windows.Forms.TextBox liquidazioni;
        private System.Windows.Forms.Label lblOrdinativi;
        private System.Windows.Forms.TextBox ordinativi;
        private System.Windows.Forms.Label lblResidui;
        private System.Windows.Forms.TextBox residui;
        private System.Windows.Forms.TextBox ordinatoresidui;
        private System.Windows.Forms.Label lblDisponibilita;
        private System.Windows.Forms.TextBox disponibilitàcompetenza;
        private System.Windows.Forms.TextBox disponibilitàcassa;
    }
}
