using System;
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
    // Bilancio (issue 12 e 16): chiusura mensile del consuntivo, ricerca del capitolo, preventivo
    // del nuovo esercizio, varianti al bilancio, conto economico/stato patrimoniale. Ogni test
    // lavora su un esercizio tutto suo, con piano dei conti e importi scritti dal test.
    public class BilancioTests
    {
        [Fact]
        public void ChiusuraMensile_DalloAlberoRiportaIDatiNelMeseNuovoEAvanzaUltimoMeseChiuso()
        {
            string ente = Sessione(new DateTime(2091, 3, 10));
            Sql("Insert into EsercizioContabile (Esercizio, IdEnte, DataApertura, UltimoMeseChiuso) values (2091, " + ente + ", '2091-01-01', 1)");
            int cap = PianoConti(2091, ente, "E")[2];
            Sql("Insert into DatiContabiliFin (Esercizio, Mese, Mastro, IdPianoContiFin, PrevisioniIniziali, MovimentiStanziatiDef, Ordinativi, InizialeResidui) values (2091, 2, 'E', " + cap + ", 1000, 300, 200, 50)",
                "Insert into DatiRiepilogoFin (Esercizio, Mastro, Mese, IdEnte, PrevisioniIniziali, MovimentiStanziatiDef, Ordinativi, InizialeResidui) values (2091, 'E', 2, " + ente + ", 1000, 300, 200, 50)");

            FrmPrincipale principale = new FrmPrincipale();
            principale.Show();
            using (Messaggi m = new Messaggi())
            {
                principale.ApriNodo(Nodo(principale, "Chiusura mensile consuntivo"));
                Form f = principale.MdiChildren.Single(x => x.GetType().Name == "FrmChiusuraMensileConsuntivo");
                Button avvia = (Button)f.Controls.Find("btnElaborazione", true)[0];
                avvia.PerformClick();
                Assert.Equal("Chiusura eseguita con successo", m.Ultimo);

                DataTable mese3 = Leggi("PrevisioniIniziali, MovimentiStanziatiDef, Ordinativi, InizialeResidui", "DatiContabiliFin", "Esercizio = 2091 and Mese = 3 and IdPianoContiFin = " + cap);
                Assert.Single(mese3.Rows);
                Assert.Equal(new decimal[] { 1000, 300, 200, 50 }, mese3.Rows[0].ItemArray.Select(Convert.ToDecimal).ToArray());
                DataTable riepilogo = Leggi("PrevisioniIniziali, Ordinativi", "DatiRiepilogoFin", "Esercizio = 2091 and Mese = 3 and Mastro = 'E' and IdEnte = " + ente);
                Assert.Single(riepilogo.Rows);
                Assert.Equal(200m, Convert.ToDecimal(riepilogo.Rows[0]["Ordinativi"]));
                Assert.Equal(2, Convert.ToInt32(Leggi("UltimoMeseChiuso", "EsercizioContabile", "Esercizio = 2091 and IdEnte = " + ente).Rows[0][0]));

                // il mese in apertura ora esiste: una seconda chiusura e' rifiutata
                avvia.PerformClick();
                Assert.Contains("Mese in apertura già creato", m.Ultimo);
                Assert.Single(Leggi("IdDatiContabiliFin", "DatiContabiliFin", "Esercizio = 2091 and Mese = 3").Rows);
            }
            principale.Dispose();
        }

        [Fact]
        public void ChiusuraMensile_GennaioRifiutatoEDatiIntatti()
        {
            string ente = Sessione(new DateTime(2092, 1, 20));
            int cap = PianoConti(2092, ente, "E")[2];
            Sql("Insert into DatiContabiliFin (Esercizio, Mese, Mastro, IdPianoContiFin, PrevisioniIniziali) values (2092, 1, 'E', " + cap + ", 500)");

            FrmPrincipale principale = new FrmPrincipale();
            principale.Show();
            using (Messaggi m = new Messaggi())
            {
                principale.ApriNodo(Nodo(principale, "Chiusura mensile consuntivo"));
                Form f = principale.MdiChildren.Single(x => x.GetType().Name == "FrmChiusuraMensileConsuntivo");
                ((Button)f.Controls.Find("btnElaborazione", true)[0]).PerformClick();
                Assert.Contains("Impossibile aprire il mese contabile di Gennaio", m.Ultimo);
            }
            principale.Dispose();
            Assert.Single(Leggi("IdDatiContabiliFin", "DatiContabiliFin", "Esercizio = 2092").Rows);

            // la regola vale anche per l'entita', qualunque sia il chiamante
            BilancioConsuntivo bil = new BilancioConsuntivo { Esercizio = 2092, Mese = 1, IdEnte = ente, UserId = Program.idutente };
            Assert.Contains("Gennaio", Assert.Throws<Exception>(() => bil.ChiusuraeAperturaMensileConsuntivo()).Message);
        }

        [Fact]
        public void RicercaBilancio_TrovaIlCapitoloPerCodiceParzialeEDescrizioneNelSoloMastro()
        {
            string ente = Sessione(new DateTime(2093, 5, 2));
            PianoConti(2093, ente, "E");
            PianoConti(2093, ente, "U");

            using (Messaggi m = new Messaggi())
            using (FrmRicercaBilancio f = new FrmRicercaBilancio())
            {
                f.Mastro = "U";
                f.Show();
                f.Controls.Find("ricerca", true)[0].Text = "9100";
                ((Button)f.Controls.Find("btnCerca", true)[0]).PerformClick();
                ((Button)f.Controls.Find("btnSeleziona", true)[0]).PerformClick();
                Assert.Equal("U91001", f.Capitolo);
                Assert.Equal("PRIMO CAPITOLO U", f.DescrizioneBreve);
                Assert.Empty(m.Testi);
            }
            using (FrmRicercaBilancio f = new FrmRicercaBilancio())
            {
                f.Mastro = "E";
                f.Show();
                f.Controls.Find("ricerca", true)[0].Text = "secondo";
                ((Button)f.Controls.Find("btnCerca", true)[0]).PerformClick();
                ((Button)f.Controls.Find("btnSeleziona", true)[0]).PerformClick();
                Assert.Equal("E91002", f.Capitolo);
            }
        }

        #region supporto

        // Sessione come dopo FrmLogin.Accedi: amministratore, sede centrale, data di accesso
        internal static string Sessione(DateTime dataAccesso)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
            string ente = Leggi("Id", "DatiEnte", "SeSedeCentrale = 1").Rows[0]["Id"].ToString();
            Guid idUtente;
            string ruoli;
            Assert.True(new DataInterface().isValidAccess("admin", "garvizo", ente, out idUtente, out ruoli));
            Program.idutente = idUtente;
            Program.userRoles = ruoli;
            Program.idEnteAccessoLogIn = ente;
            Program.dataSistemaAccesso = dataAccesso;
            Program.annoAccesso = dataAccesso.Year;
            Program.meseAperto = dataAccesso.Month;
            Program.seAnnoSolaLettura = false;
            GlobalEnvironment.IdEnteSelezionato = ente;
            GlobalEnvironment.EsercizioSelezionato = dataAccesso.Year;
            GlobalEnvironment.SeAnnoSolaLettura = false;
            GlobalEnvironment.UserRole = ruoli;
            GlobalEnvironment.DataAccesso = dataAccesso;
            return ente;
        }

        // Piano dei conti di un mastro: titolo 9 (codice 9), categoria 1 (91), capitoli 1 e 2
        // (91001, 91002) e una partitaria del capitolo 1 (9100101); restituisce gli id in
        // quest'ordine
        internal static int[] PianoConti(int esercizio, string ente, string mastro)
        {
            string[,] conti =
            {
                { "9", "TITOLO 9 " + mastro, "9", "null", "null", "null" },
                { "91", "CATEGORIA 91 " + mastro, "9", "1", "null", "null" },
                { "91001", "PRIMO CAPITOLO " + mastro, "9", "1", "1", "null" },
                { "91002", "SECONDO CAPITOLO " + mastro, "9", "1", "2", "null" },
                { "9100101", "PARTITARIA " + mastro, "9", "1", "1", "1" }
            };
            int[] id = new int[conti.GetLength(0)];
            for (int i = 0; i < id.Length; i++)
            {
                Sql("Insert into PianoContiFin (Esercizio, Mastro, Codice, Descrizione, DescrizioneBreve, Titolo, Categoria, Capitolo, Partitaria, IdEnte) values (" +
                    esercizio + ", '" + mastro + "', '" + conti[i, 0] + "', '" + conti[i, 1] + "', '" + conti[i, 1] + "', " + conti[i, 2] + ", " + conti[i, 3] + ", " + conti[i, 4] + ", " + conti[i, 5] + ", " + ente + ")");
                id[i] = Convert.ToInt32(Leggi("IdPianoContiFin", "PianoContiFin", "Esercizio = " + esercizio + " and IdEnte = " + ente + " and Mastro = '" + mastro + "' and Codice = '" + conti[i, 0] + "'").Rows[0][0]);
            }
            return id;
        }

        internal static TreeNode Nodo(FrmPrincipale principale, string voce)
        {
            TreeView albero = (TreeView)principale.Controls.Find("treeFunzioni", true)[0];
            return albero.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text == voce);
        }

        internal static void Sql(params string[] comandi)
        {
            XElement row = new XElement("row");
            for (int i = 0; i < comandi.Length; i++)
                row.Add(new XElement("table" + (i + 1), new XAttribute("name", "Test"), new XAttribute("action", ""), new XAttribute("value", comandi[i])));
            Assert.True(new DataInterface().ModifyTable(new XDocument(row), Guid.Empty, "Test", false));
        }

        internal static DataTable Leggi(string colonne, string tabella, string where)
        {
            DataTable dt = new DataInterface().returnData(colonne, tabella, where, "");
            Assert.NotNull(dt);
            return dt;
        }

        #endregion
    }
}
