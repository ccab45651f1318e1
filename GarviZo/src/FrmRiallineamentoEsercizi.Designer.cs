using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarviZo
{
    public partial class FrmRiallineamentoEsercizi
    {
        private IContainer components = null;

        private Label label1;
        private TextBox esercizio;
        private Label label2;
        private TextBox mese;
        private DataGridView DgvSedi;
        private Button btnElaborazione;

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
            mese = new TextBox();
            DgvSedi = new DataGridView();
            btnElaborazione = new Button();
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
            esercizio.Location = new Point(130, 20);
            esercizio.Name = "esercizio";
            esercizio.ReadOnly = true;
            esercizio.Size = new Size(60, 21);
            esercizio.TabIndex = 1;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            label2.Location = new Point(210, 23);
            label2.Name = "label2";
            label2.TabIndex = 2;
            label2.Text = "Mese aperto";
            // 
            // mese
            // 
            mese.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            mese.Location = new Point(310, 20);
            mese.Name = "mese";
            mese.ReadOnly = true;
            mese.Size = new Size(40, 21);
            mese.TabIndex = 3;
            // 
            // DgvSedi
            // 
            DgvSedi.AllowUserToAddRows = false;
            DgvSedi.AllowUserToDeleteRows = false;
            DgvSedi.Location = new Point(12, 55);
            DgvSedi.Name = "DgvSedi";
            DgvSedi.RowHeadersVisible = false;
            DgvSedi.Size = new Size(460, 220);
            DgvSedi.TabIndex = 4;
            // 
            // btnElaborazione
            // 
            btnElaborazione.Font = new Font("Microsoft Sans Serif", 9F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnElaborazione.Location = new Point(12, 285);
            btnElaborazione.Name = "btnElaborazione";
            btnElaborazione.Size = new Size(160, 28);
            btnElaborazione.TabIndex = 5;
            btnElaborazione.Text = "Elaborazione";
            btnElaborazione.Click += btnElaborazione_Click;
            // 
            // FrmRiallineamentoEsercizi
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(196, 218, 252);
            ClientSize = new Size(490, 330);
            Controls.Add(label1);
            Controls.Add(esercizio);
            Controls.Add(label2);
            Controls.Add(mese);
            Controls.Add(DgvSedi);
            Controls.Add(btnElaborazione);
            Name = "FrmRiallineamentoEsercizi";
            SizeGripStyle = SizeGripStyle.Show;
            Text = "Riallineamento esercizi";
            TopMost = true;
            Load += FrmRiallineamentoEsercizi_Load;
            ((ISupportInitialize) DgvSedi).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
