/*
 * Runs the accounting movements the way the forms do: it builds a detail grid and the header
 * Hashtable, then validates them with the entity's controlloDati, generates the insert XML with
 * generaXmlInsert and writes it with ModifyTable. It then reads the resulting rows and totals back
 * from the database. Each test creates its own chapters with CreaCapitolo and measures totals
 * before and after, so earlier data in the same year and entity does not change the expected
 * differences. The constructor sets the culture and the session globals, and every helper that
 * reads or writes relies on them, so they must be in place before any helper runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using DataAccessTier;
using DataEntityThier;
using Xunit;
using static GarviZo.Tests.BilancioTests;

namespace GarviZo.Tests
{
    // Movimenti: accertamenti/impegni ordinari, reversali/mandati e storni, scritti
    // dalle entità con la Hashtable e la griglia di dettaglio come le preparano i form
    public class MovimentiTests
    {
        /// <summary>
        /// One reader shared by the tests and by all the static helpers below, which read through
        /// it.
        /// </summary>
        private static readonly GetTable Lettura = new GetTable();

        public MovimentiTests()
        {
            // Every amount and date placed in the Hashtables is turned into text with ToString or
            // ToShortDateString under this culture, so all of them come out in Italian format.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
            // Takes the Id of the first DatiEnte row flagged as head office. It throws if there is
            // none, so the test database needs at least one such row.
            GlobalEnvironment.IdEnteSelezionato = Lettura.GetDatiTable("Id", "DatiEnte", "SeSedeCentrale = 1", "").Tables[0].Rows[0]["Id"].ToString();
            // The year and the access date are today's, so ParametriSessione and the Hashtable
            // fields built later all describe the current year.
            GlobalEnvironment.EsercizioSelezionato = DateTime.Today.Year;
            GlobalEnvironment.DataAccesso = DateTime.Today;
        }

        [Fact]
        public void Impegno_DueRigheSuDueCapitoli_NumeratoEScrittoConICapitoliMossi()
        {
            // Both chapters are expenditure ("U") with a forecast of 1000. That is enough room for
            // the 122 and 300 written below.
            int cap1 = CreaCapitolo("U", 1000);
            int cap2 = CreaCapitolo("U", 1000);
            // The counter and the summary are read before saving, so the checks below only look at
            // the increase this test causes.
            int ultimo = Intero("UltimoImpegnoDef", "EsercizioContabile", DoveEsercizio());
            decimal riepilogo = Importo("MovimentiStanziatiDef", "DatiRiepilogoFin", DoveEsercizio() + " And Mastro = 'U' And Mese = @Mese");

            DataGridView dgv = GrigliaAccImp();
            AggiungiRiga(dgv, "Acquisto carta", 100, cap1, 22, 0);
            AggiungiRiga(dgv, "Manutenzione", 300, cap2, 0, 0);
            // The header total 422 is the sum of the row totals: 100 + 22 on the first row and 300
            // on the second.
            Hashtable item = Testata("I", dgv, 422);

            int idAccImp = Salva(new AccertamentiImpegni(), item, "AccertamentiImpegni");

            DataRow testa = Lettura.GetDatiTable("TipoMovimento, Numero, Esercizio", "AccertamentiImpegni", "IdAccImp = @IdAccImp", "", Parametri("@IdAccImp", idAccImp)).Tables[0].Rows[0];
            Assert.Equal("I", testa["TipoMovimento"].ToString().Trim());
            Assert.Equal(ultimo + 1, Convert.ToInt32(testa["Numero"]));
            Assert.Equal(ultimo + 1, Intero("UltimoImpegnoDef", "EsercizioContabile", DoveEsercizio()));
            // The join with PianoContiEsercizioAccImp gives the chapter each detail row moved.
            // Ordering by IdDettAccImp keeps the rows in insert order, so Rows[0] is "Acquisto
            // carta".
            DataTable dettagli = Lettura.GetDatiTable("D.Totale, D.RimanenzaIva, P.IdPianoContiFinCompetenzaMov", "DettaglioAccertamentiImpegni D Inner Join PianoContiEsercizioAccImp P On P.IdDettAccImp = D.IdDettAccImp",
                "D.IdAccImp = @IdAccImp", "D.IdDettAccImp", Parametri("@IdAccImp", idAccImp)).Tables[0];
            Assert.Equal(2, dettagli.Rows.Count);
            // The row total is 100 taxable plus 22 VAT. The 22 stays as RimanenzaIva.
            Assert.Equal(122m, Convert.ToDecimal(dettagli.Rows[0]["Totale"]));
            Assert.Equal(22m, Convert.ToDecimal(dettagli.Rows[0]["RimanenzaIva"]));
            Assert.Equal(cap2, Convert.ToInt32(dettagli.Rows[1]["IdPianoContiFinCompetenzaMov"]));
            // L'iva senza capitolo proprio va sul capitolo dell'imponibile
            Assert.Equal(122m, Importo("MovimentiStanziatiDef", "DatiContabiliFin", "IdPianoContiFin = @IdPianoContiFin And Mese = @Mese", "@IdPianoContiFin", cap1));
            Assert.Equal(300m, Importo("MovimentiStanziatiDef", "DatiContabiliFin", "IdPianoContiFin = @IdPianoContiFin And Mese = @Mese", "@IdPianoContiFin", cap2));
            // The summary for "U" in the open month grows by the whole movement: 122 + 300 = 422.
            Assert.Equal(riepilogo + 422m, Importo("MovimentiStanziatiDef", "DatiRiepilogoFin", DoveEsercizio() + " And Mastro = 'U' And Mese = @Mese"));

            // L'elenco di frmGrid mostra le due righe con il fornitore vuoto e nulla stornato
            MovimentiAccertamentiImpegni elenco = new MovimentiAccertamentiImpegni { Esercizio = DateTime.Today.Year, IdEnte = GlobalEnvironment.IdEnteSelezionato };
            // Filters the list on impegni ("I") with the number just assigned, so only this
            // movement's two rows come back.
            DataTable griglia = elenco.ElencoAccertamentiImpegni("AccertamentiImpegni", "I", (ultimo + 1).ToString(), "", false);
            Assert.Equal("EntityAccertamentoImpegno", griglia.TableName);
            Assert.Equal(2, griglia.Rows.Count);
            Assert.Equal(0m, Convert.ToDecimal(griglia.Rows[0]["TotaleStornato"]));
        }

        [Fact]
        public void Impegno_OltreLaDisponibilitaDelCapitolo_Rifiutato()
        {
            // With a forecast of only 100, a 150 row cannot fit. The check must fail in
            // controlloDati, before any XML is built or anything is written.
            int cap = CreaCapitolo("U", 100);
            DataGridView dgv = GrigliaAccImp();
            AggiungiRiga(dgv, "Fornitura", 150, cap, 0, 0);
            Hashtable item = Testata("I", dgv, 150);

            string messaggio, campo;
            bool avviso;
            Assert.False(new AccertamentiImpegni().controlloDati(item, out messaggio, out campo, out avviso));
            Assert.StartsWith("Disponibilità insufficiente sul capitolo", messaggio);
        }

        [Fact]
        public void Mandato_DaImpegno_NumeratoERimanenzaRidotta_OltreLaRimanenzaRifiutato()
        {
            int cap = CreaCapitolo("U", 1000);
            DataGridView dgv = GrigliaAccImp();
            AggiungiRiga(dgv, "Servizio", 500, cap, 0, 0);
            // The impegno of 500 is saved first. Its remaining amount is what the mandato is
            // measured against.
            int idAccImp = Salva(new AccertamentiImpegni(), Testata("I", dgv, 500), "AccertamentiImpegni");
            // Read after the impegno is saved, so ultimo + 1 is the number the mandato should
            // receive.
            int ultimo = Intero("UltimoMandato", "EsercizioContabile", DoveEsercizio());

            // Oltre la rimanenza
            DataGridView righe = GrigliaMandatoDaImpegno(idAccImp);
            righe.Rows[0].Cells["Competenza"].Value = 600m;
            Hashtable item = TestataMandato(idAccImp, righe, 600);
            string messaggio = "", campo = "";
            bool ricalcola = false;
            // 600 is over the 500 that remains, so the check refuses it and reports the message
            // below.
            Assert.False(new ReversaliMandati().controlloDati(item, ref messaggio, ref campo, ref ricalcola));
            Assert.StartsWith("Importo imponibile maggiore della rimanenza", messaggio);

            righe.Rows[0].Cells["Competenza"].Value = 200m;
            // This time Totale is written too, so the row agrees with the header total of 200.
            righe.Rows[0].Cells["Totale"].Value = 200m;
            int idMandato = SalvaMandato(TestataMandato(idAccImp, righe, 200));

            DataRow testa = Lettura.GetDatiTable("TipoMovimento, Numero, IdAccImp", "ReversaliMandati", "IdRevMand = @IdRevMand", "", Parametri("@IdRevMand", idMandato)).Tables[0].Rows[0];
            Assert.Equal(ultimo + 1, Convert.ToInt32(testa["Numero"]));
            Assert.Equal(idAccImp, Convert.ToInt32(testa["IdAccImp"]));
            // The remaining amount falls from 500 to 500 − 200 = 300.
            Assert.Equal(300m, Importo("RimanenzaCompetenza", "DettaglioAccertamentiImpegni", "IdAccImp = @IdAccImp", "@IdAccImp", idAccImp));
            // Lo stanziato passa all'ordinato
            Assert.Equal(300m, Importo("MovimentiStanziatiDef", "DatiContabiliFin", "IdPianoContiFin = @IdPianoContiFin And Mese = @Mese", "@IdPianoContiFin", cap));
            Assert.Equal(200m, Importo("Ordinativi", "DatiContabiliFin", "IdPianoContiFin = @IdPianoContiFin And Mese = @Mese", "@IdPianoContiFin", cap));
        }

        [Fact]
        public void Mandato_ConRitenuta_ProduceLaReversaleCollegata()
        {
            int cap = CreaCapitolo("U", 1000);
            // An income ("E") chapter with no forecast receives the withholding reversale.
            int capRitenuta = CreaCapitolo("E", 0);
            DataGridView dgv = GrigliaAccImp();
            AggiungiRiga(dgv, "Consulenza", 1000, cap, 0, 0);
            int idAccImp = Salva(new AccertamentiImpegni(), Testata("I", dgv, 1000), "AccertamentiImpegni");

            // The grid is used unchanged, so the mandato pays the whole 1000 of the impegno.
            Hashtable item = TestataMandato(idAccImp, GrigliaMandatoDaImpegno(idAccImp), 1000);
            // A withholding of 200, which is 20% of 1000, booked on the income chapter created
            // above.
            item["ImpRitenuta"] = "200";
            item["mIdCapitoloRitenuta"] = capRitenuta.ToString();
            item["RitenutaCapitolo"] = "x";
            item["CausaleRitenuta"] = "Ritenuta d'acconto";
            item["AliquotaPercRitenutaFisc"] = "20";
            int idMandato = SalvaMandato(item);

            // Follows IdRevMandRitenuta from the mandato to its reversale, then to that
            // reversale's detail and to its accertamento.
            DataRow reversale = Lettura.GetDatiTable("R.TipoMovimento, D.Competenza, D.Causale, A.TipoMovimento As TipoAcc", "ReversaliMandati M Inner Join ReversaliMandati R On R.IdRevMand = M.IdRevMandRitenuta Inner Join DettaglioReversaliMandati D On D.IdRevMand = R.IdRevMand Inner Join AccertamentiImpegni A On A.IdAccImp = R.IdAccImp",
                "M.IdRevMand = @IdRevMand", "", Parametri("@IdRevMand", idMandato)).Tables[0].Rows[0];
            Assert.Equal("R", reversale["TipoMovimento"].ToString().Trim());
            // The withholding reversale hangs on an accertamento ("A"), while the mandato itself
            // comes from an impegno.
            Assert.Equal("A", reversale["TipoAcc"].ToString().Trim());
            Assert.Equal(200m, Convert.ToDecimal(reversale["Competenza"]));
            Assert.Equal("Ritenuta d'acconto", reversale["Causale"].ToString());
            // The whole withholding is ordered on the income chapter, even though its forecast is
            // 0.
            Assert.Equal(200m, Importo("Ordinativi", "DatiContabiliFin", "IdPianoContiFin = @IdPianoContiFin And Mese = @Mese", "@IdPianoContiFin", capRitenuta));
        }

        [Fact]
        public void StornoImpegno_ParteDellaRimanenza_AbbassaImpegnoECapitolo_OltreRifiutato()
        {
            int cap = CreaCapitolo("U", 1000);
            DataGridView dgv = GrigliaAccImp();
            AggiungiRiga(dgv, "Servizio", 500, cap, 0, 0);
            int idAccImp = Salva(new AccertamentiImpegni(), Testata("I", dgv, 500), "AccertamentiImpegni");
            // The storno takes its number from the same UltimoImpegnoDef counter. That counter is
            // read after the impegno is saved, so the storno is expected to get ultimo + 1.
            int ultimo = Intero("UltimoImpegnoDef", "EsercizioContabile", DoveEsercizio());

            // La griglia di FrmStornoAccertamentiImpegniOrdinari propone la rimanenza
            DataGridView righe = Griglia(q => q.AccertamentiImpegniOrdinariPerStornoGridDetail(idAccImp.ToString()));
            righe.Rows[0].Cells["Competenza"].Value = 600m;
            righe.Rows[0].Cells["Totale"].Value = 600m;
            Hashtable item = TestataStornoAccImp(idAccImp, righe, 600);
            string messaggio, campo;
            bool avviso;
            Assert.False(new StornoAccertamentiImpegni().controlloDati(item, out messaggio, out campo, out avviso));
            // 600 against 500 remaining fails in the check, with the storno message.
            Assert.StartsWith("Storno imponibile maggiore della rimanenza", messaggio);

            righe.Rows[0].Cells["Competenza"].Value = 200m;
            righe.Rows[0].Cells["Totale"].Value = 200m;
            item = TestataStornoAccImp(idAccImp, righe, 200);
            // 200 is within the 500, so this check passes. If it fails, the test output shows the
            // entity's message.
            Assert.True(new StornoAccertamentiImpegni().controlloDati(item, out messaggio, out campo, out avviso), messaggio);
            XDocument xml;
            Assert.True(new StornoAccertamentiImpegni().generaXmlInsert(item, out xml, out messaggio), messaggio);
            DataInterface dati = new DataInterface();
            Assert.True(dati.ModifyTable(xml, Guid.Empty, "AccertamentiImpegniStorno"));
            // The id of the new storno header comes back under the key "table1".
            int idStorno = dati.DictInt["table1"];

            DataRow testa = Lettura.GetDatiTable("TipoMovimento, Numero, IdAccImp", "AccertamentiImpegniStorno", "IdAccImpStorno = @IdAccImpStorno", "", Parametri("@IdAccImpStorno", idStorno)).Tables[0].Rows[0];
            Assert.Equal("SI", testa["TipoMovimento"].ToString().Trim());
            Assert.Equal(ultimo + 1, Convert.ToInt32(testa["Numero"]));
            // A storno is written with negative amounts: the 200 cancelled is stored as −200.
            Assert.Equal(-200m, Importo("Totale", "DettaglioAccertamentiImpegniStorno", "IdAccImpStorno = @IdAccImpStorno", "@IdAccImpStorno", idStorno));
            Assert.Equal(300m, Importo("RimanenzaCompetenza", "DettaglioAccertamentiImpegni", "IdAccImp = @IdAccImp", "@IdAccImp", idAccImp));
            // The committed amount on the chapter falls with the impegno: 500 − 200 = 300.
            Assert.Equal(300m, Importo("MovimentiStanziatiDef", "DatiContabiliFin", "IdPianoContiFin = @IdPianoContiFin And Mese = @Mese", "@IdPianoContiFin", cap));
        }

        [Fact]
        public void StornoMandato_ConRitenuta_RestituisceAllImpegnoEStornaLaReversaleDiRitenuta()
        {
            int cap = CreaCapitolo("U", 1000);
            int capRitenuta = CreaCapitolo("E", 0);
            DataGridView dgv = GrigliaAccImp();
            AggiungiRiga(dgv, "Consulenza", 1000, cap, 0, 0);
            int idAccImp = Salva(new AccertamentiImpegni(), Testata("I", dgv, 1000), "AccertamentiImpegni");
            Hashtable mandato = TestataMandato(idAccImp, GrigliaMandatoDaImpegno(idAccImp), 1000);
            mandato["ImpRitenuta"] = "200";
            mandato["mIdCapitoloRitenuta"] = capRitenuta.ToString();
            mandato["RitenutaCapitolo"] = "x";
            mandato["CausaleRitenuta"] = "Ritenuta d'acconto";
            mandato["AliquotaPercRitenutaFisc"] = "20";
            // Same setup as Mandato_ConRitenuta: a mandato of 1000 on the impegno, with a 200
            // withholding reversale.
            int idMandato = SalvaMandato(mandato);
            // These ids of the withholding reversale, its detail row and its accertamento row are
            // what the storno needs to reach the reversale.
            DataRow ritenuta = Lettura.GetDatiTable("R.IdRevMand, D.IdDettRevMand, D.IdDettAccImp", "ReversaliMandati M Inner Join ReversaliMandati R On R.IdRevMand = M.IdRevMandRitenuta Inner Join DettaglioReversaliMandati D On D.IdRevMand = R.IdRevMand",
                "M.IdRevMand = @IdRevMand", "", Parametri("@IdRevMand", idMandato)).Tables[0].Rows[0];

            // La griglia di FrmStornoReversaliMandatiOrdinari (rimanenze del mandato)
            DataGridView righe = Griglia(q => q.ReversaliMandatiOrdinariPerStornoGridDetail(idMandato.ToString()));
            Hashtable item = TestataStornoMandato(idMandato, righe, 1000);
            item["ImpRitenuta"] = "250";
            // 250 asked against 200 remaining on the withholding, so the check must fail on the
            // withholding.
            item["RimanenzaRitenuta"] = "200";
            string messaggio, campo;
            bool avviso;
            Assert.False(new StornoReversaliMandati().controlloDati(item, out messaggio, out campo, out avviso));
            Assert.StartsWith("Storno ritenuta maggiore della rimanenza", messaggio);

            // The withholding is now set to its full 200, together with the ids of the reversale
            // to cancel.
            item["ImpRitenuta"] = "200";
            item["mIdMovRitenuta"] = ritenuta["IdRevMand"].ToString();
            item["mIdDettMovRitenuta"] = ritenuta["IdDettRevMand"].ToString();
            item["mIdDettAccImpRitenuta"] = ritenuta["IdDettAccImp"].ToString();
            item["mIdCapitoloRitenuta"] = capRitenuta.ToString();
            Assert.True(new StornoReversaliMandati().controlloDati(item, out messaggio, out campo, out avviso), messaggio);
            XDocument xml;
            Assert.True(new StornoReversaliMandati().generaXmlInsert(item, out xml, out messaggio), messaggio);
            DataInterface dati = new DataInterface();
            Assert.True(dati.ModifyTable(xml, Guid.Empty, "ReversaliMandatiStorno"));
            int idStorno = dati.DictInt["table1"];

            Assert.Equal(-1000m, Importo("Totale", "DettaglioReversaliMandatiStorno", "IdRevMandStorno = @IdRevMandStorno", "@IdRevMandStorno", idStorno));
            // Cancelling 1000 of 1000 leaves nothing on the mandato.
            Assert.Equal(0m, Importo("RimanenzaCompetenza", "DettaglioReversaliMandati", "IdRevMand = @IdRevMand", "@IdRevMand", idMandato));
            // L'importo torna all'impegno e l'ordinato allo stanziato
            Assert.Equal(1000m, Importo("RimanenzaCompetenza", "DettaglioAccertamentiImpegni", "IdAccImp = @IdAccImp", "@IdAccImp", idAccImp));
            Assert.Equal(0m, Importo("Ordinativi", "DatiContabiliFin", "IdPianoContiFin = @IdPianoContiFin And Mese = @Mese", "@IdPianoContiFin", cap));
            Assert.Equal(1000m, Importo("MovimentiStanziatiDef", "DatiContabiliFin", "IdPianoContiFin = @IdPianoContiFin And Mese = @Mese", "@IdPianoContiFin", cap));
            // Lo storno della reversale di ritenuta è collegato a quello del mandato
            DataRow sr = Lettura.GetDatiTable("R.TipoMovimento, R.IdRevMand, D.Competenza", "ReversaliMandatiStorno S Inner Join ReversaliMandatiStorno R On R.IdRevMandStorno = S.IdRevMandRitenutaStorno Inner Join DettaglioReversaliMandatiStorno D On D.IdRevMandStorno = R.IdRevMandStorno",
                "S.IdRevMandStorno = @IdRevMandStorno", "", Parametri("@IdRevMandStorno", idStorno)).Tables[0].Rows[0];
            Assert.Equal("SR", sr["TipoMovimento"].ToString().Trim());
            Assert.Equal(Convert.ToInt32(ritenuta["IdRevMand"]), Convert.ToInt32(sr["IdRevMand"]));
            // The withholding storno also uses a negative sign: −200 for the 200 withheld.
            Assert.Equal(-200m, Convert.ToDecimal(sr["Competenza"]));
            Assert.Equal(0m, Importo("Ordinativi", "DatiContabiliFin", "IdPianoContiFin = @IdPianoContiFin And Mese = @Mese", "@IdPianoContiFin", capRitenuta));
        }

        // ---------------------------------------------------------------- preparazione

        // L'esercizio e l'ente della sessione: i parametri @Esercizio e @IdEnte di ParametriSessione
        internal static string DoveEsercizio()
        {
            // This fragment names @Esercizio and @IdEnte, so any query using it must get its
            // parameters from ParametriSessione.
            return "Esercizio = @Esercizio And IdEnte = @IdEnte";
        }

        internal static int Mese()
        {
            // The current month is used as the open month. CreaCapitolo writes the month's rows
            // with it and the checks read them back with @Mese, so both point at the same row.
            return DateTime.Today.Month;
        }

        // I parametri dei comandi di prova: le coppie "@Nome", valore date e l'esercizio, l'ente e il
        // mese aperto della sessione (@Esercizio, @IdEnte, @Mese)
        private static Dictionary<string, object> ParametriSessione(params object[] coppie)
        {
            // The session values are set after the caller's pairs, so they win on a clash. For
            // example, ParametriSessione("@Mastro", "U") gives @Mastro = "U" plus this year, the
            // entity and this month.
            Dictionary<string, object> parametri = Parametri(coppie);
            parametri["@Esercizio"] = DateTime.Today.Year;
            // The entity id is kept as a string in the globals. It is passed here as an int, and
            // int.Parse throws if it is not numeric.
            parametri["@IdEnte"] = int.Parse(GlobalEnvironment.IdEnteSelezionato);
            parametri["@Mese"] = Mese();
            return parametri;
        }

        // Intero, Importo ed Esegui: dopo il testo le coppie "@Nome", valore, con ParametriSessione
        internal static int Intero(string colonna, string tabella, string dove, params object[] parametri)
        {
            // Returns the first column of the first row. It throws if the query finds nothing, or
            // if the value is DBNull, which Convert.ToInt32 cannot convert.
            return Convert.ToInt32(Lettura.GetDatiTable(colonna, tabella, dove, "", ParametriSessione(parametri)).Tables[0].Rows[0][0]);
        }

        internal static decimal Importo(string colonna, string tabella, string dove, params object[] parametri)
        {
            // Same as Intero but as a decimal. The totals it reads must exist and not be null for
            // the comparisons to run.
            return Convert.ToDecimal(Lettura.GetDatiTable(colonna, tabella, dove, "", ParametriSessione(parametri)).Tables[0].Rows[0][0]);
        }

        private static void Esegui(string sql, params object[] parametri)
        {
            UtilitiesSupport util = new UtilitiesSupport();
            // Each parameter, session ones included, becomes a Parametro element of the command. A
            // parameter that the SQL does not use is passed along all the same.
            XElement comando = util.Comando(1, "Test", sql, ParametriSessione(parametri).Select(p => util.Parametro(p.Key, p.Value)));
            // The command is wrapped in a "row" element and run directly. The assertion stops the
            // test at once if the write is refused.
            Assert.True(new ModifyTable().ModifyAction(new XDocument(new XElement("row", comando)), Guid.Empty, false, false, GlobalEnvironment.IdEnteSelezionato));
        }

        // Un capitolo nuovo dell'esercizio (titolo 9 se non dato) con la previsione data nel mese aperto (e i totali di
        // riepilogo del mese, se mancano)
        internal static int CreaCapitolo(string mastro, decimal previsione, int titolo = 9)
        {
            // Random.Next excludes its upper bound, so numbers run from 100000 to 999998. With the
            // default title 9 and 123456, the code becomes "9123456".
            int numero = new Random().Next(100000, 999999);
            string codice = titolo.ToString() + numero;
            Esegui("Insert Into PianoContiFin (Esercizio, Mastro, Codice, Descrizione, DescrizioneBreve, Titolo, Categoria, Capitolo, Partitaria, IdEnte) " +
                "Values (@Esercizio, @Mastro, @Codice, 'CAPITOLO DI PROVA', 'PROVA', @Titolo, 9, @Capitolo, null, @IdEnte)", "@Mastro", mastro, "@Codice", codice, "@Titolo", titolo, "@Capitolo", numero);
            // The new id is found again by code and mastro, since the insert above returns
            // nothing.
            int id = Intero("IdPianoContiFin", "PianoContiFin", "Codice = @Codice And Mastro = @Mastro", "@Codice", codice, "@Mastro", mastro);
            // The forecast goes into both the competence and the cash forecast for the open month.
            // That gives the room that controlloDati measures against.
            Esegui("Insert Into DatiContabiliFin (Esercizio, Mese, Mastro, IdPianoContiFin, PrevisioniIniziali, PrevisioniInizialiCassa) " +
                "Values (@Esercizio, @Mese, @Mastro, @IdPianoContiFin, @Previsione, @Previsione)", "@Mastro", mastro, "@IdPianoContiFin", id, "@Previsione", previsione);
            // The month's summary row for this mastro is created only if missing, so later summary
            // reads such as Importo on DatiRiepilogoFin find exactly one row.
            if (Lettura.GetDatiTable("IdDatiRiepilogoFin", "DatiRiepilogoFin", DoveEsercizio() + " And Mastro = @Mastro And Mese = @Mese", "", ParametriSessione("@Mastro", mastro)).Tables[0].Rows.Count == 0)
                Esegui("Insert Into DatiRiepilogoFin (Esercizio, Mastro, Mese, IdEnte) Values (@Esercizio, @Mastro, @Mese, @IdEnte)", "@Mastro", mastro);
            return id;
        }

        // La griglia di dettaglio come la carica FrmAccertamentiImpegniOrdinari (query del
        // dettaglio senza righe), dentro un form perché le celle abbiano valori
        internal static DataGridView GrigliaAccImp()
        {
            GridDetailsQuery q = new GridDetailsQuery();
            // Asks for the detail of movement "0". With no such rows, the grid gets the form's
            // columns and starts empty.
            q.AccertamentiImpegniOrdinariGridDetail("0");
            DataTable dt = Lettura.GetDatiTable(q.itemName, q.tableName, q.whereCond, q.orderBy).Tables[0];
            Form f = new Form();
            DataGridView dgv = new DataGridView();
            f.Controls.Add(dgv);
            // With AllowUserToAddRows off, the grid has no placeholder new row, so Rows holds only
            // the rows added through AggiungiRiga.
            dgv.AllowUserToAddRows = false;
            // The grid is not shown on screen, so it gets its own BindingContext to bind to the
            // table.
            dgv.BindingContext = new BindingContext();
            dgv.DataSource = dt;
            return dgv;
        }

        internal static void AggiungiRiga(DataGridView dgv, string causale, decimal competenza, int idCapitolo, decimal iva, decimal spese)
        {
            // Rows are added to the bound DataTable, not to the grid, and the grid shows them
            // through the binding.
            DataTable dt = (DataTable)dgv.DataSource;
            DataRow r = dt.NewRow();
            // A first column of 0 marks the row as new.
            r[0] = 0;
            r["IdCodificaDelibera"] = 0;
            r["TipoDelibera"] = "";
            r["NumeroDelibera"] = 0;
            r["Contratto"] = "";
            r["Causale"] = causale;
            r["Competenza"] = competenza;
            r["IdPianoContiFinCompetenzaMov"] = idCapitolo;
            // The chapter's code is read from PianoContiFin, as the form would show it. This
            // throws if idCapitolo does not exist.
            r["CompetenzaCapitoli"] = Lettura.GetDatiTable("Codice", "PianoContiFin", "IdPianoContiFin = @IdPianoContiFin", "", Parametri("@IdPianoContiFin", idCapitolo)).Tables[0].Rows[0][0].ToString();
            r["DescCompetenzaCapitoli"] = "";
            r["AliquotaPercentualeCassa"] = 0;
            r["PercentualeCassa"] = 0;
            r["IdPianoContiFinPercentualeCassa"] = 0;
            r["PercentualeCapitoli"] = "";
            r["DescPercentualeCapitoli"] = "";
            // The rate is 22 only when some VAT is given. The VAT amount itself is passed in and
            // not computed from the rate.
            r["AliquotaPercentualeIva"] = iva == 0 ? 0 : 22;
            r["Iva"] = iva;
            // No separate VAT chapter. Impegno_DueRigheSuDueCapitoli expects such VAT to land on
            // the taxable amount's chapter.
            r["IdPianoContiFinIva"] = 0;
            r["IvaCapitoli"] = "";
            r["DescIvaCapitoli"] = "";
            r["Spese"] = spese;
            r["IdPianoContiFinSpese"] = 0;
            r["SpeseCapitoli"] = "";
            r["DescSpeseCapitoli"] = "";
            // The row total is the sum of its parts. For example, 100 + 22 + 0 = 122.
            r["Totale"] = competenza + iva + spese;
            r["AliquotaPercentualeRitenutaFiscale"] = 0;
            r["AliquotaPercentualeRitenutaPrevidenziale"] = 0;
            dt.Rows.Add(r);
        }

        // Le chiavi che impostaHashTableCampi del form passa all'entità
        internal static Hashtable Testata(string tipo, DataGridView dgv, decimal totale)
        {
            Hashtable item = new Hashtable();
            item.Add("Tab", "DettaglioAccertamentiImpegni");
            item.Add("mIdAccImp", "0");
            item.Add("mIdFornCorrisp", "0");
            // Placeholder values. Salva and SalvaMandato replace this key and mIdFornCorrisp with
            // what controlloDati found.
            item.Add("mListaCap", null);
            item.Add("IdTipoMovimento", tipo);
            item.Add("Modalità", "nuovo");
            item.Add("AnnoMovimento", DateTime.Today.Year.ToString());
            item.Add("MeseAperto", Mese().ToString());
            // Written under the it-IT culture set by the constructor, as the form would show it.
            item.Add("dataemissione", DateTime.Today.ToShortDateString());
            item.Add("DataEmissCaricata", "");
            item.Add("dataemissRR", "");
            item.Add("IdCodificaDelibera", "0");
            item.Add("numerodelibera", "");
            item.Add("datadelibera", "  /  /");
            item.Add("contratto", "");
            item.Add("codicericercafornitore", "");
            // The grid itself is handed over, not a copy of its rows. Later edits to its cells
            // change what the entity sees.
            item.Add("DGVDettaglio", dgv);
            // The total is text in the current culture. It must match the sum of the grid totals,
            // as in the callers (422 for 122 + 300).
            item.Add("TotaleMovimento", totale.ToString());
            item.Add("bSalvataggio", "1");
            return item;
        }

        // La griglia del mandato da impegno (ReversaliMandatiOrdinariDaAccImpOrdinariGridDetail)
        internal static DataGridView GrigliaMandatoDaImpegno(int idAccImp)
        {
            GridDetailsQuery q = new GridDetailsQuery();
            q.ReversaliMandatiOrdinariDaAccImpOrdinariGridDetail(idAccImp.ToString());
            DataGridView dgv = new DataGridView();
            // Unlike GrigliaAccImp, this grid is not placed in a form. It only needs the binding
            // so that its Rows reflect the query's table.
            dgv.AllowUserToAddRows = false;
            dgv.BindingContext = new BindingContext();
            dgv.DataSource = Lettura.GetDatiTable(q.itemName, q.tableName, q.whereCond, q.orderBy).Tables[0];
            return dgv;
        }

        // Le chiavi di impostaHashTableCampi di FrmReversaliMandatiOrdinari, mandato da impegno
        internal static Hashtable TestataMandato(int idAccImp, DataGridView dgv, decimal totale)
        {
            // Starts from the ordinary header with type "M". Keys Testata already has are replaced
            // with the indexer. New keys use Add, which throws if a key is already present.
            Hashtable item = Testata("M", dgv, totale);
            item["Tab"] = "DettaglioReversaliMandati";
            item.Add("mIdRevMand", "0");
            item["mIdAccImp"] = idAccImp.ToString();
            item.Add("TipoProcedura", "Da_AccImp_Ordinari");
            item.Add("TipoMovAccImp", "I");
            item.Add("AnnoMovAccImp", DateTime.Today.Year.ToString());
            // A fixed number. The impegno itself is identified by mIdAccImp.
            item.Add("NumeroAccImp", "1");
            item.Add("mIdFormePagRisc", "TES");
            item.Add("DescFormaPagRisc", "Tesoreria");
            item.Add("CausaleRitenuta", "");
            item.Add("mIdCapitoloRitenuta", "0");
            item.Add("RitenutaCapitolo", "");
            item.Add("AliquotaPercRitenutaFisc", "");
            // Withholding and split VAT default to zero. Mandato tests that want a withholding
            // overwrite ImpRitenuta and the keys that go with it.
            item.Add("ImpRitenuta", "0");
            item.Add("mIdMovRitenuta", "0");
            item.Add("CausaleSplitIVA", "");
            item.Add("mIdCapitoloSplitIVA", "0");
            item.Add("SplitIVACapitolo", "");
            item.Add("ImpSplitIVA", "0");
            item.Add("mIdMovSplitIVA", "0");
            return item;
        }

        // Una griglia di dettaglio caricata con la query che il form usa
        internal static DataGridView Griglia(Action<GridDetailsQuery> query)
        {
            GridDetailsQuery q = new GridDetailsQuery();
            // The caller picks which query method fills q. For example, q =>
            // q.ReversaliMandatiOrdinariPerStornoGridDetail(id) loads the mandato's remaining
            // amounts.
            query(q);
            DataGridView dgv = new DataGridView();
            dgv.AllowUserToAddRows = false;
            dgv.BindingContext = new BindingContext();
            dgv.DataSource = Lettura.GetDatiTable(q.itemName, q.tableName, q.whereCond, q.orderBy).Tables[0];
            return dgv;
        }

        // Le chiavi di impostaHashTableCampi di FrmStornoAccertamentiImpegniOrdinari
        private static Hashtable TestataStornoAccImp(int idAccImp, DataGridView dgv, decimal totale)
        {
            // Type "SI" on the ordinary header. mIdAccImp points the storno at the impegno being
            // reduced.
            Hashtable item = Testata("SI", dgv, totale);
            item["Tab"] = "DettaglioAccertamentiImpegniStorno";
            item["mIdAccImp"] = idAccImp.ToString();
            item.Add("mIdAccImpStorno", 0);
            item.Add("AnnoMovAccImp", DateTime.Today.Year.ToString());
            return item;
        }

        // Le chiavi di impostaHashTableCampi di FrmStornoReversaliMandatiOrdinari, senza split IVA
        internal static Hashtable TestataStornoMandato(int idMandato, DataGridView dgv, decimal totale)
        {
            // Type "SM". mIdAccImp stays at Testata's "0", and the mandato is identified by
            // mIdRevMand.
            Hashtable item = Testata("SM", dgv, totale);
            item["Tab"] = "DettaglioReversaliMandatiStorno";
            item.Add("mIdRevMandStorno", 0);
            item.Add("mIdRevMand", idMandato.ToString());
            item.Add("AnnoMovAccImp", DateTime.Today.Year.ToString());
            item.Add("mIdFormePagRisc", "TES");
            item.Add("CausaleRitenuta", "Storno ritenuta");
            item.Add("mIdCapitoloRitenuta", "0");
            item.Add("AliquotaPercRitenutaFisc", "20");
            item.Add("ImpRitenuta", "0");
            // The withholding amount and its remaining amount start at 0. The storno test raises
            // them to check the limit and fills the mIdMov and mIdDett ids of the reversale.
            item.Add("RimanenzaRitenuta", "0");
            item.Add("mIdMovRitenuta", "0");
            item.Add("mIdDettMovRitenuta", "0");
            item.Add("mIdDettAccImpRitenuta", "0");
            item.Add("CausaleSplitIVA", "");
            item.Add("mIdCapitoloSplitIVA", "0");
            item.Add("ImpSplitIVA", "0");
            item.Add("RimanenzaSplitIVA", "0");
            item.Add("mIdMovSplitIVA", "0");
            item.Add("mIdDettMovSplitIVA", "0");
            item.Add("mIdDettAccImpSplitIVA", "0");
            return item;
        }

        // Come InsertReversaliMandati del form: controllo, comandi e id del primo "ReversaliMandati"
        internal static int SalvaMandato(Hashtable item)
        {
            ReversaliMandati entita = new ReversaliMandati();
            string messaggio = "", campo = "";
            bool ricalcola = false;
            // The check must pass before anything is written. On failure, the entity's message
            // becomes the assertion text.
            Assert.True(entita.controlloDati(item, ref messaggio, ref campo, ref ricalcola), messaggio);
            // These two values only exist after controlloDati has run on this same instance. They
            // must be copied into the item before generaXmlInsert, which runs on a new instance.
            item["mIdFornCorrisp"] = entita.IdFornCorrisp.ToString();
            item["mListaCap"] = entita.ListaCapitoli;
            XDocument xml;
            Assert.True(new ReversaliMandati().generaXmlInsert(item, out xml, out messaggio), messaggio);
            DataInterface dati = new DataInterface();
            Assert.True(dati.ModifyTable(xml, Guid.Empty, "ReversaliMandati"));
            // The key "table1" holds the id of the first "ReversaliMandati" header written, which
            // is the mandato. Any withholding reversale gets its own row, reached through
            // IdRevMandRitenuta.
            return dati.DictInt["table1"];
        }

        // Come Salva dei form: controllo, comandi XML, ModifyTable e id della testata
        internal static int Salva(AccertamentiImpegni entita, Hashtable item, string tabella)
        {
            string messaggio, campo;
            bool avviso;
            // The out parameters are the same as in the storno entities. The check must pass, or
            // the test stops with the entity's message.
            Assert.True(entita.controlloDati(item, out messaggio, out campo, out avviso), messaggio);
            // Copied from the instance that ran controlloDati, before the XML is generated by a
            // new AccertamentiImpegni.
            item["mIdFornCorrisp"] = entita.IdFornCorrisp.ToString();
            item["mListaCap"] = entita.ListaCapitoli;
            XDocument xml;
            Assert.True(new AccertamentiImpegni().generaXmlInsert(item, out xml, out messaggio), messaggio);
            DataInterface dati = new DataInterface();
            Assert.True(dati.ModifyTable(xml, Guid.Empty, tabella));
            // The id under "table1" is the header id the tests use to read the detail back.
            return dati.DictInt["table1"];
        }
    }
}
