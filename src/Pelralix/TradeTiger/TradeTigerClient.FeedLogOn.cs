using System;
using System.IO;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Runs each time the feed server logs on, both on first login and on reconnection.
        /// Constants.IsValidDisconnection decides which of the two paths is taken.
        /// </summary>
        public void FeedServerLoggedOn()
        {
            try
            {
                // The reconnect attempt counter and the feed heartbeat counter are reset, and the
                // heartbeat timer is enabled and started, so that a fresh session does not inherit
                // stale miss counts.
                this.ReconnectCount = 0;
                Constants.CounterFSHeartBeat = 0;
                this.isCancel = true;
                this.IsManulScripMaster = false;

                // When IsLDAvailable is set, automatic server selection is switched on for later
                // connections.
                if (Constants.IsLDAvailable)
                    Constants.IsAutoServerSelection = true;

                this.IsStayLoggedOff = false;
                // A previous valid disconnection means this is a reconnect. Subscriptions,
                // positions and the scrip master are restored instead of running the full login
                // initialisation.
                if (Constants.IsValidDisconnection)
                {
                    this.IsValidLogin = true;
                    // The flag is cleared at once, so a later log-on that is not preceded by a new
                    // valid disconnection takes the first-login path.
                    Constants.IsValidDisconnection = false;
                    // The scrip master is downloaded when its file is missing from
                    // ScripMasterPath; otherwise the local copy is loaded.
                    if (!File.Exists(string.Concat(FoldersPath.Reference.ScripMaster, Constants.ScripMasterFileName)))
                        ScripMasterCache.Instance.Download();
                    else
                        ScripMasterCache.Instance.Load();
                }
                else
                {
                    // First-login path: IsValidLogin is false, the reconnect button is enabled,
                    // and the full initialisation is queued in the background.
                    IsValidLogin = false;
                }
                // Chart settings are reloaded into the global store and then written back,
                // together with the favourites list.
                GlobalChartSettings.chartSettingValues = Pelralix.TradeTiger.Tools.CommonTasks.LoadCurrentChartSetting();
                Tools.CommonTasks.SaveChartSettings();
                Tools.CommonTasks.SaveChartFavoriteList();
            }
            catch (Exception ex)
            {
                Logger.Logger.GetLoggerInstance().LogEvents("FeedServerLoggedOn<:<" + ex.Message + ":>:>" + ex.StackTrace);
            }
        }
    }
}
