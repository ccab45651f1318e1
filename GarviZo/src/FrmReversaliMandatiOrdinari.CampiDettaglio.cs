/*
 * Runs the detail panel of the form: it turns the detail input fields on and off, loads a grid row
 * into them for editing, looks up chapter codes to show their short descriptions, and recomputes
 * amounts as the user leaves each field. The amount handlers feed each other: the cassa amount is
 * added to competenza to form the IVA base, and all four amounts go through SommaImportiDettaglio
 * into totale. AggiornaRiepilogoMovimento then sums every grid row into the movement summary
 * fields. Each code lookup puts a one-letter mastro, taken from cboTipoMovimento, in front of the
 * typed code and matches it against recPconti.ListCapitoli. The key handler and toolbar overrides
 * map function keys and the shared MDI toolbar buttons onto these actions.
 */
using System;
using System.Windows.Forms;
using DataEntityThier;
using ReportThier;
using System.Drawing;
using GarviZo;

namespace GarviZo
{
    public partial class FrmReversaliMandatiOrdinari : childForm
    {
        #region CODICE GRIDVIEW DETTAGLIO

        /// <summary>
        /// Only ever enables fields, so it relies on DisabilitaCampiDett to lock them again.
        /// causale is enabled in every mode. The amount and chapter fields open only in "nuovo"
        /// mode, and the four chapter code fields stay locked when _nuovoInsDaAccImpOrdinari is
        /// set. The cassa, percentage and spese fields also need _bFornitore, and the IVA fields
        /// additionally need _bFornSeSoggIVA. When descCapitoli is true, each description label is
        /// shown only if its code field already holds text.
        /// </summary>
        private void AbilitaCampiDett(bool descCapitoli)
        {
            causale.Enabled = true;
            causale.BackColor = _ColorOn;

            // The mode check is case-insensitive, so "Nuovo" and "NUOVO" both count as new-entry
            // mode.
            if (Modalita.ToLower() == "nuovo")
            {
                if (!_nuovoInsDaAccImpOrdinari)
                {
                    competenzacapitoli.Enabled = true;
                    competenzacapitoli.BackColor = _ColorOn;
                }
                competenza.Enabled = true;
                competenza.BackColor = _ColorOn;
                if (_bFornitore)
                {
                    aliquotapercentualecassa.Enabled = true;
                    aliquotapercentualecassa.BackColor = _ColorOn;

                    if (!_nuovoInsDaAccImpOrdinari)
                    {
                        percentualecapitoli.Enabled = true;
                        percentualecapitoli.BackColor = _ColorOn;
                    }
                    percentualecassa.Enabled = true;
                    percentualecassa.BackColor = _ColorOn;
                    if (_bFornSeSoggIVA)
                    {
                        aliquotapercentualeiva.Enabled = true;
                        aliquotapercentualeiva.BackColor = _ColorOn;
                        if (!_nuovoInsDaAccImpOrdinari)
                        {
                            ivacapitoli.Enabled = true;
                            ivacapitoli.BackColor = _ColorOn;
                        }
                        iva.Enabled = true;
                        iva.BackColor = _ColorOn;
                    }
                    if (!_nuovoInsDaAccImpOrdinari)
                    {
                        spesecapitoli.Enabled = true;
                        spesecapitoli.BackColor = _ColorOn;
                    }
                    spese.Enabled = true;
                    spese.BackColor = _ColorOn;
                }
            }
            if (descCapitoli)
            {
                if (competenzacapitoli.Text.Trim() != "")
                    DescCompetenzaCapitoli.Visible = true;
                // Only the competenza description is shown for every movement type; the
                // percentage, IVA and spese descriptions are shown only when the selected movement
                // type is "M".
                if (cboTipoMovimento.SelectedValue.ToString() == "M")
                {
                    if (percentualecapitoli.Text.Trim() != "") DescPercentualeCapitoli.Visible = true;
                    if (ivacapitoli.Text.Trim() != "") DescIvaCapitoli.Visible = true;
                    if (spesecapitoli.Text.Trim() != "") DescSpeseCapitoli.Visible = true;
                }
            }
        }

        /// <summary>
        /// Counterpart of AbilitaCampiDett: it locks all eleven detail inputs with _ColorOff and
        /// hides all four chapter description labels whatever their content, so the next
        /// AbilitaCampiDett call starts from a fully locked panel.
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
        /// Code and description fields are emptied, while amount fields are set to "0" so that
        /// SommaImportiDettaglio and the LostFocus calculations read a number rather than an empty
        /// string. Passing riepilogoMovim = false keeps the movement summary (the totals across all
        /// grid rows) and clears only the single-row inputs.
        /// </summary>
        private void PulisciCampiDett(bool riepilogoMovim = true)
        {
            causale.Text = "";
            AzzeraVariabiliIdCapitolo();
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
        /// Loads the selected grid row into the detail inputs for editing. The row is read through
        /// CurrentRow, and its index is stored 1-based in gridRowDett, so row 0 is stored as 1 and
        /// every read below subtracts 1. Afterwards the grid, "new" and "delete" are locked and
        /// only "save" stays available, so the user must save the edited row before picking
        /// another.
        /// </summary>
        private void DgvDett_DoubleClick(object sender, EventArgs e)
        {
            if (DgvDett.SelectedRows.Count > 0)
            {
                // In new-entry mode, once a withholding chapter or a split-IVA chapter has been
                // set (a non-zero id), the detail can no longer be edited and the handler stops
                // before it changes any field.
                if (Modalita.ToLower() == "nuovo")
                {
                    if (_IdCapitoloRitenuta != 0)
                    {
                        MessageBox.Show("Impossibile modificare il dettaglio dopo" + Environment.NewLine + "aver acquisito i dati per la ritenuta fiscale !", this.Text.ToUpper(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    if (_IdCapitoloSplitIVA != 0)
                    {
                        MessageBox.Show("Impossibile modificare il dettaglio dopo" + Environment.NewLine + "aver salvato i dati sul pannello split IVA !", this.Text.ToUpper(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                DgvDett.Enabled = true;
                toolStripDett.Enabled = true;
                lblDettAzione.Visible = true;
                lblDettAzione.Text = "Modifica";
                lblDettAzione.ForeColor = Color.Red;
                gridRowDett = DgvDett.CurrentRow.Index + 1;
                causale.Text = DgvDett.Rows[gridRowDett - 1].Cells["Causale"].Value.ToString();
                competenza.Text = DgvDett.Rows[gridRowDett - 1].Cells["Competenza"].Value.ToString();
                // The plan-of-accounts id fields are overwritten only when the cell text is
                // non-empty; an empty cell leaves the field with whatever value it held before.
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
                // Blocks new and delete and enables save while a row is under edit; the final
                // AbilitaCampiDett(true) also reveals the description labels for the chapter codes
                // that were just loaded.
                newtoolStripDett.Enabled = false;
                savetoolStripDett.Enabled = true;
                deletetoolStripDett.Enabled = false;
                DgvDett.Enabled = false;
                AbilitaCampiDett(true);
            }
            else
            {
                MessageBox.Show("Nessuna riga selezionata !", this.Text.ToUpper(), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Resolves the typed competenza chapter code to its short description. Movement type "R"
        /// uses mastro "E" and any other type uses "U", so code "101" with type "R" is searched as
        /// "E101" against each chapter's trimmed Mastro plus Codice, ignoring case. An empty field
        /// hides the label, no match shows "CAPITOLO NON TROVATO", and any exception clears the
        /// label and reports the error.
        /// </summary>
        private void competenzacapitoli_LostFocus(object sender, EventArgs e)
        {
            try
            {
                DescCompetenzaCapitoli.Text = "";
                if (competenzacapitoli.Text.Trim() != "")
                {
                    string mastro = cboTipoMovimento.SelectedValue.ToString() == "R" ? "E" : "U";
                    // List.Find returns the first match, so if several chapters share the same
                    // mastro and code, the earliest one in ListCapitoli supplies the description.
                    EntityCapitolo recCapitolo = recPconti.ListCapitoli.Find(x => (mastro + competenzacapitoli.Text.Trim()).Equals(x.Mastro.Trim() + x.Codice.Trim(), StringComparison.OrdinalIgnoreCase));
                    if (recCapitolo == null)
                    {
                        DescCompetenzaCapitoli.Text = "CAPITOLO NON TROVATO";
                    }
                    else
                    {
                        DescCompetenzaCapitoli.Text = recCapitolo.DescrizioneBreve;
                    }
                    DescCompetenzaCapitoli.Visible = true;
                }
                else
                {
                    DescCompetenzaCapitoli.Visible = false;
                }
            }
            catch (Exception ex)
            {
                DescCompetenzaCapitoli.Text = "";
                string messaggioRitorno = "Errore nella ricerca del codice capitolo competenza in archivio:";
                MessageBox.Show(messaggioRitorno + Environment.NewLine + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same lookup as for competenza, applied to the percentage chapter code and its
        /// DescPercentualeCapitoli label: "R" maps to mastro "E", anything else to "U", with a
        /// case-insensitive match and a not-found text.
        /// </summary>
        private void percentualecapitoli_LostFocus(object sender, EventArgs e)
        {
            try
            {
                DescPercentualeCapitoli.Text = "";
                if (percentualecapitoli.Text.Trim() != "")
                {
                    string mastro = cboTipoMovimento.SelectedValue.ToString() == "R" ? "E" : "U";
                    EntityCapitolo recCapitolo = recPconti.ListCapitoli.Find(x => (mastro + percentualecapitoli.Text.Trim()).Equals(x.Mastro.Trim() + x.Codice.Trim(), StringComparison.OrdinalIgnoreCase));
                    if (recCapitolo == null)
                    {
                        DescPercentualeCapitoli.Text = "CAPITOLO NON TROVATO";
                    }
                    else
                    {
                        DescPercentualeCapitoli.Text = recCapitolo.DescrizioneBreve;
                    }
                    DescPercentualeCapitoli.Visible = true;
                }
                else
                {
                    DescPercentualeCapitoli.Visible = false;
                }
            }
            catch (Exception ex)
            {
                DescPercentualeCapitoli.Text = "";
                string messaggioRitorno = "Errore nella ricerca del codice capitolo percentuale in archivio:";
                MessageBox.Show(messaggioRitorno + Environment.NewLine + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same lookup as for competenza, applied to the IVA chapter code; the label is hidden when
        /// the field is empty and shows "CAPITOLO NON TROVATO" when no chapter matches.
        /// </summary>
        private void ivacapitoli_LostFocus(object sender, EventArgs e)
        {
            try
            {
                DescIvaCapitoli.Text = "";
                if (ivacapitoli.Text.Trim() != "")
                {
                    string mastro = cboTipoMovimento.SelectedValue.ToString() == "R" ? "E" : "U";
                    EntityCapitolo recCapitolo = recPconti.ListCapitoli.Find(x => (mastro + ivacapitoli.Text.Trim()).Equals(x.Mastro.Trim() + x.Codice.Trim(), StringComparison.OrdinalIgnoreCase));
                    if (recCapitolo == null)
                    {
                        DescIvaCapitoli.Text = "CAPITOLO NON TROVATO";
                    }
                    else
                    {
                        DescIvaCapitoli.Text = recCapitolo.DescrizioneBreve;
                    }
                    DescIvaCapitoli.Visible = true;
                }
                else
                {
                    DescIvaCapitoli.Visible = false;
                }
            }
            catch (Exception ex)
            {
                DescIvaCapitoli.Text = "";
                string messaggioRitorno = "Errore nella ricerca del codice capitolo iva in archivio:";
                MessageBox.Show(messaggioRitorno + Environment.NewLine + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same lookup as for competenza, applied to the spese chapter code; any exception from the
        /// lookup clears DescSpeseCapitoli and shows the error in a message box.
        /// </summary>
        private void spesecapitoli_LostFocus(object sender, EventArgs e)
        {
            try
            {
                DescSpeseCapitoli.Text = "";
                if (spesecapitoli.Text.Trim() != "")
                {
                    string mastro = cboTipoMovimento.SelectedValue.ToString() == "R" ? "E" : "U";
                    EntityCapitolo recCapitolo = recPconti.ListCapitoli.Find(x => (mastro + spesecapitoli.Text.Trim()).Equals(x.Mastro.Trim() + x.Codice.Trim(), StringComparison.OrdinalIgnoreCase));
                    if (recCapitolo == null)
                    {
                        DescSpeseCapitoli.Text = "CAPITOLO NON TROVATO";
                    }
                    else
                    {
                        DescSpeseCapitoli.Text = recCapitolo.DescrizioneBreve;
                    }
                    DescSpeseCapitoli.Visible = true;
                }
                else
                {
                    DescSpeseCapitoli.Visible = false;
                }
            }
            catch (Exception ex)
            {
                DescSpeseCapitoli.Text = "";
                string messaggioRitorno = "Errore nella ricerca del codice capitolo spese in archivio:";
                MessageBox.Show(messaggioRitorno + Environment.NewLine + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Opens the budget search dialog filtered by the mastro derived from the movement type.
        /// When a chapter is chosen, the code without its first character is written back to the
        /// field, because the LostFocus lookups add the one-letter mastro themselves. The
        /// description comes from the dialog directly, so no separate lookup is needed, and the
        /// dialog is disposed either way.
        /// </summary>
        private void competenzacapitoli_DoubleClick(object sender, EventArgs e)
        {
            FrmRicercaBilancio recBilancio = new FrmRicercaBilancio();
            recBilancio.Mastro = cboTipoMovimento.SelectedValue.ToString() == "R" ? "E" : "U";
            recBilancio.ShowDialog();
            if (recBilancio.Capitolo != null && recBilancio.Capitolo.Trim() != "")
            {
                // Substring(1) drops the first character, so a returned "E101" becomes "101", the
                // form the LostFocus lookup expects.
                competenzacapitoli.Text = recBilancio.Capitolo.Trim().Substring(1);
                DescCompetenzaCapitoli.Text = recBilancio.DescrizioneBreve.Trim();
                DescCompetenzaCapitoli.Visible = true;
            }
            recBilancio.Dispose();
        }

        /// <summary>
        /// Same search flow as for the competenza chapter, filling percentualecapitoli and its
        /// description label from the dialog's choice.
        /// </summary>
        private void percentualecapitoli_DoubleClick(object sender, EventArgs e)
        {
            FrmRicercaBilancio recBilancio = new FrmRicercaBilancio();
            recBilancio.Mastro = cboTipoMovimento.SelectedValue.ToString() == "R" ? "E" : "U";
            recBilancio.ShowDialog();
            if (recBilancio.Capitolo != null && recBilancio.Capitolo.Trim() != "")
            {
                percentualecapitoli.Text = recBilancio.Capitolo.Trim().Substring(1);
                DescPercentualeCapitoli.Text = recBilancio.DescrizioneBreve.Trim();
                DescPercentualeCapitoli.Visible = true;
            }
            recBilancio.Dispose();
        }

        /// <summary>
        /// Same search flow as for the competenza chapter, filling ivacapitoli and its description
        /// label; closing the dialog with no chapter leaves the field unchanged.
        /// </summary>
        private void ivacapitoli_DoubleClick(object sender, EventArgs e)
        {
            FrmRicercaBilancio recBilancio = new FrmRicercaBilancio();
            recBilancio.Mastro = cboTipoMovimento.SelectedValue.ToString() == "R" ? "E" : "U";
            recBilancio.ShowDialog();
            if (recBilancio.Capitolo != null && recBilancio.Capitolo.Trim() != "")
            {
                ivacapitoli.Text = recBilancio.Capitolo.Trim().Substring(1);
                DescIvaCapitoli.Text = recBilancio.DescrizioneBreve.Trim();
                DescIvaCapitoli.Visible = true;
            }
            recBilancio.Dispose();
        }

        /// <summary>
        /// Same search flow as for the competenza chapter, filling spesecapitoli and its
        /// description label, then disposing the dialog.
        /// </summary>
        private void spesecapitoli_DoubleClick(object sender, EventArgs e)
        {
            FrmRicercaBilancio recBilancio = new FrmRicercaBilancio();
            recBilancio.Mastro = cboTipoMovimento.SelectedValue.ToString() == "R" ? "E" : "U";
            recBilancio.ShowDialog();
            if (recBilancio.Capitolo != null && recBilancio.Capitolo.Trim() != "")
            {
                spesecapitoli.Text = recBilancio.Capitolo.Trim().Substring(1);
                DescSpeseCapitoli.Text = recBilancio.DescrizioneBreve.Trim();
                DescSpeseCapitoli.Visible = true;
            }
            recBilancio.Dispose();
        }

        private void DescCompetenzaCapitoli_DoubleClick(object sender, EventArgs e)
        {
            //amplia o restringi visualizzazione
            if (!_elargeDescrBreveComp)
            {
                // Triples the label height so a long description can wrap. The flag records the
                // state, so the next double-click divides by three to return to the starting
                // height.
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
            //amplia o restringi visualizzazione
            if (!_elargeDescrBrevePerc)
            {
                // Same toggle for the percentage description, tracked by its own flag so each
                // label expands independently.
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
            //amplia o restringi visualizzazione
            if (!_elargeDescrBreveIva)
            {
                // Same toggle for the IVA description, tracked by _elargeDescrBreveIva.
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
            //amplia o restringi visualizzazione
            if (!_elargeDescrBreveSpese)
            {
                // Same toggle for the spese description, tracked by _elargeDescrBreveSpese.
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
        /// In new-entry mode for movement type "M" with a supplier, it recomputes the cassa amount
        /// and then IVA from the new competenza. An empty competenza first becomes "0". Example:
        /// competenza 1000 with cassa rate 4 gives 1000 / 100 * 4 = 40.00. IVA rate 22 then gives
        /// (1000 + 40) / 100 * 22 = 228.80. The total is recalculated in every mode, even when the
        /// calculations are skipped.
        /// </summary>
        private void competenza_LostFocus(object sender, EventArgs e)
        {
            if (Modalita.ToLower() == "nuovo" && cboTipoMovimento.SelectedValue.ToString() == "M" && _bFornitore)
            {
                if (competenza.Text.Trim() == "") competenza.Text = "0";
                //ELABORAZIONE PERCENTUALE DI CASSA (SE PRESENTE)
                if (aliquotapercentualecassa.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualecassa.Text) > 0)
                {
                    decimal aliqPerc = Convert.ToDecimal(aliquotapercentualecassa.Text);
                    // Competenza is rounded to two decimals before the rate is applied, and the
                    // result is rounded again with AwayFromZero, so a half-cent always rounds up
                    // in absolute value.
                    decimal competenzat = Math.Round(Convert.ToDecimal(competenza.Text), 2, MidpointRounding.AwayFromZero);

                    percentualecassa.Text = Math.Round(Convert.ToDecimal((competenzat / 100) * aliqPerc), 2, MidpointRounding.AwayFromZero).ToString();
                }
                //ELABORAZIONE IVA (SE DEFINITA)
                if (aliquotapercentualeiva.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualeiva.Text) > 0)
                {
                    // A competenza of zero or less sets IVA to "0,00" instead of computing it from
                    // the rate.
                    if (Convert.ToDecimal(competenza.Text) > 0)
                    {
                        decimal aliqIva = Convert.ToDecimal(aliquotapercentualeiva.Text);
                        decimal compenzeperct = Math.Round(Convert.ToDecimal(competenza.Text) + Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero);

                        iva.Text = Math.Round(Convert.ToDecimal((compenzeperct / 100) * aliqIva), 2, MidpointRounding.AwayFromZero).ToString();
                    }
                    else
                    {
                        iva.Text = "0,00";
                    }
                }
            }
            //CALCOLO TOTALE
            totale.Text = SommaImportiDettaglio().ToString();
        }

        /// <summary>
        /// Recomputes the cassa amount when its rate changes and locks the amount field while a
        /// positive rate drives it. If the rate is emptied or set to zero, the field is unlocked
        /// for manual entry, and any value already there is kept. IVA is then recalculated on
        /// competenza plus the new cassa amount, here without checking that competenza is positive,
        /// and the total is refreshed only inside the new-entry, type "M" branch.
        /// </summary>
        private void aliquotapercentualecassa_LostFocus(object sender, EventArgs e)
        {
            if (Modalita.ToLower() == "nuovo" && cboTipoMovimento.SelectedValue.ToString() == "M")
            {
                //ELABORAZIONE PERCENTUALE DI CASSA (SE PRESENTE)
                if (aliquotapercentualecassa.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualecassa.Text) > 0)
                {
                    decimal aliqPerc = Convert.ToDecimal(aliquotapercentualecassa.Text);
                    decimal competenzat = Math.Round(Convert.ToDecimal(competenza.Text), 2, MidpointRounding.AwayFromZero);

                    percentualecassa.Text = Math.Round(Convert.ToDecimal((competenzat / 100) * aliqPerc), 2, MidpointRounding.AwayFromZero).ToString();

                    percentualecassa.Enabled = false;
                    percentualecassa.BackColor = _ColorOff;
                }
                else
                {
                    percentualecassa.Enabled = true;
                    percentualecassa.BackColor = _ColorOn;
                }
                //ELABORAZIONE IVA (SE DEFINITA)
                if (aliquotapercentualeiva.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualeiva.Text) > 0)
                {
                    decimal aliqIva = Convert.ToDecimal(aliquotapercentualeiva.Text);
                    decimal compenzeperct = Math.Round(Convert.ToDecimal(competenza.Text) + Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero);

                    iva.Text = Math.Round(Convert.ToDecimal((compenzeperct / 100) * aliqIva), 2, MidpointRounding.AwayFromZero).ToString();
                }
                //CALCOLO TOTALE
                totale.Text = SommaImportiDettaglio().ToString();
            }
        }

        /// <summary>
        /// Recalculates IVA from competenza plus the cassa amount the user typed. It uses the same
        /// rule as competenza_LostFocus: competenza must be positive, otherwise IVA becomes "0,00".
        /// The total is refreshed in every mode.
        /// </summary>
        private void percentualecassa_LostFocus(object sender, EventArgs e)
        {
            if (Modalita.ToLower() == "nuovo" && cboTipoMovimento.SelectedValue.ToString() == "M")
            {
                //ELABORAZIONE IVA (SE DEFINITA)
                if (aliquotapercentualeiva.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualeiva.Text) > 0)
                {
                    if (Convert.ToDecimal(competenza.Text) > 0)
                    {
                        decimal aliqIva = Convert.ToDecimal(aliquotapercentualeiva.Text);
                        decimal compenzeperct = Math.Round(Convert.ToDecimal(competenza.Text) + Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero);

                        iva.Text = Math.Round(Convert.ToDecimal((compenzeperct / 100) * Convert.ToDecimal(aliqIva)), 2, MidpointRounding.AwayFromZero).ToString();
                    }
                    else
                    {
                        iva.Text = "0,00";
                    }
                }
            }
            //CALCOLO TOTALE
            totale.Text = SommaImportiDettaglio().ToString();
        }

        /// <summary>
        /// Recomputes IVA when its rate changes and locks the IVA field only when a positive rate
        /// and a positive competenza produced a value. An empty or zero rate unlocks IVA for manual
        /// entry. A positive rate with non-positive competenza leaves the IVA field, and its
        /// enabled state, as they were.
        /// </summary>
        private void aliquotapercentualeiva_LostFocus(object sender, EventArgs e)
        {
            if (Modalita.ToLower() == "nuovo" && cboTipoMovimento.SelectedValue.ToString() == "M")
            {
                //ELABORAZIONE IVA (SE DEFINITA)
                if (aliquotapercentualeiva.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualeiva.Text) > 0)
                {
                    if (Convert.ToDecimal(competenza.Text) > 0)
                    {
                        decimal aliqIva = Convert.ToDecimal(aliquotapercentualeiva.Text);
                        decimal compenzeperct = Math.Round(Convert.ToDecimal(competenza.Text) + Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero);

                        iva.Text = Math.Round(Convert.ToDecimal((compenzeperct / 100) * aliqIva), 2, MidpointRounding.AwayFromZero).ToString();

                        iva.Enabled = false;
                        iva.BackColor = _ColorOff;
                    }
                }
                else
                {
                    iva.Enabled = true;
                    iva.BackColor = _ColorOn;
                }
                //CALCOLO TOTALE
                totale.Text = SommaImportiDettaglio().ToString();
            }
        }

        /// <summary>
        /// IVA and spese can be typed by hand, so leaving either field only refreshes the row total
        /// and recalculates nothing else.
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
        /// Sums competenza, cassa amount, IVA and spese, skipping empty fields and rounding each to
        /// two decimals with AwayFromZero. Example: 100.005 + 4 + 22.885 gives 100.01 + 4 + 22.89 =
        /// 126.90. Convert.ToDecimal reads the text with the current culture, and text that is not
        /// a number throws FormatException.
        /// </summary>
        private decimal SommaImportiDettaglio()
        {
            decimal totaled = 0;
            if (competenza.Text.Trim() != "")
            {
                totaled += Math.Round(Convert.ToDecimal(competenza.Text), 2, MidpointRounding.AwayFromZero);
            }
            if (percentualecassa.Text.Trim() != "")
            {
                totaled += Math.Round(Convert.ToDecimal(percentualecassa.Text), 2, MidpointRounding.AwayFromZero);
            }
            if (iva.Text.Trim() != "")
            {
                totaled += Math.Round(Convert.ToDecimal(iva.Text), 2, MidpointRounding.AwayFromZero);
            }
            if (spese.Text.Trim() != "")
            {
                totaled += Math.Round(Convert.ToDecimal(spese.Text), 2, MidpointRounding.AwayFromZero);
            }

            return totaled;
        }

        /// <summary>
        /// Rebuilds the movement summary by adding the Competenza, PercentualeCassa, Iva and Spese
        /// cells of every grid row. The grand total is the sum of the four column totals, so rows
        /// (100, 4, 22.88, 0) and (50, 2, 11.44, 5) give 150, 6, 34.32, 5 and a total of 195.32.
        /// The summary fields are set to "0" first, so an empty grid shows zeros rather than
        /// blanks.
        /// </summary>
        private void AggiornaRiepilogoMovimento()
        {
            decimal compt = 0;
            decimal percent = 0;
            decimal ivatt = 0;
            decimal spesett = 0;

            competenzamovimento.Text = "0";
            percentualemovimento.Text = "0";
            ivamovimento.Text = "0";
            spesemovimento.Text = "0";

            foreach (DataGridViewRow tmp in DgvDett.Rows)
            {
                compt += Convert.ToDecimal(tmp.Cells["Competenza"].Value);
                percent += Convert.ToDecimal(tmp.Cells["PercentualeCassa"].Value);
                ivatt += Convert.ToDecimal(tmp.Cells["Iva"].Value);
                spesett += Convert.ToDecimal(tmp.Cells["Spese"].Value);
            }

            competenzamovimento.Text = compt.ToString();
            percentualemovimento.Text = percent.ToString();
            ivamovimento.Text = ivatt.ToString();
            spesemovimento.Text = spesett.ToString();

            totalemovimento.Text = (compt + percent + ivatt + spesett).ToString();

            DgvDett.Refresh();
        }

        #endregion

        /// <summary>
        /// Function-key shortcuts, each gated on the same enabled state as its button: F2 starts a
        /// new detail row, F3 edits the current row while the grid is unlocked, F4 saves the whole
        /// document through the main MDI toolbar's save state, and F5 saves the detail row. Each
        /// check is a separate if, so the keys are handled independently.
        /// </summary>
        private void FrmReversaliMandatiOrdinari_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2 && newtoolStripDett.Enabled)
            {
                newtoolStripDett.PerformClick();
            }
            if (e.KeyCode == Keys.F3 && DgvDett.Enabled)
            {
                DgvDett_DoubleClick(sender, e);
            }
            if (e.KeyCode == Keys.F4 && ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled)
            {
                Salva();
            }
            if (e.KeyCode == Keys.F5 && savetoolStripDett.Enabled)
            {
                savetoolStripDett.PerformClick();
            }
        }

        #region gestione dei pulsanti della toolbar
        //funzione che apre la guida in linea tramite il tasto funzione F1
        public override void HelpTopic()
        {
            // The topic id is passed as a string because HelpNavigator.TopicId takes its parameter
            // as an object that is read as text.
            int lvlUserHelp = 1004;
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, lvlUserHelp.ToString());
        }

        /// <summary>
        /// The MDI toolbar is shared by all child forms, so every item is disabled first and then
        /// only this form's buttons are turned back on. Close, print and help are always available.
        /// Save and delete follow the user's roles for "reversali/mandati ordinari", checked
        /// through LevelSecurityUser.
        /// </summary>
        public override void setToolBarButtons()
        {
            foreach (ToolStripItem toolStripItem in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
            {
                toolStripItem.Enabled = false;
            }
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = new LevelSecurityUser("reversali/mandati ordinari", Program.userRoles, false).UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = new LevelSecurityUser("reversali/mandati ordinari", Program.userRoles, false).UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
        }
        #endregion

        /// <summary>
        /// Standard designer disposal: the components container is released only on an explicit
        /// dispose and only if it was created, and then the base form releases its own resources.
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
