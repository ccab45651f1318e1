/*
 * Lists the suppliers/correspondents of the logged-in entity that have no commitment tied to the
 * access year, lets the user tick rows and deletes the ticked ones. Edit shows the year and calls
 * CaricaDettaglio, which queries, binds the grid and then formats it through ImpostaGrid. Rows are
 * ticked in the Elimina column by double click or through ckTutti. Elimina rebuilds the item
 * hashtable, turns it into an XML delete document, sends it to ModifyTable and reloads the grid on
 * success. A static extension class flattens tree node collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Resources;
using System.Xml.Linq;

namespace GarviZo
{
    public static class SOExtensionPrev
    {
        /// <summary>
        /// Starts the flattening from the view's top-level collection.
        /// </summary>
        public static IEnumerable<TreeNode> FlattenTreePrev(this TreeView tv)
        {
            return FlattenTreePrev(tv.Nodes);
        }

        /// <summary>
        /// Yields the collection's own nodes first, then each node's flattened subtree in turn: for
        /// roots A,B where A has children A1,A2 and A1 has A11, the order is A, B, A1, A2, A11.
        /// </summary>
        public static IEnumerable<TreeNode> FlattenTreePrev(this TreeNodeCollection coll)
        {
            return coll.Cast<TreeNode>().Concat(
                        from node in coll.Cast<TreeNode>()
                        from child in FlattenTreePrev(node.Nodes)
                        select child);
        }
    }

    public class FrmCancellazFornCorrispNonMovimentati : childForm
    {
        private DataRow dr;
        private Label lblGrid;
        private DataGridView DgvDett;
        private MaskedTextBox Esercizio;
        private Label lblEsercizio;
        private CheckBox ckTutti;
        private Label lblCount;
        private DataEntityThier.DataInterface _dataInterface = new DataEntityThier.DataInterface();
        private DataEntityThier.UtilitiesSupport utilitiesSupport = new DataEntityThier.UtilitiesSupport();
        /// <summary>
        /// Cleared and refilled by impostaHashTableCampi before each delete, so it never carries
        /// values from an earlier run.
        /// </summary>
        private Hashtable item = new Hashtable();
        private IContainer components = null;

        public FrmCancellazFornCorrispNonMovimentati()
        {
            InitializeComponent();

            // Overrides the designer back color with the colour held in Program.
            BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
        }

        private void FrmCancellazFornCorrispNonMovimentati_Load(object sender, EventArgs e)
        {

        }

        public override bool Edit()
        {
            try
            {
                // The year is display only (the box is read-only); the query reads
                // Program.annoAccesso directly.
                Esercizio.Text = Program.annoAccesso.ToString();

                //Carica griglia elenco fornitori/corrispondenti senza movimenti collegati
                CaricaDettaglio();
            }
            catch (Exception ex)
            {
                string msg = "Inizializzazione form" + System.Environment.NewLine;

                MessageBox.Show(msg + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Returning false after the message reports the failed initialisation to the
                // caller.
                return false;
            }
            finally
            {
            }

            return true;
        }

        private void CaricaDettaglio()
        {
            DataTable dtt = new DataTable();

            try
            {
                // Elimina is a constant false bit, so every row arrives unticked and becomes the
                // first grid column, which DgvDett_DoubleClick addresses by index 0.
                string fieldList = "Convert(bit,'0') As Elimina, ViewFornitoriCorrisp.IdFornCorrisp, IdAnagraficaPersona, IdAnagraficaTiIscritti, ViewFornitoriCorrisp.CodiceRicerca, Denominazione, CodiceFiscale, ViewFornitoriCorrisp.PartitaIva";
                // A supplier is excluded when any AccertamentiImpegni row of the entity points to
                // it and has a detail linked to a plan-of-accounts entry of the access year;
                // IsNull maps a missing IdFornCorrisp to 0 so such rows match no supplier.
                string filter = "ViewFornitoriCorrisp.Esercizio = " + Program.annoAccesso + " And ViewFornitoriCorrisp.IdEnte = " + Program.idEnteAccessoLogIn +
                                " And Not Exists (Select * From AccertamentiImpegni Where IdEnte = " + Program.idEnteAccessoLogIn + " And ViewFornitoriCorrisp.IdFornCorrisp = IsNull(AccertamentiImpegni.IdFornCorrisp, 0) And IdAccImp In" +
                                "(Select IdAccImp From DettaglioAccertamentiImpegni Inner Join PianoContiEsercizioAccImp On DettaglioAccertamentiImpegni.IdDettAccImp = PianoContiEsercizioAccImp.IdDettAccImp Where PianoContiEsercizioAccImp.Esercizio = " + Program.annoAccesso + "))";
                string tableName = "ViewFornitoriCorrisp Inner Join FornitoriCorrispondenti On ViewFornitoriCorrisp.IdFornCorrisp = FornitoriCorrispondenti.IdFornCorrisp";

                // Rows come back ordered by Denominazione.
                dtt = _dataInterface.returnData(fieldList, tableName, filter, "Denominazione");

                // Unchecking raises ckTutti_CheckedChanged when the box was checked, and that
                // handler acts on the rows still bound at that moment.
                ckTutti.Checked = false;
                // For 12 rows the label reads "(occorrenze 12)".
                lblCount.Text = "(occorrenze " + dtt.Rows.Count + ")";

                DgvDett.DataSource = dtt;

                // Must run after binding, since the named columns exist only once DataSource is
                // set.
                ImpostaGrid();
            }
            catch (Exception ex)
            {
                string strMessage = "Errore sql nel caricamento elenco fornitori/corrispondenti" + "\r\n";
                MessageBox.Show(strMessage + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ImpostaGrid()
        {
            DgvDett.Columns["IdFornCorrisp"].Visible = false;
            DgvDett.Columns["IdAnagraficaPersona"].Visible = false;
            DgvDett.Columns["IdAnagraficaTiIscritti"].Visible = false;

            DgvDett.Columns["CodiceRicerca"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["CodiceFiscale"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["PartitaIva"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["CodiceRicerca"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["CodiceFiscale"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["PartitaIva"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;

            DgvDett.Columns["Elimina"].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            // With the designer width of 773 this gives 773 / 2 - 80 = 306 pixels (integer
            // division).
            DgvDett.Columns["Denominazione"].Width = DgvDett.Width / 2 - 80;
            
            DgvDett.ColumnHeadersDefaultCellStyle.Font = new System.Drawing.Font("Cambria", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            DgvDett.Refresh();
        }

        private void ckTutti_CheckedChanged(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dgvr in DgvDett.Rows)
            {
                // Only highlighted rows change, both when ticking and when unticking; unselected
                // rows keep their value.
                if (dgvr.Selected)
                    dgvr.Cells["Elimina"].Value = ckTutti.Checked ? true : false;
            }

            DgvDett.Refresh();
        }

        private void DgvDett_DoubleClick(object sender, EventArgs e)
        {
            // If no whole row is highlighted, the current cell's row is selected so the toggle
            // below can run.
            if (DgvDett.SelectedRows.Count == 0)
            {
                if (DgvDett.CurrentRow != null)
                {
                    DgvDett.Rows[DgvDett.CurrentRow.Index].Selected = true;
                }
            }

            if (DgvDett.SelectedRows.Count > 0)
            {
                //Seleziona fornitore/corrispondente per eliminazione
                DgvDett[0, DgvDett.CurrentRow.Index].Value = !Convert.ToBoolean(DgvDett[0, DgvDett.CurrentRow.Index].Value);
            }
        }

        private void impostaHashTableCampi()
        {
            item.Clear();
            // The grid goes in under "DGVDettaglio" before setHashTableItem adds the form controls
            // to the same table.
            item.Add("DGVDettaglio", DgvDett);

            item = utilitiesSupport.setHashTableItem(item, Controls, false);
        }

        /// <summary>
        /// Always returns true whatever the argument.
        /// </summary>
        private bool ControlloDati(bool Ricerca = false)
        {
            return true;
        }

        public override bool Salva()
        {
            // Saving does nothing; the user is pointed to the delete button.
            MessageBox.Show("Funzione non attiva." + Environment.NewLine + "Per eliminare i fornitori/corrispondenti" + Environment.NewLine + "premere il pulsante Elimina", "Salva",
                             MessageBoxButtons.OK, MessageBoxIcon.Warning);

            return true;
        }

        public override bool Elimina()
        {
            try
            {
                // Answering No returns true with nothing deleted.
                if (MessageBox.Show("Conferma eliminazione dei fornitori/corrispondenti selezionati?", "Elimina", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    DataEntityThier.CancellazFornCorrispNonMovimentati dataObject = new DataEntityThier.CancellazFornCorrispNonMovimentati();

                    //item è la HashTable dove ci sono le chiavi che identificano i campi del documento XML.
                    //e sono popolate coi valori nelle caselle della maschera. 
                    impostaHashTableCampi();

                    Cursor = System.Windows.Forms.Cursors.WaitCursor;

                    XDocument doc;
                    string ErrMessage;
                    if (dataObject.generaXmlDelete(item, out doc, out ErrMessage))
                    {
                        // When ModifyTable fails the method returns false without a message of its
                        // own and the grid is not reloaded.
                        if (_dataInterface.ModifyTable(doc, Program.idutente, "FornitoriCorrispondenti", false))
                        {
                            CaricaDettaglio();
                        }
                        else
                            return false;
                    }
                    else
                    {
                        // Shows the reason given by generaXmlDelete.
                        MessageBox.Show(ErrMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    return true;
                }
                else
                    return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Eliminazione dati forn./corrisp.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Runs on every exit, including the early returns, so the wait cursor is always
                // reset.
                Cursor = System.Windows.Forms.Cursors.Default;
            }
        }

        public override void HelpTopic()
        {
            // NOME MANUALE ON LINE DA VISUALIZZARE
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, ((int)Program.enumHelpId.CancFornCorrNonMovimenta).ToString());
        }

        public override void setToolBarButtons()
        {
            // Disables every toolbar button first, so only those enabled below are usable on this
            // form.
            foreach (ToolStripItem tb in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
            {
                tb.Enabled = false;
            }

            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = new DataEntityThier.LevelSecurityUser("cancellazione fornitori/corrisp. non movimentati", Program.userRoles, false).UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = new DataEntityThier.LevelSecurityUser("cancellazione fornitori/corrisp. non movimentati", Program.userRoles, false).UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on explicit disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; DgvDett is read-only, so the Elimina values change only through code.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCount = new System.Windows.Forms.Label();
            this.ckTutti = new System.Windows.Forms.CheckBox();
            this.Esercizio = new System.Windows.Forms.MaskedTextBox();
            this.lblEsercizio = new System.Windows.Forms.Label();
            this.DgvDett = new System.Windows.Forms.DataGridView();
            this.lblGrid = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.DgvDett)).BeginInit();
            this.SuspendLayout();
            // 
            // lblCount
            // 
            this.lblCount.AutoSize = true;
            this.lblCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblCount.Location = new System.Drawing.Point(517, 218);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(54, 15);
            this.lblCount.TabIndex = 207;
            this.lblCount.Text = "(Count)";
            // 
            // ckTutti
            // 
            this.ckTutti.AutoSize = true;
            this.ckTutti.Location = new System.Drawing.Point(63, 216);
            this.ckTutti.Name = "ckTutti";
            this.ckTutti.Size = new System.Drawing.Size(177, 17);
            this.ckTutti.TabIndex = 5;
            this.ckTutti.Text = "Spunta tutte le righe selezionate";
            this.ckTutti.UseVisualStyleBackColor = true;
            this.ckTutti.CheckedChanged += new System.EventHandler(this.ckTutti_CheckedChanged);
            // 
            // Esercizio
            // 
            this.Esercizio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Esercizio.Location = new System.Drawing.Point(481, 58);
            this.Esercizio.Mask = "9999";
            this.Esercizio.Name = "Esercizio";
            this.Esercizio.ReadOnly = true;
            this.Esercizio.Size = new System.Drawing.Size(39, 21);
            this.Esercizio.TabIndex = 1;
            this.Esercizio.TabStop = false;
            // 
            // lblEsercizio
            // 
            this.lblEsercizio.AutoSize = true;
            this.lblEsercizio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEsercizio.Location = new System.Drawing.Point(380, 58);
            this.lblEsercizio.Name = "lblEsercizio";
            this.lblEsercizio.Size = new System.Drawing.Size(66, 15);
            this.lblEsercizio.TabIndex = 206;
            this.lblEsercizio.Text = "Esercizio";
            // 
            // DgvDett
            // 
            this.DgvDett.AllowUserToAddRows = false;
            this.DgvDett.AllowUserToDeleteRows = false;
            this.DgvDett.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DgvDett.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DgvDett.Location = new System.Drawing.Point(63, 236);
            this.DgvDett.Name = "DgvDett";
            this.DgvDett.ReadOnly = true;
            this.DgvDett.Size = new System.Drawing.Size(773, 314);
            this.DgvDett.TabIndex = 20;
            this.DgvDett.TabStop = false;
            this.DgvDett.DoubleClick += new System.EventHandler(this.DgvDett_DoubleClick);
            // 
            // lblGrid
            // 
            this.lblGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblGrid.AutoSize = true;
            this.lblGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGrid.ForeColor = System.Drawing.Color.Blue;
            this.lblGrid.Location = new System.Drawing.Point(361, 218);
            this.lblGrid.Name = "lblGrid";
            this.lblGrid.Size = new System.Drawing.Size(159, 15);
            this.lblGrid.TabIndex = 134;
            this.lblGrid.Text = "Fornitori/Corrispondenti";
            this.lblGrid.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // FrmCancellazFornCorrispNonMovimentati
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(984, 562);
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.ckTutti);
            this.Controls.Add(this.Esercizio);
            this.Controls.Add(this.lblEsercizio);
            this.Controls.Add(this.DgvDett);
            this.Controls.Add(this.lblGrid);
            this.Name = "FrmCancellazFornCorrispNonMovimentati";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Cancellazione Fornitori/Corrispondenti non movimentati";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmCancellazFornCorrispNonMovimentati_Load);
            ((System.ComponentModel.ISupportInitialize)(this.DgvDett)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
