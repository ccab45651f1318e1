/*
 * Edits the financial chart of accounts for one fiscal year: it loads the year's accounts into a
 * tree, shows the amounts of the selected account for the chosen month, and inserts, updates or
 * deletes accounts. CaricaPianoConti queries PianoContiFin, builds the tree and calls Nuovo to
 * reset the form. Selecting a node runs CaricaVoce, which turns the node's semicolon key into a
 * parameterized query. For chapter-level accounts it then fetches the amounts through
 * BilancioConsuntivo. Salva and Elimina both fill the shared Hashtable item through
 * impostaHashTableCampi; PianoContiFin turns that into an XML document that ModifyTable applies.
 * mIdPianoConti, mIdDatiContabili, _capitolo and dr are set by CaricaVoce and cleared by Nuovo,
 * and mIdPianoConti set to 0 means a new account.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using DataEntityThier;

namespace GarviZo
{
    // Piano dei conti finanziario (bilancio consuntivo): albero di mastri, titoli, categorie,
    // capitoli e partitarie dell'esercizio con gli importi del mese scelto. Si inseriscono,
    // modificano ed eliminano i conti; previsioni e variazioni si scrivono solo sulla previsione
    // (mese 0), negli altri mesi solo i blocchi dello stanziamento.
    public partial class FrmPianoContiFinanziario : childForm
    {
        /// <summary>
        /// Year being edited; the constructor takes it from Program.annoAccesso and Modifica
        /// overwrites it with the year of the chosen list row.
        /// </summary>
        protected int _esercizio;
        /// <summary>
        /// When true, Modifica keeps the current month, and the situation report, toolbar
        /// permissions and list refresh use the forecast variants.
        /// </summary>
        protected bool _soloPrevisione;
        /// <summary>
        /// Key of the loaded account, or 0 for a new one; it decides insert versus update and
        /// whether the code is composed from the levels.
        /// </summary>
        private int mIdPianoConti;
        private int mIdDatiContabili;
        /// <summary>
        /// Amounts as loaded from the database, kept so impostaHashTableCampi can add to the
        /// availability only the difference the user typed.
        /// </summary>
        private EntityCapitolo _capitolo;
        /// <summary>
        /// Row of the loaded account, handed to generaXmlUpdate when saving an existing account.
        /// </summary>
        private DataRow dr;
        DataEntityThier.DataInterface _dataInterface = new DataEntityThier.DataInterface();
        DataEntityThier.PianoContiFin _pianoConti = new DataEntityThier.PianoContiFin();
        /// <summary>
        /// Reused for every save and delete; impostaHashTableCampi clears and refills it before
        /// each use.
        /// </summary>
        Hashtable item = new Hashtable();
        DataEntityThier.UtilitiesSupport utilitiesSupport = new DataEntityThier.UtilitiesSupport();

        public FrmPianoContiFinanziario()
        {
            InitializeComponent();
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
            _esercizio = Program.annoAccesso;

            // The combo's values are strings, so every assignment to SelectedValue in this form
            // passes a string.
            cboMeseBilancio.ValueMember = "getKey";
            cboMeseBilancio.DisplayMember = "getValue";
            cboMeseBilancio.DataSource = new DataEntityThier.CaricaComboBox().CboMesiBilancio(false);
            cboMeseBilancio.SelectedValue = Program.meseAperto.ToString();
            mastro.Items.AddRange(new object[] { "E", "U" });
        }

        private void FrmPianoContiFinanziario_Load(object sender, EventArgs e)
        {
            // Only a new-mode form loads the tree here; in edit mode Modifica loads it after
            // setting year and month.
            if (Modalita != string.Empty && Modalita.ToLower() == "nuovo")
                CaricaPianoConti();
        }

        protected int Mese
        {
            // No selection counts as month 0, so an empty combo behaves like the forecast month.
            get { return cboMeseBilancio.SelectedValue == null ? 0 : Convert.ToInt32(cboMeseBilancio.SelectedValue); }
        }

        // La riga della lista (DatiRiepilogoFin) indica esercizio, mastro e mese da mostrare
        public override bool Modifica(DataGridViewRow recordDaModificare)
        {
            try
            {
                _esercizio = Convert.ToInt32(recordDaModificare.Cells["Esercizio"].Value);
                // Forecast-only forms ignore the row's month and keep the current selection.
                if (!_soloPrevisione)
                    cboMeseBilancio.SelectedValue = Convert.ToInt32(recordDaModificare.Cells["Mese"].Value).ToString();
                CaricaPianoConti();
                // Top-level search only, because a mastro node's name is just its letter ("E" or
                // "U").
                TreeNode[] n = treeViewPconti.Nodes.Find(recordDaModificare.Cells["Mastro"].Value.ToString().Trim(), false);
                if (n.Length > 0)
                {
                    n[0].Expand();
                    treeViewPconti.SelectedNode = n[0];
                }
            }
            catch (Exception except)
            {
                MessageBox.Show("Errore sql nel caricamento del piano dei conti\r\n" + except.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Any load error leaves the form unusable, so false is returned to the caller.
                return false;
            }
            return true;
        }

        public void CaricaPianoConti()
        {
            esercizio.Text = _esercizio.ToString();
            // BeginUpdate/EndUpdate stop the tree repainting for each node while it is rebuilt.
            treeViewPconti.BeginUpdate();
            treeViewPconti.Nodes.Clear();
            // Ordering by Mastro and Codice gives generateTreenode the accounts in code order.
            DataTable dt = _dataInterface.returnData("*", "PianoContiFin", "Esercizio = @Esercizio and IdEnte = @IdEnte", "Mastro, Codice", utilitiesSupport.ParametriEsercizioEnte(_esercizio));
            if (dt != null)
                _pianoConti.generateTreenode(treeViewPconti, dt);
            treeViewPconti.EndUpdate();
            // Rebuilding discards the old nodes, so the edit state is reset along with them.
            Nuovo();
        }

        // Svuota i campi per inserire un conto nuovo (sotto il conto selezionato, se c'e')
        public void Nuovo()
        {
            // Zeroing the keys makes the next save an insert and drops any loaded amounts.
            mIdPianoConti = 0;
            mIdDatiContabili = 0;
            _capitolo = null;
            dr = null;
            foreach (TextBox t in new TextBox[] { codice, descrizione, descrizionebreve, titolo, categoria, capitolo, partitaria })
                t.Text = "";
            MostraImporti(null);
            // Level fields are editable only for new accounts; CaricaVoce locks them for existing
            // ones.
            mastro.Enabled = titolo.Enabled = categoria.Enabled = capitolo.Enabled = partitaria.Enabled = true;
            if (treeViewPconti.SelectedNode != null)
            {
                // A node name holds mastro and levels separated by ';'. For example, "U;1;2;5"
                // fills titolo 1, categoria 2 and capitolo 5, so the new account is prefilled
                // under the selected one.
                string[] chiave = treeViewPconti.SelectedNode.Name.Split(';');
                mastro.SelectedItem = chiave[0];
                TextBox[] livelli = { titolo, categoria, capitolo, partitaria };
                for (int i = 1; i < chiave.Length && i <= 4; i++)
                    livelli[i - 1].Text = chiave[i];
            }
            lblStato.Text = "Nuovo conto";
        }

        private void btnNuovo_Click(object sender, EventArgs e)
        {
            Nuovo();
            descrizione.Focus();
        }

        // Situazione amministrativa dell'esercizio al mese scelto: cassa, residui e avanzo; dal
        // bilancio di previsione quella presunta (titoli 1 e 2) dell'esercizio in corso
        private void btnSituazione_Click(object sender, EventArgs e)
        {
            try
            {
                BilancioConsuntivo bil = new BilancioConsuntivo();
                // The forecast report always uses the access year, not the year loaded in the
                // form.
                bil.Esercizio = _soloPrevisione ? Program.annoAccesso : _esercizio;
                // Month 0 is the forecast and cannot be the reference month, so the open month is
                // used instead.
                bil.Mese = Mese == 0 ? Program.meseAperto : Mese;
                bil.IdEnte = GlobalEnvironment.IdEnteSelezionato;
                EntitySituazioneAmministrativa s = bil.GetSituazioneAmministrativa(_soloPrevisione);
                MessageBox.Show("Saldo di cassa iniziale: " + s.SaldoCassaIniziale.ToString("N2") +
                    "\nRiscossioni: " + s.TotaleRiscossioni.ToString("N2") + "\nPagamenti: " + s.TotalePagamenti.ToString("N2") +
                    "\nSaldo di cassa a fine esercizio: " + s.SaldoDiCassaallafineEsercizio.ToString("N2") +
                    "\nResidui attivi: " + s.TotaleResiduiAttivi.ToString("N2") + "\nResidui passivi: " + s.TotaleResiduiPassivi.ToString("N2") +
                    "\nAvanzo/disavanzo di amministrazione: " + s.AvanzoDisavanzoAmministrazione.ToString("N2"),
                    "Situazione amministrativa " + (_soloPrevisione ? "presunta " : "") + s.Esercizio + " al mese " + s.Mese, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Situazione amministrativa", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void cboMeseBilancio_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Amounts are reloaded for the new month only when an existing account is shown; a
            // new-account form just updates which fields are editable.
            if (mIdPianoConti != 0 && treeViewPconti.SelectedNode != null)
                CaricaVoce(treeViewPconti.SelectedNode);
            AbilitaImporti();
        }

        private void treeViewPconti_AfterSelect(object sender, TreeViewEventArgs e)
        {
            CaricaVoce(e.Node);
        }

        private void CaricaVoce(TreeNode node)
        {
            string[] chiave = node.Name.Split(';');
            // A key with one part is a mastro root node, which has no row of its own, so the form
            // switches to a blank new account.
            if (chiave.Length < 2)
            {
                Nuovo();
                return;
            }
            try
            {
                Dictionary<string, object> parametri = utilitiesSupport.ParametriEsercizioEnte(_esercizio);
                parametri.Add("@Mastro", chiave[0]);
                string where = "Esercizio = @Esercizio and IdEnte = @IdEnte and Mastro = @Mastro";
                string[] colonne = { "Titolo", "Categoria", "Capitolo", "Partitaria" };
                // Each level in the key becomes an equality, and each missing level becomes "is
                // null", so only the row at exactly that depth matches. For example, "E;2;1"
                // matches Titolo 2 and Categoria 1 with Capitolo and Partitaria null.
                for (int i = 0; i < 4; i++)
                {
                    where += " and " + colonne[i] + (i + 1 < chiave.Length ? " = @" + colonne[i] : " is null");
                    if (i + 1 < chiave.Length)
                        parametri.Add("@" + colonne[i], Convert.ToInt32(chiave[i + 1]));
                }
                DataTable dt = _dataInterface.returnData("*", "PianoContiFin", where, "", parametri);
                // If no row is found, the fields keep whatever was shown before.
                if (dt == null || dt.Rows.Count == 0)
                    return;
                dr = dt.Rows[0];
                mIdPianoConti = Convert.ToInt32(dr["IdPianoContiFin"]);
                mastro.SelectedItem = dr["Mastro"].ToString().Trim();
                codice.Text = dr["Codice"].ToString().Trim();
                descrizione.Text = dr["Descrizione"].ToString().Trim();
                descrizionebreve.Text = dr["DescrizioneBreve"].ToString().Trim();
                titolo.Text = dr["Titolo"].ToString();
                categoria.Text = dr["Categoria"].ToString();
                capitolo.Text = dr["Capitolo"].ToString();
                partitaria.Text = dr["Partitaria"].ToString();
                // The levels and the mastro identify the stored row, so they cannot be edited on
                // an existing account.
                mastro.Enabled = titolo.Enabled = categoria.Enabled = capitolo.Enabled = partitaria.Enabled = false;

                _capitolo = null;
                mIdDatiContabili = 0;
                // Only accounts down to chapter level carry amounts; summary accounts keep zeros.
                if (capitolo.Text != "")
                {
                    BilancioConsuntivo bil = new BilancioConsuntivo();
                    bil.Esercizio = _esercizio;
                    bil.Mese = Mese;
                    bil.IdEnte = GlobalEnvironment.IdEnteSelezionato;
                    bil.Mastro = mastro.Text;
                    bil.Codice = codice.Text;
                    bil.GetVoceBilancioByPianoConti();
                    // Amounts are used only when exactly one chapter row comes back for the month;
                    // otherwise the account is shown as having no amounts.
                    if (bil.ListCapitoli != null && bil.ListCapitoli.Count == 1)
                    {
                        _capitolo = bil.ListCapitoli[0];
                        mIdDatiContabili = _capitolo.IdDatiContabiliFin;
                    }
                }
                MostraImporti(_capitolo);
                lblStato.Text = mIdDatiContabili == 0 && capitolo.Text != "" ? "Conto senza importi nel mese" : "";
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore nel caricamento del conto\r\n" + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void MostraImporti(EntityCapitolo c)
        {
            // A null chapter shows every amount as 0.00 and both block boxes unchecked.
            previsioniiniziali.Text = (c == null ? 0 : c.PrevisioniIniziali).ToString("N2");
            variazioniprevisionipiù.Text = (c == null ? 0 : c.VariazioniPrevisioniPiù).ToString("N2");
            variazioniprevisionimeno.Text = (c == null ? 0 : c.VariazioniPrevisioniMeno).ToString("N2");
            previsioniinizialicassa.Text = (c == null ? 0 : c.PrevisioniInizialiCassa).ToString("N2");
            variazioniprevisionicassapiù.Text = (c == null ? 0 : c.VariazioniPrevisioniCassaPiù).ToString("N2");
            variazioniprevisionicassameno.Text = (c == null ? 0 : c.VariazioniPrevisioniCassaMeno).ToString("N2");
            // Provisional and definitive allocations are shown as one total.
            movimentistanziati.Text = (c == null ? 0 : c.MovimentiStanziatiProvv + c.MovimentiStanziatiDef).ToString("N2");
            liquidazioni.Text = (c == null ? 0 : c.Liquidazioni).ToString("N2");
            ordinativi.Text = (c == null ? 0 : c.Ordinativi).ToString("N2");
            // Net residuals are initial plus increases minus decreases, e.g. 100 + 20 − 5 = 115.
            residui.Text = (c == null ? 0 : c.InizialeResidui + c.MaggioriResidui - c.MinoriResidui).ToString("N2");
            ordinatoresidui.Text = (c == null ? 0 : c.OrdinatoResidui).ToString("N2");
            disponibilitàcompetenza.Text = (c == null ? 0 : c.DisponibilitàCompetenza).ToString("N2");
            disponibilitàcassa.Text = (c == null ? 0 : c.DisponibilitàCassa).ToString("N2");
            sebloccatostanziamento.Checked = c != null && c.SeBloccatoStanziamento;
            sebloccatostanziamentocassa.Checked = c != null && c.SeBloccatoStanziamentoCassa;
            AbilitaImporti();
        }

        // previsioni e variazioni si scrivono solo sulla previsione (mese 0)
        private void AbilitaImporti()
        {
            bool prev = Mese == 0;
            foreach (TextBox t in new TextBox[] { previsioniiniziali, variazioniprevisionipiù, variazioniprevisionimeno, previsioniinizialicassa, variazioniprevisionicassapiù, variazioniprevisionicassameno })
                t.ReadOnly = !prev;
        }

        // Codice dai livelli: titolo e categoria di una cifra, capitolo di tre, partitaria di due
        private string ComponiCodice()
        {
            // Titolo and categoria are added without padding. Example: titolo 1, categoria 2,
            // capitolo 5 and partitaria 3 give "12" + "005" + "03" = "1200503".
            string c = titolo.Text.Trim() + categoria.Text.Trim();
            if (capitolo.Text.Trim() != "")
                c += capitolo.Text.Trim().PadLeft(3, '0');
            if (partitaria.Text.Trim() != "")
                c += partitaria.Text.Trim().PadLeft(2, '0');
            return c;
        }

        private void impostaHashTableCampi()
        {
            item.Clear();
            item.Add("mIdPianoConti", mIdPianoConti.ToString());
            item.Add("mIdDatiContabili", mIdDatiContabili.ToString());
            item.Add("esercizio", _esercizio.ToString());
            item.Add("IdEnte", GlobalEnvironment.IdEnteSelezionato);
            item.Add("mastro", mastro.Text.Trim().ToUpper());
            // A new account gets a code composed from its levels, while an existing one keeps its
            // stored code.
            item.Add("codice", mIdPianoConti == 0 ? ComponiCodice() : codice.Text.Trim());
            // An account without a chapter is marked as a summary account.
            item.Add("seRiepilogo", capitolo.Text.Trim() == "" ? "1" : "0");

            // la disponibilita' tiene conto delle previsioni scritte ora
            decimal dispComp = 0, dispCassa = 0;
            if (_capitolo != null)
            {
                dispComp = _capitolo.DisponibilitàCompetenza;
                dispCassa = _capitolo.DisponibilitàCassa;
            }
            // Only the forecast month can change forecasts, so only then is the availability
            // shifted. Example: loaded 1000 + 200 − 50 = 1150 with availability 300; typing 1200
            // as initial forecast gives 1350, a difference of 200, so availability becomes 500.
            if (Mese == 0)
            {
                decimal def = Importo(previsioniiniziali) + Importo(variazioniprevisionipiù) - Importo(variazioniprevisionimeno);
                decimal defCassa = Importo(previsioniinizialicassa) + Importo(variazioniprevisionicassapiù) - Importo(variazioniprevisionicassameno);
                // For a new account or one without amounts, the full typed forecast counts as the
                // difference.
                if (_capitolo != null)
                {
                    def -= _capitolo.PrevisioniIniziali + _capitolo.VariazioniPrevisioniPiù - _capitolo.VariazioniPrevisioniMeno;
                    defCassa -= _capitolo.PrevisioniInizialiCassa + _capitolo.VariazioniPrevisioniCassaPiù - _capitolo.VariazioniPrevisioniCassaMeno;
                }
                dispComp += def;
                dispCassa += defCassa;
            }
            item.Add("disponibilitàcompetenza", dispComp.ToString());
            item.Add("disponibilitàcassa", dispCassa.ToString());
            // The helper then merges the form controls' values into the same table.
            item = utilitiesSupport.setHashTableItem(item, this.Controls, false);
        }

        private decimal Importo(TextBox t)
        {
            return utilitiesSupport.RoundEuroRetZeroIfInvalid(t.Text);
        }

        private bool ControlloDati()
        {
            // The table is rebuilt first, so validation always sees the current fields.
            impostaHashTableCampi();
            string messaggio, focus;
            bool warning;
            if (_pianoConti.controlloDati(item, out messaggio, out focus, out warning))
            {
                // Warnings pass validation but let the user cancel; errors always block.
                if (warning && messaggio != "")
                    return MessageBox.Show(messaggio + "\n\nContinuare?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
                return true;
            }
            MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            // The validator names the control to focus; the search covers nested containers as
            // well.
            Control[] c = this.Controls.Find(focus, true);
            if (c.Length > 0)
                c[0].Focus();
            return false;
        }

        public override bool Salva()
        {
            if (ControlloDati())
            {
                if (MessageBox.Show("Conferma salvataggio?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    XDocument doc;
                    string sMessaggioErrore;
                    try
                    {
                        bool nuovo = mIdPianoConti == 0;
                        Dictionary<string, object> conto = utilitiesSupport.ParametriEsercizioEnte(_esercizio);
                        conto.Add("@Mastro", item["mastro"].ToString());
                        conto.Add("@Codice", item["codice"].ToString());
                        // The duplicate check runs only for inserts, against the same year,
                        // entity, mastro and code. The method returns true here as on every other
                        // path.
                        if (nuovo && _dataInterface.returnData("IdPianoContiFin", "PianoContiFin", "Esercizio = @Esercizio and IdEnte = @IdEnte and Mastro = @Mastro and Codice = @Codice", "", conto).Rows.Count > 0)
                        {
                            MessageBox.Show("Conto già presente", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return true;
                        }
                        // Inserts are built from the table alone; updates also need the originally
                        // loaded row.
                        bool ok = nuovo ? _pianoConti.generaXmlInsert(item, out doc, out sMessaggioErrore) : _pianoConti.generaXmlUpdate(item, dr, out doc, out sMessaggioErrore);
                        if (!ok)
                            MessageBox.Show(sMessaggioErrore, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        else if (_dataInterface.ModifyTable(doc, Program.idutente, "PianoContiFin", false))
                        {
                            // Rebuilds the node name of the saved account so it can be found again
                            // after the reload. Converting each level to an integer drops leading
                            // zeros, so capitolo "005" becomes "5".
                            string chiave = item["mastro"].ToString() + ";" + item["titolo"].ToString().Trim();
                            foreach (string livello in new string[] { "categoria", "capitolo", "partitaria" })
                                if (item[livello].ToString().Trim() != "")
                                    chiave += ";" + Convert.ToInt32(item[livello].ToString().Trim());
                            // The tree must be rebuilt before the search, because the node may not
                            // have existed yet.
                            CaricaPianoConti();
                            // Selecting the node fires AfterSelect, which reloads the saved
                            // account and its amounts.
                            TreeNode[] n = treeViewPconti.Nodes.Find(chiave, true);
                            if (n.Length > 0)
                                treeViewPconti.SelectedNode = n[0];
                            AggiornaLista();
                        }
                    }
                    catch (Exception e)
                    {
                        MessageBox.Show(e.Message, "Piano dei conti", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            return true;
        }

        private void AggiornaLista()
        {
            // aggiorno la maschera chiamante
            if (OpenerForm != null && OpenerForm.Name == "frmGrid")
                ((frmGrid)(OpenerForm)).AggiornaGrid(_soloPrevisione ? "bilancio di previsione" : "bilancio consuntivo");
        }

        public override bool Elimina()
        {
            // An unsaved account has nothing to delete.
            if (mIdPianoConti == 0 || treeViewPconti.SelectedNode == null)
                return true;
            // Child accounts would be left without a parent, so they must be deleted first.
            if (treeViewPconti.SelectedNode.Nodes.Count > 0)
            {
                MessageBox.Show("Il conto ha dei conti collegati: eliminarli prima", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return true;
            }
            // Any data row of the account, in any month, with a nonzero movement, residual or cash
            // order blocks the deletion.
            DataTable mov = _dataInterface.returnData("IdPianoContiFin", "DatiContabiliFin", "IdPianoContiFin = @IdPianoContiFin" +
                " and (MovimentiStanziatiProvv <> 0 or MovimentiStanziatiDef <> 0 or Liquidazioni <> 0 or Ordinativi <> 0 or InizialeResidui <> 0 or OrdinatoCassa <> 0)", "",
                new Dictionary<string, object> { { "@IdPianoContiFin", mIdPianoConti } });
            if (mov != null && mov.Rows.Count > 0)
            {
                MessageBox.Show("Il conto ha dei movimenti: impossibile eliminarlo", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return true;
            }
            if (MessageBox.Show("Conferma eliminazione?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // il riepilogo della previsione perde gli importi della previsione del conto
                cboMeseBilancio.SelectedValue = "0";
                impostaHashTableCampi();
                XDocument doc;
                string sMessaggioErrore;
                if (_pianoConti.generaXmlDelete(item, out doc, out sMessaggioErrore))
                {
                    if (_dataInterface.ModifyTable(doc, Program.idutente, "PianoContiFin", false))
                    {
                        CaricaPianoConti();
                        AggiornaLista();
                    }
                }
                else
                    MessageBox.Show(sMessaggioErrore, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // After a confirmed deletion the method returns false even if the delete failed;
                // if the user declines, it returns true.
                return false;
            }
            return true;
        }

        public override void HelpTopic()
        {
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, 1002.ToString());
        }

        public override void setToolBarButtons()
        {
            // Every toolbar button is disabled first, then only close, save, delete and help are
            // re-enabled.
            foreach (ToolStripItem item in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
            {
                item.Enabled = false;
            }
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;

            // Save and delete depend on the user's roles for the forecast or final-budget section,
            // matching the form's mode.
            DataEntityThier.LevelSecurityUser u = new DataEntityThier.LevelSecurityUser(_soloPrevisione ? "bilancio di previsione" : "bilancio consuntivo", Program.userRoles, false);
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = u.UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = u.UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
        }
    }
}
