/*
 * Lets the user pick a fiscal year, which statements to print (balance sheet, income statement or
 * both) and one of two layouts, then opens one Crystal Reports viewer window per report. Edit
 * presets the year; the button runs Elabora, which handles each ticked statement in its own block.
 * Every report file is loaded from the folder named by the app setting whose key is
 * Program.prefixTest plus "PathReport". Its rows are read through _dataInterface, filtered by the
 * chosen year and Program.idEnteAccessoLogIn, and bound before the viewer is shown.
 * setToolBarButtons sets the parent MDI toolbar for this form.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DataEntityThier;

namespace GarviZo
{
    public partial class FrmStampaContoEconomicoPatrimoniale : childForm
    {
        private string _numFunzione;

        /// <summary>
        /// Shared query helper that every report query in Elabora goes through.
        /// </summary>
        DataInterface _dataInterface = new DataInterface();
        UtilitiesSupport util = new UtilitiesSupport(); 

        public FrmStampaContoEconomicoPatrimoniale()
        {
            InitializeComponent();
            // Replaces the designer colour with the application-wide RGB values from Program.
            this.BackColor = System.Drawing.Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
            // Starts with the financial layout selected, so one radio button is always on; Elabora
            // treats anything other than rdFinanziaria as the reclassified layout.
            rdFinanziaria.Checked = true;
        }

        /// <summary>
        /// Presets the year box with the login year; on any exception it shows the message and
        /// returns false instead of throwing.
        /// </summary>
        public override Boolean Edit()
        {
            try
            {
                //valorizzazione campi passati
                annoesercizio.Text = Program.annoAccesso.ToString();
                return true;
            }
            catch (Exception err)
            {
                string msg = "Inizializzazione form" + Environment.NewLine;
                MessageBox.Show(msg + err.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        private void btnElaborazione_Click(object sender, EventArgs e)
        {
            Elabora();
        }

        /// <summary>
        /// The balance-sheet and income-statement blocks are independent: both, one or neither run
        /// depending on the check boxes, and with neither ticked nothing is opened. An exception at
        /// any step stops the rest, but viewers already shown stay open.
        /// </summary>
        private void Elabora()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                if (ckPatrimoniale.Checked == true)
                {
                    CrystalDecisions.CrystalReports.Engine.ReportDocument report2 = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                    DataTable dataele2 = new DataTable();

                    if (rdFinanziaria.Checked == true)
                    {
                        // Financial balance sheet: account types 'A' and 'P' with FlagStampa set,
                        // and only rows whose sottoconto is present and not zero, since isnull
                        // turns a null into 0.
                        report2.Load(System.Configuration.ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\StatoPatrimonialeFinanziaria.rpt");
                        dataele2 = _dataInterface.returnData("PianoContiPatrEcon.[IdPatrEcon],PianoContiPatrEcon.[Esercizio],[IdEnte],[CodificaConto],[TipoConto],[Gruppo],[Conto],[SottoConto],[Descrizione],"
                            + "ImpoEsercizioAtt, ImpoEsercizioPrec,[FlagStampa]",
                            "PianoContiPatrEcon inner join DatiContabiliPatrimEcon on DatiContabiliPatrimEcon.IdPatrEcon = PianoContiPatrEcon.IdPatrEcon",
                            "PianoContiPatrEcon.Esercizio = " + annoesercizio.Text + " and PianoContiPatrEcon.IdEnte = " + Program.idEnteAccessoLogIn +
                            " and PianoContiPatrEcon.CodificaConto = 'P' and PianoContiPatrEcon.TipoConto in ('A','P') and FlagStampa <> 0 and isnull(sottoconto,0) <> 0", "");
                    }
                    else
                    {
                        // Reclassified balance sheet: account types 'AR' and 'PR' with FlagStampa
                        // set and no sottoconto filter.
                        report2.Load(System.Configuration.ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\StatoPatrimonialeSezioniContrapposte.rpt");
                        dataele2 = _dataInterface.returnData("PianoContiPatrEcon.[IdPatrEcon],PianoContiPatrEcon.[Esercizio],[IdEnte],[CodificaConto],[TipoConto],[Gruppo],[Conto],[SottoConto],[Descrizione],"
                            + "ImpoEsercizioAtt, ImpoEsercizioPrec,[FlagStampa]",
                            "PianoContiPatrEcon inner join DatiContabiliPatrimEcon on DatiContabiliPatrimEcon.IdPatrEcon = PianoContiPatrEcon.IdPatrEcon",
                            "PianoContiPatrEcon.Esercizio = " + annoesercizio.Text + " and PianoContiPatrEcon.IdEnte = " + Program.idEnteAccessoLogIn +
                            " and PianoContiPatrEcon.CodificaConto = 'P' and PianoContiPatrEcon.TipoConto in ('AR','PR') and FlagStampa <> 0 ", "");
                    }

                    // The formula field is looked up by name, so the .rpt must define "Anno" or
                    // the indexer throws and the catch reports it.
                    report2.SetDataSource(dataele2);
                    report2.DataDefinition.FormulaFields["Anno"].Text = annoesercizio.Text;

                    ReportThier.ReportViewer newMDIChild2 = new ReportThier.ReportViewer(report2);
                    if (rdFinanziaria.Checked == true)
                        newMDIChild2.Text = "Stato Patrimoniale (Finanziaria)";
                    else
                        newMDIChild2.Text = "Stato Patrimoniale (Sezioni contrapposte)";


                    // Show is non-modal, so execution continues straight into the income-statement
                    // block and several viewers can be open at once.
                    newMDIChild2.Show();
                }

                if (ckEconomico.Checked == true)
                {
                    // The financial income statement produces three windows from three report
                    // files. The first two share one DataTable; the third adds a reconciliation
                    // subreport.
                    if (rdFinanziaria.Checked == true)
                    {

                        //report finanziaria
                        CrystalDecisions.CrystalReports.Engine.ReportDocument report = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                        CrystalDecisions.CrystalReports.Engine.ReportDocument report1 = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                        CrystalDecisions.CrystalReports.Engine.ReportDocument report2 = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                        report.Load(System.Configuration.ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\ContoEconomicoFinanziariaPrimaPagina.rpt");
                        report1.Load(System.Configuration.ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\ContoEconomicoFinanziariaSecondaPagina.rpt");
                        report2.Load(System.Configuration.ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\ContoEconomicoFinanziariaTerzaPagina.rpt");

                        // Unlike the other queries, this one has no FlagStampa condition: every
                        // 'E' row of type 'C' or 'R' for the year and entity is returned.
                        DataTable dataele = _dataInterface.returnData("PianoContiPatrEcon.[IdPatrEcon],PianoContiPatrEcon.[Esercizio],[IdEnte],[CodificaConto],[TipoConto],[Gruppo],[Conto],[SottoConto],[Descrizione],"
                            + "ImpoEsercizioAtt, ImpoEsercizioPrec,[FlagStampa]",
                            "PianoContiPatrEcon inner join DatiContabiliPatrimEcon on DatiContabiliPatrimEcon.IdPatrEcon = PianoContiPatrEcon.IdPatrEcon",
                            "PianoContiPatrEcon.Esercizio = " + annoesercizio.Text + " and PianoContiPatrEcon.IdEnte = " + Program.idEnteAccessoLogIn +
                            " and PianoContiPatrEcon.CodificaConto = 'E' and PianoContiPatrEcon.TipoConto in ('C','R')", "");

                        report.SetDataSource(dataele);
                        report.DataDefinition.FormulaFields["Anno"].Text = annoesercizio.Text;
                        ReportThier.ReportViewer newMDIChild = new ReportThier.ReportViewer(report);
                        newMDIChild.Text = "Conto Economico - Prima parte (Finanziaria)";
                        newMDIChild.Show();

                        // Reuses the same DataTable rather than querying again, so pages one and
                        // two show identical rows.
                        report1.SetDataSource(dataele);
                        report1.DataDefinition.FormulaFields["Anno"].Text = annoesercizio.Text;
                        ReportThier.ReportViewer newMDIChild1 = new ReportThier.ReportViewer(report1);
                        newMDIChild1.Text = "Conto Economico - Seconda parte (Finanziaria)";
                        newMDIChild1.Show();

                        //estraiamo i dati per il subreport sulla quadratura
                        StampaBilancio obj = new StampaBilancio();
                        // Convert.ToInt32 throws on an empty or non-numeric year; the outer catch
                        // then shows the error, and the first two viewers are already on screen.
                        obj.EsercizioCorrente = Convert.ToInt32(annoesercizio.Text);
                        obj.IdEnte = Program.idEnteAccessoLogIn;

                        obj.SeConsuntivo = true;
                        obj.SePrevisione = false;
                        obj.SeSottoconti = false;
                        obj.SeEntrate = false;
                        obj.SeUscite = false;

                        // For the login year the month is Program.meseAperto, for any other year
                        // it is 12; for example, with meseAperto 5, the login year gives 5 and an
                        // earlier year gives 12.
                        if (Convert.ToInt32(annoesercizio.Text) == Program.annoAccesso)
                            obj.MeseIn = Program.meseAperto;
                        else
                        obj.MeseIn = 12;

                        obj.Formato = "";

                        // The DataSet built by EstraiDati feeds only the subreport; the main page
                        // still uses the account rows in dataele.
                        DataSet ds_risultati1 = obj.EstraiDati();

                        report2.SetDataSource(dataele);
                        // The subreport is found by its name "QUADRATURA", which must exist in the
                        // third .rpt file.
                        report2.Subreports["QUADRATURA"].SetDataSource(ds_risultati1);

                        report2.DataDefinition.FormulaFields["Anno"].Text = annoesercizio.Text;

                        // Same month rule as MeseIn above, so the printed month matches the data
                        // in the subreport.
                        if (Convert.ToInt32(annoesercizio.Text) == Program.annoAccesso)
                            report2.DataDefinition.FormulaFields["Mese"].Text = Program.meseAperto.ToString();
                        else
                            report2.DataDefinition.FormulaFields["Mese"].Text = "12";

                        ReportThier.ReportViewer newMDIChild2 = new ReportThier.ReportViewer(report2);
                        newMDIChild2.Text = "Conto Economico - Quadratura (Finanziaria)";
                        newMDIChild2.Show();
                    }
                    else
                    {
                        //report sezioni contrapposte
                        CrystalDecisions.CrystalReports.Engine.ReportDocument report2 = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                        DataTable dataele2 = new DataTable();

                        // Reclassified income statement: only account type 'ER' rows with
                        // FlagStampa set.
                        report2.Load(System.Configuration.ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\ContoEconomicoSezioniContrapposte.rpt");
                        dataele2 = _dataInterface.returnData("PianoContiPatrEcon.[IdPatrEcon],PianoContiPatrEcon.[Esercizio],[IdEnte],[CodificaConto],[TipoConto],[Gruppo],[Conto],[SottoConto],[Descrizione],"
                        + "ImpoEsercizioAtt, ImpoEsercizioPrec,[FlagStampa]",
                        "PianoContiPatrEcon inner join DatiContabiliPatrimEcon on DatiContabiliPatrimEcon.IdPatrEcon = PianoContiPatrEcon.IdPatrEcon",
                        "PianoContiPatrEcon.Esercizio = " + annoesercizio.Text + " and PianoContiPatrEcon.IdEnte = " + Program.idEnteAccessoLogIn +
                        " and PianoContiPatrEcon.CodificaConto = 'E' and PianoContiPatrEcon.TipoConto in ('ER') and FlagStampa <> 0 ", "");

                        report2.SetDataSource(dataele2);
                        // This report takes the year through a formula named "Esercizio", not
                        // "Anno" as the others do.
                        report2.DataDefinition.FormulaFields["Esercizio"].Text = annoesercizio.Text;

                        ReportThier.ReportViewer newMDIChild2 = new ReportThier.ReportViewer(report2);
                        newMDIChild2.Text = "Conto Economico (Sezioni contrapposte)";
                        newMDIChild2.Show();
                    }
                }

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Restores the cursor whether the reports opened or an exception was caught.
                this.Cursor = Cursors.Default;
            }
        }
        
        /// <summary>
        /// Requires the form to be an MDI child of an mdiForm, because of the cast. All toolbar
        /// items are disabled first, then only close, print and help are re-enabled.
        /// </summary>
        public override void setToolBarButtons()
        {
            foreach (ToolStripItem butItem in ((mdiForm)this.MdiParent).ToolStripPrincipale.Items)
            {
                butItem.Enabled = false;
            }
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = false;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
            // The run button is enabled or disabled according to UserEnable of a LevelSecurityUser
            // built from this role string and Program.userRoles.
            btnElaborazione.Enabled = new LevelSecurityUser("chiusura mensile", Program.userRoles, true).UserEnable;
        }

    }
}
