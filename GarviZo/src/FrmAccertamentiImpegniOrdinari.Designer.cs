using System.Windows.Forms;
namespace GarviZo {
    partial class FrmAccertamentiImpegniOrdinari {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Liberare tutte le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione componenti

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAccertamentiImpegniOrdinari));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.numero = new System.Windows.Forms.MaskedTextBox();
            this.lblNumero = new System.Windows.Forms.Label();
            this.btnLoadFornitori = new System.Windows.Forms.Button();
            this.DescSpeseCapitoli = new System.Windows.Forms.TextBox();
            this.DescIvaCapitoli = new System.Windows.Forms.TextBox();
            this.DescPercentualeCapitoli = new System.Windows.Forms.TextBox();
            this.DescCompetenzaCapitoli = new System.Windows.Forms.TextBox();
            this.lblDettAzione = new System.Windows.Forms.Label();
            this.toolStripDett = new System.Windows.Forms.ToolStrip();
            this.savetoolStripDett = new System.Windows.Forms.ToolStripButton();
            this.newtoolStripDett = new System.Windows.Forms.ToolStripButton();
            this.deletetoolStripDett = new System.Windows.Forms.ToolStripButton();
            this.annullatoolStripDett = new System.Windows.Forms.ToolStripButton();
            this.aliquotapercentualeiva = new System.Windows.Forms.TextBox();
            this.aliquotapercentualecassa = new System.Windows.Forms.TextBox();
            this.lblTotaleMovim = new System.Windows.Forms.Label();
            this.totalemovimento = new GarviZo.TextEditCurrency();
            this.lblImporti = new System.Windows.Forms.Label();
            this.lblAliqPercIva = new System.Windows.Forms.Label();
            this.lblAliqPercCassa = new System.Windows.Forms.Label();
            this.lblTotaleRiga = new System.Windows.Forms.Label();
            this.totale = new GarviZo.TextEditCurrency();
            this.spesecapitoli = new System.Windows.Forms.TextBox();
            this.ivacapitoli = new System.Windows.Forms.TextBox();
            this.percentualecapitoli = new System.Windows.Forms.TextBox();
            this.competenzacapitoli = new System.Windows.Forms.TextBox();
            this.lblCapitoli = new System.Windows.Forms.Label();
            this.lblSpese = new System.Windows.Forms.Label();
            this.lblIva = new System.Windows.Forms.Label();
            this.lblPercentuale = new System.Windows.Forms.Label();
            this.lblCompetenza = new System.Windows.Forms.Label();
            this.spese = new GarviZo.TextEditCurrency();
            this.iva = new GarviZo.TextEditCurrency();
            this.percentualecassa = new GarviZo.TextEditCurrency();
            this.competenza = new GarviZo.TextEditCurrency();
            this.lblSpeseMovim = new System.Windows.Forms.Label();
            this.lblIvaMovim = new System.Windows.Forms.Label();
            this.lblPercentMovim = new System.Windows.Forms.Label();
            this.lblCompetenzaMovim = new System.Windows.Forms.Label();
            this.spesemovimento = new GarviZo.TextEditCurrency();
            this.ivamovimento = new GarviZo.TextEditCurrency();
            this.percentualemovimento = new GarviZo.TextEditCurrency();
            this.competenzamovimento = new GarviZo.TextEditCurrency();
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
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.toolStripDett.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvDett)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Location = new System.Drawing.Point(-1, 3);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(980, 597);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.tabPage1.Controls.Add(this.numero);
            this.tabPage1.Controls.Add(this.lblNumero);
            this.tabPage1.Controls.Add(this.btnLoadFornitori);
            this.tabPage1.Controls.Add(this.DescSpeseCapitoli);
            this.tabPage1.Controls.Add(this.DescIvaCapitoli);
            this.tabPage1.Controls.Add(this.DescPercentualeCapitoli);
            this.tabPage1.Controls.Add(this.DescCompetenzaCapitoli);
            this.tabPage1.Controls.Add(this.lblDettAzione);
            this.tabPage1.Controls.Add(this.toolStripDett);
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
            this.tabPage1.Size = new System.Drawing.Size(972, 571);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Movimento";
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
            // btnLoadFornitori
            // 
            this.btnLoadFornitori.BackgroundImage = global::GarviZo.Properties.Resources.Reload;
            this.btnLoadFornitori.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnLoadFornitori.Location = new System.Drawing.Point(244, 80);
            this.btnLoadFornitori.Name = "btnLoadFornitori";
            this.btnLoadFornitori.Size = new System.Drawing.Size(27, 32);
            this.btnLoadFornitori.TabIndex = 160;
            this.btnLoadFornitori.TabStop = false;
            this.btnLoadFornitori.UseVisualStyleBackColor = true;
            this.btnLoadFornitori.Click += new System.EventHandler(this.btnLoadFornitori_Click);
            // 
            // DescSpeseCapitoli
            // 
            this.DescSpeseCapitoli.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DescSpeseCapitoli.Location = new System.Drawing.Point(597, 177);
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
            this.DescIvaCapitoli.Location = new System.Drawing.Point(452, 177);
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
            this.DescPercentualeCapitoli.Location = new System.Drawing.Point(258, 177);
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
            this.DescCompetenzaCapitoli.Location = new System.Drawing.Point(77, 177);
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
            this.lblDettAzione.Location = new System.Drawing.Point(713, 242);
            this.lblDettAzione.Name = "lblDettAzione";
            this.lblDettAzione.Size = new System.Drawing.Size(80, 15);
            this.lblDettAzione.TabIndex = 155;
            this.lblDettAzione.Text = "Dett azione";
            this.lblDettAzione.Visible = false;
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
            this.toolStripDett.Location = new System.Drawing.Point(819, 237);
            this.toolStripDett.Name = "toolStripDett";
            this.toolStripDett.Size = new System.Drawing.Size(104, 25);
            this.toolStripDett.TabIndex = 154;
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
            // aliquotapercentualeiva
            // 
            this.aliquotapercentualeiva.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.aliquotapercentualeiva.Location = new System.Drawing.Point(404, 213);
            this.aliquotapercentualeiva.MaxLength = 5;
            this.aliquotapercentualeiva.Name = "aliquotapercentualeiva";
            this.aliquotapercentualeiva.Size = new System.Drawing.Size(42, 21);
            this.aliquotapercentualeiva.TabIndex = 16;
            // 
            // aliquotapercentualecassa
            // 
            this.aliquotapercentualecassa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.aliquotapercentualecassa.Location = new System.Drawing.Point(210, 213);
            this.aliquotapercentualecassa.MaxLength = 5;
            this.aliquotapercentualecassa.Name = "aliquotapercentualecassa";
            this.aliquotapercentualecassa.Size = new System.Drawing.Size(42, 21);
            this.aliquotapercentualecassa.TabIndex = 13;
            // 
            // lblTotaleMovim
            // 
            this.lblTotaleMovim.AutoSize = true;
            this.lblTotaleMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotaleMovim.Location = new System.Drawing.Point(850, 493);
            this.lblTotaleMovim.Name = "lblTotaleMovim";
            this.lblTotaleMovim.Size = new System.Drawing.Size(47, 15);
            this.lblTotaleMovim.TabIndex = 153;
            this.lblTotaleMovim.Text = "Totale";
            // 
            // totalemovimento
            // 
            this.totalemovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.totalemovimento.ForeColor = System.Drawing.Color.Black;
            this.totalemovimento.Location = new System.Drawing.Point(822, 511);
            this.totalemovimento.MaxLength = 255;
            this.totalemovimento.Name = "totalemovimento";
            this.totalemovimento.ReadOnly = true;
            this.totalemovimento.Size = new System.Drawing.Size(129, 21);
            this.totalemovimento.TabIndex = 30;
            this.totalemovimento.TabStop = false;
            // 
            // lblImporti
            // 
            this.lblImporti.AutoSize = true;
            this.lblImporti.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblImporti.Location = new System.Drawing.Point(7, 213);
            this.lblImporti.Name = "lblImporti";
            this.lblImporti.Size = new System.Drawing.Size(52, 15);
            this.lblImporti.TabIndex = 151;
            this.lblImporti.Text = "Importi";
            // 
            // lblAliqPercIva
            // 
            this.lblAliqPercIva.AutoSize = true;
            this.lblAliqPercIva.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAliqPercIva.Location = new System.Drawing.Point(415, 195);
            this.lblAliqPercIva.Name = "lblAliqPercIva";
            this.lblAliqPercIva.Size = new System.Drawing.Size(19, 15);
            this.lblAliqPercIva.TabIndex = 149;
            this.lblAliqPercIva.Text = "%";
            // 
            // lblAliqPercCassa
            // 
            this.lblAliqPercCassa.AutoSize = true;
            this.lblAliqPercCassa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAliqPercCassa.Location = new System.Drawing.Point(219, 195);
            this.lblAliqPercCassa.Name = "lblAliqPercCassa";
            this.lblAliqPercCassa.Size = new System.Drawing.Size(19, 15);
            this.lblAliqPercCassa.TabIndex = 145;
            this.lblAliqPercCassa.Text = "%";
            // 
            // lblTotaleRiga
            // 
            this.lblTotaleRiga.AutoSize = true;
            this.lblTotaleRiga.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotaleRiga.Location = new System.Drawing.Point(740, 216);
            this.lblTotaleRiga.Name = "lblTotaleRiga";
            this.lblTotaleRiga.Size = new System.Drawing.Size(76, 15);
            this.lblTotaleRiga.TabIndex = 144;
            this.lblTotaleRiga.Text = "Totale riga";
            // 
            // totale
            // 
            this.totale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.totale.ForeColor = System.Drawing.Color.Black;
            this.totale.Location = new System.Drawing.Point(822, 213);
            this.totale.MaxLength = 255;
            this.totale.Name = "totale";
            this.totale.ReadOnly = true;
            this.totale.Size = new System.Drawing.Size(129, 21);
            this.totale.TabIndex = 21;
            // 
            // spesecapitoli
            // 
            this.spesecapitoli.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.spesecapitoli.Location = new System.Drawing.Point(597, 159);
            this.spesecapitoli.MaxLength = 9;
            this.spesecapitoli.Name = "spesecapitoli";
            this.spesecapitoli.Size = new System.Drawing.Size(122, 21);
            this.spesecapitoli.TabIndex = 19;
            this.spesecapitoli.DoubleClick += new System.EventHandler(this.spesecapitoli_DoubleClick);
            // 
            // ivacapitoli
            // 
            this.ivacapitoli.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ivacapitoli.Location = new System.Drawing.Point(452, 159);
            this.ivacapitoli.MaxLength = 9;
            this.ivacapitoli.Name = "ivacapitoli";
            this.ivacapitoli.Size = new System.Drawing.Size(122, 21);
            this.ivacapitoli.TabIndex = 17;
            this.ivacapitoli.DoubleClick += new System.EventHandler(this.ivacapitoli_DoubleClick);
            // 
            // percentualecapitoli
            // 
            this.percentualecapitoli.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.percentualecapitoli.Location = new System.Drawing.Point(258, 159);
            this.percentualecapitoli.MaxLength = 9;
            this.percentualecapitoli.Name = "percentualecapitoli";
            this.percentualecapitoli.Size = new System.Drawing.Size(122, 21);
            this.percentualecapitoli.TabIndex = 14;
            this.percentualecapitoli.DoubleClick += new System.EventHandler(this.percentualecapitoli_DoubleClick);
            // 
            // competenzacapitoli
            // 
            this.competenzacapitoli.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.competenzacapitoli.Location = new System.Drawing.Point(77, 159);
            this.competenzacapitoli.MaxLength = 9;
            this.competenzacapitoli.Name = "competenzacapitoli";
            this.competenzacapitoli.Size = new System.Drawing.Size(122, 21);
            this.competenzacapitoli.TabIndex = 11;
            this.competenzacapitoli.DoubleClick += new System.EventHandler(this.competenzacapitoli_DoubleClick);
            // 
            // lblCapitoli
            // 
            this.lblCapitoli.AutoSize = true;
            this.lblCapitoli.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCapitoli.Location = new System.Drawing.Point(7, 159);
            this.lblCapitoli.Name = "lblCapitoli";
            this.lblCapitoli.Size = new System.Drawing.Size(56, 15);
            this.lblCapitoli.TabIndex = 137;
            this.lblCapitoli.Text = "Capitoli";
            // 
            // lblSpese
            // 
            this.lblSpese.AutoSize = true;
            this.lblSpese.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSpese.Location = new System.Drawing.Point(634, 195);
            this.lblSpese.Name = "lblSpese";
            this.lblSpese.Size = new System.Drawing.Size(47, 15);
            this.lblSpese.TabIndex = 135;
            this.lblSpese.Text = "Spese";
            // 
            // lblIva
            // 
            this.lblIva.AutoSize = true;
            this.lblIva.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIva.Location = new System.Drawing.Point(496, 195);
            this.lblIva.Name = "lblIva";
            this.lblIva.Size = new System.Drawing.Size(27, 15);
            this.lblIva.TabIndex = 134;
            this.lblIva.Text = "IVA";
            // 
            // lblPercentuale
            // 
            this.lblPercentuale.AutoSize = true;
            this.lblPercentuale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPercentuale.Location = new System.Drawing.Point(278, 195);
            this.lblPercentuale.Name = "lblPercentuale";
            this.lblPercentuale.Size = new System.Drawing.Size(84, 15);
            this.lblPercentuale.TabIndex = 133;
            this.lblPercentuale.Text = "Percentuale";
            // 
            // lblCompetenza
            // 
            this.lblCompetenza.AutoSize = true;
            this.lblCompetenza.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCompetenza.Location = new System.Drawing.Point(96, 195);
            this.lblCompetenza.Name = "lblCompetenza";
            this.lblCompetenza.Size = new System.Drawing.Size(75, 15);
            this.lblCompetenza.TabIndex = 132;
            this.lblCompetenza.Text = "Imponibile";
            // 
            // spese
            // 
            this.spese.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.spese.ForeColor = System.Drawing.Color.Black;
            this.spese.Location = new System.Drawing.Point(597, 213);
            this.spese.MaxLength = 255;
            this.spese.Name = "spese";
            this.spese.Size = new System.Drawing.Size(122, 21);
            this.spese.TabIndex = 20;
            // 
            // iva
            // 
            this.iva.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.iva.ForeColor = System.Drawing.Color.Black;
            this.iva.Location = new System.Drawing.Point(452, 213);
            this.iva.MaxLength = 255;
            this.iva.Name = "iva";
            this.iva.Size = new System.Drawing.Size(122, 21);
            this.iva.TabIndex = 18;
            // 
            // percentualecassa
            // 
            this.percentualecassa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.percentualecassa.ForeColor = System.Drawing.Color.Black;
            this.percentualecassa.Location = new System.Drawing.Point(258, 213);
            this.percentualecassa.MaxLength = 255;
            this.percentualecassa.Name = "percentualecassa";
            this.percentualecassa.Size = new System.Drawing.Size(122, 21);
            this.percentualecassa.TabIndex = 15;
            // 
            // competenza
            // 
            this.competenza.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.competenza.ForeColor = System.Drawing.Color.Black;
            this.competenza.Location = new System.Drawing.Point(77, 213);
            this.competenza.MaxLength = 255;
            this.competenza.Name = "competenza";
            this.competenza.Size = new System.Drawing.Size(122, 21);
            this.competenza.TabIndex = 12;
            // 
            // lblSpeseMovim
            // 
            this.lblSpeseMovim.AutoSize = true;
            this.lblSpeseMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSpeseMovim.Location = new System.Drawing.Point(607, 493);
            this.lblSpeseMovim.Name = "lblSpeseMovim";
            this.lblSpeseMovim.Size = new System.Drawing.Size(47, 15);
            this.lblSpeseMovim.TabIndex = 125;
            this.lblSpeseMovim.Text = "Spese";
            // 
            // lblIvaMovim
            // 
            this.lblIvaMovim.AutoSize = true;
            this.lblIvaMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIvaMovim.Location = new System.Drawing.Point(485, 493);
            this.lblIvaMovim.Name = "lblIvaMovim";
            this.lblIvaMovim.Size = new System.Drawing.Size(27, 15);
            this.lblIvaMovim.TabIndex = 124;
            this.lblIvaMovim.Text = "IVA";
            // 
            // lblPercentMovim
            // 
            this.lblPercentMovim.AutoSize = true;
            this.lblPercentMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPercentMovim.Location = new System.Drawing.Point(322, 493);
            this.lblPercentMovim.Name = "lblPercentMovim";
            this.lblPercentMovim.Size = new System.Drawing.Size(84, 15);
            this.lblPercentMovim.TabIndex = 123;
            this.lblPercentMovim.Text = "Percentuale";
            // 
            // lblCompetenzaMovim
            // 
            this.lblCompetenzaMovim.AutoSize = true;
            this.lblCompetenzaMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCompetenzaMovim.Location = new System.Drawing.Point(176, 493);
            this.lblCompetenzaMovim.Name = "lblCompetenzaMovim";
            this.lblCompetenzaMovim.Size = new System.Drawing.Size(75, 15);
            this.lblCompetenzaMovim.TabIndex = 122;
            this.lblCompetenzaMovim.Text = "Imponibile";
            // 
            // spesemovimento
            // 
            this.spesemovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.spesemovimento.ForeColor = System.Drawing.Color.Black;
            this.spesemovimento.Location = new System.Drawing.Point(597, 511);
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
            this.ivamovimento.Location = new System.Drawing.Point(452, 511);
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
            this.percentualemovimento.Location = new System.Drawing.Point(304, 511);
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
            this.competenzamovimento.Location = new System.Drawing.Point(162, 511);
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
            this.lblRiepilogoMovim.Location = new System.Drawing.Point(10, 514);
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
            this.DgvDett.Location = new System.Drawing.Point(10, 266);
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
            this.label4.Location = new System.Drawing.Point(8, 122);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 15);
            this.label4.TabIndex = 114;
            this.label4.Text = "Causale";
            // 
            // causale
            // 
            this.causale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.causale.Location = new System.Drawing.Point(116, 122);
            this.causale.MaxLength = 255;
            this.causale.Name = "causale";
            this.causale.Size = new System.Drawing.Size(835, 21);
            this.causale.TabIndex = 10;
            // 
            // descfornitore
            // 
            this.descfornitore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.descfornitore.Location = new System.Drawing.Point(280, 85);
            this.descfornitore.MaxLength = 255;
            this.descfornitore.Name = "descfornitore";
            this.descfornitore.ReadOnly = true;
            this.descfornitore.Size = new System.Drawing.Size(671, 21);
            this.descfornitore.TabIndex = 9;
            // 
            // lblFornitore
            // 
            this.lblFornitore.AutoSize = true;
            this.lblFornitore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFornitore.Location = new System.Drawing.Point(7, 88);
            this.lblFornitore.Name = "lblFornitore";
            this.lblFornitore.Size = new System.Drawing.Size(65, 15);
            this.lblFornitore.TabIndex = 111;
            this.lblFornitore.Text = "Fornitore";
            // 
            // codicericercafornitore
            // 
            this.codicericercafornitore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.codicericercafornitore.Location = new System.Drawing.Point(116, 85);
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
            this.lblCognome.Location = new System.Drawing.Point(558, 52);
            this.lblCognome.Name = "lblCognome";
            this.lblCognome.Size = new System.Drawing.Size(65, 15);
            this.lblCognome.TabIndex = 109;
            this.lblCognome.Text = "Contratto";
            // 
            // contratto
            // 
            this.contratto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contratto.Location = new System.Drawing.Point(629, 49);
            this.contratto.MaxLength = 255;
            this.contratto.Name = "contratto";
            this.contratto.Size = new System.Drawing.Size(322, 21);
            this.contratto.TabIndex = 7;
            // 
            // numerodelibera
            // 
            this.numerodelibera.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numerodelibera.Location = new System.Drawing.Point(398, 50);
            this.numerodelibera.Mask = "9999";
            this.numerodelibera.Name = "numerodelibera";
            this.numerodelibera.Size = new System.Drawing.Size(39, 21);
            this.numerodelibera.TabIndex = 5;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(335, 53);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(58, 15);
            this.label8.TabIndex = 107;
            this.label8.Text = "Numero";
            // 
            // datadelibera
            // 
            this.datadelibera.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.datadelibera.Location = new System.Drawing.Point(476, 50);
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
            this.label7.Location = new System.Drawing.Point(443, 53);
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
            this.cboTipoDelibera.Location = new System.Drawing.Point(116, 49);
            this.cboTipoDelibera.Name = "cboTipoDelibera";
            this.cboTipoDelibera.Size = new System.Drawing.Size(210, 23);
            this.cboTipoDelibera.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(6, 52);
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
            this.cboTipoMovimento.Size = new System.Drawing.Size(207, 23);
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
            this.dataemissione.Location = new System.Drawing.Point(739, 17);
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
            this.label2.Location = new System.Drawing.Point(626, 18);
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
            this.esercizio.ReadOnly = true;
            this.esercizio.Size = new System.Drawing.Size(39, 21);
            this.esercizio.TabIndex = 1;
            this.esercizio.TabStop = false;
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
            // FrmAccertamentiImpegniOrdinari
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(984, 612);
            this.Controls.Add(this.tabControl1);
            this.KeyPreview = true;
            this.Name = "FrmAccertamentiImpegniOrdinari";
            this.Text = "Accertamenti/Impegni ORDINARI";
            this.Load += new System.EventHandler(this.FrmAccertamentiImpegniOrdinari_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmAccertamentiImpegniOrdinari_KeyDown);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.toolStripDett.ResumeLayout(false);
            this.toolStripDett.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvDett)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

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
        private System.Windows.Forms.ToolStrip toolStripDett;
        private System.Windows.Forms.ToolStripButton savetoolStripDett;
        private System.Windows.Forms.ToolStripButton newtoolStripDett;
        private System.Windows.Forms.ToolStripButton deletetoolStripDett;
        private System.Windows.Forms.ToolStripButton annullatoolStripDett;
        private System.Windows.Forms.Label lblDettAzione;        
        private TextBox DescSpeseCapitoli;
        private TextBox DescIvaCapitoli;
        private TextBox DescPercentualeCapitoli;
        private TextBox DescCompetenzaCapitoli;
        private Button btnLoadFornitori;
        private ToolTip toolTip1;
        private MaskedTextBox numero;
        private Label lblNumero;
    }
}
