using System.Windows.Forms;

namespace GarviZo
{
    public partial class FrmStornoReversaliMandatiOrdinari : childForm
    {
    }
}
