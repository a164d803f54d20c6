/*
 * Holds one command entry as plain data: its module and command word as text, alias strings,
 * display text, a list of CommandDetails parameters and two extra strings from the keyword file.
 * Every property only stores or returns its value with no checks.
 */
using System.Collections.Generic;

namespace Pelralix.TradeTiger.SmartSearch {
    public class SearchCommandWord {
        private string _commandModule;
        private string _commandWord;
        /// <summary>
        /// Left null until assigned, since the class never creates the list itself.
        /// </summary>
        private List<string> _commandAlias;
        private string _commandText;
        private List<CommandDetails> _commandParams;

        public string CommandModule { get => _commandModule; set => _commandModule = value; }
        public string CommandWord { get => _commandWord; set => _commandWord = value; }
        public List<string> CommandAlias { get => _commandAlias; set => _commandAlias = value; }
        public string CommandText { get => _commandText; set => _commandText = value; }
        public List<CommandDetails> CommandParams { get => _commandParams; set => _commandParams = value; }
        /// <summary>The key and output specifications of the keyword file's row (SmartSearchViewModel.LoadFromExcel).</summary>
        public string eloPerCon { get; set; }
        public string eloTraReps { get; set; }
    }
}
