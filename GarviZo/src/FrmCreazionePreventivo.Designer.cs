namespace GarviZo
{
    partial class FrmCreazionePreventivo
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.DgvSedi = new System.Windows.Forms.DataGridView();
            this.ckSediTutte = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.esercizio = new System.Windows.Forms.TextBox();
            this.btnElaborazione = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.cboModalità = new System.Windows.Forms.ComboBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvSedi)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(83, 359);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(543, 18);
            this.label1.TabIndex = 16;
            this.label1.Text = "Attenzione !!! Verificare che non ci siano altri utenti connessi al sistema";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.DgvSedi);
            this.groupBox1.Controls.Add(this.ckSediTutte);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(21, 90);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(653, 245);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Selezione Sedi";
            // 
            // DgvSedi
            // 
            this.DgvSedi.AllowUserToAddRows = false;
            this.DgvSedi.AllowUserToDeleteRows = false;
            this.DgvSedi.AllowUserToOrderColumns = true;
            this.DgvSedi.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DgvSedi.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.DgvSedi.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DgvSedi.Location = new System.Drawing.Point(6, 20);
            this.DgvSedi.Name = "DgvSedi";
            this.DgvSedi.ReadOnly = true;
            this.DgvSedi.Size = new System.Drawing.Size(641, 168);
            this.DgvSedi.TabIndex = 19;
            this.DgvSedi.DoubleClick += new System.EventHandler(this.DgvSedi_DoubleClick);
            // 
            // ckSediTutte
            // 
            this.ckSediTutte.AutoSize = true;
            this.ckSediTutte.Location = new System.Drawing.Point(271, 207);
            this.ckSediTutte.Name = "ckSediTutte";
            this.ckSediTutte.Size = new System.Drawing.Size(107, 19);
            this.ckSediTutte.TabIndex = 18;
            this.ckSediTutte.Text = "Tutte le Sedi";
            this.ckSediTutte.UseVisualStyleBackColor = true;
            this.ckSediTutte.CheckedChanged += new System.EventHandler(this.ckSediTutte_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(24, 19);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(66, 15);
            this.label3.TabIndex = 20;
            this.label3.Text = "Esercizio";
            // 
            // esercizio
            // 
            this.esercizio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.esercizio.Location = new System.Drawing.Point(179, 16);
            this.esercizio.MaxLength = 100;
            this.esercizio.Name = "esercizio";
            this.esercizio.ReadOnly = true;
            this.esercizio.Size = new System.Drawing.Size(44, 21);
            this.esercizio.TabIndex = 19;
            // 
            // btnElaborazione
            // 
            this.btnElaborazione.FlatAppearance.BorderSize = 2;
            this.btnElaborazione.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnElaborazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnElaborazione.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnElaborazione.Location = new System.Drawing.Point(271, 411);
            this.btnElaborazione.Name = "btnElaborazione";
            this.btnElaborazione.Size = new System.Drawing.Size(162, 55);
            this.btnElaborazione.TabIndex = 15;
            this.btnElaborazione.Text = "Avvia l\'elaborazione";
            this.btnElaborazione.UseVisualStyleBackColor = true;
            this.btnElaborazione.Click += new System.EventHandler(this.btnElaborazione_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(24, 43);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(146, 15);
            this.label2.TabIndex = 22;
            this.label2.Text = "Modalità di creazione";
            // 
            // cboModalità
            // 
            this.cboModalità.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboModalità.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboModalità.FormattingEnabled = true;
            this.cboModalità.Location = new System.Drawing.Point(179, 40);
            this.cboModalità.Name = "cboModalità";
            this.cboModalità.Size = new System.Drawing.Size(417, 23);
            this.cboModalità.TabIndex = 21;
            // 
            // FrmCreazionePreventivo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(723, 491);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cboModalità);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.esercizio);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnElaborazione);
            this.Name = "FrmCreazionePreventivo";
            this.Opacity = 0.5;
            this.Text = "Creazione preventivo nuovo anno";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DgvSedi)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
