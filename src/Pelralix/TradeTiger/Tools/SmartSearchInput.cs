using System.Collections.Generic;

namespace Pelralix.TradeTiger.Tools
{
    /// <summary>
    /// One parsed entry of the search box: the raw text, the commands and modules recognised in
    /// it, its scrips and unrecognised words, and the parameters the module's ParamHunt gathered.
    /// </summary>
    public class SmartSearchInput
    {
        public string RawText;
        public bool isCommand;
        public ActionCommand OnEnterCmd;
        public List<SSConstants.SS_Command> Command;
        public List<SSConstants.SS_Modules> Module;
        public List<ScripDetail> Scrips;
        public Dictionary<SSConstants.SS_Params, object> Params;
        public List<string> UnrecognizedWords;
    }

    /// <summary>
    /// What Enter runs: the first command and module of the input, with its parameters.
    /// </summary>
    public class ActionCommand
    {
        public SSConstants.SS_Command Command;
        public SSConstants.SS_Modules Module;
        public Dictionary<SSConstants.SS_Params, object> Params;
    }

    /// <summary>
    /// The outcome of matching one word against a keyword table: the value it stands for, its
    /// kind, and whether it matched.
    /// </summary>
    public class SearchSplit
    {
        public string UValue;
        public SSConstants.KeyWordType KeyWordType;
        public bool IsValid;
    }
}
