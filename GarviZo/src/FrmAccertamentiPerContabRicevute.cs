/*
 * Edits one RiferimentoPeriodiContabIscritti row, which links a year range to an accertamento
 * picked from a grid. In "nuovo" mode the user types the two years and presses search;
 * CaricaAccertamenti fills DgvDett; a double-click copies the chosen row's id, esercizio and
 * numero into the read-only fields. Modifica fills the form from an existing grid row, shows only
 * its accertamento and locks the search. Salva and Elimina validate, rebuild the shared `item`
 * Hashtable, have Tabelle build an XML document and apply it through DataInterface.ModifyTable,
 * then refresh the opener grid and dispose the form. The fields mId and mIdAccImp carry the keys
 * between these steps.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using DataEntityThier;

namespace GarviZo
{
    public partial class FrmAccertamentiPerContabRicevute : childForm
    {
        int mId;                            // id della tabella RiferimentoPeriodiContabIscritti
        /// <summary>
        /// Set to 0 by each search and by impostaCampi in "nuovo" mode, filled by a double-click on
        /// the grid or by Modifica, and sent as the "mIdAccImp" key on save and delete.
        /// </summary>
        int mIdAccImp;                      // id della tabella AccertamentiImpegni
        /// <summary>
        /// Handed to generaXmlUpdate by Aggiorna as the row being updated.
        /// </summary>
        DataRow dr;
                                            //crea l'oggetto datainterface   
        readonly DataInterface _dataInterface = new DataInterface();
        /// <summary>
        /// Rebuilt by impostaHashTableCampi before every validation, insert, update and delete, so
        /// it holds only the current operation's keys.
        /// </summary>
        Hashtable item = new Hashtable();
        readonly UtilitiesSupport utilitiesSupport = new UtilitiesSupport();

        public FrmAccertamentiPerContabRicevute()
        {
            InitializeComponent();
            
            // Replaces the designer's background with the colour components held in Program.
            BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
        }

        private void FrmFrmAccertamentiPerContabRicevute_Load(object sender, EventArgs e)
        {
            // Only "nuovo" (any letter case) does setup here; for edits Modifica is called on the
            // form with the row to load.
            if (Modalita != String.Empty) // sto in un nuovo o in un modifica
            {
                switch (Modalita.ToLower())
                {
                    case "nuovo":
                        Nuovo();
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// In "nuovo" the ids start at 0; any other mode disables the search button and keeps the
        /// accertamento fields read-only, so the linked accertamento cannot be swapped during an
        /// edit.
        /// </summary>
        private void impostaCampi()
        {
            if (Modalita == "nuovo")
            {
                mId = 0;
                mIdAccImp = 0;
            }
            else
            {
                btnRicerca.Enabled = false;
                btnRicerca.TabStop = false;
                EsercizioAcc.ReadOnly = true;
                NumeroAcc.ReadOnly = true;
            }
        }

        public void Nuovo()
        {
            impostaCampi();
        }

        /// <summary>
        /// impostaCampi runs first so the ids read next are not reset afterwards. The two
        /// Convert.ToInt32 calls sit outside the try, so a failure there goes to the caller instead
        /// of showing the message and returning false.
        /// </summary>
        public override bool Modifica(DataGridViewRow recordDaModificare)
        {
            impostaCampi();
            mId = Convert.ToInt32(recordDaModificare.Cells["Id"].Value);
            mIdAccImp = Convert.ToInt32(recordDaModificare.Cells["IdAccImp"].Value); 
            try
            {
                AnnoRifDal.Text     = recordDaModificare.Cells["AnnoDa"].Value.ToString();
                AnnoRifAl.Text      = recordDaModificare.Cells["AnnoA"].Value.ToString();
                EsercizioAcc.Text   = recordDaModificare.Cells["Esercizio"].Value.ToString();
                NumeroAcc.Text      = recordDaModificare.Cells["Numero"].Value.ToString();
                // Outside "nuovo", CaricaAccertamenti filters by mIdAccImp, so it must be set (as
                // above) before this call.
                CaricaAccertamenti();
                AnnoRifDal.Focus();
            }
            catch (Exception exc)
            {     
                const string msgErr = "Errore sql nel caricamento della tabella\r\n";
                MessageBox.Show(msgErr + exc.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
            }

            return true;

        }

        private void AnnoRifDal_TextChanged(object sender, EventArgs e)
        {
            // The mask allows four digits, so a length of 4 means a complete year and focus jumps
            // to the "al" field.
            if (AnnoRifDal.Text.Length == 4)
            {
                AnnoRifAl.Focus();
            }
        }

        private void AnnoRifAl_TextChanged(object sender, EventArgs e)
        {
            // Only in "nuovo", because the search button is disabled in every other mode.
            if (Modalita == "nuovo")
            {
                if (AnnoRifAl.Text.Length == 4)
                {
                    btnRicerca.Focus();
                }
            }
        }


        private void btnRicerca_Click(object sender, EventArgs e)
        {
            // Validates with TipoElab "Ricerca"; if that fails the previous selection is kept.
            if (!ControlloDati(true)) return;
            // Clears the earlier pick so a save after a new search cannot keep an accertamento
            // from the old result.
            mIdAccImp = 0;
            EsercizioAcc.Text = "";
            NumeroAcc.Text = "";
            CaricaAccertamenti();
        }

        private void CaricaAccertamenti()
        {
            DataTable NewDataTable = new DataTable();
            try
            {
                // Rimanenza is a correlated subquery summing RimanenzaCompetenza over the
                // accertamento's detail rows; the grid code below depends on these column names.
                const string fields = "IdAccImp, Esercizio, Numero, DataEmissione, (Select Sum(RimanenzaCompetenza) From DettaglioAccertamentiImpegni Where AccertamentiImpegni.IdAccImp = DettaglioAccertamentiImpegni.IdAccImp) As Rimanenza";

                string criteri;
                if (Modalita == "nuovo")
                {
                    // Keeps accertamenti of the logged-in ente with TipoMovimento 'A', Esercizio
                    // not before the "al" year, at least one detail row linked to the piano conti
                    // of the access year, and a positive summed remainder. int.Parse fails on an
                    // empty or non-numeric "al" field and ends in the catch below.
                    criteri = String.Concat("IdEnte = ", Program.idEnteAccessoLogIn, " And Esercizio >= ", int.Parse(AnnoRifAl.Text.Trim()), " And TipoMovimento = 'A' And AccertamentiImpegni.IdAccImp In (Select IdAccImp From DettaglioAccertamentiImpegni Inner Join PianoContiEsercizioAccImp On DettaglioAccertamentiImpegni.IdDettAccImp = PianoContiEsercizioAccImp.IdDettAccImp Where PianoContiEsercizioAccImp.Esercizio = ", Program.annoAccesso,") And(Select Sum(RimanenzaCompetenza) From DettaglioAccertamentiImpegni Where AccertamentiImpegni.IdAccImp = DettaglioAccertamentiImpegni.IdAccImp) > 0 ");
                }
                else
                {
                    // In edit mode the grid shows just the linked accertamento.
                    criteri = String.Concat("AccertamentiImpegni.IdAccImp = ", mIdAccImp);
                }
                // Rows come ordered by Esercizio, then Numero.
                NewDataTable = _dataInterface.returnData(fields, "AccertamentiImpegni", criteri, "Esercizio, Numero");
                DgvDett.DataSource = NewDataTable;
                // ImpostaGrid looks columns up by name, so it must run after the DataSource is
                // set.
                ImpostaGrid();
            }
            catch (Exception exc)
            {
                const string msg = "Errore sql nel caricamento elenco accertamenti\r\n";
                MessageBox.Show(msg + exc.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            
        }

        private void ImpostaGrid()
        {
            // The id stays in the grid, hidden, because the double-click handler reads it back.
            DgvDett.Columns["IdAccImp"].Visible = false;
            DgvDett.Columns["Esercizio"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["Numero"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["DataEmissione"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["Rimanenza"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopRight;
            DgvDett.Columns["Esercizio"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["Numero"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["DataEmissione"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["Rimanenza"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopRight;
            DgvDett.Columns["Rimanenza"].Width = 80;
            DgvDett.Columns["Rimanenza"].DefaultCellStyle.Format = "###,##0.#0";
            DgvDett.ColumnHeadersDefaultCellStyle.Font = new Font("Cambria", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            DgvDett.Refresh();
        }

        private void DgvDett_DoubleClick(object sender, EventArgs e)
        {
            // In edit mode the accertamento cannot be changed.
            if (Modalita == "modifica") return;
            int riga = 0;
            // A double-click on a cell may leave no row selected; the current row is then selected
            // so the check below can pass.
            if (DgvDett.SelectedRows.Count == 0)
            {
                if (DgvDett.CurrentRow != null)
                {
                    DgvDett.Rows[DgvDett.CurrentRow.Index].Selected = true;
                }
            }
            if (DgvDett.SelectedRows.Count > 0)
            {
                // riga is one-based and is turned back into an index below: current index 2 gives
                // riga 3 and reads Rows[2].
                riga = DgvDett.CurrentRow.Index + 1;
                mIdAccImp = Convert.ToInt32(DgvDett.Rows[riga - 1].Cells["IdAccImp"].Value);
                EsercizioAcc.Text = DgvDett.Rows[riga - 1].Cells["Esercizio"].Value.ToString();
                NumeroAcc.Text = DgvDett.Rows[riga - 1].Cells["Numero"].Value.ToString();
            }
            else
            {
                MessageBox.Show(@"Nessuna riga selezionata !", Text.ToUpper(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Clears `item`, sets TipoElab to "Ricerca" or "Transazione", the table name and both ids
        /// as strings, then lets setHashTableItem add the values from the form's controls.
        /// </summary>
        private void impostaHashTableCampi(bool Ricerca = false)
        {
            item.Clear();
            if (Ricerca) item.Add("TipoElab", "Ricerca");
            else item.Add("TipoElab", "Transazione");
            item.Add("tabella", "RiferimentoPeriodiContabIscritti");
            item.Add("mId", mId.ToString());
            item.Add("mIdAccImp", mIdAccImp.ToString());
            
            item = utilitiesSupport.setHashTableItem(item, Controls, false);
        }

        private bool ControlloDati(bool Ricerca = false)
        {
            var tabella = new Tabelle(); //crea l'oggetto tabella
            impostaHashTableCampi(Ricerca);
            // controlla i dati TextBox e di tipo Combo
            if (tabella.controlloDati(item, out var strMessage, out var strControlloFocus, out _))
            {
                return true;
            }
            MessageBox.Show(strMessage, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            //ritorno il controllo al campo errato in caso di errore
            foreach (Control ct in Controls)
            {
                if (ct.Name == strControlloFocus)
                {
                    ct.Focus();
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true on every path, including failed validation, a declined confirmation or a
        /// failed write.
        /// </summary>
        public override bool Salva()
        {
            if (ControlloDati())
            {
                if (MessageBox.Show("Conferma salvataggio?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    switch (Modalita.ToLower())
                    {
                        case "nuovo":
                            // On success the opener grid is refreshed first and then the form is
                            // disposed; the "modifica" branch disposes first and refreshes after.
                            // The cast to frmGrid happens only when the opener's Name is
                            // "frmGrid".
                            if (Insert()) // nuovo inserimento avvenuto con successo
                            {
                                if (OpenerForm.Name == "frmGrid") ((frmGrid)OpenerForm).AggiornaGrid("accertamenti per contab. ricevute");
                                Dispose();//esco dal form
                            }
                            return true;
                        case "modifica":
                            if (Aggiorna())
                            {
                                Dispose();//esco dal form
                                if (OpenerForm.Name == "frmGrid") ((frmGrid)OpenerForm).AggiornaGrid("accertamenti per contab. ricevute");
                            }
                            return true;                            
                        default:
                            break;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Metodo di inserimento di un nuovo record
        /// </summary>
        /// <returns></returns>
        private bool Insert()
        {
            try
            {
                var tbl = new Tabelle(); //crea l'oggetto tabella
                impostaHashTableCampi();
                // verifica i dati e crea il documento xml
                if (tbl.generaXmlInsert(item, out var xmldoc, out var strWarning))
                {
                    // A false result from ModifyTable returns false without any message shown
                    // here.
                    if (_dataInterface.ModifyTable(xmldoc, Program.idutente, "RiferimentoPeriodiContabIscritti", false))
                    {
                        return true;
                    }
                }
                else MessageBox.Show(strWarning, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;

            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Inserimento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Metodo di aggiornamento di un record gia esistente
        /// </summary>
        /// <returns></returns>
        private bool Aggiorna()
        {
            try
            {
                var tbl = new Tabelle(); //crea l'oggetto tabella
                impostaHashTableCampi();
                // verifica i dati e crea il documento xml
                if (tbl.generaXmlUpdate(item, dr, out var xmldoc, out var strWarning))
                {
                    if (_dataInterface.ModifyTable(xmldoc, Program.idutente, "RiferimentoPeriodiContabIscritti", false))
                    {
                        return true;
                    }
                }
                else MessageBox.Show(strWarning, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;

            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Aggiornamento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Metodo di eliminazione di un record gia esistente
        /// </summary>
        public override bool Elimina()
        {
            try
            {
                // Returns true only when the user declines; after an attempted delete it returns
                // false whether or not the delete succeeded.
                if (MessageBox.Show("Conferma eliminazione?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    var tabella = new Tabelle();
                    // Must run before the flag key is added, because impostaHashTableCampi clears
                    // `item`.
                    impostaHashTableCampi();
                    // "1" when no other RiferimentoPeriodiContabIscritti row refers to this
                    // accertamento, "0" otherwise.
                    if (AggiornaFlagAccertamenti()) item.Add("AggiornaFlagAcc", "1");
                    else item.Add("AggiornaFlagAcc", "0");
                    // verifica i dati e crea il documento xml
                    if (tabella.generaXmlDelete(item, out var xmldoc, out var strWarning))
                    {
                        if (_dataInterface.ModifyTable(xmldoc, Program.idutente, "RiferimentoPeriodiContabIscritti", false))
                        {
                            if (OpenerForm.Name == "frmGrid") ((frmGrid)OpenerForm).AggiornaGrid("accertamenti per contab. ricevute");
                            Dispose();
                        }
                    }
                    else MessageBox.Show(strWarning, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                return true;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Eliminazione dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        private bool AggiornaFlagAccertamenti()
        {
            try
            {
                var dTable = new DataTable();
                // Looks for other rows with the same accertamento, skipping this record: with
                // mIdAccImp 7 and mId 3, rows with IdAccImp 7 and Id 3 only give an empty table
                // and true.
                var criteri = string.Concat("IdAccImp = ", mIdAccImp, " And Id <> ", mId);
                dTable = _dataInterface.returnData("*", "RiferimentoPeriodiContabIscritti", criteri, "");
                if (dTable.Rows.Count == 0) return true;
                return false;

            }
            catch (Exception exc)
            {
                // The wrapped error reaches the catch in Elimina, which shows it.
                throw new Exception("Errore nel controllo presenza in archivio dell'accertamento per altri range di anni" + exc.Message);
            }
        }
        
        public override void HelpTopic()
        {
            // Fixed topic id opened in Program.helpfile.
            const int pagineaiuto = 1002;
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, pagineaiuto.ToString());
        }
        
        public override void setToolBarButtons()
        {
            // disabilita tutti i pulsanti
            foreach (ToolStripItem tsi in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
            {
                tsi.Enabled = false;
            }

            // abilita i pulsanti
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true; // chiudi
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = new LevelSecurityUser("accertamenti per contab ricevute", Program.userRoles, false).UserEnable;// salva
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true; // stampa
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = new LevelSecurityUser("accertamenti per contab ricevute", Program.userRoles, false).UserEnable;//cancella
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true; // aiuto
        }
    }
}
