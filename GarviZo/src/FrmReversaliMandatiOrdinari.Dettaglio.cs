/*
 * Configures and edits the detail grid DgvDett of the reversal/mandate form, one row per line item
 * with amounts, rates and chapter codes. The "new" button sets gridRowDett to 0 and preloads
 * rates. Save then validates the entry fields through impostaHashTableCampiDett and
 * ReversaliMandati.controlloDatiTab. It resolves each chapter code to an id in the
 * _IdPianoContiFin* fields, then either appends a DataRow to the grid's DataTable or overwrites
 * row gridRowDett - 1. gridRowDett, itemDett, Modalita and _nuovoInsDaAccImpOrdinari are shared
 * form state that decide which path runs and which buttons are re-enabled afterwards.
 */
using DataEntityThier;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using ReportThier;
using System.Runtime.ExceptionServices;
using System.Security;
namespace GarviZo
{
    public partial class FrmReversaliMandatiOrdinari : GarviZo.childForm
    {

        #region "metodi"

        /// <summary>
        /// Impostazioni griglia dettaglio
        /// </summary>
        private void ImpostaGrid()
        {
            // The movement type must already be selected, since SelectedValue.ToString() throws on
            // null. Type "M" relabels the amount columns as taxable values; any other type keeps
            // the plain labels and hides every cassa, IVA and expense column.
            if (cboTipoMovimento.SelectedValue.ToString() == "M")
            {
                DgvDett.Columns["Competenza"].HeaderText = "Imponibile";
                DgvDett.Columns["CompetenzaCapitoli"].HeaderText = "Capitolo Imponibile";
            } else {
                DgvDett.Columns["Competenza"].HeaderText = "Importo";
                DgvDett.Columns["CompetenzaCapitoli"].HeaderText = "Capitolo";
                
                // The grid's data source must provide every column named in this method: the name
                // indexer yields null for a missing column and the property access then throws.
                DgvDett.Columns["AliquotaPercentualeCassa"].Visible = false;
                DgvDett.Columns["PercentualeCassa"].Visible = false;
                DgvDett.Columns["PercentualeCapitoli"].Visible = false;
                DgvDett.Columns["AliquotaPercentualeIva"].Visible = false;
                DgvDett.Columns["Iva"].Visible = false;
                DgvDett.Columns["IvaCapitoli"].Visible = false;
                DgvDett.Columns["Spese"].Visible = false;
                DgvDett.Columns["SpeseCapitoli"].Visible = false;
            }
            // Headers are set even for columns hidden above, so they read correctly if a later
            // change makes them visible again.
            DgvDett.Columns["AliquotaPercentualeCassa"].HeaderText = "% Cassa";
            DgvDett.Columns["PercentualeCassa"].HeaderText = "Importo Percentuale";
            DgvDett.Columns["PercentualeCapitoli"].HeaderText = "Capitolo Percentuale";
            DgvDett.Columns["AliquotaPercentualeIva"].HeaderText = "% Iva";
            DgvDett.Columns["Iva"].HeaderText = "Importo Iva";
            DgvDett.Columns["IvaCapitoli"].HeaderText = "Capitolo Iva";
            DgvDett.Columns["Spese"].HeaderText = "Importo Spese";
            DgvDett.Columns["SpeseCapitoli"].HeaderText = "Capitolo Spese";

            // Id, description and resolution columns stay hidden in every mode but are still
            // written by the save handler, so they travel with each row.
            DgvDett.Columns["IdDettRevMand"].Visible = false;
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
            DgvDett.Columns["AliquotaPercentualeRitenutaFiscale"].Visible = false;
            DgvDett.Columns["AliquotaPercentualeRitenutaPrevidenziale"].Visible = false;
            // With _nuovoInsDaAccImpOrdinari set, the remaining-amount columns are hidden too; in
            // other modes their visibility is left as the grid already has it.
            if (_nuovoInsDaAccImpOrdinari == true)
            {
                DgvDett.Columns["RimanenzaCompetenza"].Visible = false;
                DgvDett.Columns["RimanenzaPercentuale"].Visible = false;
                DgvDett.Columns["RimanenzaIva"].Visible = false;
                DgvDett.Columns["RimanenzaSpese"].Visible = false;
            }

            if (cboTipoMovimento.SelectedValue.ToString() == "R")
            {
                // For type "R" the description column takes two thirds of the grid width; the
                // multiplication comes first, so a 901-pixel grid gives 1802 / 3 = 600 pixels.
                DgvDett.Columns["Causale"].Width = DgvDett.Width * 2 / 3;
            }
            // Fixed widths for the amount, rate and chapter columns; these run after the Causale
            // width, so they are not affected by it.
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

            //  ALLINEAMENTO CENTRALE TESTATE COLONNE
            DgvDett.Columns["Causale"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            // Header alignment for the numeric and chapter columns; Causale gets the same header
            // alignment but keeps its default cell alignment below.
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

            //  ALLINEAMENTO CENTRALE COLONNE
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

            //  AGGIORNAMENTO FONT HEADER
            DgvDett.ColumnHeadersDefaultCellStyle.Font = new Font("Cambria", 9.75f, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            // Cell text uses the control default font made bold, while headers use the explicit
            // bold font set above.
            DgvDett.DefaultCellStyle.Font = new System.Drawing.Font(Control.DefaultFont, System.Drawing.FontStyle.Bold);
            DgvDett.ColumnHeadersDefaultCellStyle.BackColor = Color.Gainsboro;
            // Without this the system visual style draws the headers and the Gainsboro background
            // and the per-column header colours below would not show.
            DgvDett.EnableHeadersVisualStyles = false;
            // Colour scheme: description dark blue, amounts and totals black, chapter codes dark
            // cyan, rate percentages crimson, each applied to both header and cells.
            DgvDett.Columns["Causale"].HeaderCell.Style.ForeColor = System.Drawing.Color.DarkBlue;
            DgvDett.Columns["Causale"].DefaultCellStyle.ForeColor = System.Drawing.Color.DarkBlue;
            DgvDett.Columns["Competenza"].HeaderCell.Style.ForeColor = System.Drawing.Color.Black;
            DgvDett.Columns["Competenza"].DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            DgvDett.Columns["CompetenzaCapitoli"].HeaderCell.Style.ForeColor = System.Drawing.Color.DarkCyan;
            DgvDett.Columns["CompetenzaCapitoli"].DefaultCellStyle.ForeColor = System.Drawing.Color.DarkCyan;
            DgvDett.Columns["AliquotaPercentualeCassa"].HeaderCell.Style.ForeColor = System.Drawing.Color.Crimson;
            DgvDett.Columns["AliquotaPercentualeCassa"].DefaultCellStyle.ForeColor = System.Drawing.Color.Crimson;
            DgvDett.Columns["PercentualeCassa"].HeaderCell.Style.ForeColor = System.Drawing.Color.Black;
            DgvDett.Columns["PercentualeCassa"].DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            DgvDett.Columns["PercentualeCapitoli"].HeaderCell.Style.ForeColor = System.Drawing.Color.DarkCyan;
            DgvDett.Columns["PercentualeCapitoli"].DefaultCellStyle.ForeColor = System.Drawing.Color.DarkCyan;
            DgvDett.Columns["AliquotaPercentualeIva"].HeaderCell.Style.ForeColor = System.Drawing.Color.Crimson;
            DgvDett.Columns["AliquotaPercentualeIva"].DefaultCellStyle.ForeColor = System.Drawing.Color.Crimson;
            DgvDett.Columns["Iva"].HeaderCell.Style.ForeColor = System.Drawing.Color.Black;
            DgvDett.Columns["Iva"].DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            DgvDett.Columns["IvaCapitoli"].HeaderCell.Style.ForeColor = System.Drawing.Color.DarkCyan;
            DgvDett.Columns["IvaCapitoli"].DefaultCellStyle.ForeColor = System.Drawing.Color.DarkCyan;
            DgvDett.Columns["Spese"].HeaderCell.Style.ForeColor = System.Drawing.Color.Black;
            DgvDett.Columns["Spese"].DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            DgvDett.Columns["SpeseCapitoli"].HeaderCell.Style.ForeColor = System.Drawing.Color.DarkCyan;
            DgvDett.Columns["SpeseCapitoli"].DefaultCellStyle.ForeColor = System.Drawing.Color.DarkCyan;
            DgvDett.Columns["Totale"].HeaderCell.Style.ForeColor = System.Drawing.Color.Black;
            DgvDett.Columns["Totale"].DefaultCellStyle.ForeColor = System.Drawing.Color.Black;

            // Repaint so the new labels, widths and colours appear at once.
            DgvDett.Refresh();

        }

        /// <summary>
        /// Resets the detail entry fields and unlocks the grid and its toolbar.
        /// </summary>
        private void ImpostaCampiDett()
        {
            PulisciCampiDett(true);
            DgvDett.Enabled = true;
            toolStripDett.Enabled = true;
        }

        /// <summary>
        /// Fills itemDett with the values that ReversaliMandati.controlloDatiTab checks. It is
        /// cleared first because the same keys are added again on every validation.
        /// </summary>
        private void impostaHashTableCampiDett(string tipoIns)
        {
            itemDett.Clear();
            itemDett.Add("Tab", "DettaglioReversaliMandati");
            itemDett.Add("AnnoMovimento", esercizio.Text);
            itemDett.Add("MeseAperto", Program.meseAperto.ToString());
            itemDett.Add("IdTipoMovimento", cboTipoMovimento.SelectedValue.ToString());
            itemDett.Add("causale", causale.Text.Trim());
            // Blank amount text becomes 0; otherwise it is converted with the current culture and
            // rounded to two decimals away from zero, so "12.345" gives 12.35 and "-0.005" gives
            // -0.01. Non-numeric text throws and reaches the save handler's catch.
            itemDett.Add("competenza", competenza.Text.Trim() == "" ? (decimal)0 : Math.Round(Convert.ToDecimal(competenza.Text), 2, MidpointRounding.AwayFromZero));
            itemDett.Add("competenzacapitoli", competenzacapitoli.Text.Trim());
            itemDett.Add("aliquotapercentualecassa", aliquotapercentualecassa.Text.Trim() == "" ? (decimal)0 : Math.Round(Convert.ToDecimal(aliquotapercentualecassa.Text), 2, MidpointRounding.AwayFromZero));
            itemDett.Add("percentualecassa", percentualecassa.Text.Trim() == "" ? (decimal)0 : Math.Round(Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero));
            itemDett.Add("percentualecapitoli", percentualecapitoli.Text.Trim());
            itemDett.Add("aliquotapercentualeiva", aliquotapercentualeiva.Text.Trim() == "" ? (decimal)0 : Math.Round(Convert.ToDecimal(aliquotapercentualeiva.Text), 2, MidpointRounding.AwayFromZero));
            itemDett.Add("iva", iva.Text.Trim() == "" ? (decimal)0 : Math.Round(Convert.ToDecimal(iva.Text), 2, MidpointRounding.AwayFromZero));
            itemDett.Add("ivacapitoli", ivacapitoli.Text.Trim());
            itemDett.Add("spese", spese.Text.Trim() == "" ? (decimal)0 : Math.Round(Convert.ToDecimal(spese.Text), 2, MidpointRounding.AwayFromZero));
            itemDett.Add("spesecapitoli", spesecapitoli.Text.Trim());
            itemDett.Add("totale", totale.Text.Trim() == "" ? (decimal)0 : Math.Round(Convert.ToDecimal(totale.Text), 2, MidpointRounding.AwayFromZero));
            // The mode is lowercased, and TipoIns is "I" for a new row or "M" for an edit, as
            // chosen in savetoolStripDett_Click.
            itemDett.Add("ModalitàForm", Modalita.ToLower()); //@ModalitàForm
            itemDett.Add("TipoIns", tipoIns); //@TipoIns
        }

        /// <summary>
        /// gridRowDett = 0 is the marker the save handler reads as "insert a new row". New and
        /// delete stay disabled until the entry is saved or cancelled.
        /// </summary>
        private void newtoolStripDett_Click(object sender, EventArgs e)
        {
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
            AbilitaCampiDett(false);
            // Rates are preloaded after the fields are enabled, so CaricaPercentuali can then lock
            // the amount fields it fills.
            CaricaPercentuali();
            causale.Focus();
        }

        /// <summary>
        /// Preloads the cassa percentage and IVA rate into the entry fields, but only when
        /// _bFornitore is set; otherwise the fields keep whatever they hold.
        /// </summary>
        private void CaricaPercentuali()
        {
            // Carico aliquote percentuale e iva solo in caso di fornitore altrimenti esco
            if (!_bFornitore)
                return;

            //  PERCENTUALE DA CARICARE SE IMPOSTATA NEL FORNITORE/ANAGRAFICA
            string filtro = "";
            // An empty _IdPercentuale means no percentage applies; otherwise its text is placed
            // directly into the filter expression.
            if (_IdPercentuale != "")
            {
                filtro = "IdPercentuale = " + _IdPercentuale;
                DataTable dtPercentuale = new DataTable();
                dtPercentuale = _dataInterface.returnData("Aliquota", "TabellaAliquotePercentuale", filtro, "");
                // Only exactly one matching rate fills the field; zero or several matches leave it
                // and percentualecassa untouched.
                if (dtPercentuale.Rows.Count == 1)
                {
                    aliquotapercentualecassa.Text = dtPercentuale.Rows[0]["Aliquota"].ToString();
                    // When the cassa rate comes from the percentage table, the percentualecassa
                    // input is disabled and shown with _ColorOff.
                    percentualecassa.Enabled = false;
                    percentualecassa.BackColor = _ColorOff;
                }
            }
            //  IVA DA CARICARE SOLO IN CASO DI FORNITORE CON FLAG DI SOGGETTO IVA AVITO
            if (_bFornSeSoggIVA)
            {
                // The access date is normalised and placed as a literal in a BETWEEN filter,
                // selecting the IVA rate whose validity window contains that date.
                string dataSistema = utilitiesSupport.normalize(Program.dataSistemaAccesso.ToShortDateString(), "datenull");
                filtro = dataSistema + " Between DataDecorrenza And DataTermine";
                DataTable dtIva = new DataTable();
                dtIva = _dataInterface.returnData("Aliquota", "TabellaAliquoteIVA", filtro, "");
                // As with the percentage, a single matching row is required; the IVA amount field
                // is then disabled and shown with _ColorOff.
                if (dtIva.Rows.Count == 1)
                {
                    aliquotapercentualeiva.Text = dtIva.Rows[0]["Aliquota"].ToString();
                    iva.Enabled = false;
                    iva.BackColor = _ColorOff;
                }
            }
        }

        /// <summary>
        /// Resets all four chapter ids, so a chapter field left blank saves 0 instead of the id
        /// resolved for the previous row.
        /// </summary>
        private void AzzeraVariabiliIdCapitolo()
        {
            _IdPianoContiFinCompetenzaMov = 0;
            _IdPianoContiFinPercentualeCassa = 0;
            _IdPianoContiFinIva = 0;
            _IdPianoContiFinSpese = 0;
        }


        /// <summary>
        /// Resolves a chapter code to its IdPianoContiFin through
        /// AccertamentiImpegni.ValidazioneCapitolo, using the access year, open month and entity.
        /// The tipo text chooses the chapter side and appears in the not-found message.
        /// </summary>
        private int FindIdCapitolo(string tipo, string capitolo)
        {
            AccertamentiImpegni accImp = new AccertamentiImpegni();
            EntityCapitolo entityCapitolo = null;

            try
            {
                bool Is_entro = false;
                // ToLower before the ordinal comparison makes the match case-insensitive, so
                // "Ritenuta" and "SPLIT IVA" are matched as well.
                Is_entro = string.Equals(tipo.ToLower(), "ritenuta", StringComparison.Ordinal);


                if (!Is_entro)
                {
                    Is_entro = string.Equals(tipo.ToLower(), "split iva", StringComparison.Ordinal);
                }


                if (!Is_entro)
                {
                    // Other kinds follow the movement type: "R" validates against side "E", any
                    // other type against "U".
                    entityCapitolo = accImp.ValidazioneCapitolo(Program.annoAccesso, Program.meseAperto, Program.idEnteAccessoLogIn, cboTipoMovimento.SelectedValue.ToString() == "R" ? "E" : "U", capitolo);
                }
                else
                {
                    // "ritenuta" and "split iva" are always validated against side "E", whatever
                    // the movement type.
                    entityCapitolo = accImp.ValidazioneCapitolo(Program.annoAccesso, Program.meseAperto, Program.idEnteAccessoLogIn, "E", capitolo);

                }

            }
            catch (Exception ex)
            {

                // The generic not-found message is rewritten to name the field, so tipo "iva"
                // gives "Capitolo iva non trovato". Any other failure is rethrown as a plain
                // Exception carrying only its message.
                if (ex.Message.Trim().ToLower() == "capitolo non trovato")
                {
                    throw new Exception("Capitolo " + tipo + " non trovato");
                }
                throw new Exception(ex.Message);
            }
            return entityCapitolo.IdPianoContiFin;

        }


        /// <summary>
        /// Validates the entry, asks for confirmation, resolves chapter ids, then writes into the
        /// grid. Every failure, including a bad number or an unknown chapter, ends in the catch
        /// message box.
        /// </summary>
        private void savetoolStripDett_Click(object sender, EventArgs e)
        {
            try
            {
                // gridRowDett is 0 for a new row; otherwise it is the 1-based position of the grid
                // row being edited.
                string tipoIns = "M";
                if (gridRowDett == 0) tipoIns = "I";

                if (ControlloDatiDett(tipoIns))
                {
                    if (MessageBox.Show("Conferma il salvataggio della scheda?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        //  Azzero id capitoli
                        AzzeraVariabiliIdCapitolo();

                        //  Competenza
                        if (competenzacapitoli.Text.Trim() != "")
                        {
                            // The tipo label only changes the not-found message, for example
                            // "Capitolo imponibile non trovato" for type "M".
                            string tipo = cboTipoMovimento.SelectedValue.ToString() == "M" ? "imponibile" : "importo";
                            // All chapter lookups run before the grid is touched, so a missing
                            // chapter aborts the save with the grid unchanged.
                            _IdPianoContiFinCompetenzaMov = FindIdCapitolo(tipo, competenzacapitoli.Text);
                        }

                        //  Percentuale
                        if (percentualecapitoli.Text.Trim() != "")
                            _IdPianoContiFinPercentualeCassa = FindIdCapitolo("percentuale", percentualecapitoli.Text);

                        //  Iva
                        if (ivacapitoli.Text.Trim() != "")
                            _IdPianoContiFinIva = FindIdCapitolo("iva", ivacapitoli.Text);

                        //  Spese
                        if (spesecapitoli.Text.Trim() != "")
                            _IdPianoContiFinSpese = FindIdCapitolo("spese", spesecapitoli.Text);

                        // The insert path requires the grid's DataSource to be a DataTable; the
                        // row is built from the entry fields and appended to it.
                        if (gridRowDett == 0)
                        {
                            DataTable dtbl = (System.Data.DataTable)DgvDett.DataSource;
                            DataRow dr = dtbl.NewRow();
                            // A new row starts with id 0 and empty resolution and contract fields.
                            dr["IdDettRevMand"] = 0;
                            dr["IdCodificaDelibera"] = 0;
                            dr["TipoDelibera"] = "";
                            dr["DataDelibera"] = utilitiesSupport.normalizzacampoVuotoGrid("");
                            dr["NumeroDelibera"] = 0;
                            dr["Contratto"] = "";
                            dr["Causale"] = causale.Text.Trim();
                            dr["Competenza"] = competenza.Text.Trim() == "" ? (decimal)0 : Math.Round(Convert.ToDecimal(competenza.Text), 2, MidpointRounding.AwayFromZero);
                            dr["IdPianoContiFinCompetenzaMov"] = _IdPianoContiFinCompetenzaMov;
                            dr["CompetenzaCapitoli"] = competenzacapitoli.Text.Trim();
                            dr["DescCompetenzaCapitoli"] = DescCompetenzaCapitoli.Text;
                            dr["PercentualeCassa"] = percentualecassa.Text.Trim() == "" ? (decimal)0 : Math.Round(Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero);
                            // The cassa rate is stored only when the cassa amount is nonzero: with
                            // a blank amount and rate text "4", the row keeps amount 0 and rate 0.
                            if (Convert.ToDecimal(dr["PercentualeCassa"]) != (decimal)0)
                            {
                                dr["AliquotaPercentualeCassa"] = aliquotapercentualecassa.Text.Trim() == "" ? (decimal)0 : Math.Round(Convert.ToDecimal(aliquotapercentualecassa.Text), 2, MidpointRounding.AwayFromZero);
                            }
                            else
                            {
                                dr["AliquotaPercentualeCassa"] = 0;
                            }
                            dr["IdPianoContiFinPercentualeCassa"] = _IdPianoContiFinPercentualeCassa;
                            dr["PercentualeCapitoli"] = percentualecapitoli.Text.Trim();
                            dr["DescPercentualeCapitoli"] = DescPercentualeCapitoli.Text;
                            dr["Iva"] = iva.Text.Trim() == "" ? (decimal)0 : Math.Round(Convert.ToDecimal(iva.Text), 2, MidpointRounding.AwayFromZero);
                            // Same rule for IVA: amount "22" with rate "22" stores 22.00 and
                            // 22.00, while a blank amount forces the stored rate to 0.
                            if (Convert.ToDecimal(dr["Iva"]) != (decimal)0)
                            {
                                dr["AliquotaPercentualeIva"] = aliquotapercentualeiva.Text.Trim() == "" ? (decimal)0 : Math.Round(Convert.ToDecimal(aliquotapercentualeiva.Text), 2, MidpointRounding.AwayFromZero);
                            }
                            else
                            {
                                dr["AliquotaPercentualeIva"] = 0;
                            }
                            dr["IdPianoContiFinIva"] = _IdPianoContiFinIva;
                            dr["IvaCapitoli"] = ivacapitoli.Text.Trim();
                            dr["DescIvaCapitoli"] = DescIvaCapitoli.Text;
                            dr["Spese"] = spese.Text.Trim() == "" ? (decimal)0 : Math.Round(Convert.ToDecimal(spese.Text), 2, MidpointRounding.AwayFromZero);

                            // DataRow lookup by name falls back to a case-insensitive match, so
                            // this name reaches the same column as IdPianoContiFinSpese.
                            dr["IdPianoContiFinspese"] = _IdPianoContiFinSpese;
                            dr["SpeseCapitoli"] = spesecapitoli.Text.Trim();
                            dr["DescSpeseCapitoli"] = DescSpeseCapitoli.Text;
                            dr["Totale"] = totale.Text.Trim() == "" ? (decimal)0 : Math.Round(Convert.ToDecimal(totale.Text), 2, MidpointRounding.AwayFromZero);
                            dtbl.Rows.Add(dr);
                            // The same DataTable is assigned back as the data source after the row
                            // is added.
                            DgvDett.DataSource = dtbl;
                        }
                        else
                        {
                            // The edit path writes to index gridRowDett - 1, so gridRowDett 3
                            // updates the third row. IdDettRevMand is not written, so an edited
                            // row keeps its existing id.
                            DgvDett.Rows[gridRowDett - 1].Cells["IdCodificaDelibera"].Value = 0;
                            DgvDett.Rows[gridRowDett - 1].Cells["TipoDelibera"].Value = "";
                            DgvDett.Rows[gridRowDett - 1].Cells["DataDelibera"].Value = utilitiesSupport.normalizzacampoVuotoGrid("");
                            DgvDett.Rows[gridRowDett - 1].Cells["NumeroDelibera"].Value = 0;
                            DgvDett.Rows[gridRowDett - 1].Cells["Contratto"].Value = "";
                            DgvDett.Rows[gridRowDett - 1].Cells["Causale"].Value = causale.Text.Trim();
                            DgvDett.Rows[gridRowDett - 1].Cells["Competenza"].Value = competenza.Text.Trim() == "" ? (decimal)0 : Math.Round(Convert.ToDecimal(competenza.Text), 2, MidpointRounding.AwayFromZero);
                            DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinCompetenzaMov"].Value = _IdPianoContiFinCompetenzaMov;
                            DgvDett.Rows[gridRowDett - 1].Cells["CompetenzaCapitoli"].Value = competenzacapitoli.Text.Trim();
                            DgvDett.Rows[gridRowDett - 1].Cells["DescCompetenzaCapitoli"].Value = DescCompetenzaCapitoli.Text;
                            DgvDett.Rows[gridRowDett - 1].Cells["PercentualeCassa"].Value = percentualecassa.Text.Trim() == "" ? (decimal)0 : Math.Round(Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero);
                            // The stored amount is read back from the cell just written, and the
                            // nonzero test decides whether the rate is kept, as on the insert
                            // path.
                            if (Convert.ToDecimal(DgvDett.Rows[gridRowDett - 1].Cells["PercentualeCassa"].Value) != (decimal)0)
                            {
                                DgvDett.Rows[gridRowDett - 1].Cells["AliquotaPercentualeCassa"].Value = aliquotapercentualecassa.Text.Trim() == "" ? (decimal)0 : Math.Round(Convert.ToDecimal(aliquotapercentualecassa.Text), 2, MidpointRounding.AwayFromZero);
                            }
                            else
                            {
                                DgvDett.Rows[gridRowDett - 1].Cells["AliquotaPercentualeCassa"].Value = 0;
                            }
                            DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinPercentualeCassa"].Value = _IdPianoContiFinPercentualeCassa;
                            DgvDett.Rows[gridRowDett - 1].Cells["PercentualeCapitoli"].Value = percentualecapitoli.Text.Trim();
                            DgvDett.Rows[gridRowDett - 1].Cells["DescPercentualeCapitoli"].Value = DescPercentualeCapitoli.Text;
                            DgvDett.Rows[gridRowDett - 1].Cells["Iva"].Value = iva.Text.Trim() == "" ? (decimal)0 : Math.Round(Convert.ToDecimal(iva.Text), 2, MidpointRounding.AwayFromZero);
                            if (Convert.ToDecimal(DgvDett.Rows[gridRowDett - 1].Cells["Iva"].Value) != (decimal)0)
                            {
                                DgvDett.Rows[gridRowDett - 1].Cells["AliquotaPercentualeIva"].Value = aliquotapercentualeiva.Text.Trim() == "" ? (decimal)0 : Math.Round(Convert.ToDecimal(aliquotapercentualeiva.Text), 2, MidpointRounding.AwayFromZero);
                            }
                            else
                            {
                                DgvDett.Rows[gridRowDett - 1].Cells["AliquotaPercentualeIva"].Value = 0;
                            }
                            DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinIva"].Value = _IdPianoContiFinIva;
                            DgvDett.Rows[gridRowDett - 1].Cells["IvaCapitoli"].Value = ivacapitoli.Text.Trim();
                            DgvDett.Rows[gridRowDett - 1].Cells["DescIvaCapitoli"].Value = DescIvaCapitoli.Text;
                            DgvDett.Rows[gridRowDett - 1].Cells["Spese"].Value = spese.Text.Trim() == "" ? (decimal)0 : Math.Round(Convert.ToDecimal(spese.Text), 2, MidpointRounding.AwayFromZero);
                            DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinSpese"].Value = _IdPianoContiFinSpese;
                            DgvDett.Rows[gridRowDett - 1].Cells["SpeseCapitoli"].Value = spesecapitoli.Text.Trim();
                            DgvDett.Rows[gridRowDett - 1].Cells["DescSpeseCapitoli"].Value = DescSpeseCapitoli.Text;
                            DgvDett.Rows[gridRowDett - 1].Cells["Totale"].Value = totale.Text.Trim() == "" ? (decimal)0 : Math.Round(Convert.ToDecimal(totale.Text), 2, MidpointRounding.AwayFromZero);
                        }
                        DgvDett.Refresh();

                        // After saving, the fields are cleared with argument true in "nuovo" mode
                        // and false in any other mode.
                        if (Modalita.ToLower() == "nuovo")
                        {
                            PulisciCampiDett(true);
                        }
                        else
                        {
                            PulisciCampiDett(false);
                        }
                        DisabilitaCampiDett();
                        DgvDett.Enabled = true;
                        toolStripDett.Enabled = true;
                        // New and delete are re-enabled only in "nuovo" mode when the form was not
                        // opened through _nuovoInsDaAccImpOrdinari; elsewhere they stay as they
                        // were.
                        if (Modalita.ToLower() == "nuovo" && _nuovoInsDaAccImpOrdinari == false)
                        {
                            newtoolStripDett.Enabled = true;
                            deletetoolStripDett.Enabled = true;
                        }
                        savetoolStripDett.Enabled = false;
                        lblDettAzione.Text = "";
                        lblDettAzione.Visible = false;
                        // The movement summary is recomputed only in "nuovo" mode, after the grid
                        // holds the saved row.
                        if (Modalita.ToLower() == "nuovo")
                        {
                            AggiornaRiepilogoMovimento();
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Shows the message of any failure from validation, number conversion, chapter
                // lookup or grid writes.
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns true when controlloDatiTab accepts itemDett. Otherwise it shows the returned
        /// message and moves focus to the named control.
        /// </summary>
        private bool ControlloDatiDett(string tipoIns)
        {
            ReversaliMandati rever = new ReversaliMandati();
            string messaggio;
            string Control;
            bool focusCode;

            // itemDett must be rebuilt from the current field values before each check, which is
            // why it is filled here and not earlier.
            impostaHashTableCampiDett(tipoIns);
            if (rever.controlloDatiTab(itemDett, out messaggio, out Control, out focusCode))
            {
                return true;
            }
            MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            // Only direct children of tabPage1 are searched by name; a named control inside a
            // nested container is not focused, and false is returned either way.
            foreach (Control c in tabPage1.Controls)
            {
                if (c.Name == Control) { c.Focus(); return false; }
            }
            return false;
        }

        /// <summary>
        /// Deletes the detail row the user selected and refreshes the movement summary.
        /// </summary>
        private void deletetoolStripDett_Click(object sender, EventArgs e)
        {
            //		ELIMINA RIGA DAL DATAGRIDVIEW
            if (DgvDett.SelectedRows.Count > 0)
            {
                // Only the first entry of SelectedRows is removed, even when several rows are
                // selected.
                DgvDett.Rows.Remove(DgvDett.SelectedRows[0]);
                AggiornaRiepilogoMovimento();
            }
            else
            {
                // With no selection nothing changes, and the warning uses the form title in upper
                // case.
                System.Windows.Forms.MessageBox.Show("Nessuna riga selezionata !", this.Text.ToUpper(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Drops the entry in progress without touching grid data and restores the toolbar state
        /// that a completed save leaves.
        /// </summary>
        private void annullatoolStripDett_Click(object sender, EventArgs e)
        {
            savetoolStripDett.Enabled = false;
            // Same rule as after a save: new and delete come back only in "nuovo" mode when not
            // opened through _nuovoInsDaAccImpOrdinari.
            if (Modalita.ToLower() == "nuovo" && _nuovoInsDaAccImpOrdinari == false)
            {
                newtoolStripDett.Enabled = true;
                deletetoolStripDett.Enabled = true;
            }
            DgvDett.Enabled = true;
            toolStripDett.Enabled = true;
            lblDettAzione.Text = "";
            lblDettAzione.Visible = false;
            lblDettAzione.Enabled = true;
            // Clears the fields with argument false in every mode, unlike save, which uses true in
            // "nuovo" mode.
            PulisciCampiDett(false);
            DisabilitaCampiDett();
        }
        #endregion

    }
}
