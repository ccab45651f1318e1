namespace GarviZo
{
    partial class FrmInterrogazioniFornCorrisp
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TreeView treeViewPconti;
        private System.Windows.Forms.Panel pnlRicerca;
        private System.Windows.Forms.ComboBox cboCategoriaForn;
        private System.Windows.Forms.Label lblCategoriaForn;
        private System.Windows.Forms.Button btnLoadFornitori;
        private System.Windows.Forms.Label lblFornitoreRicerca;
        private System.Windows.Forms.TextBox CodRicFornRicerca;
        private System.Windows.Forms.TextBox DescFornitoreRicerca;
        private System.Windows.Forms.Button btnElabora;
        private System.Windows.Forms.Panel pnlDettaglio;
        private System.Windows.Forms.Label lblDettaglioMovim;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox TipoMovim;
        private System.Windows.Forms.MaskedTextBox numero;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.MaskedTextBox EsercizioContabile;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.MaskedTextBox dataemiss;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.MaskedTextBox dataemissRR;
        private System.Windows.Forms.Label lblDataEmissRR;
        private System.Windows.Forms.Label lblCognome;
        private System.Windows.Forms.TextBox contratto;
        private System.Windows.Forms.TextBox descfornitore;
        private System.Windows.Forms.Label lblFornitore;
        private System.Windows.Forms.TextBox codicericercafornitore;
        private System.Windows.Forms.Label lblSpeseMovim;
        private System.Windows.Forms.Label lblIvaMovim;
        private System.Windows.Forms.Label lblPercentMovim;
        private System.Windows.Forms.Label lblCompetenzaMovim;
        private TextEditCurrency spesemovimento;
        private TextEditCurrency ivamovimento;
        private TextEditCurrency percentualemovimento;
        private TextEditCurrency competenzamovimento;
        private System.Windows.Forms.Label lblRiepilogoMovim;
        private System.Windows.Forms.Label lblTotaleMovim;
        private TextEditCurrency totalemovimento;
        private System.Windows.Forms.DataGridView DgvDett;
        private System.Windows.Forms.MaskedTextBox numerodelibera;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.MaskedTextBox datadelibera;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox cboTipoDelibera;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Panel pnlColorTipoMov;
        private System.Windows.Forms.Button btnStampa;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.MaskedTextBox EsercizContabRicerca;
        private System.Windows.Forms.Label label12;
        private TextEditCurrency TotRimanenzaMovim;
        private TextEditCurrency SpeseRimanenzaMovim;
        private TextEditCurrency IvaRimanenzaMovim;
        private TextEditCurrency PercRimanenzaMovim;
        private TextEditCurrency CompRimanenzaMovim;
        private System.Windows.Forms.Label lblRimanenzeMovim;
        private System.Windows.Forms.Panel pnlRiepilogoFornitore;
        private TextEditCurrency TotRimImpMan;
        private TextEditCurrency TotMan;
        private TextEditCurrency TotImp;
        private TextEditCurrency SpeseRimImpMan;
        private TextEditCurrency SpeseMan;
        private TextEditCurrency SpeseImp;
        private TextEditCurrency PercRimImpMan;
        private TextEditCurrency PercMan;
        private TextEditCurrency PercImp;
        private TextEditCurrency IvaRimImpMan;
        private TextEditCurrency IvaMan;
        private TextEditCurrency IvaImp;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private TextEditCurrency CompRevRiten;
        private TextEditCurrency CompAccRiten;
        private TextEditCurrency CompRimImpMan;
        private TextEditCurrency CompMan;
        private System.Windows.Forms.Label label2;
        private TextEditCurrency CompRimRiten;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label13;
        private TextEditCurrency CompImp;
        private TextEditCurrency CompRimAccRev;
        private TextEditCurrency CompRev;
        private TextEditCurrency CompAcc;
        private System.Windows.Forms.Label lblRiepilogoFornitore;
        private System.Windows.Forms.Label lblNettoMovim;
        private System.Windows.Forms.Label lblRitenutaMovim;
        private TextEditCurrency NettoMovimento;
        private TextEditCurrency RitenutaMovimento;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlColorTipoMov = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.lblDettaglioMovim = new System.Windows.Forms.Label();
            this.pnlDettaglio = new System.Windows.Forms.Panel();
            this.TotRimanenzaMovim = new GarviZo.TextEditCurrency();
            this.SpeseRimanenzaMovim = new GarviZo.TextEditCurrency();
            this.IvaRimanenzaMovim = new GarviZo.TextEditCurrency();
            this.PercRimanenzaMovim = new GarviZo.TextEditCurrency();
            this.CompRimanenzaMovim = new GarviZo.TextEditCurrency();
            this.lblRimanenzeMovim = new System.Windows.Forms.Label();
            this.btnStampa = new System.Windows.Forms.Button();
            this.cboTipoDelibera = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.numerodelibera = new System.Windows.Forms.MaskedTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.datadelibera = new System.Windows.Forms.MaskedTextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.DgvDett = new System.Windows.Forms.DataGridView();
            this.lblTotaleMovim = new System.Windows.Forms.Label();
            this.totalemovimento = new GarviZo.TextEditCurrency();
            this.lblSpeseMovim = new System.Windows.Forms.Label();
            this.lblIvaMovim = new System.Windows.Forms.Label();
            this.lblPercentMovim = new System.Windows.Forms.Label();
            this.lblCompetenzaMovim = new System.Windows.Forms.Label();
            this.spesemovimento = new GarviZo.TextEditCurrency();
            this.ivamovimento = new GarviZo.TextEditCurrency();
            this.percentualemovimento = new GarviZo.TextEditCurrency();
            this.competenzamovimento = new GarviZo.TextEditCurrency();
            this.lblRiepilogoMovim = new System.Windows.Forms.Label();
            this.descfornitore = new System.Windows.Forms.TextBox();
            this.lblFornitore = new System.Windows.Forms.Label();
            this.codicericercafornitore = new System.Windows.Forms.TextBox();
            this.lblCognome = new System.Windows.Forms.Label();
            this.contratto = new System.Windows.Forms.TextBox();
            this.dataemiss = new System.Windows.Forms.MaskedTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.dataemissRR = new System.Windows.Forms.MaskedTextBox();
            this.lblDataEmissRR = new System.Windows.Forms.Label();
            this.TipoMovim = new System.Windows.Forms.TextBox();
            this.numero = new System.Windows.Forms.MaskedTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.EsercizioContabile = new System.Windows.Forms.MaskedTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.btnElabora = new System.Windows.Forms.Button();
            this.pnlRicerca = new System.Windows.Forms.Panel();
            this.EsercizContabRicerca = new System.Windows.Forms.MaskedTextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.DescFornitoreRicerca = new System.Windows.Forms.TextBox();
            this.btnLoadFornitori = new System.Windows.Forms.Button();
            this.lblFornitoreRicerca = new System.Windows.Forms.Label();
            this.CodRicFornRicerca = new System.Windows.Forms.TextBox();
            this.cboCategoriaForn = new System.Windows.Forms.ComboBox();
            this.lblCategoriaForn = new System.Windows.Forms.Label();
            this.treeViewPconti = new System.Windows.Forms.TreeView();
            this.label4 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlRiepilogoFornitore = new System.Windows.Forms.Panel();
            this.TotRimImpMan = new GarviZo.TextEditCurrency();
            this.TotMan = new GarviZo.TextEditCurrency();
            this.TotImp = new GarviZo.TextEditCurrency();
            this.SpeseRimImpMan = new GarviZo.TextEditCurrency();
            this.SpeseMan = new GarviZo.TextEditCurrency();
            this.SpeseImp = new GarviZo.TextEditCurrency();
            this.PercRimImpMan = new GarviZo.TextEditCurrency();
            this.PercMan = new GarviZo.TextEditCurrency();
            this.PercImp = new GarviZo.TextEditCurrency();
            this.IvaRimImpMan = new GarviZo.TextEditCurrency();
            this.IvaMan = new GarviZo.TextEditCurrency();
            this.IvaImp = new GarviZo.TextEditCurrency();
            this.label24 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.CompRevRiten = new GarviZo.TextEditCurrency();
            this.CompAccRiten = new GarviZo.TextEditCurrency();
            this.CompRimImpMan = new GarviZo.TextEditCurrency();
            this.CompMan = new GarviZo.TextEditCurrency();
            this.label2 = new System.Windows.Forms.Label();
            this.CompRimRiten = new GarviZo.TextEditCurrency();
            this.label3 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.CompImp = new GarviZo.TextEditCurrency();
            this.CompRimAccRev = new GarviZo.TextEditCurrency();
            this.CompRev = new GarviZo.TextEditCurrency();
            this.CompAcc = new GarviZo.TextEditCurrency();
            this.lblRiepilogoFornitore = new System.Windows.Forms.Label();
            this.lblNettoMovim = new System.Windows.Forms.Label();
            this.lblRitenutaMovim = new System.Windows.Forms.Label();
            this.NettoMovimento = new GarviZo.TextEditCurrency();
            this.RitenutaMovimento = new GarviZo.TextEditCurrency();
            this.pnlDettaglio.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvDett)).BeginInit();
            this.pnlRicerca.SuspendLayout();
            this.pnlRiepilogoFornitore.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlColorTipoMov
            // 
            this.pnlColorTipoMov.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlColorTipoMov.Location = new System.Drawing.Point(-1, 489);
            this.pnlColorTipoMov.Name = "pnlColorTipoMov";
            this.pnlColorTipoMov.Size = new System.Drawing.Size(788, 12);
            this.pnlColorTipoMov.TabIndex = 248;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label5.Location = new System.Drawing.Point(0, 192);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(121, 15);
            this.label5.TabIndex = 252;
            this.label5.Text = "Elenco movimenti";
            // 
            // lblDettaglioMovim
            // 
            this.lblDettaglioMovim.AutoSize = true;
            this.lblDettaglioMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDettaglioMovim.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblDettaglioMovim.Location = new System.Drawing.Point(491, 9);
            this.lblDettaglioMovim.Name = "lblDettaglioMovim";
            this.lblDettaglioMovim.Size = new System.Drawing.Size(139, 15);
            this.lblDettaglioMovim.TabIndex = 251;
            this.lblDettaglioMovim.Text = "Dettaglio movimento";
            // 
            // pnlDettaglio
            // 
            this.pnlDettaglio.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlDettaglio.Controls.Add(this.lblNettoMovim);
            this.pnlDettaglio.Controls.Add(this.lblRitenutaMovim);
            this.pnlDettaglio.Controls.Add(this.NettoMovimento);
            this.pnlDettaglio.Controls.Add(this.RitenutaMovimento);
            this.pnlDettaglio.Controls.Add(this.TotRimanenzaMovim);
            this.pnlDettaglio.Controls.Add(this.SpeseRimanenzaMovim);
            this.pnlDettaglio.Controls.Add(this.IvaRimanenzaMovim);
            this.pnlDettaglio.Controls.Add(this.PercRimanenzaMovim);
            this.pnlDettaglio.Controls.Add(this.CompRimanenzaMovim);
            this.pnlDettaglio.Controls.Add(this.lblRimanenzeMovim);
            this.pnlDettaglio.Controls.Add(this.btnStampa);
            this.pnlDettaglio.Controls.Add(this.cboTipoDelibera);
            this.pnlDettaglio.Controls.Add(this.pnlColorTipoMov);
            this.pnlDettaglio.Controls.Add(this.label17);
            this.pnlDettaglio.Controls.Add(this.numerodelibera);
            this.pnlDettaglio.Controls.Add(this.label9);
            this.pnlDettaglio.Controls.Add(this.datadelibera);
            this.pnlDettaglio.Controls.Add(this.label16);
            this.pnlDettaglio.Controls.Add(this.DgvDett);
            this.pnlDettaglio.Controls.Add(this.lblTotaleMovim);
            this.pnlDettaglio.Controls.Add(this.totalemovimento);
            this.pnlDettaglio.Controls.Add(this.lblSpeseMovim);
            this.pnlDettaglio.Controls.Add(this.lblIvaMovim);
            this.pnlDettaglio.Controls.Add(this.lblPercentMovim);
            this.pnlDettaglio.Controls.Add(this.lblCompetenzaMovim);
            this.pnlDettaglio.Controls.Add(this.spesemovimento);
            this.pnlDettaglio.Controls.Add(this.ivamovimento);
            this.pnlDettaglio.Controls.Add(this.percentualemovimento);
            this.pnlDettaglio.Controls.Add(this.competenzamovimento);
            this.pnlDettaglio.Controls.Add(this.lblRiepilogoMovim);
            this.pnlDettaglio.Controls.Add(this.descfornitore);
            this.pnlDettaglio.Controls.Add(this.lblFornitore);
            this.pnlDettaglio.Controls.Add(this.codicericercafornitore);
            this.pnlDettaglio.Controls.Add(this.lblCognome);
            this.pnlDettaglio.Controls.Add(this.contratto);
            this.pnlDettaglio.Controls.Add(this.dataemiss);
            this.pnlDettaglio.Controls.Add(this.label8);
            this.pnlDettaglio.Controls.Add(this.dataemissRR);
            this.pnlDettaglio.Controls.Add(this.lblDataEmissRR);
            this.pnlDettaglio.Controls.Add(this.TipoMovim);
            this.pnlDettaglio.Controls.Add(this.numero);
            this.pnlDettaglio.Controls.Add(this.label1);
            this.pnlDettaglio.Controls.Add(this.label6);
            this.pnlDettaglio.Controls.Add(this.EsercizioContabile);
            this.pnlDettaglio.Controls.Add(this.label7);
            this.pnlDettaglio.Location = new System.Drawing.Point(494, 32);
            this.pnlDettaglio.Name = "pnlDettaglio";
            this.pnlDettaglio.Size = new System.Drawing.Size(788, 502);
            this.pnlDettaglio.TabIndex = 250;
            // 
            // TotRimanenzaMovim
            // 
            this.TotRimanenzaMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TotRimanenzaMovim.ForeColor = System.Drawing.Color.Black;
            this.TotRimanenzaMovim.Location = new System.Drawing.Point(649, 462);
            this.TotRimanenzaMovim.MaxLength = 255;
            this.TotRimanenzaMovim.Name = "TotRimanenzaMovim";
            this.TotRimanenzaMovim.ReadOnly = true;
            this.TotRimanenzaMovim.Size = new System.Drawing.Size(128, 21);
            this.TotRimanenzaMovim.TabIndex = 255;
            this.TotRimanenzaMovim.TabStop = false;
            // 
            // SpeseRimanenzaMovim
            // 
            this.SpeseRimanenzaMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SpeseRimanenzaMovim.ForeColor = System.Drawing.Color.Black;
            this.SpeseRimanenzaMovim.Location = new System.Drawing.Point(509, 462);
            this.SpeseRimanenzaMovim.MaxLength = 255;
            this.SpeseRimanenzaMovim.Name = "SpeseRimanenzaMovim";
            this.SpeseRimanenzaMovim.ReadOnly = true;
            this.SpeseRimanenzaMovim.Size = new System.Drawing.Size(122, 21);
            this.SpeseRimanenzaMovim.TabIndex = 253;
            this.SpeseRimanenzaMovim.TabStop = false;
            // 
            // IvaRimanenzaMovim
            // 
            this.IvaRimanenzaMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.IvaRimanenzaMovim.ForeColor = System.Drawing.Color.Black;
            this.IvaRimanenzaMovim.Location = new System.Drawing.Point(369, 462);
            this.IvaRimanenzaMovim.MaxLength = 255;
            this.IvaRimanenzaMovim.Name = "IvaRimanenzaMovim";
            this.IvaRimanenzaMovim.ReadOnly = true;
            this.IvaRimanenzaMovim.Size = new System.Drawing.Size(122, 21);
            this.IvaRimanenzaMovim.TabIndex = 252;
            this.IvaRimanenzaMovim.TabStop = false;
            // 
            // PercRimanenzaMovim
            // 
            this.PercRimanenzaMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PercRimanenzaMovim.ForeColor = System.Drawing.Color.Black;
            this.PercRimanenzaMovim.Location = new System.Drawing.Point(228, 462);
            this.PercRimanenzaMovim.MaxLength = 255;
            this.PercRimanenzaMovim.Name = "PercRimanenzaMovim";
            this.PercRimanenzaMovim.ReadOnly = true;
            this.PercRimanenzaMovim.Size = new System.Drawing.Size(122, 21);
            this.PercRimanenzaMovim.TabIndex = 251;
            this.PercRimanenzaMovim.TabStop = false;
            // 
            // CompRimanenzaMovim
            // 
            this.CompRimanenzaMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CompRimanenzaMovim.ForeColor = System.Drawing.Color.Black;
            this.CompRimanenzaMovim.Location = new System.Drawing.Point(88, 462);
            this.CompRimanenzaMovim.MaxLength = 255;
            this.CompRimanenzaMovim.Name = "CompRimanenzaMovim";
            this.CompRimanenzaMovim.ReadOnly = true;
            this.CompRimanenzaMovim.Size = new System.Drawing.Size(122, 21);
            this.CompRimanenzaMovim.TabIndex = 250;
            this.CompRimanenzaMovim.TabStop = false;
            // 
            // lblRimanenzeMovim
            // 
            this.lblRimanenzeMovim.AutoSize = true;
            this.lblRimanenzeMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRimanenzeMovim.Location = new System.Drawing.Point(8, 465);
            this.lblRimanenzeMovim.Name = "lblRimanenzeMovim";
            this.lblRimanenzeMovim.Size = new System.Drawing.Size(80, 15);
            this.lblRimanenzeMovim.TabIndex = 254;
            this.lblRimanenzeMovim.Text = "Rimanenza";
            // 
            // btnStampa
            // 
            this.btnStampa.FlatAppearance.BorderSize = 2;
            this.btnStampa.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnStampa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStampa.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnStampa.Location = new System.Drawing.Point(322, 416);
            this.btnStampa.Name = "btnStampa";
            this.btnStampa.Size = new System.Drawing.Size(152, 38);
            this.btnStampa.TabIndex = 249;
            this.btnStampa.TabStop = false;
            this.btnStampa.Text = "Stampa movimento";
            this.btnStampa.UseVisualStyleBackColor = true;
            this.btnStampa.Click += new System.EventHandler(this.btnStampa_Click);
            // 
            // cboTipoDelibera
            // 
            this.cboTipoDelibera.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTipoDelibera.Enabled = false;
            this.cboTipoDelibera.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboTipoDelibera.FormattingEnabled = true;
            this.cboTipoDelibera.Location = new System.Drawing.Point(121, 65);
            this.cboTipoDelibera.Name = "cboTipoDelibera";
            this.cboTipoDelibera.Size = new System.Drawing.Size(283, 23);
            this.cboTipoDelibera.TabIndex = 246;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.Location = new System.Drawing.Point(8, 68);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(92, 15);
            this.label17.TabIndex = 247;
            this.label17.Text = "Tipo delibera";
            // 
            // numerodelibera
            // 
            this.numerodelibera.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numerodelibera.Location = new System.Drawing.Point(502, 65);
            this.numerodelibera.Mask = "9999";
            this.numerodelibera.Name = "numerodelibera";
            this.numerodelibera.ReadOnly = true;
            this.numerodelibera.Size = new System.Drawing.Size(39, 21);
            this.numerodelibera.TabIndex = 242;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(439, 68);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(58, 15);
            this.label9.TabIndex = 245;
            this.label9.Text = "Numero";
            // 
            // datadelibera
            // 
            this.datadelibera.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.datadelibera.Location = new System.Drawing.Point(607, 65);
            this.datadelibera.Mask = "00/00/0000";
            this.datadelibera.Name = "datadelibera";
            this.datadelibera.ReadOnly = true;
            this.datadelibera.Size = new System.Drawing.Size(76, 21);
            this.datadelibera.TabIndex = 243;
            this.datadelibera.ValidatingType = typeof(System.DateTime);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(574, 68);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(27, 15);
            this.label16.TabIndex = 244;
            this.label16.Text = "del";
            // 
            // DgvDett
            // 
            this.DgvDett.AllowUserToAddRows = false;
            this.DgvDett.AllowUserToDeleteRows = false;
            this.DgvDett.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DgvDett.Location = new System.Drawing.Point(11, 148);
            this.DgvDett.Name = "DgvDett";
            this.DgvDett.Size = new System.Drawing.Size(766, 215);
            this.DgvDett.TabIndex = 241;
            // 
            // lblTotaleMovim
            // 
            this.lblTotaleMovim.AutoSize = true;
            this.lblTotaleMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTotaleMovim.Location = new System.Drawing.Point(677, 371);
            this.lblTotaleMovim.Name = "lblTotaleMovim";
            this.lblTotaleMovim.Size = new System.Drawing.Size(47, 15);
            this.lblTotaleMovim.TabIndex = 240;
            this.lblTotaleMovim.Text = "Totale";
            // 
            // totalemovimento
            // 
            this.totalemovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.totalemovimento.ForeColor = System.Drawing.Color.Black;
            this.totalemovimento.Location = new System.Drawing.Point(649, 389);
            this.totalemovimento.MaxLength = 255;
            this.totalemovimento.Name = "totalemovimento";
            this.totalemovimento.ReadOnly = true;
            this.totalemovimento.Size = new System.Drawing.Size(128, 21);
            this.totalemovimento.TabIndex = 239;
            this.totalemovimento.TabStop = false;
            // 
            // lblSpeseMovim
            // 
            this.lblSpeseMovim.AutoSize = true;
            this.lblSpeseMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSpeseMovim.Location = new System.Drawing.Point(540, 371);
            this.lblSpeseMovim.Name = "lblSpeseMovim";
            this.lblSpeseMovim.Size = new System.Drawing.Size(47, 15);
            this.lblSpeseMovim.TabIndex = 238;
            this.lblSpeseMovim.Text = "Spese";
            // 
            // lblIvaMovim
            // 
            this.lblIvaMovim.AutoSize = true;
            this.lblIvaMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIvaMovim.Location = new System.Drawing.Point(415, 371);
            this.lblIvaMovim.Name = "lblIvaMovim";
            this.lblIvaMovim.Size = new System.Drawing.Size(27, 15);
            this.lblIvaMovim.TabIndex = 237;
            this.lblIvaMovim.Text = "IVA";
            // 
            // lblPercentMovim
            // 
            this.lblPercentMovim.AutoSize = true;
            this.lblPercentMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPercentMovim.Location = new System.Drawing.Point(246, 371);
            this.lblPercentMovim.Name = "lblPercentMovim";
            this.lblPercentMovim.Size = new System.Drawing.Size(84, 15);
            this.lblPercentMovim.TabIndex = 236;
            this.lblPercentMovim.Text = "Percentuale";
            // 
            // lblCompetenzaMovim
            // 
            this.lblCompetenzaMovim.AutoSize = true;
            this.lblCompetenzaMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCompetenzaMovim.Location = new System.Drawing.Point(102, 371);
            this.lblCompetenzaMovim.Name = "lblCompetenzaMovim";
            this.lblCompetenzaMovim.Size = new System.Drawing.Size(75, 15);
            this.lblCompetenzaMovim.TabIndex = 235;
            this.lblCompetenzaMovim.Text = "Imponibile";
            // 
            // spesemovimento
            // 
            this.spesemovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.spesemovimento.ForeColor = System.Drawing.Color.Black;
            this.spesemovimento.Location = new System.Drawing.Point(509, 389);
            this.spesemovimento.MaxLength = 255;
            this.spesemovimento.Name = "spesemovimento";
            this.spesemovimento.ReadOnly = true;
            this.spesemovimento.Size = new System.Drawing.Size(122, 21);
            this.spesemovimento.TabIndex = 233;
            this.spesemovimento.TabStop = false;
            // 
            // ivamovimento
            // 
            this.ivamovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ivamovimento.ForeColor = System.Drawing.Color.Black;
            this.ivamovimento.Location = new System.Drawing.Point(369, 389);
            this.ivamovimento.MaxLength = 255;
            this.ivamovimento.Name = "ivamovimento";
            this.ivamovimento.ReadOnly = true;
            this.ivamovimento.Size = new System.Drawing.Size(122, 21);
            this.ivamovimento.TabIndex = 232;
            this.ivamovimento.TabStop = false;
            // 
            // percentualemovimento
            // 
            this.percentualemovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.percentualemovimento.ForeColor = System.Drawing.Color.Black;
            this.percentualemovimento.Location = new System.Drawing.Point(228, 389);
            this.percentualemovimento.MaxLength = 255;
            this.percentualemovimento.Name = "percentualemovimento";
            this.percentualemovimento.ReadOnly = true;
            this.percentualemovimento.Size = new System.Drawing.Size(122, 21);
            this.percentualemovimento.TabIndex = 231;
            this.percentualemovimento.TabStop = false;
            // 
            // competenzamovimento
            // 
            this.competenzamovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.competenzamovimento.ForeColor = System.Drawing.Color.Black;
            this.competenzamovimento.Location = new System.Drawing.Point(88, 389);
            this.competenzamovimento.MaxLength = 255;
            this.competenzamovimento.Name = "competenzamovimento";
            this.competenzamovimento.ReadOnly = true;
            this.competenzamovimento.Size = new System.Drawing.Size(122, 21);
            this.competenzamovimento.TabIndex = 230;
            this.competenzamovimento.TabStop = false;
            // 
            // lblRiepilogoMovim
            // 
            this.lblRiepilogoMovim.AutoSize = true;
            this.lblRiepilogoMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRiepilogoMovim.Location = new System.Drawing.Point(8, 392);
            this.lblRiepilogoMovim.Name = "lblRiepilogoMovim";
            this.lblRiepilogoMovim.Size = new System.Drawing.Size(69, 15);
            this.lblRiepilogoMovim.TabIndex = 234;
            this.lblRiepilogoMovim.Text = "Riepilogo";
            // 
            // descfornitore
            // 
            this.descfornitore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.descfornitore.Location = new System.Drawing.Point(252, 121);
            this.descfornitore.MaxLength = 255;
            this.descfornitore.Name = "descfornitore";
            this.descfornitore.ReadOnly = true;
            this.descfornitore.Size = new System.Drawing.Size(525, 21);
            this.descfornitore.TabIndex = 228;
            this.descfornitore.TabStop = false;
            // 
            // lblFornitore
            // 
            this.lblFornitore.AutoSize = true;
            this.lblFornitore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFornitore.Location = new System.Drawing.Point(8, 124);
            this.lblFornitore.Name = "lblFornitore";
            this.lblFornitore.Size = new System.Drawing.Size(65, 15);
            this.lblFornitore.TabIndex = 229;
            this.lblFornitore.Text = "Fornitore";
            // 
            // codicericercafornitore
            // 
            this.codicericercafornitore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.codicericercafornitore.Location = new System.Drawing.Point(121, 121);
            this.codicericercafornitore.MaxLength = 255;
            this.codicericercafornitore.Name = "codicericercafornitore";
            this.codicericercafornitore.ReadOnly = true;
            this.codicericercafornitore.Size = new System.Drawing.Size(122, 21);
            this.codicericercafornitore.TabIndex = 227;
            // 
            // lblCognome
            // 
            this.lblCognome.AutoSize = true;
            this.lblCognome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCognome.Location = new System.Drawing.Point(8, 97);
            this.lblCognome.Name = "lblCognome";
            this.lblCognome.Size = new System.Drawing.Size(65, 15);
            this.lblCognome.TabIndex = 226;
            this.lblCognome.Text = "Contratto";
            // 
            // contratto
            // 
            this.contratto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.contratto.Location = new System.Drawing.Point(121, 94);
            this.contratto.MaxLength = 255;
            this.contratto.Name = "contratto";
            this.contratto.ReadOnly = true;
            this.contratto.Size = new System.Drawing.Size(656, 21);
            this.contratto.TabIndex = 225;
            // 
            // dataemiss
            // 
            this.dataemiss.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataemiss.Location = new System.Drawing.Point(121, 38);
            this.dataemiss.Mask = "00/00/0000";
            this.dataemiss.Name = "dataemiss";
            this.dataemiss.ReadOnly = true;
            this.dataemiss.Size = new System.Drawing.Size(76, 21);
            this.dataemiss.TabIndex = 223;
            this.dataemiss.TabStop = false;
            this.dataemiss.ValidatingType = typeof(System.DateTime);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(8, 39);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(107, 15);
            this.label8.TabIndex = 224;
            this.label8.Text = "Data emissione";
            // 
            // dataemissRR
            // 
            this.dataemissRR.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataemissRR.Location = new System.Drawing.Point(465, 39);
            this.dataemissRR.Mask = "00/00/0000";
            this.dataemissRR.Name = "dataemissRR";
            this.dataemissRR.ReadOnly = true;
            this.dataemissRR.Size = new System.Drawing.Size(76, 21);
            this.dataemissRR.TabIndex = 221;
            this.dataemissRR.TabStop = false;
            this.dataemissRR.ValidatingType = typeof(System.DateTime);
            // 
            // lblDataEmissRR
            // 
            this.lblDataEmissRR.AutoSize = true;
            this.lblDataEmissRR.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataEmissRR.ForeColor = System.Drawing.Color.Black;
            this.lblDataEmissRR.Location = new System.Drawing.Point(249, 39);
            this.lblDataEmissRR.Name = "lblDataEmissRR";
            this.lblDataEmissRR.Size = new System.Drawing.Size(210, 15);
            this.lblDataEmissRR.TabIndex = 222;
            this.lblDataEmissRR.Text = "Data riaccertamento reimpegno";
            // 
            // TipoMovim
            // 
            this.TipoMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TipoMovim.Location = new System.Drawing.Point(331, 11);
            this.TipoMovim.MaxLength = 255;
            this.TipoMovim.Name = "TipoMovim";
            this.TipoMovim.ReadOnly = true;
            this.TipoMovim.Size = new System.Drawing.Size(270, 21);
            this.TipoMovim.TabIndex = 220;
            this.TipoMovim.TabStop = false;
            // 
            // numero
            // 
            this.numero.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numero.Location = new System.Drawing.Point(691, 11);
            this.numero.Mask = "999999";
            this.numero.Name = "numero";
            this.numero.ReadOnly = true;
            this.numero.Size = new System.Drawing.Size(86, 21);
            this.numero.TabIndex = 219;
            this.numero.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(627, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 15);
            this.label1.TabIndex = 218;
            this.label1.Text = "Numero";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(216, 14);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(109, 15);
            this.label6.TabIndex = 217;
            this.label6.Text = "Tipo movimento";
            // 
            // EsercizioContabile
            // 
            this.EsercizioContabile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EsercizioContabile.Location = new System.Drawing.Point(143, 11);
            this.EsercizioContabile.Mask = "9999";
            this.EsercizioContabile.Name = "EsercizioContabile";
            this.EsercizioContabile.ReadOnly = true;
            this.EsercizioContabile.Size = new System.Drawing.Size(46, 21);
            this.EsercizioContabile.TabIndex = 215;
            this.EsercizioContabile.TabStop = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(8, 14);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(129, 15);
            this.label7.TabIndex = 216;
            this.label7.Text = "Esercizio contabile";
            // 
            // btnElabora
            // 
            this.btnElabora.FlatAppearance.BorderSize = 2;
            this.btnElabora.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnElabora.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnElabora.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnElabora.Location = new System.Drawing.Point(181, 169);
            this.btnElabora.Name = "btnElabora";
            this.btnElabora.Size = new System.Drawing.Size(122, 39);
            this.btnElabora.TabIndex = 7;
            this.btnElabora.Text = "Avvia ricerca";
            this.btnElabora.UseVisualStyleBackColor = true;
            this.btnElabora.Click += new System.EventHandler(this.btnElabora_Click);
            // 
            // pnlRicerca
            // 
            this.pnlRicerca.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlRicerca.Controls.Add(this.EsercizContabRicerca);
            this.pnlRicerca.Controls.Add(this.label12);
            this.pnlRicerca.Controls.Add(this.DescFornitoreRicerca);
            this.pnlRicerca.Controls.Add(this.btnLoadFornitori);
            this.pnlRicerca.Controls.Add(this.lblFornitoreRicerca);
            this.pnlRicerca.Controls.Add(this.CodRicFornRicerca);
            this.pnlRicerca.Controls.Add(this.cboCategoriaForn);
            this.pnlRicerca.Controls.Add(this.lblCategoriaForn);
            this.pnlRicerca.Location = new System.Drawing.Point(3, 32);
            this.pnlRicerca.Name = "pnlRicerca";
            this.pnlRicerca.Size = new System.Drawing.Size(485, 131);
            this.pnlRicerca.TabIndex = 70;
            // 
            // EsercizContabRicerca
            // 
            this.EsercizContabRicerca.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EsercizContabRicerca.Location = new System.Drawing.Point(141, 8);
            this.EsercizContabRicerca.Mask = "9999";
            this.EsercizContabRicerca.Name = "EsercizContabRicerca";
            this.EsercizContabRicerca.Size = new System.Drawing.Size(39, 21);
            this.EsercizContabRicerca.TabIndex = 1;
            this.EsercizContabRicerca.TextChanged += new System.EventHandler(this.EsercizContabRicerca_TextChanged);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(4, 11);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(129, 15);
            this.label12.TabIndex = 213;
            this.label12.Text = "Esercizio contabile";
            // 
            // DescFornitoreRicerca
            // 
            this.DescFornitoreRicerca.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DescFornitoreRicerca.Location = new System.Drawing.Point(236, 86);
            this.DescFornitoreRicerca.MaxLength = 255;
            this.DescFornitoreRicerca.Name = "DescFornitoreRicerca";
            this.DescFornitoreRicerca.ReadOnly = true;
            this.DescFornitoreRicerca.Size = new System.Drawing.Size(244, 21);
            this.DescFornitoreRicerca.TabIndex = 6;
            this.DescFornitoreRicerca.TabStop = false;
            // 
            // btnLoadFornitori
            // 
            this.btnLoadFornitori.BackgroundImage = global::GarviZo.Properties.Resources.Reload;
            this.btnLoadFornitori.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnLoadFornitori.Location = new System.Drawing.Point(203, 81);
            this.btnLoadFornitori.Name = "btnLoadFornitori";
            this.btnLoadFornitori.Size = new System.Drawing.Size(27, 32);
            this.btnLoadFornitori.TabIndex = 5;
            this.btnLoadFornitori.UseVisualStyleBackColor = true;
            this.btnLoadFornitori.Click += new System.EventHandler(this.btnLoadFornitori_Click);
            // 
            // lblFornitoreRicerca
            // 
            this.lblFornitoreRicerca.AutoSize = true;
            this.lblFornitoreRicerca.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFornitoreRicerca.Location = new System.Drawing.Point(4, 86);
            this.lblFornitoreRicerca.Name = "lblFornitoreRicerca";
            this.lblFornitoreRicerca.Size = new System.Drawing.Size(56, 15);
            this.lblFornitoreRicerca.TabIndex = 211;
            this.lblFornitoreRicerca.Text = "Ricerca";
            // 
            // CodRicFornRicerca
            // 
            this.CodRicFornRicerca.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CodRicFornRicerca.Location = new System.Drawing.Point(75, 86);
            this.CodRicFornRicerca.MaxLength = 15;
            this.CodRicFornRicerca.Name = "CodRicFornRicerca";
            this.CodRicFornRicerca.Size = new System.Drawing.Size(122, 21);
            this.CodRicFornRicerca.TabIndex = 4;
            this.CodRicFornRicerca.TextChanged += new System.EventHandler(this.CodRicFornRicerca_TextChanged);
            // 
            // cboCategoriaForn
            // 
            this.cboCategoriaForn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCategoriaForn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboCategoriaForn.FormattingEnabled = true;
            this.cboCategoriaForn.Location = new System.Drawing.Point(75, 46);
            this.cboCategoriaForn.Name = "cboCategoriaForn";
            this.cboCategoriaForn.Size = new System.Drawing.Size(405, 23);
            this.cboCategoriaForn.TabIndex = 2;
            this.cboCategoriaForn.SelectionChangeCommitted += new System.EventHandler(this.cboCategoriaForn_SelectionChangeCommitted);
            // 
            // lblCategoriaForn
            // 
            this.lblCategoriaForn.AutoSize = true;
            this.lblCategoriaForn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCategoriaForn.Location = new System.Drawing.Point(4, 49);
            this.lblCategoriaForn.Name = "lblCategoriaForn";
            this.lblCategoriaForn.Size = new System.Drawing.Size(69, 15);
            this.lblCategoriaForn.TabIndex = 103;
            this.lblCategoriaForn.Text = "Categoria";
            // 
            // treeViewPconti
            // 
            this.treeViewPconti.Location = new System.Drawing.Point(3, 213);
            this.treeViewPconti.Name = "treeViewPconti";
            this.treeViewPconti.Size = new System.Drawing.Size(485, 520);
            this.treeViewPconti.TabIndex = 1;
            this.treeViewPconti.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewPconti_AfterSelect);
            this.treeViewPconti.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewPconti_NodeMouseClick);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label4.Location = new System.Drawing.Point(0, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(325, 15);
            this.label4.TabIndex = 6;
            this.label4.Text = "Ricerca movimenti (per Fornitore/Corrispondente)";
            // 
            // pnlRiepilogoFornitore
            // 
            this.pnlRiepilogoFornitore.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlRiepilogoFornitore.Controls.Add(this.TotRimImpMan);
            this.pnlRiepilogoFornitore.Controls.Add(this.TotMan);
            this.pnlRiepilogoFornitore.Controls.Add(this.TotImp);
            this.pnlRiepilogoFornitore.Controls.Add(this.SpeseRimImpMan);
            this.pnlRiepilogoFornitore.Controls.Add(this.SpeseMan);
            this.pnlRiepilogoFornitore.Controls.Add(this.SpeseImp);
            this.pnlRiepilogoFornitore.Controls.Add(this.PercRimImpMan);
            this.pnlRiepilogoFornitore.Controls.Add(this.PercMan);
            this.pnlRiepilogoFornitore.Controls.Add(this.PercImp);
            this.pnlRiepilogoFornitore.Controls.Add(this.IvaRimImpMan);
            this.pnlRiepilogoFornitore.Controls.Add(this.IvaMan);
            this.pnlRiepilogoFornitore.Controls.Add(this.IvaImp);
            this.pnlRiepilogoFornitore.Controls.Add(this.label24);
            this.pnlRiepilogoFornitore.Controls.Add(this.label22);
            this.pnlRiepilogoFornitore.Controls.Add(this.label23);
            this.pnlRiepilogoFornitore.Controls.Add(this.label21);
            this.pnlRiepilogoFornitore.Controls.Add(this.label20);
            this.pnlRiepilogoFornitore.Controls.Add(this.label14);
            this.pnlRiepilogoFornitore.Controls.Add(this.label15);
            this.pnlRiepilogoFornitore.Controls.Add(this.label18);
            this.pnlRiepilogoFornitore.Controls.Add(this.label19);
            this.pnlRiepilogoFornitore.Controls.Add(this.CompRevRiten);
            this.pnlRiepilogoFornitore.Controls.Add(this.CompAccRiten);
            this.pnlRiepilogoFornitore.Controls.Add(this.CompRimImpMan);
            this.pnlRiepilogoFornitore.Controls.Add(this.CompMan);
            this.pnlRiepilogoFornitore.Controls.Add(this.label2);
            this.pnlRiepilogoFornitore.Controls.Add(this.CompRimRiten);
            this.pnlRiepilogoFornitore.Controls.Add(this.label3);
            this.pnlRiepilogoFornitore.Controls.Add(this.label10);
            this.pnlRiepilogoFornitore.Controls.Add(this.label11);
            this.pnlRiepilogoFornitore.Controls.Add(this.label13);
            this.pnlRiepilogoFornitore.Controls.Add(this.CompImp);
            this.pnlRiepilogoFornitore.Controls.Add(this.CompRimAccRev);
            this.pnlRiepilogoFornitore.Controls.Add(this.CompRev);
            this.pnlRiepilogoFornitore.Controls.Add(this.CompAcc);
            this.pnlRiepilogoFornitore.Location = new System.Drawing.Point(494, 566);
            this.pnlRiepilogoFornitore.Name = "pnlRiepilogoFornitore";
            this.pnlRiepilogoFornitore.Size = new System.Drawing.Size(788, 167);
            this.pnlRiepilogoFornitore.TabIndex = 253;
            // 
            // TotRimImpMan
            // 
            this.TotRimImpMan.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TotRimImpMan.ForeColor = System.Drawing.Color.Black;
            this.TotRimImpMan.Location = new System.Drawing.Point(462, 136);
            this.TotRimImpMan.MaxLength = 255;
            this.TotRimImpMan.Name = "TotRimImpMan";
            this.TotRimImpMan.ReadOnly = true;
            this.TotRimImpMan.Size = new System.Drawing.Size(75, 21);
            this.TotRimImpMan.TabIndex = 297;
            this.TotRimImpMan.TabStop = false;
            // 
            // TotMan
            // 
            this.TotMan.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TotMan.ForeColor = System.Drawing.Color.Black;
            this.TotMan.Location = new System.Drawing.Point(381, 136);
            this.TotMan.MaxLength = 255;
            this.TotMan.Name = "TotMan";
            this.TotMan.ReadOnly = true;
            this.TotMan.Size = new System.Drawing.Size(75, 21);
            this.TotMan.TabIndex = 296;
            this.TotMan.TabStop = false;
            // 
            // TotImp
            // 
            this.TotImp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TotImp.ForeColor = System.Drawing.Color.Black;
            this.TotImp.Location = new System.Drawing.Point(300, 136);
            this.TotImp.MaxLength = 255;
            this.TotImp.Name = "TotImp";
            this.TotImp.ReadOnly = true;
            this.TotImp.Size = new System.Drawing.Size(75, 21);
            this.TotImp.TabIndex = 294;
            this.TotImp.TabStop = false;
            // 
            // SpeseRimImpMan
            // 
            this.SpeseRimImpMan.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SpeseRimImpMan.ForeColor = System.Drawing.Color.Black;
            this.SpeseRimImpMan.Location = new System.Drawing.Point(462, 107);
            this.SpeseRimImpMan.MaxLength = 255;
            this.SpeseRimImpMan.Name = "SpeseRimImpMan";
            this.SpeseRimImpMan.ReadOnly = true;
            this.SpeseRimImpMan.Size = new System.Drawing.Size(75, 21);
            this.SpeseRimImpMan.TabIndex = 288;
            this.SpeseRimImpMan.TabStop = false;
            // 
            // SpeseMan
            // 
            this.SpeseMan.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SpeseMan.ForeColor = System.Drawing.Color.Black;
            this.SpeseMan.Location = new System.Drawing.Point(381, 107);
            this.SpeseMan.MaxLength = 255;
            this.SpeseMan.Name = "SpeseMan";
            this.SpeseMan.ReadOnly = true;
            this.SpeseMan.Size = new System.Drawing.Size(75, 21);
            this.SpeseMan.TabIndex = 287;
            this.SpeseMan.TabStop = false;
            // 
            // SpeseImp
            // 
            this.SpeseImp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SpeseImp.ForeColor = System.Drawing.Color.Black;
            this.SpeseImp.Location = new System.Drawing.Point(300, 107);
            this.SpeseImp.MaxLength = 255;
            this.SpeseImp.Name = "SpeseImp";
            this.SpeseImp.ReadOnly = true;
            this.SpeseImp.Size = new System.Drawing.Size(75, 21);
            this.SpeseImp.TabIndex = 285;
            this.SpeseImp.TabStop = false;
            // 
            // PercRimImpMan
            // 
            this.PercRimImpMan.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PercRimImpMan.ForeColor = System.Drawing.Color.Black;
            this.PercRimImpMan.Location = new System.Drawing.Point(462, 80);
            this.PercRimImpMan.MaxLength = 255;
            this.PercRimImpMan.Name = "PercRimImpMan";
            this.PercRimImpMan.ReadOnly = true;
            this.PercRimImpMan.Size = new System.Drawing.Size(75, 21);
            this.PercRimImpMan.TabIndex = 279;
            this.PercRimImpMan.TabStop = false;
            // 
            // PercMan
            // 
            this.PercMan.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PercMan.ForeColor = System.Drawing.Color.Black;
            this.PercMan.Location = new System.Drawing.Point(381, 80);
            this.PercMan.MaxLength = 255;
            this.PercMan.Name = "PercMan";
            this.PercMan.ReadOnly = true;
            this.PercMan.Size = new System.Drawing.Size(75, 21);
            this.PercMan.TabIndex = 278;
            this.PercMan.TabStop = false;
            // 
            // PercImp
            // 
            this.PercImp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PercImp.ForeColor = System.Drawing.Color.Black;
            this.PercImp.Location = new System.Drawing.Point(300, 80);
            this.PercImp.MaxLength = 255;
            this.PercImp.Name = "PercImp";
            this.PercImp.ReadOnly = true;
            this.PercImp.Size = new System.Drawing.Size(75, 21);
            this.PercImp.TabIndex = 276;
            this.PercImp.TabStop = false;
            // 
            // IvaRimImpMan
            // 
            this.IvaRimImpMan.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.IvaRimImpMan.ForeColor = System.Drawing.Color.Black;
            this.IvaRimImpMan.Location = new System.Drawing.Point(462, 53);
            this.IvaRimImpMan.MaxLength = 255;
            this.IvaRimImpMan.Name = "IvaRimImpMan";
            this.IvaRimImpMan.ReadOnly = true;
            this.IvaRimImpMan.Size = new System.Drawing.Size(75, 21);
            this.IvaRimImpMan.TabIndex = 270;
            this.IvaRimImpMan.TabStop = false;
            // 
            // IvaMan
            // 
            this.IvaMan.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.IvaMan.ForeColor = System.Drawing.Color.Black;
            this.IvaMan.Location = new System.Drawing.Point(381, 53);
            this.IvaMan.MaxLength = 255;
            this.IvaMan.Name = "IvaMan";
            this.IvaMan.ReadOnly = true;
            this.IvaMan.Size = new System.Drawing.Size(75, 21);
            this.IvaMan.TabIndex = 269;
            this.IvaMan.TabStop = false;
            // 
            // IvaImp
            // 
            this.IvaImp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.IvaImp.ForeColor = System.Drawing.Color.Black;
            this.IvaImp.Location = new System.Drawing.Point(300, 53);
            this.IvaImp.MaxLength = 255;
            this.IvaImp.Name = "IvaImp";
            this.IvaImp.ReadOnly = true;
            this.IvaImp.Size = new System.Drawing.Size(75, 21);
            this.IvaImp.TabIndex = 267;
            this.IvaImp.TabStop = false;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label24.Location = new System.Drawing.Point(8, 139);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(47, 15);
            this.label24.TabIndex = 263;
            this.label24.Text = "Totale";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.Location = new System.Drawing.Point(8, 110);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(47, 15);
            this.label22.TabIndex = 262;
            this.label22.Text = "Spese";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label23.Location = new System.Drawing.Point(8, 82);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(40, 15);
            this.label23.TabIndex = 261;
            this.label23.Text = "Perc.";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.Location = new System.Drawing.Point(8, 56);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(27, 15);
            this.label21.TabIndex = 260;
            this.label21.Text = "IVA";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(8, 28);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(48, 15);
            this.label20.TabIndex = 259;
            this.label20.Text = "Comp.";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(699, 7);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(80, 15);
            this.label14.TabIndex = 258;
            this.label14.Text = "Rimanenza";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(627, 7);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(77, 15);
            this.label15.TabIndex = 257;
            this.label15.Text = "Rev. Riten.";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(546, 7);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(75, 15);
            this.label18.TabIndex = 256;
            this.label18.Text = "Acc. Riten.";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(457, 7);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(80, 15);
            this.label19.TabIndex = 255;
            this.label19.Text = "Rimanenza";
            // 
            // CompRevRiten
            // 
            this.CompRevRiten.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CompRevRiten.ForeColor = System.Drawing.Color.Black;
            this.CompRevRiten.Location = new System.Drawing.Point(624, 25);
            this.CompRevRiten.MaxLength = 255;
            this.CompRevRiten.Name = "CompRevRiten";
            this.CompRevRiten.ReadOnly = true;
            this.CompRevRiten.Size = new System.Drawing.Size(75, 21);
            this.CompRevRiten.TabIndex = 254;
            this.CompRevRiten.TabStop = false;
            // 
            // CompAccRiten
            // 
            this.CompAccRiten.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CompAccRiten.ForeColor = System.Drawing.Color.Black;
            this.CompAccRiten.Location = new System.Drawing.Point(543, 25);
            this.CompAccRiten.MaxLength = 255;
            this.CompAccRiten.Name = "CompAccRiten";
            this.CompAccRiten.ReadOnly = true;
            this.CompAccRiten.Size = new System.Drawing.Size(75, 21);
            this.CompAccRiten.TabIndex = 253;
            this.CompAccRiten.TabStop = false;
            // 
            // CompRimImpMan
            // 
            this.CompRimImpMan.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CompRimImpMan.ForeColor = System.Drawing.Color.Black;
            this.CompRimImpMan.Location = new System.Drawing.Point(462, 25);
            this.CompRimImpMan.MaxLength = 255;
            this.CompRimImpMan.Name = "CompRimImpMan";
            this.CompRimImpMan.ReadOnly = true;
            this.CompRimImpMan.Size = new System.Drawing.Size(75, 21);
            this.CompRimImpMan.TabIndex = 252;
            this.CompRimImpMan.TabStop = false;
            // 
            // CompMan
            // 
            this.CompMan.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CompMan.ForeColor = System.Drawing.Color.Black;
            this.CompMan.Location = new System.Drawing.Point(381, 25);
            this.CompMan.MaxLength = 255;
            this.CompMan.Name = "CompMan";
            this.CompMan.ReadOnly = true;
            this.CompMan.Size = new System.Drawing.Size(75, 21);
            this.CompMan.TabIndex = 251;
            this.CompMan.TabStop = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(389, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 15);
            this.label2.TabIndex = 250;
            this.label2.Text = "Mandati";
            // 
            // CompRimRiten
            // 
            this.CompRimRiten.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CompRimRiten.ForeColor = System.Drawing.Color.Black;
            this.CompRimRiten.Location = new System.Drawing.Point(702, 25);
            this.CompRimRiten.MaxLength = 255;
            this.CompRimRiten.Name = "CompRimRiten";
            this.CompRimRiten.ReadOnly = true;
            this.CompRimRiten.Size = new System.Drawing.Size(75, 21);
            this.CompRimRiten.TabIndex = 249;
            this.CompRimRiten.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(304, 7);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 15);
            this.label3.TabIndex = 248;
            this.label3.Text = "Impegni";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(216, 7);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(80, 15);
            this.label10.TabIndex = 247;
            this.label10.Text = "Rimanenza";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(143, 7);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(67, 15);
            this.label11.TabIndex = 246;
            this.label11.Text = "Reversali";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(67, 7);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(70, 15);
            this.label13.TabIndex = 245;
            this.label13.Text = "Accertam.";
            // 
            // CompImp
            // 
            this.CompImp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CompImp.ForeColor = System.Drawing.Color.Black;
            this.CompImp.Location = new System.Drawing.Point(300, 25);
            this.CompImp.MaxLength = 255;
            this.CompImp.Name = "CompImp";
            this.CompImp.ReadOnly = true;
            this.CompImp.Size = new System.Drawing.Size(75, 21);
            this.CompImp.TabIndex = 244;
            this.CompImp.TabStop = false;
            // 
            // CompRimAccRev
            // 
            this.CompRimAccRev.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CompRimAccRev.ForeColor = System.Drawing.Color.Black;
            this.CompRimAccRev.Location = new System.Drawing.Point(219, 25);
            this.CompRimAccRev.MaxLength = 255;
            this.CompRimAccRev.Name = "CompRimAccRev";
            this.CompRimAccRev.ReadOnly = true;
            this.CompRimAccRev.Size = new System.Drawing.Size(75, 21);
            this.CompRimAccRev.TabIndex = 243;
            this.CompRimAccRev.TabStop = false;
            // 
            // CompRev
            // 
            this.CompRev.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CompRev.ForeColor = System.Drawing.Color.Black;
            this.CompRev.Location = new System.Drawing.Point(140, 25);
            this.CompRev.MaxLength = 255;
            this.CompRev.Name = "CompRev";
            this.CompRev.ReadOnly = true;
            this.CompRev.Size = new System.Drawing.Size(75, 21);
            this.CompRev.TabIndex = 242;
            this.CompRev.TabStop = false;
            // 
            // CompAcc
            // 
            this.CompAcc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CompAcc.ForeColor = System.Drawing.Color.Black;
            this.CompAcc.Location = new System.Drawing.Point(62, 25);
            this.CompAcc.MaxLength = 255;
            this.CompAcc.Name = "CompAcc";
            this.CompAcc.ReadOnly = true;
            this.CompAcc.Size = new System.Drawing.Size(75, 21);
            this.CompAcc.TabIndex = 241;
            this.CompAcc.TabStop = false;
            // 
            // lblRiepilogoFornitore
            // 
            this.lblRiepilogoFornitore.AutoSize = true;
            this.lblRiepilogoFornitore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRiepilogoFornitore.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblRiepilogoFornitore.Location = new System.Drawing.Point(491, 548);
            this.lblRiepilogoFornitore.Name = "lblRiepilogoFornitore";
            this.lblRiepilogoFornitore.Size = new System.Drawing.Size(296, 15);
            this.lblRiepilogoFornitore.TabIndex = 254;
            this.lblRiepilogoFornitore.Text = "Riepilogo contabile Fornitore/Corrispondente";
            // 
            // lblNettoMovim
            // 
            this.lblNettoMovim.AutoSize = true;
            this.lblNettoMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNettoMovim.Location = new System.Drawing.Point(574, 428);
            this.lblNettoMovim.Name = "lblNettoMovim";
            this.lblNettoMovim.Size = new System.Drawing.Size(41, 15);
            this.lblNettoMovim.TabIndex = 269;
            this.lblNettoMovim.Text = "Netto";
            // 
            // lblRitenutaMovim
            // 
            this.lblRitenutaMovim.AutoSize = true;
            this.lblRitenutaMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRitenutaMovim.Location = new System.Drawing.Point(574, 410);
            this.lblRitenutaMovim.Name = "lblRitenutaMovim";
            this.lblRitenutaMovim.Size = new System.Drawing.Size(61, 15);
            this.lblRitenutaMovim.TabIndex = 268;
            this.lblRitenutaMovim.Text = "Ritenuta";
            // 
            // NettoMovimento
            // 
            this.NettoMovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NettoMovimento.ForeColor = System.Drawing.Color.Black;
            this.NettoMovimento.Location = new System.Drawing.Point(649, 425);
            this.NettoMovimento.MaxLength = 255;
            this.NettoMovimento.Name = "NettoMovimento";
            this.NettoMovimento.ReadOnly = true;
            this.NettoMovimento.Size = new System.Drawing.Size(128, 21);
            this.NettoMovimento.TabIndex = 267;
            this.NettoMovimento.TabStop = false;
            // 
            // RitenutaMovimento
            // 
            this.RitenutaMovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RitenutaMovimento.ForeColor = System.Drawing.Color.Black;
            this.RitenutaMovimento.Location = new System.Drawing.Point(649, 407);
            this.RitenutaMovimento.MaxLength = 255;
            this.RitenutaMovimento.Name = "RitenutaMovimento";
            this.RitenutaMovimento.ReadOnly = true;
            this.RitenutaMovimento.Size = new System.Drawing.Size(128, 21);
            this.RitenutaMovimento.TabIndex = 266;
            this.RitenutaMovimento.TabStop = false;
            // 
            // FrmInterrogazioniFornCorrisp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(1284, 738);
            this.Controls.Add(this.lblRiepilogoFornitore);
            this.Controls.Add(this.pnlRiepilogoFornitore);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblDettaglioMovim);
            this.Controls.Add(this.pnlDettaglio);
            this.Controls.Add(this.btnElabora);
            this.Controls.Add(this.pnlRicerca);
            this.Controls.Add(this.treeViewPconti);
            this.Controls.Add(this.label4);
            this.Name = "FrmInterrogazioniFornCorrisp";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Interrogazioni Fornitori/Corrispondenti";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmInterrogazioniFornCorrisp_Load);
            this.pnlDettaglio.ResumeLayout(false);
            this.pnlDettaglio.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvDett)).EndInit();
            this.pnlRicerca.ResumeLayout(false);
            this.pnlRicerca.PerformLayout();
            this.pnlRiepilogoFornitore.ResumeLayout(false);
            this.pnlRiepilogoFornitore.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
