using System;
using System.Data;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace DataEntityThier
{
    /// <summary>
    /// Esportazione in Excel della griglia (frmGrid.EsportaInExcel): il titolo in A1, i nomi delle
    /// colonne in riga 3 e poi le righe della tabella, in un .xlsx sul desktop.
    /// </summary>
    public class PrintDGV_Excel
    {
        private string _fileGenerato;
        /// <summary>
        /// Percorso dell'ultimo file scritto.
        /// </summary>
        public string FileGenerato
        {
            get { return _fileGenerato; }
        }

        public void Print_DataGridView_Excel(DataTable dt, string title)
        {
            string file = Path.Combine(FoglioExcel.Desktop(), FoglioExcel.NomeFile(title) + " " + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".xlsx");

            using (SpreadsheetDocument documento = FoglioExcel.Crea(file, "Foglio1"))
            {
                Worksheet foglio = FoglioExcel.Foglio(documento, "Foglio1");
                FoglioExcel.Scrivi(foglio, "A1", title, FoglioExcel.StileGrassetto);

                for (int c = 0; c < dt.Columns.Count; c++)
                    FoglioExcel.Scrivi(foglio, FoglioExcel.Colonna(c + 1) + "3", dt.Columns[c].ColumnName, FoglioExcel.StileGrassetto);

                // le righe si aggiungono in fondo, in ordine, senza cercare la cella
                SheetData dati = foglio.GetFirstChild<SheetData>();
                for (int r = 0; r < dt.Rows.Count; r++)
                {
                    Row riga = new Row { RowIndex = (uint)(r + 4) };
                    dati.Append(riga);
                    for (int c = 0; c < dt.Columns.Count; c++)
                    {
                        Cell cella = new Cell { CellReference = FoglioExcel.Colonna(c + 1) + (r + 4).ToString() };
                        riga.Append(cella);
                        object valore = dt.Rows[r][c];
                        FoglioExcel.Valore(cella, valore, valore is decimal ? FoglioExcel.StileImporto : (uint?)null);
                    }
                }
                foglio.Save();
            }
            _fileGenerato = file;

            // il file si apre col programma associato, dove c'e'
            try
            {
                System.Diagnostics.Process.Start(file);
            }
            catch (Exception)
            {
            }
        }
    }
}
