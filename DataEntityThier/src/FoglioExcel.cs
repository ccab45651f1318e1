using System;
using System.Globalization;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

namespace DataEntityThier
{
    /// <summary>
    /// Scrittura delle cartelle Excel (.xlsx) con DocumentFormat.OpenXml: i prospetti partono da un
    /// modello .xltx, l'esportazione della griglia da una cartella vuota. I file vanno sul desktop.
    /// </summary>
    internal static class FoglioExcel
    {
        // stili della cartella creata da zero: 0 normale, 1 grassetto, 2 data, 3 importo
        internal const uint StileNormale = 0, StileGrassetto = 1, StileData = 2, StileImporto = 3;

        /// <summary>
        /// Cartella del desktop dell'utente, creata se manca.
        /// </summary>
        internal static string Desktop()
        {
            string cartella = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            if (string.IsNullOrEmpty(cartella))
                cartella = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Desktop");
            Directory.CreateDirectory(cartella);
            return cartella;
        }

        /// <summary>
        /// Nome di file ammesso dal sistema, ricavato da un titolo.
        /// </summary>
        internal static string NomeFile(string titolo)
        {
            string nome = new string((titolo ?? "").Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c).ToArray()).Trim();
            return nome.Length == 0 ? "Foglio" : nome;
        }

        /// <summary>
        /// Copia il modello .xltx in un .xlsx e ne fa una cartella di lavoro. Il percorso composto
        /// dai form con '\' vale anche dove il separatore e' '/'.
        /// </summary>
        internal static SpreadsheetDocument ApriDaModello(string modello, string file)
        {
            modello = modello.Replace('\\', Path.DirectorySeparatorChar);
            if (!File.Exists(modello))
                throw new FileNotFoundException("Modello Excel non trovato: " + modello, modello);
            File.Copy(modello, file, true);
            SpreadsheetDocument documento = SpreadsheetDocument.Open(file, true);
            documento.ChangeDocumentType(SpreadsheetDocumentType.Workbook);
            return documento;
        }

        /// <summary>
        /// Cartella nuova con un foglio e gli stili di base.
        /// </summary>
        internal static SpreadsheetDocument Crea(string file, string nomeFoglio)
        {
            SpreadsheetDocument documento = SpreadsheetDocument.Create(file, SpreadsheetDocumentType.Workbook);
            WorkbookPart wb = documento.AddWorkbookPart();
            wb.Workbook = new Workbook();
            WorkbookStylesPart stili = wb.AddNewPart<WorkbookStylesPart>();
            stili.Stylesheet = new Stylesheet(
                new NumberingFormats(new NumberingFormat { NumberFormatId = 164, FormatCode = "#,##0.00" }) { Count = 1 },
                new Fonts(new Font(), new Font(new Bold())) { Count = 2 },
                new Fills(new Fill(new PatternFill { PatternType = PatternValues.None }),
                          new Fill(new PatternFill { PatternType = PatternValues.Gray125 })) { Count = 2 },
                new Borders(new Border()) { Count = 1 },
                new CellFormats(new CellFormat(),
                                new CellFormat { FontId = 1, ApplyFont = true },
                                new CellFormat { NumberFormatId = 14, ApplyNumberFormat = true },
                                new CellFormat { NumberFormatId = 164, ApplyNumberFormat = true }) { Count = 4 });
            WorksheetPart ws = wb.AddNewPart<WorksheetPart>();
            ws.Worksheet = new Worksheet(new SheetData());
            wb.Workbook.AppendChild(new Sheets(new Sheet { Id = wb.GetIdOfPart(ws), SheetId = 1, Name = nomeFoglio }));
            return documento;
        }

        /// <summary>
        /// Foglio per nome, o il primo se il nome manca.
        /// </summary>
        internal static Worksheet Foglio(SpreadsheetDocument documento, string nome)
        {
            WorkbookPart wb = documento.WorkbookPart;
            Sheet foglio = wb.Workbook.Sheets.Elements<Sheet>().FirstOrDefault(s => string.Equals(s.Name, nome, StringComparison.OrdinalIgnoreCase))
                           ?? wb.Workbook.Sheets.Elements<Sheet>().First();
            return ((WorksheetPart)wb.GetPartById(foglio.Id)).Worksheet;
        }

        /// <summary>
        /// Lettera della colonna (1 = A).
        /// </summary>
        internal static string Colonna(int numero)
        {
            string lettere = "";
            for (; numero > 0; numero = (numero - 1) / 26)
                lettere = (char)('A' + (numero - 1) % 26) + lettere;
            return lettere;
        }

        /// <summary>
        /// Scrive un valore nella cella (es. "B5"): numeri come numeri, date come data, il resto
        /// come testo; null svuota la cella. Lo stile gia' presente (del modello) resta se non se ne
        /// indica un altro.
        /// </summary>
        internal static void Scrivi(Worksheet foglio, string riferimento, object valore, uint? stile = null)
        {
            Valore(Cella(foglio, riferimento), valore, stile);
        }

        internal static void Valore(Cell cella, object valore, uint? stile)
        {
            cella.CellFormula = null;
            cella.CellValue = null;
            cella.InlineString = null;
            if (stile.HasValue)
                cella.StyleIndex = stile.Value;

            if (valore == null || valore == DBNull.Value)
            {
                cella.DataType = null;
                return;
            }
            if (valore is DateTime)
            {
                cella.DataType = null;
                cella.CellValue = new CellValue(((DateTime)valore).ToOADate().ToString(CultureInfo.InvariantCulture));
                if (!stile.HasValue && cella.StyleIndex == null)
                    cella.StyleIndex = StileData;
            }
            else if (valore is decimal || valore is double || valore is float || valore is int || valore is long || valore is short || valore is byte)
            {
                cella.DataType = null;
                cella.CellValue = new CellValue(Convert.ToDecimal(valore).ToString(CultureInfo.InvariantCulture));
            }
            else if (valore is bool)
            {
                cella.DataType = CellValues.Boolean;
                cella.CellValue = new CellValue((bool)valore ? "1" : "0");
            }
            else
            {
                cella.DataType = CellValues.InlineString;
                cella.InlineString = new InlineString(new Text(valore.ToString()) { Space = SpaceProcessingModeValues.Preserve });
            }
        }

        /// <summary>
        /// Cella del foglio, creata al suo posto (riga e colonna in ordine) se manca.
        /// </summary>
        private static Cell Cella(Worksheet foglio, string riferimento)
        {
            SheetData dati = foglio.GetFirstChild<SheetData>();
            string lettere = new string(riferimento.TakeWhile(char.IsLetter).ToArray()).ToUpperInvariant();
            uint numeroRiga = uint.Parse(riferimento.Substring(lettere.Length));
            riferimento = lettere + numeroRiga.ToString();

            Row riga = dati.Elements<Row>().FirstOrDefault(r => r.RowIndex != null && r.RowIndex.Value == numeroRiga);
            if (riga == null)
            {
                riga = new Row { RowIndex = numeroRiga };
                Row dopo = dati.Elements<Row>().FirstOrDefault(r => r.RowIndex != null && r.RowIndex.Value > numeroRiga);
                if (dopo != null)
                    dati.InsertBefore(riga, dopo);
                else
                    dati.Append(riga);
            }

            Cell cella = riga.Elements<Cell>().FirstOrDefault(c => string.Equals(c.CellReference, riferimento, StringComparison.OrdinalIgnoreCase));
            if (cella == null)
            {
                cella = new Cell { CellReference = riferimento };
                Cell successiva = riga.Elements<Cell>().FirstOrDefault(c => c.CellReference != null && NumeroColonna(c.CellReference) > NumeroColonna(riferimento));
                if (successiva != null)
                    riga.InsertBefore(cella, successiva);
                else
                    riga.Append(cella);
            }
            return cella;
        }

        private static int NumeroColonna(string riferimento)
        {
            int numero = 0;
            foreach (char c in riferimento.ToUpperInvariant().TakeWhile(char.IsLetter))
                numero = numero * 26 + (c - 'A' + 1);
            return numero;
        }

        /// <summary>
        /// Chiede ad Excel di ricalcolare le formule del modello all'apertura.
        /// </summary>
        internal static void RicalcolaAllApertura(SpreadsheetDocument documento)
        {
            Workbook wb = documento.WorkbookPart.Workbook;
            CalculationProperties calcolo = wb.GetFirstChild<CalculationProperties>();
            if (calcolo == null)
                calcolo = wb.AppendChild(new CalculationProperties());
            calcolo.FullCalculationOnLoad = true;
        }
    }
}
