/*
 * Edits the economic-account and balance-sheet chart stored in PianoContiPatrEcon for the current
 * exercise and entity, together with the formula links of each entry. The tree is rebuilt from the
 * table, and selecting a node either loads that entry and its formulas or prepares a new entry
 * under the node's levels. Every check and write goes through the shared Hashtable item: it is
 * filled from the form's controls, validated by controlloDati, turned into an XML document by
 * _pianoConti and passed to ModifyTable. mIdPianoConti, mIdFormula and dr carry the current entry,
 * formula and row between these steps. After each write the tree is reloaded, the entry is
 * reselected and the opener's grid is refreshed.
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
    // Piano dei conti economico e dello stato patrimoniale: voci (codifica, tipo, gruppo, conto,
    // sottoconto) con gli importi dei due esercizi e le formule che le legano ai capitoli del
    // bilancio, alle forme di pagamento o ad altre voci; Contabilizza ricalcola gli importi
    public partial class FrmPianoContiEconomicoStatoPatrimoniale : childForm
    {
        /// <summary>
        /// Id of the entry on screen; 0 means a new entry. It makes Salva choose insert or update,
        /// and it gates formula saving and Elimina.
        /// </summary>
        private int mIdPianoConti;
        /// <summary>
        /// IdLnkPatrEcon of the formula picked in the grid, or 0 for a new formula; it is sent as
        /// "indiceRows" and decides insert or update in btnSalvaFormula_Click.
        /// </summary>
        private int mIdFormula;
        /// <summary>
        /// Row loaded by CaricaVoce and handed to generaXmlUpdate; Nuovo sets it to null.
        /// </summary>
        private DataRow dr;
        DataEntityThier.DataInterface _dataInterface = new DataEntityThier.DataInterface();
        DataEntityThier.PianoContiEconomicoStatoPatrimoniale _pianoConti = new DataEntityThier.PianoContiEconomicoStatoPatrimoniale();
        /// <summary>
        /// Shared between methods: impostaHashTableCampi rebuilds it before each check or write,
        /// and Salva and btnSalvaFormula_Click read its keys after ControlloDati has filled it.
        /// </summary>
        Hashtable item = new Hashtable();
        DataEntityThier.UtilitiesSupport utilitiesSupport = new DataEntityThier.UtilitiesSupport();

        public FrmPianoContiEconomicoStatoPatrimoniale()
        {
            InitializeComponent();
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);

            // The keys matter, not the texts: Nuovo sets tipoconto by key and derives
            // codificaconto from that key.
            Carica(codificaconto, new string[] { "E", "P" }, new string[] { "E - CONTO ECONOMICO", "P - STATO PATRIMONIALE" });
            Carica(tipoconto, new string[] { "C", "R", "ER", "A", "P", "AR", "PR" },
                new string[] { "C - COSTI", "R - RICAVI", "ER - ECONOMICO RICLASSIFICATO", "A - ATTIVITA'", "P - PASSIVITA'", "AR - ATTIVO RICLASSIFICATO", "PR - PASSIVO RICLASSIFICATO" });
            Carica(segno, new string[] { "+", "-" }, new string[] { "+", "-" });
        }

        /// <summary>
        /// Pairs keys and texts by index, so testi must be at least as long as chiavi or indexing
        /// throws; the list is bound as DataSource, then the key/value members are named.
        /// </summary>
        private void Carica(ComboBox cbo, string[] chiavi, string[] testi)
        {
            List<MyCollection> lista = new List<MyCollection>();
            for (int i = 0; i < chiavi.Length; i++)
                lista.Add(new MyCollection(chiavi[i], testi[i]));
            cbo.DataSource = lista;
            cbo.ValueMember = "getKey";
            cbo.DisplayMember = "getValue";
        }

        // riferimenti delle formule: capitoli del bilancio, forme di pagamento, voci CE/SP;
        // la chiave "0" e' nessun riferimento
        private void CaricaRiferimenti()
        {
            // Run on every tree reload, so an entry saved moments ago already appears in the
            // rifECSP list; each query is filtered by exercise and entity.
            CaricaRiferimento(rifBilancio, _dataInterface.returnData("IdPianoContiFin, rtrim(Mastro) + Codice + ' - ' + DescrizioneBreve as Testo", "PianoContiFin",
                "Esercizio = @Esercizio and IdEnte = @IdEnte", "Mastro, Codice", utilitiesSupport.ParametriEsercizioEnte(Program.annoAccesso)));
            CaricaRiferimento(rifFpag, _dataInterface.returnData("IdFormePagamento, rtrim(IdFormePagamento) + ' - ' + Descrizione as Testo", "TabellaFormePagamento",
                "Esercizio = @Esercizio and IdEnte = @IdEnte", "IdFormePagamento", utilitiesSupport.ParametriEsercizioEnte(Program.annoAccesso)));
            CaricaRiferimento(rifECSP, _dataInterface.returnData("IdPatrEcon, CodificaConto + ' ' + TipoConto + ' ' + isnull(Gruppo, '') + ' ' + isnull(cast(Conto as nvarchar(10)), '') + ' ' + isnull(cast(SottoConto as nvarchar(10)), '') + ' - ' + Descrizione as Testo",
                "PianoContiPatrEcon", "Esercizio = @Esercizio and IdEnte = @IdEnte", "CodificaConto, TipoConto, Gruppo, Conto, SottoConto", utilitiesSupport.ParametriEsercizioEnte(Program.annoAccesso)));
        }

        /// <summary>
        /// The first item always has key "0" and empty text, so a combo can be reset to "no
        /// reference"; a null table leaves only that item. Keys are trimmed, and
        /// DGVFormule_CellClick trims CodiceForma so it matches them.
        /// </summary>
        private void CaricaRiferimento(ComboBox cbo, DataTable dt)
        {
            List<MyCollection> lista = new List<MyCollection>();
            lista.Add(new MyCollection("0", ""));
            if (dt != null)
                foreach (DataRow r in dt.Rows)
                    lista.Add(new MyCollection(r[0].ToString().Trim(), r[1].ToString()));
            cbo.DataSource = lista;
            cbo.ValueMember = "getKey";
            cbo.DisplayMember = "getValue";
        }

        private void FrmPianoContiEconomicoStatoPatrimoniale_Load(object sender, EventArgs e)
        {
            // Only the "nuovo" mode loads here; in edit mode Modifica loads the tree and selects
            // the row.
            if (Modalita != string.Empty && Modalita.ToLower() == "nuovo")
                CaricaPianoConti();
        }

        // La riga della lista e' la voce da mostrare (IdPatrEcon nella prima colonna)
        public override bool Modifica(DataGridViewRow recordDaModificare)
        {
            // Any exception while loading or selecting is shown and reported to the caller as
            // false; Cells[0] must hold IdPatrEcon.
            try
            {
                CaricaPianoConti();
                Seleziona(Convert.ToInt32(recordDaModificare.Cells[0].Value));
            }
            catch (Exception except)
            {
                MessageBox.Show("Errore sql nel caricamento del piano dei conti\r\n" + except.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Depth-first pre-order walk, yielded lazily: for a root A with children A1 and A2 it
        /// yields A, A1, A2, so a parent is always met before its children.
        /// </summary>
        private IEnumerable<TreeNode> Tutti(TreeNodeCollection nodi)
        {
            foreach (TreeNode n in nodi)
            {
                yield return n;
                foreach (TreeNode f in Tutti(n.Nodes))
                    yield return f;
            }
        }

        /// <summary>
        /// Rebuilds the reference combos and the tree between BeginUpdate and EndUpdate so the
        /// control is not repainted for each node. Clearing the nodes loses the selection, and the
        /// final Nuovo leaves the form in new-entry state until Seleziona picks a node.
        /// </summary>
        public void CaricaPianoConti()
        {
            CaricaRiferimenti();
            treeViewPconti.BeginUpdate();
            treeViewPconti.Nodes.Clear();
            DataTable dt = _dataInterface.returnData("*", "PianoContiPatrEcon", "Esercizio = @Esercizio and IdEnte = @IdEnte",
                "CodificaConto, TipoConto, Gruppo, Conto, SottoConto", utilitiesSupport.ParametriEsercizioEnte(Program.annoAccesso));
            if (dt != null)
                _pianoConti.generateTreenode(treeViewPconti, dt);
            treeViewPconti.EndUpdate();
            Nuovo();
        }

        // Svuota i campi per una voce nuova sotto il livello selezionato
        public void Nuovo()
        {
            // Resetting the id makes the next Salva an insert and blocks formula saving.
            mIdPianoConti = 0;
            dr = null;
            gruppo.Text = conto.Text = sottoconto.Text = descrizione.Text = "";
            impoesercizioprec.Text = impoesercizioatt.Text = (0m).ToString("N2");
            flagstampa.Checked = true;
            codificaconto.Enabled = tipoconto.Enabled = gruppo.Enabled = conto.Enabled = sottoconto.Enabled = true;
            if (treeViewPconti.SelectedNode != null)
            {
                // The node Name is split on ';' with field 2 holding the levels split on '@'. For
                // example "…;…;C@B@3" gives tipoconto "C", gruppo "B" and conto "3". A name with
                // fewer than three fields throws.
                string[] chiave = treeViewPconti.SelectedNode.Name.Split(';');
                string[] livelli = chiave[2].Split('@');
                tipoconto.SelectedValue = livelli[0].Trim();
                // C, R and ER are substrings of "CRER" and map to "E", while A, P, AR and PR map
                // to "P". The empty check is needed because "" is contained in any string.
                codificaconto.SelectedValue = "CRER".Contains(livelli[0].Trim()) && livelli[0].Trim() != "" ? "E" : "P";
                if (livelli.Length > 1) gruppo.Text = livelli[1];
                if (livelli.Length > 2) conto.Text = livelli[2];
            }
            // A formula needs a saved entry id, so the grid is emptied and the formula group
            // disabled until an entry is loaded.
            DGVFormule.DataSource = null;
            NuovaFormula();
            gbFormule.Enabled = false;
            lblStato.Text = "Nuova voce";
        }

        private void btnNuovo_Click(object sender, EventArgs e)
        {
            Nuovo();
            descrizione.Focus();
        }

        private void treeViewPconti_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Nodes marked "M" or carrying id "0" have no entry of their own: the form switches to
            // a new entry prefilled from the node's levels.
            string[] chiave = e.Node.Name.Split(';');
            if (chiave[1] == "M" || chiave[0] == "0")
            {
                Nuovo();
                return;
            }
            CaricaVoce(Convert.ToInt32(chiave[0]));
        }

        /// <summary>
        /// Loads one entry into the fields. When no row is found it returns silently, keeping the
        /// previous fields and mIdPianoConti; conversion errors such as a null amount are caught
        /// and shown.
        /// </summary>
        private void CaricaVoce(int id)
        {
            try
            {
                ContoEconomicoStatoPatrimoniale voce = new ContoEconomicoStatoPatrimoniale();
                voce.IdPatrEcon = id;
                DataTable dt = voce.GetVoceById();
                if (dt.Rows.Count == 0)
                    return;
                dr = dt.Rows[0];
                mIdPianoConti = id;
                // Codifica is read with a separate parametrised query on PianoContiPatrEcon;
                // Rows[0] assumes the row exists.
                DataTable codifica = _dataInterface.returnData("CodificaConto", "PianoContiPatrEcon", "IdPatrEcon = @IdPatrEcon", "", new Dictionary<string, object> { { "@IdPatrEcon", id } });
                codificaconto.SelectedValue = codifica.Rows[0][0].ToString().Trim();
                tipoconto.SelectedValue = dr["TipoConto"].ToString().Trim();
                gruppo.Text = dr["Gruppo"].ToString().Trim();
                conto.Text = dr["Conto"].ToString();
                sottoconto.Text = dr["SottoConto"].ToString();
                descrizione.Text = dr["Descrizione"].ToString().Trim();
                impoesercizioprec.Text = Convert.ToDecimal(dr["ImpoEsercizioPrec"]).ToString("N2");
                impoesercizioatt.Text = Convert.ToDecimal(dr["ImpoEsercizioAtt"]).ToString("N2");
                flagstampa.Checked = Convert.ToBoolean(dr["FlagStampa"]);
                // Once an entry exists its position fields are locked, so only description,
                // amounts and the print flag can change.
                codificaconto.Enabled = tipoconto.Enabled = gruppo.Enabled = conto.Enabled = sottoconto.Enabled = false;
                gbFormule.Enabled = true;
                CaricaFormule();
                lblStato.Text = "";
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore nel caricamento della voce\r\n" + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Loads the formulas for the current entry and exercise. The id and reference columns are
        /// hidden but kept, because DGVFormule_CellClick reads them through the bound row; each is
        /// checked for null before hiding. It ends with NuovaFormula so the edit fields never point
        /// at a formula from before the reload.
        /// </summary>
        private void CaricaFormule()
        {
            ContoEconomicoStatoPatrimoniale voce = new ContoEconomicoStatoPatrimoniale();
            voce.Esercizio = Program.annoAccesso;
            voce.IdPatrEcon = mIdPianoConti;
            DGVFormule.DataSource = voce.GetFormuleById();
            foreach (string c in new string[] { "IdLnkPatrEcon", "RifECSP", "RifBil" })
                if (DGVFormule.Columns[c] != null)
                    DGVFormule.Columns[c].Visible = false;
            NuovaFormula();
        }

        private void NuovaFormula()
        {
            mIdFormula = 0;
            // "0" is the placeholder key added by CaricaRiferimento.
            rifBilancio.SelectedValue = "0";
            rifFpag.SelectedValue = "0";
            rifECSP.SelectedValue = "0";
            formula.Text = "";
            segno.SelectedValue = "+";
        }

        private void DGVFormule_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Clicks on the header row come with index -1 and are ignored.
            if (e.RowIndex < 0)
                return;
            DataRowView r = (DataRowView)DGVFormule.Rows[e.RowIndex].DataBoundItem;
            mIdFormula = Convert.ToInt32(r["IdLnkPatrEcon"]);
            // A null reference selects the "0" placeholder; CodiceForma is trimmed to match the
            // trimmed combo keys.
            rifBilancio.SelectedValue = r["RifBil"] == DBNull.Value ? "0" : r["RifBil"].ToString();
            rifFpag.SelectedValue = r["CodiceForma"] == DBNull.Value ? "0" : r["CodiceForma"].ToString().Trim();
            rifECSP.SelectedValue = r["RifECSP"] == DBNull.Value ? "0" : r["RifECSP"].ToString();
            formula.Text = r["Formula"].ToString().Trim();
            // Any sign other than "-" is shown as "+".
            segno.SelectedValue = r["Segno"].ToString().Trim() == "-" ? "-" : "+";
        }

        private void btnNuovaFormula_Click(object sender, EventArgs e)
        {
            NuovaFormula();
        }

        /// <summary>
        /// Clears the table, adds the fixed keys (action, entry id, formula id, exercise, entity)
        /// and then lets setHashTableItem add the values of the form's controls. The azione value,
        /// "conto" or "formula", is what controlloDati and the generaXml methods receive.
        /// </summary>
        private void impostaHashTableCampi(string azione)
        {
            item.Clear();
            item.Add("azione", azione);
            item.Add("mIdPianoConti", mIdPianoConti.ToString());
            item.Add("indiceRows", mIdFormula.ToString());
            item.Add("esercizio", Program.annoAccesso.ToString());
            item.Add("IdEnte", GlobalEnvironment.IdEnteSelezionato);
            item = utilitiesSupport.setHashTableItem(item, this.Controls, false);
        }

        /// <summary>
        /// Refills item and validates it. On failure it shows the message and focuses the control
        /// named by focus, searched recursively through child containers; on success item stays
        /// filled for the caller.
        /// </summary>
        private bool ControlloDati(string azione)
        {
            impostaHashTableCampi(azione);
            string messaggio, focus;
            bool warning;
            if (_pianoConti.controlloDati(item, out messaggio, out focus, out warning))
                return true;
            MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Control[] c = this.Controls.Find(focus, true);
            if (c.Length > 0)
                c[0].Focus();
            return false;
        }

        /// <summary>
        /// nuovo chooses insert or update, and an update builds on dr, so a loaded entry is needed.
        /// Any exception is shown and turned into false.
        /// </summary>
        private bool Scrivi(bool nuovo)
        {
            XDocument doc;
            string sMessaggioErrore;
            try
            {
                bool ok = nuovo ? _pianoConti.generaXmlInsert(item, out doc, out sMessaggioErrore) : _pianoConti.generaXmlUpdate(item, dr, out doc, out sMessaggioErrore);
                if (!ok)
                {
                    MessageBox.Show(sMessaggioErrore, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                return _dataInterface.ModifyTable(doc, Program.idutente, "PianoContiPatrEcon", false);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Conto economico/stato patrimoniale", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Always returns true; failures and refusals are reported only through message boxes.
        /// </summary>
        public override bool Salva()
        {
            if (ControlloDati("conto"))
            {
                // The duplicate check runs only for new entries. An empty conto or sottoconto
                // becomes "is null", because "= @Conto" with a null parameter never matches in
                // SQL. For example gruppo "b" with empty conto and sottoconto searches Gruppo =
                // 'B', Conto is null, SottoConto is null.
                if (mIdPianoConti == 0)
                {
                    Dictionary<string, object> voce = utilitiesSupport.ParametriEsercizioEnte(Program.annoAccesso);
                    voce.Add("@CodificaConto", item["codificaconto"].ToString());
                    voce.Add("@TipoConto", item["tipoconto"].ToString());
                    voce.Add("@Gruppo", item["gruppo"].ToString().Trim().ToUpper());
                    voce.Add("@Conto", utilitiesSupport.valoreParametro(item["conto"].ToString(), "int32ID"));
                    voce.Add("@SottoConto", utilitiesSupport.valoreParametro(item["sottoconto"].ToString(), "int32ID"));
                    string where = "Esercizio = @Esercizio and IdEnte = @IdEnte and CodificaConto = @CodificaConto and TipoConto = @TipoConto and Gruppo = @Gruppo" +
                        (item["conto"].ToString().Trim() == "" ? " and Conto is null" : " and Conto = @Conto") +
                        (item["sottoconto"].ToString().Trim() == "" ? " and SottoConto is null" : " and SottoConto = @SottoConto");
                    if (_dataInterface.returnData("IdPatrEcon", "PianoContiPatrEcon", where, "", voce).Rows.Count > 0)
                    {
                        MessageBox.Show("Voce già presente", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return true;
                    }
                }
                if (MessageBox.Show("Conferma salvataggio?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // The id is copied first because CaricaPianoConti calls Nuovo, which resets
                    // mIdPianoConti.
                    int id = mIdPianoConti;
                    if (Scrivi(id == 0))
                    {
                        if (id == 0)
                        {
                            // The new entry's id is taken as the highest IdPatrEcon for this
                            // exercise and entity.
                            DataTable nuova = _dataInterface.returnData("max(IdPatrEcon)", "PianoContiPatrEcon", "Esercizio = @Esercizio and IdEnte = @IdEnte", "", utilitiesSupport.ParametriEsercizioEnte(Program.annoAccesso));
                            id = Convert.ToInt32(nuova.Rows[0][0]);
                        }
                        // Reloading and then selecting fires AfterSelect, which loads the saved
                        // entry back into the fields.
                        CaricaPianoConti();
                        Seleziona(id);
                        AggiornaLista();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// The first match in pre-order wins; if none matches, the form stays in the new-entry
        /// state left by CaricaPianoConti.
        /// </summary>
        private void Seleziona(int id)
        {
            // il nodo del tipo porta l'id della prima voce: si cerca tra gruppi, conti e sottoconti
            foreach (TreeNode n in Tutti(treeViewPconti.Nodes))
                if (n.Name.Split(';')[0] == id.ToString() && n.Name.Split(';')[1] != "M")
                {
                    treeViewPconti.SelectedNode = n;
                    return;
                }
        }

        private void AggiornaLista()
        {
            // aggiorno la maschera chiamante
            if (OpenerForm != null && OpenerForm.Name == "frmGrid")
                ((frmGrid)(OpenerForm)).AggiornaGrid("conto economico/stato patrimoniale");
        }

        /// <summary>
        /// A formula can be saved only for an already saved entry, and it needs at least one of the
        /// three references; the rif keys are filled from the combos by setHashTableItem.
        /// </summary>
        private void btnSalvaFormula_Click(object sender, EventArgs e)
        {
            if (mIdPianoConti == 0 || !ControlloDati("formula"))
                return;
            if (item["rifBilancio"].ToString() == "0" && item["rifFpag"].ToString() == "0" && item["rifECSP"].ToString() == "0")
            {
                MessageBox.Show("Selezionare un riferimento per la formula", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (Scrivi(mIdFormula == 0))
                CaricaFormule();
        }

        /// <summary>
        /// With no formula picked the click does nothing; the delete goes to
        /// LnkPianoContiPatrEconFin and the grid is reloaded only if that write succeeds.
        /// </summary>
        private void btnEliminaFormula_Click(object sender, EventArgs e)
        {
            if (mIdFormula == 0)
                return;
            if (MessageBox.Show("Conferma eliminazione della formula?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                impostaHashTableCampi("formula");
                XDocument doc;
                string sMessaggioErrore;
                if (_pianoConti.generaXmlDelete(item, out doc, out sMessaggioErrore))
                {
                    if (_dataInterface.ModifyTable(doc, Program.idutente, "LnkPianoContiPatrEconFin", false))
                        CaricaFormule();
                }
                else
                    MessageBox.Show(sMessaggioErrore, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Ricalcola gli importi di tutte le voci dalle formule, al mese aperto
        private void btnContabilizza_Click(object sender, EventArgs e)
        {
            // Recomputes the amounts for the exercise, entity and open month. The current id is
            // kept, the tree is reloaded and the entry reselected, so the amounts on screen are
            // the recomputed ones.
            if (MessageBox.Show("Ricalcolare gli importi del conto economico e dello stato patrimoniale?", "Conferma", MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;
            try
            {
                ContoEconomicoStatoPatrimoniale ce = new ContoEconomicoStatoPatrimoniale();
                ce.Esercizio = Program.annoAccesso;
                ce.IdEnte = GlobalEnvironment.IdEnteSelezionato;
                ce.Idutente = Program.idutente;
                ce.MeseContabile = Program.meseAperto.ToString();
                ce.Contabilizza();
                int id = mIdPianoConti;
                CaricaPianoConti();
                Seleziona(id);
                AggiornaLista();
                MessageBox.Show("Contabilizzazione eseguita con successo", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Contabilizzazione", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns true when nothing is attempted (no entry, children present or the user declines)
        /// and false after a confirmed delete, whatever its outcome.
        /// </summary>
        public override bool Elimina()
        {
            if (mIdPianoConti == 0)
                return true;
            ContoEconomicoStatoPatrimoniale voce = new ContoEconomicoStatoPatrimoniale();
            voce.Esercizio = Program.annoAccesso;
            voce.IdEnte = GlobalEnvironment.IdEnteSelezionato;
            voce.CodificaConto = codificaconto.SelectedValue.ToString();
            voce.TipoConto = tipoconto.SelectedValue.ToString();
            voce.Gruppo = gruppo.Text.Trim();
            voce.Conto = conto.Text.Trim();
            voce.Sottoconto = sottoconto.Text.Trim();
            // && binds tighter than ||: a selected node with children blocks the delete at once;
            // otherwise CheckExistDownLevel is queried, even with no node selected.
            if (treeViewPconti.SelectedNode != null && treeViewPconti.SelectedNode.Nodes.Count > 0 || voce.CheckExistDownLevel())
            {
                MessageBox.Show("La voce ha delle voci di livello inferiore: eliminarle prima", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return true;
            }
            if (MessageBox.Show("Conferma eliminazione?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                impostaHashTableCampi("conto");
                XDocument doc;
                string sMessaggioErrore;
                if (_pianoConti.generaXmlDelete(item, out doc, out sMessaggioErrore))
                {
                    if (_dataInterface.ModifyTable(doc, Program.idutente, "PianoContiPatrEcon", false))
                    {
                        CaricaPianoConti();
                        AggiornaLista();
                    }
                }
                else
                    MessageBox.Show(sMessaggioErrore, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        public override void HelpTopic()
        {
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, 1002.ToString());
        }

        /// <summary>
        /// Disables every toolbar item, then re-enables close and help always, and enables save,
        /// delete and Contabilizza only if the user's roles allow this section.
        /// </summary>
        public override void setToolBarButtons()
        {
            foreach (ToolStripItem item in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
            {
                item.Enabled = false;
            }
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;

            DataEntityThier.LevelSecurityUser u = new DataEntityThier.LevelSecurityUser("conto economico/stato patrimoniale", Program.userRoles, false);
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = u.UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = u.UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
            btnContabilizza.Enabled = u.UserEnable;
        }
    }
}
