using System;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class StgyProcess
    {
        /// <summary>The order processor's information lines (ProcessOrder.Oninfo), written to the strategy master log.</summary>
        private void Handle_OnInfo(string Message)
        {
            StrategyMasterLogger.StrategyMasterLogInfo(Message);
        }

        /// <summary>The order processor's failures (ProcessOrder.OnException), written to the strategy master log with their message.</summary>
        private void Handle_OnException(Exception ex, string Message)
        {
            StrategyMasterLogger.StrategyMasterLogInfo(Message, ex);
        }
    }
}
