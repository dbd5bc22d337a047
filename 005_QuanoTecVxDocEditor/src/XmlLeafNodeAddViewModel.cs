/*
 * Drives a dialog that adds new content under the document's selected node, using a template
 * node's LeavesToInsert as the fields the user fills in. Ok then builds one of three results: a
 * lone leaf, a container holding the filled leaves, or an empty container. It inserts that result
 * into SelectedNode, expands it, rebuilds the relevant summary and refreshes the document's
 * parent. The attach command loads a file into one leaf and, for FatturaPA documents, fills in its
 * name and format siblings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.IO;
using Microsoft.Win32;

namespace QuanoTec.VxDocEditor
{
    internal class XmlLeafNodeAddViewModel : BaseViewModel
    {
        /// <summary>
        /// Template node; its name, document and LeavesToInsert define what the dialog offers and
        /// where Ok inserts.
        /// </summary>
        private XmlNodeViewModel node;
        /// <summary>
        /// Built on the first read of Leaves and kept afterwards; Ok reads this field directly, so
        /// Leaves must have been read before Ok runs.
        /// </summary>
        private List<XmlNodeViewModel> leaves;

        public XmlLeafNodeAddViewModel(XmlNodeViewModel node)
        {
            this.node = node;
        }

        public string Title
        {
            get
            {
                return this.node.Name;
            }
        }

        public IEnumerable<XmlNodeViewModel> Leaves
        {
            get
            {
                if (this.leaves == null)
                {
                    // A single snapshot is kept so that values typed into the listed items survive
                    // later reads of Leaves.
                    this.leaves = new List<XmlNodeViewModel>(this.node.LeavesToInsert);
                }
                return this.leaves;
            }
        }

        /// <summary>
        /// Fills the name and format siblings from the attached path, for example
        /// "C:\docs\invoice.pdf" gives "invoice.pdf" and "pdf". Removing the first character drops
        /// the leading dot. A path with no extension leaves the format untouched. The node argument
        /// is only used to reach its document.
        /// </summary>
        private void SuggestBrothersValues(XmlNodeViewModel node, string file) 
        {
            if (node.Document.IsFatturaPA)
            {
                XmlNodeViewModel brother = this.Leaves.Where(p => p.Name == XmlFileFields.NodeName_NomeAttachment).FirstOrDefault();
                brother.Value = Path.GetFileName(file);

                brother = this.Leaves.Where(p => p.Name == XmlFileFields.NodeName_FormatoAttachment).FirstOrDefault();
                string extension = Path.GetExtension(file);
                if (!string.IsNullOrEmpty(extension))
                {
                    brother.Value = extension.Remove(0, 1);
                }
            }
        }

        #region "Ok Command"

        private ICommand _okCommand;

        public ICommand OkCommand
        {
            get
            {
                if (_okCommand == null)
                {
                    // CanOk is always true, so the button stays enabled, and an empty entry is
                    // handled inside Ok by inserting nothing.
                    _okCommand = new RelayCommand(param => this.Ok(), param => this.CanOk);
                }
                return _okCommand;
            }
        }

        private bool CanOk
        {
            get
            {
                return true;
            }
        }

        private void Ok()
        {
            bool created = false;
            XmlNodeViewModel newElement = null;
            if (this.leaves.Count == 1)
            {
                // if the single element has the name of the current element, i'm doing a simple A element, B element
                // so there should be no need to create a simple container
                if (this.leaves[0].Name == this.node.Name)
                {
                    // An empty value inserts nothing and leaves created false, so no expansion,
                    // summary rebuild or refresh happens.
                    if (!string.IsNullOrEmpty(this.leaves[0].Value))
                    {
                        newElement = this.node.Document.CreateLeafNode(this.leaves[0]);
                        this.node.Document.SelectedNode.InsertChild(newElement);
                        created = true;
                    }
                }
                // if the current element is not a simple A element, B element
                // create the A container element and add the B element(s)
                else
                {
                    if (!string.IsNullOrEmpty(this.leaves[0].Value))
                    {
                        // The container is built from the template node, and the single filled
                        // leaf becomes its only child.
                        newElement = this.node.Document.CreateNode(this.node);
                        XmlNodeViewModel child = newElement.Document.CreateLeafNode(this.leaves[0]);
                        newElement.AppendChild(child);
                        this.node.Document.SelectedNode.InsertChild(newElement);
                        created = true;
                    }
                }
            }
            else
            {
                bool dataEntered = false;

                // container element
                newElement = this.node.Document.CreateNode(this.node);

                // create a list of valid elements and add them
                XmlNodeViewModel child = null;
                foreach (XmlNodeViewModel element in this.leaves)
                {
                    // Empty leaves are skipped, so three leaves with two filled give a container
                    // holding two children.
                    if (!string.IsNullOrEmpty(element.Value))
                    {
                        child = element.Document.CreateLeafNode(element);
                        newElement.AppendChild(child);
                        dataEntered = true;
                    }
                }

                // if leaf aren't empties, add the container element to equal parent
                if (dataEntered)
                {
                    // Zero leaves insert the container empty, but leaves that are all left empty
                    // insert nothing.
                    this.node.Document.SelectedNode.InsertChild(newElement);
                    created = true;
                }
                // or, if are there is no leaf, it's ok to create the empty element
                else if (this.leaves.Count == 0)
                {
                    this.node.Document.SelectedNode.InsertChild(newElement);
                    created = true;
                }
            }

            if (created)
            {
                // The selected node is expanded so the new child shows. A complex new element
                // builds its own summary; otherwise the selected node rebuilds its summary to
                // include the new leaf.
                this.node.Document.SelectedNode.IsExpanded = true;
                if (newElement.IsComplexType)
                {
                    newElement.BuildSummary();
                }
                else
                {
                    this.node.Document.SelectedNode.BuildSummary();
                }
                this.node.Document.Parent.Refresh();
            }
        }

        #endregion

        #region "Attach File Command"

        private ICommand _attachFileCommand;

        public ICommand AttachFileCommand
        {
            get
            {
                if (_attachFileCommand == null)
                {
                    // The command parameter is expected to be the name of the leaf that receives
                    // the file.
                    _attachFileCommand = new RelayCommand(param => this.AttachFile(param), param => this.CanAttachFile);
                }
                return _attachFileCommand;
            }
        }

        private bool CanAttachFile
        {
            get
            {
                return true;
            }
        }

        private void AttachFile(object param)
        {
            // A non-string parameter gives a null name, which matches no leaf, so nothing happens.
            string name = param as string;

            XmlNodeViewModel xmlNode = this.Leaves.Where(p => p.Name == name).FirstOrDefault();
            if (xmlNode != null)
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                // The dialog opens in the user's Documents folder and lists every file.
                openFileDialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
                openFileDialog.Filter = "All files (*.*)|*.*";
                bool? dialogResult = openFileDialog.ShowDialog();
                // ShowDialog returns a nullable bool; only an explicit true, meaning the user
                // confirmed, goes on.
                if (dialogResult == true)
                {
                    string fileName = openFileDialog.FileName;
                    xmlNode.AttachFile(fileName);

                    // The leaf takes the file first; its siblings are then filled from the same
                    // path.
                    this.SuggestBrothersValues(xmlNode, fileName);
                }
            }
        }

        #endregion
    }
}
