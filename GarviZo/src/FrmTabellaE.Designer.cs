namespace GarviZo
{
    partial class FrmTabellaE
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
            // Only designer components are disposed here. Child controls are released through
            // base.Dispose.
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
            this.lblIdent = new System.Windows.Forms.Label();
            this.categoria = new System.Windows.Forms.TextBox();
            this.descrizione = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.seassociatoiscritti = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblIdent
            // 
            this.lblIdent.AutoSize = true;
            this.lblIdent.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIdent.Location = new System.Drawing.Point(241, 100);
            this.lblIdent.Name = "lblIdent";
            this.lblIdent.Size = new System.Drawing.Size(69, 15);
            this.lblIdent.TabIndex = 0;
            this.lblIdent.Text = "Categoria";
            this.lblIdent.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // categoria
            // 
            this.categoria.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.categoria.Location = new System.Drawing.Point(316, 97);
            this.categoria.MaxLength = 10;
            this.categoria.Name = "categoria";
            this.categoria.Size = new System.Drawing.Size(47, 21);
            this.categoria.TabIndex = 1;
            // 
            // descrizione
            // 
            this.descrizione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.descrizione.Location = new System.Drawing.Point(71, 160);
            this.descrizione.MaxLength = 100;
            this.descrizione.Name = "descrizione";
            this.descrizione.Size = new System.Drawing.Size(583, 21);
            this.descrizione.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(296, 142);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "Descrizione";
            // 
            // seassociatoiscritti
            // 
            this.seassociatoiscritti.AutoSize = true;
            this.seassociatoiscritti.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.seassociatoiscritti.Location = new System.Drawing.Point(244, 232);
            this.seassociatoiscritti.Name = "seassociatoiscritti";
            this.seassociatoiscritti.Size = new System.Drawing.Size(224, 19);
            this.seassociatoiscritti.TabIndex = 4;
            this.seassociatoiscritti.Text = "Categoria associata agli iscritti";
            this.seassociatoiscritti.UseVisualStyleBackColor = true;
            // 
            // FrmTabellaE
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(723, 390);
            this.Controls.Add(this.seassociatoiscritti);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.descrizione);
            this.Controls.Add(this.categoria);
            this.Controls.Add(this.lblIdent);
            this.Name = "FrmTabellaE";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Categorie fornitori/corrispondenti";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmTabellaE_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// categoria accepts up to 10 characters and descrizione up to 100. All sit directly in
        /// this.Controls, which setHashTableItem and the focus loop in ControlloDati receive.
        /// </summary>
        private System.Windows.Forms.Label lblIdent;
        private System.Windows.Forms.TextBox categoria;
        private System.Windows.Forms.TextBox descrizione;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox seassociatoiscritti;
    }
}
