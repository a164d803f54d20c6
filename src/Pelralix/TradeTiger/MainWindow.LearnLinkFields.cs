using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Main window state that its handlers read (mktWatchControl_OnEnableDisableOnMarketWatch, AddLearnIconInHeader). Obfuscated names are kept
    /// as the callers read them.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The learn links of the panel headers (AddLearnIconInHeader): entry name -> (tool window key the entry belongs to,
        /// tooltip of its help button). Nothing fills it, so it starts empty and no help button is added until
        /// entries are put in.
        /// </summary>
        Dictionary<string, Tuple<string, string>> km = new Dictionary<string, Tuple<string, string>>();

        /// <summary>
        /// The market watch control InitializeMarketWatchControl creates and wires its handlers to.
        /// </summary>
        MarketWatchControl iu;
    }
}
