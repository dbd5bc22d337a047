/*
 * Code-behind for a WPF user control; the constructor only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuanoTec.VxDocEditor
{
    /// <summary>
    /// Interaction logic for XmlLeafNodeAddView.xaml
    /// </summary>
    public partial class XmlLeafNodeAddView : UserControl
    {
        public XmlLeafNodeAddView()
        {
            InitializeComponent();
        }
    }
}
