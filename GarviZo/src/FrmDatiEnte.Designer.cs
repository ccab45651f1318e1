using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarviZo
{
    public partial class FrmDatiEnte
    {
        private IContainer components = null;

        private Label lblCodice;
        private Label label1;
        private TextBox indirizzo;
        private TextBox codice;
        private TextBox ragionesociale;
        private Label lblRagSoc;
        private TextBox citta;
        private Label label2;
        private MaskedTextBox cap;
        private TextBox provincia;
        private Label label3;
        private MaskedTextBox partitaiva;
        private Label label4;
        private Label label5;
        private TextBox codiceipa;
        private Label label6;
        private TextBox email;
        private Label label7;
        private TextBox pec;
        private Label label8;
        private TextBox acronimoipa;
        private CheckBox ckSedeCentrale;
        private Label label9;
        private MaskedTextBox codicefiscale;
        private Label lblUtenti;
        private DataGridView DgvUtenti;
        private Label label10;
        private TextBox intestazionestampa;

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
            lblCodice = new Label();
            label1 = new Label();
            indirizzo = new TextBox();
            codice = new TextBox();
            ragionesociale = new TextBox();
            lblRagSoc = new Label();
            citta = new TextBox();
            label2 = new Label();
            cap = new MaskedTextBox();
            provincia = new TextBox();
            label3 = new Label();
            partitaiva = new MaskedTextBox();
            label4 = new Label();
            label5 = new Label();
            codiceipa = new TextBox();
            label6 = new Label();
            email = new TextBox();
            label7 = new Label();
            pec = new TextBox();
            label8 = new Label();
            acronimoipa = new TextBox();
            ckSedeCentrale = new CheckBox();
            label9 = new Label();
            codicefiscale = new MaskedTextBox();
            lblUtenti = new Label();
            DgvUtenti = new DataGridView();
            label10 = new Label();
            intestazionestampa = new TextBox();
            ((ISupportInitialize) DgvUtenti).BeginInit();
            SuspendLayout();
            // 
            // lblCodice
            // 
            lblCodice.AutoSize = true;
            lblCodice.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblCodice.Location = new Point(12, 22);
            lblCodice.Name = "lblCodice";
            lblCodice.Size = new Size(51, 15);
            lblCodice.TabIndex = 0;
            lblCodice.Text = "Codice";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.Location = new Point(12, 97);
            label1.Name = "label1";
            label1.Size = new Size(62, 15);
            label1.TabIndex = 2;
            label1.Text = "Indirizzo";
            // 
            // indirizzo
            // 
            indirizzo.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            indirizzo.Location = new Point(169, 94);
            indirizzo.MaxLength = 100;
            indirizzo.Name = "indirizzo";
            indirizzo.Size = new Size(517, 21);
            indirizzo.TabIndex = 3;
            // 
            // codice
            // 
            codice.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            codice.Location = new Point(169, 22);
            codice.MaxLength = 50;
            codice.Name = "codice";
            codice.Size = new Size(249, 21);
            codice.TabIndex = 1;
            // 
            // ragionesociale
            // 
            ragionesociale.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ragionesociale.Location = new Point(169, 58);
            ragionesociale.MaxLength = 100;
            ragionesociale.Name = "ragionesociale";
            ragionesociale.Size = new Size(517, 21);
            ragionesociale.TabIndex = 2;
            // 
            // lblRagSoc
            // 
            lblRagSoc.AutoSize = true;
            lblRagSoc.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblRagSoc.Location = new Point(12, 61);
            lblRagSoc.Name = "lblRagSoc";
            lblRagSoc.Size = new Size(111, 15);
            lblRagSoc.TabIndex = 4;
            lblRagSoc.Text = "Ragione sociale";
            // 
            // citta
            // 
            citta.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            citta.Location = new Point(221, 129);
            citta.MaxLength = 50;
            citta.Name = "citta";
            citta.Size = new Size(422, 21);
            citta.TabIndex = 5;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label2.Location = new Point(12, 129);
            label2.Name = "label2";
            label2.Size = new Size(130, 15);
            label2.TabIndex = 5;
            label2.Text = "CAP. Comune Prov.";
            // 
            // cap
            // 
            cap.Location = new Point(169, 129);
            cap.Mask = "00000";
            cap.Name = "cap";
            cap.Size = new Size(46, 20);
            cap.TabIndex = 4;
            // 
            // provincia
            // 
            provincia.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            provincia.Location = new Point(649, 129);
            provincia.MaxLength = 2;
            provincia.Name = "provincia";
            provincia.Size = new Size(37, 21);
            provincia.TabIndex = 6;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label3.Location = new Point(12, 168);
            label3.Name = "label3";
            label3.Size = new Size(82, 15);
            label3.TabIndex = 7;
            label3.Text = "Cod. fiscale";
            // 
            // partitaiva
            // 
            partitaiva.Location = new Point(393, 167);
            partitaiva.Mask = "99999999999";
            partitaiva.Name = "partitaiva";
            partitaiva.Size = new Size(79, 20);
            partitaiva.TabIndex = 8;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label4.Location = new Point(314, 168);
            label4.Name = "label4";
            label4.Size = new Size(73, 15);
            label4.TabIndex = 10;
            label4.Text = "Partita IVA";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label5.Location = new Point(12, 204);
            label5.Name = "label5";
            label5.Size = new Size(75, 15);
            label5.TabIndex = 11;
            label5.Text = "Codice Ipa";
            // 
            // codiceipa
            // 
            codiceipa.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            codiceipa.Location = new Point(169, 201);
            codiceipa.MaxLength = 50;
            codiceipa.Name = "codiceipa";
            codiceipa.Size = new Size(303, 21);
            codiceipa.TabIndex = 9;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label6.Location = new Point(12, 279);
            label6.Name = "label6";
            label6.Size = new Size(44, 15);
            label6.TabIndex = 13;
            label6.Text = "Email";
            // 
            // email
            // 
            email.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            email.Location = new Point(169, 276);
            email.MaxLength = 100;
            email.Name = "email";
            email.Size = new Size(422, 21);
            email.TabIndex = 11;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label7.Location = new Point(12, 316);
            label7.Name = "label7";
            label7.Size = new Size(34, 15);
            label7.TabIndex = 15;
            label7.Text = "PEC";
            // 
            // pec
            // 
            pec.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            pec.Location = new Point(169, 313);
            pec.MaxLength = 100;
            pec.Name = "pec";
            pec.Size = new Size(422, 21);
            pec.TabIndex = 12;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label8.Location = new Point(12, 241);
            label8.Name = "label8";
            label8.Size = new Size(91, 15);
            label8.TabIndex = 17;
            label8.Text = "Acronimo Ipa";
            // 
            // acronimoipa
            // 
            acronimoipa.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            acronimoipa.Location = new Point(169, 238);
            acronimoipa.MaxLength = 100;
            acronimoipa.Name = "acronimoipa";
            acronimoipa.Size = new Size(422, 21);
            acronimoipa.TabIndex = 10;
            // 
            // ckSedeCentrale
            // 
            ckSedeCentrale.AutoSize = true;
            ckSedeCentrale.Location = new Point(169, 392);
            ckSedeCentrale.Name = "ckSedeCentrale";
            ckSedeCentrale.Size = new Size(15, 14);
            ckSedeCentrale.TabIndex = 13;
            ckSedeCentrale.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label9.Location = new Point(12, 390);
            label9.Name = "label9";
            label9.Size = new Size(96, 15);
            label9.TabIndex = 19;
            label9.Text = "Sede centrale";
            // 
            // codicefiscale
            // 
            codicefiscale.Location = new Point(169, 167);
            codicefiscale.Mask = "99999999999";
            codicefiscale.Name = "codicefiscale";
            codicefiscale.Size = new Size(79, 20);
            codicefiscale.TabIndex = 7;
            // 
            // lblUtenti
            // 
            lblUtenti.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lblUtenti.AutoSize = true;
            lblUtenti.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold | FontStyle.Underline, GraphicsUnit.Point, 0);
            lblUtenti.ForeColor = Color.Blue;
            lblUtenti.Location = new Point(153, 409);
            lblUtenti.Name = "lblUtenti";
            lblUtenti.Size = new Size(45, 15);
            lblUtenti.TabIndex = 134;
            lblUtenti.Text = "Utenti";
            lblUtenti.TextAlign = ContentAlignment.TopCenter;
            // 
            // DgvUtenti
            // 
            DgvUtenti.AllowUserToAddRows = false;
            DgvUtenti.AllowUserToDeleteRows = false;
            DgvUtenti.AllowUserToOrderColumns = true;
            DgvUtenti.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            DgvUtenti.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            DgvUtenti.BackgroundColor = Color.FromArgb(196, 218, 252);
            DgvUtenti.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            DgvUtenti.Location = new Point(156, 427);
            DgvUtenti.Name = "DgvUtenti";
            DgvUtenti.ReadOnly = true;
            DgvUtenti.Size = new Size(378, 104);
            DgvUtenti.TabIndex = 15;
            DgvUtenti.DoubleClick += DgvUtenti_DoubleClick;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label10.Location = new Point(12, 357);
            label10.Name = "label10";
            label10.Size = new Size(151, 15);
            label10.TabIndex = 136;
            label10.Text = "Intestazione agg. Mov.";
            // 
            // intestazionestampa
            // 
            intestazionestampa.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            intestazionestampa.Location = new Point(169, 354);
            intestazionestampa.MaxLength = 100;
            intestazionestampa.Name = "intestazionestampa";
            intestazionestampa.Size = new Size(803, 21);
            intestazionestampa.TabIndex = 135;
            // 
            // FrmDatiEnte
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(196, 218, 252);
            ClientSize = new Size(984, 562);
            Controls.Add(label10);
            Controls.Add(intestazionestampa);
            Controls.Add(lblUtenti);
            Controls.Add(DgvUtenti);
            Controls.Add(codicefiscale);
            Controls.Add(label9);
            Controls.Add(ckSedeCentrale);
            Controls.Add(label8);
            Controls.Add(acronimoipa);
            Controls.Add(label7);
            Controls.Add(pec);
            Controls.Add(label6);
            Controls.Add(email);
            Controls.Add(label5);
            Controls.Add(codiceipa);
            Controls.Add(label4);
            Controls.Add(partitaiva);
            Controls.Add(label3);
            Controls.Add(provincia);
            Controls.Add(cap);
            Controls.Add(citta);
            Controls.Add(label2);
            Controls.Add(lblRagSoc);
            Controls.Add(ragionesociale);
            Controls.Add(codice);
            Controls.Add(label1);
            Controls.Add(indirizzo);
            Controls.Add(lblCodice);
            Name = "FrmDatiEnte";
            SizeGripStyle = SizeGripStyle.Show;
            Text = "Dati Ente";
            TopMost = true;
            Load += FrmDatiEnte_Load;
            ((ISupportInitialize) DgvUtenti).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
