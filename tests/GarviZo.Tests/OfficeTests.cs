/*
 * Tests the Word mail merge on the template under Modelli and the update of the Belfiore cadastral
 * codes from ISTAT spreadsheets, working against the database through DataInterface. The first
 * merge test runs interactively and reads the Word window the merge opens. The second inserts a
 * company with InserisciAnagrafica, merges its row into a PDF and reads that PDF back. The
 * cadastral test builds .xlsx files with Foglio and Riga, zips one of them and runs
 * AggiornaCodiciCatastali on the folder. The two tests that write rows delete them in a finally
 * block, so a failed assertion still removes the data.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using DataEntityThier;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Xunit;

namespace GarviZo.Tests
{
    // Modelli Word (stampa unione sul modello di Modelli) e aggiornamento dei codici
    // catastali dai file ISTAT
    public class OfficeTests
    {
        /// <summary>
        /// Resolved once against the working directory; the merge writes its data file next to it,
        /// with the same name and a .txt extension, and the first test reads that file.
        /// </summary>
        private static readonly string Modello = Path.GetFullPath(Path.Combine("Modelli", "lettera.dot"));

        // L'ente della sessione, con cui ModifyTable lavora
        public OfficeTests()
        {
            // xUnit creates a new instance for each test, so the entity is set before every test.
            GlobalEnvironment.IdEnteSelezionato = "1";
        }

        [Fact]
        public void ModelliWord_PulsanteWordApreIlModelloConICampiDellaVista()
        {
            // Gli argomenti di FrmTabellaR.btnWord_Click per un codice diverso da "etichette"
            new LettereCertificatiWord().CreaMailmerge("0=1", Modello, true, true, true, false, "ViewListaAnagrafica", "*", "");

            // Last takes the most recently opened form with this title, so an older window with
            // the same title is not read.
            Form word = Application.OpenForms.Cast<Form>().Last(f => f.Text == "Word - lettera.dot");
            // The first control of the Word form carries the merged document text.
            string testo = word.Controls[0].Text;
            // The window is closed before the assertions, so a failure does not leave it open for
            // the next test.
            word.Close();
            Assert.Contains("Campi unione: IdAnagrafica, Cognome, Nome, Denominazione, CodiceFiscale", testo);
            Assert.Contains("«Denominazione»", testo);
            // The data file starts with a header of field names separated by semicolons, in view
            // column order.
            Assert.StartsWith("IdAnagrafica;Cognome;", File.ReadAllText(Path.ChangeExtension(Modello, ".txt")));
        }

        [Fact]
        public void ModelliWord_ProtocolloAutomaticoScriveIlDocumentoConIValoriDellaRiga()
        {
            using Messaggi messaggi = new Messaggi();
            int id = InserisciAnagrafica(messaggi);
            // The id in the file name keeps this PDF apart from those of other inserted rows.
            string pdf = Path.Combine(Path.GetTempPath(), "lettera-" + id + ".pdf");
            try
            {
                LettereCertificatiWord lettere = new LettereCertificatiWord();
                lettere.ProtocollAutomatica = true;
                lettere.OutputPathFile = pdf;
                // The filter selects only the inserted row, so the output should hold a single
                // page.
                lettere.CreaMailmerge("IdAnagrafica = " + id, Modello, false, false, true, true, "ViewListaAnagrafica", "*", "");

                iTextSharp.text.pdf.PdfReader lettore = new iTextSharp.text.pdf.PdfReader(pdf);
                Assert.Equal(1, lettore.NumberOfPages);
                // The raw page content is decoded as Windows-1252 text; PDF string literals escape
                // parentheses with a backslash, which is why the province appears as "\\(MI\\)".
                string pagina = Encoding.GetEncoding(1252).GetString(lettore.GetPageContent(1));
                Assert.Contains("Spett.le VERDI COSTRUZIONI SRL", pagina);
                Assert.Contains("VIA GARIBALDI 12", pagina);
                Assert.Contains("20121 MILANO \\(MI\\)", pagina);
                Assert.Contains("Codice fiscale: 01234567890", pagina);
            }
            finally
            {
                File.Delete(pdf);
                UtilitiesSupport util = new UtilitiesSupport();
                XElement chiave = util.Parametro("@IdAnagrafica", id);
                // Both deletes run in one ModifyTable call with the same @IdAnagrafica parameter;
                // the commands are numbered so the address rows are removed before the person they
                // point to.
                new DataInterface().ModifyTable(new XDocument(new XElement("row", util.Comando(1, "Indirizzi", "Delete From Indirizzi Where IdAnagrafica = @IdAnagrafica", chiave),
                    util.Comando(2, "AnagraficaPersona", "Delete From AnagraficaPersona Where IdAnagrafica = @IdAnagrafica", chiave))), Guid.Empty, "AnagraficaPersona");
            }
        }

        [Fact]
        public void CodiciCatastali_AggiornaBelfioreDaiFileIstatAncheZippati()
        {
            using Messaggi messaggi = new Messaggi();
            DataInterface dati = new DataInterface();
            // Snapshot of the current codes; the generated files repeat all of them plus two new
            // ones, so the table should grow by exactly two rows.
            DataTable esistenti = dati.returnData("Catastale, Comune, Provincia", "Belfiore", "", "Catastale");
            // The "N" format gives 32 hex digits without dashes, so each run gets its own folder.
            string cartella = Path.Combine(Path.GetTempPath(), "istat-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(cartella);
            try
            {
                // Comuni: A codice, C provincia, D comune, I descrizione; stati esteri: C nome, D codice, I descrizione
                var italia = esistenti.AsEnumerable().Where(r => r["Provincia"].ToString() != "EE")
                    .Select(r => new[] { r["Catastale"].ToString(), "", r["Provincia"].ToString(), r["Comune"].ToString(), "", "", "", "", "X" }).ToList();
                // A new municipality in column A with code A999; the apostrophe checks that the
                // text survives the write to the database unchanged.
                italia.Add(new[] { "A999", "", "PV", "SANT'ANGELO DI PROVA", "", "", "", "", "X" });
                // Rows with province "EE" are the foreign states and go into the second file, with
                // name and code swapped into columns C and D.
                var estero = esistenti.AsEnumerable().Where(r => r["Provincia"].ToString() == "EE")
                    .Select(r => new[] { "", "", r["Comune"].ToString(), r["Catastale"].ToString(), "", "", "", "", "X" }).ToList();
                // Z999 is the new foreign state; after the update it is expected with province
                // "EE", which the update supplies itself.
                estero.Add(new[] { "", "", "COTE D'IVOIRE", "Z999", "", "", "", "", "X" });
                Foglio(Path.Combine(cartella, "comuni.xlsx"), italia);
                Foglio(Path.Combine(cartella, "esteri.xlsx"), estero);
                using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile())
                {
                    // An empty directory name puts the spreadsheet at the root of the archive.
                    zip.AddFile(Path.Combine(cartella, "esteri.xlsx"), "");
                    zip.Save(Path.Combine(cartella, "esteri.zip"));
                }
                // With the .xlsx gone, the foreign data can come only from the zip.
                File.Delete(Path.Combine(cartella, "esteri.xlsx"));

                AggiornaCodiciCatastali aggiorna = new AggiornaCodiciCatastali();
                aggiorna.Path = cartella;
                aggiorna.FileItalia = "comuni.xlsx";
                aggiorna.FileEstero = "esteri.zip";
                // On failure the collected messages become the assertion text.
                Assert.True(aggiorna.EseguiAggiornamento(), string.Join(" | ", messaggi.Testi));

                DataTable belfiore = dati.returnData("Catastale, Comune, Provincia", "Belfiore", "", "Catastale");
                Assert.Equal(esistenti.Rows.Count + 2, belfiore.Rows.Count);
                DataRow comune = belfiore.Select("Catastale = 'A999'").Single();
                Assert.Equal("SANT'ANGELO DI PROVA", comune["Comune"]);
                Assert.Equal("PV", comune["Provincia"]);
                DataRow stato = belfiore.Select("Catastale = 'Z999'").Single();
                Assert.Equal("COTE D'IVOIRE", stato["Comune"]);
                Assert.Equal("EE", stato["Provincia"]);
            }
            finally
            {
                // Only the two added codes are deleted; if the update failed before inserting
                // them, the delete simply affects no rows.
                dati.ModifyTable(new XDocument(new XElement("row", new UtilitiesSupport().Comando(1, "Belfiore", "Delete From Belfiore Where Catastale In ('A999', 'Z999')"))), Guid.Empty, "Belfiore");
                Directory.Delete(cartella, true);
            }
        }

        // Foglio .xlsx con una riga d'intestazione e le righe date dalla colonna A
        private static void Foglio(string file, System.Collections.Generic.List<string[]> righe)
        {
            // Disposing the package at the end of the using block writes the file; the workbook,
            // the worksheet and the Sheets entry must all exist by then.
            using (SpreadsheetDocument documento = SpreadsheetDocument.Create(file, SpreadsheetDocumentType.Workbook))
            {
                WorkbookPart cartella = documento.AddWorkbookPart();
                cartella.Workbook = new Workbook();
                WorksheetPart parte = cartella.AddNewPart<WorksheetPart>();
                SheetData dati = new SheetData();
                // The header takes the first row, and the given rows follow in list order.
                dati.Append(Riga(new[] { "INTESTAZIONE" }));
                foreach (string[] r in righe)
                    dati.Append(Riga(r));
                parte.Worksheet = new Worksheet(dati);
                // GetIdOfPart returns the relationship id that ties the sheet entry to the
                // worksheet part added above.
                cartella.Workbook.AppendChild(new Sheets(new Sheet { Id = cartella.GetIdOfPart(parte), SheetId = 1, Name = "Foglio1" }));
            }
        }

        /// <summary>
        /// Cells carry no reference, so each value goes in the next column in array order; empty
        /// strings still produce cells and keep later values in their columns.
        /// </summary>
        private static Row Riga(string[] valori)
        {
            Row riga = new Row();
            foreach (string v in valori)
                riga.Append(new Cell { DataType = CellValues.InlineString, InlineString = new InlineString(new Text(v)) });
            return riga;
        }

        // Una persona giuridica con un indirizzo, come la registra l'anagrafica
        private static int InserisciAnagrafica(Messaggi messaggi)
        {
            UtilitiesSupport util = new UtilitiesSupport();
            DataInterface dati = new DataInterface();
            // One ModifyTable call inserts the person and the address. The itemvalue marked
            // "autogenerate" with table "table1" supplies IdAnagrafica, the first name in table2's
            // values list, from the key generated for table1.
            XDocument xml = new XDocument(new XElement("row",
                new XElement("table1", new XAttribute("name", "AnagraficaPersona"), new XAttribute("action", "insert"),
                    new XAttribute("values", "([DenominazioneAna],[CodiceFiscale],[SePersonaFisica],[IdEnte],[Esercizio])"),
                    new XAttribute("auto", "yes"), new XAttribute("primarykeytype", "int32"),
                    util.Colonna("DenominazioneAna", "VERDI COSTRUZIONI SRL"), util.Colonna("CodiceFiscale", "01234567890"),
                    util.Colonna("SePersonaFisica", false), util.Colonna("IdEnte", 1), util.Colonna("Esercizio", DateTime.Today.Year)),
                new XElement("table2", new XAttribute("name", "Indirizzi"), new XAttribute("action", "insert"),
                    new XAttribute("values", "([IdAnagrafica],[Denominazione],[NumeroCivico],[CAP],[Comune],[Provincia])"),
                    new XAttribute("auto", "yes"), new XAttribute("primarykeytype", "int32"),
                    new XElement("itemvalue", new XAttribute("value", "autogenerate"), new XAttribute("type", "int32"), new XAttribute("table", "table1")),
                    util.Colonna("Denominazione", "VIA GARIBALDI"), util.Colonna("NumeroCivico", "12"), util.Colonna("CAP", "20121"),
                    util.Colonna("Comune", "MILANO"), util.Colonna("Provincia", "MI"))));
            // If the insert fails, the last message becomes the assertion text.
            Assert.True(dati.ModifyTable(xml, Guid.Empty, "AnagraficaPersona"), messaggi.Ultimo);
            // DictInt is keyed by the table element name; it holds the key generated for the
            // person row.
            return dati.DictInt["table1"];
        }
    }
}
