namespace GarviZo
{
    partial class FrmVariantialBilancio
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
            this.lblDataVariante = new System.Windows.Forms.Label();
            this.datavariante = new System.Windows.Forms.MaskedTextBox();
            this.lblMese = new System.Windows.Forms.Label();
            this.cboMeseBilancio = new System.Windows.Forms.ComboBox();
            this.SeForzaReg = new System.Windows.Forms.CheckBox();
            this.lblNote = new System.Windows.Forms.Label();
            this.note = new System.Windows.Forms.TextBox();
            this.gbConsolidamento = new System.Windows.Forms.GroupBox();
            this.SeConsolido = new System.Windows.Forms.CheckBox();
            this.lblDataConsolidamento = new System.Windows.Forms.Label();
            this.dataconsolidamento = new System.Windows.Forms.MaskedTextBox();
            this.lblTipoDelibera = new System.Windows.Forms.Label();
            this.cboTipoDelibera = new System.Windows.Forms.ComboBox();
            this.lblDataDelibera = new System.Windows.Forms.Label();
            this.datadelibera = new System.Windows.Forms.MaskedTextBox();
            this.lblNumeroDelibera = new System.Windows.Forms.Label();
            this.numerodelibera = new System.Windows.Forms.TextBox();
            this.gbDettaglio = new System.Windows.Forms.GroupBox();
            this.lblCapitolo = new System.Windows.Forms.Label();
            this.capitolo = new System.Windows.Forms.TextBox();
            this.btnCerca = new System.Windows.Forms.Button();
            this.lblCompetenzaPiu = new System.Windows.Forms.Label();
            this.competenzapiù = new System.Windows.Forms.TextBox();
            this.lblCompetenzaMeno = new System.Windows.Forms.Label();
            this.competenzameno = new System.Windows.Forms.TextBox();
            this.lblCassaPiu = new System.Windows.Forms.Label();
            this.cassapiù = new System.Windows.Forms.TextBox();
            this.lblCassaMeno = new System.Windows.Forms.Label();
            this.cassameno = new System.Windows.Forms.TextBox();
            this.btnAggiungi = new System.Windows.Forms.Button();
            this.btnRimuovi = new System.Windows.Forms.Button();
            this.DGVDettaglio = new System.Windows.Forms.DataGridView();
            this.gbTotali = new System.Windows.Forms.GroupBox();
            this.lblComPiu = new System.Windows.Forms.Label();
            this.lblComMeno = new System.Windows.Forms.Label();
            this.lblCasPiu = new System.Windows.Forms.Label();
            this.lblCasMeno = new System.Windows.Forms.Label();
            this.lblEntrate = new System.Windows.Forms.Label();
            this.entratecompvarpiù = new System.Windows.Forms.TextBox();
            this.entratecompvarmeno = new System.Windows.Forms.TextBox();
            this.entratecassavarpiù = new System.Windows.Forms.TextBox();
            this.entratecassavarmeno = new System.Windows.Forms.TextBox();
            this.lblUscite = new System.Windows.Forms.Label();
            this.uscitecompvarpiù = new System.Windows.Forms.TextBox();
            this.uscitecompvarmeno = new System.Windows.Forms.TextBox();
            this.uscitecassavarpiù = new System.Windows.Forms.TextBox();
            this.uscitecassavarmeno = new System.Windows.Forms.TextBox();
            this.lblQuadraturaCompetenza = new System.Windows.Forms.Label();
            this.quadraturaCompetenza = new System.Windows.Forms.TextBox();
            this.lblQuadraturaCassa = new System.Windows.Forms.Label();
            this.quadraturaCassa = new System.Windows.Forms.TextBox();
            this.gbConsolidamento.SuspendLayout();
            this.gbDettaglio.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGVDettaglio)).BeginInit();
            this.gbTotali.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDataVariante
            // 
            this.lblDataVariante.Location = new System.Drawing.Point(12, 15);
            this.lblDataVariante.Name = "lblDataVariante";
            this.lblDataVariante.AutoSize = true;
            this.lblDataVariante.Text = "Data variante";
            // 
            // datavariante
            // 
            this.datavariante.Location = new System.Drawing.Point(110, 12);
            this.datavariante.Name = "datavariante";
            this.datavariante.Size = new System.Drawing.Size(90, 20);
            this.datavariante.Mask = "00/00/0000";
            // 
            // lblMese
            // 
            this.lblMese.Location = new System.Drawing.Point(230, 15);
            this.lblMese.Name = "lblMese";
            this.lblMese.AutoSize = true;
            this.lblMese.Text = "Mese";
            // 
            // cboMeseBilancio
            // 
            this.cboMeseBilancio.Location = new System.Drawing.Point(270, 12);
            this.cboMeseBilancio.Name = "cboMeseBilancio";
            this.cboMeseBilancio.Size = new System.Drawing.Size(120, 21);
            this.cboMeseBilancio.Enabled = false;
            this.cboMeseBilancio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // SeForzaReg
            // 
            this.SeForzaReg.Location = new System.Drawing.Point(420, 14);
            this.SeForzaReg.Name = "SeForzaReg";
            this.SeForzaReg.AutoSize = true;
            this.SeForzaReg.Text = "Forza le variazioni oltre la disponibilità non bloccata";
            // 
            // lblNote
            // 
            this.lblNote.Location = new System.Drawing.Point(12, 45);
            this.lblNote.Name = "lblNote";
            this.lblNote.AutoSize = true;
            this.lblNote.Text = "Note";
            // 
            // note
            // 
            this.note.Location = new System.Drawing.Point(110, 42);
            this.note.Name = "note";
            this.note.Size = new System.Drawing.Size(770, 20);
            // 
            // gbConsolidamento
            // 
            this.gbConsolidamento.Controls.Add(this.SeConsolido);
            this.gbConsolidamento.Controls.Add(this.lblDataConsolidamento);
            this.gbConsolidamento.Controls.Add(this.dataconsolidamento);
            this.gbConsolidamento.Controls.Add(this.lblTipoDelibera);
            this.gbConsolidamento.Controls.Add(this.cboTipoDelibera);
            this.gbConsolidamento.Controls.Add(this.lblDataDelibera);
            this.gbConsolidamento.Controls.Add(this.datadelibera);
            this.gbConsolidamento.Controls.Add(this.lblNumeroDelibera);
            this.gbConsolidamento.Controls.Add(this.numerodelibera);
            this.gbConsolidamento.Location = new System.Drawing.Point(12, 72);
            this.gbConsolidamento.Name = "gbConsolidamento";
            this.gbConsolidamento.Size = new System.Drawing.Size(870, 80);
            this.gbConsolidamento.Text = "Consolidamento";
            // 
            // SeConsolido
            // 
            this.SeConsolido.Location = new System.Drawing.Point(10, 22);
            this.SeConsolido.Name = "SeConsolido";
            this.SeConsolido.AutoSize = true;
            this.SeConsolido.Text = "Consolida";
            this.SeConsolido.Enabled = false;
            // 
            // lblDataConsolidamento
            // 
            this.lblDataConsolidamento.Location = new System.Drawing.Point(100, 24);
            this.lblDataConsolidamento.Name = "lblDataConsolidamento";
            this.lblDataConsolidamento.AutoSize = true;
            this.lblDataConsolidamento.Text = "Data consolidamento";
            // 
            // dataconsolidamento
            // 
            this.dataconsolidamento.Location = new System.Drawing.Point(230, 20);
            this.dataconsolidamento.Name = "dataconsolidamento";
            this.dataconsolidamento.Size = new System.Drawing.Size(90, 20);
            this.dataconsolidamento.Mask = "00/00/0000";
            // 
            // lblTipoDelibera
            // 
            this.lblTipoDelibera.Location = new System.Drawing.Point(340, 24);
            this.lblTipoDelibera.Name = "lblTipoDelibera";
            this.lblTipoDelibera.AutoSize = true;
            this.lblTipoDelibera.Text = "Tipo delibera";
            // 
            // cboTipoDelibera
            // 
            this.cboTipoDelibera.Location = new System.Drawing.Point(430, 20);
            this.cboTipoDelibera.Name = "cboTipoDelibera";
            this.cboTipoDelibera.Size = new System.Drawing.Size(250, 21);
            this.cboTipoDelibera.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblDataDelibera
            // 
            this.lblDataDelibera.Location = new System.Drawing.Point(100, 52);
            this.lblDataDelibera.Name = "lblDataDelibera";
            this.lblDataDelibera.AutoSize = true;
            this.lblDataDelibera.Text = "Data delibera";
            // 
            // datadelibera
            // 
            this.datadelibera.Location = new System.Drawing.Point(230, 48);
            this.datadelibera.Name = "datadelibera";
            this.datadelibera.Size = new System.Drawing.Size(90, 20);
            this.datadelibera.Mask = "00/00/0000";
            // 
            // lblNumeroDelibera
            // 
            this.lblNumeroDelibera.Location = new System.Drawing.Point(340, 52);
            this.lblNumeroDelibera.Name = "lblNumeroDelibera";
            this.lblNumeroDelibera.AutoSize = true;
            this.lblNumeroDelibera.Text = "Numero delibera";
            // 
            // numerodelibera
            // 
            this.numerodelibera.Location = new System.Drawing.Point(430, 48);
            this.numerodelibera.Name = "numerodelibera";
            this.numerodelibera.Size = new System.Drawing.Size(80, 20);
            // 
            // gbDettaglio
            // 
            this.gbDettaglio.Controls.Add(this.lblCapitolo);
            this.gbDettaglio.Controls.Add(this.capitolo);
            this.gbDettaglio.Controls.Add(this.btnCerca);
            this.gbDettaglio.Controls.Add(this.lblCompetenzaPiu);
            this.gbDettaglio.Controls.Add(this.competenzapiù);
            this.gbDettaglio.Controls.Add(this.lblCompetenzaMeno);
            this.gbDettaglio.Controls.Add(this.competenzameno);
            this.gbDettaglio.Controls.Add(this.lblCassaPiu);
            this.gbDettaglio.Controls.Add(this.cassapiù);
            this.gbDettaglio.Controls.Add(this.lblCassaMeno);
            this.gbDettaglio.Controls.Add(this.cassameno);
            this.gbDettaglio.Controls.Add(this.btnAggiungi);
            this.gbDettaglio.Controls.Add(this.btnRimuovi);
            this.gbDettaglio.Location = new System.Drawing.Point(12, 158);
            this.gbDettaglio.Name = "gbDettaglio";
            this.gbDettaglio.Size = new System.Drawing.Size(870, 55);
            this.gbDettaglio.Text = "Capitolo da variare";
            // 
            // lblCapitolo
            // 
            this.lblCapitolo.Location = new System.Drawing.Point(8, 25);
            this.lblCapitolo.Name = "lblCapitolo";
            this.lblCapitolo.AutoSize = true;
            this.lblCapitolo.Text = "Capitolo";
            // 
            // capitolo
            // 
            this.capitolo.Location = new System.Drawing.Point(60, 22);
            this.capitolo.Name = "capitolo";
            this.capitolo.Size = new System.Drawing.Size(70, 20);
            this.capitolo.MaxLength = 6;
            // 
            // btnCerca
            // 
            this.btnCerca.Location = new System.Drawing.Point(132, 21);
            this.btnCerca.Name = "btnCerca";
            this.btnCerca.Size = new System.Drawing.Size(25, 22);
            this.btnCerca.Text = "...";
            this.btnCerca.Click += new System.EventHandler(this.btnCerca_Click);
            this.btnCerca.UseVisualStyleBackColor = true;
            // 
            // lblCompetenzaPiu
            // 
            this.lblCompetenzaPiu.Location = new System.Drawing.Point(165, 25);
            this.lblCompetenzaPiu.Name = "lblCompetenzaPiu";
            this.lblCompetenzaPiu.AutoSize = true;
            this.lblCompetenzaPiu.Text = "Comp. +";
            // 
            // competenzapiù
            // 
            this.competenzapiù.Location = new System.Drawing.Point(215, 22);
            this.competenzapiù.Name = "competenzapiù";
            this.competenzapiù.Size = new System.Drawing.Size(85, 20);
            this.competenzapiù.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblCompetenzaMeno
            // 
            this.lblCompetenzaMeno.Location = new System.Drawing.Point(305, 25);
            this.lblCompetenzaMeno.Name = "lblCompetenzaMeno";
            this.lblCompetenzaMeno.AutoSize = true;
            this.lblCompetenzaMeno.Text = "Comp. -";
            // 
            // competenzameno
            // 
            this.competenzameno.Location = new System.Drawing.Point(353, 22);
            this.competenzameno.Name = "competenzameno";
            this.competenzameno.Size = new System.Drawing.Size(85, 20);
            this.competenzameno.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblCassaPiu
            // 
            this.lblCassaPiu.Location = new System.Drawing.Point(443, 25);
            this.lblCassaPiu.Name = "lblCassaPiu";
            this.lblCassaPiu.AutoSize = true;
            this.lblCassaPiu.Text = "Cassa +";
            // 
            // cassapiù
            // 
            this.cassapiù.Location = new System.Drawing.Point(493, 22);
            this.cassapiù.Name = "cassapiù";
            this.cassapiù.Size = new System.Drawing.Size(85, 20);
            this.cassapiù.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblCassaMeno
            // 
            this.lblCassaMeno.Location = new System.Drawing.Point(583, 25);
            this.lblCassaMeno.Name = "lblCassaMeno";
            this.lblCassaMeno.AutoSize = true;
            this.lblCassaMeno.Text = "Cassa -";
            // 
            // cassameno
            // 
            this.cassameno.Location = new System.Drawing.Point(630, 22);
            this.cassameno.Name = "cassameno";
            this.cassameno.Size = new System.Drawing.Size(85, 20);
            this.cassameno.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // btnAggiungi
            // 
            this.btnAggiungi.Location = new System.Drawing.Point(722, 20);
            this.btnAggiungi.Name = "btnAggiungi";
            this.btnAggiungi.Size = new System.Drawing.Size(70, 24);
            this.btnAggiungi.Text = "Aggiungi";
            this.btnAggiungi.Click += new System.EventHandler(this.btnAggiungi_Click);
            this.btnAggiungi.UseVisualStyleBackColor = true;
            // 
            // btnRimuovi
            // 
            this.btnRimuovi.Location = new System.Drawing.Point(795, 20);
            this.btnRimuovi.Name = "btnRimuovi";
            this.btnRimuovi.Size = new System.Drawing.Size(70, 24);
            this.btnRimuovi.Text = "Rimuovi";
            this.btnRimuovi.Click += new System.EventHandler(this.btnRimuovi_Click);
            this.btnRimuovi.UseVisualStyleBackColor = true;
            // 
            // DGVDettaglio
            // 
            this.DGVDettaglio.Location = new System.Drawing.Point(12, 220);
            this.DGVDettaglio.Name = "DGVDettaglio";
            this.DGVDettaglio.Size = new System.Drawing.Size(870, 230);
            this.DGVDettaglio.AllowUserToAddRows = false;
            this.DGVDettaglio.AllowUserToDeleteRows = false;
            this.DGVDettaglio.ReadOnly = true;
            this.DGVDettaglio.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DGVDettaglio.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            // 
            // gbTotali
            // 
            this.gbTotali.Controls.Add(this.lblComPiu);
            this.gbTotali.Controls.Add(this.lblComMeno);
            this.gbTotali.Controls.Add(this.lblCasPiu);
            this.gbTotali.Controls.Add(this.lblCasMeno);
            this.gbTotali.Controls.Add(this.lblEntrate);
            this.gbTotali.Controls.Add(this.entratecompvarpiù);
            this.gbTotali.Controls.Add(this.entratecompvarmeno);
            this.gbTotali.Controls.Add(this.entratecassavarpiù);
            this.gbTotali.Controls.Add(this.entratecassavarmeno);
            this.gbTotali.Controls.Add(this.lblUscite);
            this.gbTotali.Controls.Add(this.uscitecompvarpiù);
            this.gbTotali.Controls.Add(this.uscitecompvarmeno);
            this.gbTotali.Controls.Add(this.uscitecassavarpiù);
            this.gbTotali.Controls.Add(this.uscitecassavarmeno);
            this.gbTotali.Controls.Add(this.lblQuadraturaCompetenza);
            this.gbTotali.Controls.Add(this.quadraturaCompetenza);
            this.gbTotali.Controls.Add(this.lblQuadraturaCassa);
            this.gbTotali.Controls.Add(this.quadraturaCassa);
            this.gbTotali.Location = new System.Drawing.Point(12, 456);
            this.gbTotali.Name = "gbTotali";
            this.gbTotali.Size = new System.Drawing.Size(870, 105);
            this.gbTotali.Text = "Totali e quadratura";
            // 
            // lblComPiu
            // 
            this.lblComPiu.Location = new System.Drawing.Point(110, 18);
            this.lblComPiu.Name = "lblComPiu";
            this.lblComPiu.AutoSize = true;
            this.lblComPiu.Text = "Competenza +";
            // 
            // lblComMeno
            // 
            this.lblComMeno.Location = new System.Drawing.Point(220, 18);
            this.lblComMeno.Name = "lblComMeno";
            this.lblComMeno.AutoSize = true;
            this.lblComMeno.Text = "Competenza -";
            // 
            // lblCasPiu
            // 
            this.lblCasPiu.Location = new System.Drawing.Point(330, 18);
            this.lblCasPiu.Name = "lblCasPiu";
            this.lblCasPiu.AutoSize = true;
            this.lblCasPiu.Text = "Cassa +";
            // 
            // lblCasMeno
            // 
            this.lblCasMeno.Location = new System.Drawing.Point(440, 18);
            this.lblCasMeno.Name = "lblCasMeno";
            this.lblCasMeno.AutoSize = true;
            this.lblCasMeno.Text = "Cassa -";
            // 
            // lblEntrate
            // 
            this.lblEntrate.Location = new System.Drawing.Point(10, 38);
            this.lblEntrate.Name = "lblEntrate";
            this.lblEntrate.AutoSize = true;
            this.lblEntrate.Text = "Entrate";
            // 
            // entratecompvarpiù
            // 
            this.entratecompvarpiù.Location = new System.Drawing.Point(110, 35);
            this.entratecompvarpiù.Name = "entratecompvarpiù";
            this.entratecompvarpiù.Size = new System.Drawing.Size(100, 20);
            this.entratecompvarpiù.ReadOnly = true;
            this.entratecompvarpiù.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // entratecompvarmeno
            // 
            this.entratecompvarmeno.Location = new System.Drawing.Point(220, 35);
            this.entratecompvarmeno.Name = "entratecompvarmeno";
            this.entratecompvarmeno.Size = new System.Drawing.Size(100, 20);
            this.entratecompvarmeno.ReadOnly = true;
            this.entratecompvarmeno.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // entratecassavarpiù
            // 
            this.entratecassavarpiù.Location = new System.Drawing.Point(330, 35);
            this.entratecassavarpiù.Name = "entratecassavarpiù";
            this.entratecassavarpiù.Size = new System.Drawing.Size(100, 20);
            this.entratecassavarpiù.ReadOnly = true;
            this.entratecassavarpiù.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // entratecassavarmeno
            // 
            this.entratecassavarmeno.Location = new System.Drawing.Point(440, 35);
            this.entratecassavarmeno.Name = "entratecassavarmeno";
            this.entratecassavarmeno.Size = new System.Drawing.Size(100, 20);
            this.entratecassavarmeno.ReadOnly = true;
            this.entratecassavarmeno.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblUscite
            // 
            this.lblUscite.Location = new System.Drawing.Point(10, 68);
            this.lblUscite.Name = "lblUscite";
            this.lblUscite.AutoSize = true;
            this.lblUscite.Text = "Uscite";
            // 
            // uscitecompvarpiù
            // 
            this.uscitecompvarpiù.Location = new System.Drawing.Point(110, 65);
            this.uscitecompvarpiù.Name = "uscitecompvarpiù";
            this.uscitecompvarpiù.Size = new System.Drawing.Size(100, 20);
            this.uscitecompvarpiù.ReadOnly = true;
            this.uscitecompvarpiù.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // uscitecompvarmeno
            // 
            this.uscitecompvarmeno.Location = new System.Drawing.Point(220, 65);
            this.uscitecompvarmeno.Name = "uscitecompvarmeno";
            this.uscitecompvarmeno.Size = new System.Drawing.Size(100, 20);
            this.uscitecompvarmeno.ReadOnly = true;
            this.uscitecompvarmeno.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // uscitecassavarpiù
            // 
            this.uscitecassavarpiù.Location = new System.Drawing.Point(330, 65);
            this.uscitecassavarpiù.Name = "uscitecassavarpiù";
            this.uscitecassavarpiù.Size = new System.Drawing.Size(100, 20);
            this.uscitecassavarpiù.ReadOnly = true;
            this.uscitecassavarpiù.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // uscitecassavarmeno
            // 
            this.uscitecassavarmeno.Location = new System.Drawing.Point(440, 65);
            this.uscitecassavarmeno.Name = "uscitecassavarmeno";
            this.uscitecassavarmeno.Size = new System.Drawing.Size(100, 20);
            this.uscitecassavarmeno.ReadOnly = true;
            this.uscitecassavarmeno.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblQuadraturaCompetenza
            // 
            this.lblQuadraturaCompetenza.Location = new System.Drawing.Point(570, 38);
            this.lblQuadraturaCompetenza.Name = "lblQuadraturaCompetenza";
            this.lblQuadraturaCompetenza.AutoSize = true;
            this.lblQuadraturaCompetenza.Text = "Differenza competenza";
            // 
            // quadraturaCompetenza
            // 
            this.quadraturaCompetenza.Location = new System.Drawing.Point(700, 35);
            this.quadraturaCompetenza.Name = "quadraturaCompetenza";
            this.quadraturaCompetenza.Size = new System.Drawing.Size(100, 20);
            this.quadraturaCompetenza.ReadOnly = true;
            this.quadraturaCompetenza.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblQuadraturaCassa
            // 
            this.lblQuadraturaCassa.Location = new System.Drawing.Point(570, 68);
            this.lblQuadraturaCassa.Name = "lblQuadraturaCassa";
            this.lblQuadraturaCassa.AutoSize = true;
            this.lblQuadraturaCassa.Text = "Differenza cassa";
            // 
            // quadraturaCassa
            // 
            this.quadraturaCassa.Location = new System.Drawing.Point(700, 65);
            this.quadraturaCassa.Name = "quadraturaCassa";
            this.quadraturaCassa.Size = new System.Drawing.Size(100, 20);
            this.quadraturaCassa.ReadOnly = true;
            this.quadraturaCassa.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // FrmVariantialBilancio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(895, 570);
            this.Controls.Add(this.lblDataVariante);
            this.Controls.Add(this.datavariante);
            this.Controls.Add(this.lblMese);
            this.Controls.Add(this.cboMeseBilancio);
            this.Controls.Add(this.SeForzaReg);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.note);
            this.Controls.Add(this.gbConsolidamento);
            this.Controls.Add(this.gbDettaglio);
            this.Controls.Add(this.DGVDettaglio);
            this.Controls.Add(this.gbTotali);
            this.Name = "FrmVariantialBilancio";
            this.Text = "Variante al Bilancio";
            this.Load += new System.EventHandler(this.FrmVariantialBilancio_Load);
            this.gbTotali.ResumeLayout(false);
            this.gbTotali.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGVDettaglio)).EndInit();
            this.gbDettaglio.ResumeLayout(false);
            this.gbDettaglio.PerformLayout();
            this.gbConsolidamento.ResumeLayout(false);
            this.gbConsolidamento.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblDataVariante;
        private System.Windows.Forms.MaskedTextBox datavariante;
        private System.Windows.Forms.Label lblMese;
        private System.Windows.Forms.ComboBox cboMeseBilancio;
        private System.Windows.Forms.CheckBox SeForzaReg;
        private System.Windows.Forms.Label lblNote;
        private System.Windows.Forms.TextBox note;
        private System.Windows.Forms.GroupBox gbConsolidamento;
        private System.Windows.Forms.CheckBox SeConsolido;
        private System.Windows.Forms.Label lblDataConsolidamento;
        private System.Windows.Forms.MaskedTextBox dataconsolidamento;
        private System.Windows.Forms.Label lblTipoDelibera;
        private System.Windows.Forms.ComboBox cboTipoDelibera;
        private System.Windows.Forms.Label lblDataDelibera;
        private System.Windows.Forms.MaskedTextBox datadelibera;
        private System.Windows.Forms.Label lblNumeroDelibera;
        private System.Windows.Forms.TextBox numerodelibera;
        private System.Windows.Forms.GroupBox gbDettaglio;
        private System.Windows.Forms.Label lblCapitolo;
        private System.Windows.Forms.TextBox capitolo;
        private System.Windows.Forms.Button btnCerca;
        private System.Windows.Forms.Label lblCompetenzaPiu;
        private System.Windows.Forms.TextBox competenzapiù;
        private System.Windows.Forms.Label lblCompetenzaMeno;
        private System.Windows.Forms.TextBox competenzameno;
        private System.Windows.Forms.Label lblCassaPiu;
        private System.Windows.Forms.TextBox cassapiù;
        private System.Windows.Forms.Label lblCassaMeno;
        private System.Windows.Forms.TextBox cassameno;
        private System.Windows.Forms.Button btnAggiungi;
        private System.Windows.Forms.Button btnRimuovi;
        private System.Windows.Forms.DataGridView DGVDettaglio;
        private System.Windows.Forms.GroupBox gbTotali;
        private System.Windows.Forms.Label lblComPiu;
        private System.Windows.Forms.Label lblComMeno;
        private System.Windows.Forms.Label lblCasPiu;
        private System.Windows.Forms.Label lblCasMeno;
        private System.Windows.Forms.Label lblEntrate;
        private System.Windows.Forms.TextBox entratecompvarpiù;
        private System.Windows.Forms.TextBox entratecompvarmeno;
        private System.Windows.Forms.TextBox entratecassavarpiù;
        private System.Windows.Forms.TextBox entratecassavarmeno;
        private System.Windows.Forms.Label lblUscite;
        private System.Windows.Forms.TextBox uscitecompvarpiù;
        private System.Windows.Forms.TextBox uscitecompvarmeno;
        private System.Windows.Forms.TextBox uscitecassavarpiù;
        private System.Windows.Forms.TextBox uscitecassavarmeno;
        private System.Windows.Forms.Label lblQuadraturaCompetenza;
        private System.Windows.Forms.TextBox quadraturaCompetenza;
        private System.Windows.Forms.Label lblQuadraturaCassa;
        private System.Windows.Forms.TextBox quadraturaCassa;
    }
}
