/*
 * Lets the user view, add, edit and delete rows of the Belfiore table (catastale code, comune,
 * provincia) in an MDI child form. For editing, Modifica loads the chosen grid row into the text
 * boxes and keeps it in dr. Salva validates through ControlloDati, asks for confirmation, then
 * calls Insert or Aggiorna according to Modalita. Insert, Aggiorna and Elimina each rebuild the
 * item hashtable from the controls, ask Tabelle for an XML document and pass it to
 * DataInterface.ModifyTable. On success the form refreshes the opener's grid when the opener is
 * frmGrid, then disposes itself.
 */
using DataEntityThier;
using System;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;

namespace GarviZo
{
  
   
    public class FrmTabellaS : childForm
    {
        /// <summary>
        /// Row loaded by Modifica; Aggiorna passes it to generaXmlUpdate alongside the edited
        /// values. It stays null in "nuovo" mode.
        /// </summary>
        private DataRow dr;
        private DataInterface _dataInterface = new DataInterface();
        /// <summary>
        /// Field values for Tabelle, rebuilt by impostaHashTableCampi before every validate,
        /// insert, update or delete so they match the current text boxes.
        /// </summary>
        private Hashtable item = new Hashtable();
        private UtilitiesSupport utilitiesSupport = new UtilitiesSupport();
        #region declaration
        private Label lblIdent;
        private TextBox catastale;
        private TextBox comune;
        private Label label1;
        private Label label2;
        private TextBox provincia;
        private System.ComponentModel.IContainer components = null;
        #endregion

        public FrmTabellaS()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so this colour from Program replaces the one set in
            // the designer code.
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
        }

        private void FrmTabellaS_Load(object sender, EventArgs e)
        {
            // Only "nuovo" is handled here, and ToLower makes the match case-insensitive; an empty
            // Modalita does nothing.
            if (Modalita != String.Empty)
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
            try
            {
                // Single quotes in the grid value are doubled before it goes into the filter, so
                // A'B becomes A''B. Rows[0] throws when no row matches, and the catch below turns
                // that into an error message and false.
                dr = _dataInterface.returnData("Catastale, Comune, provincia", "Belfiore",
                                                                               "catastale ='" + recordDaModificare.Cells[0].Value.ToString().Replace("'", "''") + "'", "").Rows[0];

                catastale.Text = dr["catastale"].ToString();
                comune.Text = dr["comune"].ToString().Trim();
                provincia.Text = dr["provincia"].ToString().Trim();

                // The catastale value was the lookup filter above, so it is locked while editing.
                catastale.ReadOnly = true;
                comune.Focus();
            }
            catch (Exception exc)
            {
                String MsgErr = "Errore sql nel caricamento della tabella\r\n";
                MessageBox.Show(MsgErr + exc.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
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
            // Clearing first keeps values from earlier calls out. The "tabella" entry is added
            // before the controls are read, and the hashtable returned by setHashTableItem
            // replaces item.
            item.Clear();
            item.Add("tabella", "Belfiore");
            item = utilitiesSupport.setHashTableItem(item, this.Controls, false);
        }

        public override bool Salva()
        {
            if (ControlloDati())
            {
                if (MessageBox.Show("Conferma salvataggio?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    // Only "nuovo" and "modifica" act; any other mode saves nothing and still
                    // returns true.
                    switch (Modalita.ToLower())
                    {
                        case "nuovo":

                            if (Insert())
                            {
                                // Only a frmGrid opener has its grid refreshed; other openers are
                                // left unchanged.
                                if (this.OpenerForm.Name == "frmGrid")
                                    ((frmGrid)this.OpenerForm).AggiornaGrid("codici catastali");
                                Dispose();
                            }
                            break;
                        case "modifica":

                            if (Aggiorna())
                            {
                                this.Dispose();
                                if (this.OpenerForm.Name == "frmGrid")
                                    ((frmGrid)this.OpenerForm).AggiornaGrid("codici catastali");
                            }
                            break;

                    }
                }
            }
            return true;
        }



        public override void HelpTopic()
        {
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, "1002");
        }

        public override bool Elimina()
        {
            if (MessageBox.Show("Conferma eliminazione?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {

                Tabelle _tabelle = new Tabelle();
                impostaHashTableCampi();
                XDocument xdoc;
                string strMessage;

                // When generaXmlDelete fails, its message is shown and nothing is sent. A failed
                // ModifyTable call leaves the form open without a message here.
                if (_tabelle.generaXmlDelete(item, out xdoc, out strMessage))
                {
                    if (_dataInterface.ModifyTable(xdoc, Program.idutente, "Belfiore", false))
                    {
                        if (this.OpenerForm.Name == "frmGrid")
                            ((frmGrid)this.OpenerForm).AggiornaGrid("codici catastali");
                        Dispose();
                    }
                }
                else
                    MessageBox.Show(strMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        private bool ControlloDati()
        {

            Tabelle _tabelle = new Tabelle();
            impostaHashTableCampi();
            string strMessage;
            string strControl;
            bool isInt;
            // On failure, strMessage is shown and strControl names the field to blame.
            if (_tabelle.controlloDati(item, out strMessage, out strControl, out isInt))
            {
                return true;
            }
            else
            {
                MessageBox.Show(strMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                // Focus goes to any control whose Name equals strControl, so the text box names
                // (catastale, comune, provincia) must stay as the names Tabelle reports.
                foreach (Control ctr in this.Controls)
                {
                    if (ctr.Name == strControl)
                    {
                        ctr.Focus();
                    }
                }
                return false;
            }
        }

        private bool Insert()
        {
            try
            {
                Tabelle _tabelle = new Tabelle();
                impostaHashTableCampi();
                XDocument xdoc;
                string strMessage;

                // The XML comes only from item, so the same hashtable shape drives validation,
                // insert, update and delete.
                if (_tabelle.generaXmlInsert(item, out xdoc, out strMessage))
                {
                    if (_dataInterface.ModifyTable(xdoc, Program.idutente, "Belfiore", false))
                    {
                        return true;
                    }
                }
                else
                    MessageBox.Show(strMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Reached when either XML generation or ModifyTable fails; only the first case
                // shows a message.
                return false;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Inserimento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        private bool Aggiorna()
        {
            try
            {
                Tabelle _tabelle = new Tabelle();
                impostaHashTableCampi();
                XDocument xdoc;
                string strMessage;

                // dr gives the row as loaded by Modifica, alongside the new values in item.
                if (_tabelle.generaXmlUpdate(item, dr, out xdoc, out strMessage))
                {
                    if (_dataInterface.ModifyTable(xdoc, Program.idutente, "Belfiore", false))
                    {
                        return true;
                    }
                }
                else
                    MessageBox.Show(strMessage, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Aggiornamento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        public override void setToolBarButtons()
        {
            // Every toolbar button is disabled first, then only close, save, print, delete and
            // help are enabled again. Save and delete follow the user's rights on "codici
            // catastali".
            foreach (ToolStripItem toolItems in ((mdiForm)this.MdiParent).ToolStripPrincipale.Items)
                toolItems.Enabled = false;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = (new LevelSecurityUser("codici catastali", Program.userRoles, false)).UserEnable;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = (new LevelSecurityUser("codici catastali", Program.userRoles, false)).UserEnable;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// MaxLength limits catastale to 4 characters and provincia to 2. The control names are
        /// what ControlloDati compares against strControl.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblIdent = new System.Windows.Forms.Label();
            this.catastale = new System.Windows.Forms.TextBox();
            this.comune = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.provincia = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            //
            // lblIdent
            //
            this.lblIdent.AutoSize = true;
            this.lblIdent.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIdent.Location = new System.Drawing.Point(68, 99);
            this.lblIdent.Name = "lblIdent";
            this.lblIdent.Size = new System.Drawing.Size(115, 15);
            this.lblIdent.TabIndex = 0;
            this.lblIdent.Text = "Codice Catastale";
            this.lblIdent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // catastale
            //
            this.catastale.AcceptsReturn = true;
            this.catastale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.catastale.Location = new System.Drawing.Point(219, 96);
            this.catastale.MaxLength = 4;
            this.catastale.Name = "catastale";
            this.catastale.Size = new System.Drawing.Size(48, 21);
            this.catastale.TabIndex = 1;
            //
            // comune
            //
            this.comune.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.comune.Location = new System.Drawing.Point(219, 160);
            this.comune.MaxLength = 120;
            this.comune.Name = "comune";
            this.comune.Size = new System.Drawing.Size(492, 21);
            this.comune.TabIndex = 3;
            //
            // label1
            //
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(68, 163);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(60, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "Comune";
            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(68, 233);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 15);
            this.label2.TabIndex = 4;
            this.label2.Text = "Provincia";
            //
            // provincia
            //
            this.provincia.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.provincia.Location = new System.Drawing.Point(219, 230);
            this.provincia.MaxLength = 2;
            this.provincia.Name = "provincia";
            this.provincia.Size = new System.Drawing.Size(33, 21);
            this.provincia.TabIndex = 5;
            //
            // FrmTabellaS
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(723, 390);
            this.Controls.Add(this.provincia);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comune);
            this.Controls.Add(this.catastale);
            this.Controls.Add(this.lblIdent);
            this.Name = "FrmTabellaS";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Codici catastali";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmTabellaS_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
