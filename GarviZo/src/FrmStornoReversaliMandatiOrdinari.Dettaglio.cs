/*
 * Drives the detail tab of a reversal/order form, where DgvDett holds the detail rows and a set of
 * text boxes edits one row at a time. Double-clicking a row (or pressing F3) copies that row into
 * the boxes, stores its 1-based position in gridRowDett and locks the grid. The LostFocus handlers
 * then recompute the derived cassa and IVA amounts and the row total. Saving first validates
 * through StornoReversaliMandati.controlloDatiTab, then writes the boxes back into the same grid
 * row and clears and disables the boxes. In "nuovo" mode it then recomputes the movement totals,
 * the withholding and the split-IVA amounts. Cancelling restores the toolbar and clears the boxes
 * without writing anything.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using DataEntityThier;

namespace GarviZo
{
    public partial class FrmStornoReversaliMandatiOrdinari : childForm
    {
        #region Tab Dettaglio

        private void savetoolStripDett_Click(object sender, EventArgs e)
        {
            try
            {
                // gridRowDett is the selected grid row plus one, so zero means no row is loaded;
                // the validator is told "I" in that case and "M" when an existing row is being
                // changed.
                string tipoIns = "M";
                if (gridRowDett == 0) tipoIns = "I";
                // Validation runs before the confirmation prompt, so the user is only asked to
                // confirm data the check has accepted.
                if (ControlloDatiDett(tipoIns))
                {
                    if (MessageBox.Show("Conferma il salvataggio della scheda?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // When a row is loaded, its values are written back to index gridRowDett -
                        // 1. The delibera and contract cells are set to fixed empty values here
                        // and are never taken from the form.
                        if (gridRowDett == 0)
                        {
                        }
                        else
                        {
                            //modifica
                            DgvDett.Rows[gridRowDett - 1].Cells["IdCodificaDelibera"].Value = 0;
                            DgvDett.Rows[gridRowDett - 1].Cells["TipoDelibera"].Value = "";
                            DgvDett.Rows[gridRowDett - 1].Cells["DataDelibera"].Value = utilitiesSupport.normalizzacampoVuotoGrid("");
                            DgvDett.Rows[gridRowDett - 1].Cells["NumeroDelibera"].Value = 0;
                            DgvDett.Rows[gridRowDett - 1].Cells["Contratto"].Value = "";
                            DgvDett.Rows[gridRowDett - 1].Cells["Causale"].Value = causale.Text.Trim();
                            // Empty text is stored as 0, and anything else is rounded to two
                            // places with halves going away from zero, e.g. 12.345 becomes 12.35.
                            // Text that is not numeric makes Convert.ToDecimal throw, which the
                            // catch below reports.
                            DgvDett.Rows[gridRowDett - 1].Cells["Competenza"].Value = (competenza.Text.Trim() == "" ? 0 : Math.Round(Convert.ToDecimal(competenza.Text), 2, MidpointRounding.AwayFromZero));
                            DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinCompetenzaMov"].Value = _IdPianoContiFinCompetenzaMov;
                            DgvDett.Rows[gridRowDett - 1].Cells["CompetenzaCapitoli"].Value = competenzacapitoli.Text.Trim();
                            DgvDett.Rows[gridRowDett - 1].Cells["DescCompetenzaCapitoli"].Value = DescCompetenzaCapitoli.Text;
                            DgvDett.Rows[gridRowDett - 1].Cells["PercentualeCassa"].Value = (percentualecassa.Text.Trim() == "" ? 0 : Math.Round(Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero));
                            // The rate is stored only when the cassa amount is non-zero, so a row
                            // with no cassa amount always carries a zero rate whatever the rate
                            // box holds.
                            if (Convert.ToDecimal(DgvDett.Rows[gridRowDett - 1].Cells["PercentualeCassa"].Value) != 0)
                                DgvDett.Rows[gridRowDett - 1].Cells["AliquotaPercentualeCassa"].Value = (aliquotapercentualecassa.Text.Trim() == "" ? 0 : Math.Round(Convert.ToDecimal(aliquotapercentualecassa.Text), 2, MidpointRounding.AwayFromZero));
                            else
                                DgvDett.Rows[gridRowDett - 1].Cells["AliquotaPercentualeCassa"].Value = 0;
                            DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinPercentualeCassa"].Value = _IdPianoContiFinPercentualeCassa;
                            DgvDett.Rows[gridRowDett - 1].Cells["PercentualeCapitoli"].Value = percentualecapitoli.Text.Trim();
                            DgvDett.Rows[gridRowDett - 1].Cells["DescPercentualeCapitoli"].Value = DescPercentualeCapitoli.Text;
                            DgvDett.Rows[gridRowDett - 1].Cells["Iva"].Value = (iva.Text.Trim() == "" ? 0 : Math.Round(Convert.ToDecimal(iva.Text), 2, MidpointRounding.AwayFromZero));
                            // Same rule as for cassa: the IVA rate is kept only alongside a
                            // non-zero IVA amount.
                            if (Convert.ToDecimal(DgvDett.Rows[gridRowDett - 1].Cells["Iva"].Value) != 0)
                                DgvDett.Rows[gridRowDett - 1].Cells["AliquotaPercentualeIva"].Value = (aliquotapercentualeiva.Text.Trim() == "" ? 0 : Math.Round(Convert.ToDecimal(aliquotapercentualeiva.Text), 2, MidpointRounding.AwayFromZero));
                            else
                                DgvDett.Rows[gridRowDett - 1].Cells["AliquotaPercentualeIva"].Value = 0;
                            DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinIva"].Value = _IdPianoContiFinIva;
                            DgvDett.Rows[gridRowDett - 1].Cells["IvaCapitoli"].Value = ivacapitoli.Text.Trim();
                            DgvDett.Rows[gridRowDett - 1].Cells["DescIvaCapitoli"].Value = DescIvaCapitoli.Text;
                            DgvDett.Rows[gridRowDett - 1].Cells["Spese"].Value = (spese.Text.Trim() == "" ? 0 : Math.Round(Convert.ToDecimal(spese.Text), 2, MidpointRounding.AwayFromZero));
                            DgvDett.Rows[gridRowDett - 1].Cells["IdPianoContiFinSpese"].Value = _IdPianoContiFinSpese;
                            DgvDett.Rows[gridRowDett - 1].Cells["SpeseCapitoli"].Value = spesecapitoli.Text.Trim();
                            DgvDett.Rows[gridRowDett - 1].Cells["DescSpeseCapitoli"].Value = DescSpeseCapitoli.Text;
                            DgvDett.Rows[gridRowDett - 1].Cells["Totale"].Value = (totale.Text.Trim() == "" ? 0 : Math.Round(Convert.ToDecimal(totale.Text), 2, MidpointRounding.AwayFromZero));
                        }
                        // Refresh is needed so the grid repaints the cells that were just changed
                        // in code.
                        DgvDett.Refresh();
                        // In "nuovo" mode the movement summary boxes are cleared too, because
                        // AggiornaRiepilogoMovimento below rebuilds them from the grid. In other
                        // modes the summary is left as it is.
                        if (Modalita.ToLower() == "nuovo")
                        {
                            PulisciCampiDett(true);
                        }
                        else
                        {
                            PulisciCampiDett(false);
                        }
                        // After a save the form returns to browse state: boxes locked, grid usable
                        // again, save disabled until another row is loaded.
                        DisabilitaCampiDett();
                        DgvDett.Enabled = true;
                        toolStripDett.Enabled = true;
                        // New and delete are re-enabled only for a new document that was not
                        // started from an existing reversal/order (_nuovoInsDaRevMandOrdinari
                        // false). Otherwise they stay as DgvDett_DoubleClick left them, which is
                        // disabled.
                        if (Modalita.ToLower() == "nuovo" && !_nuovoInsDaRevMandOrdinari)
                        {
                            newtoolStripDett.Enabled = true;
                            deletetoolStripDett.Enabled = true;
                        }
                        savetoolStripDett.Enabled = false;
                        lblDettAzione.Text = "";
                        lblDettAzione.Visible = false;
                        if (Modalita.ToLower() == "nuovo")
                        {
                            // This must run before the split-IVA step, which copies ivamovimento,
                            // the IVA total this call has just rebuilt from every grid row.
                            AggiornaRiepilogoMovimento();
                            if (mIdMovRitenuta != 0)
                            {
                                // Only the first grid row's competenza decides the case. If it is
                                // positive and a withholding rate is set, the amount is
                                // recalculated from the rate. If it is zero or negative, the
                                // amount is forced to "0". When the rate is blank or zero, the
                                // ritenuta box is left unchanged.
                                if (Convert.ToDecimal(DgvDett.Rows[0].Cells["Competenza"].Value) > 0)
                                {
                                    if (aliquotapercentualeritenutafiscale.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualeritenutafiscale.Text) != 0)
                                    {
                                        ritenuta.Text = CalcolaImpRitenutaSuAliquota().ToString();
                                    }
                                }
                                else
                                {
                                    if (aliquotapercentualeritenutafiscale.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualeritenutafiscale.Text) != 0)
                                    {
                                        ritenuta.Text = "0";
                                    }
                                }
                                // The visible flag is reset before the net amount is recomputed,
                                // so it is clear before AggiornaImpNettoMovimento runs.
                                _bRitenutaVisualizzata = false;
                                AggiornaImpNettoMovimento();
                            }
                            if (mIdMovSplitIVA != 0)
                            {
                                // The split-IVA amount always equals the movement's total IVA, so
                                // any change to a row's IVA carries through to it on save.
                                ImpSplitIVA.Text = ivamovimento.Text;
                                _bSplitIvaVisualizzata = false;
                                AggiornaImpNettoMovimento();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception raised during validation, conversion or write-back is shown as an
                // error box, and the grid row may already be partly updated at that point.
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Returns true when the data entity accepts the detail fields. On rejection it shows the
        /// returned message and moves focus to the control whose Name matches the returned control
        /// name.
        /// </summary>
        private bool ControlloDatiDett(string tipoIns)
        {
            DataEntityThier.StornoReversaliMandati rc = new DataEntityThier.StornoReversaliMandati();
            // This runs before the check, and controlloDatiTab receives itemDett.
            impostaHashTableCampiDett(tipoIns);
            string messaggio, control; bool forcontrolNumeric;
            if (rc.controlloDatiTab(itemDett, out messaggio, out control, out forcontrolNumeric))
            {
                return true;
            }
            else
            {
                MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Only the direct children of tabPage1 are searched. If no name matches, the
                // method still returns false and focus stays where it was.
                foreach (Control cntrl in tabPage1.Controls)
                {
                    if (cntrl.Name == control)
                    {
                        cntrl.Focus();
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
        /// Discards the edit in progress: nothing is written to the grid, the toolbar and grid
        /// return to browse state, and the row boxes are cleared while the movement summary is
        /// kept.
        /// </summary>
        private void annullatoolStripDett_Click(object sender, EventArgs e)
        {
            savetoolStripDett.Enabled = false;
            // This uses the same rule as after a save: new and delete come back only for a fresh
            // "nuovo" document.
            if (Modalita.ToLower() == "nuovo" && !_nuovoInsDaRevMandOrdinari)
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
        /// Unlocks the boxes for editing the loaded row. Causale is always editable. In "nuovo"
        /// mode an amount box is unlocked only when its chapter code is filled or its amount is
        /// above zero, so zero-amount lines with no chapter stay locked. The chapter code boxes
        /// themselves are not unlocked here.
        /// </summary>
        private void AbilitaCampiDett(bool descCapitoli)
        {
            causale.Enabled = true;
            causale.BackColor = _ColorOn;
            if (Modalita.ToLower() == "nuovo")
            {
                if (competenzacapitoli.Text.Trim() != "" || Convert.ToDecimal(competenza.Text) > 0)
                {
                    competenza.Enabled = true;
                    competenza.BackColor = _ColorOn;
                }
                // Cassa and spese are editable only for a supplier (_bFornitore), and IVA
                // additionally needs _bFornSeSoggIVA.
                if (_bFornitore)
                {
                    if (percentualecapitoli.Text.Trim() != "" || Convert.ToDecimal(percentualecassa.Text) > 0)
                    {
                        aliquotapercentualecassa.Enabled = true;
                        percentualecassa.Enabled = true;
                        aliquotapercentualecassa.BackColor = _ColorOn;
                        percentualecassa.BackColor = _ColorOn;
                    }
                    if (_bFornSeSoggIVA)
                    {
                        if (ivacapitoli.Text.Trim() != "" || Convert.ToDecimal(iva.Text) > 0)
                        {
                            aliquotapercentualeiva.Enabled = true;
                            iva.Enabled = true;
                            aliquotapercentualeiva.BackColor = _ColorOn;
                            iva.BackColor = _ColorOn;
                        }
                    }
                    if (spesecapitoli.Text.Trim() != "" || Convert.ToDecimal(spese.Text) > 0)
                    {
                        spese.Enabled = true;
                        spese.BackColor = _ColorOn;
                    }
                }
            }
            // With descCapitoli true, each description is shown only when its chapter code is
            // filled. The cassa, IVA and spese descriptions also require movement type "SM".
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
        /// Locks every editable box, greys it with _ColorOff and hides all four chapter
        /// descriptions. It does not change the grid or the toolbar.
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
        /// Amount boxes go back to "0" rather than empty, so later Convert.ToDecimal calls on them
        /// get a number. Rates, codes and descriptions go back to empty.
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
            // The movement summary boxes are cleared only on request. The default true is used
            // after a save in "nuovo" mode, and false keeps the summary when cancelling or editing
            // in other modes.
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
        /// Loads the current row into the boxes and enters edit state. The Id fields for the
        /// chapters of account are updated only when their cell is non-empty, so an empty cell
        /// leaves the value from the previously loaded row in place.
        /// </summary>
        private void DgvDett_DoubleClick(object sender, EventArgs e)
        {
            // The selection is checked, but the row loaded is CurrentRow. F3 calls this handler
            // too, so the check also guards the keyboard path.
            if (DgvDett.SelectedRows.Count > 0)
            {
                DgvDett.Enabled = true;
                toolStripDett.Enabled = true;
                lblDettAzione.Visible = true;
                lblDettAzione.Text = "Modifica";
                lblDettAzione.ForeColor = System.Drawing.Color.Red;
                // Stored as index + 1 so that zero stays free to mean no row is loaded. For
                // example, the first grid row gives gridRowDett = 1.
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
                aliquotapercentualeiva.Text = DgvDett.Rows[gridRowDett - 1].Cells["AliquotaPercentualeIva"].Value.ToString();
                aliquotapercentualecassa.Text = DgvDett.Rows[gridRowDett - 1].Cells["AliquotaPercentualeCassa"].Value.ToString();
                newtoolStripDett.Enabled = false;
                savetoolStripDett.Enabled = true;
                deletetoolStripDett.Enabled = false;
                // The grid is locked while a row is being edited, so savetoolStripDett_Click
                // always writes back to the row that was loaded.
                DgvDett.Enabled = false;
                AbilitaCampiDett(true);
            }
            else
            {
                MessageBox.Show("Nessuna riga selezionata !", this.Text.ToUpper(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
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
        /// Double-click toggles the description box between normal and triple height.
        /// _elargeDescrBreveComp records the state, and the integer division brings back the exact
        /// height (for example 20 to 60 and back to 20). The three handlers below follow the same
        /// pattern.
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
        /// <summary>
        /// In "nuovo" mode with type "SM" and a supplier, a new competenza recomputes cassa and IVA
        /// from their rates. For example, competenza 1000 at a cassa rate of 4 gives cassa 40.00,
        /// and with an IVA rate of 22 gives IVA (1000 + 40) / 100 × 22 = 228.80.
        /// </summary>
        private void competenza_LostFocus(object sender, EventArgs e)
        {
            if (Modalita.ToLower() == "nuovo" && cboTipoMovimento.SelectedValue.ToString() == "SM" && _bFornitore)
            {
                // Blank input becomes "0" so the conversions below and in SommaImportiDettaglio
                // have a number to read.
                if (competenza.Text.Trim() == "") competenza.Text = "0";
                if (aliquotapercentualecassa.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualecassa.Text) > 0)
                {
                    decimal aliquota = Convert.ToDecimal(aliquotapercentualecassa.Text);
                    decimal competenzadecimal = Math.Round(Convert.ToDecimal(competenza.Text), 2, MidpointRounding.AwayFromZero);
                    percentualecassa.Text = Math.Round(Convert.ToDecimal((competenzadecimal / 100) * aliquota), 2, MidpointRounding.AwayFromZero).ToString();
                }
                if (aliquotapercentualeiva.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualeiva.Text) > 0)
                {
                    // IVA is charged only on a positive competenza, and otherwise the IVA box is
                    // set to a literal zero text.
                    if (Convert.ToDecimal(competenza.Text) > 0)
                    {
                        decimal aliquota = Convert.ToDecimal(aliquotapercentualeiva.Text);
                        decimal competenzaenetto = Math.Round(Convert.ToDecimal(competenza.Text) + Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero);
                        iva.Text = Math.Round(Convert.ToDecimal((competenzaenetto / 100) * aliquota), 2, MidpointRounding.AwayFromZero).ToString();
                    }
                    else
                    {
                        iva.Text = "0,00";
                    }
                }
            }
            // The total is refreshed in every mode, even when no derived amount was recomputed.
            totale.Text = SommaImportiDettaglio().ToString();
        }
        /// <summary>
        /// When a positive cassa rate is entered, cassa is derived from competenza and its box is
        /// locked. A blank or zero rate unlocks the box for a typed amount. Because IVA is charged
        /// on competenza plus cassa, IVA is recomputed here as well.
        /// </summary>
        private void aliquotapercentualecassa_LostFocus(object sender, EventArgs e)
        {
            if (Modalita.ToLower() == "nuovo" && cboTipoMovimento.SelectedValue.ToString() == "SM")
            {
                if (aliquotapercentualecassa.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualecassa.Text) > 0)
                {
                    decimal aliquota = Convert.ToDecimal(aliquotapercentualecassa.Text);
                    decimal competenzadecimal = Math.Round(Convert.ToDecimal(competenza.Text), 2, MidpointRounding.AwayFromZero);
                    percentualecassa.Text = Math.Round(Convert.ToDecimal((competenzadecimal / 100) * aliquota), 2, MidpointRounding.AwayFromZero).ToString();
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
                    decimal aliquota = Convert.ToDecimal(aliquotapercentualeiva.Text);
                    decimal competenzaenetto = Math.Round(Convert.ToDecimal(competenza.Text) + Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero);
                    iva.Text = Math.Round(Convert.ToDecimal((competenzaenetto / 100) * aliquota), 2, MidpointRounding.AwayFromZero).ToString();
                }
                totale.Text = SommaImportiDettaglio().ToString();
            }
        }
        /// <summary>
        /// A typed cassa amount changes the base for IVA, so IVA is recomputed as competenza plus
        /// cassa times the rate. The total is refreshed in every mode.
        /// </summary>
        private void percentualecassa_LostFocus(object sender, EventArgs e)
        {
            if (Modalita.ToLower() == "nuovo" && cboTipoMovimento.SelectedValue.ToString() == "SM")
            {
                if (aliquotapercentualeiva.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualeiva.Text) > 0)
                {
                    if (Convert.ToDecimal(competenza.Text) > 0)
                    {
                        decimal aliquota = Convert.ToDecimal(aliquotapercentualeiva.Text);
                        decimal competenzaenetto = Math.Round(Convert.ToDecimal(competenza.Text) + Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero);
                        iva.Text = Math.Round(Convert.ToDecimal((competenzaenetto / 100) * aliquota), 2, MidpointRounding.AwayFromZero).ToString();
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
        /// A positive IVA rate with a positive competenza derives IVA and locks its box. With a
        /// positive rate but competenza not above zero, IVA and its lock state stay as they were. A
        /// blank or zero rate unlocks the box for manual entry.
        /// </summary>
        private void aliquotapercentualeiva_LostFocus(object sender, EventArgs e)
        {
            if (Modalita.ToLower() == "nuovo" && cboTipoMovimento.SelectedValue.ToString() == "SM")
            {
                if (aliquotapercentualeiva.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualeiva.Text) > 0)
                {
                    if (Convert.ToDecimal(competenza.Text) > 0)
                    {
                        decimal aliquota = Convert.ToDecimal(aliquotapercentualeiva.Text);
                        decimal competenzaenetto = Math.Round(Convert.ToDecimal(competenza.Text) + Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero);
                        iva.Text = Math.Round(Convert.ToDecimal((competenzaenetto / 100) * aliquota), 2, MidpointRounding.AwayFromZero).ToString();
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
        /// IVA and spese are typed directly, so leaving either box only refreshes the row total.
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
        /// Sums competenza, cassa, IVA and spese as shown in the boxes, each rounded to two places,
        /// skipping blank boxes. For example, 1000 + 40 + 228.80 + 15 gives 1283.80.
        /// </summary>
        private decimal SommaImportiDettaglio()
        {
            decimal totimpcec = 0;
            if (competenza.Text.Trim() != "")
            {
                totimpcec = totimpcec + Math.Round(Convert.ToDecimal(competenza.Text), 2, MidpointRounding.AwayFromZero);
            }
            if (percentualecassa.Text.Trim() != "")
            {
                totimpcec = totimpcec + Math.Round(Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero);
            }
            if (iva.Text.Trim() != "")
            {
                totimpcec = totimpcec + Math.Round(Convert.ToDecimal(iva.Text), 2, MidpointRounding.AwayFromZero);
            }
            if (spese.Text.Trim() != "")
            {
                totimpcec = totimpcec + Math.Round(Convert.ToDecimal(spese.Text), 2, MidpointRounding.AwayFromZero);
            }
            return totimpcec;
        }
        /// <summary>
        /// Rebuilds the movement summary by summing the four amount columns over every grid row; a
        /// cell holding null counts as zero. The grand total is the sum of the four column totals.
        /// </summary>
        private void AggiornaRiepilogoMovimento()
        {
            decimal comp = 0;
            decimal perc = 0;
            decimal iv = 0;
            decimal spe = 0;
            competenzamovimento.Text = "0";
            percentualemovimento.Text = "0";
            ivamovimento.Text = "0";
            spesemovimento.Text = "0";
            foreach (DataGridViewRow row in DgvDett.Rows)
            {
                comp = comp + Convert.ToDecimal(row.Cells["Competenza"].Value);
                perc = perc + Convert.ToDecimal(row.Cells["PercentualeCassa"].Value);
                iv = iv + Convert.ToDecimal(row.Cells["Iva"].Value);
                spe = spe + Convert.ToDecimal(row.Cells["Spese"].Value);
            }
            competenzamovimento.Text = comp.ToString();
            percentualemovimento.Text = perc.ToString();
            ivamovimento.Text = iv.ToString();
            spesemovimento.Text = spe.ToString();
            totalemovimento.Text = (comp + perc + iv + spe).ToString();
            DgvDett.Refresh();
        }

        /// <summary>
        /// F2 starts a new row, F3 edits the selected one, F4 saves the whole document and F5 saves
        /// the detail row. Each key acts only when its button or the grid is enabled, so the keys
        /// follow the same state rules as the toolbar.
        /// </summary>
        private void FrmStornoReversaliMandatiOrdinari_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2 && newtoolStripDett.Enabled)
            {
                newtoolStripDett.PerformClick();
            }
            if (e.KeyCode == Keys.F3 && DgvDett.Enabled)
            {
                DgvDett_DoubleClick(sender, e);
            }
            // F4 calls Salva only when the main window's save button is enabled, and that button
            // depends on the user's rights set in setToolBarButtons.
            if (e.KeyCode == Keys.F4 && ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled)
            {
                Salva();
            }
            if (e.KeyCode == Keys.F5 && savetoolStripDett.Enabled)
            {
                savetoolStripDett.PerformClick();
            }
        }
        #endregion

        /// <summary>
        /// Opens the program's help file at this form's topic id.
        /// </summary>
        public override void HelpTopic()
        {
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, 1004.ToString());
        }
        /// <summary>
        /// Sets the main window's toolbar for this form. Every item is disabled first, so any
        /// button not listed here stays off. Close, print and help are always enabled, while save
        /// and delete depend on whether Program.userRoles grants the "storno reversali/mandati
        /// ordinari" right.
        /// </summary>
        public override void setToolBarButtons()
        {
            foreach (ToolStripItem btn in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
            {
                btn.Enabled = false;
            }

            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = new LevelSecurityUser("storno reversali/mandati ordinari", Program.userRoles, false).UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = new LevelSecurityUser("storno reversali/mandati ordinari", Program.userRoles, false).UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
        }

        /// <summary>
        /// Releases the designer components container when disposing explicitly, then lets the base
        /// form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
