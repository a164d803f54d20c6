/*
 * Base contract for keyword parsers. SearchParams reads the search words and input, and the parser
 * it returns carries the extracted values in Params.
 */
using System.Collections.Generic;

namespace Pelralix.TradeTiger.Tools
{
    public abstract class ParamHunt
    {
        public abstract ParamHunt SearchParams(object sender, List<SearchWord> SearchWords, ref SmartSearchInput SsInput);
        public abstract Dictionary<SSConstants.SS_Params, object> Params { get; set; }
    }
}
