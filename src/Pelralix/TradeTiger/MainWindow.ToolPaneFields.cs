using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Core;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Main window state that the TradeHunter and XLT window builders read (SC, TC, CreateXltOptCallGenerationWindow ...). Obfuscated names are kept
    /// as the callers read them; each is assigned by its Create* method before use.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The option sheet / option chain pane (CreateOptionSheetToolWindow) and the smart option pane
        /// (CreateSmartOptionToolWindow): made once per key, looked up again by key when already docked.
        /// </summary>
        ToolWindow kg;

        /// <summary>
        /// The empty work CreateOptionSheetToolWindow hands the dispatcher at Background priority, so that the pane just
        /// docked is laid out before the chain is put in it.
        /// </summary>
        readonly System.Action ji = delegate { };

        /// <summary>
        /// The advance bulk order pane (CreateAdvanceBulkOrderToolwindow).
        /// </summary>
        ToolWindow toolWndAdvanceBulkOrder;

        /// <summary>
        /// The aggregate OI pane (CreateAggregateOIToolWindow).
        /// </summary>
        ToolWindow kq;

        /// <summary>
        /// The ignite call performance pane (CreateIgniteCallPerformToolWindow).
        /// </summary>
        ToolWindow kr;

        /// <summary>
        /// The ignite call watch pane (CreateIgniteCallWatchToolWindow).
        /// </summary>
        ToolWindow ks;

        /// <summary>
        /// The Xlt call log window (CreateXltCallLogWindow); cleared when it closes.
        /// </summary>
        DXWindow kt;

        /// <summary>
        /// The Xlt call generation window (CreateXltCallGenerationToolWindow); cleared when it closes.
        /// </summary>
        DXWindow ku;

        /// <summary>
        /// The ignite odd enhancer window (CreateIgniteOddEnhancerToolWindow); cleared when it closes.
        /// </summary>
        DXWindow kv;

        /// <summary>
        /// The trade hunter call generation window (CreateTradeHunterCallGenerationToolWindow); cleared when it closes.
        /// </summary>
        DXWindow kw;

        /// <summary>
        /// The trade hunter level watch pane (CreateTradeHunterLevelWatchToolWindow).
        /// </summary>
        ToolWindow kx;

        /// <summary>
        /// The TH caveat scanner pane (CreateTHCeveatScannerToolWindow).
        /// </summary>
        ToolWindow ky;

        /// <summary>
        /// The TH DATR scanner pane (CreateTHDatrScannerToolWindow).
        /// </summary>
        ToolWindow kz;

        /// <summary>
        /// The pane made by MainWindow.SC.
        /// </summary>
        ToolWindow la;

        /// <summary>
        /// The pane made by MainWindow.TC.
        /// </summary>
        ToolWindow lb;

        /// <summary>
        /// The Xlt option call watch pane (CreateXltOptCallWatchToolWindow).
        /// </summary>
        ToolWindow lc;

        /// <summary>
        /// The Xlt option call performance pane (CreateXltOptCallPerformanceToolWindow).
        /// </summary>
        ToolWindow ld;

        /// <summary>
        /// The management dashboard pane (CreateManagementDashboard).
        /// </summary>
        ToolWindow le;

        /// <summary>
        /// The Xlt option call generation window (CreateXltOptCallGenerationWindow); cleared when it closes (MainWindow.als).
        /// </summary>
        DXWindow lf;
    }
}
