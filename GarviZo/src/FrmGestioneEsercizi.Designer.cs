using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarviZo
{
    public partial class FrmGestioneEsercizi
    {
        private IContainer components = null;

        private Label label1;
        private TextBox esercizio;
        private Label label2;
        private MaskedTextBox dataapertura;
        private Label label3;
        private MaskedTextBox datachiusura;
        private CheckBox seconsolidato;
        private Label label4;
        private MaskedTextBox dataconsolidamento;
        private Label label5;
        private TextBox ultimomesechiuso;
        private Label label6;
        private MaskedTextBox ultimogiornochiuso;
        private Label label7;
        private TextBox ultimoaccertamentoprovv;
        private Label label8;
        private TextBox ultimoaccertamentodef;
        private Label label9;
        private TextBox ultimaliquidazioneentrata;
        private Label label10;
        private TextBox ultimareversale;
        private Label label11;
        private TextBox ultimoimpegnoprovv;
        private Label label12;
        private TextBox ultimoimpegnodef;
        private Label label13;
        private TextBox ultimaliquidazioneuscita;
        private Label label14;
        private TextBox ultimomandato;
        private Label lblApertura;
        private DataGridView DgvSedi;
        private Button btnAperturaNuovoAnno;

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
            esercizio = new TextBox();
            label2 = new Label();
            dataapertura = new MaskedTextBox();
            label3 = new Label();
            datachiusura = new MaskedTextBox();
            seconsolidato = new CheckBox();
            label4 = new Label();
            dataconsolidamento = new MaskedTextBox();
            label5 = new Label();
            ultimomesechiuso = new TextBox();
            label6 = new Label();
            ultimogiornochiuso = new MaskedTextBox();
            label7 = new Label();
            ultimoaccertamentoprovv = new TextBox();
            label8 = new Label();
            ultimoaccertamentodef = new TextBox();
            label9 = new Label();
            ultimaliquidazioneentrata = new TextBox();
            label10 = new Label();
            ultimareversale = new TextBox();
            label11 = new Label();
            ultimoimpegnoprovv = new TextBox();
            label12 = new Label();
            ultimoimpegnodef = new TextBox();
            label13 = new Label();
            ultimaliquidazioneuscita = new TextBox();
            label14 = new Label();
            ultimomandato = new TextBox();
            lblApertura = new Label();
            DgvSedi = new DataGridView();
            btnAperturaNuovoAnno = new Button();
            ((ISupportInitialize) DgvSedi).BeginInit();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label1.Location = new Point(12, 23);
            label1.Name = "label1";
            label1.TabIndex = 0;
            label1.Text = "Esercizio";
            // 
            // esercizio
            // 
            esercizio.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            esercizio.Location = new Point(200, 20);
            esercizio.Size = new Size(100, 21);
            esercizio.ReadOnly = true;
            esercizio.Name = "esercizio";
            esercizio.TabIndex = 1;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label2.Location = new Point(12, 51);
            label2.Name = "label2";
            label2.TabIndex = 2;
            label2.Text = "Data apertura";
            // 
            // dataapertura
            // 
            dataapertura.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataapertura.Location = new Point(200, 48);
            dataapertura.Size = new Size(100, 21);
            dataapertura.Mask = "00/00/0000";
            dataapertura.Name = "dataapertura";
            dataapertura.TabIndex = 3;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label3.Location = new Point(12, 79);
            label3.Name = "label3";
            label3.TabIndex = 4;
            label3.Text = "Data chiusura";
            // 
            // datachiusura
            // 
            datachiusura.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            datachiusura.Location = new Point(200, 76);
            datachiusura.Size = new Size(100, 21);
            datachiusura.Mask = "00/00/0000";
            datachiusura.Name = "datachiusura";
            datachiusura.TabIndex = 5;
            // 
            // seconsolidato
            // 
            seconsolidato.AutoSize = true;
            seconsolidato.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            seconsolidato.Location = new Point(12, 104);
            seconsolidato.Text = "Consolidato";
            seconsolidato.Name = "seconsolidato";
            seconsolidato.TabIndex = 6;
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label4.Location = new Point(12, 135);
            label4.Name = "label4";
            label4.TabIndex = 7;
            label4.Text = "Data consolidamento";
            // 
            // dataconsolidamento
            // 
            dataconsolidamento.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataconsolidamento.Location = new Point(200, 132);
            dataconsolidamento.Size = new Size(100, 21);
            dataconsolidamento.Mask = "00/00/0000";
            dataconsolidamento.Name = "dataconsolidamento";
            dataconsolidamento.TabIndex = 8;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label5.Location = new Point(12, 163);
            label5.Name = "label5";
            label5.TabIndex = 9;
            label5.Text = "Ultimo mese chiuso";
            // 
            // ultimomesechiuso
            // 
            ultimomesechiuso.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ultimomesechiuso.Location = new Point(200, 160);
            ultimomesechiuso.Size = new Size(100, 21);
            ultimomesechiuso.Name = "ultimomesechiuso";
            ultimomesechiuso.TabIndex = 10;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label6.Location = new Point(12, 191);
            label6.Name = "label6";
            label6.TabIndex = 11;
            label6.Text = "Ultimo giorno chiuso";
            // 
            // ultimogiornochiuso
            // 
            ultimogiornochiuso.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ultimogiornochiuso.Location = new Point(200, 188);
            ultimogiornochiuso.Size = new Size(100, 21);
            ultimogiornochiuso.Mask = "00/00/0000";
            ultimogiornochiuso.Name = "ultimogiornochiuso";
            ultimogiornochiuso.TabIndex = 12;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label7.Location = new Point(12, 219);
            label7.Name = "label7";
            label7.TabIndex = 13;
            label7.Text = "Ultimo accertamento provv.";
            // 
            // ultimoaccertamentoprovv
            // 
            ultimoaccertamentoprovv.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ultimoaccertamentoprovv.Location = new Point(200, 216);
            ultimoaccertamentoprovv.Size = new Size(100, 21);
            ultimoaccertamentoprovv.Name = "ultimoaccertamentoprovv";
            ultimoaccertamentoprovv.TabIndex = 14;
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label8.Location = new Point(12, 247);
            label8.Name = "label8";
            label8.TabIndex = 15;
            label8.Text = "Ultimo accertamento def.";
            // 
            // ultimoaccertamentodef
            // 
            ultimoaccertamentodef.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ultimoaccertamentodef.Location = new Point(200, 244);
            ultimoaccertamentodef.Size = new Size(100, 21);
            ultimoaccertamentodef.Name = "ultimoaccertamentodef";
            ultimoaccertamentodef.TabIndex = 16;
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label9.Location = new Point(12, 275);
            label9.Name = "label9";
            label9.TabIndex = 17;
            label9.Text = "Ultima liquidazione entrata";
            // 
            // ultimaliquidazioneentrata
            // 
            ultimaliquidazioneentrata.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ultimaliquidazioneentrata.Location = new Point(200, 272);
            ultimaliquidazioneentrata.Size = new Size(100, 21);
            ultimaliquidazioneentrata.Name = "ultimaliquidazioneentrata";
            ultimaliquidazioneentrata.TabIndex = 18;
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label10.Location = new Point(12, 303);
            label10.Name = "label10";
            label10.TabIndex = 19;
            label10.Text = "Ultima reversale";
            // 
            // ultimareversale
            // 
            ultimareversale.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ultimareversale.Location = new Point(200, 300);
            ultimareversale.Size = new Size(100, 21);
            ultimareversale.Name = "ultimareversale";
            ultimareversale.TabIndex = 20;
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label11.Location = new Point(12, 331);
            label11.Name = "label11";
            label11.TabIndex = 21;
            label11.Text = "Ultimo impegno provv.";
            // 
            // ultimoimpegnoprovv
            // 
            ultimoimpegnoprovv.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ultimoimpegnoprovv.Location = new Point(200, 328);
            ultimoimpegnoprovv.Size = new Size(100, 21);
            ultimoimpegnoprovv.Name = "ultimoimpegnoprovv";
            ultimoimpegnoprovv.TabIndex = 22;
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label12.Location = new Point(12, 359);
            label12.Name = "label12";
            label12.TabIndex = 23;
            label12.Text = "Ultimo impegno def.";
            // 
            // ultimoimpegnodef
            // 
            ultimoimpegnodef.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ultimoimpegnodef.Location = new Point(200, 356);
            ultimoimpegnodef.Size = new Size(100, 21);
            ultimoimpegnodef.Name = "ultimoimpegnodef";
            ultimoimpegnodef.TabIndex = 24;
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label13.Location = new Point(12, 387);
            label13.Name = "label13";
            label13.TabIndex = 25;
            label13.Text = "Ultima liquidazione uscita";
            // 
            // ultimaliquidazioneuscita
            // 
            ultimaliquidazioneuscita.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ultimaliquidazioneuscita.Location = new Point(200, 384);
            ultimaliquidazioneuscita.Size = new Size(100, 21);
            ultimaliquidazioneuscita.Name = "ultimaliquidazioneuscita";
            ultimaliquidazioneuscita.TabIndex = 26;
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label14.Location = new Point(12, 415);
            label14.Name = "label14";
            label14.TabIndex = 27;
            label14.Text = "Ultimo mandato";
            // 
            // ultimomandato
            // 
            ultimomandato.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ultimomandato.Location = new Point(200, 412);
            ultimomandato.Size = new Size(100, 21);
            ultimomandato.Name = "ultimomandato";
            ultimomandato.TabIndex = 28;
            // 
            // lblApertura
            // 
            lblApertura.AutoSize = true;
            lblApertura.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblApertura.Location = new Point(340, 23);
            lblApertura.Name = "lblApertura";
            lblApertura.TabIndex = 29;
            lblApertura.Text = "Apertura nuovo esercizio";
            // 
            // DgvSedi
            // 
            DgvSedi.AllowUserToAddRows = false;
            DgvSedi.AllowUserToDeleteRows = false;
            DgvSedi.Location = new Point(340, 45);
            DgvSedi.Name = "DgvSedi";
            DgvSedi.RowHeadersVisible = false;
            DgvSedi.Size = new Size(420, 300);
            DgvSedi.TabIndex = 30;
            // 
            // btnAperturaNuovoAnno
            // 
            btnAperturaNuovoAnno.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnAperturaNuovoAnno.Location = new Point(340, 355);
            btnAperturaNuovoAnno.Name = "btnAperturaNuovoAnno";
            btnAperturaNuovoAnno.Size = new Size(200, 28);
            btnAperturaNuovoAnno.TabIndex = 31;
            btnAperturaNuovoAnno.Text = "Apertura nuovo anno";
            btnAperturaNuovoAnno.Click += btnAperturaNuovoAnno_Click;
            // 
            // FrmGestioneEsercizi
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(196, 218, 252);
            ClientSize = new Size(780, 460);
            Controls.Add(label1);
            Controls.Add(esercizio);
            Controls.Add(label2);
            Controls.Add(dataapertura);
            Controls.Add(label3);
            Controls.Add(datachiusura);
            Controls.Add(seconsolidato);
            Controls.Add(label4);
            Controls.Add(dataconsolidamento);
            Controls.Add(label5);
            Controls.Add(ultimomesechiuso);
            Controls.Add(label6);
            Controls.Add(ultimogiornochiuso);
            Controls.Add(label7);
            Controls.Add(ultimoaccertamentoprovv);
            Controls.Add(label8);
            Controls.Add(ultimoaccertamentodef);
            Controls.Add(label9);
            Controls.Add(ultimaliquidazioneentrata);
            Controls.Add(label10);
            Controls.Add(ultimareversale);
            Controls.Add(label11);
            Controls.Add(ultimoimpegnoprovv);
            Controls.Add(label12);
            Controls.Add(ultimoimpegnodef);
            Controls.Add(label13);
            Controls.Add(ultimaliquidazioneuscita);
            Controls.Add(label14);
            Controls.Add(ultimomandato);
            Controls.Add(lblApertura);
            Controls.Add(DgvSedi);
            Controls.Add(btnAperturaNuovoAnno);
            Name = "FrmGestioneEsercizi";
            SizeGripStyle = SizeGripStyle.Show;
            Text = "Gestione esercizi";
            TopMost = true;
            Load += FrmGestioneEsercizi_Load;
            ((ISupportInitialize) DgvSedi).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
