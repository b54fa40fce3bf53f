/*
 * Implements ICommand over a pair of delegates: an action to run and an optional predicate that
 * decides whether it may run.
 */
using System;
using System.Windows.Input;

namespace WELTAREL.PrintPreviewApp.Data
{
    public class AppCommand : ICommand
    {
        private Action<object> _execute;
        private Predicate<object> _canExecute;

        public AppCommand(Action<object> execute) : this(execute, null) { }

        public AppCommand(Action<object> execute, Predicate<object> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            bool ret = false;
            // A null action always reports false, so controls bound to the command stay disabled.
            if (_execute != null)
            {
                ret = (_canExecute == null || _canExecute(parameter));
            }
            return ret;
        }

        public event EventHandler CanExecuteChanged
        {
            // Hooking CommandManager.RequerySuggested lets WPF re-query CanExecute on its own
            // triggers; this class never raises the event itself.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            if (_execute != null)
            {
                _execute(parameter);
            }
        }
    }
}
