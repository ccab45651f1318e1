/*
 * Imports an Excel budget forecast into the offices the user checks. Edit refuses a read-only
 * access year, sets the target year in esercizio and loads the user's offices into DgvSedi with a
 * Seleziona check column. The user picks the file by double-clicking the path box and checks
 * offices by double click or with "Tutte le Sedi". The run button first calls ControlloValidità,
 * then asks for confirmation, then calls BilancioPreventivo.ImportaPrevisione once per checked
 * office with the same file. The year text, the path text and the Seleziona column are the state
 * these steps share.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DataEntityThier;

namespace GarviZo
{
    /// <summary>
    /// Screen that imports the budget forecast for the following year from an Excel file into each
    /// office selected in the grid.
    /// </summary>
    public class FrmImportazioneBilancioPrevisione : GarviZo.childForm
    {
        private System.Windows.Forms.Button btnElaborazione;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox ckSediTutte;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox esercizio;
        private System.Windows.Forms.DataGridView DgvSedi;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// One instance serves both the office query in CaricaDataSedi and the two checks per
        /// office in ControlloValidità.
        /// </summary>
        private DataInterface _dataInterface = new DataInterface();
        private System.ComponentModel.IContainer components = null;

        public FrmImportazioneBilancioPrevisione()
        {
            InitializeComponent();
            this.BackColor = System.Drawing.Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
            DgvSedi.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            // Copies the settings colour just applied to the form, so the grid's empty area
            // matches it instead of the colour set in InitializeComponent.
            DgvSedi.BackgroundColor = this.BackColor;
        }

        /// <summary>
        /// Only the read-only year check makes this return false. CaricaDataSedi catches its own
        /// errors and shows its own message, so a failed office load still returns true with an
        /// empty grid.
        /// </summary>
        public override bool Edit()
        {
            try
            {
                // The import is refused when the access year is read-only. The target year is the
                // access year plus one, e.g. access year N imports into N+1.
                if (Program.seAnnoSolaLettura) throw new Exception("Per eseguire l'importazione accedere con l'ultimo mese aperto");
                // esercizio is read-only, so this is the only place the year is set.
                // ControlloValidità pastes this text into its SQL filters, and
                // btnElaborazione_Click parses it with Convert.ToInt32.
                esercizio.Text = (Program.annoAccesso + 1).ToString();
                CaricaDataSedi();
            }
            catch (Exception err1)
            {
                string Mmsg = "\r\n";
                MessageBox.Show(Mmsg + err1.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            return true;
        }

        public override void setToolBarButtons()
        {
            // Every toolbar item is disabled first, so any item not re-enabled by name below stays
            // off while this form is active.
            foreach (ToolStripItem tsItem in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
                tsItem.Enabled = false;

            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
            // Enabled only for roles granted "chiusura mensile". Picking a file applies the same
            // rule (see textBox1_DoubleClick).
            btnElaborazione.Enabled = new LevelSecurityUser("chiusura mensile", Program.userRoles, true).UserEnable;
        }

        private void CaricaDataSedi()
        {
            try
            {
                // Lists only the offices linked to the current user. Seleziona starts checked just
                // for the head office.
                DataTable dtEnte = _dataInterface.returnData("Convert(bit,SeSedeCentrale) as Seleziona, Id,RagioneSociale, SeSedeCentrale as SedeCentrale", "DatiEnte inner join UtentiEnte on UtentiEnte.IdEnte = DatiEnte.Id", "UtentiEnte.IdUtente = '" + Program.idutente.ToString() + "'", "");
                // Seleziona is a bit column, so the grid shows it as a check box column at index
                // 0. DgvSedi_DoubleClick and ckSediTutte_CheckedChanged address it by that index,
                // while the other methods read it by name.
                DgvSedi.DataSource = dtEnte;
                // Index 1 is Id because of the select-list order. The column is hidden but still
                // read by name later.
                DgvSedi.Columns[1].Visible = false;
                DgvSedi.Refresh();
            }
            catch (Exception err)
            {
                string Mmsg = "Errore sql nel caricamento tabella Sedi\r\n";
                MessageBox.Show(Mmsg + err.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Returns "" when the import may go ahead, otherwise the message to show. For each
        /// selected office, a Mese = 0 row must exist (the forecast) and no Mese = 1 row may exist
        /// (the final accounts). The first failing office stops the check. The file path is checked
        /// last, so with no office selected only the path is tested.
        /// </summary>
        public string ControlloValidità()
        {
            try
            {
                // Rows are checked in grid order, so the message names the first checked office
                // that fails, not every one.
                foreach (DataGridViewRow dgvrow in DgvSedi.Rows)
                {
                    if (Convert.ToBoolean(dgvrow.Cells["Seleziona"].Value))
                    {
                        DataTable dtSQL = _dataInterface.returnData("TOP 1 *", "DatiContabiliFin inner Join PianoContiFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin",
                                "DatiContabiliFin.Esercizio =" + esercizio.Text + " and Mese = 0 and IdEnte = " + dgvrow.Cells["Id"].Value, "");
                        // For example, a checked office named "Sede A" with no Mese = 0 rows for
                        // the year gives "(Sede A) - il preventivo non esiste", and the catch
                        // below adds the prefix.
                        if (dtSQL.Rows.Count == 0) throw new Exception("(" + dgvrow.Cells["RagioneSociale"].Value.ToString().Trim() + ") - il preventivo non esiste");

                        dtSQL = _dataInterface.returnData("TOP 1 *", "DatiContabiliFin inner Join PianoContiFin on DatiContabiliFin.IdPianoContiFin = PianoContiFin.IdPianoContiFin",
                                 "DatiContabiliFin.Esercizio =" + esercizio.Text + " and Mese = 1 and IdEnte = " + dgvrow.Cells["Id"].Value, "");
                        if (dtSQL.Rows.Count > 0) throw new Exception("(" + dgvrow.Cells["RagioneSociale"].Value.ToString().Trim() + ") - esiste già il consuntivo per l'esercizio selezionato");                     
                    }
                }

                // Reached only when every checked office passed both checks.
                if (string.IsNullOrEmpty(txtPath.Text)) throw new Exception("Selezionare il file da importare");

                return "";
            }
            catch (Exception err)
            {
                // Every exception, including a failed query, is turned into this message, so
                // callers test the returned string and never need a try block.
                return "Attenzione, importazione del preventivo non possibile per il seguente errore di sistema : " +
                       err.Message;
            }
        }

        private void btnElaborazione_Click(object sender, EventArgs e)
        {
            // Any non-empty string stops the run before the confirmation prompt, and nothing is
            // imported.
            string ErrMsg = ControlloValidità();
            if (ErrMsg != "")
            {
                MessageBox.Show(ErrMsg, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            else
            {
                // Asked only after validation passes, because each selected office's forecast is
                // overwritten.
                if (MessageBox.Show("ATTENZIONE!!! Il preventivo sarà sovrascritto.... Conferma l'elaborazione?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    string labelSedi = "";
                    try
                    {
                        // One instance is reused and its properties are reset for every office.
                        // The loop stops at the first exception, and offices earlier in the grid
                        // have already gone through ImportaPrevisione.
                        BilancioPreventivo myBilancioPrevisione = new BilancioPreventivo();
                        foreach (DataGridViewRow dgvrow in DgvSedi.Rows)
                        {
                            if (Convert.ToBoolean(dgvrow.Cells["Seleziona"].Value))
                            {
                                // Set before the import so the error message names the office that
                                // failed.
                                labelSedi = dgvrow.Cells["RagioneSociale"].Value.ToString();
                                // The year and user fields are the same for every office. Only
                                // IdEnte changes from row to row.
                                myBilancioPrevisione.Esercizio = Convert.ToInt32(esercizio.Text);
                                myBilancioPrevisione.IdEnte = dgvrow.Cells["Id"].Value.ToString();
                                myBilancioPrevisione.UserId = Program.idutente;
                                myBilancioPrevisione.MeseCorrente = Program.meseAperto.ToString();
                                // The same Excel file is imported into each checked office,
                                // together with Program.prefixTest.
                                myBilancioPrevisione.ImportaPrevisione(txtPath.Text,Program.prefixTest);
                            }
                        }
                        
                        
                        // Shown only when no office threw. A failure skips this message and goes
                        // to the catch instead.
                        MessageBox.Show("Importazione del preventivo eseguita con successo", this.Text,
                                         MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    catch (Exception err)
                    {
                        // labelSedi is still "" if the failure comes before the first checked row,
                        // and then the message starts with "()".
                        MessageBox.Show("(" + labelSedi + ") Attenzione, importazione del preventivo non possibile per il seguente errore di sistema : " + err.Message,
                                          this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
            }
        }

        private void DgvSedi_DoubleClick(object sender, EventArgs e)
        {
            // The grid is read-only, so a double click toggles the Seleziona column of the current
            // row. If no row is selected, the current one is selected first.
            if (DgvSedi.SelectedRows.Count == 0)
            {
                if (DgvSedi.CurrentRow != null)
                {
                    DgvSedi.Rows[DgvSedi.CurrentRow.Index].Selected = true;
                }
            }

            if (DgvSedi.SelectedRows.Count > 0)
            {
                // Toggles column 0 of the current row only, even when several rows are selected.
                // For example, a checked office becomes unchecked.
                DgvSedi[0, DgvSedi.CurrentRow.Index].Value = !Convert.ToBoolean(DgvSedi[0, DgvSedi.CurrentRow.Index].Value);
            }
        }

        private void ckSediTutte_CheckedChanged(object sender, EventArgs e)
        {
            // Applies to every row, including the head office preselected at load.
            if (ckSediTutte.Checked)
            {
                foreach (DataGridViewRow dgvrow in DgvSedi.Rows)
                {
                    dgvrow.Cells[0].Value = true;
                }
            }
            else
            {
                // Unchecking clears every row, including the head office that was checked when the
                // grid loaded.
                foreach (DataGridViewRow dgvrow in DgvSedi.Rows)
                {
                    dgvrow.Cells[0].Value = false;
                }
            }
        }

        /// <summary>
        /// The path box is read-only, so a double click is the only way to choose the file.
        /// Choosing one enables the run button for roles granted "chiusura mensile".
        /// </summary>
        private void textBox1_DoubleClick(object sender, EventArgs e)
        {
            // A new dialog is built on each double click, so the designer's openFileDialog1
            // settings play no part here.
            OpenFileDialog op = new OpenFileDialog();
            op.Filter = "Images (*.XLSX;*.XLS)|*.XLSX;*.XLS;*.xlsx;*.xls";
            op.Title = "Selezionare un file Excel";
            // Cancelling leaves the previous path and the button state as they were.
            if (op.ShowDialog() == DialogResult.OK)
            {
                txtPath.Text = op.FileName;
                btnElaborazione.Enabled = new LevelSecurityUser("chiusura mensile", Program.userRoles, true).UserEnable;
            }     
        }

        /// <summary>
        /// components is disposed only when disposing is true. The base form then releases the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. The run button starts disabled, and the year box, path box and
        /// office grid are read-only. Their values therefore change only through Edit, the
        /// double-click handlers and the "Tutte le Sedi" check box.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.DgvSedi = new System.Windows.Forms.DataGridView();
            this.ckSediTutte = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.esercizio = new System.Windows.Forms.TextBox();
            this.btnElaborazione = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.label2 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvSedi)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(33, 151);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(643, 18);
            this.label1.TabIndex = 16;
            this.label1.Text = "Attenzione !!! Per selezionare il file da importare eseguire un doppio click sul campo ";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.DgvSedi);
            this.groupBox1.Controls.Add(this.ckSediTutte);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(32, 271);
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
            this.DgvSedi.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.DgvSedi.BackgroundColor = System.Drawing.Color.FromArgb(196, 218, 252);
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
            this.label3.Location = new System.Drawing.Point(225, 40);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(169, 15);
            this.label3.TabIndex = 20;
            this.label3.Text = "Previsione per l'esercizio";
            // 
            // esercizio
            // 
            this.esercizio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.esercizio.Location = new System.Drawing.Point(400, 37);
            this.esercizio.MaxLength = 100;
            this.esercizio.Name = "esercizio";
            this.esercizio.ReadOnly = true;
            this.esercizio.Size = new System.Drawing.Size(44, 21);
            this.esercizio.TabIndex = 19;
            // 
            // btnElaborazione
            // 
            this.btnElaborazione.Enabled = false;
            this.btnElaborazione.FlatAppearance.BorderSize = 2;
            this.btnElaborazione.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            this.btnElaborazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnElaborazione.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnElaborazione.Location = new System.Drawing.Point(282, 440);
            this.btnElaborazione.Name = "btnElaborazione";
            this.btnElaborazione.Size = new System.Drawing.Size(162, 55);
            this.btnElaborazione.TabIndex = 15;
            this.btnElaborazione.Text = "Avvia l'elaborazione";
            this.btnElaborazione.UseVisualStyleBackColor = true;
            this.btnElaborazione.Click += new System.EventHandler(this.btnElaborazione_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(33, 180);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(601, 18);
            this.label2.TabIndex = 21;
            this.label2.Text = "<File Excel da Importare>. Assicurarsi che il modello previsto in procedura sia ";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Location = new System.Drawing.Point(33, 209);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(227, 18);
            this.label4.TabIndex = 22;
            this.label4.Text = "conforme al file selezionato. ";
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(38, 103);
            this.txtPath.Name = "txtPath";
            this.txtPath.ReadOnly = true;
            this.txtPath.Size = new System.Drawing.Size(647, 20);
            this.txtPath.TabIndex = 23;
            this.txtPath.DoubleClick += new System.EventHandler(this.textBox1_DoubleClick);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(35, 85);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(156, 15);
            this.label5.TabIndex = 24;
            this.label5.Text = "File Excel da Importare";
            // 
            // FrmImportazioneBilancioPrevisione
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(196, 218, 252);
            this.ClientSize = new System.Drawing.Size(723, 538);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.esercizio);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnElaborazione);
            this.Name = "FrmImportazioneBilancioPrevisione";
            this.Opacity = 0.5D;
            this.Text = "Importazione Bilancio di Previsione da foglio Excel";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvSedi)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
