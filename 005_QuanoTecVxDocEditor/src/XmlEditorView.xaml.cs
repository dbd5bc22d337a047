using System.Windows;

namespace QuanoTec.VxDocEditor
{
    /// <summary>
    /// The editor window. Its DataContext is an XmlEditorViewModel from the constructor on, because
    /// XmlDocEditorLoader reads it as soon as the window is created.
    /// </summary>
    public partial class XmlEditorView : Window
    {
        public XmlEditorView()
        {
            InitializeComponent();
            DataContext = new XmlEditorViewModel();
        }
    }
}
