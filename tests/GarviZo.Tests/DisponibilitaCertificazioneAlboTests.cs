/*
 * Drives whole windows of the program. Each test opens a session for a date with Sessione and
 * seeds rows with Sql. It then opens a form by its tree label through FrmPrincipale.ApriNodo and
 * picks it from MdiChildren by type name. Its controls are found by name with Trova, and the
 * results are checked in the database, the form's grids and the files written. Sessione, Sql,
 * Leggi, Nodo and Messaggi come from BilancioTests; each test runs inside a Messaggi scope whose
 * Ultimo is compared with the expected message text.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using Xunit;
using static GarviZo.Tests.BilancioTests;

namespace GarviZo.Tests
{
    // Gestione delle disponibilità liquide, Certificazione Unica e importazione dei
    // moduli PDF dell'albo fornitori, aperti dall'albero della finestra principale
    public class DisponibilitaCertificazioneAlboTests
    {
        [Fact]
        public void DisponibilitaLiquide_GirocontoTraDueForme_CambiaEntrambiISaldi()
        {
            using (Messaggi m = new Messaggi())
            {
                // The session year and month 4 are used by every row seeded below and by Saldo.
                int ente = Sessione(new DateTime(2097, 4, 10));
                // Two active forms for that year: "1" is the default one and "C" is the second.
                Sql("Insert into TabellaFormePagamento (IdFormePagamento, Esercizio, Descrizione, IdEnte, SeAttiva, SePredefinita) values ('1', 2097, 'BANCA', @IdEnte, 1, 1)", "@IdEnte", ente);
                Sql("Insert into TabellaFormePagamento (IdFormePagamento, Esercizio, Descrizione, IdEnte, SeAttiva, SePredefinita) values ('C', 2097, 'CASSA', @IdEnte, 1, 0)", "@IdEnte", ente);
                // Zero-valued summary rows for mastro E and U in month 4.
                Sql("Insert into DatiRiepilogoFin (Esercizio, Mastro, Mese, IdEnte, Ordinativi) values (2097, 'E', 4, @IdEnte, 0)", "@IdEnte", ente);
                Sql("Insert into DatiRiepilogoFin (Esercizio, Mastro, Mese, IdEnte, Ordinativi) values (2097, 'U', 4, @IdEnte, 0)", "@IdEnte", ente);
                FrmPrincipale principale = new FrmPrincipale();
                principale.Show();
                principale.ApriNodo(Nodo(principale, "Gestione disponibilità liquide"));
                // The form is located by type name and cast to childForm, which exposes Salva.
                childForm f = (childForm)principale.MdiChildren.Single(x => x.GetType().Name == "FrmGestioneDisponibilitàLiquide");

                // saldo iniziale della banca, poi giroconto di 150 dalla banca alla cassa
                Movimento(f, "I", 0, "1", "Saldo iniziale banca", "1000");
                // Type "E" moves 150 from form "1" to form "C".
                Movimento(f, "E", "1", "C", "Prelievo per la cassa", "150");
                // la stessa forma da entrambe le parti e' rifiutata e non entra nel dettaglio
                Movimento(f, "E", "C", "C", "Giroconto errato", "10");
                // The rejected movement's message is the last one shown.
                Assert.Equal("Le forme di pagamento di partenza e di arrivo devono essere diverse", m.Ultimo);
                // Only the two valid movements reached the detail grid.
                Assert.Equal(2, Trova<DataGridView>(f, "DgvDett").Rows.Count);

                // Salva must return true before the stored balances are read.
                Assert.True(f.Salva());
                // 1000 was loaded and 150 moved out, so form "1" holds 1000 − 150 = 850 and form
                // "C" holds 150.
                Assert.Equal(850m, Saldo(ente, "1"));
                Assert.Equal(150m, Saldo(ente, "C"));
                DataTable movimenti = Leggi("IdFormePagamento, TipoMovimento, ImportoMovimento", "MovimentiFormePagamento", "Esercizio = 2097 and IdEnte = @IdEnte order by Id", "@IdEnte", ente);
                Assert.Equal(new[] { "1 I 1000,00", "1 M -150,00", "C M 150,00" },
                    movimenti.Rows.Cast<DataRow>().Select(r => r[0].ToString().Trim() + " " + r[1].ToString().Trim() + " " + Convert.ToDecimal(r[2]).ToString("0.00")).ToArray());
                // il form riporta i saldi per forma e il saldo finale
                DataGridView codici = Trova<DataGridView>(f, "dataGridCodici");
                // The grid's final balance for "C" matches the stored 150.
                Assert.Equal(150m, Convert.ToDecimal(codici.Rows.Cast<DataGridViewRow>().Single(r => r.Cells["Codice"].Value.ToString().Trim() == "C").Cells["SaldoFinale"].Value));
                // The overall final balance is 850 + 150 = 1000, because the transfer nets to
                // zero; the text uses a dot for thousands.
                Assert.Equal("1.000,00", Trova<TextBox>(f, "saldoFinale").Text);
                // The main window is disposed while still inside the Messaggi scope.
                principale.Dispose();
            }
        }

        // Lo storno di un mandato (totali negativi) restituisce alla forma cio' che il mandato le
        // aveva tolto: la griglia per forma concorda col riepilogo
        [Fact]
        public void DisponibilitaLiquide_StornoDiMandato_LaFormaRiaveLImportoStornato()
        {
            using (Messaggi m = new Messaggi())
            {
                int ente = Sessione(new DateTime(2081, 4, 10));
                DateTime data = new DateTime(2081, 4, 2);
                Sql("Insert into TabellaFormePagamento (IdFormePagamento, Esercizio, Descrizione, IdEnte, SeAttiva, SePredefinita) values ('1', 2081, 'BANCA', @IdEnte, 1, 1)", "@IdEnte", ente);
                // Month 4 summary: nothing in on E, 300 out on U.
                Sql("Insert into DatiRiepilogoFin (Esercizio, Mastro, Mese, IdEnte, OrdinatoCassa) values (2081, 'E', 4, @IdEnte, 0)", "@IdEnte", ente);
                // il mandato di 500 meno lo storno di 200
                Sql("Insert into DatiRiepilogoFin (Esercizio, Mastro, Mese, IdEnte, OrdinatoCassa) values (2081, 'U', 4, @IdEnte, 300)", "@IdEnte", ente);
                // A payment order of type M on form "1", dated within the session month.
                Sql("Insert into ReversaliMandati (Esercizio, TipoMovimento, Numero, IdEnte, DataEmissione, IdFormePagRisc) values (2081, 'M', 1, @IdEnte, @Data, '1')", "@IdEnte", ente, "@Data", data);
                object mandato = Leggi("IdRevMand", "ReversaliMandati", "Esercizio = 2081 and IdEnte = @IdEnte", "@IdEnte", ente).Rows[0][0];
                Sql("Insert into DettaglioReversaliMandati (IdRevMand, Causale, Competenza, Totale) values (@Id, 'FORNITURA', 500, 500)", "@Id", mandato);
                // The SM storno row points back to the order through IdRevMand; its detail total
                // is −200.
                Sql("Insert into ReversaliMandatiStorno (Esercizio, TipoMovimento, Numero, IdEnte, DataEmissione, IdFormePagRisc, IdRevMand) values (2081, 'SM', 1, @IdEnte, @Data, '1', @Id)",
                    "@IdEnte", ente, "@Data", data, "@Id", mandato);
                object storno = Leggi("IdRevMandStorno", "ReversaliMandatiStorno", "IdRevMand = @Id", "@Id", mandato).Rows[0][0];
                Sql("Insert into DettaglioReversaliMandatiStorno (IdRevMandStorno, Causale, Competenza, Totale) values (@Id, 'STORNO', -200, -200)", "@Id", storno);

                FrmPrincipale principale = new FrmPrincipale();
                principale.Show();
                principale.ApriNodo(Nodo(principale, "Gestione disponibilità liquide"));
                childForm f = (childForm)principale.MdiChildren.Single(x => x.GetType().Name == "FrmGestioneDisponibilitàLiquide");
                // Nothing came in and 500 − 200 = 300 went out, so the final balance is −300.
                Assert.Equal("-300,00", Trova<TextBox>(f, "saldoFinale").Text);
                DataGridViewRow banca = Trova<DataGridView>(f, "dataGridCodici").Rows.Cast<DataGridViewRow>().Single(r => r.Cells["Codice"].Value.ToString().Trim() == "1");
                // The issued-orders column nets the storno against the order, −500 + 200 = −300,
                // so form "1" gets back the 200.
                Assert.Equal(-300m, Convert.ToDecimal(banca.Cells["RevMandEmessi"].Value));
                Assert.Equal(-300m, Convert.ToDecimal(banca.Cells["SaldoFinale"].Value));
                principale.Dispose();
            }
        }

        [Fact]
        public void CertificazioneUnica_PercipienteConRitenuta_PdfConGliImportiEFlussoConIRecord()
        {
            using (Messaggi m = new Messaggi())
            {
                // accesso nel 2026: modello CU_2026_mod.pdf e ParmsCU2026.xml, redditi del 2025
                int ente = Sessione(new DateTime(2026, 3, 1));
                string cf = "VRDGPP80A01A944K";
                // mandato di 1000 + 40 di cassa + iva, ritenuta del 20% su 1040
                Percipiente(ente, cf, "VERDI", 9001, true, 1000, 208);

                FrmPrincipale principale = new FrmPrincipale();
                principale.Show();
                principale.ApriNodo(Nodo(principale, "Certificazione unica"));
                Form f = principale.MdiChildren.Single(x => x.GetType().Name == "FrmCertificazioneUnica");
                // The processing year defaults to the year before the session, which is the income
                // year of the model.
                Assert.Equal("2025", Trova<Control>(f, "AnnoElaborazione").Text);
                // The control print must make the start button visible. If it does not, the last
                // message becomes the failure text.
                Trova<Button>(f, "btnStampaControllo").PerformClick();
                Assert.True(Trova<Button>(f, "btnAvvia").Visible, m.Ultimo);
                // l'anno stampato resta quello dei passi seguenti
                Assert.False(Trova<Control>(f, "AnnoElaborazione").Enabled);

                // A unique temporary folder for each run.
                string cartella = Path.Combine(Path.GetTempPath(), "cu-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(cartella);
                Trova<TextBox>(f, "txtFolder").Text = cartella;
                // Produces one PDF per recipient, named by tax code plus ".PDF".
                Trova<Button>(f, "btnAvvia").PerformClick();
                Assert.StartsWith("File generati :", m.Ultimo);

                // iTextSharp reads the filled AcroForm fields back.
                PdfReader pdf = new PdfReader(Path.Combine(cartella, cf + ".PDF"));
                AcroFields campi = pdf.AcroFields;
                Assert.Equal("2025", campi.GetField("AnnoRedditi"));
                Assert.Equal("VERDI", campi.GetField("CognomePercipiente"));
                Assert.Equal("A", campi.GetField("Causale"));
                // Gross is competence plus 4% cassa: 1000 + 40 = 1040, without the 228,80 iva. The
                // taxable amount equals the gross, and the withholding is the 208 of the linked
                // reversal.
                Assert.Equal("1.040,00", campi.GetField("AmmontareLordo"));
                Assert.Equal("1.040,00", campi.GetField("Imponibile"));
                Assert.Equal("208,00", campi.GetField("Ritenute"));
                // Closes the reader so the file is released.
                pdf.Close();

                // flusso: record A e B dal file scelto, poi D e H del percipiente e Z
                string testa = Path.Combine(cartella, "testa.txt");
                // Two header records, each 1898 characters long, with the record letter first and
                // "A" last.
                File.WriteAllLines(testa, new[] { "A".PadRight(1897) + "A", "B".PadRight(1897) + "A" });
                // The form's private dialog field is set through reflection so the export reads
                // this header file.
                OpenFileDialog dialogo = (OpenFileDialog)f.GetType().GetField("openFileDialog1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                dialogo.FileName = testa;
                using (ChiudiDialoghi())
                    Trova<Button>(f, "btnEsportaFlusso").PerformClick();
                Assert.StartsWith("Record complessivi inseriti nel flusso", m.Ultimo);
                // The output file is named after the income year.
                string[] righe = File.ReadAllLines(Path.Combine(cartella, "CU2025.txt"));
                // Every record, the headers included, is 1898 characters long.
                Assert.All(righe, r => Assert.Equal(1898, r.Length));
                // Exactly one H record holds the tax code in the 16 characters starting at
                // zero-based index 25.
                string h = righe.Single(r => r.StartsWith("H") && r.Substring(25, 16) == cf);
                // Field AU001001 holds causale A, taken from the recipient's causale row.
                Assert.Contains("AU001001A", h);
                // Amounts sit right-aligned in 16 characters, with a comma and no thousands
                // separator: 1040,00 gross, then 208,00 withheld.
                Assert.Contains("AU001004" + "1040,00".PadLeft(16), h);
                Assert.Contains("AU001009" + "208,00".PadLeft(16), h);
                // The D record holds the surname in field DA001001.
                Assert.Contains(righe, r => r.StartsWith("D") && r.Substring(25, 16) == cf && r.Contains("DA001001VERDI"));
                // The Z record closes the file.
                Assert.StartsWith("Z", righe.Last());
                principale.Dispose();
            }
        }

        [Fact]
        public void AlboFornitoriPdf_ImportaIlModuloDiEsempio_PoiLoRiconosceGiaAcquisito()
        {
            using (Messaggi m = new Messaggi())
            {
                int ente = Sessione(new DateTime(2026, 3, 1));
                string cartella = Path.Combine(Path.GetTempPath(), "albo-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(cartella);
                // Copies the sample form from the Esempi folder, relative to the working
                // directory, so the processing sees exactly one file.
                File.Copy(Path.Combine("Esempi", "RichiestaIscrizioneAlbo.pdf"), Path.Combine(cartella, "RichiestaIscrizioneAlbo.pdf"));

                FrmPrincipale principale = new FrmPrincipale();
                principale.Show();
                principale.ApriNodo(Nodo(principale, "Importazione comunicazioni PDF albo fornitori"));
                Form f = principale.MdiChildren.Single(x => x.GetType().Name == "FrmImportazioneAlboFornitoriPDF");
                Trova<TextBox>(f, "txtPath").Text = cartella;
                Trova<Button>(f, "btnElaborazione").PerformClick();
                // Esito requires the result grid to hold exactly one row.
                Assert.Equal("Ok", Esito(f));

                // del documento resta il solo nome del file
                DataTable albo = Leggi("RagioneSociale, PartitaIVA, CAP, DataNascitaRapp, CategorieMerceologiche, SeCategoriaFornitori, SeCategoriaConsulenti, IBAN",
                    "AlboFornitori", "DocumentoAssociato = @Documento", "@Documento", "RichiestaIscrizioneAlbo.pdf");
                Assert.Single(albo.Rows);
                DataRow r = albo.Rows[0];
                Assert.Equal("Cartoleria Esempio srl", r["RagioneSociale"]);
                Assert.Equal("01234567890", r["PartitaIVA"]);
                Assert.Equal(new DateTime(1970, 3, 15), Convert.ToDateTime(r["DataNascitaRapp"]));
                // The selected categories are stored as one space-separated string.
                Assert.Equal("Cancelleria Materiale informatico Arredi per ufficio", r["CategorieMerceologiche"]);
                Assert.True(Convert.ToBoolean(r["SeCategoriaFornitori"]));
                Assert.False(Convert.ToBoolean(r["SeCategoriaConsulenti"]));

                // Processing the same folder again reports the file as already acquired and adds
                // no second row.
                Trova<Button>(f, "btnElaborazione").PerformClick();
                Assert.Equal("Modello già acquisito", Esito(f));
                Assert.Single(Leggi("Id", "AlboFornitori", "DocumentoAssociato = @Documento", "@Documento", "RichiestaIscrizioneAlbo.pdf").Rows);
                principale.Dispose();
            }
        }

        [Fact]
        public void CertificazioneUnica_SoloRegimeForfettario_LordoTraLeSommeNonSoggetteColCodice()
        {
            using (Messaggi m = new Messaggi())
            {
                int ente = Sessione(new DateTime(2026, 3, 1));
                // Of the two recipients, only the one without withholding fits the option set
                // below.
                Percipiente(ente, "BNCLRA75C41A944X", "BIANCHI", 9101, false, 500, 0);
                Percipiente(ente, "NRILCU70A01A944Q", "NERI", 9201, true, 300, 60);

                FrmPrincipale principale = new FrmPrincipale();
                principale.Show();
                principale.ApriNodo(Nodo(principale, "Certificazione unica"));
                Form f = principale.MdiChildren.Single(x => x.GetType().Name == "FrmCertificazioneUnica");
                // This option limits output to recipients without withholding, and code "8" goes
                // into CodiceSommeNonSoggette.
                Trova<CheckBox>(f, "ckEsentiDaRitenFisc").Checked = true;
                Trova<Control>(f, "txtCodice").Text = "8";
                Trova<Button>(f, "btnStampaControllo").PerformClick();
                string cartella = Path.Combine(Path.GetTempPath(), "cu-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(cartella);
                Trova<TextBox>(f, "txtFolder").Text = cartella;
                Trova<Button>(f, "btnAvvia").PerformClick();

                // il percipiente con ritenuta resta fuori
                Assert.False(File.Exists(Path.Combine(cartella, "NRILCU70A01A944Q.PDF")));
                PdfReader pdf = new PdfReader(Path.Combine(cartella, "BNCLRA75C41A944X.PDF"));
                // 500 plus 4% cassa gives 520, again without iva.
                Assert.Equal("520,00", pdf.AcroFields.GetField("AmmontareLordo"));
                Assert.Equal("8", pdf.AcroFields.GetField("CodiceSommeNonSoggette"));
                // The whole gross is reported as other non-subject sums, so the taxable amount is
                // zero.
                Assert.Equal("520,00", pdf.AcroFields.GetField("AltreSommeNonSoggette"));
                Assert.Equal("0,00", pdf.AcroFields.GetField("Imponibile"));
                pdf.Close();
                principale.Dispose();
            }
        }

        // Percipiente del 2025 soggetto a CU con un mandato (competenza + 4% di cassa + iva al 22%)
        // e, se c'e' ritenuta, la reversale collegata
        private static void Percipiente(int ente, string cf, string cognome, int numero, bool ritenuta, decimal competenza, decimal importoRitenuta)
        {
            Sql("Insert into AnagraficaPersona (Cognome, Nome, SePersonaFisica, CodiceFiscale, IdEnte, Esercizio) values (@Cognome, 'GIUSEPPE', 1, @CodiceFiscale, @IdEnte, 2025)",
                "@Cognome", cognome, "@CodiceFiscale", cf, "@IdEnte", ente);
            // Each call adds a causale 'LA' mapped to model causale A; the max(Id) below takes the
            // newest one.
            Sql("Insert into TabellaCausali770CU (CodiceCausale, Esercizio, CausaleModello, Descrizione, IdEnte) values ('LA', 2025, 'A', 'Lavoro autonomo', @IdEnte)", "@IdEnte", ente);
            // max picks the highest id for the tax code, which is the row just inserted.
            object anagrafica = Leggi("max(IdAnagrafica)", "AnagraficaPersona", "CodiceFiscale = @CodiceFiscale", "@CodiceFiscale", cf).Rows[0][0];
            object causale = Leggi("max(Id)", "TabellaCausali770CU", "Esercizio = 2025").Rows[0][0];
            // The recipient gets category 1 and is subject to CU, with the withholding flag as
            // passed.
            Sql("Insert into FornitoriCorrispondenti (Esercizio, IdCategoriaFornCorrisp, Codice, IdAnagraficaPersona, Idcausali770CU, SeSoggettoRitenutaFiscale, SeSoggetto770CU, IdEnte) values (2025, 1, @Codice, @IdAnagraficaPersona, @Idcausali770CU, @SeSoggettoRitenutaFiscale, 1, @IdEnte)",
                "@Codice", numero, "@IdAnagraficaPersona", anagrafica, "@Idcausali770CU", causale, "@SeSoggettoRitenutaFiscale", ritenuta, "@IdEnte", ente);
            object fornitore = Leggi("max(IdFornCorrisp)", "FornitoriCorrispondenti", "Codice = @Codice", "@Codice", numero).Rows[0][0];
            object reversale = null;
            // With withholding, a reversal of type R numbered numero holds the withheld amount in
            // its detail.
            if (ritenuta)
            {
                Sql("Insert into ReversaliMandati (Esercizio, TipoMovimento, Numero, IdEnte, DataEmissione, IdFornCorrisp) values (2025, 'R', @Numero, @IdEnte, '2025-05-10', @IdFornCorrisp)",
                    "@Numero", numero, "@IdEnte", ente, "@IdFornCorrisp", fornitore);
                reversale = Leggi("max(IdRevMand)", "ReversaliMandati", "Numero = @Numero", "@Numero", numero).Rows[0][0];
                Sql("Insert into DettaglioReversaliMandati (IdRevMand, Causale, Competenza, Totale) values (@IdRevMand, 'Ritenuta', @Importo, @Importo)", "@IdRevMand", reversale, "@Importo", importoRitenuta);
            }
            // The order is numbered numero + 1 and links the reversal through IdRevMandRitenuta,
            // which is null when there is none.
            Sql("Insert into ReversaliMandati (Esercizio, TipoMovimento, Numero, IdEnte, DataEmissione, IdFornCorrisp, IdRevMandRitenuta) values (2025, 'M', @Numero, @IdEnte, '2025-05-10', @IdFornCorrisp, @IdRevMandRitenuta)",
                "@Numero", numero + 1, "@IdEnte", ente, "@IdFornCorrisp", fornitore, "@IdRevMandRitenuta", reversale);
            object mandato = Leggi("max(IdRevMand)", "ReversaliMandati", "Numero = @Numero", "@Numero", numero + 1).Rows[0][0];
            // For competenza 1000: cassa is 40, iva is (1000 + 40) × 0.22 = 228.80 and the total
            // is 1268.80. For 500 the figures are 20, 114.40 and 634.40.
            decimal cassa = competenza * 0.04m, iva = (competenza + cassa) * 0.22m;
            Sql("Insert into DettaglioReversaliMandati (IdRevMand, Causale, Competenza, PercentualeCassa, Iva, Totale) values (@IdRevMand, 'Consulenza', @Competenza, @PercentualeCassa, @Iva, @Totale)",
                "@IdRevMand", mandato, "@Competenza", competenza, "@PercentualeCassa", cassa, "@Iva", iva, "@Totale", competenza + cassa + iva);
        }

        /// <summary>
        /// Fills the liquidity form's detail fields and clicks the detail toolbar's save button,
        /// which either adds a row to DgvDett or shows a message.
        /// </summary>
        private static void Movimento(Form f, string tipo, object da, string a, string causale, string importo)
        {
            ComboBox cboTipo = Trova<ComboBox>(f, "cboTipoMovimento");
            cboTipo.SelectedValue = tipo;
            // The parameter is object-typed so the initial load can pass 0 for a movement with no
            // origin form.
            Trova<ComboBox>(f, "cboFormaDa").SelectedValue = da;
            Trova<ComboBox>(f, "cboFormaA").SelectedValue = a;
            Trova<TextBox>(f, "causale").Text = causale;
            Trova<TextBox>(f, "importomovimento").Text = importo;
            ToolStrip barra = Trova<ToolStrip>(f, "toolStripDett");
            barra.Items["savetoolStripDett"].PerformClick();
        }

        private static decimal Saldo(int ente, string forma)
        {
            // The year is fixed to that of the transfer test; isnull returns 0 when the form has
            // no rows.
            return Convert.ToDecimal(Leggi("isnull(sum(Totale), 0)", "ViewRiepilogoFormePagamento", "Esercizio = 2097 and IdEnte = @IdEnte and Codice = @Codice", "@IdEnte", ente, "@Codice", forma).Rows[0][0]);
        }

        private static string Esito(Form f)
        {
            // Single throws unless the result grid's DataTable has exactly one row.
            return ((DataTable)Trova<DataGridView>(f, "dataGridResults").DataSource).Rows.Cast<DataRow>().Single()["Segnalazione"].ToString();
        }

        // Chiude con Annulla la finestra di scelta del file (il nome resta quello impostato)
        private static IDisposable ChiudiDialoghi()
        {
            // A WinForms timer ticks on the UI thread every 50 ms, so it can cancel a modal dialog
            // opened by the click that follows.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // ToList takes a copy first because setting DialogResult closes forms during the
                // loop; message boxes are left alone.
                foreach (Form d in Application.OpenForms.Cast<Form>().ToList())
                    if (d.Visible && d.Modal && d.GetType().Name != "MessageBoxForm")
                        d.DialogResult = DialogResult.Cancel;
            };
            timer.Start();
            // Disposing the returned timer at the end of the using block stops it.
            return timer;
        }

        private static T Trova<T>(Control contenitore, string nome) where T : Control
        {
            // The search includes nested controls and takes the first match. A missing name throws
            // IndexOutOfRangeException, and a wrong type throws InvalidCastException.
            return (T)contenitore.Controls.Find(nome, true)[0];
        }
    }
}
