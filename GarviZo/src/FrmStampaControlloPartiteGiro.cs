/*
 * Builds an Excel reconciliation sheet from a template after checking the user's month, entry and
 * expense title/category codes and a chapter number. Edit fills the month list. The button checks
 * the inputs and passes them to ProspettoQuadraturaPartitediGiro along with the login year and the
 * system date. setToolBarButtons sets the MDI toolbar the same way as the other print forms.
 */
using System;
using System.Windows.Forms;
using CrystalDecisions.Shared;
using CrystalDecisions.CrystalReports.Engine;
using DataEntityThier;

namespace GarviZo
{
    public partial class FrmStampaControlloPartiteGiro : childForm
    {
        DataInterface _dataInterface = new DataInterface();
        UtilitiesSupport util = new UtilitiesSupport();
        private string PrinterName = "";

        public FrmStampaControlloPartiteGiro()
        {
            InitializeComponent();
            this.BackColor = System.Drawing.Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);

        }


        public override Boolean Edit()
        {
            try
            {
                //valorizzazione campi passati
                CaricaFunzioni();
                return true;
            }
            catch (Exception err)
            {
                string msg = "Inizializzazione form" + Environment.NewLine;
                MessageBox.Show(msg + err.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
       
        /// <summary>
        /// The DataSource is cleared before Items.Clear, because WinForms does not allow Items to
        /// be changed while the combo is data-bound. Index 0 is selected first as a fallback, then
        /// the system month is selected as unpadded text, e.g. March gives "3".
        /// </summary>
        private void CaricaFunzioni()
        {
            try
            {
                cboMese.DataSource = null;
                cboMese.Items.Clear();
                cboMese.DataSource = new CaricaComboBox().CboMesiBilancio(true);

                cboMese.ValueMember = "getKey";
                cboMese.DisplayMember = "getValue";
                cboMese.SelectedIndex = 0;
                cboMese.SelectedValue = Program.dataSistemaAccesso.Month.ToString();
            }
            catch (Exception err)
            {
                // Rethrown with context so Edit can show it and return false.
                throw new Exception("Errore nella preparazione dei parametri:" + Environment.NewLine + err.Message);
            }
        }

        private void btnElaborazione_Click(object sender, EventArgs e)
        {

            // Strips '_' prompt characters before checking. Both codes need exactly three digits
            // and the chapter must be non-empty; e.g. "12_" becomes "12", length 2, and is
            // rejected.
            if(!(titoloCategoriaEntrate.Text.ToString().Replace("_","").Length ==3 && titoloCategoriaUscite.Text.ToString().Replace("_", "").Length == 3) || capitoloSindacali.Text.ToString().Replace("_","") == "")
            {
                MessageBox.Show("Valorizzare correttamente il titolo/categoria per le entrate e per le uscite. Valorizzare il capitolo delle ritenute sindacali", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                this.Cursor = Cursors.WaitCursor;

                ProspettoQuadraturaPartitediGiro Prospetto = new ProspettoQuadraturaPartitediGiro();
                // The template path comes from the app setting whose key is Program.prefixTest
                // plus "PathModelli". The year is the login year, not a form field. Only the
                // chapter is passed with the '_' characters removed.
                Prospetto.ElaboraProspetto(System.Configuration.ConfigurationManager.AppSettings[Program.prefixTest + "PathModelli"] + "\\Prospetto quadratura partite di giro.xltx",
                   Program.annoAccesso.ToString(), cboMese.SelectedValue.ToString(), Program.dataSistemaAccesso, titoloCategoriaEntrate.Text.ToString(), titoloCategoriaUscite.Text.ToString(), capitoloSindacali.Text.ToString().Replace("_",""));


                // Reached only when ElaboraProspetto returns without throwing.
                MessageBox.Show("Il prospetto Excel generato è disponibile nel desktop", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
       
        public override void setToolBarButtons()
        {
            foreach (ToolStripItem butItem in ((mdiForm)this.MdiParent).ToolStripPrincipale.Items)
            {
                butItem.Enabled = false;
            }
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = false;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
            // Uses the same permission check as the balance-sheet form, so the button's state
            // depends on that role lookup.
            btnElaborazione.Enabled = new LevelSecurityUser("chiusura mensile", Program.userRoles, true).UserEnable;
        }
    }
}
