/*
 * Implements the WPF ICommand contract by calling a supplied action, optionally gated by a
 * predicate, and leaves requery timing to the CommandManager.
 */
using System;
using System.Windows.Input;

namespace WELTAREL.PreviewAreaControlLib.Command
{
    /// <summary>
    /// Command that delegates execution to the given actions
    /// </summary>
    public class PreviewAreaCommand : ICommand
    {
        private Action<object> execute;
        private Predicate<object> canExecute;

        public PreviewAreaCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public PreviewAreaCommand(Action<object> execute, Predicate<object> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            // A null action makes the command unavailable, and Execute then does nothing. A null
            // predicate means the command can always run.
            bool result = false;
            if (this.execute != null)
            {
                result = this.canExecute == null || this.canExecute(parameter);
            }
            return result;
        }

        public event EventHandler CanExecuteChanged
        {
            // The command never raises this event itself; handlers attach to
            // CommandManager.RequerySuggested, so WPF decides when bound controls re-check
            // CanExecute.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            if (this.execute != null)
            {
                this.execute(parameter);
            }
        }
    }
}
