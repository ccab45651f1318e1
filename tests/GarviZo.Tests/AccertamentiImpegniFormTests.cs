/*
 * Runs the ordinary and provisional commitment forms through the main MDI window's toolbar
 * buttons, then checks the database directly. Each test opens a list from the tree with ApriLista
 * and builds a movement with Emetti, which presses New and enters one detail row per tuple. It
 * then presses the main Save button and reads back the numbering counter, detail rows and
 * allocated amounts through MovimentiTests and the shared GetTable reader. The constructor opens
 * the session and Dispose stops the timer and closes the main window, so every test starts from a
 * new main window. Messages raised inside each Messaggi scope back the assertions and their
 * failure texts.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DataAccessTier;
using DataEntityThier;
using Xunit;

namespace GarviZo.Tests
{
    // Accertamenti/impegni ordinari e provvisori emessi come li emette l'utente: voce
    // dell'albero, Nuovo della barra, righe col pulsante nuovo/salva del dettaglio, Salva della
    // barra; riaperti con Apri dalla riga della lista
    public class AccertamentiImpegniFormTests : IDisposable
    {
        /// <summary>
        /// Static because the static Codice helper shares it with the tests; it is used only for
        /// reads.
        /// </summary>
        private static readonly GetTable Lettura = new GetTable();
        private readonly FrmPrincipale _principale;
        /// <summary>
        /// Obtained from Sessione.ChiudiStampe when each test instance is built, and stopped in
        /// Dispose before the main window closes.
        /// </summary>
        private readonly Timer _stampa = Sessione.ChiudiStampe();

        public AccertamentiImpegniFormTests()
        {
            _principale = Sessione.Apri();
        }

        public void Dispose()
        {
            // Stopped first so the timer does not keep ticking once the main window is closed.
            _stampa.Stop();
            _principale.Close();
        }

        [Fact]
        public void ImpegnoOrdinario_DueRigheDalForm_NumeratoScrittoCapitoliMossi_RiapertoDaApri()
        {
            // Two new expense ('U') chapters with 1000 each, so each row lands on its own chapter
            // and each chapter's allocation can be checked alone.
            int cap1 = MovimentiTests.CreaCapitolo("U", 1000);
            int cap2 = MovimentiTests.CreaCapitolo("U", 1000);
            // Counter before the save: the new commitment must take ultimo + 1, so 41 if the last
            // one was 40.
            int ultimo = MovimentiTests.Intero("UltimoImpegnoDef", "EsercizioContabile", MovimentiTests.DoveEsercizio());
            string riepilogoU = MovimentiTests.DoveEsercizio() + " And Mastro = 'U' And Mese = @Mese";
            // The monthly expense summary is read before saving so the check below tests a
            // difference of 400, whatever other data the summary already holds.
            decimal riepilogo = MovimentiTests.Importo("MovimentiStanziatiDef", "DatiRiepilogoFin", riepilogoU);

            frmGrid lista;
            using (var m = new Messaggi())
            {
                // The list is kept because the same grid is used later to reopen the saved
                // movement.
                lista = ApriLista("Accertamenti/impegni ordinari");
                // Rows of 100 and 300 on two chapters give the header total of 400 checked next.
                childForm f = Emetti<FrmAccertamentiImpegniOrdinari>(m, Tuple.Create("Acquisto carta", cap1, 100m), Tuple.Create("Manutenzione", cap2, 300m));
                Assert.Equal(400m, Convert.ToDecimal(Controllo(f, "totalemovimento").Text));
                _principale.EseguiPulsante("saveToolStripButton");
                // A form that disposes itself is the sign the save succeeded; if it did not, the
                // collected messages explain why.
                Assert.True(f.IsDisposed, string.Join(" | ", m.Testi));
                Assert.Contains("Conferma salvataggio?", m.Testi);
            }

            int id = MovimentiTests.Intero("IdAccImp", "AccertamentiImpegni", MovimentiTests.DoveEsercizio() + " And TipoMovimento = 'I' And Numero = @Numero", "@Numero", ultimo + 1);
            Assert.Equal(ultimo + 1, MovimentiTests.Intero("UltimoImpegnoDef", "EsercizioContabile", MovimentiTests.DoveEsercizio()));
            // Ordered by detail id, so row 0 is the first row entered ("Acquisto carta") and row 1
            // the second (300 on cap2).
            DataTable dettagli = Lettura.GetDatiTable("D.Causale, D.Totale, D.RimanenzaCompetenza, P.IdPianoContiFinCompetenzaMov", "DettaglioAccertamentiImpegni D Inner Join PianoContiEsercizioAccImp P On P.IdDettAccImp = D.IdDettAccImp",
                "D.IdAccImp = @IdAccImp", "D.IdDettAccImp", BilancioTests.Parametri("@IdAccImp", id)).Tables[0];
            Assert.Equal(2, dettagli.Rows.Count);
            Assert.Equal("Acquisto carta", dettagli.Rows[0]["Causale"].ToString());
            // On a new commitment the remaining amount starts equal to the row amount, 100.
            Assert.Equal(100m, Convert.ToDecimal(dettagli.Rows[0]["RimanenzaCompetenza"]));
            Assert.Equal(300m, Convert.ToDecimal(dettagli.Rows[1]["Totale"]));
            Assert.Equal(cap2, Convert.ToInt32(dettagli.Rows[1]["IdPianoContiFinCompetenzaMov"]));
            // Lo stanziato definitivo di ciascun capitolo e il riepilogo delle uscite del mese
            Assert.Equal(100m, MovimentiTests.Importo("MovimentiStanziatiDef", "DatiContabiliFin", "IdPianoContiFin = @IdPianoContiFin And Mese = @Mese", "@IdPianoContiFin", cap1));
            Assert.Equal(300m, MovimentiTests.Importo("MovimentiStanziatiDef", "DatiContabiliFin", "IdPianoContiFin = @IdPianoContiFin And Mese = @Mese", "@IdPianoContiFin", cap2));
            // The summary must grow by exactly 100 + 300 = 400.
            Assert.Equal(riepilogo + 400m, MovimentiTests.Importo("MovimentiStanziatiDef", "DatiRiepilogoFin", riepilogoU));

            // La lista aggiornata dopo il salvataggio: Apri sulla riga del movimento
            using (var m = new Messaggi())
            {
                DataGridView righe = (DataGridView)Controllo(lista, "dataGridView1");
                // The refreshed list row is picked by IdMovimento equal to the saved header id;
                // First throws if the list did not reload it.
                DataGridViewRow riga = righe.Rows.Cast<DataGridViewRow>().First(r => Convert.ToInt32(r.Cells["IdMovimento"].Value) == id);
                lista.Activate();
                righe.ClearSelection();
                // The list is activated and only this row is selected before Open, so the button
                // acts on this list and this movement.
                riga.Selected = true;
                _principale.EseguiPulsante("openToolStripButton");
                var aperto = Assert.IsType<FrmAccertamentiImpegniOrdinari>(_principale.ActiveMdiChild);
                // Opening an existing movement must raise no message at all.
                Assert.Empty(m.Testi);
                Assert.Equal((ultimo + 1).ToString(), Controllo(aperto, "numero").Text.Trim());
                Assert.Equal(2, ((DataGridView)Controllo(aperto, "DgvDett")).Rows.Count);
                Assert.Equal(400m, Convert.ToDecimal(Controllo(aperto, "totalemovimento").Text));
                aperto.Close();
            }
        }

        // Le due righe stanno ciascuna nella disponibilità, insieme no: il controllo somma per capitolo
        [Fact]
        public void ImpegnoOrdinario_OltreLaDisponibilitaDelCapitolo_RifiutatoNullaScritto()
        {
            // A chapter with 100; rows of 60 and 60 each fit, but their sum of 120 does not.
            int cap = MovimentiTests.CreaCapitolo("U", 100);
            int ultimo = MovimentiTests.Intero("UltimoImpegnoDef", "EsercizioContabile", MovimentiTests.DoveEsercizio());
            using (var m = new Messaggi())
            {
                ApriLista("Accertamenti/impegni ordinari");
                childForm f = Emetti<FrmAccertamentiImpegniOrdinari>(m, Tuple.Create("Fornitura", cap, 60m), Tuple.Create("Trasporto", cap, 60m));
                _principale.EseguiPulsante("saveToolStripButton");
                // The message shows the chapter code with amounts in two decimals with a comma,
                // here 100,00 available against 120,00 requested.
                Assert.Equal("Disponibilità insufficiente sul capitolo " + Codice(cap) + Environment.NewLine + "disponibile 100,00, richiesto 120,00", m.Ultimo);
                Assert.DoesNotContain("Conferma salvataggio?", m.Testi);
                Assert.False(f.IsDisposed);
                f.Close();
            }
            // A refused save consumes no number and allocates nothing on the chapter.
            Assert.Equal(ultimo, MovimentiTests.Intero("UltimoImpegnoDef", "EsercizioContabile", MovimentiTests.DoveEsercizio()));
            Assert.Equal(0m, MovimentiTests.Importo("MovimentiStanziatiDef", "DatiContabiliFin", "IdPianoContiFin = @IdPianoContiFin And Mese = @Mese", "@IdPianoContiFin", cap));
        }

        // Il provvisorio muove lo stanziato provvisorio, che riduce la disponibilità: il secondo
        // impegno provvisorio oltre il residuo è rifiutato
        [Fact]
        public void ImpegnoProvvisorio_DalForm_NumeratoEStanziatoProvvisorio_IlSuccessivoOltreRifiutato()
        {
            int cap = MovimentiTests.CreaCapitolo("U", 1000);
            // The provisional counter is separate from the definitive one used above.
            int ultimo = MovimentiTests.Intero("UltimoImpegnoProvv", "EsercizioContabile", MovimentiTests.DoveEsercizio());
            using (var m = new Messaggi())
            {
                ApriLista("Accertamenti/impegni provvisori");
                // 400 + 500 = 900 out of 1000, which leaves 100 available for the second attempt.
                childForm f = Emetti<FrmAccertamentiImpegniProvvisori>(m, Tuple.Create("Acconto lavori", cap, 400m), Tuple.Create("Saldo lavori", cap, 500m));
                _principale.EseguiPulsante("saveToolStripButton");
                Assert.True(f.IsDisposed, string.Join(" | ", m.Testi));
            }

            int id = MovimentiTests.Intero("IdAccImpProvvisorio", "AccertamentiImpegniProvvisori", MovimentiTests.DoveEsercizio() + " And TipoMovimento = 'PI' And Numero = @Numero", "@Numero", ultimo + 1);
            Assert.Equal(ultimo + 1, MovimentiTests.Intero("UltimoImpegnoProvv", "EsercizioContabile", MovimentiTests.DoveEsercizio()));
            DataTable dettagli = Lettura.GetDatiTable("Totale, IdPianoContiFinCompetenzaMov", "DettaglioAccertamentiImpegniProvvisori", "IdAccImpProvvisorio = @IdAccImpProvvisorio", "IdDettAccImpProvvisorio", BilancioTests.Parametri("@IdAccImpProvvisorio", id)).Tables[0];
            Assert.Equal(new[] { 400m, 500m }, dettagli.Rows.Cast<DataRow>().Select(r => Convert.ToDecimal(r["Totale"])));
            Assert.All(dettagli.Rows.Cast<DataRow>(), r => Assert.Equal(cap, Convert.ToInt32(r["IdPianoContiFinCompetenzaMov"])));
            string mese = "IdPianoContiFin = @IdPianoContiFin And Mese = @Mese";
            // The provisional amount moves only MovimentiStanziatiProvv; the definitive column
            // stays at 0.
            Assert.Equal(900m, MovimentiTests.Importo("MovimentiStanziatiProvv", "DatiContabiliFin", mese, "@IdPianoContiFin", cap));
            Assert.Equal(0m, MovimentiTests.Importo("MovimentiStanziatiDef", "DatiContabiliFin", mese, "@IdPianoContiFin", cap));

            using (var m = new Messaggi())
            {
                // The provisional list opened above is still the active child, so New creates
                // another provisional form; 200 exceeds the 1000 - 900 = 100 left.
                childForm f = Emetti<FrmAccertamentiImpegniProvvisori>(m, Tuple.Create("Varianti lavori", cap, 200m));
                _principale.EseguiPulsante("saveToolStripButton");
                Assert.Equal("Disponibilità insufficiente sul capitolo " + Codice(cap) + Environment.NewLine + "disponibile 100,00, richiesto 200,00", m.Ultimo);
                Assert.False(f.IsDisposed);
                f.Close();
            }
            // After the refusal the counter and the provisional amount stay where the first save
            // left them.
            Assert.Equal(ultimo + 1, MovimentiTests.Intero("UltimoImpegnoProvv", "EsercizioContabile", MovimentiTests.DoveEsercizio()));
            Assert.Equal(900m, MovimentiTests.Importo("MovimentiStanziatiProvv", "DatiContabiliFin", mese, "@IdPianoContiFin", cap));
        }

        // Senza delibere codificate per l'esercizio e l'ente la lista dei tipi resta vuota: i
        // movimenti si salvano lo stesso, senza delibera
        [Fact]
        public void ImpegnoOrdinarioEProvvisorio_SenzaDelibereCodificate_Salvati()
        {
            int cap = MovimentiTests.CreaCapitolo("U", 1000);
            // Moves this year's resolution codes for entity 1 forward by 1000 years so none match;
            // finally moves back exactly those rows by matching Today.Year + 1000.
            BilancioTests.Sql("Update TabellaCodificaDelibere Set Esercizio = Esercizio + 1000 Where Esercizio = @Esercizio And IdEnte = 1", "@Esercizio", DateTime.Today.Year);
            try
            {
                foreach (string voce in new[] { "Accertamenti/impegni ordinari", "Accertamenti/impegni provvisori" })
                    using (var m = new Messaggi())
                    {
                        ApriLista(voce);
                        // The form type follows the tree entry, so the same loop covers both
                        // lists.
                        childForm f = voce.EndsWith("ordinari") ? (childForm)Emetti<FrmAccertamentiImpegniOrdinari>(m, Tuple.Create("Cancelleria", cap, 50m))
                            : Emetti<FrmAccertamentiImpegniProvvisori>(m, Tuple.Create("Cancelleria", cap, 50m));
                        _principale.EseguiPulsante("saveToolStripButton");
                        Assert.True(f.IsDisposed, string.Join(" | ", m.Testi));
                    }
            }
            finally
            {
                BilancioTests.Sql("Update TabellaCodificaDelibere Set Esercizio = Esercizio - 1000 Where Esercizio = @Esercizio And IdEnte = 1", "@Esercizio", DateTime.Today.Year + 1000);
            }
            // Only the ordinary movement touches the definitive allocation, so it holds 50 and not
            // 100.
            Assert.Equal(50m, MovimentiTests.Importo("MovimentiStanziatiDef", "DatiContabiliFin", "IdPianoContiFin = @IdPianoContiFin And Mese = @Mese", "@IdPianoContiFin", cap));
        }

        // ---------------------------------------------------------------- preparazione

        private frmGrid ApriLista(string voce)
        {
            // Opens the tree entry named voce; the active MDI child must then be a frmGrid list,
            // which is returned to the caller.
            _principale.ApriNodo(BilancioTests.Nodo(_principale, voce));
            return Assert.IsType<frmGrid>(_principale.ActiveMdiChild);
        }

        // Nuovo dalla lista, poi per ogni riga: nuovo del dettaglio, causale, capitolo, importo e
        // totale di riga (come lo scrive competenza_LostFocus), salva del dettaglio
        private T Emetti<T>(Messaggi m, params Tuple<string, int, decimal>[] righe) where T : childForm
        {
            // New acts on the active list, so the caller must open the matching list first; IsType
            // fails if another form appears.
            _principale.EseguiPulsante("newToolStripButton");
            T f = Assert.IsType<T>(_principale.ActiveMdiChild);
            ToolStrip dett = (ToolStrip)Controllo(f, "toolStripDett");
            foreach (var r in righe)
            {
                dett.Items["newtoolStripDett"].PerformClick();
                Controllo(f, "causale").Text = r.Item1;
                Controllo(f, "competenzacapitoli").Text = Codice(r.Item2);
                Controllo(f, "competenza").Text = r.Item3.ToString();
                // Setting Text from code moves no focus, so the LostFocus handler never runs and
                // the row total must be written here.
                Controllo(f, "totale").Text = r.Item3.ToString();
                dett.Items["savetoolStripDett"].PerformClick();
            }
            // A detail save that was refused leaves fewer grid rows than tuples; the messages then
            // show the reason.
            Assert.True(righe.Length == ((DataGridView)Controllo(f, "DgvDett")).Rows.Count, string.Join(" | ", m.Testi));
            return f;
        }

        /// <summary>
        /// Code of a chapter by id, trimmed; it is used both to fill the chapter field and to build
        /// the expected shortage message.
        /// </summary>
        private static string Codice(int idCapitolo)
        {
            return Lettura.GetDatiTable("Codice", "PianoContiFin", "IdPianoContiFin = @IdPianoContiFin", "", BilancioTests.Parametri("@IdPianoContiFin", idCapitolo)).Tables[0].Rows[0][0].ToString().Trim();
        }

        /// <summary>
        /// Searches nested containers too and returns the first match; an unknown name throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static Control Controllo(Form f, string nome)
        {
            return f.Controls.Find(nome, true)[0];
        }
    }
}
