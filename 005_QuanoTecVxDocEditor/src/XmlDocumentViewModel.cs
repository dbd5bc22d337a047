/*
 * Holds one XML document in memory and exposes it as a tree of XmlNodeViewModel objects for the
 * editor. LoadXml parses the content and stores its InnerXml as the baseline for HasBeenChanged.
 * It then wraps the single document element, and each node view model calls back into
 * FindNodeElement, FillWithAdditionalInfo and BuildSummary here while it is built. SetXsd,
 * SetAdditionalInfo and SetNodeSummary must therefore run before LoadXml for nodes to get schema
 * data, IDs and summaries. ValidateXml joins a FatturaPA attachment-size check and XSD validation
 * into one message list. The class also creates new element nodes in the same document, steps
 * through search matches, and renders the document through an XSLT stylesheet into an HTML file.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text;
using System.Xml;
using System.Xml.Xsl;
using System.IO;
using System.Diagnostics;
using System.Windows;
using System.Linq;

namespace QuanoTec.VxDocEditor
{
    public class XmlDocumentViewModel : BaseViewModel
    {
        // Modello di dati. Albero XML on memory
        XmlDocument xmlDocument;

        // Selezione su UI dei nodi
        XmlNodeViewModel selectedNode;

        /// <summary>
        /// Schema argument last given to SetXsd; the XsdDocument and XsdValidator properties are
        /// built from this same value.
        /// </summary>
        string xsd;
        /// <summary>
        /// Stylesheet passed to XslCompiledTransform.Load by the parameterless ViewWithStylesheet.
        /// </summary>
        string xslUri;
        /// <summary>
        /// Stylesheet passed to XslCompiledTransform.Load by ViewWithAssosoftwareStylesheet.
        /// </summary>
        string assosoftwareXslUri;
        string additionalInfo;
        string nodeSummary;

        /// <summary>
        /// Parsed additional-info document. It stays null until SetAdditionalInfo gets a non-empty
        /// string, and while null FillWithAdditionalInfo does nothing.
        /// </summary>
        XmlDocument xmlAdditionalInfo;
        /// <summary>
        /// Parsed summary template. While null, BuildSummary returns an empty string for every
        /// node.
        /// </summary>
        XmlDocument xmlSummary;

        // Capienza massima consentita agli allegati in Bytes ovvero 30 MB
        const long MaxBytesAllowsForAttachments = 31457280L;

        /// <summary>
        /// SearchNode state kept between calls: the matches already returned for lastPattern, in
        /// the order they were returned.
        /// </summary>
        List<XmlNodeViewModel> foundNodes;
        string lastPattern;

        /// <summary>
        /// Cleared by Validate at the start of each ValidateXml run, then refilled.
        /// </summary>
        List<string> validationMessages;

        #region << Event handlers >>
        /// <summary>
        /// Initialised with an empty delegate, so invoking it never needs a subscriber.
        /// </summary>
        public event SelectedNodeChangedEventHandler SelectedNodeChanged = delegate { };
        #endregion << Event handlers >>

        /// <summary>
        /// RootNode stays null and Children stays empty until LoadXml runs.
        /// </summary>
        public XmlDocumentViewModel(XmlDocEditorViewModel parent)
        {
            this.Parent = parent;
            this.Children = new List<XmlNodeViewModel>();
            this.validationMessages = new List<string>();
        }

        /// <summary>
        /// InnerXml snapshot taken by LoadXml right after parsing.
        /// </summary>
        string OriginalXmlContent
        {
            get;
            set;
        }

        public string XmlContent
        {
            get
            {
                // Null before LoadXml. Afterwards the value is serialized on every read, so it
                // includes all edits made through the node view models.
                if (xmlDocument != null)
                    return xmlDocument.InnerXml;
                else
                    return null;
            }
        }

        internal bool HasBeenChanged
        {
            get
            {
                // Compares serialized markup, so changing a value and then restoring it makes this
                // false again.
                return (OriginalXmlContent != this.XmlContent);
            }
        }

        public XmlDocEditorViewModel Parent
        {
            get;
            private set;
        }

        public XmlNodeViewModel RootNode
        {
            get;
            private set;
        }

        /// <summary>
        /// Each LoadXml call appends its root here, so after one load this list holds just
        /// RootNode.
        /// </summary>
        public List<XmlNodeViewModel> Children
        {
            get;
            private set;
        }

        public IEnumerable<string> ValidationMessages
        {
            get
            {
                // Returns the live list, so later ValidateXml calls change what an earlier caller
                // is enumerating.
                return validationMessages;
            }
        }

        internal XsdDocument XsdDocument
        {
            get;
            private set;
        }

        XsdValidator XsdValidator
        {
            get;
            set;
        }

        public string FileName
        {
            get;
            private set;
        }

        public string FormatVersionDescription
        {
            get
            {
                // With FormatVersion "1.0" and an empty EInvoiceFormatVersion, the result is
                // "Versione formato 1.0"; a non-empty second version is appended after a
                // semicolon.
                string fmtDesc = "Versione formato " + this.FormatVersion;

                if (!string.IsNullOrEmpty(this.EInvoiceFormatVersion))
                    fmtDesc = fmtDesc + "; Versione formato eFattura " + this.EInvoiceFormatVersion;

                return fmtDesc;
            }
        }

        public string FormatVersion
        {
            get;
            private set;
        }

        public string EInvoiceFormatVersion
        {
            get;
            private set;
        }

        public bool IsFatturaPA
        {
            get
            {
                // Uses the name without prefix, so "p:FatturaElettronica" also matches. RootNode
                // must already be set by LoadXml.
                return (RootNode.NameWithoutPrefix == "FatturaElettronica");
            }
        }

        /// <summary>
        /// Uses binary units and two-decimal rounding. For example, 35000000 bytes / 1048576 =
        /// 33.378… gives "33.38 MB", and 1536 gives "1.5 KB". The decimal separator follows the
        /// current culture.
        /// </summary>
        static string ToFileSize(long source)
        {
            const int byteConversion = 1024;
            double bytes = Convert.ToDouble(source);

            if (bytes >= Math.Pow(byteConversion, 3)) //GB Range
                return string.Concat(Math.Round(bytes / Math.Pow(byteConversion, 3), 2), " GB");
            else if (bytes >= Math.Pow(byteConversion, 2)) //MB Range
                return string.Concat(Math.Round(bytes / Math.Pow(byteConversion, 2), 2), " MB");
            else if (bytes >= byteConversion) //KB Range
                return string.Concat(Math.Round(bytes / byteConversion, 2), " KB");
            else //Bytes
                return string.Concat(bytes, " Bytes");
        }

        /// <summary>
        /// Reads both version strings from the loaded xmlDocument through XmlFileFields, so
        /// xmlDocument must be assigned first.
        /// </summary>
        private void AssignFormatVersion()
        {
            XmlFileFields xff = new XmlFileFields();
            xff.LoadXmlDocument(this.xmlDocument);

            this.FormatVersion = xff.FormatVersion;
            this.EInvoiceFormatVersion = xff.EInvoiceFormatVersion;
        }

        private void Validate()
        {
            // Clearing here makes ValidateXml call this before appending the XSD messages, or
            // those messages would be lost.
            this.validationMessages.Clear();

            if (this.IsFatturaPA)
            {
                long totBytesForAtts = 0L;

                // GetElementsByTagName searches the whole document by qualified name, so Allegati
                // blocks at any depth are summed together.
                XmlNodeList xnl = xmlDocument.GetElementsByTagName(XmlFileFields.NodeName_Allegati);
                foreach (XmlNode xn in xnl)
                {
                    // Only an Allegati element whose last child is Attachment is counted; an empty
                    // Allegati or Attachment counts no bytes.
                    if (xn.LastChild?.Name == XmlFileFields.NodeName_Attachment)
                    {
                        // Base64 text is ASCII, so this byte count equals its character count.
                        totBytesForAtts = totBytesForAtts + Encoding.UTF8.GetByteCount(xn.LastChild.InnerText);
                    }
                }

                // Strictly greater: exactly 31457280 bytes passes. For example, two attachments of
                // 20000000 characters sum to 40000000, and the message reports "38.15 MB" against
                // "30 MB".
                if (totBytesForAtts > MaxBytesAllowsForAttachments)
                {
                    string allSize = ToFileSize(totBytesForAtts);
                    string maxSize = ToFileSize(MaxBytesAllowsForAttachments);

                    validationMessages.Add("Superata dimensione massima prevista per gli allegati.\n Dimensione allegati: " + allSize + ".\n Dimensione massima ammessa: " + maxSize);
                }
            }
        }

        /// <summary>
        /// Must run before LoadXml, because each node resolves its Element only once, in its
        /// constructor.
        /// </summary>
        public void SetXsd(string xsd)
        {
            this.xsd = xsd;
            this.XsdDocument = new XsdDocument(xsd);
            this.XsdValidator = new XsdValidator(xsd);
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
            // A null or empty argument leaves any earlier parsed document in place. Malformed XML
            // makes LoadXml throw.
            if (!string.IsNullOrEmpty(this.additionalInfo))
            {
                this.xmlAdditionalInfo = new XmlDocument();
                this.xmlAdditionalInfo.LoadXml(additionalInfo);
            }
        }

        public void SetNodeSummary(string nodeSummary)
        {
            this.nodeSummary = nodeSummary;
            // Same rule as SetAdditionalInfo: an empty argument keeps the previous template, and
            // malformed XML throws.
            if (!string.IsNullOrEmpty(this.nodeSummary))
            {
                this.xmlSummary = new XmlDocument();
                this.xmlSummary.LoadXml(nodeSummary);
            }
        }

        public void LoadXml(string fileName, string xmlContent)
        {
            this.FileName = fileName;

            xmlDocument = new XmlDocument();
            // With no resolver, external resources referenced by the content, such as DTDs, are
            // not fetched while loading.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(xmlContent);

            // Runs before the tree is built, so the version properties are available as soon as
            // nodes exist.
            this.AssignFormatVersion();

            // Taken before any edit is possible, so HasBeenChanged is false right after loading.
            OriginalXmlContent = xmlDocument.InnerXml;

            // Of the top-level children, for example a declaration, a comment and the element,
            // the element becomes RootNode.
            foreach (XmlNode node in xmlDocument.ChildNodes)
            {
                if (node.NodeType == XmlNodeType.Element)
                    RootNode = CreateNode(node, null);
            }

            // RootNode is added to the list only after its whole subtree has been built by
            // CreateNode.
            Children.Add(RootNode);
        }

        /// <summary>
        /// Differs from GetXmlFileFields only in which XmlFileFields loader it calls: this one uses
        /// LoadXml, the other uses Load.
        /// </summary>
        internal static XmlFileFields GetXmlFileFieldsFromContent(string xmlContent)
        {
            XmlFileFields xff = new XmlFileFields();
            xff.LoadXml(xmlContent);

            return xff;
        }

        internal static XmlFileFields GetXmlFileFields(string fileContent)
        {
            XmlFileFields xff = new XmlFileFields();
            xff.Load(fileContent);

            return xff;
        }

        /// <summary>
        /// Creates an element in the parent's namespace with an empty text child, so IsLeaf is true
        /// and Value can be written. The element belongs to the document but is not inserted; a
        /// caller attaches it with AppendChild or InsertChild.
        /// </summary>
        public XmlNodeViewModel CreateLeafNode(string name, XmlNodeViewModel parent)
        {
            XmlNode node = xmlDocument.CreateNode(XmlNodeType.Element, name, parent.NamespaceURI);
            node.AppendChild(xmlDocument.CreateNode(XmlNodeType.Text, null, null));

            return CreateNode(node, parent);
        }

        /// <summary>
        /// Makes a detached copy of a leaf: a new element with the same name and namespace plus an
        /// empty text child. CopyFrom then writes source.Value into that text. Child elements of
        /// the source are not copied.
        /// </summary>
        public XmlNodeViewModel CreateLeafNode(XmlNodeViewModel source)
        {
            XmlNode node = xmlDocument.CreateNode(XmlNodeType.Element, source.Name, source.NamespaceURI);
            node.AppendChild(xmlDocument.CreateNode(XmlNodeType.Text, null, null));

            XmlNodeViewModel viewModel = new XmlNodeViewModel(node, source.Document, source.Parent);

            viewModel.CopyFrom(source);

            return viewModel;
        }

        /// <summary>
        /// No text child is added, so the copy is not a leaf and CopyFrom's Value assignment has no
        /// effect on it.
        /// </summary>
        public XmlNodeViewModel CreateNode(XmlNodeViewModel source)
        {
            XmlNode node = xmlDocument.CreateNode(XmlNodeType.Element, source.Name, source.NamespaceURI);

            XmlNodeViewModel viewModel = new XmlNodeViewModel(node, source.Document, source.Parent);

            viewModel.CopyFrom(source);

            return viewModel;
        }

        /// <summary>
        /// Unlike CreateLeafNode, the element has no text child, so it starts as a non-leaf; it is
        /// also left detached.
        /// </summary>
        public XmlNodeViewModel CreateNode(string name, XmlNodeViewModel parent)
        {
            // Only the root is in the format's namespace; the elements under it are in none.
            XmlNode node = xmlDocument.CreateNode(XmlNodeType.Element, name, parent.Parent == null ? null : parent.NamespaceURI);
            return CreateNode(node, parent);
        }

        internal XmlNodeViewModel CreateNode(XmlNode xmlNode, XmlNodeViewModel parent)
        {
            // The constructor builds the whole subtree below this node recursively before this
            // method continues.
            XmlNodeViewModel viewModel = new XmlNodeViewModel(xmlNode, this, parent);

            viewModel.ImageSource = @"/VxDocEditorLibrary;component/Images/ComplexNodeType.png";

            // The summary is built only after the children exist, because BuildSummary reads their
            // values.
            if (viewModel.IsComplexType)
            {
                viewModel.BuildSummary();
            }

            return viewModel;
        }

        /// <summary>
        /// Takes the first element in the summary template that has the node's name. For each child
        /// of that element, it finds the first child view model with the same name and appends its
        /// DescrizioneBreve attribute and value, each followed by two spaces. For example, a
        /// template with children X (DescrizioneBreve "x") and Y ("y") and child values "1" and "2"
        /// gives "x  1  y  2  ".
        /// </summary>
        internal string BuildSummary(XmlNodeViewModel nodeViewModel)
        {
            if (xmlSummary != null)
            {
                XmlNodeList xmlNodeList = xmlSummary.GetElementsByTagName(nodeViewModel.Name);

                string summary = string.Empty;

                if (xmlNodeList.Count > 0)
                {
                    foreach(XmlNode xmlNode in xmlNodeList[0].ChildNodes)
                    {
                        XmlNodeViewModel matchedViewModel = nodeViewModel.Children.Where(p => p.Name == xmlNode.Name).FirstOrDefault();

                        if (matchedViewModel != null)
                        {
                            summary = summary + xmlNode.Attributes["DescrizioneBreve"].Value + "  " + matchedViewModel.Value + "  ";
                        }
                    }
                }

                return summary;
            }

            return string.Empty;
        }

        public XmlNodeViewModel SelectedNode
        {
            get
            {
                return selectedNode;
            }
            set
            {
                // Assigning the current node again raises nothing.
                if (selectedNode != value)
                {
                    selectedNode = value;
                    OnPropertyChanged(() => SelectedNode);

                    OnSelectedNodeChanged(selectedNode);
                }
            }
        }

        //---------------------------------------------------------------------------------------
        // OnSelectedNodeChanged
        // ------------------------------------------------------------------------------------
        // 
        // DESCRIZIONE:
        // Solleva l'evento change per la selezione di un nodo in UI
        //
        // PARAMETRI:
        // xmlNodeViewModel: Nodo selezionato
        //
        //---------------------------------------------------------------------------------------
        #region << OnSelectedNodeChanged >>
        private void OnSelectedNodeChanged(XmlNodeViewModel xmlNodeViewModel)
        {
            // Copies the delegate to a local before invoking it.
            var handler = SelectedNodeChanged;
            if (null != handler) handler(this, new SelectedNodeChangedEventArgs(xmlNodeViewModel));
        }
        #endregion << OnSelectedNodeChanged >>

        public void ValidateXml()
        {
            // Validate comes first because it clears the list; the schema messages are appended
            // after it.
            this.Validate();

            if (this.XsdValidator != null)
            {
                // Validates the current serialized content, so unsaved edits are included.
                this.XsdValidator.ValidateXml(this.XmlContent);
                this.validationMessages.AddRange(this.XsdValidator.ValidationMessages);
            }
        }

        public void SaveXml()
        {
            // Writes to the path given to LoadXml and replaces the file's contents.
            xmlDocument.Save(FileName);
        }

        internal void RemoveSelectedNode()
        {
            // The root has no parent, so it cannot be removed this way.
            if (this.SelectedNode != null && this.SelectedNode.Parent != null)
            {
                XmlNodeViewModel parent = this.SelectedNode.Parent;
                this.SelectedNode.Parent.RemoveChild(this.SelectedNode);
                // The parent's summary quotes its children's values, so it is rebuilt after the
                // removal.
                parent.BuildSummary();
            }
        }
        internal void ViewWithStylesheet()
        {
            ViewWithStylesheet(this.xslUri);
        }

        internal void ViewWithAssosoftwareStylesheet()
        {
            ViewWithStylesheet(this.assosoftwareXslUri);
        }

        /// <summary>
        /// Transforms the current in-memory content, not the file on disk. The output is written to
        /// a fixed relative file name, which resolves against the working directory and is
        /// overwritten on each call, and that file is then passed to Process.Start.
        /// </summary>
        internal void ViewWithStylesheet(string stylesheetUri)
        {
            using(XmlReader xmlReader = XmlReader.Create(new StringReader(this.XmlContent)))
            {
                using (UTF8StringWriter writer = new UTF8StringWriter())
                {
                    XmlWriterSettings settings = new XmlWriterSettings();
                    settings.Encoding = Encoding.UTF8;

                    using (XmlWriter xmlWriter = XmlWriter.Create(writer, settings))
                    {

                        XslCompiledTransform xslTransform = new XslCompiledTransform();
                        xslTransform.Load(stylesheetUri);
                        xslTransform.Transform(xmlReader, xmlWriter);

                        File.WriteAllText("StylesheetInvoiceView.html", writer.ToString(), Encoding.UTF8);
                        Process.Start("StylesheetInvoiceView.html");

                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Repeated calls with the same pattern step through the matches in document order and wrap
        /// around. A match is a descendant whose name or summary contains the pattern (ignoring
        /// case) or whose ID starts with it. For example, with matches A, B and C, calls select A,
        /// B, C, then A again. A different pattern restarts from the first match. The root itself
        /// is never matched, because GetDescendants skips it.
        /// </summary>
        internal void SearchNode(string pattern)
        {
            if (this.foundNodes == null)
                this.foundNodes = new List<XmlNodeViewModel>();
            else
            {
                if (pattern != this.lastPattern)
                    this.foundNodes.Clear();
            }

            this.lastPattern = pattern;

            XmlNodeViewModel lastFoundNode = this.foundNodes.LastOrDefault();

            XmlNodeViewModel nextNode = this.RootNode.GetDescendants()
                .Where(node => (node.Name.ToLower().Contains(pattern.ToLower()) || (node.ID != null && node.ID.StartsWith(pattern)) || (node.Summary != null ? node.Summary.ToLower().Contains(pattern.ToLower()) : false))
                    && (this.foundNodes.Where(p=> p == node).Count() <= 0 && node != lastFoundNode))
                .FirstOrDefault();

            // Every match has already been returned, so the list is cleared and the search
            // restarts at the first match.
            if (nextNode == null)
            {
                this.foundNodes.Clear();
                nextNode = this.RootNode.GetDescendants().Where(node => node.Name.ToLower().Contains(pattern.ToLower()) || (node.ID != null && node.ID.StartsWith(pattern)) || (node.Summary != null ? node.Summary.ToLower().Contains(pattern.ToLower()) : false)).FirstOrDefault();
            }

            if (nextNode != null)
            {
                this.foundNodes.Add(nextNode);

                XmlNodeViewModel pa = nextNode.Parent;
                while(pa != null)
                {
                    // Expands every ancestor up to the root so that the selected node is reachable
                    // in the tree.
                    pa.IsExpanded = true;
                    pa = pa.Parent;
                }

                nextNode.IsSelected = true;
            }
        }

        internal XsdElement FindNodeElement(XmlNodeViewModel xmlNodeViewModel)
        {
            if (this.XsdDocument != null)
                return this.XsdDocument.FindNodeElement(xmlNodeViewModel);

            return null;
        }

        internal bool HasValidationMessages()
        {
            return this.ValidationMessages.Count() > 0;
        }

        internal string RetrieveAllValidationMessages()
        {
            string messages = string.Empty;

            // Every message, including the last one, is followed by a newline.
            foreach (string s in this.ValidationMessages)
                messages = messages + s + "\n";

            return messages;
        }

        /// <summary>
        /// Scans every element with the node's name in the additional-info document and takes the
        /// first one that has an ID attribute and is accepted. A root node, or one whose parent has
        /// no ID, accepts the first such element. Otherwise the candidate's ID must start with the
        /// parent's ID and be longer than it: with parent ID "2.1", the candidate "1.1.1" is
        /// skipped and "2.1.3" is taken. This works because a node's constructor calls this method
        /// before it builds its children.
        /// </summary>
        internal void FillWithAdditionalInfo(XmlNodeViewModel xmlNodeViewModel)
        {
            if (this.xmlAdditionalInfo != null)
            {
                XmlNodeList xmlNodeList = xmlAdditionalInfo.GetElementsByTagName(xmlNodeViewModel.Name);

                if (xmlNodeList.Count > 0)
                {
                    foreach (XmlNode xmlNode in xmlNodeList)
                    {
                        bool match = false;

                        if (xmlNode.Attributes["ID"] != null)
                        {
                            if (xmlNodeViewModel.Parent == null || xmlNodeViewModel.Parent.ID == null)
                            {
                                match = true;
                            }
                            else
                            {
                                if (
                                    (xmlNode.Attributes["ID"].Value.Length > xmlNodeViewModel.Parent.ID.Length) &&
                                    (xmlNode.Attributes["ID"].Value.Substring(0, xmlNodeViewModel.Parent.ID.Length) == xmlNodeViewModel.Parent.ID)
                                    )
                                {
                                    match = true;
                                }
                            }

                            if (match)
                            {
                                xmlNodeViewModel.ID = xmlNode.Attributes["ID"].Value;
                                xmlNodeViewModel.FunctionalDescription = xmlNode.Attributes["DescrizioneFunzionale"].Value;
                                return;
                            }
                        }
                    }
                }
            }
        }
    }
}
