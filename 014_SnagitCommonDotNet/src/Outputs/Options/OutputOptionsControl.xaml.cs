using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;

using static ObsaDex.DependencyInjection.Dependency;

namespace SnagitCommonDotNet.Outputs.Options
{
    /// <summary>Interaction logic for OutputOptionsControl.xaml.</summary>
    public partial class OutputOptionsControl
    {
        #region Public Constructors
        public OutputOptionsControl()
        {
            // Get the first one that's created globally, and attach it so we're all sharing the same output data.
            DataContext = DependencyContainer.Resolve<IOutputManager>().ViewModel;

            InitializeComponent();
            IsVisibleChanged += OnIsVisibleChanged;
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            IsVisibleChanged -= OnIsVisibleChanged;
            var vm = (OutputsViewModel)DataContext;
            if (vm.CheckForOutputUpdates.CanExecute(null))
            {
                vm.CheckForOutputUpdates.Execute(null);
            }
        }
        #endregion Public Constructors
    }
}
