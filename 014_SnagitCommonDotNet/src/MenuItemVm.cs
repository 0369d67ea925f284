using System.Collections.ObjectModel;
using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet
{
    /// <summary>
    /// View-model for a standard menu item.
    /// If Children is not empty then this menu item will display as a submenu.
    /// </summary>
    public class MenuItemVm : ViewModelBase
    {
        #region Private Fields

        private string _text;
        private ICommand _command;
        private bool _isChecked;
        private ObservableCollection<MenuItemVm> _children = new ObservableCollection<MenuItemVm>();
        private object _commandParameter;
        private ICommand _submenuOpenedCommand;
        private object _icon;

        private string _uid; // Uid is useful to DreamTester or other automated testing.
        #endregion Private Fields

        #region Public interface

        /// <summary>
        /// If Children is not empty then this menu item will display as a submenu.
        /// </summary>
        public ObservableCollection<MenuItemVm> Children
        {
            get { return _children; }
            set
            {
                SetProperty(ref _children, value);
            }
        }
        #endregion Public interface

        #region Public Properties
        public string Text
        {
            get { return _text; }
            set
            {
                SetProperty(ref _text, value);
            }
        }

        public ICommand Command
        {
            get { return _command; }
            set
            {
                SetProperty(ref _command, value);
            }
        }

        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                SetProperty(ref _isChecked, value);
            }
        }


        public object CommandParameter
        {
            get { return _commandParameter; }
            set
            {
                SetProperty(ref _commandParameter, value);
            }
        }

        public ICommand SubmenuOpenedCommand
        {
            get { return _submenuOpenedCommand; }
            set
            {
                SetProperty(ref _submenuOpenedCommand, value);
            }
        }

        #region Optional things for the View to bind to

        public object Icon
        {
            get { return _icon; }
            set
            {
                SetProperty(ref _icon, value);
            }
        }

        /// <summary>
        /// Uid is useful to DreamTester or other automated testing.
        /// </summary>
        public string Uid
        {
            get => _uid;
            set
            {
                SetProperty(ref _uid, value);
            }
        }

        #endregion Optional things for the View to bind to
        #endregion Public Properties
    }
}
