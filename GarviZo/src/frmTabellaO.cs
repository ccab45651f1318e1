/*
 * Edits one row of TabellaAliquoteIVA as an MDI child form: a start date, an end date, a rate and
 * the Sesplitiva flag. An existing row is loaded through Modifica, which keeps it in dr and its
 * key in mId, while Modalita "nuovo" resets mId to 0 on load. Validation, Salva and Elimina each
 * rebuild the shared item hashtable from the controls, give it to a Tabelle helper that builds an
 * XDocument, and pass that to DataInterface.ModifyTable. After a successful write the opener grid
 * is refreshed when it is frmGrid, and the form disposes itself.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Collections;
using DataEntityThier;

namespace GarviZo
{
    public partial class FrmTabellaO : childForm
    {
        /// <summary>
        /// Key of the row being edited; 0 marks a new row and is the value sent under "mId" when
        /// inserting.
        /// </summary>
        int mId = 0;
        /// <summary>
        /// Row loaded by Modifica; Aggiorna hands it to generaXmlUpdate, so an update needs
        /// Modifica to have run first.
        /// </summary>
        DataRow dr = null;
        DataInterface _dataInterface = new DataInterface();
        /// <summary>
        /// Field values shared by validation, insert, update and delete; each of them calls
        /// impostaHashTableCampi first, so it holds the controls' state at that moment.
        /// </summary>
        Hashtable item = new Hashtable();
        UtilitiesSupport utilitiesSupport = new UtilitiesSupport();
  
        public FrmTabellaO()
        {
            InitializeComponent();
            // Set after InitializeComponent so the program-wide colour replaces the designer's
            // one.
            this.BackColor = System.Drawing.Color.FromArgb(Program.rgbColorRR,
                                                   Program.rgbColorRG,
                                                   Program.rgbColorRB);

        }
        private void FrmTabellaO_Load(object sender, EventArgs e)
        {
            // Only "nuovo" is handled here, compared case-insensitively; in "modifica" the fields
            // are filled by Modifica instead.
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

        public override bool  Modifica(DataGridViewRow recordDaModificare)
        {
            // Cells[0] must hold the numeric key; this conversion runs outside the try, so a bad
            // value throws to the caller rather than showing the message box.
            mId = Convert.ToInt32(recordDaModificare.Cells[0].Value);
            try
            {
                // Rows[0] throws when no row matches the key, which lands in the catch and makes
                // Modifica return false.
                dr = _dataInterface.returnData("*", "TabellaAliquoteIVA", "IdIVA =" + mId.ToString(), "").Rows[0];
                // Values are turned into text with ToString, which uses the current culture's date
                // format, before meeting the 00/00/0000 mask.
                this.datadecorrenza.Text = dr["DataDecorrenza"].ToString();
                this.datatermine.Text = dr["Datatermine"].ToString();
                this.aliquota.Text = utilitiesSupport.FormattaPerMaskedTextBox(dr["Aliquota"].ToString(), 2, true); 
                // Convert.ToBoolean throws on DBNull, which is caught below just like a missing
                // row.
                this.Sesplitiva.Checked = Convert.ToBoolean(dr["Sesplitiva"]);

                this.datadecorrenza.Focus();
            }
            catch (Exception ex)
            {
                string Err = "Errore sql nel caricamento della tabella\r\n";
                MessageBox.Show(Err + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {


            }
            return true;
        }
       

        private void impostaCampi()
        {
            mId = 0;
        }

        private void impostaHashTableCampi()
        {
            // Cleared first because Hashtable.Add throws on a key already present from an earlier
            // call.
            item.Clear();
            item.Add("tabella", "TabellaAliquoteIVA");
            item.Add("mId", mId.ToString());
             // Only the form's direct Controls are passed to the helper, and the table it returns
             // replaces the field.
             item = utilitiesSupport.setHashTableItem(item, Controls, false);
        }

        public override bool Salva()
        {
            // Validation runs before the confirmation prompt, so the user is asked only once the
            // data passes.
            if (ControlloDati())
            {
                if (MessageBox.Show("Conferma salvataggio?", "Conferma", MessageBoxButtons.YesNo) ==
                   DialogResult.Yes)
                {

                    switch (Modalita.ToLower())
                    {
                        case "nuovo":
                            if (Insert())
                            {
                                // The grid is refreshed only when the opener's Name is exactly
                                // "frmGrid"; any other opener is left as is.
                                if (OpenerForm.Name == "frmGrid")
                                    ((frmGrid)OpenerForm).AggiornaGrid("aliquote iva");
                                this.Dispose();
                            }
                            break;
                        case "modifica":
                            if (Aggiorna())
                            {
                                this.Dispose();
                                if (OpenerForm.Name == "frmGrid")
                                ((frmGrid)OpenerForm).AggiornaGrid("aliquote iva");
                            }
                            break;
                    }
                    // Salva returns true on every path, including failed validation, a declined
                    // prompt or a failed write; errors reach the user only through message boxes.
                    return true;
                }
          

            }
            return true;
        }
        public override void HelpTopic()
        {
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, (1002).ToString());
        }
        public override bool Elimina()
        {
         
            DialogResult iRes;
            iRes = MessageBox.Show("Conferma eliminazione?", "Conferma", MessageBoxButtons.YesNo);
            if (iRes == DialogResult.Yes)
            {
                Tabelle TabelleHelper = new Tabelle();
                impostaHashTableCampi();
                XDocument xDoc;
                string Messaggio;
                if (TabelleHelper.generaXmlDelete(item, out xDoc, out Messaggio))
                {
                    // A false result from ModifyTable leaves the form open and shows nothing from
                    // this method.
                    if (_dataInterface.ModifyTable(xDoc, Program.idutente, "TabellaAliquoteIVA", false))
                    {
                        if (OpenerForm.Name == "frmGrid")
                            ((frmGrid)OpenerForm).AggiornaGrid("aliquote iva");
                        this.Dispose();
                    }
                }
                else
                    MessageBox.Show(Messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Once deletion is confirmed the result is false whether or not the write
                // succeeded; true comes back only when the user declines.
                return false;
            }
            return true;
        }
        private bool  ControlloDati()
            {
            Tabelle TabelleHelper = new Tabelle();
            impostaHashTableCampi();

            string ControlliMessaggio;
            string controlName;
            bool nuovo;

            if (TabelleHelper.controlloDati(item, out ControlliMessaggio, out controlName, out nuovo))
            {          
                return true;
            }
            else
            {
                MessageBox.Show(ControlliMessaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                 // Only direct children are searched; if none has the reported name, focus stays
                 // where it was.
                 foreach (Control c in Controls)
                {

                    if (c.Name == controlName)
                    {
                        c.Focus();
                    }
                }
                return false;
            }

        }

        #region DB
        private bool Insert()
        {
            try
            {
                Tabelle TabelleHelper = new Tabelle();
                impostaHashTableCampi();
                XDocument xDoc;
                string Messaggio;
                if (TabelleHelper.generaXmlInsert(item, out xDoc, out Messaggio))
                {
                    if (_dataInterface.ModifyTable(xDoc, Program.idutente, "TabellaAliquoteIVA", false))
                    {
                        return true;
                    }
                }
                else
                    MessageBox.Show(Messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Reached both after the XML error message and, silently, when ModifyTable reports
                // failure.
                return false;
            }
            catch (Exception ex)
            {
                // Any exception from the helper or data layer becomes a message box and false, so
                // Salva keeps the form open.
                MessageBox.Show(ex.Message, "Inserimento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        private bool Aggiorna()
        {
            try
            {
                Tabelle TabelleHelper = new Tabelle();
                impostaHashTableCampi();
                XDocument xDoc;
                string Messaggio;
                // Passing dr gives the generator the row as loaded by Modifica next to the current
                // values in item.
                if (TabelleHelper.generaXmlUpdate(item, dr, out xDoc, out Messaggio))
                {
                    if (_dataInterface.ModifyTable(xDoc, Program.idutente, "TabellaAliquoteIVA", false))
                    {
                        return true;
                    }
                }
                else
                    MessageBox.Show(Messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Aggiornamento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

        }

       
        #endregion
        /// <summary>
        /// MdiParent must be an mdiForm; every item is disabled, then close, print and help are
        /// re-enabled while save and delete follow the user's rights for "aliquote iva".
        /// </summary>
        public override void setToolBarButtons()
        {

            //disattivare tutti i pulsanti
            foreach (ToolStripItem item in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
            {
                item.Enabled = false;
            }
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = new LevelSecurityUser("aliquote iva",
                                           Program.userRoles, false).UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = new LevelSecurityUser("aliquote iva",
                                                     Program.userRoles, false).UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
        }
    }
}
