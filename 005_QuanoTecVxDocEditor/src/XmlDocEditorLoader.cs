using System;
using System.IO;
using System.Reflection;

namespace QuanoTec.VxDocEditor
{
    /// <summary>
    /// Loader
    /// </summary>
    public class XmlDocEditorLoader
    {
        private XmlEditorViewModel editorViewModel;

        /// <summary>
        /// XML content returned by the editor
        /// </summary>
        public string XmlContent { get; private set; }

        /// <summary>
        /// True if the return is confirmed
        /// </summary>
        public bool ReturnConfirmed { get; private set; }

        /// <summary>
        /// True if the content has been changed
        /// </summary>
        public bool HasBeenChanged { get; private set; }

        /// <summary>
        /// Returns the directory of an assembly
        /// </summary>
        /// <returns></returns>
        private static string GetExecutingAssembyDirectory()
        {
            // CodeBase is a file URI, so the path is taken from it and unescaped; spaces would
            // otherwise stay as %20.
            var uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            var path = Uri.UnescapeDataString(uri.Path);
            return Path.GetDirectoryName(path);
        }

        /// <summary>
        /// Builds the document parameters for the given file and content
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="xmlContent"></param>
        /// <returns></returns>
        private static XmlDocParams CreateXmlDocParams(string fileName, string xmlContent)
        {
            var layout = XmlDocumentViewModel.GetXmlFileFieldsFromContent(xmlContent);

            var result = new XmlDocParams();

            result.XmlFileName = fileName;
            result.XmlContent = xmlContent;

            var directory = GetExecutingAssembyDirectory();

            // An e-invoice layout gets only a schema; stylesheets are set only for the SDI layout,
            // and an unrecognised layout gets neither.
            if (layout.IsEInvoiceLayout())
            {
                // The e-invoice schema is chosen by EInvoiceFormatVersion, while every other file
                // here uses FormatVersion.
                result.XsdFileName = Path.Combine(directory, AppSettings.Instance.GetXsdFileEFattura(layout.EInvoiceFormatVersion));
            }
            else if (layout.IsSDILayout())
            {
                result.XsdFileName = Path.Combine(directory, AppSettings.Instance.GetXsdFileSDI(layout.FormatVersion));
                result.XslFileName = Path.Combine(directory, AppSettings.Instance.GetXslFileSDI(layout.FormatVersion));
                result.AssosoftwareXslFileName = Path.Combine(directory, AppSettings.Instance.GetAssosoftwareXslFileSDI(layout.FormatVersion));
            }

            // Info and summary files are resolved for every layout, next to the assembly.
            result.InfoFileName = Path.Combine(directory, AppSettings.Instance.GetAdditionalFile(layout.FormatVersion));

            result.SummaryFileName = Path.Combine(directory, AppSettings.Instance.GetSummaryFile(layout.FormatVersion));

            return result;
        }

        /// <summary>
        /// Load a file given its file name and its content
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="xmlContent"></param>
        public void LoadXml(string fileName, string xmlContent)
        {
            // Cleared first so a missing view model leaves an empty result; the two flags are not
            // reset and keep values from any earlier call.
            XmlContent = string.Empty;
            var editor = new XmlEditorView();

            // If the view's DataContext is not an XmlEditorViewModel, no dialog is shown and
            // nothing is loaded.
            editorViewModel = editor.DataContext as XmlEditorViewModel;

            if (editorViewModel != null)
            {
                var docParams = CreateXmlDocParams(fileName, xmlContent);

                editorViewModel.AddXmlDocument(docParams);

                editor.WindowState = System.Windows.WindowState.Maximized;

                // Blocks until the dialog closes, so the results below reflect the user's final
                // edits.
                editor.ShowDialog();

                XmlContent = editorViewModel.XmlContent;
                ReturnConfirmed = editorViewModel.ReturnConfirmed;
                HasBeenChanged = editorViewModel.HasBeenChanged;
            }
        }

        /// <summary>
        /// Load a file given its path
        /// </summary>
        /// <param name="file"></param>
        public void LoadXml(string file)
        {
            var fileIo = new XmlFileIO();
            LoadXml(file, fileIo.ReadXmlFileContent(file));

            // The reader is stored only when the view model already holds a file IO instance;
            // otherwise it is dropped.
            if (editorViewModel != null && editorViewModel.XmlFileIO != null)
            {
                editorViewModel.XmlFileIO = fileIo;
            }
        }

        public void SaveCryptedXml()
        {
            // Save calls do nothing until LoadXml has run with an editor view model.
            if (editorViewModel != null)
            {
                editorViewModel.SaveCrypted();
            }
        }

        public void Save()
        {
            if (editorViewModel != null)
            {
                editorViewModel.Save();
            }
        }
    }
}
