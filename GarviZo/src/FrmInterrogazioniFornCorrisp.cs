/*
 * Backs a read-only inquiry window over the accounting movements of suppliers and correspondents
 * for one financial year. The user picks a year and either a category or a single supplier code.
 * Avvia ricerca checks that choice in ControlloDati, lists the matching suppliers and builds a
 * tree in generateTreenode: each supplier, then its accertamenti (A) and impegni (I), then their
 * reversals (storni) and their R/M orders, then reversals of those orders and linked withholding
 * orders with their own reversals. Each node's Name packs semicolon-separated keys. AfterSelect
 * uses the number of fields and the type code in that Name to show either a supplier summary,
 * taken from the list prepared while the tree was built, or a movement header with its detail
 * grid, totals and colour strip. The fields _idTipoMovim and _idTestaMovim carry the selected
 * movement between those steps and the print button.
 */
using System;
using DataEntityThier;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;

namespace GarviZo
{
    public partial class FrmInterrogazioniFornCorrisp : childForm
    {
        /// <summary>
        /// Every query in this form goes through returnData with a column list, a FROM text, a
        /// WHERE text and an ORDER BY text. The WHERE texts are concatenated from the year box,
        /// Program.idEnteAccessoLogIn and ids taken from node names, so the year box must hold
        /// digits whenever one of them runs.
        /// </summary>
        DataEntityThier.DataInterface _dataInterface = new DataEntityThier.DataInterface();
        /// <summary>
        /// Its RoundEuro is applied to every amount before the it-IT "#,##0.00" formatting, both in
        /// the supplier summary and in the movement totals.
        /// </summary>
        DataEntityThier.UtilitiesSupport utilitiesSupport = new DataEntityThier.UtilitiesSupport();
        DataEntityThier.BilancioConsuntivo recPconti = new DataEntityThier.BilancioConsuntivo();
        TreeNode _nodeCurrent;
        /// <summary>
        /// Per-supplier accounting totals, rebuilt by generateTreenode on each search and read by
        /// CaricaRiepilogoFornitore. A supplier summary therefore reflects the year and category of
        /// the last search, not whatever the search fields hold when the node is clicked.
        /// </summary>
        List<DataEntityThier.EntityFornitoreCorrisp> _ListaRiepilForn = new List<DataEntityThier.EntityFornitoreCorrisp>();
        /// <summary>
        /// Id of the selected movement, taken from field 0 of the node Name. It is the WHERE value
        /// of the header query in CaricaMovimento and is passed to the print form.
        /// </summary>
        string _idTestaMovim = "";
        /// <summary>
        /// Type code of the movement: A, I, PA, PI, R, M, LR, LM, SA, SI, SR or SM.
        /// generateTreenode overwrites it while reading rows, so AfterSelect sets it again from the
        /// node before ImpostaDati, ImpostaGrid, AggiornaRiepilogoMovimento or the print button
        /// read it.
        /// </summary>
        string _idTipoMovim = "";
        /// <summary>
        /// These three are filled together by ImpostaDati from _idTipoMovim. They hold the text
        /// shown in TipoMovim, plus the header table and its key column used to build the header
        /// query.
        /// </summary>
        string _descMovim = "";
        string _tabella = "";
        string _nomeId = "";
        /// <summary>
        /// Id of the supplier resolved from the typed search code. Only ControlloDati fills it; any
        /// change of code, year or committed category empties it. When no category is chosen,
        /// generateTreenode converts it to an int, so it must be resolved before the tree is built.
        /// </summary>
        string _idFornCorrisp = "";
        /// <summary>
        /// Records which layout the totals row currently has. 'III' shows imponibile, percentage,
        /// IVA, spese and total; 'AAA' shows a single amount shifted right. It starts as 'III'
        /// because the designer places the controls for that layout, and ImpostaCampiAfterClickNode
        /// moves them only when the family changes.
        /// </summary>
        string _tipologiaMovPrec = "III";
        /// <summary>
        /// Node colours for suppliers, A/I headers, R/M orders, reversals and withholding orders,
        /// in that order. The same values reach the strip pnlColorTipoMov through _ColorCorrente.
        /// </summary>
        Color _ColorFornitore = Color.Black;
        Color _ColorAccImp = Color.Blue;
        Color _ColorRevMan = Color.DarkViolet;
        Color _ColorStorni = Color.Red;
        /// <summary>
        /// AfterSelect recognises a withholding node only by comparing its ForeColor with this
        /// value, so it must stay different from every other node colour.
        /// </summary>
        Color _ColorRitenF = Color.DarkCyan;
        /// <summary>
        /// Colour of the movement being loaded. CaricaMovimento sets it by type and overrides it
        /// for withholding nodes, and CaricaDettaglio then paints it into pnlColorTipoMov.
        /// </summary>
        Color _ColorCorrente = Color.Black;

        public FrmInterrogazioniFornCorrisp()
        {
            InitializeComponent();
            // Replaces the colour set by the designer with the application-wide RGB values held in
            // Program.
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
            this.toolTip1.SetToolTip(this.btnLoadFornitori, "Ricerca fornitore");
        }

        private void FrmInterrogazioniFornCorrisp_Load(object sender, EventArgs e)
        {
            // Modalita is lowercased, so any casing of 'nuovo' reaches Nuovo. An empty or
            // different value does nothing on load; the search state is prepared in Edit.
            if (Modalita != string.Empty)
            {
                switch (Modalita.ToLower())
                {
                    case ("nuovo"):
                        Nuovo();
                        break;
                }
            }
        }

        public void Nuovo()
        {
        }

        public override bool Modifica(DataGridViewRow recordDaModificare)
        {
            return true;
        }

        /// <summary>
        /// Prepares the form for a new inquiry: sets the default year, fills both combos for that
        /// year, hides the detail and summary areas and colours the summary cells. Loader failures
        /// arrive here as exceptions carrying the loader's prefix; they are shown in one message
        /// box and false is returned.
        /// </summary>
        public override Boolean Edit()
        {
            try
            {
                // Assigning the year raises TextChanged only when the text actually changes. When
                // it does and the year has four digits, the combos are already reloaded by that
                // handler.
                this.EsercizContabRicerca.Text = Program.annoAccesso.ToString();
                // Called explicitly so the combos are filled even when the year text was already
                // the same and no TextChanged fired.
                CaricaCboCategoriaForn();
                CaricaCboTipoDelibera();
                this.lblDettaglioMovim.Visible = false;
                this.pnlDettaglio.Visible = false;
                this.lblRiepilogoFornitore.Visible = false;
                this.pnlRiepilogoFornitore.Visible = false;
                this.pnlColorTipoMov.Visible = false;
                ImpostaCampiPnlRiepilogoFornitore();
            }
            catch (Exception ex)
            {
                string strRitorno = "Errore sql nel caricamento dati" + "\r\n";
                MessageBox.Show(strRitorno + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
            }
            return true;
        }

        private void EsercizContabRicerca_TextChanged(object sender, EventArgs e)
        {
            // Reacts only once all four digits are present, so partial typing such as '202' sends
            // no query with an incomplete year.
            if (EsercizContabRicerca.Text.Length == 4)
            {
                // Both combos and the supplier code are tied to the year, so the supplier choice
                // is dropped and the lists are read again for the new year.
                this.CodRicFornRicerca.Text = "";
                this.DescFornitoreRicerca.Text = "";
                _idFornCorrisp = "";
                CaricaCboCategoriaForn();
                CaricaCboTipoDelibera();
            }
        }

        private void CaricaCboCategoriaForn()
        {
            try
            {
                // The data source is detached first because a data-bound ComboBox does not allow
                // its Items collection to be cleared.
                this.cboCategoriaForn.DataSource = null;
                cboCategoriaForn.Items.Clear();
                // Reads only the categories of the chosen year and the logged-in ente, ordered by
                // description.
                DataTable dt = _dataInterface.returnData("Id, Categoria, Descrizione", "TabellaCategorieFornCorrisp",
                                                        "Esercizio = " + this.EsercizContabRicerca.Text + " And IdEnte = " + Program.idEnteAccessoLogIn, "Descrizione");
                List<MyCollection> lstCategoriaForn = new List<MyCollection>();
                // Key 0 with blank text stands for "no category"; ControlloDati and ImpostaFiltri
                // test SelectedValue against "0". With no rows the combo holds only this entry.
                lstCategoriaForn.Add(new MyCollection(0, ""));
                foreach (DataRow r in dt.Rows)
                {
                    // The key is the category Id; the text joins the trimmed code and description
                    // as 'code - description'.
                    lstCategoriaForn.Add(new MyCollection(r["Id"], r["Categoria"].ToString().Trim() + " - " + r["Descrizione"].ToString().Trim()));
                }
                this.cboCategoriaForn.DataSource = lstCategoriaForn;
                cboCategoriaForn.ValueMember = "getKey";
                cboCategoriaForn.DisplayMember = "getValue";
                // Selecting index 0 after every reload leaves the search with no category until
                // the user commits one.
                cboCategoriaForn.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                string strRitorno = "Elenco categorie fornitori/corrisp." + "\r\n";
                // Rethrown with a prefix rather than shown here, so the caller reports it; Edit
                // shows it in a message box.
                throw new Exception(strRitorno + ex.Message);
            }
        }

        private void cboCategoriaForn_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectionChangeCommitted fires only for a choice made by the user, not for the
            // SelectedIndex set during a reload. Choosing a real category drops the supplier code,
            // because ControlloDati accepts a category or a supplier but not both.
            if (this.cboCategoriaForn.SelectedValue.ToString() != "0")
            {
                // Clearing the code also raises CodRicFornRicerca_TextChanged, which empties the
                // description and the id again.
                this.CodRicFornRicerca.Text = "";
                this.DescFornitoreRicerca.Text = "";
                _idFornCorrisp = "";
            }
        }

        private void CaricaCboTipoDelibera()
        {
            try
            {
                this.cboTipoDelibera.DataSource = null;
                cboTipoDelibera.Items.Clear();
                // Uses the same year and ente filter as the categories. These entries give the
                // delibera description shown for a selected movement.
                DataTable dt = _dataInterface.returnData("Id, CodiceDelibera, Descrizione", "TabellaCodificaDelibere",
                                                        "Esercizio = " + this.EsercizContabRicerca.Text + " And IdEnte = " + Program.idEnteAccessoLogIn, "Descrizione");
                // When the year has no delibera types, the combo is left cleared and unbound.
                // clearForms checks Items.Count because of this case.
                if (dt.Rows.Count == 0)
                    return;
                List<MyCollection> lstTipoDelibere = new List<MyCollection>();
                lstTipoDelibere.Add(new MyCollection(0, ""));
                foreach (DataRow r in dt.Rows)
                {
                    lstTipoDelibere.Add(new MyCollection(r["Id"], r["Descrizione"].ToString().Trim()));
                }
                this.cboTipoDelibera.DataSource = lstTipoDelibere;
                cboTipoDelibera.ValueMember = "getKey";
                cboTipoDelibera.DisplayMember = "getValue";
                cboTipoDelibera.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                string strRitorno = "Elenco tipo delibera" + "\r\n";
                throw new Exception(strRitorno + ex.Message);
            }
        }

        private void CodRicFornRicerca_TextChanged(object sender, EventArgs e)
        {
            // Any edit of the code invalidates the id and description resolved for the previous
            // code; ControlloDati resolves the new code again.
            DescFornitoreRicerca.Text = "";
            _idFornCorrisp = "";
        }

        private void btnLoadFornitori_Click(object sender, EventArgs e)
        {
            // The checks stop at the first true test, so Convert.ToInt32 runs only on a
            // four-character text. A year above Program.annoAccesso is refused: one year ahead is
            // rejected, while the same year or any earlier four-digit year is accepted.
            if (this.EsercizContabRicerca.Text == "" || this.EsercizContabRicerca.Text.Length < 4 || Convert.ToInt32(this.EsercizContabRicerca.Text) > Program.annoAccesso)
            {
                MessageBox.Show("Anno esercizio contabile mancante o non corretto.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.EsercizContabRicerca.Focus();
                return;
            }
            FrmRicercaFornitore frmSceltaForn = new FrmRicercaFornitore();
            frmSceltaForn.EsercizioContabile = Convert.ToInt32(this.EsercizContabRicerca.Text);
            // When a code is typed, a direct lookup is tried first. A non-empty Descrizione
            // afterwards counts as a match, and the dialog is skipped.
            if (this.CodRicFornRicerca.Text.Trim() != "")
            {
                frmSceltaForn.CodRicerca = this.CodRicFornRicerca.Text.Trim();
                frmSceltaForn.RicercaFornitore(true);
                if (frmSceltaForn.Descrizione != "")
                {
                    this.DescFornitoreRicerca.Text = frmSceltaForn.Descrizione;
                    frmSceltaForn.Dispose();
                    return;
                }
            }
            // Otherwise the dialog opens with an empty code. The code it holds after closing is
            // the user's pick, and an empty code means nothing was chosen.
            frmSceltaForn.CodRicerca = "";
            frmSceltaForn.ShowDialog();
            if (frmSceltaForn.CodRicerca != "")
            {
                // The code must be set before the description: setting it raises
                // CodRicFornRicerca_TextChanged, which blanks the description, so the reverse
                // order would lose the description. _idFornCorrisp stays empty until ControlloDati
                // resolves the code.
                this.CodRicFornRicerca.Text = frmSceltaForn.CodRicerca.Trim();
                this.DescFornitoreRicerca.Text = frmSceltaForn.Descrizione.Trim();
            }
            frmSceltaForn.Dispose();
        }

        private bool ControlloDati()
        {
            // The same year rule as in btnLoadFornitori_Click, checked again because the year can
            // change after a supplier was picked.
            if (this.EsercizContabRicerca.Text == "" || this.EsercizContabRicerca.Text.Length < 4 || Convert.ToInt32(this.EsercizContabRicerca.Text) > Program.annoAccesso)
            {
                MessageBox.Show("Anno esercizio contabile mancante o non corretto.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.EsercizContabRicerca.Focus();
                return false;
            }
            // Exactly one of category and supplier code is required. Having neither is refused
            // here; having both is refused just below.
            if (this.cboCategoriaForn.SelectedValue.ToString() == "0" && this.CodRicFornRicerca.Text.Trim() == "")
            {
                MessageBox.Show("Selezionare una categoria oppure un fornitore.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.cboCategoriaForn.Focus();
                return false;
            }
            if (this.cboCategoriaForn.SelectedValue.ToString() != "0" && this.CodRicFornRicerca.Text.Trim() != "")
            {
                MessageBox.Show("Selezionare una categoria o un fornitore, non entrambi.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.cboCategoriaForn.Focus();
                return false;
            }
            if (this.CodRicFornRicerca.Text.Trim() != "")
            {
                DataTable dtFornRic = new DataTable();
                // Single quotes in the typed code are doubled so the code stays one SQL string
                // literal; for example, AB'C is sent as 'AB''C'.
                string strWhere = "Esercizio = " + this.EsercizContabRicerca.Text + " And IdEnte = " + Program.idEnteAccessoLogIn +
                    " And CodiceRicerca = '" + this.CodRicFornRicerca.Text.Trim().Replace("'", "''") + "'";
                dtFornRic = _dataInterface.returnData("IdFornCorrisp, Denominazione", "ViewFornitoriCorrisp", strWhere, "");
                // The code must match exactly one supplier of the year and ente. Zero rows and
                // several rows are both refused; a single row fills the id used by ImpostaFiltri
                // and generateTreenode.
                if (dtFornRic.Rows.Count == 0)
                {
                    MessageBox.Show("Codice ricerca fornitore non trovato in archivio" + Environment.NewLine + "Digitare (o selezionare) un codice ricerca valido",
                        this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.CodRicFornRicerca.Focus();
                    return false;
                }
                else if (dtFornRic.Rows.Count == 1)
                {
                    _idFornCorrisp = dtFornRic.Rows[0]["IdFornCorrisp"].ToString();
                    DescFornitoreRicerca.Text = dtFornRic.Rows[0]["Denominazione"].ToString();
                }
                else
                {
                    MessageBox.Show("Il codice ricerca fornitore risulta duplicato in archivio" + Environment.NewLine + "Verificare",
                        this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.CodRicFornRicerca.Focus();
                    return false;
                }
            }
            // The category path also ends here. In that path _idFornCorrisp is empty, because an
            // empty code box was reached through CodRicFornRicerca_TextChanged or was never
            // filled.
            return true;
        }

        private void btnElabora_Click(object sender, EventArgs e)
        {
            // The detail and summary areas are hidden before validation, so a refused search also
            // leaves the previous movement off screen.
            clearForms();
            if (!ControlloDati())
                return;
            // Passing bFornitori true builds the supplier filter: ente, year, and either the
            // category or the resolved supplier id.
            string strfiltro = ImpostaFiltri(true);
            DataTable dtFornitori = new DataTable();
            // Suppliers are read ordered by name, which becomes the order of the root nodes.
            dtFornitori = _dataInterface.returnData("IdFornCorrisp, CodiceRicerca, Denominazione", "ViewFornitoriCorrisp", strfiltro, "Denominazione");
            GenerateTree(dtFornitori);
        }

        private DataTable CaricaDati(string tipologiaMovimento, DataRow dr)
        {
            DataTable dt = new DataTable();
            string strfiltro = "";
            try
            {
                strfiltro = ImpostaFiltri(false, tipologiaMovimento);
                strfiltro = strfiltro + " And " + "IdFornCorrisp = " + dr["IdFornCorrisp"].ToString();
                switch (tipologiaMovimento)
                {
                    case "AccertamentiImpegniProvvisori":
                        _ColorCorrente = _ColorAccImp;
                        dt = _dataInterface.returnData("IdAccImpProvvisorio As IdMovim, Esercizio, TipoMovimento, Numero, DataEmissione", "AccertamentiImpegniProvvisori", strfiltro, "TipoMovimento, IdAccImpProvvisorio");
                        break;
                    case "AccertamentiImpegni":
                        _ColorCorrente = _ColorAccImp;
                        dt = _dataInterface.returnData("IdAccImp As IdMovim, Esercizio, TipoMovimento, Numero, DataEmissione", "AccertamentiImpegni", strfiltro, "TipoMovimento, IdAccImp");
                        break;
                }
                return dt;
            }
            catch (Exception ex)
            {
                string strRitorno = "Errore sql nel caricamento dati" + Environment.NewLine;
                throw new Exception(strRitorno + ex.Message);
            }
        }

        private void ImpostaDati()
        {
            switch (_idTipoMovim)
            {
                case "I":
                    _descMovim = "Impegno";
                    _tabella = "AccertamentiImpegni";
                    _nomeId = "IdAccImp";
                    break;
                case "PI":
                    _descMovim = "Impegno provvisorio";
                    _tabella = "AccertamentiImpegniProvvisori";
                    _nomeId = "IdAccImpProvvisorio";
                    break;
                case "SI":
                    _descMovim = "Storno Impegno";
                    _tabella = "AccertamentiImpegniStorno";
                    _nomeId = "IdAccImpStorno";
                    break;
                case "SM":
                    _descMovim = "Storno Mandato";
                    _tabella = "ReversaliMandatiStorno";
                    _nomeId = "IdRevMandStorno";
                    break;

                case "M":
                    _descMovim = "Mandato";
                    _tabella = "ReversaliMandati";
                    _nomeId = "IdRevMand";
                    break;
                case "LM":
                    _descMovim = "Mandato provvisorio";
                    _tabella = "ReversaliMandatiProvvisori";
                    _nomeId = "IdRevMandProvvisorio";
                    break;

                case "A":
                    _descMovim = "Accertamento";
                    _tabella = "AccertamentiImpegni";
                    _nomeId = "IdAccImp";
                    break;
                case "PA":
                    _descMovim = "Accertamento provvisorio";
                    _tabella = "AccertamentiImpegniProvvisori";
                    _nomeId = "IdAccImpProvvisorio";
                    break;
                case "SA":
                    _descMovim = "Storno Accertamento";
                    _tabella = "AccertamentiImpegniStorno";
                    _nomeId = "IdAccImpStorno";
                    break;
                case "SR":
                    _descMovim = "Storno Reversale";
                    _tabella = "ReversaliMandatiStorno";
                    _nomeId = "IdRevMandStorno";
                    break;

                case "R":
                    _descMovim = "Reversale";
                    _tabella = "ReversaliMandati";
                    _nomeId = "IdRevMand";
                    break;
                case "LR":
                    _descMovim = "Reversale provvisoria";
                    _tabella = "ReversaliMandatiProvvisori";
                    _nomeId = "IdRevMandProvvisorio";
                    break;
            }
        }

        /// <summary>
        /// Builds a WHERE text that always starts with the ente. In the supplier search, ente 3
        /// with category 7 gives 'IdEnte = 3 And Esercizio = &lt;year&gt; And
        /// IdCategoriaFornCorrisp = 7'. With a resolved supplier, the last clause is 'IdFornCorrisp
        /// = &lt;id&gt;' instead, since ControlloDati allows only one of the two to be set.
        /// </summary>
        private string ImpostaFiltri(bool bFornitori, string tipologiaMovimento = "")
        {
            string strfiltro = "IdEnte = " + Program.idEnteAccessoLogIn;
            if (bFornitori)
            {
                strfiltro = strfiltro + " And Esercizio = " + this.EsercizContabRicerca.Text;
                if (this.cboCategoriaForn.SelectedValue.ToString() != "0")
                {
                    strfiltro = strfiltro + " And IdCategoriaFornCorrisp = " + this.cboCategoriaForn.SelectedValue.ToString();
                }
                if (_idFornCorrisp != "")
                {
                    strfiltro = strfiltro + " And IdFornCorrisp = " + _idFornCorrisp;
                }
            }
            if (!bFornitori)
            {
                // For accertamenti and impegni the year is not compared with the header's own
                // Esercizio. A header is kept when any of its detail rows has a
                // PianoContiEsercizioAccImp row for the chosen year. Other movement tables are
                // filtered on Esercizio directly.
                if (tipologiaMovimento == "AccertamentiImpegni")
                    strfiltro = strfiltro + " And IdAccImp In (Select IdAccImp From DettaglioAccertamentiImpegni Inner Join PianoContiEsercizioAccImp On PianoContiEsercizioAccImp.IdDettAccImp = DettaglioAccertamentiImpegni.IdDettAccImp Where PianoContiEsercizioAccImp.Esercizio = " + this.EsercizContabRicerca.Text + ")";
                else
                    strfiltro = strfiltro + " And Esercizio = " + this.EsercizContabRicerca.Text;
            }
            return strfiltro;
        }

        /// <summary>
        /// Rebuilds the tree from the supplier rows and then selects a node, which raises
        /// AfterSelect and fills the panels. Without currNode the first supplier is selected. With
        /// currNode, the first node whose text contains currNode's text, ignoring case, is
        /// selected, and nothing is selected if none matches. Errors are shown here and not passed
        /// on, so the tree can stay partly built.
        /// </summary>
        private void GenerateTree(DataTable dt, TreeNode currNode = null)
        {
            try
            {
                this.treeViewPconti.Nodes.Clear();
                // generateTreenode adds the nodes to the control it receives and returns that same
                // control, so this assignment leaves the field pointing at the same TreeView.
                this.treeViewPconti = generateTreenode(this.treeViewPconti, dt);
                // The tree is expanded before selecting, so every level is visible when the first
                // supplier is highlighted.
                this.treeViewPconti.ExpandAll();
                if (this.treeViewPconti.Nodes.Count > 0)
                {
                    if (currNode == null)
                    {
                        var nodeselected = this.treeViewPconti.Nodes[0];
                        // Assigning SelectedNode raises AfterSelect, so the first supplier's
                        // summary appears without a click.
                        this.treeViewPconti.SelectedNode = nodeselected;
                    }
                    else
                    {
                        // The extension's result is used here as a sequence of the tree's nodes.
                        // The match is a substring of the visible text, not of the Name.
                        List<TreeNode> nodesFind = this.treeViewPconti.FlattenTreePrevInterrogazioniFornCorrisp().Where(n => n.Text.IndexOf(currNode.Text, StringComparison.OrdinalIgnoreCase) != -1).ToList();
                        if (nodesFind.Count > 0)
                        {
                            this.treeViewPconti.SelectedNode = nodesFind[0];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string strRitorno = "Errore nel caricamento nodi movimenti" + Environment.NewLine;
                MessageBox.Show(strRitorno + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fills the tree for the given suppliers, after first building the per-supplier totals
        /// list used by the summary panel. Node Names carry semicolon-separated keys. A supplier is
        /// just 'IdFornCorrisp'. An A/I header, and each reversal of it, is
        /// 'Id;Esercizio;Tipo;Numero'. An R/M order adds a fifth field, the linked withholding
        /// order id or 0, and its reversals also have five fields. A withholding order and its
        /// reversals have four. The field count and type code drive AfterSelect.
        /// </summary>
        private TreeView generateTreenode(TreeView treeViewPconti, DataTable dtFornitori)
        {
            TreeNode rootNode;
            TreeNode subrootNode;
            try
            {
                // The cursor is restored in the finally block, also when a query fails.
                this.Cursor = Cursors.WaitCursor;

                DataEntityThier.FornitoriCorrispondentiContabile fornContabile = new DataEntityThier.FornitoriCorrispondentiContabile();
                fornContabile.Esercizio = Convert.ToInt32(this.EsercizContabRicerca.Text);
                fornContabile.IdEnte = Program.idEnteAccessoLogIn;
                _ListaRiepilForn = new List<DataEntityThier.EntityFornitoreCorrisp>();
                // With no category, the totals are requested for the single resolved supplier;
                // otherwise they are requested for the whole category. Convert.ToInt32 on an empty
                // _idFornCorrisp would throw, which ControlloDati prevents by resolving the code
                // first.
                if (this.cboCategoriaForn.SelectedValue.ToString() == "0")
                {
                    _ListaRiepilForn = fornContabile.ElencoContabileFornitoriCorrisp(Convert.ToInt32(_idFornCorrisp), 0);
                }
                else
                {
                    _ListaRiepilForn = fornContabile.ElencoContabileFornitoriCorrisp(0, Convert.ToInt32(this.cboCategoriaForn.SelectedValue));
                }

                // One root node per supplier row, in the order of the query.
                foreach (DataRow dr in dtFornitori.Rows)
                {
                    rootNode = new TreeNode(dr["CodiceRicerca"].ToString() + " - " + dr["Denominazione"].ToString().Trim());
                    // The supplier's Name is the bare id with no semicolon. AfterSelect reads it
                    // as a one-field name and answers with the summary panel.
                    rootNode.Name = dr["IdFornCorrisp"].ToString();
                    rootNode.ForeColor = _ColorFornitore;
                    treeViewPconti.Nodes.Add(rootNode);
                    DataTable dtAccImp = new DataTable();
                    // Reads this supplier's headers from AccertamentiImpegni only, limited to the
                    // search year through the chart-of-accounts subquery.
                    dtAccImp = CaricaDati("AccertamentiImpegni", dr);
                    foreach (DataRow dr1 in dtAccImp.Rows)
                    {
                        _idTipoMovim = dr1["TipoMovimento"].ToString().Trim();
                        switch (_idTipoMovim)
                        {
                            case "A":
                            case "I":
                                // The parent is looked up again by Name instead of reusing the
                                // node just added. For a supplier, the Name is its id, found at
                                // the root level.
                                rootNode = Searchnode(dr["IdFornCorrisp"].ToString(), treeViewPconti);
                                // The display text is 'year/type/number del ' followed by the
                                // emission date in the current culture's short date pattern.
                                subrootNode = new TreeNode(dr1["Esercizio"].ToString() + "/" + dr1["TipoMovimento"].ToString().Trim() + "/" + dr1["Numero"].ToString() + " del " + Convert.ToDateTime(dr1["DataEmissione"]).ToShortDateString());
                                // The header key, such as '421;<year>;I;15', is rebuilt
                                // identically in the loops below to find this node again. Changing
                                // it in one place but not the others leaves the children
                                // unattached.
                                subrootNode.Name = dr1["IdMovim"].ToString() + ";" + dr1["Esercizio"].ToString() + ";" + dr1["TipoMovimento"].ToString().Trim() + ";" + dr1["Numero"].ToString();
                                subrootNode.ForeColor = _ColorAccImp;
                                rootNode.Nodes.Add(subrootNode);
                                // Reversals of the header are read from AccertamentiImpegniStorno
                                // by IdAccImp and added in IdAccImpStorno order.
                                DataTable dt = _dataInterface.returnData("IdAccImpStorno As Id, Esercizio, TipoMovimento, Numero, DataEmissione", "AccertamentiImpegniStorno",
                                        "IdAccImp = " + dr1["IdMovim"].ToString(), "IdAccImpStorno");
                                foreach (DataRow dr2 in dt.Rows)
                                {
                                    rootNode = Searchnode(dr1["IdMovim"].ToString() + ";" + dr1["Esercizio"].ToString() + ";" + dr1["TipoMovimento"].ToString().Trim() + ";" + dr1["Numero"].ToString(), treeViewPconti);
                                    if (rootNode != null)
                                    {
                                        subrootNode = new TreeNode(dr2["Esercizio"].ToString() + "/" + dr2["TipoMovimento"].ToString().Trim() + "/" + dr2["Numero"].ToString() + " del " + Convert.ToDateTime(dr2["DataEmissione"]).ToShortDateString());
                                        subrootNode.Name = dr2["Id"].ToString() + ";" + dr2["Esercizio"].ToString() + ";" + dr2["TipoMovimento"].ToString().Trim() + ";" + dr2["Numero"].ToString();
                                        subrootNode.ForeColor = _ColorStorni;
                                        rootNode.Nodes.Add(subrootNode);
                                    }
                                    else
                                    {
                                        // When the parent cannot be found, a root-level node with
                                        // an error text is added instead, carrying the child's key
                                        // in its Name.
                                        rootNode = new TreeNode("Errore creazione struttura storni");
                                        rootNode.Name = dr2["Id"].ToString() + ";" + dr2["Esercizio"].ToString() + ";" + dr2["TipoMovimento"].ToString().Trim() + ";" + dr2["Numero"].ToString();
                                        treeViewPconti.Nodes.Add(rootNode);
                                    }
                                }
                                // Orders (R/M) linked to the header. SQL IsNull turns a missing
                                // withholding link into 0, so the Name always has five fields and
                                // a '0' there means no withholding order.
                                DataTable dt1 = _dataInterface.returnData("IdRevMand As Id, Esercizio, TipoMovimento, Numero, DataEmissione, IsNull(IdRevMandRitenuta, 0) As IdRitenuta", "ReversaliMandati",
                                                "IdAccImp = " + dr1["IdMovim"].ToString(), "IdRevMand");
                                foreach (DataRow dr3 in dt1.Rows)
                                {
                                    rootNode = Searchnode(dr1["IdMovim"].ToString() + ";" + dr1["Esercizio"].ToString() + ";" + dr1["TipoMovimento"].ToString().Trim() + ";" + dr1["Numero"].ToString(), treeViewPconti);
                                    if (rootNode != null)
                                    {
                                        subrootNode = new TreeNode(dr3["Esercizio"].ToString() + "/" + dr3["TipoMovimento"].ToString().Trim() + "/" + dr3["Numero"].ToString() + " del " + Convert.ToDateTime(dr3["DataEmissione"]).ToShortDateString());
                                        subrootNode.Name = dr3["Id"].ToString() + ";" + dr3["Esercizio"].ToString() + ";" + dr3["TipoMovimento"].ToString().Trim() + ";" + dr3["Numero"].ToString() + ";" + dr3["IdRitenuta"].ToString();
                                        subrootNode.ForeColor = _ColorRevMan;
                                        rootNode.Nodes.Add(subrootNode);
                                    }
                                    else
                                    {
                                        rootNode = new TreeNode("Errore creazione struttura reversali/mandati");
                                        rootNode.Name = dr3["Id"].ToString() + ";" + dr3["Esercizio"].ToString() + ";" + dr3["TipoMovimento"].ToString().Trim() + ";" + dr3["Numero"].ToString() + ";" + dr3["IdRitenuta"].ToString();
                                        treeViewPconti.Nodes.Add(rootNode);
                                    }
                                    // Reversals of each order, found by IdRevMand. They carry
                                    // their own withholding link as the fifth field, which
                                    // AfterSelect passes on for SM nodes.
                                    DataTable dt2 = _dataInterface.returnData("IdRevMandStorno As Id, Esercizio, TipoMovimento, Numero, DataEmissione, IsNull(IdRevMandRitenutaStorno, 0) As IdRitenuta", "ReversaliMandatiStorno",
                                            "IdRevMand = " + dr3["Id"].ToString(), "IdRevMandStorno");
                                    foreach (DataRow dr5 in dt2.Rows)
                                    {
                                        // The parent key here has five fields, matching the order
                                        // Name built just above.
                                        rootNode = Searchnode(dr3["Id"].ToString() + ";" + dr3["Esercizio"].ToString() + ";" + dr3["TipoMovimento"].ToString().Trim() + ";" + dr3["Numero"].ToString() + ";" + dr3["IdRitenuta"].ToString(), treeViewPconti);
                                        if (rootNode != null)
                                        {
                                            subrootNode = new TreeNode(dr5["Esercizio"].ToString() + "/" + dr5["TipoMovimento"].ToString().Trim() + "/" + dr5["Numero"].ToString() + " del " + Convert.ToDateTime(dr5["DataEmissione"]).ToShortDateString());
                                            subrootNode.Name = dr5["Id"].ToString() + ";" + dr5["Esercizio"].ToString() + ";" + dr5["TipoMovimento"].ToString().Trim() + ";" + dr5["Numero"].ToString() + ";" + dr5["IdRitenuta"].ToString();
                                            subrootNode.ForeColor = _ColorStorni;
                                            rootNode.Nodes.Add(subrootNode);
                                        }
                                        else
                                        {
                                            rootNode = new TreeNode("Errore creazione struttura storni");
                                            rootNode.Name = dr5["Id"].ToString() + ";" + dr5["Esercizio"].ToString() + ";" + dr5["TipoMovimento"].ToString().Trim() + ";" + dr5["Numero"].ToString() + ";" + dr5["IdRitenuta"].ToString();
                                            treeViewPconti.Nodes.Add(rootNode);
                                        }
                                    }
                                    // Only payment orders (M) with a non-zero link get a
                                    // withholding child. The linked row is read by IdRevMand and
                                    // Rows[0] is taken without a count check, so that row must
                                    // exist.
                                    if (dr3["TipoMovimento"].ToString().Trim() == "M" && dr3["IdRitenuta"].ToString() != "0")
                                    {
                                        DataTable dtr = _dataInterface.returnData("IdRevMand As Id, Esercizio, TipoMovimento, Numero, DataEmissione", "ReversaliMandati",
                                                "IdRevMand = " + dr3["IdRitenuta"].ToString(), "");
                                        DataRow dr7 = dtr.Rows[0];
                                        rootNode = Searchnode(dr3["Id"].ToString() + ";" + dr3["Esercizio"].ToString() + ";" + dr3["TipoMovimento"].ToString().Trim() + ";" + dr3["Numero"].ToString() + ";" + dr3["IdRitenuta"].ToString(), treeViewPconti);
                                        if (rootNode != null)
                                        {
                                            subrootNode = new TreeNode(dr7["Esercizio"].ToString() + "/" + dr7["TipoMovimento"].ToString().Trim() + "/" + dr7["Numero"].ToString() + " del " + Convert.ToDateTime(dr7["DataEmissione"]).ToShortDateString());
                                            subrootNode.Name = dr7["Id"].ToString() + ";" + dr7["Esercizio"].ToString() + ";" + dr7["TipoMovimento"].ToString().Trim() + ";" + dr7["Numero"].ToString();
                                            // DarkCyan marks this node as a withholding order;
                                            // AfterSelect relies on that colour to load it with
                                            // bRitenuta set.
                                            subrootNode.ForeColor = _ColorRitenF;
                                            rootNode.Nodes.Add(subrootNode);
                                        }
                                        else
                                        {
                                            rootNode = new TreeNode("Errore creazione struttura ritenuta fiscale");
                                            rootNode.Name = dr7["Id"].ToString() + ";" + dr7["Esercizio"].ToString() + ";" + dr7["TipoMovimento"].ToString().Trim() + ";" + dr7["Numero"].ToString();
                                            treeViewPconti.Nodes.Add(rootNode);
                                        }
                                        // Reversals of the withholding order become its children,
                                        // at the fourth level below the supplier. They are never
                                        // parents, so Searchnode never needs to reach them.
                                        DataTable dts = _dataInterface.returnData("IdRevMandStorno As Id, Esercizio, TipoMovimento, Numero, DataEmissione", "ReversaliMandatiStorno",
                                                "IdRevMand = " + dr7["Id"].ToString(), "IdRevMandStorno");
                                        foreach (DataRow drs in dts.Rows)
                                        {
                                            rootNode = Searchnode(dr7["Id"].ToString() + ";" + dr7["Esercizio"].ToString() + ";" + dr7["TipoMovimento"].ToString().Trim() + ";" + dr7["Numero"].ToString(), treeViewPconti);
                                            if (rootNode != null)
                                            {
                                                subrootNode = new TreeNode(drs["Esercizio"].ToString() + "/" + drs["TipoMovimento"].ToString().Trim() + "/" + drs["Numero"].ToString() + " del " + Convert.ToDateTime(drs["DataEmissione"]).ToShortDateString());
                                                subrootNode.Name = drs["Id"].ToString() + ";" + drs["Esercizio"].ToString() + ";" + drs["TipoMovimento"].ToString().Trim() + ";" + drs["Numero"].ToString();
                                                subrootNode.ForeColor = _ColorStorni;
                                                rootNode.Nodes.Add(subrootNode);
                                            }
                                            else
                                            {
                                                rootNode = new TreeNode("Errore creazione struttura storni ritenuta fiscale");
                                                rootNode.Name = drs["Id"].ToString() + ";" + drs["Esercizio"].ToString() + ";" + drs["TipoMovimento"].ToString().Trim() + ";" + drs["Numero"].ToString();
                                                treeViewPconti.Nodes.Add(rootNode);
                                            }
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
                return treeViewPconti;
            }
            catch (Exception ex)
            {
                // Only the message is rethrown, for GenerateTree to show; the finally block below
                // resets the cursor either way.
                throw new Exception(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Finds the first node whose Name equals nodetext, scanning depth-first from the root
        /// through three nested levels, four levels in all. That depth covers every parent
        /// generateTreenode looks up: suppliers, headers, orders and withholding orders. Deeper
        /// nodes are not visited, and null is returned when nothing matches.
        /// </summary>
        private TreeNode Searchnode(string nodetext, TreeView trv)
        {
            foreach (TreeNode node in trv.Nodes)
            {
                if (node.Name == nodetext)
                    return node;
                else
                {
                    foreach (TreeNode nodetrv in node.Nodes)
                    {
                        if (nodetrv.Name == nodetext)
                            return nodetrv;
                        else
                        {
                            foreach (TreeNode nodesubtrv in nodetrv.Nodes)
                            {
                                if (nodesubtrv.Name == nodetext)
                                    return nodesubtrv;
                                else
                                {
                                    foreach (TreeNode nodesubtrv2 in nodesubtrv.Nodes)
                                    {
                                        if (nodesubtrv2.Name == nodetext)
                                            return nodesubtrv2;
                                    }
                                }
                            }

                        }
                    }
                }
            }
            return null;

        }

        public override bool Salva()
        {
            return true;
        }

        private bool Insert()
        {
            return true;
        }

        private bool Aggiorna()
        {
            return true;
        }

        public override bool Elimina()
        {
            return true;
        }

        /// <summary>
        /// Returns the detail view to a blank state before a new search or selection. It hides the
        /// re-dating, withholding and Netto fields and the print button, unbinds the grid, resets
        /// the colour strip, and hides and blanks the supplier summary.
        /// </summary>
        private void clearForms(bool clearCodice = true)
        {
            this.lblDataEmissRR.Visible = false;
            this.dataemissRR.Visible = false;

            this.lblDettaglioMovim.Visible = false;
            this.pnlDettaglio.Visible = false;

            // TextBox, MaskedTextBox and TextEditCurrency fields placed directly in the panel are
            // blanked. Labels, the grid, the button and the colour strip match none of the tests
            // and are left as they are.
            foreach (Control ctr in this.pnlDettaglio.Controls)
            {
                if (ctr is TextBox)
                {
                    ctr.Text = "";
                }
                if (ctr is MaskedTextBox || ctr is TextEditCurrency)
                {
                    ctr.Text = "";
                }
                // The Items.Count check matters for cboTipoDelibera, which CaricaCboTipoDelibera
                // leaves empty when the year has no delibera types. Setting SelectedIndex to 0 on
                // an empty list would throw.
                if (ctr is ComboBox && ((ComboBox)ctr).Items.Count > 0)
                {
                    ((ComboBox)ctr).SelectedIndex = 0;
                }
                if (ctr is CheckBox)
                    ((CheckBox)ctr).Checked = false;
                // Fields inside a nested GroupBox are reset to '0' rather than blank; the designer
                // places no GroupBox in either panel.
                if (ctr is GroupBox)
                {
                    foreach (Control ctr1 in ctr.Controls)
                    {
                        if (ctr1 is TextBox)
                            ctr1.Text = "";
                        if (ctr1 is MaskedTextBox || ctr1 is TextEditCurrency)
                            ctr1.Text = "0";
                        if (ctr1 is CheckBox)
                            ((CheckBox)ctr1).Checked = false;
                    }
                }
            }
            this.lblRitenutaMovim.Visible = false;
            this.RitenutaMovimento.Visible = false;
            this.lblNettoMovim.Visible = false;
            this.NettoMovimento.Visible = false;

            this.DgvDett.DataSource = null;
            this.DgvDett.Refresh();

            this.btnStampa.Visible = false;
            // The strip is painted in the form's own colour so it looks empty until
            // CaricaDettaglio sets the movement colour.
            this.pnlColorTipoMov.BackColor = this.BackColor;

            this.pnlRiepilogoFornitore.Visible = false;
            this.lblRiepilogoFornitore.Visible = false;
            // Restores the fixed title; AfterSelect appends the supplier text to it.
            this.lblRiepilogoFornitore.Text = "Riepilogo contabile Fornitore/Corrispondente";
            // According to the designer, the summary panel holds only labels and TextEditCurrency
            // fields, so its ComboBox branch never runs and needs no empty-list check.
            foreach (Control ctr in this.pnlRiepilogoFornitore.Controls)
            {
                if (ctr is TextBox)
                {
                    ctr.Text = "";
                }
                if (ctr is MaskedTextBox || ctr is TextEditCurrency)
                {
                    ctr.Text = "";
                }
                if (ctr is ComboBox)
                {
                    ((ComboBox)ctr).SelectedIndex = 0;
                }
                if (ctr is CheckBox)
                    ((CheckBox)ctr).Checked = false;
                if (ctr is GroupBox)
                {
                    foreach (Control ctr1 in ctr.Controls)
                    {
                        if (ctr1 is TextBox)
                            ctr1.Text = "";
                        if (ctr1 is MaskedTextBox || ctr1 is TextEditCurrency)
                            ctr1.Text = "0";
                        if (ctr1 is CheckBox)
                            ((CheckBox)ctr1).Checked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Switches the totals row between two layouts by type code. I, PI, M, LM, SI and SM use
        /// 'III': imponibile, percentage, IVA, spese, total, and the matching remainders. Every
        /// other code uses 'AAA', which keeps a single amount labelled 'Importo' and calls the
        /// party 'Corrispondente'.
        /// </summary>
        private void ImpostaCampiAfterClickNode()
        {
            string tipologiaMovimento = _idTipoMovim == "I" || _idTipoMovim == "PI" || _idTipoMovim == "M" || _idTipoMovim == "LM" || _idTipoMovim == "SI" || _idTipoMovim == "SM" ?
                "III" : "AAA";

            if (tipologiaMovimento == "AAA")
            {
                this.lblFornitore.Text = "Corrispondente";

                this.lblCompetenzaMovim.Text = "Importo";
                this.lblPercentMovim.Visible = false;
                this.percentualemovimento.Visible = false;
                this.percentualemovimento.Text = "";
                this.lblIvaMovim.Visible = false;
                this.ivamovimento.Visible = false;
                this.ivamovimento.Text = "";
                this.lblSpeseMovim.Visible = false;
                this.spesemovimento.Visible = false;
                this.spesemovimento.Text = "";
                this.lblTotaleMovim.Visible = false;
                this.totalemovimento.Visible = false;
                this.totalemovimento.Text = "";

                this.PercRimanenzaMovim.Visible = false;
                this.PercRimanenzaMovim.Text = "";
                this.IvaRimanenzaMovim.Visible = false;
                this.IvaRimanenzaMovim.Text = "";
                this.SpeseRimanenzaMovim.Visible = false;
                this.SpeseRimanenzaMovim.Text = "";
                this.TotRimanenzaMovim.Visible = false;
                this.TotRimanenzaMovim.Text = "";
                // The five remaining controls move 270 pixels right only when the family changes,
                // as tracked by _tipologiaMovPrec, so repeated clicks do not push them further.
                // For example, competenzamovimento at Left 88 moves to 358 for an accertamento and
                // back to 88 for the next impegno.
                if (_tipologiaMovPrec != tipologiaMovimento)
                {
                    this.lblRiepilogoMovim.Left = this.lblRiepilogoMovim.Left + 270;
                    this.lblCompetenzaMovim.Left = this.lblCompetenzaMovim.Left + 270;
                    this.competenzamovimento.Left = this.competenzamovimento.Left + 270;
                    this.lblRimanenzeMovim.Left = this.lblRimanenzeMovim.Left + 270;
                    this.CompRimanenzaMovim.Left = this.CompRimanenzaMovim.Left + 270;
                    _tipologiaMovPrec = tipologiaMovimento;
                }
            }
            else
            if (tipologiaMovimento == "III")
            {
                // Values are not cleared in this branch; AggiornaRiepilogoMovimento rewrites every
                // amount once the grid is loaded.
                this.lblFornitore.Text = "Fornitore";

                this.lblCompetenzaMovim.Text = "Imponibile";
                this.lblPercentMovim.Visible = true;
                this.percentualemovimento.Visible = true;
                this.lblIvaMovim.Visible = true;
                this.ivamovimento.Visible = true;
                this.lblSpeseMovim.Visible = true;
                this.spesemovimento.Visible = true;
                this.lblTotaleMovim.Visible = true;
                this.totalemovimento.Visible = true;

                this.PercRimanenzaMovim.Visible = true;
                this.IvaRimanenzaMovim.Visible = true;
                this.SpeseRimanenzaMovim.Visible = true;
                this.TotRimanenzaMovim.Visible = true;
                if (_tipologiaMovPrec != tipologiaMovimento)
                {
                    this.lblRiepilogoMovim.Left = this.lblRiepilogoMovim.Left - 270;
                    this.lblCompetenzaMovim.Left = this.lblCompetenzaMovim.Left - 270;
                    this.competenzamovimento.Left = this.competenzamovimento.Left - 270;
                    this.lblRimanenzeMovim.Left = this.lblRimanenzeMovim.Left - 270;
                    this.CompRimanenzaMovim.Left = this.CompRimanenzaMovim.Left - 270;
                    _tipologiaMovPrec = tipologiaMovimento;
                }
            }

        }

        /// <summary>
        /// Calls the AfterSelect handler directly when the clicked node is the selected one. This
        /// way a click on the node already selected still reloads its panels, since the TreeView
        /// raises no AfterSelect for it.
        /// </summary>
        private void treeViewPconti_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeViewEventArgs tvea = new TreeViewEventArgs(e.Node, TreeViewAction.ByMouse);
            if (tvea.Node.IsSelected == true)
            {
                treeViewPconti_AfterSelect(this.treeViewPconti, tvea);
            }
        }

        /// <summary>
        /// Chooses the view from the node Name. A name with one field (a supplier) shows the
        /// summary from _ListaRiepilForn. Any other count shows the movement detail, taking the id
        /// from field 0 and the type from field 2. Errors from the loaders are shown in a message
        /// box titled for reading the detail.
        /// </summary>
        private void treeViewPconti_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // Everything from the previous node is hidden and blanked first, so only the area
                // chosen below becomes visible.
                clearForms(true);
                _nodeCurrent = e.Node;

                // For example, '57' has one field, '421;<year>;I;15' has four, and
                // '903;<year>;M;8;910' has five.
                int _nElemIndice = e.Node.Name.Split(';').Count();

                switch (_nElemIndice)
                {
                    case 1:
                        lblRiepilogoFornitore.Visible = true;
                        lblRiepilogoFornitore.Text = "Riepilogo contabile Fornitore/Corrispondente: " + e.Node.Text;
                        pnlRiepilogoFornitore.Visible = true;
                        CaricaRiepilogoFornitore(e.Node.Name.ToString());
                        break;

                    default:
                        this.lblDettaglioMovim.Visible = true;
                        this.pnlDettaglio.Visible = true;
                        this.pnlColorTipoMov.Visible = true;
                        _idTestaMovim = e.Node.Name.Split(';')[0];
                        // Set here, before ImpostaCampiAfterClickNode and CaricaMovimento read it,
                        // replacing whatever the last tree build left.
                        _idTipoMovim = e.Node.Name.Split(';')[2];
                        ImpostaCampiAfterClickNode();

                        // For M and SM nodes, field 4 holds the linked withholding id or 0. It is
                        // passed on so that the linked amount can be shown as Ritenuta, together
                        // with the resulting Netto.
                        if (_idTipoMovim == "M" || _idTipoMovim == "SM")
                        {
                            CaricaMovimento(false, e.Node.Name.Split(';')[4]);
                        }
                        else
                        {
                            // Other nodes pass no link. A node drawn in _ColorRitenF is loaded
                            // with bRitenuta true, which changes only the colour of the strip.
                            CaricaMovimento(e.Node.ForeColor == _ColorRitenF ? true : false);
                        }

                        this.btnStampa.Visible = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Lettura dati dettaglio", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Fills the 21 summary fields from the entry of _ListaRiepilForn whose IdFornCorrisp
        /// matches the clicked supplier id. If no entry matches, the fields stay blank as
        /// clearForms left them; if several match, the last one written remains.
        /// </summary>
        private void CaricaRiepilogoFornitore(string idForn)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                IEnumerable<DataEntityThier.EntityFornitoreCorrisp> iListaRiepilForn = _ListaRiepilForn.Where(x => x.IdFornCorrisp == Convert.ToInt32(idForn));

                foreach (DataEntityThier.EntityFornitoreCorrisp entityRiepilForn in iListaRiepilForn)
                {
                    // Each value goes through RoundEuro and then the it-IT '#,##0.00' pattern,
                    // which puts '.' between thousands and ',' before the decimals; a rounded
                    // 1234.5 is shown as 1.234,50.
                    this.CompAcc.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(entityRiepilForn.Accertamenti.ToString()));
                    this.CompRev.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(entityRiepilForn.Reversali.ToString()));
                    this.CompRimAccRev.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(entityRiepilForn.RimanenzaAccertamenti.ToString()));
                    this.CompImp.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(entityRiepilForn.CompetenzaImpegni.ToString()));
                    this.CompMan.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(entityRiepilForn.CompetenzaMandati.ToString()));
                    this.CompRimImpMan.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(entityRiepilForn.RimanenzaCompetenzaImpegni.ToString()));
                    this.CompAccRiten.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(entityRiepilForn.AccertamentiRitenuta.ToString()));
                    this.CompRevRiten.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(entityRiepilForn.ReversaliRitenuta.ToString()));
                    this.CompRimRiten.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(entityRiepilForn.RimanenzaAccertamentiRitenuta.ToString()));
                    this.IvaImp.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(entityRiepilForn.IvaImpegni.ToString()));
                    this.IvaMan.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(entityRiepilForn.IvaMandati.ToString()));
                    this.IvaRimImpMan.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(entityRiepilForn.RimanenzaIvaImpegni.ToString()));
                    this.PercImp.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(entityRiepilForn.PercentualeImpegni.ToString()));
                    this.PercMan.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(entityRiepilForn.PercentualeMandati.ToString()));
                    this.PercRimImpMan.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(entityRiepilForn.RimanenzaPercentualeImpegni.ToString()));
                    this.SpeseImp.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(entityRiepilForn.SpeseImpegni.ToString()));
                    this.SpeseMan.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(entityRiepilForn.SpeseMandati.ToString()));
                    this.SpeseRimImpMan.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(entityRiepilForn.RimanenzaSpeseImpegni.ToString()));
                    this.TotImp.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(entityRiepilForn.TotaleImpegni.ToString()));
                    this.TotMan.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(entityRiepilForn.TotaleMandati.ToString()));
                    this.TotRimImpMan.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(entityRiepilForn.TotaleRimanenzaImpegni.ToString()));
                }
            }
            catch (Exception ex)
            {
                // Rethrown with a prefix; AfterSelect shows it in its message box.
                throw new Exception("Lettura riepilogo contabile fornitore/corrispondente" + Environment.NewLine + ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Colours the summary cells by group. The accertamenti/reversali row is PowderBlue, the
        /// impegni/mandati block across all five rows is LightCyan, and the withholding row is
        /// SkyBlue. It is called once from Edit; clearForms changes only texts, so the colours
        /// persist.
        /// </summary>
        private void ImpostaCampiPnlRiepilogoFornitore()
        {
            Color colorCells = Color.PowderBlue;
            Color colorCells2 = Color.LightCyan;
            Color colorCells3 = Color.SkyBlue;
            this.CompAcc.BackColor = colorCells;
            this.CompRev.BackColor = colorCells;
            this.CompRimAccRev.BackColor = colorCells;

            this.CompImp.BackColor = colorCells2;
            this.CompMan.BackColor = colorCells2;
            this.CompRimImpMan.BackColor = colorCells2;

            this.IvaImp.BackColor = colorCells2;
            this.IvaMan.BackColor = colorCells2;
            this.IvaRimImpMan.BackColor = colorCells2;

            this.PercImp.BackColor = colorCells2;
            this.PercMan.BackColor = colorCells2;
            this.PercRimImpMan.BackColor = colorCells2;

            this.SpeseImp.BackColor = colorCells2;
            this.SpeseMan.BackColor = colorCells2;
            this.SpeseRimImpMan.BackColor = colorCells2;

            this.TotImp.BackColor = colorCells2;
            this.TotMan.BackColor = colorCells2;
            this.TotRimImpMan.BackColor = colorCells2;

            this.CompAccRiten.BackColor = colorCells3;
            this.CompRevRiten.BackColor = colorCells3;
            this.CompRimRiten.BackColor = colorCells3;
        }

        /// <summary>
        /// Loads the selected movement. ImpostaDati picks the header table, the header row is read
        /// together with its supplier, the detail rows are read according to the type, and then the
        /// grid, totals and, where linked, Ritenuta and Netto are shown. An idTestaRitenuta other
        /// than '0' names the linked withholding order, or its reversal for SM, whose Competenza
        /// becomes the Ritenuta amount. bRitenuta only switches the strip colour.
        /// </summary>
        private void CaricaMovimento(bool bRitenuta, string idTestaRitenuta = "0")
        {
            DataEntityThier.GridDetailsQuery queryD;
            DataRow dr;
            DataTable dt = new DataTable();
            decimal decImpRiten;
            decImpRiten = 0;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Must run first, because the header query below is built from _tabella and
                // _nomeId.
                ImpostaDati();
                // The left join keeps the header even when no supplier row matches; code and name
                // then come back null and show as empty text. Rows[0] requires the id to exist in
                // the chosen table.
                dr = _dataInterface.returnData("*, ViewFornitoriCorrisp.CodiceRicerca As CodRicercaFornitore, ViewFornitoriCorrisp.Denominazione As DescFornitore",
                                                _tabella + " Left Join ViewFornitoriCorrisp On " + _tabella + ".IdFornCorrisp = ViewFornitoriCorrisp.IdFornCorrisp",
                                                _nomeId + " = " + _idTestaMovim, "").Rows[0];
                switch (_idTipoMovim)
                {
                    //accertamento o impegno
                    case "A":
                    case "I":
                        _ColorCorrente = _ColorAccImp;
                        queryD = new DataEntityThier.GridDetailsQuery();
                        queryD.AccertamentiImpegniOrdinariInterrogazioniGridDetail(_idTestaMovim);
                        dt = _dataInterface.returnData(queryD.itemName, queryD.tableName, queryD.whereCond, queryD.orderBy);
                        lblDataEmissRR.Visible = true;
                        dataemissRR.Visible = true;
                        dataemissRR.Text = dr["DataRiaccReimp"].ToString();
                        break;
                    //accertamento provvisorio o impegno provvisorio
                    case "PA":
                    case "PI":
                        _ColorCorrente = _ColorAccImp;
                        queryD = new DataEntityThier.GridDetailsQuery();
                        queryD.AccertamentiImpegniProvvisoriInterrogazioniGridDetails(_idTestaMovim);
                        dt = _dataInterface.returnData(queryD.itemName, queryD.tableName, queryD.whereCond, queryD.orderBy);
                        break;
                    //reversale o mandato
                    case "R":
                    case "M":
                        _ColorCorrente = _ColorRevMan;
                        queryD = new DataEntityThier.GridDetailsQuery();
                        queryD.ReversaliMandatiOrdinariInterrogazioniGridDetail(_idTestaMovim);
                        dt = _dataInterface.returnData(queryD.itemName, queryD.tableName, queryD.whereCond, queryD.orderBy);
                        // The withholding amount is the Competenza of the first detail row of the
                        // linked order. Without a link it stays 0, and the Ritenuta and Netto
                        // fields stay hidden.
                        if (idTestaRitenuta != "0")
                        {
                            DataRow drr = _dataInterface.returnData("Competenza", "DettaglioReversaliMandati",
                                                "IdRevMand = " + idTestaRitenuta, "").Rows[0];
                            decImpRiten = Convert.ToDecimal(drr["Competenza"]);
                        }

                        break;
                    //mandato provvisorio o reversale provvisoria
                    case "LR":
                    case "LM":
                        _ColorCorrente = _ColorRevMan;
                        break;

                    //storno accertamento o impegno
                    case "SA":
                    case "SI":
                        _ColorCorrente = _ColorStorni;
                        queryD = new DataEntityThier.GridDetailsQuery();
                        queryD.StornoAccertamentiImpegniOrdinariInterrogazioniGridDetail(_idTestaMovim);
                        dt = _dataInterface.returnData(queryD.itemName, queryD.tableName, queryD.whereCond, queryD.orderBy);
                        break;
                    //reversale o mandato di storno
                    case "SR":
                    case "SM":
                        _ColorCorrente = _ColorStorni;
                        queryD = new DataEntityThier.GridDetailsQuery();
                        queryD.StornoReversaliMandatiOrdinariInterrogazioniGridDetail(_idTestaMovim);
                        dt = _dataInterface.returnData(queryD.itemName, queryD.tableName, queryD.whereCond, queryD.orderBy);
                        // For a reversal of a payment order, the link points into
                        // DettaglioReversaliMandatiStorno and is matched on IdRevMandStorno.
                        if (idTestaRitenuta != "0")
                        {
                            DataRow drr = _dataInterface.returnData("Competenza", "DettaglioReversaliMandatiStorno",
                                                "IdRevMandStorno = " + idTestaRitenuta, "").Rows[0];
                            decImpRiten = Convert.ToDecimal(drr["Competenza"]);
                        }

                        break;
                }
                // Applied after the switch so that it overrides the R/M colour for a withholding
                // node.
                if (bRitenuta)
                {
                    _ColorCorrente = _ColorRitenF;
                }
                this.EsercizioContabile.Text = dr["Esercizio"].ToString();
                this.TipoMovim.Text = _descMovim;
                this.numero.Text = dr["Numero"].ToString();
                this.dataemiss.Text = dr["DataEmissione"].ToString();
                this.codicericercafornitore.Text = dr["CodRicercaFornitore"].ToString();
                this.descfornitore.Text = dr["DescFornitore"].ToString();
                // CaricaDettaglio must run before the Netto step, because it fills totalemovimento
                // from the grid.
                CaricaDettaglio(dt);
                if (decImpRiten != 0)
                {
                    this.RitenutaMovimento.Text=decImpRiten.ToString();
                    // Netto is the total minus the withholding; for example, a total of 1000 with
                    // a Ritenuta of 200 gives 800. Both fields use plain decimal ToString, not the
                    // #,##0.00 pattern of the other amounts.
                    this.NettoMovimento.Text = (Convert.ToDecimal(this.totalemovimento.Text) - decImpRiten).ToString();

                    this.lblRitenutaMovim.Visible = true;
                    this.RitenutaMovimento.Visible = true;
                    this.lblNettoMovim.Visible = true;
                    this.NettoMovimento.Visible = true;
                }

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Binds the detail rows, adjusts the columns, copies delibera and contract data from the
        /// first row into the header fields, recomputes the totals and paints the colour strip. The
        /// table needs at least one row and every column name ImpostaGrid uses.
        /// </summary>
        private void CaricaDettaglio(DataTable dt)
        {
            try
            {
                this.DgvDett.DataSource = null;
                // Detached first, so the columns generated for the previous table are dropped
                // before the new table's columns are created.
                this.DgvDett.DataSource = dt;

                ImpostaGrid();

                // Delibera and contract data come from the first row only. The grid hides those
                // columns, so different values in later rows are not shown anywhere.
                DataRow dr = dt.Rows[0];
                // An empty IdCodificaDelibera leaves the combo on the entry clearForms selected.
                if (dr["IdCodificaDelibera"].ToString() != "")
                {
                    this.cboTipoDelibera.SelectedValue = dr["IdCodificaDelibera"];
                }
                this.numerodelibera.Text = dr["NumeroDelibera"].ToString();
                this.datadelibera.Text = dr["DataDelibera"].ToString();
                this.contratto.Text = dr["Contratto"].ToString();

                // The totals are summed from the grid rows, so this call depends on the binding
                // above.
                AggiornaRiepilogoMovimento();
                this.pnlColorTipoMov.BackColor = _ColorCorrente;
            }
            catch (Exception ex)
            {
                string strRitorno = "Elenco dettaglio" + "\r\n";
                throw new Exception(strRitorno + ex.Message);
            }
        }

        /// <summary>
        /// Sets headers, visibility, widths, alignment, fonts and colours of the detail grid
        /// according to the movement type. Columns are looked up by name, so each detail query must
        /// return every name used here; a missing name yields a null column and an exception.
        /// </summary>
        private void ImpostaGrid()
        {
            if (_idTipoMovim == "I" || _idTipoMovim == "PI" || _idTipoMovim == "M" || _idTipoMovim == "LM" || _idTipoMovim == "SI" || _idTipoMovim == "SM")
            {
                this.DgvDett.Columns["Competenza"].HeaderText = "Imponibile";
                this.DgvDett.Columns["CompetenzaCapitoli"].HeaderText = "Capitolo Imponibile";
            }
            else
            {
                this.DgvDett.Columns["Competenza"].HeaderText = "Importo";
                this.DgvDett.Columns["CompetenzaCapitoli"].HeaderText = "Capitolo";

                this.DgvDett.Columns["AliquotaPercentualeCassa"].Visible = false;
                this.DgvDett.Columns["PercentualeCassa"].Visible = false;
                this.DgvDett.Columns["PercentualeCapitoli"].Visible = false;
                this.DgvDett.Columns["AliquotaPercentualeIva"].Visible = false;
                this.DgvDett.Columns["Iva"].Visible = false;
                this.DgvDett.Columns["IvaCapitoli"].Visible = false;
                this.DgvDett.Columns["Spese"].Visible = false;
                this.DgvDett.Columns["SpeseCapitoli"].Visible = false;
            }
            // These headers are set for every type, including columns that were just hidden.
            this.DgvDett.Columns["AliquotaPercentualeCassa"].HeaderText = "% Cassa";
            this.DgvDett.Columns["PercentualeCassa"].HeaderText = "Importo Percentuale";
            this.DgvDett.Columns["PercentualeCapitoli"].HeaderText = "Capitolo Percentuale";
            this.DgvDett.Columns["AliquotaPercentualeIva"].HeaderText = "% Iva";
            this.DgvDett.Columns["Iva"].HeaderText = "Importo Iva";
            this.DgvDett.Columns["IvaCapitoli"].HeaderText = "Capitolo Iva";
            this.DgvDett.Columns["Spese"].HeaderText = "Importo Spese";
            this.DgvDett.Columns["SpeseCapitoli"].HeaderText = "Capitolo Spese";

            // Internal ids are hidden, and for headers and orders so are the remainder columns.
            // Reversals hide both their own detail id and the parent's. Hidden remainder columns
            // stay in the rows and are still summed by AggiornaRiepilogoMovimento.
            switch (_idTipoMovim)
            {
                case "A":
                case "I":
                    this.DgvDett.Columns["IdDettAccImp"].Visible = false;
                    this.DgvDett.Columns["RimanenzaCompetenza"].Visible = false;
                    this.DgvDett.Columns["RimanenzaPercentuale"].Visible = false;
                    this.DgvDett.Columns["RimanenzaIva"].Visible = false;
                    this.DgvDett.Columns["RimanenzaSpese"].Visible = false;
                    break;
                case "PA":
                case "PI":
                    this.DgvDett.Columns["IdDettAccImpProvvisorio"].Visible = false;
                    this.DgvDett.Columns["RimanenzaCompetenza"].Visible = false;
                    this.DgvDett.Columns["RimanenzaPercentuale"].Visible = false;
                    this.DgvDett.Columns["RimanenzaIva"].Visible = false;
                    this.DgvDett.Columns["RimanenzaSpese"].Visible = false;
                    break;
                case "R":
                case "M":
                    this.DgvDett.Columns["IdDettRevMand"].Visible = false;
                    this.DgvDett.Columns["RimanenzaCompetenza"].Visible = false;
                    this.DgvDett.Columns["RimanenzaPercentuale"].Visible = false;
                    this.DgvDett.Columns["RimanenzaIva"].Visible = false;
                    this.DgvDett.Columns["RimanenzaSpese"].Visible = false;
                    break;
                case "LR":
                case "LM":
                    break;
                case "SA":
                case "SI":
                    this.DgvDett.Columns["IdDettAccImpStorno"].Visible = false;
                    this.DgvDett.Columns["IdDettAccImp"].Visible = false;
                    break;
                case "SR":
                case "SM":
                    this.DgvDett.Columns["IdDettRevMandStorno"].Visible = false;
                    this.DgvDett.Columns["IdDettRevMand"].Visible = false;
                    break;
            }

            // Delibera and contract columns are hidden because CaricaDettaglio copies their values
            // into fields above the grid.
            this.DgvDett.Columns["IdCodificaDelibera"].Visible = false;
            this.DgvDett.Columns["TipoDelibera"].Visible = false;
            this.DgvDett.Columns["DataDelibera"].Visible = false;
            this.DgvDett.Columns["NumeroDelibera"].Visible = false;
            this.DgvDett.Columns["Contratto"].Visible = false;
            this.DgvDett.Columns["IdPianoContiFinCompetenzaMov"].Visible = false;
            this.DgvDett.Columns["DescCompetenzaCapitoli"].Visible = false;
            this.DgvDett.Columns["IdPianoContiFinPercentualeCassa"].Visible = false;
            this.DgvDett.Columns["DescPercentualeCapitoli"].Visible = false;
            this.DgvDett.Columns["IdPianoContiFinIva"].Visible = false;
            this.DgvDett.Columns["DescIvaCapitoli"].Visible = false;
            this.DgvDett.Columns["IdPianoContiFinSpese"].Visible = false;
            this.DgvDett.Columns["DescSpeseCapitoli"].Visible = false;
            this.DgvDett.Columns["AliquotaPercentualeRitenutaFiscale"].Visible = false;
            this.DgvDett.Columns["AliquotaPercentualeRitenutaPrevidenziale"].Visible = false;

            if (_idTipoMovim == "A" || _idTipoMovim == "PA" || _idTipoMovim == "R" || _idTipoMovim == "LR" || _idTipoMovim == "SA" || _idTipoMovim == "SR")
            {
                // For the A family, Causale gets two thirds of the grid width with integer
                // arithmetic: at the designer width of 766 it becomes 510.
                this.DgvDett.Columns["Causale"].Width = (this.DgvDett.Width) * 2 / 3;
            }
            this.DgvDett.Columns["Competenza"].Width = 75;
            this.DgvDett.Columns["CompetenzaCapitoli"].Width = 75;
            this.DgvDett.Columns["AliquotaPercentualeCassa"].Width = 55;
            this.DgvDett.Columns["PercentualeCassa"].Width = 80;
            this.DgvDett.Columns["PercentualeCapitoli"].Width = 80;
            this.DgvDett.Columns["AliquotaPercentualeIva"].Width = 55;
            this.DgvDett.Columns["Iva"].Width = 75;
            this.DgvDett.Columns["IvaCapitoli"].Width = 75;
            this.DgvDett.Columns["Spese"].Width = 75;
            this.DgvDett.Columns["SpeseCapitoli"].Width = 75;
            this.DgvDett.Columns["Totale"].Width = 75;

            this.DgvDett.Columns["Causale"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            this.DgvDett.Columns["Competenza"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            this.DgvDett.Columns["CompetenzaCapitoli"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            this.DgvDett.Columns["AliquotaPercentualeCassa"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            this.DgvDett.Columns["PercentualeCassa"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            this.DgvDett.Columns["PercentualeCapitoli"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            this.DgvDett.Columns["AliquotaPercentualeIva"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            this.DgvDett.Columns["Iva"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            this.DgvDett.Columns["IvaCapitoli"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            this.DgvDett.Columns["Spese"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            this.DgvDett.Columns["SpeseCapitoli"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            this.DgvDett.Columns["Totale"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            this.DgvDett.Columns["Competenza"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            this.DgvDett.Columns["CompetenzaCapitoli"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            this.DgvDett.Columns["AliquotaPercentualeCassa"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            this.DgvDett.Columns["PercentualeCassa"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            this.DgvDett.Columns["PercentualeCapitoli"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            this.DgvDett.Columns["AliquotaPercentualeIva"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            this.DgvDett.Columns["Iva"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            this.DgvDett.Columns["IvaCapitoli"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            this.DgvDett.Columns["Spese"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            this.DgvDett.Columns["SpeseCapitoli"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            this.DgvDett.Columns["Totale"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;

            this.DgvDett.ColumnHeadersDefaultCellStyle.Font = new Font("Cambria", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.DgvDett.DefaultCellStyle.Font = new Font(DefaultFont, FontStyle.Bold);
            this.DgvDett.ColumnHeadersDefaultCellStyle.BackColor = Color.Gainsboro;
            // The header font and colour set above take effect only when visual styles for headers
            // are turned off.
            this.DgvDett.EnableHeadersVisualStyles = false;

            this.DgvDett.Columns["Causale"].HeaderCell.Style.ForeColor = Color.DarkBlue;
            this.DgvDett.Columns["Causale"].DefaultCellStyle.ForeColor = Color.DarkBlue;
            this.DgvDett.Columns["Competenza"].HeaderCell.Style.ForeColor = Color.Black;
            this.DgvDett.Columns["Competenza"].DefaultCellStyle.ForeColor = Color.Black;
            this.DgvDett.Columns["CompetenzaCapitoli"].HeaderCell.Style.ForeColor = Color.DarkCyan;
            this.DgvDett.Columns["CompetenzaCapitoli"].DefaultCellStyle.ForeColor = Color.DarkCyan;
            this.DgvDett.Columns["AliquotaPercentualeCassa"].HeaderCell.Style.ForeColor = Color.Crimson;
            this.DgvDett.Columns["AliquotaPercentualeCassa"].DefaultCellStyle.ForeColor = Color.Crimson;
            this.DgvDett.Columns["PercentualeCassa"].HeaderCell.Style.ForeColor = Color.Black;
            this.DgvDett.Columns["PercentualeCassa"].DefaultCellStyle.ForeColor = Color.Black;
            this.DgvDett.Columns["PercentualeCapitoli"].HeaderCell.Style.ForeColor = Color.DarkCyan;
            this.DgvDett.Columns["PercentualeCapitoli"].DefaultCellStyle.ForeColor = Color.DarkCyan;
            this.DgvDett.Columns["AliquotaPercentualeIva"].HeaderCell.Style.ForeColor = Color.Crimson;
            this.DgvDett.Columns["AliquotaPercentualeIva"].DefaultCellStyle.ForeColor = Color.Crimson;
            this.DgvDett.Columns["Iva"].HeaderCell.Style.ForeColor = Color.Black;
            this.DgvDett.Columns["Iva"].DefaultCellStyle.ForeColor = Color.Black;
            this.DgvDett.Columns["IvaCapitoli"].HeaderCell.Style.ForeColor = Color.DarkCyan;
            this.DgvDett.Columns["IvaCapitoli"].DefaultCellStyle.ForeColor = Color.DarkCyan;
            this.DgvDett.Columns["Spese"].HeaderCell.Style.ForeColor = Color.Black;
            this.DgvDett.Columns["Spese"].DefaultCellStyle.ForeColor = Color.Black;
            this.DgvDett.Columns["SpeseCapitoli"].HeaderCell.Style.ForeColor = Color.DarkCyan;
            this.DgvDett.Columns["SpeseCapitoli"].DefaultCellStyle.ForeColor = Color.DarkCyan;
            this.DgvDett.Columns["Totale"].HeaderCell.Style.ForeColor = Color.Black;
            this.DgvDett.Columns["Totale"].DefaultCellStyle.ForeColor = Color.Black;

            this.DgvDett.Refresh();
        }
        
        /// <summary>
        /// Sums the grid rows into the totals row. Competenza, PercentualeCassa, Iva and Spese are
        /// always summed. The four remainder columns are summed only for A, I, PA, PI, R and M, so
        /// reversals and LR/LM show remainders of 0,00.
        /// </summary>
        private void AggiornaRiepilogoMovimento()
        {
            Decimal decCompetenza;
            Decimal decPercentuale;
            Decimal decIva;
            Decimal decSpese;

            Decimal decCompRim;
            Decimal decPercentRim;
            Decimal decIvaRim;
            Decimal decSpeseRim;

            decCompetenza = decPercentuale = decIva = decSpese = decCompRim = decPercentRim = decIvaRim = decSpeseRim = 0;
            Boolean flgCasse = false;

            // The fields are first set to '0', so each holds a value even if summing stops
            // partway.
            this.competenzamovimento.Text = "0";
            this.percentualemovimento.Text = "0";
            this.ivamovimento.Text = "0";
            this.spesemovimento.Text = "0";
            this.CompRimanenzaMovim.Text = "0";
            this.PercRimanenzaMovim.Text = "0";
            this.IvaRimanenzaMovim.Text = "0";
            this.SpeseRimanenzaMovim.Text = "0";

            if (_idTipoMovim == "A" || _idTipoMovim == "I" || _idTipoMovim == "PA" || _idTipoMovim == "PI" || _idTipoMovim == "R" || _idTipoMovim == "M")
                flgCasse = true;

            foreach (DataGridViewRow dgvr in DgvDett.Rows)
            {
                decCompetenza = decCompetenza + Convert.ToDecimal(dgvr.Cells["Competenza"].Value);
                decPercentuale = decPercentuale + Convert.ToDecimal(dgvr.Cells["PercentualeCassa"].Value);
                decIva = decIva + Convert.ToDecimal(dgvr.Cells["Iva"].Value);
                decSpese = decSpese + Convert.ToDecimal(dgvr.Cells["Spese"].Value);

                if (flgCasse)
                {
                    decCompRim = decCompRim + Convert.ToDecimal(dgvr.Cells["RimanenzaCompetenza"].Value);
                    decPercentRim = decPercentRim + Convert.ToDecimal(dgvr.Cells["RimanenzaPercentuale"].Value);
                    decIvaRim = decIvaRim + Convert.ToDecimal(dgvr.Cells["RimanenzaIva"].Value);
                    decSpeseRim = decSpeseRim + Convert.ToDecimal(dgvr.Cells["RimanenzaSpese"].Value);
                }
            }

            this.competenzamovimento.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(decCompetenza.ToString()));
            this.percentualemovimento.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(decPercentuale.ToString()));
            this.ivamovimento.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(decIva.ToString()));
            this.spesemovimento.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(decSpese.ToString()));
            // The total is the sum of the four parts, rounded after adding: 1000 + 40 + 228.80 +
            // 10 is shown as 1.278,80.
            this.totalemovimento.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro((decCompetenza + decPercentuale + decIva + decSpese).ToString()));

            this.CompRimanenzaMovim.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(decCompRim.ToString()));
            this.PercRimanenzaMovim.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(decPercentRim.ToString()));
            this.IvaRimanenzaMovim.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(decIvaRim.ToString()));
            this.SpeseRimanenzaMovim.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(decSpeseRim.ToString()));
            // The remainder total is built in the same way from the four remainder sums.
            this.TotRimanenzaMovim.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro((decCompRim + decPercentRim + decIvaRim + decSpeseRim).ToString()));
            this.DgvDett.Refresh();
        }

        private void btnStampa_Click(object sender, EventArgs e)
        {
            FrmDatiStampaMovimenti frmStampaMovimenti = new FrmDatiStampaMovimenti();
            // Opens the print form for the movement last selected, passing the same type code and
            // header id that loaded the detail.
            frmStampaMovimenti.ShowForm("modifica", _idTipoMovim, Convert.ToInt32(_idTestaMovim), true, false, false);
        }

        /// <summary>
        /// apre l'help della form
        /// </summary>
        public override void HelpTopic()
        {
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, (1005).ToString());
        }

        /// <summary>
        /// Disables every item of the MDI parent's main toolbar, then enables only close, print and
        /// help, leaving save and delete off. MdiParent must be an mdiForm whose toolbar has items
        /// with these names; otherwise the cast or the name lookup fails.
        /// </summary>
        public override void setToolBarButtons()
        {
            foreach (ToolStripItem x in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
            {
                x.Enabled = false;
            }
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
        }
    }
}
