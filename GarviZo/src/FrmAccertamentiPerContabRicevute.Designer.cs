namespace GarviZo
{
    partial class FrmAccertamentiPerContabRicevute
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
            this.lblGrid = new System.Windows.Forms.Label();
            this.DgvDett = new System.Windows.Forms.DataGridView();
            this.AnnoRifDal = new System.Windows.Forms.MaskedTextBox();
            this.lblAnno = new System.Windows.Forms.Label();
            this.NumeroAcc = new System.Windows.Forms.MaskedTextBox();
            this.lblNumero = new System.Windows.Forms.Label();
            this.AnnoRifAl = new System.Windows.Forms.MaskedTextBox();
            this.lblAl = new System.Windows.Forms.Label();
            this.EsercizioAcc = new System.Windows.Forms.MaskedTextBox();
            this.lblEsercizioAcc = new System.Windows.Forms.Label();
            this.lblDal = new System.Windows.Forms.Label();
            this.btnRicerca = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.DgvDett)).BeginInit();
            this.SuspendLayout();
            // 
            // lblGrid
            // 
            this.lblGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblGrid.AutoSize = true;
            this.lblGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGrid.ForeColor = System.Drawing.Color.Blue;
            this.lblGrid.Location = new System.Drawing.Point(385, 218);
            this.lblGrid.Name = "lblGrid";
            this.lblGrid.Size = new System.Drawing.Size(90, 15);
            this.lblGrid.TabIndex = 134;
            this.lblGrid.Text = "Accertamenti";
            this.lblGrid.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // DgvDett
            // 
            this.DgvDett.AllowUserToAddRows = false;
            this.DgvDett.AllowUserToDeleteRows = false;
            this.DgvDett.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DgvDett.Location = new System.Drawing.Point(103, 236);
            this.DgvDett.Name = "DgvDett";
            this.DgvDett.Size = new System.Drawing.Size(716, 314);
            this.DgvDett.TabIndex = 20;
            this.DgvDett.TabStop = false;
            this.DgvDett.DoubleClick += new System.EventHandler(this.DgvDett_DoubleClick);
            // 
            // AnnoRifDal
            // 
            this.AnnoRifDal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AnnoRifDal.Location = new System.Drawing.Point(464, 32);
            this.AnnoRifDal.Mask = "9999";
            this.AnnoRifDal.Name = "AnnoRifDal";
            this.AnnoRifDal.Size = new System.Drawing.Size(39, 21);
            this.AnnoRifDal.TabIndex = 1;
            this.AnnoRifDal.TextChanged += new System.EventHandler(this.AnnoRifDal_TextChanged);
            // 
            // lblAnno
            // 
            this.lblAnno.AutoSize = true;
            this.lblAnno.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAnno.Location = new System.Drawing.Point(275, 35);
            this.lblAnno.Name = "lblAnno";
            this.lblAnno.Size = new System.Drawing.Size(113, 15);
            this.lblAnno.TabIndex = 140;
            this.lblAnno.Text = "Anno riferimento";
            // 
            // NumeroAcc
            // 
            this.NumeroAcc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.NumeroAcc.Location = new System.Drawing.Point(464, 179);
            this.NumeroAcc.Mask = "999999";
            this.NumeroAcc.Name = "NumeroAcc";
            this.NumeroAcc.ReadOnly = true;
            this.NumeroAcc.Size = new System.Drawing.Size(57, 21);
            this.NumeroAcc.TabIndex = 6;
            this.NumeroAcc.TabStop = false;
            // 
            // lblNumero
            // 
            this.lblNumero.AutoSize = true;
            this.lblNumero.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNumero.Location = new System.Drawing.Point(275, 179);
            this.lblNumero.Name = "lblNumero";
            this.lblNumero.Size = new System.Drawing.Size(149, 15);
            this.lblNumero.TabIndex = 201;
            this.lblNumero.Text = "Numero accertamento";
            // 
            // AnnoRifAl
            // 
            this.AnnoRifAl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AnnoRifAl.Location = new System.Drawing.Point(554, 32);
            this.AnnoRifAl.Mask = "9999";
            this.AnnoRifAl.Name = "AnnoRifAl";
            this.AnnoRifAl.Size = new System.Drawing.Size(39, 21);
            this.AnnoRifAl.TabIndex = 2;
            this.AnnoRifAl.TextChanged += new System.EventHandler(this.AnnoRifAl_TextChanged);
            // 
            // lblAl
            // 
            this.lblAl.AutoSize = true;
            this.lblAl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAl.Location = new System.Drawing.Point(519, 35);
            this.lblAl.Name = "lblAl";
            this.lblAl.Size = new System.Drawing.Size(19, 15);
            this.lblAl.TabIndex = 204;
            this.lblAl.Text = "al";
            // 
            // EsercizioAcc
            // 
            this.EsercizioAcc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.EsercizioAcc.Location = new System.Drawing.Point(464, 136);
            this.EsercizioAcc.Mask = "9999";
            this.EsercizioAcc.Name = "EsercizioAcc";
            this.EsercizioAcc.ReadOnly = true;
            this.EsercizioAcc.Size = new System.Drawing.Size(39, 21);
            this.EsercizioAcc.TabIndex = 5;
            this.EsercizioAcc.TabStop = false;
            // 
            // lblEsercizioAcc
            // 
            this.lblEsercizioAcc.AutoSize = true;
            this.lblEsercizioAcc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEsercizioAcc.Location = new System.Drawing.Point(275, 136);
            this.lblEsercizioAcc.Name = "lblEsercizioAcc";
            this.lblEsercizioAcc.Size = new System.Drawing.Size(157, 15);
            this.lblEsercizioAcc.TabIndex = 206;
            this.lblEsercizioAcc.Text = "Esercizio accertamento";
            // 
            // lblDal
            // 
            this.lblDal.AutoSize = true;
            this.lblDal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDal.Location = new System.Drawing.Point(385, 35);
            this.lblDal.Name = "lblDal";
            this.lblDal.Size = new System.Drawing.Size(27, 15);
            this.lblDal.TabIndex = 207;
            this.lblDal.Text = "dal";
            // 
            // btnRicerca
            // 
            this.btnRicerca.FlatAppearance.BorderSize = 2;
            this.btnRicerca.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnRicerca.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRicerca.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnRicerca.Location = new System.Drawing.Point(370, 74);
            this.btnRicerca.Name = "btnRicerca";
            this.btnRicerca.Size = new System.Drawing.Size(205, 43);
            this.btnRicerca.TabIndex = 3;
            this.btnRicerca.Text = "Avvia ricerca";
            this.btnRicerca.UseVisualStyleBackColor = true;
            this.btnRicerca.Click += new System.EventHandler(this.btnRicerca_Click);
            // 
            // FrmAccertamentiPerContabRicevute
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(984, 562);
            this.Controls.Add(this.btnRicerca);
            this.Controls.Add(this.lblDal);
            this.Controls.Add(this.EsercizioAcc);
            this.Controls.Add(this.lblEsercizioAcc);
            this.Controls.Add(this.lblAl);
            this.Controls.Add(this.AnnoRifAl);
            this.Controls.Add(this.NumeroAcc);
            this.Controls.Add(this.lblNumero);
            this.Controls.Add(this.AnnoRifDal);
            this.Controls.Add(this.lblAnno);
            this.Controls.Add(this.DgvDett);
            this.Controls.Add(this.lblGrid);
            this.Name = "FrmAccertamentiPerContabRicevute";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Accertamenti per contabilizzazione ricevute";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmFrmAccertamentiPerContabRicevute_Load);
            ((System.ComponentModel.ISupportInitialize)(this.DgvDett)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblGrid;
        private System.Windows.Forms.DataGridView DgvDett;
        private System.Windows.Forms.MaskedTextBox AnnoRifDal;
        private System.Windows.Forms.Label lblAnno;
        private System.Windows.Forms.MaskedTextBox NumeroAcc;
        private System.Windows.Forms.Label lblNumero;
        private System.Windows.Forms.MaskedTextBox AnnoRifAl;
        private System.Windows.Forms.Label lblAl;
        private System.Windows.Forms.MaskedTextBox EsercizioAcc;
        private System.Windows.Forms.Label lblEsercizioAcc;
        private System.Windows.Forms.Label lblDal;
        private System.Windows.Forms.Button btnRicerca;
    }
}
