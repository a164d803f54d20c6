using System.Collections.Generic;
using System.Linq;

namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// The command words the market watch hunters (SSMarketWatch, SSLocalMarketWatch, SSGlobalMarketWatch,
    /// SSPredefinedMarketWatch) look for.
    /// </summary>
    public enum DictionaryWord
    {
        ADD,
        BLANK,
        LOAD,
        NEW
    }

    /// <summary>
    /// The search's keyword texts, looked up by word. The hunters compare them with typed words and command names
    /// upper-cased, so each keyword is its own name (as SS_Command's members are
    /// the words themselves).
    /// </summary>
    public static class DictionaryData
    {
        public static readonly Dictionary<DictionaryWord, string> Keywords = new Dictionary<DictionaryWord, string>
        {
            { DictionaryWord.ADD, DictionaryWord.ADD.ToString() },
            { DictionaryWord.BLANK, DictionaryWord.BLANK.ToString() },
            { DictionaryWord.LOAD, DictionaryWord.LOAD.ToString() },
            { DictionaryWord.NEW, DictionaryWord.NEW.ToString() }
        };

        /// <summary>
        /// The search's exchange words and the exchange each names: SearchData.dicExchanges (which SSOrder,
        /// SSNetPosition and SSDPSR read at the same step), keyed upper-case as SSMarketWatch and
        /// SSPredefinedMarketWatch look the typed word up.
        /// </summary>
        public static Dictionary<string, string> Exchanges
        {
            get { return SearchData.dicExchanges.ToDictionary(e => e.Key.ToUpper(), e => e.Value); }
        }
    }
}
