using System;
using System.Collections.ObjectModel;
using System.ComponentModel;


namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Used In TT- Chart Component
    /// </summary>
    [Serializable]
    public class ChartBooklet : INotifyPropertyChanged
    {
        public ChartBooklet() { }
        string exchange;
        string category;
        string chartBookName;
        bool isBookVisible;
        /// <summary>
        /// Starts as an empty collection, so a new booklet has pages to add to without extra setup.
        /// </summary>
        ObservableCollection<ChartPage> lstChartPage = new ObservableCollection<ChartPage>();

        /// <summary>
        /// Assigns through the properties, so each value goes through the same setter as a later
        /// change.
        /// </summary>
        public ChartBooklet(string Exchange, string Category, string ChartBookName, bool IsBookVisible)
        {
            try
            {
                this.Exchange = Exchange;
                this.Category = Category;
                this.ChartBookName = ChartBookName;
                this.IsBookVisible = IsBookVisible;
            }
            catch (Exception Ex)
            {
                // A failure is logged and swallowed, so the booklet may be left partly filled.
                TTTrace.Write(GeneralEvents.Reference, this, "ChartBooklet" + Ex.ToString());
            }
        }

        public string Exchange
        {
            get { return exchange; }
            set
            {
                exchange = value;
                NotifyPropertyChanged("Exchange");
            }
        }
        public string Category
        {
            get { return category; }
            set
            {
                category = value;
                NotifyPropertyChanged("Category");

            }
        }
        public string ChartBookName
        {
            get { return chartBookName; }
            set {
                chartBookName = value;
                NotifyPropertyChanged("ChartBookName");
            }
        }
      
        public bool IsBookVisible {
            get { return isBookVisible; }
            set {
                isBookVisible = value;
                NotifyPropertyChanged("IsBookVisible");
            }
        }
        /// <summary>
        /// Replacing the whole collection raises LstChartPage, so bindings switch to the new list.
        /// Edits inside the collection are reported by the collection itself.
        /// </summary>
        public ObservableCollection<ChartPage> LstChartPage
        {
            get { return lstChartPage; }
            set
            {
                lstChartPage = value;
                NotifyPropertyChanged("LstChartPage");
            }
        }

        /// <summary>
        /// Subscribers are usually UI handlers, so the event is left out of binary serialization.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        void NotifyPropertyChanged(String info) {
            if (PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
    }
}
