namespace GarviZo;

using DataEntityThier;
using System.Windows.Forms;

/// <summary>
/// Host window contract. Children call chiusuraChildForm when disposed and enableTree as well when
/// they were modal.
/// </summary>
public class mdiForm : Form
{
    private Panel _pannelloCentraleTarget; // Target del pannello centrale
    private ToolStrip _toolStripPrincipale; // Riferimento alla toolstrip della form

    /// <summary>
    /// Riferimento al pannello centrale di lavoro
    /// </summary>
    public Panel PannelloCentraleTarget
    {
        get
        {
            return _pannelloCentraleTarget;
        }
        set
        {
            _pannelloCentraleTarget = value;
        }
    }

    // Riferimento alla toolstrip della form
    public ToolStrip ToolStripPrincipale
    {
        get
        {
            return _toolStripPrincipale;
        }
        set
        {
            _toolStripPrincipale = value;
        }
    }

    //Child chiusa
    public virtual void chiusuraChildForm()
    {
    }

    // Riabilita la tree di ricerca
    public virtual void enableTree()
    {
    }

    // Visualizza la child
    public virtual bool ShowNewForm(Form f)
    {
        // The default shows nothing and reports false.
        return false;
    }
}
