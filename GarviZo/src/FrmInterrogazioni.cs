/*
 * Lets a user search accounting movements of many types (accertamenti, impegni, reversali,
 * mandati, their provisional and storno forms), browse the results as a tree of linked movements,
 * and inspect one movement's header, detail lines and totals. A search runs in a fixed order.
 * ControlloDati validates the panel and resolves chapter and supplier ids, ImpostaFiltri turns the
 * panel into a SQL condition, and CaricaDati queries the table chosen by ImpostaDati and hands the
 * rows to generateTreenode. Each tree node's Name packs semicolon-separated ids. Selecting a node
 * parses that Name, and CaricaMovimento then fills the detail panel through CaricaDettaglio,
 * ImpostaGrid and AggiornaRiepilogoMovimento. The fields _idTipoMovim, _tabella, _nomeId,
 * _descMovim and _ColorCorrente carry state between these steps, so ImpostaDati must run for the
 * current type before any query that reads them.
 */
using System;
using System.Windows.Forms;
using DataEntityThier;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;

namespace GarviZo
{
    public class FrmInterrogazioni : GarviZo.childForm
    {
        /// <summary>
        /// Single data access object used by every query in the form; each call passes a column
        /// list, a table expression, a condition and a sort column, in that order.
        /// </summary>
        protected DataInterface _dataInterface = new DataInterface();
        /// <summary>
        /// Helper used here for the date checks in ControlloDati and the euro rounding in
        /// AggiornaRiepilogoMovimento.
        /// </summary>
        UtilitiesSupport utilitiesSupport = new UtilitiesSupport();
        BilancioConsuntivo recPconti = new BilancioConsuntivo();
        /// <summary>
        /// Id of the movement whose detail is shown, taken from the first field of the selected
        /// node's Name; CaricaMovimento uses it as the key filter and btnStampa_Click passes it to
        /// the print form.
        /// </summary>
        string _idTestaMovim = "";
        /// <summary>
        /// Current movement type code. CaricaDati sets it from the combo, but
        /// treeViewPconti_AfterSelect overwrites it with the third field of the clicked node's
        /// Name. After clicking a mandato listed under an impegno it therefore holds "M" even
        /// though the search was for "I".
        /// </summary>
        string _idTipoMovim = "";
        /// <summary>
        /// Description, table and id column of the current type; ImpostaDati always assigns all
        /// three together, so they stay consistent with each other.
        /// </summary>
        string _descMovim = "";
        string _tabella = "";
        string _nomeId = "";
        /// <summary>
        /// IdPianoContiFin resolved by ControlloDati for the typed chapter; Capitolo_TextChanged
        /// empties it, so the filter can only use a value validated against the current text.
        /// </summary>
        string _idCapitolo = "";
        /// <summary>
        /// IdFornCorrisp resolved by ControlloDati; CodRicFornRicerca_TextChanged empties it, so a
        /// stale supplier id is never added to the filter after the code is edited.
        /// </summary>
        string _idFornCorrisp = "";
        /// <summary>
        /// Layout currently applied by ImpostaCampiAfterClickNode, either "III" or "AAA". It starts
        /// as "III" because the designer places the summary fields in the full
        /// imponibile/percentuale/IVA/spese arrangement, and it keeps the 270-pixel shift from
        /// being applied twice in a row.
        /// </summary>
        string _tipologiaMovPrec = "III";

        /// <summary>
        /// Colours used for tree nodes and for the strip under the detail panel, one per movement
        /// category. The ritenuta colour is also read back in treeViewPconti_AfterSelect to tell
        /// withholding nodes apart, so two categories must not share a colour.
        /// </summary>
        private System.Drawing.Color _ColorAccImp = Color.Blue;
        private System.Drawing.Color _ColorRevMan = Color.DarkViolet;
        private System.Drawing.Color _ColorStorni = Color.Red;
        private System.Drawing.Color _ColorRitenF = Color.DarkCyan;
        /// <summary>
        /// Colour of the movement currently being loaded. CaricaDati and CaricaMovimento set it per
        /// category, and CaricaDettaglio paints it on pnlColorTipoMov.
        /// </summary>
        private System.Drawing.Color _ColorCorrente = Color.Black;

        /// <summary>
        /// Last node handled by treeViewPconti_AfterSelect.
        /// </summary>
        private TreeNode _nodeCurrent;

        private Label label4;
        private TreeView treeViewPconti;
        private Panel pnlRicerca;
        private MaskedTextBox DataEmissDal;
        private Label label2;
        private ComboBox cboTipoMovimento;
        private Label label10;
        private MaskedTextBox DataEmissAl;
        private Label label11;
        private MaskedTextBox AnnoCompRicerca;
        private Label label12;
        private MaskedTextBox NumeroDal;
        private Label lblNumero;
        private MaskedTextBox NumeroAl;
        private Label label13;
        private TextBox Capitolo;
        private Label lblCapitolo;
        private ComboBox cboTipoDeliberaRicerca;
        private Label label14;
        private MaskedTextBox DataDeliberaRicerca;
        private Button btnLoadFornitori;
        private Label lblFornitoreRicerca;
        private TextBox CodRicFornRicerca;
        private TextBox DescFornitoreRicerca;
        private Button btnElabora;
        private Panel pnlDettaglio;
        private Label lblDettaglioMovim;
        private Label label5;
        private TextBox TipoMovim;
        private MaskedTextBox numero;
        private Label label1;
        private Label label6;
        private MaskedTextBox esercizio;
        private Label label7;
        private MaskedTextBox dataemiss;
        private Label label8;
        private MaskedTextBox dataemissRR;
        private Label lblDataEmissRR;
        private Label lblCognome;
        private TextBox contratto;
        private TextBox descfornitore;
        private Label lblFornitore;
        private TextBox codicericercafornitore;
        private Label lblSpeseMovim;
        private Label lblIvaMovim;
        private Label lblPercentMovim;
        private Label lblCompetenzaMovim;
        private TextEditCurrency spesemovimento;
        private TextEditCurrency ivamovimento;
        private TextEditCurrency percentualemovimento;
        private TextEditCurrency competenzamovimento;
        private Label lblRiepilogoMovim;
        private Label lblTotaleMovim;
        private TextEditCurrency totalemovimento;
        private DataGridView DgvDett;
        private MaskedTextBox numerodelibera;
        private Label label9;
        private MaskedTextBox datadelibera;
        private Label label16;
        private ComboBox cboTipoDelibera;
        private Label label17;
        private Panel pnlColorTipoMov;
        private Button btnStampa;
        private ToolTip toolTip1;
        private TextBox DescCapitolo;
        private MaskedTextBox EsercizContabRicerca;
        private Label label3;
        private MaskedTextBox EsercizioContabile;
        private Label label15;
        private TextEditCurrency TotRimanenzaMovim;
        private TextEditCurrency SpeseRimanenzaMovim;
        private TextEditCurrency IvaRimanenzaMovim;
        private TextEditCurrency PercRimanenzaMovim;
        private TextEditCurrency CompRimanenzaMovim;
        private Label lblRimanenzeMovim;
        private Label lblNettoMovim;
        private Label lblRitenutaMovim;
        private TextEditCurrency NettoMovimento;
        private TextEditCurrency RitenutaMovimento;
        /// <summary>
        /// Container for components such as the tooltip; Dispose releases it.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Builds the designer controls, then replaces the designer background with the colour made
        /// from Program's three RGB values and attaches the tooltip to the supplier search button.
        /// </summary>
        public FrmInterrogazioni()
        {
            InitializeComponent();
            BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
            toolTip1.SetToolTip(btnLoadFornitori, "Ricerca fornitore");
        }

        /// <summary>
        /// Acts only when Modalita is "nuovo" in any letter case; every other value, and the empty
        /// string, leaves the form untouched.
        /// </summary>
        private void FrmInterrogazioni_Load(object sender, EventArgs e)
        {
            if (Modalita != String.Empty)
            {
                switch (Modalita.ToLower())
                {
                    case "nuovo":
                        Nuovo();
                        break;
                }
            }
        }
        public void Nuovo()
        {
        }

        public override bool Modifica(DataGridViewRow recordDaModificare)
        {
            return true;
        }

        /// <summary>
        /// Prepares the search panel. Both year fields default to Program.annoAccesso, the type and
        /// delibera combos are filled, and the detail area and colour strip stay hidden until a
        /// node is chosen. Assigning the year raises EsercizContabRicerca_TextChanged, which with
        /// four digits already loads the delibera lists, so the explicit call below loads them a
        /// second time. Any exception rethrown by the loaders is shown as a message and reported as
        /// false.
        /// </summary>
        public override bool Edit()
        {
            try
            {
                EsercizContabRicerca.Text = Program.annoAccesso.ToString();
                AnnoCompRicerca.Text = Program.annoAccesso.ToString();
                CaricaCboTipoMovimento();
                CaricaCboTipoDelibera();
                lblDettaglioMovim.Visible = false;
                pnlDettaglio.Visible = false;

                pnlColorTipoMov.Visible = false;
            }
            catch (Exception ex)
            {
                string msg = "Errore sql nel caricamento dati\r\n";
                MessageBox.Show(msg + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
            }
            return true;
        }

        /// <summary>
        /// The delibera query filters on Esercizio with this text pasted in, so the lists are
        /// reloaded only once all four digits of the mask are typed; a partial year would give a
        /// wrong or malformed condition.
        /// </summary>
        private void EsercizContabRicerca_TextChanged(object sender, EventArgs e)
        {
            if (EsercizContabRicerca.Text.Length == 4)
            {
                CaricaCboTipoDelibera();
            }
        }

        /// <summary>
        /// Fills the movement type combo from a fixed list. The blank first entry with key "0"
        /// means no selection, and ControlloDati and Capitolo_DoubleClick both refuse to proceed
        /// while it is chosen.
        /// </summary>
        private void CaricaCboTipoMovimento()
        {
            try
            {
                // The data source is dropped before Items.Clear because WinForms does not allow
                // the item collection of a bound combo to be changed.
                cboTipoMovimento.DataSource = null; cboTipoMovimento.Items.Clear();
                List<MyCollection> cboTipoMovimentoList = new List<MyCollection>();
                cboTipoMovimentoList.Add(new MyCollection("0", ""));
                cboTipoMovimentoList.Add(new MyCollection("PA", "Accertamento provvisorio"));
                cboTipoMovimentoList.Add(new MyCollection("PI", "Impegno provvisorio"));
                cboTipoMovimentoList.Add(new MyCollection("A", "Accertamento"));
                cboTipoMovimentoList.Add(new MyCollection("I", "Impegno"));
                cboTipoMovimentoList.Add(new MyCollection("SA", "Storno Accertamento"));
                cboTipoMovimentoList.Add(new MyCollection("SI", "Storno Impegno"));
                cboTipoMovimentoList.Add(new MyCollection("R", "Reversale"));
                cboTipoMovimentoList.Add(new MyCollection("M", "Mandato"));
                cboTipoMovimentoList.Add(new MyCollection("SR", "Storno Reversale"));
                cboTipoMovimentoList.Add(new MyCollection("SM", "Storno Mandato"));

                cboTipoMovimento.DataSource = cboTipoMovimentoList;
                cboTipoMovimento.ValueMember = "getkey";
                cboTipoMovimento.DisplayMember = "getValue";
                cboTipoMovimento.Refresh();
                // Starts on the blank "0" entry, so the user must pick a type before searching.
                cboTipoMovimento.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                string msg = "Elenco tipo movimento\r\n";
                // The error is rethrown with a heading naming the list, so the message shown by
                // the caller says which load failed; only the message text is kept.
                throw new System.Exception(msg + ex.Message);
            }
        }

        /// <summary>
        /// Anno competenza is active only for A and I. For any other type it is emptied and
        /// disabled, so ImpostaFiltri adds no second Esercizio condition for those types.
        /// </summary>
        private void cboTipoMovimento_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (cboTipoMovimento.SelectedValue.ToString() == "A" || cboTipoMovimento.SelectedValue.ToString() == "I")
            {
                AnnoCompRicerca.Enabled = true;
                AnnoCompRicerca.Text = Program.annoAccesso.ToString();
            }
            else { AnnoCompRicerca.Text = ""; AnnoCompRicerca.Enabled = false; }
        }
        /// <summary>
        /// Editing the chapter code invalidates both the looked-up description and _idCapitolo,
        /// forcing ControlloDati to resolve the code again before searching.
        /// </summary>
        private void Capitolo_TextChanged(object sender, EventArgs e)
        {
            DescCapitolo.Text = "";
            _idCapitolo = "";
        }
        /// <summary>
        /// Opens the chapter picker. It needs a valid accounting year and a chosen type, because
        /// the year is passed to the picker and the Mastro is derived from the type code.
        /// </summary>
        private void Capitolo_DoubleClick(object sender, EventArgs e)
        {
            // Length below 4 also catches the empty text, and the || short-circuit means
            // Convert.ToInt32 only sees four mask digits. A year later than Program.annoAccesso is
            // rejected.
            if (EsercizContabRicerca.Text == "" || EsercizContabRicerca.Text.Length < 4 || Convert.ToInt32(EsercizContabRicerca.Text) > Program.annoAccesso)
            {
                MessageBox.Show("Anno esercizio contabile mancante o non corretto.",
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                EsercizContabRicerca.Focus();
            }
            else if (cboTipoMovimento.SelectedValue.ToString() == "0")
            {
                MessageBox.Show("Selezionare prima un tipo movimento.",
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cboTipoMovimento.Focus();
            }
            else
            {
                // Type codes A, PA, R, LR, SA and SR map to Mastro "E", and every other code maps
                // to "U". ControlloDati uses the same mapping when it looks the chapter up, so the
                // two must be changed together.
                string mastro = "";
                if (cboTipoMovimento.SelectedValue.ToString() == "A" || cboTipoMovimento.SelectedValue.ToString() == "PA" ||
                    cboTipoMovimento.SelectedValue.ToString() == "R" || cboTipoMovimento.SelectedValue.ToString() == "LR" ||
                    cboTipoMovimento.SelectedValue.ToString() == "SA" || cboTipoMovimento.SelectedValue.ToString() == "SR")
                    mastro = "E";
                else
                    mastro = "U";
                FrmRicercaBilancio f = new FrmRicercaBilancio();
                f.EsercizioContabile = Convert.ToInt32(EsercizContabRicerca.Text);
                f.Mastro = mastro;
                f.ShowDialog();
                // Fills the fields only when the picker returned a non-blank chapter; a closed or
                // empty picker leaves the search fields as they were.
                if (f.Capitolo != null && f.Capitolo.Trim() != "")
                {
                    // The first character of the returned code is dropped, and ControlloDati later
                    // matches this shortened text against Codice. Setting Capitolo.Text raises
                    // Capitolo_TextChanged, which clears DescCapitolo, so the description has to
                    // be assigned after the code, as here.
                    Capitolo.Text = f.Capitolo.Trim().Substring(1);
                    DescCapitolo.Text = f.DescrizioneBreve.Trim();
                }
                // A form shown with ShowDialog is not disposed when it closes, so it is released
                // here once its values have been read.
                f.Dispose();
            }
        }
        /// <summary>
        /// Loads the delibera types of the typed year and the logged-in ente into both the search
        /// combo and the read-only detail combo from one list. If no rows come back it warns and
        /// returns with both combos unbound, so their SelectedValue is null. ImpostaFiltri checks
        /// for that null before reading it.
        /// </summary>
        private void CaricaCboTipoDelibera()
        {
            try
            {
                cboTipoDeliberaRicerca.DataSource = null; cboTipoDeliberaRicerca.Items.Clear();
                cboTipoDelibera.DataSource = null; cboTipoDelibera.Items.Clear();
                DataTable dt = _dataInterface.returnData("Id, CodiceDelibera, Descrizione", "TabellaCodificaDelibere",
                    "Esercizio = " + EsercizContabRicerca.Text + " And IdEnte = " + Program.idEnteAccessoLogIn, "Descrizione");
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("Attenzione, dati tipo delibera non trovati per l'esercizio contabile " + EsercizContabRicerca.Text,
                        this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                List<MyCollection> cboTipoDeliberaList = new List<MyCollection>();
                // Key 0 is the "any delibera" placeholder; ImpostaFiltri adds no delibera
                // condition when this entry is selected.
                cboTipoDeliberaList.Add(new MyCollection(0, ""));
                foreach (DataRow row in dt.Rows)
                {
                    cboTipoDeliberaList.Add(new MyCollection(row["Id"], row["Descrizione"].ToString().Trim()));
                }
                cboTipoDeliberaRicerca.DataSource = cboTipoDeliberaList;
                cboTipoDeliberaRicerca.ValueMember = "getKey";
                cboTipoDeliberaRicerca.DisplayMember = "getValue";
                cboTipoDeliberaRicerca.SelectedIndex = 0;

                // The detail combo gets its own BindingContext because both combos are bound to
                // the same list. With a shared currency manager, choosing a delibera in one combo
                // would move the other.
                cboTipoDelibera.BindingContext = new BindingContext();
                cboTipoDelibera.DataSource = cboTipoDeliberaList;
                cboTipoDelibera.ValueMember = "getKey";
                cboTipoDelibera.DisplayMember = "getValue";
                cboTipoDelibera.SelectedIndex = 0;

            }
            catch (Exception ex)
            {
                string msg = "Elenco tipo delibera\r\n";
                throw new System.Exception(msg + ex.Message);
            }
        }
        /// <summary>
        /// Editing the supplier code invalidates the resolved name and id; ControlloDati will look
        /// the code up again.
        /// </summary>
        private void CodRicFornRicerca_TextChanged(object sender, EventArgs e)
        {
            DescFornitoreRicerca.Text = "";
            _idFornCorrisp = "";
        }
        /// <summary>
        /// Supplier lookup for the search panel, subject to the same year check as the chapter
        /// picker. If a code is typed, a direct search is tried first and a found description ends
        /// the lookup without showing the dialog. Otherwise the code is cleared and the search
        /// dialog is shown. Only the code and name are filled here; _idFornCorrisp is resolved
        /// later by ControlloDati.
        /// </summary>
        private void btnLoadFornitori_Click(object sender, EventArgs e)
        {
            if (EsercizContabRicerca.Text == "" || EsercizContabRicerca.Text.Length < 4 || Convert.ToInt32(EsercizContabRicerca.Text) > Program.annoAccesso)
            {
                MessageBox.Show("Anno esercizio contabile mancante o non corretto.",
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                EsercizContabRicerca.Focus();
            }
            else
            {
                var f = new FrmRicercaFornitore();
                f.EsercizioContabile = Convert.ToInt32(EsercizContabRicerca.Text);
                if (CodRicFornRicerca.Text.Trim() != "")
                {
                    f.CodRicerca = CodRicFornRicerca.Text.Trim();
                    f.RicercaFornitore(true);
                    if (f.Descrizione != "")
                    {
                        DescFornitoreRicerca.Text = f.Descrizione;
                        f.Dispose();
                        return;
                    }
                }
                // An empty CodRicerca after the dialog closes is treated as no choice, so the
                // search fields are left unchanged.
                f.CodRicerca = "";
                f.ShowDialog();
                if (f.CodRicerca != "")
                {
                    // Setting the code raises CodRicFornRicerca_TextChanged, which blanks the
                    // description, so the description is written afterwards.
                    CodRicFornRicerca.Text = f.CodRicerca.Trim();
                    DescFornitoreRicerca.Text = f.Descrizione.Trim();
                }
                f.Dispose();
            }
        }
        /// <summary>
        /// Validates the search panel in a fixed order and stops at the first problem with a
        /// warning and focus on the offending field; it returns true only when every check passes.
        /// It also resolves _idCapitolo and _idFornCorrisp from the archive, and ImpostaFiltri
        /// relies on both, so it must run before the filter is built.
        /// </summary>
        private bool ControlloDati()
        {
            if (EsercizContabRicerca.Text == "" || EsercizContabRicerca.Text.Length < 4 || Convert.ToInt32(EsercizContabRicerca.Text) > Program.annoAccesso)
            {
                MessageBox.Show("Anno esercizio contabile mancante o non corretto.",
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                EsercizContabRicerca.Focus();
                return false;
            }
            else if (cboTipoMovimento.SelectedValue.ToString() == "0")
            {
                MessageBox.Show("Selezionare un tipo movimento dal menù a tendina.",
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cboTipoMovimento.Focus();
                return false;
            }
            else if (AnnoCompRicerca.Text != "" && AnnoCompRicerca.Text.Length < 4)
            {
                MessageBox.Show("L'anno competenza deve essere di 4 cifre.",
                      this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                AnnoCompRicerca.Focus();
                return false;
            }
            else if (NumeroDal.Text == "" && NumeroAl.Text != "")
            {
                MessageBox.Show("Se si è digitato un numero fino al, digitare anche un numero dal.",
                      this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                NumeroDal.Focus();
                return false;
            }
            if (NumeroDal.Text != "" && NumeroAl.Text != "")
            {
                // The 999999 mask admits only digits, so the conversions succeed; for example dal
                // 10 and al 5 is refused because 5 < 10.
                if (Convert.ToInt32(NumeroAl.Text) < Convert.ToInt32(NumeroDal.Text))
                {
                    MessageBox.Show("Il numero fino al, è inferiore al numero dal.",
                     this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    NumeroAl.Focus();
                    return false;
                }
            }
            // The masked date text still holds the literal slashes when nothing is typed, so they
            // are stripped and the rest trimmed to test for an empty field.
            if (DataEmissDal.Text.Replace("/", "").Trim() == "" && DataEmissAl.Text.Replace("/", "").Trim() != "")
            {
                MessageBox.Show("Se si è digitato una data emissione fino al, digitare anche una data emissione dal.",
                      this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DataEmissDal.Focus();
                return false;
            }
            else if (DataEmissDal.Text.Replace("/", "").Trim() != "" && !utilitiesSupport.IsDate(DataEmissDal.Text, false))
            {
                MessageBox.Show("Data emissione dal non corretta",
                  this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DataEmissDal.Focus();
                return false;
            }
            else if (DataEmissAl.Text.Replace("/", "").Trim() != "" && !utilitiesSupport.IsDate(DataEmissAl.Text, false))
            {
                MessageBox.Show("Data emissione fino al non corretta",
                  this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DataEmissAl.Focus();
                return false;
            }
            // The order check runs only when both texts pass IsDate; the "al" date must not be
            // earlier than the "dal" date.
            if (utilitiesSupport.IsDate(DataEmissDal.Text, false) && utilitiesSupport.IsDate(DataEmissAl.Text, false))
            {
                if (Convert.ToDateTime(DataEmissDal.Text) > Convert.ToDateTime(DataEmissAl.Text))
                {
                    MessageBox.Show("La data emissione fino al, è meno recente della data emissione dal",
                      this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    DataEmissAl.Focus();
                    return false;
                }
            }
            // Checks that the typed chapter exists for the year, ente and Mastro of the chosen
            // type, using the same E/U mapping as Capitolo_DoubleClick. Single quotes in the code
            // are doubled for the SQL literal. The first matching row supplies the id and
            // description.
            if (Capitolo.Text.Trim() != "")
            {
                string mastro = "";
                if (cboTipoMovimento.SelectedValue.ToString() == "A" || cboTipoMovimento.SelectedValue.ToString() == "PA" ||
                    cboTipoMovimento.SelectedValue.ToString() == "R" || cboTipoMovimento.SelectedValue.ToString() == "LR" ||
                    cboTipoMovimento.SelectedValue.ToString() == "SA" || cboTipoMovimento.SelectedValue.ToString() == "SR")
                    mastro = "E";
                else
                    mastro = "U";
                DataTable dt = new DataTable();
                string whereCond = "Esercizio = " + EsercizContabRicerca.Text + " And IdEnte = " + Program.idEnteAccessoLogIn +
                                   " And Mastro = '" + mastro + "' And Codice = '" + Capitolo.Text.Trim().Replace("'", "''") + "'";
                dt = _dataInterface.returnData("IdPianoContiFin, DescrizioneBreve", "PianoContiFin", whereCond, "");
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("Capitolo non trovato in archivio" + Environment.NewLine +
                                    "Digitare (o selezionare) un capitolo valido",
                     this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    Capitolo.Focus();
                    return false;
                }
                // Stores the id that ImpostaFiltri matches against the four detail chapter
                // columns.
                _idCapitolo = dt.Rows[0]["IdPianoContiFin"].ToString();
                DescCapitolo.Text = dt.Rows[0]["DescrizioneBreve"].ToString();
            }
            // The delibera date is optional; when present it must parse, because ImpostaFiltri
            // converts it with Convert.ToDateTime.
            if (DataDeliberaRicerca.Text.Replace("/", "").Trim() != "" && !utilitiesSupport.IsDate(DataDeliberaRicerca.Text, false))
            {
                MessageBox.Show("Data delibera non corretta",
                  this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DataDeliberaRicerca.Focus();
                return false;
            }
            // Resolves the supplier code for the year and ente. Exactly one row is accepted; no
            // row, or more than one row for the same code, stops the search with a warning.
            if (CodRicFornRicerca.Text.Trim() != "")
            {
                DataTable dt = new DataTable();
                string whereCond = "Esercizio = " + EsercizContabRicerca.Text + " And IdEnte = " + Program.idEnteAccessoLogIn +
                                   " And CodiceRicerca = '" + CodRicFornRicerca.Text.Trim().Replace("'", "''") + "'";
                dt = _dataInterface.returnData("IdFornCorrisp, Denominazione", "ViewFornitoriCorrisp", whereCond, "");
                if (dt.Rows.Count == 0)
                {
                    MessageBox.Show("Codice ricerca fornitore non trovato in archivio" + Environment.NewLine +
                                    "Digitare (o selezionare) un codice ricerca valido",
                     this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    CodRicFornRicerca.Focus();
                    return false;
                }
                if (dt.Rows.Count == 1)
                {
                    _idFornCorrisp = dt.Rows[0]["IdFornCorrisp"].ToString();
                    DescFornitoreRicerca.Text = dt.Rows[0]["Denominazione"].ToString();
                }
                else
                {
                    MessageBox.Show("Il codice ricerca fornitore risulta duplicato in archivio" + Environment.NewLine +
                                    "Verificare",
                     this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    CodRicFornRicerca.Focus();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Clears the detail panel before validating so no stale detail stays on screen. The tree
        /// is rebuilt only when validation passes, so after a failed check the previous results
        /// remain listed.
        /// </summary>
        private void btnElabora_Click(object sender, EventArgs e)
        {
            clearForms();
            if (ControlloDati())
            {
                CaricaDati();
            }
        }
        /// <summary>
        /// Runs the search. It takes the type from the combo, sets table and id column through
        /// ImpostaDati, builds the condition, and selects the header columns each category needs
        /// before building the tree. The id column is aliased as IdMovim so generateTreenode reads
        /// every category the same way.
        /// </summary>
        private void CaricaDati()
        {
            DataTable dtMovim = new DataTable();
            try
            {
                _idTipoMovim = cboTipoMovimento.SelectedValue.ToString().Trim();
                ImpostaDati();
                string whereCond = ImpostaFiltri();

                switch (_idTipoMovim)
                {
                    case "A":
                    case "I":
                    case "PA":
                    case "PI":
                        _ColorCorrente = _ColorAccImp;
                        // Accertamenti and impegni need only the header fields; their linked
                        // movements are fetched per row inside generateTreenode.
                        dtMovim = _dataInterface.returnData(_nomeId + " As IdMovim, Esercizio, TipoMovimento, Numero, DataEmissione",
                            _tabella, whereCond, _nomeId);
                        break;
                    case "R":
                    case "M":
                    case "LR":
                    case "LM":
                        _ColorCorrente = _ColorRevMan;
                        // Definitive reversali and mandati read IdRevMandRitenuta and provisional
                        // ones read IdRevMandRitenutaProvvisorio. IsNull turns a missing link into
                        // 0, and generateTreenode treats "0" as no ritenuta.
                        string colonnaRitenuta = _idTipoMovim == "R" || _idTipoMovim == "M" ? "IdRevMandRitenuta" : "IdRevMandRitenutaProvvisorio";
                        dtMovim = _dataInterface.returnData(_nomeId + " As IdMovim, Esercizio, TipoMovimento, Numero, DataEmissione, IdAccImp, IsNull(" + colonnaRitenuta + ", 0) As IdRitenuta",
                            _tabella, whereCond, _nomeId);
                        break;
                    case "SA":
                    case "SI":
                        _ColorCorrente = _ColorStorni;
                        // Storni of accertamenti/impegni also return IdAccImp so generateTreenode
                        // can attach the movement they come from.
                        dtMovim = _dataInterface.returnData(_nomeId + " As IdMovim, Esercizio, TipoMovimento, Numero, DataEmissione, IdAccImp",
                            _tabella, whereCond, _nomeId);
                        break;
                    case "SR":
                    case "SM":
                        _ColorCorrente = _ColorStorni;
                        // Storni of reversali/mandati return the originating IdRevMand and the
                        // linked ritenuta storno, with 0 when there is none.
                        dtMovim = _dataInterface.returnData(_nomeId + " As IdMovim, Esercizio, TipoMovimento, Numero, DataEmissione, IdRevMand, IsNull(IdRevMandRitenutaStorno, 0) As IdRitenuta",
                            _tabella, whereCond, _nomeId);
                        break;
                }

                GenerateTree(dtMovim);
            }
            catch (Exception ex)
            {
                string msg = "Errore sql nel caricamento dati\r\n";
                MessageBox.Show(msg + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void ImpostaDati()
        {
            switch (_idTipoMovim)
            {
                case "I":
                    _descMovim = "Impegno";
                    _tabella = "AccertamentiImpegni";
                    _nomeId = "IdAccImp";
                    break;
                case "PI":
                    _descMovim = "Impegno provvisorio";
                    _tabella = "AccertamentiImpegniProvvisori";
                    _nomeId = "IdAccImpProvvisorio";
                    break;
                case "SI":
                    _descMovim = "Storno Impegno";
                    _tabella = "AccertamentiImpegniStorno";
                    _nomeId = "IdAccImpStorno";
                    break;
                case "SM":
                    _descMovim = "Storno Mandato";
                    _tabella = "ReversaliMandatiStorno";
                    _nomeId = "IdRevMandStorno";
                    break;
                case "M":
                    _descMovim = "Mandato";
                    _tabella = "ReversaliMandati";
                    _nomeId = "IdRevMand";
                    break;
                case "LM":
                    _descMovim = "Mandato provvisorio";
                    _tabella = "ReversaliMandatiProvvisori";
                    _nomeId = "IdRevMandProvvisorio";
                    break;
                case "A":
                    _descMovim = "Accertamento";
                    _tabella = "AccertamentiImpegni";
                    _nomeId = "IdAccImp";
                    break;
                case "PA":
                    _descMovim = "Accertamento provvisorio";
                    _tabella = "AccertamentiImpegniProvvisori";
                    _nomeId = "IdAccImpProvvisorio";
                    break;
                case "SA":
                    _descMovim = "Storno Accertamento";
                    _tabella = "AccertamentiImpegniStorno";
                    _nomeId = "IdAccImpStorno";
                    break;
                case "SR":
                    _descMovim = "Storno Reversale";
                    _tabella = "ReversaliMandatiStorno";
                    _nomeId = "IdRevMandStorno";
                    break;
                case "R":
                    _descMovim = "Reversale";
                    _tabella = "ReversaliMandati";
                    _nomeId = "IdRevMand";
                    break;
                case "LR":
                    _descMovim = "Reversale provvisoria";
                    _tabella = "ReversaliMandatiProvvisori";
                    _nomeId = "IdRevMandProvvisorio";
                    break;
            }
        }
        /// <summary>
        /// Builds the WHERE text from the search panel and the resolved ids. For type M, year Y,
        /// ente n and NumeroDal 5 with no NumeroAl, the result is "TipoMovimento = 'M' And IdEnte =
        /// n And Esercizio = Y And Numero &gt;= 5". Values are concatenated into the text, so the
        /// numeric fields rely on the masks and on ControlloDati having run.
        /// </summary>
        private string ImpostaFiltri()
        {
            string whereCond = "TipoMovimento = '" + _idTipoMovim + "' And IdEnte = " + Program.idEnteAccessoLogIn;
            if (_idTipoMovim == "A" || _idTipoMovim == "I")
            {
                whereCond +=
                    " And IdAccImp In (Select IdAccImp From DettaglioAccertamentiImpegni Inner Join PianoContiEsercizioAccImp On PianoContiEsercizioAccImp.IdDettAccImp = DettaglioAccertamentiImpegni.IdDettAccImp Where PianoContiEsercizioAccImp.Esercizio = " +
                    EsercizContabRicerca.Text + ")";
            }
            else
            {
                whereCond += " And Esercizio = " + EsercizContabRicerca.Text;
            }
            if (AnnoCompRicerca.Text != "")
            {
                whereCond += " And Esercizio = " + AnnoCompRicerca.Text;
            }
            if (NumeroDal.Text != "")
            {
                if (NumeroAl.Text != "")
                {
                    // Between includes both ends, so dal 5 and al 8 returns numbers 5, 6, 7 and 8.
                    whereCond += " And Numero Between " + NumeroDal.Text + " And " + NumeroAl.Text;
                }
                else
                {
                    whereCond += " And Numero >= " + NumeroDal.Text;
                }
            }
            if (DataEmissDal.Text.Replace("/", "").Trim() != "")
            {
                if (DataEmissAl.Text.Replace("/", "").Trim() != "")
                {
                    // The masked texts are parsed with Convert.ToDateTime under the current
                    // culture and rewritten as yyyy-MM-dd literals for the query; the range
                    // includes both days.
                    whereCond += " And DataEmissione Between '" + Convert.ToDateTime(DataEmissDal.Text).ToString("yyyy-MM-dd") +
                          "' And '" + Convert.ToDateTime(DataEmissAl.Text).ToString("yyyy-MM-dd") + "'";
                }
                else
                {
                    whereCond += " And DataEmissione >= '" + Convert.ToDateTime(DataEmissDal.Text).ToString("yyyy-MM-dd") + "'";
                }
            }
            // A chapter matches when it appears in any of the four detail chapter columns:
            // competenza, percentuale cassa, IVA or spese.
            if (_idCapitolo != "")
            {
                if (_idTipoMovim == "A" || _idTipoMovim == "I")
                {
                    whereCond +=
                        " And IdAccImp In (Select IdAccImp From DettaglioAccertamentiImpegni Inner Join " +
                        "PianoContiEsercizioAccImp On PianoContiEsercizioAccImp.IdDettAccImp = DettaglioAccertamentiImpegni.IdDettAccImp " +
                        "Where (PianoContiEsercizioAccImp.IdPianoContiFinCompetenzaMov = " + _idCapitolo +
                        " Or PianoContiEsercizioAccImp.IdPianoContiFinPercentualeCassa = " + _idCapitolo +
                        " Or PianoContiEsercizioAccImp.IdPianoContiFinIva = " + _idCapitolo +
                        " Or PianoContiEsercizioAccImp.IdPianoContiFinSpese = " + _idCapitolo + "))";
                }
                else
                {
                    // The detail table name is formed by prefixing "Dettaglio" to _tabella, so
                    // ReversaliMandatiStorno becomes DettaglioReversaliMandatiStorno. The schema
                    // must follow that naming for every type that reaches this branch.
                    whereCond += " And " + _nomeId + " In (Select " + _nomeId + " From Dettaglio" + _tabella +
                        " Where (IdPianoContiFinCompetenzaMov = " + _idCapitolo +
                        " Or IdPianoContiFinPercentualeCassa = " + _idCapitolo +
                        " Or IdPianoContiFinIva = " + _idCapitolo + " Or IdPianoContiFinSpese = " + _idCapitolo + "))";
                }
            }
            // SelectedValue is null when CaricaCboTipoDelibera found no rows, and "0" is the blank
            // entry; in both cases no delibera condition is added.
            if (cboTipoDeliberaRicerca.SelectedValue != null && cboTipoDeliberaRicerca.SelectedValue.ToString() != "0")
            {
                whereCond += " And " + _nomeId + " In (Select " + _nomeId + " From Dettaglio" + _tabella + 
                    " Where IdCodificaDelibera = " + cboTipoDeliberaRicerca.SelectedValue.ToString() + ")";
            }
            if (DataDeliberaRicerca.Text.Replace("/", "").Trim() != "")
            {
                whereCond += " And " + _nomeId + " In (Select " + _nomeId + " From Dettaglio" + _tabella + 
                    " Where DataDelibera = '" + Convert.ToDateTime(DataDeliberaRicerca.Text).ToString("yyyy-MM-dd") + "')";
            }
            // The supplier is matched on the header's IdFornCorrisp, which ControlloDati resolved.
            if (_idFornCorrisp != "")
            {
                whereCond += " And IdFornCorrisp = " + _idFornCorrisp;
            }
            return whereCond;
        }

        /// <summary>
        /// Rebuilds the tree from the query rows. With no currNode the first top-level node, the
        /// type root, is selected, and because its Name has a single field AfterSelect only clears
        /// the detail. With a currNode, the first node whose text contains currNode's text,
        /// ignoring case, is selected.
        /// </summary>
        private void GenerateTree(DataTable dt, TreeNode currNode = null)
        {
            treeViewPconti.Nodes.Clear();
            // generateTreenode adds to and returns the same TreeView it receives, so the
            // assignment keeps the control that is on the form.
            treeViewPconti = generateTreenode(treeViewPconti, dt);
            treeViewPconti.ExpandAll();
            if (treeViewPconti.Nodes.Count > 0)
            {
                if (currNode == null)
                {
                    TreeNode nd = treeViewPconti.Nodes[0];
                    treeViewPconti.SelectedNode = nd;
                }
                else
                {
                    // Uses the flattened node sequence from FlattenTreePrevInterrogazioni; when
                    // nothing matches, the selection is left as it was.
                    var findMatches = treeViewPconti.FlattenTreePrevInterrogazioni().Where(n => n.Text.IndexOf(currNode.Text, StringComparison.OrdinalIgnoreCase) != -1).ToList();
                    if (findMatches.Count > 0)
                    {
                        treeViewPconti.SelectedNode = findMatches[0];
                    }
                }
            }
        }
        /// <summary>
        /// Fills the tree. There is one root per type, one child per row, and under each child the
        /// movements linked to it, each coloured by category. Node Names are
        /// id;esercizio;tipo;numero, sometimes followed by a parent id and a ritenuta id.
        /// treeViewPconti_AfterSelect reads field 0 as the id, field 2 as the type and, for M and
        /// SM, field 5 as the ritenuta id. Each parent is found again through Searchnode by its
        /// exact Name.
        /// </summary>
        private TreeView generateTreenode(TreeView treeViewPconti, DataTable dt)
        {
            TreeNode root = null;
            TreeNode child = null;
            try
            {
                // The root's Name is just the type code, a single field, which is how AfterSelect
                // recognises a root and loads nothing for it.
                root = new TreeNode(_idTipoMovim + " - " + _descMovim);
                root.Name = _idTipoMovim;
                root.ForeColor = _ColorCorrente;
                treeViewPconti.Nodes.Add(root);
                // The wait cursor is restored in the finally block, even when a query fails.
                Cursor = Cursors.WaitCursor;
                foreach (DataRow r in dt.Rows)
                {
                    string tabella = "";
                    string nomeId = "";
                    switch (_idTipoMovim)
                    {
                        case "A":
                        case "I":
                        case "PA":
                        case "PI":
                            root = Searchnode(_idTipoMovim, treeViewPconti);
                            child = new TreeNode(r["Esercizio"] + "/" + r["TipoMovimento"].ToString().Trim() + "/" + r["Numero"] + 
                                                 " del " + Convert.ToDateTime(r["DataEmissione"]).ToShortDateString());
                            // Four-field Name for accertamenti and impegni, both definitive and
                            // provisional.
                            child.Name = r["IdMovim"] + ";" + r["Esercizio"] + ";" + r["TipoMovimento"].ToString().Trim() + ";" + r["Numero"];
                            child.ForeColor = _ColorAccImp;
                            root.Nodes.Add(child);
                            if (_idTipoMovim == "A" || _idTipoMovim == "I")
                            {
                                tabella = "ReversaliMandati";
                                nomeId = "IdRevMand";
                                DataTable dtAccImp = _dataInterface.returnData(nomeId + " As Id, Esercizio, TipoMovimento, Numero, DataEmissione, IsNull(IdRevMandRitenuta, 0) As IdRitenuta", tabella,
                                    "IdAccImp = " + r["IdMovim"], nomeId);
                                foreach (DataRow rAccImp in dtAccImp.Rows)
                                {
                                    // Finds the movement node just added by rebuilding its exact
                                    // Name. If it is not found, the linked movement is added as a
                                    // top-level error node that still carries the linked
                                    // movement's Name, so clicking it loads that movement.
                                    root = Searchnode(r["IdMovim"] + ";" + r["Esercizio"] + ";" + r["TipoMovimento"].ToString().Trim() + ";" + r["Numero"], 
                                        treeViewPconti);
                                    if (root != null)
                                    {
                                        child = new TreeNode(rAccImp["Esercizio"] + "/" + rAccImp["TipoMovimento"].ToString().Trim() + "/" + rAccImp["Numero"] +
                                                             " del " + Convert.ToDateTime(rAccImp["DataEmissione"]).ToShortDateString());
                                        // The " " placeholder keeps the ritenuta id in field 5. A
                                        // mandato listed here therefore gives AfterSelect the
                                        // index 5 it reads for type M.
                                        child.Name = rAccImp["Id"] + ";" + rAccImp["Esercizio"] + ";" + rAccImp["TipoMovimento"].ToString().Trim() + ";" + rAccImp["Numero"] +
                                                     "; ;" +  rAccImp["IdRitenuta"];
                                        child.ForeColor = _ColorRevMan;
                                        root.Nodes.Add(child);
                                    }
                                    else
                                    {
                                        root = new TreeNode("Errore creazione struttura reversali/mandati");
                                        root.Name = rAccImp["Id"] + ";" + rAccImp["Esercizio"] + ";" + rAccImp["TipoMovimento"].ToString().Trim() +
                                                    ";" + rAccImp["Numero"] + "; ;" + rAccImp["IdRitenuta"];
                                        treeViewPconti.Nodes.Add(root);
                                    }
                                }
                            }
                            // Storni of the accertamento/impegno form a second group of children
                            // under the same movement node, after the reversali/mandati.
                            if (_idTipoMovim == "A" || _idTipoMovim == "I")
                            {
                                tabella = "AccertamentiImpegniStorno";
                                nomeId = "IdAccImpStorno";
                                DataTable dtAccImp = _dataInterface.returnData(nomeId + " As Id, Esercizio, TipoMovimento, Numero, DataEmissione", tabella,
                                    "IdAccImp = " + r["IdMovim"], nomeId);
                                foreach (DataRow rAccImp in dtAccImp.Rows)
                                {
                                    root = Searchnode(r["IdMovim"] + ";" + r["Esercizio"] + ";" + r["TipoMovimento"].ToString().Trim() + ";" + r["Numero"], 
                                        treeViewPconti);
                                    if (root != null)
                                    {
                                        child = new TreeNode(rAccImp["Esercizio"] + "/" + rAccImp["TipoMovimento"].ToString().Trim() + "/" + rAccImp["Numero"] +
                                                             " del " + Convert.ToDateTime(rAccImp["DataEmissione"]).ToShortDateString());
                                        // Storni of accertamenti/impegni get only four fields;
                                        // AfterSelect does not read field 5 for SA or SI.
                                        child.Name = rAccImp["Id"] + ";" + rAccImp["Esercizio"] + ";" + rAccImp["TipoMovimento"].ToString().Trim() + ";" + rAccImp["Numero"];
                                        child.ForeColor = _ColorStorni;
                                        root.Nodes.Add(child);
                                    }
                                    else
                                    {
                                        root = new TreeNode("Errore creazione struttura storni");
                                        root.Name = rAccImp["Id"] + ";" + rAccImp["Esercizio"] + ";" + rAccImp["TipoMovimento"].ToString().Trim() +
                                                    ";" + rAccImp["Numero"];
                                        treeViewPconti.Nodes.Add(root);
                                    }
                                }
                            }
                            break;
                        case "R":
                        case "M":
                        case "LR":
                        case "LM":
                            // Six-field Name: id, year, type, number, originating IdAccImp and
                            // IdRitenuta. Searchnode below needs this exact text to find the node
                            // again.
                            root = Searchnode(_idTipoMovim, treeViewPconti);
                            child = new TreeNode(r["Esercizio"] + "/" + r["TipoMovimento"].ToString().Trim() + "/" + r["Numero"] + 
                                                 " del " + Convert.ToDateTime(r["DataEmissione"]).ToShortDateString());
                            child.Name = r["IdMovim"] + ";" + r["Esercizio"] + ";" + r["TipoMovimento"].ToString().Trim() + ";" + r["Numero"] +
                                         ";" + r["IdAccImp"] + ";" + r["IdRitenuta"];
                            child.ForeColor = _ColorRevMan;
                            root.Nodes.Add(child);
                            // A mandato, definitive or provisional, with a non-zero IdRitenuta
                            // gets its withholding movement as a child. The movement is read from
                            // the same table family, and only the first returned row is used.
                            if ((_idTipoMovim == "M" || _idTipoMovim == "LM") && r["IdRitenuta"].ToString() != "0")
                            {
                                // Controllo Ritenute
                                tabella = _idTipoMovim == "M" ? "ReversaliMandati" : "ReversaliMandatiProvvisori";
                                nomeId = _idTipoMovim == "M" ? "IdRevMand" : "IdRevMandProvvisorio";
                                DataTable dtRitenuta = _dataInterface.returnData(nomeId + " As Id, Esercizio, TipoMovimento, Numero, DataEmissione", 
                                    tabella, nomeId + " = " + r["IdRitenuta"], nomeId);
                                DataRow rRitenuta = dtRitenuta.Rows[0];
                                root = Searchnode(r["IdMovim"] + ";" + r["Esercizio"] + ";" + r["TipoMovimento"].ToString().Trim() + ";" + r["Numero"] +
                                    ";" + r["IdAccImp"] + ";" + r["IdRitenuta"], treeViewPconti);
                                if (root != null)
                                {
                                    child = new TreeNode(rRitenuta["Esercizio"] + "/" + rRitenuta["TipoMovimento"].ToString().Trim() + "/" + rRitenuta["Numero"] +
                                                         " del " + Convert.ToDateTime(rRitenuta["DataEmissione"]).ToShortDateString());
                                    child.Name = rRitenuta["Id"] + ";" + rRitenuta["Esercizio"] + ";" + rRitenuta["TipoMovimento"].ToString().Trim() + ";" + 
                                                 rRitenuta["Numero"];
                                    // The ritenuta colour is also data: AfterSelect passes
                                    // bRitenuta = true for nodes painted with it, and
                                    // CaricaMovimento then paints the strip the same colour.
                                    child.ForeColor = _ColorRitenF;
                                    root.Nodes.Add(child);
                                }
                                else
                                {
                                    root = new TreeNode("Errore creazione struttura ritenuta fiscale");
                                    root.Name = rRitenuta["Id"] + ";" + rRitenuta["Esercizio"] + ";" + rRitenuta["TipoMovimento"].ToString().Trim() +
                                                ";" + rRitenuta["Numero"];
                                    treeViewPconti.Nodes.Add(root);
                                }

                            }
                            // Definitive reversali and mandati show the accertamento/impegno they
                            // come from as a child. Provisional LR and LM skip this step.
                            if (_idTipoMovim == "R" || _idTipoMovim == "M")
                            {
                                // Accertamento/Impegno di provenienza
                                tabella = "AccertamentiImpegni";
                                nomeId = "IdAccImp";
                                DataTable dtAccImp = _dataInterface.returnData(nomeId + " As Id, Esercizio, TipoMovimento, Numero, DataEmissione", 
                                    tabella, nomeId + " = " + r["IdAccImp"], nomeId);
                                DataRow rAccImp = dtAccImp.Rows[0];
                                root = Searchnode(r["IdMovim"] + ";" + r["Esercizio"] + ";" + r["TipoMovimento"].ToString().Trim() + ";" + r["Numero"] +
                                    ";" + r["IdAccImp"] + ";" + r["IdRitenuta"], treeViewPconti);
                                if (root != null)
                                {
                                    child = new TreeNode(rAccImp["Esercizio"] + "/" + rAccImp["TipoMovimento"].ToString().Trim() + "/" + rAccImp["Numero"] +
                                                         " del " + Convert.ToDateTime(rAccImp["DataEmissione"]).ToShortDateString());
                                    child.Name = rAccImp["Id"] + ";" + rAccImp["Esercizio"] + ";" + rAccImp["TipoMovimento"].ToString().Trim() + ";" + 
                                                 rAccImp["Numero"];
                                    child.ForeColor = _ColorAccImp;
                                    root.Nodes.Add(child);
                                }
                                else
                                {
                                    root = new TreeNode("Errore creazione struttura accertamenti/impegni");
                                    root.Name = rAccImp["Id"] + ";" + rAccImp["Esercizio"] + ";" + rAccImp["TipoMovimento"].ToString().Trim() +
                                                ";" + rAccImp["Numero"];
                                    treeViewPconti.Nodes.Add(root);
                                }
                            }
                            // Definitive reversali and mandati also list their storni, found
                            // through IdRevMand.
                            if (_idTipoMovim == "R" || _idTipoMovim == "M")
                            {
                                // Storni
                                tabella = "ReversaliMandatiStorno";
                                nomeId = "IdRevMandStorno";
                                DataTable dtStorno = _dataInterface.returnData(nomeId + " As Id, Esercizio, TipoMovimento, Numero, DataEmissione, IsNull(IdRevMandRitenutaStorno, 0) As IdRitenuta", 
                                    tabella, "IdRevMand = " + r["IdMovim"], nomeId);
                                foreach (DataRow rStorno in dtStorno.Rows)
                                {
                                    root = Searchnode(r["IdMovim"] + ";" + r["Esercizio"] + ";" + r["TipoMovimento"].ToString().Trim() + ";" + r["Numero"] +
                                        ";" + r["IdAccImp"] + ";" + r["IdRitenuta"], treeViewPconti);
                                    if (root != null)
                                    {
                                        child = new TreeNode(rStorno["Esercizio"] + "/" + rStorno["TipoMovimento"].ToString().Trim() + "/" + rStorno["Numero"] +
                                                             " del " + Convert.ToDateTime(rStorno["DataEmissione"]).ToShortDateString());
                                        child.Name = rStorno["Id"] + ";" + rStorno["Esercizio"] + ";" + rStorno["TipoMovimento"].ToString().Trim() + ";" + 
                                                     rStorno["Numero"] + "; ;" + rStorno["IdRitenuta"];
                                        child.ForeColor = _ColorStorni;
                                        root.Nodes.Add(child);
                                    }
                                    else
                                    {
                                        root = new TreeNode("Errore creazione struttura storni");
                                        root.Name = rStorno["Id"] + ";" + rStorno["Esercizio"] + ";" + rStorno["TipoMovimento"].ToString().Trim() + ";" + 
                                                    rStorno["Numero"] + "; ;" + rStorno["IdRitenuta"];
                                        treeViewPconti.Nodes.Add(root);
                                    }
                                }
                            }
                            break;
                        case "SA":
                        case "SI":
                            root = Searchnode(_idTipoMovim, treeViewPconti);
                            child = new TreeNode(r["Esercizio"] + "/" + r["TipoMovimento"].ToString().Trim() + "/" + r["Numero"] + 
                                                 " del " + Convert.ToDateTime(r["DataEmissione"]).ToShortDateString());
                            // Five-field Name for storni of accertamenti/impegni; the fifth field
                            // is the originating IdAccImp, used to find this node again below.
                            child.Name = r["IdMovim"] + ";" + r["Esercizio"] + ";" + r["TipoMovimento"].ToString().Trim() + ";" + r["Numero"] + 
                                         ";" + r["IdAccImp"];
                            child.ForeColor = _ColorStorni;
                            root.Nodes.Add(child);
                            // Accertamento/Impegno di provenienza
                            tabella = "AccertamentiImpegni";
                            nomeId = "IdAccImp";
                            // The originating accertamento/impegno is read by IdAccImp, and its
                            // first row becomes the child of the storno.
                            DataTable dtAccImpSA = _dataInterface.returnData(nomeId + " As Id, Esercizio, TipoMovimento, Numero, DataEmissione", 
                                tabella, nomeId + " = " + r["IdAccImp"], nomeId);
                            DataRow rAccImpSA = dtAccImpSA.Rows[0];
                            root = Searchnode(r["IdMovim"] + ";" + r["Esercizio"] + ";" + r["TipoMovimento"].ToString().Trim() + ";" + r["Numero"] +
                                ";" + r["IdAccImp"], treeViewPconti);
                            if (root != null)
                            {
                                child = new TreeNode(rAccImpSA["Esercizio"] + "/" + rAccImpSA["TipoMovimento"].ToString().Trim() + "/" + rAccImpSA["Numero"] +
                                                     " del " + Convert.ToDateTime(rAccImpSA["DataEmissione"]).ToShortDateString());
                                child.Name = rAccImpSA["Id"] + ";" + rAccImpSA["Esercizio"] + ";" + rAccImpSA["TipoMovimento"].ToString().Trim() + ";" + 
                                             rAccImpSA["Numero"];
                                child.ForeColor = _ColorAccImp;
                                root.Nodes.Add(child);
                            }
                            else
                            {
                                root = new TreeNode("Errore creazione struttura accertamenti/impegni");
                                root.Name = rAccImpSA["Id"] + ";" + rAccImpSA["Esercizio"] + ";" + rAccImpSA["TipoMovimento"].ToString().Trim() +
                                            ";" + rAccImpSA["Numero"];
                                treeViewPconti.Nodes.Add(root);
                            }
                            break;
                        case "SR":
                        case "SM":
                            root = Searchnode(_idTipoMovim, treeViewPconti);
                            child = new TreeNode(r["Esercizio"] + "/" + r["TipoMovimento"].ToString().Trim() + "/" + r["Numero"] + 
                                                 " del " + Convert.ToDateTime(r["DataEmissione"]).ToShortDateString());
                            // Six-field Name for storni of reversali/mandati: the originating
                            // IdRevMand, then the ritenuta storno id, with "0" when there is none.
                            child.Name = r["IdMovim"] + ";" + r["Esercizio"] + ";" + r["TipoMovimento"].ToString().Trim() + ";" + r["Numero"] +
                                         ";" + r["IdRevMand"] + ";" + r["IdRitenuta"];
                            child.ForeColor = _ColorStorni;
                            root.Nodes.Add(child);
                            // Only an SM with a non-zero ritenuta link gets a ritenuta child, read
                            // from ReversaliMandatiStorno by its storno id.
                            if (_idTipoMovim == "SM" && r["IdRitenuta"].ToString() != "0")
                            {
                                // Controllo Ritenute
                                tabella = "ReversaliMandatiStorno";
                                nomeId = "IdRevMandStorno";
                                DataTable dtRitenuta = _dataInterface.returnData(nomeId + " As Id, Esercizio, TipoMovimento, Numero, DataEmissione", 
                                    tabella, nomeId + " = " + r["IdRitenuta"], nomeId);
                                DataRow rRitenuta = dtRitenuta.Rows[0];
                                root = Searchnode(r["IdMovim"] + ";" + r["Esercizio"] + ";" + r["TipoMovimento"].ToString().Trim() + ";" + r["Numero"] +
                                    ";" + r["IdRevMand"] + ";" + r["IdRitenuta"], treeViewPconti);
                                if (root != null)
                                {
                                    child = new TreeNode(rRitenuta["Esercizio"] + "/" + rRitenuta["TipoMovimento"].ToString().Trim() + "/" + rRitenuta["Numero"] +
                                                         " del " + Convert.ToDateTime(rRitenuta["DataEmissione"]).ToShortDateString());
                                    child.Name = rRitenuta["Id"] + ";" + rRitenuta["Esercizio"] + ";" + rRitenuta["TipoMovimento"].ToString().Trim() + ";" + 
                                                 rRitenuta["Numero"];
                                    child.ForeColor = _ColorRitenF;
                                    root.Nodes.Add(child);
                                }
                                else
                                {
                                    root = new TreeNode("Errore creazione struttura storno ritenuta fiscale");
                                    root.Name = rRitenuta["Id"] + ";" + rRitenuta["Esercizio"] + ";" + rRitenuta["TipoMovimento"].ToString().Trim() +
                                                ";" + rRitenuta["Numero"];
                                    treeViewPconti.Nodes.Add(root);
                                }
                            }
                            // Reversale di provenienza
                            tabella = "ReversaliMandati";
                            nomeId = "IdRevMand";
                            DataTable dtRevMand = _dataInterface.returnData(nomeId + " As Id, Esercizio, TipoMovimento, Numero, DataEmissione, IsNull(IdRevMandRitenuta, 0) As IdRitenuta",
                                tabella, nomeId + " = " + r["IdRevMand"], nomeId);
                            DataRow rRevMand = dtRevMand.Rows[0];
                            root = Searchnode(r["IdMovim"] + ";" + r["Esercizio"] + ";" + r["TipoMovimento"].ToString().Trim() + ";" + r["Numero"] +
                                ";" + r["IdRevMand"] + ";" + r["IdRitenuta"], treeViewPconti);
                            if (root != null)
                            {
                                child = new TreeNode(rRevMand["Esercizio"] + "/" + rRevMand["TipoMovimento"].ToString().Trim() + "/" + rRevMand["Numero"] +
                                                     " del " + Convert.ToDateTime(rRevMand["DataEmissione"]).ToShortDateString());
                                child.Name = rRevMand["Id"] + ";" + rRevMand["Esercizio"] + ";" + rRevMand["TipoMovimento"].ToString().Trim() + ";" + 
                                             rRevMand["Numero"] + "; ;" + rRevMand["IdRitenuta"];
                                child.ForeColor = _ColorRevMan;
                                root.Nodes.Add(child);
                            }
                            else
                            {
                                root = new TreeNode("Errore creazione struttura reversali/mandati");
                                root.Name = rRevMand["Id"] + ";" + rRevMand["Esercizio"] + ";" + rRevMand["TipoMovimento"].ToString().Trim() +
                                            ";" + rRevMand["Numero"] + "; ;" + rRevMand["IdRitenuta"];
                                treeViewPconti.Nodes.Add(root);
                            }
                            break;
                    }
                }
                return treeViewPconti;
            }
            catch (Exception ex)
            {
                // Rethrows only the message; CaricaDati shows it.
                throw new Exception(ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Returns the first node whose Name equals the given text exactly, searching depth-first
        /// through at most four levels. Nodes any deeper are never found and yield null. Matching
        /// is on Name, never on the displayed Text.
        /// </summary>
        private TreeNode Searchnode(string nodetext, TreeView trv)
        {
            foreach (TreeNode nd1 in trv.Nodes)
            {
                if (nd1.Name == nodetext)
                {
                    return nd1;
                }
                else
                {
                    foreach (TreeNode nd2 in nd1.Nodes)
                    {
                        if (nd2.Name == nodetext)
                        {
                            return nd2;
                        }
                        else
                        {
                            foreach (TreeNode nd3 in nd2.Nodes)
                            {
                                if (nd3.Name == nodetext)
                                {
                                    return nd3;
                                }
                                else
                                {
                                    foreach (TreeNode nd4 in nd3.Nodes)
                                    {
                                        if (nd4.Name == nodetext)
                                        {
                                            return nd4;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }

        public override bool Salva()
        {
            return true;
        }
        private bool Insert()
        {
            return true;
        }
        private bool Aggiorna()
        {
            return true;
        }
        public override bool Elimina()
        {
            return true;
        }

        /// <summary>
        /// Empties the detail panel. Text, masked and currency fields are blanked. cboTipoDelibera
        /// returns to index 0 only when it already has a selection, because an unbound, empty combo
        /// cannot take index 0; other combos go straight to 0. Currency and masked fields inside a
        /// group box are set to "0" instead of being blanked.
        /// </summary>
        private void clearForms(bool clearCodice = true)
        {
            // The riaccertamento date is hidden by default; CaricaMovimento shows it again only
            // for A and I.
            lblDataEmissRR.Visible = false; dataemissRR.Visible = false;
            foreach (Control ctrl in pnlDettaglio.Controls)
            {
                if (ctrl is TextBox) ctrl.Text = "";
                if (ctrl is MaskedTextBox || ctrl is TextEditCurrency) ctrl.Text = "";
                if (ctrl is ComboBox)
                {
                    if (ctrl.Name == "cboTipoDelibera")
                    {
                        if (((ComboBox)ctrl).SelectedIndex != -1)
                            ((ComboBox)ctrl).SelectedIndex = 0;
                    }
                    else
                        ((ComboBox)ctrl).SelectedIndex = 0;
                }
                if (ctrl is CheckBox) ((CheckBox)ctrl).Checked = false;
                if (ctrl is GroupBox)
                {
                    foreach (Control ctrl2 in ctrl.Controls)
                    {
                        if (ctrl2 is TextBox) ctrl2.Text = "";
                        if (ctrl2 is MaskedTextBox || ctrl2 is TextEditCurrency) ctrl2.Text = "0";
                        if (ctrl2 is CheckBox) ((CheckBox)ctrl2).Checked = false;
                    }
                }
            }
            // Ritenuta and Netto stay hidden unless CaricaMovimento finds a non-zero ritenuta.
            lblRitenutaMovim.Visible = false;
            RitenutaMovimento.Visible = false;
            lblNettoMovim.Visible = false;
            NettoMovimento.Visible = false;

            DgvDett.DataSource = null;
            DgvDett.Refresh();
            btnStampa.Visible = false;
            // The colour strip takes the form's background, so it shows no category until
            // CaricaDettaglio paints it.
            pnlColorTipoMov.BackColor = BackColor;
        }

        /// <summary>
        /// Switches the summary layout by type. I, PI, M, LM, SI and SM use the full imponibile,
        /// percentuale, IVA, spese and totale layout ("III"); every other code shows a single
        /// "Importo" field ("AAA"). Moving from III to AAA shifts the summary label, the competenza
        /// field and the rimanenza label and field 270 px right, and moving back shifts them left.
        /// Example: starting from III, clicking an A node shifts +270, a second A node shifts
        /// nothing, then an M node shifts −270. Without _tipologiaMovPrec the offsets would pile
        /// up.
        /// </summary>
        private void ImpostaCampiAfterClickNode()
        {
            string tipologiaMov = _idTipoMovim == "I" || // Impegni
                                  _idTipoMovim == "PI" || // Impegni provvisori
                                  _idTipoMovim == "M" || // Mandati
                                  _idTipoMovim == "LM" || // Mandati provvisori
                                  _idTipoMovim == "SI" || // Storni impegni
                                  _idTipoMovim == "SM" // Storni mandati
                                  ? "III" : "AAA";
            if (tipologiaMov == "AAA")
            {
                lblFornitore.Text = "Corrispondente";
                lblCompetenzaMovim.Text = "Importo";
                // In the AAA layout the hidden totals are also blanked, although
                // AggiornaRiepilogoMovimento later writes them again while they stay hidden.
                lblPercentMovim.Visible = false; percentualemovimento.Visible = false; percentualemovimento.Text = "";
                lblIvaMovim.Visible = false; ivamovimento.Visible = false; ivamovimento.Text = "";
                lblSpeseMovim.Visible = false; spesemovimento.Visible = false; spesemovimento.Text = "";
                lblTotaleMovim.Visible = false; totalemovimento.Visible = false; totalemovimento.Text = "";
                PercRimanenzaMovim.Visible = false; PercRimanenzaMovim.Text = "";
                IvaRimanenzaMovim.Visible = false; IvaRimanenzaMovim.Text = "";
                SpeseRimanenzaMovim.Visible = false; SpeseRimanenzaMovim.Text = "";
                TotRimanenzaMovim.Visible = false; TotRimanenzaMovim.Text = "";
                if (_tipologiaMovPrec != "AAA")
                {
                    lblRiepilogoMovim.Left += 270;
                    lblCompetenzaMovim.Left += 270; competenzamovimento.Left += 270;
                    lblRimanenzeMovim.Left += 270; CompRimanenzaMovim.Left += 270;
                    _tipologiaMovPrec = "AAA";
                }
            }
            else if (tipologiaMov == "III")
            {
                lblFornitore.Text = "Fornitore";
                lblCompetenzaMovim.Text = "Imponibile";
                lblPercentMovim.Visible = true; percentualemovimento.Visible = true;
                lblIvaMovim.Visible = true; ivamovimento.Visible = true;
                lblSpeseMovim.Visible = true; spesemovimento.Visible = true;
                lblTotaleMovim.Visible = true; totalemovimento.Visible = true;
                PercRimanenzaMovim.Visible = true;
                IvaRimanenzaMovim.Visible = true;
                SpeseRimanenzaMovim.Visible = true;
                TotRimanenzaMovim.Visible = true;
                if (_tipologiaMovPrec != "III")
                {
                    lblRiepilogoMovim.Left += -270;
                    lblCompetenzaMovim.Left += -270; competenzamovimento.Left += -270;
                    lblRimanenzeMovim.Left += -270; CompRimanenzaMovim.Left += -270;
                    _tipologiaMovPrec = "III";
                }
            }
        }

        /// <summary>
        /// When the clicked node is already selected, AfterSelect is invoked directly with a
        /// ByMouse action, so clicking the current node reloads its detail.
        /// </summary>
        private void treeViewPconti_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeViewEventArgs ev = new TreeViewEventArgs(e.Node, TreeViewAction.ByMouse);
            if (ev.Node.IsSelected)
            {
                treeViewPconti_AfterSelect(treeViewPconti, ev);
            }
        }

        /// <summary>
        /// Loads the detail for the chosen node. The panel is cleared first. A node whose Name has
        /// one field (a type root) stops there, which leaves the panel empty. Otherwise the id and
        /// type are taken from the Name, the layout is switched, and the movement is loaded. Error
        /// nodes carry full Names and load like any other node. Exceptions from the load are shown
        /// in a message box.
        /// </summary>
        private void treeViewPconti_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                clearForms();
                _nodeCurrent = (e.Node as TreeNode);
                int nNode = e.Node.Name.Split(';').Count();
                if (nNode == 1) return;
                lblDettaglioMovim.Visible = true;
                pnlDettaglio.Visible = true;
                pnlColorTipoMov.Visible = true;
                _idTestaMovim = e.Node.Name.Split(';')[0];
                // The type comes from the node, not from the combo, so the following ImpostaDati
                // call inside CaricaMovimento points at the clicked node's own table.
                _idTipoMovim = e.Node.Name.Split(';')[2];

                ImpostaCampiAfterClickNode();
                // For M and SM the sixth Name field is the linked ritenuta id, "0" when none, and
                // its amount is shown as the ritenuta. Every other node passes "0" and signals
                // bRitenuta only through its ritenuta colour.
                if (_idTipoMovim == "M" || _idTipoMovim == "SM")
                {
                    CaricaMovimento(false, e.Node.Name.Split(';')[5]);
                }
                else
                {
                    CaricaMovimento(e.Node.ForeColor == _ColorRitenF, "0");
                }
                btnStampa.Visible = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Lettura dati movimento", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
            }
        }
        /// <summary>
        /// Loads one movement. It sets table info for _idTipoMovim, reads the header joined to the
        /// supplier view, loads the detail rows that GridDetailsQuery describes for the category,
        /// and for R/M and SR/SM reads the ritenuta amount. Header fields are filled before
        /// CaricaDettaglio, and Netto is computed only afterwards because it reads the total
        /// CaricaDettaglio produces.
        /// </summary>
        private void CaricaMovimento(bool bRitenuta, string idTestaRitenuta = "0")
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                ImpostaDati();
                // The left join keeps the header row even when no supplier is linked, and the
                // aliases give the supplier code and name fixed column names. The first row is
                // taken as the movement.
                DataRow dr = _dataInterface.returnData("*, ViewFornitoriCorrisp.CodiceRicerca As CodRicercaFornitore, " +
                                                       "ViewFornitoriCorrisp.Denominazione As DescFornitore", 
                    _tabella + " Left Join ViewFornitoriCorrisp On " + _tabella + ".IdFornCorrisp = ViewFornitoriCorrisp.IdFornCorrisp", 
                    _nomeId + " = " + _idTestaMovim, "").Rows[0];
                DataTable dt = new DataTable();
                DataRow drRitenutaDett = null;
                decimal Ritenuta = 0; 
                switch (_idTipoMovim)
                {
                    case "A":
                    case "I":
                        _ColorCorrente = _ColorAccImp;
                        // GridDetailsQuery supplies the column list, table, condition and ordering
                        // for the detail query of each category; the same four members are passed
                        // to returnData in every branch.
                        GridDetailsQuery t = new GridDetailsQuery();
                        t.AccertamentiImpegniOrdinariInterrogazioniGridDetail(_idTestaMovim);
                        dt = _dataInterface.returnData(t.itemName, t.tableName, t.whereCond, t.orderBy);
                        lblDataEmissRR.Visible = true; dataemissRR.Visible = true;
                        dataemissRR.Text = dr["DataRiaccReimp"].ToString();
                        break;
                    case "PA":
                    case "PI":
                        _ColorCorrente = _ColorAccImp;
                        t = new GridDetailsQuery();
                        t.AccertamentiImpegniProvvisoriInterrogazioniGridDetails(_idTestaMovim);
                        dt = _dataInterface.returnData(t.itemName, t.tableName, t.whereCond, t.orderBy);
                        break;
                    case "R":
                    case "M":
                        _ColorCorrente = _ColorRevMan;
                        t = new GridDetailsQuery();
                        t.ReversaliMandatiOrdinariInterrogazioniGridDetail(_idTestaMovim);
                        dt = _dataInterface.returnData(t.itemName, t.tableName, t.whereCond, t.orderBy);
                        if (idTestaRitenuta != "0")
                        {
                            // The ritenuta amount is the Competenza of the first detail row of the
                            // linked ritenuta movement.
                            drRitenutaDett = _dataInterface.returnData("Competenza", "DettaglioReversaliMandati", 
                                "IdRevMand = " + idTestaRitenuta, "").Rows[0];
                            Ritenuta = Convert.ToDecimal(drRitenutaDett["Competenza"]);
                        }
                        break;
                    case "LR":
                    case "LM":
                        _ColorCorrente = _ColorRevMan;
                        // LR and LM set only the colour and leave dt as an empty table.
                        break;
                    case "SA":
                    case "SI":
                        _ColorCorrente = _ColorStorni;
                        t = new GridDetailsQuery();
                        t.StornoAccertamentiImpegniOrdinariInterrogazioniGridDetail(_idTestaMovim);
                        dt = _dataInterface.returnData(t.itemName, t.tableName, t.whereCond, t.orderBy);
                        break;
                    case "SR":
                    case "SM":
                        _ColorCorrente = _ColorStorni;
                        t = new GridDetailsQuery();
                        t.StornoReversaliMandatiOrdinariInterrogazioniGridDetail(_idTestaMovim);
                        dt = _dataInterface.returnData(t.itemName, t.tableName, t.whereCond, t.orderBy);
                        if (idTestaRitenuta != "0")
                        {
                            drRitenutaDett = _dataInterface.returnData("Competenza", "DettaglioReversaliMandatiStorno",
                                "IdRevMandStorno = " + idTestaRitenuta, "").Rows[0];
                            Ritenuta = Convert.ToDecimal(drRitenutaDett["Competenza"]);
                        }
                        break;
                }

                // A ritenuta node keeps its own colour on the strip, whatever category colour the
                // switch chose.
                if (bRitenuta)
                {
                    _ColorCorrente = _ColorRitenF;
                }
                // The accounting year shown is the one typed in the search panel, not a value read
                // from the movement.
                EsercizioContabile.Text = EsercizContabRicerca.Text;
                esercizio.Text = dr["Esercizio"].ToString();
                TipoMovim.Text = _descMovim;
                numero.Text = dr["Numero"].ToString();
                dataemiss.Text = dr["DataEmissione"].ToString();
                codicericercafornitore.Text = dr["CodRicercaFornitore"].ToString();
                descfornitore.Text = dr["DescFornitore"].ToString();
                CaricaDettaglio(dt);
                // Netto = total − ritenuta. If the current culture reads the it-IT total
                // "1.220,00" as 1220, a ritenuta of 200 gives 1020.
                if (Ritenuta != 0)
                {
                    RitenutaMovimento.Text = Ritenuta.ToString();
                    NettoMovimento.Text = (Convert.ToDecimal(totalemovimento.Text) - Ritenuta).ToString();
                    lblRitenutaMovim.Visible = true;
                    RitenutaMovimento.Visible = true;
                    lblNettoMovim.Visible = true;
                    NettoMovimento.Visible = true;
                }
            }
            catch (Exception ex)
            {
                // Rethrows only the message; treeViewPconti_AfterSelect shows it and restores
                // nothing else.
                throw new Exception(ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Binds the detail rows, formats the grid, copies delibera and contratto from the first
        /// detail row only, recomputes the summary and paints the colour strip. An empty result
        /// makes Rows[0] throw, and the error is rethrown with the "Elenco dettaglio" heading.
        /// </summary>
        private void CaricaDettaglio(DataTable dt)
        {
            try
            {
                DgvDett.DataSource = null;
                DgvDett.DataSource = dt;
                ImpostaGrid();
                DataRow row = dt.Rows[0];
                if (row["IdCodificaDelibera"].ToString() != "")
                {
                    // A blank IdCodificaDelibera leaves the combo on the index that clearForms
                    // set.
                    cboTipoDelibera.SelectedValue = row["IdCodificaDelibera"];
                }
                numerodelibera.Text = row["NumeroDelibera"].ToString();
                datadelibera.Text = row["DataDelibera"].ToString();
                contratto.Text = row["Contratto"].ToString();
                AggiornaRiepilogoMovimento();
                pnlColorTipoMov.BackColor = _ColorCorrente;
            }
            catch (Exception ex)
            {
                string msg = "Elenco dettaglio\r\n";
                throw new System.Exception(msg + ex.Message);
            }
        }

        /// <summary>
        /// Shapes the grid to the column names the detail query returns; a name missing from the
        /// result makes the member access on that column fail. AAA types relabel the amount as
        /// "Importo" and hide the percentuale, IVA and spese columns. Ids, delibera data, chapter
        /// ids and descriptions are always hidden because they appear elsewhere or are internal.
        /// </summary>
        private void ImpostaGrid()
        {
            if (_idTipoMovim == "I" || _idTipoMovim == "PI" || _idTipoMovim == "M" || _idTipoMovim == "LM" || 
                _idTipoMovim == "SI" || _idTipoMovim == "SM")
            {
                DgvDett.Columns["Competenza"].HeaderText = "Imponibile";
                DgvDett.Columns["CompetenzaCapitoli"].HeaderText = "Capitolo Imponibile";
            }
            else
            {
                DgvDett.Columns["Competenza"].HeaderText = "Importo";
                DgvDett.Columns["CompetenzaCapitoli"].HeaderText = "Capitolo";
                DgvDett.Columns["AliquotaPercentualeCassa"].Visible = false;
                DgvDett.Columns["PercentualeCassa"].Visible = false;
                DgvDett.Columns["PercentualeCapitoli"].Visible = false;
                DgvDett.Columns["AliquotaPercentualeIva"].Visible = false;
                DgvDett.Columns["Iva"].Visible = false;
                DgvDett.Columns["IvaCapitoli"].Visible = false;
                DgvDett.Columns["Spese"].Visible = false;
                DgvDett.Columns["SpeseCapitoli"].Visible = false;
            }
            DgvDett.Columns["AliquotaPercentualeCassa"].HeaderText = "% Cassa";
            DgvDett.Columns["PercentualeCassa"].HeaderText = "Importo Percentuale";
            DgvDett.Columns["PercentualeCapitoli"].HeaderText = "Capitolo Percentuale";
            DgvDett.Columns["AliquotaPercentualeIva"].HeaderText = "% Iva";
            DgvDett.Columns["Iva"].HeaderText = "Importo Iva";
            DgvDett.Columns["IvaCapitoli"].HeaderText = "Capitolo Iva";
            DgvDett.Columns["Spese"].HeaderText = "Importo Spese";
            DgvDett.Columns["SpeseCapitoli"].HeaderText = "Capitolo Spese";
            // Each category hides its own detail id column, and the categories that show it in the
            // summary also hide the per-line rimanenza columns.
            switch (_idTipoMovim)
            {
                case "A":
                case "I":
                    DgvDett.Columns["IdDettAccImp"].Visible = false;
                    DgvDett.Columns["RimanenzaCompetenza"].Visible = false;
                    DgvDett.Columns["RimanenzaPercentuale"].Visible = false;
                    DgvDett.Columns["RimanenzaIva"].Visible = false;
                    DgvDett.Columns["RimanenzaSpese"].Visible = false;
                    break;
                case "PA":
                case "PI":
                    DgvDett.Columns["IdDettAccImpProvvisorio"].Visible = false;
                    DgvDett.Columns["RimanenzaCompetenza"].Visible = false;
                    DgvDett.Columns["RimanenzaPercentuale"].Visible = false;
                    DgvDett.Columns["RimanenzaIva"].Visible = false;
                    DgvDett.Columns["RimanenzaSpese"].Visible = false;
                    break;
                case "R":
                case "M":
                    DgvDett.Columns["IdDettRevMand"].Visible = false;
                    DgvDett.Columns["RimanenzaCompetenza"].Visible = false;
                    DgvDett.Columns["RimanenzaPercentuale"].Visible = false;
                    DgvDett.Columns["RimanenzaIva"].Visible = false;
                    DgvDett.Columns["RimanenzaSpese"].Visible = false;
                    break;
                case "LR":
                case "LM":
                    break;
                case "SA":
                case "SI":
                    DgvDett.Columns["IdDettAccImpStorno"].Visible = false;
                    DgvDett.Columns["IdDettAccImp"].Visible = false;
                    break;
                case "SR":
                case "SM":
                    DgvDett.Columns["IdDettRevMandStorno"].Visible = false;
                    DgvDett.Columns["IdDettRevMand"].Visible = false;
                    break;
            }
            DgvDett.Columns["IdCodificaDelibera"].Visible = false; 
            DgvDett.Columns["TipoDelibera"].Visible = false;
            DgvDett.Columns["DataDelibera"].Visible = false; 
            DgvDett.Columns["NumeroDelibera"].Visible = false; 
            DgvDett.Columns["Contratto"].Visible = false;
            DgvDett.Columns["IdPianoContiFinCompetenzaMov"].Visible = false; 
            DgvDett.Columns["DescCompetenzaCapitoli"].Visible = false;
            DgvDett.Columns["IdPianoContiFinPercentualeCassa"].Visible = false; 
            DgvDett.Columns["DescPercentualeCapitoli"].Visible = false;
            DgvDett.Columns["IdPianoContiFinIva"].Visible = false; 
            DgvDett.Columns["DescIvaCapitoli"].Visible = false;
            DgvDett.Columns["IdPianoContiFinSpese"].Visible = false; 
            DgvDett.Columns["DescSpeseCapitoli"].Visible = false;
            DgvDett.Columns["AliquotaPercentualeRitenutaFiscale"].Visible = false; 
            DgvDett.Columns["AliquotaPercentualeRitenutaPrevidenziale"].Visible = false;
            // AAA types give Causale two thirds of the grid width; the designer width of 766 gives
            // 766 * 2 / 3 = 510 in integer arithmetic.
            if (_idTipoMovim == "A" || _idTipoMovim == "PA" || _idTipoMovim == "R" || _idTipoMovim == "LR" || _idTipoMovim == "SA" || _idTipoMovim == "SR")
            {
                DgvDett.Columns["Causale"].Width = DgvDett.Width * 2 / 3;
            }
            DgvDett.Columns["Competenza"].Width = 75;
            DgvDett.Columns["CompetenzaCapitoli"].Width = 75;
            DgvDett.Columns["AliquotaPercentualeCassa"].Width = 55;
            DgvDett.Columns["PercentualeCassa"].Width = 80;
            DgvDett.Columns["PercentualeCapitoli"].Width = 80;
            DgvDett.Columns["AliquotaPercentualeIva"].Width = 55;
            DgvDett.Columns["Iva"].Width = 75;  DgvDett.Columns["IvaCapitoli"].Width = 75;
            DgvDett.Columns["Spese"].Width = 75; DgvDett.Columns["SpeseCapitoli"].Width = 75;
            DgvDett.Columns["Totale"].Width = 75;
            DgvDett.Columns["Causale"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["Competenza"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["CompetenzaCapitoli"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["AliquotaPercentualeCassa"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["PercentualeCassa"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["PercentualeCapitoli"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["AliquotaPercentualeIva"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["Iva"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["IvaCapitoli"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["Spese"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter; 
            DgvDett.Columns["SpeseCapitoli"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["Totale"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["Competenza"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["CompetenzaCapitoli"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["AliquotaPercentualeCassa"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["PercentualeCassa"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["PercentualeCapitoli"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["AliquotaPercentualeIva"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["Iva"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["IvaCapitoli"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["Spese"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["SpeseCapitoli"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            DgvDett.Columns["Totale"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopCenter;
            // Header style. EnableHeadersVisualStyles must be false for the Gainsboro header
            // background and the header fore colours below to take effect.
            DgvDett.ColumnHeadersDefaultCellStyle.Font = new Font("Cambria", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            DgvDett.DefaultCellStyle.Font = new Font(DefaultFont, FontStyle.Bold);
            DgvDett.ColumnHeadersDefaultCellStyle.BackColor = Color.Gainsboro;
            DgvDett.EnableHeadersVisualStyles = false;
            // Colour scheme: causale dark blue, amounts black, chapter columns dark cyan, rate
            // columns crimson; each header uses the same colour as its cells.
            DataGridViewColumn c = DgvDett.Columns["Causale"];
            c.HeaderCell.Style.ForeColor = Color.DarkBlue;
            DgvDett.Columns["Causale"].DefaultCellStyle.ForeColor = Color.DarkBlue;
            c = DgvDett.Columns["Competenza"];
            c.HeaderCell.Style.ForeColor = Color.Black;
            DgvDett.Columns["Competenza"].DefaultCellStyle.ForeColor = Color.Black;
            c = DgvDett.Columns["CompetenzaCapitoli"];
            c.HeaderCell.Style.ForeColor = Color.DarkCyan;
            DgvDett.Columns["CompetenzaCapitoli"].DefaultCellStyle.ForeColor = Color.DarkCyan;
            c = DgvDett.Columns["AliquotaPercentualeCassa"];
            c.HeaderCell.Style.ForeColor = Color.Crimson;
            DgvDett.Columns["AliquotaPercentualeCassa"].DefaultCellStyle.ForeColor = Color.Crimson;
            c = DgvDett.Columns["PercentualeCassa"];
            c.HeaderCell.Style.ForeColor = Color.Black;
            DgvDett.Columns["PercentualeCassa"].DefaultCellStyle.ForeColor = Color.Black;
            c = DgvDett.Columns["PercentualeCapitoli"];
            c.HeaderCell.Style.ForeColor = Color.DarkCyan;
            DgvDett.Columns["PercentualeCapitoli"].DefaultCellStyle.ForeColor = Color.DarkCyan;
            c = DgvDett.Columns["AliquotaPercentualeIva"];
            c.HeaderCell.Style.ForeColor = Color.Crimson;
            DgvDett.Columns["AliquotaPercentualeIva"].DefaultCellStyle.ForeColor = Color.Crimson;
            c = DgvDett.Columns["Iva"];
            c.HeaderCell.Style.ForeColor = Color.Black;
            DgvDett.Columns["Iva"].DefaultCellStyle.ForeColor = Color.Black;
            c = DgvDett.Columns["IvaCapitoli"];
            c.HeaderCell.Style.ForeColor = Color.DarkCyan;
            DgvDett.Columns["IvaCapitoli"].DefaultCellStyle.ForeColor = Color.DarkCyan;
            c = DgvDett.Columns["Spese"];
            c.HeaderCell.Style.ForeColor = Color.Black;
            DgvDett.Columns["Spese"].DefaultCellStyle.ForeColor = Color.Black;
            c = DgvDett.Columns["SpeseCapitoli"];
            c.HeaderCell.Style.ForeColor = Color.DarkCyan;
            DgvDett.Columns["SpeseCapitoli"].DefaultCellStyle.ForeColor = Color.DarkCyan;
            c = DgvDett.Columns["Totale"];
            c.HeaderCell.Style.ForeColor = Color.Black;
            DgvDett.Columns["Totale"].DefaultCellStyle.ForeColor = Color.Black;
            DgvDett.Refresh();
        }

        /// <summary>
        /// Sums the grid rows into the summary fields. Rimanenze are summed only for A, I, PA, PI,
        /// R and M; other types keep them at zero. Totale is competenza + percentuale + IVA +
        /// spese, so 1000 + 40 + 228.80 + 0 gives "1.268,80" after RoundEuro and it-IT formatting.
        /// A DBNull cell makes Convert.ToDecimal throw, and CaricaDettaglio's handler reports it.
        /// </summary>
        private void AggiornaRiepilogoMovimento()
        {
            decimal competenza = 0;
            decimal percentuale = 0;
            decimal iva = 0;
            decimal spese = 0;
            decimal compRimanenza = 0;
            decimal percRimanenza = 0;
            decimal ivaRimanenza = 0;
            decimal speseRimanenza = 0;
            bool bCalcRiman = false;
            // Zeroes every summary field first, so a failure part way through never leaves the
            // previous movement's figures on screen.
            competenzamovimento.Text = "0"; percentualemovimento.Text = "0"; ivamovimento.Text = "0"; spesemovimento.Text = "0";
            CompRimanenzaMovim.Text = "0"; PercRimanenzaMovim.Text = "0"; IvaRimanenzaMovim.Text = "0"; SpeseRimanenzaMovim.Text = "0";
            if (_idTipoMovim == "A" || _idTipoMovim == "I" || _idTipoMovim == "PA" || _idTipoMovim == "PI" || 
                _idTipoMovim == "R" || _idTipoMovim == "M")
            {
                bCalcRiman = true;
            }
            foreach(DataGridViewRow r in DgvDett.Rows)
            {
                competenza += Convert.ToDecimal(r.Cells["Competenza"].Value);
                percentuale += Convert.ToDecimal(r.Cells["PercentualeCassa"].Value);
                iva += Convert.ToDecimal(r.Cells["Iva"].Value);
                spese += Convert.ToDecimal(r.Cells["Spese"].Value);
                if (bCalcRiman)
                {
                    compRimanenza += Convert.ToDecimal(r.Cells["RimanenzaCompetenza"].Value);
                    percRimanenza += Convert.ToDecimal(r.Cells["RimanenzaPercentuale"].Value);
                    ivaRimanenza += Convert.ToDecimal(r.Cells["RimanenzaIva"].Value);
                    speseRimanenza += Convert.ToDecimal(r.Cells["RimanenzaSpese"].Value);
                }
            }
            // The it-IT format writes a dot for thousands and a comma for decimals, always with
            // two decimals.
            competenzamovimento.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(competenza.ToString()));
            percentualemovimento.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(percentuale.ToString()));
            ivamovimento.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(iva.ToString()));
            spesemovimento.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(spese.ToString()));

            totalemovimento.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro((competenza + percentuale + iva + spese).ToString()));
            CompRimanenzaMovim.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(compRimanenza.ToString()));
            PercRimanenzaMovim.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(percRimanenza.ToString()));
            IvaRimanenzaMovim.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(ivaRimanenza.ToString()));
            SpeseRimanenzaMovim.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro(speseRimanenza.ToString()));
            TotRimanenzaMovim.Text = string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", utilitiesSupport.RoundEuro((compRimanenza + percRimanenza + ivaRimanenza + speseRimanenza).ToString()));


            DgvDett.Refresh();
        }

        /// <summary>
        /// Opens the print form for the movement loaded last, using the type and id taken from the
        /// selected node. The button becomes visible only after a node loads without error.
        /// </summary>
        private void btnStampa_Click(object sender, EventArgs e)
        {
            FrmDatiStampaMovimenti f = new FrmDatiStampaMovimenti();
            f.EsercizioContabile = Convert.ToInt32(EsercizContabRicerca.Text);
            f.ShowForm("modifica", _idTipoMovim, Convert.ToInt32(_idTestaMovim), true, false, false);
        }

        /// <summary>
        /// Opens the application help file at a fixed topic id.
        /// </summary>
        public override void HelpTopic()
        {
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, 1005.ToString());
        }
        /// <summary>
        /// Disables every toolbar item of the MDI parent, then enables only close, print and help;
        /// save and delete stay disabled. The cast requires the parent to be an mdiForm.
        /// </summary>
        public override void setToolBarButtons()
        {
            foreach (ToolStripItem t in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
                t.Enabled = false;

            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;

            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
        }

        /// <summary>
        /// Releases the component container when disposing, then lets the base form dispose its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout: search panel, result tree and detail panel. Detail fields are read-only
        /// and cboTipoDelibera is disabled, so the detail area is display only. It wires the year,
        /// chapter and supplier TextChanged events, the chapter DoubleClick, the type
        /// SelectionChangeCommitted, the tree's AfterSelect and NodeMouseClick, both buttons and
        /// Load to the handlers above. The form is set TopMost.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.pnlColorTipoMov = new System.Windows.Forms.Panel();
            this.label5 = new System.Windows.Forms.Label();
            this.lblDettaglioMovim = new System.Windows.Forms.Label();
            this.pnlDettaglio = new System.Windows.Forms.Panel();
            this.TotRimanenzaMovim = new GarviZo.TextEditCurrency();
            this.SpeseRimanenzaMovim = new GarviZo.TextEditCurrency();
            this.IvaRimanenzaMovim = new GarviZo.TextEditCurrency();
            this.PercRimanenzaMovim = new GarviZo.TextEditCurrency();
            this.CompRimanenzaMovim = new GarviZo.TextEditCurrency();
            this.lblRimanenzeMovim = new System.Windows.Forms.Label();
            this.EsercizioContabile = new System.Windows.Forms.MaskedTextBox();
            this.label15 = new System.Windows.Forms.Label();
            this.btnStampa = new System.Windows.Forms.Button();
            this.cboTipoDelibera = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.numerodelibera = new System.Windows.Forms.MaskedTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.datadelibera = new System.Windows.Forms.MaskedTextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.DgvDett = new System.Windows.Forms.DataGridView();
            this.lblTotaleMovim = new System.Windows.Forms.Label();
            this.totalemovimento = new GarviZo.TextEditCurrency();
            this.lblSpeseMovim = new System.Windows.Forms.Label();
            this.lblIvaMovim = new System.Windows.Forms.Label();
            this.lblPercentMovim = new System.Windows.Forms.Label();
            this.lblCompetenzaMovim = new System.Windows.Forms.Label();
            this.spesemovimento = new GarviZo.TextEditCurrency();
            this.ivamovimento = new GarviZo.TextEditCurrency();
            this.percentualemovimento = new GarviZo.TextEditCurrency();
            this.competenzamovimento = new GarviZo.TextEditCurrency();
            this.lblRiepilogoMovim = new System.Windows.Forms.Label();
            this.descfornitore = new System.Windows.Forms.TextBox();
            this.lblFornitore = new System.Windows.Forms.Label();
            this.codicericercafornitore = new System.Windows.Forms.TextBox();
            this.lblCognome = new System.Windows.Forms.Label();
            this.contratto = new System.Windows.Forms.TextBox();
            this.dataemiss = new System.Windows.Forms.MaskedTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.dataemissRR = new System.Windows.Forms.MaskedTextBox();
            this.lblDataEmissRR = new System.Windows.Forms.Label();
            this.TipoMovim = new System.Windows.Forms.TextBox();
            this.numero = new System.Windows.Forms.MaskedTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.esercizio = new System.Windows.Forms.MaskedTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.btnElabora = new System.Windows.Forms.Button();
            this.pnlRicerca = new System.Windows.Forms.Panel();
            this.EsercizContabRicerca = new System.Windows.Forms.MaskedTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.DescCapitolo = new System.Windows.Forms.TextBox();
            this.DescFornitoreRicerca = new System.Windows.Forms.TextBox();
            this.btnLoadFornitori = new System.Windows.Forms.Button();
            this.lblFornitoreRicerca = new System.Windows.Forms.Label();
            this.CodRicFornRicerca = new System.Windows.Forms.TextBox();
            this.DataDeliberaRicerca = new System.Windows.Forms.MaskedTextBox();
            this.cboTipoDeliberaRicerca = new System.Windows.Forms.ComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.Capitolo = new System.Windows.Forms.TextBox();
            this.lblCapitolo = new System.Windows.Forms.Label();
            this.NumeroAl = new System.Windows.Forms.MaskedTextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.NumeroDal = new System.Windows.Forms.MaskedTextBox();
            this.lblNumero = new System.Windows.Forms.Label();
            this.AnnoCompRicerca = new System.Windows.Forms.MaskedTextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.DataEmissAl = new System.Windows.Forms.MaskedTextBox();
            this.cboTipoMovimento = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.DataEmissDal = new System.Windows.Forms.MaskedTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.treeViewPconti = new System.Windows.Forms.TreeView();
            this.label4 = new System.Windows.Forms.Label();
            this.lblNettoMovim = new System.Windows.Forms.Label();
            this.lblRitenutaMovim = new System.Windows.Forms.Label();
            this.NettoMovimento = new GarviZo.TextEditCurrency();
            this.RitenutaMovimento = new GarviZo.TextEditCurrency();
            this.pnlDettaglio.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvDett)).BeginInit();
            this.pnlRicerca.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlColorTipoMov
            // 
            this.pnlColorTipoMov.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlColorTipoMov.Location = new System.Drawing.Point(494, 721);
            this.pnlColorTipoMov.Name = "pnlColorTipoMov";
            this.pnlColorTipoMov.Size = new System.Drawing.Size(788, 12);
            this.pnlColorTipoMov.TabIndex = 248;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label5.Location = new System.Drawing.Point(0, 264);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(121, 15);
            this.label5.TabIndex = 252;
            this.label5.Text = "Elenco movimenti";
            // 
            // lblDettaglioMovim
            // 
            this.lblDettaglioMovim.AutoSize = true;
            this.lblDettaglioMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblDettaglioMovim.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.lblDettaglioMovim.Location = new System.Drawing.Point(491, 9);
            this.lblDettaglioMovim.Name = "lblDettaglioMovim";
            this.lblDettaglioMovim.Size = new System.Drawing.Size(139, 15);
            this.lblDettaglioMovim.TabIndex = 251;
            this.lblDettaglioMovim.Text = "Dettaglio movimento";
            // 
            // pnlDettaglio
            // 
            this.pnlDettaglio.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlDettaglio.Controls.Add(this.lblNettoMovim);
            this.pnlDettaglio.Controls.Add(this.lblRitenutaMovim);
            this.pnlDettaglio.Controls.Add(this.NettoMovimento);
            this.pnlDettaglio.Controls.Add(this.RitenutaMovimento);
            this.pnlDettaglio.Controls.Add(this.TotRimanenzaMovim);
            this.pnlDettaglio.Controls.Add(this.SpeseRimanenzaMovim);
            this.pnlDettaglio.Controls.Add(this.IvaRimanenzaMovim);
            this.pnlDettaglio.Controls.Add(this.PercRimanenzaMovim);
            this.pnlDettaglio.Controls.Add(this.CompRimanenzaMovim);
            this.pnlDettaglio.Controls.Add(this.lblRimanenzeMovim);
            this.pnlDettaglio.Controls.Add(this.EsercizioContabile);
            this.pnlDettaglio.Controls.Add(this.label15);
            this.pnlDettaglio.Controls.Add(this.btnStampa);
            this.pnlDettaglio.Controls.Add(this.cboTipoDelibera);
            this.pnlDettaglio.Controls.Add(this.label17);
            this.pnlDettaglio.Controls.Add(this.numerodelibera);
            this.pnlDettaglio.Controls.Add(this.label9);
            this.pnlDettaglio.Controls.Add(this.datadelibera);
            this.pnlDettaglio.Controls.Add(this.label16);
            this.pnlDettaglio.Controls.Add(this.DgvDett);
            this.pnlDettaglio.Controls.Add(this.lblTotaleMovim);
            this.pnlDettaglio.Controls.Add(this.totalemovimento);
            this.pnlDettaglio.Controls.Add(this.lblSpeseMovim);
            this.pnlDettaglio.Controls.Add(this.lblIvaMovim);
            this.pnlDettaglio.Controls.Add(this.lblPercentMovim);
            this.pnlDettaglio.Controls.Add(this.lblCompetenzaMovim);
            this.pnlDettaglio.Controls.Add(this.spesemovimento);
            this.pnlDettaglio.Controls.Add(this.ivamovimento);
            this.pnlDettaglio.Controls.Add(this.percentualemovimento);
            this.pnlDettaglio.Controls.Add(this.competenzamovimento);
            this.pnlDettaglio.Controls.Add(this.lblRiepilogoMovim);
            this.pnlDettaglio.Controls.Add(this.descfornitore);
            this.pnlDettaglio.Controls.Add(this.lblFornitore);
            this.pnlDettaglio.Controls.Add(this.codicericercafornitore);
            this.pnlDettaglio.Controls.Add(this.lblCognome);
            this.pnlDettaglio.Controls.Add(this.contratto);
            this.pnlDettaglio.Controls.Add(this.dataemiss);
            this.pnlDettaglio.Controls.Add(this.label8);
            this.pnlDettaglio.Controls.Add(this.dataemissRR);
            this.pnlDettaglio.Controls.Add(this.lblDataEmissRR);
            this.pnlDettaglio.Controls.Add(this.TipoMovim);
            this.pnlDettaglio.Controls.Add(this.numero);
            this.pnlDettaglio.Controls.Add(this.label1);
            this.pnlDettaglio.Controls.Add(this.label6);
            this.pnlDettaglio.Controls.Add(this.esercizio);
            this.pnlDettaglio.Controls.Add(this.label7);
            this.pnlDettaglio.Location = new System.Drawing.Point(494, 32);
            this.pnlDettaglio.Name = "pnlDettaglio";
            this.pnlDettaglio.Size = new System.Drawing.Size(788, 701);
            this.pnlDettaglio.TabIndex = 250;
            // 
            // TotRimanenzaMovim
            // 
            this.TotRimanenzaMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TotRimanenzaMovim.ForeColor = System.Drawing.Color.Black;
            this.TotRimanenzaMovim.Location = new System.Drawing.Point(649, 557);
            this.TotRimanenzaMovim.MaxLength = 255;
            this.TotRimanenzaMovim.Name = "TotRimanenzaMovim";
            this.TotRimanenzaMovim.ReadOnly = true;
            this.TotRimanenzaMovim.Size = new System.Drawing.Size(128, 21);
            this.TotRimanenzaMovim.TabIndex = 261;
            this.TotRimanenzaMovim.TabStop = false;
            // 
            // SpeseRimanenzaMovim
            // 
            this.SpeseRimanenzaMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.SpeseRimanenzaMovim.ForeColor = System.Drawing.Color.Black;
            this.SpeseRimanenzaMovim.Location = new System.Drawing.Point(509, 557);
            this.SpeseRimanenzaMovim.MaxLength = 255;
            this.SpeseRimanenzaMovim.Name = "SpeseRimanenzaMovim";
            this.SpeseRimanenzaMovim.ReadOnly = true;
            this.SpeseRimanenzaMovim.Size = new System.Drawing.Size(122, 21);
            this.SpeseRimanenzaMovim.TabIndex = 259;
            this.SpeseRimanenzaMovim.TabStop = false;
            // 
            // IvaRimanenzaMovim
            // 
            this.IvaRimanenzaMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.IvaRimanenzaMovim.ForeColor = System.Drawing.Color.Black;
            this.IvaRimanenzaMovim.Location = new System.Drawing.Point(369, 557);
            this.IvaRimanenzaMovim.MaxLength = 255;
            this.IvaRimanenzaMovim.Name = "IvaRimanenzaMovim";
            this.IvaRimanenzaMovim.ReadOnly = true;
            this.IvaRimanenzaMovim.Size = new System.Drawing.Size(122, 21);
            this.IvaRimanenzaMovim.TabIndex = 258;
            this.IvaRimanenzaMovim.TabStop = false;
            // 
            // PercRimanenzaMovim
            // 
            this.PercRimanenzaMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.PercRimanenzaMovim.ForeColor = System.Drawing.Color.Black;
            this.PercRimanenzaMovim.Location = new System.Drawing.Point(228, 557);
            this.PercRimanenzaMovim.MaxLength = 255;
            this.PercRimanenzaMovim.Name = "PercRimanenzaMovim";
            this.PercRimanenzaMovim.ReadOnly = true;
            this.PercRimanenzaMovim.Size = new System.Drawing.Size(122, 21);
            this.PercRimanenzaMovim.TabIndex = 257;
            this.PercRimanenzaMovim.TabStop = false;
            // 
            // CompRimanenzaMovim
            // 
            this.CompRimanenzaMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CompRimanenzaMovim.ForeColor = System.Drawing.Color.Black;
            this.CompRimanenzaMovim.Location = new System.Drawing.Point(88, 557);
            this.CompRimanenzaMovim.MaxLength = 255;
            this.CompRimanenzaMovim.Name = "CompRimanenzaMovim";
            this.CompRimanenzaMovim.ReadOnly = true;
            this.CompRimanenzaMovim.Size = new System.Drawing.Size(122, 21);
            this.CompRimanenzaMovim.TabIndex = 256;
            this.CompRimanenzaMovim.TabStop = false;
            // 
            // lblRimanenzeMovim
            // 
            this.lblRimanenzeMovim.AutoSize = true;
            this.lblRimanenzeMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblRimanenzeMovim.Location = new System.Drawing.Point(8, 560);
            this.lblRimanenzeMovim.Name = "lblRimanenzeMovim";
            this.lblRimanenzeMovim.Size = new System.Drawing.Size(80, 15);
            this.lblRimanenzeMovim.TabIndex = 260;
            this.lblRimanenzeMovim.Text = "Rimanenza";
            // 
            // EsercizioContabile
            // 
            this.EsercizioContabile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.EsercizioContabile.Location = new System.Drawing.Point(396, 8);
            this.EsercizioContabile.Mask = "9999";
            this.EsercizioContabile.Name = "EsercizioContabile";
            this.EsercizioContabile.ReadOnly = true;
            this.EsercizioContabile.Size = new System.Drawing.Size(46, 21);
            this.EsercizioContabile.TabIndex = 250;
            this.EsercizioContabile.TabStop = false;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label15.Location = new System.Drawing.Point(261, 11);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(129, 15);
            this.label15.TabIndex = 251;
            this.label15.Text = "Esercizio contabile";
            // 
            // btnStampa
            // 
            this.btnStampa.FlatAppearance.BorderSize = 2;
            this.btnStampa.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnStampa.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.btnStampa.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnStampa.Location = new System.Drawing.Point(316, 610);
            this.btnStampa.Name = "btnStampa";
            this.btnStampa.Size = new System.Drawing.Size(152, 50);
            this.btnStampa.TabIndex = 249;
            this.btnStampa.TabStop = false;
            this.btnStampa.Text = "Stampa movimento";
            this.btnStampa.UseVisualStyleBackColor = true;
            this.btnStampa.Click += new System.EventHandler(this.btnStampa_Click);
            // 
            // cboTipoDelibera
            // 
            this.cboTipoDelibera.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTipoDelibera.Enabled = false;
            this.cboTipoDelibera.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.cboTipoDelibera.FormattingEnabled = true;
            this.cboTipoDelibera.Location = new System.Drawing.Point(121, 109);
            this.cboTipoDelibera.Name = "cboTipoDelibera";
            this.cboTipoDelibera.Size = new System.Drawing.Size(283, 23);
            this.cboTipoDelibera.TabIndex = 246;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label17.Location = new System.Drawing.Point(8, 112);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(92, 15);
            this.label17.TabIndex = 247;
            this.label17.Text = "Tipo delibera";
            // 
            // numerodelibera
            // 
            this.numerodelibera.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.numerodelibera.Location = new System.Drawing.Point(502, 109);
            this.numerodelibera.Mask = "9999";
            this.numerodelibera.Name = "numerodelibera";
            this.numerodelibera.ReadOnly = true;
            this.numerodelibera.Size = new System.Drawing.Size(39, 21);
            this.numerodelibera.TabIndex = 242;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label9.Location = new System.Drawing.Point(439, 112);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(58, 15);
            this.label9.TabIndex = 245;
            this.label9.Text = "Numero";
            // 
            // datadelibera
            // 
            this.datadelibera.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.datadelibera.Location = new System.Drawing.Point(607, 109);
            this.datadelibera.Mask = "00/00/0000";
            this.datadelibera.Name = "datadelibera";
            this.datadelibera.ReadOnly = true;
            this.datadelibera.Size = new System.Drawing.Size(76, 21);
            this.datadelibera.TabIndex = 243;
            this.datadelibera.ValidatingType = typeof(System.DateTime);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label16.Location = new System.Drawing.Point(574, 112);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(27, 15);
            this.label16.TabIndex = 244;
            this.label16.Text = "del";
            // 
            // DgvDett
            // 
            this.DgvDett.AllowUserToAddRows = false;
            this.DgvDett.AllowUserToDeleteRows = false;
            this.DgvDett.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DgvDett.Location = new System.Drawing.Point(11, 236);
            this.DgvDett.Name = "DgvDett";
            this.DgvDett.Size = new System.Drawing.Size(766, 215);
            this.DgvDett.TabIndex = 241;
            // 
            // lblTotaleMovim
            // 
            this.lblTotaleMovim.AutoSize = true;
            this.lblTotaleMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblTotaleMovim.Location = new System.Drawing.Point(677, 471);
            this.lblTotaleMovim.Name = "lblTotaleMovim";
            this.lblTotaleMovim.Size = new System.Drawing.Size(47, 15);
            this.lblTotaleMovim.TabIndex = 240;
            this.lblTotaleMovim.Text = "Totale";
            // 
            // totalemovimento
            // 
            this.totalemovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.totalemovimento.ForeColor = System.Drawing.Color.Black;
            this.totalemovimento.Location = new System.Drawing.Point(649, 489);
            this.totalemovimento.MaxLength = 255;
            this.totalemovimento.Name = "totalemovimento";
            this.totalemovimento.ReadOnly = true;
            this.totalemovimento.Size = new System.Drawing.Size(128, 21);
            this.totalemovimento.TabIndex = 239;
            this.totalemovimento.TabStop = false;
            // 
            // lblSpeseMovim
            // 
            this.lblSpeseMovim.AutoSize = true;
            this.lblSpeseMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblSpeseMovim.Location = new System.Drawing.Point(540, 471);
            this.lblSpeseMovim.Name = "lblSpeseMovim";
            this.lblSpeseMovim.Size = new System.Drawing.Size(47, 15);
            this.lblSpeseMovim.TabIndex = 238;
            this.lblSpeseMovim.Text = "Spese";
            // 
            // lblIvaMovim
            // 
            this.lblIvaMovim.AutoSize = true;
            this.lblIvaMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblIvaMovim.Location = new System.Drawing.Point(415, 471);
            this.lblIvaMovim.Name = "lblIvaMovim";
            this.lblIvaMovim.Size = new System.Drawing.Size(27, 15);
            this.lblIvaMovim.TabIndex = 237;
            this.lblIvaMovim.Text = "IVA";
            // 
            // lblPercentMovim
            // 
            this.lblPercentMovim.AutoSize = true;
            this.lblPercentMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblPercentMovim.Location = new System.Drawing.Point(246, 471);
            this.lblPercentMovim.Name = "lblPercentMovim";
            this.lblPercentMovim.Size = new System.Drawing.Size(84, 15);
            this.lblPercentMovim.TabIndex = 236;
            this.lblPercentMovim.Text = "Percentuale";
            // 
            // lblCompetenzaMovim
            // 
            this.lblCompetenzaMovim.AutoSize = true;
            this.lblCompetenzaMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblCompetenzaMovim.Location = new System.Drawing.Point(102, 471);
            this.lblCompetenzaMovim.Name = "lblCompetenzaMovim";
            this.lblCompetenzaMovim.Size = new System.Drawing.Size(75, 15);
            this.lblCompetenzaMovim.TabIndex = 235;
            this.lblCompetenzaMovim.Text = "Imponibile";
            // 
            // spesemovimento
            // 
            this.spesemovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.spesemovimento.ForeColor = System.Drawing.Color.Black;
            this.spesemovimento.Location = new System.Drawing.Point(509, 489);
            this.spesemovimento.MaxLength = 255;
            this.spesemovimento.Name = "spesemovimento";
            this.spesemovimento.ReadOnly = true;
            this.spesemovimento.Size = new System.Drawing.Size(122, 21);
            this.spesemovimento.TabIndex = 233;
            this.spesemovimento.TabStop = false;
            // 
            // ivamovimento
            // 
            this.ivamovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.ivamovimento.ForeColor = System.Drawing.Color.Black;
            this.ivamovimento.Location = new System.Drawing.Point(369, 489);
            this.ivamovimento.MaxLength = 255;
            this.ivamovimento.Name = "ivamovimento";
            this.ivamovimento.ReadOnly = true;
            this.ivamovimento.Size = new System.Drawing.Size(122, 21);
            this.ivamovimento.TabIndex = 232;
            this.ivamovimento.TabStop = false;
            // 
            // percentualemovimento
            // 
            this.percentualemovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.percentualemovimento.ForeColor = System.Drawing.Color.Black;
            this.percentualemovimento.Location = new System.Drawing.Point(228, 489);
            this.percentualemovimento.MaxLength = 255;
            this.percentualemovimento.Name = "percentualemovimento";
            this.percentualemovimento.ReadOnly = true;
            this.percentualemovimento.Size = new System.Drawing.Size(122, 21);
            this.percentualemovimento.TabIndex = 231;
            this.percentualemovimento.TabStop = false;
            // 
            // competenzamovimento
            // 
            this.competenzamovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.competenzamovimento.ForeColor = System.Drawing.Color.Black;
            this.competenzamovimento.Location = new System.Drawing.Point(88, 489);
            this.competenzamovimento.MaxLength = 255;
            this.competenzamovimento.Name = "competenzamovimento";
            this.competenzamovimento.ReadOnly = true;
            this.competenzamovimento.Size = new System.Drawing.Size(122, 21);
            this.competenzamovimento.TabIndex = 230;
            this.competenzamovimento.TabStop = false;
            // 
            // lblRiepilogoMovim
            // 
            this.lblRiepilogoMovim.AutoSize = true;
            this.lblRiepilogoMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblRiepilogoMovim.Location = new System.Drawing.Point(8, 492);
            this.lblRiepilogoMovim.Name = "lblRiepilogoMovim";
            this.lblRiepilogoMovim.Size = new System.Drawing.Size(69, 15);
            this.lblRiepilogoMovim.TabIndex = 234;
            this.lblRiepilogoMovim.Text = "Riepilogo";
            // 
            // descfornitore
            // 
            this.descfornitore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.descfornitore.Location = new System.Drawing.Point(252, 194);
            this.descfornitore.MaxLength = 255;
            this.descfornitore.Name = "descfornitore";
            this.descfornitore.ReadOnly = true;
            this.descfornitore.Size = new System.Drawing.Size(523, 21);
            this.descfornitore.TabIndex = 228;
            this.descfornitore.TabStop = false;
            // 
            // lblFornitore
            // 
            this.lblFornitore.AutoSize = true;
            this.lblFornitore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblFornitore.Location = new System.Drawing.Point(8, 197);
            this.lblFornitore.Name = "lblFornitore";
            this.lblFornitore.Size = new System.Drawing.Size(65, 15);
            this.lblFornitore.TabIndex = 229;
            this.lblFornitore.Text = "Fornitore";
            // 
            // codicericercafornitore
            // 
            this.codicericercafornitore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.codicericercafornitore.Location = new System.Drawing.Point(121, 194);
            this.codicericercafornitore.MaxLength = 255;
            this.codicericercafornitore.Name = "codicericercafornitore";
            this.codicericercafornitore.ReadOnly = true;
            this.codicericercafornitore.Size = new System.Drawing.Size(122, 21);
            this.codicericercafornitore.TabIndex = 227;
            // 
            // lblCognome
            // 
            this.lblCognome.AutoSize = true;
            this.lblCognome.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblCognome.Location = new System.Drawing.Point(8, 156);
            this.lblCognome.Name = "lblCognome";
            this.lblCognome.Size = new System.Drawing.Size(65, 15);
            this.lblCognome.TabIndex = 226;
            this.lblCognome.Text = "Contratto";
            // 
            // contratto
            // 
            this.contratto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.contratto.Location = new System.Drawing.Point(121, 153);
            this.contratto.MaxLength = 255;
            this.contratto.Name = "contratto";
            this.contratto.ReadOnly = true;
            this.contratto.Size = new System.Drawing.Size(654, 21);
            this.contratto.TabIndex = 225;
            // 
            // dataemiss
            // 
            this.dataemiss.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.dataemiss.Location = new System.Drawing.Point(121, 71);
            this.dataemiss.Mask = "00/00/0000";
            this.dataemiss.Name = "dataemiss";
            this.dataemiss.ReadOnly = true;
            this.dataemiss.Size = new System.Drawing.Size(76, 21);
            this.dataemiss.TabIndex = 223;
            this.dataemiss.TabStop = false;
            this.dataemiss.ValidatingType = typeof(System.DateTime);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label8.Location = new System.Drawing.Point(8, 72);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(107, 15);
            this.label8.TabIndex = 224;
            this.label8.Text = "Data emissione";
            // 
            // dataemissRR
            // 
            this.dataemissRR.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.dataemissRR.Location = new System.Drawing.Point(465, 72);
            this.dataemissRR.Mask = "00/00/0000";
            this.dataemissRR.Name = "dataemissRR";
            this.dataemissRR.ReadOnly = true;
            this.dataemissRR.Size = new System.Drawing.Size(76, 21);
            this.dataemissRR.TabIndex = 221;
            this.dataemissRR.TabStop = false;
            this.dataemissRR.ValidatingType = typeof(System.DateTime);
            // 
            // lblDataEmissRR
            // 
            this.lblDataEmissRR.AutoSize = true;
            this.lblDataEmissRR.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblDataEmissRR.ForeColor = System.Drawing.Color.Black;
            this.lblDataEmissRR.Location = new System.Drawing.Point(249, 72);
            this.lblDataEmissRR.Name = "lblDataEmissRR";
            this.lblDataEmissRR.Size = new System.Drawing.Size(210, 15);
            this.lblDataEmissRR.TabIndex = 222;
            this.lblDataEmissRR.Text = "Data riaccertamento reimpegno";
            // 
            // TipoMovim
            // 
            this.TipoMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TipoMovim.Location = new System.Drawing.Point(298, 38);
            this.TipoMovim.MaxLength = 255;
            this.TipoMovim.Name = "TipoMovim";
            this.TipoMovim.ReadOnly = true;
            this.TipoMovim.Size = new System.Drawing.Size(270, 21);
            this.TipoMovim.TabIndex = 220;
            this.TipoMovim.TabStop = false;
            // 
            // numero
            // 
            this.numero.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.numero.Location = new System.Drawing.Point(689, 38);
            this.numero.Mask = "999999";
            this.numero.Name = "numero";
            this.numero.ReadOnly = true;
            this.numero.Size = new System.Drawing.Size(86, 21);
            this.numero.TabIndex = 219;
            this.numero.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(625, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(58, 15);
            this.label1.TabIndex = 218;
            this.label1.Text = "Numero";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label6.Location = new System.Drawing.Point(183, 41);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(109, 15);
            this.label6.TabIndex = 217;
            this.label6.Text = "Tipo movimento";
            // 
            // esercizio
            // 
            this.esercizio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.esercizio.Location = new System.Drawing.Point(80, 38);
            this.esercizio.Mask = "9999";
            this.esercizio.Name = "esercizio";
            this.esercizio.ReadOnly = true;
            this.esercizio.Size = new System.Drawing.Size(46, 21);
            this.esercizio.TabIndex = 215;
            this.esercizio.TabStop = false;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label7.Location = new System.Drawing.Point(8, 42);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(66, 15);
            this.label7.TabIndex = 216;
            this.label7.Text = "Esercizio";
            // 
            // btnElabora
            // 
            this.btnElabora.FlatAppearance.BorderSize = 2;
            this.btnElabora.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnElabora.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.btnElabora.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnElabora.Location = new System.Drawing.Point(181, 241);
            this.btnElabora.Name = "btnElabora";
            this.btnElabora.Size = new System.Drawing.Size(122, 39);
            this.btnElabora.TabIndex = 15;
            this.btnElabora.Text = "Avvia ricerca";
            this.btnElabora.UseVisualStyleBackColor = true;
            this.btnElabora.Click += new System.EventHandler(this.btnElabora_Click);
            // 
            // pnlRicerca
            // 
            this.pnlRicerca.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlRicerca.Controls.Add(this.EsercizContabRicerca);
            this.pnlRicerca.Controls.Add(this.label3);
            this.pnlRicerca.Controls.Add(this.DescCapitolo);
            this.pnlRicerca.Controls.Add(this.DescFornitoreRicerca);
            this.pnlRicerca.Controls.Add(this.btnLoadFornitori);
            this.pnlRicerca.Controls.Add(this.lblFornitoreRicerca);
            this.pnlRicerca.Controls.Add(this.CodRicFornRicerca);
            this.pnlRicerca.Controls.Add(this.DataDeliberaRicerca);
            this.pnlRicerca.Controls.Add(this.cboTipoDeliberaRicerca);
            this.pnlRicerca.Controls.Add(this.label14);
            this.pnlRicerca.Controls.Add(this.Capitolo);
            this.pnlRicerca.Controls.Add(this.lblCapitolo);
            this.pnlRicerca.Controls.Add(this.NumeroAl);
            this.pnlRicerca.Controls.Add(this.label13);
            this.pnlRicerca.Controls.Add(this.NumeroDal);
            this.pnlRicerca.Controls.Add(this.lblNumero);
            this.pnlRicerca.Controls.Add(this.AnnoCompRicerca);
            this.pnlRicerca.Controls.Add(this.label12);
            this.pnlRicerca.Controls.Add(this.label11);
            this.pnlRicerca.Controls.Add(this.DataEmissAl);
            this.pnlRicerca.Controls.Add(this.cboTipoMovimento);
            this.pnlRicerca.Controls.Add(this.label10);
            this.pnlRicerca.Controls.Add(this.DataEmissDal);
            this.pnlRicerca.Controls.Add(this.label2);
            this.pnlRicerca.Location = new System.Drawing.Point(3, 32);
            this.pnlRicerca.Name = "pnlRicerca";
            this.pnlRicerca.Size = new System.Drawing.Size(485, 202);
            this.pnlRicerca.TabIndex = 70;
            // 
            // EsercizContabRicerca
            // 
            this.EsercizContabRicerca.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.EsercizContabRicerca.Location = new System.Drawing.Point(140, 11);
            this.EsercizContabRicerca.Mask = "9999";
            this.EsercizContabRicerca.Name = "EsercizContabRicerca";
            this.EsercizContabRicerca.Size = new System.Drawing.Size(39, 21);
            this.EsercizContabRicerca.TabIndex = 1;
            this.EsercizContabRicerca.TextChanged += new System.EventHandler(this.EsercizContabRicerca_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(3, 14);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(129, 15);
            this.label3.TabIndex = 214;
            this.label3.Text = "Esercizio contabile";
            // 
            // DescCapitolo
            // 
            this.DescCapitolo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.DescCapitolo.Location = new System.Drawing.Point(164, 106);
            this.DescCapitolo.MaxLength = 255;
            this.DescCapitolo.Multiline = true;
            this.DescCapitolo.Name = "DescCapitolo";
            this.DescCapitolo.ReadOnly = true;
            this.DescCapitolo.Size = new System.Drawing.Size(316, 21);
            this.DescCapitolo.TabIndex = 9;
            this.DescCapitolo.TabStop = false;
            // 
            // DescFornitoreRicerca
            // 
            this.DescFornitoreRicerca.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.DescFornitoreRicerca.Location = new System.Drawing.Point(236, 170);
            this.DescFornitoreRicerca.MaxLength = 255;
            this.DescFornitoreRicerca.Name = "DescFornitoreRicerca";
            this.DescFornitoreRicerca.ReadOnly = true;
            this.DescFornitoreRicerca.Size = new System.Drawing.Size(244, 21);
            this.DescFornitoreRicerca.TabIndex = 14;
            this.DescFornitoreRicerca.TabStop = false;
            // 
            // btnLoadFornitori
            // 
            this.btnLoadFornitori.BackgroundImage = global::GarviZo.Properties.Resources.Reload;
            this.btnLoadFornitori.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.btnLoadFornitori.Location = new System.Drawing.Point(203, 165);
            this.btnLoadFornitori.Name = "btnLoadFornitori";
            this.btnLoadFornitori.Size = new System.Drawing.Size(27, 32);
            this.btnLoadFornitori.TabIndex = 13;
            this.btnLoadFornitori.UseVisualStyleBackColor = true;
            this.btnLoadFornitori.Click += new System.EventHandler(this.btnLoadFornitori_Click);
            // 
            // lblFornitoreRicerca
            // 
            this.lblFornitoreRicerca.AutoSize = true;
            this.lblFornitoreRicerca.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblFornitoreRicerca.Location = new System.Drawing.Point(4, 170);
            this.lblFornitoreRicerca.Name = "lblFornitoreRicerca";
            this.lblFornitoreRicerca.Size = new System.Drawing.Size(65, 15);
            this.lblFornitoreRicerca.TabIndex = 211;
            this.lblFornitoreRicerca.Text = "Fornitore";
            // 
            // CodRicFornRicerca
            // 
            this.CodRicFornRicerca.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.CodRicFornRicerca.Location = new System.Drawing.Point(75, 170);
            this.CodRicFornRicerca.MaxLength = 15;
            this.CodRicFornRicerca.Name = "CodRicFornRicerca";
            this.CodRicFornRicerca.Size = new System.Drawing.Size(122, 21);
            this.CodRicFornRicerca.TabIndex = 12;
            this.CodRicFornRicerca.TextChanged += new System.EventHandler(this.CodRicFornRicerca_TextChanged);
            // 
            // DataDeliberaRicerca
            // 
            this.DataDeliberaRicerca.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.DataDeliberaRicerca.Location = new System.Drawing.Point(404, 138);
            this.DataDeliberaRicerca.Mask = "00/00/0000";
            this.DataDeliberaRicerca.Name = "DataDeliberaRicerca";
            this.DataDeliberaRicerca.Size = new System.Drawing.Size(76, 21);
            this.DataDeliberaRicerca.TabIndex = 11;
            this.DataDeliberaRicerca.ValidatingType = typeof(System.DateTime);
            // 
            // cboTipoDeliberaRicerca
            // 
            this.cboTipoDeliberaRicerca.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTipoDeliberaRicerca.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.cboTipoDeliberaRicerca.FormattingEnabled = true;
            this.cboTipoDeliberaRicerca.Location = new System.Drawing.Point(146, 136);
            this.cboTipoDeliberaRicerca.Name = "cboTipoDeliberaRicerca";
            this.cboTipoDeliberaRicerca.Size = new System.Drawing.Size(252, 23);
            this.cboTipoDeliberaRicerca.TabIndex = 10;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label14.Location = new System.Drawing.Point(4, 139);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(136, 15);
            this.label14.TabIndex = 208;
            this.label14.Text = "Tipo e data delibera";
            // 
            // Capitolo
            // 
            this.Capitolo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.Capitolo.Location = new System.Drawing.Point(65, 106);
            this.Capitolo.MaxLength = 9;
            this.Capitolo.Name = "Capitolo";
            this.Capitolo.Size = new System.Drawing.Size(93, 21);
            this.Capitolo.TabIndex = 8;
            this.Capitolo.TextChanged += new System.EventHandler(this.Capitolo_TextChanged);
            this.Capitolo.DoubleClick += new System.EventHandler(this.Capitolo_DoubleClick);
            // 
            // lblCapitolo
            // 
            this.lblCapitolo.AutoSize = true;
            this.lblCapitolo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblCapitolo.Location = new System.Drawing.Point(3, 109);
            this.lblCapitolo.Name = "lblCapitolo";
            this.lblCapitolo.Size = new System.Drawing.Size(60, 15);
            this.lblCapitolo.TabIndex = 206;
            this.lblCapitolo.Text = "Capitolo";
            // 
            // NumeroAl
            // 
            this.NumeroAl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.NumeroAl.Location = new System.Drawing.Point(377, 42);
            this.NumeroAl.Mask = "999999";
            this.NumeroAl.Name = "NumeroAl";
            this.NumeroAl.Size = new System.Drawing.Size(53, 21);
            this.NumeroAl.TabIndex = 5;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label13.Location = new System.Drawing.Point(352, 45);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(19, 15);
            this.label13.TabIndex = 203;
            this.label13.Text = "al";
            // 
            // NumeroDal
            // 
            this.NumeroDal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.NumeroDal.Location = new System.Drawing.Point(293, 42);
            this.NumeroDal.Mask = "999999";
            this.NumeroDal.Name = "NumeroDal";
            this.NumeroDal.Size = new System.Drawing.Size(53, 21);
            this.NumeroDal.TabIndex = 4;
            // 
            // lblNumero
            // 
            this.lblNumero.AutoSize = true;
            this.lblNumero.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblNumero.Location = new System.Drawing.Point(205, 45);
            this.lblNumero.Name = "lblNumero";
            this.lblNumero.Size = new System.Drawing.Size(82, 15);
            this.lblNumero.TabIndex = 201;
            this.lblNumero.Text = "Numero dal";
            // 
            // AnnoCompRicerca
            // 
            this.AnnoCompRicerca.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.AnnoCompRicerca.Location = new System.Drawing.Point(140, 42);
            this.AnnoCompRicerca.Mask = "9999";
            this.AnnoCompRicerca.Name = "AnnoCompRicerca";
            this.AnnoCompRicerca.Size = new System.Drawing.Size(39, 21);
            this.AnnoCompRicerca.TabIndex = 3;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label12.Location = new System.Drawing.Point(3, 45);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(121, 15);
            this.label12.TabIndex = 107;
            this.label12.Text = "Anno competenza";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label11.Location = new System.Drawing.Point(223, 75);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(19, 15);
            this.label11.TabIndex = 105;
            this.label11.Text = "al";
            // 
            // DataEmissAl
            // 
            this.DataEmissAl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.DataEmissAl.Location = new System.Drawing.Point(248, 72);
            this.DataEmissAl.Mask = "00/00/0000";
            this.DataEmissAl.Name = "DataEmissAl";
            this.DataEmissAl.Size = new System.Drawing.Size(76, 21);
            this.DataEmissAl.TabIndex = 7;
            this.DataEmissAl.ValidatingType = typeof(System.DateTime);
            // 
            // cboTipoMovimento
            // 
            this.cboTipoMovimento.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTipoMovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.cboTipoMovimento.FormattingEnabled = true;
            this.cboTipoMovimento.Location = new System.Drawing.Point(271, 11);
            this.cboTipoMovimento.Name = "cboTipoMovimento";
            this.cboTipoMovimento.Size = new System.Drawing.Size(209, 23);
            this.cboTipoMovimento.TabIndex = 2;
            this.cboTipoMovimento.SelectionChangeCommitted += new System.EventHandler(this.cboTipoMovimento_SelectionChangeCommitted);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label10.Location = new System.Drawing.Point(185, 14);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(85, 15);
            this.label10.TabIndex = 103;
            this.label10.Text = "Tipo movim.";
            // 
            // DataEmissDal
            // 
            this.DataEmissDal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.DataEmissDal.Location = new System.Drawing.Point(140, 72);
            this.DataEmissDal.Mask = "00/00/0000";
            this.DataEmissDal.Name = "DataEmissDal";
            this.DataEmissDal.Size = new System.Drawing.Size(76, 21);
            this.DataEmissDal.TabIndex = 6;
            this.DataEmissDal.ValidatingType = typeof(System.DateTime);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(3, 75);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(131, 15);
            this.label2.TabIndex = 101;
            this.label2.Text = "Data emissione dal";
            // 
            // treeViewPconti
            // 
            this.treeViewPconti.Location = new System.Drawing.Point(3, 285);
            this.treeViewPconti.Name = "treeViewPconti";
            this.treeViewPconti.Size = new System.Drawing.Size(485, 448);
            this.treeViewPconti.TabIndex = 1;
            this.treeViewPconti.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewPconti_AfterSelect);
            this.treeViewPconti.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewPconti_NodeMouseClick);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.label4.Location = new System.Drawing.Point(0, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(126, 15);
            this.label4.TabIndex = 6;
            this.label4.Text = "Ricerca movimenti";
            // 
            // lblNettoMovim
            // 
            this.lblNettoMovim.AutoSize = true;
            this.lblNettoMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblNettoMovim.Location = new System.Drawing.Point(574, 528);
            this.lblNettoMovim.Name = "lblNettoMovim";
            this.lblNettoMovim.Size = new System.Drawing.Size(41, 15);
            this.lblNettoMovim.TabIndex = 265;
            this.lblNettoMovim.Text = "Netto";
            // 
            // lblRitenutaMovim
            // 
            this.lblRitenutaMovim.AutoSize = true;
            this.lblRitenutaMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.lblRitenutaMovim.Location = new System.Drawing.Point(574, 510);
            this.lblRitenutaMovim.Name = "lblRitenutaMovim";
            this.lblRitenutaMovim.Size = new System.Drawing.Size(61, 15);
            this.lblRitenutaMovim.TabIndex = 264;
            this.lblRitenutaMovim.Text = "Ritenuta";
            // 
            // NettoMovimento
            // 
            this.NettoMovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.NettoMovimento.ForeColor = System.Drawing.Color.Black;
            this.NettoMovimento.Location = new System.Drawing.Point(649, 525);
            this.NettoMovimento.MaxLength = 255;
            this.NettoMovimento.Name = "NettoMovimento";
            this.NettoMovimento.ReadOnly = true;
            this.NettoMovimento.Size = new System.Drawing.Size(128, 21);
            this.NettoMovimento.TabIndex = 263;
            this.NettoMovimento.TabStop = false;
            // 
            // RitenutaMovimento
            // 
            this.RitenutaMovimento.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.RitenutaMovimento.ForeColor = System.Drawing.Color.Black;
            this.RitenutaMovimento.Location = new System.Drawing.Point(649, 507);
            this.RitenutaMovimento.MaxLength = 255;
            this.RitenutaMovimento.Name = "RitenutaMovimento";
            this.RitenutaMovimento.ReadOnly = true;
            this.RitenutaMovimento.Size = new System.Drawing.Size(128, 21);
            this.RitenutaMovimento.TabIndex = 262;
            this.RitenutaMovimento.TabStop = false;
            // 
            // FrmInterrogazioni
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(1284, 738);
            this.Controls.Add(this.pnlColorTipoMov);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblDettaglioMovim);
            this.Controls.Add(this.pnlDettaglio);
            this.Controls.Add(this.btnElabora);
            this.Controls.Add(this.pnlRicerca);
            this.Controls.Add(this.treeViewPconti);
            this.Controls.Add(this.label4);
            this.Name = "FrmInterrogazioni";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Interrogazioni Movimenti";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmInterrogazioni_Load);
            this.pnlDettaglio.ResumeLayout(false);
            this.pnlDettaglio.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvDett)).EndInit();
            this.pnlRicerca.ResumeLayout(false);
            this.pnlRicerca.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
