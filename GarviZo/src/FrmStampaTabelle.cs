/*
 * Prints one of ten lookup tables as a Crystal Reports document. Edit fills the table list and,
 * only for the "administrator" role, the entity list; for other roles the entity controls are
 * hidden. Picking a table enables or locks the entity list. The button runs ControlloDati, then
 * Elabora, which loads the .rpt file for the chosen table. CreaCondizioni then builds the
 * StampaTabelle filters, and the extracted data is bound to the report and shown in a ReportViewer
 * window.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using CrystalDecisions.CrystalReports.Engine;
using System.Configuration;
using DataEntityThier;
using ReportThier;
// ReSharper disable All


namespace GarviZo
{
    public partial class FrmStampaTabelle : GarviZo.childForm
    {
        /// <summary>
        /// Used only by CaricaEnti to read the entities linked to the current user.
        /// </summary>
        DataInterface _dataInterface = new DataInterface();
        /// <summary>
        /// Written by Elabora from the chosen table and read afterwards by CreaCondizioni, so
        /// Elabora must set it before it builds the conditions.
        /// </summary>
        private string _numFunzione;
 
        public FrmStampaTabelle()
        {
            InitializeComponent();
            // Colore di sfondo del form
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
        }

        /// <summary>
        /// Returns false after showing the error when either list fails to load; both loaders
        /// rethrow their errors with a message prefix, and those are caught here.
        /// </summary>
        public override bool Edit()
        {
            try
            {
                CaricaFunzioni();
 
                // Only administrators get a filled entity list; for other roles cboEnti stays
                // empty, which sends CreaCondizioni to its login-entity branch.
                if (Program.userRoles == "administrator")
                {
                    CaricaEnti();
                }
                else
                {
                    lblEnti.Visible = false;
                    cboEnti.Visible = false;
                }
            }
            catch (Exception ex)
            {
                var messaggio = "Inizializzazione form" + Environment.NewLine;
                MessageBox.Show(messaggio + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
            }

            return true;
        }

        /// <summary>
        /// Binds a fixed list whose keys are the strings "0" to "10"; key "0" has an empty label
        /// and acts as the "nothing chosen" placeholder that ControlloDati rejects.
        /// </summary>
        private void CaricaFunzioni()
        {
            try
            {
                // Svuotatura della combobox
                cboFunzioni.DataSource = null;
                // The DataSource is cleared first, so that Items can be cleared and the list
                // rebound when the method runs again.
                cboFunzioni.Items.Clear();
                var listaFunzioni = new List<MyCollection>();
                listaFunzioni.Add(new MyCollection("0", ""));
                listaFunzioni.Add(new MyCollection("1", "CATEGORIE FORNITORI/CORRISPONDENTI"));
                listaFunzioni.Add(new MyCollection("2", "MODALITA' PAGAMENTO/RISCOSSIONE"));
                listaFunzioni.Add(new MyCollection("3", "CODICI RITENUTE FISCALI"));
                listaFunzioni.Add(new MyCollection("4", "CAUSALI 770/CU"));
                listaFunzioni.Add(new MyCollection("5", "CODIFICA DELIBERE"));
                listaFunzioni.Add(new MyCollection("6", "BANCHE"));
                listaFunzioni.Add(new MyCollection("7", "ALIQUOTE IVA"));
                listaFunzioni.Add(new MyCollection("8", "ALIQUOTE PERCENTUALE"));
                listaFunzioni.Add(new MyCollection("9", "ALIQUOTE RITENUTA FISCALE"));
                listaFunzioni.Add(new MyCollection("10", "CODICI CATASTALI"));
                cboFunzioni.DataSource = listaFunzioni;
                cboFunzioni.ValueMember = "getkey";
                cboFunzioni.DisplayMember = "getValue";
                cboFunzioni.Refresh();
                // Setting the index in code does not raise SelectionChangeCommitted, so the entity
                // list keeps the state CaricaEnti gave it.
                cboFunzioni.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                throw new Exception("Errore sql nel caricamento elenco funzioni:" + Environment.NewLine + ex.Message);
            }
        }
        /// <summary>
        /// Runs only on a user's choice. Keys "6" to "10" reset the entity list to its first entry
        /// ("Tutti", value 0) and lock it; the placeholder "0" restores the login entity; any other
        /// key leaves the current entity chosen but enabled.
        /// </summary>
        private void cboFunzioni_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (cboFunzioni.SelectedValue.ToString() == "6" || cboFunzioni.SelectedValue.ToString() == "7"
               || cboFunzioni.SelectedValue.ToString() == "8" || cboFunzioni.SelectedValue.ToString() == "9" || cboFunzioni.SelectedValue.ToString() == "10")
            {
                // The guard matters for non-administrators, whose entity list has no items, where
                // setting index 0 would throw.
                if (cboEnti.Items.Count > 0) cboEnti.SelectedIndex = 0;
                cboEnti.Enabled = false;
                cboEnti.Refresh();
            }
            else
            {
                if (cboFunzioni.SelectedValue.ToString() == "0")
                {
                    cboEnti.SelectedValue = Convert.ToInt32(Program.idEnteAccessoLogIn);
                }
                cboEnti.Enabled = true;
                cboEnti.Refresh();
            }

        }
        /// <summary>
        /// Reads Id and RagioneSociale from DatiEnte for entities linked to Program.idutente
        /// through UtentiEnte, ordered by name, and prepends a "Tutti" entry with key 0.
        /// </summary>
        private void CaricaEnti()
        {
            DataTable dt = new DataTable();

            try
            {
                // Carica lista enti disponibili
                dt = _dataInterface.returnData("Id, RagioneSociale", "DatiEnte",
                  "Id In (Select IdEnte From UtentiEnte Where IdUtente = '" + Program.idutente + "')", "RagioneSociale");

                // With no rows, the list is left empty, and CreaCondizioni then falls back to the
                // login entity as it does for non-administrators.
                if (dt.Rows.Count == 0) return;

                // Svuotatura della combobox
                cboEnti.DataSource = null;
                cboEnti.Items.Clear();
                var lista = new List<MyCollection>();
                lista.Add(new MyCollection((object)0, "Tutti"));
                foreach (DataRow row in dt.Rows)
                {
                    lista.Add(new MyCollection((object)row["Id"], row["RagioneSociale"].ToString().Trim()));
                }

                cboEnti.DataSource = lista;
                cboEnti.ValueMember = "getkey";
                cboEnti.DisplayMember = "getValue";
                cboEnti.Refresh();
                // Index 0 ("Tutti") is selected first, then replaced by the login entity when its
                // Id is in the list.
                cboEnti.SelectedIndex = 0;
                cboEnti.SelectedValue = Convert.ToInt32(Program.idEnteAccessoLogIn);
            }
            catch (Exception ex)
            {
                throw new Exception("Errore sql nel caricamento degli enti:" + Environment.NewLine + ex.Message);
            }

        }
        /// <summary>
        /// Only the placeholder is rejected; the other keys "1" to "10" each have a report in
        /// Elabora.
        /// </summary>
        private bool ControlloDati()
        {
            if (cboFunzioni.SelectedValue.ToString() == "0")
            {
                MessageBox.Show("Selezionare una tabella dal menù a tendina.", this.Text, MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        /// <summary>
        /// A filled entity list means the administrator path: the chosen entity (0 for "Tutti") and
        /// the user id are passed on. Otherwise only the login entity is set, and IdUtente is left
        /// untouched.
        /// </summary>
        private void CreaCondizioni(StampaTabelle lista)
        {
            // Si è in presenza di utente AMMINISTRATORE
            if (cboEnti.Items.Count != 0)
            {
                // Condizione per gli Enti
                lista.IdEnte = Convert.ToInt32(cboEnti.SelectedValue);
                // Condizione per gli Utenti presenti in ente
                lista.IdUtente = Program.idutente;
            }
            else
            {
                // Condizione per gli Enti
                lista.IdEnte = Convert.ToInt32(Program.idEnteAccessoLogIn);
            }
            lista.NumFunzione = _numFunzione;
        }


        private void btnElaborazione_Click(object sender, EventArgs e)
        {
            if (ControlloDati())
            {
                Elabora();
            }
        }
        /// <summary>
        /// Each key "1" to "10" sets _numFunzione to the same string and loads its own .rpt file
        /// from the folder in the app setting named Program.prefixTest followed by "PathReport".
        /// Any error is shown in a message box, and the cursor is restored in finally.
        /// </summary>
        private void Elabora()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                ReportDocument rptDoc = new ReportDocument();

                // --------------- Caricamento Report ----------------//
                switch (cboFunzioni.SelectedValue.ToString())
                {
                    case "1":
                        _numFunzione = "1";
                        rptDoc.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\TabCategorieFornCorrisp.rpt");
                        break;
                    case "2":
                        _numFunzione = "2";
                        rptDoc.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\TabModalitaPagRisc.rpt");
                        break;
                    case "3":
                        _numFunzione = "3";
                        rptDoc.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\TabRitenuteFiscali.rpt");
                        break;
                    case "4":
                        _numFunzione = "4";
                        rptDoc.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\TabCausali770CU.rpt");
                        break;
                    case "5":
                        _numFunzione = "5";
                        rptDoc.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\TabCodificaDelibere.rpt");
                        break;
                    case "6":
                        _numFunzione = "6";
                        rptDoc.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\TabBanche.rpt");
                        break;
                    case "7":
                        _numFunzione = "7";
                        rptDoc.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\TabAliquoteIVA.rpt");
                        break;
                    case "8":
                        _numFunzione = "8";
                        rptDoc.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\TabAliquotePercentuale.rpt");
                        break;
                    case "9":
                        _numFunzione = "9";
                        rptDoc.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\TabAliquoteRitenutaFiscale.rpt");
                        break;
                    case "10":
                        _numFunzione = "10";
                        rptDoc.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\TabBelfiore.rpt");
                        break;
                }
                // --------------- Fine Caricamento Report ----------------//

                // Istanzio la classe per l'estrazione
                var mExtrazione = new StampaTabelle(Program.dataSistemaAccesso);

                // ESTRAZIONE ----------
                CreaCondizioni(mExtrazione);

                // CreaCondizioni has to run first, because the extraction uses IdEnte, IdUtente
                // and NumFunzione set there.
                rptDoc.SetDataSource(mExtrazione.EstraiDati(false));

                var frm = new ReportViewer(rptDoc);
                frm.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Casts MdiParent to mdiForm, so the form must be open as a child of an mdiForm. Every
        /// toolbar item is disabled first, then only close, print and help are enabled again.
        /// </summary>
        public override void setToolBarButtons()
        {
            foreach (ToolStripItem item in ((mdiForm) MdiParent).ToolStripPrincipale.Items)
            {
                item.Enabled = false;
            }
            ((mdiForm) MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm) MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
            ((mdiForm) MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm) MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = false;
            ((mdiForm) MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;


            // The run button follows the UserEnable result of LevelSecurityUser for the "chiusura
            // mensile" label and the current role.
            var enabled1 = new LevelSecurityUser("chiusura mensile", Program.userRoles, true).UserEnable;

            btnElaborazione.Enabled = enabled1;


        }
    }
}
