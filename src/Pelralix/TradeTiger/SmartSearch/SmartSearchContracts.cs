using System.Collections.Generic;
using System.ComponentModel;

namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// One row a search module lists (scrip, order, news item, tool ...).
    /// </summary>
    public interface ISearchResult
    {
    }

    /// <summary>
    /// A search module of a region: its module, the result the user selected in it, fills its results from a parsed input
    /// and clears them.
    /// </summary>
    public interface IModule
    {
        SS_Modules ModuleName { get; }
        ISearchResult SelectedItem { get; set; }
        void UpdateResult(SmartSearchInput data, bool isMoreClick);
        void ClearResult();
    }

    /// <summary>
    /// A module's parameter hunter: reads the search words into Params and returns itself.
    /// </summary>
    public interface ParamHunt
    {
        ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput);
        Dictionary<SS_Params, object> Params { get; set; }
    }

    /// <summary>
    /// A module named in the typed text and how it was chosen.
    /// </summary>
    public class SearchModule
    {
        public SS_Modules ModuleName { get; set; }
        public ModuleSelectedBy SelectedBy { get; set; }
    }

    /// <summary>
    /// A command of the keyword list: its text and the module it belongs to.
    /// </summary>
    public class CommandDetails
    {
        public string Command { get; set; }
        public string ModuleName { get; set; }

        /// <summary>The group of alternatives the keyword belongs to, and whether it sends an SMS (a "/" in it).</summary>
        public int Group { get; set; }
        public bool IsSendSMS { get; set; }

        /// <summary>
        /// As the keyword file's plain keywords are: upper case, unless the text holds the case marker &lt;&lt;NL&gt;&gt;.
        /// </summary>
        public void FormatText()
        {
            if (Command != null && !Command.Contains("<<NL>>"))
            {
                Command = Command.ToUpper();
            }
        }
    }

    /// <summary>
    /// The chart a search word opens: its load option.
    /// </summary>
    public class ChartParamInfo
    {
        public SS_ChartOption ChartOption { get; set; }
    }

    /// <summary>
    /// A chart interval read from the typed text: its figure and whether it counts days or minutes.
    /// </summary>
    public class ChartIntervalInfo
    {
        public string Id { get; set; }
        public SS_DaysMinutesAlias Alias { get; set; }
    }

    /// <summary>
    /// A suggestion the search box lists under the typed text.
    /// </summary>
    public class Suggestion
    {
    }

    /// <summary>
    /// A region of the search results (its SS_RegionType name) that the user shows or hides; a
    /// change of IsVisible is raised so the view model can bring the other regions in line.
    /// </summary>
    public class Region : INotifyPropertyChanged
    {
        private bool _isVisible;

        public event PropertyChangedEventHandler PropertyChanged;

        public string RegionType { get; set; }

        public bool IsEnabled { get; set; }

        /// <summary>
        /// Whether the region is selected: when the popup closes with no region selected the view
        /// model selects ALL, and the module visibility update at login clears ALL's selection.
        /// </summary>
        public bool IsSelected { get; set; }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                _isVisible = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("IsVisible"));
                }
            }
        }
    }

    /// <summary>
    /// The trading API's texts the search views compare and log with: the separator of a log line's
    /// parts and the order types as the API names them (upper case).
    /// </summary>
    internal static class TTApiConstants
    {
        public const string Delimeter = " : ";
        public const string OrderType_Market = "MARKET";
        public const string OrderType_Limit = "LIMIT";
    }
}
