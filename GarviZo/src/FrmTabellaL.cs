/*
 * Edits one record of the TabellaCausali770CU table through three text boxes, both for creating a
 * record and for changing an existing one. Modifica loads a record by the Id in the first cell of
 * a grid row and keeps that Id in mId and the record in dr. Salva and Elimina then rebuild the
 * item hashtable from the form's controls, let Tabelle validate it or turn it into insert, update
 * or delete XML, and hand that XML to DataInterface.ModifyTable. On success the opener grid is
 * refreshed and the form is disposed. Modalita decides whether saving inserts ("nuovo") or updates
 * ("modifica").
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
	public class FrmTabellaL : childForm 
	{
		/// <summary>
		/// Record key taken from the grid row in Modifica; it stays 0 for a new record and goes
		/// into item under "mId".
		/// </summary>
		private int mId;
		/// <summary>
		/// Row loaded by Modifica; Aggiorna passes it to generaXmlUpdate along with the edited
		/// values, so Modifica must run before an update.
		/// </summary>
		private DataRow dr;
		private System.Windows.Forms.Label lblCodice;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox descrizione;
        private TextBox codicecausale;
        private TextBox causalemodello;
        private Label Causale;
        private DataInterface _dataInterface = new DataInterface();
		/// <summary>
		/// Shared hashtable of field values, cleared and rebuilt by impostaHashTableCampi before
		/// every validation, insert, update or delete.
		/// </summary>
		private Hashtable item = new Hashtable();
		private UtilitiesSupport utilitiesSupport = new UtilitiesSupport();
		private System.ComponentModel.IContainer components = null;

		public FrmTabellaL()
		{
			InitializeComponent();
			// Runs after InitializeComponent, so the program-wide colour replaces the colour set
			// by the designer.
			this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
		}
		private void FrmTabellaL_Load(object sender, EventArgs e)
		{
            // Only "nuovo" needs setup on load; in edit mode the fields are filled by the Modifica
            // call instead.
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
			// This conversion sits outside the try, so a cell that cannot be converted throws to
			// the caller instead of showing the message box.
			this.mId = Convert.ToInt32(recordDaModificare.Cells[0].Value);
			// If no row has this Id, Rows[0] throws, and the catch reports it and returns false.
			try 
			{
				// richiamo il record x la modifica
				this.dr = this._dataInterface.returnData("*", "TabellaCausali770CU", "Id =" + this.mId.ToString() , "").Rows[0];
				// Values are trimmed so the text boxes show no leading or trailing spaces from the
				// stored columns.
				this.codicecausale.Text = dr["CodiceCausale"].ToString().Trim();
                this.causalemodello.Text = dr["CausaleModello"].ToString().Trim();
                this.descrizione.Text = dr["descrizione"].ToString().Trim();
                this.descrizione.Focus();
            }
			catch(Exception ex)
			{
				string messaggio= "Errore sql nel caricamento della tabella\r\n";
				MessageBox.Show(messaggio + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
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
			// The table name and record key travel in the same hashtable as the field values, so
			// Tabelle can build statements from item alone.
			this.item.Add("tabella","TabellaCausali770CU");
			this.item.Add("mId", this.mId.ToString());

			// setHashTableItem adds the values of the form's controls, and its return value
			// replaces item.
			this.item = this.utilitiesSupport.setHashTableItem(this.item, this.Controls, false);
		}
		public override bool Salva()
		{
			// Validation runs before the confirmation prompt, so invalid data is reported without
			// asking the user to confirm.
			if (ControlloDati()) 
			{
				if (MessageBox.Show("Conferma salvataggio?", "Conferma", 
					MessageBoxButtons.YesNo) == DialogResult.Yes)
				{	
					switch (this.Modalita.ToLower()) 
					{
						case "nuovo":
							if (Insert()) 
							{
								//dopo aver effettuato l'inserimento occorre aggiornare la
								//griglia della maschera
								if (this.OpenerForm.Name == "frmGrid") 
									((frmGrid) this.OpenerForm).AggiornaGrid("causali 770/cu");
								// The opener grid is refreshed before the form is disposed, so the
								// new record shows in the list.
								this.Dispose();
							}
							break;
						case "modifica":
							if (Aggiorna()) 
							{
								// In edit mode the form is disposed first and the opener grid is
								// refreshed afterwards.
								this.Dispose();
								if (this.OpenerForm.Name == "frmGrid") 
									((frmGrid) this.OpenerForm).AggiornaGrid("causali 770/cu" );
							}
							break;
					}
				}
			}
			return true;
		}
		public override void HelpTopic()
		{
            // Opens the program help file at topic id 1002; TopicId navigation takes the id as a
            // string.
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

				// Delete XML is built from item, whose "mId" entry identifies the record to
				// remove.
				if (tabelle.generaXmlDelete(this.item, out elenco, out strMessaggio)) 
				{
					if (this._dataInterface.ModifyTable(elenco, Program.idutente, "TabellaCausali770CU", false)) 
					{
                        if (this.OpenerForm.Name == "frmGrid")
                            ((frmGrid)this.OpenerForm).AggiornaGrid("causali 770/cu" );
                        this.Dispose();
					}
				}
				else 
					MessageBox.Show(strMessaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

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
			// On failure controlloDati supplies the message to show and the name of the control to
			// focus.
			if (tabelle.controlloDati(this.item, out strMessaggioControllo, out strControllo, out result)) 
			{
				return true;
			}
			else 
			{
				MessageBox.Show(strMessaggioControllo, this.Text, MessageBoxButtons.OK, 
					MessageBoxIcon.Error);

				// Only the form's direct child controls are searched, which is where all the text
				// boxes sit.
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
					// When ModifyTable returns false, execution falls through to return false with
					// no message from this method.
					if (this._dataInterface.ModifyTable(elenco, Program.idutente, 
						"TabellaCausali770CU", false)) 
					{
						return true;
					}
				}
				else 
					MessageBox.Show(strMessaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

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

				// Passes both the current values in item and the row loaded by Modifica, which the
				// update XML is built from.
				if (tabelle.generaXmlUpdate(this.item, this.dr, out elenco, out strMessaggio)) 
				{
					if (this._dataInterface.ModifyTable(elenco, Program.idutente, "TabellaCausali770CU", false)) 
					{
						return true;
					}
				}
				else 
					MessageBox.Show(strMessaggio, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);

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
			// Every toolbar item is disabled first, then close, print and help are re-enabled;
			// save and delete follow the user's rights for "causali 770/cu".
			foreach(ToolStripItem ctrl in ((mdiForm)this.MdiParent).ToolStripPrincipale.Items) 
			{
				ctrl.Enabled = false;
			}
			((mdiForm)this.MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
			((mdiForm)this.MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = 
				new LevelSecurityUser("causali 770/cu", Program.userRoles, false).UserEnable;
			((mdiForm)this.MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
			((mdiForm)this.MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = 
				new LevelSecurityUser("causali 770/cu", Program.userRoles, false).UserEnable;
			((mdiForm)this.MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;
		}

		#region Codice generato da Progettazione Windows Form
		/// <summary>
		/// Pulire le risorse in uso.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components is only non-null when the designer created non-control components;
			// controls are released by base.Dispose.
			if( disposing && components != null )
			{
                this.components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Codice generato da Progettazione Windows Form
		/// <summary>
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare
		/// il contenuto del metodo con l'editor di codice.
		/// </summary>
		private void InitializeComponent()
        {
            this.lblCodice = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.descrizione = new System.Windows.Forms.TextBox();
            this.codicecausale = new System.Windows.Forms.TextBox();
            this.causalemodello = new System.Windows.Forms.TextBox();
            this.Causale = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblCodice
            // 
            this.lblCodice.AutoSize = true;
            this.lblCodice.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCodice.Location = new System.Drawing.Point(25, 38);
            this.lblCodice.Name = "lblCodice";
            this.lblCodice.Size = new System.Drawing.Size(105, 15);
            this.lblCodice.TabIndex = 0;
            this.lblCodice.Text = "Codice causale";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(25, 125);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(83, 15);
            this.label1.TabIndex = 2;
            this.label1.Text = "Descrizione";
            // 
            // descrizione
            // 
            this.descrizione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.descrizione.Location = new System.Drawing.Point(157, 122);
            this.descrizione.MaxLength = 100;
            this.descrizione.Name = "descrizione";
            this.descrizione.Size = new System.Drawing.Size(495, 21);
            this.descrizione.TabIndex = 3;
            // 
            // codicecausale
            // 
            this.codicecausale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.codicecausale.Location = new System.Drawing.Point(157, 38);
            this.codicecausale.MaxLength = 16;
            this.codicecausale.Name = "codicecausale";
            this.codicecausale.Size = new System.Drawing.Size(193, 21);
            this.codicecausale.TabIndex = 1;
            // 
            // causalemodello
            // 
            this.causalemodello.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.causalemodello.Location = new System.Drawing.Point(157, 81);
            this.causalemodello.MaxLength = 10;
            this.causalemodello.Name = "causalemodello";
            this.causalemodello.Size = new System.Drawing.Size(142, 21);
            this.causalemodello.TabIndex = 2;
            // 
            // Causale
            // 
            this.Causale.AutoSize = true;
            this.Causale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Causale.Location = new System.Drawing.Point(25, 84);
            this.Causale.Name = "Causale";
            this.Causale.Size = new System.Drawing.Size(115, 15);
            this.Causale.TabIndex = 4;
            this.Causale.Text = "Causale modello";
            // 
            // FrmTabellaL
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(723, 390);
            this.Controls.Add(this.Causale);
            this.Controls.Add(this.causalemodello);
            this.Controls.Add(this.codicecausale);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.descrizione);
            this.Controls.Add(this.lblCodice);
            this.Name = "FrmTabellaL";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "Causali 770/CU";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.FrmTabellaL_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
		#endregion

	}
}
