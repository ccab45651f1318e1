/*
 * Collects a fiscal year, a date range, four movement-type checkboxes and an optional PDF folder,
 * and produces the journal report from them. Edit fills the defaults through CaricaFunzioni. The
 * button runs ControlloDati and calls Elabora only when every check passes. Elabora builds a
 * StampaLibroGiornale filter from the form values, binds its extracted data to a Crystal Reports
 * document and fills the report's formula fields. Then, depending on the PDF checkbox, it either
 * exports the report to a file on disk or opens it in a ReportViewer. setToolBarButtons adjusts
 * the parent MDI toolbar and enables the button according to the user's roles.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using DataEntityThier;
using System.Drawing;
using ReportThier;
using System.ServiceModel;
using CrystalDecisions.CrystalReports.Engine;

namespace GarviZo
{
    public class FrmStampaLibroGiornale : childForm
    {

        #region Controlli
        private System.Windows.Forms.Button btnElaborazione;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.CheckBox ckR;
        private System.Windows.Forms.CheckBox ckI;
        private System.Windows.Forms.CheckBox ckA;
        private System.Windows.Forms.MaskedTextBox esercizio;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox ckEsportaPDF;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox txtPdfFolder;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.MaskedTextBox datamovimentoa;
        private System.Windows.Forms.MaskedTextBox datamovimentoda;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.CheckBox ckM;
        private System.ComponentModel.IContainer components = null;
        #endregion Controlli

        #region Variabili di classe
        private DataInterface _dataInterface = new DataInterface();
        /// <summary>
        /// Provides IsDate, which ControlloDati uses to check both date fields.
        /// </summary>
        private UtilitiesSupport util = new UtilitiesSupport();
        #endregion Variabili di classe

        #region Costruttori e override
        //Costruttori
        public FrmStampaLibroGiornale()
        {

            InitializeComponent();
            // Runs after InitializeComponent, so these Program RGB values override the fixed
            // background colour set in the layout code.
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
        }

        //Esegue il caricamento del form (DNF)
        public override Boolean Edit()
        {
           
            try
            {
                #region Controlli dati

                // Must precede CaricaFunzioni, which builds the start date from this text: for
                // example, a year of 2023 gives "01/01/2023".
                esercizio.Text = Program.annoAccesso.ToString();
                CaricaFunzioni();

                #endregion Controlli dati
            }
            catch (Exception ex)
            {
                string appoggio = "Inizializzazione form" + System.Environment.NewLine;
                MessageBox.Show(appoggio + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returning false tells the caller that loading failed, after the message
                // (including any error wrapped by CaricaFunzioni) has been shown.
                return false;
            }
            finally
            {
            }
            return true;

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Costruttori e override

        #region funzioni e metodi
        private void CaricaFunzioni()
        {
            try
            {
                // All four movement types start selected, so by default Elabora's filter includes
                // every type.
                ckA.Checked = ckI.Checked = ckR.Checked = ckM.Checked = true;

                datamovimentoda.Text = "01/01/" + esercizio.Text;
                // Defaults to the access date; if that falls in a different year from the fiscal
                // year, ControlloDati rejects the range until it is edited.
                datamovimentoa.Text = Program.dataSistemaAccesso.ToShortDateString();

            }
            catch (Exception ex)
            {
                // Rethrows with a prefixed message; Edit catches it and shows it to the user.
                throw new Exception("Errore sql nel caricamento elenco movimenti:" + System.Environment.NewLine + ex.Message);
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, which shows a message, usually moves
        /// focus to the offending field and returns false: both dates valid, start not after end,
        /// both dates in the fiscal year, and a folder chosen when exporting.
        /// </summary>
        private Boolean ControlloDati()
        {
            if (!util.IsDate(datamovimentoda.Text, true))
            {
                MessageBox.Show("Data errata", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                datamovimentoda.Focus();
                return false;
            }
            if (!util.IsDate(datamovimentoa.Text, true))
            {
                MessageBox.Show("Data errata", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                datamovimentoa.Focus();
                return false;
            }

            // The interval is compared only when both masked fields hold something besides their
            // slashes and spaces.
            if (datamovimentoda.Text.Replace("/", "").Trim() != "" && datamovimentoa.Text.Replace("/", "").Trim() != "")
            {
                //intervallo
                if (Convert.ToDateTime(datamovimentoda.Text) > Convert.ToDateTime(datamovimentoa.Text))
                {
                    MessageBox.Show("Controllare l'intervallo", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    datamovimentoda.Focus();
                    return false;
                }
            }

            // The year is compared as text with the fiscal-year field: for example, 15/03/2023
            // gives "2023", which must equal esercizio.Text exactly.
            if (Convert.ToDateTime(datamovimentoda.Text).Year.ToString() != esercizio.Text || Convert.ToDateTime(datamovimentoa.Text).Year.ToString() != esercizio.Text)
            { 
                MessageBox.Show("L'intervallo delle date deve essere compreso nell'esercizio", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                datamovimentoda.Focus();
                return false;
            }

            // A folder is required only when PDF export is chosen; in preview mode an empty path
            // is accepted.
            if (string.IsNullOrEmpty(txtPdfFolder.Text) && ckEsportaPDF.Checked)
            {
                MessageBox.Show("Selezionare il percorso dove esportare il file (doppio click sul campo)", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        #endregion funzioni e metodi

        #region eventi del form

        private void btnElaborazione_Click(object sender, EventArgs e)
        {
            // Elabora runs only when every validation step has passed.
            if (ControlloDati())
            {
                Elabora();
            }
        }

        private void Elabora()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
               
                ReportDocument cR = new ReportDocument();
                // The report directory comes from the app setting named by Program.prefixTest plus
                // "PathReport", so the prefix selects which configured path is used.
                cR.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\StampaLibroGiornale.rpt");

                DataEntityThier.StampaLibroGiornale sL = new DataEntityThier.StampaLibroGiornale();

                sL.EsercizioCorrente = Convert.ToInt32(esercizio.Text);
                sL.IdEnte = Program.idEnteAccessoLogIn;
                sL.DallaData = Convert.ToDateTime(datamovimentoda.Text);
                sL.AllaData = Convert.ToDateTime(datamovimentoa.Text);
                // Each checked box adds a pair of quoted codes followed by spaces; for example,
                // with A and R checked this gives "'A' 'SA' 'R' 'SR' ".
                sL.TipiMovimento = (ckA.Checked ? "'A' 'SA' " : "") + (ckI.Checked ? "'I' 'SI' " : "") + (ckR.Checked ? "'R' 'SR' " : "") + (ckM.Checked ? "'M' 'SM' " : "");
                // Continuing the example, spaces become commas: "'A','SA','R','SR',".
                sL.TipiMovimento = sL.TipiMovimento.Replace(" ", ",");
                // The trailing comma is dropped and the list is wrapped, giving
                // "('A','SA','R','SR')"; with no box checked the string stays empty and gets no
                // parentheses.
                if (!string.IsNullOrEmpty(sL.TipiMovimento)) sL.TipiMovimento = "(" + sL.TipiMovimento.Remove(sL.TipiMovimento.Length - 1, 1) + ")";

                // The filter properties must all be set before EstraiDati is called, since the
                // report is bound to whatever that call returns.
                cR.SetDataSource(sL.EstraiDati());

                // Formula texts are wrapped in single quotes so that Crystal reads them as string
                // literals.
                cR.DataDefinition.FormulaFields["PERIODO"].Text = "'LIBRO GIORNALE MOVIMENTI DAL " + datamovimentoda.Text + " AL " + datamovimentoa.Text + "'";
                // A null name becomes empty, and single quotes inside it are doubled so the quoted
                // literal stays intact.
                cR.DataDefinition.FormulaFields["RAGIONESOCIALE"].Text = "'" + (Program.denominazioneSede ?? "").Replace("'", "''") + "'";
                cR.DataDefinition.FormulaFields["ANNO"].Text = "'SALDO FINALE " + esercizio.Text + "'";


                if (ckEsportaPDF.Checked)
                {
                    CrystalDecisions.Shared.ExportOptions expO = new CrystalDecisions.Shared.ExportOptions();
                    CrystalDecisions.Shared.PdfFormatOptions pfo = new CrystalDecisions.Shared.PdfFormatOptions();
                    CrystalDecisions.Shared.DiskFileDestinationOptions dfo = new CrystalDecisions.Shared.DiskFileDestinationOptions();
                    // From here on, the report's own ExportOptions object is configured; the
                    // instance created just above is replaced.
                    expO = cR.ExportOptions;
                    pfo.CreateBookmarksFromGroupTree = true;
                    expO.ExportFormatType = CrystalDecisions.Shared.ExportFormatType.PortableDocFormat;
                    expO.FormatOptions = pfo;
                    expO.ExportDestinationType = CrystalDecisions.Shared.ExportDestinationType.DiskFile;
                    // Slashes in the dates become underscores for the file name: for example,
                    // C:\out with 01/01/2023–31/12/2023 gives "C:\out\Libro giornale movimenti dal
                    // 01_01_2023 al 31_12_2023.PDF".
                    dfo.DiskFileName = txtPdfFolder.Text.Trim() + "\\Libro giornale movimenti dal " + datamovimentoda.Text.Replace("/", "_") + " al " + datamovimentoa.Text.Replace("/", "_") + ".PDF";
                    expO.DestinationOptions = dfo;
                    cR.Export();
                    // Disposed only after exporting; in the preview branch the document is handed
                    // to the viewer instead.
                    cR.Dispose();
                    MessageBox.Show("Esportazione eseguita con successo", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    ReportViewer rv = new ReportViewer(cR);
                    rv.Text = "Stampa Libro Giornale ";
                    rv.Show();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Restores the cursor whether the report succeeded or failed.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// First disables every item on the MDI parent's toolbar, then re-enables close, print and
        /// help; this assumes MdiParent is an mdiForm.
        /// </summary>
        public override void setToolBarButtons()
        {
            foreach (ToolStripItem ts in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
            {
                ts.Enabled = false;
            }

            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
            //richiamo la sicurezza       

            btnElaborazione.Enabled  = new LevelSecurityUser("chiusura mensile", Program.userRoles, true).UserEnable; 
        }


        /// <summary>
        /// The path box is read-only, so this picker is the only way to set it; cancelling leaves
        /// the previous path unchanged.
        /// </summary>
        private void txtPdfFolder_DoubleClick(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
            folderBrowserDialog1.ShowNewFolderButton = true;
            DialogResult dr = folderBrowserDialog1.ShowDialog();
            if (dr == DialogResult.OK)
            {
                txtPdfFolder.Text = folderBrowserDialog1.SelectedPath;
            }
        }
        #endregion eventi del form

        #region Layout
        /// <summary>
        /// The year field uses mask "9999" and the date fields use "00/00/0000", which are the text
        /// shapes that ControlloDati and Elabora parse.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtPdfFolder = new System.Windows.Forms.TextBox();
            this.ckEsportaPDF = new System.Windows.Forms.CheckBox();
            this.esercizio = new System.Windows.Forms.MaskedTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ckR = new System.Windows.Forms.CheckBox();
            this.ckI = new System.Windows.Forms.CheckBox();
            this.ckA = new System.Windows.Forms.CheckBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnElaborazione = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.datamovimentoa = new System.Windows.Forms.MaskedTextBox();
            this.datamovimentoda = new System.Windows.Forms.MaskedTextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.ckM = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ckM);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.datamovimentoa);
            this.groupBox1.Controls.Add(this.datamovimentoda);
            this.groupBox1.Controls.Add(this.label26);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtPdfFolder);
            this.groupBox1.Controls.Add(this.ckEsportaPDF);
            this.groupBox1.Controls.Add(this.esercizio);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.ckR);
            this.groupBox1.Controls.Add(this.ckI);
            this.groupBox1.Controls.Add(this.ckA);
            this.groupBox1.Controls.Add(this.lblMessage);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(44, 26);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(653, 400);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Opzioni";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Teal;
            this.label3.Location = new System.Drawing.Point(177, 315);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(395, 15);
            this.label3.TabIndex = 59;
            this.label3.Text = "Selezione percorso di esportazione (doppio click sul campo)";
            // 
            // txtPdfFolder
            // 
            this.txtPdfFolder.Location = new System.Drawing.Point(165, 333);
            this.txtPdfFolder.Name = "txtPdfFolder";
            this.txtPdfFolder.ReadOnly = true;
            this.txtPdfFolder.Size = new System.Drawing.Size(468, 21);
            this.txtPdfFolder.TabIndex = 58;
            this.txtPdfFolder.DoubleClick += new System.EventHandler(this.txtPdfFolder_DoubleClick);
            // 
            // ckEsportaPDF
            // 
            this.ckEsportaPDF.AutoSize = true;
            this.ckEsportaPDF.ForeColor = System.Drawing.Color.Teal;
            this.ckEsportaPDF.Location = new System.Drawing.Point(10, 333);
            this.ckEsportaPDF.Name = "ckEsportaPDF";
            this.ckEsportaPDF.Size = new System.Drawing.Size(122, 19);
            this.ckEsportaPDF.TabIndex = 57;
            this.ckEsportaPDF.Text = "Esporta in PDF";
            this.ckEsportaPDF.UseVisualStyleBackColor = true;
            // 
            // esercizio
            // 
            this.esercizio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.esercizio.Location = new System.Drawing.Point(299, 17);
            this.esercizio.Mask = "9999";
            this.esercizio.Name = "esercizio";
            this.esercizio.Size = new System.Drawing.Size(39, 21);
            this.esercizio.TabIndex = 55;
            this.esercizio.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(211, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 15);
            this.label1.TabIndex = 56;
            this.label1.Text = "Esercizio";
            // 
            // ckR
            // 
            this.ckR.AutoSize = true;
            this.ckR.Location = new System.Drawing.Point(206, 240);
            this.ckR.Name = "ckR";
            this.ckR.Size = new System.Drawing.Size(136, 19);
            this.ckR.TabIndex = 10;
            this.ckR.Text = "Reversali (storni)";
            this.ckR.UseVisualStyleBackColor = true;
            // 
            // ckI
            // 
            this.ckI.AutoSize = true;
            this.ckI.Location = new System.Drawing.Point(206, 215);
            this.ckI.Name = "ckI";
            this.ckI.Size = new System.Drawing.Size(128, 19);
            this.ckI.TabIndex = 9;
            this.ckI.Text = "Impegni (storni)";
            this.ckI.UseVisualStyleBackColor = true;
            // 
            // ckA
            // 
            this.ckA.AutoSize = true;
            this.ckA.Location = new System.Drawing.Point(206, 190);
            this.ckA.Name = "ckA";
            this.ckA.Size = new System.Drawing.Size(159, 19);
            this.ckA.TabIndex = 8;
            this.ckA.Text = "Accertamenti (storni)";
            this.ckA.UseVisualStyleBackColor = true;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(21, 194);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(0, 15);
            this.lblMessage.TabIndex = 49;
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // btnElaborazione
            // 
            this.btnElaborazione.FlatAppearance.BorderSize = 2;
            this.btnElaborazione.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            this.btnElaborazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnElaborazione.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnElaborazione.Location = new System.Drawing.Point(268, 456);
            this.btnElaborazione.Name = "btnElaborazione";
            this.btnElaborazione.Size = new System.Drawing.Size(162, 55);
            this.btnElaborazione.TabIndex = 13;
            this.btnElaborazione.Text = "Avvia l'elaborazione";
            this.btnElaborazione.UseVisualStyleBackColor = true;
            this.btnElaborazione.Click += new System.EventHandler(this.btnElaborazione_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(338, 95);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(63, 15);
            this.label2.TabIndex = 63;
            this.label2.Text = "Alla data";
            // 
            // datamovimentoa
            // 
            this.datamovimentoa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.datamovimentoa.Location = new System.Drawing.Point(424, 92);
            this.datamovimentoa.Mask = "00/00/0000";
            this.datamovimentoa.Name = "datamovimentoa";
            this.datamovimentoa.Size = new System.Drawing.Size(81, 21);
            this.datamovimentoa.TabIndex = 62;
            this.datamovimentoa.ValidatingType = typeof(System.DateTime);
            // 
            // datamovimentoda
            // 
            this.datamovimentoda.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.datamovimentoda.Location = new System.Drawing.Point(214, 92);
            this.datamovimentoda.Mask = "00/00/0000";
            this.datamovimentoda.Name = "datamovimentoda";
            this.datamovimentoda.Size = new System.Drawing.Size(81, 21);
            this.datamovimentoda.TabIndex = 61;
            this.datamovimentoda.ValidatingType = typeof(System.DateTime);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label26.Location = new System.Drawing.Point(92, 95);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(73, 15);
            this.label26.TabIndex = 60;
            this.label26.Text = "Dalla data";
            // 
            // ckM
            // 
            this.ckM.AutoSize = true;
            this.ckM.Location = new System.Drawing.Point(206, 265);
            this.ckM.Name = "ckM";
            this.ckM.Size = new System.Drawing.Size(128, 19);
            this.ckM.TabIndex = 64;
            this.ckM.Text = "Mandati (storni)";
            this.ckM.UseVisualStyleBackColor = true;
            // 
            // FrmStampaLibroGiornale
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(196, 218, 252);
            this.ClientSize = new System.Drawing.Size(723, 550);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnElaborazione);
            this.Name = "FrmStampaLibroGiornale";
            this.Opacity = 0.5D;
            this.Text = "Stampa Libro Giornale";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion Layout
    }
}
