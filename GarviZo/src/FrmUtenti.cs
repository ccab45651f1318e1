/*
 * Creates, edits and deletes one user, together with its role and its per-function write
 * permissions. Nuovo lists every function unchecked. Modifica loads the stored row into dr, plus
 * the role, the user's existing permissions and its read-only linked entities. Save, delete and
 * validation all call impostaHashTableCampi, which gathers the user id, the control values and the
 * permissions grid into item. Utenti checks item or turns it into XML, and
 * DataInterface.ModifyTable applies that XML. On success the opener's "utenti" grid is refreshed
 * if the opener is frmGrid, and the form is disposed.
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
    // Utenti: dati di accesso, ruolo e abilitazioni in scrittura per funzione (entità Utenti);
    // gli enti collegati si vedono qui e si gestiscono da "dati ente"
    public partial class FrmUtenti : childForm
    {
        #region Dichiarazioni

        // UserId dell'utente in modifica, vuoto per un nuovo utente
        private string mUserId = "";

        /// <summary>
        /// One instance serves every read and every write of the form.
        /// </summary>
        private readonly DataInterface _dataInterface = new DataInterface();

        // la riga letta in Modifica: l'aggiornamento la confronta con i nuovi valori
        private DataRow dr;

        /// <summary>
        /// Rebuilt on every impostaHashTableCampi call, so it always reflects the current controls.
        /// </summary>
        private Hashtable item = new Hashtable();

        private readonly UtilitiesSupport utilitiesSupport = new UtilitiesSupport();

        #endregion

        #region Costruttore, Load

        /// <summary>
        /// The roles are loaded here so the combo already has its data source when Modifica sets
        /// SelectedValue.
        /// </summary>
        public FrmUtenti()
        {
            InitializeComponent();
            // The program's colour values replace the designer background.
            BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
            dataGridAbilitazioni.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            dgvEnti.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            CaricaRuoli();
        }

        /// <summary>
        /// Only "nuovo" is handled, and the comparison ignores case. An empty mode or any other
        /// mode does nothing here; edit data arrive through Modifica.
        /// </summary>
        private void FrmUtenti_Load(object sender, EventArgs e)
        {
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

        /// <summary>
        /// The empty mUserId is what item carries for a new user.
        /// </summary>
        public void Nuovo()
        {
            mUserId = "";
            // tutte le funzioni, nessuna abilitata in scrittura
            CaricaAbilitazioni("IdFunzione, Descrizione, Convert(bit, 0) As AbilitatoScrittura", "TabellaFunzioniProcedura", "");
            lblEnti.Visible = false;
            dgvEnti.Visible = false;
        }

        /// <summary>
        /// Returns false if any step throws. For example, a non-Guid id makes new Guid throw, and
        /// no matching row makes Rows[0] throw. Fields filled before the failure keep their values.
        /// </summary>
        public override bool Modifica(DataGridViewRow recordDaModificare)
        {
            // la prima colonna della lista "utenti" è Utenti.UserId
            mUserId = recordDaModificare.Cells[0].Value.ToString();
            try
            {
                // The same parameter dictionary is reused for all four queries.
                var parametri = new Dictionary<string, object> { { "@UserId", new Guid(mUserId) } };
                // Kept in dr because Aggiorna passes it to generaXmlUpdate.
                dr = _dataInterface.returnData("*", "Utenti", "UserId = @UserId", "", parametri).Rows[0];
                UserName.Text = dr["UserName"].ToString().Trim();
                Password.Text = dr["Password"].ToString().Trim();
                Cognome.Text = dr["Cognome"].ToString().Trim();
                Nome.Text = dr["Nome"].ToString().Trim();
                Email.Text = dr["Email"].ToString().Trim();
                PasswordDomanda.Text = dr["PasswordDomanda"].ToString().Trim();
                PasswordRisposta.Text = dr["PasswordRisposta"].ToString().Trim();
                // Convert.ToBoolean throws on a null database value, which lands in the catch.
                UtenteBloccato.Checked = Convert.ToBoolean(dr["UtenteBloccato"]);
                DataTable ruolo = _dataInterface.returnData("RoleId", "UsersInRoles", "UserId = @UserId", "", parametri);
                // If the user has no role row, the combo keeps its current selection.
                if (ruolo.Rows.Count > 0)
                    RoleId.SelectedValue = ruolo.Rows[0]["RoleId"];
                // l'aggiornamento riscrive solo le abilitazioni che l'utente ha già
                CaricaAbilitazioni("TabellaFunzioniProcedura.IdFunzione, Descrizione, AbilitatoScrittura",
                    "LinkUserFunzioni inner join TabellaFunzioniProcedura on TabellaFunzioniProcedura.IdFunzione = LinkUserFunzioni.IdFunzione",
                    "LinkUserFunzioni.UserId = @UserId", parametri);
                // Shown only for viewing, sorted by RagioneSociale.
                dgvEnti.DataSource = _dataInterface.returnData("RagioneSociale", "DatiEnte inner join UtentiEnte on UtentiEnte.IdEnte = DatiEnte.Id",
                    "UtentiEnte.IdUtente = @UserId", "RagioneSociale", parametri);
            }
            catch (Exception exC)
            {
                var stringa = "Errore sql nel caricamento della tabella\r\n";
                MessageBox.Show(stringa + exC.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// On error the combo stays without data and only a message is shown.
        /// </summary>
        private void CaricaRuoli()
        {
            try
            {
                RoleId.DataSource = _dataInterface.returnData("RoleId, RoleName", "Roles", "", "RoleName");
                RoleId.DisplayMember = "RoleName";
                RoleId.ValueMember = "RoleId";
            }
            catch (Exception exC)
            {
                MessageBox.Show("Errore sql nel caricamento dei ruoli\r\n" + exC.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Always sorts by Descrizione. The select must yield columns named IdFunzione and
        /// Descrizione, otherwise the Columns lookups return null and the next lines throw.
        /// </summary>
        private void CaricaAbilitazioni(string select, string from, string where, Dictionary<string, object> parametri = null)
        {
            DataTable dt = _dataInterface.returnData(select, from, where, "Descrizione", parametri);
            dataGridAbilitazioni.DataSource = dt;
            // si modifica solo il flag di scrittura; IdFunzione resta nella riga per il salvataggio
            dataGridAbilitazioni.Columns["IdFunzione"].Visible = false;
            dataGridAbilitazioni.Columns["Descrizione"].ReadOnly = true;
        }

        /// <summary>
        /// Clear comes first because Hashtable.Add throws on a duplicate key, so a second call in
        /// the same session would otherwise fail.
        /// </summary>
        private void impostaHashTableCampi()
        {
            item.Clear();
            item.Add("mUserId", mUserId);
            // setHashTableItem returns the table, hence the reassignment; the grid is added only
            // after it.
            item = utilitiesSupport.setHashTableItem(item, Controls, false);
            // Commits the cell being edited, so a checkbox ticked just before saving reaches the
            // bound DataTable.
            dataGridAbilitazioni.EndEdit();
            item.Add("dataGridAbilitazioni", dataGridAbilitazioni);
        }

        /// <summary>
        /// Returns true on every path, including failed validation or a No answer. The outcome
        /// shows only through the messages and whether the form closes.
        /// </summary>
        public override bool Salva()
        {
            if (ControlloDati())
                if (MessageBox.Show("Conferma salvataggio?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    switch (Modalita.ToLower())
                    {
                        // The grid refresh runs before Dispose here and after Dispose under
                        // "modifica".
                        case "nuovo":
                            if (Insert())
                            {
                                if (OpenerForm.Name == "frmGrid") ((frmGrid) OpenerForm).AggiornaGrid("utenti");
                                Dispose();
                            }
                            return true;
                        case "modifica":
                            if (Aggiorna())
                            {
                                Dispose();
                                if (OpenerForm.Name == "frmGrid") ((frmGrid) OpenerForm).AggiornaGrid("utenti");
                            }
                            return true;
                    }

            return true;
        }

        /// <summary>
        /// On failure, focus moves to the control whose Name equals controlname. Only direct
        /// children of the form are searched.
        /// </summary>
        private bool ControlloDati()
        {
            var utenti = new Utenti();
            impostaHashTableCampi();
            string messaggio;
            string controlname;
            bool warning;
            if (utenti.controlloDati(item, out messaggio, out controlname, out warning))
                return true;
            MessageBox.Show(messaggio, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            foreach (Control ctr in Controls)
                if (ctr.Name == controlname)
                    ctr.Focus();
            return false;
        }

        /// <summary>
        /// Returns false if XML generation fails, with sqlSTRING shown as the error text, or if
        /// ModifyTable returns false, which shows nothing here.
        /// </summary>
        private bool Insert()
        {
            try
            {
                var utenti = new Utenti();
                impostaHashTableCampi();
                XDocument myXML;
                string sqlSTRING;
                if (utenti.generaXmlInsert(item, out myXML, out sqlSTRING))
                {
                    if (_dataInterface.ModifyTable(myXML, Program.idutente, "Utenti", false))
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

        /// <summary>
        /// Needs dr from Modifica, because the update compares the new values against that row.
        /// </summary>
        private bool Aggiorna()
        {
            try
            {
                var utenti = new Utenti();
                impostaHashTableCampi();
                XDocument myXML;
                string sqlSTRING;
                if (utenti.generaXmlUpdate(item, dr, out myXML, out sqlSTRING))
                {
                    if (_dataInterface.ModifyTable(myXML, Program.idutente, "Utenti", false))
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

        /// <summary>
        /// Returns false after any confirmed attempt, whatever its result, and true when the user
        /// answers No. Exceptions are not caught here.
        /// </summary>
        public override bool Elimina()
        {
            if (MessageBox.Show("Conferma eliminazione?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                var utenti = new Utenti();
                impostaHashTableCampi();
                XDocument myXML;
                string sqlSTRING;
                if (utenti.generaXmlDelete(item, out myXML, out sqlSTRING))
                {
                    if (_dataInterface.ModifyTable(myXML, Program.idutente, "Utenti", false))
                    {
                        if (OpenerForm.Name == "frmGrid") ((frmGrid) OpenerForm).AggiornaGrid("utenti");
                        Dispose();
                    }
                }
                else MessageBox.Show(sqlSTRING, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            return true;
        }

        public override void HelpTopic()
        {
            // Help topic 1012 is passed as a string.
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, 1012.ToString());
        }

        /// <summary>
        /// Every toolbar item is disabled first. Close, print and help are then always enabled,
        /// while save and delete follow the "utenti" permission of the current roles. MdiParent
        /// must be an mdiForm, or the casts throw.
        /// </summary>
        public override void setToolBarButtons()
        {
            foreach (ToolStripItem ctr in ((mdiForm) MdiParent).ToolStripPrincipale.Items) ctr.Enabled = false;

            ((mdiForm) MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm) MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled =
                new LevelSecurityUser("utenti", Program.userRoles, false).UserEnable;
            ((mdiForm) MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm) MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled =
                new LevelSecurityUser("utenti", Program.userRoles, false).UserEnable;
            ((mdiForm) MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
        }

        #endregion
    }
}
