/*
 * Handles the withholding-tax (ritenuta) and split-VAT parts of the form that reverses ordinary
 * reversali and mandati, plus the payment-method combo and the save-time checks.
 * CaricaMovimRitenutaFiscale and CaricaMovimRegimeSplitIVA read the linked movement and fill the
 * mId* fields that CaricaDatiAccertamento* later use to load the related accertamento into
 * DgvDettAcc* and drTestaAcc*. Panel buttons and the aliquota field update the amounts, and
 * AggiornaImpNettoMovimento derives the net total from them. ControlloDati refuses to save until
 * each linked panel has been opened in "nuovo" mode and then closed. It then fills the shared item
 * table through impostaHashTableCampi and runs the business and budget checks; the
 * impostaHashTableCampiStornoAcc* methods refill the same item for the matching accertamento
 * reversal.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ServiceModel;
using DataEntityThier;
using ReportThier;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace GarviZo
{
    public partial class FrmStornoReversaliMandatiOrdinari : GarviZo.childForm
    {
        private void CaricaCboFormePagamento()
        {   // carica combo forme di pagamento
            try
            {
                // The DataSource is detached before Items.Clear because a bound ComboBox does not
                // allow its Items to be changed directly.
                cboFormePagamento.DataSource = null;
                cboFormePagamento.Items.Clear();
                // Only active payment methods of the selected year and entity are listed.
                string sCondWhere = "Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " And IdEnte = " + GlobalEnvironment.IdEnteSelezionato + " And SeAttiva <> 0" ;
                DataTable dtbl = _dataInterface.returnData("IdFormePagamento, Descrizione", "TabellaFormePagamento", sCondWhere, "Descrizione");
                // With no rows the combo is left unbound and empty, with not even the blank entry
                // added below.
                if (dtbl.Rows.Count == 0) return;
                List<MyCollection> langs = new List<MyCollection>();
                // Key 0 with empty text is the first entry, so the combo opens with no payment
                // method chosen.
                langs.Add(new MyCollection(0, ""));
                foreach (DataRow dr in dtbl.Rows)
                {
                    langs.Add(new MyCollection((object)dr["IdFormePagamento"], dr["Descrizione"].ToString().Trim()));
                }
                cboFormePagamento.DataSource = langs;
                // Binding goes through MyCollection's getKey and getValue members, so
                // SelectedValue returns the IdFormePagamento and the text shown is the trimmed
                // Descrizione.
                cboFormePagamento.ValueMember = "getKey";
                cboFormePagamento.DisplayMember = "getValue";
                cboFormePagamento.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // Every loader here catches any failure and throws a new exception whose message
                // starts with a short label for the step, so the caller can tell which load
                // failed.
                string mes = "Elenco forme pagamento" + "\r\n";
                throw new Exception(mes + ex.Message);
            }
        }

        private void esercizio_TextChanged(object sender, EventArgs e)
        {

        }

        private void btnLoadFornitori_Click(object sender, EventArgs e)
        {

        }

        private void codicericercafornitore_TextChanged(object sender, EventArgs e)
        {

        }

        private void CaricaMovimRitenutaFiscale()
        {
            try
            {
                // The join links the movement header to its detail rows and to the
                // chart-of-accounts entry of the detail, which supplies the code and description
                // shown as RitenutaCapitoli.
                string tabella = "" + "ReversaliMandati Inner Join " +
                    "DettaglioReversaliMandati DRM On ReversaliMandati.IdRevMand = DRM.IdRevMand " +
                    "Inner Join PianoContiFin On PianoContiFin.IdPianoContiFin = DRM.IdPianoContiFinCompetenzaMov";
                // Rows[0] takes only the first detail row of movement mIdMovRitenuta. If no row
                // matches, the index error is caught below and rethrown under the ritenuta label.
                DataRow drRR = _dataInterface.returnData("ReversaliMandati.Esercizio, Numero, " +
                    "Case TipoMovimento When 'R' Then 'Reversale' Else 'Mandato' End As DescTipoMov, " +
                    "DataEmissione, IdAccImp, DRM.IdDettRevMand, DRM.IdDettAccImp, DRM.Causale, DRM.Competenza, " +
                    "DRM.IdPianoContiFinCompetenzaMov, DRM.RimanenzaCompetenza, PianoContiFin.Codice As RitenutaCapitoli, " +
                    "PianoContiFin.Descrizione As DescRitenutaCapitoli", tabella,
                    "ReversaliMandati.IdRevMand = " + mIdMovRitenuta, "").Rows[0];

                // These three ids are set in every mode, because the storno hashtables and
                // CaricaDatiAccertamentoRitenuta need them even when the editable fields are not
                // refilled.
                mIdDettMovRitenuta = Convert.ToInt32(drRR["IdDettRevMand"]);
                mIdAccImpRitenuta = Convert.ToInt32(drRR["IdAccImp"]);
                mIdDettAccImpRitenuta = Convert.ToInt32(drRR["IdDettAccImp"]);

                esercizioRitenuta.Text = drRR["Esercizio"].ToString();
                numeroRitenuta.Text = drRR["Numero"].ToString();
                tipoMovimRitenuta.Text = drRR["DescTipoMov"].ToString();
                dataemissRitenuta.Text = drRR["DataEmissione"].ToString();
                // The causale, aliquota, remaining balance, account and amount are prefilled only
                // in "nuovo" mode. In other modes they keep whatever values are already on screen.
                if (Modalita.ToLower() == "nuovo")
                {
                    causaleritenuta.Text = drRR["Causale"].ToString();
                    // The aliquota comes from the first row of the main detail grid DgvDett, not
                    // from the ritenuta movement.
                    aliquotapercentualeritenutafiscale.Text = DgvDett.Rows[0].Cells["AliquotaPercentualeRitenutaFiscale"].Value.ToString();
                    mRimanenzaRitenuta = Convert.ToDecimal(drRR["RimanenzaCompetenza"]);
                    _IdCapitoloRitenuta = Convert.ToInt32(drRR["IdPianoContiFinCompetenzaMov"]);
                    ritenutacapitoli.Text = drRR["RitenutaCapitoli"].ToString();
                    DescRitenutaCapitoli.Text = drRR["DescRitenutaCapitoli"].ToString();
                    // With aliquota 0 the withholding equals the whole remaining balance of the
                    // ritenuta movement. Otherwise it is computed from the main movement's
                    // competenza.
                    if (Convert.ToDecimal(aliquotapercentualeritenutafiscale.Text) == 0)
                    {
                        ritenuta.Text = mRimanenzaRitenuta.ToString();
                    }
                    else
                    {
                        ritenuta.Text = CalcolaImpRitenutaSuAliquota().ToString();
                    }
                    // The net total shown is recomputed as soon as a prefilled amount is
                    // available.
                    AggiornaImpNettoMovimento();
                }
            }
            catch (Exception ex)
            {
                string mes = "Dati movimento ritenuta fiscale" + "\r\n";
                throw new Exception(mes + ex.Message);
            }
        }

        private void CaricaStornoRitenutaFiscale(string idRevMandRitenutaStorno)
        {
            try
            {
                // Reads the amount already reversed on the withholding side. Rows[0] throws if
                // idRevMandRitenutaStorno has no row, and that error is rethrown under this
                // method's label.
                DataRow drRR = _dataInterface.returnData("Competenza", "DettaglioReversaliMandatiStorno", 
                    "IdRevMandStorno = " + Convert.ToInt32(idRevMandRitenutaStorno), "").Rows[0];

                RitenutaMovimento.Text = drRR["Competenza"].ToString();
                // The net is total minus withholding only; any split-VAT amount is subtracted
                // later by CaricaStornoSplitIVA. Example: totale 1000 and Competenza 200 give 800.
                NettoMovimento.Text = (Convert.ToDecimal(totalemovimento.Text) - Convert.ToDecimal(RitenutaMovimento.Text)).ToString();
                lblRitenutaMovim.Visible = true;
                RitenutaMovimento.Visible = true;
                lblNettoMovim.Visible = true;
                NettoMovimento.Visible = true;
            }
            catch (Exception ex)
            {
                string mes = "caricamento imp. storno ritenuta fiscale" + "\r\n";
                throw new Exception(mes + ex.Message);
            }
        }

        private void ImpostaGroupBoxInserimRitenuta()
        {
            // Only the group's caption is drawn orange. Each child control is reset to the normal
            // text colour because child controls inherit ForeColor from their container.
            groupBoxInserimRitenuta.ForeColor = Color.DarkOrange;
            foreach (Control c in groupBoxInserimRitenuta.Controls)
            {
                c.ForeColor = SystemColors.ControlText;
            }
        }

        /// <summary>
        /// The same button opens and closes the ritenuta panel, and its caption tells the user
        /// which action comes next.
        /// </summary>
        private void btnInsRitenuta_Click(object sender, EventArgs e)
        {
            if (groupBoxInserimRitenuta.Visible)
            {
                btnInsRitenuta.Text = "Storno ritenuta";
                groupBoxInserimRitenuta.Visible = false;
                // On closing, the net is refreshed so that any edited amount shows up in the
                // summary fields.
                AggiornaImpNettoMovimento();
            }
            else
            {
                // The account code is never editable here; it can only come from the loaded
                // ritenuta movement.
                ritenutacapitoli.Enabled = false;
                if (Modalita.ToLower() == "nuovo")
                {
                    DescRitenutaCapitoli.Visible = true;
                    // This flag records that the panel was opened in "nuovo" mode. ControlloDati
                    // blocks saving while a ritenuta movement exists and the flag is still false.
                    _bRitenutaVisualizzata = true;
                    // The && stops Convert.ToDecimal from running on an empty aliquota, which
                    // would throw a FormatException.
                    if (aliquotapercentualeritenutafiscale.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualeritenutafiscale.Text) > 0)
                    {
                        // When the competenza of the first detail row equals its remaining
                        // balance, both the aliquota and the amount are locked. Otherwise only the
                        // aliquota is unlocked, and the amount keeps its current state until the
                        // aliquota loses focus.
                        if (Convert.ToDecimal(DgvDett.Rows[0].Cells["Competenza"].Value) ==
                            Convert.ToDecimal(DgvDett.Rows[0].Cells["RimanenzaCompetenza"].Value))
                        {
                            aliquotapercentualeritenutafiscale.Enabled = false;
                            ritenuta.Enabled = false;
                            aliquotapercentualeritenutafiscale.BackColor = _ColorOff;
                            ritenuta.BackColor = _ColorOff;
                        }
                        else
                        {
                            aliquotapercentualeritenutafiscale.Enabled = true;
                            aliquotapercentualeritenutafiscale.BackColor = _ColorOn;
                        }
                    }
                }
                btnInsRitenuta.Text = "Chiudi ritenuta";
                ImpostaGroupBoxInserimRitenuta();
                groupBoxInserimRitenuta.Visible = true;
            }
        }

        private void ritenutacapitoli_LostFocus(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// In "nuovo" mode a positive aliquota fixes the amount by calculation and locks it. An
        /// empty or zero aliquota unlocks the amount for manual entry.
        /// </summary>
        private void aliquotapercentualeritenutafiscale_LostFocus(object sender, EventArgs e)
        {
            if (Modalita.ToLower() == "nuovo")
            {
                if (aliquotapercentualeritenutafiscale.Text.Trim() != "" && Convert.ToDecimal(aliquotapercentualeritenutafiscale.Text) > 0)
                {
                    ritenuta.Text = CalcolaImpRitenutaSuAliquota().ToString();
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
        /// The competenza of the first DgvDett row is rounded to cents, divided by 100 and
        /// multiplied by the aliquota, then rounded to cents again with halves away from zero.
        /// Example: 1234.565 becomes 1234.57, and at 20 the result is 246.914, which rounds to
        /// 246.91. An empty aliquota text throws a FormatException.
        /// </summary>
        private decimal CalcolaImpRitenutaSuAliquota()
        {
            decimal mAliquota = Convert.ToDecimal(aliquotapercentualeritenutafiscale.Text);
            decimal mCompetenza = Math.Round(Convert.ToDecimal(DgvDett.Rows[0].Cells["Competenza"].Value), 2, MidpointRounding.AwayFromZero);
            return Math.Round(Convert.ToDecimal((mCompetenza / 100) * mAliquota), 2, MidpointRounding.AwayFromZero);
        }

        private void DescRitenutaCapitoli_DoubleClick(object sender, EventArgs e)
        {
            // A double click switches the description box between three times its height and its
            // normal height. _elargeDescrBreveComp tracks which state is current, so two clicks
            // restore the size, for example 20, then 60, then 20.
            if (!_elargeDescrBreveComp)
            {
                DescRitenutaCapitoli.Height = DescRitenutaCapitoli.Height * 3;
                _elargeDescrBreveComp = true;
            }
            else
            {
                DescRitenutaCapitoli.Height = DescRitenutaCapitoli.Height / 3;
                _elargeDescrBreveComp = false;
            }
        }

        private void PulisciCampiRitenutaFiscale()
        {
            causaleritenuta.Text = "";
            _IdCapitoloRitenuta = 0;
            aliquotapercentualeritenutafiscale.Text = "";
            ritenutacapitoli.Text = "";
            DescRitenutaCapitoli.Text = "";
            // The amount is reset to "0" rather than "", so the later decimal comparisons treat it
            // as zero.
            ritenuta.Text = "0";

            toolStripDett.Enabled = true;
        }

        private void CaricaMovimRegimeSplitIVA()
        {
            try
            {
                // The query matches the ritenuta loader, but the account columns are aliased for
                // the split-VAT fields.
                string tabella = "" + "ReversaliMandati Inner Join " +
                    "DettaglioReversaliMandati DRM On ReversaliMandati.IdRevMand = DRM.IdRevMand " +
                    "Inner Join PianoContiFin On PianoContiFin.IdPianoContiFin = DRM.IdPianoContiFinCompetenzaMov";
                DataRow drRR = _dataInterface.returnData("ReversaliMandati.Esercizio, Numero, " +
                    "Case TipoMovimento When 'R' Then 'Reversale' Else 'Mandato' End As DescTipoMov, " +
                    "DataEmissione, IdAccImp, DRM.IdDettRevMand, DRM.IdDettAccImp, DRM.Causale, DRM.Competenza, " +
                    "DRM.IdPianoContiFinCompetenzaMov, DRM.RimanenzaCompetenza, PianoContiFin.Codice As SplitIVACapitoli, " +
                    "PianoContiFin.Descrizione As DescSplitIVACapitoli", tabella,
                    "ReversaliMandati.IdRevMand = " + mIdMovSplitIVA, "").Rows[0];

                // As for the ritenuta, the ids are always stored. Unlike the ritenuta loader, this
                // method puts no year, number or date of the movement on screen.
                mIdDettMovSplitIVA = Convert.ToInt32(drRR["IdDettRevMand"]);
                mIdAccImpSplitIVA = Convert.ToInt32(drRR["IdAccImp"]);
                mIdDettAccImpSplitIVA = Convert.ToInt32(drRR["IdDettAccImp"]);

                if (Modalita.ToLower() == "nuovo")
                {
                    CausaleSplitIVA.Text = drRR["Causale"].ToString();
                    mRimanenzaSplitIVA = Convert.ToDecimal(drRR["RimanenzaCompetenza"]);
                    _IdCapitoloSplitIVA = Convert.ToInt32(drRR["IdPianoContiFinCompetenzaMov"]);
                    SplitIVACapitoli.Text = drRR["SplitIVACapitoli"].ToString();
                    DescSplitIVACapitoli.Text = drRR["DescSplitIVACapitoli"].ToString();
                    // In "nuovo" mode the split-VAT amount is copied from the VAT of the movement
                    // being reversed, not from the linked movement's remaining balance.
                    ImpSplitIVA.Text = ivamovimento.Text;
                    AggiornaImpNettoMovimento();
                }
            }
            catch (Exception ex)
            {
                string mes = "Dati movimento split IVA" + "\r\n";
                throw new Exception(mes + ex.Message);
            }
        }

        private void CaricaStornoSplitIVA(string idRevMandSplitIVAStorno)
        {
            try
            {
                DataRow drRR = _dataInterface.returnData("Competenza", "DettaglioReversaliMandatiStorno",
                    "IdRevMandStorno = " + Convert.ToInt32(idRevMandSplitIVAStorno), "").Rows[0];

                SplitIVAMovimento.Text = drRR["Competenza"].ToString();
                // Empty ritenuta or split text counts as 0. The net therefore subtracts whichever
                // reversed amounts are loaded, for example 1000 - 200 - 100 = 700.
                NettoMovimento.Text = (Convert.ToDecimal(totalemovimento.Text) - Convert.ToDecimal((RitenutaMovimento.Text == "" ? "0" : RitenutaMovimento.Text)) -
                    Convert.ToDecimal((SplitIVAMovimento.Text == "" ? "0" : SplitIVAMovimento.Text))).ToString();
                lblSplitIVAMovim.Visible = true;
                SplitIVAMovimento.Visible = true;
                lblNettoMovim.Visible = true;
                NettoMovimento.Visible = true;
            }
            catch (Exception ex)
            {
                string mes = "caricamento imp. storno split IVA" + "\r\n";
                throw new Exception(mes + ex.Message);
            }
        }

        private void ImpostaGroupBoxInserimSplitIVA()
        {
            groupBoxInserimSplitIVA.ForeColor = Color.DarkOrange;
            foreach (Control c in groupBoxInserimSplitIVA.Controls)
            {
                c.ForeColor = SystemColors.ControlText;
            }
        }

        /// <summary>
        /// Works like btnInsRitenuta_Click, except that both the account and the amount stay
        /// locked, because the amount always follows ivamovimento.
        /// </summary>
        private void btnInsSplitIVA_Click(object sender, EventArgs e)
        {
            if (groupBoxInserimSplitIVA.Visible)
            {
                btnInsSplitIVA.Text = "Storno split IVA";
                groupBoxInserimSplitIVA.Visible = false;
                AggiornaImpNettoMovimento();
            }
            else
            {
                SplitIVACapitoli.Enabled = false;
                ImpSplitIVA.Enabled = false;
                ImpSplitIVA.BackColor = _ColorOff;

                if (Modalita.ToLower() == "nuovo")
                {
                    DescSplitIVACapitoli.Visible = true;
                    // ControlloDati checks this flag in the same way as _bRitenutaVisualizzata.
                    _bSplitIvaVisualizzata = true;
                    ImpSplitIVA.Text = ivamovimento.Text;
                }
                btnInsSplitIVA.Text = "Chiudi split IVA";
                ImpostaGroupBoxInserimSplitIVA();
                groupBoxInserimSplitIVA.Visible = true;
            }
        }

        /// <summary>
        /// Empty amounts are first set to "0" so that Convert.ToDecimal does not throw on them. A
        /// side with an amount of zero or less is hidden and cleared. If neither side is positive,
        /// the net is hidden and cleared too.
        /// </summary>
        private void AggiornaImpNettoMovimento()
        {
            if (ritenuta.Text.Trim() == "") ritenuta.Text = "0";
            if (ImpSplitIVA.Text.Trim() == "") ImpSplitIVA.Text = "0";
            if (Convert.ToDecimal(ritenuta.Text) > 0 || Convert.ToDecimal(ImpSplitIVA.Text) > 0)
            {
                if (Convert.ToDecimal(ImpSplitIVA.Text) > 0)
                {
                    SplitIVAMovimento.Text = ImpSplitIVA.Text;
                    // This net covers the split VAT alone and is overwritten below whenever a
                    // withholding is also present.
                    NettoMovimento.Text = (Convert.ToDecimal(totalemovimento.Text) - Convert.ToDecimal(SplitIVAMovimento.Text)).ToString();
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
                if (Convert.ToDecimal(ritenuta.Text) > 0)
                {
                    RitenutaMovimento.Text = ritenuta.Text;
                    // With both amounts present the net subtracts both. Example: totale 1000,
                    // ritenuta 200 and split 100 give 700; with split 0 the net is 800.
                    if (Convert.ToDecimal(ImpSplitIVA.Text) > 0)
                        NettoMovimento.Text = (Convert.ToDecimal(totalemovimento.Text) -
                            Convert.ToDecimal(RitenutaMovimento.Text) - Convert.ToDecimal(SplitIVAMovimento.Text)).ToString();
                    else NettoMovimento.Text = (Convert.ToDecimal(totalemovimento.Text) - Convert.ToDecimal(RitenutaMovimento.Text)).ToString();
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

        private void impostaHashTableCampi()
        {
            // item is a single table shared by every impostaHashTable* method and is rebuilt from
            // scratch on each call, so whichever method ran last decides what it holds.
            item.Clear();
            item.Add("Tab", "DettaglioReversaliMandatiStorno");
            item.Add("mIdRevMandStorno", mIdRevMandStorno);
            item.Add("mIdRevMand", mIdRevMand.ToString());
            item.Add("mIdAccImp", mIdAccImp.ToString());
            item.Add("mIdFornCorrisp", mIdFornCorrisp.ToString());
            item.Add("IdTipoMovimento", cboTipoMovimento.SelectedValue.ToString());
            item.Add("Modalità", Modalita.ToLower());
            // Only the first letter is sent, upper-cased, for example "Mandato" becomes "M".
            item.Add("TipoMovRevMand", TipoMovimRevMand.Text.Substring(0, 1).ToUpper());
            item.Add("AnnoMovRevMand", esercizioRevMand.Text);
            item.Add("NumeroRevMand", numeroRevMand.Text);
            item.Add("AnnoMovAccImp", esercizioAccImp.Text);
            item.Add("dataemissRR", utilitiesSupport.normalizzacampoVuotoGrid(dataemissRR.Text));
            // setHashTableItem adds entries from the form's controls to the table, and its return
            // value replaces item. Keys added before it are part of the table it receives.
            item = utilitiesSupport.setHashTableItem(item, this.Controls, false);
            item.Add("AnnoMovimento", esercizio.Text);
            item.Add("MeseAperto", Program.meseAperto.ToString());
            item.Add("dataemissione", utilitiesSupport.normalizzacampoVuotoGrid(dataemissione.Text.Trim()));
            item.Add("DataEmissCaricata", dataEmissCaricata);
            // If no delibera type is selected, "0" is sent instead of a null.
            item.Add("IdCodificaDelibera", (cboTipoDelibera.SelectedValue ?? 0).ToString());
            item.Add("numerodelibera", numerodelibera.Text);
            item.Add("datadelibera", datadelibera.Text);
            item.Add("contratto", contratto.Text.Trim());
            item.Add("codicericercafornitore", codicericercafornitore.Text.Trim());
            item.Add("mIdFormePagRisc", cboFormePagamento.SelectedValue.ToString());
            item.Add("DGVDettaglio", DgvDett);
            item.Add("TotaleMovimento", totalemovimento.Text);
            item.Add("IdUtente", Program.idutente);

            // ###################################################### RITENUTA ############################################################
            item.Add("CausaleRitenuta", causaleritenuta.Text.Trim());
            item.Add("mIdCapitoloRitenuta", _IdCapitoloRitenuta.ToString());
            item.Add("RitenutaCapitolo", ritenutacapitoli.Text);
            item.Add("AliquotaPercRitenutaFisc", aliquotapercentualeritenutafiscale.Text);
            item.Add("ImpRitenuta", ritenuta.Text.Trim() == "" ? "0" : ritenuta.Text);
            item.Add("RimanenzaRitenuta", mRimanenzaRitenuta.ToString());
            item.Add("mIdMovRitenuta", mIdMovRitenuta.ToString());
            item.Add("mIdDettMovRitenuta", mIdDettMovRitenuta.ToString());
            item.Add("mIdAccImpRitenuta", mIdAccImpRitenuta.ToString());
            item.Add("mIdDettAccImpRitenuta", mIdDettAccImpRitenuta.ToString());
            // ###################################################### SPLIT IVA ###########################################################
            item.Add("CausaleSplitIVA", CausaleSplitIVA.Text.Trim());
            item.Add("mIdCapitoloSplitIVA", _IdCapitoloSplitIVA.ToString());
            item.Add("SplitIVACapitolo", SplitIVACapitoli.Text);
            item.Add("ImpSplitIVA", ImpSplitIVA.Text.Trim() == "" ? "0" : ImpSplitIVA.Text);
            item.Add("RimanenzaSplitIVA", mRimanenzaSplitIVA.ToString());
            item.Add("mIdMovSplitIVA", mIdMovSplitIVA.ToString());
            item.Add("mIdDettMovSplitIVA", mIdDettMovSplitIVA.ToString());
            item.Add("mIdAccImpSplitIVA", mIdAccImpSplitIVA.ToString());
            item.Add("mIdDettAccImpSplitIVA", mIdDettAccImpSplitIVA.ToString());
        }

        /// <summary>
        /// Prepares item for reversing the accertamento linked to the withholding. The movement
        /// type is always "SA" and there is no reversale issue date.
        /// </summary>
        private void impostaHashTableCampiStornoAccRitenuta()
        {
            item.Clear();
            item.Add("Tab", "DettaglioAccertamentiImpegniStorno");
            item.Add("mIdAccImp", mIdAccImpRitenuta);
            // drTestaAccRitenuta and DgvDettAccRitenuta must have been loaded by
            // CaricaDatiAccertamentoRitenuta before this runs.
            item.Add("mIdFornCorrisp", drTestaAccRitenuta["IdFornCorrisp"].ToString());
            item.Add("IdTipoMovimento", "SA");
            item.Add("Modalità", Modalita.ToLower());
            item.Add("AnnoMovAccImp", drTestaAccRitenuta["Esercizio"].ToString());
            item.Add("dataemissRR", utilitiesSupport.normalizzacampoVuotoGrid(""));
            item.Add("AnnoMovimento", esercizio.Text);
            item.Add("MeseAperto", Program.meseAperto.ToString());
            item.Add("dataemissione", utilitiesSupport.normalizzacampoVuotoGrid(dataemissione.Text.Trim()));
            // Delibera and contract data come from the first detail row of the accertamento, not
            // from the form's own fields.
            item.Add("IdCodificaDelibera", DgvDettAccRitenuta.Rows[0].Cells["IdCodificaDelibera"].Value.ToString());
            item.Add("numerodelibera", DgvDettAccRitenuta.Rows[0].Cells["NumeroDelibera"].Value.ToString());
            item.Add("datadelibera", DgvDettAccRitenuta.Rows[0].Cells["DataDelibera"].Value.ToString());
            item.Add("contratto", DgvDettAccRitenuta.Rows[0].Cells["Contratto"].Value.ToString().Trim());
            // The first row of the grid is overwritten with the withholding amount before the grid
            // is added, so the reversal moves that amount and not the original one.
            DgvDettAccRitenuta.Rows[0].Cells["Competenza"].Value = ritenuta.Text;
            DgvDettAccRitenuta.Rows[0].Cells["Totale"].Value = ritenuta.Text;
            item.Add("DGVDettaglio", DgvDettAccRitenuta);
            item.Add("TotaleMovimento", ritenuta.Text);
            item.Add("IdUtente", Program.idutente);
        }

        /// <summary>
        /// Mirror of the ritenuta version for the split-VAT accertamento, using drTestaAccSplitIVA
        /// and ImpSplitIVA.
        /// </summary>
        private void impostaHashTableCampiStornoAccSplitIVA()
        {
            item.Clear();
            item.Add("Tab", "DettaglioAccertamentiImpegniStorno");
            item.Add("mIdAccImp", mIdAccImpSplitIVA.ToString());
            item.Add("mIdFornCorrisp", drTestaAccSplitIVA["IdFornCorrisp"].ToString());
            item.Add("IdTipoMovimento", "SA");
            item.Add("Modalità", Modalita.ToLower());
            item.Add("AnnoMovAccImp", drTestaAccSplitIVA["Esercizio"].ToString());
            item.Add("dataemissRR", utilitiesSupport.normalizzacampoVuotoGrid(""));
            item.Add("AnnoMovimento", esercizio.Text);
            item.Add("MeseAperto", Program.meseAperto.ToString());
            item.Add("dataemissione", utilitiesSupport.normalizzacampoVuotoGrid(dataemissione.Text.Trim()));
            item.Add("IdCodificaDelibera", DgvDettAccSplitIVA.Rows[0].Cells["IdCodificaDelibera"].Value.ToString());
            item.Add("numerodelibera", DgvDettAccSplitIVA.Rows[0].Cells["NumeroDelibera"].Value.ToString());
            item.Add("datadelibera", DgvDettAccSplitIVA.Rows[0].Cells["DataDelibera"].Value.ToString());
            item.Add("contratto", DgvDettAccSplitIVA.Rows[0].Cells["Contratto"].Value.ToString().Trim());
            // Here too, both columns of the first row take the split-VAT amount.
            DgvDettAccSplitIVA.Rows[0].Cells["Competenza"].Value = ImpSplitIVA.Text;
            DgvDettAccSplitIVA.Rows[0].Cells["Totale"].Value = ImpSplitIVA.Text;
            item.Add("DGVDettaglio", DgvDettAccSplitIVA);
            item.Add("TotaleMovimento", ImpSplitIVA.Text);
            item.Add("IdUtente", Program.idutente);
        }

        /// <summary>
        /// The checks run in a fixed order and stop at the first failure: the ritenuta panel must
        /// have been opened in "nuovo" mode if a ritenuta movement exists, and it must be closed.
        /// The split-VAT panel has the same two checks. Only then are the business rules run.
        /// </summary>
        private bool ControlloDati()
        {
            if (Modalita.ToLower() == "nuovo" && mIdMovRitenuta != 0 && !_bRitenutaVisualizzata)
            {
                utilitiesSupport.messaggioAvviso("Prima di salvare, controllare i dati nel pannello storno ritenuta");
                return false;
            }
            else if (groupBoxInserimRitenuta.Visible)
            {
                utilitiesSupport.messaggioAvviso("Chiudere il pannello della ritenuta");
                return false;
            }
            else if (Modalita.ToLower() == "nuovo" && mIdMovSplitIVA != 0 && !_bSplitIvaVisualizzata)
            {
                utilitiesSupport.messaggioAvviso("Prima di salvare, controllare i dati nel pannello storno split IVA");
                return false;
            }
            else if (groupBoxInserimSplitIVA.Visible)
            {
                utilitiesSupport.messaggioAvviso("Chiudere il pannello split IVA");
                return false;
            }
            else
            {
                StornoReversaliMandati _storno = new StornoReversaliMandati();
                string mes;
                string ctrl;
                bool warning;
                // item must be rebuilt here, because controlloDati reads the form's current values
                // from it.
                impostaHashTableCampi();
                if (_storno.controlloDati(item, out mes, out ctrl, out warning))
                {
                    // After the business check passes, the balance of accertamento/impegno
                    // mIdAccImp is checked against DgvDett, using the login year, month, entity
                    // and user. A false result from that check blocks saving.
                    BilancioConsuntivo bc = new BilancioConsuntivo();
                    bc.Esercizio = Program.annoAccesso; bc.Mese = Program.dataSistemaAccesso.Month;
                    bc.IdEnte = Program.idEnteAccessoLogIn; bc.UserId = Program.idutente;
                    bc.DataSistema = Program.dataSistemaAccesso;
                    if (!bc.CheckAllineamentoResiduoMovimento(mIdAccImp, DgvDett, true, true))
                    {
                        return false;
                    }
                    return true;
                }
                else
                {
                    // On failure the message is shown, and the control on tabPage1 whose name
                    // matches ctrl gets focus, with the first tab brought forward first if needed.
                    utilitiesSupport.messaggioStop(mes);
                    foreach (Control cr in tabPage1.Controls)
                    {
                        if (cr.Name == ctrl)
                        {
                            if (tabControl1.SelectedTab != tabPage1)
                            {
                                tabControl1.SelectedIndex = 0;
                            }
                            cr.Focus();
                        }
                    }
                    return false;
                }
            }
        }

        private void CaricaDatiAccertamentoRitenuta()
        {
            try
            {
                DataTable dtbl;
                GridDetailsQuery _gridDt = new GridDetailsQuery();
                // GridDetailsQuery supplies the columns, table, filter and order, and
                // _dataInterface runs the query. mIdAccImpRitenuta must already be set by
                // CaricaMovimRitenutaFiscale.
                _gridDt.AccertamentiImpegniOrdinariPerStornoGridDetail(mIdAccImpRitenuta.ToString());
                dtbl = _dataInterface.returnData(_gridDt.itemName, _gridDt.tableName, _gridDt.whereCond, _gridDt.orderBy);
                // The old binding is cleared before the new table is bound.
                DgvDettAccRitenuta.DataSource = null;
                DgvDettAccRitenuta.DataSource = dtbl;
                // The header row supplies IdFornCorrisp and Esercizio to
                // impostaHashTableCampiStornoAccRitenuta. If no header is found, Rows[0] throws
                // and the error is rethrown below.
                drTestaAccRitenuta = _dataInterface.returnData("*", "AccertamentiImpegni", "IdAccImp = " + mIdAccImpRitenuta, "").Rows[0];
            }
            catch (Exception ex)
            {
                throw new Exception("Errore nel caricamento dati accertamento relativo alla reversale ritenuta fiscale:" + Environment.NewLine + ex.Message);
            }
        }

        private void CaricaDatiAccertamentoSplitIVA()
        {
            try
            {
                DataTable dtbl;
                GridDetailsQuery _gridDt = new GridDetailsQuery();
                // Same steps as the ritenuta loader, keyed on mIdAccImpSplitIVA, which
                // CaricaMovimRegimeSplitIVA sets.
                _gridDt.AccertamentiImpegniOrdinariPerStornoGridDetail(mIdAccImpSplitIVA.ToString());
                dtbl = _dataInterface.returnData(_gridDt.itemName, _gridDt.tableName, _gridDt.whereCond, _gridDt.orderBy);
                DgvDettAccSplitIVA.DataSource = null;
                DgvDettAccSplitIVA.DataSource = dtbl;
                drTestaAccSplitIVA = _dataInterface.returnData("*", "AccertamentiImpegni", "IdAccImp = " + mIdAccImpSplitIVA, "").Rows[0];
            }
            catch (Exception ex)
            {
                throw new Exception("Errore nel caricamento dati accertamento relativo alla reversale scissione IVA:" + Environment.NewLine + ex.Message);
            }
        }
    }
}
