using System;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
    

        private void UnlockTimerTick_Tick(object sender, EventArgs e)
        {
            try
            {
                //This method is used to lock terminal after specifed time.
                if (Constants.IsTerminalLocked != true)
                {
                    // Compare with the line below: the counter goes up on every tick and resets
                    // nowhere in this method. Once it reaches InactiveMinites, the lock fires on
                    // the first tick where the user is logged in and the server is on. The counter
                    // counts ticks, so the limit means minutes only if the timer interval is one
                    // minute.
                    if (Constants.CounterTerminalLock >= UserInfo.TradePreferance.InactiveMinites)
                    {
                        if (TradeTigerClient.Reference.IsLoggedIn)
                        {
                            if (TradeTigerClient.Reference.FeedServer.PrimClient.IsConnected)
                            {
                                // The flag is set before calling LockUnLock_Click, and the call
                                // passes a null RoutedEventArgs. That null is what sends
                                // LockUnLock_Click down its inactivity branch, which locks without
                                // asking the user to confirm.
                                Constants.IsTerminalLocked = true;
                                LockTerminal(true);
                            }
                        }
                    }
                    // The increment also runs on the tick that performs the lock. The counter
                    // keeps growing, but IsTerminalLocked is now true, so nothing in this method
                    // runs until that flag is cleared.
                    Constants.CounterTerminalLock += 1;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex.ToString());
            }
        }

        private void TimerFSHeartBeat_Tick(object sender, EventArgs e)
        {
            try
            {
                // The counter goes up by one per tick. When a tick finds it at 180, the timer
                // stops, the disconnect routine runs and the counter resets to 0. Any heartbeat
                // handling that keeps the link alive has to zero CounterFSHeartBeat before it gets
                // there. With a one-second interval, that is 180 seconds of silence.
                if (Constants.CounterFSHeartBeat >= 180)
                {
                    // The timer is stopped before the disconnect work, so a slow or throwing
                    // DoFSDisconnectActivity cannot fire again on the next tick. Something else
                    // has to restart the timer.
                    TimerFSHeartBeat.Stop();
                    TimerFSHeartBeat.IsEnabled = false;
                    Logger.Logger.Info("Lost FS Connection" + TradeTigerClient.Reference.IsLoggedIn.ToString());
                    // This flag is cleared before DoFSDisconnectActivity runs, so that routine
                    // sees the disconnection marked as not valid.
                    TradeTigerClient.Reference.IsValidFSDisconnection = false;
                    ReconnectFeedServer(false);
                    // The reset is skipped if DoFSDisconnectActivity throws, but the timer is
                    // already stopped by then.
                    Constants.CounterFSHeartBeat = 0;
                }
                else
                {
                    Constants.CounterFSHeartBeat++;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex.ToString());
            }
        }
}
}
