/*
 * Holds one trade or alert row (time, exchange, scrip name, price and action text) as a bindable
 * object. Each property setter stores the value and then raises PropertyChanged with that
 * property's name, so a bound view refreshes just the changed column.
 */
using System;
using System.ComponentModel;
namespace Pelralix.TradeTiger.Global
{
    public class ActionWatch : INotifyPropertyChanged
    {
        #region Constructors
        /// <summary>
        /// Leaves every string null and Price at 0 until the properties are set.
        /// </summary>
        public ActionWatch()
        {

        }
        /// <summary>
        /// Assigns through the properties rather than the fields, so each assignment runs
        /// OnPropertyChanged, though nothing can have subscribed yet.
        /// </summary>
        public ActionWatch(string time, string exchange, string scripName, float price, string action)
        {
            Time = time;
            Exchange = exchange;
            ScripName = scripName;
            Price = price;
            Action = action;

        }
        #endregion
        #region Members

        string time;
        public string Time
        {
            get
            {
                return time;
            }
            set
            {
                // The setters raise the event on every assignment, even when the new value equals
                // the old one.
                time = value;
                OnPropertyChanged("Time");
            }
        }

        string exchange;
        public string Exchange
        {
            get
            {
                return exchange;
            }
            set
            {
                exchange = value;
                OnPropertyChanged("Exchange");
            }
        }

        string scripName;
        public string ScripName
        {
            get
            {
                return scripName;
            }
            set
            {
                scripName = value;
                OnPropertyChanged("ScripName");
            }
        }

        float price;
        public float Price
        {
            get
            {
                return price;
            }
            set
            {
                price = value;
                OnPropertyChanged("Price");
            }
        }

        string action;
        public string Action
        {
            get
            {
                return action;
            }
            set
            {
                action = value;
                OnPropertyChanged("Action");
            }
        }
        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a null dereference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
