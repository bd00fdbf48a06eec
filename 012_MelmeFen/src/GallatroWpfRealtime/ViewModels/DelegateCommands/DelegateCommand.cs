/*
 * Implements ICommand by forwarding Execute and CanExecute to the supplied delegates, and is
 * always executable when no predicate is given. CanExecuteChanged fires only when
 * RaiseCanExecuteChanged is called, so owners must call it whenever their predicate's inputs
 * change.
 */
using System;
using System.Windows.Input;

namespace MelmeFen.ViewModels
{
    public class DelegateCommand : ICommand
    {
        private readonly Predicate<object> _canExecute;
        private readonly Action<object> _execute;
        public event EventHandler CanExecuteChanged;

        public DelegateCommand(Action<object> execute) : this(execute, null)
        {
        }

        public DelegateCommand(Action<object> execute, Predicate<object> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute(parameter);

        public void Execute(object parameter) => _execute(parameter);

        public void RaiseCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
