/*
 * Lets the user run the monthly close and reopening of the consuntivo budget for one or more sites
 * linked to the logged-in user. Edit fills the read-only year box, the month combo and the site
 * grid, and setToolBarButtons limits the MDI toolbar and enables the run button according to the
 * user's security level. On click, ControlloValidità checks every ticked site. After the user
 * confirms, each ticked site is processed in turn. Selection state lives only in grid column 0,
 * "Seleziona", which the double-click handler, the "all sites" checkbox and both loops share.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace GarviZo
{
    public class FrmChiusuraMensileConsuntivo : childForm
    {
        private ComboBox cboMeseBilancio;
        private Label label2;
        private Button btnElaborazione;
        private Label label1;
        private GroupBox groupBox1;
        private CheckBox ckSediTutte;
        private DataGridView DgvSedi;
        private Label label3;
        private TextBox esercizio;
        private DataEntityThier.DataInterface _dataInterface= new DataEntityThier.DataInterface();

        public FrmChiusuraMensileConsuntivo()
        {
            InitializeComponent();
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);

            // The title shows the month before the access date's month, cast to MesiCalendario; in
            // March, Month is 3, so the enum value used is 2.
            this.Text = "Chiusura bilancio consuntivo del mese di " + ((DataEntityThier.MesiBilancio.MesiCalendario)Program.dataSistemaAccesso.Month - 1).ToString();
            DgvSedi.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            DgvSedi.BackgroundColor = this.BackColor;
        }
        public override bool Edit()
        {
            try
            {
                esercizio.Text = Program.annoAccesso.ToString();

                // DataSource must be cleared before Items.Clear, because WinForms does not allow
                // the Items collection to be changed while the combo is bound.
                cboMeseBilancio.DataSource = null;
                cboMeseBilancio.Items.Clear();
                cboMeseBilancio.DataSource = new DataEntityThier.CaricaComboBox().CboMesiBilancio(false);
                cboMeseBilancio.ValueMember = "getKey";
                cboMeseBilancio.DisplayMember = "getValue";
                cboMeseBilancio.SelectedIndex = 0;
                // Selection is by key, so the month number is passed as a string that must match
                // the "getKey" values; in March this is "3".
                cboMeseBilancio.SelectedValue = (Program.dataSistemaAccesso.Month < 12 ? Program.dataSistemaAccesso.Month.ToString() : Program.dataSistemaAccesso.Month.ToString()); 

                CaricaDataSedi();
            }
            catch (Exception Err)
            {
                string strErrore = "\r\n";
                MessageBox.Show(strErrore + Err.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Any load failure is reported and turned into false, so the caller sees a boolean
                // result rather than an exception.
                return false;
            }
            finally
            {
            }
            return true;
        }

        public override void setToolBarButtons()
        {
            // Every toolbar item is disabled first, then only close, print and help are switched
            // back on; save and delete stay off.
            foreach (ToolStripItem tls in ((mdiForm)this.MdiParent).ToolStripPrincipale.Items)
                tls.Enabled = false;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;

            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = false;
            ((mdiForm)this.MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;

            // The run button is the only action guarded by the "chiusura mensile" permission check
            // against the current user's roles.
            btnElaborazione.Enabled = new DataEntityThier.LevelSecurityUser("chiusura mensile",Program.userRoles, true).UserEnable;
        }

        private void CaricaDataSedi()
        {
            try
            {
                // Seleziona is built from SeSedeCentrale, so the central site starts ticked and
                // the others start unticked. Only sites joined to the current user through
                // UtentiEnte are listed. Single quotes in the user id are doubled before it is put
                // into the filter.
                DataTable dtbTitoliEnte = _dataInterface.returnData("Convert(bit,SeSedeCentrale) as Seleziona, Id,RagioneSociale, SeSedeCentrale as SedeCentrale", "DatiEnte inner join UtentiEnte on UtentiEnte.IdEnte = DatiEnte.Id", "UtentiEnte.IdUtente = '" + Program.idutente.ToString().Replace("'", "''") + "'","");
                DgvSedi.DataSource = dtbTitoliEnte;
                // Column 1 is Id; it is hidden but still read by name when checking and processing
                // rows.
                DgvSedi.Columns[1].Visible = false;
                DgvSedi.Refresh();
            }
            catch (Exception Err)
            {
                string strErrore = "Errore sql nel caricamento tabella Sedi\r\n";
                MessageBox.Show(strErrore + Err.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns an empty string when every ticked site may proceed, otherwise a message; all
        /// failures, including database errors, go through the catch and receive the same prefix.
        /// For an access date in April, each ticked site must have no DatiContabiliFin rows for
        /// month 4 of the year, and at least one row for month 3. The first site that fails stops
        /// the scan.
        /// </summary>
        public string ControlloValidità()
        {
            try
            {
                // January is rejected outright, since there is no earlier month in the same year
                // to check against.
                if (Program.dataSistemaAccesso.Month == 1)
                    throw new Exception("Impossibile aprire il mese contabile di Gennaio, mese già aperto");

                foreach (DataGridViewRow dgr in DgvSedi.Rows)
                {
                    if (Convert.ToBoolean(dgr.Cells["Seleziona"].Value) == true)
                    {
                        DataTable RecordChiusura = _dataInterface.returnData("TOP 1 *", "DatiContabiliFin inner Join PianoContiFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin",
                            "DatiContabiliFin.Esercizio =" + Program.annoAccesso.ToString() + " and Mese =" + (Program.dataSistemaAccesso.Month).ToString() + " and IdEnte = " + dgr.Cells["Id"].Value, "");

                        if (RecordChiusura.Rows.Count > 0)
                            throw new Exception("(" + dgr.Cells["RagioneSociale"].Value.ToString().Trim() + ") - Mese in apertura già creato");


                        RecordChiusura = _dataInterface.returnData("TOP 1 *", "DatiContabiliFin inner Join PianoContiFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin",
                            "DatiContabiliFin.Esercizio =" + Program.annoAccesso.ToString() + " and Mese =" + (Program.dataSistemaAccesso.Month - 1).ToString() + " and IdEnte = " + dgr.Cells["Id"].Value, "");

                        if (RecordChiusura.Rows.Count == 0)
                            throw new Exception("(" + dgr.Cells["RagioneSociale"].Value.ToString().Trim() + ") - Mese precedente non ancora aperto");
                    }
                }
                return "";
            }
            catch (Exception Err)
            {
                return "Attenzione, chiusura non possibile per il seguente errore di sistema : " + Err.Message;
            }
        }

        /// <summary>
        /// Validation must pass before the confirmation prompt is shown; closing runs only after
        /// the user answers Yes.
        /// </summary>
        private void btnElaborazione_Click(object sender, EventArgs e)
        {
            string strRes = ControlloValidità();
            if (strRes != "")
            {
                MessageBox.Show(strRes, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (MessageBox.Show("Conferma l'elaborazione?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Holds the name of the site in progress, so the error message can say which one
                // failed.
                string strenteCorrente = "";
                try
                {
                    // One instance is reused for all sites, and its properties are overwritten on
                    // each ticked row before the call.
                    DataEntityThier.BilancioConsuntivo oBilancio = new DataEntityThier.BilancioConsuntivo();

                    foreach (DataGridViewRow dgr in DgvSedi.Rows)
                    {
                        if (Convert.ToBoolean(dgr.Cells["Seleziona"].Value) == true)
                        {
                            strenteCorrente = dgr.Cells["RagioneSociale"].Value.ToString();

                            oBilancio.Esercizio = Program.annoAccesso;
                            // Mese is the access month, the same month that ControlloValidità
                            // required to be still empty.
                            oBilancio.Mese = Program.dataSistemaAccesso.Month;
                            oBilancio.IdEnte = dgr.Cells["Id"].Value.ToString();
                            oBilancio.UserId = Program.idutente;

                            // An exception here stops the loop; sites processed before it are not
                            // revisited by this handler.
                            oBilancio.ChiusuraeAperturaMensileConsuntivo();
                        }
                    }
                    MessageBox.Show("Chiusura eseguita con successo", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception Err)
                {
                    MessageBox.Show("(" + strenteCorrente + ") Attenzione, chiusura non possibile per il seguente errore di sistema : " + Err.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        /// <summary>
        /// The grid is read-only, so this handler and the "all sites" checkbox are the only ways to
        /// change Seleziona. If no row is selected, the current row is selected first so the toggle
        /// below applies to it.
        /// </summary>
        private void DgvSedi_DoubleClick(object sender, EventArgs e)
        {
            if (DgvSedi.SelectedRows.Count == 0)
            {
                if (DgvSedi.CurrentRow != null)
                {
                    DgvSedi.Rows[DgvSedi.CurrentRow.Index].Selected = true;
                }
            }

            if (DgvSedi.SelectedRows.Count > 0)
            {
                // Flips the tick in column 0 of the current row; a null cell value converts to
                // false and becomes true.
                DgvSedi[0, DgvSedi.CurrentRow.Index].Value = !Convert.ToBoolean(DgvSedi[0, DgvSedi.CurrentRow.Index].Value);
            }
        }

        /// <summary>
        /// Unchecking the box clears every row, including the central site that was ticked at load
        /// time.
        /// </summary>
        private void ckSediTutte_CheckedChanged(object sender, EventArgs e)
        {
            if (ckSediTutte.Checked == true)
            {
                foreach (DataGridViewRow dgr in DgvSedi.Rows)
                {
                    dgr.Cells[0].Value = true;
                }
            }
            else
            {
                foreach (DataGridViewRow dgr in DgvSedi.Rows)
                {
                    dgr.Cells[0].Value = false;
                }
            }
        }

        #region Codice generato da Progettazione
        /// <summary>
        /// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base form's own resources are released whether or not disposing is true.
            base.Dispose(disposing);
        }
        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.cboMeseBilancio = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnElaborazione = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.DgvSedi = new System.Windows.Forms.DataGridView();
            this.ckSediTutte = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.esercizio = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvSedi)).BeginInit();
            this.SuspendLayout();
            // 
            // cboMeseBilancio
            // 
            this.cboMeseBilancio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMeseBilancio.Enabled = false;
            this.cboMeseBilancio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboMeseBilancio.FormattingEnabled = true;
            this.cboMeseBilancio.Location = new System.Drawing.Point(434, 45);
            this.cboMeseBilancio.Name = "cboMeseBilancio";
            this.cboMeseBilancio.Size = new System.Drawing.Size(179, 23);
            this.cboMeseBilancio.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(241, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(179, 15);
            this.label2.TabIndex = 14;
            this.label2.Text = "Mese contabile in apertura";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(94, 257);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(543, 18);
            this.label1.TabIndex = 16;
            this.label1.Text = "Attenzione !!! Verificare che non ci siano altri utenti connessi al sistema";
            // 
            // btnElaborazione
            // 
            this.btnElaborazione.FlatAppearance.BorderSize = 2;
            this.btnElaborazione.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnElaborazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnElaborazione.Image = GarviZo.Properties.Resources.imageButton;
            this.btnElaborazione.Location = new System.Drawing.Point(282, 309);
            this.btnElaborazione.Name = "btnElaborazione";
            this.btnElaborazione.Size = new System.Drawing.Size(162, 55);
            this.btnElaborazione.TabIndex = 15;
            this.btnElaborazione.Text = "Avvia l\'elaborazione";
            this.btnElaborazione.UseVisualStyleBackColor = true;
            this.btnElaborazione.Click += new System.EventHandler(this.btnElaborazione_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.DgvSedi);
            this.groupBox1.Controls.Add(this.ckSediTutte);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(30, 112);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(653, 123);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Selezione Sedi";
            // 
            // DgvSedi
            // 
            this.DgvSedi.AllowUserToAddRows = false;
            this.DgvSedi.AllowUserToDeleteRows = false;
            this.DgvSedi.AllowUserToOrderColumns = true;
            this.DgvSedi.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DgvSedi.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.DgvSedi.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DgvSedi.Location = new System.Drawing.Point(6, 20);
            this.DgvSedi.Name = "DgvSedi";
            this.DgvSedi.ReadOnly = true;
            this.DgvSedi.Size = new System.Drawing.Size(641, 72);
            this.DgvSedi.TabIndex = 19;
            this.DgvSedi.DoubleClick += new System.EventHandler(this.DgvSedi_DoubleClick);
            // 
            // ckSediTutte
            // 
            this.ckSediTutte.AutoSize = true;
            this.ckSediTutte.Location = new System.Drawing.Point(283, 98);
            this.ckSediTutte.Name = "ckSediTutte";
            this.ckSediTutte.Size = new System.Drawing.Size(107, 19);
            this.ckSediTutte.TabIndex = 18;
            this.ckSediTutte.Text = "Tutte le Sedi";
            this.ckSediTutte.UseVisualStyleBackColor = true;
            this.ckSediTutte.CheckedChanged += new System.EventHandler(this.ckSediTutte_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(106, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(66, 15);
            this.label3.TabIndex = 20;
            this.label3.Text = "Esercizio";
            // 
            // esercizio
            // 
            this.esercizio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.esercizio.Location = new System.Drawing.Point(179, 45);
            this.esercizio.MaxLength = 100;
            this.esercizio.Name = "esercizio";
            this.esercizio.ReadOnly = true;
            this.esercizio.Size = new System.Drawing.Size(44, 21);
            this.esercizio.TabIndex = 19;
            // 
            // FrmChiusuraMensileConsuntivo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(723, 390);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.esercizio);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnElaborazione);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cboMeseBilancio);
            this.Name = "FrmChiusuraMensileConsuntivo";
            this.Opacity = 0.5;
            this.Text = "Chiusura mensile consuntivo";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvSedi)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
