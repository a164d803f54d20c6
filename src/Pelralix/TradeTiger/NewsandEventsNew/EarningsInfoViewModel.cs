/*
 * Supporting types for an earnings view: a filter that only holds values, an integer that raises a
 * change notice when set, a template selector, display strings, a binding converter and event
 * arguments for an order request. WPF calls the selector and the converter during binding, and the
 * selector chooses the single-date or multi-date layout from a result's ConstOrStand value. The
 * filter and the event arguments only carry data between callers.
 */
using System;
using System.Windows;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.MenuContainer;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    /// <summary>
    /// Holds filter values with no validation; the DateTime fields stay DateTime.MinValue and the
    /// strings and enums stay at their defaults until a caller assigns them.
    /// </summary>
    public class EarningFilter
    {
        string symbol;
        DateTime earningDate;
        DateTime startDatae;
        DateTime endDatae;
        string anouncementData;
        EarningInterval iinterval;
        EarningAnnounce anounce;
        EarningConsAndStandalone consolidateStandAlone;
        string quater;
        EarningResult result;

        public EarningFilter(){
            
        }

        public string Symbol
        {
            get { return symbol; }
            set { symbol = value; }
        }

        public DateTime EarningDate
        {
            get { return earningDate; }
            set { earningDate = value; }
        }

        /// <summary>
        /// Start and end are stored independently, so nothing here ensures the start falls before
        /// the end.
        /// </summary>
        public DateTime startDate
        {
            get { return startDatae; }
            set { startDatae = value; }
        }

        public DateTime endDate
        {
            get { return endDatae; }
            set { endDatae = value; }
        }


        public string AnouncementData
        {
            get { return anouncementData; }
            set { anouncementData = value; }

        }

        public EarningInterval Interval
        {
            get { return iinterval; }
            set
            {
                iinterval = value;
            }

        }

        public EarningAnnounce Anounce
        {
            get { return anounce; }
            set { anounce = value; }
        }



        public EarningConsAndStandalone ConsolidateStandAlone
        {
            get { return consolidateStandAlone; }
            set { consolidateStandAlone = value; }
        }


        public string Quater
        {
            get { return quater; }
            set { quater = value; }
        }

        public EarningResult Result
        {
            get { return result; }
            set { result = value; }
        }




    }
    public class VisibiltyData : System.ComponentModel.INotifyPropertyChanged
    {
        private int _resultType;
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached, so setting a value
        /// before any binding exists is silent.
        /// </summary>
        private void NotifyPropertyChanged(String info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(info));
            }
        }

        public int ResultType
        {
            get { return _resultType; }
            set
            {
                // Notification fires on every assignment, including when the new value equals the
                // old one.
                _resultType = value;
                NotifyPropertyChanged("ResultType");

            }
        }
    }

    public class EarningTemplateSelector : System.Windows.Controls.DataTemplateSelector
    {
        private System.Windows.DataTemplate _singleTemplate;
        private System.Windows.DataTemplate _multiTemplate;

        public System.Windows.DataTemplate SingleDataTemplate
        {
            get { return this._singleTemplate; }
            set { this._singleTemplate = value; }
        }
        public DataTemplate MultiDataTemplate
        {
            get { return this._multiTemplate; }
            set { this._multiTemplate = value; }
        }

        public override DataTemplate SelectTemplate(object obj,
          System.Windows.DependencyObject dep)
        {
            // A null item returns no template, which leaves WPF to fall back to its default
            // presentation.
            if (obj == null)
            {
                return null;
            }
            // Resources are resolved from the container, so a container that is not a
            // FrameworkElement gets no template.
            var element = dep as System.Windows.FrameworkElement;
            if (element != null)
            {
                // The item must be an EarningsInfoResultViewModel, or the cast throws; for
                // example, ConstOrStand 1 selects "SingleDates", while 0 or 2 selects
                // "MultiDates".
                if (((EarningsInfoResultViewModel)obj).ConstOrStand == 1)
                {
                    // The lookup result is stored in the backing field so the property returns it;
                    // FindResource throws if the key is missing, and "as" yields null if the
                    // resource is not a DataTemplate.
                    _singleTemplate = element.FindResource("SingleDates") as DataTemplate;
                    return SingleDataTemplate;
                }
                else
                {
                    _multiTemplate = element.FindResource("MultiDates") as DataTemplate;
                    return MultiDataTemplate;
                }
            }

            return null;
        }
    }
    public class EarningConstants
    {
        /// <summary>
        /// These are public static fields that are not readonly, so any code can reassign them.
        /// </summary>
        public static string Consolidate = "Consolidate";
        public static string StandAlone = "Stand Alone";

    }


    public class MethodToValueConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, System.Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {

            // The parameter is the method name that needs to be invoked
            string methodName = parameter as string;
            // Without a value or a string method name there is nothing to invoke, so the input
            // passes through unchanged.
            if (value == null || methodName == null)
            {
                return value;
            }

            // Get the method that must be executed. Note that this is specialized to
            // find paremeterless methods, but it could be made more general
            System.Reflection.MethodInfo valueMethod = value.GetType().GetMethod(methodName, new System.Type[0]);
            // If the value's type has no public method of that name taking no arguments, the value
            // is returned as is; for example, a parameter of "ToString" returns value.ToString().
            if (valueMethod == null)
            {
                return value;
            }

            // Return invoked method
            return valueMethod.Invoke(value, new object[0]);
        }

        public object ConvertBack(object value, System.Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // The converter supports one-way bindings only.
            throw new System.NotSupportedException("MethodConverter ConvertBack not supported");
        }
    }
    public class EarningsOrderEventArgs : EventArgs
    {
        public string ScripCode { get; private set; }
        public string ExchangeName { get; private set; }
        public string ToHandle { get; private set; }

        public EarningsOrderEventArgs(string exchangeName, string scripCode)
        {
            this.ExchangeName = exchangeName;
            this.ScripCode = scripCode;

        }
        /// <summary>
        /// The two-argument constructor leaves ToHandle null; the private setters fix all three
        /// values at construction.
        /// </summary>
        public EarningsOrderEventArgs(string exchangeName, string scripCode, string toHandle)
        {
            this.ExchangeName = exchangeName;
            this.ScripCode = scripCode;
            this.ToHandle = toHandle;
        }
    }


}
