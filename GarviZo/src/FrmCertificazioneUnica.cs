/*
 * Windows Forms screen that runs a yearly certification job in a fixed order: a control print
 * computes the amounts for the chosen year and shows them in a report, and only after it succeeds
 * do the buttons for the export flow, PDF generation, printing and the recipient list appear.
 * Every step shares one CreatePDFCU instance, so the table and counters it fills in one step are
 * read by later ones. The year, code and regime flag go to CalcolaImportiCU, while generation and
 * export receive the year, the model file paths and the output folder. Most click handlers catch
 * exceptions and report them in a message box.
 */
using System;
using System.Windows.Forms;
using System.Configuration;
using System.Diagnostics;
using System.Threading;
using System.IO;
using System.Data;
using ReportThier;
namespace GarviZo
{
    public partial class FrmCertificazioneUnica : GarviZo.childForm
    {
       
        /// <summary>
        /// Sets the background from the RGB values held by Program, presets the code field to "7"
        /// and hides the action buttons. They stay hidden until btnStampaControllo_Click finishes
        /// without error, so no generation, export, print or list step can run before the amounts
        /// have been computed and shown.
        /// </summary>
        public FrmCertificazioneUnica()
        {
            this.InitializeComponent();
            this.BackColor = System.Drawing.Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
            txtCodice.Text = "7";
            btnAvvia.Visible = btnStampa.Visible = btnAvvia.Visible=btnEsportaFlusso.Visible = btnInvioSendEmail.Visible = false;
        }
        /// <summary>
        /// The year defaults to the one before the access year, so 2024 gives 2023, which is also
        /// the highest year the later checks accept. Returns false after showing the error if any
        /// step throws, otherwise true.
        /// </summary>
        public override bool Edit()
        {
            try
            {
                this.Text = "Certificazione Unica";
                this.AnnoElaborazione.Text = Convert.ToString(Program.annoAccesso - 1);
                this.SelectFolderOutput.ShowNewFolderButton = true;
                this.SelectFolderOutput.RootFolder = Environment.SpecialFolder.MyComputer; 
            }
            catch (Exception ex)
            {
                string message = "Inizializzazione form" + Environment.NewLine;
                MessageBox.Show(message + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {

            }
            return true;
        }
        private void btnStampaControllo_Click(object sender, EventArgs e)
        {
            try
            {
                btnAvvia.Visible = btnStampa.Visible = btnAvvia.Visible = btnEsportaFlusso.Visible = btnInvioSendEmail.Visible = false;
                // Accepts only years from 2015 to annoAccesso - 1; with annoAccesso 2024, "2023"
                // passes while "2024" or "2014" throws. The empty test comes first, so an empty
                // field fails before Convert.ToInt32 runs.
                if (AnnoElaborazione.Text.Trim() == "" || ((AnnoElaborazione.Text.Trim() != "") && (Convert.ToInt32(AnnoElaborazione.Text) < 2015 || Convert.ToInt32(AnnoElaborazione.Text) >= Program.annoAccesso)))
                    throw new Exception("Anno di elaborazione mancante o errato");
                // For this year the user must confirm before going on; answering No returns with
                // the buttons still hidden, since they were hidden just above.
                if (Convert.ToInt32(AnnoElaborazione.Text) == 2016)
                {
                    if (MessageBox.Show("ATTENZIONE, per l'anno 2016 i dati dei percipienti sono rilevati dalla vecchia contabilità " +
                        "quindi è necessario attivarla avviando l'elaborazione del sostituto d'imposta, proseguire l'elaborazione ?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.No)
                        return;
                }


                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                MessageBox.Show("ATTENZIONE, la presenza di segnalazioni in rosso nella stampa indica che mancano i dati necessari per " +
                                 "la corretta generazione dei modelli PDF." +
                                 "I dati mancanti DEVONO ESSERE INSERITI NELL'ESERCIZIO DI RIFERIMENTO DELLA CERTIFICAZIONE",this.Text,MessageBoxButtons.OK,MessageBoxIcon.Information);
                // Fills create.DatiContabili for the year, using the code and the regime flag; the
                // recipient list step later reads this same table without recomputing it.
                create.CalcolaImportiCU(Convert.ToInt32(AnnoElaborazione.Text),this.txtCodice.Text,this.ckEsentiDaRitenFisc.Checked);
                DataTable datisource = create.DatiContabili;
                // An empty table ends the step here, so the later buttons stay hidden and the
                // fields stay editable.
                if (datisource.Rows.Count == 0)
                {
                    MessageBox.Show("Non ci sono percipienti per l'anno di elaborazione selezionato", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                CrystalDecisions.CrystalReports.Engine.ReportDocument myReportDocument = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                // The report folder comes from the app setting whose key is Program.prefixTest
                // followed by "PathReport".
                myReportDocument.Load(System.Configuration.ConfigurationManager.AppSettings[Program.prefixTest+"PathReport"] + @"\ControlloCU.rpt");
                // Formula text is parsed by the report engine, so string values are wrapped in
                // single quotes and any apostrophe in the name is doubled to keep the literal
                // whole; Soggetti is set as a bare number, the row count.
                myReportDocument.DataDefinition.FormulaFields["DenominazioneEnte"].Text = @"'" + Program.denominazioneSede.Replace("'", "''") + "'";
                myReportDocument.DataDefinition.FormulaFields["Periodo"].Text = "'" + AnnoElaborazione.Text + "'";
                myReportDocument.DataDefinition.FormulaFields["Soggetti"].Text = datisource.Rows.Count.ToString();
                myReportDocument.SetDataSource(datisource);
                ReportThier.ReportViewer Visualizza = new ReportViewer(myReportDocument);
                Visualizza.Text = "Stampa elenco di Controllo CU " + AnnoElaborazione.Text;
                Visualizza.Show();
                // This is the only place that makes the later step buttons visible.
                btnAvvia.Visible = btnStampa.Visible = btnAvvia.Visible = btnEsportaFlusso.Visible = btnInvioSendEmail.Visible = true;
                // After a successful control print the year, the code and the regime flag are
                // locked, so later steps work on the same figures that were printed.
                AnnoElaborazione.Enabled = false;
                txtCodice.Enabled = false;
                ckEsentiDaRitenFisc.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
        private void btnEsportaFlusso_Click(object sender, EventArgs e)
        {
            try
            {
                if (AnnoElaborazione.Text.Trim() == "" || ((AnnoElaborazione.Text.Trim() != "") && (Convert.ToInt32(AnnoElaborazione.Text) < 2015 || Convert.ToInt32(AnnoElaborazione.Text) >= Program.annoAccesso)))
                    throw new Exception("Anno di elaborazione mancante o errato");
               
                // Unlike the other steps, this year is refused outright here, with no option to
                // continue.
                if (Convert.ToInt32(AnnoElaborazione.Text) == 2016)
                {
                    MessageBox.Show("ATTENZIONE, per l'anno 2016 i dati dei percipienti sono rilevati dalla vecchia contabilità");
                    return;
                }
                if (txtFolder.Text.Trim() == "")
                    throw new Exception("Selezionare la cartella per la creazione dei documenti");

                string NomeFileFlusso = "";
                openFileDialog1.Filter = "";
                openFileDialog1.Title = "Selezionare un flusso CU contenente i record di testa A e B";
                // The chosen file name is passed as the last argument to GenerateFlow; the title
                // asks for an existing flow holding header records A and B.
                openFileDialog1.ShowDialog();
                NomeFileFlusso = openFileDialog1.FileName;
              
                // Answering No stops before GenerateFlow writes anything.
                if (MessageBox.Show("ATTENZIONE, il flusso presente nella cartella sarà sovrascritto, proseguire con l'elaborazione ?", "Generazione Flusso per l'intermediario", MessageBoxButtons.YesNo) == DialogResult.No)
                    return;
              
                DirectoryInfo dir = new DirectoryInfo(this.txtFolder.Text.Trim());
                // The template and parameter file names use the access year, not the selected
                // year: with annoAccesso 2024 they are CU_2024_mod.pdf and ParmsCU2024.xml in the
                // folder named by the prefixed PathModelli setting.
                create.GenerateFlow(Convert.ToInt32(AnnoElaborazione.Text), System.Configuration.ConfigurationManager.AppSettings[Program.prefixTest + "PathModelli"] + @"\CU_" + Program.annoAccesso.ToString() + @"_mod.pdf",
                    System.Configuration.ConfigurationManager.AppSettings[Program.prefixTest + "PathModelli"] + @"\ParmsCU" + Program.annoAccesso.ToString() + ".xml", this.txtFolder.Text, NomeFileFlusso);
                MessageBox.Show("Record complessivi inseriti nel flusso (Tipo D e Tipo H)  :" + create.FileCreati.ToString());
                // fileGenerati keeps create.FileCreati, which the message above labels as the
                // count of type D and H records.
                this.fileGenerati = create.FileCreati;
            }
            catch (Exception ex1)
            {
                MessageBox.Show(ex1.Message);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
        private void btnAvviaCreazionePDF_Click(object sender, EventArgs e)
        {
            // Reset first so that a failed or cancelled run leaves 0 rather than the previous
            // count.
            this.fileGenerati = 0;
            try
            {
                if (AnnoElaborazione.Text.Trim() == "" || ((AnnoElaborazione.Text.Trim() != "") && (Convert.ToInt32(AnnoElaborazione.Text) < 2015 || Convert.ToInt32(AnnoElaborazione.Text) >= Program.annoAccesso)))
                    throw new Exception("Anno di elaborazione mancante o errato");
                if (Convert.ToInt32(AnnoElaborazione.Text) == 2016)
                {
                    if (MessageBox.Show("ATTENZIONE, per l'anno 2016 i dati dei percipienti sono rilevati dalla vecchia contabilità " +
                        "quindi è necessario attivarla avviando l'elaborazione del sostituto d'imposta, proseguire con l'elaborazione ?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.No)
                        return;

                }
                if (txtFolder.Text.Trim() == "")
                    throw new Exception("Selezionare la cartella per la creazione dei documenti");
                // Answering No stops before any file is deleted.
                if (MessageBox.Show("ATTENZIONE, i documenti nella cartella saranno eliminati, proseguire con l'elaborazione ?", "Generazione documenti PDF", MessageBoxButtons.YesNo) == DialogResult.No)
                    return;

                DirectoryInfo dir = new DirectoryInfo(this.txtFolder.Text.Trim());

                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                // Only files in the top level of the folder with a .pdf extension are removed,
                // matched regardless of case, so "A.PDF" goes too; other files, such as the
                // recipient list, are kept.
                foreach (FileInfo file in dir.GetFiles())
                {
                    if (file.Extension.Equals(".pdf", StringComparison.InvariantCultureIgnoreCase))
                        file.Delete();
                }
                // Uses the same template paths as the export and leaves the count in
                // create.FileCreati; the recipient list step later looks in this folder for files
                // named after each tax code with a .PDF extension.
                create.GenerateDocument(Convert.ToInt32(AnnoElaborazione.Text), System.Configuration.ConfigurationManager.AppSettings[Program.prefixTest + "PathModelli"] + @"\CU_" + Program.annoAccesso.ToString() + @"_mod.pdf",
                System.Configuration.ConfigurationManager.AppSettings[Program.prefixTest + "PathModelli"] + @"\ParmsCU" + Program.annoAccesso.ToString() + ".xml", this.txtFolder.Text);
                MessageBox.Show("File generati :" + create.FileCreati.ToString());
                this.fileGenerati = create.FileCreati;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }
        /// <summary>
        /// Prints every .pdf in the top level of the folder by starting each file with the shell
        /// "print" verb, one file at a time. Unlike the other steps, it does not check the year.
        /// </summary>
        private void btnStampa_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.txtFolder.Text.Trim() == "")
                    throw new Exception("Selezionare la cartella dove sono stati generati i PDF");
                DirectoryInfo dir = new DirectoryInfo(this.txtFolder.Text.Trim());
                FileInfo[] files = dir.GetFiles("*.pdf");
                foreach (FileInfo fi in files)
                {
                    ProcessStartInfo info = new ProcessStartInfo();  /*Infomazioni sul Processo da Creare */
                    info.Verb = "print";   /*Stampa dello specifico file*/
                    info.FileName = fi.DirectoryName + @"\" + fi.Name;
                    info.CreateNoWindow = true;      /*Nasconde la finestra del processo */
                    info.WindowStyle = ProcessWindowStyle.Hidden;  /*Nasconde la finestra del processo */
                    Process p = new Process(); /*Dichiaro ed istanzio il processo */
                    p.StartInfo = info;  /*gli associo le info sullo start up*/
                    p.Start();    /*Avvio il processo */
                    // Waits until the started process is idle for input, then another 3 seconds,
                    // then asks its main window to close; if CloseMainWindow returns false the
                    // process is killed. Since files are handled one after another, n files take
                    // at least 3n seconds.
                    p.WaitForInputIdle();   /*Attendo che sia in onda */
                    Thread.Sleep(3000);
                    if (!p.CloseMainWindow()) /*Chiudo la finestra del processo ed in caso di errore lo termino */
                        p.Kill();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        private void btnDialog_Click(object sender, EventArgs e)
        {
            // Clearing both values first means a cancelled dialog leaves txtFolder empty, which
            // the later steps reject with their "select folder" message.
            this.txtFolder.Text = "";
            this.SelectFolderOutput.SelectedPath = "";
            this.SelectFolderOutput.ShowDialog();
            this.txtFolder.Text = this.SelectFolderOutput.SelectedPath;
        }
        /// <summary>
        /// Disables every toolbar item of the parent, then re-enables close, print and help; save
        /// and delete are explicitly set disabled. MdiParent must be an mdiForm or the cast throws.
        /// </summary>
        public override void setToolBarButtons()
        {
            foreach (ToolStripItem item in ((mdiForm)this.MdiParent).ToolStripPrincipale.Items)
            {
                item.Enabled = false;
            }
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = false;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;

        }

        /// <summary>
        /// Builds a semicolon-separated recipient list from create.DatiContabili as left by the
        /// last control print, without recomputing it; the locked year, code and flag keep that
        /// table consistent with the values on screen.
        /// </summary>
        private void btnInvioSendEmail_Click(object sender, EventArgs e)
        {    
            DataEntityThier.DataInterface  clsDataInterface = new  DataEntityThier.DataInterface ();
            try
            {
                if (AnnoElaborazione.Text.Trim() == "" || ((AnnoElaborazione.Text.Trim() != "") && (Convert.ToInt32(AnnoElaborazione.Text) < 2015 || Convert.ToInt32(AnnoElaborazione.Text) >= Program.annoAccesso)))
                        throw new Exception("Anno di elaborazione mancante o errato");
                if (this.txtFolder.Text.Trim() == "")
                    throw new Exception("Selezionare la cartella dove sono presenti i documenti in PDF precedentemente creati");
                if (Convert.ToInt32(AnnoElaborazione.Text) == 2016)
                {
                    if (MessageBox.Show("ATTENZIONE, per l'anno 2016 i dati dei percipienti sono rilevati dalla vecchia contabilità " +
                        "quindi è necessario attivarla avviando l'elaborazione del sostituto d'imposta, proseguire con l'elaborazione ?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.No)
                        return;
                }
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                DataTable dtelencocu=create.DatiContabili;
                // This check comes before File.Create, so no list file is written when the table
                // is empty.
                if (dtelencocu.Rows.Count == 0)
                {
                    MessageBox.Show("Non ci sono percipienti per l'anno di elaborazione selezionato", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                int te = 0;
                // The name embeds the year, giving ElencoCertificazioneUnica2023.txt for 2023 in
                // the chosen folder; File.Create overwrites an existing file of that name.
                using( StreamWriter sw = new System.IO.StreamWriter(File.Create(this.txtFolder.Text.Trim() + @"\ElencoCertificazioneUnica"+ AnnoElaborazione.Text.Trim()+".txt")))
                {
                    foreach (DataRow dr in dtelencocu.Rows)
	                {
                        // Apostrophes are doubled because the value goes into single-quoted SQL
                        // literals below; it is compared with both CodiceFiscale and PartitaIva,
                        // so a supplier matches by either.
                        string codiceFiscale = dr["CodiceFiscale"].ToString().Replace("'", "''");
                        // The CASE expressions return surname, first name and tax code for people,
                        // and for other entities their name, "#" and VAT number. For 2016 the
                        // lookup uses Esercizio 2017; any other year is used as it is.
                        DataTable dtforn = clsDataInterface.returnData ("IdFornCorrisp, case when SePersonaFisica <> 0 then Cognome else Denominazione end as Cognome, case when SePersonaFisica <> 0 then Nome else '#' end as Nome, case when SePersonaFisica <> 0 then CodiceFiscale else PartitaIva end as CodFis,  email, pec",
                            " ViewFornitoriCorrisp",
                            " ViewFornitoriCorrisp.Esercizio = "  + (AnnoElaborazione.Text == "2016" ?"2017":AnnoElaborazione.Text) + 
                            " and ViewFornitoriCorrisp.IdEnte = " + Program.idEnteAccessoLogIn.ToString() +
                            " and ViewFornitoriCorrisp.IdFornCorrisp = " + dr["IdFornCorrisp"].ToString()+
                            " and (ViewFornitoriCorrisp.CodiceFiscale = '" + codiceFiscale + "' or  ViewFornitoriCorrisp.PartitaIva = '" + codiceFiscale + "')" ,"");
                     // A line is written only when exactly one supplier row matches and a PDF
                     // named after the tax code exists; File.Exists ignores case on Windows, so a
                     // ".pdf" file also matches. Zero or several matches skip that recipient
                     // without a message.
                     if (dtforn.Rows.Count == 1 && File.Exists(this.txtFolder.Text.Trim() + @"\" +  dr["CodiceFiscale"].ToString()+ ".PDF"))
                     {
                        // Each line reads id;surname; name;code;email;pec; with a space before the
                        // name and a closing semicolon, so an empty pec gives two semicolons in a
                        // row at the end.
                        sw.WriteLine(dtforn.Rows[0]["IdFornCorrisp"].ToString() + ";"
                                         + dtforn.Rows[0]["Cognome"].ToString()
                                         + "; " + dtforn.Rows[0]["Nome"].ToString() + ";"
                                         + dtforn.Rows[0]["CodFis"].ToString().Trim() + ";"
                                         + dtforn.Rows[0]["email"].ToString().Trim() +";"
                                         + dtforn.Rows[0]["pec"].ToString().Trim() + ";");
                        // te counts only written lines, so it can be lower than the number of rows
                        // in the table.
                        te = te + 1;
                     }
                    }
                   sw.Close();  
                }
                MessageBox.Show("Elaborazione terminata, nell'elenco per SendEmail ci sono:" + te.ToString() + " elementi", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
        }  
    }
}
