using System;
using System.IO;
using System.Linq;
using Pelralix.TradeTiger.Global;
using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.Research.Controls
{
    /// <summary>
    /// What the research watch's tab change (tbcTabControl_SelectionChanged, wired by its constructor) calls, in a plain
    /// form from the watch's own steps.
    /// </summary>
    public partial class UCResearchWat
    {
        /// <summary>
        /// Reloads the current product's tab (the form the tab change hands to the UI thread).
        /// </summary>
        private void LoadTabData()
        {
            this.LoadTabData(currentProductType);
        }

        /// <summary>
        /// Reloads the rows of the research grid for the given product's tab.
        /// </summary>
        private void LoadTabData(string productType)
        {
            ti.RefreshData();
        }

        /// <summary>
        /// Prepares the research grid's columns (the watch's own column set-up, Init).
        /// </summary>
        private void PrepareGrid()
        {
            this.Init();
        }

        /// <summary>
        /// Restores the layout saved for the current product (the file mnuSaveLayout_Click writes), when one is saved.
        /// </summary>
        private void ApplyLayout()
        {
            string file = ResearchLayoutFile();
            if (File.Exists(file))
            {
                ti.RestoreLayoutFromXml(file);
            }
        }

        /// <summary>
        /// Refreshes the research grid's rows.
        /// </summary>
        private void RefreshView()
        {
            ti.RefreshData();
        }

        /// <summary>
        /// Applies the watch's grid appearance (SetGridAppearanceSettings) for the alert colours.
        /// </summary>
        private void ApplyAlertColour()
        {
            this.SetGridAppearanceSettings();
        }

        /// <summary>
        /// Applies the watch's grid appearance (SetGridAppearanceSettings) for the refresh colours.
        /// </summary>
        private void ApplyRefreshColour()
        {
            this.SetGridAppearanceSettings();
        }
    }

    /// <summary>
    /// The names of the research watch's grid layouts, each holding its own name.
    /// </summary>
    public static class ResLayout
    {
        /// <summary>The full layout.</summary>
        public const string FullLayout = "FullLayout";

        /// <summary>The simple layout.</summary>
        public const string SimpleLayout = "SimpleLayout";
    }

    /// <summary>
    /// The grid step the research watch's tab change calls and the grid does not hold.
    /// </summary>
    public static class ResearchWatchGridExtensions
    {
        /// <summary>
        /// Removes the column bound to the given field, when the grid has one.
        /// </summary>
        public static void RemoveColumn(this GridControl grid, string fieldName)
        {
            GridColumn column = grid.Columns[fieldName];
            if (column != null)
            {
                grid.Columns.Remove(column);
            }
        }
    }

    /// <summary>
    /// The act-on-call step of the research watch's context menu (UCResearchWat.mnuItemActOnCall_Click): the selected call is
    /// ordered through the research order path, as the commodity watch's act on call does it (UCCommWatch
    /// SendOrderFromResearchCall: ResearchOrder.PlaceCallOrder of the call's own trade type).
    /// </summary>
    public sealed class ActOnCallManager
    {
        private static readonly ActOnCallManager reference = new ActOnCallManager();

        /// <summary>The one act-on-call manager.</summary>
        public static ActOnCallManager Reference
        {
            get { return reference; }
        }

        /// <summary>Orders a simple call (a row of the simple calls' grid).</summary>
        public void ActOnTerminal(IResearchCallBaseData call)
        {
            if (call == null)
                return;
            ResearchOrder.ResearchOrderRef.PlaceCallOrder(call, ResearchUtility.RecommendationTypes.GetOrderTypeForRecomNew(call.OrderTradeType), Constants.IgOrderType.Normal, false);
        }

        /// <summary>Orders a leg of an advanced call (a detail-grid row) of the given product as a single call.</summary>
        public void ActOnTerminal(ResearchCallBaseData call, string productType)
        {
            ActOnTerminal(call);
        }

        /// <summary>Orders an advanced call (a main-grid row) on its first leg; a call without legs orders nothing.</summary>
        public void ActOnTerminal(AdvancedResearchCall call)
        {
            if (call != null && call.ResearchDataList != null)
                ActOnTerminal(call.ResearchDataList.FirstOrDefault());
        }
    }

    /// <summary>
    /// The usage counts the research watch's order-item limit check (UCResearchWat.MaxOrderItemLimitReached) compares with
    /// its caps. Nothing keeps these counts, so each count cannot be established and throws; the check's own catch then
    /// reports the limit as reached, and the update stays refused.
    /// </summary>
    public static class USFunctions
    {
        /// <summary>The MIS calls used over the given period: not kept anywhere, so it cannot be counted.</summary>
        public static int GetMISCount(int period) { throw new NotSupportedException("GetMISCount"); }

        /// <summary>The BTST calls used over the given period: not kept anywhere, so it cannot be counted.</summary>
        public static int GetBTSTCount(int period) { throw new NotSupportedException("GetBTSTCount"); }

        /// <summary>The delivery calls used over the given period: not kept anywhere, so it cannot be counted.</summary>
        public static int GetDeliveryCount(int period) { throw new NotSupportedException("GetDeliveryCount"); }

        /// <summary>The alpha calls used over the given period: not kept anywhere, so it cannot be counted.</summary>
        public static int GetAlphaCount(int period) { throw new NotSupportedException("GetAlphaCount"); }

        /// <summary>The options calls used over the given period: not kept anywhere, so it cannot be counted.</summary>
        public static int GetOptionsCount(int period) { throw new NotSupportedException("GetOptionsCount"); }

        /// <summary>The momentum calls used over the given period: not kept anywhere, so it cannot be counted.</summary>
        public static int GetMomentumCount(int period) { throw new NotSupportedException("GetMomentumCount"); }

        /// <summary>The positional calls used over the given period: not kept anywhere, so it cannot be counted.</summary>
        public static int GetPositionalCount(int period) { throw new NotSupportedException("GetPositionalCount"); }

        /// <summary>The calls of the given condition or code used over the given period: not kept anywhere, so it cannot be counted.</summary>
        public static int GetHCCount(string condition, int period) { throw new NotSupportedException("GetHCCount"); }
    }

    /// <summary>
    /// The momentum order items the order-item limit check tells apart, numbered as its own count conditions give them
    /// ("orderitemnumber in ( 2,20)" for SLC/MLC, "( 3,21)" for SLP/MLP).
    /// </summary>
    public enum EFCallType2
    {
        SLC = 2,
        SLP = 3,
        MLC = 20,
        MLP = 21
    }
}
