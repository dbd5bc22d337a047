/*
 * Represents one entry in a node's action list for adding a schema node, and forwards its display
 * data to that node view model. Execute either opens the leaf value input pane, or inserts a newly
 * created node under the document's current selection and refreshes the panes.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Linq;

namespace QuanoTec.VxDocEditor
{
    class XmlNodeAddAction : IXmlNodeAction
    {
        XmlNodeViewModel node;

        public XmlNodeAddAction(XmlNodeViewModel node)
        {
            this.node = node;
            this.IsEnabled = true;
            IsVisible = true;
        }

        public string Description { get { return node.Name; } }

        public string ID { get { return node.ID; } }

        /// <summary>
        /// Shows the schema occurrence range, e.g. MinOccurs 1 and an unbounded MaxOccurs, which the
        /// schema reader stores as decimal.MaxValue, give "&lt;1.n&gt;".
        /// </summary>
        public string Occurrance
        {
            get
            {
                return
                    "<" +
                    node.Element.MinOccurs +
                    "." +
                    (node.Element.MaxOccurs == decimal.MaxValue ? "n" : node.Element.MaxOccurs.ToString()) + ">";
            }
        }

        public bool IsEnabled { get; set; }

        public bool IsVisible { get; set; }

        /// <summary>
        /// Disabled entries are drawn light grey and enabled ones transparent.
        /// </summary>
        public Brush BackgroundColor
        {
            get
            {
                if (IsEnabled)
                { return Brushes.Transparent; }
                else
                { return Brushes.LightGray; }
            }
        }


        public Brush BorderBackgroundColor
        {
            get { return node.BorderBackgroundColor; }
        }

        public bool IsComplexType
        {
            get { return node.IsComplexType; }
        }

        public string ImageSource
        {
            get { return node.ImageSource; }
        }

        public string FunctionalDescription
        {
            get { return node.FunctionalDescription; }
        }


        public void Execute()
        {
            // When the node has leaves to fill in, the add pane is shown and nothing is inserted
            // here.
            if (node.LeavesToInsert.Count() > 0)
            {
                node.Document.Parent.InputLeafNodeValuesArea = node.XmlLeafNodeAddViewModel;
                return;
            }

            XmlNodeViewModel newNode = node.Document.CreateNode(node);

            // The new node goes under the currently selected node, not under the node this action
            // was built from. Expanding it and then refreshing shows the child and rebuilds the
            // actions for the selection.
            node.Document.SelectedNode.InsertChild(newNode);
            node.Document.SelectedNode.IsExpanded = true;
            node.Document.Parent.Refresh();
        }
    }
}
