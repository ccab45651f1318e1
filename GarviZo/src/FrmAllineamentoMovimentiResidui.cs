/*
 * Lets the user tick one or more sedi linked to the current user and run the residual-movement
 * alignment on each ticked one, opening an anomalies report whenever a run returns any rows. Edit
 * must run first: it fills the read-only year box with the previous year and loads the grid, but
 * only when the access year is 2017. The first grid column, Seleziona, is the tick box;
 * double-click and the "all sedi" checkbox write it, and the button handler reads it row by row.
 * The Simulazione checkbox is checked by default and is passed unchanged to the alignment call.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataEntityThier;
using CrystalDecisions.CrystalReports.Engine;
using ReportThier;
using System.Configuration;
using System.Data;

namespace GarviZo
{
    public partial class FrmAllineamentoMovimentiResidui : childForm
    {

        /// <summary>
        /// Single data-access instance for the form, used by CaricaDataSedi to read the sedi list.
        /// </summary>
        DataInterface _dataInterface = new DataInterface();
        public FrmAllineamentoMovimentiResidui()
        {
            InitializeComponent();
            // Replaces the designer colour with the colour values held in Program, and the grid
            // background is then matched to it.
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
            DgvSedi.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            DgvSedi.BackgroundColor = BackColor;

            

        }
        /// <summary>
        /// Returns false after showing the message for any year other than 2017, so the grid stays
        /// empty; for 2017 the year box shows 2016.
        /// </summary>
        public override bool Edit()
        {
            try
            {
                // Throwing here sends control to the catch, which shows the text and returns
                // false.
                if (Program.annoAccesso != 2017) throw new Exception("Questa fuzione è disponibile solo per l'esercizio 2017");
                esercizio.Text = (Program.annoAccesso - 1).ToString();
                //CARICA DATATABLE SEDI
                 CaricaDataSedi();
            }
            catch (Exception EdtDataTableEdit)
            {
                string stringa = "\r\n";
                MessageBox.Show(stringa + EdtDataTableEdit.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {

            }
            return true;

        }

        /// <summary>
        /// Disables every toolbar item first, then re-enables only close, print and help.
        /// </summary>
        public override void setToolBarButtons()
        {
            //tutti i pulsanti della toolbar a false
            foreach (ToolStripItem ctrl in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
                ctrl.Enabled = false;

            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
            //abilita tasti in funzione delle security
            LevelSecurityUser[] objRight = { new LevelSecurityUser("allineamento residui", Program.userRoles, true) };
            // The processing button follows the user's rights on "allineamento residui" for the
            // roles in Program.userRoles.
            this.btnElaborazione.Enabled = objRight[0].UserEnable;
        }

        #region Metodi
        // carica sedi
        private void CaricaDataSedi()
        {
            try
            {
                // Seleziona starts as SeSedeCentrale converted to bit, so the central sede comes
                // pre-ticked. Column order matters: index 0 is Seleziona and index 1 is Id.
                DataTable dattable = _dataInterface.returnData("Convert(bit,SeSedeCentrale) as Seleziona, Id,RagioneSociale, SeSedeCentrale as SedeCentrale", "DatiEnte inner join UtentiEnte on UtentiEnte.IdEnte = DatiEnte.Id", "UtentiEnte.IdUtente = '" + Program.idutente.ToString() + "'", "");
                DgvSedi.DataSource = dattable;
                // Hides Id by position, so it depends on the column order in the select list.
                DgvSedi.Columns[1].Visible = false;
                DgvSedi.Refresh();
            }
            catch (Exception SqlEd)
            {
                // The error is handled here, so Edit still returns true after a failed load.
                string stringa = "Errore sql nel caricamento tabella Sedi\r\n";
                MessageBox.Show(stringa + SqlEd.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Eventi

        private void btnElaborazione_Click(object sender, EventArgs e)
        {

            // Any answer other than Yes leaves without changing the cursor or running anything.
            if (MessageBox.Show("Conferma l'elaborazione?", "Conferma", MessageBoxButtons.YesNo) != System.Windows.Forms.DialogResult.Yes)
                return;

            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            string siglaTemp = "";
            string message = "";


            try
            {

                // One object is reused for all rows; every property it needs is set again before
                // each call.
                DataEntityThier.BilancioConsuntivo bil = new DataEntityThier.BilancioConsuntivo();
               

                //ciclo delle righe di selezione
                foreach (DataGridViewRow row in DgvSedi.Rows)
                {
                    //se la riga e Selezionata
                    if (Convert.ToBoolean(row.Cells["Seleziona"].Value))
                    {
                        // Holds the last sede started, so the catch can name the one that failed.
                        siglaTemp = row.Cells["RagioneSociale"].Value.ToString();

                        bil.Esercizio = Program.annoAccesso;
                        bil.Mese = Program.dataSistemaAccesso.Month;
                        bil.IdEnte = row.Cells["Id"].Value.ToString();
                        bil.UserId = Program.idutente;
                        bil.DataSistema = Program.dataSistemaAccesso;
                        // The Simulazione flag and the VbCoge connection string from the config
                        // file are passed to the alignment for this sede.
                        DataTable datAnomalie = bil.AllineamentoMovimentiResiduiOLDCOGE(ckSimulazione.Checked, ConfigurationManager.AppSettings["ConnectStringVbCoge"].ToString());
                        // Each sede with anomalies opens its own report window. The message is
                        // overwritten on every ticked row, so the final box shows the outcome of
                        // the last ticked row; with no rows ticked it is empty.
                        if (datAnomalie != null && datAnomalie.Rows.Count > 0)
                        {
                            message = "Allineamento movimenti e saldi iniziali eseguito parzialmente, verificare la stampa delle anomalie";
                            ReportDocument reportStampa = new ReportDocument();
                            reportStampa.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\StatoElabAllineamentoResidui.rpt");
                            
                            // Single quotes are doubled so the name stays valid inside the quoted
                            // Crystal formula string.
                            reportStampa.DataDefinition.FormulaFields["Ente"].Text = "'" + Program.denominazioneSede.Replace("'", "''") + "'";
                            reportStampa.DataDefinition.FormulaFields["EsercizioCorr"].Text = "'" + Program.annoAccesso.ToString() + "'";
                            reportStampa.DataDefinition.FormulaFields["EsercizioPrec"].Text = "'" + esercizio.Text + "'";
                            reportStampa.SetDataSource(datAnomalie);
                            ReportViewer rw = new ReportViewer(reportStampa);
                            rw.Text = "Stampa Anomalie allineamento residui";
                            rw.Show();
                            
                        }
                        else
                            message = "Allineamento movimenti e saldi iniziali eseguito con successo";

                        

                    }



                }
               

                MessageBox.Show(message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Cursor = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception EbtElaborazione)
            {
                // An exception ends the loop at the current sede, and the cursor is reset here as
                // on the normal path.
                MessageBox.Show("(" + siglaTemp + ") Attenzione, allineamento non possibile per il seguente errore di sistema : " + EbtElaborazione.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Cursor = System.Windows.Forms.Cursors.Default;
                return;
            }


        }
        /// <summary>
        /// If no row is selected, the current row is selected first; then column 0 of the current
        /// row is flipped. With no current row and no selection, nothing changes.
        /// </summary>
        private void DgvSedi_DoubleClick(object sender, EventArgs e)
        {
            if (DgvSedi.SelectedRows.Count == 0)
            {
                if (DgvSedi.CurrentRow != null)
                {
                    DgvSedi.Rows[DgvSedi.CurrentRow.Index].Selected = true;
                }
            }//fine if
            if (DgvSedi.SelectedRows.Count > 0)
            {

                DgvSedi[0, DgvSedi.CurrentRow.Index].Value = !Convert.ToBoolean(DgvSedi[0, DgvSedi.CurrentRow.Index].Value);
            }//fine if
        }
        /// <summary>
        /// Writes column 0 on every row, so unchecking also clears rows that were ticked one by
        /// one.
        /// </summary>
        private void ckSediTutte_CheckedChanged(object sender, EventArgs e)
        {
            if (ckSediTutte.Checked)
            {
                foreach (DataGridViewRow row in DgvSedi.Rows)
                {
                    row.Cells[0].Value = true;

                }//fine foreach
            }
            else
            {
                foreach (DataGridViewRow row in DgvSedi.Rows)
                {
                    row.Cells[0].Value = false;
                }


            }

        }

        #endregion
    }
}
