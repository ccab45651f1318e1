/*
 * Shows a dialog with a movement's reference data and its payee or debtor details, saves those
 * details through DatiStampaMovimenti, and then prints the movement report together with any
 * linked withholding, split-VAT or assessment movements. ShowForm is the entry point. ImpostaDati
 * maps the movement-type code to a table, an id column and a description, then one row is read and
 * copied into the text boxes, ImpostaCampi locks fields, and the form opens modally. The button
 * runs Elabora, which fills the item hashtable, inserts or updates depending on the mode, then
 * calls ElaborazioneStampa. All of this passes through instance fields set in that order, so
 * ShowForm must run before the button can do anything meaningful.
 */
#region Using directives

using System;
using System.Collections;
using System.Data;
using System.Xml.Linq;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Configuration;
using CrystalDecisions.CrystalReports.Engine;
using DataEntityThier;
using ReportThier;

#endregion // Using directives

namespace GarviZo
{
    /// <summary>
    /// Modal form that is opened only through ShowForm. The caller may set EsercizioContabile and
    /// DescFormaPagRisc beforehand, because ShowForm and the print step read them.
    /// </summary>
    public class FrmDatiStampaMovimenti : Form
    {
        #region Form - Designer generated code
        /// <summary>
        /// Designer container, released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// InitializeComponent runs first, so the colour set below replaces the designer's fixed
        /// BackColor. Leaving _esercizioContabile at 0 makes every StampaMovimenti call use
        /// Program.annoAccesso, unless the EsercizioContabile setter supplies another year.
        /// </summary>
        public FrmDatiStampaMovimenti()
        {
            // Visual Studio Windows Forms Designer support
            InitializeComponent();

            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
            //
            _esercizioContabile = 0;
        } // Close costruttore

        /// <summary>
        /// Standard dispose pattern: the components container is released only when disposing is
        /// true, and the base Form always gets the call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null) components.Dispose();
            base.Dispose(disposing);
        } // Close Dispose

        #endregion // Form - Designer generated code

        /// <summary>
        /// mIdTestaMovim is the id passed to ShowForm. A non-zero mIdFornCorrisp means the row
        /// points to a registry supplier, and ImpostaCampi then locks the supplier fields.
        /// mIdDatiStampaMov is set only when a stored print-data row already exists. mIdRitenuta
        /// and mIdRitenutaSplit come from the loaded row, and 0 means no linked movement.
        /// </summary>
        private int mIdTestaMovim, mIdFornCorrisp, mIdDatiStampaMov, mIdRitenuta, mIdRitenutaSplit;

        /// <summary>
        /// Six per-table ids. ImpostaDati sets only the one matching the movement type, the rest
        /// keep 0, and all six are written into item by ImpostaHashTableCampi.
        /// </summary>
        private int mIdAccImp = 0;
        private int mIdAccImpProvv = 0;
        private int mIdAccImpStorno = 0;
        private int mIdRevMand = 0;
        private int mIdRevMandProvv = 0;
        private int mIdRevMandStorno = 0;
        /// <summary>
        /// Lower-cased mode, "nuovo" or "modifica". ShowForm turns "modifica" into "nuovo" when no
        /// stored row exists, so Elabora inserts instead of updating.
        /// </summary>
        private string _modalitaForm = "";
        /// <summary>
        /// Upper-cased type code such as "M", "R" or "SM". It is compared against the switch in
        /// ImpostaDati and against TipoMovimento values in the print step.
        /// </summary>
        private string _idTipoMovim = "";
        private string _descMovim = "";

        /// <summary>
        /// _tabella and _nomeId are the table name and id column picked by ImpostaDati. They are
        /// concatenated into every lookup query, so both stay empty for an unknown type code.
        /// </summary>
        private string _tabella = "";
        private string _nomeId = "";
        /// <summary>
        /// True for the debtor-side codes A, PA, SA, SR, R and LR. It swaps the captions in
        /// ImpostaCampi and selects ModalitàRiscossione instead of ModalitàPagamento in ShowForm.
        /// </summary>
        private bool _bDebitore;
        /// <summary>
        /// When set, ImpostaCampi disables the editable fields, and Elabora skips Insert or
        /// Aggiorna but still prints.
        /// </summary>
        private bool _bBloccaSalva; // 1.7.0_RC7_42
        private bool _bNuovoInsRevMand; // 1.7.0_RC7_54   Aggiunto il parametro per forzare la stampa dell'accertamento collegato all'inserimento Reversale '_NE_
        private bool _bNuovoInsRevMandDaAccImp; // 1.7.0_RC7_56   Aggiunto il parametro per forzare la stampa dell'accertamento collegato all'inserimento Reversale qualora basati su un accertamento '_BU_'

        //Aggiunta x gestione ritenute sulla stampa dei movimenti su secondario
        private string _strRitenuta = "";
        /// <summary>
        /// Select-list fragments that always yield columns IdRitenuta and IdRitenutaSplit. They
        /// default to "Null As ..." so ShowForm can read both columns for every type. Only M, LM
        /// and SM map them to real columns.
        /// </summary>
        private string _strRitenutaSplit = "";
        /// <summary>
        /// Extra left join for the split-VAT link table; it stays empty for types without one. Each
        /// non-empty value starts with a space so it can be appended straight after another join.
        /// </summary>
        private string strSplitJoin = "";
        /// <summary>
        /// Row loaded by ShowForm, kept so Aggiorna can pass it to generaXmlUpdate.
        /// </summary>
        DataRow dr;
        /// <summary>
        /// Year used for StampaMovimenti.EsercizioCorrente; 0 means fall back to
        /// Program.annoAccesso.
        /// </summary>
        private int _esercizioContabile;

        //Aggiunta x modifica visualizzazione forma di richiesta RP (mod.quietanza)
        private string _descFormaPagRisc;
 
        /// <summary>
        /// Query and write helper used for every read (returnData) and for the insert or update
        /// (ModifyTable).
        /// </summary>
        private DataInterface _dataInterface = new DataInterface();
        private UtilitiesSupport utilitiesSupport = new UtilitiesSupport();

        /// <summary>
        /// Field name to value map handed to generaXmlInsert or generaXmlUpdate. It is rebuilt from
        /// scratch on each Elabora.
        /// </summary>
        private Hashtable item = new Hashtable();
        /// <summary>
        /// Designer controls. The supplier and payment text boxes are the user-editable data. The
        /// groupBoxRifMov children are display-only and get disabled in ImpostaCampi.
        /// </summary>
        private Label lblNote;
        private TextBox note;
        private Label lblModalita;
        private TextBox modalitapagam;
        private GroupBox groupBoxRifMov;
        private TextBox TipoMovim;
        private MaskedTextBox numero;
        private Label label3;
        private Label label21;
        private MaskedTextBox dataemissione;
        private Label label22;
        private MaskedTextBox esercizio;
        private Label label23;
        private GroupBox groupBoxFornitore;
        private Label lblLocalita;
        private TextBox localitaforn;
        private Label label1;
        private TextBox indirizzoforn;
        private Label lblDenominaz;
        private TextBox denominazioneforn;
        private Button btnElabora;
        private GroupBox groupBoxOpzioni;
        private RadioButton rbStampaEffettiva;
        private RadioButton rbStampaVideo;

        /// <summary>
        /// Write-only. Set it before the button is pressed; leaving it 0 means ElaborazioneStampa
        /// uses Program.annoAccesso.
        /// </summary>
        public int EsercizioContabile
        {
            set { _esercizioContabile = value; }
        }

        // Aggiunta x modifica visualizzazione forma di richiesta RP (mod.quietanza)
        public string DescFormaPagRisc 
        {
            // Must be set before ShowForm, which copies it into modalitapagam when either
            // new-reversal flag is true.
            set { _descFormaPagRisc = value; }
        }

        /// <summary>
        /// Nothing happens on Load; all setup is done by ShowForm before ShowDialog.
        /// </summary>
        private void FrmDatiStampaMovimenti_Load(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Called by ShowForm only after the fields are filled, because the supplier lock depends
        /// on mIdFornCorrisp. It selects video output by default and relabels the captions for
        /// debtors. Group titles are coloured while each child is reset to ControlText, because
        /// child controls inherit ForeColor from their container.
        /// </summary>
        private void ImpostaCampi()
        {
            rbStampaVideo.Checked = true;

            if (_bDebitore)
            {
                groupBoxFornitore.Text = "Debitore";
                lblModalita.Text = "Mod. riscossione";
            }

            //
            groupBoxRifMov.ForeColor = Color.Crimson;
            // Reference fields (year, number, type, date) are always disabled, since they identify
            // the movement and are not saved here.
            foreach (Control c in groupBoxRifMov.Controls)
            {
                c.ForeColor = SystemColors.ControlText;
                c.Enabled = false;
            }

            groupBoxFornitore.ForeColor = Color.Crimson;
            foreach (Control c in groupBoxFornitore.Controls)
            {
                c.ForeColor = SystemColors.ControlText;

                // A registry-linked supplier (mIdFornCorrisp not 0) or a blocked save disables
                // name, address and locality, so the printed values come from the loaded row.
                if (mIdFornCorrisp != 0 || _bBloccaSalva)
                {
                    c.Enabled = false;
                }
            }
            
            // 1.7.0_RC7_42
            if (_bBloccaSalva)
            {
                // Payment mode and notes sit outside the supplier group, so they are only locked
                // when saving is blocked.
                modalitapagam.Enabled = false;
                note.Enabled = false;
            }

            // The options group stays enabled even when saving is blocked, so output can still be
            // switched between printer and screen.
            groupBoxOpzioni.ForeColor = Color.DarkBlue;
            foreach (Control c in groupBoxOpzioni.Controls)
            {
                c.ForeColor = SystemColors.ControlText;
            }
        }

        /// <summary>
        /// Loads the movement identified by idTipoMovimento and idMovimento and opens the dialog
        /// modally. The three optional flags default to false. Any exception, including a missing
        /// row, is shown in a message box, and the dialog does not open.
        /// </summary>
        public void ShowForm(string modalitàForm, string idTipoMovimento, int idMovimento, bool bBloccaSalva = false, bool bNuovoInsRevMand = false, bool bNuovoInsRevMandDaAccImp = false)
        {
            try
            {
                // Case is normalised here so later comparisons with "nuovo", "modifica" and the
                // type codes match inputs like "Nuovo" or "m".
                _modalitaForm = modalitàForm.ToLower();
                mIdTestaMovim = idMovimento;
                _idTipoMovim = idTipoMovimento.ToUpper();

                // 1.7.0_RC7_42
                _bBloccaSalva = bBloccaSalva;

                // 1.7.0_RC7_54   Aggiunto il parametro per forzare la stampa dell'accertamento collegato all'inserimento Reversale '_NE_'
                _bNuovoInsRevMand = bNuovoInsRevMand;

                // 1.7.0_RC7_56   Aggiunto il parametro per forzare la stampa dell'accertamento collegato all'inserimento Reversale qualora basati su un accertamento '_BU_'
                _bNuovoInsRevMandDaAccImp = bNuovoInsRevMandDaAccImp;

                // Must run before the query is built, because it sets _tabella, _nomeId,
                // _descMovim, the withholding fragments and _bDebitore. An unknown code leaves
                // _tabella empty, the query fails, and the catch below reports it.
                ImpostaDati();

                // Local row; it is copied to the field this.dr once the query has picked the
                // branch.
                DataRow dr;

                // Both choices are aliased TipoModalita, so later code reads one column name
                // whether the form shows a payee or a debtor.
                string qForma = (!_bDebitore ? "ViewFornitoriCorrisp.ModalitàPagamento" : "ViewFornitoriCorrisp.ModalitàRiscossione") + " As TipoModalita";

                // New mode reads only the movement and the registry supplier; no stored print data
                // is joined.
                if (_modalitaForm == "nuovo")
                {
                    // For type "M" and id 57 the condition becomes ReversaliMandati.IdRevMand = 57
                    // and the split join adds LinkMandRevSplitIVA. Rows[0] throws when nothing
                    // matches, which ends in the catch.
                    dr = _dataInterface.returnData(_tabella + ".Esercizio, Numero, DataEmissione, " + _tabella + ".IdEnte, " +
                        _tabella + ".IdFornCorrisp, " + _strRitenuta + ", " + _strRitenutaSplit + ", " + qForma + ", ViewFornitoriCorrisp.Note, ViewFornitoriCorrisp.Denominazione, " +
                        "ViewFornitoriCorrisp.Indirizzo, ViewFornitoriCorrisp.Localita", _tabella + " Left Join ViewFornitoriCorrisp On " +
                        _tabella + ".IdFornCorrisp = ViewFornitoriCorrisp.IdFornCorrisp " + strSplitJoin, _tabella +
                        "." + _nomeId + " = " + mIdTestaMovim, ""
                        ).Rows[0];
                }
                else
                {
                    // Edit mode also left-joins the stored print data on the same id column.
                    // DSM.Note is renamed NoteDSM so it does not clash with the supplier's Note.
                    // When no stored row exists, the DSM columns come back null.
                    dr = _dataInterface.returnData(_tabella + ".Esercizio, Numero, DataEmissione, " + _tabella + ".IdEnte, " +
                        _tabella + ".IdFornCorrisp, " + _strRitenuta + ", " + _strRitenutaSplit + ", " + qForma + ", ViewFornitoriCorrisp.Note, ViewFornitoriCorrisp.Denominazione, " +
                        "ViewFornitoriCorrisp.Indirizzo, ViewFornitoriCorrisp.Localita, DSM.IdDatiStampaMovimenti, DSM.DenominazioneForn, " +
                        "DSM.IndirizzoForn, DSM.CapLocalitaForn, DSM.DatiPagamento, DSM.Note As NoteDSM", _tabella +
                        " Left Join ViewFornitoriCorrisp On " + _tabella + ".IdFornCorrisp = ViewFornitoriCorrisp.IdFornCorrisp " +
                        "Left Join DatiStampaMovimenti DSM On " + _tabella + "." + _nomeId + " = DSM." + _nomeId + strSplitJoin,
                        _tabella + "." + _nomeId + " = " + mIdTestaMovim, "").Rows[0];
                }

                // Kept for Aggiorna. Without this assignment generaXmlUpdate would receive a null
                // row.
                this.dr = dr;

                // These reference values are displayed only. ElaborazioneStampa later reads
                // esercizio and numero back from these boxes as its print range.
                esercizio.Text = dr["Esercizio"].ToString();
                numero.Text = dr["Numero"].ToString();
                TipoMovim.Text = _descMovim;
                dataemissione.Text = dr["DataEmissione"].ToString();

                //Aggiunta x gestione ritenute sulla stampa dei movimenti su secondario
                mIdRitenuta = dr["IdRitenuta"].ToString() == "" ? 0 : Convert.ToInt32(dr["IdRitenuta"]);
                // A null database value converts to an empty string, so a missing link becomes 0,
                // meaning no linked movement is merged.
                mIdRitenutaSplit = dr["IdRitenutaSplit"].ToString() == "" ? 0 : Convert.ToInt32(dr["IdRitenutaSplit"]);

                // Edit mode with no stored row falls back to new mode, so Elabora inserts, and the
                // fields below are prefilled from the registry.
                if (_modalitaForm == "modifica")
                {
                    if (dr["IdDatiStampaMovimenti"].ToString() != "") mIdDatiStampaMov = Convert.ToInt32(dr["IdDatiStampaMovimenti"]);
                    else _modalitaForm = "nuovo";
                }

                // New mode copies the supplier and its payment mode and notes from the registry
                // only when the movement has IdFornCorrisp. Otherwise the boxes keep their current
                // text for manual entry.
                if (_modalitaForm == "nuovo")
                {
                    if (dr["IdFornCorrisp"].ToString() != "")
                    {
                        mIdFornCorrisp = Convert.ToInt32(dr["IdFornCorrisp"]);
                        denominazioneforn.Text = dr["Denominazione"].ToString().Trim();
                        indirizzoforn.Text = dr["Indirizzo"].ToString().Trim();
                        localitaforn.Text = dr["Localita"].ToString().Trim();
                        modalitapagam.Text = dr["TipoModalita"].ToString().Trim();
                        note.Text = dr["Note"].ToString().Trim();
                    }
                }
                else
                {
                    // Edit mode: registry data wins for name, address and locality when a supplier
                    // is linked. Otherwise the stored DSM values are shown. Payment details and
                    // notes always come from the stored row.
                    if (dr["IdFornCorrisp"].ToString() != "")
                    {
                        mIdFornCorrisp = Convert.ToInt32(dr["IdFornCorrisp"]);
                        denominazioneforn.Text = dr["Denominazione"].ToString().Trim();
                        indirizzoforn.Text = dr["Indirizzo"].ToString().Trim();
                        localitaforn.Text = dr["Localita"].ToString().Trim();
                    }
                    else
                    {
                        denominazioneforn.Text = dr["DenominazioneForn"].ToString().Trim();
                        indirizzoforn.Text = dr["IndirizzoForn"].ToString().Trim();
                        localitaforn.Text = dr["CapLocalitaForn"].ToString().Trim();
                    }

                    modalitapagam.Text = dr["DatiPagamento"].ToString().Trim();
                    note.Text = dr["NoteDSM"].ToString();
                }

                // 1.7.8a_FG_FIX Per i mandati di quietanza la mod. di pagamento viene presa direttamente dalla='..FORMA DI RISCOSSIONE'
                //          della causale collegata, tranne in caso di successiva modif. Pertanto qui viene forzata la descrizione della stampa
                //          della forma di quietanza qualora sia un nuovo inserimento
                if (_bNuovoInsRevMand || _bNuovoInsRevMandDaAccImp)
                {
                    // Applied after either branch, so for a newly inserted reversal the caller's
                    // collection-form text replaces whatever was loaded from the registry or the
                    // stored row.
                    modalitapagam.Text = _descFormaPagRisc;
                }

                // Runs after the values are loaded, because the lock on the supplier fields reads
                // mIdFornCorrisp set above.
                ImpostaCampi();

                // ShowDialog blocks until Elabora calls Close or the user closes the window, so
                // ShowForm returns only after any save and print have finished.
                CenterToScreen();
                //
                ShowDialog();
            }
            catch (Exception ex)
            {
                // Prefix joined with the exception text. This covers failed queries, an empty
                // result and conversion errors.
                string strMsg = "Errore nel caricamento schermata dati aggiuntivi movimento\r\n";

                MessageBox.Show(strMsg + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Maps the type code to its table, id column and description, and copies the movement id
        /// into the matching per-table field. The debtor flag and withholding fragments are reset
        /// first, so types that do not set them keep the no-link defaults. For "LM" and id 9, the
        /// condition becomes ReversaliMandatiProvvisori.IdRevMandProvvisorio = 9.
        /// </summary>
        private void ImpostaDati()
        {
            _bDebitore = false;

            //Aggiunta x gestione ritenute sulla stampa dei movimenti su secondario
            _strRitenuta = "Null As IdRitenuta";
            _strRitenutaSplit = "Null as IdRitenutaSplit";

            strSplitJoin = "";

            switch (_idTipoMovim)
            {
                case "I":
                    _descMovim = "Impegno";
                    _tabella = "AccertamentiImpegni";
                    _nomeId = "IdAccImp";
                    mIdAccImp = mIdTestaMovim;
                    break;
                case "PI":
                    _descMovim = "Impegno provvisorio";
                    _tabella = "AccertamentiImpegniProvvisori";
                    _nomeId = "IdAccImpProvvisorio";
                    mIdAccImpProvv = mIdTestaMovim;
                    break;
                case "SI":
                    _descMovim = "Storno Impegno";
                    _tabella = "AccertamentiImpegniStorno";
                    _nomeId = "IdAccImpStorno";
                    mIdAccImpStorno = mIdTestaMovim;
                    break;
                case "SM":
                    _descMovim = "Storno Mandato";
                    _tabella = "ReversaliMandatiStorno";
                    _nomeId = "IdRevMandStorno";
                    mIdRevMandStorno = mIdTestaMovim;

                    // Only M, LM and SM read real withholding and split-VAT ids. Their reversal
                    // counterparts R, LR and SR keep the null defaults.
                    _strRitenuta = "IdRevMandRitenutaStorno As IdRitenuta";
                    _strRitenutaSplit = "IdRevSplitIVAStorno as IdRitenutaSplit";
                    strSplitJoin = " left Join LinkStornoMandRevSplitIVA " + 
                        " on LinkStornoMandRevSplitIVA.IdRevMandStorno = ReversaliMandatiStorno.IdRevMandStorno";
                    break;
                case "M":
                    _descMovim = "Mandato";
                    _tabella = "ReversaliMandati";
                    _nomeId = "IdRevMand";
                    mIdRevMand = mIdTestaMovim;

                    _strRitenuta = "IdRevMandRitenuta As IdRitenuta";
                    _strRitenutaSplit = "IdRevSplitIVA as IdRitenutaSplit";
                    strSplitJoin = " left Join LinkMandRevSplitIVA " +
                        " on LinkMandRevSplitIVA.IdRevMand = ReversaliMandati.IdRevMand";
                    break;
                case "LM":
                    _descMovim = "Mandato provvisorio";
                    _tabella = "ReversaliMandatiProvvisori";
                    _nomeId = "IdRevMandProvvisorio";
                    mIdRevMandProvv = mIdTestaMovim;

                    _strRitenuta = "IdRevMandRitenutaProvvisorio As IdRitenuta";
                    _strRitenutaSplit = "IdRevMandRitenutaProvvisorioSplit as IdRitenutaSplit";
                    strSplitJoin = " left Join LinkProvvisorioMandRevSplitIVA " +
                        " on LinkProvvisorioMandRevSplitIVA.IdRevMandProvvisorio = ReversaliMandatiProvvisori.IdRevMandProvvisorio";
                    break;
                case "A":
                    _descMovim = "Accertamento";
                    _tabella = "AccertamentiImpegni";
                    _nomeId = "IdAccImp";
                    mIdAccImp = mIdTestaMovim;
                    _bDebitore = true;
                    break;
                case "PA":
                    _descMovim = "Accertamento provvisorio";
                    _tabella = "AccertamentiImpegniProvvisori";
                    _nomeId = "IdAccImpProvvisorio";
                    mIdAccImpProvv = mIdTestaMovim;
                    _bDebitore = true;
                    break;
                case "SA":
                    _descMovim = "Storno Accertamento";
                    _tabella = "AccertamentiImpegniStorno";
                    _nomeId = "IdAccImpStorno";
                    mIdAccImpStorno = mIdTestaMovim;
                    _bDebitore = true;
                    break;
                case "SR":
                    _descMovim = "Storno Reversale";
                    _tabella = "ReversaliMandatiStorno";
                    _nomeId = "IdRevMandStorno";
                    mIdRevMandStorno = mIdTestaMovim;
                    _bDebitore = true;
                    break;
                case "R":
                    _descMovim = "Reversale";
                    _tabella = "ReversaliMandati";
                    _nomeId = "IdRevMand";
                    mIdRevMand = mIdTestaMovim;
                    _bDebitore = true;
                    break;
                case "LR":
                    _descMovim = "Reversale provvisoria";
                    _tabella = "ReversaliMandatiProvvisori";
                    _nomeId = "IdRevMandProvvisorio";
                    mIdRevMandProvv = mIdTestaMovim;
                    _bDebitore = true;
                    break;
                // An unknown code changes nothing, so _tabella and _nomeId stay as they were and
                // the query in ShowForm fails.
                default:
                    break;
            }
        }

        /// <summary>
        /// Clear comes first because Hashtable.Add throws on a duplicate key, and Elabora can run
        /// again after a failed save. The seven ids are stored as strings. The form's controls are
        /// then passed to setHashTableItem, and the table it returns replaces item.
        /// </summary>
        private void ImpostaHashTableCampi()
        {
            item.Clear();
            item.Add("mIdDatiStampaMov", mIdDatiStampaMov.ToString());
            item.Add("mIdAccImp", mIdAccImp.ToString());
            item.Add("mIdAccImpProvv", mIdAccImpProvv.ToString());
            item.Add("mIdAccImpStorno", mIdAccImpStorno.ToString());
            item.Add("mIdRevMand", mIdRevMand.ToString());
            item.Add("mIdRevMandProvv", mIdRevMandProvv.ToString());
            item.Add("mIdRevMandStorno", mIdRevMandStorno.ToString());

            //
            item = utilitiesSupport.setHashTableItem(item, this.Controls, false);
        }

        /// <summary>
        /// Returns true unconditionally, so the check in Elabora never stops processing.
        /// </summary>
        private bool ControlloDati()
        {
            return true;
        }

        /// <summary>
        /// Only way into saving and printing; wired in InitializeComponent.
        /// </summary>
        private void btnElabora_Click(System.Object sender, System.EventArgs e)
        {
            Elabora();
        }

        /// <summary>
        /// Builds item first, then acts on the mode. A failed Insert or Aggiorna returns without
        /// printing or closing, so the dialog stays open for another try. Any other mode value does
        /// nothing.
        /// </summary>
        private void Elabora()
        {
            ImpostaHashTableCampi();

            if (ControlloDati())
            {
                switch (_modalitaForm.ToLower())
                {
                    case "nuovo":
                        if (!_bBloccaSalva)
                        {
                            if (!Insert()) return;

                            if (_modalitaForm.ToLower() == "nuovo" && (_idTipoMovim.ToUpper() == "A" || _idTipoMovim.ToUpper() == "I"))
                            {
                                var obj = new BilancioConsuntivo();

                                obj.Esercizio = Program.annoAccesso;
                                obj.UserId = Program.idutente;

                                obj.AllineaDatiStampaMovimentoNuovoEsercizio(mIdAccImp);
                            }
                        }

                        // Printing happens even when saving is blocked or was skipped. It reads
                        // esercizio and numero from the text boxes, so it must run before Close
                        // closes the dialog.
                        ElaborazioneStampa();
                        this.Close();

                        break;
                    // In edit mode a blocked save prints and closes without calling Aggiorna.
                    // Otherwise printing happens only after a successful update.
                    case "modifica":
                        if (_bBloccaSalva )
                        {
                            ElaborazioneStampa();
                            this.Close();
                            break;
                        }
                        else
                        {
                            if (!Aggiorna()) return;
                        }

                        ElaborazioneStampa();
                        this.Close();

                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Builds an insert document from item. If building fails, its message is shown. If
        /// ModifyTable returns false, the method returns false without a message of its own.
        /// Exceptions are shown and also yield false.
        /// </summary>
        private bool Insert()
        {
            try
            {
                DatiStampaMovimenti ds = new DatiStampaMovimenti();
                XDocument newDoc;
                string strMsg;

                if (ds.generaXmlInsert(this.item, out newDoc, out strMsg))
                {
                    if (_dataInterface.ModifyTable(newDoc, Program.idutente, "DatiStampaMovimenti", false))
                    {
                        return true;
                    }
                }
                else
                {
                    MessageBox.Show(strMsg, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                return false;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Inserimento dati stampa movimenti", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Same flow as Insert, but generaXmlUpdate also receives the row loaded in ShowForm
        /// alongside the current field values.
        /// </summary>
        private bool Aggiorna()
        {
            try
            {
                DatiStampaMovimenti ds = new DatiStampaMovimenti();
                XDocument newDoc;
                string strMsg;

                if (ds.generaXmlUpdate(this.item, this.dr, out newDoc, out strMsg))
                {
                    if (_dataInterface.ModifyTable(newDoc, Program.idutente, "DatiStampaMovimenti", false))
                    {
                        return true;
                    }
                }
                else
                {
                    MessageBox.Show(strMsg, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                return false;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Aggiornamento dati stampa movimenti", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Fetches the data for this single movement (each range start equals its end) and merges
        /// in linked movements. It then loads MovimentiContabili.rpt and either prints it or opens
        /// a preview. When both withholding and split-VAT links exist, a second list report is
        /// produced as well. Errors are shown, and the finally block always restores the cursor.
        /// </summary>
        private void ElaborazioneStampa()
        {
            try
            {
                Cursor = Cursors.WaitCursor;

                StampaMovimenti sm = new StampaMovimenti();

                // With _esercizioContabile 0 and annoAccesso 2023, EsercizioCorrente is 2023.
                sm.EsercizioCorrente = _esercizioContabile != 0 ? _esercizioContabile : Program.annoAccesso;
                sm.IdEnte = Program.idEnteAccessoLogIn;
                sm.TipoMovimento = _idTipoMovim;
                // The year and number are read back from the masked boxes. An empty box makes
                // Convert.ToInt32 throw a FormatException, which the catch reports.
                sm.EsercizioDal = Convert.ToInt32(esercizio.Text);
                sm.EsercizioAl = Convert.ToInt32(esercizio.Text);
                sm.NumeroDal = Convert.ToInt32(numero.Text);
                sm.NumeroAl = Convert.ToInt32(numero.Text);

                DataSet ds = sm.EstraiDati();

                // Storno Reversale collegato
                DataTable dtLinkSplitIVAStornoReversale = new DataTable();

                // When the main movement has no detail rows, nothing is printed and no message is
                // shown.
                if (ds.Tables["DettaglioMovimenti"] != null && ds.Tables["DettaglioMovimenti"].Rows.Count > 0)
                {
                    // The withholding movement is looked up in the same table by id. For a mandate
                    // "M", mIdRitenuta is an IdRevMand in ReversaliMandati, and its year, type and
                    // number become the range for a second extraction.
                    if (mIdRitenuta != 0)   // Ritenute
                    {
                        DataRow drMovimColl = _dataInterface.returnData("Esercizio, TipoMovimento, Numero", _tabella,
                                                                        _tabella + "." + _nomeId + " = " + mIdRitenuta,
                                                                        "").Rows[0];

                        sm = new StampaMovimenti();

                        sm.EsercizioCorrente = _esercizioContabile != 0 ? _esercizioContabile : Program.annoAccesso;
                        sm.IdEnte = Program.idEnteAccessoLogIn;
                        sm.TipoMovimento = drMovimColl["TipoMovimento"].ToString().Trim();
                        sm.EsercizioDal = Convert.ToInt32(drMovimColl["Esercizio"]);
                        sm.EsercizioAl = Convert.ToInt32(drMovimColl["Esercizio"]);
                        sm.NumeroDal = Convert.ToInt32(drMovimColl["Numero"]);
                        sm.NumeroAl = Convert.ToInt32(drMovimColl["Numero"]);

                        DataSet dsRitenuta = sm.EstraiDati();

                        if (dsRitenuta.Tables["DettaglioMovimenti"] != null && dsRitenuta.Tables["DettaglioMovimenti"].Rows.Count > 0)
                        {
                            //Aggiunta x gestione ritenute sulla stampa dei movimenti su secondario
                            //Con split della reversale su più impegni non viene stampato il collegamento con la reversale di split IVA
                            if (mIdRitenutaSplit == 0)
                            {
                                ds.Tables["DettaglioMovimenti"].Merge(dsRitenuta.Tables["DettaglioMovimenti"]);
                                ds.Tables["Movimenti"].Merge(dsRitenuta.Tables["Movimenti"]);
                                ds.Tables["Fornitori"].Merge(dsRitenuta.Tables["Fornitori"]);
                            }
                            else
                            {
                                //Aggiunta x gestione ritenute sulla stampa dei movimenti su secondario
                                //Ulteriore stampa delle reversali collegate alla reversale con ritenuta
                                //per splittare l'Iva su più impegni
                                dtLinkSplitIVAStornoReversale = CreaDatatableDistintaReversaliCollegate(dtLinkSplitIVAStornoReversale);

                                #region Carico il datatable x stampa distinta nel caso di split IVA

                                DataRow drStornoReversale = dtLinkSplitIVAStornoReversale.NewRow();
                                drStornoReversale["Esercizio"] = dsRitenuta.Tables["Movimenti"].Rows[0]["Esercizio"];
                                drStornoReversale["TipoMovimento"] = dsRitenuta.Tables["Movimenti"].Rows[0]["TipoMovimento"];
                                drStornoReversale["Numero"] = dsRitenuta.Tables["Movimenti"].Rows[0]["Numero"];
                                // The list's columns are untyped (string), so the date is stored
                                // as short-date text and the description as chapter plus cause
                                // joined by three spaces.
                                drStornoReversale["DataEmissione"] = Convert.ToDateTime(dsRitenuta.Tables["Movimenti"].Rows[0]["DataEmissione"]).ToShortDateString();
                                drStornoReversale["Descrizione"] = dsRitenuta.Tables["DettaglioMovimenti"].Rows[0]["CapitoloComp"] + "   " + dsRitenuta.Tables["DettaglioMovimenti"].Rows[0]["Causale"];
                                drStornoReversale["CodiceRicerca"] = dsRitenuta.Tables["Fornitori"].Rows[0]["CodiceForn"];
                                drStornoReversale["Denominazione"] = dsRitenuta.Tables["Fornitori"].Rows[0]["DenominazioneForn"];
                                drStornoReversale["Importo"] = dsRitenuta.Tables["DettaglioMovimenti"].Rows[0]["Totale"];

                                DataRow drOriginiTipoEsercizioNumero;

                                // The origin reference depends on the linked movement's type. A
                                // reversal "R" points to its assessment through
                                // ReversaliMandati.IdAccImp. Any other type is treated as a
                                // reversal reversing entry and points to the reversal through
                                // ReversaliMandatiStorno. A missing origin throws on Rows[0] and
                                // aborts printing.
                                if (dsRitenuta.Tables["Movimenti"].Rows[0]["TipoMovimento"].ToString().Trim().ToUpper() == "R")
                                {
                                    drOriginiTipoEsercizioNumero = _dataInterface.returnData(
                                    "Esercizio, TipoMovimento, Numero",
                                    "AccertamentiImpegni",
                                    "IdAccImp In (Select IdAccImp From ReversaliMandati Where IdRevMand = " + mIdRitenuta + ")",
                                    "").Rows[0];
                                }
                                else
                                {
                                    drOriginiTipoEsercizioNumero = _dataInterface.returnData(
                                    "Esercizio, TipoMovimento, Numero",
                                    "ReversaliMandati",
                                    "IdRevMand In (Select IdRevMand From ReversaliMandatiStorno Where IdRevMandStorno = " + mIdRitenuta + ")",
                                    "").Rows[0];
                                }

                                drStornoReversale["RifAnno"] = drOriginiTipoEsercizioNumero["Esercizio"];
                                drStornoReversale["RifTipo"] = drOriginiTipoEsercizioNumero["TipoMovimento"];
                                drStornoReversale["RifNumero"] = drOriginiTipoEsercizioNumero["Numero"];

                                dtLinkSplitIVAStornoReversale.Rows.Add(drStornoReversale);

                                #endregion
                            }
                        }

                        //Aggiunta x gestione ritenute sulla stampa dei movimenti su secondario
                        //Con split della reversale su più impegni non viene stampato il collegamento con l'impegno iniziale (prima dello split)
                        if (mIdRitenutaSplit == 0)
                        {
                            // Only for a mandate saved together with a new reversal: the
                            // assessment behind the withholding reversal is also extracted and
                            // merged, so it prints with the mandate.
                            if (_idTipoMovim == "M" && (_bNuovoInsRevMand || _bNuovoInsRevMandDaAccImp))   // 1.7.0_RC7_54 & _RC7_56
                            {
                                DataRow drMovimColl1 = _dataInterface.returnData("Esercizio, TipoMovimento, Numero", "AccertamentiImpegni",
                                                                                "IdAccImp In (Select IdAccImp From ReversaliMandati Where IdRevMand = " + mIdRitenuta + ")",
                                                                                "").Rows[0];

                                sm = new StampaMovimenti();

                                sm.EsercizioCorrente = _esercizioContabile != 0 ? _esercizioContabile : Program.annoAccesso;
                                sm.IdEnte = Program.idEnteAccessoLogIn;
                                sm.TipoMovimento = drMovimColl1["TipoMovimento"].ToString().Trim();
                                sm.EsercizioDal = Convert.ToInt32(drMovimColl1["Esercizio"]);
                                sm.EsercizioAl = Convert.ToInt32(drMovimColl1["Esercizio"]);
                                sm.NumeroDal = Convert.ToInt32(drMovimColl1["Numero"]);
                                sm.NumeroAl = Convert.ToInt32(drMovimColl1["Numero"]);

                                DataSet dsRitenuta1 = sm.EstraiDati();

                                if (dsRitenuta1.Tables["DettaglioMovimenti"] != null && dsRitenuta1.Tables["DettaglioMovimenti"].Rows.Count > 0)
                                {
                                    ds.Tables["DettaglioMovimenti"].Merge(dsRitenuta1.Tables["DettaglioMovimenti"]);
                                    ds.Tables["Movimenti"].Merge(dsRitenuta1.Tables["Movimenti"]);
                                    ds.Tables["Fornitori"].Merge(dsRitenuta1.Tables["Fornitori"]);
                                }
                            }
                        }
                    }

                    //Aggiunta x gestione ritenute sulla stampa dei movimenti su secondario
                    //Stessa modifica effettuata sulla ritenuta fatta sulla ritenuta di split IVA
                    if (mIdRitenutaSplit != 0) 
                    {
                        // The split-VAT movement is resolved the same way as the withholding one,
                        // by id in the same table.
                        DataRow drMovimCollSplitIVA = _dataInterface.returnData("Esercizio, TipoMovimento, Numero", _tabella,
                                                                                _tabella + "." + _nomeId + " = " + mIdRitenutaSplit,
                                                                                "").Rows[0];

                        sm = new StampaMovimenti();

                        sm.EsercizioCorrente = _esercizioContabile != 0 ? _esercizioContabile : Program.annoAccesso;
                        sm.IdEnte = Program.idEnteAccessoLogIn;
                        sm.TipoMovimento = drMovimCollSplitIVA["TipoMovimento"].ToString().Trim();
                        sm.EsercizioDal = Convert.ToInt32(drMovimCollSplitIVA["Esercizio"]);
                        sm.EsercizioAl = Convert.ToInt32(drMovimCollSplitIVA["Esercizio"]);
                        sm.NumeroDal = Convert.ToInt32(drMovimCollSplitIVA["Numero"]);
                        sm.NumeroAl = Convert.ToInt32(drMovimCollSplitIVA["Numero"]);

                        DataSet dsRitenutaSplitIva = sm.EstraiDati();

                        if (dsRitenutaSplitIva.Tables["DettaglioMovimenti"] != null && dsRitenutaSplitIva.Tables["DettaglioMovimenti"].Rows.Count > 0)
                        {
                            //Aggiunta x gestione ritenute sulla stampa dei movimenti su secondario
                            //Con split della reversale su più impegni non viene stampato il collegamento con l'impegno iniziale (prima dello split)
                            if (mIdRitenuta == 0)
                            {
                                
                                ds.Tables["DettaglioMovimenti"].Merge(dsRitenutaSplitIva.Tables["DettaglioMovimenti"]);
                                ds.Tables["Movimenti"].Merge(dsRitenutaSplitIva.Tables["Movimenti"]);
                                ds.Tables["Fornitori"].Merge(dsRitenutaSplitIva.Tables["Fornitori"]);
                            }
                            else
                            {
                                //Aggiunta x gestione ritenute sulla stampa dei movimenti su secondario
                                //Ulteriore stampa delle reversali collegate alla reversale con ritenuta
                                //per splittare l'Iva su più impegni
                                DataRow drStornoReversale = dtLinkSplitIVAStornoReversale.NewRow();
                                drStornoReversale["Esercizio"] = dsRitenutaSplitIva.Tables["Movimenti"].Rows[0]["Esercizio"];
                                drStornoReversale["TipoMovimento"] = dsRitenutaSplitIva.Tables["Movimenti"].Rows[0]["TipoMovimento"];
                                drStornoReversale["Numero"] = dsRitenutaSplitIva.Tables["Movimenti"].Rows[0]["Numero"];
                                drStornoReversale["DataEmissione"] = Convert.ToDateTime(dsRitenutaSplitIva.Tables["Movimenti"].Rows[0]["DataEmissione"]).ToShortDateString();
                                drStornoReversale["Descrizione"] = dsRitenutaSplitIva.Tables["DettaglioMovimenti"].Rows[0]["CapitoloComp"] + "   " + dsRitenutaSplitIva.Tables["DettaglioMovimenti"].Rows[0]["Causale"];
                                drStornoReversale["CodiceRicerca"] = dsRitenutaSplitIva.Tables["Fornitori"].Rows[0]["CodiceForn"];
                                drStornoReversale["Denominazione"] = dsRitenutaSplitIva.Tables["Fornitori"].Rows[0]["DenominazioneForn"];
                                drStornoReversale["Importo"] = dsRitenutaSplitIva.Tables["DettaglioMovimenti"].Rows[0]["Totale"];

                                DataRow drOriginiTipoEsercizioNumero;

                                if (dsRitenutaSplitIva.Tables["Movimenti"].Rows[0]["TipoMovimento"].ToString().Trim().ToUpper() == "R")
                                {
                                    drOriginiTipoEsercizioNumero = _dataInterface.returnData(
                                    "Esercizio, TipoMovimento, Numero",
                                    "AccertamentiImpegni",
                                    "IdAccImp In (Select IdAccImp From ReversaliMandati Where IdRevMand = " + mIdRitenutaSplit + ")",
                                    "").Rows[0];
                                }
                                else
                                {
                                    drOriginiTipoEsercizioNumero = _dataInterface.returnData(
                                    "Esercizio, TipoMovimento, Numero",
                                    "ReversaliMandati",
                                    "IdRevMand In (Select IdRevMand From ReversaliMandatiStorno Where IdRevMandStorno = " + mIdRitenutaSplit + ")",
                                    "").Rows[0];
                                }

                                drStornoReversale["RifAnno"] = drOriginiTipoEsercizioNumero["Esercizio"];
                                drStornoReversale["RifTipo"] = drOriginiTipoEsercizioNumero["TipoMovimento"];
                                drStornoReversale["RifNumero"] = drOriginiTipoEsercizioNumero["Numero"];

                                dtLinkSplitIVAStornoReversale.Rows.Add(drStornoReversale);
                            }
                        }

                        //Aggiunta x gestione ritenute sulla stampa dei movimenti su secondario
                        //Con split della reversale su più impegni non viene stampato il collegamento con l'impegno iniziale (prima dello split)
                        if (mIdRitenuta == 0)
                        {
                            // Mirror of the earlier mandate case: the assessment behind the
                            // split-VAT reversal is merged when only the split link exists.
                            if (_idTipoMovim == "M" && (_bNuovoInsRevMand || _bNuovoInsRevMandDaAccImp))
                            {
                                DataRow drOriginiTipoEsercizioNumeroReversale;

                                drOriginiTipoEsercizioNumeroReversale = _dataInterface.returnData(
                                    "Esercizio, TipoMovimento, Numero",
                                    "AccertamentiImpegni",
                                    "IdAccImp In (Select IdAccImp From ReversaliMandati Where IdRevMand = " + mIdRitenutaSplit + ")",
                                    "").Rows[0];

                                sm = new StampaMovimenti();

                                sm.EsercizioCorrente = _esercizioContabile != 0 ? _esercizioContabile : Program.annoAccesso;
                                sm.IdEnte = Program.idEnteAccessoLogIn;
                                sm.TipoMovimento = drOriginiTipoEsercizioNumeroReversale["TipoMovimento"].ToString().Trim();
                                sm.EsercizioDal = Convert.ToInt32(drOriginiTipoEsercizioNumeroReversale["Esercizio"]);
                                sm.EsercizioAl = Convert.ToInt32(drOriginiTipoEsercizioNumeroReversale["Esercizio"]);
                                sm.NumeroDal = Convert.ToInt32(drOriginiTipoEsercizioNumeroReversale["Numero"]);
                                sm.NumeroAl = Convert.ToInt32(drOriginiTipoEsercizioNumeroReversale["Numero"]);

                                DataSet dsRitenutaSplitIva1 = sm.EstraiDati();

                                if (dsRitenutaSplitIva1.Tables["DettaglioMovimenti"] != null && dsRitenutaSplitIva1.Tables["DettaglioMovimenti"].Rows.Count > 0)
                                {
                                    ds.Tables["DettaglioMovimenti"].Merge(dsRitenutaSplitIva1.Tables["DettaglioMovimenti"]);
                                    ds.Tables["Movimenti"].Merge(dsRitenutaSplitIva1.Tables["Movimenti"]);
                                    ds.Tables["Fornitori"].Merge(dsRitenutaSplitIva1.Tables["Fornitori"]);
                                }
                            }
                        }
                    }

                    //Se richiesto forzo la stampa dell'accertamento collegato all'inserimento della stampa Reversale
                    // come check_110_Reversali_basateSuAccertamenti in 'FrmInserimentoManuale'
                    if (_bNuovoInsRevMand) // 1.7.0_RC7_54
                    {
                        // The reversal's own assessment is looked up through ReversaliMandati with
                        // the main movement id. Its data is merged so it prints with the reversal.
                        DataRow drMovimColl;
                        drMovimColl = _dataInterface.returnData("Esercizio, TipoMovimento, Numero", "AccertamentiImpegni",
                                                                     "IdAccImp In (Select IdAccImp From ReversaliMandati Where IdRevMand = " + mIdTestaMovim + ")",
                                                                     "").Rows[0];

                        sm = new StampaMovimenti();

                        sm.EsercizioCorrente = _esercizioContabile != 0 ? _esercizioContabile : Program.annoAccesso;
                        sm.IdEnte = Program.idEnteAccessoLogIn;
                        sm.TipoMovimento = drMovimColl["TipoMovimento"].ToString().Trim();
                        sm.EsercizioDal = Convert.ToInt32(drMovimColl["Esercizio"]);
                        sm.EsercizioAl = Convert.ToInt32(drMovimColl["Esercizio"]);
                        sm.NumeroDal = Convert.ToInt32(drMovimColl["Numero"]);
                        sm.NumeroAl = Convert.ToInt32(drMovimColl["Numero"]);

                        DataSet dsMovimColl = sm.EstraiDati();

                        if (dsMovimColl.Tables["DettaglioMovimenti"] != null && dsMovimColl.Tables["DettaglioMovimenti"].Rows.Count > 0)
                        {
                            ds.Tables["DettaglioMovimenti"].Merge(dsMovimColl.Tables["DettaglioMovimenti"]);
                            ds.Tables["Movimenti"].Merge(dsMovimColl.Tables["Movimenti"]);
                            ds.Tables["Fornitori"].Merge(dsMovimColl.Tables["Fornitori"]);
                        }
                        else
                        {
                            // An assessment without detail rows stops the whole print: no report
                            // is produced, and the finally block still resets the cursor.
                            return;
                        }
                    }

                    ReportDocument rpt = new ReportDocument();
                    // The folder comes from the appSettings key formed by Program.prefixTest
                    // followed by "PathReport". The report receives the whole merged dataset, so
                    // its tables must keep the names DettaglioMovimenti, Movimenti and Fornitori.
                    rpt.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\MovimentiContabili.rpt");
                
                    rpt.SetDataSource(ds);

                    if (rbStampaEffettiva.Checked)
                    {
                        // A new PrinterSettings names the system default printer. One copy,
                        // uncollated, is printed in portrait A4; page bounds 0 and 0 print all
                        // pages. The document is disposed only on this path, because the preview
                        // keeps using it.
                        PrinterSettings ps = new PrinterSettings();

                        rpt.PrintOptions.PrinterName = ps.PrinterName;
                        rpt.PrintOptions.PaperOrientation = CrystalDecisions.Shared.PaperOrientation.Portrait;
                        rpt.PrintOptions.PaperSize = CrystalDecisions.Shared.PaperSize.PaperA4;
                        rpt.PrintToPrinter(1, false, 0, 0);

                        rpt.Dispose();
                    }
                    else
                    {
                        // The preview is shown non-modally, so the dialog closes right after while
                        // the viewer stays open, titled with the movement description.
                        ReportViewer rptview = new ReportViewer(rpt);
                        rptview.Text =_descMovim;
                        rptview.Show();
                    }

                    //Aggiunta x gestione ritenute sulla stampa dei movimenti su secondario
                    //Stampa delle reversali collegate alla reversale con ritenuta per splittare l'Iva su più impegni
                    if (mIdRitenuta != 0 && mIdRitenutaSplit != 0)
                    {
                        rpt = new ReportDocument();
                        rpt.Load(ConfigurationManager.AppSettings[Program.prefixTest + "PathReport"] + "\\DistintaReversaliCollegate.rpt");
                        rpt.SetDataSource(dtLinkSplitIVAStornoReversale);

                        // Only a mandate reversing entry gets a custom heading; other types keep
                        // the heading defined in the report file.
                        if (_idTipoMovim == "SM")
                        {
                            string idTipoMovimIntest = "DISTINTA STORNO REVERSALI COLLEGATE ALLO STORNO MANDATO N.";
                            rpt.DataDefinition.FormulaFields["Intestazione"].Text = "'" + idTipoMovimIntest + "'";
                        }

                        // Formula values are written as quoted string literals, so embedded single
                        // quotes are doubled to keep the text inside the literal.
                        rpt.DataDefinition.FormulaFields["DenominazioneEnte"].Text = "'" + Program.denominazioneSede.ToString().Replace("'", "''") + "'";
                        rpt.DataDefinition.FormulaFields["Esercizio"].Text = "'" + Program.annoAccesso.ToString() + "'";

                        // Takes the number, date and payment form from the Movimenti row whose
                        // type equals the shown movement's type. Rows merged from linked movements
                        // of another type are skipped, and if several rows match, the last one
                        // wins.
                        foreach (DataRow dr in ds.Tables["Movimenti"].Rows)
                        {
                            if (dr["TipoMovimento"].ToString().Trim().ToUpper() == _idTipoMovim)
                            {
                                rpt.DataDefinition.FormulaFields["NumMandato"].Text = "'" + dr["Numero"].ToString() + "'";
                                rpt.DataDefinition.FormulaFields["DataEmissMandato"].Text = "'" + Convert.ToDateTime(dr["DataEmissione"]).ToShortDateString() + "'";
                                rpt.DataDefinition.FormulaFields["DescFormapagMandato"].Text = "'" + dr["DescrizioneFPag"].ToString().Trim().Replace("'", "''") + "'";
                            }
                        }

                        if (rbStampaEffettiva.Checked)
                        {
                            PrinterSettings ps = new PrinterSettings();

                            rpt.PrintOptions.PrinterName = ps.PrinterName;
                            // Same printing steps as the main report, but landscape.
                            rpt.PrintOptions.PaperOrientation = CrystalDecisions.Shared.PaperOrientation.Landscape;
                            rpt.PrintOptions.PaperSize = CrystalDecisions.Shared.PaperSize.PaperA4;
                            rpt.PrintToPrinter(1, false, 0, 0);

                            rpt.Dispose();
                        }
                        else
                        {
                            ReportViewer rptview = new ReportViewer(rpt);
                            rptview.Show();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including an empty lookup result or a report that cannot be loaded,
                // is shown here. Reports already sent or shown stay as they are.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Elaborazione stampa", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        // Aggiunta x gestione ritenute sulla stampa dei movimenti su secondario
        // Creazione datatable x stampa distinta nel caso di Split delle reversali su più impegni
        private DataTable CreaDatatableDistintaReversaliCollegate(DataTable dt)
        {
            // The argument is not used; a new table is always returned. All columns are strings
            // except Importo, which is decimal. IdFormePagamento and DataContabilizzazione are
            // never filled by this form and stay null.
            dt = new DataTable();

            dt.Columns.Add("Esercizio");
            dt.Columns.Add("TipoMovimento");
            dt.Columns.Add("Numero");
            dt.Columns.Add("DataEmissione");
            dt.Columns.Add("IdFormePagamento");
            dt.Columns.Add("Descrizione");
            dt.Columns.Add("CodiceRicerca");
            dt.Columns.Add("Denominazione");
            dt.Columns.Add("RifAnno");
            dt.Columns.Add("RifTipo");
            dt.Columns.Add("RifNumero");
            dt.Columns.Add("Importo", typeof(decimal));
            dt.Columns.Add("DataContabilizzazione");

            return dt;
        }

        /// <summary>
        /// Designer layout. The BackColor set here is replaced by the constructor, "Beneficiario"
        /// becomes "Debitore" for debtors, and the video option is checked later by ImpostaCampi.
        /// The masks "9999" and "999999" accept optional digits, while "00/00/0000" requires a full
        /// date. The button's Click and the form's Load handler are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblNote = new System.Windows.Forms.Label();
            this.note = new System.Windows.Forms.TextBox();
            this.lblModalita = new System.Windows.Forms.Label();
            this.modalitapagam = new System.Windows.Forms.TextBox();
            this.groupBoxRifMov = new System.Windows.Forms.GroupBox();
            this.TipoMovim = new System.Windows.Forms.TextBox();
            this.numero = new System.Windows.Forms.MaskedTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.dataemissione = new System.Windows.Forms.MaskedTextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.esercizio = new System.Windows.Forms.MaskedTextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.groupBoxFornitore = new System.Windows.Forms.GroupBox();
            this.lblLocalita = new System.Windows.Forms.Label();
            this.localitaforn = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.indirizzoforn = new System.Windows.Forms.TextBox();
            this.lblDenominaz = new System.Windows.Forms.Label();
            this.denominazioneforn = new System.Windows.Forms.TextBox();
            this.btnElabora = new System.Windows.Forms.Button();
            this.groupBoxOpzioni = new System.Windows.Forms.GroupBox();
            this.rbStampaEffettiva = new System.Windows.Forms.RadioButton();
            this.rbStampaVideo = new System.Windows.Forms.RadioButton();
            this.groupBoxRifMov.SuspendLayout();
            this.groupBoxFornitore.SuspendLayout();
            this.groupBoxOpzioni.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblNote
            // 
            this.lblNote.AutoSize = true;
            this.lblNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNote.Location = new System.Drawing.Point(14, 383);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(37, 15);
            this.lblNote.TabIndex = 91;
            this.lblNote.Text = "Note";
            // 
            // note
            // 
            this.note.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.note.Location = new System.Drawing.Point(144, 380);
            this.note.MaxLength = 255;
            this.note.Multiline = true;
            this.note.Name = "note";
            this.note.Size = new System.Drawing.Size(808, 100);
            this.note.TabIndex = 6;
            // 
            // lblModalita
            // 
            this.lblModalita.AutoSize = true;
            this.lblModalita.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblModalita.Location = new System.Drawing.Point(12, 265);
            this.lblModalita.Name = "lblModalita";
            this.lblModalita.Size = new System.Drawing.Size(115, 15);
            this.lblModalita.TabIndex = 89;
            this.lblModalita.Text = "Mod. pagamento";
            // 
            // modalitapagam
            // 
            this.modalitapagam.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.modalitapagam.Location = new System.Drawing.Point(144, 262);
            this.modalitapagam.MaxLength = 255;
            this.modalitapagam.Multiline = true;
            this.modalitapagam.Name = "modalitapagam";
            this.modalitapagam.Size = new System.Drawing.Size(808, 100);
            this.modalitapagam.TabIndex = 5;
            // 
            // groupBoxRifMov
            // 
            this.groupBoxRifMov.Controls.Add(this.TipoMovim);
            this.groupBoxRifMov.Controls.Add(this.numero);
            this.groupBoxRifMov.Controls.Add(this.label3);
            this.groupBoxRifMov.Controls.Add(this.label21);
            this.groupBoxRifMov.Controls.Add(this.dataemissione);
            this.groupBoxRifMov.Controls.Add(this.label22);
            this.groupBoxRifMov.Controls.Add(this.esercizio);
            this.groupBoxRifMov.Controls.Add(this.label23);
            this.groupBoxRifMov.Location = new System.Drawing.Point(17, 23);
            this.groupBoxRifMov.Name = "groupBoxRifMov";
            this.groupBoxRifMov.Size = new System.Drawing.Size(952, 54);
            this.groupBoxRifMov.TabIndex = 247;
            this.groupBoxRifMov.TabStop = false;
            this.groupBoxRifMov.Text = "Rif. Movimento";
            // 
            // TipoMovim
            // 
            this.TipoMovim.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TipoMovim.Location = new System.Drawing.Point(398, 19);
            this.TipoMovim.MaxLength = 255;
            this.TipoMovim.Name = "TipoMovim";
            this.TipoMovim.Size = new System.Drawing.Size(330, 21);
            this.TipoMovim.TabIndex = 214;
            this.TipoMovim.TabStop = false;
            // 
            // numero
            // 
            this.numero.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numero.Location = new System.Drawing.Point(208, 19);
            this.numero.Mask = "999999";
            this.numero.Name = "numero";
            this.numero.ReadOnly = true;
            this.numero.Size = new System.Drawing.Size(79, 21);
            this.numero.TabIndex = 213;
            this.numero.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(144, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 15);
            this.label3.TabIndex = 212;
            this.label3.Text = "Numero";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.Location = new System.Drawing.Point(307, 22);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(85, 15);
            this.label21.TabIndex = 211;
            this.label21.Text = "Tipo movim.";
            // 
            // dataemissione
            // 
            this.dataemissione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dataemissione.Location = new System.Drawing.Point(859, 19);
            this.dataemissione.Mask = "00/00/0000";
            this.dataemissione.Name = "dataemissione";
            this.dataemissione.Size = new System.Drawing.Size(76, 21);
            this.dataemissione.TabIndex = 208;
            this.dataemissione.TabStop = false;
            this.dataemissione.ValidatingType = typeof(System.DateTime);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.Location = new System.Drawing.Point(746, 20);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(107, 15);
            this.label22.TabIndex = 210;
            this.label22.Text = "Data emissione";
            // 
            // esercizio
            // 
            this.esercizio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.esercizio.Location = new System.Drawing.Point(83, 19);
            this.esercizio.Mask = "9999";
            this.esercizio.Name = "esercizio";
            this.esercizio.Size = new System.Drawing.Size(39, 21);
            this.esercizio.TabIndex = 206;
            this.esercizio.TabStop = false;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label23.Location = new System.Drawing.Point(10, 22);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(66, 15);
            this.label23.TabIndex = 209;
            this.label23.Text = "Esercizio";
            // 
            // groupBoxFornitore
            // 
            this.groupBoxFornitore.Controls.Add(this.lblLocalita);
            this.groupBoxFornitore.Controls.Add(this.localitaforn);
            this.groupBoxFornitore.Controls.Add(this.label1);
            this.groupBoxFornitore.Controls.Add(this.indirizzoforn);
            this.groupBoxFornitore.Controls.Add(this.lblDenominaz);
            this.groupBoxFornitore.Controls.Add(this.denominazioneforn);
            this.groupBoxFornitore.Location = new System.Drawing.Point(17, 92);
            this.groupBoxFornitore.Name = "groupBoxFornitore";
            this.groupBoxFornitore.Size = new System.Drawing.Size(952, 148);
            this.groupBoxFornitore.TabIndex = 1;
            this.groupBoxFornitore.TabStop = false;
            this.groupBoxFornitore.Text = "Beneficiario";
            // 
            // lblLocalita
            // 
            this.lblLocalita.AutoSize = true;
            this.lblLocalita.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLocalita.Location = new System.Drawing.Point(10, 104);
            this.lblLocalita.Name = "lblLocalita";
            this.lblLocalita.Size = new System.Drawing.Size(58, 15);
            this.lblLocalita.TabIndex = 220;
            this.lblLocalita.Text = "Località";
            // 
            // localitaforn
            // 
            this.localitaforn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.localitaforn.Location = new System.Drawing.Point(127, 104);
            this.localitaforn.MaxLength = 255;
            this.localitaforn.Name = "localitaforn";
            this.localitaforn.Size = new System.Drawing.Size(808, 21);
            this.localitaforn.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(10, 65);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(62, 15);
            this.label1.TabIndex = 218;
            this.label1.Text = "Indirizzo";
            // 
            // indirizzoforn
            // 
            this.indirizzoforn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.indirizzoforn.Location = new System.Drawing.Point(127, 65);
            this.indirizzoforn.MaxLength = 255;
            this.indirizzoforn.Name = "indirizzoforn";
            this.indirizzoforn.Size = new System.Drawing.Size(808, 21);
            this.indirizzoforn.TabIndex = 3;
            // 
            // lblDenominaz
            // 
            this.lblDenominaz.AutoSize = true;
            this.lblDenominaz.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDenominaz.Location = new System.Drawing.Point(10, 26);
            this.lblDenominaz.Name = "lblDenominaz";
            this.lblDenominaz.Size = new System.Drawing.Size(108, 15);
            this.lblDenominaz.TabIndex = 216;
            this.lblDenominaz.Text = "Denominazione";
            // 
            // denominazioneforn
            // 
            this.denominazioneforn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.denominazioneforn.Location = new System.Drawing.Point(127, 26);
            this.denominazioneforn.MaxLength = 255;
            this.denominazioneforn.Name = "denominazioneforn";
            this.denominazioneforn.Size = new System.Drawing.Size(808, 21);
            this.denominazioneforn.TabIndex = 2;
            // 
            // btnElabora
            // 
            this.btnElabora.FlatAppearance.BorderSize = 2;
            this.btnElabora.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnElabora.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnElabora.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnElabora.Location = new System.Drawing.Point(440, 530);
            this.btnElabora.Name = "btnElabora";
            this.btnElabora.Size = new System.Drawing.Size(152, 50);
            this.btnElabora.TabIndex = 248;
            this.btnElabora.TabStop = false;
            this.btnElabora.Text = "Stampa movimento";
            this.btnElabora.UseVisualStyleBackColor = true;
            this.btnElabora.Click += new System.EventHandler(this.btnElabora_Click);
            // 
            // groupBoxOpzioni
            // 
            this.groupBoxOpzioni.Controls.Add(this.rbStampaEffettiva);
            this.groupBoxOpzioni.Controls.Add(this.rbStampaVideo);
            this.groupBoxOpzioni.Location = new System.Drawing.Point(144, 516);
            this.groupBoxOpzioni.Name = "groupBoxOpzioni";
            this.groupBoxOpzioni.Size = new System.Drawing.Size(160, 72);
            this.groupBoxOpzioni.TabIndex = 249;
            this.groupBoxOpzioni.TabStop = false;
            this.groupBoxOpzioni.Text = "Opzioni di stampa";
            // 
            // rbStampaEffettiva
            // 
            this.rbStampaEffettiva.AutoSize = true;
            this.rbStampaEffettiva.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbStampaEffettiva.Location = new System.Drawing.Point(48, 42);
            this.rbStampaEffettiva.Name = "rbStampaEffettiva";
            this.rbStampaEffettiva.Size = new System.Drawing.Size(85, 17);
            this.rbStampaEffettiva.TabIndex = 5;
            this.rbStampaEffettiva.TabStop = true;
            this.rbStampaEffettiva.Text = "Stampante";
            this.rbStampaEffettiva.UseVisualStyleBackColor = true;
            // 
            // rbStampaVideo
            // 
            this.rbStampaVideo.AutoSize = true;
            this.rbStampaVideo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbStampaVideo.Location = new System.Drawing.Point(48, 19);
            this.rbStampaVideo.Name = "rbStampaVideo";
            this.rbStampaVideo.Size = new System.Drawing.Size(57, 17);
            this.rbStampaVideo.TabIndex = 4;
            this.rbStampaVideo.TabStop = true;
            this.rbStampaVideo.Text = "Video";
            this.rbStampaVideo.UseVisualStyleBackColor = true;
            // 
            // FrmDatiStampaMovimenti
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(984, 612);
            this.Controls.Add(this.groupBoxOpzioni);
            this.Controls.Add(this.btnElabora);
            this.Controls.Add(this.groupBoxFornitore);
            this.Controls.Add(this.groupBoxRifMov);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.note);
            this.Controls.Add(this.lblModalita);
            this.Controls.Add(this.modalitapagam);
            this.Name = "FrmDatiStampaMovimenti";
            this.Text = "Dati aggiuntivi movimento";
            this.Load += new System.EventHandler(this.FrmDatiStampaMovimenti_Load);
            this.groupBoxRifMov.ResumeLayout(false);
            this.groupBoxRifMov.PerformLayout();
            this.groupBoxFornitore.ResumeLayout(false);
            this.groupBoxFornitore.PerformLayout();
            this.groupBoxOpzioni.ResumeLayout(false);
            this.groupBoxOpzioni.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }  // Close public class FrmDatiStampaMovimenti

} // Close namespace GarviZo
