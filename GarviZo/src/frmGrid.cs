/*
 * Lists the records behind the tree node last chosen in the main window, in a read-only grid, and
 * sends the user's grid actions on to detail forms. On load the node name is stored and
 * AggiornaGrid switches on its lower-case form to one loader. The loader fetches a DataTable
 * through DataInterface or an entity class, binds it, and in its finally block formats numeric
 * columns, hides key columns and puts the row count in the title. Search builds a RowFilter over
 * the bound table, and the Excel export applies that same filter again. NuovoRecord,
 * apriInModifica and the context-menu handler functionStrip create the matching detail form, set
 * its Modalita and open it through the MDI parent, passing the selected row when editing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Globalization;
using System.Linq;

namespace GarviZo
{
    public partial class frmGrid : childForm
    {
        /// <summary>
        /// Runs the form's direct queries. returnData takes a select list, a from clause, a where
        /// text and an order-by text as separate strings and returns a DataTable. The loaders, the
        /// two alignment checks and the storno pre-checks in functionStrip all use this one
        /// instance.
        /// </summary>
        private DataEntityThier.DataInterface _dataInterface = new DataEntityThier.DataInterface();
        /// <summary>
        /// Built in the constructor around the MDI main form. Every path that opens a detail form
        /// asks its formExistInParent before showing the form, and FormLoadComplete passes the grid
        /// to its setGrid.
        /// </summary>
        private Utilities _utilities;
        /// <summary>
        /// The table currently bound to the grid, or null when the last load failed or found
        /// nothing. The finally blocks of the loaders and Search test this for null, so any path
        /// that clears the grid must also reset it to null or they would work on a stale table.
        /// </summary>
        private DataTable _filterDataSet = null;
        /// <summary>
        /// The RowFilter expression built by the last search, for example "Descrizione like '%abc%'
        /// and Numero = 5". AggiornaGrid sets it back to null, and EsportaInExcel applies it again
        /// so the export holds the rows the user sees.
        /// </summary>
        private string _textFilters = null;
        /// <summary>
        /// The lower-case node name of the list on screen, set by AggiornaGrid. Loaders pass it to
        /// generaQueryGrid, GestioneTabelle branches on it, and functionStrip and Search read it to
        /// pick behaviour.
        /// </summary>
        private string _nomeTabella;

        /// <summary>
        /// InitializeComponent has to run first because it creates dataGridView1; the lines that
        /// follow replace the designer's fixed size and anchors with docking and match the grid's
        /// empty area to the form colour.
        /// </summary>
        public frmGrid()
        {
            InitializeComponent();

            // The form colour is built from three colour components held in Program, so every grid
            // form opened in the session shares the same background.
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);

            // The Utilities helper is tied to the MDI main form held in Program, which is the
            // parent it checks when asked whether a form already exists.
            _utilities = new Utilities(Program.Global_MdiForm);

            // Fill docking makes the grid follow the form's client area, overriding the 607x319
            // size and four-side anchoring set in the designer.
            dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            // Rows do not always fill the grid, so the area below the last row takes the form
            // colour instead of the default grey.
            dataGridView1.BackgroundColor = this.BackColor;
        }

        /// <summary>
        /// NuovoRecord and apriInModifica switch on Program.lastOpenedNodeInGrid, not on
        /// _nomeTabella, so the copy made here decides which detail form those actions open.
        /// Another grid form that loads later overwrites the same global value.
        /// </summary>
        private void frmGrid_Load(object sender, EventArgs e)
        {
            Program.lastOpenedNodeInGrid = Program.lastSelectedNode;
            // The node name is upper-cased and the text "ROOT" is removed, so a node "banche"
            // gives the title "BANCHE". Loaders that find data later add the row count, as in
            // "BANCHE (occorrenze 12)".
            this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty);

            // The grid is filled from the Load event, once the form exists, rather than from the
            // constructor.
            showGrid();
        }

        private void showGrid()
        {
            // per aggiornare
            this.AggiornaGrid(Program.lastSelectedNode.ToLower());

            // Runs after the data is bound and enables column reordering by the user for the list
            // just loaded.
            this.initDataGridView();
        }

        private void initDataGridView()
        {
            // The grid width is set to the form width; with Fill docking active the layout engine
            // sizes the grid from the client area anyway.
            dataGridView1.Width = this.Width;
            dataGridView1.AllowUserToOrderColumns = true;
        }

        /// <summary>
        /// Public so callers can reload the grid; functionStrip calls it again after the catastali
        /// update. It resets sizing, records the table name, drops the search filter and hands off
        /// to one loader. A name missing from the switch does nothing further, leaving the previous
        /// DataSource bound.
        /// </summary>
        public void AggiornaGrid(string nomeTabella)
        {
            // Clears column auto-sizing so a mode left by an earlier load, such as AllCells from
            // GestioneTabelle or DisplayedCells from the numeric loaders, does not carry over to a
            // list whose loader sets none.
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;

            // Stored before dispatching because the loaders read the name from the field, not from
            // a parameter.
            _nomeTabella = nomeTabella;
            // The newly bound table starts with an unfiltered view, so the old filter text is
            // dropped; otherwise EsportaInExcel would apply a filter that is no longer on screen.
            _textFilters = null;

            // Cases that call activatedToolStrip first get a context menu built for that name
            // before their data loads. The other cases keep whatever items contextMenuStrip1
            // already holds, which is none on a new form because the designer adds no items to it.
            switch (nomeTabella)
            {
                case "varianti al bilancio":
                    this.activatedToolStrip(nomeTabella);
                    GestioneVariantialBilancio();
                    break;
                case "gestione anagrafica":
                    activatedToolStrip(nomeTabella);
                    GestioneAnagrafica();
                    break;
                case "gestione anagrafica iscritti collegio":
                    activatedToolStrip(nomeTabella);
                    GestioneAnagraficaTiIscritti();
                    break;
                case "gestione fornitori/corrispondenti":
                    // No context menu is built here; the fornitori list is reached for editing
                    // through apriInModifica only.
                    GestioneFornitoriCorrispondenti();
                    break;
                case "accertamenti/impegni provvisori":
                    activatedToolStrip(nomeTabella);
                    GestioneAccertamentiImpegniProvvisori();
                    break;
                case "accertamenti/impegni ordinari":
                    activatedToolStrip(nomeTabella);
                    GestioneAccertamentiImpegniOrdinari();
                    break;
                case "quadratura accertamenti/impegni ordinari":
                    activatedToolStrip(nomeTabella);
                    GestioneAccertamentiImpegniOrdinariPerQuadratura();
                    break;
                case "controllo allineamento movimenti residui":
                    // The two alignment checks use neither a context menu nor generaQueryGrid;
                    // both compute differences in code and show only the rows where a difference
                    // remains.
                    GestioneControlloAllineamentoMovimentiResidui();
                    break;
                case "controllo allineamento residui voci bilancio":
                    GestioneControlloAllineamentoResiduiVociBilancio();
                    break;
                case "storno accertamenti/impegni ordinari":
                    activatedToolStrip(nomeTabella);
                    GestioneStornoAccertamentiImpegniOrdinari();
                    break;
                case "reversali/mandati ordinari":
                    activatedToolStrip(nomeTabella);
                    GestioneReversaliMandatiOrdinari();
                    break;
                case "storno reversali/mandati ordinari":
                    activatedToolStrip(nomeTabella);
                    GestioneStornoReversaliMandatiOrdinari();
                    break;
                case "partite di giro a compensazione":
                    activatedToolStrip(nomeTabella);
                    GestionePartiteGiroCompensazione();
                    break;
                case "categorie fornitori/corrispondenti":
                    // These table names share one loader, which receives the table name through
                    // _nomeTabella and asks the Tabelle entity for the matching query.
                    GestioneTabelle();
                    break;
                case "gestione albo fornitori":
                    GestioneAlboFornitori();
                    break;
                case "modalità pagamento/riscossione":
                    GestioneTabelle();
                    break;
                case "codici ritenute fiscali":
                    GestioneTabelle();
                    break;
                case "causali 770/cu":
                    GestioneTabelle();
                    break;
                case "codifica delibere":
                    GestioneTabelle();
                    break;
                case "banche":
                    GestioneTabelle();
                    break;
                case "codici disponibilità liquide":
                    GestioneTabelle();
                    break;
                case "firme movimenti":
                    GestioneTabelle();
                    break;
                case "aliquote iva":
                    GestioneTabelle();
                    break;
                case "aliquote percentuale":
                    GestioneTabelle();
                    break;
                case "aliquote ritenuta fiscale":
                    GestioneTabelle();
                    break;
                case "accertamenti per contab. ricevute":
                    GestioneTabelle();
                    break;
                case "modelli word":
                    GestioneTabelle();
                    break;
                case "codici catastali":
                    // The only GestioneTabelle case that builds a context menu. functionStrip
                    // deals with a menu item whose text is "Aggiorna codici catastali" before it
                    // checks for a selected row.
                    activatedToolStrip(nomeTabella);
                    GestioneTabelle();
                    break;
                case "dati ente":
                    // The administrative lists below use their own loaders, and NuovoRecord and
                    // apriInModifica open their detail forms only for the administrator role.
                    GestioneDatiEnte();
                    break;
                case "gestione esercizi":
                    GestioneEsercizi();
                    break;
                case "utenti":
                    GestioneUtenti();
                    break;
                case "bilancio consuntivo":
                    GestioneConsuntivo();
                    break;
                case "bilancio di previsione":
                    GestionePrevisione();
                    break;
                case "conto economico/stato patrimoniale":
                    GestioneContoEconomicoStatoPatrimoniale();
                    break;
            }
        }

        /// <summary>
        /// Shows the first loader pattern used through this form: the entity's generaQueryGrid
        /// builds the query parts, returnData runs them, and the result is bound. On an exception
        /// the error is shown and both the grid and _filterDataSet are cleared. The finally block
        /// runs on both paths but styles the grid only when a table was loaded.
        /// </summary>
        private void GestioneVariantialBilancio() 
        {
            try 
            {
                DataEntityThier.VariantialBilancio variantiBilancio = new DataEntityThier.VariantialBilancio();
                // Each of the four arguments comes from its own generaQueryGrid call with the same
                // name, giving the select list, source, where text and order-by as separate
                // strings.
                _filterDataSet = _dataInterface.returnData(variantiBilancio.generaQueryGrid(_nomeTabella).itemName, variantiBilancio.generaQueryGrid(_nomeTabella).tableName, variantiBilancio.generaQueryGrid(_nomeTabella).whereCond, variantiBilancio.generaQueryGrid(_nomeTabella).orderBy);

                // Binding fires DataBindingComplete, so row colouring for known entity table names
                // happens here, before the finally block styles the columns.
                dataGridView1.DataSource = _filterDataSet;
            }
            catch (Exception exc)
            {
                string msg = "Errore nel caricamento dati Varianti al Bilancio" + "\r\n";
                MessageBox.Show(msg + exc.Message, "Varianti al Bilancio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The grid is cleared together with the field so that the screen and the null test
                // in finally agree that nothing is loaded.
                dataGridView1.DataSource = null;
                _filterDataSet = null;
            }
            finally
            {
                // After a failure the catch has already set the field to null, so this block does
                // nothing. An exception raised inside this block is not handled by the catch above
                // and reaches the caller.
                if (_filterDataSet != null)
                {
                    // Refresh repaints the grid before the column styles below are applied.
                    dataGridView1.Refresh();

                    foreach (DataGridViewColumn col in dataGridView1.Columns)
                    {
                        // Only double and decimal columns get two-decimal formatting; integer,
                        // date and text columns keep their default display.
                        if (col.ValueType == typeof(double) || col.ValueType == typeof(decimal))
                        {
                            // formattazione colonna numerica
                            col.DefaultCellStyle.Format = "N2";
                            // Italian culture uses "." for thousands and "," for decimals, so
                            // 1234.5 shows as "1.234,50".
                            col.DefaultCellStyle.FormatProvider = CultureInfo.GetCultureInfo("it-IT");
                        }
                    }
                    // Auto-sizing is turned on after the numeric formats are set, so widths fit
                    // the formatted text on screen rather than the raw values.
                    dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;

                    // caricamento numero occorrenze trovate
                    this.Text = this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty) + " (occorrenze " + _filterDataSet.Rows.Count.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Loads the summary rows for the access year with a fixed column list from
        /// DatiRiepilogoFin, keeping months other than 0; month 0 rows belong to the previsione
        /// list below.
        /// </summary>
        private void GestioneConsuntivo()
        {
            try
            {
                // The year is appended as plain text; with annoAccesso N the filter reads
                // "DatiRiepilogoFin.Esercizio = N and DatiRiepilogoFin.Mese <> 0". Rows are
                // ordered by year, mastro and month.
                _filterDataSet = _dataInterface.returnData("[IdDatiRiepilogoFin],[Esercizio],[Mastro],[Mese],[PrevisioniIniziali],[VariazioniPrevisioniPiù],[VariazioniPrevisioniMeno],[MovimentiStanziatiProvv],[MovimentiStanziatiDef],[Liquidazioni],[Ordinativi] ,[InizialeResidui],[StanziatoResiduiDef],[MaggioriResidui],[MinoriResidui],[LiquidatoResidui],[OrdinatoResidui],[PrevisioniInizialiCassa],[VariazioniPrevisioniCassaPiù],[VariazioniPrevisioniCassaMeno],[OrdinatoCassa]", "DatiRiepilogoFin", "DatiRiepilogoFin.Esercizio = " + Program.annoAccesso + " and DatiRiepilogoFin.Mese <> 0", "DatiRiepilogoFin.Esercizio, DatiRiepilogoFin.Mastro, DatiRiepilogoFin.Mese");

                dataGridView1.DataSource = _filterDataSet;
            }
            catch (Exception exc)
            {
                string msg = "Errore nel caricamento dati Bilancio Consuntivo" + "\r\n";
                MessageBox.Show(msg + exc.Message, "Bilancio Consuntivo", MessageBoxButtons.OK, MessageBoxIcon.Error);
                dataGridView1.DataSource = null;
                _filterDataSet = null;
            }
            finally
            {
                if (_filterDataSet != null)
                {
                    dataGridView1.Refresh();

                    foreach (DataGridViewColumn col in dataGridView1.Columns)
                    {
                        if (col.ValueType == typeof(double) || col.ValueType == typeof(decimal))
                        {
                            // formattazione colonna numerica
                            col.DefaultCellStyle.Format = "N2";
                            col.DefaultCellStyle.FormatProvider = CultureInfo.GetCultureInfo("it-IT");
                        }
                    }
                    // Column 0 is IdDatiRiepilogoFin because it comes first in the select list;
                    // putting another column first would hide that one instead.
                    dataGridView1.Columns[0].Visible = false;
                    dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;

                    // caricamento numero occorrenze trovate
                    this.Text = this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty) + " (occorrenze " + _filterDataSet.Rows.Count.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Loads the month 0 rows of DatiRiepilogoFin from the access year onward, so later years
        /// appear too. The order-by is empty, leaving row order to the data source.
        /// </summary>
        private void GestionePrevisione()
        {
            try
            {
                // Two sums are computed in the query: SommaRisultante = PrevisioniIniziali +
                // VariazioniPrevisioniPiù - VariazioniPrevisioniMeno, so 1000 + 200 - 50 gives
                // 1150, and SommaRisultanteCassa does the same for the cash columns. Two columns
                // are also renamed to the ...EsercizioPrec aliases.
                _filterDataSet = _dataInterface.returnData("[IdDatiRiepilogoFin],[Esercizio],[Mastro],[Mese],[PrevisioniIniziali] as PrevisioniEsercizioPrec,[VariazioniPrevisioniPiù],[VariazioniPrevisioniMeno],([PrevisioniIniziali] + [VariazioniPrevisioniPiù] - [VariazioniPrevisioniMeno]) as SommaRisultante,[PrevisioniInizialiCassa] as PrevCassaEsercizioPrec,[VariazioniPrevisioniCassaPiù],[VariazioniPrevisioniCassaMeno],([PrevisioniInizialiCassa] +[VariazioniPrevisioniCassaPiù] -[VariazioniPrevisioniCassaMeno]) as SommaRisultanteCassa", "DatiRiepilogoFin", "DatiRiepilogoFin.Esercizio >= " + Program.annoAccesso + " and DatiRiepilogoFin.Mese = 0", "");

                dataGridView1.DataSource = _filterDataSet;
            }
            catch (Exception exc)
            {
                string msg = "Errore nel caricamento dati Preventivo" + "\r\n";
                MessageBox.Show(msg + exc.Message, "Bilancio di Previsione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                dataGridView1.DataSource = null;
                _filterDataSet = null;
            }
            finally
            {
                if (_filterDataSet != null)
                {
                    dataGridView1.Refresh();

                    foreach (DataGridViewColumn col in dataGridView1.Columns)
                    {
                        if (col.ValueType == typeof(double) || col.ValueType == typeof(decimal))
                        {
                            // formattazione colonna numerica
                            col.DefaultCellStyle.Format = "N2";
                            col.DefaultCellStyle.FormatProvider = CultureInfo.GetCultureInfo("it-IT");
                        }
                    }
                    dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
                    // Hides IdDatiRiepilogoFin, which is first in the select list.
                    dataGridView1.Columns[0].Visible = false;

                    // caricamento numero occorrenze trovate
                    this.Text = this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty) + " (occorrenze " + _filterDataSet.Rows.Count.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Loads the economic and balance-sheet chart of accounts for the access year and the
        /// logged-in ente, joined with its accounting data. SQL CASE expressions turn the codes
        /// into readable labels.
        /// </summary>
        private void GestioneContoEconomicoStatoPatrimoniale()
        {
            try
            {
                // CodificaConto 'E' becomes ECONOMICO and any other value PATRIMONIALE. TipoConto
                // codes C, R, ER, A, P, AR and PR get labels, and a code not listed yields NULL.
                // The doubled quote in 'ATTIVITA''' puts a single apostrophe inside the SQL
                // string, giving ATTIVITA'.
                _filterDataSet = _dataInterface.returnData("PianoContiPatrEcon.IdPatrEcon,PianoContiPatrEcon.Esercizio,"
                                + "CASE when [CodificaConto] = 'E' THEN 'ECONOMICO' ELSE 'PATRIMONIALE' END AS Tipologia,"
                                +"CASE when [TipoConto] = 'C' THEN 'COSTI' "
                                + "when [TipoConto] = 'R' THEN 'RICAVI' "

                                + "when [TipoConto] = 'ER' THEN 'ECONOMICO RICLASSIFICATO' "

                                + "when [TipoConto] = 'A' THEN 'ATTIVITA''' "
                                + " when [TipoConto] = 'P' THEN 'PASSIVITA''' "

                                + "when [TipoConto] = 'AR' THEN 'ATTIVO RICLASSIFICATO' "
                                + "when [TipoConto] = 'PR' THEN 'PASSIVO RICLASSIFICATO' "

                                + "END AS TipoConto,"

                                + "[Gruppo],[Conto],[SottoConto],Descrizione,ImpoEsercizioPrec as EsercizioPrecedente, ImpoEsercizioAtt as EsercizioAttuale,FlagStampa as SeAttivoinStampa",

                                "PianoContiPatrEcon inner join DatiContabiliPatrimEcon on PianoContiPatrEcon.IdPatrEcon = DatiContabiliPatrimEcon.IdPatrEcon",

                                "PianoContiPatrEcon.Esercizio = " + Program.annoAccesso + " and IdEnte = " + Program.idEnteAccessoLogIn,

                                "PianoContiPatrEcon.Esercizio, PianoContiPatrEcon.CodificaConto,PianoContiPatrEcon.TipoConto, PianoContiPatrEcon.Gruppo, PianoContiPatrEcon.Conto, PianoContiPatrEcon.SottoConto");

                // Rows follow the order-by: year, codifica, tipo, then gruppo, conto and
                // sottoconto, so each account's sub-accounts sit together.
                dataGridView1.DataSource = _filterDataSet;
            }
            catch (Exception exc)
            {
                string msg = "Errore nel caricamento dati Conto Economico" + "\r\n";
                MessageBox.Show(msg + exc.Message, "Conto Economico", MessageBoxButtons.OK, MessageBoxIcon.Error);
                dataGridView1.DataSource = null;
                _filterDataSet = null;
            }
            finally
            {
                if (_filterDataSet != null)
                {
                    dataGridView1.Refresh();

                    foreach (DataGridViewColumn col in dataGridView1.Columns)
                    {
                        if (col.ValueType == typeof(double) || col.ValueType == typeof(decimal))
                        {
                            // formattazione colonna numerica
                            col.DefaultCellStyle.Format = "N2";
                            col.DefaultCellStyle.FormatProvider = CultureInfo.GetCultureInfo("it-IT");
                        }

                    }
                    // Column 0 is IdPatrEcon, the first item in the select list.
                    dataGridView1.Columns[0].Visible = false;
                    dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;

                    // caricamento numero occorrenze trovate
                    this.Text = this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty) + " (occorrenze " + _filterDataSet.Rows.Count.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Loads the personal records through the AnagraficaPersona entity. Unlike the numeric
        /// lists, there is no number formatting and no overall auto-size; only the named columns
        /// below are sized.
        /// </summary>
        private void GestioneAnagrafica()
        {
            try
            {
                DataEntityThier.AnagraficaPersona anagrafica = new DataEntityThier.AnagraficaPersona();
                _filterDataSet = _dataInterface.returnData(anagrafica.generaQueryGrid(_nomeTabella).itemName, anagrafica.generaQueryGrid(_nomeTabella).tableName, anagrafica.generaQueryGrid(_nomeTabella).whereCond, anagrafica.generaQueryGrid(_nomeTabella).orderBy);

                dataGridView1.DataSource = _filterDataSet;
            }
            catch (Exception exc)
            {
                string msg = "Errore nel caricamento dati Anagrafica" + "\r\n";
                MessageBox.Show(msg + exc.Message, "Anagrafica", MessageBoxButtons.OK, MessageBoxIcon.Error);
                dataGridView1.DataSource = null;
                _filterDataSet = null;
            }
            finally
            {
                if (_filterDataSet != null)
                {
                    dataGridView1.Refresh();

                    // Hides the first column of the result, expected to be the record key that
                    // apriInModifica hands on to the detail form through the row.
                    dataGridView1.Columns[0].Visible = false;

                    // The query must return columns named Cognome, Denominazione and
                    // SePersonaFisica. If one is missing, the indexer throws inside finally,
                    // outside the catch above.
                    dataGridView1.Columns["Cognome"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    dataGridView1.Columns["Denominazione"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    // SePersonaFisica is centred, which suits a short flag value.
                    dataGridView1.Columns["SePersonaFisica"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;

                    // caricamento numero occorrenze trovate
                    this.Text = this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty) + " (occorrenze " + _filterDataSet.Rows.Count.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Uses the same layout as GestioneAnagrafica but the AnagraficaPersonaTiIscritti entity,
        /// so its query must also return Cognome, Denominazione and SePersonaFisica.
        /// </summary>
        private void GestioneAnagraficaTiIscritti()
        {
            try
            {
                DataEntityThier.AnagraficaPersonaTiIscritti anagrafica = new DataEntityThier.AnagraficaPersonaTiIscritti();
                _filterDataSet = _dataInterface.returnData(anagrafica.generaQueryGrid(_nomeTabella).itemName, anagrafica.generaQueryGrid(_nomeTabella).tableName, anagrafica.generaQueryGrid(_nomeTabella).whereCond, anagrafica.generaQueryGrid(_nomeTabella).orderBy);

                dataGridView1.DataSource = _filterDataSet;
            }
            catch (Exception exc)
            {
                string msg = "Errore nel caricamento dati Anagrafica Iscritti Collegio" + "\r\n";
                MessageBox.Show(msg + exc.Message, "Anagrafica Iscritti Collegio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                dataGridView1.DataSource = null;
                _filterDataSet = null;
            }
            finally
            {
                if (_filterDataSet != null)
                {
                    dataGridView1.Refresh();

                    dataGridView1.Columns[0].Visible = false;

                    dataGridView1.Columns["Cognome"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    dataGridView1.Columns["Denominazione"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    dataGridView1.Columns["SePersonaFisica"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;

                    // caricamento numero occorrenze trovate
                    this.Text = this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty) + " (occorrenze " + _filterDataSet.Rows.Count.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Loads fornitori/corrispondenti through the entity's generaQueryGrid. The result must
        /// contain every column named in the finally block; IscrittoCollegio is needed only when
        /// the linked-members option is on.
        /// </summary>
        private void GestioneFornitoriCorrispondenti()
        {
            try
            {
                DataEntityThier.FornitoriCorrispondenti fornitori = new DataEntityThier.FornitoriCorrispondenti();
                _filterDataSet = _dataInterface.returnData(fornitori.generaQueryGrid(_nomeTabella).itemName, fornitori.generaQueryGrid(_nomeTabella).tableName, fornitori.generaQueryGrid(_nomeTabella).whereCond, fornitori.generaQueryGrid(_nomeTabella).orderBy);

                dataGridView1.DataSource = _filterDataSet;
            }
            catch (Exception exc)
            {
                string msg = "Errore nel caricamento dati Fornitori/Corrispondenti" + "\r\n";
                MessageBox.Show(msg + exc.Message, "Fornitori/Corrispondenti", MessageBoxButtons.OK, MessageBoxIcon.Error);
                dataGridView1.DataSource = null;
                _filterDataSet = null;
            }
            finally
            {
                if (_filterDataSet != null)
                {
                    dataGridView1.Refresh();

                    // Hides the first column of the result, the record key.
                    dataGridView1.Columns[0].Visible = false;

                    // The named columns fit their shown content while the rest keep default
                    // widths, because the overall auto-size mode stays None as set in
                    // AggiornaGrid.
                    dataGridView1.Columns["Codice"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    dataGridView1.Columns["Categoria"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    dataGridView1.Columns["Denominazione"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    dataGridView1.Columns["SeSoggRitenutaFisc"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    dataGridView1.Columns["SeSoggetto770CU"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    dataGridView1.Columns["SeSoggettoIVA"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    dataGridView1.Columns["SeSoggContributoPrev"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;

                    // Codes and the Se... flag columns are centred.
                    dataGridView1.Columns["CodiceRicerca"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
                    dataGridView1.Columns["Codice"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
                    dataGridView1.Columns["SeSoggRitenutaFisc"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
                    dataGridView1.Columns["SeSoggetto770CU"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
                    dataGridView1.Columns["SeSoggettoIVA"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
                    dataGridView1.Columns["SeSoggContributoPrev"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;

                    // IscrittoCollegio is styled only when Program.collegamTiIscritti is true.
                    // With it false, the code never refers to that column, so the result need not
                    // contain it.
                    if (Program.collegamTiIscritti)
                    {
                        dataGridView1.Columns["IscrittoCollegio"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                        dataGridView1.Columns["IscrittoCollegio"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
                    }

                    // caricamento numero occorrenze trovate
                    this.Text = this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty) + " (occorrenze " + _filterDataSet.Rows.Count.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Gets the list from the entity's ElencoAccertamentiImpegni rather than from a
        /// generaQueryGrid query. The entity first receives the access year and the logged-in ente,
        /// then is called with the source name "AccertamentiImpegniProvvisori", three empty strings
        /// and true.
        /// </summary>
        private void GestioneAccertamentiImpegniProvvisori()
        {
            try
            {
                DataEntityThier.MovimentiAccertamentiImpegni accertamentiImpegni = new DataEntityThier.MovimentiAccertamentiImpegni();
                accertamentiImpegni.Esercizio = Program.annoAccesso;
                accertamentiImpegni.IdEnte = Program.idEnteAccessoLogIn;
                _filterDataSet = accertamentiImpegni.ElencoAccertamentiImpegni("AccertamentiImpegniProvvisori", "", "", "", true);

                dataGridView1.DataSource = _filterDataSet;
            }
            catch (Exception exc)
            {
                string msg = "Errore nel caricamento dati Accertamenti/Impegni Provvisori" + "\r\n";
                MessageBox.Show(msg + exc.Message, "AccertamentiImpegniProvvisori", MessageBoxButtons.OK, MessageBoxIcon.Error);
                dataGridView1.DataSource = null;
                _filterDataSet = null;
            }
            finally
            {
                if (_filterDataSet != null)
                {
                    // Refresh repaints before the numeric formats and hidden columns below are
                    // applied.
                    dataGridView1.Refresh();

                    foreach (DataGridViewColumn col in dataGridView1.Columns)
                    {
                        if (col.ValueType == typeof(double) || col.ValueType == typeof(decimal))
                        {
                            // formattazione colonna numerica
                            col.DefaultCellStyle.Format = "N2";
                            col.DefaultCellStyle.FormatProvider = CultureInfo.GetCultureInfo("it-IT");
                        }

                    }
                    // Hidden columns keep their cells. functionStrip still reads IdMovimento and
                    // TipoMovimento from the current row, so these columns must stay in the result
                    // even though the user does not see them.
                    dataGridView1.Columns["IdMovimento"].Visible = false;
                    dataGridView1.Columns["IdMovimentoDettaglio"].Visible = false;
                    dataGridView1.Columns["SeChiuso"].Visible = false;
                    dataGridView1.Columns["SeAttivoContabIscritti"].Visible = false;
                    dataGridView1.Columns["SeQuadrato"].Visible = false;
                    dataGridView1.Columns["TipoMovimento"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    dataGridView1.Columns["TipoMovimento"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
                    // Only the header changes; code keeps addressing the column as
                    // "TipoMovimento".
                    dataGridView1.Columns["TipoMovimento"].HeaderText = "Tipo";
                    // CodiceRicerca is shown under the header "Codice FC".
                    dataGridView1.Columns["CodiceRicerca"].HeaderText = "Codice FC";

                    // caricamento numero occorrenze trovate
                    this.Text = this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty) + " (occorrenze " + _filterDataSet.Rows.Count.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Same as the provvisori list except for the source name "AccertamentiImpegni", false as
        /// the last argument, and one more hidden column, TotaleStornato.
        /// </summary>
        private void GestioneAccertamentiImpegniOrdinari()
        {
            try
            {
                DataEntityThier.MovimentiAccertamentiImpegni accertamentiImpegni = new DataEntityThier.MovimentiAccertamentiImpegni();
                accertamentiImpegni.Esercizio = Program.annoAccesso;
                accertamentiImpegni.IdEnte = Program.idEnteAccessoLogIn;
                _filterDataSet = accertamentiImpegni.ElencoAccertamentiImpegni("AccertamentiImpegni", "", "", "", false);

                dataGridView1.DataSource = _filterDataSet;
            }
            catch (Exception exc)
            {
                string msg = "Errore nel caricamento dati Accertamenti/ImpegniOrdinari" + "\r\n";
                MessageBox.Show(msg + exc.Message, "AccertamentiImpegniOrdinari", MessageBoxButtons.OK, MessageBoxIcon.Error);
                dataGridView1.DataSource = null;
                _filterDataSet = null;
            }
            finally
            {
                if (_filterDataSet != null)
                {
                    dataGridView1.Refresh();

                    foreach (DataGridViewColumn col in dataGridView1.Columns)
                    {
                        if (col.ValueType == typeof(double) || col.ValueType == typeof(decimal))
                        {
                            // formattazione colonna numerica
                            col.DefaultCellStyle.Format = "N2";
                            col.DefaultCellStyle.FormatProvider = CultureInfo.GetCultureInfo("it-IT");
                        }

                    }
                    dataGridView1.Columns["IdMovimento"].Visible = false;
                    dataGridView1.Columns["IdMovimentoDettaglio"].Visible = false;
                    dataGridView1.Columns["SeChiuso"].Visible = false;
                    dataGridView1.Columns["SeAttivoContabIscritti"].Visible = false;
                    dataGridView1.Columns["SeQuadrato"].Visible = false;
                    // TotaleStornato is hidden but still read by DataBindingComplete, which
                    // colours rows when the bound table is named EntityAccertamentoImpegno.
                    dataGridView1.Columns["TotaleStornato"].Visible = false;
                    dataGridView1.Columns["TipoMovimento"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    dataGridView1.Columns["TipoMovimento"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
                    dataGridView1.Columns["TipoMovimento"].HeaderText = "Tipo";
                    dataGridView1.Columns["CodiceRicerca"].HeaderText = "Codice FC";

                    // caricamento numero occorrenze trovate
                    this.Text = this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty) + " (occorrenze " + _filterDataSet.Rows.Count.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Runs the same query as GestioneAccertamentiImpegniOrdinari but leaves TotaleStornato
        /// visible. Its context menu comes from the "quadratura ..." name, so functionStrip offers
        /// the quadratura storno for these rows.
        /// </summary>
        private void GestioneAccertamentiImpegniOrdinariPerQuadratura()
        {
            try
            {
                DataEntityThier.MovimentiAccertamentiImpegni accertamentiImpegni = new DataEntityThier.MovimentiAccertamentiImpegni();
                accertamentiImpegni.Esercizio = Program.annoAccesso;
                accertamentiImpegni.IdEnte = Program.idEnteAccessoLogIn;
                _filterDataSet = accertamentiImpegni.ElencoAccertamentiImpegni("AccertamentiImpegni", "", "", "", false);

                dataGridView1.DataSource = _filterDataSet;
            }
            catch (Exception exc)
            {
                string msg = "Errore nel caricamento dati Accertamenti/ImpegniOrdinari" + "\r\n";
                MessageBox.Show(msg + exc.Message, "AccertamentiImpegniOrdinari", MessageBoxButtons.OK, MessageBoxIcon.Error);
                dataGridView1.DataSource = null;
                _filterDataSet = null;
            }
            finally
            {
                if (_filterDataSet != null)
                {
                    dataGridView1.Refresh();

                    foreach (DataGridViewColumn col in dataGridView1.Columns)
                    {
                        if (col.ValueType == typeof(double) || col.ValueType == typeof(decimal))
                        {
                            // formattazione colonna numerica
                            col.DefaultCellStyle.Format = "N2";
                            col.DefaultCellStyle.FormatProvider = CultureInfo.GetCultureInfo("it-IT");
                        }

                    }
                    dataGridView1.Columns["IdMovimento"].Visible = false;
                    dataGridView1.Columns["IdMovimentoDettaglio"].Visible = false;
                    dataGridView1.Columns["SeChiuso"].Visible = false;
                    dataGridView1.Columns["SeAttivoContabIscritti"].Visible = false;
                    dataGridView1.Columns["SeQuadrato"].Visible = false;
                    dataGridView1.Columns["TipoMovimento"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    dataGridView1.Columns["TipoMovimento"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
                    dataGridView1.Columns["TipoMovimento"].HeaderText = "Tipo";
                    dataGridView1.Columns["CodiceRicerca"].HeaderText = "Codice FC";

                    // caricamento numero occorrenze trovate
                    this.Text = this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty) + " (occorrenze " + _filterDataSet.Rows.Count.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Checks that movements from earlier years carried into the access year still match what
        /// was left over at the end of the previous year. It loads the carried movements, looks up
        /// the same movement in the previous year's plan, subtracts the leftover totals, and shows
        /// only the rows where some difference is not zero.
        /// </summary>
        private void GestioneControlloAllineamentoMovimentiResidui()
        {
            try
            {
                // The wait cursor is set inside try and put back in finally, so it returns to
                // normal even when a query fails.
                this.Cursor = Cursors.WaitCursor;

                //prendo i movimenti esercizio precedente non chiusi
                string itemName = "IdAccImp, Esercizio, TipoMovimento, Numero, 0 As Flag, " +
                                  "(Select Sum(D1.Competenza) From DettaglioAccertamentiImpegni D1 Where D1.IdAccImp = AccertamentiImpegni.IdAccImp) As Competenza, " +
                                  "(Select Sum(D2.PercentualeCassa) From DettaglioAccertamentiImpegni D2 Where D2.IdAccImp = AccertamentiImpegni.IdAccImp) As PercentualeCassa, " +
                                  "(Select Sum(D3.Iva) From DettaglioAccertamentiImpegni D3 Where D3.IdAccImp = AccertamentiImpegni.IdAccImp) As Iva, " +
                                  "(Select Sum(D4.Spese) From DettaglioAccertamentiImpegni D4 Where D4.IdAccImp = AccertamentiImpegni.IdAccImp) As Spese, " +
                                  "(Select Sum(D5.Totale) From DettaglioAccertamentiImpegni D5 Where D5.IdAccImp = AccertamentiImpegni.IdAccImp) As Totale";

                // Selects movements of years before the access year, for the logged-in ente, that
                // have detail lines in the access year's plan (PianoContiEsercizioAccImp). These
                // are the movements carried into the current year.
                string whereCondition = "IdAccImp In (Select IdAccImp From DettaglioAccertamentiImpegni Where IdDettAccImp In (Select IdDettAccImp From PianoContiEsercizioAccImp Where Esercizio = " + Program.annoAccesso + ")) And " +
                                     "Esercizio < " + Program.annoAccesso + " And " +
                                     "IdEnte = " + Program.idEnteAccessoLogIn;

                DataTable dt = new DataTable();
                // The literal "0 As Flag" starts every row unflagged and gives an integer column,
                // which the Field<int> read below requires. Rows are ordered by year.
                dt = _dataInterface.returnData(itemName, "AccertamentiImpegni", whereCondition, "Esercizio");

                //per ognuno controllo che esista un movimento dell'esercizio in esame associato e ne prendo i totali
                itemName = "AccertamentiImpegni.*, " +
                           "(Select Sum(D1.RimanenzaCompetenza) From DettaglioAccertamentiImpegni D1 Where D1.IdAccImp = AccertamentiImpegni.IdAccImp) As RimanenzaCompetenza, " +
                           "(Select Sum(D2.RimanenzaPercentuale) From DettaglioAccertamentiImpegni D2 Where D2.IdAccImp = AccertamentiImpegni.IdAccImp) As RimanenzaPercentuale, " +
                           "(Select Sum(D3.RimanenzaIva) From DettaglioAccertamentiImpegni D3 Where D3.IdAccImp = AccertamentiImpegni.IdAccImp) As RimanenzaIva, " +
                           "(Select Sum(D4.RimanenzaSpese) From DettaglioAccertamentiImpegni D4 Where D4.IdAccImp = AccertamentiImpegni.IdAccImp) As RimanenzaSpese, " +
                           "(Select Sum(D5.RimanenzaCompetenza) + Sum(D5.RimanenzaPercentuale) + Sum(D5.RimanenzaIva) + Sum(D5.RimanenzaSpese) From DettaglioAccertamentiImpegni D5 Where D5.IdAccImp = AccertamentiImpegni.IdAccImp) As TotaleRimanenza";

                // One extra query runs per carried movement, so the cost grows with the number of
                // rows found.
                foreach (DataRow dr in dt.Rows)
                {
                    // The same movement is found by year, type and number for the ente, limited to
                    // movements with detail lines in the previous year's plan (annoAccesso - 1).
                    // Single quotes in the type are doubled so the SQL literal stays well formed.
                    whereCondition = "IdAccImp In (Select IdAccImp From DettaglioAccertamentiImpegni Where IdDettAccImp In (Select IdDettAccImp From PianoContiEsercizioAccImp Where Esercizio = " + (Program.annoAccesso - 1) + ")) And " +
                                        "Esercizio = " + dr["Esercizio"].ToString() + " And " +
                                        "TipoMovimento = '" + dr["TipoMovimento"].ToString().Replace("'", "''") + "' And " +
                                        "Numero = " + dr["Numero"].ToString() + " And " +
                                        "IdEnte = " + Program.idEnteAccessoLogIn;

                    DataTable dtMovAnnoInMezzo = new DataTable();
                    // The second query returns the leftover sums per component, plus
                    // TotaleRimanenza as the sum of all four, for the matching movement.
                    dtMovAnnoInMezzo = _dataInterface.returnData(itemName, "AccertamentiImpegni", whereCondition, "");

                    // The code expects at least one match. With none, Rows[0] throws, the catch
                    // shows an error and the whole check ends with an empty grid. When several
                    // rows match, only the first is used.
                    DataRow dr2 = dtMovAnnoInMezzo.Rows[0];

                    // The totals are replaced in place by differences. For example, Competenza
                    // 1500 less RimanenzaCompetenza 1500 gives 0, while Iva 330 less RimanenzaIva
                    // 300 gives 30.
                    dr["Competenza"] = Convert.ToDecimal(dr["Competenza"]) - Convert.ToDecimal(dr2["RimanenzaCompetenza"]);
                    dr["PercentualeCassa"] = Convert.ToDecimal(dr["PercentualeCassa"]) - Convert.ToDecimal(dr2["RimanenzaPercentuale"]);
                    dr["Iva"] = Convert.ToDecimal(dr["Iva"]) - Convert.ToDecimal(dr2["RimanenzaIva"]);
                    dr["Spese"] = Convert.ToDecimal(dr["Spese"]) - Convert.ToDecimal(dr2["RimanenzaSpese"]);
                    dr["Totale"] = Convert.ToDecimal(dr["Totale"]) - Convert.ToDecimal(dr2["TotaleRimanenza"]);

                    // A row is flagged when any of the five differences is not zero, so the 30
                    // left on Iva in the example above is enough to list the movement.
                    if ((Convert.ToDecimal(dr["Competenza"])!= decimal.Zero || Convert.ToDecimal(dr["PercentualeCassa"]) != decimal.Zero || Convert.ToDecimal(dr["Iva"]) != decimal.Zero || Convert.ToDecimal(dr["Spese"]) != decimal.Zero) || 
                        Convert.ToDecimal(dr["Totale"]) != decimal.Zero)
                    {
                        dr["Flag"] = 1;
                    }
                }

                // The query is deferred and is evaluated again by both Any and CopyToDataTable.
                var tableFlag = from tb in dt.AsEnumerable()
                              where tb.Field<int>("Flag") == 1
                              select tb;

                // CopyToDataTable throws on an empty sequence, so Any is checked first. Only the
                // flagged rows are copied into a new table, leaving dt unchanged.
                if (tableFlag.Any())
                {
                    _filterDataSet = tableFlag.CopyToDataTable();
                    dataGridView1.DataSource = _filterDataSet;
                }
                else
                {
                    dataGridView1.DataSource = null;
                    // The title goes back to the bare node name, dropping a count left from an
                    // earlier load, and the warning box uses it as its caption.
                    this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty);
                    // With the field null, the finally block skips styling.
                    _filterDataSet = null;

                    MessageBox.Show("Nessun dato trovato", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                var msg = "Errore nel caricamento dati" + "\r\n";
                MessageBox.Show(msg + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                dataGridView1.DataSource = null;
                _filterDataSet = null;
            }
            finally
            {
                // Restored before styling, so the cursor resets on every path through the method.
                this.Cursor = Cursors.Default;

                if (_filterDataSet != null)
                {
                    dataGridView1.Refresh();

                    foreach (DataGridViewColumn col in dataGridView1.Columns)
                    {
                        if (col.ValueType == typeof(double) || col.ValueType == typeof(decimal))
                        {
                            // formattazione colonna numerica
                            col.DefaultCellStyle.Format = "N2";
                            col.DefaultCellStyle.FormatProvider = CultureInfo.GetCultureInfo("it-IT");
                        }
                    }

                    dataGridView1.Columns["IdAccImp"].Visible = false;
                    // Flag was only used for filtering and is hidden from the user.
                    dataGridView1.Columns["Flag"].Visible = false;
                    dataGridView1.Columns["TipoMovimento"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    dataGridView1.Columns["TipoMovimento"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
                    dataGridView1.Columns["TipoMovimento"].HeaderText = "Tipo";

                    // The headers say "Differenza" because these columns now hold differences
                    // rather than the totals named in the query.
                    dataGridView1.Columns["Competenza"].HeaderText = "Differenza Imponibile";
                    dataGridView1.Columns["PercentualeCassa"].HeaderText = "Differenza Perc. Cassa";
                    dataGridView1.Columns["Iva"].HeaderText = "Differenza Iva";
                    dataGridView1.Columns["Spese"].HeaderText = "Differenza Spese";
                    dataGridView1.Columns["Totale"].HeaderText = "Differenza Totale";

                    dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;

                    // caricamento numero occorrenze trovate
                    this.Text = this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty) + " (occorrenze " + _filterDataSet.Rows.Count.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Checks that the opening residui of each budget line in the open month of the access year
        /// equal the previous year's December total of MovimentiStanziatiDef plus
        /// StanziatoResiduiDef for the same mastro and capitolo. Lines with a nonzero difference
        /// are listed.
        /// </summary>
        private void GestioneControlloAllineamentoResiduiVociBilancio()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                string itemName = "IdDatiContabiliFin, DatiContabiliFin.Esercizio, DatiContabiliFin.Mastro, PianoContiFin.Codice As Capitolo, PianoContiFin.Descrizione As Desc_Capitolo, InizialeResidui, 0 As Flag";
                string tableName = "DatiContabiliFin Inner Join PianoContiFin On DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin";
                // Rows are limited to the access year, the open month held in Program.meseAperto
                // and the logged-in ente.
                string whereCondition = "DatiContabiliFin.Esercizio = " + Program.annoAccesso + " And Mese = " + Program.meseAperto + " And PianoContiFin.IdEnte = " + Program.idEnteAccessoLogIn;

                DataTable dt = new DataTable();
                // Ordered by mastro and then capitolo code, which is the order the differences are
                // listed in.
                dt = _dataInterface.returnData(itemName, tableName, whereCondition, "DatiContabiliFin.Mastro, PianoContiFin.Codice");

                // Imp_prec is the sum the opening residui are compared against:
                // MovimentiStanziatiDef + StanziatoResiduiDef.
                itemName = "IdDatiContabiliFin, DatiContabiliFin.IdPianoContiFin, (DatiContabiliFin.MovimentiStanziatiDef + StanziatoResiduiDef) As Imp_prec";
                tableName = "DatiContabiliFin Inner Join PianoContiFin On DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin";

                foreach (DataRow dr in dt.Rows)
                {
                    // The matching line is the previous year's month 12 row with the same mastro
                    // and capitolo code for the ente. Single quotes in both codes are doubled for
                    // the SQL literal.
                    whereCondition = "DatiContabiliFin.Esercizio = " + (Program.annoAccesso - 1) + " And Mese = 12 And " +
                                        "PianoContiFin.Mastro = '" + dr["Mastro"].ToString().Replace("'", "''") + "' And " +
                                        "PianoContiFin.Codice = '" + dr["Capitolo"].ToString().Replace("'", "''") + "' And " +
                                        "PianoContiFin.IdEnte = " + Program.idEnteAccessoLogIn;

                    DataTable dt2 = new DataTable();
                    dt2 = _dataInterface.returnData(itemName, tableName, whereCondition, "");

                    // The code expects one previous-year row per line. Without it, Rows[0] throws,
                    // the catch shows an error and nothing is listed.
                    DataRow dr2 = dt2.Rows[0];

                    // For example, InizialeResidui 5000 against 3000 + 2000 gives 0 and is not
                    // flagged, while 5000 against 3000 + 1800 leaves 200 and is listed.
                    dr["InizialeResidui"] = Convert.ToDecimal(dr["InizialeResidui"]) - Convert.ToDecimal(dr2["Imp_prec"]);

                    if (Convert.ToDecimal(dr["InizialeResidui"]) != decimal.Zero)
                    {
                        dr["Flag"] = 1;
                    }
                }

                var tableFlag = from tb in dt.AsEnumerable()
                                where tb.Field<int>("Flag") == 1
                                select tb;

                if (tableFlag.Any())
                {
                    _filterDataSet = tableFlag.CopyToDataTable();
                    dataGridView1.DataSource = _filterDataSet;
                }
                else
                {
                    _filterDataSet = null;
                    dataGridView1.DataSource = null;
                    this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty);

                    // The warning uses the title just reset as its caption.
                    MessageBox.Show("Nessun dato trovato", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                var msg = "Errore nel caricamento dati" + "\r\n";
                MessageBox.Show(msg + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                dataGridView1.DataSource = null;
                _filterDataSet = null;
            }
            finally
            {
                this.Cursor = Cursors.Default;

                if (_filterDataSet != null)
                {
                    dataGridView1.Refresh();

                    foreach (DataGridViewColumn col in dataGridView1.Columns)
                    {
                        if (col.ValueType == typeof(double) || col.ValueType == typeof(decimal))
                        {
                            // formattazione colonna numerica
                            col.DefaultCellStyle.Format = "N2";
                            col.DefaultCellStyle.FormatProvider = CultureInfo.GetCultureInfo("it-IT");
                        }
                    }

                    dataGridView1.Columns["IdDatiContabiliFin"].Visible = false;
                    dataGridView1.Columns["Flag"].Visible = false;

                    // Auto-sizing is set after the hidden columns, so widths apply to the visible
                    // ones.
                    dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
                    dataGridView1.Columns["Mastro"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;

                    dataGridView1.Columns["Desc_Capitolo"].HeaderText = "Descrizione";
                    // The header reads "Differenza" because InizialeResidui now holds the
                    // difference computed above.
                    dataGridView1.Columns["InizialeResidui"].HeaderText = "Differenza";

                    // caricamento numero occorrenze trovate
                    this.Text = this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty) + " (occorrenze " + _filterDataSet.Rows.Count.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Lists ordinari accertamenti/impegni through ElencoAccertamentiImpegni with the source
        /// name "AccertamentiImpegniStorno". Columns are hidden as in the ordinari list, except
        /// that Rimanenza is hidden here instead of TotaleStornato.
        /// </summary>
        private void GestioneStornoAccertamentiImpegniOrdinari()
        {
            try
            {
                DataEntityThier.MovimentiAccertamentiImpegni accertamentiImpegni = new DataEntityThier.MovimentiAccertamentiImpegni();
                accertamentiImpegni.Esercizio = Program.annoAccesso;
                accertamentiImpegni.IdEnte = Program.idEnteAccessoLogIn;
                _filterDataSet = accertamentiImpegni.ElencoAccertamentiImpegni("AccertamentiImpegniStorno", "", "", "", false);

                dataGridView1.DataSource = _filterDataSet;
            }
            catch (Exception exc)
            {
                string msg = "Errore nel caricamento dati Storno Accertamenti/ImpegniOrdinari" + "\r\n";
                MessageBox.Show(msg + exc.Message, "StornoAccertamentiImpegniOrdinari", MessageBoxButtons.OK, MessageBoxIcon.Error);
                dataGridView1.DataSource = null;
                _filterDataSet = null;
            }
            finally
            {
                if (_filterDataSet != null)
                {
                    dataGridView1.Refresh();

                    foreach (DataGridViewColumn col in dataGridView1.Columns)
                    {
                        if (col.ValueType == typeof(double) || col.ValueType == typeof(decimal))
                        {
                            // formattazione colonna numerica
                            col.DefaultCellStyle.Format = "N2";
                            col.DefaultCellStyle.FormatProvider = CultureInfo.GetCultureInfo("it-IT");
                        }

                    }
                    dataGridView1.Columns["IdMovimento"].Visible = false;
                    dataGridView1.Columns["IdMovimentoDettaglio"].Visible = false;
                    dataGridView1.Columns["SeChiuso"].Visible = false;
                    dataGridView1.Columns["SeAttivoContabIscritti"].Visible = false;
                    dataGridView1.Columns["SeQuadrato"].Visible = false;
                    // Rimanenza must exist in this result, because indexing a missing column
                    // throws from finally.
                    dataGridView1.Columns["Rimanenza"].Visible = false;
                    dataGridView1.Columns["TipoMovimento"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    dataGridView1.Columns["TipoMovimento"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
                    dataGridView1.Columns["TipoMovimento"].HeaderText = "Tipo";
                    dataGridView1.Columns["CodiceRicerca"].HeaderText = "Codice FC";

                    // caricamento numero occorrenze trovate
                    this.Text = this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty) + " (occorrenze " + _filterDataSet.Rows.Count.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Lists reversali/mandati through the MovimentiReversaliMandati entity with the source
        /// name "ReversaliMandati", after giving it the access year and ente.
        /// </summary>
        private void GestioneReversaliMandatiOrdinari()
        {
            try
            {
                DataEntityThier.MovimentiReversaliMandati reversaliMandati = new DataEntityThier.MovimentiReversaliMandati();
                reversaliMandati.Esercizio = Program.annoAccesso;
                reversaliMandati.IdEnte = Program.idEnteAccessoLogIn;
                _filterDataSet = reversaliMandati.ElencoReversaliMandati("ReversaliMandati", "", "", "");

                dataGridView1.DataSource = _filterDataSet;
            }
            catch (Exception exc)
            {
                string msg = "Errore nel caricamento dati Reversali/MandatiOrdinari" + "\r\n";
                MessageBox.Show(msg + exc.Message, "ReversaliMandatiOrdinari", MessageBoxButtons.OK, MessageBoxIcon.Error);
                dataGridView1.DataSource = null;
                _filterDataSet = null;
            }
            finally
            {
                if (_filterDataSet != null)
                {
                    dataGridView1.Refresh();

                    foreach (DataGridViewColumn col in dataGridView1.Columns)
                    {
                        if (col.ValueType == typeof(double) || col.ValueType == typeof(decimal))
                        {
                            // formattazione colonna numerica
                            col.DefaultCellStyle.Format = "N2";
                            col.DefaultCellStyle.FormatProvider = CultureInfo.GetCultureInfo("it-IT");
                        }

                    }
                    dataGridView1.Columns["IdMovimento"].Visible = false;
                    dataGridView1.Columns["IdMovimentoDettaglio"].Visible = false;
                    dataGridView1.Columns["SeQuadrato"].Visible = false;
                    // AccImpCollegato is hidden in both reversali lists. When the table is named
                    // EntityReversaleMandato, DataBindingComplete reads the Rimanenza... and
                    // Totale columns to colour storno rows.
                    dataGridView1.Columns["AccImpCollegato"].Visible = false;
                    dataGridView1.Columns["TipoMovimento"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    dataGridView1.Columns["TipoMovimento"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
                    dataGridView1.Columns["TipoMovimento"].HeaderText = "Tipo";
                    dataGridView1.Columns["CodiceRicerca"].HeaderText = "Codice FC";

                    // caricamento numero occorrenze trovate
                    this.Text = this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty) + " (occorrenze " + _filterDataSet.Rows.Count.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Same as the reversali list with the source name "ReversaliMandatiStorno"; it also hides
        /// Rimanenza.
        /// </summary>
        private void GestioneStornoReversaliMandatiOrdinari()
        {
            try
            {
                DataEntityThier.MovimentiReversaliMandati reversaliMandati = new DataEntityThier.MovimentiReversaliMandati();
                reversaliMandati.Esercizio = Program.annoAccesso;
                reversaliMandati.IdEnte = Program.idEnteAccessoLogIn;
                _filterDataSet = reversaliMandati.ElencoReversaliMandati("ReversaliMandatiStorno", "", "", "");

                dataGridView1.DataSource = _filterDataSet;
            }
            catch (Exception exc)
            {
                string msg = "Errore nel caricamento dati Storno Reversali/MandatiOrdinari" + "\r\n";
                MessageBox.Show(msg + exc.Message, "StornoReversaliMandatiOrdinari", MessageBoxButtons.OK, MessageBoxIcon.Error);
                dataGridView1.DataSource = null;
                _filterDataSet = null;
            }
            finally
            {
                if (_filterDataSet != null)
                {
                    dataGridView1.Refresh();

                    foreach (DataGridViewColumn col in dataGridView1.Columns)
                    {
                        if (col.ValueType == typeof(double) || col.ValueType == typeof(decimal))
                        {
                            // formattazione colonna numerica
                            col.DefaultCellStyle.Format = "N2";
                            col.DefaultCellStyle.FormatProvider = CultureInfo.GetCultureInfo("it-IT");
                        }

                    }
                    dataGridView1.Columns["IdMovimento"].Visible = false;
                    dataGridView1.Columns["IdMovimentoDettaglio"].Visible = false;
                    dataGridView1.Columns["SeQuadrato"].Visible = false;
                    dataGridView1.Columns["AccImpCollegato"].Visible = false;
                    dataGridView1.Columns["Rimanenza"].Visible = false;
                    dataGridView1.Columns["TipoMovimento"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    dataGridView1.Columns["TipoMovimento"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
                    dataGridView1.Columns["TipoMovimento"].HeaderText = "Tipo";
                    dataGridView1.Columns["CodiceRicerca"].HeaderText = "Codice FC";

                    // caricamento numero occorrenze trovate
                    this.Text = this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty) + " (occorrenze " + _filterDataSet.Rows.Count.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Builds the query from the PartiteGiroCompensazione entity, passing an empty name to
        /// generaQueryGrid where the other loaders pass _nomeTabella. The query is built once and
        /// its parts are read from the same object.
        /// </summary>
        private void GestionePartiteGiroCompensazione()
        {
            try
            {
                DataEntityThier.PartiteGiroCompensazione compensazione = new DataEntityThier.PartiteGiroCompensazione();
                DataEntityThier.generaQuery generaGrid = compensazione.generaQueryGrid(""); 
                _filterDataSet = _dataInterface.returnData(generaGrid.itemName, generaGrid.tableName, generaGrid.whereCond, generaGrid.orderBy);
                dataGridView1.DataSource = _filterDataSet;
            }
            catch (Exception exc)
            {
                string msg = "Errore nel caricamento dati partite di giro a compensazione" + "\r\n";
                MessageBox.Show(msg + exc.Message, "PartiteGiroCompensazione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                dataGridView1.DataSource = null;
                _filterDataSet = null;
            }
            finally
            {
                if (_filterDataSet != null)
                {
                    dataGridView1.Refresh();

                    foreach (DataGridViewColumn col in dataGridView1.Columns)
                    {
                        if (col.ValueType == typeof(double) || col.ValueType == typeof(decimal))
                        {
                            // formattazione colonna numerica
                            col.DefaultCellStyle.Format = "N2";
                            col.DefaultCellStyle.FormatProvider = CultureInfo.GetCultureInfo("it-IT");
                        }

                    }

                    // The key column here is named "Id", so it is hidden by name rather than by
                    // position.
                    dataGridView1.Columns["Id"].Visible = false;

                    dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;

                    // caricamento numero occorrenze trovate
                    this.Text = this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty) + " (occorrenze " + _filterDataSet.Rows.Count.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Loads the albo fornitori through the entity's generaQueryGrid. The finally block refers
        /// to thirteen named columns, so each must be in the result.
        /// </summary>
        private void GestioneAlboFornitori()
        {
            try
            {
                DataEntityThier.AlboFornitori albo = new DataEntityThier.AlboFornitori();
                _filterDataSet = _dataInterface.returnData(albo.generaQueryGrid(_nomeTabella).itemName, albo.generaQueryGrid(_nomeTabella).tableName, albo.generaQueryGrid(_nomeTabella).whereCond, albo.generaQueryGrid(_nomeTabella).orderBy);

                dataGridView1.DataSource = _filterDataSet;
            }
            catch (Exception exc)
            {
                string msg = "Errore nel caricamento dati Albo Fornitori" + "\r\n";
                MessageBox.Show(msg + exc.Message, "Albo Fornitori", MessageBoxButtons.OK, MessageBoxIcon.Error);
                dataGridView1.DataSource = null;
                _filterDataSet = null;
            }
            finally
            {
                if (_filterDataSet != null)
                {
                    dataGridView1.Refresh();

                    // Hidden by name, as the key column is called "Id" in this result.
                    dataGridView1.Columns["Id"].Visible = false;

                    dataGridView1.Columns["RagioneSociale"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    dataGridView1.Columns["CodiceFiscale"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    dataGridView1.Columns["PartitaIVA"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    dataGridView1.Columns["CategorieMerceologiche"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    dataGridView1.Columns["PEC"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                    dataGridView1.Columns["PostaElettronica"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells; 
                    // Fiscal codes, VAT numbers and the three date columns are centred.
                    dataGridView1.Columns["CodiceFiscale"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
                    dataGridView1.Columns["PartitaIVA"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
                    dataGridView1.Columns["DataIscrizione"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
                    dataGridView1.Columns["DataSospensione"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
                    dataGridView1.Columns["DataCancellazione"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
                    // The header changes while code keeps using the column name
                    // CategorieMerceologiche.
                    dataGridView1.Columns["CategorieMerceologiche"].HeaderText = "ClassiMerceologiche";

                    // caricamento numero occorrenze trovate
                    this.Text = this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty) + " (occorrenze " + _filterDataSet.Rows.Count.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Loads the ente data through DatiEnte.generaQueryGrid and hides its first column; no
        /// other styling is applied.
        /// </summary>
        private void GestioneDatiEnte()
        {
            try
            {
                DataEntityThier.DatiEnte datiEnte = new DataEntityThier.DatiEnte();
                DataEntityThier.generaQuery generaGrid = datiEnte.generaQueryGrid(_nomeTabella);
                _filterDataSet = _dataInterface.returnData(generaGrid.itemName, generaGrid.tableName, generaGrid.whereCond, generaGrid.orderBy);
                dataGridView1.DataSource = _filterDataSet;
            }
            catch (Exception exc)
            {
                string msg = "Errore nel caricamento dati Ente" + "\r\n";
                MessageBox.Show(msg + exc.Message, "Dati Ente", MessageBoxButtons.OK, MessageBoxIcon.Error);
                dataGridView1.DataSource = null;
                _filterDataSet = null;
            }
            finally
            {
                if (_filterDataSet != null)
                {
                    dataGridView1.Refresh();

                    dataGridView1.Columns[0].Visible = false;

                    // caricamento numero occorrenze trovate
                    this.Text = this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty) + " (occorrenze " + _filterDataSet.Rows.Count.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Loads the exercises through GestioneEsercizi.generaQueryGrid and hides one column by
        /// position.
        /// </summary>
        private void GestioneEsercizi()
        {
            try
            {
                DataEntityThier.GestioneEsercizi esercizi = new DataEntityThier.GestioneEsercizi();
                DataEntityThier.generaQuery generaGrid = esercizi.generaQueryGrid(_nomeTabella);
                _filterDataSet = _dataInterface.returnData(generaGrid.itemName, generaGrid.tableName, generaGrid.whereCond, generaGrid.orderBy);
                dataGridView1.DataSource = _filterDataSet;
            }
            catch (Exception exc)
            {
                string msg = "Errore nel caricamento dati Esercizi" + "\r\n";
                MessageBox.Show(msg + exc.Message, "Gestione Esercizi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                dataGridView1.DataSource = null;
                _filterDataSet = null;
            }
            finally
            {
                if (_filterDataSet != null)
                {
                    dataGridView1.Refresh();

                    // The column at index 15, the sixteenth, is hidden. A result with fewer
                    // columns makes this throw from finally.
                    dataGridView1.Columns[15].Visible = false;

                    // caricamento numero occorrenze trovate
                    this.Text = this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty) + " (occorrenze " + _filterDataSet.Rows.Count.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Loads the users through Utenti.generaQueryGrid and hides the first column.
        /// </summary>
        private void GestioneUtenti()
        {
            try
            {
                DataEntityThier.Utenti utenti = new DataEntityThier.Utenti();
                DataEntityThier.generaQuery generaGrid = utenti.generaQueryGrid(_nomeTabella);
                _filterDataSet = _dataInterface.returnData(generaGrid.itemName, generaGrid.tableName, generaGrid.whereCond, generaGrid.orderBy);
                dataGridView1.DataSource = _filterDataSet;
            }
            catch (Exception exc)
            {
                string msg = "Errore nel caricamento dati Utenti" + "\r\n";
                MessageBox.Show(msg + exc.Message, "Utenti", MessageBoxButtons.OK, MessageBoxIcon.Error);
                dataGridView1.DataSource = null;
                _filterDataSet = null;
            }
            finally
            {
                if (_filterDataSet != null)
                {
                    dataGridView1.Refresh();

                    dataGridView1.Columns[0].Visible = false;

                    // caricamento numero occorrenze trovate
                    this.Text = this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty) + " (occorrenze " + _filterDataSet.Rows.Count.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Shared loader for the code tables. The Tabelle entity picks the query from _nomeTabella,
        /// and a few tables get extra column handling once the data is loaded.
        /// </summary>
        private void GestioneTabelle()
        {
            try
            {
                // Every table except codici catastali sizes its columns to all cells, header and
                // rows included. Codici catastali keeps the None mode set by AggiornaGrid.
                if (_nomeTabella != "codici catastali")
                    dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;

                DataEntityThier.Tabelle tabelle = new DataEntityThier.Tabelle();
                DataEntityThier.generaQuery generaGrid = tabelle.generaQueryGrid(_nomeTabella);
                _filterDataSet = _dataInterface.returnData(generaGrid.itemName, generaGrid.tableName, generaGrid.whereCond, generaGrid.orderBy);
                dataGridView1.DataSource = _filterDataSet;
            }
            catch (Exception exc)
            {
                // The table name serves as both message text and caption, so one catch serves
                // every table.
                string msg = "Errore nel caricamento dati " + _nomeTabella + "\r\n";
                MessageBox.Show(msg + exc.Message, _nomeTabella, MessageBoxButtons.OK, MessageBoxIcon.Error);
                dataGridView1.DataSource = null;
                _filterDataSet = null;
            }
            finally
            {
                if (_filterDataSet != null)
                {
                    // These three tables must return an Aliquota column, which is centred.
                    if (_nomeTabella == "aliquote iva" || _nomeTabella == "aliquote percentuale" || _nomeTabella == "aliquote ritenuta fiscale")
                    {
                        dataGridView1.Columns["Aliquota"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
                    }

                    // per la tabella "accertamenti per contab. ricevute" non visualizzo le colonne Id e IdAccImp
                    if (_nomeTabella == "accertamenti per contab. ricevute")
                    {
                        dataGridView1.Columns["Id"].Visible = false;
                        dataGridView1.Columns["IdAccImp"].Visible = false;
                    }

                    // Unlike the other loaders, Refresh comes after the column changes here, so
                    // the grid repaints with them.
                    dataGridView1.Refresh();

                    // caricamento numero occorrenze trovate
                    this.Text = this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty) + " (occorrenze " + _filterDataSet.Rows.Count.ToString() + ")";
                }
            }
        }

        /// <summary>
        /// Opens an empty detail form for the current list. The form type comes from the
        /// lower-cased Program.lastOpenedNodeInGrid. Lists without a case here, such as "gestione
        /// fornitori/corrispondenti" or "bilancio consuntivo", leave the form null, so nothing
        /// opens.
        /// </summary>
        public override void NuovoRecord()
        {
            childForm f = null;

            switch (Program.lastOpenedNodeInGrid.ToLower())
            {
                case "varianti al bilancio":
                    // This pattern repeats in every case: create the form, pass it the list name
                    // as GridChoice, and when formExistInParent returns true for it, close that
                    // instance and build a new one with the same settings.
                    f = new FrmVariantialBilancio(false);
                    f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    if (_utilities.formExistInParent(f))
                    {
                        f.Close();
                        f = new FrmVariantialBilancio(false);
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    }
                    break;
                case "gestione anagrafica":
                    f = new FrmAnagraficaPersona(false);
                    f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    if (_utilities.formExistInParent(f))
                    {
                        f.Close();
                        f = new FrmAnagraficaPersona(false);
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    }
                    break;
                case "partite di giro a compensazione":
                    f = new FrmPartiteGiroCompensazione();
                    f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    if (_utilities.formExistInParent(f))
                    {
                        f.Close();
                        f = new FrmPartiteGiroCompensazione();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    }
                    break;
                case "accertamenti/impegni provvisori":
                    // When Program.seAnnoSolaLettura is true, an error is shown and break leaves
                    // the switch with the form still null, so no form opens.
                    if (Program.seAnnoSolaLettura)
                    {
                        MessageBox.Show("Anno o mese non disponibile per l'emissione dei movimenti.", "Accertamenti/Impegni provvisori", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                    f = new FrmAccertamentiImpegniProvvisori();
                    f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    if (_utilities.formExistInParent(f))
                    {
                        f.Close();
                        f = new FrmAccertamentiImpegniProvvisori();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    }
                    break;
                case "accertamenti/impegni ordinari":
                    if (Program.seAnnoSolaLettura)
                    {
                        MessageBox.Show("Anno o mese non disponibile per l'emissione dei movimenti.", "Accertamenti/Impegni ordinari", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                    f = new FrmAccertamentiImpegniOrdinari();
                    f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    if (_utilities.formExistInParent(f))
                    {
                        f.Close();
                        f = new FrmAccertamentiImpegniOrdinari();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    }
                    break;
                case "reversali/mandati ordinari":
                    if (Program.seAnnoSolaLettura)
                    {
                        MessageBox.Show("Anno o mese non disponibile per l'emissione dei movimenti.", "Reversali/Mandati ordinari", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    }
                    f = new FrmReversaliMandatiOrdinari(false);
                    f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    if (_utilities.formExistInParent(f))
                    {
                        f.Close();
                        f = new FrmReversaliMandatiOrdinari(false);
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    }
                    break;
                case "gestione albo fornitori":
                    f = new FrmAlboFornitori();
                    f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    if (_utilities.formExistInParent(f))
                    {
                        f.Close();
                        f = new FrmAlboFornitori();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    }
                    break;
                case "categorie fornitori/corrispondenti":
                    f = new FrmTabellaE();
                    f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    if (_utilities.formExistInParent(f))
                    {
                        f.Close();
                        f = new FrmTabellaE();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    }
                    break;
                case "modalità pagamento/riscossione":
                    f = new FrmTabellaJ();
                    f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    if (_utilities.formExistInParent(f))
                    {
                        f.Close();
                        f = new FrmTabellaJ();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    }
                    break;
                case "codici ritenute fiscali":
                    f = new FrmTabellaK();
                    f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    if (_utilities.formExistInParent(f))
                    {
                        f.Close();
                        f = new FrmTabellaK();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    }
                    break;
                case "causali 770/cu":
                    f = new FrmTabellaL();
                    f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    if (_utilities.formExistInParent(f))
                    {
                        f.Close();
                        f = new FrmTabellaL();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    }
                    break;
                case "codifica delibere":
                    f = new FrmTabellaM();
                    f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    if (_utilities.formExistInParent(f))
                    {
                        f.Close();
                        f = new FrmTabellaM();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    }
                    break;
                case "banche":
                    f = new FrmTabellaN();
                    f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    if (_utilities.formExistInParent(f))
                    {
                        f.Close();
                        f = new FrmTabellaN();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    }
                    break;
                case "codici disponibilità liquide":
                    f = new FrmTabellaN1();
                    f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    if (_utilities.formExistInParent(f))
                    {
                        f.Close();
                        f = new FrmTabellaN1();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    }
                    break;
                case "firme movimenti":
                    f = new FrmTabellaFirmeMovimenti();
                    f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    if (_utilities.formExistInParent(f))
                    {
                        f.Close();
                        f = new FrmTabellaFirmeMovimenti();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    }
                    break;
                case "aliquote iva":
                    f = new FrmTabellaO();
                    f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    if (_utilities.formExistInParent(f))
                    {
                        f.Close();
                        f = new FrmTabellaO();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    }
                    break;
                case "aliquote percentuale":
                    f = new FrmTabellaP();
                    f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    if (_utilities.formExistInParent(f))
                    {
                        f.Close();
                        f = new FrmTabellaP();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    }
                    break;
                case "aliquote ritenuta fiscale":
                    f = new FrmTabellaQ();
                    f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    if (_utilities.formExistInParent(f))
                    {
                        f.Close();
                        f = new FrmTabellaQ();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    }
                    break;
                case "accertamenti per contab. ricevute":
                    f = new FrmAccertamentiPerContabRicevute();
                    f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    if (_utilities.formExistInParent(f))
                    {
                        f.Close();
                        f = new FrmAccertamentiPerContabRicevute();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    }
                    break;
                case "modelli word":
                    f = new FrmTabellaR();
                    f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    if (_utilities.formExistInParent(f))
                    {
                        f.Close();
                        f = new FrmTabellaR();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    }
                    break;
                case "codici catastali":
                    f = new FrmTabellaS();
                    f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    if (_utilities.formExistInParent(f))
                    {
                        f.Close();
                        f = new FrmTabellaS();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                    }
                    break;
                case "dati ente":
                    // Administrator-only. For other roles the form stays null and the request is
                    // ignored without a message. No GridChoice is set on this form.
                    if (Program.userRoles == "administrator")
                    {
                        f = new FrmDatiEnte();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmDatiEnte();
                        }
                    }
                    break;
                case "utenti":
                    if (Program.userRoles == "administrator")
                    {
                        f = new FrmUtenti();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmUtenti();
                        }
                    }
                    break;
                case "controllo allineamento movimenti residui":
                    if (Program.userRoles == "administrator")
                    {
                        f = new FrmRiallineamentoEsercizi();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmRiallineamentoEsercizi();
                        }
                    }
                    break;
            }
            // Any form built above is put in "nuovo" mode. When the MDI parent's ShowNewForm
            // returns false, the form is disposed here because nothing else keeps it.
            if (f != null)
            {
                f.Modalita = "nuovo";

                // apro il dettaglio in modalità inserimento
                if (!((mdiForm)MdiParent).ShowNewForm(f))
                    f.Dispose();
            }
        }

        /// <summary>
        /// Opens the detail form for the selected row in "modifica" mode. Called by double-click
        /// and from outside through its public access. A row must be selected, or the current row
        /// must be selectable.
        /// </summary>
        public void apriInModifica()
        {
            // By default, clicking a cell does not select its row, so with no row selected the
            // current row is selected in its place. The check below then succeeds whenever there
            // is a current row.
            if (dataGridView1.SelectedRows.Count == 0)
            {
                if (dataGridView1.CurrentRow != null)
                {
                    dataGridView1.Rows[dataGridView1.CurrentRow.Index].Selected = true;
                }
            }

            if (dataGridView1.SelectedRows.Count > 0)
            {
                childForm f = null;

                // The switch works on the global node name, as in NuovoRecord, but it has more
                // cases, including the bilancio lists, the storno lists and conto economico, which
                // can be edited but have no new-record entry.
                switch (Program.lastOpenedNodeInGrid.ToLower())
                {
                    case "varianti al bilancio":
                        f = new FrmVariantialBilancio(false);
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmVariantialBilancio(false);
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "bilancio consuntivo":
                        // The first instance gets an empty GridChoice. Only the instance rebuilt
                        // after formExistInParent returns true gets the node name.
                        f = new FrmPianoContiFinanziario();
                        f.GridChoice = "";
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmPianoContiFinanziario();
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "bilancio di previsione":
                        f = new FrmBilancioPrevisione();
                        f.GridChoice = "";
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmBilancioPrevisione();
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "gestione anagrafica":
                        f = new FrmAnagraficaPersona(false);
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmAnagraficaPersona(false);
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "partite di giro a compensazione":
                        f = new FrmPartiteGiroCompensazione();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmPartiteGiroCompensazione();
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "gestione fornitori/corrispondenti":
                        // The three false arguments are passed both times, so the first instance
                        // and any rebuilt one start the same way.
                        f = new FrmFornitoriCorrispondenti(false, false, false);
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmFornitoriCorrispondenti(false, false, false);
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "accertamenti/impegni provvisori":
                        f = new FrmAccertamentiImpegniProvvisori();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmAccertamentiImpegniProvvisori();
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "accertamenti/impegni ordinari":
                        f = new FrmAccertamentiImpegniOrdinari();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmAccertamentiImpegniOrdinari();
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "storno accertamenti/impegni ordinari":
                        f = new FrmStornoAccertamentiImpegniOrdinari(false, false, false);
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmStornoAccertamentiImpegniOrdinari(false, false, false);
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "reversali/mandati ordinari":
                        f = new FrmReversaliMandatiOrdinari(false);
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmReversaliMandatiOrdinari(false);
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "storno reversali/mandati ordinari":
                        f = new FrmStornoReversaliMandatiOrdinari(false, false);
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmStornoReversaliMandatiOrdinari(false, false);
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "gestione albo fornitori":
                        f = new FrmAlboFornitori();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmAlboFornitori();
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "categorie fornitori/corrispondenti":
                        f = new FrmTabellaE();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmTabellaE();
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "modalità pagamento/riscossione":
                        f = new FrmTabellaJ();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmTabellaJ();
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "codici ritenute fiscali":
                        f = new FrmTabellaK();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmTabellaK();
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "causali 770/cu":
                        f = new FrmTabellaL();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmTabellaL();
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "codifica delibere":
                        f = new FrmTabellaM();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmTabellaM();
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "banche":
                        f = new FrmTabellaN();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmTabellaN();
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "codici disponibilità liquide":
                        f = new FrmTabellaN1();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmTabellaN1();
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "firme movimenti":
                        f = new FrmTabellaFirmeMovimenti();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmTabellaFirmeMovimenti();
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "aliquote iva":
                        f = new FrmTabellaO();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmTabellaO();
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "aliquote percentuale":
                        f = new FrmTabellaP();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmTabellaP();
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "aliquote ritenuta fiscale":
                        f = new FrmTabellaQ();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmTabellaQ();
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "accertamenti per contab. ricevute":
                        f = new FrmAccertamentiPerContabRicevute();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmAccertamentiPerContabRicevute();
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "modelli word":
                        f = new FrmTabellaR();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmTabellaR();
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "codici catastali":
                        f = new FrmTabellaS();
                        f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmTabellaS();
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "dati ente":
                        if (Program.userRoles == "administrator")
                        {
                            f = new FrmDatiEnte();
                            if (_utilities.formExistInParent(f))
                            {
                                f.Close();
                                f = new FrmDatiEnte();
                            }
                        }
                        break;
                    case "gestione esercizi":
                        if (Program.userRoles == "administrator")
                        {
                            f = new FrmGestioneEsercizi();
                            if (_utilities.formExistInParent(f))
                            {
                                f.Close();
                                f = new FrmGestioneEsercizi();
                            }
                        }
                        break;
                    case "utenti":
                        if (Program.userRoles == "administrator")
                        {
                            f = new FrmUtenti();
                            if (_utilities.formExistInParent(f))
                            {
                                f.Close();
                                f = new FrmUtenti();
                            }
                        }
                        break;
                    case "conto economico/stato patrimoniale":
                        f = new FrmPianoContiEconomicoStatoPatrimoniale();
                        f.GridChoice = "";
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmPianoContiEconomicoStatoPatrimoniale();
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                }
                // The form opens in "modifica" mode. If ShowNewForm refuses it, it is disposed. If
                // it opens, it is handed the first selected row, and a false result from Modifica
                // disposes it.
                if (f != null)
                {
                    f.Modalita = "modifica";
                    // apro il dettaglio
                    if (!((mdiForm)MdiParent).ShowNewForm(f))
                        f.Dispose(); 
                    else
                        if (!f.Modifica(dataGridView1.SelectedRows[0])) f.Dispose();
                }
            }
            else
            {
                // Reached only when there is neither a selected row nor a current row, for example
                // on an empty grid.
                MessageBox.Show("Selezionare una riga per accedere alla modifica!", "Attenzione");
            }
        }

        /// <summary>
        /// Turns the main toolbar's buttons on or off for a grid form. Names are lowered before
        /// matching, so the labels below must be lower case and spelled exactly as the items'
        /// names; any other button is disabled.
        /// </summary>
        public override void setToolBarButtons()
        {
            foreach (ToolStripItem itms in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
            {
                switch (itms.Name.ToLower())
                {
                    case "closetoolstripbutton":
                    case "newtoolstripbutton":
                    case "opentoolstripbutton":
                    case "searchtoolstripbutton":
                    case "printtoolstripbutton":
                    case "copytoolstripbutton1":
                    case "linktoostripbutton":
                    case "ricercapersonatoolstripbutton":
                    case "exceltoolstripbutton":
                        itms.Enabled = true;
                        break;
                    default:
                        itms.Enabled = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Opens the search dialog with the filterable columns of the loaded table. It returns
        /// false without opening anything when no table is loaded. The dialog sends filter changes
        /// back through searchgrid_TextChanged.
        /// </summary>
        public override bool Search()
        {
            // The grid is re-docked and enabled before the dialog opens.
            this.ResetDockGrid();

            if (_filterDataSet == null)
                return false;

            frmSearch f = null;

            if (f == null)
            {
                List<field> fields = new List<field>();

                // A column is offered when its type is string, int, Int16, double or DateTime and
                // its lower-cased name does not start with "id". So IdMovimento is left out, and
                // decimal or bool columns are not offered either.
                for (int i = 0; i < _filterDataSet.Columns.Count; i++)
                {
                    if ((_filterDataSet.Columns[i].DataType == typeof(string) |
                         _filterDataSet.Columns[i].DataType == typeof(int) |
                         _filterDataSet.Columns[i].DataType == typeof(Int16) |
                         _filterDataSet.Columns[i].DataType == typeof(double) |
                         _filterDataSet.Columns[i].DataType == typeof(DateTime)) &
                        (_filterDataSet.Columns[i].ColumnName.ToLower().Substring(0, 2) != "id"))
                    {
                        // For the "gestione registro" list, the progressivo column is also left
                        // out.
                        if (Program.lastOpenedNodeInGrid.ToLower() == "gestione registro" && _filterDataSet.Columns[i].ColumnName.ToLower() == "progressivo")
                            continue;

                        field item = new field();

                        item.Field = _filterDataSet.Columns[i].ColumnName;

                        // IndexOf must be greater than 0, so the word must appear after the first
                        // character of the name. "gestione albo fornitori" has "albo" at position
                        // 9 and qualifies, and its matricola column is shown as "Num. Iscrizione".
                        // Other fields show their column name.
                        if ((_nomeTabella.ToLower().IndexOf("albo") > 0 | 
                             _nomeTabella.ToLower().IndexOf("registro") > 0 | 
                             _nomeTabella.ToLower().IndexOf("distinte") > 0 |
                             _nomeTabella.ToLower().IndexOf("ruoli") > 0) & _filterDataSet.Columns[i].ColumnName.ToLower().Trim() == "matricola")
                            item.FriendlyName = "Num. Iscrizione";
                        else
                            item.FriendlyName = item.Field;

                        // The column type is stored so searchgrid_TextChanged can build the right
                        // comparison for each field.
                        item.Type = _filterDataSet.Columns[i].DataType;
                        fields.Add(item);
                    }
                }

                f = new frmSearch(fields);
                // The dialog raises TextChanged with the full field list and the values typed; the
                // handler turns them into a RowFilter on the bound table.
                f.TextChanged += new SearchContextChangedHandler(searchgrid_TextChanged);
            }
            // ShowDialog is modal, so filtering happens while the dialog is open and the method
            // returns after it closes.
            f.ShowDialog();

            dataGridView1.Visible = true;

            return true;
        }

        public override bool Copy()
        {
            // Puts the content of the selected cells on the clipboard in the formats the
            // DataGridView produces.
            Clipboard.SetDataObject(this.dataGridView1.GetClipboardContent());
            return true;
        }

        public override void Stampa()
        {
            // Prints the grid as displayed, with the form title, including its row count, as the
            // heading.
            PrintDGV.Print_DataGridView(dataGridView1, this.Text);
        }

        /// <summary>
        /// Exports the rows the user sees to Excel after asking for confirmation. Any error,
        /// including a DataSource that is not a DataTable, is shown in a message box, and the
        /// cursor is reset in finally.
        /// </summary>
        public override void EsportaInExcel()
        {
            try
            {
                DataTable dt = (DataTable)dataGridView1.DataSource;
                // The last search filter is applied again. After AggiornaGrid it is null, which
                // clears the filter so every row is exported.
                dt.DefaultView.RowFilter = _textFilters;

                // When the filtered view has no rows, the method returns without asking and
                // without a message.
                if(dt.DefaultView.ToTable().Rows.Count == 0)
                {
                    return;
                }

                if(MessageBox.Show("Conferma l'elaborazione?","Esporta in Excel", MessageBoxButtons.YesNo) == DialogResult.No)
                {
                    return;
                }

                this.Cursor = Cursors.WaitCursor;


                DataEntityThier.PrintDGV_Excel printDGV = new DataEntityThier.PrintDGV_Excel();
                // ToTable copies every column of the DataTable, not only the visible grid columns,
                // so hidden key columns are exported and the grid's header renames do not appear.
                printDGV.Print_DataGridView_Excel(dt.DefaultView.ToTable(), this.Text);
            }
            catch(Exception exc)
            {
                MessageBox.Show(exc.Message, "Errore nell'esportazione dati in Excel", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Checks only for a selection. Without a selected row it asks the user to pick one; with a
        /// selection it does nothing further.
        /// </summary>
        public override void Link()
        {
            if (dataGridView1.SelectedRows.Count == 0)
                MessageBox.Show("Selezionare una riga da collegare!", "Attenzione");
        }

        /// <summary>
        /// Rebuilds _textFilters from the search fields and applies it to the bound table's default
        /// view, then updates the row count in the title. Fields with an empty value are skipped.
        /// When all are empty, the filter becomes "" and every row shows again.
        /// </summary>
        private void searchgrid_TextChanged(List<field> fields)
        {
            try
            {
                DataTable dt = (DataTable)dataGridView1.DataSource;

                // Starts from an empty string, not null, so the filter is rebuilt from scratch on
                // every change.
                this._textFilters = "";
                bool firstFilter = true;

                foreach (field item in fields)
                {
                    if (item.Value.Length > 0)
                    {
                        // Clauses are joined with " and ", so a row must satisfy every filled
                        // field.
                        if (!firstFilter)
                            _textFilters += " and ";

                        // Text fields use a contains match with single quotes doubled and the
                        // value trimmed; the value x'y gives Field like '%x''y%'.
                        if (item.Type == typeof(string))
                            _textFilters += item.Field + " like '%" + item.Value.Replace("'", "''").Trim() + "%'";
                        else if (item.Type != typeof(DateTime))
                        {
                            // Other non-date fields compare for equality, with a comma turned into
                            // a point, so "12,5" becomes "Importo = 12.5".
                            _textFilters += item.Field + " = " + item.Value.Replace("'", "''").Replace(",", ".");
                        }
                        else
                            _textFilters += item.Field + " = '" + item.Value.ToString() + "'";

                        firstFilter = false;
                    }
                }

                // The count in the title comes from DefaultView.Count, which is the number of rows
                // left after filtering.
                dt.DefaultView.RowFilter = _textFilters;

                // caricamento numero occorrenze trovate
                this.Text = this.Text = Program.lastSelectedNode.ToUpper().Replace("ROOT", string.Empty) + " (occorrenze " + dt.DefaultView.Count.ToString() + ")";

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Ignores double-clicks when no row is selected, for example on the header of an empty
        /// grid, and otherwise opens the row for editing.
        /// </summary>
        private void dataGridView1_DoubleClick(object sender, EventArgs e)
        {
            if (dataGridView1.SelectedRows.Count > 0)
                this.apriInModifica();
        }

        /// <summary>
        /// Hands the grid to the shared Utilities.setGrid and resets
        /// Program.flgRichiestaSalvataggio to false.
        /// </summary>
        private void dataGridView1_FormLoadComplete(object sender, EventArgs e)
        {
            _utilities.setGrid(dataGridView1);
            Program.flgRichiestaSalvataggio = false;
        }

        /// <summary>
        /// Gives every column the same width, the grid width divided by the number of columns. With
        /// 607 pixels and 7 columns each gets 86, using integer division.
        /// </summary>
        private void setGrid()
        {
            for (int i = 0; i < dataGridView1.ColumnCount; i++)
            {
                dataGridView1.Columns[i].Width = (int)Convert.ToInt16(dataGridView1.Width / dataGridView1.ColumnCount);
            }
        }

        /// <summary>
        /// Builds the context menu for a list name. The existing items are cleared,
        /// gridMenuStrip.menustrip fills the menu and returns it through the out parameter, and
        /// each new item's Click is sent to functionStrip.
        /// </summary>
        private void activatedToolStrip(string nomeTabella)
        {
            gridMenuStrip gridmenustrip = new gridMenuStrip();
            // Clearing first removes the previous items and their handlers, so a second call does
            // not duplicate entries.
            contextMenuStrip1.Items.Clear();
            gridmenustrip.menustrip(nomeTabella, this.contextMenuStrip1, out contextMenuStrip1);
            foreach (ToolStripItem it in contextMenuStrip1.Items)
            {
                it.Click += new System.EventHandler(functionStrip);
            }
        }

        /// <summary>
        /// Handles a context-menu click by matching the item's ToString(), which for a
        /// ToolStripItem is its text. Most items open a detail form for the selected row in
        /// "modifica" mode. The print items open the print dialog instead, and the storno items
        /// first run blocking checks.
        /// </summary>
        private void functionStrip(object sender, EventArgs e)
        {
            // L'aggiornamento dei codici catastali non parte da una riga: dopo, la lista si ricarica
            if (sender.ToString() == "Aggiorna codici catastali") { if (new gridMenuStrip().AggiornamentoCodiciCatastali()) AggiornaGrid(_nomeTabella); return; }
            // Every item below needs a selected row. Without one the user is asked to select a
            // row.
            if (dataGridView1.SelectedRows.Count > 0)
            {
                childForm f = null;

                switch (sender.ToString())
                {
                    case "Nuovo Fornitore/Corrispondente":
                        // The fornitore form is opened with different flags for the anagrafica
                        // list and for the iscritti collegio list. With any other list the form
                        // stays null and nothing opens.
                        if (_nomeTabella == "gestione anagrafica")
                        {
                            f = new FrmFornitoriCorrispondenti(true, false, false);
                            f.GridChoice = _nomeTabella;
                            if (_utilities.formExistInParent(f))
                            {
                                f.Close();
                                f = new FrmFornitoriCorrispondenti(true, false, false);
                                f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                            }
                        }
                        else if (_nomeTabella == "gestione anagrafica iscritti collegio")
                        {
                            f = new FrmFornitoriCorrispondenti(true, true, false);
                            f.GridChoice = _nomeTabella;
                            if (_utilities.formExistInParent(f))
                            {
                                f.Close();
                                f = new FrmFornitoriCorrispondenti(true, true, false);
                                f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                            }
                        }
                        break;
                    case "Stampa Accertamento/Impegno provvisorio":
                    case "Stampa Accertamento/Impegno ordinario":
                    case "Stampa Storno Accertamento/Impegno ordinario":
                    case "Stampa Reversale/Mandato ordinario":
                    case "Stampa Storno Reversale/Mandato ordinario":
                        FrmDatiStampaMovimenti f1 = new FrmDatiStampaMovimenti();
                        // Reads the type and the id from the current row. TipoMovimento is
                        // trimmed, IdMovimento converted to int, and both go to the print dialog,
                        // which opens on its own. The form stays null, so the common opening code
                        // below is skipped.
                        f1.ShowForm("modifica", dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["TipoMovimento"].Value.ToString().Trim(), Convert.ToInt32(dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["IdMovimento"].Value), true, false, false);
                        break;
                    case "Nuova Reversale/Mandato ordinario":
                        f = new FrmReversaliMandatiOrdinari(true);
                        f.GridChoice = _nomeTabella;
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmReversaliMandatiOrdinari(true);
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "Storno Accertamento/Impegno ordinario":
                        // Only movements of type "A" are checked. Other types go straight to the
                        // storno form.
                        if (dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["TipoMovimento"].Value.ToString().Trim() == "A")
                        {
                            string idAccImp = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["IdMovimento"].Value.ToString();

                            // An accertamento is blocked when a reversale (R) on it is referenced
                            // as the ritenuta of a mandato (M).
                            DataTable dt = _dataInterface.returnData("Esercizio, Numero", "ReversaliMandati", "IdAccImp = " + idAccImp + " And TipoMovimento = 'R' And IdRevMand In (Select IdRevMandRitenuta From ReversaliMandati Where TipoMovimento = 'M')", "");
                            if (dt.Rows.Count != 0)
                            {
                                MessageBox.Show("Impossibile stornare direttamente un accertamento collegato a una reversale di ritenuta", "Storno Accertamento/Impegno ordinario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }

                            // It is also blocked when a reversale on it appears as IdRevSplitIVA
                            // in LinkMandRevSplitIVA. Either block shows a warning and returns
                            // before any form is built.
                            DataTable dtSplitIVA = _dataInterface.returnData("Esercizio, Numero", "ReversaliMandati", "IdAccImp = " + idAccImp + " And TipoMovimento = 'R' And IdRevMand In (Select IdRevSplitIVA From LinkMandRevSplitIVA)", "");
                            if (dtSplitIVA.Rows.Count != 0)
                            {
                                MessageBox.Show("Impossibile stornare direttamente un accertamento collegato a una reversale relativa alla scissione IVA", "Storno Accertamento/Impegno ordinario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }

                        f = new FrmStornoAccertamentiImpegniOrdinari(true, false, false);
                        f.GridChoice = _nomeTabella;
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmStornoAccertamentiImpegniOrdinari(true, false, false);
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "Annullamento Acc/Imp esercizi prec.":
                        // Repeats the two checks used for storno on type "A" rows, with messages
                        // worded for annullamento.
                        if (dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["TipoMovimento"].Value.ToString().Trim() == "A")
                        {
                            string idAccImp = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["IdMovimento"].Value.ToString();

                            DataTable dt = _dataInterface.returnData("Esercizio, Numero", "ReversaliMandati", "IdAccImp = " + idAccImp + " And TipoMovimento = 'R' And IdRevMand In (Select IdRevMandRitenuta From ReversaliMandati Where TipoMovimento = 'M')", "");
                            if (dt.Rows.Count != 0)
                            {
                                MessageBox.Show("Impossibile annullare un accertamento collegato a una reversale di ritenuta", "Annullamento Acc/Imp esercizi prec.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }

                            DataTable dtSplitIVA = _dataInterface.returnData("Esercizio, Numero", "ReversaliMandati", "IdAccImp = " + idAccImp + " And TipoMovimento = 'R' And IdRevMand In (Select IdRevSplitIVA From LinkMandRevSplitIVA)", "");
                            if (dtSplitIVA.Rows.Count != 0)
                            {
                                MessageBox.Show("Impossibile annullare un accertamento collegato a una reversale relativa alla scissione IVA", "Annullamento Acc/Imp esercizi prec.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        // Only movements from earlier years can be annulled. With annoAccesso N, a
                        // row of year N - 1 passes, while a row of year N or later is stopped.
                        if (Convert.ToInt32(dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["Esercizio"].Value) >= Program.annoAccesso)
                        {
                            MessageBox.Show("Impossibile annullare un movimento di competenza", "Annullamento Acc/Imp esercizi prec.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }

                        f = new FrmAnnullamentoAccImpResidui(true, false, false);
                        f.GridChoice = _nomeTabella;
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmAnnullamentoAccImpResidui(true, false, false);
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "Storno Accertamento/Impegno ordinario (quadratura)":
                        // Repeats the storno checks, then opens the storno form with its second
                        // flag set to true, which separates the quadratura variant from the plain
                        // storno.
                        if (dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["TipoMovimento"].Value.ToString().Trim() == "A")
                        {
                            string idAccImp = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["IdMovimento"].Value.ToString();

                            DataTable dt = _dataInterface.returnData("Esercizio, Numero", "ReversaliMandati", "IdAccImp = " + idAccImp + " And TipoMovimento = 'R' And IdRevMand In (Select IdRevMandRitenuta From ReversaliMandati Where TipoMovimento = 'M')", "");
                            if (dt.Rows.Count != 0)
                            {
                                MessageBox.Show("Impossibile stornare direttamente un accertamento collegato a una reversale di ritenuta", "Storno Accertamento/Impegno ordinario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }

                            DataTable dtSplitIVA = _dataInterface.returnData("Esercizio, Numero", "ReversaliMandati", "IdAccImp = " + idAccImp + " And TipoMovimento = 'R' And IdRevMand In (Select IdRevSplitIVA From LinkMandRevSplitIVA)", "");
                            if (dtSplitIVA.Rows.Count != 0)
                            {
                                MessageBox.Show("Impossibile stornare direttamente un accertamento collegato a una reversale relativa alla scissione IVA", "Storno Accertamento/Impegno ordinario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }

                        f = new FrmStornoAccertamentiImpegniOrdinari(true, true, false);
                        f.GridChoice = _nomeTabella;
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmStornoAccertamentiImpegniOrdinari(true, true, false);
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "Storno Reversale/Mandato ordinario":
                        // Only reversali (R) are checked. A reversale used as the ritenuta of a
                        // mandato, or listed as a split IVA reversale, cannot be reversed from
                        // here.
                        if (dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["TipoMovimento"].Value.ToString().Trim() == "R")
                        {
                            string idRevMand = dataGridView1.Rows[dataGridView1.CurrentRow.Index].Cells["IdMovimento"].Value.ToString();

                            DataTable dt = _dataInterface.returnData("Esercizio, Numero", "ReversaliMandati", "IdRevMandRitenuta = " + idRevMand + " And TipoMovimento = 'M'", "");
                            if (dt.Rows.Count != 0)
                            {
                                MessageBox.Show("Impossibile stornare direttamente una reversale di ritenuta", "Storno Reversale/Mandato ordinario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }

                            DataTable dtSplitIVA = _dataInterface.returnData("*", "LinkMandRevSplitIVA", "IdRevSplitIVA = " + idRevMand, "");
                            if (dtSplitIVA.Rows.Count != 0)
                            {
                                MessageBox.Show("Impossibile stornare direttamente una" + Environment.NewLine + "reversale relativa alla scissione IVA", "Storno Reversale/Mandato ordinario", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }

                        f = new FrmStornoReversaliMandatiOrdinari(true, false);
                        f.GridChoice = _nomeTabella;
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmStornoReversaliMandatiOrdinari(true, false);
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                    case "Consolidamento Variante al Bilancio":
                        // Opens the variante form with true, while the edit path in apriInModifica
                        // passes false.
                        f = new FrmVariantialBilancio(true);
                        f.GridChoice = _nomeTabella;
                        if (_utilities.formExistInParent(f))
                        {
                            f.Close();
                            f = new FrmVariantialBilancio(true);
                            f.GridChoice = Program.lastOpenedNodeInGrid.ToLower();
                        }
                        break;
                }
                // Same opening sequence as apriInModifica: "modifica" mode, dispose if ShowNewForm
                // refuses, then hand over the first selected row and dispose if Modifica returns
                // false.
                if (f != null)
                {
                    f.Modalita = "modifica";
                    // apro il dettaglio
                    if (!((mdiForm)MdiParent).ShowNewForm(f))
                        f.Dispose();
                    else
                        if (!f.Modifica(dataGridView1.SelectedRows[0])) f.Dispose();
                }
            }
            else
            {
                // Shown for every menu item except the catastali update, which returns earlier.
                MessageBox.Show("Selezionare una riga per accedere ai dati!", "Attenzione");
            }
        }

        /// <summary>
        /// Puts the grid back to fill the form and accept input; Search calls it before opening the
        /// dialog.
        /// </summary>
        private void ResetDockGrid()
        {
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.Enabled = true;
        }

        /// <summary>
        /// After each binding, colours storno rows for the two movement tables, told apart by the
        /// DataTable's TableName compared without regard to case. Other tables, or a source that is
        /// not a DataTable, are left unstyled.
        /// </summary>
        private void dataGridView1_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            if (!(dataGridView1.DataSource is DataTable))
                return;

            // Per colorare le righe in caso di movimenti storni
            if (((DataTable)dataGridView1.DataSource).TableName.Equals("EntityReversaleMandato", StringComparison.InvariantCultureIgnoreCase))
            {
                decimal Tot;

                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    // The four leftover components are each rounded to two decimals, with halves
                    // away from zero, before being added. So 0.004 + 0 + 0 + 0 gives 0.00 and the
                    // row counts as fully reversed.
                    Tot = Math.Round(Convert.ToDecimal(row.Cells["RimanenzaCompetenza"].Value), 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Convert.ToDecimal(row.Cells["RimanenzaPercentuale"].Value), 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Convert.ToDecimal(row.Cells["RimanenzaIva"].Value), 2, MidpointRounding.AwayFromZero) +
                        Math.Round(Convert.ToDecimal(row.Cells["RimanenzaSpese"].Value), 2, MidpointRounding.AwayFromZero);

                    // A total leftover of zero with a Totale of zero or more marks the whole
                    // movement as reversed: pink, with a tooltip on DataEmissione.
                    if (Tot == decimal.Zero && Convert.ToDecimal(row.Cells["Totale"].Value) >= decimal.Zero)
                    {
                        row.DefaultCellStyle.BackColor = Color.Pink;
                        row.Cells["DataEmissione"].ToolTipText = "Movimento stornato";
                    }
                    else if (Tot > decimal.Zero && Tot < Convert.ToDecimal(row.Cells["Totale"].Value))
                    {
                        row.DefaultCellStyle.BackColor = Color.Yellow;
                        row.Cells["DataEmissione"].ToolTipText = "Presenza storno parziale";
                    }
                }
            }
            // Per colorare le righe in caso di accertamenti/impegni stornati
            else if (((DataTable)dataGridView1.DataSource).TableName.Equals("EntityAccertamentoImpegno", StringComparison.InvariantCultureIgnoreCase))
            {
                foreach (DataGridViewRow row in dataGridView1.Rows)
                {
                    // Rows with nothing reversed stay uncoloured. TotaleStornato is compared by
                    // its absolute value, so a negative -500 against Totale 500 is pink (fully
                    // reversed), and -200 against 500 is yellow (partial).
                    if (Convert.ToDecimal(row.Cells["TotaleStornato"].Value) != decimal.Zero)
                    {
                        if (Math.Abs(Convert.ToDecimal(row.Cells["TotaleStornato"].Value)) != Convert.ToDecimal(row.Cells["Totale"].Value))
                        {
                            row.DefaultCellStyle.BackColor = Color.Yellow;
                            row.Cells["DataEmissione"].ToolTipText = "Presenza storno parziale";
                        }
                        else
                        {
                            row.DefaultCellStyle.BackColor = Color.Pink;
                            row.Cells["DataEmissione"].ToolTipText = "Movimento stornato";
                        }
                    }
                }
            }
        }
    }
}
