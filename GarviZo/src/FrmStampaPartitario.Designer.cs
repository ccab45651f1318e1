using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarviZo
{
    partial class FrmStampaPartitario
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ckQuadraturaMensile = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtPdfFolder = new System.Windows.Forms.TextBox();
            this.ckEsportaPDF = new System.Windows.Forms.CheckBox();
            this.esercizio = new System.Windows.Forms.MaskedTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ckResAttPassAnno = new System.Windows.Forms.CheckBox();
            this.ckAnomalie = new System.Windows.Forms.CheckBox();
            this.ckSoloRiepilogo = new System.Windows.Forms.CheckBox();
            this.DalCapitolo = new System.Windows.Forms.MaskedTextBox();
            this.AlCapitolo = new System.Windows.Forms.MaskedTextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rdUscite = new System.Windows.Forms.RadioButton();
            this.rdEntrate = new System.Windows.Forms.RadioButton();
            this.ckSoloMaggMinAccImp = new System.Windows.Forms.CheckBox();
            this.ckSoloResidui = new System.Windows.Forms.CheckBox();
            this.ckSoloCompetenza = new System.Windows.Forms.CheckBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cboMeseBilancioAl = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cboMeseBilancioDal = new System.Windows.Forms.ComboBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnElaborazione = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ckQuadraturaMensile);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.txtPdfFolder);
            this.groupBox1.Controls.Add(this.ckEsportaPDF);
            this.groupBox1.Controls.Add(this.esercizio);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.ckResAttPassAnno);
            this.groupBox1.Controls.Add(this.ckAnomalie);
            this.groupBox1.Controls.Add(this.ckSoloRiepilogo);
            this.groupBox1.Controls.Add(this.DalCapitolo);
            this.groupBox1.Controls.Add(this.AlCapitolo);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.ckSoloMaggMinAccImp);
            this.groupBox1.Controls.Add(this.ckSoloResidui);
            this.groupBox1.Controls.Add(this.ckSoloCompetenza);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.cboMeseBilancioAl);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cboMeseBilancioDal);
            this.groupBox1.Controls.Add(this.lblMessage);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(44, 26);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(653, 451);
            this.groupBox1.TabIndex = 19;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Opzioni";
            // 
            // ckQuadraturaMensile
            // 
            this.ckQuadraturaMensile.AutoSize = true;
            this.ckQuadraturaMensile.Location = new System.Drawing.Point(185, 326);
            this.ckQuadraturaMensile.Name = "ckQuadraturaMensile";
            this.ckQuadraturaMensile.Size = new System.Drawing.Size(315, 19);
            this.ckQuadraturaMensile.TabIndex = 62;
            this.ckQuadraturaMensile.Text = "Quadratura mensile (esclusi i residui iniziali)";
            this.ckQuadraturaMensile.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Teal;
            this.label3.Location = new System.Drawing.Point(178, 394);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(395, 15);
            this.label3.TabIndex = 59;
            this.label3.Text = "Selezione percorso di esportazione (doppio click sul campo)";
            // 
            // txtPdfFolder
            // 
            this.txtPdfFolder.Location = new System.Drawing.Point(166, 412);
            this.txtPdfFolder.Name = "txtPdfFolder";
            this.txtPdfFolder.ReadOnly = true;
            this.txtPdfFolder.Size = new System.Drawing.Size(468, 21);
            this.txtPdfFolder.TabIndex = 58;
            this.txtPdfFolder.DoubleClick += new System.EventHandler(this.txtPdfFolder_DoubleClick);
            // 
            // ckEsportaPDF
            // 
            this.ckEsportaPDF.AutoSize = true;
            this.ckEsportaPDF.ForeColor = System.Drawing.Color.Teal;
            this.ckEsportaPDF.Location = new System.Drawing.Point(11, 412);
            this.ckEsportaPDF.Name = "ckEsportaPDF";
            this.ckEsportaPDF.Size = new System.Drawing.Size(122, 19);
            this.ckEsportaPDF.TabIndex = 57;
            this.ckEsportaPDF.Text = "Esporta in PDF";
            this.ckEsportaPDF.UseVisualStyleBackColor = true;
            // 
            // esercizio
            // 
            this.esercizio.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.esercizio.Location = new System.Drawing.Point(354, 20);
            this.esercizio.Mask = "9999";
            this.esercizio.Name = "esercizio";
            this.esercizio.Size = new System.Drawing.Size(39, 21);
            this.esercizio.TabIndex = 55;
            this.esercizio.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(211, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 15);
            this.label1.TabIndex = 56;
            this.label1.Text = "Esercizio";
            // 
            // ckResAttPassAnno
            // 
            this.ckResAttPassAnno.AutoSize = true;
            this.ckResAttPassAnno.Location = new System.Drawing.Point(185, 301);
            this.ckResAttPassAnno.Name = "ckResAttPassAnno";
            this.ckResAttPassAnno.Size = new System.Drawing.Size(270, 19);
            this.ckResAttPassAnno.TabIndex = 54;
            this.ckResAttPassAnno.Text = "Formato residui attivi/passivi per anno";
            this.ckResAttPassAnno.UseVisualStyleBackColor = true;
            this.ckResAttPassAnno.CheckedChanged += new System.EventHandler(this.ckResAttPassAnno_CheckedChanged);
            // 
            // ckAnomalie
            // 
            this.ckAnomalie.AutoSize = true;
            this.ckAnomalie.Location = new System.Drawing.Point(378, 356);
            this.ckAnomalie.Name = "ckAnomalie";
            this.ckAnomalie.Size = new System.Drawing.Size(169, 19);
            this.ckAnomalie.TabIndex = 12;
            this.ckAnomalie.Text = "Evidenzia squadrature";
            this.ckAnomalie.UseVisualStyleBackColor = true;
            // 
            // ckSoloRiepilogo
            // 
            this.ckSoloRiepilogo.AutoSize = true;
            this.ckSoloRiepilogo.Location = new System.Drawing.Point(82, 359);
            this.ckSoloRiepilogo.Name = "ckSoloRiepilogo";
            this.ckSoloRiepilogo.Size = new System.Drawing.Size(171, 19);
            this.ckSoloRiepilogo.TabIndex = 11;
            this.ckSoloRiepilogo.Text = "Stampa solo riepiloghi";
            this.ckSoloRiepilogo.UseVisualStyleBackColor = true;
            // 
            // DalCapitolo
            // 
            this.DalCapitolo.Location = new System.Drawing.Point(203, 174);
            this.DalCapitolo.Mask = "999999999";
            this.DalCapitolo.Name = "DalCapitolo";
            this.DalCapitolo.Size = new System.Drawing.Size(100, 21);
            this.DalCapitolo.TabIndex = 6;
            // 
            // AlCapitolo
            // 
            this.AlCapitolo.Location = new System.Drawing.Point(462, 171);
            this.AlCapitolo.Mask = "999999999";
            this.AlCapitolo.Name = "AlCapitolo";
            this.AlCapitolo.Size = new System.Drawing.Size(100, 21);
            this.AlCapitolo.TabIndex = 7;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rdUscite);
            this.groupBox2.Controls.Add(this.rdEntrate);
            this.groupBox2.Location = new System.Drawing.Point(210, 122);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(276, 43);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            // 
            // rdUscite
            // 
            this.rdUscite.AutoSize = true;
            this.rdUscite.Location = new System.Drawing.Point(146, 18);
            this.rdUscite.Name = "rdUscite";
            this.rdUscite.Size = new System.Drawing.Size(65, 19);
            this.rdUscite.TabIndex = 5;
            this.rdUscite.TabStop = true;
            this.rdUscite.Text = "Uscite";
            this.rdUscite.UseVisualStyleBackColor = true;
            // 
            // rdEntrate
            // 
            this.rdEntrate.AutoSize = true;
            this.rdEntrate.Location = new System.Drawing.Point(22, 18);
            this.rdEntrate.Name = "rdEntrate";
            this.rdEntrate.Size = new System.Drawing.Size(71, 19);
            this.rdEntrate.TabIndex = 4;
            this.rdEntrate.TabStop = true;
            this.rdEntrate.Text = "Entrate";
            this.rdEntrate.UseVisualStyleBackColor = true;
            // 
            // ckSoloMaggMinAccImp
            // 
            this.ckSoloMaggMinAccImp.AutoSize = true;
            this.ckSoloMaggMinAccImp.Location = new System.Drawing.Point(210, 264);
            this.ckSoloMaggMinAccImp.Name = "ckSoloMaggMinAccImp";
            this.ckSoloMaggMinAccImp.Size = new System.Drawing.Size(254, 19);
            this.ckSoloMaggMinAccImp.TabIndex = 10;
            this.ckSoloMaggMinAccImp.Text = "Includi i maggiori/minori acc. - imp.";
            this.ckSoloMaggMinAccImp.UseVisualStyleBackColor = true;
            // 
            // ckSoloResidui
            // 
            this.ckSoloResidui.AutoSize = true;
            this.ckSoloResidui.Location = new System.Drawing.Point(210, 239);
            this.ckSoloResidui.Name = "ckSoloResidui";
            this.ckSoloResidui.Size = new System.Drawing.Size(195, 19);
            this.ckSoloResidui.TabIndex = 9;
            this.ckSoloResidui.Text = "Includi i movimenti residui";
            this.ckSoloResidui.UseVisualStyleBackColor = true;
            // 
            // ckSoloCompetenza
            // 
            this.ckSoloCompetenza.AutoSize = true;
            this.ckSoloCompetenza.Location = new System.Drawing.Point(210, 214);
            this.ckSoloCompetenza.Name = "ckSoloCompetenza";
            this.ckSoloCompetenza.Size = new System.Drawing.Size(245, 19);
            this.ckSoloCompetenza.TabIndex = 8;
            this.ckSoloCompetenza.Text = "Includi i movimenti di competenza";
            this.ckSoloCompetenza.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(176, 93);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(62, 15);
            this.label7.TabIndex = 53;
            this.label7.Text = "al  mese";
            // 
            // cboMeseBilancioAl
            // 
            this.cboMeseBilancioAl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMeseBilancioAl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboMeseBilancioAl.FormattingEnabled = true;
            this.cboMeseBilancioAl.Location = new System.Drawing.Point(276, 90);
            this.cboMeseBilancioAl.Name = "cboMeseBilancioAl";
            this.cboMeseBilancioAl.Size = new System.Drawing.Size(179, 23);
            this.cboMeseBilancioAl.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(83, 53);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(155, 15);
            this.label2.TabIndex = 51;
            this.label2.Text = "Elaborazione dal mese";
            // 
            // cboMeseBilancioDal
            // 
            this.cboMeseBilancioDal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMeseBilancioDal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboMeseBilancioDal.FormattingEnabled = true;
            this.cboMeseBilancioDal.Location = new System.Drawing.Point(276, 50);
            this.cboMeseBilancioDal.Name = "cboMeseBilancioDal";
            this.cboMeseBilancioDal.Size = new System.Drawing.Size(179, 23);
            this.cboMeseBilancioDal.TabIndex = 1;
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
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(379, 177);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(76, 15);
            this.label4.TabIndex = 48;
            this.label4.Text = "Al Capitolo";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(85, 177);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(86, 15);
            this.label6.TabIndex = 45;
            this.label6.Text = "Dal Capitolo";
            // 
            // btnElaborazione
            // 
            this.btnElaborazione.FlatAppearance.BorderSize = 2;
            this.btnElaborazione.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.btnElaborazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnElaborazione.Image = global::GarviZo.Properties.Resources.imageButton;
            this.btnElaborazione.Location = new System.Drawing.Point(299, 483);
            this.btnElaborazione.Name = "btnElaborazione";
            this.btnElaborazione.Size = new System.Drawing.Size(162, 55);
            this.btnElaborazione.TabIndex = 13;
            this.btnElaborazione.Text = "Avvia l\'elaborazione";
            this.btnElaborazione.UseVisualStyleBackColor = true;
            this.btnElaborazione.Click += new System.EventHandler(this.btnElaborazione_Click);
            // 
            // FrmStampaPartitario
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(723, 550);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnElaborazione);
            this.Name = "FrmStampaPartitario";
            this.Opacity = 0.5D;
            this.Text = "Stampa Partitario Contabile";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
