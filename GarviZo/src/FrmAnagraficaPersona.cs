/*
 * Edits one person record (natural or legal), its email and PEC contacts and its list of
 * addresses, and saves them through the AnagraficaPersona entity, which turns the form's values
 * into XML for DataInterface.ModifyTable. mIdAnagrafica is the shared key: Nuovo sets it to 0,
 * ModificaPersona sets it from the chosen row, and parametriPersona passes it to every query.
 * Before any check, insert, update or delete, impostaHashTableCampi rebuilds the shared item table
 * from the id, the address grid and the form's controls. Salva first validates, then inserts or
 * updates according to Modalita, and on success refreshes the opener through aggiornaChiamante
 * before the form is disposed. The codice fiscale buttons compute the code from the birth data or
 * read sex, date and place of birth back from it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml.Linq;
using DataEntityThier;

namespace GarviZo
{
    // Gestione anagrafica: persona fisica o giuridica con contatti (email, pec) e indirizzi.
    // Il codice fiscale si controlla (CheckCodiceFiscale nell'entita'), si calcola dai dati
    // anagrafici (GeneraCodiceFiscale) e se ne ricavano sesso, data e luogo di nascita (UnpackedCodFis)
    public partial class FrmAnagraficaPersona : childForm
    {
        #region Dichiarazioni

        // Id della persona in modifica, 0 per una nuova
        private int mIdAnagrafica;
        // Aperta dal pulsante anagrafica dei fornitori/corrispondenti: dopo il salvataggio
        // aggiorna quella finestra invece della lista
        private bool _daFornitoriCorrispondenti;
        /// <summary>
        /// Row read by ModificaPersona; Aggiorna passes it to generaXmlUpdate, so an update needs a
        /// person loaded first.
        /// </summary>
        private DataRow dr;
        /// <summary>
        /// Bound to the address grid; btnAggiungiIndirizzo adds rows here, and the grid itself goes
        /// into item for saving.
        /// </summary>
        private DataTable dtIndirizzi;
        private readonly DataInterface _dataInterface = new DataInterface();
        /// <summary>
        /// Shared by ControlloDati, Insert, Aggiorna and Elimina; each rebuilds it before use, so
        /// it always reflects the current fields.
        /// </summary>
        private Hashtable item = new Hashtable();
        private readonly UtilitiesSupport utilitiesSupport = new UtilitiesSupport();
        private readonly Algorithms algol = new Algorithms();

        #endregion

        #region Costruttore, Load

        public FrmAnagraficaPersona(bool daFornitoriCorrispondenti)
        {
            InitializeComponent();
            // Background colour comes from the RGB components held in Program.
            BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
            _daFornitoriCorrispondenti = daFornitoriCorrispondenti;
            dataGridindirizzi.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;

            // tipi di indirizzo (residenza, domicilio...)
            codiceindirizzo.DataSource = new CaricaComboBox().CboTipoIndirizzo(false);
            codiceindirizzo.DisplayMember = "getValue";
            codiceindirizzo.ValueMember = "getKey";
            // mIdAnagrafica is still 0 here, so this binds the grid to an Indirizzi query for id
            // 0; ModificaPersona reloads it with the real id.
            caricaIndirizzi();
        }

        private void FrmAnagraficaPersona_Load(object sender, EventArgs e)
        {
            // Only the "nuovo" mode, in any letter case, acts on load; in other modes the fields
            // are filled by Modifica or ModificaPersona.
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
            // Id 0 marks a record not yet saved; the form then defaults to a natural person and
            // enables the fields to match.
            mIdAnagrafica = 0;
            sepersonafisica.Checked = true;
            abilitaCampiPersona();
        }

        public override bool Modifica(DataGridViewRow recordDaModificare)
        {
            // The person's id is read from the first cell of the selected list row.
            return ModificaPersona(Convert.ToInt32(recordDaModificare.Cells[0].Value));
        }

        // Carica la persona, i contatti e gli indirizzi
        public bool ModificaPersona(int idAnagrafica)
        {
            // Must be set before the queries below, since parametriPersona reads it when each
            // query is built.
            mIdAnagrafica = idAnagrafica;
            try
            {
                // Rows[0] throws when no row matches; the catch shows the error and returns false.
                dr = _dataInterface.returnData("*", "AnagraficaPersona", "IdAnagrafica = @IdAnagrafica", "", parametriPersona()).Rows[0];
                sepersonafisica.Checked = Convert.ToBoolean(dr["SePersonaFisica"]);
                cognome.Text = dr["Cognome"].ToString().Trim();
                nome.Text = dr["Nome"].ToString().Trim();
                denominazioneana.Text = dr["DenominazioneAna"].ToString().Trim();
                codicefiscale.Text = dr["CodiceFiscale"].ToString().Trim();
                sesso.Text = dr["Sesso"].ToString().Trim();
                // A null date leaves the field empty; otherwise, for example, 5 March 1980 becomes
                // "05/03/1980".
                datanascita.Text = dr["DataNascita"] == DBNull.Value ? "" : Convert.ToDateTime(dr["DataNascita"]).ToString("dd/MM/yyyy");
                comunenascita.Text = dr["ComuneNascita"].ToString().Trim();
                provincianascita.Text = dr["ProvinciaNascita"].ToString().Trim();
                belfiorenascita.Text = dr["BelfioreNascita"].ToString().Trim();

                DataTable dtContatti = _dataInterface.returnData("email, pec", "Contatti", "IdAnagraficaCnt = @IdAnagrafica", "", parametriPersona());
                // Only the first contacts row is used; with no rows, email and pec keep whatever
                // text they already had.
                if (dtContatti.Rows.Count > 0)
                {
                    email.Text = dtContatti.Rows[0]["email"].ToString().Trim();
                    pec.Text = dtContatti.Rows[0]["pec"].ToString().Trim();
                }
                // Reloads the addresses for this id, then enables the fields according to the
                // SePersonaFisica value just read.
                caricaIndirizzi();
                abilitaCampiPersona();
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
            // Saving goes ahead only when the checks pass and the user confirms; Modalita then
            // chooses between insert and update.
            if (ControlloDati())
                if (MessageBox.Show("Conferma salvataggio?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    switch (Modalita.ToLower())
                    {
                        case "nuovo":
                            if (Insert())
                            {
                                // The caller is refreshed first, so it shows the new record, and
                                // then this form is disposed.
                                aggiornaChiamante();
                                Dispose();
                            }
                            return true;
                        case "modifica":
                            // On a successful update the form is disposed and the caller
                            // refreshed; on failure the form stays open with its data.
                            if (Aggiorna())
                            {
                                Dispose();
                                aggiornaChiamante();
                            }
                            return true;
                    }
            return true;
        }

        public override bool Elimina()
        {
            // A person never saved has nothing to delete.
            if (mIdAnagrafica == 0)
                return true;
            if (MessageBox.Show("Conferma eliminazione?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // la persona usata da un fornitore/corrispondente resta
                if (_dataInterface.returnData("IdFornCorrisp", "FornitoriCorrispondenti", "IdAnagraficaPersona = @IdAnagrafica", "", parametriPersona()).Rows.Count > 0)
                {
                    MessageBox.Show("Impossibile eliminare: la persona è collegata a un fornitore/corrispondente", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                var anagrafica = new AnagraficaPersona();
                // The table is rebuilt so that the delete XML carries the current id and grid.
                impostaHashTableCampi();
                XDocument myXML;
                string sqlSTRING;
                // When no XML can be generated, sqlSTRING carries the message shown to the user.
                if (anagrafica.generaXmlDelete(item, out myXML, out sqlSTRING))
                {
                    if (_dataInterface.ModifyTable(myXML, Program.idutente, "AnagraficaPersona", false))
                    {
                        aggiornaChiamante();
                        Dispose();
                    }
                }
                else MessageBox.Show(sqlSTRING, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // After a confirmed delete attempt the method returns false whatever the outcome;
                // it returns true only when there is nothing to delete or the user declines.
                return false;
            }
            return true;
        }

        public override void HelpTopic()
        {
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, 1020.ToString());
        }

        public override void setToolBarButtons()
        {
            // Every toolbar item is disabled, then only the ones this form uses are enabled again;
            // save and delete depend on the user's roles for "gestione anagrafica". MdiParent must
            // be an mdiForm, or the cast throws.
            foreach (ToolStripItem ctr in ((mdiForm)MdiParent).ToolStripPrincipale.Items) ctr.Enabled = false;

            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled =
                new LevelSecurityUser("gestione anagrafica", Program.userRoles, false).UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled =
                new LevelSecurityUser("gestione anagrafica", Program.userRoles, false).UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
        }

        #endregion

        #region Salvataggio

        private void aggiornaChiamante()
        {
            // When opened from the supplier window, that window is refreshed only if it is still
            // open; otherwise a list opener named "frmGrid" reloads its grid.
            if (_daFornitoriCorrispondenti)
            {
                if (OpenerForm is FrmFornitoriCorrispondenti && !OpenerForm.IsDisposed)
                    ((FrmFornitoriCorrispondenti)OpenerForm).AggiornaDatiAnagrafica();
            }
            else if (OpenerForm.Name == "frmGrid") ((frmGrid)OpenerForm).AggiornaGrid(GridChoice);
        }

        private void impostaHashTableCampi()
        {
            // Cleared first so that no values from an earlier operation remain; the id goes in as
            // a string alongside the grid.
            item.Clear();
            item.Add("mIdAnagrafica", mIdAnagrafica.ToString());
            item.Add("dataGridindirizzi", dataGridindirizzi);
            // The table and the form's top-level controls go to setHashTableItem, and its result
            // replaces item.
            item = utilitiesSupport.setHashTableItem(item, Controls, false);
        }

        private bool ControlloDati()
        {
            var anagrafica = new AnagraficaPersona();
            impostaHashTableCampi();
            string messaggio;
            string controlname;
            bool warning;
            // On failure the entity returns the message, the name of the control at fault and
            // whether the problem is only a warning.
            if (anagrafica.controlloDati(item, out messaggio, out controlname, out warning))
                return true;
            // codice fiscale non verificabile: l'utente decide se tenerlo
            if (warning)
            {
                // A warning, such as a codice fiscale that cannot be verified, can be accepted by
                // the user; any other failure is shown as an error.
                if (MessageBox.Show(messaggio + "\r\n\r\nSalvare comunque?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    return true;
            }
            else
                MessageBox.Show(messaggio, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            // Only top-level controls are searched, so a control inside a group box is not
            // focused.
            foreach (Control ctr in Controls)
                if (ctr.Name == controlname)
                    ctr.Focus();
            return false;
        }

        private bool Insert()
        {
            try
            {
                var anagrafica = new AnagraficaPersona();
                impostaHashTableCampi();
                XDocument myXML;
                string sqlSTRING;
                // On success the XML goes to ModifyTable under the current user's id; on failure
                // sqlSTRING holds the message shown.
                if (anagrafica.generaXmlInsert(item, out myXML, out sqlSTRING))
                {
                    if (_dataInterface.ModifyTable(myXML, Program.idutente, "AnagraficaPersona", false))
                        return true;
                }
                else MessageBox.Show(sqlSTRING, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (Exception exC)
            {
                // Any exception while building or running the insert is shown and reported as
                // failure.
                MessageBox.Show(exC.Message, "Inserimento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        private bool Aggiorna()
        {
            try
            {
                var anagrafica = new AnagraficaPersona();
                impostaHashTableCampi();
                XDocument myXML;
                string sqlSTRING;
                // The row loaded in ModificaPersona is passed along with the new values, so the
                // entity can build the update for that record.
                if (anagrafica.generaXmlUpdate(item, dr, out myXML, out sqlSTRING))
                {
                    if (_dataInterface.ModifyTable(myXML, Program.idutente, "AnagraficaPersona", false))
                        return true;
                }
                else MessageBox.Show(sqlSTRING, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (Exception exC)
            {
                // Any exception while building or running the update is shown and reported as
                // failure.
                MessageBox.Show(exC.Message, "Aggiornamento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        #endregion

        #region Codice fiscale

        private void sepersonafisica_CheckedChanged(object sender, EventArgs e)
        {
            // Switching between natural and legal person changes which fields can be edited.
            abilitaCampiPersona();
        }

        // I dati di nascita e il calcolo del codice fiscale valgono solo per le persone fisiche
        private void abilitaCampiPersona()
        {
            bool fisica = sepersonafisica.Checked;
            // One flag drives every field: the personal and birth fields are enabled only for a
            // natural person, and denominazioneana only for a legal one.
            cognome.Enabled = nome.Enabled = sesso.Enabled = datanascita.Enabled = fisica;
            comunenascita.Enabled = provincianascita.Enabled = belfiorenascita.Enabled = fisica;
            btnCalcolaCodiceFiscale.Enabled = btnDatiDaCodiceFiscale.Enabled = fisica;
            denominazioneana.Enabled = !fisica;
        }

        // Calcola il codice fiscale da cognome, nome, sesso, data e comune di nascita
        private void btnCalcolaCodiceFiscale_Click(object sender, EventArgs e)
        {
            // When only the town is typed, its catastale code is looked up from town and province
            // before validation, so the user need not know the code.
            if (belfiorenascita.Text.Trim() == "" && comunenascita.Text.Trim() != "")
                belfiorenascita.Text = algol.RecuperaCodiceCatastale(comunenascita.Text, provincianascita.Text);
            // Surname, first name, catastale code, a sex of M or F in any letter case and a valid
            // date are all required before computing.
            if (cognome.Text.Trim() == "" || nome.Text.Trim() == "" || belfiorenascita.Text.Trim() == "" ||
                (sesso.Text.Trim().ToUpper() != "M" && sesso.Text.Trim().ToUpper() != "F") || !utilitiesSupport.IsDate(datanascita.Text, true))
            {
                MessageBox.Show("Per calcolare il codice fiscale valorizzare cognome, nome, sesso (M/F), data e comune (o codice catastale) di nascita", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            var genera = new GeneraCodiceFiscale();
            genera.Cognome = cognome.Text.Trim();
            genera.Nome = nome.Text.Trim();
            // Sesso is a boolean here: true for "M", false for "F".
            genera.Sesso = sesso.Text.Trim().ToUpper() == "M";
            // Parsed with the current culture; IsDate has already accepted the text.
            genera.Data_Nascita = DateTime.Parse(datanascita.Text, CultureInfo.CurrentCulture);
            genera.Comune_Nascita = comunenascita.Text.Trim();
            genera.Belfiore = belfiorenascita.Text.Trim().ToUpper();
            // The computed code overwrites whatever was in the field.
            codicefiscale.Text = genera.Codice_Fiscale;
        }

        // Ricava sesso, data e luogo di nascita da un codice fiscale valido
        private void btnDatiDaCodiceFiscale_Click(object sender, EventArgs e)
        {
            // The code is trimmed and upper-cased before the check and the decoding.
            string cf = codicefiscale.Text.Trim().ToUpper();
            if (!utilitiesSupport.CheckCodiceFiscale(cf))
            {
                MessageBox.Show("Codice fiscale non valido", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Decodes sex, birth date and catastale code from a code already checked as valid.
            var dati = new UnpackedCodFis(cf);
            sesso.Text = dati.sesso;
            datanascita.Text = dati.datanascita.ToString("dd/MM/yyyy");
            belfiorenascita.Text = dati.belfiore;
            // Town and province are looked up in Belfiore by the decoded code; if there is no
            // match, those two fields keep their previous text.
            DataTable dt = _dataInterface.returnData("Comune, Provincia", "Belfiore", "Catastale = @Catastale", "",
                new Dictionary<string, object> { { "@Catastale", utilitiesSupport.valoreParametro(dati.belfiore, "stringID") } });
            if (dt.Rows.Count > 0)
            {
                comunenascita.Text = dt.Rows[0]["Comune"].ToString().Trim();
                provincianascita.Text = dt.Rows[0]["Provincia"].ToString().Trim();
            }
        }

        #endregion

        #region Indirizzi

        // La griglia ha le colonne di Indirizzi nel loro ordine: l'entita' le inserisce in
        // posizione, una riga per indirizzo
        private void caricaIndirizzi()
        {
            // Rows come sorted by Progressivo; the key columns Progressivo and IdAnagrafica are
            // then hidden in the grid.
            dtIndirizzi = _dataInterface.returnData("*", "Indirizzi", "IdAnagrafica = @IdAnagrafica", "Progressivo", parametriPersona());
            dataGridindirizzi.DataSource = dtIndirizzi;
            if (dataGridindirizzi.Columns.Contains("Progressivo")) dataGridindirizzi.Columns["Progressivo"].Visible = false;
            if (dataGridindirizzi.Columns.Contains("IdAnagrafica")) dataGridindirizzi.Columns["IdAnagrafica"].Visible = false;
        }

        // L'id della persona in modifica nel parametro @IdAnagrafica
        private Dictionary<string, object> parametriPersona()
        {
            // A new dictionary is built on each call, so it always carries the current value of
            // mIdAnagrafica.
            return new Dictionary<string, object> { { "@IdAnagrafica", mIdAnagrafica } };
        }

        private void btnAggiungiIndirizzo_Click(object sender, EventArgs e)
        {
            // Only the controls of the address group are collected and checked by
            // controlloDatiTab.
            Hashtable itemTab = utilitiesSupport.setHashTableItem(new Hashtable(), grpIndirizzo.Controls, true);
            string messaggio;
            string controlname;
            bool warning;
            if (!new AnagraficaPersona().controlloDatiTab(itemTab, out messaggio, out controlname, out warning))
            {
                // The warning flag is not used here: any failed check stops the address being
                // added and focuses the control at fault within the group.
                MessageBox.Show(messaggio, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                foreach (Control ctr in grpIndirizzo.Controls)
                    if (ctr.Name == controlname)
                        ctr.Focus();
                return;
            }
            DataRow riga = dtIndirizzi.NewRow();
            // Text columns other than the two keys start empty, so none set below is left as
            // DBNull.
            foreach (DataColumn colonna in dtIndirizzi.Columns)
                if (colonna.ColumnName != "Progressivo" && colonna.ColumnName != "IdAnagrafica" && colonna.DataType == typeof(string))
                    riga[colonna] = "";
            // The row takes the current id, which is 0 for a person not yet saved.
            riga["IdAnagrafica"] = mIdAnagrafica;
            // The address type comes from the collected table; the other values are read directly
            // from the text boxes, with province and catastale code upper-cased.
            riga["CodiceIndirizzo"] = itemTab["codiceindirizzo"].ToString();
            riga["Denominazione"] = denominazione.Text.Trim();
            riga["NumeroCivico"] = numerocivico.Text.Trim();
            riga["CAP"] = cap.Text.Trim();
            riga["Comune"] = comune.Text.Trim();
            riga["Provincia"] = provincia.Text.Trim().ToUpper();
            riga["CodiceBelfiore"] = codicebelfiore.Text.Trim().ToUpper();
            riga["Frazione"] = frazione.Text.Trim();
            riga["Presso"] = presso.Text.Trim();
            riga["Telefono"] = telefono.Text.Trim();
            riga["Fax"] = fax.Text.Trim();
            dtIndirizzi.Rows.Add(riga);
            // Only the text boxes in the group are cleared; the address type combo keeps its
            // selection.
            foreach (Control ctr in grpIndirizzo.Controls)
                if (ctr is TextBox) ctr.Text = "";
        }

        private void btnEliminaIndirizzo_Click(object sender, EventArgs e)
        {
            // Nothing is removed when the grid has no current row.
            if (dataGridindirizzi.CurrentRow != null)
                dataGridindirizzi.Rows.Remove(dataGridindirizzi.CurrentRow);
        }

        // Codice catastale del comune dell'indirizzo
        private void comune_Leave(object sender, EventArgs e)
        {
            // Fills the catastale code when leaving the town field, but only if it is empty, so a
            // code typed by hand is not overwritten.
            if (codicebelfiore.Text.Trim() == "" && comune.Text.Trim() != "")
                codicebelfiore.Text = algol.RecuperaCodiceCatastale(comune.Text, provincia.Text);
        }

        #endregion
    }
}
