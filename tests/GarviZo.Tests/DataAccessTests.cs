/*
 * Drives the data tier the way the program does: reads go through GetTable.GetDatiTable and writes
 * go through ModifyTable.ModifyAction. ModifyAction takes an XDocument with a "row" root that
 * holds one element per table operation. The private helpers build those elements: Valore for
 * column values, and Insert, Modifica and Sql for the operations. Leggi turns flat name/value
 * pairs into query parameters through BilancioTests.Parametri. Each writing test makes a fresh
 * user Guid so it can pick out its own LogOperazioni rows, and objects it creates are removed in
 * finally blocks.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using DataAccessTier;
using Xunit;

namespace GarviZo.Tests
{
    // Il livello dati (001) come lo usa il programma, su PostgreSQL attraverso lo stand-in di SQL Server
    public class DataAccessTests
    {
        [Fact]
        public void GetDatiTable_WhereEOrderBySenzaDistinzioneDiMaiuscole()
        {
            // Bracketed names, a dbo schema prefix and an upper-case LIKE pattern are all
            // accepted. The expected descriptions are lower case, so the match ignores case.
            // "desc" puts the ritenuta row (id 10) before the iva row (id 8), the same two ids the
            // stored-procedure test gets in ascending order.
            DataTable dt = new GetTable().GetDatiTable("IdFunzione, [Descrizione]", "[dbo].[TabellaFunzioniProcedura]",
                "Descrizione like 'ALIQUOTE%' and IdFunzione <> '9'", "IdFunzione desc").Tables[0];

            // Column names come back without brackets and in select-list order.
            Assert.Equal(new[] { "IdFunzione", "Descrizione" }, dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            // IdFunzione is read as int, which the (int) casts in the next test rely on.
            Assert.Equal(typeof(int), dt.Columns["IdFunzione"].DataType);
            Assert.Equal(new[] { "aliquote ritenuta fiscale", "aliquote iva" }, dt.Rows.Cast<DataRow>().Select(r => (string)r["Descrizione"]));
        }

        [Fact]
        public void GetDatiTable_ProceduraMemorizzataConParametri()
        {
            Guid utente = Guid.NewGuid();
            // The procedure is created through ModifyAction with a raw Sql element and dropped in
            // finally, so a failing assertion does not leave it behind for the next run.
            ModifyAction(utente, Sql("CREATE PROCEDURE ElencoFunzioniProva @Testo nvarchar(50), @Escluso nvarchar(10) AS " +
                "SELECT IdFunzione, Descrizione FROM TabellaFunzioniProcedura WHERE Descrizione LIKE @Testo AND IdFunzione <> @Escluso ORDER BY IdFunzione"));
            try
            {
                // With "STORED" in the order-by slot the call runs a procedure. The first argument
                // lists parameter names and the third lists their values, paired by position, so
                // "ALIQUOTE%" binds to @Testo and "9" to @Escluso.
                DataTable dt = new GetTable().GetDatiTable("@Testo,@Escluso", "ElencoFunzioniProva", "ALIQUOTE%,9", "STORED").Tables[0];

                // Ids 8 and 10 match the pattern once 9 is excluded, and they come in the
                // procedure's ascending ORDER BY.
                Assert.Equal(new[] { 8, 10 }, dt.Rows.Cast<DataRow>().Select(r => (int)r["IdFunzione"]));
            }
            finally
            {
                ModifyAction(utente, Sql("DROP PROCEDURE ElencoFunzioniProva"));
            }
        }

        [Fact]
        public void ModifyAction_InsertConIdentityEDipendenteUpdateDeleteConLog()
        {
            Guid utente = Guid.NewGuid();
            // Both inserts travel in one document. The Contatti element has auto "no", and its
            // "autogenerate" value with table="table1" takes the identity just produced for
            // table1, which the inner join below confirms.
            ModifyTable inserimento = ModifyAction(utente,
                Insert("table1", "AnagraficaPersona", "([Cognome],[Nome],[SePersonaFisica],[DataNascita],[IdEnte],[Esercizio])",
                    Valore("Cognome", "ROSSI", "string"), Valore("Nome", "MARIO", "string"), Valore("SePersonaFisica", "1", "bit"),
                    Valore("DataNascita", "'1970-05-31'", "int32"), Valore("IdEnte", "1", "int32"), Valore("Esercizio", "2024", "int32")),
                Insert("table2", "Contatti", "",
                    new XElement("itemvalue", new XAttribute("value", "autogenerate"), new XAttribute("type", "int32"), new XAttribute("table", "table1")),
                    Valore("email", "mario.rossi@esempio.it", "string"), Valore("pec", "", "string")));
            // The generated key is stored under the element name, not the table name.
            int id = inserimento.DictInt["table1"];
            string dove = "IdAnagrafica = @IdAnagrafica";

            DataRow riga = Leggi("IdAnagrafica, Cognome, SePersonaFisica, DataNascita, email", "AnagraficaPersona inner join Contatti on IdAnagraficaCnt = IdAnagrafica", dove, "@IdAnagrafica", id).Rows[0];
            Assert.Equal(id, riga["IdAnagrafica"]);
            // A "bit" value of "1" is read back as a boolean.
            Assert.Equal(true, riga["SePersonaFisica"]);
            Assert.Equal(new DateTime(1970, 5, 31), riga["DataNascita"]);
            Assert.Equal("mario.rossi@esempio.it", riga["email"]);

            // The apostrophe in the new surname must survive. The check below compares it in lower
            // case with the quote doubled, so it also relies on case-insensitive comparison.
            ModifyAction(utente, Modifica("update", "AnagraficaPersona", "IdAnagrafica", id, Valore("Cognome", "D'ANGELO", "string"), Valore("SePersonaFisica", "0", "bit")));
            Assert.Equal(1, Leggi("Cognome", "AnagraficaPersona", dove + " and cognome = 'd''angelo' and SePersonaFisica = 0", "@IdAnagrafica", id).Rows.Count);

            // The Contatti row that refers to the person through IdAnagraficaCnt is deleted first,
            // in the same document as the person row.
            ModifyAction(utente, Modifica("delete", "Contatti", "IdAnagraficaCnt", id), Modifica("delete", "AnagraficaPersona", "IdAnagrafica", id));
            Assert.Equal(0, Leggi("*", "AnagraficaPersona", dove, "@IdAnagrafica", id).Rows.Count);

            // Only this test's user's rows, ordered by log id: two inserts, one update and two
            // deletes give "iiudd", so row 2 is the update.
            DataTable log = new GetTable().GetDatiTable("TipoOperazione, Comando", "LogOperazioni", "IdUtente = @IdUtente", "IdLogOperazione", BilancioTests.Parametri("@IdUtente", utente)).Tables[0];
            Assert.Equal("iiudd", string.Concat(log.Rows.Cast<DataRow>().Select(r => r["TipoOperazione"])));
            // The logged command holds the SQL text with the quote doubled and two spaces after
            // the table name.
            Assert.StartsWith("update AnagraficaPersona  set Cognome = 'D''ANGELO'", (string)log.Rows[2]["Comando"]);
        }

        [Fact]
        public void LocX_UnlocX_AnnullaCioCheEStatoScrittoSottoBlocco()
        {
            Guid utente = Guid.NewGuid();
            // Kept so the last assertion can check that unlocking restores the lock state.
            object statoPrima = Leggi("Item", "LockEnvironment", "").Rows[0]["Item"];
            // A null document with the first flag true only sets the lock; while it is held,
            // LockEnvironment.Item reads "l".
            new ModifyTable().ModifyAction(null, utente, true, false, "1");
            try
            {
                // With DisableCommitTrans set, the insert can be read below, but the unlock in
                // finally removes it again.
                new ModifyTable { DisableCommitTrans = true }.ModifyAction(new XDocument(new XElement("row",
                    Insert("table1", "TabellaBanche", "", Valore("CodiceAbi", "97531", "string"), Valore("CodiceCab", "11111", "string"), Valore("Descrizione", "BANCA SOTTO BLOCCO", "string")))),
                    utente, false, false, "1");
                Assert.Equal("l", Leggi("Item", "LockEnvironment", "").Rows[0]["Item"]);
                Assert.Equal(1, Leggi("Id", "TabellaBanche", "CodiceAbi = '97531'").Rows.Count);
            }
            finally
            {
                // Placed in finally, a null document with the second flag true releases the lock
                // even when an assertion above fails. The checks after it show that both the bank
                // row and its log rows were discarded.
                new ModifyTable().ModifyAction(null, utente, false, true, "1");
            }
            Assert.Equal(0, Leggi("Id", "TabellaBanche", "CodiceAbi = '97531'").Rows.Count);
            Assert.Equal(0, Leggi("IdLogOperazione", "LogOperazioni", "IdUtente = @IdUtente", "@IdUtente", utente).Rows.Count);
            // UnlocX annulla anche il blocco: resta lo stato di prima
            Assert.Equal(statoPrima, Leggi("Item", "LockEnvironment", "").Rows[0]["Item"]);
        }

        [Fact]
        public void GetDatiUser_PasswordGiustaESbagliata()
        {
            // Id of the central office, taken from the first matching DatiEnte row.
            string idSede = Leggi("Id", "DatiEnte", "SeSedeCentrale = 1").Rows[0]["Id"].ToString();

            // The user name is given in upper case here and in lower case elsewhere, so the lookup
            // ignores its case. The single row returned carries the user Guid, the blocked flag
            // and the role name in lower case.
            DataTable giusta = new GetValidateUser().GetDatiUser("ADMIN", "garvizo", idSede).Tables[0];
            Assert.Equal(1, giusta.Rows.Count);
            Assert.IsType<Guid>(giusta.Rows[0]["UserId"]);
            Assert.Equal("False", giusta.Rows[0]["UtenteBloccato"].ToString());
            Assert.Equal("administrator", giusta.Rows[0]["LoweredRoleName"]);

            // A wrong password yields an empty table, not an exception.
            Assert.Equal(0, new GetValidateUser().GetDatiUser("admin", "sbagliata", idSede).Tables[0].Rows.Count);
        }

        [Fact]
        public void IstruzioneErrata_MessaggioDelServerEConnessioneAncoraUsabile()
        {
            Guid utente = Guid.NewGuid();
            // Failures reach the caller as a plain Exception that carries the server message,
            // which names the column in lower case.
            Exception errore = Assert.Throws<Exception>(() => Leggi("ColonnaInesistente", "DatiEnte", ""));
            Assert.Contains("colonnainesistente", errore.Message);

            // The valid insert and the failing statement share one document. The check below finds
            // no bank row, so the whole document is undone, and that read also shows the
            // connection still answers after the error.
            errore = Assert.Throws<Exception>(() => ModifyAction(utente,
                Insert("table1", "TabellaBanche", "", Valore("CodiceAbi", "88888", "string"), Valore("CodiceCab", "", "string"), Valore("Descrizione", "", "string")),
                Sql("update TabellaInesistente set x = 1")));
            Assert.Contains("tabellainesistente", errore.Message);
            Assert.Equal(0, Leggi("Id", "TabellaBanche", "CodiceAbi = '88888'").Rows.Count);
        }

        // dopo la condizione i parametri, a coppie: "@Nome", valore
        private static DataTable Leggi(string colonne, string tabella, string where, params object[] parametri)
        {
            // The parameter pairs go through BilancioTests.Parametri, and the order-by is left
            // empty.
            return new GetTable().GetDatiTable(colonne, tabella, where, "", BilancioTests.Parametri(parametri)).Tables[0];
        }

        private static ModifyTable ModifyAction(Guid utente, params XElement[] tabelle)
        {
            ModifyTable modifica = new ModifyTable();
            // Every call passes both flags false and "1" as the last argument, and the test fails
            // unless ModifyAction returns true. The instance is returned so callers can read
            // DictInt.
            Assert.True(modifica.ModifyAction(new XDocument(new XElement("row", tabelle)), utente, false, false, "1"));
            return modifica;
        }

        private static XElement Valore(string nome, string valore, string tipo)
        {
            // One column value: its name, its literal text and a type tag such as "string", "bit"
            // or "int32".
            return new XElement("itemvalue", new XAttribute("itemname", nome), new XAttribute("value", valore), new XAttribute("type", tipo));
        }

        // Insert posizionale o con elenco di colonne; la chiave IDENTITY finisce in DictInt[elemento]
        private static XElement Insert(string elemento, string tabella, string colonne, params XElement[] valori)
        {
            // An empty column list means positional values. "auto" is "yes" except for Contatti,
            // whose key value comes from the parent row through "autogenerate".
            return new XElement(elemento, new XAttribute("name", tabella), new XAttribute("action", "insert"), new XAttribute("values", colonne),
                new XAttribute("auto", tabella == "Contatti" ? "no" : "yes"), new XAttribute("primarykeytype", "int32"), valori);
        }

        private static XElement Modifica(string azione, string tabella, string chiave, int valoreChiave, params XElement[] valori)
        {
            // Update and delete each address one row by key name and int32 value, with no extra
            // key columns.
            return new XElement("table1", new XAttribute("name", tabella), new XAttribute("action", azione), new XAttribute("nkeyaggiuntive", "0"),
                new XAttribute("primarykeyname", chiave), new XAttribute("primarykeytype", "int32"), new XAttribute("primarykeyvalue", valoreChiave), valori);
        }

        private static XElement Sql(string sql)
        {
            // An element with an empty action and the statement in "value" runs raw SQL.
            return new XElement("table1", new XAttribute("action", ""), new XAttribute("value", sql), new XAttribute("auto", "no"));
        }
    }
}
