/*
 * Provides a child window that pairs a reversal storno with a positive reversal, picked from two
 * drop-down lists, and saves, updates or deletes that pairing. Both lists are filled by database
 * queries limited to the login year and entity, each with a blank first entry. New mode fills the
 * lists on load; edit mode goes through Modifica, which loads the stored row by Id and preselects
 * both entries. Saving and deleting copy the form's controls into a shared hashtable, let
 * PartiteGiroCompensazione validate it and build XML, and pass that XML to ModifyTable. Aggiorna
 * and Elimina rely on mId and dr, which only Modifica sets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataEntityThier;
using System.Xml.Linq;
using System.Globalization;

namespace GarviZo
{
    public class FrmPartiteGiroCompensazione : childForm
    {
        /// <summary>
        /// Id of the record being edited, set by Modifica; in new mode it keeps the default 0 and
        /// is still sent as "mId".
        /// </summary>
        int mId;
        DataInterface _dataInterface = new DataInterface();
        private System.ComponentModel.IContainer components = null;
        private Label label6;
        private ComboBox cboReversale;
        private ComboBox cboStornoReversale;
        private Label label1;
        /// <summary>
        /// Row loaded by Modifica and passed to generaXmlUpdate; it stays null in new mode.
        /// </summary>
        DataRow dr;
        /// <summary>
        /// Field values for validation and XML generation; impostaHashTableCampi rebuilds it before
        /// each use.
        /// </summary>
        System.Collections.Hashtable item = new System.Collections.Hashtable();
        DataEntityThier.UtilitiesSupport utilitiesSupport = new DataEntityThier.UtilitiesSupport();
        List<MyCollection> listaMesi = new List<MyCollection>();

        public FrmPartiteGiroCompensazione()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the configured colour replaces the designer's
            // background colour.
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
        }

        private void FrmPartiteGiroCompensazione_Load(object sender, EventArgs e)
        {
            // Only "nuovo" is handled here; an empty Modalita fills neither list at load time.
            if (Modalita != string.Empty)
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
            CaricaCboStornoReversale();
            CaricaCboReversale();
        }

        /// <summary>
        /// Takes the Id from the first cell of the grid row. If no row matches, Rows[0] throws and
        /// the catch returns false. The lists are filled before SelectedValue is set, because the
        /// keys are matched against the bound data source.
        /// </summary>
        public override bool Modifica(DataGridViewRow recordDaModificare)
        {
            mId = Convert.ToInt32(recordDaModificare.Cells[0].Value);
            try
            {
                dr = _dataInterface.returnData("*", "ProvvedimentiCompensazionePartiteGiro", "Id = " + mId, "").Rows[0];

                CaricaCboStornoReversale();
                CaricaCboReversale();

                cboStornoReversale.SelectedValue = Convert.ToInt32(dr["IdReversaleStorno"].ToString());
                cboReversale.SelectedValue = Convert.ToInt32(dr["IdReversale"].ToString());
            }
            catch (Exception ex)
            {
                string Messaggio = "Errore sql nel caricamento dei movimenti" + "\r\n";
                MessageBox.Show(Messaggio + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {

            }

            return true;
        }

        private void CaricaCboStornoReversale()
        {
            try
            {
                // The data source is cleared first, because Items cannot be changed while a
                // ComboBox is bound.
                cboStornoReversale.DataSource = null;
                cboStornoReversale.Items.Clear();

                List<MyCollection> lista = new List<MyCollection>();
                // Key 0 with empty text stands for "nothing selected" and is always the first
                // entry.
                lista.Add(new MyCollection(0, ""));

                // Reads stornos of type 'SR' for the login year and entity. It keeps only those
                // referenced as a withholding storno by another storno or as a split-VAT storno in
                // the link table. The join to the detail table gives one row per detail line, so a
                // storno with several lines appears several times with the same key.
                DataTable dtbl = _dataInterface.returnData("ReversaliMandatiStorno.IdRevmandStorno,ReversaliMandatiStorno.Esercizio,ReversaliMandatiStorno.Numero, ReversaliMandatiStorno.DataEmissione, Competenza, Causale, rtrim(PianoContiFin.Mastro) + PianoContiFin.Codice as Capitolo", "ReversaliMandatiStorno inner Join DettaglioReversaliMandatiStorno on ReversaliMandatiStorno.IdRevmandStorno = DettaglioReversaliMandatiStorno.IdRevmandStorno " +
                    " INNER JOIN PianoContiFin ON PianoContiFin.IdPianoContiFin = IdPianoContiFinCompetenzaMov", "ReversaliMandatiStorno.Esercizio = " + Program.annoAccesso + " and ReversaliMandatiStorno.IdEnte = " + Program.idEnteAccessoLogIn + " and TipoMovimento = 'SR' and (Exists(Select * from ReversaliMandatiStorno as RVS where " +
                    " RVS.IdRevMandRitenutaStorno = ReversaliMandatiStorno.IdRevmandStorno) OR " +
                    " Exists(Select * from LinkStornoMandRevSplitIVA as RVSP where " +
                    " RVSP.IdRevSplitIVAStorno = ReversaliMandatiStorno.IdRevmandStorno))", "");

                foreach (DataRow drow in dtbl.Rows)
                {
                    // Display text is Esercizio, Numero, short date, Capitolo (trimmed Mastro
                    // followed by Codice), the amount and then " *** " with the trimmed Causale.
                    // The amount uses Italian formatting, so a Competenza of 1234.5 shows as
                    // "1.234,50".
                    lista.Add(new MyCollection(Convert.ToInt32(drow["IdRevmandStorno"].ToString()), drow["Esercizio"].ToString() + " " + drow["Numero"].ToString() + " " + Convert.ToDateTime(drow["DataEmissione"].ToString()).ToShortDateString() + " " +
                        drow["Capitolo"].ToString() + " " + string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", Convert.ToDouble(drow["Competenza"].ToString())) + " *** " + drow["Causale"].ToString().Trim()));
                }

                cboStornoReversale.DataSource = lista;
                cboStornoReversale.ValueMember = "getkey";
                cboStornoReversale.DisplayMember = "getValue";
                cboStornoReversale.Refresh();
                // Selects the blank entry, so the list starts with nothing chosen.
                cboStornoReversale.SelectedIndex = 0;
            }
            catch (Exception exc)
            {
                string Messaggio = "Errore sql nel caricamento movimenti" + "\r\n";
                MessageBox.Show(Messaggio + exc.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void CaricaCboReversale()
        {
            try
            {
                cboReversale.DataSource = null;
                cboReversale.Items.Clear();

                List<MyCollection> lista = new List<MyCollection>();
                lista.Add(new MyCollection(0, ""));

                // Same as the storno list, but over ReversaliMandati, with type 'R' and the
                // split-VAT link table for positive reversals.
                DataTable dtbl = _dataInterface.returnData("ReversaliMandati.IdRevmand,ReversaliMandati.Esercizio,ReversaliMandati.Numero, ReversaliMandati.DataEmissione, Competenza, Causale, rtrim(PianoContiFin.Mastro) + PianoContiFin.Codice as Capitolo", "ReversaliMandati inner Join DettaglioReversaliMandati on ReversaliMandati.IdRevmand = DettaglioReversaliMandati.IdRevmand " +
                    "INNER JOIN PianoContiFin ON PianoContiFin.IdPianoContiFin = IdPianoContiFinCompetenzaMov", "ReversaliMandati.Esercizio = " + Program.annoAccesso + " and ReversaliMandati.IdEnte = " + Program.idEnteAccessoLogIn + " and TipoMovimento = 'R' and (Exists(Select * from ReversaliMandati as RVS where " +
                    " RVS.IdRevMandRitenuta = ReversaliMandati.IdRevmand) OR " +
                    " Exists(Select * from LinkMandRevSplitIVA as RVSP where " +
                    " RVSP.IdRevSplitIVA = ReversaliMandati.IdRevmand))", "");

                foreach (DataRow drow in dtbl.Rows)
                {
                    lista.Add(new MyCollection(Convert.ToInt32(drow["IdRevmand"].ToString()), drow["Esercizio"].ToString() + " " + drow["Numero"].ToString() + " " + Convert.ToDateTime(drow["DataEmissione"].ToString()).ToShortDateString() + " " +
                        drow["Capitolo"].ToString() + " " + string.Format(CultureInfo.GetCultureInfo("it-IT"), "{0:#,##0.00}", Convert.ToDouble(drow["Competenza"].ToString())) + " *** " + drow["Causale"].ToString().Trim()));
                }

                cboReversale.DataSource = lista;
                cboReversale.ValueMember = "getkey";
                cboReversale.DisplayMember = "getValue";
                cboReversale.Refresh();
                cboReversale.SelectedIndex = 0;
            }
            catch (Exception exc)
            {
                string Messaggio = "Errore sql nel caricamento movimenti" + "\r\n";
                MessageBox.Show(Messaggio + exc.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// The Id goes in first, then setHashTableItem adds entries taken from the form's controls;
        /// its return value replaces the hashtable.
        /// </summary>
        private void impostaHashTableCampi()
        {
            item.Clear();
            item.Add("mId", mId.ToString());

            item = utilitiesSupport.setHashTableItem(item, this.Controls, false);
        }

        /// <summary>
        /// Returns true in every case, whether the user cancels, validation fails or the save
        /// fails. The form is disposed only after a successful insert or update. The opener grid is
        /// refreshed only when the opener is named "frmGrid".
        /// </summary>
        public override bool Salva()
        {
            if (ControlloDati())
            {
                if (MessageBox.Show("Conferma salvataggio?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    switch (Modalita.ToLower())
                    {
                        // A new record refreshes the grid before the form is disposed.
                        case "nuovo":
                            if (Insert())
                            {
                                if (OpenerForm.Name == "frmGrid") ((frmGrid)OpenerForm).AggiornaGrid("partite di giro a compensazione");
                                this.Dispose();
                            }
                            break;

                        // An update disposes the form first and then refreshes the grid.
                        case "modifica":
                            if (Aggiorna())
                            {
                                this.Dispose();
                                if (OpenerForm.Name == "frmGrid") ((frmGrid)OpenerForm).AggiornaGrid("partite di giro a compensazione");
                            }
                            break;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Validation takes the current control values through the hashtable. On failure it shows
        /// the error and focuses the control whose name matches the one returned; only the form's
        /// direct controls are searched.
        /// </summary>
        private bool ControlloDati()
        {
            PartiteGiroCompensazione PartiteGiroCompensazione = new PartiteGiroCompensazione();
            impostaHashTableCampi();

            string strErrore;
            string strControlName;
            bool blnErrorProvider;

            if (PartiteGiroCompensazione.controlloDati(item, out strErrore, out strControlName, out blnErrorProvider))
            {
                return true;
            }
            else
            {
                MessageBox.Show(strErrore, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                foreach (Control ctrl in this.Controls)
                {
                    if (ctrl.Name == strControlName)
                    {
                        ctrl.Focus();
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Returns false without a message when ModifyTable reports failure. Returns false with a
        /// message when XML generation fails or an exception is raised.
        /// </summary>
        private bool Insert()
        {
            try
            {
                PartiteGiroCompensazione PartiteGiroCompensazione = new PartiteGiroCompensazione();
                impostaHashTableCampi();

                XDocument docXml;
                string strErrore;

                if (PartiteGiroCompensazione.generaXmlInsert(item, out docXml, out strErrore))
                {
                    if (_dataInterface.ModifyTable(docXml, Program.idutente, "PartiteGiroCompensazione", false))
                    {
                        return true;
                    }
                }
                else MessageBox.Show(strErrore, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Inserimento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Uses the row loaded by Modifica as the stored state for generaXmlUpdate, so Modifica
        /// must have succeeded first.
        /// </summary>
        private bool Aggiorna()
        {
            try
            {
                PartiteGiroCompensazione PartiteGiroCompensazione = new PartiteGiroCompensazione();
                impostaHashTableCampi();

                XDocument docXml;
                string strErrore;

                // generaXmlUpdate receives both the new values in item and the loaded row dr.
                if (PartiteGiroCompensazione.generaXmlUpdate(item, dr, out docXml, out strErrore))
                {
                    if (_dataInterface.ModifyTable(docXml, Program.idutente, "PartiteGiroCompensazione", false))
                    {
                        return true;
                    }
                }
                else MessageBox.Show(strErrore, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Aggiornamento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Returns false once the user confirms, whether or not the delete succeeds, and true when
        /// the user declines. The form is disposed and the grid refreshed only after ModifyTable
        /// succeeds.
        /// </summary>
        public override bool Elimina()
        {
            if (MessageBox.Show("Conferma eliminazione?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                PartiteGiroCompensazione PartiteGiroCompensazione = new PartiteGiroCompensazione();
                // The delete relies on mId, which only Modifica sets.
                impostaHashTableCampi();

                XDocument docXml;
                string strErrore;

                if (PartiteGiroCompensazione.generaXmlDelete(item, out docXml, out strErrore))
                {
                    if (_dataInterface.ModifyTable(docXml, Program.idutente, "PartiteGiroCompensazione", false))
                    {
                        if (OpenerForm.Name == "frmGrid") ((frmGrid)OpenerForm).AggiornaGrid("partite di giro a compensazione");
                        this.Dispose();
                    }
                }
                else MessageBox.Show(strErrore, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            else return true;
        }

        public override void HelpTopic()
        {
            // Opens the application help file at a fixed topic id.
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, 1011.ToString());
        }

        /// <summary>
        /// First disables every toolbar item, then turns back on close, print and help. Save and
        /// delete are enabled only when LevelSecurityUser grants this function to the user's roles.
        /// </summary>
        public override void setToolBarButtons()
        {
            foreach (ToolStripItem tItem in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
            {
                // Resets every item, so buttons left enabled by another child form do not stay
                // enabled here.
                tItem.Enabled = false;
            }
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = new DataEntityThier.LevelSecurityUser("partite di giro a compensazione", Program.userRoles, false).UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = new DataEntityThier.LevelSecurityUser("partite di giro a compensazione", Program.userRoles, false).UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
        }



        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Frees designer-created components only on an explicit dispose; the base class
            // handles the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cboReversale = new System.Windows.Forms.ComboBox();
            this.cboStornoReversale = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cboReversale
            // 
            this.cboReversale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboReversale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboReversale.FormattingEnabled = true;
            this.cboReversale.Location = new System.Drawing.Point(139, 192);
            this.cboReversale.Name = "cboReversale";
            this.cboReversale.Size = new System.Drawing.Size(817, 23);
            this.cboReversale.TabIndex = 31;
            // 
            // cboStornoReversale
            // 
            this.cboStornoReversale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboStornoReversale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboStornoReversale.ForeColor = System.Drawing.Color.Black;
            this.cboStornoReversale.FormattingEnabled = true;
            this.cboStornoReversale.Location = new System.Drawing.Point(139, 68);
            this.cboStornoReversale.Name = "cboStornoReversale";
            this.cboStornoReversale.Size = new System.Drawing.Size(817, 23);
            this.cboStornoReversale.TabIndex = 30;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(9, 195);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(124, 15);
            this.label1.TabIndex = 29;
            this.label1.Text = "Reversale positiva";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.Red;
            this.label6.Location = new System.Drawing.Point(9, 71);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(112, 15);
            this.label6.TabIndex = 28;
            this.label6.Text = "Storno reversale";
            // 
            // FrmPartiteGiroCompensazione
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(984, 562);
            this.Controls.Add(this.cboReversale);
            this.Controls.Add(this.cboStornoReversale);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label6);
            this.Name = "FrmPartiteGiroCompensazione";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Partite di giro a compensazione";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmPartiteGiroCompensazione_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
