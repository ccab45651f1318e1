// Sostituto di Crystal Reports: il PDF semplice che prende il posto della pagina impaginata dal
// .rpt. Titolo (nome del report), campi formula, poi ogni tabella a righe e colonne, poi i
// sottoreport allo stesso modo. Il PDF lo scrive iTextSharp (iTextSharp.LGPLv2.Core).
using System;
using System.Data;
using System.IO;
using CrystalDecisions.Shared;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace CrystalDecisions.CrystalReports.Engine
{
    internal static class Pdf
    {
        private static readonly Font fontTitolo = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 14);
        private static readonly Font fontSezione = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 10);
        private static readonly Font fontTesto = FontFactory.GetFont(FontFactory.HELVETICA, 9);
        private static readonly Font fontIntestazione = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 7);
        private static readonly Font fontCella = FontFactory.GetFont(FontFactory.HELVETICA, 7);

        public static void Scrivi(ReportDocument report, string file)
        {
            Rectangle pagina = PageSize.A4;
            // Only the orientation is read from the print options: the page is always A4 with
            // fixed 30-point margins, whereas Crystal Reports takes paper size and margins from
            // the report's own page setup.
            if (report.PrintOptions.PaperOrientation == PaperOrientation.Landscape)
                pagina = pagina.Rotate();
            using (FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write))
            {
                Document documento = new Document(pagina, 30, 30, 30, 30);
                PdfWriter.GetInstance(documento, fs);
                documento.Open();
                documento.Add(new Paragraph(report.NomeReport ?? "Report", fontTitolo));
                ScriviContenuto(documento, report);
                foreach (ReportDocument sottoreport in report.Subreports)
                {
                    documento.Add(new Paragraph("Sottoreport " + sottoreport.NomeReport, fontTitolo) { SpacingBefore = 12 });
                    ScriviContenuto(documento, sottoreport);
                }
                documento.Close();
            }
        }

        private static void ScriviContenuto(Document documento, ReportDocument report)
        {
            foreach (FormulaFieldDefinition campo in report.DataDefinition.FormulaFields)
                documento.Add(new Paragraph(campo.Nome + ": " + campo.Valore, fontTesto));

            foreach (DataTable tabella in report.Tabelle)
            {
                string nome = string.IsNullOrEmpty(tabella.TableName) ? "Tabella" : tabella.TableName;
                documento.Add(new Paragraph(nome + " (" + tabella.Rows.Count + " righe)", fontSezione) { SpacingBefore = 8, SpacingAfter = 4 });
                if (tabella.Columns.Count == 0)
                    continue;
                PdfPTable griglia = new PdfPTable(tabella.Columns.Count);
                griglia.WidthPercentage = 100;
                griglia.HeaderRows = 1;
                foreach (DataColumn colonna in tabella.Columns)
                {
                    PdfPCell cella = new PdfPCell(new Phrase(colonna.ColumnName, fontIntestazione));
                    cella.BackgroundColor = new BaseColor(220, 220, 220);
                    griglia.AddCell(cella);
                }
                foreach (DataRow riga in tabella.Rows)
                    foreach (DataColumn colonna in tabella.Columns)
                        griglia.AddCell(new PdfPCell(new Phrase(Testo(riga[colonna]), fontCella)));
                documento.Add(griglia);
            }
        }

        private static string Testo(object valore)
        {
            if (valore == null || valore == DBNull.Value)
                return "";
            if (valore is DateTime)
            {
                DateTime data = (DateTime)valore;
                return data.TimeOfDay == TimeSpan.Zero ? data.ToShortDateString() : data.ToString();
            }
            return Convert.ToString(valore);
        }
    }
}
