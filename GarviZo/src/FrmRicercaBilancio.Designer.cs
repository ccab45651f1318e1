namespace GarviZo
{
    partial class FrmRicercaBilancio
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.ricerca = new System.Windows.Forms.TextBox();
            this.btnCerca = new System.Windows.Forms.Button();
            this.treeViewPconti = new System.Windows.Forms.TreeView();
            this.btnSeleziona = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Text = "Codice o descrizione";
            // 
            // ricerca
            // 
            this.ricerca.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.ricerca.Location = new System.Drawing.Point(160, 15);
            this.ricerca.MaxLength = 100;
            this.ricerca.Name = "ricerca";
            this.ricerca.Size = new System.Drawing.Size(300, 21);
            this.ricerca.TabIndex = 1;
            // 
            // btnCerca
            // 
            this.btnCerca.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.btnCerca.Location = new System.Drawing.Point(475, 12);
            this.btnCerca.Name = "btnCerca";
            this.btnCerca.Size = new System.Drawing.Size(100, 27);
            this.btnCerca.TabIndex = 2;
            this.btnCerca.Text = "Cerca";
            this.btnCerca.UseVisualStyleBackColor = true;
            this.btnCerca.Click += new System.EventHandler(this.btnCerca_Click);
            // 
            // treeViewPconti
            // 
            this.treeViewPconti.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewPconti.HideSelection = false;
            this.treeViewPconti.Location = new System.Drawing.Point(12, 50);
            this.treeViewPconti.Name = "treeViewPconti";
            this.treeViewPconti.Size = new System.Drawing.Size(680, 420);
            this.treeViewPconti.TabIndex = 3;
            this.treeViewPconti.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewPconti_NodeMouseDoubleClick);
            // 
            // btnSeleziona
            // 
            this.btnSeleziona.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSeleziona.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.btnSeleziona.Location = new System.Drawing.Point(572, 480);
            this.btnSeleziona.Name = "btnSeleziona";
            this.btnSeleziona.Size = new System.Drawing.Size(120, 30);
            this.btnSeleziona.TabIndex = 4;
            this.btnSeleziona.Text = "Seleziona";
            this.btnSeleziona.UseVisualStyleBackColor = true;
            this.btnSeleziona.Click += new System.EventHandler(this.btnSeleziona_Click);
            // 
            // FrmRicercaBilancio
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(704, 522);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ricerca);
            this.Controls.Add(this.btnCerca);
            this.Controls.Add(this.treeViewPconti);
            this.Controls.Add(this.btnSeleziona);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmRicercaBilancio";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Ricerca capitolo di bilancio";
            this.Load += new System.EventHandler(this.FrmRicercaBilancio_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmRicercaBilancio_KeyDown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox ricerca;
        private System.Windows.Forms.Button btnCerca;
        private System.Windows.Forms.TreeView treeViewPconti;
        private System.Windows.Forms.Button btnSeleziona;
    }
}
