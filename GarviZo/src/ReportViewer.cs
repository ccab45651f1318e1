/*
 * Shows in a tabbed window what a report holds and lets the user export it to PDF or print it. The
 * constructor fills tabs for the main report and then for each subreport through caricaReport,
 * which uses aggiungiScheda to create a read-only grid per tab. The report passed in stays in
 * _report, the object the export and print buttons act on.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace ReportThier
{
    /// <summary>
    /// Visualizzatore dei report: mostra cio' che il report ha ricevuto (nome, campi formula e
    /// tabelle, anche dei sottoreport), una scheda per ciascuno, e lo esporta in PDF o lo stampa.
    /// Chi lo apre imposta Text e chiama Show o ShowDialog.
    /// </summary>
    public partial class ReportViewer : Form
    {
        ReportDocument _report;

        public ReportViewer(ReportDocument report)
        {
            InitializeComponent();
            _report = report;
            this.Text = report.NomeReport;
            lblReport.Text = report.NomeReport + "   " + report.FileReport;

            // The main report's tabs have no prefix; subreport tabs start with the subreport name,
            // e.g. "Dettaglio: Campi formula".
            caricaReport(report, "");
            foreach (ReportDocument sottoreport in report.Subreports)
                caricaReport(sottoreport, sottoreport.NomeReport + ": ");
        }

        /// <summary>
        /// Una scheda per i campi formula, se ce ne sono, e una per ogni tabella; il prefisso
        /// distingue le schede dei sottoreport.
        /// </summary>
        private void caricaReport(ReportDocument report, string prefisso)
        {
            // The formula tab is created only when there is at least one formula field.
            if (report.DataDefinition.FormulaFields.Any())
            {
                DataGridView grigliaCampi = aggiungiScheda(prefisso + "Campi formula");
                grigliaCampi.Columns.Add("Campo", "Campo");
                grigliaCampi.Columns.Add("Valore", "Valore");
                foreach (FormulaFieldDefinition campo in report.DataDefinition.FormulaFields)
                    grigliaCampi.Rows.Add(campo.Nome, campo.Valore);
            }

            foreach (DataTable tabella in report.Tabelle)
            {
                string nome = tabella.TableName == "" ? "Tabella" : tabella.TableName;
                // A tab title ends with the row count, e.g. an unnamed table with 12 rows becomes
                // "Tabella (12)".
                DataGridView griglia = aggiungiScheda(prefisso + nome + " (" + tabella.Rows.Count + ")");
                griglia.DataSource = tabella;
            }
        }

        private DataGridView aggiungiScheda(string titolo)
        {
            TabPage scheda = new TabPage(titolo);
            DataGridView griglia = new DataGridView();
            griglia.Dock = DockStyle.Fill;
            // Grids only display data: no editing, adding or deleting rows.
            griglia.ReadOnly = true;
            griglia.AllowUserToAddRows = false;
            griglia.AllowUserToDeleteRows = false;
            griglia.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            scheda.Controls.Add(griglia);
            tabReport.TabPages.Add(scheda);
            return griglia;
        }

        private void btnEsportaPdf_Click(object sender, EventArgs e)
        {
            // Suggests the report name as the file name; cancelling the dialog exports nothing.
            saveFileDialogPdf.FileName = _report.NomeReport + ".pdf";
            if (saveFileDialogPdf.ShowDialog() != DialogResult.OK)
                return;
            try
            {
                DiskFileDestinationOptions destinazione = new DiskFileDestinationOptions();
                destinazione.DiskFileName = saveFileDialogPdf.FileName;
                // Export settings are written on the report at each click, so the chosen file
                // replaces any earlier destination.
                _report.ExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                _report.ExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                _report.ExportOptions.FormatOptions = new PdfFormatOptions();
                _report.ExportOptions.DestinationOptions = destinazione;
                _report.Export();
                MessageBox.Show("Esportazione eseguita: " + _report.UltimoPdf, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Errors are shown and leave the window open.
                MessageBox.Show("Esportazione PDF" + System.Environment.NewLine + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnStampa_Click(object sender, EventArgs e)
        {
            try
            {
                // One copy, not collated; a page range of 0 to 0 prints all pages.
                _report.PrintToPrinter(1, false, 0, 0);
                MessageBox.Show("Stampa eseguita: " + _report.UltimoPdf, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Stampa" + System.Environment.NewLine + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
