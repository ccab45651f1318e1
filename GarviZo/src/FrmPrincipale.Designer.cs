namespace GarviZo
{
    partial class FrmPrincipale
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.toolStripPrincipale = new System.Windows.Forms.ToolStrip();
            this.closeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.newToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.openToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.deleteToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.searchToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.printToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.copyToolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.linkToostripButton = new System.Windows.Forms.ToolStripButton();
            this.ricercaPersonaToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.excelToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.helpToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.pannelloAlbero = new System.Windows.Forms.Panel();
            this.treeFunzioni = new System.Windows.Forms.TreeView();
            this.splitter = new System.Windows.Forms.Splitter();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.lblUtente = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblDatabase = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripPrincipale.SuspendLayout();
            this.pannelloAlbero.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripPrincipale
            // 
            this.toolStripPrincipale.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.closeToolStripButton, this.newToolStripButton, this.openToolStripButton, this.saveToolStripButton, this.deleteToolStripButton, this.searchToolStripButton, this.printToolStripButton, this.copyToolStripButton1, this.linkToostripButton, this.ricercaPersonaToolStripButton, this.excelToolStripButton, this.helpToolStripButton });
            this.toolStripPrincipale.Name = "toolStripPrincipale";
            this.toolStripPrincipale.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripPrincipale_ItemClicked);
            // 
            // closeToolStripButton
            // 
            this.closeToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.closeToolStripButton.Name = "closeToolStripButton";
            this.closeToolStripButton.Text = "Chiudi";
            // 
            // newToolStripButton
            // 
            this.newToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.newToolStripButton.Name = "newToolStripButton";
            this.newToolStripButton.Text = "Nuovo";
            // 
            // openToolStripButton
            // 
            this.openToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.openToolStripButton.Name = "openToolStripButton";
            this.openToolStripButton.Text = "Apri";
            // 
            // saveToolStripButton
            // 
            this.saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Text = "Salva";
            // 
            // deleteToolStripButton
            // 
            this.deleteToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.deleteToolStripButton.Name = "deletetoolstripbutton";
            this.deleteToolStripButton.Text = "Elimina";
            // 
            // searchToolStripButton
            // 
            this.searchToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.searchToolStripButton.Name = "searchToolStripButton";
            this.searchToolStripButton.Text = "Cerca";
            // 
            // printToolStripButton
            // 
            this.printToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.printToolStripButton.Name = "printToolStripButton";
            this.printToolStripButton.Text = "Stampa";
            // 
            // copyToolStripButton1
            // 
            this.copyToolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.copyToolStripButton1.Name = "copyToolStripButton1";
            this.copyToolStripButton1.Text = "Copia";
            // 
            // linkToostripButton
            // 
            this.linkToostripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.linkToostripButton.Name = "linkToostripButton";
            this.linkToostripButton.Text = "Collega";
            // 
            // ricercaPersonaToolStripButton
            // 
            this.ricercaPersonaToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.ricercaPersonaToolStripButton.Name = "ricercaPersonaToolStripButton";
            this.ricercaPersonaToolStripButton.Text = "Ricerca persona";
            // 
            // excelToolStripButton
            // 
            this.excelToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.excelToolStripButton.Name = "excelToolStripButton";
            this.excelToolStripButton.Text = "Excel";
            // 
            // helpToolStripButton
            // 
            this.helpToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.helpToolStripButton.Name = "helpToolStripButton";
            this.helpToolStripButton.Text = "Aiuto";
            // 
            // pannelloAlbero
            // 
            this.pannelloAlbero.Controls.Add(this.treeFunzioni);
            this.pannelloAlbero.Dock = System.Windows.Forms.DockStyle.Left;
            this.pannelloAlbero.Name = "pannelloAlbero";
            this.pannelloAlbero.Size = new System.Drawing.Size(300, 600);
            // 
            // treeFunzioni
            // 
            this.treeFunzioni.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeFunzioni.Name = "treeFunzioni";
            this.treeFunzioni.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeFunzioni_NodeMouseDoubleClick);
            this.treeFunzioni.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeFunzioni_KeyDown);
            // 
            // splitter
            // 
            this.splitter.Name = "splitter";
            this.splitter.Dock = System.Windows.Forms.DockStyle.Left;
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.lblUtente, this.lblDatabase });
            this.statusStrip.Name = "statusStrip";
            // 
            // lblUtente
            // 
            this.lblUtente.Name = "lblUtente";
            this.lblUtente.Spring = true;
            this.lblUtente.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblDatabase
            // 
            this.lblDatabase.Name = "lblDatabase";
            // 
            // FrmPrincipale
            // 
            this.ClientSize = new System.Drawing.Size(1200, 800);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.pannelloAlbero);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStripPrincipale);
            this.IsMdiContainer = true;
            this.Name = "FrmPrincipale";
            this.Text = "GarviZo";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.MdiChildActivate += new System.EventHandler(this.FrmPrincipale_MdiChildActivate);
            this.toolStripPrincipale.ResumeLayout(false);
            this.toolStripPrincipale.PerformLayout();
            this.pannelloAlbero.ResumeLayout(false);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStripPrincipale;
        private System.Windows.Forms.ToolStripButton closeToolStripButton;
        private System.Windows.Forms.ToolStripButton newToolStripButton;
        private System.Windows.Forms.ToolStripButton openToolStripButton;
        private System.Windows.Forms.ToolStripButton saveToolStripButton;
        private System.Windows.Forms.ToolStripButton deleteToolStripButton;
        private System.Windows.Forms.ToolStripButton searchToolStripButton;
        private System.Windows.Forms.ToolStripButton printToolStripButton;
        private System.Windows.Forms.ToolStripButton copyToolStripButton1;
        private System.Windows.Forms.ToolStripButton linkToostripButton;
        private System.Windows.Forms.ToolStripButton ricercaPersonaToolStripButton;
        private System.Windows.Forms.ToolStripButton excelToolStripButton;
        private System.Windows.Forms.ToolStripButton helpToolStripButton;
        private System.Windows.Forms.Panel pannelloAlbero;
        private System.Windows.Forms.TreeView treeFunzioni;
        private System.Windows.Forms.Splitter splitter;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel lblUtente;
        private System.Windows.Forms.ToolStripStatusLabel lblDatabase;
    }
}
