/*
 * Edits one record of the TabellaRitenuteFiscali table inside the MDI shell. Modifica reads the
 * CodiceRitenuta and Descrizione of the row whose Id is in the grid row's first cell and shows
 * them trimmed. Salva validates the form, confirms with the user, and then inserts or updates
 * according to Modalita. Elimina deletes after its own confirmation. Each write rebuilds the
 * shared item Hashtable from the table name, mId and the form's controls, has Tabelle turn it into
 * an XDocument, and applies that through DataInterface.ModifyTable with the current user's id. A
 * successful write refreshes an opener named frmGrid and disposes the form.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Xml.Linq;
using DataEntityThier;


namespace GarviZo
{
    public class FrmTabellaK : childForm
    {

        /// <summary>
        /// Id taken from the grid by Modifica. It remains 0 in new mode, so the field map then
        /// carries "0".
        /// </summary>
        private int mId;
        /// <summary>
        /// Holds only the two selected columns, CodiceRitenuta and Descrizione. This is the stored
        /// row that Aggiorna hands to generaXmlUpdate.
        /// </summary>
        DataRow dr;
        private DataInterface _dataInterface = new DataInterface();
        /// <summary>
        /// Field map shared by validation and every write, and refilled by impostaHashTableCampi
        /// each time.
        /// </summary>
        Hashtable item = new Hashtable();
        UtilitiesSupport utilitiesSupport = new UtilitiesSupport();
        System.ComponentModel.IContainer components = null;
        public FrmTabellaK()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the colour from Program replaces the designer's
            // BackColor.
            BackColor = System.Drawing.Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
        }

        private void FrmTabellaK_Load(object sender, EventArgs e)
        {
            // Only the new mode has load-time set-up, and ToLower lets "NUOVO" or "Nuovo" match
            // too.
            if (Modalita != string.Empty)
            {
                switch (Modalita.ToLower())
                {
                    case "nuovo":
                        Nuovo();
                        break;
                }
            }
        }

        public void Nuovo()
        {
            impostaCampi();
        }

        public override bool Modifica(DataGridViewRow recordDaModificare)
        {
            // The Id is expected in column 0. A failed conversion happens before the try and so
            // reaches the caller.
            mId = Convert.ToInt32(recordDaModificare.Cells[0].Value);
            try
            {
                // The filter is built as "Id = " plus the number, for example "Id = 12". Rows[0]
                // throws when nothing matches, and the catch turns that into a message and a false
                // result.
                dr = _dataInterface
                        .returnData(@"CodiceRitenuta, Descrizione",
                        "TabellaRitenuteFiscali", "Id = " + mId.ToString(), "")
                        .Rows[0];
                // Trim strips padding around the stored text, so the boxes show "A1" rather than
                // "A1" followed by blanks.
                codiceritenuta.Text = dr["CodiceRitenuta"].ToString().Trim();
                descrizione.Text = dr["Descrizione"].ToString().Trim();
                descrizione.Focus();
            }
            catch (Exception ex)
            {
                string strMsg = "Errore sql nel caricamento della tabella" + Environment.NewLine;
                MessageBox.Show(strMsg + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            finally
            {

            }
            return true;
        }

        private void impostaCampi()
        {

        }

        private void impostaHashTableCampi()
        {
            // Hashtable.Add throws on duplicate keys, and this method runs for both the check and
            // the write, so the map is emptied first.
            item.Clear();
            item.Add("tabella", "TabellaRitenuteFiscali");
            item.Add("mId", mId.ToString());
            // The returned map replaces item, adding entries drawn from the form's top-level
            // controls.
            item = utilitiesSupport.setHashTableItem(item, Controls, false);
        }

        public override bool Salva()
        {

            // The check runs before the prompt. A failing form shows its message and focuses the
            // offending control without asking for confirmation.
            if (ControlloDati())
            {
                if (MessageBox.Show("Conferma salvataggio?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    switch (Modalita.ToLower())
                    {
                        case "nuovo":
                            if (Insert())
                            {
                                // The cast to frmGrid is guarded only by the opener's Name.
                                if (OpenerForm.Name == "frmGrid")
                                    ((frmGrid)OpenerForm).AggiornaGrid("codici ritenute fiscali");
                                Dispose();
                            }
                            // Every path of Salva ends in true, so callers cannot tell a failed or
                            // cancelled save from a successful one by the result.
                            return true;
                        case "modifica":
                            if (Aggiorna())
                            {
                                // Unlike the nuovo branch, this branch disposes first and
                                // refreshes the opener's grid afterwards.
                                Dispose();
                                if (OpenerForm.Name == "frmGrid")
                                    ((frmGrid)OpenerForm).AggiornaGrid("codici ritenute fiscali");
                            }
                            return true;
                    }
                }
            }
            return true;
        }

        public override void HelpTopic()
        {
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, 1002.ToString());
        }

        public override bool Elimina()
        {

            // Declining returns true. Confirming returns false whether the delete works or not,
            // and only a successful delete closes the form.
            if (MessageBox.Show("Conferma eliminazione?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Tabelle tabelleGenerali = new Tabelle();
                impostaHashTableCampi();
                XDocument intestazioneMovimenti;
                string messaggioErrore;
                // The delete XML uses mId from the map, so it targets the record loaded by
                // Modifica, or Id 0 if none was loaded.
                if (tabelleGenerali.generaXmlDelete(item, out intestazioneMovimenti, out messaggioErrore))
                {
                    if (_dataInterface.ModifyTable(intestazioneMovimenti, Program.idutente, "TabellaRitenuteFiscali",
                        false))
                    {
                        if (OpenerForm.Name == "frmGrid")
                            ((frmGrid)OpenerForm).AggiornaGrid("codici ritenute fiscali");
                        Dispose();
                    }
                }
                else MessageBox.Show(messaggioErrore, Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            return true;

        }

        private bool ControlloDati()
        {
            // si esegue un controllo formale e sostanziale sui dati...

            // Controlli formali
            Tabelle td = new Tabelle();
            impostaHashTableCampi();
            string messaggio;
            string controllo;
            bool inUso;
            // On failure, controllo carries the Name of the control to focus and messaggio carries
            // the text to display.
            if (td.controlloDati(item, out messaggio, out controllo, out inUso))
                return true;
            MessageBox.Show(messaggio, Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            // Walks only the form's direct children. A matching Name gets focus, and no match
            // leaves focus unchanged.
            foreach (Control nomeCasella in Controls)
            {
                if (nomeCasella.Name == controllo)
                {
                    nomeCasella.Focus();
                }
            }
            return false; // il controllo ha riscontrato errori di blocco formali o sostanziali
        }

        private bool Insert()
        {
            try
            {
                Tabelle tabelle = new Tabelle();
                impostaHashTableCampi();
                XDocument doc;
                string messaggioErrore;
                // An XML build failure shows messaggioErrore. A ModifyTable failure returns false
                // without a message. Exceptions are caught and shown with their own caption.
                if (tabelle.generaXmlInsert(item, out doc, out messaggioErrore))
                {
                    if (_dataInterface.ModifyTable(doc, Program.idutente, "TabellaRitenuteFiscali", false))
                    {
                        return true;
                    }
                }
                else MessageBox.Show(messaggioErrore, Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Inserimento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
        }

        private bool Aggiorna()
        {
            try
            {
                Tabelle tabelle = new Tabelle();
                impostaHashTableCampi();
                XDocument doc;
                string messaggioErrore;
                // dr supplies the values read by Modifica next to the edited ones in item, so
                // Modifica has to run before an update.
                if (tabelle.generaXmlUpdate(item, dr, out doc, out messaggioErrore))
                {
                    if (_dataInterface.ModifyTable(doc, Program.idutente, "TabellaRitenuteFiscali", false))
                    {
                        return true;
                    }
                }
                else MessageBox.Show(messaggioErrore, Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Aggiornamento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
        }

        public override void setToolBarButtons()
        {
            // The cast requires the MDI parent to be an mdiForm. All toolbar items are switched
            // off, then close, print and help come back. Save and delete depend on
            // LevelSecurityUser for this table and Program.userRoles. The string indexer returns
            // null for a missing name, so each key must exist.
            foreach (ToolStripItem toolBarButton in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
            {
                toolBarButton.Enabled = false;
            }
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = new LevelSecurityUser("codici ritenute fiscali", Program.userRoles, false).UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = new LevelSecurityUser("codici ritenute fiscali", Program.userRoles, false).UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Label lblIdent;
        private System.Windows.Forms.TextBox codiceritenuta;
        private System.Windows.Forms.TextBox descrizione;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// ControlloDati matches the Name values given here. codiceritenuta allows 16 characters
        /// and descrizione allows 100.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblIdent = new System.Windows.Forms.Label();
            this.codiceritenuta = new System.Windows.Forms.TextBox();
            this.descrizione = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblIdent
            // 
            this.lblIdent.AutoSize = true;
            this.lblIdent.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIdent.Location = new System.Drawing.Point(171, 100);
            this.lblIdent.Name = "lblIdent";
            this.lblIdent.Size = new System.Drawing.Size(104, 15);
            this.lblIdent.TabIndex = 0;
            this.lblIdent.Text = "Codice ritenuta";
            this.lblIdent.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // codiceritenuta
            // 
            this.codiceritenuta.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.codiceritenuta.Location = new System.Drawing.Point(285, 97);
            this.codiceritenuta.MaxLength = 16;
            this.codiceritenuta.Name = "codiceritenuta";
            this.codiceritenuta.Size = new System.Drawing.Size(103, 21);
            this.codiceritenuta.TabIndex = 1;
            // 
            // descrizione
            // 
            this.descrizione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.descrizione.Location = new System.Drawing.Point(71, 160);
            this.descrizione.MaxLength = 100;
            this.descrizione.Name = "descrizione";
            this.descrizione.Size = new System.Drawing.Size(581, 21);
            this.descrizione.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(296, 142);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "Descrizione";
            // 
            // FrmTabellaK
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(723, 390);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.descrizione);
            this.Controls.Add(this.codiceritenuta);
            this.Controls.Add(this.lblIdent);
            this.Name = "FrmTabellaK";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Codici ritenute fiscali";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmTabellaK_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

}
