/*
 * Holds the parsed form of a smart-search query: the raw text, the recognized commands, scrips,
 * modules and parameters, and the leftover unrecognized words. OnEnterCmd holds an ActionCommand
 * that bundles a command, module, parameters and selected result. All members are public fields,
 * and the lists and dictionaries start null.
 */
using System.Collections.Generic;


namespace Pelralix.TradeTiger.SmartSearch
{
    
    public class SmartSearchInput
    {
        public string RawText;
        public bool isCommand;
        public ActionCommand OnEnterCmd;
        public List<SS_Command> Command;
        public List<ScripDetail> Scrips;
        public List<SearchModule> Modules;
        public Dictionary<SS_Params, object> Params;
        public List<string> UnrecognizedWords;
        public bool IsFocusedModule;
    }
    
    public class ActionCommand
    {
        public SS_Command Command;
        public SS_Modules Module;
        public Dictionary<SS_Params, object> Params;
        public ISearchResult SelectedSearchItem;
    }
}
