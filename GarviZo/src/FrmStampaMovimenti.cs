/*
 * Collects print filters, checks them, and then turns accounting movements into Crystal Reports
 * output. The filters are movement type, year range, number range, date range, and either a
 * supplier category or a range of search codes; option boxes choose stipendi, esattoriale or
 * ricevute printouts. Edit fills the two combos, and btnElaborazione_Click runs ControlloDati and
 * then Elabora. Elabora fills DataEntityThier.StampaMovimenti, calls EstraiDati and binds the
 * returned DataSet to a .rpt loaded from the PathReport setting. Each report is either printed on
 * the default printer or shown in a ReportViewer. The CheckedChanged handlers clear and disable
 * the option boxes and fields that do not apply to the chosen printout.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DataEntityThier;
using System.Configuration;
using ReportThier;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Drawing.Printing;
using PaperSize = CrystalDecisions.Shared.PaperSize;

namespace GarviZo
{
    public partial class FrmStampaMovimenti : GarviZo.childForm
    {
        /// <summary>
        /// Shared query helper for the form; returnData is called with a column list, a source, a
        /// filter and a sort, and returns a DataTable.
        /// </summary>
        DataInterface _dataInterface = new DataInterface();
        /// <summary>
        /// Helper that supplies IsDate for the date checks and normalize for the dates in the
        /// esattoriale flow query.
        /// </summary>
        UtilitiesSupport util = new UtilitiesSupport();

        public FrmStampaMovimenti()
        {
            InitializeComponent();
            // Replaces the designer's background colour with the RGB components held in Program,
            // so this form matches whatever colour those static values set.
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
        }

        /// <summary>
        /// Prepares the form for use and returns false if anything throws. The error is shown in a
        /// message box rather than passed on, so the caller only sees the boolean result.
        /// </summary>
        public override Boolean Edit()
        {
            try
            {
                // Both loaders wrap their errors in a new Exception with a prefix. The catch below
                // shows that prefixed text after its own heading.
                CaricaFunzioni();
                CaricaCboCategorie();
                // Direct printing is the starting default. Unticking any option box later sets it
                // back to false.
                ckInvioStampa.Checked = true;

                // Both branches leave ckRicevute visible and hide the receipt-date label and box.
                // Only the second branch also unticks ckRicevute. The date box appears only when a
                // ricevute option is ticked.
                if (Program.collegamTiIscritti)
                {
                    ckRicevute.Visible = true;
                    lblRicevute.Visible = false;
                    mskDataRicevute.Visible = false;
                }
                else
                {
                    ckRicevute.Visible = true;
                    ckRicevute.Checked = false;
                    lblRicevute.Visible = false;
                    mskDataRicevute.Visible = false;
                }                 
            }
            catch (Exception er)
            {
                // The heading names the step that failed, and the inner message follows on the
                // next line.
                String messaggio = "Inizializzazione form" + System.Environment.NewLine;
                MessageBox.Show(messaggio + er.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            finally
            {
            }

            return true;
        }

        /// <summary>
        /// Binds the movement-type combo to fixed code/description pairs, with code " " selected
        /// first. ControlloDati checks for that single-space key to mean "no type chosen". Elabora
        /// trims it to "" and then prints every non-provisional type.
        /// </summary>
        private void CaricaFunzioni()
        {
            try
            {
                // The DataSource is cleared before Items.Clear, because the Items collection
                // cannot be changed while a data source is bound.
                cboTipoMovimento.DataSource = null;
                cboTipoMovimento.Items.Clear();

                List<MyCollection> listaCollection = new List<MyCollection>();
                // The blank key is one space and not an empty string, because ControlloDati and
                // the CheckedChanged handlers compare SelectedValue with " ".
                listaCollection.Add(new MyCollection(" ", ""));
                listaCollection.Add(new MyCollection("A", "ACCERTAMENTI"));
                listaCollection.Add(new MyCollection("I", "IMPEGNI"));
                listaCollection.Add(new MyCollection("R", "REVERSALI"));
                listaCollection.Add(new MyCollection("M", "MANDATI"));
                listaCollection.Add(new MyCollection("SA", "STORNO ACCERTAMENTI"));
                listaCollection.Add(new MyCollection("SI", "STORNO IMPEGNI"));
                listaCollection.Add(new MyCollection("SR", "STORNO REVERSALI"));
                listaCollection.Add(new MyCollection("SM", "STORNO MANDATI"));
                // The four provisional codes PA, PI, LR and LM are printed only when chosen here.
                // They are not in the list Elabora uses when the type is blank.
                listaCollection.Add(new MyCollection("PA", "ACCERTAMENTI PROVVISORI"));
                listaCollection.Add(new MyCollection("PI", "IMPEGNI PROVVISORI"));
                listaCollection.Add(new MyCollection("LR", "REVERSALI PROVVISORIE"));
                listaCollection.Add(new MyCollection("LM", "MANDATI PROVVISORI"));

                // The items are MyCollection objects, and the combo reads their key and display
                // text through the ValueMember and DisplayMember property names.
                cboTipoMovimento.DataSource = listaCollection;
                cboTipoMovimento.ValueMember = "getkey";
                cboTipoMovimento.DisplayMember = "getValue";
                cboTipoMovimento.Refresh();

                cboTipoMovimento.SelectedIndex = 0;
            }
            catch (Exception er)
            {
                // Any failure while building the list is passed to Edit with this prefix, and Edit
                // shows it.
                throw new Exception("Errore sql nel caricamento elenco movimenti:" + System.Environment.NewLine + er.Message);
            }
        }

        /// <summary>
        /// Fills the supplier category combo from TabellaCategorieFornCorrisp for the selected year
        /// and entity, sorted by description. A leading empty entry means "no category filter".
        /// </summary>
        private void CaricaCboCategorie()
        {
            try
            {
                this.cboCategorie.Items.Clear();
                DataTable dtCateg = new DataTable();
                // The filter uses GlobalEnvironment's selected year and entity, while Elabora
                // takes these values from Program.annoAccesso and Program.idEnteAccessoLogIn.
                dtCateg = _dataInterface.returnData("Id, Categoria, Descrizione", "TabellaCategorieFornCorrisp", "Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " And IdEnte = " + GlobalEnvironment.IdEnteSelezionato, "Descrizione");
                List<MyCollection> listaCollection = new List<MyCollection>();
                // An empty key is what Elabora tests after Trim() to fall back to the search-code
                // range instead of a category id.
                listaCollection.Add(new MyCollection("", ""));
                foreach (DataRow dtMyRow in dtCateg.Rows)
                {
                    // The key is the row Id, and the text joins the trimmed code and description.
                    // For example, code "B1" with description "Servizi" shows as "B1 - Servizi".
                    listaCollection.Add(new MyCollection(dtMyRow["Id"], dtMyRow["Categoria"].ToString().Trim() + " - " + dtMyRow["Descrizione"].ToString().Trim()));
                }

                // The combo is bound, and the first entry (no category) is selected.
                cboCategorie.DataSource = listaCollection;
                cboCategorie.ValueMember = "getKey";
                cboCategorie.DisplayMember = "getValue";
                cboCategorie.SelectedIndex = 0;
            }
            catch (Exception er)
            {
                String messaggio = "Categorie" + "\r\n";
                throw new Exception(messaggio + er.Message);
            }
        }

        /// <summary>
        /// Checks the filter fields in a fixed order and stops at the first failure. On failure it
        /// shows a message, moves focus to the offending field when it has one, and returns false.
        /// Elabora runs only when every check passes.
        /// </summary>
        private Boolean ControlloDati()
        {
            // Rejects a request that selects nothing at all: blank type, both dates empty, and no
            // ricevute or riepilogo option ticked. An empty masked date reads as "  /  /", so
            // removing the slashes and trimming gives "". Ticking ckStipendi or ckEsattoriale
            // alone does not satisfy this test.
            if (cboTipoMovimento.SelectedValue.ToString() == " " && datamovimentoda.Text.Replace("/","").Trim() == "" && datamovimentoa.Text.Replace("/","").Trim() == "" && ckRicevute.Checked == false  &&  ckRiepRicevute.Checked == false && ckStampaRiepilogoStipendi.Checked == false && ckStampaRiepilogoEsattoriale.Checked == false)
            {
                MessageBox.Show("Selezionare un tipo movimento dal menù a tendina.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false ;
            }


            // Years are compared as trimmed text. "2021" against "2020" gives a positive result
            // and is rejected. An empty start always passes, but a filled start with an empty end
            // is rejected, because any text sorts after "".
            if (annoesercizioiniziale.Text.Trim().CompareTo(annoeserciziofinale.Text.Trim()) > 0)
            {
                MessageBox.Show("Controllare l'intervallo", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                annoesercizioiniziale.Focus();
                return false;
            }

            long numeroDa, numeroA;
            // Numbers are compared only when both parse as Int64. If either box is empty the check
            // is skipped, so a range open at one end is accepted.
            if (Int64.TryParse(numeroiniziale.Text.Trim(), out numeroDa) && Int64.TryParse(numerofinale.Text.Trim(), out numeroA) && numeroDa > numeroA)
            {
                MessageBox.Show("Controllare l'intervallo", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                numeroiniziale.Focus();
                return false;
            }

            // A date box is validated only when something was typed in it; an empty box means no
            // bound on that side.
            if (datamovimentoda.Text.Replace("/", "").Trim() != "" && util.IsDate(datamovimentoda.Text, true) == false)
            {
                MessageBox.Show("Data errata", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                datamovimentoda.Focus();
                return false;
            }

            if (datamovimentoa.Text.Replace("/", "").Trim() != "" && util.IsDate(datamovimentoa.Text, true) == false)
            {
                MessageBox.Show("Data errata", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                datamovimentoa.Focus();
                return false;
            }

            // Once both dates are known to be valid, they are parsed with the current culture and
            // compared. For example, 31/12/2023 against 01/01/2023 is rejected as an inverted
            // range.
            if (datamovimentoda.Text.Replace("/", "").Trim() != ""  &&  datamovimentoa.Text.Replace("/", "").Trim() != "")
            {
                if (Convert.ToDateTime(datamovimentoda.Text) > Convert.ToDateTime(datamovimentoa.Text))
                 {
                    MessageBox.Show("Controllare l'intervallo", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    datamovimentoda.Focus();
                    return false;
                }
            }

            // Search codes are compared as text in the same way as the years. An empty start is
            // accepted, and a filled start with an empty end is rejected.
            if (codicericercaDa.Text.Trim().CompareTo(codicericercaA.Text.Trim()) > 0)
            {
                MessageBox.Show("Intervallo errato", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                codicericercaDa.Focus();
                return false;
            }

            // Both ricevute printouts filter on mskDataRicevute alone, so that date must be valid
            // whenever either box is ticked.
            if (ckRicevute.Checked || ckRiepRicevute.Checked) 
            {
                if (util.IsDate(mskDataRicevute.Text, true) == false) 
                {
                    MessageBox.Show("Data errata", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    mskDataRicevute.Focus();
                    return false;
                }
            }

            // Both distinta printouts need a full date interval. The esattoriale distinta reads
            // both dates without checking them for empty values.
            if (ckStampaRiepilogoStipendi.Checked || ckStampaRiepilogoEsattoriale.Checked)
            {
                if (util.IsDate(datamovimentoda.Text, true) == false || util.IsDate(datamovimentoa.Text, true) == false)
                {
                    MessageBox.Show("Valorizzare l'intervallo delle date", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    datamovimentoda.Focus();
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Validation comes first, so Elabora can parse the masked fields with Convert without a
        /// second round of checks.
        /// </summary>
        private void btnElaborazione_Click(object sender, EventArgs e)
        {
            if (ControlloDati())
            {
               Elabora();
            }
        }

        /// <summary>
        /// Runs each ticked printout in a fixed order: stipendi/esattoriale detail, distinta,
        /// ricevute detail, ricevute summary. The plain movement listing runs only when no option
        /// box is ticked. One catch reports any error from any branch, and the cursor is reset in
        /// the finally block.
        /// </summary>
        private void Elabora()
        {

            // Records that the blank type was chosen. The preview loop sets the combo to each
            // printed type, and this flag lets the last step put it back to blank.
            bool elaboratuttimovimenti = false;

            try
            {
                #region Variabili in input al modulo di stampa
                this.Cursor = Cursors.WaitCursor;
                // Combo Tipologia Movimenti
                if ((cboTipoMovimento.SelectedValue.ToString().Trim() == ""))
                {
                    elaboratuttimovimenti = true;
                }

                String[] stampamovimenti ;
                // With no type chosen, the list holds the eight non-provisional codes, and each
                // one gets its own report in the default loop.
                if (cboTipoMovimento.SelectedValue.ToString().Trim() == "")
                {
                    stampamovimenti = new String[] { "A", "I", "SA", "SI", "R", "M", "SR", "SM" };
                }
                else 
                {stampamovimenti = new String[] { cboTipoMovimento.SelectedValue.ToString().ToUpper().Trim() };
                }
                  

                // Cartelle Stipendi ed Esattoriale
                if (ckStipendi.Checked || ckEsattoriale.Checked)
                {
                    // The category filter takes priority. The search-code range is used only when
                    // the category combo is on its empty entry.
                    String strWhere = "";
                    if (cboCategorie.SelectedValue.ToString().Trim() != "")
                        strWhere = " IdCategoriaFornCorrisp = " + cboCategorie.SelectedValue.ToString().Trim();
                    else
                    {
                        // Single quotes in the typed codes are doubled so they stay inside the SQL
                        // string literals.
                        strWhere = " CodiceRicerca >= '" + codicericercaDa.Text.Replace("'", "''") + "' and CodiceRicerca <= '" + codicericercaA.Text.Replace("'", "''") + "'";
                    }

                    // Each date that was filled in bounds the reversal/mandate emission date and
                    // is written as yyyy-MM-dd. For example, 05/03/2024 becomes '2024-03-05'.
                    if (datamovimentoda.Text.Replace("/", "").Trim() != "")
                        strWhere = strWhere + " and dbo.ReversaliMandati.DataEmissione >= '" + Convert.ToDateTime(datamovimentoda.Text).ToString("yyyy-MM-dd") + "'";
                    if (datamovimentoa.Text.Replace("/", "").Trim() != "")
                        strWhere = strWhere + " and dbo.ReversaliMandati.DataEmissione <= '" + Convert.ToDateTime(datamovimentoa.Text).ToString("yyyy-MM-dd") + "'";

                    // Each returned row pairs a reversal or mandate with the accertamento or
                    // impegno it is linked to. Rows are sorted by supplier code and then type, so
                    // the printouts come out grouped by supplier.
                    DataTable dtMovimenti = _dataInterface.returnData("dbo.ReversaliMandati.Esercizio, dbo.ReversaliMandati.TipoMovimento, dbo.ReversaliMandati.Numero, dbo.AccertamentiImpegni.Esercizio AS EsercizioAccImp, dbo.AccertamentiImpegni.TipoMovimento AS TipoMovimentoAccImp,dbo.AccertamentiImpegni.Numero AS NumeroAccimp", "dbo.ReversaliMandati INNER JOIN dbo.AccertamentiImpegni ON dbo.ReversaliMandati.IdAccImp = dbo.AccertamentiImpegni.IdAccImp LEFT OUTER JOIN dbo.ViewFornitoriCorrisp ON dbo.ReversaliMandati.IdFornCorrisp = dbo.ViewFornitoriCorrisp.IdFornCorrisp", strWhere, "CodiceRicerca, TipoMovimento");
                    if (dtMovimenti.Rows.Count > 0)
                    {

                        foreach (DataRow dtRow in dtMovimenti.Rows)
                        {

                            // For every row, two reports are printed, one after the other, using a
                            // single StampaMovimenti object. The first is for the linked
                            // accertamento/impegno and the second for the row's own
                            // reversal/mandate. The second pass keeps the date bounds set for the
                            // first.
                            DataEntityThier.StampaMovimenti cMovimenti = new DataEntityThier.StampaMovimenti();
                            cMovimenti.EsercizioCorrente = Program.annoAccesso;
                            cMovimenti.IdEnte = Program.idEnteAccessoLogIn;
                            //Legami....
                            cMovimenti.TipoMovimento = dtRow["TipoMovimento"].ToString().ToUpper().Trim() == "R" ? "A" : "I";
                            // From and to are set to the same year and number, so EstraiDati
                            // returns exactly the one linked movement. Type R maps to A and any
                            // other type maps to I.
                            cMovimenti.EsercizioDal = Convert.ToInt32(dtRow["EsercizioAccImp"].ToString());
                            cMovimenti.EsercizioAl = Convert.ToInt32(dtRow["EsercizioAccImp"].ToString());
                            cMovimenti.NumeroDal = Convert.ToInt32(dtRow["NumeroAccimp"].ToString());
                            cMovimenti.NumeroAl = Convert.ToInt32(dtRow["NumeroAccimp"].ToString());
                            if (datamovimentoda.Text.Replace("/", "").Trim() != "") cMovimenti.DataMovimentoDal = Convert.ToDateTime(datamovimentoda.Text);
                            if (datamovimentoa.Text.Replace("/", "").Trim() != "") cMovimenti.DataMovimentoAl = Convert.ToDateTime(datamovimentoa.Text);

                            // A report is produced only when EstraiDati returns a
                            // DettaglioMovimenti table with at least one row. Otherwise that step
                            // is skipped without any message.
                            DataSet dSetLegame = cMovimenti.EstraiDati();
                            if (dSetLegame.Tables["DettaglioMovimenti"] != null && dSetLegame.Tables["DettaglioMovimenti"].Rows.Count > 0)
                            {
                                ReportDocument cReportDocument = new ReportDocument();
                                // The report folder comes from the app setting whose key is
                                // Program.prefixTest followed by "PathReport". Changing the prefix
                                // switches which folder is used.
                                cReportDocument.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\MovimentiContabili.rpt");
                                cReportDocument.SetDataSource(dSetLegame);

                                // A new PrinterSettings starts with the system default printer, so
                                // this detail output always goes to the default printer. The
                                // output is printed whether or not ckInvioStampa is ticked.
                                PrinterSettings printerSet = new PrinterSettings();
                                cReportDocument.PrintOptions.PrinterName = printerSet.PrinterName;
                                cReportDocument.PrintOptions.PaperOrientation = PaperOrientation.Portrait;
                                cReportDocument.PrintOptions.PaperSize = PaperSize.PaperA4;

                                // One copy of the whole report is sent, uncollated. The document
                                // is disposed straight away because no viewer keeps it.
                                cReportDocument.PrintToPrinter(1, false, 0, 0);
                                cReportDocument.Dispose();
                            }

                            //Esattoriale per Stipendi
                            cMovimenti.TipoMovimento = dtRow["TipoMovimento"].ToString().Trim();
                            // The same object now points at the row's own reversal or mandate,
                            // using its own year, type and number.
                            cMovimenti.EsercizioDal = Convert.ToInt32(dtRow["Esercizio"].ToString());
                            cMovimenti.EsercizioAl = Convert.ToInt32(dtRow["Esercizio"].ToString());
                            cMovimenti.NumeroDal = Convert.ToInt32(dtRow["Numero"].ToString());
                            cMovimenti.NumeroAl = Convert.ToInt32(dtRow["Numero"].ToString());
                            // The first extraction's DataSet is released before it is replaced by
                            // the second one.
                            dSetLegame.Dispose();
                            dSetLegame = cMovimenti.EstraiDati();
                            if (dSetLegame.Tables["DettaglioMovimenti"] != null && dSetLegame.Tables["DettaglioMovimenti"].Rows.Count > 0)
                            {
                                ReportDocument cReportDocument = new ReportDocument();
                                cReportDocument.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\MovimentiContabili.rpt");
                                cReportDocument.SetDataSource(dSetLegame);

                                PrinterSettings printerSet = new PrinterSettings();
                                cReportDocument.PrintOptions.PrinterName = printerSet.PrinterName;
                                cReportDocument.PrintOptions.PaperOrientation = PaperOrientation.Portrait;
                                cReportDocument.PrintOptions.PaperSize = PaperSize.PaperA4;

                                cReportDocument.PrintToPrinter(1, false, 0, 0);
                                cReportDocument.Dispose();
                            }
                        }
                    }
                }

                // Distinta Stipendi o Esattoriale
                if (ckStampaRiepilogoStipendi.Checked || ckStampaRiepilogoEsattoriale.Checked)
                {
                    // The distinta is a single report for the whole interval, built from type
                    // "MR". It uses either the category id or the raw search-code range, which is
                    // passed without trimming.
                    DataEntityThier.StampaMovimenti cMovimenti = new DataEntityThier.StampaMovimenti();
                    if (cboCategorie.SelectedValue.ToString().Trim() != "")
                        cMovimenti.IdcategoriaForn1 = cboCategorie.SelectedValue.ToString().Trim();
                    else
                    {
                        cMovimenti.CodiceFornDa = codicericercaDa.Text;
                        cMovimenti.CodiceFornA = codicericercaA.Text;
                    }
                    cMovimenti.EsercizioCorrente = Program.annoAccesso;
                    cMovimenti.IdEnte = Program.idEnteAccessoLogIn;
                    cMovimenti.TipoMovimento = "MR";
                    if (annoesercizioiniziale.Text.Trim() != "") cMovimenti.EsercizioDal = Convert.ToInt32(annoesercizioiniziale.Text);
                    if (annoeserciziofinale.Text.Trim() != "") cMovimenti.EsercizioAl = Convert.ToInt32(annoeserciziofinale.Text);
                    if (numeroiniziale.Text.Trim() != "") cMovimenti.NumeroDal = Convert.ToInt32(numeroiniziale.Text);
                    if (numerofinale.Text.Trim() != "") cMovimenti.NumeroAl = Convert.ToInt32(numerofinale.Text);
                    if (datamovimentoda.Text.Replace("/", "").Trim() != "") cMovimenti.DataMovimentoDal = Convert.ToDateTime(datamovimentoda.Text);
                    if (datamovimentoa.Text.Replace("/", "").Trim() != "") cMovimenti.DataMovimentoAl = Convert.ToDateTime(datamovimentoa.Text);

                    // The year and number bounds are copied only when filled in. The handlers that
                    // tick the distinta options clear those fields, so normally only the dates and
                    // the supplier filter apply.
                    DataSet dSetLegame = cMovimenti.EstraiDati();
                    if (dSetLegame.Tables["DettaglioMovimenti"] != null && dSetLegame.Tables["DettaglioMovimenti"].Rows.Count > 0)
                    {
                        ReportDocument cReportDocument = new ReportDocument();
                        // The esattoriale distinta adds a second table, DistEsatMov. It holds flow
                        // records for the logged-in entity and year whose generation date lies in
                        // the chosen interval.
                        if (ckStampaRiepilogoEsattoriale.Checked)
                        {
                            cReportDocument.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\DistintaEsattoriale.rpt");

                            DataTable dtFlussiSiopeEnte = new DataTable();
                            // Both dates are parsed directly here, because ControlloDati requires
                            // both to be valid whenever this option is ticked.
                            dtFlussiSiopeEnte = _dataInterface.returnData("progOrdinativo as IdDettRevMand,AnnoCompetenza", " dbo.FlussiDistEsatMovimentiCoge", " IdEnte = " + Program.idEnteAccessoLogIn + " and Esercizio = " + Program.annoAccesso + " and dataGenerazioneOrdinativo >= '" + util.normalize(Convert.ToDateTime(datamovimentoda.Text).ToShortDateString(), "date") + "' and dataGenerazioneOrdinativo <= '" + util.normalize(Convert.ToDateTime(datamovimentoa.Text).ToShortDateString(), "date") + "'", "");
                            dtFlussiSiopeEnte.TableName = "DistEsatMov";
                            // A copy of the table is added under the name DistEsatMov, next to the
                            // tables from EstraiDati, so that one SetDataSource call binds both.
                            dSetLegame.Tables.Add(dtFlussiSiopeEnte.Copy());
                        }
                        else
                        {
                            cReportDocument.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\DistintaStipendi.rpt"); 
                        }




                        cReportDocument.SetDataSource(dSetLegame);
                        // The distinta is printed landscape. Without direct printing, it opens in
                        // a non-modal viewer, and the document is not disposed because the viewer
                        // keeps using it.
                        if (ckInvioStampa.Checked)
                        {
                            PrinterSettings printerSet = new PrinterSettings();
                            cReportDocument.PrintOptions.PrinterName = printerSet.PrinterName;
                            cReportDocument.PrintOptions.PaperOrientation = PaperOrientation.Landscape;
                            cReportDocument.PrintOptions.PaperSize = PaperSize.PaperA4;

                            cReportDocument.PrintToPrinter(1, false, 0, 0);
                            cReportDocument.Dispose();
                        }
                        else
                        {

                            // The viewer is titled with the combo text. The distinta handlers
                            // reset the combo to the blank entry, so the title is normally empty.
                            ReportViewer cReportViewer = new ReportViewer(cReportDocument);

                            cReportViewer.Text = cboTipoMovimento.Text;
                            cReportViewer.Show();
                        }

                    }
                   

                }

                // Stampa Distinta da Ricevute
                if (ckRicevute.Checked)
                {
                    // The filter string first ends the main query with the receipt-accounting
                    // date. It then appends a UNION ALL with reversal/mandate storni accounted on
                    // that same date. The second SELECT must list six columns that match the main
                    // column list in order and type. The acc/imp columns are filled with 0 and ''
                    // because storni carry no link here.
                    String strWhere = "";
                    strWhere = " ViM.DataContabilizzazione = '" + Convert.ToDateTime(mskDataRicevute.Text).ToString("yyyy-MM-dd") + "'" +
                    
                    // 12/09/2012 - INIZIO   Aggiunto lo storno di reversale La UNION ALL e le colonne

                    "    Union All Select dbo.ReversaliMandatiStorno.Esercizio, dbo.ReversaliMandatiStorno.TipoMovimento, dbo.ReversaliMandatiStorno.Numero, 0 AS EsercizioAccImp, '' AS TipoMovimentoAccImp,  0 AS NumeroAccimp From dbo.ReversaliMandatiStorno " + 
                    " Inner Join " +
                    " ViewMovimentiContabilizzazioneRicevute ViM on ViM.AnnoOrdinativo = dbo.ReversaliMandatiStorno.Esercizio and " + 
                    " ViM.TipoOrdinativo = dbo.ReversaliMandatiStorno.TipoMovimento and Vim.NumeroOrdinativo = dbo.ReversaliMandatiStorno.Numero " + 

                    " where ViM.DataContabilizzazione = '" + Convert.ToDateTime(mskDataRicevute.Text).ToString("yyyy-MM-dd") + "' ";

                    // 12/09/2012 - FINE

                    DataTable dtMovimenti = _dataInterface.returnData("dbo.ReversaliMandati.Esercizio, dbo.ReversaliMandati.TipoMovimento, dbo.ReversaliMandati.Numero, dbo.AccertamentiImpegni.Esercizio AS EsercizioAccImp, dbo.AccertamentiImpegni.TipoMovimento AS TipoMovimentoAccImp,dbo.AccertamentiImpegni.Numero AS NumeroAccimp", "dbo.ReversaliMandati INNER JOIN dbo.AccertamentiImpegni ON dbo.ReversaliMandati.IdAccImp = dbo.AccertamentiImpegni.IdAccImp " +
                        "Inner Join  ViewMovimentiContabilizzazioneRicevute ViM on ViM.AnnoOrdinativo = dbo.ReversaliMandati.Esercizio and  ViM.TipoOrdinativo = dbo.ReversaliMandati.TipoMovimento and Vim.NumeroOrdinativo = dbo.ReversaliMandati.Numero", strWhere, "TipoMovimento, Numero");

                    if (dtMovimenti.Rows.Count > 0)
                    {

                        // dSetLegameRicevute collects the merged rows of every extraction for the
                        // chosen date. All of them are printed together as one report.
                        DataSet dSetLegameRicevute = new DataSet();
                        DataSet dSetLegame = new DataSet();
                        DataEntityThier.StampaMovimenti cMovimenti = new DataEntityThier.StampaMovimenti();

                        // Legame con accertamento di cassa
                        cMovimenti.EsercizioCorrente = Program.annoAccesso;
                        cMovimenti.IdEnte = Program.idEnteAccessoLogIn;
                        cMovimenti.TipoMovimento = "A" ;
                        // The seed extraction uses type A, year 9999 and number 0. The later Merge
                        // calls and the final row count rely on it returning the
                        // DettaglioMovimenti, Movimenti and Fornitori tables.
                        cMovimenti.EsercizioDal = 9999;
                        cMovimenti.EsercizioAl = 9999;
                        cMovimenti.NumeroDal = 0;
                        cMovimenti.NumeroAl = 0 ;
                        dSetLegameRicevute = cMovimenti.EstraiDati();

                        // Rows arrive sorted by type and number, so each reversal's linked
                        // accertamento goes into the merged set before the reversal's own data.
                        foreach (DataRow dtRow in dtMovimenti.Rows)
                        {
                            if(dtRow["TipoMovimento"].ToString().ToUpper().Trim()=="R")
                            {
                                cMovimenti.EsercizioCorrente = Program.annoAccesso;
                                cMovimenti.IdEnte = Program.idEnteAccessoLogIn;
                                // Inside this branch the type is always R, so the ternary always
                                // gives A. Both date bounds are set to the receipt date, so only
                                // that day's part of the accertamento is extracted.
                                cMovimenti.TipoMovimento = dtRow["TipoMovimento"].ToString().ToUpper().Trim() == "R" ? "A" : "SA";
                                cMovimenti.EsercizioDal = Convert.ToInt32(dtRow["EsercizioAccImp"].ToString());
                                cMovimenti.EsercizioAl = Convert.ToInt32(dtRow["EsercizioAccImp"].ToString());
                                cMovimenti.NumeroDal = Convert.ToInt32(dtRow["NumeroAccimp"].ToString());
                                cMovimenti.NumeroAl = Convert.ToInt32(dtRow["NumeroAccimp"].ToString());
                                cMovimenti.DataMovimentoDal = Convert.ToDateTime(mskDataRicevute.Text);
                                cMovimenti.DataMovimentoAl = Convert.ToDateTime(mskDataRicevute.Text);

                                dSetLegame = cMovimenti.EstraiDati();
                                if (dSetLegame.Tables["DettaglioMovimenti"] != null && dSetLegame.Tables["DettaglioMovimenti"].Rows.Count > 0)
                                {
                                    // All three tables are merged together, so the detail lines,
                                    // movements and suppliers in the combined DataSet stay
                                    // consistent with each other.
                                    dSetLegameRicevute.Tables["DettaglioMovimenti"].Merge(dSetLegame.Tables["DettaglioMovimenti"]);
                                    dSetLegameRicevute.Tables["Movimenti"].Merge(dSetLegame.Tables["Movimenti"]);
                                    dSetLegameRicevute.Tables["Fornitori"].Merge(dSetLegame.Tables["Fornitori"]);
                                }                    
                            }

                            // Il movimento che ha contabilizzato la ricevuta
                            cMovimenti.TipoMovimento = dtRow["TipoMovimento"].ToString().Trim();
                            // For every row, including mandates and storni, the movement that
                            // accounted the receipt is extracted with its own year, type and
                            // number. The receipt date bounds set earlier stay in force.
                            cMovimenti.EsercizioDal = Convert.ToInt32(dtRow["Esercizio"].ToString());
                            cMovimenti.EsercizioAl = Convert.ToInt32(dtRow["Esercizio"].ToString());
                            cMovimenti.NumeroDal = Convert.ToInt32(dtRow["Numero"].ToString());
                            cMovimenti.NumeroAl = Convert.ToInt32(dtRow["Numero"].ToString());

                            dSetLegame = cMovimenti.EstraiDati();
                            if (dSetLegame.Tables["DettaglioMovimenti"] != null && dSetLegame.Tables["DettaglioMovimenti"].Rows.Count > 0)
                            {
                                dSetLegameRicevute.Tables["DettaglioMovimenti"].Merge(dSetLegame.Tables["DettaglioMovimenti"]);
                                dSetLegameRicevute.Tables["Movimenti"].Merge(dSetLegame.Tables["Movimenti"]);
                                dSetLegameRicevute.Tables["Fornitori"].Merge(dSetLegame.Tables["Fornitori"]);
                            }                    
                        }


                        // The report is produced only when at least one merged detail row exists.
                        // Otherwise nothing is printed or shown.
                        if (dSetLegameRicevute.Tables["DettaglioMovimenti"].Rows.Count > 0)
                        {
                                  ReportDocument cReportDocument = new ReportDocument();
                                cReportDocument.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\MovimentiContabili.rpt");
                                cReportDocument.SetDataSource(dSetLegameRicevute);
                                // The OrdineMov formula is overwritten so that A and R evaluate to
                                // 0 and SR to 1.
                                cReportDocument.DataDefinition.FormulaFields["OrdineMov"].Text = "if {Movimenti.TipoMovimento} = 'A' then 0 else if { Movimenti.TipoMovimento} = 'R' then 0 else if { Movimenti.TipoMovimento} = 'SR' then 1 "; 

                                if (ckInvioStampa.Checked)
                                {
                                    PrinterSettings printerSet = new PrinterSettings();
                                    cReportDocument.PrintOptions.PrinterName = printerSet.PrinterName;
                                    cReportDocument.PrintOptions.PaperOrientation = PaperOrientation.Portrait;
                                    cReportDocument.PrintOptions.PaperSize = PaperSize.PaperA4;

                                    cReportDocument.PrintToPrinter(1, false, 0, 0);
                                    cReportDocument.Dispose();
                                }
                                else
                                {

                                    ReportViewer cReportViewer = new ReportViewer(cReportDocument);
                                    cReportViewer.Text = cboTipoMovimento.Text;
                                    // This viewer is opened modally, unlike the other viewers in
                                    // this method. Elabora therefore waits until it is closed
                                    // before going on to the summary printout.
                                    cReportViewer.ShowDialog();
                                }
                        }
                    }
                }


                // Stampa Riepilogo Ricevute
                if (ckRiepRicevute.Checked)
                {
                    // The summary uses a flat table and not EstraiDati. Both halves of the UNION
                    // ALL return twelve columns in the same order: the ordinativo, payment form,
                    // supplier, reference movement and an amount.
                    String strWhere = "";
                    // For storni, the Rif columns hold the reversal or mandate being reversed
                    // rather than an accertamento/impegno. Importo adds up the storno's detail
                    // competenza, and isnull gives 0 when there are no detail rows.
                    strWhere = " ViM.DataContabilizzazione = '" + Convert.ToDateTime(mskDataRicevute.Text).ToString("yyyy-MM-dd") + "'" +

                     // 12/09/2012 - INIZIO   Aggiunto lo storno di reversale La UNION ALL e le colonne

                    "    Union All SELECT dbo.ReversaliMandatiStorno.Esercizio, dbo.ReversaliMandatiStorno.TipoMovimento, dbo.ReversaliMandatiStorno.Numero," +
                    "dbo.ReversaliMandatiStorno.DataEmissione, dbo.TabellaFormePagamento.IdFormePagamento, dbo.TabellaFormePagamento.Descrizione," +
                        "dbo.ViewFornitoriCorrisp.CodiceRicerca, dbo.ViewFornitoriCorrisp.Denominazione," +
                       "dbo.ReversaliMandati.Esercizio as RifAnno, dbo.ReversaliMandati.TipoMovimento as RifTipo, dbo.ReversaliMandati.Numero as RifNumero," +

                       "isnull((Select sum(competenza) from DettaglioReversaliMandatiStorno where DettaglioReversaliMandatiStorno.idrevMandStorno = dbo.ReversaliMandatiStorno.IdrevMandStorno ),0) as Importo" +

                       " FROM dbo.ReversaliMandatiStorno INNER JOIN dbo.ReversaliMandati ON dbo.ReversaliMandatiStorno.IdRevMand = dbo.ReversaliMandati.IdRevMand " +
                       " INNER JOIN dbo.TabellaFormePagamento ON dbo.ReversaliMandatiStorno.IdFormePagRisc = dbo.TabellaFormePagamento.IdFormePagamento AND dbo.ReversaliMandatiStorno.Esercizio = dbo.TabellaFormePagamento.Esercizio AND dbo.ReversaliMandatiStorno.IdEnte = dbo.TabellaFormePagamento.IdEnte LEFT OUTER JOIN dbo.ViewFornitoriCorrisp ON dbo.ReversaliMandatiStorno.IdFornCorrisp = dbo.ViewFornitoriCorrisp.IdFornCorrisp  " +
                    
                    
                    " Inner Join  ViewMovimentiContabilizzazioneRicevute ViM on ViM.AnnoOrdinativo = dbo.ReversaliMandatiStorno.Esercizio and  ViM.TipoOrdinativo = dbo.ReversaliMandatiStorno.TipoMovimento and Vim.NumeroOrdinativo = dbo.ReversaliMandatiStorno.Numero " + 


                        " where ViM.DataContabilizzazione = '" + Convert.ToDateTime(mskDataRicevute.Text).ToString("yyyy-MM-dd") + "' ";

                    // 12/09/2012 - FINE

                    DataTable dtMovimenti = _dataInterface.returnData("dbo.ReversaliMandati.Esercizio, dbo.ReversaliMandati.TipoMovimento, dbo.ReversaliMandati.Numero, dbo.ReversaliMandati.DataEmissione, " +
                        "dbo.TabellaFormePagamento.IdFormePagamento, dbo.TabellaFormePagamento.Descrizione, dbo.ViewFornitoriCorrisp.CodiceRicerca, dbo.ViewFornitoriCorrisp.Denominazione, " +
                       "dbo.AccertamentiImpegni.Esercizio as RifAnno, dbo.AccertamentiImpegni.TipoMovimento as RifTipo, dbo.AccertamentiImpegni.Numero as RifNumero, " +
                       "isnull((Select sum(competenza) from DettaglioReversaliMandati where DettaglioReversaliMandati.idrevMand = dbo.ReversaliMandati.IdrevMand ), 0) as Importo " +
                       "", 

                        "dbo.ReversaliMandati INNER JOIN " +
                        "dbo.AccertamentiImpegni ON dbo.ReversaliMandati.IdAccImp = dbo.AccertamentiImpegni.IdAccImp INNER JOIN " +
                        "dbo.ViewFornitoriCorrisp ON dbo.ReversaliMandati.IdFornCorrisp = dbo.ViewFornitoriCorrisp.IdFornCorrisp INNER JOIN " +
                        "dbo.TabellaFormePagamento ON dbo.ReversaliMandati.IdFormePagRisc = dbo.TabellaFormePagamento.IdFormePagamento AND dbo.ReversaliMandati.Esercizio = dbo.TabellaFormePagamento.Esercizio AND dbo.ReversaliMandati.IdEnte = dbo.TabellaFormePagamento.IdEnte "+
                        "Inner Join ViewMovimentiContabilizzazioneRicevute ViM on ViM.AnnoOrdinativo = dbo.ReversaliMandati.Esercizio and ViM.TipoOrdinativo = dbo.ReversaliMandati.TipoMovimento and Vim.NumeroOrdinativo = dbo.ReversaliMandati.Numero", 
                        strWhere, "TipoMovimento, Numero");

                    // The result table is renamed before it is bound with SetDataSource.
                    dtMovimenti.TableName = "ElencoMovimentiRicevute";

                    if (dtMovimenti.Rows.Count > 0)
                    {
                        ReportDocument cReportDocument = new ReportDocument();
                        cReportDocument.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\RiepilogoContabilizzazioneRicevute.rpt");
                        cReportDocument.SetDataSource(dtMovimenti);

                        // The formula values are Crystal string literals, so they are wrapped in
                        // single quotes, and quotes inside the entity name are doubled. For
                        // example, the name D'Aosta becomes 'D''Aosta'.
                        cReportDocument.DataDefinition.FormulaFields["DenominazioneEnte"].Text = "'" + Program.denominazioneSede.ToString().Replace("'", "''") + "'";
                        // The report heading gets the receipt date in the current culture's short
                        // date format.
                        cReportDocument.DataDefinition.FormulaFields["DataAl"].Text = "'" + Convert.ToDateTime(mskDataRicevute.Text).ToShortDateString() + "'";
                        cReportDocument.DataDefinition.FormulaFields["Esercizio"].Text = "'" + Program.annoAccesso.ToString() + "'";

                        // Like the distinta, the summary prints landscape and opens in a non-modal
                        // viewer when direct printing is off.
                        if (ckInvioStampa.Checked)
                        {
                            PrinterSettings printerSet = new PrinterSettings();
                            cReportDocument.PrintOptions.PrinterName = printerSet.PrinterName;
                            cReportDocument.PrintOptions.PaperOrientation = PaperOrientation.Landscape;
                            cReportDocument.PrintOptions.PaperSize = PaperSize.PaperA4;

                            cReportDocument.PrintToPrinter(1, false, 0, 0);
                            cReportDocument.Dispose();
                        }
                        else
                        {

                            ReportViewer cReportViewer = new ReportViewer(cReportDocument);
                            cReportViewer.Text = cboTipoMovimento.Text;
                            cReportViewer.Show();
                        }

                    }

                }
                #endregion

                // The plain movement listing runs only when no option box is ticked, so the option
                // printouts never add these per-type reports on top.
                if (ckStipendi.Checked == false && ckEsattoriale.Checked == false && ckRiepRicevute.Checked == false && ckRicevute.Checked == false && ckStampaRiepilogoStipendi.Checked == false && ckStampaRiepilogoEsattoriale.Checked == false)
                {
                    // Each type gets its own StampaMovimenti, extraction and report. A blank type
                    // selection therefore produces up to eight separate outputs.
                    foreach (String tipomovimento in stampamovimenti)
                    {
                        #region stampa movimenti contabili
                        DataEntityThier.StampaMovimenti cMovimenti = new DataEntityThier.StampaMovimenti();
                        cMovimenti.EsercizioCorrente = Program.annoAccesso;
                        cMovimenti.IdEnte = Program.idEnteAccessoLogIn;
                        cMovimenti.TipoMovimento = tipomovimento;

                        cMovimenti.CodiceFornDa = codicericercaDa.Text.Trim();
                        cMovimenti.CodiceFornA = codicericercaA.Text.Trim();
                        // The category is passed even when empty, along with both trimmed codes.
                        // EstraiDati receives the category and the code range together, unlike the
                        // distinta, which uses one or the other.
                        cMovimenti.IdcategoriaForn1 = cboCategorie.SelectedValue.ToString().Trim();
                        if (annoesercizioiniziale.Text.Trim() != "") cMovimenti.EsercizioDal = Convert.ToInt32(annoesercizioiniziale.Text);
                        if (annoeserciziofinale.Text.Trim() != "") cMovimenti.EsercizioAl = Convert.ToInt32(annoeserciziofinale.Text);
                        if (numeroiniziale.Text.Trim() != "") cMovimenti.NumeroDal = Convert.ToInt32(numeroiniziale.Text);
                        if (numerofinale.Text.Trim() != "") cMovimenti.NumeroAl = Convert.ToInt32(numerofinale.Text);
                        if (datamovimentoda.Text.Replace("/", "").Trim() != "") cMovimenti.DataMovimentoDal = Convert.ToDateTime(datamovimentoda.Text);
                        if (datamovimentoa.Text.Replace("/", "").Trim() != "") cMovimenti.DataMovimentoAl = Convert.ToDateTime(datamovimentoa.Text);

                        System.Data.DataSet dSetStampaMovimenti = cMovimenti.EstraiDati();

                        if (dSetStampaMovimenti.Tables["DettaglioMovimenti"] != null && dSetStampaMovimenti.Tables["DettaglioMovimenti"].Rows.Count > 0)
                        {
                            ReportDocument cReportDocument = new ReportDocument();
                            cReportDocument.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\MovimentiContabili.rpt");
                            cReportDocument.SetDataSource(dSetStampaMovimenti);

                            if (ckInvioStampa.Checked)
                            {
                                PrinterSettings printerSet = new PrinterSettings();
                                cReportDocument.PrintOptions.PrinterName = printerSet.PrinterName;
                                cReportDocument.PrintOptions.PaperOrientation = PaperOrientation.Portrait;
                                cReportDocument.PrintOptions.PaperSize = PaperSize.PaperA4;

                                cReportDocument.PrintToPrinter(1, false, 0, 0);
                                cReportDocument.Dispose();
                            }
                            else
                            {

                                ReportViewer cReportViewer = new ReportViewer(cReportDocument);
                                // The combo is set to the type being printed so that the viewer
                                // title shows its description. For example, type "SR" gives the
                                // title "STORNO REVERSALI".
                                cboTipoMovimento.SelectedValue = tipomovimento;
                                cReportViewer.Text = cboTipoMovimento.Text;
                                cReportViewer.Show();
                            }

                        }
                        #endregion
                    }
                }

                // After the loop, the blank entry is selected again so the form looks the way the
                // user left it.
                if (elaboratuttimovimenti) cboTipoMovimento.SelectedValue = " ";



                // The success message appears only for the stipendi, esattoriale, ricevute detail
                // and distinta options. It does not appear for the ricevute summary or the plain
                // listing.
                if (ckStipendi.Checked || ckEsattoriale.Checked || ckRicevute.Checked || ckStampaRiepilogoStipendi.Checked || ckStampaRiepilogoEsattoriale.Checked)
                   MessageBox.Show("Stampa eseguita con successo", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception er)
            {
                // Query, conversion and report errors from any branch end here, and only their
                // message text is shown. Reports already printed before the error stay printed.
                MessageBox.Show(er.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // The cursor is reset even after an error, because it was changed at the start of
                // the try block.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Sets up the MDI parent's main toolbar for this form: everything is disabled, then close,
        /// print and help are enabled again. MdiParent must be an mdiForm, or the cast throws.
        /// </summary>
        public override void setToolBarButtons()
        {
            // Every item is disabled first, so toolbar buttons not named below stay off while this
            // form is active.
            foreach (ToolStripItem tool in ((mdiForm)this.MdiParent).ToolStripPrincipale.Items)
            {
                tool.Enabled = false;
            }

            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = false;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;

            // Whether btnElaborazione is enabled depends on the user's roles, checked for the
            // "chiusura mensile" function.
            LevelSecurityUser cSecurity = new LevelSecurityUser("chiusura mensile", Program.userRoles, true);
            this.btnElaborazione.Enabled = cSecurity.UserEnable;
        }

        /// <summary>
        /// Ticking stipendi detail resets the type and the year/number filters and locks them. It
        /// forces direct printing and locks that box too, and clears and disables the three other
        /// stipendi/esattoriale boxes. Unticking re-enables those fields and boxes and turns direct
        /// printing off.
        /// </summary>
        private void ckStipendi_CheckedChanged(object sender, EventArgs e)
        {
            if (ckStipendi.Checked)
            {
                // Resetting to " " makes Elabora build its type list as all types, and blank
                // ranges are what the stipendi query expects.
                cboTipoMovimento.SelectedValue = " ";
                annoesercizioiniziale.Text = "";
                annoeserciziofinale.Enabled = false;
                annoeserciziofinale.Text = "";
                numeroiniziale.Text = "";
                numerofinale.Text = "";
                annoeserciziofinale.Enabled = annoesercizioiniziale.Enabled = numeroiniziale.Enabled = numerofinale.Enabled = cboTipoMovimento.Enabled = false;
                // Direct printing is forced on and locked, because the stipendi/esattoriale detail
                // loop prints straight to the printer and never opens a viewer.
                ckInvioStampa.Checked = true;
                ckInvioStampa.Enabled = false;
                // Changing Checked on another box raises that box's own handler when the value
                // actually changes. The order of these assignments therefore decides which fields
                // end up enabled.
                ckStampaRiepilogoStipendi.Checked = ckStampaRiepilogoStipendi.Enabled = false;
                ckEsattoriale.Checked = ckEsattoriale.Enabled = false;
                ckStampaRiepilogoEsattoriale.Checked = ckStampaRiepilogoEsattoriale.Enabled = false;
            }
            else
            {
                // The dates, category and search codes are left as they are in both branches; this
                // handler only toggles the type, year and number fields.
                annoeserciziofinale.Enabled = annoesercizioiniziale.Enabled = numeroiniziale.Enabled = numerofinale.Enabled = cboTipoMovimento.Enabled = true;
                ckInvioStampa.Checked = false;
                ckInvioStampa.Enabled = true;
                ckStampaRiepilogoStipendi.Checked = false;
                ckStampaRiepilogoStipendi.Enabled = true;
                ckEsattoriale.Checked = ckStampaRiepilogoEsattoriale.Checked = false;
                ckEsattoriale.Enabled = ckStampaRiepilogoEsattoriale.Enabled = true;
            }
        }

        /// <summary>
        /// Ticking ricevute detail disables every filter except the receipt date, which becomes
        /// visible, and clears and disables all other option boxes. The outer test ignores changes
        /// while ckRiepRicevute is ticked, so the two ricevute boxes cannot undo each other's
        /// setup.
        /// </summary>
        private void ckRicevute_CheckedChanged(object sender, EventArgs e)
        {
            if (ckRiepRicevute.Checked == false) 
            {             
                if (ckRicevute.Checked)
                {
                    cboTipoMovimento.SelectedValue = " ";
                    annoesercizioiniziale.Text = "";
                    annoeserciziofinale.Enabled = false;
                    annoeserciziofinale.Text = "";
                    numeroiniziale.Text = "";
                    numerofinale.Text = "";
                    // The category and search-code fields are disabled too, because the ricevute
                    // query filters only on the accounting date.
                    annoeserciziofinale.Enabled = annoesercizioiniziale.Enabled = numeroiniziale.Enabled = numerofinale.Enabled = cboTipoMovimento.Enabled = cboCategorie.Enabled = false;
                    codicericercaA.Enabled = codicericercaDa.Enabled = false;
                    datamovimentoa.Enabled = datamovimentoda.Enabled = false;
                    // The receipt date is shown only while a ricevute option is ticked. It is the
                    // value ControlloDati checks and both ricevute queries use.
                    lblRicevute.Visible = true;
                    mskDataRicevute.Visible = true;
                    // Unticking stipendi here can run that handler's else branch, which enables
                    // the type, year and number fields again.
                    ckStipendi.Checked = false;
                    ckStipendi.Enabled = false;
                    ckEsattoriale.Checked = false;
                    ckEsattoriale.Enabled = false;
                    ckStampaRiepilogoStipendi.Checked = ckStampaRiepilogoStipendi.Enabled = false;
                    ckStampaRiepilogoEsattoriale.Checked = ckStampaRiepilogoEsattoriale.Enabled = false;
                    ckRiepRicevute.Checked = false;
                    ckRiepRicevute.Enabled = false;                
                }
                else
                {
                    // Unticking restores every filter, hides the receipt date and re-enables all
                    // option boxes, each left unticked.
                    annoeserciziofinale.Enabled = annoesercizioiniziale.Enabled = numeroiniziale.Enabled = numerofinale.Enabled = cboTipoMovimento.Enabled = cboCategorie.Enabled = true;
                    codicericercaA.Enabled = codicericercaDa.Enabled = true;
                    datamovimentoa.Enabled = datamovimentoda.Enabled = true;
                    lblRicevute.Visible = false;
                    mskDataRicevute.Visible = false;   
                    ckStipendi.Checked = false;
                    ckStipendi.Enabled = true;
                    ckEsattoriale.Checked = false;
                    ckEsattoriale.Enabled = true;
                    ckRiepRicevute.Checked = false;
                    ckRiepRicevute.Enabled = true;
                    ckStampaRiepilogoStipendi.Checked = false;
                    ckStampaRiepilogoStipendi.Enabled = true;
                    ckStampaRiepilogoEsattoriale.Checked = false;
                    ckStampaRiepilogoEsattoriale.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Mirrors the ricevute detail handler for the summary box. It acts only while ckRicevute
        /// is unticked, and it disables and clears ckRicevute when ticked.
        /// </summary>
        private void ckRiepRicevute_CheckedChanged(object sender, EventArgs e)
        {
            if (ckRicevute.Checked == false)
            {             
                if (ckRiepRicevute.Checked)
                {
                    cboTipoMovimento.SelectedValue = " ";
                    annoesercizioiniziale.Text = "";
                    annoeserciziofinale.Enabled = false;
                    annoeserciziofinale.Text = "";
                    numeroiniziale.Text = "";
                    numerofinale.Text = "";
                    annoeserciziofinale.Enabled = annoesercizioiniziale.Enabled = numeroiniziale.Enabled = numerofinale.Enabled = cboTipoMovimento.Enabled = cboCategorie.Enabled = false;
                    codicericercaA.Enabled = codicericercaDa.Enabled = false;
                    datamovimentoa.Enabled = datamovimentoda.Enabled = false;
                    lblRicevute.Visible = true;
                    mskDataRicevute.Visible = true;
                    ckStipendi.Checked = false;
                    ckStipendi.Enabled = false;
                    ckEsattoriale.Checked = false;
                    ckEsattoriale.Enabled = false;
                    ckStampaRiepilogoStipendi.Checked = ckStampaRiepilogoStipendi.Enabled = false;
                    ckStampaRiepilogoEsattoriale.Checked = ckStampaRiepilogoEsattoriale.Enabled = false;
                    // Ticking the summary locks out the detail box. Without this, both ricevute
                    // printouts could be ticked at the same time.
                    ckRicevute.Checked = false;
                    ckRicevute.Enabled = false;
                }
                else
                {
                    annoeserciziofinale.Enabled = annoesercizioiniziale.Enabled = numeroiniziale.Enabled = numerofinale.Enabled = cboTipoMovimento.Enabled = cboCategorie.Enabled = true;
                    codicericercaA.Enabled = codicericercaDa.Enabled = true;
                    datamovimentoa.Enabled = datamovimentoda.Enabled = true;
                    lblRicevute.Visible = false;
                    mskDataRicevute.Visible = false;
                    ckStipendi.Checked = false;
                    ckStipendi.Enabled = true;
                    ckRicevute.Checked = false;
                    ckRicevute.Enabled = true;
                    ckEsattoriale.Checked = false;
                    ckEsattoriale.Enabled = true;
                    ckStampaRiepilogoStipendi.Checked = false;
                    ckStampaRiepilogoStipendi.Enabled = true;
                    ckStampaRiepilogoEsattoriale.Checked = false;
                    ckStampaRiepilogoEsattoriale.Enabled = true;
                }
            } 
        }

        /// <summary>
        /// Ticking the stipendi distinta clears and locks the type, year and number fields and
        /// locks out the other three stipendi/esattoriale boxes. The dates stay editable because
        /// ControlloDati requires both. Direct printing is turned off but left available, since
        /// this branch of Elabora can also open a viewer.
        /// </summary>
        private void ckStampaRiepilogoStipendi_CheckedChanged(object sender, EventArgs e)
        {
            if (ckStampaRiepilogoStipendi.Checked)
            {
                cboTipoMovimento.SelectedValue = " ";
                annoesercizioiniziale.Text = "";
                annoeserciziofinale.Enabled = false;
                annoeserciziofinale.Text = "";
                numeroiniziale.Text = "";
                numerofinale.Text = "";
                annoeserciziofinale.Enabled = annoesercizioiniziale.Enabled = numeroiniziale.Enabled = numerofinale.Enabled = cboTipoMovimento.Enabled = false;
                // Direct printing starts unticked, so the distinta opens in a viewer unless the
                // user ticks the box.
                ckInvioStampa.Checked = false;
                ckInvioStampa.Enabled = true;
                ckStipendi.Checked = ckStipendi.Enabled = false;
                ckEsattoriale.Checked = ckEsattoriale.Enabled = false;
                ckStampaRiepilogoEsattoriale.Checked = ckStampaRiepilogoEsattoriale.Enabled = false;
            }
            else
            {
                annoeserciziofinale.Enabled = annoesercizioiniziale.Enabled = numeroiniziale.Enabled = numerofinale.Enabled = cboTipoMovimento.Enabled = true;
                ckInvioStampa.Checked = false;
                ckInvioStampa.Enabled = true;
                ckStipendi.Checked = false;
                ckStipendi.Enabled = true;
                ckEsattoriale.Checked = ckStampaRiepilogoEsattoriale.Checked = false;
                ckEsattoriale.Enabled = ckStampaRiepilogoEsattoriale.Enabled = true;
            }
        }

        /// <summary>
        /// Behaves like the stipendi detail handler for the esattoriale detail box. It forces and
        /// locks direct printing, because the same detail loop in Elabora serves both boxes.
        /// </summary>
        private void ckEsattoriale_CheckedChanged(object sender, EventArgs e)
        {
            if (ckEsattoriale.Checked)
            {
                cboTipoMovimento.SelectedValue = " ";
                annoesercizioiniziale.Text = "";
                annoeserciziofinale.Enabled = false;
                annoeserciziofinale.Text = "";
                numeroiniziale.Text = "";
                numerofinale.Text = "";
                annoeserciziofinale.Enabled = annoesercizioiniziale.Enabled = numeroiniziale.Enabled = numerofinale.Enabled = cboTipoMovimento.Enabled = false;
                ckInvioStampa.Checked = true;
                ckInvioStampa.Enabled = false;
                ckStampaRiepilogoStipendi.Checked = ckStampaRiepilogoStipendi.Enabled = false;
                ckStipendi.Checked = ckStipendi.Enabled = false;
                ckStampaRiepilogoEsattoriale.Checked = ckStampaRiepilogoEsattoriale.Enabled = false;
            }
            else
            {
                annoeserciziofinale.Enabled = annoesercizioiniziale.Enabled = numeroiniziale.Enabled = numerofinale.Enabled = cboTipoMovimento.Enabled = true;
                ckInvioStampa.Checked = false;
                ckInvioStampa.Enabled = true;
                ckStampaRiepilogoStipendi.Checked = false;
                ckStampaRiepilogoStipendi.Enabled = true;
                ckStipendi.Checked = ckStampaRiepilogoEsattoriale.Checked = false;
                ckStipendi.Enabled = ckStampaRiepilogoEsattoriale.Enabled = true;
            }
        }

        /// <summary>
        /// Behaves like the stipendi distinta handler. In Elabora, the only difference is that this
        /// box loads the esattoriale report and its extra flow table.
        /// </summary>
        private void ckStampaRiepilogoEsattoriale_CheckedChanged(object sender, EventArgs e)
        {
            if (ckStampaRiepilogoEsattoriale.Checked)
            {
                cboTipoMovimento.SelectedValue = " ";
                annoesercizioiniziale.Text = "";
                annoeserciziofinale.Enabled = false;
                annoeserciziofinale.Text = "";
                numeroiniziale.Text = "";
                numerofinale.Text = "";
                annoeserciziofinale.Enabled = annoesercizioiniziale.Enabled = numeroiniziale.Enabled = numerofinale.Enabled = cboTipoMovimento.Enabled = false;
                ckInvioStampa.Checked = false;
                ckInvioStampa.Enabled = true;
                ckStipendi.Checked = ckStipendi.Enabled = false;
                ckEsattoriale.Checked = ckEsattoriale.Enabled = false;
                ckStampaRiepilogoStipendi.Checked = ckStampaRiepilogoStipendi.Enabled = false;
            }
            else
            {
                annoeserciziofinale.Enabled = annoesercizioiniziale.Enabled = numeroiniziale.Enabled = numerofinale.Enabled = cboTipoMovimento.Enabled = true;
                ckInvioStampa.Checked = false;
                ckInvioStampa.Enabled = true;
                ckStipendi.Checked = false;
                ckStipendi.Enabled = true;
                ckEsattoriale.Checked = ckStampaRiepilogoStipendi.Checked = false;
                ckEsattoriale.Enabled = ckStampaRiepilogoStipendi.Enabled = true;
            }
        }

        // 01/02/2012 - INIZIO   Aggiunta del click sulla lente di ingrandimento per codice ricerca
        private void btnLoadFornitoriDa_Click(object sender, EventArgs e)
        {
            // Opens the supplier search as a modal dialog and copies the chosen search code into
            // the "from" code.
            FrmRicercaFornitore cForm = new FrmRicercaFornitore();
            // When a code is already typed, it is passed in and the search runs before the dialog
            // opens, so the list starts filtered on that code.
            if(codicericercaDa.Text.Trim() != "")
            {
                cForm.CodRicerca = codicericercaDa.Text.Trim();
                cForm.RicercaFornitore(true);
            }
            cForm.ShowDialog();
            // The field is overwritten only when the dialog returns a non-empty CodRicerca, so
            // cancelling keeps the typed value.
            if (cForm.CodRicerca != "")
            {
                codicericercaDa.Text = cForm.CodRicerca;
                cForm.Dispose();
            }
        }

        /// <summary>
        /// Does the same for the "to" search code.
        /// </summary>
        private void btnLoadFornitoriA_Click(object sender, EventArgs e)
        {
            FrmRicercaFornitore cForm = new FrmRicercaFornitore();
            if (codicericercaA.Text.Trim() != "")
            {
                cForm.CodRicerca = codicericercaA.Text.Trim();
                cForm.RicercaFornitore(true);
            }
            cForm.ShowDialog();
            // Here the test is on the dialog's Descrizione, while the value copied into the field
            // is CodRicerca.
            if (cForm.Descrizione != "")
            {
                codicericercaA.Text = cForm.CodRicerca;
                cForm.Dispose();
            }

        }  // 01/02/2012 - FINE
}


}
