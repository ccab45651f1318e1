/*
 * Handles the save side of the ordinary reversal/mandate form: it computes the net amount shown
 * for a movement, validates the entered data, writes new or changed records and loads the detail
 * grid. Every check and write reads the shared `item` Hashtable, which one of two builders clears
 * and refills just before use. Validation can copy `mIdFornCorrisp` and `_listaCapitoli` back into
 * the form, and `Insert` sets `mIdAccImp`, so the next builder call passes those values on.
 * `Salva` runs the steps in order: validate, lock, insert the accertamento/impegno if needed,
 * rebuild `item`, insert the reversale/mandato, then hand off to the print form.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using DataEntityThier;
using System.Xml.Linq;
using GarviZo;

namespace GarviZo
{
    public partial class FrmReversaliMandatiOrdinari : childForm
    {
        #region Inizializzazione Maschera
        /// <summary>
        /// Turns the withholding and split-VAT amounts into the movement summary. Net equals total
        /// minus whichever of the two is positive. For example, total 1000 with ritenuta 200 and
        /// split 100 gives 700; with ritenuta 0 and split 100 it gives 900. When neither is
        /// positive, all three summary fields are hidden and cleared.
        /// </summary>
        private void AggiornaImpNettoMovimento()
        {
            // Blank inputs become "0" so that the Convert.ToDecimal calls below do not throw on
            // empty text. Any other non-numeric text still throws.
            if (ritenuta.Text.Trim() == "") ritenuta.Text = "0";
            if (ImpSplitIVA.Text.Trim() == "") ImpSplitIVA.Text = "0";

            // totalemovimento is parsed only inside this branch, so it must hold a number whenever
            // either amount is positive.
            if (System.Convert.ToDecimal(ritenuta.Text) > 0 || System.Convert.ToDecimal(ImpSplitIVA.Text) > 0)
            {
                if (System.Convert.ToDecimal(ImpSplitIVA.Text) > 0)
                {
                    SplitIVAMovimento.Text = ImpSplitIVA.Text;
                    // This value is provisional: if a withholding is also present, the block below
                    // overwrites it with a net that subtracts both amounts.
                    NettoMovimento.Text = (System.Convert.ToDecimal(totalemovimento.Text) - System.Convert.ToDecimal(SplitIVAMovimento.Text)).ToString();

                    lblSplitIVAMovim.Visible = true;
                    SplitIVAMovimento.Visible = true;
                    lblNettoMovim.Visible = true;
                    NettoMovimento.Visible = true;
                }
                else
                {
                    lblSplitIVAMovim.Visible = false;
                    SplitIVAMovimento.Visible = false;
                    SplitIVAMovimento.Text = "";
                }

                if (System.Convert.ToDecimal(ritenuta.Text) > 0)
                {
                    RitenutaMovimento.Text = ritenuta.Text;
                    // The split-VAT test is repeated so that a zero split amount is never
                    // subtracted through the text that the else branch above has just cleared.
                    if (System.Convert.ToDecimal(ImpSplitIVA.Text) > 0)
                        NettoMovimento.Text = (System.Convert.ToDecimal(totalemovimento.Text) - System.Convert.ToDecimal(RitenutaMovimento.Text) - System.Convert.ToDecimal(SplitIVAMovimento.Text)).ToString();
                    else
                        NettoMovimento.Text = (System.Convert.ToDecimal(totalemovimento.Text) - System.Convert.ToDecimal(RitenutaMovimento.Text)).ToString();

                    lblRitenutaMovim.Visible = true;
                    RitenutaMovimento.Visible = true;
                    lblNettoMovim.Visible = true;
                    NettoMovimento.Visible = true;
                }
                else
                {
                    lblRitenutaMovim.Visible = false;
                    RitenutaMovimento.Visible = false;
                    RitenutaMovimento.Text = "";
                }
            }
            else
            {
                lblSplitIVAMovim.Visible = false;
                SplitIVAMovimento.Visible = false;
                SplitIVAMovimento.Text = "";

                lblRitenutaMovim.Visible = false;
                RitenutaMovimento.Visible = false;
                RitenutaMovimento.Text = "";

                lblNettoMovim.Visible = false;
                NettoMovimento.Visible = false;
                NettoMovimento.Text = "";
            }
        }

        #endregion

        #region Inizializzazione Hashtable
        /// <summary>
        /// Fills `item` for the accertamento/impegno check and insert. The key set differs from
        /// `impostaHashTableCampi`: it has no payment form, withholding or split-VAT keys, and no
        /// record ids except the supplier one.
        /// </summary>
        private void ImpostaHashTableCampiAccertamentiImpegni(bool bSalvataggio = false)
        {
            // `item` is shared with every other method in this form. Clearing it first keeps keys
            // from an earlier build out of this one.
            item.Clear();
            item.Add("Tab", "DettaglioAccertamentiImpegni");
            item.Add("mIdFornCorrisp", mIdFornCorrisp.ToString());
            item.Add("mListaCap", _listaCapitoli);
            // Converts the form's movement type to the accertamento/impegno type: "R" becomes "A",
            // and any other value becomes "I".
            item.Add("IdTipoMovimento", (cboTipoMovimento.SelectedValue.ToString() == "R" ? "A" : "I"));
            item.Add("Modalità", Modalita.ToLower());
            item.Add("TipoProcedura", "ReversaliMandatiOrdinari");
            // setHashTableItem adds values taken from the form's controls, and its result replaces
            // `item`. Hashtable.Add throws on a duplicate key, so no key added after this call may
            // already be among the ones it adds.
            item = utilitiesSupport.setHashTableItem(item, this.Controls, false);
            item.Add("AnnoMovimento", esercizio.Text);
            item.Add("MeseAperto", Program.meseAperto.ToString());
            item.Add("dataemissione", utilitiesSupport.normalizzacampoVuotoGrid(dataemissione.Text.Trim()));
            // For a plain new entry the RR date is read from the field used when a new
            // accertamento/impegno is created. In every other case it comes from dataemissRR.
            if (Modalita.ToLower() == "nuovo" && !_nuovoInsDaAccImpOrdinari)
            {
                item.Add("dataemissRR", utilitiesSupport.normalizzacampoVuotoGrid(dataemissRRNuovoAccImp.Text.Trim()));
            }
            else
            {
                item.Add("dataemissRR", utilitiesSupport.normalizzacampoVuotoGrid(dataemissRR.Text.Trim()));
            }
            item.Add("DataEmissCaricata", dataEmissCaricata);
            item.Add("IdCodificaDelibera", (cboTipoDelibera.SelectedValue ?? 0).ToString());
            item.Add("numerodelibera", numerodelibera.Text);
            item.Add("datadelibera", datadelibera.Text);
            item.Add("contratto", contratto.Text.Trim());
            item.Add("codicericercafornitore", codicericercafornitore.Text.Trim());
            item.Add("DGVDettaglio", DgvDett);
            item.Add("TotaleMovimento", totalemovimento.Text);
            // The save flag goes in as the strings "1" and "0", not as a bool.
            if (bSalvataggio) item.Add("bSalvataggio", "1"); else item.Add("bSalvataggio", "0");
        }

        /// <summary>
        /// Fills `item` for the reversale/mandato check, insert and update. Beyond the shared
        /// header it carries the record ids, payment form, user, and the withholding and split-VAT
        /// data.
        /// </summary>
        private void impostaHashTableCampi(bool bSalvataggio = false)
        {
            item.Clear();
            item.Add("Tab", "DettaglioReversaliMandati");
            item.Add("mIdRevMand", mIdRevMand.ToString());
            item.Add("mIdAccImp", mIdAccImp.ToString());
            item.Add("mIdFornCorrisp", mIdFornCorrisp.ToString());
            item.Add("mListaCap", _listaCapitoli);
            item.Add("IdTipoMovimento", cboTipoMovimento.SelectedValue.ToString());
            item.Add("Modalità", Modalita.ToLower());
            // Only a new entry started from an existing accertamento/impegno is marked
            // "Da_AccImp_Ordinari" and carries that source's type, year and number. Everything
            // else is "Normale".
            if (Modalita.ToLower() == "nuovo" && _nuovoInsDaAccImpOrdinari)
            {
                item.Add("TipoProcedura", "Da_AccImp_Ordinari");
                // Takes the first character of TipoMovimAccImp, upper-cased. Substring throws if
                // that field is empty.
                item.Add("TipoMovAccImp", TipoMovimAccImp.Text.Substring(0, 1).ToUpper());
                item.Add("AnnoMovAccImp", esercizioAccImp.Text);
                item.Add("NumeroAccImp", numeroAccImp.Text);
            }
            else
            {
                item.Add("TipoProcedura", "Normale");
            }
            item = utilitiesSupport.setHashTableItem(item, this.Controls, false);
            item.Add("AnnoMovimento", esercizio.Text);
            item.Add("MeseAperto", Program.meseAperto.ToString());
            item.Add("dataemissione", utilitiesSupport.normalizzacampoVuotoGrid(dataemissione.Text.Trim()));
            if (Modalita.ToLower() == "nuovo" && !_nuovoInsDaAccImpOrdinari)
            {
                item.Add("dataemissRR", utilitiesSupport.normalizzacampoVuotoGrid(dataemissRRNuovoAccImp.Text.Trim()));
            }
            else
            {
                item.Add("dataemissRR", utilitiesSupport.normalizzacampoVuotoGrid(dataemissRR.Text.Trim()));
            }
            item.Add("DataEmissCaricata", dataEmissCaricata);
            item.Add("IdCodificaDelibera", (cboTipoDelibera.SelectedValue ?? 0).ToString());
            item.Add("numerodelibera", numerodelibera.Text);
            item.Add("datadelibera", datadelibera.Text);
            item.Add("contratto", contratto.Text.Trim());
            item.Add("codicericercafornitore", codicericercafornitore.Text.Trim());
            // SelectedValue.ToString() throws when no payment form is selected. The same applies
            // to cboTipoMovimento above, unlike cboTipoDelibera, which falls back to 0.
            item.Add("mIdFormePagRisc", cboFormePagamento.SelectedValue.ToString());
            item.Add("DescFormaPagRisc", cboFormePagamento.Text);
            item.Add("DGVDettaglio", DgvDett);
            item.Add("TotaleMovimento", totalemovimento.Text);
            item.Add("IdUtente", Program.idutente);
            item.Add("CausaleRitenuta", mCausaleRitenutaSalvata);
            // The ids are passed as text. Empty ritenuta or split amounts stay as empty strings
            // here, and InsertReversaliMandati later treats them as zero.
            item.Add("mIdCapitoloRitenuta", _IdCapitoloRitenuta.ToString());
            item.Add("RitenutaCapitolo", ritenutacapitoli.Text);
            item.Add("AliquotaPercRitenutaFisc", aliquotapercentualeritenutafiscale.Text);
            item.Add("ImpRitenuta", ritenuta.Text);
            item.Add("mIdMovRitenuta", mIdMovRitenuta.ToString());
            item.Add("CausaleSplitIVA", mCausaleSplitIVASalvata);
            item.Add("mIdCapitoloSplitIVA", _IdCapitoloSplitIVA.ToString());
            item.Add("SplitIVACapitolo", SplitIVACapitoli.Text);
            item.Add("ImpSplitIVA", ImpSplitIVA.Text);
            item.Add("mIdMovSplitIVA", mIdMovSplitIVA.ToString());
            if (bSalvataggio) item.Add("bSalvataggio", "1"); else item.Add("bSalvataggio", "0");
        }

        #endregion

        #region Funzioni Principali
        /// <summary>
        /// Returns true when the data pass the check for the chosen target: accertamenti/impegni if
        /// `bAccertamentiImpegni` is set, reversali/mandati otherwise. On a failed check it shows
        /// the message and focuses the offending control. Exceptions are rethrown to the caller.
        /// </summary>
        private bool ControlloDati(bool bAccertamentiImpegni = false, bool bSalvataggio = false)
        {
            try
            {
                string mstrMessaggio = null;
                string mstrControl = null;
                bool mbRicalcolaSplitRitenuta = false;
                // Validation is refused while the withholding or split-VAT entry panel is still
                // open, because its values might not yet be in the fields that `item` is built
                // from.
                if (groupBoxInserimRitenuta.Visible == true)
                {
                    MessageBox.Show("Chiudere il pannello della ritenuta" + Environment.NewLine + "(salvando o annullando)", "Ritenuta fiscale", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                else if (groupBoxInserimSplitIVA.Visible == true)
                {
                    MessageBox.Show("Chiudere il pannello split IVA" + Environment.NewLine + "(salvando o annullando)", "Regime split IVA", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                else
                {
                    if (bAccertamentiImpegni)
                    {
                        // No accertamento/impegno is created when editing or when starting from an
                        // existing one, so its check passes automatically in those cases.
                        if (Modalita.ToLower() == "modifica" || _nuovoInsDaAccImpOrdinari)
                            return true;
                    }

                    ReversaliMandati rMCtrl;
                    rMCtrl = new ReversaliMandati();

                    // Rebuilds `item` right before checking, so the check always sees the current
                    // field values and the current `mIdAccImp`.
                    if (!bAccertamentiImpegni) impostaHashTableCampi(bSalvataggio);
                    else ImpostaHashTableCampiAccertamentiImpegni(bSalvataggio);

                    // Both targets are validated through ReversaliMandati.controlloDati. The "Tab"
                    // and "TipoProcedura" keys in `item` tell it which data it has been given.
                    if (rMCtrl.controlloDati(item, ref mstrMessaggio, ref mstrControl, ref mbRicalcolaSplitRitenuta))
                    {
                        if (Modalita.ToLower() == "nuovo")
                        {
                            // For a new entry the checker supplies the supplier id and chapter
                            // list. Storing them here lets the next hashtable build pass them on
                            // to the insert.
                            mIdFornCorrisp = rMCtrl.IdFornCorrisp;
                            _listaCapitoli = rMCtrl.ListaCapitoli;
                            // The residual alignment check runs only during the pre-save
                            // validation of an entry started from an accertamento/impegno. During
                            // the save itself (bSalvataggio) it is skipped, and Salva runs its own
                            // check after the insert.
                            if (_nuovoInsDaAccImpOrdinari && !bSalvataggio)
                            {
                                DataEntityThier.BilancioConsuntivo bilCons;
                                bilCons = new DataEntityThier.BilancioConsuntivo();
                                bilCons.Esercizio = Program.annoAccesso;
                                bilCons.Mese = Program.dataSistemaAccesso.Month;
                                bilCons.IdEnte = Program.idEnteAccessoLogIn;
                                bilCons.UserId = Program.idutente;
                                bilCons.DataSistema = Program.dataSistemaAccesso;
                                if (!bilCons.CheckAllineamentoResiduoMovimento(mIdAccImp, DgvDett, true, false, false))
                                {
                                    return false;
                                }
                            }
                        }

                        return true;
                    }
                    else
                    {
                        MessageBox.Show(mstrMessaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);

                        // mstrControl names the field the checker rejected. Only controls placed
                        // directly on tabPage1 are searched, and the first tab is shown before
                        // focusing.
                        foreach (Control ctrlFound in tabPage1.Controls)
                        {
                            if (ctrlFound.Name == mstrControl)
                            {
                                if (tabControl1.SelectedTab != tabPage1) { tabControl1.SelectedIndex = 0; }
                                ctrlFound.Focus();
                            }
                        }

                        return false;
                    }
                }
            }
            catch (Exception exc)
            {
                throw (exc);
            }
        }

        /// <summary>
        /// Validates twice (accertamento/impegno data, then reversale/mandato data), asks for
        /// confirmation, then saves according to Modalita. It returns false only when an exception
        /// reaches the catch. Failed checks, a "No" answer and an unknown mode all return true.
        /// </summary>
        public override bool Salva()
        {
            bool bTransazioneAperta = false;
            XDocument doc = null;
            try
            {
                if (ControlloDati(true)) // dati accertamenti/impegni
                {
                    if (ControlloDati())
                    { 
                        if (MessageBox.Show("Conferma salvataggio (se richiesto, ricordarsi di impostare i dati della reversale per lo split payment)?", this.Text, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
                        {
                            switch (Modalita.ToLower())
                            {
                                case "nuovo":
                                    // Reserves the processing environment with "LocX". From this
                                    // point bTransazioneAperta is set so that any exception in
                                    // this branch releases it with "UnlocX".
                                    if (_dataInterface.ModifyTable(doc, Program.idutente, "LocX", false))
                                    {
                                        bTransazioneAperta = true;
                                        if (_nuovoInsDaAccImpOrdinari)
                                        {
                                            // Validates again with the save flag set. This
                                            // rebuilds `item` with bSalvataggio = "1" before the
                                            // reversale/mandato is inserted.
                                            if (ControlloDati(false, true))
                                            {
                                                if (InsertReversaliMandati())
                                                {
                                                    DataEntityThier.BilancioConsuntivo bilCons;
                                                    bilCons = new DataEntityThier.BilancioConsuntivo();
                                                    bilCons.Esercizio = Program.annoAccesso;
                                                    bilCons.Mese = Program.dataSistemaAccesso.Month;
                                                    bilCons.IdEnte = Program.idEnteAccessoLogIn;
                                                    bilCons.UserId = Program.idutente;
                                                    bilCons.DataSistema = Program.dataSistemaAccesso;
                                                    if (!bilCons.CheckAllineamentoResiduoMovimento(mIdAccImp, DgvDett, false, false, false))
                                                    {
                                                    }
                                                    if (OpenerForm.Name == "frmGrid") ((frmGrid)OpenerForm).AggiornaGrid(GridChoice);
                                                    // The form is disposed before the print form opens.
                                                    // `item` is a field, so the values read below remain
                                                    // available after Dispose.
                                                    base.Dispose();
                                                    FrmDatiStampaMovimenti _frm = new FrmDatiStampaMovimenti();
                                                    _frm.DescFormaPagRisc = item["DescFormaPagRisc"].ToString();
                                                    _frm.ShowForm(item["Modalità"].ToString(), item["IdTipoMovimento"].ToString(), mIdRevMand, false, false, true);
                                                    _frm.Dispose();
                                                    return true;
                                                }
                                            }
                                            throw new Exception("Salvataggio non eseguito (dati Reversali/Mandati)");
                                        }
                                        else
                                        {
                                            // The order matters: `item` is built for
                                            // accertamenti/impegni and Insert sets mIdAccImp. Only
                                            // then does the next ControlloDati rebuild `item`, now
                                            // carrying that new id, for the reversale/mandato
                                            // insert.
                                            if (ControlloDati(true, true))
                                            {
                                                if (Insert())
                                                {
                                                    if(ControlloDati(false, true))
                                                    {
                                                        if (InsertReversaliMandati())
                                                        {
                                                            if (OpenerForm.Name == "frmGrid") ((frmGrid)OpenerForm).AggiornaGrid(GridChoice);
                                                            base.Dispose();
                                                            FrmDatiStampaMovimenti _frm = new FrmDatiStampaMovimenti();
                                                            _frm.DescFormaPagRisc = item["DescFormaPagRisc"].ToString();
                                                            _frm.ShowForm(item["Modalità"].ToString(), item["IdTipoMovimento"].ToString(), mIdRevMand, false, true, false);
                                                            _frm.Dispose();
                                                            return true;
                                                        }
                                                    }
                                                    throw new Exception("Salvataggio non eseguito (dati Reversali/Mandati)");
                                                }
                                            }
                                            throw new Exception("Salvataggio non eseguito (dati Accertamenti/Impegni)");
                                        }
                                    }
                                    // Reached only when the environment lock fails. The throws in
                                    // the branches above also end in the catch, which unlocks and
                                    // reports the message.
                                    throw new Exception("Impossibile riservare l'ambiente per l'elaborazione");
                                case "modifica":
                                    // Aggiorna shows its own error message on failure. This case
                                    // returns true either way, and it only closes the form and
                                    // opens the print form on success.
                                    if (Aggiorna())
                                    {
                                        this.Dispose();
                                        if (OpenerForm.Name == "frmGrid") ((frmGrid)OpenerForm).AggiornaGrid(GridChoice);
                                        FrmDatiStampaMovimenti _frm = new FrmDatiStampaMovimenti();
                                        _frm.ShowForm(item["Modalità"].ToString(), item["IdTipoMovimento"].ToString(), mIdRevMand, false, false, false);
                                        _frm.Dispose();
                                    }
                                    return true;
                                default:
                                    break;
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception exc)
            {
                // The unlock is attempted only once the lock has been taken. An exception raised
                // before "LocX" succeeds skips it.
                if (bTransazioneAperta) _dataInterface.ModifyTable(doc, Program.idutente, "UnlocX", false);
                MessageBox.Show(exc.Message, "Aggiornamento dati", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
        }

        /// <summary>
        /// Creates the accertamento/impegno from the current `item` and stores its new id in
        /// mIdAccImp. It returns false after showing a message when XML generation or the write
        /// fails.
        /// </summary>
        private bool Insert()
        {
            try
            {
                AccertamentiImpegni accImp;
                accImp = new AccertamentiImpegni();

                XDocument doc;
                string mstrMessaggio;
                if (accImp.generaXmlInsert(item, out doc, out mstrMessaggio))
                {
                    if (_dataInterface.ModifyTable(doc, Program.idutente, "AccertamentiImpegni", true))
                    {
                        XElement indexTableAccImp;
                        // Finds the XML element whose "name" attribute is "AccertamentiImpegni".
                        // Its element name is the key under which _dataInterface.DictInt holds the
                        // id produced by the write.
                        indexTableAccImp = doc.Descendants().Where(x => (string)x.Attribute("name") == "AccertamentiImpegni").FirstOrDefault();
                        if (indexTableAccImp == null)
                        {
                            throw new Exception("Impossibile determinare l'id dell'accertamento impegno");
                        }

                        // If no DictInt key matches, FirstOrDefault returns the default pair, and
                        // mIdAccImp gets that pair's default value.
                        mIdAccImp = _dataInterface.DictInt.Where(x => x.Key == indexTableAccImp.Name).FirstOrDefault().Value;

                        return true;
                    }
                }
                else MessageBox.Show(mstrMessaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Inserimento dati in archivio", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
        }

        /// <summary>
        /// Creates the reversale/mandato from `item`, stores its id in mIdRevMand, then updates
        /// liquid funds by a signed amount for the chosen payment form.
        /// </summary>
        private bool InsertReversaliMandati()
        {
            try
            {
                ReversaliMandati revMand;
                revMand = new ReversaliMandati();

                XDocument doc;
                string mstrMessaggio;
                if (revMand.generaXmlInsert(item, out doc, out mstrMessaggio))
                {
                    if (_dataInterface.ModifyTable(doc, Program.idutente, "ReversaliMandati", true))
                    {
                        XElement indexTableRM;
                        indexTableRM = doc.Descendants().Where(x => (string)x.Attribute("name") == "ReversaliMandati").FirstOrDefault();
                        if (indexTableRM == null)
                        {
                            throw new Exception("Impossibile determinare l'id della reversale mandato");
                        }

                        // The id is looked up the same way as in Insert: by the name of the
                        // element tagged "ReversaliMandati".
                        mIdRevMand = _dataInterface.DictInt.Where(x => x.Key == indexTableRM.Name).FirstOrDefault().Value;

                        DataEntityThier.AllineamentoContabileEsercizi allineamentiContabili;
                        allineamentiContabili = new DataEntityThier.AllineamentoContabileEsercizi();

                        decimal importo = 0;
                        // A reversale ("R") adds the full total. A mandato ("M") subtracts the net
                        // paid: total 1000, ritenuta 200 and split 100 give -700, and empty
                        // amounts count as 0. Any other type passes 0.
                        if (item["IdTipoMovimento"].ToString() == "R") importo = System.Convert.ToDecimal(item["TotaleMovimento"]);
                        else if (item["IdTipoMovimento"].ToString() == "M")
                            importo =
                                (System.Convert.ToDecimal(item["TotaleMovimento"]) -
                                 System.Convert.ToDecimal((String.IsNullOrEmpty(item["ImpRitenuta"].ToString())) ? 0 : item["ImpRitenuta"]) -
                                 System.Convert.ToDecimal((String.IsNullOrEmpty(item["ImpSplitIVA"].ToString())) ? 0 : item["ImpSplitIVA"])) *
                                -1;
                        allineamentiContabili.AllineamentoDisponibilitàLiquide(Program.idutente, item["mIdFormePagRisc"].ToString(), importo);
                        return true;
                    }
                }
                else MessageBox.Show(mstrMessaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Inserimento dati in archivio", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
        }

        /// <summary>
        /// Writes changes to an existing reversale/mandato. `item` is rebuilt with bSalvataggio =
        /// "0", and the XML update is generated against the form's loaded `dr` row.
        /// </summary>
        private bool Aggiorna()
        {
            try
            {
                ReversaliMandati revMand;
                revMand = new ReversaliMandati();

                impostaHashTableCampi();

                XDocument doc;
                string mstrMessaggio;
                if (revMand.generaXmlUpdate(item, dr, out doc, out mstrMessaggio))
                {
                    if (_dataInterface.ModifyTable(doc, Program.idutente, "ReversaliMandati", false))
                    {
                        return true;
                    }
                }
                else MessageBox.Show(mstrMessaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Aggiornamento dati in archivio", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
        }

        /// <summary>
        /// Deletion is not offered. The user is told so, and the method still returns true.
        /// </summary>
        public override bool Elimina()
        {
            MessageBox.Show("Funzione non attiva.", "Elimina", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            return true;
        }

        #endregion

        #region Caricamento dati in DataGrid
        /// <summary>
        /// Loads the detail rows of reversale/mandato mIdRevMand into DgvDett. In edit mode it also
        /// fills the delibera and contract fields from the first row and refreshes the summary.
        /// </summary>
        private void CaricaDettaglio()
        {
            DataTable dt;
            DataEntityThier.GridDetailsQuery gr;
            gr = new DataEntityThier.GridDetailsQuery();
            gr.ReversaliMandatiOrdinariGridDetail(mIdRevMand.ToString());
            try
            {
                // Setting DataSource to null before assigning the new table makes the grid rebind
                // from scratch. ImpostaGrid and ImpostaCampiDett then run against the new columns.
                dt = _dataInterface.returnData(gr.itemName, gr.tableName, gr.whereCond, gr.orderBy);
                DgvDett.DataSource = null;
                DgvDett.DataSource = dt;
                
                ImpostaGrid();
                ImpostaCampiDett();

                if (Modalita.ToLower() == "modifica")
                {
                    DataRow dr;
                    // In edit mode at least one row is expected. Rows[0] throws on an empty table,
                    // and the catch rethrows that with the "Elenco dettaglio" prefix. This local
                    // dr hides the form's dr field and does not set it.
                    dr = dt.Rows[0];
                    if (dr["IdCodificaDelibera"].ToString() != "")
                    {
                        // The delibera type is set only when it has a value, so an empty column
                        // leaves the combo's current selection unchanged.
                        cboTipoDelibera.SelectedValue = dr["IdCodificaDelibera"];
                    }
                    numerodelibera.Text = dr["NumeroDelibera"].ToString();
                    datadelibera.Text = dr["DataDelibera"].ToString();
                    contratto.Text = dr["Contratto"].ToString();
                    AggiornaRiepilogoMovimento();
                }
            }
            catch (Exception exc)
            {
                string mstrMessaggio;
                mstrMessaggio = "Elenco dettaglio" + "\r\n";
                throw new Exception(mstrMessaggio + exc.Message);
            }
        }

        /// <summary>
        /// Loads into DgvDett the detail rows of the source accertamento/impegno mIdAccImp, for a
        /// new reversale/mandato started from it. The header fields are copied only when bDatiTesta
        /// is set and at least one row came back.
        /// </summary>
        private void CaricaDettaglioDaAccImpOrdinari(bool bDatiTesta)
        {
            DataTable dt;
            DataEntityThier.GridDetailsQuery gr;
            gr = new DataEntityThier.GridDetailsQuery();
            gr.ReversaliMandatiOrdinariDaAccImpOrdinariGridDetail(mIdAccImp.ToString());
            try
            {
                dt = _dataInterface.returnData(gr.itemName, gr.tableName, gr.whereCond, gr.orderBy);
                DgvDett.DataSource = null;
                DgvDett.DataSource = dt;

                ImpostaGrid();
                ImpostaCampiDett();

                if (bDatiTesta && dt.Rows.Count > 0)
                {
                    DataRow dr;
                    dr = dt.Rows[0];
                    if (dr["IdCodificaDelibera"].ToString() != "")
                    {
                        cboTipoDelibera.SelectedValue = dr["IdCodificaDelibera"];
                    }
                    numerodelibera.Text = dr["NumeroDelibera"].ToString();
                    datadelibera.Text = dr["DataDelibera"].ToString();
                    contratto.Text = dr["Contratto"].ToString();                    
                }
                // Unlike CaricaDettaglio, this refreshes the summary in every case, including when
                // no rows came back.
                AggiornaRiepilogoMovimento();
            }
            catch (Exception exc)
            {
                string mstrMessaggio;
                mstrMessaggio = "Elenco dettaglio" + "\r\n";
                throw new Exception(mstrMessaggio + exc.Message);
            }
        }
        #endregion
    }
}
