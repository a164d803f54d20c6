using System.Collections.Generic;

namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// One row a search module lists (scrip, order, news item, tool ...).
    /// </summary>
    public interface ISearchResult
    {
    }

    /// <summary>
    /// A search module of a region: fills its results from a parsed input and clears them.
    /// </summary>
    public interface IModule
    {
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
    }

    /// <summary>
    /// The chart a search word opens: its load option.
    /// </summary>
    public class ChartParamInfo
    {
        public SS_ChartOption ChartOption { get; set; }
    }
}
