/*
 * Edits one row of TabDefModelliWord through three fields: id, code and template path. When
 * Modalita is "nuovo", Load calls Nuovo; Modifica instead takes a grid row, reads the matching
 * record into the controls and keeps it in dr. Validation, insert, update and delete each rebuild
 * the shared item Hashtable from the form's controls and hand it to Tabelle, which checks it or
 * builds an XML document that DataInterface.ModifyTable applies. After a successful write, an
 * opener named frmGrid gets its grid refreshed and the form is disposed. The Word button merges
 * the stored template with an address view.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using System.Xml.Linq;
using System.Collections;
using DataEntityThier;

#endregion

namespace GarviZo
{
	/// <summary>
	/// Edit window for one row of TabDefModelliWord, which holds a template code and a template
	/// file path.
	/// </summary>
	public class FrmTabellaR : childForm
	{
		
		/// <summary>
		/// Id read from the first cell of the grid row in Modifica; it is used only in the query
		/// that loads dr.
		/// </summary>
		private int mId;
		/// <summary>
		/// Record as loaded by Modifica; Aggiorna passes it to generaXmlUpdate, so an update relies
		/// on Modifica having run first.
		/// </summary>
		private DataRow dr;
		
		private DataInterface _dataInterface = new DataInterface();
		
		/// <summary>
		/// Field map shared by validation, insert, update and delete; each of them rebuilds it
		/// through impostaHashTableCampi just before use.
		/// </summary>
		private Hashtable item = new Hashtable();
		private UtilitiesSupport utilitiesSupport = new UtilitiesSupport();
		
		private Label lblCodice;
		private Label label1;
		private TextBox codicemodello;
		private MaskedTextBox idmodelli;
		private Label label2;
		private TextBox pathnamemodello;
		private Button btnricercamodello;
		private OpenFileDialog openFileDialogWord;
		private Button btnWord;
		
		private IContainer components = null;
		public FrmTabellaR()
		{
			InitializeComponent();
			// Replaces the fixed colour set in InitializeComponent with the three colour values
			// held by Program.
			this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
		}
		void FrmTabellaR_Load(object sender, EventArgs e)
		{			
			// Only "nuovo" (compared after ToLower, so any case) triggers setup here; every other
			// mode is left to Modifica.
			if (Modalita != string.Empty)
				switch (Modalita.ToLower())
				{
					case ("nuovo"):
						Nuovo();
						break;
				}
		}
		
		public void Nuovo()
		{
			impostaCampi();
			// The Word preview is off for a new record and only usable when editing an existing
			// one.
			btnWord.Enabled = false;
		}
		
		
		public override bool Modifica(DataGridViewRow recordDaModificare)
		{
			// The first grid cell must hold the id; this conversion runs before the try, so a
			// non-numeric value is not caught by the handler below.
			mId = Convert.ToInt32(recordDaModificare.Cells[0].Value);
			
			
			
			try
			{
				// Rows[0] throws when no row matches the id, and the catch below then shows the
				// load error and returns false.
				dr = _dataInterface.returnData("*", "TabDefModelliWord", "IdModelli =" + mId.ToString(), "").Rows[0];
				
				idmodelli.Text = dr["IdModelli"].ToString();
				// The id is shown read-only. impostaCampi disables it for new records too, so the
				// user never types it.
				idmodelli.Enabled = false;
				codicemodello.Text = dr["codicemodello"].ToString();
				pathnamemodello.Text = dr["pathnamemodello"].ToString();
				
				
				
			}
			catch (Exception ms)
			{
				string messaggio = "Errore sql nel caricamento della tabella\r\n";
				MessageBox.Show(messaggio + ms.Message, this.Text, MessageBoxButtons.OK,MessageBoxIcon.Error);
				return false;
				
			}
			finally
			{}
			return true;
		}
		
		private void impostaCampi()
		{
			idmodelli.Enabled = false;
		}
		
		
		/// <summary>
		/// Unlike the tax-rate form, no "mId" entry is added. Apart from the table name, every
		/// value sent comes from the controls read by setHashTableItem.
		/// </summary>
		private void impostaHashTableCampi()
		{
			// Clearing first stops entries from an earlier call from carrying over.
			item.Clear();
			item.Add("tabella","TabDefModelliWord");	
			// setHashTableItem reads this form's Controls. Renaming a control can therefore change
			// what reaches validation and the XML builders.
			item = utilitiesSupport.setHashTableItem(item, Controls, false);
		}
		
		
		
		
		public override bool Salva()
		{
			// Every path returns true, including a failed check, a No answer or a failed write; a
			// completed write shows only as the grid refresh and Dispose.
			if (ControlloDati()) {
				if (MessageBox.Show("Conferma salvataggio?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes) {
					switch (Modalita.ToLower()) {
						case "nuovo":
							if (Insert()) {
								if (OpenerForm.Name == "frmGrid") ((frmGrid)OpenerForm).AggiornaGrid("modelli word");
								Dispose();
							}
							return true; 
						
						case "modifica":
							if (Aggiorna()) {
								Dispose();
								if (OpenerForm.Name == "frmGrid") ((frmGrid)OpenerForm).AggiornaGrid("modelli word");
							}
							return true; 							
					}
				}
			} return true;
		}

		public override void HelpTopic()
		{
			// Opens help topic 1002 in the file named by Program.helpfile.
			Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, 1002.ToString()); 
		}
		
		public override bool Elimina()
		{
			// Returns true when the user declines and false once confirmed, whether or not the
			// delete succeeds; the form is disposed only when both the XML build and ModifyTable
			// succeed.
			if (MessageBox.Show("Conferma eliminazione?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes) {
				Tabelle tabelle = new Tabelle();
				impostaHashTableCampi();
				
				
				XDocument m;
				string messaggio;
				if (tabelle.generaXmlDelete(item, out m, out messaggio)) {
					if (_dataInterface.ModifyTable(m, Program.idutente, "TabDefModelliWord")) {
						if (OpenerForm.Name == "frmGrid") ((frmGrid)OpenerForm).AggiornaGrid("modelli word");
						Dispose();
					}
				} else {
					MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK,MessageBoxIcon.Error);
					
					
				}
				
				return false;
			} else return true;
		}
		
		
		private bool ControlloDati()
		{
			
			Tabelle tabelle = new Tabelle();
			impostaHashTableCampi();
			string messaggio;
			string controldname;
			bool set;
			// On failure Tabelle names the offending control, and the loop below focuses the
			// direct child of the form with that name; if no name matches, nothing gets focus.
			if (tabelle.controlloDati(item, out messaggio, out controldname, out set)) {
				return true;
			} else	{
				MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK,MessageBoxIcon.Error);
				foreach (Control control in this.Controls)
				{
					if (control.Name == controldname) {
						control.Focus();
					}
				}
				return false;
			}
			
		}
		private bool Insert()
		{
			try {				
				Tabelle tabelle = new Tabelle();
				impostaHashTableCampi();
				
				
				XDocument m;
				string messaggio;
				// A false result from ModifyTable returns false with no message from this form;
				// only a failed XML build shows Tabelle's message.
				if (tabelle.generaXmlInsert(item, out m, out messaggio)) {
					if (_dataInterface.ModifyTable(m, Program.idutente, "TabDefModelliWord")) {
						return true;
					}
				} else {
					MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
				return false;
			}
			catch (Exception y) {
				MessageBox.Show(y.Message, "Inserimento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}
		
		private bool Aggiorna()
		{
			try {

				Tabelle tabelle = new Tabelle();
				impostaHashTableCampi();
				
				
				XDocument m;
				string messaggio;
				// The edited values go in together with the row read in Modifica, so the update is
				// built against the record as it was loaded.
				if (tabelle.generaXmlUpdate(item, dr, out m, out messaggio)) {
					if (_dataInterface.ModifyTable(m, Program.idutente, "TabDefModelliWord")) {
						return true;
					}
				} else {
					MessageBox.Show(messaggio, this.Text, MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
				return false;
			}
			catch (Exception y) {
				MessageBox.Show(y.Message, "Aggiornamento dati tabella", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}

		public override void setToolBarButtons()
		{
			
			
			// Every toolbar item is disabled first, so only the five enabled below stay usable;
			// save and delete follow the user's rights on "modelli word".
			foreach (System.Windows.Forms.ToolStripItem obj in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
			{
				obj.Enabled = false;
			}
			
			((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
			((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = new LevelSecurityUser("modelli word", Program.userRoles).UserEnable;
			((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
			((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = new LevelSecurityUser("modelli word", Program.userRoles).UserEnable;
			((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;






		}
		void BtnricercamodelloClick(object sender, EventArgs e)
		{
			
			// Only .dot templates are listed in the file picker.
			openFileDialogWord.Filter = "ELENCO MODELLI files (*.dot)|*.dot";
			openFileDialogWord.Title = "Selezionare un modello Word";
			System.Configuration.AppSettingsReader appreader = new System.Configuration.AppSettingsReader();
			string filemodelli = string.Empty;
			// The setting name gets Program.prefixTest in front of "PathModelli", so a different
			// prefix reads a different entry. AppSettingsReader.GetValue throws when the key is
			// absent, and this line is outside any try.
			filemodelli = (string)appreader.GetValue(Program.prefixTest + "PathModelli", filemodelli.GetType());
			openFileDialogWord.InitialDirectory = filemodelli;
			openFileDialogWord.FilterIndex = 2;
			// Puts the process's current directory back after the dialog closes, so browsing does
			// not move it.
			openFileDialogWord.RestoreDirectory = true;
			
			// Cancelling the dialog leaves the current path unchanged.
			if (openFileDialogWord.ShowDialog() == DialogResult.OK) {
				try {
					// The full path of the chosen file is stored as the record's path.
					pathnamemodello.Text = openFileDialogWord.FileName;
				} catch (Exception f) {
					MessageBox.Show(f.Message, "Tabella Modelli", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
		
		private void btnWord_Click(object sender, EventArgs e) {
			try {
				// Any failure in the merge, whether a file error or another exception, is shown in
				// a message box and leaves the form open.
				LettereCertificatiWord wordmerge = new LettereCertificatiWord();
				
				// A code of "etichette" (trimmed, any case) merges from the label view, with
				// columns renamed to Indirizzo, Localita, CAP and PR. Every other code merges all
				// columns of ViewListaAnagrafica. The template path is passed as it is (on Linux
				// paths are case-sensitive).
				if (codicemodello.Text.Trim().ToLower() == "etichette") wordmerge.CreaMailmerge("0=1", pathnamemodello.Text, true, true, true, false, "ViewListaAnagraficaEtichette", "Nominativo,IndirizzoResidenza as Indirizzo, ComuneResidenza as Localita, CapResidenza as CAP, ProvinciaResidenza as PR", ""); else wordmerge.CreaMailmerge("0=1", pathnamemodello.Text, true, true, true, false, "ViewListaAnagrafica", "*", "");                
			} catch (System.IO.IOException a) {
				MessageBox.Show(a.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			} catch (Exception f) {
				MessageBox.Show(f.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		
		/// <summary>
		/// All controls are added straight to the form rather than to a container, which is what
		/// lets setHashTableItem and ControlloDati find them through this.Controls.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblCodice = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.codicemodello = new System.Windows.Forms.TextBox();
			this.idmodelli = new System.Windows.Forms.MaskedTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.pathnamemodello = new System.Windows.Forms.TextBox();
			this.btnricercamodello = new System.Windows.Forms.Button();
			this.openFileDialogWord = new System.Windows.Forms.OpenFileDialog();
			this.btnWord = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblCodice
			// 
			this.lblCodice.AutoSize = true;
			this.lblCodice.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCodice.Location = new System.Drawing.Point(25, 38);
			this.lblCodice.Name = "lblCodice";
			this.lblCodice.Size = new System.Drawing.Size(51, 15);
			this.lblCodice.TabIndex = 0;
			this.lblCodice.Text = "Codice";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(25, 94);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(59, 15);
			this.label1.TabIndex = 2;
			this.label1.Text = "Modello";
			// 
			// codicemodello
			// 
			this.codicemodello.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.codicemodello.Location = new System.Drawing.Point(119, 91);
			this.codicemodello.MaxLength = 255;
			this.codicemodello.Name = "codicemodello";
			this.codicemodello.Size = new System.Drawing.Size(568, 21);
			this.codicemodello.TabIndex = 3;
			// 
			// idmodelli
			// 
			this.idmodelli.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.idmodelli.Location = new System.Drawing.Point(119, 37);
			this.idmodelli.Mask = "000000";
			this.idmodelli.Name = "idmodelli";
			this.idmodelli.Size = new System.Drawing.Size(50, 20);
			this.idmodelli.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(25, 138);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 15);
			this.label2.TabIndex = 6;
			this.label2.Text = "Percorso";
			// 
			// pathnamemodello
			// 
			this.pathnamemodello.AcceptsReturn = true;
			this.pathnamemodello.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.pathnamemodello.Location = new System.Drawing.Point(119, 135);
			this.pathnamemodello.MaxLength = 255;
			this.pathnamemodello.Name = "pathnamemodello";
			this.pathnamemodello.Size = new System.Drawing.Size(568, 21);
			this.pathnamemodello.TabIndex = 7;
			// 
			// btnricercamodello
			// 
			this.btnricercamodello.Location = new System.Drawing.Point(502, 162);
			this.btnricercamodello.Name = "btnricercamodello";
			this.btnricercamodello.Size = new System.Drawing.Size(82, 22);
			this.btnricercamodello.TabIndex = 21;
			this.btnricercamodello.Text = "Ricerca";
			this.btnricercamodello.UseVisualStyleBackColor = true;
			this.btnricercamodello.Click += new System.EventHandler(this.BtnricercamodelloClick);
			// 
			// openFileDialogWord
			// 
			this.openFileDialogWord.FileName = "openFileDialog1";
			// 
			// btnWord
			// 
			this.btnWord.Image = global::GarviZo.Properties.Resources.logo_word1;
			this.btnWord.Location = new System.Drawing.Point(602, 161);
			this.btnWord.Name = "btnWord";
			this.btnWord.Size = new System.Drawing.Size(85, 23);
			this.btnWord.TabIndex = 28;
			this.btnWord.UseVisualStyleBackColor = true;
			this.btnWord.Click += new System.EventHandler(this.btnWord_Click);
			// 
			// FrmTabellaR
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
			this.ClientSize = new System.Drawing.Size(723, 390);
			this.Controls.Add(this.btnWord);
			this.Controls.Add(this.btnricercamodello);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.pathnamemodello);
			this.Controls.Add(this.idmodelli);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.codicemodello);
			this.Controls.Add(this.lblCodice);
			this.Name = "FrmTabellaR";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Modelli Word";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.FrmTabellaR_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
