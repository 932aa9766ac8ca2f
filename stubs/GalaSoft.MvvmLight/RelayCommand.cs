// Stand-in for MvvmLight's RelayCommand and RelayCommand<T> (the real package is not served here): only the members VK Songs and the Updater call.
using System;
using System.Windows.Input;

namespace GalaSoft.MvvmLight.Command
{
    public class RelayCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public RelayCommand(Action execute) : this(execute, null) { }

        public RelayCommand(Action execute, Func<bool> canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void RaiseCanExecuteChanged() => CommandManager.InvalidateRequerySuggested();

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute();

        public virtual void Execute(object parameter)
        {
            if (CanExecute(parameter)) _execute();
        }
    }

    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public RelayCommand(Action<T> execute) : this(execute, null) { }

        public RelayCommand(Action<T> execute, Func<T, bool> canExecute)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void RaiseCanExecuteChanged() => CommandManager.InvalidateRequerySuggested();

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute(Cast(parameter));

        public virtual void Execute(object parameter)
        {
            var value = Cast(parameter);
            if (_canExecute == null || _canExecute(value)) _execute(value);
        }

        private static T Cast(object parameter) => parameter == null ? default(T) : (T)parameter;
    }
}

namespace GalaSoft.MvvmLight.CommandWpf
{
    public class RelayCommand<T> : GalaSoft.MvvmLight.Command.RelayCommand<T>
    {
        public RelayCommand(Action<T> execute) : base(execute) { }

        public RelayCommand(Action<T> execute, Func<T, bool> canExecute) : base(execute, canExecute) { }
    }
}
