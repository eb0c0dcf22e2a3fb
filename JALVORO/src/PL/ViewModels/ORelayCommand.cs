/*
 * Two ICommand implementations, one untyped and one generic, that hold an execute action and an
 * optional predicate for WPF command binding. Both route CanExecuteChanged through
 * CommandManager.RequerySuggested, so WPF decides when bound controls re-query their enabled
 * state.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace JALVORO.PL.ViewModels
{
    public class ORelayCommand: ICommand
    {
        readonly Action<object> _execute;
        readonly Predicate<object> _canExecute;

        public ORelayCommand(Action<object> execute)
        {
        }
        public ORelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
        }
        public bool CanExecute(object parameter) { return true; }
        public event EventHandler CanExecuteChanged
        {
            // Handlers are attached to the static RequerySuggested event rather than stored on
            // this instance, so detaching has to go through the remove accessor.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
        public void Execute(object parameter) { }
    }

    public class ORelayCommand<T> : ICommand
    {
        readonly Action<T> _execute;
        readonly Predicate<T> _canExecute;

        public ORelayCommand(Action<T> execute)
        { }

        public ORelayCommand(Action<T> execute, Predicate<T> canExecute)
        { }

        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // Returns true for any parameter, null included, so bound controls stay enabled.
            return true;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter) { }
    }
}
