namespace GarviZo
{
    partial class FrmLogin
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
            this.lblUtente = new System.Windows.Forms.Label();
            this.utente = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.password = new System.Windows.Forms.TextBox();
            this.lblEnte = new System.Windows.Forms.Label();
            this.cboSedi = new System.Windows.Forms.ComboBox();
            this.lblData = new System.Windows.Forms.Label();
            this.dataAccesso = new System.Windows.Forms.MaskedTextBox();
            this.btnAccedi = new System.Windows.Forms.Button();
            this.btnAnnulla = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblUtente
            // 
            this.lblUtente.AutoSize = true;
            this.lblUtente.Location = new System.Drawing.Point(20, 23);
            this.lblUtente.Name = "lblUtente";
            this.lblUtente.Text = "Utente";
            // 
            // utente
            // 
            this.utente.Location = new System.Drawing.Point(120, 20);
            this.utente.Name = "utente";
            this.utente.Size = new System.Drawing.Size(220, 20);
            this.utente.TabIndex = 0;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(20, 53);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Text = "Password";
            // 
            // password
            // 
            this.password.Location = new System.Drawing.Point(120, 50);
            this.password.Name = "password";
            this.password.PasswordChar = '*';
            this.password.Size = new System.Drawing.Size(220, 20);
            this.password.TabIndex = 1;
            // 
            // lblEnte
            // 
            this.lblEnte.AutoSize = true;
            this.lblEnte.Location = new System.Drawing.Point(20, 83);
            this.lblEnte.Name = "lblEnte";
            this.lblEnte.Text = "Ente";
            // 
            // cboSedi
            // 
            this.cboSedi.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSedi.Location = new System.Drawing.Point(120, 80);
            this.cboSedi.Name = "cboSedi";
            this.cboSedi.Size = new System.Drawing.Size(220, 21);
            this.cboSedi.TabIndex = 2;
            // 
            // lblData
            // 
            this.lblData.AutoSize = true;
            this.lblData.Location = new System.Drawing.Point(20, 113);
            this.lblData.Name = "lblData";
            this.lblData.Text = "Data di lavoro";
            // 
            // dataAccesso
            // 
            this.dataAccesso.Location = new System.Drawing.Point(120, 110);
            this.dataAccesso.Mask = "00/00/0000";
            this.dataAccesso.Name = "dataAccesso";
            this.dataAccesso.Size = new System.Drawing.Size(90, 20);
            this.dataAccesso.TabIndex = 3;
            // 
            // btnAccedi
            // 
            this.btnAccedi.Location = new System.Drawing.Point(160, 150);
            this.btnAccedi.Name = "btnAccedi";
            this.btnAccedi.Size = new System.Drawing.Size(85, 25);
            this.btnAccedi.TabIndex = 4;
            this.btnAccedi.Text = "Accedi";
            this.btnAccedi.Click += new System.EventHandler(this.btnAccedi_Click);
            // 
            // btnAnnulla
            // 
            this.btnAnnulla.Location = new System.Drawing.Point(255, 150);
            this.btnAnnulla.Name = "btnAnnulla";
            this.btnAnnulla.Size = new System.Drawing.Size(85, 25);
            this.btnAnnulla.TabIndex = 5;
            this.btnAnnulla.Text = "Annulla";
            this.btnAnnulla.Click += new System.EventHandler(this.btnAnnulla_Click);
            // 
            // FrmLogin
            // 
            this.AcceptButton = this.btnAccedi;
            this.CancelButton = this.btnAnnulla;
            this.ClientSize = new System.Drawing.Size(370, 195);
            this.Controls.Add(this.lblUtente);
            this.Controls.Add(this.utente);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.password);
            this.Controls.Add(this.lblEnte);
            this.Controls.Add(this.cboSedi);
            this.Controls.Add(this.lblData);
            this.Controls.Add(this.dataAccesso);
            this.Controls.Add(this.btnAccedi);
            this.Controls.Add(this.btnAnnulla);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "GarviZo - Accesso";
            this.Load += new System.EventHandler(this.FrmLogin_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblUtente;
        private System.Windows.Forms.TextBox utente;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox password;
        private System.Windows.Forms.Label lblEnte;
        private System.Windows.Forms.ComboBox cboSedi;
        private System.Windows.Forms.Label lblData;
        private System.Windows.Forms.MaskedTextBox dataAccesso;
        private System.Windows.Forms.Button btnAccedi;
        private System.Windows.Forms.Button btnAnnulla;
    }
}
