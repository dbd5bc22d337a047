/*
 * Coordinates one open XML document for the editor window. File paths and extra data are stored
 * through the Set methods and copied into a new document view model on each LoadXmlDocument call.
 * The editor then listens for selection changes and publishes, through the two pane properties the
 * view binds to, the selected node's action list and, for leaf nodes, its value editor. Commands
 * such as validate, save, search and remove are forwarded to the current document.
 */
using System.Windows;

namespace QuanoTec.VxDocEditor
{
    public class XmlDocEditorViewModel : BaseViewModel
    {
        XmlDocumentViewModel xmlDocumentViewModel;
        string xsd;
        string xslUri;
        string assosoftwareXslUri;
        /// <summary>
        /// No property here exposes these two values; they are only handed on to each new document
        /// at load time.
        /// </summary>
        string additionalInfo;
        string nodeSummary;
        BaseViewModel actionArea;
        BaseViewModel inputLeafNodeValuesArea;

        public XmlDocumentViewModel XmlDocumentViewModel
        {
            get { return xmlDocumentViewModel; }
            set
            {
                if (xmlDocumentViewModel != value)
                {
                    xmlDocumentViewModel = value;
                    this.OnPropertyChanged(() => this.XmlDocumentViewModel);
                }
            }
        }

        public string XmlContent
        {
            get
            {
                // Returns null before any document is loaded instead of throwing, unlike FileName
                // and the other pass-through properties below.
                if (this.XmlDocumentViewModel != null)
                { return this.XmlDocumentViewModel.XmlContent; }

                return null;
            }
        }

        public string Xsd { get { return xsd; } }
        
        public string XslUri { get { return xslUri; } }

        public string AssosoftwareXslUri { get { return assosoftwareXslUri; } }

        public BaseViewModel ActionArea
        {
            get { return actionArea; }
            set 
            {
                // Raises PropertyChanged only when a different object is assigned. Assigning the
                // same action-list instance again does not notify the view.
                if (actionArea != value)
                {
                    actionArea = value;
                    this.OnPropertyChanged(() => this.ActionArea);                   
                }
            }
        }

        public BaseViewModel InputLeafNodeValuesArea
        {
            get { return inputLeafNodeValuesArea; }
            set 
            {
                // A null value clears the pane; Refresh assigns null whenever the selected node is
                // not a leaf.
                if (inputLeafNodeValuesArea != value)
                {
                    inputLeafNodeValuesArea = value;
                    this.OnPropertyChanged(() => this.InputLeafNodeValuesArea);                     
                }
            }
        }

        /// <summary>
        /// This property and the ones below dereference the document without a check, so
        /// LoadXmlDocument must have run first.
        /// </summary>
        public string FileName { get { return this.XmlDocumentViewModel.FileName; } }

        public string FormatVersionDescription { get { return this.XmlDocumentViewModel.FormatVersionDescription; } }

        public bool ThereIsASelectedNode { get { return this.XmlDocumentViewModel.SelectedNode != null; } }

        internal bool HasBeenChanged { get { return xmlDocumentViewModel.HasBeenChanged; } }
        /// <summary>
        /// Checks for a selection first, so with no node selected the result is false rather than
        /// an exception.
        /// </summary>
        internal bool SelectedNodeIsRoot
        {
            get
            {
                return
                    (this.XmlDocumentViewModel.SelectedNode != null
                    && this.XmlDocumentViewModel.SelectedNode.IsRoot);
            }
        }

        /// <summary>
        /// These setters only store the value. A document that is already loaded keeps the values
        /// it was given, so they must be called before LoadXmlDocument to take effect.
        /// </summary>
        public void SetXsd(string xsd)
        {
            this.xsd = xsd;
        }

        public void SetXslUri(string xslUri)
        {
            this.xslUri = xslUri;
        }

        public void SetAssosoftwareXslUri(string assosoftwareXslUri)
        {
            this.assosoftwareXslUri = assosoftwareXslUri;
        }


        public void SetAdditionalInfo(string additionalInfo)
        {
            this.additionalInfo = additionalInfo;
        }

        public void SetNodeSummary(string nodeSummary)
        {
            this.nodeSummary = nodeSummary;
        }

        /// <summary>
        /// The handler is attached before LoadXml so a selection raised while loading already
        /// refreshes the panes. The field is assigned directly, and PropertyChanged is raised for
        /// XmlDocumentViewModel once the document is loaded.
        /// </summary>
        public void LoadXmlDocument(string fileName, string xmlContent)
        {
            xmlDocumentViewModel = new XmlDocumentViewModel(this);
            xmlDocumentViewModel.SetXsd(xsd);
            xmlDocumentViewModel.SetXslUri(xslUri);
            xmlDocumentViewModel.SetAssosoftwareXslUri(assosoftwareXslUri);
            xmlDocumentViewModel.SetAdditionalInfo(additionalInfo);
            xmlDocumentViewModel.SetNodeSummary(nodeSummary);

            xmlDocumentViewModel.SelectedNodeChanged += new SelectedNodeChangedEventHandler(xmlDocumentViewModel_SelectedNodeChanged);
            xmlDocumentViewModel.LoadXml(fileName, xmlContent);
            this.OnPropertyChanged(() => this.XmlDocumentViewModel);
        }

        /// <summary>
        /// The document raises this whenever its selection changes, and the new node drives
        /// Refresh.
        /// </summary>
        void xmlDocumentViewModel_SelectedNodeChanged(object sender, SelectedNodeChangedEventArgs e)
        {
            Refresh(e.SelectedNode);
        }

        private void Refresh(XmlNodeViewModel xmlNodeViewModel)
        {
            // LoadActions runs before Actions is read, so the pane gets the list built for the
            // node's current state. The node must not be null.
            xmlNodeViewModel.LoadActions();
            this.ActionArea = xmlNodeViewModel.Actions;

            // Only leaves get a value editor. For any other node the pane is cleared, so the
            // previous leaf's editor does not stay on screen.
            if (xmlNodeViewModel.IsLeaf)
            { this.InputLeafNodeValuesArea = xmlNodeViewModel.XmlLeafNodeModifyViewModel; }
            else
            { this.InputLeafNodeValuesArea = null; }

        }

        /// <summary>
        /// Rebuilds both panes for the current selection, e.g. after an add action inserts a child.
        /// A node must be selected.
        /// </summary>
        internal void Refresh()
        {
            Refresh(this.XmlDocumentViewModel.SelectedNode);
        }


        public void ValidateXml()
        {
            this.XmlDocumentViewModel.ValidateXml();
        }

        public void SaveXml()
        {
            this.XmlDocumentViewModel.SaveXml();
        }

        public void RemoveSelectedNode()
        {
            this.XmlDocumentViewModel.RemoveSelectedNode();
        }

        public void ViewWithStylesheet()
        {
            this.XmlDocumentViewModel.ViewWithStylesheet();
        }

        public void ViewWithAssosoftwareStylesheet()
        {
            this.XmlDocumentViewModel.ViewWithAssosoftwareStylesheet();
        }

        public void SearchNode(string pattern)
        {
            this.XmlDocumentViewModel.SearchNode(pattern);
        }

        internal bool HasValidationMessages()
        {
            return this.XmlDocumentViewModel.HasValidationMessages();
        }

        internal string RetrieveAllValidationMessages()
        {
            return this.XmlDocumentViewModel.RetrieveAllValidationMessages();
        }
    }
}
