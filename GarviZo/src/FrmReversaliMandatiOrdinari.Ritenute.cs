/*
 * Manages a payment-form combo, a year field, a supplier lookup and two parallel sub-entries
 * attached to the movement: a withholding (ritenuta) computed as a percentage of the first detail
 * row's Competenza, and a split-IVA amount copied from the movement's IVA total. Each sub-entry
 * has a toggle button that opens its group box, a chapter field with in-memory lookup and a search
 * dialog, and save and cancel handlers. Behaviour branches on Modalita: in "nuovo" the entries are
 * built and validated, and in "modifica" only the causale can be edited. The ids
 * _IdCapitoloRitenuta and _IdCapitoloSplitIVA act as saved markers: nonzero means the entry
 * exists. The detail toolbar is disabled on save and re-enabled only when both ids are back to
 * zero. Supplier flags set by the lookup gate whether either entry may be opened.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using DataEntityThier;

namespace GarviZo
{
    public partial class FrmReversaliMandatiOrdinari : childForm 
    {
        #region Metodi di classe e gestione comboBoxes
        /// <summary>
        /// Fills cboFormePagamento with the active payment forms of the selected year and entity,
        /// ordered by description, behind a blank entry with key 0. In "nuovo" mode it then
        /// preselects the row flagged as default. Any failure is rethrown with a context prefix.
        /// </summary>
        private void CaricaCboFormePagamento()
        {
            // Key of the default row, kept as a trimmed string; it stays empty when no row is
            // flagged.
            string IdFormePagamentoPredefinita = "";

            try
            {
                // The DataSource must be detached before Items.Clear, because WinForms rejects
                // changes to Items while a combo is data-bound.
                cboFormePagamento.DataSource = null;
                cboFormePagamento.Items.Clear();

                // SeAttiva <> 0 keeps only the active forms; year and entity come from
                // GlobalEnvironment.
                DataTable t = _dataInterface.returnData("IdFormePagamento, Descrizione, SePredefinita", "TabellaFormePagamento",
                                                        "Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " And IdEnte = " +
                                                        GlobalEnvironment.IdEnteSelezionato + " And SeAttiva <> 0", "Descrizione");
                // With no rows the combo is left unbound and empty, without even the blank entry.
                if (t.Rows.Count == 0)
                    return;

                List<MyCollection> lstCollection = new List<MyCollection>();
                // Blank placeholder at index 0 with key 0, so "nothing chosen" is a selectable
                // state.
                lstCollection.Add(new MyCollection(0, ""));

                foreach (DataRow r in t.Rows)
                {
                    lstCollection.Add(new MyCollection(r["IdFormePagamento"], r["Descrizione"].ToString().Trim()));
                    // If several rows are flagged as default, the loop keeps overwriting, so the
                    // last one in description order wins.
                    if (Convert.ToBoolean(r["SePredefinita"]))
                    {
                        IdFormePagamentoPredefinita = r["IdFormePagamento"].ToString().Trim();
                    }
                }

                cboFormePagamento.DataSource = lstCollection;
                // Key and display text are read from the getKey and getValue members of
                // MyCollection.
                cboFormePagamento.ValueMember = "getKey";
                cboFormePagamento.DisplayMember = "getValue";
                // Outside "nuovo" the combo therefore starts on the blank entry.
                cboFormePagamento.SelectedIndex = 0;

                if (Modalita == "nuovo")
                {
                    // inizializza la combo formepag da tabfp con quella predefinita se presente
                    if (IdFormePagamentoPredefinita.ToString() != "")
                    {
                        cboFormePagamento.SelectedValue = IdFormePagamentoPredefinita;
                    }
                }
            }
            catch (Exception ex)
            {
                string Msg;
                Msg = "Elenco forme pagamento\r\n";

                // Callers receive "Elenco forme pagamento" followed by the original message.
                throw new Exception(Msg + ex.Message);
            }
        }

        /// <summary>
        /// In "nuovo" mode only, the emission date field stays editable only while the year text
        /// has exactly four characters and equals Program.annoAccesso. Otherwise the date is
        /// cleared and locked. While typing, the first three keystrokes fail the length test, so
        /// the date is wiped until the fourth arrives.
        /// </summary>
        private void esercizio_TextChanged(object sender, EventArgs e)
        {
            // solo in modalità nuovo
            if (Modalita.ToLower() == "nuovo")
            {
                if (esercizio.Text.Length == 4)
                {
                    // Reached only with four characters, so Convert.ToInt32 sees a full year.
                    if (Convert.ToInt32(esercizio.Text) == Program.annoAccesso)
                    {
                        dataemissRRNuovoAccImp.ReadOnly = false;
                    }
                    else
                    {
                        dataemissRRNuovoAccImp.Text = "";
                        dataemissRRNuovoAccImp.ReadOnly = true;
                    }
                }
                else
                {
                    dataemissRRNuovoAccImp.Text = "";
                    dataemissRRNuovoAccImp.ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Resolves a supplier in two ways and copies its flags and ids into the form fields that
        /// later gate the withholding and split-IVA entries. If a code is typed, a direct lookup is
        /// tried first, and a non-empty Descrizione counts as found. Otherwise, or when nothing is
        /// found, the search dialog is shown.
        /// </summary>
        private void btnLoadFornitori_Click(object sender, EventArgs e)
        {
            FrmRicercaFornitore frm = new FrmRicercaFornitore();

            if (codicericercafornitore.Text.Trim() != "")
            {
                frm.CodRicerca = codicericercafornitore.Text.Trim();
                // Direct lookup without showing the form; the parameter is passed exactly as the
                // form expects.
                frm.RicercaFornitore(true);
                if (frm.Descrizione != "")
                {
                    descfornitore.Text = frm.Descrizione;
                    _bFornitore = true;
                    _bFornSeSoggIVA = frm.SeSoggettoIVA;
                    _bFornSeSoggRitenutaFisc = frm.SeSoggRitenutaFisc;
                    _IdPercentuale = frm.IdPercentuale;
                    _IdCodRitenuta = frm.IdRitenuteFiscali;
                    // The search form is disposed here because this path returns before the common
                    // Dispose at the end.
                    frm.Dispose();
                    return;
                }
            }

            // Cleared before the dialog opens, so a non-empty CodRicerca afterwards means the user
            // picked a supplier.
            frm.CodRicerca = "";
            frm.ShowDialog();

            if (frm.CodRicerca != "")
            {
                // This must stay first: assigning the code fires
                // codicericercafornitore_TextChanged, which in "nuovo" mode wipes the description
                // and the supplier flags. The fields set after this line survive that reset.
                codicericercafornitore.Text = frm.CodRicerca.Trim();
                descfornitore.Text = frm.Descrizione.Trim();
                _bFornitore = true;
                _bFornSeSoggIVA = frm.SeSoggettoIVA;
                _bFornSeSoggRitenutaFisc = frm.SeSoggRitenutaFisc;
                _IdPercentuale = frm.IdPercentuale;
                _IdCodRitenuta = frm.IdRitenuteFiscali;
            }
            frm.Dispose();
        }

        /// <summary>
        /// In "nuovo" mode any change to the supplier code invalidates everything derived from the
        /// previous supplier. It clears the supplier flags and ids, cancels the detail edit, blanks
        /// the totals, and removes both sub-entries. It then recalculates the net amount and
        /// reloads the detail grid. The handler runs on every keystroke as well as on programmatic
        /// assignment.
        /// </summary>
        private void codicericercafornitore_TextChanged(object sender, EventArgs e)
        {
            if (Modalita.ToLower() == "nuovo")
            {
                descfornitore.Text = "";
                _bFornitore = false;
                _bFornSeSoggIVA = false;
                _bFornSeSoggRitenutaFisc = false;
                _IdPercentuale = "";
                _IdCodRitenuta = "";

                // Runs the detail toolbar's cancel handler as if the user had clicked it.
                annullatoolStripDett.PerformClick();

                // forzo la griglia dei totali
                competenzamovimento.Text = "";
                percentualemovimento.Text = "";
                ivamovimento.Text = "";
                spesemovimento.Text = "";
                totalemovimento.Text = "";

                groupBoxInserimRitenuta.Visible = false;
                // This clears _IdCapitoloRitenuta. The toolbar is re-enabled only if the split-IVA
                // id is already zero, which the next two lines ensure.
                PulisciCampiRitenutaFiscale();
                groupBoxInserimSplitIVA.Visible = false;
                // With both ids now zero, this call re-enables toolStripDett.
                PulisciCampiSplitIVA();
                // Recomputed after both sub-entries are gone, so the net reflects neither.
                AggiornaImpNettoMovimento();

                // The detail source depends on whether this new movement is built from an
                // accertamento or impegno, as the flag name states.
                if (!_nuovoInsDaAccImpOrdinari)
                {
                    CaricaDettaglio();
                }
                else
                {
                    CaricaDettaglioDaAccImpOrdinari(false);
                }
            }
        }

        /// <summary>
        /// Loads the existing withholding movement identified by mIdMovRitenuta into the group-box
        /// fields. It joins the header, its detail rows and the chart of accounts for the chapter
        /// code. Only the first returned row is used; an empty result makes Rows[0] throw, and the
        /// error is rethrown with context.
        /// </summary>
        private void CaricaMovimRitenutaFiscale()
        {
            try
            {
                string Tabella = "ReversaliMandati Inner Join DettaglioReversaliMandati DRM On ReversaliMandati.IdRevMand = DRM.IdRevMand" +
                                 " Inner Join PianoContiFin On PianoContiFin.IdPianoContiFin = DRM.IdPianoContiFinCompetenzaMov";

                // The SQL Case maps TipoMovimento 'R' to "Reversale" and any other value to
                // "Mandato".
                DataRow myRow = _dataInterface.returnData("ReversaliMandati.Esercizio, Numero, Case TipoMovimento When 'R' Then 'Reversale' Else 'Mandato' End As DescTipoMov, " +
                                                          "DataEmissione, DRM.Causale, DRM.Competenza, DRM.IdPianoContiFinCompetenzaMov, " +
                                                          "PianoContiFin.Codice As RitenutaCapitoli, PianoContiFin.Descrizione As DescRitenutaCapitoli",
                                                          Tabella, "ReversaliMandati.IdRevMand = " + mIdMovRitenuta, "").Rows[0];

                esercizioRitenuta.Text = myRow["Esercizio"].ToString();
                numeroRitenuta.Text = myRow["Numero"].ToString();
                tipoMovimRitenuta.Text = myRow["DescTipoMov"].ToString();
                dataemissRitenuta.Text = myRow["DataEmissione"].ToString();
                causaleritenuta.Text = myRow["Causale"].ToString();
                // The saved causale is restored whenever the group is reopened in "modifica". This
                // is how cancel discards edits.
                mCausaleRitenutaSalvata = myRow["Causale"].ToString();
                ritenuta.Text = myRow["Competenza"].ToString();// è l'importo lordo della ritenuta
                // A nonzero id marks the withholding as present. The open button and
                // PulisciCampiSplitIVA read this marker.
                _IdCapitoloRitenuta = Convert.ToInt32(myRow["IdPianoContiFinCompetenzaMov"]);
                ritenutacapitoli.Text = myRow["RitenutaCapitoli"].ToString();
                DescRitenutaCapitoli.Text = myRow["DescRitenutaCapitoli"].ToString();

                // carica le % ritenuta attualmente selezionate
                aliquotapercentualeritenutafiscale.Text = DgvDett.Rows[0].Cells["AliquotaPercentualeRitenutaFiscale"].Value.ToString();

            }
            catch (Exception ex)
            {
                string Msg;

                // Callers see this prefix followed by the database message.
                Msg = "Dati movimento ritenuta fiscale\r\n";

                throw new Exception(Msg + ex.Message);
            }
        }

        /// <summary>
        /// Sets the group box ForeColor to DarkOrange. Child controls inherit ForeColor from their
        /// parent unless set, so each direct child is reset to ControlText.
        /// </summary>
        private void ImpostaGroupBoxInserimRitenuta()
        {
            // personalizza il groupbox
            groupBoxInserimRitenuta.ForeColor = Color.DarkOrange;

            // personalizza i controlli sul gbox
            foreach (Control ctrl in groupBoxInserimRitenuta.Controls)
            {
                // Without this reset the child labels and text boxes would inherit the orange
                // colour.
                ctrl.ForeColor = SystemColors.ControlText;
            }
        }

        /// <summary>
        /// Toggles the withholding group box. When it is visible, only "modifica" closes it here;
        /// in "nuovo" it must be closed through save or cancel. When it is hidden, "modifica"
        /// reopens it with only the causale editable. "nuovo" either validates and prefills a fresh
        /// entry or, if one was already saved, just shows it again.
        /// </summary>
        private void btnInsRitenuta_Click(object sender, EventArgs e)
        {
            if (groupBoxInserimRitenuta.Visible)
            {
                // chiudi
                if (Modalita.ToLower() == "modifica")
                {
                    btnInsRitenuta.Text = "Modifica Ritenuta";
                    groupBoxInserimRitenuta.Visible = false;
                }
            }
            else
            {
                //apri
                if (Modalita.ToLower() == "modifica")
                {
                    // Discards any unsaved causale edit from a previous opening.
                    causaleritenuta.Text = mCausaleRitenutaSalvata;
                    ritenutacapitoli.Enabled = false;
                    aliquotapercentualeritenutafiscale.Enabled = false;
                    ritenuta.Enabled = false;
                    ImpostaGroupBoxInserimRitenuta();
                    btnInsRitenuta.Text = "Chiudi Ritenuta";
                    groupBoxInserimRitenuta.Visible = true;
                }

                if (Modalita.ToLower() == "nuovo")
                {
                    // A zero id means no withholding has been saved yet for this new movement, so
                    // it is built from scratch.
                    if (_IdCapitoloRitenuta == 0)
                    {
                        // Both flags come from the supplier lookup; the supplier must exist and be
                        // subject to withholding.
                        if (!_bFornitore || !_bFornSeSoggRitenutaFisc)
                        {
                            MessageBox.Show("Deve essere presente un fornitore" + Environment.NewLine + "(soggetto a ritenuta fiscale)",
                                            "Ritenuta fiscale", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }

                        // Exactly one row is required because the rate is applied to row 0's
                        // Competenza only.
                        if (DgvDett.Rows.Count !=  1)
                        {
                            MessageBox.Show("Deve essere presente una (sola) riga" + Environment.NewLine + "di dettaglio nella griglia dati",
                                            "Ritenuta fiscale", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }

                        // The taxable base must be positive; zero or negative values stop the
                        // opening.
                        if (Convert.ToDecimal(DgvDett.Rows[0].Cells["Competenza"].Value) <= 0)
                        {
                            MessageBox.Show("Nella riga di dettaglio (griglia dati) deve esserci l'imponibile",
                                            "Ritenuta fiscale", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }

                        // importa la prima riga del dettaglio (causale)
                        causaleritenuta.Text = DgvDett.Rows[0].Cells["Causale"].Value.ToString();
                        // azzera l'importo ritenuta (se serve sarà ricalcolato con la percentuale presente in archivio)
                        ritenuta.Text = "0";

                        // carica la percentuale ritenuta
                        CaricaPercentualeRitenutaFiscale();

                        // carica il capitolo ritenuta predefinito dall'archivio associazione codici ritenuta fiscale
                        DescRitenutaCapitoli.Visible = false;
                        // The default chapter is looked up only when the supplier carries a
                        // withholding code id.
                        if (_IdCodRitenuta != "")
                        {
                            // If the lookup does not return exactly one row, the chapter field is
                            // left unchanged and its description stays hidden.
                            ImpostaCapitoloRitenutaFiscale();
                        }

                        ImpostaGroupBoxInserimRitenuta();
                        groupBoxInserimRitenuta.Visible = true;
                    }
                    else
                    {
                        // Reopening after a save shows the stored values unchanged.
                        DescRitenutaCapitoli.Visible = true;
                        ImpostaGroupBoxInserimRitenuta();
                        groupBoxInserimRitenuta.Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Picks the withholding rate whose validity range contains the access date. Only if
        /// exactly one rate matches does it set the rate, compute the amount and lock the amount
        /// field. With zero or several matches, the amount keeps the "0" set by the caller and
        /// stays editable.
        /// </summary>
        private void CaricaPercentualeRitenutaFiscale()
        {
            // The access date goes through utilitiesSupport.normalize. SQL Between is inclusive,
            // so a rate is valid on both DataDecorrenza and DataTermine.
            string strWhereImposta = utilitiesSupport.normalize(Program.dataSistemaAccesso.ToShortDateString(), "datenull") + 
                                            " Between DataDecorrenza And DataTermine";

            string strWhere = strWhereImposta;

            DataTable t1 = new DataTable();

            t1 = _dataInterface.returnData("Aliquota", "TabellaAliquoteRitenutaFiscale", strWhere, "");

            if (t1.Rows.Count == 1)
            {
                aliquotapercentualeritenutafiscale.Text = t1.Rows[0]["Aliquota"].ToString();

                decimal vpercRit = Convert.ToDecimal(aliquotapercentualeritenutafiscale.Text);
                // The base is rounded to cents before the rate is applied.
                decimal vData = Math.Round(Convert.ToDecimal(DgvDett.Rows[0].Cells["Competenza"].Value),2, MidpointRounding.AwayFromZero);
                // For example, Competenza 1234.56 at rate 20 gives 12.3456 × 20 = 246.912, which
                // rounds to 246.91. A base of 0.625 at rate 20 gives exactly 0.125; AwayFromZero
                // makes it 0.13 where banker's rounding would give 0.12.
                decimal vRitenuta = Math.Round(Convert.ToDecimal((vData / 100) * vpercRit), 2, MidpointRounding.AwayFromZero);

                ritenuta.Text = vRitenuta.ToString();
                // The field is locked because the amount derives from the rate; _ColorOff marks it
                // visually.
                ritenuta.Enabled = false;
                ritenuta.BackColor = _ColorOff;
            }
        }

        /// <summary>
        /// Finds the chapter linked to the supplier's withholding code for Program.annoAccesso, not
        /// for the year typed in the form. It fills the code and description only when exactly one
        /// link row matches.
        /// </summary>
        private void ImpostaCapitoloRitenutaFiscale()
        {
            DataTable t1 = new DataTable();
            string strTabella = "PianoContiFin Inner Join LinkPianoContiFinCodiceRitenuta On PianoContiFin.IdPianoContiFin = LinkPianoContiFinCodiceRitenuta.IdPianoContiFin";
            t1 = _dataInterface.returnData("Codice, DescrizioneBreve", strTabella, "LinkPianoContiFinCodiceRitenuta.IdCodiceRitenuta = " + _IdCodRitenuta.ToString() +
                                           " and LinkPianoContiFinCodiceRitenuta.Esercizio = " + Program.annoAccesso.ToString(), "");

            if (t1.Rows.Count == 1)
            {
                ritenutacapitoli.Text = t1.Rows[0]["Codice"].ToString();
                DescRitenutaCapitoli.Text = t1.Rows[0]["DescrizioneBreve"].ToString().Trim();
                DescRitenutaCapitoli.Visible = true;
            }
        }

        /// <summary>
        /// Shows the description of the typed withholding chapter by searching the in-memory
        /// recPconti.ListCapitoli. The lookup is display only; the numeric id is resolved at save
        /// time through FindIdCapitolo. It does nothing in "modifica", where the field is disabled.
        /// </summary>
        private void ritenutacapitoli_LostFocus(object sender, EventArgs e)
        {
            try
            {
                if (Modalita.ToLower() == "modifica")
                    return;

                DescRitenutaCapitoli.Text = "";

                if (ritenutacapitoli.Text.Trim() != "")
                {
                    string mas = "E";
                    // The field holds the code without its mastro, so "E" is prepended and
                    // compared with Mastro + Codice, trimmed and case-insensitive. For example, "
                    // 1010 " becomes "E1010" and matches Mastro "E", Codice "1010".
                    EntityCapitolo Capitolo = recPconti.ListCapitoli.Find(x => ((mas + ritenutacapitoli.Text.Trim()).Equals(x.Mastro.Trim() + x.Codice.Trim(), StringComparison.OrdinalIgnoreCase)));
                    if (Capitolo == null)
                    {
                        // The message only informs the user; this handler does not clear the typed
                        // code.
                        DescRitenutaCapitoli.Text = "CAPITOLO NON TROVATO";
                    }
                    else
                    {
                        DescRitenutaCapitoli.Text = Capitolo.DescrizioneBreve;
                    }
                    DescRitenutaCapitoli.Visible = true;
                }
                else
                {
                    // An empty code hides the description label.
                    DescRitenutaCapitoli.Visible = false;
                }
            }
            catch (Exception ex)
            {
                // Lookup errors are shown to the user, not rethrown, so focus changes never raise
                // an exception.
                DescRitenutaCapitoli.Text = "";
                string messaggio;

                messaggio = "Errore nella ricerca in archivio del codice capitolo ritenuta:";
                MessageBox.Show(messaggio + Environment.NewLine + ex.Message, this.Text, MessageBoxButtons.OK,
                                MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// In "nuovo" mode on a "M" movement, a positive typed rate recomputes the withholding the
        /// same way as CaricaPercentualeRitenutaFiscale and locks the amount. An empty or
        /// non-positive rate unlocks the amount for manual entry and leaves its current value.
        /// </summary>
        private void aliquotapercentualeritenutafiscale_LostFocus(object sender, EventArgs e)
        {
            if (Modalita.ToLower() == "nuovo" && cboTipoMovimento.SelectedValue.ToString() == "M")
            {
                if (aliquotapercentualeritenutafiscale.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualeritenutafiscale.Text) > 0)
                {
                    decimal prit = Convert.ToDecimal(aliquotapercentualeritenutafiscale.Text);
                    decimal vData = Math.Round(Convert.ToDecimal(DgvDett.Rows[0].Cells["Competenza"].Value), 2, MidpointRounding.AwayFromZero);
                    decimal vRitenuta = Math.Round(Convert.ToDecimal((vData / 100) * prit), 2, MidpointRounding.AwayFromZero);

                    ritenuta.Text = vRitenuta.ToString();
                    ritenuta.Enabled = false;
                    ritenuta.BackColor = _ColorOff;
                }
                else
                {
                    ritenuta.Enabled = true;
                    ritenuta.BackColor = _ColorOn;
                }
            }
        }

        /// <summary>
        /// Opens the chapter search dialog restricted to mastro "E". The returned Capitolo carries
        /// the mastro as its first character, so Substring(1) keeps only the code; for example,
        /// "E1010" is stored as "1010". This matches the prefixing done in the LostFocus lookup.
        /// Setting Text here does not trigger LostFocus, so the description is filled directly.
        /// </summary>
        private void ritenutacapitoli_DoubleClick(object sender, EventArgs e)
        {
            FrmRicercaBilancio fCap = new FrmRicercaBilancio();
            fCap.Mastro = "E";
            fCap.ShowDialog();
            if (fCap.Capitolo != null && fCap.Capitolo.Trim() != "")
            {
                ritenutacapitoli.Text = fCap.Capitolo.Trim().Substring(1);
                DescRitenutaCapitoli.Text = fCap.DescrizioneBreve.Trim();
                DescRitenutaCapitoli.Visible = true;
            }
            fCap.Dispose();
        }

        /// <summary>
        /// Toggles the description box between three times and one third of its height. Because the
        /// height is multiplied before it is divided, integer division restores the original value
        /// exactly, e.g. 20 → 60 → 20.
        /// </summary>
        private void DescRitenutaCapitoli_DoubleClick(object sender, EventArgs e)
        {
            if (!_elargeDescrBreveRitenuta)
            {
                DescRitenutaCapitoli.Height = DescRitenutaCapitoli.Height * 3;
                _elargeDescrBreveRitenuta = true;
            }
            else
            {
                DescRitenutaCapitoli.Height = DescRitenutaCapitoli.Height / 3;
                _elargeDescrBreveRitenuta = false;
            } 
        }

        /// <summary>
        /// Validates and commits the withholding entry. The causale and chapter must be non-empty
        /// and the amount non-zero. In "nuovo" the chapter code is turned into _IdCapitoloRitenuta;
        /// that id is what marks the entry as saved. Any exception, including FormatException from
        /// a non-numeric amount, is shown in a message box.
        /// </summary>
        private void saveToolStripGBox_Click(object sender, EventArgs e)
        {
            try
            {
                if (causaleritenuta.Text.Trim() == "")
                {
                    MessageBox.Show("La causale è obbligatoria", "Ritenuta fiscale", MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    causaleritenuta.Focus();
                    return;
                }
                if (ritenutacapitoli.Text.Trim() == "")
                {
                    MessageBox.Show("Capitolo mancante", "Ritenuta fiscale", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ritenutacapitoli.Focus();
                    return;
                }
                // An empty amount text makes Convert.ToDecimal throw, and the catch below reports
                // it. Negative amounts pass this check.
                if (Convert.ToDecimal(ritenuta.Text.Trim()) == 0)
                {
                    MessageBox.Show("Importo mancante", "Ritenuta fiscale", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ritenuta.Focus();
                    return;
                }

                if (Modalita.ToLower() == "nuovo")
                {
                    // cerca l'idcapitolo
                    _IdCapitoloRitenuta = FindIdCapitolo("ritenuta", ritenutacapitoli.Text);
                }

                // Becomes the value restored when the group is reopened or a "modifica" edit is
                // cancelled.
                mCausaleRitenutaSalvata = causaleritenuta.Text.Trim();

                if (Modalita.ToLower() == "modifica")
                {
                    btnInsRitenuta.Text = "Modifica Ritenuta";
                }
                else
                {
                    // Only "nuovo" changes the amounts, so only there is the net recomputed.
                    AggiornaImpNettoMovimento();
                }
                groupBoxInserimRitenuta.Visible = false;
                // The detail toolbar stays disabled until PulisciCampiRitenutaFiscale or
                // PulisciCampiSplitIVA finds both ids at zero.
                toolStripDett.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Inserimento ritenuta fiscale", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Closes the withholding group after confirmation. In "nuovo" the whole entry is
        /// discarded. In "modifica" only the button text is reset, and the unsaved causale is
        /// overwritten from mCausaleRitenutaSalvata on the next opening. Both paths recompute the
        /// net amount.
        /// </summary>
        private void annullaToolStripGBox_Click(object sender, EventArgs e)
        {
            if (Modalita.ToLower() == "nuovo")
            {
                if (MessageBox.Show("Attenzione! I dati inseriti per la ritenuta" + Environment.NewLine + "verranno persi. Procedere?", "Ritenuta fiscale", MessageBoxButtons.YesNo)
                        == DialogResult.No)
                {
                    return;
                }

                // Also zeroes _IdCapitoloRitenuta, so a later opening starts again from the
                // preconditions.
                PulisciCampiRitenutaFiscale();
            }
            else   // la ritenuta c'è già e si vuole rinunciare alla modifica della causale
            {       
                if (MessageBox.Show("Attenzione! Eventuali modifiche (solo sulla causale)" + Environment.NewLine + "verranno perse. Procedere?", "Ritenuta fiscale", MessageBoxButtons.YesNo)
                        == DialogResult.No)
                {
                    return;
                }

                btnInsRitenuta.Text = "Modifica Ritenuta";
            }

            groupBoxInserimRitenuta.Visible = false;
            AggiornaImpNettoMovimento();
        }

        /// <summary>
        /// Resets every withholding field and the saved marker. mCausaleRitenutaSalvata is kept
        /// outside "nuovo", so an existing movement's causale survives. The amount is set to "0",
        /// not empty, so later decimal conversions succeed.
        /// </summary>
        private void PulisciCampiRitenutaFiscale()
        {
            causaleritenuta.Text = "";
            if (Modalita.ToLower() == "nuovo")
            {
                mCausaleRitenutaSalvata = "";
            }
            _IdCapitoloRitenuta = 0;
            aliquotapercentualeritenutafiscale.Text = "";
            ritenutacapitoli.Text = "";
            DescRitenutaCapitoli.Text = "";
            ritenuta.Text = "0";
            // The toolbar reopens only when no split-IVA entry is saved either.
            if (_IdCapitoloSplitIVA == 0)
            {
                toolStripDett.Enabled = true;
            }
        }

        /// <summary>
        /// Loads the existing split-IVA movement identified by mIdMovSplitIVA, using the same join
        /// as the withholding loader. It fills only the causale, amount, chapter id, code and
        /// description. The first row is used; errors are rethrown with context.
        /// </summary>
        private void CaricaMovimRegimeSplitIVA()
        {
            try
            {
                string Tabella = "ReversaliMandati Inner Join DettaglioReversaliMandati DRM On ReversaliMandati.IdRevMand = DRM.IdRevMand" +
                                 " Inner Join PianoContiFin On PianoContiFin.IdPianoContiFin = DRM.IdPianoContiFinCompetenzaMov";

                DataRow myRow = _dataInterface.returnData("ReversaliMandati.Esercizio, Numero, Case TipoMovimento When 'R' Then 'Reversale' Else 'Mandato' End As DescTipoMov, " +
                                                          "DataEmissione, DRM.Causale, DRM.Competenza, DRM.IdPianoContiFinCompetenzaMov, " +
                                                          "PianoContiFin.Codice As SplitIVACapitoli, PianoContiFin.Descrizione As DescSplitIVACapitoli",
                                                          Tabella, "ReversaliMandati.IdRevMand = " + mIdMovSplitIVA, "").Rows[0];

                CausaleSplitIVA.Text = myRow["Causale"].ToString();
                mCausaleSplitIVASalvata = myRow["Causale"].ToString();
                ImpSplitIVA.Text = myRow["Competenza"].ToString();
                // A nonzero value marks the split-IVA entry as present, for the open button and
                // for PulisciCampiRitenutaFiscale.
                _IdCapitoloSplitIVA = Convert.ToInt32(myRow["IdPianoContiFinCompetenzaMov"]);
                SplitIVACapitoli.Text = myRow["SplitIVACapitoli"].ToString();
                DescSplitIVACapitoli.Text = myRow["DescSplitIVACapitoli"].ToString();

            }
            catch (Exception ex)
            {
                string Msg;

                Msg = "Dati movimento regime split IVA\r\n";

                throw new Exception(Msg + ex.Message);
            }
        }

        /// <summary>
        /// Returns true when at least one VAT rate flagged SeSplitIVA has a validity range
        /// containing the movement's emission date, taken from dataemissione. Unlike the loaders,
        /// SQL errors are shown here and turned into false rather than rethrown.
        /// </summary>
        private bool AbilitaRegimeSplitIVA()
        {
            try
            {
                // controlla se la data emiss del movimento è in un periodo che preveda l'applicazione dello split iva
                string strWhereDtEmiss = utilitiesSupport.normalize(dataemissione.Text, "datenull") +
                                         " Between DataDecorrenza And DataTermine";
                string strWhere = "(" + strWhereDtEmiss + ") And SeSplitIVA <> 0";

                DataTable t1 = _dataInterface.returnData("*", "TabellaAliquoteIVA", strWhere, "");

                if (t1.Rows.Count == 0)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                string messaggio;

                messaggio = "Errore sql nel controllo requisiti per abilitazione acquisizione Regime split IVA\r\n";
                MessageBox.Show(messaggio + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
        }

        /// <summary>
        /// Toggles the split-IVA group box with the same mode rules as the withholding button. The
        /// differences are that the amount is copied from the movement's IVA total rather than
        /// computed, and that any number of detail rows is accepted. The default chapter lookup is
        /// also always attempted.
        /// </summary>
        private void btnInsSplitIVA_Click(object sender, EventArgs e)
        {
            if (groupBoxInserimSplitIVA.Visible)
            {
                // chiudi groupbox (se in modalità modifica)
                if (Modalita.ToLower() == "modifica")
                {
                    btnInsSplitIVA.Text = "Modifica split IVA";
                    groupBoxInserimSplitIVA.Visible = false;
                }
            }
            else
            {
                // apri groupbox
                if (Modalita.ToLower() == "modifica")
                {
                    CausaleSplitIVA.Text = mCausaleSplitIVASalvata;
                    SplitIVACapitoli.Enabled = false;
                    ImpostaGroupBoxInserimSplitIVA();
                    btnInsSplitIVA.Text = "Chiudi split IVA";
                    groupBoxInserimSplitIVA.Visible = true;
                }
                // The amount is never editable by hand; in "nuovo" it comes from ivamovimento.
                ImpSplitIVA.Enabled = false;
                if (Modalita.ToLower() == "nuovo")
                {
                    if (_IdCapitoloSplitIVA == 0)
                    {
                        // The supplier must exist and be subject to IVA.
                        if (!_bFornitore || !_bFornSeSoggIVA)
                        {
                            MessageBox.Show("Deve essere presente un fornitore" + Environment.NewLine + "(soggetto a IVA)", 
                                "Regime split IVA", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }

                        if (DgvDett.Rows.Count < 1)
                        {
                            MessageBox.Show("Deve essere presente almeno una riga" + Environment.NewLine + "di dettaglio nella griglia dati",
                                            "Regime split IVA", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        }   

                        // Checks the movement's IVA total rather than a single row, so any row
                        // with IVA is enough.
                        if (Convert.ToDecimal(ivamovimento.Text) <= 0)
                        {
                            MessageBox.Show("In almeno una riga di dettaglio (griglia dati) deve esserci l'importo IVA",
                                            "Regime split IVA", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            return;
                        } 

                        // importa la prima riga del dettaglio (causale) e totale iva
                        CausaleSplitIVA.Text = DgvDett.Rows[0].Cells["Causale"].Value.ToString();
                        // The split amount is the whole IVA total shown for the movement.
                        ImpSplitIVA.Text = ivamovimento.Text;

                        // carica il capitolo split iva predefinito dall'archivio associazione 
                        DescSplitIVACapitoli.Visible = false;

                        // Unlike the withholding chapter, this lookup does not depend on any
                        // supplier code.
                        ImpostaCapitoloSplitIVA();

                        ImpostaGroupBoxInserimSplitIVA();
                        groupBoxInserimSplitIVA.Visible = true;
                    }
                    else
                    {
                        DescSplitIVACapitoli.Visible = true;
                        ImpostaGroupBoxInserimSplitIVA();
                        groupBoxInserimSplitIVA.Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same colouring as the withholding group: an orange caption, with each direct child reset
        /// to ControlText so it does not inherit the orange.
        /// </summary>
        private void ImpostaGroupBoxInserimSplitIVA()
        {
            // personalizza il groupbox
            groupBoxInserimSplitIVA.ForeColor = Color.DarkOrange;

            // personalizza i controlli sul gbox
            foreach (Control ctrl in groupBoxInserimSplitIVA.Controls)
            {
                ctrl.ForeColor = SystemColors.ControlText;
            }
        }
        /// <summary>
        /// Loads the split-IVA chapter linked for Program.annoAccesso. The fields are filled only
        /// when exactly one link row exists for that year; otherwise they are left untouched.
        /// </summary>
        private void ImpostaCapitoloSplitIVA()
        {
            DataTable t1 = new DataTable();
            string strTabella = "PianoContiFin Inner Join LinkPianoContiFinSplitIva On PianoContiFin.IdPianoContiFin = LinkPianoContiFinSplitIva.IdPianoContiFin";
            t1 = _dataInterface.returnData("Codice, DescrizioneBreve", strTabella, "LinkPianoContiFinSplitIva.Esercizio = " + Program.annoAccesso, "");

            if (t1.Rows.Count == 1)
            {
                SplitIVACapitoli.Text = t1.Rows[0]["Codice"].ToString();
                DescSplitIVACapitoli.Text = t1.Rows[0]["DescrizioneBreve"].ToString().Trim();
                DescSplitIVACapitoli.Visible = true;
            }
        }

        /// <summary>
        /// Display-only lookup of the typed split-IVA chapter in recPconti.ListCapitoli, using the
        /// same "E" prefix matching as the withholding chapter. It is skipped in "modifica", and
        /// errors are shown rather than rethrown.
        /// </summary>
        private void SplitIVACapitoli_LostFocus(object sender, EventArgs e)
        {
            try
            {
                if (Modalita.ToLower() == "modifica")
                    return;

                DescSplitIVACapitoli.Text = "";

                if (SplitIVACapitoli.Text.Trim() != "")
                {
                    string mas = "E";
                    // For example, "2050" is matched as "E2050" against Mastro + Codice, trimmed
                    // and case-insensitive.
                    EntityCapitolo Capitolo = recPconti.ListCapitoli.Find(x => ((mas + SplitIVACapitoli.Text.Trim()).Equals(x.Mastro.Trim() + x.Codice.Trim(), StringComparison.OrdinalIgnoreCase)));
                    if (Capitolo == null)
                    {
                        DescSplitIVACapitoli.Text = "CAPITOLO NON TROVATO";
                    }
                    else
                    {
                        DescSplitIVACapitoli.Text = Capitolo.DescrizioneBreve;
                    }
                    DescSplitIVACapitoli.Visible = true;
                }
                else
                {
                    DescSplitIVACapitoli.Visible = false;
                }
            }
            catch (Exception ex)
            {
                DescSplitIVACapitoli.Text = "";
                string messaggio;

                messaggio = "Errore nella ricerca in archivio del codice capitolo Regime split IVA:";
                MessageBox.Show(messaggio + Environment.NewLine + ex.Message, this.Text, MessageBoxButtons.OK,
                                MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Chapter search limited to mastro "E". The leading mastro character of the result is
        /// stripped so the field holds the bare code expected by the LostFocus lookup.
        /// </summary>
        private void SplitIVACapitoli_DoubleClick(object sender, EventArgs e)
        {
            FrmRicercaBilancio fCap = new FrmRicercaBilancio();
            fCap.Mastro = "E";
            fCap.ShowDialog();
            if (fCap.Capitolo != null && fCap.Capitolo.Trim() != "")
            {
                SplitIVACapitoli.Text = fCap.Capitolo.Trim().Substring(1);
                DescSplitIVACapitoli.Text = fCap.DescrizioneBreve.Trim();
                DescSplitIVACapitoli.Visible = true;
            }
            fCap.Dispose();
        }

        /// <summary>
        /// Triples or divides the height by three on each double click; multiplying first makes the
        /// round trip exact.
        /// </summary>
        private void DescSplitIVACapitoli_DoubleClick(object sender, EventArgs e)
        {
            if (!_elargeDescrBreveSplitIVA)
            {
                DescSplitIVACapitoli.Height = DescSplitIVACapitoli.Height * 3;
                _elargeDescrBreveSplitIVA = true;
            }
            else
            {
                DescSplitIVACapitoli.Height = DescSplitIVACapitoli.Height / 3;
                _elargeDescrBreveSplitIVA = false;
            }
        }

        /// <summary>
        /// Validates and commits the split-IVA entry with the same checks as the withholding save.
        /// In "nuovo" it resolves the chapter code into _IdCapitoloSplitIVA, which marks the entry
        /// as saved. It then disables the detail toolbar.
        /// </summary>
        private void saveToolStripGBoxSplitIVA_Click(object sender, EventArgs e)
        {
            try
            {
                if (CausaleSplitIVA.Text.Trim() == "")
                {
                    MessageBox.Show("La causale è obbligatoria", "Regime split IVA", MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                    CausaleSplitIVA.Focus();
                    return;
                }
                if (SplitIVACapitoli.Text.Trim() == "")
                {
                    MessageBox.Show("Capitolo mancante", "Regime split IVA", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    SplitIVACapitoli.Focus();
                    return;
                }
                // An empty amount raises FormatException here, and the catch reports it.
                if (Convert.ToDecimal(ImpSplitIVA.Text.Trim()) == 0)
                {
                    MessageBox.Show("Importo mancante", "Regime split IVA", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ImpSplitIVA.Focus();
                    return;
                }

                if (Modalita.ToLower() == "nuovo")
                {
                    // cerca l'idcapitolo
                    _IdCapitoloSplitIVA = FindIdCapitolo("split IVA", SplitIVACapitoli.Text);
                }

                mCausaleSplitIVASalvata = CausaleSplitIVA.Text.Trim();

                if (Modalita.ToLower() == "modifica")
                {
                    btnInsSplitIVA.Text = "Modifica split IVA";
                }
                else
                {
                    AggiornaImpNettoMovimento();
                }

                groupBoxInserimSplitIVA.Visible = false;
                // This stays disabled until both sub-entry ids are zero again.
                toolStripDett.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Inserimento regime split IVA", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Closes the split-IVA group after confirmation. In "nuovo" the entry is discarded and its
        /// id zeroed. In "modifica" only the button text is reset, and the saved causale is
        /// restored on the next opening. Both paths recompute the net.
        /// </summary>
        private void annullaToolStripGBoxSplitIVA_Click(object sender, EventArgs e)
        {
            if (Modalita.ToLower() == "nuovo")
            {
                if (MessageBox.Show("Attenzione! I dati inseriti verranno persi. Procedere?", "Regime split IVA", MessageBoxButtons.YesNo)
                        == DialogResult.No)
                {
                    return;
                }

                PulisciCampiSplitIVA();
            }
            else   // il regime split iva c'è già e si vuole rinunciare alla modifica della causale
            {
                if (MessageBox.Show("Attenzione! Eventuali modifiche (solo sulla causale)" + Environment.NewLine + "verranno perse. Procedere?", "Regime split IVA", MessageBoxButtons.YesNo)
                        == DialogResult.No)
                {
                    return;
                }

                btnInsSplitIVA.Text = "Modifica split IVA";
            }

            groupBoxInserimSplitIVA.Visible = false;
            AggiornaImpNettoMovimento();
        }

        /// <summary>
        /// Resets every split-IVA field and zeroes its id. The saved causale is kept outside
        /// "nuovo". The amount is set to "0" so decimal conversions still work.
        /// </summary>
        private void PulisciCampiSplitIVA()
        {
            CausaleSplitIVA.Text = "";
            if (Modalita.ToLower() == "nuovo")
            {
                mCausaleSplitIVASalvata = "";
            }
            _IdCapitoloSplitIVA = 0;
            SplitIVACapitoli.Text = "";
            DescSplitIVACapitoli.Text = "";
            ImpSplitIVA.Text = "0";
            // The detail toolbar is re-enabled only when no withholding is saved either.
            if (_IdCapitoloRitenuta == 0)
            {
                toolStripDett.Enabled = true;
            }
        }
        #endregion

    }
}
