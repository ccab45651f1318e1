/*
 * Hosts the MDI workspace, a tree of functions that opens child windows, and a toolbar that acts
 * on whichever child is active. Tree leaves carry a string Tag: "lista" leaves put their text in
 * Program.lastSelectedNode and open a frmGrid, while "funzione" leaves look up a factory in
 * _funzioni by the same text. Toolbar clicks are dispatched by item Name to methods of the active
 * childForm. Child windows call back into ShowNewForm, chiusuraChildForm and enableTree so the
 * toolbar and tree follow them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataAccessTier;

namespace GarviZo
{
    // Finestra principale: contenitore MDI, barra dei pulsanti che agisce sulla finestra attiva e
    // albero delle funzioni che apre le liste (frmGrid) e le funzioni
    public partial class FrmPrincipale : mdiForm
    {
        /// <summary>
        /// Built in the constructor with this form, and used for the database table list, the
        /// single-instance checks and closing windows.
        /// </summary>
        private Utilities _utilities;
        // funzioni aperte direttamente dall'albero
        private Dictionary<string, Func<Form>> _funzioni = new Dictionary<string, Func<Form>>();

        public FrmPrincipale()
        {
            // The designer controls must exist before they are handed to the mdiForm base
            // properties and before the tree is filled.
            InitializeComponent();
            ToolStripPrincipale = toolStripPrincipale;
            PannelloCentraleTarget = pannelloAlbero;
            Program.Global_MdiForm = this;
            // Must be created before caricaAlbero, which asks it for the database table names in
            // the Tabelle group.
            _utilities = new Utilities(this);
            caricaAlbero();
            // Every button starts disabled; an active childForm turns its own buttons on through
            // setToolBarButtons.
            abilitaPulsanti(false);

            // The user label is composed from Program globals, with the read-only suffix added
            // only when seAnnoSolaLettura is true.
            lblUtente.Text = "Ente: " + Program.denominazioneSede + " - Esercizio " + Program.annoAccesso + " - Mese aperto " + Program.meseAperto +
                             (Program.seAnnoSolaLettura ? " (sola lettura)" : "") + " - Ruolo: " + Program.userRoles;
            // If reading the connection details throws, the label is left empty and the window
            // still opens.
            try
            {
                RetrieveInformationConnection connessione = new RetrieveInformationConnection();
                lblDatabase.Text = connessione.ServerName + " / " + connessione.DataBaseName;
            }
            catch (Exception)
            {
                lblDatabase.Text = "";
            }
        }

        #region Albero delle funzioni

        /// <summary>
        /// Adds a root-level group and returns it so the leaves can be attached; groups get no Tag,
        /// so ApriNodo ignores them.
        /// </summary>
        private TreeNode nodoGruppo(string testo)
        {
            return treeFunzioni.Nodes.Add(testo);
        }

        // nodo che apre una lista di frmGrid: il testo e' la voce che frmGrid riconosce
        private void nodoLista(TreeNode gruppo, string voce)
        {
            // The leaf text doubles as the key that ApriLista stores for frmGrid, so it must match
            // the entry frmGrid recognises.
            TreeNode nodo = gruppo.Nodes.Add(voce);
            nodo.Tag = "lista";
        }

        // nodo che apre una funzione
        private void nodoFunzione(TreeNode gruppo, string voce, Func<Form> crea)
        {
            // The leaf text is also the dictionary key; a second leaf with the same text would
            // replace the earlier factory, and both leaves would then open the same form.
            TreeNode nodo = gruppo.Nodes.Add(voce);
            nodo.Tag = "funzione";
            _funzioni[voce] = crea;
        }

        /// <summary>
        /// Can be called again to rebuild the tree; _funzioni is not cleared, but the same texts
        /// overwrite their own entries.
        /// </summary>
        private void caricaAlbero()
        {
            treeFunzioni.Nodes.Clear();

            TreeNode anagrafiche = nodoGruppo("Anagrafiche");
            nodoLista(anagrafiche, "Gestione anagrafica");
            // The enrolled-members register appears only when Program.collegamTiIscritti is true.
            if (Program.collegamTiIscritti)
                nodoLista(anagrafiche, "Gestione anagrafica iscritti collegio");
            nodoLista(anagrafiche, "Gestione fornitori/corrispondenti");
            nodoLista(anagrafiche, "Gestione albo fornitori");

            TreeNode bilancio = nodoGruppo("Bilancio");
            nodoLista(bilancio, "Bilancio di previsione");
            nodoLista(bilancio, "Bilancio consuntivo");
            nodoLista(bilancio, "Varianti al bilancio");
            nodoLista(bilancio, "Conto economico/stato patrimoniale");

            TreeNode movimenti = nodoGruppo("Movimenti");
            nodoLista(movimenti, "Accertamenti/impegni provvisori");
            nodoLista(movimenti, "Accertamenti/impegni ordinari");
            nodoLista(movimenti, "Quadratura accertamenti/impegni ordinari");
            nodoLista(movimenti, "Storno accertamenti/impegni ordinari");
            nodoLista(movimenti, "Reversali/mandati ordinari");
            nodoLista(movimenti, "Storno reversali/mandati ordinari");
            nodoLista(movimenti, "Partite di giro a compensazione");
            // Each factory builds a fresh instance every time the leaf is opened.
            nodoFunzione(movimenti, "Gestione disponibilità liquide", () => new FrmGestioneDisponibilitàLiquide());

            TreeNode tabelle = nodoGruppo("Tabelle");
            // One list leaf per name returned, so this group's contents depend on the database at
            // startup.
            foreach (string voce in _utilities.elencoTabelleDB())
                nodoLista(tabelle, voce);

            TreeNode controlli = nodoGruppo("Controlli");
            nodoLista(controlli, "Controllo allineamento movimenti residui");
            nodoLista(controlli, "Controllo allineamento residui voci bilancio");

            TreeNode funzioni = nodoGruppo("Funzioni");
            nodoFunzione(funzioni, "Cancellazione fornitori/corrispondenti non movimentati", () => new FrmCancellazFornCorrispNonMovimentati());
            nodoFunzione(funzioni, "Chiusura mensile consuntivo", () => new FrmChiusuraMensileConsuntivo());
            nodoFunzione(funzioni, "Creazione preventivo nuovo esercizio", () => new FrmCreazionePreventivo());
            nodoFunzione(funzioni, "Importazione bilancio di previsione", () => new FrmImportazioneBilancioPrevisione());
            nodoFunzione(funzioni, "Generazione albo fornitori", () => new FrmGenerazioneAlboFornitori());
            nodoFunzione(funzioni, "Importazione comunicazioni PDF albo fornitori", () => new FrmImportazioneAlboFornitoriPDF());
            nodoFunzione(funzioni, "Certificazione unica", () => new FrmCertificazioneUnica());
            nodoFunzione(funzioni, "Allineamento movimenti residui", () => new FrmAllineamentoMovimentiResidui());

            TreeNode interrogazioni = nodoGruppo("Interrogazioni");
            nodoFunzione(interrogazioni, "Interrogazioni movimenti", () => new FrmInterrogazioni());
            nodoFunzione(interrogazioni, "Interrogazioni fornitori/corrispondenti", () => new FrmInterrogazioniFornCorrisp());

            TreeNode stampe = nodoGruppo("Stampe");
            nodoFunzione(stampe, "Stampa dettaglio contabile fornitori/corrispondenti", () => new FrmStampaContabileFornCorrisp());
            nodoFunzione(stampe, "Stampa conto economico/stato patrimoniale", () => new FrmStampaContoEconomicoPatrimoniale());
            nodoFunzione(stampe, "Stampa libro giornale", () => new FrmStampaLibroGiornale());
            nodoFunzione(stampe, "Stampa lista ritenute mensili", () => new FrmStampaListaRitenute());
            nodoFunzione(stampe, "Stampa movimenti contabili", () => new FrmStampaMovimenti());
            nodoFunzione(stampe, "Stampa partitario contabile", () => new FrmStampaPartitario());
            nodoFunzione(stampe, "Stampa tabelle", () => new FrmStampaTabelle());
            nodoFunzione(stampe, "Stampa varianti al bilancio", () => new FrmStampaVariantiBilancio());
            nodoFunzione(stampe, "Prospetto quadratura partite di giro", () => new FrmStampaControlloPartiteGiro());
            nodoFunzione(stampe, "Prospetto riconciliazione bilancio consuntivo", () => new FrmStampaRiconciliazioneBilancioConsuntivo());

            TreeNode amministrazione = nodoGruppo("Amministrazione");
            nodoLista(amministrazione, "Dati ente");
            nodoLista(amministrazione, "Gestione esercizi");
            nodoLista(amministrazione, "Utenti");
            nodoFunzione(amministrazione, "Utilità di sistema", () => new FrmSystemUtility());
        }

        /// <summary>
        /// Double-click and Enter both end in ApriNodo, so the two gestures behave the same.
        /// </summary>
        private void treeFunzioni_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            ApriNodo(e.Node);
        }

        private void treeFunzioni_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && treeFunzioni.SelectedNode != null)
                ApriNodo(treeFunzioni.SelectedNode);
        }

        public void ApriNodo(TreeNode nodo)
        {
            // A group node has a null Tag, so neither branch runs and nothing opens.
            if ((nodo.Tag as string) == "lista")
            {
                ApriLista(nodo.Text);
            }
            else if ((nodo.Tag as string) == "funzione")
            {
                // The factory runs before the duplicate check, so an instance is always created
                // and then either shown or thrown away.
                Form f = _funzioni[nodo.Text]();
                childForm cf = f as childForm;
                // A form that is not a childForm is shown as a plain MDI child, with no
                // single-instance check, no Edit step and no toolbar setup.
                if (cf == null)
                {
                    f.MdiParent = this;
                    f.Show();
                    return;
                }
                // If an equivalent window is already open, it is brought forward and the new
                // instance is disposed. Otherwise the form is shown, and it is closed again when
                // Edit returns false.
                if (_utilities.formExistInParent(cf))
                {
                    _utilities.getFormObject(cf).Activate();
                    cf.Dispose();
                    return;
                }
                // Edit prepara la funzione (griglie, combo, valori iniziali)
                if (ShowNewForm(cf) && !cf.Edit())
                    cf.Close();
            }
        }

        #endregion

        // Apre la lista della voce scelta; una sola lista alla volta, perche' frmGrid legge la
        // voce da Program
        private void ApriLista(string voce)
        {
            // The current list is closed before the key is replaced, so an open grid never sees
            // the key change under it.
            _utilities.closeGridForm();
            // Set before the grid is built and shown, so frmGrid finds the chosen entry.
            Program.lastSelectedNode = voce;
            frmGrid griglia = new frmGrid();
            if (!ShowNewForm(griglia))
                griglia.Dispose();
        }

        #region Contratto con le finestre figlie

        public override bool ShowNewForm(Form f)
        {
            // Only childForm windows take part in the opener and modal handling; other forms are
            // just parented and shown.
            childForm cf = f as childForm;
            if (cf != null)
            {
                // la lista (o la finestra) che apre il dettaglio: lo aggiorna dopo il salvataggio
                cf.OpenerForm = ActiveMdiChild ?? this;
                // A modal child disables the tree until the child calls enableTree.
                if (cf.Modale)
                    treeFunzioni.Enabled = false;
            }
            f.MdiParent = this;
            f.Show();
            // The toolbar is set up only if the new window actually became the active child.
            if (cf != null && ActiveMdiChild == cf)
                cf.setToolBarButtons();
            return true;
        }

        public override void chiusuraChildForm()
        {
            // Once the child count reaches zero or below, every button is switched off at once.
            if (Program.childFormNumber <= 0)
                abilitaPulsanti(false);
            // a chiusura avvenuta la finestra che torna attiva rimette i suoi pulsanti (sotto Mono
            // non arriva MdiChildActivate); nessuna finestra: tutti spenti
            if (IsHandleCreated && !Disposing && !IsDisposed)
                BeginInvoke(new Action(() => { if (!IsDisposed) FrmPrincipale_MdiChildActivate(this, EventArgs.Empty); }));
        }

        /// <summary>
        /// Counterpart of the modal branch in ShowNewForm.
        /// </summary>
        public override void enableTree()
        {
            treeFunzioni.Enabled = true;
        }

        private void FrmPrincipale_MdiChildActivate(object sender, EventArgs e)
        {
            // A disposed or non-childForm active window counts as no window, and all buttons are
            // switched off.
            childForm cf = ActiveMdiChild as childForm;
            if (cf != null && !cf.IsDisposed)
                cf.setToolBarButtons();
            else
                abilitaPulsanti(false);
        }

        private void abilitaPulsanti(bool abilita)
        {
            // Acts on every toolbar item, including Close and Ricerca persona.
            foreach (ToolStripItem item in toolStripPrincipale.Items)
                item.Enabled = abilita;
        }

        // I pulsanti agiscono sulla finestra attiva
        private void toolStripPrincipale_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Ignores clicks on disabled items, so a button turned off by the active child does
            // nothing.
            if (!e.ClickedItem.Enabled)
                return;
            // Dispatch goes by the item's Name, so renaming a button in the designer breaks the
            // match in EseguiPulsante.
            EseguiPulsante(e.ClickedItem.Name);
        }

        /// <summary>
        /// Public, so code outside this form can trigger a button by passing its Name.
        /// </summary>
        public void EseguiPulsante(string nomePulsante)
        {
            childForm attiva = ActiveMdiChild as childForm;
            // Close and Ricerca persona run even when no childForm is active; every other button
            // needs one.
            if (nomePulsante == "closeToolStripButton")
            {
                _utilities.closeActiveForm();
                return;
            }
            if (nomePulsante == "ricercaPersonaToolStripButton")
            {
                // una sola ricerca persona aperta
                FrmRicercaPersona ricerca = new FrmRicercaPersona();
                // Same single-instance pattern as ApriNodo: activate the open search window and
                // dispose the new one.
                if (_utilities.formExistInParent(ricerca))
                {
                    _utilities.getFormObject(ricerca).Activate();
                    ricerca.Dispose();
                }
                else if (!ShowNewForm(ricerca))
                    ricerca.Dispose();
                return;
            }
            // With no active childForm, the remaining buttons do nothing.
            if (attiva == null)
                return;
            switch (nomePulsante)
            {
                case "newToolStripButton": attiva.NuovoRecord(); break;
                case "openToolStripButton":
                    // Open applies only to lists; any other active childForm ignores it.
                    if (attiva is frmGrid) ((frmGrid)attiva).apriInModifica();
                    break;
                case "saveToolStripButton": attiva.Salva(); break;
                // The lowercase string matches the Name that the designer gives the delete button,
                // not its field name.
                case "deletetoolstripbutton": attiva.Elimina(); break;
                case "searchToolStripButton": attiva.Search(); break;
                case "printToolStripButton": attiva.Stampa(); break;
                case "copyToolStripButton1": attiva.Copy(); break;
                case "linkToostripButton": attiva.Link(); break;
                case "excelToolStripButton": attiva.EsportaInExcel(); break;
                case "helpToolStripButton": attiva.HelpTopic(); break;
            }
        }

        #endregion
    }
}
