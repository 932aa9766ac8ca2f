// Stand-in for MvvmLight's RelayCommand and RelayCommand<T> (the real package is not served here): only the members VK Songs and the Updater call.
using System;
using System.Windows.Input;

namespace GalaSoft.MvvmLight.Command
{
    public class RelayCommand : ICommand
    {
        private readonly Action _execute;

        public RelayCommand(Action execute)
        {
            _execute = execute;
        }

        // Always executable: nothing to requery.
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public virtual void Execute(object parameter) => _execute();
    }

    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> _execute;

        public RelayCommand(Action<T> execute)
        {
            _execute = execute;
        }

        // Always executable: nothing to requery.
        public event EventHandler CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object parameter) => true;

        public virtual void Execute(object parameter) => _execute(parameter == null ? default(T) : (T)parameter);
    }
}

namespace GalaSoft.MvvmLight.CommandWpf
{
    public class RelayCommand<T> : GalaSoft.MvvmLight.Command.RelayCommand<T>
    {
        public RelayCommand(Action<T> execute) : base(execute) { }
    }
}
