using System.Linq;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using CustomMessageBoxControl = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger.Research.Controls
{
    public partial class UCCommWatch
    {
        /// <summary>
        /// Switches the column-header menu of the watch's grid view on or off (the constructor
        /// switches it off; row menus stay with the grid's context menu).
        /// </summary>
        private static void HideGridMenu(TableView view, bool show)
        {
            if (view != null)
                view.IsColumnMenuEnabled = show;
        }

        /// <summary>
        /// Shows the details of a double-clicked call (its name, message, recommender, status and
        /// times) in the program's message box.
        /// </summary>
        private static void DisplayCallDetail(IResearchCallMasterData call)
        {
            if (call == null)
                return;
            string detail = "Call: " + call.CallName + "\n" + call.Message + "\nRecommended by: " + call.RecommendedBy +
                            "\nStatus: " + call.Status + "\nCreated: " + call.CreatedDateTime + "\nUpdated: " + call.UpdatedDateTime;
            CustomMessageBoxControl.Show(detail, Constants.MessageBoxTitle,
                CustomMessageBoxControl.MessageBoxButton.OK, CustomMessageBoxControl.MessageBoxIcon.Information,
                CustomMessageBoxControl.SetButtonFocus.None);
        }

        /// <summary>
        /// Opens the order entry for a research call row, on the side its recommendation names, as
        /// the today's-calls watch acts on a call (ResearchOrder.PlaceCallOrder keeps its checks).
        /// </summary>
        private static void SendOrderFromResearchCall(IResearchCallBaseData call)
        {
            if (call == null)
                return;
            ResearchOrder.ResearchOrderRef.PlaceCallOrder(call, ResearchUtility.RecommendationTypes.GetOrderTypeForRecomNew(call.OrderTradeType), Constants.IgOrderType.Normal, false);
        }

        /// <summary>
        /// A leg of an advanced call (a detail-grid row) of the given product is ordered as a
        /// single call.
        /// </summary>
        private static void SendOrderFromResearchCall(ResearchCallBaseData call, string productType)
        {
            SendOrderFromResearchCall(call);
        }

        /// <summary>
        /// An advanced call (a main-grid row) is ordered on its first leg; a call without legs
        /// opens nothing.
        /// </summary>
        private static void SendOrderFromResearchCall(AdvancedResearchCall call)
        {
            if (call != null && call.ResearchDataList != null)
                SendOrderFromResearchCall(call.ResearchDataList.FirstOrDefault());
        }
    }
}
