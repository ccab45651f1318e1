using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarviZo
{
    public partial class FrmUtenti
    {
        private IContainer components = null;

        private Label label1;
        private TextBox UserName;
        private Label label2;
        private TextBox Password;
        private Label label3;
        private TextBox Cognome;
        private Label label4;
        private TextBox Nome;
        private Label label5;
        private TextBox Email;
        private Label label6;
        private TextBox PasswordDomanda;
        private Label label7;
        private TextBox PasswordRisposta;
        private CheckBox UtenteBloccato;
        private Label label8;
        private ComboBox RoleId;
        private Label lblAbilitazioni;
        private DataGridView dataGridAbilitazioni;
        private Label lblEnti;
        private DataGridView dgvEnti;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            label1 = new Label();
            UserName = new TextBox();
            label2 = new Label();
            Password = new TextBox();
            label3 = new Label();
            Cognome = new TextBox();
            label4 = new Label();
            Nome = new TextBox();
            label5 = new Label();
            Email = new TextBox();
            label6 = new Label();
            PasswordDomanda = new TextBox();
            label7 = new Label();
            PasswordRisposta = new TextBox();
            UtenteBloccato = new CheckBox();
            label8 = new Label();
            RoleId = new ComboBox();
            lblAbilitazioni = new Label();
            dataGridAbilitazioni = new DataGridView();
            lblEnti = new Label();
            dgvEnti = new DataGridView();
            ((ISupportInitialize) dataGridAbilitazioni).BeginInit();
            ((ISupportInitialize) dgvEnti).BeginInit();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.Location = new Point(12, 23);
            label1.Name = "label1";
            label1.TabIndex = 0;
            label1.Text = "Utente";
            // 
            // UserName
            // 
            UserName.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            UserName.Location = new Point(130, 20);
            UserName.MaxLength = 256;
            UserName.Name = "UserName";
            UserName.Size = new Size(330, 21);
            UserName.TabIndex = 1;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label2.Location = new Point(12, 53);
            label2.Name = "label2";
            label2.TabIndex = 2;
            label2.Text = "Password";
            // 
            // Password
            // 
            Password.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Password.Location = new Point(130, 50);
            Password.MaxLength = 128;
            Password.Name = "Password";
            Password.Size = new Size(330, 21);
            Password.TabIndex = 3;
            Password.UseSystemPasswordChar = true;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label3.Location = new Point(12, 83);
            label3.Name = "label3";
            label3.TabIndex = 4;
            label3.Text = "Cognome";
            // 
            // Cognome
            // 
            Cognome.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Cognome.Location = new Point(130, 80);
            Cognome.MaxLength = 100;
            Cognome.Name = "Cognome";
            Cognome.Size = new Size(330, 21);
            Cognome.TabIndex = 5;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label4.Location = new Point(12, 113);
            label4.Name = "label4";
            label4.TabIndex = 6;
            label4.Text = "Nome";
            // 
            // Nome
            // 
            Nome.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Nome.Location = new Point(130, 110);
            Nome.MaxLength = 100;
            Nome.Name = "Nome";
            Nome.Size = new Size(330, 21);
            Nome.TabIndex = 7;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label5.Location = new Point(12, 143);
            label5.Name = "label5";
            label5.TabIndex = 8;
            label5.Text = "E-mail";
            // 
            // Email
            // 
            Email.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Email.Location = new Point(130, 140);
            Email.MaxLength = 256;
            Email.Name = "Email";
            Email.Size = new Size(330, 21);
            Email.TabIndex = 9;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label6.Location = new Point(12, 173);
            label6.Name = "label6";
            label6.TabIndex = 10;
            label6.Text = "Domanda";
            // 
            // PasswordDomanda
            // 
            PasswordDomanda.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            PasswordDomanda.Location = new Point(130, 170);
            PasswordDomanda.MaxLength = 256;
            PasswordDomanda.Name = "PasswordDomanda";
            PasswordDomanda.Size = new Size(330, 21);
            PasswordDomanda.TabIndex = 11;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label7.Location = new Point(12, 203);
            label7.Name = "label7";
            label7.TabIndex = 12;
            label7.Text = "Risposta";
            // 
            // PasswordRisposta
            // 
            PasswordRisposta.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            PasswordRisposta.Location = new Point(130, 200);
            PasswordRisposta.MaxLength = 256;
            PasswordRisposta.Name = "PasswordRisposta";
            PasswordRisposta.Size = new Size(330, 21);
            PasswordRisposta.TabIndex = 13;
            // 
            // UtenteBloccato
            // 
            UtenteBloccato.AutoSize = true;
            UtenteBloccato.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            UtenteBloccato.Location = new Point(12, 230);
            UtenteBloccato.Name = "UtenteBloccato";
            UtenteBloccato.TabIndex = 14;
            UtenteBloccato.Text = "Utente bloccato";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label8.Location = new Point(12, 263);
            label8.Name = "label8";
            label8.TabIndex = 15;
            label8.Text = "Ruolo";
            // 
            // RoleId
            // 
            RoleId.DropDownStyle = ComboBoxStyle.DropDownList;
            RoleId.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            RoleId.Location = new Point(130, 260);
            RoleId.Name = "RoleId";
            RoleId.Size = new Size(200, 21);
            RoleId.TabIndex = 16;
            // 
            // lblAbilitazioni
            // 
            lblAbilitazioni.AutoSize = true;
            lblAbilitazioni.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblAbilitazioni.Location = new Point(490, 23);
            lblAbilitazioni.Name = "lblAbilitazioni";
            lblAbilitazioni.TabIndex = 17;
            lblAbilitazioni.Text = "Abilitazioni in scrittura";
            // 
            // dataGridAbilitazioni
            // 
            dataGridAbilitazioni.AllowUserToAddRows = false;
            dataGridAbilitazioni.AllowUserToDeleteRows = false;
            dataGridAbilitazioni.Location = new Point(490, 45);
            dataGridAbilitazioni.Name = "dataGridAbilitazioni";
            dataGridAbilitazioni.RowHeadersVisible = false;
            dataGridAbilitazioni.Size = new Size(420, 400);
            dataGridAbilitazioni.TabIndex = 18;
            // 
            // lblEnti
            // 
            lblEnti.AutoSize = true;
            lblEnti.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblEnti.Location = new Point(12, 300);
            lblEnti.Name = "lblEnti";
            lblEnti.TabIndex = 19;
            lblEnti.Text = "Enti collegati (da Dati ente)";
            // 
            // dgvEnti
            // 
            dgvEnti.AllowUserToAddRows = false;
            dgvEnti.AllowUserToDeleteRows = false;
            dgvEnti.Location = new Point(12, 322);
            dgvEnti.Name = "dgvEnti";
            dgvEnti.ReadOnly = true;
            dgvEnti.RowHeadersVisible = false;
            dgvEnti.Size = new Size(448, 123);
            dgvEnti.TabIndex = 20;
            // 
            // FrmUtenti
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(196, 218, 252);
            ClientSize = new Size(930, 465);
            Controls.Add(label1);
            Controls.Add(UserName);
            Controls.Add(label2);
            Controls.Add(Password);
            Controls.Add(label3);
            Controls.Add(Cognome);
            Controls.Add(label4);
            Controls.Add(Nome);
            Controls.Add(label5);
            Controls.Add(Email);
            Controls.Add(label6);
            Controls.Add(PasswordDomanda);
            Controls.Add(label7);
            Controls.Add(PasswordRisposta);
            Controls.Add(UtenteBloccato);
            Controls.Add(label8);
            Controls.Add(RoleId);
            Controls.Add(lblAbilitazioni);
            Controls.Add(dataGridAbilitazioni);
            Controls.Add(lblEnti);
            Controls.Add(dgvEnti);
            Name = "FrmUtenti";
            SizeGripStyle = SizeGripStyle.Show;
            Text = "Utenti";
            TopMost = true;
            Load += FrmUtenti_Load;
            ((ISupportInitialize) dataGridAbilitazioni).EndInit();
            ((ISupportInitialize) dgvEnti).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
