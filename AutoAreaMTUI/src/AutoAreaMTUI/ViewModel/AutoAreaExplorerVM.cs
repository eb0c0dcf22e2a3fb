/*
 * View model behind the AutoArea explorer pane. It exposes the TreeEntity collection the tree
 * binds to, the selected entity and a project name. UpdateAtViewChange rebuilds the collection
 * from UpdateTreeSource and raises a change notification for it, so bindings pick up the replaced
 * collection rather than edits to the old one.
 */
using AutoAreaMTUI.Model;
using ShareAppData;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;

namespace AutoAreaMTUI.ViewModel
{
    public class AutoAreaExplorerVM : ViewModelBase
    {
        private ObservableCollection<TreeEntity> _aAreaProjectsSource;
        private ObservableCollection<AATreeItemVM> _treeVM;

        private AATreeItemVM _selectedTreeItem;
        private string _projectName;
        private TreeEntity _selectedTreeEntity;
        private RelayCommand _exampleCommand;

        public ObservableCollection<TreeEntity> AAreaProjectsSource
        {
            get { return _aAreaProjectsSource; }
            set { _aAreaProjectsSource = value; }
        }
        public ObservableCollection<AATreeItemVM> treeVM { get { return _treeVM; } set { _treeVM = value; } }
        public AutoAreaExplorerVM()
        {            
        }
        private void InitTreeView()
        {
            AAreaProjectsSource = UpdateTreeSource();
            OnPropChange(nameof(AAreaProjectsSource));
        }

        public AATreeItemVM SelectedTreeItem
        {
            get { return _selectedTreeItem; }
            set { _selectedTreeItem = value; }
        }
        public string ProjectName { get { return _projectName; } set { _projectName = value; } }
        /// <summary>
        /// Only this setter raises a notification itself; AAreaProjectsSource is announced by its
        /// callers, and the other properties are plain fields.
        /// </summary>
        public TreeEntity SelectedTreeEntity { get { return _selectedTreeEntity; } set { _selectedTreeEntity = value; OnPropChange(nameof(SelectedTreeEntity)); } }

        /// <summary>
        /// Both the rebuild and its notification run inside DispatchService.Invoke. An exception
        /// from that call is caught and shown in a message box instead of reaching the caller.
        /// </summary>
        public void UpdateAtViewChange()
        {
            try
            {
                DispatchService.Invoke(() => {
                    AAreaProjectsSource = UpdateTreeSource();
                    OnPropChange(nameof(AAreaProjectsSource));
                });
            }
            catch(Exception e)
            {
                MessageBox.Show("fail: \n" + e.Message);
            }
        }

        public ICommand ExampleCommand
        {
            get
            {
                // Created once on first access; the command parameter is ignored and CanExecute
                // always returns true.
                if (_exampleCommand == null)
                {
                    _exampleCommand = new RelayCommand(
                        (param) => ExampleExecute(),
                        (param) => CanExampleExecute());
                }

                return _exampleCommand;
            }
        }

        private void ExampleExecute()
        {

        }

        private bool CanExampleExecute()
        {
            return true;
        }
    }
}
