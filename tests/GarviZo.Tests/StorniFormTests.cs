/*
 * Drives the storno and annulment forms through the main window as a user would. Each test builds
 * its movements through the entity classes and SQL, then opens a list from the tree and picks a
 * row and a context-menu item or the new button. It then fills the form, calls Salva and checks
 * the rows and amounts left in the database. xUnit builds one instance per test, so each test gets
 * a fresh main window from the constructor and closes it, with the print timer, in Dispose. Texts
 * gathered by the Messaggi scope are used to assert rejections and as the failure text of the
 * assertions.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataAccessTier;
using DataEntityThier;
using Xunit;
using static GarviZo.Tests.BilancioTests;

namespace GarviZo.Tests
{
    // Storni dai form, come li usa l'utente: storno di parte di un impegno e annullamento di
    // un residuo dal menu della lista "Accertamenti/impegni ordinari", partite di giro a
    // compensazione dalla loro voce dell'albero
    public class StorniFormTests : IDisposable
    {
        /// <summary>
        /// Shared reader for the checks: GetDatiTable takes columns, from clause, where clause, an
        /// order clause (empty here) and parameters, and the rows are read from Tables[0].
        /// </summary>
        private static readonly GetTable Lettura = new GetTable();
        private readonly FrmPrincipale _principale;
        /// <summary>
        /// Timer returned by Sessione.ChiudiStampe, kept so Dispose can stop it before the main
        /// window closes.
        /// </summary>
        private readonly Timer _stampa = Sessione.ChiudiStampe();

        public StorniFormTests()
        {
            // A fresh window per test means MdiChildren holds only forms opened by that test,
            // which is what lets the Single() lookups below find the form.
            _principale = Sessione.Apri();
        }

        public void Dispose()
        {
            _stampa.Stop();
            _principale.Close();
        }

        /// <summary>
        /// An impegno of 500 sits on a chapter of 1000. A storno of 600 exceeds the remainder, so
        /// it is refused, the form stays open and no storno row is written. A storno of 200 saves
        /// and closes the form, leaving 500 - 200 = 300 both as the impegno's remaining competence
        /// and as the chapter's MovimentiStanziatiDef.
        /// </summary>
        [Fact]
        public void StornoImpegno_DalMenuDellaLista_OltreLaRimanenzaRifiutato_ParteAbbassaImpegnoECapitolo()
        {
            int cap = MovimentiTests.CreaCapitolo("U", 1000);
            int idAccImp = Impegno(cap, 500);

            using (var m = new Messaggi())
            {
                VoceDelMenu(Lista("Accertamenti/impegni ordinari"), idAccImp, "Storno Accertamento/Impegno ordinario");
                var f = _principale.MdiChildren.OfType<FrmStornoAccertamentiImpegniOrdinari>().Single();

                // 600 is above the 500 still on the impegno, so Salva must refuse it.
                ImportoRiga(f, 600);
                f.Salva();
                Assert.Contains(m.Testi, t => t.StartsWith("Storno imponibile maggiore della rimanenza"));
                Assert.False(f.IsDisposed);
                // The refusal must not have written any storno header for this impegno.
                Assert.Empty(Lettura.GetDatiTable("IdAccImpStorno", "AccertamentiImpegniStorno", "IdAccImp = @IdAccImp", "", Parametri("@IdAccImp", idAccImp)).Tables[0].Rows);

                ImportoRiga(f, 200);
                // The gathered messages become the assertion text, so a failed save shows why it
                // failed.
                Assert.True(f.Salva(), string.Join(" | ", m.Testi));
                Assert.True(f.IsDisposed, string.Join(" | ", m.Testi));
            }

            // Joins header and detail of the storno just written; the detail total is stored as a
            // negative amount.
            DataRow storno = Lettura.GetDatiTable("S.TipoMovimento, D.Totale", "AccertamentiImpegniStorno S Inner Join DettaglioAccertamentiImpegniStorno D On D.IdAccImpStorno = S.IdAccImpStorno",
                "S.IdAccImp = @IdAccImp", "", Parametri("@IdAccImp", idAccImp)).Tables[0].Rows[0];
            Assert.Equal("SI", storno["TipoMovimento"].ToString().Trim());
            Assert.Equal(-200m, Convert.ToDecimal(storno["Totale"]));
            Assert.Equal(300m, MovimentiTests.Importo("RimanenzaCompetenza", "DettaglioAccertamentiImpegni", "IdAccImp = @IdAccImp", "@IdAccImp", idAccImp));
            Assert.Equal(300m, MovimentiTests.Importo("MovimentiStanziatiDef", "DatiContabiliFin", "IdPianoContiFin = @IdPianoContiFin And Mese = @Mese", "@IdPianoContiFin", cap));
        }

        /// <summary>
        /// Two impegni of 100 and 400 sit on the same chapter. The 400 one becomes a residue: its
        /// header moves to the previous year, it gets a link into this year, the chapter's residue
        /// fields are set to 400 and the previous year is closed. Annulling the competence impegno
        /// is refused without opening the form. For the residue, the form shows 400,00 and saving
        /// deletes header, detail and link and brings both residue fields from 400 to 0.
        /// </summary>
        [Fact]
        public void AnnullamentoResiduo_DalMenuDellaLista_CancellaIlMovimentoEAbbassaIResidui_DiCompetenzaRifiutato()
        {
            int anno = DateTime.Today.Year;
            int cap = MovimentiTests.CreaCapitolo("U", 1000);
            int idCompetenza = Impegno(cap, 100);
            int idResiduo = Impegno(cap, 400);
            // L'impegno dell'anno prima riportato a residuo in questo esercizio (come lo lascia il
            // riaccertamento: testata dell'anno prima, capitoli e collegamento nell'esercizio
            // nuovo), con l'esercizio precedente chiuso
            Sql("Update AccertamentiImpegni Set Esercizio = @Esercizio Where IdAccImp = @IdAccImp", "@Esercizio", anno - 1, "@IdAccImp", idResiduo);
            Sql("Insert Into LinkEserciziAccimp (EsercizioPrec, EsercizioNew, IdAccimpNew) Values (@EsercizioPrec, @EsercizioNew, @IdAccImp)", "@EsercizioPrec", anno - 1, "@EsercizioNew", anno, "@IdAccImp", idResiduo);
            // Residue fields set by hand to the 400 of the residue impegno, so the annulment can
            // be seen bringing them back to zero.
            Sql("Update DatiContabiliFin Set InizialeResidui = 400, StanziatoResiduiDef = 400 Where IdPianoContiFin = @IdPianoContiFin And Mese = @Mese", "@IdPianoContiFin", cap, "@Mese", MovimentiTests.Mese());
            // Closes the previous year with its 31 December as the closing date.
            Sql("Update EsercizioContabile Set DataChiusura = @DataChiusura Where Esercizio = @Esercizio", "@DataChiusura", new DateTime(anno - 1, 12, 31), "@Esercizio", anno - 1);

            using (var m = new Messaggi())
            {
                frmGrid lista = Lista("Accertamenti/impegni ordinari");
                VoceDelMenu(lista, idCompetenza, "Annullamento Acc/Imp esercizi prec.");
                // The competence impegno is rejected with this message, and no annulment form is
                // opened.
                Assert.Equal("Impossibile annullare un movimento di competenza", m.Ultimo);
                Assert.DoesNotContain(_principale.MdiChildren, x => x is FrmAnnullamentoAccImpResidui);

                VoceDelMenu(lista, idResiduo, "Annullamento Acc/Imp esercizi prec.");
                var f = _principale.MdiChildren.OfType<FrmAnnullamentoAccImpResidui>().Single();
                // The form shows the whole residue, 400, written with a decimal comma.
                Assert.Equal("400,00", Controllo(f, "totalemovimento").Text);
                Assert.True(f.Salva(), string.Join(" | ", m.Testi));
                Assert.True(f.IsDisposed, string.Join(" | ", m.Testi));
            }

            Assert.Empty(Lettura.GetDatiTable("IdAccImp", "AccertamentiImpegni", "IdAccImp = @IdAccImp", "", Parametri("@IdAccImp", idResiduo)).Tables[0].Rows);
            Assert.Empty(Lettura.GetDatiTable("IdDettAccImp", "DettaglioAccertamentiImpegni", "IdAccImp = @IdAccImp", "", Parametri("@IdAccImp", idResiduo)).Tables[0].Rows);
            Assert.Empty(Lettura.GetDatiTable("IdLinkEserciziAccImp", "LinkEserciziAccimp", "IdAccimpNew = @IdAccImp", "", Parametri("@IdAccImp", idResiduo)).Tables[0].Rows);
            Assert.Equal(0m, MovimentiTests.Importo("InizialeResidui", "DatiContabiliFin", "IdPianoContiFin = @IdPianoContiFin And Mese = @Mese", "@IdPianoContiFin", cap));
            Assert.Equal(0m, MovimentiTests.Importo("StanziatoResiduiDef", "DatiContabiliFin", "IdPianoContiFin = @IdPianoContiFin And Mese = @Mese", "@IdPianoContiFin", cap));
            // L'impegno di competenza resta
            Assert.Single(Lettura.GetDatiTable("IdAccImp", "AccertamentiImpegni", "IdAccImp = @IdAccImp", "", Parametri("@IdAccImp", idCompetenza)).Tables[0].Rows);
        }

        /// <summary>
        /// Three mandates of 1000 on the same chapter each produce a ritenuta reversale, two of 200
        /// and one of 150. The third mandate is reversed whole, giving a storno of its 200
        /// ritenuta. Pairing that storno with the 150 reversale is refused because the amounts
        /// differ, and the form stays open. Pairing it with the first 200 reversale saves exactly
        /// one compensation row linking the two.
        /// </summary>
        [Fact]
        public void PartiteGiroCompensazione_DallAlbero_AbbinaReversaleEStornoDiRitenuta_ImportiDiversiRifiutati()
        {
            int cap = MovimentiTests.CreaCapitolo("U", 3000);
            // Ritenute go to an income (E) chapter created with 0 as its amount.
            int capRitenuta = MovimentiTests.CreaCapitolo("E", 0);
            // Reversale di ritenuta di 200 (positiva) e di 150, storno di 200 di un'altra
            int idReversale = Ritenuta(MandatoConRitenuta(cap, capRitenuta, 1000, 200));
            int idReversaleDiversa = Ritenuta(MandatoConRitenuta(cap, capRitenuta, 1000, 150));
            int idStorno = StornoConRitenuta(MandatoConRitenuta(cap, capRitenuta, 1000, 200), capRitenuta);

            using (var m = new Messaggi())
            {
                // Opens the compensation list so the toolbar's new button creates a
                // FrmPartiteGiroCompensazione.
                Lista("Partite di giro a compensazione");
                _principale.EseguiPulsante("newToolStripButton");
                var f = _principale.MdiChildren.OfType<FrmPartiteGiroCompensazione>().Single();
                ((ComboBox)Controllo(f, "cboStornoReversale")).SelectedValue = idStorno;
                ((ComboBox)Controllo(f, "cboReversale")).SelectedValue = idReversaleDiversa;
                f.Salva();
                Assert.Equal("Gli importi dei movimenti selezionati sono diversi", m.Ultimo);
                Assert.False(f.IsDisposed);

                ((ComboBox)Controllo(f, "cboReversale")).SelectedValue = idReversale;
                f.Salva();
                Assert.True(f.IsDisposed, string.Join(" | ", m.Testi));
            }

            // Exactly one pairing must exist for the storno, pointing at the 200 reversale.
            DataTable abbinate = Lettura.GetDatiTable("IdReversale", "ProvvedimentiCompensazionePartiteGiro", "IdReversaleStorno = @IdReversaleStorno", "", Parametri("@IdReversaleStorno", idStorno)).Tables[0];
            Assert.Single(abbinate.Rows);
            Assert.Equal(idReversale, Convert.ToInt32(abbinate.Rows[0][0]));
        }

        // ---------------------------------------------------------------- preparazione

        // Un impegno di una riga sul capitolo, scritto dall'entità come lo salva il form
        private static int Impegno(int idCapitolo, decimal importo)
        {
            // Builds a one-row detail grid on the chapter and saves an "I" header through
            // AccertamentiImpegni, with the header total equal to the row amount. The returned id
            // is used as the IdAccImp.
            DataGridView dgv = MovimentiTests.GrigliaAccImp();
            MovimentiTests.AggiungiRiga(dgv, "Servizio", importo, idCapitolo, 0, 0);
            return MovimentiTests.Salva(new AccertamentiImpegni(), MovimentiTests.Testata("I", dgv, importo), "AccertamentiImpegni");
        }

        // Un mandato da impegno con la ritenuta, come in MovimentiTests
        private static int MandatoConRitenuta(int idCapitolo, int idCapitoloRitenuta, decimal importo, decimal ritenuta)
        {
            // Each mandate gets its own impegno for the full amount. The ritenuta fields are added
            // as strings, as the form's Hashtable carries them. The mandate id returned is what
            // Ritenuta reads from.
            int idAccImp = Impegno(idCapitolo, importo);
            Hashtable item = MovimentiTests.TestataMandato(idAccImp, MovimentiTests.GrigliaMandatoDaImpegno(idAccImp), importo);
            item["ImpRitenuta"] = ritenuta.ToString();
            item["mIdCapitoloRitenuta"] = idCapitoloRitenuta.ToString();
            item["RitenutaCapitolo"] = "x";
            item["CausaleRitenuta"] = "Ritenuta d'acconto";
            item["AliquotaPercRitenutaFisc"] = "20";
            return MovimentiTests.SalvaMandato(item);
        }

        private static int Ritenuta(int idMandato)
        {
            // Reads, from the mandate's row, the id of the reversale generated for its ritenuta.
            return MovimentiTests.Intero("IdRevMandRitenuta", "ReversaliMandati", "IdRevMand = @IdRevMand", "@IdRevMand", idMandato);
        }

        // Storno dell'intero mandato con la sua ritenuta: restituisce lo storno della reversale
        private static int StornoConRitenuta(int idMandato, int idCapitoloRitenuta)
        {
            // Reads the ritenuta reversale and its detail for the mandate, then builds a storno of
            // the whole mandate total with the ritenuta fields pointing at that reversale. It
            // validates and generates the insert XML through StornoReversaliMandati and writes it
            // with ModifyTable. The new storno id comes from DictInt["table1"]; the value returned
            // is the IdRevMandRitenutaStorno stored on that storno.
            DataRow ritenuta = Lettura.GetDatiTable("R.IdRevMand, D.IdDettRevMand, D.IdDettAccImp, D.Competenza", "ReversaliMandati M Inner Join ReversaliMandati R On R.IdRevMand = M.IdRevMandRitenuta Inner Join DettaglioReversaliMandati D On D.IdRevMand = R.IdRevMand",
                "M.IdRevMand = @IdRevMand", "", Parametri("@IdRevMand", idMandato)).Tables[0].Rows[0];
            DataGridView righe = MovimentiTests.Griglia(q => q.ReversaliMandatiOrdinariPerStornoGridDetail(idMandato.ToString()));
            Hashtable item = MovimentiTests.TestataStornoMandato(idMandato, righe, MovimentiTests.Importo("Totale", "DettaglioReversaliMandati", "IdRevMand = @IdRevMand", "@IdRevMand", idMandato));
            // The ritenuta to reverse is the whole competence of the reversale's detail, and the
            // same amount is given as its remainder.
            item["ImpRitenuta"] = Convert.ToDecimal(ritenuta["Competenza"]).ToString();
            item["RimanenzaRitenuta"] = item["ImpRitenuta"];
            item["mIdMovRitenuta"] = ritenuta["IdRevMand"].ToString();
            item["mIdDettMovRitenuta"] = ritenuta["IdDettRevMand"].ToString();
            item["mIdDettAccImpRitenuta"] = ritenuta["IdDettAccImp"].ToString();
            item["mIdCapitoloRitenuta"] = idCapitoloRitenuta.ToString();
            string messaggio, campo;
            bool avviso;
            // controlloDati runs before generaXmlInsert, with its message as the assertion text.
            Assert.True(new StornoReversaliMandati().controlloDati(item, out messaggio, out campo, out avviso), messaggio);
            System.Xml.Linq.XDocument xml;
            Assert.True(new StornoReversaliMandati().generaXmlInsert(item, out xml, out messaggio), messaggio);
            DataInterface dati = new DataInterface();
            Assert.True(dati.ModifyTable(xml, Guid.Empty, "ReversaliMandatiStorno"));
            return MovimentiTests.Intero("IdRevMandRitenutaStorno", "ReversaliMandatiStorno", "IdRevMandStorno = @IdRevMandStorno", "@IdRevMandStorno", dati.DictInt["table1"]);
        }

        // Apre la lista della voce dall'albero
        private frmGrid Lista(string voce)
        {
            // Opens the tree node with that label; Single needs it to be the only grid open in
            // this test.
            _principale.ApriNodo(Nodo(_principale, voce));
            return _principale.MdiChildren.OfType<frmGrid>().Single();
        }

        // Seleziona la riga del movimento nella lista e sceglie la voce del menu contestuale
        private static void VoceDelMenu(frmGrid lista, int idMovimento, string voce)
        {
            // Finds the row by its IdMovimento cell, makes it current and the only selection, then
            // clicks the context-menu item with that exact text. First throws if the movement is
            // not listed; Single throws if the label is missing or repeated.
            DataGridView dgv = (DataGridView)Controllo(lista, "dataGridView1");
            DataGridViewRow riga = dgv.Rows.Cast<DataGridViewRow>().First(r => Convert.ToInt32(r.Cells["IdMovimento"].Value) == idMovimento);
            // The current cell must be a visible one, because DataGridView throws when set to a
            // hidden cell.
            dgv.CurrentCell = riga.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            dgv.ClearSelection();
            riga.Selected = true;
            dgv.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == voce).PerformClick();
        }

        // Doppio clic sulla prima riga del dettaglio, nuovo importo e conferma della riga
        private static void ImportoRiga(Form f, decimal importo)
        {
            DataGridView dett = (DataGridView)Controllo(f, "DgvDett");
            dett.CurrentCell = dett.Rows[0].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
            dett.Rows[0].Selected = true;
            // OnDoubleClick is protected, so it is invoked through reflection to raise the grid's
            // DoubleClick handlers, as a user's double click would.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dett, new object[] { EventArgs.Empty });
            // Competenza and totale receive the same amount before the row is confirmed with the
            // detail toolbar's save button.
            Controllo(f, "competenza").Text = importo.ToString();
            Controllo(f, "totale").Text = importo.ToString();
            ((ToolStrip)Controllo(f, "toolStripDett")).Items["savetoolStripDett"].PerformClick();
        }

        private static Control Controllo(Form f, string nome)
        {
            // Searches all nested controls; [0] throws if no control has that name.
            return f.Controls.Find(nome, true)[0];
        }
    }
}
