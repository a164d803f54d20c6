/*
 * Splits corporate-action rows into pages of at most 30: Add puts each row on the last page and
 * opens a new page when that page is full or no page exists yet. PageIndex raises PropertyChanged
 * when its value changes, so listeners learn of page moves. Count is a plain stored number that
 * Add does not update.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public class PagedCAController : INotifyPropertyChanged
    {

        public PagedCAController()
        {
            pageIndex = 1;
            PagedCollection = new ObservableCollection<ObservableCollection<CorporateActionsModel>>();
        }
        /// <summary>
        /// Created once when the type loads, so every caller using Reference shares one
        /// PagedCollection.
        /// </summary>
        public static PagedCAController Reference = new PagedCAController();

        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        int pageIndex = 1;
        /// <summary>
        /// Setting the current value returns early, so no change notification fires.
        /// </summary>
        public int PageIndex { get { return pageIndex; } set { if (value == pageIndex) return; pageIndex = value; OnPropertyChanged("PageIndex"); } }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        private ObservableCollection<ObservableCollection<CorporateActionsModel>> pagedCollection;
        public ObservableCollection<ObservableCollection<CorporateActionsModel>> PagedCollection
        {
            get
            {
                return pagedCollection;
            }
            set
            {
                pagedCollection = value;
            }
        }
        private int count;
        public int Count
        {
            get
            {
                return count;
            }
            set
            {
                count = value;
            }
        }


        /// <summary>
        /// A null ca is stored as is. Example: the 31st row opens page two, and 61 rows give pages
        /// of 30, 30 and 1.
        /// </summary>
        public void Add(CorporateActionsModel ca=null)
        {
            try
            {
                if (this.PagedCollection.Count == 0)
                {
                    ObservableCollection<CorporateActionsModel> casublist = new ObservableCollection<CorporateActionsModel>();
                    this.PagedCollection.Add(casublist);
                    casublist.Add(ca);
                }
                else
                {
                    int pgindex = this.PagedCollection.Count - 1;
                    if (this.PagedCollection[pgindex].Count < 30)
                    {
                        this.PagedCollection[pgindex].Add(ca);
                    }
                    else
                    {
                        ObservableCollection<CorporateActionsModel> casublist = new ObservableCollection<CorporateActionsModel>();
                        casublist.Add(ca);
                        this.PagedCollection.Add(casublist);
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions are logged through GeneralEvents and not rethrown, so the caller sees
                // no failure.
                GeneralEvents.Reference.CatchExceptionLogDisc(this, ex);
            }
        }
    }


}
