/*
 * Saves a reversal of ordinary receipts or payments entered on this child form, and loads and
 * formats its detail grid. In "nuovo" mode Salva asks _dataInterface for the "LocX" operation,
 * inserts the reversal through Insert, then adds an accertamento reversal for the withholding and
 * one for the split VAT when those amounts are positive. It then realigns liquid funds and runs
 * the residual check, refreshes the opener grid, disposes the form and opens the print form. In
 * "modifica" mode it goes through Aggiorna instead. The methods share the item field table,
 * mIdRevMandStorno and DgvDett. ImpostaGrid must follow each grid binding, because it addresses
 * the bound columns by name.
 */
namespace GarviZo
{
    #region Using directives

    using System;
    using System.Windows.Forms;
    using System.Drawing;
    using DataEntityThier;
    using System.Xml.Linq;
    using System.Data;
    using System.Linq;

    #endregion

    public partial class FrmStornoReversaliMandatiOrdinari : GarviZo.childForm
    {
        #region Funzioni

        /// <summary>
        /// Returns true when validation fails, when the user declines the confirmation, when the
        /// mode is unknown and when a save completes; only the catch block returns false. Every
        /// failure inside the "nuovo" branch is turned into an exception, so the catch is its
        /// single exit for errors.
        /// </summary>
        public override bool Salva()
        {
            // Set to true only after the "LocX" call succeeds; the catch reads it to decide
            // whether to send the matching "UnlocX" call.
            bool bCheckCommit = false;
            XDocument xmlTabDaAgg = null;

            try
            {
                if (!ControlloDati())
                    return true;

                if (MessageBox.Show("Conferma salvataggio?", Text,
                    MessageBoxButtons.YesNo) !=
                    System.Windows.Forms.DialogResult.Yes) return true;

                // The mode is lower-cased first, so "Nuovo" and "NUOVO" take the same branch; any
                // other value reaches default and returns without saving.
                switch (Modalita.ToLower())
                {
                    case "nuovo":
                        {
                            // These flags are passed as the last ModifyTable argument of each
                            // insert in this branch, and all three are true here; the "LocX" call
                            // and Aggiorna pass false instead.
                            bool disableCommitOp = true;
                            bool disableCommitAccRit = true;
                            bool disableCommitAccSplitIVA = true;

                            // Blank boxes count as zero, so a blank withholding skips its
                            // accertamento insert below; other text that is not a number makes
                            // Convert.ToDecimal throw, which sends control to the catch and the
                            // unlock.
                            decimal dcRitenuta = Convert.ToDecimal(ritenuta.Text == "" ? "0" : ritenuta.Text);
                            decimal dcSplitIVA = Convert.ToDecimal(ImpSplitIVA.Text == "" ? "0" : ImpSplitIVA.Text);

                            // Nothing is written unless this "LocX" call succeeds; if it fails,
                            // the exception below is shown and no "UnlocX" follows, because
                            // bCheckCommit is still false.
                            if (_dataInterface.ModifyTable(xmlTabDaAgg, Program.idutente, "LocX", false))
                            {
                                bCheckCommit = true;

                                // The data are validated a second time after the lock, then the
                                // main row is inserted, which also sets mIdRevMandStorno for the
                                // print form. A false result from either call throws. Insert shows
                                // its own message before returning false, so the user then sees
                                // that message and the one from the catch.
                                if (ControlloDati() && Insert(disableCommitOp))
                                {
                                    // Runs only for an amount strictly above zero; zero and
                                    // negative values skip the withholding reversal entirely.
                                    if (dcRitenuta > (decimal)0)
                                    {
                                        // The data load and the field table setup must come before
                                        // the insert, which builds its XML from item.
                                        CaricaDatiAccertamentoRitenuta();

                                        impostaHashTableCampiStornoAccRitenuta();

                                        if (InsertStornoAccRitenuta(disableCommitAccRit))
                                        {

                                        }
                                        else
                                        {
                                            throw new Exception("Salvataggio non eseguito (dati Storno accertamento relativo alla ritenuta fiscale)");
                                        }
                                    }
                                    // Same sequence as for the withholding, driven by the split
                                    // VAT amount read above.
                                    if (dcSplitIVA > (decimal)0)
                                    {
                                        CaricaDatiAccertamentoSplitIVA();

                                        impostaHashTableCampiStornoAccSplitIVA();

                                        if (InsertStornoAccSplitIVA(disableCommitAccSplitIVA))
                                        {

                                        }
                                        else
                                        {
                                            throw new Exception("Salvataggio non eseguito (dati Storno accertamento relativo alla reversale scissione IVA)");
                                        }
                                    }

                                    // The movement type and mode are copied into locals here,
                                    // before Dispose below, so that the print form call does not
                                    // have to read them from the form after disposal.
                                    string sSel = cboTipoMovimento.SelectedValue.ToString();
                                    string sModalita = Modalita.ToLower();

                                    AllineamentoContabileEsercizi checkLiq = new AllineamentoContabileEsercizi();

                                    decimal dcImpTot;
                                    dcImpTot = 0;
                                    // The signed amount depends on the movement type. With "SR"
                                    // and a total of 100 it is -100. With "SM", a total of 1000, a
                                    // withholding of 200 and split VAT of 100, it is 1000 - 200 -
                                    // 100 = 700. Any other type leaves 0. Unlike the withholding,
                                    // a blank total is not defaulted, so Convert.ToDecimal throws
                                    // on it.
                                    if (sSel == "SR")
                                        dcImpTot = Convert.ToDecimal(totalemovimento.Text) * (-1);
                                    else
                                    if (sSel == "SM")
                                        dcImpTot = Convert.ToDecimal(totalemovimento.Text) - Convert.ToDecimal(ritenuta.Text.Trim() == "" ? "0" : ritenuta.Text) - Convert.ToDecimal(ImpSplitIVA.Text.Trim() == "" ? "0" : ImpSplitIVA.Text);

                                    // Receives the user, the selected payment form code and the
                                    // signed amount computed above.
                                    checkLiq.AllineamentoDisponibilitàLiquide(Program.idutente, cboFormePagamento.SelectedValue.ToString(), dcImpTot);

                                    BilancioConsuntivo bc = new BilancioConsuntivo();

                                    // The year, month, entity, user and system date all come from
                                    // the Program login state, so the check runs against the
                                    // session period and not against the movement's dates.
                                    bc.Esercizio = Program.annoAccesso;
                                    bc.Mese = Program.dataSistemaAccesso.Month;
                                    bc.IdEnte = Program.idEnteAccessoLogIn;
                                    bc.UserId = Program.idutente;
                                    bc.DataSistema = Program.dataSistemaAccesso;

                                    // Runs against mIdAccImp and the rows still bound to DgvDett,
                                    // so it has to come before the form is disposed.
                                    if (!bc.CheckAllineamentoResiduoMovimento(mIdAccImp, DgvDett, false, true, false))
                                    {

                                    }

                                    // The opener grid is refreshed only when the opener's Name is
                                    // "frmGrid"; any other opener is left as it is.
                                    if (OpenerForm.Name == "frmGrid")
                                        ((frmGrid)OpenerForm).AggiornaGrid(GridChoice);

                                    Dispose();

                                    FrmDatiStampaMovimenti form = new FrmDatiStampaMovimenti();
                                    // The print form gets the id of the reversal that Insert has
                                    // just read back.
                                    form.ShowForm(sModalita, sSel, mIdRevMandStorno, false, false, false);


                                    form.Dispose();


                                    return true;
                                }
                                else
                                {
                                    throw new Exception("Salvataggio non eseguito (dati Storno Reversali/Mandati)");
                                }

                            }
                            else
                            {
                                throw new Exception("Impossibile riservare l'ambiente per l'elaborazione");
                            }

                        }
                    // No "LocX" call is made in this branch, so bCheckCommit stays false and the
                    // catch never sends "UnlocX" for an update. Aggiorna reports its own errors,
                    // and true is returned whether or not it succeeded.
                    case "modifica":
                        {
                            if (Aggiorna())
                            {
                                Dispose();

                                if (OpenerForm.Name == "frmGrid")
                                    ((frmGrid)OpenerForm).AggiornaGrid(GridChoice);

                                FrmDatiStampaMovimenti form = new FrmDatiStampaMovimenti();
                                // Here the mode and movement type are read from item's "Modalità"
                                // and "IdTipoMovimento" entries and not from the controls, so item
                                // must hold both keys when Aggiorna returns.
                                form.ShowForm(item["Modalità"].ToString(), item["IdTipoMovimento"].ToString(), mIdRevMandStorno, false, false, false);
                                form.Dispose();
                            }
                            return true;
                        }
                    default: { return true; }
                }
            }
            catch (Exception ex)
            {
                // The lock is released only if it was obtained, and the same xmlTabDaAgg variable
                // is passed as in the "LocX" call.
                if (bCheckCommit)
                    _dataInterface.ModifyTable(xmlTabDaAgg, Program.idutente, "UnlocX", false);

                MessageBox.Show(ex.Message, "Aggiornamento dati", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

        }

        /// <summary>
        /// Builds the insert XML from item, writes it through ModifyTable and reads back the new
        /// reversal id into mIdRevMandStorno. XML generation errors are shown from sMessaggio; a
        /// write failure or an exception also ends in false, so the method never throws to Salva.
        /// </summary>
        bool Insert(bool bDisableCommit)
        {
            StornoReversaliMandati storno;
            XDocument xmlTabDaAgg;
            string sMessaggio;

            try
            {
                storno = new StornoReversaliMandati();

                if (storno.generaXmlInsert(item, out xmlTabDaAgg, out sMessaggio))
                {
                    if (_dataInterface.ModifyTable(xmlTabDaAgg, Program.idutente, "ReversaliMandatiStorno", bDisableCommit))
                    {
                        // Finds the first descendant whose "name" attribute is
                        // "ReversaliMandatiStorno". If none exists, the exception below is caught
                        // locally, shown, and false is returned.
                        XElement indexTableStorno = xmlTabDaAgg.Descendants().Where(x => (string)x.Attribute("name") ==
                                              "ReversaliMandatiStorno").FirstOrDefault();

                        if (indexTableStorno == null)
                        {
                            throw new Exception("Impossibile determinare l'id dello storno reversale mandato");
                        }

                        // DictInt is searched by the element's tag name, not by its "name"
                        // attribute. If no key matches, FirstOrDefault gives a default pair and
                        // its default Value is stored as the id.
                        mIdRevMandStorno = _dataInterface.DictInt.
                                              Where(x => (string)x.Key == indexTableStorno.Name).
                                              FirstOrDefault().Value;

                        return true;

                    }
                }
                else MessageBox.Show(sMessaggio, Text,
                                      MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Inserimento dati in archivio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Follows the same pattern as Insert, with StornoAccertamentiImpegni building the XML from
        /// item. It uses the same "ReversaliMandatiStorno" operation name and reads no id back.
        /// What it inserts depends on what the two preceding calls in Salva put into item.
        /// </summary>
        bool InsertStornoAccRitenuta(bool bDisableCommit)
        {
            try
            {
                StornoAccertamentiImpegni storno = new StornoAccertamentiImpegni();

                XDocument xmlTabDaAgg;
                string sMessaggio;

                if (storno.generaXmlInsert(item, out xmlTabDaAgg, out sMessaggio))
                {
                    if (_dataInterface.ModifyTable(xmlTabDaAgg, Program.idutente, "ReversaliMandatiStorno", bDisableCommit))
                    {
                        return true;
                    }
                }
                else MessageBox.Show(sMessaggio, Text,
                                      MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Inserimento dati in archivio", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
        }

        /// <summary>
        /// Has the same body as InsertStornoAccRitenuta; the two differ only in the contents of
        /// item at the time of the call, which Salva prepares with the split VAT load and field
        /// setup just before.
        /// </summary>
        bool InsertStornoAccSplitIVA(bool bDisableCommit)
        {
            try
            {
                StornoAccertamentiImpegni storno = new StornoAccertamentiImpegni();

                XDocument xmlTabDaAgg;
                string sMessaggio;

                if (storno.generaXmlInsert(item, out xmlTabDaAgg, out sMessaggio))
                {
                    if (_dataInterface.ModifyTable(xmlTabDaAgg, Program.idutente, "ReversaliMandatiStorno", bDisableCommit))
                    {
                        return true;
                    }
                }
                else MessageBox.Show(sMessaggio, Text,
                                      MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Inserimento dati in archivio", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
        }

        /// <summary>
        /// Rebuilds item with impostaHashTableCampi before generating the update, which takes both
        /// item and the loaded row dr. It writes with the commit flag false and returns false on a
        /// generation error, a write failure or an exception, each of them already shown to the
        /// user.
        /// </summary>
        bool Aggiorna()
        {
            try
            {
                StornoReversaliMandati storno = new StornoReversaliMandati();
                impostaHashTableCampi();

                XDocument xmlTabDaAgg;
                string sMessaggio;
                if (storno.generaXmlUpdate(item, dr, out xmlTabDaAgg, out sMessaggio))
                {
                    if (_dataInterface.ModifyTable(xmlTabDaAgg, Program.idutente, "ReversaliMandatiStorno", false))
                    {
                        return true;
                    }
                }
                else MessageBox.Show(sMessaggio, Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Aggiornamento dati in archivio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Deletion is not available: it always shows the error message, returns true and changes
        /// nothing.
        /// </summary>
        public override bool Elimina()
        {
            MessageBox.Show("Funzione non attiva.",
                            "Elimina", MessageBoxButtons.OK, MessageBoxIcon.Error);

            return true;
        }

        #region Grid And Search

        /// <summary>
        /// Loads the detail rows of the reversal identified by mIdRevMandStorno and binds them to
        /// DgvDett. In "modifica" mode it also copies the resolution and contract fields of the
        /// first row into the header controls. Any error, including an empty result in "modifica"
        /// mode where Rows[0] is read, is rethrown as a plain Exception with a prefixed message, so
        /// the original exception type is not kept.
        /// </summary>
        void CaricaDettaglio()
        {
            DataTable dTable;
            DataRow drSel1;
            GridDetailsQuery gridDetailsQuery = new GridDetailsQuery();
            gridDetailsQuery.StornoReversaliMandatiOrdinariGridDetail(mIdRevMandStorno.ToString());

            try
            {
                dTable = _dataInterface.returnData(gridDetailsQuery.itemName,
                                                  gridDetailsQuery.tableName,
                                                  gridDetailsQuery.whereCond,
                                                  gridDetailsQuery.orderBy);

                // The source is cleared first so that binding the new table rebuilds the columns
                // from it.
                DgvDett.DataSource = null;
                DgvDett.DataSource = dTable;

                // Must follow the binding, because ImpostaGrid indexes the columns by name and
                // throws if any of them is missing from the returned table.
                ImpostaGrid();
                ImpostaCampiDett();

                if (Modalita.ToLower() == "modifica")
                {
                    drSel1 = dTable.Rows[0];
                    // The combo is set only for a non-empty resolution id, otherwise it keeps its
                    // current selection.
                    if (drSel1["IdCodificaDelibera"].ToString() != "")
                    {
                        cboTipoDelibera.SelectedValue = drSel1["IdCodificaDelibera"];
                    }
                    numerodelibera.Text = drSel1["NumeroDelibera"].ToString();
                    datadelibera.Text = drSel1["DataDelibera"].ToString();
                    contratto.Text = drSel1["Contratto"].ToString();

                    AggiornaRiepilogoMovimento();
                }
            }
            catch (Exception ex)
            {
                string sMessagge = "Elenco dettaglio storno" + "\r\n";
                throw new Exception(sMessagge + ex.Message);
            }
        }

        /// <summary>
        /// Does the same as CaricaDettaglio, but the source rows are keyed by mIdRevMand and the
        /// movement summary is always refreshed, whatever the mode.
        /// </summary>
        void CaricaDettaglioDaRevMandOrdinari()
        {
            DataTable dTable;

            GridDetailsQuery gridDetailsQuery = new GridDetailsQuery();
            gridDetailsQuery.ReversaliMandatiOrdinariPerStornoGridDetail(mIdRevMand.ToString());

            try
            {
                dTable = _dataInterface.returnData(gridDetailsQuery.itemName,
                                                  gridDetailsQuery.tableName,
                                                  gridDetailsQuery.whereCond,
                                                  gridDetailsQuery.orderBy);

                DgvDett.DataSource = null;
                DgvDett.DataSource = dTable;

                ImpostaGrid();
                ImpostaCampiDett();

                AggiornaRiepilogoMovimento();
            }
            catch (Exception ex)
            {
                string sMessagge = "Elenco dettaglio" + "\r\n";
                throw new Exception(sMessagge + ex.Message);
            }
        }

        #endregion

        /// <summary>
        /// Formats the detail grid based on the movement type. For "SM" the main amount is labelled
        /// as taxable and the fund, VAT and expense columns stay visible; for every other type they
        /// are hidden. The labels for those columns are still set in both cases. Every column named
        /// here must be present in the bound table.
        /// </summary>
        private void ImpostaGrid()
        {
            if (cboTipoMovimento.SelectedValue.ToString() == "SM")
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

            // IdDettRevMandStorno is touched only in "modifica" mode and IdDettAccImp only in
            // "nuovo" mode, so the table loaded in the other mode does not need that column.
            if (Modalita.ToLower() == "modifica")
            {
                DgvDett.Columns["IdDettRevMandStorno"].Visible = false;
            }

            DgvDett.Columns["IdDettRevMand"].Visible = false;

            DgvDett.Columns["IdCodificaDelibera"].Visible = false;
            DgvDett.Columns["TipoDelibera"].Visible = false;
            DgvDett.Columns["DataDelibera"].Visible = false;
            DgvDett.Columns["NumeroDelibera"].Visible = false;

            DgvDett.Columns["Contratto"].Visible = false;

            if (Modalita.ToLower() == "nuovo")
            {
                DgvDett.Columns["IdDettAccImp"].Visible = false;
            }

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

            // The remainder columns are hidden when the detail comes from ordinary receipts and
            // payments.
            if (_nuovoInsDaRevMandOrdinari)
            {
                DgvDett.Columns["RimanenzaCompetenza"].Visible = false;
                DgvDett.Columns["RimanenzaPercentuale"].Visible = false;
                DgvDett.Columns["RimanenzaIva"].Visible = false;
                DgvDett.Columns["RimanenzaSpese"].Visible = false;
            }

            if (cboTipoMovimento.SelectedValue.ToString() == "SR")
            {
                // Integer division gives two thirds of the grid width, for example 900 px becomes
                // 600, and only for "SR".
                DgvDett.Columns["Causale"].Width = (DgvDett.Width * 2) / 3;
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

            DgvDett.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("Cambria", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            DgvDett.DefaultCellStyle.Font = new Font(DefaultFont, FontStyle.Bold);
            DgvDett.ColumnHeadersDefaultCellStyle.BackColor = Color.Gainsboro;
            // Turning off the header visual styles is what lets the Gainsboro back colour and the
            // custom header styles set here take effect.
            DgvDett.EnableHeadersVisualStyles = false;

            DataGridViewColumn columnOperazione;

            // Each column has the same fore colour for its header and its cells: description dark
            // blue, amounts black, chapter columns dark cyan, rate columns crimson.
            columnOperazione = DgvDett.Columns["Causale"];
            columnOperazione.HeaderCell.Style.ForeColor = Color.DarkBlue;
            DgvDett.Columns["Causale"].DefaultCellStyle.ForeColor = Color.DarkBlue;

            columnOperazione = DgvDett.Columns["Competenza"];
            columnOperazione.HeaderCell.Style.ForeColor = Color.Black;
            DgvDett.Columns["Competenza"].DefaultCellStyle.ForeColor = Color.Black;

            columnOperazione = DgvDett.Columns["CompetenzaCapitoli"];
            columnOperazione.HeaderCell.Style.ForeColor = Color.DarkCyan;
            DgvDett.Columns["CompetenzaCapitoli"].DefaultCellStyle.ForeColor = Color.DarkCyan;

            columnOperazione = DgvDett.Columns["AliquotaPercentualeCassa"];
            columnOperazione.HeaderCell.Style.ForeColor = Color.Crimson;
            DgvDett.Columns["AliquotaPercentualeCassa"].DefaultCellStyle.ForeColor = Color.Crimson;

            columnOperazione = DgvDett.Columns["PercentualeCassa"];
            columnOperazione.HeaderCell.Style.ForeColor = Color.Black;
            DgvDett.Columns["PercentualeCassa"].DefaultCellStyle.ForeColor = Color.Black;

            columnOperazione = DgvDett.Columns["PercentualeCapitoli"];
            columnOperazione.HeaderCell.Style.ForeColor = Color.DarkCyan;
            DgvDett.Columns["PercentualeCapitoli"].DefaultCellStyle.ForeColor = Color.DarkCyan;

            columnOperazione = DgvDett.Columns["AliquotaPercentualeIva"];
            columnOperazione.HeaderCell.Style.ForeColor = Color.Crimson;
            DgvDett.Columns["AliquotaPercentualeIva"].DefaultCellStyle.ForeColor = Color.Crimson;

            columnOperazione = DgvDett.Columns["Iva"];
            columnOperazione.HeaderCell.Style.ForeColor = Color.Black;
            DgvDett.Columns["Iva"].DefaultCellStyle.ForeColor = Color.Black;

            columnOperazione = DgvDett.Columns["IvaCapitoli"];
            columnOperazione.HeaderCell.Style.ForeColor = Color.DarkCyan;
            DgvDett.Columns["IvaCapitoli"].DefaultCellStyle.ForeColor = Color.DarkCyan;

            columnOperazione = DgvDett.Columns["Spese"];
            columnOperazione.HeaderCell.Style.ForeColor = Color.Black;
            DgvDett.Columns["Spese"].DefaultCellStyle.ForeColor = Color.Black;

            columnOperazione = DgvDett.Columns["SpeseCapitoli"];
            columnOperazione.HeaderCell.Style.ForeColor = Color.DarkCyan;
            DgvDett.Columns["SpeseCapitoli"].DefaultCellStyle.ForeColor = Color.DarkCyan;

            columnOperazione = DgvDett.Columns["Totale"];
            columnOperazione.HeaderCell.Style.ForeColor = Color.Black;
            DgvDett.Columns["Totale"].DefaultCellStyle.ForeColor = Color.Black;

            DgvDett.Refresh();
        }



        /// <summary>
        /// Clears the detail input fields through PulisciCampiDett(true), then enables the grid and
        /// its toolbar.
        /// </summary>
        void ImpostaCampiDett()
        {
            PulisciCampiDett(true);

            DgvDett.Enabled = true;
            toolStripDett.Enabled = true;
        }

        /// <summary>
        /// Clears itemDett first, so every call leaves exactly these four entries: the table name,
        /// the trimmed description, the lower-cased form mode and the insert type passed in.
        /// </summary>
        void impostaHashTableCampiDett(string tipoIns)
        {
            itemDett.Clear();
            itemDett.Add("Tab", "DettaglioReversaliMandatiStorno");
            itemDett.Add("causale", causale.Text.Trim());
            itemDett.Add("ModalitàForm", Modalita.ToLower());
            itemDett.Add("TipoIns", tipoIns);
        }

        void newtoolStripDett_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Fills in the fund and VAT rates valid on the session date, and only for a supplier. A
        /// rate is applied, and its amount box disabled and greyed, only when exactly one table row
        /// matches; with zero or several rows the fields are left as they are. The VAT rate is read
        /// only when _bFornSeSoggIVA is set.
        /// </summary>
        void CaricaPercentuali()
        {
            if (!_bFornitore) return;

            string sDtMovGen = utilitiesSupport.normalize(Program.dataSistemaAccesso.ToShortDateString(), "datenull");
            // The normalized session date is placed directly into the condition, and the same
            // condition is used for both rate tables.
            string sWhere = sDtMovGen + " Between DataDecorrenza And DataTermine";
            DataTable dti = new DataTable();

            dti = _dataInterface.returnData("Aliquota", "TabellaAliquotePercentuale", sWhere, "");
            if (dti.Rows.Count == 1)
            {
                aliquotapercentualecassa.Text = dti.Rows[0]["Aliquota"].ToString();

                percentualecassa.Enabled = false;
                percentualecassa.BackColor = _ColorOff;
            }

            if (_bFornSeSoggIVA)
            {
                dti = new DataTable();
                dti = _dataInterface.returnData("Aliquota", "TabellaAliquoteIVA", sWhere, "");

                if (dti.Rows.Count == 1)
                {
                    aliquotapercentualeiva.Text = dti.Rows[0]["Aliquota"].ToString();

                    iva.Enabled = false;
                    iva.BackColor = _ColorOff;
                }
            }
        }

        #endregion
    }
}
