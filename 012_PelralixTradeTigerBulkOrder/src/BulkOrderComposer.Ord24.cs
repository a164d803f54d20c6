using System.Collections.Generic;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Fields of BulkOrderComposer that BulkOrderComposer.7 reads and no piece declares; each has the
    /// type its uses give.
    /// </summary>
    public partial class BulkOrderComposer
    {
        // The sides (the row's BUY_SELL text) and the tokens (the row's TOKENNO text) whose rows
        // tbBrokerageLink_Click takes into the brokerage and tax breakdown. No file gives their
        // contents, and no piece fills them, so they start empty and no row is taken in.
        private readonly List<string> SttSymbolList = new List<string>();
        private readonly List<string> SttExchangeCodeList = new List<string>();
    }
}
