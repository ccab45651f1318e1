/*
 * Edits one supplier/correspondent for the selected fiscal year and entity, linked to a person
 * either in AnagraficaPersona or in the enrolled-members registry. The constructor stores three
 * mode flags and fills the combos. Modifica then either switches to insert mode with a proposed
 * code and the chosen person's id, or loads the existing row into the controls and keeps it in dr.
 * AggiornaDatiAnagrafica shows the linked person's name and tax code. Save and delete rebuild the
 * shared item table, have a FornitoriCorrispondenti object build an XML document, send it through
 * DataInterface.ModifyTable, then refresh a frmGrid opener and dispose the form.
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
    // Fornitori/corrispondenti dell'esercizio e dell'ente: nuovo da una persona dell'anagrafica o
    // dell'anagrafica iscritti collegio (menu della lista), modifica dalla gestione fornitori
    public partial class FrmFornitoriCorrispondenti : childForm
    {
        #region Dichiarazioni

        // Aperta dal menu "Nuovo Fornitore/Corrispondente": Modifica riceve la persona, non il fornitore
        private bool _nuovoInsDaAnagrafica;
        // La persona viene dall'anagrafica iscritti collegio (IdAnagraficaTiIscritti)
        private bool _daAnagraficaTiIscritti;
        /// <summary>
        /// Read-only mode: Salva and Elimina return true without writing, and setToolBarButtons
        /// keeps save and delete disabled.
        /// </summary>
        private bool _soloLettura;

        /// <summary>
        /// Key of the edited record; 0 means it is not saved yet, which also keeps delete disabled.
        /// </summary>
        private int mIdFornCorrisp;
        /// <summary>
        /// Person ids are kept as strings; an empty string means no link to that registry.
        /// </summary>
        private string mIdAnagrafica = "";
        private string mIdAnagTiIscritti = "";
        /// <summary>
        /// Row read in edit mode; Aggiorna hands it to generaXmlUpdate, so it stays null in insert
        /// mode.
        /// </summary>
        private DataRow dr;
        private readonly DataInterface _dataInterface = new DataInterface();
        /// <summary>
        /// Field-name to value map, rebuilt by impostaHashTableCampi before each check, insert,
        /// update and delete.
        /// </summary>
        private Hashtable item = new Hashtable();
        private readonly UtilitiesSupport utilitiesSupport = new UtilitiesSupport();

        #endregion

        #region Costruttore, Load

        public FrmFornitoriCorrispondenti(bool nuovoInsDaAnagrafica, bool daAnagraficaTiIscritti, bool soloLettura)
        {
            // caricaCombo runs in the constructor, so the combos already have their items when
            // Modifica calls impostaCombo.
            InitializeComponent();
            BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
            _nuovoInsDaAnagrafica = nuovoInsDaAnagrafica;
            _daAnagraficaTiIscritti = daAnagraficaTiIscritti;
            _soloLettura = soloLettura;
            caricaCombo();
        }

        private void FrmFornitoriCorrispondenti_Load(object sender, EventArgs e)
        {
            // Only "nuovo" does anything here; data for an existing record comes from Modifica
            // instead.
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
            // Resetting the key makes Elimina and the toolbar treat the form as an unsaved record.
            mIdFornCorrisp = 0;
            // codice proposto: il successivo dell'esercizio e dell'ente
            DataTable dt = _dataInterface.returnData("IsNull(Max(Codice), 0) + 1 As Codice", "FornitoriCorrispondenti", whereEsercizioEnte(""), "", parametriEsercizioEnte());
            // If the query returns null or no rows, the code field keeps its previous text.
            if (dt != null && dt.Rows.Count > 0)
                CodiceForn.Text = dt.Rows[0]["Codice"].ToString();
        }

        // Dal menu dell'anagrafica la riga e' la persona scelta e il form passa in inserimento;
        // dalla gestione fornitori la riga e' il fornitore da modificare
        public override bool Modifica(DataGridViewRow recordDaModificare)
        {
            try
            {
                if (_nuovoInsDaAnagrafica)
                {
                    Modalita = "nuovo";
                    Nuovo();
                    // The id goes through Int32, so a null or non-numeric cell throws and ends in
                    // the catch below, which returns false.
                    string idPersona = Convert.ToInt32(recordDaModificare.Cells["IdAnagrafica"].Value).ToString();
                    // Where the id is stored decides which registry AggiornaDatiAnagrafica reads.
                    if (_daAnagraficaTiIscritti)
                        mIdAnagTiIscritti = idPersona;
                    else
                        mIdAnagrafica = idPersona;
                }
                else
                {
                    // The record key is read from the first cell of the grid row.
                    mIdFornCorrisp = Convert.ToInt32(recordDaModificare.Cells[0].Value);
                    // With no matching row, Rows[0] throws and the catch shows the error and
                    // returns false.
                    dr = _dataInterface.returnData("*", "FornitoriCorrispondenti", "IdFornCorrisp = @IdFornCorrisp", "", new Dictionary<string, object> { { "@IdFornCorrisp", mIdFornCorrisp } }).Rows[0];
                    mIdAnagrafica = dr["IdAnagraficaPersona"].ToString();
                    mIdAnagTiIscritti = dr["IdAnagraficaTiIscritti"].ToString();
                    // The registry is inferred from which id is filled: IdAnagraficaPersona null
                    // (read as "") and IdAnagraficaTiIscritti "15" give true; when both are filled
                    // the person registry wins.
                    _daAnagraficaTiIscritti = mIdAnagrafica == "" && mIdAnagTiIscritti != "";
                    impostaCombo(cboCategorie, dr["IdCategoriaFornCorrisp"]);
                    CodiceForn.Text = dr["Codice"].ToString();
                    CodRicerca.Text = dr["CodiceRicerca"].ToString().Trim();
                    impostaCombo(cboModPagam, dr["IdModalitàPagamento"]);
                    impostaCombo(cboModRisco, dr["IdModalitàRiscossione"]);
                    modalitàpagamento.Text = dr["ModalitàPagamento"].ToString().Trim();
                    modalitàriscossione.Text = dr["ModalitàRiscossione"].ToString().Trim();
                    // Convert.ToBoolean throws on DBNull, so a null flag column also ends in the
                    // catch.
                    SeSoggettoRitenutaFiscale.Checked = Convert.ToBoolean(dr["SeSoggettoRitenutaFiscale"]);
                    impostaCombo(cboRitenuteFiscali, dr["IdRitenuteFiscali"]);
                    SeSoggetto770CU.Checked = Convert.ToBoolean(dr["SeSoggetto770CU"]);
                    impostaCombo(cboCausali770CU, dr["Idcausali770CU"]);
                    SeSoggettoIVA.Checked = Convert.ToBoolean(dr["SeSoggettoIVA"]);
                    SeSoggettoContributoPrev.Checked = Convert.ToBoolean(dr["SeSoggettoContributoPrev"]);
                    impostaCombo(cboPercCassa, dr["IdPercentuale"]);
                    impostaCombo(cboBanche, dr["IdTabellaBanche"]);
                    codiceabi.Text = dr["CodiceAbi"].ToString().Trim();
                    codicecab.Text = dr["CodiceCab"].ToString().Trim();
                    contocorrente.Text = dr["ContoCorrente"].ToString().Trim();
                    cin.Text = dr["Cin"].ToString().Trim();
                    iban.Text = dr["IBAN"].ToString().Trim();
                    partitaiva.Text = dr["PartitaIVA"].ToString().Trim();
                    codiceattivitàiva.Text = dr["CodiceAttivitàIVA"].ToString().Trim();
                    note.Text = dr["Note"].ToString().Trim();
                }
                // Runs in both branches, so name and tax code are shown for new and existing
                // records alike.
                AggiornaDatiAnagrafica();
            }
            catch (Exception exC)
            {
                MessageBox.Show("Errore sql nel caricamento della tabella\r\n" + exC.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        // Nome e codice fiscale della persona collegata (anche dopo la modifica dall'anagrafica)
        public void AggiornaDatiAnagrafica()
        {
            // Same columns from either source, chosen by _daAnagraficaTiIscritti, with the
            // matching id as parameter.
            DataTable dt = _daAnagraficaTiIscritti
                ? _dataInterface.returnData("Cognome, Nome, DenominazioneAna, SePersonaFisica, CodiceFiscale", "ViewAnagraficaPersonaTiIscritti", "IdAnagrafica = @IdAnagrafica", "",
                    new Dictionary<string, object> { { "@IdAnagrafica", utilitiesSupport.valoreParametro(mIdAnagTiIscritti, "int32ID") } })
                : _dataInterface.returnData("Cognome, Nome, DenominazioneAna, SePersonaFisica, CodiceFiscale", "AnagraficaPersona", "IdAnagrafica = @IdAnagrafica", "",
                    new Dictionary<string, object> { { "@IdAnagrafica", utilitiesSupport.valoreParametro(mIdAnagrafica, "int32ID") } });
            // With no linked person or no match, the name, tax code and button state are left
            // unchanged.
            if (dt == null || dt.Rows.Count == 0)
                return;
            DataRow persona = dt.Rows[0];
            // A physical person shows "Cognome Nome"; otherwise the company name DenominazioneAna
            // is shown.
            denominazione.Text = Convert.ToBoolean(persona["SePersonaFisica"])
                ? (persona["Cognome"].ToString().Trim() + " " + persona["Nome"].ToString().Trim())
                : persona["DenominazioneAna"].ToString().Trim();
            codicefiscale.Text = persona["CodiceFiscale"].ToString().Trim();
            // The search code is filled only when empty, with the first 20 characters of the name:
            // a 26-character name gives its first 20, a 12-character one is used whole.
            if (CodRicerca.Text.Trim() == "")
                CodRicerca.Text = denominazione.Text.Length > 20 ? denominazione.Text.Substring(0, 20) : denominazione.Text;
            // l'anagrafica degli iscritti non si modifica da qui
            btnAnagrafica.Enabled = !_daAnagraficaTiIscritti;
        }

        public override bool Salva()
        {
            // Read-only returns true without saving.
            if (_soloLettura)
                return true;
            // Order is validation, then confirmation, then the write for the current Modalita; the
            // method returns true even when validation fails, the user declines or the write
            // fails.
            if (ControlloDati())
                if (MessageBox.Show("Conferma salvataggio?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    switch (Modalita.ToLower())
                    {
                        case "nuovo":
                            if (Insert())
                            {
                                // Only a frmGrid opener is refreshed; for a new record the grid is
                                // refreshed before the form is disposed.
                                if (OpenerForm.Name == "frmGrid") ((frmGrid)OpenerForm).AggiornaGrid(GridChoice);
                                Dispose();
                            }
                            return true;
                        case "modifica":
                            if (Aggiorna())
                            {
                                // For an update the form is disposed first and the grid refreshed
                                // afterwards.
                                Dispose();
                                if (OpenerForm.Name == "frmGrid") ((frmGrid)OpenerForm).AggiornaGrid(GridChoice);
                            }
                            return true;
                    }
            // A Modalita other than "nuovo" or "modifica" saves nothing and still returns true.
            return true;
        }

        public override bool Elimina()
        {
            // Nothing to delete in read-only mode or for an unsaved record.
            if (_soloLettura || mIdFornCorrisp == 0)
                return true;
            if (MessageBox.Show("Conferma eliminazione?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // un fornitore con movimenti resta
                var parametri = new Dictionary<string, object> { { "@IdFornCorrisp", mIdFornCorrisp } };
                // A record referenced by any row of AccertamentiImpegni or ReversaliMandati is not
                // deleted; both queries share the same parameter dictionary.
                if (_dataInterface.returnData("IdFornCorrisp", "AccertamentiImpegni", "IdFornCorrisp = @IdFornCorrisp", "", parametri).Rows.Count > 0 ||
                    _dataInterface.returnData("IdFornCorrisp", "ReversaliMandati", "IdFornCorrisp = @IdFornCorrisp", "", parametri).Rows.Count > 0)
                {
                    MessageBox.Show("Impossibile eliminare un fornitore/corrispondente movimentato", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
                var fornitori = new FornitoriCorrispondenti();
                // Rebuilds item so generaXmlDelete sees the current key and values.
                impostaHashTableCampi();
                XDocument myXML;
                string sqlSTRING;
                if (fornitori.generaXmlDelete(item, out myXML, out sqlSTRING))
                {
                    if (_dataInterface.ModifyTable(myXML, Program.idutente, "FornitoriCorrispondenti", false))
                    {
                        if (OpenerForm.Name == "frmGrid") ((frmGrid)OpenerForm).AggiornaGrid(GridChoice);
                        Dispose();
                    }
                }
                else MessageBox.Show(sqlSTRING, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // After a confirmed attempt the result is false whether or not the delete
                // succeeded.
                return false;
            }
            // True when the user declines the confirmation.
            return true;
        }

        public override void HelpTopic()
        {
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, 1021.ToString());
        }

        public override void setToolBarButtons()
        {
            // Every toolbar item is disabled first, and only the ones listed below are enabled
            // again.
            foreach (ToolStripItem ctr in ((mdiForm)MdiParent).ToolStripPrincipale.Items) ctr.Enabled = false;

            // Save and delete need both a writable form and the user's permission for "gestione
            // fornitori/corrispondenti".
            bool abilitato = !_soloLettura && new LevelSecurityUser("gestione fornitori/corrispondenti", Program.userRoles, false).UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = abilitato;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = abilitato && mIdFornCorrisp != 0;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
        }

        #endregion

        #region Salvataggio

        private void impostaHashTableCampi()
        {
            // Clear is required because item is reused and Hashtable.Add throws on a key that
            // already exists.
            item.Clear();
            item.Add("mIdFornCorrisp", mIdFornCorrisp.ToString());
            item.Add("mIdAnagrafica", mIdAnagrafica);
            item.Add("mIdAnagTiIscritti", mIdAnagTiIscritti);
            // Combo keys are stored as strings, with "0" meaning no choice.
            item.Add("IdCategorie", valoreCombo(cboCategorie));
            item.Add("IdModPagam", valoreCombo(cboModPagam));
            item.Add("IdModRisco", valoreCombo(cboModRisco));
            item.Add("IdRitenuteFiscali", valoreCombo(cboRitenuteFiscali));
            item.Add("IdCausali770CU", valoreCombo(cboCausali770CU));
            item.Add("IdTabellaBanche", valoreCombo(cboBanche));
            item.Add("IdPercCassa", valoreCombo(cboPercCassa));
            // The form's Controls are passed to setHashTableItem, and the table it returns
            // replaces item.
            item = utilitiesSupport.setHashTableItem(item, Controls, false);
        }

        private bool ControlloDati()
        {
            var fornitori = new FornitoriCorrispondenti();
            impostaHashTableCampi();
            string messaggio;
            string controlname;
            bool warning;
            // On success the data passes; otherwise warning tells a confirmable problem apart from
            // a blocking error.
            if (fornitori.controlloDati(item, out messaggio, out controlname, out warning))
                return true;
            // codice fiscale gia' presente: l'utente decide se proseguire
            if (warning)
            {
                // For a warning the user may save anyway; answering No falls through to focusing
                // the control and returning false.
                if (MessageBox.Show(messaggio + "\r\n\r\nSalvare comunque?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                    return true;
            }
            else
                MessageBox.Show(messaggio, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            // Form.Controls lists only direct children, so a control named by controlname inside a
            // container is not focused.
            foreach (Control ctr in Controls)
                if (ctr.Name == controlname)
                    ctr.Focus();
            return false;
        }

        /// <summary>
        /// Returns false when XML generation fails, when ModifyTable reports failure, or when an
        /// exception is thrown.
        /// </summary>
        private bool Insert()
        {
            try
            {
                var fornitori = new FornitoriCorrispondenti();
                impostaHashTableCampi();
                XDocument myXML;
                string sqlSTRING;
                if (fornitori.generaXmlInsert(item, out myXML, out sqlSTRING))
                {
                    if (_dataInterface.ModifyTable(myXML, Program.idutente, "FornitoriCorrispondenti", false))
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
        /// Same flow as Insert, but the row read in Modifica is passed with the new values to build
        /// the update.
        /// </summary>
        private bool Aggiorna()
        {
            try
            {
                var fornitori = new FornitoriCorrispondenti();
                impostaHashTableCampi();
                XDocument myXML;
                string sqlSTRING;
                if (fornitori.generaXmlUpdate(item, dr, out myXML, out sqlSTRING))
                {
                    if (_dataInterface.ModifyTable(myXML, Program.idutente, "FornitoriCorrispondenti", false))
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

        #region Combo

        // Condizione sull'esercizio e sull'ente selezionati, con i valori in parametriEsercizioEnte
        private string whereEsercizioEnte(string altro)
        {
            // altro is appended as it is, so it must start with " And ", as in " And SePagamenti
            // <> 0".
            return "Esercizio = @Esercizio And IdEnte = @IdEnte" + altro;
        }

        private Dictionary<string, object> parametriEsercizioEnte()
        {
            // Supplies the @Esercizio and @IdEnte values for whereEsercizioEnte from the selected
            // fiscal year.
            return utilitiesSupport.ParametriEsercizioEnte(GlobalEnvironment.EsercizioSelezionato);
        }

        // Voci delle tabelle dell'esercizio e dell'ente; la prima, vuota, ha chiave "0" (nessuna scelta)
        private void caricaCombo()
        {
            riempiCombo(cboCategorie, _dataInterface.returnData("Id, Descrizione", "TabellaCategorieFornCorrisp", whereEsercizioEnte(""), "Descrizione", parametriEsercizioEnte()));
            // One table feeds both payment and collection combos, split by the SePagamenti and
            // SeRiscossioni flags.
            riempiCombo(cboModPagam, _dataInterface.returnData("Id, Descrizione", "TabellaModalitaPagRisc", whereEsercizioEnte(" And SePagamenti <> 0"), "Descrizione", parametriEsercizioEnte()));
            riempiCombo(cboModRisco, _dataInterface.returnData("Id, Descrizione", "TabellaModalitaPagRisc", whereEsercizioEnte(" And SeRiscossioni <> 0"), "Descrizione", parametriEsercizioEnte()));
            // Items show as "code - description", ordered by code.
            riempiCombo(cboRitenuteFiscali, _dataInterface.returnData("Id, RTrim(CodiceRitenuta) + ' - ' + Descrizione As Descrizione", "TabellaRitenuteFiscali", whereEsercizioEnte(""), "CodiceRitenuta", parametriEsercizioEnte()));
            riempiCombo(cboCausali770CU, _dataInterface.returnData("Id, RTrim(CodiceCausale) + ' - ' + Descrizione As Descrizione", "TabellaCausali770CU", whereEsercizioEnte(""), "CodiceCausale", parametriEsercizioEnte()));
            // Banks and percentages are not filtered by year or entity; percentages are ordered by
            // DataDecorrenza.
            riempiCombo(cboBanche, _dataInterface.returnData("Id, Descrizione", "TabellaBanche", "", "Descrizione"));
            riempiCombo(cboPercCassa, _dataInterface.returnData("IdPercentuale As Id, Aliquota As Descrizione", "TabellaAliquotePercentuale", "", "DataDecorrenza"));
        }

        private void riempiCombo(ComboBox combo, DataTable dt)
        {
            List<MyCollection> voci = new List<MyCollection>();
            // The blank first entry with key "0" lets impostaCombo and valoreCombo map null values
            // to no choice.
            voci.Add(new MyCollection("0", ""));
            if (dt != null)
                foreach (DataRow riga in dt.Rows)
                    voci.Add(new MyCollection(riga["Id"].ToString(), riga["Descrizione"].ToString().Trim()));
            // Items are MyCollection objects, shown through getValue and keyed by getKey.
            combo.DataSource = voci;
            combo.DisplayMember = "getValue";
            combo.ValueMember = "getKey";
        }

        private void impostaCombo(ComboBox combo, object valore)
        {
            // DBNull selects key "0"; a value matching no key leaves SelectedValue null, so the
            // blank first entry is selected.
            combo.SelectedValue = valore == DBNull.Value ? "0" : valore.ToString();
            if (combo.SelectedValue == null)
                combo.SelectedIndex = 0;
        }

        private string valoreCombo(ComboBox combo)
        {
            // No selection reads as "0", the same key as the blank entry.
            return combo.SelectedValue == null ? "0" : combo.SelectedValue.ToString();
        }

        // La banca scelta propone ABI e CAB
        private void cboBanche_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // The blank entry skips the lookup and leaves ABI and CAB as they are.
            if (valoreCombo(cboBanche) == "0")
                return;
            // SelectionChangeCommitted fires only on a user's choice, so loading a record through
            // impostaCombo does not overwrite the saved ABI and CAB.
            DataTable dt = _dataInterface.returnData("CodiceAbi, CodiceCab", "TabellaBanche", "Id = @Id", "", new Dictionary<string, object> { { "@Id", Convert.ToInt32(valoreCombo(cboBanche)) } });
            if (dt != null && dt.Rows.Count > 0)
            {
                codiceabi.Text = dt.Rows[0]["CodiceAbi"].ToString().Trim();
                codicecab.Text = dt.Rows[0]["CodiceCab"].ToString().Trim();
            }
        }

        #endregion

        // Apre l'anagrafica della persona (per esempio per inserirne il codice fiscale)
        private void btnAnagrafica_Click(object sender, EventArgs e)
        {
            // Works only for a person from AnagraficaPersona; with no such link nothing opens.
            if (mIdAnagrafica == "")
                return;
            FrmAnagraficaPersona f = new FrmAnagraficaPersona(true);
            f.GridChoice = "gestione anagrafica";
            f.Modalita = "modifica";
            // The person form is disposed if the MDI parent does not show it or if loading the
            // person fails.
            if (!((mdiForm)MdiParent).ShowNewForm(f))
                f.Dispose();
            else if (!f.ModificaPersona(Convert.ToInt32(mIdAnagrafica)))
                f.Dispose();
        }
    }
}
