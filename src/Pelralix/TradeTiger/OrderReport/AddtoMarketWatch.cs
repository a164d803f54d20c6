/*
 * Packages a list of market-watch items under a key and hands it to whoever subscribes to
 * OnAddToMarketWatch. Callers set LstMarketWatch, ReportID, CustomerID and optionally Segment,
 * then call Execute. Execute builds the key from the segment, MessageInfo.MarketWatch and the
 * report id, and adds a suffix that depends on the logged-in user type. The tuple passed to the
 * handler carries the report id, that key and the same list instance. Errors are reported through
 * GeneralEvents rather than thrown to the caller.
 */
#region NameSpaces
using System;
using System.Collections.Generic;
using System.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
#endregion


namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Add to Market Watch
    /// </summary>
    public partial class AddtoMarketWatch : IExecute
    {
        /// <summary>
        /// AddMarketWatch Action
        /// </summary>
        public Action<Tuple<ReportsName, string, List<MarketWatchItem>>> OnAddToMarketWatch;

        #region Private Data
        /// <summary>
        /// stores list of all the MarketWatchItem
        /// </summary>
        private List<MarketWatchItem> l_LstMarketWatch;
        /// <summary>
        /// Starts as the equity segment's string form and becomes the first part of every key built
        /// in Execute unless Segment is assigned first.
        /// </summary>
        private string _segment = (Constants.SegmentType.Equity).ToString();
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public AddtoMarketWatch()
        {
        }
        #endregion

        #region Public API
        /// <summary>
        /// For Noting Segment Type
        /// </summary>
        public string Segment
        {
            // The property is write-only, so the segment can only be changed from outside and is
            // read back solely through the key that Execute builds.
            set { _segment = value; }
        }
        /// <summary>
        /// stores list of all the  MarketWatchItem
        /// </summary>
        public List<MarketWatchItem> LstMarketWatch
        {
            get { return l_LstMarketWatch; }
            set { l_LstMarketWatch = value; }
        }
        #endregion

        #region Interface Implementations
        /// <summary>
        /// Get the ReportOptions AddToMW
        /// </summary>
        public ReportOptions rptCommand
        {
            // Fixed, so this command always identifies itself as the add-to-market-watch option
            // whatever report it was built for.
            get { return ReportOptions.AddToMW; }
        }

        /// <summary>
        /// Get the ReportsName MarketWatch
        /// </summary>
        private ReportsName l_ReportID;

        /// <summary>
        /// Get the ReportsName MarketWatch
        /// </summary>
        public ReportsName ReportID
        {
            get { return l_ReportID; }
            set { l_ReportID = value; }
        }

        /// <summary>
        /// stores CustomerId
        /// </summary>
        private string l_CustomerID;

        /// <summary>
        /// stores CustomerId
        /// </summary>
        public string CustomerID
        {
            get { return l_CustomerID; }
            set { l_CustomerID = value; }
        }

        private DataTable l_DtMarketWatch;
        public DataTable DtMarketWatch
        {
            get { return l_DtMarketWatch; }
            set { l_DtMarketWatch = value; }
        }


        /// <summary>
        /// Executes the Command
        /// </summary>
        public void Execute()
        {
            try
            {
                Tuple<ReportsName, string, List<MarketWatchItem>> data = null;

                // An empty list raises nothing. A null list throws here, and the catch below
                // reports it.
                if (LstMarketWatch.Count > 0)
                {
                    // Only the dealer, customer and admin user types produce a tuple. For any
                    // other user id, data stays null and the handler is not called.
                    switch (UserInfo.UserId)
                    {
                        case Global.Constants.User.Dealer:
                            data = Tuple.Create(ReportID, _segment + MessageInfo.MarketWatch + ReportID, LstMarketWatch);
                            break;
                        case Global.Constants.User.Customer:
                            // Customers get a per-customer key only when advance orders are
                            // enabled and the utility check passes. For example, with CustomerID
                            // "C1" the key ends in "_C1"; otherwise it ends in "_" followed by the
                            // user's ActCode.
                            if (Global.UserSettings.GetInstance().IsAdvanceOrderEnabled && Global.Utility.CheckIsInvestmentPerson())
                            {
                                data = Tuple.Create(ReportID, _segment + MessageInfo.MarketWatch + ReportID + "_" + CustomerID, LstMarketWatch);
                            }
                            else
                            {
                                data = Tuple.Create(ReportID, _segment + MessageInfo.MarketWatch + ReportID + "_" + UserInfo.ActCode, LstMarketWatch);
                            }
                            break;
                        case Global.Constants.User.Admin:
                            // Admins always get the ActCode suffix, the same as the customer
                            // fallback.
                            data = Tuple.Create(ReportID, _segment + MessageInfo.MarketWatch + ReportID + "_" + UserInfo.ActCode, LstMarketWatch);
                            break;
                    }
                    // The handler is invoked only when a subscriber exists and a tuple was built
                    // for the current user type.
                    if (OnAddToMarketWatch != null & data!=null)
                    {
                        OnAddToMarketWatch(data);
                    }
                }
            }
            catch (Exception ex)
            {
                // Both the message and the stack trace go into the report text; the caller sees no
                // exception.
                Global.GeneralEvents.Reference.ReportException("Error in AddtoMarketWatch: Execute : ", ex.Message + " : " + ex.StackTrace);
            }
        }
        #endregion
    }
}
