/*
 * Decides at startup between editing an XML file named on the command line and opening the editor
 * with no file. With exactly one argument, the loader loads that file; if it was changed and the
 * user confirmed on return, the user is asked whether to save, and any save error is shown. A
 * loading exception, or any other argument count, opens a maximized editor window as a modal
 * dialog.
 */
namespace QuanoTec.VxDocEditor
{
    using System;
    using System.Windows;

    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        void Application_Startup(object sender, StartupEventArgs e)
        {

            // Zero arguments, or two or more, skip the loader entirely.
            if (e.Args.Length == 1)
            {
                try
                {
                    XmlDocEditorLoader editorLoader = new XmlDocEditorLoader();
                    editorLoader.LoadXml(e.Args[0]);
                    if (editorLoader.HasBeenChanged)
                    {
                        // Both flags must be true before the save prompt; a change without
                        // confirmation is not saved here.
                        if (editorLoader.ReturnConfirmed)
                        {
                            if (MessageBoxResult.Yes == MessageBox.Show("Il contenuto del file XML è stato modificato.\nSi desidera salvare le modifiche ?", "Attenzione", MessageBoxButton.YesNo))
                            {
                                try
                                {
                                    editorLoader.Save();
                                }
                                catch (Exception exc)
                                {
                                    // A failed save is shown to the user, as the editor shows its
                                    // other errors.
                                    MessageBox.Show(exc.Message);
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception from loading falls back to the standalone editor.
                    StartEditorStandalone();
                }
            }
            else
            {
                StartEditorStandalone();
            }
        }

        private void StartEditorStandalone()
        {
            Window editor = new XmlEditorView();
            editor.WindowState = System.Windows.WindowState.Maximized;
            // ShowDialog blocks startup until the window closes.
            editor.ShowDialog();
        }
    }
}
