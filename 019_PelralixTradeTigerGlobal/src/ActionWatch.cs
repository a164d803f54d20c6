using System;
using System.ComponentModel;
namespace Pelralix.TradeTiger.Global
{
    public class ActionWatch : INotifyPropertyChanged
    {
        #region Constructors
        public ActionWatch()
        {

        }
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
                time = value;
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
            }
        }
        #endregion

        #region INotifyPropertyChanged Members
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
    }
}
