/*
 * Shows warning labels and a single button that generates an Excel reconciliation of the closing
 * budget from a template. The button passes the access year, the open month and the system date to
 * ProspettoRiconciliazioneBilancioConsuntivo.ElaboraProspetto, then reports success or shows the
 * error. Edit has no loading steps. setToolBarButtons enables the button according to the user's
 * roles, as in the other print forms.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using System.Drawing;
using ReportThier;
using DataEntityThier;

namespace GarviZo
{
    public class FrmStampaRiconciliazioneBilancioConsuntivo : childForm
    {

        #region Controlli
        private System.Windows.Forms.Button btnElaborazione;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.ComponentModel.IContainer components = null;
        #endregion Controlli

        #region Variabili di classe
        private DataInterface _dataInterface = new DataInterface();
        private UtilitiesSupport util = new UtilitiesSupport();
        private string PrinterName = "";
        #endregion Variabili di classe

        #region Costruttori e override

        //Costruttori
        public FrmStampaRiconciliazioneBilancioConsuntivo()
        {

            InitializeComponent();
            // Applied after InitializeComponent so that the configured colour replaces the one set
            // in the layout code.
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
        }

        //Esegue il caricamento del form (DNF)
        public override Boolean Edit()
        {

            // The try block is empty, so Edit always returns true.
            try
            {
                #region Controlli dati

                #endregion Controlli dati
            }
            catch (Exception ex)
            {
                string appoggio = "Inizializzazione form" + System.Environment.NewLine;
                MessageBox.Show(appoggio + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
            }
            return true;

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion Costruttori e override


        #region eventi del form
        private void btnElaborazione_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                ProspettoRiconciliazioneBilancioConsuntivo rb = new ProspettoRiconciliazioneBilancioConsuntivo();

                // The template path comes from the setting named by Program.prefixTest plus
                // "PathModelli"; the file name, including its double space, must match the
                // template on disk. Year and month are passed as text.
                rb.ElaboraProspetto(ConfigurationManager.AppSettings[Program.prefixTest + "PathModelli"] + "\\TABELLE RICONCILIAZIONE  BILANCIO CONSUNTIVO.xltx", Program.annoAccesso.ToString(), Program.meseAperto.ToString(), Program.dataSistemaAccesso);
                // Shown only when ElaboraProspetto returns without throwing.
                MessageBox.Show("Il prospetto Excel generato è disponibile nel desktop", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Restores the cursor after both success and error.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Disables every item on the MDI parent's toolbar, then re-enables close, print and help;
        /// the button is enabled by the "chiusura mensile" role check, which assumes MdiParent is
        /// an mdiForm.
        /// </summary>
        public override void setToolBarButtons()
        {
            foreach (ToolStripItem ts in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
            {
                ts.Enabled = false;
            }

            ((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = false;
            ((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
            //richiamo la sicurezza       

            btnElaborazione.Enabled = new LevelSecurityUser("chiusura mensile", Program.userRoles, true).UserEnable;
        }

        #endregion eventi del form

        #region Layout
        /// <summary>
        /// The three red labels form the warning shown above the button; they display text only and
        /// are not read by any logic.
        /// </summary>
        private void InitializeComponent()
        {
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.btnElaborazione = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // btnElaborazione
            // 
            this.btnElaborazione.FlatAppearance.BorderSize = 2;
            this.btnElaborazione.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(192, 255, 255);
            this.btnElaborazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnElaborazione.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnElaborazione.Location = new System.Drawing.Point(263, 292);
            this.btnElaborazione.Name = "btnElaborazione";
            this.btnElaborazione.Size = new System.Drawing.Size(162, 55);
            this.btnElaborazione.TabIndex = 8;
            this.btnElaborazione.Text = "Avvia l'elaborazione";
            this.btnElaborazione.UseVisualStyleBackColor = true;
            this.btnElaborazione.Click += new System.EventHandler(this.btnElaborazione_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Red;
            this.label3.Location = new System.Drawing.Point(225, 141);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(249, 15);
            this.label3.TabIndex = 55;
            this.label3.Text = "PRIMA DI GENERARE IL PROSPETTO";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(12, 111);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(709, 15);
            this.label1.TabIndex = 54;
            this.label1.Text = "AGGIORNARE LO STATO PATRIMONIALE ED IL CONTO ECONOMICO (VERSIONE CONTABILITA' FINANZIARIA)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(284, 86);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(107, 15);
            this.label2.TabIndex = 56;
            this.label2.Text = "ATTENZIONE !!!";
            // 
            // FrmStampaRiconciliazioneBilancioConsuntivo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(196, 218, 252);
            this.ClientSize = new System.Drawing.Size(723, 508);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnElaborazione);
            this.Name = "FrmStampaRiconciliazioneBilancioConsuntivo";
            this.Opacity = 0.5D;
            this.Text = "Stampa prospetto Excel riconciliazione bilancio consuntivo";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Layout
    }
}
