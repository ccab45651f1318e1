/*
 * This child form edits one row of the TabellaAliquoteRitenutaFiscale table, which holds a start
 * date, an end date and a rate. In "nuovo" mode the Load handler sets the id to zero. In edit mode
 * Modifica reads the row into dr and fills the three masked boxes. Check, insert, update and
 * delete each rebuild the shared item hashtable through impostaHashTableCampi, and Tabelle turns
 * it into an XDocument that DataInterface.ModifyTable applies for Program.idutente. After a
 * successful write the opener grid is refreshed when it is named frmGrid, and the form is
 * disposed.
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
	public class FrmTabellaQ : childForm
	{
		
		/// <summary>
		/// Key of the row being edited; it is zero for a new record and is sent as "mId" inside
		/// item.
		/// </summary>
		private int mId;
		/// <summary>
		/// Row loaded by Modifica; Aggiorna passes it to generaXmlUpdate, so an update relies on
		/// Modifica having run first.
		/// </summary>
		private DataRow dr;
		
		private DataInterface _dataInterface = new DataInterface();
		
		/// <summary>
		/// Rebuilt before every check, insert, update or delete, so it always reflects the current
		/// field values.
		/// </summary>
		private Hashtable item = new Hashtable();
		private UtilitiesSupport utilitiesSupport = new UtilitiesSupport();
		
		private Label lblDataDec;
		private Label lblAliquota;
		private Label lblDataTer;
		private MaskedTextBox datadecorrenza;
		private MaskedTextBox datatermine;
		private MaskedTextBox aliquota;
		
		private IContainer components = null;
		public FrmTabellaQ()
		{
			InitializeComponent();
			// The colour from Program's settings replaces the BackColor set by
			// InitializeComponent, because it is applied afterwards.
			this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
		}
		void FrmTabellaQ_Load(object sender, EventArgs e)
		{			
			// Only "nuovo" is handled, in any letter case; any other mode keeps what Modifica
			// loaded.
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
		}
		
		
		public override bool Modifica(DataGridViewRow recordDaModificare)
		{
			// The id comes from the grid row's first cell; this conversion sits outside the try,
			// so a bad value is not caught here.
			mId = Convert.ToInt32(recordDaModificare.Cells[0].Value);
			
			
			
			try
			{
				// When no row matches, Rows[0] throws, and the catch reports a load error and
				// returns false.
				dr = _dataInterface.returnData("*", "TabellaAliquoteRitenutaFiscale", "IdRitenutaFisc =" + mId.ToString(), "").Rows[0];
				 
				datadecorrenza.Text = dr["DataDecorrenza"].ToString();
				datatermine.Text = dr["Datatermine"].ToString();
				// The rate is reformatted so it fits the box's "99.99" mask.
				aliquota.Text = utilitiesSupport.FormattaPerMaskedTextBox(dr["Aliquota"].ToString(),2,true);
			 
				
				datadecorrenza.Focus();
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
			mId = 0;
		}
		
		
		private void impostaHashTableCampi()
		{
			item.Clear();
			item.Add("tabella","TabellaAliquoteRitenutaFiscale");	
			item.Add("mId",mId.ToString());
			// The returned table replaces item, adding the values that setHashTableItem reads from
			// the form's controls.
			item = utilitiesSupport.setHashTableItem(item, Controls, false);
		}
		
		
		
		
		public override bool Salva()
		{
			// Every path returns true, including a failed check or a "No" answer; failures show
			// only through the message boxes.
			if (ControlloDati()) {
				if (MessageBox.Show("Conferma salvataggio?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes) {
					switch (Modalita.ToLower()) {
						case "nuovo":
							if (Insert()) {
								if (OpenerForm.Name == "frmGrid") ((frmGrid)OpenerForm).AggiornaGrid("aliquote ritenuta fiscale");
								Dispose();
							}
							return true; 
						
						case "modifica":
							if (Aggiorna()) {
								Dispose();
								if (OpenerForm.Name == "frmGrid") ((frmGrid)OpenerForm).AggiornaGrid("aliquote ritenuta fiscale");
							}
							return true; 							
					}
				}
			} return true;
		}

		public override void HelpTopic()
		{
			Help.ShowHelp(this, Program.helpfile, HelpNavigator.TopicId, 1002.ToString()); 
		}
		
		public override bool Elimina()
		{
			if (MessageBox.Show("Conferma eliminazione?", "Conferma", MessageBoxButtons.YesNo) == DialogResult.Yes) {
				Tabelle tabelle = new Tabelle();
				impostaHashTableCampi();
				
				
				XDocument m;
				string messaggio;
				// A confirmed delete returns false whether or not the write succeeded; declining
				// returns true.
				if (tabelle.generaXmlDelete(item, out m, out messaggio)) {
					if (_dataInterface.ModifyTable(m, Program.idutente, "TabellaAliquoteRitenutaFiscale")) {
						if (OpenerForm.Name == "frmGrid") ((frmGrid)OpenerForm).AggiornaGrid("aliquote ritenuta fiscale");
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
			// On failure, controlloDati supplies the message and the name of the control to focus,
			// which is looked up among the form's direct child controls.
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
				if (tabelle.generaXmlInsert(item, out m, out messaggio)) {
					if (_dataInterface.ModifyTable(m, Program.idutente, "TabellaAliquoteRitenutaFiscale")) {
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
				if (tabelle.generaXmlUpdate(item, dr, out m, out messaggio)) {
					if (_dataInterface.ModifyTable(m, Program.idutente, "TabellaAliquoteRitenutaFiscale")) {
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
			
			
			// Every main toolbar button is disabled first, so only the ones re-enabled below stay
			// active; save and delete follow the user's rights for "aliquote ritenuta fiscale".
			foreach (System.Windows.Forms.ToolStripItem obj in ((mdiForm)MdiParent).ToolStripPrincipale.Items)
			{
				obj.Enabled = false;
			}
			
			((mdiForm)MdiParent).ToolStripPrincipale.Items["closeToolStripButton"].Enabled = true;
			((mdiForm)MdiParent).ToolStripPrincipale.Items["saveToolStripButton"].Enabled = new LevelSecurityUser("aliquote ritenuta fiscale", Program.userRoles).UserEnable;
			((mdiForm)MdiParent).ToolStripPrincipale.Items["printToolStripButton"].Enabled = true;
			((mdiForm)MdiParent).ToolStripPrincipale.Items["deletetoolstripbutton"].Enabled = new LevelSecurityUser("aliquote ritenuta fiscale", Program.userRoles).UserEnable;
			((mdiForm)MdiParent).ToolStripPrincipale.Items["helpToolStripButton"].Enabled = true;








		}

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
			this.aliquota = new System.Windows.Forms.MaskedTextBox();
			this.datatermine = new System.Windows.Forms.MaskedTextBox();
			this.datadecorrenza = new System.Windows.Forms.MaskedTextBox();
			this.lblDataTer = new System.Windows.Forms.Label();
			this.lblAliquota = new System.Windows.Forms.Label();
			this.lblDataDec = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// aliquota
			// 
			this.aliquota.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.aliquota.Location = new System.Drawing.Point(172, 126);
			this.aliquota.Mask = "99.99";
			this.aliquota.Name = "aliquota";
			this.aliquota.Size = new System.Drawing.Size(42, 21);
			this.aliquota.TabIndex = 3;
			// 
			// datatermine
			// 
			this.datatermine.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.datatermine.Location = new System.Drawing.Point(172, 83);
			this.datatermine.Mask = "00/00/0000";
			this.datatermine.Name = "datatermine";
			this.datatermine.Size = new System.Drawing.Size(81, 21);
			this.datatermine.TabIndex = 2;
			this.datatermine.ValidatingType = typeof(System.DateTime);
			// 
			// datadecorrenza
			// 
			this.datadecorrenza.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.datadecorrenza.Location = new System.Drawing.Point(172, 38);
			this.datadecorrenza.Mask = "00/00/0000";
			this.datadecorrenza.Name = "datadecorrenza";
			this.datadecorrenza.Size = new System.Drawing.Size(81, 21);
			this.datadecorrenza.TabIndex = 1;
			this.datadecorrenza.ValidatingType = typeof(System.DateTime);
			// 
			// lblDataTer
			// 
			this.lblDataTer.AutoSize = true;
			this.lblDataTer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDataTer.Location = new System.Drawing.Point(25, 84);
			this.lblDataTer.Name = "lblDataTer";
			this.lblDataTer.Size = new System.Drawing.Size(90, 15);
			this.lblDataTer.TabIndex = 4;
			this.lblDataTer.Text = "Data termine";
			// 
			// lblAliquota
			// 
			this.lblAliquota.AutoSize = true;
			this.lblAliquota.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblAliquota.Location = new System.Drawing.Point(25, 126);
			this.lblAliquota.Name = "lblAliquota";
			this.lblAliquota.Size = new System.Drawing.Size(59, 15);
			this.lblAliquota.TabIndex = 2;
			this.lblAliquota.Text = "Aliquota";
			// 
			// lblDataDec
			// 
			this.lblDataDec.AutoSize = true;
			this.lblDataDec.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDataDec.Location = new System.Drawing.Point(25, 38);
			this.lblDataDec.Name = "lblDataDec";
			this.lblDataDec.Size = new System.Drawing.Size(113, 15);
			this.lblDataDec.TabIndex = 0;
			this.lblDataDec.Text = "Data decorrenza";
			// 
			// FrmTabellaQ
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(196)))), ((int)(((byte)(218)))), ((int)(((byte)(252)))));
			this.ClientSize = new System.Drawing.Size(723, 390);
			this.Controls.Add(this.aliquota);
			this.Controls.Add(this.datatermine);
			this.Controls.Add(this.datadecorrenza);
			this.Controls.Add(this.lblDataTer);
			this.Controls.Add(this.lblAliquota);
			this.Controls.Add(this.lblDataDec);
			this.Name = "FrmTabellaQ";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Aliquote ritenuta fiscale";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.FrmTabellaQ_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
