/*
 * Drives a Windows Forms child window for entering or varying an "R" (Reversale) or "M" (Mandato)
 * movement and its detail lines, optionally seeded from an AccertamentiImpegni record. The
 * constructor stores the insert-from-Acc/Imp flag and attaches focus-loss handlers. For Modalita
 * "nuovo", Load calls Nuovo; otherwise the caller's Modifica override fills the form from a grid
 * row. Both paths call ImpostaCampi first, then fill the combos and the details. Changing the type
 * runs ImpostaCampiAfterSelectionCboTipoMovimento, which shows or hides the amount columns and
 * moves controls, using cboTipoMovValuePrec as shared layout state.
 */
#region Librerie
using System;
using DataEntityThier;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace GarviZo
{
    public partial class FrmReversaliMandatiOrdinari : childForm
    {
        #region Dichiarazione oggetti, Variabili, Costanti

        /// <summary>
        /// Every query in this form goes through returnData(fields, from, where, order), and
        /// callers index Rows[0] directly. An empty result therefore throws, and the surrounding
        /// catch reports it.
        /// </summary>
        DataEntityThier.DataInterface _dataInterface = new DataEntityThier.DataInterface();
        DataEntityThier.UtilitiesSupport utilitiesSupport = new DataEntityThier.UtilitiesSupport();
        /// <summary>
        /// Replaced and reloaded in ImpostaCampi for the access year and entity, so each setup
        /// starts from a fresh object.
        /// </summary>
        DataEntityThier.BilancioConsuntivo recPconti = new DataEntityThier.BilancioConsuntivo();

        System.Collections.Hashtable item = new System.Collections.Hashtable();
        System.Collections.Hashtable itemDett = new System.Collections.Hashtable();

        /// <summary>
        /// Key of the ReversaliMandati row being varied; 0 while inserting. It is used in the where
        /// clauses for ReversaliMandati and LinkMandRevSplitIVA.
        /// </summary>
        int mIdRevMand;
        /// <summary>
        /// In the insert-from-Acc/Imp path this comes from the grid row's IdMovimento; when
        /// varying, it comes from the IdAccImp column of the loaded movement.
        /// </summary>
        int mIdAccImp;
        /// <summary>
        /// Filled from IdRevMandRitenuta only for "M" movements that have one; reset to 0 on
        /// insert.
        /// </summary>
        int mIdMovRitenuta;
        /// <summary>
        /// Filled only when LinkMandRevSplitIVA returns exactly one row for the movement; reset to
        /// 0 on insert.
        /// </summary>
        int mIdMovSplitIVA;
        /// <summary>
        /// A value of 0 means no supplier. ImpostaCampi resets it, then either
        /// CaricaAccertamentoImpegno (insert from Acc/Imp) or Modifica (variation) sets it. The
        /// supplier lookup in Modifica runs only when it is non-zero.
        /// </summary>
        int mIdFornCorrisp;

        System.Collections.Generic.List<DataEntityThier.ImportiPerCapitolo> _listaCapitoli;
        /// <summary>
        /// Keeps the emission date text exactly as loaded in Modifica, separate from the editable
        /// field.
        /// </summary>
        string dataEmissCaricata = "";
        string mCausaleRitenutaSalvata = "";
        string mCausaleSplitIVASalvata = "";

        /// <summary>
        /// Row of ReversaliMandati read in the variation branch of Modifica. It is read again later
        /// in the same method for IdFornCorrisp, which is why that later read is guarded to the
        /// variation path.
        /// </summary>
        DataRow dr;

        // Id capitoli
        int gridRowDett = 0;
        int _IdPianoContiFinCompetenzaMov = 0;
        int _IdPianoContiFinPercentualeCassa = 0;
        int _IdPianoContiFinIva = 0;
        int _IdPianoContiFinSpese = 0;
        int _IdCapitoloRitenuta = 0;
        int _IdCapitoloSplitIVA = 0;

        // gestione fornitore
        bool _bFornitore = false;
        /// <summary>
        /// Together with _bFornitore and _bFornSeSoggRitenutaFisc, these are set from the
        /// FornitoriCorrispondenti flags only when Modifica finds a supplier id. Otherwise they
        /// keep their initial false.
        /// </summary>
        bool _bFornSeSoggIVA = false;
        string _IdPercentuale = "";
        /// <summary>
        /// Holds IdRitenuteFiscali as text; a null column becomes an empty string through
        /// DBNull.ToString().
        /// </summary>
        string _IdCodRitenuta = "";
        bool _bFornSeSoggRitenutaFisc = false;

        // Gestione descrizioni capitoli
        // ------------------------------
        bool _elargeDescrBreveComp = false;
        bool _elargeDescrBrevePerc = false;
        bool _elargeDescrBreveIva = false;
        bool _elargeDescrBreveSpese = false;
        bool _elargeDescrBreveRitenuta = false;
        bool _elargeDescrBreveSplitIVA = false;

        // colore gridview readonly
        System.Drawing.Color _ColorOn = Color.White;
        System.Drawing.Color _ColorOff = Color.Gainsboro;

        /// <summary>
        /// Records which layout the movable controls currently sit in ("R" or "M"). It is not
        /// simply the previous combo value. ImpostaCampiAfterSelectionCboTipoMovimento shifts the
        /// controls only when this differs from the new type and then updates it, so each shift is
        /// applied once.
        /// </summary>
        string cboTipoMovValuePrec;

        /// <summary>
        /// Set by the constructor. When true, Modifica behaves as an insert seeded from an Acc/Imp
        /// grid row rather than as a variation.
        /// </summary>
        bool _nuovoInsDaAccImpOrdinari;

        #endregion

        #region Controlli
        private System.ComponentModel.IContainer components = null;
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
        private System.Windows.Forms.ComboBox cboFormePagamento;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ToolStrip toolStripDett;
        private System.Windows.Forms.ToolStripButton savetoolStripDett;
        private System.Windows.Forms.ToolStripButton newtoolStripDett;
        private System.Windows.Forms.ToolStripButton deletetoolStripDett;
        private System.Windows.Forms.ToolStripButton annullatoolStripDett;
        private System.Windows.Forms.GroupBox groupBoxRifRevRitenuta;
        private System.Windows.Forms.MaskedTextBox numeroRitenuta;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.MaskedTextBox dataemissRitenuta;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.MaskedTextBox esercizioRitenuta;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.GroupBox groupBoxRifAccImp;
        private System.Windows.Forms.MaskedTextBox numeroAccImp;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.MaskedTextBox dataemissAccImp;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.MaskedTextBox esercizioAccImp;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.MaskedTextBox dataemissRR;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tipoMovimRitenuta;
        private System.Windows.Forms.TextBox TipoMovimAccImp;
        private System.Windows.Forms.GroupBox groupBoxInserimRitenuta;
        private System.Windows.Forms.TextBox DescRitenutaCapitoli;
        private System.Windows.Forms.TextBox aliquotapercentualeritenutafiscale;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox ritenutacapitoli;
        private System.Windows.Forms.Label label20;
        private TextEditCurrency ritenuta;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox causaleritenuta;
        private System.Windows.Forms.Button btnInsRitenuta;
        private System.Windows.Forms.ToolStrip toolStripGBox;
        private System.Windows.Forms.ToolStripButton saveToolStripGBox;
        private System.Windows.Forms.ToolStripButton annullaToolStripGBox;
        private TextEditCurrency NettoMovimento;
        private TextEditCurrency RitenutaMovimento;
        private System.Windows.Forms.Label lblNettoMovim;
        private System.Windows.Forms.Label lblRitenutaMovim;
        private System.Windows.Forms.Button btnInsSplitIVA;
        private System.Windows.Forms.GroupBox groupBoxInserimSplitIVA;
        private System.Windows.Forms.TextBox DescSplitIVACapitoli;
        private System.Windows.Forms.ToolStrip toolStripGBoxSplitIVA;
        private System.Windows.Forms.ToolStripButton saveToolStripGBoxSplitIVA;
        private System.Windows.Forms.ToolStripButton annullaToolStripGBoxSplitIVA;
        private System.Windows.Forms.TextBox SplitIVACapitoli;
        private System.Windows.Forms.Label label22;
        private TextEditCurrency ImpSplitIVA;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox CausaleSplitIVA;
        private System.Windows.Forms.Label lblSplitIVAMovim;
        private TextEditCurrency SplitIVAMovimento;
        private System.Windows.Forms.GroupBox groupBoxRR;
        private System.Windows.Forms.MaskedTextBox dataemissRRNuovoAccImp;
        private System.Windows.Forms.Label label21;
        #endregion

        #region Main
        //Costruttore allocazione componenti visuali
        public FrmReversaliMandatiOrdinari(bool nuovoInsDaAccImpOrdinari)
        {
            InitializeComponent();
            // Form and first tab page share the background built from the three Program RGB
            // components.
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
            tabControl1.TabPages[0].BackColor = this.BackColor;
            // Stored before Load or Modifica can run, since both ImpostaCampi and Modifica branch
            // on it.
            _nuovoInsDaAccImpOrdinari = nuovoInsDaAccImpOrdinari;

            // Gestione calcoli
            competenzacapitoli.LostFocus += new System.EventHandler(competenzacapitoli_LostFocus);
            // Subscribed once in the constructor, so each handler runs once per focus loss for the
            // lifetime of the form.
            percentualecapitoli.LostFocus += new System.EventHandler(percentualecapitoli_LostFocus);
            ivacapitoli.LostFocus += new System.EventHandler(ivacapitoli_LostFocus);
            spesecapitoli.LostFocus += new System.EventHandler(spesecapitoli_LostFocus);

            // The amount and rate boxes get handlers too, including the withholding and split IVA
            // chapter fields.
            competenza.LostFocus += new System.EventHandler(competenza_LostFocus);
            percentualecassa.LostFocus += new System.EventHandler(percentualecassa_LostFocus);
            iva.LostFocus += new System.EventHandler(iva_LostFocus);
            spese.LostFocus += new System.EventHandler(spese_LostFocus);
            aliquotapercentualecassa.LostFocus += new System.EventHandler(aliquotapercentualecassa_LostFocus);
            aliquotapercentualeiva.LostFocus += new System.EventHandler(aliquotapercentualeiva_LostFocus);
            ritenutacapitoli.LostFocus += new System.EventHandler(ritenutacapitoli_LostFocus);
            aliquotapercentualeritenutafiscale.LostFocus += new System.EventHandler(aliquotapercentualeritenutafiscale_LostFocus);
            SplitIVACapitoli.LostFocus += new System.EventHandler(SplitIVACapitoli_LostFocus);

            toolTip1.SetToolTip(btnLoadFornitori, "Ricerca fornitore");
        }

        private void FrmReversaliMandatiOrdinari_Load(object sender, EventArgs e)
        {
            // Only "nuovo" (case-insensitive) triggers setup here; for any other mode the form is
            // filled by the Modifica call instead.
            if (Modalita != string.Empty)
            {
                switch (Modalita.ToLower())
                {
                    case "nuovo":
                        Nuovo();
                        break;
                }
            }
        }
        #endregion

        #region Funzioni
        //-------------------------------------------------------------------
        private void ImpostaCampi()
        {
            // A new object is created on each call, then loaded for Program.annoAccesso and
            // Program.idEnteAccessoLogIn with "%" as the partial code or description.
            recPconti = new DataEntityThier.BilancioConsuntivo();
            recPconti.Esercizio = Program.annoAccesso;
            recPconti.IdEnte = Program.idEnteAccessoLogIn;
            recPconti.GetPianoContiByPartialCodiceorDescription("%", true);

            // The year is never editable, and detail saving stays off until a detail action
            // enables it.
            esercizio.ReadOnly = true;
            savetoolStripDett.Enabled = false;


            // The four row amounts start at "0" before the detail fields are disabled.
            competenza.Text = "0";
            percentualecassa.Text = "0";
            iva.Text = "0";
            spese.Text = "0";

            DisabilitaCampiDett();

            // Must be reset before CaricaAccertamentoImpegno runs, because in the
            // insert-from-Acc/Imp path that method is what sets it. Modifica keeps this order.
            mIdFornCorrisp = 0;

            // groupBoxRR stays visible only for a plain insert, meaning Modalita is "nuovo" and
            // the form was not opened from an Acc/Imp.
            if (Modalita.ToLower() != "nuovo" || _nuovoInsDaAccImpOrdinari)
            {
                groupBoxRR.Visible = false;
            }
            
            // Modifica sets Modalita to "nuovo" before calling here when the flag is true, so the
            // insert-from-Acc/Imp case also takes this branch.
            if (Modalita.ToLower() == "nuovo")
            {
                this.Text += " - Inserimento";

                // Zero ids mark the movement, its withholding and its split IVA as not yet saved.
                mIdRevMand = 0;
                mIdAccImp = 0;
                mIdMovRitenuta = 0;
                mIdMovSplitIVA = 0;

                // A new record has no number yet. Year and emission date come from the access year
                // and system access date, and the date is locked.
                lblNumero.Visible = false;
                numero.Visible = false;
                esercizio.Text = Program.annoAccesso.ToString();
                dataemissione.Text = Program.dataSistemaAccesso.ToShortDateString();
                dataemissione.ReadOnly = true;

                // Both reference groups start hidden; the Acc/Imp one is shown again just below
                // when the form comes from an Acc/Imp.
                groupBoxRifAccImp.Visible = false;
                groupBoxRifRevRitenuta.Visible = false;
                
                if (_nuovoInsDaAccImpOrdinari)
                {
                    this.Text += " da Acc./Imp. ordinario";

                    // The type is derived from the Acc/Imp row in Modifica, so the user cannot
                    // change it.
                    cboTipoMovimento.Enabled = false;

                    groupBoxRifAccImp.Visible = true;
                    // The group caption turns crimson. ForeColor is an ambient property that
                    // children inherit, so each child is set back to ControlText and disabled,
                    // leaving the reference visible but read-only.
                    groupBoxRifAccImp.ForeColor = Color.Crimson;
                    foreach (Control cTemp in groupBoxRifAccImp.Controls)
                    {
                        cTemp.ForeColor = SystemColors.ControlText;
                        cTemp.Enabled = false;
                    }

                    // Bottoni su dettaglio
                    newtoolStripDett.Enabled = false;
                    // Detail lines cannot be added or deleted when they come from the Acc/Imp; the
                    // same holds in variation below.
                    deletetoolStripDett.Enabled = false;
                }
            }
            else // variazione
            {
                // In variation the type, the supplier code and search, and the withholding button
                // are locked. Modifica may show the button again as "Modifica Ritenuta" when a
                // withholding exists.
                this.Text += " - Variazione";
                cboTipoMovimento.Enabled = false;
                codicericercafornitore.ReadOnly = true;
                btnLoadFornitori.Enabled = false;
                btnInsRitenuta.Visible = false;

                // Bottoni su dettaglio
                newtoolStripDett.Enabled = false;
                deletetoolStripDett.Enabled = false;

                // Same crimson-caption, read-only treatment as in the insert branch, applied to
                // both reference groups.
                groupBoxRifAccImp.ForeColor = Color.Crimson;
                foreach (Control cTemp in groupBoxRifAccImp.Controls)
                {
                    cTemp.ForeColor = SystemColors.ControlText;
                    cTemp.Enabled = false;
                }

                groupBoxRifRevRitenuta.ForeColor = Color.Crimson;
                foreach (Control cTemp in groupBoxRifRevRitenuta.Controls)
                {
                    cTemp.ForeColor = SystemColors.ControlText;
                    cTemp.Enabled = false;
                }
            }

            // Label di riepilogo movimento da inserire
            lblSplitIVAMovim.Visible = false;
            // These summary fields and their labels are hidden on every setup, whatever the mode.
            lblRitenutaMovim.Visible = false;
            lblNettoMovim.Visible = false;
            SplitIVAMovimento.Visible = false;
            RitenutaMovimento.Visible = false;
            NettoMovimento.Visible = false;
            
        }
        //-------------------------------------------------------------------
        public void Nuovo()
        {
            try
            {
                // Setup must come first, because it sets the title, the ids and visibility that
                // the loaders below rely on.
                ImpostaCampi();

                CaricaCboTipoMovimento();
                // CaricaCboTipoMovimento leaves index 0 ("R") selected, so "M" is set afterwards.
                // A programmatic SelectedValue does not raise SelectionChangeCommitted, so no
                // layout shift runs. The layout marker is set to "M" by hand to match.
                cboTipoMovimento.SelectedValue = "M"; // mandato
                cboTipoMovValuePrec = "M";  // mandato
                CaricaCboTipoDelibera();
                CaricaCboFormePagamento();
                CaricaDettaglio();

                // The split IVA button is shown only when AbilitaRegimeSplitIVA returns true.
                if (AbilitaRegimeSplitIVA()) 
                {
                    btnInsSplitIVA.Visible = true;
                }
            }
            catch (Exception err)
            {
                // Any failure during loading is shown with the error text and the form keeps
                // whatever was filled so far; nothing is rethrown.
                string MessaggioVisualizzato = "Errore sql nel caricamento dati reversali mandati ordinari\r\n";
                MessageBox.Show(MessaggioVisualizzato + err.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            
        }
        //-------------------------------------------------------------------
        //modifica dell'elemento
        public override bool Modifica(DataGridViewRow recordDaModificare)
        {
            try
            {
                // Two paths. With the flag, the grid row is an Acc/Imp and the form becomes an
                // insert seeded from it. Without it, the row is an existing ReversaliMandati
                // movement to vary.
                if (_nuovoInsDaAccImpOrdinari)
                {
                    // Switching to "nuovo" before ImpostaCampi makes the setup take its insert
                    // branch.
                    Modalita = "nuovo";

                    ImpostaCampi();

                    // Here IdMovimento is the AccertamentiImpegni key, not a movement key.
                    mIdAccImp = Convert.ToInt32(recordDaModificare.Cells["IdMovimento"].Value.ToString());

                    // Because the flag is true, this also takes the supplier id from the Acc/Imp
                    // row.
                    CaricaAccertamentoImpegno();

                    CaricaCboTipoMovimento();
                    // Trimmed, upper-cased "I" maps to "M"; any other value maps to "R". For
                    // example, "i " gives "M" and "A" gives "R".
                    cboTipoMovimento.SelectedValue = recordDaModificare.Cells["TipoMovimento"].Value.ToString().Trim().ToUpper() == "I" ? "M" : "R";
                    // For "R", the marker is set to "M" so the call below moves the controls once
                    // by +300/+215, hides the "M"-only columns and sets the marker to "R".
                    if (cboTipoMovimento.SelectedValue.ToString() == "R")
                    {
                        cboTipoMovValuePrec = "M";  // mandato
                        ImpostaCampiAfterSelectionCboTipoMovimento();
                    }
                    else
                    {
                        // impostiamo in 2 step 
                        // 1 - currente
                        // 2 - funzione ImpostaCampiAfterSelectionCboTipoMovimento per cambio, visibilità su campi dettagli 
                        //----------------------------------------------------------------------
                        cboTipoMovValuePrec = "R"; // reversale 
                        // In the "M" case no layout call is made, so only the split IVA button is
                        // adjusted here.
                        if (AbilitaRegimeSplitIVA())
                        {
                            btnInsSplitIVA.Visible = true;
                        }
                    }

                    CaricaCboTipoDelibera();
                    CaricaCboFormePagamento();
                    // Details are loaded after the type and its layout are settled, because the
                    // layout call clears amounts and totals.
                    CaricaDettaglioDaAccImpOrdinari(true);
                }
                else
                {
                    ImpostaCampi();

                    // In this path IdMovimento is the ReversaliMandati key.
                    mIdRevMand = Convert.ToInt32(recordDaModificare.Cells["IdMovimento"].Value.ToString());

                    // Rows[0] throws when no row matches, which the catch reports. The row is kept
                    // in the field dr for the supplier read further down.
                    dr = _dataInterface.returnData("Esercizio, TipoMovimento, Numero, IdEnte, DataEmissione, IdFormePagRisc, IdFornCorrisp, IdAccImp, IdRevMandRitenuta",
                                                            "ReversaliMandati",
                                                            "IdRevMand = " + mIdRevMand, "").Rows[0];

                    // Convert.ToInt32 throws on a DBNull IdAccImp, which also ends in the catch.
                    mIdAccImp = Convert.ToInt32(dr["IdAccImp"]);

                    esercizio.Text = dr["Esercizio"].ToString();
                    numero.Text = dr["Numero"].ToString();

                    CaricaCboTipoMovimento();
                    cboTipoMovimento.SelectedValue = dr["TipoMovimento"].ToString().Trim();
                    // Only "R" needs the layout call, since controls start in "M" positions. Any
                    // other type just records its trimmed value as the layout marker.
                    if (dr["TipoMovimento"].ToString().Trim().ToUpper() == "R")
                    {
                        cboTipoMovValuePrec = "M";  // mandato
                        ImpostaCampiAfterSelectionCboTipoMovimento();
                    }
                    else
                    {
                        cboTipoMovValuePrec = dr["TipoMovimento"].ToString().Trim();
                    }

                    dataemissione.Text = dr["DataEmissione"].ToString();
                    // The loaded date text is kept separately from the field the user can see.
                    dataEmissCaricata = dr["DataEmissione"].ToString();
                    // The flag is false here, so the supplier id is not taken from the Acc/Imp but
                    // from dr below.
                    CaricaAccertamentoImpegno();

                    CaricaCboFormePagamento();
                    // The payment form is selected by its trimmed id only after the list has been
                    // bound.
                    cboFormePagamento.SelectedValue = dr["IdFormePagRisc"].ToString().Trim();
                    // The delibera combo is filled and left on its empty first entry.
                    CaricaCboTipoDelibera();

                    CaricaDettaglio();

                    // split IVA 
                    if (cboTipoMovimento.SelectedValue.ToString() == "M")
                    {
                        // Split IVA applies only to "M". Exactly one link row loads it; with zero
                        // or several rows nothing is loaded and the button keeps its current
                        // state.
                        DataTable dt = _dataInterface.returnData("IdRevSplitIVA", "LinkMandRevSplitIVA", "IdRevMand = " + mIdRevMand, "");
                        if (dt.Rows.Count == 1)   // uno solo lo prevediamo
                        {
                            mIdMovSplitIVA = Convert.ToInt32(dt.Rows[0]["IdRevSplitIVA"]);
                            CaricaMovimRegimeSplitIVA();
                            btnInsSplitIVA.Text = "Modifica split IVA";
                            btnInsSplitIVA.Visible = true;
                            AggiornaImpNettoMovimento();
                        }
                    }

                    // ritenuta fiscale
                    if (dr["IdRevMandRitenuta"].ToString() != "" && cboTipoMovimento.SelectedValue.ToString() == "M")
                    {
                        mIdMovRitenuta = Convert.ToInt32(dr["IdRevMandRitenuta"]);
                        CaricaMovimRitenutaFiscale();
                        btnInsRitenuta.Text = "Modifica Ritenuta";
                        btnInsRitenuta.Visible = true;
                        AggiornaImpNettoMovimento();
                    }
                }

                // Only the variation path assigned dr in this call. The insert-from-Acc/Imp path
                // already got the supplier id from CaricaAccertamentoImpegno.
                if (!_nuovoInsDaAccImpOrdinari)
                {
                    // Caricamento fornitore
                    if (dr["IdFornCorrisp"].ToString() != "")
                    {
                        mIdFornCorrisp = Convert.ToInt32(dr["IdFornCorrisp"]);
                    }
                }

                // With a supplier, two left joins pick name fields from AnagraficaPersona when
                // IdAnagraficaPersona is set, otherwise from ViewAnagraficaPersonaTiIscritti.
                if (mIdFornCorrisp != 0)
                {
                    string campi = "FornitoriCorrispondenti.SeSoggettoIVA, FornitoriCorrispondenti.SeSoggettoRitenutaFiscale, " +
                                    "Case When IdAnagraficaTiIscritti Is Null Then 'NO' Else 'SI' End As IscrittoCollegio, " +
                                    "CodiceRicerca, " +
                                    "Case When IdAnagraficaPersona Is Null Then ViewAnagraficaPersonaTiIscritti.Cognome Else AnagraficaPersona.Cognome End As Cognome, " +
                                    "Case When IdAnagraficaPersona Is Null Then ViewAnagraficaPersonaTiIscritti.Nome Else AnagraficaPersona.Nome End As Nome, " +
                                    "Case When IdAnagraficaPersona Is Null Then ViewAnagraficaPersonaTiIscritti.DenominazioneAna Else AnagraficaPersona.DenominazioneAna End As Denominazione, " +
                                    "IdRitenuteFiscali";

                    string from = "FornitoriCorrispondenti Left Join AnagraficaPersona On FornitoriCorrispondenti.IdAnagraficaPersona = AnagraficaPersona.IdAnagrafica " +
                                    "Left Join ViewAnagraficaPersonaTiIscritti On FornitoriCorrispondenti.IdAnagraficaTiIscritti = ViewAnagraficaPersonaTiIscritti.IdAnagrafica";

                    DataTable dt = _dataInterface.returnData(campi, from, "IdFornCorrisp = " + mIdFornCorrisp, "");

                    // Rows[0] throws if the supplier row is missing; the catch reports it.
                    DataRow drPrimaRiga = dt.Rows[0];

                    codicericercafornitore.Text = drPrimaRiga["CodiceRicerca"].ToString();

                    // A non-blank Denominazione wins. Otherwise Cognome and Nome are joined with a
                    // space, so "Rossi" and "Anna" give "Rossi Anna".
                    if (drPrimaRiga["Denominazione"].ToString().Trim() != "")
                    {
                        descfornitore.Text = drPrimaRiga["Denominazione"].ToString().Trim();
                    }
                    else
                    {
                        descfornitore.Text = drPrimaRiga["Cognome"].ToString().Trim() + " " +
                                             drPrimaRiga["Nome"].ToString().Trim();
                    }

                    _bFornitore = true;
                    // Convert.ToBoolean throws on a DBNull flag, so both columns must hold values.
                    _bFornSeSoggIVA = Convert.ToBoolean(drPrimaRiga["SeSoggettoIVA"]);
                    _bFornSeSoggRitenutaFisc = Convert.ToBoolean(drPrimaRiga["SeSoggettoRitenutaFiscale"]);

                    _IdCodRitenuta = drPrimaRiga["IdRitenuteFiscali"].ToString();
                }

                if (_nuovoInsDaAccImpOrdinari)
                {
                    // Se il totale del movimento è zero allora no salvataggio e viene disabilitato il bottone

                    if (Convert.ToDecimal(totalemovimento.Text) == 0)
                    {
                        MessageBox.Show("Impossibile salvare, visto che la rimanenza" + System.Environment.NewLine + "importi è zero per tutto il movimento !", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
                    }
                }
            }
            catch (Exception err)
            {
                string MessaggioVisualizzato = "Errore sql nel caricamento dati reversali mandati ordinari\r\n";
                MessageBox.Show(MessaggioVisualizzato + err.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                // Returning false tells the caller the load failed after the message was shown.
                return false;
            }
            finally
            {
            }
            // Reached only when every step succeeded.
            return true;
        }

        //-------------------------------------------------------------------
        private void CaricaAccertamentoImpegno()
        {
            try
            {
                // One row of AccertamentiImpegni is read, with TipoMovimento 'A' shown as
                // "Accertamento" and any other value as "Impegno".
                DataRow dr = _dataInterface.returnData(
                                        "Esercizio, Numero, Case TipoMovimento When 'A' Then 'Accertamento' Else 'Impegno' End As DescTipoMov, DataEmissione, DataRiaccReimp, IdFornCorrisp",
                                        "AccertamentiImpegni",
                                        "IdAccImp = " + mIdAccImp, "").Rows[0];
                esercizioAccImp.Text = dr["Esercizio"].ToString();
                numeroAccImp.Text = dr["Numero"].ToString();
                TipoMovimAccImp.Text = dr["DescTipoMov"].ToString();
                dataemissAccImp.Text = dr["DataEmissione"].ToString();
                // DataRiaccReimp fills dataemissRR in the reference group.
                dataemissRR.Text = dr["DataRiaccReimp"].ToString();

                // The supplier is taken from the Acc/Imp only in the insert-from-Acc/Imp path. A
                // null IdFornCorrisp leaves the 0 set by ImpostaCampi.
                if (_nuovoInsDaAccImpOrdinari)
                {
                    if (dr["IdFornCorrisp"].ToString() != "")
                    {
                        mIdFornCorrisp = Convert.ToInt32(dr["IdFornCorrisp"]);
                    }
                }
            }
            catch (Exception err)
            {
                string messaggio = "Dati accertamento/impegno\r\n";
                // The failure is rethrown with a prefix so the caller's message names the section.
                // Only the message text is carried into the new exception.
                throw new Exception(messaggio + err.Message);
            }
        }

        //-------------------------------------------------------------------
        private void CaricaCboTipoMovimento()
        {
            try
            {
                // Items.Clear throws while a DataSource is bound, so the binding is removed first.
                cboTipoMovimento.DataSource = null;
                cboTipoMovimento.Items.Clear();

                System.Collections.Generic.List<MyCollection> itemColl = new System.Collections.Generic.List<MyCollection>();
                itemColl.Add(new MyCollection("R", "Reversale"));
                itemColl.Add(new MyCollection("M", "Mandato"));

                // Two fixed entries, "R" and "M", bound as value and display members.
                cboTipoMovimento.DataSource = itemColl;
                cboTipoMovimento.ValueMember = "getkey";
                cboTipoMovimento.DisplayMember = "getValue";
                cboTipoMovimento.Refresh();
                // Always leaves "R" selected, so callers that need "M" must set SelectedValue
                // afterwards.
                cboTipoMovimento.SelectedIndex = 0;     // 0 reversale
            }
            catch (Exception err)
            {
                string messaggio = "Elenco tipo movimento\r\n";
                throw new Exception(messaggio + err.Message);
            }
        }

        //-------------------------------------------------------------------
        private void cboTipoMovimento_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectionChangeCommitted fires only on user changes, so programmatic selections in
            // Nuovo and Modifica do not reach this handler.
            ImpostaCampiAfterSelectionCboTipoMovimento();
        }

        /// <summary>
        /// Resets the form for the chosen type. It clears the competence fields, the withholding
        /// and split IVA, hides or shows the "M"-only columns, moves shared controls between the
        /// two layouts, cancels any pending detail edit on insert, clears movement totals, reloads
        /// details for a plain insert and recomputes the net.
        /// </summary>
        private void ImpostaCampiAfterSelectionCboTipoMovimento()
        {

            // svuota campi competenza capitoli e importi totali
            competenzacapitoli.Text = "";
            // The description box is emptied and hidden along with the chapter code and its
            // amount.
            DescCompetenzaCapitoli.Text = "";
            DescCompetenzaCapitoli.Visible = false;
            competenza.Text = "";

            // svuota ritenuta
            groupBoxInserimRitenuta.Visible = false;
            // The withholding group is hidden before its fields are cleared.
            PulisciCampiRitenutaFiscale();

            // svuota split IVA 
            PulisciCampiSplitIVA();

            // "R" uses a single amount column. The cash, IVA, expense and total columns are hidden
            // and emptied, and the withholding and split IVA buttons are hidden.
            if (cboTipoMovimento.SelectedValue.ToString() == "R") // Reversale
            {
                lblFornitore.Text = "Corrispondente";
                lblCapitoli.Text = "Capitolo";
                lblImporti.Text = "Importo";
                lblCompetenza.Text = "";
                lblCompetenzaMovim.Text = "Importo";

                lblAliqPercCassa.Visible = false;
                aliquotapercentualecassa.Visible = false;
                aliquotapercentualecassa.Text = "";

                lblPercentuale.Visible = false;
                percentualecapitoli.Visible = false;
                percentualecapitoli.Text = "";
                percentualecassa.Visible = false;
                percentualecassa.Text = "";

                lblAliqPercIva.Visible = false;
                aliquotapercentualeiva.Visible = false;
                aliquotapercentualeiva.Text = "";

                lblIva.Visible = false;
                ivacapitoli.Visible = false;
                ivacapitoli.Text = "";
                iva.Visible = false;
                iva.Text = "";

                lblSpese.Visible = false;
                spesecapitoli.Visible = false;
                spesecapitoli.Text = "";
                spese.Visible = false;
                spese.Text = "";

                lblTotaleRiga.Visible = false;
                totale.Visible = false;
                totale.Text = "";

                lblPercentMovim.Visible = false;
                percentualemovimento.Visible = false;
                percentualemovimento.Text = "";

                lblIvaMovim.Visible = false;
                ivamovimento.Visible = false;
                ivamovimento.Text = "";

                lblSpeseMovim.Visible = false;
                spesemovimento.Visible = false;
                spesemovimento.Text = "";

                lblTotaleMovim.Visible = false;
                totalemovimento.Visible = false;
                totalemovimento.Text = "";

                btnInsRitenuta.Visible = false;
                btnInsSplitIVA.Visible = false;

                // The moves happen only when the controls sit in "M" positions. For example, with
                // the marker "M", choosing "R" adds 300 to the detail controls and 215 to the
                // movement-summary pair, then sets the marker to "R". Choosing "R" again moves
                // nothing.
                if (cboTipoMovValuePrec != "R") // ricade su "M"
                {
                    // elemnti di movimento tabella dettagli ma benche invisible, movimento
                    lblCompetenza.Left += 300;
                    lblCompetenzaMovim.Left += 215;
                    lblCapitoli.Left += 300;
                    competenzacapitoli.Left += 300;
                    DescCompetenzaCapitoli.Left += 300;
                    lblImporti.Left += 300;
                    competenza.Left += 300;
                    lblRiepilogoMovim.Left += 215;
                    competenzamovimento.Left += 215;

                    // Riporta al valore corrente
                    cboTipoMovValuePrec = "R";  // reversale
                }
            }
            else if (cboTipoMovimento.SelectedValue.ToString() == "M") // Mandato
            {
                // sono volutamente sfasati
                lblFornitore.Text = "Fornitore";
                lblCapitoli.Text = "Capitoli";
                lblImporti.Text = "Importi";
                lblCompetenza.Text = "Imponibile";
                lblCompetenzaMovim.Text = "Imponibile";

                // The "M" columns are shown again, but the text emptied in the "R" branch stays
                // empty.
                lblAliqPercCassa.Visible = true;
                aliquotapercentualecassa.Visible = true;

                lblPercentuale.Visible = true;
                percentualecapitoli.Visible = true;
                percentualecassa.Visible = true;

                lblAliqPercIva.Visible = true;
                aliquotapercentualeiva.Visible = true;

                lblIva.Visible = true;
                ivacapitoli.Visible = true;
                iva.Visible = true;

                lblSpese.Visible = true;
                spesecapitoli.Visible = true;
                spese.Visible = true;

                lblTotaleRiga.Visible = true;
                totale.Visible = true;

                lblPercentMovim.Visible = true;
                percentualemovimento.Visible = true;

                lblIvaMovim.Visible = true;
                ivamovimento.Visible = true;

                lblSpeseMovim.Visible = true;
                spesemovimento.Visible = true;

                lblTotaleMovim.Visible = true;
                totalemovimento.Visible = true;

                // In variation the withholding and split IVA buttons are handled by Modifica
                // instead.
                if (Modalita.ToLower() == "nuovo") 
                {
                    btnInsRitenuta.Visible = true;
                    if (AbilitaRegimeSplitIVA()) 
                    {
                        btnInsSplitIVA.Visible = true;
                    }
                }

                // The exact inverse of the "R" shift, -300 and -215, so switching back and forth
                // returns the controls to the same positions.
                if (cboTipoMovValuePrec != "M") // ricade su "R" reversale
                {
                    // elemnti di movimento tabella dettagli ma benche invisible, movimento
                    lblCompetenza.Left += -300;
                    lblCompetenzaMovim.Left += -215;
                    lblCapitoli.Left += -300;
                    competenzacapitoli.Left += -300;
                    DescCompetenzaCapitoli.Left += -300;
                    lblImporti.Left += -300;
                    competenza.Left += -300;
                    lblRiepilogoMovim.Left += -215;
                    competenzamovimento.Left += -215;

                    // Riporta al valore corrente
                    cboTipoMovValuePrec = "M";  // mandato
                }
            }

            if (Modalita.ToLower() == "nuovo")
            {
                // PerformClick runs the detail cancel button's Click handler on insert, discarding
                // any detail being edited.
                annullatoolStripDett.PerformClick();
            }

            // resetta totali mov
            competenzamovimento.Text = "";
            // Movement totals are emptied for both types before the details are reloaded.
            percentualemovimento.Text = "";
            ivamovimento.Text = "";
            spesemovimento.Text = "";
            totalemovimento.Text = "";

            // Only a plain insert reloads details here. The insert-from-Acc/Imp path loads them
            // itself in Modifica after this call, so this reload would be overwritten.
            if (Modalita.ToLower() == "nuovo" && !_nuovoInsDaAccImpOrdinari)
            {
                CaricaDettaglio();
            }

            // Runs last, once the totals and withholding and split IVA fields have been reset.
            AggiornaImpNettoMovimento();
        }

        //-------------------------------------------------------------------
        private void CaricaCboTipoDelibera()
        {
            try
            {
                cboTipoDelibera.DataSource = null;
                cboTipoDelibera.Items.Clear();

                // Filtered by GlobalEnvironment year and entity, not the Program access values,
                // and ordered by Descrizione.
                DataTable dt = _dataInterface.returnData("Id, CodiceDelibera, Descrizione",
                                    "TabellaCodificaDelibere",
                                    "Esercizio = " + DataEntityThier.GlobalEnvironment.EsercizioSelezionato + " And IdEnte = " +
                                    DataEntityThier.GlobalEnvironment.IdEnteSelezionato, "Descrizione");
                // With no rows the method returns early, leaving the combo unbound and empty.
                if (dt.Rows.Count == 0) return;

                System.Collections.Generic.List<MyCollection> itemColl = new System.Collections.Generic.List<MyCollection>();
                // A leading blank entry with key 0 lets the combo show no delibera.
                itemColl.Add(new MyCollection(0, ""));

                foreach (DataRow drT in dt.Rows)
                    itemColl.Add(new MyCollection(drT["Id"],
                                                  drT["Descrizione"].ToString().Trim()));

                cboTipoDelibera.DataSource = itemColl;
                cboTipoDelibera.ValueMember = "getKey";
                cboTipoDelibera.DisplayMember = "getValue";
                // Index 0 is that blank entry.
                cboTipoDelibera.SelectedIndex = 0;          // Vuoto
            }
            catch (Exception err)
            {
                string messaggio = "Elenco tipo delibera\r\n";
                throw new Exception(messaggio + err.Message);
            }
        }
        #endregion

        
    }
}
