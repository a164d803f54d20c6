/*
 * Holds the data for a screen that manages one category of core lookup data. The constructor
 * receives the category, three caption strings and the existing entries, and NewData carries the
 * text entered for a new entry. Although the class derives from Notifier, none of its setters
 * raise change notification. Bindings therefore see only the values present when they first read
 * them, except for changes inside ListData, which its own collection events report.
 */
using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System.Collections.ObjectModel;

namespace Pelralix.TradeTiger.XltOption
{
    public class XltOptCoreDataManagementVM : Notifier
    {
        public XltOptCoreType Type { get; set; }

        string newDataCaption;

        public string NewDataCaption
        {
            get { return newDataCaption; }
            // The private setter leaves the constructor as the only place that sets this caption.
            private set { newDataCaption = value; }
        }

        string listDataCaption;

        public string ListDataCaption
        {
            get { return listDataCaption; }
            set { listDataCaption = value; }
        }

        private string coreDataTitle;

        public string CoreDataTitle
        {
            get { return coreDataTitle; }
            set { coreDataTitle = value; }
        }

        string newData;

        /// <summary>
        /// Assigning this in code does not refresh a bound text box, because no notification is
        /// raised.
        /// </summary>
        public string NewData
        {
            get { return newData; }
            set 
            { 
                newData = value;
            }
        }

        ObservableCollection<string> listData;

        public ObservableCollection<string> ListData
        {
            get { return listData; }
            // Stores the caller's collection reference, so entries added or removed here change
            // the caller's collection too.
            set { listData =value;}
        }

        public XltOptCoreDataManagementVM(XltOptCoreType type,string newDataCaption, string listDataCaption,string coreDataTitle, ObservableCollection<string> listData)
        {
            this.Type = type;
            this.NewDataCaption = newDataCaption;
            this.ListDataCaption = listDataCaption;
            this.ListData = listData;
            this.CoreDataTitle = coreDataTitle;
        }
    }
}
