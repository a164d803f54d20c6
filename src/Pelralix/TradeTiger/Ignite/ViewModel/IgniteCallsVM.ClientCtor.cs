using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    /// <summary>
    /// The members the client's call-watch builder (TradeTigerClient.CreateCallWatch) and the XLT picks
    /// loader set on the call watch view model.
    /// </summary>
    public partial class IgniteCallsVM
    {
        /// <summary>Says whether the server of the calls is connected.</summary>
        public delegate bool OnserverConnectedHandler();

        /// <summary>The call watch of the given module (Ignite calls, XLT picks ...).</summary>
        public IgniteCallsVM(Constants.eAccessModule module)
        {
            eProdType = module;
        }

        /// <summary>A call's order, with the tick it is placed at.</summary>
        public IgniteOrderPlaceAgrsNew OnIgnitePlaceOrder;

        /// <summary>A call was updated.</summary>
        public OnIgnitecallUpdateHandler OnIgnitecallUpdated;

        /// <summary>The call grid saved as a report.</summary>
        public OnIgniteSaveReportAgrs OnIgniteSaveReport;

        /// <summary>A call's chart.</summary>
        public OnIgniteShowChart OnInvokeShowChart;

        /// <summary>Asked whether the server of the calls is connected.</summary>
        public OnserverConnectedHandler OnserverConnected;

        /// <summary>
        /// The display's scale changed. The call watch's rows are bound to the view, which scales with the
        /// window, so nothing of the view model changes.
        /// </summary>
        public void OnDisplayScaling(object sender, double scale)
        {
        }
    }
}
