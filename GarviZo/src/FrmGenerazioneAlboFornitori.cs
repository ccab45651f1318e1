/*
 * Builds the supplier-register report and delivers it by printing, by site upload, or both. A
 * click on the process button first goes through ControlloDati, then Elabora reads the
 * AlboFornitori rows into a table and binds them to a Crystal report. If the print box is checked,
 * the report opens in a viewer. If the site box is checked, it is exported to a PDF on disk, read
 * back, Base64-encoded and sent to a web service. Edit presets the print option, and
 * setToolBarButtons sets which parent toolbar buttons and which local button are enabled.
 */
using DataEntityThier;
using Microsoft.Win32;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


namespace GarviZo
{
    public partial class FrmGenerazioneAlboFornitori : childForm 
    {
        DataInterface _dataInterface = new DataInterface();
        UtilitiesSupport util = new UtilitiesSupport();
        public FrmGenerazioneAlboFornitori()
        {
            InitializeComponent();
            // Replaces the designer's fixed background with the program-wide RGB colour.
            BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
        }


        /// <summary>
        /// Checks the print option by default and returns true. If that fails, it reports the error
        /// and returns false.
        /// </summary>
        public override bool Edit()
        {
            try
            {
                try
                {
                    ckStampa.Checked = true;

                }
                catch (Exception e)
                {
                    string messaggio = "Inizializzazione form" + Environment.NewLine;
                    MessageBox.Show(messaggio + e.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            finally
            {
            }
            return true;
        }

        private bool ControlloDati()
        {
            // At least one output must be chosen; otherwise Elabora would load the report without
            // using it.
            if (!ckStampa.Checked && !ckAggiornamSito.Checked) 
            {
                MessageBox.Show("Scegliere una opzione", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }

        private void btnElaborazione_Click(object sender, EventArgs e)
        {
            if (ControlloDati())
            {
                Elabora();
            }
        }
        
        private void Elabora()
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                // This text follows the first select's WHERE, so its first condition filters the
                // 'BENI' branch. It then appends two UNION ALL branches. A supplier with both
                // flags nonzero appears under both BENI and CONSULENTI, and one with both flags
                // zero appears only under NON DEFINITI.
                string where = "SeCategoriaFornitori <> 0 " +
                                "Union All Select 'CONSULENTI' As Categoria, RagioneSociale, SeCategoriaFornitori, SeCategoriaConsulenti, CategorieMerceologiche " +
                                "From AlboFornitori Where SeCategoriaConsulenti <> 0 " +
                                "Union All Select 'NON DEFINITI' As Categoria, RagioneSociale, SeCategoriaFornitori, SeCategoriaConsulenti, CategorieMerceologiche " +
                                "From AlboFornitori Where SeCategoriaFornitori = 0 And SeCategoriaConsulenti = 0";

                DataTable TempTable = new DataTable();

                TempTable = _dataInterface.returnData("'BENI' As Categoria, RagioneSociale, SeCategoriaFornitori, SeCategoriaConsulenti, CategorieMerceologiche", "AlboFornitori", where, "");
                // With no rows the method returns early, and the finally block still restores the
                // cursor.
                if (TempTable.Rows.Count == 0)
                {
                    MessageBox.Show("Non ci dati da elaborare", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                
                CrystalDecisions.CrystalReports.Engine.ReportDocument crystalReport = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                // The report folder comes from the app setting whose key is Program.prefixTest
                // followed by "PathReport".
                crystalReport.Load(System.Configuration.ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\AlboFornitori.rpt");
                crystalReport.SetDataSource(TempTable);
              
                if (ckStampa.Checked)
                {
                    // The viewer receives the same ReportDocument, so the report must stay alive
                    // while the viewer is open.
                    ReportThier.ReportViewer Stampa = new ReportThier.ReportViewer(crystalReport);
                    ((Form)Stampa).Show();
                }

                if (ckAggiornamSito.Checked) 
                {
                    CrystalDecisions.Shared.ExportOptions CrExportOptions;
                    CrystalDecisions.Shared.PdfFormatOptions CrFormatTypeOptions = new CrystalDecisions.Shared.PdfFormatOptions();
                    CrystalDecisions.Shared.DiskFileDestinationOptions CrDiskFileDestinationOptions = new CrystalDecisions.Shared.DiskFileDestinationOptions();

                    CrExportOptions = crystalReport.ExportOptions;
                    // Bookmarks are built from the report's group tree, so the PDF's bookmarks
                    // come from the report's grouping.
                    CrFormatTypeOptions.CreateBookmarksFromGroupTree = true;
                    CrExportOptions.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
                    CrExportOptions.FormatOptions = CrFormatTypeOptions;

                    CrExportOptions.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;
                    CrDiskFileDestinationOptions.DiskFileName = System.Configuration.ConfigurationManager.AppSettings["PathModelli"] + "\\AlboFornitori.pdf";
                    CrExportOptions.DestinationOptions = CrDiskFileDestinationOptions;

                    crystalReport.Export();
                    // The document is disposed here only when no viewer was opened on it, because
                    // the viewer still uses it.
                    if (!ckStampa.Checked)
                        crystalReport.Dispose();
                    
                    // The PDF is read back from the export path and sent as a Base64 string along
                    // with that path.
                    Byte[] byteData = File.ReadAllBytes(CrDiskFileDestinationOptions.DiskFileName);
                    string stringData = Convert.ToBase64String(byteData, 0, byteData.Length);

                    GarviZo.ServiceWeb.ServizioWebClient client = new GarviZo.ServiceWeb.ServizioWebClient();

                    client.ClientCredentials.UserName.UserName = System.Configuration.ConfigurationManager.AppSettings["DnnSitaAccessUname"].ToString();
                    client.ClientCredentials.UserName.Password = System.Configuration.ConfigurationManager.AppSettings["DnnSitaAccessPwd"].ToString();
                    // The service certificate is accepted when it is peer-trusted or chains to a
                    // trusted root.
                    client.ClientCredentials.ServiceCertificate.Authentication.CertificateValidationMode = System.ServiceModel.Security.X509CertificateValidationMode.PeerOrChainTrust;
                    // This callback is set on ServicePointManager, so it applies to every HTTPS
                    // connection in the process, not only this client.
                    System.Net.ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(CertificateHandler);

                    try
                    {
                        if (!client.UploadAlboFornitori(stringData, CrDiskFileDestinationOptions.DiskFileName))
                        {
                            MessageBox.Show("Aggiornamento del sito non effettuato: requisiti mancanti.", ckAggiornamSito.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    catch (Exception ex)
                    {
                      // The wrapped exception reaches the outer catch, which shows its message and
                      // ends the method.
                      throw new Exception("Errore durante l'aggiornamento del sito Web:" + Environment.NewLine + ex.Message);
                    }
                    MessageBox.Show("Elaborazione effettuata con successo.", ckAggiornamSito.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Accepts a server certificate only when SslPolicyErrors is None; any chain, name or
        /// availability error rejects it.
        /// </summary>
        static bool CertificateHandler(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors SSLerror)
        {
            return SSLerror == System.Net.Security.SslPolicyErrors.None;
        }

        //	Gestisce l’attivazione/disattivazione dei bottoni della form
        //	della toolbar della Mdi form
        public override void setToolBarButtons()
        {
            // Every toolbar item is disabled first, so only the buttons named below end up
            // enabled.
            foreach (ToolStripItem t in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
            {
                t.Enabled = false;
            }
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
            // The process button follows the UserEnable of a LevelSecurityUser built for "albo
            // fornitori" and the current user's roles.
            btnElaborazione.Enabled = (new LevelSecurityUser("albo fornitori", Program.userRoles, true)).UserEnable;
        }

    }
}
