/*
 * Edits a budget variant: a header with dates, notes and resolution data, plus a detail grid of
 * chapters with increases and decreases for competenza and cassa. Modifica loads an existing
 * header into dr and its detail rows into dtDettaglio. btnAggiungi and btnRimuovi change that
 * table, and each of these three calls RicalcolaTotali to refresh the totals and balance fields.
 * Salva validates through ControlloDati, then Esegui picks insert, update or consolidation XML and
 * applies it with ModifyTable; Elimina does the same with delete XML. impostaHashTableCampi
 * rebuilds the shared item table before each validation or XML build, and update and consolidation
 * both rely on the dr row loaded by Modifica.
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
    // Variante al bilancio (varianti al bilancio): testata e capitoli variati in piu' e in meno
    // per competenza e cassa. Con consolidamento = true (menu "Consolidamento Variante al
    // Bilancio") la variante salvata e' riportata sulle previsioni del mese aperto.
    public partial class FrmVariantialBilancio : childForm
    {
        /// <summary>
        /// Consolidation mode, fixed by the constructor: the form writes the consolidation onto the
        /// saved variant instead of editing its detail.
        /// </summary>
        private bool _consolidamento;
        /// <summary>
        /// True when the loaded header already has a DataConsolidamento; Salva, Elimina and the
        /// toolbar then refuse any change.
        /// </summary>
        private bool _consolidata;
        /// <summary>
        /// Header id taken from the first cell of the grid row passed to Modifica; it stays 0 for a
        /// new variant and goes into item for validation and XML.
        /// </summary>
        private int mIdTestaVariante;
        /// <summary>
        /// Header row read by Modifica; update and consolidation XML are built from it, while a new
        /// variant never sets it.
        /// </summary>
        private DataRow dr;
        /// <summary>
        /// Bound source of DGVDettaglio; its column order must match the detail query in Modifica
        /// and the values added in btnAggiungi, because rows are added by position.
        /// </summary>
        private DataTable dtDettaglio;
        DataEntityThier.DataInterface _dataInterface = new DataEntityThier.DataInterface();
        DataEntityThier.VariantialBilancio _varianti = new DataEntityThier.VariantialBilancio();
        /// <summary>
        /// Field values shared by validation and XML generation, refilled by impostaHashTableCampi
        /// before each use.
        /// </summary>
        Hashtable item = new Hashtable();
        DataEntityThier.UtilitiesSupport utilitiesSupport = new DataEntityThier.UtilitiesSupport();

        public FrmVariantialBilancio(bool consolidamento)
        {
            InitializeComponent();
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
            _consolidamento = consolidamento;

            CaricaCboMeseBilancio();
            CaricaCboTipoDelibera();
            CreaDettaglio();

            // i dati del consolidamento si scrivono solo consolidando; il dettaglio in quel caso
            // e' quello salvato
            gbConsolidamento.Enabled = _consolidamento;
            SeConsolido.Checked = _consolidamento;
            gbDettaglio.Enabled = !_consolidamento;
            if (_consolidamento)
            {
                this.Text = "Consolidamento Variante al Bilancio";
                // The consolidation date defaults to the session date; Modifica overwrites it only
                // for variants already consolidated, which it refuses in this mode.
                dataconsolidamento.Text = Program.dataSistemaAccesso.ToString("dd/MM/yyyy");
            }
        }

        private void FrmVariantialBilancio_Load(object sender, EventArgs e)
        {
            // Only a new variant takes the session date here; in edit mode Modifica fills the date
            // from the record.
            if (Modalita != string.Empty && Modalita.ToLower() == "nuovo")
                datavariante.Text = Program.dataSistemaAccesso.ToString("dd/MM/yyyy");
        }

        private void CaricaCboMeseBilancio()
        {
            // SelectedValue is set as a string, so the open month is selected only if the combo
            // keys are month numbers in text form.
            cboMeseBilancio.DataSource = new DataEntityThier.CaricaComboBox().CboMesiBilancio(true);
            cboMeseBilancio.ValueMember = "getKey";
            cboMeseBilancio.DisplayMember = "getValue";
            // la variante agisce sul mese aperto
            cboMeseBilancio.SelectedValue = Program.meseAperto.ToString();
        }

        private void CaricaCboTipoDelibera()
        {
            try
            {
                // Coded resolution types of the selected year and entity, ordered by description;
                // when none exist the combo keeps no DataSource, which Modifica checks before
                // selecting a type.
                DataTable tb = _dataInterface.returnData("Id, CodiceDelibera, Descrizione", "TabellaCodificaDelibere",
                        "Esercizio = @Esercizio And IdEnte = @IdEnte", "Descrizione", utilitiesSupport.ParametriEsercizioEnte(GlobalEnvironment.EsercizioSelezionato));
                if (tb == null || tb.Rows.Count == 0)
                    return;

                List<MyCollection> lista = new List<MyCollection>();
                // Key 0 with empty text is the first entry and is selected by default, meaning no
                // resolution type chosen.
                lista.Add(new MyCollection(0, ""));
                foreach (DataRow rec in tb.Rows)
                    lista.Add(new MyCollection(rec["Id"], rec["Descrizione"].ToString().Trim()));

                cboTipoDelibera.DataSource = lista;
                cboTipoDelibera.ValueMember = "getKey";
                cboTipoDelibera.DisplayMember = "getValue";
                cboTipoDelibera.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                // A failure is only shown; the combo stays unbound.
                MessageBox.Show("Elenco tipo delibera\r\n" + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void CreaDettaglio()
        {
            // These column names are the ones RicalcolaTotali and btnAggiungi use; the hidden id
            // is 0 for rows added in this session and the stored id for loaded rows.
            dtDettaglio = new DataTable();
            dtDettaglio.Columns.Add("IdDettVarianteBil", typeof(int));
            dtDettaglio.Columns.Add("capitolo", typeof(string));
            dtDettaglio.Columns.Add("descrizione", typeof(string));
            dtDettaglio.Columns.Add("competenzapiù", typeof(decimal));
            dtDettaglio.Columns.Add("competenzameno", typeof(decimal));
            dtDettaglio.Columns.Add("cassapiù", typeof(decimal));
            dtDettaglio.Columns.Add("cassameno", typeof(decimal));
            DGVDettaglio.DataSource = dtDettaglio;
            DGVDettaglio.Columns["IdDettVarianteBil"].Visible = false;
            // Grid columns generated from decimal DataTable columns get two decimals, e.g. 1234.5
            // shows as 1.234,50 under the it-IT culture set in Main.
            foreach (DataGridViewColumn col in DGVDettaglio.Columns)
                if (col.ValueType == typeof(decimal))
                    col.DefaultCellStyle.Format = "N2";
        }

        public override bool Modifica(DataGridViewRow recordDaModificare)
        {
            // The first cell of the selected list row must hold the header id.
            mIdTestaVariante = Convert.ToInt32(recordDaModificare.Cells[0].Value);
            try
            {
                dr = _varianti.query("", "IdVarianteBil = " + mIdTestaVariante.ToString());
                _consolidata = dr["DataConsolidamento"] != DBNull.Value;
                // Consolidating an already consolidated variant is refused, returning false
                // without filling the form.
                if (_consolidamento && _consolidata)
                {
                    MessageBox.Show("Variante già consolidata", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }

                datavariante.Text = Convert.ToDateTime(dr["DataVariante"]).ToString("dd/MM/yyyy");
                note.Text = dr["Note"].ToString();
                if (dr["DataConsolidamento"] != DBNull.Value)
                {
                    dataconsolidamento.Text = Convert.ToDateTime(dr["DataConsolidamento"]).ToString("dd/MM/yyyy");
                    // The month selection moves to the stored consolidation month only for
                    // consolidated variants; otherwise it stays on the open month.
                    cboMeseBilancio.SelectedValue = dr["MeseConsolidamento"].ToString();
                }
                if (dr["DataDelibera"] != DBNull.Value)
                    datadelibera.Text = Convert.ToDateTime(dr["DataDelibera"]).ToString("dd/MM/yyyy");
                if (dr["NumeroDelibera"] != DBNull.Value)
                    numerodelibera.Text = dr["NumeroDelibera"].ToString();
                // The resolution type is selected only when the combo was bound in
                // CaricaCboTipoDelibera.
                if (dr["IdCodificaDelibera"] != DBNull.Value && cboTipoDelibera.DataSource != null)
                    cboTipoDelibera.SelectedValue = dr["IdCodificaDelibera"];

                // The chapter is trimmed Mastro followed by Codice, the same form btnAggiungi uses
                // to look up a description; the seven columns come back in dtDettaglio's column
                // order, so each ItemArray can be added as is.
                DataTable dt = _dataInterface.returnData("DettaglioVariantiBilancio.IdDettVarianteBil, rtrim(PianoContiFin.Mastro) + PianoContiFin.Codice as Capitolo, PianoContiFin.DescrizioneBreve, " +
                    "DettaglioVariantiBilancio.[CompetenzaPiù], DettaglioVariantiBilancio.CompetenzaMeno, DettaglioVariantiBilancio.[CassaPiù], DettaglioVariantiBilancio.CassaMeno",
                    "DettaglioVariantiBilancio inner join PianoContiFin on DettaglioVariantiBilancio.IdPianoContiFin = PianoContiFin.IdPianoContiFin",
                    "DettaglioVariantiBilancio.IdVarianteBil = @IdVarianteBil", "DettaglioVariantiBilancio.IdDettVarianteBil",
                    new Dictionary<string, object> { { "@IdVarianteBil", mIdTestaVariante } });
                foreach (DataRow riga in dt.Rows)
                    dtDettaglio.Rows.Add(riga.ItemArray);
                RicalcolaTotali();

                // A consolidated variant opened for viewing gets a read-only detail grid.
                if (_consolidata)
                {
                    this.Text = "Variante al Bilancio consolidata";
                    gbDettaglio.Enabled = false;
                }
            }
            catch (Exception except)
            {
                // Any load failure is shown and returns false.
                MessageBox.Show("Errore sql nel caricamento della variante\r\n" + except.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        // Totali per entrate (mastro E) e uscite; la variante e' quadrata quando la variazione
        // netta delle entrate e' uguale a quella delle uscite, per competenza e per cassa
        private void RicalcolaTotali()
        {
            // Slots 0 to 3 hold competenza more, competenza less, cassa more and cassa less for
            // chapters starting with E, slots 4 to 7 the same for all others; each amount must be
            // a decimal, because the unboxing cast does not accept DBNull.
            decimal[] t = new decimal[8];
            foreach (DataRow riga in dtDettaglio.Rows)
            {
                int b = riga["capitolo"].ToString().Trim().ToUpper().StartsWith("E") ? 0 : 4;
                t[b] += (decimal)riga["competenzapiù"];
                t[b + 1] += (decimal)riga["competenzameno"];
                t[b + 2] += (decimal)riga["cassapiù"];
                t[b + 3] += (decimal)riga["cassameno"];
            }
            // Text boxes listed in the same order as the slots of t.
            TextBox[] totali = { entratecompvarpiù, entratecompvarmeno, entratecassavarpiù, entratecassavarmeno, uscitecompvarpiù, uscitecompvarmeno, uscitecassavarpiù, uscitecassavarmeno };
            for (int i = 0; i < 8; i++)
                totali[i].Text = t[i].ToString("N2");
            // Example: entrate competenza 100 more and 20 less, uscite 50 more and 0 less gives
            // (100 - 20) - (50 - 0) = 30, so 0,00 means the variant balances.
            quadraturaCompetenza.Text = ((t[0] - t[1]) - (t[4] - t[5])).ToString("N2");
            quadraturaCassa.Text = ((t[2] - t[3]) - (t[6] - t[7])).ToString("N2");
        }

        private void btnAggiungi_Click(object sender, EventArgs e)
        {
            // Values go to controlloDatiTab as raw text with id 0 and the grid, so the check can
            // see rows already entered.
            Hashtable itemDett = new Hashtable();
            itemDett.Add("capitolo", capitolo.Text.Trim().ToUpper());
            itemDett.Add("competenzapiù", competenzapiù.Text);
            itemDett.Add("competenzameno", competenzameno.Text);
            itemDett.Add("cassapiù", cassapiù.Text);
            itemDett.Add("cassameno", cassameno.Text);
            itemDett.Add("IdDettVarianteBil", "0");
            itemDett.Add("Mese", Program.meseAperto.ToString());
            itemDett.Add("DGVDettaglio", DGVDettaglio);

            string messaggio, focus;
            bool warning;
            // False is a blocking error; true with warning set and a message asks the user before
            // the row is added.
            if (!_varianti.controlloDatiTab(itemDett, out messaggio, out focus, out warning))
            {
                MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                capitolo.Focus();
                return;
            }
            if (warning && messaggio != "" && MessageBox.Show(messaggio + "\n\nContinuare?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                return;

            Dictionary<string, object> parametri = utilitiesSupport.ParametriEsercizioEnte(GlobalEnvironment.EsercizioSelezionato);
            parametri.Add("@Capitolo", itemDett["capitolo"].ToString());
            // Description looked up by the chapter as typed; no match leaves it empty but the row
            // is still added.
            DataTable voce = _dataInterface.returnData("DescrizioneBreve", "PianoContiFin", "Esercizio = @Esercizio and IdEnte = @IdEnte and rtrim(Mastro) + Codice = @Capitolo", "", parametri);
            // Amounts are stored after RoundEuro, and the row gets id 0 in the column order
            // CreaDettaglio defined.
            dtDettaglio.Rows.Add(0, itemDett["capitolo"], voce != null && voce.Rows.Count > 0 ? voce.Rows[0][0] : "",
                utilitiesSupport.RoundEuro(competenzapiù.Text), utilitiesSupport.RoundEuro(competenzameno.Text),
                utilitiesSupport.RoundEuro(cassapiù.Text), utilitiesSupport.RoundEuro(cassameno.Text));
            RicalcolaTotali();

            // Inputs are cleared for the next chapter.
            capitolo.Text = "";
            competenzapiù.Text = competenzameno.Text = cassapiù.Text = cassameno.Text = "";
            capitolo.Focus();
        }

        private void btnRimuovi_Click(object sender, EventArgs e)
        {
            if (DGVDettaglio.CurrentRow == null)
                return;
            // The grid's current row index is used directly as the DataTable row index.
            dtDettaglio.Rows.RemoveAt(DGVDettaglio.CurrentRow.Index);
            RicalcolaTotali();
        }

        private void btnCerca_Click(object sender, EventArgs e)
        {
            using (FrmRicercaBilancio f = new FrmRicercaBilancio())
            {
                // Only a confirmed, non-empty choice replaces the chapter text.
                if (f.ShowDialog(this) == DialogResult.OK && f.Capitolo != "")
                    capitolo.Text = f.Capitolo;
            }
        }

        private void impostaHashTableCampi()
        {
            // Cleared first so keys from a previous call do not make Add throw on duplicates;
            // setHashTableItem then adds the form's control values and its return value replaces
            // item.
            item.Clear();
            item.Add("mIdTestaVariante", mIdTestaVariante.ToString());
            item.Add("Mese", Program.meseAperto.ToString());
            item.Add("DGVDettaglio", DGVDettaglio);
            item = utilitiesSupport.setHashTableItem(item, this.Controls, false);
        }

        private bool ControlloDati()
        {
            impostaHashTableCampi();
            string messaggio, focus;
            bool warning;
            // True with a message is a warning that needs a Yes; false shows the error and focuses
            // the control named by focus, searched through nested containers.
            if (_varianti.controlloDati(item, out messaggio, out focus, out warning))
            {
                if (messaggio != "")
                    return MessageBox.Show(messaggio + "\n\nContinuare?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
                return true;
            }
            MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            Control[] c = this.Controls.Find(focus, true);
            if (c.Length > 0)
                c[0].Focus();
            return false;
        }

        public override bool Salva()
        {
            // Returning true after the warning leaves nothing written.
            if (_consolidata)
            {
                MessageBox.Show("Variante già consolidata: non è modificabile", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return true;
            }
            if (ControlloDati())
            {
                if (MessageBox.Show(_consolidamento ? "Conferma il consolidamento della variante?" : "Conferma salvataggio?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    bool esito;
                    // Consolidation mode takes precedence over the mode string, and any mode other
                    // than nuovo saves as an update.
                    if (_consolidamento)
                        esito = Esegui("consolida");
                    else if (Modalita.ToLower() == "nuovo")
                        esito = Esegui("nuovo");
                    else
                        esito = Esegui("modifica");

                    if (esito)
                    {
                        // On success the form closes and a frmGrid opener reloads its list of
                        // variants.
                        this.Dispose();
                        // aggiorno la maschera chiamante
                        if (OpenerForm != null && OpenerForm.Name == "frmGrid")
                            ((frmGrid)(OpenerForm)).AggiornaGrid("varianti al bilancio");
                    }
                }
            }
            return true;
        }

        private bool Esegui(string azione)
        {
            string sMessaggioErrore;
            try
            {
                XDocument doc;
                // item is rebuilt here so the XML reflects the inputs at confirmation time.
                impostaHashTableCampi();
                bool ok;
                // The update and consolidation builders also take dr, the header loaded by
                // Modifica.
                if (azione == "consolida")
                    ok = _varianti.generaXmlUpdateConsolidamento(item, dr, out doc, out sMessaggioErrore);
                else if (azione == "nuovo")
                    ok = _varianti.generaXmlInsert(item, out doc, out sMessaggioErrore);
                else
                    ok = _varianti.generaXmlUpdate(item, dr, out doc, out sMessaggioErrore);

                if (!ok)
                {
                    MessageBox.Show(sMessaggioErrore, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                // The XML is applied to TestaVariantiBilancio under the session user id, and that
                // result is returned.
                return _dataInterface.ModifyTable(doc, Program.idutente, "TestaVariantiBilancio", false);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Varianti al Bilancio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        public override bool Elimina()
        {
            // Nothing is deleted for consolidated variants, in consolidation mode or outside edit
            // mode; these are the same conditions that disable the delete button.
            if (_consolidata || _consolidamento || Modalita.ToLower() != "modifica")
                return true;
            if (MessageBox.Show("Conferma eliminazione?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                XDocument doc;
                string sMessaggioErrore;
                impostaHashTableCampi();
                // On success the opener grid is refreshed and the form closed; a failing
                // ModifyTable leaves the form open.
                if (_varianti.generaXmlDelete(item, out doc, out sMessaggioErrore))
                {
                    if (_dataInterface.ModifyTable(doc, Program.idutente, "TestaVariantiBilancio", false))
                    {
                        if (OpenerForm != null && OpenerForm.Name == "frmGrid")
                            ((frmGrid)(OpenerForm)).AggiornaGrid("varianti al bilancio");
                        this.Dispose();
                    }
                }
                else
                    MessageBox.Show(sMessaggioErrore, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        public override void HelpTopic()
        {
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, 1002.ToString());
        }

        public override void setToolBarButtons()
        {
            // All toolbar buttons are disabled first, then close and help are enabled, and save
            // and delete only when LevelSecurityUser reports UserEnable and the flags allow them.
            foreach (ToolStripItem item in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
            {
                item.Enabled = false;
            }
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;

            DataEntityThier.LevelSecurityUser u = new DataEntityThier.LevelSecurityUser("varianti al bilancio", Program.userRoles, false);
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = u.UserEnable && !_consolidata;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = u.UserEnable && !_consolidata && !_consolidamento && Modalita.ToLower() == "modifica";
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
        }
    }
}
