/*
 * Top-level view model of the invoice editor. Open reads a file through XmlFileIO and rejects it
 * if FormatoTrasmissione is empty. It then uses the format version to choose the schema,
 * stylesheet, info and summary files from AppSettings, and builds a new XmlDocEditorViewModel from
 * them. Publishing that editor also hands it to the SearchBoxViewModel, and most commands are
 * enabled only while an editor exists and then forward to it. A host can instead supply ready-made
 * XmlDocParams, which switches IsStandAlone off, and Return sets CloseSignal so the hosting window
 * can close.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Input;
using Microsoft.Win32;
using System.IO;
using System.Windows;
using System.Xml.XPath;
using System.Diagnostics;
using System.Reflection;
using System.Configuration;

namespace QuanoTec.VxDocEditor
{
    internal class XmlEditorViewModel : BaseViewModel
    {
        #region PRIVATE MEMBERS

        /// <summary>
        /// Created in the constructor and replaceable through XmlFileIO. Open reads files through
        /// it, and Save and SaveCrypted write through it.
        /// </summary>
        XmlFileIO xmlFileIO;
        /// <summary>
        /// Stays null until a document has loaded; CanSave and the other command checks test this
        /// field to disable commands until then.
        /// </summary>
        XmlDocEditorViewModel xmlDocEditorViewModel;
        SearchBoxViewModel searchBoxViewModel;

        /// <summary>
        /// In the shown code it only moves from false to true, in Return.
        /// </summary>
        bool closeSignal;

        #endregion // Private Fields

        #region PRIVATE STATE FIELDS

        /// <summary>
        /// True by default and set to false only by the internal AddXmlDocument(XmlDocParams)
        /// overload.
        /// </summary>
        bool isStandAlone = true;

        #endregion // Private State Fields

        #region Constructor
        public XmlEditorViewModel()
        {
            // The search box exists before any document; it gets each document editor later
            // through the XmlDocEditorViewModel setter.
            searchBoxViewModel = new SearchBoxViewModel();
            xmlFileIO = new XmlFileIO();
        }

        #endregion // Constructor

        #region PUBLIC PROPERTIES
        public XmlFileIO XmlFileIO
        {
            get { return xmlFileIO; }
            set
            {
                if (xmlFileIO != value)
                {
                    xmlFileIO = value;
                    this.OnPropertyChanged(() => this.XmlFileIO);
                }
            }
        }

        public XmlDocEditorViewModel XmlDocEditorViewModel 
        {
            get
            {
                return xmlDocEditorViewModel;
            }
            // Private, so an editor is only published by SetXmlDocEditorViewModel. Passing it to
            // the search box keeps search working on the document currently shown.
            private set
            {
                if (xmlDocEditorViewModel != value)
                {
                    xmlDocEditorViewModel = value;
                    this.OnPropertyChanged(() => this.XmlDocEditorViewModel);
                    this.searchBoxViewModel.SetDocEditorViewModel(xmlDocEditorViewModel);
                }
            }
        }

        public SearchBoxViewModel SearchBoxViewModel
        {
            get { return searchBoxViewModel;}
            private set
            {
                if (searchBoxViewModel != value)
                {
                    searchBoxViewModel = value;
                    this.OnPropertyChanged(() => this.SearchBoxViewModel);
                }
            }
        }

        /// <summary>
        /// The version is read from the executing assembly file each time the getter runs. No
        /// change notification is raised, because the value cannot change while the program runs.
        /// </summary>
        public string Title 
        { 
            get 
            {
                string fileVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileVersion;
                return String.Format("Editor fatturaPA versione {0}", fileVersion);
            } 
        }

        public bool CloseSignal 
        {
            get { return closeSignal; }
            private set
            {
                if (closeSignal != value)
                {
                    closeSignal = value;
                    this.OnPropertyChanged(() => this.CloseSignal);
                }
            }
        }

        public bool IsStandAlone
        {
            get { return isStandAlone; }
            set
            {
                if (isStandAlone != value)
                {
                    isStandAlone = value;
                    this.OnPropertyChanged(() => this.IsStandAlone);
                }
            }
        }

        /// <summary>
        /// Returns null when no document is loaded, instead of failing.
        /// </summary>
        internal string XmlContent
        {
            get
            {
                if (this.XmlDocEditorViewModel != null)
                    return this.XmlDocEditorViewModel.XmlContent;
                else
                    return null;
            }
        }

        /// <summary>
        /// Reads straight from the document editor, so callers must make sure a document has been
        /// loaded.
        /// </summary>
        internal bool HasBeenChanged
        {
            get
            {
                return this.XmlDocEditorViewModel.HasBeenChanged;
            }
        }

        /// <summary>
        /// Set to true by Return on every path through it, including when the user answers No.
        /// </summary>
        public bool ReturnConfirmed { get; private set; }

        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// CodeBase is a file URI in which characters such as spaces are escaped. Unescaping turns
        /// a folder written as My%20App in the URI back into My App before the directory part is
        /// taken.
        /// </summary>
        private static string GetCurrentDirectory()
        {
            UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            return Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
        }

        /// <summary>
        /// Builds the editor in a fixed order: schema, optional stylesheets, optional info and
        /// summary, and the XML itself last. Any exception on the way leaves the previously
        /// published editor in place, because the property is assigned only at the end.
        /// </summary>
        private void SetXmlDocEditorViewModel(XmlDocParams xmlDocParams)
        {
            string xsdPath = string.Empty;

            XmlDocEditorViewModel viewModel = new XmlDocEditorViewModel();

            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            xmlDocument.XmlResolver = null;
            
            // Relative schema names are resolved against the program's own folder, not the working
            // directory. For example, schema.xsd becomes <assembly folder>\schema.xsd.
            if(!Path.IsPathRooted(xmlDocParams.XsdFileName))
            {
                xsdPath = Path.Combine(GetCurrentDirectory(), xmlDocParams.XsdFileName);
            }
            else
            {
                xsdPath = xmlDocParams.XsdFileName;
            }

            xmlDocument.Load(xsdPath);

            // The editor receives the schema as text, serialized from the loaded document.
            string xsdContent = xmlDocument.InnerXml;

            viewModel.SetXsd(xsdContent);

            if (!string.IsNullOrEmpty(xmlDocParams.XslFileName))
            {
                viewModel.SetXslUri(xmlDocParams.XslFileName);
            }

            if (!string.IsNullOrEmpty(xmlDocParams.AssosoftwareXslFileName))
            {
                viewModel.SetAssosoftwareXslUri(xmlDocParams.AssosoftwareXslFileName);
            }

            // File.Exists is false for a missing path and for a null one, so an info or summary
            // file that is not configured is skipped. The same XmlDocument is reused, because each
            // Load replaces its earlier content.
            if (File.Exists(xmlDocParams.InfoFileName))
            {
                xmlDocument.Load(xmlDocParams.InfoFileName);
                viewModel.SetAdditionalInfo(xmlDocument.InnerXml);
            }

            if (File.Exists(xmlDocParams.SummaryFileName))
            { 
                xmlDocument.Load(xmlDocParams.SummaryFileName);
                viewModel.SetNodeSummary(xmlDocument.InnerXml);
            }

            // XmlFileName and XmlContent are both passed, so the editor gets the name and the
            // already-read text together.
            viewModel.LoadXmlDocument(xmlDocParams.XmlFileName, xmlDocParams.XmlContent);

            this.XmlDocEditorViewModel = viewModel;
        }

        /// <summary>
        /// The layout decides which files are used. The e-invoice layout gets only a schema, chosen
        /// by EInvoiceFormatVersion. The SDI layout gets a schema and both stylesheets, chosen by
        /// FormatVersion. A file that matches neither layout gets none of the three. Info and
        /// summary files are always looked up by FormatVersion, whatever the layout.
        /// </summary>
        private XmlDocParams CreateXmlDocParams(string fileName, string fileContent)
        {
            XmlFileFields xmlFileFields = XmlDocumentViewModel.GetXmlFileFields(fileContent);

            XmlDocParams xmlDocParams = new XmlDocParams();
            xmlDocParams.XmlFileName = fileName;

            if (xmlFileFields.IsEInvoiceLayout())
            {
                xmlDocParams.XsdFileName = AppSettings.Instance.GetXsdFileEFattura(xmlFileFields.EInvoiceFormatVersion);
            }
            else if(xmlFileFields.IsSDILayout())
            {
                xmlDocParams.XsdFileName = AppSettings.Instance.GetXsdFileSDI(xmlFileFields.FormatVersion);
                xmlDocParams.XslFileName = AppSettings.Instance.GetXslFileSDI(xmlFileFields.FormatVersion);
                xmlDocParams.AssosoftwareXslFileName = AppSettings.Instance.GetAssosoftwareXslFileSDI(xmlFileFields.FormatVersion);
            }

            xmlDocParams.InfoFileName = AppSettings.Instance.GetAdditionalFile(xmlFileFields.FormatVersion);

            xmlDocParams.SummaryFileName = AppSettings.Instance.GetSummaryFile(xmlFileFields.FormatVersion);

            return xmlDocParams;
        }

        /// <summary>
        /// LoadXml throws on malformed text before any editor is built, and Open's catch then
        /// reports it. The content is stored in the form re-serialized through InnerXml. This path
        /// leaves IsStandAlone as it is.
        /// </summary>
        private void AddXmlDocument(string fileName, string fileContent)
        {
            XmlDocParams xmlDocParams = this.CreateXmlDocParams(fileName, fileContent);

            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(fileContent);
            xmlDocParams.XmlContent = xmlDocument.InnerXml;

            this.SetXmlDocEditorViewModel(xmlDocParams);
        }

        #endregion

        #region INTERNAL METHODS

        /// <summary>
        /// For a host that prepares all file names and the XML content itself. Loading this way
        /// marks the editor as not stand-alone.
        /// </summary>
        internal void AddXmlDocument(XmlDocParams xmlDocParams)
        {
            this.SetXmlDocEditorViewModel(xmlDocParams);
            this.IsStandAlone = false;
        }

        #endregion

        #region XmlEditorViewModel Static Methods

        /// <summary>
        /// Writes the whole document through an indenting XmlTextWriter into a StringWriter and
        /// returns the text; the XmlDocument itself is not modified.
        /// </summary>
        internal static string IndentXmlDocument(XmlDocument xmlDocument)
        {
            StringWriter sw = new StringWriter();
            XmlTextWriter xw = new XmlTextWriter(sw);
            xw.Formatting = Formatting.Indented;
            xmlDocument.WriteTo(xw);

            return sw.ToString();
        }

        #endregion

        #region OPEN COMMAND

        private ICommand _openCommand;

        public ICommand OpenCommand
        {
            get
            {
                // Built on first access and cached, so every binding receives the same command
                // instance.
                if (_openCommand == null)
                {
                    _openCommand = new RelayCommand(
                        param => Open(),
                        param => CanOpen
                    );
                }
                return _openCommand;
            }
        }

        private bool CanOpen { get { return true; } }

        private void Open()
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();

                // Uses the folder remembered from the last successful open, or the user's Personal
                // folder when none is stored.
                string initialDirectory = System.Configuration.ConfigurationManager.AppSettings["XmlFilesDirectory"];

                if (string.IsNullOrEmpty(initialDirectory))
                {
                    initialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }

                openFileDialog.InitialDirectory = initialDirectory;
                openFileDialog.Filter = "Xml fatturaPA (*.xml)|*.xml";
                bool? result = openFileDialog.ShowDialog();

                // Nothing happens unless the user confirms the dialog; a cancel or close returns
                // false.
                if (result == true)
                {
                    string fileName = openFileDialog.FileName;
                    string xmlContent = this.xmlFileIO.ReadXmlFileContent(fileName);

                    // The check runs before AddXmlDocument, so a non-invoice file is rejected
                    // before any schema lookup or parsing.
                    this.CheckIfIsAValidFile(xmlContent);
                    this.AddXmlDocument(fileName, xmlContent);
                                        
                    // Runs only after the document has loaded, so a file that fails to load does
                    // not change the remembered folder.
                    UpdateXmlFilesDirectorySetting(Path.GetDirectoryName(openFileDialog.FileName));
                }
            }
            catch (Exception exc)
            {
                // Any failure from reading, checking, parsing, loading the schema or saving the
                // setting ends here as a plain message box.
                MessageBox.Show(exc.Message);
            }

        }

        /// <summary>
        /// Only tests that FormatoTrasmissione is present and not empty. The exception's text is
        /// what Open shows to the user.
        /// </summary>
        private void CheckIfIsAValidFile(string fileContent)
        {
            XmlFileFields xmlFileFields = XmlDocumentViewModel.GetXmlFileFields(fileContent);

            if (String.IsNullOrEmpty(xmlFileFields.FormatoTrasmissione))
            {
                throw new Exception("File non valido, il file potrebbe non essere di tipo fatturaPA oppure non è valorizzato il campo FormatoTrasmissione");
            }
        }

        /// <summary>
        /// Rewrites the program's own configuration file.
        /// </summary>
        private static void UpdateXmlFilesDirectorySetting(string newDirectory)
        {
            Configuration configuration = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

            // Removing the key before adding it matters because
            // KeyValueConfigurationCollection.Add on an existing key appends the new value to the
            // old one, separated by a comma.
            configuration.AppSettings.Settings.Remove("XmlFilesDirectory");
            configuration.AppSettings.Settings.Add("XmlFilesDirectory", newDirectory);
            configuration.Save(ConfigurationSaveMode.Modified);

            // Without the refresh, ConfigurationManager.AppSettings would keep returning the
            // cached old folder until the program restarts.
            ConfigurationManager.RefreshSection("appSettings");
        }

        #endregion

        #region SAVE COMMAND

        private ICommand _saveCommand;

        public ICommand SaveCommand
        {
            get
            {
                if (_saveCommand == null)
                {
                    _saveCommand = new RelayCommand(
                        param => Save(),
                        param => CanSave
                    );
                }
                return _saveCommand;
            }
        }

        private bool CanSave { get { return this.XmlDocEditorViewModel != null; } }

        /// <summary>
        /// Validation messages are only shown; the file is saved whether or not the check found
        /// problems.
        /// </summary>
        public void Save()
        {
            this.XmlDocEditorViewModel.ValidateXml();
            if (this.XmlDocEditorViewModel.HasValidationMessages())
            {
                MessageBox.Show(this.XmlDocEditorViewModel.RetrieveAllValidationMessages());
            }      

            this.xmlFileIO.SaveXml(this.xmlDocEditorViewModel);
        }

        /// <summary>
        /// The same validate-then-save flow as Save, but written through SaveCryptedXml. No command
        /// in this class invokes it.
        /// </summary>
        public void SaveCrypted()
        {
            this.XmlDocEditorViewModel.ValidateXml();
            if (this.XmlDocEditorViewModel.HasValidationMessages())
            {
                MessageBox.Show(this.XmlDocEditorViewModel.RetrieveAllValidationMessages());
            }

            this.xmlFileIO.SaveCryptedXml(this.xmlDocEditorViewModel);
        }

        #endregion

        #region RETURN COMMAND

        private ICommand _returnCommand;

        public ICommand ReturnCommand
        {
            get
            {
                if (_returnCommand == null)
                {
                    _returnCommand = new RelayCommand(
                        param => Return(),
                        param => CanReturn
                    );
                }
                return _returnCommand;
            }
        }

        private bool CanReturn { get { return true; } }

        /// <summary>
        /// Without validation messages the window is signalled to close at once. With messages, it
        /// closes only if the user answers Yes, and No leaves the window open.
        /// </summary>
        private void Return()
        {
            this.XmlDocEditorViewModel.ValidateXml();
            if (this.XmlDocEditorViewModel.HasValidationMessages())
            {
                string messages = this.XmlDocEditorViewModel.RetrieveAllValidationMessages();

                messages = "Attenzione ! sono stati generati i seguenti messaggi di validazione : \n\n" + messages;
                messages += "\n\n Si desidera continuare ?";

                if (MessageBox.Show(messages, "Validazione Xml", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    this.CloseSignal = true;
                }
            }
            else
                this.CloseSignal = true;
            
            this.ReturnConfirmed = true;
        }

        #endregion

        #region REMOVE NODE COMMAND

        private ICommand _removeNodeCommand;

        public ICommand RemoveNodeCommand
        {
            get
            {
                if (_removeNodeCommand == null)
                {
                    _removeNodeCommand = new RelayCommand(
                        param => RemoveNode(),
                        param => CanRemoveNode
                    );
                }
                return _removeNodeCommand;
            }
        }

        private bool CanRemoveNode 
        { 
            get 
            {   
                // The root node can never be removed, and some node must be selected.
                return this.xmlDocEditorViewModel != null && this.xmlDocEditorViewModel.ThereIsASelectedNode && this.xmlDocEditorViewModel.SelectedNodeIsRoot == false; 
            } 
        }

        private void RemoveNode()
        {
             this.xmlDocEditorViewModel.RemoveSelectedNode();
        }

        #endregion // REMOVE NODE COMMAND

        #region VIEW WITH STYLESHEET COMMAND

        private ICommand _viewWithStylesheetCommand;

        public ICommand ViewWithStylesheetCommand
        {
            get
            {
                if (_viewWithStylesheetCommand == null)
                {
                    _viewWithStylesheetCommand = new RelayCommand(
                        param => ViewWithStylesheet(),
                        param => CanViewWithStylesheet
                    );
                }
                return _viewWithStylesheetCommand;
            }
        }

        private bool CanViewWithStylesheet
        {
            get 
            {
                // Needs both document content and a stylesheet URI; without a configured
                // stylesheet the command stays disabled.
                return (this.xmlDocEditorViewModel != null &&
                        !String.IsNullOrEmpty(this.xmlDocEditorViewModel.XmlContent) &&
                        !String.IsNullOrEmpty(this.xmlDocEditorViewModel.XslUri));
            }
        }

        private void ViewWithStylesheet()
        {
            this.xmlDocEditorViewModel.ViewWithStylesheet();
        }
        #endregion // VIEW WITH STYLESHEET COMMAND

        #region VIEW WITH ASSOSOFTWARE STYLESHEET COMMAND

        private ICommand _viewWithAssosoftwareStylesheetCommand;

        public ICommand ViewWithAssosoftwareStylesheetCommand
        {
            get
            {
                if (_viewWithAssosoftwareStylesheetCommand == null)
                {
                    _viewWithAssosoftwareStylesheetCommand = new RelayCommand(
                        param => ViewWithAssosoftwareStylesheet(),
                        param => CanViewWithAssosoftwareStylesheet
                    );
                }
                return _viewWithAssosoftwareStylesheetCommand;
            }
        }

        private bool CanViewWithAssosoftwareStylesheet
        {
            get 
            {
                // The same rule as CanViewWithStylesheet, but checked against AssosoftwareXslUri.
                return (this.xmlDocEditorViewModel != null &&
                        !String.IsNullOrEmpty(this.xmlDocEditorViewModel.XmlContent) &&
                        !String.IsNullOrEmpty(this.xmlDocEditorViewModel.AssosoftwareXslUri));
            }
        }

        private void ViewWithAssosoftwareStylesheet()
        {
            this.xmlDocEditorViewModel.ViewWithAssosoftwareStylesheet();
        }
        #endregion // VIEW WITH ASSOSOFTWARE STYLESHEET COMMAND
    }

    #region XmlDocParams Class

    /// <summary>
    /// Holds the file names and content needed to build an editor; it is filled by
    /// CreateXmlDocParams or by a host. XsdFileName must be set. Empty stylesheet names and info or
    /// summary files that do not exist are skipped by SetXmlDocEditorViewModel.
    /// </summary>
    internal class XmlDocParams
    {
        public string XmlFileName { get; set; }
        public string XmlContent { get; set; }
        public string XsdFileName { get; set; }
        public string XslFileName { get; set; }
        public string AssosoftwareXslFileName { get; set; }
        public string InfoFileName { get; set; }
        public string SummaryFileName { get; set; }
    }

    #endregion
}
