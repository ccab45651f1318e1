/*
 * Shows the logged-in entity's liquid-funds position for one accounting month, and lets the user
 * stage new movements between payment forms before saving them all at once. Loading runs
 * CaricaDati, which fills the combos and then calls AggiornaRiepilogo to write the totals into the
 * summary boxes. It then calls CaricaGrid, which reads saldoFinale back to decide what the grids
 * show, so that order must hold. Staged rows live only in DgvDett, with negative Ids, until Salva
 * passes them and the control values through a shared Hashtable to DisponibilitàLiquide and then
 * to DataInterface for writing. Printing loads a Crystal Reports file and fills its formula fields
 * from the form.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing.Printing;
using System.Xml.Linq;
using CrystalDecisions.CrystalReports.Engine;
using System.Configuration;
using DataEntityThier;

namespace GarviZo
{
    /// <summary>
    /// Child form of the MDI shell. It overrides Edit to load data and Salva to persist staged
    /// movements. HelpTopic and setToolBarButtons drive the parent's main toolbar, which the form
    /// reaches by casting MdiParent to mdiForm.
    /// </summary>
    public class FrmGestioneDisponibilitàLiquide : GarviZo.childForm
    {
        /// <summary>
        /// Scratch row reused by each query in AggiornaRiepilogo; it holds only the last result
        /// read.
        /// </summary>
        DataRow dr;
        /// <summary>
        /// Zero in either field means not supplied, and CaricaDati then falls back to
        /// Program.annoAccesso and the session month. The year only changes the text shown; the
        /// queries here filter on Program.annoAccesso or GlobalEnvironment.EsercizioSelezionato,
        /// never on _esercizio.
        /// </summary>
        int _esercizio, _meseCorrente;
        UtilitiesSupport utilitiesSupport = new UtilitiesSupport();
        /// <summary>
        /// One DataInterface instance serves every query on the form and the final write.
        /// </summary>
        DataInterface _dataInterface = new DataInterface();
        /// <summary>
        /// One-based position of the last DgvDett row targeted by a double-click or a delete, so
        /// zero means none yet. savetoolStripDett_Click reads it to choose "I" or "M".
        /// </summary>
        int gridRowDett;
        /// <summary>
        /// Counter for staged rows. It is decremented before each use, so new rows get Ids -1, -2,
        /// -3 and so on. The negative sign is what the delete and edit handlers test to tell staged
        /// rows from stored ones.
        /// </summary>
        int _contaMovimentiNuovi = 0;
        /// <summary>
        /// Field map handed to DisponibilitàLiquide; impostaHashTableCampi rebuilds it from the
        /// form controls before each validation or save.
        /// </summary>
        Hashtable item = new Hashtable();

        public int Esercizio { get => _esercizio; set => _esercizio = value; }
        public int MeseCorrente { get => _meseCorrente; set => _meseCorrente = value; }
        
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.DataGridView DgvDett;
        private System.Windows.Forms.Label label4;        
        private System.Windows.Forms.Label label1;
        private ToolStrip toolStripDett;        
        private System.Windows.Forms.ToolStripButton savetoolStripDett;
        private System.Windows.Forms.ToolStripButton deletetoolStripDett;
        private System.Windows.Forms.ToolStripButton annullatoolStripDett;
        private GroupBox grpRiepilogo;
        private TextBox totaleExtra;
        private Label label9;
        private Label label8;
        private Label label2;
        private TextBox totaleMandati;
        private TextBox totaleReversali;
        private TextBox saldoFinale;
        private Label label7;
        private Label label6;
        private Label label5;
        private Label label3;
        private TextBox saldoIniziale;
        private DataGridView dataGridCodici;
        private ComboBox cboFormaDa;
        private Label label10;
        private ComboBox cboFormaA;
        private Label label11;
        private TextBox causale;
        private MaskedTextBox datamovimento;
        private Label label12;
        private Label lblImporti;
        private TextEditCurrency importomovimento;
        private Label label13;
        private ComboBox cboMeseBilancio;
        private Label label14;
        private Label label15;
        private TextBox esercizio;
        private Label lblDettAzione;
        private ComboBox cboTipoMovimento;
        private Label label16;
        private DataGridView dataGridMov;
        private System.ComponentModel.IContainer components = null;
        private Button btnStampa;
        private PrintDialog printDialog1;

        public FrmGestioneDisponibilitàLiquide()
        {
            InitializeComponent();          
            // DisplayedCells sizes the staged-movement grid's columns to the content of the
            // visible cells.
            DgvDett.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;            
        }
        /// <summary>
        /// Returns false, after showing the error, when any loading step throws. The caller gets
        /// true only when combos, totals and grids have all loaded.
        /// </summary>
        public override bool Edit()
        {
            try
            {
                this.CaricaDati();
            }
            catch (Exception err)
            {
                string messaggio = "Inizializzazione form" + Environment.NewLine;
                DialogResult result = MessageBox.Show(messaggio + err.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {

            }
            return true;
        }
        private void CaricaDati()
        {
            this.esercizio.Text = this._esercizio == 0 ? Program.annoAccesso.ToString() : this._esercizio.ToString();

            ////  caricamento mesi bilancio combo
            cboMeseBilancio.DataSource = null;
            cboMeseBilancio.Items.Clear();
            // Index 0 is selected first so the combo holds a valid choice before SelectedValue is
            // set to the month as a string key; for example, month 3 becomes "3".
            cboMeseBilancio.DataSource = new CaricaComboBox().CboMesiBilancio(true);
            cboMeseBilancio.ValueMember = "getKey";
            cboMeseBilancio.DisplayMember = "getValue";
            cboMeseBilancio.SelectedIndex = 0;
            cboMeseBilancio.SelectedValue = (this._meseCorrente == 0 ? Program.dataSistemaAccesso.Month.ToString() : this._meseCorrente.ToString());
            // When the opener fixed a month, the user cannot switch to another one.
            if (this._meseCorrente != 0) cboMeseBilancio.Enabled = false;
            //tipo movimento
            cboTipoMovimento.DataSource = null;
            cboTipoMovimento.Items.Clear();

            // Type keys are "I" for an opening balance and "E" for an extra-accounting movement;
            // index 1 makes extra-accounting the default.
            List<MyCollection> listaSegni = new List<MyCollection>();
            listaSegni.Add(new MyCollection("I", "Saldo Iniziale"));
            listaSegni.Add(new MyCollection("E", "Movimento Extra contabile"));
            cboTipoMovimento.DataSource = listaSegni;
            cboTipoMovimento.ValueMember = "getKey";
            cboTipoMovimento.DisplayMember = "getValue";
            cboTipoMovimento.SelectedIndex = 1;

            datamovimento.Text = Program.dataSistemaAccesso.ToShortDateString();
            CaricaCboFormePagamento();            
            // AggiornaRiepilogo must run before CaricaGrid, which parses the saldoFinale text that
            // AggiornaRiepilogo writes.
            AggiornaRiepilogo();
            CaricaGrid();
        }
        /// <summary>
        /// Computes the month's position as opening balance + reversali + extra movements −
        /// mandati, e.g. 1.000,00 + 500,00 + 200,00 − 300,00 = 1.400,00, and writes all five
        /// figures with it-IT grouping. Any query failure is swallowed: totals not yet read stay 0
        /// and the final balance shows 0,00. It also gates the main save button on the selected
        /// month.
        /// </summary>
        private void AggiornaRiepilogo()
        {
            double totalesalinn = 0;
            double totalesal = 0;
            double totalereversali = 0;
            double totalemandatiemessi = 0;
            double totalemovimexcont = 0;

            try
            {
                // Takes the cash-order total for Mastro 'E' from DatiRiepilogoFin for the selected
                // month. Rows[0] throws when no row matches, and that lands in the empty catch
                // below.
                dr = _dataInterface.returnData(  "OrdinatoCassa", "DatiRiepilogoFin", "esercizio = " 
                                                + Program.annoAccesso.ToString() + " and IdEnte = " + Program.idEnteAccessoLogIn.ToString()
                                                + "and Mastro = 'E' and Mese = " 
                                                + this.cboMeseBilancio.SelectedValue.ToString(), "").Rows[0];
                totalereversali = utilitiesSupport.RoundEuroDouble(dr["ordinatoCassa"].ToString());

                // Same query for Mastro 'U', giving the mandati total that is subtracted.
                dr = _dataInterface.returnData(  "OrdinatoCassa", "DatiRiepilogoFin", "esercizio = " 
                                                + Program.annoAccesso.ToString() + " and IdEnte = " + Program.idEnteAccessoLogIn.ToString()
                                                + "and Mastro = 'U' and Mese = " 
                                                + this.cboMeseBilancio.SelectedValue.ToString(), "").Rows[0];
           totalemandatiemessi = utilitiesSupport.RoundEuroDouble(dr["ordinatoCassa"].ToString());



                // Opening-balance rows ('I') count whatever their date, because the CASE turns
                // them into month 1. 'M' rows count only up to the selected month, so choosing
                // month 4 sums movements dated in months 1 to 4. isnull turns an empty sum into 0.
                dr = _dataInterface.returnData( "isnull(sum(case when TipoMovimento = 'I' then ImportoMovimento else 0 end ),0) as TotaleIniziale, " 
                                                + "isnull(sum(case when TipoMovimento = 'M' then ImportoMovimento else 0 end ),0) as TotaleExtra ",
                                                "MovimentiFormePagamento",
                                                "esercizio = " + Program.annoAccesso.ToString()
                                                + " and IdEnte = " + Program.idEnteAccessoLogIn.ToString()
                                                + " and case when TipoMovimento = 'I' THEN 1 ELSE month(DataMovimento) END <= "
                                                + this.cboMeseBilancio.SelectedValue.ToString(), "").Rows[0];
                totalesalinn = utilitiesSupport.RoundEuroDouble(dr["TotaleIniziale"].ToString());
                totalemovimexcont = utilitiesSupport.RoundEuroDouble(dr["TotaleExtra"].ToString());
                totalesal = utilitiesSupport.RoundEuroDouble((totalesalinn + totalereversali + totalemovimexcont - totalemandatiemessi).ToString());
            }
            catch { }
            
            // it-IT uses a dot for thousands and a comma for decimals, so 1234.5 shows as
            // 1.234,50.
            this.totaleMandati.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", totalemandatiemessi);
            this.totaleReversali.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", totalereversali);
            this.saldoIniziale.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", totalesalinn);
            this.totaleExtra.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", totalemovimexcont);
            this.saldoFinale.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", totalesal);

            // The main save button stays off for any month other than Program.meseAperto, or when
            // the year is read-only. Otherwise the user's role decides, through LevelSecurityUser.
            // This runs on every reload, so it overrides what setToolBarButtons set.
            if (this.cboMeseBilancio.SelectedValue.ToString() != Program.meseAperto.ToString() || Program.seAnnoSolaLettura) ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
                else ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = new LevelSecurityUser ( "disponibilità liquide", Program.userRoles, false).UserEnable;


        }
        /// <summary>
        /// Fills the per-form summary grid and the stored-movements grid, both limited by the same
        /// month rule as the totals. It then adds the print button and resets DgvDett to an empty
        /// table. That reset discards any staged rows, so changing month before Salva loses them.
        /// Errors are rethrown with only their message for the caller to show.
        /// </summary>
        private void CaricaGrid()
        {
            // When saldoFinale reads zero, the summary grid is unbound and the movements grid gets
            // a "0=1" query. That query returns no rows but keeps the columns, so the formatting
            // and button code below still find them.
            try
            {
                //  Riepilogo forme
                if (Convert.ToDouble(saldoFinale.Text) != 0)
                {
                // Produces one row per payment-form code. Type 'I' goes to SaldoIniziale, 'E' to
                // MovExtraCont and any other type to RevMandEmessi, while SaldoFinale sums them
                // all; each is rounded to 2 decimals.
                DataTable dt = _dataInterface.returnData("[Codice], TabellaFormePagamento.Descrizione, SeAttiva, "
                                                + "round(isnull(sum(case when Tipo = 'I' then Totale else 0 end), 0), 2) as SaldoIniziale, "
                                                + " round(isnull(sum(case when Tipo <> 'I' and Tipo <> 'E' then Totale else 0 end), 0), 2) as RevMandEmessi, "
                                                + "round(isnull(sum(case when Tipo = 'E' then Totale else 0 end), 0), 2) as MovExtraCont, "
                                                + "round(isnull(sum(ToTale),0),2) as SaldoFinale",
                                                " ViewRiepilogoFormePagamento Vf " 
                                                + "inner join TabellaFormePagamento on "
                                                + " Vf.Codice = TabellaFormePagamento.IdFormePagamento and Vf.Esercizio = TabellaFormePagamento.Esercizio "
                                                + "and Vf.IdEnte = TabellaFormePagamento.IdEnte ",
                                                " Vf.Esercizio = " + Program.annoAccesso.ToString()
                                                + " and Vf.IdEnte = " + Program.idEnteAccessoLogIn.ToString()
                                                + " and case when Tipo = 'I' THEN 1 ELSE month(DataMovimento) END <= "
                                                + this.cboMeseBilancio.SelectedValue.ToString()
                                                + " GROUP BY [Codice],TabellaFormePagamento.Descrizione,SeAttiva",
                                                "Codice");
                dataGridCodici.DataSource = dt;
                dataGridCodici.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("Cambria", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

                //  Movimenti Extra
                    DataTable dt1 = _dataInterface.returnData(
                                                "Id, MovimentiFormePagamento.IdFormePagamento as [Codice], Descrizione, case when TipoMovimento = 'I' then 'Iniziale'" 
                                                + "  else 'Movimento Extra contabile' end as TipoMovimento, DataMovimento, Causale, ImportoMovimento ",
                                                " MovimentiFormePagamento inner join TabellaFormePagamento on "
                                                + " MovimentiFormePagamento.IdFormePagamento = TabellaFormePagamento.IdFormePagamento and "
                                                + "MovimentiFormePagamento.Esercizio = TabellaFormePagamento.Esercizio and "
                                                + "MovimentiFormePagamento.IdEnte = TabellaFormePagamento.IdEnte",
                                                " MovimentiFormePagamento.Esercizio = " + Program.annoAccesso.ToString() 
                                                + " and MovimentiFormePagamento.IdEnte = " + Program.idEnteAccessoLogIn.ToString()          
                                                + " and case when TipoMovimento = 'I' THEN 1 ELSE month(DataMovimento) END <= "
                                                + this.cboMeseBilancio.SelectedValue.ToString(),
                                                "DataMovimento desc");
                    // Stored movements are listed newest first; 'I' rows are labelled as opening
                    // entries and any other type as extra-accounting.
                    dataGridMov.DataSource = dt1;
                    dataGridMov.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("Cambria", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                }
                else
                {
                    //  Riepilogo forme                                                                                               
                    dataGridCodici.DataSource = null;

                    //  Movimenti Extra                                                                                                                              
                    dataGridMov.DataSource = _dataInterface.returnData(
                                                "Id, MovimentiFormePagamento.IdFormePagamento as [Codice], Descrizione, case when TipoMovimento = 'I' then 'Iniziale'"
                                                + "  else 'Movimento Extra contabile' end as TipoMovimento, DataMovimento, Causale, ImportoMovimento ",
                                                " MovimentiFormePagamento inner join TabellaFormePagamento on "
                                                + " MovimentiFormePagamento.IdFormePagamento = TabellaFormePagamento.IdFormePagamento and "
                                                + "MovimentiFormePagamento.Esercizio = TabellaFormePagamento.Esercizio and "
                                                + "MovimentiFormePagamento.IdEnte = TabellaFormePagamento.IdEnte ",
                                                "0=1",
                                                "DataMovimento desc");
                }
                dataGridCodici.Refresh();
                // Only double or decimal columns get the "N2" format, so ids and codes keep their
                // plain form; under it-IT, 2500 shows as 2.500,00.
                foreach (DataGridViewColumn item in dataGridCodici.Columns)
                {
                    if (item.ValueType == typeof(double) || item.ValueType == typeof(decimal))
                    {
                        item.DefaultCellStyle.Format = "N2";
                        item.DefaultCellStyle.FormatProvider = CultureInfo.GetCultureInfo("it-IT");
                    }
                }
                dataGridMov.Refresh();
                foreach (DataGridViewColumn item in dataGridMov.Columns)
                {
                    if (item.ValueType == typeof(double) || item.ValueType == typeof(decimal))
                    {
                        item.DefaultCellStyle.Format = "N2";
                        item.DefaultCellStyle.FormatProvider = CultureInfo.GetCultureInfo("it-IT");
                    }
                }

                // The print button goes at index 7, right after the seven queried columns. The
                // null check stops reloads from adding a second copy, and dataGridMov_CellClick
                // finds the column by the name "Stampa".
                DataGridViewButtonColumn buttonColumnSt = new DataGridViewButtonColumn();
                buttonColumnSt.Name = "Stampa";
                buttonColumnSt.Text = "Stampa";
                buttonColumnSt.HeaderText = "";
                buttonColumnSt.UseColumnTextForButtonValue = true;
                int col = 7;
                if (dataGridMov.Columns["Stampa"] == null)
                {
                    dataGridMov.Columns.Insert(col, buttonColumnSt);
                }
               //  Dettaglio movimenti nuovi
                DgvDett.DataSource =
                    _dataInterface.returnData(
                    "Id, '' as [CodiceDa], '' as DescrizioneDa, '' as [CodiceA], '' as DescrizioneA, '' as TipoMovimento, DataMovimento, Causale, ImportoMovimento ",
                    " MovimentiFormePagamento inner join TabellaFormePagamento on " 
                    + " MovimentiFormePagamento.IdFormePagamento = TabellaFormePagamento.IdFormePagamento and "
                    + "MovimentiFormePagamento.Esercizio = TabellaFormePagamento.Esercizio and "
                    + "MovimentiFormePagamento.IdEnte = TabellaFormePagamento.IdEnte ",
                "0=1", "DataMovimento desc");
            }
            catch (Exception err)
            {
                // Only the message survives; Edit, Salva and the month handler each show it in
                // their own message box.
                throw new Exception(err.Message);
            }
        }
        
        /// <summary>
        /// Prints the monthly summary report.
        /// </summary>
        private void btnStampa_Click(object sender, EventArgs e)
        {
           
            ElaborazioneStampa();
           
        }

        /// <summary>
        /// Loads SituazioneDisponibilitàLiquide.rpt from the folder in the app setting named by
        /// Program.prefixTest plus "PathReport". It fills the header fields from the summary text
        /// boxes and binds the per-form totals. Failures are shown in a message box, not thrown.
        /// </summary>
        private void ElaborazioneStampa()
        {
            try
            {
                
                ////Stampante
                string localPrinter = "";
                ReportDocument myReport = new ReportDocument();
                myReport.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\SituazioneDisponibilitàLiquide.rpt");
                // Formula text is wrapped in single quotes so the report reads it as a string
                // literal; the entity name doubles any apostrophe so it cannot close the literal
                // early.
                myReport.DataDefinition.FormulaFields["DataStampaDorlaTra"].Text = "'" + Program.dataSistemaAccesso.ToShortDateString() + "'";

                PrintDocument printDocument = new PrintDocument();
                printDialog1.Document = printDocument;
                DialogResult result = printDialog1.ShowDialog();

                // Cancelling the dialog does not cancel printing; the report then goes to the
                // default printer of a fresh PrinterSettings.
                if (result == DialogResult.OK)
                {
                    localPrinter = printDocument.PrinterSettings.PrinterName;
                }
                else
                {
                    PrinterSettings settings = new PrinterSettings();
                    localPrinter = settings.PrinterName;
                }


                myReport.DataDefinition.FormulaFields["Esercizio"].Text = "'" + this.esercizio.Text + "'";
                myReport.DataDefinition.FormulaFields["MeseContabile"].Text = "'" + this.cboMeseBilancio.Text + "'";
                myReport.DataDefinition.FormulaFields["Reversali"].Text = "'" + this.totaleReversali.Text + "'";
                myReport.DataDefinition.FormulaFields["Mandati"].Text = "'" + this.totaleMandati.Text + "'";
                myReport.DataDefinition.FormulaFields["MovimExtraCont"].Text = "'" + this.totaleExtra.Text + "'";
                myReport.DataDefinition.FormulaFields["SaldoIniziale"].Text = "'" + this.saldoIniziale.Text + "'";
                myReport.DataDefinition.FormulaFields["SaldoFinale"].Text = "'" + this.saldoFinale.Text + "'";
                myReport.DataDefinition.FormulaFields["DenominazioneEnte"].Text = "'" + Program.denominazioneSede.Replace("'", "''") + "'";
                
                // SeMovimento is 0 for this summary and 1 for the single-movement prints below,
                // which use the same report file.
                myReport.DataDefinition.FormulaFields["SeMovimento"].Text = "0";
                // Uses the same grouping as the on-screen summary, but only forms with SeAttiva
                // not 0, so inactive forms do not appear on paper.
                DataTable dt = _dataInterface.returnData("[Codice], TabellaFormePagamento.Descrizione, SeAttiva, "
                    + "round(isnull(sum(case when Tipo = 'I' then Totale else 0 end), 0), 2) as SaldoIniziale, "
                    + " round(isnull(sum(case when Tipo <> 'I' and Tipo <> 'E' then Totale else 0 end), 0), 2) as RevMandEmessi, "
                    + "round(isnull(sum(case when Tipo = 'E' then Totale else 0 end), 0), 2) as MovExtraCont, "
                    + "round(isnull(sum(ToTale),0),2) as SaldoFinale",
                    " ViewRiepilogoFormePagamento Vf "
                    + "inner join TabellaFormePagamento on "
                    + " Vf.Codice = TabellaFormePagamento.IdFormePagamento and Vf.Esercizio = TabellaFormePagamento.Esercizio "
                    + "and Vf.IdEnte = TabellaFormePagamento.IdEnte ",
                    " Vf.Esercizio = " + Program.annoAccesso.ToString()
                    + " and Vf.IdEnte = " + Program.idEnteAccessoLogIn.ToString()
                    + " and case when Tipo = 'I' THEN 1 ELSE month(DataMovimento) END <= "
                    + this.cboMeseBilancio.SelectedValue.ToString() + " And SeAttiva <> 0" 
                    + " GROUP BY [Codice],TabellaFormePagamento.Descrizione,SeAttiva",
                    "Codice");
                myReport.SetDataSource(dt );

                myReport.PrintOptions.NoPrinter = false;
                myReport.PrintOptions.PrinterName = localPrinter;
                myReport.PrintToPrinter(1, false, 0, 0);
                myReport.Dispose();
                
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Stampa situazione disponibilità liquide", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }
        /// <summary>
        /// Saves staged rows after a yes/no prompt. Totals and grids are reloaded only when
        /// Aggiorna succeeds, because reloading also empties DgvDett. Salva returns true when
        /// nothing is staged, when the user declines, and whether or not Aggiorna succeeded; only
        /// an exception here gives false.
        /// </summary>
        public override bool Salva()
        {
            try
            {
                if (DgvDett.Rows.Count > 0)
                {
                    if (MessageBox.Show("Conferma salvataggio di tutti i movimenti acquisiti?",
                                        "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        //salva
                        if ( this.Aggiorna())
                        {
                            AggiornaRiepilogo();
                            CaricaGrid();
                        }
                        return true;
                    }
                }
                return true;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Aggiornamento dati", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        /// <summary>
        /// The control values and DgvDett go into item, and DisponibilitàLiquide.generaXmlInsert
        /// turns them into an XDocument or an error message. DataInterface.ModifyTable then writes
        /// the XDocument for Program.idutente. A false from ModifyTable returns false without a
        /// message here.
        /// </summary>
        private bool Aggiorna()
        {
            try
            {
                DisponibilitàLiquide item_ = new DisponibilitàLiquide();
                this.impostaHashTableCampi();

                XDocument doc;
                string messaggio;
                if (item_.generaXmlInsert(this.item, out doc, out messaggio))
                {
                    if (_dataInterface.ModifyTable(doc, Program.idutente, "DisponibilitàLiquide", false)  )
                    {
                        return true;
                    }
                }
                else MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Aggiornamento dati in archivio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        /// <summary>
        /// Fills the from and to combos with the active payment forms of the GlobalEnvironment year
        /// and entity, sorted by description. Each list starts with key 0 and blank text, meaning
        /// no choice, which PulisciCampiDett and the type handler select. Two separate lists are
        /// built because two combos bound to one list in the same BindingContext share a currency
        /// manager and move together.
        /// </summary>
        private void CaricaCboFormePagamento()
        {
            try
            {
                cboFormaA.DataSource = null;
                cboFormaA.Items.Clear();
                cboFormaDa.DataSource = null;
                cboFormaDa.Items.Clear();
                DataTable dt = _dataInterface.returnData("IdFormePagamento, Descrizione",
                                                "TabellaFormePagamento",
                                                "Esercizio = " + DataEntityThier.GlobalEnvironment.EsercizioSelezionato
                                                + " And IdEnte = " + DataEntityThier.GlobalEnvironment.IdEnteSelezionato + " And SeAttiva <> 0",
                                                "Descrizione" );
                // With no active forms, both combos are left empty and unbound.
                if (dt.Rows.Count == 0) return ;
                List<MyCollection>  listaForme1 = new List<MyCollection>();
                listaForme1.Add(new MyCollection(0, ""));
                foreach (DataRow item in dt.Rows)
                {
                    // Descriptions are trimmed; keys keep whatever type the IdFormePagamento
                    // column has.
                    listaForme1.Add(new MyCollection(item["IdFormePagamento"], item["Descrizione"].ToString().Trim()));
                }
                cboFormaA.DataSource = listaForme1;
                cboFormaA.ValueMember = "getKey";
                cboFormaA.DisplayMember = "getValue";
                cboFormaA.SelectedIndex = 0;
                List<MyCollection>  listaForme = new List<MyCollection>();
                listaForme.Add(new MyCollection(0, ""));
                foreach (DataRow item in dt.Rows)
                {
                    listaForme.Add(new MyCollection(item["IdFormePagamento"], item["Descrizione"].ToString().Trim()));
                }
                cboFormaDa.DataSource = listaForme;
                cboFormaDa.ValueMember = "getKey";
                cboFormaDa.DisplayMember = "getValue";
                cboFormaDa.SelectedIndex = 0;

            }
            catch (Exception err)
            {
                // The prefix tells the user which step failed; CaricaDati passes the exception on
                // to Edit.
                string messaggio = "Elenco forme pagamento" + "\r\n";
                throw new Exception(messaggio + err.Message);
            }
        }        
        /// <summary>
        /// Clear runs first, then setHashTableItem repopulates the map from the form's controls.
        /// DgvDett is added by hand under "DGVDettaglio" so the validator and the XML builder
        /// receive the staged rows.
        /// </summary>
        private void impostaHashTableCampi()
        {
            item.Clear();
            item = this.utilitiesSupport.setHashTableItem(item, this.Controls, false);
            item.Add("DGVDettaglio", DgvDett);
        }

        /// <summary>
        /// Stages one movement. After validation and a confirmation it appends a row with the next
        /// negative Id to DgvDett's table and re-sorts by date. It then clears the entry fields and
        /// re-enables the grid and toolbar that an edit double-click may have disabled. Nothing
        /// reaches the database until Salva.
        /// </summary>
        private void savetoolStripDett_Click(object sender, EventArgs e)
        {
            try
            {
                // "I" only while gridRowDett is still 0, i.e. no row has been double-clicked or
                // deleted yet; "M" afterwards.
                string Tipo_ = "M";
                if (gridRowDett == 0) Tipo_ = "I";
                if (ControlloDatiDett(Tipo_))
                {
                    if (MessageBox.Show("Conferma la pre-registrazione del movimento ?",
                                        "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    {
                        // The source is a DataTable here: CaricaGrid binds one and each staging
                        // rebinds the sorted copy.
                        DataTable dt = (DataTable)DgvDett.DataSource;
                        DataRow newRow = dt.NewRow();
                        _contaMovimentiNuovi--;
                        newRow["Id"] = _contaMovimentiNuovi;
                        newRow["codiceDa"] = cboFormaDa.SelectedValue;                        
                        newRow["descrizioneDa"] = cboFormaDa.Text;
                        newRow["tipomovimento"] = cboTipoMovimento.Text;
                        newRow["datamovimento"] = datamovimento.Text;
                        newRow["Causale"] = causale.Text;
                        // The amount is rounded to 2 decimals away from zero, so 10.005 becomes
                        // 10.01 and -10.005 becomes -10.01.
                        newRow["ImportoMovimento"] = Math.Round(Convert.ToDecimal(importomovimento.Text), 2, MidpointRounding.AwayFromZero);
                        newRow["codiceA"] = cboFormaA.SelectedValue;
                        newRow["descrizioneA"] = cboFormaA.Text;
                        dt.Rows.Add(newRow);
                        // Sorting through DefaultView and ToTable builds a new DataTable, newest
                        // date first, which replaces the grid's source; the next call casts that
                        // new table back from DataSource.
                        DataView dv = dt.DefaultView;
                        dv.Sort = "datamovimento desc";
                        dt = dv.ToTable();
                        DgvDett.DataSource = dt;
                        DataGridViewButtonColumn buttonColumnSt = new DataGridViewButtonColumn();
                        buttonColumnSt.Name = "Stampa";
                        buttonColumnSt.Text = "Stampa";
                        buttonColumnSt.HeaderText = "";
                        buttonColumnSt.UseColumnTextForButtonValue = true;
                        // Index 9 puts the print button after the nine columns of the empty detail
                        // query; the null check stops duplicates across rebinds.
                        int col = 9;
                        if (DgvDett.Columns["Stampa"] == null)
                        {
                            DgvDett.Columns.Insert(col, buttonColumnSt);
                        }
                        DgvDett.Refresh();
                        // Both modes end the same way, clearing the entry fields for the next
                        // movement.
                        if (Modalita.ToLower() == "nuovo")
                        {
                            //rimane in inserimento

                            this.PulisciCampiDett();                            
                        }
                        else
                        {
                            //pulisci tutto lo schermo
                            this.PulisciCampiDett();
                        }

                        DgvDett.Enabled = true;
                        toolStripDett.Enabled = true;
                        annullatoolStripDett.Enabled = true;
                        deletetoolStripDett.Enabled = true;
                        savetoolStripDett.Enabled = true;

                        lblDettAzione.Text = "";
                        lblDettAzione.Visible = false;
                    }
                }
            }
            catch (Exception d)
            {
                MessageBox.Show(d.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Validation is delegated to DisponibilitàLiquide.controlloDati with the refreshed field
        /// map. On failure it shows the message and focuses the control whose Name matches the one
        /// returned, searching only the form's direct children.
        /// </summary>
        private Boolean ControlloDatiDett(string tipoIns)
        {
            DisponibilitàLiquide item_ = new DisponibilitàLiquide();
            impostaHashTableCampi();
            string messaggio, control;
            Boolean SeImpegno;

            if (item_.controlloDati(this.item, out messaggio, out control, out SeImpegno))
            {
                return true;
            }
            else
            {
                MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                foreach (Control item in this.Controls)
                {
                    if (item.Name == control)
                    {
                        item.Focus();
                        return false;
                    }

                }

                return false;
            }

        }
        /// <summary>
        /// Removes the selected staged row; rows with an Id of 0 or more came from the database and
        /// are refused. gridRowDett is first set to the current row's one-based position.
        /// </summary>
        private void deletetoolStripDett_Click(object sender, EventArgs e)
        {
            if (DgvDett.SelectedRows.Count > 0)
            {
                this.gridRowDett = DgvDett.CurrentRow.Index + 1;
                // An Id below zero marks a row staged in this session by savetoolStripDett_Click.
                if (Convert.ToInt32(DgvDett.Rows[this.gridRowDett - 1].Cells["id"].Value) < 0)
                {
                    DgvDett.Rows.Remove(DgvDett.SelectedRows[0]);
                }
                else
                {
                    MessageBox.Show("Impossibile eliminare un movimento già consolidato !",
                           this.Text.ToUpper(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                MessageBox.Show("Nessuna riga selezionata !",
                    this.Text.ToUpper(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Restores the toolbar and grid after an aborted entry and clears the fields; delete is
        /// re-enabled only when Modalita is "nuovo".
        /// </summary>
        private void annullatoolStripDett_Click(object sender, EventArgs e)
        {
            savetoolStripDett.Enabled = true;
            if (Modalita.ToLower() == "nuovo")
            {
                deletetoolStripDett.Enabled = true;
            }
            DgvDett.Enabled = true;
            toolStripDett.Enabled = true;            
            lblDettAzione.Text = "";
            lblDettAzione.Visible = false;
            lblDettAzione.Enabled = true;
            this.PulisciCampiDett();
        }
        /// <summary>
        /// Resets the entry area to a blank movement: both forms go to the empty first entry,
        /// causale is emptied, the date becomes the session date and the amount 0. The movement
        /// type is left as chosen.
        /// </summary>
        private void PulisciCampiDett()
        {
            cboFormaDa.SelectedIndex = 0;
            cboFormaA.SelectedIndex = 0;
            causale.Text = "";
            datamovimento.Text = Program.dataSistemaAccesso.ToShortDateString();
            importomovimento.Text = "0";

        }
        /// <summary>
        /// Moves a staged row back into the entry fields for editing. Causale, amount and both form
        /// codes are copied, then the row is removed and the grid is disabled. The staged row is
        /// re-added by savetoolStripDett_Click with a new negative Id. Stored rows are refused.
        /// </summary>
        private void DgvDett_DoubleClick(object sender, EventArgs e)
        {
            if (DgvDett.SelectedRows.Count > 0)
            {
                this.gridRowDett = DgvDett.CurrentRow.Index + 1;
                if (Convert.ToInt32(DgvDett.Rows[this.gridRowDett - 1].Cells["id"].Value) < 0)
                {
                    DgvDett.Enabled = true;
                    toolStripDett.Enabled = true;                    
                    lblDettAzione.Visible = true;
                    lblDettAzione.Text = "Modifica";
                    lblDettAzione.ForeColor = System.Drawing.Color.Red;
                    causale.Text = DgvDett.Rows[this.gridRowDett - 1].Cells["Causale"].Value.ToString();
                    importomovimento.Text = DgvDett.Rows[this.gridRowDett - 1].Cells["importomovimento"].Value.ToString();
                    cboFormaDa.SelectedValue = DgvDett.Rows[this.gridRowDett - 1].Cells["codiceDa"].Value.ToString();
                    cboFormaA.SelectedValue = DgvDett.Rows[this.gridRowDett - 1].Cells["codiceA"].Value.ToString();                    
                    savetoolStripDett.Enabled = true;
                    deletetoolStripDett.Enabled = false;
                    DgvDett.Rows.Remove(DgvDett.SelectedRows[0]);
                    // The row has already left the grid, so cancel stays off and the edit can end
                    // only by saving it again.
                    annullatoolStripDett.Enabled = false;
                    DgvDett.Enabled = false;
                }
                else
                {
                    MessageBox.Show("Impossibile modificare un movimento già consolidato !",
                           this.Text.ToUpper(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            else
            {
                MessageBox.Show("Nessuna riga selezionata !",
                    this.Text.ToUpper(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        /// <summary>
        /// Opens the help file at the topic whose id is the GestioneDisponibilitàLiquide value of
        /// HelbBookMarks.
        /// </summary>
        public override void HelpTopic()
        {
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, ((int)HelbBookMarks.GestioneDisponibilitàLiquide).ToString());
        }
        /// <summary>
        /// Turns every main-toolbar item off, then re-enables close, print and help; save follows
        /// the user's role and delete stays off. AggiornaRiepilogo may turn save off again for a
        /// month other than the open one.
        /// </summary>
        public override void setToolBarButtons()
        {
            foreach (ToolStripItem item in ((mdiForm)this.MdiParent).ToolStripPrincipale.Items)
            {
                item.Enabled = false;
            }
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = new LevelSecurityUser("disponibilità liquide", Program.userRoles,false).UserEnable;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = false;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
        }
        /// <summary>
        /// SelectionChangeCommitted fires only for a user's choice, not for the SelectedValue set
        /// in CaricaDati, so loading does not trigger a second reload. Reloading also empties the
        /// staged rows in DgvDett.
        /// </summary>
        private void cboMeseBilancio_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                //aggiornamento form
                this.AggiornaRiepilogo();
                this.CaricaGrid();
            }
            catch (Exception err)
            {
                string messaggio = "Aggiornamento form" + Environment.NewLine;
                DialogResult result = MessageBox.Show(messaggio + err.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// An opening balance ('I') has no source form, so the from combo is reset to the blank key
        /// 0 and locked; any other type unlocks it. Both paths clear the entry fields.
        /// </summary>
        private void cboTipoMovimento_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (cboTipoMovimento.SelectedValue.ToString() == "I")
            {
                cboFormaDa.SelectedValue = 0;
                cboFormaDa.Enabled = false;
                this.PulisciCampiDett();
            }
            else
            {
                cboFormaDa.SelectedValue = 0;
                cboFormaDa.Enabled = true;
                this.PulisciCampiDett();
            }
           
        }
        /// <summary>
        /// Prints one stored movement when its Stampa button is clicked; RowIndex -1 is the header
        /// row and is skipped. The report is bound to an empty table, all values are passed as
        /// formula fields, and SeMovimento is set to 1.
        /// </summary>
        private void dataGridMov_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (dataGridMov.Columns["Stampa"] != null && e.RowIndex >= 0 && e.ColumnIndex == dataGridMov.Columns["Stampa"].Index)
            {
                try
                {
                    //Stampante
                    string localPrinter = "";
                    ReportDocument myReport = new ReportDocument();
                    myReport.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\SituazioneDisponibilitàLiquide.rpt");
                    myReport.DataDefinition.FormulaFields["DataStampaDorlaTra"].Text = "'" + Program.dataSistemaAccesso.ToShortDateString() + "'";

                    PrintDocument printDocument = new PrintDocument();
                    printDialog1.Document = printDocument;
                    DialogResult result = printDialog1.ShowDialog();

                    if (result == DialogResult.OK)
                    {
                        localPrinter = printDocument.PrinterSettings.PrinterName;
                    }
                    else
                    {
                        PrinterSettings settings = new PrinterSettings();
                        localPrinter = settings.PrinterName;
                    }
                    // The amount's sign chooses the side. A negative amount such as -250,00 puts
                    // the form description in dalconto, any other amount puts it in alconto, and
                    // the other field is not set.
                    if (Convert.ToDecimal(this.dataGridMov.Rows[e.RowIndex].Cells["ImportoMovimento"].Value.ToString()) < 0)
                    {
                        myReport.DataDefinition.FormulaFields["dalconto"].Text = "'" + this.dataGridMov.Rows[e.RowIndex].Cells["descrizione"].Value.ToString() + "'";
                    }
                    else myReport.DataDefinition.FormulaFields["alconto"].Text = "'" + this.dataGridMov.Rows[e.RowIndex].Cells["descrizione"].Value.ToString() + "'";
                    myReport.DataDefinition.FormulaFields["causale"].Text = "'" + this.dataGridMov.Rows[e.RowIndex].Cells["Causale"].Value.ToString().Replace("'", "''") + "'"; ;
                    myReport.DataDefinition.FormulaFields["datamovimento"].Text = "'" + Convert.ToDateTime(this.dataGridMov.Rows[e.RowIndex].Cells["datamovimento"].Value.ToString()).ToShortDateString() + "'";
                    // The amount is printed with it-IT grouping, e.g. 1.250,00.
                    myReport.DataDefinition.FormulaFields["importo"].Text = "'" + string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", Convert.ToDecimal(this.dataGridMov.Rows[e.RowIndex].Cells["ImportoMovimento"].Value.ToString())) + "'";
                    myReport.DataDefinition.FormulaFields["DenominazioneEnte"].Text = "'" + Program.denominazioneSede.Replace("'", "''") + "'";

                    myReport.DataDefinition.FormulaFields["SeMovimento"].Text = "1";
                    DataTable dt = new DataTable();
                    myReport.SetDataSource(dt);
                    myReport.PrintOptions.NoPrinter = false;
                    myReport.PrintOptions.PrinterName = localPrinter;
                    myReport.PrintToPrinter(1, false, 0, 0);
                    myReport.Dispose();

                }
                catch (Exception err)
                {
                    MessageBox.Show(err.Message, "Stampa situazione disponibilità liquide", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// Prints a staged, unsaved movement the same way, filling both dalconto and alconto from
        /// the row's from and to descriptions.
        /// </summary>
        private void DgvDett_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (DgvDett.Columns["Stampa"] != null && e.RowIndex >= 0 && e.ColumnIndex == DgvDett.Columns["Stampa"].Index)
            {
                try
                {
                    //Stampante
                    string localPrinter = "";
                    ReportDocument myReport = new ReportDocument();
                    myReport.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\SituazioneDisponibilitàLiquide.rpt");
                    myReport.DataDefinition.FormulaFields["DataStampaDorlaTra"].Text = "'" + Program.dataSistemaAccesso.ToShortDateString() + "'";

                    PrintDocument printDocument = new PrintDocument();
                    printDialog1.Document = printDocument;
                    DialogResult result = printDialog1.ShowDialog();

                    if (result == DialogResult.OK)
                    {
                        localPrinter = printDocument.PrinterSettings.PrinterName;
                    }
                    else
                    {
                        PrinterSettings settings = new PrinterSettings();
                        localPrinter = settings.PrinterName;
                    }
                    myReport.DataDefinition.FormulaFields["dalconto"].Text = "'" + DgvDett.Rows[e.RowIndex].Cells["descrizioneDA"].Value.ToString() + "'";
                    myReport.DataDefinition.FormulaFields["alconto"].Text = "'" + DgvDett.Rows[e.RowIndex].Cells["descrizionea"].Value.ToString() + "'";
                    myReport.DataDefinition.FormulaFields["causale"].Text = "'" + DgvDett.Rows[e.RowIndex].Cells["Causale"].Value.ToString().Replace("'", "''") + "'"; ;
                    myReport.DataDefinition.FormulaFields["datamovimento"].Text = "'" + Convert.ToDateTime(DgvDett.Rows[e.RowIndex].Cells["datamovimento"].Value.ToString()).ToShortDateString() + "'";
                    myReport.DataDefinition.FormulaFields["importo"].Text = "'" + string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", Convert.ToDecimal(DgvDett.Rows[e.RowIndex].Cells["ImportoMovimento"].Value.ToString())) + "'";
                    myReport.DataDefinition.FormulaFields["DenominazioneEnte"].Text = "'" + Program.denominazioneSede.Replace("'", "''") + "'";

                    myReport.DataDefinition.FormulaFields["SeMovimento"].Text = "1";
                    DataTable dt = new DataTable();
                    myReport.SetDataSource(dt);
                    myReport.PrintOptions.NoPrinter = false;
                    myReport.PrintOptions.PrinterName = localPrinter;
                    myReport.PrintToPrinter(1, false, 0, 0);
                    myReport.Dispose();

                }
                catch (Exception err)
                {
                    MessageBox.Show(err.Message, "Stampa situazione disponibilità liquide", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// Disposes the designer components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout. The three grids are read-only with user add and delete off, so rows
        /// change only through the handlers above. The date box uses the 00/00/0000 mask, validated
        /// as DateTime. Grid clicks, toolbar buttons, both combos' SelectionChangeCommitted and the
        /// print button are wired to this form's handlers.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmGestioneDisponibilitàLiquide));
            this.saldoIniziale = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.DgvDett = new System.Windows.Forms.DataGridView();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.toolStripDett = new System.Windows.Forms.ToolStrip();
            this.savetoolStripDett = new System.Windows.Forms.ToolStripButton();
            this.deletetoolStripDett = new System.Windows.Forms.ToolStripButton();
            this.annullatoolStripDett = new System.Windows.Forms.ToolStripButton();
            this.grpRiepilogo = new System.Windows.Forms.GroupBox();
            this.totaleExtra = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.totaleMandati = new System.Windows.Forms.TextBox();
            this.totaleReversali = new System.Windows.Forms.TextBox();
            this.saldoFinale = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.dataGridCodici = new System.Windows.Forms.DataGridView();
            this.cboFormaDa = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.cboFormaA = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.causale = new System.Windows.Forms.TextBox();
            this.datamovimento = new System.Windows.Forms.MaskedTextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.lblImporti = new System.Windows.Forms.Label();
            this.importomovimento = new GarviZo.TextEditCurrency();
            this.label13 = new System.Windows.Forms.Label();
            this.cboMeseBilancio = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.esercizio = new System.Windows.Forms.TextBox();
            this.lblDettAzione = new System.Windows.Forms.Label();
            this.cboTipoMovimento = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.dataGridMov = new System.Windows.Forms.DataGridView();
            this.btnStampa = new System.Windows.Forms.Button();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            ((System.ComponentModel.ISupportInitialize)(this.DgvDett)).BeginInit();
            this.toolStripDett.SuspendLayout();
            this.grpRiepilogo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridCodici)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridMov)).BeginInit();
            this.SuspendLayout();
            // 
            // saldoIniziale
            // 
            this.saldoIniziale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saldoIniziale.Location = new System.Drawing.Point(609, 19);
            this.saldoIniziale.MaxLength = 10;
            this.saldoIniziale.Name = "saldoIniziale";
            this.saldoIniziale.ReadOnly = true;
            this.saldoIniziale.Size = new System.Drawing.Size(122, 21);
            this.saldoIniziale.TabIndex = 1;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.Location = new System.Drawing.Point(-69, 143);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(60, 15);
            this.label22.TabIndex = 204;
            this.label22.Text = "Capitolo";
            // 
            // DgvDett
            // 
            this.DgvDett.AllowUserToAddRows = false;
            this.DgvDett.AllowUserToDeleteRows = false;
            this.DgvDett.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DgvDett.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DgvDett.Location = new System.Drawing.Point(12, 414);
            this.DgvDett.Name = "DgvDett";
            this.DgvDett.ReadOnly = true;
            this.DgvDett.Size = new System.Drawing.Size(798, 84);
            this.DgvDett.TabIndex = 4;
            this.DgvDett.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvDett_CellClick);
            this.DgvDett.DoubleClick += new System.EventHandler(this.DgvDett_DoubleClick);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(-74, -7);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(37, 15);
            this.label4.TabIndex = 202;
            this.label4.Text = "Note";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(508, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 15);
            this.label1.TabIndex = 206;
            this.label1.Text = "Saldo Iniziale";
            // 
            // toolStripDett
            // 
            this.toolStripDett.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.toolStripDett.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.toolStripDett.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripDett.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.savetoolStripDett,
            this.deletetoolStripDett,
            this.annullatoolStripDett});
            this.toolStripDett.Location = new System.Drawing.Point(668, 386);
            this.toolStripDett.Name = "toolStripDett";
            this.toolStripDett.Size = new System.Drawing.Size(81, 25);
            this.toolStripDett.TabIndex = 209;
            this.toolStripDett.Text = "toolStrip1";
            // 
            // savetoolStripDett
            // 
            this.savetoolStripDett.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.savetoolStripDett.Image = global::GarviZo.Properties.Resources.imageButton;
            this.savetoolStripDett.ImageTransparentColor = System.Drawing.Color.Black;
            this.savetoolStripDett.Name = "savetoolStripDett";
            this.savetoolStripDett.Size = new System.Drawing.Size(23, 22);
            this.savetoolStripDett.Text = "Save";
            this.savetoolStripDett.ToolTipText = "Salva";
            this.savetoolStripDett.Click += new System.EventHandler(this.savetoolStripDett_Click);
            // 
            // deletetoolStripDett
            // 
            this.deletetoolStripDett.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deletetoolStripDett.Image = global::GarviZo.Properties.Resources.delete;
            this.deletetoolStripDett.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deletetoolStripDett.Name = "deletetoolStripDett";
            this.deletetoolStripDett.Size = new System.Drawing.Size(23, 22);
            this.deletetoolStripDett.ToolTipText = "Elimina";
            this.deletetoolStripDett.Click += new System.EventHandler(this.deletetoolStripDett_Click);
            // 
            // annullatoolStripDett
            // 
            this.annullatoolStripDett.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.annullatoolStripDett.Image = global::GarviZo.Properties.Resources.bClose1;
            this.annullatoolStripDett.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.annullatoolStripDett.Name = "annullatoolStripDett";
            this.annullatoolStripDett.Size = new System.Drawing.Size(23, 22);
            this.annullatoolStripDett.Text = "toolStripButton1";
            this.annullatoolStripDett.ToolTipText = "Annulla";
            this.annullatoolStripDett.Click += new System.EventHandler(this.annullatoolStripDett_Click);
            // 
            // grpRiepilogo
            // 
            this.grpRiepilogo.Controls.Add(this.totaleExtra);
            this.grpRiepilogo.Controls.Add(this.label9);
            this.grpRiepilogo.Controls.Add(this.label8);
            this.grpRiepilogo.Controls.Add(this.label2);
            this.grpRiepilogo.Controls.Add(this.totaleMandati);
            this.grpRiepilogo.Controls.Add(this.totaleReversali);
            this.grpRiepilogo.Controls.Add(this.saldoFinale);
            this.grpRiepilogo.Controls.Add(this.label7);
            this.grpRiepilogo.Controls.Add(this.label6);
            this.grpRiepilogo.Controls.Add(this.label5);
            this.grpRiepilogo.Controls.Add(this.label3);
            this.grpRiepilogo.Controls.Add(this.saldoIniziale);
            this.grpRiepilogo.Controls.Add(this.label1);
            this.grpRiepilogo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.grpRiepilogo.Location = new System.Drawing.Point(12, 33);
            this.grpRiepilogo.Name = "grpRiepilogo";
            this.grpRiepilogo.Size = new System.Drawing.Size(798, 99);
            this.grpRiepilogo.TabIndex = 210;
            this.grpRiepilogo.TabStop = false;
            this.grpRiepilogo.Text = "Riepilogo disponibilità";
            // 
            // totaleExtra
            // 
            this.totaleExtra.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.totaleExtra.Location = new System.Drawing.Point(333, 71);
            this.totaleExtra.MaxLength = 10;
            this.totaleExtra.Name = "totaleExtra";
            this.totaleExtra.ReadOnly = true;
            this.totaleExtra.Size = new System.Drawing.Size(122, 21);
            this.totaleExtra.TabIndex = 217;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(158, 74);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(12, 15);
            this.label9.TabIndex = 216;
            this.label9.Text = "-";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(312, 74);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(15, 15);
            this.label8.TabIndex = 215;
            this.label8.Text = "+";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(6, 74);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(15, 15);
            this.label2.TabIndex = 214;
            this.label2.Text = "+";
            // 
            // totaleMandati
            // 
            this.totaleMandati.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.totaleMandati.Location = new System.Drawing.Point(176, 71);
            this.totaleMandati.MaxLength = 10;
            this.totaleMandati.Name = "totaleMandati";
            this.totaleMandati.ReadOnly = true;
            this.totaleMandati.Size = new System.Drawing.Size(122, 21);
            this.totaleMandati.TabIndex = 213;
            // 
            // totaleReversali
            // 
            this.totaleReversali.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.totaleReversali.Location = new System.Drawing.Point(27, 71);
            this.totaleReversali.MaxLength = 10;
            this.totaleReversali.Name = "totaleReversali";
            this.totaleReversali.ReadOnly = true;
            this.totaleReversali.Size = new System.Drawing.Size(122, 21);
            this.totaleReversali.TabIndex = 212;
            // 
            // saldoFinale
            // 
            this.saldoFinale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.saldoFinale.Location = new System.Drawing.Point(609, 71);
            this.saldoFinale.MaxLength = 10;
            this.saldoFinale.Name = "saldoFinale";
            this.saldoFinale.ReadOnly = true;
            this.saldoFinale.Size = new System.Drawing.Size(122, 21);
            this.saldoFinale.TabIndex = 211;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(508, 71);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(88, 15);
            this.label7.TabIndex = 210;
            this.label7.Text = "Saldo Finale";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(330, 53);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(144, 15);
            this.label6.TabIndex = 209;
            this.label6.Text = "Movimenti extra cont.";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(203, 53);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(59, 15);
            this.label5.TabIndex = 208;
            this.label5.Text = "Mandati";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(53, 53);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(67, 15);
            this.label3.TabIndex = 207;
            this.label3.Text = "Reversali";
            // 
            // dataGridCodici
            // 
            this.dataGridCodici.AllowUserToAddRows = false;
            this.dataGridCodici.AllowUserToDeleteRows = false;
            this.dataGridCodici.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridCodici.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridCodici.Location = new System.Drawing.Point(12, 138);
            this.dataGridCodici.Name = "dataGridCodici";
            this.dataGridCodici.ReadOnly = true;
            this.dataGridCodici.Size = new System.Drawing.Size(798, 120);
            this.dataGridCodici.TabIndex = 211;
            // 
            // cboFormaDa
            // 
            this.cboFormaDa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFormaDa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboFormaDa.FormattingEnabled = true;
            this.cboFormaDa.Location = new System.Drawing.Point(173, 299);
            this.cboFormaDa.Name = "cboFormaDa";
            this.cboFormaDa.Size = new System.Drawing.Size(210, 23);
            this.cboFormaDa.TabIndex = 212;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(54, 302);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(113, 15);
            this.label10.TabIndex = 213;
            this.label10.Text = "Spostamento Da";
            // 
            // cboFormaA
            // 
            this.cboFormaA.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFormaA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboFormaA.FormattingEnabled = true;
            this.cboFormaA.Location = new System.Drawing.Point(468, 299);
            this.cboFormaA.Name = "cboFormaA";
            this.cboFormaA.Size = new System.Drawing.Size(210, 23);
            this.cboFormaA.TabIndex = 214;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(447, 302);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(15, 15);
            this.label11.TabIndex = 215;
            this.label11.Text = "A";
            // 
            // causale
            // 
            this.causale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.causale.Location = new System.Drawing.Point(173, 362);
            this.causale.MaxLength = 255;
            this.causale.Name = "causale";
            this.causale.Size = new System.Drawing.Size(629, 21);
            this.causale.TabIndex = 217;
            // 
            // datamovimento
            // 
            this.datamovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.datamovimento.Location = new System.Drawing.Point(173, 331);
            this.datamovimento.Mask = "00/00/0000";
            this.datamovimento.Name = "datamovimento";
            this.datamovimento.Size = new System.Drawing.Size(76, 21);
            this.datamovimento.TabIndex = 216;
            this.datamovimento.ValidatingType = typeof(System.DateTime);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(54, 334);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(111, 15);
            this.label12.TabIndex = 218;
            this.label12.Text = "Data movimento";
            // 
            // lblImporti
            // 
            this.lblImporti.AutoSize = true;
            this.lblImporti.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblImporti.Location = new System.Drawing.Point(400, 334);
            this.lblImporti.Name = "lblImporti";
            this.lblImporti.Size = new System.Drawing.Size(56, 15);
            this.lblImporti.TabIndex = 220;
            this.lblImporti.Text = "Importo";
            // 
            // importomovimento
            // 
            this.importomovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.importomovimento.ForeColor = System.Drawing.Color.Black;
            this.importomovimento.Location = new System.Drawing.Point(468, 331);
            this.importomovimento.MaxLength = 255;
            this.importomovimento.Name = "importomovimento";
            this.importomovimento.Size = new System.Drawing.Size(122, 21);
            this.importomovimento.TabIndex = 219;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(54, 365);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(59, 15);
            this.label13.TabIndex = 221;
            this.label13.Text = "Causale";
            // 
            // cboMeseBilancio
            // 
            this.cboMeseBilancio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMeseBilancio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboMeseBilancio.FormattingEnabled = true;
            this.cboMeseBilancio.Location = new System.Drawing.Point(427, 5);
            this.cboMeseBilancio.Name = "cboMeseBilancio";
            this.cboMeseBilancio.Size = new System.Drawing.Size(118, 23);
            this.cboMeseBilancio.TabIndex = 223;
            this.cboMeseBilancio.SelectionChangeCommitted += new System.EventHandler(this.cboMeseBilancio_SelectionChangeCommitted);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Location = new System.Drawing.Point(316, 9);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(105, 15);
            this.label14.TabIndex = 225;
            this.label14.Text = "Mese contabile";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Location = new System.Drawing.Point(194, 9);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(66, 15);
            this.label15.TabIndex = 224;
            this.label15.Text = "Esercizio";
            // 
            // esercizio
            // 
            this.esercizio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.esercizio.Location = new System.Drawing.Point(266, 6);
            this.esercizio.MaxLength = 100;
            this.esercizio.Name = "esercizio";
            this.esercizio.ReadOnly = true;
            this.esercizio.Size = new System.Drawing.Size(44, 21);
            this.esercizio.TabIndex = 222;
            // 
            // lblDettAzione
            // 
            this.lblDettAzione.AutoSize = true;
            this.lblDettAzione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDettAzione.Location = new System.Drawing.Point(572, 392);
            this.lblDettAzione.Name = "lblDettAzione";
            this.lblDettAzione.Size = new System.Drawing.Size(80, 15);
            this.lblDettAzione.TabIndex = 226;
            this.lblDettAzione.Text = "Dett azione";
            this.lblDettAzione.Visible = false;
            // 
            // cboTipoMovimento
            // 
            this.cboTipoMovimento.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTipoMovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboTipoMovimento.FormattingEnabled = true;
            this.cboTipoMovimento.Location = new System.Drawing.Point(319, 264);
            this.cboTipoMovimento.Name = "cboTipoMovimento";
            this.cboTipoMovimento.Size = new System.Drawing.Size(210, 23);
            this.cboTipoMovimento.TabIndex = 227;
            this.cboTipoMovimento.SelectionChangeCommitted += new System.EventHandler(this.cboTipoMovimento_SelectionChangeCommitted);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(197, 267);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(109, 15);
            this.label16.TabIndex = 228;
            this.label16.Text = "Tipo movimento";
            // 
            // dataGridMov
            // 
            this.dataGridMov.AllowUserToAddRows = false;
            this.dataGridMov.AllowUserToDeleteRows = false;
            this.dataGridMov.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridMov.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridMov.Location = new System.Drawing.Point(12, 504);
            this.dataGridMov.Name = "dataGridMov";
            this.dataGridMov.ReadOnly = true;
            this.dataGridMov.Size = new System.Drawing.Size(798, 84);
            this.dataGridMov.TabIndex = 229;
            this.dataGridMov.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridMov_CellClick);
            // 
            // btnStampa
            // 
            this.btnStampa.FlatAppearance.BorderSize = 2;
            this.btnStampa.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnStampa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStampa.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnStampa.Location = new System.Drawing.Point(737, 5);
            this.btnStampa.Name = "btnStampa";
            this.btnStampa.Size = new System.Drawing.Size(73, 30);
            this.btnStampa.TabIndex = 230;
            this.btnStampa.Text = "Stampa";
            this.btnStampa.UseVisualStyleBackColor = true;
            this.btnStampa.Click += new System.EventHandler(this.btnStampa_Click);
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // FrmGestioneDisponibilitàLiquide
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(822, 596);
            this.Controls.Add(this.btnStampa);
            this.Controls.Add(this.dataGridMov);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.cboTipoMovimento);
            this.Controls.Add(this.lblDettAzione);
            this.Controls.Add(this.cboMeseBilancio);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.esercizio);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.lblImporti);
            this.Controls.Add(this.importomovimento);
            this.Controls.Add(this.causale);
            this.Controls.Add(this.datamovimento);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.cboFormaA);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.cboFormaDa);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.dataGridCodici);
            this.Controls.Add(this.grpRiepilogo);
            this.Controls.Add(this.toolStripDett);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.DgvDett);
            this.Controls.Add(this.label4);
            this.Name = "FrmGestioneDisponibilitàLiquide";
            this.Text = "Gestione Disponibilità Liquide";
            ((System.ComponentModel.ISupportInitialize)(this.DgvDett)).EndInit();
            this.toolStripDett.ResumeLayout(false);
            this.toolStripDett.PerformLayout();
            this.grpRiepilogo.ResumeLayout(false);
            this.grpRiepilogo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridCodici)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridMov)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
    
    
}
