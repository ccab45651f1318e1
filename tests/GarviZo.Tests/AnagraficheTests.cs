/*
 * Tests the person registry, suppliers/correspondents, supplier roster and person search forms,
 * opened the way frmGrid opens them. Each form gets GridChoice and Modalita, is shown through
 * ShowNewForm and, for edits, receives Modifica with a one-row grid built by Riga. The constructor
 * sets Italian culture, logs the administrator into the head-office entity through FrmLogin, and
 * only then creates the main window that Dispose releases. Fields are filled by control name with
 * Scrivi and buttons pressed with Premi. A save counts as done when the form disposes itself, and
 * results are read back with returnData and the Parametri helper brought in by the static using.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using DataEntityThier;
using Xunit;
using static GarviZo.Tests.BilancioTests;

namespace GarviZo.Tests
{
    // Anagrafica persone, fornitori/corrispondenti, albo fornitori e ricerca persona,
    // aperti come li apre frmGrid (GridChoice, Modalita, ShowNewForm, Modifica della riga)
    public class AnagraficheTests : IDisposable
    {
        /// <summary>
        /// Used for every read-back check and for the category insert in InserisciCategoria.
        /// </summary>
        private readonly DataInterface _dati = new DataInterface();
        private readonly FrmPrincipale _principale;

        public AnagraficheTests()
        {
            // Italian culture on the test thread, so typed and compared dates such as "15/03/1980"
            // are read as day/month/year.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
            // accesso dell'amministratore alla sede centrale dalla finestra di login
            object idEnte = _dati.returnData("Id", "DatiEnte", "SeSedeCentrale = 1", "").Rows[0]["Id"];
            using (FrmLogin login = new FrmLogin())
            {
                login.Show();
                login.Controls.Find("utente", true)[0].Text = "admin";
                login.Controls.Find("password", true)[0].Text = "garvizo";
                ((ComboBox)login.Controls.Find("cboSedi", true)[0]).SelectedValue = idEnte;
                // Login must succeed before the main window below is created; the login form is
                // disposed when the using block ends.
                Assert.True(login.Accedi());
            }
            _principale = new FrmPrincipale();
            _principale.Show();
        }

        public void Dispose()
        {
            _principale.Dispose();
        }

        [Fact]
        public void Anagrafica_PersonaConCodiceFiscaleCalcolatoSalvataConIndirizzoENellaLista()
        {
            using (var m = new Messaggi())
            {
                FrmAnagraficaPersona f = ApriAnagrafica();
                Scrivi(f, "cognome", "ROSSI"); Scrivi(f, "nome", "MARIO"); Scrivi(f, "sesso", "M");
                Scrivi(f, "datanascita", "15/03/1980"); Scrivi(f, "comunenascita", "ROMA"); Scrivi(f, "provincianascita", "RM");
                Scrivi(f, "email", "mario.rossi@example.org");
                // The code is computed from surname, name, sex, birth date and birthplace already
                // entered; the Belfiore code is written only afterwards, with the address.
                Premi(f, "btnCalcolaCodiceFiscale");
                Scrivi(f, "denominazione", "VIA APPIA"); Scrivi(f, "numerocivico", "10"); Scrivi(f, "cap", "00100");
                Scrivi(f, "comune", "ROMA"); Scrivi(f, "provincia", "RM"); Scrivi(f, "codicebelfiore", "H501");
                Premi(f, "btnAggiungiIndirizzo");

                string cf = Controllo(f, "codicefiscale").Text;
                // Fiscal code rules give RSS from ROSSI, MRA from MARIO, 80 for the year, C for
                // March, 15 for a man's day and H501 for Rome; only the check character is left to
                // CheckCodiceFiscale.
                Assert.StartsWith("RSSMRA80C15H501", cf);
                Assert.True(new UtilitiesSupport().CheckCodiceFiscale(cf));
                f.Salva();

                Assert.True(f.IsDisposed, string.Join(" | ", m.Testi));
                // The list's own query is used so the check sees the row as the "gestione
                // anagrafica" list shows it; Single also fails on a duplicate.
                generaQuery gq = new AnagraficaPersona().generaQueryGrid("gestione anagrafica");
                DataRow riga = _dati.returnData(gq.itemName, gq.tableName, "CodiceFiscale = @CodiceFiscale", "", Parametri("@CodiceFiscale", cf)).Rows.Cast<DataRow>().Single();
                Assert.Equal("SI", riga["SePersonaFisica"].ToString());
                Assert.Equal(new DateTime(1980, 3, 15), Convert.ToDateTime(riga["DataNascita"]));
                Assert.Equal("H501", riga["BelfioreNascita"].ToString().Trim());
                object id = riga["IdAnagrafica"];
                Assert.Equal("VIA APPIA", _dati.returnData("Denominazione", "Indirizzi", "IdAnagrafica = @IdAnagrafica", "", Parametri("@IdAnagrafica", id)).Rows.Cast<DataRow>().Single()[0].ToString().Trim());
                // Contacts are linked through IdAnagraficaCnt, not IdAnagrafica.
                Assert.Equal("mario.rossi@example.org", _dati.returnData("email", "Contatti", "IdAnagraficaCnt = @IdAnagrafica", "", Parametri("@IdAnagrafica", id)).Rows[0][0].ToString().Trim());
            }
        }

        [Fact]
        public void Anagrafica_CodiceFiscaleErratoOCortoRifiutatoConIlMessaggioDellEntita()
        {
            using (var m = new Messaggi())
            {
                // carattere di controllo sbagliato: l'entita' avvisa, l'utente non conferma
                m.Risposta = DialogResult.No;
                FrmAnagraficaPersona f = ApriAnagrafica();
                // Only the final check character of this code is wrong, so the entity warns
                // instead of blocking.
                CompilaPersona(f, "VERDI", "LUCA", "VRDLCU75A01F205X");
                f.Salva();
                // StartsWith because the warning continues after this opening.
                Assert.Contains(m.Testi, t => t.StartsWith("Codice Fiscale non validato ma accettato"));
                Assert.False(f.IsDisposed);

                // meno di 16 caratteri: errore bloccante
                Scrivi(f, "codicefiscale", "VRDLCU75A01F205");
                f.Salva();
                Assert.Equal("Valorizzare il campo Codice Fiscale", m.Ultimo);
                Assert.False(f.IsDisposed);
                // Neither attempt may have written the person.
                Assert.Equal(0, _dati.returnData("IdAnagrafica", "AnagraficaPersona", "Cognome = 'VERDI' and Nome = 'LUCA'", "").Rows.Count);
                // Disposed by hand because a refused save leaves the form open.
                f.Dispose();
            }
        }

        [Fact]
        public void Anagrafica_DatiDiNascitaRicavatiDalCodiceFiscaleDiUnaDonna()
        {
            // Sesso = false marks a woman, so the day is written as 22 + 40 = 62 in the generated
            // code.
            var genera = new GeneraCodiceFiscale { Cognome = "BIANCHI", Nome = "LAURA", Sesso = false, Data_Nascita = new DateTime(1985, 7, 22), Belfiore = "F205" };
            using (new Messaggi())
            {
                FrmAnagraficaPersona f = ApriAnagrafica();
                Scrivi(f, "codicefiscale", genera.Codice_Fiscale);
                Premi(f, "btnDatiDaCodiceFiscale");

                Assert.Equal("F", Controllo(f, "sesso").Text);
                Assert.Equal("22/07/1985", Controllo(f, "datanascita").Text);
                // The form turns Belfiore F205 back into the town and province.
                Assert.Equal("MILANO", Controllo(f, "comunenascita").Text);
                Assert.Equal("MI", Controllo(f, "provincianascita").Text);
                Assert.Equal("F205", Controllo(f, "belfiorenascita").Text);

                // codice omocodico: la seconda cifra del giorno sostituita dalla lettera N
                string omocodico = genera.Codice_Fiscale.Substring(0, 10) + "N" + genera.Codice_Fiscale.Substring(11, 4);
                // The check character is not recomputed here: letters A to Z are tried until
                // CheckCodiceFiscale accepts one.
                Scrivi(f, "codicefiscale", omocodico + "ABCDEFGHIJKLMNOPQRSTUVWXYZ".First(c => new UtilitiesSupport().CheckCodiceFiscale(omocodico + c)));
                Premi(f, "btnDatiDaCodiceFiscale");
                // The N decodes back to 2, so the birth date is unchanged.
                Assert.Equal("22/07/1985", Controllo(f, "datanascita").Text);
                f.Dispose();
            }
        }

        [Fact]
        public void Fornitore_DaUnaPersonaDellAnagraficaConCategoriaEPoiModificato()
        {
            // Returned as a string so it can be compared with the combo's SelectedValue and with
            // ToString of the stored id.
            string idCategoria = InserisciCategoria("PROFESSIONISTI");
            using (var m = new Messaggi())
            {
                int idPersona = SalvaPersona("NERI", "GIULIA", "F", "05/11/1990");
                string cf = _dati.returnData("CodiceFiscale", "AnagraficaPersona", "IdAnagrafica = @IdAnagrafica", "", Parametri("@IdAnagrafica", idPersona)).Rows[0][0].ToString();

                // menu "Nuovo Fornitore/Corrispondente" della lista "gestione anagrafica"
                FrmFornitoriCorrispondenti f = ApriFornitore(new FrmFornitoriCorrispondenti(true, false, false), "gestione anagrafica", Riga("IdAnagrafica", idPersona));
                // The fiscal code is copied from the person just saved.
                Assert.Equal(cf, Controllo(f, "codicefiscale").Text);
                f.Salva();
                // The first save must stop on the missing category.
                Assert.Equal("Selezionare una categoria", m.Ultimo);
                ((ComboBox)Controllo(f, "cboCategorie")).SelectedValue = idCategoria;
                f.Salva();
                Assert.True(f.IsDisposed, string.Join(" | ", m.Testi));

                DataRow forn = _dati.returnData("IdFornCorrisp, Categoria, Denominazione, IdCategoriaFornCorrisp", "ViewFornitoriCorrisp",
                    "CodiceFiscale = @CodiceFiscale And Esercizio = @Esercizio", "", Parametri("@CodiceFiscale", cf, "@Esercizio", GlobalEnvironment.EsercizioSelezionato)).Rows.Cast<DataRow>().Single();
                Assert.Equal(idCategoria, forn["IdCategoriaFornCorrisp"].ToString());
                // The name is built as surname then first name, "NERI GIULIA".
                Assert.Equal("NERI GIULIA", forn["Denominazione"].ToString().Trim());
                generaQuery gq = new FornitoriCorrispondenti().generaQueryGrid("");
                // The list's own where and order are used, so the new supplier must appear with
                // its category description.
                Assert.Contains(_dati.returnData(gq.itemName, gq.tableName, gq.whereCond, gq.orderBy).Rows.Cast<DataRow>(),
                    r => r["CodiceFiscale"].ToString() == cf && r["Categoria"].ToString().Trim() == "PROFESSIONISTI");

                // la stessa persona una seconda volta: codice fiscale gia' presente, l'utente non conferma
                m.Risposta = DialogResult.No;
                FrmFornitoriCorrispondenti doppio = ApriFornitore(new FrmFornitoriCorrispondenti(true, false, false), "gestione anagrafica", Riga("IdAnagrafica", idPersona));
                ((ComboBox)Controllo(doppio, "cboCategorie")).SelectedValue = idCategoria;
                doppio.Salva();
                // First picks the duplicate warning among any other messages raised by the save.
                Assert.StartsWith("Codice fiscale fornitore già presente in archivio", m.Testi.First(t => t.StartsWith("Codice fiscale fornitore")));
                Assert.False(doppio.IsDisposed);
                doppio.Dispose();
                // Set back to Yes so later confirmations in this test are accepted.
                m.Risposta = DialogResult.Yes;

                // modifica dalla lista "gestione fornitori/corrispondenti"
                FrmFornitoriCorrispondenti modifica = ApriFornitore(new FrmFornitoriCorrispondenti(false, false, false), "gestione fornitori/corrispondenti", Riga("IdFornCorrisp", forn["IdFornCorrisp"]));
                // The stored category must be reloaded into the combo.
                Assert.Equal(idCategoria, ((ComboBox)Controllo(modifica, "cboCategorie")).SelectedValue);
                Scrivi(modifica, "partitaiva", "01234567890");
                ((CheckBox)Controllo(modifica, "SeSoggettoIVA")).Checked = true;
                modifica.Salva();
                Assert.True(modifica.IsDisposed, string.Join(" | ", m.Testi));
                DataRow dopo = _dati.returnData("PartitaIVA, SeSoggettoIVA", "FornitoriCorrispondenti", "IdFornCorrisp = @IdFornCorrisp", "", Parametri("@IdFornCorrisp", forn["IdFornCorrisp"])).Rows[0];
                Assert.Equal("01234567890", dopo["PartitaIVA"].ToString().Trim());
                // The flag is stored as a boolean column.
                Assert.True(Convert.ToBoolean(dopo["SeSoggettoIVA"]));
            }
        }

        // La lista degli iscritti al collegio c'e' solo col collegamento; il fornitore
        // fatto da un iscritto si apre poi dalla lista dei fornitori
        [Fact]
        public void FornitoreDaUnIscritto_SoloColCollegamento_ApertoDallaListaDeiFornitori()
        {
            const string voce = "Gestione anagrafica iscritti collegio";
            TreeView albero = (TreeView)Controllo(_principale, "treeFunzioni");
            // Only second-level tree nodes are searched; the constructor's window was built
            // without the link flag.
            Assert.DoesNotContain(albero.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()), n => n.Text == voce);
            string idCategoria = InserisciCategoria("ISCRITTI", "IS");
            int idPersona;
            using (new Messaggi())
                idPersona = SalvaPersona("BIANCHI", "MARCO", "M", "10/02/1980");

            // Both flags are set before a second main window is created, and reset in finally so
            // other tests keep the default.
            Program.collegamTiIscritti = GlobalEnvironment.CollegamTiIscritti = true;
            FrmPrincipale principale = new FrmPrincipale();
            principale.Show();
            try
            {
                using (var m = new Messaggi())
                {
                    principale.ApriNodo(Nodo(principale, voce));
                    DataGridView iscritti = (DataGridView)Controllo(principale.ActiveMdiChild, "dataGridView1");
                    // Single selects exactly the person saved above among the listed members.
                    iscritti.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToInt32(r.Cells["IdAnagrafica"].Value) == idPersona).Selected = true;
                    iscritti.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "Nuovo Fornitore/Corrispondente").PerformClick();
                    // The context menu item is expected to open one supplier form in this window.
                    FrmFornitoriCorrispondenti nuovo = principale.MdiChildren.OfType<FrmFornitoriCorrispondenti>().Single();
                    ((ComboBox)Controllo(nuovo, "cboCategorie")).SelectedValue = idCategoria;
                    nuovo.Salva();
                    Assert.True(nuovo.IsDisposed, string.Join(" | ", m.Testi));

                    principale.ApriNodo(Nodo(principale, "Gestione fornitori/corrispondenti"));
                    frmGrid fornitori = (frmGrid)principale.ActiveMdiChild;
                    // The row is told apart by surname and IscrittoCollegio = "SI".
                    DataGridViewRow riga = ((DataGridView)Controllo(fornitori, "dataGridView1")).Rows.Cast<DataGridViewRow>()
                        .Single(r => r.Cells["Cognome"].Value.ToString().Trim() == "BIANCHI" && r.Cells["IscrittoCollegio"].Value.ToString() == "SI");
                    riga.Selected = true;
                    fornitori.apriInModifica();
                    FrmFornitoriCorrispondenti aperto = principale.MdiChildren.OfType<FrmFornitoriCorrispondenti>().Single(f => !f.IsDisposed);
                    Assert.Equal(idCategoria, ((ComboBox)Controllo(aperto, "cboCategorie")).SelectedValue);
                    // Matching "rrore" catches both "Errore" and "errore".
                    Assert.Empty(m.Testi.Where(t => t.Contains("rrore")));
                }
            }
            finally
            {
                Program.collegamTiIscritti = GlobalEnvironment.CollegamTiIscritti = false;
                principale.Dispose();
            }
        }

        [Fact]
        public void Albo_RigaSalvataEPoiModificata()
        {
            using (var m = new Messaggi())
            {
                FrmAlboFornitori f = new FrmAlboFornitori();
                f.GridChoice = "gestione albo fornitori";
                f.Modalita = "nuovo";
                Assert.True(_principale.ShowNewForm(f));
                Scrivi(f, "ragionesociale", "EDILIZIA ALFA SRL");
                // A 4-character CAP on purpose: the first save stops on the missing categories
                // before the CAP is checked, the second on the CAP length.
                Scrivi(f, "cap", "0010");
                f.Salva();
                Assert.Equal("Classi merceologiche mancanti", m.Ultimo);
                Scrivi(f, "categoriemerceologiche", "LAVORI EDILI");
                f.Salva();
                Assert.Equal("Il CAP deve essere di 5 caratteri", m.Ultimo);
                Scrivi(f, "cap", "00100");
                Scrivi(f, "datanascitarapp", "01/02/1970");
                f.Salva();
                Assert.True(f.IsDisposed, string.Join(" | ", m.Testi));

                generaQuery gq = new AlboFornitori().generaQueryGrid("");
                DataRow riga = _dati.returnData(gq.itemName, gq.tableName, "RagioneSociale = 'EDILIZIA ALFA SRL'", "").Rows.Cast<DataRow>().Single();
                // The registration date is filled with today's date on save.
                Assert.Equal(DateTime.Today, Convert.ToDateTime(riga["DataIscrizione"]));

                FrmAlboFornitori modifica = new FrmAlboFornitori();
                modifica.GridChoice = "gestione albo fornitori";
                modifica.Modalita = "modifica";
                Assert.True(_principale.ShowNewForm(modifica));
                // Modifica loads the saved row by Id, and the representative's birth date must
                // come back unchanged.
                Assert.True(modifica.Modifica(Riga("Id", riga["Id"])));
                Assert.Equal("01/02/1970", Controllo(modifica, "datanascitarapp").Text);
                Scrivi(modifica, "pec", "alfa@pec.example.org");
                Scrivi(modifica, "datasospensione", "30/06/" + DateTime.Today.Year);
                modifica.Salva();
                Assert.True(modifica.IsDisposed, string.Join(" | ", m.Testi));
                DataRow dopo = _dati.returnData("PEC, DataSospensione, CategorieMerceologiche", "AlboFornitori", "Id = @Id", "", Parametri("@Id", riga["Id"])).Rows[0];
                Assert.Equal("alfa@pec.example.org", dopo["PEC"].ToString().Trim());
                Assert.Equal(new DateTime(DateTime.Today.Year, 6, 30), Convert.ToDateTime(dopo["DataSospensione"]));
                // Categories not touched in the edit must keep their value.
                Assert.Equal("LAVORI EDILI", dopo["CategorieMerceologiche"].ToString().Trim());
            }
        }

        [Fact]
        public void RicercaPersona_DalPulsanteDellaFinestraPrincipale()
        {
            using (var m = new Messaggi())
            {
                int idPersona = SalvaPersona("GIALLI", "PAOLO", "M", "20/12/1960");
                _principale.EseguiPulsante("ricercaPersonaToolStripButton");
                FrmRicercaPersona f = _principale.MdiChildren.OfType<FrmRicercaPersona>().Single();
                // A partial surname; Single expects this search to return only the person just
                // saved.
                Scrivi(f, "cognome", "GIAL");
                Premi(f, "btnRicerca");

                DataGridView griglia = (DataGridView)Controllo(f, "DgvPersone");
                DataGridViewRow trovata = griglia.Rows.Cast<DataGridViewRow>().Single();
                Assert.Equal("PAOLO", trovata.Cells["Nome"].Value.ToString().Trim());
                // The type column shows "F" for this person.
                Assert.Equal("F", trovata.Cells["TipoAnagrafica"].Value.ToString());
                f.Dispose();
            }
        }

        #region Aiuti

        private FrmAnagraficaPersona ApriAnagrafica()
        {
            // A new person form in "nuovo" mode, registered with the main window through
            // ShowNewForm.
            FrmAnagraficaPersona f = new FrmAnagraficaPersona(false);
            f.GridChoice = "gestione anagrafica";
            f.Modalita = "nuovo";
            Assert.True(_principale.ShowNewForm(f));
            return f;
        }

        /// <summary>
        /// Fills a man born in Milan in 1975 and writes the given fiscal code as is, without
        /// computing it.
        /// </summary>
        private void CompilaPersona(FrmAnagraficaPersona f, string cognome, string nome, string codiceFiscale)
        {
            Scrivi(f, "cognome", cognome); Scrivi(f, "nome", nome); Scrivi(f, "sesso", "M");
            Scrivi(f, "datanascita", "01/01/1975"); Scrivi(f, "comunenascita", "MILANO"); Scrivi(f, "provincianascita", "MI");
            Scrivi(f, "belfiorenascita", "F205"); Scrivi(f, "codicefiscale", codiceFiscale);
        }

        // Persona fisica nata a Roma salvata dal form, con il codice fiscale calcolato
        private int SalvaPersona(string cognome, string nome, string sesso, string dataNascita)
        {
            // No Belfiore code or address is entered; the saved id is looked up by the computed
            // fiscal code, and Rows[0] throws if the save failed.
            FrmAnagraficaPersona f = ApriAnagrafica();
            Scrivi(f, "cognome", cognome); Scrivi(f, "nome", nome); Scrivi(f, "sesso", sesso);
            Scrivi(f, "datanascita", dataNascita); Scrivi(f, "comunenascita", "ROMA"); Scrivi(f, "provincianascita", "RM");
            Premi(f, "btnCalcolaCodiceFiscale");
            string cf = Controllo(f, "codicefiscale").Text;
            f.Salva();
            return Convert.ToInt32(_dati.returnData("IdAnagrafica", "AnagraficaPersona", "CodiceFiscale = @CodiceFiscale", "", Parametri("@CodiceFiscale", cf)).Rows[0][0]);
        }

        /// <summary>
        /// Every edit uses "modifica" mode, then loads the row through Modifica as frmGrid does.
        /// </summary>
        private FrmFornitoriCorrispondenti ApriFornitore(FrmFornitoriCorrispondenti f, string lista, DataGridViewRow riga)
        {
            f.GridChoice = lista;
            f.Modalita = "modifica";
            Assert.True(_principale.ShowNewForm(f));
            Assert.True(f.Modifica(riga));
            return f;
        }

        private string InserisciCategoria(string descrizione, string categoria = "PR")
        {
            UtilitiesSupport util = new UtilitiesSupport();
            XDocument xml = new XDocument(new XElement("row", new XElement("table1",
                new XAttribute("name", "TabellaCategorieFornCorrisp"), new XAttribute("action", "insert"),
                new XAttribute("primarykeyname", "Id"), new XAttribute("primarykeytype", "int32"), new XAttribute("auto", "yes"),
                new XAttribute("values", "([Categoria],[Esercizio],[Descrizione],[IdEnte])"),
                util.Colonna("Categoria", categoria), util.Colonna("Esercizio", GlobalEnvironment.EsercizioSelezionato),
                util.Colonna("Descrizione", descrizione), util.Colonna("IdEnte", int.Parse(GlobalEnvironment.IdEnteSelezionato)))));
            Assert.True(_dati.ModifyTable(xml, Guid.Empty, "TabellaCategorieFornCorrisp"));
            // DictInt keyed by "table1" holds the key generated for that element.
            return _dati.DictInt["table1"].ToString();
        }

        // La riga della lista che frmGrid passa a Modifica
        private static DataGridViewRow Riga(string colonna, object valore)
        {
            // A standalone grid with one column and one row stands for the list row that Modifica
            // reads by column name.
            DataGridView griglia = new DataGridView();
            griglia.Columns.Add(colonna, colonna);
            griglia.Rows.Add(valore);
            return griglia.Rows[0];
        }

        /// <summary>
        /// Searches nested containers and returns the first match; an unknown name throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static Control Controllo(Form f, string nome)
        {
            return f.Controls.Find(nome, true)[0];
        }

        private static void Scrivi(Form f, string nome, string testo)
        {
            Controllo(f, nome).Text = testo;
        }

        private static void Premi(Form f, string nome)
        {
            ((Button)Controllo(f, nome)).PerformClick();
        }

        #endregion
    }
}
