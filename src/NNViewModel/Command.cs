/*
 * An ICommand over delegates. Parameterless actions and predicates are wrapped to ignore the
 * parameter, and a command with no predicate is always enabled. RaiseCanExecute fires
 * CanExecuteChanged so WPF asks CanExecute again.
 */
using System;
using System.Windows.Input;

namespace NNViewModel
{
    public class Command : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;

        public Command(Action execute) : this(parameter => execute(), null) { }

        public Command(Action<object> execute) : this(execute, null) { }

        public Command(Action execute, Func<bool> canExecute) : this(parameter => execute(), parameter => canExecute()) { }

        public Command(Action<object> execute, Func<object, bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => _canExecute?.Invoke(parameter) ?? true;

        public void Execute(object parameter) => _execute(parameter);

        /// <summary>
        /// The view models call this from their idle handlers.
        /// </summary>
        public void RaiseCanExecute() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
    }
}
