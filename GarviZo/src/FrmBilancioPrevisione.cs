using System;
using System.Windows.Forms;

namespace GarviZo
{
    // Bilancio di previsione: il piano dei conti dell'esercizio scelto nella lista (anche il
    // preventivo del nuovo anno) con le previsioni e le variazioni del mese 0, modificabili
    public partial class FrmBilancioPrevisione : FrmPianoContiFinanziario
    {
        public FrmBilancioPrevisione()
        {
            InitializeComponent();
            _soloPrevisione = true;
            cboMeseBilancio.SelectedValue = "0";
            cboMeseBilancio.Enabled = false;
        }
    }
}
