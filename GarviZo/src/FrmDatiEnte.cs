/*
 * Edits a single DatiEnte record inside an MDI child form. It loads the row into the controls,
 * shows every user with an Associato flag for this record, and writes changes as XML produced by
 * DatiEnte through DataInterface.ModifyTable. The host either calls Modifica with a grid row, or
 * sets Modalita to "nuovo" so that Load calls Nuovo. Salva, Insert, Aggiorna and Elimina all
 * rebuild the shared Hashtable item from the controls before use, and Aggiorna also needs dr as
 * loaded by Modifica. After a successful write, an opener named "frmGrid" is refreshed and the
 * form disposes itself.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using DataEntityThier;

namespace GarviZo
{
    public partial class FrmDatiEnte : childForm
    {
        #region Dichiarazioni

        /// <summary>
        /// Id of the record being edited, with 0 meaning a new record. impostaHashTableCampi
        /// attaches the user grid only when this is nonzero.
        /// </summary>
        private int mId;

        // Oggetto data interface;
        private readonly DataInterface _dataInterface = new DataInterface();

        /// <summary>
        /// Row read by Modifica and later passed to generaXmlUpdate, so Aggiorna depends on
        /// Modifica having run first.
        /// </summary>
        private DataRow dr;

        /// <summary>
        /// Field values for validation and XML generation. It is cleared and refilled before every
        /// use, because Hashtable.Add throws on a duplicate key.
        /// </summary>
        private Hashtable item = new Hashtable();

        private readonly UtilitiesSupport utilitiesSupport = new UtilitiesSupport();

        #endregion

        #region Costruttore, Load

        public FrmDatiEnte()
        {
            InitializeComponent();
            // Replaces the designer's fixed back color with the program-wide RGB setting.
            BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
            DgvUtenti.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
        }

        private void FrmDatiEnte_Load(object sender, EventArgs e)
        {
            // Only "nuovo" mode does anything at load, and the match is case-insensitive through
            // ToLower. In edit mode the controls are filled by Modifica instead.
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
            impostaCampi();
        }

        /// <summary>
        /// Takes the Id from the first cell of the given row and queries DatiEnte for it. If no row
        /// matches, Rows[0] throws, the catch below shows the error and the method returns false.
        /// Cap, Provincia and PartitaIVA are copied without Trim; all other text fields are
        /// trimmed.
        /// </summary>
        public override bool Modifica(DataGridViewRow recordDaModificare)
        {
            mId = Convert.ToInt32(recordDaModificare.Cells[0].Value);
            try
            {
                try
                {
                    dr = _dataInterface.returnData("*", "DatiEnte", "Id =" + mId, "").Rows[0];
                    codice.Text = dr["Codice"].ToString().Trim();
                    ragionesociale.Text = dr["RagioneSociale"].ToString().Trim();
                    indirizzo.Text = dr["Indirizzo"].ToString().Trim();
                    cap.Text = dr["Cap"].ToString();
                    citta.Text = dr["Citta"].ToString().Trim();
                    provincia.Text = dr["Provincia"].ToString();
                    codicefiscale.Text = dr["CodiceFiscale"].ToString().Trim();
                    partitaiva.Text = dr["PartitaIVA"].ToString();
                    codiceipa.Text = dr["CodiceIpa"].ToString().Trim();
                    acronimoipa.Text = dr["AcronimoIPA"].ToString().Trim();
                    email.Text = dr["Email"].ToString().Trim();
                    pec.Text = dr["PEC"].ToString().Trim();
                    // Convert.ToBoolean throws on a DBNull value, so a null SeSedeCentrale also
                    // ends in the error message and false.
                    ckSedeCentrale.Checked = Convert.ToBoolean(dr["SeSedeCentrale"]);
                    intestazionestampa.Text = dr["intestazionestampa"].ToString().Trim();
                    CaricaUtenti();
                }
                catch (Exception exC)
                {
                    var stringa = "Errore sql nel caricamento della tabella\r\n";
                    MessageBox.Show(stringa + exC.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            finally
            {
            }
            return true;
        }

        /// <summary>
        /// Puts the form into new-record state. mId becomes 0 and the user list is hidden, since no
        /// associations can exist yet.
        /// </summary>
        private void impostaCampi()
        {
            mId = 0;
            lblUtenti.Visible = false;
            DgvUtenti.Visible = false;
        }

        /// <summary>
        /// Lists every user, sorted by Cognome and Nome, with a bit column Associato. The subquery
        /// looks for a UtentiEnte link between that user and mId: a found IdUtentiEnte such as 57
        /// converts to bit 1, and a missing link becomes 0 through IsNull. Column 0 (UserId) is
        /// hidden. On failure the error is shown and the grid keeps its previous contents.
        /// </summary>
        private void CaricaUtenti()
        {
            var dt = new DataTable();
            try
            {
                var select = "UserId, Cognome, Nome, Convert(bit, IsNull((Select IdUtentiEnte From UtentiEnte Where IdUtente = Utenti.UserId And IdEnte = " + mId + ") , 0)) As Associato";
                var from = "Utenti";
                dt = _dataInterface.returnData(select, from, "", "Cognome, Nome");
                DgvUtenti.DataSource = dt;
                DgvUtenti.Columns[0].Visible = false;
                DgvUtenti.Refresh();
            }
            catch (Exception exC)
            {
                var stringa = "Errore sql nel caricamento utenti\r\n";
                MessageBox.Show(stringa + exC.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Toggles the Associato flag of the current row on double-click. If nothing is selected,
        /// the current row is selected first. Index 3 is Associato, after UserId, Cognome and Nome
        /// in the query. The change lives only in the grid's data until it is saved through the
        /// "DGV_Utenti" entry of item.
        /// </summary>
        private void DgvUtenti_DoubleClick(object sender, EventArgs e)
        {
            if (DgvUtenti.SelectedRows.Count == 0)
                if (DgvUtenti.CurrentRow != null)
                    DgvUtenti.Rows[DgvUtenti.CurrentRow.Index].Selected = true;
            if (DgvUtenti.SelectedRows.Count > 0)
                DgvUtenti[3, DgvUtenti.CurrentRow.Index].Value = !Convert.ToBoolean(DgvUtenti[3, DgvUtenti.CurrentRow.Index].Value);
        }

        /// <summary>
        /// Order: clear, add mId, let setHashTableItem add entries from the form's Controls, then
        /// add sesedecentrale as "1" or "0". For an existing record, "Utenti" is "1" together with
        /// the grid itself when the grid has rows, otherwise "0". For a new record neither key is
        /// added.
        /// </summary>
        private void impostaHashTableCampi()
        {
            item.Clear();
            item.Add("mId", mId.ToString());
            item = utilitiesSupport.setHashTableItem(item, Controls, false);
            if (ckSedeCentrale.Checked) item.Add("sesedecentrale", "1");
            else item.Add("sesedecentrale", "0");
            if (mId != 0)
                if (DgvUtenti.Rows.Count > 0)
                {
                    item.Add("Utenti", "1");
                    item.Add("DGV_Utenti", DgvUtenti);
                }
                else
                {
                    item.Add("Utenti", "0");
                }
        }

        /// <summary>
        /// Validates, asks for confirmation, then inserts or updates according to Modalita. The
        /// method returns true in every path, so the outcome is shown to the user only through the
        /// message boxes in the helpers.
        /// </summary>
        public override bool Salva()
        {
            if (ControlloDati())
                if (MessageBox.Show("Conferma salvataggio?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    switch (Modalita.ToLower())
                    {
                        case "nuovo":

                            if (Insert())
                            {
                                if (OpenerForm.Name == "frmGrid") ((frmGrid) OpenerForm).AggiornaGrid("dati ente");
                                Dispose();
                            }
                            return true;
                        case "modifica":
                            if (Aggiorna())
                            {
                                Dispose();
                                if (OpenerForm.Name == "frmGrid") ((frmGrid) OpenerForm).AggiornaGrid("dati ente");
                            }
                            return true;
                    }

            return true;
        }

        /// <summary>
        /// DatiEnte.controlloDati judges the fields in item. On failure it shows its message and
        /// focuses the control whose Name equals controlname; only the form's top-level controls
        /// are searched.
        /// </summary>
        private bool ControlloDati()
        {
            var Conto = new DatiEnte();
            impostaHashTableCampi();
            string messaggio;
            string controlname;
            bool tabControlID;
            if (Conto.controlloDati(item, out messaggio, out controlname, out tabControlID))
            {
                return true;
            }
            MessageBox.Show(messaggio, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            foreach (Control ctr in Controls)
            {
                if (ctr.Name == controlname)
                {
                    ctr.Focus();
                }
            }

            return false;
        }

        /// <summary>
        /// When XML generation fails, sqlSTRING carries the message that is shown. Any exception is
        /// reported and yields false.
        /// </summary>
        private bool Insert()
        {
            try
            {
                var Conto = new DatiEnte();
                impostaHashTableCampi();
                XDocument myXML;
                string sqlSTRING;
                if (Conto.generaXmlInsert(item, out myXML, out sqlSTRING))
                {
                    if (_dataInterface.ModifyTable(myXML, Program.idutente, "DatiEnte", false))
                    {
                        return true;
                    }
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

        /// <summary>
        /// Same flow as Insert, except that dr from Modifica is also passed to generaXmlUpdate.
        /// </summary>
        private bool Aggiorna()
        {
            try
            {
                var Conto = new DatiEnte();
                impostaHashTableCampi();
                XDocument myXML;
                string sqlSTRING;
                if (Conto.generaXmlUpdate(item, dr, out myXML, out sqlSTRING))
                {
                    if (_dataInterface.ModifyTable(myXML, Program.idutente, "DatiEnte", false))
                    {
                        return true;
                    }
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

        /// <summary>
        /// Returns true when the user declines. After a confirmed attempt it returns false whether
        /// or not the delete succeeded; on success the opener grid is refreshed and the form is
        /// disposed.
        /// </summary>
        public override bool Elimina()
        {
            if (MessageBox.Show("Conferma eliminazione?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                var Conto = new DatiEnte();
                impostaHashTableCampi();
                XDocument myXML;
                string sqlSTRING;
                if (Conto.generaXmlDelete(item, out myXML, out sqlSTRING))
                {
                    if (_dataInterface.ModifyTable(myXML, Program.idutente, "DatiEnte", false))
                    {
                        if (OpenerForm.Name == "frmGrid") ((frmGrid) OpenerForm).AggiornaGrid("dati ente");
                        Dispose();
                    }
                }
                else MessageBox.Show(sqlSTRING, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            return true;
        }

        /// <summary>
        /// Opens help topic 1011 from Program.helpfile.
        /// </summary>
        public override void HelpTopic()
        {
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, 1011.ToString());
        }

        /// <summary>
        /// Requires MdiParent to be an mdiForm. Every toolbar item is disabled first; close, print
        /// and help are then re-enabled, while save and delete follow the "dati ente" permission
        /// for the current user roles.
        /// </summary>
        public override void setToolBarButtons()
        {
            foreach (ToolStripItem ctr in ((mdiForm) MdiParent).ToolStripPrincipale.Items) ctr.Enabled = false;

            ((mdiForm) MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm) MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled =
                new LevelSecurityUser("dati ente", Program.userRoles, false).UserEnable;
            ((mdiForm) MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm) MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled =
                new LevelSecurityUser("dati ente", Program.userRoles, false).UserEnable;
            ((mdiForm) MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
        }

        #endregion
    }
}
