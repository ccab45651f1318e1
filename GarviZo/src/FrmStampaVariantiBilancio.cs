/*
 * Prints the budget variants report for a range of years, with an optional range of variant dates.
 * Edit puts the login year in both year boxes. ControlloDati checks the ranges before Elabora
 * loads StampaVariantialBilancio.rpt. Elabora then fills a StampaVariantealBilancio extraction
 * with the years, the login entity, any valid dates and the consolidated-only flag. It binds the
 * result, sets the entity name formula and opens a ReportViewer.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CrystalDecisions.CrystalReports.Engine;
using System.Configuration;
using DataEntityThier;
using ReportThier;

namespace GarviZo
{
    public partial class FrmStampaVariantiBilancio : GarviZo.childForm
    {
        private DataInterface _dataInterface = new DataInterface();
        private string _numFunzione;
        private readonly UtilitiesSupport util = new UtilitiesSupport();
        public FrmStampaVariantiBilancio()
        {
            InitializeComponent();
            // Colore di sfondo del form
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
        }

        public override bool Edit()
        {
            try
            {
                // Both bounds start at the same year, so a single-year report needs no input.
                annoesercizioiniziale.Text = annoeserciziofinale.Text = Program.annoAccesso.ToString();
            }
            catch (Exception ex)
            {
                var messaggio = "Inizializzazione form" + Environment.NewLine;
                MessageBox.Show(messaggio + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
            }

            return true;
        }
        private bool ControlloDati()
        {
            // The years are compared as strings. For two four-digit years this works like a number
            // comparison, so from "2024" to "2023" gives a positive result and is rejected.
            if (annoesercizioiniziale.Text.Trim().CompareTo(annoeserciziofinale.Text.Trim()) > 0)
            {
                MessageBox.Show("Controllare l'intervallo", this.Text, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                this.annoesercizioiniziale.Focus();
                return false;
            }

            // The mask's "/" literals stay in Text even when nothing was typed. Removing them and
            // trimming turns an untouched "  /  /    " into "", so an empty date is allowed and
            // only a filled, invalid one is rejected.
            if (datavarianteda.Text.Replace("/", "").Trim() != "" && !util.IsDate(datavarianteda.Text, true))
            {
                MessageBox.Show("Data errata", this.Text, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                this.datavarianteda.Focus();
                return false;
            }

            if (datavarianteaa.Text.Replace("/", "").Trim() != "" && !util.IsDate(datavarianteaa.Text, true))
            {
                MessageBox.Show("Data errata", this.Text, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                this.datavarianteaa.Focus();
                return false;
            }
            // The order check runs only when both dates are filled; the checks above have already
            // made sure that each filled date parses.
            if (!string.IsNullOrWhiteSpace(datavarianteda.Text.Replace("/", "").Trim()))
            {
                if (!string.IsNullOrWhiteSpace(datavarianteaa.Text.Replace("/", "").Trim()))
                    if (Convert.ToDateTime(datavarianteda.Text) > Convert.ToDateTime(datavarianteaa.Text))
                    {
                        MessageBox.Show("Controllare l'intervallo", this.Text, MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        this.datavarianteda.Focus();
                        return false;
                    }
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
                this.Cursor = Cursors.WaitCursor;

                ReportDocument rptDoc = new ReportDocument();

                // --------------- Caricamento Report ----------------//

                rptDoc.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\StampaVariantialBilancio.rpt");

                // --------------- Fine Caricamento Report ----------------//

                // Istanzio la classe per l'estrazione
                var mExtrazione = new StampaVariantealBilancio();

                // ESTRAZIONE ----------
                mExtrazione.EsercizioDal = Convert.ToInt32(annoesercizioiniziale.Text);
                // An empty year box makes Convert.ToInt32 throw, and the catch below shows that
                // error in a message box.
                mExtrazione.EsercizioAl = Convert.ToInt32(annoeserciziofinale.Text);
                mExtrazione.IdEnte = Program.idEnteAccessoLogIn;

                // Each date bound is set only when valid, so an empty field leaves that property
                // unset in the extraction.
                if (util.IsDate(datavarianteda.Text, true)) mExtrazione.DataVarianteDal = Convert.ToDateTime(datavarianteda.Text);
                if (util.IsDate(datavarianteaa.Text, true)) mExtrazione.DataVarianteAl = Convert.ToDateTime(datavarianteaa.Text);
                mExtrazione.SeSoloConsolidate = ckSeSoloConsolidate.Checked;

                // After binding, the DenominazioneEnte formula gets the office name as a quoted
                // literal, with each apostrophe doubled, so A'B becomes 'A''B'.
                rptDoc.SetDataSource(mExtrazione.EstraiDati());

                // Passaggio parametri al Report
                // ----------------------------------------
                rptDoc.DataDefinition.FormulaFields["DenominazioneEnte"].Text = "'" + Program.denominazioneSede.Trim().Replace("'", "''") + "'";

                var frm = new ReportViewer(rptDoc);
                frm.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Requires an mdiForm parent. It disables every toolbar item, re-enables close, print and
        /// help, and lets the "chiusura mensile" security level decide whether the run button is
        /// enabled.
        /// </summary>
        public override void setToolBarButtons()
        {
            foreach (ToolStripItem item in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
            {
                item.Enabled = false;
            }
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;


            var enabled1 = new LevelSecurityUser("chiusura mensile", Program.userRoles, true).UserEnable;

            btnElaborazione.Enabled = enabled1;


        }
    }


}
