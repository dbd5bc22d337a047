/*
 * Holds the IXmlNodeAction objects offered for one node and exposes a command that runs the
 * selected action. XmlNodeViewModel.LoadActions fills the list through AddAction. The command can
 * execute only while an action is selected and that action reports IsEnabled.
 */
using System.Collections.Generic;
using System.Windows.Input;

namespace QuanoTec.VxDocEditor
{
    class XmlNodeActionsViewModel : BaseViewModel
    {
        XmlNodeViewModel node;

        List<IXmlNodeAction> actions;

        public XmlNodeActionsViewModel(XmlNodeViewModel node)
        {
            this.node = node;
            this.actions = new List<IXmlNodeAction>();
        }

        public IEnumerable<IXmlNodeAction> Actions
        {
            get
            {
                return this.actions;
            }
        }

        IXmlNodeAction selectedAction;

        public IXmlNodeAction SelectedAction
        {
            get
            {
                return selectedAction;
            }
            set
            {
                // Raises no change notification.
                selectedAction = value;
            }
        }

        public void AddAction(IXmlNodeAction xmlNodeAction)
        {
            this.actions.Add(xmlNodeAction);
        }

        ICommand _executeActionCommand;
        public ICommand ExecuteActionCommand
        {
            get
            {
                if (_executeActionCommand == null)
                    _executeActionCommand = new RelayCommand(param => this.AddXmlNode(param), param => this.CanAddXmlNode);

                return _executeActionCommand;
            }
        }

        bool CanAddXmlNode
        {
            get
            {
                // False while no action has been selected.
                return this.SelectedAction != null && this.SelectedAction.IsEnabled;
            }
        }

        private void AddXmlNode(object param)
        {
            // The command parameter is ignored; all the work is done by the selected action.
            this.SelectedAction.Execute();
        }
    }
}
