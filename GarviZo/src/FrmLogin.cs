/*
 * Runs the login dialog. On load it fills the entity list and puts today's date in the date field.
 * Accedi then checks, in order: the user name, the password, the entity, the date, the credentials
 * through DataInterface, and whether the accounting year is open for that entity. Each failed
 * check shows a message and stops there. Only when every check passes does it write the session
 * into Program, copy it to GlobalEnvironment, and let the dialog close with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataEntityThier;

namespace GarviZo
{
    // Accesso al programma: utente, password, ente e data di lavoro; imposta la sessione in
    // Program e GlobalEnvironment
    public partial class FrmLogin : Form
    {
        private DataInterface _dataInterface = new DataInterface();
        private UtilitiesSupport utilitiesSupport = new UtilitiesSupport();

        public FrmLogin()
        {
            InitializeComponent();
            // The background colour is built from the three colour components held in Program.
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
        }

        private void FrmLogin_Load(object sender, EventArgs e)
        {
            try
            {
                // gli enti che hanno almeno un utente abilitato
                cboSedi.DataSource = new CaricaComboBox().CboSedi("");
                // The items returned by CboSedi expose getValue as the shown text and getKey as
                // the value; Accedi later reads that key through SelectedValue.
                cboSedi.DisplayMember = "getValue";
                cboSedi.ValueMember = "getKey";
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore nel caricamento degli enti\r\n" + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // This is outside the try, so the date is filled even if loading the entities fails;
            // the dd/MM/yyyy format fills the 00/00/0000 mask exactly.
            dataAccesso.Text = DateTime.Today.ToString("dd/MM/yyyy");
        }

        private void btnAccedi_Click(object sender, EventArgs e)
        {
            // On failure the form stays open, and Errore has already focused the field to correct.
            if (Accedi())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void btnAnnulla_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Always returns false, so each check in Accedi can stop with a single return of this
        /// call.
        /// </summary>
        private bool Errore(string messaggio, Control controllo)
        {
            MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            controllo.Focus();
            return false;
        }

        public bool Accedi()
        {
            if (utente.Text.Trim() == "")
                return Errore("Valorizzare il nome utente", utente);
            if (password.Text == "")
                return Errore("Valorizzare la password", password);
            // A value of "0" counts as no entity chosen, just like a null value.
            if (cboSedi.SelectedValue == null || cboSedi.SelectedValue.ToString() == "0")
                return Errore("Selezionare l'ente", cboSedi);
            if (!utilitiesSupport.IsDate(dataAccesso.Text, true))
                return Errore("Data di accesso mancante o errata", dataAccesso);

            string idEnte = cboSedi.SelectedValue.ToString();
            Guid idUtente;
            string ruoli;
            // la query esclude gli utenti bloccati e quelli non collegati all'ente
            if (!_dataInterface.isValidAccess(utente.Text.Trim(), password.Text, idEnte, out idUtente, out ruoli))
                return Errore("Utente o password errati, utente bloccato o non abilitato all'ente", password);

            DateTime dataSistema = Convert.ToDateTime(dataAccesso.Text);
            VerificaValiditàAnnoContabile anno = new VerificaValiditàAnnoContabile(dataSistema, idEnte);
            if (!anno.SeAnnoDisponibile)
                return Errore("Esercizio contabile " + dataSistema.Year + " non disponibile per l'ente", dataAccesso);

            new SetLevelSecurityUserbyFunction(idUtente);

            // Program is written only after every check has passed, so a failed login leaves the
            // earlier session values as they were.
            Program.idutente = idUtente;
            Program.userRoles = ruoli;
            Program.idEnteAccessoLogIn = idEnte;
            Program.denominazioneSede = cboSedi.Text;
            Program.dataSistemaAccesso = dataSistema;
            Program.annoAccesso = dataSistema.Year;
            Program.meseAperto = anno.MeseAperto;
            // anno consolidato o chiuso, mese o giorno gia' chiusi: consultazione senza emissioni
            Program.seAnnoSolaLettura = anno.SeAnnoConsolidatoChiuso || anno.SeMeseChiuso || anno.SeGiornoChiuso;

            GlobalEnvironment.IdEnteSelezionato = Program.idEnteAccessoLogIn;
            GlobalEnvironment.EsercizioSelezionato = Program.annoAccesso;
            GlobalEnvironment.SeAnnoSolaLettura = Program.seAnnoSolaLettura;
            GlobalEnvironment.UserRole = Program.userRoles;
            // Program.collegamTiIscritti is not set in this method; whatever value it already
            // holds is copied.
            GlobalEnvironment.CollegamTiIscritti = Program.collegamTiIscritti;
            GlobalEnvironment.DataAccesso = Program.dataSistemaAccesso;

            // A read-only year still logs in and returns true; the user is only informed.
            if (Program.seAnnoSolaLettura)
                MessageBox.Show("Anno o mese chiuso: l'accesso e' in sola lettura", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return true;
        }
    }
}
