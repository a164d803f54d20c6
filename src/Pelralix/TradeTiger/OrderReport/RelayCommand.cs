using System;
using System.Windows.Input;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Command for WPF bindings that runs either a parameterless action or a one-argument delegate,
    /// depending on which constructor was used.
    /// </summary>
    public class RelayCommand : ICommand
    {
        //Func is Function Pointer for the CanExecute
        private readonly Func<Boolean> _canExecute;

        //Action is Function Pointer for the Execute
        private readonly Action _execute;

        private ParameterDel _executeWithParameter;

        //Constructor
        public RelayCommand(Action execute, Func<Boolean> canExecute)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");
            _execute = execute;
            _canExecute = canExecute;
        }

        public RelayCommand(ParameterDel execute, Func<Boolean> canExecute)
        {
            if (execute == null)
                throw new ArgumentNullException("execute");

            _executeWithParameter = execute;
            _canExecute = canExecute;
        }

        #region ICommand Members
        /// <summary>
        /// Handlers go on CommandManager.RequerySuggested only when a canExecute function was
        /// given; with none, subscribers are never told to requery.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add
            {
                if (_canExecute != null)
                    CommandManager.RequerySuggested += value;
            }
            remove
            {
                if (_canExecute != null)
                    CommandManager.RequerySuggested -= value;
            }
        }

        //CanExecute Method
        public bool CanExecute(object parameter)
        {
            // Every command reports itself as always executable; the stored canExecute function is
            // never consulted here.
            return true;
        }
        //Execute Method
        public void Execute(object parameter)
        {
            // The delegate given to the constructor is run: a ParameterDel receives the parameter,
            // null included, and a parameterless action ignores it.
            if (_executeWithParameter == null)
            {
                _execute();
                return;
            }

            _executeWithParameter(parameter);
        }

        #endregion

        public delegate void ParameterDel(object p);
    }
}
