/*
 * Edits one accounting-year record of the EsercizioContabile table for the selected ente, and
 * opens the following year for the entes the user ticks. Modifica loads the row into dr and the
 * text boxes, then fills the ente grid; Nuovo instead unlocks the year field and hides the
 * year-opening section. The write paths, Insert, Aggiorna and Elimina, run after the hashtable
 * item is rebuilt from the form controls. GestioneEsercizi then validates it or turns it into XML,
 * and DataInterface.ModifyTable applies that XML. Aggiorna compares against dr, so Modifica must
 * have run first.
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
    // Gestione esercizi: date, consolidamento, chiusure e ultimi numeri dell'esercizio dell'ente
    // (entità GestioneEsercizi); da qui si apre anche l'esercizio successivo (AperturaNuovoAnno)
    public partial class FrmGestioneEsercizi : childForm
    {
        #region Dichiarazioni

        // l'esercizio in modifica, 0 per un nuovo esercizio
        private int mEsercizio;

        /// <summary>
        /// One instance serves Modifica, CaricaDataSedi and every write path, so each query and
        /// each ModifyTable call goes through it.
        /// </summary>
        private readonly DataInterface _dataInterface = new DataInterface();

        /// <summary>
        /// This is the row loaded by Modifica, which Aggiorna hands to generaXmlUpdate; it stays
        /// null for a new record.
        /// </summary>
        private DataRow dr;

        /// <summary>
        /// Field values keyed by name; impostaHashTableCampi rebuilds them before every validation
        /// or XML generation.
        /// </summary>
        private Hashtable item = new Hashtable();

        private readonly UtilitiesSupport utilitiesSupport = new UtilitiesSupport();

        #endregion

        #region Costruttore, Load

        public FrmGestioneEsercizi()
        {
            InitializeComponent();
            // The application-wide colour replaces the designer colour, and the grid background
            // follows it so the empty area of DgvSedi matches the form.
            BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
            DgvSedi.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            DgvSedi.BackgroundColor = BackColor;
        }

        private void FrmGestioneEsercizi_Load(object sender, EventArgs e)
        {
            // Only the mode "nuovo", in any case, changes the form here; any other mode leaves the
            // designer layout, with the year read-only and the opening section visible.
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
            mEsercizio = 0;
            // The designer makes the year read-only, but a new record needs it typed in; the
            // opening section is hidden because it starts from an existing year.
            esercizio.ReadOnly = false;
            lblApertura.Visible = false;
            DgvSedi.Visible = false;
            btnAperturaNuovoAnno.Visible = false;
        }

        public override bool Modifica(DataGridViewRow recordDaModificare)
        {
            // la prima colonna della lista "gestione esercizi" è Esercizio
            mEsercizio = Convert.ToInt32(recordDaModificare.Cells[0].Value);
            try
            {
                // Rows[0] throws when no row matches the year and ente; the catch below then
                // reports it and Modifica returns false, with dr left as it was.
                dr = _dataInterface.returnData("*", "EsercizioContabile", "Esercizio = @Esercizio and IdEnte = @IdEnte", "",
                    new Dictionary<string, object> { { "@Esercizio", mEsercizio }, { "@IdEnte", Convert.ToInt32(GlobalEnvironment.IdEnteSelezionato) } }).Rows[0];
                esercizio.Text = mEsercizio.ToString();
                dataapertura.Text = Data(dr["DataApertura"]);
                datachiusura.Text = Data(dr["DataChiusura"]);
                // Convert.ToBoolean throws on a DBNull flag, and that error also ends in the
                // catch.
                seconsolidato.Checked = Convert.ToBoolean(dr["SeConsolidato"]);
                dataconsolidamento.Text = Data(dr["DataConsolidamento"]);
                ultimomesechiuso.Text = dr["UltimoMeseChiuso"].ToString();
                ultimogiornochiuso.Text = Data(dr["UltimoGiornoChiuso"]);
                ultimoaccertamentoprovv.Text = dr["UltimoAccertamentoProvv"].ToString();
                ultimoaccertamentodef.Text = dr["UltimoAccertamentoDef"].ToString();
                ultimaliquidazioneentrata.Text = dr["UltimaLiquidazioneEntrata"].ToString();
                ultimareversale.Text = dr["UltimaReversale"].ToString();
                ultimoimpegnoprovv.Text = dr["UltimoImpegnoProvv"].ToString();
                ultimoimpegnodef.Text = dr["UltimoImpegnoDef"].ToString();
                ultimaliquidazioneuscita.Text = dr["UltimaLiquidazioneUscita"].ToString();
                ultimomandato.Text = dr["UltimoMandato"].ToString();
                // The label names the session year plus one, the same year
                // btnAperturaNuovoAnno_Click opens, rather than the year loaded into the form.
                lblApertura.Text = "Apertura esercizio " + (GlobalEnvironment.EsercizioSelezionato + 1) + " per gli enti selezionati";
                CaricaDataSedi();
            }
            catch (Exception exC)
            {
                var stringa = "Errore sql nel caricamento della tabella\r\n";
                MessageBox.Show(stringa + exC.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        private string Data(object valore)
        {
            // A null date becomes an empty string so the masked box stays blank; any other value
            // is formatted to fit the 00/00/0000 mask, e.g. 5 January 2024 becomes "05/01/2024".
            return valore == DBNull.Value ? "" : Convert.ToDateTime(valore).ToString("dd/MM/yyyy");
        }

        // gli enti dell'utente: la sede centrale è già selezionata
        private void CaricaDataSedi()
        {
            // Lists the entes linked to the logged-in user, sorted by name; SeSedeCentrale cast to
            // bit gives a boolean Seleziona column, shown as a check box and already ticked for
            // the central site.
            DgvSedi.DataSource = _dataInterface.returnData("Convert(bit,SeSedeCentrale) as Seleziona, Id,RagioneSociale", "DatiEnte inner join UtentiEnte on UtentiEnte.IdEnte = DatiEnte.Id", "UtentiEnte.IdUtente = @IdUtente", "RagioneSociale",
                new Dictionary<string, object> { { "@IdUtente", Program.idutente } });
            // Id stays in the grid, hidden, because the click handler reads it; the read-only name
            // leaves the check box as the only editable cell.
            DgvSedi.Columns["Id"].Visible = false;
            DgvSedi.Columns["RagioneSociale"].ReadOnly = true;
        }

        private void impostaHashTableCampi()
        {
            // Clearing first matters because Hashtable.Add throws on a duplicate key, and this
            // runs before each validation, insert, update and delete.
            item.Clear();
            item.Add("mEsercizio", mEsercizio.ToString());
            // setHashTableItem receives the form's Controls and its result replaces item.
            item = utilitiesSupport.setHashTableItem(item, Controls, false);
        }

        public override bool Salva()
        {
            // Nothing is written unless validation passes and the user confirms; the method
            // returns true on each path.
            if (ControlloDati())
                if (MessageBox.Show("Conferma salvataggio?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                    switch (Modalita.ToLower())
                    {
                        case "nuovo":
                            if (Insert())
                            {
                                // After a successful insert, an opener that is frmGrid reloads its
                                // "gestione esercizi" list and this form is disposed; a failed
                                // insert keeps the form open for correction.
                                if (OpenerForm.Name == "frmGrid") ((frmGrid) OpenerForm).AggiornaGrid("gestione esercizi");
                                Dispose();
                            }
                            return true;
                        case "modifica":
                            // Aggiorna depends on dr having been loaded by Modifica.
                            if (Aggiorna())
                            {
                                Dispose();
                                if (OpenerForm.Name == "frmGrid") ((frmGrid) OpenerForm).AggiornaGrid("gestione esercizi");
                            }
                            return true;
                    }

            return true;
        }

        private bool ControlloDati()
        {
            var esercizi = new GestioneEsercizi();
            impostaHashTableCampi();
            string messaggio;
            string controlname;
            bool warning;
            // On failure, controlname names the control to focus after the message; a name that
            // matches none of the form's top-level controls focuses nothing.
            if (esercizi.controlloDati(item, out messaggio, out controlname, out warning))
                return true;
            MessageBox.Show(messaggio, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            foreach (Control ctr in Controls)
                if (ctr.Name == controlname)
                    ctr.Focus();
            return false;
        }

        private bool Insert()
        {
            try
            {
                var esercizi = new GestioneEsercizi();
                impostaHashTableCampi();
                XDocument myXML;
                string sqlSTRING;
                // When generation fails, sqlSTRING carries the text shown to the user; when
                // ModifyTable returns false, the method returns false without a message of its
                // own.
                if (esercizi.generaXmlInsert(item, out myXML, out sqlSTRING))
                {
                    if (_dataInterface.ModifyTable(myXML, Program.idutente, "EsercizioContabile", false))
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
                var esercizi = new GestioneEsercizi();
                impostaHashTableCampi();
                XDocument myXML;
                string sqlSTRING;
                // dr, the row as it was loaded, goes to generaXmlUpdate together with the edited
                // values.
                if (esercizi.generaXmlUpdate(item, dr, out myXML, out sqlSTRING))
                {
                    if (_dataInterface.ModifyTable(myXML, Program.idutente, "EsercizioContabile", false))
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

        public override bool Elimina()
        {
            // Declining returns true; after confirmation the method returns false, and the opener
            // refresh and disposal happen only when ModifyTable succeeds.
            if (MessageBox.Show("Conferma eliminazione?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                var esercizi = new GestioneEsercizi();
                impostaHashTableCampi();
                XDocument myXML;
                string sqlSTRING;
                if (esercizi.generaXmlDelete(item, out myXML, out sqlSTRING))
                {
                    if (_dataInterface.ModifyTable(myXML, Program.idutente, "EsercizioContabile", false))
                    {
                        if (OpenerForm.Name == "frmGrid") ((frmGrid) OpenerForm).AggiornaGrid("gestione esercizi");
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
            // Opens topic 1013 of the application help file.
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, 1013.ToString());
        }

        public override void setToolBarButtons()
        {
            // Every toolbar item is disabled first, so only the ones enabled below stay active for
            // this form.
            foreach (ToolStripItem ctr in ((mdiForm) MdiParent).ToolStripPrincipale.Items) ctr.Enabled = false;

            // l'esercizio si corregge anche quando è chiuso o consolidato
            ((mdiForm) MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm) MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled =
                new LevelSecurityUser("gestione esercizi", Program.userRoles, true).UserEnable;
            ((mdiForm) MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm) MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled =
                new LevelSecurityUser("gestione esercizi", Program.userRoles, true).UserEnable;
            ((mdiForm) MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
            // Save, delete and year opening share the same rights check on "gestione esercizi".
            btnAperturaNuovoAnno.Enabled = new LevelSecurityUser("gestione esercizi", Program.userRoles, true).UserEnable;
        }

        #endregion

        #region Eventi

        // Apertura nuovo anno: copia l'esercizio della sessione nel successivo per gli enti
        // selezionati; il bilancio di previsione del nuovo anno (mese 0) va creato prima
        private void btnAperturaNuovoAnno_Click(object sender, EventArgs e)
        {
            List<string> sedi = new List<string>();
            // EndEdit commits a check box that is still being edited; without it, the last click
            // would not be seen by the loop below.
            DgvSedi.EndEdit();
            // Each ticked row becomes "Id#name" with the name trimmed, e.g. Id 3 and name "Sede A
            // " give "3#Sede A".
            foreach (DataGridViewRow row in DgvSedi.Rows)
                if (Convert.ToBoolean(row.Cells["Seleziona"].Value))
                    sedi.Add(row.Cells["Id"].Value + "#" + row.Cells["RagioneSociale"].Value.ToString().Trim());
            if (sedi.Count == 0)
            {
                MessageBox.Show("Selezionare almeno un ente", Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The new year is the session year plus one, whichever record is open.
            int nuovoEsercizio = GlobalEnvironment.EsercizioSelezionato + 1;
            if (MessageBox.Show("Conferma l'apertura dell'esercizio " + nuovoEsercizio + "?", "Conferma", MessageBoxButtons.YesNo) != DialogResult.Yes)
                return;

            Cursor = Cursors.WaitCursor;
            try
            {
                // CreaNuovoAnno receives all selected entes in one call; any exception it raises
                // is shown, and the finally block restores the cursor.
                AperturaNuovoAnno apertura = new AperturaNuovoAnno();
                apertura.Esercizio = nuovoEsercizio;
                apertura.UserId = Program.idutente;
                apertura.CreaNuovoAnno(sedi);
                MessageBox.Show("Apertura dell'esercizio " + nuovoEsercizio + " eseguita con successo", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Attenzione, apertura non possibile per il seguente errore di sistema : " + ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        #endregion
    }
}
