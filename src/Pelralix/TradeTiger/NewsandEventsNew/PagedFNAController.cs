/*
 * Splits FNAModel records into pages of at most 15 held as nested observable collections, and also
 * holds the current page index, a manual search string and the selected record. A static Reference
 * instance is created eagerly and shared. PageIndex and ManualSearchString raise PropertyChanged
 * only when their value really changes, while the other properties raise nothing.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    /// <summary>
    /// page collection of Fna Model
    /// </summary>
    public class PagedFNAController : INotifyPropertyChanged
    {
        /// <summary>
        /// Built when the type is first used, yet the public constructor still allows more
        /// independent instances.
        /// </summary>
        public static PagedFNAController Reference = new PagedFNAController();

        private int mPageIndex;

        private string mManualSearch;

        private FNAModel mSelectedFNAModel;

        public PagedFNAController() 
        {
            // Page numbering starts at 1 here, while PagedCollection itself is indexed from 0.
            mPageIndex = 1;
            PagedCollection = new ObservableCollection<ObservableCollection<FNAModel>>();
            
        }

        /// <summary>
        /// Selecetd FNa model
        /// </summary>
        public FNAModel SelectedFNANews
        {
            get { return mSelectedFNAModel; }
            set
            {
                // Unlike PageIndex and ManualSearchString, this setter raises no change
                // notification, so bound views are not told of a new selection.
                mSelectedFNAModel = value;
            }
        }

        /// <summary>
        /// Paging Page Index
        /// </summary>
        public int PageIndex
        {
            get { return mPageIndex; }
            set
            {
                // Skipping equal values keeps listeners from reacting to assignments that change
                // nothing.
                if (value == mPageIndex) return;

                mPageIndex = value;
                OnPropertyChanged("PageIndex");
            }
        }

        /// <summary>
        /// Manual search string
        /// </summary>
        public string ManualSearchString
        {
            get
            {
                return mManualSearch;
            }
            set
            {
                if (value == mManualSearch) return;

                mManualSearch = value;
                OnPropertyChanged("ManualSearchString");
            }


        }


        /// <summary>
        /// On propery changed
        /// </summary>
        /// <param name="propertyName"></param>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                // Because the event starts with an empty handler, it has a target even when nobody
                // has subscribed.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }




        public event PropertyChangedEventHandler PropertyChanged = delegate { };





        private ObservableCollection<ObservableCollection<FNAModel>> pagedCollection;

        public ObservableCollection<ObservableCollection<FNAModel>> PagedCollection
        {
            get { return pagedCollection; }
            set { pagedCollection = value; }
        }

        private int _count;

        /// <summary>
        /// A plain stored value that Add never updates; it stays 0 unless a caller sets it.
        /// </summary>
        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }

        /// <summary>
        /// Addition of the record to the collection
        /// </summary>
        /// <param name="newRecord"></param>

        public void Add(FNAModel newRecord = null)
        {
            try
            {
                // The first record creates the first page, so the outer collection is never left
                // holding an empty page.
                if (PagedCollection.Count == 0)
                {
                    var innerCollection = new ObservableCollection<FNAModel>();
                    PagedCollection.Add(innerCollection);
                    innerCollection.Add(newRecord);
                }
                else
                {
                    int countIndex = PagedCollection.Count - 1;
                    // Only the last page is checked, so earlier pages stay at 15. Example: records
                    // 1 to 15 fill page 0 and record 16 starts page 1.
                    if (PagedCollection[countIndex].Count < 15)
                    {
                        PagedCollection[countIndex].Add(newRecord);

                    }
                    else
                    {
                        var innerCollection = new ObservableCollection<FNAModel>();
                        innerCollection.Add(newRecord);
                        PagedCollection.Add(innerCollection);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are traced and swallowed, so a failed add leaves the pages as they were
                // without telling the caller.
                Global.GeneralEvents.Reference.TraceException(this, ex.Message);
            }
        }
    }
}
