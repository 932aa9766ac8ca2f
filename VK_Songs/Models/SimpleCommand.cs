/*
 * An ICommand whose behaviour comes entirely from two settable delegates, so one class serves any
 * binding without subclassing.
 */
using System;
using System.Windows.Input;

namespace VK_Songs.Models
{
    /// <summary>
    /// Команда, выполняющая переданные ей делегаты
    /// </summary>
    public class SimpleCommand : ICommand
    {
        public Predicate<object> CanExecuteDelegate { get; set; }

        public Action<object> ExecuteDelegate { get; set; }

        public event EventHandler CanExecuteChanged
        {
            // Forwarding to RequerySuggested lets WPF re-query CanExecute on its own input events.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            // With no predicate set, the command is enabled.
            return CanExecuteDelegate == null || CanExecuteDelegate(parameter);
        }

        public void Execute(object parameter)
        {
            // Does nothing when no action is set.
            ExecuteDelegate?.Invoke(parameter);
        }
    }
}
