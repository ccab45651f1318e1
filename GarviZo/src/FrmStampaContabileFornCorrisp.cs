/*
 * Collects filters for a ledger print of suppliers and correspondents and shows the result as a
 * Crystal Reports report. Edit fills the category list and defaults the end date. The button first
 * runs ControlloDati and, only if it passes, Elabora. Elabora copies every filter into a
 * StampaDettaglioContabileFornCorrisp object, extracts a DataSet, loads an .rpt file from the
 * configured report folder, sets its formula fields and opens it in a ReportViewer. With
 * "movimenti aperti" checked, the same query object produces two reports, one per movement type;
 * otherwise it produces one detail report.
 */
namespace GarviZo
{
    using DataEntityThier;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Configuration;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// MDI child form. The designer controls sit alongside a DataInterface, used for the category
    /// lookup, and a UtilitiesSupport, used for date checks.
    /// </summary>
    public class FrmStampaContabileFornCorrisp : childForm
    {
        private Button btnElaborazione;
        private CheckBox ckRiepilogo;
        private ComboBox cboCategorie;
        private IContainer components = null;
        private DataInterface _dataInterface = new DataInterface();
        private GroupBox groupBox1;
        private Label label1;
        private MaskedTextBox datamovimentoa;
        private MaskedTextBox datamovimentoda;
        private Label label26;
        private Label lblCategoria;
        private TextBox codicericercaA;
        private Label label7;
        private TextBox codicericercaDa;
        private Label lblCodiceRicerca;
        private TextBox RagioneSocialeA;
        private Label label2;
        private TextBox RagioneSocialeDa;
        private Label label3;
        private UtilitiesSupport util = new UtilitiesSupport();
        private MaskedTextBox DalCapitolo;
        private MaskedTextBox AlCapitolo;
        private Label label4;
        private Label label6;
        private CheckBox ckSoloAperti;

        public FrmStampaContabileFornCorrisp()
        {
            this.InitializeComponent();
            // Runs after InitializeComponent, so the program-wide colour replaces the one set by
            // the designer.
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
        }

        /// <summary>
        /// Loads the categories and sets the end date to the access date, leaving the start date
        /// blank. If the category load fails, it shows the message and returns false.
        /// </summary>
        public override bool Edit()
        {
            try
            {
                this.CaricaCboCategorie();
                this.datamovimentoa.Text = Program.dataSistemaAccesso.ToShortDateString();
            }
            catch (Exception exception)
            {
                string text1 = "Inizializzazione form" + Environment.NewLine;
                MessageBox.Show(text1 + exception.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
            }
            return true;
        }

        private void CaricaCboCategorie()
        {
            try
            {
                this.cboCategorie.Items.Clear();
                // Filters by selected year and entity, sorted by description; Esercizio and IdEnte
                // are concatenated unquoted, so they are read as numeric values.
                DataTable table = this._dataInterface.returnData("Id, Categoria, Descrizione", "TabellaCategorieFornCorrisp", "Esercizio = " + GlobalEnvironment.EsercizioSelezionato + " And IdEnte = " + GlobalEnvironment.IdEnteSelezionato, "Descrizione");
                if (table.Rows.Count == 0)
                {
                    // With no rows the combo is left empty and unbound, so SelectedValue stays
                    // null and Elabora applies no category filter.
                    return;
                }
                else
                {
                    List<MyCollection> myCollection = new List<MyCollection>();
                    // The leading empty entry has key "", which Elabora reads as "all categories".
                    myCollection.Add(new MyCollection("", ""));
                    foreach (DataRow row in table.Rows)
                    {
                        // A row with Id 5, Categoria "A " and Descrizione "Servizi" appears as "A
                        // - Servizi" with value 5.
                        myCollection.Add(new MyCollection(row["Id"], row["Categoria"].ToString().Trim() + " - " + row["Descrizione"].ToString().Trim()));
                    }
                    this.cboCategorie.DataSource = myCollection;
                    this.cboCategorie.ValueMember = "getKey";
                    this.cboCategorie.DisplayMember = "getValue";
                    this.cboCategorie.SelectedIndex = 0;
                }
            }
            catch (Exception exception)
            {
                // The "Categorie" prefix lets the message shown by Edit say which step failed.
                throw new Exception("Categorie" + Environment.NewLine + exception.Message);
            }
        }

        /// <summary>
        /// Checks run in order and stop at the first failure, focusing the offending field. Each
        /// date has its "/" mask literals stripped, so an untouched mask counts as empty and is
        /// allowed.
        /// </summary>
        private bool ControlloDati()
        {
            if ((this.datamovimentoda.Text.Replace("/", "").Trim() != "") && !this.util.IsDate(this.datamovimentoda.Text, true))
            {
                MessageBox.Show("Data errata", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.datamovimentoda.Focus();
                return false;
            }
            if ((this.datamovimentoa.Text.Replace("/", "").Trim() != "") && !this.util.IsDate(this.datamovimentoa.Text, true))
            {
                MessageBox.Show("Data errata", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.datamovimentoa.Focus();
                return false;
            }
            // Order is checked only when both dates are filled, so one open end is accepted.
            if ((((this.datamovimentoda.Text.Replace("/", "").Trim() != "") && (this.datamovimentoa.Text.Replace("/", "").Trim() != "")) && (Convert.ToDateTime(this.datamovimentoda.Text) > Convert.ToDateTime(this.datamovimentoa.Text))) )
            {
                MessageBox.Show("Controllare l'intervallo", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.datamovimentoda.Focus();
                return false;
            }
            // The comparison is on strings, and any non-empty text compares greater than "". So
            // filling only the "Dal" field, e.g. "A1" against "", is rejected as a reversed range;
            // leaving both empty passes.
            if (DalCapitolo.Text.Trim().CompareTo(AlCapitolo.Text.Trim()) > 0)
            {
                MessageBox.Show("Intervallo errato", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                DalCapitolo.Focus();
                return false;
            }
            if (this.codicericercaDa.Text.Trim().CompareTo(this.codicericercaA.Text.Trim()) > 0)
            {
                MessageBox.Show("Intervallo errato", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.codicericercaDa.Focus();
                return false;
            }
            if (this.RagioneSocialeDa.Text.Trim().CompareTo(this.RagioneSocialeA.Text.Trim()) > 0)
            {
                MessageBox.Show("Intervallo errato", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.RagioneSocialeDa.Focus();
                return false;
            }
            return true;
        }

        private void btnElaborazione_Click(object sender, EventArgs e)
        {

            if (this.ControlloDati())
            {
                this.Elabora();
            }
        }

        /// <summary>
        /// Any failure while extracting, loading or showing a report ends in the message box below.
        /// Viewers opened before the failure stay open.
        /// </summary>
        private void Elabora()
        {
            DataSet ds = new DataSet();
            try
            {
                StampaDettaglioContabileFornCorrisp temp = new StampaDettaglioContabileFornCorrisp();
                temp.EsercizioCorrente = Program.annoAccesso;
                temp.IdEnte = Program.idEnteAccessoLogIn;
                temp.DalCodiceRicerca = this.codicericercaDa.Text.Trim();
                temp.AlCodiceRicerca = this.codicericercaA.Text.Trim();
                temp.DallaRagSoc = this.RagioneSocialeDa.Text.Trim();
                temp.AllaRagSoc = this.RagioneSocialeA.Text.Trim();
                temp.CapitoloDal = DalCapitolo.Text.Trim();
                temp.CapitoloAl = AlCapitolo.Text.Trim();
                temp.SoloAperti = ckSoloAperti.Checked;
                // An empty or unparsable date becomes DateTime.MinValue, which the title logic
                // below treats as "no bound".
                try
                {
                    temp.DataDal = Convert.ToDateTime(this.datamovimentoda.Text);
                }
                catch
                {
                    temp.DataDal = DateTime.MinValue;
                }
                try
                {
                    temp.DataAl = Convert.ToDateTime(this.datamovimentoa.Text);
                }
                catch
                {
                    temp.DataAl = DateTime.MinValue;
                }
                // A non-empty key is parsed as an integer; otherwise IdCategoriaFornCorrisp is
                // left unset.
                if (cboCategorie.SelectedValue != null && cboCategorie.SelectedValue.ToString().Trim() != "")
                    temp.IdCategoriaFornCorrisp = Convert.ToInt32(cboCategorie.SelectedValue.ToString());
                CrystalDecisions.CrystalReports.Engine.ReportDocument reportDocument = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                // Open-items mode extracts twice from the same object, changing only
                // TipoMovimento: "I" for the report titled for suppliers, "A" for the one titled
                // for correspondents. Each EstraiDati call replaces ds.
                if (ckSoloAperti.Checked)
                {
                    temp.TipoMovimento = "I";
                    ds = temp.EstraiDati();
                    reportDocument.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + @"\ElencoMovimentiApertiFornCorrisp.rpt");
                    // Title choice: with both dates at MinValue it shows only the year; with only
                    // the start missing it shows "AL" plus the end date; otherwise it shows both.
                    // The formula text is wrapped in single quotes so Crystal reads it as a string
                    // literal.
                    if ((temp.DataDal == DateTime.MinValue) && (temp.DataAl == DateTime.MinValue))
                        reportDocument.DataDefinition.FormulaFields["Titolo"].Text = "'ELENCO MOVIMENTI APERTI FORNITORI ESERCIZIO " + Program.annoAccesso + "'";
                    else
                    {
                        if(temp.DataDal == DateTime.MinValue)
                            reportDocument.DataDefinition.FormulaFields["Titolo"].Text = "'ELENCO MOVIMENTI APERTI FORNITORI ESERCIZIO " + Program.annoAccesso + " AL " + temp.DataAl.ToShortDateString() + "'";
                        else
                            reportDocument.DataDefinition.FormulaFields["Titolo"].Text = "'ELENCO MOVIMENTI APERTI FORNITORI ESERCIZIO " + Program.annoAccesso + " DAL " + temp.DataDal.ToShortDateString() + " AL" + temp.DataAl.ToShortDateString() + "'";
                    }
                    reportDocument.SetDataSource(ds);
                    ReportThier.ReportViewer viewer = new ReportThier.ReportViewer(reportDocument);
                    viewer.Text = "Elenco movimenti aperti Fornitori";
                    viewer.Show();
                    // A second ReportDocument is needed because the first is still bound to the
                    // viewer just shown.
                    CrystalDecisions.CrystalReports.Engine.ReportDocument reportDocument1 = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                    temp.TipoMovimento = "A";
                    ds = temp.EstraiDati();
                    reportDocument1.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + @"\ElencoMovimentiApertiFornCorrisp.rpt");
                    if ((temp.DataDal == DateTime.MinValue) && (temp.DataAl == DateTime.MinValue))
                        reportDocument1.DataDefinition.FormulaFields["Titolo"].Text = "'ELENCO MOVIMENTI APERTI CORRISPONDENTI ESERCIZIO " + Program.annoAccesso + "'";
                    else
                    {
                        if (temp.DataDal == DateTime.MinValue)
                            reportDocument1.DataDefinition.FormulaFields["Titolo"].Text = "'ELENCO MOVIMENTI APERTI CORRISPONDENTI ESERCIZIO " + Program.annoAccesso + " AL " + temp.DataAl.ToShortDateString() + "'";
                        else
                            reportDocument1.DataDefinition.FormulaFields["Titolo"].Text = "'ELENCO MOVIMENTI APERTI CORRISPONDENTI ESERCIZIO " + Program.annoAccesso + " DAL " + temp.DataDal.ToShortDateString() + " AL" + temp.DataAl.ToShortDateString() + "'";
                    }
                    reportDocument1.SetDataSource(ds);
                    viewer = new ReportThier.ReportViewer(reportDocument1);
                    viewer.Text = "Elenco movimenti aperti Corrispondenti";
                    viewer.Show();
                }
                else
                {
                    // Detail mode ignores the movement type, because TipoMovimento is not set on
                    // this path.
                    ds = temp.EstraiDati();

                    reportDocument.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + @"\DettaglioContabileFornCorrisp.rpt");
                    // AllaData gets the raw masked text, so a blank end date appears as its mask
                    // literals rather than a date.
                    reportDocument.DataDefinition.FormulaFields["AllaData"].Text = "'" + this.datamovimentoa.Text + "'";
                    // SoloRiepilogo is passed as the formula number 1 or 0, taken from the summary
                    // checkbox.
                    if (ckRiepilogo.Checked)
                        reportDocument.DataDefinition.FormulaFields["SoloRiepilogo"].Text = "1";
                    else
                        reportDocument.DataDefinition.FormulaFields["SoloRiepilogo"].Text = "0";

                    reportDocument.SetDataSource(ds);
                    ReportThier.ReportViewer viewer = new ReportThier.ReportViewer(reportDocument);
                    viewer.Text = this.Text;
                    viewer.Show();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                // Resets the cursor whether the report opened or an error was shown.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Assumes MdiParent is an mdiForm. It disables every toolbar item, then re-enables close,
        /// print and help only.
        /// </summary>
        public override void setToolBarButtons()
        {
            foreach (ToolStripItem item in ((mdiForm)base.MdiParent).ToolStripPrincipale.Items)
            {
                item.Enabled = false;
            }
            ((mdiForm)base.MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)base.MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
            ((mdiForm)base.MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)base.MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = false;
            ((mdiForm)base.MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
            // Whether processing is allowed depends on the user's roles for the "chiusura mensile"
            // security level.
            this.btnElaborazione.Enabled = new LevelSecurityUser("chiusura mensile", Program.userRoles, true).UserEnable;
        }


        /// <summary>
        /// The summary option applies only to the detail report, so it is locked while open-items
        /// mode is on. Either change clears it.
        /// </summary>
        private void ckSoloAperti_CheckedChanged(object sender, EventArgs e)
        {
            if (ckSoloAperti.Checked)
            {
                ckRiepilogo.Checked = false;
                ckRiepilogo.Enabled = false;
            }
            else
            {
                ckRiepilogo.Checked = false;
                ckRiepilogo.Enabled = true;
            }
        }

        /// <summary>
        /// Releases the designer components container before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The date masks "00/00/0000" require digits and validate as DateTime.
        /// The chapter mask "A999999999" takes a required alphanumeric followed by optional digits.
        /// The Opacity and BackColor set here are the designer's; the constructor overrides the
        /// colour afterwards.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.DalCapitolo = new System.Windows.Forms.MaskedTextBox();
            this.AlCapitolo = new System.Windows.Forms.MaskedTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.ckRiepilogo = new System.Windows.Forms.CheckBox();
            this.cboCategorie = new System.Windows.Forms.ComboBox();
            this.lblCategoria = new System.Windows.Forms.Label();
            this.RagioneSocialeA = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.RagioneSocialeDa = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.codicericercaA = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.codicericercaDa = new System.Windows.Forms.TextBox();
            this.lblCodiceRicerca = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.datamovimentoa = new System.Windows.Forms.MaskedTextBox();
            this.datamovimentoda = new System.Windows.Forms.MaskedTextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.btnElaborazione = new System.Windows.Forms.Button();
            this.ckSoloAperti = new System.Windows.Forms.CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ckSoloAperti);
            this.groupBox1.Controls.Add(this.DalCapitolo);
            this.groupBox1.Controls.Add(this.AlCapitolo);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.ckRiepilogo);
            this.groupBox1.Controls.Add(this.cboCategorie);
            this.groupBox1.Controls.Add(this.lblCategoria);
            this.groupBox1.Controls.Add(this.RagioneSocialeA);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.RagioneSocialeDa);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.codicericercaA);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.codicericercaDa);
            this.groupBox1.Controls.Add(this.lblCodiceRicerca);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.datamovimentoa);
            this.groupBox1.Controls.Add(this.datamovimentoda);
            this.groupBox1.Controls.Add(this.label26);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(44, 26);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(653, 358);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Opzioni";
            // 
            // DalCapitolo
            // 
            this.DalCapitolo.Location = new System.Drawing.Point(188, 77);
            this.DalCapitolo.Mask = "A999999999";
            this.DalCapitolo.Name = "DalCapitolo";
            this.DalCapitolo.Size = new System.Drawing.Size(100, 21);
            this.DalCapitolo.TabIndex = 102;
            // 
            // AlCapitolo
            // 
            this.AlCapitolo.Location = new System.Drawing.Point(462, 77);
            this.AlCapitolo.Mask = "A999999999";
            this.AlCapitolo.Name = "AlCapitolo";
            this.AlCapitolo.Size = new System.Drawing.Size(100, 21);
            this.AlCapitolo.TabIndex = 103;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(301, 83);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(76, 15);
            this.label4.TabIndex = 105;
            this.label4.Text = "Al Capitolo";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(27, 83);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(86, 15);
            this.label6.TabIndex = 104;
            this.label6.Text = "Dal Capitolo";
            // 
            // ckRiepilogo
            // 
            this.ckRiepilogo.AutoSize = true;
            this.ckRiepilogo.Location = new System.Drawing.Point(462, 271);
            this.ckRiepilogo.Name = "ckRiepilogo";
            this.ckRiepilogo.Size = new System.Drawing.Size(141, 19);
            this.ckRiepilogo.TabIndex = 101;
            this.ckRiepilogo.Text = "Stampa Riepilogo";
            this.ckRiepilogo.UseVisualStyleBackColor = true;
            // 
            // cboCategorie
            // 
            this.cboCategorie.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCategorie.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboCategorie.FormattingEnabled = true;
            this.cboCategorie.Location = new System.Drawing.Point(188, 107);
            this.cboCategorie.Name = "cboCategorie";
            this.cboCategorie.Size = new System.Drawing.Size(406, 23);
            this.cboCategorie.TabIndex = 99;
            // 
            // lblCategoria
            // 
            this.lblCategoria.AutoSize = true;
            this.lblCategoria.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCategoria.Location = new System.Drawing.Point(27, 110);
            this.lblCategoria.Name = "lblCategoria";
            this.lblCategoria.Size = new System.Drawing.Size(94, 15);
            this.lblCategoria.TabIndex = 100;
            this.lblCategoria.Text = "Categoria F/C";
            // 
            // RagioneSocialeA
            // 
            this.RagioneSocialeA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RagioneSocialeA.Location = new System.Drawing.Point(188, 230);
            this.RagioneSocialeA.MaxLength = 50;
            this.RagioneSocialeA.Name = "RagioneSocialeA";
            this.RagioneSocialeA.Size = new System.Drawing.Size(459, 21);
            this.RagioneSocialeA.TabIndex = 97;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(27, 233);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(141, 15);
            this.label2.TabIndex = 98;
            this.label2.Text = "Alla Ragione Sociale";
            // 
            // RagioneSocialeDa
            // 
            this.RagioneSocialeDa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RagioneSocialeDa.Location = new System.Drawing.Point(188, 191);
            this.RagioneSocialeDa.MaxLength = 50;
            this.RagioneSocialeDa.Name = "RagioneSocialeDa";
            this.RagioneSocialeDa.Size = new System.Drawing.Size(459, 21);
            this.RagioneSocialeDa.TabIndex = 95;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(27, 194);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(151, 15);
            this.label3.TabIndex = 96;
            this.label3.Text = "Dalla Ragione Sociale";
            // 
            // codicericercaA
            // 
            this.codicericercaA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.codicericercaA.Location = new System.Drawing.Point(462, 146);
            this.codicericercaA.MaxLength = 50;
            this.codicericercaA.Name = "codicericercaA";
            this.codicericercaA.Size = new System.Drawing.Size(106, 21);
            this.codicericercaA.TabIndex = 93;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(301, 149);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(145, 15);
            this.label7.TabIndex = 94;
            this.label7.Text = "Al Codice Ricerca F/C";
            // 
            // codicericercaDa
            // 
            this.codicericercaDa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.codicericercaDa.Location = new System.Drawing.Point(188, 146);
            this.codicericercaDa.MaxLength = 50;
            this.codicericercaDa.Name = "codicericercaDa";
            this.codicericercaDa.Size = new System.Drawing.Size(106, 21);
            this.codicericercaDa.TabIndex = 91;
            // 
            // lblCodiceRicerca
            // 
            this.lblCodiceRicerca.AutoSize = true;
            this.lblCodiceRicerca.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCodiceRicerca.Location = new System.Drawing.Point(27, 149);
            this.lblCodiceRicerca.Name = "lblCodiceRicerca";
            this.lblCodiceRicerca.Size = new System.Drawing.Size(155, 15);
            this.lblCodiceRicerca.TabIndex = 92;
            this.lblCodiceRicerca.Text = "Dal Codice Ricerca F/C";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(300, 46);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(63, 15);
            this.label1.TabIndex = 38;
            this.label1.Text = "Alla data";
            // 
            // datamovimentoa
            // 
            this.datamovimentoa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.datamovimentoa.Location = new System.Drawing.Point(462, 43);
            this.datamovimentoa.Mask = "00/00/0000";
            this.datamovimentoa.Name = "datamovimentoa";
            this.datamovimentoa.Size = new System.Drawing.Size(81, 21);
            this.datamovimentoa.TabIndex = 37;
            this.datamovimentoa.ValidatingType = typeof(System.DateTime);
            // 
            // datamovimentoda
            // 
            this.datamovimentoda.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.datamovimentoda.Location = new System.Drawing.Point(190, 43);
            this.datamovimentoda.Mask = "00/00/0000";
            this.datamovimentoda.Name = "datamovimentoda";
            this.datamovimentoda.Size = new System.Drawing.Size(81, 21);
            this.datamovimentoda.TabIndex = 36;
            this.datamovimentoda.ValidatingType = typeof(System.DateTime);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label26.Location = new System.Drawing.Point(27, 46);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(73, 15);
            this.label26.TabIndex = 35;
            this.label26.Text = "Dalla data";
            // 
            // btnElaborazione
            // 
            this.btnElaborazione.FlatAppearance.BorderSize = 2;
            this.btnElaborazione.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnElaborazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnElaborazione.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnElaborazione.Location = new System.Drawing.Point(283, 390);
            this.btnElaborazione.Name = "btnElaborazione";
            this.btnElaborazione.Size = new System.Drawing.Size(162, 55);
            this.btnElaborazione.TabIndex = 15;
            this.btnElaborazione.Text = "Avvia l\'elaborazione";
            this.btnElaborazione.UseVisualStyleBackColor = true;
            this.btnElaborazione.Click += new System.EventHandler(this.btnElaborazione_Click);
            // 
            // ckSoloAperti
            // 
            this.ckSoloAperti.AutoSize = true;
            this.ckSoloAperti.Location = new System.Drawing.Point(188, 271);
            this.ckSoloAperti.Name = "ckSoloAperti";
            this.ckSoloAperti.Size = new System.Drawing.Size(233, 19);
            this.ckSoloAperti.TabIndex = 106;
            this.ckSoloAperti.Text = "Stampa elenco movimenti aperti";
            this.ckSoloAperti.UseVisualStyleBackColor = true;
            this.ckSoloAperti.CheckedChanged += new System.EventHandler(this.ckSoloAperti_CheckedChanged);
            // 
            // FrmStampaContabileFornCorrisp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(723, 498);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnElaborazione);
            this.Name = "FrmStampaContabileFornCorrisp";
            this.Opacity = 0.5;
            this.Text = "Stampa dettaglio contabile Fornitori/Corrispondenti";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
