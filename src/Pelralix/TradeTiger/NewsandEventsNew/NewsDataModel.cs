/*
 * Holds the data behind the news views: NewsModel for one news item, LastFiveNews for a pair of
 * text values, and NewsNEventsModel<T> for a list of items with its version and grid location.
 * Most property setters store the value and then raise PropertyChanged with the property's name
 * through a private Notify helper, so bound views refresh. NewsModel's Description setter does
 * more than store: it HTML-encodes the text and wraps it in a styled HTML page built from the
 * current CConstants colours and fonts.
 */
using System;
using System.ComponentModel;
using System.Web;
using Pelralix.TradeTiger.Global;
using System.Collections.ObjectModel;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    [Serializable]
    public partial class NewsModel : global::System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// The attribute targets the event's backing delegate, so subscribers are left out when the
        /// object is serialized.
        /// </summary>
        [field: NonSerialized]
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        private string symbol;
        private string headlines;
        private string count;
        private string excode;
        private string desc;
        /// <summary>
        /// String form of the time; it is independent of the DateTime field below, and setting one
        /// does not change the other.
        /// </summary>
        private string _time;
        private string newssource;
        private DateTime time;
        private float current;
        private float perchange;
        private float prevcurrent;

        public NewsModel()
        {
            Time = DateTime.Now;
            NewsDate = DateTime.Now;
            Description = CConstants.Description;
        }
        
        void Notify(string p)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(p));
            }
        }

        /// <summary>
        /// These auto-properties raise no change notification, so bound views do not see later
        /// edits to them.
        /// </summary>
        public string NewsID { get; set; }
        public DateTime NewsDate { get; set; }

        public DateTime Time
        {
            get { return time; }
            set { time = value; Notify("Time"); }
        }

        public string _Time
        {
            get { return _time; }
            set { _time = value; Notify("_Time"); }
        }
        
        public string Symbol
        {
            get { return symbol; }
            set { symbol = value; Notify("Symbol"); }
        }
        public float Current
        {
            get { return current; }
            set { current = value; Notify("Current"); }
        }
        public float PrevCurrent
        {
            get { return prevcurrent; }
            set { prevcurrent = value; Notify("PrevCurrent"); }
        }
        public float PerChange
        {
            get { return perchange; }
            set { perchange = value; Notify("PerChange"); }
        }

        public string HeadLines
        {
            get { return headlines; }
            set { headlines = value; Notify("HeadLines"); }
        }
        public string Count
        {
            get { return count; }
            set { count = value; Notify("Count"); }
        }
        public string Excode
        {
            get { return excode; }
            set { excode = value; Notify("Excode"); }
        }

        public string Newssource
        {
            get { return newssource; }
            set { newssource = value; Notify("Newssource"); }
        }
        public string Description
        {
            // Returns the wrapped HTML page, not the text that was assigned; assigning this result
            // back would encode and wrap it a second time.
            get {
                return desc; 
            }
            set
            {
                // Encoding keeps markup in the news text from being rendered, so "a<b" is shown
                // literally as "a&lt;b" inside the PRE block.
                string str = HttpUtility.HtmlEncode(value);
                // The colour, font size and font family are read from CConstants when the value is
                // set; later changes to them do not alter descriptions already stored.
                string strnw = "<div style=\"cbackground-color:" + CConstants.CmbNEWSBackColorHex + " !important;width:98% !important;color:" + CConstants.CmbNEWSTextColor + " !important;font-size: "+CConstants.CntrlNEWSFontSize+" !important;font-family: "+CConstants.CntrlNEWSFontFam+" !important; padding: 5px; max-height: 98%; height: 100%; overflow:scroll;\"><PRE>" + str + "</PRE></div>";
                desc = "<html><body bgcolor=\"" + CConstants.CmbNEWSBackColorHex + "\">" + strnw + "</body></html>";
                Notify("Description");
            }
        }

        /// <summary>
        /// Plain auto-properties with no notification, like NewsID and NewsDate.
        /// </summary>
        public string NewsVersion { get; set; }
        public string Exchange { get; set; }
        public string ScripCode { get; set; }
    }


    /// <summary>
    /// Not marked Serializable, unlike the other two classes.
    /// </summary>
    public class LastFiveNews : global::System.ComponentModel.INotifyPropertyChanged
    {
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        private string first;
        private string second;


        void Notify(string p)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(p));
            }
        }

        public string First
        {
            get { return first; }
            set { first = value; Notify("First"); }
        }
        public string Second
        {
            get { return second; }
            set { second = value; Notify("Second"); }
        }
    }

   [Serializable]
   public partial class NewsNEventsModel<T>
    where T : class, global::System.ComponentModel.INotifyPropertyChanged
   {
       [field: NonSerialized]
       public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

       private ObservableCollection<T> nemodel;
       private string maxVersion;
       private string locationInTable;

       void Notify(string p)
       {
           if (PropertyChanged != null)
           {
               PropertyChanged(this, new PropertyChangedEventArgs(p));
           }
       }
       public string MaxVersion
       {
           get { return maxVersion; }
           set { maxVersion = value; Notify("MaxVersion"); }
       }

       /// <summary>
       /// The grid location saved beside the list in the cache file (CorporateActionController.Save).
       /// </summary>
       public string LocationInTable
       {
           get { return locationInTable; }
           set { locationInTable = value; Notify("LocationInTable"); }
       }

       /// <summary>
       /// Notifies only when the whole collection is replaced; adds and removes inside it are
       /// reported by the ObservableCollection's own CollectionChanged event.
       /// </summary>
       public ObservableCollection<T> NEModel
       {
           get { return nemodel; }
           set { nemodel = value; Notify("NEModel"); }
       }
   }
}
