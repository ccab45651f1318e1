/*
 * Lets the user create next year's budget for a chosen set of sites. Edit runs first: it blocks
 * read-only years, sets the year to the access year plus one, fills the mode list, and loads the
 * sites grid. The grid lists the current user's sites that have no month-1 accounting data for
 * that year. Double-click and the "all sites" checkbox flip the first column, Seleziona. The
 * button re-checks the ticked rows with ControlloValidità, asks for confirmation, and then calls
 * CreazioneBilancioPreventivo once for each ticked row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using DataEntityThier;

namespace GarviZo
{
    public partial class FrmCreazionePreventivo : childForm
    {
        private Button btnElaborazione;
        private Label label1;
        private GroupBox groupBox1;
        private CheckBox ckSediTutte;
        private Label label3;
        private TextBox esercizio;
        private DataGridView DgvSedi;
        private Label label2;
        private ComboBox cboModalità;
        /// <summary>
        /// Shared data-access object, used by both CaricaDataSedi and ControlloValidità to run
        /// their queries.
        /// </summary>
        private DataInterface _dataInterface = new DataInterface(); 

        public FrmCreazionePreventivo()
        {
            InitializeComponent();
            this.BackColor = System.Drawing.Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
            DgvSedi.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            // Set after the form colour above, so the grid background matches the colour taken
            // from Program.
            DgvSedi.BackgroundColor = this.BackColor;                
        }

        /// <summary>
        /// Returns false after showing a message if the year is read-only or any setup step throws.
        /// CaricaDataSedi handles its own errors, so a failed grid load still returns true.
        /// </summary>
        public override bool Edit()
        {
            try
            {
            if (Program.seAnnoSolaLettura) throw new Exception("Per eseguire la creazione accedere con l'ultimo mese aperto");
            // For example, an access year of 2023 gives 2024. This must come before
            // CaricaDataSedi, whose query parses esercizio.Text.
            esercizio.Text = (Program.annoAccesso + 1).ToString();                
            // WinForms refuses Items.Clear while a DataSource is bound, so the binding is removed
            // first.
            cboModalità.DataSource = null;
            cboModalità.Items.Clear();
            List<MyCollection> mod = new List<MyCollection>();
            mod.Add(new MyCollection("P", "Dal bilancio di previsione dell'esercizio corrente"));
            mod.Add(new MyCollection("C", "Dal consuntivo del mese corrente "));
            cboModalità.DataSource = mod;
            // With "getkey" as ValueMember, SelectedValue becomes the key "P" or "C". The click
            // handler reads that key as ModCreazione.
            cboModalità.ValueMember = "getkey";
            cboModalità.DisplayMember = "getValue";
            cboModalità.Refresh();
            cboModalità.SelectedIndex = 0;
            CaricaDataSedi();
            }
            catch (Exception ee)
            {
                string mess = "\r\n";
                MessageBox.Show(mess + ee.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally { }
            return true;                         
        }

        public override void setToolBarButtons()
        {            
            // Disables every toolbar item, then re-enables close, print and help. The cast assumes
            // MdiParent is an mdiForm.
            foreach (ToolStripItem lstBotton in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
            {
                lstBotton.Enabled = false;
            }
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;  
            // The start button stays usable only if the user's roles pass the LevelSecurityUser
            // check.
            btnElaborazione.Enabled = new DataEntityThier.LevelSecurityUser("chiusura mensile", Program.userRoles, true).UserEnable;
        }

        private void CaricaDataSedi()
        {
            try
            {
                //carico le seli possibili
                string conidpatFin = " And Not Exists "+
                "(Select TOP 1 * From DatiContabiliFin "+
                "inner Join PianoContiFin On DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin " +
                "Where DatiContabiliFin.Esercizio = " + Convert.ToInt32(esercizio.Text) + " And Mese = 1 and DatiEnte.Id = PianoContiFin.IdEnte)";


                // Seleziona starts from SeSedeCentrale converted to bit, so the central site comes
                // up pre-ticked. Single quotes in the user id are doubled before the id is placed
                // in the filter.
                DataTable dt = _dataInterface.returnData("Convert(bit,SeSedeCentrale) as Seleziona, Id,RagioneSociale, SeSedeCentrale as SedeCentrale", "DatiEnte inner join UtentiEnte on UtentiEnte.IdEnte = DatiEnte.Id", "UtentiEnte.IdUtente = '" + Program.idutente.ToString().Replace("'", "''") + "'" + conidpatFin, "");
                DgvSedi.DataSource = dt;
                // Column 1 is Id, from the order of the select list. It is hidden but still read
                // by name when checking and creating.
                DgvSedi.Columns[1].Visible = false;
                DgvSedi.Refresh();
            }
            catch (Exception ee)
            {
                string mess = "Errore sql nel caricamento tabella Sedi\r\n";
                MessageBox.Show(mess + ee.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Returns an empty string when no ticked row has month-1 data for the year. At click time
        /// it repeats, row by row, the test the grid filter applied at load. The first conflict
        /// throws, and the catch turns it into the prefixed warning message, so only that site is
        /// named.
        /// </summary>
        public string ControlloValidità()
        {
            try
            {
                //verifico se è già esistente un bilancio di previsione.
                foreach (DataGridViewRow row in DgvSedi.Rows)
                {
                    if (Convert.ToBoolean(row.Cells["Seleziona"].Value))
                    {
                        DataTable conto = _dataInterface.returnData("TOP 1 *", "DatiContabiliFin inner Join PianoContiFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin", "DatiContabiliFin.Esercizio =" + Convert.ToInt32(esercizio.Text) + " and Mese = 1 and IdEnte = " + Convert.ToInt64(row.Cells["Id"].Value), "");
                        if (conto.Rows.Count > 0)
                            throw new Exception("(" + row.Cells["RagioneSociale"].Value.ToString().Trim() + ") - esiste già il consuntivo per l'esercizio selezionato");
                    }
                }

                return "";

            }
            catch (Exception ee)
            {
                return "Attenzione, creazione del preventivo non possibile per il seguente errore di sistema : " + ee.Message;
            }
        }

        /// <summary>
        /// If no row is ticked, both loops do nothing and the success message still appears.
        /// </summary>
        private void btnElaborazione_Click(object sender, EventArgs e)
        {
            string par = ControlloValidità();
            if (par != "")
            {
                MessageBox.Show(par, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (MessageBox.Show("ATTENZIONE!!! Se già esiste un preventivo questo sarà distrutto e ricreato.... Conferma l'elaborazione?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                string report = "";
                try
                {
                    this.Cursor = Cursors.WaitCursor;                    
                    // A single instance is reused. Every property is overwritten for each ticked
                    // row before CreazioneBilancioPreventivo is called.
                    DataEntityThier.BilancioPreventivo _bilanciopreventivo = new BilancioPreventivo();
                    foreach (DataGridViewRow row in DgvSedi.Rows)
                    {
                        if (Convert.ToBoolean(row.Cells["Seleziona"].Value))
                        {
                            // Holds the name of the site being processed, so the error message
                            // names the site whose creation threw. Earlier sites have already been
                            // passed on, and the loop stops at the failing one.
                            report = row.Cells["RagioneSociale"].Value.ToString();
                            _bilanciopreventivo.Esercizio = Convert.ToInt32(esercizio.Text);
                            _bilanciopreventivo.IdEnte = row.Cells["Id"].Value.ToString();
                            _bilanciopreventivo.UserId = Program.idutente;
                            _bilanciopreventivo.ModCreazione = cboModalità.SelectedValue.ToString().Trim();
                            _bilanciopreventivo.MeseCorrente = Program.meseAperto.ToString();
                            _bilanciopreventivo.CreazioneBilancioPreventivo();
                            
                        }
                    }
                    MessageBox.Show("Creazione del preventivo eseguita con successo", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                catch (Exception ee)
                {
                    MessageBox.Show("(" + report + ") Attenzione, creazione del preventivo non possibile per il seguente errore di sistema : " + ee.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                finally { this.Cursor = Cursors.Default; }
            }
        }

        private void DgvSedi_DoubleClick(object sender, EventArgs e)
        {
            // The grid is read-only, so ticking happens here. If nothing is selected, the current
            // row is selected first, and then its column-0 value is flipped.
            if (DgvSedi.SelectedRows.Count == 0)
                if (DgvSedi.CurrentRow != null)
                {
                    //set the cell in the grid to the current row
                    DgvSedi.Rows[DgvSedi.CurrentRow.Index].Selected = true;
                }

            if (DgvSedi.SelectedRows.Count > 0)
                DgvSedi[0, DgvSedi.CurrentRow.Index].Value = !Convert.ToBoolean(DgvSedi[0, DgvSedi.CurrentRow.Index].Value);
        }

        private void ckSediTutte_CheckedChanged(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // Ticks or unticks every row's first column. Unticking also clears the central site
            // that was pre-ticked at load.
            if (ckSediTutte.Checked)
            {
                foreach (DataGridViewRow row in DgvSedi.Rows)
                {
                    row.Cells[0].Value = true;
                }
            }
            else
            {
                foreach (var row in DgvSedi.Rows)
                {
                    ((DataGridViewRow)row).Cells[0].Value = false;
                }
            }
            this.Cursor = Cursors.Default;     
        }
       
    }
}
