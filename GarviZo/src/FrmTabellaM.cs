/*
 * Edits one record of TabellaCodificaDelibere, with a code and a description, both for new records
 * and for existing ones. Modifica reads only the CodiceDelibera and Descrizione columns of the
 * record whose Id is in the first cell of a grid row, keeping the Id in mId and the record in dr.
 * Salva and Elimina rebuild the item hashtable from the form controls, have Tabelle validate it or
 * build insert, update or delete XML, and send that XML through DataInterface.ModifyTable.
 * Successful changes refresh the opener grid and dispose the form. Modalita chooses between insert
 * ("nuovo") and update ("modifica").
 */
using System;
using System.Collections;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Xml.Linq;
using System.Windows.Forms;
using DataEntityThier;

namespace GarviZo
{
	public class FrmTabellaM : childForm 
	{
		/// <summary>
		/// Id of the record being edited; 0 unless Modifica has run.
		/// </summary>
		private int mId;
		/// <summary>
		/// Holds only the two selected columns, and this is the row generaXmlUpdate receives as the
		/// loaded version.
		/// </summary>
		private DataRow dr;
		private System.Windows.Forms.Label lblIdent;
		private System.Windows.Forms.TextBox codicedelibera;
		private System.Windows.Forms.TextBox descrizione;
		private System.Windows.Forms.Label label1;
		private DataInterface _dataInterface = new DataInterface();
		/// <summary>
		/// Rebuilt from scratch by impostaHashTableCampi before each validation and each write.
		/// </summary>
		private Hashtable item = new Hashtable();
		private UtilitiesSupport utilitiesSupport = new UtilitiesSupport();
		private System.ComponentModel.IContainer components = null;

		public FrmTabellaM()
		{
			InitializeComponent();
			// Set after InitializeComponent, so the configured colour replaces the designer
			// colour.
			this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
		}
		private void FrmTabellaM_Load(object sender, EventArgs e)
		{
			// Only "nuovo" triggers setup here; edit mode is filled by Modifica.
			if (this.Modalita != String.Empty)
			{
				switch (this.Modalita.ToLower()) 
				{
					case "nuovo":
						this.Nuovo();
						break;
				}
			}
		}

		public void Nuovo()
		{
			impostaCampi();
		}

		public override bool Modifica(DataGridViewRow recordDaModificare)
		{
			// A conversion failure here is outside the try and reaches the caller.
			this.mId = Convert.ToInt32(recordDaModificare.Cells[0].Value);
			// An Id with no row makes Rows[0] throw; the catch shows the error and returns false.
			try 
			{
				// richiamo il record x la modifica
				this.dr = this._dataInterface.returnData("CodiceDelibera, Descrizione", "TabellaCodificaDelibere", "Id = " + this.mId.ToString() , "").Rows[0];
				// Trimmed so the text boxes show no leading or trailing spaces from the stored
				// values.
				this.codicedelibera.Text = dr["CodiceDelibera"].ToString().Trim();
				this.descrizione.Text = dr["Descrizione"].ToString().Trim();
				this.descrizione.Focus();
			}
			catch(Exception ex)
			{
				string messaggio= "Errore sql nel caricamento della tabella\r\n";
				MessageBox.Show(messaggio + ex.Message, this.Text, MessageBoxButtons.OK,
					MessageBoxIcon.Error);
				return false;
			}
			finally 
			{
			}
			return true;
		}

		private void impostaCampi()
		{
		}
		
		private void impostaHashTableCampi()
		{
			/*
			 * Fatto questa procedura per eliminare il campo non utile 
			 * all'inserimento update che nel load-dati e' stato aggiunto
			 * nel datarow  
			 */  
			this.item.Clear();
			// The table name and key go into item so generaXml* and controlloDati know the target
			// table and record.
			this.item.Add("tabella","TabellaCodificaDelibere");
			this.item.Add("mId", this.mId.ToString());

			// Merges the control values into item; the returned table replaces the field.
			this.item = this.utilitiesSupport.setHashTableItem(this.item, this.Controls, false);
		}
		public override bool Salva()
		{
			// Data is validated before asking for confirmation, so a failed check never shows the
			// prompt.
			if (ControlloDati()) 
			{
				if (MessageBox.Show("Conferma salvataggio?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes)
				{	
					switch (this.Modalita.ToLower()) 
					{
						case "nuovo":
							if (Insert()) 
							{
								//dopo aver effettuato l'inserimento occorre aggiornare la
								//griglia della maschera
		                        if (this.OpenerForm.Name == "frmGrid")
		                            ((frmGrid)this.OpenerForm).AggiornaGrid("codifica delibere");
		                        // The grid is refreshed first, so the new record appears before
		                        // this form goes away.
		                        this.Dispose();
							}
							break;
						case "modifica":
							if (Aggiorna()) 
							{
								// For updates the form is disposed before the opener grid is
								// refreshed.
								this.Dispose();
								if (this.OpenerForm.Name == "frmGrid") 
									((frmGrid) this.OpenerForm).AggiornaGrid("codifica delibere");
							}
							break;
					}
				}
			}
			return true;
		}
		public override void HelpTopic()
		{
            // Uses help topic id 1002, passed as a string for TopicId navigation.
            Help.ShowHelp ( this, Program.helpfile, HelpNavigator.TopicId, 1002.ToString() );
        }
		public override bool Elimina()
		{
			if (MessageBox.Show("Conferma eliminazione?", "Conferma", 
				MessageBoxButtons.YesNo) == DialogResult.Yes)
			{	
				Tabelle tabelle = new Tabelle();
				impostaHashTableCampi();
				
				XDocument elenco;
				String strMessaggio;

				// generaXmlDelete builds the delete from item, which carries "mId" as the key.
				if (tabelle.generaXmlDelete(this.item, out elenco, out strMessaggio)) 
				{
					if (this._dataInterface.ModifyTable(elenco, Program.idutente,
						"TabellaCodificaDelibere", false)) 
					{
                        if (this.OpenerForm.Name == "frmGrid")
                            ((frmGrid)this.OpenerForm).AggiornaGrid("codifica delibere" );
                        this.Dispose();
					}
				}
				else 
					MessageBox.Show(strMessaggio, this.Text, MessageBoxButtons.OK,
						MessageBoxIcon.Error);

				return false;
			}
			return true;
		}
		private Boolean ControlloDati()
		{
			Tabelle tabelle = new Tabelle();
			impostaHashTableCampi();
			string strMessaggioControllo;
			string strControllo;
			bool result;
			// A failed check returns a message and the name of the control to focus.
			if (tabelle.controlloDati(this.item, out strMessaggioControllo, out strControllo, out result)) 
			{
				return true;
			}
			else 
			{
				MessageBox.Show(strMessaggioControllo, this.Text, MessageBoxButtons.OK, 
					MessageBoxIcon.Error);

				// Scans only the form's direct children, where both text boxes are placed.
				foreach(Control c in this.Controls)
				{
					if (c.Name == strControllo) 
					{
						c.Focus();
					}
				}
				return false;
			}
		}
		private Boolean Insert() 
		{
			try
			{
				Tabelle tabelle = new Tabelle();
				impostaHashTableCampi();
				XDocument elenco;
				string strMessaggio;
				
				if (tabelle.generaXmlInsert(this.item, out elenco, out strMessaggio)) 
				{
					// A false result from ModifyTable leads to return false without a message
					// here.
					if (this._dataInterface.ModifyTable(elenco, Program.idutente, 
						"TabellaCodificaDelibere", false)) 
					{
						return true;
					}
				}
				else 
					MessageBox.Show(strMessaggio, this.Text, MessageBoxButtons.OK,
						MessageBoxIcon.Error);

				return false;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Inserimento dati tabella", MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
				return false;
			}
		}
		private Boolean Aggiorna()
		{
			try
			{
				Tabelle tabelle = new Tabelle();
				impostaHashTableCampi();
				XDocument elenco;
				string strMessaggio;

				// Combines the edited values with the two-column row from Modifica to build the
				// update XML.
				if (tabelle.generaXmlUpdate(this.item, this.dr, out elenco, out strMessaggio)) 
				{
					if (this._dataInterface.ModifyTable(elenco, Program.idutente, 
						"TabellaCodificaDelibere", false)) 
					{
						return true;
					}
				}
				else 
					MessageBox.Show(strMessaggio, this.Text, MessageBoxButtons.OK,
						MessageBoxIcon.Error);

				return false;
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, "Aggiornamento dati tabella", MessageBoxButtons.OK, 
					MessageBoxIcon.Error);
				return false;
			}
		}

		public override void setToolBarButtons()
		{
			// All toolbar items are disabled, then close, print and help are re-enabled; save and
			// delete depend on the "codifica delibere" rights of the user's roles.
			foreach(ToolStripItem ctrl in ((mdiForm)this.MdiParent).ToolStripPrincipale.Items) 
			{
				ctrl.Enabled = false;
			}
			((mdiForm)this.MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
			((mdiForm)this.MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = 
				new LevelSecurityUser("codifica delibere", Program.userRoles, false).UserEnable;
			((mdiForm)this.MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
			((mdiForm)this.MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = 
				new LevelSecurityUser("codifica delibere", Program.userRoles, false).UserEnable;
			((mdiForm)this.MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
		}

		#region Codice generato da Progettazione Windows Form
		/// <summary>
		/// Pulire le risorse in uso.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases designer components when they exist; the controls are disposed by the base
			// class.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Codice generato da Progettazione Windows Form
		/// <summary>
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent() {
            this.lblIdent = new System.Windows.Forms.Label();
            this.codicedelibera = new System.Windows.Forms.TextBox();
            this.descrizione = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblIdent
            // 
            this.lblIdent.AutoSize = true;
            this.lblIdent.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIdent.Location = new System.Drawing.Point(171, 100);
            this.lblIdent.Name = "lblIdent";
            this.lblIdent.Size = new System.Drawing.Size(108, 15);
            this.lblIdent.TabIndex = 0;
            this.lblIdent.Text = "Codice delibera";
            this.lblIdent.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // codicedelibera
            // 
            this.codicedelibera.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.codicedelibera.Location = new System.Drawing.Point(285, 97);
            this.codicedelibera.MaxLength = 10;
            this.codicedelibera.Name = "codicedelibera";
            this.codicedelibera.Size = new System.Drawing.Size(103, 21);
            this.codicedelibera.TabIndex = 1;
            // 
            // descrizione
            // 
            this.descrizione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.descrizione.Location = new System.Drawing.Point(71, 160);
            this.descrizione.MaxLength = 100;
            this.descrizione.Name = "descrizione";
            this.descrizione.Size = new System.Drawing.Size(581, 21);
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
            // FrmTabellaM
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(723, 390);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.descrizione);
            this.Controls.Add(this.codicedelibera);
            this.Controls.Add(this.lblIdent);
            this.Name = "FrmTabellaM";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Codifica delibere";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmTabellaM_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
