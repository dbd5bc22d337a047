/*
 * Describes an XML-node action: its display text, WPF brushes, image source string, enabled and
 * visible flags, and Execute.
 */
using System.Windows.Media;

namespace QuanoTec.VxDocEditor
{
    internal interface IXmlNodeAction
    {
        string Description { get; }
        void Execute();
        bool IsEnabled { get; }
        bool IsVisible { get; }
        Brush BackgroundColor { get; }
        Brush BorderBackgroundColor { get; }
        string ImageSource { get; }
    }
}
