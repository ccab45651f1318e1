namespace GarviZo
{
    public partial class FrmPrincipale
    {
        // Apre la lista della voce scelta; una sola lista alla volta, perche' frmGrid legge la
        // voce da Program
        partial void ApriLista(string voce)
        {
            _utilities.closeGridForm();
            Program.lastSelectedNode = voce;
            frmGrid griglia = new frmGrid();
            if (!ShowNewForm(griglia))
                griglia.Dispose();
        }

        partial void ApriInModifica(childForm attiva)
        {
            if (attiva is frmGrid)
                ((frmGrid)attiva).apriInModifica();
        }
    }
}
