/*
 * Adapts a callback and an optional predicate to WPF's ICommand so a control can bind to them.
 * CanExecuteChanged forwards subscriptions to CommandManager.RequerySuggested, so WPF queries
 * CanExecute again whenever it raises that event.
 */
using System;
using System.Windows.Input;

namespace Pelralix.TradeTiger.Global
{
    [Serializable]
    public class GlobalRelayCommand : ICommand
    {
        [NonSerialized]
        private readonly ActionCallBack callback;
        [NonSerialized]
        public readonly Predicate<object> _canExecute;

        public GlobalRelayCommand(ActionCallBack callback)
        {
            this.callback = callback;
        }

        public GlobalRelayCommand(ActionCallBack callback, Predicate<object> canExecute)
        {
            this.callback = callback;
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            // Without a predicate the command is always enabled.
            if (_canExecute != null)
            {
                return _canExecute(parameter);
            }
            return true;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            // A command built with a null callback does nothing when executed.
            if (this.callback != null)
            {
                this.callback(parameter);
            }
        }

        public delegate void ActionCallBack(object parameter);
    }
}
