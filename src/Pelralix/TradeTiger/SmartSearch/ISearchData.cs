/*
 * Defines plain data models for search results: an FAQ entry and three chart-related models that
 * implement INotifyPropertyChanged and ISearchResult. Each of the three keeps an ActionIndex and
 * an IsSelected flag, and raises PropertyChanged only from the IsSelected setter. A bound view
 * therefore sees selection changes but not later changes to names, headers, template values or
 * keys. FAQ has no notification at all and stores every value as given.
 */
using System.ComponentModel;

namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// One FAQ record made of a keyword, question text and url, with no validation of any field.
    /// </summary>
    public class FAQ
    {
        string _keyword;
        public string Keyword
        {
            get { return _keyword; }
            set { _keyword = value; }
        }
        string _question;
        public string Question
        {
            get { return _question; }
            set { _question = value; }
        }
        string _url;
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }
        /// <summary>The separator and the pattern of a help phrase of the keyword file (SmartSearchViewModel.LoadFromExcel).</summary>
        public string Separator { get; set; }
        public string Regex { get; set; }
    }

    public class SS_ChartTemplateModel : INotifyPropertyChanged, ISearchResult
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given name when a handler is attached and does nothing
        /// otherwise. The name is passed through unchecked, so it must match the property name
        /// exactly for bindings to refresh.
        /// </summary>
        public void OnPropertyChanged(string PName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(PName));
            }
        }
        #endregion
        string _templateName;
        public string TemplateName
        {
            get
            {
                return _templateName;
            }
            set
            {
                _templateName = value;
            }
        }

        string _templateValue;
        /// <summary>
        /// Spelled Templatevalue with a lowercase v, and bindings and callers must use that exact
        /// name.
        /// </summary>
        public string Templatevalue
        {
            get { return _templateValue; }
            set { _templateValue = value; }
        }

        int _actionIndex;
        public int ActionIndex
        {
            get { return _actionIndex; }
            set { _actionIndex = value; }
        }

        SS_ChartTemplateType _chartTemplateType;
        public SS_ChartTemplateType ChartTemplateType
        {
            get { return _chartTemplateType; }
            set { _chartTemplateType = value; }
        }

        bool _isSelected = false;
        public bool IsSelected
        {
            get { return _isSelected; }
            // Stores the value first and then notifies, so handlers reading IsSelected see the new
            // value. The event fires even when the value is unchanged.
            set { _isSelected = value; OnPropertyChanged("IsSelected"); }
        }
    }

    public class SS_ChartGeneralModel : INotifyPropertyChanged, ISearchResult
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string PName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(PName));
            }
        }
        #endregion

        string _header;
        public string Header
        {
            get { return _header; }
            set { _header = value; }
        }

        int _actionIndex;
        public int ActionIndex
        {
            get { return _actionIndex; }
            set { _actionIndex = value; }
        }

        bool _isSelected = false;
        public bool IsSelected
        {
            get { return _isSelected; }
            // Notifies on every set here too, including a set that repeats the current value.
            set { _isSelected = value; OnPropertyChanged("IsSelected"); }
        }
    }
    public class SS_RecentChartModel : INotifyPropertyChanged, ISearchResult
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string PName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(PName));
            }
        }
        #endregion
        string _header;
        public string Header
        {
            get { return _header; }
            set { _header = value; }
        }

        /// <summary>
        /// GraphKey comes from the Global namespace and is stored and returned as given, without
        /// notification.
        /// </summary>
        Global.GraphKey _pagekey;
        public Global.GraphKey Pagekey
        {
            get { return _pagekey; }
            set { _pagekey = value; }
        }

        bool _isSelected = false;
        public bool IsSelected
        {
            get { return _isSelected; }
            set { _isSelected = value; OnPropertyChanged("IsSelected"); }
        }

        int _actionIndex;
        /// <summary>
        /// Set silently, so a change made after the view has read it is never announced.
        /// </summary>
        public int ActionIndex
        {
            get { return _actionIndex; }
            set { _actionIndex = value; }
        }
    }
}
