namespace GarviZo
{
    partial class FrmSystemUtility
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
            // The components container is non-null only when the designer adds non-visual
            // components. The child controls are disposed through base.Dispose via the Controls
            // collection.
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
            this.button1 = new System.Windows.Forms.Button();
            this.dataRisultati = new System.Windows.Forms.DataGridView();
            this.label1 = new System.Windows.Forms.Label();
            this.ckSimulazione = new System.Windows.Forms.CheckBox();
            this.txtletti = new System.Windows.Forms.TextBox();
            this.txtscritti = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataRisultati)).BeginInit();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(33, 25);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(41, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // dataRisultati
            // 
            this.dataRisultati.AllowUserToAddRows = false;
            this.dataRisultati.AllowUserToDeleteRows = false;
            this.dataRisultati.AllowUserToOrderColumns = true;
            this.dataRisultati.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataRisultati.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.dataRisultati.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataRisultati.Location = new System.Drawing.Point(3, 168);
            this.dataRisultati.Name = "dataRisultati";
            this.dataRisultati.ReadOnly = true;
            this.dataRisultati.Size = new System.Drawing.Size(889, 349);
            this.dataRisultati.TabIndex = 23;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(91, 28);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(429, 16);
            this.label1.TabIndex = 24;
            this.label1.Text = "Ricalcolo dei codici fiscali mancanti per i nominativi duplicati";
            // 
            // ckSimulazione
            // 
            this.ckSimulazione.AutoSize = true;
            this.ckSimulazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckSimulazione.Location = new System.Drawing.Point(344, 82);
            this.ckSimulazione.Name = "ckSimulazione";
            this.ckSimulazione.Size = new System.Drawing.Size(111, 20);
            this.ckSimulazione.TabIndex = 25;
            this.ckSimulazione.Text = "Simulazione";
            this.ckSimulazione.UseVisualStyleBackColor = true;
            // 
            // txtletti
            // 
            this.txtletti.Location = new System.Drawing.Point(97, 107);
            this.txtletti.Name = "txtletti";
            this.txtletti.Size = new System.Drawing.Size(69, 20);
            this.txtletti.TabIndex = 26;
            // 
            // txtscritti
            // 
            this.txtscritti.Location = new System.Drawing.Point(193, 107);
            this.txtscritti.Name = "txtscritti";
            this.txtscritti.Size = new System.Drawing.Size(69, 20);
            this.txtscritti.TabIndex = 27;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(108, 89);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(35, 15);
            this.label18.TabIndex = 35;
            this.label18.Text = "Letti";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(201, 89);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(44, 15);
            this.label2.TabIndex = 36;
            this.label2.Text = "Scritti";
            // 
            // FrmSystemUtility
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(897, 529);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.txtscritti);
            this.Controls.Add(this.txtletti);
            this.Controls.Add(this.ckSimulazione);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dataRisultati);
            this.Controls.Add(this.button1);
            this.Name = "FrmSystemUtility";
            this.Text = "FrmSystemUtility";
            ((System.ComponentModel.ISupportInitialize)(this.dataRisultati)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// button1_Click is wired to button1 in InitializeComponent, so renaming either needs both
        /// files kept in step.
        /// </summary>
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.DataGridView dataRisultati;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox ckSimulazione;
        private System.Windows.Forms.TextBox txtletti;
        private System.Windows.Forms.TextBox txtscritti;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label2;
    }
}
