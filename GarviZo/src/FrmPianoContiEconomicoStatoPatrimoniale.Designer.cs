namespace GarviZo
{
    partial class FrmPianoContiEconomicoStatoPatrimoniale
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
            this.btnNuovo = new System.Windows.Forms.Button();
            this.btnContabilizza = new System.Windows.Forms.Button();
            this.lblStato = new System.Windows.Forms.Label();
            this.treeViewPconti = new System.Windows.Forms.TreeView();
            this.gbConto = new System.Windows.Forms.GroupBox();
            this.lblCodifica = new System.Windows.Forms.Label();
            this.codificaconto = new System.Windows.Forms.ComboBox();
            this.lblTipo = new System.Windows.Forms.Label();
            this.tipoconto = new System.Windows.Forms.ComboBox();
            this.lblGruppo = new System.Windows.Forms.Label();
            this.gruppo = new System.Windows.Forms.TextBox();
            this.lblConto = new System.Windows.Forms.Label();
            this.conto = new System.Windows.Forms.TextBox();
            this.lblSottoconto = new System.Windows.Forms.Label();
            this.sottoconto = new System.Windows.Forms.TextBox();
            this.flagstampa = new System.Windows.Forms.CheckBox();
            this.lblDescrizione = new System.Windows.Forms.Label();
            this.descrizione = new System.Windows.Forms.TextBox();
            this.lblImpPrec = new System.Windows.Forms.Label();
            this.impoesercizioprec = new System.Windows.Forms.TextBox();
            this.lblImpAtt = new System.Windows.Forms.Label();
            this.impoesercizioatt = new System.Windows.Forms.TextBox();
            this.gbFormule = new System.Windows.Forms.GroupBox();
            this.DGVFormule = new System.Windows.Forms.DataGridView();
            this.lblRifBilancio = new System.Windows.Forms.Label();
            this.rifBilancio = new System.Windows.Forms.ComboBox();
            this.lblRifFpag = new System.Windows.Forms.Label();
            this.rifFpag = new System.Windows.Forms.ComboBox();
            this.lblRifECSP = new System.Windows.Forms.Label();
            this.rifECSP = new System.Windows.Forms.ComboBox();
            this.lblFormula = new System.Windows.Forms.Label();
            this.formula = new System.Windows.Forms.TextBox();
            this.lblSegno = new System.Windows.Forms.Label();
            this.segno = new System.Windows.Forms.ComboBox();
            this.btnNuovaFormula = new System.Windows.Forms.Button();
            this.btnSalvaFormula = new System.Windows.Forms.Button();
            this.btnEliminaFormula = new System.Windows.Forms.Button();
            this.gbConto.SuspendLayout();
            this.gbFormule.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGVFormule)).BeginInit();
            this.SuspendLayout();
            // 
            // btnNuovo
            // 
            this.btnNuovo.Location = new System.Drawing.Point(390, 10);
            this.btnNuovo.Name = "btnNuovo";
            this.btnNuovo.Size = new System.Drawing.Size(110, 24);
            this.btnNuovo.Text = "Nuova voce";
            this.btnNuovo.Click += new System.EventHandler(this.btnNuovo_Click);
            this.btnNuovo.UseVisualStyleBackColor = true;
            // 
            // btnContabilizza
            // 
            this.btnContabilizza.Location = new System.Drawing.Point(510, 10);
            this.btnContabilizza.Name = "btnContabilizza";
            this.btnContabilizza.Size = new System.Drawing.Size(110, 24);
            this.btnContabilizza.Text = "Contabilizza";
            this.btnContabilizza.Click += new System.EventHandler(this.btnContabilizza_Click);
            this.btnContabilizza.UseVisualStyleBackColor = true;
            // 
            // lblStato
            // 
            this.lblStato.Location = new System.Drawing.Point(635, 15);
            this.lblStato.Name = "lblStato";
            this.lblStato.AutoSize = true;
            this.lblStato.Text = "";
            // 
            // treeViewPconti
            // 
            this.treeViewPconti.Location = new System.Drawing.Point(12, 12);
            this.treeViewPconti.Name = "treeViewPconti";
            this.treeViewPconti.Size = new System.Drawing.Size(365, 550);
            this.treeViewPconti.HideSelection = false;
            this.treeViewPconti.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewPconti_AfterSelect);
            // 
            // gbConto
            // 
            this.gbConto.Controls.Add(this.lblCodifica);
            this.gbConto.Controls.Add(this.codificaconto);
            this.gbConto.Controls.Add(this.lblTipo);
            this.gbConto.Controls.Add(this.tipoconto);
            this.gbConto.Controls.Add(this.lblGruppo);
            this.gbConto.Controls.Add(this.gruppo);
            this.gbConto.Controls.Add(this.lblConto);
            this.gbConto.Controls.Add(this.conto);
            this.gbConto.Controls.Add(this.lblSottoconto);
            this.gbConto.Controls.Add(this.sottoconto);
            this.gbConto.Controls.Add(this.flagstampa);
            this.gbConto.Controls.Add(this.lblDescrizione);
            this.gbConto.Controls.Add(this.descrizione);
            this.gbConto.Controls.Add(this.lblImpPrec);
            this.gbConto.Controls.Add(this.impoesercizioprec);
            this.gbConto.Controls.Add(this.lblImpAtt);
            this.gbConto.Controls.Add(this.impoesercizioatt);
            this.gbConto.Location = new System.Drawing.Point(390, 42);
            this.gbConto.Name = "gbConto";
            this.gbConto.Size = new System.Drawing.Size(520, 190);
            this.gbConto.Text = "Voce";
            // 
            // lblCodifica
            // 
            this.lblCodifica.Location = new System.Drawing.Point(10, 25);
            this.lblCodifica.Name = "lblCodifica";
            this.lblCodifica.AutoSize = true;
            this.lblCodifica.Text = "Codifica";
            // 
            // codificaconto
            // 
            this.codificaconto.Location = new System.Drawing.Point(90, 22);
            this.codificaconto.Name = "codificaconto";
            this.codificaconto.Size = new System.Drawing.Size(180, 21);
            this.codificaconto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblTipo
            // 
            this.lblTipo.Location = new System.Drawing.Point(280, 25);
            this.lblTipo.Name = "lblTipo";
            this.lblTipo.AutoSize = true;
            this.lblTipo.Text = "Tipo";
            // 
            // tipoconto
            // 
            this.tipoconto.Location = new System.Drawing.Point(320, 22);
            this.tipoconto.Name = "tipoconto";
            this.tipoconto.Size = new System.Drawing.Size(190, 21);
            this.tipoconto.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblGruppo
            // 
            this.lblGruppo.Location = new System.Drawing.Point(10, 53);
            this.lblGruppo.Name = "lblGruppo";
            this.lblGruppo.AutoSize = true;
            this.lblGruppo.Text = "Gruppo";
            // 
            // gruppo
            // 
            this.gruppo.Location = new System.Drawing.Point(90, 50);
            this.gruppo.Name = "gruppo";
            this.gruppo.Size = new System.Drawing.Size(50, 20);
            this.gruppo.MaxLength = 5;
            // 
            // lblConto
            // 
            this.lblConto.Location = new System.Drawing.Point(150, 53);
            this.lblConto.Name = "lblConto";
            this.lblConto.AutoSize = true;
            this.lblConto.Text = "Conto";
            // 
            // conto
            // 
            this.conto.Location = new System.Drawing.Point(195, 50);
            this.conto.Name = "conto";
            this.conto.Size = new System.Drawing.Size(50, 20);
            // 
            // lblSottoconto
            // 
            this.lblSottoconto.Location = new System.Drawing.Point(255, 53);
            this.lblSottoconto.Name = "lblSottoconto";
            this.lblSottoconto.AutoSize = true;
            this.lblSottoconto.Text = "Sottoconto";
            // 
            // sottoconto
            // 
            this.sottoconto.Location = new System.Drawing.Point(320, 50);
            this.sottoconto.Name = "sottoconto";
            this.sottoconto.Size = new System.Drawing.Size(50, 20);
            // 
            // flagstampa
            // 
            this.flagstampa.Location = new System.Drawing.Point(390, 52);
            this.flagstampa.Name = "flagstampa";
            this.flagstampa.AutoSize = true;
            this.flagstampa.Text = "Attivo in stampa";
            // 
            // lblDescrizione
            // 
            this.lblDescrizione.Location = new System.Drawing.Point(10, 81);
            this.lblDescrizione.Name = "lblDescrizione";
            this.lblDescrizione.AutoSize = true;
            this.lblDescrizione.Text = "Descrizione";
            // 
            // descrizione
            // 
            this.descrizione.Location = new System.Drawing.Point(90, 78);
            this.descrizione.Name = "descrizione";
            this.descrizione.Size = new System.Drawing.Size(420, 40);
            this.descrizione.Multiline = true;
            this.descrizione.MaxLength = 200;
            // 
            // lblImpPrec
            // 
            this.lblImpPrec.Location = new System.Drawing.Point(10, 131);
            this.lblImpPrec.Name = "lblImpPrec";
            this.lblImpPrec.AutoSize = true;
            this.lblImpPrec.Text = "Esercizio prec.";
            // 
            // impoesercizioprec
            // 
            this.impoesercizioprec.Location = new System.Drawing.Point(90, 128);
            this.impoesercizioprec.Name = "impoesercizioprec";
            this.impoesercizioprec.Size = new System.Drawing.Size(120, 20);
            this.impoesercizioprec.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblImpAtt
            // 
            this.lblImpAtt.Location = new System.Drawing.Point(230, 131);
            this.lblImpAtt.Name = "lblImpAtt";
            this.lblImpAtt.AutoSize = true;
            this.lblImpAtt.Text = "Esercizio attuale";
            // 
            // impoesercizioatt
            // 
            this.impoesercizioatt.Location = new System.Drawing.Point(330, 128);
            this.impoesercizioatt.Name = "impoesercizioatt";
            this.impoesercizioatt.Size = new System.Drawing.Size(120, 20);
            this.impoesercizioatt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // gbFormule
            // 
            this.gbFormule.Controls.Add(this.DGVFormule);
            this.gbFormule.Controls.Add(this.lblRifBilancio);
            this.gbFormule.Controls.Add(this.rifBilancio);
            this.gbFormule.Controls.Add(this.lblRifFpag);
            this.gbFormule.Controls.Add(this.rifFpag);
            this.gbFormule.Controls.Add(this.lblRifECSP);
            this.gbFormule.Controls.Add(this.rifECSP);
            this.gbFormule.Controls.Add(this.lblFormula);
            this.gbFormule.Controls.Add(this.formula);
            this.gbFormule.Controls.Add(this.lblSegno);
            this.gbFormule.Controls.Add(this.segno);
            this.gbFormule.Controls.Add(this.btnNuovaFormula);
            this.gbFormule.Controls.Add(this.btnSalvaFormula);
            this.gbFormule.Controls.Add(this.btnEliminaFormula);
            this.gbFormule.Location = new System.Drawing.Point(390, 238);
            this.gbFormule.Name = "gbFormule";
            this.gbFormule.Size = new System.Drawing.Size(520, 324);
            this.gbFormule.Text = "Formule";
            // 
            // DGVFormule
            // 
            this.DGVFormule.Location = new System.Drawing.Point(10, 20);
            this.DGVFormule.Name = "DGVFormule";
            this.DGVFormule.Size = new System.Drawing.Size(500, 160);
            this.DGVFormule.AllowUserToAddRows = false;
            this.DGVFormule.AllowUserToDeleteRows = false;
            this.DGVFormule.ReadOnly = true;
            this.DGVFormule.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DGVFormule.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DGVFormule_CellClick);
            // 
            // lblRifBilancio
            // 
            this.lblRifBilancio.Location = new System.Drawing.Point(10, 193);
            this.lblRifBilancio.Name = "lblRifBilancio";
            this.lblRifBilancio.AutoSize = true;
            this.lblRifBilancio.Text = "Capitolo";
            // 
            // rifBilancio
            // 
            this.rifBilancio.Location = new System.Drawing.Point(110, 190);
            this.rifBilancio.Name = "rifBilancio";
            this.rifBilancio.Size = new System.Drawing.Size(400, 21);
            this.rifBilancio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblRifFpag
            // 
            this.lblRifFpag.Location = new System.Drawing.Point(10, 220);
            this.lblRifFpag.Name = "lblRifFpag";
            this.lblRifFpag.AutoSize = true;
            this.lblRifFpag.Text = "Forma pagamento";
            // 
            // rifFpag
            // 
            this.rifFpag.Location = new System.Drawing.Point(110, 217);
            this.rifFpag.Name = "rifFpag";
            this.rifFpag.Size = new System.Drawing.Size(400, 21);
            this.rifFpag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblRifECSP
            // 
            this.lblRifECSP.Location = new System.Drawing.Point(10, 247);
            this.lblRifECSP.Name = "lblRifECSP";
            this.lblRifECSP.AutoSize = true;
            this.lblRifECSP.Text = "Voce CE/SP";
            // 
            // rifECSP
            // 
            this.rifECSP.Location = new System.Drawing.Point(110, 244);
            this.rifECSP.Name = "rifECSP";
            this.rifECSP.Size = new System.Drawing.Size(400, 21);
            this.rifECSP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblFormula
            // 
            this.lblFormula.Location = new System.Drawing.Point(10, 274);
            this.lblFormula.Name = "lblFormula";
            this.lblFormula.AutoSize = true;
            this.lblFormula.Text = "Formula";
            // 
            // formula
            // 
            this.formula.Location = new System.Drawing.Point(110, 271);
            this.formula.Name = "formula";
            this.formula.Size = new System.Drawing.Size(150, 20);
            this.formula.MaxLength = 50;
            // 
            // lblSegno
            // 
            this.lblSegno.Location = new System.Drawing.Point(270, 274);
            this.lblSegno.Name = "lblSegno";
            this.lblSegno.AutoSize = true;
            this.lblSegno.Text = "Segno";
            // 
            // segno
            // 
            this.segno.Location = new System.Drawing.Point(310, 271);
            this.segno.Name = "segno";
            this.segno.Size = new System.Drawing.Size(45, 21);
            this.segno.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // btnNuovaFormula
            // 
            this.btnNuovaFormula.Location = new System.Drawing.Point(10, 296);
            this.btnNuovaFormula.Name = "btnNuovaFormula";
            this.btnNuovaFormula.Size = new System.Drawing.Size(100, 24);
            this.btnNuovaFormula.Text = "Nuova formula";
            this.btnNuovaFormula.Click += new System.EventHandler(this.btnNuovaFormula_Click);
            this.btnNuovaFormula.UseVisualStyleBackColor = true;
            // 
            // btnSalvaFormula
            // 
            this.btnSalvaFormula.Location = new System.Drawing.Point(120, 296);
            this.btnSalvaFormula.Name = "btnSalvaFormula";
            this.btnSalvaFormula.Size = new System.Drawing.Size(100, 24);
            this.btnSalvaFormula.Text = "Salva formula";
            this.btnSalvaFormula.Click += new System.EventHandler(this.btnSalvaFormula_Click);
            this.btnSalvaFormula.UseVisualStyleBackColor = true;
            // 
            // btnEliminaFormula
            // 
            this.btnEliminaFormula.Location = new System.Drawing.Point(230, 296);
            this.btnEliminaFormula.Name = "btnEliminaFormula";
            this.btnEliminaFormula.Size = new System.Drawing.Size(100, 24);
            this.btnEliminaFormula.Text = "Elimina formula";
            this.btnEliminaFormula.Click += new System.EventHandler(this.btnEliminaFormula_Click);
            this.btnEliminaFormula.UseVisualStyleBackColor = true;
            // 
            // FrmPianoContiEconomicoStatoPatrimoniale
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(925, 575);
            this.Controls.Add(this.btnNuovo);
            this.Controls.Add(this.btnContabilizza);
            this.Controls.Add(this.lblStato);
            this.Controls.Add(this.treeViewPconti);
            this.Controls.Add(this.gbConto);
            this.Controls.Add(this.gbFormule);
            this.Name = "FrmPianoContiEconomicoStatoPatrimoniale";
            this.Text = "Conto economico/stato patrimoniale";
            this.Load += new System.EventHandler(this.FrmPianoContiEconomicoStatoPatrimoniale_Load);
            ((System.ComponentModel.ISupportInitialize)(this.DGVFormule)).EndInit();
            this.gbFormule.ResumeLayout(false);
            this.gbFormule.PerformLayout();
            this.gbConto.ResumeLayout(false);
            this.gbConto.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnNuovo;
        private System.Windows.Forms.Button btnContabilizza;
        private System.Windows.Forms.Label lblStato;
        private System.Windows.Forms.TreeView treeViewPconti;
        private System.Windows.Forms.GroupBox gbConto;
        private System.Windows.Forms.Label lblCodifica;
        private System.Windows.Forms.ComboBox codificaconto;
        private System.Windows.Forms.Label lblTipo;
        private System.Windows.Forms.ComboBox tipoconto;
        private System.Windows.Forms.Label lblGruppo;
        private System.Windows.Forms.TextBox gruppo;
        private System.Windows.Forms.Label lblConto;
        private System.Windows.Forms.TextBox conto;
        private System.Windows.Forms.Label lblSottoconto;
        private System.Windows.Forms.TextBox sottoconto;
        private System.Windows.Forms.CheckBox flagstampa;
        private System.Windows.Forms.Label lblDescrizione;
        private System.Windows.Forms.TextBox descrizione;
        private System.Windows.Forms.Label lblImpPrec;
        private System.Windows.Forms.TextBox impoesercizioprec;
        private System.Windows.Forms.Label lblImpAtt;
        private System.Windows.Forms.TextBox impoesercizioatt;
        private System.Windows.Forms.GroupBox gbFormule;
        private System.Windows.Forms.DataGridView DGVFormule;
        private System.Windows.Forms.Label lblRifBilancio;
        private System.Windows.Forms.ComboBox rifBilancio;
        private System.Windows.Forms.Label lblRifFpag;
        private System.Windows.Forms.ComboBox rifFpag;
        private System.Windows.Forms.Label lblRifECSP;
        private System.Windows.Forms.ComboBox rifECSP;
        private System.Windows.Forms.Label lblFormula;
        private System.Windows.Forms.TextBox formula;
        private System.Windows.Forms.Label lblSegno;
        private System.Windows.Forms.ComboBox segno;
        private System.Windows.Forms.Button btnNuovaFormula;
        private System.Windows.Forms.Button btnSalvaFormula;
        private System.Windows.Forms.Button btnEliminaFormula;
    }
}
