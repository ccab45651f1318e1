/*
 * Issues payment orders and their reversals through FrmReversaliMandatiOrdinari and
 * FrmStornoReversaliMandatiOrdinari, opened the way the list grid opens them, then reads the
 * tables back with GetTable. The constructor opens the main window and starts a timer that deals
 * with the modal print dialog each save brings up. The timer cancels that dialog, or presses
 * btnElabora once when _elabora is set. EmettiMandato fills one detail row, saves the form and
 * returns the new IdRevMand. Riga builds the list row that Modifica reads, and Dispose stops the
 * timer before closing the main window. xUnit makes a new instance for each test, so _elabora
 * starts false.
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
    // Reversali/mandati e loro storni emessi dai form, aperti come li apre frmGrid
    // (NuovoRecord: Modalita "nuovo" e ShowNewForm; menu "Storno Reversale/Mandato ordinario":
    // Modalita "modifica", ShowNewForm e Modifica della riga)
    public class ReversaliMandatiFormTests : IDisposable
    {
        /// <summary>
        /// A single reader shared by all tests and helpers.
        /// </summary>
        private static readonly GetTable Lettura = new GetTable();
        private readonly FrmPrincipale _principale;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, and the modal dialog's message loop
        /// keeps pumping, so the handler can reach the dialog while Salva is blocked on it.
        /// </summary>
        private readonly Timer _stampa = new Timer { Interval = 50 };
        // la stampa si chiude con Annulla, o si stampa a video con "Stampa movimento"
        private bool _elabora;

        public ReversaliMandatiFormTests()
        {
            _principale = Sessione.Apri();
            // Dopo il salvataggio i form aprono (modale) la stampa del movimento: la chiude come
            // farebbe l'utente
            _stampa.Tick += (s, e) =>
            {
                // OpenForms is copied first, because closing or clicking a form can change the
                // collection during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f is FrmDatiStampaMovimenti && f.Visible && (string)f.Tag != "stampa")
                    {
                        // ancora aperta dopo "Stampa movimento": si chiude, e il test fallisce sulle sue verifiche
                        if (!_elabora || f.Tag != null)
                            f.DialogResult = DialogResult.Cancel;
                        else
                        {
                            // The tag marks the form while the click runs, so a tick arriving
                            // meanwhile skips it.
                            f.Tag = "stampa";
                            ((Button)Controllo(f, "btnElabora")).PerformClick();
                            // From here on the tag is not null, so a later tick that still finds
                            // this form visible cancels it.
                            f.Tag = "stampata";
                        }
                    }
            };
            // Started in the constructor, so the timer is already running when the first save
            // shows the dialog.
            _stampa.Start();
        }

        public void Dispose()
        {
            // Stopped before the main window closes, so no tick runs during shutdown.
            _stampa.Stop();
            _principale.Close();
        }

        [Fact]
        public void Mandato_DalForm_ScriveImpegnoEMandatoNumerato_RiapertoInVariazione()
        {
            int cap = MovimentiTests.CreaCapitolo("U", 1000);
            // The last order number before the test; the new order must take the next number.
            int ultimo = MovimentiTests.Intero("UltimoMandato", "EsercizioContabile", MovimentiTests.DoveEsercizio());

            int idMandato = EmettiMandato(cap, 300);

            // The join reaches the commitment the order drew on, so both movement types are
            // checked in one read.
            DataRow testa = Lettura.GetDatiTable("M.TipoMovimento, M.Numero, M.IdFormePagRisc, A.TipoMovimento As TipoAccImp", "ReversaliMandati M Inner Join AccertamentiImpegni A On A.IdAccImp = M.IdAccImp",
                "M.IdRevMand = @IdRevMand", "", BilancioTests.Parametri("@IdRevMand", idMandato)).Tables[0].Rows[0];
            Assert.Equal("M", testa["TipoMovimento"].ToString().Trim());
            Assert.Equal("I", testa["TipoAccImp"].ToString().Trim());
            Assert.Equal(ultimo + 1, Convert.ToInt32(testa["Numero"]));
            // La forma di pagamento predefinita proposta dal form
            Assert.Equal("1", testa["IdFormePagRisc"].ToString().Trim());
            // L'impegno diretto è esaurito dal mandato: tutto ordinato sul capitolo
            Assert.Equal(0m, MovimentiTests.Importo("RimanenzaCompetenza", "DettaglioAccertamentiImpegni D Inner Join ReversaliMandati M On M.IdAccImp = D.IdAccImp", "M.IdRevMand = @IdRevMand", "@IdRevMand", idMandato));
            // The whole 300 appears as ordered on the chapter for the month.
            Assert.Equal(300m, MovimentiTests.Importo("Ordinativi", "DatiContabiliFin", "IdPianoContiFin = @IdPianoContiFin And Mese = @Mese", "@IdPianoContiFin", cap));

            // Riaperto in variazione dalla riga della lista
            var f = new FrmReversaliMandatiOrdinari(false);
            // Set before ShowNewForm, as the grid's "Storno Reversale/Mandato ordinario" menu
            // does.
            f.GridChoice = "reversali/mandati ordinari";
            f.Modalita = "modifica";
            using (var m = new Messaggi())
            {
                Assert.True(_principale.ShowNewForm(f));
                // Modifica loads the order from the IdMovimento and TipoMovimento of the fake list
                // row.
                Assert.True(f.Modifica(Riga(idMandato, "M")), m.Ultimo);
            }
            Assert.Equal((ultimo + 1).ToString(), Controllo(f, "numero").Text.Trim());
            // The reopened order shows its single detail row.
            Assert.Single(((DataGridView)Controllo(f, "DgvDett")).Rows.Cast<DataGridViewRow>());
            f.Close();
        }

        // I comandi nuovi passano i valori come parametri: un testo con l'apostrofo e un importo
        // con i decimali tornano dal database come li ha scritti l'utente
        [Fact]
        public void Mandato_CausaleConApostrofoEImportoConDecimali_RilettiUguali()
        {
            int cap = MovimentiTests.CreaCapitolo("U", 5000);
            // An apostrophe in the text and two decimals in the amount, which must come back
            // unchanged.
            int idMandato = EmettiMandato(cap, 1234.56m, "Manutenzione dell'impianto d'allarme");
            DataRow riga = Lettura.GetDatiTable("Causale, Competenza, Totale", "DettaglioReversaliMandati", "IdRevMand = @IdRevMand", "", BilancioTests.Parametri("@IdRevMand", idMandato)).Tables[0].Rows[0];
            Assert.Equal("Manutenzione dell'impianto d'allarme", riga["Causale"]);
            Assert.Equal(1234.56m, Convert.ToDecimal(riga["Competenza"]));
            Assert.Equal(1234.56m, Convert.ToDecimal(riga["Totale"]));
        }

        [Fact]
        public void StornoMandato_DalForm_RestituisceLaRimanenzaAllImpegno()
        {
            int cap = MovimentiTests.CreaCapitolo("U", 1000);
            int idMandato = EmettiMandato(cap, 400);

            var f = new FrmStornoReversaliMandatiOrdinari(true, false);
            f.GridChoice = "reversali/mandati ordinari";
            f.Modalita = "modifica";
            using (var m = new Messaggi())
            {
                Assert.True(_principale.ShowNewForm(f));
                Assert.True(f.Modifica(Riga(idMandato, "M")), m.Ultimo);
                // La griglia propone la rimanenza dell'intero mandato
                Assert.Equal("400,00", Controllo(f, "totalemovimento").Text);
                Assert.True(f.Salva(), string.Join(" | ", m.Testi));
            }

            DataRow storno = Lettura.GetDatiTable("S.TipoMovimento, D.Totale", "ReversaliMandatiStorno S Inner Join DettaglioReversaliMandatiStorno D On D.IdRevMandStorno = S.IdRevMandStorno",
                "S.IdRevMand = @IdRevMand", "", BilancioTests.Parametri("@IdRevMand", idMandato)).Tables[0].Rows[0];
            Assert.Equal("SM", storno["TipoMovimento"].ToString().Trim());
            // The reversal total is stored as a negative amount, −400.
            Assert.Equal(-400m, Convert.ToDecimal(storno["Totale"]));
            // After the reversal the order has nothing left, the commitment gets the 400 back, and
            // the chapter's net orders return to 0.
            Assert.Equal(0m, MovimentiTests.Importo("RimanenzaCompetenza", "DettaglioReversaliMandati", "IdRevMand = @IdRevMand", "@IdRevMand", idMandato));
            Assert.Equal(400m, MovimentiTests.Importo("RimanenzaCompetenza", "DettaglioAccertamentiImpegni D Inner Join ReversaliMandati M On M.IdAccImp = D.IdAccImp", "M.IdRevMand = @IdRevMand", "@IdRevMand", idMandato));
            Assert.Equal(0m, MovimentiTests.Importo("Ordinativi", "DatiContabiliFin", "IdPianoContiFin = @IdPianoContiFin And Mese = @Mese", "@IdPianoContiFin", cap));
        }

        [Fact]
        public void MandatoNuovo_StampatoConLImpegnoDopoIlSalvataggio_FinestraPrincipaleDiNuovoAttiva()
        {
            int cap = MovimentiTests.CreaCapitolo("U", 1000);
            // This test lets the timer press "Stampa movimento" instead of cancelling.
            _elabora = true;
            // Viewers already open are noted, so Except finds the one this save opens.
            var aperti = Application.OpenForms.OfType<ReportThier.ReportViewer>().ToList();
            using (var m = new Messaggi())
            {
                EmettiMandato(cap, 250);
                Assert.DoesNotContain(m.Testi, t => t.Contains("DataType") || t.Contains("conflicting"));
            }
            // a video il mandato e l'impegno diretto collegato, uniti nella stessa stampa
            ReportThier.ReportViewer viewer = Application.OpenForms.OfType<ReportThier.ReportViewer>().Except(aperti).Single();
            DataTable movimenti = StampeTests.TabellaDelVisualizzatore(viewer, "Movimenti");
            // Sorted, so the order of the printed rows does not matter: the commitment "I" and the
            // order "M".
            Assert.Equal(new[] { "I", "M" }, movimenti.Rows.Cast<DataRow>().Select(r => r["TipoMovimento"].ToString().Trim()).OrderBy(t => t));
            viewer.Close();
            // chiusa la stampa (modale), la finestra principale riceve di nuovo i comandi
            var abilitata = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("IsEnabled", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
            Assert.True((bool)abilitata.Invoke(null, new object[] { _principale.Handle }));
        }

        // ---------------------------------------------------------------- preparazione

        // Un mandato diretto come lo emette l'utente dalla lista (NuovoRecord): riga di dettaglio
        // col pulsante nuovo, capitolo, causale e importo, conferma della riga, poi Salva
        private int EmettiMandato(int idCapitolo, decimal importo, string causale = "Servizio di prova")
        {
            // The form takes the chapter by code, so the code is read from the id.
            string codice = Lettura.GetDatiTable("Codice", "PianoContiFin", "IdPianoContiFin = @IdPianoContiFin", "", BilancioTests.Parametri("@IdPianoContiFin", idCapitolo)).Tables[0].Rows[0][0].ToString().Trim();
            var f = new FrmReversaliMandatiOrdinari(false);
            f.GridChoice = "reversali/mandati ordinari";
            f.Modalita = "nuovo";
            using (var m = new Messaggi())
            {
                Assert.True(_principale.ShowNewForm(f));
                ToolStrip dett = (ToolStrip)Controllo(f, "toolStripDett");
                // The detail toolbar's new button opens the row, and its save button confirms it
                // before Salva saves the whole form.
                dett.Items["newtoolStripDett"].PerformClick();
                Controllo(f, "causale").Text = causale;
                Controllo(f, "competenzacapitoli").Text = codice;
                // ToString uses the current culture, as text typed by a user would.
                Controllo(f, "competenza").Text = importo.ToString();
                Controllo(f, "totale").Text = importo.ToString();
                dett.Items["savetoolStripDett"].PerformClick();
                Assert.Single(((DataGridView)Controllo(f, "DgvDett")).Rows.Cast<DataGridViewRow>());
                Assert.True(f.Salva(), string.Join(" | ", m.Testi));
                // Salva can return true while still reporting a failure in a message, so these
                // messages are checked as well.
                Assert.DoesNotContain(m.Testi, t => t.StartsWith("Salvataggio non eseguito") || t.StartsWith("Impossibile"));
            }
            // The order is found through a detail row on the chapter; if several orders use the
            // chapter, the first row returned is taken.
            return Convert.ToInt32(Lettura.GetDatiTable("D.IdRevMand", "DettaglioReversaliMandati D", "D.IdPianoContiFinCompetenzaMov = @IdPianoContiFin", "", BilancioTests.Parametri("@IdPianoContiFin", idCapitolo)).Tables[0].Rows[0][0]);
        }

        private static Control Controllo(Form f, string nome)
        {
            return f.Controls.Find(nome, true)[0];
        }

        // La riga selezionata nella lista di frmGrid: IdMovimento e TipoMovimento
        private static DataGridViewRow Riga(int idMovimento, string tipo)
        {
            // A one-row table with the two columns Modifica reads from the row.
            DataTable dt = new DataTable();
            dt.Columns.Add("IdMovimento", typeof(int));
            dt.Columns.Add("TipoMovimento", typeof(string));
            dt.Rows.Add(idMovimento, tipo);
            Form lista = new Form();
            // With new-row entry turned off, Rows[0] is the data row.
            DataGridView dgv = new DataGridView { AllowUserToAddRows = false };
            lista.Controls.Add(dgv);
            // The grid is never shown, so it gets a BindingContext of its own; without one the
            // data source would not create rows.
            dgv.BindingContext = new BindingContext();
            dgv.DataSource = dt;
            return dgv.Rows[0];
        }
    }
}
