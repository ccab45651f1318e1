using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DataEntityThier;

namespace GarviZo
{
    /// <summary>
    /// Ricerca di un capitolo del bilancio (piano dei conti finanziario) dell'esercizio e dell'ente
    /// di accesso, per il mastro indicato dal chiamante. Chiusa la finestra, il chiamante legge
    /// Capitolo (mastro + codice, vuoto se non e' stato scelto nulla) e DescrizioneBreve.
    /// </summary>
    public partial class FrmRicercaBilancio : Form
    {
        #region VAR
        private DataInterface _dataInterface = new DataInterface();
        private int _esercizioContabile;
        private string _mastro = "";
        private string _capitolo = "";
        private string _descrizioneBreve = "";
        #endregion

        #region PROPRIETA
        public int EsercizioContabile
        {
            set { _esercizioContabile = value; }
        }
        /// <summary>
        /// Mastro dei capitoli proposti (E entrate, U uscite; vuoto tutti)
        /// </summary>
        public string Mastro
        {
            get { return _mastro; }
            set { _mastro = value ?? ""; }
        }
        public string Capitolo
        {
            get { return _capitolo; }
        }
        public string DescrizioneBreve
        {
            get { return _descrizioneBreve; }
        }
        #endregion

        public FrmRicercaBilancio()
        {
            InitializeComponent();
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
            _esercizioContabile = 0;
        }

        private int Esercizio
        {
            get { return _esercizioContabile != 0 ? _esercizioContabile : Program.annoAccesso; }
        }

        private void FrmRicercaBilancio_Load(object sender, EventArgs e)
        {
            CaricaPianoConti();
        }

        /// <summary>
        /// Costruisce l'albero del piano dei conti (mastro, titolo, categoria, capitolo,
        /// partitaria) con PianoContiFin.generateTreenode
        /// </summary>
        public void CaricaPianoConti()
        {
            try
            {
                treeViewPconti.Nodes.Clear();
                string where = "Esercizio = @Esercizio and IdEnte = @IdEnte";
                Dictionary<string, object> parametri = new Dictionary<string, object> { { "@Esercizio", Esercizio }, { "@IdEnte", Convert.ToInt32(Program.idEnteAccessoLogIn) } };
                if (_mastro.Trim() != "")
                {
                    where += " and Mastro = @Mastro";
                    parametri.Add("@Mastro", _mastro.Trim());
                }
                DataTable dt = _dataInterface.returnData("IdPianoContiFin, Mastro, Codice, DescrizioneBreve, Titolo, Categoria, Capitolo, Partitaria", "PianoContiFin", where, "Mastro, Codice", parametri);
                new PianoContiFin().generateTreenode(treeViewPconti, dt);
                if (treeViewPconti.Nodes.Count > 0)
                    treeViewPconti.Nodes[0].Expand();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore sql nel caricamento del piano dei conti\r\n" + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Cerca il primo capitolo il cui codice inizia con il testo digitato o la cui descrizione
        /// lo contiene e lo seleziona nell'albero; true se l'ha trovato.
        /// </summary>
        public bool Cerca()
        {
            try
            {
                if (ricerca.Text.Trim() == "")
                    return false;
                BilancioConsuntivo bil = new BilancioConsuntivo();
                bil.Esercizio = Esercizio;
                bil.IdEnte = Program.idEnteAccessoLogIn;
                bil.Mastro = _mastro;
                bil.GetPianoContiByPartialCodiceorDescription(ricerca.Text.Trim(), true);
                foreach (EntityCapitolo cap in bil.ListCapitoli)
                {
                    string nome = cap.Mastro.Trim() + ";" + cap.Titolo + ";" + cap.Categoria + ";" + cap.Capitolo + (cap.Partitaria != 0 ? ";" + cap.Partitaria : "");
                    TreeNode[] trovati = treeViewPconti.Nodes.Find(nome, true);
                    if (trovati.Length > 0)
                    {
                        treeViewPconti.SelectedNode = trovati[0];
                        trovati[0].EnsureVisible();
                        treeViewPconti.Focus();
                        return true;
                    }
                }
                MessageBox.Show("Nessun capitolo trovato", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore nella ricerca del capitolo\r\n" + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Sceglie il capitolo selezionato (solo capitoli e partitarie: titoli e categorie non si
        /// movimentano) e chiude la finestra
        /// </summary>
        public void Seleziona()
        {
            TreeNode node = treeViewPconti.SelectedNode;
            // il nome del nodo e' mastro;titolo;categoria;capitolo[;partitaria]
            if (node == null || node.Name.Split(';').Length < 4)
            {
                MessageBox.Show("Selezionare un capitolo", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // il testo del nodo e' "mastro+codice - descrizione breve"
            int sep = node.Text.IndexOf(" - ");
            _capitolo = node.Text.Substring(0, sep).Trim();
            _descrizioneBreve = node.Text.Substring(sep + 3).Trim();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCerca_Click(object sender, EventArgs e)
        {
            Cerca();
        }

        private void btnSeleziona_Click(object sender, EventArgs e)
        {
            Seleziona();
        }

        private void treeViewPconti_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            treeViewPconti.SelectedNode = e.Node;
            if (e.Node.Name.Split(';').Length >= 4)
                Seleziona();
        }

        private void FrmRicercaBilancio_KeyDown(object sender, KeyEventArgs e)
        {
            // Invio nel testo avvia la ricerca, nell'albero sceglie il capitolo
            if (e.KeyCode == Keys.Enter)
            {
                if (ricerca.Focused)
                    Cerca();
                else if (treeViewPconti.Focused)
                    Seleziona();
                e.Handled = true;
            }
            if (e.KeyCode == Keys.Escape)
                this.Close();
        }
    }
}
