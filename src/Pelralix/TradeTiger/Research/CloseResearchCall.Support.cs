using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.GraphSettings;

namespace Pelralix.TradeTiger.Research
{
    /// <summary>The call's details that the close-call window copies, edits and closes.</summary>
    public partial class AdvancedResearchCall
    {
        public BindingList<ResearchCallBaseData> ListResDetail { get; set; }
        public string Exchange { get; set; }
        public string StrategyName { get; set; }
        public string ReasonToClose { get; set; }
        public string Tradingtype { get; set; }
        public string Strikeprice { get; set; }
        public string Sector { get; set; }
        public string Script { get; set; }
        public string Relevance { get; set; }
        public string OptionType { get; set; }
        public string Moreinfo { get; set; }
        public string Month { get; set; }
        public string Instrumenttype { get; set; }

        /// <summary>The research ids the window closes.</summary>
        public List<string> CloseResearchCall { get; set; }
    }

    /// <summary>A leg's stop loss, segment, live rate, order quantity key and RMS value that the close-call window reads and sets.</summary>
    public partial class ResearchCallBaseData
    {
        public string OrderQty { get; set; }
        public string RMS { get; set; }
        public string StopLoss { get; set; }
        public string Segment { get; set; }
        public string ResLive { get; set; }
        public string ResCallLIVERate { get; set; }
    }

    /// <summary>The close-call window's event names (each holds its own name, as Global.Constants' do).</summary>
    internal static class ConstantsEvent
    {
        internal const string CloseCloseCallWindow = "CloseCloseCallWindow";
        internal const string OPEN_BELVINO = "OPEN_BELVINO";
    }

    /// <summary>The text a drop must carry to be let into the close-call window's boxes.</summary>
    internal static class ConstantsLogger
    {
        internal const string COPY_PASTE_ALLOWED = "COPY_PASTE_ALLOWED";
    }

    /// <summary>The close-call window's key filters, handed on to the settings controls' IsNumericKey.</summary>
    internal static class KeyBoardEvents
    {
        internal static void EnableDecimal(TextBox textBox, KeyEventArgs e) { textBox.IsNumericKey(e, true); }

        internal static void EnableNumeric(TextBox textBox, KeyEventArgs e, bool allowDecimal) { textBox.IsNumericKey(e, allowDecimal); }
    }
}
