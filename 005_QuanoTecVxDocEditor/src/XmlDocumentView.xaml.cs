/*
 * Code-behind for the document tree view. It passes the item selected in the tree to the
 * SelectedNode property of the XmlDocumentViewModel it is bound to.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuanoTec.VxDocEditor
{
    /// <summary>
    /// Interaction logic for XmlDocumentView.xaml
    /// </summary>
    public partial class XmlDocumentView : UserControl
    {
        private XmlDocumentViewModel xmlDocumentViewModel;

        public XmlDocumentView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DataContext is read again on every selection change, so a replaced DataContext is picked
        /// up at once. A tree item that is not an XmlNodeViewModel sets SelectedNode to null, and a
        /// missing view model is ignored.
        /// </summary>
        private void listNames_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            this.xmlDocumentViewModel = this.DataContext as XmlDocumentViewModel;
            if(this.xmlDocumentViewModel != null)
            {
                this.xmlDocumentViewModel.SelectedNode = e.NewValue as XmlNodeViewModel;
            }
        }
    }
}
