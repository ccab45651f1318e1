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
    // Issue 14-15 dai form, come li usa l'utente: storno di parte di un impegno e annullamento di
    // un residuo dal menu della lista "Accertamenti/impegni ordinari", partite di giro a
    // compensazione dalla loro voce dell'albero
    public class StorniFormTests : IDisposable
    {
        private static readonly GetTable Lettura = new GetTable();
        private readonly FrmPrincipale _principale;
        private readonly Timer _stampa = new Timer { Interval = 50 };

        public StorniFormTests()
        {
            _principale = Sessione.Apri();
            // Dopo il salvataggio lo storno apre (modale) la stampa del movimento: la chiude
            _stampa.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f is FrmDatiStampaMovimenti && f.Visible)
                        f.DialogResult = DialogResult.Cancel;
            };
            _stampa.Start();
        }

        public void Dispose()
        {
            _stampa.Stop();
            _principale.Close();
        }

        [Fact]
        public void StornoImpegno_DalMenuDellaLista_OltreLaRimanenzaRifiutato_ParteAbbassaImpegnoECapitolo()
        {
            int cap = MovimentiTests.CreaCapitolo("U", 1000);
            int idAccImp = Impegno(cap, 500);

            using (var m = new Messaggi())
            {
                VoceDelMenu(Lista("Accertamenti/impegni ordinari"), idAccImp, "Storno Accertamento/Impegno ordinario");
                var f = _principale.MdiChildren.OfType<FrmStornoAccertamentiImpegniOrdinari>().Single();

                ImportoRiga(f, 600);
                f.Salva();
                Assert.Contains(m.Testi, t => t.StartsWith("Storno imponibile maggiore della rimanenza"));
                Assert.False(f.IsDisposed);
                Assert.Empty(Lettura.GetDatiTable("IdAccImpStorno", "AccertamentiImpegniStorno", "IdAccImp = " + idAccImp, "").Tables[0].Rows);

                ImportoRiga(f, 200);
                Assert.True(f.Salva(), string.Join(" | ", m.Testi));
                Assert.True(f.IsDisposed, string.Join(" | ", m.Testi));
            }

            DataRow storno = Lettura.GetDatiTable("S.TipoMovimento, D.Totale", "AccertamentiImpegniStorno S Inner Join DettaglioAccertamentiImpegniStorno D On D.IdAccImpStorno = S.IdAccImpStorno",
                "S.IdAccImp = " + idAccImp, "").Tables[0].Rows[0];
            Assert.Equal("SI", storno["TipoMovimento"].ToString().Trim());
            Assert.Equal(-200m, Convert.ToDecimal(storno["Totale"]));
            Assert.Equal(300m, MovimentiTests.Importo("RimanenzaCompetenza", "DettaglioAccertamentiImpegni", "IdAccImp = " + idAccImp));
            Assert.Equal(300m, MovimentiTests.Importo("MovimentiStanziatiDef", "DatiContabiliFin", "IdPianoContiFin = " + cap + " And Mese = " + MovimentiTests.Mese()));
        }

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
            Sql("Update AccertamentiImpegni Set Esercizio = " + (anno - 1) + " Where IdAccImp = " + idResiduo,
                "Insert Into LinkEserciziAccimp (EsercizioPrec, EsercizioNew, IdAccimpNew) Values (" + (anno - 1) + ", " + anno + ", " + idResiduo + ")",
                "Update DatiContabiliFin Set InizialeResidui = 400, StanziatoResiduiDef = 400 Where IdPianoContiFin = " + cap + " And Mese = " + MovimentiTests.Mese(),
                "Update EsercizioContabile Set DataChiusura = '" + (anno - 1) + "-12-31' Where Esercizio = " + (anno - 1));

            using (var m = new Messaggi())
            {
                frmGrid lista = Lista("Accertamenti/impegni ordinari");
                VoceDelMenu(lista, idCompetenza, "Annullamento Acc/Imp esercizi prec.");
                Assert.Equal("Impossibile annullare un movimento di competenza", m.Ultimo);
                Assert.DoesNotContain(_principale.MdiChildren, x => x is FrmAnnullamentoAccImpResidui);

                VoceDelMenu(lista, idResiduo, "Annullamento Acc/Imp esercizi prec.");
                var f = _principale.MdiChildren.OfType<FrmAnnullamentoAccImpResidui>().Single();
                Assert.Equal("400,00", Controllo(f, "totalemovimento").Text);
                Assert.True(f.Salva(), string.Join(" | ", m.Testi));
                Assert.True(f.IsDisposed, string.Join(" | ", m.Testi));
            }

            Assert.Empty(Lettura.GetDatiTable("IdAccImp", "AccertamentiImpegni", "IdAccImp = " + idResiduo, "").Tables[0].Rows);
            Assert.Empty(Lettura.GetDatiTable("IdDettAccImp", "DettaglioAccertamentiImpegni", "IdAccImp = " + idResiduo, "").Tables[0].Rows);
            Assert.Empty(Lettura.GetDatiTable("IdLinkEserciziAccImp", "LinkEserciziAccimp", "IdAccimpNew = " + idResiduo, "").Tables[0].Rows);
            Assert.Equal(0m, MovimentiTests.Importo("InizialeResidui", "DatiContabiliFin", "IdPianoContiFin = " + cap + " And Mese = " + MovimentiTests.Mese()));
            Assert.Equal(0m, MovimentiTests.Importo("StanziatoResiduiDef", "DatiContabiliFin", "IdPianoContiFin = " + cap + " And Mese = " + MovimentiTests.Mese()));
            // L'impegno di competenza resta
            Assert.Single(Lettura.GetDatiTable("IdAccImp", "AccertamentiImpegni", "IdAccImp = " + idCompetenza, "").Tables[0].Rows);
        }

        // ---------------------------------------------------------------- preparazione

        // Un impegno di una riga sul capitolo, scritto dall'entità come lo salva il form
        private static int Impegno(int idCapitolo, decimal importo)
        {
            DataGridView dgv = MovimentiTests.GrigliaAccImp();
            MovimentiTests.AggiungiRiga(dgv, "Servizio", importo, idCapitolo, 0, 0);
            return MovimentiTests.Salva(new AccertamentiImpegni(), MovimentiTests.Testata("I", dgv, importo), "AccertamentiImpegni");
        }

        // Apre la lista della voce dall'albero
        private frmGrid Lista(string voce)
        {
            _principale.ApriNodo(Nodo(_principale, voce));
            return _principale.MdiChildren.OfType<frmGrid>().Single();
        }

        // Seleziona la riga del movimento nella lista e sceglie la voce del menu contestuale
        private static void VoceDelMenu(frmGrid lista, int idMovimento, string voce)
        {
            DataGridView dgv = (DataGridView)Controllo(lista, "dataGridView1");
            DataGridViewRow riga = dgv.Rows.Cast<DataGridViewRow>().First(r => Convert.ToInt32(r.Cells["IdMovimento"].Value) == idMovimento);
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
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dett, new object[] { EventArgs.Empty });
            Controllo(f, "competenza").Text = importo.ToString();
            Controllo(f, "totale").Text = importo.ToString();
            ((ToolStrip)Controllo(f, "toolStripDett")).Items["savetoolStripDett"].PerformClick();
        }

        private static Control Controllo(Form f, string nome)
        {
            return f.Controls.Find(nome, true)[0];
        }
    }
}
