/*
 * End-to-end tests of the budget functions: monthly closing, chapter search, creation of next
 * year's forecast and import of forecasts from a spreadsheet. Each test first calls Sessione to
 * log in and fill the static session state of Program and GlobalEnvironment. It writes its own
 * chart of accounts with PianoConti and rows with Sql, then acts through the forms opened from the
 * main tree or through the entity directly. Results are read back with Leggi. The support region
 * is also used by BilancioFormTests through a static import.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using DataEntityThier;
using Xunit;

namespace GarviZo.Tests
{
    // Bilancio: chiusura mensile del consuntivo, ricerca del capitolo, preventivo
    // del nuovo esercizio, varianti al bilancio, conto economico/stato patrimoniale. Ogni test
    // lavora su un esercizio tutto suo, con piano dei conti e importi scritti dal test.
    public class BilancioTests
    {
        /// <summary>
        /// With month 1 recorded as closed and data present for month 2, closing must copy the
        /// month 2 values into a new month 3 row and advance UltimoMeseChiuso to 2.
        /// </summary>
        [Fact]
        public void ChiusuraMensile_DalloAlberoRiportaIDatiNelMeseNuovoEAvanzaUltimoMeseChiuso()
        {
            using (Messaggi m = new Messaggi())
            {
            // The session's open month is 3, so the month closed is 2 and the month opened is 3.
            int ente = Sessione(new DateTime(2091, 3, 10));
            Sql("Insert into EsercizioContabile (Esercizio, IdEnte, DataApertura, UltimoMeseChiuso) values (2091, @IdEnte, '2091-01-01', 1)", "@IdEnte", ente);
            // Element [2] of the ids is capitolo 91001 of mastro E.
            int cap = PianoConti(2091, ente, "E")[2];
            Sql("Insert into DatiContabiliFin (Esercizio, Mese, Mastro, IdPianoContiFin, PrevisioniIniziali, MovimentiStanziatiDef, Ordinativi, InizialeResidui) values (2091, 2, 'E', @IdPianoContiFin, 1000, 300, 200, 50)", "@IdPianoContiFin", cap);
            Sql("Insert into DatiRiepilogoFin (Esercizio, Mastro, Mese, IdEnte, PrevisioniIniziali, MovimentiStanziatiDef, Ordinativi, InizialeResidui) values (2091, 'E', 2, @IdEnte, 1000, 300, 200, 50)", "@IdEnte", ente);

            FrmPrincipale principale = new FrmPrincipale();
            principale.Show();
            {
                principale.ApriNodo(Nodo(principale, "Chiusura mensile consuntivo"));
                // The form is found by its type name among the MDI children. Single throws if it
                // is not open exactly once.
                Form f = principale.MdiChildren.Single(x => x.GetType().Name == "FrmChiusuraMensileConsuntivo");
                Button avvia = (Button)f.Controls.Find("btnElaborazione", true)[0];
                avvia.PerformClick();
                Assert.Equal("Chiusura eseguita con successo", m.Ultimo);

                DataTable mese3 = Leggi("PrevisioniIniziali, MovimentiStanziatiDef, Ordinativi, InizialeResidui", "DatiContabiliFin", "Esercizio = 2091 and Mese = 3 and IdPianoContiFin = @IdPianoContiFin", "@IdPianoContiFin", cap);
                Assert.Single(mese3.Rows);
                // All four values, 1000, 300, 200 and 50, are carried unchanged from month 2 to
                // month 3.
                Assert.Equal(new decimal[] { 1000, 300, 200, 50 }, mese3.Rows[0].ItemArray.Select(Convert.ToDecimal).ToArray());
                DataTable riepilogo = Leggi("PrevisioniIniziali, Ordinativi", "DatiRiepilogoFin", "Esercizio = 2091 and Mese = 3 and Mastro = 'E' and IdEnte = @IdEnte", "@IdEnte", ente);
                Assert.Single(riepilogo.Rows);
                Assert.Equal(200m, Convert.ToDecimal(riepilogo.Rows[0]["Ordinativi"]));
                // UltimoMeseChiuso goes from the 1 written above to 2.
                Assert.Equal(2, Convert.ToInt32(Leggi("UltimoMeseChiuso", "EsercizioContabile", "Esercizio = 2091 and IdEnte = @IdEnte", "@IdEnte", ente).Rows[0][0]));

                // il mese in apertura ora esiste: una seconda chiusura e' rifiutata
                avvia.PerformClick();
                // Month 3 now exists, so a second run is refused and must not add a second month 3
                // row.
                Assert.Contains("Mese in apertura già creato", m.Ultimo);
                Assert.Single(Leggi("IdDatiContabiliFin", "DatiContabiliFin", "Esercizio = 2091 and Mese = 3").Rows);
            }
            principale.Dispose();
            }
        }

        /// <summary>
        /// With January as the open month, closing is refused both from the form and from
        /// BilancioConsuntivo, and the January data stay as written.
        /// </summary>
        [Fact]
        public void ChiusuraMensile_GennaioRifiutatoEDatiIntatti()
        {
            int ente = Sessione(new DateTime(2092, 1, 20));
            int cap = PianoConti(2092, ente, "E")[2];
            Sql("Insert into DatiContabiliFin (Esercizio, Mese, Mastro, IdPianoContiFin, PrevisioniIniziali) values (2092, 1, 'E', @IdPianoContiFin, 500)", "@IdPianoContiFin", cap);

            FrmPrincipale principale = new FrmPrincipale();
            principale.Show();
            // Messaggi is opened after the main form is shown. Only messages from the closing are
            // captured here.
            using (Messaggi m = new Messaggi())
            {
                principale.ApriNodo(Nodo(principale, "Chiusura mensile consuntivo"));
                Form f = principale.MdiChildren.Single(x => x.GetType().Name == "FrmChiusuraMensileConsuntivo");
                ((Button)f.Controls.Find("btnElaborazione", true)[0]).PerformClick();
                Assert.Contains("Impossibile aprire il mese contabile di Gennaio", m.Ultimo);
            }
            principale.Dispose();
            // The single January row is still the only row of the exercise.
            Assert.Single(Leggi("IdDatiContabiliFin", "DatiContabiliFin", "Esercizio = 2092").Rows);

            // la regola vale anche per l'entita', qualunque sia il chiamante
            BilancioConsuntivo bil = new BilancioConsuntivo { Esercizio = 2092, Mese = 1, IdEnte = ente.ToString(), UserId = Program.idutente };
            // Assert.Throws requires exactly System.Exception, not a derived type, and its message
            // must name Gennaio.
            Assert.Contains("Gennaio", Assert.Throws<Exception>(() => bil.ChiusuraeAperturaMensileConsuntivo()).Message);
        }

        /// <summary>
        /// Both mastri get the same codes, so only the Mastro filter decides which chapter is
        /// found.
        /// </summary>
        [Fact]
        public void RicercaBilancio_TrovaIlCapitoloPerCodiceParzialeEDescrizioneNelSoloMastro()
        {
            int ente = Sessione(new DateTime(2093, 5, 2));
            PianoConti(2093, ente, "E");
            PianoConti(2093, ente, "U");

            using (Messaggi m = new Messaggi())
            using (FrmRicercaBilancio f = new FrmRicercaBilancio())
            {
                // Mastro must be set before Show, so the search is limited to the U accounts.
                f.Mastro = "U";
                f.Show();
                // The partial code 9100 matches several U accounts. The test expects U91001, with
                // the mastro as prefix, to be the one selected.
                f.Controls.Find("ricerca", true)[0].Text = "9100";
                ((Button)f.Controls.Find("btnCerca", true)[0]).PerformClick();
                ((Button)f.Controls.Find("btnSeleziona", true)[0]).PerformClick();
                Assert.Equal("U91001", f.Capitolo);
                // PianoConti writes the description into DescrizioneBreve as well, so this is the
                // chapter's description.
                Assert.Equal("PRIMO CAPITOLO U", f.DescrizioneBreve);
                Assert.Empty(m.Testi);
            }
            using (FrmRicercaBilancio f = new FrmRicercaBilancio())
            {
                f.Mastro = "E";
                f.Show();
                // The lowercase search text must match the uppercase description SECONDO CAPITOLO
                // E.
                f.Controls.Find("ricerca", true)[0].Text = "secondo";
                ((Button)f.Controls.Find("btnCerca", true)[0]).PerformClick();
                ((Button)f.Controls.Find("btnSeleziona", true)[0]).PerformClick();
                Assert.Equal("E91002", f.Capitolo);
            }
        }

        [Fact]
        public void CreazionePreventivo_DalloAlberoCopiaPianoEPrevisioniDefinitiveNelNuovoEsercizio()
        {
            using (Messaggi m = new Messaggi())
            {
                int ente = Sessione(new DateTime(2094, 6, 1));
                int[] id = PianoConti(2094, ente, "E");
                // The definitive forecast of chapter 91001 is 1000 + 200 − 50 = 1150, and its cash
                // forecast is 800.
                Sql("Insert into DatiContabiliFin (Esercizio, Mese, Mastro, IdPianoContiFin, PrevisioniIniziali, VariazioniPrevisioniPiù, VariazioniPrevisioniMeno, PrevisioniInizialiCassa) values (2094, 0, 'E', @IdPianoContiFin, 1000, 200, 50, 800)", "@IdPianoContiFin", id[2]);
                // The partitaria 9100101, id[4], has 100 of its own.
                Sql("Insert into DatiContabiliFin (Esercizio, Mese, Mastro, IdPianoContiFin, PrevisioniIniziali) values (2094, 0, 'E', @IdPianoContiFin, 100)", "@IdPianoContiFin", id[4]);

                FrmPrincipale principale = new FrmPrincipale();
                principale.Show();
                principale.ApriNodo(Nodo(principale, "Creazione preventivo nuovo esercizio"));
                Form f = principale.MdiChildren.Single(x => x.GetType().Name == "FrmCreazionePreventivo");
                ((Button)f.Controls.Find("btnElaborazione", true)[0]).PerformClick();
                Assert.Equal("Creazione del preventivo eseguita con successo", m.Ultimo);
                // The creation form is closed first, so that only the list of Bilancio di
                // previsione is open for Apri.
                f.Close();

                // l'esercizio ha capitoli di entrata soltanto: la lista ha anche la riga delle spese,
                // e un capitolo di spesa scritto nel nuovo preventivo e' nel suo riepilogo
                FrmBilancioPrevisione p = PianoContiFormTests.Apri<FrmBilancioPrevisione>(principale, "Bilancio di previsione",
                    r => Convert.ToInt32(r.Cells["Esercizio"].Value) == 2095 && r.Cells["Mastro"].Value.ToString().Trim() == "U");
                PianoContiFormTests.Conto(p, "U", "1", "", "", "TITOLO 1");
                PianoContiFormTests.Conto(p, "U", "1", "1", "", "CATEGORIA 11");
                PianoContiFormTests.Conto(p, "U", "1", "1", "1", "CANCELLERIA", "300");
                // The one U chapter written with 300 is the whole U summary of month 0.
                Assert.Equal(300m, Convert.ToDecimal(Leggi("PrevisioniIniziali", "DatiRiepilogoFin", "Esercizio = 2095 and Mese = 0 and Mastro = 'U' and IdEnte = @IdEnte", "@IdEnte", ente).Rows[0][0]));
                principale.Dispose();

                // 8 accounts: the five E accounts copied from 2094 plus the title, category and
                // chapter of U written above.
                Assert.Equal(8, Leggi("IdPianoContiFin", "PianoContiFin", "Esercizio = 2095 and IdEnte = @IdEnte", "@IdEnte", ente).Rows.Count);
                DataTable cap = Leggi("PrevisioniIniziali, VariazioniPrevisioniPiù, PrevisioniInizialiCassa", "DatiContabiliFin inner join PianoContiFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin",
                    "DatiContabiliFin.Esercizio = 2095 and DatiContabiliFin.Mese = 0 and PianoContiFin.Codice = '91001' and PianoContiFin.IdEnte = @IdEnte", "@IdEnte", ente);
                // The new initial forecast is the definitive 1150. The variation is reset to 0,
                // and the cash forecast 800 is carried over.
                Assert.Equal(new decimal[] { 1150, 0, 800 }, cap.Rows[0].ItemArray.Select(Convert.ToDecimal).ToArray());
                // il riepilogo somma i capitoli: la partitaria e' gia' compresa nel suo capitolo
                Assert.Equal(1150m, Convert.ToDecimal(Leggi("PrevisioniIniziali", "DatiRiepilogoFin", "Esercizio = 2095 and Mese = 0 and Mastro = 'E' and IdEnte = @IdEnte", "@IdEnte", ente).Rows[0][0]));
                // il nuovo esercizio c'e', con gennaio aperto: l'apertura del nuovo anno lo completa
                Assert.Equal(0, Convert.ToInt32(Leggi("UltimoMeseChiuso", "EsercizioContabile", "Esercizio = 2095 and IdEnte = @IdEnte", "@IdEnte", ente).Rows[0][0]));
            }
        }

        [Fact]
        public void ImportazionePrevisione_DalFoglioDiEsempioScriveLeVariazioniEIlRiepilogo()
        {
            using (Messaggi m = new Messaggi())
            {
                // il preventivo importato e' quello dell'esercizio successivo alla sessione
                int ente = Sessione(new DateTime(2088, 11, 5));
                int[] id = PianoConti(2089, ente, "E");
                Sql("Insert into DatiContabiliFin (Esercizio, Mese, Mastro, IdPianoContiFin, PrevisioniIniziali, PrevisioniInizialiCassa) values (2089, 0, 'E', @IdPianoContiFin, 1000, 1000)", "@IdPianoContiFin", id[2]);
                Sql("Insert into DatiContabiliFin (Esercizio, Mese, Mastro, IdPianoContiFin, PrevisioniIniziali, PrevisioniInizialiCassa) values (2089, 0, 'E', @IdPianoContiFin, 300, 300)", "@IdPianoContiFin", id[3]);

                FrmPrincipale principale = new FrmPrincipale();
                principale.Show();
                principale.ApriNodo(Nodo(principale, "Importazione bilancio di previsione"));
                Form f = principale.MdiChildren.Single(x => x.GetType().Name == "FrmImportazioneBilancioPrevisione");
                // The form proposes the session's year + 1.
                Assert.Equal("2089", f.Controls.Find("esercizio", true)[0].Text);
                // il foglio di esempio del README: E91001 competenza 1200 e cassa 900, E91002 300 e 300
                f.Controls.Find("txtPath", true)[0].Text = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Modelli", "PrevisioneEsempio.xlsx");
                ((Button)f.Controls.Find("btnElaborazione", true)[0]).PerformClick();
                Assert.Equal("Importazione del preventivo eseguita con successo", m.Ultimo);
                principale.Dispose();

                DataTable primo = Leggi("PrevisioniIniziali, VariazioniPrevisioniPiù, VariazioniPrevisioniMeno, VariazioniPrevisioniCassaPiù, VariazioniPrevisioniCassaMeno", "DatiContabiliFin", "Esercizio = 2089 and Mese = 0 and IdPianoContiFin = @IdPianoContiFin", "@IdPianoContiFin", id[2]);
                // The sheet's 1200 against the stored 1000 gives a competence increase of 200. The
                // cash 900 against 1000 gives a cash decrease of 100. PrevisioniIniziali stays
                // 1000.
                Assert.Equal(new decimal[] { 1000, 200, 0, 0, 100 }, primo.Rows[0].ItemArray.Select(Convert.ToDecimal).ToArray());
                DataTable secondo = Leggi("VariazioniPrevisioniPiù, VariazioniPrevisioniMeno", "DatiContabiliFin", "Esercizio = 2089 and Mese = 0 and IdPianoContiFin = @IdPianoContiFin", "@IdPianoContiFin", id[3]);
                // The sheet's 300 equals the stored 300, so no variation is written for the second
                // chapter.
                Assert.Equal(new decimal[] { 0, 0 }, secondo.Rows[0].ItemArray.Select(Convert.ToDecimal).ToArray());
                DataTable riepilogo = Leggi("PrevisioniIniziali, VariazioniPrevisioniPiù", "DatiRiepilogoFin", "Esercizio = 2089 and Mese = 0 and Mastro = 'E' and IdEnte = @IdEnte", "@IdEnte", ente);
                // The summary adds up the two chapters, 1000 + 300 = 1300, and takes the one
                // increase of 200.
                Assert.Equal(new decimal[] { 1300, 200 }, riepilogo.Rows[0].ItemArray.Select(Convert.ToDecimal).ToArray());
            }
        }

        #region supporto

        // Sessione come dopo FrmLogin.Accedi: amministratore, sede centrale, data di accesso
        internal static int Sessione(DateTime dataAccesso)
        {
            // The it-IT culture makes decimals format with a comma, as the asserts on texts such
            // as 0,00 expect.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
            // The entity used is the first row flagged as central seat.
            string ente = Leggi("Id", "DatiEnte", "SeSedeCentrale = 1").Rows[0]["Id"].ToString();
            Guid idUtente;
            string ruoli;
            // The login must succeed, and it gives the user id and roles that the forms read from
            // the static state set below.
            Assert.True(new DataInterface().isValidAccess("admin", "garvizo", ente, out idUtente, out ruoli));
            Program.idutente = idUtente;
            Program.userRoles = ruoli;
            Program.idEnteAccessoLogIn = ente;
            Program.dataSistemaAccesso = dataAccesso;
            // Year and month of the access date become the exercise and the open month, which the
            // tests rely on when they pick Esercizio and Mese.
            Program.annoAccesso = dataAccesso.Year;
            Program.meseAperto = dataAccesso.Month;
            Program.seAnnoSolaLettura = false;
            // GlobalEnvironment receives the same entity, year and roles, so forms that read
            // either store see one session.
            GlobalEnvironment.IdEnteSelezionato = ente;
            GlobalEnvironment.EsercizioSelezionato = dataAccesso.Year;
            GlobalEnvironment.SeAnnoSolaLettura = false;
            GlobalEnvironment.UserRole = ruoli;
            GlobalEnvironment.DataAccesso = dataAccesso;
            return int.Parse(ente);
        }

        // Piano dei conti di un mastro: titolo 9 (codice 9), categoria 1 (91), capitoli 1 e 2
        // (91001, 91002) e una partitaria del capitolo 1 (9100101); restituisce gli id in
        // quest'ordine
        internal static int[] PianoConti(int esercizio, int ente, string mastro)
        {
            // The columns are code, description, titolo, categoria, capitolo and partitaria. A
            // null marks a level that the account does not have.
            object[,] conti =
            {
                { "9", "TITOLO 9 " + mastro, 9, null, null, null },
                { "91", "CATEGORIA 91 " + mastro, 9, 1, null, null },
                { "91001", "PRIMO CAPITOLO " + mastro, 9, 1, 1, null },
                { "91002", "SECONDO CAPITOLO " + mastro, 9, 1, 2, null },
                { "9100101", "PARTITARIA " + mastro, 9, 1, 1, 1 }
            };
            int[] id = new int[conti.GetLength(0)];
            for (int i = 0; i < id.Length; i++)
            {
                // Descrizione is bound to both Descrizione and DescrizioneBreve.
                Sql("Insert into PianoContiFin (Esercizio, Mastro, Codice, Descrizione, DescrizioneBreve, Titolo, Categoria, Capitolo, Partitaria, IdEnte) " +
                    "values (@Esercizio, @Mastro, @Codice, @Descrizione, @Descrizione, @Titolo, @Categoria, @Capitolo, @Partitaria, @IdEnte)", "@Esercizio", esercizio, "@Mastro", mastro,
                    "@Codice", conti[i, 0], "@Descrizione", conti[i, 1], "@Titolo", conti[i, 2], "@Categoria", conti[i, 3], "@Capitolo", conti[i, 4], "@Partitaria", conti[i, 5], "@IdEnte", ente);
                // The id is read back by exercise, entity, mastro and code. Rows[0] relies on each
                // test using a year of its own, so that this key matches only the row just
                // written.
                id[i] = Convert.ToInt32(Leggi("IdPianoContiFin", "PianoContiFin", "Esercizio = @Esercizio and IdEnte = @IdEnte and Mastro = @Mastro and Codice = @Codice",
                    "@Esercizio", esercizio, "@IdEnte", ente, "@Mastro", mastro, "@Codice", conti[i, 0]).Rows[0][0]);
            }
            // The ids follow the rows of conti, so callers index them as [0] titolo up to [4]
            // partitaria.
            return id;
        }

        internal static TreeNode Nodo(FrmPrincipale principale, string voce)
        {
            TreeView albero = (TreeView)principale.Controls.Find("treeFunzioni", true)[0];
            // Only the second level of the tree is searched, under each root node. First throws if
            // no node has exactly that text.
            return albero.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text == voce);
        }

        // Esegue un comando SQL; dopo il testo i suoi parametri, a coppie: "@Nome", valore
        internal static void Sql(string sql, params object[] parametri)
        {
            UtilitiesSupport util = new UtilitiesSupport();
            // The statement and its parameters are wrapped in a row element and sent through
            // ModifyTable, with Guid.Empty as the user.
            XElement comando = util.Comando(1, "Test", sql, Parametri(parametri).Select(p => util.Parametro(p.Key, p.Value)));
            // ModifyTable reports failure by returning false, which fails the test at once.
            Assert.True(new DataInterface().ModifyTable(new XDocument(new XElement("row", comando)), Guid.Empty, "TestBilancio", false));
        }

        internal static DataTable Leggi(string colonne, string tabella, string where, params object[] parametri)
        {
            DataTable dt = new DataInterface().returnData(colonne, tabella, where, "", Parametri(parametri));
            // returnData's result is asserted non-null before any caller indexes Rows.
            Assert.NotNull(dt);
            return dt;
        }

        // I parametri di returnData/GetDatiTable dalle coppie "@Nome", valore
        internal static Dictionary<string, object> Parametri(params object[] coppie)
        {
            Dictionary<string, object> parametri = new Dictionary<string, object>();
            // The pairs are read two at a time. An odd count throws on coppie[i + 1], and a
            // repeated name throws from Dictionary.Add.
            for (int i = 0; i < coppie.Length; i += 2)
                parametri.Add((string)coppie[i], coppie[i + 1]);
            return parametri;
        }

        #endregion
    }
}
