/*
 * Lets the user create or edit one row of TabellaFirmeMovimenti, which holds two headings and two
 * signatures for a movement type over a start and end date. In "nuovo" mode the Load handler only
 * fills the combo. In "modifica" mode the caller uses Modifica, which looks up the row matching
 * the selected grid line, keeps it in dr and copies its values into the controls. Salva, Elimina,
 * Insert and Aggiorna all rebuild the shared item hashtable from the controls, then turn it into
 * XML through Tabelle and apply it with DataInterface.ModifyTable. After a successful change the
 * opener grid is refreshed and the form is disposed.
 */
using DataEntityThier;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;

namespace GarviZo
{
    public partial class FrmTabellaFirmeMovimenti : childForm
    {
        /// <summary>
        /// Row loaded by Modifica. Aggiorna passes it to generaXmlUpdate as the stored record, so
        /// an update needs a successful Modifica first; it stays null in "nuovo" mode.
        /// </summary>
        DataRow dr;
        DataInterface _dataInterface = new DataInterface();
        /// <summary>
        /// Shared field-name/value map. impostaHashTableCampi clears and refills it before every
        /// validation, insert, update and delete, so it always reflects the controls at that
        /// moment.
        /// </summary>
        Hashtable item = new Hashtable();
        UtilitiesSupport utilitiesSupport = new UtilitiesSupport();
        public FrmTabellaFirmeMovimenti()
        {
            InitializeComponent();
            // Replaces the fixed designer background with the colour configured for the whole
            // program.
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
        }

        private void FrmTabellaFirmeMovimenti_Load(object sender, EventArgs e)
        {
            // Only "nuovo" is set up here, and the mode is compared case-insensitively. The
            // "modifica" mode is prepared by Modifica, which calls ImpostaCampi itself.
            if (this.Modalita != String.Empty)
                switch (this.Modalita.ToLower())
                {
                    case "nuovo":
                        Nuovo();
                        break;
                }
        }
        public void Nuovo()
        {
            ImpostaCampi();
        }
        public override bool Modifica(DataGridViewRow recordDaModificare)
        {
            // The key is read before the try block, so an error from reading this cell is not
            // handled by the catch below.
            String TipoMovimento = recordDaModificare.Cells["TipoMovimento"].Value.ToString().Trim();
            ImpostaCampi();
            try
            {
                // Builds a filter on year, entity, movement type and the two dates, comparing the
                // dates as dates only. Apostrophes are doubled, so a type A'B becomes 'A''B'. Grid
                // dates are parsed and rewritten in ISO yyyy-MM-dd form.
                String strWhere = "Esercizio = " + Program.annoAccesso +
                                    " And IdEnte = " + Program.idEnteAccessoLogIn +
                                    " And TipoMovimento = '" + TipoMovimento.Replace("'", "''") + "'" +
                                    " and Convert(date,DataAttivazione) =  '" + Convert.ToDateTime(recordDaModificare.Cells["DataDecorrenza"].Value.ToString()).ToString("yyyy-MM-dd") + "'" +                                   
                                    " and Convert(date,DataDisattivazione) = '" + Convert.ToDateTime(recordDaModificare.Cells["DataTermine"].Value.ToString()).ToString("yyyy-MM-dd") + "'";
                
                // If no row matches, Rows[0] throws. The catch then reports it as an SQL error and
                // returns false.
                dr = this._dataInterface.returnData("*", "TabellaFirmeMovimenti", strWhere, "").Rows[0];

                // Selection is by code, the getkey member. This works only because ImpostaCampi
                // has already filled the combo.
                cboTipoMovimento.SelectedValue = TipoMovimento;
                datadecorrenza.Text = dr["DataAttivazione"].ToString();
                datatermine.Text = dr["DataDisattivazione"].ToString();
                intestazione1.Text = dr["Intestazione1"].ToString();
                firma1.Text = dr["Firma1"].ToString();
                intestazione2.Text = dr["Intestazione2"].ToString();
                firma2.Text = dr["Firma2"].ToString();

                intestazione1.Focus();
            }
            catch (Exception ecc)
            {
                string strCatch = "Errore sql nel caricamento della tabella\r\n";
                System.Windows.Forms.MessageBox.Show(strCatch + ecc.Message,
                                                this.Text,
                                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                // False tells the caller the record could not be loaded.
                return false;
            }
            finally
            {
            }
            return true;
        }
        private void ImpostaCampi()
        {
            CaricaCboTipoMovimento();

            // In modifica the type and both dates form the lookup key of dr, so they are locked.
            // Only headings and signatures stay editable.
            switch (this.Modalita.ToLower())
            {
                case "nuovo":
                    break;
                case "modifica":
                    cboTipoMovimento.Enabled = false;
                    datadecorrenza.ReadOnly = true;
                    datatermine.ReadOnly = true;
                    break;
            }
        }
        private void CaricaCboTipoMovimento()
        {
            // A bound ComboBox does not allow changes to Items, so the binding is cleared before
            // Clear is called.
            cboTipoMovimento.DataSource = null;
            cboTipoMovimento.Items.Clear();
            List<MyCollection> myCollection = new List<MyCollection>();
            // The blank first entry is the one picked by SelectedIndex = 0, so a new record starts
            // with no movement type chosen.
            myCollection.Add(new MyCollection("", ""));
            myCollection.Add(new MyCollection("A","ACCERTAMENTI"));
            myCollection.Add(new MyCollection("I", "IMPEGNI"));
            myCollection.Add(new MyCollection("R", "REVERSALI"));
            myCollection.Add(new MyCollection("M", "MANDATI"));
            myCollection.Add(new MyCollection("SA", "STORNO ACCERTAMENTI"));
            myCollection.Add(new MyCollection("SI", "STORNO IMPEGNI"));
            myCollection.Add(new MyCollection("SR", "STORNO REVERSALI"));
            myCollection.Add(new MyCollection("SM", "STORNO MANDATI"));
            myCollection.Add(new MyCollection("PA", "ACCERTAMENTI PROVVISORI"));
            myCollection.Add(new MyCollection("PI", "IMPEGNI PROVVISORI"));
            myCollection.Add(new MyCollection("LR", "REVERSALI PROVVISORIE"));
            myCollection.Add(new MyCollection("LM", "MANDATI PROVVISORI"));

            cboTipoMovimento.DataSource = myCollection;
            // The code, for example "SA", is the stored value. The description, for example
            // "STORNO ACCERTAMENTI", is what the user sees.
            cboTipoMovimento.ValueMember = "getkey";
            cboTipoMovimento.DisplayMember = "getValue";
            cboTipoMovimento.Refresh();
            cboTipoMovimento.SelectedIndex = 0;
        }
        private void impostaHashTableCampi()
        {
            item.Clear();
            item.Add("tabella", "TabellaFirmeMovimenti");
            // The selected code is added by hand. setHashTableItem then merges in the other
            // control values, and its result replaces item.
            item.Add("tipomovimento", cboTipoMovimento.SelectedValue.ToString());
            item = utilitiesSupport.setHashTableItem(item, this.Controls, false);
        }
        private Boolean ControlloDati()
        {
            Tabelle tabellaNew = new Tabelle();
            impostaHashTableCampi();
            string messaggio;
            string nomeControllo;
            bool tipoErrore;

            // On failure the message is shown and focus moves to the top-level control whose Name
            // equals nomeControllo. Controls nested in containers are not searched.
            if (!tabellaNew.controlloDati(item, out messaggio, out nomeControllo, out tipoErrore))
            {
                MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                foreach (Control ctr in this.Controls)
                {
                    if (ctr.Name == nomeControllo)
                    {
                        ctr.Focus();
                    }
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns true in every path. Failures are shown in message boxes and leave the form open.
        /// </summary>
        public override bool Salva()
        {
            if (ControlloDati())
            {
                if (System.Windows.Forms.MessageBox.Show("Conferma salvataggio?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    switch (this.Modalita.ToLower())
                    {
                        case "nuovo":
                            if (Insert())
                            {
                                // The refresh is limited to an opener named frmGrid, which reloads
                                // its "firme movimenti" view.
                                if (this.OpenerForm.Name == "frmGrid") ((frmGrid)this.OpenerForm).AggiornaGrid("firme movimenti");
                                this.Dispose();
                            }
                            return true;
                        case "modifica":
                            if (Aggiorna())
                            {
                                this.Dispose();
                                if (this.OpenerForm.Name == "frmGrid") ((frmGrid)this.OpenerForm).AggiornaGrid("firme movimenti");
                            }
                            return true;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Returns false when XML generation fails, with a message shown, or when ModifyTable
        /// reports false, with no message here. Exceptions are shown under their own caption.
        /// </summary>
        private Boolean Insert()
        {
            try
            {
                Tabelle tabellaNew = new Tabelle();
                impostaHashTableCampi();
                XDocument xmlFile;
                string messaggio;
                if (tabellaNew.generaXmlInsert(item, out xmlFile, out messaggio))
                {
                    if (this._dataInterface.ModifyTable(xmlFile, Program.idutente, "TabellaFirmeMovimenti", false))
                    {
                        return true;
                    }
                }
                else
                    MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (Exception errore)
            {
                MessageBox.Show(errore.Message, "Inserimento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        private Boolean Aggiorna()
        {
            try
            {
                Tabelle tabellaNew = new Tabelle();
                impostaHashTableCampi();
                XDocument xmlFile;
                string messaggio;
                // The update XML is built from the current values in item and the original row in
                // dr.
                if (tabellaNew.generaXmlUpdate(item, dr, out xmlFile, out messaggio))
                {
                    if (this._dataInterface.ModifyTable(xmlFile, Program.idutente, "TabellaFirmeMovimenti", false))
                    {
                        return true;
                    }
                }
                else
                    MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (Exception errore)
            {
                MessageBox.Show(errore.Message, "Aggiornamento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
        /// <summary>
        /// Returns true only when the user declines. After a confirmed attempt it returns false
        /// whether or not the delete succeeded. The delete key comes from the current controls,
        /// which in modifica hold the loaded row.
        /// </summary>
        public override bool Elimina()
        {
            if (System.Windows.Forms.MessageBox.Show("Conferma eliminazione?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Tabelle tabellaNew = new Tabelle();
                impostaHashTableCampi();
                XDocument xmlFile;
                string messaggio;
                if (tabellaNew.generaXmlDelete(item, out xmlFile, out messaggio))
                {
                    if (this._dataInterface.ModifyTable(xmlFile, Program.idutente, "TabellaFirmeMovimenti", false))
                    {
                        if (this.OpenerForm.Name == "frmGrid") ((frmGrid)this.OpenerForm).AggiornaGrid("firme movimenti");
                        this.Dispose();
                    }
                }
                else
                    MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        public override void HelpTopic()
        {
            // Opens topic 1002 of the program help file.
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, 1002.ToString());
        }
        public override void setToolBarButtons()
        {
            // Every main toolbar button is disabled first, then only close, save, print, delete
            // and help are re-enabled. Save and delete follow the user's roles for "firme
            // movimenti". The loop variable item hides the hashtable field inside this method.
            foreach (ToolStripItem item in ((mdiForm)this.MdiParent).ToolStripPrincipale.Items)
                item.Enabled = false;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = new LevelSecurityUser("firme movimenti", Program.userRoles, false).UserEnable;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = new LevelSecurityUser("firme movimenti", Program.userRoles, false).UserEnable;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
        }
    }
}
