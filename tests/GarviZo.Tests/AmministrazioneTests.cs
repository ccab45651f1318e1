/*
 * Exercises the administration windows end to end, each opened the way frmGrid opens it inside the
 * main window. Each test starts a session with Sessione.Apri, then fills the named child controls
 * and calls Salva, Elimina or a button inside a Messaggi scope. It then checks the message texts
 * and reads the resulting rows back through DataInterface. Several tests change shared rows
 * (EsercizioContabile counters, the selected entity, a following year, test movements) and put
 * them back in finally blocks, because the other test classes number from and read the same data.
 * The helpers in the Aiuti region locate controls by name and fetch keys such as the central site,
 * another entity and role ids.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DataEntityThier;
using Xunit;
using static GarviZo.Tests.BilancioTests;

namespace GarviZo.Tests
{
    // Amministrazione: utenti e abilitazioni, gestione esercizi, apertura nuovo anno e
    // riallineamento residui, aperti come li apre frmGrid dentro la finestra principale
    public class AmministrazioneTests
    {
        /// <summary>
        /// Shared by the reads and helpers below; it queries the same database the forms write to,
        /// so the assertions see what Salva committed.
        /// </summary>
        private readonly DataInterface dati = new DataInterface();

        public AmministrazioneTests()
        {
            // xUnit builds a new instance for every test, so each test thread runs under it-IT:
            // dates such as "02/01/2024" typed into the forms are read day first, and decimal
            // formatting matches the Italian forms.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("it-IT");
        }

        [Fact]
        public void Utenti_NuovoConDueAbilitazioniCollegatoAllEnte_AccedeConQuelleAbilitazioni()
        {
            FrmPrincipale principale = Sessione.Apri();
            // Eight hex characters of a fresh Guid keep the user name unique across runs, so
            // NuovoUtente's Single lookup by UserName finds exactly this user.
            string nome = "prova" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The user gets the "utente" role with write rights on "codifica delibere" and
            // "banche" only; "aliquote iva" is left off so the last check below can prove it is
            // denied.
            Guid idUtente = NuovoUtente(principale, nome, "utente", "codifica delibere", "banche");

            // l'amministratore collega l'utente all'ente da "dati ente"
            var ente = new FrmDatiEnte();
            ente.Modalita = "modifica";
            principale.ShowNewForm(ente);
            using (new Messaggi())
            {
                // Riga wraps the central site's Id as the key cell of a selected list row, which
                // is what Modifica expects from frmGrid.
                Assert.True(ente.Modifica(Riga(IdSedeCentrale())));
                DataGridView utenti = Trova<DataGridView>(ente, "DgvUtenti");
                // Single throws if the new user is missing from the grid or appears twice, so the
                // test fails there rather than saving without the link.
                utenti.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["UserId"].Value.ToString() == idUtente.ToString()).Cells["Associato"].Value = true;
                ente.Salva();
            }

            // The login must succeed with the plain password chosen in NuovoUtente and the central
            // site, which the user was just linked to.
            Assert.True(Accedi(nome, "segreta1", IdSedeCentrale()));
            // The stored Password column must differ from the typed text, so it is kept in a
            // transformed form and not as entered.
            Assert.NotEqual("segreta1", Password(idUtente));
            Assert.Equal("utente", GlobalEnvironment.UserRole);
            Assert.True(new LevelSecurityUser("codifica delibere", GlobalEnvironment.UserRole).UserEnable);
            Assert.True(new LevelSecurityUser("banche", GlobalEnvironment.UserRole).UserEnable);
            // A function without a write right must report UserEnable false even for a logged-in
            // user with a valid role.
            Assert.False(new LevelSecurityUser("aliquote iva", GlobalEnvironment.UserRole).UserEnable);
            principale.Dispose();
        }

        [Fact]
        public void Utenti_ModificaAbilitazioniERuolo_SalvateSulleRigheDellUtente()
        {
            FrmPrincipale principale = Sessione.Apri();
            string nome = "prova" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Guid idUtente = NuovoUtente(principale, nome, "utente", "codifica delibere");
            // The stored value is captured before editing so the end of the test can show that a
            // save without a new password leaves it unchanged.
            string password = Password(idUtente);

            var f = new FrmUtenti();
            f.Modalita = "modifica";
            principale.ShowNewForm(f);
            using (var m = new Messaggi())
            {
                Assert.True(f.Modifica(Riga(idUtente.ToString())));
                Assert.Equal(nome, Trova<TextBox>(f, "UserName").Text);
                ImpostaAbilitazione(f, "codifica delibere", false);
                ImpostaAbilitazione(f, "aliquote iva", true);
                // IdRuolo matches LoweredRoleName, so the role name passed must already be lower
                // case.
                Trova<ComboBox>(f, "RoleId").SelectedValue = IdRuolo("guest");
                Trova<CheckBox>(f, "UtenteBloccato").Checked = true;
                f.Salva();
                // Matching "rrore" catches both "Errore" and "errore" in any message shown during
                // the save.
                Assert.DoesNotContain(m.Testi, t => t.Contains("rrore"));
            }

            // Rights are joined to TabellaFunzioniProcedura so they can be picked by Descrizione,
            // the same text the grid shows.
            DataTable diritti = dati.returnData("Descrizione, AbilitatoScrittura", "LinkUserFunzioni inner join TabellaFunzioniProcedura on TabellaFunzioniProcedura.IdFunzione = LinkUserFunzioni.IdFunzione", "UserId = @UserId", "", Parametri("@UserId", idUtente));
            Assert.False(Convert.ToBoolean(diritti.Select("Descrizione = 'codifica delibere'")[0]["AbilitatoScrittura"]));
            Assert.True(Convert.ToBoolean(diritti.Select("Descrizione = 'aliquote iva'")[0]["AbilitatoScrittura"]));
            Assert.Equal(IdRuolo("guest").ToString(), dati.returnData("RoleId", "UsersInRoles", "UserId = @UserId", "", Parametri("@UserId", idUtente)).Rows[0][0].ToString());
            DataRow utente = dati.returnData("UtenteBloccato, UltimoBloccoUtente", "Utenti", "UserId = @UserId", "", Parametri("@UserId", idUtente)).Rows[0];
            Assert.True(Convert.ToBoolean(utente["UtenteBloccato"]));
            // Blocking the user must also stamp UltimoBloccoUtente, not just set the flag.
            Assert.NotEqual(DBNull.Value, utente["UltimoBloccoUtente"]);
            // la password non toccata resta lo stesso hash
            Assert.Equal(password, Password(idUtente));
            principale.Dispose();
        }

        [Fact]
        public void Utenti_SenzaNomeUtenteOPasswordCorta_RifiutatoConIlMessaggioDellEntita()
        {
            FrmPrincipale principale = Sessione.Apri();
            // The row count before the two rejected saves is compared at the end, proving that
            // neither attempt inserted a user.
            int prima = dati.returnData("UserId", "Utenti", "", "").Rows.Count;
            var f = new FrmUtenti();
            f.Modalita = "nuovo";
            principale.ShowNewForm(f);
            using (var m = new Messaggi())
            {
                CompilaUtente(f, "", "segreta1");
                f.Salva();
                Assert.Equal("Valorizzare il campo", m.Ultimo);

                // "corta" has five characters, one below the six-character minimum stated in the
                // expected message.
                CompilaUtente(f, "prova" + Guid.NewGuid().ToString("N").Substring(0, 8), "corta");
                f.Salva();
                Assert.Equal("La password deve contenere almeno 6 caratteri", m.Ultimo);
                // Validation fails before the confirmation prompt, so the user is never asked to
                // confirm an invalid record.
                Assert.DoesNotContain("Conferma salvataggio?", m.Testi);
            }
            Assert.Equal(prima, dati.returnData("UserId", "Utenti", "", "").Rows.Count);
            principale.Dispose();
        }

        [Fact]
        public void GestioneEsercizi_ParametriModificati_RilettiSoloPerLEnteDellaSessione()
        {
            FrmPrincipale principale = Sessione.Apri();
            int anno = GlobalEnvironment.EsercizioSelezionato;
            string altroEnte = IdAltroEnte();
            // The other entity's row for the same year is read first so the test can show that
            // editing the session's year leaves it alone.
            DataRow prima = Esercizio(anno, altroEnte);
            // i contatori della sede si rimettono come erano: gli altri test numerano da li'
            DataRow propria = Esercizio(anno, IdSedeCentrale());
            // Everything after this point runs inside try so the finally block always writes the
            // captured counters back, even when an assertion fails.
            try
            {
                var f = ApriEsercizio(principale, anno);
                using (var m = new Messaggi())
                {
                    // Under it-IT this is 2 January, which the assertion on DataApertura checks as
                    // new DateTime(anno, 1, 2).
                    Trova<Control>(f, "dataapertura").Text = "02/01/" + anno;
                    Trova<TextBox>(f, "ultimomandato").Text = "7";
                    Trova<TextBox>(f, "ultimareversale").Text = "5";
                    f.Salva();
                    Assert.DoesNotContain(m.Testi, t => t.Contains("rrore"));
                }

                DataRow riga = Esercizio(anno, IdSedeCentrale());
                Assert.Equal(new DateTime(anno, 1, 2), Convert.ToDateTime(riga["DataApertura"]));
                Assert.Equal(7, Convert.ToInt32(riga["UltimoMandato"]));
                Assert.Equal(5, Convert.ToInt32(riga["UltimaReversale"]));
                // Same year, different IdEnte: the save is filtered by the session's entity, so
                // the other entity's UltimoMandato must be unchanged.
                Assert.Equal(prima["UltimoMandato"].ToString(), Esercizio(anno, altroEnte)["UltimoMandato"].ToString());

                // chiusura prima dell'apertura: rifiutata, la riga resta com'era
                f = ApriEsercizio(principale, anno);
                using (var m = new Messaggi())
                {
                    Trova<Control>(f, "datachiusura").Text = "01/01/" + anno;
                    Trova<TextBox>(f, "ultimomandato").Text = "9";
                    f.Salva();
                    Assert.Equal("La data chiusura non può essere antecedente alla data apertura", m.Ultimo);
                }
                // The rejected save must not have written the 9 either: UltimoMandato is still the
                // 7 from the first save.
                Assert.Equal(7, Convert.ToInt32(Esercizio(anno, IdSedeCentrale())["UltimoMandato"]));
                f.Dispose();
            }
            finally
            {
                // A fresh form is opened for the restore because the earlier ones were already
                // saved or disposed.
                var f = ApriEsercizio(principale, anno);
                using (new Messaggi())
                {
                    Trova<TextBox>(f, "ultimomandato").Text = propria["UltimoMandato"].ToString();
                    Trova<TextBox>(f, "ultimareversale").Text = propria["UltimaReversale"].ToString();
                    f.Salva();
                }
                principale.Dispose();
            }
        }

        [Fact]
        public void GestioneEsercizi_EliminaTogliESoloLAnnoDellEnte_PoiSiReinserisce()
        {
            FrmPrincipale principale = Sessione.Apri();
            int anno = GlobalEnvironment.EsercizioSelezionato;
            string altroEnte = IdAltroEnte();
            DataRow originale = Esercizio(anno, altroEnte);
            // The selected entity is global state; from here until it is reset below, Elimina and
            // the first insert act on the other entity.
            GlobalEnvironment.IdEnteSelezionato = altroEnte;

            var f = ApriEsercizio(principale, anno);
            using (new Messaggi())
                f.Elimina();
            // The check filters on IdEnte alone, so it expects the other entity to have had only
            // this year before the delete.
            Assert.Empty(dati.returnData("Esercizio", "EsercizioContabile", "IdEnte = @IdEnte", "", Parametri("@IdEnte", int.Parse(altroEnte))).Rows);
            // The central site's row for the same year must survive, showing the delete is limited
            // to the selected entity.
            Assert.NotNull(Esercizio(anno, IdSedeCentrale()));

            // un ente può inserire un anno che non ha, non uno che ha già
            var nuovo = new FrmGestioneEsercizi();
            nuovo.Modalita = "nuovo";
            principale.ShowNewForm(nuovo);
            using (var m = new Messaggi())
            {
                Trova<TextBox>(nuovo, "esercizio").Text = anno.ToString();
                // The year is reinserted with the original opening date and last closed month, so
                // the other entity's row matches what it had before.
                Trova<Control>(nuovo, "dataapertura").Text = Convert.ToDateTime(originale["DataApertura"]).ToString("dd/MM/yyyy");
                Trova<TextBox>(nuovo, "ultimomesechiuso").Text = originale["UltimoMeseChiuso"].ToString();
                nuovo.Salva();
                Assert.DoesNotContain(m.Testi, t => t.Contains("rrore"));
            }
            Assert.Equal(originale["UltimoMeseChiuso"].ToString(), Esercizio(anno, altroEnte)["UltimoMeseChiuso"].ToString());

            GlobalEnvironment.IdEnteSelezionato = IdSedeCentrale();
            // For the central site, the current year already exists and must be refused with the
            // message below; the following year does not, and is inserted.
            foreach (int altroAnno in new[] { anno, anno + 1 })
            {
                nuovo = new FrmGestioneEsercizi();
                nuovo.Modalita = "nuovo";
                principale.ShowNewForm(nuovo);
                using (var m = new Messaggi())
                {
                    Trova<TextBox>(nuovo, "esercizio").Text = altroAnno.ToString();
                    Trova<Control>(nuovo, "dataapertura").Text = "01/01/" + altroAnno;
                    nuovo.Salva();
                    if (altroAnno == anno)
                        Assert.Equal("Salvataggio non abilitato" + Environment.NewLine + "(esercizio già disponibile)", m.Ultimo);
                }
                nuovo.Dispose();
            }
            try
            {
                Assert.Equal("01/01/" + (anno + 1), Convert.ToDateTime(Esercizio(anno + 1, IdSedeCentrale())["DataApertura"]).ToString("dd/MM/yyyy"));
            }
            finally
            {
                // The following year created above is removed whatever happened, so other tests
                // see the same set of years.
                Sql("Delete from EsercizioContabile where Esercizio = @Esercizio and IdEnte = @IdEnte", "@Esercizio", anno + 1, "@IdEnte", int.Parse(IdSedeCentrale()));
            }
            principale.Dispose();
        }

        [Fact]
        public void AperturaNuovoAnno_DallEsercizioDellaSessione_CopiaLeTabelleSoloPerLEnteScelto()
        {
            FrmPrincipale principale = Sessione.Apri();
            int anno = GlobalEnvironment.EsercizioSelezionato;
            var f = ApriEsercizio(principale, anno);
            DataGridView sedi = Trova<DataGridView>(f, "DgvSedi");
            // Only the central site's row is ticked, so the copy must happen for that entity and
            // no other.
            foreach (DataGridViewRow r in sedi.Rows)
                r.Cells["Seleziona"].Value = r.Cells["Id"].Value.ToString() == IdSedeCentrale();
            using (var m = new Messaggi())
            {
                Trova<Button>(f, "btnAperturaNuovoAnno").PerformClick();
                Assert.Equal("Apertura dell'esercizio " + (anno + 1) + " eseguita con successo", m.Ultimo);
            }

            string forme = "Esercizio = @Esercizio and IdEnte = @IdEnte";
            // Payment forms serve as the sample table: the new year must hold as many rows for the
            // central site as the current one.
            Assert.Equal(dati.returnData("IdFormePagamento", "TabellaFormePagamento", forme, "", Parametri("@Esercizio", anno, "@IdEnte", int.Parse(IdSedeCentrale()))).Rows.Count,
                dati.returnData("IdFormePagamento", "TabellaFormePagamento", forme, "", Parametri("@Esercizio", anno + 1, "@IdEnte", int.Parse(IdSedeCentrale()))).Rows.Count);
            // The unticked entity must get no rows in the new year.
            Assert.Empty(dati.returnData("IdFormePagamento", "TabellaFormePagamento", forme, "", Parametri("@Esercizio", anno + 1, "@IdEnte", int.Parse(IdAltroEnte()))).Rows);
            f.Dispose();
            principale.Dispose();
        }

        // Dalla lista di controllo che mostra un residuo non allineato: Nuovo, elaborazione, la
        // lista si ricarica (ora vuota) senza errori; i residui iniziali del capitolo scendono di
        // quanto ciascuna riga riportata supera la sua rimanenza, una volta sola per riga
        [Fact]
        public void RiallineamentoEsercizi_DallaListaDiControllo_EseguitoPerGliEntiSelezionati()
        {
            // Uses the calendar year, not the session's year, since the residuals link the
            // previous calendar year to the current one.
            int anno = DateTime.Today.Year;
            FrmPrincipale principale = Sessione.Apri();
            // A fresh expense chapter holds the carried rows, so its InizialeResidui changes only
            // because of this test.
            int capitolo = MovimentiTests.CreaCapitolo("U", 0);
            // impegno dell'anno prima con due righe di rimanenza 80 e la sua copia riportata in
            // quest'anno con le due righe per 100 sul capitolo
            object[] impegni = new object[2], dettagli = new object[4];
            // i = 0 is the previous-year commitment with two rows of 80 and no chapter; i = 1 is
            // its carried copy in this year with two rows of 100 on the new chapter.
            for (int i = 0; i < 2; i++)
            {
                Sql("Insert into AccertamentiImpegni (Esercizio, TipoMovimento, Numero, IdEnte, DataEmissione, SeChiuso, SeAttivoContabIscritti) values (@Anno, 'I', 9805, 1, @Data, 0, 0)",
                    "@Anno", anno - 1, "@Data", new DateTime(anno - 1, 6, 1));
                impegni[i] = Leggi("max(IdAccImp)", "AccertamentiImpegni", "Esercizio = @Anno and Numero = 9805 and IdEnte = 1", "@Anno", anno - 1).Rows[0][0];
                for (int k = 0; k < 2; k++)
                {
                    Sql("Insert into DettaglioAccertamentiImpegni (IdAccImp, Causale, Competenza, Totale, RimanenzaCompetenza) values (@Id, 'RESIDUO', @Importo, @Importo, @Importo)",
                        "@Id", impegni[i], "@Importo", i == 0 ? 80m : 100m);
                    // dettagli[0..1] are the previous-year rows and dettagli[2..3] the carried
                    // ones, indexed 2 * i + k.
                    dettagli[2 * i + k] = Leggi("max(IdDettAccImp)", "DettaglioAccertamentiImpegni", "IdAccImp = @Id", "@Id", impegni[i]).Rows[0][0];
                    Sql("Insert into PianoContiEsercizioAccImp (IdDettAccImp, Esercizio, IdEnte, IdPianoContiFinCompetenzaMov) values (@Id, @Anno, 1, @Capitolo)",
                        "@Id", dettagli[2 * i + k], "@Anno", anno - 1 + i, "@Capitolo", i == 0 ? null : (object)capitolo);
                }
            }
            // Each previous-year row k is linked to carried row 2 + k, giving two pairs with
            // remainder 80 and carried amount 100.
            for (int k = 0; k < 2; k++)
                Sql("Insert into LinkEserciziAccimp (EsercizioPrec, EsercizioNew, IdAccimpPrec, IdAccimpNew, IdDettAccimpPrec, IdDettAccimpNew) values (@Prec, @Anno, @Impegno0, @Impegno1, @Dettaglio0, @Dettaglio1)",
                    "@Prec", anno - 1, "@Anno", anno, "@Impegno0", impegni[0], "@Impegno1", impegni[1], "@Dettaglio0", dettagli[k], "@Dettaglio1", dettagli[2 + k]);
            string residui = "IdPianoContiFin = @IdPianoContiFin And Mese = @Mese";
            // Read before the realignment; each pair exceeds its remainder by 100 - 80 = 20, so
            // two pairs should lower it by 40.
            decimal iniziali = MovimentiTests.Importo("InizialeResidui", "DatiContabiliFin", residui, "@IdPianoContiFin", capitolo);
            try
            {
                using (var m = new Messaggi())
                {
                    principale.ApriNodo(Nodo(principale, "Controllo allineamento movimenti residui"));
                    frmGrid lista = Assert.IsType<frmGrid>(principale.ActiveMdiChild);
                    // The check list must show at least one misaligned row before the realignment,
                    // or the test would prove nothing.
                    Assert.NotEmpty(((DataGridView)lista.Controls.Find("dataGridView1", true)[0]).Rows);
                    principale.EseguiPulsante("newToolStripButton");
                    var f = Assert.IsType<FrmRiallineamentoEsercizi>(principale.ActiveMdiChild);
                    // The window opened with New must come with at least one site already ticked,
                    // since the test clicks Elaborazione without ticking any.
                    Assert.Contains(Trova<DataGridView>(f, "DgvSedi").Rows.Cast<DataGridViewRow>(), r => Convert.ToBoolean(r.Cells["Seleziona"].Value));
                    Trova<Button>(f, "btnElaborazione").PerformClick();
                    Assert.Contains("Riallineamento dei residui eseguito con successo", m.Testi);
                    Assert.DoesNotContain(m.Testi, t => t.Contains("rrore"));
                    f.Dispose();
                }
                // Exactly 40 lower: a second subtraction for the same row would give 80 or more.
                Assert.Equal(iniziali - 40m, MovimentiTests.Importo("InizialeResidui", "DatiContabiliFin", residui, "@IdPianoContiFin", capitolo));
                // l'elaborazione libera l'ambiente riservato
                Assert.True(dati.ModifyTable(null, Guid.Empty, "LocXBilancio", false));
                dati.ModifyTable(null, Guid.Empty, "UnlocX", false);
            }
            finally
            {
                // Rows are removed in the reverse order of insertion: the links, then the chapter
                // rows, the detail rows and finally the two commitments.
                Sql("Delete from LinkEserciziAccimp where IdAccimpNew = @Id", "@Id", impegni[1]);
                for (int i = 0; i < 2; i++)
                {
                    Sql("Delete from PianoContiEsercizioAccImp where IdDettAccImp in (select IdDettAccImp from DettaglioAccertamentiImpegni where IdAccImp = @Id)", "@Id", impegni[i]);
                    Sql("Delete from DettaglioAccertamentiImpegni where IdAccImp = @Id", "@Id", impegni[i]);
                    Sql("Delete from AccertamentiImpegni where IdAccImp = @Id", "@Id", impegni[i]);
                }
                principale.Dispose();
            }
        }

        #region Aiuti

        /// <summary>
        /// Logs in for the given site and returns what FrmLogin.Accedi reports; the Messaggi scope
        /// covers any message the login shows.
        /// </summary>
        private bool Accedi(string utente, string password, string idSede)
        {
            using (FrmLogin login = Sessione.Login(utente, password, Convert.ToInt32(idSede)))
            using (new Messaggi())
                return login.Accedi();
        }

        // nuovo utente dal form come lo apre frmGrid, con le abilitazioni in scrittura indicate
        private Guid NuovoUtente(FrmPrincipale principale, string nome, string ruolo, params string[] abilitazioni)
        {
            var f = new FrmUtenti();
            f.Modalita = "nuovo";
            principale.ShowNewForm(f);
            using (var m = new Messaggi())
            {
                CompilaUtente(f, nome, "segreta1");
                Trova<ComboBox>(f, "RoleId").SelectedValue = IdRuolo(ruolo);
                foreach (string funzione in abilitazioni)
                    ImpostaAbilitazione(f, funzione, true);
                f.Salva();
                // A valid new user passes validation and reaches the confirmation prompt; the form
                // is then expected to close, which the IsDisposed check confirms.
                Assert.Contains("Conferma salvataggio?", m.Testi);
                Assert.DoesNotContain(m.Testi, t => t.Contains("rrore"));
            }
            Assert.True(f.IsDisposed);
            DataTable dt = dati.returnData("UserId", "Utenti", "UserName = @UserName", "", Parametri("@UserName", nome));
            Assert.Single(dt.Rows);
            // The key is read back by UserName because the form does not expose the id it
            // generated.
            return new Guid(dt.Rows[0][0].ToString());
        }

        /// <summary>
        /// Returns the Password column as stored, used to compare values and never the typed text.
        /// </summary>
        private string Password(Guid idUtente)
        {
            return dati.returnData("Password", "Utenti", "UserId = @UserId", "", Parametri("@UserId", idUtente)).Rows[0][0].ToString();
        }

        /// <summary>
        /// Fills every field the user form asks for, so only the name and password vary between the
        /// valid and invalid cases.
        /// </summary>
        private static void CompilaUtente(Form f, string nome, string password)
        {
            Trova<TextBox>(f, "UserName").Text = nome;
            Trova<TextBox>(f, "Password").Text = password;
            Trova<TextBox>(f, "Cognome").Text = "ROSSI";
            Trova<TextBox>(f, "Nome").Text = "MARIO";
            Trova<TextBox>(f, "Email").Text = "mario.rossi@ente.esempio";
        }

        private static void ImpostaAbilitazione(Form f, string funzione, bool abilitato)
        {
            DataGridView grid = Trova<DataGridView>(f, "dataGridAbilitazioni");
            // The row is picked by its Descrizione text; Single throws if the function name is
            // missing or duplicated in the grid.
            grid.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["Descrizione"].Value.ToString() == funzione).Cells["AbilitatoScrittura"].Value = abilitato;
        }

        /// <summary>
        /// Opens the session's entity's year as frmGrid would, with the year as the key of the
        /// selected row, and fails the test if Modifica refuses it.
        /// </summary>
        private FrmGestioneEsercizi ApriEsercizio(FrmPrincipale principale, int anno)
        {
            var f = new FrmGestioneEsercizi();
            f.Modalita = "modifica";
            principale.ShowNewForm(f);
            using (new Messaggi())
                Assert.True(f.Modifica(Riga(anno)));
            return f;
        }

        private DataRow Esercizio(int anno, string idEnte)
        {
            DataTable dt = dati.returnData("*", "EsercizioContabile", "Esercizio = @Esercizio and IdEnte = @IdEnte", "", Parametri("@Esercizio", anno, "@IdEnte", int.Parse(idEnte)));
            // Returns null unless exactly one row exists for that year and entity, so callers can
            // assert presence or absence.
            return dt.Rows.Count == 1 ? dt.Rows[0] : null;
        }

        // la riga selezionata della lista: la prima cella porta la chiave
        private static DataGridViewRow Riga(object chiave)
        {
            // A standalone grid with one column and one row is enough, because only the first cell
            // carries the key.
            var grid = new DataGridView();
            grid.Columns.Add("chiave", "chiave");
            grid.Rows.Add(chiave);
            return grid.Rows[0];
        }

        private static T Trova<T>(Control contenitore, string nome) where T : Control
        {
            // Searches nested containers too; with no control of that name the [0] index throws,
            // failing the test at the lookup.
            return (T)contenitore.Controls.Find(nome, true)[0];
        }

        private object IdRuolo(string ruolo)
        {
            return dati.returnData("RoleId", "Roles", "LoweredRoleName = @LoweredRoleName", "", Parametri("@LoweredRoleName", ruolo)).Rows[0][0];
        }

        private string IdSedeCentrale()
        {
            // Takes the first central site; the tests rely on there being one.
            return dati.returnData("Id", "DatiEnte", "SeSedeCentrale = 1", "").Rows[0][0].ToString();
        }

        private string IdAltroEnte()
        {
            // The first entity that is not the central site; Id is passed as the fourth argument,
            // which the other calls leave empty.
            return dati.returnData("Id", "DatiEnte", "SeSedeCentrale = 0", "Id").Rows[0][0].ToString();
        }

        #endregion
    }
}
