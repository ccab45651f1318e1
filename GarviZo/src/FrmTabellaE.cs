/*
 * Edits one row of TabellaCategorieFornCorrisp inside the childForm host, which supplies Modalita
 * and OpenerForm and calls Modifica, Salva, Elimina and setToolBarButtons. Modifica loads the row
 * by Id into the three input controls and keeps it in dr. Salva, Elimina and validation all
 * rebuild the shared item hashtable from the form's controls. A Tabelle object turns that
 * hashtable into an XDocument, and DataInterface.ModifyTable applies it. After a successful write
 * the form refreshes the opener's grid when the opener is frmGrid, then disposes itself.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;

namespace GarviZo
{
    public partial class FrmTabellaE : childForm
    {
        /// <summary>
        /// Id of the record being edited, taken from the grid row in Modifica. It stays 0 for a new
        /// record and is sent under the key "mId".
        /// </summary>
        private int mId;
        /// <summary>
        /// Row loaded in Modifica. Aggiorna passes it to generaXmlUpdate together with the current
        /// control values, so Modifica must have run before an update.
        /// </summary>
        private DataRow dr;
        DataEntityThier.DataInterface _dataInterface = new DataEntityThier.DataInterface();
        /// <summary>
        /// Rebuilt by impostaHashTableCampi before each validation, insert, update or delete.
        /// </summary>
        System.Collections.Hashtable item = new System.Collections.Hashtable();
        DataEntityThier.UtilitiesSupport utilitiesSupport = new DataEntityThier.UtilitiesSupport();

        public FrmTabellaE()
        {
            InitializeComponent();
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
        }

        private void FrmTabellaE_Load(object sender, EventArgs e)
        {
            // Only "nuovo" (any case) does work at load; modify mode depends on the host calling
            // Modifica.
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
            // This conversion sits outside the try, so a non-numeric or null first cell throws to
            // the caller instead of showing the error box.
            mId = Convert.ToInt32(recordDaModificare.Cells[0].Value);
            try
            {
                // If no row has this Id, Rows[0] throws, and the catch shows the message and
                // returns false. A DBNull in SeAssociatoIscritti fails in Convert.ToBoolean the
                // same way.
                try
                {
                    // ricavo gli elementi
                    dr = _dataInterface.returnData("Categoria, Descrizione, SeAssociatoIscritti", "TabellaCategorieFornCorrisp", "Id = " + mId.ToString(), "").Rows[0];
                    categoria.Text = dr["Categoria"].ToString().Trim();
                    descrizione.Text = dr["Descrizione"].ToString().Trim();
                    seassociatoiscritti.Checked = Convert.ToBoolean(dr["SeAssociatoIscritti"]);
                    descrizione.Focus();
                }
                catch (Exception except)
                {
                    string sMessaggio = "Errore sql nel caricamento della tabella\r\n";
                    MessageBox.Show(sMessaggio + except.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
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
            // Clearing first matters because Hashtable.Add throws on a key that is already
            // present, such as "tabella" from a previous call.
            item.Clear();
            item.Add("tabella", "TabellaCategorieFornCorrisp");
            item.Add("mId", mId.ToString());

            // setHashTableItem adds the values of the form's controls, and its returned table
            // replaces item.
            item = utilitiesSupport.setHashTableItem(item, this.Controls, false);
        }

        public override bool Salva()
        {
            // Every path returns true, including failed validation, a declined confirmation or a
            // failed write. Modalita then picks Insert or Aggiorna.
            if (ControlloDati())
            {
                if (MessageBox.Show("Conferma salvataggio?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    switch (Modalita.ToLower())
                    {
                        case "nuovo": if (Insert())
                            {
                                // aggiorno la maschera chiamante
                                if (OpenerForm.Name == "frmGrid")
                                    ((frmGrid)(OpenerForm)).AggiornaGrid("categorie fornitori/corrispondenti");
                                // In "nuovo" the grid is refreshed before Dispose; in "modifica"
                                // Dispose runs first and OpenerForm is read afterwards.
                                this.Dispose();
                            }
                            return true;
                        case "modifica": if (Aggiorna())
                            {
                                // aggiorno la maschera chiamante
                                this.Dispose();
                                if (OpenerForm.Name == "frmGrid")
                                    ((frmGrid)(OpenerForm)).AggiornaGrid("categorie fornitori/corrispondenti");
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
            // Returns true when the user declines. After a confirmed attempt it returns false
            // whether or not the delete succeeded.
            if (MessageBox.Show("Conferma eliminazione?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                DataEntityThier.Tabelle tabelle = new DataEntityThier.Tabelle();
                XDocument doc;
                string sMessaggioErrore;
                impostaHashTableCampi();
                // The delete XML is built from item, so the key "mId" identifies the row to
                // remove.
                if (tabelle.generaXmlDelete(item, out doc, out sMessaggioErrore))
                {
                    if (_dataInterface.ModifyTable(doc, Program.idutente, "TabellaCategorieFornCorrisp", false))
                    {
                        if (OpenerForm.Name == "frmGrid")
                            ((frmGrid)(OpenerForm)).AggiornaGrid("categorie fornitori/corrispondenti");
                        this.Dispose();
                    }
                }
                else
                    MessageBox.Show(sMessaggioErrore, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            else
                return true;
        }

        private bool ControlloDati()
        {
            DataEntityThier.Tabelle tabelle = new DataEntityThier.Tabelle();
            impostaHashTableCampi();
            string sMessaggioErrore;
            string controlloid;
            bool ret;
            // On failure controlloDati gives the error text and the name of the control at fault
            // in controlloid.
            if (tabelle.controlloDati(item, out sMessaggioErrore, out controlloid, out ret))
            {
                return true;
            }
            else
            {
                MessageBox.Show(sMessaggioErrore, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Only direct children of the form are searched, so a control nested inside a
                // container would not be focused.
                foreach (Control ctrl in this.Controls)
                {
                    if (ctrl.Name == controlloid)
                    {
                        ctrl.Focus();
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Exceptions from building the XML or from ModifyTable are shown under an insert title. A
        /// false from ModifyTable returns false with no message here.
        /// </summary>
        private bool Insert()
        {
            string sMessaggioErrore;
            try
            {
                DataEntityThier.Tabelle tabelle = new DataEntityThier.Tabelle();
                XDocument doc;
                impostaHashTableCampi();
                if (tabelle.generaXmlInsert(item, out doc, out sMessaggioErrore))
                {
                    if (_dataInterface.ModifyTable(doc, Program.idutente, "TabellaCategorieFornCorrisp", false))
                    {
                        return true;
                    }
                }
                else
                    MessageBox.Show(sMessaggioErrore, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (Exception e)
            {
                string message = e.Message;
                MessageBox.Show(message, "Inserimento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Same flow as Insert, but generaXmlUpdate also receives dr, the row loaded by Modifica.
        /// </summary>
        private bool Aggiorna()
        {
            string sMessaggioErrore;
            try
            {
                DataEntityThier.Tabelle tabelle = new DataEntityThier.Tabelle();
                XDocument doc;
                impostaHashTableCampi();
                if (tabelle.generaXmlUpdate(item, dr, out doc, out sMessaggioErrore))
                {
                    if (_dataInterface.ModifyTable(doc, Program.idutente, "TabellaCategorieFornCorrisp", false))
                    {
                        return true;
                    }
                }
                else
                    MessageBox.Show(sMessaggioErrore, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (Exception e)
            {
                string message = e.Message;
                MessageBox.Show(message, "Aggiornamento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Disables every item of the parent's main toolbar and then enables close, print and help
        /// unconditionally. Save and delete are enabled according to the user's roles for
        /// "categorie fornitori/corrispondenti".
        /// </summary>
        public override void setToolBarButtons()
        {
            foreach (ToolStripItem item in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
            {
                item.Enabled = false;
            }
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;

            // The cast requires the form to be an MDI child of mdiForm; otherwise it throws.
            DataEntityThier.LevelSecurityUser u = new DataEntityThier.LevelSecurityUser("categorie fornitori/corrispondenti", Program.userRoles, false);
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = u.UserEnable;

            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;

            // Built with the same arguments as the check above, so delete and save end up with the
            // same enabled state.
            u = new DataEntityThier.LevelSecurityUser("categorie fornitori/corrispondenti", Program.userRoles, false);
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = u.UserEnable;

            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
        }
    }
}
