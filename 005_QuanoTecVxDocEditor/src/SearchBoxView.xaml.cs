/*
 * SearchBoxView only loads its XAML, while WindowCloseBehaviour is an attached bool property that
 * closes a window from outside it. When the property on a Window, or on any element hosted in one,
 * changes to true, its change callback finds that window and calls Close.
 */
using System.Windows.Controls;
using System.Windows;


namespace QuanoTec.VxDocEditor
{
    /// <summary>
    /// Interaction logic for SearchBoxView.xaml
    /// </summary>
    public partial class SearchBoxView : UserControl
    {
        public SearchBoxView()
        {
            InitializeComponent();
        }
    }

    public static class WindowCloseBehaviour
    {
        public static readonly DependencyProperty CloseProperty =
            DependencyProperty.RegisterAttached("Close", typeof(bool), typeof(WindowCloseBehaviour), new UIPropertyMetadata(false, OnClose));

        public static void SetClose(DependencyObject target, bool value)
        {
            target.SetValue(CloseProperty, value);
        }
        /// <summary>
        /// WPF runs this callback only when the value actually changes, so setting true twice in a
        /// row closes once. A change to false, or to a non-bool value, does nothing.
        /// </summary>
        static void OnClose(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            if ((e.NewValue is bool) && (bool)e.NewValue)
            {
                var window = GetWindow(sender);
                if (window != null)
                    window.Close();
            }
        }

        /// <summary>
        /// The sender may be the Window itself or any element inside one. Window.GetWindow returns
        /// null for an element that is not hosted in a window, and then nothing is closed.
        /// </summary>
        private static Window GetWindow(DependencyObject sender)
        {
            Window window = null;
            if (sender is Window)
                window = (Window)sender;
            if (window == null)
                window = Window.GetWindow(sender);
            return window;
        }
    }
}
