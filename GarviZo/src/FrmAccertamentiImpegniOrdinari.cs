/*
 * Edits ordinary accertamenti ("A") and impegni ("I"): a header with supplier and delibera, plus a
 * grid of detail rows that split amounts over budget chapters. Nuovo (called from Load) or
 * Modifica (given a grid row) runs ImpostaCampi, fills the combos and loads the detail grid. New
 * or a double-click fills the row fields. The LostFocus handlers recompute them, and the row save
 * writes them into the bound DataTable. Salva validates the header, writes through ModifyTable,
 * refreshes the opener grid and opens the print form. The fields item, itemDett, gridRowDett and
 * cboTipoMovValuePrec carry state between these steps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

using DataEntityThier;

namespace GarviZo
{
    public partial class FrmAccertamentiImpegniOrdinari : childForm
    {
        /// <summary>
        /// Id of the header record. It is 0 for a new movement. Modifica sets it from the
        /// "IdMovimento" cell, and Insert sets it from DataInterface.DictInt after the write.
        /// CaricaDettaglio and the print form both receive it.
        /// </summary>
        private int mIdAccImp;
        /// <summary>
        /// Supplier or correspondent id. ImpostaCampi resets it to 0. Modifica reads it from the
        /// loaded record. In "nuovo" mode ControlloDati copies it from the validator's result, so
        /// it is current only after a successful check.
        /// </summary>
        private int mIdFornCorrisp;
        /// <summary>
        /// Chapter list produced by the header validator in "nuovo" mode and passed back in item
        /// under "mListaCap". It stays null until the first successful ControlloDati.
        /// </summary>
        private List<ImportiPerCapitolo> _listaCapitoli;

        /// <summary>
        /// One instance serves every read and write. Insert reads DictInt from this same instance
        /// right after ModifyTable, so both calls must go through it.
        /// </summary>
        DataInterface _dataInterface = new DataInterface();
        UtilitiesSupport utilitiesSupport = new UtilitiesSupport();

        /// <summary>
        /// ImpostaCampi reloads this for the login year and entity. The four chapter LostFocus
        /// handlers then search its ListCapitoli in memory to show descriptions.
        /// </summary>
        private BilancioConsuntivo recPconti = new BilancioConsuntivo();  //Plan of financial accounts registration

        /// <summary>
        /// Header row loaded by Modifica. Aggiorna passes it to generaXmlUpdate, so an update needs
        /// a prior successful Modifica.
        /// </summary>
        DataRow dr;

        /// <summary>
        /// Header values for the validator and the XML builders. impostaHashTableCampi clears and
        /// refills it on every call. After Insert or Aggiorna, Salva still reads "Modalità" and
        /// "IdTipoMovimento" from it to open the print form.
        /// </summary>
        Hashtable item = new Hashtable();
        /// <summary>
        /// Values of the single detail row being saved. impostaHashTableCampiDett rebuilds it and
        /// ControlloDatiDett sends it to controlloDatiTab.
        /// </summary>
        Hashtable itemDett = new Hashtable();

        /// <summary>
        /// Emission date as loaded by Modifica, empty for a new movement. It is sent as
        /// "DataEmissCaricata" next to the current date so both reach the validator.
        /// </summary>
        private string dataEmissCaricata = "";

        /// <summary>
        /// 0 means the detail fields hold a new row. Any other value is the 1-based index of the
        /// grid row being edited, so writes go to Rows[gridRowDett - 1]. Example: double-clicking
        /// the third row sets 3 and the save writes Rows[2].
        /// </summary>
        private int gridRowDett = 0;

        /// <summary>
        /// Chapter ids for the four amount kinds of the current row. FindIdCapitolo sets them
        /// during the row save, and each stays 0 when its chapter code is blank.
        /// AzzeraVariabiliIdCapitolo resets all four.
        /// </summary>
        private int _IdPianoContiFinCompetenzaMov = 0;
        private int _IdPianoContiFinPercentualeCassa = 0;
        private int _IdPianoContiFinIva = 0;
        private int _IdPianoContiFinSpese = 0;

        /// <summary>
        /// Movement type whose layout is on screen. The shift blocks in
        /// ImpostaCampiAfterSelectionCboTipoMovimento compare against it, so every shift moves
        /// controls only once per change of type.
        /// </summary>
        private string cboTipoMovValuePrec;

        /// <summary>
        /// True once a supplier has been resolved. It gates the cassa and spese fields in
        /// AbilitaCampiDett, the rate lookups in CaricaPercentuali and the automatic amounts in
        /// competenza_LostFocus.
        /// </summary>
        private bool _bFornitore = false;
        /// <summary>
        /// True for a VAT-liable supplier. When _bFornitore is also true, it enables the IVA fields
        /// and the IVA rate lookup.
        /// </summary>
        private bool _bFornSeSoggIVA = false;

        /// <summary>
        /// Percentage id returned by the supplier search. When it is not empty, CaricaPercentuali
        /// reads the cassa rate from TabellaAliquotePercentuale.
        /// </summary>
        private string _IdPercentuale = "";

        /// <summary>
        /// One flag per chapter description box. Each records whether its box height is tripled, so
        /// the next double-click divides it back by 3.
        /// </summary>
        private bool _elargeDescrBreveComp = false;
        private bool _elargeDescrBrevePerc = false;
        private bool _elargeDescrBreveIva = false;
        private bool _elargeDescrBreveSpese = false;

        /// <summary>
        /// Background for editable fields. _ColorOff marks locked or computed fields, and the
        /// enable and disable paths switch between the two.
        /// </summary>
        private Color _ColorOn = Color.White;
        private Color _ColorOff = Color.Gainsboro;

        public FrmAccertamentiImpegniOrdinari()
        {
            InitializeComponent();

            // The form background comes from the Program colour settings, and the first tab page
            // copies it so the tab matches the form.
            this.BackColor = Color.FromArgb(
                                Program.rgbColorRR,
                                Program.rgbColorRG,
                                Program.rgbColorRB
                                );

            tabControl1.TabPages[0].BackColor = this.BackColor;

            // The LostFocus events are wired in code. The four chapter boxes show their
            // descriptions when the user leaves them.
            competenzacapitoli.LostFocus += new EventHandler(competenzacapitoli_LostFocus);
            percentualecapitoli.LostFocus += new EventHandler(percentualecapitoli_LostFocus);
            ivacapitoli.LostFocus += new EventHandler(ivacapitoli_LostFocus);
            spesecapitoli.LostFocus += new EventHandler(spesecapitoli_LostFocus);

            // Leaving any amount box recomputes the row total, and leaving the taxable amount also
            // recomputes cassa and IVA.
            competenza.LostFocus += new EventHandler(competenza_LostFocus);
            percentualecassa.LostFocus += new EventHandler(percentualecassa_LostFocus);
            iva.LostFocus += new EventHandler(iva_LostFocus);
            spese.LostFocus += new EventHandler(spese_LostFocus);

            // Leaving a rate box recomputes the dependent amount and locks or unlocks that amount
            // for manual entry.
            aliquotapercentualecassa.LostFocus += new EventHandler(aliquotapercentualecassa_LostFocus);
            aliquotapercentualeiva.LostFocus += new EventHandler(aliquotapercentualeiva_LostFocus);

            toolTip1.SetToolTip(this.btnLoadFornitori, "Ricerca fornitore");
        }

        private void FrmAccertamentiImpegniOrdinari_Load(object sender, EventArgs e)
        {
            // Only "nuovo" is handled here. Any other mode loads nothing on Load, because Modifica
            // is called with the record to edit.
            if (Modalita != "")
            {
                switch (Modalita.ToLower())
                {
                    case "nuovo":
                        Nuovo();
                        break;
                }
            }
        }

        //------------------------------------------------------------------

        private void ImpostaCampi()
        {
            //Carico il piano dei conti
            recPconti = new BilancioConsuntivo
            {
                Esercizio = Program.annoAccesso,
                IdEnte = Program.idEnteAccessoLogIn
            };
            // Loaded once per setup so the chapter lookups can run against ListCapitoli without a
            // database call each time a box loses focus.
            recPconti.GetPianoContiByPartialCodiceorDescription("%", true);

            // The row-save button stays off until New or a double-click opens a row for editing.
            savetoolStripDett.Enabled = false;

            // Amounts start at "0" so the total and rate calculations parse a number and not an
            // empty string.
            competenza.Text = "0";
            percentualecassa.Text = "0";
            iva.Text = "0";
            spese.Text = "0";

            // Detail fields stay locked until a row is opened for editing.
            DisabilitaCampiDett();

            // Reset here so a new movement starts without a supplier. Modifica sets it again from
            // the loaded record.
            mIdFornCorrisp = 0;

            // "nuovo" hides the number, takes the year and date from the login values and makes
            // the date read-only.
            if (Modalita.ToLower() == "nuovo")
            {
                this.Text = this.Text + " - Inserimento";

                mIdAccImp = 0;

                lblNumero.Visible = false;
                numero.Visible = false;

                esercizio.Text = Program.annoAccesso.ToString();
                dataemissione.Text = Program.dataSistemaAccesso.ToShortDateString();

                dataemissione.ReadOnly = true;
            }
            else
            {
                // Any other mode is treated as a change of an existing record. Type and supplier
                // are locked, and rows can no longer be added or deleted, only edited.
                this.Text = this.Text + " - Variazione";

                cboTipoMovimento.Enabled = false;

                codicericercafornitore.ReadOnly = true;
                btnLoadFornitori.Enabled = false;

                newtoolStripDett.Enabled = false;
                deletetoolStripDett.Enabled = false;
            }
        }

        public void Nuovo()
        {
            try
            {
                // ImpostaCampi runs first so the title, the locked fields and the chart of
                // accounts are ready before the combos and grid load.
                ImpostaCampi();

                // CaricaCboTipoMovimento selects index 0 ("A"). The assignment that follows
                // switches it to "I" without raising SelectionChangeCommitted.
                CaricaCboTipoMovimento();
                // "I" is the default and matches the layout in InitializeComponent.
                // cboTipoMovValuePrec must agree with the layout currently shown, or the next
                // switch shifts controls wrongly.
                cboTipoMovimento.SelectedValue = "I";
                this.cboTipoMovValuePrec = "I";

                // The delibera combo is filtered by the globally selected year and entity.
                CaricaCboTipoDelibera();

                // Queries the detail with id 0. ImpostaGrid then needs the returned table to carry
                // every column it names.
                CaricaDettaglio();
            }
            catch (Exception ex)
            {
                // Any failure, including the exceptions rethrown by the combo loaders, ends here
                // with a message, and the form stays open.
                string Msg = "Errore sql nel caricamento dati accertamenti impegni ordinari" + "\r\n";
                MessageBox.Show(Msg + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public override bool Modifica(DataGridViewRow recordDaModificare)
        {
            try
            {
                ImpostaCampi();

                // The id comes from the "IdMovimento" cell of the row passed by the caller,
                // converted through its text.
                mIdAccImp = System.Convert.ToInt32(recordDaModificare.Cells["IdMovimento"].Value.ToString());

                // Rows[0] throws when no record matches. The catch below turns that into a message
                // and a false result.
                dr = _dataInterface.returnData("Esercizio, TipoMovimento, Numero, IdEnte, DataEmissione, DataRiaccReimp, IdFornCorrisp, SeChiuso",
                                               "AccertamentiImpegni",
                                               "IdAccImp = @IdAccImp", "",
                                               new Dictionary<string, object> { { "@IdAccImp", mIdAccImp } }).Rows[0];

                esercizio.Text = dr["Esercizio"].ToString();
                numero.Text = dr["Numero"].ToString();

                // The type combo is reloaded before the stored type is selected, because reloading
                // resets the selection to index 0.
                CaricaCboTipoMovimento();

                cboTipoMovimento.SelectedValue = dr["TipoMovimento"].ToString().Trim();
                // In the "I" case this matches the layout from InitializeComponent, so no shift is
                // needed.
                cboTipoMovValuePrec = dr["TipoMovimento"].ToString().Trim();
                if (dr["TipoMovimento"].ToString().Trim().ToUpper() == "A")
                {
                    // InitializeComponent lays the controls out for "I". Forcing the previous
                    // value to "I" makes ImpostaCampiAfterSelectionCboTipoMovimento apply the
                    // one-time "A" shift and hide the cassa, IVA and expense fields for a loaded
                    // provisional assessment.
                    cboTipoMovValuePrec = "I";
                    ImpostaCampiAfterSelectionCboTipoMovimento();
                }

                // The date is kept twice: once in the box, and once in dataEmissCaricata as
                // loaded, so a later save can send both.
                dataemissione.Text = dr["DataEmissione"].ToString();
                dataEmissCaricata = dr["DataEmissione"].ToString();

                CaricaCboTipoDelibera();

                // In "modifica" mode CaricaDettaglio also fills the delibera fields from the first
                // detail row and recomputes the summary.
                CaricaDettaglio();

                // A null IdFornCorrisp reads as an empty string. The supplier flags then keep
                // their current values and no supplier is shown.
                if (dr["IdFornCorrisp"].ToString() != "")
                {
                    mIdFornCorrisp = System.Convert.ToInt32(dr["IdFornCorrisp"]);

                    // Each name field is taken from AnagraficaPersona when IdAnagraficaPersona is
                    // set, and otherwise from ViewAnagraficaPersonaTiIscritti.
                    string itemAna = "FornitoriCorrispondenti.SeSoggettoIVA, Case When IdAnagraficaTiIscritti Is Null Then 'NO' Else 'SI' End As IscrittoCollegio, CodiceRicerca, Case When IdAnagraficaPersona Is Null Then ViewAnagraficaPersonaTiIscritti.Cognome Else AnagraficaPersona.Cognome End As Cognome, Case When IdAnagraficaPersona Is Null Then ViewAnagraficaPersonaTiIscritti.Nome Else AnagraficaPersona.Nome End As Nome, Case When IdAnagraficaPersona Is Null Then ViewAnagraficaPersonaTiIscritti.DenominazioneAna Else AnagraficaPersona.DenominazioneAna End As Denominazione";
                    string tabAna = "FornitoriCorrispondenti Left Join AnagraficaPersona On FornitoriCorrispondenti.IdAnagraficaPersona = AnagraficaPersona.IdAnagrafica Left Join ViewAnagraficaPersonaTiIscritti On FornitoriCorrispondenti.IdAnagraficaTiIscritti = ViewAnagraficaPersonaTiIscritti.IdAnagrafica";
                    DataTable dtFornitore = _dataInterface.returnData(itemAna, tabAna, "IdFornCorrisp = @IdFornCorrisp", "", new Dictionary<string, object> { { "@IdFornCorrisp", mIdFornCorrisp } });
                    DataRow rec = dtFornitore.Rows[0];

                    codicericercafornitore.Text = rec["CodiceRicerca"].ToString();
                    // Shows the company name when there is one, otherwise "Cognome Nome".
                    if (rec["Denominazione"].ToString().Trim() != "")
                        descfornitore.Text = rec["Denominazione"].ToString().Trim();
                    else descfornitore.Text = rec["Cognome"].ToString().Trim() + " " + rec["Nome"].ToString().Trim();

                    _bFornitore = true;
                    // Restores the VAT flag so AbilitaCampiDett and CaricaPercentuali treat the
                    // loaded supplier the same way as one picked in the search.
                    _bFornSeSoggIVA = Convert.ToBoolean(rec["SeSoggettoIVA"]);
                }
            }
            catch (Exception ex)
            {
                // A false result tells the caller the record could not be loaded.
                string Msg = "Errore sql nel caricamento dati accertamenti impegni ordinari" + "\r\n";
                MessageBox.Show(Msg + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        private void CaricaCboTipoMovimento()
        {
            try
            {
                // DataSource is cleared first because WinForms does not allow Items to be changed
                // while a DataSource is set.
                cboTipoMovimento.DataSource = null;
                cboTipoMovimento.Items.Clear();

                List<MyCollection> ListaTipoMovimento = new List<MyCollection>();

                // Exactly two types exist: "A" and "I". Every branch in the form tests one of
                // these two keys.
                ListaTipoMovimento.Add(new MyCollection("A", "Accertamento"));
                ListaTipoMovimento.Add(new MyCollection("I", "Impegno"));

                cboTipoMovimento.DataSource = ListaTipoMovimento;
                cboTipoMovimento.ValueMember = "getkey";
                cboTipoMovimento.DisplayMember = "getValue";
                cboTipoMovimento.Refresh();

                // Index 0 selects "A". Callers overwrite it at once. A programmatic selection does
                // not raise SelectionChangeCommitted, so no layout shift runs here.
                cboTipoMovimento.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // The error is wrapped with a prefix and rethrown, so the caller's catch shows a
                // single message.
                string Msg = "Elenco tipo movimento" + "\r\n";
                throw new Exception(Msg + ex.Message);
            }
        }

        private void cboTipoMovimento_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectionChangeCommitted fires only on a user change, so programmatic selections in
            // Nuovo and Modifica skip this layout code unless Modifica calls it directly.
            ImpostaCampiAfterSelectionCboTipoMovimento();
        }

        private void ImpostaCampiAfterSelectionCboTipoMovimento()
        {
            //Imposto i campi Capitolo
            competenzacapitoli.Text = "";
            // The first chapter and its amount are cleared on every type change, because chapters
            // belong to "E" for "A" and to "U" for "I".
            DescCompetenzaCapitoli.Text = "";
            DescCompetenzaCapitoli.Visible = false;
            competenza.Text = "";

            //Accertamento
            if (cboTipoMovimento.SelectedValue.ToString() == "A")
            {
                // For "A" the cassa, IVA, spese and row-total fields are hidden and emptied, which
                // leaves a single amount with its chapter.
                lblFornitore.Text = "Corrispondente";

                lblCapitoli.Text = "Capitolo";
                lblImporti.Text = "Importo";
                lblCompetenza.Text = "";
                lblCompetenzaMovim.Text = "Importo";

                //aliquota percentuale cassa
                lblAliqPercCassa.Visible = false;
                aliquotapercentualecassa.Visible = false;
                aliquotapercentualecassa.Text = "";

                lblPercentuale.Visible = false;
                percentualecapitoli.Visible = false;
                percentualecapitoli.Text = "";
                percentualecassa.Visible = false;
                percentualecassa.Text = "";

                //aliquota percentuale iva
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

                // The row total is hidden for "A", where the single amount is the whole row.
                lblTotaleRiga.Visible = false;
                totale.Visible = false;
                totale.Text = "";
                

                //se prima era impegno
                if (this.cboTipoMovValuePrec != "A")
                {
                    // The shift is guarded by cboTipoMovValuePrec, so it is applied once per
                    // change of type. Moving right by 300 px for the row fields and 215 px for the
                    // summary fields, then back by the same amounts for "I", keeps the positions
                    // reversible.
                    lblCompetenza.Left += 300;
                    lblCapitoli.Left += 300;
                    competenzacapitoli.Left += 300;
                    DescCompetenzaCapitoli.Left += 300;
                    lblImporti.Left += 300;
                    competenza.Left += 300;

                    lblRiepilogoMovim.Left += 215;
                    lblCompetenzaMovim.Left += 215;
                    competenzamovimento.Left += 215;

                    this.cboTipoMovValuePrec = "A";
                }

                // The summary keeps only the amount, so the cassa, IVA, spese and total summary
                // boxes are hidden and cleared.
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
            }
            //Impegno
            else if (cboTipoMovimento.SelectedValue.ToString() == "I")
            {
                // For "I" every field comes back. Texts cleared in the "A" branch stay empty until
                // they are refilled.
                lblFornitore.Text = "Fornitore";

                lblCapitoli.Text = "Capitoli";
                lblImporti.Text = "Importi";
                lblCompetenza.Text = "Imponibile";
                lblCompetenzaMovim.Text = "Imponibile";

                //aliquota percentuale cassa
                lblAliqPercCassa.Visible = true;
                aliquotapercentualecassa.Visible = true;

                lblPercentuale.Visible = true;
                percentualecapitoli.Visible = true;
                percentualecassa.Visible = true;

                //aliquota percentuale iva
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

                //se prima era accertamento
                if (this.cboTipoMovValuePrec != "I")
                {
                    // This is the exact inverse of the "A" shift (-300 / -215). If the two
                    // amounts ever differ, repeated type switches make the controls drift.
                    lblCompetenza.Left += -300;
                    lblCapitoli.Left += -300;
                    competenzacapitoli.Left += -300;
                    DescCompetenzaCapitoli.Left += -300;
                    lblImporti.Left += -300;
                    competenza.Left += -300;

                    lblRiepilogoMovim.Left += -215;
                    lblCompetenzaMovim.Left += -215;
                    competenzamovimento.Left += -215;

                    this.cboTipoMovValuePrec = "I";
                }

                // Summary boxes become visible again. Their values are cleared below either way.
                lblPercentMovim.Visible = true;
                percentualemovimento.Visible = true;

                lblIvaMovim.Visible = true;
                ivamovimento.Visible = true;

                lblSpeseMovim.Visible = true;
                spesemovimento.Visible = true;

                lblTotaleMovim.Visible = true;
                totalemovimento.Visible = true;
            }

            // In "nuovo" mode any row being edited is cancelled, which resets the detail buttons
            // and fields.
            if (Modalita.ToLower() == "nuovo")
                annullatoolStripDett.PerformClick();

            // The summary is emptied because it may hold totals computed for the other type.
            competenzamovimento.Text = "";
            percentualemovimento.Text = "";
            ivamovimento.Text = "";
            spesemovimento.Text = "";
            totalemovimento.Text = "";

            // The grid is reloaded with id 0 in "nuovo" mode, so rows already entered under the
            // previous type are dropped and the headers follow the new type.
            if (Modalita.ToLower() == "nuovo")
                CaricaDettaglio();
        }

        private void CaricaCboTipoDelibera()
        {
            try
            {
                cboTipoDelibera.DataSource = null;
                cboTipoDelibera.Items.Clear();

                // Reads the delibere for the selected year and entity, ordered by description.
                DataTable tbMovimenti = _dataInterface.returnData("Id, CodiceDelibera, Descrizione", "TabellaCodificaDelibere",
                        "Esercizio = @Esercizio And IdEnte = @IdEnte", "Descrizione",
                        new Dictionary<string, object> { { "@Esercizio", DataEntityThier.GlobalEnvironment.EsercizioSelezionato },
                                                         { "@IdEnte", utilitiesSupport.valoreParametro(DataEntityThier.GlobalEnvironment.IdEnteSelezionato, "int32ID") } });

                // With no delibere the combo has no data source. Its SelectedValue is then null,
                // and impostaHashTableCampi sends "0" for it.
                if (tbMovimenti.Rows.Count == 0) 
                    return;

                List<MyCollection> ListaOperatori = new List<MyCollection>();

                // A blank first entry with key 0 stands for "no delibera" and is the default
                // selection.
                ListaOperatori.Add(new MyCollection(0, ""));

                foreach (DataRow rec in tbMovimenti.Rows)
                    ListaOperatori.Add(new MyCollection(rec["Id"], rec["Descrizione"].ToString().Trim()));

                cboTipoDelibera.DataSource = ListaOperatori;
                cboTipoDelibera.ValueMember = "getKey";
                cboTipoDelibera.DisplayMember = "getValue";

                cboTipoDelibera.SelectedIndex = 0;  //Vuoto
            }
            catch (Exception ex)
            {
                string Msg = "Elenco tipo delibera" + "\r\n";
                throw new Exception(Msg + ex.Message);
            }
        }
        
        private void btnLoadFornitori_Click(object sender, EventArgs e)
        {
            FrmRicercaFornitore frm = new FrmRicercaFornitore();

            // With a code already typed, a direct search runs without the dialog. A non-empty
            // description means it matched.
            if (codicericercafornitore.Text.Trim() != "")
            {
                frm.CodRicerca = codicericercafornitore.Text.Trim();
                frm.RicercaFornitore(true);

                if (frm.Descrizione != "")
                {
                    descfornitore.Text = frm.Descrizione;

                    _bFornitore = true;
                    _bFornSeSoggIVA = frm.SeSoggettoIVA;

                    _IdPercentuale = frm.IdPercentuale;

                    // The search form is disposed before the early return, so the dialog path
                    // below is skipped.
                    frm.Dispose();

                    return;
                }
            }

            // Reached with no code, or when the direct search found nothing. The dialog opens with
            // an empty code, and an empty CodRicerca afterwards means no choice, so the current
            // values stay.
            frm.CodRicerca = "";
            frm.ShowDialog();
            if (frm.CodRicerca != "")
            {
                // Setting the code first fires TextChanged, whose reset runs in "nuovo" mode
                // before the description and flags are written.
                codicericercafornitore.Text = frm.CodRicerca.Trim();
                descfornitore.Text = frm.Descrizione.Trim();

                _bFornitore = true;
                _bFornSeSoggIVA = frm.SeSoggettoIVA;

                _IdPercentuale = frm.IdPercentuale;
            }

            frm.Dispose();
        }

        private void codicericercafornitore_TextChanged(object sender, EventArgs e)
        {
            // In "nuovo" mode every edit of the code drops the supplier, its flags and percentage,
            // cancels row editing, clears the summary and reloads the grid with id 0, which
            // discards rows already entered.
            if (Modalita.ToLower() == "nuovo")
            {
                descfornitore.Text = "";

                _bFornitore = false;
                _bFornSeSoggIVA = false;

                _IdPercentuale = "";

                annullatoolStripDett.PerformClick();

                competenzamovimento.Text = "";
                percentualemovimento.Text = "";
                ivamovimento.Text = "";
                spesemovimento.Text = "";
                totalemovimento.Text = "";

                CaricaDettaglio();
            }
        }
        //------------------------------------------------------------------

        //---------------------------------------------------------------------
        //-              Funzioni di Utilità                                  -
        //---------------------------------------------------------------------

        private void impostaHashTableCampi(bool bSalvataggio = false)
        {
            // Clearing is required because Hashtable.Add throws on a key that is already present.
            item.Clear();

            item.Add("Tab", "DettaglioAccertamentiImpegni");

            item.Add("mIdAccImp", mIdAccImp.ToString());
            item.Add("mIdFornCorrisp", mIdFornCorrisp.ToString());

            // Null until a ControlloDati in "nuovo" mode has returned the list.
            item.Add("mListaCap", _listaCapitoli);

            item.Add("IdTipoMovimento", cboTipoMovimento.SelectedValue.ToString());

            item.Add("Modalità", Modalita.ToLower());

            // FrmAccertamentiImpegniOrdinari Controls
            item = utilitiesSupport.setHashTableItem(item, Controls, false);

            item.Add("AnnoMovimento", esercizio.Text);
            item.Add("MeseAperto", Program.meseAperto.ToString());

            item.Add("dataemissione", utilitiesSupport.normalizzacampoVuotoGrid(dataemissione.Text.Trim()));
            item.Add("DataEmissCaricata", dataEmissCaricata);

            // Falls back to 0 when the combo has no selection or no data source.
            item.Add("IdCodificaDelibera", (cboTipoDelibera.SelectedValue ?? 0).ToString());
            item.Add("numerodelibera", numerodelibera.Text);
            item.Add("datadelibera", datadelibera.Text);
            item.Add("contratto", contratto.Text.Trim());

            item.Add("codicericercafornitore", codicericercafornitore.Text.Trim().ToString());

            // Passes the grid itself, so the validator and the XML builders read the detail rows
            // from the control.
            item.Add("DGVDettaglio", DgvDett);

            item.Add("TotaleMovimento", totalemovimento.Text);

            // Tells the validator whether this is the pass made just before writing ("1") or a
            // plain check ("0").
            if (bSalvataggio)
                item.Add("bSalvataggio", "1");
            else
                item.Add("bSalvataggio", "0");
        }

        private bool ControlloDati(bool bSalvataggio = false)
        {
            AccertamentiImpegni objAccImp = new AccertamentiImpegni();

            // item must be rebuilt right before the check so it reflects the current field values.
            impostaHashTableCampi(bSalvataggio);

            string Messaggio;
            string CampoControllo;
            bool Esito;

            if (objAccImp.controlloDati(item, out Messaggio, out CampoControllo, out Esito) == true)
            {
                // Only in "nuovo" mode do the supplier id and chapter list come back from the
                // validator. Insert later picks them up through item.
                if (Modalita.ToLower() == "nuovo")
                {
                    mIdFornCorrisp = objAccImp.IdFornCorrisp;

                    _listaCapitoli = objAccImp.ListaCapitoli;
                }

                return true;
            }
            else
            {
                MessageBox.Show(Messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Focus goes to the control on tabPage1 whose Name equals the field named by the
                // validator. Only direct children of the page are compared.
                foreach (Control ctr in tabPage1.Controls)
                {
                    if (ctr.Name == CampoControllo)
                    {
                        // Switches to the first tab when another tab is showing, so the focused
                        // control is visible.
                        if (tabControl1.SelectedTab != tabPage1)
                            tabControl1.SelectedIndex = 0;

                        ctr.Focus();
                    }
                }
            }

            return false;
        }

        public override bool Salva()
        {
            // Set only after the "LocX" call succeeds, so the catch issues "UnlocX" only when the
            // first call went through.
            bool lbBloccaTavola = false;
            XDocument xml = null;

            try
            {
                // The first check runs without the save flag, before the user is asked to confirm.
                if(ControlloDati() == true)
                {
                    if (MessageBox.Show("Conferma salvataggio?", this.Text, MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        switch (Modalita.ToLower())
                        {
                            case "nuovo":
                                if (_dataInterface.ModifyTable(xml, Program.idutente, "LocX", false))
                                {
                                    lbBloccaTavola = true;

                                    // A second check runs with bSalvataggio "1" and refreshes
                                    // mIdFornCorrisp and _listaCapitoli. Because of short-circuit
                                    // evaluation, Insert runs only when that check passes.
                                    if (ControlloDati(true) && Insert())
                                    {
                                        // Only an opener named "frmGrid" is refreshed, with the
                                        // grid choice the form was opened for.
                                        if (this.OpenerForm.Name == "frmGrid")
                                            ((frmGrid)this.OpenerForm).AggiornaGrid(this.GridChoice);

                                        // The form is disposed before the print form opens. The
                                        // values needed for printing are already in item and
                                        // mIdAccImp.
                                        base.Dispose();

                                        FrmDatiStampaMovimenti frm = new FrmDatiStampaMovimenti();

                                        // The print form gets the mode and type from item and the
                                        // id that Insert just set.
                                        frm.ShowForm(item["Modalità"].ToString(),
                                                     item["IdTipoMovimento"].ToString(),
                                                     mIdAccImp, false, false, false);

                                        frm.Dispose();

                                        return true;
                                    }
                                    else throw (new Exception("Salvataggio non eseguito"));
                                }
                                else throw (new Exception("Impossibile riservare l'ambiente per l'elaborazione"));
                            case "modifica":
                                // Aggiorna builds the update XML from item and the loaded row dr.
                                if (Aggiorna())
                                {
                                    base.Dispose();

                                    if (this.OpenerForm.Name == "frmGrid")
                                        ((frmGrid)this.OpenerForm).AggiornaGrid(this.GridChoice);

                                    FrmDatiStampaMovimenti frm = new FrmDatiStampaMovimenti();

                                    frm.ShowForm(item["Modalità"].ToString(),
                                                 item["IdTipoMovimento"].ToString(),
                                                 mIdAccImp, false, false, false);

                                    frm.Dispose();
                                }

                                return true;
                            default:
                                break;
                        }
                    }
                }
                
                // A failed check or a "No" answer ends here with true, and the form stays open.
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, including the two thrown above, leads to "UnlocX" when "LocX"
                // succeeded, then to an error message and a false result.
                if (lbBloccaTavola == true)
                    _dataInterface.ModifyTable(xml, Program.idutente, "UnlocX", false);

                MessageBox.Show(ex.Message, "Aggiornamento dati", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
        }

        private bool Insert()
        {
            try
            {
                AccertamentiImpegni objAccImp = new AccertamentiImpegni();

                // item is rebuilt here with bSalvataggio "0", after the second ControlloDati has
                // refreshed the supplier id and chapter list it picks up.
                impostaHashTableCampi();

                XDocument xml;
                string Messaggio;

                // generaXmlInsert fills xml from item, or returns false with a message that is
                // shown below.
                if (objAccImp.generaXmlInsert(item, out xml, out Messaggio) == true)
                {
                    if (_dataInterface.ModifyTable(xml, Program.idutente, "AccertamentiImpegni", false))
                    {
                        // The new id is looked up through the XML element whose "name" attribute
                        // is "AccertamentiImpegni". A missing element stops the save
                        // with an exception instead of printing with id 0.
                        var indexTableAccImp = (from x in xml.Descendants()
                                 where (string)x.Attribute("name") == "AccertamentiImpegni"
                                 select x).FirstOrDefault();

                        if (indexTableAccImp == null)
                        {
                            throw new Exception("Impossibile determinare l'id dell'accertamento impegno");
                        }

                        // The id is the DictInt value whose key equals the element's name. When
                        // nothing matches, FirstOrDefault yields the default value.
                        mIdAccImp = 
                            (from x in _dataInterface.DictInt
                            where x.Key == indexTableAccImp.Name
                            select x.Value
                             ).FirstOrDefault();

                        return true;
                    }
                }
                else MessageBox.Show(Messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Reached when ModifyTable returns false, which shows no message here, or after
                // the XML-generation message.
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Inserimento dati in archivio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        private bool Aggiorna()
        {
            try
            {
                AccertamentiImpegni objAccImp = new AccertamentiImpegni();

                impostaHashTableCampi();

                XDocument xml;
                string Messaggio;

                // The update XML is built from item and the header row dr loaded by Modifica.
                if (objAccImp.generaXmlUpdate(item, dr, out xml, out Messaggio))
                {
                    if (_dataInterface.ModifyTable(xml, Program.idutente, "AccertamentiImpegni", false))
                    {
                        return true;
                    }
                }
                else MessageBox.Show(Messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // False when the XML could not be built or ModifyTable returned false. Salva then
                // skips the refresh and the print form.
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Aggiornamento dati in archivio", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
        }

        public override bool Elimina()
        {
            // Delete is not implemented: it only shows a message and reports true.
            MessageBox.Show("Funzione non attiva.", "Elimina", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return true;
        }

        //------------------------------------------------------------------
        //                               DETTAGLIO
        //------------------------------------------------------------------

        private void CaricaDettaglio()
        {
            DataTable dt;

            // The detail query is built by GridDetailsQuery from the header id passed as a string.
            // Id 0 is used for a new movement.
            GridDetailsQuery qry = new GridDetailsQuery();

            qry.AccertamentiImpegniOrdinariGridDetail(mIdAccImp.ToString());

            try
            {
                dt = _dataInterface.returnData(qry.itemName, qry.tableName, qry.whereCond, qry.orderBy);

                // Clearing DataSource before binding the new table makes the grid drop its old
                // columns and rows.
                DgvDett.DataSource = null;
                DgvDett.DataSource = dt;

                ImpostaGrid();

                // Clears the row fields and, by default, the summary too. The summary is
                // recomputed below only in "modifica" mode.
                ImpostaCampiDett();

                if (Modalita.ToLower() == "modifica")
                {
                    // The delibera fields are read from the first detail row, so a record with no
                    // rows makes Rows[0] throw, and the error is rethrown.
                    DataRow recDett = dt.Rows[0];

                    // An empty IdCodificaDelibera leaves the blank default entry selected.
                    if (recDett["IdCodificaDelibera"].ToString() != "")
                        cboTipoDelibera.SelectedValue = recDett["IdCodificaDelibera"];
                    numerodelibera.Text = recDett["NumeroDelibera"].ToString();
                    datadelibera.Text = recDett["DataDelibera"].ToString();
                    contratto.Text = recDett["Contratto"].ToString();

                    // The summary is recomputed because ImpostaCampiDett has just cleared it.
                    AggiornaRiepilogoMovimento();
                }
            }
            catch (Exception ex)
            {
                // The error is rethrown with a prefix, and the caller's catch shows it.
                string Msg = "Elenco dettaglio" + "\r\n";
                throw new Exception(Msg + ex.Message);
            }
        }

        private void ImpostaGrid()
        {
            //Impegni
            if (cboTipoMovimento.SelectedValue.ToString() == "I")
            {
                // For "I" the base amount is labelled as taxable, and all cassa, IVA and spese
                // columns stay visible.
                DgvDett.Columns["Competenza"].HeaderText = "Imponibile";
                DgvDett.Columns["CompetenzaCapitoli"].HeaderText = "Capitolo Imponibile";
            }
            else
            {
                // For "A" only the amount and its chapter are shown, and the six cassa, IVA and
                // spese columns are hidden.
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

            // These headers are set for both types, including columns hidden for "A".
            DgvDett.Columns["AliquotaPercentualeCassa"].HeaderText = "% Cassa";
            DgvDett.Columns["PercentualeCassa"].HeaderText = "Importo Percentuale";
            DgvDett.Columns["PercentualeCapitoli"].HeaderText = "Capitolo Percentuale";

            DgvDett.Columns["AliquotaPercentualeIva"].HeaderText = "% Iva";
            DgvDett.Columns["Iva"].HeaderText = "Importo Iva";
            DgvDett.Columns["IvaCapitoli"].HeaderText = "Capitolo Iva";

            DgvDett.Columns["Spese"].HeaderText = "Importo Spese";
            DgvDett.Columns["SpeseCapitoli"].HeaderText = "Capitolo Spese";


            // Ids, delibera data and chapter descriptions stay in the bound table, hidden, because
            // the row save and the double-click read and write them.
            DgvDett.Columns["IdDettAccImp"].Visible = false;

            DgvDett.Columns["IdCodificaDelibera"].Visible = false;
            DgvDett.Columns["TipoDelibera"].Visible = false;
            DgvDett.Columns["DataDelibera"].Visible = false;
            DgvDett.Columns["NumeroDelibera"].Visible = false;
            DgvDett.Columns["Contratto"].Visible = false;

            DgvDett.Columns["IdPianoContiFinCompetenzaMov"].Visible = false;
            DgvDett.Columns["DescCompetenzaCapitoli"].Visible = false;

            DgvDett.Columns["IdPianoContiFinPercentualeCassa"].Visible = false;
            DgvDett.Columns["DescPercentualeCapitoli"].Visible = false;

            DgvDett.Columns["IdPianoContiFinIva"].Visible = false;
            DgvDett.Columns["DescIvaCapitoli"].Visible = false;

            DgvDett.Columns["IdPianoContiFinSpese"].Visible = false;
            DgvDett.Columns["DescSpeseCapitoli"].Visible = false;

            // The two ritenuta columns are hidden, and no code in this form writes them.
            DgvDett.Columns["AliquotaPercentualeRitenutaFiscale"].Visible = false;
            DgvDett.Columns["AliquotaPercentualeRitenutaPrevidenziale"].Visible = false;

            // For "A" the causale column takes two thirds of the grid width, with integer
            // division. Example: 955 * 2 / 3 = 636.
            if (cboTipoMovimento.SelectedValue.ToString() == "A")
                DgvDett.Columns["Causale"].Width = DgvDett.Width * 2 / 3;

            // Fixed widths in pixels. Causale keeps its default width for "I" and takes two thirds
            // of the grid for "A".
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

            //Colonne allineate al centro
            DgvDett.Columns["Causale"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;

            // Header captions are centred on every visible amount, rate and chapter column.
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

            //Righe allineate al centro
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

            //Colori
            DgvDett.ColumnHeadersDefaultCellStyle.Font = new Font("Cambria", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            // Cell text uses a bold version of the default control font, and headers use Cambria
            // bold.
            DgvDett.DefaultCellStyle.Font = new Font(Control.DefaultFont, FontStyle.Bold);

            DgvDett.ColumnHeadersDefaultCellStyle.BackColor = Color.Gainsboro;
            DgvDett.EnableHeadersVisualStyles = false;  //Applico i colori in precedenza impostati all'header

            // The colour scheme: causale dark blue, amounts and total black, chapter codes dark
            // cyan, rates crimson. Headers and cells use the same colour.
            DataGridViewColumn col = DgvDett.Columns["Causale"];
            col.HeaderCell.Style.ForeColor = Color.DarkBlue;
            DgvDett.Columns["Causale"].DefaultCellStyle.ForeColor = Color.DarkBlue;

            col = DgvDett.Columns["Competenza"];
            col.HeaderCell.Style.ForeColor = Color.Black;
            DgvDett.Columns["Competenza"].DefaultCellStyle.ForeColor = Color.Black;

            col = DgvDett.Columns["CompetenzaCapitoli"];
            col.HeaderCell.Style.ForeColor = Color.DarkCyan;
            DgvDett.Columns["CompetenzaCapitoli"].DefaultCellStyle.ForeColor = Color.DarkCyan;

            col = DgvDett.Columns["AliquotaPercentualeCassa"];
            col.HeaderCell.Style.ForeColor = Color.Crimson;
            DgvDett.Columns["AliquotaPercentualeCassa"].DefaultCellStyle.ForeColor = Color.Crimson;

            col = DgvDett.Columns["PercentualeCassa"];
            col.HeaderCell.Style.ForeColor = Color.Black;
            DgvDett.Columns["PercentualeCassa"].DefaultCellStyle.ForeColor = Color.Black;

            col = DgvDett.Columns["PercentualeCapitoli"];
            col.HeaderCell.Style.ForeColor = Color.DarkCyan;
            DgvDett.Columns["PercentualeCapitoli"].DefaultCellStyle.ForeColor = Color.DarkCyan;

            col = DgvDett.Columns["AliquotaPercentualeIva"];
            col.HeaderCell.Style.ForeColor = Color.Crimson;
            DgvDett.Columns["AliquotaPercentualeIva"].DefaultCellStyle.ForeColor = Color.Crimson;

            col = DgvDett.Columns["Iva"];
            col.HeaderCell.Style.ForeColor = Color.Black;
            DgvDett.Columns["Iva"].DefaultCellStyle.ForeColor = Color.Black;

            col = DgvDett.Columns["IvaCapitoli"];
            col.HeaderCell.Style.ForeColor = Color.DarkCyan;
            DgvDett.Columns["IvaCapitoli"].DefaultCellStyle.ForeColor = Color.DarkCyan;

            col = DgvDett.Columns["Spese"];
            col.HeaderCell.Style.ForeColor = Color.Black;
            DgvDett.Columns["Spese"].DefaultCellStyle.ForeColor = Color.Black;

            col = DgvDett.Columns["SpeseCapitoli"];
            col.HeaderCell.Style.ForeColor = Color.DarkCyan;
            DgvDett.Columns["SpeseCapitoli"].DefaultCellStyle.ForeColor = Color.DarkCyan;

            col = DgvDett.Columns["Totale"];
            col.HeaderCell.Style.ForeColor = Color.Black;
            DgvDett.Columns["Totale"].DefaultCellStyle.ForeColor = Color.Black;


            // Redraws the grid so header, width and colour changes appear at once.
            DgvDett.Refresh();
        }

        private void ImpostaCampiDett()
        {
            // Uses the default flag, so the summary boxes are cleared along with the row fields.
            PulisciCampiDett();
            DgvDett.Enabled = true;
            toolStripDett.Enabled = true;
        }

        private void impostaHashTableCampiDett(string tipoIns)
        {
            // Rebuilt on every call so Hashtable.Add never meets a key from the previous row.
            itemDett.Clear();

            itemDett.Add("Tab", "DettaglioAccertamentiImpegni");

            itemDett.Add("AnnoMovimento", esercizio.Text);
            itemDett.Add("MeseAperto", Program.meseAperto.ToString());

            itemDett.Add("IdTipoMovimento", cboTipoMovimento.SelectedValue.ToString());

            itemDett.Add("causale", causale.Text.Trim());

            // An empty box gives 0. Otherwise the text is parsed with the current culture and
            // rounded to 2 decimals away from zero, e.g. 12.345 becomes 12.35. Text that is not a
            // number throws, and the row save's catch shows the error.
            itemDett.Add("competenza", competenza.Text.Trim().Equals(string.Empty) ? 0 : System.Convert.ToDecimal(Math.Round(Convert.ToDecimal(competenza.Text), 2, MidpointRounding.AwayFromZero)));
            // Chapter codes are passed as trimmed text without the mastro letter. FindIdCapitolo
            // resolves them to ids only after validation.
            itemDett.Add("competenzacapitoli", competenzacapitoli.Text.Trim());

            itemDett.Add("aliquotapercentualecassa", aliquotapercentualecassa.Text.Trim().Equals(string.Empty) ? 0 : System.Convert.ToDecimal(Math.Round(Convert.ToDecimal(aliquotapercentualecassa.Text), 2, MidpointRounding.AwayFromZero)));
            itemDett.Add("percentualecassa", percentualecassa.Text.Trim().Equals(string.Empty) ? 0 : System.Convert.ToDecimal(Math.Round(Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero)));
            itemDett.Add("percentualecapitoli", percentualecapitoli.Text.Trim());

            itemDett.Add("aliquotapercentualeiva", aliquotapercentualeiva.Text.Trim().Equals(string.Empty) ? 0 : System.Convert.ToDecimal(Math.Round(Convert.ToDecimal(aliquotapercentualeiva.Text), 2, MidpointRounding.AwayFromZero)));
            itemDett.Add("iva", iva.Text.Trim().Equals(string.Empty) ? 0 : System.Convert.ToDecimal(Math.Round(Convert.ToDecimal(iva.Text), 2, MidpointRounding.AwayFromZero)));
            itemDett.Add("ivacapitoli", ivacapitoli.Text.Trim());

            itemDett.Add("spese", spese.Text.Trim().Equals(string.Empty) ? 0 : System.Convert.ToDecimal(Math.Round(Convert.ToDecimal(spese.Text), 2, MidpointRounding.AwayFromZero)));
            itemDett.Add("spesecapitoli", spesecapitoli.Text.Trim());

            itemDett.Add("totale", totale.Text.Trim().Equals(string.Empty) ? 0 : System.Convert.ToDecimal(Math.Round(Convert.ToDecimal(totale.Text), 2, MidpointRounding.AwayFromZero)));

            // TipoIns is "I" for a new row and "M" for an edited one. The mode of the whole form
            // is sent with it.
            itemDett.Add("ModalitàForm", Modalita.ToLower());
            itemDett.Add("TipoIns", tipoIns);
        }
        
        private void newtoolStripDett_Click(object sender, EventArgs e)
        {
            // 0 marks the fields as a new row, so the save appends to the table instead of
            // overwriting a grid row.
            gridRowDett = 0;

            DgvDett.Enabled = true;
            toolStripDett.Enabled = true;
            newtoolStripDett.Enabled = false;
            savetoolStripDett.Enabled = true;
            deletetoolStripDett.Enabled = false;
            lblDettAzione.Visible = true;
            lblDettAzione.Text = "Nuovo";
            lblDettAzione.ForeColor = Color.Red;
            lblDettAzione.Enabled = true;


            // With false, no description box is shown, since the chapter fields were cleared when
            // the last row closed.
            AbilitaCampiDett(false);

            // Called after AbilitaCampiDett because it may lock percentualecassa and iva again.
            // Called before, it would be undone by the enabling.
            CaricaPercentuali();

            causale.Focus();
        }

        private void CaricaPercentuali()
        {
            // Rates are loaded only for a known supplier. Otherwise the rate fields stay blank.
            if (_bFornitore == false)
                return;

            string itemWhere = "";

            // With a supplier percentage id, its cassa rate is read. The computed cassa amount is
            // locked only when exactly one row comes back.
            if (_IdPercentuale != "")
            {
                itemWhere = "IdPercentuale = @IdPercentuale";

                DataTable tb = _dataInterface.returnData("Aliquota", "TabellaAliquotePercentuale", itemWhere, "",
                                               new Dictionary<string, object> { { "@IdPercentuale", utilitiesSupport.valoreParametro(_IdPercentuale, "int32ID") } });

                if (tb.Rows.Count == 1)
                {
                    aliquotapercentualecassa.Text = tb.Rows[0]["Aliquota"].ToString();

                    percentualecassa.Enabled = false;
                    percentualecassa.BackColor = _ColorOff;
                }
            }

            // For a VAT-liable supplier, the IVA rate valid on the login system date is the one
            // whose DataDecorrenza..DataTermine range contains that date.
            if (_bFornSeSoggIVA == true)
            {
                //Recupero la percentuale IVA 
                //Vale la data di sistema per recuperare l'iva interessata
                object dataIn = utilitiesSupport.valoreParametro(Program.dataSistemaAccesso.ToShortDateString(), "datenull");
                itemWhere = "@DataIn Between DataDecorrenza And DataTermine";

                DataTable tb = _dataInterface.returnData("Aliquota", "TabellaAliquoteIVA", itemWhere, "", new Dictionary<string, object> { { "@DataIn", dataIn } });

                // With zero or several matching rates, the rate stays blank and the IVA amount
                // stays editable.
                if (tb.Rows.Count == 1)
                {
                    aliquotapercentualeiva.Text = tb.Rows[0]["Aliquota"].ToString();

                    iva.Enabled = false;
                    iva.BackColor = _ColorOff;
                }
            }
        }

        private void AzzeraVariabiliIdCapitolo()
        {
            // Called before the chapters are resolved and whenever the fields are cleared, so ids
            // from an earlier row cannot be saved with the next one.
            _IdPianoContiFinCompetenzaMov = 0;
            _IdPianoContiFinPercentualeCassa = 0;
            _IdPianoContiFinIva = 0;
            _IdPianoContiFinSpese = 0;
        }

        private int FindIdCapitolo(string tipo, string capitolo)
        {
            AccertamentiImpegni objAccImp = new AccertamentiImpegni();

            EntityCapitolo rec = null;
            try
            {
                // Checks the chapter for the login year, the open month and the entity. The mastro
                // is "E" for an accertamento and "U" for an impegno.
                rec = objAccImp.ValidazioneCapitolo(
                    Program.annoAccesso,
                    Program.meseAperto,
                    Program.idEnteAccessoLogIn,
                    (cboTipoMovimento.SelectedValue.ToString() == "A" ? "E" : "U"),
                    capitolo
                    );
            }
            catch (Exception ex)
            {
                // The validator's not-found message, compared trimmed and lowercased, is reworded
                // to name the field, e.g. "Capitolo iva non trovato". Other errors are rethrown
                // with their message.
                if (ex.Message.Trim().ToLower() == "capitolo non trovato")
                    throw new Exception("Capitolo " + tipo + " non trovato");
                throw new Exception(ex.Message);
            }

            // Returns the plan-of-accounts id of the validated chapter, which is stored in the
            // row's IdPianoContiFin column.
            return rec.IdPianoContiFin;
        }

        private void savetoolStripDett_Click(object sender, EventArgs e)
        {
            try
            {
                // "M" for an edited row, "I" when gridRowDett is 0.
                string TipoIns = "M";
                if (gridRowDett == 0)
                    TipoIns = "I";

                if (ControlloDatiDett(TipoIns))
                {
                    if (MessageBox.Show("Conferma il salvataggio della scheda?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // Ids are zeroed first so a blank chapter saves 0. If any lookup throws,
                        // the catch shows the error and nothing is written to the grid.
                        AzzeraVariabiliIdCapitolo();
                        if (competenzacapitoli.Text.Trim() != "")
                        {
                            // The field label in the not-found message follows the type:
                            // "imponibile" for "I", "importo" for "A".
                            string desc = ((cboTipoMovimento.SelectedValue.ToString() == "I") ? "imponibile" : "importo");
                            _IdPianoContiFinCompetenzaMov = FindIdCapitolo(desc, competenzacapitoli.Text);
                        }

                        if (percentualecapitoli.Text.Trim() != "")
                            _IdPianoContiFinPercentualeCassa = FindIdCapitolo("Percentuale", percentualecapitoli.Text);

                        if (ivacapitoli.Text.Trim() != "")
                            _IdPianoContiFinIva = FindIdCapitolo("iva", ivacapitoli.Text);

                        if (spesecapitoli.Text.Trim() != "")
                            _IdPianoContiFinSpese = FindIdCapitolo("spese", spesecapitoli.Text);

                        if (gridRowDett == 0)   //Nuovo
                        {
                            //Load DataGridView
                            DataTable dt = (DataTable)DgvDett.DataSource;
                            // The new row is created from the bound DataTable so it carries the
                            // same columns, and adding it to the table makes it appear in the
                            // grid.
                            DataRow row = dt.NewRow();

                            // 0 marks a row with no stored id yet.
                            row["IdDettAccImp"] = 0;

                            // The delibera columns are left blank on every row. The header
                            // delibera values travel to the save through item.
                            row["IdCodificaDelibera"] = 0;
                            row["TipoDelibera"] = "";
                            row["DataDelibera"] = utilitiesSupport.normalizzacampoVuotoGrid("");
                            row["NumeroDelibera"] = 0;
                            row["Contratto"] = "";

                            row["Causale"] = causale.Text;

                            row["Competenza"] = competenza.Text.Trim().Equals(string.Empty) ? 0 : System.Convert.ToDecimal(Math.Round(Convert.ToDecimal(competenza.Text), 2, MidpointRounding.AwayFromZero));
                            row["IdPianoContiFinCompetenzaMov"] = _IdPianoContiFinCompetenzaMov;
                            row["CompetenzaCapitoli"] = competenzacapitoli.Text.Trim();
                            row["DescCompetenzaCapitoli"] = DescCompetenzaCapitoli.Text;

                            row["PercentualeCassa"] = percentualecassa.Text.Trim().Equals(string.Empty) ? 0 : System.Convert.ToDecimal(Math.Round(Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero));
                            // The cassa rate is kept only when the cassa amount is non-zero. E.g.
                            // rate 4 with cassa 0 stores 0.
                            if (System.Convert.ToDecimal(row["PercentualeCassa"]) != 0)
                                row["AliquotaPercentualeCassa"] = aliquotapercentualecassa.Text.Trim().Equals(string.Empty) ? 0 : System.Convert.ToDecimal(Math.Round(Convert.ToDecimal(aliquotapercentualecassa.Text), 2, MidpointRounding.AwayFromZero));
                            else
                                row["AliquotaPercentualeCassa"] = 0;

                            row["IdPianoContiFinPercentualeCassa"] = _IdPianoContiFinPercentualeCassa;
                            row["PercentualeCapitoli"] = percentualecapitoli.Text.Trim();
                            row["DescPercentualeCapitoli"] = DescPercentualeCapitoli.Text;

                            row["Iva"] = iva.Text.Trim().Equals(string.Empty) ? 0 : System.Convert.ToDecimal(Math.Round(Convert.ToDecimal(iva.Text), 2, MidpointRounding.AwayFromZero));
                            // Same rule for IVA: a zero IVA amount stores rate 0 whatever the rate
                            // box holds.
                            if (System.Convert.ToDecimal(row["Iva"]) != 0)
                                row["AliquotaPercentualeIva"] = aliquotapercentualeiva.Text.Trim().Equals(string.Empty) ? 0 : System.Convert.ToDecimal(Math.Round(Convert.ToDecimal(aliquotapercentualeiva.Text), 2, MidpointRounding.AwayFromZero));
                            else
                                row["AliquotaPercentualeIva"] = 0;

                            row["IdPianoContiFinIva"] = _IdPianoContiFinIva;
                            row["IvaCapitoli"] = ivacapitoli.Text.Trim();
                            row["DescIvaCapitoli"] = DescIvaCapitoli.Text;

                            row["Spese"] = spese.Text.Trim().Equals(string.Empty) ? 0 : System.Convert.ToDecimal(Math.Round(Convert.ToDecimal(spese.Text), 2, MidpointRounding.AwayFromZero));
                            row["IdPianoContiFinspese"] = _IdPianoContiFinSpese;
                            row["SpeseCapitoli"] = spesecapitoli.Text.Trim();
                            row["DescSpeseCapitoli"] = DescSpeseCapitoli.Text;

                            row["Totale"] = totale.Text.Trim().Equals(string.Empty) ? 0 : System.Convert.ToDecimal(Math.Round(Convert.ToDecimal(totale.Text), 2, MidpointRounding.AwayFromZero));

                            dt.Rows.Add(row);

                            // The table is assigned back to the same grid after the row is added.
                            DgvDett.DataSource = dt;
                        }
                        else
                        {
                            // An edited row is written through the grid cells at gridRowDett - 1,
                            // and its delibera columns are reset the same way as for a new row.
                            DgvDett.Rows[gridRowDett - 1].Cells["IdCodificaDelibera"].Value = 0;
                            DgvDett.Rows[gridRowDett - 1].Cells["TipoDelibera"].Value = "";
                            DgvDett.Rows[gridRowDett - 1].Cells["DataDelibera"].Value = utilitiesSupport.normalizzacampoVuotoGrid("");
                            DgvDett.Rows[gridRowDett - 1].Cells["NumeroDelibera"].Value = 0;
                            DgvDett.Rows[gridRowDett - 1].Cells["Contratto"].Value = "";

                            DgvDett.Rows[gridRowDett - 1].Cells["Causale"].Value = causale.Text;

                            DgvDett.Rows[gridRowDett - 1].Cells["Competenza"].Value = competenza.Text.Trim().Equals(string.Empty) ? 0 : System.Convert.ToDecimal(Math.Round(Convert.ToDecimal(competenza.Text), 2, MidpointRounding.AwayFromZero));
                            DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinCompetenzaMov"].Value = _IdPianoContiFinCompetenzaMov;
                            DgvDett.Rows[gridRowDett - 1].Cells["CompetenzaCapitoli"].Value = competenzacapitoli.Text.Trim();
                            DgvDett.Rows[gridRowDett - 1].Cells["DescCompetenzaCapitoli"].Value = DescCompetenzaCapitoli.Text;

                            DgvDett.Rows[gridRowDett - 1].Cells["PercentualeCassa"].Value = percentualecassa.Text.Trim().Equals(string.Empty) ? 0 : System.Convert.ToDecimal(Math.Round(Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero));
                            // The rate is kept only with a non-zero cassa amount, as for new rows.
                            if (System.Convert.ToDecimal(DgvDett.Rows[gridRowDett - 1].Cells["PercentualeCassa"].Value) != 0)
                                DgvDett.Rows[gridRowDett - 1].Cells["AliquotaPercentualeCassa"].Value = aliquotapercentualecassa.Text.Trim().Equals(string.Empty) ? 0 : System.Convert.ToDecimal(Math.Round(Convert.ToDecimal(aliquotapercentualecassa.Text), 2, MidpointRounding.AwayFromZero));
                            else
                                DgvDett.Rows[gridRowDett - 1].Cells["AliquotaPercentualeCassa"].Value = 0;

                            DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinPercentualeCassa"].Value = _IdPianoContiFinPercentualeCassa;
                            DgvDett.Rows[gridRowDett - 1].Cells["PercentualeCapitoli"].Value = percentualecapitoli.Text.Trim();
                            DgvDett.Rows[gridRowDett - 1].Cells["DescPercentualeCapitoli"].Value = DescPercentualeCapitoli.Text;

                            DgvDett.Rows[gridRowDett - 1].Cells["Iva"].Value = iva.Text.Trim().Equals(string.Empty) ? 0 : System.Convert.ToDecimal(Math.Round(Convert.ToDecimal(iva.Text), 2, MidpointRounding.AwayFromZero));
                            // The same rule applies to the IVA rate of an edited row.
                            if (System.Convert.ToDecimal(DgvDett.Rows[gridRowDett - 1].Cells["Iva"].Value) != 0)
                                DgvDett.Rows[gridRowDett - 1].Cells["AliquotaPercentualeIva"].Value = aliquotapercentualeiva.Text.Trim().Equals(string.Empty) ? 0 : System.Convert.ToDecimal(Math.Round(Convert.ToDecimal(aliquotapercentualeiva.Text), 2, MidpointRounding.AwayFromZero));
                            else
                                DgvDett.Rows[gridRowDett - 1].Cells["AliquotaPercentualeIva"].Value = 0;

                            DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinIva"].Value = _IdPianoContiFinIva;
                            DgvDett.Rows[gridRowDett - 1].Cells["IvaCapitoli"].Value = ivacapitoli.Text.Trim();
                            DgvDett.Rows[gridRowDett - 1].Cells["DescIvaCapitoli"].Value = DescIvaCapitoli.Text;

                            DgvDett.Rows[gridRowDett - 1].Cells["Spese"].Value = spese.Text.Trim().Equals(string.Empty) ? 0 : System.Convert.ToDecimal(Math.Round(Convert.ToDecimal(spese.Text), 2, MidpointRounding.AwayFromZero));
                            DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinSpese"].Value = _IdPianoContiFinSpese;
                            DgvDett.Rows[gridRowDett - 1].Cells["SpeseCapitoli"].Value = spesecapitoli.Text.Trim();
                            DgvDett.Rows[gridRowDett - 1].Cells["DescSpeseCapitoli"].Value = DescSpeseCapitoli.Text;

                            DgvDett.Rows[gridRowDett - 1].Cells["Totale"].Value = totale.Text.Trim().Equals(string.Empty) ? 0 : System.Convert.ToDecimal(Math.Round(Convert.ToDecimal(totale.Text), 2, MidpointRounding.AwayFromZero));
                        }

                        //Set up grid
                        DgvDett.Refresh();

                        // "nuovo" clears the row fields and the summary, which is recomputed
                        // below. Other modes clear only the row fields and keep the summary boxes
                        // as they are.
                        if (Modalita.ToLower() == "nuovo")
                            PulisciCampiDett();
                        else PulisciCampiDett(false);

                        // Locks the row fields again until the next New or double-click.
                        DisabilitaCampiDett();

                        DgvDett.Enabled = true;
                        toolStripDett.Enabled = true;

                        // New and delete come back only in "nuovo" mode. In the other mode they
                        // stay off, as set by ImpostaCampi.
                        if (Modalita.ToLower() == "nuovo")
                        {
                            newtoolStripDett.Enabled = true;
                            deletetoolStripDett.Enabled = true;
                        }

                        savetoolStripDett.Enabled = false;

                        lblDettAzione.Text = "";
                        lblDettAzione.Visible = false;

                        // Recomputes the summary from every grid row, including the row just
                        // written.
                        if (Modalita.ToLower() == "nuovo")
                            AggiornaRiepilogoMovimento();
                    }
                }
            }
            catch (Exception Ex)
            {
                // A failed lookup or conversion leaves the fields and buttons as they were, so the
                // row can be corrected and saved again.
                MessageBox.Show(Ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private bool ControlloDatiDett(string tipoIns)
        {
            AccertamentiImpegni objAccImp = new AccertamentiImpegni();

            // itemDett is built here, so a conversion error in the amount boxes throws out of this
            // method to the row save's catch.
            impostaHashTableCampiDett(tipoIns);

            string Messaggio;
            string CampoControllo;
            bool Esito;

            if (objAccImp.controlloDatiTab(itemDett, out Messaggio, out CampoControllo, out Esito))
            {
                return true;
            }
            else
            {
                MessageBox.Show(Messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Focuses the first direct child of tabPage1 named by the validator. False is
                // returned whether or not a control matched.
                foreach (Control ctr in tabPage1.Controls)
                {
                    if (ctr.Name == CampoControllo)
                    {
                        ctr.Focus();

                        return false;
                    }
                }
                return false;
            }
        }

        private void deletetoolStripDett_Click(object sender, EventArgs e)
        {
            // Removes the first selected grid row, which also takes its row out of the bound
            // table, then recomputes the summary from the remaining rows.
            if (DgvDett.SelectedRows.Count > 0)
            {
                DgvDett.Rows.Remove(DgvDett.SelectedRows[0]);
                AggiornaRiepilogoMovimento();
            }
            else
            {
                MessageBox.Show("Nessuna riga selezionata !", this.Text.ToUpper(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void annullatoolStripDett_Click(object sender, EventArgs e)
        {
            savetoolStripDett.Enabled = false;

            // New and delete are re-enabled only in "nuovo" mode, matching the state after a row
            // save.
            if (Modalita.ToLower() == "nuovo")
            {
                newtoolStripDett.Enabled = true;
                deletetoolStripDett.Enabled = true;
            }

            DgvDett.Enabled = true;
            toolStripDett.Enabled = true;
           
            lblDettAzione.Text = "";
            lblDettAzione.Visible = false;
            lblDettAzione.Enabled = true;

            // The summary is kept, because cancelling does not change the saved rows.
            PulisciCampiDett(false);
            DisabilitaCampiDett();
        }
        
        private void AbilitaCampiDett(bool descCapitoli)
        {
            // Causale can always be edited, in both modes.
            causale.Enabled = true;
            causale.BackColor = _ColorOn;

            // Amounts and chapters can be changed only in "nuovo" mode. In "modifica" mode an
            // opened row lets only the causale change.
            if (Modalita.ToLower() == "nuovo")
            {
                competenzacapitoli.Enabled = true;
                competenza.Enabled = true;
                competenzacapitoli.BackColor = _ColorOn;
                competenza.BackColor = _ColorOn;

                // Cassa and spese need a supplier, and IVA also needs a VAT-liable one. Without a
                // supplier only causale and the base amount can be edited.
                if (_bFornitore == true)
                {
                    aliquotapercentualecassa.Enabled = true;
                    percentualecapitoli.Enabled = true;
                    percentualecassa.Enabled = true;

                    aliquotapercentualecassa.BackColor = _ColorOn;
                    percentualecapitoli.BackColor = _ColorOn;
                    percentualecassa.BackColor = _ColorOn;

                    if (_bFornSeSoggIVA == true)
                    {
                        aliquotapercentualeiva.Enabled = true;
                        ivacapitoli.Enabled = true;
                        iva.Enabled = true;

                        aliquotapercentualeiva.BackColor = _ColorOn;
                        ivacapitoli.BackColor = _ColorOn;
                        iva.BackColor = _ColorOn;
                    }

                    spesecapitoli.Enabled = true;
                    spese.Enabled = true;
                    spesecapitoli.BackColor = _ColorOn;
                    spese.BackColor = _ColorOn;
                }
            }

            // Description boxes are shown only for chapters that already hold a code. Percentuale,
            // IVA and spese apply only to "I".
            if (descCapitoli == true)
            {
                if (competenzacapitoli.Text.Trim() != "") DescCompetenzaCapitoli.Visible = true;
                if (cboTipoMovimento.SelectedValue.ToString() == "I")
                {
                    if (percentualecapitoli.Text.Trim() != "") DescPercentualeCapitoli.Visible = true;
                    if (ivacapitoli.Text.Trim() != "") DescIvaCapitoli.Visible = true;
                    if (spesecapitoli.Text.Trim() != "") DescSpeseCapitoli.Visible = true;
                }
            }
        }

        private void DisabilitaCampiDett()
        {
            // Locks every row field and hides the four description boxes. This is the resting
            // state between row edits.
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

        private void PulisciCampiDett(bool riepilogoMovim = true)
        {
            causale.Text = "";

            // The chapter ids are reset along with the texts, so a cleared form never keeps the
            // ids of the previous row.
            AzzeraVariabiliIdCapitolo();

            competenzacapitoli.Text = ""; DescCompetenzaCapitoli.Text = "";
            // Amounts go back to "0" and rates to blank, the same starting values that
            // ImpostaCampi uses.
            competenza.Text = "0";

            aliquotapercentualecassa.Text = "";
            percentualecapitoli.Text = ""; DescPercentualeCapitoli.Text = "";
            percentualecassa.Text = "0";

            aliquotapercentualeiva.Text = "";
            ivacapitoli.Text = ""; DescIvaCapitoli.Text = "";
            iva.Text = "0";

            spesecapitoli.Text = ""; DescSpeseCapitoli.Text = "";
            spese.Text = "0";

            totale.Text = "0";

            // The summary is cleared only when asked. Row save in "modifica" mode and cancel pass
            // false.
            if (riepilogoMovim == true)
            {
                competenzamovimento.Text = "";
                percentualemovimento.Text = "";
                ivamovimento.Text = "";
                spesemovimento.Text = "";
                totalemovimento.Text = "";
            }
        }

        private void DgvDett_DoubleClick(object sender, EventArgs e)
        {
            // The check is on SelectedRows, but the row index comes from CurrentRow.
            if (DgvDett.SelectedRows.Count > 0)
            {
                DgvDett.Enabled = true;
                toolStripDett.Enabled = true;

                lblDettAzione.Visible = true;
                lblDettAzione.Text = "Modifica";
                lblDettAzione.ForeColor = Color.Red;

                // Index + 1 keeps 0 free to mean "new row".
                gridRowDett = DgvDett.CurrentRow.Index + 1;

                causale.Text = DgvDett.Rows[gridRowDett - 1].Cells["Causale"].Value.ToString();

                competenza.Text = DgvDett.Rows[gridRowDett - 1].Cells["Competenza"].Value.ToString();
                // An id is copied only when its cell is not empty. A null cell reads as "", which
                // leaves the field unchanged. The row save zeroes and re-resolves the ids anyway.
                if (DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinCompetenzaMov"].Value.ToString() != "")
                    _IdPianoContiFinCompetenzaMov = System.Convert.ToInt32(DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinCompetenzaMov"].Value);
                competenzacapitoli.Text = DgvDett.Rows[gridRowDett - 1].Cells["CompetenzaCapitoli"].Value.ToString();
                DescCompetenzaCapitoli.Text = DgvDett.Rows[gridRowDett - 1].Cells["DescCompetenzaCapitoli"].Value.ToString();

                percentualecassa.Text = DgvDett.Rows[gridRowDett - 1].Cells["PercentualeCassa"].Value.ToString();
                if (DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinPercentualeCassa"].Value.ToString() != "")
                    _IdPianoContiFinPercentualeCassa = System.Convert.ToInt32(DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinPercentualeCassa"].Value);
                percentualecapitoli.Text = DgvDett.Rows[gridRowDett - 1].Cells["PercentualeCapitoli"].Value.ToString();
                DescPercentualeCapitoli.Text = DgvDett.Rows[gridRowDett - 1].Cells["DescPercentualeCapitoli"].Value.ToString();

                iva.Text = DgvDett.Rows[gridRowDett - 1].Cells["Iva"].Value.ToString();
                if (DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinIva"].Value.ToString() != "")
                    _IdPianoContiFinIva = System.Convert.ToInt32(DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinIva"].Value);
                ivacapitoli.Text = DgvDett.Rows[gridRowDett - 1].Cells["IvaCapitoli"].Value.ToString();
                DescIvaCapitoli.Text = DgvDett.Rows[gridRowDett - 1].Cells["DescIvaCapitoli"].Value.ToString();

                spese.Text = DgvDett.Rows[gridRowDett - 1].Cells["Spese"].Value.ToString();
                if (DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinSpese"].Value.ToString() != "")
                    _IdPianoContiFinSpese = System.Convert.ToInt32(DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinSpese"].Value);
                spesecapitoli.Text = DgvDett.Rows[gridRowDett - 1].Cells["SpeseCapitoli"].Value.ToString();
                DescSpeseCapitoli.Text = DgvDett.Rows[gridRowDett - 1].Cells["DescSpeseCapitoli"].Value.ToString();

                totale.Text = DgvDett.Rows[gridRowDett - 1].Cells["Totale"].Value.ToString();

                // Rates are loaded last, from the stored row, after the amounts they belong to.
                aliquotapercentualeiva.Text = DgvDett.Rows[gridRowDett - 1].Cells["AliquotaPercentualeIva"].Value.ToString();
                aliquotapercentualecassa.Text = DgvDett.Rows[gridRowDett - 1].Cells["AliquotaPercentualeCassa"].Value.ToString();

                newtoolStripDett.Enabled = false;
                savetoolStripDett.Enabled = true;
                deletetoolStripDett.Enabled = false;

                // The grid is disabled while the row is open, so the selection cannot move away
                // from gridRowDett.
                DgvDett.Enabled = false;

                // With true, description boxes are shown for every chapter field that already
                // holds a code.
                AbilitaCampiDett(true);
            }
            else
            {
                // F3 also reaches this message when the grid has no selection.
                MessageBox.Show("Nessuna riga selezionata !", this.Text.ToUpper(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void competenzacapitoli_LostFocus(object sender, EventArgs e)
        {
            try
            {
                DescCompetenzaCapitoli.Text = "";
                if (competenzacapitoli.Text.Trim() != "")
                {
                    // Chapter codes are typed without their mastro letter: "E" is used for "A" and
                    // "U" for "I".
                    string mastro = (cboTipoMovimento.SelectedValue.ToString() == "A" ? "E" : "U");

                    // Compares mastro plus the typed code with Mastro plus Codice, both trimmed
                    // and ignoring case. E.g. type "A" and code "1010" match the entry whose
                    // Mastro+Codice is "E1010".
                    EntityCapitolo enCap = recPconti.ListCapitoli.Find(x => (mastro + competenzacapitoli.Text.Trim()).Equals(x.Mastro.Trim() + x.Codice.Trim(), StringComparison.OrdinalIgnoreCase));
                    // No match shows a not-found text instead of an error. The row save still
                    // validates the code through FindIdCapitolo.
                    if (enCap == null)
                        DescCompetenzaCapitoli.Text = "CAPITOLO NON TROVATO";
                    else
                        DescCompetenzaCapitoli.Text = enCap.DescrizioneBreve;

                    DescCompetenzaCapitoli.Visible = true;
                }
                else DescCompetenzaCapitoli.Visible = false;
            }
            catch (Exception ex)
            {
                DescCompetenzaCapitoli.Text = "";

                string Msg = "Errore nella ricerca del codice capitolo competenza in archivio:";
                MessageBox.Show(Msg + Environment.NewLine + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void percentualecapitoli_LostFocus(object sender, EventArgs e)
        {
            try
            {
                DescPercentualeCapitoli.Text = "";
                if (percentualecapitoli.Text.Trim() != "")
                {
                    string mastro = (cboTipoMovimento.SelectedValue.ToString() == "A" ? "E" : "U");

                    // Same lookup as for the base chapter, using the cassa chapter code.
                    EntityCapitolo enCap = recPconti.ListCapitoli.Find(x => (mastro + percentualecapitoli.Text.Trim()).Equals(x.Mastro.Trim() + x.Codice.Trim(), StringComparison.OrdinalIgnoreCase));
                    if (enCap == null)
                        DescPercentualeCapitoli.Text = "CAPITOLO NON TROVATO";
                    else
                        DescPercentualeCapitoli.Text = enCap.DescrizioneBreve;

                    DescPercentualeCapitoli.Visible = true;
                }
                else DescPercentualeCapitoli.Visible = false;
            }
            catch (Exception ex)
            {
                DescPercentualeCapitoli.Text = "";

                string Msg = "Errore nella ricerca del codice capitolo percentuale in archivio:";
                MessageBox.Show(Msg + Environment.NewLine + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ivacapitoli_LostFocus(object sender, EventArgs e)
        {
            try
            {
                DescIvaCapitoli.Text = "";
                if (ivacapitoli.Text.Trim() != "")
                {
                    string mastro = (cboTipoMovimento.SelectedValue.ToString() == "A" ? "E" : "U");

                    // Same lookup as for the base chapter, using the IVA chapter code.
                    EntityCapitolo enCap = recPconti.ListCapitoli.Find(x => (mastro + ivacapitoli.Text.Trim()).Equals(x.Mastro.Trim() + x.Codice.Trim(), StringComparison.OrdinalIgnoreCase));
                    if (enCap == null)
                        DescIvaCapitoli.Text = "CAPITOLO NON TROVATO";
                    else
                        DescIvaCapitoli.Text = enCap.DescrizioneBreve;

                    DescIvaCapitoli.Visible = true;
                }
                else DescIvaCapitoli.Visible = false;
            }
            catch (Exception ex)
            {
                DescIvaCapitoli.Text = "";

                string Msg = "Errore nella ricerca del codice capitolo iva in archivio:";
                MessageBox.Show(Msg + Environment.NewLine + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void spesecapitoli_LostFocus(object sender, EventArgs e)
        {
            try
            {
                DescSpeseCapitoli.Text = "";
                if (spesecapitoli.Text.Trim() != "")
                {
                    string mastro = (cboTipoMovimento.SelectedValue.ToString() == "A" ? "E" : "U");

                    // Same lookup as for the base chapter, using the spese chapter code.
                    EntityCapitolo enCap = recPconti.ListCapitoli.Find(x => (mastro + spesecapitoli.Text.Trim()).Equals(x.Mastro.Trim() + x.Codice.Trim(), StringComparison.OrdinalIgnoreCase));
                    if (enCap == null)
                        DescSpeseCapitoli.Text = "CAPITOLO NON TROVATO";
                    else
                        DescSpeseCapitoli.Text = enCap.DescrizioneBreve;

                    DescSpeseCapitoli.Visible = true;
                }
                else DescSpeseCapitoli.Visible = false;

            }
            catch (Exception ex)
            {
                DescSpeseCapitoli.Text = "";

                string Msg = "Errore nella ricerca del codice capitolo spese in archivio:";
                MessageBox.Show(Msg + Environment.NewLine + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void competenzacapitoli_DoubleClick(object sender, EventArgs e)
        {
            FrmRicercaBilancio frm = new FrmRicercaBilancio();
            // The search dialog is filtered to the mastro of the current type.
            frm.Mastro = (cboTipoMovimento.SelectedValue.ToString() == "A" ? "E" : "U");
            frm.ShowDialog();

            // A null or blank chapter means the dialog closed without a choice, so the field is
            // left unchanged.
            if (frm.Capitolo != null && frm.Capitolo.Trim() != "")
            {
                // Substring(1) drops the first character of the chosen chapter. The LostFocus
                // lookups prefix the mastro letter again ("E" for "A", "U" for "I") before
                // comparing.
                competenzacapitoli.Text = frm.Capitolo.Trim().Substring(1);
                DescCompetenzaCapitoli.Text = frm.DescrizioneBreve.Trim();
                DescCompetenzaCapitoli.Visible = true;
            }

            frm.Dispose();
        }

        private void percentualecapitoli_DoubleClick(object sender, EventArgs e)
        {
            FrmRicercaBilancio frm = new FrmRicercaBilancio();
            frm.Mastro = (cboTipoMovimento.SelectedValue.ToString() == "A" ? "E" : "U");
            frm.ShowDialog();

            if (frm.Capitolo != null && frm.Capitolo.Trim() != "")
            {
                // Drops the mastro letter as for the base chapter, and shows the dialog's
                // description.
                percentualecapitoli.Text = frm.Capitolo.Trim().Substring(1);
                DescPercentualeCapitoli.Text = frm.DescrizioneBreve.Trim();
                DescPercentualeCapitoli.Visible = true;
            }

            frm.Dispose();
        }

        private void ivacapitoli_DoubleClick(object sender, EventArgs e)
        {
            FrmRicercaBilancio frm = new FrmRicercaBilancio();
            frm.Mastro = (cboTipoMovimento.SelectedValue.ToString() == "A" ? "E" : "U");
            frm.ShowDialog();

            if (frm.Capitolo != null && frm.Capitolo.Trim() != "")
            {
                // Drops the mastro letter as for the base chapter, and shows the dialog's
                // description.
                ivacapitoli.Text = frm.Capitolo.Trim().Substring(1);
                DescIvaCapitoli.Text = frm.DescrizioneBreve.Trim();
                DescIvaCapitoli.Visible = true;
            }

            frm.Dispose();
        }

        private void spesecapitoli_DoubleClick(object sender, EventArgs e)
        {
            FrmRicercaBilancio frm = new FrmRicercaBilancio();
            frm.Mastro = (cboTipoMovimento.SelectedValue.ToString() == "A" ? "E" : "U");
            frm.ShowDialog();

            if (frm.Capitolo != null && frm.Capitolo.Trim() != "")
            {
                // Drops the mastro letter as for the base chapter, and shows the dialog's
                // description.
                spesecapitoli.Text = frm.Capitolo.Trim().Substring(1);
                DescSpeseCapitoli.Text = frm.DescrizioneBreve.Trim();
                DescSpeseCapitoli.Visible = true;
            }

            frm.Dispose();
        }

        private void DescCompetenzaCapitoli_DoubleClick(object sender, EventArgs e)
        {
            // Triples the height, then divides it back by 3. E.g. 23 grows to 69 and returns to
            // 23, because integer division exactly undoes the multiplication.
            if (_elargeDescrBreveComp == false)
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

            // Same toggle for the cassa chapter description.
            if (_elargeDescrBrevePerc == false)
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
            // Same toggle for the IVA chapter description.
            if (_elargeDescrBreveIva == false)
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
            // Same toggle for the spese chapter description.
            if (_elargeDescrBreveSpese == false)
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

        /// <summary>
        /// Cassa and IVA are recomputed only in insertion mode for "I" with a supplier. The row
        /// total is refreshed in every case.
        /// </summary>
        private void competenza_LostFocus(object sender, EventArgs e)
        {
            //Inserimento di un nuovo documento
            if (Modalita.ToLower() == "nuovo" &&
                cboTipoMovimento.SelectedValue.ToString() == "I" &&
                _bFornitore == true)
            {
                // A blank base amount becomes "0" so the calculations below can parse it.
                if (competenza.Text.Trim() == "") competenza.Text = "0";
                // Cassa = rounded base / 100 * rate, rounded to 2 decimals away from zero. E.g.
                // 1000 at 4 gives 40.00. A blank or non-positive rate leaves the cassa box
                // unchanged.
                if (aliquotapercentualecassa.Text.Trim() != "")
                {
                    if (Convert.ToDecimal(aliquotapercentualecassa.Text) > 0)
                    {
                        decimal PerCas = Convert.ToDecimal(aliquotapercentualecassa.Text);
                        decimal ImpBase = Math.Round(Convert.ToDecimal(competenza.Text), 2, MidpointRounding.AwayFromZero);
                        decimal ImpPerc = ImpBase / 100 * PerCas;
                        percentualecassa.Text = Math.Round(ImpPerc, 2, MidpointRounding.AwayFromZero).ToString();
                    }
                }

                // IVA is computed on base plus cassa. E.g. (1000 + 40) at 22 gives 228.80. A
                // non-positive base sets the literal text "0,00".
                if (aliquotapercentualeiva.Text.Trim() != "")
                {
                    if (Convert.ToDecimal(aliquotapercentualeiva.Text) > 0)
                    {
                        if (Convert.ToDecimal(competenza.Text) > 0)
                        {
                            decimal PerIva = Convert.ToDecimal(aliquotapercentualeiva.Text);
                            decimal ImpBase = Math.Round(Convert.ToDecimal(competenza.Text) + Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero);
                            decimal ImpIva = ImpBase / 100 * PerIva;
                            iva.Text = Math.Round(ImpIva, 2, MidpointRounding.AwayFromZero).ToString();
                        }
                        else iva.Text = "0,00";
                    }
                }
            }

            // The row total is refreshed in every mode and type, from whatever the four amount
            // boxes now hold.
            totale.Text = SommaImportiDettaglio().ToString();
        }

        private void aliquotapercentualecassa_LostFocus(object sender, EventArgs e)
        {
            //Inserimento di un nuovo documento
            if (Modalita.ToLower() == "nuovo" &&
                cboTipoMovimento.SelectedValue.ToString() == "I")
            {
                // A positive rate computes cassa from the base and locks it. A blank or
                // non-positive rate unlocks the box for manual entry.
                if (aliquotapercentualecassa.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualecassa.Text) > 0)
                {
                    decimal PerCas = Convert.ToDecimal(aliquotapercentualecassa.Text);
                    decimal ImpBase = Math.Round(Convert.ToDecimal(competenza.Text), 2, MidpointRounding.AwayFromZero);
                    decimal ImpPerc = ImpBase / 100 * PerCas;
                    percentualecassa.Text = Math.Round(ImpPerc, 2, MidpointRounding.AwayFromZero).ToString();

                    percentualecassa.Enabled = false;
                    percentualecassa.BackColor = _ColorOff;
                }
                else
                {
                    percentualecassa.Enabled = true;
                    percentualecassa.BackColor = _ColorOn;
                }

                // IVA is recomputed with the new cassa amount whenever its rate is positive.
                // Unlike the other handlers, there is no check on the base amount here.
                if (aliquotapercentualeiva.Text.Trim() != "")
                {
                    if (Convert.ToDecimal(aliquotapercentualeiva.Text) > 0)
                    {
                        decimal PerIva = Convert.ToDecimal(aliquotapercentualeiva.Text);
                        decimal ImpBase = Math.Round(Convert.ToDecimal(competenza.Text) + Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero);
                        decimal ImpIva = ImpBase / 100 * PerIva;
                        iva.Text = Math.Round(ImpIva, 2, MidpointRounding.AwayFromZero).ToString();
                    }
                }

                // The total is refreshed only inside this "nuovo" and "I" branch.
                totale.Text = SommaImportiDettaglio().ToString();
            }
        }

        private void percentualecassa_LostFocus(object sender, EventArgs e)
        {
            //Inserimento di un nuovo documento
            if (Modalita.ToLower() == "nuovo" &&
                cboTipoMovimento.SelectedValue.ToString() == "I")
            {
                // A hand-entered cassa amount changes the IVA base, so IVA is recomputed as in
                // competenza_LostFocus.
                if (aliquotapercentualeiva.Text.Trim() != "")
                {
                    if (Convert.ToDecimal(aliquotapercentualeiva.Text) > 0)
                    {
                        if (Convert.ToDecimal(competenza.Text) > 0)
                        {
                            decimal PerIva = Convert.ToDecimal(aliquotapercentualeiva.Text);
                            decimal ImpBase = Math.Round(Convert.ToDecimal(competenza.Text) + Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero);
                            decimal ImpIva = ImpBase / 100 * PerIva;
                            iva.Text = Math.Round(ImpIva, 2, MidpointRounding.AwayFromZero).ToString();
                        }
                        else iva.Text = "0,00";
                    }
                }
            }

            // The total is refreshed in every case, also when the cassa box is left outside
            // "nuovo" mode.
            totale.Text = SommaImportiDettaglio().ToString();
        }

        private void aliquotapercentualeiva_LostFocus(object sender, EventArgs e)
        {
            //Inserimento di un nuovo documento
            if (Modalita.ToLower() == "nuovo" &&
                cboTipoMovimento.SelectedValue.ToString() == "I")
            {
                // With a positive rate and a positive base, IVA is computed and locked. With a
                // positive rate but a base of 0 or less, IVA and its lock are left as they are.
                if (aliquotapercentualeiva.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualeiva.Text) > 0)
                {
                    if (Convert.ToDecimal(competenza.Text) > 0)
                    {
                        decimal PerIva = Convert.ToDecimal(aliquotapercentualeiva.Text);
                        decimal ImpBase = Math.Round(Convert.ToDecimal(competenza.Text) + Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero);
                        decimal ImpIva = ImpBase / 100 * PerIva;
                        iva.Text = Math.Round(ImpIva, 2, MidpointRounding.AwayFromZero).ToString();

                        iva.Enabled = false;
                        iva.BackColor = _ColorOff;
                    }
                }
                else
                {
                    // A blank or non-positive rate unlocks IVA so it can be typed by hand.
                    iva.Enabled = true;
                    iva.BackColor = _ColorOn;
                }

                totale.Text = SommaImportiDettaglio().ToString();
            }
        }

        private void iva_LostFocus(object sender, EventArgs e)
        {
            // Hand-entered IVA changes only the row total.
            totale.Text = SommaImportiDettaglio().ToString();
        }

        private void spese_LostFocus(object sender, EventArgs e)
        {
            // Spese never feed another amount, so only the row total changes.
            totale.Text = SommaImportiDettaglio().ToString();
        }

        private decimal SommaImportiDettaglio()
        {
            // Adds the four amount boxes. Blank boxes are skipped and each amount is rounded to 2
            // decimals first. E.g. 1000 + 40 + 228.80 + 15 gives 1283.80.
            decimal Totale = 0;

            if (competenza.Text.Trim() != "")
            {
                Totale += Math.Round(Convert.ToDecimal(competenza.Text), 2, MidpointRounding.AwayFromZero);
            }
            if (percentualecassa.Text.Trim() != "")
            {
                Totale += Math.Round(Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero);
            }
            if (iva.Text.Trim() != "")
            {
                Totale += Math.Round(Convert.ToDecimal(iva.Text), 2, MidpointRounding.AwayFromZero);
            }
            if (spese.Text.Trim() != "")
            {
                Totale += Math.Round(Convert.ToDecimal(spese.Text), 2, MidpointRounding.AwayFromZero);
            }

            return Totale;
        }

        private void AggiornaRiepilogoMovimento()
        {
            decimal CompMov = 0;
            decimal PerMov = 0;
            decimal IvaMov = 0;
            decimal SpeMov = 0;

            // The summary boxes are set to "0" first, so an empty grid shows zeros.
            competenzamovimento.Text = "0";
            percentualemovimento.Text = "0";
            ivamovimento.Text = "0";
            spesemovimento.Text = "0";
            // Sums each amount column over all grid rows. The values are already rounded when they
            // are saved, so no rounding is done here.
            foreach (DataGridViewRow gridRec in DgvDett.Rows)
            {
                CompMov += Convert.ToDecimal(gridRec.Cells["Competenza"].Value);
                PerMov += Convert.ToDecimal(gridRec.Cells["PercentualeCassa"].Value);
                IvaMov += Convert.ToDecimal(gridRec.Cells["Iva"].Value);
                SpeMov += Convert.ToDecimal(gridRec.Cells["Spese"].Value);
            }

            competenzamovimento.Text = CompMov.ToString();
            percentualemovimento.Text = PerMov.ToString();
            ivamovimento.Text = IvaMov.ToString();
            spesemovimento.Text = SpeMov.ToString();

            // The summary total is the sum of the four column totals, not of the rows' Totale
            // cells. E.g. 1000 + 40 + 228.80 + 15 gives 1283.80.
            totalemovimento.Text = (CompMov + PerMov + IvaMov + SpeMov).ToString();

            DgvDett.Refresh();
        }

        //------------------------------------------------------------------

        private void FrmAccertamentiImpegniOrdinari_KeyDown(object sender, KeyEventArgs e)
        {
            //Key for inserimento nuovo record dettaglio impegno/accertamento
            if (e.KeyCode == Keys.F2 && newtoolStripDett.Enabled)
            {
                newtoolStripDett.PerformClick();
            }

            // F3 opens the selected row for editing, but only while the grid is enabled, that is
            // while no row is already open.
            if (e.KeyCode == Keys.F3 && DgvDett.Enabled)
            {
                DgvDett_DoubleClick(sender, e);
            }

            // F4 saves the movement only when the main toolbar save button is enabled, which
            // follows the user's rights set in setToolBarButtons.
            if (e.KeyCode == Keys.F4 && ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled)
            {
                this.Salva();
            }

            // F5 saves the open detail row, which works only while its save button is enabled.
            if (e.KeyCode == Keys.F5 && savetoolStripDett.Enabled)
            {
                savetoolStripDett.PerformClick();
            }
        }

        //-------------------------------------------------------

        public override void HelpTopic()
        {
            // Opens the application help file at a fixed topic id for this form.
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, "1004");
        }

        //Control buttons toolbar FormChilfren
        public override void setToolBarButtons()
        {
            // Every main toolbar item is disabled first, and only close, save, print, delete and
            // help are re-enabled. Save and delete follow the user's rights for
            // "accertamenti/impegni ordinari".
            foreach (ToolStripItem item in ((mdiForm)this.MdiParent).ToolStripPrincipale.Items)
            {
                item.Enabled = false;
            }

            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = new DataEntityThier.LevelSecurityUser("accertamenti/impegni ordinari", Program.userRoles, false).UserEnable;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = new DataEntityThier.LevelSecurityUser("accertamenti/impegni ordinari", Program.userRoles, false).UserEnable;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
        }
    }
}
