/*
 * Carries the newly selected node to SelectedNodeChanged handlers, such as the editor view model,
 * which refreshes its panes from it.
 */
using System;

namespace QuanoTec.VxDocEditor
{
    public class SelectedNodeChangedEventArgs : EventArgs
    {
        public SelectedNodeChangedEventArgs(XmlNodeViewModel selectedNode)
        {
            this.SelectedNode = selectedNode;
        }

        public XmlNodeViewModel SelectedNode { get; private set; }
    }
}
