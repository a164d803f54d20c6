using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        private bool IsScripMasterDownloaded()
        {
            // Each AppID has its own set of segments that must be ready. DT needs all eight, CA
            // needs six with no MX or NX, and CD needs only MX and NX. MF is never checked, so its
            // status does not gate readiness.
            if (Constants.AppID == Constants.AppIDs.DT)
            {
                // A segment counts as ready when its master list is Downloaded, or when trading is
                // Off and the user never selected that segment. Every other state blocks, so a
                // segment that is NotSelected still blocks while trading is on. For example, with
                // BC Downloaded but NC NotSelected during trading hours, this returns false.
                if ((!(TradeTigerClient.Reference.FeedServerExchanges.BCExchange.MasterDownloadStatus == Constants.ScripMasterStatus.Downloaded) && !(CommonMethods.CurrentTimeInTrade() == Constants.TradeStatus.Off && TradeTigerClient.Reference.FeedServerExchanges.BCExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotSelected)))
                {
                    return false;
                }
                if ((!(TradeTigerClient.Reference.FeedServerExchanges.NCExchange.MasterDownloadStatus == Constants.ScripMasterStatus.Downloaded) && !(CommonMethods.CurrentTimeInTrade() == Constants.TradeStatus.Off && TradeTigerClient.Reference.FeedServerExchanges.NCExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotSelected)))
                {
                    return false;
                }
                if ((!(TradeTigerClient.Reference.FeedServerExchanges.BFExchange.MasterDownloadStatus == Constants.ScripMasterStatus.Downloaded) && !(CommonMethods.CurrentTimeInTrade() == Constants.TradeStatus.Off && TradeTigerClient.Reference.FeedServerExchanges.BFExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotSelected)))
                {
                    return false;
                }
                if ((!(TradeTigerClient.Reference.FeedServerExchanges.NFExchange.MasterDownloadStatus == Constants.ScripMasterStatus.Downloaded)) && (!(CommonMethods.CurrentTimeInTrade() == Constants.TradeStatus.Off && TradeTigerClient.Reference.FeedServerExchanges.NFExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotSelected)))
                {
                    return false;
                }
                if ((!(TradeTigerClient.Reference.FeedServerExchanges.MXExchange.MasterDownloadStatus == Constants.ScripMasterStatus.Downloaded) && !(CommonMethods.CurrentTimeInTrade() == Constants.TradeStatus.Off && TradeTigerClient.Reference.FeedServerExchanges.MXExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotSelected)))
                {
                    return false;
                }
                // Only the RM segment checks the NSE trading clock here. Every other segment uses
                // CurrentTimeInTrade, so RM may be excused at a different time from the rest.
                if ((!(TradeTigerClient.Reference.FeedServerExchanges.RMExchange.MasterDownloadStatus == Constants.ScripMasterStatus.Downloaded) && !(CommonMethods.NSECurrentTimeInTrade() == Constants.TradeStatus.Off && TradeTigerClient.Reference.FeedServerExchanges.RMExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotSelected)))
                {
                    return false;
                }
                if ((!(TradeTigerClient.Reference.FeedServerExchanges.NXExchange.MasterDownloadStatus == Constants.ScripMasterStatus.Downloaded) && !(CommonMethods.CurrentTimeInTrade() == Constants.TradeStatus.Off && TradeTigerClient.Reference.FeedServerExchanges.NXExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotSelected)))
                {
                    return false;
                }
                if ((!(TradeTigerClient.Reference.FeedServerExchanges.RNExchange.MasterDownloadStatus == Constants.ScripMasterStatus.Downloaded) && !(CommonMethods.CurrentTimeInTrade() == Constants.TradeStatus.Off && TradeTigerClient.Reference.FeedServerExchanges.RNExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotSelected)))
                {
                    return false;
                }
                return true;
            }
            else if (Constants.AppID == Constants.AppIDs.CA)
            {
                if ((!(TradeTigerClient.Reference.FeedServerExchanges.BCExchange.MasterDownloadStatus == Constants.ScripMasterStatus.Downloaded) && !(CommonMethods.CurrentTimeInTrade() == Constants.TradeStatus.Off && TradeTigerClient.Reference.FeedServerExchanges.BCExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotSelected)))
                {
                    return false;
                }
                if ((!(TradeTigerClient.Reference.FeedServerExchanges.NCExchange.MasterDownloadStatus == Constants.ScripMasterStatus.Downloaded) && !(CommonMethods.CurrentTimeInTrade() == Constants.TradeStatus.Off && TradeTigerClient.Reference.FeedServerExchanges.NCExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotSelected)))
                {
                    return false;
                }
                if ((!(TradeTigerClient.Reference.FeedServerExchanges.BFExchange.MasterDownloadStatus == Constants.ScripMasterStatus.Downloaded) && !(CommonMethods.CurrentTimeInTrade() == Constants.TradeStatus.Off && TradeTigerClient.Reference.FeedServerExchanges.BFExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotSelected)))
                {
                    return false;
                }
                if ((!(TradeTigerClient.Reference.FeedServerExchanges.NFExchange.MasterDownloadStatus == Constants.ScripMasterStatus.Downloaded) && !(CommonMethods.CurrentTimeInTrade() == Constants.TradeStatus.Off && TradeTigerClient.Reference.FeedServerExchanges.NFExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotSelected)))
                {
                    return false;
                }
                // RM uses the NSE trading clock here too, matching the DT branch.
                if ((!(TradeTigerClient.Reference.FeedServerExchanges.RMExchange.MasterDownloadStatus == Constants.ScripMasterStatus.Downloaded) && !(CommonMethods.NSECurrentTimeInTrade() == Constants.TradeStatus.Off && TradeTigerClient.Reference.FeedServerExchanges.RMExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotSelected)))
                {
                    return false;
                }
                if ((!(TradeTigerClient.Reference.FeedServerExchanges.RNExchange.MasterDownloadStatus == Constants.ScripMasterStatus.Downloaded) && !(CommonMethods.CurrentTimeInTrade() == Constants.TradeStatus.Off && TradeTigerClient.Reference.FeedServerExchanges.RNExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotSelected)))
                {
                    return false;
                }
                return true;
            }
            else if (Constants.AppID == Constants.AppIDs.CD)
            {
                if ((!(TradeTigerClient.Reference.FeedServerExchanges.MXExchange.MasterDownloadStatus == Constants.ScripMasterStatus.Downloaded) && !(CommonMethods.CurrentTimeInTrade() == Constants.TradeStatus.Off && TradeTigerClient.Reference.FeedServerExchanges.MXExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotSelected)))
                {
                    return false;
                }
                if ((!(TradeTigerClient.Reference.FeedServerExchanges.NXExchange.MasterDownloadStatus == Constants.ScripMasterStatus.Downloaded) && !(CommonMethods.CurrentTimeInTrade() == Constants.TradeStatus.Off && TradeTigerClient.Reference.FeedServerExchanges.NXExchange.MasterDownloadStatus == Constants.ScripMasterStatus.NotSelected)))
                {
                    return false;
                }
                return true;
            }
            // Any other AppID never counts as ready, so the layout restore and what's-new page are
            // never reached from ScripMasterHandler.
            return false;
        }
    }
}
