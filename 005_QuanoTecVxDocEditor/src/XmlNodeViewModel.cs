/*
 * Wraps one XmlNode as an item of the editor tree and pairs it with its schema element, which it
 * looks up through the owning XmlDocumentViewModel. The constructor resolves that element, takes
 * ID and description from the additional-info data, and then builds a child view model for each
 * child element through Document.CreateNode. A whole subtree is therefore built from one call.
 * AppendChild, InsertChild, RemoveChild and the Value setter change the XmlNode and the children
 * collection together. The schema element drives colours, attachment handling and the add actions
 * offered for the node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Linq.Expressions;
using System.Collections.ObjectModel;
using System.Windows.Media;
using System.IO;

namespace QuanoTec.VxDocEditor
{
    public class XmlNodeViewModel : BaseViewModel
    {
        #region << Estensioni dati tree >>
        /// <summary>
        /// Every edit made through this class is written to this node, so the owning document's
        /// InnerXml reflects it.
        /// </summary>
        XmlNode xmlNode;

        /// <summary>
        /// Null until BuildSummary has run for this node.
        /// </summary>
        string summary;

        /// <summary>
        /// Holds element children only, kept in the same order as the element children of xmlNode.
        /// </summary>
        ObservableCollection<XmlNodeViewModel> children;
        XmlLeafNodeAddViewModel xmlLeafNodeAddViewModel;
        XmlLeafNodeModifyViewModel xmlLeafNodeModifyViewModel;
        #endregion << Estensioni dati tree >>
        
        //---------------------------------------------------------------------------------------
        // XmlNodeViewModel
        // ------------------------------------------------------------------------------------
        // 
        // DESCRIZIONE:
        // Costruttore della classe
        //
        // PARAMETRI:
        // xmlNode: Nodo XML corrente
        // xmlDocumentViewModel: Documento XML root
        // parent: Nodo padre
        //
        //---------------------------------------------------------------------------------------
        #region << XmlNodeViewModel >>
        public XmlNodeViewModel(XmlNode xmlNode, XmlDocumentViewModel xmlDocumentViewModel, XmlNodeViewModel parent)
        {
            // Parent and Document are set first because LoadXsdInfo and FillWithAdditionalInfo
            // read them. This node's ID is assigned before its children are built, and each
            // child's ID match depends on it.
            this.xmlNode = xmlNode;
            this.Document = xmlDocumentViewModel;
            this.Parent = parent;
      
            LoadXsdInfo();
            this.Document.FillWithAdditionalInfo(this);

            children = new ObservableCollection<XmlNodeViewModel>();

            // Text, comment and other non-element children get no view model.
            foreach (XmlNode child in xmlNode.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element)
                {
                    XmlNodeViewModel childViewModel = this.Document.CreateNode(child, this);
                    children.Add(childViewModel);
                }
            }
        }
        #endregion << XmlNodeViewModel >>

        internal XsdElement Element
        {
            get;
            private set;
        }

        public string ElementType
        {
            get
            {
                if (this.Element != null)
                    return Element.Type;

                return null;
            }
        }

        public bool IsRoot
        {
            get
            {
                return Parent == null;
            }
        }

        public XmlDocumentViewModel Document
        {
            get;
            private set;
        }

        public string Summary
        {
            get
            {
                return summary;
            }
            private set
            {
                this.summary = value;
                OnPropertyChanged(() => Summary);
            }
        }

        public bool IsMultipleOccurance
        {
            get
            {
                // Also true when the node has no schema element, so unknown nodes are treated as
                // repeatable.
                return Element == null || Element.MaxOccurs > decimal.One;
            }
        }

        public bool IsLeaf
        {
            get
            {
                bool isLeaf = false;

                // Only the first child is checked: an element with no children is not a leaf, and
                // one that starts with a CDATA section is not one either. CreateLeafNode adds an
                // empty text child for this reason.
                if (xmlNode.FirstChild != null)
                {
                    if (xmlNode.FirstChild.NodeType == XmlNodeType.Text)
                    {
                        isLeaf = true;
                    }
                }

                return isLeaf;
            }
        }

        public bool IsComplexType
        {
            get
            {
                return Element != null && Element.IsComplexType;
            }
        }

        public string Name
        {
            get
            {
                return xmlNode.Name;
            }
        }

        public string Prefix
        {
            get
            {
                return this.xmlNode.Prefix;
            }
        }

        public string NameWithoutPrefix
        {
            get
            {
                // For example, "p:FatturaElettronica" with prefix "p" gives "FatturaElettronica".
                // An unprefixed name contains no ":" to replace, so it is returned unchanged.
                if (this.xmlNode.Prefix != null && this.xmlNode.Name != null)
                    return this.xmlNode.Name.Replace(this.xmlNode.Prefix + ":", "");
                else
                    return this.xmlNode.Name;
            }
        }

        public string Value
        {
            get
            {
                // Non-leaf nodes have no value to report.
                if (IsLeaf)
                {
                    return xmlNode.FirstChild.Value;
                }

                return null;
            }
            set
            {
                // Writes to non-leaf nodes are ignored.
                if (IsLeaf)
                {
                    if (xmlNode.FirstChild.Value != value)
                    {
                        xmlNode.FirstChild.Value = value;
                        OnPropertyChanged(() => Value);

                        if (this.Parent != null)
                        {
                            // The parent's summary quotes this value, so it is rebuilt after each
                            // real change.
                            this.Parent.BuildSummary();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Set by FillWithAdditionalInfo or CopyFrom. SearchNode matches against it by prefix, and
        /// children use it to select their own ID.
        /// </summary>
        public string ID
        {
            get;
            set;
        }

        public string FunctionalDescription
        {
            get;
            set;
        }

        public XmlNodeViewModel Parent
        {
            get;
            private set;
        }

        public IEnumerable<XmlNodeViewModel> Children
        {
            get
            {
                return children;
            }
        }

        /// <summary>
        /// Null until LoadActions runs; each later run replaces it.
        /// </summary>
        internal XmlNodeActionsViewModel Actions
        {
            get;
            private set;
        }

        /// <summary>
        /// Every read creates new detached leaf nodes. If this node's element is simple, one node
        /// of its own name is created under Parent. Then one node is created under this node for
        /// each simple-type schema child. The list is empty when there is no schema element.
        /// </summary>
        internal IEnumerable<XmlNodeViewModel> LeavesToInsert
        {
            get
            {
                List<XmlNodeViewModel> lvm = new List<XmlNodeViewModel>();

                if (Element != null)
                {
                    if (!Element.IsComplexType)
                    {
                        XmlNodeViewModel node = Document.CreateLeafNode(Element.Name, this.Parent);

                        lvm.Add(node);
                    }

                    foreach (XsdElement child in Element.Children)
                    {
                        if (!child.IsComplexType)
                        {
                            XmlNodeViewModel node = Document.CreateLeafNode(child.Name, this);

                            lvm.Add(node);
                        }
                    }
                }

                return lvm;
            }
        }

        public IEnumerable<XmlNodeViewModel> Leaves
        {
            get
            {
                // Returns a snapshot list, so later changes to the children are not reflected in
                // it.
                return children.Where(n => n.IsLeaf).ToList<XmlNodeViewModel>();
            }
        }

        internal XmlLeafNodeAddViewModel XmlLeafNodeAddViewModel
        {
            get
            {
                if (xmlLeafNodeAddViewModel == null)
                    xmlLeafNodeAddViewModel = new XmlLeafNodeAddViewModel(this);

                return xmlLeafNodeAddViewModel;
            }
        }

        internal XmlLeafNodeModifyViewModel XmlLeafNodeModifyViewModel
        {
            get
            {
                if (xmlLeafNodeModifyViewModel == null)
                    xmlLeafNodeModifyViewModel = new XmlLeafNodeModifyViewModel(this);

                return xmlLeafNodeModifyViewModel;
            }
        }

        public bool HasChildren
        {
            get
            {
                // Counts element children only.
                return children.Count() > 0;
            }
        }

        bool isSelected;

        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                if (value != isSelected)
                {
                    isSelected = value;
                    OnPropertyChanged(() => IsSelected);
                }
            }
        }

        bool isExpanded;
        public bool IsExpanded
        {
            get
            {
                return isExpanded;
            }
            set
            {
                if (value != isExpanded)
                {
                    isExpanded = value;
                    OnPropertyChanged(() => IsExpanded);
                }
            }
        }

        public bool IsNullable
        {
            get
            {
                // All'occorrenza non c'è la definizione del nodo nell'XSD
                if (Element != null)
                {
                    // A node is required only if MinOccurs is at least one; MinOccurs zero makes
                    // it nullable.
                    if (Element.MinOccurs > decimal.Zero)
                        return false;
                }

                return true;
            }
        }

        public bool IsAlternative
        {
            get
            {
                return Element != null && Element.IsAlternative;
            }
        }

        public bool IsAttachmentType
        {
            get
            {
                // Compares the schema type text exactly.
                if (Element != null && Element.Type == "base64Binary")
                {
                    return true;
                }

                return false;
            }
        }

        public bool HasAttachment
        {
            get
            {
                // A leaf with empty text still counts, because Value is null only for non-leaf
                // nodes.
                return IsAttachmentType && this.Value != null;
            }
        }

        public Brush BorderBackgroundColor
        {
            get
            {
                // Checked in order: alternative (orange), then required (red), then the default
                // colour.
                if (IsAlternative)
                    return Brushes.Orange;

                if (!IsNullable)
                    return Brushes.Red;

                return Brushes.LightSkyBlue;
            }
        }

        string imageSource;
        public string ImageSource
        {
            get
            {
                return imageSource;
            }
            set
            {
                imageSource = value;
                OnPropertyChanged(() => ImageSource);
            }
        }

        public string NamespaceURI
        {
            get
            {
                return xmlNode.NamespaceURI;
            }
        }

        /// <summary>
        /// Creates one add action per schema child, each holding a new detached node built by
        /// Document.CreateNode. An action is disabled when a child of that name already exists and
        /// its MaxOccurs is at most one. For example, an existing child with MaxOccurs 1 disables
        /// its action, while MaxOccurs 2 leaves it enabled however many children exist.
        /// </summary>
        internal void LoadActions()
        {
            this.Actions = new XmlNodeActionsViewModel(this);

            if (Element != null && Element.Children.Count() > 0)
            {
                foreach (XsdElement child in Element.Children)
                {
                    XmlNodeAddAction xmlNodeTypeAction = new XmlNodeAddAction(this.Document.CreateNode(child.Name, this));
                    this.Actions.AddAction(xmlNodeTypeAction);

                    if (this.Children.Where(p => p.Name == child.Name).Count() > 0)
                        if (child.MaxOccurs <= decimal.One)
                            xmlNodeTypeAction.IsEnabled = false;
                }
            }
        }

        public void BuildSummary()
        {
            this.Summary = this.Document.BuildSummary(this);
        }

        //---------------------------------------------------------------------------------------
        // AppendChild
        // ------------------------------------------------------------------------------------
        // 
        // DESCRIZIONE:
        // Aggiunge un nodo figlio in ultima posizione
        //
        // PARAMETRI:
        // child: Nodo da aggiungere
        //
        //---------------------------------------------------------------------------------------
        #region << AppendChild >>
        public void AppendChild(XmlNodeViewModel child)
        {
            // The view-model list, the XML tree and the child's Parent are updated together so
            // that they stay in step.
            children.Add(child);

            xmlNode.AppendChild(child.xmlNode);

            child.Parent = this;
        }
        #endregion << AppendChild >>

        //---------------------------------------------------------------------------------------
        // InsertChild
        // ------------------------------------------------------------------------------------
        // 
        // DESCRIZIONE:
        // Aggiunge un nodo figlio rispettando l'ordine dei nodi così come previsto nel relativo
        // XSD
        //
        // PARAMETRI:
        // child: Nodo da aggiungere
        //
        //---------------------------------------------------------------------------------------
        #region << InsertChild >>
        public void InsertChild(XmlNodeViewModel child)
        {
            // Places the child by its schema Index, its position among the parent element's
            // children. Both the child and the existing children need schema elements. For
            // example, with schema children A(0), B(1), C(2) and D(3), and existing A and D:
            // inserting C goes before D, and inserting another A goes after the last A.
            if (!HasChildren)
            {
                children.Add(child);
                xmlNode.AppendChild(child.xmlNode);
            }
            else
            {
                // A first-position child goes after its last same-named sibling, or else to the
                // front.
                if (child.Element.Index == 0)
                {
                    var matchingNode = children.Where(p => p.Name == child.Name).LastOrDefault();
                    if (matchingNode != null)
                    {
                        children.Insert(children.IndexOf(matchingNode) + 1, child);
                        xmlNode.InsertAfter(child.xmlNode, matchingNode.xmlNode);
                    }
                    else
                    {
                        children.Insert(0, child);
                        xmlNode.InsertBefore(child.xmlNode, xmlNode.FirstChild);
                    }
                }
                else if (child.Element.Index == Element.Children.Count() - 1)
                {
                    children.Add(child);
                    xmlNode.AppendChild(child.xmlNode);
                }
                else if(child.Element.Index != -1)
                {
                    // A repeated element is kept next to the earlier elements of the same name.
                    var matchingNode = children.Where(p => p.Name == child.Name).LastOrDefault();
                    if (matchingNode != null)
                    {
                        children.Insert(children.IndexOf(matchingNode) + 1, child);
                        xmlNode.InsertAfter(child.xmlNode, matchingNode.xmlNode);
                    }
                    else
                    {
                        // Otherwise it goes before the existing child with the smallest higher
                        // index.
                        matchingNode = children.Where(p => p.Element.Index > child.Element.Index).OrderBy(o => o.Element.Index).FirstOrDefault();
                        if (matchingNode != null)
                        {
                            children.Insert(children.IndexOf(matchingNode), child);
                            xmlNode.InsertBefore(child.xmlNode, matchingNode.xmlNode);
                        }
                        else
                        {
                            // Failing that, it goes after the existing child with the largest
                            // lower index.
                            matchingNode = children.Where(p => p.Element.Index < child.Element.Index).OrderBy(o => o.Element.Index).LastOrDefault();
                            if (matchingNode != null)
                            {
                                children.Insert(children.IndexOf(matchingNode) + 1, child);
                                xmlNode.InsertAfter(child.xmlNode, matchingNode.xmlNode);
                            }
                        }
                    }
                }
            }

            child.Parent = this;
        }
        #endregion << InsertChild >>

        private void LoadXsdInfo()
        {
            // Null when no schema has been set.
            Element = Document.FindNodeElement(this);
        }

        //---------------------------------------------------------------------------------------
        // RemoveChild
        // ------------------------------------------------------------------------------------
        // 
        // DESCRIZIONE:
        // Rimuove il nodo figlio
        //
        // PARAMETRI:
        // node: Nodo da rimuovere
        //
        //---------------------------------------------------------------------------------------
        #region << RemoveChild >>
        public void RemoveChild(XmlNodeViewModel node)
        {
            // The XML node and the view model are removed together so that the two trees stay in
            // step.
            xmlNode.RemoveChild(node.xmlNode);
            children.Remove(node);
        }
        #endregion << RemoveChild >>

        internal void CopyFrom(XmlNodeViewModel source)
        {
            // Parent is assigned first because setting Value below can rebuild Parent's summary.
            this.Parent = source.Parent;
            this.Document = source.Document;

            this.ImageSource = source.ImageSource;

            // Has an effect only when this node is a leaf.
            this.Value = source.Value;

            this.Summary = source.Summary;

            this.ID = source.ID;

            this.FunctionalDescription = source.FunctionalDescription;
        }

        internal void AttachFile(string file)
        {
            // Reads the whole file into memory. Base64 adds a third: a 3000000-byte file becomes
            // 4000000 characters, and Validate counts those characters against the attachment
            // limit.
            byte[] data = File.ReadAllBytes(file);
            this.Value = Convert.ToBase64String(data);
        }

        public IEnumerable<XmlNodeViewModel> GetNodeAndDescendants()
        {
            // Enumerates the node and its subtree depth-first, visiting each node before its
            // children, and is evaluated lazily. For example, root R with children A (which has
            // child A1) and B gives R, A, A1, B.
            return new[] { this }.Concat(
                Children.SelectMany(child => child.GetNodeAndDescendants()));
        }

        public IEnumerable<XmlNodeViewModel> GetDescendants()
        {
            // Skips only the first item, which is the node itself.
            return GetNodeAndDescendants().Skip(1);
        }
    }
}
