using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Research
{
    public partial class ResearchCallControl
    {
        /// <summary>
        /// True only while a market depth link (lnkBuyMktDepth_Click and the other lnk…MktDepth…_Click
        /// handlers) hands its scrip on to ShowMarketDepth; each link
        /// clears it again afterwards.
        /// </summary>
        private bool isMarketDepth;

        /// <summary>
        /// Set by the normal scrip's refresh button (btnLTPRefNormal_Click) before it asks for a quote.
        /// </summary>
        private bool tickClicked;

        /// <summary>
        /// The scrip code of the buy adjustment leg whose depth lnkMktDepthAdjBuy_Click shows (empty until set).
        /// </summary>
        private string buyAdjScripCode = string.Empty;

        /// <summary>
        /// The scrip code of the sell adjustment leg whose depth lnkMktDepthAdjSell_Click shows (empty until set).
        /// </summary>
        private string sellAdjScripCode = string.Empty;

        /// <summary>
        /// The side (Constants.DefaultBuySell or Constants.DefaultSell) that the CC buy and sell buttons
        /// set before they show ccOrderDialog.
        /// </summary>
        private string noticeType = string.Empty;

        /// <summary>
        /// The CC order dialog that btnBuyScripCC_Click and btnSellScripCC_Click show; while none is set,
        /// the buttons only change noticeType.
        /// </summary>
        private Window ccOrderDialog;

        /// <summary>
        /// The contract selection of the call being entered: jc tells whether a contract is
        /// selected, jd its exchange, je its segment, jf its scrip code, jh, ji and jj the rest of its
        /// cached symbol fields; cbInstrumentType_SelectionChanged clears them all. The selection and the scrip box
        /// (kv) are those that SetScrip fills when a scrip is chosen (existingScrip, exchange, scripCode, txtScrip).
        /// </summary>
        private bool jc { get { return existingScrip; } set { existingScrip = value; } }
        private string jd { get { return exchange; } set { exchange = value; } }
        private string je = string.Empty;
        private string jf { get { return scripCode; } set { scripCode = value; } }
        private TextBox kv { get { return txtScrip; } }
        private string jh = string.Empty;
        private string ji = string.Empty;
        private string jj = string.Empty;

        /// <summary>
        /// The row of the call being edited; -1 while a new call is being added (btnAddCall_Click,
        /// btnSubmitResearch_Click).
        /// </summary>
        private int jk = -1;

        /// <summary>
        /// The first call of the list, kept when a leg is added and cleared when a basket is submitted.
        /// </summary>
        private ResearchCallBaseData jo;

        /// <summary>
        /// Opens the market depth of the scrip on its exchange for the research call screen, as the
        /// client opens every other module's depth (TradeTigerClient.InvokeMarketDepth).
        /// </summary>
        private void ShowMarketDepth(string exchange, string scripCode)
        {
            TradeTigerClient.Reference.InvokeMarketDepth(exchange, scripCode, true, null, Constants.TTModules.ResearchCall);
        }

        /// <summary>
        /// The validation texts that the research call checks (IsValidCall) show: each is valued by its
        /// own name, as Global's Constants values the names it holds.
        /// </summary>
        private static class Strings
        {
            internal const string ResearchCall_ValidationMarketDepth = "ResearchCall_ValidationMarketDepth";
            internal const string ResearchCall_ValidationCorpus = "ResearchCall_ValidationCorpus";
            internal const string ResearchCall_ValidationRecQty = "ResearchCall_ValidationRecQty";
            internal const string ResearchCall_ValidationCount = "ResearchCall_ValidationCount";
        }
    }
}
