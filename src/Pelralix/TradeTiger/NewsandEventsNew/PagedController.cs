/*
 * Splits news items into pages of at most 15 and holds state for the news screen: the current page
 * index, a manual search text, the selected scrip and the selected item. Add appends each item to
 * the last page, or opens a new page when there is none or the last one is full, so
 * PagedCollection is a list of pages in arrival order. PageIndex, ManualSearchString and
 * SelectedScrip notify listeners only when their value actually changes. PagedCollection, Count
 * and SelectedNews raise no notification.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.NewsandEventsNew
{
    public partial class PagedController : INotifyPropertyChanged
    {
        #region Global Variables

        #endregion

        #region Constructor
        public PagedController()
        {
            // The first page is PageIndex 0, as the news screen resets it (ResetNEControls) and the
            // grid's pager counts it (SourcesBehavior).
            _pageIndex = 0;
            _pagedCollection = new ObservableCollection<ObservableCollection<NewsModel>>();
        }

        #endregion

        /// <summary>
        /// Shared instance. The constructor is public, so other instances can exist, and they do
        /// not share this state.
        /// </summary>
        public static PagedController Reference = new PagedController();

       #region PropertyChanged INotifyProperty_Implementation
        public event PropertyChangedEventHandler PropertyChanged = delegate { };
        public NewsModel SelectedNews { get; set; }

        private int _pageIndex;
        public int PageIndex
        {
            get { return _pageIndex; }
            set
            {
                if (value == _pageIndex) return;

                _pageIndex = value;
                OnPropertyChanged("PageIndex");
            }
        }
        private string _manualsearch;
        public string ManualSearchString
        {
            get { return _manualsearch; }
            set
            {
                if (value == _manualsearch) return;

                _manualsearch = value;
                OnPropertyChanged("ManualSearchString");
            }
        }
        private string _selectedsecuritycode;
        public string SelectedScrip
        {
            get { return _selectedsecuritycode; }
            set
            {
                if (value == _selectedsecuritycode) return;

                _selectedsecuritycode = value;
                OnPropertyChanged("SelectedScrip");
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        private ObservableCollection<ObservableCollection<NewsModel>> _pagedCollection;
        public ObservableCollection<ObservableCollection<NewsModel>> PagedCollection
        {
            get { return _pagedCollection; }
            set { _pagedCollection = value; }
        }
        /// <summary>
        /// Count is set only from outside. Add does not change it, so it does not follow the number
        /// of items or pages.
        /// </summary>
        private int _count;
        public int Count
        {
            get { return _count; }
            set { _count = value; }
        }
        /// <summary>
        /// Example: after 31 calls the pages hold 15, 15 and 1 items. A call with no argument adds
        /// a null entry. On the first call the empty page joins PagedCollection before the item
        /// goes in. Later new pages get their item first and are then added. So a listener on
        /// PagedCollection sees the first page empty, but each later page already holding its item.
        /// </summary>
        public void Add(NewsModel news = null)
        {
            try
            {
                if (PagedCollection.Count == 0)
                {
                    ObservableCollection<NewsModel> pagedData = new ObservableCollection<NewsModel>();
                    PagedCollection.Add(pagedData);
                    pagedData.Add(news);
                }
                else
                {
                    int index = PagedCollection.Count - 1;
                    if (PagedCollection[index].Count < 15)
                    {
                        PagedCollection[index].Add(news);
                    }
                    else
                    {
                        ObservableCollection<NewsModel> pagedData = new ObservableCollection<NewsModel>();
                        pagedData.Add(news);
                        PagedCollection.Add(pagedData);
                    }
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.ShowLog(this, exp.ToString());
            }
        }
        /// <summary>
        /// Logs exp's text. If logging fails, logging is tried once more with the new exception,
        /// and a failure there propagates to the caller.
        /// </summary>
        private void ShowException(Exception exp, string doWhat)
        {
            try
            {
                GeneralEvents.Reference.ShowLog(this, exp.ToString());
            }
            catch (Exception exp1)
            {
                GeneralEvents.Reference.ShowLog(this, exp1.ToString());
            }
        }

    }
}
