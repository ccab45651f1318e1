/*
 * Drives the application's forms end to end against its database: Sessione.Login checks the login
 * form, and Sessione.Apri gives the main window, whose tree nodes open lists (frmGrid) and detail
 * forms (childForm) that the tests then work through the toolbar buttons, fired by name with
 * EseguiPulsante. Small helpers find controls by name and fill them from "name=value" strings, and
 * fixture rows are written through DataInterface.ModifyTable, with each insert queuing the delete
 * of the row it wrote. Dispose runs those deletes after every test, newest first. Messaggi scopes
 * collect the texts the program shows, and the asserts read them through Ultimo and Testi.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using DataEntityThier;
using Xunit;

namespace GarviZo.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test and calls Dispose after it, so the cancellazioni
    /// list only ever holds the rows of one test.
    /// </summary>
    public class AvvioTests : IDisposable
    {
        [Fact]
        public void Login_AmministratoreImpostaLaSessione()
        {
            // The asserts expect ente "1", the same number passed as the last argument of Login.
            using (var messaggi = new Messaggi())
            using (FrmLogin login = Sessione.Login("admin", "garvizo", 1))
            {
                // Accedi returns true on success and fills the static Program and
                // GlobalEnvironment fields checked below; the expected year and month are today's
                // because the login date field is left untouched.
                Assert.True(login.Accedi());
                Assert.Equal("administrator", Program.userRoles);
                Assert.Equal("1", Program.idEnteAccessoLogIn);
                Assert.Equal(DateTime.Today.Year, Program.annoAccesso);
                Assert.Equal(DateTime.Today.Month, Program.meseAperto);
                Assert.False(Program.seAnnoSolaLettura);
                Assert.False(GlobalEnvironment.SeAnnoSolaLettura);
                Assert.Equal("1", GlobalEnvironment.IdEnteSelezionato);
                // A non-empty user Guid shows that the login resolved an actual user.
                Assert.NotEqual(Guid.Empty, Program.idutente);
            }
        }

        [Fact]
        public void Login_RifiutaPasswordErrataEDataChiusa()
        {
            using (var messaggi = new Messaggi())
            using (FrmLogin login = Sessione.Login("admin", "sbagliata", 1))
            {
                // A wrong password makes Accedi return false, and the message shown is the one
                // read through Ultimo.
                Assert.False(login.Accedi());
                Assert.Contains("password errati", messaggi.Ultimo);

                // un anno senza esercizio contabile non si apre
                ((TextBox)login.Controls["password"]).Text = "garvizo";
                ((MaskedTextBox)login.Controls["dataAccesso"]).Text = "01/01/1990";
                // Only the date is still wrong after the password is corrected, so this second
                // refusal has to come from the year check.
                Assert.False(login.Accedi());
                Assert.Contains("1990 non disponibile", messaggi.Ultimo);
            }
        }
    
        // ---- La finestra principale: albero, liste di frmGrid e funzioni ----

        private readonly DataInterface dati = new DataInterface();
        /// <summary>
        /// Current year, used as the exercise of every fixture row; the previous-year data is
        /// written with anno - 1.
        /// </summary>
        private readonly int anno = DateTime.Today.Year;

        /// <summary>
        /// Searches only the second level of the tree (children of the root nodes) for an exact
        /// text match; First throws if no node matches, which fails the test.
        /// </summary>
        private static TreeNode Nodo(FrmPrincipale principale, string voce)
        {
            // Find with searchAllChildren true looks through nested containers, and [0] throws
            // when no control has that name.
            TreeView albero = (TreeView)principale.Controls.Find("treeFunzioni", true)[0];
            return albero.Nodes.Cast<TreeNode>().SelectMany(g => g.Nodes.Cast<TreeNode>()).First(n => n.Text == voce);
        }

        private static DataGridView Griglia(Form f, string nome = "dataGridView1")
        {
            // The default name targets the grid of the frmGrid lists; detail forms pass their own
            // grid name, such as "DgvDett".
            return (DataGridView)f.Controls.Find(nome, true)[0];
        }

        private static DataTable Righe(Form f)
        {
            // Assumes the grid is bound straight to a DataTable; any other DataSource makes the
            // cast throw.
            return (DataTable)Griglia(f).DataSource;
        }

        // "nome=valore|nome=valore": caselle di testo, check ("1"/"0") e combo (valore della voce)
        private static void Compila(Form f, string campi)
        {
            // Pairs are applied left to right, so a later pair for the same field overrides an
            // earlier one; the Tabelle theory relies on this to spoil one field.
            foreach (string campo in campi.Split('|'))
            {
                // The split is limited to two parts, so a value may itself contain '=';
                // "descrizione=" yields an empty value that clears the field, and a pair without
                // '=' throws on p[1].
                string[] p = campo.Split(new[] { '=' }, 2);
                Control c = f.Controls.Find(p[0], true)[0];
                // Check boxes take "1" as checked and anything else as unchecked; combo boxes get
                // SelectedValue, so the value must be the bound key, not the shown text.
                if (c is CheckBox)
                    ((CheckBox)c).Checked = p[1] == "1";
                else if (c is ComboBox)
                    ((ComboBox)c).SelectedValue = p[1];
                else
                    c.Text = p[1];
            }
        }

        // righe scritte dal test, cancellate alla fine
        private readonly List<Action> cancellazioni = new List<Action>();
        /// <summary>
        /// Key column of each table that Inserisci writes, used by its queued delete; the lookup
        /// runs only when the delete runs, so a table missing here fails at Dispose, not at insert.
        /// </summary>
        private static readonly Dictionary<string, string> chiavi = new Dictionary<string, string>
        {
            { "AccertamentiImpegni", "IdAccImp" }, { "DettaglioAccertamentiImpegni", "IdDettAccImp" }, { "PianoContiEsercizioAccImp", "Id" },
            { "PianoContiFin", "IdPianoContiFin" }, { "DatiContabiliFin", "IdDatiContabiliFin" }, { "TabellaCategorieFornCorrisp", "Id" },
            { "FornitoriCorrispondenti", "IdFornCorrisp" }, { "AnagraficaPersona", "IdAnagrafica" }
        };

        /// <summary>
        /// Reverse order deletes dependent rows before the rows they reference: AccImp inserts
        /// header, detail, piano conti, and they are removed as piano conti, detail, header.
        /// </summary>
        public void Dispose()
        {
            foreach (Action cancella in Enumerable.Reverse(cancellazioni))
                cancella();
        }

        private readonly UtilitiesSupport util = new UtilitiesSupport();

        // comando con i suoi parametri (util.Parametro)
        private int Esegui(string sql, bool identity, params XElement[] parametri)
        {
            // One table1 element carries the SQL in "value", with action insertSQL and auto "yes"
            // when an identity is wanted; the parameters are its child elements.
            XElement t = new XElement("table1", new XAttribute("name", "Test"), new XAttribute("action", identity ? "insertSQL" : ""),
                new XAttribute("value", sql), new XAttribute("auto", identity ? "yes" : "no"), new XAttribute("primarykeytype", "int32"), parametri);
            using (var m = new Messaggi())
                Assert.True(dati.ModifyTable(new XDocument(new XElement("row", t)), Program.idutente, "Movimenti"), string.Join(" | ", m.Testi));
            // The new identity is read from DictInt under the element name "table1"; plain
            // commands return 0.
            return identity ? dati.DictInt["table1"] : 0;
        }

        // riga scritta come la scrive ModifyTable (insertSQL), i valori nell'ordine delle colonne nei
        // parametri @colonna; restituisce l'identity
        private int Inserisci(string tabella, string colonne, params object[] valori)
        {
            // Example: "Esercizio, Mastro" gives the parameters "@Esercizio" and "@Mastro", while
            // the SQL keeps the column list as written; values pair with columns by position, and
            // too few values throw.
            string[] nomi = colonne.Split(',').Select(c => "@" + c.Trim()).ToArray();
            int id = Esegui("Insert into " + tabella + " (" + colonne + ") values (" + string.Join(", ", nomi) + ")", true, nomi.Select((n, i) => util.Parametro(n, valori[i])).ToArray());
            // The lambda captures this row's identity, so the delete removes exactly the row just
            // written.
            cancellazioni.Add(() => Esegui("Delete from " + tabella + " where " + chiavi[tabella] + " = @Id", false, util.Parametro("@Id", id)));
            return id;
        }

        // accertamento/impegno dell'esercizio dato con un dettaglio sul capitolo e sul piano conti degli anni dati
        private int AccImp(string tipo, int numero, int esercizio, decimal competenza, decimal rimanenza, int idCapitolo, int? idFornitore, params int[] anniPiano)
        {
            // Example: AccImp("I", 9804, anno - 1, 100m, 80m, capitolo, null, anno - 1, anno)
            // writes one impegno of the previous exercise, dated the 15th of its first month, and
            // one detail with Competenza and Totale 100 and RimanenzaCompetenza 80.
            int id = Inserisci("AccertamentiImpegni", "Esercizio, TipoMovimento, Numero, IdEnte, DataEmissione, SeChiuso, SeAttivoContabIscritti, IdFornCorrisp",
                esercizio, tipo, numero, 1, new DateTime(esercizio, 1, 15), false, false, idFornitore);
            int idDett = Inserisci("DettaglioAccertamentiImpegni", "IdAccImp, Causale, Competenza, Totale, RimanenzaCompetenza, PercentualeCassa, Iva, Spese, RimanenzaPercentuale, RimanenzaIva, RimanenzaSpese",
                id, "CAUSALE " + tipo + numero, competenza, competenza, rimanenza, 0m, 0m, 0m, 0m, 0m, 0m);
            // One piano conti row per year given, all on the same capitolo; with no years, none is
            // written.
            foreach (int a in anniPiano)
                Inserisci("PianoContiEsercizioAccImp", "IdDettAccImp, Esercizio, IdPianoContiFinCompetenzaMov, IdEnte", idDett, a, idCapitolo, 1);
            return id;
        }

        private int Capitolo(int esercizio, string mastro, string codice)
        {
            // The Capitolo column is int.Parse of the code, so codes must be digits; IdEnte comes
            // from the logged-in ente, while the rows written by AccImp always use ente 1.
            return Inserisci("PianoContiFin", "Esercizio, Mastro, Codice, Descrizione, DescrizioneBreve, Titolo, Categoria, Capitolo, IdEnte",
                esercizio, mastro, codice, "CAPITOLO " + codice, codice, 9, 9, int.Parse(codice), int.Parse(Program.idEnteAccessoLogIn));
        }

        [Fact]
        public void Albero_LaListaSiApreConLeRigheDelDatabase_ERicercaLeRestringe()
        {
            // Opens a logged-in main window whose MDI children the test inspects.
            FrmPrincipale principale = Sessione.Apri();
            using (new Messaggi())
            {
                principale.ApriNodo(Nodo(principale, "Codici disponibilità liquide"));
                frmGrid griglia = Assert.IsType<frmGrid>(principale.ActiveMdiChild);
                // The expected count is read straight from the table for the current year and ente
                // 1, so the list must show every such row.
                DataTable forme = dati.returnData("IdFormePagamento", "TabellaFormePagamento", "Esercizio = @Esercizio And IdEnte = 1", "", BilancioTests.Parametri("@Esercizio", anno));
                Assert.Equal(forme.Rows.Count, Righe(griglia).Rows.Count);
                Assert.Contains(Righe(griglia).Rows.Cast<DataRow>(), r => r["Descrizione"].ToString() == "BANCA - CONTO DI TESORERIA");

                // Cerca: la finestra di ricerca e' modale; vi si scrive come farebbe l'utente
                var timer = new Timer { Interval = 50 };
                // The search window is modal, so EseguiPulsante blocks until it closes; this
                // WinForms timer keeps ticking inside the modal loop every 50 ms until the window
                // is visible.
                timer.Tick += (s, e) =>
                {
                    frmSearch ricerca = Application.OpenForms.OfType<frmSearch>().FirstOrDefault();
                    if (ricerca == null || !ricerca.Visible)
                        return;
                    // Stopped first, so the window is filled and closed only once.
                    timer.Stop();
                    ricerca.Controls.Find("Descrizione", true)[0].Text = "banca";
                    ((Button)ricerca.Controls.Find("btnChiudi", true)[0]).PerformClick();
                };
                timer.Start();
                // Returns only after the tick has closed the search window.
                principale.EseguiPulsante("searchToolStripButton");
                timer.Dispose();
                // The placeholder new row is skipped; the expected three rows starting with
                // "BANCA" depend on the data already in the database.
                List<string> visibili = Griglia(griglia).Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells["Descrizione"].Value.ToString()).ToList();
                Assert.Equal(3, visibili.Count);
                Assert.All(visibili, d => Assert.StartsWith("BANCA", d));
            }
            principale.Dispose();
        }

        // Le tabelle (tranne la voce degli iscritti, sotto): dalla lista, Nuovo, i campi, Salva: la riga e' nella
        // lista e la barra torna quella della lista; prima un dato rifiutato dall'entita'
        // (messaggio, nessuna scrittura)
        [Theory]
        [InlineData("Categorie fornitori/corrispondenti", "categoria=TZ|descrizione=CATEGORIA TAB01", "CATEGORIA TAB01", "descrizione=", "Valorizzare la descrizione")]
        [InlineData("Modalità pagamento/riscossione", "codice=ZZ|descrizione=MODALITA TAB02|sepagamenti=1", "MODALITA TAB02", "sepagamenti=0", "Valorizzare la check Pagamenti e/o Riscossioni")]
        [InlineData("Codici ritenute fiscali", "codiceritenuta=Z99|descrizione=RITENUTA TAB03", "RITENUTA TAB03", "codiceritenuta=", "Valorizzare il codice ritenuta")]
        [InlineData("Causali 770/CU", "codicecausale=ZZ|causalemodello=Z|descrizione=CAUSALE TAB04", "CAUSALE TAB04", "causalemodello=", "Valorizzare il campo")]
        [InlineData("Codifica delibere", "codicedelibera=Z9|descrizione=DELIBERA TAB05", "DELIBERA TAB05", "codicedelibera=", "Valorizzare il codice delibera")]
        [InlineData("Banche", "codiceabi=99999|codicecab=88888|descrizione=BANCA TAB06", "BANCA TAB06", "codiceabi=9A999", "Campo non numerico")]
        [InlineData("Codici disponibilità liquide", "codice=Z|descrizione=DISPONIBILITA TAB07|seattiva=1", "DISPONIBILITA TAB07", "sepredefinita=1", "Attenzione! In archivio esiste già un codice predefinito")]
        [InlineData("Firme movimenti", "cboTipoMovimento=M|datadecorrenza=01/01/2090|datatermine=31/12/2090|intestazione1=IL TESORIERE|firma1=FIRMA TAB08|intestazione2=IL PRESIDENTE|firma2=ROSSI", "FIRMA TAB08", "datatermine=31/12/2089", "La data termine non può essere antecedente alla data decorrenza")]
        [InlineData("Aliquote IVA", "datadecorrenza=01/01/2100|datatermine=31/12/2100|aliquota=21,50", "21,50", "aliquota=", "Valorizzare il campo")]
        [InlineData("Aliquote percentuale", "datadecorrenza=01/01/2100|datatermine=31/12/2100|aliquota=03,50", "3,50", "aliquota=", "Valorizzare il campo")]
        [InlineData("Aliquote ritenuta fiscale", "datadecorrenza=01/01/2100|datatermine=31/12/2100|aliquota=19,50", "19,50", "aliquota=", "Valorizzare il campo")]
        [InlineData("Modelli Word", "codicemodello=ZTAB13|pathnamemodello=Modelli/tab13.docx", "ZTAB13", "pathnamemodello=", "Valorizzare il campo")]
        [InlineData("Codici catastali", "catastale=Y998|comune=COMUNE TAB14|provincia=ZZ", "COMUNE TAB14", "catastale=9999", "Codice Catastale mancante o errato")]
        public void Tabelle_NuovaRigaNellaLista_DatoErratoRifiutato(string voce, string campi, string cercato, string errato, string messaggio)
        {
            // Every row of the theory runs in its own session and its own Messaggi scope.
            FrmPrincipale principale = Sessione.Apri();
            using (var m = new Messaggi())
            {
                principale.ApriNodo(Nodo(principale, voce));
                frmGrid griglia = Assert.IsType<frmGrid>(principale.ActiveMdiChild);
                int prima = Righe(griglia).Rows.Count;

                principale.EseguiPulsante("newToolStripButton");
                // The new detail becomes the active MDI child.
                childForm rifiutata = (childForm)principale.ActiveMdiChild;
                // Example: "...|descrizione=CATEGORIA TAB01|descrizione=" ends with the
                // description empty, since the last pair wins.
                Compila(rifiutata, campi + "|" + errato);
                principale.EseguiPulsante("saveToolStripButton");
                Assert.Equal(messaggio, m.Ultimo);
                // The entity's check runs before the confirmation prompt, so no prompt means
                // nothing was written.
                Assert.DoesNotContain("Conferma salvataggio?", m.Testi);
                // A rejected detail stays open, so it is disposed here before the second attempt.
                rifiutata.Dispose();

                principale.EseguiPulsante("newToolStripButton");
                childForm nuova = (childForm)principale.ActiveMdiChild;
                // Shows that New opened a detail rather than leaving the list active.
                Assert.NotSame(griglia, nuova);
                Compila(nuova, campi);
                principale.EseguiPulsante("saveToolStripButton");
                Assert.Equal("Conferma salvataggio?", m.Ultimo);
                // A successful save closes the detail, and the list grows by one row without being
                // reopened.
                Assert.True(nuova.IsDisposed);
                Assert.Equal(prima + 1, Righe(griglia).Rows.Count);
                // chiuso il dettaglio, la barra e' di nuovo quella della lista
                Application.DoEvents();
                // Pending events are processed first, so the toolbar state read here is the one
                // set for the list again.
                Assert.True(principale.ToolStripPrincipale.Items["newToolStripButton"].Enabled);
                Assert.False(principale.ToolStripPrincipale.Items["saveToolStripButton"].Enabled);
                // The value is looked for in any column, trimmed; for "Aliquote percentuale" the
                // field is filled with "03,50" but the list is expected to show "3,50".
                Assert.Contains(Righe(griglia).Rows.Cast<DataRow>(), r => r.ItemArray.Any(v => Convert.ToString(v).Trim() == cercato));
            }
            principale.Dispose();
        }

        // Con il collegamento agli iscritti (CollegamTiIscritti = "1") c'e' la voce; il
        // periodo si lega a un accertamento con rimanenza scelto dalla ricerca
        [Fact]
        public void AccertamentiPerContabRicevute_PeriodoLegatoAllAccertamentoScelto()
        {
            // The flag is true only while Apri runs, which the comment above ties to the presence
            // of the node.
            Program.collegamTiIscritti = true;
            FrmPrincipale principale = Sessione.Apri();
            Program.collegamTiIscritti = false;
            int capitolo = Capitolo(anno, "E", "9812");
            // An accertamento of the current year with its whole competence of 300 still as
            // rimanenza, on a new capitolo.
            int idAcc = AccImp("A", 9812, anno, 300m, 300m, capitolo, null, anno);
            using (var m = new Messaggi())
            {
                principale.ApriNodo(Nodo(principale, "Accertamenti per contab. ricevute"));
                frmGrid griglia = Assert.IsType<frmGrid>(principale.ActiveMdiChild);
                principale.EseguiPulsante("newToolStripButton");
                childForm f = (childForm)principale.ActiveMdiChild;
                // Searches from two years back to the year after the current one.
                Compila(f, "AnnoRifDal=" + (anno - 2) + "|AnnoRifAl=" + (anno + 1));
                ((Button)f.Controls.Find("btnRicerca", true)[0]).PerformClick();
                // senza un accertamento scelto (nessuno dall'anno dopo) il periodo e' rifiutato
                principale.EseguiPulsante("saveToolStripButton");
                Assert.Equal("Anno esercizio accertamento mancante", m.Ultimo);

                // Ending the range at the current year gives the search an exercise to match, so
                // the new accertamento is listed in DgvDett.
                Compila(f, "AnnoRifAl=" + anno);
                ((Button)f.Controls.Find("btnRicerca", true)[0]).PerformClick();
                DataGridView accertamenti = Griglia(f, "DgvDett");
                accertamenti.CurrentCell = accertamenti.Rows.Cast<DataGridViewRow>().Single(r => Convert.ToInt32(r.Cells["IdAccImp"].Value) == idAcc).Cells["Numero"];
                // OnDoubleClick is protected, so it is invoked through reflection to raise
                // DoubleClick on the current cell as a user's double click would; the form then
                // copies the number into NumeroAcc.
                typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(accertamenti, new object[] { EventArgs.Empty });
                Assert.Equal("9812", f.Controls.Find("NumeroAcc", true)[0].Text.Trim());
                principale.EseguiPulsante("saveToolStripButton");
                Assert.Equal("Conferma salvataggio?", m.Ultimo);
                DataRow riga = Assert.Single(Righe(griglia).Rows.Cast<DataRow>(), r => Convert.ToInt32(r["IdAccImp"]) == idAcc);
                // AnnoDa keeps the start of the search range, two years back.
                Assert.Equal(anno - 2, Convert.ToInt32(riga["AnnoDa"]));
                // The save also sets SeAttivoContabIscritti on the accertamento, which AccImp
                // wrote as false.
                Assert.True(Convert.ToBoolean(dati.returnData("SeAttivoContabIscritti", "AccertamentiImpegni", "IdAccImp = @IdAccImp", "", BilancioTests.Parametri("@IdAccImp", idAcc)).Rows[0][0]));
            }
            principale.Dispose();
        }

        // Dalla lista "Dati ente" si apre l'ente e se ne salvano i dati; un CAP corto e' rifiutato
        [Fact]
        public void DatiEnte_DallaListaModificatoESalvato_CapCortoRifiutato()
        {
            FrmPrincipale principale = Sessione.Apri();
            using (var m = new Messaggi())
            {
                principale.ApriNodo(Nodo(principale, "Dati ente"));
                frmGrid griglia = Assert.IsType<frmGrid>(principale.ActiveMdiChild);
                DataGridView dgv = Griglia(griglia);
                // Picks the row whose first cell is "1" and its first visible cell, because a
                // hidden cell cannot become the current cell.
                dgv.CurrentCell = dgv.Rows.Cast<DataGridViewRow>().First(r => r.Cells[0].Value.ToString() == "1").Cells.Cast<DataGridViewCell>().First(c => c.Visible);
                principale.EseguiPulsante("openToolStripButton");
                FrmDatiEnte ente = Assert.IsType<FrmDatiEnte>(principale.ActiveMdiChild);

                // The CAP is kept so it can be written back in the valid save below.
                string cap = ente.Controls.Find("cap", true)[0].Text;
                Compila(ente, "cap=123");
                principale.EseguiPulsante("saveToolStripButton");
                // Three characters are rejected before any confirmation is asked.
                Assert.Equal("Il CAP deve essere di 5 caratteri", m.Ultimo);
                Assert.DoesNotContain("Conferma salvataggio?", m.Testi);

                // The original CAP plus a new email; the email is then read back from the DatiEnte
                // table, outside the Messaggi scope.
                Compila(ente, "cap=" + cap + "|email=segreteria@ente-prova.it");
                principale.EseguiPulsante("saveToolStripButton");
                Assert.Contains("Conferma salvataggio?", m.Testi);
            }
            Assert.Equal("segreteria@ente-prova.it", dati.returnData("email", "DatiEnte", "Id = 1", "").Rows[0][0].ToString().Trim());
            principale.Dispose();
        }

        // La funzione elenca solo i fornitori senza movimenti nell'anno ed elimina quelli scelti
        [Fact]
        public void CancellazioneFornitoriNonMovimentati_EliminaSoloIlFornitoreScelto()
        {
            FrmPrincipale principale = Sessione.Apri();
            // The category that both fornitori below belong to.
            int categoria = Inserisci("TabellaCategorieFornCorrisp", "Categoria, Esercizio, Descrizione, IdEnte, SeAssociatoIscritti", "T5", anno, "CATEGORIA ANA05", 1, false);
            // la funzione elimina il fornitore insieme alla sua persona dell'anagrafica
            Func<string, int> fornitore = codice => Inserisci("FornitoriCorrispondenti", "Esercizio, IdCategoriaFornCorrisp, IdEnte, CodiceRicerca, IdAnagraficaPersona", anno, categoria, 1, codice,
                Inserisci("AnagraficaPersona", "SePersonaFisica, Cognome, Nome", true, codice, "PROVA"));
            // This fornitore gets no movement, so the function must list it.
            int fermo = fornitore("ANA05FERMO");
            int movimentato = fornitore("ANA05MOVIM");
            // An impegno that references this fornitore through IdFornCorrisp makes it a moved
            // one, so it must not appear in the list.
            AccImp("I", 9805, anno, 10m, 10m, Capitolo(anno, "U", "9805"), movimentato, anno);
            using (var m = new Messaggi())
            {
                principale.ApriNodo(Nodo(principale, "Cancellazione fornitori/corrispondenti non movimentati"));
                Form f = principale.ActiveMdiChild;
                DataGridView elenco = Griglia(f, "DgvDett");
                List<string> codici = elenco.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["CodiceRicerca"].Value.ToString().Trim()).ToList();
                Assert.Contains("ANA05FERMO", codici);
                Assert.DoesNotContain("ANA05MOVIM", codici);
                // Only the unmoved fornitore's row is ticked for deletion.
                elenco.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["CodiceRicerca"].Value.ToString().Trim() == "ANA05FERMO").Cells["Elimina"].Value = true;
                principale.EseguiPulsante("deletetoolstripbutton");
                Assert.Equal("Conferma eliminazione dei fornitori/corrispondenti selezionati?", m.Ultimo);
            }
            // Afterwards the ticked fornitore is gone from the table while the moved one is still
            // there; its queued delete then simply finds no row.
            Assert.Equal(0, dati.returnData("IdFornCorrisp", "FornitoriCorrispondenti", "IdFornCorrisp = @IdFornCorrisp", "", BilancioTests.Parametri("@IdFornCorrisp", fermo)).Rows.Count);
            Assert.Equal(1, dati.returnData("IdFornCorrisp", "FornitoriCorrispondenti", "IdFornCorrisp = @IdFornCorrisp", "", BilancioTests.Parametri("@IdFornCorrisp", movimentato)).Rows.Count);
            principale.Dispose();
        }
    
        // La lista di controllo mostra i residui il cui importo non torna con la rimanenza
        // dello stesso movimento nel piano dei conti dell'anno prima
        [Fact]
        public void ControlloAllineamentoMovimentiResidui_ElencaSoloIlResiduoNonAllineato()
        {
            FrmPrincipale principale = Sessione.Apri();
            int capitolo = Capitolo(anno, "U", "9804");
            // Impegno 9803 has competence 50 and rimanenza 50, so it is aligned; 9804 has 100
            // against 80, and the expected Totale of 20 is 100 minus 80.
            AccImp("I", 9803, anno - 1, 50m, 50m, capitolo, null, anno - 1, anno);
            AccImp("I", 9804, anno - 1, 100m, 80m, capitolo, null, anno - 1, anno);
            using (var m = new Messaggi())
            {
                principale.ApriNodo(Nodo(principale, "Controllo allineamento movimenti residui"));
                // Opening the check must show no message at all.
                Assert.Empty(m.Testi);
                DataRow riga = Assert.Single(Righe(principale.ActiveMdiChild).Rows.Cast<DataRow>());
                Assert.Equal(9804, Convert.ToInt32(riga["Numero"]));
                Assert.Equal(20m, Convert.ToDecimal(riga["Totale"]));
            }
            principale.Dispose();
        }

        // I residui iniziali del mese aperto confrontati con gli stanziamenti di dicembre
        // dell'anno prima, capitolo per capitolo
        [Fact]
        public void ControlloAllineamentoResiduiVociBilancio_ElencaIlCapitoloConLaDifferenza()
        {
            // la seconda sede: il controllo vuole ogni capitolo del mese anche a dicembre dell'anno
            // prima, e i capitoli che gli altri test aggiungono alla sede centrale non ci sono
            FrmPrincipale principale = Sessione.Apri(2);
            // Capitolo reads the ente from Program.idEnteAccessoLogIn, so these capitoli belong to
            // the sede this session logged into.
            foreach (var c in new[] { new { Codice = "9806", Residui = 1000m }, new { Codice = "9807", Residui = 500m } })
            {
                // December of the previous year gets 400 and 100 for each capitolo, 500 together:
                // 9807's residui of 500 match that sum, while 9806's 1000 exceed it by 500.
                Inserisci("DatiContabiliFin", "Esercizio, Mese, Mastro, IdPianoContiFin, InizialeResidui", anno, Program.meseAperto, "U", Capitolo(anno, "U", c.Codice), c.Residui);
                Inserisci("DatiContabiliFin", "Esercizio, Mese, Mastro, IdPianoContiFin, MovimentiStanziatiDef, StanziatoResiduiDef", anno - 1, 12, "U", Capitolo(anno - 1, "U", c.Codice), 400m, 100m);
            }
            using (var m = new Messaggi())
            {
                principale.ApriNodo(Nodo(principale, "Controllo allineamento residui voci bilancio"));
                Assert.Empty(m.Testi);
                // Only 9806 is expected, with 500 in InizialeResidui, which is 1000 minus the 400
                // and 100 written for December.
                DataRow riga = Assert.Single(Righe(principale.ActiveMdiChild).Rows.Cast<DataRow>());
                Assert.Equal("9806", riga["Capitolo"].ToString().Trim());
                Assert.Equal(500m, Convert.ToDecimal(riga["InizialeResidui"]));
            }
            principale.Dispose();
        }

        // In simulazione la utilita' calcola il codice fiscale delle persone che non lo hanno
        [Fact]
        public void UtilitaDiSistema_CodiceFiscaleCalcolatoPerChiNonLoHa()
        {
            FrmPrincipale principale = Sessione.Apri();
            // A person with birth data but no CodiceFiscale, so the utility should compute one.
            int persona = Inserisci("AnagraficaPersona", "SePersonaFisica, Cognome, Nome, Sesso, DataNascita, BelfioreNascita",
                true, "VERDI", "GIANFRANCA", "F", new DateTime(1975, 6, 5), "F205");
            using (var m = new Messaggi())
            {
                principale.ApriNodo(Nodo(principale, "Utilità di sistema"));
                // The utility window is not an MDI child, so it is looked up among the open forms.
                Form f = Application.OpenForms.OfType<FrmSystemUtility>().Single();
                ((Button)f.Controls.Find("button1", true)[0]).PerformClick();
                Assert.Empty(m.Testi);
                DataRow riga = ((DataTable)Griglia(f, "dataRisultati").DataSource).Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r["IdAnagrafica"]) == persona);
                // The computed code is only shown in the results grid, in CodFisNew.
                Assert.Equal("VRDGFR75H45F205T", riga["CodFisNew"]);
                f.Close();
            }
            // simulazione: nulla e' scritto
            Assert.Equal(DBNull.Value, dati.returnData("CodiceFiscale", "AnagraficaPersona", "IdAnagrafica = @IdAnagrafica", "", BilancioTests.Parametri("@IdAnagrafica", persona)).Rows[0][0]);
            principale.Dispose();
        }

        // Ogni voce dell'albero apre la sua lista o la sua funzione, senza errori
        [Fact]
        public void Albero_OgniVoceApreLaSuaListaOFunzione()
        {
            // la seconda sede, dove gli altri test non lasciano dati a meta' (i controlli di
            // allineamento vogliono ogni capitolo del mese anche a dicembre dell'anno prima)
            FrmPrincipale principale = Sessione.Apri(2);
            // Second-level nodes, as Nodo uses, copied into a list before any node is opened.
            TreeView albero = (TreeView)principale.Controls.Find("treeFunzioni", true)[0];
            List<string> mancate = new List<string>();
            using (var m = new Messaggi())
            {
                foreach (TreeNode voce in albero.Nodes.Cast<TreeNode>().SelectMany(g => g.Nodes.Cast<TreeNode>()).ToList())
                {
                    // Messages are counted before each node, so only the ones it adds are judged.
                    int messaggi = m.Testi.Count;
                    principale.ApriNodo(voce);
                    // The system utility opens outside MdiChildren, so it is added by hand.
                    List<Form> aperti = principale.MdiChildren.Concat(Application.OpenForms.OfType<FrmSystemUtility>()).ToList();
                    // un avviso del programma (nessun dato da controllare, funzione del solo 2017)
                    // va bene; un errore, o nessuna finestra e nessun avviso, no
                    List<string> nuovi = m.Testi.Skip(messaggi).ToList();
                    // The ordinal match on "rrore" catches both "Errore" and "errore" while
                    // staying case sensitive; a node that opened nothing and said nothing also
                    // counts as failed.
                    if ((aperti.Count == 0 && nuovi.Count == 0) || nuovi.Any(t => t.IndexOf("rrore", StringComparison.Ordinal) >= 0))
                        mancate.Add(voce.Text + ": " + string.Join(" | ", nuovi));
                    // Every window is disposed, so the next node starts with none open.
                    foreach (Form f in aperti)
                        f.Dispose();
                }
            }
            principale.Dispose();
            // The assert comes after the loop, so one run reports every failing node at once.
            Assert.Empty(mancate);
        }
    }
}
