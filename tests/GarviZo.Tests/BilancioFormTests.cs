/*
 * Drives the Varianti al bilancio and Conto economico/stato patrimoniale forms the way a user
 * would, starting from the frmGrid lists opened from the main form's function tree. Each test uses
 * the shared helpers of BilancioTests (Sessione, PianoConti, Sql, Leggi) to set up an exercise
 * year of its own. It then fills the form's controls by name, saves or clicks buttons, and checks
 * both the database rows and the last message captured by Messaggi. Capitoli must run after
 * Sessione, because it needs the entity id that Sessione returns.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static GarviZo.Tests.BilancioTests;

namespace GarviZo.Tests
{
    // Bilancio: varianti al bilancio e conto economico/stato patrimoniale aperti dalle
    // liste di frmGrid, come li apre l'utente. Ogni test lavora su un esercizio tutto suo.
    public class BilancioFormTests
    {
        // Apre la lista della voce dall'albero e restituisce la griglia
        private static frmGrid Lista(FrmPrincipale principale, string voce)
        {
            // Opening a tree node adds the list as an MDI child. Single throws if no frmGrid, or
            // more than one, is open, so each test opens only one list.
            principale.ApriNodo(Nodo(principale, voce));
            return (frmGrid)principale.MdiChildren.Single(x => x is frmGrid);
        }

        private static DataGridView Griglia(Form f)
        {
            // Lists keep their rows in dataGridView1 and detail forms keep theirs in DGVDettaglio.
            // Find searches nested controls, and [0] throws if the name is absent.
            return (DataGridView)f.Controls.Find(f is frmGrid ? "dataGridView1" : "DGVDettaglio", true)[0];
        }

        /// <summary>
        /// Adds one detail row to a variant, with competence and cash given the same amounts.
        /// Either amount may be an empty string, so a row can hold only a decrease or only an
        /// increase.
        /// </summary>
        private static void Riga(FrmVariantialBilancio f, string capitolo, string compPiu, string compMeno)
        {
            f.Controls.Find("capitolo", true)[0].Text = capitolo;
            f.Controls.Find("competenzapiù", true)[0].Text = compPiu;
            f.Controls.Find("competenzameno", true)[0].Text = compMeno;
            // Cash fields copy the competence values, so the cash columns of DatiContabiliFin are
            // expected to move by the same amounts.
            f.Controls.Find("cassapiù", true)[0].Text = compPiu;
            f.Controls.Find("cassameno", true)[0].Text = compMeno;
            ((Button)f.Controls.Find("btnAggiungi", true)[0]).PerformClick();
        }

        // Piano dei conti delle uscite con le previsioni del mese aperto: 1000 sul primo capitolo,
        // 500 sul secondo
        private static int[] Capitoli(int esercizio, int ente, int mese)
        {
            // Of the ids in PianoConti order, id[2] is capitolo 91001 and id[3] is 91002 of mastro
            // U.
            int[] id = PianoConti(esercizio, ente, "U");
            Sql("Insert into DatiContabiliFin (Esercizio, Mese, Mastro, IdPianoContiFin, PrevisioniIniziali, PrevisioniInizialiCassa) values (@Esercizio, @Mese, 'U', @IdPianoContiFin, 1000, 1000)", "@Esercizio", esercizio, "@Mese", mese, "@IdPianoContiFin", id[2]);
            Sql("Insert into DatiContabiliFin (Esercizio, Mese, Mastro, IdPianoContiFin, PrevisioniIniziali, PrevisioniInizialiCassa) values (@Esercizio, @Mese, 'U', @IdPianoContiFin, 500, 500)", "@Esercizio", esercizio, "@Mese", mese, "@IdPianoContiFin", id[3]);
            // The summary row of the mastro holds the sum of the two chapters: 1000 + 500 = 1500.
            Sql("Insert into DatiRiepilogoFin (Esercizio, Mastro, Mese, IdEnte, PrevisioniIniziali, PrevisioniInizialiCassa) values (@Esercizio, 'U', @Mese, @IdEnte, 1500, 1500)", "@Esercizio", esercizio, "@Mese", mese, "@IdEnte", ente);
            return id;
        }

        /// <summary>
        /// A transfer of 200 from U91001 to U91002 is saved first, which must leave the forecasts
        /// unchanged, and only then consolidated from the list's context menu.
        /// </summary>
        [Fact]
        public void Variante_SpostaUnImportoTraDueCapitoliESoloConsolidataCambiaLePrevisioni()
        {
            // Messaggi exposes the message texts shown during the test through Testi and Ultimo.
            // The asserts read them to check refusals and to explain failed saves.
            using (Messaggi m = new Messaggi())
            {
                int ente = Sessione(new DateTime(2096, 5, 10));
                // The month passed here, 5, is the month of the session, so the rows written are
                // those of the open month.
                int[] id = Capitoli(2096, ente, 5);

                FrmPrincipale principale = new FrmPrincipale();
                principale.Show();
                frmGrid lista = Lista(principale, "Varianti al bilancio");
                lista.NuovoRecord();
                FrmVariantialBilancio f = (FrmVariantialBilancio)principale.MdiChildren.Single(x => x is FrmVariantialBilancio);
                f.Controls.Find("note", true)[0].Text = "storno dal primo al secondo capitolo";
                // A decrease of 200 on the first chapter and an increase of 200 on the second
                // leave a competence balance of 0. This is shown as 0,00 because Sessione sets the
                // it-IT culture.
                Riga(f, "U91001", "", "200");
                Riga(f, "U91002", "200", "");
                Assert.Equal("0,00", f.Controls.Find("quadraturaCompetenza", true)[0].Text);
                f.Salva();
                // A successful save is expected to close the form. When it stays open, the joined
                // messages become the assert's failure text.
                Assert.True(f.IsDisposed, string.Join(" | ", m.Testi));

                // The header must hold the increase total (200) and a null consolidation date.
                DataTable testa = Leggi("IdVarianteBil, [UsciteCompVarPiù], UsciteCompVarMeno, DataConsolidamento", "TestaVariantiBilancio", "Esercizio = 2096 and IdEnte = @IdEnte", "@IdEnte", ente);
                Assert.Single(testa.Rows);
                Assert.Equal(200m, Convert.ToDecimal(testa.Rows[0]["UsciteCompVarPiù"]));
                Assert.Equal(DBNull.Value, testa.Rows[0]["DataConsolidamento"]);
                Assert.Equal(2, Leggi("IdDettVarianteBil", "DettaglioVariantiBilancio", "IdVarianteBil = @IdVarianteBil", "@IdVarianteBil", testa.Rows[0]["IdVarianteBil"]).Rows.Count);
                // salvata ma non consolidata: le previsioni non cambiano
                Assert.Equal(0m, Convert.ToDecimal(Leggi("VariazioniPrevisioniMeno", "DatiContabiliFin", "Mese = 5 and IdPianoContiFin = @IdPianoContiFin", "@IdPianoContiFin", id[2]).Rows[0][0]));

                // la lista si e' aggiornata: consolidamento dal menu della riga
                Assert.Equal(1, Griglia(lista).Rows.Count);
                // The context-menu action acts on the selected row, so the row is selected before
                // the item is clicked.
                Griglia(lista).Rows[0].Selected = true;
                ToolStripItem consolida = null;
                // consolida stays null if no menu item has this exact text, and PerformClick below
                // would then throw.
                foreach (ToolStripItem voce in Griglia(lista).ContextMenuStrip.Items)
                    if (voce.Text == "Consolidamento Variante al Bilancio")
                        consolida = voce;
                consolida.PerformClick();
                // Consolidation reopens the same variant form, and saving it applies the variant
                // to the chapter data.
                FrmVariantialBilancio c = (FrmVariantialBilancio)principale.MdiChildren.Single(x => x is FrmVariantialBilancio);
                c.Salva();
                Assert.True(c.IsDisposed, string.Join(" | ", m.Testi));

                DataTable primo = Leggi("[VariazioniPrevisioniPiù], VariazioniPrevisioniMeno, VariazioniPrevisioniCassaMeno", "DatiContabiliFin", "Mese = 5 and IdPianoContiFin = @IdPianoContiFin", "@IdPianoContiFin", id[2]);
                DataTable secondo = Leggi("[VariazioniPrevisioniPiù], VariazioniPrevisioniMeno, [VariazioniPrevisioniCassaPiù]", "DatiContabiliFin", "Mese = 5 and IdPianoContiFin = @IdPianoContiFin", "@IdPianoContiFin", id[3]);
                // The first chapter gets 200 as a competence decrease and 200 as a cash decrease,
                // with 0 as increase. The second chapter mirrors it with 200 as competence
                // increase and 200 as cash increase.
                Assert.Equal(new decimal[] { 0, 200, 200 }, primo.Rows[0].ItemArray.Select(Convert.ToDecimal).ToArray());
                Assert.Equal(new decimal[] { 200, 0, 200 }, secondo.Rows[0].ItemArray.Select(Convert.ToDecimal).ToArray());
                DataTable riepilogo = Leggi("[VariazioniPrevisioniPiù], VariazioniPrevisioniMeno", "DatiRiepilogoFin", "Esercizio = 2096 and Mese = 5 and Mastro = 'U' and IdEnte = @IdEnte", "@IdEnte", ente);
                // Both chapters belong to mastro U, so the summary row receives both the +200 and
                // the −200.
                Assert.Equal(new decimal[] { 200, 200 }, riepilogo.Rows[0].ItemArray.Select(Convert.ToDecimal).ToArray());
                // The month of consolidation recorded is the open month of the session, 5.
                Assert.Equal(5, Convert.ToInt32(Leggi("MeseConsolidamento", "TestaVariantiBilancio", "IdVarianteBil = @IdVarianteBil", "@IdVarianteBil", testa.Rows[0]["IdVarianteBil"]).Rows[0][0]));

                // una variante consolidata non si consolida di nuovo
                Griglia(lista).Rows[0].Selected = true;
                // A second consolidation of the same row must be refused with a message, and no
                // variant form may stay open.
                consolida.PerformClick();
                Assert.Equal("Variante già consolidata", m.Ultimo);
                Assert.DoesNotContain(principale.MdiChildren, x => x is FrmVariantialBilancio && !x.IsDisposed);
                principale.Dispose();
            }
        }

        /// <summary>
        /// The second chapter is blocked and holds 500, so a decrease of 600 on it is refused. The
        /// variant left is +300 only, and it cannot be saved because it does not balance.
        /// </summary>
        [Fact]
        public void Variante_NonQuadrataRifiutataEOltreLaDisponibilitaBloccataNonEntra()
        {
            using (Messaggi m = new Messaggi())
            {
                int ente = Sessione(new DateTime(2097, 5, 10));
                int[] id = Capitoli(2097, ente, 5);
                // The block is set on both competence and cash allocation, for U91002 only.
                Sql("Update DatiContabiliFin set SeBloccatoStanziamento = 1, SeBloccatoStanziamentoCassa = 1 where IdPianoContiFin = @IdPianoContiFin", "@IdPianoContiFin", id[3]);

                FrmPrincipale principale = new FrmPrincipale();
                principale.Show();
                Lista(principale, "Varianti al bilancio").NuovoRecord();
                FrmVariantialBilancio f = (FrmVariantialBilancio)principale.MdiChildren.Single(x => x is FrmVariantialBilancio);
                f.Controls.Find("note", true)[0].Text = "solo un aumento";
                Riga(f, "U91001", "300", "");
                // il secondo capitolo ha 500 e il blocco dello stanziamento: 600 in meno non entra
                Riga(f, "U91002", "", "600");
                // 500 − 600 = −100, which is the availability quoted in the refusal.
                Assert.Contains("la variante porta la disponibilità di competenza a -100,00", m.Ultimo);
                // Only the +300 row on U91001 is in the detail grid, so the refused row was not
                // added.
                Assert.Equal(1, Griglia(f).Rows.Count);

                f.Salva();
                // The detail nets to +300, not 0, so Salva refuses and the form stays open with
                // nothing written.
                Assert.Equal("Attenzione, variante non quadrata", m.Ultimo);
                Assert.False(f.IsDisposed);
                Assert.Empty(Leggi("IdVarianteBil", "TestaVariantiBilancio", "Esercizio = 2097").Rows);
                principale.Dispose();
            }
        }

        /// <summary>
        /// A new account is added under a group of the economic plan, and a formula linking it to a
        /// budget chapter is saved. A formula with two references is refused, and booking writes
        /// the chapter's amount into the account.
        /// </summary>
        [Fact]
        public void ContoEconomico_VoceConFormulaSulCapitoloSalvataEContabilizzata()
        {
            using (Messaggi m = new Messaggi())
            {
                int ente = Sessione(new DateTime(2098, 5, 10));
                int[] id = Capitoli(2098, ente, 5);
                // The group row, CodificaConto E and Gruppo B, is the only PianoContiPatrEcon row
                // for the exercise, so Rows[0] below reads its id.
                Sql("Insert into PianoContiPatrEcon (Esercizio, IdEnte, CodificaConto, TipoConto, Gruppo, Descrizione, FlagStampa) values (2098, @IdEnte, 'E', 'C', 'B', 'COSTI DELLA PRODUZIONE', 1)", "@IdEnte", ente);
                string gruppo = Leggi("IdPatrEcon", "PianoContiPatrEcon", "Esercizio = 2098").Rows[0][0].ToString();
                // The group's data row sits next to the group in the list that opens below.
                Sql("Insert into DatiContabiliPatrimEcon (IdPatrEcon, Esercizio) values (@IdPatrEcon, 2098)", "@IdPatrEcon", int.Parse(gruppo));

                FrmPrincipale principale = new FrmPrincipale();
                principale.Show();
                frmGrid lista = Lista(principale, "Conto economico/stato patrimoniale");
                // apriInModifica opens the selected row, here the group just written.
                Griglia(lista).Rows[0].Selected = true;
                lista.apriInModifica();
                FrmPianoContiEconomicoStatoPatrimoniale f = (FrmPianoContiEconomicoStatoPatrimoniale)principale.MdiChildren.Single(x => x is FrmPianoContiEconomicoStatoPatrimoniale);

                // conto nuovo sotto il gruppo selezionato
                ((Button)f.Controls.Find("btnNuovo", true)[0]).PerformClick();
                // A new account starts with the group of the row the form was opened on.
                Assert.Equal("B", f.Controls.Find("gruppo", true)[0].Text);
                f.Controls.Find("conto", true)[0].Text = "7";
                f.Controls.Find("descrizione", true)[0].Text = "PER SERVIZI";
                f.Salva();
                DataTable conto = Leggi("IdPatrEcon, CodificaConto, TipoConto, Descrizione", "PianoContiPatrEcon", "Esercizio = 2098 and Conto = 7");
                Assert.Single(conto.Rows);
                // The account inherits the CodificaConto of its group, E. Trim allows for padding
                // in a fixed-width column.
                Assert.Equal("E", conto.Rows[0]["CodificaConto"].ToString().Trim());
                int idConto = Convert.ToInt32(conto.Rows[0]["IdPatrEcon"]);

                // formula: previsioni iniziali del primo capitolo
                ((ComboBox)f.Controls.Find("rifBilancio", true)[0]).SelectedValue = id[2].ToString();
                f.Controls.Find("formula", true)[0].Text = "+01";
                ((Button)f.Controls.Find("btnSalvaFormula", true)[0]).PerformClick();
                DataTable formula = Leggi("IdPianoContiFin, Formula, Segno", "LnkPianoContiPatrEconFin", "IdPatrEcon = @IdPatrEcon", "@IdPatrEcon", idConto);
                Assert.Single(formula.Rows);
                Assert.Equal(id[2], Convert.ToInt32(formula.Rows[0]["IdPianoContiFin"]));
                Assert.Equal("+01", formula.Rows[0]["Formula"].ToString().Trim());
                // The grid of formulas shows the one link just saved. The pattern match yields 0
                // if the control is not a DataGridView.
                Assert.Equal(1, f.Controls.Find("DGVFormule", true)[0] is DataGridView g ? g.Rows.Count : 0);

                // due riferimenti nella stessa formula: rifiutata
                ((ComboBox)f.Controls.Find("rifBilancio", true)[0]).SelectedValue = id[3].ToString();
                ((ComboBox)f.Controls.Find("rifECSP", true)[0]).SelectedValue = gruppo;
                ((Button)f.Controls.Find("btnSalvaFormula", true)[0]).PerformClick();
                // A formula that holds both a budget chapter and an economic account is refused,
                // and the stored links stay at one.
                Assert.Equal("Nella costruzione della formula è possibile selezionare un solo riferimento", m.Ultimo);
                Assert.Single(Leggi("IdLnkPatrEcon", "LnkPianoContiPatrEconFin", "IdPatrEcon = @IdPatrEcon", "@IdPatrEcon", idConto).Rows);

                ((Button)f.Controls.Find("btnContabilizza", true)[0]).PerformClick();
                Assert.Equal("Contabilizzazione eseguita con successo", m.Ultimo);
                // Booking writes 1000, which is the PrevisioniIniziali of U91001 set by Capitoli.
                Assert.Equal(1000m, Convert.ToDecimal(Leggi("ImpoEsercizioAtt", "DatiContabiliPatrimEcon", "IdPatrEcon = @IdPatrEcon", "@IdPatrEcon", idConto).Rows[0][0]));
                principale.Dispose();
            }
        }
    }
}
