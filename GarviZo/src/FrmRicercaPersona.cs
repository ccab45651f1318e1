/*
 * Searches the personal registry by surname prefix and/or exact tax code and lists the matches in
 * a read-only grid. RicercaPersona builds a parameterised filter on the columns and table supplied
 * by RicercaAnagrafica, and both the button and the Enter key run it. Save and delete do nothing,
 * and only close and print stay active on the main toolbar.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataEntityThier;

namespace GarviZo
{
    // Ricerca persona (pulsante della barra principale): cerca per cognome o denominazione e per
    // codice fiscale nell'anagrafica (ViewAnag) con la query di RicercaAnagrafica
    public partial class FrmRicercaPersona : childForm
    {
        private readonly DataInterface _dataInterface = new DataInterface();
        private readonly UtilitiesSupport utilitiesSupport = new UtilitiesSupport();

        public FrmRicercaPersona()
        {
            InitializeComponent();
            BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
            DgvPersone.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
        }

        // Almeno uno dei due campi: il cognome per inizio, il codice fiscale per intero
        public void RicercaPersona()
        {
            if (cognome.Text.Trim() == "" && codicefiscale.Text.Trim() == "")
            {
                MessageBox.Show("Digitare il cognome (o la parte iniziale) oppure il codice fiscale", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Columns and source table come from this query definition; only the filter and the
            // order are set here.
            generaQuery gq = new RicercaAnagrafica().generaQueryGrid("");
            // The always-true start lets every filter be appended with And; with both fields
            // filled they combine, so a record must match both.
            string where = "0 = 0";
            Dictionary<string, object> parametri = new Dictionary<string, object>();
            if (cognome.Text.Trim() != "")
            {
                where += " And Cognome Like @Cognome";
                // The trailing % makes a prefix match: ROSS finds ROSSI and ROSSO.
                parametri.Add("@Cognome", utilitiesSupport.valoreParametro(cognome.Text.Trim() + "%", "stringID"));
            }
            if (codicefiscale.Text.Trim() != "")
            {
                where += " And CodiceFiscale = @CodiceFiscale";
                // Exact equality; the box upper-cases input and limits it to 16 characters.
                parametri.Add("@CodiceFiscale", utilitiesSupport.valoreParametro(codicefiscale.Text.Trim(), "stringID"));
            }
            // Results are sorted by surname, then name.
            DgvPersone.DataSource = _dataInterface.returnData(gq.itemName, gq.tableName, where, "Cognome, Nome", parametri);
            // The grid disallows user-added rows, so Rows.Count is the number of records returned.
            lblTrovati.Text = "Persone trovate: " + DgvPersone.Rows.Count;
        }

        private void btnRicerca_Click(object sender, EventArgs e)
        {
            RicercaPersona();
        }

        private void FrmRicercaPersona_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Enter from any field starts the search through the button.
            if (e.KeyCode == Keys.Enter)
                btnRicerca.PerformClick();
        }

        public override bool Salva()
        {
            // Reports success with no action; the form holds nothing to save.
            return true;
        }

        public override bool Elimina()
        {
            return true;
        }

        public override void setToolBarButtons()
        {
            // All items are disabled first, then only close and print are turned back on.
            foreach (ToolStripItem ctr in ((mdiForm)MdiParent).ToolStripPrincipale.Items) ctr.Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
        }
    }
}
