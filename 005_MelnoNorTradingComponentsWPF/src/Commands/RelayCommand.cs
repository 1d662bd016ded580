/*
 * ICommand implementations backed by delegates. A null canExecute means the command is always
 * enabled. CanExecuteChanged is forwarded to CommandManager.RequerySuggested, so WPF re-queries
 * CanExecute on its own schedule instead of on explicit notification. The generic form casts the
 * command parameter to T before calling either delegate.
 */
using System;
using System.Windows.Input;

namespace MelnoNor.Trading.Components.WPF.Commands
{
    public class RelayCommand : ICommand
    {
        private readonly Action execute;
        private readonly Func<bool> canExecute;

        public RelayCommand(Action execute, Func<bool> canExecute = null)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");

            this.execute = execute;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object _)
        {
            // The parameter is ignored by both delegates of this non-generic form.
            return canExecute == null || canExecute();
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object _)
        {
            execute();
        }
    }

    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> execute;
        private readonly Predicate<T> canExecute;

        public RelayCommand(Action<T> execute, Predicate<T> canExecute = null)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");

            this.execute = execute;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            // The cast throws InvalidCastException when the parameter is of another type, and
            // NullReferenceException when it is null and T is a value type; Execute casts the same
            // way.
            return canExecute == null || canExecute((T)parameter);
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            execute((T)parameter);
        }
    }
}
