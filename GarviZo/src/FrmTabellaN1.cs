/*
 * Edits one row of TabellaFormePagamento inside an MDI child form, with the opener setting
 * Modalita first. On load a "nuovo" form sets its key to "0", while an edit relies on the opener
 * calling Modifica, which loads the row into the fields and keeps it in dr. Validation, insert,
 * update and delete each rebuild the item hashtable from the table name, the key and the form's
 * controls. They then pass it to a Tabelle object that checks it or turns it into an XML document,
 * which DataInterface.ModifyTable applies under Program.idutente. After a successful write the
 * opener grid is refreshed when it is a frmGrid, and this form is disposed.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Linq;
using DataEntityThier;
using System.Collections; 
namespace GarviZo
{
    /// <summary>
    /// Edit form for one TabellaFormePagamento row, keyed by the string IdFormePagamento rather
    /// than a numeric Id.
    /// </summary>
    public class FrmTabellaN1 : childForm
    {
        /// <summary>
        /// Row key kept as text. Modifica sets it from the grid and impostaCampi sets it to "0" for
        /// new records. impostaHashTableCampi copies it into item under "mId".
        /// </summary>
        string mId;
        /// <summary>
        /// Set only by a successful Modifica load. Aggiorna passes it to generaXmlUpdate together
        /// with the current field values.
        /// </summary>
        private DataRow dr;
        DataInterface _dataInterface = new DataInterface();
        Label lblCodice;
        Label label1;
        TextBox descrizione;
        CheckBox seattiva;
        TextBox codice;
        CheckBox sepredefinita;
        /// <summary>
        /// One shared table, cleared and refilled by impostaHashTableCampi before every check,
        /// insert, update or delete, so it never carries values from an earlier call.
        /// </summary>
        Hashtable item = new Hashtable();
        UtilitiesSupport utilitiesSupport = new UtilitiesSupport();
      

        public FrmTabellaN1()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the program-wide colour overwrites the designer's
            // BackColor. Swapping the two lines would leave the designer colour showing.
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);

        }

        private void FrmTabellaN1_Load(object sender, EventArgs e)
        {
            // An empty Modalita skips setup entirely. Only "nuovo" is handled here, because edit
            // mode is prepared by Modifica.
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
            // All new-record setup lives in impostaCampi, which only presets the key.
            impostaCampi();
            
        }

        public override bool Modifica(DataGridViewRow recordDaModificare)
        {
            // Reads the key from the grid column named "Codice", not by position. A null cell
            // throws here, before the try.
            mId = recordDaModificare.Cells["Codice"].Value.ToString();

            try
            {
                // Single quotes are doubled before the key goes into the filter. For example, O'K
                // becomes 'O''K'.
                dr = _dataInterface.returnData("*", "TabellaFormePagamento", "IdFormePagamento ='" + mId.Replace("'", "''") + "'", "").Rows[0];
                codice.Text = dr["IdFormePagamento"].ToString();
                descrizione.Text = dr["descrizione"].ToString();
                // A DBNull flag makes Convert.ToBoolean throw. That is caught below and reported
                // as a load error.
                seattiva.Checked = Convert.ToBoolean(dr["SeAttiva"]);
                sepredefinita.Checked = Convert.ToBoolean(dr["SePredefinita"]);
                // The key is locked in edit mode so an update cannot change which row it targets.
                // It stays editable for new records.
                codice.ReadOnly = true;
                descrizione.Focus();

            }
            catch (Exception ex)
            {
                string msg = "Errore sql nel caricamento della tabella\r\n";
                MessageBox.Show(msg + ex.Message, this.Text,  MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            { }
            // Reached only when the row was found and all four fields were filled without an
            // exception.
            return true; 
        }

        private void impostaCampi()
        {
            // New records carry "0" as mId, so the hashtable never gets a null key value.
            mId = "0";
        }

        private void impostaHashTableCampi()
        {
            item.Clear();
            item.Add("tabella", "TabellaFormePagamento");
            // The key goes in unchanged. If neither Nuovo nor Modifica has run, mId is still null
            // and is added as a null value.
            item.Add("mId", mId);
            // setHashTableItem receives the table with the two fixed entries plus the form's
            // direct Controls collection. Its return value becomes the new item, which later reads
            // use.
            item = utilitiesSupport.setHashTableItem(item, this.Controls, false);
        }

        /// <summary>
        /// Always returns true, whether validation fails, the user declines or the write fails.
        /// </summary>
        public override bool Salva()
        {
            // Validation runs first. When it fails, the error and focus are handled inside
            // ControlloDati, and no confirmation or write happens.
            if (ControlloDati())
            {
                if (MessageBox.Show("Conferma salvataggio?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {

                    // Modalita is compared in lower case, so "Modifica" and "modifica" both match.
                    // Any value other than "nuovo" or "modifica" skips both branches and nothing
                    // is written.
                    switch (Modalita.ToLower())
                    {
                        case "nuovo":
                            {
                                if (Insert())
                                {
                                    // The refresh key "codici disponibilità liquide" differs from
                                    // the permission key used in setToolBarButtons. Changing one
                                    // does not affect the other.
                                    if (OpenerForm.Name == "frmGrid")
                                        ((frmGrid)OpenerForm).AggiornaGrid("codici disponibilità liquide");
                                    this.Dispose();
                                }

                                break;
                            }
                        case "modifica":
                            {
                                if (Aggiorna())
                                {
                                    // Disposes before refreshing the opener, the reverse of the
                                    // insert branch.
                                    this.Dispose();
                                    if (OpenerForm.Name == "frmGrid")
                                        ((frmGrid)OpenerForm).AggiornaGrid("codici disponibilità liquide");
                                }
                                break;
                            }

                    }


                }

            }
            return true;
        }


        public override void HelpTopic()
        {
            Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, 1002.ToString());

        }


        /// <summary>
        /// Returns false once the user confirms, whether or not the delete succeeds. Returns true
        /// only when the user declines.
        /// </summary>
        public override bool Elimina()
        {

            // The user is asked before the hashtable is built, so declining does no work and
            // leaves item unchanged.
            if (MessageBox.Show("Conferma eliminazione?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                DataEntityThier.Tabelle tabella = new DataEntityThier.Tabelle();
                impostaHashTableCampi();
                XDocument doc;
                String messaggio;
                // When the delete XML cannot be built, generaXmlDelete's own message is shown and
                // the form stays open.
                if (tabella.generaXmlDelete(item, out doc, out messaggio))
                {


                    // If ModifyTable returns false, nothing is shown and the form stays open.
                    if (_dataInterface.ModifyTable(doc, Program.idutente, "TabellaFormePagamento", false))
                    {

                        if (OpenerForm.Name == "frmGrid")
                            ((frmGrid)OpenerForm).AggiornaGrid("codici disponibilità liquide");
                        this.Dispose();
                    }
                }
                else
                {
                    MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

                }


                return false;

            }
            return true;

        }

        private Boolean ControlloDati()
        {
            DataEntityThier.Tabelle tabella = new DataEntityThier.Tabelle();

           
            // Fresh field values are collected before the check, so validation sees what is on
            // screen now.
            impostaHashTableCampi();

            String messaggio, controllo;
            Boolean success;

            // On failure, focus goes to the direct child control whose Name equals controllo.
            if (tabella.controlloDati(item, out messaggio, out controllo, out success))
            {
                
                return true;
            }
            else
            {
                MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Only controls whose Name matches the returned field name are focused. If the
                // name matches none, the message still shows but focus does not move.
                foreach (Control c in this.Controls)
                {
                    if (c.Name == controllo)
                    {
                        c.Focus();
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Returns true only when the insert XML is built and ModifyTable reports success. Any
        /// exception becomes a message box captioned "Inserimento dati tabella" and returns false.
        /// </summary>
        Boolean Insert()
        {
            try
            {
                DataEntityThier.Tabelle tabella = new DataEntityThier.Tabelle();
                impostaHashTableCampi();

                XDocument doc;
                String messaggio;

                if (tabella.generaXmlInsert(item, out doc, out messaggio))
                {

                    if (_dataInterface.ModifyTable(doc, Program.idutente, "TabellaFormePagamento", false))
                    {

                        return true;

                    }

                }
                else
                {
                    MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }


                // Reached either after the generation error has been shown, or silently when
                // ModifyTable returns false.
                return false;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Inserimento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        /// <summary>
        /// Same flow as Insert, but generaXmlUpdate compares the current item with the originally
        /// loaded dr. Exceptions are reported under the caption "Aggiornamento dati tabella".
        /// </summary>
        Boolean Aggiorna()
        {

            try
            {
                DataEntityThier.Tabelle tabella = new DataEntityThier.Tabelle();
                impostaHashTableCampi();
                XDocument doc;
                String messaggio;

                // Needs dr from Modifica. In "nuovo" mode dr is still null.
                if (tabella.generaXmlUpdate(item, dr, out doc, out messaggio))
                   
                {

                    if (_dataInterface.ModifyTable(doc, Program.idutente, "TabellaFormePagamento", false))
                    {

                        return true;

                    }

                }
                else
                {
                    MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }


                // Reached after a generation error message, or with no message when ModifyTable
                // returns false.
                return false;
            }

            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Aggiornamento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }



        /// <summary>
        /// Disables every toolbar item first, then re-enables close, print and help. Save and
        /// delete follow the "modalità pagamento/riscossione" role.
        /// </summary>
        public override void setToolBarButtons()
        {

            // Every item is disabled first, so any toolbar button not named below stays off while
            // this form is active.
            foreach (ToolStripItem ctr in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
            {
                ctr.Enabled = false;
            }

            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;

            // UserEnable comes from this role key and Program.userRoles, and it alone decides
            // whether save and delete are available.
            LevelSecurityUser ur = new DataEntityThier.LevelSecurityUser("modalità pagamento/riscossione", Program.userRoles, false);
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = ur.UserEnable;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = ur.UserEnable;
            (((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"]).Enabled = true;


        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so this branch is skipped and only the
            // base disposal runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Control Name values are matched against the field name returned by controlloDati, so
        /// renaming a control stops it from being focused after a failed check.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblCodice = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.descrizione = new System.Windows.Forms.TextBox();
            this.seattiva = new System.Windows.Forms.CheckBox();
            this.codice = new System.Windows.Forms.TextBox();
            this.sepredefinita = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblCodice
            // 
            this.lblCodice.AutoSize = true;
            this.lblCodice.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCodice.Location = new System.Drawing.Point(25, 38);
            this.lblCodice.Name = "lblCodice";
            this.lblCodice.Size = new System.Drawing.Size(51, 15);
            this.lblCodice.TabIndex = 0;
            this.lblCodice.Text = "Codice";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(25, 94);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "Descrizione";
            // 
            // descrizione
            // 
            this.descrizione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.descrizione.Location = new System.Drawing.Point(119, 91);
            this.descrizione.MaxLength = 255;
            this.descrizione.Name = "descrizione";
            this.descrizione.Size = new System.Drawing.Size(445, 21);
            this.descrizione.TabIndex = 2;
            // 
            // seattiva
            // 
            this.seattiva.AutoSize = true;
            this.seattiva.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.seattiva.Location = new System.Drawing.Point(28, 146);
            this.seattiva.Name = "seattiva";
            this.seattiva.Size = new System.Drawing.Size(72, 19);
            this.seattiva.TabIndex = 3;
            this.seattiva.Text = "Attivata";
            this.seattiva.UseVisualStyleBackColor = true;
            // 
            // codice
            // 
            this.codice.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.codice.Location = new System.Drawing.Point(119, 38);
            this.codice.MaxLength = 50;
            this.codice.Name = "codice";
            this.codice.Size = new System.Drawing.Size(175, 21);
            this.codice.TabIndex = 1;
            // 
            // sepredefinita
            // 
            this.sepredefinita.AutoSize = true;
            this.sepredefinita.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sepredefinita.Location = new System.Drawing.Point(28, 191);
            this.sepredefinita.Name = "sepredefinita";
            this.sepredefinita.Size = new System.Drawing.Size(96, 19);
            this.sepredefinita.TabIndex = 4;
            this.sepredefinita.Text = "Predefinita";
            this.sepredefinita.UseVisualStyleBackColor = true;
            // 
            // FrmTabellaN1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(723, 390);
            this.Controls.Add(this.sepredefinita);
            this.Controls.Add(this.codice);
            this.Controls.Add(this.seattiva);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.descrizione);
            this.Controls.Add(this.lblCodice);
            this.Name = "FrmTabellaN1";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Codici disponibilità liquide";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmTabellaN1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
