/*
 * Shows a supplier search dialog, and also looks up one supplier by code without showing it. Every
 * query is limited to one fiscal year and to the entity of the logged-in user. When used
 * interactively, Enter or the button checks the inputs and fills the grid. A double-click on a row
 * then copies that row's values into the private fields and closes the form, so the caller reads
 * the properties afterwards. When used silently, the caller sets CodRicerca, and optionally
 * EsercizioContabile, and then calls RicercaFornitore(true), which fills the same fields from the
 * database.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;


namespace GarviZo
{
    public class FrmRicercaFornitore : System.Windows.Forms.Form
    {
        #region VAR
        /// <summary>
        /// Data access object; returnData is called with the field list, the table, the WHERE text
        /// and the ORDER BY text, and its result is used as a DataTable.
        /// </summary>
        DataEntityThier.DataInterface _dataInterface = new DataEntityThier.DataInterface();

        /// <summary>
        /// Zero means the query uses Program.annoAccesso instead; the constructor sets it to zero.
        /// </summary>
        int _esercizioContabile;
        string _codRicerca;
        string _descrizione;
        bool _seSoggettoIVA;
        bool _seSoggRitenutaFisc;
        string _idRitenuteFiscali;
        string _idPercentuale;
        #endregion

        #region PROPRIETA
        /// <summary>
        /// Write-only: it must be set before RicercaFornitore runs, or it has no effect on the
        /// query.
        /// </summary>
        public int EsercizioContabile
        {
            set { this._esercizioContabile = value; }
        }
        /// <summary>
        /// Input for the silent lookup, and output after a double-click on a row.
        /// </summary>
        public string CodRicerca
        {
            get { return _codRicerca; }
            set { _codRicerca = value; }
        }
        /// <summary>
        /// After a silent lookup it is empty unless exactly one row matched, so callers can test it
        /// to see whether the code was found.
        /// </summary>
        public string Descrizione
        {
            get
            {
                return _descrizione;
            }
            set
            {
                _descrizione = value;
            }
        }
        public bool SeSoggettoIVA
        {
            set { this._seSoggettoIVA = value; }
            get { return this._seSoggettoIVA; }
        }
        public bool SeSoggRitenutaFisc
        {
            get { return this._seSoggRitenutaFisc; }
            set { this._seSoggRitenutaFisc = value; }
        }
        /// <summary>
        /// Read through ToString, so a database null becomes an empty string.
        /// </summary>
        public string IdRitenuteFiscali
        {
            set { this._idRitenuteFiscali = value; }
            get { return this._idRitenuteFiscali; }
        }
        public string IdPercentuale
        {
            set { this._idPercentuale = value; }
            get { return this._idPercentuale; }
        }
        #endregion


        #region COSTRUTTORI
        public FrmRicercaFornitore()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //ADATTO LA LARGHEZZA DELLE COLONNE
            DgvDett.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
            _esercizioContabile = 0;
        }
        #endregion

        #region METODI

        /// <summary>
        /// Rejects only the case where both fields are filled. When both are empty the search is
        /// allowed and lists every supplier for the year and entity.
        /// </summary>
        private bool ControlloDati()
        {
            if (codicericerca.Text.Trim() != "" && denominazione.Text.Trim() != "")
            {
                MessageBox.Show("Digitare solo uno tra codice ricerca e denominazione", "Ricerca fornitore", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
        /// <summary>
        /// KeyPreview is set, so the form receives Enter before the focused control does.
        /// PerformClick sends it through the same check as the button.
        /// </summary>
        private void FrmRicercaFornitore_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                btnElaborazione.PerformClick();
            }
        }
        private void btnElaborazione_Click(object sender, EventArgs e)
        {
            if (ControlloDati())
            {
                RicercaFornitore(false);
            }
        }

        /// <summary>
        /// With true, the filter comes from _codRicerca and the result is written to the fields
        /// without touching the grid. With false, the filter comes from the text boxes and the
        /// result goes into DgvDett.
        /// </summary>
        public void RicercaFornitore(bool bCodRicercaDaFormChiamante)
        {
            try
            {
                string campi = "";
                string tabella = "";
                string where;

                where = "Esercizio = " + (this._esercizioContabile != 0 ? this._esercizioContabile : Program.annoAccesso) + " And IdEnte = " + Program.idEnteAccessoLogIn;

                // Single quotes are doubled to keep the literal intact; for example, the code AB'1
                // becomes CodiceRicerca = 'AB''1'.
                if (bCodRicercaDaFormChiamante)
                {
                    where = where + " And CodiceRicerca = '" + (this._codRicerca ?? "").Replace("'", "''") + "'";
                } 
                else
                {
                    // The search code takes precedence over the name. In the name filter each
                    // quote is replaced by the % wildcard and a trailing % is added, so D'Angelo
                    // matches Like 'D%Angelo%', which is a prefix match.
                    if (codicericerca.Text.Trim() != "")
                    {
                        where = where + " And CodiceRicerca = '" + codicericerca.Text.Trim().Replace("'", "''") + "'";
                    }
                    else if (denominazione.Text.Trim() != "")
                    {
                        where = where + " And Denominazione Like '" + denominazione.Text.Trim().Replace("'", "%") + "%'";
                    }
                }
                
                // The CASE expressions turn the flag columns into SI/NO text for display. The code
                // further down compares that same text to rebuild the booleans. The id columns are
                // fetched so they can be returned even though they are hidden.
                campi = "IdFornCorrisp, CodiceRicerca, Codice, Categoria, Denominazione, CodiceFiscale, PartitaIVA, Case When SeSoggettoRitenutaFiscale <> 0 Then 'SI' Else 'NO' End As SeSoggRitenutaFisc, Case When SeSoggetto770CU <> 0 Then 'SI' Else 'NO' End As SeSoggetto770CU, Case When SeSoggettoIVA <> 0 Then 'SI' Else 'NO' End As SeSoggettoIVA, Case When SeSoggettoContributoPrev <> 0 Then 'SI' Else 'NO' End As SeSoggContributoPrev, IdRitenuteFiscali, IdPercentuale";
                tabella = "ViewFornitoriCorrisp";

                if (bCodRicercaDaFormChiamante == false)
                {
                    // Sorted by name; the hidden id columns stay readable from the row cells on
                    // double-click.
                    DgvDett.DataSource = _dataInterface.returnData(campi, tabella, where, "Denominazione");
                    DgvDett.Columns["IdFornCorrisp"].Visible = false;
                    DgvDett.Columns["IdRitenuteFiscali"].Visible = false;
                    DgvDett.Columns["IdPercentuale"].Visible = false;

                }
                else
                {
                    DataTable dt = new DataTable();
                    dt = _dataInterface.returnData(campi, tabella, where, "");
                    // Zero matches and several matches are treated the same way. The other fields
                    // keep their earlier values in both cases.
                    if (dt.Rows.Count == 1)
                    {
                        _descrizione = dt.Rows[0]["Denominazione"].ToString().Trim();
                        _seSoggettoIVA = (dt.Rows[0]["SeSoggettoIVA"].ToString().Trim() == "SI" ? true : false);
                        _seSoggRitenutaFisc = (dt.Rows[0]["SeSoggRitenutaFisc"].ToString().Trim() == "SI" ? true : false);
                        _idRitenuteFiscali = dt.Rows[0]["IdRitenuteFiscali"].ToString();
                        _idPercentuale = dt.Rows[0]["IdPercentuale"].ToString();
                    }
                    else
                    {
                        _descrizione = "";
                    }
                }
                
            }
            catch (Exception E)
            {
                string messaggio = "Errore sql nel caricamento dei fornitori\r\n";
                MessageBox.Show(messaggio + E.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }


        }
        private void DgvDett_DoubleClick(object sender, EventArgs e)
        {
            // A double-click can leave no row selected, so the current row is selected first and
            // the next check can use it.
            if (DgvDett.SelectedRows.Count == 0)
            {
                if (DgvDett.CurrentRow != null)
                {
                    DgvDett.Rows[DgvDett.CurrentRow.Index].Selected = true;
                }
            }
            if (DgvDett.SelectedRows.Count > 0)
            {
                this._codRicerca = DgvDett.SelectedRows[0].Cells["CodiceRicerca"].Value.ToString().Trim();
                this._descrizione = DgvDett.SelectedRows[0].Cells["Denominazione"].Value.ToString().Trim();
                this._seSoggettoIVA = (DgvDett.SelectedRows[0].Cells["SeSoggettoIVA"].Value.ToString() == "SI" ? true : false);
                this._seSoggRitenutaFisc = (DgvDett.SelectedRows[0].Cells["SeSoggRitenutaFisc"].Value.ToString() == "SI" ? true : false);
                this._idRitenuteFiscali = DgvDett.SelectedRows[0].Cells["IdRitenuteFiscali"].Value.ToString();
                this._idPercentuale = DgvDett.SelectedRows[0].Cells["IdPercentuale"].Value.ToString();
                // The form stays open if no row could be selected. Closing happens only after
                // every field has been copied.
                this.Close();
            }
        }
        #endregion




        #region Vedi_File_DataClient
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only during an explicit Dispose, not during
            // finalization.
            if (disposing && components != null)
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
            this.codicericerca = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.DgvDett = new System.Windows.Forms.DataGridView();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnElaborazione = new System.Windows.Forms.Button();
            this.denominazione = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.DgvDett)).BeginInit();
            this.SuspendLayout();
            // 
            // codicericerca
            // 
            this.codicericerca.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.codicericerca.Location = new System.Drawing.Point(123, 28);
            this.codicericerca.MaxLength = 50;
            this.codicericerca.Name = "codicericerca";
            this.codicericerca.Size = new System.Drawing.Size(195, 21);
            this.codicericerca.TabIndex = 1;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.Location = new System.Drawing.Point(-69, 143);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(60, 15);
            this.label22.TabIndex = 204;
            this.label22.Text = "Capitolo";
            // 
            // DgvDett
            // 
            this.DgvDett.AllowUserToAddRows = false;
            this.DgvDett.AllowUserToDeleteRows = false;
            this.DgvDett.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.DgvDett.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DgvDett.Location = new System.Drawing.Point(12, 122);
            this.DgvDett.Name = "DgvDett";
            this.DgvDett.Size = new System.Drawing.Size(798, 462);
            this.DgvDett.TabIndex = 4;
            this.DgvDett.DoubleClick += new System.EventHandler(this.DgvDett_DoubleClick);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(-74, -7);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(37, 15);
            this.label4.TabIndex = 202;
            this.label4.Text = "Note";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(9, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 15);
            this.label1.TabIndex = 206;
            this.label1.Text = "Cod. Ricerca";
            // 
            // btnElaborazione
            // 
            this.btnElaborazione.FlatAppearance.BorderSize = 2;
            this.btnElaborazione.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnElaborazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnElaborazione.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnElaborazione.Location = new System.Drawing.Point(670, 51);
            this.btnElaborazione.Name = "btnElaborazione";
            this.btnElaborazione.Size = new System.Drawing.Size(140, 52);
            this.btnElaborazione.TabIndex = 3;
            this.btnElaborazione.Text = "Avvia la ricerca";
            this.btnElaborazione.UseVisualStyleBackColor = true;
            this.btnElaborazione.Click += new System.EventHandler(this.btnElaborazione_Click);
            // 
            // denominazione
            // 
            this.denominazione.AcceptsReturn = true;
            this.denominazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.denominazione.Location = new System.Drawing.Point(123, 67);
            this.denominazione.MaxLength = 255;
            this.denominazione.Name = "denominazione";
            this.denominazione.Size = new System.Drawing.Size(479, 21);
            this.denominazione.TabIndex = 2;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(9, 67);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(108, 15);
            this.label5.TabIndex = 212;
            this.label5.Text = "Denominazione";
            // 
            // FrmRicercaFornitore
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(822, 596);
            this.Controls.Add(this.denominazione);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnElaborazione);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.codicericerca);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.DgvDett);
            this.Controls.Add(this.label4);
            this.KeyPreview = true;
            this.Name = "FrmRicercaFornitore";
            this.Text = "Ricerca Fornitore";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmRicercaFornitore_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.DgvDett)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region COLLEGAMENTO COMPONENTI
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox codicericerca;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.DataGridView DgvDett;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnElaborazione;
        private System.Windows.Forms.TextBox denominazione;
        private System.Windows.Forms.Label label5;
        #endregion
        #endregion Vedi_File_DataClient
    }
}
