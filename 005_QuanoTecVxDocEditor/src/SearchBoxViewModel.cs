/*
 * Backs a search box by holding the typed pattern and exposing a command that forwards it to the
 * editor view model. That view model must be attached through SetDocEditorViewModel before
 * searches have any effect, and an empty pattern is ignored.
 */
using System.Windows.Input;

namespace QuanoTec.VxDocEditor
{
    public class SearchBoxViewModel : BaseViewModel
    {
        XmlDocEditorViewModel xmlDocEditorViewModel;

        string pattern;
        public string Pattern
        {
            get { return this.pattern; }
            set
            {
                // Notifies only on a real change, so assigning the same text again raises no
                // PropertyChanged.
                if (this.pattern != value)
                {
                    this.pattern = value;
                    this.OnPropertyChanged(() => this.Pattern);
                }
            }
        }

        private ICommand _searchNodeCommand;


        public ICommand SearchNodeCommand
        {
            get
            {
                // The command is created on first access and cached. Its can-execute check always
                // returns true, so the command is never disabled.
                if (_searchNodeCommand == null)
                    _searchNodeCommand = new RelayCommand(param => this.SearchNode(), param => this.CanSearchNode);

                return _searchNodeCommand;
            }
        }

        private bool CanSearchNode
        {
            get
            {
                return true;
            }
        }

        private void SearchNode()
        {
            if (this.xmlDocEditorViewModel != null
                && !string.IsNullOrEmpty(Pattern))
            {
                this.xmlDocEditorViewModel.SearchNode(Pattern);
            }
        }

        internal void SetDocEditorViewModel(XmlDocEditorViewModel xmlDocEditorViewModel)
        {
            this.xmlDocEditorViewModel = xmlDocEditorViewModel;
        }
    }
}
