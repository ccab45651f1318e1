/*
 * Drives the form that cancels (reverses) an ordinary accertamento/impegno. Modifica receives a
 * grid row of the source movement, loads its detail lines into DgvDett, fills the read-only
 * reference group and the supplier, and runs blocking checks that switch off the main save button.
 * A double-click on a detail row copies it into the editing boxes below the grid; the LostFocus
 * handlers recompute the cassa amount, the IVA and the row total, and the detail save writes the
 * boxes back into the same grid row and rebuilds the movement summary. Salva validates the header
 * through DataEntityThier.AnnullamentoAccImpResidui, takes a lock, validates again and submits
 * generated XML. State is shared through the item/itemDett hashtables, gridRowDett, the
 * _IdPianoContiFin* ids and cboTipoMovValuePrec.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Linq;
using System.Data.SqlClient;
using DataEntityThier;
using GarviZo.Properties;

namespace GarviZo
{
    public partial class FrmAnnullamentoAccImpResidui : childForm
    {
        /// <summary>
        /// Every read goes through returnData(columns, table, where, orderBy), which returns a
        /// DataTable; writes and the lock/unlock calls go through ModifyTable with an operation
        /// name.
        /// </summary>
        private DataEntityThier.DataInterface _dataInterface = new DataEntityThier.DataInterface();
        /// <summary>
        /// Supplies normalizzacampoVuotoGrid for empty date texts and setHashTableItem, which adds
        /// entries gathered from the form's controls to the header hashtable.
        /// </summary>
        private DataEntityThier.UtilitiesSupport utilitiesSupport = new DataEntityThier.UtilitiesSupport();
        /// <summary>
        /// ImpostaCampi replaces this with a fresh instance and loads it for the access year and
        /// ente.
        /// </summary>
        private DataEntityThier.BilancioConsuntivo recPconti = new DataEntityThier.BilancioConsuntivo();
        /// <summary>
        /// Header payload rebuilt by impostaHashTableCampi on each ControlloDati call; Insert hands
        /// the same instance to generaXmlInsert, so it always carries the values of the most recent
        /// validation.
        /// </summary>
        private Hashtable item = new Hashtable();
        /// <summary>
        /// Detail payload for controlloDatiTab, rebuilt on each detail save by
        /// impostaHashTableCampiDett.
        /// </summary>
        private Hashtable itemDett = new Hashtable();

        /// <summary>
        /// Id of the reversal being written; ImpostaCampi sets it to 0 in 'nuovo' mode and it is
        /// sent as mIdAccImpStorno.
        /// </summary>
        private int mIdAccImpStorno;
        /// <summary>
        /// Id of the source movement taken from the IdMovimento cell; every query for the detail
        /// lines, the reference data and the two blocking checks filters on it.
        /// </summary>
        private int mIdAccImp;
        /// <summary>
        /// Supplier id of the source movement; 0 means none, in which case the supplier lookup in
        /// Modifica is skipped and the supplier flags keep their defaults.
        /// </summary>
        private int mIdFornCorrisp;
        private DataRow dr;
        /// <summary>
        /// Records which layout (SA or SI) the detail controls are currently positioned for, so the
        /// 300/215 pixel shift in ImpostaCampiAfterSelectionCboTipoMovimento is applied once per
        /// switch and not again on a repeated call for the same type.
        /// </summary>
        private string cboTipoMovValuePrec;
        private string dataEmissCaricata = "";

        /// <summary>
        /// One-based index of the grid row loaded in the editor; 0 means no row, which
        /// savetoolStripDett_Click treats as an insert ("I"). A click on row index 2 stores 3, and
        /// the code reads Rows[3 - 1].
        /// </summary>
        private int gridRowDett = 0;
        /// <summary>
        /// Chart-of-accounts ids for the four amounts of the row being edited; DgvDett_DoubleClick
        /// fills them from the row and the detail save writes them back, so a row with an empty id
        /// cell inherits the value last loaded.
        /// </summary>
        private int _IdPianoContiFinCompetenzaMov = 0;
        private int _IdPianoContiFinPercentualeCassa = 0;
        private int _IdPianoContiFinIva = 0;
        private int _IdPianoContiFinSpese = 0;

        /// <summary>
        /// Set in Modifica when the supplier row is found; _bFornitore gates the automatic
        /// cassa/IVA computation in competenza_LostFocus and the checks in AbilitaCampiDett.
        /// </summary>
        private bool _bFornitore = false;
        private bool _bFornSeSoggIVA = false;
        private bool _bFornSeSoggRitenutaFisc = false;

        /// <summary>
        /// One flag per description box, recording whether its height is currently tripled by the
        /// matching DoubleClick handler.
        /// </summary>
        private bool _elargeDescrBreveComp = false;
        private bool _elargeDescrBrevePerc = false;
        private bool _elargeDescrBreveIva = false;
        private bool _elargeDescrBreveSpese = false;

        /// <summary>
        /// Background colours for editable (_ColorOn) and locked (_ColorOff) input boxes.
        /// </summary>
        private Color _ColorOn = Color.White;
        private Color _ColorOff = Color.Gainsboro;
        /// <summary>
        /// True when the form is opened to reverse an ordinary movement: Modifica then loads from
        /// it and runs the blocking checks, ImpostaGrid hides the Rimanenza columns, and the
        /// new/delete detail buttons stay disabled.
        /// </summary>
        private bool _nuovoInsDaAccImpOrdinari;
        /// <summary>
        /// Only adds the "(QUADRATURA)" suffix to the window title in ImpostaCampi.
        /// </summary>
        private bool _quadratura;

        /// <summary>
        /// The two flags are stored for use by Modifica, ImpostaCampi, ImpostaGrid and the toolbar
        /// logic.
        /// </summary>
        public FrmAnnullamentoAccImpResidui(bool nuovoInsDaAccertamentiImpegniOrdinari, bool quadratura, bool soloLettura)
        {
            // Must run first: every following line touches controls that InitializeComponent
            // creates.
            InitializeComponent();

            _nuovoInsDaAccImpOrdinari = nuovoInsDaAccertamentiImpegniOrdinari;
            _quadratura = quadratura;
            
            // Overrides the designer colour with the RGB values held on Program, while the tab
            // page gets a fixed light blue.
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
            tabControl1.TabPages[0].BackColor = Color.FromArgb(135, 206, 250);

            competenzacapitoli.LostFocus+= new System.EventHandler(competenzacapitoli_LostFocus);
            percentualecapitoli.LostFocus += new System.EventHandler(percentualecapitoli_LostFocus);
            ivacapitoli.LostFocus += new System.EventHandler(ivacapitoli_LostFocus);
            spesecapitoli.LostFocus += new System.EventHandler(spesecapitoli_LostFocus);

            // Leaving an amount or rate box recomputes the derived amounts and the row total;
            // these handlers are attached here, not in the designer file.
            competenza.LostFocus += new System.EventHandler(competenza_LostFocus);
            percentualecassa.LostFocus+= new System.EventHandler(percentualecassa_LostFocus);
            iva.LostFocus+= new System.EventHandler(iva_LostFocus);
            spese.LostFocus += new System.EventHandler(spese_LostFocus);

            aliquotapercentualecassa.LostFocus+= new System.EventHandler(aliquotapercentualecassa_LostFocus);
            aliquotapercentualeiva.LostFocus+= new System.EventHandler(aliquotapercentualeiva_LostFocus);

            // The reload button carries only an image, so the tooltip is its sole text cue.
            toolTip1.SetToolTip(this.btnLoadFornitori, "Ricerca fornitore");
        }

        /// <summary>
        /// Only the 'nuovo' mode is dispatched on load; an empty Modalita or any other value does
        /// nothing here, and the real loading happens in Modifica.
        /// </summary>
        private void FrmAnnullamentoAccImpResidui_Load(object sender, EventArgs e)
        {
            if (Modalita != String.Empty)
            {
                switch (Modalita.ToLower())
                {
                    case "nuovo":
                        Nuovo();
                        break;
                }
            }
        }

        /// <summary>
        /// Resets the form for the current Modalita, so Modifica sets Modalita before calling it.
        /// It loads the chart of accounts for the access year and ente, locks the year, disables
        /// the detail editor and sets the window title and which header controls can be changed.
        /// </summary>
        private void ImpostaCampi()
        {
            recPconti = new DataEntityThier.BilancioConsuntivo();
            recPconti.Esercizio = Program.annoAccesso;
            recPconti.IdEnte = Program.idEnteAccessoLogIn;
            recPconti.GetPianoContiByPartialCodiceorDescription("%", true);

            esercizio.ReadOnly = true;

            // Detail save stays off until DgvDett_DoubleClick loads a row into the editor.
            savetoolStripDett.Enabled = false;

            // The amount boxes start at "0", not empty, because AbilitaCampiDett and several
            // LostFocus handlers pass these texts straight to Convert.ToDecimal, which throws
            // FormatException on an empty string.
            competenza.Text = "0";
            percentualecassa.Text = "0";
            iva.Text = "0";
            spese.Text = "0";

            DisabilitaCampiDett();

            // Cleared so a supplier from an earlier load is not reused; CaricaAccertamentoImpegno
            // sets it again from the source movement.
            mIdFornCorrisp = 0;

            // In 'nuovo' the reversal has no number yet, the year and emission date come from the
            // access session, and the movement type and supplier are fixed because Modifica
            // derives them from the source movement.
            if (Modalita.ToLower() == "nuovo")
            {
                this.Text += " - Visualizzazione da Acc./Imp. ordinario" + (_quadratura ? " (QUADRATURA)" : "");
    
                mIdAccImpStorno = 0;
                mIdAccImp = 0;

                lblNumero.Visible = false;
                numero.Visible = false;

                // Program.annoAccesso also drives the closed-year check in Modifica, which
                // compares the source year against it.
                esercizio.Text = Program.annoAccesso.ToString();
                dataemissione.Text = Program.dataSistemaAccesso.ToShortDateString();
                dataemissione.ReadOnly = true;

                cboTipoMovimento.Enabled = false;
                codicericercafornitore.ReadOnly = true;
                btnLoadFornitori.Enabled = false;

                // Rows can only be edited, not added or removed, since every detail line mirrors a
                // line of the source movement.
                newtoolStripDett.Enabled = false;
                deletetoolStripDett.Enabled = false;
            }
            else
            {
                // Any other mode only retitles the form and locks the same type, supplier and
                // new/delete controls as 'nuovo'.
                this.Text += " - Variazione";

                cboTipoMovimento.Enabled = false;
                codicericercafornitore.ReadOnly = true;
                btnLoadFornitori.Enabled = false;

                newtoolStripDett.Enabled = false;
                deletetoolStripDett.Enabled = false;
            }

            // The group caption turns crimson while each child gets normal text colour and is
            // disabled, making the source movement data display-only. The loop variable hides the
            // item hashtable field only inside the loop.
            groupBoxRifAccImp.ForeColor = System.Drawing.Color.Crimson;
            foreach (var item in groupBoxRifAccImp.Controls)
            {
                (item as Control).ForeColor = System.Drawing.SystemColors.ControlText;
                (item as Control).Enabled = false;
            }
        }

        public void Nuovo()
        {
        }

        /// <summary>
        /// Loads a reversal from the given grid row. Order matters: ImpostaCampi, the source id,
        /// the type combo and layout, the delibera combo, the detail grid, then
        /// CaricaAccertamentoImpegno, which sets mIdFornCorrisp and esercizioAccImp that the
        /// supplier lookup and the year check read. A blocking check shows a warning, disables the
        /// main save button and still returns true; false comes only from an exception.
        /// </summary>
        public override bool Modifica(DataGridViewRow recordDaModificare)
        {
            try
            {
                if (_nuovoInsDaAccImpOrdinari)
                {
                    // Set before ImpostaCampi, which branches on Modalita.
                    this.Modalita = "nuovo";

                    this.ImpostaCampi();

                    // A missing IdMovimento value makes ToString throw NullReferenceException,
                    // which the catch below reports and turns into false.
                    this.mIdAccImp = Convert.ToInt32(recordDaModificare.Cells["IdMovimento"].Value.ToString());
                    
                    CaricaCboTipoMovimento();
                    // Source type "I" after trimming and upper-casing selects SI; any other value
                    // selects SA. A cell holding " i " becomes "I" and so SI.
                    cboTipoMovimento.SelectedValue = (recordDaModificare.Cells["TipoMovimento"].Value.ToString().Trim().ToUpper() == "I" ? "SI" : "SA");

                    // The designer places controls in the SI layout. For SA the previous value is
                    // seeded with "SI" so the following call hides the IVA, cassa and spese fields
                    // and applies the one-time rightward shift.
                    if (cboTipoMovimento.SelectedValue.ToString() == "SA")
                    {
                        cboTipoMovValuePrec = "SI";
                        ImpostaCampiAfterSelectionCboTipoMovimento();
                    }
                    else
                    {
                        cboTipoMovValuePrec = "SA";
                    }

                    // Loaded before the detail grid so cboTipoDelibera.SelectedValue is ready when
                    // impostaHashTableCampi runs later.
                    this.CaricaCboTipoDelibera();

                    // The detail must load after the type combo is set, because ImpostaGrid reads
                    // its SelectedValue to choose headers and hidden columns.
                    this.CaricaDettaglioDaAccImpOrdinari();
                    this.CaricaAccertamentoImpegno();
                }

                if (!_nuovoInsDaAccImpOrdinari)
                {
                    if (dr["IdFornCorrisp"].ToString() != "")
                    {
                        this.mIdFornCorrisp = Convert.ToInt32(dr["IdFornCorrisp"]);
                    }
                }
    
                // Rows[0] throws if no supplier row matches; the catch below shows the error and
                // Modifica returns false.
                if (mIdFornCorrisp != 0)
                {
                    // Each name field comes from AnagraficaPersona when the supplier links to a
                    // person and otherwise from ViewAnagraficaPersonaTiIscritti; IscrittoCollegio
                    // reports "SI" when the registered-member link is set.
                    string columns = "FornitoriCorrispondenti.SeSoggettoIVA, FornitoriCorrispondenti.SeSoggettoRitenutaFiscale, Case When IdAnagraficaTiIscritti Is Null Then 'NO' Else 'SI' End As IscrittoCollegio, CodiceRicerca, Case When IdAnagraficaPersona Is Null Then ViewAnagraficaPersonaTiIscritti.Cognome Else AnagraficaPersona.Cognome End As Cognome, Case When IdAnagraficaPersona Is Null Then ViewAnagraficaPersonaTiIscritti.Nome Else AnagraficaPersona.Nome End As Nome, Case When IdAnagraficaPersona Is Null Then ViewAnagraficaPersonaTiIscritti.DenominazioneAna Else AnagraficaPersona.DenominazioneAna End As Denominazione";
                    string table = "FornitoriCorrispondenti Left Join AnagraficaPersona On FornitoriCorrispondenti.IdAnagraficaPersona = AnagraficaPersona.IdAnagrafica Left Join ViewAnagraficaPersonaTiIscritti On FornitoriCorrispondenti.IdAnagraficaTiIscritti = ViewAnagraficaPersonaTiIscritti.IdAnagrafica";

                    // The id is an int concatenated without quotes, so the filter is a plain
                    // numeric comparison.
                    DataTable dtPrelFornitore = _dataInterface.returnData(columns, table, "IdFornCorrisp = " + mIdFornCorrisp.ToString(), "");
                    DataRow drPrelFornitore = dtPrelFornitore.Rows[0];

                    codicericercafornitore.Text = drPrelFornitore["CodiceRicerca"].ToString();
                    // A non-blank Denominazione is shown as is; otherwise the box shows "Cognome
                    // Nome" trimmed and joined by one space.
                    if (drPrelFornitore["Denominazione"].ToString().Trim() != "")
                    {
                        descfornitore.Text = drPrelFornitore["Denominazione"].ToString().Trim();
                    }
                    else
                    {
                        descfornitore.Text = drPrelFornitore["Cognome"].ToString().Trim() + @" " + drPrelFornitore["Nome"].ToString().Trim();
                    }
                        
                    // Convert.ToBoolean throws InvalidCastException on a NULL column, which ends
                    // in the catch below.
                    _bFornitore = true;
                    _bFornSeSoggIVA = Convert.ToBoolean(drPrelFornitore["SeSoggettoIVA"]);
                    _bFornSeSoggRitenutaFisc = Convert.ToBoolean(drPrelFornitore["SeSoggettoRitenutaFiscale"]);
                }

                if (_nuovoInsDaAccImpOrdinari)
                {

                    // Only a source movement from an earlier year than the access year triggers
                    // this check. It blocks when the previous year's EsercizioContabile row exists
                    // with a NULL DataChiusura; when no such row exists nothing is blocked. With
                    // access year N and a source from N-1 whose year is still open, saving is
                    // refused.
                    if (Convert.ToInt32(esercizioAccImp.Text) < Program.annoAccesso)
                    {
                        DataTable dtPrel = _dataInterface.returnData("DataChiusura", "EsercizioContabile", "Esercizio = " + (Program.annoAccesso - 1).ToString(), "");
                        if (dtPrel != null && dtPrel.Rows.Count > 0 && dtPrel.Rows[0]["DataChiusura"] == DBNull.Value)
                        {
                            MessageBox.Show("Impossibile salvare:" + Environment.NewLine +
                                            "esercizio precedente ancora aperto, eseguire" + Environment.NewLine +
                                            "lo storno accedendo con l'esercizio precedente",
                                            this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
                            return true;
                        }
                    }

                    // totalemovimento was filled by AggiornaRiepilogoMovimento during
                    // CaricaDettaglioDaAccImpOrdinari; a total of zero means nothing is left to
                    // reverse on the movement.
                    if (Convert.ToDecimal(totalemovimento.Text) == 0)
                    {
                        MessageBox.Show("Impossibile salvare, visto che la rimanenza" + Environment.NewLine +
                                        "importi è zero per tutto il movimento !",
                                        this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
                        return true;
                    }

                    // Any row in AccertamentiImpegniStorno for this source id means it has already
                    // been reversed.
                    DataTable dtVerificaStornato = _dataInterface.returnData("IdAccImpStorno", "AccertamentiImpegniStorno", "IdAccImp = " + mIdAccImp, "");
                    if (dtVerificaStornato.Rows.Count != 0)
                    {
                        MessageBox.Show("Impossibile salvare: il movimento è stornato !",
                                        this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
                        return true;
                    }

                    // Any linked row in ReversaliMandati blocks the reversal.
                    DataTable dtVerificaConMandRever = _dataInterface.returnData("IdRevMand", "ReversaliMandati", "IdAccImp = " + mIdAccImp, "");
                    if (dtVerificaConMandRever.Rows.Count != 0)
                    {
                        MessageBox.Show("Impossibile salvare: c'è un mandato/reversale collegato al movimento !",
                                        this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
                        return true;
                    }
                }
            }
            catch (Exception errMessage)
            {
                // The message speaks of an SQL error but the catch receives any exception,
                // including conversion and missing-row errors raised above.
                string messaggio;
                messaggio = "Errore sql nel caricamento dati per storno accertamenti impegni ordinari" + Environment.NewLine;
                MessageBox.Show(messaggio + errMessage.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            { }

            return true;
        }

        /// <summary>
        /// Fills the read-only reference group from the AccertamentiImpegni row of mIdAccImp;
        /// DescTipoMov shows 'Accertamento' for type 'A' and 'Impegno' for every other value.
        /// </summary>
        private void CaricaAccertamentoImpegno()
        {
            try
            {
                DataTable dt = _dataInterface.returnData("Esercizio, Numero, " +
                                                         "Case TipoMovimento When 'A' Then 'Accertamento' Else 'Impegno' End As DescTipoMov, " +
                                                         "Numero, DataEmissione, DataRiaccReimp, IdFornCorrisp", "AccertamentiImpegni", "IdAccImp = " + mIdAccImp, "");
                // An id with no row throws here; the catch rethrows with a "Dati
                // accertamento/impegno" prefix, which Modifica's catch shows.
                DataRow dr = dt.Rows[0];

                esercizioAccImp.Text = dr["Esercizio"].ToString();
                numeroAccImp.Text = dr["Numero"].ToString();
                TipoMovimAccImp.Text = dr["DescTipoMov"].ToString();
                dataemissAccImp.Text = dr["DataEmissione"].ToString();
                dataemissRR.Text = dr["DataRiaccReimp"].ToString();
                // A NULL IdFornCorrisp converts to "" and is skipped, leaving mIdFornCorrisp at
                // the 0 set by ImpostaCampi, so no supplier is looked up.
                if (_nuovoInsDaAccImpOrdinari)
                {
                    if (dr["IdFornCorrisp"].ToString() != "")
                    {
                        mIdFornCorrisp = Convert.ToInt32(dr["IdFornCorrisp"]);
                    }

                }
            }
            catch (Exception errMessage)
            {
                string messaggio;
                messaggio = "Dati accertamento/impegno" + Environment.NewLine;
                throw new Exception(messaggio + errMessage.Message);
            }
        }

        /// <summary>
        /// Fills the type combo with two fixed entries, SA and SI, and selects SA; Modifica then
        /// sets the value taken from the source movement.
        /// </summary>
        private void CaricaCboTipoMovimento()
        {
            try
            {
                // DataSource is cleared before Items.Clear because WinForms throws when the Items
                // collection of a data-bound combo is modified.
                cboTipoMovimento.DataSource = null;
                cboTipoMovimento.Items.Clear();

                List<MyCollection> lst = new List<MyCollection>();

                lst.Add(new MyCollection("SA", "Storno Accertamento"));
                lst.Add(new MyCollection("SI", "Storno Impegno"));

                cboTipoMovimento.DataSource = lst;
                cboTipoMovimento.ValueMember = "getkey";
                cboTipoMovimento.DisplayMember = "getValue";
                cboTipoMovimento.Refresh();

                cboTipoMovimento.SelectedIndex = 0;
            }
            catch (Exception errMessage)
            {
                string messaggio;
                messaggio = "Elenco tipo movimento" + Environment.NewLine;
                throw new Exception(messaggio + errMessage.Message);
            }
        }

        /// <summary>
        /// Applies the layout for the committed type selection through the same routine Modifica
        /// uses.
        /// </summary>
        private void cboTipoMovimento_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ImpostaCampiAfterSelectionCboTipoMovimento();
        }

        /// <summary>
        /// Switches the detail area between the single-amount SA layout and the full SI layout
        /// (imponibile, cassa, IVA, spese, totals). The competenza fields are cleared first; in
        /// 'nuovo' the detail editor is then reset through the annulla button, and the movement
        /// summary boxes are blanked at the end.
        /// </summary>
        private void ImpostaCampiAfterSelectionCboTipoMovimento()
        {
            competenzacapitoli.Text = "";
            DescCompetenzaCapitoli.Text = "";
            DescCompetenzaCapitoli.Visible = false;

            competenza.Text = "";

            // SA shows one chapter and one amount, relabels the supplier as "Corrispondente" and
            // hides and blanks every other amount, rate and total box in both the row and summary
            // lines.
            if (cboTipoMovimento.SelectedValue.ToString() == "SA")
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

                // The row controls move right by 300 pixels and the summary ones by 215; the SI
                // branch subtracts the same offsets, so both branches must stay in step or the
                // controls drift. The competenza box goes from Left 80 to 380 and back.
                if (cboTipoMovValuePrec != "SA")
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

                    // Marks the SA layout as applied, so a later SA selection skips the shift.
                    cboTipoMovValuePrec = "SA";
                }
            }
            else if (cboTipoMovimento.SelectedValue.ToString() == "SI")
            {
                // SI restores the designer labels and shows every amount, rate and total box
                // again.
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

                // Undoes the SA shift only if the controls are currently in the SA position.
                if (cboTipoMovValuePrec != "SI")
                {
                    lblCompetenza.Left += -300;
                    lblCapitoli.Left += -300;
                    competenzacapitoli.Left += -300;
                    DescCompetenzaCapitoli.Left += -300;
                    lblImporti.Left += -300;
                    competenza.Left += -300;
                    lblRiepilogoMovim.Left += -215;
                    lblCompetenzaMovim.Left += -215;
                    competenzamovimento.Left += -215;

                    cboTipoMovValuePrec = "SI";
                }
            }

            // Cancelling the detail edit re-enables the grid, clears the editor without touching
            // the summary and disables the inputs.
            if (Modalita.ToLower() == "nuovo")
            {
                annullatoolStripDett.PerformClick();
            }

            // The summary is blanked here; in Modifica, CaricaDettaglioDaAccImpOrdinari later
            // recomputes it from the grid.
            competenzamovimento.Text = "";
            percentualemovimento.Text = "";
            ivamovimento.Text = "";
            spesemovimento.Text = "";
            totalemovimento.Text = "";
        }

        /// <summary>
        /// Fills the delibera combo from TabellaCodificaDelibere for the year and ente held by
        /// GlobalEnvironment, ordered by Descrizione, after a blank entry with key 0.
        /// </summary>
        private void CaricaCboTipoDelibera()
        {
            /* Aggiunta codifica "vuota" !! */

            try
            {
                cboTipoDelibera.DataSource = null;
                cboTipoDelibera.Items.Clear();

                DataTable dt = _dataInterface.returnData("Id, CodiceDelibera, Descrizione", "TabellaCodificaDelibere", "Esercizio = " + DataEntityThier.GlobalEnvironment.EsercizioSelezionato + " And IdEnte = " + DataEntityThier.GlobalEnvironment.IdEnteSelezionato, "Descrizione");
                
                // With no delibera rows the combo stays empty and unbound; SelectedValue is then
                // null, and impostaHashTableCampi sends "0" for it.
                if (dt.Rows.Count == 0) return;

                List<MyCollection> lst = new List<MyCollection>();

                // The blank first entry maps "no delibera" to key 0 and is the one selected below.
                lst.Add(new MyCollection(0, ""));

                foreach (DataRow dr in dt.Rows)
                {
                    lst.Add(new MyCollection(dr["Id"], dr["Descrizione"].ToString().Trim()));
                }

                cboTipoDelibera.DataSource = lst;
                cboTipoDelibera.ValueMember = "getKey";
                cboTipoDelibera.DisplayMember = "getValue";

                cboTipoDelibera.SelectedIndex = 0;
            }
            catch (Exception errMessage)
            {
                string messaggio;
                messaggio = "Elenco tipo delibera" + Environment.NewLine;
                throw new Exception(messaggio + errMessage.Message);
            }
        }

        /* Gestione Campi */

        private void esercizio_TextChanged(object sender, EventArgs e)
        {
        }

        private void btnLoadFornitori_Click(object sender, EventArgs e)
        {
        }

        private void codicericercafornitore_TextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds the header payload for validation and XML generation. Fixed keys come first, then
        /// setHashTableItem adds entries collected from this.Controls, then more fixed keys;
        /// Hashtable.Add throws ArgumentException on a duplicate, so no key it contributes may
        /// match a key added around it.
        /// </summary>
        private void impostaHashTableCampi()
        {
            item.Clear();

            item.Add("Tab", "DettaglioAccertamentiImpegniStorno");
            // Stored as an int while the other ids are stored as strings.
            item.Add("mIdAccImpStorno", mIdAccImpStorno);
            item.Add("mIdAccImp", mIdAccImp.ToString());
            item.Add("mIdFornCorrisp", mIdFornCorrisp.ToString());
            item.Add("IdTipoMovimento", cboTipoMovimento.SelectedValue.ToString());
            item.Add("Modalità", Modalita.ToLower());

            item.Add("AnnoMovAccImp", esercizioAccImp.Text);
            // An empty re-accrual date is normalised by normalizzacampoVuotoGrid before going into
            // the payload.
            item.Add("dataemissRR", utilitiesSupport.normalizzacampoVuotoGrid(dataemissRR.Text));

            // The returned table is assigned back to item, so the keys added afterwards go into
            // whatever instance setHashTableItem returns.
            item = utilitiesSupport.setHashTableItem(item, this.Controls, false);

            item.Add("AnnoMovimento", esercizio.Text);
            item.Add("MeseAperto", Program.meseAperto.ToString());

            item.Add("dataemissione", utilitiesSupport.normalizzacampoVuotoGrid(dataemissione.Text.Trim()));
            item.Add("DataEmissCaricata", dataEmissCaricata);

            // SelectedValue is null when the delibera combo has no data, and "0" is sent in that
            // case.
            item.Add("IdCodificaDelibera", cboTipoDelibera.SelectedValue == null ? "0" : cboTipoDelibera.SelectedValue.ToString());
            item.Add("numerodelibera", numerodelibera.Text);
            item.Add("datadelibera", datadelibera.Text);
            item.Add("contratto", contratto.Text.Trim());
            item.Add("codicericercafornitore", codicericercafornitore.Text.Trim());

            // The grid object itself goes into the payload, so the detail rows travel as currently
            // edited in DgvDett, not as first queried.
            item.Add("DGVDettaglio", DgvDett);
            item.Add("TotaleMovimento", totalemovimento.Text);

            item.Add("IdUtente", Program.idutente);
        }

        /// <summary>
        /// Rebuilds item and runs the header checks. On failure it shows the message, brings the
        /// first tab forward and focuses the control named in nameControl; only direct children of
        /// tabPage1 are searched, so a control inside groupBoxRifAccImp is never focused.
        /// </summary>
        private bool ControlloDati()
        {
            DataEntityThier.AnnullamentoAccImpResidui annullamentoAccImpResiduiForm = new DataEntityThier.AnnullamentoAccImpResidui();

            impostaHashTableCampi();

            string msgErrore;
            string nameControl;
            bool ris;

            if (annullamentoAccImpResiduiForm.controlloDati(item, out msgErrore, out nameControl, out ris))
            {
                return true;
            }
            else
            {
                MessageBox.Show(msgErrore, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                foreach (Control f in tabPage1.Controls)
                {
                    if (f.Name == nameControl)
                    {
                        if (tabControl1.SelectedTab != tabPage1)
                        {
                            tabControl1.SelectedIndex = 0;
                        }
                        f.Focus();
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Saves in 'nuovo' mode: validate, ask confirmation, take the "LocX" lock, validate again
        /// with a freshly built item, insert, refresh an opener named frmGrid and dispose the form.
        /// Failed validation or a "No" answer also returns true; every failure after the
        /// confirmation is thrown into the catch, which releases the lock if it was taken and
        /// returns false.
        /// </summary>
        public override bool Salva()
        {
            // Tracks whether the lock was obtained, so the catch sends "UnlocX" only after a
            // successful "LocX".
            bool mLegameLocked = false;
            XDocument mXdocOut = null;

            try
            {
                if (ControlloDati())
                {
                    if (MessageBox.Show("Conferma salvataggio?", this.Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        switch (Modalita.ToLower())
                        {
                            case "nuovo": if (_dataInterface.ModifyTable(null, Program.idutente, "LocX", false))
                                {
                                    mLegameLocked = true;

                                    // Validating again after the lock rebuilds item, which Insert
                                    // then sends unchanged.
                                    if (ControlloDati())
                                    {
                                        if (Insert()) 
                                        { 
                                            // The opener's grid is refreshed with this form's
                                            // GridChoice before Dispose, while both are still
                                            // reachable.
                                            if (this.OpenerForm.Name == "frmGrid") ((frmGrid)this.OpenerForm).AggiornaGrid(this.GridChoice);
                                            this.Dispose();
                                            return true; 
                                        }
                                        else
                                        {
                                            throw (new Exception("Salvataggio non eseguito (dati Storno Accertamenti/Impegni)"));
                                        }
                                    }
                                    else
                                    {
                                        throw (new Exception("Salvataggio non eseguito (dati Storno Accertamenti/Impegni)"));
                                    }
                                }
                                else
                                {
                                    throw (new Exception("Impossibile riservare l'ambiente per l'elaborazione"));
                                }

                            // 'modifica' returns true without writing anything.
                            case "modifica":
                                return true;
                        }
                    }

                }
                return true;
            }
            catch (Exception errMessage)
            {
                // mXdocOut is still null here, as it was for the lock request.
                if (mLegameLocked) _dataInterface.ModifyTable(mXdocOut, Program.idutente, "UnlocX", false);
                MessageBox.Show(errMessage.Message, "Aggiornamento dati", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Turns the current item into XML with generaXmlInsert and submits it under the operation
        /// name "AnnullamentoAccImpEserciziPrec". A generation failure shows msgErrore; that, a
        /// false from ModifyTable or an exception all return false, which Salva turns into its
        /// "Salvataggio non eseguito" error.
        /// </summary>
        private bool Insert()
        {
            try
            {
                DataEntityThier.AnnullamentoAccImpResidui annullamentoAccImpResiduiForm = new DataEntityThier.AnnullamentoAccImpResidui();
                XDocument mXdocOut;
                string msgErrore;

                if (annullamentoAccImpResiduiForm.generaXmlInsert(item, out mXdocOut, out msgErrore))
                {
                    if (_dataInterface.ModifyTable(mXdocOut, Program.idutente, "AnnullamentoAccImpEserciziPrec", false)) { return true; }
                }
                else MessageBox.Show(msgErrore, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);

                return false;
            }
            catch (Exception errMessage)
            {
                MessageBox.Show(errMessage.Message, "Inserimento dati in archivio", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
        }

        private bool Aggiorna()
        {
            try
            {
                return true;
            }
            catch (Exception errMessage)
            {
                MessageBox.Show(errMessage.Message, "Aggiornamento dati in archivio", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
        }

        /// <summary>
        /// Deletion is not offered: a message says the function is not active and the method
        /// reports true.
        /// </summary>
        public override bool Elimina()
        {
            MessageBox.Show("Funzione non attiva.", "Elimina", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return true;
        }

        /// <summary>
        /// Loads the detail lines of mIdAccImp. GridDetailsQuery supplies the columns, tables,
        /// filter and order; the result is bound to DgvDett, styled, the editor is cleared and the
        /// summary is rebuilt. ImpostaCampiDett blanks the summary, so AggiornaRiepilogoMovimento
        /// must run after it.
        /// </summary>
        private void CaricaDettaglioDaAccImpOrdinari()
        {
            DataEntityThier.GridDetailsQuery utilityForm = new DataEntityThier.GridDetailsQuery();
            DataTable dt;

            // Runs outside the try, so an error while building the query is not given the "Elenco
            // dettaglio" prefix.
            utilityForm.AccertamentiImpegniOrdinariPerStornoGridDetail(mIdAccImp.ToString());

            try
            {
                dt = _dataInterface.returnData(utilityForm.itemName, utilityForm.tableName, utilityForm.whereCond, utilityForm.orderBy);
                // Clearing DataSource first makes the grid regenerate its columns from the new
                // table.
                DgvDett.DataSource = null;
                DgvDett.DataSource = dt;
                
                ImpostaGrid();
                
                this.ImpostaCampiDett();

                AggiornaRiepilogoMovimento(); 
            }
            catch (Exception errMessage)
            {
                string messaggio;
                messaggio = "Elenco dettaglio" + Environment.NewLine;
                throw new Exception(messaggio + errMessage.Message);
            }
        }

        /// <summary>
        /// Styles DgvDett by column name. The indexer returns null for a name the query did not
        /// produce, so any missing column ends in NullReferenceException; column names here must
        /// match GridDetailsQuery's output.
        /// </summary>
        private void ImpostaGrid()
        {
            // SI labels the base amount "Imponibile"; SA labels it "Importo" and hides the cassa,
            // IVA and spese columns, matching the single-amount editor.
            if (cboTipoMovimento.SelectedValue.ToString() == "SI")
            {
                DgvDett.Columns["Competenza"].HeaderText = "Imponibile";
                DgvDett.Columns["CompetenzaCapitoli"].HeaderText = "Capitolo Imponibile";
            }
            else
            {
                DgvDett.Columns["Competenza"].HeaderText = "Importo";
                DgvDett.Columns["CompetenzaCapitoli"].HeaderText = "Capitolo";

                DgvDett.Columns["AliquotaPercentualeCassa"].Visible = false;
                DgvDett.Columns["PercentualeCassa"].Visible = false;
                DgvDett.Columns["PercentualeCapitoli"].Visible = false;
                DgvDett.Columns["AliquotaPercentualeIva"].Visible = false;
                DgvDett.Columns["Iva"].Visible = false;
                DgvDett.Columns["IvaCapitoli"].Visible = false;
                DgvDett.Columns["Spese"].Visible = false;
                DgvDett.Columns["SpeseCapitoli"].Visible = false;
            }

            DgvDett.Columns["AliquotaPercentualeCassa"].HeaderText = "% Cassa";
            DgvDett.Columns["PercentualeCassa"].HeaderText = "Importo Percentuale";
            DgvDett.Columns["PercentualeCapitoli"].HeaderText = "Capitolo Percentuale";

            DgvDett.Columns["AliquotaPercentualeIva"].HeaderText = "% Iva";
            DgvDett.Columns["Iva"].HeaderText = "Importo Iva";
            DgvDett.Columns["IvaCapitoli"].HeaderText = "Capitolo Iva";

            DgvDett.Columns["Spese"].HeaderText = "Importo Spese";
            DgvDett.Columns["SpeseCapitoli"].HeaderText = "Capitolo Spese";

            // IdDettAccImpStorno is touched only in 'modifica', so in 'nuovo' the query does not
            // need to return that column.
            DgvDett.Columns["IdDettAccImp"].Visible = false;
            if (Modalita.ToLower() == "modifica")
            {
                DgvDett.Columns["IdDettAccImpStorno"].Visible = false;
            }
            DgvDett.Columns["IdCodificaDelibera"].Visible = false;
            DgvDett.Columns["TipoDelibera"].Visible = false;
            DgvDett.Columns["DataDelibera"].Visible = false;
            DgvDett.Columns["NumeroDelibera"].Visible = false;
            DgvDett.Columns["Contratto"].Visible = false;

            // Ids and long descriptions stay hidden but remain in the row, since
            // DgvDett_DoubleClick reads them and the detail save writes them back.
            DgvDett.Columns["IdPianoContiFinCompetenzaMov"].Visible = false;
            DgvDett.Columns["DescCompetenzaCapitoli"].Visible = false;

            DgvDett.Columns["IdPianoContiFinPercentualeCassa"].Visible = false;
            DgvDett.Columns["DescPercentualeCapitoli"].Visible = false;

            DgvDett.Columns["IdPianoContiFinIva"].Visible = false;
            DgvDett.Columns["DescIvaCapitoli"].Visible = false;

            DgvDett.Columns["IdPianoContiFinSpese"].Visible = false;
            DgvDett.Columns["DescSpeseCapitoli"].Visible = false;

            DgvDett.Columns["AliquotaPercentualeRitenutaFiscale"].Visible = false;
            DgvDett.Columns["AliquotaPercentualeRitenutaPrevidenziale"].Visible = false;
            // The Rimanenza columns are hidden for reversals opened from an ordinary movement.
            if (_nuovoInsDaAccImpOrdinari)
            {
                DgvDett.Columns["RimanenzaCompetenza"].Visible = false;
                DgvDett.Columns["RimanenzaPercentuale"].Visible = false;
                DgvDett.Columns["RimanenzaIva"].Visible = false;
                DgvDett.Columns["RimanenzaSpese"].Visible = false;
            }

            // For SA most amount columns are hidden, so Causale takes two thirds of the grid
            // width: with the designer width of 955, integer arithmetic gives 1910 / 3 = 636.
            if (cboTipoMovimento.SelectedValue.ToString() == "SA")
            {
                DgvDett.Columns["Causale"].Width = DgvDett.Width * 2 / 3;
            }
            DgvDett.Columns["Competenza"].Width = 75;
            DgvDett.Columns["CompetenzaCapitoli"].Width = 75;
            DgvDett.Columns["AliquotaPercentualeCassa"].Width = 55;
            DgvDett.Columns["PercentualeCassa"].Width = 80;
            DgvDett.Columns["PercentualeCapitoli"].Width = 80;
            DgvDett.Columns["AliquotaPercentualeIva"].Width = 55;
            DgvDett.Columns["Iva"].Width = 75;
            DgvDett.Columns["IvaCapitoli"].Width = 75;
            DgvDett.Columns["Spese"].Width = 75;
            DgvDett.Columns["SpeseCapitoli"].Width = 75;
            DgvDett.Columns["Totale"].Width = 75;

            DgvDett.Columns["Causale"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["Competenza"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["CompetenzaCapitoli"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["AliquotaPercentualeCassa"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["PercentualeCassa"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["PercentualeCapitoli"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["AliquotaPercentualeIva"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["Iva"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["IvaCapitoli"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["Spese"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["SpeseCapitoli"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["Totale"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;

            DgvDett.Columns["Competenza"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["CompetenzaCapitoli"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["AliquotaPercentualeCassa"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["PercentualeCassa"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["PercentualeCapitoli"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["AliquotaPercentualeIva"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["Iva"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["IvaCapitoli"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["Spese"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["SpeseCapitoli"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["Totale"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;

            // EnableHeadersVisualStyles must be false, or WinForms ignores the Gainsboro header
            // background and the header colours set below.
            DgvDett.ColumnHeadersDefaultCellStyle.Font = new Font("Cambria", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            DgvDett.DefaultCellStyle.Font = new Font(Control.DefaultFont, FontStyle.Bold);
            DgvDett.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.Gainsboro;
            DgvDett.EnableHeadersVisualStyles = false;

            // Colour code: causale in dark blue, amounts in black, chapter codes in dark cyan,
            // rates in crimson, each applied to header and cells alike.
            DataGridViewColumn dgColumn;
            
            dgColumn = DgvDett.Columns["Causale"]; dgColumn.HeaderCell.Style.ForeColor = Color.DarkBlue;
            DgvDett.Columns["Causale"].DefaultCellStyle.ForeColor = Color.DarkBlue;
            
            dgColumn = DgvDett.Columns["Competenza"]; dgColumn.HeaderCell.Style.ForeColor = Color.Black;
            DgvDett.Columns["Competenza"].DefaultCellStyle.ForeColor = Color.Black;
            dgColumn = DgvDett.Columns["CompetenzaCapitoli"]; dgColumn.HeaderCell.Style.ForeColor = Color.DarkCyan;
            DgvDett.Columns["CompetenzaCapitoli"].DefaultCellStyle.ForeColor = Color.DarkCyan;
            
            dgColumn = DgvDett.Columns["AliquotaPercentualeCassa"]; dgColumn.HeaderCell.Style.ForeColor = Color.Crimson;
            DgvDett.Columns["AliquotaPercentualeCassa"].DefaultCellStyle.ForeColor = Color.Crimson;
            dgColumn = DgvDett.Columns["PercentualeCassa"]; dgColumn.HeaderCell.Style.ForeColor = Color.Black;
            DgvDett.Columns["PercentualeCassa"].DefaultCellStyle.ForeColor = Color.Black;
            dgColumn = DgvDett.Columns["PercentualeCapitoli"]; dgColumn.HeaderCell.Style.ForeColor = Color.DarkCyan;
            DgvDett.Columns["PercentualeCapitoli"].DefaultCellStyle.ForeColor = Color.DarkCyan;

            dgColumn = DgvDett.Columns["AliquotaPercentualeIva"]; dgColumn.HeaderCell.Style.ForeColor = Color.Crimson;
            DgvDett.Columns["AliquotaPercentualeIva"].DefaultCellStyle.ForeColor = Color.Crimson;
            dgColumn = DgvDett.Columns["Iva"]; dgColumn.HeaderCell.Style.ForeColor = Color.Black;
            DgvDett.Columns["Iva"].DefaultCellStyle.ForeColor = Color.Black;
            dgColumn = DgvDett.Columns["IvaCapitoli"]; dgColumn.HeaderCell.Style.ForeColor = Color.DarkCyan;
            DgvDett.Columns["IvaCapitoli"].DefaultCellStyle.ForeColor = Color.DarkCyan;

            dgColumn = DgvDett.Columns["Spese"]; dgColumn.HeaderCell.Style.ForeColor = Color.Black;
            DgvDett.Columns["Spese"].DefaultCellStyle.ForeColor = Color.Black;
            dgColumn = DgvDett.Columns["SpeseCapitoli"]; dgColumn.HeaderCell.Style.ForeColor = Color.DarkCyan;
            DgvDett.Columns["SpeseCapitoli"].DefaultCellStyle.ForeColor = Color.DarkCyan;

            dgColumn = DgvDett.Columns["Totale"]; dgColumn.HeaderCell.Style.ForeColor = Color.Black;
            DgvDett.Columns["Totale"].DefaultCellStyle.ForeColor = Color.Black;

            DgvDett.Refresh();
        }

        /// <summary>
        /// Prepares the editor after a grid load: PulisciCampiDett() clears the boxes and the
        /// summary, and the grid and its toolbar are re-enabled.
        /// </summary>
        private void ImpostaCampiDett()
        {
            PulisciCampiDett();

            DgvDett.Enabled = true;
            toolStripDett.Enabled = true;
        }
        /// <summary>
        /// The detail payload carries only the causale, the form mode and the insert/modify flag.
        /// </summary>
        private void impostaHashTableCampiDett(string tipoIns)
        {
            itemDett.Clear();
            itemDett.Add("Tab", "DettaglioAccertamentiImpegniStorno");

            itemDett.Add("causale", causale.Text.Trim());
            itemDett.Add("ModalitàForm", Modalita.ToLower());
            itemDett.Add("TipoIns", tipoIns);
        }

        /* Gestione Grid */

        private void newtoolStripDett_Click(object sender, EventArgs e)
        {
        }
		
        /// <summary>
        /// Saves the editor back into the grid. With gridRowDett at 0 the operation is an insert
        /// ("I"), otherwise a modify ("M") of row gridRowDett - 1. After validation and
        /// confirmation the row cells are overwritten, the editor is cleared and locked, the
        /// buttons return to browse state, and in 'nuovo' the summary is rebuilt. Exceptions are
        /// shown, not rethrown.
        /// </summary>
        private void savetoolStripDett_Click(object sender, EventArgs e)
        {
            try
            {
                string xTipoIns = "M";

                if (gridRowDett == 0) xTipoIns = "I";

                if (ControlloDatiDett(xTipoIns))
                {
                    if (MessageBox.Show("Conferma il salvataggio della scheda?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {

                        if (gridRowDett == 0) 
                        { 
                        }
                        else
                        {
                            // Every edited row has its delibera and contract cells reset to empty
                            // text or 0.
                            DgvDett.Rows[gridRowDett - 1].Cells["IdCodificaDelibera"].Value = 0;
                            DgvDett.Rows[gridRowDett - 1].Cells["TipoDelibera"].Value = "";
                            DgvDett.Rows[gridRowDett - 1].Cells["DataDelibera"].Value = utilitiesSupport.normalizzacampoVuotoGrid("");
                            DgvDett.Rows[gridRowDett - 1].Cells["NumeroDelibera"].Value = 0;
                            DgvDett.Rows[gridRowDett - 1].Cells["Contratto"].Value = "";

                            DgvDett.Rows[gridRowDett - 1].Cells["Causale"].Value = causale.Text.Trim();

                            // Blank amounts are stored as 0, others rounded to two decimals with
                            // midpoint away from zero, so 10.125 becomes 10.13.
                            DgvDett.Rows[gridRowDett - 1].Cells["Competenza"].Value = competenza.Text.Trim() == "" ? 0 : Math.Round(Convert.ToDecimal(competenza.Text), 2, MidpointRounding.AwayFromZero);
                            DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinCompetenzaMov"].Value = _IdPianoContiFinCompetenzaMov;
                            DgvDett.Rows[gridRowDett - 1].Cells["CompetenzaCapitoli"].Value = competenzacapitoli.Text.Trim();
                            DgvDett.Rows[gridRowDett - 1].Cells["DescCompetenzaCapitoli"].Value = DescCompetenzaCapitoli.Text;

                            DgvDett.Rows[gridRowDett - 1].Cells["PercentualeCassa"].Value = percentualecassa.Text.Trim() == "" ? 0 : Math.Round(Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero);
                            // The cassa rate is kept only when the cassa amount is non-zero; a
                            // zero amount stores rate 0 whatever the rate box holds.
                            if (Convert.ToDecimal(DgvDett.Rows[gridRowDett - 1].Cells["PercentualeCassa"].Value) != 0)
                            {
                                DgvDett.Rows[gridRowDett - 1].Cells["AliquotaPercentualeCassa"].Value = aliquotapercentualecassa.Text.Trim() == "" ? 0 : Math.Round(Convert.ToDecimal(aliquotapercentualecassa.Text), 2, MidpointRounding.AwayFromZero);
                            }
                            else { DgvDett.Rows[gridRowDett - 1].Cells["AliquotaPercentualeCassa"].Value = 0; }
                            DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinPercentualeCassa"].Value = _IdPianoContiFinPercentualeCassa;
                            DgvDett.Rows[gridRowDett - 1].Cells["PercentualeCapitoli"].Value = percentualecapitoli.Text.Trim();
                            DgvDett.Rows[gridRowDett - 1].Cells["DescPercentualeCapitoli"].Value = DescPercentualeCapitoli.Text;

                            DgvDett.Rows[gridRowDett - 1].Cells["Iva"].Value = iva.Text.Trim() == "" ? 0 : Math.Round(Convert.ToDecimal(iva.Text), 2, MidpointRounding.AwayFromZero);
                            // The same rule as the cassa rate: the IVA rate is stored only
                            // alongside a non-zero IVA amount.
                            if (Convert.ToDecimal(DgvDett.Rows[gridRowDett - 1].Cells["Iva"].Value) != 0)
                            {
                                DgvDett.Rows[gridRowDett - 1].Cells["AliquotaPercentualeIva"].Value = aliquotapercentualeiva.Text.Trim() == "" ? 0 : Math.Round(Convert.ToDecimal(aliquotapercentualeiva.Text), 2, MidpointRounding.AwayFromZero);
                            }
                            else { DgvDett.Rows[gridRowDett - 1].Cells["AliquotaPercentualeIva"].Value = 0; }
                            DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinIva"].Value = _IdPianoContiFinIva;
                            DgvDett.Rows[gridRowDett - 1].Cells["IvaCapitoli"].Value = ivacapitoli.Text.Trim();
                            DgvDett.Rows[gridRowDett - 1].Cells["DescIvaCapitoli"].Value = DescIvaCapitoli.Text;

                            DgvDett.Rows[gridRowDett - 1].Cells["Spese"].Value = spese.Text.Trim() == "" ? 0 : Math.Round(Convert.ToDecimal(spese.Text), 2, MidpointRounding.AwayFromZero);
                            DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinSpese"].Value = _IdPianoContiFinSpese;
                            DgvDett.Rows[gridRowDett - 1].Cells["SpeseCapitoli"].Value = spesecapitoli.Text.Trim();
                            DgvDett.Rows[gridRowDett - 1].Cells["DescSpeseCapitoli"].Value = DescSpeseCapitoli.Text;

                            DgvDett.Rows[gridRowDett - 1].Cells["Totale"].Value = totale.Text.Trim() == "" ? 0 : Math.Round(Convert.ToDecimal(totale.Text), 2, MidpointRounding.AwayFromZero);
                        }

                        DgvDett.Refresh();
                        // In 'nuovo' the summary boxes are blanked too, and
                        // AggiornaRiepilogoMovimento below rebuilds them from the grid; with rows
                        // of 100 and 50 where the 50 is edited to 40, the summary imponibile
                        // becomes 140.
                        if (Modalita.ToLower() == "nuovo")
                        {
                            PulisciCampiDett();
                        }
                        else
                        {
                            PulisciCampiDett(false);
                        }
                        
                        DisabilitaCampiDett();
                        DgvDett.Enabled = true;
                        toolStripDett.Enabled = true;
                        // New and delete return only for a standalone 'nuovo'; a reversal opened
                        // from an ordinary movement keeps them off.
                        if (Modalita.ToLower() == "nuovo" && !_nuovoInsDaAccImpOrdinari)
                        {
                            newtoolStripDett.Enabled = true;
                            deletetoolStripDett.Enabled = true;
                        }

                        savetoolStripDett.Enabled = false;

                        lblDettAzione.Text = "";
                        lblDettAzione.Visible = false;

                        if (Modalita.ToLower() == "nuovo")
                        {
                            AggiornaRiepilogoMovimento(); 
                        }
                    }
                }
            }
            catch (Exception errMessage)
            {
                MessageBox.Show(errMessage.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Validates the detail payload through controlloDatiTab and, on failure, shows the message
        /// and focuses the named control among tabPage1's direct children, stopping at the first
        /// match.
        /// </summary>
        private bool ControlloDatiDett(string tipoIns)
        {
            DataEntityThier.AnnullamentoAccImpResidui annullamentoAccImpResiduiForm = new DataEntityThier.AnnullamentoAccImpResidui();
            impostaHashTableCampiDett(tipoIns);

            string msgErrore;
            string nameControl;
            bool ris;

            if (annullamentoAccImpResiduiForm.controlloDatiTab(itemDett, out msgErrore, out nameControl, out ris))
            {
                return true;
            }
            else
            {
                MessageBox.Show(msgErrore, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                foreach (Control f in tabPage1.Controls)
                {
                    if (f.Name == nameControl)
                    {
                        f.Focus();
                        return false;
                    }
                }
                return false;
            }
        }

        private void deletetoolStripDett_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Abandons the current row edit: detail save goes off, the grid comes back, the action
        /// label is hidden, the editor is cleared while the summary is kept, and the inputs are
        /// locked. ImpostaCampiAfterSelectionCboTipoMovimento also triggers it through
        /// PerformClick.
        /// </summary>
        private void annullatoolStripDett_Click(object sender, EventArgs e)
        {
            savetoolStripDett.Enabled = false;

            if (Modalita.ToLower() == "nuovo" && !_nuovoInsDaAccImpOrdinari)
            {
                newtoolStripDett.Enabled = true;
                deletetoolStripDett.Enabled = true;
            }

            DgvDett.Enabled = true;
            toolStripDett.Enabled = true;

            lblDettAzione.Text = "";
            lblDettAzione.Visible = false;
            lblDettAzione.Enabled = true;

            PulisciCampiDett(false);
            DisabilitaCampiDett();
        }

        /// <summary>
        /// Makes the editor usable after a row is loaded; causale is the only input switched on
        /// here. In 'nuovo' the amount texts go through Convert.ToDecimal, so an empty amount box
        /// raises FormatException at this point.
        /// </summary>
        private void AbilitaCampiDett(bool descCapitoli)
        {
                causale.Enabled = true;
                causale.BackColor = _ColorOn;

                if (Modalita.ToLower() == "nuovo")
                {
                    if (competenzacapitoli.Text.Trim() != "" || Convert.ToDecimal(competenza.Text) > 0)
                    {
                    }

                    if (_bFornitore)
                    {
                        if (percentualecapitoli.Text.Trim() != "" || Convert.ToDecimal(percentualecassa.Text) > 0) 
                        {
                        }

                        if (_bFornSeSoggIVA)
                        {
                            if (ivacapitoli.Text.Trim() != "" || Convert.ToDecimal(iva.Text) > 0) 
                            {
                            }
                        }

                        if (spesecapitoli.Text.Trim() != "" || Convert.ToDecimal(spese.Text) > 0) 
                        {
                        }
                    }
                }

                // When asked, the competenza chapter description is shown whenever a chapter code
                // is present.
                if (descCapitoli)
                {
                    if (competenzacapitoli.Text.Trim() != "") DescCompetenzaCapitoli.Visible = true;

                    if (cboTipoMovimento.SelectedValue.ToString() == "SM")
                    {
                        if (percentualecapitoli.Text.Trim() != "") DescPercentualeCapitoli.Visible = true;
                        if (ivacapitoli.Text.Trim() != "") DescIvaCapitoli.Visible = true;
                        if (spesecapitoli.Text.Trim() != "") DescSpeseCapitoli.Visible = true;
                    }
                }
        }

        /// <summary>
        /// Locks every editable detail input, greys it out and hides the four chapter description
        /// boxes; the row total is not touched because the designer already makes it read-only.
        /// </summary>
        private void DisabilitaCampiDett()
        {
            causale.Enabled = false;

            competenzacapitoli.Enabled = false;
            competenza.Enabled = false;

            aliquotapercentualecassa.Enabled = false;
            percentualecapitoli.Enabled = false;
            percentualecassa.Enabled = false;

            aliquotapercentualeiva.Enabled = false;
            ivacapitoli.Enabled = false;
            iva.Enabled = false;

            spesecapitoli.Enabled = false;
            spese.Enabled = false;

            causale.BackColor = _ColorOff;

            competenzacapitoli.BackColor = _ColorOff;
            competenza.BackColor = _ColorOff;

            aliquotapercentualecassa.BackColor = _ColorOff;
            percentualecapitoli.BackColor = _ColorOff;
            percentualecassa.BackColor = _ColorOff;

            aliquotapercentualeiva.BackColor = _ColorOff;
            ivacapitoli.BackColor = _ColorOff;
            iva.BackColor = _ColorOff;

            spesecapitoli.BackColor = _ColorOff;
            spese.BackColor = _ColorOff;

            DescCompetenzaCapitoli.Visible = false;
            DescPercentualeCapitoli.Visible = false;
            DescIvaCapitoli.Visible = false;
            DescSpeseCapitoli.Visible = false;
        }

        /// <summary>
        /// Clears the editor: text boxes become empty and amounts become "0", so later
        /// Convert.ToDecimal calls receive a number. The optional flag, true by default, also
        /// blanks the summary boxes; callers that keep the summary pass false.
        /// </summary>
        private void PulisciCampiDett(bool riepilogoMovim = true)
        {
            causale.Text = "";

            competenzacapitoli.Text = "";
            DescCompetenzaCapitoli.Text = "";
            competenza.Text = "0";

            aliquotapercentualecassa.Text = "";
            percentualecapitoli.Text = "";
            DescPercentualeCapitoli.Text = "";
            percentualecassa.Text = "0";

            aliquotapercentualeiva.Text = "";
            ivacapitoli.Text = "";
            DescIvaCapitoli.Text = "";
            iva.Text = "0";

            spesecapitoli.Text = "";
            DescSpeseCapitoli.Text = "";
            spese.Text = "0";

            totale.Text = "0";

            if (riepilogoMovim)
            {
                competenzamovimento.Text = "";
                percentualemovimento.Text = "";
                ivamovimento.Text = "";
                spesemovimento.Text = "";
                totalemovimento.Text = "";
            }
        }

        /// <summary>
        /// Loads the selected grid row into the editor (F3 routes here too). Chart-of-accounts ids
        /// are overwritten only when their cell is not empty, since DBNull converts to "". The grid
        /// and the new/delete buttons are then locked and detail save enabled, so the user must
        /// save or cancel before choosing another row.
        /// </summary>
        private void DgvDett_DoubleClick(object sender, EventArgs e)
        {
            if (DgvDett.SelectedRows.Count > 0)
            {
                DgvDett.Enabled = true;
                toolStripDett.Enabled = true;

                lblDettAzione.Visible = true;
                lblDettAzione.Text = "Modifica";
                lblDettAzione.ForeColor = Color.Red;

                // Stored one-based so 0 can mean "no row": the first row, index 0, is stored as 1.
                gridRowDett = DgvDett.CurrentRow.Index + 1;

                causale.Text = DgvDett.Rows[gridRowDett - 1].Cells["Causale"].Value.ToString();

                competenza.Text = DgvDett.Rows[gridRowDett - 1].Cells["Competenza"].Value.ToString();
                if (DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinCompetenzaMov"].Value.ToString() != "")
                {
                    _IdPianoContiFinCompetenzaMov = Convert.ToInt32(DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinCompetenzaMov"].Value);
                }
                competenzacapitoli.Text = DgvDett.Rows[gridRowDett - 1].Cells["CompetenzaCapitoli"].Value.ToString();
                DescCompetenzaCapitoli.Text = DgvDett.Rows[gridRowDett - 1].Cells["DescCompetenzaCapitoli"].Value.ToString();

                percentualecassa.Text = DgvDett.Rows[gridRowDett - 1].Cells["PercentualeCassa"].Value.ToString();
                if (DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinPercentualeCassa"].Value.ToString() != "")
                {
                    _IdPianoContiFinPercentualeCassa = Convert.ToInt32(DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinPercentualeCassa"].Value);
                }
                percentualecapitoli.Text = DgvDett.Rows[gridRowDett - 1].Cells["PercentualeCapitoli"].Value.ToString();
                DescPercentualeCapitoli.Text = DgvDett.Rows[gridRowDett - 1].Cells["DescPercentualeCapitoli"].Value.ToString();

                iva.Text = DgvDett.Rows[gridRowDett - 1].Cells["Iva"].Value.ToString();
                if (DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinIva"].Value.ToString() != "")
                {
                    _IdPianoContiFinIva = Convert.ToInt32(DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinIva"].Value);
                }
                ivacapitoli.Text = DgvDett.Rows[gridRowDett - 1].Cells["IvaCapitoli"].Value.ToString();
                DescIvaCapitoli.Text = DgvDett.Rows[gridRowDett - 1].Cells["DescIvaCapitoli"].Value.ToString();

                spese.Text = DgvDett.Rows[gridRowDett - 1].Cells["Spese"].Value.ToString();
                if (DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinSpese"].Value.ToString() != "")
                {
                    _IdPianoContiFinSpese = Convert.ToInt32(DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinSpese"].Value);
                }
                spesecapitoli.Text = DgvDett.Rows[gridRowDett - 1].Cells["SpeseCapitoli"].Value.ToString();
                DescSpeseCapitoli.Text = DgvDett.Rows[gridRowDett - 1].Cells["DescSpeseCapitoli"].Value.ToString();

                totale.Text = DgvDett.Rows[gridRowDett - 1].Cells["Totale"].Value.ToString();

                // The rates are loaded after the amounts and copied as stored, with no
                // recomputation.
                aliquotapercentualeiva.Text = DgvDett.Rows[gridRowDett - 1].Cells["AliquotaPercentualeIva"].Value.ToString();
                aliquotapercentualecassa.Text = DgvDett.Rows[gridRowDett - 1].Cells["AliquotaPercentualeCassa"].Value.ToString();

                newtoolStripDett.Enabled = false;
                savetoolStripDett.Enabled = true;
                deletetoolStripDett.Enabled = false;

                // Disabling the grid freezes the row choice until the detail save or annulla
                // enables it again.
                DgvDett.Enabled = false;

                /*Abilita i campi in fase di modifica !!!*/
                AbilitaCampiDett(true);
            }
            else
            {
                MessageBox.Show("Nessuna riga selezionata !", this.Text.ToUpper(),
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /* Gestione capitoli */

        private void competenzacapitoli_LostFocus(object sender, EventArgs e)
        {
        }

        private void percentualecapitoli_LostFocus(object sender, EventArgs e)
        {
        }

        private void ivacapitoli_LostFocus(object sender, EventArgs e)
        {
        }

        private void spesecapitoli_LostFocus(object sender, EventArgs e)
        {
        }

        private void competenzacapitoli_DoubleClick(object sender, EventArgs e)
        {
        }

        private void percentualecapitoli_DoubleClick(object sender, EventArgs e)
        {
        }

        private void ivacapitoli_DoubleClick(object sender, EventArgs e)
        {
        }

        private void spesecapitoli_DoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each double-click toggles the description between its normal height and three times it,
        /// which has effect because the designer makes the box multiline; a height of 20 goes to 60
        /// and back to 20.
        /// </summary>
        private void DescCompetenzaCapitoli_DoubleClick(object sender, EventArgs e)
        {
            if (!_elargeDescrBreveComp)
            {
                DescCompetenzaCapitoli.Height = DescCompetenzaCapitoli.Height * 3;
                _elargeDescrBreveComp = true;
            }
            else
            {
                DescCompetenzaCapitoli.Height = DescCompetenzaCapitoli.Height / 3;
                _elargeDescrBreveComp = false;
            }
        }

        private void DescPercentualeCapitoli_DoubleClick(object sender, EventArgs e)
        {
            if (!_elargeDescrBrevePerc)
            {
                DescPercentualeCapitoli.Height = DescPercentualeCapitoli.Height * 3;
                _elargeDescrBrevePerc = true;
            }
            else
            {
                DescPercentualeCapitoli.Height = DescPercentualeCapitoli.Height / 3;
                _elargeDescrBrevePerc = false;
            }
        }

        private void DescIvaCapitoli_DoubleClick(object sender, EventArgs e)
        {
            if (!_elargeDescrBreveIva)
            {
                DescIvaCapitoli.Height = DescIvaCapitoli.Height * 3;
                _elargeDescrBreveIva = true;
            }
            else
            {
                DescIvaCapitoli.Height = DescIvaCapitoli.Height / 3;
                _elargeDescrBreveIva = false;
            }
        }

        private void DescSpeseCapitoli_DoubleClick(object sender, EventArgs e)
        {
            if (!_elargeDescrBreveSpese)
            {
                DescSpeseCapitoli.Height = DescSpeseCapitoli.Height * 3;
                _elargeDescrBreveSpese = true;
            }
            else
            {
                DescSpeseCapitoli.Height = DescSpeseCapitoli.Height / 3;
                _elargeDescrBreveSpese = false;
            }
        }

        /* Gestione campi */

        private void competenza_LostFocus(object sender, EventArgs e)
        {
            if (Modalita.ToLower() == "nuovo" && cboTipoMovimento.SelectedValue.ToString() == "SI" && _bFornitore)
            {
                // A blank amount is turned into "0" before the conversions below.
                if (competenza.Text.Trim() == "") competenza.Text = "0";
                if (aliquotapercentualecassa.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualecassa.Text) > 0)
                {
                    decimal wAliqPercCassa;
                    decimal wCompetenzaArr;

                    wAliqPercCassa = Convert.ToDecimal(aliquotapercentualecassa.Text);
                    wCompetenzaArr = Math.Round(Convert.ToDecimal(competenza.Text), 2, MidpointRounding.AwayFromZero);

                    percentualecassa.Text = Math.Round(Convert.ToDecimal(wCompetenzaArr / 100 * wAliqPercCassa), 2, MidpointRounding.AwayFromZero).ToString();
                }

                if (aliquotapercentualeiva.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualeiva.Text) > 0)
                {
                    if (Convert.ToDecimal(competenza.Text) > 0)
                    {
                        decimal wAliqPercIva;
                        decimal wImponibileArr;

                        wAliqPercIva = Convert.ToDecimal(aliquotapercentualeiva.Text);
                        wImponibileArr = Math.Round(Convert.ToDecimal(competenza.Text) + Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero);

                        iva.Text = Math.Round(Convert.ToDecimal(wImponibileArr / 100 * wAliqPercIva), 2, MidpointRounding.AwayFromZero).ToString();
                    }
                    else
                    {
                        // With a zero or negative imponibile the IVA is written as zero using a
                        // comma decimal separator.
                        iva.Text = "0,00";
                    }
                }
            }

            totale.Text = SommaImportiDettaglio().ToString();
        }

        /// <summary>
        /// A positive cassa rate computes the cassa amount and locks its box; a blank or zero rate
        /// unlocks the box for manual entry. The IVA is then recomputed on the new base and the
        /// total refreshed, all only in 'nuovo' for SI.
        /// </summary>
        private void aliquotapercentualecassa_LostFocus(object sender, EventArgs e)
        {
            if (Modalita.ToLower() == "nuovo" && cboTipoMovimento.SelectedValue.ToString() == "SI")
            {
                if (aliquotapercentualecassa.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualecassa.Text) > 0)
                {
                    decimal wAliqPercCassa;
                    decimal wCompetenzaArr;

                    wAliqPercCassa = Convert.ToDecimal(aliquotapercentualecassa.Text);
                    wCompetenzaArr = Math.Round(Convert.ToDecimal(competenza.Text), 2, MidpointRounding.AwayFromZero);

                    percentualecassa.Text = Math.Round(Convert.ToDecimal(wCompetenzaArr / 100 * wAliqPercCassa), 2, MidpointRounding.AwayFromZero).ToString();

                    percentualecassa.Enabled = false;
                    percentualecassa.BackColor = _ColorOff;
                }
                else
                {
                    percentualecassa.Enabled = true;
                    percentualecassa.BackColor = _ColorOn;
                }

                if (aliquotapercentualeiva.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualeiva.Text) > 0)
                {
                    decimal wAliqPercIva;
                    decimal wImponibileArr;

                    wAliqPercIva = Convert.ToDecimal(aliquotapercentualeiva.Text);
                    wImponibileArr = Math.Round(Convert.ToDecimal(competenza.Text) + Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero);

                    iva.Text = Math.Round(Convert.ToDecimal(wImponibileArr / 100 * wAliqPercIva), 2, MidpointRounding.AwayFromZero).ToString();
                }

                totale.Text = SommaImportiDettaglio().ToString();
            }
        }

        /// <summary>
        /// A changed cassa amount changes the IVA base, so the IVA is recomputed when a positive
        /// IVA rate and a positive imponibile are present; the total is refreshed in every mode.
        /// </summary>
        private void percentualecassa_LostFocus(object sender, EventArgs e)
        {
            if (Modalita.ToLower() == "nuovo" && cboTipoMovimento.SelectedValue.ToString() == "SI")
            {
                if (aliquotapercentualeiva.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualeiva.Text) > 0)
                {
                    if (Convert.ToDecimal(competenza.Text) > 0)
                    {
                        decimal wAliqPercIva;
                        decimal wImponibileArr;

                        wAliqPercIva = Convert.ToDecimal(aliquotapercentualeiva.Text);
                        wImponibileArr = Math.Round(Convert.ToDecimal(competenza.Text) + Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero);

                        iva.Text = Math.Round(Convert.ToDecimal(wImponibileArr / 100 * wAliqPercIva), 2, MidpointRounding.AwayFromZero).ToString();
                    }
                    else
                    {
                        iva.Text = "0,00";
                    }
                }
            }

            totale.Text = SommaImportiDettaglio().ToString();
        }

        /// <summary>
        /// A positive IVA rate with a positive imponibile computes the IVA and locks its box; a
        /// blank or zero rate unlocks it for manual entry. A positive rate with a zero imponibile
        /// leaves the IVA box unchanged.
        /// </summary>
        private void aliquotapercentualeiva_LostFocus(object sender, EventArgs e)
        {
            if (Modalita.ToLower() == "nuovo" && cboTipoMovimento.SelectedValue.ToString() == "SI")
            {
                if (aliquotapercentualeiva.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualeiva.Text) > 0)
                {
                    if (Convert.ToDecimal(competenza.Text) > 0)
                    {
                        decimal wAliqPercIva;
                        decimal wImponibileArr;

                        wAliqPercIva = Convert.ToDecimal(aliquotapercentualeiva.Text);
                        wImponibileArr = Math.Round(Convert.ToDecimal(competenza.Text) + Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero);

                        iva.Text = Math.Round(Convert.ToDecimal(wImponibileArr / 100 * wAliqPercIva), 2, MidpointRounding.AwayFromZero).ToString();
                        iva.Enabled = false;
                        iva.BackColor = _ColorOff;
                    }
                }
                else
                {
                    iva.Enabled = true;
                    iva.BackColor = _ColorOn;
                }

                totale.Text = SommaImportiDettaglio().ToString();
            }
        }

        /// <summary>
        /// IVA and spese change only the row total.
        /// </summary>
        private void iva_LostFocus(object sender, EventArgs e)
        {
            totale.Text = SommaImportiDettaglio().ToString();
        }

        private void spese_LostFocus(object sender, EventArgs e)
        {
            totale.Text = SommaImportiDettaglio().ToString();
        }

        /// <summary>
        /// Row total as the sum of the four amount boxes, each rounded to two decimals with
        /// midpoint away from zero; blank boxes are skipped, and non-numeric text throws
        /// FormatException out to the calling handler.
        /// </summary>
        private decimal SommaImportiDettaglio()
        {
            decimal somma = 0;

            if (competenza.Text.Trim() != "")
            {
                somma = somma + Math.Round(Convert.ToDecimal(competenza.Text), 2, MidpointRounding.AwayFromZero);
            }

            if (percentualecassa.Text.Trim() != "")
            {
                somma = somma + Math.Round(Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero);
            }

            if (iva.Text.Trim() != "")
            {
                somma = somma + Math.Round(Convert.ToDecimal(iva.Text), 2, MidpointRounding.AwayFromZero);
            }

            if (spese.Text.Trim() != "")
            {
                somma = somma + Math.Round(Convert.ToDecimal(spese.Text), 2, MidpointRounding.AwayFromZero);
            }

            return somma;
        }

        /// <summary>
        /// Rebuilds the movement summary by summing the four amount columns over every grid row,
        /// with the total being the sum of the four. AllowUserToAddRows is false, so no empty
        /// placeholder row enters the loop; a DBNull amount cell makes Convert.ToDecimal throw
        /// InvalidCastException.
        /// </summary>
        private void AggiornaRiepilogoMovimento()
        {
            decimal somCompetenza = 0;
            decimal somPercentuale = 0;
            decimal somIva = 0;
            decimal somSpese = 0;

            competenzamovimento.Text = "0";
            percentualemovimento.Text = "0";
            ivamovimento.Text = "0";
            spesemovimento.Text = "0";

            foreach (DataGridViewRow dgvRw in DgvDett.Rows)
            {
                somCompetenza += Convert.ToDecimal(dgvRw.Cells["Competenza"].Value);
                somPercentuale += Convert.ToDecimal(dgvRw.Cells["PercentualeCassa"].Value);
                somIva += Convert.ToDecimal(dgvRw.Cells["Iva"].Value);
                somSpese += Convert.ToDecimal(dgvRw.Cells["Spese"].Value);
            }

            competenzamovimento.Text = somCompetenza.ToString();
            percentualemovimento.Text = somPercentuale.ToString();
            ivamovimento.Text = somIva.ToString();
            spesemovimento.Text = somSpese.ToString();
            totalemovimento.Text = (somCompetenza + somPercentuale + somIva + somSpese).ToString();

            DgvDett.Refresh();
        }

        /// <summary>
        /// KeyPreview is set in the designer, so these keys reach the form before the focused
        /// control: F2 adds a row, F3 edits the selected row, F4 runs the main Salva and F5 saves
        /// the detail, each only while its target is enabled.
        /// </summary>
        private void FrmAnnullamentoAccImpResidui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2 && newtoolStripDett.Enabled)
            {
                this.newtoolStripDett.PerformClick();
            }

            if (e.KeyCode == Keys.F3 && DgvDett.Enabled)
            {
                this.DgvDett_DoubleClick(sender, e);
            }

            // The cast requires the form to be an MDI child of an mdiForm; another parent throws
            // InvalidCastException, and no parent throws NullReferenceException.
            if (e.KeyCode == Keys.F4 && ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled)
            {
                Salva();
            }

            if (e.KeyCode == Keys.F5 && savetoolStripDett.Enabled)
            {
                this.savetoolStripDett.PerformClick();
            }

        }

        // GESTIONE HELP

        public override void HelpTopic()
        {
            // Opens the application help file at a fixed topic id.
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, (1004).ToString());
        }

        /// <summary>
        /// Disables every item of the main MDI toolbar, then re-enables close, print and help, and
        /// save and delete according to the user's roles as checked by LevelSecurityUser. Modifica
        /// may later disable save again when a blocking check fails.
        /// </summary>
        public override void setToolBarButtons()
        {
            foreach (ToolStripItem toolItem in ((mdiForm)this.MdiParent).ToolStripPrincipale.Items)
            {
                toolItem.Enabled = false;
            }
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = new LevelSecurityUser("storno acceertamenti/impegni ordinari", Program.userRoles, false).UserEnable;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = new LevelSecurityUser("storno accertamenti/impegni ordinari", Program.userRoles, false).UserEnable;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
        }
    }
}
