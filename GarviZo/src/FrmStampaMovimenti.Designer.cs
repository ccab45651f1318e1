namespace GarviZo
{
    partial class FrmStampaMovimenti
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
            this.cboTipoMovimento = new System.Windows.Forms.ComboBox();
            this.btnElaborazione = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnLoadFornitoriA = new System.Windows.Forms.Button();
            this.btnLoadFornitoriDa = new System.Windows.Forms.Button();
            this.ckEsattoriale = new System.Windows.Forms.CheckBox();
            this.ckStampaRiepilogoEsattoriale = new System.Windows.Forms.CheckBox();
            this.ckStampaRiepilogoStipendi = new System.Windows.Forms.CheckBox();
            this.ckStipendi = new System.Windows.Forms.CheckBox();
            this.codicericercaA = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.codicericercaDa = new System.Windows.Forms.TextBox();
            this.lblCodiceRicerca = new System.Windows.Forms.Label();
            this.cboCategorie = new System.Windows.Forms.ComboBox();
            this.lblCategoria = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.numerofinale = new System.Windows.Forms.MaskedTextBox();
            this.numeroiniziale = new System.Windows.Forms.MaskedTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.annoeserciziofinale = new System.Windows.Forms.MaskedTextBox();
            this.annoesercizioiniziale = new System.Windows.Forms.MaskedTextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.datamovimentoa = new System.Windows.Forms.MaskedTextBox();
            this.datamovimentoda = new System.Windows.Forms.MaskedTextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.ckInvioStampa = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ckRiepRicevute = new System.Windows.Forms.CheckBox();
            this.mskDataRicevute = new System.Windows.Forms.MaskedTextBox();
            this.lblRicevute = new System.Windows.Forms.Label();
            this.ckRicevute = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // cboTipoMovimento
            // 
            this.cboTipoMovimento.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTipoMovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cboTipoMovimento.FormattingEnabled = true;
            this.cboTipoMovimento.Location = new System.Drawing.Point(226, 20);
            this.cboTipoMovimento.Name = "cboTipoMovimento";
            this.cboTipoMovimento.Size = new System.Drawing.Size(406, 23);
            this.cboTipoMovimento.TabIndex = 1;
            // 
            // btnElaborazione
            // 
            this.btnElaborazione.FlatAppearance.BorderSize = 2;
            this.btnElaborazione.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            this.btnElaborazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnElaborazione.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnElaborazione.Location = new System.Drawing.Point(331, 425);
            this.btnElaborazione.Name = "btnElaborazione";
            this.btnElaborazione.Size = new System.Drawing.Size(162, 55);
            this.btnElaborazione.TabIndex = 15;
            this.btnElaborazione.Text = "Avvia l'elaborazione";
            this.btnElaborazione.UseVisualStyleBackColor = true;
            this.btnElaborazione.Click += new System.EventHandler(this.btnElaborazione_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnLoadFornitoriA);
            this.groupBox1.Controls.Add(this.btnLoadFornitoriDa);
            this.groupBox1.Controls.Add(this.ckEsattoriale);
            this.groupBox1.Controls.Add(this.ckStampaRiepilogoEsattoriale);
            this.groupBox1.Controls.Add(this.ckStampaRiepilogoStipendi);
            this.groupBox1.Controls.Add(this.ckStipendi);
            this.groupBox1.Controls.Add(this.codicericercaA);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.codicericercaDa);
            this.groupBox1.Controls.Add(this.lblCodiceRicerca);
            this.groupBox1.Controls.Add(this.cboCategorie);
            this.groupBox1.Controls.Add(this.lblCategoria);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.numerofinale);
            this.groupBox1.Controls.Add(this.numeroiniziale);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.annoeserciziofinale);
            this.groupBox1.Controls.Add(this.cboTipoMovimento);
            this.groupBox1.Controls.Add(this.annoesercizioiniziale);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.datamovimentoa);
            this.groupBox1.Controls.Add(this.datamovimentoda);
            this.groupBox1.Controls.Add(this.label26);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.groupBox1.Location = new System.Drawing.Point(44, 26);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(677, 291);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Opzioni";
            // 
            // btnLoadFornitoriA
            // 
            this.btnLoadFornitoriA.BackgroundImage = global::GarviZo.Properties.Resources.Reload;
            this.btnLoadFornitoriA.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnLoadFornitoriA.Location = new System.Drawing.Point(638, 212);
            this.btnLoadFornitoriA.Name = "btnLoadFornitoriA";
            this.btnLoadFornitoriA.Size = new System.Drawing.Size(27, 32);
            this.btnLoadFornitoriA.TabIndex = 162;
            this.btnLoadFornitoriA.TabStop = false;
            this.btnLoadFornitoriA.UseVisualStyleBackColor = true;
            this.btnLoadFornitoriA.Click += new System.EventHandler(this.btnLoadFornitoriA_Click);
            // 
            // btnLoadFornitoriDa
            // 
            this.btnLoadFornitoriDa.BackgroundImage = global::GarviZo.Properties.Resources.Reload;
            this.btnLoadFornitoriDa.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnLoadFornitoriDa.Location = new System.Drawing.Point(338, 212);
            this.btnLoadFornitoriDa.Name = "btnLoadFornitoriDa";
            this.btnLoadFornitoriDa.Size = new System.Drawing.Size(27, 32);
            this.btnLoadFornitoriDa.TabIndex = 161;
            this.btnLoadFornitoriDa.TabStop = false;
            this.btnLoadFornitoriDa.UseVisualStyleBackColor = true;
            this.btnLoadFornitoriDa.Click += new System.EventHandler(this.btnLoadFornitoriDa_Click);
            // 
            // ckEsattoriale
            // 
            this.ckEsattoriale.AutoSize = true;
            this.ckEsattoriale.Location = new System.Drawing.Point(372, 270);
            this.ckEsattoriale.Name = "ckEsattoriale";
            this.ckEsattoriale.Size = new System.Drawing.Size(308, 19);
            this.ckEsattoriale.TabIndex = 99;
            this.ckEsattoriale.Text = "Stampa dettaglio movimenti dist. esattoriale";
            this.ckEsattoriale.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.ckEsattoriale.UseVisualStyleBackColor = true;
            this.ckEsattoriale.CheckedChanged += new System.EventHandler(this.ckEsattoriale_CheckedChanged);
            // 
            // ckStampaRiepilogoEsattoriale
            // 
            this.ckStampaRiepilogoEsattoriale.AutoSize = true;
            this.ckStampaRiepilogoEsattoriale.Location = new System.Drawing.Point(68, 270);
            this.ckStampaRiepilogoEsattoriale.Name = "ckStampaRiepilogoEsattoriale";
            this.ckStampaRiepilogoEsattoriale.Size = new System.Drawing.Size(299, 19);
            this.ckStampaRiepilogoEsattoriale.TabIndex = 98;
            this.ckStampaRiepilogoEsattoriale.Text = "Stampa distinta movimenti dist. esattoriale";
            this.ckStampaRiepilogoEsattoriale.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.ckStampaRiepilogoEsattoriale.UseVisualStyleBackColor = true;
            this.ckStampaRiepilogoEsattoriale.CheckedChanged += new System.EventHandler(this.ckStampaRiepilogoEsattoriale_CheckedChanged);
            // 
            // ckStampaRiepilogoStipendi
            // 
            this.ckStampaRiepilogoStipendi.AutoSize = true;
            this.ckStampaRiepilogoStipendi.Location = new System.Drawing.Point(68, 245);
            this.ckStampaRiepilogoStipendi.Name = "ckStampaRiepilogoStipendi";
            this.ckStampaRiepilogoStipendi.Size = new System.Drawing.Size(251, 19);
            this.ckStampaRiepilogoStipendi.TabIndex = 97;
            this.ckStampaRiepilogoStipendi.Text = "Stampa distinta movimenti stipendi";
            this.ckStampaRiepilogoStipendi.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.ckStampaRiepilogoStipendi.UseVisualStyleBackColor = true;
            this.ckStampaRiepilogoStipendi.CheckedChanged += new System.EventHandler(this.ckStampaRiepilogoStipendi_CheckedChanged);
            // 
            // ckStipendi
            // 
            this.ckStipendi.AutoSize = true;
            this.ckStipendi.Location = new System.Drawing.Point(372, 245);
            this.ckStipendi.Name = "ckStipendi";
            this.ckStipendi.Size = new System.Drawing.Size(260, 19);
            this.ckStipendi.TabIndex = 96;
            this.ckStipendi.Text = "Stampa dettaglio movimenti stipendi";
            this.ckStipendi.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.ckStipendi.UseVisualStyleBackColor = true;
            this.ckStipendi.CheckedChanged += new System.EventHandler(this.ckStipendi_CheckedChanged);
            // 
            // codicericercaA
            // 
            this.codicericercaA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.codicericercaA.Location = new System.Drawing.Point(526, 218);
            this.codicericercaA.MaxLength = 50;
            this.codicericercaA.Name = "codicericercaA";
            this.codicericercaA.Size = new System.Drawing.Size(106, 21);
            this.codicericercaA.TabIndex = 93;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label7.Location = new System.Drawing.Point(365, 221);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(145, 15);
            this.label7.TabIndex = 94;
            this.label7.Text = "Al Codice Ricerca F/C";
            // 
            // codicericercaDa
            // 
            this.codicericercaDa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.codicericercaDa.Location = new System.Drawing.Point(226, 218);
            this.codicericercaDa.MaxLength = 50;
            this.codicericercaDa.Name = "codicericercaDa";
            this.codicericercaDa.Size = new System.Drawing.Size(106, 21);
            this.codicericercaDa.TabIndex = 91;
            // 
            // lblCodiceRicerca
            // 
            this.lblCodiceRicerca.AutoSize = true;
            this.lblCodiceRicerca.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblCodiceRicerca.Location = new System.Drawing.Point(65, 221);
            this.lblCodiceRicerca.Name = "lblCodiceRicerca";
            this.lblCodiceRicerca.Size = new System.Drawing.Size(155, 15);
            this.lblCodiceRicerca.TabIndex = 92;
            this.lblCodiceRicerca.Text = "Dal Codice Ricerca F/C";
            // 
            // cboCategorie
            // 
            this.cboCategorie.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCategorie.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.cboCategorie.FormattingEnabled = true;
            this.cboCategorie.Location = new System.Drawing.Point(226, 177);
            this.cboCategorie.Name = "cboCategorie";
            this.cboCategorie.Size = new System.Drawing.Size(406, 23);
            this.cboCategorie.TabIndex = 53;
            // 
            // lblCategoria
            // 
            this.lblCategoria.AutoSize = true;
            this.lblCategoria.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblCategoria.Location = new System.Drawing.Point(65, 180);
            this.lblCategoria.Name = "lblCategoria";
            this.lblCategoria.Size = new System.Drawing.Size(94, 15);
            this.lblCategoria.TabIndex = 54;
            this.lblCategoria.Text = "Categoria F/C";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label4.Location = new System.Drawing.Point(338, 102);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(74, 15);
            this.label4.TabIndex = 48;
            this.label4.Text = "Al Numero";
            // 
            // numerofinale
            // 
            this.numerofinale.Location = new System.Drawing.Point(500, 99);
            this.numerofinale.Mask = "99999999";
            this.numerofinale.Name = "numerofinale";
            this.numerofinale.Size = new System.Drawing.Size(81, 21);
            this.numerofinale.TabIndex = 47;
            // 
            // numeroiniziale
            // 
            this.numeroiniziale.Location = new System.Drawing.Point(228, 99);
            this.numeroiniziale.Mask = "99999999";
            this.numeroiniziale.Name = "numeroiniziale";
            this.numeroiniziale.Size = new System.Drawing.Size(81, 21);
            this.numeroiniziale.TabIndex = 46;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label6.Location = new System.Drawing.Point(65, 102);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(84, 15);
            this.label6.TabIndex = 45;
            this.label6.Text = "Dal Numero";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label2.Location = new System.Drawing.Point(65, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(109, 15);
            this.label2.TabIndex = 44;
            this.label2.Text = "Tipo Movimento";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label3.Location = new System.Drawing.Point(338, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(137, 15);
            this.label3.TabIndex = 43;
            this.label3.Text = "All' Anno Movimento";
            // 
            // annoeserciziofinale
            // 
            this.annoeserciziofinale.Location = new System.Drawing.Point(500, 61);
            this.annoeserciziofinale.Mask = "9999";
            this.annoeserciziofinale.Name = "annoeserciziofinale";
            this.annoeserciziofinale.Size = new System.Drawing.Size(44, 21);
            this.annoeserciziofinale.TabIndex = 42;
            // 
            // annoesercizioiniziale
            // 
            this.annoesercizioiniziale.Location = new System.Drawing.Point(228, 61);
            this.annoesercizioiniziale.Mask = "9999";
            this.annoesercizioiniziale.Name = "annoesercizioiniziale";
            this.annoesercizioiniziale.Size = new System.Drawing.Size(43, 21);
            this.annoesercizioiniziale.TabIndex = 41;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label5.Location = new System.Drawing.Point(65, 64);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(143, 15);
            this.label5.TabIndex = 40;
            this.label5.Text = "Dall'Anno Movimento";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label1.Location = new System.Drawing.Point(338, 138);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 15);
            this.label1.TabIndex = 38;
            this.label1.Text = "Alla data";
            // 
            // datamovimentoa
            // 
            this.datamovimentoa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.datamovimentoa.Location = new System.Drawing.Point(500, 135);
            this.datamovimentoa.Mask = "00/00/0000";
            this.datamovimentoa.Name = "datamovimentoa";
            this.datamovimentoa.Size = new System.Drawing.Size(81, 21);
            this.datamovimentoa.TabIndex = 37;
            this.datamovimentoa.ValidatingType = typeof(System.DateTime);
            // 
            // datamovimentoda
            // 
            this.datamovimentoda.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.datamovimentoda.Location = new System.Drawing.Point(228, 135);
            this.datamovimentoda.Mask = "00/00/0000";
            this.datamovimentoda.Name = "datamovimentoda";
            this.datamovimentoda.Size = new System.Drawing.Size(81, 21);
            this.datamovimentoda.TabIndex = 36;
            this.datamovimentoda.ValidatingType = typeof(System.DateTime);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label26.Location = new System.Drawing.Point(65, 138);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(73, 15);
            this.label26.TabIndex = 35;
            this.label26.Text = "Dalla data";
            // 
            // ckInvioStampa
            // 
            this.ckInvioStampa.AutoSize = true;
            this.ckInvioStampa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ckInvioStampa.Location = new System.Drawing.Point(112, 444);
            this.ckInvioStampa.Name = "ckInvioStampa";
            this.ckInvioStampa.Size = new System.Drawing.Size(200, 19);
            this.ckInvioStampa.TabIndex = 95;
            this.ckInvioStampa.Text = "Invio diretto alla stampante";
            this.ckInvioStampa.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.ckInvioStampa.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ckRiepRicevute);
            this.groupBox2.Controls.Add(this.mskDataRicevute);
            this.groupBox2.Controls.Add(this.lblRicevute);
            this.groupBox2.Controls.Add(this.ckRicevute);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.groupBox2.Location = new System.Drawing.Point(46, 323);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(675, 100);
            this.groupBox2.TabIndex = 96;
            this.groupBox2.TabStop = false;
            // 
            // ckRiepRicevute
            // 
            this.ckRiepRicevute.AutoSize = true;
            this.ckRiepRicevute.Location = new System.Drawing.Point(66, 20);
            this.ckRiepRicevute.Name = "ckRiepRicevute";
            this.ckRiepRicevute.Size = new System.Drawing.Size(280, 19);
            this.ckRiepRicevute.TabIndex = 103;
            this.ckRiepRicevute.Text = "Stampa riepilogo movimenti da ricevute";
            this.ckRiepRicevute.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.ckRiepRicevute.UseVisualStyleBackColor = true;
            this.ckRiepRicevute.CheckedChanged += new System.EventHandler(this.ckRiepRicevute_CheckedChanged);
            // 
            // mskDataRicevute
            // 
            this.mskDataRicevute.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.mskDataRicevute.Location = new System.Drawing.Point(502, 40);
            this.mskDataRicevute.Mask = "00/00/0000";
            this.mskDataRicevute.Name = "mskDataRicevute";
            this.mskDataRicevute.Size = new System.Drawing.Size(81, 21);
            this.mskDataRicevute.TabIndex = 102;
            this.mskDataRicevute.ValidatingType = typeof(System.DateTime);
            // 
            // lblRicevute
            // 
            this.lblRicevute.AutoSize = true;
            this.lblRicevute.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lblRicevute.Location = new System.Drawing.Point(339, 43);
            this.lblRicevute.Name = "lblRicevute";
            this.lblRicevute.Size = new System.Drawing.Size(153, 15);
            this.lblRicevute.TabIndex = 101;
            this.lblRicevute.Text = "Data contabilizzazione";
            // 
            // ckRicevute
            // 
            this.ckRicevute.AutoSize = true;
            this.ckRicevute.Location = new System.Drawing.Point(66, 55);
            this.ckRicevute.Name = "ckRicevute";
            this.ckRicevute.Size = new System.Drawing.Size(219, 19);
            this.ckRicevute.TabIndex = 100;
            this.ckRicevute.Text = "Stampa movimenti da ricevute";
            this.ckRicevute.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.ckRicevute.UseVisualStyleBackColor = true;
            this.ckRicevute.CheckedChanged += new System.EventHandler(this.ckRicevute_CheckedChanged);
            // 
            // FrmStampaMovimenti
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(196, 218, 252);
            this.ClientSize = new System.Drawing.Size(759, 498);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnElaborazione);
            this.Controls.Add(this.ckInvioStampa);
            this.Name = "FrmStampaMovimenti";
            this.Opacity = 0.5D;
            this.Text = "Stampa Movimenti Contabili";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnElaborazione;
        private System.Windows.Forms.ComboBox cboTipoMovimento;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.MaskedTextBox numerofinale;
        private System.Windows.Forms.MaskedTextBox numeroiniziale;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.MaskedTextBox annoeserciziofinale;
        private System.Windows.Forms.MaskedTextBox annoesercizioiniziale;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MaskedTextBox datamovimentoa;
        private System.Windows.Forms.MaskedTextBox datamovimentoda;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.ComboBox cboCategorie;
        private System.Windows.Forms.Label lblCategoria;
        private System.Windows.Forms.TextBox codicericercaA;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox codicericercaDa;
        private System.Windows.Forms.Label lblCodiceRicerca;
        private System.Windows.Forms.CheckBox ckInvioStampa;
        private System.Windows.Forms.CheckBox ckStipendi;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox ckRiepRicevute;
        private System.Windows.Forms.MaskedTextBox mskDataRicevute;
        private System.Windows.Forms.Label lblRicevute;
        private System.Windows.Forms.CheckBox ckRicevute;
        private System.Windows.Forms.CheckBox ckStampaRiepilogoStipendi;
        private System.Windows.Forms.CheckBox ckEsattoriale;
        private System.Windows.Forms.CheckBox ckStampaRiepilogoEsattoriale;
        private System.Windows.Forms.Button btnLoadFornitoriA;
        private System.Windows.Forms.Button btnLoadFornitoriDa;
    }
}
