using System.Collections.Generic;
using System.Windows.Forms;

namespace GarviZo
{
    /// <summary>
    /// Ricerca dei nodi negli alberi delle interrogazioni (movimenti e fornitori/corrispondenti):
    /// tutti i nodi dell'albero, come SOExtensionPrev.FlattenTreePrev.
    /// </summary>
    public static class SOExtensionPrevInterrogazioni
    {
        public static IEnumerable<TreeNode> FlattenTreePrevInterrogazioni(this TreeView tv)
        {
            return tv.Nodes.FlattenTreePrev();
        }

        public static IEnumerable<TreeNode> FlattenTreePrevInterrogazioniFornCorrisp(this TreeView tv)
        {
            return tv.Nodes.FlattenTreePrev();
        }
    }
}
