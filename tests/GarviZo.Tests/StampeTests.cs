/*
 * Checks the data that printing functions hand to report viewers, Excel sheets and PDFs, using
 * rows each test writes for the current year and IdEnte 1. Inserisci runs a parameterised insert
 * through Esegui and DataInterface.ModifyTable and queues the matching delete. Dispose runs those
 * deletes in reverse, so detail rows go before the headers they reference, and then closes message
 * capture, any ReportViewer and the main form. Capitolo, AccImp and RevMand build chapters,
 * assessments/commitments with one detail line, and orders on them, all through Inserisci. Tests
 * either press a form's btnElaborazione and read the viewer grids or the written file, or call the
 * extraction classes directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using DataEntityThier;
using DocumentFormat.OpenXml.Packaging;
using Cell = DocumentFormat.OpenXml.Spreadsheet.Cell;
using ReportThier;
using iTextSharp.text.pdf;
using Xunit;

namespace GarviZo.Tests
{
    // Stampe: i dati che ricevono i report e i prospetti Excel, su movimenti scritti
    // dal test nell'anno corrente dell'ente 1 e cancellati alla fine
    public class StampeTests : IDisposable
    {
        private readonly int anno = DateTime.Today.Year;
        /// <summary>
        /// One delete per inserted row, in insertion order; Dispose walks it backwards.
        /// </summary>
        private readonly List<Action> cancellazioni = new List<Action>();
        private readonly FrmPrincipale principale;
        // gli errori SQL arrivano come MessageBox: chiusi e annotati invece di bloccare il test
        private readonly Messaggi messaggi;

        public StampeTests()
        {
            // Sets Italian conventions for culture-dependent parsing and formatting on the test
            // thread, which the dd/MM dates typed into forms below rely on.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
            principale = Sessione.Apri();
            messaggi = new Messaggi();
        }

        public void Dispose()
        {
            foreach (Action cancella in Enumerable.Reverse(cancellazioni))
                cancella();
            messaggi.Dispose();
            // ToList copies the matches first, because closing a form removes it from OpenForms
            // while it would still be enumerated.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f is ReportViewer).ToList())
                f.Close();
            principale.Close();
        }

        private readonly UtilitiesSupport util = new UtilitiesSupport();

        // una riga scritta con l'insertSQL di ModifyTable, i valori nell'ordine delle colonne nei
        // parametri @colonna; restituisce l'identity
        private int Inserisci(string tabella, string chiave, string colonne, params object[] valori)
        {
            // For example, "Esercizio, Mastro" gives ["@Esercizio", "@Mastro"], and valori[i]
            // binds to nomi[i]; fewer values than columns throws IndexOutOfRangeException.
            string[] nomi = colonne.Split(',').Select(c => "@" + c.Trim()).ToArray();
            int id = Esegui("Insert into " + tabella + " (" + colonne + ") values (" + string.Join(", ", nomi) + ")", true, nomi.Select((n, i) => util.Parametro(n, valori[i])).ToArray());
            // Registered only after Esegui has asserted the insert, so cleanup never targets a row
            // that was not written; the lambda captures this id.
            cancellazioni.Add(() => Esegui("Delete from " + tabella + " where " + chiave + " = @Id", false, util.Parametro("@Id", id)));
            return id;
        }

        // comando con i suoi parametri (util.Parametro)
        private int Esegui(string sql, bool identity, params XElement[] parametri)
        {
            DataInterface dati = new DataInterface();
            // With identity, the action is insertSQL with auto="yes" and the identity is read
            // back; otherwise the action is empty with auto="no", which the queued deletes use,
            // and 0 is returned.
            XElement t = new XElement("table1", new XAttribute("name", "Test"), new XAttribute("action", identity ? "insertSQL" : ""),
                new XAttribute("value", sql), new XAttribute("auto", identity ? "yes" : "no"), new XAttribute("primarykeytype", "int32"), parametri);
            Assert.True(dati.ModifyTable(new XDocument(new XElement("row", t)), Program.idutente, "Movimenti"), string.Join(" | ", messaggi.Testi));
            return identity ? dati.DictInt["table1"] : 0;
        }

        private int Capitolo(string mastro, string codice, int titolo, int categoria)
        {
            // The Capitolo column gets int.Parse(codice), so codice must be numeric; the tests
            // read the chapter back as mastro plus codice, for example "U9901".
            return Inserisci("PianoContiFin", "IdPianoContiFin", "Esercizio, Mastro, Codice, Descrizione, DescrizioneBreve, Titolo, Categoria, Capitolo, Partitaria, IdEnte",
                anno, mastro, codice, "CAPITOLO " + codice, codice, titolo, categoria, int.Parse(codice), null, 1);
        }

        // accertamento/impegno con un dettaglio sul capitolo, imputato all'anno corrente
        private int[] AccImp(string tipo, int numero, decimal importo, int idCapitolo, int esercizio = 0, DateTime? data = null)
        {
            // An esercizio of 0 means the current year; a past year still gets imputed to anno
            // below, which is how the partitario test creates a residual.
            int id = Inserisci("AccertamentiImpegni", "IdAccImp", "Esercizio, TipoMovimento, Numero, IdEnte, DataEmissione, SeChiuso, SeAttivoContabIscritti",
                esercizio == 0 ? anno : esercizio, tipo, numero, 1, data ?? DateTime.Today, false, false);
            int idDett = Inserisci("DettaglioAccertamentiImpegni", "IdDettAccImp", "IdAccImp, Causale, Competenza, Totale, RimanenzaCompetenza",
                id, "CAUSALE " + tipo + numero, importo, importo, importo);
            Inserisci("PianoContiEsercizioAccImp", "Id", "IdDettAccImp, Esercizio, IdPianoContiFinCompetenzaMov, IdEnte", idDett, anno, idCapitolo, 1);
            // Returns the header id and the detail id; RevMand links its header to the first and
            // its detail line to the second.
            return new[] { id, idDett };
        }

        private int RevMand(string tipo, int numero, decimal importo, int idCapitolo, int[] accImp)
        {
            int id = Inserisci("ReversaliMandati", "IdRevMand", "Esercizio, TipoMovimento, Numero, IdEnte, DataEmissione, IdFormePagRisc, IdAccImp",
                anno, tipo, numero, 1, DateTime.Today, "1", accImp[0]);
            Inserisci("DettaglioReversaliMandati", "IdDettRevMand", "IdRevMand, IdDettAccImp, Causale, Competenza, IdPianoContiFinCompetenzaMov, Totale",
                id, accImp[1], "CAUSALE " + tipo + numero, importo, idCapitolo, importo);
            return id;
        }

        internal static DataTable TabellaDelVisualizzatore(ReportViewer viewer, string nome)
        {
            // Single throws unless exactly one grid in the viewer is bound to a DataTable with
            // this name.
            return Controlli(viewer).OfType<DataGridView>().Select(g => g.DataSource as DataTable).Single(t => t != null && t.TableName == nome);
        }

        private static IEnumerable<Control> Controlli(Control c)
        {
            // Depth-first, each control before its own children, so grids nested in panels are
            // reached.
            foreach (Control figlio in c.Controls)
            {
                yield return figlio;
                foreach (Control nipote in Controlli(figlio))
                    yield return nipote;
            }
        }

        [Fact]
        public void StampaMovimenti_DallaMaschera_IlReportRiceveSoloIMandatiDellIntervallo()
        {
            // Two orders of 120.50 and 80 on the same commitment; the range 9001–9001 must leave
            // only the first, with its 120.50 detail.
            int capitolo = Capitolo("U", "9901", 9, 9);
            int[] impegno = AccImp("I", 9001, 500m, capitolo);
            RevMand("M", 9001, 120.50m, capitolo, impegno);
            RevMand("M", 9002, 80m, capitolo, impegno);
            // la maschera carica le categorie dei fornitori dell'anno
            Inserisci("TabellaCategorieFornCorrisp", "Id", "Categoria, Esercizio, Descrizione, IdEnte, SeAssociatoIscritti", "T9", anno, "CATEGORIA DI PROVA", 1, false);

            {
                var f = new FrmStampaMovimenti();
                principale.ShowNewForm(f);
                Assert.True(f.Edit());
                ((ComboBox)f.Controls.Find("cboTipoMovimento", true)[0]).SelectedValue = "M";
                f.Controls.Find("annoesercizioiniziale", true)[0].Text = anno.ToString();
                f.Controls.Find("annoeserciziofinale", true)[0].Text = anno.ToString();
                f.Controls.Find("numeroiniziale", true)[0].Text = "9001";
                f.Controls.Find("numerofinale", true)[0].Text = "9001";
                ((CheckBox)f.Controls.Find("ckInvioStampa", true)[0]).Checked = false;
                ((Button)f.Controls.Find("btnElaborazione", true)[0]).PerformClick();
                Assert.Empty(messaggi.Testi);
            }

            // Single also fails if a viewer from another report is still open.
            ReportViewer viewer = Application.OpenForms.OfType<ReportViewer>().Single();
            Assert.Equal("MANDATI", viewer.Text);
            DataTable movimenti = TabellaDelVisualizzatore(viewer, "Movimenti");
            DataRow mandato = Assert.Single(movimenti.Rows.Cast<DataRow>());
            Assert.Equal(9001, Convert.ToInt32(mandato["Numero"]));
            // Payment form "1", set by RevMand, must come back with this description.
            Assert.Equal("BANCA - CONTO DI TESORERIA", mandato["DescrizioneFPag"].ToString());
            DataRow dettaglio = Assert.Single(TabellaDelVisualizzatore(viewer, "DettaglioMovimenti").Rows.Cast<DataRow>());
            Assert.Equal("U9901", dettaglio["CapitoloComp"].ToString());
            Assert.Equal(120.50m, Convert.ToDecimal(dettaglio["Totale"]));
            Assert.Single(TabellaDelVisualizzatore(viewer, "Fornitori").Rows.Cast<DataRow>());
        }

        [Fact]
        public void StampaMovimenti_DateEAccertamentiSuiCapitoliDellEsercizio()
        {
            int capitolo = Capitolo("E", "9901", 9, 9);
            AccImp("A", 9001, 300m, capitolo);
            AccImp("A", 9002, 40m, capitolo);

            StampaMovimenti sm = new StampaMovimenti { EsercizioCorrente = anno, IdEnte = "1", TipoMovimento = "A", NumeroDal = 9001, NumeroAl = 9002 };
            // Both date bounds are today, matching the DataEmissione AccImp writes by default.
            sm.DataMovimentoDal = sm.DataMovimentoAl = DateTime.Today;
            DataSet ds = sm.EstraiDati();
            Assert.Equal(2, ds.Tables["Movimenti"].Rows.Count);
            Assert.Equal(new[] { "E9901", "E9901" }, ds.Tables["DettaglioMovimenti"].Rows.Cast<DataRow>().Select(r => r["CapitoloComp"].ToString()));

            // un giorno dopo non c'e' niente, ma le tre tabelle ci sono (i chiamanti vi fanno Merge)
            sm.DataMovimentoDal = sm.DataMovimentoAl = DateTime.Today.AddDays(1);
            ds = sm.EstraiDati();
            Assert.Equal(0, ds.Tables["Movimenti"].Rows.Count);
            Assert.Equal(0, ds.Tables["DettaglioMovimenti"].Rows.Count);
            Assert.NotNull(ds.Tables["Fornitori"]);

            // l'accertamento e' stampato solo nell'esercizio contabile a cui e' imputato
            sm.DataMovimentoDal = sm.DataMovimentoAl = DateTime.MinValue;
            // MinValue clears the date filter, so only the year changes: the details imputed to
            // anno drop out for anno + 1.
            sm.EsercizioCorrente = anno + 1;
            Assert.Equal(0, sm.EstraiDati().Tables["DettaglioMovimenti"].Rows.Count);
        }

        [Fact]
        public void StampaPartitario_TotaliPerCapitoloNellIntervalloDiCapitoli()
        {
            int cap1 = Capitolo("U", "9901", 9, 9);
            int cap2 = Capitolo("U", "9902", 9, 9);
            int fuori = Capitolo("U", "9903", 9, 9);
            int[] imp1 = AccImp("I", 9001, 500m, cap1);
            RevMand("M", 9001, 200m, cap1, imp1);
            RevMand("M", 9002, 50m, cap1, imp1);
            AccImp("I", 9002, 70m, cap2);
            // Header dated last year but imputed to anno, so U9902 shows 90 as Residui, and order
            // 9003 for 30 shows as OrdinatoResidui.
            int[] residuo = AccImp("I", 9003, 90m, cap2, anno - 1);
            RevMand("M", 9003, 30m, cap2, residuo);
            // U9903 lies outside the 9901–9902 range, so its 999 must not appear anywhere.
            AccImp("I", 9004, 999m, fuori);

            StampaPartitario sp = new StampaPartitario
            {
                EsercizioCorrente = anno, IdEnte = "1", Mastro = "U", CapitoloDal = "9901", CapitoloAl = "9902",
                MeseIn = 1, MeseFin = 12, CkCompetenza = true, CkResidui = true, CkMaggMin = true
            };
            DataSet ds = sp.EstraiDati();
            DataTable capitoli = ds.Tables["Capitoli"];
            Assert.Equal(new[] { "U9901", "U9902" }, capitoli.Rows.Cast<DataRow>().Select(r => r["Capitolo"].ToString()));
            Assert.Equal(500m, (decimal)capitoli.Rows[0]["Competenza"]);
            // 200 + 50 from orders 9001 and 9002 on the commitment of 500.
            Assert.Equal(250m, (decimal)capitoli.Rows[0]["OrdinatoCompetenza"]);
            Assert.Equal(70m, (decimal)capitoli.Rows[1]["Competenza"]);
            Assert.Equal(90m, (decimal)capitoli.Rows[1]["Residui"]);
            Assert.Equal(30m, (decimal)capitoli.Rows[1]["OrdinatoResidui"]);
            Assert.DoesNotContain(ds.Tables["Movimenti"].Rows.Cast<DataRow>(), r => r["Capitolo"].ToString() == "U9903");

            // solo competenza: i residui restano fuori; quadratura mensile: dei residui solo gli ordinativi
            sp.CkResidui = false;
            // Row 1 is U9902; with residuals unchecked, the 90 from last year becomes 0.
            Assert.Equal(0m, (decimal)sp.EstraiDati().Tables["Capitoli"].Rows[1]["Residui"]);
            sp.CkResidui = true;
            sp.CkQuadraturaMensile = true;
            DataRow cap = sp.EstraiDati().Tables["Capitoli"].Rows[1];
            Assert.Equal(0m, (decimal)cap["Residui"]);
            Assert.Equal(30m, (decimal)cap["OrdinatoResidui"]);
        }

        // Il prospetto dalla sua voce dell'albero: il foglio che scrive sul desktop, cella per cella
        private Dictionary<string, string> Prospetto(string voce, string file, Action<Form> parametri)
        {
            // The sheet is written to the user's desktop under a fixed name; deleting it first
            // keeps an old file from satisfying the test.
            string percorso = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), file);
            File.Delete(percorso);
            principale.ApriNodo(BilancioTests.Nodo(principale, voce));
            Form f = principale.ActiveMdiChild;
            parametri(f);
            ((Button)f.Controls.Find("btnElaborazione", true)[0]).PerformClick();
            // Ultimo is the last captured message, the one shown after the sheet is written.
            Assert.Equal("Il prospetto Excel generato è disponibile nel desktop", messaggi.Ultimo);
            f.Close();
            try
            {
                // Inline-string cells give their text and the others their CellValue, or null when
                // absent; ToDictionary throws on a repeated cell reference.
                using (SpreadsheetDocument doc = SpreadsheetDocument.Open(percorso, false))
                    return doc.WorkbookPart.WorksheetParts.Single().Worksheet.Descendants<Cell>()
                        .ToDictionary(c => c.CellReference.Value, c => c.InlineString != null ? c.InlineString.InnerText : c.CellValue?.Text);
            }
            finally
            {
                // The desktop file is removed even when opening or reading it fails.
                File.Delete(percorso);
            }
        }

        [Fact]
        public void ProspettoQuadraturaPartiteGiro_DallaMaschera_CelleConGliImportiCalcolati()
        {
            // Titolo and categoria are passed through to the chapter rows unchanged.
            int entrata = Capitolo("E", "9901", 9, 99);
            int uscita = Capitolo("U", "9902", 7, 99);
            int[] acc = AccImp("A", 9001, 100m, entrata);
            RevMand("R", 9001, 60m, entrata, acc);
            AccImp("I", 9001, 80m, uscita);

            Dictionary<string, string> celle = Prospetto("Prospetto quadratura partite di giro", "Prospetto quadratura partite di giro " + anno + " mese 12.xlsx", f =>
            {
                ((ComboBox)f.Controls.Find("cboMese", true)[0]).SelectedValue = "12";
                f.Controls.Find("titoloCategoriaEntrate", true)[0].Text = "999";
                f.Controls.Find("titoloCategoriaUscite", true)[0].Text = "799";
                f.Controls.Find("capitoloSindacali", true)[0].Text = "9902";
            });
            Assert.Equal("PROSPETTO QUADRATURA PARTITE DI GIRO", celle["A1"]);
            // Substring(1) drops the column letter, which works only for single-letter columns; on
            // this row C holds the 100 assessed and D the 60 collected.
            string riga = celle.Single(c => c.Value == "E9901").Key.Substring(1);
            Assert.Equal(100m, decimal.Parse(celle["C" + riga], CultureInfo.InvariantCulture));
            Assert.Equal(60m, decimal.Parse(celle["D" + riga], CultureInfo.InvariantCulture));
            string differenza = celle.Single(c => c.Value == "Differenza entrate - uscite").Key.Substring(1);
            // In C, 100 assessed minus 80 committed gives 20; in D, 60 collected minus no orders
            // gives 60.
            Assert.Equal(20m, decimal.Parse(celle["C" + differenza], CultureInfo.InvariantCulture));
            Assert.Equal(60m, decimal.Parse(celle["D" + differenza], CultureInfo.InvariantCulture));
        }

        // Impegno, mandato da impegno con ritenuta: scritture e movimenti coerenti, nessuna differenza
        [Fact]
        public void ProspettoRiconciliazione_DallaMaschera_MovimentiDelProgrammaSenzaDifferenze()
        {
            int uscita = MovimentiTests.CreaCapitolo("U", 1000, 6);
            int ritenuta = MovimentiTests.CreaCapitolo("E", 0, 6);
            // Title rows whose descriptions, "TITOLO 6 E" and "TITOLO 6 U", are the labels the
            // sheet rows are looked up by below.
            foreach (string mastro in new[] { "E", "U" })
                Inserisci("PianoContiFin", "IdPianoContiFin", "Esercizio, Mastro, Codice, Descrizione, DescrizioneBreve, Titolo, IdEnte", anno, mastro, "6", "TITOLO 6 " + mastro, "TITOLO 6", 6, 1);
            DataGridView dgv = MovimentiTests.GrigliaAccImp();
            MovimentiTests.AggiungiRiga(dgv, "Servizio", 500, uscita, 0, 0);
            int impegno = MovimentiTests.Salva(new AccertamentiImpegni(), MovimentiTests.Testata("I", dgv, 500), "AccertamentiImpegni");
            DataGridView righe = MovimentiTests.GrigliaMandatoDaImpegno(impegno);
            // The order takes 200 of the 500 committed.
            righe.Rows[0].Cells["Competenza"].Value = righe.Rows[0].Cells["Totale"].Value = 200m;
            Hashtable mandato = MovimentiTests.TestataMandato(impegno, righe, 200);
            // A withholding of 40, which is 20% of 200, on the entry chapter created above.
            mandato["ImpRitenuta"] = "40";
            mandato["mIdCapitoloRitenuta"] = ritenuta.ToString();
            mandato["RitenutaCapitolo"] = "x";
            mandato["CausaleRitenuta"] = "Ritenuta d'acconto";
            mandato["AliquotaPercRitenutaFisc"] = "20";
            MovimentiTests.SalvaMandato(mandato);

            Dictionary<string, string> celle = Prospetto("Prospetto riconciliazione bilancio consuntivo", "Riconciliazione bilancio consuntivo " + anno + " mese " + Program.meseAperto + ".xlsx", f => { });
            foreach (var atteso in new[] { Tuple.Create("U", 500m, 200m), Tuple.Create("E", 40m, 40m) })
            {
                string riga = celle.Single(c => c.Value == "TITOLO 6 " + atteso.Item1).Key.Substring(1);
                Assert.Equal(atteso.Item2, decimal.Parse(celle["D" + riga], CultureInfo.InvariantCulture));
                Assert.Equal(atteso.Item2, decimal.Parse(celle["E" + riga], CultureInfo.InvariantCulture));
                Assert.Equal(0m, decimal.Parse(celle["F" + riga], CultureInfo.InvariantCulture));
                Assert.Equal(atteso.Item3, decimal.Parse(celle["G" + riga], CultureInfo.InvariantCulture));
                Assert.Equal(0m, decimal.Parse(celle["I" + riga], CultureInfo.InvariantCulture));
            }
        }

        // il testo delle pagine di un PDF: le stringhe dei suoi operatori di testo
        private static string TestoPdf(string file)
        {
            // Pages are numbered from 1; only TK_STRING tokens are kept, each followed by a space,
            // so text split across operators comes back as separate pieces.
            PdfReader pdf = new PdfReader(file);
            System.Text.StringBuilder testo = new System.Text.StringBuilder();
            for (int pagina = 1; pagina <= pdf.NumberOfPages; pagina++)
            {
                PrTokeniser token = new PrTokeniser(pdf.GetPageContent(pagina));
                while (token.NextToken())
                    if (token.TokenType == PrTokeniser.TK_STRING)
                        testo.Append(token.StringValue).Append(' ');
                testo.Append('\n');
            }
            pdf.Close();
            return testo.ToString();
        }

        private Form ApriDallAlbero(string voce)
        {
            TreeView albero = (TreeView)principale.Controls.Find("treeFunzioni", true)[0];
            // The same two-level search by node text as in the site update test; the new form
            // becomes the active MDI child.
            principale.ApriNodo(albero.Nodes.Cast<TreeNode>().SelectMany(g => g.Nodes.Cast<TreeNode>()).First(n => n.Text == voce));
            return principale.ActiveMdiChild;
        }

        // Il PDF del libro giornale ha i movimenti del periodo scelto e non gli altri
        [Fact]
        public void LibroGiornale_PdfEsportatoConISoliMovimentiDelPeriodo()
        {
            int capitolo = Capitolo("E", "9908", 9, 9);
            // Entries dated the 10th and the 20th of January; the period 01/01–15/01 must take in
            // only the first.
            AccImp("A", 9101, 100m, capitolo, 0, new DateTime(anno, 1, 10));
            AccImp("A", 9102, 200m, capitolo, 0, new DateTime(anno, 1, 20));
            // A unique folder under the temp path, deleted recursively in finally.
            string cartella = Path.Combine(Path.GetTempPath(), "libro" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(cartella);
            try
            {
                Form f = ApriDallAlbero("Stampa libro giornale");
                f.Controls.Find("datamovimentoda", true)[0].Text = "01/01/" + anno;
                f.Controls.Find("datamovimentoa", true)[0].Text = "15/01/" + anno;
                ((CheckBox)f.Controls.Find("ckEsportaPDF", true)[0]).Checked = true;
                f.Controls.Find("txtPdfFolder", true)[0].Text = cartella;
                ((Button)f.Controls.Find("btnElaborazione", true)[0]).PerformClick();
                Assert.Equal("Esportazione eseguita con successo", messaggi.Ultimo);

                // The exported name repeats the period with the slashes replaced by underscores
                // and ends in .PDF.
                string testo = TestoPdf(Path.Combine(cartella, "Libro giornale movimenti dal 01_01_" + anno + " al 15_01_" + anno + ".PDF"));
                Assert.Contains("LIBRO GIORNALE MOVIMENTI DAL 01/01/" + anno + " AL 15/01/" + anno, testo);
                // la causale puo' andare a capo nella sua colonna
                Assert.Contains("A9101", testo);
                Assert.DoesNotContain("A9102", testo);
            }
            finally
            {
                Directory.Delete(cartella, true);
            }
        }

        // La lista delle ritenute del mese riceve il mandato del mese con la sua ritenuta,
        // non quello di un altro mese
        [Fact]
        public void ListaRitenute_IlReportRiceveIMandatiDelMeseConLaRitenuta()
        {
            int capitolo = Capitolo("U", "9909", 9, 9);
            int ritenutaFiscale = Inserisci("TabellaRitenuteFiscali", "Id", "CodiceRitenuta, Esercizio, Descrizione, IdEnte", "Z09", anno, "RITENUTA PRN09", 1);
            int categoria = Inserisci("TabellaCategorieFornCorrisp", "Id", "Categoria, Esercizio, Descrizione, IdEnte, SeAssociatoIscritti", "T9", anno, "CATEGORIA PRN09", 1, false);
            int fornitore = Inserisci("FornitoriCorrispondenti", "IdFornCorrisp", "Esercizio, IdCategoriaFornCorrisp, IdEnte, CodiceRicerca, IdRitenuteFiscali, SeSoggettoRitenutaFiscale",
                anno, categoria, 1, "PRN09", ritenutaFiscale, true);
            DateTime oggi = DateTime.Today;
            // February when today is in January, otherwise January, so the two orders never share
            // a month; the 10th exists in both.
            DateTime altroMese = new DateTime(anno, oggi.Month == 1 ? 2 : 1, 10);
            foreach (var mandato in new[] { new { Numero = 9201, Data = oggi }, new { Numero = 9202, Data = altroMese } })
            {
                // Each order gets its own reversal of 20, which is linked to it through
                // IdRevMandRitenuta.
                int reversale = Inserisci("ReversaliMandati", "IdRevMand", "Esercizio, TipoMovimento, Numero, IdEnte, DataEmissione, IdFormePagRisc",
                    anno, "R", mandato.Numero, 1, mandato.Data, "1");
                Inserisci("DettaglioReversaliMandati", "IdDettRevMand", "IdRevMand, Causale, Competenza, IdPianoContiFinCompetenzaMov, Totale", reversale, "RITENUTA", 20m, capitolo, 20m);
                int id = Inserisci("ReversaliMandati", "IdRevMand", "Esercizio, TipoMovimento, Numero, IdEnte, DataEmissione, IdFormePagRisc, IdFornCorrisp, IdRevMandRitenuta",
                    anno, "M", mandato.Numero, 1, mandato.Data, "1", fornitore, reversale);
                Inserisci("DettaglioReversaliMandati", "IdDettRevMand", "IdRevMand, Causale, Competenza, IdPianoContiFinCompetenzaMov, Totale", id, "COMPENSO " + mandato.Numero, 100m, capitolo, 100m);
            }

            Form f = ApriDallAlbero("Stampa lista ritenute mensili");
            ((Button)f.Controls.Find("btnElaborazione", true)[0]).PerformClick();
            Assert.Empty(messaggi.Testi);

            ReportViewer viewer = Application.OpenForms.OfType<ReportViewer>().Single();
            DataTable righe = Controlli(viewer).OfType<DataGridView>().Select(g => g.DataSource as DataTable).Single(t => t != null);
            // The match is on PRN09 because other rows may already be in the database; Single
            // fails if order 9202 from the other month also appears.
            DataRow riga = Assert.Single(righe.Rows.Cast<DataRow>(), r => r["CodiceRicerca"].ToString().Trim() == "PRN09");
            Assert.Equal(9201, Convert.ToInt32(riga["NumeroMandato"]));
            Assert.Equal("Z09", riga["CodiceRitenuta"].ToString().Trim());
            Assert.Equal(100m, Convert.ToDecimal(riga["Competenza"]));
            Assert.Equal(20m, Convert.ToDecimal(riga["Ritenuta"]));
        }
    }
}
