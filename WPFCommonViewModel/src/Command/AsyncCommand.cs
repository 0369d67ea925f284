using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;

namespace WPFCommonViewModel.Command
{
    public interface IAsyncCommand : ICommand
    {
        Task ExecuteAsync(object parameter);

        AsyncExecution Execution { get; }
    }

    public sealed class AsyncExecution
    {
        private readonly Task _task;

        public AsyncExecution(Task task)
        {
            _task = task;
        }

        public bool IsRunning => !_task.IsCompleted;
    }

    public class AsyncCommand : IAsyncCommand
    {
        private readonly Func<CancellationToken, Task> _command;
        private event EventHandler _canExecuteChanged;

        public AsyncCommand(Func<CancellationToken, Task> command)
        {
            _command = command ?? throw new ArgumentNullException(nameof(command));
            Execution = new AsyncExecution(Task.FromResult(0));
        }

        public AsyncExecution Execution { get; private set; }

        public event EventHandler CanExecuteChanged
        {
            add { _canExecuteChanged += value; RequerySuggested.Add(value); }
            remove { _canExecuteChanged -= value; RequerySuggested.Remove(value); }
        }

        public bool CanExecute(object parameter) => !Execution.IsRunning;

        public async void Execute(object parameter)
        {
            await ExecuteAsync(parameter);
        }

        public async Task ExecuteAsync(object parameter)
        {
            var task = _command(CancellationToken.None);
            Execution = new AsyncExecution(task);
            _canExecuteChanged?.Invoke(this, EventArgs.Empty);
            try
            {
                await task;
            }
            finally
            {
                _canExecuteChanged?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
