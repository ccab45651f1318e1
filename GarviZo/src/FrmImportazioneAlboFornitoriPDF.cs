/*
 * Imports supplier-register PDF forms from a folder the user picks into the AlboFornitori table,
 * and lists the outcome for each file in a grid. The folder button puts the chosen path into a
 * read-only text box. The processing button then takes each top-level .PDF file and parses it with
 * ParsePdfModuleAlboFornitori. It skips files whose hash is already stored, maps the parsed fields
 * with CreaHashtable and writes them through Insert. Both the duplicate lookup and the insert go
 * through the one shared `_dataInterface`.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataEntityThier;

namespace GarviZo
{
    public class FrmImportazioneAlboFornitoriPDF : GarviZo.childForm
    {
        private System.Windows.Forms.Button btnElaborazione;
        private System.Windows.Forms.TextBox txtPath;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Button btnApriFolder;
        private System.Windows.Forms.DataGridView dataGridResults;
        private System.Windows.Forms.Label label1;
        private DataInterface _dataInterface = new DataInterface();
        private System.ComponentModel.IContainer components = null;

        public FrmImportazioneAlboFornitoriPDF()
        {
            InitializeComponent();
            // Runs after InitializeComponent so the colour from Program replaces the fixed
            // background set in the designer code.
            this.BackColor = System.Drawing.Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
            dataGridResults.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
        }

        public override bool Edit()
        {
            try
            {
                
            }
            catch (Exception err1)
            {
                string Mmsg = "\r\n";
                MessageBox.Show(Mmsg + err1.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }

            return true;
        }

        private void btnApriFolder_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                txtPath.Text = folderBrowserDialog1.SelectedPath;
            }
        }

        private void btnElaborazione_Click(object sender, EventArgs e)
        {
            // txtPath is read-only, so it can only be filled by the folder dialog; this catches
            // the case where no folder was ever chosen.
            if(string.IsNullOrEmpty(txtPath.Text))
            {
                MessageBox.Show("Selezionare una cartella valida", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);         
            }
            else
            {
                // Holds one row per processed file: the full path and an outcome message.
                DataTable results = new DataTable();
                results.Columns.Add("Documento", typeof(string));
                results.Columns.Add("Segnalazione", typeof(string));
         
                try
                {
                    // GetFiles reads only the top directory, and the suffix test ignores case, so
                    // "a.pdf" and "b.PDF" both match. If the folder is missing or unreadable, the
                    // outer catch shows the error and the success message is skipped.
                    string[] files = Directory.GetFiles(txtPath.Text).Where(x => x.EndsWith(".PDF", StringComparison.OrdinalIgnoreCase)).ToArray();
                    foreach (String file in files)
                    {
                        // The per-file catch records the error in the grid and moves on, so one
                        // bad file does not stop the rest.
                        try
                        {
                            ParsePdfModuleAlboFornitori pdfModule = new ParsePdfModuleAlboFornitori(file);
                            if (pdfModule.PdfKeyValue.Count > 0)
                            {
                                // The document's hash is the duplicate key: any row in
                                // AlboFornitori with the same hash means the file was already
                                // imported.
                                HashDocument hashFile = new HashDocument(file);
                                string HashDocumentGen = hashFile.HashDocumentGen;

                                DataTable importazioni = _dataInterface.returnData("HASHDocumento", "AlboFornitori", 
                                                          "HASHDocumento = '" + HashDocumentGen + "'", "");

                                if (importazioni.Rows.Count == 0)
                                {
                                    Hashtable item = new Hashtable();
                                    // These Add calls sit outside the inner try. If the parsed
                                    // fields already contain one of these keys, Hashtable.Add
                                    // throws, and the file gets the exception's message through
                                    // the per-file catch instead of "Ok".
                                    item = CreaHashtable(pdfModule);
                                    item.Add("datadocumento", Program.dataSistemaAccesso.ToShortDateString());
                                    // Keeps only the name after the last backslash or slash, so
                                    // "C:\x\mod.pdf" gives "mod.pdf".
                                    item.Add("documentoassociato", file.Split('\\', '/').Last());
                                    item.Add("hashdocumento", HashDocumentGen);

                                    item.Add("dataiscrizione", "");
                                    item.Add("datasospensione", "");
                                    item.Add("datacancellazione", "");

                                    try
                                    {
                                        Insert(item);
                                        results.Rows.Add(new object[] { file, "Ok" });
                                    }
                                    catch (Exception es)
                                    {
                                        results.Rows.Add(new object[] { file, "Errore nell'importazione dati dal modello PDF: " + es.Message });
                                    }             
                                }
                                else
                                {
                                    results.Rows.Add(new object[] { file, "Modello già acquisito" });
                                }
                            }
                            else
                            {
                                results.Rows.Add(new object[] { file, "Non ci sono dati da estrarre" });
                            }
                        }
                        catch (Exception ex)
                        {
                            results.Rows.Add(new object[] { file, ex.Message });
                        }
                     
                        //Viisualizza
                        dataGridResults.DataSource = results;
                        dataGridResults.Refresh();
                    }

                    // Shown whenever the loop finishes, even if some files recorded errors,
                    // because per-file failures never reach the outer catch.
                    MessageBox.Show("Importazione dei modelli PDF eseguita con successo", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception err)
                {
                    MessageBox.Show(err.Message ?? "", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
        }

        /// <summary>
        /// Keys are lower-cased and values trimmed. Every key containing "catmerceo" adds its
        /// non-empty value plus a space to one string, which is stored only when the key
        /// "catmerceo9" is reached. For example, catmerceo1 "A", catmerceo2 "" and catmerceo9 "B"
        /// store "A B". Category fields found after catmerceo9 are dropped, and with no catmerceo9
        /// no categories entry is made. A repeated key throws and is rewrapped with a message
        /// prefix.
        /// </summary>
        private Hashtable CreaHashtable(ParsePdfModuleAlboFornitori structPDF)
        {
            Hashtable item = new Hashtable();
            string CatMerceByValue = "";

            try
            {
                foreach (MyCollection value in structPDF.PdfKeyValue)
                {
                    string key = value.getKey.ToString().ToLower();
                    string val = value.getValue.ToString().Trim();

                    if(key.IndexOf("catmerceo")!= -1)
                    {
                        if(val!="")
                        {
                            CatMerceByValue = CatMerceByValue + val + " ";
                        }

                        if (key== "catmerceo9")
                        {
                            // Removes the trailing space left by the last append; an empty string
                            // is kept unchanged.
                            CatMerceByValue = CatMerceByValue =="" ? CatMerceByValue
                                            : CatMerceByValue.Substring(0,(CatMerceByValue.Length - 1));

                            item.Add("categoriemerceologiche", CatMerceByValue);
                        }
                    }
                    else if(key == "categoriabeni")
                    {
                        // Any non-empty value sets the flag to "1", so a checked box stores "1"
                        // and an empty one "0".
                        item.Add("SeCategoriaFornitori", val.ToLower() == "" ? "0" : "1");
                    }
                    else if(key == "categoriaconsulenze")
                    {
                        item.Add("SeCategoriaConsulenti", val.ToLower() == "" ? "0" : "1");
                    }
                    else
                    {
                        item.Add(key, val);
                    }
                }

                return item;
            }
            catch (Exception es)
            {
                throw new Exception("Errore nell'acquisizione dei campi dal modello PDF: " + es.Message);
            }          
        }

        /// <summary>
        /// The XML is built by AlboFornitori.generaXmlInsert, and a false return becomes an
        /// exception carrying its message. The boolean from ModifyTable raises nothing here, so the
        /// caller reports "Ok" unless an exception is thrown.
        /// </summary>
        private void Insert(Hashtable item)
        {
            try
            {
                AlboFornitori myOrd = new AlboFornitori();
                System.Xml.Linq.XDocument xDoc;
                string MsgErrore;

                if (!myOrd.generaXmlInsert(item, out xDoc, out MsgErrore))
                    throw new Exception(MsgErrore);

                if (_dataInterface.ModifyTable(xDoc, Program.idutente, "AlboFornitori",false))
                {
                }
            }
            catch (Exception es)
            {
                throw new Exception(es.Message);
            }
        }

        /// <summary>
        /// Needs the form to be an MDI child of an mdiForm, because MdiParent is cast directly. All
        /// toolbar items are disabled first, and then only close, print and help are turned back
        /// on.
        /// </summary>
        public override void setToolBarButtons()
        {
            foreach (ToolStripItem tsItem in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
                tsItem.Enabled = false;

            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;

            // The designer code starts this button disabled, so processing is only possible once
            // this role check for "albo fornitori" has run.
            btnElaborazione.Enabled = new LevelSecurityUser("albo fornitori", Program.userRoles, true).UserEnable;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtPath = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnElaborazione = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.btnApriFolder = new System.Windows.Forms.Button();
            this.dataGridResults = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridResults)).BeginInit();
            this.SuspendLayout();
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(38, 103);
            this.txtPath.Name = "txtPath";
            this.txtPath.ReadOnly = true;
            this.txtPath.Size = new System.Drawing.Size(647, 20);
            this.txtPath.TabIndex = 23;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(35, 85);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(245, 15);
            this.label5.TabIndex = 24;
            this.label5.Text = "Percorso dei documenti da importare";
            // 
            // btnElaborazione
            // 
            this.btnElaborazione.Enabled = false;
            this.btnElaborazione.FlatAppearance.BorderSize = 2;
            this.btnElaborazione.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            this.btnElaborazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnElaborazione.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnElaborazione.Location = new System.Drawing.Point(285, 441);
            this.btnElaborazione.Name = "btnElaborazione";
            this.btnElaborazione.Size = new System.Drawing.Size(162, 55);
            this.btnElaborazione.TabIndex = 15;
            this.btnElaborazione.Text = "Avvia l'elaborazione";
            this.btnElaborazione.UseVisualStyleBackColor = true;
            this.btnElaborazione.Click += new System.EventHandler(this.btnElaborazione_Click);
            // 
            // btnApriFolder
            // 
            this.btnApriFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnApriFolder.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnApriFolder.Location = new System.Drawing.Point(702, 92);
            this.btnApriFolder.Name = "btnApriFolder";
            this.btnApriFolder.Size = new System.Drawing.Size(55, 40);
            this.btnApriFolder.TabIndex = 25;
            this.btnApriFolder.Text = "Apri";
            this.btnApriFolder.UseVisualStyleBackColor = true;
            this.btnApriFolder.Click += new System.EventHandler(this.btnApriFolder_Click);
            // 
            // dataGridResults
            // 
            this.dataGridResults.AllowUserToAddRows = false;
            this.dataGridResults.AllowUserToDeleteRows = false;
            this.dataGridResults.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.dataGridResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridResults.Location = new System.Drawing.Point(38, 182);
            this.dataGridResults.Name = "dataGridResults";
            this.dataGridResults.ReadOnly = true;
            this.dataGridResults.Size = new System.Drawing.Size(719, 204);
            this.dataGridResults.TabIndex = 26;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(35, 164);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(148, 15);
            this.label1.TabIndex = 27;
            this.label1.Text = "Risultati elaborazione";
            // 
            // FrmImportazioneAlboFornitoriPDF
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(196, 218, 252);
            this.ClientSize = new System.Drawing.Size(783, 538);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataGridResults);
            this.Controls.Add(this.btnApriFolder);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.btnElaborazione);
            this.Name = "FrmImportazioneAlboFornitoriPDF";
            this.Opacity = 0.5D;
            this.Text = "Importazione comunicazioni PDF Albo Fornitori";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridResults)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
