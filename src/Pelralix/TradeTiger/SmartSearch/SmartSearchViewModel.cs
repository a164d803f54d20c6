using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Expression.Interactivity.Core;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Exception = System.Exception;
using Pelralix.TradeTiger.CustomMessageBox;
using GalaSoft.MvvmLight.Command;

namespace Pelralix.TradeTiger.SmartSearch
{
    public partial class SmartSearchViewModel : INotifyPropertyChanged
    {
        #region Private Variables
        private bool _showTitle = true;

        /// <summary>
        /// Row index to restore on the next selection change. Zero means none, because only values
        /// above zero are used.
        /// </summary>
        private int _pendingSelectedIndex;
        private string _lastSearchText = string.Empty;
        private Thread _smartSearch;
        private int _searchDelay = 300;
        private object _syncLock = new object();
        private TextBlock _txtBlock;

        private System.Threading.Timer _suggestionTimer;

        public string popUpClosedText = string.Empty;

        public CallMethodAction cma;
        private string _watermarkProperty;

        /// <summary>
        /// Gets the list of cummands supported avilable
        /// </summary>
        public List<SearchCommandWord> LstCommands = new List<SearchCommandWord>();

        /// <summary>
        /// PropertyChanged event of INotifyPropertyChanged interface
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Search text. Keep it static so that the value will be retained throughout.
        /// </summary>
        private static string _ssRawText;

        private List<SmartSearchRegion> _searchResult = new List<SmartSearchRegion> { new MarketSearchRegion("Scrip Locator") };
        private string _searchText;
        private SmartSearchInput _smartSearchTextInput;
        private bool _isCheckedState;
        private bool _isPopupOpen;
        private bool _isFocused;
        private bool _isSelectAll;
        private bool _isMinimized;
        private bool _isTitleVisible;
        private bool _isIntellisensePopupOpen;
        private bool _isRegionListPopupOpen;
        private int _currentIndex;
        private int _suggStartIndex;
        private List<Suggestion> _suggestionList;
        private Suggestion _selectedSuggestion;
        private Dictionary<SS_RegionType, Region> _moduleList;
        private string _storedText = string.Empty;

        /// <summary>
        /// used to fetch the reference of user selection.
        /// </summary>
        private List<SearchWord> _searchWordList = new List<SearchWord>();

        private List<SearchKeyWord> _storeKeyWordList = new List<SearchKeyWord>();

        private string _storedRawText = string.Empty;

        private bool _isEnterActionEnable;

        private List<string> _watermarkPropertyList = new List<string>();

        private bool _isScrollVisible;

        /// <summary>
        /// Next index into _watermarkPropertyList for the hint rotation, not a character.
        /// </summary>
        private int _previousChar;

        #endregion

        #region Constructor

        public SmartSearchViewModel()
        {
            // LoadFromExcel runs in parallel with the rest of construction. The task is not
            // awaited, so anything it fills may still be empty when the first search arrives.
            Task t = Task.Factory.StartNew(LoadFromExcel);

            this.SearchActionCommand = new RelayCommand<object>(OnSearchAction);
            this.AddSuggetionCommand = new RelayCommand<object>(OnClick);
            this.GetMoreDataCommand = new RelayCommand<object>(GetData);
            this.CellIndexChangedCommand = new RelayCommand<object>(HandleKeyNavigation);
            this.LocationChangedCommand = new RelayCommand<object>(OnLocationChangedCommand);
            // These static hooks hand SSUtility callbacks into this instance. A second
            // SmartSearchViewModel overwrites them, and the static delegates keep this instance
            // alive.
            SSUtility.OnScrollVisibility = OnPopupIsOpen;
            SSUtility.IsPopupOpen = GetIsPopupOpen;
            // Derived from IsMinimized, which is still false at this point, so the title starts
            // visible and select-all starts off.
            this.IsTitleVisible = !this.IsMinimized;
            this.IsSelectAll = this.IsMinimized;
            this.OnKeyboardInput();
            this.OnMouseInput();
            // A long-lived background thread runs OnSearchChanged for the life of the view model.
            // IsBackground lets the process exit without joining it.
            _smartSearch = new Thread(OnSearchChanged);
            _smartSearch.Name = "SmartSearchThread";
            _smartSearch.IsBackground = true;
            _smartSearch.Start();
            // The hint list is filled after the timer callback is built but before the timer
            // starts. Starting the timer above this assignment could let the first tick index an
            // empty list.
            this._watermarkPropertyList = new List<string>()
            {
                "Intraday Cash",
                "Intraday Future",
                "Positional Cash",
                "Positional Future",
                "Options"
            };
            TimerCallback timerCallback = new TimerCallback(SetWaterMarkProperty);
            // Due time 0 shows the first hint at once, then every 2000 ms. The callback runs on a
            // thread-pool thread, not the UI thread, so SetWaterMarkProperty reads SearchText and
            // IsFocused and raises PropertyChanged off the dispatcher.
            _suggestionTimer = new System.Threading.Timer(timerCallback, null, 0, 2000);
        }

        #endregion
        #region Properties

        /// <summary>
        /// SSRawText 
        /// </summary>
        public static string SSRawText
        {
            // Backed by a static field, so every instance reads and writes the same raw text and
            // it survives the view model being recreated.
            get { return _ssRawText; }
            set { _ssRawText = value; }
        }

        /// <summary>
        /// Gets the search result.
        /// </summary>
        /// <value>
        /// The search result.
        /// </value>
        public List<SmartSearchRegion> SearchResult
        {
            // Read-only with no notification, so bindings see a new list only when another member
            // raises "SearchResult" or a dependent property.
            get { return this._searchResult; }
        }

        /// <summary>
        /// Gets or sets the watermarks property.
        /// </summary>
        /// <value>
        /// The watermarks property.
        /// </value>
        public string WatermarksProperty
        {
            get { return _watermarkProperty; }
            set
            {
                _watermarkProperty = value;
                OnPropertyChanged("WatermarksProperty");
            }
        }

        /// <summary>
        /// Gets or sets the search text.
        /// </summary>
        /// <value>
        /// The search text.
        /// </value>
        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                _searchText = value;
                OnPropertyChanged("SearchText");
            }
        }

        /// <summary>
        /// Gets or sets the search input.
        /// </summary>
        /// <value>
        /// The search input.
        /// </value>
        public SmartSearchInput SearchInput
        {
            get { return this._smartSearchTextInput; }
            set
            {
                this._smartSearchTextInput = value;

                this.OnPropertyChanged("SearchInput");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is pop up open.
        /// </summary>
        /// <value>
        /// true if this instance is pop up open; otherwise, false.
        /// </value>
        public bool IsPopupOpen
        {
            get
            {
                return _isPopupOpen;
            }
            set
            {
                if (this._isPopupOpen != value)
                {
                    this._isPopupOpen = value;
                    OnPropertyChanged("IsPopupOpen");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is focused.
        /// </summary>
        /// <value>
        /// true if this instance is focused; otherwise, false.
        /// </value>
        public bool IsFocused
        {
            get
            {
                return _isFocused;
            }
            set
            {
                if (this._isFocused != value)
                {
                    this._isFocused = value;
                    OnPropertyChanged("IsFocused");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is select all.
        /// </summary>
        /// <value>
        /// true if this instance is select all; otherwise, false.
        /// </value>
        public bool IsSelectAll
        {
            get
            {
                return _isSelectAll;
            }
            set
            {
                if (this._isSelectAll != value)
                {
                    this._isSelectAll = value;
                    OnPropertyChanged("IsSelectAll");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is minimized.
        /// </summary>
        /// <value>
        /// true if this instance is minimized; otherwise, false.
        /// </value>
        public bool IsMinimized
        {
            get { return _isMinimized; }
            set
            {
                if (this._isMinimized != value)
                {
                    this._isMinimized = value;
                    OnPropertyChanged("IsMinimized");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is title visible.
        /// </summary>
        /// <value>
        /// true if this instance is title visible; otherwise, false.
        /// </value>
        public bool IsTitleVisible
        {
            get
            {
                return _isTitleVisible;
            }
            set
            {
                if (this._isTitleVisible != value)
                {
                    this._isTitleVisible = value;
                    OnPropertyChanged("IsTitleVisible");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is intellisense pop up open.
        /// </summary>
        /// <value>
        /// true if this instance is intellisense pop up open; otherwise, false.
        /// </value>
        public bool IsIntellisensePopupOpen
        {
            get
            {
                return _isIntellisensePopupOpen;
            }
            set
            {
                if (this._isIntellisensePopupOpen != value)
                {
                    this._isIntellisensePopupOpen = value;
                    OnPropertyChanged("IsIntellisensePopupOpen");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is region list pop up open.
        /// </summary>
        /// <value>
        /// true if this instance is region list pop up open; otherwise, false.
        /// </value>
        public bool IsRegionListPopupOpen
        {
            get
            {
                return _isRegionListPopupOpen;
            }
            set
            {
                if (this._isRegionListPopupOpen != value)
                {
                    // Closing the region popup is refused when no region is selected. ALL is
                    // reselected and a warning is shown, and the early return leaves the popup
                    // flag true and raises no change notification.
                    if (value == false)
                    {
                        if (!this.ModuleList.Any(m => m.Value.IsSelected))
                        {
                            // Indexing with SS_RegionType.ALL throws KeyNotFoundException if
                            // ModuleList lacks that key, and the Any call throws if ModuleList is
                            // null.
                            this.ModuleList[SS_RegionType.ALL].IsSelected = true;
                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult mResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(
                                "Select atleast one or more Regions",
                                Application.Current.MainWindow,
                                CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning,
                                CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                            return;
                        }
                    }
                    this._isRegionListPopupOpen = value;
                    OnPropertyChanged("IsRegionListPopupOpen");
                }
            }
        }

        /// <summary>
        /// Gets or sets the index of the current.
        /// </summary>
        /// <value>
        /// The index of the current.
        /// </value>
        public int CurrentIndex
        {
            get
            {
                return _currentIndex;
            }
            set
            {
                if (this._currentIndex != value)
                {
                    this._currentIndex = value;
                    OnPropertyChanged("CurrentIndex");
                }
            }
        }

        /// <summary>
        /// Gets or sets the index of the suggestion list.
        /// </summary>
        /// <value>
        /// The index of the suggestion list.
        /// </value>
        public int SuggStartIndex
        {
            get { return _suggStartIndex; }
            set
            {
                if (this._suggStartIndex != value)
                {
                    this._suggStartIndex = value;
                    OnPropertyChanged("SuggStartIndex");
                }
            }
        }

        /// <summary>
        /// Gets or sets the suggestion list.
        /// </summary>
        /// <value>
        /// The suggestion list.
        /// </value>
        public List<Suggestion> SuggestionList
        {
            get
            {
                return _suggestionList;
            }
            set
            {
                if (this._suggestionList != value)
                {
                    this._suggestionList = value;
                    OnPropertyChanged("SuggestionList");

                }
            }
        }

        /// <summary>
        /// Gets or sets the selected suggestion.
        /// </summary>
        /// <value>
        /// The selected suggestion.
        /// </value>
        public Suggestion SelectedSuggestion
        {
            get { return _selectedSuggestion; }
            set
            {
                if (this._selectedSuggestion != value)
                {
                    this._selectedSuggestion = value;
                    OnPropertyChanged("SelectedSuggestion");
                }
            }
        }

        /// <summary>
        /// Gets or sets the module list.
        /// </summary>
        /// <value>
        /// The module list.
        /// </value>
        public Dictionary<SS_RegionType, Region> ModuleList
        {
            get { return _moduleList; }
            set
            {
                if (this._moduleList != value)
                {
                    this._moduleList = value;
                    OnPropertyChanged("ModuleList");
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is enter action enable.
        /// </summary>
        /// <value>
        /// true if this instance is enter action enable; otherwise, false.
        /// </value>
        public bool IsEnterActionEnable
        {
            get { return _isEnterActionEnable; }
            set
            {
                if (this._isEnterActionEnable != value)
                {
                    this._isEnterActionEnable = value;
                    this.OnPropertyChanged("IsEnterActionEnable");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is scroll visible.
        /// </summary>
        /// <value>
        /// true if this instance is scroll visible; otherwise, false.
        /// </value>
        public bool IsScrollVisible
        {
            get { return this._isScrollVisible; }
            set
            {
                if (this._isScrollVisible != value)
                {
                    this._isScrollVisible = value;
                    this.OnPropertyChanged("IsScrollVisible");
                }
            }
        }

        /// <summary>
        /// Gets or sets the enter command.
        /// </summary>
        /// <value>
        /// The enter command.
        /// </value>
        public RelayCommand<object> SearchActionCommand { get; set; }

        /// <summary>
        /// Gets or sets the add suggetion command.
        /// </summary>
        /// <value>
        /// The add suggetion command.
        /// </value>
        public RelayCommand<object> AddSuggetionCommand { get; set; }

        /// <summary>
        /// Gets or sets the increment the scroll range command.
        /// </summary>
        /// <value>
        /// The increment the scroll range command.
        /// </value>
        public RelayCommand<object> GetMoreDataCommand { get; set; }

        /// <summary>
        /// Gets or sets the selection changed command.
        /// </summary>
        /// <value>
        /// The selection changed command.
        /// </value>
        public RelayCommand<object> SelectionChangedCommand { get; set; }

        /// <summary>
        /// Gets or sets the cell index changed command.
        /// </summary>
        /// <value>
        /// The cell index changed command.
        /// </value>
        public RelayCommand<object> CellIndexChangedCommand { get; set; }

        /// <summary>
        /// Gets or sets the location changed command.
        /// </summary>
        /// <value>
        /// The location changed command.
        /// </value>
        public RelayCommand<object> LocationChangedCommand { get; set; }

        #endregion
        #region Methods


        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="PName">Name of the p.</param>
        public void OnPropertyChanged(string PName)
        {
            // The null check and invocation read the event field twice. An unsubscribe from
            // another thread in between, such as the timer thread, can make the second read null.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(PName));
            }
        }

        /// <summary>
        /// Rotates the watermark text while the search text is empty.
        /// </summary>
        /// <param name="obj">The object.</param>
        private void SetWaterMarkProperty(object obj)
        {
            // Rotation runs only while the box is unfocused and holds no visible text; otherwise
            // the hint is cleared once and left empty, so typing or focusing never shows a hint
            // over real input.
            if (!this.IsFocused && (string.IsNullOrEmpty(this.SearchText) || string.IsNullOrWhiteSpace(this.SearchText)))
            {
                // _previousChar is the index of the next hint to show. With five entries it walks
                // 0,1,2,3,4 and on the sixth tick wraps to 0, so each hint stays up for one 2000
                // ms timer period.
                if (_previousChar < this._watermarkPropertyList.Count)
                {
                    this.WatermarksProperty = this._watermarkPropertyList[_previousChar];

                    _previousChar++;
                    return;
                }
                else
                {
                    _previousChar = 0;

                    this.WatermarksProperty = this._watermarkPropertyList[_previousChar];

                    _previousChar++;
                    return;
                }
            }
            else if (!string.IsNullOrWhiteSpace(this.WatermarksProperty))
            {
                // The emptiness check keeps this branch from raising WatermarksProperty change
                // notifications on every tick while the user is typing.
                this.WatermarksProperty = string.Empty;
            }
        }

        /// <summary>
        /// Called when [popup is open].
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        private void OnPopupIsOpen(bool value)
        {
            // The flag is inverted: a true value from SSUtility closes the popup and is passed
            // unchanged to OnMinimize.
            this.IsPopupOpen = !value;
            this.OnMinimize(value);
        }

        /// <summary>
        /// Determines whether [is pop up open].
        /// </summary>
        /// <returns></returns>
        private bool GetIsPopupOpen()
        {
            return this.IsPopupOpen;
        }

        #endregion
    }
}
