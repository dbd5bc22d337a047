/*
 * Code-behind for a XAML-defined WPF user control.
 */
using System.Windows.Controls;

namespace QuanoTec.VxDocEditor
{
    public partial class XmlNodeActionsView : UserControl
    {
        public XmlNodeActionsView()
        {
            // Builds the controls declared in the XAML markup.
            InitializeComponent();
        }
    }
}
