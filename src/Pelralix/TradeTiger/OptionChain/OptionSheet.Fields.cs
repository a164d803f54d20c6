using System.Collections.Generic;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OptionChain
{
    /// <summary>
    /// The sheet's fields that its members read, each typed as its uses give it
    /// (the obfuscated names stay).
    /// </summary>
    public partial class OptionSheet
    {
        /// <summary>The row under the mouse when a price cell is clicked (GetFocusedRow as DerivativeOptionChain); the double-click handler reads it.</summary>
        private DerivativeOptionChain fb;
        /// <summary>The field name of the clicked column (GridColumn.FieldName).</summary>
        private string fa;
        /// <summary>The hit info of the last click on the chain (TableView.CalcHitInfo).</summary>
        private TableViewHitInfo fc;
        /// <summary>The rows of the chain, one a strike (FirstOrDefault/Add/Remove/Clear).</summary>
        private List<DerivativeOptionChain> es = new List<DerivativeOptionChain>();
        /// <summary>The at-the-money row (FindATMStrike), cached for the greeks.</summary>
        private DerivativeOptionChain fx;
        /// <summary>The filter the chain was last loaded with (SyncGetAmoExpiryFilterList).</summary>
        private OptionChainFilterCriteria fe;
        /// <summary>The filter the greeks were last computed for (reset with new OptionGreekFilterCriteria).</summary>
        private OptionGreekFilterCriteria ff;
        /// <summary>The selected expiry, AMO expiry and segment/symbol of the chain.</summary>
        private string gh, gi, gk;
        /// <summary>The strike range (GeneralSettings.Instance.optionChainRange as Int32).</summary>
        private int gj;
        /// <summary>The total row is on.</summary>
        private bool gm;
        /// <summary>The timer the sheet stops when the chain is cleared (IsEnabled/Stop).</summary>
        private DispatcherTimer fr;
        /// <summary>The figures of the option pricing and greeks (Black-Scholes): rates, time, volatility, d1/d2 and their normal distributions, price.</summary>
        private double fh, fi, fj, fk, fl, fm, fn, fo, fp, fq;
        private double K, L, M, N, O, P, Q, R, S, T;
        /// <summary>The chain's segment, underlying and expiry as the user chose them, and its strike range (sent with the UAT record and the greeks filter).</summary>
        private string segment, headSecurityName, selectedExpiryDate;
        private int selectedRange;
        /// <summary>The market-watch keys collected for the selected expiry (emptied before each collection).</summary>
        private List<string> MKList;
        /// <summary>Set when chain data has come in since the last check.</summary>
        private bool isDataReceived;
        /// <summary>The chain's refresh timer (IsEnabled/Stop/Start).</summary>
        private DispatcherTimer optionChainTimer;
    }
}
