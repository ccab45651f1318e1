namespace GarviZo
{
    partial class FrmStornoAccertamentiImpegniOrdinari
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBoxRifAccImp = new System.Windows.Forms.GroupBox();
            this.TipoMovimAccImp = new System.Windows.Forms.TextBox();
            this.numeroAccImp = new System.Windows.Forms.MaskedTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.dataemissAccImp = new System.Windows.Forms.MaskedTextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.esercizioAccImp = new System.Windows.Forms.MaskedTextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.dataemissRR = new System.Windows.Forms.MaskedTextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.numero = new System.Windows.Forms.MaskedTextBox();
            this.lblNumero = new System.Windows.Forms.Label();
            this.DescSpeseCapitoli = new System.Windows.Forms.TextBox();
            this.DescIvaCapitoli = new System.Windows.Forms.TextBox();
            this.DescPercentualeCapitoli = new System.Windows.Forms.TextBox();
            this.DescCompetenzaCapitoli = new System.Windows.Forms.TextBox();
            this.lblDettAzione = new System.Windows.Forms.Label();
            this.aliquotapercentualeiva = new System.Windows.Forms.TextBox();
            this.aliquotapercentualecassa = new System.Windows.Forms.TextBox();
            this.lblTotaleMovim = new System.Windows.Forms.Label();
            this.totalemovimento = new TextEditCurrency();
            this.lblImporti = new System.Windows.Forms.Label();
            this.lblAliqPercIva = new System.Windows.Forms.Label();
            this.lblAliqPercCassa = new System.Windows.Forms.Label();
            this.lblTotaleRiga = new System.Windows.Forms.Label();
            this.totale = new TextEditCurrency();
            this.spesecapitoli = new System.Windows.Forms.TextBox();
            this.ivacapitoli = new System.Windows.Forms.TextBox();
            this.percentualecapitoli = new System.Windows.Forms.TextBox();
            this.competenzacapitoli = new System.Windows.Forms.TextBox();
            this.lblCapitoli = new System.Windows.Forms.Label();
            this.lblSpese = new System.Windows.Forms.Label();
            this.lblIva = new System.Windows.Forms.Label();
            this.lblPercentuale = new System.Windows.Forms.Label();
            this.lblCompetenza = new System.Windows.Forms.Label();
            this.spese = new TextEditCurrency();
            this.iva = new TextEditCurrency();
            this.percentualecassa = new TextEditCurrency();
            this.competenza = new TextEditCurrency();
            this.lblSpeseMovim = new System.Windows.Forms.Label();
            this.lblIvaMovim = new System.Windows.Forms.Label();
            this.lblPercentMovim = new System.Windows.Forms.Label();
            this.lblCompetenzaMovim = new System.Windows.Forms.Label();
            this.spesemovimento = new TextEditCurrency();
            this.ivamovimento = new TextEditCurrency();
            this.percentualemovimento = new TextEditCurrency();
            this.competenzamovimento = new TextEditCurrency();
            this.lblRiepilogoMovim = new System.Windows.Forms.Label();
            this.DgvDett = new System.Windows.Forms.DataGridView();
            this.label4 = new System.Windows.Forms.Label();
            this.causale = new System.Windows.Forms.TextBox();
            this.descfornitore = new System.Windows.Forms.TextBox();
            this.lblFornitore = new System.Windows.Forms.Label();
            this.codicericercafornitore = new System.Windows.Forms.TextBox();
            this.lblCognome = new System.Windows.Forms.Label();
            this.contratto = new System.Windows.Forms.TextBox();
            this.numerodelibera = new System.Windows.Forms.MaskedTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.datadelibera = new System.Windows.Forms.MaskedTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cboTipoDelibera = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cboTipoMovimento = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.dataemissione = new System.Windows.Forms.MaskedTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.esercizio = new System.Windows.Forms.MaskedTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnLoadFornitori = new System.Windows.Forms.Button();
            this.toolStripDett = new System.Windows.Forms.ToolStrip();
            this.savetoolStripDett = new System.Windows.Forms.ToolStripButton();
            this.newtoolStripDett = new System.Windows.Forms.ToolStripButton();
            this.deletetoolStripDett = new System.Windows.Forms.ToolStripButton();
            this.annullatoolStripDett = new System.Windows.Forms.ToolStripButton();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBoxRifAccImp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvDett)).BeginInit();
            this.toolStripDett.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new System.Drawing.Point(-1, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(980, 656);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.tabPage1.Controls.Add(this.toolStripDett);
            this.tabPage1.Controls.Add(this.groupBoxRifAccImp);
            this.tabPage1.Controls.Add(this.numero);
            this.tabPage1.Controls.Add(this.lblNumero);
            this.tabPage1.Controls.Add(this.btnLoadFornitori);
            this.tabPage1.Controls.Add(this.DescSpeseCapitoli);
            this.tabPage1.Controls.Add(this.DescIvaCapitoli);
            this.tabPage1.Controls.Add(this.DescPercentualeCapitoli);
            this.tabPage1.Controls.Add(this.DescCompetenzaCapitoli);
            this.tabPage1.Controls.Add(this.lblDettAzione);
            this.tabPage1.Controls.Add(this.aliquotapercentualeiva);
            this.tabPage1.Controls.Add(this.aliquotapercentualecassa);
            this.tabPage1.Controls.Add(this.lblTotaleMovim);
            this.tabPage1.Controls.Add(this.totalemovimento);
            this.tabPage1.Controls.Add(this.lblImporti);
            this.tabPage1.Controls.Add(this.lblAliqPercIva);
            this.tabPage1.Controls.Add(this.lblAliqPercCassa);
            this.tabPage1.Controls.Add(this.lblTotaleRiga);
            this.tabPage1.Controls.Add(this.totale);
            this.tabPage1.Controls.Add(this.spesecapitoli);
            this.tabPage1.Controls.Add(this.ivacapitoli);
            this.tabPage1.Controls.Add(this.percentualecapitoli);
            this.tabPage1.Controls.Add(this.competenzacapitoli);
            this.tabPage1.Controls.Add(this.lblCapitoli);
            this.tabPage1.Controls.Add(this.lblSpese);
            this.tabPage1.Controls.Add(this.lblIva);
            this.tabPage1.Controls.Add(this.lblPercentuale);
            this.tabPage1.Controls.Add(this.lblCompetenza);
            this.tabPage1.Controls.Add(this.spese);
            this.tabPage1.Controls.Add(this.iva);
            this.tabPage1.Controls.Add(this.percentualecassa);
            this.tabPage1.Controls.Add(this.competenza);
            this.tabPage1.Controls.Add(this.lblSpeseMovim);
            this.tabPage1.Controls.Add(this.lblIvaMovim);
            this.tabPage1.Controls.Add(this.lblPercentMovim);
            this.tabPage1.Controls.Add(this.lblCompetenzaMovim);
            this.tabPage1.Controls.Add(this.spesemovimento);
            this.tabPage1.Controls.Add(this.ivamovimento);
            this.tabPage1.Controls.Add(this.percentualemovimento);
            this.tabPage1.Controls.Add(this.competenzamovimento);
            this.tabPage1.Controls.Add(this.lblRiepilogoMovim);
            this.tabPage1.Controls.Add(this.DgvDett);
            this.tabPage1.Controls.Add(this.label4);
            this.tabPage1.Controls.Add(this.causale);
            this.tabPage1.Controls.Add(this.descfornitore);
            this.tabPage1.Controls.Add(this.lblFornitore);
            this.tabPage1.Controls.Add(this.codicericercafornitore);
            this.tabPage1.Controls.Add(this.lblCognome);
            this.tabPage1.Controls.Add(this.contratto);
            this.tabPage1.Controls.Add(this.numerodelibera);
            this.tabPage1.Controls.Add(this.label8);
            this.tabPage1.Controls.Add(this.datadelibera);
            this.tabPage1.Controls.Add(this.label7);
            this.tabPage1.Controls.Add(this.cboTipoDelibera);
            this.tabPage1.Controls.Add(this.label5);
            this.tabPage1.Controls.Add(this.cboTipoMovimento);
            this.tabPage1.Controls.Add(this.label6);
            this.tabPage1.Controls.Add(this.dataemissione);
            this.tabPage1.Controls.Add(this.label2);
            this.tabPage1.Controls.Add(this.esercizio);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(972, 630);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Movimento";
            // 
            // groupBoxRifAccImp
            // 
            this.groupBoxRifAccImp.Controls.Add(this.TipoMovimAccImp);
            this.groupBoxRifAccImp.Controls.Add(this.numeroAccImp);
            this.groupBoxRifAccImp.Controls.Add(this.label3);
            this.groupBoxRifAccImp.Controls.Add(this.label21);
            this.groupBoxRifAccImp.Controls.Add(this.dataemissAccImp);
            this.groupBoxRifAccImp.Controls.Add(this.label22);
            this.groupBoxRifAccImp.Controls.Add(this.esercizioAccImp);
            this.groupBoxRifAccImp.Controls.Add(this.label23);
            this.groupBoxRifAccImp.Controls.Add(this.dataemissRR);
            this.groupBoxRifAccImp.Controls.Add(this.label24);
            this.groupBoxRifAccImp.Location = new System.Drawing.Point(9, 44);
            this.groupBoxRifAccImp.Name = "groupBoxRifAccImp";
            this.groupBoxRifAccImp.Size = new System.Drawing.Size(952, 46);
            this.groupBoxRifAccImp.TabIndex = 246;
            this.groupBoxRifAccImp.TabStop = false;
            this.groupBoxRifAccImp.Text = "Rif. Accertamento/Impegno";
            // 
            // TipoMovimAccImp
            // 
            this.TipoMovimAccImp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TipoMovimAccImp.Location = new System.Drawing.Point(380, 13);
            this.TipoMovimAccImp.MaxLength = 255;
            this.TipoMovimAccImp.Name = "TipoMovimAccImp";
            this.TipoMovimAccImp.Size = new System.Drawing.Size(159, 21);
            this.TipoMovimAccImp.TabIndex = 214;
            // 
            // numeroAccImp
            // 
            this.numeroAccImp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numeroAccImp.Location = new System.Drawing.Point(195, 14);
            this.numeroAccImp.Mask = "999999";
            this.numeroAccImp.Name = "numeroAccImp";
            this.numeroAccImp.ReadOnly = true;
            this.numeroAccImp.Size = new System.Drawing.Size(79, 21);
            this.numeroAccImp.TabIndex = 213;
            this.numeroAccImp.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(131, 17);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 15);
            this.label3.TabIndex = 212;
            this.label3.Text = "Numero";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.Location = new System.Drawing.Point(281, 17);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(85, 15);
            this.label21.TabIndex = 211;
            this.label21.Text = "Tipo movim.";
            // 
            // dataemissAccImp
            // 
            this.dataemissAccImp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataemissAccImp.Location = new System.Drawing.Point(658, 13);
            this.dataemissAccImp.Mask = "00/00/0000";
            this.dataemissAccImp.Name = "dataemissAccImp";
            this.dataemissAccImp.Size = new System.Drawing.Size(76, 21);
            this.dataemissAccImp.TabIndex = 208;
            this.dataemissAccImp.ValidatingType = typeof(System.DateTime);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.Location = new System.Drawing.Point(545, 14);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(107, 15);
            this.label22.TabIndex = 210;
            this.label22.Text = "Data emissione";
            // 
            // esercizioAccImp
            // 
            this.esercizioAccImp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.esercizioAccImp.Location = new System.Drawing.Point(85, 14);
            this.esercizioAccImp.Mask = "9999";
            this.esercizioAccImp.Name = "esercizioAccImp";
            this.esercizioAccImp.Size = new System.Drawing.Size(39, 21);
            this.esercizioAccImp.TabIndex = 206;
            this.esercizioAccImp.TabStop = false;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label23.Location = new System.Drawing.Point(12, 17);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(66, 15);
            this.label23.TabIndex = 209;
            this.label23.Text = "Esercizio";
            // 
            // dataemissRR
            // 
            this.dataemissRR.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataemissRR.Location = new System.Drawing.Point(867, 14);
            this.dataemissRR.Mask = "00/00/0000";
            this.dataemissRR.Name = "dataemissRR";
            this.dataemissRR.Size = new System.Drawing.Size(76, 21);
            this.dataemissRR.TabIndex = 204;
            this.dataemissRR.ValidatingType = typeof(System.DateTime);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label24.ForeColor = System.Drawing.Color.Black;
            this.label24.Location = new System.Drawing.Point(740, 16);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(121, 15);
            this.label24.TabIndex = 205;
            this.label24.Text = "Data riacc. reimp.";
            // 
            // numero
            // 
            this.numero.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numero.Location = new System.Drawing.Point(192, 15);
            this.numero.Mask = "999999";
            this.numero.Name = "numero";
            this.numero.ReadOnly = true;
            this.numero.Size = new System.Drawing.Size(79, 21);
            this.numero.TabIndex = 200;
            this.numero.TabStop = false;
            // 
            // lblNumero
            // 
            this.lblNumero.AutoSize = true;
            this.lblNumero.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumero.Location = new System.Drawing.Point(128, 18);
            this.lblNumero.Name = "lblNumero";
            this.lblNumero.Size = new System.Drawing.Size(58, 15);
            this.lblNumero.TabIndex = 162;
            this.lblNumero.Text = "Numero";
            // 
            // DescSpeseCapitoli
            // 
            this.DescSpeseCapitoli.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DescSpeseCapitoli.Location = new System.Drawing.Point(600, 224);
            this.DescSpeseCapitoli.MaxLength = 255;
            this.DescSpeseCapitoli.Multiline = true;
            this.DescSpeseCapitoli.Name = "DescSpeseCapitoli";
            this.DescSpeseCapitoli.ReadOnly = true;
            this.DescSpeseCapitoli.Size = new System.Drawing.Size(182, 20);
            this.DescSpeseCapitoli.TabIndex = 159;
            this.DescSpeseCapitoli.Text = "Desc Spese";
            this.DescSpeseCapitoli.DoubleClick += new System.EventHandler(this.DescSpeseCapitoli_DoubleClick);
            // 
            // DescIvaCapitoli
            // 
            this.DescIvaCapitoli.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DescIvaCapitoli.Location = new System.Drawing.Point(455, 224);
            this.DescIvaCapitoli.MaxLength = 255;
            this.DescIvaCapitoli.Multiline = true;
            this.DescIvaCapitoli.Name = "DescIvaCapitoli";
            this.DescIvaCapitoli.ReadOnly = true;
            this.DescIvaCapitoli.Size = new System.Drawing.Size(139, 20);
            this.DescIvaCapitoli.TabIndex = 158;
            this.DescIvaCapitoli.Text = "Desc Iva";
            this.DescIvaCapitoli.DoubleClick += new System.EventHandler(this.DescIvaCapitoli_DoubleClick);
            // 
            // DescPercentualeCapitoli
            // 
            this.DescPercentualeCapitoli.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DescPercentualeCapitoli.Location = new System.Drawing.Point(261, 224);
            this.DescPercentualeCapitoli.MaxLength = 255;
            this.DescPercentualeCapitoli.Multiline = true;
            this.DescPercentualeCapitoli.Name = "DescPercentualeCapitoli";
            this.DescPercentualeCapitoli.ReadOnly = true;
            this.DescPercentualeCapitoli.Size = new System.Drawing.Size(175, 20);
            this.DescPercentualeCapitoli.TabIndex = 157;
            this.DescPercentualeCapitoli.Text = "Desc Percentuale";
            this.DescPercentualeCapitoli.DoubleClick += new System.EventHandler(this.DescPercentualeCapitoli_DoubleClick);
            // 
            // DescCompetenzaCapitoli
            // 
            this.DescCompetenzaCapitoli.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DescCompetenzaCapitoli.Location = new System.Drawing.Point(80, 224);
            this.DescCompetenzaCapitoli.MaxLength = 255;
            this.DescCompetenzaCapitoli.Multiline = true;
            this.DescCompetenzaCapitoli.Name = "DescCompetenzaCapitoli";
            this.DescCompetenzaCapitoli.ReadOnly = true;
            this.DescCompetenzaCapitoli.Size = new System.Drawing.Size(175, 20);
            this.DescCompetenzaCapitoli.TabIndex = 156;
            this.DescCompetenzaCapitoli.Text = "Desc Competenza";
            this.DescCompetenzaCapitoli.DoubleClick += new System.EventHandler(this.DescCompetenzaCapitoli_DoubleClick);
            // 
            // lblDettAzione
            // 
            this.lblDettAzione.AutoSize = true;
            this.lblDettAzione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDettAzione.Location = new System.Drawing.Point(713, 294);
            this.lblDettAzione.Name = "lblDettAzione";
            this.lblDettAzione.Size = new System.Drawing.Size(80, 15);
            this.lblDettAzione.TabIndex = 155;
            this.lblDettAzione.Text = "Dett azione";
            this.lblDettAzione.Visible = false;
            // 
            // aliquotapercentualeiva
            // 
            this.aliquotapercentualeiva.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.aliquotapercentualeiva.Location = new System.Drawing.Point(407, 260);
            this.aliquotapercentualeiva.MaxLength = 5;
            this.aliquotapercentualeiva.Name = "aliquotapercentualeiva";
            this.aliquotapercentualeiva.Size = new System.Drawing.Size(42, 21);
            this.aliquotapercentualeiva.TabIndex = 17;
            // 
            // aliquotapercentualecassa
            // 
            this.aliquotapercentualecassa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.aliquotapercentualecassa.Location = new System.Drawing.Point(213, 260);
            this.aliquotapercentualecassa.MaxLength = 5;
            this.aliquotapercentualecassa.Name = "aliquotapercentualecassa";
            this.aliquotapercentualecassa.Size = new System.Drawing.Size(42, 21);
            this.aliquotapercentualecassa.TabIndex = 14;
            // 
            // lblTotaleMovim
            // 
            this.lblTotaleMovim.AutoSize = true;
            this.lblTotaleMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotaleMovim.Location = new System.Drawing.Point(852, 545);
            this.lblTotaleMovim.Name = "lblTotaleMovim";
            this.lblTotaleMovim.Size = new System.Drawing.Size(47, 15);
            this.lblTotaleMovim.TabIndex = 153;
            this.lblTotaleMovim.Text = "Totale";
            // 
            // totalemovimento
            // 
            this.totalemovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.totalemovimento.ForeColor = System.Drawing.Color.Black;
            this.totalemovimento.Location = new System.Drawing.Point(824, 563);
            this.totalemovimento.MaxLength = 255;
            this.totalemovimento.Name = "totalemovimento";
            this.totalemovimento.ReadOnly = true;
            this.totalemovimento.Size = new System.Drawing.Size(128, 21);
            this.totalemovimento.TabIndex = 30;
            this.totalemovimento.TabStop = false;
            // 
            // lblImporti
            // 
            this.lblImporti.AutoSize = true;
            this.lblImporti.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblImporti.Location = new System.Drawing.Point(10, 260);
            this.lblImporti.Name = "lblImporti";
            this.lblImporti.Size = new System.Drawing.Size(52, 15);
            this.lblImporti.TabIndex = 151;
            this.lblImporti.Text = "Importi";
            // 
            // lblAliqPercIva
            // 
            this.lblAliqPercIva.AutoSize = true;
            this.lblAliqPercIva.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAliqPercIva.Location = new System.Drawing.Point(418, 242);
            this.lblAliqPercIva.Name = "lblAliqPercIva";
            this.lblAliqPercIva.Size = new System.Drawing.Size(19, 15);
            this.lblAliqPercIva.TabIndex = 149;
            this.lblAliqPercIva.Text = "%";
            // 
            // lblAliqPercCassa
            // 
            this.lblAliqPercCassa.AutoSize = true;
            this.lblAliqPercCassa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAliqPercCassa.Location = new System.Drawing.Point(222, 242);
            this.lblAliqPercCassa.Name = "lblAliqPercCassa";
            this.lblAliqPercCassa.Size = new System.Drawing.Size(19, 15);
            this.lblAliqPercCassa.TabIndex = 145;
            this.lblAliqPercCassa.Text = "%";
            // 
            // lblTotaleRiga
            // 
            this.lblTotaleRiga.AutoSize = true;
            this.lblTotaleRiga.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotaleRiga.Location = new System.Drawing.Point(743, 263);
            this.lblTotaleRiga.Name = "lblTotaleRiga";
            this.lblTotaleRiga.Size = new System.Drawing.Size(76, 15);
            this.lblTotaleRiga.TabIndex = 144;
            this.lblTotaleRiga.Text = "Totale riga";
            // 
            // totale
            // 
            this.totale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.totale.ForeColor = System.Drawing.Color.Black;
            this.totale.Location = new System.Drawing.Point(825, 260);
            this.totale.MaxLength = 255;
            this.totale.Name = "totale";
            this.totale.ReadOnly = true;
            this.totale.Size = new System.Drawing.Size(128, 21);
            this.totale.TabIndex = 22;
            // 
            // spesecapitoli
            // 
            this.spesecapitoli.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.spesecapitoli.Location = new System.Drawing.Point(600, 206);
            this.spesecapitoli.MaxLength = 9;
            this.spesecapitoli.Name = "spesecapitoli";
            this.spesecapitoli.Size = new System.Drawing.Size(122, 21);
            this.spesecapitoli.TabIndex = 20;
            this.spesecapitoli.DoubleClick += new System.EventHandler(this.spesecapitoli_DoubleClick);
            // 
            // ivacapitoli
            // 
            this.ivacapitoli.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ivacapitoli.Location = new System.Drawing.Point(455, 206);
            this.ivacapitoli.MaxLength = 9;
            this.ivacapitoli.Name = "ivacapitoli";
            this.ivacapitoli.Size = new System.Drawing.Size(122, 21);
            this.ivacapitoli.TabIndex = 18;
            this.ivacapitoli.DoubleClick += new System.EventHandler(this.ivacapitoli_DoubleClick);
            // 
            // percentualecapitoli
            // 
            this.percentualecapitoli.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.percentualecapitoli.Location = new System.Drawing.Point(261, 206);
            this.percentualecapitoli.MaxLength = 9;
            this.percentualecapitoli.Name = "percentualecapitoli";
            this.percentualecapitoli.Size = new System.Drawing.Size(122, 21);
            this.percentualecapitoli.TabIndex = 15;
            this.percentualecapitoli.DoubleClick += new System.EventHandler(this.percentualecapitoli_DoubleClick);
            // 
            // competenzacapitoli
            // 
            this.competenzacapitoli.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.competenzacapitoli.Location = new System.Drawing.Point(80, 206);
            this.competenzacapitoli.MaxLength = 9;
            this.competenzacapitoli.Name = "competenzacapitoli";
            this.competenzacapitoli.Size = new System.Drawing.Size(122, 21);
            this.competenzacapitoli.TabIndex = 12;
            this.competenzacapitoli.DoubleClick += new System.EventHandler(this.competenzacapitoli_DoubleClick);
            // 
            // lblCapitoli
            // 
            this.lblCapitoli.AutoSize = true;
            this.lblCapitoli.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCapitoli.Location = new System.Drawing.Point(10, 206);
            this.lblCapitoli.Name = "lblCapitoli";
            this.lblCapitoli.Size = new System.Drawing.Size(56, 15);
            this.lblCapitoli.TabIndex = 137;
            this.lblCapitoli.Text = "Capitoli";
            // 
            // lblSpese
            // 
            this.lblSpese.AutoSize = true;
            this.lblSpese.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSpese.Location = new System.Drawing.Point(638, 242);
            this.lblSpese.Name = "lblSpese";
            this.lblSpese.Size = new System.Drawing.Size(47, 15);
            this.lblSpese.TabIndex = 135;
            this.lblSpese.Text = "Spese";
            // 
            // lblIva
            // 
            this.lblIva.AutoSize = true;
            this.lblIva.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIva.Location = new System.Drawing.Point(500, 242);
            this.lblIva.Name = "lblIva";
            this.lblIva.Size = new System.Drawing.Size(27, 15);
            this.lblIva.TabIndex = 134;
            this.lblIva.Text = "IVA";
            // 
            // lblPercentuale
            // 
            this.lblPercentuale.AutoSize = true;
            this.lblPercentuale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPercentuale.Location = new System.Drawing.Point(282, 242);
            this.lblPercentuale.Name = "lblPercentuale";
            this.lblPercentuale.Size = new System.Drawing.Size(84, 15);
            this.lblPercentuale.TabIndex = 133;
            this.lblPercentuale.Text = "Percentuale";
            // 
            // lblCompetenza
            // 
            this.lblCompetenza.AutoSize = true;
            this.lblCompetenza.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCompetenza.Location = new System.Drawing.Point(100, 242);
            this.lblCompetenza.Name = "lblCompetenza";
            this.lblCompetenza.Size = new System.Drawing.Size(75, 15);
            this.lblCompetenza.TabIndex = 132;
            this.lblCompetenza.Text = "Imponibile";
            // 
            // spese
            // 
            this.spese.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.spese.ForeColor = System.Drawing.Color.Black;
            this.spese.Location = new System.Drawing.Point(600, 260);
            this.spese.MaxLength = 255;
            this.spese.Name = "spese";
            this.spese.Size = new System.Drawing.Size(122, 21);
            this.spese.TabIndex = 21;
            // 
            // iva
            // 
            this.iva.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.iva.ForeColor = System.Drawing.Color.Black;
            this.iva.Location = new System.Drawing.Point(455, 260);
            this.iva.MaxLength = 255;
            this.iva.Name = "iva";
            this.iva.Size = new System.Drawing.Size(122, 21);
            this.iva.TabIndex = 19;
            // 
            // percentualecassa
            // 
            this.percentualecassa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.percentualecassa.ForeColor = System.Drawing.Color.Black;
            this.percentualecassa.Location = new System.Drawing.Point(261, 260);
            this.percentualecassa.MaxLength = 255;
            this.percentualecassa.Name = "percentualecassa";
            this.percentualecassa.Size = new System.Drawing.Size(122, 21);
            this.percentualecassa.TabIndex = 16;
            // 
            // competenza
            // 
            this.competenza.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.competenza.ForeColor = System.Drawing.Color.Black;
            this.competenza.Location = new System.Drawing.Point(80, 260);
            this.competenza.MaxLength = 255;
            this.competenza.Name = "competenza";
            this.competenza.Size = new System.Drawing.Size(122, 21);
            this.competenza.TabIndex = 13;
            // 
            // lblSpeseMovim
            // 
            this.lblSpeseMovim.AutoSize = true;
            this.lblSpeseMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSpeseMovim.Location = new System.Drawing.Point(609, 545);
            this.lblSpeseMovim.Name = "lblSpeseMovim";
            this.lblSpeseMovim.Size = new System.Drawing.Size(47, 15);
            this.lblSpeseMovim.TabIndex = 125;
            this.lblSpeseMovim.Text = "Spese";
            // 
            // lblIvaMovim
            // 
            this.lblIvaMovim.AutoSize = true;
            this.lblIvaMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIvaMovim.Location = new System.Drawing.Point(487, 545);
            this.lblIvaMovim.Name = "lblIvaMovim";
            this.lblIvaMovim.Size = new System.Drawing.Size(27, 15);
            this.lblIvaMovim.TabIndex = 124;
            this.lblIvaMovim.Text = "IVA";
            // 
            // lblPercentMovim
            // 
            this.lblPercentMovim.AutoSize = true;
            this.lblPercentMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPercentMovim.Location = new System.Drawing.Point(324, 545);
            this.lblPercentMovim.Name = "lblPercentMovim";
            this.lblPercentMovim.Size = new System.Drawing.Size(84, 15);
            this.lblPercentMovim.TabIndex = 123;
            this.lblPercentMovim.Text = "Percentuale";
            // 
            // lblCompetenzaMovim
            // 
            this.lblCompetenzaMovim.AutoSize = true;
            this.lblCompetenzaMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCompetenzaMovim.Location = new System.Drawing.Point(178, 545);
            this.lblCompetenzaMovim.Name = "lblCompetenzaMovim";
            this.lblCompetenzaMovim.Size = new System.Drawing.Size(75, 15);
            this.lblCompetenzaMovim.TabIndex = 122;
            this.lblCompetenzaMovim.Text = "Imponibile";
            // 
            // spesemovimento
            // 
            this.spesemovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.spesemovimento.ForeColor = System.Drawing.Color.Black;
            this.spesemovimento.Location = new System.Drawing.Point(599, 563);
            this.spesemovimento.MaxLength = 255;
            this.spesemovimento.Name = "spesemovimento";
            this.spesemovimento.ReadOnly = true;
            this.spesemovimento.Size = new System.Drawing.Size(122, 21);
            this.spesemovimento.TabIndex = 29;
            this.spesemovimento.TabStop = false;
            // 
            // ivamovimento
            // 
            this.ivamovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ivamovimento.ForeColor = System.Drawing.Color.Black;
            this.ivamovimento.Location = new System.Drawing.Point(454, 563);
            this.ivamovimento.MaxLength = 255;
            this.ivamovimento.Name = "ivamovimento";
            this.ivamovimento.ReadOnly = true;
            this.ivamovimento.Size = new System.Drawing.Size(122, 21);
            this.ivamovimento.TabIndex = 28;
            this.ivamovimento.TabStop = false;
            // 
            // percentualemovimento
            // 
            this.percentualemovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.percentualemovimento.ForeColor = System.Drawing.Color.Black;
            this.percentualemovimento.Location = new System.Drawing.Point(306, 563);
            this.percentualemovimento.MaxLength = 255;
            this.percentualemovimento.Name = "percentualemovimento";
            this.percentualemovimento.ReadOnly = true;
            this.percentualemovimento.Size = new System.Drawing.Size(122, 21);
            this.percentualemovimento.TabIndex = 27;
            this.percentualemovimento.TabStop = false;
            // 
            // competenzamovimento
            // 
            this.competenzamovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.competenzamovimento.ForeColor = System.Drawing.Color.Black;
            this.competenzamovimento.Location = new System.Drawing.Point(164, 563);
            this.competenzamovimento.MaxLength = 255;
            this.competenzamovimento.Name = "competenzamovimento";
            this.competenzamovimento.ReadOnly = true;
            this.competenzamovimento.Size = new System.Drawing.Size(122, 21);
            this.competenzamovimento.TabIndex = 26;
            this.competenzamovimento.TabStop = false;
            // 
            // lblRiepilogoMovim
            // 
            this.lblRiepilogoMovim.AutoSize = true;
            this.lblRiepilogoMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRiepilogoMovim.Location = new System.Drawing.Point(12, 566);
            this.lblRiepilogoMovim.Name = "lblRiepilogoMovim";
            this.lblRiepilogoMovim.Size = new System.Drawing.Size(143, 15);
            this.lblRiepilogoMovim.TabIndex = 116;
            this.lblRiepilogoMovim.Text = "Riepilogo movimento";
            // 
            // DgvDett
            // 
            this.DgvDett.AllowUserToAddRows = false;
            this.DgvDett.AllowUserToDeleteRows = false;
            this.DgvDett.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DgvDett.Location = new System.Drawing.Point(10, 319);
            this.DgvDett.Name = "DgvDett";
            this.DgvDett.ReadOnly = true;
            this.DgvDett.Size = new System.Drawing.Size(955, 215);
            this.DgvDett.TabIndex = 115;
            this.DgvDett.DoubleClick += new System.EventHandler(this.DgvDett_DoubleClick);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(11, 169);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 15);
            this.label4.TabIndex = 114;
            this.label4.Text = "Causale";
            // 
            // causale
            // 
            this.causale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.causale.Location = new System.Drawing.Point(119, 169);
            this.causale.MaxLength = 255;
            this.causale.Name = "causale";
            this.causale.Size = new System.Drawing.Size(834, 21);
            this.causale.TabIndex = 11;
            // 
            // descfornitore
            // 
            this.descfornitore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.descfornitore.Location = new System.Drawing.Point(283, 132);
            this.descfornitore.MaxLength = 255;
            this.descfornitore.Name = "descfornitore";
            this.descfornitore.ReadOnly = true;
            this.descfornitore.Size = new System.Drawing.Size(670, 21);
            this.descfornitore.TabIndex = 9;
            this.descfornitore.TabStop = false;
            // 
            // lblFornitore
            // 
            this.lblFornitore.AutoSize = true;
            this.lblFornitore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFornitore.Location = new System.Drawing.Point(10, 135);
            this.lblFornitore.Name = "lblFornitore";
            this.lblFornitore.Size = new System.Drawing.Size(65, 15);
            this.lblFornitore.TabIndex = 111;
            this.lblFornitore.Text = "Fornitore";
            // 
            // codicericercafornitore
            // 
            this.codicericercafornitore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.codicericercafornitore.Location = new System.Drawing.Point(119, 132);
            this.codicericercafornitore.MaxLength = 255;
            this.codicericercafornitore.Name = "codicericercafornitore";
            this.codicericercafornitore.Size = new System.Drawing.Size(122, 21);
            this.codicericercafornitore.TabIndex = 8;
            this.codicericercafornitore.TextChanged += new System.EventHandler(this.codicericercafornitore_TextChanged);
            // 
            // lblCognome
            // 
            this.lblCognome.AutoSize = true;
            this.lblCognome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCognome.Location = new System.Drawing.Point(561, 99);
            this.lblCognome.Name = "lblCognome";
            this.lblCognome.Size = new System.Drawing.Size(65, 15);
            this.lblCognome.TabIndex = 109;
            this.lblCognome.Text = "Contratto";
            // 
            // contratto
            // 
            this.contratto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contratto.Location = new System.Drawing.Point(632, 96);
            this.contratto.MaxLength = 255;
            this.contratto.Name = "contratto";
            this.contratto.Size = new System.Drawing.Size(321, 21);
            this.contratto.TabIndex = 7;
            // 
            // numerodelibera
            // 
            this.numerodelibera.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numerodelibera.Location = new System.Drawing.Point(401, 97);
            this.numerodelibera.Mask = "9999";
            this.numerodelibera.Name = "numerodelibera";
            this.numerodelibera.Size = new System.Drawing.Size(39, 21);
            this.numerodelibera.TabIndex = 5;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(338, 100);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(58, 15);
            this.label8.TabIndex = 107;
            this.label8.Text = "Numero";
            // 
            // datadelibera
            // 
            this.datadelibera.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.datadelibera.Location = new System.Drawing.Point(479, 97);
            this.datadelibera.Mask = "00/00/0000";
            this.datadelibera.Name = "datadelibera";
            this.datadelibera.Size = new System.Drawing.Size(76, 21);
            this.datadelibera.TabIndex = 6;
            this.datadelibera.ValidatingType = typeof(System.DateTime);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(446, 100);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(27, 15);
            this.label7.TabIndex = 105;
            this.label7.Text = "del";
            // 
            // cboTipoDelibera
            // 
            this.cboTipoDelibera.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTipoDelibera.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboTipoDelibera.FormattingEnabled = true;
            this.cboTipoDelibera.Location = new System.Drawing.Point(119, 96);
            this.cboTipoDelibera.Name = "cboTipoDelibera";
            this.cboTipoDelibera.Size = new System.Drawing.Size(210, 23);
            this.cboTipoDelibera.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(9, 99);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(92, 15);
            this.label5.TabIndex = 103;
            this.label5.Text = "Tipo delibera";
            // 
            // cboTipoMovimento
            // 
            this.cboTipoMovimento.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTipoMovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboTipoMovimento.FormattingEnabled = true;
            this.cboTipoMovimento.Location = new System.Drawing.Point(393, 15);
            this.cboTipoMovimento.Name = "cboTipoMovimento";
            this.cboTipoMovimento.Size = new System.Drawing.Size(159, 23);
            this.cboTipoMovimento.TabIndex = 2;
            this.cboTipoMovimento.SelectionChangeCommitted += new System.EventHandler(this.cboTipoMovimento_SelectionChangeCommitted);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(278, 18);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(109, 15);
            this.label6.TabIndex = 100;
            this.label6.Text = "Tipo movimento";
            // 
            // dataemissione
            // 
            this.dataemissione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataemissione.Location = new System.Drawing.Point(671, 17);
            this.dataemissione.Mask = "00/00/0000";
            this.dataemissione.Name = "dataemissione";
            this.dataemissione.Size = new System.Drawing.Size(76, 21);
            this.dataemissione.TabIndex = 3;
            this.dataemissione.ValidatingType = typeof(System.DateTime);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(558, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(107, 15);
            this.label2.TabIndex = 99;
            this.label2.Text = "Data emissione";
            // 
            // esercizio
            // 
            this.esercizio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.esercizio.Location = new System.Drawing.Point(82, 15);
            this.esercizio.Mask = "9999";
            this.esercizio.Name = "esercizio";
            this.esercizio.Size = new System.Drawing.Size(39, 21);
            this.esercizio.TabIndex = 1;
            this.esercizio.TabStop = false;
            this.esercizio.TextChanged += new System.EventHandler(this.esercizio_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(9, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 15);
            this.label1.TabIndex = 98;
            this.label1.Text = "Esercizio";
            // 
            // btnLoadFornitori
            // 
            this.btnLoadFornitori.BackgroundImage = global::GarviZo.Properties.Resources.Reload;
            this.btnLoadFornitori.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnLoadFornitori.Location = new System.Drawing.Point(247, 127);
            this.btnLoadFornitori.Name = "btnLoadFornitori";
            this.btnLoadFornitori.Size = new System.Drawing.Size(27, 32);
            this.btnLoadFornitori.TabIndex = 160;
            this.btnLoadFornitori.TabStop = false;
            this.btnLoadFornitori.UseVisualStyleBackColor = true;
            this.btnLoadFornitori.Click += new System.EventHandler(this.btnLoadFornitori_Click);
            // 
            // toolStripDett
            // 
            this.toolStripDett.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.toolStripDett.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.toolStripDett.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripDett.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.savetoolStripDett,
            this.newtoolStripDett,
            this.deletetoolStripDett,
            this.annullatoolStripDett});
            this.toolStripDett.Location = new System.Drawing.Point(817, 291);
            this.toolStripDett.Name = "toolStripDett";
            this.toolStripDett.Size = new System.Drawing.Size(135, 25);
            this.toolStripDett.TabIndex = 248;
            this.toolStripDett.Text = "toolStrip1";
            // 
            // savetoolStripDett
            // 
            this.savetoolStripDett.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.savetoolStripDett.Image = global::GarviZo.Properties.Resources.imageButton;
            this.savetoolStripDett.ImageTransparentColor = System.Drawing.Color.Black;
            this.savetoolStripDett.Name = "savetoolStripDett";
            this.savetoolStripDett.Size = new System.Drawing.Size(23, 22);
            this.savetoolStripDett.Text = "Save";
            this.savetoolStripDett.ToolTipText = "Salva (F5)";
            this.savetoolStripDett.Click += new System.EventHandler(this.savetoolStripDett_Click);
            // 
            // newtoolStripDett
            // 
            this.newtoolStripDett.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newtoolStripDett.Image = global::GarviZo.Properties.Resources.imageButton;
            this.newtoolStripDett.ImageTransparentColor = System.Drawing.Color.Black;
            this.newtoolStripDett.Name = "newtoolStripDett";
            this.newtoolStripDett.Size = new System.Drawing.Size(23, 22);
            this.newtoolStripDett.ToolTipText = "Nuovo (F2)";
            this.newtoolStripDett.Click += new System.EventHandler(this.newtoolStripDett_Click);
            // 
            // deletetoolStripDett
            // 
            this.deletetoolStripDett.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deletetoolStripDett.Image = global::GarviZo.Properties.Resources.delete;
            this.deletetoolStripDett.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deletetoolStripDett.Name = "deletetoolStripDett";
            this.deletetoolStripDett.Size = new System.Drawing.Size(23, 22);
            this.deletetoolStripDett.ToolTipText = "Elimina";
            this.deletetoolStripDett.Click += new System.EventHandler(this.deletetoolStripDett_Click);
            // 
            // annullatoolStripDett
            // 
            this.annullatoolStripDett.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.annullatoolStripDett.Image = global::GarviZo.Properties.Resources.bClose1;
            this.annullatoolStripDett.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.annullatoolStripDett.Name = "annullatoolStripDett";
            this.annullatoolStripDett.Size = new System.Drawing.Size(23, 22);
            this.annullatoolStripDett.Text = "toolStripButton1";
            this.annullatoolStripDett.ToolTipText = "Annulla";
            this.annullatoolStripDett.Click += new System.EventHandler(this.annullatoolStripDett_Click);
            // 
            // FrmStornoAccertamentiImpegniOrdinari
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(984, 671);
            this.Controls.Add(this.tabControl1);
            this.KeyPreview = true;
            this.Name = "FrmStornoAccertamentiImpegniOrdinari";
            this.Text = "Storno Accertamenti/Impegni ORDINARI";
            this.Load += new System.EventHandler(this.FrmStornoAccertamentiImpegniOrdinari_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmStornoAccertamentiImpegniOrdinari_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.groupBoxRifAccImp.ResumeLayout(false);
            this.groupBoxRifAccImp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvDett)).EndInit();
            this.toolStripDett.ResumeLayout(false);
            this.toolStripDett.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label lblTotaleMovim;
        private TextEditCurrency totalemovimento;
        private System.Windows.Forms.Label lblImporti;
        private System.Windows.Forms.Label lblAliqPercIva;
        private System.Windows.Forms.Label lblAliqPercCassa;
        private System.Windows.Forms.Label lblTotaleRiga;
        private TextEditCurrency totale;
        private System.Windows.Forms.TextBox spesecapitoli;
        private System.Windows.Forms.TextBox ivacapitoli;
        private System.Windows.Forms.TextBox percentualecapitoli;
        private System.Windows.Forms.TextBox competenzacapitoli;
        private System.Windows.Forms.Label lblCapitoli;
        private System.Windows.Forms.Label lblSpese;
        private System.Windows.Forms.Label lblIva;
        private System.Windows.Forms.Label lblPercentuale;
        private System.Windows.Forms.Label lblCompetenza;
        private TextEditCurrency spese;
        private TextEditCurrency iva;
        private TextEditCurrency percentualecassa;
        private TextEditCurrency competenza;
        private System.Windows.Forms.Label lblSpeseMovim;
        private System.Windows.Forms.Label lblIvaMovim;
        private System.Windows.Forms.Label lblPercentMovim;
        private System.Windows.Forms.Label lblCompetenzaMovim;
        private TextEditCurrency spesemovimento;
        private TextEditCurrency ivamovimento;
        private TextEditCurrency percentualemovimento;
        private TextEditCurrency competenzamovimento;
        private System.Windows.Forms.Label lblRiepilogoMovim;
        private System.Windows.Forms.DataGridView DgvDett;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox causale;
        private System.Windows.Forms.TextBox descfornitore;
        private System.Windows.Forms.Label lblFornitore;
        private System.Windows.Forms.TextBox codicericercafornitore;
        private System.Windows.Forms.Label lblCognome;
        private System.Windows.Forms.TextBox contratto;
        private System.Windows.Forms.MaskedTextBox numerodelibera;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.MaskedTextBox datadelibera;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cboTipoDelibera;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cboTipoMovimento;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.MaskedTextBox dataemissione;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.MaskedTextBox esercizio;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox aliquotapercentualeiva;
        private System.Windows.Forms.TextBox aliquotapercentualecassa;
        private System.Windows.Forms.Label lblDettAzione;
        private System.Windows.Forms.TextBox DescSpeseCapitoli;
        private System.Windows.Forms.TextBox DescIvaCapitoli;
        private System.Windows.Forms.TextBox DescPercentualeCapitoli;
        private System.Windows.Forms.TextBox DescCompetenzaCapitoli;
        private System.Windows.Forms.Button btnLoadFornitori;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.MaskedTextBox numero;
        private System.Windows.Forms.Label lblNumero;
        private System.Windows.Forms.GroupBox groupBoxRifAccImp;
        private System.Windows.Forms.TextBox TipoMovimAccImp;
        private System.Windows.Forms.MaskedTextBox numeroAccImp;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.MaskedTextBox dataemissAccImp;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.MaskedTextBox esercizioAccImp;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.MaskedTextBox dataemissRR;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.ToolStrip toolStripDett;
        private System.Windows.Forms.ToolStripButton savetoolStripDett;
        private System.Windows.Forms.ToolStripButton newtoolStripDett;
        private System.Windows.Forms.ToolStripButton deletetoolStripDett;
        private System.Windows.Forms.ToolStripButton annullatoolStripDett;
    }
}
