/*
 * Runs batch function 1 of DataEntityThier.SystemBatchUpdate from a single button, passing the
 * state of the simulation check box. On success it shows the read count and binds the batch's
 * result table to the grid; on failure it shows only the batch's message.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GarviZo
{
    public partial class FrmSystemUtility : Form
    {
        public FrmSystemUtility()
        {
            InitializeComponent();
            this.BackColor = Color.FromArgb(Program.rgbColorRR, Program.rgbColorRG, Program.rgbColorRB);
            // The batch receives CkSimulazione = true unless the user clears the box before
            // clicking.
            ckSimulazione.Checked = true;
        }


        private void button1_Click(object sender, EventArgs e)
        {
            DataEntityThier.SystemBatchUpdate systemBatchUpdate = new DataEntityThier.SystemBatchUpdate();
            systemBatchUpdate.CkSimulazione = ckSimulazione.Checked;
            systemBatchUpdate.NumeroFunzione = 1; 
            // Letti and DTRisultati are read only after EseguiBatch returns true; when it returns
            // false only Message is used.
            if(systemBatchUpdate.EseguiBatch())
            {
                txtletti.Text = systemBatchUpdate.Letti.ToString();
                dataRisultati.DataSource = systemBatchUpdate.DTRisultati;
                dataRisultati.Refresh();
            }
            else
            {
                MessageBox.Show(systemBatchUpdate.Message);
            }
        }
    }
}
