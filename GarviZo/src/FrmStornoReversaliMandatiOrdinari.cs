/*
 * Builds a child form for creating or editing a storno (reversal) of an ordinary reversale or
 * mandato, and fills it from the database through the form's DataInterface. Modifica is the entry
 * point, and it works in one of two modes. In new mode the grid row is an original
 * ReversaliMandati movement and the storno starts from it. In edit mode the row is an existing
 * ReversaliMandatiStorno record, which is read back into the form. Both modes reset the form with
 * ImpostaCampi first, then fill the combos and the detail grid, then the original movement and its
 * linked accertamento/impegno. That order matters because those loaders read the grid and pass ids
 * to each other through the mId fields. The type combo chooses between an SR and an SM layout, and
 * cboTipoMovValuePrec records which control offsets are in effect.
 */
using System;
using DataEntityThier;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace GarviZo
{
    public partial class FrmStornoReversaliMandatiOrdinari : childForm
    {
        /// <summary>
        /// Single data-access object used for every query here. returnData takes a column list, a
        /// table or join expression and a filter, plus a fourth string that is empty everywhere
        /// except the delibera list.
        /// </summary>
        DataEntityThier.DataInterface _dataInterface = new DataEntityThier.DataInterface();
        DataEntityThier.UtilitiesSupport utilitiesSupport = new DataEntityThier.UtilitiesSupport();
        /// <summary>
        /// Replaced and refilled by ImpostaCampi on each reset, so it always reflects the login
        /// year and ente current at that moment.
        /// </summary>
        DataEntityThier.BilancioConsuntivo recPconti = new DataEntityThier.BilancioConsuntivo();

        Hashtable item = new Hashtable();
        Hashtable itemDett = new Hashtable();

        /// <summary>
        /// Record ids shared between the loaders, where 0 means not loaded. mIdRevMandStorno is set
        /// only in edit mode. mIdRevMand and mIdAccImp link the storno to its original movement and
        /// that movement's accertamento/impegno.
        /// </summary>
        int mIdRevMandStorno = 0;
        int mIdRevMand = 0;
        int mIdAccImp = 0;
        int mIdMovRitenuta = 0;
        int mIdDettMovRitenuta = 0;
        int mIdDettAccImpRitenuta = 0;
        int mIdMovSplitIVA = 0;
        int mIdDettMovSplitIVA = 0;
        int mIdDettAccImpSplitIVA = 0;
        int mIdFornCorrisp = 0;
        int mIdAccImpRitenuta = 0;
        int mIdAccImpSplitIVA = 0;
        /// <summary>
        /// Holds the stored storno row in edit mode only. Modifica reads it again after the mode
        /// branch, so it must not be consulted in new mode, where it stays null. The loaders below
        /// declare their own local dr that hides this field.
        /// </summary>
        DataRow dr = null;
        DataRow drTestaAccRitenuta = null;
        DataRow drTestaAccSplitIVA = null;
        /// <summary>
        /// Tracks which layout offsets are applied. The SR branch shifts controls only when this is
        /// not "SR", and the SM branch only when it is not "SM". Each branch then stores its own
        /// code, so selecting the same type twice does not move the controls twice.
        /// </summary>
        string cboTipoMovValuePrec = "";
        bool _nuovoInsDaRevMandOrdinari;
        /// <summary>
        /// Copy of the emission date as loaded in edit mode, kept separately from the editable
        /// text.
        /// </summary>
        string dataEmissCaricata = "";
        bool _bRitenutaVisualizzata = false;
        decimal mRimanenzaRitenuta = 0;
        bool _bSplitIvaVisualizzata = false;
        decimal mRimanenzaSplitIVA = 0;
        int gridRowDett = 0;

        int _IdPianoContiFinCompetenzaMov = 0;
        int _IdPianoContiFinPercentualeCassa = 0;
        int _IdPianoContiFinIva = 0;
        int _IdPianoContiFinSpese = 0;
        int _IdCapitoloRitenuta = 0;
        int _IdCapitoloSplitIVA = 0;
        /// <summary>
        /// Set from the supplier row in Modifica: whether a supplier is linked and whether it is
        /// subject to IVA and to withholding tax.
        /// </summary>
        bool _bFornitore = false;
        bool _bFornSeSoggIVA = false;
        bool _bFornSeSoggRitenutaFisc = false;
        bool _elargeDescrBreveComp = false;
        bool _elargeDescrBrevePerc = false;
        bool _elargeDescrBreveIva = false;
        bool _elargeDescrBreveSpese = false;
        Color _ColorOn = Color.White;
        Color _ColorOff = Color.Gainsboro;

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
        private System.Windows.Forms.GroupBox groupBoxRifRevRitenuta;
        private System.Windows.Forms.MaskedTextBox numeroRitenuta;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.MaskedTextBox dataemissRitenuta;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.MaskedTextBox esercizioRitenuta;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.GroupBox groupBoxRifRevMand;
        private System.Windows.Forms.MaskedTextBox numeroRevMand;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.MaskedTextBox dataemissRevMand;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.MaskedTextBox esercizioRevMand;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox tipoMovimRitenuta;
        private System.Windows.Forms.TextBox TipoMovimRevMand;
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
        private System.Windows.Forms.ToolStrip toolStripDett;
        private System.Windows.Forms.ToolStripButton savetoolStripDett;
        private System.Windows.Forms.ToolStripButton newtoolStripDett;
        private System.Windows.Forms.ToolStripButton deletetoolStripDett;
        private System.Windows.Forms.ToolStripButton annullatoolStripDett;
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
        private System.Windows.Forms.Label lblNettoMovim;
        private System.Windows.Forms.Label lblRitenutaMovim;
        private TextEditCurrency NettoMovimento;
        private TextEditCurrency RitenutaMovimento;
        private System.Windows.Forms.GroupBox groupBoxInserimSplitIVA;
        private System.Windows.Forms.TextBox DescSplitIVACapitoli;
        private System.Windows.Forms.TextBox SplitIVACapitoli;
        private System.Windows.Forms.Label label26;
        private TextEditCurrency ImpSplitIVA;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox CausaleSplitIVA;
        private System.Windows.Forms.Button btnInsSplitIVA;
        private System.Windows.Forms.Label lblSplitIVAMovim;
        private TextEditCurrency SplitIVAMovimento;
        private System.Windows.Forms.DataGridView DgvDettAccRitenuta;
        private System.Windows.Forms.DataGridView DgvDettAccSplitIVA;

        /// <summary>
        /// The background colour comes from the RGB components held on Program, and the first tab
        /// gets its own fixed reddish tint.
        /// </summary>
        public FrmStornoReversaliMandatiOrdinari(bool nuovoInsDaReversaliMandatiOrdinari, bool soloLettura)
        {
            InitializeComponent();

            this.BackColor = System.Drawing.Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
            tabControl1.TabPages[0].BackColor = Color.FromArgb(255, 150, 150);

            _nuovoInsDaRevMandOrdinari = nuovoInsDaReversaliMandatiOrdinari;

            // Each capitoli, importo and aliquota field reacts when it loses focus. The handlers
            // are attached once per form instance, here in the constructor.
            competenzacapitoli.LostFocus += new EventHandler(competenzacapitoli_LostFocus);
            percentualecapitoli.LostFocus += new EventHandler(percentualecapitoli_LostFocus);
            ivacapitoli.LostFocus += new EventHandler(ivacapitoli_LostFocus);
            spesecapitoli.LostFocus += new EventHandler(spesecapitoli_LostFocus);
            competenza.LostFocus += new EventHandler(competenza_LostFocus);
            percentualecassa.LostFocus += new EventHandler(percentualecassa_LostFocus);
            iva.LostFocus += new EventHandler(iva_LostFocus);
            spese.LostFocus += new EventHandler(spese_LostFocus);
            aliquotapercentualecassa.LostFocus += new EventHandler(aliquotapercentualecassa_LostFocus);
            aliquotapercentualeiva.LostFocus += new EventHandler(aliquotapercentualeiva_LostFocus);
            ritenutacapitoli.LostFocus += new EventHandler(ritenutacapitoli_LostFocus);
            aliquotapercentualeritenutafiscale.LostFocus += new EventHandler(aliquotapercentualeritenutafiscale_LostFocus);

            toolTip1.SetToolTip(btnLoadFornitori, "Ricerca fornitore");
        }

        /// <summary>
        /// Acts only when Modalita is non-empty and equals "nuovo" in any letter case. Every other
        /// mode is left to Modifica.
        /// </summary>
        private void FrmStornoReversaliMandatiOrdinari_Load(object sender, EventArgs e)
        {
            if (Modalita != "")
            {
                switch (Modalita.ToLower())
                {
                    case "nuovo":
                        {
                            Nuovo();
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Returns the form to a baseline before any data is loaded. In both modes it locks the
        /// movement type, the supplier search and the detail toolbar's new and delete buttons, and
        /// it clears the supplier id. New mode also hides the number, takes the year and emission
        /// date from the login and makes the date read-only. The three reference group boxes are
        /// display only: their captions are crimson, and their child controls are disabled but keep
        /// the normal text colour.
        /// </summary>
        void ImpostaCampi()
        {
            // A fresh instance is built so the piano dei conti is loaded for the current login
            // year and ente. The "%" pattern with true requests the whole list.
            recPconti = new DataEntityThier.BilancioConsuntivo();
            recPconti.Esercizio = Program.annoAccesso;
            recPconti.IdEnte = Program.idEnteAccessoLogIn;
            recPconti.GetPianoContiByPartialCodiceorDescription("%", true);
            esercizio.ReadOnly = true;
            savetoolStripDett.Enabled = false;
            competenza.Text = "0";
            percentualecassa.Text = "0";
            iva.Text = "0";
            spese.Text = "0";
            DisabilitaCampiDett();
            mIdFornCorrisp = 0;
            cboFormePagamento.Enabled = false;
            btnInsRitenuta.Visible = false;
            btnInsSplitIVA.Visible = false;

            // Modalita is compared in lower case, so "Nuovo" and "NUOVO" also take this branch.
            if (Modalita.ToLower() == "nuovo")
            {
                this.Text += " - Inserimento da Rev./Man. ordinario";
                mIdRevMand = 0;
                mIdAccImp = 0;
                mIdMovRitenuta = 0;
                mIdDettMovRitenuta = 0;
                mIdDettAccImpRitenuta = 0;
                mIdAccImpRitenuta = 0;
                mIdMovSplitIVA = 0;
                mIdDettAccImpSplitIVA = 0;
                mIdDettAccImpSplitIVA = 0;
                mIdAccImpSplitIVA = 0;
                lblNumero.Visible = false;
                numero.Visible = false;
                esercizio.Text = Program.annoAccesso.ToString();
                dataemissione.Text = Program.dataSistemaAccesso.ToShortDateString();
                dataemissione.ReadOnly = true;
                cboTipoMovimento.Enabled = false;
                codicericercafornitore.ReadOnly = true;
                btnLoadFornitori.Enabled = false;
                newtoolStripDett.Enabled = false;
                deletetoolStripDett.Enabled = false;
            }
            else
            {
                this.Text += " - Variazione";
                cboTipoMovimento.Enabled = false;
                codicericercafornitore.ReadOnly = true;
                btnLoadFornitori.Enabled = false;
                newtoolStripDett.Enabled = false;
                deletetoolStripDett.Enabled = false;
            }

            // Setting the group's ForeColor would otherwise be inherited by its children, so each
            // child is reset to ControlText and disabled. This leaves only the caption coloured.
            groupBoxRifRevMand.ForeColor = System.Drawing.Color.Crimson;
            foreach (System.Windows.Forms.Control c in groupBoxRifRevMand.Controls)
            {
                c.ForeColor = System.Drawing.SystemColors.ControlText;
                c.Enabled = false;
            }
            groupBoxRifRevRitenuta.ForeColor = System.Drawing.Color.Crimson;
            foreach (System.Windows.Forms.Control c in groupBoxRifRevRitenuta.Controls)
            {
                c.ForeColor = System.Drawing.SystemColors.ControlText;
                c.Enabled = false;
            }
            groupBoxRifAccImp.ForeColor = System.Drawing.Color.Crimson;
            foreach (System.Windows.Forms.Control c in groupBoxRifAccImp.Controls)
            {
                c.ForeColor = System.Drawing.SystemColors.ControlText;
                c.Enabled = false;
            }

            // The split IVA, withholding and net totals of the movement start hidden. Nothing in
            // this form shows them again.
            lblSplitIVAMovim.Visible = false;
            lblRitenutaMovim.Visible = false;
            lblNettoMovim.Visible = false;
            SplitIVAMovimento.Visible = false;
            RitenutaMovimento.Visible = false;
            NettoMovimento.Visible = false;
        }

        public void Nuovo()
        {
        }

        /// <summary>
        /// Returns true when loading succeeds. On any exception it shows one error box and returns
        /// false. Messages rethrown by the Carica helpers begin with the name of the section that
        /// failed.
        /// </summary>
        public override bool Modifica(DataGridViewRow recordDaModificare)
        {
            try
            {
                // New mode: the row's IdMovimento is the id of the original ordinary movement.
                // TipoMovimento "M" (trimmed and upper-cased) becomes a mandato storno "SM", and
                // any other value becomes "SR". For example, a row holding "m " gives "SM".
                if (_nuovoInsDaRevMandOrdinari)
                {
                    Modalita = "nuovo";
                    ImpostaCampi();
                    mIdRevMand = Convert.ToInt32(recordDaModificare.Cells["IdMovimento"].Value.ToString());
                    CaricaCboTipoMovimento();
                    if (recordDaModificare.Cells["TipoMovimento"].Value.ToString().Trim().ToUpper() == "M")
                        cboTipoMovimento.SelectedValue = "SM";
                    else
                        cboTipoMovimento.SelectedValue = "SR";

                    // Only SR needs the layout switch. Setting the previous value to "SM" first
                    // makes the SR branch run its shift, moving the capitolo and importo controls
                    // right by 300 and the summary by 215. SM keeps the default layout and skips
                    // the call.
                    if (cboTipoMovimento.SelectedValue.ToString() == "SR")
                    {
                        cboTipoMovValuePrec = "SM";
                        ImpostaCampiAfterSelectionCboTipoMovimento();
                    }
                    else
                    {
                        cboTipoMovValuePrec = "SR";
                    }
                    // Order matters here. The detail must be in DgvDett before
                    // CaricaReversaleMandato reads its first row. CaricaReversaleMandato sets
                    // mIdAccImp and, in new mode, mIdFornCorrisp, which the next call and the
                    // supplier lookup below depend on.
                    CaricaCboTipoDelibera();
                    CaricaCboFormePagamento();
                    CaricaDettaglioDaRevMandOrdinari();
                    CaricaReversaleMandato();
                    CaricaAccertamentoImpegno();
                }
                else
                {
                    // Edit mode: the row's IdMovimento is the storno id. Rows[0] throws when no
                    // record matches, and the catch turns that into a false return.
                    ImpostaCampi();
                    mIdRevMandStorno = Convert.ToInt32(recordDaModificare.Cells["IdMovimento"].Value.ToString());

                    dr = _dataInterface.returnData("Esercizio, TipoMovimento, Numero, IdEnte, DataEmissione, IdFormePagRisc, IdFornCorrisp, IdRevMand, IdRevMandRitenutaStorno", "ReversaliMandatiStorno", "IdRevMandStorno = " + mIdRevMandStorno, "").Rows[0];

                    esercizio.Text = dr["Esercizio"].ToString();
                    numero.Text = dr["Numero"].ToString();
                    CaricaCboTipoMovimento();
                    // The combo is filled first so SelectedValue can be set. The value is trimmed
                    // because a padded code would not match the "SR"/"SM" keys.
                    cboTipoMovimento.SelectedValue = dr["TipoMovimento"].ToString().Trim();

                    // As in new mode, a stored SR storno shifts the layout once by calling the
                    // switch with the previous value set to "SM". An SM storno keeps its code as
                    // the previous value and is not shifted.
                    if (dr["TipoMovimento"].ToString().Trim().ToUpper() == "SR")
                    {
                        cboTipoMovValuePrec = "SM";
                        ImpostaCampiAfterSelectionCboTipoMovimento();
                    }
                    else
                    {
                        cboTipoMovValuePrec = dr["TipoMovimento"].ToString().Trim();
                    }

                    dataemissione.Text = dr["DataEmissione"].ToString();
                    dataEmissCaricata = dr["DataEmissione"].ToString();
                    // The payment-form list must be bound before the stored IdFormePagRisc can be
                    // selected.
                    CaricaCboFormePagamento();
                    cboFormePagamento.SelectedValue = dr["IdFormePagRisc"].ToString().Trim();
                    CaricaCboTipoDelibera();
                    // The stored detail is loaded before the original movement, because
                    // CaricaReversaleMandato inspects DgvDett.Rows[0].
                    CaricaDettaglio();

                    // Convert.ToInt32 throws on a null link. A storno without an original movement
                    // therefore fails to load.
                    mIdRevMand = Convert.ToInt32(dr["idRevMand"]);
                    CaricaReversaleMandato();
                    CaricaAccertamentoImpegno();
                    // A database null turns into "" through ToString. The stored withholding
                    // storno is loaded only when the link exists and the storno is of a mandato.
                    if (dr["IdRevMandRitenutaStorno"].ToString() != "" && dr["TipoMovimento"].ToString().Trim().ToUpper() == "SM")
                    {
                        CaricaStornoRitenutaFiscale(dr["IdRevMandRitenutaStorno"].ToString());
                    }
                    if (cboTipoMovimento.SelectedValue.ToString() == "SM")
                    {
                        // A split IVA storno is loaded only when exactly one link row exists. None
                        // or several leave it unloaded.
                        DataTable dtStornoSplitIVA = _dataInterface.returnData("IdRevSplitIVAStorno", "LinkStornoMandRevSplitIVA", "IdRevMandStorno = " + mIdRevMandStorno, "");
                        if(dtStornoSplitIVA.Rows.Count == 1)
                            CaricaStornoSplitIVA(dtStornoSplitIVA.Rows[0]["IdRevSplitIVAStorno"].ToString());
                    }

                }
                // The supplier id comes from the stored storno only in edit mode. In new mode
                // CaricaReversaleMandato has already copied it from the original movement.
                if (!_nuovoInsDaRevMandOrdinari)
                {
                    if (dr["IdFornCorrisp"].ToString() != "")
                    {
                        mIdFornCorrisp = Convert.ToInt32(dr["IdFornCorrisp"]);
                    }
                }
                // The name comes from AnagraficaPersona when the supplier has IdAnagraficaPersona,
                // and otherwise from ViewAnagraficaPersonaTiIscritti. A non-blank denominazione is
                // preferred, and when it is blank the display falls back to cognome followed by
                // nome.
                if (mIdFornCorrisp != 0)
                {
                    string campi = "FornitoriCorrispondenti.SeSoggettoIVA, FornitoriCorrispondenti.SeSoggettoRitenutaFiscale, Case When IdAnagraficaTiIscritti Is Null Then 'NO' Else 'SI' End As IscrittoCollegio, CodiceRicerca, Case When IdAnagraficaPersona Is Null Then ViewAnagraficaPersonaTiIscritti.Cognome Else AnagraficaPersona.Cognome End As Cognome, Case When IdAnagraficaPersona Is Null Then ViewAnagraficaPersonaTiIscritti.Nome Else AnagraficaPersona.Nome End As Nome, Case When IdAnagraficaPersona Is Null Then ViewAnagraficaPersonaTiIscritti.DenominazioneAna Else AnagraficaPersona.DenominazioneAna End As Denominazione";
                    string tabelle = "FornitoriCorrispondenti Left Join AnagraficaPersona On FornitoriCorrispondenti.IdAnagraficaPersona = AnagraficaPersona.IdAnagrafica Left Join ViewAnagraficaPersonaTiIscritti On FornitoriCorrispondenti.IdAnagraficaTiIscritti = ViewAnagraficaPersonaTiIscritti.IdAnagrafica";
                    DataTable dtFornitore = _dataInterface.returnData(campi, tabelle, "IdFornCorrisp = " + mIdFornCorrisp, "");
                    DataRow drFornitore = dtFornitore.Rows[0];
                    codicericercafornitore.Text = drFornitore["CodiceRicerca"].ToString();
                    if (drFornitore["Denominazione"].ToString().Trim() != "")
                    {
                        descfornitore.Text = drFornitore["Denominazione"].ToString().Trim();
                    }
                    else{   
                        descfornitore.Text = drFornitore["Cognome"].ToString().Trim() + " " + drFornitore["Nome"].ToString().Trim();
                    }
                    _bFornitore = true;
                    // Convert.ToBoolean throws on a null flag, which makes the whole load fail
                    // through the catch below.
                    _bFornSeSoggIVA = Convert.ToBoolean(drFornitore["SeSoggettoIVA"]);
                    _bFornSeSoggRitenutaFisc = Convert.ToBoolean(drFornitore["SeSoggettoRitenutaFiscale"]);
                }
                // In new mode a zero remaining total for the movement means nothing can be
                // reversed. The user is warned, and the MDI parent's main save button is disabled.
                if (_nuovoInsDaRevMandOrdinari)
                {
                    if (Convert.ToDecimal(totalemovimento.Text) == 0)
                    {
                        System.Windows.Forms.MessageBox.Show("Impossibile salvare, visto che la rimanenza" + Environment.NewLine + "importi è zero per tutto il movimento !", this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                        ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = "Errore sql nel caricamento dati per storno reversali mandati ordinari" + System.Environment.NewLine;
                System.Windows.Forms.MessageBox.Show(msg + ex.Message, this.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
            finally
            {

            }
            return true;
        }

        /// <summary>
        /// Fills the original movement's reference box and sets mIdAccImp. For SM it also loads any
        /// linked withholding and split IVA movements. In new mode it copies the payment form and
        /// supplier. Any failure is rethrown with a "Dati reversale/mandato" prefix, so Modifica's
        /// message names this section.
        /// </summary>
        void CaricaReversaleMandato()
        {
            try
            {
                // The SQL CASE maps TipoMovimento 'R' to "Reversale" and every other value to
                // "Mandato".
                DataRow dr = _dataInterface.returnData("Esercizio, Numero, Case TipoMovimento When 'R' Then 'Reversale' Else 'Mandato' End As DescTipoMov, DataEmissione, IdFormePagRisc, IdFornCorrisp, IdAccImp, IdRevMandRitenuta", "ReversaliMandati", "IdRevMand = " + mIdRevMand, "").Rows[0];
                esercizioRevMand.Text = dr["Esercizio"].ToString();
                numeroRevMand.Text = dr["Numero"].ToString();
                TipoMovimRevMand.Text = dr["DescTipoMov"].ToString();
                dataemissRevMand.Text = dr["DataEmissione"].ToString();
                // CaricaAccertamentoImpegno reads this id, so it must run after this method. A
                // null IdAccImp throws here.
                mIdAccImp = Convert.ToInt32(dr["IdAccImp"]);
                if (Modalita.ToLower() == "nuovo")
                {
                    cboFormePagamento.SelectedValue = dr["IdFormePagRisc"].ToString().Trim();
                }
                // A withholding movement is loaded only for a mandato storno whose original has a
                // non-empty withholding link. DgvDett must already hold at least one row, or
                // Rows[0] throws.
                if(dr["IdRevMandRitenuta"].ToString() != "" && cboTipoMovimento.SelectedValue.ToString() == "SM")
                {
                    if(Convert.ToDecimal(DgvDett.Rows[0].Cells["Competenza"].Value) != 0)    //Le ritenute devono essere collegate al dettaglio del capitolo e non dell'intero movimento
                    {
                        // The withholding insert button is shown only in new mode. In edit mode
                        // the withholding movement is loaded for display only.
                        mIdMovRitenuta = Convert.ToInt32(dr["IdRevMandRitenuta"]);
                        CaricaMovimRitenutaFiscale();
                        if (Modalita.ToLower() == "nuovo")
                            btnInsRitenuta.Visible = true;
                    }
                }
                if(cboTipoMovimento.SelectedValue.ToString() == "SM")
                {
                    // The split IVA movement is linked through LinkMandRevSplitIVA, and it is
                    // loaded only when exactly one link row exists.
                    DataTable dt = _dataInterface.returnData("IdRevSplitIVA", "LinkMandRevSplitIVA", "IdRevMand = "+mIdRevMand , "");
                    if (dt.Rows.Count == 1)
                    {
                        mIdMovSplitIVA = Convert.ToInt32(dt.Rows[0]["IdRevSplitIVA"]);
                        CaricaMovimRegimeSplitIVA();
                        if (Modalita.ToLower() == "nuovo")
                            btnInsSplitIVA.Visible = true;
                    }
                }

                // In new mode the supplier comes from the original movement. Modifica uses this id
                // afterwards to fill the supplier fields.
                if (_nuovoInsDaRevMandOrdinari)
                {
                    if (dr["IdFornCorrisp"].ToString() != "")
                    {
                        mIdFornCorrisp = Convert.ToInt32(dr["IdFornCorrisp"]);
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = "Dati reversale/mandato" + Environment.NewLine;
                throw new Exception(msg + ex.Message);
            }
        }

        /// <summary>
        /// Reads the accertamento/impegno whose id CaricaReversaleMandato stored in mIdAccImp, into
        /// the read-only reference box. 'A' maps to "Accertamento" and anything else to "Impegno".
        /// DataRiaccReimp fills the riaccertamento/reimputazione date field. Failures are rethrown
        /// with a "Dati accertamento/impegno" prefix.
        /// </summary>
        void CaricaAccertamentoImpegno()
        {
            try
            {
                DataRow dr = _dataInterface.returnData("Esercizio, Numero, Case TipoMovimento When 'A' Then 'Accertamento' Else 'Impegno' End As DescTipoMov, Numero, DataEmissione, DataRiaccReimp", "AccertamentiImpegni", "IdAccImp = " + mIdAccImp, "").Rows[0];
                esercizioAccImp.Text = dr["Esercizio"].ToString();
                numeroAccImp.Text = dr["Numero"].ToString();
                TipoMovimAccImp.Text = dr["DescTipoMov"].ToString();
                dataemissAccImp.Text = dr["DataEmissione"].ToString();
                dataemissRR.Text = dr["DataRiaccReimp"].ToString();
            }
            catch (Exception ex)
            {
                string msg = "Dati accertamento/impegno" + Environment.NewLine;
                throw new Exception(msg + ex.Message);
            }
        }

        /// <summary>
        /// Rebuilds the type combo with exactly two fixed entries, SR and SM. DataSource is cleared
        /// first because WinForms does not allow Items to be modified while the combo is bound.
        /// Index 0 selects SR by default, and callers then set the value they need.
        /// </summary>
        void CaricaCboTipoMovimento()
        {
            try
            {
                this.cboTipoMovimento.DataSource = null;
                this.cboTipoMovimento.Items.Clear();

                List<MyCollection> tipiMov = new List<MyCollection>();
                tipiMov.Add(new MyCollection("SR", "Storno Reversale"));
                tipiMov.Add(new MyCollection("SM", "Storno Mandato"));

                this.cboTipoMovimento.DataSource = tipiMov;
                this.cboTipoMovimento.ValueMember = "getkey";
                this.cboTipoMovimento.DisplayMember = "getValue";
                this.cboTipoMovimento.Refresh();
                cboTipoMovimento.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                string msg = "Elenco tipo movimento" + System.Environment.NewLine;
                throw new Exception(msg + ex.Message);
            }
        }

        /// <summary>
        /// Fires only on a selection the user commits, not on the programmatic SelectedValue
        /// assignments made in Modifica.
        /// </summary>
        private void cboTipoMovimento_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ImpostaCampiAfterSelectionCboTipoMovimento();
        }

        /// <summary>
        /// Switches the row editor between the two layouts. SR shows a single capitolo/importo pair
        /// and clears every hidden field. SM shows imponibile, cassa percentage, IVA, spese and
        /// totals. It always clears the imponibile row, hides the withholding entry box and
        /// finishes by blanking the movement totals. That is why Modifica calls it before the
        /// detail is loaded rather than after.
        /// </summary>
        void ImpostaCampiAfterSelectionCboTipoMovimento()
        {
            competenzacapitoli.Text = "";
            DescCompetenzaCapitoli.Text = "";
            DescCompetenzaCapitoli.Visible = false;
            competenza.Text = "";
            groupBoxInserimRitenuta.Visible = false;
            PulisciCampiRitenutaFiscale();
            if (cboTipoMovimento.SelectedValue.ToString() == "SR")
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

                // Applied only when the layout is not already SR. For example, a control at Left
                // 120 moves to 420, and the SM branch later brings it back to 120, so the two
                // shifts cancel out.
                if (cboTipoMovValuePrec != "SR")
                {
                    lblCompetenza.Left += 300;
                    lblCapitoli.Left += 300;
                    competenzacapitoli.Left += 300;
                    DescCompetenzaCapitoli.Left += 300;
                    lblImporti.Left += 300;
                    competenza.Left += 300;

                    lblRiepilogoMovim.Left += 215;
                    lblCompetenzaMovim.Left += 215;
                    competenzamovimento.Left += 215;
                    
                    cboTipoMovValuePrec = "SR";
                }
            }
            else if (cboTipoMovimento.SelectedValue.ToString() == "SM")
            {
                lblFornitore.Text = "Fornitore";
                lblCapitoli.Text = "Capitoli";
                lblImporti.Text = "Importi";
                lblCompetenza.Text = "Imponibile";

                lblCompetenzaMovim.Text = "Imponibile";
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

                // In new mode both insert buttons are shown for SM. In Modifica's new-mode SM path
                // this method is not called, so there the buttons appear only when
                // CaricaReversaleMandato finds linked movements.
                if (Modalita.ToLower() == "nuovo")
                {
                    btnInsRitenuta.Visible = true;
                    btnInsSplitIVA.Visible = true;
                }

                if (cboTipoMovValuePrec != "SM")
                {
                    lblCompetenza.Left -= 300;
                    lblCapitoli.Left -= 300;
                    competenzacapitoli.Left -= 300;
                    DescCompetenzaCapitoli.Left -= 300;
                    lblImporti.Left -= 300;
                    competenza.Left -= 300;

                    lblRiepilogoMovim.Left -= 215;
                    lblCompetenzaMovim.Left -= 215;
                    competenzamovimento.Left -= 215;

                    cboTipoMovValuePrec = "SM";
                }
            }
            
            // In new mode, clicking the detail toolbar's cancel button runs its Click handlers, so
            // an entry started under the previous type is dropped.
            if (Modalita.ToLower() == "nuovo")
            {
                annullatoolStripDett.PerformClick();
            }
            competenzamovimento.Text = "";
            percentualemovimento.Text = "";
            ivamovimento.Text = "";
            spesemovimento.Text = "";
            totalemovimento.Text = "";
        }

        /// <summary>
        /// Fills the delibera combo for the year and ente held in GlobalEnvironment, sorted by
        /// Descrizione. If the table has no rows, the method returns with the combo empty and
        /// unbound. Otherwise a blank entry with key 0 comes first and is selected, so 0 stands for
        /// no delibera chosen. Errors are rethrown with an "Elenco tipo delibera" prefix.
        /// </summary>
        void CaricaCboTipoDelibera()
        {
            try
            {
                this.cboTipoDelibera.DataSource = null;
                this.cboTipoDelibera.Items.Clear();

                DataTable dtTipoDelibera = _dataInterface.returnData("Id, CodiceDelibera, Descrizione", "TabellaCodificaDelibere", "Esercizio = " + DataEntityThier.GlobalEnvironment.EsercizioSelezionato + " And IdEnte = " + DataEntityThier.GlobalEnvironment.IdEnteSelezionato, "Descrizione");
                if (dtTipoDelibera.Rows.Count == 0)
                    return;

                List<MyCollection> delibere = new List<MyCollection>();
                //Inserisce campo vuoto
                delibere.Add(new MyCollection(0, ""));

                foreach (DataRow drTipoDelibera in dtTipoDelibera.Rows)
                {
                    delibere.Add(new MyCollection(drTipoDelibera["Id"], drTipoDelibera["Descrizione"].ToString().Trim()));
                }

                this.cboTipoDelibera.DataSource = delibere;
                this.cboTipoDelibera.ValueMember = "getKey";
                this.cboTipoDelibera.DisplayMember = "getValue";
                cboTipoDelibera.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                string msg = "Elenco tipo delibera" + System.Environment.NewLine;
                throw new Exception(msg + ex.Message);
            }
        }
    }
}
