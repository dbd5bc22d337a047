/*
 * Declares the handler signature for events reporting a changed selected node.
 */
namespace QuanoTec.VxDocEditor
{
    public delegate void SelectedNodeChangedEventHandler(object sender, SelectedNodeChangedEventArgs e);
}
