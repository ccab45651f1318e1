namespace GarviZo
{
    partial class FrmStampaControlloPartiteGiro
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

        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.titoloCategoriaEntrate = new System.Windows.Forms.MaskedTextBox();
            this.titoloCategoriaUscite = new System.Windows.Forms.MaskedTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cboMese = new System.Windows.Forms.ComboBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.printDialog1 = new System.Windows.Forms.PrintDialog();
            this.btnElaborazione = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.capitoloSindacali = new System.Windows.Forms.MaskedTextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.capitoloSindacali);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.titoloCategoriaEntrate);
            this.groupBox1.Controls.Add(this.titoloCategoriaUscite);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cboMese);
            this.groupBox1.Controls.Add(this.lblMessage);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(44, 26);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(653, 238);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Opzioni";
            // 
            // titoloCategoriaEntrate
            // 
            this.titoloCategoriaEntrate.Location = new System.Drawing.Point(177, 128);
            this.titoloCategoriaEntrate.Mask = "999";
            this.titoloCategoriaEntrate.Name = "titoloCategoriaEntrate";
            this.titoloCategoriaEntrate.Size = new System.Drawing.Size(39, 21);
            this.titoloCategoriaEntrate.TabIndex = 54;
            // 
            // titoloCategoriaUscite
            // 
            this.titoloCategoriaUscite.Location = new System.Drawing.Point(330, 128);
            this.titoloCategoriaUscite.Mask = "999";
            this.titoloCategoriaUscite.Name = "titoloCategoriaUscite";
            this.titoloCategoriaUscite.Size = new System.Drawing.Size(40, 21);
            this.titoloCategoriaUscite.TabIndex = 55;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(305, 87);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(162, 15);
            this.label3.TabIndex = 53;
            this.label3.Text = "Uscite - Titolo/Categoria";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(115, 87);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(168, 15);
            this.label1.TabIndex = 52;
            this.label1.Text = "Entrate - Titolo/Categoria";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(137, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(114, 15);
            this.label2.TabIndex = 51;
            this.label2.Text = "Mese desiderato";
            // 
            // cboMese
            // 
            this.cboMese.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMese.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboMese.FormattingEnabled = true;
            this.cboMese.Location = new System.Drawing.Point(297, 29);
            this.cboMese.Name = "cboMese";
            this.cboMese.Size = new System.Drawing.Size(179, 23);
            this.cboMese.TabIndex = 2;
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(21, 194);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(0, 15);
            this.lblMessage.TabIndex = 49;
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // printDialog1
            // 
            this.printDialog1.UseEXDialog = true;
            // 
            // btnElaborazione
            // 
            this.btnElaborazione.FlatAppearance.BorderSize = 2;
            this.btnElaborazione.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnElaborazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnElaborazione.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnElaborazione.Location = new System.Drawing.Point(275, 282);
            this.btnElaborazione.Name = "btnElaborazione";
            this.btnElaborazione.Size = new System.Drawing.Size(162, 55);
            this.btnElaborazione.TabIndex = 8;
            this.btnElaborazione.Text = "Avvia l'elaborazione";
            this.btnElaborazione.UseVisualStyleBackColor = true;
            this.btnElaborazione.Click += new System.EventHandler(this.btnElaborazione_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(43, 167);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(241, 15);
            this.label4.TabIndex = 56;
            this.label4.Text = "Entrate - Capitolo Ritenute Sindacali";
            // 
            // capitoloSindacali
            // 
            this.capitoloSindacali.Location = new System.Drawing.Point(330, 164);
            this.capitoloSindacali.Mask = "99999999999";
            this.capitoloSindacali.Name = "capitoloSindacali";
            this.capitoloSindacali.Size = new System.Drawing.Size(101, 21);
            this.capitoloSindacali.TabIndex = 57;
            // 
            // FrmStampaControlloPartiteGiro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(723, 508);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnElaborazione);
            this.Name = "FrmStampaControlloPartiteGiro";
            this.Opacity = 0.5D;
            this.Text = "Stampa prospetto Excel quadratura partite di giro";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnElaborazione;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cboMese;
        private System.Windows.Forms.PrintDialog printDialog1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.MaskedTextBox titoloCategoriaEntrate;
        private System.Windows.Forms.MaskedTextBox titoloCategoriaUscite;
        private System.Windows.Forms.MaskedTextBox capitoloSindacali;
        private System.Windows.Forms.Label label4;
    }
}
