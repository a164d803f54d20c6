using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

using Pelralix.TradeTiger.Global;
using DevExpress.Xpf.Charts;

namespace Pelralix.TradeTiger.RelativeStrength
{
    public partial class UCRelativeStrength
    {
        private List<RSICompareData> SetOptionArrowPoint(List<RSIDataSelective> rsScripList, List<RSIDataSelective> rsIndexList)
        {
            List<RSICompareData> lstRSCompDataEqual;

            if (_rdoTHigherEqual.IsChecked == true)
            {
                // Cross join of every scrip row with every index row, keeping scrip rows whose
                // calendar date matches an index row and whose RLP is at or above that row's RLP.
                // The time of day is ignored. A scrip date that matches several qualifying index
                // rows appears once per match.
                lstRSCompDataEqual = (from rsScrip in rsScripList
                                      from rsIndex in rsIndexList
                                      select new { rsScrip, rsIndex })
                                    .Where(t => t.rsScrip.ScripPeriod.Date == t.rsIndex.ScripPeriod.Date && t.rsScrip.RLP >= t.rsIndex.RLP)//Matching dates
                                    .Select(t => new RSICompareData(t.rsScrip.ScripPeriod, t.rsScrip.RLP)).ToList();
            }
            else
            {
                // Same join, but keeps scrip rows at or below the index RLP. Equal values pass in
                // either mode, so a tie is marked whichever radio button is checked.
                lstRSCompDataEqual = (from rsScrip in rsScripList
                                      from rsIndex in rsIndexList
                                      select new { rsScrip, rsIndex })
                                    .Where(t => t.rsScrip.ScripPeriod.Date == t.rsIndex.ScripPeriod.Date && t.rsScrip.RLP <= t.rsIndex.RLP)//Matching dates
                                    .Select(t => new RSICompareData(t.rsScrip.ScripPeriod, t.rsScrip.RLP)).ToList();
            }
            return lstRSCompDataEqual;
        }

        private void LoadClientSideDataBack()
        {
            try
            {
                if (Constants.TradeStatus.Online == Globals.GetTradeStatus() || Constants.TradeStatus.SemiOnline == Globals.GetTradeStatus())
                {
                    // The scrip master is rebuilt only while trading is online or semi-online.
                    // Otherwise NCRSScripmaster keeps its earlier contents.
                    NCRSScripmaster = MarketData.NCScripmaster.Values.Select(x => new ScripDetail { ScripCode = x.ScripCode, ScripName = x.ScripName }).Distinct().ToList();
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(Constants.UserIdForErrorLogging, ex);
            }

        }
    }
}
