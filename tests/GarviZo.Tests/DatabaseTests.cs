/*
 * Checks the calls the program makes through DataInterface and GetTable, on the database built
 * from the schema and seed scripts: login, accounting-year validity and the columns read from each
 * view. DataInterface reports errors in a message box. For that reason every DataInterface call
 * and the year check run through EntroUnMinuto, which executes them on a background thread and
 * fails after one minute instead of hanging. The access test inserts a DatiEnte row with no linked
 * users through the same XML write path the program uses, and deletes it in finally.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Xml.Linq;
using DataAccessTier;
using DataEntityThier;
using Xunit;

namespace GarviZo.Tests
{
    // Database creato da DataAccessTier/sql (GarviZo.sql e GarviZoDati.sql) tramite il
    // sostituto di SQL Server: accesso, anno contabile e viste come li usa il programma
    public class DatabaseTests
    {
        [Fact]
        public void Accesso_AmministratoreValidoPerIlSuoEnteNonPerUnEnteNonCollegato()
        {
            string idSede = IdSedeCentrale();
            // Sets the static selected-ente value before any DataInterface call; it is not reset
            // afterwards.
            GlobalEnvironment.IdEnteSelezionato = idSede;
            // The row is created before try, so if the insert fails there is nothing to delete.
            int idEnteNonCollegato = InserisciEnteNonCollegato();
            try
            {
                DataInterface accesso = new DataInterface();
                Guid idUtente = Guid.Empty;
                string ruolo = null;
                // The out arguments are locals captured by the lambda. Their values are read only
                // after EntroUnMinuto has joined the worker thread.
                Assert.True(EntroUnMinuto(() => accesso.isValidAccess("admin", "garvizo", idSede, out idUtente, out ruolo)));
                Assert.Equal("administrator", ruolo);
                Assert.NotEqual(Guid.Empty, idUtente);

                // The same credentials fail for an ente with no linked user, and the role then
                // comes back as an empty string rather than null.
                Assert.False(EntroUnMinuto(() => accesso.isValidAccess("admin", "garvizo", idEnteNonCollegato.ToString(), out idUtente, out ruolo)));
                Assert.Equal("", ruolo);
            }
            finally
            {
                CancellaEnte(idEnteNonCollegato);
            }
        }

        [Fact]
        public void AnnoContabile_AnnoCorrenteApertoNelMeseInCorso()
        {
            // The object is built on the worker thread because its constructor does the lookup.
            // Today's date must fall in an open year and month of the central office.
            VerificaValiditàAnnoContabile verifica = EntroUnMinuto(() => new VerificaValiditàAnnoContabile(DateTime.Today, IdSedeCentrale()));

            Assert.True(verifica.SeAnnoDisponibile);
            Assert.False(verifica.SeMeseChiuso);
            Assert.False(verifica.SeGiornoChiuso);
            Assert.False(verifica.SeAnnoConsolidatoChiuso);
            Assert.Equal(DateTime.Today.Month, verifica.MeseAperto);
        }

        // Colonne lette dal codice per ciascuna vista ("*" dove la stampa unione le prende tutte)
        [Theory]
        [InlineData("ViewFornitoriCorrisp", "IdFornCorrisp, Esercizio, IdEnte, CodiceRicerca, Codice, IdCategoriaFornCorrisp, Categoria, Denominazione, Cognome, Nome, SePersonaFisica, CodiceFiscale, PartitaIva, SeSoggettoRitenutaFiscale, SeSoggetto770CU, SeSoggettoIVA, SeSoggettoContributoPrev, IdRitenuteFiscali, IdPercentuale, email, pec, Note, Indirizzo, Localita, ModalitàPagamento, ModalitàRiscossione")]
        [InlineData("ViewAnagraficaPersonaTiIscritti", "IdAnagrafica, Cognome, Nome, DenominazioneAna, SePersonaFisica, CodiceFiscale, Sesso, DataNascita, ComuneNascita, ProvinciaNascita, BelfioreNascita")]
        [InlineData("ViewRiepilogoFormePagamento", "Codice, Esercizio, IdEnte, Tipo, DataMovimento, Totale")]
        [InlineData("ViewMovimentiContabilizzazioneRicevute", "AnnoOrdinativo, TipoOrdinativo, NumeroOrdinativo, DataContabilizzazione")]
        [InlineData("ViewListaAnagrafica", "*")]
        [InlineData("ViewListaAnagraficaEtichette", "Nominativo, IndirizzoResidenza, ComuneResidenza, CapResidenza, ProvinciaResidenza")]
        [InlineData("ViewRegistroWord", "*")]
        [InlineData("ViewAlboWord", "*")]
        [InlineData("ViewNormalizeMovimentiByCapitolo", "IdEnte, IdMovimento, EsercizioContabile, Esercizio, TipoMovimento, Numero, DataEmissione, Mastro, Codice, Causale, Importo, FormaPag")]
        [InlineData("ViewAnag", "TipoAnagrafica, TipoPosizioneGiuridica, Matricola, Cognome, Nome, CodiceFiscale, Esercizio, IdEnte")]
        public void Viste_RispondonoConLeColonneLetteDalCodice(string vista, string colonne)
        {
            // Only the column list and view name are passed; the where and order-by are empty.
            DataTable dt = new GetTable().GetDatiTable(colonne, vista, "", "").Tables[0];

            // Also covers the "*" cases, which name no column to check.
            Assert.True(dt.Columns.Count > 0);
            // For example, "Codice, Esercizio" gives "Codice" and "Esercizio". A failure names the
            // view and the missing column.
            foreach (string colonna in colonne.Split(',').Select(c => c.Trim()).Where(c => c != "*"))
                Assert.True(dt.Columns.Contains(colonna), vista + ": manca la colonna " + colonna);
        }

        private static string IdSedeCentrale()
        {
            // Assumes at least one DatiEnte row is flagged as central office; the first one is
            // taken.
            return new GetTable().GetDatiTable("Id", "DatiEnte", "SeSedeCentrale = 1", "").Tables[0].Rows[0]["Id"].ToString();
        }

        // Un ente senza utenti collegati, scritto come DatiEnte.generaXmlInsert (14 valori)
        private static int InserisciEnteNonCollegato()
        {
            // Fourteen rows of name, value and type tag, one per column written.
            string[,] valori =
            {
                { "Codice", "999", "string" }, { "RagioneSociale", "ENTE NON COLLEGATO", "string" },
                { "Indirizzo", "", "string" }, { "Cap", "", "string" }, { "Citta", "", "string" },
                { "Provincia", "", "string" }, { "CodiceFiscale", "", "string" }, { "PartitaIVA", "", "string" },
                { "CodiceIpa", "", "string" }, { "Email", "", "string" }, { "PEC", "", "string" },
                { "AcronimoIPA", "", "string" }, { "SeSedeCentrale", "0", "bit" }, { "IntestazioneStampa", "", "string" }
            };
            UtilitiesSupport util = new UtilitiesSupport();
            // "auto" yes with an int32 Id key, so the database generates the Id, which ends up in
            // DictInt["table1"].
            XElement tabella = new XElement("table1",
                new XAttribute("name", "DatiEnte"), new XAttribute("action", "insert"),
                new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"),
                new XAttribute("auto", "yes"), new XAttribute("values", ""));
            // valoreParametro turns each value into a typed parameter, and Colonna wraps it with
            // its column name.
            for (int i = 0; i < valori.GetLength(0); i++)
                tabella.Add(util.Colonna(valori[i, 0], util.valoreParametro(valori[i, 1], valori[i, 2])));

            DataInterface dati = new DataInterface();
            // The write uses Guid.Empty as the user, and the returned flag must be true.
            Assert.True(EntroUnMinuto(() => dati.ModifyTable(new XDocument(new XElement("row", tabella)), Guid.Empty, "DatiEnte")));
            return dati.DictInt["table1"];
        }

        private static void CancellaEnte(int idEnte)
        {
            // With primarykeytype "param", primarykeyvalue is the name of the nested Parametro
            // element, which carries the id.
            XDocument cancella = new XDocument(new XElement("row", new XElement("table1",
                new XAttribute("name", "DatiEnte"), new XAttribute("action", "delete"), new XAttribute("nkeyaggiuntive", "0"),
                new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "param"),
                new XAttribute("primarykeyvalue", "@Chiave"), new UtilitiesSupport().Parametro("@Chiave", idEnte))));
            // The outcome is ignored, so a failed cleanup does not replace the test's own result.
            EntroUnMinuto(() => new DataInterface().ModifyTable(cancella, Guid.Empty, "DatiEnte"));
        }

        // DataInterface mostra gli errori con MessageBox, che senza nessuno davanti allo schermo
        // resta aperto: la chiamata gira su un altro thread e il test fallisce dopo un minuto
        private static T EntroUnMinuto<T>(Func<T> chiamata)
        {
            T risultato = default(T);
            Exception errore = null;
            // The call runs on its own thread, so a blocking message box stalls only that thread.
            Thread esecuzione = new Thread(() =>
            {
                // Exceptions are caught on the worker, because an unhandled exception on a thread
                // ends the whole test process.
                try { risultato = chiamata(); }
                catch (Exception ex) { errore = ex; }
            });
            // A background thread does not keep the process alive if it is still stuck.
            esecuzione.IsBackground = true;
            esecuzione.Start();
            // Join returns false after one minute; the thread is then left running.
            Assert.True(esecuzione.Join(TimeSpan.FromMinutes(1)), "Nessuna risposta entro un minuto: probabile messaggio d'errore a video");
            // Rethrown on the test thread so xUnit reports it as the test's failure.
            if (errore != null)
                throw errore;
            return risultato;
        }
    }
}
