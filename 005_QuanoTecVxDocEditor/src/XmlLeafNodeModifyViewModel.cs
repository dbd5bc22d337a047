/*
 * Drives a dialog that edits one existing leaf. It exposes the leaf's name, value, description and
 * attachment flags, and writes value edits back to the node, rebuilding the parent's summary. Its
 * attach command replaces the value from a chosen file. Its save command decodes the Base64 value
 * into a file named from the sibling name and format fields.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;

namespace QuanoTec.VxDocEditor
{
    internal class XmlLeafNodeModifyViewModel : BaseViewModel
    {
        private XmlNodeViewModel node;

        public XmlLeafNodeModifyViewModel(XmlNodeViewModel node)
        {
            this.node = node;
        }

        public string Name
        {
            get
            {
                return this.node.Name;
            }
        }

        public string Value
        {
            get
            {
                return this.node.Value;
            }
            set
            {
                // Skipping equal values avoids a summary rebuild when the binding writes back the
                // same text.
                if (this.node.Value != value)
                {
                    this.node.Value = value;
                    // A leaf without a parent has no summary to rebuild.
                    if (this.node.Parent != null)
                    {
                        this.node.Parent.BuildSummary();
                    }
                }
            }
        }

        public Brush BorderBackgroundColor
        { 
            get
            {
                // Non-nullable leaves get a red border, while nullable ones get light sky blue.
                if (!node.IsNullable)
                {
                    return Brushes.Red;
                }
                else
                {
                    return Brushes.LightSkyBlue;
                }
            }
        }

        public string FunctionalDescription
        {
            get
            {
                return this.node.FunctionalDescription;
            }
        }

        public bool IsAttachmentType
        {
            get
            {
                return this.node.IsAttachmentType;
            }
        }

        public bool HasAttachment
        {
            get
            {
                return this.node.HasAttachment;
            }
        }

        #region "Attach File Command"

        private ICommand _attachFileCommand;

        public ICommand AttachFileCommand
        {
            get
            {
                if (_attachFileCommand == null)
                {
                    // The command parameter is ignored; the leaf is always the one this dialog
                    // edits.
                    _attachFileCommand = new RelayCommand(param => this.AttachFile(), param => this.CanAttachFile);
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

        private void AttachFile()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            openFileDialog.Filter = "All files (*.*)|*.*";
            bool? dialogResult = openFileDialog.ShowDialog();
            if (dialogResult == true)
            {
                string fileName = openFileDialog.FileName;
                this.node.AttachFile(fileName);
                // The value changed through the node rather than through the setter, so the change
                // is announced here for the binding to read Value again.
                OnPropertyChanged(() => Value);
            }
        }

        #endregion

        #region "Save Attachment Command"

        private ICommand _saveAttachmentCommand;

        public ICommand SaveAttachmentCommand
        {
            get
            {
                if (_saveAttachmentCommand == null)
                {
                    _saveAttachmentCommand = new RelayCommand(param => this.SaveAttachment(), param => this.CanSaveAttachment);
                }
                return _saveAttachmentCommand;
            }
        }

        private bool CanSaveAttachment
        {
            get
            {
                // This ties the button's enabled state to IsAttachmentType; SaveAttachment checks
                // again because Execute can run without CanExecute.
                return this.IsAttachmentType;
            }
        }

        private void SaveAttachment()
        {
            if (this.IsAttachmentType)
            {
                string fileName = string.Empty;
                // "*" is used when no format sibling exists, which turns the first filter entry
                // into "Files (*.*)".
                string extension = "*";

                // The suggested file name and format come from the sibling fields under the same
                // parent.
                if (this.node.Parent != null)
                {
                    XmlNodeViewModel xmlNode = this.node.Parent.Children.Where(p => p.Name == XmlFileFields.NodeName_NomeAttachment).FirstOrDefault();
                    if (xmlNode != null && !string.IsNullOrEmpty(xmlNode.Value))
                    {
                        fileName = xmlNode.Value;
                    }

                    xmlNode = this.node.Parent.Children.Where(p => p.Name == XmlFileFields.NodeName_FormatoAttachment).FirstOrDefault();
                    if (xmlNode != null && !string.IsNullOrEmpty(xmlNode.Value))
                    {
                        extension = xmlNode.Value;
                    }
                }

                SaveFileDialog saveFileDialog = new SaveFileDialog();
                // For example, the extension "pdf" gives the filter "Files (*.pdf)|*.pdf|All Files
                // (*.*)|*.*".
                saveFileDialog.Filter = "Files (*." + extension + ")|*." + extension + "|All Files (*.*)|*.*";
                saveFileDialog.FileName = fileName;
                saveFileDialog.Title = "Save attachment";
                saveFileDialog.OverwritePrompt = true;
                bool? dialogResult = saveFileDialog.ShowDialog();
                if (dialogResult == true)
                {
                    string saveFileName = saveFileDialog.FileName;
                    // The leaf value is decoded as Base64; text that is not valid Base64 makes
                    // FromBase64String throw a FormatException before any file is created.
                    byte[] data = Convert.FromBase64String(this.node.Value);
                    // File.Create creates the file or truncates an existing one; the overwrite
                    // prompt above is the only guard.
                    BinaryWriter binWriter = new BinaryWriter(File.Create(saveFileName));
                    binWriter.Write(data);
                    binWriter.Close();
                }
            }
        }

        #endregion
    }
}
