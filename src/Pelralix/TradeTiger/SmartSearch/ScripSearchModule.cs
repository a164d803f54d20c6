using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// The scrip search of the smart search's market region (SmartSearchWindow's PerformSearch and
    /// SearchATMIVScrip read it as the region's first module, its RefreshSearch as the module of the NSE, BSE and F&amp;O
    /// scrips). It lists the cash scrips of the scrip master that the typed text names, in the order of
    /// the scrip master search (Global ScripSearch.GetScripList: symbol, company name, short name, alias ...), at most
    /// four unless more is asked for, as the other search modules of the search do.
    /// </summary>
    public class ScripSearchModule : IModule, INotifyPropertyChanged
    {
        private readonly ObservableCollection<ISearchResult> _result = new ObservableCollection<ISearchResult>();
        private ISearchResult _selectedItem;

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public SS_Modules ModuleName { get { return SS_Modules.SCRIP; } }

        public ObservableCollection<ISearchResult> Result { get { return _result; } }

        public ISearchResult SelectedItem { get { return _selectedItem; } set { _selectedItem = value; OnPropertyChanged("SelectedItem"); } }

        /// <summary>The input the last search ran on; SSUtility.PerformSearch searches it again.</summary>
        public SmartSearchInput InputData { get; private set; }

        /// <summary>Whether every match is listed rather than the first four.</summary>
        public bool IsMoreClick { get; set; }

        /// <summary>The columns the rows show (SSUtility.PerformSearch sets them: all of them, or the ATM ones).</summary>
        public SS_ColumnType VisibleColumns { get; set; }

        public void UpdateResult(SmartSearchInput data, bool isMoreClick)
        {
            _result.Clear();
            InputData = data;
            IsMoreClick = isMoreClick;
            if (data != null && !string.IsNullOrWhiteSpace(data.RawText))
            {
                // As the smart search's equity scrip lookup does: the first word is the symbol, the whole text the
                // original input, both exchanges (index 2).
                string text = data.RawText.Trim().ToUpper();
                foreach (CashScripMaster scrip in ScripSearch.GetScripList(text.Split(' ')[0], text, 2))
                {
                    if (_result.Count == 4 && !IsMoreClick)
                    {
                        break;
                    }
                    SS_ScripModel row = _result.OfType<SS_ScripModel>().FirstOrDefault(r => r.ScripName == scrip.TradingSymbol);
                    if (row == null)
                    {
                        row = new SS_ScripModel { ScripName = scrip.TradingSymbol, CompanyName = scrip.CompanyName, Exchange = scrip.Exchange, ModuleType = SS_ModuleType.Scrip };
                        _result.Add(row);
                    }
                    // A scrip listed on both exchanges is one row with its code on each.
                    CashScripMaster bse;
                    if (MarketData.BCScripmaster.TryGetValue(scrip.ScripCode, out bse) && bse == scrip)
                    {
                        row.BCScripcode = scrip.ScripCode;
                    }
                    else
                    {
                        row.NCScripCode = scrip.ScripCode;
                    }
                }
            }
            OnPropertyChanged("Result");
        }

        public void ClearResult()
        {
            _result.Clear();
            IsMoreClick = false;
            OnPropertyChanged("Result");
        }
    }
}
