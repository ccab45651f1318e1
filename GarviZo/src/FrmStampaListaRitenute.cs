/*
 * Prints a list of withholdings for a chosen range of months in the access year. Edit fills the
 * two month combos. setToolBarButtons sets up the parent's toolbar and decides whether the run
 * button is enabled. A click checks that the range is in order and then calls Elabora. Elabora
 * loads a report file, sets its heading formulas, and runs four queries: normal movements,
 * reversal movements, and split-payment versions of each. It merges their rows into one table and
 * shows it in a report viewer. Every query reads the same shared state: Program.annoAccesso,
 * Program.idEnteAccessoLogIn and the two combos' SelectedValue.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace GarviZo
{
    /// <summary>
    /// Child form of the main window; Edit and setToolBarButtons override childForm members, and
    /// the casts in setToolBarButtons require the MDI parent to be an mdiForm.
    /// </summary>
    public class FrmStampaListaRitenute : childForm
    {
        private Button btnElaborazione;
        private Label lblMessage;
        private ComboBox cboMeseBilancioDal;
        private Label label2;
        private ComboBox cboMeseBilancioAl;
        private Label label7;
        private GroupBox groupBox1;
        /// <summary>
        /// Runs every query here through returnData, whose arguments, as used in this form, are a
        /// column list, a FROM clause, a WHERE clause and an empty string, and which returns a
        /// DataTable.
        /// </summary>
        private DataEntityThier.DataInterface _dataInterface = new DataEntityThier.DataInterface();
        private DataEntityThier.UtilitiesSupport util = new DataEntityThier.UtilitiesSupport();

        public FrmStampaListaRitenute() 
        {
            InitializeComponent();

            // Must follow InitializeComponent, which sets its own BackColor; in the other order
            // the designer colour would replace the one from Program.
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
        }

        /// <summary>
        /// Hides the base field with new; InitializeComponent here never assigns it, so the null
        /// check in Dispose skips it while it stays null.
        /// </summary>
        private new IContainer components = null;

        /// <summary>
        /// Pulisce le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate; false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Fire this function when EDIT
        /// <summary>
        /// Returns true once both combos are loaded; any exception, including the one rethrown by
        /// CaricaFunzioni, is shown with an initialisation prefix and yields false.
        /// </summary>
        public override bool Edit()
        {
            try
            {
                CaricaFunzioni();
            }
            catch (Exception ec)
            {
                String stringa = "Inizializzazione form" + System.Environment.NewLine;
                MessageBox.Show(stringa + ec.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
            }

            return true;
        }


        /// <summary>
        /// Binds both combos to their own list from CboMesiBilancio(true), showing getValue and
        /// keeping getKey as the value, and preselects the current access month in each.
        /// </summary>
        private void CaricaFunzioni()
        {
            try
            {
                //Combo mese Dal
                cboMeseBilancioDal.DataSource = null;
                // DataSource is cleared first because Items.Clear throws while a data source is
                // bound; this lets the combos be reloaded on a later call.
                cboMeseBilancioDal.Items.Clear();
                cboMeseBilancioDal.DataSource = new DataEntityThier.CaricaComboBox().CboMesiBilancio(true);

                cboMeseBilancioDal.ValueMember = "getKey";
                cboMeseBilancioDal.DisplayMember = "getValue";

                // Index 0 gives a defined selection before the month lookup on the next line.
                cboMeseBilancioDal.SelectedIndex = 0;
                // The month is passed as text, for example "3" for March, not "03", so only an
                // entry whose key equals that value is matched.
                cboMeseBilancioDal.SelectedValue = Program.dataSistemaAccesso.Month.ToString();


                /// Combo mese Al 
                cboMeseBilancioAl.DataSource = null;
                cboMeseBilancioAl.Items.Clear();
                cboMeseBilancioAl.DataSource = new DataEntityThier.CaricaComboBox().CboMesiBilancio(true);

                cboMeseBilancioAl.ValueMember = "getKey";
                cboMeseBilancioAl.DisplayMember = "getValue";

                cboMeseBilancioAl.SelectedIndex = 0;
                cboMeseBilancioAl.SelectedValue = Program.dataSistemaAccesso.Month.ToString();

                
            }
            catch (Exception er)
            {
                // Wraps any load failure with its own message; Edit catches it and reports it to
                // the user.
                throw new Exception("Errore sql nel caricamento periodi" + System.Environment.NewLine + er.Message);
            }
        }

        #endregion

        #region Fire this function when ToolStrip in each form is different
        /// <summary>
        /// Disables every item on the parent's main toolstrip, then re-enables close, print and
        /// help by name; an item name not present makes the indexer return null and the assignment
        /// throw.
        /// </summary>
        public override void setToolBarButtons()
        {
            foreach (ToolStripItem item in ((mdiForm)this.MdiParent).ToolStripPrincipale.Items)
            {
                item.Enabled = false;
            }
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;

            // The run button follows UserEnable of the security check for "chiusura mensile"
            // against Program.userRoles, so users without that right can see the form but not
            // start the print.
            btnElaborazione.Enabled = new DataEntityThier.LevelSecurityUser("chiusura mensile", Program.userRoles, true).UserEnable;

        }
        #endregion

        #region Controlli
        /// <summary>
        /// Rejects a range whose first month is after the last month; equal months pass. Example: 5
        /// and 3 show the error and return false, while 3 and 3 return true.
        /// </summary>
        private Boolean ControlloDati()
        {
            if (Convert.ToInt16(cboMeseBilancioDal.SelectedValue) > Convert.ToInt16(cboMeseBilancioAl.SelectedValue))
            {
                MessageBox.Show("Selezione del periodo errata", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }
        #endregion

        #region Gestione click bottoni
        /// <summary>
        /// Elabora runs only after ControlloDati accepts the range, so the queries never see an
        /// inverted range from this path.
        /// </summary>
        private void btnElaborazione_Click(object sender, EventArgs e)
        {
            if (ControlloDati())
            {
                Elabora();
            }
        }
        #endregion

        #region Elaborazione
        /// <summary>
        /// Loads the report, sets the entity name and period heading, gathers rows from four
        /// queries into dTable and shows the viewer. It shows a message instead if no rows are
        /// found, and shows any exception's message.
        /// </summary>
        private void Elabora()
        {
            try
            {
                // The wait cursor is put back in finally, which also runs on the early return for
                // an empty result.
                this.Cursor = Cursors.WaitCursor;

                CrystalDecisions.CrystalReports.Engine.ReportDocument rpt = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                // The folder comes from the app setting whose key is Program.prefixTest followed
                // by "PathReport"; the report file name is appended after a backslash.
                rpt.Load(System.Configuration.ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\ListaRitenuteMensili.rpt");

                DataTable dTable = new DataTable();
                DataTable BRTable = new DataTable();

                // Reads the entity's name for the logged-in entity id; if no row comes back,
                // Rows[0] throws and the catch shows that message.
                dTable = _dataInterface.returnData("dbo.DatiEnte.RagioneSociale", " dbo.DatiEnte", " dbo.DatiEnte.Id = " + Program.idEnteAccessoLogIn, "");

                // The formula text is a quoted literal, so single quotes in the name are doubled
                // to keep it one literal: L'Ente becomes 'L''Ente'.
                rpt.DataDefinition.FormulaFields["DenominazioneEnte"].Text = "'" + dTable.Rows[0]["RagioneSociale"].ToString().Replace("'", "''") + "'";

                // Equal months produce "MESE" plus the month's upper-cased display text and the
                // access year. Different months produce the "DAL MESE DI … AL MESE DI …" form,
                // with the year written only after the second month.
                if (Convert.ToInt16(cboMeseBilancioDal.SelectedValue) == Convert.ToInt16(cboMeseBilancioAl.SelectedValue))
                {
                    rpt.DataDefinition.FormulaFields["Periodo"].Text = "' MESE " + cboMeseBilancioDal.Text.Trim().ToUpper() + "/" + Program.annoAccesso.ToString() + "'";
                }
                else
                    rpt.DataDefinition.FormulaFields["Periodo"].Text = "' DAL MESE DI " + cboMeseBilancioDal.Text.Trim().ToUpper() + " AL MESE DI " + cboMeseBilancioAl.Text.Trim().ToUpper() + "/" + Program.annoAccesso.ToString() + "'";
                

                #region "Valorizzazione Tabella"

                // Mandates of type 'M' for the access year and entity, with emission month inside
                // the range inclusive. Example: 2 to 4 keeps months 2, 3 and 4. Each is paired
                // through IdRevMandRitenuta with its withholding document, and the chart account
                // comes from that document's detail row. All joins are inner, so a mandate lacking
                // any joined row is left out. Withholdings already listed in
                // ProvvedimentiCompensazionePartiteGiro are excluded.
                dTable = _dataInterface.returnData("dbo.ReversaliMandati.IdRevMand AS Idmandato, dbo.ReversaliMandati.Esercizio, dbo.ReversaliMandati.Numero AS NumeroMandato, dbo.ReversaliMandati.DataEmissione," +
                        "ReversaliMandatiRitenuta.IdRevMand AS IdRitenuta, ReversaliMandatiRitenuta.Esercizio AS EsercizioRitenuta, ReversaliMandatiRitenuta.Numero AS NumeroRitenuta, " +
                        "dbo.TabellaRitenuteFiscali.CodiceRitenuta,dbo.TabellaRitenuteFiscali.Descrizione AS DescrRitenuta, dbo.ViewFornitoriCorrisp.CodiceRicerca," +
                        " dbo.ViewFornitoriCorrisp.Denominazione, dbo.DettaglioReversaliMandati.Competenza,DettaglioReversaliMandatiRitenuta.Competenza AS Ritenuta,rtrim(PianoContiFin.Mastro) + PianoContiFin.Codice as Capitolo ," +
                        " PianoContiFin.Descrizione as DescCapitolo, dbo.DettaglioReversaliMandati.Causale as CausaleMov",
                        " dbo.ReversaliMandati INNER JOIN dbo.ReversaliMandati AS ReversaliMandatiRitenuta ON dbo.ReversaliMandati.IdRevMandRitenuta = ReversaliMandatiRitenuta.IdRevMand" +
                        " INNER JOIN dbo.ViewFornitoriCorrisp ON dbo.ReversaliMandati.IdFornCorrisp = dbo.ViewFornitoriCorrisp.IdFornCorrisp" +
                        " INNER JOIN  dbo.TabellaRitenuteFiscali ON dbo.ViewFornitoriCorrisp.IdRitenuteFiscali = dbo.TabellaRitenuteFiscali.Id" +
                        " INNER JOIN  dbo.DettaglioReversaliMandati ON dbo.ReversaliMandati.IdRevMand = dbo.DettaglioReversaliMandati.IdRevMand" +
                        " INNER JOIN  dbo.DettaglioReversaliMandati AS DettaglioReversaliMandatiRitenuta ON ReversaliMandatiRitenuta.IdRevMand = DettaglioReversaliMandatiRitenuta.IdRevMand" +
                        " INNER JOIN  dbo.PianoContiFin ON DettaglioReversaliMandatiRitenuta.IdPianoContiFinCompetenzaMov = dbo.PianoContiFin.IdPianoContiFin ",
                        " dbo.ReversaliMandati.TipoMovimento = 'M' and dbo.ReversaliMandati.Esercizio = " + Program.annoAccesso.ToString() +
                        " and dbo.ReversaliMandati.IdEnte = " + Program.idEnteAccessoLogIn.ToString() +
                        " and month(dbo.ReversaliMandati.DataEmissione) >= " + Convert.ToInt16(cboMeseBilancioDal.SelectedValue) +
                        " and month(dbo.ReversaliMandati.DataEmissione) <= " + Convert.ToInt16(cboMeseBilancioAl.SelectedValue) +
                        " and not exists (Select * from ProvvedimentiCompensazionePartiteGiro where Idreversale = ReversaliMandatiRitenuta.IdRevMand)"
                        , "");

                // Same shape for reversal records of type 'SM' in the Storno tables, with every
                // column aliased to the names used by the first query.
                BRTable = _dataInterface.returnData("dbo.ReversaliMandatiStorno.IdRevMandStorno AS Idmandato, dbo.ReversaliMandatiStorno.Esercizio, dbo.ReversaliMandatiStorno.Numero AS NumeroMandato, dbo.ReversaliMandatiStorno.DataEmissione," +
                        "ReversaliMandatiRitenutaStorno.IdRevMandStorno AS IdRitenuta, ReversaliMandatiRitenutaStorno.Esercizio AS EsercizioRitenuta, ReversaliMandatiRitenutaStorno.Numero AS NumeroRitenuta," +
                        " dbo.TabellaRitenuteFiscali.CodiceRitenuta,dbo.TabellaRitenuteFiscali.Descrizione AS DescrRitenuta, dbo.ViewFornitoriCorrisp.CodiceRicerca," +
                        " dbo.ViewFornitoriCorrisp.Denominazione, dbo.DettaglioReversaliMandatiStorno.Competenza,DettaglioReversaliMandatiRitenutaStorno.Competenza AS Ritenuta,rtrim(PianoContiFin.Mastro) + PianoContiFin.Codice as Capitolo ," +
                        " PianoContiFin.Descrizione as DescCapitolo, dbo.DettaglioReversaliMandatiStorno.Causale as CausaleMov",
                        " dbo.ReversaliMandatiStorno INNER JOIN dbo.ReversaliMandatiStorno AS ReversaliMandatiRitenutaStorno ON dbo.ReversaliMandatiStorno.IdRevMandRitenutaStorno = ReversaliMandatiRitenutaStorno.IdRevMandStorno" +
                        " INNER JOIN dbo.ViewFornitoriCorrisp ON dbo.ReversaliMandatiStorno.IdFornCorrisp = dbo.ViewFornitoriCorrisp.IdFornCorrisp" +
                        " INNER JOIN  dbo.TabellaRitenuteFiscali ON dbo.ViewFornitoriCorrisp.IdRitenuteFiscali = dbo.TabellaRitenuteFiscali.Id" +
                        " INNER JOIN  dbo.DettaglioReversaliMandatiStorno ON dbo.ReversaliMandatiStorno.IdRevMandStorno = dbo.DettaglioReversaliMandatiStorno.IdRevMandStorno" +
                        " INNER JOIN  dbo.DettaglioReversaliMandatiStorno AS DettaglioReversaliMandatiRitenutaStorno ON ReversaliMandatiRitenutaStorno.IdRevMandStorno = DettaglioReversaliMandatiRitenutaStorno.IdRevMandStorno" +
                        " INNER JOIN  dbo.PianoContiFin ON DettaglioReversaliMandatiRitenutaStorno.IdPianoContiFinCompetenzaMov = dbo.PianoContiFin.IdPianoContiFin ",
                        " dbo.ReversaliMandatiStorno.TipoMovimento = 'SM' and dbo.ReversaliMandatiStorno.Esercizio = " + Program.annoAccesso.ToString() +
                        " and dbo.ReversaliMandatiStorno.IdEnte = " + Program.idEnteAccessoLogIn.ToString() +
                        " and month(dbo.ReversaliMandatiStorno.DataEmissione) >= " + Convert.ToInt16(cboMeseBilancioDal.SelectedValue) +
                        " and month(dbo.ReversaliMandatiStorno.DataEmissione) <= " + Convert.ToInt16(cboMeseBilancioAl.SelectedValue) +
                        " and not exists (Select * from ProvvedimentiCompensazionePartiteGiro where IdReversaleStorno = ReversaliMandatiRitenutaStorno.IdRevMandStorno)"
                        , "");

                // Merge matches columns by name, so the aliases in all four queries must stay
                // identical to keep values in the same report columns.
                dTable.Merge(BRTable);

                DataTable SplitTable = new DataTable();

                // Split-payment mandates: the linked document is found through LinkMandRevSplitIVA
                // instead of IdRevMandRitenuta. CodiceRitenuta and DescrRitenuta are fixed
                // literals, and Competenza adds PercentualeCassa to the detail amount. The join to
                // TabellaRitenuteFiscali still limits rows to suppliers with a matching
                // IdRitenuteFiscali, though none of its columns are selected.
                SplitTable = _dataInterface.returnData("dbo.ReversaliMandati.IdRevMand AS Idmandato, dbo.ReversaliMandati.Esercizio, dbo.ReversaliMandati.Numero AS NumeroMandato, dbo.ReversaliMandati.DataEmissione," +
                        "ReversaliMandatiRitenuta.IdRevMand AS IdRitenuta, ReversaliMandatiRitenuta.Esercizio AS EsercizioRitenuta, ReversaliMandatiRitenuta.Numero AS NumeroRitenuta, " +
                        "'SplitIVA' as CodiceRitenuta,'Scissione Pagamenti' as DescrRitenuta, dbo.ViewFornitoriCorrisp.CodiceRicerca," +
                        " dbo.ViewFornitoriCorrisp.Denominazione, (dbo.DettaglioReversaliMandati.Competenza + dbo.DettaglioReversaliMandati.PercentualeCassa) as Competenza ," +
                        "DettaglioReversaliMandatiRitenuta.Competenza AS Ritenuta,rtrim(PianoContiFin.Mastro) + PianoContiFin.Codice as Capitolo , PianoContiFin.Descrizione as DescCapitolo, dbo.DettaglioReversaliMandati.Causale as CausaleMov",
                        " dbo.ReversaliMandati INNER JOIN " +
                        " LinkMandRevSplitIVA on LinkMandRevSplitIVA.IdRevMand = dbo.ReversaliMandati.IdRevMand " +
                        "Inner Join " +
                        " dbo.ReversaliMandati AS ReversaliMandatiRitenuta ON ReversaliMandatiRitenuta.IdRevMand = LinkMandRevSplitIVA.IdRevSplitIVA" +
                        " INNER JOIN dbo.ViewFornitoriCorrisp ON dbo.ReversaliMandati.IdFornCorrisp = dbo.ViewFornitoriCorrisp.IdFornCorrisp" +
                        " INNER JOIN  dbo.TabellaRitenuteFiscali ON dbo.ViewFornitoriCorrisp.IdRitenuteFiscali = dbo.TabellaRitenuteFiscali.Id" +
                        " INNER JOIN  dbo.DettaglioReversaliMandati ON dbo.ReversaliMandati.IdRevMand = dbo.DettaglioReversaliMandati.IdRevMand" +
                        " INNER JOIN  dbo.DettaglioReversaliMandati AS DettaglioReversaliMandatiRitenuta ON ReversaliMandatiRitenuta.IdRevMand = DettaglioReversaliMandatiRitenuta.IdRevMand" +
                        " INNER JOIN  dbo.PianoContiFin ON DettaglioReversaliMandatiRitenuta.IdPianoContiFinCompetenzaMov = dbo.PianoContiFin.IdPianoContiFin ",
                        " dbo.ReversaliMandati.TipoMovimento = 'M' and dbo.ReversaliMandati.Esercizio = " + Program.annoAccesso.ToString() +
                        " and dbo.ReversaliMandati.IdEnte = " + Program.idEnteAccessoLogIn.ToString() +
                        " and month(dbo.ReversaliMandati.DataEmissione) >= " + Convert.ToInt16(cboMeseBilancioDal.SelectedValue) +
                        " and month(dbo.ReversaliMandati.DataEmissione) <= " + Convert.ToInt16(cboMeseBilancioAl.SelectedValue) +
                        " and not exists (Select * from ProvvedimentiCompensazionePartiteGiro where Idreversale = ReversaliMandatiRitenuta.IdRevMand)"
                        , "");

                // Split rows are added alongside the withholding rows already in dTable.
                dTable.Merge(SplitTable);

                // Reuses SplitTable for the reversal version of the split-payment query, linked
                // through LinkStornoMandRevSplitIVA and filtered on type 'SM'.
                SplitTable = _dataInterface.returnData("dbo.ReversaliMandatiStorno.IdRevMandStorno AS Idmandato, dbo.ReversaliMandatiStorno.Esercizio, dbo.ReversaliMandatiStorno.Numero AS NumeroMandato, dbo.ReversaliMandatiStorno.DataEmissione," +
                        "ReversaliMandatiRitenutaStorno.IdRevMandStorno AS IdRitenuta, ReversaliMandatiRitenutaStorno.Esercizio AS EsercizioRitenuta, ReversaliMandatiRitenutaStorno.Numero AS NumeroRitenuta," +
                        " 'SplitIVA' AS CodiceRitenuta,'Scissione Pagamenti' AS DescrRitenuta, dbo.ViewFornitoriCorrisp.CodiceRicerca," +
                        " dbo.ViewFornitoriCorrisp.Denominazione, (dbo.DettaglioReversaliMandatiStorno.Competenza + dbo.DettaglioReversaliMandatiStorno.PercentualeCassa) as Competenza,DettaglioReversaliMandatiRitenutaStorno.Competenza AS Ritenuta,rtrim(PianoContiFin.Mastro) + PianoContiFin.Codice as Capitolo ," +
                        " PianoContiFin.Descrizione as DescCapitolo, dbo.DettaglioReversaliMandatiStorno.Causale as CausaleMov",
                        " dbo.ReversaliMandatiStorno INNER JOIN LinkStornoMandRevSplitIVA on LinkStornoMandRevSplitIVA.IdRevMandStorno = dbo.ReversaliMandatiStorno.IdRevMandStorno " +
                        "Inner Join " +
                        " dbo.ReversaliMandatiStorno AS ReversaliMandatiRitenutaStorno ON LinkStornoMandRevSplitIVA.IdRevSplitIVAStorno = ReversaliMandatiRitenutaStorno.IdRevMandStorno" +
                        " INNER JOIN dbo.ViewFornitoriCorrisp ON dbo.ReversaliMandatiStorno.IdFornCorrisp = dbo.ViewFornitoriCorrisp.IdFornCorrisp" +
                        " INNER JOIN  dbo.TabellaRitenuteFiscali ON dbo.ViewFornitoriCorrisp.IdRitenuteFiscali = dbo.TabellaRitenuteFiscali.Id" +
                        " INNER JOIN  dbo.DettaglioReversaliMandatiStorno ON dbo.ReversaliMandatiStorno.IdRevMandStorno = dbo.DettaglioReversaliMandatiStorno.IdRevMandStorno" +
                        " INNER JOIN  dbo.DettaglioReversaliMandatiStorno AS DettaglioReversaliMandatiRitenutaStorno ON ReversaliMandatiRitenutaStorno.IdRevMandStorno = DettaglioReversaliMandatiRitenutaStorno.IdRevMandStorno" +
                        " INNER JOIN  dbo.PianoContiFin ON DettaglioReversaliMandatiRitenutaStorno.IdPianoContiFinCompetenzaMov = dbo.PianoContiFin.IdPianoContiFin ",
                        " dbo.ReversaliMandatiStorno.TipoMovimento = 'SM' and dbo.ReversaliMandatiStorno.Esercizio = " + Program.annoAccesso.ToString() +
                        " and dbo.ReversaliMandatiStorno.IdEnte = " + Program.idEnteAccessoLogIn.ToString() +
                        " and month(dbo.ReversaliMandatiStorno.DataEmissione) >= " + Convert.ToInt16(cboMeseBilancioDal.SelectedValue) +
                        " and month(dbo.ReversaliMandatiStorno.DataEmissione) <= " + Convert.ToInt16(cboMeseBilancioAl.SelectedValue) +
                        " and not exists (Select * from ProvvedimentiCompensazionePartiteGiro where IdReversaleStorno = ReversaliMandatiRitenutaStorno.IdRevMandStorno)"
                        , "");
                dTable.Merge(SplitTable);


                // Checked only after all four result sets are merged, so the report opens when any
                // one of them has rows.
                if (dTable.Rows.Count == 0)
                {
                    MessageBox.Show("Non ci sono movimenti da stampare", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The report reads the merged table; its field names must match the column aliases
                // above.
                rpt.SetDataSource(dTable);

                ReportThier.ReportViewer ReportView = new ReportThier.ReportViewer(rpt);
                ReportView.Text = "Stampa Lista Ritenute Mensili";
                // Show is modeless, so this form stays usable while the viewer is open.
                ReportView.Show();

                #endregion

            }
            catch (Exception es)
            {
                // Any failure along the way is shown as its message alone. This includes a missing
                // report file or setting, a failed query, or a formula field name absent from the
                // report.
                MessageBox.Show(es.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        #region "AREA CODICE GENERATO DAL PROGETTISTA"

        /// <summary>
        /// Designer layout. Both combos use DropDownList, so only list entries can be chosen. The
        /// button's Click is wired to btnElaborazione_Click. The BackColor set here is replaced in
        /// the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnElaborazione = new System.Windows.Forms.Button();
            this.lblMessage = new System.Windows.Forms.Label();
            this.cboMeseBilancioDal = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cboMeseBilancioAl = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnElaborazione
            // 
            this.btnElaborazione.FlatAppearance.BorderSize = 2;
            this.btnElaborazione.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnElaborazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnElaborazione.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnElaborazione.Location = new System.Drawing.Point(287, 262);
            this.btnElaborazione.Name = "btnElaborazione";
            this.btnElaborazione.Size = new System.Drawing.Size(162, 55);
            this.btnElaborazione.TabIndex = 13;
            this.btnElaborazione.Text = "Avvia l\'elaborazione";
            this.btnElaborazione.UseVisualStyleBackColor = true;
            this.btnElaborazione.Click += new System.EventHandler(this.btnElaborazione_Click);
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(21, 194);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(0, 15);
            this.lblMessage.TabIndex = 49;
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // cboMeseBilancioDal
            // 
            this.cboMeseBilancioDal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMeseBilancioDal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboMeseBilancioDal.FormattingEnabled = true;
            this.cboMeseBilancioDal.Location = new System.Drawing.Point(276, 48);
            this.cboMeseBilancioDal.Name = "cboMeseBilancioDal";
            this.cboMeseBilancioDal.Size = new System.Drawing.Size(179, 23);
            this.cboMeseBilancioDal.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(83, 51);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(155, 15);
            this.label2.TabIndex = 51;
            this.label2.Text = "Elaborazione dal mese";
            // 
            // cboMeseBilancioAl
            // 
            this.cboMeseBilancioAl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMeseBilancioAl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboMeseBilancioAl.FormattingEnabled = true;
            this.cboMeseBilancioAl.Location = new System.Drawing.Point(276, 88);
            this.cboMeseBilancioAl.Name = "cboMeseBilancioAl";
            this.cboMeseBilancioAl.Size = new System.Drawing.Size(179, 23);
            this.cboMeseBilancioAl.TabIndex = 2;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(176, 91);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(62, 15);
            this.label7.TabIndex = 53;
            this.label7.Text = "al  mese";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.cboMeseBilancioAl);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cboMeseBilancioDal);
            this.groupBox1.Controls.Add(this.lblMessage);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(44, 26);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(653, 155);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Opzioni";
            // 
            // FrmStampaListaRitenute
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(723, 390);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnElaborazione);
            this.Name = "FrmStampaListaRitenute";
            this.Opacity = 0.5D;
            this.Text = "Stampa Lista Ritenute Mensili";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
