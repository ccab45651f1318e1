/*
 * Edits one row of the TabellaBanche table, made up of an ABI code, a CAB code and a description.
 * Modifica reads the row whose Id is in the first cell of a grid row, fills the text boxes and
 * keeps the DataRow for a later update. Saving and deleting each rebuild the shared item Hashtable
 * from the form's controls and pass it to a Tabelle object, which validates it or produces an
 * XDocument that DataInterface.ModifyTable applies. The Modalita string chooses between insert
 * ("nuovo") and update ("modifica"). After a successful write the opener grid is refreshed when it
 * is frmGrid, and the form disposes itself.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using DataEntityThier;
using System.Collections; 
namespace GarviZo
{
    public class FrmTabellaN : childForm
    {
        /// <summary>
        /// Id of the edited record, set only by Modifica; it stays 0 in new mode and is sent under
        /// the "mId" key.
        /// </summary>
        int mId;
        /// <summary>
        /// Row loaded by Modifica. Aggiorna passes it to generaXmlUpdate, so update mode depends on
        /// Modifica having run first.
        /// </summary>
        private DataRow dr;
        DataInterface _dataInterface = new DataInterface();
        Label lblCodice;
        Label label1;
        TextBox descrizione;
        TextBox codiceabi;
        TextBox codicecab;
        Label lblCodCab;
        /// <summary>
        /// Field map shared by validation, insert, update and delete, and rebuilt before each of
        /// them.
        /// </summary>
        Hashtable item = new Hashtable();
        UtilitiesSupport utilitiesSupport = new UtilitiesSupport();

        
        public FrmTabellaN()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the colour from the Program settings replaces the
            // one set in the designer.
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);

        }

        private void FrmTabellaN_Load(object sender, EventArgs e)
        {
            // Only the "nuovo" mode does anything on load, and the match ignores case.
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
            // The first cell of the grid row is taken to hold the numeric Id.
            mId = Convert.ToInt32(recordDaModificare.Cells[0].Value);

            try
            {
                // The filter is built as text, for example "Id =42". When no row matches, Rows[0]
                // throws and the catch below shows the error and returns false.
                dr = _dataInterface.returnData("*", "TabellaBanche", "Id =" + mId.ToString(), "").Rows[0];
                codiceabi.Text = dr["CodiceAbi"].ToString();
                codicecab.Text = dr["CodiceCab"].ToString();
                descrizione.Text = dr["descrizione"].ToString();
                descrizione.Focus();
                

            }
            catch (Exception ex)
            {
                string msg = "Errore sql nel caricamento della tabella\r\n";
                MessageBox.Show(msg + ex.Message, this.Text,  MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            { }
            return true; 
        }

        private void impostaCampi()
        {
            
        }

        private void impostaHashTableCampi()
        {
            // Clearing first is required because Hashtable.Add throws on a key that is already
            // there, which would happen on the second call.
            item.Clear();
            item.Add("tabella", "TabellaBanche");
            item.Add("mId", mId.ToString());
            // The helper's result replaces item, so the control values it collects are what later
            // reaches the Tabelle methods.
            item = utilitiesSupport.setHashTableItem(item, this.Controls, false);
        }

        public override bool Salva()
        {
            // When validation fails, nothing is written and the user stays on the form.
            if (ControlloDati())
            {
                if (MessageBox.Show("Conferma salvataggio?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {

                    switch (Modalita.ToLower())
                    {
                        case "nuovo":
                            {
                                if (Insert())
                                {
                                    // The opener is matched by its Name, and only a form named
                                    // frmGrid gets the "banche" refresh.
                                    if (OpenerForm.Name == "frmGrid")
                                        ((frmGrid)OpenerForm).AggiornaGrid("banche");
                                    this.Dispose();
                                }

                                break;
                            }
                        case "modifica":
                            {
                                if (Aggiorna())
                                {
                                    this.Dispose();
                                    if (OpenerForm.Name == "frmGrid")
                                        ((frmGrid)OpenerForm).AggiornaGrid("banche");
                                }
                                break;
                            }

                    }


                }

            }
            // Salva returns true on every path, including a cancelled or failed save.
            return true;
        }


        public override void HelpTopic()
        {
            // The help topic id 1002 is passed as a string.
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, 1002.ToString());

        }


        public override bool Elimina()
        {

            // Returns false once deletion is confirmed, whatever its outcome, and true when the
            // user answers No.
            if (MessageBox.Show("Conferma eliminazione?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                DataEntityThier.Tabelle tabella = new DataEntityThier.Tabelle();
                impostaHashTableCampi();
                XDocument doc;
                String messaggio;
                // generaXmlDelete turns item into the delete document or returns a message
                // explaining why it could not.
                if (tabella.generaXmlDelete(item, out doc, out messaggio))
                {


                    if (_dataInterface.ModifyTable(doc, Program.idutente, "TabellaBanche", false))
                    {

                        if (OpenerForm.Name == "frmGrid")
                            ((frmGrid)OpenerForm).AggiornaGrid("banche");
                        this.Dispose();
                    }
                }
                else
                {
                    MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                }


                return false;

            }
            return true;

        }

        private Boolean ControlloDati()
        {
            DataEntityThier.Tabelle tabella = new DataEntityThier.Tabelle();

           
            impostaHashTableCampi();

            String messaggio, controllo;
            Boolean success;

            // On failure controlloDati reports the message and, in controllo, the name of the
            // control at fault; success is not read here.
            if (tabella.controlloDati(item, out messaggio, out controllo, out success))
            {
                
                return true;
            }
            else
            {
                MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Only the form's direct children are searched. The three text boxes are direct
                // children, so the offending one receives focus.
                foreach (Control c in this.Controls)
                {
                    if (c.Name == controllo)
                    {
                        c.Focus();
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Returns true only when the XML is built and ModifyTable succeeds. Any exception is shown
        /// with its own caption and turned into false.
        /// </summary>
        Boolean Insert()
        {
            try
            {
                DataEntityThier.Tabelle tabella = new DataEntityThier.Tabelle();
                impostaHashTableCampi();

                XDocument doc;
                String messaggio;

                if (tabella.generaXmlInsert(item, out doc, out messaggio))
                {

                    if (_dataInterface.ModifyTable(doc, Program.idutente, "TabellaBanche", false))
                    {

                        return true;

                    }

                }
                else
                {
                    MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }


                return false;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Inserimento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        Boolean Aggiorna()
        {

            try
            {
                DataEntityThier.Tabelle tabella = new DataEntityThier.Tabelle();
                impostaHashTableCampi();
                XDocument doc;
                String messaggio;

                // The update document is built from both the new values in item and the row as
                // originally loaded.
                if (tabella.generaXmlUpdate(item, dr, out doc, out messaggio))
                {

                    if (_dataInterface.ModifyTable(doc, Program.idutente, "TabellaBanche", false))
                    {

                        return true;

                    }

                }
                else
                {
                    MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }


                return false;
            }

            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Aggiornamento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }



        /// <summary>
        /// Every toolbar button is disabled first. Close, print and help are then always enabled,
        /// while save and delete follow UserEnable from the "banche" security level of the current
        /// user roles.
        /// </summary>
        public override void setToolBarButtons()
        {

            foreach (ToolStripItem ctr in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
            {
                ctr.Enabled = false;
            }

            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;

            LevelSecurityUser ur = new DataEntityThier.LevelSecurityUser("banche", Program.userRoles, false);
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = ur.UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = ur.UserEnable;
            (((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"]).Enabled = true;


        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Releases the designer container, if there is one, before the base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The designer sets the tab order ABI, CAB, description, and limits both codes to 5
        /// characters and the description to 100.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCodice = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.descrizione = new System.Windows.Forms.TextBox();
            this.codiceabi = new System.Windows.Forms.TextBox();
            this.codicecab = new System.Windows.Forms.TextBox();
            this.lblCodCab = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblCodice
            // 
            this.lblCodice.AutoSize = true;
            this.lblCodice.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCodice.Location = new System.Drawing.Point(25, 38);
            this.lblCodice.Name = "lblCodice";
            this.lblCodice.Size = new System.Drawing.Size(76, 15);
            this.lblCodice.TabIndex = 0;
            this.lblCodice.Text = "Codice ABI";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(25, 125);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "Descrizione";
            // 
            // descrizione
            // 
            this.descrizione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.descrizione.Location = new System.Drawing.Point(157, 122);
            this.descrizione.MaxLength = 100;
            this.descrizione.Name = "descrizione";
            this.descrizione.Size = new System.Drawing.Size(509, 21);
            this.descrizione.TabIndex = 3;
            // 
            // codiceabi
            // 
            this.codiceabi.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.codiceabi.Location = new System.Drawing.Point(157, 38);
            this.codiceabi.MaxLength = 5;
            this.codiceabi.Name = "codiceabi";
            this.codiceabi.Size = new System.Drawing.Size(73, 21);
            this.codiceabi.TabIndex = 1;
            // 
            // codicecab
            // 
            this.codicecab.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.codicecab.Location = new System.Drawing.Point(157, 81);
            this.codicecab.MaxLength = 5;
            this.codicecab.Name = "codicecab";
            this.codicecab.Size = new System.Drawing.Size(73, 21);
            this.codicecab.TabIndex = 2;
            // 
            // lblCodCab
            // 
            this.lblCodCab.AutoSize = true;
            this.lblCodCab.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCodCab.Location = new System.Drawing.Point(25, 84);
            this.lblCodCab.Name = "lblCodCab";
            this.lblCodCab.Size = new System.Drawing.Size(81, 15);
            this.lblCodCab.TabIndex = 4;
            this.lblCodCab.Text = "Codice CAB";
            // 
            // FrmTabellaN
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(723, 390);
            this.Controls.Add(this.lblCodCab);
            this.Controls.Add(this.codicecab);
            this.Controls.Add(this.codiceabi);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.descrizione);
            this.Controls.Add(this.lblCodice);
            this.Name = "FrmTabellaN";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Banche";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmTabellaN_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
