/*
 * Rebuilds the shared list of exchanges that can currently be traded, using the per-exchange trade
 * statuses held in Constants, and provides a setter for the add-study flag. UpdateValidExchanges
 * clears Constants.lstVExchange first, so each call replaces the previous contents rather than
 * adding to them. Any exception is logged and not rethrown.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.PortFolioGreeksWatch;
using Pelralix.TradeTiger.TradeTigerLayer;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Checks nine exchange slots one after another and adds each exchange whose status is Open
        /// or HalfHolidayOpen to Constants.lstVExchange.
        /// </summary>
        private void UpdateValidExchanges()
        {
            try
            {
                // Holds a label for the current slot; it is only compared against the MF label so
                // that MF can be skipped.
                string cDate = String.Empty;
                Constants.TradeStatus tradeStatus = Constants.TradeStatus.UnAvailable;
                // Case 8 does not change this value, so on that pass it still holds RM from the
                // previous pass; the MF check below keeps it from being added a second time.
                Exchange _currentExchangeType = Exchange.NC;

                // Clearing first means repeated calls do not pile up duplicate exchanges.
                Constants.lstVExchange.Clear();

                // Indices 0 to 8 each match one case in the switch, in the order NC, BC, NF, BF,
                // MX, NX, RN, RM, MF.
                for (int i = 0; i < 9; i++)
                {
                    switch (i)
                    {
                        case 0: //NC
                            tradeStatus = Constants.Trade_NC;
                            cDate = "Topic_ScripMaster_NC_";
                            _currentExchangeType = Exchange.NC;
                            break;
                        case 1: //BC
                            tradeStatus = Constants.Trade_BC;
                            cDate = "Topic_ScripMaster_BC_";
                            _currentExchangeType = Exchange.BC;
                            break;
                        case 2: //NF
                            tradeStatus = Constants.Trade_NF;
                            cDate = "Topic_ScripMaster_NF_";
                            _currentExchangeType = Exchange.NF;
                            break;
                        case 3: //BF
                            tradeStatus = Constants.Trade_BF;
                            cDate = "Topic_ScripMaster_BF_";
                            _currentExchangeType = Exchange.BF;
                            break;
                        case 4: //MX
                            tradeStatus = Constants.Trade_MX;
                            cDate = "MX";
                            _currentExchangeType = Exchange.MX;
                            break;
                        case 5: //NX
                            tradeStatus = Constants.Trade_NX;
                            cDate = "NX";
                            _currentExchangeType = Exchange.NX;
                            break;
                        case 6: //RN
                            tradeStatus = Constants.Trade_RN;
                            cDate = "Topic_ScripMaster_RX_";
                            _currentExchangeType = Exchange.RN;
                            break;
                        case 7: //RM
                            tradeStatus = Constants.Trade_RM;
                            cDate = "Topic_ScripMaster_RM_";
                            _currentExchangeType = Exchange.RM;
                            break;
                        case 8: //MF
                            tradeStatus = Constants.Trade_MF;
                            cDate = "Topic_ScripMaster_MF_";
                            break;
                    }

                    // Only Open and HalfHolidayOpen count as tradable; for example, if NC is Open,
                    // BC is UnAvailable and NF is HalfHolidayOpen, the list ends up holding NC and
                    // NF.
                    if (tradeStatus == Constants.TradeStatus.Open)
                    {
                        // MF is left out even when its status is Open.
                        if (cDate != "Topic_ScripMaster_MF_")
                        {
                            Constants.lstVExchange.Add(_currentExchangeType);
                        }
                    }
                    else if (tradeStatus == Constants.TradeStatus.HalfHolidayOpen)
                    {
                        if (cDate != "Topic_ScripMaster_MF_")
                        {
                            Constants.lstVExchange.Add(_currentExchangeType);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // If an exception occurs partway through, the list keeps only the exchanges added
                // before the failure.
                GeneralEvents.Reference.Log(ex);
            }
        }




        /// <summary>
        /// Sets IsFromAddStudy to the value passed in.
        /// </summary>
        public void SetIsFromAddStudy(bool val)
        {
            IsFromAddStudy = val;
        }



    }
}
