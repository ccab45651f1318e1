/*
 * Drives the financial and economic plan forms through the main window the way a user does, then
 * checks the resulting rows with Leggi and Importo. Apri opens an entry of the main window's tree,
 * selects a row in the list grid and opens that row for editing. Conto and Seleziona create and
 * pick accounts in FrmPianoContiFinanziario. Sessione, Leggi and Sql come from BilancioTests
 * through the using static directive. Riepiloghi must run before a list is opened, because it
 * inserts the summary rows the list shows for the test's year. Messages are collected in a
 * Messaggi scope, and several tests check that none of them contains "Errore".
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static GarviZo.Tests.BilancioTests;

namespace GarviZo.Tests
{
    // Bilancio consuntivo e di previsione aperti dalle loro liste, situazione
    // amministrativa (e presunta), piano CE/SP dei dati di riferimento. Ogni test lavora su un
    // esercizio tutto suo, tranne quello del piano CE/SP (l'anno dei dati di riferimento).
    public class PianoContiFormTests
    {
        /// <summary>
        /// Returns the first column of the first row as a decimal; an empty result makes Rows[0]
        /// throw and fails the test.
        /// </summary>
        private static decimal Importo(string colonna, string tabella, string dove, params object[] parametri)
        {
            return Convert.ToDecimal(Leggi(colonna, tabella, dove, parametri).Rows[0][0]);
        }

        // Apre la voce della lista sulla riga scelta, come Apri della barra
        internal static T Apri<T>(FrmPrincipale principale, string voce, Func<DataGridViewRow, bool> riga) where T : Form
        {
            // Opening the tree node puts the list form among the main window's MDI children.
            principale.ApriNodo(Nodo(principale, voce));
            // Single fails if zero or several list forms are open.
            frmGrid lista = (frmGrid)principale.MdiChildren.Single(x => x is frmGrid);
            DataGridView g = (DataGridView)lista.Controls.Find("dataGridView1", true)[0];
            // Clearing the selection first means apriInModifica sees only the chosen row; First
            // throws if no row matches.
            g.ClearSelection();
            g.Rows.Cast<DataGridViewRow>().First(riga).Selected = true;
            lista.apriInModifica();
            // Exactly one form of type T that is not disposed must be open after the row is
            // opened.
            return (T)principale.MdiChildren.Single(x => x.GetType() == typeof(T) && !x.IsDisposed);
        }

        private static Control Controllo(Form f, string nome)
        {
            // Searches nested controls too; [0] throws if no control has that name.
            return f.Controls.Find(nome, true)[0];
        }

        // Conto nuovo dal pulsante Nuovo del form, salvato con Salva
        internal static void Conto(FrmPianoContiFinanziario f, string mastro, string titolo, string categoria, string capitolo, string descrizione, string previsione = "")
        {
            ((Button)Controllo(f, "btnNuovo")).PerformClick();
            ((ComboBox)Controllo(f, "mastro")).SelectedItem = mastro;
            // An empty categoria and capitolo create a title, and an empty capitolo creates a
            // category. Title 8, category 1 and chapter 1 are later read back as Codice "81001".
            Controllo(f, "titolo").Text = titolo;
            Controllo(f, "categoria").Text = categoria;
            Controllo(f, "capitolo").Text = capitolo;
            // The chained assignment writes the same text to the description and to the short
            // description.
            Controllo(f, "descrizione").Text = Controllo(f, "descrizionebreve").Text = descrizione;
            if (previsione != "")
                Controllo(f, "previsioniiniziali").Text = Controllo(f, "previsioniinizialicassa").Text = previsione;
            f.Salva();
        }

        private static void Seleziona(FrmPianoContiFinanziario f, string chiave)
        {
            TreeView albero = (TreeView)Controllo(f, "treeViewPconti");
            // Node keys join mastro, titolo, categoria and capitolo with semicolons, for example
            // "U;8;1;1"; Single requires exactly one match in the whole tree.
            albero.SelectedNode = albero.Nodes.Find(chiave, true).Single();
        }

        // I riepiloghi del bilancio dell'esercizio per ogni ente (mastri E/U, mesi 0..mese), come
        // li scrivono i dati di riferimento e la creazione del preventivo
        private static void Riepiloghi(int esercizio, int mese)
        {
            // One row for each entity, for each mastro and for each month from 0 to mese: with
            // mese 4 that is 5 months times 2 mastri, so 10 rows per entity.
            foreach (DataRow ente in Leggi("Id", "DatiEnte", "").Rows)
                foreach (string mastro in new[] { "E", "U" })
                    for (int m = 0; m <= mese; m++)
                        Sql("Insert into DatiRiepilogoFin (Esercizio, Mastro, Mese, IdEnte) values (@anno, @mastro, @mese, @ente)", "@anno", esercizio, "@mastro", mastro, "@mese", m, "@ente", ente[0]);
        }

        [Fact]
        public void BilancioConsuntivo_DallaListaCapitoliEPrevisioniScrittiModificatiEliminatiERiaperti()
        {
            using (Messaggi m = new Messaggi())
            {
                // A far-off year keeps this test's rows apart from other tests; the call returns
                // the session entity used in the queries.
                int ente = Sessione(new DateTime(2083, 4, 10));
                Riepiloghi(2083, 4);
                FrmPrincipale principale = new FrmPrincipale();
                principale.Show();
                FrmPianoContiFinanziario f = Apri<FrmPianoContiFinanziario>(principale, "Bilancio consuntivo",
                    r => Convert.ToInt32(r.Cells["Esercizio"].Value) == 2083 && r.Cells["Mastro"].Value.ToString().Trim() == "U" && Convert.ToInt32(r.Cells["Mese"].Value) == 4);
                ComboBox mese = (ComboBox)Controllo(f, "cboMeseBilancio");
                // The month combo follows the month of the opened row.
                Assert.Equal("4", mese.SelectedValue.ToString());

                // nel mese aperto un capitolo nuovo ha le righe dei mesi fino a 0, senza importi
                Conto(f, "U", "8", "", "", "TITOLO 8");
                Conto(f, "U", "8", "1", "", "CATEGORIA 81");
                Conto(f, "U", "8", "1", "1", "PRIMO CAPITOLO");
                int primo = Convert.ToInt32(Leggi("IdPianoContiFin", "PianoContiFin", "Esercizio = @anno and IdEnte = @ente and Codice = @codice", "@anno", 2083, "@ente", ente, "@codice", "81001").Rows[0][0]);
                // Opened in month 4, the new chapter gets rows for months 0 to 4, which makes five
                // rows.
                Assert.Equal(5, Leggi("Mese", "DatiContabiliFin", "IdPianoContiFin = @id", "@id", primo).Rows.Count);
                // Outside month 0 the forecast box cannot be edited.
                Assert.True(((TextBox)Controllo(f, "previsioniiniziali")).ReadOnly);

                // le previsioni si scrivono sul mese 0, e vanno nel riepilogo del solo ente
                mese.SelectedValue = "0";
                // Back in month 0 the second chapter is created with a forecast of 300.
                Conto(f, "U", "8", "1", "2", "SECONDO CAPITOLO", "300");
                Seleziona(f, "U;8;1;1");
                // The first chapter gets 1000, so the entity's month-0 U summary is expected to
                // hold 1000 + 300 = 1300.
                Controllo(f, "previsioniiniziali").Text = Controllo(f, "previsioniinizialicassa").Text = "1000";
                f.Salva();
                string riepilogo = "Esercizio = @anno and Mastro = 'U' and Mese = 0 and IdEnte = @ente";
                Assert.Equal(1000m, Importo("PrevisioniIniziali", "DatiContabiliFin", "IdPianoContiFin = @id and Mese = 0", "@id", primo));
                Assert.Equal(1300m, Importo("PrevisioniIniziali", "DatiRiepilogoFin", riepilogo, "@anno", 2083, "@ente", ente));
                // The rows of the other entities for the year must still sum to 0.
                Assert.Equal(0m, Importo("sum(PrevisioniIniziali)", "DatiRiepilogoFin", "Esercizio = @anno and IdEnte <> @ente", "@anno", 2083, "@ente", ente));

                // il secondo capitolo si elimina: il riepilogo perde la sua previsione
                Seleziona(f, "U;8;1;2");
                // Elimina removes the selected second chapter; the summary drops its 300 and goes
                // from 1300 to 1000, checked here on the cash column, which Conto filled too.
                f.Elimina();
                Assert.Empty(Leggi("IdPianoContiFin", "PianoContiFin", "Esercizio = @anno and Codice = @codice", "@anno", 2083, "@codice", "81002").Rows);
                Assert.Equal(1000m, Importo("PrevisioniInizialiCassa", "DatiRiepilogoFin", riepilogo, "@anno", 2083, "@ente", ente));
                Assert.All(m.Testi, t => Assert.DoesNotContain("Errore", t));
                f.Close();

                // riaperto dalla lista: il capitolo con la sua previsione
                f = Apri<FrmPianoContiFinanziario>(principale, "Bilancio consuntivo",
                    r => Convert.ToInt32(r.Cells["Esercizio"].Value) == 2083 && r.Cells["Mastro"].Value.ToString().Trim() == "U" && Convert.ToInt32(r.Cells["Mese"].Value) == 1);
                ((ComboBox)Controllo(f, "cboMeseBilancio")).SelectedValue = "0";
                Seleziona(f, "U;8;1;1");
                Assert.Equal("PRIMO CAPITOLO", Controllo(f, "descrizione").Text);
                // The box shows the amount with two decimals in the current culture.
                Assert.Equal(1000m.ToString("N2"), Controllo(f, "previsioniiniziali").Text);
                // Disposing the main window also disposes its MDI children.
                principale.Dispose();
            }
        }

        [Fact]
        public void BilancioPrevisione_DelNuovoEsercizioDallaListaCapitoloConPrevisione()
        {
            using (Messaggi m = new Messaggi())
            {
                // Session year 2085 with summaries for 2086: the budget is for the year after the
                // session.
                int ente = Sessione(new DateTime(2085, 6, 1));
                Riepiloghi(2086, 0);
                FrmPrincipale principale = new FrmPrincipale();
                principale.Show();
                FrmBilancioPrevisione f = Apri<FrmBilancioPrevisione>(principale, "Bilancio di previsione",
                    r => Convert.ToInt32(r.Cells["Esercizio"].Value) == 2086 && r.Cells["Mastro"].Value.ToString().Trim() == "E");
                Assert.Equal("2086", Controllo(f, "esercizio").Text);
                Assert.False(Controllo(f, "cboMeseBilancio").Enabled);

                Conto(f, "E", "7", "", "", "TITOLO 7");
                Conto(f, "E", "7", "2", "", "CATEGORIA 72");
                // The typed amount uses a comma as decimal separator and is expected to be stored
                // as 2500.50.
                Conto(f, "E", "7", "2", "3", "CAPITOLO 72003", "2500,50");
                DataTable conto = Leggi("IdPianoContiFin, Esercizio", "PianoContiFin", "Codice = @codice and IdEnte = @ente", "@codice", "72003", "@ente", ente);
                // The chapter is stored in 2086, the year of the opened row, and not in the
                // session year 2085.
                Assert.Equal(2086, Convert.ToInt32(conto.Rows[0]["Esercizio"]));
                Assert.Equal(2500.50m, Importo("PrevisioniIniziali", "DatiContabiliFin", "IdPianoContiFin = @id and Mese = 0", "@id", conto.Rows[0][0]));
                Assert.Equal(2500.50m, Importo("PrevisioniInizialiCassa", "DatiRiepilogoFin", "Esercizio = 2086 and Mastro = 'E' and Mese = 0 and IdEnte = @ente", "@ente", ente));
                Assert.All(m.Testi, t => Assert.DoesNotContain("Errore", t));
                principale.Dispose();
            }
        }

        [Fact]
        public void SituazioneAmministrativa_DalConsuntivoEPresuntaDallaPrevisione()
        {
            using (Messaggi m = new Messaggi())
            {
                int ente = Sessione(new DateTime(2084, 3, 15));
                Riepiloghi(2084, 3);
                // Account ids of the year for each mastro; elements 2 and 3 serve as the two
                // chapters that receive movements.
                int[] entrate = PianoConti(2084, ente, "E");
                int[] uscite = PianoConti(2084, ente, "U");
                // titolo 1 per le riscossioni e i pagamenti che la presunta conta
                Sql("Update PianoContiFin set Titolo = 1 where IdPianoContiFin in (@entrate, @uscite)", "@entrate", entrate[3], "@uscite", uscite[3]);
                // le scritture dei movimenti del mese: riscossioni 700 (di cui 200 sul titolo 1),
                // pagamenti 300 (100 sul titolo 1), residui attivi 50, saldo iniziale di cassa 1000
                string scrittura = "Insert into DatiContabiliFin (Esercizio, Mese, Mastro, IdPianoContiFin, Ordinativi, MovimentiStanziatiDef) values (2084, 3, @mastro, @id, @ordinativi, @stanziati)";
                // Receipts add up to 500 + 200 = 700, and the 50 in MovimentiStanziatiDef is the
                // only amount behind residui attivi 50.
                Sql(scrittura, "@mastro", "E", "@id", entrate[2], "@ordinativi", 500m, "@stanziati", 50m);
                Sql(scrittura, "@mastro", "E", "@id", entrate[3], "@ordinativi", 200m, "@stanziati", 0m);
                // Payments add up to 200 + 100 = 300.
                Sql(scrittura, "@mastro", "U", "@id", uscite[2], "@ordinativi", 200m, "@stanziati", 0m);
                Sql(scrittura, "@mastro", "U", "@id", uscite[3], "@ordinativi", 100m, "@stanziati", 0m);
                // The 1000 movement on 1 January is the opening cash balance: 1000 + 700 − 300
                // gives the final balance of 1400 checked below.
                Sql("Insert into MovimentiFormePagamento (Esercizio, IdEnte, TipoMovimento, ImportoMovimento, DataMovimento) values (2084, @ente, 'I', 1000, @data)",
                    "@ente", ente, "@data", new DateTime(2084, 1, 1));
                FrmPrincipale principale = new FrmPrincipale();
                principale.Show();

                FrmPianoContiFinanziario f = Apri<FrmPianoContiFinanziario>(principale, "Bilancio consuntivo",
                    r => Convert.ToInt32(r.Cells["Esercizio"].Value) == 2084 && r.Cells["Mastro"].Value.ToString().Trim() == "E" && Convert.ToInt32(r.Cells["Mese"].Value) == 3);
                ((Button)Controllo(f, "btnSituazione")).PerformClick();
                // The situation is reported as the latest message.
                Assert.Contains("Riscossioni: " + 700m.ToString("N2"), m.Ultimo);
                Assert.Contains("Pagamenti: " + 300m.ToString("N2"), m.Ultimo);
                Assert.Contains("Saldo di cassa a fine esercizio: " + 1400m.ToString("N2"), m.Ultimo);
                Assert.Contains("Residui attivi: " + 50m.ToString("N2"), m.Ultimo);
                f.Close();

                FrmBilancioPrevisione p = Apri<FrmBilancioPrevisione>(principale, "Bilancio di previsione",
                    r => Convert.ToInt32(r.Cells["Esercizio"].Value) == 2084 && r.Cells["Mastro"].Value.ToString().Trim() == "E");
                ((Button)Controllo(p, "btnSituazione")).PerformClick();
                // The estimated situation counts only title 1: receipts 200 and payments 100; that
                // chapter has 0 in MovimentiStanziatiDef, so residui attivi are 0.
                Assert.Contains("Riscossioni: " + 200m.ToString("N2"), m.Ultimo);
                Assert.Contains("Pagamenti: " + 100m.ToString("N2"), m.Ultimo);
                Assert.Contains("Residui attivi: " + 0m.ToString("N2"), m.Ultimo);
                principale.Dispose();
            }
        }

        [Fact]
        public void ContoEconomico_GruppiDeiDatiDiRiferimentoEContoSottoIlSuoGruppo()
        {
            // This test uses the reference data of the current year instead of a year of its own.
            FrmPrincipale principale = Sessione.Apri();
            // A U chapter with 1000; Contabilizza later carries that 1000 into the economic
            // account.
            int capitolo = MovimentiTests.CreaCapitolo("U", 1000);
            using (Messaggi m = new Messaggi())
            {
                FrmPianoContiEconomicoStatoPatrimoniale f = Apri<FrmPianoContiEconomicoStatoPatrimoniale>(principale, "Conto economico/stato patrimoniale",
                    r => r.Cells["Descrizione"].Value.ToString().Trim() == "COSTI DELLA PRODUZIONE");
                TreeView albero = (TreeView)Controllo(f, "treeViewPconti");
                // Node text is "code - description", with the parent codes before the code.
                TreeNode costi = albero.Nodes.Cast<TreeNode>().Single(n => n.Text == "C - COSTI");
                Assert.Contains(costi.Nodes.Cast<TreeNode>(), n => n.Text == "C B - COSTI DELLA PRODUZIONE");
                Assert.Contains(albero.Nodes.Cast<TreeNode>().Single(n => n.Text == "A - ATTIVITA'").Nodes.Cast<TreeNode>(), n => n.Text == "A C - ATTIVO CIRCOLANTE");

                // conto 7 sotto il gruppo selezionato
                albero.SelectedNode = costi.Nodes.Cast<TreeNode>().Single(n => n.Text == "C B - COSTI DELLA PRODUZIONE");
                ((Button)Controllo(f, "btnNuovo")).PerformClick();
                // Account 7 under group B of section C shows up as "C B7 - PER SERVIZI".
                Controllo(f, "conto").Text = "7";
                Controllo(f, "descrizione").Text = "PER SERVIZI";
                f.Salva();
                // After saving, the group node is looked up again from the root.
                TreeNode gruppo = ((TreeView)Controllo(f, "treeViewPconti")).Nodes.Cast<TreeNode>().Single(n => n.Text == "C - COSTI").Nodes.Cast<TreeNode>().Single(n => n.Text == "C B - COSTI DELLA PRODUZIONE");
                Assert.Contains(gruppo.Nodes.Cast<TreeNode>(), n => n.Text == "C B7 - PER SERVIZI");

                // formula sulle previsioni del capitolo, poi Contabilizza
                ((ComboBox)Controllo(f, "rifBilancio")).SelectedValue = capitolo.ToString();
                // The formula is tied to the chapter chosen in rifBilancio and saved before
                // Contabilizza runs.
                Controllo(f, "formula").Text = "+01";
                ((Button)Controllo(f, "btnSalvaFormula")).PerformClick();
                ((Button)Controllo(f, "btnContabilizza")).PerformClick();
                Assert.Equal("Contabilizzazione eseguita con successo", m.Ultimo);
                // The chapter's 1000 is expected on account B 7 of entity 1 in the current year.
                Assert.Equal(1000m, Importo("ImpoEsercizioAtt", "DatiContabiliPatrimEcon D inner join PianoContiPatrEcon P on P.IdPatrEcon = D.IdPatrEcon",
                    "P.Esercizio = @anno and P.IdEnte = 1 and P.Gruppo = 'B' and P.Conto = 7", "@anno", DateTime.Today.Year));
            }
            // The main window is closed after the Messaggi scope ends.
            principale.Close();
        }
    }
}
