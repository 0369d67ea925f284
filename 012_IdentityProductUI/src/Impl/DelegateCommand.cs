/*
 * An ICommand that runs a supplied action and can always execute. After each run it raises
 * CommandExecuted, so listeners learn that the command ran.
 */
using System;
using System.Windows.Input;

namespace Identity.Product.UI.Impl
{
    internal class DelegateCommand : ICommand
    {
        private readonly Action<Object> _delegate;

        public DelegateCommand(Action<Object> action)
        {
            _delegate = action;
        }

        #region ICommand Members

        public bool CanExecute(Object parameter)
        {
            return true;
        }

        /// <summary>
        /// Handlers are dropped because CanExecute never changes, so there is nothing to signal.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { }
            remove { }
        }

        public event EventHandler CommandExecuted;

        public void Execute(Object parameter)
        {
            _delegate?.Invoke(parameter);
            // Raised even when no action was supplied.
            CommandExecuted?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
