/*
 * Collects options for a ledger print and produces it as a Crystal Reports document, shown in a
 * viewer or exported to PDF. Edit fills the year and the month combos through CaricaFunzioni. The
 * button runs ControlloDati and, if every check passes, Elabora. Elabora loads one of two report
 * templates, copies the selections into a StampaPartitario object, and binds its EstraiDati result
 * as the report's data source. It then sets the report's formula fields from the same checkboxes
 * before exporting or showing the report. setToolBarButtons configures the MDI parent's toolbar
 * and enables the button according to the user's roles.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataEntityThier;
using System.Configuration;
using ReportThier;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using System.Runtime.Remoting;

namespace GarviZo {
    public partial class FrmStampaPartitario : childForm {
        private Button btnElaborazione;
        private GroupBox groupBox1;
        private Label label4;
        private Label label6;
        private Label lblMessage;
        private CheckBox ckSoloMaggMinAccImp;
        private CheckBox ckSoloResidui;
        private CheckBox ckSoloCompetenza;
        private Label label7;
        private ComboBox cboMeseBilancioAl;
        private Label label2;
        private ComboBox cboMeseBilancioDal;
        private GroupBox groupBox2;
        private RadioButton rdUscite;
        private RadioButton rdEntrate;
        private MaskedTextBox DalCapitolo;
        private MaskedTextBox AlCapitolo;
        private CheckBox ckAnomalie;
        private CheckBox ckSoloRiepilogo;
        private CheckBox ckResAttPassAnno;
        private MaskedTextBox esercizio;
        private Label label1;
        private CheckBox ckEsportaPDF;
        private Label label3;
        private TextBox txtPdfFolder;
        private CheckBox ckQuadraturaMensile;
        DataInterface _dataInterface = new DataInterface();
        UtilitiesSupport util = new UtilitiesSupport();


        
        /// <summary>
        /// The designer sets its own background colour; this line replaces it with the colour taken
        /// from Program's RGB values.
        /// </summary>
        public FrmStampaPartitario() {
            InitializeComponent();
            BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
        }

        /// <summary>
        /// Any exception from loading the year or the combos is shown in a message box and reported
        /// as false. Otherwise the method returns true.
        /// </summary>
        public override Boolean Edit()
        {
            try
            {
                esercizio.Text = Program.annoAccesso.ToString();
                CaricaFunzioni();
            }
            catch (Exception err) { MessageBox.Show("Inizializzazione form" + Environment.NewLine + err.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error); return false; }
            finally { }
            return true;
        }

        private void CaricaFunzioni()
        {
            try
            {
                //Carica i mesi del bilancio di competenza
                cboMeseBilancioDal.DataSource = null; cboMeseBilancioDal.Items.Clear(); cboMeseBilancioDal.DataSource = new CaricaComboBox().CboMesiBilancio(false);
                // The display and value members are set after DataSource is assigned.
                // SelectedValue "1" then picks the item whose key equals "1". The "to" combo below
                // picks the month of Program.dataSistemaAccesso, converted to a string, so a March
                // date selects the key "3".
                cboMeseBilancioDal.ValueMember = "getKey"; cboMeseBilancioDal.DisplayMember = "getValue"; cboMeseBilancioDal.SelectedIndex = 0; cboMeseBilancioDal.SelectedValue = "1";
                cboMeseBilancioAl.DataSource = null; cboMeseBilancioAl.Items.Clear(); cboMeseBilancioAl.DataSource = new CaricaComboBox().CboMesiBilancio(false);
                cboMeseBilancioAl.ValueMember = "getKey"; cboMeseBilancioAl.DisplayMember = "getValue"; cboMeseBilancioAl.SelectedIndex = 0; cboMeseBilancioAl.SelectedValue = (Program.dataSistemaAccesso.Month.ToString());
                // All three movement types start checked, so the "at least one type" check in
                // ControlloDati passes until the user clears all of them.
                ckSoloCompetenza.Checked = ckSoloMaggMinAccImp.Checked = ckSoloResidui.Checked = true;
                rdEntrate.Checked = true;
            }
            catch (Exception err) { throw new Exception("Errore sql nel caricamento elenco movimenti:" + Environment.NewLine + err.Message); }
        }

        /// <summary>
        /// Runs the checks in order and stops at the first one that fails, showing its message and
        /// returning false. For example, from month 5 to month 3 is rejected.
        /// </summary>
        private Boolean ControlloDati()
        {
            //Controllo periodo di elaborazione
            if (Convert.ToInt16(cboMeseBilancioDal.SelectedValue) > Convert.ToInt16(cboMeseBilancioAl.SelectedValue))
            {
                MessageBox.Show("Selezione del periodo errata", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return (false);
            }

            //Controllo intervallo capitoli
            if (DalCapitolo.Text.Trim() != "" && AlCapitolo.Text.Trim() != "")
            {
                // The range is checked only when both ends are filled. If one end is blank it
                // passes unchecked, and Elabora hands the empty string to StampaPartitario. The
                // values are compared as numbers, so "20" to "100" is accepted, where a string
                // comparison would reject it.
                if (Convert.ToDouble(DalCapitolo.Text.Trim()) > Convert.ToDouble(AlCapitolo.Text.Trim()))
                {
                    MessageBox.Show("Intervallo dei capitoli errato", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return (false);
                }
            }

            //Controllo opzioni di selezione
            if (ckSoloCompetenza.Checked == false && ckSoloMaggMinAccImp.Checked==false && ckSoloResidui.Checked==false)
            { 
                MessageBox.Show("Selezionare le tipologie dei movimenti da includere", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return (false);
            }

            // A folder is required only when PDF export is checked. The read-only text box is
            // filled only through the double-click dialog.
            if (String.IsNullOrEmpty(txtPdfFolder.Text) && ckEsportaPDF.Checked)
            {
                MessageBox.Show("Selezionare il percorso dove esportare il file (doppio click sul campo)", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return (false);
            }

            return (true);
        }

        private void btnElaborazione_Click(object sender, EventArgs e) {

            //Controllo i dati
            if (ControlloDati())
            {
                Elabora();
            }
        }

        private void Elabora()
        {           
            
            try
            {
                //Imposto il cursore
                this.Cursor = Cursors.WaitCursor;

                //Si carica il documento report delle elaborazioni
                ReportDocument cr = new ReportDocument();

                //Si carica il documento report delle elaborazioni
                if(ckResAttPassAnno.Checked)
                {
                    // The report folder comes from the app setting named Program.prefixTest
                    // followed by "PathReport". The per-year residui option picks the second
                    // template.
                    cr.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\StampaPartitarioResiduiAttiviPassivi.rpt");
                }
                else
                {
                    cr.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\StampaPartitario.rpt");
                }

                //inizializzo l'oggetto
                StampaPartitario _stampaPartitario = new StampaPartitario();
                // An empty or partial year makes Convert.ToInt32 throw. The catch below shows that
                // error and the finally block still restores the cursor.
                _stampaPartitario.EsercizioCorrente = Convert.ToInt32(esercizio.Text);
                _stampaPartitario.CkCompetenza = ckSoloCompetenza.Checked;
                _stampaPartitario.CkMaggMin = ckSoloMaggMinAccImp.Checked;
                _stampaPartitario.CkResidui = ckSoloResidui.Checked;
                _stampaPartitario.CkSoloResAttPass = ckResAttPassAnno.Checked;
                _stampaPartitario.CkQuadraturaMensile = ckQuadraturaMensile.Checked;
                _stampaPartitario.CapitoloDal = DalCapitolo.Text.Trim();
                _stampaPartitario.CapitoloAl = AlCapitolo.Text.Trim();
                _stampaPartitario.MeseIn = Convert.ToInt32(cboMeseBilancioDal.SelectedValue);
                _stampaPartitario.MeseFin = Convert.ToInt32(cboMeseBilancioAl.SelectedValue);
                // Entrate maps to "E" and anything else to "U". The two radio buttons share
                // groupBox2, so exactly one of them is checked after CaricaFunzioni.
                _stampaPartitario.Mastro = rdEntrate.Checked ? "E" : "U";
                _stampaPartitario.IdEnte = Program.idEnteAccessoLogIn;

                //estraggo i dati
                cr.SetDataSource(_stampaPartitario.EstraiDati());

                //Setto le formule del report
                cr.DataDefinition.FormulaFields["SeRiepilogo"].Text = ckSoloRiepilogo.Checked ? "1" : "0";
                cr.DataDefinition.FormulaFields["SeSoloCompetenza"].Text = ckSoloCompetenza.Checked ? "1" : "0";
                // SeSoloResidui is "1" only when residui are included and monthly squaring is off.
                // With squaring on it is "0" even if the residui box is checked, matching the
                // header text built below.
                cr.DataDefinition.FormulaFields["SeSoloResidui"].Text = (ckSoloResidui.Checked && !ckQuadraturaMensile.Checked) ? "1" : "0";
                cr.DataDefinition.FormulaFields["SeMaggMinRes"].Text = ckSoloMaggMinAccImp.Checked ? "1" : "0";
                cr.DataDefinition.FormulaFields["SeSquadra"].Text = ckAnomalie.Checked ? "1" : "0";

                //Imposto l'intesazione
                String headerCampi = "Esercizio:" + esercizio.Text + " Include mov. ";

                // With competenza, residui and maggiori/minori checked and squaring off, the
                // header reads "Esercizio:" plus the year, then " Include mov. competenza residui
                // iniziali  maggiori/minori residui ".
                if (ckSoloCompetenza.Checked) headerCampi += "competenza ";

                // When monthly squaring is checked, the squaring text is added whether or not the
                // residui box is checked.
                if (ckSoloResidui.Checked && !ckQuadraturaMensile.Checked) headerCampi += "residui iniziali  ";
                else if (ckQuadraturaMensile.Checked) headerCampi += "residui iniziali (solo ordinativi per quadratura mensile) ";

                if (ckSoloMaggMinAccImp.Checked) headerCampi += "maggiori/minori residui ";

                // The header is wrapped in single quotes so the formula evaluates to a string
                // literal.
                cr.DataDefinition.FormulaFields["TipoStampa"].Text = "'" + headerCampi + "'";

                if (ckEsportaPDF.Checked)
                {
                    //create new instances of the export options and destination options
                    ExportOptions CrExportOptions;
                    PdfFormatOptions CrFormatTypeOptions = new PdfFormatOptions();
                    DiskFileDestinationOptions CrDiskFileDestinationOptions = new DiskFileDestinationOptions();
                    CrExportOptions = cr.ExportOptions;
                    CrFormatTypeOptions.CreateBookmarksFromGroupTree = true;
                    CrExportOptions.ExportFormatType = ExportFormatType.PortableDocFormat;
                    CrExportOptions.FormatOptions = CrFormatTypeOptions;
                    CrExportOptions.ExportDestinationType = ExportDestinationType.DiskFile;
                    // The file name is built from the folder, the ledger side and the year, for
                    // example "<folder>\Partitario USCITE ESERCIZIO " followed by the year and
                    // ".PDF". Bookmarks are generated from the report's group tree.
                    CrDiskFileDestinationOptions.DiskFileName = txtPdfFolder.Text.Trim() + "\\Partitario " + (rdEntrate.Checked?"ENTRATE":"USCITE") +" ESERCIZIO " + esercizio.Text + ".PDF";
                    CrExportOptions.DestinationOptions = CrDiskFileDestinationOptions;
                    cr.Export();
                    // The document is disposed only in the export branch. In the viewer branch it
                    // is handed to ReportViewer and stays alive for the viewer.
                    cr.Dispose();
                    MessageBox.Show("Esportazione eseguita con successo", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    //Inizializzo il viewer
                    ReportViewer view = new ReportViewer(cr);
                    // With both anomalies and summary checked, the title becomes "Stampa
                    // Partitario (Anomalie) (Riepilogo)".
                    view.Text = "Stampa Partitario " + (ckAnomalie.Checked ? "(Anomalie)" : "") + " " + (ckSoloRiepilogo.Checked ? "(Riepilogo)" : "");
                    view.Show();
                }
            }
            catch (System.Exception err)
            {
                // Errors from loading, data extraction, formula setting or export all end here as
                // a single message box.
                MessageBox.Show(err.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                //Ripristino il cursore
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Casts MdiParent to mdiForm, so the form must be hosted in that parent. Every toolbar
        /// item is disabled first, then close, print and help are re-enabled.
        /// </summary>
        public override void setToolBarButtons() {
            foreach (ToolStripItem tool in ((mdiForm)MdiParent).ToolStripPrincipale.Items) {
                tool.Enabled = false;
            }

            //Si setta la toolbar per la stampa
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
            // The processing button's availability follows the user's rights for the "chiusura
            // mensile" function, taken from Program.userRoles.
            btnElaborazione.Enabled = new LevelSecurityUser("chiusura mensile", Program.userRoles, true).UserEnable;
        }

        /// <summary>
        /// While the per-year residui format is chosen, anomaly highlighting is cleared and locked,
        /// so SeSquadra is sent as "0" for that template. Unchecking only re-enables the box and
        /// leaves it unchecked.
        /// </summary>
        private void ckResAttPassAnno_CheckedChanged(object sender, EventArgs e)
        {
            if (ckResAttPassAnno.Checked)
            {
                //Deseleziono opzione di squadratura
                ckAnomalie.Checked = false;
                //Disattivo evidenza squadrature
                ckAnomalie.Enabled = false;
            }
            else ckAnomalie.Enabled = true;
         
        }

        /// <summary>
        /// Cancelling the dialog leaves the previous folder unchanged. The dialog lets the user
        /// create a new folder.
        /// </summary>
        private void txtPdfFolder_DoubleClick(object sender, EventArgs e)
        {
            FolderBrowserDialog fol = new FolderBrowserDialog();
            fol.ShowNewFolderButton = true;
            DialogResult res = fol.ShowDialog();
            if (res == System.Windows.Forms.DialogResult.OK)
            {
                txtPdfFolder.Text = fol.SelectedPath;
            }
        }
    }
}
