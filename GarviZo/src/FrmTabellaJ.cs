/*
 * Edits one record of the TabellaModalitaPagRisc table inside the MDI shell. Modifica loads a row
 * using the Id in the grid row's first cell, and Salva and Elimina write changes back. Every write
 * follows the same path: impostaHashTableCampi refills the shared item Hashtable with the table
 * name, mId and the form's controls, a Tabelle instance turns that map into an XDocument, and
 * DataInterface.ModifyTable applies it with the current user's id. The Modalita string decides
 * between insert and update at save time. An update also needs dr, the row kept by Modifica. After
 * a successful write the opening frmGrid is refreshed and the form disposes itself.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Xml.Linq;
using DataEntityThier;


namespace GarviZo
{
    public class FrmTabellaJ : childForm
    {

        /// <summary>
        /// Id of the edited record, copied from the grid by Modifica. In new mode it stays 0, so
        /// impostaHashTableCampi sends "0" as mId.
        /// </summary>
        private int mId;
        /// <summary>
        /// Row read by Modifica. Aggiorna passes it to generaXmlUpdate together with the current
        /// field values.
        /// </summary>
        DataRow dr;
        private DataInterface _dataInterface = new DataInterface();
        /// <summary>
        /// Shared field map that impostaHashTableCampi rebuilds before each check, insert, update
        /// or delete.
        /// </summary>
        Hashtable item = new Hashtable();
        UtilitiesSupport utilitiesSupport = new UtilitiesSupport();
        System.ComponentModel.IContainer components = null;
        public FrmTabellaJ()
        {
            InitializeComponent();
            // Replaces the BackColor set in InitializeComponent with the colour held in Program,
            // so it must run after that call.
            BackColor = System.Drawing.Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
        }

        private void FrmTabellaJ_Load(object sender, EventArgs e)
        {
            // ToLower makes the match case-insensitive, so "Nuovo" also reaches the case; any
            // other mode does nothing on load.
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
            // Column 0 of the grid row must hold the Id. This conversion sits outside the try, so
            // a failure here reaches the caller instead of the message box.
            mId = Convert.ToInt32(recordDaModificare.Cells[0].Value);
            try
            {
                // The filter concatenates the integer mId, so Id 7 gives "Id =7". Rows[0] throws
                // when no row matches, and Convert.ToBoolean throws on a DBNull flag. Both cases
                // land in the catch, which shows the message and returns false.
                dr = _dataInterface.returnData(@"*", "TabellaModalitaPagRisc", "Id =" + mId.ToString(), "").Rows[0];
                codice.Text = dr["codice"].ToString();
                descrizione.Text = dr["descrizione"].ToString();
                sepagamenti.Checked = Convert.ToBoolean(dr["sepagamenti"]);
                seriscossioni.Checked = Convert.ToBoolean(dr["seriscossioni"]);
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
            // Clearing first matters because Hashtable.Add throws on a key that is already
            // present, and this method runs once for the check and again for the write.
            item.Clear();
            item.Add("tabella", "TabellaModalitaPagRisc");
            item.Add("mId", mId.ToString());
            // The helper's return value replaces item, so later readers see the map built from the
            // form's top-level controls.
            item = utilitiesSupport.setHashTableItem(item, Controls, false);
        }

        public override bool Salva()
        {

            // Validation runs before the confirmation prompt, so the user is not asked to confirm
            // while the data fails the check.
            if (ControlloDati())
            {
                if (MessageBox.Show("Conferma salvataggio?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    switch (Modalita.ToLower())
                    {
                        case "nuovo":
                            if (Insert())
                            {
                                // The grid is refreshed only when the opener is named frmGrid, and
                                // the cast depends on that name matching the type.
                                if (OpenerForm.Name == "frmGrid")
                                    ((frmGrid)OpenerForm).AggiornaGrid("modalità pagamento/riscossione");
                                Dispose();
                            }
                            // Salva returns true on every path, including a failed write or a
                            // declined prompt. Success shows only in the form being disposed.
                            return true;
                        case "modifica":
                            // In this branch the form disposes before the grid refresh, the
                            // reverse of the nuovo branch.
                            if (Aggiorna())
                            {
                                Dispose();
                                if (OpenerForm.Name == "frmGrid")
                                    ((frmGrid)OpenerForm).AggiornaGrid("modalità pagamento/riscossione");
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

            // Returns true when the user declines, and false once the delete has been attempted,
            // whether or not it succeeded.
            if (MessageBox.Show("Conferma eliminazione?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Tabelle tabelleGenerali = new Tabelle();
                impostaHashTableCampi();
                XDocument intestazioneMovimenti;
                string messaggioErrore;
                // The delete XML is built from the same item map, so mId must hold the loaded Id.
                // If ModifyTable fails, no message is shown and the form stays open.
                if (tabelleGenerali.generaXmlDelete(item, out intestazioneMovimenti, out messaggioErrore))
                {
                    if (_dataInterface.ModifyTable(intestazioneMovimenti, Program.idutente, "TabellaModalitaPagRisc", false))
                    {
                        if (OpenerForm.Name == "frmGrid")
                            ((frmGrid)OpenerForm).AggiornaGrid("modalità pagamento/riscossione");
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
            // When the check fails, messaggio is the text to show and controllo names the control
            // to focus.
            if (td.controlloDati(item, out messaggio, out controllo, out inUso))
                return true;
            MessageBox.Show(messaggio, Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            // Only top-level controls are searched. Each one whose Name equals controllo takes
            // focus, and an unmatched name leaves focus where it was.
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
                // A failed XML build shows messaggioErrore. A failed ModifyTable returns false
                // without a message. Any exception from either step is shown under its own
                // caption.
                if (tabelle.generaXmlInsert(item, out doc, out messaggioErrore))
                {
                    if (_dataInterface.ModifyTable(doc, Program.idutente, "TabellaModalitaPagRisc", false))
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
                // Relies on dr from Modifica, since generaXmlUpdate receives the stored row
                // alongside the edited fields in item.
                if (tabelle.generaXmlUpdate(item, dr, out doc, out messaggioErrore))
                {
                    if (_dataInterface.ModifyTable(doc, Program.idutente, "TabellaModalitaPagRisc", false))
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
            // MdiParent must be an mdiForm. Every toolbar item is disabled first, then close,
            // print and help are turned back on. Save and delete follow the UserEnable value that
            // LevelSecurityUser computes for this table from Program.userRoles. The string indexer
            // yields null for an unknown name, so each key must exist in ToolStripPrincipale.
            foreach (ToolStripItem toolBarButton in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
            {
                toolBarButton.Enabled = false;
            }
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = new LevelSecurityUser("modalità pagamento/riscossione", Program.userRoles, false).UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = new LevelSecurityUser("modalità pagamento/riscossione", Program.userRoles, false).UserEnable;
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

        private System.Windows.Forms.Label lblCodice;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox descrizione;
        private System.Windows.Forms.CheckBox sepagamenti;
        private System.Windows.Forms.CheckBox seriscossioni;
        private System.Windows.Forms.TextBox codice;

        /// <summary>
        /// The Name values set here are what ControlloDati compares with controllo. codice takes up
        /// to 50 characters and descrizione up to 255.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCodice = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.descrizione = new System.Windows.Forms.TextBox();
            this.sepagamenti = new System.Windows.Forms.CheckBox();
            this.seriscossioni = new System.Windows.Forms.CheckBox();
            this.codice = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblCodice
            // 
            this.lblCodice.AutoSize = true;
            this.lblCodice.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCodice.Location = new System.Drawing.Point(25, 38);
            this.lblCodice.Name = "lblCodice";
            this.lblCodice.Size = new System.Drawing.Size(51, 15);
            this.lblCodice.TabIndex = 0;
            this.lblCodice.Text = "Codice";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(25, 94);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "Descrizione";
            // 
            // descrizione
            // 
            this.descrizione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.descrizione.Location = new System.Drawing.Point(119, 91);
            this.descrizione.MaxLength = 255;
            this.descrizione.Name = "descrizione";
            this.descrizione.Size = new System.Drawing.Size(445, 21);
            this.descrizione.TabIndex = 2;
            // 
            // sepagamenti
            // 
            this.sepagamenti.AutoSize = true;
            this.sepagamenti.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sepagamenti.Location = new System.Drawing.Point(119, 176);
            this.sepagamenti.Name = "sepagamenti";
            this.sepagamenti.Size = new System.Drawing.Size(95, 19);
            this.sepagamenti.TabIndex = 3;
            this.sepagamenti.Text = "Pagamenti";
            this.sepagamenti.UseVisualStyleBackColor = true;
            // 
            // seriscossioni
            // 
            this.seriscossioni.AutoSize = true;
            this.seriscossioni.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.seriscossioni.Location = new System.Drawing.Point(345, 176);
            this.seriscossioni.Name = "seriscossioni";
            this.seriscossioni.Size = new System.Drawing.Size(100, 19);
            this.seriscossioni.TabIndex = 4;
            this.seriscossioni.Text = "Riscossioni";
            this.seriscossioni.UseVisualStyleBackColor = true;
            // 
            // codice
            // 
            this.codice.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.codice.Location = new System.Drawing.Point(119, 38);
            this.codice.MaxLength = 50;
            this.codice.Name = "codice";
            this.codice.Size = new System.Drawing.Size(237, 21);
            this.codice.TabIndex = 1;
            // 
            // FrmTabellaJ
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(723, 390);
            this.Controls.Add(this.codice);
            this.Controls.Add(this.seriscossioni);
            this.Controls.Add(this.sepagamenti);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.descrizione);
            this.Controls.Add(this.lblCodice);
            this.Name = "FrmTabellaJ";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Modalità pagamento/riscossione";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmTabellaJ_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }

}
