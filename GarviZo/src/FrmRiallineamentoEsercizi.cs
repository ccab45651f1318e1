/*
 * Lets the user pick, among the entities linked to their login, those whose residual assessments
 * and commitments should be realigned into the session's financial year and month. On load, the
 * year and month come from the session, and the grid gets one row per entity with the head office
 * already ticked. The process button runs BilancioConsuntivo.RiallineamentoGlobaleResiduiEsistenti
 * once for each ticked row. It then asks the opening grid form to refresh its check list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataEntityThier;

namespace GarviZo
{
    // Riallineamento esercizi: riporta nell'esercizio della sessione i residui di accertamenti e
    // impegni degli anni precedenti (BilancioConsuntivo.RiallineamentoGlobaleResiduiEsistenti) per
    // gli enti selezionati; si apre con "Nuovo" dalla lista "controllo allineamento movimenti residui"
    public partial class FrmRiallineamentoEsercizi : childForm
    {
        /// <summary>
        /// Runs the entity query in CaricaDataSedi.
        /// </summary>
        DataInterface _dataInterface = new DataInterface();

        public FrmRiallineamentoEsercizi()
        {
            InitializeComponent();
            // The background colour comes from the session-wide RGB settings, and the grid
            // background below copies it.
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
            DgvSedi.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            DgvSedi.BackgroundColor = BackColor;
        }

        private void FrmRiallineamentoEsercizi_Load(object sender, EventArgs e)
        {
            // Year and month are only displayed here; processing reads them again from Program,
            // not from these boxes.
            esercizio.Text = Program.annoAccesso.ToString();
            mese.Text = Program.meseAperto.ToString();
            CaricaDataSedi();
        }

        public override void setToolBarButtons()
        {
            // Every main toolbar item is disabled first, so only close, print and help stay
            // active; the process button also depends on the user's rights for allineamento
            // residui.
            foreach (ToolStripItem ctrl in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
                ctrl.Enabled = false;

            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
            this.btnElaborazione.Enabled = new LevelSecurityUser("allineamento residui", Program.userRoles, true).UserEnable;
        }

        #region Metodi
        // gli enti dell'utente: la sede centrale è già selezionata
        private void CaricaDataSedi()
        {
            try
            {
                // Seleziona converts SeSedeCentrale to a bit so the grid shows it as a checkbox,
                // ticked for the head office; rows are the entities joined to the logged user
                // through UtentiEnte, sorted by name.
                DgvSedi.DataSource = _dataInterface.returnData("Convert(bit,SeSedeCentrale) as Seleziona, Id,RagioneSociale", "DatiEnte inner join UtentiEnte on UtentiEnte.IdEnte = DatiEnte.Id", "UtentiEnte.IdUtente = @IdUtente", "RagioneSociale",
                    new Dictionary<string, object> { { "@IdUtente", Program.idutente } });
                // Id stays hidden but is read back at processing time; the name is read-only,
                // leaving the checkbox as the only editable cell.
                DgvSedi.Columns["Id"].Visible = false;
                DgvSedi.Columns["RagioneSociale"].ReadOnly = true;
            }
            catch (Exception SqlEd)
            {
                // On a query failure the error is shown and the grid keeps its previous content.
                string stringa = "Errore sql nel caricamento tabella Sedi\r\n";
                MessageBox.Show(stringa + SqlEd.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Eventi

        private void btnElaborazione_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Conferma l'elaborazione?", "Conferma", MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
                return;

            this.Cursor = Cursors.WaitCursor;
            // Holds the name of the entity being processed, so an error message can say which one
            // failed.
            string siglaTemp = "";
            try
            {
                // Commits a checkbox edit still in progress, so a box just clicked is read with
                // its new value.
                DgvSedi.EndEdit();
                // One instance is reused: every property is reassigned for each ticked row before
                // the call.
                BilancioConsuntivo bil = new BilancioConsuntivo();
                foreach (DataGridViewRow row in DgvSedi.Rows)
                {
                    if (Convert.ToBoolean(row.Cells["Seleziona"].Value))
                    {
                        siglaTemp = row.Cells["RagioneSociale"].Value.ToString().Trim();
                        bil.Esercizio = Program.annoAccesso;
                        bil.Mese = Program.meseAperto;
                        bil.IdEnte = row.Cells["Id"].Value.ToString();
                        bil.UserId = Program.idutente;
                        bil.DataSistema = Program.dataSistemaAccesso;
                        // An exception here stops the loop: entities earlier in the grid are
                        // already realigned, and later ones are not processed.
                        bil.RiallineamentoGlobaleResiduiEsistenti();
                    }
                }
                // Shown once after the loop, also when no row was ticked.
                MessageBox.Show("Riallineamento dei residui eseguito con successo", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // la lista di controllo mostra le differenze rimaste
                if (OpenerForm.Name == "frmGrid") ((frmGrid)OpenerForm).AggiornaGrid("controllo allineamento movimenti residui");
            }
            catch (Exception EbtElaborazione)
            {
                MessageBox.Show("(" + siglaTemp + ") Attenzione, riallineamento non possibile per il seguente errore di sistema : " + EbtElaborazione.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Restores the cursor on both success and failure.
                this.Cursor = Cursors.Default;
            }
        }

        #endregion
    }
}
