/*
 * Edits one row of the AlboFornitori table. Modifica loads the row whose Id sits in the first cell
 * of the chosen grid row, Nuovo presets a blank record, and Salva or Elimina write changes back.
 * Every write takes the same path: impostaHashTableCampi fills the item Hashtable from mId and the
 * form's controls, an AlboFornitori object checks those values or turns them into an XML document,
 * and DataInterface.ModifyTable applies that document under Program.idutente. mId and dr are
 * shared state set by Modifica or Nuovo and read by the write methods. After a successful write
 * the opener grid is refreshed when it is a frmGrid, and the form is disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using DataEntityThier;

namespace GarviZo
{
    // Albo fornitori: iscrizione, sospensione e cancellazione dei fornitori e consulenti. Il
    // documento associato e il suo hash vengono dall'importazione dei moduli PDF e qui si vedono soltanto
    public partial class FrmAlboFornitori : childForm
    {
        #region Dichiarazioni

        // Id della riga in modifica, 0 per una nuova
        private int mId;
        /// <summary>
        /// Row as loaded by Modifica; Aggiorna hands it to generaXmlUpdate next to the new values,
        /// and it stays unset for a record opened with Nuovo.
        /// </summary>
        private DataRow dr;
        private readonly DataInterface _dataInterface = new DataInterface();
        /// <summary>
        /// Rebuilt before each check, insert, update or delete; it is replaced by what
        /// setHashTableItem returns, so the reference can change between calls.
        /// </summary>
        private Hashtable item = new Hashtable();
        private readonly UtilitiesSupport utilitiesSupport = new UtilitiesSupport();

        #endregion

        #region Costruttore, Load

        public FrmAlboFornitori()
        {
            InitializeComponent();
            BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
        }

        private void FrmAlboFornitori_Load(object sender, EventArgs e)
        {
            // Only the mode "nuovo", in any letter case, presets the controls at load; any other
            // mode leaves them as the designer set them.
            if (Modalita != string.Empty)
                switch (Modalita.ToLower())
                {
                    case "nuovo":
                        Nuovo();
                        break;
                }
        }

        #endregion

        #region Funzioni Pubbliche

        public void Nuovo()
        {
            // An Id of 0 marks a record not yet stored: Elimina returns at once for it, and it
            // goes into item as "0".
            mId = 0;
            SeCategoriaFornitori.Checked = true;
            // The registration date defaults to Program.dataSistemaAccesso, not the machine clock.
            dataiscrizione.Text = Program.dataSistemaAccesso.ToString("dd/MM/yyyy");
        }

        public override bool Modifica(DataGridViewRow recordDaModificare)
        {
            // Read outside the try, so a cell that cannot be converted to an int throws to the
            // caller instead of showing the load error below.
            mId = Convert.ToInt32(recordDaModificare.Cells[0].Value);
            try
            {
                // The Id is passed as a parameter; when no row matches, Rows[0] throws and the
                // catch below reports it and returns false.
                dr = _dataInterface.returnData("*", "AlboFornitori", "Id = @Id", "", new Dictionary<string, object> { { "@Id", mId } }).Rows[0];
                rappresentante.Text = dr["Rappresentante"].ToString().Trim();
                // testoData shows a null date as an empty box instead of throwing.
                datanascitarapp.Text = testoData(dr["DataNascitaRapp"]);
                luogonascitarapp.Text = dr["LuogoNascitaRapp"].ToString().Trim();
                ragionesociale.Text = dr["RagioneSociale"].ToString().Trim();
                // Convert.ToBoolean throws on DBNull, so a null flag ends the load in the catch,
                // with earlier boxes already filled.
                SeCategoriaFornitori.Checked = Convert.ToBoolean(dr["SeCategoriaFornitori"]);
                SeCategoriaConsulenti.Checked = Convert.ToBoolean(dr["SeCategoriaConsulenti"]);
                categoriemerceologiche.Text = dr["CategorieMerceologiche"].ToString().Trim();
                sedelegale.Text = dr["SedeLegale"].ToString().Trim();
                indirizzo.Text = dr["Indirizzo"].ToString().Trim();
                cap.Text = dr["CAP"].ToString().Trim();
                provincia.Text = dr["Provincia"].ToString().Trim();
                codicefiscale.Text = dr["CodiceFiscale"].ToString().Trim();
                partitaiva.Text = dr["PartitaIVA"].ToString().Trim();
                telefono.Text = dr["Telefono"].ToString().Trim();
                fax.Text = dr["Fax"].ToString().Trim();
                postaelettronica.Text = dr["PostaElettronica"].ToString().Trim();
                pec.Text = dr["PEC"].ToString().Trim();
                banca.Text = dr["Banca"].ToString().Trim();
                filiale.Text = dr["Filiale"].ToString().Trim();
                iban.Text = dr["IBAN"].ToString().Trim();
                datadocumento.Text = testoData(dr["DataDocumento"]);
                documentoassociato.Text = dr["DocumentoAssociato"].ToString().Trim();
                hashdocumento.Text = dr["HASHDocumento"].ToString().Trim();
                dataiscrizione.Text = testoData(dr["DataIscrizione"]);
                datasospensione.Text = testoData(dr["DataSospensione"]);
                datacancellazione.Text = testoData(dr["DataCancellazione"]);
            }
            catch (Exception exC)
            {
                MessageBox.Show("Errore sql nel caricamento della tabella\r\n" + exC.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        public override bool Salva()
        {
            // Checks come before the confirmation, so the user is only asked about data that
            // passed controlloDati. Every path returns true, whether saved, refused or invalid.
            if (ControlloDati())
                if (MessageBox.Show("Conferma salvataggio?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    switch (Modalita.ToLower())
                    {
                        case "nuovo":
                            if (Insert())
                            {
                                if (OpenerForm.Name == "frmGrid") ((frmGrid)OpenerForm).AggiornaGrid(GridChoice);
                                Dispose();
                            }
                            // When Insert fails the form stays open with its values, so the user
                            // can correct them and save again.
                            return true;
                        case "modifica":
                            if (Aggiorna())
                            {
                                // Here the form is disposed before the grid refresh, while after
                                // an insert the refresh comes first.
                                Dispose();
                                if (OpenerForm.Name == "frmGrid") ((frmGrid)OpenerForm).AggiornaGrid(GridChoice);
                            }
                            return true;
                    }
            return true;
        }

        public override bool Elimina()
        {
            if (mId == 0)
                return true;
            if (MessageBox.Show("Conferma eliminazione?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                var albo = new AlboFornitori();
                // Delete sends the same field set as a save, mId included.
                impostaHashTableCampi();
                XDocument myXML;
                string sqlSTRING;
                if (albo.generaXmlDelete(item, out myXML, out sqlSTRING))
                {
                    if (_dataInterface.ModifyTable(myXML, Program.idutente, "AlboFornitori", false))
                    {
                        if (OpenerForm.Name == "frmGrid") ((frmGrid)OpenerForm).AggiornaGrid(GridChoice);
                        Dispose();
                    }
                }
                else MessageBox.Show(sqlSTRING, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Once confirmed this returns false whether or not the delete went through;
                // refusal or an unsaved record returns true.
                return false;
            }
            return true;
        }

        public override void HelpTopic()
        {
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, 1022.ToString());
        }

        public override void setToolBarButtons()
        {
            // Every toolbar item is disabled first, so only the five named buttons come back; save
            // and delete follow the user's roles for "albo fornitori".
            foreach (ToolStripItem ctr in ((mdiForm)MdiParent).ToolStripPrincipale.Items) ctr.Enabled = false;

            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled =
                new LevelSecurityUser("albo fornitori", Program.userRoles, false).UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled =
                new LevelSecurityUser("albo fornitori", Program.userRoles, false).UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
        }

        #endregion

        #region Salvataggio

        private string testoData(object valore)
        {
            // Day and month get two digits each, so day 5 of month 3 gives "05/03/" and the
            // four-digit year.
            return valore == DBNull.Value ? "" : Convert.ToDateTime(valore).ToString("dd/MM/yyyy");
        }

        private void impostaHashTableCampi()
        {
            // Clearing first keeps keys from an earlier call out, and mId is added before the
            // controls are read.
            item.Clear();
            item.Add("mId", mId.ToString());
            item = utilitiesSupport.setHashTableItem(item, Controls, false);
        }

        private bool ControlloDati()
        {
            var albo = new AlboFornitori();
            impostaHashTableCampi();
            string messaggio;
            string controlname;
            bool warning;
            if (albo.controlloDati(item, out messaggio, out controlname, out warning))
                return true;
            MessageBox.Show(messaggio, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            // Only top-level controls are searched, so a field inside a container gets no focus
            // and just the message is shown.
            foreach (Control ctr in Controls)
                if (ctr.Name == controlname)
                    ctr.Focus();
            return false;
        }

        private bool Insert()
        {
            try
            {
                var albo = new AlboFornitori();
                impostaHashTableCampi();
                XDocument myXML;
                string sqlSTRING;
                // On false, sqlSTRING carries the message to show; when ModifyTable returns false
                // no message is shown here.
                if (albo.generaXmlInsert(item, out myXML, out sqlSTRING))
                {
                    if (_dataInterface.ModifyTable(myXML, Program.idutente, "AlboFornitori", false))
                        return true;
                }
                else MessageBox.Show(sqlSTRING, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (Exception exC)
            {
                MessageBox.Show(exC.Message, "Inserimento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        private bool Aggiorna()
        {
            try
            {
                var albo = new AlboFornitori();
                impostaHashTableCampi();
                XDocument myXML;
                string sqlSTRING;
                // Unlike insert, the update also gets dr, the row as it was loaded by Modifica.
                if (albo.generaXmlUpdate(item, dr, out myXML, out sqlSTRING))
                {
                    if (_dataInterface.ModifyTable(myXML, Program.idutente, "AlboFornitori", false))
                        return true;
                }
                else MessageBox.Show(sqlSTRING, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (Exception exC)
            {
                MessageBox.Show(exC.Message, "Aggiornamento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        #endregion
    }
}
